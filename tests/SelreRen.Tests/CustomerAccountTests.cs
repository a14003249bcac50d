/*
 * Tests the Shop customer account flows: login, profile edits, password change, pre-registration
 * and the cell-number check. Each has a V1 form that returns Status plus a JSON Result and a V2
 * form that returns a typed object or throws FaultException. The constructor seeds a group,
 * settings 337 and 347, and two customers: one dated today and one with an old date. Passwords are
 * stored through EncryptAES.
 */
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using SelreRen.Helper;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S1: the shop customer's login, profile, password, pre-registration and cell number check.</summary>
    public class CustomerAccountTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public CustomerAccountTests(ServiceFixture service)
        {
            this.service = service;
            service.Seed(db =>
            {
                // Guards the seed, because xUnit constructs the class once per test while the
                // fixture's database is shared.
                if (db.custgroups.Any()) return;
                db.custgroups.Add(new custgroup { group_rdf = 1, group_name = "G", price = 2 });
                db.overal_setting.Add(new overal_setting { id = 337, value = 0 });
                db.overal_setting.Add(new overal_setting { id = 347, value = 30 });
                db.CUSTOMERS.Add(Customer(10, "ali_r", "secret1", "09120000010", Util.GetCurrentShamsiDate()));
                db.CUSTOMERS.Add(Customer(11, "old_c", "secret2", "09120000011", "1390/01/01"));
            });
        }

        /// <summary>
        /// Stores the password encrypted, as the service expects, and fills the remaining fields a
        /// login needs.
        /// </summary>
        static CUSTOMER Customer(int shmo, string user, string pass, string cell, string date) =>
            new CUSTOMER { SHMO = shmo, MONAME = user, active = "1", group_rdf = 1, Username = user, Password = EncryptClass.EncryptAES(pass), cell = cell, date = date };

        static CustomerLogin Login(string user, string pass) => new CustomerLogin { Username = user, Password = pass };

        [Fact]
        public void LogsInEditsTheProfileChangesThePasswordAndPreRegisters()
        {
            var token = ServiceFixture.Token();
            var v1 = service.Shop.GetCustomerByLogin(Login("ali_r", "secret1"), token);
            Assert.Equal(1, v1.Status);
            Assert.Contains("\"Shmo\":10", v1.Result);
            // GroupRdf in the reply is 2, the group's price, not the customer's group_rdf of 1; a
            // group without a price gives 1, as tested further down.
            Assert.Contains("\"GroupRdf\":2", v1.Result);
            var v2 = service.Shop.GetCustomerByLoginV2(Login("ali_r", "secret1"), token);
            Assert.Equal(10, v2.Shmo);
            Assert.Equal(2, v2.GroupRdf);
            // Shop access holds because customer 10 is dated today.
            Assert.True(v2.ShopAccess);

            var edited = service.Shop.EditCustomerProfile(new CustomerLogin { Shmo = 10, Moname = "Ali R", Cell = "09120000010", Address = "Tehran" }, token);
            Assert.Equal(1, edited.Status);
            Assert.Contains("\"Address\":\"Tehran\"", edited.Result);
            // The V2 edit is checked for its returned LastName and, after PreRegister, for the
            // LastName stored in the database.
            Assert.Equal("Rezaei", service.Shop.EditCustomerProfileV2(new CustomerLogin { Shmo = 10, Moname = "Ali R", LastName = "Rezaei", Cell = "09120000010" }, token).LastName);

            // Chains the password from secret1 to secret3 to secret4, and V2 also needs
            // ConfirmPassword to match. Only the final login proves both changes were saved.
            Assert.Equal(1, service.Shop.ChangeCustomerPassword(new CustomerLogin { Shmo = 10, Password = "secret1", NewPassword = "secret3" }, token).Status);
            Assert.Equal("Ali R", service.Shop.ChangeCustomerPasswordV2(new CustomerLogin { Shmo = 10, Password = "secret3", NewPassword = "secret4", ConfirmPassword = "secret4" }, token).Moname);
            Assert.Equal(10, service.Shop.GetCustomerByLoginV2(Login("ali_r", "secret4"), token).Shmo);

            var kg = service.Shop.PreRegister(new KgCustomer { Username = "reza_1", Password = "pass123", ConfirmPassword = "pass123", FirstName = "Reza", Cell = "0935" }, token);
            Assert.True(kg.Id > 0);
            using (var db = sacEntities.Context())
            {
                // Single relies on every PreRegister attempt in the other test being refused, and
                // the stored password must decrypt back to its plain text.
                var row = db.KGCustomers.Single();
                Assert.Equal("pass123", EncryptClass.DecryptAES(row.PassWord));
                Assert.True(row.Active);
                Assert.Equal("Rezaei", db.CUSTOMERS.Find(10).LastName);
            }

            // Exactly one customer has this cell number and it is reported true; no match, or two
            // matches, gives false.
            Assert.True(service.Shop.CheckForCellNumber("09120000010", token).Result);
        }

        [Fact]
        public void RefusesAWrongPasswordAndKeepsTheOldOne()
        {
            var token = ServiceFixture.Token();
            // A wrong password gives Status 0 with an empty customer, Shmo 0, rather than a fault.
            var v1 = service.Shop.GetCustomerByLogin(Login("old_c", "wrong"), token);
            Assert.Equal(0, v1.Status);
            Assert.Contains("\"Shmo\":0", v1.Result);
            Assert.Equal(0, service.Shop.GetCustomerByLogin(Login("nobody", "secret2"), token).Status);
            Assert.Equal("Not Found", Assert.Throws<FaultException>(() => service.Shop.GetCustomerByLoginV2(Login("old_c", "wrong"), token)).Message);
            Assert.Equal(0, service.Shop.ChangeCustomerPassword(new CustomerLogin { Shmo = 11, Password = "wrong", NewPassword = "x" }, token).Status);
            // The V2 change faults on a wrong old password and on a confirmation that does not
            // match, and the old password still works afterwards.
            Assert.Contains("رمز عبور قبلی", Assert.Throws<FaultException>(() => service.Shop.ChangeCustomerPasswordV2(new CustomerLogin { Shmo = 11, Password = "wrong", NewPassword = "x", ConfirmPassword = "x" }, token)).Message);
            Assert.Contains("تکرار", Assert.Throws<FaultException>(() => service.Shop.ChangeCustomerPasswordV2(new CustomerLogin { Shmo = 11, Password = "secret2", NewPassword = "x", ConfirmPassword = "y" }, token)).Message);
            Assert.Equal(1, service.Shop.GetCustomerByLogin(Login("old_c", "secret2"), token).Status);
            // An unknown customer number is answered with Status 0.
            Assert.Equal(0, service.Shop.EditCustomerProfile(new CustomerLogin { Shmo = 99 }, token).Status);
        }

        [Fact]
        public void LogsInACustomerWhoseGroupHasNoPrice()
        {
            service.Seed(db =>
            {
                db.custgroups.Add(new custgroup { group_rdf = 2, group_name = "No price" });
                var c = Customer(14, "no_price", "secret6", "0914", Util.GetCurrentShamsiDate());
                c.group_rdf = 2;
                db.CUSTOMERS.Add(c);
            });
            var v1 = service.Shop.GetCustomerByLogin(Login("no_price", "secret6"), ServiceFixture.Token());
            Assert.Equal(1, v1.Status);
            Assert.Contains("\"GroupRdf\":1", v1.Result);
        }

        [Fact]
        public void ShopAccessEndsWhenTheLastFactorIsOlderThanSetting347()
        {
            // Customer 11 is dated far in the past, so with setting 347 at 30 shop access is
            // refused. An expiry string starting with 14 is returned, and the false flag is
            // written back to the customer row.
            var old = service.Shop.GetCustomerByLoginV2(Login("old_c", "secret2"), ServiceFixture.Token());
            Assert.False(old.ShopAccess);
            Assert.StartsWith("14", old.ExpirationDateShopAccess);
            using (var db = sacEntities.Context())
                Assert.False(db.CUSTOMERS.Find(11).ShopAccess);
        }

        [Fact]
        public void PreRegisterAndCellCheckRefuseBadInput()
        {
            var token = ServiceFixture.Token();
            // A local helper that runs PreRegister expecting a FaultException and returns its
            // message for the fragment checks below.
            string Refused(string user, string pass, string confirm) => Assert.Throws<FaultException>(() =>
                service.Shop.PreRegister(new KgCustomer { Username = user, Password = pass, ConfirmPassword = confirm }, token)).Message;
            Assert.Contains("تکرار", Refused("reza_2", "pass123", "pass124"));
            Assert.Contains("اشتباه", Refused("reza_2", "p1", "p1"));
            // A two-letter username is refused with a message containing 4, and "ali_r", an
            // existing CUSTOMERS username, is refused as a duplicate.
            Assert.Contains("4", Refused("rz", "pass123", "pass123"));
            Assert.Contains("تکراری", Refused("ali_r", "pass123", "pass123"));

            Assert.False(service.Shop.CheckForCellNumber("0999", token).Result);
            service.Seed(db => db.CUSTOMERS.Add(Customer(12, "ali2", "secret5", "0913", "1403/01/01")));
            service.Seed(db => db.CUSTOMERS.Add(Customer(13, "ali3", "secret5", "0913", "1403/01/01")));
            // Two customers now share a cell number, so the answer is false with a message
            // fragment rather than true.
            var twice = service.Shop.CheckForCellNumber("0913", token);
            Assert.False(twice.Result);
            Assert.Contains("قبلا", twice.Message);
        }
    }
}
