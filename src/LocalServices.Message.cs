/*
 * Returns the messages that one numeric recipient id may see today, newest ID first. After the
 * token check, the server's date is read through the database context, and a single untracked
 * query filters and maps the messages. Any failure, including a non-numeric id, is rethrown
 * through FaultMaker.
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
        public List<MessageDTO> GetMessage(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var shmo = Convert.ToInt64(id);
                sacEntities db = sacEntities.Context();

                var dateToday = Util.ReturnDateServer(db);
                // Dates are compared as strings, so FromDate and ToDate must use the server date's
                // fixed-width format. A message for everyone is hidden only when this recipient
                // has a sub-message with IsNotShow true. A targeted message needs a sub-message
                // for this recipient whose IsNotShow is not true.
                var result = (from m in db.Messages.Include(n => n.SubMessages).AsNoTracking()
                              where m.Active == true && string.Compare(m.FromDate, dateToday) <= 0 && string.Compare(m.ToDate, dateToday) >= 0 &&
                              ((m.IsForAll == true && !m.SubMessages.Any(n => n.shmo == shmo && n.IsNotShow == true))
                              || (m.IsForAll != true && m.SubMessages.Any(n => n.shmo == shmo && n.IsNotShow != true)))
                              select new MessageDTO
                              {
                                  ID = m.ID,
                                  Text = m.Text,
                                  FromDate = m.FromDate,
                                  ToDate = m.ToDate
                              }).OrderByDescending(o => o.ID).ToList();
                return result;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }


    }
}
