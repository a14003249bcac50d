/*
 * Data contract that pairs a product id with a decimal stock quantity, so fractional amounts fit.
 */
using System;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable]
    [DataContract(Name = "ProductStock")]
    public class ProductStock
    {
        [DataMember]
        public long ProductId { get; set; }

        [DataMember]
        public decimal Stock { get; set; }
    }
}
