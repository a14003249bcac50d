/*
 * Holds the summary of one PishFactor, with its numbers, status, amounts and text, and a subclass
 * that adds detail rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    public class PishFactorSum
    {

        [DataMember]
        public long FactNo { get; set; }

        [DataMember]
        public long? FactForooshNo { get; set; }

        [DataMember]
        public int Shmo { get; set; }

        [DataMember]
        public int Status { get; set; }

        /// <summary>
        /// This amount and Barbari, Tax and Avarez are nullable, so callers must handle null before
        /// doing arithmetic on them.
        /// </summary>
        [DataMember]
        public decimal? TotalPrice { get; set; }

        /// <summary>
        /// RawPrice is the only property in this class without DataMember.
        /// </summary>
        public decimal? RawPrice { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public decimal? Barbari { get; set; }

        [DataMember]
        public decimal? Tax { get; set; }

        [DataMember]
        public decimal? Avarez { get; set; }
    }

    /// <summary>
    /// Extends the summary with a list of PishFactorSub rows; Details has no DataMember attribute.
    /// </summary>
    public class PishFactorSumDetail : PishFactorSum
    {
        public List<PishFactorSub> Details { get; set; }
    }
}
