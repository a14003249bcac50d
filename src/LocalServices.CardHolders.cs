/*
 * Service operations that list, add, edit and delete card holders and their cards through an
 * Entity Framework context, plus a sales-detail report and an assembly-version query. Every
 * operation except Version checks the token first, and the three write operations also pass the
 * token's GUID and user id to Util.CheckGUID before touching data. Each call opens its own context
 * with sacEntities.Context(), so nothing is shared between calls. Exceptions raised inside a try
 * block are rethrown as whatever FaultMaker.Exception returns.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Returns every card holder, highest ShowOrder first, with its cards loaded in the same
        /// query and sorted by shka descending, then pads the main banner holder up to four cards.
        /// </summary>
        public List<CardHolderDTO> GetCardHolders(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                // ToList runs the query before Select, so the lambda that reassigns Cards and
                // builds each DTO runs in memory rather than being translated to SQL.
                var cardHolders = context.CardHolders.Include(ch => ch.Cards).OrderByDescending(ch => ch.ShowOrder).ToList().Select(x =>
                {
                    x.Cards = x.Cards.OrderByDescending(c => c.shka).ToList();
                    return new CardHolderDTO(x);
                }).ToList();
                // With no MainBanners holder the ?. yields null, and null < 4 is false, so the
                // block is skipped; only the first MainBanners holder is ever padded.
                if (cardHolders.FirstOrDefault(x => x.CardType == CardType.MainBanners)?.Cards.Count() < 4)
                {
                    var banner = cardHolders.First(x => x.CardType == CardType.MainBanners);
                    // Each case brings the count to four: one card A becomes A,A,A,A; two cards
                    // A,B become A,B,A,B; three cards A,B,C become A,B,C,A. Zero cards matches no
                    // case and stays empty.
                    switch (banner.Cards.Count)
                    {
                        case 1:
                            for (int i = 0; i < 3; i++)
                            {
                                banner.Cards.Add(banner.Cards.First());
                            }
                            break;
                        case 2:
                            // The copy is built first and the original list appended to it, so the
                            // new list is assigned only after both halves are in place.
                            var cards = banner.Cards.ToList();
                            cards.AddRange(banner.Cards);
                            banner.Cards = cards;
                            break;
                        case 3:
                            banner.Cards.Add(banner.Cards.First());
                            break;
                    }
                }
                return cardHolders;
            }
            catch (Exception exception)
            {
                throw FaultMaker.Exception(exception);
            }
        }
        /// <summary>
        /// Maps the incoming DTO onto a new CardHolder entity and its cards, saves it, and hands
        /// the DTO back with the database-generated id.
        /// </summary>
        public CardHolderDTO AddCardHolder(CardHolderDTO cardHolder, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                var dbCardHolder = new CardHolder();
                dbCardHolder.ShowOrder = cardHolder.ShowOrder;
                dbCardHolder.Title = cardHolder.Title;
                dbCardHolder.CardType = cardHolder.CardType;
                // The Cards collection is only created when the input has at least one card; a
                // null or empty list adds a holder with no cards.
                if (cardHolder.Cards != null && cardHolder.Cards.Any())
                {
                    dbCardHolder.Cards = new List<Card>();
                    foreach (var card in cardHolder.Cards)
                    {
                        // KalaIDs is stored as one comma-joined string, for example ids 12 and 7
                        // become "12,7"; a null or empty list is stored as null.
                        dbCardHolder.Cards.Add(new DataAccess.Card()
                        {
                            ShowOrder = card.ShowOrder,
                            shka = card.shka,
                            ImageURL = card.ImageURL,
                            ImageURLTablet = card.ImageURLTablet,
                            ImageURLMobile = card.ImageURLMobile,
                            Title = card.Title,
                            Link = card.Link,
                            BackgroundColor = card.BackgroundColor,
                            Subtitle = card.Subtitle,
                            ButtonText = card.ButtonText,
                            IsFullBanner = card.IsFullBanner,
                            BrandID = card.BrandId,
                            KalaIDs = (card.KalaIDs != null && card.KalaIDs.Any()) ? string.Join(",", card.KalaIDs) : null
                        });
                    }
                }
                context.CardHolders.Add(dbCardHolder);
                context.SaveChanges();
                // The id is only known after SaveChanges, so it is copied back here for the
                // caller.
                cardHolder.CardHolderID = dbCardHolder.CardHolderID;
                return cardHolder;
            }
            catch (Exception exception)
            {
                throw FaultMaker.Exception(exception);
            }
        }
        /// <summary>
        /// Updates ShowOrder, Title and CardType of the stored holder with the same id; First
        /// throws when no row matches, and that exception goes through FaultMaker.Exception.
        /// Incoming cards are appended to the stored ones, not swapped in for them.
        /// </summary>
        public CardHolder EditCardHolder(CardHolder cardHolder, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                var dbCardHolder = context.CardHolders.First(ch => ch.CardHolderID == cardHolder.CardHolderID);
                dbCardHolder.ShowOrder = cardHolder.ShowOrder;
                dbCardHolder.Title = cardHolder.Title;
                dbCardHolder.CardType = cardHolder.CardType;
                if (cardHolder.Cards != null && cardHolder.Cards.Any())
                {
                    foreach (var card in cardHolder.Cards)
                    {
                        dbCardHolder.Cards.Add(new DataAccess.Card()
                        {
                            ShowOrder = card.ShowOrder,
                            shka = card.shka,
                            ImageURL = card.ImageURL,
                            ImageURLTablet = card.ImageURLTablet,
                            ImageURLMobile = card.ImageURLMobile,
                            Title = card.Title,
                            Link = card.Link,
                            BackgroundColor = card.BackgroundColor,
                            Subtitle = card.Subtitle,
                            ButtonText = card.ButtonText,
                            IsFullBanner = card.IsFullBanner,
                            BrandID = card.BrandID,
                            KalaIDs = (card.KalaIDs != null && card.KalaIDs.Any()) ? string.Join(",", new[] { card.KalaIDs }) : null
                        });
                    }
                }
                context.SaveChanges();
                // The caller's object is returned as given, not the tracked database entity.
                return cardHolder;
            }
            catch (Exception exception)
            {
                throw FaultMaker.Exception(exception);
            }
        }
        /// <summary>
        /// Deletes one card holder by its id given as text; a non-numeric id makes int.Parse throw
        /// inside the try, so it too becomes a fault.
        /// </summary>
        public bool RemoveCardHolder(string cardHolderId, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var id = int.Parse(cardHolderId);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                var cardHolder = context.CardHolders.FirstOrDefault(ch => ch.CardHolderID == id);
                // The NotFound fault is thrown inside the try, so the catch below also passes it
                // to FaultMaker.Exception.
                if (cardHolder == null)
                    throw FaultMaker.NotFound();
                context.CardHolders.Remove(cardHolder);
                context.SaveChanges();
                return true;
            }
            catch (Exception exception)
            {
                throw FaultMaker.Exception(exception);
            }
        }
        /// <summary>
        /// Lists sale lines for one shmo whose act_date falls between two bounds, both bounds
        /// included.
        /// </summary>
        public List<FactorDetail> FactorDetailReport(string shMO, string beginDate, string endDate, SecurityToken token)
        {
            // The token check, number parsing and date slicing sit outside the try, so their
            // exceptions are not passed through FaultMaker; a date shorter than eight characters
            // makes Substring throw.
            Util.CheckToken(token);
            var shmo = int.Parse(shMO);
            // Inserts slashes after the fourth and sixth characters so the bound has the same
            // slash-separated form as act_date.
            var begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
            var endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);
            try
            {
                var context = sacEntities.Context();
                // Where follows the projection but still runs before ToList, so the filter becomes
                // part of the database query; the date test is a string comparison.
                return context.VW_Forush_DarBazeZamani.Select(x => new FactorDetail
                {
                    FactNo = x.facfo,
                    NTakhfif = x.Ntafif,
                    NBarbari = x.Nbarbari,
                    NTax = x.Ntax,
                    NAvarez = x.Navarez,
                    NJamekol = x.NPricekol,
                    BTakhfif = x.Btafif,
                    BBarbari = x.Bbarbari,
                    BTax = x.Btax,
                    BAvarez = x.Bavarez,
                    BJamekol = x.BPricekol,
                    KhTakhfif = x.KHtafif,
                    KhBarbari = x.KHbarbari,
                    KhTax = (double?)x.KHtax,
                    KhAvarez = x.KHavarez,
                    KhJamekol = x.KHPricekol,
                    JOZPRICE = x.JOZPRICE,
                    mohvah = x.mohvah,
                    KHtedjoz = x.KHtedjoz,
                    KHtedvah = x.KHtedvah,
                    pertaf = (double?)x.pertaf,
                    Shmo = x.shmo,
                    Shka = x.shka,
                    description = x.naka,
                    Date = x.act_date
                }).Where(x => x.Shmo == shmo && x.Date.CompareTo(begd) >= 0 && x.Date.CompareTo(endd) <= 0).ToList();
            }
            catch (Exception exception)
            {
                throw FaultMaker.Exception(exception);
            }
        }
        public string Version()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Build, version.Revision);
        }
    }
}
