/*
 * Lists and records requests. GetRequests checks the token and GUID, then returns every request
 * joined to its type's name, with no filter or ordering. InsertRequest checks only the token,
 * stamps a new row with the server's date and time, saves it and hands the caller's DTO back. Both
 * wrap failures with FaultMaker.
 */
using SelreRen.Model;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {

        public List<RequestDTO> GetRequests(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);
                // Untracked because the rows are only read and projected into DTOs.
                return (from m in db.Requests.Include(n => n.RequestType).AsNoTracking()
                              select new RequestDTO
                              {
                                  ID = m.ID,
                                  RequestTypeID = m.RequestTypeID,
                                  RequestType = m.RequestType.Name,
                                  Name = m.Name,
                                  Mobile = m.Mobile,
                                  Enail = m.Enail,
                                  Text = m.Text,
                                  DateTime= m.DateTime
                              }).ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        public RequestDTO InsertRequest(RequestDTO Request, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities db = sacEntities.Context();
                // The stamp is the server date and server time joined by an underscore, both
                // obtained through Util with this context.
                var dateTime = Util.ReturnDateServer(db) + "_" + Util.ServerTime(db);
                var newRow = new Request
                {
                    Name = Request.Name,
                    Mobile = Request.Mobile, 
                    Enail = Request.Enail,
                    RequestTypeID = Request.RequestTypeID,
                    Text = Request.Text,
                    DateTime=dateTime
                };

                db.Requests.Add(newRow);
                db.SaveChanges();
                // Only DateTime is copied back. The new row's ID is not set on the returned DTO.
                Request.DateTime=dateTime;
                return Request;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

    }
}
