using System;
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>Shop administration: a signed-in panel user (sys_users GUID) behind the device token.</summary>
    static class Admin
    {
        /// <summary>
        /// Seeds panel user 1 with GUID G-1 and stamps that GUID and UserId on a fresh device
        /// token. Admin-only calls are expected to fault without them.
        /// </summary>
        public static SecurityToken Token(ServiceFixture service)
        {
            // The guard keeps repeated calls from adding user 1 twice.
            service.Seed(db => { if (!db.sys_users.Any(u => u.user_id == 1)) db.sys_users.Add(new sys_users { user_id = 1, GUID = "G-1", DateTimeGUID = DateTime.Now }); });
            var token = ServiceFixture.Token();
            token.GUID = "G-1";
            token.UserId = 1;
            return token;
        }

        /// <summary>Image settings 324-336 pointing at a closed local port, so an FTP call fails at once.</summary>
        public static void NoFtp(sacEntities db)
        {
            // Setting 324 gets the loopback address. The others get the text x, and every one gets
            // value 0.
            foreach (var id in new[] { 324, 325, 326, 327, 335, 336 })
                db.overal_setting.Add(new overal_setting { id = id, value = 0, dis = id == 324 ? "127.0.0.1:9/img" : "x" });
        }
    }

    /// <summary>S5: news for customers and its administration.</summary>
    public class NewsTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public NewsTests(ServiceFixture service)
        {
            this.service = service;
            // xUnit builds a new class instance for each test, so this seed runs once per test.
            // The guard on CUSTOMERS keeps the rows from doubling.
            service.Seed(db =>
            {
                if (db.CUSTOMERS.Any()) return;
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 5, MONAME = "Shop 5", group_rdf = 2 });
                db.sys_cus.Add(new sys_cus { rdf = 1, SysID = 3, Shmo = 5 });
                db.News.Add(new News { NewsID = 1, Title = "For all", Date = "1403/01/01", ShowDate = "1400/01/01", IsForAll = true, Active = true });
                db.News.Add(new News { NewsID = 2, Title = "Group 9 only", Date = "1403/01/02", ShowDate = "1400/01/01" });
                // KalaIDs is stored as comma-separated text and is expected back as the list 7, 8.
                db.News.Add(new News { NewsID = 3, Title = "Line 3", Date = "1403/01/03", ShowDate = "1400/01/01", KalaIDs = "7,8" });
                db.LineNews.Add(new LineNew { NewID = 3, SysID = 3 });
                db.GroupNews.Add(new GroupNew { NewID = 2, GroupRdfCustomer = 9 });
                Admin.NoFtp(db);
            });
        }

        [Fact]
        public void ShowsACustomerTheNewsAimedAtHimAndLetsTheAdminAddEditAndRemoveIt()
        {
            var token = ServiceFixture.Token();
            var admin = Admin.Token(service);

            // The added news gets id 4, after the three seeded items.
            var added = service.Shop.AddNews(new NewsAddDTO { Title = "Sale", Description = "d", ShowDate = "1400/01/01", Customers = new[] { 5 }.ToList() }, admin);
            Assert.Equal(4, added.NewsID);

            Assert.Equal(new[] { "Sale", "Line 3", "For all" }, service.Shop.GetNews("5", "0", "10", token).Select(n => n.Title));
            Assert.Equal(3, service.Shop.GetNewsCount("5", token));
            Assert.Equal(new[] { 7, 8 }, service.Shop.LatestNews("5", token).Single(n => n.NewsID == 3).KalaIDs);
            Assert.Equal("Sale", service.Shop.SearchNews("5", "0", "10", new SearchNews { SearchString = "Sa" }, token).Single().Title);
            Assert.Equal(4, service.Shop.GetAllNews(admin).Count);
            Assert.Equal(new[] { 5 }, service.Shop.GetNewsItem("4", admin).Customers);

            // The edit carries groups and no customers, so the customer list is expected to end up
            // empty.
            service.Shop.EditNews(new NewsAddDTO { NewsID = 4, Title = "Sale 2", Groups = new[] { 2 }.ToList() }, admin);
            var edited = service.Shop.NewsItemAdmin("4", admin);
            Assert.Equal("Sale 2", edited.Title);
            Assert.Empty(edited.Customers);
            Assert.Equal(new[] { 2 }, edited.Groups);

            Assert.True(service.Shop.RemoveNews("4", admin));
            // After the removal, shop 5 is back to the two seeded news items.
            Assert.Equal(2, service.Shop.GetNewsCount("5", token));
        }

        [Fact]
        public void PagesSearchesAfterThePageAndRefusesBadNumbersUnknownCustomersAndMissingItems()
        {
            var token = ServiceFixture.Token();
            Assert.Equal("Line 3", service.Shop.GetNews("5", "0", "1", token).Single().Title);
            // Starting at 1 with five items leaves only For all from shop 5's two items.
            Assert.Equal("For all", service.Shop.GetNews("5", "1", "5", token).Single().Title);
            Assert.Empty(service.Shop.SearchNews("5", "0", "1", new SearchNews { SearchString = "For" }, token));

            Assert.Throws<FaultException>(() => service.Shop.GetNews("x", "0", "1", token));
            // Shop 6 is not a customer, so the count and latest calls are expected to fault.
            Assert.Throws<FaultException>(() => service.Shop.GetNewsCount("6", token));
            Assert.Throws<FaultException>(() => service.Shop.LatestNews("6", token));
            Assert.Throws<FaultException>(() => service.Shop.RemoveNews("99", Admin.Token(service)));
            Assert.Throws<FaultException>(() => service.Shop.GetAllNews(token));
        }

        [Fact]
        public void ShowsNewsToACustomerWithoutASalesLine()
        {
            // Shop 7 has no sys_cus row and belongs to group 9. It gets the group 9 news and the
            // news for all.
            service.Seed(db => { if (!db.CUSTOMERS.Any(c => c.SHMO == 7)) db.CUSTOMERS.Add(new CUSTOMER { SHMO = 7, MONAME = "Shop 7", group_rdf = 9 }); });
            var token = ServiceFixture.Token();
            Assert.Equal(new[] { "Group 9 only", "For all" }, service.Shop.GetNews("7", "0", "10", token).Select(n => n.Title));
            Assert.Equal("For all", service.Shop.SearchNews("7", "0", "10", new SearchNews { SearchString = "all" }, token).Single().Title);
        }
    }
}
