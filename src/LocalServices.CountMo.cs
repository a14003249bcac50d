/*
 * Counts customers who are active, not special and not blacklisted, after checking the caller's
 * security token and data access, and returns the count as JSON in a QuarazoResult.
 */
namespace SelreRen
{
    using DataAccess;
    using Helper;
    using System;
    using System.Linq;
    using System.Web.Script.Serialization;


    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult CountMo(SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            // Any result other than Vallid ends the call early, with an error result built from
            // that validation result.
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }

            var dc = sacEntities.Context();

            if (!Util.HasAccess(dc))
            {
                return Util.GetAccessErrorResult(null);
            }

            // Active and special are compared as text flags, black_list as a number; a customer is
            // counted only when all three match.
            long? count =
                 dc.CUSTOMERS.Count<CUSTOMER>(p => (p.active.Equals("1")
                 && p.special.Equals("0") && p.black_list == 0));
            if (!count.HasValue)
            {
                return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);
            }

            QuarazoResult res = new QuarazoResult();
            res.Type = 1;
            res.Status = (int)Errors.Success;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // A count of 42 serializes to the string "42".
            res.Result = serializer.Serialize(count);

            return res;
        }

    }
}
