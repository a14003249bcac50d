/*
 * Plain data contract that carries two integer members and a name string, with no behaviour of its
 * own.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "Anbar")]
    public class Anbar
    {
        [DataMember]
        public int RdfAnbar { get; set; }
        [DataMember]
        public int SysId { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}
