/*
 * Returns one page of products linked to the requested sales lines as JSON inside a QuarazoResult.
 * After the token and access checks, the dash-separated line numbers become a list of ints. That
 * list selects sys_kal rows, which are reduced to distinct shka values and joined to active,
 * non-blacklisted inventory rows. Each product is then paired with any promotion, its tablet image
 * paths and its stock rows, ordered by Shka, paged, and serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection.Emit;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using SelreRen.Helper;
using log4net;
using RestSharp;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Returns one page of active, non-blacklisted products on the sales lines in
        /// setInfo._QuarazoNum, serialized as JSON in Result. Any exception becomes an error
        /// result instead of propagating.
        /// </summary>
        public QuarazoResult FilteredKalas(SetInfo setInfo, string startIndex, string fetchNo, SecurityToken token)
        {
            var returnResult = new QuarazoResult();
            try
            {
                // Any result other than Vallid returns at once, before a database context is
                // created.
                var securityTokenValidation = Util.SecurityTokenValidation(token);
                if (securityTokenValidation != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(securityTokenValidation);
                var context = sacEntities.Context();
                if (!Util.HasAccess(context))
                    return Util.GetAccessErrorResult();
                // With Entity Framework, zero means the query may run without a time limit.
                context.Database.CommandTimeout = 0;

                // For example, "3-7" becomes [3, 7]. An empty or non-numeric part makes int.Parse
                // throw, and the catch below turns that into an error result.
                var lineNums = setInfo._QuarazoNum.Split('-');
                var linelist = new List<int>();
                foreach (var lineNum in lineNums)
                    linelist.Add(int.Parse(lineNum));

                context.Configuration.ProxyCreationEnabled = false;
                int fetch_no = int.Parse(fetchNo), start_index = int.Parse(startIndex);
                var inventories = context.inventories.AsNoTracking();
                // Grouping by shka keeps one row per product, even when it appears on several of
                // the lines, so the join does not repeat products.
                var lineKalas = context.sys_kal.Where(l => linelist.Contains(l.sysid))
                    .GroupBy(l => l.shka)
                    .Select(l => new { shka = l.Key });
                var kalas = inventories.Join(lineKalas, l => l.shka, l => l.shka,
                    (k, s) => new { k, s })
                    .Where(l => l.k.black_list == 0 && l.k.active.Equals("1"));

                var stocks = context.VW_InventoryAnbars.AsNoTracking();
                var images = context.Kala_Image.AsNoTracking();
                // DefaultIfEmpty makes this a left join: a product with no promotion still appears
                // with a null PromotionText, and each matching promotion yields its own row. Image
                // paths take the form "/shka_rdf_version", so shka 12, rdf 3, version 2 gives
                // "/12_3_2".
                var query = kalas.SelectMany(l => context.promotions.Where(c => c.Shkala == l.k.shka).DefaultIfEmpty(),
                        (l, c) => new Kala
                        {
                            NaKa = l.k.naka,
                            Coka = l.k.coka,
                            Shka = l.k.shka,
                            Active_ = l.k.active,
                            ExpirationDate = l.k.ExpirationDate,
                            MohVah = l.k.mohvah,
                            FinalSalePrice = l.k.FinalSalePrice,
                            GroupRdf = l.k.group_rdf,
                            MaxTaf = l.k.maxtafnaghd,
                            VahSanj = l.k.vahsanj,
                            Bastebandi = l.k.bastebandi,
                            PAvarez = l.k.PAvarez,
                            PTax = l.k.ptax,
                            Active = true,
                            ShowOrder = l.k.ShowOrder,
                            Prices = l.k.forosh_price,
                            PromotionText = c.PromotionText,
                            PicsUrl = images.Where(img => img.shka == l.k.shka && img.IsTablet).Select(img => "/" + img.shka + "_" + img.rdf + "_" + img.version).ToList(),
                            Mojodi = stocks.Where(m => m.shka == l.k.shka).ToList()
                        })
                    .OrderBy(l => l.Shka)
                    .Skip(start_index)
                    .Take(fetch_no)
                    .ToList();
                // Prices was projected from forosh_price and is cleared here, so it is left out of
                // the serialized JSON.
                query.ForEach(l => l.Prices = null);
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                returnResult.Result = serializer.Serialize(query);
                returnResult.Status = (int)Errors.Success;
                returnResult.Type = (int)QuarazoResultType.List;
            }
            catch (Exception ex)
            {
                // Parse, database and serialization failures all end here.
                return Util.BuildQuarazoErrorResult(ex);
            }
            return returnResult;
        }
    }
}
