using System;
using System.Data.Entity.Spatial;
using System.Runtime.Serialization;
using SelreRen.DataAccess;

namespace SelreRen
{
    /// <summary>
    /// Entity Container to get information compatual Shop-Kart to use.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CustomerCartDTO")]
    public class CustomerCartDTO
    {
        /// <summary>
        /// To get or set shop as Long
        /// </summary>
        [DataMember]
        public long Shka { get; set; }

        /// <summary>
        /// To get or set Count of Kala as Decimal
        /// </summary>
        [DataMember]
        public decimal Quantity { get; set; }

        /// <summary>
        /// To get or set Count of Customer Card Code as Integer
        /// </summary>
        [DataMember]
        public int Shmo { get; set; }

        /// <summary>
        /// To get or set Factor line is Active as Boolean
        /// </summary>
        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// To get or set Code kala as Integer
        /// </summary>
        [DataMember]
        public int MohVah { get; set; }

        #region Att of Kala for user
        #region Kalayeman
        /// <summary>
        /// To get or set inventory Entity as Inventory
        /// </summary>
        [DataMember]
        internal inventory ali;
        /// <summary>
        /// To get or set VahSanjesh as String
        /// </summary>
        [DataMember]
        internal string VahSanj;
        /// <summary>
        /// To get or set PAvarez as Decimal
        /// </summary>
        [DataMember]
        public decimal PAvarez;

        /// <summary>
        /// shopping assistance ID
        /// </summary>
        [DataMember]
        public long id { get; set; }

        /// <summary>
        /// To get or set Name Sanf as String
        /// </summary>
        [DataMember]
        public string name { get; set; }

        /// <summary>
        /// To get or set Description of kala as String
        /// </summary>
        [DataMember]
        public string description { get; set; }

        /// <summary>
        /// To get or set shortDetails as String
        /// </summary>
        [DataMember]
        public string shortDetails { get; set; }

        /// <summary>
        /// Price1Fee as Decimal
        /// </summary>
        [DataMember]
        public decimal price1 { get; set; }

        /// <summary>
        /// Price2Fee as Decimal
        /// </summary>
        [DataMember]
        public decimal price2 { get; set; }

        /// <summary>
        /// Price3Fee as Decimal
        /// </summary>
        [DataMember]
        public decimal price3 { get; set; }

        /// <summary>
        /// Price4Fee as Decimal
        /// </summary>
        [DataMember]
        public decimal price4 { get; set; }

        /// <summary>
        /// Price5Fee as Decimal
        /// </summary>
        [DataMember]
        public decimal price5 { get; set; }

        /// <summary>
        /// Price Sale for customer As Decimal
        /// </summary>
        [DataMember]
        public decimal salePrice { get; internal set; }

        /// <summary>
        /// discount percent is valid for customer as int (vaghty feale discount dar in factor bashad)
        /// </summary>        
        [DataMember]
        public int discount { get; internal set; }

        /// <summary>
        /// To get or set Number of Kala as Decimal
        /// </summary>
        [DataMember]
        public decimal stock { get; internal set; }

        /// <summary>
        /// To get or set BrandID as int
        /// </summary>
        [DataMember]
        public int brandId { get; internal set; }

        /// <summary>
        /// To get or set BrandName as string
        /// </summary>
        [DataMember]
        public string brand { get; internal set; }

        /// <summary>
        /// shomare kalaie jadid
        /// </summary>        
        [DataMember]
        public bool newPro { get; internal set; }

        /// <summary>
        /// shomare kalaie vizhe
        /// </summary>        
        [DataMember]
        public bool sale { get; internal set; }

        /// <summary>
        /// Name of Seri as String
        /// </summary>
        [DataMember]
        public string category { get; internal set; }

        /// <summary>
        /// ID of Product's Category
        /// </summary>
        [DataMember]
        public int categoryId { get; internal set; }

        /// <summary>
        /// To get or set KhadamatMaliat as Decimal
        /// </summary>
        [DataMember]
        public decimal ptax { get; internal set; }

        /// <summary>
        /// To get or set addres of file Pictures as String
        /// </summary>
        [DataMember]
        public string pictures { get; internal set; }

        /// <summary>
        /// Maximum Price in factor Grouped by kalaCode
        /// </summary>
        [DataMember]
        public decimal maxPrice { get; set; }

        /// <summary>
        /// Minimum price in factor Grouped by kalaCode
        /// </summary>
        [DataMember]
        public decimal minPrice { get; set; }

        /// <summary>
        /// Maximum number or count that is in all factors with same code kala !!
        /// </summary>
        [DataMember]
        public decimal maxTedad { get; set; }

        /// <summary>
        /// Minimum number or count that is in all factors with same code kala !!
        /// </summary>
        [DataMember]
        public decimal minTedad { get; set; }

        /// <summary>
        /// lise azStool forushniaz as bool
        /// </summary>
        [DataMember]
        public bool SaleJustVahed { get; set; }
        #endregion
        #endregion
    }
}
