/*
 * Tests the Shop customer cart, favourites and two fault-wrapping operations. Shop takes ids and
 * quantities as strings and reports refusals as FaultException messages. Cart state is checked
 * straight from the database through the Cart helper, and favourites are checked through
 * GetFavoriteProducts.
 */
using System;
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S2: the shop customer's cart and favourite products; S11: the two fault operations.</summary>
    public class CartAndFavouritesTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public CartAndFavouritesTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Reads one customer's cart quantities ordered by Shka, so the expected arrays list
        /// product 100 before 200.
        /// </summary>
        static decimal[] Cart(int shmo)
        {
            using (var db = sacEntities.Context())
                return db.CustomerCarts.Where(c => c.Shmo == shmo).OrderBy(c => c.Shka).Select(c => c.Quantity).ToArray();
        }

        [Fact]
        public void FillsTheCartAndKeepsFavourites()
        {
            var token = ServiceFixture.Token();
            // Adding to an existing line sums the quantities: 2 then 3 gives 5.
            Assert.True(service.Shop.AddToCustomerCart("10", "100", "2", token));
            Assert.True(service.Shop.AddToCustomerCart("10", "100", "3", token));
            // Modify on a product not yet in the cart inserts it, giving 5 and 4 in Shka order.
            Assert.True(service.Shop.ModifyCustomerCart("10", "200", "4", token));
            Assert.Equal(new[] { 5m, 4m }, Cart(10));
            // Modify sets an absolute quantity (7, not 5+7), and a quantity of 0 removes the line,
            // leaving only 7.
            Assert.True(service.Shop.ModifyCustomerCart("10", "100", "7", token));
            Assert.True(service.Shop.ModifyCustomerCart("10", "200", "0", token));
            Assert.Equal(new[] { 7m }, Cart(10));

            Assert.True(service.Shop.AddFavoriteProduct("10", "100", token));
            Assert.True(service.Shop.AddFavoriteProduct("10", "200", token));
            // Customer 11's favourite is kept apart so the later clear of customer 10 can be shown
            // not to touch it.
            Assert.True(service.Shop.AddFavoriteProduct("11", "300", token));
            Assert.Equal(new long[] { 100, 200 }, service.Shop.GetFavoriteProducts("10", token).Select(f => f.Shka).OrderBy(s => s));
            Assert.True(service.Shop.RemoveFavoriteProduct("10", "100", token));
            Assert.Equal(200, service.Shop.GetFavoriteProducts("10", token).Single().Shka);
            Assert.True(service.Shop.ClearAllFavoriteProducts("10", token));
            Assert.Empty(service.Shop.GetFavoriteProducts("10", token));
            Assert.Single(service.Shop.GetFavoriteProducts("11", token));
        }

        [Fact]
        public void RefusesBadNumbersAMissingFavouriteAndAStaleToken()
        {
            var token = ServiceFixture.Token();
            // A non-numeric Shka and a fractional quantity are both expected to fault with a
            // message mentioning format, so quantities must be whole numbers.
            Assert.Contains("format", Assert.Throws<FaultException>(() => service.Shop.AddToCustomerCart("10", "x", "1", token)).Message);
            Assert.Contains("format", Assert.Throws<FaultException>(() => service.Shop.ModifyCustomerCart("10", "100", "1.5", token)).Message);
            // Removing a favourite that is not stored faults with Not Found, but clearing a
            // customer with no favourites still returns true.
            Assert.Equal("Not Found", Assert.Throws<FaultException>(() => service.Shop.RemoveFavoriteProduct("12", "999", token)).Message);
            // A token stamped three hours ago is refused as Unauthorized even on a read.
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.GetFavoriteProducts("10", ServiceFixture.Token(at: DateTime.Now.AddHours(-3)))).Message);
            Assert.True(service.Shop.ClearAllFavoriteProducts("12", token));
        }

        [Fact]
        public void RefusesCartAndFavouriteChangesWithABadToken()
        {
            var token = ServiceFixture.Token();
            Assert.True(service.Shop.AddToCustomerCart("20", "100", "2", token));
            Assert.True(service.Shop.AddFavoriteProduct("20", "100", token));
            // Right CPUID, wrong Key: every write below must be refused, and the cart and
            // favourite set up beforehand must stay as they were.
            var bad = new SecurityToken { CPUID = ServiceFixture.CPUID, Key = "1" };
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.ModifyCustomerCart("20", "100", "9", bad)).Message);
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.AddToCustomerCart("20", "200", "1", bad)).Message);
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.AddFavoriteProduct("20", "200", bad)).Message);
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.RemoveFavoriteProduct("20", "100", bad)).Message);
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.ClearAllFavoriteProducts("20", bad)).Message);
            Assert.Equal(new[] { 2m }, Cart(20));
            Assert.Equal(100, service.Shop.GetFavoriteProducts("20", token).Single().Shka);
        }

        [Fact]
        public void FaultOperationsAnswerTheFaultTheyAreGiven()
        {
            // The given code is kept and the message is prefixed with HAMRAHAN_FAULT and a space.
            var hamrahan = service.Shop.HamrahanFaultOperation(new QuarazoError { ErrorCode = 7, ErrorMessage = "no line" });
            Assert.Equal(Enums.eResultStatus.fault, hamrahan.Status);
            Assert.Equal(7, hamrahan.Result.ErrorCode);
            Assert.Equal("HAMRAHAN_FAULT no line", hamrahan.Result.ErrorMessage);

            // The exception's message is carried as is, under the ServiceFault code.
            var serviceFault = service.Shop.ServiceFaultOperation(new Exception("disk full"));
            Assert.Equal(Enums.eResultStatus.fault, serviceFault.Status);
            Assert.Equal((int)Enums.QuarazoErrorCode.ServiceFault, serviceFault.Result.ErrorCode);
            Assert.Equal("disk full", serviceFault.Result.ErrorMessage);
        }
    }
}
