/*
 * Answers two service calls, and each first validates the security token, returning an error
 * result when it is not valid. FilteredCustomers parses the paging values, checks database access,
 * then queries customers that are active, not special and not blacklisted, and whose vis_rdf
 * appears in a dash-separated owner list. It orders them by Shmo, takes one page and returns it as
 * JSON in a QuarazoResult. CheckSetInfo serializes the received SetInfo back as its result. Any
 * exception is caught and returned as an error result instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        private static object SubSailFactPishSaveLock = new object();

        public QuarazoResult FilteredCustomers(SetInfo setInfo, string startIndex, string fetchNo, SecurityToken token)
        {
            try
            {
                var tokenValidationResult = Util.SecurityTokenValidation(token);
                if (tokenValidationResult != SecurityTokenValidationResult.Vallid)
                {
                    return Util.BuildQuarazoErrorResult(tokenValidationResult);
                }
                // A non-numeric fetchNo or startIndex makes int.Parse throw, which the catch turns
                // into an error result.
                var fNo = int.Parse(fetchNo);
                var sIndex = int.Parse(startIndex);
                var sac = sacEntities.Context();
                if (!Util.HasAccess(sac))
                {
                    return Util.GetAccessErrorResult(null);
                }


                // For example, "3-7" yields the list [3, 7]; an empty segment, as in "3--7", fails
                // to parse and the call returns an error.
                var vis = setInfo._ownerNum.Split('-');
                var visList = new List<int>();
                foreach (var ownerNum in vis)
                {
                    visList.Add(int.Parse(ownerNum));
                }
                // This query is only composed here and runs against the database when ToList is
                // called below.
                var nCust = from c in sac.CUSTOMERS
                            where c.active.Equals("1") && c.special.Equals("0") && c.black_list == 0 &&  visList.Contains(c.vis_rdf)
                            select new Customer
                            {
                                Active_ = c.active,
                                Moname = c.MONAME,
                                Shmo = c.SHMO,
                                Address = c.addre,
                                Tel1 = c.tell1,
                                Tel2 = c.tell2,
                                Cell = c.cell,
                                BlackList_ = c.black_list,
                                Special_ = c.special,
                                GroupRdf = c.group_rdf,
                                Latitude = c.Lat,
                                Longitude = c.Lng,
                                Man = c.man,
                                Credit = c.cred,
                                VisRdf = c.vis_rdf,
                                Masir = c.shomare_masir
                            };
                // Ordering before Skip/Take keeps pages consistent between calls; startIndex 20
                // with fetchNo 10 returns positions 20 to 29 in Shmo order.
                var customers = nCust.OrderBy(c => c.Shmo).Skip(sIndex).Take(fNo).ToList();

                var quarazoResult = new QuarazoResult();
                var jss = new JavaScriptSerializer();
                quarazoResult.Result = jss.Serialize(customers);

                quarazoResult.Status = (int)Errors.Success;
                quarazoResult.Type = (int)QuarazoResultType.List;
                return quarazoResult;
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }
        }

        public QuarazoResult CheckSetInfo(SetInfo setInfo, SecurityToken token)
        {
            try
            {
                var tokenValidationResult = Util.SecurityTokenValidation(token);
                if (tokenValidationResult != SecurityTokenValidationResult.Vallid)
                {
                    return Util.BuildQuarazoErrorResult(tokenValidationResult);
                }

                var quarazoResult = new QuarazoResult();
                var jss = new JavaScriptSerializer();
                // The input is returned as JSON after the token check, with no database lookup.
                quarazoResult.Result = jss.Serialize(setInfo);

                quarazoResult.Status = (int)Errors.Success;
                quarazoResult.Type = 2;
                return quarazoResult;
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }
        }
    }
}
