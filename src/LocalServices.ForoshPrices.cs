/*
 * Two paged read endpoints share one flow: validate the security token, parse the paging strings,
 * check access on a new data context, then query rows whose inventory item has black_list 0 and
 * active "1", sort them, skip and take a page, and return it as a JSON string in a QuarazoResult
 * marked as a successful list. ForoshPrices pages through forosh_price rows with five price tiers.
 * KalaAnbs pages through inventory_anbars rows, one per item and warehouse.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Script.Serialization;

using log4net;
using log4net.Config;

using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
	public partial class LocalServices : ILocalServices, IShopServices
	{
        public QuarazoResult ForoshPrices(string startIndex, string fetchNo, SecurityToken token)
        {
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);

            // The paging strings are parsed only after a valid token, so an invalid token returns
            // an error result before a malformed number can throw.
            int fetchNoInt = int.Parse(fetchNo);
            int startIndexInt = int.Parse(startIndex);

            var context = sacEntities.Context();
            // The access check uses the same context that the query below reads from.
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult(null);

            // Sorting by ShKa before Skip keeps pages consistent between calls; with startIndex
            // "20" and fetchNo "10" the call returns the 21st to 30th matching rows.
            var data = context
                .forosh_price
                .Where(f => f.inventory.black_list == 0 && f.inventory.active.Equals("1"))
                .Select(f => new ForoshPrice()
                {
                    ShKa = f.shka,
                    FP1 = f.forosh1,
                    MP1 = f.mp1,
                    VP1 = f.pv1,
                    FP2 = f.forosh2,
                    MP2 = f.mp2,
                    VP2 = f.pv2,
                    FP3 = f.forosh3,
                    MP3 = f.mp3,
                    VP3 = f.pv3,
                    FP4 = f.forosh4,
                    MP4 = f.mp4,
                    VP4 = f.pv4,
                    FP5 = f.forosh5,
                    MP5 = f.mp5,
                    VP5 = f.pv5
                })
                .OrderBy(f => f.ShKa)
                .Skip(startIndexInt)
                .Take(fetchNoInt)
                .ToList();

            QuarazoResult result = new QuarazoResult();
            JavaScriptSerializer js = new JavaScriptSerializer();
            // The list is returned as a JSON string inside Result, so callers must decode that
            // field; an empty page serializes as "[]".
            result.Result = js.Serialize(data);
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.List;
            return result;
        }

        /// <summary>
        /// Moj is computed in the query as mojkavah times mohvah plus mojkajoz; for example, 3 × 12
        /// + 5 gives 41.
        /// </summary>
        public QuarazoResult KalaAnbs(string startIndex, string fetchNo, SecurityToken token)
        {
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);

            int fetchNoInt = int.Parse(fetchNo);
            int startIndexInt = int.Parse(startIndex);

            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult(null);

            // Rows are ordered by ShKa, then by warehouse, so rows of one item across several
            // warehouses keep one order from page to page.
            var data = context
                .inventory_anbars
                .Where(a => a.inventory.black_list == 0 && a.inventory.active.Equals("1"))
                .Select(a => new KalaAnb()
                {
                    ShKa = a.shka,
                    AnbName = a.name,
                    RdfAnb = a.rdf_anbars,
                    Moj = ((a.mojkavah * a.inventory.mohvah) + a.mojkajoz),
                    MohVah = a.inventory.mohvah
                })
                .OrderBy(a => a.ShKa)
                .ThenBy(a => a.RdfAnb)
                .Skip(startIndexInt)
                .Take(fetchNoInt)
                .ToList();

            // The result is built the same way as in ForoshPrices, so both endpoints return the
            // same shape.
            QuarazoResult result = new QuarazoResult();
            JavaScriptSerializer js = new JavaScriptSerializer();
            result.Result = js.Serialize(data);
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.List;
            return result;
        }
    }
}
