/*
 * Two service operations. AddOnlineOrder fills a visit with values read from the settings table
 * and fixed zero coordinates, then passes it to AddVisit. CustActsReport checks the token and
 * access, and selects one shmo's cust_act rows within an inclusive date range. It puts a row first
 * that nets all earlier rows into a single balance, and returns the list as compressed JSON.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;

using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult AddOnlineOrder(Visit visit, SecurityToken token)
        {
            sacEntities context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult();
            // If setting row 99 is missing, FirstOrDefault yields null and reading value throws;
            // otherwise the value is turned into a string and parsed as an int.
            int rdf = int.Parse(context.overal_setting.Where(c => c.id == 99).FirstOrDefault().value.ToString());
            // A missing row 125 gives the default long 0, so SysID becomes 0 instead of throwing.
            long sysid = context.overal_setting.Where(c => c.id == 125).Select(x => x.value).FirstOrDefault();

            visit.VisRdf = rdf;
            visit.SysID = (int)sysid;

            // These fields are overwritten whatever the caller sent, so AddVisit always receives
            // zero coordinates and the flag set for this path.
            visit.SaveLat = 0;
            visit.SaveLng = 0;
            visit.SentLat = 0;
            visit.SentLng = 0;
            visit.IsBriraRex = true;

            return AddVisit(visit, token);
        }

        public QuarazoResult CustActsReport(string shMO, string beginDate, string endDate, SecurityToken token)
        {
            CustActsRange v = new LocalServices.CustActsRange();

            // The token is validated before any input is parsed, so a bad token returns its error
            // even when the dates are malformed.
            SecurityTokenValidationResult tokenValidationResult = Util.SecurityTokenValidation(token);

            if (tokenValidationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(tokenValidationResult);

            v.shmo = int.Parse(shMO);
            // Dates must have at least eight characters in yyyyMMdd order: "20230105" becomes
            // "2023/01/05". Stored dates compared with CompareTo in this padded form sort in date
            // order. Shorter input makes Substring throw.
            v.begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
            v.endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);
            sacEntities db = sacEntities.Context();
            if (!Util.HasAccess(db))
                return Util.GetAccessErrorResult();

            // Both range bounds are inclusive.
            List<CustAct> list  = (from c in db.cust_act
                                     select new CustAct
                                     {
                                         rdf_ = c.rdf_,
                                         act_bed = c.act_bed,
                                         act_bes = c.act_bes,
                                         date = c.date,
                                         act_dis = c.act_dis,
                                         shmo = c.shmo
                                     }).Where(c => c.shmo == v.shmo && c.date.CompareTo(v.begd) >= 0 && c.date.CompareTo(v.endd) <= 0).ToList();

            // Only rows strictly before the begin date feed the carried-over balance.
            IOrderedQueryable<cust_act> q = from c in db.cust_act
                                            where (c.shmo == v.shmo && c.date.CompareTo(v.begd) < 0)
                                            orderby c.date
                                            select c;
            CustAct cUnresolved = new CustAct();
            cUnresolved.act_dis = "جمع مانده قبل";
            cUnresolved.date = "1300/01/01";
            // When no earlier rows exist, the else branch sets both sides to zero.
            if (q.Count() > 0)
            {
                cUnresolved.act_bed = q.Sum(c => c.act_bed);
                cUnresolved.act_bes = q.Sum(c => c.act_bes);
                // The net lands on one side only. With bed 500 and bes 200, remain is 300, giving
                // bed 300 and bes 0. With bed 200 and bes 500, it gives bed 0 and bes 300.
                decimal remain = cUnresolved.act_bed - cUnresolved.act_bes;
                if (remain == 0)
                {
                    cUnresolved.act_bed = 0;
                    cUnresolved.act_bes = 0;
                }
                else if (remain > 0)
                {
                    cUnresolved.act_bed = remain;
                    cUnresolved.act_bes = 0;
                }
                else
                {
                    cUnresolved.act_bed = 0;
                    cUnresolved.act_bes = -remain;
                }
            }
            else
            {
                cUnresolved.act_bed = 0;
                cUnresolved.act_bes = 0;
            }

            // Index 0 keeps the balance row ahead of every range row.
            list.Insert(index: 0, item: cUnresolved);
            return list == null ? Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow) :
                    new QuarazoResult()
                    {
                        Type = (int)QuarazoResultType.IList,
                        Status = (int)Errors.Success,
                        Result = GZip.Compress3(new JavaScriptSerializer().Serialize(list))
                    };

        }

        /// <summary>
        /// Holds the parsed shmo and the slash-formatted bounds that both queries read.
        /// </summary>
        class CustActsRange
        {
            public int shmo;
            public string begd, endd;
        }
    }
}
