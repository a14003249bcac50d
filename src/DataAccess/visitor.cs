/*
 * Holds one visitor record as plain properties: numbers, text, nullable amounts and settings,
 * image bytes, sign-in fields, and links to related records. The constructor gives every
 * related-record collection an empty set, so new instances can take related records at once, while
 * the single Device link starts null.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class visitor
    {
        public visitor()
        {
            // Each collection starts empty rather than null, so callers can add to it or loop over
            // it without a null check. A HashSet keeps just one entry when the same instance is
            // added twice.
            this.sys_vis = new HashSet<sys_vis>();
            this.DeviceSettings = new HashSet<DeviceSetting>();
            this.PishDaryafts = new HashSet<PishDaryaft>();
            this.Visits = new HashSet<Visit>();
            this.TabletCustomers = new HashSet<TabletCustomer>();
            this.cars = new HashSet<car>();
        }
    
        /// <summary>
        /// Non-nullable numbers such as this one start at 0 until they are set.
        /// </summary>
        public int vis_rdf { get; set; }
        public string vis_name { get; set; }
        public string vis_addre { get; set; }
        public string vis_tell1 { get; set; }
        public string vis_tell2 { get; set; }
        public string vis_cell { get; set; }
        public decimal vis_man { get; set; }
        public int VIs_region { get; set; }
        public string viss_date { get; set; }
        /// <summary>
        /// Flags such as active and is_supervisor are stored as strings, and this class sets no
        /// allowed values.
        /// </summary>
        public string active { get; set; }
        /// <summary>
        /// Nullable properties start as null, which lets an unset value be told apart from a stored
        /// 0.
        /// </summary>
        public Nullable<int> vis_city { get; set; }
        public Nullable<decimal> h_sabet { get; set; }
        public byte[] image { get; set; }
        public string is_supervisor { get; set; }
        public Nullable<int> supervisor_rdf { get; set; }
        public Nullable<decimal> supervisor_per { get; set; }
        public Nullable<decimal> dar_z { get; set; }
        public Nullable<decimal> eteb { get; set; }
        public Nullable<decimal> per_p_d_naghd { get; set; }
        public Nullable<decimal> per_p_d_check { get; set; }
        public Nullable<decimal> per_jar_bch { get; set; }
        public Nullable<int> kind { get; set; }
        public Nullable<int> tedad_fmmt { get; set; }
        public Nullable<decimal> mab_fmmt { get; set; }
        public Nullable<int> rdf_device { get; set; }
        public int TedadFactorMojazMande { get; set; }
        public decimal MablaghMojazMandeJahatFactorha { get; set; }
        public Nullable<bool> Type1 { get; set; }
        public Nullable<bool> Type2 { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public Nullable<int> UserID { get; set; }
        public string DateStartCooperation { get; set; }
    
        public virtual ICollection<sys_vis> sys_vis { get; set; }
        public virtual ICollection<DeviceSetting> DeviceSettings { get; set; }
        /// <summary>
        /// The constructor does not set this single reference, so it is null on a new instance.
        /// </summary>
        public virtual Device Device { get; set; }
        public virtual ICollection<PishDaryaft> PishDaryafts { get; set; }
        public virtual ICollection<Visit> Visits { get; set; }
        public virtual ICollection<TabletCustomer> TabletCustomers { get; set; }
        public virtual ICollection<car> cars { get; set; }
    }
}
