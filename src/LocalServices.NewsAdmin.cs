/*
 * Service operations for listing, reading, creating, editing and deleting news items kept in the
 * data context. Every operation first calls Util.CheckToken on the token. All of them except
 * GetNewsItem also call Util.CheckGUID against a fresh context before reading or writing. Any
 * exception raised inside is passed through FaultMaker.Exception before it leaves the method,
 * including the NotFound faults thrown for missing items. Add, edit and remove also read a fixed
 * set of overal_setting rows and hand them to ToolBox to insert, replace or delete the item's
 * image.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Returns summaries newest first. The rows are materialized with ToList before Select, so
        /// the DTO projection runs in memory and copies only NewsID, Image, Title and Date.
        /// </summary>
        public List<NewsDTO> GetAllNews(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                return context.News.OrderByDescending(n => n.Date).ToList().Select(n => new NewsDTO() { NewsID = n.NewsID, Image = n.Image, Title = n.Title, Date = n.Date }).ToList();
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }
        /// <summary>
        /// Checks the token but not the GUID. It is also the body of NewsItemAdmin, which adds the
        /// GUID check before calling it.
        /// </summary>
        public NewsAddDTO GetNewsItem(string newsId, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                // int.Parse throws on a non-numeric id, and that exception is wrapped by the catch
                // below like any other.
                var newsID = int.Parse(newsId);
                var context = sacEntities.Context();
                // The row is materialized before projection, so the KalaIDs split runs in memory.
                // A stored string such as "12,40" becomes the list [12, 40], while a null or empty
                // string yields null rather than an empty list. IsShop is true exactly when
                // BrandId has a value.
                var result = context.News.Where(n => n.NewsID == newsID).ToList().Select(n => new NewsAddDTO()
                {
                    NewsID = n.NewsID,
                    Image = n.Image,
                    Title = n.Title,
                    Description = n.Description,
                    Date = n.Date,
                    Link = n.Link,
                    ExpireDate = n.ExpireDate,
                    ShowDate = n.ShowDate,
                    IsForAll = n.IsForAll,
                    IsShop = n.BrandId.HasValue,
                    BrandId = n.BrandId,
                    KalaIDs = !string.IsNullOrEmpty(n.KalaIDs) ? n.KalaIDs.Split(',').Select(id => Convert.ToInt32(id)).ToList() : null,
                    Lines = n.LineNews.Select(ln => ln.SysID).ToList(),
                    Customers = n.CustomerNews.Select(cn => cn.Shmo).ToList(),
                    Groups = n.GroupNews.Select(gn => gn.GroupRdfCustomer).ToList()
                }).FirstOrDefault();

                // FirstOrDefault gives null when no row has this id, and that case is reported as
                // a NotFound fault.
                if (result is null)
                    throw FaultMaker.NotFound();

                return result;
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }

        public NewsAddDTO NewsItemAdmin(string newsId, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // Calls the public GetNewsItem, which repeats the token check and opens its own
                // context. A fault from it is wrapped again by this method's catch.
                return GetNewsItem(newsId, token);
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }

        public NewsAddDTO AddNews(NewsAddDTO news, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                var newItem = new News();

                // The new id is the current maximum plus one, or 1 for an empty table. For
                // example, existing ids 3, 7 and 9 give 10.
                var id = context.News.Any() ? context.News.Max(x => x.NewsID) + 1 : 1;
                news.NewsID = id;

                newItem.NewsID = id;
                newItem.Title = news.Title;
                newItem.Description = news.Description;
                // Link is kept only for a plain item. Any non-null KalaIDs list, even an empty
                // one, or a BrandId clears it. With both null, news.Link is stored; with BrandId
                // 5, null is stored.
                newItem.Link = news.KalaIDs != null ? null : (news.BrandId != null ? null : news.Link);
                newItem.Image = news.Image;
                newItem.ExpireDate = news.ExpireDate;
                newItem.IsForAll = news.IsForAll;
                newItem.ShowDate = news.ShowDate;
                newItem.BrandId = news.BrandId;
                // An empty KalaIDs list is stored as null, not as an empty string, which matches
                // how GetNewsItem turns an empty value back into null.
                newItem.KalaIDs = news.KalaIDs != null && news.KalaIDs.Any() ? string.Join(",", news.KalaIDs) : null;

                // Each customer Shmo, group and line SysID becomes one child row attached to the
                // new item. A collection is created only when the incoming list has entries.
                if (news.Customers != null && news.Customers.Any())
                {
                    newItem.CustomerNews = new List<CustomerNew>();
                    foreach (var item in news.Customers)
                    {
                        newItem.CustomerNews.Add(new CustomerNew() { Shmo = item });
                    }
                }

                if (news.Groups != null && news.Groups.Any())
                {
                    newItem.GroupNews = new List<GroupNew>();
                    foreach (var item in news.Groups)
                    {
                        newItem.GroupNews.Add(new GroupNew() { GroupRdfCustomer = item });
                    }
                }

                if (news.Lines != null && news.Lines.Any())
                {
                    newItem.LineNews = new List<LineNew>();
                    foreach (var item in news.Lines)
                    {
                        newItem.LineNews.Add(new LineNew() { SysID = item });
                    }
                }

                // The creation date is always set on the server, and any Date sent by the caller
                // is ignored.
                newItem.Date = Util.GetCurrentShamsiDate();

                // Add, edit and remove use the same six overal_setting ids to fetch the settings
                // that ToolBox needs for the image.
                var ftpSettings = context.overal_setting.Where(o => new List<int>() { 324, 325, 326, 335, 336, 327 }.Contains(o.id)).ToList();

                // ToolBox gets the DTO with NewsID already set to the new id. news.Image is read
                // again afterwards, replacing the value assigned earlier.
                ToolBox.InsertNewsImage(news, ftpSettings);

                newItem.Image = news.Image;

                context.News.Add(newItem);

                // The image step runs before SaveChanges, so a failure while saving happens after
                // the image has already been handed to ToolBox.
                context.SaveChanges();

                // The caller gets back the server-assigned date and id.
                news.Date = newItem.Date;
                news.NewsID = newItem.NewsID;

                return news;
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }

        /// <summary>
        /// Overwrites every editable field of an existing item and replaces its customer, group and
        /// line links wholesale. Date and NewsID are not changed.
        /// </summary>
        public NewsAddDTO EditNews(NewsAddDTO news, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                var storedNews = context.News.FirstOrDefault(n => n.NewsID == news.NewsID);

                if (storedNews == null)
                {
                    throw FaultMaker.NotFound();
                }

                storedNews.Title = news.Title;
                storedNews.Description = news.Description;
                // Same Link rule as in AddNews: a KalaIDs list or a BrandId clears the link.
                storedNews.Link = news.KalaIDs != null ? null : (news.BrandId != null ? null : news.Link);
                storedNews.ExpireDate = news.ExpireDate;
                storedNews.IsForAll = news.IsForAll;
                storedNews.ShowDate = news.ShowDate;
                storedNews.BrandId = news.BrandId;
                storedNews.KalaIDs = news.KalaIDs != null && news.KalaIDs.Any() ? string.Join(",", news.KalaIDs) : null;

                // Existing child rows are removed through their own sets before each collection is
                // replaced, so old links are deleted rather than only detached. A null or empty
                // incoming list leaves the item with no links of that kind.
                if (storedNews.CustomerNews != null && storedNews.CustomerNews.Any()) context.CustomerNews.RemoveRange(storedNews.CustomerNews);
                storedNews.CustomerNews = new List<CustomerNew>();

                if (news.Customers != null && news.Customers.Any())
                {
                    foreach (var item in news.Customers)
                    {
                        storedNews.CustomerNews.Add(new CustomerNew() { Shmo = item });
                    }
                }

                if (storedNews.GroupNews != null && storedNews.GroupNews.Any()) context.GroupNews.RemoveRange(storedNews.GroupNews);
                storedNews.GroupNews = new List<GroupNew>();

                if (news.Groups != null && news.Groups.Any())
                {
                    storedNews.GroupNews = new List<GroupNew>();
                    foreach (var item in news.Groups)
                    {
                        storedNews.GroupNews.Add(new GroupNew() { GroupRdfCustomer = item });
                    }
                }

                if (storedNews.LineNews != null && storedNews.LineNews.Any()) context.LineNews.RemoveRange(storedNews.LineNews);
                storedNews.LineNews = new List<LineNew>();

                if (news.Lines != null && news.Lines.Any())
                {
                    storedNews.LineNews = new List<LineNew>();
                    foreach (var item in news.Lines)
                    {
                        storedNews.LineNews.Add(new LineNew() { SysID = item });
                    }
                }

                // The image is replaced only when a new ImageFile is sent. Otherwise the stored
                // Image is kept, whatever news.Image holds.
                if (!string.IsNullOrEmpty(news.ImageFile))
                {
                    var ftpSettings = context.overal_setting.Where(o => new List<int>() { 324, 325, 326, 335, 336, 327 }.Contains(o.id)).ToList();

                    ToolBox.UpdateNewsImage(news, ftpSettings);

                    storedNews.Image = news.Image;
                }

                context.SaveChanges();

                // The returned DTO is the caller's input, with Image changed only when a new file
                // was processed. Its Date is not refreshed from storage.
                return news;
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }

        /// <summary>
        /// Returns true on success. Every failure, including a bad id or a missing item, surfaces
        /// as a fault instead of false.
        /// </summary>
        public bool RemoveNews(string newsId, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var newsID = int.Parse(newsId);
                var context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                var article = context.News.FirstOrDefault(n => n.NewsID == newsID);

                if (article == null)
                {
                    throw FaultMaker.NotFound();
                }

                var ftpSettings = context.overal_setting.Where(o => new List<int>() { 324, 325, 326, 335, 336, 327 }.Contains(o.id)).ToList();
                // The image is deleted by id before the row is removed. If SaveChanges then fails,
                // the row stays while its image has already been passed to DeleteNewsImage.
                ToolBox.DeleteNewsImage(article.NewsID, ftpSettings);

                context.News.Remove(article);
                context.SaveChanges();

                return true;
            }
            catch (Exception e)
            {
                throw FaultMaker.Exception(e);
            }
        }
    }
}
