/*
 * Two token-checked calls return kagroup lists as JSON in a QuarazoResult. Each validates the
 * token, then access on a new context, and returns an error result on either failure.
 * FilteredKaGroups maps dash-separated sysid numbers to shka keys, then through inventories to
 * group_rdf values, and returns the matching kagroups with an Active flag. KaGroups returns every
 * kagroup without setting Active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System.ServiceModel;
using RestSharp;
using System.Data.Entity;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult FilteredKaGroups(SetInfo setInfo, SecurityToken token)
        {
            var vr = Util.SecurityTokenValidation(token);
            if (vr != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(vr);

            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult();

            // "3-5" yields [3, 5]; an empty or non-numeric segment, as in "3--5", makes int.Parse
            // throw FormatException.
            string[] values = setInfo._QuarazoNum.Split('-');
            var lineList = new List<int>();
            foreach (string val in values)
            {
                lineList.Add(int.Parse(val));
            }

            // This query yields the distinct shka values of the selected sys_kal rows; it stays
            // unexecuted and is composed into the join below.
            var q = from kal in context.sys_kal
                    where lineList.Contains(kal.sysid)
                    group kal by kal.shka into g
                    select new { shka = g.Key };
            // ToList runs the join and keeps one entry per group_rdf, so the list can feed the
            // Contains filter of the next query.
            var groupRdfs = (from k in context.inventories
                         join s in q on k.shka equals s.shka
                         group k by k.group_rdf into g
                         select new { group_rdf = g.Key })
                        .Select(x => x.group_rdf)
                        .ToList();

            var kagroups = from kg in context.kagroups
                           where groupRdfs.Contains(kg.group_rdf)
                           select
                               (new kagroup
                               {
                                   GroupName = kg.group_name,
                                   GroupRdf = kg.group_rdf
                                   ,Active = kg.Active ? 1 : 0
                               });
            // Sorting happens in the query before materializing, so both calls return kagroups
            // ordered by GroupRdf.
            var res = kagroups.OrderBy(x => x.GroupRdf).ToList();
            var result = new QuarazoResult();
            var jsSerializer = new JavaScriptSerializer();
            result.Result = jsSerializer.Serialize(res);
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.List;
            return result;
        }
        
        public QuarazoResult KaGroups(SecurityToken token)
        {
            var vr = Util.SecurityTokenValidation(token);
            if (vr != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(vr);

            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult();
            
            // Active is not assigned here, so each item keeps kagroup's default Active value.
            var q = from kg in context.kagroups
                    select
                        (new kagroup
                        {
                            GroupName = kg.group_name,
                            GroupRdf = kg.group_rdf
                        });

            var res = q.OrderBy(x => x.GroupRdf).ToList();
            var result = new QuarazoResult();
            var jsSerializer = new JavaScriptSerializer();
            result.Result = jsSerializer.Serialize(res);
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.List;
            return result;
        }
    }
}
