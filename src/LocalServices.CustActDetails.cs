/*
 * Runs three token-checked queries for the shop service and returns each as a QuarazoResult whose
 * Result holds JSON text. Every method first validates the SecurityToken, then opens a sacEntities
 * context and checks access against it, returning the helper's error result at the first check
 * that fails. CustActDetails looks up one customer act by its number and, based on the act's type
 * code, reads its line items from one of two views into ActDetail rows. MaxShKa and MaxShMo return
 * the largest inventory or customer number, or a TableIsEmpty error when there is nothing to take
 * a maximum of.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using System.Web.Hosting;
using SelreRen.Helper;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Data.Entity.Infrastructure.Design;
using System.Web.Configuration;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;





namespace SelreRen
{
    public partial class LocalServices : ILocalServices , IShopServices
    {
        public QuarazoResult CustActDetails(string act_rdf, SecurityToken token)
        {
            int rdf = 0;
            SecurityTokenValidationResult validation = SelreRen.Helper.Util.SecurityTokenValidation(token);
            if (validation != SecurityTokenValidationResult.Vallid)
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(validation);

            // A null, empty or non-numeric act_rdf names no act, so it gets the missing act's error
            // result. It runs only after the token check, so bad tokens are rejected before any
            // parsing.
            if (!Int32.TryParse(act_rdf, out rdf))
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);

            // The context is created only after the token check passes, and HasAccess is checked
            // against this same context before any query runs.
            sacEntities context = sacEntities.Context();
            if (!SelreRen.Helper.Util.HasAccess(context))
                return SelreRen.Helper.Util.GetAccessErrorResult();
            // The act is looked up by rdf_ alone; FirstOrDefault takes the first returned row, and
            // yields null when there is none.
            var act = context.cust_act.Select(s => new CustAct
            {

                rdf_ = s.rdf_,
                act_bed = s.act_bed,
                act_bes = s.act_bes,
                date = s.date,
                act_dis = s.act_dis,
                act_id = s.act_id,
                ghno = s.ghno,
                shmo = s.shmo

            }
         ).Where(s => s.rdf_ == rdf).FirstOrDefault();


            if (act == null)
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);

            List<ActDetail> result = new List<ActDetail>();
            // act_id picks the source of line items: 20 reads the sales view keyed by the act's
            // ghno, while 21, 17 and 27 read VW_AllBargashti; any other code gets the same error
            // as a missing act.
            if (act.act_id == 20)
            {
                // DiscountPrice is the raw total minus the discounted total, so price_kol 1000 and
                // priceKol_tafif 850 give 150.
                result = context.VW_FORUSH_RizAghlam_Nakhales.Where(cust => cust.shfac == act.ghno).Select(item => new ActDetail
                {
                    Description = item.naka,
                    TotalPrice = item.priceKol_tafif,
                    DiscountPrice = (item.price_kol - item.priceKol_tafif),
                    RawPrice = item.price_kol,
                    DetailCount = item.tedjoz,
                    JozPrice = item.JOZPRICE,
                    UnitCount = item.tedvah
                }).ToList();

            }
            else if (act.act_id == 21 || act.act_id == 17 || act.act_id == 27)
            {
                // Here ghno is matched against sh_sanad, and the act_id filter keeps out rows of
                // the other two codes that share the same number.
                result = context.VW_AllBargashti.Where(cust => cust.sh_sanad == act.ghno && cust.act_id == act.act_id).Select(item => new ActDetail
                {
                    Description = item.naka,
                    TotalPrice = item.kol_price_tafif,
                    DiscountPrice = (item.kol_price - item.kol_price_tafif),
                    RawPrice = item.kol_price,
                    DetailCount = item.tedjoz,
                    JozPrice = item.jozprice,
                    UnitCount = item.tedvah
                }).ToList();
            }
            else
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);


            // An act with no matching rows still succeeds, and its empty list is serialized as [].
            QuarazoResult resultResponse = new QuarazoResult();
            resultResponse.Type = (int)QuarazoResultType.List;
            resultResponse.Status = (int)Errors.Success;
            var serializer = new JavaScriptSerializer();
            resultResponse.Result = serializer.Serialize(result);
            return resultResponse;
        }


        public QuarazoResult MaxShKa(SecurityToken token)
        {
            SecurityTokenValidationResult validation = SelreRen.Helper.Util.SecurityTokenValidation(token);
            if (validation != SecurityTokenValidationResult.Vallid)
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(validation);

            sacEntities context = sacEntities.Context();
            if (!SelreRen.Helper.Util.HasAccess(context))
                return SelreRen.Helper.Util.GetAccessErrorResult();

            // Casting to long? makes Max return null on an empty table instead of throwing, and
            // the next check turns that null into TableIsEmpty.
            long? result = context.inventories.Max(item => (long?)item.shka);
            if (!result.HasValue)
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            QuarazoResult aResult = new QuarazoResult();
            // Type is the literal 1 here, while CustActDetails uses QuarazoResultType.List.
            aResult.Type = 1;
            aResult.Status = (int)Errors.Success;

            var serializer = new JavaScriptSerializer();
            // The serializer writes the bare number, such as 42, as the JSON text.
            aResult.Result = serializer.Serialize(result);

            return aResult;
        }

        public QuarazoResult MaxShMo(SecurityToken token)
        {
            SecurityTokenValidationResult validation = SelreRen.Helper.Util.SecurityTokenValidation(token);
            if (validation != SecurityTokenValidationResult.Vallid)
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(validation);

            sacEntities context = sacEntities.Context();
            if (!SelreRen.Helper.Util.HasAccess(context))
                return SelreRen.Helper.Util.GetAccessErrorResult();

            // The maximum is taken as int? and widened to long?; as in MaxShKa, the nullable cast
            // turns an empty table into null rather than an exception.
            long? result = context.CUSTOMERS.Max(item => (int?)item.SHMO);
            if(!result.HasValue)
                return SelreRen.Helper.Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);

            QuarazoResult aResult = new QuarazoResult();
            aResult.Type = 1;
            aResult.Status = (int)Errors.Success;

            var serializer = new JavaScriptSerializer();
            aResult.Result = serializer.Serialize(result);

            return aResult;
        }

    }
}
