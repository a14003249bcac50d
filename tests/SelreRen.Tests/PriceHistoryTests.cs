/*
 * Seeds one customer in group 1, three inventory rows and six price-history rows through the
 * shared ServiceFixture, then calls the shop endpoint's two GetForoshPriceHistory overloads: one
 * by customer number and token, one by level with two further numbers. The seeding sits behind a
 * check for existing inventory, because xUnit builds a new test-class instance for each test while
 * the class fixture and its database are shared.
 */
using System;
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S4: the sale-price history of the goods.</summary>
    public class PriceHistoryTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public PriceHistoryTests(ServiceFixture service)
        {
            this.service = service;
            service.Seed(db =>
            {
                // Only the first constructor to run seeds; later ones find inventory and return,
                // so the same keys are not added twice.
                if (db.inventories.Any()) return;
                db.overal_setting.Add(new overal_setting { id = 337, value = 0 });
                db.custgroups.Add(new custgroup { group_rdf = 1, price = 2 });
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 10, group_rdf = 1, active = "1" });
                db.inventories.Add(new inventory { shka = 100, naka = "Rice", active = "1" });
                db.inventories.Add(new inventory { shka = 200, naka = "Tea", active = "0" });
                db.inventories.Add(new inventory { shka = 300, naka = "Salt", active = "1", black_list = 1 });
                var day = new DateTime(2024, 5, 1, 9, 30, 0);
                // Each tuple is (RowID, shka, forosh1, forosh2); Date gets the RowID appended, so
                // row 3 reads 1403/02/13, and DoneDate is 9:30 plus RowID days, which gives the
                // expected "09:30".
                foreach (var p in new[] { (1, 100, 100m, 200m), (2, 100, 120m, 200m), (3, 100, 120m, 250m), (4, 200, 10m, 10m), (5, 200, 11m, 10m), (6, 300, 5m, 5m) })
                    db.ForoshPriceHistories.Add(new ForoshPriceHistory { RowID = p.Item1, shka = p.Item2, forosh1 = p.Item3, forosh2 = p.Item4, Date = "1403/02/1" + p.Item1, DoneDate = day.AddDays(p.Item1) });
            });
        }

        [Fact]
        public void GivesTheNewestPricesOfTheCustomersGoodsAndThePriceChangesOfALevel()
        {
            // Of the three items only Rice comes back, with the prices of its newest row, 3.
            var latest = service.Shop.GetForoshPriceHistory("10", ServiceFixture.Token()).Single();
            Assert.Equal((100L, "Rice", 3, 120m, 250m, "1403/02/13", "09:30"), (latest.Shka, latest.NaKa, latest.RowID, latest.ForoshPrice1, latest.ForoshPrice2, latest.Date, latest.Time));

            // The expected rows are those whose price 1 changed from the item's row before: 2
            // (Rice 100 to 120) and 5 (Tea 10 to 11, though Tea is inactive); BForoshPrice1 holds
            // the earlier 100, and ForoshPrice2 is 0 because price 2 stayed 200.
            var level1 = service.Shop.GetForoshPriceHistory(1, 0, 10).OrderBy(h => h.RowID).ToList();
            Assert.Equal(new[] { 2, 5 }, level1.Select(h => h.RowID));
            Assert.Equal(("Rice", 120m, 100m, 0m), (level1[0].NaKa, level1[0].ForoshPrice1, level1[0].BForoshPrice1, level1[0].ForoshPrice2));
            Assert.Equal(3, service.Shop.GetForoshPriceHistory(2, 0, 10).Single().RowID);
            // A level with no matching change gives an empty list, not a fault.
            Assert.Empty(service.Shop.GetForoshPriceHistory(7, 0, 10));
        }

        [Fact]
        public void RefusesABadOrUnknownCustomerNumber()
        {
            // The fault text is the server's exception message: "format" for a number that does
            // not parse, "no elements" for an unknown customer, and "Unauthorized" for key "1",
            // which is no current-time key.
            Assert.Contains("format", Assert.Throws<FaultException>(() => service.Shop.GetForoshPriceHistory("ten", ServiceFixture.Token())).Message);
            Assert.Contains("no elements", Assert.Throws<FaultException>(() => service.Shop.GetForoshPriceHistory("99", ServiceFixture.Token())).Message);
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.GetForoshPriceHistory("10", new SecurityToken { Key = "1" })).Message);
        }
    }
}
