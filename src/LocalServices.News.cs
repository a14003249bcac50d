/*
 * Returns one page of news for a customer, newest first, after checking the token. It merges news
 * marked for everyone with news linked to the customer directly, to the customer's group and to
 * the customer's line.
 */
namespace SelreRen
{
    using DataAccess;
    using Helper;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class LocalServices : ILocalServices, IShopServices
    {
        public List<NewsDTO> GetNews(string shMo, string skip, string take, SecurityToken token)
        {
            try
            {
                //Initial
                Util.CheckToken(token);
                var iShMo = int.Parse(shMo);
                var iSkip = int.Parse(skip);
                var iTake = int.Parse(take);
                var context = sacEntities.Context();

                var groupNo = context.CUSTOMERS
                    .FirstOrDefault(q => q.SHMO == iShMo)
                    ?.group_rdf ?? 0;

                // A missing customer and a group_rdf of zero or null are both reported as not
                // found.
                if (groupNo == 0)
                    throw FaultMaker.NotFound();

                // lineNo is null when no sys_cus row exists for the customer.
                var lineNo = context.sys_cus
                    .FirstOrDefault(q => q.Shmo == iShMo)
                    ?.SysID;

                var allNews = context.News.Where(n => n.IsForAll);

                var cstNews = (from n in context.News
                               join cn in context.CustomerNews on n.NewsID equals cn.NewsID
                               where !n.IsForAll && cn.Shmo == iShMo
                               select n);

                var grpNews = (from n in context.News
                               join gn in context.GroupNews on n.NewsID equals gn.NewID
                               where !n.IsForAll && gn.GroupRdfCustomer == groupNo
                               select n);

                var lineGrp = (from n in context.News
                               join ln in context.LineNews on n.NewsID equals ln.NewID
                               where !n.IsForAll && ln.SysID == lineNo
                               select n);

                // Union drops duplicates, so news linked both directly and by group appears once.
                var result = allNews
                    .Union(cstNews
                        .Union(grpNews)
                        .Union(lineGrp));

                // Ordering precedes Skip and Take so pages follow date order. For example, skip
                // "10" and take "5" give the 11th to 15th newest items.
                return result
                .OrderByDescending(q => q.Date)
                .Skip(iSkip)
                .Take(iTake)
                .ToList()
                .Select(q => new NewsDTO().Set(q))
                .ToList();
            }
            catch (Exception ex)
            {
                // Parse errors and the NotFound fault thrown above are both wrapped here.
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
