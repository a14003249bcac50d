/*
 * Entity row of the CUSTOMERs set, keyed by SHMO, holding a customer's names, phone numbers,
 * flags, coordinates, amounts and login data, with a navigation to its custgroup.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;

    public class CUSTOMER
    {
        public int SHMO { get; set; }
        public string MONAME { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string addre { get; set; }
        public string tell1 { get; set; }
        public string tell2 { get; set; }
        public string cell { get; set; }
        /// <summary>
        /// Text flags, not booleans: they hold Constants.True or Constants.False ("1" or "0") and
        /// are compared as strings.
        /// </summary>
        public string active { get; set; }
        public string special { get; set; }
        public Nullable<int> black_list { get; set; }
        public int group_rdf { get; set; }
        public int vis_rdf { get; set; }
        public Nullable<int> shomare_masir { get; set; }
        /// <summary>
        /// Nullable, so a customer row may carry no coordinates at all.
        /// </summary>
        public Nullable<double> Lat { get; set; }
        public Nullable<double> Lng { get; set; }
        /// <summary>
        /// man and cred are non-nullable, so every row has a value, while MaxManFactor may be null.
        /// </summary>
        public decimal man { get; set; }
        public decimal cred { get; set; }
        public Nullable<decimal> MaxManFactor { get; set; }
        public string date { get; set; }
        public string Username { get; set; }
        /// <summary>
        /// Holds EncryptClass.EncryptAES output; because that encryption is deterministic, a typed
        /// password can be matched by encrypting it and comparing the text.
        /// </summary>
        public string Password { get; set; }
        public Nullable<bool> ShopAccess { get; set; }
        public string ExpirationDateShopAccess { get; set; }
        public Nullable<bool> DisableSubscriptionSms { get; set; }
        public string Mobile { get; set; }
        public Nullable<bool> Approved { get; set; }
        public Nullable<int> RDFSecurityToken { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework may load the group lazily through a proxy.
        /// </summary>
        public virtual custgroup custgroup { get; set; }
    }
}
