using SelreRen.DataAccess;
using SelreRen.Helper;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Transactions;
using System.Web.Script.Serialization;
using System.Web.UI;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult GetPishFactorDetails(string shfacfo, SecurityToken token)
        {
            var originalresult = Helper.Util.SecurityTokenValidation(token);
            if (originalresult != SecurityTokenValidationResult.Vallid)
            {
                return Helper.Util.BuildQuarazoErrorResult(originalresult);
            }

            QuarazoResult result;
            Order ressult = new Order();
            var context = sacEntities.Context();
            // A null, empty or non-numeric shfacfo, or one beyond the int range, names no invoice,
            // so it gets the missing invoice's error result.
            int Shfacfo;
            if (!int.TryParse(shfacfo, out Shfacfo))
                return Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            var query2 = from d in context.sailfact_pish
                         where d.shfacfo == Shfacfo
                         select new Order
                         {
                             RawPrice = d.sumlineall,
                             DiscountPrice = d.tafif,
                             TotalPrice = d.all,
                             Status = (d.TaedForush ? 1 : 0) | (d.TaedHesabdari ? 2 : 0),
                             Description = d.nah_d_text,
                             CreatedDate = d.date,
                         };
            ressult = query2.FirstOrDefault();


            // The inner join drops any line whose SHKA has no matching inventory row, so such
            // lines never reach Details.
            var query = from d in context.subsailfact_pish
                        join s1 in context.inventories on d.SHKA equals s1.shka
                        where d.shfacfo == Shfacfo
                        select new OrderDetail
                        {
                            RawPrice = d.LINESUM,
                            DiscountPrice = d.litakhma,
                            TotalPrice = d.LINESUM,
                            UnitCount = d.TEDVAH,
                            DetailCount = d.TEDJOZ,
                            RdfAnbar = d.rdf_anbar,
                            JozPrice = d.JOZPRICE,
                            discountPercent = d.PERTAFIF,
                            ProductName = s1.naka,
                            ProductID =(int) d.SHKA

                        };


            var list = query.ToList();

            // ToList returns an empty list rather than null, so an invoice with no lines still
            // succeeds; only a missing invoice header gives TableIsEmpty.
            if (list == null || ressult == null)
                return Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            {
                ressult.Details = list;
                result = new QuarazoResult();
                result.Type = 2;
                result.Status = 1;
                var ser = new JavaScriptSerializer();
                // Raising MaxJsonLength keeps invoices with many lines from exceeding the
                // serializer's default length limit.
                ser.MaxJsonLength = 999999999;
                result.Result = ser.Serialize(ressult);
                return result;
            }
        }

        public bool GetOptions()
        {
            return true;
        }
        public bool GetOptionsV2()
        {
            return true;
        }
    }
}
