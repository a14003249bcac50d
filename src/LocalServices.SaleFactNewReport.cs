/*
 * Builds a sales-invoice detail report for one shMO value and a date range, and returns it as
 * compressed JSON inside a QuarazoResult. The token is checked first, then the access check, and
 * only after both does the database query run. Invoice headers are joined to their lines and to
 * inventory records to build PishFactorDetail rows. The rows are then filtered by shMO and by
 * inclusive string bounds on Date.
 */
using SelreRen.DataAccess;
using System;
using System.Data.Entity;
using System.Linq;
using System.Web.Script.Serialization;
using SelreRen.Helper;
using System.Data;
using System.Data.Entity.Core.Objects;
using System.Security.Principal;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using SelreRen.Model;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        
#region ReportingServices

        public QuarazoResult SaleFactNewReport(string shMO, string beginDate, string endDate, SecurityToken token)
        {
            int shMoId;
            //-----TOKEN-----
            var tokenStatus = Util.SecurityTokenValidation(token);
            // Any status other than Vallid returns at once, before the inputs are parsed or a
            // context is created.
            if (tokenStatus != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(tokenStatus);
            }
            shMoId = int.Parse(shMO);
            // Expects eight leading characters in YYYYMMDD form and slices them at 0–4, 4–6 and
            // 6–8 to give "YYYY/MM/DD". The result is compared as a string against Date.
            beginDate = beginDate.Substring(0, 4) + '/' + beginDate.Substring(4, 2) + '/' + beginDate.Substring(6, 2);
            endDate = endDate.Substring(0, 4) + '/' + endDate.Substring(4, 2) + '/' + endDate.Substring(6, 2);
            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
            { return Util.GetAccessErrorResult(null); }
            var result = new QuarazoResult();
            try
            {
                var pishFactors = context.sailfact_pish;
                var pishLines = context.subsailfact_pish;
                // This is an inner join on shfacfo, so a header appears once per line and a header
                // with no lines is dropped.
                var factorLines = pishFactors.Join(pishLines, sf => sf.shfacfo, ssf => ssf.shfacfo, (sf, ssf) => new { sf, ssf});
                var inventories = context.inventories;
                // A line whose SHKA has no inventory row is dropped. For mohvah, a JOZPRICE of
                // zero divides by 1, so VAHPRICE 120 with JOZPRICE 0 gives 120.
                var details = factorLines.Join(inventories, x => x.ssf.SHKA, inv => inv.shka, (x, inv) => new PishFactorDetail()
                {
                    FactNo = x.ssf.shfacfo,
                    FactForooshNo = x.sf.sh_f,
                    TotalPrice = x.sf.sumlineall,
                    JozPrice = x.ssf.JOZPRICE,
                    UnitCount = x.ssf.TEDVAH,
                    ShKA = x.ssf.SHKA,
                    Date = x.sf.date,
                    Shmo = x.sf.shmo,
                    DetailCount = x.ssf.TEDJOZ,
                    KhJamekol = x.ssf.LINESUM,
                    KhBarbari = x.sf.barbari,
                    KhTax = x.ssf.Tax,
                    KhAvarez = x.ssf.Avarez,
                    mohvah = x.ssf.VAHPRICE / (x.ssf.JOZPRICE == 0m ? 1m : x.ssf.JOZPRICE),
                    discountPercent = x.ssf.PERTAFIF,
                    DiscountPrice = x.ssf.litakhma,
                    description = inv.naka
                });
                // Both date bounds are inclusive. ToList runs the whole query here, inside the
                // try.
                var list = details.Where(x => x.Shmo == shMoId && String.Compare(x.Date, beginDate) >= 0
                     && String.Compare(x.Date, endDate) <= 0
                    ).ToList();
                if (list == null) return Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);
                result.Type = (int)QuarazoResultType.List;
                result.Status = (int)Errors.Success;
                JavaScriptSerializer ser = new JavaScriptSerializer();
                result.Result = ser.Serialize(list);
                // The serialized JSON string is replaced by its compressed form.
                result.Result = GZip.Compress3(result.Result);

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                // Errors from the query or serialization are logged to the console and returned as
                // an error result instead of being thrown.
                return Util.BuildQuarazoErrorResult(ex);
            }
            return result;
        }

#endregion
    
     }
   }
