/*
 * Data contract for one item record: identifiers and text, an active flag fed from a string,
 * nullable amounts, a group id, a display order, and inventory and picture lists that stay out of
 * the contract.
 */
using SelreRen.DataAccess;
using System;
using System.Collections.Generic;
using System.Web;
using System.Runtime.Serialization;

namespace SelreRen
{
    [Serializable]
    [DataContract(Name = "Kala")]
    public class Kala
    {
        [DataMember]
        public long Shka { get; set; }

        [DataMember]
        public string NaKa { get; set; }

        [DataMember]
        public string VahSanj { get; set; }

        [DataMember]
        public long MohVah { get; set; }

        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// Write-only: only the exact string "1" (the stored flag for active) sets Active; any
        /// other value, including null, clears it.
        /// </summary>
        [DataMember]
        public string Active_ {
            // Each assignment to Active_ overwrites Active, so whichever of Active and Active_ is
            // set last decides the flag.
            set
            {
                if (value == Constants.True)
                    Active = true;
                else
                    Active = false;
            }
        }

        [DataMember]
        public string PromotionText { get; set; }

        /// <summary>
        /// These amounts are nullable so a missing value stays distinct from zero; code reading
        /// them must handle null.
        /// </summary>
        [DataMember]
        public decimal? MaxTaf { get; set; }

        [DataMember]
        public string ExpirationDate { get; set; }

        [DataMember]
        public int GroupRdf { get; set; }

        [DataMember]
        public decimal? FinalSalePrice { get; set; }

        [DataMember]
        public string Coka { get; set; }

        [DataMember]
        public string Bastebandi { get; set; }

        [DataMember]
        public decimal? PTax { get; set; }

        [DataMember]
        public decimal? PAvarez { get; set; }

        [DataMember]
        public forosh_price Prices { get; set; }

        /// <summary>
        /// Because the class carries DataContract, members without DataMember, such as Mojodi,
        /// PicUrl and PicsUrl, are left out of data contract serialization.
        /// </summary>
        public List<VW_InventoryAnbars> Mojodi { get; set; }

        public string PicUrl { get; set; }

        public List<string> PicsUrl { get; set; }

        /// <summary>
        /// ShowOrder is a plain int, so a record that never sets it keeps 0.
        /// </summary>
        [DataMember]
        public int ShowOrder { get; set; }
    }

}
