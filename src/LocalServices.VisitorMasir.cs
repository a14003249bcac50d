/*
 * Serves a visitor's mobile device through service methods that each validate the security token
 * and then check access on the sacEntities context, returning the error result of whichever check
 * fails first. The read methods find the caller's device by the CPUID carried in the token and map
 * entity rows into transfer objects (VisMessage, Masir), which Util.BuildQuarazoResult wraps. The
 * inventory query and the customer insert build a QuarazoResult themselves, with a JSON string as
 * the payload.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Transactions;

namespace SelreRen
{
    /// <summary>
    /// ارتباطات خدمات دفتر مرکزی با خدمات دفتر فعال شده و مرکزی
    /// </summary>
    public partial class LocalServices : ILocalServices, IShopServices
    {



        /// <summary>
        /// ویزیتور - پیام های دفتر مرکزی
        /// </summary>
        /// <param name="startIndex">المان شروع</param>
        /// <param name="fetchNo">تعداد مورد نظر</param>
        /// <param name="token">شناسه امنیتی</param>
        public QuarazoResult VisitorMessages(string startIndex, string fetchNo, SecurityToken token)
        {
            #region Validation
            // The token is validated before sacEntities.Context() is called, so an invalid token
            // returns without touching the database.
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }

            sacEntities dataContext = sacEntities.Context();
            // Access is checked against the context just obtained, and a failure returns the
            // shared access error result instead of throwing.
            if (!Util.HasAccess(dataContext))
            {
                return Util.GetAccessErrorResult();
            }
            #endregion

            try
            {
                // The device is matched on the token's CPUID. If no row matches, FirstOrDefault
                // yields null and reading DeviceID throws, which the catch below turns into an
                // error result.
                var deviceId = dataContext.Devices.Where(q => q.CPUID.Equals(token.CPUID)).FirstOrDefault().DeviceID;


                // The query stays deferred until ToList below, so the filter and the projection
                // run as one database query. Every message for the device comes back, read or not,
                // in whatever order the database returns.
                var deviceMsgs = dataContext.DeviceMessages.Where(q => q.DeviceID.Equals(deviceId));




                List<VisMessage> lst = deviceMsgs.Select(q => new VisMessage
                {
                    Id = q.RowID,
                    CreateDate = q.SendDate,
                    CreateTimeDate = q.SendTime,
                    ReadDate = q.ReadDate,
                    ReadTimeDate = q.ReadTime,
                    Description = q.Message,
                    Title = q.Title,
                    VisitorId = q.VisID
                }).ToList();

                // Result is set on the in-memory objects after materialisation, because the
                // projection above does not fill it. Each item gets the literal "object".
                lst.ForEach(i => i.Result = "object");



                return Util.BuildQuarazoResult(lst);



            }
            #region Catch
            catch (Exception ex)
            {
                // Any exception from the device lookup, the query or the mapping becomes an error
                // result rather than propagating.
                return Util.BuildQuarazoErrorResult(ex);
            }
            #endregion
        }






        /// <summary>
        /// ویزیتور - دریافت اطلاعات تمام مسیرهای موجود در سیستم دستگاه دفتر سیار
        /// </summary>
        public QuarazoResult AllVisitorMasir(SecurityToken token)
        {
            // Empty strings are passed for startIndex and fetchNo, so the result matches calling
            // VisitorMasir with any paging values.
            return VisitorMasir("", "", token);
        }

        public QuarazoResult VisitorMasir(string startIndex, string fetchNo, SecurityToken token)
        {
            #region Validation
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }

            sacEntities dataContext = sacEntities.Context();
            if (!Util.HasAccess(dataContext))
            {
                return Util.GetAccessErrorResult();
            }
            #endregion

            try
            {
                // The device lookup still runs here. A token whose CPUID has no device row
                // therefore ends in the catch with an error result, even though the list below
                // does not depend on the device.
                int deviceId = dataContext.Devices.Where(q => q.CPUID.Equals(token.CPUID)).FirstOrDefault().DeviceID;


                // Every route day is returned regardless of device or date; deviceId is computed
                // above but not used to filter.
                List<Masir> lst = dataContext.MasirDays.Select(q => new Masir
                {
                    ID = q.ID,
                    shomareMasir = q.MasirRdf,
                    visRdf = q.VisRdf,
                    Date = q.Date_
                }).ToList();

                return Util.BuildQuarazoResult(lst);
            }
            #region Catch
            catch (Exception ex)
            {
                return Util.BuildQuarazoErrorResult(ex);
            }
            #endregion
        }




        /// <summary>
        /// دریافت تعداد موجودی کالاها در هر ی از انبارهای فعال شده
        /// </summary>
        /// <param name="startIndex">المان شروع</param>
        /// <param name="fetchNo">تعداد مورد نظر</param>
        /// <param name="token">شناسه امنیتی</param>
        public QuarazoResult InventoryAnbars(string startIndex, string fetchNo, SecurityToken token)
        {
            #region Validation
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }

            sacEntities dataContext = sacEntities.Context();
            if (!Util.HasAccess(dataContext))
            {
                return Util.GetAccessErrorResult();
            }
            #endregion

            // A non-numeric or empty startIndex or fetchNo gets an error result.
            int count, skip;
            // Because || short-circuits, startIndex is only parsed when fetchNo parses.
            if (!int.TryParse(fetchNo, out count) || !int.TryParse(startIndex, out skip))
                return Util.BuildQuarazoErrorResult(QuarazoErrors.CodeError);
            // AsNoTracking reads the view rows without registering them in the context, since they
            // are only serialised and not changed.
            var inventoryAnbars = dataContext.VW_InventoryAnbars.AsNoTracking();

            // Entity Framework requires the OrderBy before Skip, and the ordering keeps pages
            // stable. For example, startIndex "20" with fetchNo "10" yields the 21st to 30th rows
            // by shka.
            List<VW_InventoryAnbars> res = inventoryAnbars.OrderBy(q => q.shka).Skip(skip).Take(count).ToList();


            QuarazoResult result = new QuarazoResult();

            var json = new System.Web.Script.Serialization.JavaScriptSerializer();

            // The rows are serialised to a JSON string and sent as plain text, unlike the other
            // methods, which go through Util.BuildQuarazoResult.
            result.Result = json.Serialize(res);
            result.Status = (int)Errors.Success;
            // The type is TrueOrFalse here as in AddCustomer, although Result carries a JSON array
            // of rows.
            result.Type = (int)QuarazoResultType.TrueOrFalse;

            return result;
        }

        public QuarazoResult AddCustomer(TabletCustomer customer, SecurityToken token)
        {
            #region Validation
            // Only the token check sits outside the try. The context creation and the access check
            // are inside it, so an exception there is returned as an error result.
            SecurityTokenValidationResult validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }
            #endregion
            try
            {
                sacEntities dataContext = sacEntities.Context();
                if (!Util.HasAccess(dataContext))
                {
                    return Util.GetAccessErrorResult();
                }

                // The incoming object is copied field by field into a new entity of the same name
                // in the DataAccess namespace. The qualified name tells the two types apart.
                DataAccess.TabletCustomer c = new DataAccess.TabletCustomer();
                c.name = customer.name;
                c.tell1 = customer.tell1;
                c.tell2 = customer.tell2;
                c.cell = customer.cell;
                c.address = customer.address;
                c.sharh = customer.sharh;
                c.vis_rdf = customer.vis_rdf;
                c.tablo = customer.tablo;
                c.sabeghe = customer.sabeghe;
                c.owners_count = customer.owners_count;
                c.yakhchal_count = customer.yakhchal_count;
                c.metraj_shop = customer.metraj_shop;
                c.metraj_yakhchal = customer.metraj_yakhchal;
                c.Lat = customer.Lat;
                c.Lng = customer.Lng;
                // A null birth date is stored as an empty string.
                if (customer.birth_date != null) c.birth_date = customer.birth_date; else
                {
                    c.birth_date = "";
                }
                // The creation date comes from the server through Util.GetCurrentShamsiDate, not
                // from the incoming object.
                c.create_date = Util.GetCurrentShamsiDate();
                c.melli_code = customer.melli_code;
                c.estijari = customer.estijari;
                // Every new customer gets a null shmo and Active set to true.
                c.shmo = null;
                c.Active = true;

                c.sysid = customer.sysid;

                dataContext.TabletCustomers.Add(c);
                // SaveChanges writes the insert at once. If it throws, the catch returns an error
                // result and no success is reported.
                dataContext.SaveChanges();

                var res = new QuarazoResult();
                res.Type = (int)QuarazoResultType.TrueOrFalse;
                res.Status = (int)Errors.Success;

                System.Web.Script.Serialization.JavaScriptSerializer json = new System.Web.Script.Serialization.JavaScriptSerializer();

                // On success the payload is the JSON text "true".
                res.Result = json.Serialize(true);

                return res;
            }
            #region Catch
            catch (Exception ex)
            {
                return Util.BuildQuarazoErrorResult(ex);
            }
            #endregion
        }
    }

}
