/*
 * Serves poll reads and admin edits. The customer read returns a poll with its sendable questions
 * only while it is open or after that customer has answered it. The admin read adds a count of
 * distinct participants. Insert, update and soft delete round out the set. Every method checks the
 * token first, the non-customer ones also check its GUID, and each opens its own context. All
 * exceptions, including not-found faults, are passed through FaultMaker.Exception before leaving.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.CodeDom;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace SelreRen
{
    public partial class LocalServices
    {
        public PollByQuestionDTO GetPollWithQuestionCustomer(string id, string shMo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                // int.Parse throws on a non-numeric id or shMo, and the catch below rewraps that
                // exception.
                int PollID = int.Parse(id);
                int shmo = int.Parse(shMo);
                // The date window below compares this string with StartDate and ExpierDate by
                // CompareTo, so all three must share a format whose text order matches date order.
                string dateToday = Util.ReturnDateServer(context);

                // Loaded once and reused both for the open-or-answered filter and for
                // Participation.
                var customerAnswers = context.CustomerPollAnswers.Include(x => x.Question).Where(x => x.shmo == shmo && x.Question.PollID == PollID)
               .ToList();

                // The query above already pins PollID, so this list is either empty or holds just
                // PollID; Contains below therefore means "this customer has answered".
                var answeredPollIds = customerAnswers.Select(x => x.Question.PollID).Distinct().ToList();

                // Active is always required. Otherwise, for example, a poll that starts tomorrow
                // or has Ready false is returned only if the customer already answered it.
                var res = context.Polls.Include(x => x.Questions).AsNoTracking().FirstOrDefault(x => x.Active == true && x.ID == PollID && ((x.ExpierDate.CompareTo(dateToday) >= 0 && x.StartDate.CompareTo(dateToday) <= 0 && x.Ready == true) || answeredPollIds.Contains(x.ID)));

                if (res == null)
                {
                    throw FaultMaker.NotFound();
                }

                // Questions with a null or empty SendOption are excluded from both the count and
                // the list, which is sorted by ID; questions with SendOption null, "" and "x" give
                // CountQuestion 1.
                return new PollByQuestionDTO
                {
                    _Poll = new PollDTO
                    {
                        ID = res.ID,
                        Name = res.Name,
                        StartDate = res.StartDate,
                        ExpierDate = res.ExpierDate,
                        CountQuestion = res.Questions.Where(x => x.SendOption != null && x.SendOption != "").Count(),
                        Participation = customerAnswers.Any(),
                        Ready = res.Ready
                    },

                    _Question = res.Questions.Where(x => x.SendOption != null && x.SendOption != "").Select(x => new QuestionDTO
                    {
                        ID = x.ID,
                        Text = x.Text,
                        Description = x.Description,
                        SendOption = x.SendOption,
                        PollID = x.PollID,
                        ResonceOption = x.ResonceOption

                    }).OrderBy(x => x.ID).ToList()
                };
            }
            catch (Exception ex)
            {
                // NotFound thrown above lands here too and is wrapped like any other error.
                throw FaultMaker.Exception(ex);
            }
        }

        public PollByQuestionDTO GetPollWithQuestion(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                int PollID = int.Parse(id);


                // Unlike the customer read, no date window or Ready test applies here; only Active
                // is required.
                var res = context.Polls.Include(x => x.Questions).AsNoTracking().FirstOrDefault(x => x.Active == true && x.ID == PollID);
                if (res == null)
                {
                    throw FaultMaker.NotFound();
                }

                // These are answer rows, one per answered question, not one per customer.
                var participants = context.CustomerPollAnswers.Include(x => x.CUSTOMER).Where(x => x.Question.PollID == res.ID).ToList();

                // NumberOfParticipants groups rows by shmo, so rows for shmo 7, 7 and 9 give 2
                // participants.
                return new PollByQuestionDTO
                {
                    _Poll = new PollDTO
                    {
                        ID = res.ID,
                        Name = res.Name,
                        StartDate = res.StartDate,
                        ExpierDate = res.ExpierDate,
                        CountQuestion = res.Questions.Where(x => x.SendOption != null && x.SendOption != "").Count(),
                        NumberOfParticipants = participants.GroupBy(x => x.shmo).Count(),

                        Ready = res.Ready
                    },

                    _Question = res.Questions.Where(x => x.SendOption != null && x.SendOption != "").Select(x => new QuestionDTO
                    {
                        ID = x.ID,
                        Text = x.Text,
                        Description = x.Description,
                        SendOption = x.SendOption,
                        PollID = x.PollID,
                        ResonceOption = x.ResonceOption

                    }).OrderBy(x => x.ID).ToList()
                };
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public PollDTO PostInsertPoll(PollDTO poll, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                // Only name and dates are taken from the DTO, and Active is forced to true.
                Poll newPoll = new Poll
                {
                    Name = poll.Name,
                    StartDate = poll.StartDate,
                    ExpierDate = poll.ExpierDate,
                    Active = true
                };
                context.Polls.Add(newPoll);

                // The generated ID is only available after saving, and GetPollById needs it.
                context.SaveChanges();

                return GetPollById(newPoll.ID.ToString(), token);
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public PollDTO PostUpdatePoll(string id, PollDTO poll, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                int PollID = int.Parse(id);

                // Inactive polls count as not found, so a soft-deleted poll cannot be edited.
                Poll res = context.Polls.FirstOrDefault(x => x.ID == PollID && x.Active == true);
                if (res == null)
                {
                    throw FaultMaker.NotFound();
                }

                // Only name and dates change; Ready and the questions keep their stored values.
                res.Name = poll.Name;
                res.StartDate = poll.StartDate;
                res.ExpierDate = poll.ExpierDate;

                context.SaveChanges();

                return GetPollById(id, token);
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool PostDeletePoll(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                int PollID = int.Parse(id);

                Poll res = context.Polls.FirstOrDefault(x => x.ID == PollID && x.Active == true);

                if (res == null)
                {
                    throw FaultMaker.NotFound();
                }

                // Soft delete: the row stays, but every query here requires Active, so it
                // disappears from them, and a second delete raises NotFound.
                res.Active = false;

                context.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
