/*
 * Serializable group record with an integer id, a name and an optional PriceNo, published under
 * the data contract name kagroup.
 */
using System;
using System.Web;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable]
    [DataContract(Name = "kagroup")]
    public class CustGroup
    {
        [DataMember]
        public int GroupRdf { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public int? PriceNo { get; set; }
    }
}
