/*
 * Group record with an id, a name and an integer Active; it shares the contract name kagroup with
 * CustGroup, which carries PriceNo instead.
 */
using System.Runtime.Serialization;

namespace SelreRen
{
    [System.Serializable]
    [DataContract(Name = "kagroup")]
    public class kagroup
    {
        [DataMember]
        public int GroupRdf
        {
            get;
            set;
        }

        [DataMember]
        public string GroupName
        {
            get;
            set;
        }

        [DataMember]
        public int Active
        {
            get;
            set;
        }
    }
}
