/*
 * Serializable record with identifiers, text fields, five numbered nullable price slots plus sale,
 * min and max prices, maxTedad and minTedad bounds, an image list and flags, all exchanged as
 * DataMembers under the contract name OnlineKala.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelreRen
{
    [System.Serializable()]
    [DataContract(Name = "OnlineKala")]
    public class OnlineKala
    {
        [DataMember]
        public long Shka { get; set; }
        [DataMember]
        public string NaKa { get; set; }
        [DataMember]
        public string Coka { get; set; }
        [DataMember]
        public int GroupRdf { get; set; }
        [DataMember]
        public string VahSanj { get; set; }
        [DataMember]
        public string Bastebandi { get; set; }
        [DataMember]
        public long MohVah { get; set; }
        /// <summary>
        /// Price1 to Price5 are nullable, so a missing price serializes and reads back as null,
        /// distinct from a zero price.
        /// </summary>
        [DataMember]
        public decimal? Price1 { get; set; }
        [DataMember]
        public decimal? Price2 { get; set; }
        [DataMember]
        public decimal? Price3 { get; set; }
        [DataMember]
        public decimal? Price4 { get; set; }
        [DataMember]
        public decimal? Price5 { get; set; }
        [DataMember]
        public decimal? SalePrice { get; set; }
        [DataMember]
        public int? ParentRdf { get; set; }
        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public string Desc { get; set; }
        /// <summary>
        /// hasPic is an int, not a bool, so values other than 0 and 1 pass through unchanged.
        /// </summary>
        [DataMember]
        public int hasPic { get; set; }
        [DataMember]
        public string prTxt { get; set; }
        [DataMember]
        public string ExpirationDate { get; set; }
        [DataMember]
        public decimal mojkavah { get; set; }
        [DataMember]
        public int mojkajoz { get; set; }
        [DataMember]
        public int RdfAnbar { get; set; }
        [DataMember]
        public decimal? ptax { get; set; }
        [DataMember]
        public decimal? PAvarez { get; set; }
        /// <summary>
        /// Images has no initializer, so a new instance holds null until a list is assigned, and
        /// deserialization leaves it null when the member is absent.
        /// </summary>
        [DataMember]
        public List<string> Images { get; set; }
        [DataMember]
        public int? BrandId { get; set; }
        [DataMember]
        public decimal? maxPrice { get; set; }
        [DataMember]
        public decimal? minPrice { get; set; }
        [DataMember]
        public decimal? maxTedad { get; set; }
        [DataMember]
        public decimal? minTedad { get; set; }
        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        [DataMember]
        public bool SaleJustVahed { get; set; }
    }
}
