/*
 * Holds one row keyed by ShKa with five numbered slots, each slot made of an FP, MP and VP member
 * numbered 1 to 5.
 */
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// Every member except ShKa is nullable, so an unfilled slot stays null instead of reading as
    /// zero, and callers must check each value before using it.
    /// </summary>
    public class ForoshPrice
    {
        [DataMember]
        public long ShKa { get; set; }

        [DataMember]
        public decimal? FP1 { get; set; }
        [DataMember]
        public int? MP1 { get; set; }
        [DataMember]
        public decimal? VP1 { get; set; }

        [DataMember]
        public decimal? FP2 { get; set; }
        [DataMember]
        public int? MP2 { get; set; }
        [DataMember]
        public decimal? VP2 { get; set; }

        [DataMember]
        public decimal? FP3 { get; set; }
        [DataMember]
        public int? MP3 { get; set; }
        [DataMember]
        public decimal? VP3 { get; set; }

        [DataMember]
        public decimal? FP4 { get; set; }
        [DataMember]
        public int? MP4 { get; set; }
        [DataMember]
        public decimal? VP4 { get; set; }

        [DataMember]
        public decimal? FP5 { get; set; }
        [DataMember]
        public int? MP5 { get; set; }
        [DataMember]
        public decimal? VP5 { get; set; }
    }

}
