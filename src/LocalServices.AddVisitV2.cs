/*
 * Turns a submitted visit and its orders into one stored visit with one pre-invoice per order, all
 * inside a single database transaction. Settings 77 and 78 and the line's Kind 3 and Kind 4 flags
 * are read once and decide the approval fields of every pre-invoice. Each order's lines are
 * checked against warehouse stock, priced, taxed and summed onto their header. Under a lock, the
 * headers get consecutive numbers, and the visit is saved while the customer's cart rows are
 * deleted. The method returns one stamp and number pair per order; any failure rolls back and is
 * rethrown through FaultMaker.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Web;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System.Data.Entity;
using System.ServiceModel.Web;
using Newtonsoft.Json;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public List<VisitResult> AddVisitV2(Visit visit, SecurityToken token)
        {
            // Filled only in the locked save step, so a caller gets either every order's number or
            // an exception.
            List<VisitResult> returnList = new List<VisitResult>();
            long amaliatStatus = 0;
            long visitStatus = 0;
            bool agentTaedForush = false;
            bool agentTaedHesab = false;
            var shopdb = sacEntities.Context();
            // Every read and write below uses this one transaction, and both catch blocks roll it
            // back.
            using (var dbTran = shopdb.Database.BeginTransaction())
            {
                try
                {
                    // First() throws when setting 77 or 78 is missing, which goes to the general
                    // catch. A missing or inactive line row just makes the flag false.
                    amaliatStatus = shopdb.overal_setting.Where(p => p.id == 77).Select(p => p.value).First();
                    agentTaedForush = shopdb.LineManagements.Where(p => p.Kind == 3 && p.LineID == (visit.SysID == 0 ? 1 : visit.SysID)).FirstOrDefault()?.Active ?? false;

                    visitStatus = shopdb.overal_setting.Where(p => p.id == 78).Select(p => p.value).First();
                    agentTaedHesab = shopdb.LineManagements.Where(p => p.Kind == 4 && p.LineID == (visit.SysID == 0 ? 1 : visit.SysID)).FirstOrDefault()?.Active ?? false;

                    var db_visit = new DataAccess.Visit();
                    db_visit.Created = visit.Created;
                    db_visit.Description = visit.Description;
                    db_visit.Duration = visit.Duration;
                    db_visit.SaveLat = visit.SaveLat;
                    db_visit.SaveLng = visit.SaveLng;
                    db_visit.Sent = visit.Sent;
                    db_visit.SentLat = visit.SentLat;
                    db_visit.SentLng = visit.SentLng;
                    db_visit.Shmo = visit.Shmo;
                    db_visit.VisRdf = visit.VisRdf;
                    // The visit row always gets sysid 1, whatever SysID the caller sent.
                    db_visit.sysid = 1;
                    // Created is an epoch value, converted once and reused as each factor's date,
                    // done_date and approval dates.
                    var eventTime = Util.ToLocalDateTime(Util.EpochToDateTime(visit.Created));
                    foreach (var factor in visit.Orders)
                    {
                        var db_factor = new sailfact_pish();
                        db_factor.shmo = visit.Shmo;
                        db_factor.date = eventTime;
                        db_factor.all = factor.TotalPrice;
                        db_factor.sumlineall = factor.RawPrice;
                        db_factor.nah_d_text = "";
                        db_factor.rdf_sarbarg = 0;
                        db_factor.rdf_tahbarg = 0;
                        db_factor.nah_par = 0;
                        db_factor.mod_darsad_vis = 0;
                        db_factor.man_gh = 0;
                        db_factor.tafif = 0;
                        db_factor.FactorType = 5;
                        db_factor.vis_rdf = visit.VisRdf;
                        db_factor.done_date = eventTime;
                        db_factor.gainall = 0;
                        db_factor.ismodify = "";
                        db_factor.isret = "";
                        db_factor.modpar = 0;
                        // Setting 38 is read again for every order and parsed as a long before
                        // being narrowed to int.
                        db_factor.ted_rooz = (int)long.Parse(shopdb.overal_setting.Where(p => p.id == 38).Select(p => p.value).First().ToString());
                        db_factor.active = "";
                        db_factor.panevis = "";
                        db_factor.sh_f = 0;
                        db_factor.taeed = 0;
                        db_factor.taeedUser = "";
                        // Example: amaliatStatus 2 with agentTaedForush false gives the Admin
                        // branch with TaedHesabdari false. With amaliatStatus 1, or 2 with the
                        // flag true, the factor is marked approved by AgentAmaliat at eventTime.
                        if (amaliatStatus == 0 || (amaliatStatus == 2 && !agentTaedForush)) {
                            db_factor.UserTaedHesabdari = "Admin";
                            db_factor.TaedHesabdari = false;
                            db_factor.DateTaedHesabdari = "1389/01/01";
                        }
                        else {
                            db_factor.UserTaedHesabdari = "AgentAmaliat";
                            db_factor.TaedHesabdari = true;
                            db_factor.DateTaedHesabdari = eventTime;
                        }
                        // Same three-way rule as above, but from visitStatus and agentTaedHesab,
                        // and it sets the TaedForush fields.
                        if (visitStatus == 0 || (visitStatus == 2 && !agentTaedHesab)) {
                            db_factor.UserTaedForush = "Admin";
                            db_factor.TaedForush = false;
                            db_factor.DateTaedForush = "1389/01/01";
                        }
                        else {
                            db_factor.UserTaedForush = "AgentAmaliat";
                            db_factor.TaedForush = true;
                            db_factor.DateTaedForush = eventTime;
                        }
                        db_factor.user_f = "0";
                        db_factor.date_f = "1389/01/01";
                        db_factor.man_gh = 0;
                        db_factor.Stamp = factor.Stamp;
                        db_factor.MpKol = factor.MpKol;
                        db_factor.MpIsAuto = factor.MpIsAuto;
                        // First() throws if no visitor has this VisRdf, which aborts the whole
                        // visit.
                        db_factor.USER__ = shopdb.visitors.Where(p => p.vis_rdf == visit.VisRdf).Select(p => p.vis_name).First() + "[پیش‌فاکتور ویزیت]";
                        db_factor.sysid = visit.SysID == 0 ? 1 : visit.SysID;
                        db_factor.barbari = 0;
                        db_factor.shfacthand = factor.Description;
                        db_factor.Rejected = false;
                        // i numbers the lines of this order from 0 as RDF. tax, avarez and
                        // totalDiscount collect the per-line amounts for the header.
                        int i = 0;
                        decimal tax = 0;
                        decimal avarez = 0;
                        decimal totalDiscount = 0;

                        var productsId = factor.Details.Select(p => (long)p.ProductID);
                        // Loads every warehouse row for the order's products, across all
                        // warehouses, with its inventory record; the lines then pick their row by
                        // product and RdfAnbar.
                        var q = shopdb.inventory_anbars.Include(p => p.inventory).Where(p => productsId.Contains(p.shka) ).ToList();
                        var listOfNoStock = new List<NoStackInfo>();
                        var listOfNoStockProductIdAndStock = new List<ProductStock>();

                        // Any warehouse row without an inventory record stops the order at once
                        // with stock 0 for that product. This fault is also caught by the general
                        // handler below, which rolls back and passes it to FaultMaker.Exception.
                        if (q.Any(p => p.inventory == null))
                        {
                            foreach (var detail in q.Where(p => p.inventory == null).ToList())
                            {
                                listOfNoStock.Add(new NoStackInfo
                                {
                                    Message = "هیچ موجودی برای کالای "+ (detail.inventory?.naka ?? detail.shka.ToString()) +" در انبار یافت نشد"
                                });

                                listOfNoStockProductIdAndStock.Add(new ProductStock
                                {
                                    ProductId = detail.shka,
                                    Stock = 0
                                });
                            }
                            throw FaultMaker.NoStocks(listOfNoStockProductIdAndStock, string.Join(" ،", listOfNoStock.Select(p => p.Message).ToList()));
                        }

                        foreach (var detail in factor.Details)
                        {
                            var db_line = new subsailfact_pish();
                            // Requested amount in small units, UnitCount times mohvah plus
                            // DetailCount. Single throws if no warehouse row, or more than one,
                            // matches the product and RdfAnbar.
                            var stockSum = detail.UnitCount * q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).inventory.mohvah + detail.DetailCount;
                            // Available amount in the same units, mohvah times mojkavah plus
                            // mojkajoz. Example: mohvah 12, request 2 and 3 gives 27; stock 2 and
                            // 0 gives 24, so the line is reported short with Stock 24.
                            var mojoodiVahAvvalAndJozAvval = q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).inventory.mohvah * q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).mojkavah + q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).mojkajoz;
                            // A shortfall is only recorded here, so one fault can list every short
                            // line of this order.
                            if (stockSum > mojoodiVahAvvalAndJozAvval)
                            {
                                listOfNoStock.Add(new NoStackInfo
                                {
                                    Message = string.Format("کالای {0} در انبار فقط {1} موجودی دارد", detail.ProductName, q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).mojkavah * q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).inventory.mohvah + q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).mojkajoz)
                                });
                                listOfNoStockProductIdAndStock.Add(new ProductStock
                                {
                                    ProductId = detail.ProductID,
                                    Stock = (q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).mojkavah * q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).inventory.mohvah + q.Single(p => p.shka == detail.ProductID && p.rdf_anbars == detail.RdfAnbar).mojkajoz)
                                });
                            }

                            db_line.SHKA = detail.ProductID;
                            db_line.rdf_anbar = detail.RdfAnbar;
                            db_line.TEDVAH = detail.UnitCount;
                            db_line.TEDJOZ = detail.DetailCount;
                            db_line.JOZPRICE = detail.JozPrice;
                            // The per-unit price comes from CalVahPrice, using the product, both
                            // counts and the part price.
                            db_line.VAHPRICE = CalVahPrice(db_line.SHKA, db_line.TEDVAH, db_line.TEDJOZ, db_line.JOZPRICE);
                            db_line.BASTEBANDI = "";
                            db_line.TEDBASTEBANDI = 0;
                            db_line.LINESUM = detail.RawPrice;
                            db_line.Mp = detail.Mp;
                            // Tax and avarez are applied when the visit sets IsBriraRex or setting
                            // 40 is nonzero. Otherwise both percentages and amounts are 0.
                            if (visit.IsBriraRex || shopdb.overal_setting.Where(p => p.id == 40).Select(p => p.value).First() != 0)
                            {
                                var taxAvarezPers = CalTaxAvarez(db_line.SHKA, shopdb);
                                if (taxAvarezPers.Item1 > 0)
                                {
                                    db_line.Ptax = taxAvarezPers.Item1;
                                    // Example: LINESUM 200000 with Ptax 9 gives Tax 18000. A
                                    // percentage of zero or less stores 0.
                                    db_line.Tax = (db_line.LINESUM * taxAvarezPers.Item1) / 100;
                                }
                                else
                                {
                                    db_line.Ptax = 0;
                                    db_line.Tax = 0;
                                }

                                if (taxAvarezPers.Item2 > 0)
                                {
                                    db_line.Pavarez = taxAvarezPers.Item2;
                                    db_line.Avarez = (db_line.LINESUM * taxAvarezPers.Item2) / 100;
                                }
                                else
                                {
                                    db_line.Pavarez = 0;
                                    db_line.Avarez = 0;
                                }
                            }
                            else
                            {
                                db_line.Ptax = 0;
                                db_line.Tax = 0;
                                db_line.Pavarez = 0;
                                db_line.Avarez = 0;
                            }
                            // Every branch above sets Avarez and Tax, so .Value here does not meet
                            // a null.
                            avarez += db_line.Avarez.Value;
                            tax += db_line.Tax.Value;
                            db_line.LINEGAIN = 0;
                            db_line.ISRET = "";
                            db_line.PERTAFIF = detail.discountPercent;

                            db_line.jozgain = 0;
                            // FindVisPer gives the percentage for this customer and product.
                            db_line.PERVIS = FindVisPer(visit.Shmo, detail.ProductID);
                            db_line.litakhma = detail.DiscountPrice;
                            // The header's jamtakhgh is the sum of the lines' DiscountPrice
                            // values.
                            totalDiscount += db_line.litakhma;
                            db_line.active = "1";
                            db_line.amani = false;
                            db_line.RDF = i;

                            db_factor.subsailfact_pish.Add(db_line);
                            i++;
                        }
                        // Raised after all lines are built, so the fault lists every shortfall of
                        // this order. Earlier orders in the same visit are not saved either.
                        if(listOfNoStock.Any())
                                throw FaultMaker.NoStocks(listOfNoStockProductIdAndStock, string.Join(" ،",  listOfNoStock.Select(p=>p.Message).ToList()));



                        db_factor.jamtakhgh = totalDiscount;
                        db_factor.tax = tax;
                        db_factor.avarez = avarez;
                        // Factors are attached to the visit and only inserted when the visit is
                        // added below.
                        db_visit.sailfact_pish.Add(db_factor);
                    }
                    // Reading the maximum shfacfo and saving run under SubSailFactPishSaveLock, so
                    // callers sharing that lock cannot hand out the same number twice.
                    lock (SubSailFactPishSaveLock)
                    {
                        long lastFacNo = 1;
                        // An empty table starts from 1, so the first factor ever gets number 2.
                        if (shopdb.sailfact_pish.Count() > 0)
                        {
                            lastFacNo = shopdb.sailfact_pish.Max(p => p.shfacfo);
                        }
                        // Example: with a current maximum of 500 and two orders, the factors get
                        // 501 and 502 in order, each paired with its Stamp in the result.
                        foreach (var item in db_visit.sailfact_pish)
                        {
                            lastFacNo++;
                            item.shfacfo = lastFacNo;
                            item.rdf__ = 1;

                            returnList.Add(new VisitResult
                            {
                                Stamp = item.Stamp,
                                PishFactorNo = lastFacNo,
                            });
                        }

                        shopdb.Visits.Add(db_visit);
                        // The customer's cart rows are deleted in the same SaveChanges and
                        // transaction as the visit insert, so they stay if the save fails.
                        shopdb.CustomerCarts.RemoveRange(shopdb.CustomerCarts.Where(p => p.Shmo == visit.Shmo));
                        shopdb.SaveChanges();


                        // Commit happens inside the lock, so the next caller's maximum already
                        // includes these numbers.
                        dbTran.Commit();
                    }

                    return returnList;
                }
                catch (DbEntityValidationException dbEx)
                {
                    // Validation errors are handled separately only to pass the typed exception to
                    // FaultMaker.Exception.
                    dbTran.Rollback();
                    throw FaultMaker.Exception(dbEx);
                }
                catch (Exception ex)
                {
                    // Also catches the stock faults thrown above, so they too are rolled back and
                    // passed through FaultMaker.Exception.
                    dbTran.Rollback();
                    throw FaultMaker.Exception(ex);
                }
            }
        }
    }
}
