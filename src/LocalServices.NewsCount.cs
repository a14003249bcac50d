/*
 * Counts the news items one customer can see: those marked for everyone, plus those sent to the
 * customer directly, to its customer group or to its line. The token is checked before any
 * database access, and every exception is turned into a fault.
 */
using System;
using System.Linq;
using System.Data.Sql;
using System.Linq.Expressions;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using System.ServiceModel.Security;
using System.ServiceModel;
using System.ServiceModel.Web;
using SelreRen.Helper;
using System.Transactions;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {



        public int GetNewsCount(string shMo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                // A null or non-numeric customer number throws here and is turned into a fault
                // below.
                int shmo = int.Parse(shMo);
                var db = sacEntities.Context();
                var GroupNo = (from c in db.CUSTOMERS where c.SHMO == shmo select c.group_rdf).FirstOrDefault();
                // A missing customer and a customer whose group is 0 both give 0 here, so both are
                // reported as not found.
                if (GroupNo == 0) throw FaultMaker.NotFound();
                // With no sys_cus row, LineNo falls back to 0.
                var LineNo = (from c in db.sys_cus where c.Shmo == shmo select c.SysID).FirstOrDefault();


                // Union drops duplicates, so a news item that reaches the customer by more than
                // one route counts once.
                return db.News.Where(n => n.IsForAll == true)
                    .Union(db.News.Join(db.CustomerNews, n => n.NewsID, cn => cn.NewsID, (n, cn) => new { n, cn })
                    .Where(n => n.n.IsForAll == false && n.cn.Shmo == shmo)
                    .Select(n => n.n)
                    .Union(db.News.Join(db.GroupNews, n => n.NewsID, gn => gn.NewID, (n, gn) => new { n, gn })
                    .Where(n => n.n.IsForAll == false && n.gn.GroupRdfCustomer == GroupNo)
                    .Select(n => n.n))
                    .Union(db.News.Join(db.LineNews, n => n.NewsID, ln => ln.NewID, (n, ln) => new { n, ln })
                    .Where(n => n.n.IsForAll == false && n.ln.SysID == LineNo)
                    .Select(n => n.n))).Count();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
