/*
 * Builds one customer's account statement for a date range, preceded by an opening-balance row.
 * After the token check, the customer number is parsed and both 8-character dates are reformatted
 * with slashes. Rows in the range are loaded from cust_act, and every earlier row is summed into a
 * single net bed/bes row placed first. Any exception is rethrown through FaultMaker.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public System.Collections.Generic.List<CustomerAct> CustActsReportV2(string shMO, string beginDate, string endDate, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var shmo = int.Parse(shMO);
                // For example, "14010515" becomes "1401/05/15". Input shorter than 8 characters
                // throws, and the catch below turns that into a fault.
                var begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
                var endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);

               
                var cont = sacEntities.Context();
                var stmt = from cutAct in cont.cust_act
                           where cutAct.shmo == shmo
                           select new CustomerAct
                           {
                               Id = cutAct.rdf_,
                               Bed = cutAct.act_bed,
                               Bes = cutAct.act_bes,
                               Date = cutAct.date,
                               Descriotion = cutAct.act_dis,
                               Type = cutAct.act_id,
                               Shmo = cutAct.shmo,
                               ReferenceNo =cutAct.ghno
                           };

                var filteredItems = from items in stmt
                    where items.Shmo == shmo
                          &&
                          (items.Date.CompareTo(begd) >= 0
                          &&
                          items.Date.CompareTo(endd) <= 0
                          )
                    select items;

                // Only rows strictly before the begin date feed the opening balance, so no row is
                // counted twice.
                var totalItems = from items in cont.cust_act
                    where items.shmo == shmo &&
                    items.date.CompareTo(begd) < 0
                    select items;


                var customerActs = filteredItems.ToList();
                var remains = (from items in totalItems
                               orderby items.date
                               select items);

                CustomerAct remairAct = new CustomerAct();
                // The opening row gets this fixed description and a fixed Date value, and its Id
                // and Type are left at their defaults.
                remairAct.Descriotion = "مانده قبل";
                remairAct.Date = "13200108";


                // Count() and each Sum() are issued as separate queries against the context.
                if (remains.Count() > 0)
                {
                    remairAct.Bed = remains.Sum(r => r.act_bed);
                    remairAct.Bes = remains.Sum(r => r.act_bes);

                    // Only the net amount is kept, on one side. For example, bed 500 and bes 800
                    // give -300, so Bed is 0 and Bes is 300.
                    var remain = remairAct.Bed - remairAct.Bes;
                    if (remain == 0)
                    {
                        remairAct.Bed = 0;
                        remairAct.Bes = 0;
                    }
                    else if (remain > 0)
                    {
                        remairAct.Bed = remain;
                        remairAct.Bes = 0;

                    }
                    else
                    {
                        remairAct.Bed = 0;
                        remairAct.Bes = remain * -1;

                    }
                }
                else
                {
                    remairAct.Bed = 0;
                    remairAct.Bes = 0;
                }

                // The opening row is inserted even when the range has no rows, so the returned
                // list always holds at least one item.
                customerActs.Insert(0, remairAct);
                return customerActs;

            }
            catch (Exception ex)
            {
                throw Helper.FaultMaker.Exception(ex);
            }
        }
    }
}
