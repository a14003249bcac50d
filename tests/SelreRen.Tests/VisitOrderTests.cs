/*
 * Tests that visits and online orders are saved as numbered pre-invoices and can be read back, and
 * that orders beyond the stock are refused. OrderData seeds one database for the class: settings,
 * visitor 5, customer 100 in price group 1, and product 10 ("Tea", 12 per pack, tax 9) with 5
 * units in store 1 and 1 unit in store 2. Both tests share that data, and the numbers they assert
 * come from the calls they make in order.
 */
using System.Collections.Generic;
using System.Linq;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T6: visits and orders.</summary>
    /// <summary>The service with settings, a visitor, a customer and a product in stock.</summary>
    public class OrderData : ServiceFixture
    {
        public OrderData()
        {
            Seed(db =>
            {
                foreach (var s in new[] { 77, 78, 38, 40, 99, 125 })
                    db.overal_setting.Add(new overal_setting { id = s, value = s == 38 ? 30 : s == 99 ? 5 : s == 125 ? 1 : 0 });
                db.visitors.Add(new visitor { vis_rdf = 5, vis_name = "Ali" });
                db.custgroups.Add(new custgroup { group_rdf = 1, price = 1 });
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 100, MONAME = "Shop", group_rdf = 1 });
                db.inventories.Add(new inventory { shka = 10, naka = "Tea", mohvah = 12, ptax = 9 });
                db.forosh_price.Add(new forosh_price { shka = 10, pv1 = 3 });
                db.inventory_anbars.Add(new inventory_anbars { rdf_anbars = 1, shka = 10, mojkavah = 5 });
                db.inventory_anbars.Add(new inventory_anbars { rdf_anbars = 2, shka = 10, mojkavah = 1 });
            });
        }
    }

    /// <summary>T6: visits and orders.</summary>
    public class VisitOrderTests : IClassFixture<OrderData>
    {
        readonly ServiceFixture service;

        public VisitOrderTests(OrderData service)
        {
            this.service = service;
        }

        /// <summary>
        /// Builds one line of product 10 with JozPrice 100. RawPrice is 1200 per unit, so 2 units
        /// give 2400. The store defaults to 1, where 5 units are in stock.
        /// </summary>
        static List<OrderDetail> Lines(decimal units, int anbar = 1) => new List<OrderDetail> { new OrderDetail { ProductID = 10, UnitCount = units, DetailCount = 0, JozPrice = 100, RawPrice = 1200 * units, RdfAnbar = anbar } };

        /// <summary>
        /// Wraps Lines in a visit for visitor 5 and customer 100 with one order. The order's stamp
        /// is "s" plus the unit count, so 1 unit gives "s1". SysID is left at 0.
        /// </summary>
        static Visit NewVisit(decimal units, int anbar = 1) => new Visit
        {
            VisRdf = 5, Shmo = 100, Created = 1700000000, Description = "v",
            Orders = new List<Order> { new Order { Stamp = "s" + units, RawPrice = 1200 * units, TotalPrice = 1200 * units, Description = "o", Details = Lines(units, anbar) } }
        };

        [Fact]
        public void SavesVisitsAndOnlineOrdersAsPreInvoicesAndReadsThemBack()
        {
            var token = ServiceFixture.Token();
            var v1 = service.Local.AddVisit(NewVisit(1), token);
            // Pre-invoice numbers are handed out one after another across all four save calls, so
            // this test expects 2, 3, 4 and 5 in call order.
            Assert.Equal("[{\"Stamp\":\"s1\",\"PishFactorNo\":2}]", v1.Result);
            var v2 = service.Local.AddVisitV2(NewVisit(2), token);
            Assert.Equal(3, v2.Single().PishFactorNo);
            var o1 = service.Local.AddOnlineOrder(NewVisit(1), token);
            Assert.Equal("[{\"Stamp\":\"s1\",\"PishFactorNo\":4}]", o1.Result);
            var o2 = service.Local.AddOnlineOrderV2(new OnlineOrder { Shmo = 100, RdfAnbar = 1, Stamp = "on", RawPrice = 1200, TotalPrice = 1200, Details = Lines(1) }, token);
            Assert.Equal(5, o2.PishFactorNo);
            var details = service.Local.GetPishFactorDetails("4", token).Result;
            Assert.Contains("\"TotalPrice\":1200", details);
            Assert.Contains("\"ProductName\":\"Tea\"", details);
            using (var db = sacEntities.Context())
            {
                var online = db.sailfact_pish.Single(p => p.shfacfo == 5);
                Assert.Equal(new[] { 5, 1 }, new[] { online.vis_rdf, online.Visit.sysid });
                var line = online.subsailfact_pish.Single();
                // The online order's line holds price 1200, PERVIS 3 (the seeded pv1), Ptax 9 and
                // Tax 108, that is 1200 × 9 / 100. The line of visit pre-invoice 2 has Tax 0.
                Assert.Equal(new decimal[] { 1200, 3, 9, 108 }, new[] { line.VAHPRICE, line.PERVIS.Value, line.Ptax.Value, line.Tax.Value });
                Assert.Equal(0, db.subsailfact_pish.Single(p => p.shfacfo == 2).Tax);
                // A visit sent with SysID 0 is stored under line 1, its pre-invoice too.
                foreach (var pish in db.sailfact_pish.Where(p => p.shfacfo == 2 || p.shfacfo == 3).ToList())
                    Assert.Equal(new[] { 1, 1 }, new[] { pish.Visit.sysid, pish.sysid.Value });
            }
            // Two orders of two lines each.
            var visit = NewVisit(1);
            // Adds a second order, so the visit gets two pre-invoices, 6 and 7.
            visit.Orders.Add(NewVisit(1).Orders[0]);
            // Each order now has its 1-unit line plus a 2-unit line.
            visit.Orders.ForEach(o => o.Details.AddRange(Lines(2)));
            Assert.EndsWith("\"PishFactorNo\":7}]", service.Local.AddVisit(visit, token).Result);
            // Splitting on "ProductName" gives three pieces, which confirms two detail lines in
            // each pre-invoice.
            foreach (var no in new[] { "6", "7" })
                Assert.Equal(3, service.Local.GetPishFactorDetails(no, token).Result.Split(new[] { "\"ProductName\"" }, 0).Length);
        }

        [Fact]
        public void RefusesOrdersPastTheStockAndMissingPreInvoices()
        {
            var token = ServiceFixture.Token();
            // Three units from store 2, which holds 1, make AddVisitV2 throw a FaultException
            // whose detail is a non-empty list of product stocks.
            var fault = Assert.Throws<System.ServiceModel.FaultException<System.Collections.Generic.List<ProductStock>>>(() => service.Local.AddVisitV2(NewVisit(3, 2), token));
            Assert.NotEmpty(fault.Detail);
            using (var db = sacEntities.Context())
                Assert.False(db.sailfact_pish.Any(p => p.Stamp == "s3"));
            // A missing pre-invoice number returns ErrorCode 9 in the result text, not an
            // exception.
            Assert.Contains("\"ErrorCode\":9", service.Local.GetPishFactorDetails("999", token).Result);
        }
    }
}
