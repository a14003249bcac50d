/*
 * Reads pricing data for an item, identified by shka, from the inventories table and finds the
 * latest price a customer was charged for an item. Each small helper reads the first inventory row
 * for the item and returns one or two of its fields. LastForoshPrice checks the token, parses its
 * string arguments, delegates to FindLastPrice and wraps the returned LastPrice as JSON.
 */
using System;
using System.Data.Entity;

using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.SqlServer;
using System.Linq;
using System.Transactions;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    /**
 * برای محاسبه ی تخفیف های فروش کالا و ... 
 * استفاده می شود.
 */
    public partial class LocalServices
    {
        

        public decimal CalVahPrice(long shka, decimal TEDVAH, int? TEDJOZ, decimal JOZPRICE)
            {
                var context = sacEntities.Context();
                // FirstOrDefault yields the zero default when no row matches, which makes the
                // result 0. For example, mohvah 12 and JOZPRICE 5000 give 60000.
                var result =
                    (context.inventories.Where(a => a.shka == shka)).Select(a => a.mohvah).FirstOrDefault();
                return result * JOZPRICE;
            }

        /// <summary>
        /// مقدار بسته بندی را از انبار کالا انتخاب می کند
        /// </summary>
        public Tuple<string, decimal> CalBasteBandi(long shka, sacEntities ctx)
        {
            var inventory = ctx.inventories.Where(x => x.shka == shka).FirstOrDefault();
            // The packaging label and its count are returned as a pair, read through the
            // caller-supplied context instead of a new one.
            return new Tuple<string, decimal>(inventory.bastebandi, inventory.tedbastebandi);
        }


        public Tuple<decimal, decimal> CalTaxAvarez(long shka, sacEntities ctx)
        {
            var inventory = ctx.inventories.Where(x => x.shka == shka).FirstOrDefault();
            // Missing tax or duty values are reported as 0, so callers can add them without null
            // checks.
            return new Tuple<decimal, decimal>(inventory.ptax ?? 0, inventory.PAvarez ?? 0);
        }



        /// <summary>
        /// دریافت آخرین قیمت فروش برای مشتری
        /// </summary>
        public QuarazoResult LastForoshPrice(string shmo, string shka, SecurityToken token)
            {
                var validationResult = Util.SecurityTokenValidation(token);          
                if (validationResult != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(validationResult);

                // Any exception, including a FormatException from parsing a non-numeric shmo or
                // shka, becomes an error result instead of propagating.
                try
                {
                    var res = new QuarazoResult();
                    res.Type = 2;
                    res.Status = (int)Errors.Success;
                    var jsonSrlz = new JavaScriptSerializer();
                    int shmoInt = int.Parse(shmo);
                    int shkaInt = int.Parse(shka);
                    res.Result = jsonSrlz.Serialize(FindLastPrice(shmoInt, shkaInt));
                    return res;
                }
                catch (Exception ex)
                {
                    return Util.BuildQuarazoErrorResult(ex);
                }
            }
        /// <summary>
        /// بیشترین سند فروش قطعی برای این مشتری و کالا
        /// </summary>
        public LastPrice FindLastPrice(int shmo, int shka)
            {
                var res = new LastPrice();
                var ctx = sacEntities.Context();
                // This deferred query covers the lines of active invoices (active == "1") for this
                // customer and item. Count, Max and First below each run it separately against the
                // database.
                var lastSailPerchaseFact = (
                                            from t in ctx.subsailfacts
                                            where t.sailfact.shmo == shmo
                                             && t.SHKA == shka
                                             && t.sailfact.active == "1"
                                            select t
                                            );
                if (lastSailPerchaseFact.Count() > 0)
                {
                    // مشتری این کالا را دریافت کرده است
                    var MaxsailFactNo = lastSailPerchaseFact.Max(t => t.shfacfo);
                    // The highest shfacfo is taken as the latest invoice. For example, lines on
                    // invoices 105 and 230 select invoice 230. If the item appears twice on that
                    // invoice, First picks one of those lines, depending on database order.
                    var result = lastSailPerchaseFact.Where(t => t.sailfact.shfacfo == MaxsailFactNo).First();
                    res.Date = result.sailfact.date;
                    res.DiscountPer = (float)result.PERTAFIF.Value;
                    res.Price = result.JOZPRICE;
                    res.Shka = shka;
                    res.Shmo = shmo;
                }
                else
                {
                    //مشتری تاکنون این کالا را دریافت نکسده است
                    res.Date = Util.GetCurrentShamsiDate();
                    res.DiscountPer = 0.0f;
                    res.Price = decimal.Zero;
                    // Shka and Shmo are zeroed instead of echoing the request, so a zero Shka
                    // marks that no active sale was found.
                    res.Shka = 0;
                    res.Shmo = decimal.Zero;
                }
                return res;
            }
    }
}
