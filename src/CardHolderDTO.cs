using System;
using System.Data.Entity.Spatial;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SelreRen
{
    /// <summary>
    /// Entity Container to get all information of cardholder entity in database.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CardHolderDTO")]
    public class CardHolderDTO
    {
        /// <summary>
        /// To get or set cardHolderID as int
        /// </summary>
        [DataMember]
        public int CardHolderID { get; set; }

        /// <summary>
        /// To get or set showOrder as int
        /// </summary>
        [DataMember]
        public int ShowOrder { get; set; }

        /// <summary>
        /// To get or set title as string
        /// </summary>
        [DataMember]
        public string Title { get; set; }

        /// <summary>
        /// To get or set cardType as int
        /// </summary>
        [DataMember]
        public int CardType { get; set; }

        /// <summary>
        /// To get or set cards as virtual
        /// </summary>
        [DataMember]
        public virtual ICollection<CardDTO> Cards { get; set; }

        public CardHolderDTO()
        {
        }

        /// <summary>
        /// Copies a stored card holder with its cards, in the order they have.
        /// </summary>
        public CardHolderDTO(DataAccess.CardHolder holder)
        {
            CardHolderID = holder.CardHolderID;
            ShowOrder = holder.ShowOrder;
            Title = holder.Title;
            CardType = holder.CardType;
            Cards = holder.Cards.Select(c => new CardDTO
            {
                CardID = c.CardID,
                CardHolderID = c.CardHolderID,
                ShowOrder = c.ShowOrder,
                shka = c.shka,
                ImageURL = c.ImageURL,
                ImageURLTablet = c.ImageURLTablet,
                ImageURLMobile = c.ImageURLMobile,
                Title = c.Title,
                Link = c.Link,
                BackgroundColor = c.BackgroundColor,
                ButtonColor = c.ButtonColor,
                ButtonTextColor = c.ButtonTextColor,
                TextColor = c.TextColor,
                Subtitle = c.Subtitle,
                ButtonText = c.ButtonText,
                IsFullBanner = c.IsFullBanner,
                BrandId = c.BrandID,
                KalaIDs = string.IsNullOrEmpty(c.KalaIDs) ? new List<int>() : c.KalaIDs.Split(',').Select(a => int.Parse(a)).ToList()
            }).ToList();
        }
    }
}
