/*
 * Data contract named "VisitResult" pairing a Stamp string with a long PishFactorNo.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "VisitResult")]
    public class VisitResult 
    {
        [DataMember()]
        public string Stamp { get; set; }
        [DataMember()]
        public long PishFactorNo { get; set; }
    }
}
