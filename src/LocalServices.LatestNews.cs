/*
 * Returns up to five of the newest news items that one customer may see. After the token check,
 * the customer number is parsed and used to find the customer's group and system line. News is
 * then gathered for four audiences, filtered by show and expire dates, sorted newest first and
 * mapped to NewsDTO. Any failure is rethrown as a fault.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

using SelreRen.DataAccess;
using SelreRen.Helper;

using RestSharp;
using System.Web.UI.WebControls;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public List<NewsDTO> LatestNews(string shMo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                // A non-numeric value throws here and is wrapped by the catch below.
                int shmo = int.Parse(shMo);
                int groupNo;
                int skip = 0;
                int take = 5;
                string dateServer = Util.GetCurrentShamsiDate();
                var db = sacEntities.Context();
                // A missing customer and a null group_rdf both give 0, which counts as not found.
                groupNo = db.CUSTOMERS.FirstOrDefault(m => m.SHMO == shmo)?.group_rdf ?? 0;
                if (groupNo == 0) throw FaultMaker.NotFound();
                int lineNo = db.sys_cus.FirstOrDefault(m => m.Shmo == shmo).SysID;

                // Union merges news for everyone with news linked to this customer, group or line,
                // dropping duplicates; dates are compared as strings with today's Shamsi date, and
                // an empty ExpireDate means no expiry.
                var result =
                    db.News.Where(m => m.IsForAll == true)
                        .Union((db.News.Join(db.CustomerNews,
                            n => n.NewsID, cn => cn.NewsID, (n, cn) => new { n, cn }).Where(x => x.n.IsForAll == false && x.cn.Shmo == shmo)
                            .Select(x => x.n)).Union(db.News.Join(db.GroupNews,
                            n => n.NewsID, gn => gn.NewID, (n, gn) => new { n, gn }).Where(x => x.n.IsForAll == false && x.gn.GroupRdfCustomer == groupNo)
                            .Select(x => x.n))
                            .Union((db.News.Join(db.LineNews,
                            n => n.NewsID, ln => ln.NewID, (n, ln) => new { n, ln }).Where(x => x.n.IsForAll == false && x.ln.SysID == lineNo)
                            .Select(x => x.n))))
                            .Where(x =>
                            (x.ShowDate.CompareTo(dateServer) <= 0 &&
                             (string.IsNullOrEmpty(x.ExpireDate) || x.ExpireDate.CompareTo(dateServer) >= 0)))
                            .OrderByDescending(x => x.Date).ThenByDescending(x => x.ShowDate);


                // ToList runs the query first, so NewsDTO mapping happens in memory on at most
                // five rows.
                return
                    result.Skip(skip).Take(take).ToList().Select(n => new NewsDTO().Set(n))
                        .ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
