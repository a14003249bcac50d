/*
 * Returns the active questions of one poll, each with its active options, its type and the poll's
 * Ready flag, after checking the caller's security token. The token is checked first, then its
 * GUID is checked against the database context, and only then is the id parsed and queried. Any
 * exception raised along the way is converted by FaultMaker and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public List<QuestionDTO> GetQuestionByPollId(string id, SecurityToken token)
        {
            try
            {
                int pollId = 0;
                List<long> questionIds = null;

                Helper.Util.CheckToken(token);
                DataAccess.sacEntities context =     DataAccess.sacEntities.Context();

                Helper.Util.CheckGUID(token.GUID, token.UserId, context);

                // A non-numeric or out-of-range id throws here, and the catch block turns that
                // into a fault.
                pollId = Int32.Parse(id);

                // Options are filtered to active ones inside the projection, so a question whose
                // options are all inactive still appears, with an empty option list.
                var questions =  context.Questions.Include(q => q.Options).Include(q => q.QuestionType).Include(q => q.Poll).AsNoTracking().Where(q => q.Active && q.PollID == pollId)
                .Select(q => new QuestionDTO
                {
                    ID = q.ID,
                    Description = q.Description,
                    TypeID = q.TypeID,
                    PollID = q.PollID,
                    Text = q.Text,
                    Priority = q.Priority,
                    _options = ( from o in (from o in q.Options where o.Active select o) select new OptionDTO{ID = o.ID, Priority = o.Priority, QuestionID = o.QuestionID, Text = o.Text}).ToList(),
                    _type = new QuestionTypeDTO { ID= q.QuestionType.ID, Name = q.QuestionType.Name },
                    Ready = q.Poll.Ready,
                }).ToList();

                questionIds = (from q in questions select q.ID).ToList();



                // Answers are grouped by question id, so each question can match at most one
                // group.
                var customerPollAnswers = context.CustomerPollAnswers.Include(c => c.CUSTOMER).Where(q => questionIds.Contains(q.QuestionID))
                .GroupBy(q => q.QuestionID).Select(q => new { id = q.Key, answer = q.Select(qq => qq).ToList() }).ToList();


                // The left join with DefaultIfEmpty keeps questions that have no answers, and
                // because there is one group per key, each question yields exactly one result row.
                return (from q in questions
                        join r in customerPollAnswers on q.ID equals r.id into questionAnswers
                        from customerPoll in questionAnswers.DefaultIfEmpty()
                        select new QuestionDTO{ID = q.ID, Description = q.Description, TypeID = q.TypeID, PollID = q.PollID
                        , Text = q.Text, Priority = q.Priority, _options = q._options, _type = q._type, Ready = q.Ready }).ToList();


            }
            catch (Exception ex)
            {



                throw SelreRen.Helper.FaultMaker.Exception(ex);
            }
        }
    }
}
