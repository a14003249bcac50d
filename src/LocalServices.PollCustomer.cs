/*
 * Lists the polls a customer may see, given the customer number as a string: active polls that are
 * open today and marked ready, plus active polls the customer has already answered. After the
 * token check, it reads the server date, collects the poll IDs from the customer's answers, then
 * filters polls and maps them to DTOs.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using SelreRen.Helper;
using SelreRen.DataAccess;
using RestSharp;
using Newtonsoft.Json;

namespace SelreRen
{
    public partial class LocalServices : ILocalServices, IShopServices
    {


        public List<PollDTO> GetPollCustomer(string shMo, SecurityToken token)
        {
            try
            {
                Int32 shmo;

                Helper.Util.CheckToken(token);

                var context = DataAccess.sacEntities.Context();
                // int.Parse throws on non-numeric input, and the catch below wraps that error.
                shmo = int.Parse(shMo);
                var dateToday = Helper.Util.ReturnDateServer(context);

                var customerPollAnswer = context.CustomerPollAnswers.Include(o => o.Question);
                var customerAnswers = customerPollAnswer.Where(o => o.shmo == shmo);
                // These IDs drive both the filter and the Participation flag.
                List<int> ParticipationPollID = customerAnswers.Select(o => o.Question.PollID).Distinct().ToList();

                var PollList = context.Polls.
                    Include(o => o.Questions).
                    AsNoTracking();
                // Active is always required, but answered polls skip the date and Ready checks, so
                // an expired poll the customer answered still comes back with Participation true.
                var Polls = PollList.Where(o => o.Active
                    && ((o.ExpierDate.CompareTo(dateToday) >= 0
                    && o.StartDate.CompareTo(dateToday) <= 0
                    && (o.Ready))
                    || (ParticipationPollID.Contains(o.ID))));


                return Polls.Select(o => new PollDTO()
                {


                    ID = o.ID,
                    Name = o.Name,
                    StartDate = o.StartDate,
                    ExpierDate = o.ExpierDate,
                    CountQuestion = o.Questions.Where(m => m.Active).Count(),

                    Participation = ParticipationPollID.Contains(o.ID),
                    Ready = o.Ready

                }).ToList();
            }
            catch (Exception ex)
            {
                // Token, parse and query errors all leave through FaultMaker.
                throw FaultMaker.Exception(ex);
            }

        }
    }
}
