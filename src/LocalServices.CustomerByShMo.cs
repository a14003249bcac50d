/*
 * Two service operations return a QuarazoResult whose Result field holds JSON text. Each one first
 * validates the caller's security token and then checks access on a new data context. If either
 * check fails, it returns an error result before any query runs. CustomerByShMo looks up one
 * customer by number. FilteredCustGroups returns the customer groups used by customers assigned to
 * the given vis_rdf values. Both set Status to Success and Type to List.
 */
#region using
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;

#endregion
#region using
using System.Data.Entity.Core.EntityClient;
using Newtonsoft.Json;
using RestSharp;
#endregion

namespace SelreRen {
    public partial class LocalServices : ILocalServices, IShopServices {
        public QuarazoResult CustomerByShMo(string shMo, SecurityToken token) {
            // long.Parse runs before the token check, so empty, non-numeric or out-of-range text
            // throws here instead of producing an error result.
            long intShMo = long.Parse(shMo);

            SecurityTokenValidationResult stValidationResult =
                Util.SecurityTokenValidation(token);
            if (stValidationResult != SecurityTokenValidationResult.Vallid) {
                return Util.BuildQuarazoErrorResult(stValidationResult);
            }

            sacEntities _DataContext = sacEntities.Context();

            if (!Util.HasAccess(_DataContext)) {
                return Util.GetAccessErrorResult(null);
            }
            // FirstOrDefault yields null when no customer has this SHMO. JavaScriptSerializer then
            // serializes it as the text "null", and the status is still Success.
            var customer = _DataContext.CUSTOMERS.Where(r => r.SHMO == intShMo)
                                .Select(r => new Customer() {
                                    Active_ = r.active,
                                    Moname = r.MONAME,
                                    Shmo = r.SHMO,
                                    Address = r.addre,
                                    Tel1 = r.tell1,
                                    Tel2 = r.tell2,
                                    Cell = r.cell,
                                    BlackList_ = r.black_list,
                                    Special_ = r.special,
                                    GroupRdf = r.group_rdf,
                                    Latitude = r.Lat,
                                    Longitude = r.Lng,
                                    Man = r.man,
                                    Credit = r.cred,
                                    VisRdf = r.vis_rdf,
                                    Masir = r.shomare_masir,
                                })
                                .FirstOrDefault();
            QuarazoResult result = new QuarazoResult();
            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            result.Result = javaScriptSerializer.Serialize(customer
                                                           );
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.List;
            return result;
        }

        public QuarazoResult FilteredCustGroups(SetInfo setInfo, SecurityToken token) {
            SecurityTokenValidationResult stValidationResult =
                Util.SecurityTokenValidation(token);
            if (stValidationResult != SecurityTokenValidationResult.Vallid) {
                return Util.BuildQuarazoErrorResult(stValidationResult);
            }

            sacEntities _DataContext = sacEntities.Context();
            if (!Util.HasAccess(_DataContext)) {
                return Util.GetAccessErrorResult(null);
            }
            int sysid = _DataContext.Devices.Where(d => d.CPUID.Equals(token.CPUID)).FirstOrDefault().SysID.GetValueOrDefault();
            // _ownerNum is a dash-separated list of integers, so "3-7" gives visList [3, 7]. An
            // empty segment, as in "3--7", makes int.Parse throw.
            string[] vis = setInfo._ownerNum.Split('-');
            var visList = new List<int>();
            foreach (var v in vis) {
                visList.Add(int.Parse(v));
            }
            // Entity Framework turns Contains on the in-memory list into an SQL IN test. Distinct
            // keeps each group_rdf once, so customers in groups 5, 2 and 5 give [5, 2].
            var groups = _DataContext.CUSTOMERS.Where(c => visList.Contains(c.vis_rdf))
                                        .Select(c => new { GroupRdf = c.group_rdf })
                                        .Select(c => c.GroupRdf).Distinct().ToList();
            // Only custgroups rows whose group_rdf was found above are kept, and price is mapped
            // to PriceNo. Ordering by GroupRdf turns the groups [5, 2] into the output order 2, 5.
            var filteredCustGroups = _DataContext.custgroups.Where(r => groups.Contains(r.group_rdf)).Select(r =>
            new CustGroup() { GroupName = r.group_name, GroupRdf = r.group_rdf, PriceNo = r.price }).OrderBy(g => g.GroupRdf).ToList();

            QuarazoResult result = new QuarazoResult();
            JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();
            result.Result = javaScriptSerializer.Serialize(filteredCustGroups);
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.List;
            return result;
        }
    }
}
