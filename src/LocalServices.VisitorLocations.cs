/*
 * Exposes visitor location lookups and the recording of a prepayment record as service operations
 * that each return a QuarazoResult with a JSON payload. Every operation first validates the
 * security token and returns an error result if it is not valid. The location operations resolve a
 * visitor's tracking device, switching to the linked car's device for visitors of kind 4, and then
 * read location rows for that device id. The prepayment operation copies a DTO and its cheque, POS
 * and multi-invoice lines into entities and saves them inside one database transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using SelreRen.DataAccess;


using SelreRen.Helper;

using System.Security;
using System.Security.Cryptography;
using System.Web.Security;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Data;
using RestSharp;
using Newtonsoft.Json.Linq;
using Microsoft.CSharp.RuntimeBinder;
namespace SelreRen
{
    // NOTE: You can use the "Rename" command on the "Refactor" menu to change the class name "LocalServices" in both code and config file together.
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Returns the stored points for one visitor's device whose PersianTime equals the filter's
        /// DT. If no visitor matches the Rdf, the query is skipped and the empty list still goes
        /// through GetVisitorPoints.
        /// </summary>
        public QuarazoResult GetVisitorOfflineLocations(VisitorFilter visitorFilter, SecurityToken token)
        {
            SecurityTokenValidationResult securityTokenValidationResult = Util.SecurityTokenValidation(token);
            if (securityTokenValidationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(securityTokenValidationResult);
            }

            sacEntities db = sacEntities.Context();

            // Takes the first visitor whose vis_rdf equals the filter's Rdf. Null here means no
            // rows are queried.
            visitor visitor = db.visitors.FirstOrDefault(v => v.vis_rdf == visitorFilter.Rdf);
            if (visitor != null && visitor.kind == 4)
            {
                //Find life tracker for get data from device
                int? carDeviceId = db.cars.FirstOrDefault(c => c.rdf_vis == visitor.vis_rdf)?.DeviceID;
                // Uses the first car's DeviceID when that car has one. Otherwise the visitor keeps
                // its own device, so a kind 4 visitor with no car, or a car without a device,
                // still reads its own device.
                visitor.rdf_device = carDeviceId ?? visitor.rdf_device;
            }

            List<VisitorLocation> points = new List<VisitorLocation>();


            if (visitor != null)
            {
                // A visitor without a device ends up querying device id 0.
                int deviceId = visitor.rdf_device ?? default;
                int visRdf = visitor.vis_rdf;

                // Matching is exact on both DeviceID and PersianTime, so DT must be in the same
                // form as the stored PersianTime values.
                points = db.GetVisitorLocations
                    .Where(l => l.DeviceID == deviceId && (l.PersianTime == visitorFilter.DT))
                    .Select(loc => new VisitorLocation
                    {
                        DT = loc.DateAndTime,
                        VisRdf = visRdf,
                        Longitude = loc.Longitude,
                        Latitude = loc.Latitude
                    }).ToList();


            }
            // Only a null result from GetVisitorPoints is reported as TableIsEmpty. An empty list
            // is serialized as a successful empty JSON array.
            points = GetVisitorPoints(points);

            if (points == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            QuarazoResult result = new QuarazoResult();
            result.Type = (int)QuarazoResultType.List;
            result.Status = (int)Errors.Success; // 1

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // Raises the serializer's output limit so that long point lists do not exceed the
            // default maximum length, which makes Serialize throw.
            serializer.MaxJsonLength = 999999999;
            result.Result = serializer.Serialize(points);
            return result;
        }

        /// <summary>
        /// Returns at most one location per filter: the newest DeviceLocations row for each
        /// visitor's device. The list of filters must not be null.
        /// </summary>
        public QuarazoResult GetVisitorsOnlineLocation(List<VisitorFilter> visitorsFilter, SecurityToken token)
        {
            SecurityTokenValidationResult securityTokenValidationResult = Util.SecurityTokenValidation(token);
            if (securityTokenValidationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(securityTokenValidationResult);
            }

            sacEntities db = sacEntities.Context();

            List<VisitorLocation> locations = new List<VisitorLocation>();

            foreach (var visitorFilter in visitorsFilter)
            {
                // Each filter makes its own visitor, car and location queries, so a list of n
                // filters makes up to 3n database round trips.
                visitor visitor = db.visitors.FirstOrDefault(v => v.vis_rdf == visitorFilter.Rdf);
                if (visitor != null && visitor.kind == 4)
                {
                    //Find life tracker for get data from device
                    int? carDeviceId = db.cars.FirstOrDefault(car => car.rdf_vis == visitor.vis_rdf)?.DeviceID;
                    // Same device choice as the offline lookup: the car's DeviceID wins, and the
                    // visitor's own rdf_device is the fallback.
                    visitor.rdf_device = carDeviceId ?? visitor.rdf_device;
                }

                if (visitor != null)
                {
                    int deviceId = visitor.rdf_device ?? default;
                    int visRdf = visitor.vis_rdf;

                    // Ordering by DateAndTime descending and taking the first row gives the latest
                    // fix. For example, rows at 10:00 and 10:05 yield the 10:05 point.
                    VisitorLocation location = db.DeviceLocations
                        .Where(d => d.DeviceID == deviceId)
                        .OrderByDescending(d => d.DateAndTime)
                        .Select(loc => new VisitorLocation
                        {
                            DT = loc.DateAndTime,
                            VisRdf = visRdf,
                            Longitude = loc.Longitude,
                            Latitude = loc.Latitude
                        }).FirstOrDefault();
                    // Filters with no visitor or no location rows are dropped silently. Three
                    // filters with one unknown visitor produce a two-element list, and output
                    // order follows input order.
                    if(location!=null)
                        locations.Add(location);
                    
                }
            }

            if (locations == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            QuarazoResult result = new QuarazoResult();
            result.Type = (int)QuarazoResultType.List;
            result.Status = (int)Errors.Success; // 1

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            serializer.MaxJsonLength = 999999999;
            result.Result = serializer.Serialize(locations);
            return result;
        }

        /// <summary>
        /// Saves a prepayment with its cheques, POS payments and multi-invoice lines, then returns
        /// the DTO with its new GhnoPishDaryaft filled in.
        /// </summary>
        public QuarazoResult AddPishDaryaft(PishDaryaftDTO pishDaryaftDTO, SecurityToken token)
        {
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);

            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }

            sacEntities db = sacEntities.Context();


            // The access check runs only after the token is valid and before any transaction is
            // opened, so a denied caller writes nothing.
            if (!Util.HasAccess(db))
            {
                return Util.GetAccessErrorResult(null);

            }

            // If anything below throws before Commit, disposing the transaction rolls back any
            // insert that has already run.
            using (var dbContextTransaction = db.Database.BeginTransaction())
            {
                try
                {
                    var pd = new PishDaryaft();
                    pd.Naghd = pishDaryaftDTO.Naghd;
                    pd.ExtraPrice = pishDaryaftDTO.Extra;
                    pd.Date = pishDaryaftDTO.Date;
                    pd.DateRecive = pishDaryaftDTO.DateRecive;
                    pd.ClockTime = pishDaryaftDTO.ClockTime;
                    pd.Comment = pishDaryaftDTO.Comment;
                    pd.Shmo = pishDaryaftDTO.Shmo;
                    pd.VisitorID = pishDaryaftDTO.VisitorID;
                    pd.SysID = pishDaryaftDTO.SysID;

                    // RejectedComment is set explicitly here and not left at its default.
                    pd.RejectedComment = "";


                    // Each child list may be null or empty. Children are attached through the
                    // parent's navigation collections, so one SaveChanges inserts the parent and
                    // all children together.
                    if (pishDaryaftDTO.checksList != null)
                        foreach (var cheques in pishDaryaftDTO.checksList)
                        {
                            var _cheques = new PishDaryaftGetCheck();
                            _cheques.Price = cheques.Price;
                            _cheques.Shobe = cheques.Shobe;
                            _cheques.ShomareHesab = cheques.ShomareHesab;
                            _cheques.Serial = cheques.Serial;
                            _cheques.sardate = cheques.sardate;
                            _cheques.BankName = cheques.BankName;
                            pd.PishDaryaftGetChecks.Add(_cheques);
                        }


                    if (pishDaryaftDTO.posList != null)
                        foreach (var pos in pishDaryaftDTO.posList)
                        {
                            var _pos = new PishDaryaftPos();
                            _pos.price = pos.price;
                            _pos.PosBankRdf = pos.PosBankRdf;
                            _pos.ShomarePeygiri = pos.ShomarePeygiri;
                            pd.PishDaryaftPos.Add(_pos);

                        }

                    if (pishDaryaftDTO.multiFactorList != null)
                        foreach (var multyFactor in pishDaryaftDTO.multiFactorList)
                        {
                            var _multyFactor = new PishDaryaftMultiFactor();
                            _multyFactor.Price = multyFactor.Price;
                            _multyFactor.Shfacfo = multyFactor.Shfacfo;
                            pd.PishDaryaftMultiFactors.Add(_multyFactor);

                        }


                    db.PishDaryafts.Add(pd);
                    // SaveChanges fills in database-generated keys, which is why GhnoPishDaryaft
                    // can be read from pd after this call.
                    db.SaveChanges();

                    dbContextTransaction.Commit();

                    // The new key is copied onto the incoming DTO, so the caller gets back its own
                    // data plus the identifier.
                    pishDaryaftDTO.GhnoPishDaryaft = pd.GhnoPishDaryaft;

                    QuarazoResult result = new QuarazoResult();
                    result.Type = (int)QuarazoResultType.TrueOrFalse; //1
                    result.Status = (int)Errors.Success; // 1
                    var serializer = new JavaScriptSerializer();
                    result.Result = serializer.Serialize(pishDaryaftDTO);
                    return result;

                }
                catch (System.Data.Entity.Validation.DbEntityValidationException e)
                {
                    // Entity validation failures are caught separately and passed to the
                    // DbEntityValidationException overload of the error builder.
                    return Util.BuildQuarazoErrorResult(e);
                }
                catch (Exception e)
                {
                    return Util.BuildQuarazoErrorResult(e);
                }
            }
        }
    }
}
