/*
 * Checks the device-facing calls of the local service against rows seeded through the shared
 * ServiceFixture. The calls covered are a visitor's device settings with the company's sales lines
 * and image URL, the company record, the version string and the two options flags. The suite also
 * checks that a FaultException thrown inside an operation reaches the caller with its message
 * unchanged.
 */
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T2: device settings, company, version and options.</summary>
    public class DeviceSettingsTests : IClassFixture<ServiceFixture>
    {
        /// <summary>
        /// One ServiceFixture instance is shared by every test in this class through IClassFixture.
        /// </summary>
        readonly ServiceFixture service;

        public DeviceSettingsTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void SendsTheVisitorsSettingsWithTheCompanyAndItsLines()
        {
            service.Seed(db =>
            {
                db.Companies.Add(new Company { rdf = 1, name = "Pakhsh Co", C_egh = "411" });
                db.osystems.Add(new osystem { rdf_system = 3, name_System = "Line 3", Active = true, AnbarRdf = 1 });
                db.overal_setting.Add(new overal_setting { id = 336, dis = "http://img" });
                db.overal_setting.Add(new overal_setting { id = 327, dis = "kala" });
                db.DeviceSettings.Add(new DeviceSetting { ID = 1, VisitorId = 7, DefaultServer = "srv-7", OwnersList = "1-2", MaxAllowedSyncDays = 5 });
            });
            var token = ServiceFixture.Token();

            // The visitor id is sent as a string. The outcome comes back as Status 1 and a JSON
            // string in Result, not as an object.
            var info = service.Local.DeviceInfo("7", token);
            Assert.Equal(1, info.Status);
            Assert.Contains("\"_serverAdd\":\"srv-7\"", info.Result);
            Assert.Contains("\"BaseImageUrl\":\"http://img/kala\"", info.Result);
            Assert.Contains("\"Name\":\"Line 3\"", info.Result);
            // A visitor without settings: no company lists, no fault.
            Assert.Equal("null", service.Local.DeviceInfo("8", token).Result);

            // The company JSON is expected to carry the seeded company name and the id of its
            // line, 3, as LineID.
            var company = service.Local.CompanyInfo(token);
            Assert.Contains("\"Name\":\"Pakhsh Co\"", company.Result);
            Assert.Contains("\"LineID\":3", company.Result);

            Assert.Equal("1.0.0.0", service.Local.Version());
            Assert.True(service.Local.GetOptions());
            Assert.True(service.Local.GetOptionsV2());
        }

        [Fact]
        public void FaultsThatOperationsThrowReachTheCaller()
        {
            // Shop 999 is never seeded, so the operation is expected to throw a FaultException
            // whose message is exactly Not Found.
            var notFound = Assert.Throws<System.ServiceModel.FaultException>(() => service.Local.CustomerMan("999", ServiceFixture.Token()));
            Assert.Equal("Not Found", notFound.Message);
        }
    }
}
