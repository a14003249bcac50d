/*
 * Serves a customer's survey flow against the entity context from sacEntities.Context(): listing
 * open polls, fetching one poll with the caller's stored answers, saving answers, recording a
 * completion row, and tallying results. Each method turns the SecurityToken into the int shmo via
 * Authenticate, and the caller's own rows are keyed by it. SubmitAnswer inserts a
 * TBL_CustomerPollAnswer header with done false plus one CustomerPollAnswer per answered question.
 * CustomerPollAnswer later finds that header by shmo and PollID and sets done, after which
 * GetAllSurvay and SubmitAnswer no longer admit the poll. Inside the try blocks, exceptions go to
 * HandleGeneralError and come back as an Error object instead of propagating.
 */
using SelreRen.Model;
using System;
using System.Web;
using System.Data.Common;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Security.Principal;
using RestSharp;
using System.Linq.Expressions;
using System.Data;
using SelreRen.DataAccess;
using System.Linq;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Entity;



namespace SelreRen
{
    public partial class LocalServices : SelreRen.ILocalServices, SelreRen.IShopServices
    { 

        /// <summary>
        /// Records completion of a poll for the caller, keyed by shmo and entry.PollID. An existing
        /// row, such as the done-false header SubmitAnswer inserts, is updated in place; otherwise
        /// a new row is created already marked done. Both paths return the same success message.
        /// </summary>
        public SurveryModel CustomerPollAnswer(SecurityToken token, TblCustomerPollAnswerDTO entry)
        {
        
            try
            {
                int shmo = Authenticate(token);

                var ctx = sacEntities.Context();

                // Looks up the row by both keys; when several exist, only the first one returned
                // is updated.
                var first = ctx.TBL_CustomerPollAnswer.FirstOrDefault(s => s.shmo == shmo && s.PollID == entry.PollID);

                if (first!=null)
                {


                    // Overwrites BS1 to BS4 and comment with the submitted values, while AddDate
                    // keeps the value set when the row was created.
                    first.BS1 = entry.BS1;
                    first.BS2 = entry.BS2;
                    first.BS3 = entry.BS3;
                    first.BS4 = entry.BS4;
                    // Setting done is what puts this PollID into the participation lists that
                    // GetAllSurvay and SubmitAnswer build, so the poll is excluded from both
                    // afterwards.
                    first.done = true;
                    first.comment = entry.comment;
                    ctx.SaveChanges();

                     return new SurveryModel() { Error = new Error() { Successfull = true, ErrorMessage = "آزمون ممنون با موفقیت ثبت شد" } };
                }
                else {
                    // The new row carries the same fields as the update path, plus AddDate from
                    // the server's local clock.
                    var tblCustomerPollAnswer = new TBL_CustomerPollAnswer() { shmo = shmo, PollID = entry.PollID, done = true, AddDate = DateTime.Now, BS1 = entry.BS1, BS2 = entry.BS2, BS3 = entry.BS3, BS4 = entry.BS4, comment=entry.comment };
                    ctx.TBL_CustomerPollAnswer.Add(tblCustomerPollAnswer);
                    ctx.SaveChanges();
                    return new SurveryModel() { Error = new Error() { Successfull = true, ErrorMessage = "آزمون ممنون با موفقیت ثبت شد" } };

                }


            }

            catch (SqlException ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                // The message is Messages().GeneralError, a hyphen, then the raw exception
                // message.
                return new SurveryModel() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };

            }

