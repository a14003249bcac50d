/*
 * Returns one JSON snapshot of company data after two gates: the security token must validate,
 * then the data context must pass an access check, and either failure returns an error result
 * early. On success it reads the company row, the active lines, the active anbar entries and the
 * active visitors, each in its own query. The three lists are attached to the company object,
 * which is then serialized into the result's Result string.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using log4net;
using System;
using System.Linq;
using log4net.Config;
using System.Data.SqlClient;
using System.ServiceModel;
using Newtonsoft.Json;
using RestSharp;

using System.ServiceModel.Channels;
using System.IO.Ports;
using System.Security.Policy;
using System.Web.Script.Serialization;
using log4net.Repository.Hierarchy;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {


        #region Receipt


        /// <summary>
        /// On the success path Status is Success and Type is 1, even when no company row was found.
        /// </summary>
        public QuarazoResult CompanyInfo(SecurityToken token)
        {
            SecurityTokenValidationResult validation = Util.SecurityTokenValidation(token);

            if (validation != SecurityTokenValidationResult.Vallid)
            {

                return Util.BuildQuarazoErrorResult(validation);
            }
            else
            {
                var context = sacEntities.Context();
                // The access check runs before any query, so a denied caller causes no database
                // reads.
                if (!Util.HasAccess(context))
                {
                    return Util.GetAccessErrorResult(null);
                }

                // Only the company row with rdf equal to 1 is used; if there is none, company
                // stays null.
                var company = context.Companies.Where(x => x.rdf == 1)
                    .Select(x => new DTOCompany()
                    {
                        CEgh = x.C_egh,
                        CMeli = x.C_meli,
                        CPos = x.C_pos,
                        Name = x.name,
                        Address = x.addre,
                        Tel1 = x.tell1,
                        Tel2 = x.tell2,
                        Logo = x.arm,
                        Fax = x.fax
                    }).FirstOrDefault();

                // LineID is taken from rdf_system; only osystems rows with Active set are
                // returned, and no ordering is applied.
                var lines = context.osystems.Where(x => x.Active)
                    .Select(x => new DTOLine()
                    {
                        Address = x.Address,
                        CEgh = x.c_egh,
                        CPos = x.c_pos,
                        Eteb = x.eteb,
                        Fax = x.fax,
                        LineID = x.rdf_system,
                        Name = x.name_System,
                        ShSabt = x.sh_sabt,
                        Tel1 = x.tel1,
                        Tel2 = x.tel2,
                        kind_f = x.kind_f
                    }).ToList();

             // This is an inner join on rdf_anbar = shanb. An active anbar with no sys_anb row is
             // left out, and one matched by several sys_anb rows appears once per match, each with
             // that row's SysID.
             var anbar = context.anbars.Join(context.sys_anb,   a => a.rdf_anbar, s => s.shanb,  (a,s) => new { a, s })
                                            .Where(x => x.a.Active == true)
                                            .Select(x => new Anbar
                                            {
                                                RdfAnbar = x.a.rdf_anbar,
                                                SysId = x.s.SysID,
                                                Name = x.a.name
                                            })
                                            .ToList();

                // The same inner-join rule holds here, keyed on vis_rdf = shvis. The active flag
                // is a string, and only the exact value "1" counts as active.
                var vis = context.visitors.Join(context.sys_vis, v => v.vis_rdf, s => s.shvis, (v,s) => new  {v, s })

                    .Where(x => x.v.active.Equals("1"))
                    .Select(x => new Visitor
                    {
                        VisName = x.v.vis_name,
                        VisRdf = x.v.vis_rdf,
                        VisCell = x.v.vis_cell,
                        SysId = x.s.SysID
                    }).ToList();

                // The lists are queried even when company is null, but they are then discarded and
                // the result carries no company data.
                if (company != null)
                {
                    company.Lines = lines;
                    company.Anbars = anbar;
                    company.Visitors = vis;
                }


                var result = new QuarazoResult();
                var serializer = new JavaScriptSerializer();
                // The raised limit keeps large payloads, such as a big Logo value or long lists,
                // from exceeding the serializer's default length cap, which would make Serialize
                // throw.
                serializer.MaxJsonLength = 999999999;
                result.Result = serializer.Serialize(company);
                result.Status = (int)Errors.Success;
                result.Type = 1;
                return result;
            }
        }
        #endregion

     
    }
}
