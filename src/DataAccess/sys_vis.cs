/*
 * Carries four integer values and references to one osystem, visitor and sys_users object, and
 * each property reads or writes its private field without checks.
 */
namespace SelreRen.DataAccess
{
    using System.Diagnostics;

    public class sys_vis
    {
        /// <summary>
        /// The int fields start at zero and the reference fields start at null until a setter runs.
        /// </summary>
        private int _rdf;
        private int _sysId;
        private int _shvis;
        private int _userId;
        /// <summary>
        /// Setting osystem leaves SysID unchanged, and setting SysID leaves osystem unchanged,
        /// because nothing here keeps a key and its object in step.
        /// </summary>
        private osystem _osystem;
        private visitor _visitor;
        private sys_users _sysUsers;

        public int rdf
        {
            get => 
                this._rdf;
            set => 
                this._rdf = value;
        }

        public int SysID
        {
            get => 
                this._sysId;
            set => 
                this._sysId = value;
        }

        public int shvis
        {
            get => 
                this._shvis;
            set => 
                this._shvis = value;
        }

        public int UserID
        {
            get => 
                this._userId;
            set => 
                this._userId = value;
        }

        /// <summary>
        /// These three properties are virtual, so a derived class can override how the references
        /// are read or written. The int properties are not virtual and cannot be overridden.
        /// </summary>
        public virtual osystem osystem
        {
            get => 
                this._osystem;
            set => 
                this._osystem = value;
        }

        public virtual visitor visitor
        {
            get => 
                this._visitor;
            set => 
                this._visitor = value;
        }

        public virtual sys_users sys_users
        {
            get => 
                this._sysUsers;
            set => 
                this._sysUsers = value;
        }
    }
}
