/*
 * Holds one anbar record: the rdf_anbar key, text fields from name through anbardar plus c_pos,
 * optional Active, Base and UserID values, and four collections of related rows.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class anbar
    {
        public int rdf_anbar { get; set; }
        public string name { get; set; }
        public string addre { get; set; }
        /// <summary>
        /// start_date is stored as a string, so no date parsing or validation happens here.
        /// </summary>
        public string start_date { get; set; }
        public string tell1 { get; set; }
        public string tell2 { get; set; }
        public string anbardar { get; set; }
        public Nullable<bool> Active { get; set; }
        public Nullable<bool> Base { get; set; }
        public Nullable<int> UserID { get; set; }
        public string c_pos { get; set; }
    
        public virtual ICollection<inventory_anbars> inventory_anbars { get; set; }
        public virtual ICollection<osystem> osystems { get; set; }
        public virtual ICollection<subsailfact> subsailfacts { get; set; }
        public virtual ICollection<sys_anb> sys_anb { get; set; }
    
        /// <summary>
        /// Each of the four collections starts as an empty HashSet, so related inventory_anbars,
        /// osystems, subsailfacts and sys_anb rows can be added at once without null checks.
        /// </summary>
        public anbar()
        {
            this.inventory_anbars = new HashSet<inventory_anbars>();
            this.osystems = new HashSet<osystem>();
            this.subsailfacts = new HashSet<subsailfact>();
            this.sys_anb = new HashSet<sys_anb>();
        }
    }
}
