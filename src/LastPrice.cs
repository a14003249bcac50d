/*
 * Data contract named "LastPrice" holding one price record: the numeric fields Shka and Shmo, a
 * date kept as a string, a price and a discount percentage.
 */
using System;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "LastPrice")]
    public class LastPrice
    {
        [DataMember()]
        public int Shka { get; set; }
        [DataMember()]
        public decimal Shmo { get; set; }
        [DataMember()]
        public string Date { get; set; }
        [DataMember()]
        public decimal Price { get; set; }
        [DataMember()]
        public float DiscountPer { get; set; }
    }
}
