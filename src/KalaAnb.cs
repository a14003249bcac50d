/*
 * Serializable record of five values, each marked DataMember, exchanged under the contract name
 * KalaAnb.
 */
using System.Runtime.Serialization;

namespace SelreRen
{
    [System.Serializable()]
    [DataContract(Name = "KalaAnb")]
    public class KalaAnb
    {
        [DataMember()]
        public long ShKa { get; set; }

        [DataMember()]
        public int RdfAnb { get; set; }

        /// <summary>
        /// Moj is decimal, so fractional values keep exact base-10 precision.
        /// </summary>
        [DataMember()]
        public decimal Moj { get; set; }

        [DataMember()]
        public string AnbName { get; set; }

        [DataMember()]
        public long MohVah { get; set; }

    }
}
