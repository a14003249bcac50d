/*
 * Entity of the GroupNews set that links a News item to a customer group through NewID and
 * GroupRdfCustomer, with a FirstLevelGroupID and virtual navigations to custgroup and News.
 */
namespace SelreRen.DataAccess
{
    public class GroupNew
    {
        private int _groupNewsID;
        private int _newID;
        private int _groupRdfCustomer;
        private custgroup _custgroup;
        private News _news;
        public int GroupNewsID { get => _groupNewsID; set => _groupNewsID = value; }
        public int NewID { get => _newID; set => _newID = value; }
        public int GroupRdfCustomer { get => _groupRdfCustomer; set => _groupRdfCustomer = value; }
        public int FirstLevelGroupID { get; set; }
        /// <summary>
        /// These navigations are virtual even with field-backed accessors, so Entity Framework
        /// proxies can override them for lazy loading.
        /// </summary>
        public virtual custgroup custgroup { get => _custgroup; set => _custgroup = value; }
        public virtual News News { get => _news; set => _news = value; }
    }
}
