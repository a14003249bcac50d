/*
 * Looks up one product by its numeric code and returns it as a JSON string inside a QuarazoResult.
 * The security token check and the access check each return an error result early, before any
 * query runs. The product row is left-joined to promotions, and its tablet image URLs and stock
 * rows are gathered in the same projection.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.Xml.XPath;
using System.Configuration;
using log4net;
using log4net.Config;
using SelreRen.DataAccess;
using Newtonsoft.Json.Linq;
using System.Windows.Forms;
using System.Data.Entity.Core.Objects;
using System.Data.Entity;
using SelreRen.Helper;
using Newtonsoft.Json;
using System.Runtime.Serialization.Json;
using System.Data.SqlClient;
using System.Data;
using SelreRen;
using System.ServiceModel.Channels;
using System.Web.Hosting;
using System.Web.Script.Serialization;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        
        public QuarazoResult KalaByShKa(string shKa, SecurityToken token)
        {
            var validation = Util.SecurityTokenValidation(token);
            if (validation != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validation);
            }
            var ctx = sacEntities.Context();
            if (!Util.HasAccess(ctx))
            {
                return Util.GetAccessErrorResult(null);
            }
            // With proxies off, the VW_InventoryAnbars rows placed in Mojodi are plain entity
            // types when serialized.
            ctx.Configuration.ProxyCreationEnabled = false;
            // long.Parse throws on null, empty, non-numeric or out-of-range text, and nothing here
            // catches it.
            long shka = long.Parse(shKa);
            var kalas = ctx.inventories.AsNoTracking();
            var stocks = ctx.VW_InventoryAnbars.AsNoTracking();
            var images = ctx.Kala_Image.AsNoTracking();
            // SelectMany over DefaultIfEmpty acts as a left join: a product with no promotion
            // still yields one row with a null PromotionText, and one with two promotions yields
            // two rows, of which FirstOrDefault keeps one in no set order. Each URL is prefix +
            // shka + rdf + "." + ImageExtension, so shka 123, rdf 4 and "jpg" give ".../1234.jpg".
            Kala kala = kalas.Where(q => q.shka == shka).SelectMany(inv => ctx.promotions.Where(p => p.Shkala == inv.shka).DefaultIfEmpty(), (row, promotion) => new Kala()
            {
                NaKa = row.naka,
                Coka = row.coka,
                Shka = row.shka,
                Active_ = row.active,
                ExpirationDate = row.ExpirationDate,
                MohVah = row.mohvah,
                FinalSalePrice = row.FinalSalePrice,
                GroupRdf = row.group_rdf,
                MaxTaf = row.maxtafnaghd,
                VahSanj = row.vahsanj,
                Bastebandi= row.bastebandi,
                PAvarez = row.PAvarez,
                PTax = row.ptax,
                ShowOrder = row.ShowOrder,
                Prices = row.forosh_price,
                PromotionText =  promotion.PromotionText,
                PicsUrl = images.Where(q => q.shka == row.shka && q.IsTablet == true).ToList()
                .Select(x=>"http://shop.example/img/" + x.shka + x.rdf + "."  +x.ImageExtension).ToList(),
                
                Mojodi = stocks.Where(q => q.shka == row.shka).ToList()
            }).FirstOrDefault();
            // Two image URLs become "a,b", and an empty list becomes "".
            if (kala != null && kala.PicsUrl != null)
                kala.PicUrl = String.Join(",", kala.PicsUrl);

            var result = new QuarazoResult();
            JavaScriptSerializer js = new JavaScriptSerializer();
            // When no product matches, kala is null and the serializer writes "null", yet Status is
            // still 1.
            result.Result = js.Serialize(kala);
            result.Status = (int)Errors.Success;
            result.Type = 1;
            return result;
        }
    }
}
