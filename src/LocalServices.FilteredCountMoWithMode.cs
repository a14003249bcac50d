/*
 * Counts active, non-special customers whose black_list is 0 and who belong to any of the
 * dash-separated owner numbers, and returns that count JSON-serialized inside a QuarazoResult. The
 * token is validated before any data context is opened, then access to that context is checked. A
 * route flag chooses between counting customers on routes assigned to those owners for today's
 * Shamsi date, or matching each customer's own vis_rdf. Exceptions are turned into error results
 * instead of being rethrown.
 */
namespace SelreRen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web.Script.Serialization;
    using System.Data.Entity;
    using System.Data.Entity.Core;
    using System.Data.Entity.Migrations.Model;
    using System.Data.Entity.Validation;
    using DataAccess;
    using Helper;
    using log4net;
    using log4net.Repository.Hierarchy;

    public partial class LocalServices : ILocalServices , IShopServices
    {
 public QuarazoResult FilteredCountMoWithMode(SetInfo setInfo, SecurityToken token)
        {
            try
            {
                var validationResult = Util.SecurityTokenValidation(token);
                // Any validation result other than Vallid ends the call with that result's error,
                // so no database work happens for a rejected token.
                if (validationResult != SecurityTokenValidationResult.Vallid)
                {
                    return Util.BuildQuarazoErrorResult(validationResult);
                }
                
                var context = sacEntities.Context();
                if (!Util.HasAccess(context))
                {
                    return Util.GetAccessErrorResult(null);
                }

                // For example "3-7-12" becomes [3, 7, 12]. An empty part, such as from a trailing
                // dash, or a non-numeric part makes Int32.Parse throw; the catch block then
                // returns the fatal result with that exception's message.
                var owners = setInfo._ownerNum.Split('-');
                var visList = new List<int>();
                foreach (var owner in owners)
                {
                    visList.Add(Int32.Parse(owner));
                }

                    long? count;
                    // Either flag switches to today's-route mode.
                    if (setInfo.isRoozMasir || setInfo.roozMasir)
                    {
                        string today = Util.GetCurrentShamsiDate();
                        // Joins each customer's route number to MasirDays.MasirRdf, cast so both
                        // key types match. The owner filter applies to the route row's VisRdf, not
                        // the customer's vis_rdf. A customer matching several MasirDays rows for
                        // today is counted once per row.
                        var todayCustomers = context.CUSTOMERS.Join(context.MasirDays, cm => cm.shomare_masir, m => (int?)m.MasirRdf,(c, masir) => new
                        {
                            c,
                            masir
                        }).Where(a => a.c.active.Equals(Constants.True) && a.c.special.Equals(Constants.False) && a.c.black_list == 0 && visList.Contains(a.masir.VisRdf) && a.masir.Date_.Equals(today));

                        // The projection does not change the result; Count counts the filtered
                        // joined rows.
                        count = todayCustomers.Select(a => new Customer
                        {
                            Active_ = a.c.active,
                            Moname = a.c.MONAME,
                            Shmo = a.c.SHMO,
                            Address = a.c.addre,
                            Tel1 = a.c.tell1,
                            Tel2 = a.c.tell2,
                            Cell = a.c.cell,
                            BlackList_ = a.c.black_list,
                            Special_ = a.c.special,
                            GroupRdf = a.c.group_rdf,
                            Latitude = a.c.Lat,
                            Longitude = a.c.Lng,
                            Man = a.c.man,
                            Credit = a.c.cred,
                            VisRdf = a.c.vis_rdf,
                            Masir = a.c.shomare_masir
                        }).Count();

                    }
                    else
                    {

                        // Without a route flag, owners are matched against the customer's own
                        // vis_rdf, and no date applies.
                        var customers =
                            context.CUSTOMERS.Where(
                                    c =>
                                        c.active.Equals(Constants.True) && c.special.Equals(Constants.False) &&
                                        c.black_list == 0 && visList.Contains(c.vis_rdf));
                        count = customers.Count();
                    }


                if (count == null) return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);
                var quarazoResult = new QuarazoResult();
                quarazoResult.Type = 1;
                quarazoResult.Status = (int)Errors.Success;


                var serializer = new JavaScriptSerializer();
                // The count is serialized as bare number text, so 42 becomes "42".
                quarazoResult.Result = serializer.Serialize(count);

                return quarazoResult;
            }
            catch (Exception exception)
            {
                // Cancellation maps to a timeout error, and an EntityException maps to a
                // connection error; both are checked before the inner-exception case.
                if (exception is TaskCanceledException)
                {
                    return Util.BuildQuarazoErrorResult(QuarazoErrors.Timeout);
                }
                if (exception is EntityException)
                {
                    return Util.BuildQuarazoErrorResult(QuarazoErrors.SQLConnection);
                }
                // Only a QuarazoException wrapped as the inner exception maps to its own error
                // code; a directly thrown one falls through to the fatal result.
                if (exception.InnerException is QuarazoException)
                {
                    return Util.BuildQuarazoErrorResult(((QuarazoException)exception.InnerException).Error);
                }
                // Every other exception ends here as a fatal result carrying only the message
                // text.
                return Util.BuildQuarazoFatalErrorResult(exception.Message);
            }
        }
    }
}
