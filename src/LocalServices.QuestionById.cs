/*
 * Turns a string question ID and a session token into a QuestionDTO. The token is checked before
 * the database is queried. The query eagerly loads the question's options, type and poll without
 * tracking and matches only an active question. Only active options are mapped, and every error,
 * including the not-found fault, is rethrown through the catch block.
 */
using RestSharp;
using System;
using System.Data;
using System.Data.Entity;
using System.Linq;
using SelreRen.DataAccess;
using SelreRen.Helper;
using System.Web;
using System.ServiceModel.Web;
using System.ServiceModel;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {

        /// <summary>
        /// Loads one active question for a checked session and maps it with its type, its active
        /// options and its poll's readiness.
        /// </summary>
        public QuestionDTO GetQuestionById(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var sac = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, sac);
                // int.Parse throws on input such as "12a" or a value outside int range; the catch
                // below wraps that error.
                int questionID = int.Parse(id);
                // The three Include calls load the navigations that the mapping below reads, in
                // the same query as the question.
                var question = sac.Questions
                    .Include(q => q.Options)
                    .Include(q => q.QuestionType)
                    .Include(q => q.Poll)
                    .AsNoTracking()
                    .FirstOrDefault(q => q.Active && q.ID == questionID);

                // A missing ID and an inactive question both end up here.
                if (question == null)
                {
                    throw FaultMaker.NotFound();
                }

                return new QuestionDTO
                {
                    ID = question.ID,
                    Description = question.Description,
                    TypeID = question.TypeID,
                    PollID = question.PollID,
                    Text = question.Text,
                    Priority = question.Priority,
                    _options = question.Options
              .Where(e => e.Active)
              .Select(e =>
              {
                  return new OptionDTO
                  {
                      ID = e.ID,
                      QuestionID = e.QuestionID,
                      Text = e.Text,
                      Priority = e.Priority
                  };
              }).ToList(),
                    _type = new QuestionTypeDTO
                    {
                        ID = question.QuestionType.ID,
                        Name = question.QuestionType.Name
                    },
                    Ready = question.Poll.Ready
                };
            }
            catch (Exception ex)
            {
                // The NotFound fault thrown above also passes through here before it reaches the
                // caller.
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
