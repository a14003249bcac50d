/*
 * Counts matching rows in the data store and returns the count as JSON inside a QuarazoResult.
 * Each method checks the security token first, then creates a context and checks access through
 * it, and returns an error result early if either check fails. Only after both checks does it run
 * its count query. On success the result carries Type 1, the Success status, and the serialized
 * count.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult FilteredCountKa(SetInfo setInfo, SecurityToken token)
        {
            // The token is checked before any context is created, and any outcome other than
            // Vallid is returned as an error result built from that outcome.
            SecurityTokenValidationResult st = Util.SecurityTokenValidation(token);
            if (st != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(st);
            }
            sacEntities context = sacEntities.Context();

             // The access check needs the context just created, so it must come after
             // sacEntities.Context().
             if (!Util.HasAccess(context))
            {
                return Util.GetAccessErrorResult();
            }

            // The dash-separated text becomes a list of integers, so "3-7-12" gives [3, 7, 12].
            // int.Parse throws on an empty or non-numeric piece, such as the empty piece in
            // "3--7".
            string[] lineNumArray = setInfo._QuarazoNum.Split('-');
            List<int> lineList = new List<int>();
            foreach(string lineNum in lineNumArray)
            {
                lineList.Add(int.Parse(lineNum));
            }
            // Grouping sys_kal by shka yields each shka only once. Without it, an inventory row
            // would be counted once for every matching sys_kal row that shares its shka. Only
            // inventory rows with black_list 0 and active "1" are counted.
            var kalas = from k in context.inventories
                    join s in (from kal in context.sys_kal
                               where lineList.Contains(kal.sysid)
                               group kal by kal.shka into g
                               select new
                                  {
                                      shka = g.Key
                                  })
                    on k.shka equals s.shka
                    where k.black_list == 0 && k.active.Equals("1")
                    select k;
            long? kalaCount = kalas.Count();
            if (!kalaCount.HasValue)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);
            QuarazoResult result = new QuarazoResult
            {
                Type = 1,
                Status = (int)Errors.Success
            };
            // The count is serialized as a bare JSON number, so a count of 42 becomes the string
            // "42".
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result.Result = serializer.Serialize(kalaCount);
            return result;
        }

        /// <summary>
        /// Works like FilteredCountKa but counts every active, non-blacklisted inventory row, with
        /// no line filter.
        /// </summary>
        public QuarazoResult CountKa(SecurityToken token)
        {
            SecurityTokenValidationResult st = Util.SecurityTokenValidation(token);
            if (st != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(st);
            }
            sacEntities context = sacEntities.Context();

            if (!Util.HasAccess(context))
            {
                return Util.GetAccessErrorResult();
            }
            long? kalaCount = (from kal in context.inventories
                               where kal.black_list == 0 && kal.active.Equals("1")
                               select kal).Count();
            if (!kalaCount.HasValue)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);
            QuarazoResult result = new QuarazoResult
            {
                Type = 1,
                Status = (int)Errors.Success
            };
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result.Result = serializer.Serialize(kalaCount);
            return result;
        }

        public QuarazoResult FilteredCountMo(SetInfo setInfo, SecurityToken token)
        {
            SecurityTokenValidationResult st = Util.SecurityTokenValidation(token);
            if (st != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(st);
            }
            sacEntities context = sacEntities.Context();

            if (!Util.HasAccess(context))
            {
                return Util.GetAccessErrorResult();
            }

            // The owner numbers are parsed the same way as the line numbers, with the same
            // exceptions on malformed pieces.
            string[] ownerNumArray = setInfo._ownerNum.Split('-');
            List<int> visList = new List<int>();
            foreach (string vis in ownerNumArray)
            {
                visList.Add(int.Parse(vis));
            }
            // Counts customers with active "1", special "0" and black_list 0 whose vis_rdf is one
            // of the parsed owner numbers.
            long? customerCount = (from c in context.CUSTOMERS
                               where (c.active.Equals("1")
                               && c.special.Equals("0")
                               && (c.black_list == 0))
                               && visList.Contains(c.vis_rdf)
                              select c).Count();
            if (!customerCount.HasValue)
                return Util.BuildQuarazoErrorResult(QuarazoErrors.TableIsEmpty);
            QuarazoResult result = new QuarazoResult
            {
                Type = 1,
                Status = (int)Errors.Success
            };
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            result.Result = serializer.Serialize(customerCount);
            return result;
        }
    }
}
