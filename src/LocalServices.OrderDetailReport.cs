/*
 * Builds one order report: a header with totals and status, plus its line items, read from the
 * data context once the token is checked. A type of 0 reads the _pish tables keyed by shfacfo. Any
 * other number reads the sailfacts tables keyed by their own shfacfo and left-joins the _pish row
 * whose sh_f points at that invoice. Line items in both branches are joined to inventories for
 * product name and unit fields. Every exception, including not-found, is rethrown through
 * FaultMaker.Exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.ServiceModel;
using System.ServiceModel.Activation;
using Newtonsoft;
using SelreRen.DataAccess;
using RestSharp;
using RestSharp.Deserializers;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using SelreRen.Helper;
using Newtonsoft.Json.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public PishFactorSumDetail OrderDetailReport(string type, string shFacfo, SecurityToken token)
        {
            try
            {
                // The token is checked before either argument is parsed, so a bad token fails even
                // when the numbers are malformed.
                Util.CheckToken(token);

                // int.Parse throws on null or non-numeric text. The catch below routes that
                // through FaultMaker.Exception like any other failure.
                var shf = int.Parse(shFacfo);
                var kind = int.Parse(type);
                var context = sacEntities.Context();
                List<PishFactorSub> d;
                PishFactorSumDetail s;

                // Only 0 selects the _pish tables. Any other value, such as "1" or "-5", takes the
                // else branch.
                if (kind == 0)
                {
                    // This is an inner join, so line items whose SHKA has no inventories row are
                    // left out of Details.
                    d = (from sfs in context.subsailfact_pish
                         join i in context.inventories on sfs.SHKA equals i.shka
                         select new PishFactorSub
                         {
                             FactNo = sfs.shfacfo,
                             RawPrice = sfs.LINESUM,
                             JozPrice = sfs.JOZPRICE,
                             UnitPrice = sfs.VAHPRICE,
                             TedVah = sfs.TEDVAH,
                             TedJoz = sfs.TEDJOZ,
                             VahSanj = i.vahsanj,
                             MohVah = i.mohvah,
                             ShKA = sfs.SHKA,
                             Tax = sfs.Tax,
                             Avarez = sfs.Avarez,
                             ProductName = i.naka,
                         }).Where(s2 => s2.FactNo == shf).ToList();

                    // Status is 0 when Rejected is true, and 2 when both TaedForush and
                    // TaedHesabdari are set; otherwise it is 1. For example, Rejected null,
                    // TaedForush true and TaedHesabdari false gives 1.
                    s = context.sailfact_pish.Select(sf => new PishFactorSumDetail()
                    {
                        FactNo = sf.shfacfo,
                        FactForooshNo = sf.sh_f,
                        Barbari = sf.barbari,
                        RawPrice = sf.sumlineall,
                        TotalPrice = sf.all,
                        Tax = sf.tax,
                        Avarez = sf.avarez,
                        Shmo = sf.shmo,
                        Date = sf.date,
                        Status =
                            sf.Rejected != null && sf.Rejected.Value ? 0 :
                            (sf.TaedForush && sf.TaedHesabdari) ? 2 : 1,
                        Description = sf.shfacthand,
                        Message = sf.RejectedComment
                    }).FirstOrDefault(s2 => s2.FactNo == shf);

                    // A missing header throws not-found even if matching line items were read.
                    if (s == null)
                        throw FaultMaker.NotFound();

                    s.Details = d;
                }
                else
                {
                    // This has the same shape as the kind 0 query, but reads the lowercase tax and
                    // avarez columns.
                    d = (from sfs in context.subsailfacts
                         join i in context.inventories on sfs.SHKA equals i.shka
                         select new PishFactorSub
                         {
                             FactNo = sfs.shfacfo,
                             RawPrice = sfs.LINESUM,
                             JozPrice = sfs.JOZPRICE,
                             UnitPrice = sfs.VAHPRICE,
                             TedVah = sfs.TEDVAH,
                             TedJoz = sfs.TEDJOZ,
                             VahSanj = i.vahsanj,
                             MohVah = i.mohvah,
                             ShKA = sfs.SHKA,
                             Tax = sfs.tax,
                             Avarez = sfs.avarez,
                             ProductName = i.naka,
                         }).Where(s2 => s2.FactNo == shf).ToList();

                    // sh_f is nullable, so shfacfo is cast to long? for the join. An invoice with
                    // no _pish row still yields a row, with FactNo 0 and Status 2. If several
                    // _pish rows point at one invoice, FirstOrDefault takes one of them with no
                    // ordering applied.
                    var details = (from sf in context.sailfacts
                                   join fp in context.sailfact_pish on (long?)sf.shfacfo equals fp.sh_f into sfp2
                                   from sfp in sfp2.DefaultIfEmpty()
                                   select new PishFactorSumDetail
                                   {
                                       FactNo = sfp == null ? 0 : sfp.shfacfo,
                                       FactForooshNo = sf.shfacfo,
                                       Barbari = sf.barbari,
                                       RawPrice = sf.sumlineall,
                                       TotalPrice = sf.all,
                                       Tax = sf.tax,
                                       Avarez = sf.avarez,
                                       Shmo = sf.shmo,
                                       Date = sf.date,
                                       Status = sfp == null ? 2 :
                                            sfp.Rejected != null && sfp.Rejected.Value ? 0 :
                                            (sfp.TaedForush && sfp.TaedHesabdari) ? 2 : 1,
                                       Description = sfp.shfacthand,
                                       Message = sfp.RejectedComment

                                   }).FirstOrDefault(s1 => s1.FactForooshNo == shf);

                    // The lookup is by FactForooshNo, the invoice's own number, so the shFacfo
                    // argument means the invoice number in this branch.
                    if (details == null)
                        throw FaultMaker.NotFound();

                    details.Details = d;
                    s = details;
                }

                return s;
            }
            catch (Exception ex)
            {
                // FaultMaker.Exception also receives the not-found faults thrown above, not only
                // unexpected errors.
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
