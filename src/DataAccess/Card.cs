/*
 * Holds one card's data: title, subtitle, button text and colors, separate image addresses for
 * desktop, tablet and mobile, a show order, a full-banner flag and an active flag, plus virtual
 * references to a CardHolder, a Brand and an inventory record.
 */
namespace SelreRen.DataAccess
{
    using System;
    
    public partial class Card
    {
        public int CardID { get; set; }
        public int CardHolderID { get; set; }
        public int ShowOrder { get; set; }
        public Nullable<long> shka { get; set; }
        public string ImageURL { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string BackgroundColor { get; set; }
        public string Subtitle { get; set; }
        public string ButtonText { get; set; }
        public bool IsFullBanner { get; set; }
        public bool Active { get; set; }
        public string ButtonColor { get; set; }
        public string ButtonTextColor { get; set; }
        public string TextColor { get; set; }
        /// <summary>
        /// BrandID is nullable, so a card can be stored without a brand id.
        /// </summary>
        public Nullable<int> BrandID { get; set; }
        /// <summary>
        /// KalaIDs is one string rather than a collection, so any ids it holds must be split by
        /// whoever reads it.
        /// </summary>
        public string KalaIDs { get; set; }
        public string ImageURLTablet { get; set; }
        public string ImageURLMobile { get; set; }
    
        /// <summary>
        /// These references are virtual, so a derived class can override them.
        /// </summary>
        public virtual inventory inventory { get; set; }
        public virtual CardHolder CardHolder { get; set; }
        public virtual Brand Brand { get; set; }
    }
}
