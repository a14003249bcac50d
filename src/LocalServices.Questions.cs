/*
 * Serves question catalog data: the list of question types, and the active questions with their
 * active options, type and poll readiness. Both methods check the caller's token, then check its
 * GUID and user against the context from sacEntities.Context(), and only then query. They map
 * entities to DTOs, and any exception is rethrown through FaultMaker. GetQuestion also drops
 * questions that no customer has answered.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SqlClient;
using System.Data;
using System.Data.Entity;


using log4net;


using System.Net.Sockets;

using System.Security.Cryptography;



using RestSharp;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.ServiceModel.Dispatcher;
using SelreRen.DataAccess;
using SelreRen.Helper;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        /// <summary>
        /// Returns every row of QuestionTypes, unfiltered, with ID, Name and Description copied.
        /// </summary>
        public List<QuestionTypeDTO> GetTypeQuestion(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = sacEntities.Context();
                // The GUID check needs the context, so it runs after the context is obtained and
                // before any query.
                Util.CheckGUID(token.GUID, token.UserId, db);

                // ToList loads all types first, so the projection below runs in memory.
                var result = db.QuestionTypes.ToList();

                return result.Select(l => new QuestionTypeDTO
                {
                    ID = l.ID,
                    Name = l.Name,
                    Description = l.Description
                }).ToList();
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public List<QuestionDTO> GetQuestion(SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                var db = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, db);

                // The query and projection run in the database. Only active questions and their
                // active options are kept. _type carries just ID and Name, and Ready comes from
                // the question's poll.
                var result = db.Questions.Include(q => q.Options).Include(q => q.QuestionType).Include(q => q.Poll).AsNoTracking().Where(l => l.Active == true).Select(l => new QuestionDTO
                {
                    ID = l.ID,
                    Description = l.Description,
                    TypeID = l.TypeID,
                    PollID = l.PollID,
                    Text = l.Text,
                    Priority = l.Priority,
                    _options = l.Options.Where(m => m.Active == true).Select(m => new OptionDTO
                    {
                        ID = m.ID,
                        Priority = m.Priority,
                        QuestionID = m.QuestionID,
                        Text = m.Text
                    }).ToList(),
                    _type = new QuestionTypeDTO
                    {
                        ID = l.QuestionType.ID,
                        Name = l.QuestionType.Name
                    },
                    Ready = l.Poll.Ready
                }).ToList();

                // Loads all customer answers grouped by QuestionID. Only the group keys affect the
                // result; answer lists are not copied out. For example, questions 1, 2, 3 with
                // answers for 1 and 3 only yield questions 1 and 3.
                var answerGroups = db.CustomerPollAnswers.Include(l => l.CUSTOMER).GroupBy(l => l.QuestionID).Select(l => new { id = l.Key, answer = l.Select(m => m).ToList() }).ToList();

                // The GroupJoin followed by SelectMany over each question's answer groups acts as
                // an inner join. A question with no customer answers gets an empty group and is
                // dropped. Because answerGroups holds one group per QuestionID, each remaining question
                // appears exactly once.
                return result.GroupJoin(answerGroups, q => q.ID, t => t.id, (q, item) => new { q = q, item = item }).SelectMany(l => l.item, (x, y) => new QuestionDTO()
                {
                    ID = x.q.ID,
                    Description = x.q.Description,
                    TypeID = x.q.TypeID,
                    PollID = x.q.PollID,
                    Text = x.q.Text,
                    Priority = x.q.Priority,
                    _options = x.q._options,
                    _type = x.q._type,
                    Ready = x.q.Ready
                }).ToList();
            }
            catch (Exception ex)
            {
                // Failed checks and query errors alike leave as the exception FaultMaker.Exception
                // builds.
                throw FaultMaker.Exception(ex);
            }
        }
    }
}
