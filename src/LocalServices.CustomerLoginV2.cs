/*
 * Authenticates a shop customer by username and decrypted password, then builds a Customer with
 * contact details and a price group taken from a settings row or, when that row's value is zero,
 * from the customer's group. When the expiry-days setting is positive, it measures the time since
 * the customer's last controlling invoice (or an activity record, or the account date) and
 * switches the stored ShopAccess flag on or off, saving the change at once. Any failure, including
 * a refused login, is rethrown through FaultMaker.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Validation;
using SelreRen;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public Customer GetCustomerByLoginV2(CustomerLogin customerLogin, SecurityToken token)
        {
            try
            {
                Customer cs = new Customer();
                sacEntities context = sacEntities.Context();
                // The token is checked before any customer data is read.
                Util.CheckToken(token);
                string passDb = "";
                // Only active customers whose black_list is zero or null qualify, and a null
                // ShopAccess is read as true.
                var customerDetails = (context.CUSTOMERS.Include(x => x.custgroup)
                    .Where(x => x.Username == customerLogin.Username && x.active == "1" &&
                    (x.black_list ?? 0) == 0)
                    .Select(x => new 
                    {
                        x.SHMO,
                        x.MONAME,
                        x.MaxManFactor,
                        x.cell,
                        x.tell1,
                        x.tell2,
                        x.custgroup.price,
                        x.Password,
                        x.addre,
                        x.date,
                        ShopAccess = x.ShopAccess ?? true,
                        ExpirationDateShopAccess = x.ExpirationDateShopAccess == null ? "" : x.ExpirationDateShopAccess
                    })).ToList();
                try
                {
                    // If no row matches, indexing fails here and the catch leaves passDb empty, so
                    // the login is refused below.
                    if (customerDetails != null && customerDetails[0].SHMO > 0)
                        passDb = EncryptClass.DecryptAES(customerDetails[0].Password);
                }
                catch
                {
                    // A password that cannot be decrypted is treated as no match rather than as an
                    // error.
                    passDb = "";
                }
                // Both sides must be non-empty, so an empty stored or supplied password never
                // authenticates.
                if (customerLogin.Password != "" && passDb != "" && passDb == customerLogin.Password)
                {
                    string currentDate = Util.ReturnDateServer(context);
                    int factorType = (int)context.overal_setting.First(r => r.id == 337).value;
                    int expireDays = (int)context.overal_setting.First(r => r.id == 347).value;
                    // A zero setting means the customer's group price is used, defaulting to 1
                    // when the group has none.
                    if (factorType == 0)
                        factorType = customerDetails[0].price ?? 1;
                    cs.Shmo = customerDetails[0].SHMO;
                    cs.Moname = customerDetails[0].MONAME;
                    cs.Tel1 = customerDetails[0].tell1;
                    cs.Tel2 = customerDetails[0].tell2;
                    cs.Cell = customerDetails[0].cell;
                    cs.GroupRdf = factorType;
                    cs.Address = customerDetails[0].addre;
                    cs.ShopAccess = customerDetails[0].ShopAccess;
                    cs.ExpirationDateShopAccess = customerDetails[0].ExpirationDateShopAccess;
                    // A zero or negative expireDays skips the automatic access switching entirely.
                    if (expireDays > 0)
                    {
                        var docFactorRows = context.sailfact_pish.Where(
                        e => e.shmo == cs.Shmo && e.FactorType == (int)SEHelper.FactorTypeEnum.BedehkarAccessController && e.active == "1").ToList();
                        string lastDate;
                        // Without active controlling invoices, the activity record with act_id 0
                        // is used, then the customer's own date.
                        if (docFactorRows == null || !docFactorRows.Any())
                        {
                            var exist = context.cust_act.FirstOrDefault(r => r.act_id == 0 && r.shmo == cs.Shmo);
                            lastDate = exist != null ? exist.date : customerDetails[0].date;
                        }
                        else
                            lastDate = docFactorRows.OrderByDescending(u => u.done_date).FirstOrDefault().done_date;

                        // For example, with expireDays 30 and 10 days since lastDate, blocked
                        // access is restored and the expiration date cleared.
                        if (cs.ShopAccess == false)
                            if (Util.DiffDateShamsi(currentDate, lastDate) < expireDays)
                            {
                                var res = context.CUSTOMERS.First(u => u.SHMO == cs.Shmo);
                                res.ShopAccess = true;
                                res.ExpirationDateShopAccess = "";
                                cs.ExpirationDateShopAccess = "";
                                context.SaveChanges();
                                cs.ShopAccess = true;
                            }
                        // With 45 days since lastDate, access is revoked and today becomes the
                        // expiration date; a customer just restored above stays on because 10 is
                        // below 30.
                        if (cs.ShopAccess == true)
                            if (Util.DiffDateShamsi(currentDate, lastDate) >= expireDays)
                            {
                                var res = context.CUSTOMERS.First(u => u.SHMO == cs.Shmo);
                                res.ShopAccess = false;
                                res.ExpirationDateShopAccess = currentDate;
                                cs.ExpirationDateShopAccess = currentDate;
                                context.SaveChanges();
                                cs.ShopAccess = false;
                            }
                    }
                    // A blank expiration date is replaced by the current date, so only a stored
                    // date that compares below zero against today grants access here.
                    cs.ShopAccess = cs.ShopAccess || Util.DiffDateShamsi(currentDate, 
                        String.IsNullOrWhiteSpace(cs.ExpirationDateShopAccess) ? currentDate : cs.ExpirationDateShopAccess) < 0;
                }
                else
                {
                    // Thrown inside the outer try, so it reaches the caller wrapped by
                    // FaultMaker.Exception.
                    throw FaultMaker.NotFound();
                }
                return cs;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
