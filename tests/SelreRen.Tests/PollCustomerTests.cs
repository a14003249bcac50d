/*
 * Covers polls and surveys as customers see and answer them. The seed holds an examination poll
 * with one question and two options, a ready survey with no questions, and a BSC-type poll. The
 * customer tokens carry the shop number in UserId. The first test lists open polls and the
 * surveys, then submits an answer and records the customer's poll answer. It also has an admin
 * insert another shop's answer, then counts the replies per option. The other tests check the
 * error objects and faults, and that an answer counts only for the option whose id it names.
 */
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S8: polls and surveys as customers see and answer them.</summary>
    public class PollCustomerTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public PollCustomerTests(ServiceFixture service)
        {
            this.service = service;
            service.Seed(db =>
            {
                // The guard keeps the seed from running again for each test's new class instance.
                if (db.Polls.Any()) return;
                db.QuestionTypes.Add(new QuestionType { ID = 1, Name = "Choice", Description = "Text" });
                db.Polls.Add(new Poll { ID = 1, Name = "Taste", Description = "d", StartDate = "1400/01/01", ExpierDate = "1499/12/29", Active = true, Ready = true, IsExamination = true, PollTypeID = 1 });
                db.Polls.Add(new Poll { ID = 2, Name = "Survey", StartDate = "1400/01/01", ExpierDate = "1499/12/29", Ready = true, PollTypeID = 3 });
                db.Questions.Add(new Question { ID = 1, PollID = 1, Text = "Best?", TypeID = 1, Priority = 1, Active = true, SendOption = "1" });
                db.Options.Add(new Option { ID = 1, QuestionID = 1, Text = "Yes", Priority = 1, Active = true });
                db.Options.Add(new Option { ID = 2, QuestionID = 1, Text = "No", Priority = 2, Active = true });
                db.QuestionTypes.Add(new QuestionType { ID = 2, Name = "BSC", Description = "BSC Q" });
                db.Polls.Add(new Poll { ID = 3, Name = "BSC", StartDate = "1400/01/01", ExpierDate = "1499/12/29" });
                db.Questions.Add(new Question { ID = 2, PollID = 3, Text = "Rate", TypeID = 2, Active = true });
                db.Options.Add(new Option { ID = 3, QuestionID = 2, Text = "Option 0001", Active = true });
            });
        }

        /// <summary>
        /// The survey calls take no shop argument, so the customer is read from UserId on the
        /// token.
        /// </summary>
        static SecurityToken Customer(int shmo)
        {
            var token = ServiceFixture.Token();
            token.UserId = shmo;
            return token;
        }

        [Fact]
        public void ShowsOpenPollsTakesAnswersAndCountsThem()
        {
            var token = Customer(5);
            // Shop 5 has not answered yet, so Participation is false.
            Assert.False(service.Shop.GetPollCustomer("5", token).Single().Participation);
            Assert.Equal("Best?", service.Shop.GetPollWithQuestionCustomer("1", "5", token)._Question.Single().Text);

            var surveys = service.Shop.GetAllSurvay(token, new GetPastSurveyModel { acceptOrreject = true });
            Assert.True(surveys.Error.Successfull);
            // Polls 1 and 2 are both ready, and Maxversion is expected to be 2.
            Assert.Equal(2, surveys.Maxversion);
            Assert.Equal(new[] { "Yes", "No" }, surveys.Content.Single().PollQuestions.Single()._options.Select(o => o.Text));
            // The BSC question is expected to come back with the text -- Rate Yes --.
            Assert.Equal("-- Rate Yes --", service.Shop.GetPollByID(token, 3).PollQuestions.Single().Text);
            // With poll 2 no longer ready, only poll 1 is listed.
            service.Seed(db => db.Polls.Find(2).Ready = false);
            Assert.Equal("Best?", service.Shop.GetAllSurvay(token, new GetPastSurveyModel { acceptOrreject = true }).Content.Single().PollQuestions.Single().Text);

            // The answer travels as JSON in the question's Answer field. GetPollByID then returns
            // the chosen option id 1 as the answer.
            var answer = "[{\"QuestionID\":1,\"Answer\":\"1\"}]";
            var submitted = service.Shop.SubmitAnswer(token, new PollDTO { ID = 1, PollQuestions = new[] { new QuestionDTO { ID = 1, Answer = answer } }.ToList() });
            Assert.True(submitted.Error.Successfull);
            Assert.Equal("1", service.Shop.GetPollByID(token, 1).PollQuestions.Single().Answer);
            // The row is expected to be stored with done set to True and BS1 set to 5.
            Assert.True(service.Shop.CustomerPollAnswer(token, new TblCustomerPollAnswerDTO { PollID = 1, BS1 = "5", comment = "ok" }).Error.Successfull);
            using (var db = sacEntities.Context())
                Assert.Equal("1 True 5", db.TBL_CustomerPollAnswer.ToList().Select(a => a.PollID + " " + a.done + " " + a.BS1).Single());
            // Once shop 5 has answered, no surveys are left for it and Content is null.
            Assert.Null(service.Shop.GetAllSurvay(token, new GetPastSurveyModel { acceptOrreject = true }).Content);
            // A second submission, with no question ID, is expected to fail through the error
            // object.
            Assert.False(service.Shop.SubmitAnswer(token, new PollDTO { ID = 1, PollQuestions = new[] { new QuestionDTO { Answer = answer } }.ToList() }).Error.Successfull);

            // Shop 6's answer names option 2. With shop 5's answer on option 1, that gives 2
            // replies and 1 per option.
            Assert.True(service.Shop.PostInsertAnswerQuestion("6", new[] { new AcswerQuestionDTO { QuestionID = 1, Answer = "2" } }.ToList(), Admin.Token(service)));
            Assert.True(service.Shop.GetPollCustomer("6", Customer(6)).Single().Participation);
            var result = service.Shop.GetPollResultByID(token, new GetPollResult { PollID = 1 }).PollQuestions.Single();
            Assert.Equal(2, result.NumberOfReplies);
            Assert.Equal(new[] { 1, 1 }, result._options.Select(o => o.CountIsAnswer));
        }

        [Fact]
        public void AnswersMissingPollsBadNumbersAndStaleTokensWithAnError()
        {
            var token = Customer(5);
            // Missing polls come back with Successfull false, not as a fault.
            Assert.False(service.Shop.GetPollByID(token, 99).Error.Successfull);
            Assert.False(service.Shop.GetPollResultByID(token, new GetPollResult { PollID = 99 }).Error.Successfull);
            Assert.Null(service.Shop.GetAllSurvay(token, new GetPastSurveyModel()).Content);
            // A token stamped three hours ago is refused through the error object.
            Assert.False(service.Shop.GetAllSurvay(ServiceFixture.Token(at: System.DateTime.Now.AddHours(-3)), new GetPastSurveyModel()).Error.Successfull);
            Assert.Throws<FaultException>(() => service.Shop.GetPollCustomer("x", token));
            Assert.Throws<FaultException>(() => service.Shop.GetPollWithQuestionCustomer("99", "5", token));
            // An empty answer list faults, and so does a non-empty one sent with a customer token
            // instead of an admin token.
            Assert.Throws<FaultException>(() => service.Shop.PostInsertAnswerQuestion("5", new AcswerQuestionDTO[0].ToList(), token));
            Assert.Throws<FaultException>(() => service.Shop.PostInsertAnswerQuestion("5", new[] { new AcswerQuestionDTO { QuestionID = 1, Answer = "1" } }.ToList(), token));
        }

        [Fact]
        public void CountsAnAnswerOnlyForTheOptionItNames()
        {
            // The poll is added through the navigation property. Its ids are assigned when the
            // first Seed saves, so question.ID and PollID are set before the SQL below runs.
            var question = new Question { Text = "Which?", TypeID = 1, Active = true, Poll = new Poll { Name = "Ids", StartDate = "1400/01/01", ExpierDate = "1499/12/29" } };
            service.Seed(db => db.Questions.Add(question));
            service.Seed(db =>
            {
                // Raw SQL gives the options the fixed IDs 40 and 140. The response 140 contains
                // the text 40, yet only option 140 is expected to count.
                db.Database.ExecuteSqlCommand("INSERT INTO [Option] (ID, Text, QuestionID, Priority, Active, IsAnswer) VALUES (40, 'Forty', @p0, 1, 1, 0), (140, 'Hundred forty', @p0, 2, 1, 0)", question.ID);
                db.CustomerPollAnswers.Add(new CustomerPollAnswer { shmo = 7, QuestionID = question.ID, Response = "140" });
            });
            var result = service.Shop.GetPollResultByID(Customer(7), new GetPollResult { PollID = question.PollID }).PollQuestions.Single();
            Assert.Equal(new[] { 0, 1 }, result._options.Select(o => o.CountIsAnswer));
        }
    }
}
