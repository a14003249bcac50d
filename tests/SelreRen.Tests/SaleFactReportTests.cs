/*
 * Seeds three VW_Forush_DarBazeZamani rows and asks SaleFactReport for customer 10 between
 * 14030415 and 14030520. Only facfo 501 matches both the customer and the range: 502 is dated
 * 1403/06/01 and 503 belongs to shmo 11. The result is base64 of gzip-compressed UTF-8 JSON, and
 * the same call with a three-hour-old token gets ErrorCode 4 instead.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T7, SaleFactReport: a customer's sold lines in a date range, as gzip-compressed JSON.</summary>
    public class SaleFactReportTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public SaleFactReportTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void ReportsTheCustomersLinesInTheRange()
        {
            service.Seed(db =>
            {
                // Ntafif 3 on this row shows up as NTakhfif in the JSON.
                db.VW_Forush_DarBazeZamani.Add(new VW_Forush_DarBazeZamani { facfo = 501, shmo = 10, shka = 100, naka = "Rice", act_date = "1403/05/01", Ntafif = 3 });
                db.VW_Forush_DarBazeZamani.Add(new VW_Forush_DarBazeZamani { facfo = 502, shmo = 10, shka = 100, naka = "Rice", act_date = "1403/06/01" });
                db.VW_Forush_DarBazeZamani.Add(new VW_Forush_DarBazeZamani { facfo = 503, shmo = 11, shka = 100, naka = "Rice", act_date = "1403/05/01" });
            });

            var report = service.Local.SaleFactReport("10", "14030415", "14030520", ServiceFixture.Token());
            // Status is 1 when the report is built, and the packed JSON is then in Result.
            Assert.Equal(1, report.Status);
            using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(report.Result)), CompressionMode.Decompress))
            using (var reader = new StreamReader(gzip, Encoding.UTF8))
            {
                var json = reader.ReadToEnd();
                Assert.Contains("\"FactNo\":501", json);
                Assert.Contains("\"NTakhfif\":3", json);
                Assert.DoesNotContain("502", json);
                Assert.DoesNotContain("503", json);
            }
            Assert.Contains("\"ErrorCode\":4", service.Local.SaleFactReport("10", "14030415", "14030520", ServiceFixture.Token(at: DateTime.Now.AddHours(-3))).Result);
        }
    }
}
