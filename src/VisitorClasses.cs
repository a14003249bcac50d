/*
 * Plain data-holder types: two customer records, several small login, bank, payment-term and
 * filter types, and a position record. None of them holds logic except the two constructors of
 * VisitorLocation. Only TabletCustomer and KgCustomer carry Serializable and DataContract. The
 * remaining classes mark members with DataMember but declare no DataContract.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// DataContract fixes the contract name as TabletCustomer. With that attribute present,
    /// data-contract serialization includes only the members marked DataMember.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TabletCustomer")]
    public class TabletCustomer
    { 
        [DataMember]
        public int vis_rdf { get; set; }

        [DataMember]
        public int? shmo { get; set; }

        [DataMember]
        public string name { get; set; }

        [DataMember]
        public string melli_code { get; set; }

        [DataMember]
        public string tell1 { get; set; }

        [DataMember]
        public string tell2 { get; set; }

        [DataMember]
        public string cell { get; set; }

        [DataMember]
        public string address { get; set; }

        [DataMember]
        public string sharh { get; set; }

        [DataMember]
        public int owners_count { get; set; }

        [DataMember]
        public decimal metraj_shop { get; set; }

        [DataMember]
        public decimal metraj_yakhchal { get; set; }

        [DataMember]
        public int yakhchal_count { get; set; }

        [DataMember]
        public string tablo { get; set; }

        [DataMember]
        public int sabeghe { get; set; }

        [DataMember]
        public string vis_name { get; set; }

        [DataMember]
        public bool estijari { get; set; }

        /// <summary>
        /// Dates are kept as strings with no parsing here, so their format is whatever the producer
        /// writes.
        /// </summary>
        [DataMember]
        public string create_date { get; set; }

        [DataMember]
        public string birth_date { get; set; }

        [DataMember]
        public int id { get; set; }

        [DataMember]
        public double? Lat { get; set; }

        [DataMember]
        public double? Lng { get; set; }

        [DataMember]
        public int sysid { get; set; }
    }

    /// <summary>
    /// Same serialization setup as TabletCustomer, with its own fixed contract name and PascalCase
    /// member names.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KgCustomer")]
    public class KgCustomer
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string CodeMeli { get; set; }

        [DataMember]
        public string Cell { get; set; }

        [DataMember]
        public string Tell1 { get; set; }

        [DataMember]
        public string Tell2 { get; set; }

        [DataMember]
        public string DateServer { get; set; }

        [DataMember]
        public string TimeServer { get; set; }

        [DataMember]
        public string Address { get; set; }

        [DataMember]
        public string Explain { get; set; }

        [DataMember]
        public int? ShmoInCustomer { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public double? Lat { get; set; }

        [DataMember]
        public double? Lng { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// Kept next to Password, but nothing in this class compares the two.
        /// </summary>
        [DataMember]
        public string ConfirmPassword { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string LastName { get; set; }
    }
    public class VisitorLogin
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
    /// <summary>
    /// Uses public fields rather than properties and has the same shape as BankName.
    /// </summary>
    public class Bank
    {
        [DataMember]
        public int Rdf;
        [DataMember]
        public string Name;
    }
    public class BankName
    {
        [DataMember]
        public int Rdf;

        [DataMember]
        public string Name;
    }
    public class PaymentTime
    {
        [DataMember]
        public int Rdf;
        /// <summary>
        /// Days is a plain int with no range check, so zero or negative values pass through
        /// unchanged.
        /// </summary>
        [DataMember]
        public int Days;
        [DataMember]
        public string Name;
    }
    /// <summary>
    /// Holds the same two string properties as VisitorLogin but is a separate type.
    /// </summary>
    public class NotPaidFactor
    {
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
    public class VisitorFilter
    {
        [DataMember]
        public int Rdf;
        /// <summary>
        /// DT here is a string, while VisitorLocation stores its DT as a long.
        /// </summary>
        [DataMember]
        public string DT;
    }
    public class VisitorLocation
    {
        [DataMember]
        public int VisRdf { get; set; }
        /// <summary>
        /// DT and DTEnd are raw long values; this code does not fix their unit.
        /// </summary>
        [DataMember]
        public long DT { get; set; }
        [DataMember]
        public long DTEnd { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public double Latitude { get; set; }
        /// <summary>
        /// Latitude comes first, then longitude. For example, new VisitorLocation(35.7, 51.4, 1000)
        /// gives Latitude 35.7, Longitude 51.4, DT 1000 and DTEnd 0 from the default. VisRdf is not
        /// set and stays 0.
        /// </summary>
        public VisitorLocation(double _Lat, double _Lng, long _ArrivalTime, long _StopTime = 0)
        {
            Latitude = _Lat;
            Longitude = _Lng;
            DT = _ArrivalTime;
            DTEnd = _StopTime;
        }
        /// <summary>
        /// Allows creating an instance without arguments, for example through an object
        /// initializer.
        /// </summary>
        public VisitorLocation()
        {
        }
    }
}
