/*
 * Declares four data classes that hold numbers, codes and date strings with no logic of their own,
 * so callers set and read every value. SailFactor and FactorDetail are named data contracts, so a
 * DataContractSerializer writes only their [DataMember] properties, under the names SailFactor and
 * FactorDetail. FactorDetail, PishFactorDetail and PishFactorSub each carry a FactNo of type long.
 * PishFactorDetail adds its members to those it inherits from OrderDetail. Many amounts are
 * nullable, so null stays distinct from zero.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Windows.Forms;

using System.ServiceModel.Web;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using RestSharp;
using Newtonsoft.Json;
using System.Data.Entity.SqlServer;
using System.Data.SqlClient;

using SelreRen;
namespace SelreRen
{
    /// <summary>
    /// The data contract attribute governs DataContractSerializer output, while [Serializable] lets
    /// formatters that honour it write every instance field.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SailFactor")]
    public class SailFactor
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public long ShFact { get; set; }


        /// <summary>
        /// Dates are kept as plain strings; nothing here parses or checks their format, so callers
        /// must agree on one.
        /// </summary>
        [DataMember]
        public string Date { get; set; }


        [DataMember]
        public int ShMo { get; set; }

        [DataMember]
        public string TDate { get; set; }
        [DataMember]
        public decimal? AllFel { get; set; }
        [DataMember]
        public decimal? MabDaryaftFactor { get; set; }
        [DataMember]
        public decimal? Tdf { get; set; }

    }


    [Serializable]
    [DataContract(Name = "FactorDetail")]
    public class FactorDetail
    {
        [DataMember]
        public long FactNo { get; set; }
        [DataMember]
        public int Shmo { get; set; }
        [DataMember]
        public decimal? NTakhfif { get; set; }
        [DataMember]
        public decimal? NBarbari { get; set; }
        [DataMember]
        public decimal? NTax { get; set; }
        [DataMember]
        public decimal? NAvarez { get; set; }
        [DataMember]
        public decimal? NJamekol { get; set; }
        [DataMember]
        public decimal? BTakhfif { get; set; }
        [DataMember]
        public decimal? BjAM { get; set; }
        [DataMember]
        public decimal? BBarbari { get; set; }
        [DataMember]
        public decimal? BTax { get; set; }
        [DataMember]
        public decimal? BAvarez { get; set; }
        [DataMember]
        public decimal? BJamekol { get; set; }
        [DataMember]
        public decimal? KhTakhfif { get; set; }
        [DataMember]
        public decimal? KhBarbari { get; set; }
        /// <summary>
        /// KhTax is a double? while the neighbouring amounts are decimal?, so combining it with
        /// them needs an explicit cast such as (decimal?)KhTax, and double cannot hold every
        /// decimal value exactly.
        /// </summary>
        [DataMember]
        public double? KhTax { get; set; }
        [DataMember]
        public decimal? KhAvarez { get; set; }
        [DataMember]
        public decimal? KhJamekol { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public string description { get; set; }
        /// <summary>
        /// JOZPRICE is not nullable, so an unset or missing value reads as 0 rather than null.
        /// </summary>
        [DataMember]
        public decimal JOZPRICE { get; set; }
        /// <summary>
        /// mohvah is a long here but a decimal in PishFactorDetail and PishFactorSub, so copying it
        /// between these types needs a conversion.
        /// </summary>
        [DataMember]
        public long mohvah { get; set; }
        [DataMember]
        public int? KHtedjoz { get; set; }
        [DataMember]
        public decimal? KHtedvah { get; set; }
        [DataMember]
        public double? pertaf { get; set; }
        [DataMember]
        public long Shka { get; set; }
    }

    /// <summary>
    /// Inherits OrderDetail, so instances also carry its members; its KhTax is decimal?, unlike the
    /// double? on FactorDetail.
    /// </summary>
    public class PishFactorDetail : OrderDetail
    {
        [DataMember]
        public long FactNo { get; set; }
        [DataMember]
        public Nullable<long> FactForooshNo { get; set; }
        [DataMember]
        public int Shmo { get; set; }
        [DataMember]
        public Nullable<decimal> KATotalPrice { get; set; }
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string Date { get; set; }
        [DataMember]
        public long ShKA { get; set; }
        /// <summary>
        /// KhJamekol is a non-nullable decimal here and defaults to 0, while FactorDetail's
        /// KhJamekol is decimal? and defaults to null.
        /// </summary>
        [DataMember]
        public decimal KhJamekol { get; set; }
        [DataMember]
        public decimal mohvah { get; set; }
        [DataMember]
        public decimal? KhBarbari { get; set; }
        [DataMember]
        public decimal? KhTax { get; set; }
        [DataMember]
        public decimal? KhAvarez { get; set; }

    }

    /// <summary>
    /// Has no base class; RawPrice, JozPrice and UnitPrice may be null, while MohVah and TedVah
    /// default to 0 when unset.
    /// </summary>
    public class PishFactorSub
    {
        [DataMember]
        public long FactNo { get; set; }
        [DataMember]
        public Nullable<decimal> RawPrice { get; set; }
        [DataMember]
        public Nullable<decimal> JozPrice { get; set; }
        [DataMember]
        public Nullable<decimal> UnitPrice { get; set; }
        [DataMember]
        public string ProductName { get; set; }
        [DataMember]
        public long ShKA { get; set; }
        [DataMember]
        public decimal MohVah { get; set; }
        [DataMember]
        public decimal TedVah { get; set; }
        [DataMember]
        public Nullable<int> TedJoz { get; set; }

        [DataMember]
        public string VahSanj { get; set; }
        [DataMember]
        public Nullable<decimal> Tax { get; set; }
        [DataMember]
        public Nullable<decimal> Avarez { get; set; }
    }
}
