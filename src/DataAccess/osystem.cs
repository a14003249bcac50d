/*
 * Represents one record identified by the int rdf_system field, holding a name, contact text
 * fields, a byte array, a nullable decimal and a required int AnbarRdf alongside an anbar
 * reference. It also carries eleven collections of related records, each set to an empty HashSet
 * in the constructor, so related items can be added to a new instance without null checks.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class osystem
    {
        /// <summary>
        /// Only the collections are set here; scalar fields keep their defaults, so Active starts
        /// false and AnbarRdf starts at zero.
        /// </summary>
        public osystem()
        {
            this.sys_anb = new HashSet<sys_anb>();
            this.sys_cus = new HashSet<sys_cus>();
            this.sys_kal = new HashSet<sys_kal>();
            this.sys_vis = new HashSet<sys_vis>();
            this.PishDaryafts = new HashSet<PishDaryaft>();
            this.LineNews = new HashSet<LineNew>();
            this.sys_use = new HashSet<sys_use>();
            this.ForoshPriceHistories = new HashSet<ForoshPriceHistory>();
            this.TabletCustomers = new HashSet<TabletCustomer>();
            this.Visits = new HashSet<Visit>();
            this.LineManagements = new HashSet<LineManagement>();
        }
    
        public int rdf_system { get; set; }
        public string name_System { get; set; }
        public string Address { get; set; }
        public string tel1 { get; set; }
        public string tel2 { get; set; }
        public string fax { get; set; }
        public string sh_sabt { get; set; }
        public string c_egh { get; set; }
        public string c_pos { get; set; }
        /// <summary>
        /// Nullable, so kind_f can be absent rather than zero.
        /// </summary>
        public Nullable<int> kind_f { get; set; }
        /// <summary>
        /// Raw bytes with no length rule in this class; null until assigned.
        /// </summary>
        public byte[] arm_ { get; set; }
        public Nullable<decimal> eteb { get; set; }
        public bool Active { get; set; }
        public int AnbarRdf { get; set; }
    
        /// <summary>
        /// Unlike the collections, this single reference is not created by the constructor and
        /// stays null until set.
        /// </summary>
        public virtual anbar anbar { get; set; }
        public virtual ICollection<sys_anb> sys_anb { get; set; }
        public virtual ICollection<sys_cus> sys_cus { get; set; }
        public virtual ICollection<sys_kal> sys_kal { get; set; }
        public virtual ICollection<sys_vis> sys_vis { get; set; }
        public virtual ICollection<PishDaryaft> PishDaryafts { get; set; }
        public virtual ICollection<LineNew> LineNews { get; set; }
        public virtual ICollection<sys_use> sys_use { get; set; }
        public virtual ICollection<ForoshPriceHistory> ForoshPriceHistories { get; set; }
        public virtual ICollection<TabletCustomer> TabletCustomers { get; set; }
        public virtual ICollection<Visit> Visits { get; set; }
        public virtual ICollection<LineManagement> LineManagements { get; set; }
    }
}
