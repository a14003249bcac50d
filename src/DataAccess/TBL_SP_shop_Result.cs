/*
 * Holds one shop listing row as plain settable properties, with no logic: identifiers, status,
 * expiry, pricing, group links, image address and promotion text.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public class TBL_SP_shop_Result
    {
        public string NaKa {get;set;}
        public string Coka {get;set;}
        public long Shka {get;set;}
        public string Active_ {get;set;}
        public string ExpirationDate {get;set;}
        public long MohVah {get;set;}
        /// <summary>
        /// These price fields are nullable, so a missing price stays null instead of becoming zero,
        /// unlike the int PTax.
        /// </summary>
        public Nullable<decimal> FinalSalePrice {get;set;}
        public int GroupRdf {get;set;}
        public Nullable<double> MaxTaf {get;set;}
        public string VahSanj {get;set;}
        public string Bastebandi {get;set;}
        public Nullable<decimal> PAvarez {get;set;}
        public int PTax {get;set;}
        public Nullable<decimal> Price {get;set;}
        public Nullable<int> ParentRdf {get;set;}
        public string GroupName { get; set; }
        public string imageAddress { get; set; }
        public string promotionText { get; set; }
    }
    
}
