/*
 * Serves the touch client's operations from one partial LocalServices class: banner card lists, a
 * landing payload and a side menu, role menus, SMS sign-up with code verification, customer polls,
 * price-history import, app update checks, and broadcast or targeted messages. Each operation
 * opens its own entity context in a using block, so no database state is shared between calls, and
 * any lazy navigation read must happen before that block ends. Caller identity comes from the
 * Authorization request header, which Services.ValidateTokenCode turns into a token object. Its
 * UserID is matched against CUSTOMER.RDFSecurityToken or written as the owner of an answer.
 * VerifyActiveCode succeeds only for a number and code that already have an Invitation row with no
 * ApproveDate. The customer poll reads return data only after polls and questions exist, for
 * example through AddPoll and AddQuestion.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Validation;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Web;
using SelreRen.DataAccess;
using SelreRen.Model;
using SelreRen.methods;
using Newtonsoft.Json;
using RestSharp;
using static SelreRen.enums;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        #region PollCard

        /// <summary>
        /// Builds the home banner list. Holders of type MainBanners are read into memory with
        /// ToList, so the nested card projection runs as LINQ to Objects over each holder's Cards
        /// collection while db is still open. Cards are sorted by ShowOrder from highest to lowest.
        /// Holders keep the order the query returns, and Take(3) keeps only the first three after
        /// everything has been projected.
        /// </summary>
        public List<CardHolderDTO> GetHomePollCardsList()
        {
            using (var db = new rahkaranEntities())
            {
                // KalaIDs holds comma-separated integers: "3,17,42" becomes [3, 17, 42], and null
                // or empty gives an empty list. Any piece that is not an integer, including the
                // empty piece left by a trailing comma, makes Convert.ToInt32 throw a
                // FormatException that aborts the whole call.
                return db.CardHolders.Where(w=>w.CardType == CardType.MainBanners).ToList().Select(i => new CardHolderDTO
                {
                    CardHolderID = i.CardHolderID,
                    ShowOrder = i.ShowOrder,
                    Title = i.Title,
                    CardType = i.CardType,
                    Cards = i.Cards.OrderByDescending(j => j.ShowOrder).Select(j => new CardDTO
                    {
                        CardID = j.CardID,
                        CardHolderID = j.CardHolderID,
                        ShowOrder = j.ShowOrder,
                        shka=j.shka,
                        ImageURL = j.ImageURL,
                        ImageURLTablet = j.ImageURLTablet,
                        ImageURLMobile = j.ImageURLMobile,
                        Title = j.Title,
                        Link = j.Link,
                        BackgroundColor = j.BackgroundColor,
                        ButtonColor = j.ButtonColor,
                        ButtonTextColor = j.ButtonTextColor,
                        TextColor = j.TextColor,
                        Subtitle = j.Subtitle,
                        ButtonText = j.ButtonText,
                        IsFullBanner = j.IsFullBanner,
                        BrandId = j.BrandID,
                        KalaIDs = string.IsNullOrEmpty(j.KalaIDs) ? new List<int>() : j.KalaIDs.Split(',').Select(s => Convert.ToInt32(s)).ToList(),
                    }).ToList(),
                }).ToList().Take(3).ToList();
            }
        }

        /// <summary>
        /// Uses the same projection as GetHomePollCardsList but selects holders whose CardType
        /// equals 1 and returns all of them with no count limit. KalaIDs parsing throws a
        /// FormatException in the same cases.
        /// </summary>
        public List<CardHolderDTO> GetProductPollCardsList()
        {
            using (var db = new rahkaranEntities())
            {
                return db.CardHolders.Where(w => w.CardType == 1).ToList().Select(i => new CardHolderDTO
                {
                    CardHolderID = i.CardHolderID,
                    ShowOrder = i.ShowOrder,
                    Title = i.Title,
                    CardType = i.CardType,
                    Cards = i.Cards.OrderByDescending(j => j.ShowOrder).Select(j => new CardDTO
                    {
                        CardID = j.CardID,
                        CardHolderID = j.CardHolderID,
                        ShowOrder = j.ShowOrder,
                        shka = j.shka,
                        ImageURL = j.ImageURL,
                        ImageURLTablet = j.ImageURLTablet,
                        ImageURLMobile = j.ImageURLMobile,
                        Title = j.Title,
                        Link = j.Link,
                        BackgroundColor = j.BackgroundColor,
                        ButtonColor = j.ButtonColor,
                        ButtonTextColor = j.ButtonTextColor,
                        TextColor = j.TextColor,
                        Subtitle = j.Subtitle,
                        ButtonText = j.ButtonText,
                        IsFullBanner = j.IsFullBanner,
                        BrandId = j.BrandID,
                        KalaIDs = string.IsNullOrEmpty(j.KalaIDs) ? new List<int>() : j.KalaIDs.Split(',').Select(s => Convert.ToInt32(s)).ToList(),
                    }).ToList(),
                }).ToList();
            }
        }


        /// <summary>
        /// Returns the current customer's side menu as a Json.NET JObject. getCustomerSideMenu
        /// builds the typed tree, which is serialized to a JSON string and parsed back, so the
        /// caller gets a generic JSON object keyed by the DataMember names.
        /// </summary>
        public object GetStaticMenu()
        {
            var sideMenu = getCustomerSideMenu();
            var menu = JsonConvert.SerializeObject(sideMenu);
            return Newtonsoft.Json.Linq.JObject.Parse(menu);
        }

        /// <summary>
        /// Returns a JSON array built from overall_setting rows 327 and 336, with the value of
        /// setting 124 attached to each element as baseImageUrl.
        /// </summary>
        public object GetLanding()
        {
            using (var db = new rahkaranEntities())
            {
                // Setting 124 is loaded and its value is read in memory; when the row is missing,
                // baseImageUrl falls back to 0.
                var setting = db.overal_setting.Where(i => i.id == 124).ToList();
                var baseImageUrl = setting.FirstOrDefault(i => i.id == 124)?.value ?? 0;

                // The query yields one anonymous object per matching row, not one merged object.
                // Row 327 fills only qrcode and row 336 fills only footer, leaving the other null,
                // so two rows give [{qrcode: x, footer: null, ...}, {qrcode: null, footer: y,
                // ...}]. baseImageUrl enters the SQL projection as a captured constant.
                var items = db.overal_setting.Where(i => i.id == 327 || i.id == 336).Select(i => new
                {
                    qrcode = i.id == 327 ? i.dis : null,
                    footer = i.id == 336 ? i.dis : null,
                    baseImageUrl = baseImageUrl
                });

                // The query runs here, when Json.NET enumerates it inside the open using block.
                // The string is then parsed back into a JArray for the untyped return.
                var data = JsonConvert.SerializeObject(items);
                return Newtonsoft.Json.Linq.JArray.Parse(data);
            }
        }

        #endregion

        #region GetAccessMenus

        /// <summary>
        /// Returns the caller's role menu by passing the token's UserID and the accesLine list to
        /// the context's GetAllApplicationRoles call.
        /// </summary>
        public ResultDTO<List<ApplicationRoleTransDTO>> GetAllApplicationRoles(List<int> accesLine)
        {
            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);


            // This token rule is shared with the poll and message reads. A missing or invalid
            // token fails, and a UserID of zero or less fails unless UserType is 2, so a type-2
            // token passes even with UserID 0.
            if (tokenObject == null || (tokenObject.UserID <= 0 && tokenObject.UserType != 2))
            {
                // A failure carries style Failed with mood Happy and no message, and result stays
                // null.
                return new ResultDTO<List<ApplicationRoleTransDTO>>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Happy
                };
            }

            using (rahkaranEntities db = new rahkaranEntities())
            {
                // Each returned row is copied field by field, navigation members included. ToList
                // runs inside the using block, so those members are read before the context is
                // disposed.
                return new ResultDTO<List<ApplicationRoleTransDTO>>()
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = db.GetAllApplicationRoles(tokenObject.UserID, accesLine).Select(x => new ApplicationRoleTransDTO
                    {
                        ID = x.ID,
                        iconAppID = x.iconAppID,
                        ParentID = x.ParentID,
                        subSystemID = x.subSystemID,
                        availableInPortal = x.availableInPortal,
                        availableInPebble = x.availableInPebble,
                        availableInCustomer = x.availableInCustomer,
                        Name = x.Name,
                        Icon = x.Icon,
                        Priority = x.Priority,
                        ApplicationRole1 = x.ApplicationRole1,
                        Application = x.Application,
                        Permission = x.Permission,
                        Icon1 = x.Icon1,
                        link = x.link,
                        Updateurl = x.Updateurl
                    }).ToList()
                };
            }
        }

        /// <summary>
        /// Lists every ApplicationRole flagged availableInCustomer, without any token check. The
        /// Where and the projection are translated into one SQL query.
        /// </summary>
        public List<ApplicationRoleTransDTO> GetAllApplicationRolesCustomer()
        {
            using (rahkaranEntities db = new rahkaranEntities())
            {
                return db.ApplicationRoles
                    .Where(w=>w.availableInCustomer)
                    .Select(x => new ApplicationRoleTransDTO
                {
                    ID = x.ID,
                    iconAppID = x.iconAppID,
                    ParentID = x.ParentID,
                    subSystemID = x.subSystemID,
                    availableInPortal = x.availableInPortal,
                    availableInPebble = x.availableInPebble,
                    availableInCustomer = x.availableInCustomer,
                    Name = x.Name,
                    Icon = x.Icon,
                    Priority = x.Priority ,
                    ApplicationRole1 = x.ApplicationRole1,
                    Application = x.Application,
                    Permission = x.Permission,
                    Icon1 =  x.Icon1,
                    link =  x.link,
                    Updateurl =x.Updateurl
                }).ToList();
            }
        }

        /// <summary>
        /// Sends an activation SMS only to a well-formed mobile number that belongs to an approved
        /// customer, and wraps the outcome of CustomMethods.SendActiveCode in a ResultDTO.
        /// </summary>
        public ResultDTO<bool> SendActiveCode(string CellNumber)
        {
            #region ValidateMobileNumber

            // A value must be exactly 11 characters long and begin with "09". A 10-character
            // value, or one beginning with a "+" country prefix, fails. The characters after the
            // prefix are not checked to be digits, and a null CellNumber throws before this test
            // can fail.
            if (!CellNumber.StartsWith("09") || CellNumber.Length != 11)
                return new ResultDTO<bool>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Sad,
                    message = MainMessages.isInvalidMobileNumber
                };

            #endregion

            using (var db = new rahkaranEntities())
            {
                #region ValidateMobileNumberInCustomerTable

                // Only the first customer row with this Mobile is checked. A number with no
                // customer, or whose customer has Approved equal to false, gets
                // notFound_Or_ApprovedCustomer.
                var customer = db.CUSTOMERs.FirstOrDefault(i => i.Mobile == CellNumber);

                if (customer == null || customer.Approved == false)
                    return new ResultDTO<bool>()
                    {
                        style = enuActionResultState.Failed,
                        mood = enuMood.Sad,
                        message = MainMessages.notFound_Or_ApprovedCustomer
                    };

                #endregion

                #region SendActiveCodeBySms

                // The SMS step's Succeed flag decides the style. Its Message is passed through in
                // both outcomes, and its Result only on success.
                var res = CustomMethods.SendActiveCode(CellNumber);
                if (res.Succeed)
                    return new ResultDTO<bool>()
                    {
                        style = enuActionResultState.Succeed,
                        mood = enuMood.Happy,
                        message = res.Message,
                        result = res.Result
                    };
                return new ResultDTO<bool>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Sad,
                    message = res.Message
                };

                #endregion
            }
        }

        /// <summary>
        /// Checks an SMS code and returns a customer security token. It either activates an
        /// existing customer or creates a new one through SaveCustomerData.
        /// </summary>
        public ResultDTO<string> VerifyActiveCode(string CellNumber, string Code)
        {

            // When the request already carries a valid token whose UserID is some customer's
            // RDFSecurityToken, the call fails with a fixed message before the number or the code
            // is examined.
            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);
            if (tokenObject != null)
            {
                using (var db = new rahkaranEntities())
                {

                    var isVerify = db.CUSTOMERs.Any(i => i.RDFSecurityToken == tokenObject.UserID);
                    if (isVerify)
                    {
                        return new ResultDTO<string>()
                        {
                            style = enuActionResultState.Failed,
                            mood = enuMood.Sad,
                            message = "ارسال مجدد درخواست"
                        };
                    }

                }
            }
            #region ValidateMobileNumber

            // Applies the same 11-character, "09"-prefix rule as SendActiveCode.
            if (!CellNumber.StartsWith("09") || CellNumber.Length != 11)
                return new ResultDTO<string>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Sad,
                    message = MainMessages.isInvalidMobileNumber
                };

            #endregion

            using (var db = new rahkaranEntities())
            {
                #region ValidateTripleObjects

                // The code, the number and an empty ApproveDate must all match one Invitation row.
                // An invitation that has already been used (ApproveDate set), or a code sent to
                // another number, is rejected as invalidActiveCode.
                var invitation = db.Invitations.FirstOrDefault(i =>
                    i.Code == Code && i.CellNumber == CellNumber && i.ApproveDate == null);



                if (invitation == null)
                    return new ResultDTO<string>()
                    {
                        style = enuActionResultState.Failed,
                        mood = enuMood.Sad,
                        message = MainMessages.invalidActiveCode
                    };

                #endregion

                #region ValidateMobileNumberInCustomerTable

                // Existing-customer path: only a customer whose RDFSecurityToken is still null is
                // activated here. SHMO is copied into RDFSecurityToken and the invitation is
                // stamped with the current local time, and both changes are saved in one
                // SaveChanges call.
                var customer = db.CUSTOMERs.FirstOrDefault(i => i.Mobile == CellNumber);

                if (customer != null)
                    if (customer.RDFSecurityToken == null)
                    {
                        customer.RDFSecurityToken = customer.SHMO;
                        invitation.ApproveDate = DateTime.Now;
                        try
                        {
                            // A DbEntityValidationException is raised before any SQL runs, so both
                            // changes stay unsaved and the call returns an update-failed message.
                            // Any other exception propagates.
                            db.SaveChanges();
                        }
                        catch (DbEntityValidationException e)
                        {
                            return new ResultDTO<string>()
                            {
                                style = enuActionResultState.Failed,
                                mood = enuMood.Sad,
                                message = "خطا در بروزرسانی اطلاعات"
                            };
                        }
                        // The token is issued from the customer's MONAME and SHMO with the "C"
                        // argument. The new-customer path below passes the same kind of arguments.
                        var securityToken = Services.GetSecurityToken(customer.MONAME, customer.SHMO, "C");

                        return new ResultDTO<string>()
                        {
                            style = enuActionResultState.Succeed,
                            mood = enuMood.Happy,
                            message = MainMessages.successfulVerifyActiveCode,
                            result = securityToken
                        };
                    }

                #endregion

                // New-customer path, reached when no customer has this Mobile or the one found
                // already has a token. Setting row objid 523 is read with raw SQL, and
                // SingleOrDefault throws if more than one row matches.
                var object_523 = db.settings.SqlQuery("Select * from setting where objid=523").SingleOrDefault();
                if (object_523 == null)
                    return new ResultDTO<string>
                    {
                        style = enuActionResultState.Failed,
                        mood = enuMood.Sad,
                        message = MainMessages.invalidSettingObject523,
                    };

                // VAL is converted to an int. Single then throws unless exactly one GroupNews row
                // has that GroupRdfCustomer, and that row's FirstLevelGroupID is passed to
                // SaveCustomerData.
                var customerGroupRdf = Convert.ToInt32(object_523.VAL);
                var group = db.GroupNews.Single(s => s.GroupRdfCustomer == customerGroupRdf);

                // SaveCustomerData receives the number, the code and the group id and returns a
                // value that is then matched against MONAME. FirstOrDefault yields null when the
                // call returns no row.
                var cusId = db.SaveCustomerData(CellNumber, Code, group.FirstLevelGroupID).FirstOrDefault();

                var cus = db.CUSTOMERs.FirstOrDefault(f => f.MONAME == cusId);
                // RDFSecurityToken is set to SHMO, as on the existing-customer path. When no
                // customer matches, nothing changes and the token below is issued with SHMO 0.
                if (cus != null)
                    cus.RDFSecurityToken = cus.SHMO;

                db.SaveChanges();

                var customerToken = Services.GetSecurityToken(cusId, cus?.SHMO ?? 0, "C");

                return new ResultDTO<string>()
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    message = "Action Done Successfully",
                    result = customerToken
                };
            }
        }

        #endregion


        #region Menu
        /// <summary>
        /// Builds the side menu for methods.Customer.CurrentCustomer. With no current customer it
        /// returns the constructor's empty menu, whose sections are non-null but hold default
        /// values.
        /// </summary>
        public CustomerSideMenu_Touch getCustomerSideMenu()
        {
            SelreRen.methods.Customer.CustomerSessionModel_Touch currentUser = methods.Customer.CurrentCustomer;
            if (currentUser == null)
                return new CustomerSideMenu_Touch();

            CustomerSideMenu_Touch _menu = new CustomerSideMenu_Touch();


            #region "About Content"

            // Each Services.GetApplication section below takes the application's ID and turns its
            // Icon into a CSS class by prefixing "fa ", so an Icon of "fa-info" becomes "fa
            // fa-info".
            _menu.aboutContent = new List<CustomerSideMenu_Touch.AboutContent_Touch>();

            ApplicationDTO aboutContentApp = Services.GetApplication((int)enuCustomerApplicationRole.AboutContent);

            _menu.aboutContent.Add(new CustomerSideMenu_Touch.AboutContent_Touch
            {
                ID = aboutContentApp.ID,
                IconName = "fa " + aboutContentApp.Icon
            });

            #endregion

            #region "Payment"

            ApplicationDTO appPayment = Services.GetApplication((int)enuCustomerApplicationRole.payment);


            // Payment also shows a fixed title and uses the current customer's name as its
            // description.
            _menu.Payment = new CustomerSideMenu_Touch.Payment_Touch
            {
                ID = appPayment.ID,
                IconName = "fa " + appPayment.Icon,
                Title = "حساب فعال من",
                Description = currentUser.CustomerName
            };

            #endregion

            #region "Catalog"

            ApplicationDTO appCatalog = Services.GetApplication((int)enuCustomerApplicationRole.Catalog);

            _menu.Catalog = new CustomerSideMenu_Touch.Catalog_Touch
            {
                ID = appCatalog.ID,
                IconName = "fa " + appCatalog.Icon
            };

            #endregion

            #region "messages"

            ApplicationDTO appMessages = Services.GetApplication((int)enuCustomerApplicationRole.messages);

            _menu.Message = new CustomerSideMenu_Touch.Message_Touch
            {
                ID = appMessages.ID,
                IconName = "fa " + appMessages.Icon
            };

            #endregion

            #region "Logout"

            // LogOut has no application lookup; its icon class is a fixed string.
            _menu.LogOut = new CustomerSideMenu_Touch.LogOut_Touch
            {
                Icon = new CustomerSideMenu_Touch.LogOut_Touch.Icon_Touch
                {
                    name = "fa fa-power-off"
                }
            };

            #endregion

            #region Category & SubCategory

            // Category is the only section built from JSON. Services.GetAllKalaGroup receives an
            // empty JArray, 0, the customer's FormSettingId (2 when it is null) and
            // RefKedmatReson, and its JSON string is deserialized into the nested
            // CategoryLevel_Touch tree.
            _menu.Category = JsonConvert.DeserializeObject<List<CustomerSideMenu_Touch.CategoryLevel_Touch>>(
                Services.GetAllKalaGroup(Newtonsoft.Json.Linq.JArray.Parse("[]"), 0,
                    (int) (currentUser.FormSettingId == null ? 2 : currentUser.FormSettingId),
                    currentUser.RefKedmatReson));

            #endregion

            #region Filter

            ApplicationDTO appFilter = Services.GetApplication((int)enuCustomerApplicationRole.Filter);

            // Filter, like Payment, carries a fixed Title text.
            _menu.Filter = new CustomerSideMenu_Touch.Filter_Touch
            {
                ID = appFilter.ID,
                IconName = "fa " + appFilter.Icon,
                Title = "فیلتر"
            };

            #endregion

            return _menu;
        }
        #endregion



        #region Poll

        /// <summary>
        /// Lists polls whose Ready flag is true. For each one it gives how many distinct shmo
        /// values appear among the caller's own answers, which is 0 when the caller has not
        /// answered that poll.
        /// </summary>
        public ResultDTO<List<CustomerPollDTO>> GetCustomerPolls()
        {
            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);

            if (tokenObject == null || (tokenObject.UserID <= 0 && tokenObject.UserType != 2))
            {
                return new ResultDTO<List<CustomerPollDTO>>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Happy
                };
            }

            using (var db = new rahkaranEntities())
            {
                // The first query reads only the Ready polls and only the fields the DTO needs.
                var customerPolls = db.Polls.Where(p=>p.Ready==true)
                    .Select(poll => new
                    {
                        poll.ID,
                        poll.Name,
                        poll.StartDate,
                        poll.ExpierDate,
                        poll.CountQuestion,
                    })
                    .ToList();

                // The second query runs over every poll, not only the Ready ones. Each poll is
                // left-joined to its active questions and to the answers of the customer whose
                // RDFSecurityToken is the caller's UserID. This repeats the same shmo once per
                // question, and empty-join rows carry a null shmo.
                var customerPollsAnswers = (from poll in db.Polls
                    from qu in db.Questions.Where(w => w.Active && w.PollID == poll.ID).DefaultIfEmpty()
                    from a in db.CUSTOMERPOLLANSWERs.Where(w => w.Question.PollID == poll.ID && w.CUSTOMER.RDFSecurityToken == tokenObject.UserID).DefaultIfEmpty()
                    select new
                    {
                        a.shmo,
                        poll,
                    } into x
                    group x by x.poll
                    into g
                    select new
                    {
                        // Distinct collapses the per-question repeats, and Count(s != null) drops
                        // the empty-join null. A poll with three active questions and two of the
                        // caller's answers (shmo 55) gives six rows of 55, so the count is 1. A
                        // poll without caller answers gives only null rows and a count of 0.
                        poll = g.Key,
                        NumberOfParticipants = g.Select(s => (int?)s.shmo).Distinct().Count(s => s != null)
                    })
                    .ToList();


                // This is an in-memory left join by poll ID. A Ready poll missing from the grouped
                // counts gets NumberOfParticipants 0, and grouped polls that are not Ready drop
                // out because the outer list drives the join.
                var customerPollsItem = (from p in customerPolls
                    from answer in customerPollsAnswers.Where(w => w.poll.ID == p.ID).DefaultIfEmpty()
                    select new CustomerPollDTO()
                    {
                        ID = p.ID,
                        Name = p.Name,
                        StartDate = p.StartDate,
                        ExpierDate = p.ExpierDate,
                        CountQuestion = p.CountQuestion,
                        NumberOfParticipants = answer == null ? 0 : answer.NumberOfParticipants,
                    })
                    .ToList();

                return new ResultDTO<List<CustomerPollDTO>>
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = customerPollsItem
                };
            }
        }

        /// <summary>
        /// Returns one active question by ID with its active options, its type and the caller's
        /// answers to it. The result is null when no active question has that ID.
        /// </summary>
        public ResultDTO<QuestionDTO> GetCustomerPollQuestions(int QuestionId)
        {

            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);

            if (tokenObject == null || (tokenObject.UserID <= 0 && tokenObject.UserType != 2))
            {
                return new ResultDTO<QuestionDTO>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Happy
                };
            }

            using (var db = new rahkaranEntities())
            {
                var questions = (from s in db.Questions.Where(w => w.Active && w.ID == QuestionId)
                    select s).ToList();


                // The answer filter uses only QuestionId and the caller's token, not q, so every
                // question's group holds the same caller answers to QuestionId. Only the group
                // whose id equals QuestionId is used below. Null join rows are filtered out, so a
                // question without answers has an empty list.
                var answersByQuestion = (from q in db.Questions
                        from a in db.CUSTOMERPOLLANSWERs.Where(w => w.QuestionID == QuestionId && w.CUSTOMER.RDFSecurityToken == tokenObject.UserID).DefaultIfEmpty()
                        select new { q, a } into x
                        group x by x.q.ID
                        into g
                        select new
                        {
                            id = g.Key,
                            answer = g.Where(s => s.a != null).Select(s => s.a).ToList(),
                        })
                    .ToList();

                // Options, QuestionType and each answer's CUSTOMER are navigation reads on
                // already-loaded entities, and they happen here before db is disposed. Answers is
                // null only when no group matched; otherwise it is a list that may be empty.
                // NumberOfReplies is its count.
                var questionItems = (from p in questions
                        from answer in answersByQuestion.Where(w => w.id == p.ID).DefaultIfEmpty()
                        select new QuestionDTO()
                        {
                            ID = p.ID,
                            Description = p.Description,
                            TypeID = p.TypeID,
                            PollID = p.PollID,
                            Text = p.Text,
                            Priority = p.Priority,
                            _options = p.Options.Where(w => w.Active).Select(s =>
                                new OptionDTO()
                                {
                                    ID = s.ID,
                                    Text = s.Text,
                                    QuestionID = s.QuestionID,
                                    Priority = s.Priority,
                                }).ToList(),
                            _type = p.QuestionType == null ? null : new QuestionTypeDTO()
                            {
                                ID = p.QuestionType.ID,
                                Name = p.QuestionType.Name
                            },
                            NumberOfReplies = answer == null ? 0 : answer.answer.Count(),
                            Answers = answer == null ? null : answer.answer
                                .Select(s1 => new CustomerPollAnswerDTO
                                {
                                    shmo = s1.shmo,
                                    QuestionID = s1.QuestionID,
                                    Response = s1.Response,
                                    moname = s1.CUSTOMER.MONAME
                                }).ToList(),
                        })
                    .ToList();

                return new ResultDTO<QuestionDTO>
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = questionItems.FirstOrDefault()
                };
            }
        }

        /// <summary>
        /// Returns the active questions of one poll with their active options, their type, their
        /// Ready flag and the caller's answers. An invalid token gives an empty list rather than a
        /// failed ResultDTO.
        /// </summary>
        public List<QuestionDTO> GetPollQuestion_Touch(int PollID)
        {

            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);

            if (tokenObject == null || (tokenObject.UserID <= 0 && tokenObject.UserType != 2))
            {
                return new List<QuestionDTO>();
            }

            using (var db = new rahkaranEntities())
            {
                // The join to Polls keeps only questions whose PollID refers to an existing poll.
                var questions = (from s in db.Questions
                        from p in db.Polls.Where(w => w.ID == s.PollID)
                        where s.Active && s.PollID == PollID
                        select s)
                    .ToList();

                // Unlike GetCustomerPollQuestions, this answer filter is tied to q through
                // QuestionID, so each question's group holds only the caller's answers to that
                // question.
                var answersByQuestion = (from q in db.Questions
                        from a in db.CUSTOMERPOLLANSWERs.Where(w => w.Question.PollID == PollID && w.QuestionID == q.ID && w.CUSTOMER.RDFSecurityToken == tokenObject.UserID).DefaultIfEmpty()
                        select new { q, a } into x
                        group x by x.q.ID
                        into g
                        select new
                        {
                            id = g.Key,
                            answer = g.Where(s => s.a != null).Select(s => s.a).ToList(),
                        })
                    .ToList();

                // Builds the same DTO shape as GetCustomerPollQuestions, plus the question's Ready
                // flag. A question without answers gets an empty Answers list and NumberOfReplies
                // 0.
                return (from p in questions
                        from answer in answersByQuestion.Where(w => w.id == p.ID).DefaultIfEmpty()
                        select new QuestionDTO()
                        {
                            ID = p.ID,
                            Description = p.Description,
                            TypeID = p.TypeID,
                            PollID = p.PollID,
                            Text = p.Text,
                            Priority = p.Priority,
                            _options = p.Options.Where(w => w.Active).Select(s =>
                                new OptionDTO()
                                {
                                    ID = s.ID,
                                    Priority = s.Priority,
                                    QuestionID = s.QuestionID,
                                    Text = s.Text,
                                }).ToList(),
                            _type = p.QuestionType == null ? null : new QuestionTypeDTO()
                            {
                                ID = p.QuestionType.ID,
                                Name = p.QuestionType.Name
                            },
                            NumberOfReplies = answer == null ? 0 : answer.answer.Count(),
                            Answers = answer == null ? null : answer.answer
                                .Select(s1 => new CustomerPollAnswerDTO
                                {
                                    shmo = s1.shmo,
                                    QuestionID = s1.QuestionID,
                                    Response = s1.Response,
                                    moname = s1.CUSTOMER.MONAME
                                }).ToList(),
                            Ready = p.Ready
                        })
                    .ToList();
            }
        }


        /// <summary>
        /// Stores one CustomerPollAnswer row per supplied option for the caller, with Text as the
        /// Response of every row. Returns false without saving on a bad token or on a zero option
        /// id.
        /// </summary>
        public bool SaveCustomerPollQuestions(List<OptionDTO> Options, string Text, long QuestionID)
        {

            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);

            if (tokenObject == null || (tokenObject.UserID <= 0 && tokenObject.UserType != 2))
            {
                return false;
            }

            using (var db = new rahkaranEntities())
            {
                // Reads the option ids of existing answers to this question from every customer,
                // not only from the caller.
                var answeredOptions = db.CUSTOMERPOLLANSWERs.Where(w => w.QuestionID == QuestionID)
                    .Select(s1 => new OptionDTO()
                    {
                        ID = s1.OptionID.Value,
                    })
                    .ToList();

                // Any existing answer whose option id is 0 blocks all further answers to the
                // question.
                if (answeredOptions.Select(s=>s.ID).Contains(0))
                    return false;

                var answeredOptionIds = answeredOptions.Select(x => x.ID).ToList();
                var chosenOptionIds = Options.Select(x => x.ID).ToList();
                // newOptionIds is used only for the zero check. The loop below adds a row for
                // every option in Options, including options that already have answers.
                var newOptionIds = chosenOptionIds.Except(answeredOptionIds).ToList();

                if (newOptionIds.Contains(0))
                    return false;

                // QuestionID and each option id are narrowed to int with an unchecked cast.
                foreach (var optionDto in Options.ToList())
                {
                    var answer = new CustomerPollAnswer
                    {
                        Response = Text,
                        QuestionID = (int)QuestionID,
                        shmo = tokenObject.UserID,
                        OptionID = (int) optionDto.ID
                    };

                    // Returning here leaves the rows added so far only attached to db, and they
                    // are discarded with it because SaveChanges has not run.
                    if (answer.OptionID == 0)
                        return false;
                    db.CUSTOMERPOLLANSWERs.Add(answer);
                }

                // With an empty Options list nothing is added, and the method still returns true.
                db.SaveChanges();
                return true;
            }
        }

        /// <summary>
        /// Inserts a poll from the four copied fields and returns the identity ID that SaveChanges
        /// writes back into the entity. Other PollDTO members, such as Ready and Active, are not
        /// copied.
        /// </summary>
        public int AddPoll(PollDTO Poll)
        {
            using (var db = new rahkaranEntities())
            {
                var poll = new Poll();
                poll.CountQuestion = Poll.CountQuestion;
                poll.ExpierDate = Poll.ExpierDate;
                poll.Name = Poll.Name;
                poll.StartDate = Poll.StartDate;

                db.Polls.Add(poll);
                db.SaveChanges();

                return poll.ID;
            }
        }

        public bool AddQuestion(QuestionDTO Question)
        {
            // Clears ID and QuestionID on each incoming option DTO, which changes the caller's
            // objects. A null _options throws here, before the context is created.
            foreach (var optionDto in Question._options.ToList())
            {
                optionDto.ID = 0;
                optionDto.QuestionID = 0;
            }
            using (var db = new rahkaranEntities())
            {
                // The question and its options are added as one graph, so SaveChanges inserts the
                // question and fills each option's foreign key with the new ID. Both are stored as
                // Active, and each option takes only Priority and Text from its DTO.
                var question = new SelreRen.DataAccess.Question
                {
                    Options = Question._options.Select(s => new SelreRen.DataAccess.Option
                        {
                            Priority = s.Priority,
                            Text = s.Text,
                            Active = true
                        })
                        .ToList(),
                    PollID = Question.PollID,
                    Description = Question.Description,
                    Priority = Question.Priority,
                    Text = Question.Text,
                    TypeID = Question.TypeID,
                    Active = true,
                };

                db.Questions.Add(question);
                db.SaveChanges();

                return true;
            }
        }

        /// <summary>
        /// Copies the four editable fields onto an existing poll. An unknown ID changes nothing,
        /// yet the result is still Succeed with true.
        /// </summary>
        public ResultDTO<bool> UpdatePoll(PollDTO Poll)
        {
            using (var db = new rahkaranEntities())
            {

                var poll = db.Polls.FirstOrDefault(x => x.ID == Poll.ID);
                if (poll != null)
                {
                    poll.CountQuestion = Poll.CountQuestion;
                    poll.ExpierDate =Poll.ExpierDate;
                    poll.Name = Poll.Name;
                    poll.StartDate = Poll.StartDate;

                    db.SaveChanges();
                }

                return new ResultDTO<bool>
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = true
                };
            }
        }

        /// <summary>
        /// Updates a question's fields and merges its options. DTOs with ID 0 are added as new
        /// active options, and DTOs with another ID update Priority and Text of the matching option
        /// of this question. Options missing from the list are left untouched. Returns true even
        /// when the question ID is unknown.
        /// </summary>
        public bool UpdateQuestion(QuestionDTO Question)
        {
            using (var db = new rahkaranEntities())
            {
                var question = db.Questions.FirstOrDefault(x => x.ID == Question.ID);
                if (question != null)
                {
                    question.Description = Question.Description;
                    question.PollID = Question.PollID;
                    question.Priority = Question.Priority;
                    question.Text = Question.Text;
                    question.TypeID = Question.TypeID;

                    foreach (var optionDto in Question._options.ToList())
                    {
                        if (optionDto.ID == 0)
                        {
                            var addoption = new Option()
                            {
                                Active = true,
                                Priority = optionDto.Priority,
                                QuestionID = optionDto.QuestionID,
                                Text = optionDto.Text,
                            };
                            // Adding through question.Options lets the context link the new option
                            // to this question when it saves, whatever QuestionID the DTO carried.
                            question.Options.Add(addoption);
                                
                        }
                        else
                        {
                            // An ID that matches no option of this question is ignored.
                            var option = question.Options.FirstOrDefault(o => o.ID == optionDto.ID);
                            if (option != null)
                            {
                                option.Priority = optionDto.Priority;
                                option.Text = optionDto.Text;
                            }
                        }
                       
                    }
                    db.SaveChanges();
                }
                return true;
            }
        }

        #endregion

        #region ImportData
        /// <summary>
        /// Inserts one ForoshPriceHistory row per DTO through raw SQL and writes shmo into MotID on
        /// every row. It reports success once all inserts have run.
        /// </summary>
        public ResultDTO<bool> ForoshPriceHistoryImport(int shmo, List<ForoshPriceHistoryDTO> ForoshPriceHistory)
        {
            using (var db = new rahkaranEntities())
            {
                foreach (var history in ForoshPriceHistory)
                {
                    // Date loses every "-" and "/", and Time loses every ":" and "/", before the
                    // insert. A null Date or Time throws here.
                    var foroshDate = history.Date.Replace("-", "").Replace("/", "");
                    var foroshTime = history.Time.Replace(":", "").Replace("/", "");

                    string sqlcommand = @" INSERT INTO ForoshPriceHistory(Date,Time,MotID,pmon,Price1,Price2,DPrice,MUser,Cur,Fer,PriceType) VALUES ({0}
                                                                                    ,{1}
                                                                                    ,{2}
                                                                                    ,{3}
                                                                                    ,{4}
                                                                                    ,{5}
                                                                                    ,{6}
                                                                                    ,{7}
                                                                                    ,{8}
                                                                                    ,{9}
                                                                                    ,{10}) ";
                    // Entity Framework binds each {n} placeholder to the matching argument as a
                    // SQL parameter. Each row is its own command, so an exception on a later row
                    // leaves the earlier rows inserted. Null NaKa, DPrice, Fer and PriceType
                    // become empty strings. MUser is "S" followed by the unstripped Date, a dash
                    // and the unstripped Time.
                    db.Database.ExecuteSqlCommand(sqlcommand,
                        foroshDate,
                        foroshTime,
                        shmo,
                        history.NaKa ?? "",
                        history.Price1,
                        history.Price2,
                        history.DPrice ?? "",
                        "S" + history.Date + "-" + history.Time,
                        history.Cur,
                        history.Fer ?? "",
                        history.PriceType ?? "");
                }

                return new ResultDTO<bool>()
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = true
                };
            }
        }

        /// <summary>
        /// Tells the client whether its Version string differs from the latest APPUpdates row.
        /// </summary>
        public ResultDTO<bool> CheckUpdate(string Version)
        {
            var actionResult = new ResultDTO<bool>();

            using (var db = new rahkaranEntities())
            {
                // Version and description come from two separate full-table reads, each taking the
                // last row the query returns. An empty APPUpdates table makes Last throw
                // InvalidOperationException.
                var latestVersion = db.APPUpdates.Select(x => x.Version).ToList().Last().ToString();

                var description = db.APPUpdates.Select(x => x.dis).ToList().Last();

                // The check is plain string inequality. Any difference, older or newer, gives
                // result true with the update description and mood Sad, so "1.2" against "1.3" and
                // "1.4" against "1.3" both report an update. An exact match gives false with an
                // empty message.
                if (Version != latestVersion)
                {

                    actionResult.style = enuActionResultState.Succeed;
                    actionResult.result = true;
                    actionResult.message = description;
                    actionResult.mood = enuMood.Sad;
                }
                else
                {
                    actionResult.style = enuActionResultState.Succeed;
                    actionResult.message = "";
                    actionResult.result = false;
                    actionResult.mood = enuMood.Happy;
                }

                return actionResult;
            }
        }

        #endregion

        #region PostMessage
        /// <summary>
        /// Saves a message with no recipient rows when IsForAll is set, otherwise with one
        /// SubMessage per shmo marked IsNotShow false. A shmo repeated in the list gets one row per
        /// occurrence. With IsForAll false, a null shmo list throws.
        /// </summary>
        public ResultDTO<bool> AddMessage(MessageDTO Message)
        {
            using (var db = new rahkaranEntities())
            {
                var message = new Message()
                {
                    FromDate = Message.FromDate,
                    IsForAll = Message.IsForAll,
                    Text = Message.Text,
                    ToDate = Message.ToDate,
                    SubMessages = Message.IsForAll ? null : Message.shmo.Select(s => new SubMessage()
                    {
                        shmo = s,
                        IsNotShow = false,
                    }).ToList()
                };

                db.Messages.Add(message);
                db.SaveChanges();

                return new ResultDTO<bool>()
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    message = "پیام با موفقیت ثبت گردید",
                    result = true
                };
            }
        }

        /// <summary>
        /// Edits a message and syncs its recipient rows with the new shmo list. An unknown ID fails
        /// with a fixed update-error message.
        /// </summary>
        public ResultDTO<bool> UpdateMessage(MessageDTO Message)
        {
            using (var db = new rahkaranEntities())
            {
                // SubMessages is loaded eagerly, so the removal and the diff below see every
                // current recipient row.
                var message = db.Messages.Include("SubMessages").FirstOrDefault(f => f.ID == Message.ID);
                if (message == null)
                    return new ResultDTO<bool>()
                    {
                        style = enuActionResultState.Failed,
                        mood = enuMood.Sad,
                        result = false,
                        message = "خطا در بروزرسانی اطلاعات"
                    };


                message.Text = Message.Text;
                message.FromDate = Message.FromDate;
                message.ToDate = Message.ToDate;
                message.IsForAll = Message.IsForAll;

                // Switching to IsForAll deletes every recipient row.
                if (Message.IsForAll)
                    db.SubMessages.RemoveRange(message.SubMessages);

                else
                {
                    // Recipients are diffed by shmo. Existing recipients {5, 7} with a new list
                    // {7, 9} delete the row for 5, add one for 9 and leave 7 untouched. A new shmo
                    // repeated in the list is added once per occurrence.
                    var allSubMessages = message.SubMessages.ToList();
                    var removedSubMessages = allSubMessages.Where(w => !Message.shmo.Contains(w.shmo)).ToList();
                    var addedShmos = Message.shmo.Where(w => allSubMessages.All(a1 => a1.shmo != w)).ToList();

                    db.SubMessages.RemoveRange(removedSubMessages);

                    // New rows set MessageID directly and leave IsNotShow at its default.
                    var newSubMessages = addedShmos.Select(s => new SubMessage()
                    {
                        shmo = s,
                        MessageID = message.ID,
                    }).ToList();
                    db.SubMessages.AddRange(newSubMessages);
                }


                db.SaveChanges();

                return new ResultDTO<bool>()
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = true,
                    message = "عملیات با موفقیت انجام گردید"
                };
            }
        }

        /// <summary>
        /// Returns the single latest message that is broadcast or lists the caller's UserID among
        /// its SubMessage shmo values. The result is null when there is none.
        /// </summary>
        public ResultDTO<MessageDTO> GetMessage()
        {

            var token = HttpContext.Current.Request.Headers["Authorization"];
            var tokenObject = Services.ValidateTokenCode(token);

            if (tokenObject == null || (tokenObject.UserID <= 0 && tokenObject.UserType != 2))
            {
                return new ResultDTO<MessageDTO>()
                {
                    style = enuActionResultState.Failed,
                    mood = enuMood.Happy
                };
            }

            using (var db = new rahkaranEntities())
            {
                
                // Matching runs in SQL. Ordering runs in memory after ToList: by FromDate compared
                // as strings rather than dates, then by the higher ID to break ties. ToDate is
                // returned but is not used to filter.
                var message = db.Messages.Where(w =>
                        w.IsForAll || w.SubMessages.FirstOrDefault(f => f.shmo == tokenObject.UserID) != null)
                    .ToList()
                    .Select(s => new MessageDTO()
                    {
                        ID = s.ID,
                        Text = s.Text,
                        FromDate = s.FromDate,
                        ToDate = s.ToDate,
                        IsForAll = s.IsForAll,
                        shmo = s.IsForAll ? new List<long>() : s.SubMessages.Select(s1 => s1.shmo).ToList(),
                    })
                    .OrderByDescending(o => o.FromDate)
                    .ThenByDescending(o => o.ID)
                    .FirstOrDefault();

                return new ResultDTO<MessageDTO>
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    result = message
                };
            }
        }

        /// <summary>
        /// Lists every message with its recipient shmo values, without a token check. Broadcast
        /// messages report an empty recipient list.
        /// </summary>
        public ResultDTO<List<MessageDTO>> GetMessages()
        {
            using (rahkaranEntities db = new rahkaranEntities())
            {
                // ToList loads all messages first; each message's SubMessages is then read inside
                // the open context.
                var messages = db.Messages.ToList().Select(s => new MessageDTO()
                {
                    ID = s.ID,
                    Text = s.Text,
                    FromDate = s.FromDate,
                    ToDate = s.ToDate,
                    IsForAll = s.IsForAll,
                    shmo = s.IsForAll ? new List<long>() : s.SubMessages.Select(s1 => s1.shmo).ToList(),
                }).ToList();

                return new ResultDTO<List<MessageDTO>>()
                {
                    style = enuActionResultState.Succeed,
                    mood = enuMood.Happy,
                    message = "نمایش انجام شد",
                    result = messages
                };
            }
        }

        #endregion
    }
}
