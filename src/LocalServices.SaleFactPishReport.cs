/*
 * Returns sale pre-invoice line details for one shmo within a date range. After checking the token
 * and access, it parses the inputs and joins pre-invoice headers with their line rows. It then
 * filters the rows, serializes the matches to JSON and gzip-compresses the text into a
 * QuarazoResult.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using SelreRen.Helper;

#endregion

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        #region Shop Services

        /// <summary>
        /// گزارش فاکتور پیش فاکتور فروش
        /// </summary>
        public QuarazoResult SaleFactPishReport(string shMO, string beginDate, string endDate, SecurityToken token)
        {
            #region Security validation
            // Any result other than Vallid returns an error before any parsing or database work.
            SecurityTokenValidationResult securityTokenValidationResult = Util.SecurityTokenValidation(token);
            if (securityTokenValidationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(securityTokenValidationResult);
            #endregion

            // Non-numeric shMO throws here instead of returning an error result.
            int shmo = int.Parse(shMO);
            // Dates arrive as eight digits yyyyMMdd; 20230105 becomes "2023/01/05". Shorter input
            // throws.
            string begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
            string endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);

            sacEntities context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult();

            // Rows join on invoice number shfacfo, one per line row, so TotalPrice and Date repeat
            // across lines of the same invoice. The later Where compares the slash-formatted dates
            // as strings, with both bounds inclusive. Zero-padded yyyy/MM/dd sorts like dates, so
            // "2023/01/05" lies between "2023/01/01" and "2023/01/31".
            var query =
                from factPish in context.sailfact_pish
                join factSubPish in context.subsailfact_pish on factPish.shfacfo equals factSubPish.shfacfo
                select new PishFactorDetail
                {
                    FactNo = factSubPish.shfacfo,
                    TotalPrice = factPish.sumlineall,
                    JozPrice = factSubPish.JOZPRICE,
                    UnitCount = factSubPish.TEDVAH,
                    ShKA = factSubPish.SHKA,
                    Date = factPish.date,
                    Shmo = factPish.shmo
                };
            
            // Date Filters
            var queryResult = query
                .Where(c => c.Shmo == shmo && c.Date.CompareTo(begd) >= 0 && c.Date.CompareTo(endd) <= 0).ToList();
            if (queryResult == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);

            // Convert to return Result
            var result = new QuarazoResult();
            result.Type = (int)SelreRen.QuarazoResultType.IList;
            result.Status = (int)QuarazoStatus.Success;
            var serializer = new JavaScriptSerializer();
            // After the next step, Result holds compressed JSON, so callers must decompress it
            // before deserializing.
            result.Result = serializer.Serialize(queryResult);

            // Compress for sending
            result.Result = GZip.Compress3(result.Result);

            return result;
        }

        #endregion
    }
}
