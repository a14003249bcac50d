/*
 * Returns the active, non-blacklisted inventory items of one group as a JSON list inside a
 * QuarazoResult. The token is validated and access is checked before any query runs. Each item
 * gets its promotion text and its stock rows, and the list is sorted by Shka before it is
 * serialized.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Script.Serialization;
using System.Web.Security;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult KalasByGroupId(string groupId, SecurityToken token)
        {
            var apiTokenValidationResult = Util.SecurityTokenValidation(token);
            // Any result other than Vallid is turned straight into the error result.
            if (apiTokenValidationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(apiTokenValidationResult);

            var ctx = sacEntities.Context();

            if (!Util.HasAccess(ctx))
                return Util.GetAccessErrorResult();

            // Makes the context return plain entity objects instead of proxies.
            ctx.Configuration.ProxyCreationEnabled = false;

            // A non-numeric groupId throws here instead of producing an error result.
            var groupRdf = int.Parse(groupId);
            var stocks = ctx.VW_InventoryAnbars.AsNoTracking();
            // DefaultIfEmpty makes this a left join. An item with no promotion still appears, with
            // a null PromotionText, while an item with two promotions appears twice.
            var kalas = from inv in ctx.inventories.AsNoTracking()
                        where inv.black_list == 0 && inv.active.Equals("1") && inv.group_rdf == groupRdf
                        from pr in ctx.promotions.Where(x => x.Shkala == inv.shka).DefaultIfEmpty()
                        select new Kala()
                        {
                            NaKa = inv.naka,
                            Coka = inv.coka,
                            Shka = inv.shka,
                            Active_ = inv.active,
                            ExpirationDate = inv.ExpirationDate,
                            MohVah = inv.mohvah,
                            FinalSalePrice = inv.FinalSalePrice,
                            GroupRdf = inv.group_rdf,
                            MaxTaf = inv.maxtafnaghd,
                            VahSanj = inv.vahsanj,
                            Bastebandi = inv.bastebandi,
                            PAvarez = inv.PAvarez,
                            PTax = inv.ptax,
                            Active = true,
                            Prices = inv.forosh_price,
                            ShowOrder = inv.ShowOrder,
                            PromotionText = pr.PromotionText,
                            Mojodi = stocks.Where(x => x.shka == inv.shka).ToList(),
                        };

            // The query is only sent to the database here, with the ordering applied there.
            var result = kalas.OrderBy(x => x.Shka).ToList();


            var quarazoResult = new QuarazoResult();
            var json = new JavaScriptSerializer();
            // The list travels as a JSON string, not as typed objects.
            quarazoResult.Result = json.Serialize(result);
            quarazoResult.Status = (int)Errors.Success;
            quarazoResult.Type = (int)QuarazoResultType.List;
            return quarazoResult;
        }
    }
}
