/*
 * Builds the shop-access list for the calling user: the active, non-blacklisted customers of
 * systems linked to that user, each with its shop-access settings, absolute balance, balance-side
 * label and latest access-controller invoice date. The token is checked and its GUID verified
 * against the database before any query runs, and every exception is rethrown through FaultMaker.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel;

using SelreRen.DataAccess;
using System.Runtime.Serialization.Json;

using System.Data.Entity.Core.Objects;
using System.IO.Compression;
using SelreRen.Helper;
using System.IO.Ports;
using System.Windows.Forms;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public List<CustomerInfoAccessDTO> GetCustomerInfoAccess(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                
                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);
                // Materialized to a list so the Contains below filters customers to the user's
                // systems.
                var userLines = db.sys_use.Where(s => s.UserID == token.UserId).Select(s => s.SysID).ToList();
                var custs = db.sys_cus.Include(sys_cus => sys_cus.CUSTOMER)
                    .Where(sys_cus => userLines.Contains(sys_cus.SysID) && sys_cus.CUSTOMER.active == "1"&& (sys_cus.CUSTOMER.black_list??0)==0);


                // Only active invoices of the access-controller factor type feed the last-date
                // column.
                var accessInvoices = db.sailfact_pish.Where(s => s.active == "1" && s.FactorType == ((int)SEHelper.FactorTypeEnum.BedehkarAccessController));
                // Left join against invoices grouped by shmo, so customers without such invoices
                // still appear.
                var shopAccess =
                    from c in custs
                    join s


                        in


                        (from s in accessInvoices group s by s.shmo into g select g)
                        on c.Shmo equals s.Key into a

                    from s in a.DefaultIfEmpty()

                    select new CustomerInfoAccessDTO()
                    {
                        Moname = c.CUSTOMER.MONAME,
                        Shmo = c.CUSTOMER.SHMO,
                        ExpirationDateShopAccess = c.CUSTOMER.ExpirationDateShopAccess,
                        Man = Math.Abs(c.CUSTOMER.man),
                        ShopAccess = c.CUSTOMER.ShopAccess ?? true,
                        LastDateSailfactPish = s.OrderByDescending(x=>x.done_date).FirstOrDefault().done_date ?? "",
                        BedBes = c.CUSTOMER.man > 0 ? "بد" : (c.CUSTOMER.man < 0 ? "بس" : ""),

                    }
                    ;

                // Distinct collapses identical rows produced when one customer is linked through
                // several of the user's systems.
                return shopAccess.Distinct().ToList();

            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
