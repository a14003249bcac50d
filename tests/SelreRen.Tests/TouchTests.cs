/*
 * Drives the Touch calls of IShopServices against the rahkaranEntities context, seeding it through
 * a local Seed helper and the kagroups through the fixture's. Calls that need a user put a token
 * in the HTTP Authorization header through Call, which wraps the shared shop channel in an
 * OperationContextScope; tokens come from Services.GetSecurityToken or, for a customer verified by
 * SMS, from VerifyActiveCode. Codes are read back from the SmsGateway's Outbox file. The tests
 * cover cards, menus and roles, SMS activation, polls, messages, price-history import and the
 * update check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SelreRen.DataAccess;
using SelreRen.methods;
using SelreRen.Model;
using Xunit;
using static SelreRen.enums;

namespace SelreRen.Tests
{
    /// <summary>U1-U7: the Touch API (rahkaranEntities), its token in the HTTP Authorization header.</summary>
    public class TouchTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public TouchTests(ServiceFixture service)
        {
            this.service = service;
        }

        /// <summary>Calls the shop endpoint with the Authorization header (none when token is null).</summary>
        T Call<T>(string token, Func<IShopServices, T> call)
        {
            // The scope makes OperationContext.Current belong to the shop channel, so the header
            // set below goes on this one call, and leaving the using restores the previous
            // context.
            using (new OperationContextScope((IContextChannel)service.Shop))
            {
                var request = new HttpRequestMessageProperty();
                // With a null token no Authorization header is sent, which is how anonymous calls
                // go through the same path.
                if (token != null) request.Headers["Authorization"] = token;
                // WCF's HTTP transport adds the headers of this HttpRequestMessageProperty to the
                // outgoing request.
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = request;
                return call(service.Shop);
            }
        }

        /// <summary>
        /// Each call opens its own rahkaranEntities and commits with one SaveChanges, separate from
        /// the fixture's sacEntities seeding.
        /// </summary>
        static void Seed(Action<rahkaranEntities> add)
        {
            using (var db = new rahkaranEntities())
            {
                add(db);
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Uses the service's own GetSecurityToken with name Ali, the given user id and kind "C",
        /// so the token passes the service's validation.
        /// </summary>
        static string Customer(int userId) => Services.GetSecurityToken("Ali", userId, "C");

        [Fact]
        public void U1_PollCardsOfTheHomeAndProductPages()
        {
            Seed(db =>
            {
                // The CardType 0 holder feeds the home list and the CardType 1 holder the product
                // list, as the two Single calls show.
                var home = new CardHolder { CardHolderID = 1, Title = "home", CardType = 0, ShowOrder = 1 };
                home.Cards.Add(new Card { CardID = 1, ShowOrder = 1, Title = "a", KalaIDs = "3,4" });
                home.Cards.Add(new Card { CardID = 2, ShowOrder = 2, Title = "b" });
                db.CardHolders.Add(home);
                db.CardHolders.Add(new CardHolder { CardHolderID = 2, Title = "product", CardType = 1 });
            });
            var homeCards = service.Shop.GetHomePollCardsList().Single();
            // Cards come back by ShowOrder descending, b (2) before a (1), and KalaIDs "3,4" is
            // parsed into the integers 3 and 4.
            Assert.Equal(new[] { "b", "a" }, homeCards.Cards.Select(c => c.Title));
            Assert.Equal(new[] { 3, 4 }, homeCards.Cards.ElementAt(1).KalaIDs);
            Assert.Equal("product", service.Shop.GetProductPollCardsList().Single().Title);
        }

        [Fact]
        public void U2_MenusLandingAndApplicationRoles()
        {
            Seed(db =>
            {
                foreach (var id in new[] { 1, 2, 3, 4, 5 })
                    db.ApplicationRoles.Add(new ApplicationRole { ID = id, Name = "role" + id, Icon = "fa-" + id, availableInCustomer = id <= 2 });
                db.overal_setting.Add(new overal_setting { id = 124, value = 9 });
                db.overal_setting.Add(new overal_setting { id = 327, dis = "qr" });
            });
            service.Seed(db =>
            {
                // Group 11 names 10 as ParentGroupRdf, so the menu nests Tea under Drinks as a
                // SubCategory.
                db.kagroups.Add(new DataAccess.kagroup { group_rdf = 10, group_name = "Drinks", Active = true });
                db.kagroups.Add(new DataAccess.kagroup { group_rdf = 11, group_name = "Tea", Active = true, ParentGroupRdf = 10 });
            });

            // The menu carries the token's name as Description and prefixes each role icon with
            // "fa ", so "fa-2" becomes "fa fa-2".
            var menu = (string)Call(Customer(7), s => s.GetStaticMenu());
            Assert.Contains("\"Description\":\"Ali\"", menu);
            Assert.Contains("\"IconName\":\"fa fa-2\"", menu);
            Assert.Contains("\"Category\":\"Drinks\",\"menu\":null,\"SubCategory\":[{\"ID\":\"11\",\"PrevID\":\"10\",\"Category\":\"Tea\"", menu);
            // Without a token the customer side menu still comes back, with a null Payment
            // IconName.
            Assert.Null(Call(null, s => s.getCustomerSideMenu()).Payment.IconName);

            // qrcode is setting 327's dis and baseImageUrl is setting 124's value 9.
            Assert.Equal("[{\"qrcode\":\"qr\",\"footer\":null,\"baseImageUrl\":9}]", (string)service.Shop.GetLanding());

            // Only the requested role ids 2 and 4 come back.
            var roles = Call(Customer(7), s => s.GetAllApplicationRoles(new List<int> { 2, 4 }));
            Assert.Equal(enuActionResultState.Succeed, roles.style);
            Assert.Equal(new[] { "role2", "role4" }, roles.result.Select(r => r.Name));
            // A header that is not a valid token makes the call return Failed rather than fault.
            Assert.Equal(enuActionResultState.Failed, Call("forged", s => s.GetAllApplicationRoles(new List<int>())).style);
            Assert.Equal(new[] { 1, 2 }, service.Shop.GetAllApplicationRolesCustomer().Select(r => r.ID).OrderBy(i => i));
        }

        /// <summary>
        /// Takes the last Outbox line that starts with the cell number and a tab, and the last
        /// space-separated word of that line as the code.
        /// </summary>
        static string RecordedCode(string cell) =>
            File.ReadLines(Stubs.SmsGateway.SmsGateway.Outbox).Last(l => l.StartsWith(cell + "\t")).Split(' ').Last();

        /// <summary>The token VerifyActiveCode gives a new approved customer, with the code SendActiveCode sent.</summary>
        string Verified(int shmo, string name)
        {
            // Pads the customer number to seven digits after 0912, so 41 gives the 11-digit
            // 09120000041.
            var cell = "0912" + shmo.ToString("D7");
            Seed(db => db.CUSTOMERs.Add(new CUSTOMER { SHMO = shmo, MONAME = name, Mobile = cell, Approved = true }));
            service.Shop.SendActiveCode(cell);
            // The code is read only after SendActiveCode has written it, and VerifyActiveCode
            // returns the new customer token in result.
            return service.Shop.VerifyActiveCode(cell, RecordedCode(cell)).result;
        }

        [Fact]
        public void U3_AnSmsCodeActivatesTheCustomerOfItsCellNumber()
        {
            Seed(db => db.CUSTOMERs.Add(new CUSTOMER { SHMO = 31, MONAME = "Reza", Mobile = "09120000031", Approved = true }));
            var user = Services.GetSecurityToken("app", 31, "U");

            // A ten-digit number without the leading 0 is refused, and a valid number with no
            // approved customer gets notFound_Or_ApprovedCustomer.
            Assert.Equal(MainMessages.isInvalidMobileNumber, service.Shop.SendActiveCode("9120000031").message);
            Assert.Equal(MainMessages.notFound_Or_ApprovedCustomer, service.Shop.SendActiveCode("09120000099").message);
            Assert.Equal(enuActionResultState.Succeed, service.Shop.SendActiveCode("09120000031").style);
            var code = RecordedCode("09120000031");

            // Picks a code sure to differ from the real one, so the wrong-code branch is hit
            // whatever was sent.
            Assert.Equal(MainMessages.invalidActiveCode, Call(user, s => s.VerifyActiveCode("09120000031", code == "11111" ? "22222" : "11111")).message);
            // A ten-digit number fails the mobile check even with the right code.
            Assert.Equal(MainMessages.isInvalidMobileNumber, Call(user, s => s.VerifyActiveCode("0912000003", code)).message);
            var verified = Call(user, s => s.VerifyActiveCode("09120000031", code));
            Assert.Equal(enuActionResultState.Succeed, verified.style);
            Assert.Equal("Reza", Services.ValidateTokenCode(verified.result).Name);
            // After verification the customer's RDFSecurityToken holds 31 and the Invitation with
            // this code has an ApproveDate.
            using (var db = new rahkaranEntities())
            {
                Assert.Equal(31, db.CUSTOMERs.Single(c => c.SHMO == 31).RDFSecurityToken);
                Assert.NotNull(db.Invitations.Single(i => i.Code == code).ApproveDate);
            }
            // Sending an already approved code again gives a different message, checked here by
            // its literal text.
            Assert.Equal("ارسال مجدد درخواست", Call(user, s => s.VerifyActiveCode("09120000031", code)).message);
        }

        [Fact]
        public void U3_AVerifiedNumberWithoutACustomerIsRegisteredInTheGroupOfSetting523()
        {
            Seed(db =>
            {
                // This Invitation's cell number matches no CUSTOMER, so verification has to create
                // one, and setting 523 decides its group.
                db.Invitations.Add(new Invitation { Code = "54321", CellNumber = "09120000032" });
                db.GroupNews.Add(new GroupNew { GroupRdfCustomer = 6, FirstLevelGroupID = 8 });
            });
            // Until setting 523 exists, the call fails with invalidSettingObject523.
            Assert.Equal(MainMessages.invalidSettingObject523, service.Shop.VerifyActiveCode("09120000032", "54321").message);
            Seed(db => db.settings.Add(new setting { objid = 523, VAL = "6" }));

            var verified = service.Shop.VerifyActiveCode("09120000032", "54321");
            Assert.Equal(enuActionResultState.Succeed, verified.style);
            // The new customer's token carries the cell number as its Name.
            Assert.Equal("09120000032", Services.ValidateTokenCode(verified.result).Name);
            // Setting 523's VAL "6" matches GroupRdfCustomer 6, and the new customer gets that
            // row's FirstLevelGroupID 8 as group_rdf.
            using (var db = new rahkaranEntities())
                Assert.Equal(8, db.CUSTOMERs.Single(c => c.Mobile == "09120000032").group_rdf);
        }

        [Fact]
        public void U4_CustomerPollsQuestionsAndAnswers()
        {
            Seed(db =>
            {
                // Customer 42 answered the inactive option 2, and the counts below reflect Sara's
                // reply alone.
                db.CUSTOMERs.Add(new CUSTOMER { SHMO = 42, MONAME = "Omid", RDFSecurityToken = 42 });
                db.QuestionTypes.Add(new QuestionType { ID = 1, Name = "choice" });
                var poll = new Poll { ID = 1, Name = "Taste", StartDate = "1403/01/01", ExpierDate = "1403/12/29", Ready = true, CountQuestion = 1 };
                var question = new Question { ID = 1, Text = "Best?", TypeID = 1, Active = true, Ready = true };
                question.Options.Add(new Option { ID = 1, Text = "Tea", Active = true });
                question.Options.Add(new Option { ID = 2, Text = "Old", Active = false });
                question.CustomerPollAnswers.Add(new CustomerPollAnswer { shmo = 42, Response = "Old", OptionID = 2 });
                poll.Questions.Add(question);
                poll.Questions.Add(new Question { ID = 2, Text = "Why?", TypeID = 1, Active = true });
                db.Polls.Add(poll);
                // Poll 2 has no questions, and its participant count is 0.
                db.Polls.Add(new Poll { ID = 2, Name = "Empty", Ready = true });
            });
            // Sara is customer 41, verified by SMS; her token is the one the later calls send.
            var sara = Verified(41, "Sara");
            Assert.True(Call(sara, s => s.SaveCustomerPollQuestions(new List<OptionDTO> { new OptionDTO { ID = 1 } }, "Tea", 1)));

            var polls = Call(sara, s => s.GetCustomerPolls()).result;
            Assert.Equal(("Taste", "1403/01/01", 1, 0), (polls[0].Name, polls[0].StartDate, polls[0].NumberOfParticipants, polls[1].NumberOfParticipants));
            var question = Call(sara, s => s.GetCustomerPollQuestions(1)).result;
            // Only the active option Tea is listed, and the reply count and answers hold Sara's
            // response alone.
            Assert.Equal(("Best?", "choice", "Tea", 1), (question.Text, question._type.Name, question._options.Single().Text, question.NumberOfReplies));
            Assert.Equal(("Sara", "Tea"), (question.Answers.Single().moname, question.Answers.Single().Response));
            var unanswered = Call(sara, s => s.GetCustomerPollQuestions(2)).result;
            Assert.Equal((0, 0), (unanswered.NumberOfReplies, unanswered.Answers.Count));
            var questions = Call(sara, s => s.GetPollQuestion_Touch(1));
            // The poll's first question is ready with one answer, and the second has none.
            Assert.Equal((true, 1, 0), (questions[0].Ready, questions[0].Answers.Count, questions[1].Answers.Count));
            // Saving with option id 0 and an empty response returns false.
            Assert.False(Call(sara, s => s.SaveCustomerPollQuestions(new List<OptionDTO> { new OptionDTO { ID = 0 } }, "", 1)));

            // AddPoll returns the new id, which the update, the question insert and the lookups
            // below use.
            var id = service.Shop.AddPoll(new PollDTO { Name = "Service", StartDate = "1403/02/01", ExpierDate = "1403/03/01", CountQuestion = 2 });
            Assert.True(service.Shop.UpdatePoll(new PollDTO { ID = id, Name = "Service!", StartDate = "1403/02/01", ExpierDate = "1403/03/01", CountQuestion = 2 }).result);
            Assert.True(service.Shop.AddQuestion(new QuestionDTO { PollID = id, Text = "Fast?", TypeID = 1, _options = new List<OptionDTO> { new OptionDTO { Text = "Yes" } } }));
            using (var db = new rahkaranEntities())
            {
                // Include loads the options with the question, so the existing option's ID can be
                // sent in the update.
                var added = db.Questions.Include("Options").Single(q => q.PollID == id);
                // The option sent with an ID is changed and the one without an ID is added, so the
                // question ends with Yes! and No.
                Assert.True(service.Shop.UpdateQuestion(new QuestionDTO { ID = added.ID, PollID = id, Text = "Faster?", TypeID = 1,
                    _options = new List<OptionDTO> { new OptionDTO { ID = added.Options.Single().ID, Text = "Yes!" }, new OptionDTO { QuestionID = added.ID, Text = "No" } } }));
                Assert.Equal("Service!", db.Polls.Single(p => p.ID == id).Name);
                Assert.Equal(new[] { "No", "Yes!" }, Call(sara, s => s.GetCustomerPollQuestions((int)added.ID)).result._options.Select(o => o.Text).OrderBy(t => t));
            }
        }

        [Fact]
        public void U4_U5_CallsWithoutAValidTokenAreRefused()
        {
            // Without a header GetCustomerPolls fails, and a malformed header or a user id 0
            // likewise gets Failed or an empty list; the save and message calls refuse too, and
            // updating unknown message 999 returns false.
            Assert.Equal(enuActionResultState.Failed, service.Shop.GetCustomerPolls().style);
            Assert.Equal(enuActionResultState.Failed, Call("x.y", s => s.GetCustomerPollQuestions(1)).style);
            Assert.Empty(Call(Services.GetSecurityToken("Ali", 0, "U"), s => s.GetPollQuestion_Touch(1)));
            Assert.False(service.Shop.SaveCustomerPollQuestions(new List<OptionDTO>(), "", 1));
            Assert.Equal(enuActionResultState.Failed, service.Shop.GetMessage().style);
            Assert.False(service.Shop.UpdateMessage(new MessageDTO { ID = 999, shmo = new List<long>() }).result);
        }

        [Fact]
        public void U5_MessagesForAllOrForSomeCustomers()
        {
            // The message goes to customers 5 and 6 only, so Nima (7) gets null from GetMessage
            // until the update.
            Assert.True(service.Shop.AddMessage(new MessageDTO { Text = "hello", FromDate = "1403/01/01", ToDate = "1403/01/10", shmo = new List<long> { 5, 6 } }).result);
            var message = service.Shop.GetMessages().result.Single();
            Assert.Equal(new long[] { 5, 6 }, message.shmo.OrderBy(s => s));
            var nima = Verified(7, "Nima");
            Assert.Null(Call(nima, s => s.GetMessage()).result);

            // The update replaces the recipient list instead of adding to it: 5 drops out and 7
            // now receives the new text.
            message.shmo = new List<long> { 6, 7 };
            message.Text = "hello 7";
            Assert.True(service.Shop.UpdateMessage(message).result);
            Assert.Equal(new long[] { 6, 7 }, service.Shop.GetMessages().result.Single().shmo.OrderBy(s => s));
            Assert.Equal("hello 7", Call(nima, s => s.GetMessage()).result.Text);
        }

        [Fact]
        public void U6_PriceHistoryImport()
        {
            // Each imported row is stored under MotID 12, the first argument.
            var result = service.Shop.ForoshPriceHistoryImport(12, new List<ForoshPriceHistoryDTO>
            {
                new ForoshPriceHistoryDTO { Date = "1403/01/02", Time = "10:30", NaKa = "Tea", Price1 = 1, Price2 = 2, Cur = 1500 }
            });
            // The import reports success in result.
            Assert.True(result.result);
            // The SQLite query joins columns with ||: Date and Time lose their separators, NaKa
            // lands in pmon, and MUser is S followed by date-time.
            using (var db = new rahkaranEntities())
                Assert.Equal("14030102 1030 Tea S1403/01/02-10:30", db.Database.SqlQuery<string>(
                    "SELECT Date || ' ' || Time || ' ' || pmon || ' ' || MUser FROM ForoshPriceHistory WHERE MotID = @p0", 12).Single());
        }

        [Fact]
        public void U7_UpdateCheckAgainstTheLastAppVersion()
        {
            Seed(db =>
            {
                db.APPUpdates.Add(new APPUpdate { Version = "1.0", dis = "old" });
                db.APPUpdates.Add(new APPUpdate { Version = "1.1", dis = "faster" });
            });
            // Version 1.0 is not the newest APPUpdate row, so an update is offered with the newest
            // row's dis as message; 1.1 itself gets false.
            var update = service.Shop.CheckUpdate("1.0");
            Assert.Equal((true, "faster"), (update.result, update.message));
            Assert.False(service.Shop.CheckUpdate("1.1").result);
        }
    }
}
