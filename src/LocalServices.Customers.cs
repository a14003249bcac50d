/*
 * Returns one page of customers linked to the calling device's system, serialized as JSON inside a
 * QuarazoResult. The token is validated first, then database access is checked, and then the
 * device row matching the token's CPUID supplies the SysID that filters the customer join. Any
 * exception along the way is turned into an error result by the catch block.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using log4net;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows.Forms;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult Customers(string startIndex, string fetchNo, SecurityToken token)
        {
            try
            {
                var validationResult = Util.SecurityTokenValidation(token);
                if (validationResult != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(validationResult);

                // Both paging strings are parsed before any database work, so a non-numeric value
                // throws here and ends in the catch block's error result.
                var fetchNoInt = int.Parse(fetchNo);
                var startIndexInt = int.Parse(startIndex);

                var dbc = sacEntities.Context();
                if (!Util.HasAccess(dbc))
                    return Util.GetAccessErrorResult(null);

                var device = dbc.Devices.FirstOrDefault(x => x.CPUID.Equals(token.CPUID));
                // A device whose SysID is null yields 0, so the join below then filters on SysID
                // 0.
                int sysId = device.SysID.GetValueOrDefault();

                // Keeps active, non-special customers with black_list 0 that sys_cus links to this
                // SysID. Ordering by Shmo before Skip and Take gives paging a defined order:
                // startIndex 20 and fetchNo 10 return the 21st to 30th rows.
                var customers = dbc.CUSTOMERS.Join(dbc.sys_cus,
                    c => c.SHMO,
                    s => s.Shmo,
                    (c, s) => new { c, s }).Where(x => x.c.active.Equals("1") && x.c.special.Equals("0") && x.c.black_list == 0 && x.s.SysID.Equals(sysId))
                    .Select(x => new Customer
                    {
                        Active_ = x.c.active,
                        Moname = x.c.MONAME,
                        Shmo = x.c.SHMO,
                        Address = x.c.addre,
                        Tel1 = x.c.tell1,
                        Tel2 = x.c.tell2,
                        Cell = x.c.cell,
                        BlackList_ = x.c.black_list,
                        Special_ = x.c.special,
                        GroupRdf = x.c.group_rdf,
                        Latitude = x.c.Lat,
                        Longitude = x.c.Lng,
                        Man = x.c.man,
                        Credit = x.c.cred,
                        VisRdf = x.c.vis_rdf,
                        Masir = x.c.shomare_masir
                    })
                .OrderBy(z => z.Shmo).Skip(startIndexInt).Take(fetchNoInt).ToList();
                var result = new QuarazoResult();
                var js = new JavaScriptSerializer();
                result.Result = js.Serialize(customers);
                result.Status = (int)Errors.Success;
                result.Type = (int)QuarazoResultType.List;
                return result;
            }
            catch (Exception ex)
            {
                return Util.BuildQuarazoErrorResult(ex);
            }
        }
    }
}
