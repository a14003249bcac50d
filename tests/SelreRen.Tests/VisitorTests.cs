/*
 * Tests visitor login, routes, sale lines and device messages through the local service, checking
 * the JSON texts it returns. Each test class seeds its own shared service with the rows it reads,
 * then calls the service with a token from ServiceFixture.Token().
 */
using System;
using System.Linq;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>T9: visitor login, routes and sale lines.</summary>
    public class VisitorTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public VisitorTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void LogsTheVisitorInAndSendsRoutesAndTheSaleLine()
        {
            service.Seed(db =>
            {
                db.visitors.Add(new visitor { vis_rdf = 7, vis_name = "Ali", Username = "ali", Password = "123" });
                // The device setting for visitor 7 supplies the server address that a correct
                // login returns as _serverAdd.
                db.DeviceSettings.Add(new DeviceSetting { ID = 1, VisitorId = 7, DefaultServer = "srv-7" });
                db.osystems.Add(new osystem { rdf_system = 3, name_System = "Line 3", c_egh = "411", tel1 = "021" });
                db.MasirDays.Add(new MasirDay { ID = 1, VisRdf = 7, MasirRdf = 12, Date_ = "1402/05/01" });
                db.MasirDays.Add(new MasirDay { ID = 2, VisRdf = 8, MasirRdf = 13, Date_ = "1402/05/02" });
            });
            var token = ServiceFixture.Token();
            var local = service.Local;

            Assert.Contains("\"_serverAdd\":\"srv-7\"", local.LoginVisitor(new VisitorLogin { Username = "ali", Password = "123" }, token).Result);
            // The arguments "0" and "1" return visitor 7's route 12. The route for visitor 8 shows
            // up only in AllVisitorMasir.
            Assert.Contains("{\"ID\":1,\"shomareMasir\":12,\"visRdf\":7,\"Date\":\"1402/05/01\"}", local.VisitorMasir("0", "1", token).Result);
            Assert.Contains("\"shomareMasir\":13", local.AllVisitorMasir(token).Result);
            // The system's name and tel1 come back as Name and Tel1, and Address is null.
            Assert.Contains("\"Name\":\"Line 3\",\"Address\":null,\"Tel1\":\"021\"", local.SaleLine("3", token).Result);
            // A wrong password returns ErrorCode 14 rather than throwing.
            Assert.Contains("\"ErrorCode\":14", local.LoginVisitor(new VisitorLogin { Username = "ali", Password = "bad" }, token).Result);
            // An unknown line number serialises to the text "null".
            Assert.Equal("null", local.SaleLine("9", token).Result);
        }
    }

    /// <summary>T11: visitor messages.</summary>
    public class VisitorMessageTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public VisitorMessageTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void SendsTheDevicesMessagesAndMarksThemRead()
        {
            service.Seed(db =>
            {
                db.DeviceMessages.Add(new DeviceMessage { RowID = 1, DeviceID = 1, VisID = 7, Title = "Hi", Message = "Visit shop 100", SendDate = "1402/05/01", SendTime = new DateTime(2023, 7, 23, 9, 0, 0) });
                // This message belongs to device 2 and visitor 8, so VisitorMessages must leave it
                // out.
                db.DeviceMessages.Add(new DeviceMessage { RowID = 2, DeviceID = 2, VisID = 8, Title = "Other", SendDate = "1402/05/01", SendTime = new DateTime(2023, 7, 23, 9, 0, 0) });
            });
            var token = ServiceFixture.Token();
            var local = service.Local;

            var messages = local.VisitorMessages("0", "10", token).Result;
            Assert.Contains("\"Title\":\"Hi\"", messages);
            Assert.DoesNotContain("Other", messages);
            // Reading message 1 returns today's Shamsi date as a JSON string. The same date then
            // appears as ReadDate in the full message list.
            Assert.Equal("\"" + SelreRen.Helper.Util.GetCurrentShamsiDate() + "\"", local.ReadMessage("1", token).Result);
            Assert.Contains("\"ReadDate\":\"" + SelreRen.Helper.Util.GetCurrentShamsiDate() + "\"", local.AllVisitorMessages(token).Result);
            // An unknown message row returns ErrorCode 10.
            Assert.Contains("\"ErrorCode\":10", local.ReadMessage("99", token).Result);
        }
    }
}
