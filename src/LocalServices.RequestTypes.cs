/*
 * Serves price history and request types from the sacEntities context for the local and shop
 * service contracts. Each method first checks the caller's token with Util.CheckToken, and any
 * exception is rethrown through FaultMaker.Exception. GetForoshPriceHistory joins history rows
 * with active inventory and keeps one latest entry per shb. GetRequestTypes lists the active
 * request types. InsertRequestType adds a new active type, but only after it also checks the
 * token's GUID and user against the database.
 */
using SelreRen.Model;
using SelreRen.DataAccess;
using SelreRen.Helper;
using RestSharp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Validation;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Data.Entity.Infrastructure;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        #region ForoshPriceHistory
        public List<ForoshPriceHistoryDTO> GetForoshPriceHistory(string shMo, SecurityToken token)
        {
            try
            {
                // shMo must parse as an int, so a non-numeric value throws before the token check
                // and leaves through the catch as a fault.
                int shmo = Int32.Parse(shMo);
                Util.CheckToken(token);

                var db = sacEntities.Context();
                long priceSetting = db.overal_setting.Where(x => x.id == 337).First().value;
                long forosh_price_number;
                if (priceSetting == 0)
                {
                    forosh_price_number = db.CUSTOMERS.Include(x => x.custgroup).Where(x => x.SHMO == shmo).First().custgroup.price ?? 1;
                }
                else
                {
                    forosh_price_number = priceSetting;
                }
                // Pairs each history row with its active, non-blacklisted inventory row by shka,
                // then joins history again on shka, so a shka with 3 history rows yields 3 × 3 = 9
                // pairs.
                var historyPairs = db.ForoshPriceHistories.AsNoTracking().Join
                        (db.inventories.Where(x => x.active == "1" && x.black_list != 1), o => o.shka, i => i.shka,
                        (o, i) => new
                        { f = o, i = i })
                        .Join(db.ForoshPriceHistories.AsNoTracking(), o => o.f.shka, i => i.shka,
                        (o, i) => new
                        { f3 = o, f2 = i });

                // Grouping by the first row's RowID folds those 9 pairs back into 3 groups, one
                // per original history row, and only the first side of each pair is read
                // afterwards.
                var byRow = from q in historyPairs
                         group q by q.f3.f.RowID;
                // For each grouped row its own history entry is paired with its inventory
                // row, duplicates are dropped, entries with bokte above zero are skipped, and the
                // newest by creator_time then editor_time is kept per good (shb).
                return (from q in byRow.ToList().Select(x => new 
                        {
                            fph = x.FirstOrDefault().f3.f,
                            inv = x.FirstOrDefault().f3.i
                        }).Select(x => new ForoshPriceHistoryDTO (x.fph, x.inv)).Distinct()
                                                 orderby q.creator_time descending,q.editor_time descending
                                                 where q.bokte <= 0
                                                 group q by q.shb into shbgroup
                                                 select shbgroup.FirstOrDefault()).ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        #endregion

        #region RequestType
        public List<RequestTypeDTO> GetRequestTypes(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var db = sacEntities.Context();

                return db.RequestTypes.AsNoTracking()
                            .Where(x => x.Active)
                            .Select(x => new RequestTypeDTO()
                            {
                                ID = x.ID,
                                Name = x.Name
                            })
                            .ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        /// <summary>
        /// درج نوع درخواست
        /// </summary>
        /// <param name="RequestType"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public RequestTypeDTO InsertRequestType(string RequestType, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities db = sacEntities.Context();

                // Unlike the read methods, inserting also validates the token's GUID and user id
                // against the database before any row is added.
                Util.CheckGUID(token.GUID, token.UserId, db);

                // The name is stored as given with Active set, so the new type shows up right away
                // in GetRequestTypes, and no check for an existing name is made here.
                RequestType requestType = new RequestType()
                {
                    Name = RequestType,
                    Active = true
                };

                db.RequestTypes.Add(requestType);

                // The ID returned below is read after SaveChanges, so it holds whatever value the
                // save left on the entity.
                db.SaveChanges();


                return new RequestTypeDTO()
                {
                    ID = requestType.ID,
                    Name = requestType.Name
                };
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        #endregion
    }
}
