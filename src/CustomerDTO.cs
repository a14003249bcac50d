using System;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// Entity Container to get of information is compatual to Customer to use.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CustomerDTO")]
    public class CustomerDTO
    {
        /// <summary>
        /// Card Code in Database relaets to Aombezare havaleh kol and /
        /// </summary>
        [DataMember]
        public int Shmo { get; set; }

        /// <summary>
        /// Name Customer as String
        /// </summary>
        [DataMember]
        public string Moname { get; set; }
    }
}
