/*
 * Builds a list of price changes for one of five numbered sale prices by comparing each
 * price-history row with the closest earlier row for the same item. The query joins history to
 * inventory and to history again on shka, then loads the joined rows into memory. Grouping,
 * picking the earlier price and filtering all run in LINQ to Objects.
 */
using SelreRen.Model;
using SelreRen.DataAccess;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Windows.Forms;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        #region IShopServices Members
        /// <summary>
        /// Only the price column chosen by ForoshPriceNumber (1 to 5) is filled; the other four,
        /// and their B counterparts, stay 0. Any other number leaves every row failing the final
        /// filter, so the result is an empty list.
        /// </summary>
        public List<ForoshPriceHistoryDTO> GetForoshPriceHistory(long ForoshPriceNumber, int RowIndex, int MaxRows)
        {
            // The context is disposed when the block ends, so the final ToList must run inside it.
            using (sacEntities ctx = sacEntities.Context())
            {

                // Each group holds one history row f, paired with every history row f2 that has
                // the same shka; z.First().f3.f is that row. BForoshPrice takes the f2 with the
                // highest RowID below the key, or 0 if there is none. The filter keeps rows whose
                // price differs from that earlier price, and only when the earlier price is
                // nonzero. Example for price 1, with rows 10=100, 15=100 and 20=120: row 10 is
                // dropped because it has no earlier price, row 15 is dropped because its price is
                // unchanged, and row 20 is kept.
                return ctx.ForoshPriceHistories.AsNoTracking()
                .Join(ctx.inventories, f => f.shka, i => i.shka, (f, i) => new { f, i })
                .Join(ctx.ForoshPriceHistories, f3 => f3.f.shka, f2 => f2.shka, (f3, f2) => new { f3, f2 })
                .ToList()
                .GroupBy(x => x.f3.f.RowID).Select(z => new ForoshPriceHistoryDTO
                {
                    Date = z.First().f3.f.Date,
                    ForoshPrice1 = ForoshPriceNumber == 1 ? z.First().f3.f.forosh1 : (decimal)0,
                    ForoshPrice2 = ForoshPriceNumber == 2 ? z.First().f3.f.forosh2 : (decimal)0,
                    ForoshPrice3 = ForoshPriceNumber == 3 ? z.First().f3.f.forosh3 : (decimal)0,
                    ForoshPrice4 = ForoshPriceNumber == 4 ? z.First().f3.f.forosh4 : (decimal)0,
                    ForoshPrice5 = ForoshPriceNumber == 5 ? z.First().f3.f.forosh5 : (decimal)0,
                    Time = z.First().f3.f.DoneDate.ToString("HH:mm"),
                    RowID = z.First().f3.f.RowID,
                    NaKa = z.First().f3.i.naka,
                    Shka = z.First().f3.i.shka,
                    BForoshPrice1 = ForoshPriceNumber == 1 ? (z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault() == null ? (decimal)0 : z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault().f2.forosh1) : (decimal)0,
                    BForoshPrice2 = ForoshPriceNumber == 2 ? (z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault() == null ? (decimal)0 : z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault().f2.forosh2) : (decimal)0,
                    BForoshPrice3 = ForoshPriceNumber == 3 ? (z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault() == null ? (decimal)0 : z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault().f2.forosh3) : (decimal)0,
                    BForoshPrice4 = ForoshPriceNumber == 4 ? (z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault() == null ? (decimal)0 : z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault().f2.forosh4) : (decimal)0,
                    BForoshPrice5 = ForoshPriceNumber == 5 ? (z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault() == null ? (decimal)0 : z.Where(w => w.f2.RowID < z.Key).OrderByDescending(w => w.f2.RowID).FirstOrDefault().f2.forosh5) : (decimal)0
                })
                .Where(w => (ForoshPriceNumber == 1 && w.ForoshPrice1 != w.BForoshPrice1 && w.BForoshPrice1 != 0)
                || (ForoshPriceNumber == 2 && w.ForoshPrice2 != w.BForoshPrice2 && w.BForoshPrice2 != 0)
                || (ForoshPriceNumber == 3 && w.ForoshPrice3 != w.BForoshPrice3 && w.BForoshPrice3 != 0)
                || (ForoshPriceNumber == 4 && w.ForoshPrice4 != w.BForoshPrice4 && w.BForoshPrice4 != 0)
                || (ForoshPriceNumber == 5 && w.ForoshPrice5 != w.BForoshPrice5 && w.BForoshPrice5 != 0)).ToList();
            }
        }
        #endregion
    }
}
