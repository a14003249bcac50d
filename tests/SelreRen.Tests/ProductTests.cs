/*
 * Seeds two kagroups, three inventory rows and their forosh_price, promotions, Kala_Image,
 * VW_InventoryAnbars and sys_kal rows, then reads them back through the ILocalServices product and
 * group calls. Each call returns JSON in Result, and the assertions look for fragments in that
 * string instead of deserialising it. A SetInfo's _QuarazoNum picks the sysid rows that narrow the
 * Filtered calls: "3" keeps what sys_kal ties to sysid 3, and "3-4" takes a range.
 */
using System;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T4: products and product groups.</summary>
    public class ProductTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public ProductTests(ServiceFixture service)
        {
            this.service = service;
            service.Seed(db =>
            {
                // Find by key 100 keeps the shared fixture database from being seeded twice,
                // whichever test constructs first; the key is a long, hence 100L.
                if (db.inventories.Find(100L) != null) return;
                db.kagroups.Add(new DataAccess.kagroup { group_rdf = 2, group_name = "Drinks", stdate = DateTime.Now, Active = true });
                db.kagroups.Add(new DataAccess.kagroup { group_rdf = 3, group_name = "Snacks", stdate = DateTime.Now, Active = false });
                db.inventories.Add(new inventory { shka = 100, naka = "Cola", coka = "C1", group_rdf = 2, mohvah = 12, active = "1", black_list = 0, bastebandi = "Box" });
                db.inventories.Add(new inventory { shka = 101, naka = "Chips", coka = "C2", group_rdf = 3, mohvah = 6, active = "1", black_list = 0 });
                db.inventories.Add(new inventory { shka = 102, naka = "Old", coka = "C3", group_rdf = 2, mohvah = 1, active = "0", black_list = 0 });
                db.forosh_price.Add(new forosh_price { shka = 100, forosh1 = 500 });
                db.promotions.Add(new promotion { Shkala = 100, PromotionText = "2+1" });
                db.Kala_Image.Add(new Kala_Image { shka = 100, rdf = 1, IsTablet = true, ImageExtension = "jpg", version = 2 });
                db.VW_InventoryAnbars.Add(new VW_InventoryAnbars { shka = 100 });
                // sysid 3 maps to shka 100 and sysid 4 to shka 101, so "3" filters down to Cola
                // and "3-4" counts both items.
                db.sys_kal.Add(new sys_kal { sysid = 3, shka = 100, UserID = 1 });
                db.sys_kal.Add(new sys_kal { sysid = 4, shka = 101, UserID = 1 });
            });
        }

        [Fact]
        public void SyncsProductsGroupsCountsAndOneProduct()
        {
            var token = ServiceFixture.Token();
            var line3 = new SetInfo { _QuarazoNum = "3" };

            // The two strings select a window of rows; "0","10" holds Cola with its promotion text
            // and forosh1, while the inactive Old is left out.
            var kalas = service.Local.Kalas("0", "10", token).Result;
            Assert.Contains("\"NaKa\":\"Cola\"", kalas);
            Assert.Contains("\"PromotionText\":\"2+1\"", kalas);
            Assert.Contains("\"forosh1\":500", kalas);
            Assert.DoesNotContain("Old", kalas);
            var filtered = service.Local.FilteredKalas(line3, "0", "10", token).Result;
            // PicsUrl entries follow /shka_rdf_version, so shka 100, rdf 1 and version 2 give
            // /100_1_2.
            Assert.Contains("\"PicsUrl\":[\"/100_1_2\"]", filtered);
            Assert.DoesNotContain("Chips", filtered);
            Assert.Contains("\"NaKa\":\"Chips\"", service.Local.KalasByGroupId("3", token).Result);
            // KalaByShKa gives a single full PicUrl, in a different form from the filtered list's
            // PicsUrl array, and maps active "1" and "0" to true and false.
            Assert.Contains("\"PicUrl\":\"http://shop.example/img/1001.jpg\"", service.Local.KalaByShKa("100", token).Result);
            Assert.Contains("\"Active\":true", service.Local.KalaByShKa("100", token).Result);
            Assert.Contains("\"Active\":false", service.Local.KalaByShKa("102", token).Result);
            Assert.Contains("\"GroupName\":\"Snacks\"", service.Local.KaGroups(token).Result);
            // FilteredKaGroups for sysid 3 yields group 2 alone, with Active written as the number
            // 1, unlike the boolean in KalaByShKa.
            Assert.Equal("[{\"GroupRdf\":2,\"GroupName\":\"Drinks\",\"Active\":1}]", service.Local.FilteredKaGroups(line3, token).Result);
            // MaxShKa takes the highest shka including the inactive 102, while CountKa gives 2, so
            // the inactive row is left out of the count.
            Assert.Equal("102", service.Local.MaxShKa(token).Result);
            Assert.Equal("2", service.Local.CountKa(token).Result);
            Assert.Equal("2", service.Local.FilteredCountKa(new SetInfo { _QuarazoNum = "3-4" }, token).Result);
        }

        [Fact]
        public void UnknownProductsPagingAndBadNumbers()
        {
            var token = ServiceFixture.Token();
            // An unknown shka serialises to the JSON literal null instead of faulting.
            Assert.Equal("null", service.Local.KalaByShKa("999", token).Result);
            // With "1" as the first string Cola is outside the window, and with "5" the window is
            // an empty array.
            Assert.Equal("[]", service.Local.Kalas("5", "10", token).Result);
            Assert.DoesNotContain("Cola", service.Local.Kalas("1", "10", token).Result);
            // A group id that does not parse surfaces as a SOAP fault, while the malformed range
            // "3-" is reported inside the JSON as ErrorCode 10.
            Assert.Throws<System.ServiceModel.FaultException>(() => service.Local.KalasByGroupId("drinks", token));
            Assert.Contains("\"ErrorCode\":10", service.Local.FilteredKalas(new SetInfo { _QuarazoNum = "3-" }, "0", "10", token).Result);
        }
    }
}
