/*
 * Checks the stock and price calls of the local service. The seed has an active and an inactive
 * product, stock in one warehouse, a customer group and one invoice. The first test checks the
 * sync calls and the price helpers: the last sale price, the price for a count of units, the
 * visitor percent, packaging, and tax with avarez. The second test checks unknown products, an
 * empty page and non-numeric input.
 */
using System;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T5: sale prices, stock per warehouse, warehouses and the price helpers.</summary>
    public class PriceAndStockTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public PriceAndStockTests(ServiceFixture service)
        {
            this.service = service;
            service.Seed(db =>
            {
                // The key of inventories is a long, so the literal 100L is used. The guard keeps
                // the seed from running again for each test.
                if (db.inventories.Find(100L) != null) return;
                db.inventories.Add(new inventory { shka = 100, naka = "Cola", group_rdf = 2, mohvah = 12, active = "1", black_list = 0, bastebandi = "Box", tedbastebandi = 24, ptax = 6, PAvarez = 3 });
                // Product 101 is inactive, so the price sync leaves it out. Its stock is still
                // reported by KalaAnbByShKa.
                db.inventories.Add(new inventory { shka = 101, naka = "Old", group_rdf = 2, mohvah = 6, active = "0", black_list = 0 });
                // Product 100's pv2 of 7 is the value FindVisPer(10, 100) is expected to return.
                db.forosh_price.Add(new forosh_price { shka = 100, forosh1 = 500, pv2 = 7 });
                db.forosh_price.Add(new forosh_price { shka = 101, forosh1 = 900 });
                db.anbars.Add(new anbar { rdf_anbar = 1, name = "Main" });
                // With mohvah 12, stock of 2 units plus 5 pieces gives Moj 29 (2 × 12 + 5).
                // Product 101's single unit of 6 gives 6.
                db.inventory_anbars.Add(new inventory_anbars { rdf_anbars = 1, shka = 100, name = "Main", mojkavah = 2, mojkajoz = 5 });
                db.inventory_anbars.Add(new inventory_anbars { rdf_anbars = 1, shka = 101, name = "Main", mojkavah = 1 });
                db.VW_InventoryAnbars.Add(new VW_InventoryAnbars { shka = 100 });
                db.custgroups.Add(new custgroup { group_rdf = 4, group_name = "Shops", price = 2 });
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 10, MONAME = "Ali", active = "1", special = "0", group_rdf = 4, vis_rdf = 7 });
                db.sailfacts.Add(new sailfact { shfacfo = 1, shmo = 10, date = "1403/01/05", active = "1" });
                // This invoice line is the source of the 1403/01/05 date and the price 480 that
                // LastForoshPrice returns.
                db.subsailfacts.Add(new subsailfact { shfacfo = 1, rdf__ = 1, SHKA = 100, JOZPRICE = 480, PERTAFIF = 5 });
            });
        }

        [Fact]
        public void SyncsPricesStockAndWarehousesAndComputesPrices()
        {
            var token = ServiceFixture.Token();

            var prices = service.Local.ForoshPrices("0", "10", token).Result;
            Assert.Contains("\"ShKa\":100", prices);
            Assert.DoesNotContain("\"ShKa\":101", prices);
            // Replace strips the .0000 from decimal stock values so the JSON compares exactly.
            Assert.Equal("[{\"ShKa\":100,\"RdfAnb\":1,\"Moj\":29,\"AnbName\":\"Main\",\"MohVah\":12}]", service.Local.KalaAnbs("0", "10", token).Result.Replace(".0000", ""));
            Assert.Contains("\"Moj\":6", service.Local.KalaAnbByShKa("101", token).Result);
            Assert.Equal("[{\"shka\":100}]", service.Local.InventoryAnbars("0", "10", token).Result);
            Assert.Contains("\"Name\":\"Main\"", service.Local.Anbars(token).Result);

            var last = service.Local.LastForoshPrice("10", "100", token).Result;
            Assert.Contains("\"Date\":\"1403/01/05\"", last);
            Assert.Contains("\"Price\":480", last);
            // No invoice holds product 101, so the last price is 0.
            Assert.Equal(0m, service.Local.FindLastPrice(10, 101).Price);
            // 6000 is 500 × 12, the price times product 100's mohvah.
            Assert.Equal(6000m, service.Local.CalVahPrice(100, 1, 0, 500));
            Assert.Equal(7m, service.Local.FindVisPer(10, 100));
            // Their EF context parameter can't travel over SOAP: called as AddVisit calls them.
            using (var db = sacEntities.Context())
            {
                // The tuples pair bastebandi with tedbastebandi, and ptax with PAvarez, from
                // product 100.
                Assert.Equal(Tuple.Create("Box", 24m), new LocalServices().CalBasteBandi(100, db));
                Assert.Equal(Tuple.Create(6m, 3m), new LocalServices().CalTaxAvarez(100, db));
            }
        }

        [Fact]
        public void UnknownProductsPagingAndBadNumbers()
        {
            var token = ServiceFixture.Token();
            Assert.Equal("[]", service.Local.KalaAnbByShKa("999", token).Result);
            // Only one product is active, so a call starting at 1 returns an empty list.
            Assert.Equal("[]", service.Local.ForoshPrices("1", "10", token).Result);
            // A non-numeric count faults. A non-numeric customer in LastForoshPrice instead
            // returns ErrorCode 10 inside Result.
            Assert.Throws<System.ServiceModel.FaultException>(() => service.Local.ForoshPrices("0", "many", token));
            Assert.Contains("\"ErrorCode\":10", service.Local.LastForoshPrice("ten", "100", token).Result);
            // Unknown customer 99 gets a percent of 0.
            Assert.Equal(0m, service.Local.FindVisPer(99, 100));
        }
    }
}
