/*
 * Builds the device setup payload for one visitor and returns it as a JSON string inside a
 * QuarazoResult. The security token is checked first, then database access, and either failure
 * returns an error result before any data is read. The visitor's DeviceSettings row is projected
 * into a SetInfo, and company details and shared reference lists are loaded from the same context.
 * The company and lists are nested into that SetInfo only when both exist.
 */
using System;
using System.Linq;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// visitorId must be a decimal integer string, because it is passed to int.Parse below and
        /// that call throws on anything else.
        /// </summary>
        public QuarazoResult DeviceInfo(string visitorId, SecurityToken token)
        {
            var result = new QuarazoResult();

            // Token validation runs before the context is created, so a rejected token never
            // touches the database.
            var validationResult = Util.SecurityTokenValidation(token);
            if (validationResult != SecurityTokenValidationResult.Vallid)
            {
                return Util.BuildQuarazoErrorResult(validationResult);
            }
            sacEntities context = sacEntities.Context();

            // The access check needs the live context, which is why it comes after context
            // creation rather than alongside the token check.
            if (!Util.HasAccess(context))
            {
                return Util.GetAccessErrorResult(null);
            }

            //overall setting
            string imageBasePath = context.overal_setting.Where(p => p.id == 327).Select(p => p.dis).FirstOrDefault();
            string imageServer = context.overal_setting.Where(p => p.id == 336).Select(p => p.dis).FirstOrDefault();
            // Joins the two setting values with a slash, for example "srv" and "img" give
            // "srv/img". A missing setting becomes an empty string in the concatenation, so the
            // result can start or end with the slash.
            string imageBaseUrl = imageServer + "/" + imageBasePath;
            //overall setting

            //company 
            DTOCompany company = context.Companies.Where(c => c.rdf == 1).Select(p => new DTOCompany
            {
                CEgh = p.C_egh,
                CMeli = p.C_meli,
                CPos = p.C_pos,
                Name = p.name,
                Address = p.addre,
                Tel1 = p.tell1,
                Tel2 = p.tell2,
                Logo = p.arm,
                Fax = p.fax,
                BaseImageUrl = imageBaseUrl
            }).FirstOrDefault();
            //company
            var visitorRdf = int.Parse(visitorId);
            // Selects the settings rows whose VisitorId equals the parsed id. Nothing runs until
            // FirstOrDefault below, which takes the first match or yields null when the visitor
            // has no row.
            var filter = context.DeviceSettings.Where(p => p.VisitorId == visitorRdf);

            // _carrierNum echoes the requested visitor id as text and _ActiveLine is always empty.
            // Every other field is copied from the DeviceSettings row.
            var info = filter.Select(p => new SetInfo
            {
                _serverAdd = p.DefaultServer,
                serversList = p.ServersList,
                serverNamesList = p.ServerNamesList,
                _ownerNum = p.OwnersList,
                _QuarazoNum = p.LinesList,
                _InventoryNum = p.InventoryList,
                _carrierNum = visitorRdf.ToString(),
                _ActiveLine = "",
                defaultPriceGrp = p.DefaultPriceGrp,
                PriceGrpType = p.PriceGrpType,
                VisitRangeLimit = p.VisitRangeLimit,
                mojoodiType = p.MojoodiType,
                PrintCount = p.PrintCount,
                timeF = p.TrackingTimeDiff,
                displacement = p.TrackingDisplacementDiff,
                ActsLimit = p.ActsLimit,
                NewVis4NoLoc = p.NewVis4NoLoc,
                VisitHasLocation = p.VisitHasLocation,
                discountApply = p.DiscountApply,
                jozChange = p.JozChange,
                sendLoc = p.SendLoc,
                isRoozMasir = p.RoozMasir,
                SelectByMasir = p.SelectByMasir,
                MaxAllowedSyncDays = p.MaxAllowedSyncDays,
                VisitorSeeIP = p.VisitorSeeIP,
                hasAccessPishDaryaft = p.HasAccessPishDaryaft,
                hasAccessPishFactor = p.HasAccessPishFactor,
                hasAccessRahyab = p.HasAccessRahyab,
                VisitSendTimeLimit = p.VisitSendTimeLimit,
                canChangeLoc = p.canChangeLoc,
                OutOfStockOrder = p.OutOfStockOrder,
                ShowAllInventoriesSum = p.ShowAllInventoriesSum
            }).FirstOrDefault();

            // Lines, banks, bank names and payment times are not filtered by visitor, so every
            // caller receives the same lists.
            var lines = context.osystems.Where(p => p.Active).Select(p => new DTOLine
            {
                Address = p.Address,
                CEgh = p.c_egh,
                CPos = p.c_pos,
                Eteb = p.eteb,
                Fax = p.fax,
                LineID = p.rdf_system,
                Name = p.name_System,
                ShSabt = p.sh_sabt,
                Tel1 = p.tel1,
                Tel2 = p.tel2,
                kind_f = p.kind_f
            }).ToList();
            // The inner join emits one Anbar per matching sys_anb row. An anbar linked to two
            // systems therefore appears twice, once with each SysId, and an anbar with no link is
            // dropped.
            var anbars = (from a in context.anbars
                          join s in context.sys_anb
                              on a.rdf_anbar equals s.shanb
                          where a.Active == true
                          select new
                          {
                              a,
                              s
                          }).Select(p => new Anbar
                          {
                              RdfAnbar = p.a.rdf_anbar,
                              SysId = p.s.SysID,
                              Name = p.a.name
                          }).ToList();
            // Visitors are paired with sys_vis the same way, so a visitor yields one entry per
            // linked SysId. Only rows whose active value is the string "1" are kept.
            var visitors = (from v in context.visitors
                            join s in context.sys_vis
                                on v.vis_rdf equals s.shvis
                            where v.active.Equals("1")
                            select new
                            {
                                v,
                                s
                            }).Select(p => new Visitor
                            {
                                VisName = p.v.vis_name,
                                VisRdf = p.v.vis_rdf,
                                VisCell = p.v.vis_cell,
                                SysId = p.s.SysID
                            }).ToList();
            // Each bank's Name combines BANKNAME and SHOBE, for example "X" and "Y" become "X: Y".
            var banks = context.BANKs.Where(b => b.Active == true)
                    .Select(p => new Bank
                    {
                        Rdf = p.RDF,
                        Name = p.BANKNAME + ": " + p.SHOBE
                    }).ToList();


            var bankNames = context.BANK_NAME.Where(p => p.Active == true)
                .Select(p => new BankName
                {
                    Rdf = p.RDF,
                    Name = p.NAMES
                }).ToList();


            // Payment times carry no Active filter, and a null TedRooz becomes 0 days.
            var paymentTimes = context.SaleFactTasviehs.Select(p => new PaymentTime
            {
                Rdf = p.TasviehID,
                Days = p.TedRooz ?? 0,
                Name = p.Description
            }).ToList();

            // The lists are attached only when the company row with rdf 1 and the visitor's settings
            // exist. Otherwise DTOCompany is left unset in the output.
            if (company != null && info != null)
            {
                // These lists are queried even when this branch is skipped; they are then simply
                // left out of the output.
                company.Lines = lines;
                company.Anbars = anbars;
                company.Visitors = visitors;
                company.BankNames = bankNames;
                company.Banks = banks;
                company.PaymentTimes = paymentTimes;

                info.DTOCompany = company;
            }
            var serializer = new JavaScriptSerializer();
            // The limit is raised above JavaScriptSerializer's default, which makes Serialize
            // throw once the JSON exceeds it.
            serializer.MaxJsonLength = 999999999;
            // When no settings row exists, info is null and the payload is the JSON text "null",
            // yet Status is still Success.
            result.Result = serializer.Serialize(info);
            result.Status = (int)Errors.Success;
            result.Type = 1;
            return result;
        }
    }
}
