/*
 * Exercises request types and requests on IShopServices with two kinds of token: Token() alone for
 * calls a tablet makes, and Admin(), which adds the GUID and id of a sys_users row started just
 * now. The first test creates, renames, deletes and lists types, then sends a request and reads it
 * back as admin. The second shows what an admin call refuses: an unknown GUID, an expired session,
 * an id that does not parse and a type id that does not exist.
 */
using System;
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using SelreRen.Model;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S9: customers' requests and the request types an admin keeps.</summary>
    public class RequestTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public RequestTests(ServiceFixture service)
        {
            this.service = service;
            // Guarded by Any so the shared fixture holds one user 4; DateTimeGUID is now, so
            // Admin() stays within the session window for the run.
            service.Seed(db => { if (!db.sys_users.Any()) db.sys_users.Add(new sys_users { user_id = 4, GUID = "g-4", DateTimeGUID = DateTime.Now }); });
        }

        /// <summary>
        /// The key must still be a current-time key, and GUID and UserId must match a sys_users
        /// row.
        /// </summary>
        static SecurityToken Admin() => new SecurityToken { Key = ServiceFixture.Token().Key, GUID = "g-4", UserId = 4 };

        [Fact]
        public void AdminKeepsRequestTypesAndReadsTheRequestsCustomersSend()
        {
            var complaint = service.Shop.InsertRequestType("Complaint", Admin());
            var other = service.Shop.InsertRequestType("Other", Admin());
            Assert.True(complaint.ID > 0);
            Assert.Equal("Complaint!", service.Shop.UpdateRequestType(new RequestTypeDTO { ID = complaint.ID, Name = "Complaint!" }, Admin()).Name);
            Assert.True(service.Shop.DeleteRequestType(other.ID.ToString(), Admin()));
            // Only the renamed type remains after the delete, and listing types needs just the
            // plain token.
            Assert.Equal(new[] { "Complaint!" }, service.Shop.GetRequestTypes(ServiceFixture.Token()).Select(t => t.Name));

            var sent = service.Shop.InsertRequest(new RequestDTO { RequestTypeID = complaint.ID, Name = "Ali", Mobile = "0912", Enail = "a@b.c", Text = "late" }, ServiceFixture.Token());
            // The request's DateTime is a 14xx/MM/dd date and an HH:mm:ss time joined by an
            // underscore.
            Assert.Matches(@"^14\d\d/\d\d/\d\d_\d\d:\d\d:\d\d", sent.DateTime);
            var read = service.Shop.GetRequests(Admin()).Single();
            // GetRequests gives the type's current name, not the name it had when the type was
            // created.
            Assert.Equal(("Complaint!", "Ali", "late", sent.DateTime), (read.RequestType, read.Name, read.Text, read.DateTime));
        }

        [Fact]
        public void AdminOperationsNeedAFreshSessionAndAnExistingType()
        {
            var stale = new SecurityToken { Key = ServiceFixture.Token().Key, GUID = "g-old", UserId = 4 };
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.InsertRequestType("X", stale)).Message);
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.GetRequests(stale)).Message);
            // A session is good for GUID_EXPIRE_TIME_MINUTES (60 by default) minutes after it began.
            service.Seed(db => db.sys_users.Add(new sys_users { user_id = 5, GUID = "g-5", DateTimeGUID = DateTime.Now.AddHours(-2) }));
            // User 5's session began two hours ago, so even with a matching GUID it is refused.
            Assert.Equal("Unauthorized", Assert.Throws<FaultException>(() => service.Shop.GetRequests(new SecurityToken { Key = ServiceFixture.Token().Key, GUID = "g-5", UserId = 5 })).Message);
            Assert.Contains("format", Assert.Throws<FaultException>(() => service.Shop.DeleteRequestType("one", Admin())).Message);
            // A type id with no row gives the empty-sequence message as the fault text.
            Assert.Contains("no elements", Assert.Throws<FaultException>(() => service.Shop.UpdateRequestType(new RequestTypeDTO { ID = 999, Name = "Y" }, Admin())).Message);
        }
    }
}
