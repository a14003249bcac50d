/*
 * Looks up one invoice by number and returns it, with its line items, as JSON inside a
 * QuarazoResult once the caller's token validates. The header row comes from sailfact_pish, the
 * lines from subsailfact_pish joined to inventories, and the lines are attached to the header
 * before serializing.
 */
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
            // The token is checked before any database access, and any result other than Vallid
            // returns an error at once.
            var validationResult = Helper.Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Helper.Util.BuildQuarazoErrorResult(validationResult);
            }

            QuarazoResult result;
            Order order = new Order();
            var context = sacEntities.Context();
            // A null, empty or non-numeric shfacfo, or one beyond the int range, names no invoice,
            // so it gets the missing invoice's error result.
            int factNo;
            if (!int.TryParse(shfacfo, out factNo))
                return Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            var orderQuery = from d in context.sailfact_pish
                         where d.shfacfo == factNo
                         select new Order
                         {
                             // Status packs two flags as bits: TaedForush sets 1 and TaedHesabdari
                             // sets 2, so both true gives 3 and only TaedHesabdari gives 2.
                             RawPrice = d.sumlineall,
                             DiscountPrice = d.tafif,
                             TotalPrice = d.all,
                             Status = (d.TaedForush ? 1 : 0) | (d.TaedHesabdari ? 2 : 0),
                             Description = d.nah_d_text,
                             CreatedDate = d.date,
                         };
            // This is null when no header row has this number.
            order = orderQuery.FirstOrDefault();


            // Inner join: a line whose SHKA has no inventories row is left out of the details.
            var query = from d in context.subsailfact_pish
                        join inv in context.inventories on d.SHKA equals inv.shka
                        where d.shfacfo == factNo
                        select new OrderDetail
                        {
                            // RawPrice and TotalPrice both take LINESUM; the line discount appears
                            // only in DiscountPrice.
                            RawPrice = d.LINESUM,
                            DiscountPrice = d.litakhma,
                            TotalPrice = d.LINESUM,
                            UnitCount = d.TEDVAH,
                            DetailCount = d.TEDJOZ,
                            RdfAnbar = d.rdf_anbar,
                            JozPrice = d.JOZPRICE,
                            discountPercent = d.PERTAFIF,
                            ProductName = inv.naka,
                            ProductID =(int) d.SHKA

                        };


            var list = query.ToList();

            // A missing header gives the empty-table error, but a header with no lines still
            // succeeds with empty Details.
            if (list == null || order == null)
                return Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            {
                order.Details = list;
                result = new QuarazoResult();
                result.Type = 2;
                result.Status = (int)Errors.Success;
                var ser = new JavaScriptSerializer();
                // The limit is far above the serializer's default, so long invoices serialize
                // without hitting it.
                ser.MaxJsonLength = 999999999;
                result.Result = ser.Serialize(order);
                return result;
            }
        }

        /// <summary>
        /// Returns true with no other work, as does GetOptionsV2.
        /// </summary>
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
