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
            service.Seed(db => { if (!db.overal_setting.Any()) Admin.NoFtp(db); });
        }

        [Fact]
        public void AddsHoldersAndCardsAndListsTheMainBannerFilledToFour()
        {
            var token = ServiceFixture.Token();
            var admin = Admin.Token(service);

            var banners = service.Shop.AddCardHolder(new CardHolderDTO { Title = "Main", ShowOrder = 2, CardType = CardType.MainBanners }, token);
            var offers = service.Shop.AddCardHolder(new CardHolderDTO { Title = "Offers", ShowOrder = 1, CardType = 1 }, token);
            var card = service.Shop.AddCard(new CardDTO { CardHolderID = banners.CardHolderID, Title = "B1", shka = 11, KalaIDs = new[] { 1, 2 }.ToList() }, admin);
            Assert.True(service.Shop.AddCards(new[] { new CardDTO { CardHolderID = offers.CardHolderID, Title = "O1", shka = 21 }, new CardDTO { CardHolderID = offers.CardHolderID, Title = "O2", shka = 22 } }.ToList(), admin));
            card.Title = "B1 new";
            Assert.Equal("B1 new", service.Shop.EditCard(card, admin).Title);

            var holders = service.Shop.GetCardHolders(token);
            Assert.Equal(new[] { "Main", "Offers" }, holders.Select(h => h.Title));
            Assert.Equal(Enumerable.Repeat("B1 new", 4), holders[0].Cards.Select(c => c.Title));
            Assert.Equal(new[] { "O2", "O1" }, holders[1].Cards.Select(c => c.Title));

            var copy = service.Shop.EditCardHolder(new CardHolder { Title = "Side", ShowOrder = 0, CardType = 2 }, token);
            Assert.True(service.Shop.RemoveCardHolder(copy.CardHolderID.ToString(), token));
            Assert.Equal(2, service.Shop.GetCardHolders(token).Count);
        }

        [Fact]
        public void RefusesBadIdsMissingHoldersAndCardsWithoutAPanelUser()
        {
            var token = ServiceFixture.Token();
            Assert.Throws<FaultException>(() => service.Shop.RemoveCardHolder("x", token));
            Assert.Throws<FaultException>(() => service.Shop.RemoveCardHolder("99", token));
            Assert.Throws<FaultException>(() => service.Shop.AddCard(new CardDTO { CardHolderID = 1 }, token));
        }
    }
}
