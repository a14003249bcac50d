/*
 * Exercises customer messages through the shop service. An admin token creates, updates and
 * deletes messages for all customers or for a list of shops. Customer tokens read the current
 * messages and the history, and can hide one message. The second test covers the refusals: a
 * non-numeric shop, a missing message, and an admin-only call made without a panel user.
 */
using System.Linq;
using System.ServiceModel;
using SelreRen.Model;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S10: messages to customers, their history and hiding.</summary>
    public class MessageTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public MessageTests(ServiceFixture service)
        {
            this.service = service;
        }

        [Fact]
        public void SendsMessagesToAllOrSomeCustomersAndHidesThemOnRequest()
        {
            var token = ServiceFixture.Token();
            // The admin token adds a signed-in panel user to the device token. The plain token
            // serves the customer calls.
            var admin = Admin.Token(service);

            // IsForAll goes with an empty shop list, while the second message names shops 5 and 6.
            var all = service.Shop.InsertMessage(new MessageDTO { Text = "For all", FromDate = "1400/01/01", ToDate = "1499/01/01", IsForAll = true, shmo = new long[0].ToList() }, admin);
            var some = service.Shop.InsertMessage(new MessageDTO { Text = "For 5", FromDate = "1400/01/01", ToDate = "1499/01/01", shmo = new long[] { 5, 6 }.ToList() }, admin);
            Assert.Equal(new long[] { 5, 6 }, some.shmo);

            // Shop 5 gets both messages, with the later one listed first. Shop 7 gets only the
            // message for all.
            Assert.Equal(new[] { "For 5", "For all" }, service.Shop.GetMessage("5", token).Select(m => m.Text));
            Assert.Equal(new[] { "For all" }, service.Shop.GetMessage("7", token).Select(m => m.Text));
            // NumberOfRecipient counts the named shops, so the message for all reports 0.
            Assert.Equal(new[] { 2, 0 }, service.Shop.GetMessageAll(admin).Select(m => m.NumberOfRecipient));
            Assert.Equal("For 5", service.Shop.GetMessageByID(some.ID.ToString(), admin).Text);

            // Hiding removes the message only from shop 5's current list. The history still holds
            // it.
            Assert.True(service.Shop.DontShowMessage("5", all.ID.ToString(), token));
            Assert.Equal(new[] { "For 5" }, service.Shop.GetMessage("5", token).Select(m => m.Text));
            Assert.Equal(new[] { "For 5", "For all" }, service.Shop.GetMessageHistory("5", token).Select(m => m.Text));

            // Updating replaces the recipient list, so shop 5 loses the message and shop 6 keeps
            // it with the new text.
            some.Text = "For 6";
            some.shmo = new long[] { 6 }.ToList();
            service.Shop.UpdateMessage(some, admin);
            Assert.Empty(service.Shop.GetMessage("5", token));
            Assert.Equal("For 6", service.Shop.GetMessage("6", token).First().Text);
            some.Text = "For none";
            // A null shop list is expected to fault and to leave the stored message unchanged.
            some.shmo = null;
            Assert.Throws<FaultException>(() => service.Shop.UpdateMessage(some, admin));
            Assert.Equal("For 6", service.Shop.GetMessage("6", token).First().Text);

            // Deleting the targeted message leaves shop 6 with only the message for all.
            Assert.True(service.Shop.DeleteMessage(some.ID.ToString(), admin));
            Assert.Equal(new[] { "For all" }, service.Shop.GetMessage("6", token).Select(m => m.Text));
        }

        [Fact]
        public void RefusesBadNumbersMissingMessagesAndCallsWithoutAPanelUser()
        {
            var token = ServiceFixture.Token();
            var admin = Admin.Token(service);
            // A non-numeric shop id and a missing id on delete both fault, while GetMessageByID
            // returns null for the missing id. The admin listing refuses a token without a panel
            // user.
            Assert.Throws<FaultException>(() => service.Shop.GetMessage("x", token));
            Assert.Throws<FaultException>(() => service.Shop.DeleteMessage("99", admin));
            Assert.Null(service.Shop.GetMessageByID("99", admin));
            Assert.Throws<FaultException>(() => service.Shop.GetMessageAll(token));
        }
    }
}
