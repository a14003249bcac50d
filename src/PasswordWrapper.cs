/*
 * Data contract that wraps one password string as a single named member.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "PasswordWrapper")]
    public class PasswordWrapper
    {
        [DataMember]
        public string password { get; set; }
    }
}
