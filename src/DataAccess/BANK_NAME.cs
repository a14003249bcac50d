/*
 * Holds a BANK_NAME record, with its RDF, NAMES, an optional Active flag and the BANK records that
 * refer back to it.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class BANK_NAME
    {
        public int RDF { get; set; }
        public string NAMES { get; set; }
        public Nullable<bool> Active { get; set; }
    
        public virtual ICollection<BANK> BANKs { get; set; }
    
        public BANK_NAME()
        {
            this.BANKs = new HashSet<BANK>();
        }
    }
}