            //يوفر مخرجات لأي خطأ غير محدد محتمل
            catch (Exception ex)
            {
                // Register the error.
                HandleGeneralError(ex);
                // Any other exception produces a response of the same shape as the SqlException
                // case.
                return new SurveryModel() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };

            }
        }

        /// <summary>
        /// Lists the polls the caller may still answer, with their active questions and options.
        /// Content is null instead of an empty list when nothing qualifies.
        /// </summary>
        public SurveryListDTO GetAllSurvay(SecurityToken token, GetPastSurveyModel entry)
        {
            try
            {
                int shmo = Authenticate(token);
                var context = sacEntities.Context();

               
                // dateToday is compared against StartDate and ExpierDate as strings, so the stored
                // dates must share its format and ordering for the date window to hold.
                string dateToday = Helper.Util.GetCurrentShamsiDate();
                // Only rows with done true count as participation, so a header that SubmitAnswer
                // left with done false does not hide the poll.
                List<int> ParticipationPollID = context.TBL_CustomerPollAnswer.Where(s => s.shmo == shmo && s.done == true).Select(s => s.PollID).ToList();


                
                // When acceptOrreject is false, no poll query runs and the response carries
                // success with Content null.
                if (entry.acceptOrreject)
                {
                    // The first Where runs in SQL. Both date tests are strict, so a poll whose
                    // StartDate or ExpierDate equals today is left out. AsEnumerable moves the
                    // participation filter into memory, where it checks the loaded
                    // ParticipationPollID list.
                    var res =
                   context.Polls.Where(
                       s =>
                           s.Ready == true && s.IsDefault == false && s.IsExamination == true && s.Active == true &&
                           s.PollTypeID == (int)PollType.Normal &&
                           s.ExpierDate.CompareTo(dateToday) > 0 &&
                           s.StartDate.CompareTo(dateToday) < 0


                                 ).AsEnumerable()

                    .Where(s => !ParticipationPollID.Contains(s.ID))
                   .OrderByDescending(s => s.ID)
                   .ToList();
                    // SendList collects only polls that end up with at least one question.
                    // maxversion, computed next, is the highest ID among ready, non-default polls
                    // with PollTypeID 3. The int? cast makes Max return null, and so 0, when none
                    // match, instead of throwing on an empty set.
                    var SendList = new List<PollDTO>();


                    //گرفتن جدیدترین شماره پیمایش جاری
                    int maxversion = context.Polls.Where(s => s.Ready == true && s.IsDefault == false && s.PollTypeID == 3).Max(s => (int?)s.ID) ?? 0;


                    // Each poll is mapped to a PollDTO, and its questions are loaded by a separate
                    // query per poll.
                    res.ForEach(w =>
                    {

                        var x = new PollDTO();

                        x.ID = w.ID;
                        x.Name = w.Name;
                        x.Description = w.Description;
                        x.PollTypeID = w.PollTypeID;
                        x.StartDate = w.StartDate;
                        x.ExpierDate = w.ExpierDate;
                        x.Ready = w.Ready;

                        // Include pulls QuestionType into the same query because the "BSC Q" check
                        // below reads QuestionType.Description.
                        var Questions = context.Questions
                         .Include(s => s.QuestionType)
                         .Where(s => s.PollID == w.ID && s.Active == true).ToList();
                        // Options are filtered to Active and sorted by Priority. Answer is left
                        // empty here, unlike GetPollByID, which fills in stored responses.
                        var questionDtos = Questions.Where(s => s.PollID == w.ID)
                            .Select(s => new QuestionDTO
                            {
                                ID = s.ID,
                                Text = s.Text,
                                Description = s.Description,
                                TypeID = s.TypeID,
                                _type = new QuestionTypeDTO { ID = s.QuestionType.ID, Name = s.QuestionType.Name },
                                _options =
                                     s.Options.Where(o => o.Active).Select(c => new OptionDTO()
                                     {
                                         Active = c.Active,
                                         ID = c.ID,
                                         Text = c.Text,
                                         IsAnswer = c.IsAnswer,
                                         Priority = c.Priority,
                                         QuestionID = c.QuestionID
                                     }).OrderBy(z => z.Priority).ToList(),
                                PollID = s.PollID,
                                Priority = s.Priority,
                                Answer = "",
                                shmo = shmo,
                                Ready = w.Ready

                            })

                            .OrderBy(s => s.Priority)
                            .ToList();



                        // A second pass over the entity list rewrites the display text of "BSC Q"
                        // questions in questionDtos, matched by ID.
                        foreach (var question in Questions)
                        {
                            if (question.QuestionType.Description == "BSC Q")
                            {
                                // The linked option ID is read from characters 7 to 10 of the
                                // first option's text, taken from all of the question's options
                                // and not only active ones. For example, "abcdefg0042" gives
                                // "0042" and ID 42. Convert.ToInt32 throws on non-digits, which
                                // lands in the general catch and fails the whole listing.
                                var linkedOptionId = Convert.ToInt32(question.Options.FirstOrDefault().Text.Substring(7, 4));
                                var linkedOption = context.Options.Where(p => p.ID == linkedOptionId).FirstOrDefault();
                                // If no option has that ID, the question text stays unchanged.
                                if (linkedOption != null)
                                {
                                    // Newlines in both texts become "-". With Environment.NewLine
                                    // as \r\n, question "A\r\nB" with option "C" becomes "-- A-B C
                                    // --".
                                    var t = question.Text.Replace(Environment.NewLine, "-");
                                    var des = linkedOption.Text.Replace(Environment.NewLine, "-");
                                    var q = questionDtos.Where(s => s.ID == question.ID).FirstOrDefault();
                                    q.Text = $"-- {t} {des} --";
                                    questionDtos[questionDtos.IndexOf(q)] = q;
                                }
                            }
                        }


                        x.PollQuestions = questionDtos;



                        // A poll with no active questions is not returned. If the caller already
                        // has a row for it, that row is marked done, so later calls exclude the
                        // poll through ParticipationPollID. Without a row nothing is saved, and
                        // the poll is checked again on the next call.
                        if (questionDtos.Count == 0)
                        {
                            var first = context.TBL_CustomerPollAnswer.FirstOrDefault(s => s.shmo == shmo && s.PollID == x.ID);

                            if (first != null)
                            {
                                first.done = true;
                                context.SaveChanges();
                            }
                        }
                        else
                        {
                            SendList.Add(x);
                        }


                    });

                    // Sorted by descending ID, so the newest poll comes first.
                    var polls = SendList.OrderByDescending(s => s.ID).ToList();

                    // Content keeps only Ready polls and is null when there are none. Maxversion
                    // carries the highest ID computed above.
                    return new SurveryListDTO()
                    {
                        Content = polls.Count(s => s.Ready) == 0 ? null : polls.Where(s => s.Ready).ToList(),
                        Maxversion = maxversion,
                        Error = new Error() { Successfull = true }
                    };

                }
                else {

                    // The Ready count on this empty list is 0, so Content is always null on this
                    // branch.
                    var polls = new List<PollDTO>();

                    return new SurveryListDTO()
                    {
                        Content = polls.Count(s => s.Ready) == 0 ? null : polls.Where(s => s.Ready).ToList(),

                        Error = new Error() { Successfull = true }
                    };
                }

            
               
            }
            catch (SqlException ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new SurveryListDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
            //يوفر مخرجات لأي خطأ غير محدد محتمل
            catch (Exception ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new SurveryListDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
        }

        /// <summary>
        /// Returns one poll by ID with its active questions and the caller's stored response for
        /// each question. Unlike GetAllSurvay, it applies no date, Ready or participation filter,
        /// so expired or already answered polls are returned too.
        /// </summary>
        public PollDTO GetPollByID(SecurityToken token, int PollID)
        {
            try
            {
                int shmo = Authenticate(token);
                var context = sacEntities.Context();

                string dateToday = Helper.Util.GetCurrentShamsiDate();
                List<int> ParticipationPollID = context.TBL_CustomerPollAnswer.Where(s => s.shmo == shmo && s.done == true).Select(s => s.PollID).ToList();
                // Loads every answer the caller has given, across all polls, into memory for the
                // per-question lookup below.
                List<CustomerPollAnswer> ParticipationQuestion = context.CustomerPollAnswers.Where(s => s.shmo == shmo).ToList();


                var res = context.Polls.FirstOrDefault(s =>
                   s.ID == PollID);

                // A missing ID yields the EmptyPoll message with Successfull false.
                if (res != null)
                {
                    // ToList runs the SQL first, so the Select projection, with its ?. and
                    // in-memory lookup, runs as LINQ to Objects. Answer takes the Response of the
                    // first stored answer for that QuestionID, or "" when there is none.
                    var Questions = context.Questions
                        .Include(s => s.QuestionType)
                        .Where(s => s.PollID == res.ID && s.Active == true)
                        .ToList()
                        .Select(s => new QuestionDTO
                        {
                            ID = s.ID,
                            Text = s.Text,
                            Description = s.Description,
                            TypeID = s.TypeID,
                            _type = new QuestionTypeDTO { ID = s.QuestionType.ID, Name = s.QuestionType.Name, Description = s.QuestionType.Description },
                            _options =
                                 s.Options.Where(o => o.Active).Select(c => new OptionDTO()
                                 {
                                     Active = c.Active,
                                     ID = c.ID,
                                     Text = c.Text,
                                     IsAnswer = c.IsAnswer,
                                     Priority = c.Priority,
                                     QuestionID = c.QuestionID
                                 }).OrderBy(z => z.Priority).ToList(),

                            PollID = s.PollID,
                            Priority = s.Priority,
                            Answer = ParticipationQuestion.FirstOrDefault(f => f.QuestionID == s.ID)?.Response ?? "",
                            Ready = res.Ready

                        })
                        .OrderBy(s => s.Priority)
                        .ToList();
                    // Same "BSC Q" rewrite as in GetAllSurvay, but here the check reads the DTO.
                    // The first option is therefore the lowest-Priority active one, so characters
                    // 7 to 10 may come from a different option than in the listing.
                    foreach (var question in Questions)
                    {
                        if (question._type.Description == "BSC Q")
                        {
                            var linkedOptionId = Convert.ToInt32(question._options.FirstOrDefault().Text.Substring(7, 4));
                            var linkedOption = context.Options.Where(p => p.ID == linkedOptionId).FirstOrDefault();
                            if (linkedOption != null)
                            {
                                var t = question.Text.Replace(Environment.NewLine, "-");
                                var des = linkedOption.Text.Replace(Environment.NewLine, "-");
                                // Text is changed on the DTO directly, since Questions already
                                // holds the final objects.
                                question.Text = $"-- {t} {des} --";
                            }
                        }
                    }

                    // The success result copies the poll fields but not Ready, and it sets no
                    // Error object, while the not-found branch does set one.
                    return new PollDTO()
                    {
                        ID = res.ID,
                        StartDate = res.StartDate,
                        Description = res.Description,
                        Name = res.Name,
                        PollTypeID = res.PollTypeID,
                        ExpierDate = res.ExpierDate,
                        PollQuestions = Questions.ToList(),
                    };


                }
                else
                {
                    return new PollDTO() { Error = new Error() { Successfull = false, ErrorMessage = new Messages().EmptyPoll } };
                }
            }
            catch (SqlException ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new PollDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
            //يوفر مخرجات لأي خطأ غير محدد محتمل
            catch (Exception ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new PollDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
        }


        /// <summary>
        /// Saves the caller's answers to a poll that is still open to them. The whole answer set
        /// travels as a JSON array in the Answer of the first entry in PollQuestions; the other
        /// entries are not read.
        /// </summary>
        public NormalResDTO SubmitAnswer(SecurityToken token, PollDTO entry)
        {
            // Logging happens before the try block, so a failure here is not turned into an Error
            // response. The ?. operators mean an empty PollQuestions list logs blanks, for example
            // "SubmitAnswer | SubmitAnswer-PollID: 7 -QID:  -Response: ".
            InsertLog(new WebServiceLog()
            {
                EntryDate = DateTime.Now,
                APIName = "SubmitAnswer | SubmitAnswer-PollID: " + entry.ID + " -QID: " + entry.PollQuestions.FirstOrDefault()?.ID + " -Response: " + entry.PollQuestions.FirstOrDefault()?.Answer
            });
            try
            {
                int shmo = Authenticate(token);
                var context = sacEntities.Context();



                string dateToday = Helper.Util.GetCurrentShamsiDate();
                List<int> ParticipationPollID = context.TBL_CustomerPollAnswer.Where(s => s.shmo == shmo && s.done == true).Select(s => s.PollID).ToList();

                // Applies the same eligibility rules as GetAllSurvay's first filter plus the
                // participation check; here Contains on the in-memory list becomes an SQL IN over
                // those IDs. Any mismatch, including a poll already done, returns
                // UnsuccessfulVote.
                var res = context.Polls.FirstOrDefault(s =>
                   s.ID == entry.ID && s.Ready == true && s.IsDefault == false && s.IsExamination == true && s.Active == true &&
                   s.PollTypeID == (int)PollType.Normal &&
                   s.ExpierDate.CompareTo(dateToday) > 0 &&
                   s.StartDate.CompareTo(dateToday) < 0
                   && !ParticipationPollID.Contains(s.ID)
                );

                if (res != null)
                {
                    // The JSON must deserialize to a list of AcswerQuestionDTO carrying QuestionID
                    // and Answer. For example, [{"QuestionID":5,"Answer":"12,15"}] stores Response
                    // "12,15" for question 5, the comma-joined format that GetPollResultByID
                    // splits.
                    List<AcswerQuestionDTO> answerObj = JsonConvert.DeserializeObject<List<AcswerQuestionDTO>>(entry.PollQuestions.FirstOrDefault().Answer);
                    // The header starts with done false, and CustomerPollAnswer later sets it to
                    // true. Until then the participation filter does not exclude the poll, so a
                    // repeat call passes the check again.
                    var tblCustomerPollAnswer = new TBL_CustomerPollAnswer() { shmo = shmo, PollID = res.ID, done = false, AddDate = DateTime.Now };
                    context.TBL_CustomerPollAnswer.Add(tblCustomerPollAnswer);
                    // The header is saved before the answers, so if the second SaveChanges fails,
                    // the header stays stored without answers.
                    context.SaveChanges();

                    // Answer rows carry no PollID; they tie to the poll only through QuestionID,
                    // which GetPollResultByID follows via Question.PollID.
                    var customerAnswer = answerObj.Select(s => new CustomerPollAnswer() { shmo = shmo, QuestionID = s.QuestionID, Response = s.Answer }).ToList();
                    context.CustomerPollAnswers.AddRange(customerAnswer);
                    context.SaveChanges();


                    return new NormalResDTO() { Error = new Error() { Successfull = true, ErrorMessage = new Messages().MyVote } };

                }
                else
                {
                    return new NormalResDTO() { Error = new Error() { Successfull = false, ErrorMessage = new Messages().UnsuccessfulVote } };
                }


            }
            catch (SqlException ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new NormalResDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
            //يوفر مخرجات لأي خطأ غير محدد محتمل
            catch (Exception ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new NormalResDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
        }

        /// <summary>
        /// Tallies all customers' answers for one poll, per question and per option. No date, Ready
        /// or ownership check is applied, and a missing poll returns the ResultPollNotTime message.
        /// </summary>
        public PollDTO GetPollResultByID(SecurityToken token, GetPollResult entry)
        {
            try
            {
                int shmo = Authenticate(token);
                var context = sacEntities.Context();


                var res = context.Polls.FirstOrDefault(s =>
                (s.ID == entry.PollID
                ));
                if (res == null)
                {
                    return new PollDTO() { Error = new Error() { Successfull = false, ErrorMessage = new Messages().ResultPollNotTime } };
                }
                else
                {
                    // Loads every stored answer, from every customer, whose question belongs to
                    // this poll; the counts below are computed from this list in memory.
                    var Participants = context.CustomerPollAnswers
                                  
                                    .Where(s => s.Question.PollID == res.ID)
                                    .ToList();

                    // Only active options are tallied. For option ID 12, CountIsAnswer counts
                    // responses to the question whose comma-split tokens include exactly "12":
                    // "3,12" counts, while "112" and "3, 12" do not, the latter because its token
                    // is " 12". A response naming two options counts once in NumberOfReplies but
                    // once for each option, so option counts can sum above NumberOfReplies.
                    // CustomerAnswer lists the full response strings behind each option's count.
                    var Questions = context.Questions
                                    .Include(s => s.QuestionType)
                                    .Where(s => s.PollID == entry.PollID && s.Active == true)
                                    .ToList()
                                    .Select(s => new QuestionDTO
                                    {
                                        ID = s.ID,
                                        Text = s.Text,
                                        Description = s.Description,
                                        TypeID = s.TypeID,
                                        _type = new QuestionTypeDTO { ID = s.QuestionType.ID, Name = s.QuestionType.Name },
                                        _options =
                                         s.Options.Where(o => o.Active).Select(s1 => new OptionDTO()
                                         {
                                             ID = s1.ID,
                                             Text = s1.Text,
                                             QuestionID = s1.QuestionID,
                                             Priority = s1.Priority,
                                             CountIsAnswer = Participants.Count(c => c.QuestionID == s.ID && c.Response.Split(',').Contains(s1.ID.ToString())),
                                             CustomerAnswer = Participants.Where(w => w.QuestionID == s.ID && w.Response.Split(',').Contains(s1.ID.ToString())).Select(w => w.Response).ToList()
                                         })
                                             .OrderBy(z => z.Priority).ToList(),
                                        PollID = s.PollID,
                                        Priority = s.Priority,
                                        NumberOfReplies = Participants.Count(c => c.QuestionID == s.ID),
                                        Answers = Participants.Where(w => w.QuestionID == s.ID).Select(p => new CustomerPollAnswerDTO() { Response = p.Response }).ToList(),
                                        Ready = res.Ready
                                    })


                                    .OrderBy(s => s.Priority)
                                    .ToList();

                    // Error is set to success only on this branch.
                    return new PollDTO()
                    {
                        ID = res.ID,
                        Description = res.Description,
                        Name = res.Name,
                        ExpierDate = res.ExpierDate,
                        PollQuestions = Questions.ToList(),
                        Error = new Error() { Successfull = true },
                    };
                }
            }
            catch (SqlException ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new PollDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
            //يوفر مخرجات لأي خطأ غير محدد محتمل
            catch (Exception ex)
            {
                // Register the error.
                HandleGeneralError(ex);

                return new PollDTO() { Error = new Error() { Successfull = false, ErrorMessage = $"{new Messages().GeneralError}-{ex.Message}" } };
            }
        }
    }
}
