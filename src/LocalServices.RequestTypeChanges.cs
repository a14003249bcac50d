using SelreRen.Model;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public RequestTypeDTO UpdateRequestType(RequestTypeDTO RequestType, SecurityToken token)
        {
            var f = new
            {
                RequestType = RequestType
            };

            try
            {
                Util.CheckToken(token);
                sacEntities db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);
                var RequestTypeV = db.RequestTypes.First(n => n.ID == f.RequestType.ID);

                RequestTypeV.Name = f.RequestType.Name;

                db.SaveChanges();
                return f.RequestType;
            }

            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool DeleteRequestType(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);
                var f = new
                {
                    RequestTypeID = int.Parse(id)
                };
                var RequestTypeDel = db.RequestTypes.First(n => n.ID == f.RequestTypeID);
                RequestTypeDel.Active = false;
                db.SaveChanges();
                return true;
            }

            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

    }
}
