/*
 * Returns poll summaries to a caller once the token and its GUID have been checked against the
 * database. GetPoll filters active polls by optional start-date bounds and projects each with its
 * count of active questions. It then attaches a participant count per poll, taken from answers
 * grouped by the question's PollID. GetPollById does the same for one poll and raises a not-found
 * fault when no active poll has that id. Any exception, the not-found fault included, leaves
 * through FaultMaker.Exception.
 */
using SelreRen.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System.Data.Entity;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices,IShopServices
    {
        public List<PollDTO> GetPoll(DateFromTo dateFromTo, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                // The GUID check needs the context, so the context is created before it.
                Util.CheckGUID(token.GUID, token.UserId,context);

                IQueryable<Poll> data = context.Polls.Include(dd => dd.Questions).AsNoTracking()
                    .Where(k => k.Active);

                if (dateFromTo != null)
                {
                    // Both bounds are strict string comparisons on StartDate, so a poll whose
                    // StartDate equals From or TO is excluded. Blank or whitespace-only bounds add
                    // no filter.
                    string beginDate = string.IsNullOrWhiteSpace(dateFromTo.From?.Trim()) ? "" : dateFromTo.From?.Trim();
                    if (!string.IsNullOrWhiteSpace(beginDate))
                        data = data.Where(m => m.StartDate.CompareTo(beginDate) > 0);
                    string endDate = string.IsNullOrWhiteSpace(dateFromTo.TO?.Trim()) ? "" : dateFromTo.TO?.Trim();
                    if (!string.IsNullOrWhiteSpace(endDate))
                        data = data.Where(m => m.StartDate.CompareTo(endDate) < 0);
                }


                // ToList runs the poll query here. Inactive questions are not counted in
                // CountQuestion.
                var polls = data.Select(m => new PollDTO
                {
                    ID = m.ID,
                    Name = m.Name,
                    StartDate = m.StartDate,
                    ExpierDate = m.ExpierDate,
                    CountQuestion = m.Questions.Where(d => d.Active).Count(),
                    Ready = m.Ready
                }).ToList();


                // A participant is a distinct shmo value. One shmo answering three questions of a
                // poll counts once. This query is only enumerated by the GroupJoin below, against
                // an already materialized list.
                var participantCounts = context.CustomerPollAnswers.Include(dd => dd.Question)
                    .GroupBy(m => m.Question.PollID)
                    .Select(m => new {pollID = m.Key, count = m.GroupBy(x => x.shmo).Count()});

                // Left outer join done in memory: polls with no answers keep NumberOfParticipants
                // 0 instead of being dropped, and each poll yields at most one row because
                // participantCounts has one entry per PollID.
                return polls.GroupJoin(participantCounts, k => k.ID, pp => pp.pollID,
                        (poll, counts) => new { poll, counts })
                    .SelectMany(t => t.counts.DefaultIfEmpty(), (t, participantCount) => new PollDTO()
                    {
                        ID = t.poll.ID,
                        CountQuestion = t.poll.CountQuestion,
                        ExpierDate = t.poll.ExpierDate,
                        Name = t.poll.Name,
                        NumberOfParticipants = participantCount?.count??0,
                        Ready = t.poll.Ready,
                        StartDate = t.poll.StartDate
                    }).ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public PollDTO GetPollById(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);
                // A non-numeric id makes int.Parse throw, which the catch turns into a fault.
                int pollId = int.Parse(id);

                var res = context.Polls.Include(dd => dd.Questions).AsNoTracking()
                    .Where(z => z.Active && z.ID == pollId)
                    .FirstOrDefault();
                if (res == null)
                {
                    throw FaultMaker.NotFound();
                }

                PollDTO poll = new PollDTO()
                {
                    ID = res.ID,
                    Name = res.Name,
                    StartDate = res.StartDate,
                    ExpierDate = res.ExpierDate,
                    CountQuestion = res.Questions.Where(k => k.Active).Count()
                };
                // This counts distinct shmo values over answers to every question of the poll,
                // with no filter on question Active.
                poll.NumberOfParticipants = context.CustomerPollAnswers.Where(m => m.Question.PollID == res.ID)
                    .GroupBy(m => m.shmo).Count();
                poll.Ready = res.Ready;
                return poll;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

    }
}
