/*
 * Returns one page of active, non-blacklisted inventory items, serialized as a JSON string inside
 * a QuarazoResult. The security token is checked first, then a database context is opened and its
 * access is checked. Each item is left-joined to promotions whose Shkala matches its shka. Each
 * item is then projected into a Kala carrying its stock rows and promotion text. The rows are
 * ordered by Shka before paging, and any exception becomes an error result instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuarazoResult Kalas(string startIndex, string fetchNo,SecurityToken token)
        {
           
            QuarazoResult result = new QuarazoResult();

            try
            {


                #region security token validation
                // Any outcome other than Vallid ends the call before the database is touched.
                var secValidationResult = Helper.Util.SecurityTokenValidation(token);
                if (secValidationResult != SecurityTokenValidationResult.Vallid)
                {
                    return Helper.Util.BuildQuarazoErrorResult(secValidationResult);
                }
                #endregion


                DataAccess.sacEntities ctx = DataAccess.sacEntities.Context();


                if (!Helper.Util.HasAccess(ctx))
                {
                    return Helper.Util.GetAccessErrorResult(null);
                }

                // Entities loaded through this context come back as plain types rather than proxy
                // types.
                ctx.Configuration.ProxyCreationEnabled = false;


                // Non-numeric, null or out-of-range text throws here, and the catch below turns it
                // into an error result.
                int fetchNo_ = int.Parse(fetchNo);
                int startIndex_ = int.Parse(startIndex);

                var baseQuery = ctx.inventories.AsNoTracking();

               

                var invs = ctx.VW_InventoryAnbars.AsNoTracking();

                // Because of the DefaultIfEmpty left join, an item with no promotion yields one
                // Kala with a null PromotionText. An item with two promotions yields two Kala
                // rows, and paging counts each of them.
                var query = baseQuery.Where(inv => inv.black_list == 0
                                                    && inv.active.Equals("1")).SelectMany(inv => ctx.promotions.Where(p => p.Shkala==inv.shka).DefaultIfEmpty(),            
                                                        (inv, p) => new Kala {
                                                        NaKa=inv.naka,                                    
                                                        Coka=inv.coka,
                                                        Shka=inv.shka,
                                                        Active_=inv.active,
                                                        ExpirationDate=inv.ExpirationDate,
                                                        MohVah=inv.mohvah,
                                                        FinalSalePrice=inv.FinalSalePrice,
                                                        GroupRdf=inv.group_rdf,
                                                        MaxTaf=inv.maxtafnaghd,
                                                        VahSanj=inv.vahsanj,
                                                        Bastebandi=inv.bastebandi,
                                                        PAvarez=inv.PAvarez,
                                                        PTax=inv.ptax,
                                                        Active=true,
                                                        ShowOrder=inv.ShowOrder,
                                                        Mojodi=(from invanbar in invs where invanbar.shka==inv.shka  select invanbar).ToList(),
                                                        Prices= inv.forosh_price,
                                                        PromotionText= p.PromotionText,
                                                                                                
                                                        
                                                                                   
                    });




                // LINQ to Entities needs an OrderBy before Skip. With startIndex "20" and fetchNo
                // "10", this returns rows 21 to 30 in Shka order.
                IEnumerable<Kala> fetched = query.OrderBy(kala => kala.Shka).Skip(startIndex_).Take(fetchNo_).ToList();
                

                System.Web.Script.Serialization.JavaScriptSerializer jSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();



                // The serialized list includes each Kala's Mojodi stock rows, since they were
                // materialized with ToList inside the projection.
                result.Result = jSerializer.Serialize(fetched);
                result.Status = (int)Errors.Success;
                result.Type = (int)QuarazoResultType.List;

                

            }
            catch (Exception exc)
            {
                // Token, access and parse failures all return early with their own error result,
                // while unexpected exceptions are wrapped here.
                return Helper.Util.BuildQuarazoErrorResult(exc);
            }
            return result;
        }
    }
}
