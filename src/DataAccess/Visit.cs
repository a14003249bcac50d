/*
 * Records one visit with timing, description, two coordinate pairs and references to a customer,
 * visitor, system and sailfact_pish items.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class Visit
    {
        public Visit()
        {
            // The set starts empty, so a new Visit never holds a null collection.
            this.sailfact_pish = new HashSet<sailfact_pish>();
        }
    
        public long VisitID {get;set;}
        public int VisRdf {get;set;}
        public int Shmo {get;set;}
        public int Duration {get;set;}
        public long Created {get;set;}
        /// <summary>
        /// Sent is nullable while Created is not.
        /// </summary>
        public Nullable<long> Sent {get;set;}
        public string Description {get;set;}
        public Nullable<double> SentLng { get; set; }
        public Nullable<double> SentLat { get; set; }
        public Nullable<double> SaveLat { get; set; }
        public Nullable<double> SaveLng { get; set; }
        public int sysid { get; set; }

        public virtual CUSTOMER CUSTOMER { get; set; }
        public virtual visitor visitor { get; set; }
        public virtual ICollection<sailfact_pish> sailfact_pish { get; set; }
        public virtual osystem osystem { get; set; }
    }
    
}
