/*
 * Looks up one record in osystems by numeric system id and returns its contact fields, serialized
 * to JSON, inside a QuarazoResult. The token is validated first, and the database context is
 * opened only after it passes; the access check then uses that context.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Linq;
using System.ServiceModel.Activation;
using Newtonsoft.Json;
using System.Web.Script.Serialization;



namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {

        public QuarazoResult SaleLine(string sysid, SecurityToken token)
        {
            SecurityTokenValidationResult tkRes = Util.SecurityTokenValidation(token);
           
            // Any outcome other than Vallid returns an error before the database is opened.
            if (tkRes != SecurityTokenValidationResult.Vallid)           
                return Util.BuildQuarazoErrorResult(tkRes);

            sacEntities db = sacEntities.Context();
            if (!Util.HasAccess(db))
                return Util.GetAccessErrorResult(null);

            // int.Parse throws on a null or non-numeric sysid; nothing here catches it.
            int sysId = int.Parse(sysid);

            // FirstOrDefault gives null when no row matches, and the result is still marked
            // Success.
            SaleLine saleLine = (from c in db.osystems
                             where c.rdf_system == sysId
                             select new SaleLine ()
                             {
                                 CEgh =c.c_egh,
                                 CPos=c.c_pos,
                                 Name=c.name_System,
                                 Address=c.Address,
                                 Tel1=c.tel1,
                                 Tel2=c.tel2,
                                 Fax=c.fax


                             }).FirstOrDefault();

            var result=new QuarazoResult ();
            var serializer = new JavaScriptSerializer();
               
            result.Result =serializer.Serialize (saleLine);
            result.Status = (int)Errors.Success;
            result.Type = 1;


            return result;
        }

 

}
}
