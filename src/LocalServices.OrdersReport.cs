/*
 * Builds an order-statistics report for one customer code over a date range, returning summary
 * rows either from pre-invoices only or from all sales invoices left-joined to their pre-invoices.
 * The token is checked first, the numeric and date strings are then parsed, and a query on the
 * data context is filtered and materialized with ToList. Only failures raised inside the try block
 * are rethrown through FaultMaker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelreRen.Helper;

using log4net;
using log4net.Config;
using SelreRen.DataAccess;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
		 /// <summary>
		/// نمایش آمار سفارشات
		/// </summary>
		/// <param name="shMO">کد رهگیری مشتری </param>
		/// <param name="type">نوع گزارش گیری که نمایش فاکتور های ثبت شده و یا همه فاکتورها است
		/// 0: پیش فاکتورهای ثبت شده
		/// سایر مقادیر: همه
		/// </param>
		/// <param name="endDate">تاریخ پایان گزارش گیری</param>
		/// <param name="beginDate">تاریخ شروع گزارشگیری</param>
		/// <param name="token">کد امنیتی سفارش دهنده</param>
		/// <returns>اطلاعات آماری فاکتور تاریخ گزارش گیری است</returns>
        public List<PishFactorSum> OrdersReport(string shMO, string type, string beginDate, string endDate, SecurityToken token)
        {
            // The token is checked before any input is parsed.
            Util.CheckToken(token);

            // int.Parse throws on non-numeric or null input, and because this runs outside the try
            // block, that error is not passed through FaultMaker.
            var shmo = int.Parse(shMO);
            var tp = int.Parse(type);
            // Expects at least eight characters in yyyyMMdd form: characters 0-3, 4-5 and 6-7 are
            // joined with slashes, and shorter strings throw.
            var begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
            var endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);

            var Context = sacEntities.Context();
            
            try
            {
                // Status is 0 when the pre-invoice is rejected, 2 when both TaedForush and
                // TaedHesabdari are set, and 1 otherwise. Both branches filter after projecting,
                // comparing Date as text against the slash-formatted bounds, inclusive at both
                // ends.
                if (tp == 0)
                    return Context.sailfact_pish.Select(s => new PishFactorSum()
                    {
                        FactNo = s.shfacfo,
                        FactForooshNo = s.sh_f,
                        Barbari = s.barbari,
                        RawPrice = s.sumlineall,
                        TotalPrice = s.all,
                        Tax = s.tax,
                        Avarez = s.avarez,
                        Shmo = s.shmo,
                        Date = s.date,
                        Status = ((s.Rejected != null && s.Rejected.Value) ? 0 : ((s.TaedForush && s.TaedHesabdari) ? 2 : 1)),
                        Description = s.shfacthand,
                        Message = s.RejectedComment
                    }).Where(f=>f.Shmo==shmo && f.Date.CompareTo(begd)>=0 && f.Date.CompareTo(endd)<=0).ToList();

                else
                    return (from sf in Context.sailfacts
                           join sfp in Context.sailfact_pish on (long?)sf.shfacfo equals sfp.sh_f into sfp2
                           from sfp in sfp2.DefaultIfEmpty()
                           select new PishFactorSum() {
                            // With the left join, a sales invoice that has no pre-invoice whose
                            // sh_f matches gets FactNo 0 and Status 2.
                            FactNo = ((sfp==null)? 0L : sfp.shfacfo),
                            FactForooshNo = sf.shfacfo,
                            Barbari = sf.barbari,
                            RawPrice = sf.sumlineall,
                            TotalPrice = sf.all,
                            Tax = sf.tax,
                            Avarez = sf.avarez,
                            Shmo = sf.shmo,
                            Date = sf.date,
                            Status = ((sfp==null)? 2 : (((sfp.Rejected != null) && sfp.Rejected.Value)? 0 : ((sfp.TaedForush && sfp.TaedHesabdari)? 2 : 1))),
                            Description = sfp.shfacthand ?? "",
                            Message = sfp.RejectedComment ?? ""}).Where(f=>f.Shmo==shmo && f.Date.CompareTo(begd)>=0 && f.Date.CompareTo(endd)<=0).ToList();
            }
            catch (Exception ex)
            {
                // Errors from building or running either query are wrapped by FaultMaker before
                // leaving the method.
                throw FaultMaker.Exception(ex);
            }

        }
	}
}
