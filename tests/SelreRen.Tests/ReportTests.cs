/*
 * ReportData extends ServiceFixture with customer 100, three cust_act entries, one sailfact_pish
 * with its line and two sailfacts, and ReportTests runs the ILocalServices report calls against
 * them. Several reports return base64 of gzip-compressed JSON, which Unzip turns back into text;
 * others return plain JSON strings, typed lists or a number. Range arguments are yyyyMMdd digit
 * strings while the rows store yyyy/MM/dd. Because ReportData seeds in its own constructor, the
 * rows are added once for the fixture rather than once per test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>The service with a customer's account entries, a pre-invoice and its invoice.</summary>
    public class ReportData : ServiceFixture
    {
        /// <summary>
        /// Seeding in the fixture constructor needs no already-seeded guard, as it runs once per
        /// fixture.
        /// </summary>
        public ReportData()
        {
            Seed(db =>
            {
                db.CUSTOMERS.Add(new CUSTOMER { SHMO = 100, MONAME = "Shop", man = 750 });
                // Entry 1 carries ghno 9, the shfac of the VW_FORUSH_RizAghlam_Nakhales row; its
                // detail shows TotalPrice 900 (priceKol_tafif) and DiscountPrice 100 (price_kol
                // 1000 less 900).
                db.cust_act.Add(new cust_act { rdf_ = 1, shmo = 100, date = "1402/01/05", act_id = 20, act_bed = 500, ghno = 9, ShowInReport = true });
                db.cust_act.Add(new cust_act { rdf_ = 2, shmo = 100, date = "1402/02/01", act_id = 1, act_bes = 200, ShowInReport = true });
                db.cust_act.Add(new cust_act { rdf_ = 3, shmo = 100, date = "1402/03/01", act_id = 1, act_bed = 100, ShowInReport = true });
                db.VW_FORUSH_RizAghlam_Nakhales.Add(new VW_FORUSH_RizAghlam_Nakhales { shfac = 9, naka = "Tea", price_kol = 1000, priceKol_tafif = 900, tedvah = 1, JOZPRICE = 100 });
                db.inventories.Add(new inventory { shka = 10, naka = "Tea", mohvah = 12, vahsanj = "box" });
                // Pre-invoice 7 carries sh_f 8, and SaleFactNewReport pairs FactNo 7 with
                // FactForooshNo 8.
                var pish = new sailfact_pish { shfacfo = 7, shmo = 100, date = "1402/02/10", sumlineall = 1200, all = 1100, sh_f = 8, TaedForush = true, TaedHesabdari = true, shfacthand = "d" };
                pish.subsailfact_pish.Add(new subsailfact_pish { SHKA = 10, TEDVAH = 1, JOZPRICE = 100, VAHPRICE = 1200, LINESUM = 1200 });
                db.sailfact_pish.Add(pish);
                db.sailfacts.Add(new sailfact { shfacfo = 8, shmo = 100, date = "1402/02/11", all = 1100, active = "0", tasvieh = "1", Status = 1, all_fel = 1100, tdf = 100 });
                // No pre-invoice points at invoice 6, so OrdersReport lists it with FactNo 0.
                db.sailfacts.Add(new sailfact { shfacfo = 6, shmo = 100, date = "1402/01/20", all = 300, active = "false", tasvieh = "0000000000000000", all_fel = 300 });
                db.VW_Forush_DarBazeZamani.Add(new VW_Forush_DarBazeZamani { facfo = 8, shmo = 100, shka = 10, naka = "Tea", act_date = "1402/02/11", KHPricekol = 1100 });
            });
        }
    }

    /// <summary>T7: reports.</summary>
    public class ReportTests : IClassFixture<ReportData>
    {
        readonly ServiceFixture service;

        public ReportTests(ReportData service)
        {
            this.service = service;
        }

        /// <summary>
        /// Reverses the service's packing: base64 decode, gzip decompress, then read as text with
        /// StreamReader's default UTF-8.
        /// </summary>
        static string Unzip(string base64)
        {
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(base64)), CompressionMode.Decompress))
                return new StreamReader(gzip).ReadToEnd();
        }

        [Fact]
        public void ReportsAccountsInvoicesAndPreInvoicesOfACustomer()
        {
            var token = ServiceFixture.Token();
            var local = service.Local;
            // The expected fragment for entry 1 has "+" in date and act_dis instead of the stored
            // values.
            Assert.Contains("{\"rdf_\":1,\"shmo\":100,\"date\":\"+\",\"act_dis\":\"+\"", local.CustActs("2", "100", token).Result);
            Assert.Contains("\"DiscountPrice\":100,\"TotalPrice\":900", local.CustActDetails("1", token).Result);
            Assert.Contains("\"act_bed\":500,\"act_bes\":0", Unzip(local.CustActsReport("100", "14020115", "14021229", token).Result));
            // V2 returns typed rows in entry order, with the unset side as 0: 500/0, 0/200, 100/0.
            Assert.Equal("500/0,0/200,100/0", string.Join(",", local.CustActsReportV2("100", "14020115", "14021229", token).Select(a => a.Bed + "/" + a.Bes)));
            Assert.Contains("\"FactNo\":7,\"FactForooshNo\":8", Unzip(local.SaleFactNewReport("100", "14020101", "14021229", token).Result));
            Assert.Contains("\"FactNo\":7", Unzip(local.SaleFactPishReport("100", "14020101", "14021229", token).Result));
            // The single VW_Forush_DarBazeZamani row gives TotalPrice 1100 on 1402/02/11.
            Assert.Equal("[{\"TotalPrice\":1100,\"Date\":\"1402/02/11\"}]", local.AdminSaleReport("0", "14020101", "14021229", token).Result);
            // The expected Remain of 1000 equals invoice 8's all_fel 1100 less its tdf 100.
            Assert.Contains("\"Shfacfo\":8,\"Total\":1100,\"Remain\":1000", local.GetNotPaidFactors("100", token).Result);
            // With "0" each pre-invoice comes with its status; with "1" pre-invoice and invoice
            // numbers are paired, invoice 6 getting 0 as it has none.
            Assert.Equal("7/2", string.Join(",", local.OrdersReport("100", "0", "14020101", "14021229", token).Select(o => o.FactNo + "/" + o.Status)));
            Assert.Equal("0/6,7/8", string.Join(",", local.OrdersReport("100", "1", "14020101", "14021229", token).Select(o => o.FactNo + "/" + o.FactForooshNo)));
            Assert.Equal("Tea", local.OrderDetailReport("0", "7", token).Details.Single().ProductName);
            Assert.Equal(8, local.FactorDetailReport("100", "14020101", "14021229", token).Single().FactNo);
            Assert.Contains("\"ShFact\":6", local.CustomerFactors("100", token).Result);
            // CustomerMan returns the customer's man value as a number, not JSON.
            Assert.Equal(750, local.CustomerMan("100", token));
        }

        [Fact]
        public void ReportsRefuseBadNumbersAndMissingRows()
        {
            var token = ServiceFixture.Token();
            var local = service.Local;
            // Both an unknown entry (99) and entry 2, which has no linked detail row, give
            // ErrorCode 8 inside the JSON.
            Assert.Contains("\"ErrorCode\":8", local.CustActDetails("99", token).Result);
            Assert.Contains("\"ErrorCode\":8", local.CustActDetails("2", token).Result);
            // CustomerFactors puts the parse error's text in Result, whereas OrderDetailReport,
            // CustomerMan and CustActsReportV2 raise SOAP faults for bad input.
            Assert.Contains("Input string", local.CustomerFactors("abc", token).Result);
            // A range with no rows still comes back compressed, holding an empty JSON array.
            Assert.Equal("[]", Unzip(local.SaleFactNewReport("100", "14030101", "14031229", token).Result));
            Assert.ThrowsAny<System.ServiceModel.FaultException>(() => local.OrderDetailReport("0", "99", token));
            Assert.ThrowsAny<System.ServiceModel.FaultException>(() => local.CustomerMan("999", token));
            Assert.ThrowsAny<System.ServiceModel.FaultException>(() => local.CustActsReportV2("abc", "14020101", "14021229", token));
        }

        [Fact]
        public void SaleReportWantsATokenAndAnInvoiceWithoutPreInvoiceIsFinal()
        {
            var local = service.Local;
            // No Device row has CPUID NO-CPU, and the report answers with ErrorCode 2 instead of a
            // fault.
            Assert.Contains("\"ErrorCode\":2", local.AdminSaleReport("0", "14020101", "14021229", ServiceFixture.Token("NO-CPU")).Result);
            // Invoice 6 has no pre-invoice: as OrdersReport, its status is 2.
            Assert.Equal(2, local.OrderDetailReport("1", "6", ServiceFixture.Token()).Status);
        }
    }
}
