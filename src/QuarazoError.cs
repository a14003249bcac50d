using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    /// <summary>
    /// Error payload; NoStocks carries the out-of-stock items and stays null unless filled in.
    /// </summary>
    [Serializable()]
    [DataContract(Name = "QuarazoError")]
    public class QuarazoError
    {
        [DataMember]
        public int ErrorCode;
        [DataMember]
        public string ErrorMessage;
        [DataMember]
        public string CPUID;
        [DataMember]
        public List<ProductStock> NoStocks;

        public QuarazoError()
        {
        }

        /// <summary>
        /// Code and message both come from the enum, so renaming or renumbering a QuarazoErrors
        /// member changes what clients receive.
        /// </summary>
        public QuarazoError(QuarazoErrors e)
        {
            ErrorCode = (int)e;
            ErrorMessage = e.ToString();
        }
    }
}
