/*
 * Exposes read and update operations on checks, customer credit, device messages and device
 * registration through a service class split across partial files. Every method except the last
 * first validates the security token, then opens a database context and checks access, returning
 * an error result at the first failed step. Only then does it query or update through that context
 * and wrap the outcome with Util.BuildQuarazoResult. Any exception thrown along the way, including
 * failures to parse numeric strings, is caught and returned as an error result instead of
 * propagating to the caller.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Returns one page of checks whose status is 1 or 2, ordered by Id; the paging values
        /// arrive as strings and are parsed inside the try block.
        /// </summary>
        public QuarazoResult GetChecks(string startIndex, string fetchNo, SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult res = Util.SecurityTokenValidation(token);
                if (res != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(res);


                // The context is created before the access check because Util.HasAccess takes it
                // as its argument.
                var _db = sacEntities.Context();

                if (!Util.HasAccess(_db))
                {
                    return Util.GetAccessErrorResult(null);
                }

                // Filtering runs before Skip and Take, so paging counts only status-1 and status-2
                // rows; for example, startIndex "10" and fetchNo "5" return the 11th to 15th
                // matching checks by Id.
                var checks = _db.getchks.Select(f => new Check
                {
                    Id = f.rdf,
                    Status = f.chk_satus,
                    Serial = f.shgetchk,
                    Bank = f.getchbank,
                    Shobe = f.getchkshobe,
                    Date = f.getdate,
                    shmo = f.shmo,
                    SarDate = f.sardate,
                    Mablagh = f.getchkmab

                }).Where(f => f.Status == 1 || f.Status == 2).OrderBy(f => f.Id).Skip(int.Parse(startIndex)).Take(int.Parse(fetchNo)).ToList();


                return Util.BuildQuarazoResult(checks);
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }
        }

        public QuarazoResult CustomerChecks(string shMo, SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult res = Util.SecurityTokenValidation(token);
                if (res != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(res);


                var _db = sacEntities.Context();

                if (!Util.HasAccess(_db))
                {
                    return Util.GetAccessErrorResult(null);
                }

                // A non-numeric shMo makes long.Parse throw, which the catch turns into an error
                // result.
                var shmoLong = long.Parse(shMo);


                // Unlike GetChecks, this returns every matching check for the customer with no
                // ordering or paging.
                var checks = _db.getchks.Where(f => f.shmo == shmoLong).Select(f => new Check
                {
                    Id = f.rdf,
                    Status = f.chk_satus,
                    Serial = f.shgetchk,
                    Bank = f.getchbank,
                    Shobe = f.getchkshobe,
                    Date = f.getdate,
                    shmo = f.shmo,
                    SarDate = f.sardate,
                    Mablagh = f.getchkmab

                }).Where(f => f.Status == 1 || f.Status == 2).ToList();

                return Util.BuildQuarazoResult(checks);
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }

        }

        public QuarazoResult CustomerEtebar(string shMo, SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult res = Util.SecurityTokenValidation(token);
                if (res != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(res);


                var _db = sacEntities.Context();

                if (!Util.HasAccess(_db))
                {
                    return Util.GetAccessErrorResult(null);
                }

                var shmoLong = long.Parse(shMo);

                // The {0} placeholder is sent as a query parameter; if no Getgol row matches,
                // FirstOrDefault yields decimal's default of 0.
                var etebar = _db.Database.SqlQuery<decimal>("select etebar from Getgol where shmo = {0}", shmoLong).FirstOrDefault();

                return Util.BuildQuarazoResult(etebar);
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }

        }

        public QuarazoResult ReadMessage(string id, SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult res = Util.SecurityTokenValidation(token);
                if (res != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(res);

                var _db = sacEntities.Context();

                if (!Util.HasAccess(_db))
                {
                    return Util.GetAccessErrorResult(null);
                }
                var mId = int.Parse(id);

                // If no message has this RowID, message is null and the next line throws, which
                // ends up as an error result.
                var message = _db.DeviceMessages.Where(m => m.RowID.Equals(mId)).FirstOrDefault();
                // The read date comes from the server helper, while ReadTime uses the web host's
                // local clock.
                message.ReadDate = Util.ReturnDateServer(_db);
                message.ReadTime = DateTime.Now;

                _db.SaveChanges();



                return Util.BuildQuarazoResult(message.ReadDate);
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }
        }

        public QuarazoResult RegisterDeviceAppId(string AppId, SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult res = Util.SecurityTokenValidation(token);
                if (res != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(res);


                var _db = sacEntities.Context();

                if (!Util.HasAccess(_db))
                {
                    return Util.GetAccessErrorResult(null);
                }


                // The device is matched on the CPUID carried in the caller's own token, so a
                // caller can only set the AppID of its own device.
                var device = _db.Devices.Where(f => f.CPUID == token.CPUID).FirstOrDefault();

                device.AppID = AppId;
                _db.SaveChanges();

                return Util.BuildQuarazoResult(true);
            }
            catch (Exception e)
            {
                return Util.BuildQuarazoErrorResult(e);
            }
        }

        public QuarazoResult AllVisitorMessages(SecurityToken token)
        {
            // Passes empty strings for both filter arguments to request all of the visitor's
            // messages.
            return VisitorMessages("", "", token);
        }
    }
}
