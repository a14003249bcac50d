/*
 * Tests the Shop service's card holders and cards. Writes go through an admin token from
 * Admin.Token, and reads go through a plain device token. The same writes made with the plain
 * token are expected to fault and leave the stored rows untouched.
 */
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S6: banner card holders and their cards.</summary>
    public class CardTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public CardTests(ServiceFixture service)
        {
            this.service = service;
            // xUnit creates a class instance per test but shares the fixture, so the Any guard
            // stops Admin.NoFtp from seeding settings twice.
            service.Seed(db => { if (!db.overal_setting.Any()) Admin.NoFtp(db); });
        }

        [Fact]
        public void AddsHoldersAndCardsAndListsTheMainBannerFilledToFour()
        {
            var token = ServiceFixture.Token();
            var admin = Admin.Token(service);

            // Main has ShowOrder 2, Offers 1 and Side later defaults to 0, and the expected lists
            // run Main, Offers, Side: descending ShowOrder.
            var banners = service.Shop.AddCardHolder(new CardHolderDTO { Title = "Main", ShowOrder = 2, CardType = CardType.MainBanners }, admin);
            var offers = service.Shop.AddCardHolder(new CardHolderDTO { Title = "Offers", ShowOrder = 1, CardType = 1 }, admin);
            var card = service.Shop.AddCard(new CardDTO { CardHolderID = banners.CardHolderID, Title = "B1", shka = 11, KalaIDs = new[] { 1, 2 }.ToList() }, admin);
            // Only these two cards carry an ImageFile, and only their ImageURL is checked for the
            // per-card name ending in CardID.jpg.
            Assert.True(service.Shop.AddCards(new[] { new CardDTO { CardHolderID = offers.CardHolderID, Title = "O1", shka = 21, ImageFile = "AA==" }, new CardDTO { CardHolderID = offers.CardHolderID, Title = "O2", shka = 22, ImageFile = "AA==" } }.ToList(), admin));
            card.Title = "B1 new";
            Assert.Equal("B1 new", service.Shop.EditCard(card, admin).Title);

            var holders = service.Shop.GetCardHolders(token);
            Assert.Equal(new[] { "Main", "Offers" }, holders.Select(h => h.Title));
            // The main holder has one card, yet four entries are expected, so the list is filled
            // by repeating that card.
            Assert.Equal(Enumerable.Repeat("B1 new", 4), holders[0].Cards.Select(c => c.Title));
            // O2 is expected ahead of O1; this matches both the later insert and the higher shka.
            Assert.Equal(new[] { "O2", "O1" }, holders[1].Cards.Select(c => c.Title));
            Assert.All(holders[1].Cards, c => Assert.EndsWith("/" + c.CardID + ".jpg", c.ImageURL));

            var side = service.Shop.AddCardHolder(new CardHolderDTO { Title = "Side", CardType = 2 }, admin);
            // The edit passes a new card with no id. The card is expected to be added ahead of O2
            // and O1, not to replace them, while the holder's title changes.
            service.Shop.EditCardHolder(new CardHolder { CardHolderID = offers.CardHolderID, Title = "Offers 2", ShowOrder = 1, CardType = 1, Cards = new[] { new Card { Title = "O3", shka = 23 } } }, admin);
            holders = service.Shop.GetCardHolders(token);
            Assert.Equal(new[] { "Main", "Offers 2", "Side" }, holders.Select(h => h.Title));
            Assert.Equal(new[] { "O3", "O2", "O1" }, holders[1].Cards.Select(c => c.Title));
            Assert.True(service.Shop.RemoveCardHolder(side.CardHolderID.ToString(), admin));
            Assert.Equal(2, service.Shop.GetCardHolders(token).Count);
        }

        [Fact]
        public void RefusesBadIdsMissingHoldersAndCardsWithoutAPanelUser()
        {
            var token = ServiceFixture.Token();
            var admin = Admin.Token(service);
            // A non-numeric id and an id with no row are both expected to fault, and so is adding
            // a card with the plain device token.
            Assert.Throws<FaultException>(() => service.Shop.RemoveCardHolder("x", admin));
            Assert.Throws<FaultException>(() => service.Shop.RemoveCardHolder("99", admin));
            Assert.Throws<FaultException>(() => service.Shop.AddCard(new CardDTO { CardHolderID = 1 }, token));

            var kept = service.Shop.AddCardHolder(new CardHolderDTO { Title = "Kept", CardType = 3 }, admin);
            Assert.Throws<FaultException>(() => service.Shop.AddCardHolder(new CardHolderDTO { Title = "Stray", CardType = 3 }, token));
            Assert.Throws<FaultException>(() => service.Shop.EditCardHolder(new CardHolder { CardHolderID = kept.CardHolderID, Title = "Changed", CardType = 3 }, token));
            Assert.Throws<FaultException>(() => service.Shop.RemoveCardHolder(kept.CardHolderID.ToString(), token));
            // A fresh context shows the refused edit changed nothing, and Single shows the refused
            // Stray holder was never stored.
            using (var db = sacEntities.Context())
                Assert.Equal("Kept", db.CardHolders.Single(h => h.CardType == 3).Title);
            Assert.True(service.Shop.RemoveCardHolder(kept.CardHolderID.ToString(), admin));
        }
    }
}
