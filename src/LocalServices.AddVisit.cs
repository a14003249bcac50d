/*
 * Records a visit with its orders and their line items as one database unit, and returns the
 * invoice number given to each order. After the token and access checks, it reads settings and
 * line flags, copies the incoming visit into a DataAccess.Visit, and builds one sailfact_pish
 * header per order with one subsailfact_pish row per detail. Tax, avarez and discount are summed
 * from the details onto each header. Numbers are then assigned under a lock from the current
 * maximum shfacfo, and the whole graph is saved and committed. The result is a JSON list pairing
 * each order's Stamp with its number, and any exception becomes an error result instead.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using System.Linq;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.IO.Compression;
using RestSharp;
using SelreRen.Helper;
using System.Data.SqlClient;
using Newtonsoft.Json;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult AddVisit(Visit visit, SecurityToken token)
        {
            List<VisitResult> result = new List<VisitResult>();
            // The token is checked before any database work, and a result other than Vallid is
            // returned directly as an error.
            SecurityTokenValidationResult vallidation = Util.SecurityTokenValidation(token);
            if (vallidation != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(vallidation);

            // These four values are read once per call inside the transaction and decide, for
            // every order, which approval fields are set below.
            long tedadChapTablet = 0;
            long telTend = 0;
            bool forshandeHasTablet = false;
            bool forandeHasTahwil = false;
            sacEntities ctx = sacEntities.Context();
            if (!Util.HasAccess(ctx))
            {
                return Util.GetAccessErrorResult();

            }
            // All reads and the save run in one transaction; if anything throws before Commit, the
            // transaction is disposed uncommitted and nothing from this visit is kept.
            using (var transaction = ctx.Database.BeginTransaction())
                try
                {
                    // First throws if the setting row is missing, and the generic catch below
                    // turns that into an error result.
                    tedadChapTablet = ctx.overal_setting.Where(p => p.id == 77).Select(p => p.value).First();
                    // A SysID of 0 is treated as 1, the same mapping used for v.sysid; a missing
                    // line row or a null Active counts as false.
                    forshandeHasTablet = (ctx.LineManagements.FirstOrDefault(p => p.Kind == 3 && p.LineID == (visit.SysID == 0 ? 1 : visit.SysID))?.Active ?? false);
                    telTend = ctx.overal_setting.Where(p => p.id == 78).Select(p => p.value).First();
                    forandeHasTahwil = (ctx.LineManagements.FirstOrDefault(p => p.Kind == 4 && p.LineID == (visit.SysID == 0 ? 1 : visit.SysID))?.Active ?? false);

                    DataAccess.Visit v = new DataAccess.Visit();
                    v.Created = visit.Created;
                    v.Description = visit.Description;
                    v.Duration = visit.Duration;
                    v.SaveLat = visit.SaveLat;
                    v.SaveLng = visit.SaveLng;
                    v.Sent = visit.Sent;
                    v.SentLat = visit.SentLat;
                    v.SentLng = visit.SentLng;
                    v.Shmo = visit.Shmo;
                    v.VisRdf = visit.VisRdf;
                    v.sysid = visit.SysID == 0 ? 1 : visit.SysID;


                    // One date string, derived from the visit's epoch Created value, is shared by
                    // all orders of the visit.
                    string today = Util.ToLocalDateTime(Util.EpochToDateTime(visit.Created));
                    foreach (Order order in visit.Orders)
                    {
                        sailfact_pish spish = new sailfact_pish();
                        spish.shmo = visit.Shmo;
                        spish.date = today;
                        spish.all = order.TotalPrice;
                        spish.sumlineall = order.RawPrice;
                        spish.nah_d_text = "NA";
                        spish.rdf_sarbarg = 0;
                        spish.rdf_tahbarg = 0;
                        spish.nah_par = 0;
                        spish.mod_darsad_vis = 0;
                        spish.tafif = 0;
                        spish.FactorType = 4;

                        spish.vis_rdf = visit.VisRdf;
                        spish.done_date = today;


                        spish.gainall = 0;
                        spish.ismodify = "0";
                        spish.isret = "0";
                        spish.modpar = 0;
                        // This setting is read again for each order, parsed as a long from its
                        // string form and narrowed to int.
                        spish.ted_rooz = (int)(long.Parse(ctx.overal_setting.Where(p => p.id == 38).Select(p => p.value).First().ToString()));
                        // Only a Description exactly equal to this fixed text makes the order
                        // inactive; any other description gives "1".
                        spish.active = visit.Description == "قبض تسویه پورسانت" ? "0" : "1";
                        spish.panevis = "0";
                        spish.man_gh = 0;
                        spish.sh_f = 0;
                        spish.taeed = 0;
                        spish.taeedUser = "NA";
                        // Accounting approval is marked Manual and dated today when the setting is
                        // nonzero, unless it is 2 and the line has no active Kind 3 row; for
                        // example, a setting of 2 with forshandeHasTablet false leaves the order
                        // unapproved with the fixed date.
                        if (tedadChapTablet == 0 || (tedadChapTablet == 2 && !(forshandeHasTablet)))
                        {
                            spish.UserTaedHesabdari = "NA";
                            spish.TaedHesabdari = false;
                            spish.DateTaedHesabdari = "1400/01/01";
                        }
                        else
                        {
                            spish.UserTaedHesabdari = "Manual";
                            spish.TaedHesabdari = true;
                            spish.DateTaedHesabdari = today;
                        }

                        // The same rule applies to sales approval, using setting 78 and the Kind 4
                        // line flag.
                        if (telTend == 0 || (telTend == 2 && !(forandeHasTahwil)))
                        {
                            spish.UserTaedForush = "NA";
                            spish.TaedForush = false;
                            spish.DateTaedForush = "1400/01/01";
                        }
                        else
                        {
                            spish.UserTaedForush = "Manual";
                            spish.TaedForush = true;
                            spish.DateTaedForush = today;
                        }
                        spish.user_f = "NA";
                        spish.date_f = "1400/01/01";
                        spish.man_gh = 0;

                        spish.Stamp = order.Stamp;
                        spish.MpKol = order.MpKol;
                        spish.MpIsAuto = order.MpIsAuto;

                        // The visitor name is looked up again for each order; a missing visitor
                        // makes First throw, and the whole visit is rolled back.
                        var visitor = ctx.visitors.Where(p => p.vis_rdf == visit.VisRdf).Select(p => p.vis_name).First();
                        spish.USER__ = visitor + "_A";

                        spish.sysid = v.sysid;
                        spish.barbari = 0;
                        spish.shfacthand = order.Description;
                        spish.Rejected = false;
                        // Detail RDFs restart at 0 for each order and follow the order of
                        // order.Details.
                        int detailRDF = 0;
                        decimal totTax = 0, totAvarez = 0, totDrop = 0;
                        foreach (OrderDetail detail in order.Details)
                        {
                            subsailfact_pish ssp = new subsailfact_pish();
                            ssp.SHKA = detail.ProductID;
                            ssp.rdf_anbar = detail.RdfAnbar;
                            ssp.TEDVAH = detail.UnitCount;
                            ssp.TEDJOZ = detail.DetailCount;
                            ssp.JOZPRICE = detail.JozPrice;
                            // The unit price is computed by CalVahPrice from the product and the
                            // counts set just above, so those must be assigned first.
                            ssp.VAHPRICE = CalVahPrice(ssp.SHKA, ssp.TEDVAH, ssp.TEDJOZ, ssp.JOZPRICE);
                            ssp.BASTEBANDI = "";
                            ssp.TEDBASTEBANDI = 0;
                            ssp.LINESUM = detail.RawPrice;
                            ssp.Mp = detail.Mp;


                            // Tax and avarez are applied when the visit is IsBriraRex or setting
                            // 40 is nonzero; otherwise all four fields are zero.
                            long cncl = ctx.overal_setting.Where(p => p.id == 40).Select(p => p.value).First();
                            if (visit.IsBriraRex || cncl != 0)
                            {
                                Tuple<decimal, decimal> taxAvarez = CalTaxAvarez(ssp.SHKA, ctx);
                                if (taxAvarez.Item1 > 0)
                                {
                                    ssp.Ptax = taxAvarez.Item1;
                                    // The amount is a percentage of the raw line sum; for example,
                                    // a LINESUM of 200000 with a rate of 9 gives a Tax of 18000,
                                    // and a non-positive rate gives zero.
                                    ssp.Tax = ssp.LINESUM * taxAvarez.Item1 / 100;
                                }
                                else
                                {
                                    ssp.Ptax = 0;
                                    ssp.Tax = 0;
                                }
                                if (taxAvarez.Item2 > 0)
                                {
                                    ssp.Pavarez = taxAvarez.Item2;
                                    ssp.Avarez = ssp.LINESUM * taxAvarez.Item2 / 100;
                                }
                                else
                                {
                                    ssp.Pavarez = 0;
                                    ssp.Avarez = 0;
                                }
                            }
                            else
                            {
                                ssp.Ptax = 0;
                                ssp.Tax = 0;
                                ssp.Pavarez = 0;
                                ssp.Avarez = 0;
                            }
                            // Every branch above sets Tax and Avarez, so reading .Value here never
                            // meets a null.
                            totAvarez += ssp.Avarez.Value;
                            totTax += ssp.Tax.Value;

                            ssp.LINEGAIN = 0;
                            ssp.ISRET = "0";
                            ssp.PERTAFIF = detail.discountPercent;
                            ssp.jozgain = 0;
                            ssp.PERVIS = FindVisPer(visit.Shmo, detail.ProductID);
                            ssp.litakhma = detail.DiscountPrice;
                            // The discount amount of each line adds to the order's total, which
                            // becomes the header's jamtakhgh.
                            totDrop += ssp.litakhma;
                            ssp.active = "1";
                            ssp.amani = false;

                            ssp.RDF = detailRDF;
                            spish.subsailfact_pish.Add(ssp);
                            detailRDF++;
                        }

                        // The header totals cover only this order's details, because the
                        // accumulators are declared anew for each order.
                        spish.jamtakhgh = totDrop;
                        spish.tax = totTax;
                        spish.avarez = totAvarez;
                        v.sailfact_pish.Add(spish);
                    }
                    // Numbering reads the current maximum and increments it, so it runs under the
                    // lock together with the save; only callers that share this lock object are
                    // serialized.
                    lock (SubSailFactPishSaveLock)
                    {
                        // With no existing rows, numbering starts after 1, so the first order gets
                        // 2; with a maximum of 500 and two orders, they get 501 and 502.
                        long lastRdf = 1;
                        if (ctx.sailfact_pish.Count() > 0)
                            lastRdf = ctx.sailfact_pish.Max(p => p.shfacfo);
                        foreach (sailfact_pish spish in v.sailfact_pish)
                        {
                            lastRdf++;
                            spish.shfacfo = lastRdf;
                            spish.rdf__ = 1;
                            // Results are added in the same order as the visit's orders, each
                            // pairing a Stamp with its assigned number.
                            result.Add(new VisitResult() { Stamp = spish.Stamp, PishFactorNo = lastRdf });
                        }
                        // Adding the visit also adds its headers and their detail rows through the
                        // navigation collections filled above.
                        ctx.Visits.Add(v);
                        ctx.SaveChanges();
                        ctx.SaveChanges();
                        transaction.Commit();
                    }

                    QuarazoResult quarazoResult = new QuarazoResult();
                    quarazoResult.Type = (int)QuarazoResultType.List;
                    quarazoResult.Status = (int)Errors.Success;
                    var serializer = new JavaScriptSerializer();
                    // The list is serialized to a JSON string and returned with the List result
                    // type and a Success status.
                    quarazoResult.Result = serializer.Serialize(result);
                    return quarazoResult;
                }
                catch (DbEntityValidationException ex)
                {
                    // Entity validation failures from the save are caught before the general catch
                    // and passed to their own BuildQuarazoErrorResult overload.
                    return Util.BuildQuarazoErrorResult(ex);
                }
                catch (Exception ex)
                {
                    return Util.BuildQuarazoErrorResult(ex);
                }

        }
    }
}
