/*
 * Gives the survey code of LocalServices its shared pieces: fixed answer texts, a call-log record,
 * and helpers that check a token, log errors and log calls through one log4net logger.
 */
using System;
using log4net;

namespace SelreRen
{
    public enum PollType
    {
        Normal = 1,
    }

    public class WebServiceLog
    {
        public DateTime EntryDate { get; set; }
        public string APIName { get; set; }
    }

    public class Messages
    {
        public string GeneralError { get; } = "خطای سیستمی";
        public string EmptyPoll { get; } = "نظرسنجی یافت نشد";
        public string MyVote { get; } = "نظر شما ثبت شد";
        public string UnsuccessfulVote { get; } = "ثبت نظر ممکن نیست";
        public string ResultPollNotTime { get; } = "نتیجه نظرسنجی در دسترس نیست";
    }

    public partial class LocalServices
    {
        static readonly ILog SurveyLog = LogManager.GetLogger(typeof(LocalServices));

        /// <summary>Checks the token and answers the customer it was made for (its UserId is the customer's shmo).</summary>
        int Authenticate(SecurityToken token)
        {
            // Authenticate ignores any result of CheckToken, so a rejected token can only stop the
            // call by CheckToken throwing.
            Helper.Util.CheckToken(token);
            return token.UserId;
        }

        void HandleGeneralError(Exception ex) => SurveyLog.Error(ex);

        /// <summary>
        /// Logs at Info level as "EntryDate APIName", with the date in the server's default text
        /// format.
        /// </summary>
        void InsertLog(WebServiceLog log) => SurveyLog.Info(log.EntryDate + " " + log.APIName);
    }
}
