/*
 * Exposes two service operations that first pass the caller's token through CheckToken and then
 * CheckGUID against a fresh database context. SetCustomerInfoAccess sets the SMS subscription flag
 * on active customers selected by code, inside a transaction. GetGroupCustomer lists the distinct
 * customer groups reachable from the calling user. Both operations pass any exception to
 * FaultMaker.Exception.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using Newtonsoft.Json;
using Microsoft.CSharp.RuntimeBinder;
using static SelreRen.Helper.Util;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public bool SetCustomerInfoAccess(SetCustomerInfoAccessDTO info, SecurityToken token)
        {
            try
            {

                CheckToken(token);
                sacEntities db = sacEntities.Context();
                CheckGUID(token.GUID, token.UserId, db);
                // A null DTO, null list or empty list returns false before a transaction opens, so
                // nothing is written.
                if (info?.Shmos == null || info.Shmos.Count == 0)
                    return false;

                using (var tran = db.Database.BeginTransaction())
                {
                    try
                    {
                        // Codes with no active customer ("1") are skipped silently, and inactive
                        // customers with listed codes stay unchanged.
                        var customers = db.CUSTOMERS
                            .Where(x => info.Shmos.Contains(x.SHMO) && x.active == "1")
                            .ToList();
                        // A null or false HloSMS sets false; only true sets DisableSubscriptionSms
                        // to true.
                        customers.ForEach(c => c.DisableSubscriptionSms = info.HloSMS == true);
                        db.SaveChanges();
                        tran.Commit();
                        return true;
                    }
                    catch (DbEntityValidationException e)
                    {
                        // Rolls back before rethrowing, so no partial update stays pending.
                        tran.Rollback();
                        throw FaultMaker.Exception(e);
                    }
                }


            }
            catch (Exception e)
            {
                // Also catches the exception thrown from the inner handler and passes it to
                // FaultMaker.Exception.
                throw FaultMaker.Exception(e);
            }
        }

        public List<CustGroup> GetGroupCustomer(SecurityToken token)
        {
            try
            {
                CheckToken(token);
                sacEntities db = sacEntities.Context();
                CheckGUID(token.GUID, token.UserId, db);


                // Keeps customers linked to the user that are active, have black_list null or 0,
                // and whose group has Active null or true.
                return db.sys_cus
                    .Include(x => x.CUSTOMER)
                    .Include(x => x.CUSTOMER.custgroup)
                    .Where(x => x.UserID == token.UserId && x.CUSTOMER.active == "1"&&
                    (x.CUSTOMER.black_list??0)==0 &&
                    (x.CUSTOMER.custgroup.Active??true))
                    .Select(x => new CustGroup
                    {
                        GroupName = x.CUSTOMER.custgroup.group_name,
                        GroupRdf = x.CUSTOMER.custgroup.group_rdf
                    }).Distinct().ToList();
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }



    }
}
