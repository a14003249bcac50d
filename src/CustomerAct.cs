/*
 * Serializable data record whose DataContract name is fixed to CustomerAct, so the contract name
 * stays the same if the CLR type is renamed.
 */
using System.Runtime.Serialization;

namespace SelreRen
{
    [System.Serializable()]
    [DataContract(Name = "CustomerAct")]
    public class CustomerAct
    {
        [DataMember]
        public int Id { get; set; } 
        /// <summary>
        /// Shmo has no DataMember attribute, so DataContractSerializer leaves it out.
        /// </summary>
        public int Shmo { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string Descriotion { get; set; }
        [DataMember]
        public int? Type { get; set; }
        [DataMember]
        public long? ReferenceNo { get; set; }
        [DataMember]
        public decimal Bed { get; set; }
        [DataMember]
        public decimal Bes { get; set; }
    }
}
