/*
 * Data contract that bundles a CPUID, a Key, a GUID string and an integer user id together as one
 * token.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "SecurityToken")]
    public class SecurityToken
    {
        [DataMember]
        public string CPUID;
        [DataMember]
        public string Key;
        [DataMember]
        public string GUID;
        [DataMember]
        public int UserId;

    }
}
