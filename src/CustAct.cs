/*
 * Plain data record for DataContract serialization; every property is a DataMember, so all ten
 * values travel with the object, and no logic runs beyond the auto-property accessors.
 */
using System.Runtime.Serialization;

namespace SelreRen
{
    [System.Serializable()]
    [DataContract(Name = "CustAct")]
    public class CustAct
    {
        [DataMember]
        public int rdf_ { get; set; }
        [DataMember]
        public int shmo { get; set; }
        [DataMember]
        public string date { get; set; }
        [DataMember]
        public string act_dis { get; set; }
        [DataMember]
        public int? act_id { get; set; }
        [DataMember]
        public int? HAct_id { get; set; }
        [DataMember]
        public long? ghno { get; set; }
        [DataMember]
        public decimal act_bed { get; set; }
        [DataMember]
        public decimal act_bes { get; set; }
        [DataMember]
        public bool ShowInReport { get; set; }
    }
}
