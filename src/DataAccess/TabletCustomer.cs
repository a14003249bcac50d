/*
 * Stores a customer record with contact details, shop measurements, coordinates and references to
 * CUSTOMER, visitor and osystem objects, without any behaviour.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public class TabletCustomer
    {
        public int id {get;set;}
        public Nullable<int> vis_rdf {get;set;}
        public Nullable<int> shmo {get;set;}
        /// <summary>
        /// Dates are plain strings; nothing here parses or checks their format.
        /// </summary>
        public string create_date {get;set;}
        public string birth_date {get;set;}
        public string name {get;set;}
        public string melli_code {get;set;}
        public string tell1 {get;set;}
        public string tell2 {get;set;}
        public string cell {get;set;}
        public string address {get;set;}
        public string sharh {get;set;}
        public bool estijari {get;set;}
        public int owners_count {get;set;}
        public decimal metraj_shop {get;set;}
        public decimal metraj_yakhchal {get;set;}
        public int yakhchal_count {get;set;}
        public string tablo {get;set;}
        public int sabeghe {get;set;}
        /// <summary>
        /// Lat and Lng are separately nullable, so a record may lack a location.
        /// </summary>
        public Nullable<double> Lat { get; set; }
        public Nullable<double> Lng { get; set; }
        /// <summary>
        /// Reference properties are virtual, so a subclass can override them.
        /// </summary>
        public virtual CUSTOMER CUSTOMER { get; set; }
        public bool Active { get; set; }
        public virtual visitor visitor { get; set; }
        public virtual osystem osystem { get; set; }
        public int sysid { get; set; }

    }
    
}
