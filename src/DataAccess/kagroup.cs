/*
 * Represents a group that holds inventory items and other kagroup instances, with nullable fields
 * left null when no value is set.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class kagroup
    {
        /// <summary>
        /// Both collections start as empty HashSets, so callers can add to them right after
        /// construction without a null check.
        /// </summary>
        public kagroup()
        {
            this.inventories = new HashSet<inventory>();
            this.kagroup1 = new HashSet<kagroup>();
        }
    
        public int group_rdf { get; set; }
        public string group_name { get; set; }
        public System.DateTime stdate { get; set; }
        public Nullable<int> CanNegative { get; set; }
        public Nullable<int> ParentGroupRdf { get; set; }
        public Nullable<int> GroupLevel { get; set; }
        public Nullable<bool> hasPic { get; set; }
        public bool Active { get; set; }
        public string KaGroupCode { get; set; }
        public Nullable<int> id_TTMS { get; set; }
    
        public virtual ICollection<inventory> inventories { get; set; }
        public virtual ICollection<kagroup> kagroup1 { get; set; }
        /// <summary>
        /// Single kagroup reference, distinct from the kagroup1 collection; nothing in this class
        /// keeps the two consistent.
        /// </summary>
        public virtual kagroup kagroup2 { get; set; }
    }
}
