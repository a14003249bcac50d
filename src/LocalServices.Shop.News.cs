/*
 * Returns one page of news items visible to a customer. Visible items are those marked for
 * everyone, plus those linked to the customer, its customer group or its sys_cus SysID. The token
 * is checked first. The combined set is ordered newest first and paged in the query, and the title
 * filter runs only afterwards, in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    public partial class LocalServices : IShopServices
    {

        #region News

        public List<NewsDTO> SearchNews(string shMo, string skip, string take, SearchNews searchNews, SecurityToken token)
        {


            try
            {
                Util.CheckToken(token);
                // Non-numeric input throws here, and the catch below wraps it.
                int shmo = int.Parse(shMo);
                int skipCount = int.Parse(skip);
                int takeCount = int.Parse(take);

                var context = sacEntities.Context();
                // A missing customer and a group of 0 are both reported as not found.
                int groupNo = context.CUSTOMERS.FirstOrDefault(C => C.SHMO == shmo)?.group_rdf ?? 0;
                if (groupNo == 0)
                    throw FaultMaker.NotFound();
                int? lineNo = context.sys_cus.FirstOrDefault(S => S.Shmo == shmo)?.SysID;

                var listInAll = context.News.Where(n => n.IsForAll == true);
                var listInCust = context.News.Join(context.CustomerNews, n => n.NewsID, cn => cn.NewsID, (n, cn) => new { n, cn }).Where(t => t.n.IsForAll == false && t.cn.Shmo == shmo).Select(i => i.n);
                var listInCustGro = context.News.Join(context.GroupNews, n => n.NewsID, gn => gn.NewID, (n, gn) => new { n, gn }).Where(t => t.n.IsForAll == false && t.gn.GroupRdfCustomer == groupNo).Select(i => i.n);
                // Union removes duplicates, so an item linked both directly and by group appears
                // once.
                var newsInCust = listInCust.Union(listInCustGro);
                var listInLine = context.News.Join(context.LineNews, n => n.NewsID, ln => ln.NewID, (n, ln) => new { n, ln }).Where(t => t.n.IsForAll == false && t.ln.SysID == lineNo).Select(i => i.n);
                var listAll = listInAll.Union(newsInCust.Union(listInLine));

                // Because paging precedes the title filter, skip 0 and take 10 with three matching
                // titles returns three items. A null SearchString matches every title.
                return listAll.OrderByDescending(n => n.Date).Skip(skipCount).Take(takeCount).ToList().Select(n => new NewsDTO().Set(n)).Where(n => n.Title.Contains(searchNews.SearchString == null ? "" : searchNews.SearchString)).ToList();
            }
            catch (Exception exc)
            {
                throw FaultMaker.Exception(exc);
            }
        }
        #endregion
    }
}
