/*
 * Each public method here checks the security token first and returns an error result if it is not
 * valid. The data methods then query the entity context and return a list-type QuarazoResult whose
 * Result is the rows serialized to JSON. AdminSaleReport totals active sale records per date
 * within a range. LoginVisitor matches credentials and hands off to DeviceInfo. GetNotPaidFactors
 * lists flagged records for one shmo with their outstanding amount. GetVisitorPoints merges runs
 * of nearby location samples into single stay points.
 */
using System;
using System.Device.Location;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System.Data.Entity;
using System.Transactions;
using System.Data;
using System.Web.Script.Serialization;
using RestSharp;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult AdminSaleReport(string type, string beginDate, string endDate, SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);
            var bd = int.Parse(type);
            // Both dates must have at least eight characters, split as four, two and two and
            // joined with slashes; shorter input makes Substring throw. The slashed form is what
            // the string comparison against s.date below relies on.
            var begd = beginDate.Substring(0, 4) + "/" + beginDate.Substring(4, 2) + "/" + beginDate.Substring(6, 2);
            var endd = endDate.Substring(0, 4) + "/" + endDate.Substring(4, 2) + "/" + endDate.Substring(6, 2);
            var context = sacEntities.Context();
            if (!Util.HasAccess(context))
                return Util.GetAccessErrorResult(null);
            // Keeps rows whose active is "0" and whose date lies between the bounds, both ends
            // included, by ordinal string comparison. It groups them by date and sums the all
            // column, giving one TotalPrice per Date in ascending order.
            var dictList = context.sailfacts
                .Where(s => s.active.Equals("0") && s.date.CompareTo(begd) >= 0 && s.date.CompareTo(endd) <= 0)
                .OrderBy(s => s.date)
                .GroupBy(s => s.date)
                .Select(g => new { TotalPrice = g.Sum(s => s.all), Date = g.Key }).OrderBy(s => s.Date).ToList();
            if (dictList == null)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.NoCustActToShow);
            else
            {
                QuarazoResult result = new QuarazoResult();
                result.Type = (int)QuarazoResultType.List;
                result.Status = (int)Errors.Success;
                // The anonymous TotalPrice/Date objects become a JSON array string in Result.
                result.Result = new JavaScriptSerializer().Serialize(dictList);
                return result;
            }
        }

        public QuarazoResult LoginVisitor(VisitorLogin visitorLogin, SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);
            else
            {
                // An empty username or password is rejected before any query. Any() on a null
                // string would throw rather than return false.
                if (visitorLogin.Username.Any() == false
                   || visitorLogin.Password.Any() == false)
                    return Util.GetInvalidVisitorErrorResult();
                else
                {
                    sacEntities context = sacEntities.Context();
                    // Username and Password must both match a stored row exactly.
                    SelreRen.DataAccess.visitor vistor = context
                    .visitors
                    .FirstOrDefault
                    (v => v.Username == visitorLogin.Username
                    && v.Password == visitorLogin.Password);
                    // Only a found visitor with a positive vis_rdf counts as logged in. Its id is
                    // passed as a string to DeviceInfo with the same token, and that result is
                    // returned as is.
                    if (vistor != null && vistor.vis_rdf > 0)
                    {
                        return this.DeviceInfo(vistor.vis_rdf.ToString(), token);
                    }
                    return Util.GetInvalidVisitorErrorResult();
                }
            }
        }
        
        public QuarazoResult GetNotPaidFactors(string shMo, SecurityToken token)
        {
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
                return Util.BuildQuarazoErrorResult(validationResult);
            else
            {
                // long.Parse throws on a non-numeric or out-of-range shMo.
                long shMono = long.Parse(shMo);
                sacEntities context = sacEntities.Context();
                // Selects rows with active "0", tasvieh "1", Status 1 and the given shmo. Remain
                // subtracts tdf and MabDaryaftFactor from all_fel, and a null counts as 0. For
                // example, all_fel 1000, tdf 300 and a null MabDaryaftFactor give Remain 700.
                var payment_due = context.sailfacts.Where
                    (p
                    => p.active.Equals("0")
                    && p.tasvieh.Equals("1")
                    && p.Status == 1
                    && p.shmo == shMono).Select(p => new
                    {
                        Date = p.date,
                        SarDate = p.t_date,
                        Shfacfo = p.shfacfo,
                        Total = p.all_fel ?? 0,
                        Remain = (p.all_fel ?? 0) - (p.tdf ?? 0) - (p.MabDaryaftFactor ?? 0)
                    }).ToList();
                if (payment_due == null)
                    return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);
                else
                {
                    QuarazoResult result = new QuarazoResult();
                    result.Type = (int)QuarazoResultType.List;
                    result.Status = (int)Errors.Success;
                    result.Result = new JavaScriptSerializer().Serialize(payment_due);
                    return result;
                }
            }
        }
        
        /// <summary>
        /// Walks the points in input order. Each point starts a cluster made of the following
        /// points that lie within 30 metres of it. A cluster of two or more becomes one location
        /// with the first point's coordinates, the first DT as start and the last DT as end. A lone
        /// point keeps its DT with an end of 0. An empty input yields an empty list.
        /// </summary>
        private List<VisitorLocation> GetVisitorPoints(List<VisitorLocation> _points)
        {
            List<VisitorLocation> enhancedEntitys = new List<VisitorLocation>();
            try
            {
                if (_points.Count() > 0)
                {
                    List<VisitorLocation> bigList = _points.ToList();
                    // FirstList holds the points not yet assigned to a cluster. The current point
                    // is removed first, so the scan below only sees later points.
                    List<VisitorLocation> FirstList = bigList.ToList();
                    for(int visitorIndex = 0; visitorIndex < bigList.Count; visitorIndex++)
                    {
                        System.DateTime dt1 = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                        System.DateTime current = new DateTime(10000 * bigList[visitorIndex].DT + dt1.Ticks);
                        FirstList.Remove(bigList[visitorIndex]);
                        List<VisitorLocation> smallPoints = new List<VisitorLocation>();
                        smallPoints.Add(bigList[visitorIndex]);
                        foreach(VisitorLocation item in FirstList)
                        {
                            var source = new GeoCoordinate(bigList[visitorIndex].Latitude, bigList[visitorIndex].Longitude);
                            var destination = new GeoCoordinate(item.Latitude, item.Longitude);
                            double distance = source.GetDistanceTo(destination);
                            // GetDistanceTo returns metres. If B is 10 m from A and C is 50 m from
                            // A, A's cluster is A and B. The scan stops at C, which then starts
                            // its own cluster.
                            if(distance < 30)
                            {
                                smallPoints.Add(item);
                            }
                            else
                            {
                                break;
                            }
                        }

                        if (smallPoints.Count > 1)
                        {
                            enhancedEntitys.Add(new VisitorLocation(smallPoints[0].Latitude, smallPoints[0].Longitude,smallPoints[0].DT, smallPoints[smallPoints.Count - 1].DT));
                            // Because the scan stops at the first far point, the cluster is the
                            // contiguous run in bigList starting at visitorIndex. Removing those
                            // indices drops the members from FirstList.
                            for (int removeIndex = visitorIndex; removeIndex < visitorIndex + smallPoints.Count; removeIndex++)
                            {
                                FirstList.Remove(bigList[removeIndex]);
                            }
                            // Together with the loop's own increment, this moves the index to the
                            // first point after the cluster.
                            visitorIndex += smallPoints.Count - 1;
                        }
                        else
                        {
                            enhancedEntitys.Add(new VisitorLocation(bigList[visitorIndex].Latitude, bigList[visitorIndex].Longitude, bigList[visitorIndex].DT,0));
                            FirstList.Remove(bigList[visitorIndex]);
                        }
                    }
                }
            }
            catch(Exception){ }
            return enhancedEntitys;
        }
    }
}
