/*
 * Reads and creates broadcast or per-student messages stored in Messages, with SubMessages rows
 * linking a message to student numbers (shmo). Each method first validates the SecurityToken
 * through Util and then opens a context from sacEntities.Context(). Any exception, including
 * token, parse and database errors, is rethrown as whatever FaultMaker.Exception builds, so
 * callers see one fault type. InsertMessage writes the parent and its SubMessages rows in a single
 * SaveChanges call.
 */
using SelreRen.Model;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices,IShopServices
    {
        #region Message
        //احضار تمام اطلاعات پیامک برای یک شماره دانشجویی خاص
        public List<MessageDTO> GetMessageHistory(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                // Throws FormatException for non-numeric text, which then goes to the catch below.
                var shmo = Convert.ToInt64(id);
                DataAccess.sacEntities context = DataAccess.sacEntities.Context();
                // Uses the database server's date rather than the web server's clock, so both
                // sides agree on "today".
                string dateToday = Util.ReturnDateServer(context);
                // FromDate is compared as a string, so stored dates must use a format that sorts
                // in date order. ToDate is not checked here. Tracing the filter: an IsForAll
                // message is returned whether or not the student has an IsNotShow row. A targeted
                // message is returned when the student has a row with IsNotShow true or false.
                return
                    context.Messages
                    .Include(p => p.SubMessages)
                    .AsNoTracking()
                    .Where(p =>
                        p.Active == true &&
                        p.FromDate.CompareTo(dateToday) <= 0 &&
                        (
                            p.SubMessages.Any(p1 => p1.shmo == shmo && p1.IsNotShow == true) ||
                            (
                                p.FromDate.CompareTo(dateToday) <= 0 &&
                                (
                                    (
                                        p.IsForAll == true &&
                                        !p.SubMessages.Any(p1 => p1.shmo == shmo && p1.IsNotShow == true)
                                    ) ||
                                    (
                                        p.IsForAll != true &&
                                        p.SubMessages.Any(p1 => p1.shmo == shmo && p1.IsNotShow == false)
                                    )
                                )
                            )
                        )
                    )
                    .Select(p => new MessageDTO
                    {
                        ID = p.ID,
                        Text = p.Text,
                        FromDate = p.FromDate,
                        ToDate = p.ToDate
                    }).OrderByDescending(p=> p.ID).ToList();
            }

            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }

        }
        //احضار یک پیامک با استفاده از کد پیامک
        public MessageDTO GetMessageByID(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var messageID = Convert.ToInt64(id);
                DataAccess.sacEntities context = DataAccess.sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // ToList runs the query before the projection, so mapping happens in memory. The
                // result is null when the ID is missing or the message is inactive.
                return
                    context.Messages.Include(p=>p.SubMessages)
                    .AsNoTracking()
                    .Where(p => p.Active == true && p.ID == messageID).ToList()
                    .Select(p => new MessageDTO
                    {
                        ID = p.ID,
                        Text = p.Text,
                        FromDate = p.FromDate,
                        ToDate = p.ToDate
                    }).FirstOrDefault();
            }

            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        //احضار تمام پیامک های موجود در مدیریت پیامک
        public List<MessageDTO> GetMessageAll(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                DataAccess.sacEntities context = DataAccess.sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // Everything is loaded before the projection because NumberOfRecipient needs the
                // included SubMessages in memory. Results are ordered by FromDate as a string,
                // then by ID descending.
                return
                    context.Messages
                    .Include(p => p.SubMessages)
                    .AsNoTracking()
                    .Where(p => p.Active == true)
                    .ToList()
                    .Select(p => new MessageDTO
                    {
                        ID = p.ID,
                        Text = p.Text,
                        FromDate = p.FromDate,
                        ToDate = p.ToDate,
                        NumberOfRecipient = p.SubMessages.Where(p1 => p.IsForAll == false && p1.IsNotShow == false).Count()
                    })
                    .OrderBy(p => p.FromDate)
                    .ThenByDescending(p => p.ID)
                    .ToList();
            }

            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        /// <summary>
        /// ایجاد پیامک جدید و ذخیره در دیتابیس
        /// </summary>
        /// <param name="Message"></param>
        /// <returns></returns>
        public MessageDTO InsertMessage(MessageDTO Message, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                DataAccess.sacEntities context = DataAccess.sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // One SubMessage is created per entry in Message.shmo, and duplicate numbers
                // produce duplicate rows. A null shmo list makes Select throw. Date comes from the
                // web server's clock, unlike the database date used for reading.
                DataAccess.Message newMessage = new DataAccess.Message
                {
                    FromDate = Message.FromDate,
                    ToDate = Message.ToDate,
                    IsForAll = Message.IsForAll,
                    Text = Message.Text,
                    SubMessages = Message.shmo.Select(c => new SubMessage
                    {
                        Active = true,
                        Date = DateTime.Now,
                        shmo = c,
                        IsNotShow = false
                    }).ToList()
                    ,
                    Active = true
                };

                context.Messages.Add(newMessage);
                // Inserts the message and its SubMessages together. Afterwards, newMessage.ID
                // holds the key the database generated.
                context.SaveChanges();
                // Echoes the saved values back to the caller, including the new ID.
                return new MessageDTO
                {
                    ID = newMessage.ID,
                    Text = newMessage.Text,
                    FromDate = newMessage.FromDate,
                    ToDate = newMessage.ToDate,
                    IsForAll = newMessage.IsForAll,
                    shmo = newMessage.SubMessages.Select(c => c.shmo).ToList()
                };
            }

            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        #endregion
    }
}
