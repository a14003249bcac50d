/*
 * Checks a customer's username and password and returns the customer's contact and price-group
 * details as JSON inside a QuarazoResult. It checks the security token and access first. It then
 * loads the customer rows for the username, decrypts the stored AES password of the first row and
 * compares it with the supplied password. Fields are copied only on an exact, non-empty match.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Linq;
using System.Transactions;
using System.Data.Entity;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.SqlServer;
using System.Data.Entity.Infrastructure;

namespace SelreRen
{
    public partial class LocalServices
    {
              

        /// <summary>
        /// دریافت مشخصات مشتری از طریق نام کاربری رمز
        /// </summary>
        public QuarazoResult GetCustomerByLogin(CustomerLogin customerLogin,SecurityToken token)
        {
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);
            else
            {
                string userPassDecrypt = "";
                var context = sacEntities.Context();

                if (!Util.HasAccess(context))
                    return Util.GetAccessErrorResult(null);
                // Only the needed columns are projected, and the Include makes the group price
                // readable. Only the first row is used later, so duplicate usernames resolve to
                // whichever row comes back first.
                var q = from t in context.CUSTOMERS.Include(t => t.custgroup)
                        where t.Username == customerLogin.Username
                        select new
                        {
                            t.SHMO,
                            t.MONAME,
                            t.MaxManFactor,
                            t.cell,
                            t.tell1,
                            t.tell2,
                            t.custgroup.price,
                            t.Password,
                            t.addre
                        };
                var customer = q.ToList();

                try
                {
                    // An empty list makes customer[0] throw, and the catch turns that into an
                    // empty decrypted password, as it does for a failed decryption.
                    if (customer != null && customer[0].SHMO > 0)
                        userPassDecrypt = EncryptClass.DecryptAES(customer[0].Password);
                }
                catch
                {
                    userPassDecrypt = "";
                }
                Customer customerResult = new Customer();
                var result = new QuarazoResult();
                // Both passwords must be non-empty, so an empty stored or supplied password never
                // matches. This check also guarantees that customer[0] exists before it is read
                // below.
                if (customerLogin.Password != "" && userPassDecrypt != "" && userPassDecrypt == customerLogin.Password)
                {
                    customerResult.Shmo = customer[0].SHMO;
                    customerResult.Moname = customer[0].MONAME;
                    customerResult.Tel1 = customer[0].tell1;
                    customerResult.Tel2 = customer[0].tell2;
                    customerResult.Cell = customer[0].cell;
                    // A customer group with no price falls back to a factor of 1.
                    customerResult.GroupRdf = customer[0].price ?? 1;
                    customerResult.Address = customer[0].addre;
                    result.Status = (int)Errors.Success;
                }
                else
                {
                    // A failed login still returns a serialized customer, so callers must check
                    // Status or Shmo.
                    customerResult.Shmo = 0;
                    result.Status = 0;/// اطلاعات نام کاربری و رمز اشتباه می باشد. 
                }
                result.Type = 2;
                JavaScriptSerializer js = new JavaScriptSerializer();
                result.Result = js.Serialize(customerResult);
                return result;

            }
        }
    }
}
