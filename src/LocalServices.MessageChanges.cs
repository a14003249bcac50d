/*
 * Handles service calls that edit, deactivate and hide messages, and that read one value from a
 * customer row. Each method first validates the token with Util.CheckToken and opens a data
 * context through sacEntities.Context(). Only UpdateMessage and DeleteMessage also check the
 * token's GUID against the user. Inside the try blocks, failures are rethrown as faults through
 * FaultMaker.Exception.
 */
using SelreRen.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.ServiceModel.Activation;
using SelreRen.DataAccess;
using System.Data.SqlClient;
using SelreRen.Helper;
using System.Transactions;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;
using Newtonsoft.Json;
namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Overwrites the stored message's dates, text and IsForAll flag, then rebuilds its
        /// SubMessage rows from Message.shmo, all within one transaction. It returns the same DTO
        /// it was given, and First throws if no message has that ID.
        /// </summary>
        public MessageDTO UpdateMessage(MessageDTO Message, SecurityToken token)
        {
            try
            {
                Helper.Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                using (var tran = context.Database.BeginTransaction())
                {
                    var storedMessage = context.Messages.First(o => o.ID == Message.ID);
                    storedMessage.FromDate = Message.FromDate;
                    storedMessage.ToDate = Message.ToDate;
                    storedMessage.Text = Message.Text;
                    storedMessage.IsForAll = Message.IsForAll;
                    context.SaveChanges();
                    // All old rows are removed before the new ones are added, so any IsNotShow
                    // flags are lost. For example, with shmo [5, 7] and old rows for 5 and 9, the
                    // message ends with rows 5 and 7 and default flags.
                    context.SubMessages.RemoveRange(context.SubMessages.Where(o => o.MessageID == Message.ID));
                    context.SaveChanges();
                    var subMessages = Message.shmo.Select(o => new SubMessage() { shmo = o, MessageID = Message.ID }).ToList();
                    context.SubMessages.AddRange(subMessages);
                    context.SaveChanges();
                    // If this Commit is not reached, disposing the transaction rolls back all
                    // three SaveChanges calls.
                    tran.Commit();
                    return Message;
                }
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }


        public bool DeleteMessage(string id, SecurityToken token)
        {
            try
            {
                Helper.Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // A non-numeric id makes long.Parse throw FormatException, which is raised through
                // FaultMaker.
                long MessageID = long.Parse(id);
                var message = context.Messages.First(o => o.ID == MessageID);
                // This is a soft delete: the row stays in the table and is only marked inactive.
                message.Active = false;
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool DontShowMessage(string id, string messageID, SecurityToken token)
        {
            try
            {
                Helper.Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                long shmo = long.Parse(id);
                long MessageID = long.Parse(messageID);
                var subMessage = context.SubMessages.FirstOrDefault(o => o.MessageID == MessageID && o.shmo == shmo);
                // Either flags the existing row or adds a flagged one, so the message is hidden
                // for this shmo even when it had no row.
                if (subMessage != null)
                    subMessage.IsNotShow = true;
                else
                    context.SubMessages.Add(new SubMessage { shmo = shmo, MessageID = MessageID, IsNotShow = true });
                context.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }


        public decimal CustomerMan(string shMO, SecurityToken token)
        {
            Util.CheckToken(token);
            // The token check and this parse run before the try, so their exceptions are not
            // passed through FaultMaker.Exception.
            var shmoInt = int.Parse(shMO);
            var context = sacEntities.Context();
            try
            {
                var cust = context.CUSTOMERS.FirstOrDefault(o => o.SHMO == shmoInt);
                if (cust == null)
                    throw FaultMaker.NotFound();
                return cust.man;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

    }
}
