/*
 * Plain data class describing one inventory record as settable properties, with no logic beyond
 * its constructor. Scalar properties carry the record's own values, while the virtual properties
 * near the end reach related objects: three single references and nine collections. The
 * constructor fills every collection with an empty HashSet, so code can add related items to a new
 * object at once; the single references stay null until assigned.
 */
namespace SelreRen.DataAccess
{
    using System;
    using System.Collections.Generic;
    
    public class inventory
    {
        /// <summary>
        /// Long identifier of the record; InventorySetting.shka uses the same type, so a setting
        /// can hold this value.
        /// </summary>
        public long shka { get; set; }
        public string naka { get; set; }
        public string coka { get; set; }
        public int group_rdf { get; set; }
        public string vahsanj { get; set; }
        public long mohvah { get; set; }
        public decimal mojkavah { get; set; }
        public int mojkajoz { get; set; }
        public int reopoint { get; set; }
        public string bastebandi { get; set; }
        public decimal tedbastebandi { get; set; }
        /// <summary>
        /// Nullable members start as null on a new object, while plain decimal and int members
        /// start at 0; for example new inventory() gives vahwe null and vahsp 0.
        /// </summary>
        public Nullable<decimal> vahwe { get; set; }
        public decimal vahsp { get; set; }
        public Nullable<decimal> visper { get; set; }
        /// <summary>
        /// Stored as free text rather than a bool, so this class accepts any string, including
        /// null.
        /// </summary>
        public string active { get; set; }
        public decimal pure_buy_price { get; set; }
        public decimal buy_price { get; set; }
        public decimal inventory_price { get; set; }
        public Nullable<int> MODPAR { get; set; }
        public Nullable<decimal> buyjoz { get; set; }
        public string sharh { get; set; }
        public Nullable<int> min_sef { get; set; }
        public Nullable<int> ted_f_ja { get; set; }
        public Nullable<int> ted_ja { get; set; }
        public Nullable<long> shka_ja { get; set; }
        public Nullable<decimal> barbari_vahed { get; set; }
        public Nullable<decimal> ptax { get; set; }
        public Nullable<decimal> inventory_price_tax { get; set; }
        public Nullable<decimal> maxtafnaghd { get; set; }
        public Nullable<int> black_list { get; set; }
        public Nullable<decimal> backfine { get; set; }
        /// <summary>
        /// Kept as a string, so nothing here parses or checks it as a date; callers handle the
        /// format themselves.
        /// </summary>
        public string ExpirationDate { get; set; }
        public Nullable<decimal> FinalSalePrice { get; set; }
        public Nullable<decimal> PAvarez { get; set; }
        public decimal ImPureBuyPrice { get; set; }
        public decimal MaxJozForosh { get; set; }
        public Nullable<decimal> PerPos { get; set; }
        public Nullable<int> GoodsKindID { get; set; }
        public Nullable<int> BrandID { get; set; }
        public int ShowOrder { get; set; }
        public decimal PerTafifKharid { get; set; }
        public string KalaID { get; set; }
        public Nullable<decimal> ProductionPrice { get; set; }
        public string IRC { get; set; }
        public Nullable<bool> ShowGoodsInWindows { get; set; }
        public Nullable<bool> ShowGoodsInTablet { get; set; }
        public Nullable<bool> ShowGoodsInSite { get; set; }
        public Nullable<bool> Mashmool { get; set; }
        public decimal PerTafifForosh { get; set; }
        public Nullable<int> MohvahBasteBandi { get; set; }
    
        /// <summary>
        /// Virtual so a derived class can override it; unlike the collections below, the
        /// constructor does not set it, so it stays null until assigned.
        /// </summary>
        public virtual forosh_price forosh_price { get; set; }
        public virtual ICollection<inventory_anbars> inventory_anbars { get; set; }
        public virtual kagroup kagroup { get; set; }
        public virtual ICollection<subsailfact> subsailfacts { get; set; }
        public virtual ICollection<sys_kal> sys_kal { get; set; }
        public virtual ICollection<Kala_Image> Kala_Image { get; set; }
        public virtual Brand Brand { get; set; }
        public virtual ICollection<TblMostSalesGood> TblMostSalesGoods { get; set; }
        public virtual ICollection<Card> Cards { get; set; }
        public virtual ICollection<CustomerCart> CustomerCarts { get; set; }
        public virtual ICollection<TblMostSalesGoodsBriraRex> TblMostSalesGoodsBriraRexs { get; set; }
        /// <summary>
        /// Holds InventorySetting objects, each of which also carries its own shka and inventory
        /// reference; nothing in this class keeps the two sides in step.
        /// </summary>
        public virtual ICollection<InventorySetting> InventorySettings { get; set; }
    
        public inventory()
        {
            // Each HashSet keeps one copy of an object added twice, judged by the element type's
            // Equals and GetHashCode.
            this.inventory_anbars = new HashSet<inventory_anbars>();
            this.subsailfacts = new HashSet<subsailfact>();
            this.sys_kal = new HashSet<sys_kal>();
            this.Kala_Image = new HashSet<Kala_Image>();
            this.TblMostSalesGoods = new HashSet<TblMostSalesGood>();
            this.Cards = new HashSet<Card>();
            this.CustomerCarts = new HashSet<CustomerCart>();
            this.TblMostSalesGoodsBriraRexs = new HashSet<TblMostSalesGoodsBriraRex>();
            // Last of the nine collections; a new collection property needs its own line here or
            // it will start as null.
            this.InventorySettings = new HashSet<InventorySetting>();
        }
    }
}
