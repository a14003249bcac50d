/*
 * Checks poll administration through the shop service with an admin token. The first test runs one
 * poll through its full life: create it, add a question with options, and update the question's
 * options twice. It then publishes the poll, updates it, filters polls by date, and deletes the
 * question and then the poll. After that, reading the poll is expected to fault. The second test
 * checks that bad ids, missing rows and a token without a panel user fault.
 */
using System.Linq;
using System.ServiceModel;
using SelreRen.DataAccess;
using Xunit;

namespace SelreRen.Tests
{
    /// <summary>S7: polls and their questions and options, as the admin panel keeps them.</summary>
    public class PollAdminTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture service;

        public PollAdminTests(ServiceFixture service)
        {
            this.service = service;
            // The guard keeps QuestionType 1 from being added again when a later test builds the
            // class.
            service.Seed(db => { if (!db.QuestionTypes.Any()) db.QuestionTypes.Add(new QuestionType { ID = 1, Name = "Choice", Description = "one of" }); });
        }

        [Fact]
        public void KeepsAPollWithItsQuestionsAndOptionsAndPublishesIt()
        {
            var admin = Admin.Token(service);
            Assert.Equal("one of", service.Shop.GetTypeQuestion(admin).Single().Description);

            var poll = service.Shop.PostInsertPoll(new PollDTO { Name = "Taste", StartDate = "1400/01/01", ExpierDate = "1499/01/01" }, admin);
            var id = poll.ID.ToString();
            // The options are inserted with priorities 2 and 1, so ordering by priority gives B
            // before A.
            var question = service.Shop.PostInsertQuestion(new QuestionDTO { PollID = poll.ID, Text = "Best?", TypeID = 1, Priority = 1,
                _options = new[] { new OptionDTO { Text = "A", Priority = 2 }, new OptionDTO { Text = "B", Priority = 1 } }.ToList() }, admin);
            Assert.Equal(new[] { "B", "A" }, question._options.OrderBy(o => o.Priority).Select(o => o.Text));
            Assert.Equal("Choice", question._type.Name);

            // The returned question is expected to hold only the new option C. The entry that
            // carries just an existing ID does not remain.
            question = service.Shop.PostUpdateQuestion(question.ID.ToString(), new QuestionDTO { Text = "Best one?", TypeID = 1,
                _options = new[] { new OptionDTO { ID = question._options[0].ID }, new OptionDTO { Text = "C", Priority = 3 } }.ToList() }, admin);
            Assert.Equal("Best one?", question.Text);
            Assert.Equal("C", question._options.Single().Text);
            // A further update with only D is expected to leave D as the sole option.
            Assert.Equal("D", service.Shop.PostUpdateQuestion(question.ID.ToString(), new QuestionDTO { Text = "Best one?", TypeID = 1,
                _options = new[] { new OptionDTO { Text = "D", Priority = 1 } }.ToList() }, admin)._options.Single().Text);
            Assert.Equal("Best one?", service.Shop.GetQuestionByPollId(id, admin).Single().Text);
            // This answer from shop 5 is what makes NumberOfParticipants 1 later on.
            service.Seed(db => db.CustomerPollAnswers.Add(new CustomerPollAnswer { ID = 1, shmo = 5, QuestionID = question.ID, Response = "C" }));
            Assert.Equal("Best one?", service.Shop.GetQuestion(admin).Single().Text);

            Assert.True(service.Shop.PostPublishPoll(id, admin));
            // Ready set by publishing is expected to survive the update. The counts reflect the
            // one question and the one answer.
            poll = service.Shop.PostUpdatePoll(id, new PollDTO { Name = "Taste 2", StartDate = "1400/01/01", ExpierDate = "1499/01/01" }, admin);
            Assert.True(poll.Ready);
            Assert.Equal(1, poll.CountQuestion);
            Assert.Equal(1, poll.NumberOfParticipants);
            // A From date of 1300/01/01 includes the poll, while a TO date of 1300/01/01 excludes
            // it.
            Assert.Equal("Taste 2", service.Shop.GetPoll(new DateFromTo { From = "1300/01/01" }, admin).Single().Name);
            Assert.Empty(service.Shop.GetPoll(new DateFromTo { TO = "1300/01/01" }, admin));
            Assert.Equal("Taste 2", service.Shop.GetPollWithQuestion(id, admin)._Poll.Name);

            // Deleting the question drops CountQuestion to 0. Once the poll is deleted, reading it
            // faults.
            Assert.True(service.Shop.PostDeleteQuestion(question.ID.ToString(), admin));
            Assert.Equal(0, service.Shop.GetPollById(id, admin).CountQuestion);
            Assert.True(service.Shop.PostDeletePoll(id, admin));
            Assert.Throws<FaultException>(() => service.Shop.GetPollById(id, admin));
        }

        [Fact]
        public void RefusesBadIdsMissingRowsAndCallsWithoutAPanelUser()
        {
            var admin = Admin.Token(service);
            Assert.Throws<FaultException>(() => service.Shop.GetPollById("x", admin));
            Assert.Throws<FaultException>(() => service.Shop.PostUpdatePoll("99", new PollDTO(), admin));
            Assert.Throws<FaultException>(() => service.Shop.PostDeleteQuestion("99", admin));
            Assert.Throws<FaultException>(() => service.Shop.PostPublishPoll("99", admin));
            Assert.Throws<FaultException>(() => service.Shop.GetQuestionById("99", admin));
            // A null date filter with a token that has no panel user is expected to fault.
            Assert.Throws<FaultException>(() => service.Shop.GetPoll(null, ServiceFixture.Token()));
        }
    }
}
