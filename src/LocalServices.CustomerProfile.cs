/*
 * Exposes three token-checked service operations that read or update customer data through an
 * Entity Framework context and return a QuarazoResult whose Result holds JSON. Each call first
 * validates the security token, then creates a context and checks access, and only then touches
 * the database. SaleFactReport projects rows from a sales view, filters them by customer number
 * and date range, serializes them, and compresses the JSON. EditCustomerProfile and
 * ChangeCustomerPassword update a matching CUSTOMERS row and return a Customer copy, signalling
 * "no match" with Shmo 0 and Status 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System.Security;
using System.Security.Cryptography;
using log4net;
using System.IO.Ports;
using System.Data.Entity;
using System.Windows.Forms;
using System.Net.NetworkInformation;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// beginDate and endDate must hold at least eight characters in year-month-day order, four
        /// then two then two digits; shorter input throws ArgumentOutOfRangeException outside the
        /// try block.
        /// </summary>
        public QuarazoResult SaleFactReport(string shMO, string beginDate, string endDate, SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);

            // int.Parse runs before the try, so a null or non-numeric shMO throws instead of
            // becoming an error result.
            var shmo = int.Parse(shMO);

            // The rebuilt bounds are compared to act_date as strings, so the stored dates must use
            // the same zero-padded, slash-separated form for the range to hold; both ends are
            // inclusive.
            var begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
            var endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);

            List<FactorDetail> list;
            try
            {
                var context = sacEntities.Context();
                if (!Util.HasAccess(context))
                    return Util.GetAccessErrorResult(null);

                // The Where filters on the projected Shmo and Date, which Entity Framework maps
                // back to view columns, so the filter runs in the database when ToList executes.
                list = (context.VW_Forush_DarBazeZamani.Select(item => new FactorDetail
                {
                    FactNo = item.facfo,
                    NTakhfif = item.Ntafif,
                    NBarbari = item.Nbarbari,
                    NTax = item.Ntax,
                    NAvarez = item.Navarez,
                    NJamekol = item.NPricekol,
                    BTakhfif = item.Btafif,
                    BBarbari = item.Bbarbari,
                    BTax = item.Btax,
                    BAvarez = item.Bavarez,
                    BJamekol = item.BPricekol,
                    KhTakhfif = item.KHtafif,
                    KhBarbari = item.KHbarbari,
                    KhTax = (double?)item.KHtax,
                    KhAvarez = item.KHavarez,
                    KhJamekol = item.KHPricekol,
                    JOZPRICE = item.JOZPRICE,
                    mohvah = item.mohvah,
                    KHtedjoz = item.KHtedjoz,
                    KHtedvah = item.KHtedvah,
                    pertaf = (double?)item.pertaf,
                    Shmo = item.shmo,
                    Shka = item.shka,
                    description = item.naka,
                    Date = item.act_date
                }).Where(item => item.Shmo == shmo && item.Date.CompareTo(begd) >= 0 && item.Date.CompareTo(endd) <= 0
                    )).ToList();
            }
            catch (Exception ex)
            {
                // Failures from creating the context or running the query come back as an error
                // result rather than an exception.
                return Util.BuildQuarazoErrorResult(ex);
            }
            if (list == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);
            // This report uses Type 2 with a compressed payload, while the profile methods use
            // Type 1 with plain JSON.
            var quarazoResult = new QuarazoResult
                         {
                             Type = 2,
                             Status = (int)Errors.Success
                         };
            var serializer = new JavaScriptSerializer();
            quarazoResult.Result = serializer.Serialize(list);
            // The compressed form replaces the JSON string, so callers must decompress Result
            // before deserializing.
            quarazoResult.Result = GZip.Compress3(quarazoResult.Result);

            return quarazoResult;
        }

        public QuarazoResult EditCustomerProfile(CustomerLogin customerLogin, SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);

            // Context creation sits outside any try here, so its exceptions reach the caller.
            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult(null);

            var cust = new Customer();
            var quarazoResult = new QuarazoResult();

            // If several rows share the number, FirstOrDefault updates only the first one
            // returned.
            var customerInDB = context.CUSTOMERS.Where(p => p.SHMO == customerLogin.Shmo).FirstOrDefault();
            if (customerInDB != null && customerInDB.SHMO > 0)
            {
                // Each chained assignment writes the incoming value into both the tracked entity
                // and the response, so the response echoes exactly what was saved.
                customerInDB.SHMO = cust.Shmo = customerLogin.Shmo;
                customerInDB.MONAME = cust.Moname = customerLogin.Moname;
                customerInDB.tell1 = cust.Tel1 = customerLogin.Tel1;
                customerInDB.tell2 = cust.Tel2 = customerLogin.Tel2;
                customerInDB.cell = cust.Cell = customerLogin.Cell;
                customerInDB.addre = cust.Address = customerLogin.Address;
                context.SaveChanges();
                quarazoResult.Status = (int)Errors.Success;
            }
            else
            {
                // Shmo 0 and Status 0 tell the caller that no customer with a positive number
                // matched; the other Customer fields stay at their defaults.
                cust.Shmo = 0;
                quarazoResult.Status = 0;
            }
            quarazoResult.Type = 1;
            var serializer = new JavaScriptSerializer();
            quarazoResult.Result = serializer.Serialize(cust);
            return quarazoResult;
        }

        public QuarazoResult ChangeCustomerPassword(CustomerLogin customerLogin, SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);

            // The lookup compares this value with the stored column, so a match needs the column
            // to hold what EncryptAES produces for the same password.
            var passwordColumn = EncryptClass.EncryptAES(customerLogin.Password);
            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult(null);

            var cust = new Customer();
            var quarazoResult = new QuarazoResult();

            // Both the customer number and the current password must match before any change is
            // made.
            var customerInDB = context.CUSTOMERS.Where(p => p.SHMO == customerLogin.Shmo && p.Password == passwordColumn).FirstOrDefault();
            if (customerInDB != null && customerInDB.SHMO > 0)
            {
                // The new password goes through the same encryption, so later lookups in this
                // method can match it.
                customerInDB.Password = EncryptClass.EncryptAES(customerLogin.NewPassword);
                // The response is filled from the stored row, not from the request, and carries no
                // password.
                cust.Shmo = customerInDB.SHMO;
                cust.Moname = customerInDB.MONAME;
                cust.Tel1 = customerInDB.tell1;
                cust.Tel2 = customerInDB.tell2;
                cust.Cell = customerInDB.cell;
                cust.Address = customerInDB.addre;
                context.SaveChanges();
                quarazoResult.Status = (int)Errors.Success;
            }
            else
            {
                cust.Shmo = 0;
                quarazoResult.Status = 0;
            }
            quarazoResult.Type = 1;
            var serializer = new JavaScriptSerializer();
            quarazoResult.Result = serializer.Serialize(cust);
            return quarazoResult;
        }
    }
}
