/*
 * Runs the tablet-facing Local service through one ServiceFixture shared by the class. Each test
 * seeds rows with service.Seed, builds a token with ServiceFixture.Token and reads the reply's
 * Status and Result. Refusals arrive as JSON carrying an ErrorCode, not as exceptions.
 */
using System.Linq;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T1: tablet activation and licence.</summary>
    public class ActivationTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public ActivationTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void ActivatesAFreeKeyListsCodesChecksAdminAndRegistersTheAppId()
        {
            service.Seed(db =>
            {
                // Status 0 with no CPUID is the row the first assertion expects to be offered as
                // an available code before activation.
                db.Devices.Add(new Device { DeviceID = 2, ProductKey = "KEY-2", Status = 0, ExpirationDate = "1499/12/29" });
                // Setting 69 holds the value IsAdmin compares with: password "4321" passes, and
                // "1" gets ErrorCode 6.
                db.overal_setting.Add(new overal_setting { id = 69, value = 4321 });
            });
            var token = ServiceFixture.Token();

            Assert.Contains("KEY-2", service.Local.GetAvailableCodes("CPU-2", token).Result);
            var activated = service.Local.AcivateTablet("CPU-2", "KEY-2", token);
            Assert.Equal(1, activated.Status);
            Assert.Equal("true", activated.Result);
            // An exact string match, so both content and order are pinned, including KEY-2 listed
            // twice after activation.
            Assert.Equal("[\"KEY-2\",\"KEY-2\"]", service.Local.GetAvailableCodes("CPU-2", token).Result);

            Assert.Equal("true", service.Local.IsAdmin(new PasswordWrapper { password = "4321" }, token).Result);
            Assert.Contains("\"ErrorCode\":6", service.Local.IsAdmin(new PasswordWrapper { password = "1" }, token).Result);

            // Registers against the token's device, ServiceFixture.CPUID, not CPU-2, so that is
            // the row read back in a fresh context.
            Assert.Equal(1, service.Local.RegisterDeviceAppId("app-7", token).Status);
            using (var db = sacEntities.Context())
                Assert.Equal("app-7", db.Devices.Single(d => d.CPUID == ServiceFixture.CPUID).AppID);
        }

        [Fact]
        public void ActivationRefusesUnknownAndUsedKeys()
        {
            var token = ServiceFixture.Token();
            // Expected codes: 5 for a key not in the table, 11 when the asking CPU already holds
            // the key, and 12 when another CPU holds it.
            Assert.Contains("\"ErrorCode\":5", service.Local.AcivateTablet("CPU-9", "NO-SUCH-KEY", token).Result);
            Assert.Contains("\"ErrorCode\":11", service.Local.AcivateTablet(ServiceFixture.CPUID, "KEY-1", token).Result);
            Assert.Contains("\"ErrorCode\":12", service.Local.AcivateTablet("CPU-9", "KEY-1", token).Result);
        }

        [Fact]
        public void TokenChecksRefuseStaleKeysUnknownDevicesExpiredTabletsAndLimitedMethods()
        {
            // A token stamped three hours ago is expected to fail as stale with code 4, and an
            // unknown CPUID fails with code 2.
            Assert.Contains("\"ErrorCode\":4", service.Local.CompanyInfo(ServiceFixture.Token(at: System.DateTime.Now.AddHours(-3))).Result);
            Assert.Contains("\"ErrorCode\":2", service.Local.CompanyInfo(ServiceFixture.Token("NO-CPU")).Result);

            service.Seed(db =>
            {
                db.Devices.Add(new Device { DeviceID = 3, ProductKey = "KEY-3", CPUID = "CPU-OLD", Status = 1, ExpirationDate = "1400/01/01" });
                // Marks CountKa as limited, so the valid default token gets code 9 for that method
                // only; CPU-OLD, with its past expiry, gets code 3 on CompanyInfo.
                db.LimitedServices.Add(new LimitedService { id = 1, methodName = "CountKa", isLimit = true });
            });
            Assert.Contains("\"ErrorCode\":3", service.Local.CompanyInfo(ServiceFixture.Token("CPU-OLD")).Result);
            Assert.Contains("\"ErrorCode\":9", service.Local.CountKa(ServiceFixture.Token()).Result);
        }
    }
}
