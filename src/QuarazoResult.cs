/*
 * Two result envelopes, each with an int Status and Type; one carries Result as a string, the
 * generic one as any T. Both declare the contract name QuarazoResult.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "QuarazoResult")]
    public class QuarazoResult
    {
        [DataMember]
        public int Status;
        [DataMember]
        public int Type;
        [DataMember]
        public string Result;
    }

    [Serializable()]
    [DataContract(Name = "QuarazoResult")]
    public class QuarazoResult<T>
    {
        [DataMember]
        public int Status;
        [DataMember]
        public int Type;
        [DataMember]
        public T Result;
    }
}
