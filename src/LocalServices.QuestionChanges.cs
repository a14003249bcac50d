/*
 * Exposes question and poll maintenance as service calls: inserting, updating and soft-deleting
 * questions with their options, storing a customer's poll answers, and marking a poll ready. Each
 * method checks the token first, then creates an entity context and checks the token's GUID and
 * user against it, then reads or changes entities, and saves once. Any exception, including
 * not-found and bad-request faults thrown inside the try, goes through the catch and is wrapped by
 * FaultMaker.Exception. Questions, options and polls are never removed; they are hidden by setting
 * Active to false.
 */
using SelreRen.DataAccess;
using SelreRen.Helper;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Data.Entity;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel.DataAnnotations;
using System.Dynamic;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using System.Net.Http;
using RestSharp;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using Newtonsoft.Json;

/// <summary>
/// All services located in this partial class
/// </summary>
namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {
        public QuestionDTO PostInsertQuestion(QuestionDTO question, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                // The GUID check needs the context, so it can only run after the context is
                // created.
                Util.CheckGUID(token.GUID, token.UserId, context);

                // The options are built as part of the new question, so they are stored by the
                // same SaveChanges call as the question.
                Question model = new Question
                {
                    Text = question.Text,
                    PollID = question.PollID,
                    Priority = question.Priority,
                    TypeID = question.TypeID,
                    Description = question.Description,
                    Active = true,
                    Options = question._options.Select(n => new Option
                    {
                        QuestionID = n.QuestionID,
                        Text = n.Text,
                        Priority = n.Priority,
                        Active = true
                    }).ToList()

                };

                context.Questions.Add(model);
                // Saving first lets the database assign model.ID, which the reload below depends
                // on.
                context.SaveChanges();

                return GetQuestionById(model.ID.ToString(), token);

            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }

        }

        public QuestionDTO PostUpdateQuestion(string id, QuestionDTO question, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                // A non-numeric id such as "abc" makes int.Parse throw, and the catch below wraps
                // that error.
                int QuestionID = int.Parse(id);
                // Only active questions can be updated; a soft-deleted question is treated as not
                // found.
                var model = context.Questions.Where(n => n.Active == true && n.ID == QuestionID).FirstOrDefault();
                if (model == null)
                {
                    throw FaultMaker.NotFound();
                }

                model.Text = question.Text;
                model.Description = question.Description;
                // Priority and PollID are not copied from the input, so they keep their stored
                // values.
                model.TypeID = question.TypeID;

                // Every option of the question is deactivated, including options the input still
                // lists with a nonzero ID; only entries with ID 0 are added back as new active
                // rows. For example, input options with IDs 5, 0, 0 leave option 5 inactive and
                // create two new options.
                var options = context.Options.Where(n => n.QuestionID == QuestionID).ToList();
                options.ForEach(n => n.Active = false);
                if (question._options.Any(n => n.ID == 0))
                {
                    var newOptions = question._options.Where(n => n.ID == 0).Select(n => new Option
                    {
                        QuestionID = QuestionID,
                        Text = n.Text,
                        Priority = n.Priority,
                        Active = true
                    }).ToList();

                    context.Options.AddRange(newOptions);
                }


                context.SaveChanges();
                return GetQuestionById(id, token);
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool PostDeleteQuestion(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                int QuestionID = int.Parse(id);

                // Deleting an already inactive question reports not found instead of succeeding a
                // second time.
                var model = context.Questions.Where(n => n.ID == QuestionID && n.Active == true).FirstOrDefault();
                if (model == null)
                {
                    throw FaultMaker.NotFound();
                }

                model.Active = false;
                context.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool PostInsertAnswerQuestion(string shMo, List<AcswerQuestionDTO> answerQuestion, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                // An empty list is rejected before any database work; a null list makes Any throw,
                // and that is wrapped by the catch.
                if (!answerQuestion.Any())
                    throw FaultMaker.BadRequest("داده های پاسخ نامعتبر است.");

                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                // Every answer row gets this same customer number, and each answer's QuestionID
                // comes from its DTO as given.
                int shmo = int.Parse(shMo);

                var newAnswers = answerQuestion.Select(n => new CustomerPollAnswer
                {
                    QuestionID = n.QuestionID,
                    shmo = shmo,
                    Response = n.Answer
                }).ToList();

                context.CustomerPollAnswers.AddRange(newAnswers);

                context.SaveChanges();

                return true;
            }
            catch (Exception ex)
            {
                throw FaultMaker.Exception(ex);
            }
        }

        public bool PostPublishPoll(string id, SecurityToken token)
        {
            try
            {
                Util.CheckToken(token);
                sacEntities context = sacEntities.Context();
                Util.CheckGUID(token.GUID, token.UserId, context);

                int PollID = int.Parse(id);

                // Only active polls can be published; setting Ready on a poll that is already
                // ready still returns true.
                var model = context.Polls.Where(n => n.ID == PollID && n.Active == true).FirstOrDefault();
                if (model == null)
                {
                    throw FaultMaker.NotFound();
                }

                model.Ready = true;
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
