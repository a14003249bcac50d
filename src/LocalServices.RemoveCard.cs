/*
 * Implements card, sales-line and customer operations of the network service class, each following
 * the same sequence. The token is checked first, then a context is opened and passed to
 * Util.CheckGUID together with the token's GUID and user, and only then is data read or changed.
 * Every exception raised inside a method, including the not-found faults thrown on purpose, leaves
 * through FaultMaker.Exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    /// <summary>
    /// سرویس های تحت شبکه
    /// </summary>
    public partial class LocalServices: ILocalServices, IShopServices
    {
        #region Card
        /// <summary>
        /// حذف كارت
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public bool RemoveCard(string cardId, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                // int.Parse throws on a non-numeric id such as "abc", and that exception is then
                // passed to FaultMaker.Exception. Here it is parsed before the context is opened,
                // whereas GetCartItem parses after the GUID check.
                int id = int.Parse(cardId);
                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);

                var cardData = db.Cards.FirstOrDefault(a => a.CardID == id);
                    
                if (cardData == null)
                    throw FaultMaker.NotFound();

                // This fixed set of overal_setting ids is loaded and handed with the card to
                // ToolBox.DeleteCardImage. Images are deleted before the row is removed and saved,
                // so if DeleteCardImage throws, the card row stays in the database.
                List<int> ftpSettingIds = new List<int> {324, 325, 326, 335, 336, 327};
                var ftpSettings = db.overal_setting.Where(c => ftpSettingIds.Contains(c.id)).ToList();

                ToolBox.DeleteCardImage(cardData, ftpSettings);
                db.Cards.Remove(cardData);
                db.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                // The NotFound fault thrown above is caught here as well, so callers receive
                // whatever FaultMaker.Exception builds from it.
                throw FaultMaker.Exception(ex);
            }
        }

        /// <summary>
        /// دریافت اطلاعات کارت
        /// </summary>
        /// <param name="cardId"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public CardDTO GetCartItem(string cardId,SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);
                int id = int.Parse(cardId);


                var c = db.Cards.FirstOrDefault(a => a.CardID == id);
                
                if (c == null)
                    throw FaultMaker.NotFound();

                // KalaIDs is stored as a comma-separated string, so "3,7,12" becomes [3, 7, 12],
                // and null or empty becomes an empty list. An empty piece, as in "3,,7" or a
                // trailing comma, makes int.Parse throw, which ends in the catch block.
                return new CardDTO
                {
                    CardID = c.CardID,
                    CardHolderID = c.CardHolderID,
                    ShowOrder = c.ShowOrder,
                    shka = c.shka,
                    ImageURL = c.ImageURL,
                    ImageURLTablet = c.ImageURLTablet,
                    ImageURLMobile = c.ImageURLMobile,
                    Title =c.Title,
                    Link = c.Link,
                    BackgroundColor = c.BackgroundColor,
                    ButtonColor = c.ButtonColor,
                    ButtonTextColor = c.ButtonTextColor,
                    TextColor = c.TextColor,
                    Subtitle = c.Subtitle,
                    ButtonText = c.ButtonText,
                    IsFullBanner = c.IsFullBanner,
                    BrandId = c.BrandID,
                    KalaIDs = string.IsNullOrEmpty(c.KalaIDs)? new List<int>() : c.KalaIDs.Split(',').Select(a=>int.Parse(a)).ToList()
                };
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        #endregion

        #region Sys

        /// <summary>
        /// لیست شعب فعال کاربر
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public List<SaleLine> GetLine(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);

                // Rows are limited to the token's user and to systems whose Active flag is true.
                // Distinct drops identical projected rows, so a system linked to the user more
                // than once appears only once.
                return db.sys_use
                    .Include(a => a.osystem)
                    .Where(a =>a.UserID == token.UserId && a.osystem.Active == true)
                    .Select(h => new SaleLine
                    {
                        SysID = h.SysID,
                        CEgh = h.osystem.c_egh,
                        CPos = h.osystem.c_pos,
                        Name = h.osystem.name_System,
                        Address = h.osystem.Address,
                        Tel1 = h.osystem.tel1,
                        Tel2 = h.osystem.tel2,
                        Fax = h.osystem.fax
                    }).Distinct().ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        #endregion

        #region Customer

        /// <summary>
        /// دریافت لیست مشتریان
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public List<CustomerDTO> GetCustomer(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);

                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);

                // The user's system ids are materialised first so the following Contains can
                // filter sys_cus by that list.
                var userSys = db.sys_use.Where(a => a.UserID == token.UserId).Select(a=>a.SysID).ToList();
                
                // Only customers with active equal to the string "1" pass, and a null black_list
                // counts as 0, so only null or 0 is accepted. Distinct collapses a customer linked
                // to several of the user's systems into one entry.
                return db.sys_cus.Include(a => a.CUSTOMER).Where(a => userSys.Contains(a.SysID) && a.CUSTOMER.active == "1" && (a.CUSTOMER.black_list ?? 0) == 0 ).Select(a => new CustomerDTO
                {
                    Moname = a.CUSTOMER.MONAME,
                    Shmo = a.CUSTOMER.SHMO
                }).Distinct().ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
        #endregion
    }
}
