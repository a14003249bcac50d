/*
 * Edits and retires request types. Each method checks the token and then the token's GUID for its
 * user against the database. It loads the row by ID with First, so a missing ID throws, and saves
 * through the same context. Errors are rethrown via FaultMaker.
 */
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
            try
            {
                Util.CheckToken(token);
                sacEntities db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);
                var requestType = db.RequestTypes.First(n => n.ID == RequestType.ID);

                requestType.Name = RequestType.Name;

                db.SaveChanges();
                // Returns the caller's object as given, not a reload of the saved row. Only Name
                // was written.
                return RequestType;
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
                var requestTypeId = int.Parse(id);
                var requestType = db.RequestTypes.First(n => n.ID == requestTypeId);
                // Deletion is soft: the row stays and only Active is cleared.
                requestType.Active = false;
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
