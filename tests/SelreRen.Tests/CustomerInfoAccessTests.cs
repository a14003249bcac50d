/*
 * Tests GetCustomerInfoAccess, which lists the customers on the signed-in user's systems. It shows
 * each customer's latest qualifying factor, shop access flag and signed balance. The token must
 * carry the user's GUID.
 */
using System;
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S3: which customers of the signed-in user's sales lines have shop access.</summary>
    public class CustomerInfoAccessTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public CustomerInfoAccessTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void ListsTheUsersLineCustomersWithTheirLastAccessInvoice()
        {
            service.Seed(db =>
            {
                db.sys_users.Add(new sys_users { user_id = 4, GUID = "g-4", DateTimeGUID = DateTime.Now });
                db.sys_use.Add(new sys_use { rdf = 1, SysID = 1, UserID = 4 });
                db.sys_use.Add(new sys_use { rdf = 2, SysID = 2, UserID = 4 });
                // Each tuple holds a sys_cus rdf, a customer number, its active flag and its man
                // balance.
                foreach (var c in new[] { (1, 20, "1", -50m), (2, 20, "1", -50m), (3, 21, "1", 0m), (4, 22, "0", 0m), (5, 23, "1", 0m), (6, 24, "1", 30m) })
                {
                    // Link 5 goes to system 9, which user 4 lacks, so customer 23 drops out. Link
                    // 2 adds a second path to customer 20 on system 2, and 20 is still expected
                    // once.
                    db.sys_cus.Add(new sys_cus { rdf = c.Item1, SysID = c.Item1 == 5 ? 9 : (c.Item1 == 2 ? 2 : 1), Shmo = c.Item2 });
                    // Link 2 reuses customer 20, so no second CUSTOMER row is added for it.
                    if (c.Item1 != 2)
                        db.CUSTOMERS.Add(new CUSTOMER { SHMO = c.Item2, MONAME = "C" + c.Item2, active = c.Item3, man = c.Item4, ShopAccess = c.Item2 == 21 ? false : (bool?)null, ExpirationDateShopAccess = c.Item2 == 21 ? "1403/02/01" : null });
                }
                // Only active FactorType 5 rows are expected to count, so customer 20's type-1 row
                // and customer 21's inactive row are ignored.
                db.sailfact_pish.Add(new sailfact_pish { rdf__ = 1, shfacfo = 1, shmo = 20, active = "1", FactorType = 5, done_date = "1403/01/10" });
                db.sailfact_pish.Add(new sailfact_pish { rdf__ = 2, shfacfo = 2, shmo = 20, active = "1", FactorType = 5, done_date = "1403/03/10" });
                db.sailfact_pish.Add(new sailfact_pish { rdf__ = 3, shfacfo = 3, shmo = 20, active = "1", FactorType = 1, done_date = "1403/05/10" });
                db.sailfact_pish.Add(new sailfact_pish { rdf__ = 4, shfacfo = 4, shmo = 21, active = "0", FactorType = 5, done_date = "1403/04/10" });
            });

            var list = service.Shop.GetCustomerInfoAccess(new SecurityToken { Key = ServiceFixture.Token().Key, GUID = "g-4", UserId = 4 }).OrderBy(c => c.Shmo).ToList();
            // Customer 22 is inactive and 23 sits on an unseen system, which leaves 20, 21 and 24.
            Assert.Equal(new[] { 20, 21, 24 }, list.Select(c => c.Shmo));
            // A balance of -50 is reported as 50 with one label and 30 with the other label, so
            // Man carries the size and BedBes the sign. A zero balance has no label.
            Assert.Equal(("1403/03/10", true, 50m, "بس"), (list[0].LastDateSailfactPish, list[0].ShopAccess, list[0].Man, list[0].BedBes));
            Assert.Equal(("", false, "1403/02/01", ""), (list[1].LastDateSailfactPish, list[1].ShopAccess, list[1].ExpirationDateShopAccess, list[1].BedBes));
            Assert.Equal((30m, "بد"), (list[2].Man, list[2].BedBes));

            // A GUID that does not match user 4's is refused as Unauthorized.
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.GetCustomerInfoAccess(new SecurityToken { Key = ServiceFixture.Token().Key, GUID = "other", UserId = 4 })).Message);
        }
    }
}
