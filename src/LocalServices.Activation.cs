/*
 * Exposes service operations that read inventory_anbars rows for an item, store coordinates for
 * customers and devices, activate devices by product key, list product keys for a CPUID and check
 * an admin password. Every operation follows the same sequence: validate the security token, open
 * a data context through sacEntities.Context, confirm access with Util.HasAccess, query or update
 * entities, then wrap the outcome in a QuarazoResult. On success, Result holds JSON text produced
 * by JavaScriptSerializer. Token or access failures return early through the Util error builders
 * before any query runs. The two activation operations check only the token key, while the others
 * use full token validation.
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
        #region anbar services
        public QuarazoResult KalaAnbByShKa(string ShKa , SecurityToken token)
        {
            SecurityTokenValidationResult validResult = Util.SecurityTokenValidation(token);
            if (validResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validResult);

            // ShKa must be a decimal integer in long range. long.Parse throws otherwise, and this
            // method has no catch, so the exception leaves the call.
            var shka = long.Parse(ShKa);

            var Context = sacEntities.Context();

            if (!Util.HasAccess(Context))
                return Util.GetAccessErrorResult();

            // Builds one KalaAnb per matching row, and no match gives an empty list, serialized as
            // []. Moj folds the two quantities together through mohvah: for example, mojkavah 3,
            // mohvah 12 and mojkajoz 5 give 3*12+5 = 41.
            List<KalaAnb> kalaAnb =(from k in Context.inventory_anbars
                         where k.shka == shka
                         select new KalaAnb
                         {
                             ShKa = k.shka,
                             AnbName = k.name,
                             RdfAnb = k.rdf_anbars,
                             Moj = (k.mojkavah * k.inventory.mohvah) + k.mojkajoz,
                             MohVah = k.inventory.mohvah
                         }).ToList();
            QuarazoResult result = new QuarazoResult();

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            result.Result = serializer.Serialize(kalaAnb);
            result.Status = (int)Errors.Success;
            // The List type tells the caller that Result is a serialized collection rather than a
            // single flag.
            result.Type = (int)QuarazoResultType.List;
            return result;


        }

        #endregion anbar services

        #region Customer Geography
        public QuarazoResult SetCustomerLocation(QuarazoLocation location ,SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult validResult = Util.SecurityTokenValidation(token);
                if (validResult != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(validResult);

                var SHMO = location.ShMo;

                var Context = sacEntities.Context();

                if (!Util.HasAccess(Context))
                    return Util.GetAccessErrorResult();

                // Takes the first customer whose SHMO equals the location's ShMo. Only Lng and Lat
                // are changed, and SaveChanges below persists them.
                var customer = (from k in Context.CUSTOMERS
                                where k.SHMO == SHMO
                                select k).FirstOrDefault();
                customer.Lng = location.Longitude;
                customer.Lat = location.Latitude;

                Context.SaveChanges();

                QuarazoResult result = new QuarazoResult();

                JavaScriptSerializer serializer = new JavaScriptSerializer();

                result.Result = serializer.Serialize(true);
                result.Status = (int)Errors.Success;
                result.Type = (int)QuarazoResultType.TrueOrFalse;
                return result;
            }
            catch (Exception e)
            {
                // Any exception thrown in the try, including during token validation, lookup or
                // save, is returned as an error result instead of propagating.
                return Util.BuildQuarazoErrorResult(e);
            }
        }
        #endregion Customer Geography

        #region Activation services
        public QuarazoResult AcivateTablet(string CPUID, string activationCode, SecurityToken token)
        {
            // Uses key-only token validation, as GetAvailableCodes does, rather than the full
            // SecurityTokenValidation used by the other operations in this class.
            SecurityTokenValidationResult validResult = Util.SecurityTokenValidationOnlyByKey(token);
            if (validResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validResult);

            QuarazoResult result = new QuarazoResult();
            
            var Context = sacEntities.Context();

            if (!Util.HasAccess(Context))
                return Util.GetAccessErrorResult();

            // The product key must match exactly. A missing device yields InvalidProductKey before
            // any state changes.
            var device = (from d in Context.Devices
                          where d.ProductKey.Equals(activationCode)
                          select d).FirstOrDefault();

            if (device == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.InvalidProductKey);

            // An activated key is never rebound to another CPUID. The error tells a repeat call
            // from the same CPUID apart from a claim by a different CPUID, and nothing is saved in
            // either case.
            if (device.Status ==(int)DeviceStatus.Activated)
            {
                if (CPUID.Equals(device.CPUID))
                    return Util.BuildQuarazoErrorResult(QuarazoErrors.AlreadyActivatedWiththeSameCPUID);
                else
                    return Util.BuildQuarazoErrorResult(QuarazoErrors.AlreadyActivatedWithDifferentCPUID);
            }
            else
            {
                // Any status other than Activated counts as activatable. The device is bound to
                // this CPUID and stamped with the current Shamsi date, and the change is saved
                // before the true result is built.
                device.Status = (int)DeviceStatus.Activated;
                device.CPUID = CPUID;
                device.ActivationDate = Util.GetCurrentShamsiDate();
                Context.SaveChanges();
                result.Status = (int)Errors.Success;
                result.Type = (int)QuarazoResultType.TrueOrFalse;
                JavaScriptSerializer serializer = new JavaScriptSerializer();

                result.Result = serializer.Serialize(true);
                return result;
            }
        }

        public QuarazoResult GetAvailableCodes(string CPUID , SecurityToken token)
        {
            
            SecurityTokenValidationResult validResult = Util.SecurityTokenValidationOnlyByKey(token);
            if (validResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validResult);

            QuarazoResult result = new QuarazoResult();

            var Context = sacEntities.Context();

            if (!Util.HasAccess(Context))
                return Util.GetAccessErrorResult();
            

            // Collects the keys already bound to this CPUID, then appends keys from devices with
            // Status 0 or bound to this CPUID. A key bound to the CPUID therefore appears once
            // from each query, since the list is not de-duplicated.
            var productKeys = (from d in Context.Devices
                          where d.CPUID.Equals(CPUID)
                          select d.ProductKey).ToList();
            productKeys.AddRange((from d in Context.Devices
                               where d.Status == 0 ||
                                d.CPUID.Equals(CPUID)
                               select d.ProductKey).ToList());

            Context.SaveChanges();
            result.Status = (int)Errors.Success;
            result.Type = (int)QuarazoResultType.TrueOrFalse;
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // Result is the JSON array of key strings, and it is empty when no device matches
            // either query.
            result.Result = serializer.Serialize(productKeys);
            return result;
        }

        #endregion Activation Services
        #region admin services
        /// <summary>
        /// checking admin password
        /// </summary>
        public QuarazoResult IsAdmin(PasswordWrapper password,SecurityToken token)
        {
            // Unlike the other operations, this one passes the token to the error builder along
            // with the validation result.
            SecurityTokenValidationResult validResult = Util.SecurityTokenValidation(token);
            if (validResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validResult , token);

            var Context = sacEntities.Context();

            if (!Util.HasAccess(Context))
                return Util.GetAccessErrorResult();

            // The stored admin password is the numeric value of the overal_setting row with id 69.
            var adminSetting = (from x in Context.overal_setting
                                where x.id == 69
                                select x).FirstOrDefault();

            long adminPass;
            // The supplied text must parse as a long and equal the stored value. For example,
            // "0123" parses to 123, so leading zeros do not matter, while non-numeric text falls
            // through to InvalidAdminPassword.
            if (long.TryParse(password.password, out adminPass) && adminSetting.value == adminPass)
            {
                QuarazoResult result = new QuarazoResult();

                JavaScriptSerializer serializer = new JavaScriptSerializer();

                result.Result = serializer.Serialize(true);
                result.Status = (int)Errors.Success;
                result.Type = (int)QuarazoResultType.TrueOrFalse;

                return result;
            }
            return Util.BuildQuarazoErrorResult(QuarazoErrors.InvalidAdminPassword);
        }

        #endregion admin services
        #region geography
        public QuarazoResult SetDeviceLocation(QuarazoLocation location , SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult validResult = Util.SecurityTokenValidation(token);
                if (validResult != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(validResult);

                var Context = sacEntities.Context();

                if (!Util.HasAccess(Context))
                    return Util.GetAccessErrorResult();

                // The device is chosen by the first exact CPUID match. An unknown CPUID returns
                // InvalidCPUID before anything is written.
                var device = (from d in Context.Devices
                              where d.CPUID.Equals(location.CPUID)
                              select d).FirstOrDefault();
                if (device == null)
                    return Util.BuildQuarazoErrorResult(QuarazoErrors.InvalidCPUID);

                // Each call appends a new DeviceLocation row rather than updating an existing one,
                // so positions accumulate per device. The timestamp comes from converting
                // location.DT through Util.getMiliTime.
                var l = new DeviceLocation();
                l.DateAndTime = Util.getMiliTime(location.DT);
                l.DeviceID = device.DeviceID;
                l.Latitude = location.Latitude;
                l.Longitude = location.Longitude;
                Context.DeviceLocations.Add(l);

                Context.SaveChanges();

                QuarazoResult result = new QuarazoResult();
                result.Type = (int)QuarazoResultType.TrueOrFalse;
                result.Status = (int)Errors.Success;

                JavaScriptSerializer serializer = new JavaScriptSerializer();

                result.Result = serializer.Serialize(true);

                return result;

            }
            catch (Exception e)
            {
               // As in SetCustomerLocation, any exception from validation, lookup, insert or save
               // becomes an error result.
               return Util.BuildQuarazoErrorResult(e);
            }
        }
        #endregion location
    }
}
