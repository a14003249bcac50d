/*
 * Tests the Local service's check listing, customer credit and pre-receipt saving. Results come
 * back as JSON strings in Result, which Serials turns into check serials. Malformed numbers are
 * reported inside Result rather than thrown.
 */
using System.Collections.Generic;
using System.Linq;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T8: checks, credit and pre-receipts.</summary>
    public class CheckPaymentTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public CheckPaymentTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>
        /// Deserializes the JSON list of checks in a reply and keeps only their Serial values, so
        /// the assertions compare order and membership.
        /// </summary>
        static IEnumerable<string> Serials(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<List<Check>>(json).Select(c => c.Serial);

        [Fact]
        public void ChecksPageAndRefuseBadNumbers()
        {
            var token = ServiceFixture.Token();
            // An offset far past any seeded rows gives an empty JSON array, whichever test runs
            // first.
            Assert.Equal("[]", service.Local.GetChecks("50", "5", token).Result);
            // The parse failure's text ("Input string…") is expected in Result, both for "a" and
            // for an empty customer number.
            Assert.Contains("Input string", service.Local.GetChecks("a", "5", token).Result);
            Assert.Contains("Input string", service.Local.CustomerChecks("", token).Result);
            Assert.Equal("0", service.Local.CustomerEtebar("999", token).Result);
        }

        [Fact]
        public void ListsChecksAndCreditAndStoresPreReceipts()
        {
            service.Seed(db =>
            {
                for (var i = 1; i <= 3; i++)
                    db.getchks.Add(new getchk { rdf = i, shmo = 100 + i % 2, chk_satus = i, shgetchk = "S" + i, getchkmab = 1000 * i, sardate = "1402/05/0" + i });
                // Credit is inserted with raw SQL, and CustomerEtebar is expected to return it as
                // the plain string 2500.
                db.Database.ExecuteSqlCommand("insert into Getgol (shmo, etebar) values (100, 2500)");
            });
            var token = ServiceFixture.Token();
            var local = service.Local;

            // The two listed checks are S1 and S2, so skipping 1 with a page size of 5 leaves just
            // S2.
            Assert.Equal(new[] { "S2" }, Serials(local.GetChecks("1", "5", token).Result));
            Assert.Equal(new[] { "S1", "S2" }, Serials(local.GetAllChecks(token).Result));
            Assert.Equal(new[] { "S1" }, Serials(local.CustomerChecks("101", token).Result));
            Assert.Equal("2500", local.CustomerEtebar("100", token).Result);

            var receipt = new PishDaryaftDTO
            {
                Naghd = 500, Shmo = 100, VisitorID = 5, SysID = 1, Date = "1402/05/01", Comment = "c",
                checksList = new List<PishDaryaftGetCheckDTO> { new PishDaryaftGetCheckDTO { Serial = "X1", Price = 700, sardate = "1402/06/01" } },
                posList = new List<PishDaryaftPosDTO> { new PishDaryaftPosDTO { price = 300, PosBankRdf = 2, ShomarePeygiri = "T9" } },
                multiFactorList = new List<PishDaryaftMultiFactorDTO> { new PishDaryaftMultiFactorDTO { Shfacfo = 8, Price = 1500 } }
            };
            // Saving the same receipt twice gives numbers 1 then 2, so each save takes the next
            // GhnoPishDaryaft.
            Assert.Contains("\"GhnoPishDaryaft\":1,", local.AddPishDaryaft(receipt, token).Result);
            Assert.Contains("\"GhnoPishDaryaft\":2,", local.AddPishDaryaft(receipt, token).Result);
            using (var db = sacEntities.Context())
            {
                // Include loads the three child collections so that one string can compare the
                // check serial, the POS price and the factor number.
                var stored = db.PishDaryafts.Include("PishDaryaftGetChecks").Include("PishDaryaftPos").Include("PishDaryaftMultiFactors").First();
                Assert.Equal("X1/300/8", stored.PishDaryaftGetChecks.Single().Serial + "/" + stored.PishDaryaftPos.Single().price + "/" + stored.PishDaryaftMultiFactors.Single().Shfacfo);
            }
        }
    }
}
