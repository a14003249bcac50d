/*
 * A customer record exchanged as a data contract, in which only the members marked DataMember
 * belong to the contract. Beside the typed properties are write-only setters whose names end in an
 * underscore. They accept raw values in looser forms, such as a "1" string, a nullable int or a
 * long, and convert each one into its matching typed property. These setters carry no DataMember,
 * so they are not part of the contract themselves; only the properties they fill are.
 */
using SelreRen.Helper;
using System;
using System.Runtime.Serialization;
using System.Web;

namespace SelreRen
{
    [Serializable()]
    [DataContract(Name = "Customer")]
    public class Customer
    {
        [DataMember]
        public int Shmo { get; set; }
        [DataMember]
        public string Moname { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public int? VisRdf { get; set; }
        [DataMember]
        public int? Masir { get; set; }
        [DataMember]
        public string Sharh { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string Job { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string Tel1 { get; set; }
        [DataMember]
        public string Tel2 { get; set; }
        [DataMember]
        public string Cell { get; set; }
        [DataMember]
        public decimal Credit { get; set; }
        [DataMember]
        public decimal Man { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool ShopAccess { get; set; }
        [DataMember]
        public string ExpirationDateShopAccess { get; set; }
        /// <summary>
        /// Write-only: exactly "1" sets Active to true, and any other string, including null or
        /// "true", sets it to false.
        /// </summary>
        public string Active_
        {
            set
            {
                if (String.Compare(value, "1") == 0)
                    this.Active = true;
                else
                    this.Active = false;
            }
        }
        [DataMember]
        public double? Longitude { get; set; }
        [DataMember]
        public double? Latitude { get; set; }
        [DataMember]
        public bool Special { get; set; }

        /// <summary>
        /// Same mapping as Active_: only the string "1" makes Special true.
        /// </summary>
        public string Special_
        {
            set
            {
                if (String.Compare(value, "1") == 0)
                    Special = true;
                else
                    Special = false;
            }
        }
        [DataMember]
        public bool BlackList { get; set; }
        /// <summary>
        /// Only a value of 1 sets BlackList; null, 0 or any other number clears it, so assigning
        /// null overwrites an earlier true.
        /// </summary>
        public int? BlackList_
        {
            set
            {
                if (value == 1)
                {
                    BlackList = true;
                }
                else
                {
                    BlackList = false;
                }
            }
        }
        [DataMember]
        public int GroupRdf { get; set; }
        [DataMember]
        public string LastVisitDate { get; set; }
        public long LastVisitDate_
        {
            set
            {
                // Zero or negative values are ignored and leave LastVisitDate unchanged; a
                // positive value passes through Util.EpochToDateTime and then Util.ToLocalDateTime
                // to produce the stored string.
                if (value > 0)
                    LastVisitDate = SelreRen.Helper.Util.ToLocalDateTime(SelreRen.Helper.Util.EpochToDateTime(value));
            }
        }
        [DataMember]
        public string LastFactorDate { get; set; }
    }
}
