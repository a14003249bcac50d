/*
 * Web service operations that store promotional cards. Each one checks the token and its GUID,
 * maps CardDTO fields onto Card entities, has ToolBox upload or update the card images using FTP
 * settings read from overal_setting, and then saves through one sacEntities context. AddCards and
 * AddCard take new ids from the current maximum CardID and first remove stored cards that have the
 * same holder and shka. EditCard overwrites an existing card that it finds by id. Any exception is
 * passed to the caller through FaultMaker.Exception.
 */
using System;
using System.Data;
using System.ServiceModel.Web;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using SelreRen.Helper;
using SelreRen.DataAccess;
using System.Web.Hosting;
using System.Web;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <inheritdoc />
        public bool AddCards(List<CardDTO> cards, SecurityToken token)
        {
            try
            {
                // The token is checked before a context exists, and the GUID check runs against
                // the new context, so these two calls keep this order.
                Util.CheckToken(token);
                var context = DataAccess.sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // The FTP and image address settings are read by fixed ids from overal_setting;
                // changing the id list changes which settings ToolBox uploads the images with.
                var ftpSettings = context.overal_setting.Where(x => new List<int> { 324, 325, 326, 335, 336, 327 }.Contains(x.id)).ToList();
                List<Card> cardList = new List<Card>();
                // New ids follow the highest stored CardID, or start at 1 when the table is empty.
                // For example, with a maximum of 41 and three incoming cards, the cards get 42, 43
                // and 44.
                int cardId = !context.Cards.Any() ? 1 : context.Cards.Max(c => c.CardID) + 1;
                foreach (var card in cards)
                {
                    var c = new Card();
                    // The id is also written back onto the caller's DTO, so
                    // ToolBox.InsertCardImage below sees the final id.
                    card.CardID = c.CardID = cardId++;
                    c.CardHolderID = card.CardHolderID;
                    c.ShowOrder = card.ShowOrder;
                    c.Link = card.Link;
                    c.shka = card.shka;

                    c.Title = card.Title;
                    c.Link = card.Link;
                    c.BackgroundColor = card.BackgroundColor;
                    c.ButtonColor = card.ButtonColor;
                    c.ButtonTextColor = card.ButtonTextColor;
                    c.TextColor = card.TextColor;
                    c.Subtitle = card.Subtitle;
                    c.ButtonText = card.ButtonText;
                    c.IsFullBanner = card.IsFullBanner;
                    c.BrandID = card.BrandId;
                    // The list is joined with commas, so [5, 9] is stored as "5,9". A null or
                    // empty list is stored as null.
                    c.KalaIDs = card.KalaIDs != null && card.KalaIDs.Any() ? string.Join(",", card.KalaIDs) : null;

                    // The image URLs are copied from the DTO only after this call, so it must run
                    // before the three assignments below.
                    ToolBox.InsertCardImage(card, ftpSettings);
                    c.ImageURL = card.ImageURL;
                    c.ImageURLTablet = card.ImageURLTablet;
                    c.ImageURLMobile = card.ImageURLMobile;

                    cardList.Add(c);
                }

                // Within each holder, stored cards whose shka matches an incoming card are queued
                // for removal. A batch therefore replaces earlier cards of the same holder and
                // shka instead of adding duplicates.
                foreach (var item in cards.GroupBy(x => x.CardHolderID))
                {
                    var listSHKA = item.Select(x => x.shka).ToList(); 
                    try
                    {
                        context.Cards.RemoveRange(context.Cards.Where(x => x.CardHolderID == item.Key && listSHKA.Contains(x.shka)));
                    }
                    catch { }
                }

                // The removals and the additions are committed by a single SaveChanges. The new
                // ids are all above the old maximum, so they never reuse the id of a removed row.
                context.Cards.AddRange(cardList);
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Adds a card
        /// </summary>
        public CardDTO AddCard(CardDTO card, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = DataAccess.sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                Card cardEntity = new Card();

                // The same max-plus-one rule as AddCards is used here, applied to a single card.
                card.CardID = cardEntity.CardID = !context.Cards.Any() ? 1 : context.Cards.Max(c => c.CardID) + 1;

                cardEntity.CardHolderID = card.CardHolderID;
                cardEntity.ShowOrder = card.ShowOrder;
                cardEntity.Link = card.Link;
                cardEntity.shka = card.shka;

                cardEntity.Title = card.Title;
                cardEntity.Link = card.Link;
                cardEntity.BackgroundColor = card.BackgroundColor;
                cardEntity.ButtonColor = card.ButtonColor;
                cardEntity.ButtonTextColor = card.ButtonTextColor;
                cardEntity.TextColor = card.TextColor;
                cardEntity.Subtitle = card.Subtitle;
                cardEntity.ButtonText = card.ButtonText;
                cardEntity.IsFullBanner = card.IsFullBanner;
                cardEntity.BrandID = card.BrandId;
                // As in AddCards, the ids are joined with commas, and a null or empty list becomes
                // null.
                cardEntity.KalaIDs = card.KalaIDs != null && card.KalaIDs.Any() ? string.Join(",", card.KalaIDs) : null;

                var ftpSettings = context.overal_setting.Where(x => new List<int> { 324, 325, 326, 335, 336, 327 }.Contains(x.id)).ToList();
                ToolBox.InsertCardImage(card, ftpSettings);

                cardEntity.ImageURL = card.ImageURL;
                cardEntity.ImageURLTablet = card.ImageURLTablet;
                cardEntity.ImageURLMobile = card.ImageURLMobile;

                // Only holder 10 has its existing card with the same shka replaced. First throws
                // when no such card exists, and the empty catch then lets the add go ahead. For
                // other holders, cards that share a shka are kept alongside the new one.
                if (cardEntity.CardHolderID == 10)
                {
                    try
                    {
                        context.Cards.Remove(context.Cards.First(x => x.CardHolderID == cardEntity.CardHolderID && x.shka == cardEntity.shka));
                    }
                    catch { }
                }

                context.Cards.Add(cardEntity);
                context.SaveChanges();

                // This repeats the id that was already set on the DTO, so the returned DTO carries
                // the stored id and the URLs that ToolBox set.
                card.CardID = cardEntity.CardID;

                return card;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// Edits a card
        /// </summary>
        public CardDTO EditCard(CardDTO card, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                int CardId = card.CardID;
                var context = DataAccess.sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                var storedCard = context.Cards.FirstOrDefault(c => c.CardID == CardId);
                // NotFound is thrown inside the try, so it also passes through the catch and
                // FaultMaker.Exception before it reaches the caller.
                if (storedCard == null) throw FaultMaker.NotFound();
                // CardID itself is never reassigned. The tracked entity is changed field by field
                // and written by SaveChanges.
                storedCard.CardHolderID = card.CardHolderID;
                storedCard.ShowOrder = card.ShowOrder;
                storedCard.Link = card.Link;
                storedCard.shka = card.shka;

                storedCard.Title = card.Title;
                storedCard.Link = card.Link;
                storedCard.BackgroundColor = card.BackgroundColor;
                storedCard.ButtonColor = card.ButtonColor;
                storedCard.ButtonTextColor = card.ButtonTextColor;
                storedCard.TextColor = card.TextColor;
                storedCard.Subtitle = card.Subtitle;
                storedCard.ButtonText = card.ButtonText;
                storedCard.IsFullBanner = card.IsFullBanner;
                storedCard.BrandID = card.BrandId;
                storedCard.KalaIDs = card.KalaIDs != null && card.KalaIDs.Any() ? string.Join(",", card.KalaIDs) : null;

                var ftpSettings = context.overal_setting.Where(x => new List<int> { 324, 325, 326, 335, 336, 327 }.Contains(x.id)).ToList();
                // This uses UpdateCardImage rather than InsertCardImage, with the same setting ids
                // as the add methods. The stored image URLs are taken from the DTO after that call
                // returns.
                ToolBox.UpdateCardImage(card, ftpSettings);
                storedCard.ImageURL = card.ImageURL;
                storedCard.ImageURLTablet = card.ImageURLTablet;
                storedCard.ImageURLMobile = card.ImageURLMobile;
                context.SaveChanges();
                // The caller's DTO is returned as it now stands, including any image URLs that
                // UpdateCardImage changed.
                return card;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }


    }

}
