/*
 * Answers customer queries for a service class. It finds a per-product percentage from the price
 * tier of the customer's group, lists a customer's sale factor records after token and access
 * checks, and fetches all cheques through GetChecks. Each method opens its own context with
 * sacEntities.Context().
 */
using System;
using System.Linq;
using System.Web.Script.Serialization;
using SelreRen.Helper;
using SelreRen.DataAccess;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Transactions;
using System.ServiceModel.Web;
using System.Data;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {

        public decimal FindVisPer(int shmo, int shka)
        {
            var context = sacEntities.Context();

            // The group of the first matching customer decides the tier, and that group's price
            // field picks the tier.
            int? grouprdf = context.CUSTOMERS.Where(a => a.SHMO == shmo).Select(b => b.group_rdf).FirstOrDefault();
            int? priceNo = context.custgroups.Where(a => a.group_rdf == grouprdf).Select(b => b.price).FirstOrDefault();
            decimal visPer = 0;

            // Only tiers 1 to 5 pick a column, pv1 to pv5. Any other tier, or no tier, leaves 0.
            // For example, tier 3 returns pv3 of product shka, or 0 if that product has no
            // forosh_price row.
            switch (priceNo)
            {
                case 1:
                    visPer = context.forosh_price.Where(a => a.shka == shka).Select(b => b.pv1).FirstOrDefault();
                    break;
                case 2:
                    visPer = context.forosh_price.Where(a => a.shka == shka).Select(b => b.pv2).FirstOrDefault();
                    break;
                case 3:
                    visPer = context.forosh_price.Where(a => a.shka == shka).Select(b => b.pv3).FirstOrDefault();
                    break;
                case 4:
                    visPer = context.forosh_price.Where(a => a.shka == shka).Select(b => b.pv4).FirstOrDefault();
                    break;
                case 5:
                    visPer = context.forosh_price.Where(a => a.shka == shka).Select(b => b.pv5).FirstOrDefault();
                    break;
            }

            return visPer;
        }

        public QuarazoResult CustomerFactors(string shMo, SecurityToken token)
        {
            try
            {
                SecurityTokenValidationResult validation = Util.SecurityTokenValidation(token);
                // The token is checked before shMo is parsed or the database is opened.
                if (validation != SecurityTokenValidationResult.Vallid)
                    return Util.BuildQuarazoErrorResult(validation);
                // A value that is not numeric throws here, and the catch below turns it into an
                // error result.
                long shmo = long.Parse(shMo);
                var context = sacEntities.Context();
                if (!Util.HasAccess(context))
                    return Util.GetAccessErrorResult(null);
                // Keeps only this customer's rows whose tasvieh is the sixteen-zero string and
                // whose active is "false". Both are compared as strings.
                var viewmodels = context.sailfacts.Where(c => c.tasvieh.Equals("0000000000000000") && c.active.Equals("false") && c.shmo == shmo)
                    .Select(a => new SailFactor()
                    {
                        Id = a.rdf__,
                        ShMo = a.shmo,
                        ShFact = a.shfacfo,
                        Date = a.date,
                        TDate = a.t_date,
                        Tdf = a.tdf,
                        MabDaryaftFactor = a.MabDaryaftFactor,
                        AllFel = a.all_fel
                    }).ToList();
                return Util.BuildQuarazoResult(viewmodels);
            }
            catch (Exception ex)
            {
                // Any failure, including parsing or a query error, is returned as an error result
                // instead of being thrown.
                return Util.BuildQuarazoErrorResult(ex);
            }
        }

        public QuarazoResult GetAllChecks(SecurityToken token)
        {           
            // All cheques: from the first, as many as there are.
            return GetChecks("0", int.MaxValue.ToString(), token);
               
        }
    }
}
