/*
 * Holds one record of five parallel tiers of figures, each a decimal, an int and a decimal, plus
 * min and max bounds, five more decimals and text fields. It also links to an inventory object and
 * a set of history entries, and has no logic of its own.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class forosh_price
    {
        public forosh_price()
        {
            // Starting with an empty set lets callers add history entries to a new instance
            // without a null check.
            this.ForoshPriceHistories = new HashSet<ForoshPriceHistory>();
        }
    
        public long shka { get; set; }
        public decimal forosh1 { get; set; }
        public int mp1 { get; set; }
        public decimal pv1 { get; set; }
        public decimal forosh2 { get; set; }
        public int mp2 { get; set; }
        public decimal pv2 { get; set; }
        public decimal forosh3 { get; set; }
        public int mp3 { get; set; }
        public decimal pv3 { get; set; }
        public decimal forosh4 { get; set; }
        public int mp4 { get; set; }
        public decimal pv4 { get; set; }
        public decimal forosh5 { get; set; }
        public int mp5 { get; set; }
        public decimal pv5 { get; set; }
        public string naka { get; set; }
        /// <summary>
        /// Nullable, so a record can hold no group value, while the other numeric properties
        /// default to zero.
        /// </summary>
        public Nullable<int> group_rdf { get; set; }
        public string active { get; set; }
        public decimal MinPrice { get; set; }
        public decimal MaxPrice { get; set; }
        public decimal DT1 { get; set; }
        public decimal DT2 { get; set; }
        public decimal DT3 { get; set; }
        public decimal DT4 { get; set; }
        public decimal DT5 { get; set; }
    
        /// <summary>
        /// The constructor leaves this null until it is assigned.
        /// </summary>
        public virtual inventory inventory { get; set; }
        public virtual ICollection<ForoshPriceHistory> ForoshPriceHistories { get; set; }
    }
}
