/*
 * Three service calls each validate the security token first, then open a data context and check
 * access, returning a Util-built error result if either fails. SetDeviceLocations finds the device
 * by the token's CPUID and records each submitted location against it. Anbars returns id and name
 * pairs. CustActs returns a customer's report-visible account entries, with older entries folded
 * into one leading summary row. On success each returns a List-typed result whose payload is JSON
 * text from JavaScriptSerializer.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using System.Web.Hosting;
using System.Web;
using System.ServiceModel.Web;
using System.Data;
using System.Transactions;
using System.ServiceModel;
using SelreRen.DataAccess;
using Newtonsoft.Json;
using SelreRen.Helper;
using System.Security.Cryptography;
using System.Web.Routing;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Remoting.Messaging;
using System.Web.Script.Serialization;


namespace SelreRen
{
    // NOTE: You can use the "Rename" command on the "Refactor" menu to change the class name "LocalServices" in both code and config file together.
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult SetDeviceLocations(List<QuarazoLocation> locations, SecurityToken token)
        {
            var vallidationResult = Util.SecurityTokenValidation(token);
            if (vallidationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(vallidationResult);
            }
            var ctx = sacEntities.Context();
            if(!Util.HasAccess(ctx))
            {
                return Util.GetAccessErrorResult();
            }
            // An unknown CPUID stops the call with InvalidCPUID before any location is added.
            Device device = ctx.Devices.Where(d => d.CPUID.Equals(token.CPUID)).FirstOrDefault();
            if (device == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.InvalidCPUID);
            // Each location becomes a new row tied to the device; an empty list adds nothing but
            // still reports success.
            foreach (var l in locations)
            {
                DeviceLocation deviceLocation = new DeviceLocation()
                {
                    DateAndTime = Util.getMiliTime(l.DT),
                    DeviceID = device.DeviceID,
                    Latitude = l.Latitude,
                    Longitude = l.Longitude
                };
                ctx.DeviceLocations.Add(deviceLocation);
            }
            // A single SaveChanges stores every queued location in one call.
            ctx.SaveChanges();
            QuarazoResult result = new QuarazoResult();
            result.Type = (int)QuarazoResultType.List;
            result.Status = (int)Errors.Success;
            var serializer = new JavaScriptSerializer();
            // The payload is just the serialized boolean true, confirming the save.
            result.Result = serializer.Serialize(true);
            return result;

        }

        
        public QuarazoResult Anbars(SecurityToken token)
        {
            var vallidationResult = Util.SecurityTokenValidation(token);
            if (vallidationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(vallidationResult);
            }
            var ctx = sacEntities.Context();
            if (!Util.HasAccess(ctx))
            {
                return Util.GetAccessErrorResult();
            }
            List<Anbar> anbars = ctx.anbars.Select(a => new Anbar { RdfAnbar = a.rdf_anbar, Name = a.name }).ToList();
            if (anbars == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.NoAnbarsDefined);
            QuarazoResult result = new QuarazoResult();
            result.Type = (int)QuarazoResultType.List;
            result.Status = (int)Errors.Success;
            var serializer = new JavaScriptSerializer();
            result.Result = serializer.Serialize(anbars);
            return result;
        }

        public QuarazoResult CustActs(string minRdf, string shMO, SecurityToken token)
        {
            var vallidationResult = Util.SecurityTokenValidation(token);
            if (vallidationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(vallidationResult);
            }
            // Both arguments arrive as strings; non-numeric text makes int.Parse throw, and this
            // happens before the access check.
            int shmo = int.Parse(shMO);
            int minrdf = int.Parse(minRdf);
            // A zero limit is replaced by a very large count, so in practice all matching entries
            // are returned and no summary row is built.
            if (minrdf == 0)
                minrdf = 1000000; //big value to get not taken cust_acts
            var ctx = sacEntities.Context();
            if (!Util.HasAccess(ctx))
            {
                return Util.GetAccessErrorResult();
            }
            // Entries are filtered by customer number and ShowInReport, the newest minrdf are
            // taken by date, then reordered oldest first; with minRdf 3 and entries dated d1 to
            // d5, the result is d3, d4, d5.
            List<CustAct> custactsCol = ctx.cust_act.Select(ca => new CustAct
            {
                rdf_ = ca.rdf_,
                act_bed = ca.act_bed,
                act_bes = ca.act_bes,
                date = ca.date,
                act_dis = ca.act_dis,
                act_id = ca.act_id,
                ghno = ca.ghno,
                ShowInReport = ca.ShowInReport,
                shmo = ca.shmo
            }).Where(ca => ca.shmo == shmo && ca.ShowInReport ==true).OrderByDescending(ca => ca.date).Take(minrdf)
            .OrderBy(ca => ca.date).ToList();

            if (custactsCol == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);
            // The keys of the returned rows identify which matching entries were left out.
            var takenActs = custactsCol.Select(ca => ca.rdf_).ToList();
            var actsNotShowed = ctx.cust_act.Where(ca => ca.shmo == shmo && ca.ShowInReport == true && !takenActs.Contains(ca.rdf_));
            CustAct resultAct = new CustAct()
            {
                act_dis="+",
                date = "+",
                shmo = shmo
            };
            // A summary row is added only when some matching entries were not returned.
            if (actsNotShowed.Count() > 0)
            {
                // The summary borrows the key of whichever left-out entry the query yields first,
                // since no ordering is applied here.
                resultAct.rdf_ = actsNotShowed.FirstOrDefault().rdf_;
                resultAct.act_bed = actsNotShowed.Sum(a => a.act_bed);
                resultAct.act_bes = actsNotShowed.Sum(a => a.act_bes);
                // Debit and credit totals are netted so at most one side is nonzero: totals 500
                // and 200 give debit 300, credit 0; totals 100 and 250 give debit 0, credit 150.
                var balance = resultAct.act_bed - resultAct.act_bes;
                if (balance == 0)
                {
                    resultAct.act_bed = 0;
                    resultAct.act_bes = 0;
                }
                else if (balance > 0)
                {
                    resultAct.act_bed = balance;
                    resultAct.act_bes = 0;
                }
                else
                {
                    resultAct.act_bed = 0;
                    resultAct.act_bes = -balance;
                }
                // Placing the summary at index 0 puts the carried balance ahead of the oldest
                // shown entry, marked by "+" in its description and date.
                custactsCol.Insert(0,resultAct);  
            }     


            QuarazoResult result = new QuarazoResult();
            result.Type = (int)QuarazoResultType.List;
            result.Status = (int)Errors.Success;
            var serializer = new JavaScriptSerializer();
            result.Result = serializer.Serialize(custactsCol);
            return result;
        }

    }
}
