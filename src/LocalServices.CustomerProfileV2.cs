/*
 * Handles three token-guarded customer operations on the sacEntities context: changing a password
 * after checking the old one, overwriting a customer's profile fields, and pre-registering a new
 * KGCustomer after validating its username and password. Each method calls Util.CheckToken, then
 * reads or adds rows through a fresh context and saves with SaveChanges. It returns a Customer or
 * KgCustomer filled from the stored or submitted values. Any exception, including the BadRequest
 * faults raised by validation, goes through FaultMaker.Exception before leaving the method.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ServiceModel;
using System.Text.RegularExpressions;
using SelreRen.DataAccess;
using SelreRen.Helper;
using RestSharp;
using log4net;
using log4net.Config;
using Newtonsoft.Json.Linq;

namespace SelreRen {
    public partial class LocalServices : ILocalServices, IShopServices {
        public Customer ChangeCustomerPasswordV2(CustomerLogin customerLogin, SecurityToken token) {
            try {
                Util.CheckToken(token);
                // The old password is encrypted before the query so it can be compared with the
                // stored Password column, which holds encrypted values.
                var passwordColumn = EncryptClass.EncryptAES(customerLogin.Password);
                var dbContext = sacEntities.Context();
                var customer = new Customer();
                var customerDb =
                    dbContext.CUSTOMERS.FirstOrDefault(
                        f => f.SHMO == customerLogin.Shmo && f.Password == passwordColumn);
                // The new and confirm values are compared only after the lookup, so a mismatch is
                // rejected even when the old credentials are correct.
                if (customerLogin.ConfirmPassword != customerLogin.NewPassword) {
                    throw FaultMaker.BadRequest(@"پسورد جدید با پسورد تکرار آن یکسان نیست");
                }

                // A row counts only when it exists and has a positive SHMO; otherwise the caller
                // gets a BadRequest about the customer number or old password.
                if (customerDb != null && customerDb.SHMO > 0) {
                    // The new password is stored encrypted in the same way, and the returned
                    // Customer carries contact fields but no password.
                    customerDb.Password = EncryptClass.EncryptAES(customerLogin.NewPassword);
                    customer.Shmo = customerDb.SHMO;
                    customer.Moname = customerDb.MONAME;
                    customer.Tel1 = customerDb.tell1;
                    customer.Tel2 = customerDb.tell2;
                    customer.Cell = customerDb.cell;
                    customer.Address = customerDb.addre;
                    dbContext.SaveChanges();
                }
                else {
                    throw FaultMaker.BadRequest(@"شماره مشتری و یا رمز عبور قبلی به درستی وارد نشده است.");
                }

                return customer;
            }
            catch (Exception ex) {
                throw FaultMaker.Exception(ex);
            }
        }

        public Customer EditCustomerProfileV2(CustomerLogin customerLogin, SecurityToken token) {
            try {
                Util.CheckToken(token);
                var dbContext = sacEntities.Context();
                var customer = new Customer();
                var customerDb =
                    dbContext.CUSTOMERS.FirstOrDefault(f => f.SHMO == customerLogin.Shmo);
                // A missing customer is not an error here: the method returns an empty Customer
                // whose Shmo is 0, which callers can test.
                if (customerDb != null && customerDb.SHMO > 0) {
                    // Each chained assignment writes the submitted value to both the tracked row
                    // and the returned object, so the response mirrors what was saved, nulls
                    // included.
                    customerDb.SHMO = customer.Shmo = customerLogin.Shmo;
                    customerDb.FirstName = customer.FirstName = customerLogin.FirstName;
                    customerDb.LastName = customer.LastName = customerLogin.LastName;
                    customerDb.tell1 = customer.Tel1 = customerLogin.Tel1;
                    customerDb.tell2 = customer.Tel2 = customerLogin.Tel2;
                    customerDb.cell = customer.Cell = customerLogin.Cell;
                    customerDb.addre = customer.Address = customerLogin.Address;
                    customerDb.MONAME = customer.Moname = customerLogin.Moname;
                    dbContext.SaveChanges();
                }
                else {
                    customer.Shmo = 0;
                }
                return customer;
            }
            catch (Exception ex) {
                throw FaultMaker.Exception(ex);
            }
        }
        
        public KgCustomer PreRegister(KgCustomer customer, SecurityToken token) {
            Util.CheckToken(token);
            try {
                var dbContext = sacEntities.Context();
                var kgE = new KGCustomer();
                var passwordColumn = EncryptClass.EncryptAES(customer.Password);
                // Checks run in this order: the passwords must match, the password needs at least
                // 6 characters, the username at least 4, then the username must fit the pattern;
                // the first failure raises its BadRequest.
                if (customer.ConfirmPassword != customer.Password) {
                    throw FaultMaker.BadRequest(@"رمز عبور با تکرار آن مطابقت ندارد");
                }

                if (customer.Password.Length < 6) {
                    throw FaultMaker.BadRequest(@"رمزعبور اشتباه است");
                }

                if (customer.Username.Length < 4) {
                    throw FaultMaker.BadRequest(@"نام کاربری باید حداقل 4 حرف باشد");
                }

                // The first character must be a lowercase letter, digit or underscore, followed by
                // 3 to 15 characters other than one excluded mark, so usernames are 4 to 16 long;
                // "ab_1" passes, "Ab12" fails on the capital.
                var regex = new Regex(@"^[a-z0-9_][^َ]{3,15}$");
                if (!regex.IsMatch(customer.Username)) {
                    throw FaultMaker.BadRequest(@"نام کاربری اشتباه است");
                }

                var userName = customer.Username;
                // A name is taken only by an active row: CUSTOMERS marks this with the string "1",
                // KGCustomers with a boolean; the second query runs only when the first finds
                // nothing.
                var userNameExists = dbContext.CUSTOMERS.AsNoTracking().Any(u => u.active == "1" && u.Username == userName);
                if (!userNameExists) {
                    userNameExists = dbContext.KGCustomers
                        .AsNoTracking()
                        .Any(u => u.UserName == userName && u.Active);
                }

                if (userNameExists) {
                    throw FaultMaker.BadRequest(@"نام کاربری تکراری است");
                }

                kgE.UserName = customer.Username;
                kgE.PassWord = customer.Password;
                // The stored value ends up being the encrypted password computed before
                // validation.
                kgE.PassWord = passwordColumn;
                kgE.FirstName = customer.FirstName;
                kgE.LastName = customer.LastName;
                kgE.Tell1 = customer.Tell1;
                kgE.Tell2 = customer.Tell2;
                kgE.Cell = customer.Cell;
                kgE.Address = customer.Address;
                kgE.Explain = customer.Explain;
                kgE.Lat = customer.Lat;
                kgE.Lng = customer.Lng;
                kgE.DateServer = Util.GetCurrentShamsiDate();
                kgE.TimeServer = Util.GetCurrentTime();
                kgE.CodeMeli = customer.CodeMeli;
                kgE.Active = true;
                dbContext.KGCustomers.Add(kgE);
                dbContext.SaveChanges();
                // The identity generated on SaveChanges is copied onto the submitted object, which
                // is returned as the response.
                customer.Id = kgE.KGCustomersID;
                return customer;
            }
            catch (Exception ex) {
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
