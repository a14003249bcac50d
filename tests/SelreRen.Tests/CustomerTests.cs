/*
 * Tests the Local service's customer sync: paged and filtered lists, counts, group lists,
 * user-scoped reads, adding a tablet customer and storing a location. The constructor moves device
 * 1 to system 3 and seeds customers 10 and 11 (active) and 12 (inactive), with reps 7 and 8 and a
 * route day for today. Malformed input is mostly reported as ErrorCode 10 in Result.
 */
using System;
using System.Linq;
using SelreRen.DataAccess;
using SelreRen.Helper;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T3: customers and customer groups.</summary>
    public class CustomerTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public CustomerTests(ServiceFixture service)
        {
            this.service = service;
            service.Seed(db =>
            {
                if (db.CUSTOMERS.Any()) return;
                // Puts device 1 on system 3, the same system as the sys_use and sys_cus rows
                // below.
                db.Devices.Find(1).SysID = 3;
                db.custgroups.Add(new custgroup { group_rdf = 4, group_name = "Shops", price = 2, Active = true });
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 10, MONAME = "Ali", active = "1", special = "0", black_list = 0, group_rdf = 4, vis_rdf = 7, shomare_masir = 5 });
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 11, MONAME = "Reza", active = "1", special = "0", black_list = 0, group_rdf = 4, vis_rdf = 8 });
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 12, MONAME = "Gone", active = "0", special = "0", black_list = 0, group_rdf = 4, vis_rdf = 7 });
                db.sys_users.Add(new sys_users { user_id = 1, GUID = "g-1", DateTimeGUID = DateTime.Now });
                db.sys_use.Add(new sys_use { SysID = 3, UserID = 1, shuse = 1 });
                db.sys_cus.Add(new sys_cus { SysID = 3, Shmo = 10, UserID = 1 });
                db.sys_cus.Add(new sys_cus { SysID = 3, Shmo = 12, UserID = 1 });
                // A route day for today for route 5 and rep 7, which only customer 10 is on;
                // roozMasir narrows the count to it.
                db.MasirDays.Add(new MasirDay { MasirRdf = 5, VisRdf = 7, Date_ = Util.GetCurrentShamsiDate() });
            });
        }

        [Fact]
        public void SyncsCustomersGroupsCountsAndAddsOne()
        {
            var token = ServiceFixture.Token();
            // "7-8" names reps 7 and 8, which covers customers 10 and 11.
            var reps = new SetInfo { _ownerNum = "7-8" };

            Assert.Contains("\"Shmo\":10", service.Local.Customers("0", "10", token).Result);
            Assert.DoesNotContain("\"Shmo\":12", service.Local.Customers("0", "10", token).Result);
            // Both customers match, and skipping 1 drops 10 and keeps 11.
            var filtered = service.Local.FilteredCustomers(reps, "1", "10", token).Result;
            Assert.Contains("\"Shmo\":11", filtered);
            Assert.DoesNotContain("\"Shmo\":10", filtered);
            Assert.Contains("\"_ownerNum\":\"7-8\"", service.Local.CheckSetInfo(reps, token).Result);
            Assert.Contains("\"Moname\":\"Reza\"", service.Local.CustomerByShMo("11", token).Result);
            Assert.Contains("\"GroupName\":\"Shops\"", service.Local.FilteredCustGroups(reps, token).Result);
            // The maximum, 12, includes the inactive customer, while the counts of 2 leave it out.
            Assert.Equal("12", service.Local.MaxShMo(token).Result);
            Assert.Equal("2", service.Local.CountMo(token).Result);
            Assert.Equal("2", service.Local.FilteredCountMo(reps, token).Result);
            Assert.Equal("2", service.Local.FilteredCountMoWithMode(reps, token).Result);
            Assert.Equal("1", service.Local.FilteredCountMoWithMode(new SetInfo { _ownerNum = "7-8", roozMasir = true }, token).Result);

            var user = ServiceFixture.Token();
            user.GUID = "g-1";
            user.UserId = 1;
            // User 1 is linked to customers 10 and 12, but only the active one is returned.
            Assert.Equal(10, service.Local.GetCustomer(user).Single().Shmo);
            Assert.Equal(4, service.Local.GetGroupCustomer(user).Single().GroupRdf);

            Assert.Equal("true", service.Local.AddCustomer(new TabletCustomer { name = "New", vis_rdf = 7, sysid = 3, cell = "0912" }, token).Result);
            Assert.Equal("true", service.Local.SetCustomerLocation(new QuarazoLocation { ShMo = 11, Latitude = 35.7, Longitude = 51.4 }, token).Result);
            using (var db = sacEntities.Context())
            {
                var added = db.TabletCustomers.Single();
                // An added tablet customer gets an empty birth_date and no shmo; the location is
                // stored on the existing CUSTOMER row.
                Assert.Equal("", added.birth_date);
                Assert.Null(added.shmo);
                Assert.Equal(35.7, db.CUSTOMERS.Find(11).Lat);
            }
        }

        [Fact]
        public void UnknownCustomersAndBadNumbersAreAnsweredAsErrors()
        {
            var token = ServiceFixture.Token();
            // An unknown customer number gives the JSON text null, but a non-numeric one throws a
            // fault instead of reporting code 10.
            Assert.Equal("null", service.Local.CustomerByShMo("99", token).Result);
            Assert.Throws<System.ServiceModel.FaultException>(() => service.Local.CustomerByShMo("abc", token));
            Assert.Contains("\"ErrorCode\":10", service.Local.SetCustomerLocation(new QuarazoLocation { ShMo = 99 }, token).Result);
            Assert.Contains("\"ErrorCode\":10", service.Local.Customers("0", "ten", token).Result);
            // A rep list ending in a dash is malformed and is reported as code 10.
            Assert.Contains("\"ErrorCode\":10", service.Local.FilteredCustomers(new SetInfo { _ownerNum = "7-" }, "0", "10", token).Result);
            // A malformed filter gives Status 0 alongside the code 10 JSON.
            var fatal = service.Local.FilteredCountMoWithMode(new SetInfo { _ownerNum = "x" }, token);
            Assert.Equal(0, fatal.Status);
            Assert.Contains("\"ErrorCode\":10", fatal.Result);
            // The right user id with another GUID must throw.
            var stranger = ServiceFixture.Token();
            stranger.GUID = "other";
            stranger.UserId = 1;
            Assert.Throws<System.ServiceModel.FaultException>(() => service.Local.GetCustomer(stranger));
        }
    }
}
