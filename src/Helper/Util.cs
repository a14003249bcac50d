/*
 * Static helpers shared by the service layer. They validate incoming security tokens, device
 * licences, session GUIDs and per-method service limits, format Persian (Shamsi) dates and times,
 * and wrap payloads or errors in QuarazoResult objects whose Result is a JSON string. Token checks
 * all go through checkTokenKey, which decodes a timestamp from the key and compares it with local
 * server time. SecurityTokenValidation creates and disposes its own context to read the Devices
 * table, while the other database helpers use a sacEntities context owned by the caller and leave
 * it open. Most error builders set Status 0 and Type TrueOrFalse, and they flatten exception
 * messages into a single string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Entity.Validation;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Web.Script.Serialization;
using SelreRen.DataAccess;
using System.ServiceModel.Channels;

namespace SelreRen.Helper {
    public class Util {
        public static List<PishFactorDetail> GroupSailReport(int type, List<PishFactorDetail> data) {
           
            List<PishFactorDetail> _result = new List<PishFactorDetail>();
          
            return _result;
        }

        /// <summary>
        /// Values below 10,000,000,000 are treated as seconds and scaled to milliseconds; larger
        /// values are assumed to be milliseconds already. For example, 1,500,000,000 becomes
        /// 1,500,000,000,000.
        /// </summary>
        public static long getMiliTime(long time) {
            if ((long)10 * 1000 * 1000 * 1000 > time)
                return time *1000;
            else
                return time;
        }

        /// <summary>
        /// Returns the database server's current date as a Persian yyyy/MM/dd string. SQL Server
        /// converts getdate() to a float count of days since 1900-01-01, and that count is added
        /// back onto the same base date.
        /// </summary>
        public static string ReturnDateServer(sacEntities context)
        {
            var query = ServerTime(context).ToString();
            return ToLocalDateTime(new DateTime(1900, 1, 1).AddDays(context.Database.SqlQuery<double>(query.CompareTo("-") > 0 ? "select convert(float, getdate()) " : "select convert(float, getdate()) - ").FirstOrDefault()));
        }

        /// <summary>
        /// Both dates must be exactly 10 characters in yyyy/MM/dd form, otherwise the result is 0.
        /// The result is From minus To, so it is positive when FromDate is later. For example,
        /// "1402/01/10" and "1402/01/05" give (1402*365+1*31+10) - (1402*365+1*31+5) = 5, because
        /// 1402 % 4 is not 0.
        /// </summary>
        public static int DiffDateShamsi(string FromDate, string ToDate)
        {
            if (FromDate.Length == 10 && ToDate.Length == 10)
            {
                string[] splitFromDate = FromDate.Split('/');
                string[] splitToDate = ToDate.Split('/');

                // Only the year of FromDate chooses the branch; the branch for years divisible by
                // 4 counts month 12 as 29.
                if (int.Parse(splitFromDate[0]) % 4 != 0) //هر سال کبیسه چهار سال یکبار هست
                    return ((int.Parse(splitFromDate[0]) * 365) + (int.Parse(splitFromDate[1]) * (int.Parse(splitFromDate[1]) <= 6 ? 31 : 30)) + int.Parse(splitFromDate[2])) - ((int.Parse(splitToDate[0]) * 365) + (int.Parse(splitToDate[1]) * (int.Parse(splitToDate[1]) <= 6 ? 31 : 30)) + int.Parse(splitToDate[2]));
                else
                    return ((int.Parse(splitFromDate[0]) * 365) + (int.Parse(splitFromDate[1]) * (int.Parse(splitFromDate[1]) <= 6 ? 31 : (int.Parse(splitFromDate[1]) == 12 ? 29 : 30)) + int.Parse(splitFromDate[2]))) - ((int.Parse(splitToDate[0]) * 365) + ((int.Parse(splitToDate[1]) * (int.Parse(splitToDate[1]) <= 6 ? 31 : (int.Parse(splitToDate[1]) == 12 ? 29 : 30))) + int.Parse(splitToDate[2])));
            }
            else
                return 0;
        }

        /// <summary>
        /// Reads the time of day from the database server rather than the web host; FirstOrDefault
        /// yields TimeSpan.Zero if no row comes back.
        /// </summary>
        public static TimeSpan ServerTime(sacEntities context)
        {
            return context.Database.SqlQuery<TimeSpan>("select convert(time, getdate())").FirstOrDefault();
        }

        /// <summary>
        /// The key must parse as a long. Its integer quotient by 3593 must have exactly 14 digits,
        /// which are read as yyyyMMddHHmmss. The decoded time must lie within a tolerance of local
        /// server time in either direction.
        /// </summary>
        public static bool checkTokenKey(SecurityToken token) {
            //check valid token
            long num = 0;
            // A key that is not numeric, or that overflows a long, is rejected here before any
            // division.
            if (!long.TryParse(token.Key,out num))
                return false;
            num = num / 3593;
            if (num.ToString().Length != 14) 
            {
                return false;
            }
            string sDate = num.ToString();
            // The date parts need no range check beyond the DateTime constructor; an impossible
            // month or day throws ArgumentOutOfRangeException instead of returning false.
            DateTime tokenDate = new DateTime(
                Int32.Parse(sDate.Substring(0, 4)),
                Int32.Parse(sDate.Substring(4, 2)),
                Int32.Parse(sDate.Substring(6, 2)),
                Int32.Parse(sDate.Substring(8, 2)),
                Int32.Parse(sDate.Substring(10, 2)),
                Int32.Parse(sDate.Substring(12, 2)));
            DateTime ServerDate = DateTime.Now;
            TimeSpan diff = ServerDate - tokenDate;
            PersianCalendar pc = new PersianCalendar();
            // The tolerance depends on the current Persian month: 20 minutes in months 7 to 12 and
            // 80 minutes in months 1 to 6. Math.Abs makes tokens dated in the future subject to
            // the same limit.
            int month = pc.GetMonth(ServerDate);
            if (month > 6 && Math.Abs(diff.TotalMinutes) > 20)
            {
                 return false;
            }
            if (month <= 6 && Math.Abs(diff.TotalMinutes) > 80)// request delay is more than 1 hour
            {
                 return false;
            }
            return true;
        }

        /// <summary>
        /// Checks only the key timestamp and never touches the database, so it needs no context.
        /// </summary>
        public static SecurityTokenValidationResult SecurityTokenValidationOnlyByKey(SecurityToken token)
        {
            if (!checkTokenKey(token))
                return SecurityTokenValidationResult.ExpiredRequest;

            return SecurityTokenValidationResult.Vallid;
        }

        /// <summary>
        /// The checks run in order, and the first failure is returned: key timestamp, then whether
        /// the CPUID is registered, then the licence expiry.
        /// </summary>
        public static SecurityTokenValidationResult SecurityTokenValidation(SecurityToken token)
        {
            SecurityTokenValidationResult result = SecurityTokenValidationResult.Vallid;
            //check valid token
            if (!checkTokenKey(token))
                return SecurityTokenValidationResult.ExpiredRequest;
            using (sacEntities ctx = sacEntities.Context())
            {
                //check device cpuid
                var count = ctx.Devices.Where(d => d.CPUID.Equals(token.CPUID)).Count();
                // The device is known to exist past this point, so the FirstOrDefault below does
                // not return null unless the row is removed between the two queries.
                if (count == 0)
                    return SecurityTokenValidationResult.InvalidCPUID;

                var device = ctx.Devices.AsNoTracking().Where(d => d.CPUID == token.CPUID).FirstOrDefault();

                //check device licence
                if (string.Compare(device.ExpirationDate, GetCurrentShamsiDate()) < 0)
                    return SecurityTokenValidationResult.ExpiredTablet;

            }
            return result;
        }

        /// <summary>
        /// Builds the local date in the Persian calendar as yyyy/MM/dd with a two-digit month and
        /// day, for example 1402/07/03.
        /// </summary>
        public static string GetCurrentShamsiDate()
        {
            PersianCalendar pc = new PersianCalendar();
            StringBuilder _date = new StringBuilder();
            DateTime dt = DateTime.Now;
            _date.Append(pc.GetYear(dt).ToString());
            _date.Append("/");
            _date.Append(DoubleDigitizer(pc.GetMonth(dt)));
            _date.Append("/");
            _date.Append(DoubleDigitizer(pc.GetDayOfMonth(dt)));
            return _date.ToString();
        }

        /// <summary>
        /// PersianCalendar returns the same hour, minute and second as the Gregorian clock, so this
        /// is simply local HH:mm:ss.
        /// </summary>
        public static String GetCurrentTime()
        {
            PersianCalendar pc = new PersianCalendar();
            StringBuilder _time = new StringBuilder();
            DateTime dt = DateTime.Now;
            _time.Append(DoubleDigitizer(pc.GetHour(dt)));
            _time.Append(":");
            _time.Append(DoubleDigitizer(pc.GetMinute(dt)));
            _time.Append(":");
            _time.Append(DoubleDigitizer(pc.GetSecond(dt)));
            return _time.ToString();
        }

        /// <summary>
        /// Pads a one-character number with a leading zero, so 7 becomes "07". Numbers of two or
        /// more characters, including negatives such as -5, come back unchanged.
        /// </summary>
        public static string DoubleDigitizer(int digit)
        {
            if (digit.ToString().Length == 1)
            {
                StringBuilder _result = new StringBuilder();
                _result.Append("0");
                _result.Append(digit.ToString());
                return _result.ToString();
            }
            else
                return digit.ToString();
        }

        /// <summary>
        /// The result has Kind Utc. Callers must convert it themselves before formatting it as
        /// local time.
        /// </summary>
        public static DateTime EpochToDateTime(long unixTime)
        {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return unixStart.AddSeconds(unixTime);
        }

        public static string ToLocalDateTime(DateTime dt)
        {
            PersianCalendar pc = new PersianCalendar();
            return pc.GetYear(dt).ToString() + "/" + DoubleDigitizer(pc.GetMonth(dt)) + "/" + DoubleDigitizer(pc.GetDayOfMonth(dt));
        }

        /// <summary>
        /// The data is serialized with JavaScriptSerializer into the Result string. The defaults
        /// give Type 1 and Status 1 for a normal success payload.
        /// </summary>
        public static QuarazoResult BuildQuarazoResult(object data, int type = 1, int status = 1)
        {
            QuarazoResult retVal = new QuarazoResult();
            JavaScriptSerializer js = new JavaScriptSerializer();
            retVal.Result = js.Serialize(data);
            retVal.Status = status;
            retVal.Type = type;
            return retVal;
        }

        /// <summary>
        /// Status 0 marks failure, and the error message is the enum member's name rather than a
        /// human-readable text.
        /// </summary>
        public static QuarazoResult BuildQuarazoErrorResult(QuarazoErrors er)
        {
            QuarazoResult _result = new QuarazoResult();
            _result.Status = 0;
            _result.Type = (int)QuarazoResultType.TrueOrFalse;
            QuarazoError err = new QuarazoError();
            err.ErrorCode = (int)er;
            err.ErrorMessage = er.ToString();
            JavaScriptSerializer js = new JavaScriptSerializer();
            _result.Result = js.Serialize(err);
            return _result;
        }

        /// <summary>
        /// Unlike the other error builders, this one goes through BuildQuarazoResult, so Type is 1
        /// instead of being set from QuarazoResultType.
        /// </summary>
        public static QuarazoResult BuildQuarazoFatalErrorResult(string message)
        {
            return BuildQuarazoResult(new QuarazoError { ErrorCode = (int)QuarazoErrors.CodeError, ErrorMessage = message }, 1, 0);
        }

        /// <summary>
        /// Stack frame 1 is the method that called this one, and its bare name is matched against
        /// LimitedServices. Any row with that name and isLimit true denies access, and overloads
        /// share one entry because they share a name.
        /// </summary>
        public static bool HasAccess(sacEntities context)
        {
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(1);
            System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
            String method = methodBase.Name;
            int retValue = context.LimitedServices.Where(ls => ls.methodName.Equals(method) && ls.isLimit).Count();
            return retValue == 0;
        }

        /// <summary>
        /// Uses the same caller-name lookup as HasAccess, but throws the Forbidden fault instead of
        /// returning false.
        /// </summary>
        public static void CheckAccess(sacEntities context)
        {
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
            System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(1);
            System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
            string method = methodBase.Name;
            bool hasAccess = context.LimitedServices.Where(ls => ls.methodName.Equals(method) && ls.isLimit).Count() == 0;
            if (!hasAccess)
            {
                throw FaultMaker.Forbidden();
            }
        }

        public static void CheckToken(SecurityToken token)
        {
            if (!checkTokenKey(token))
                throw FaultMaker.Unauthorized();
        }

        /// <summary>
        /// The GUID must belong to the given user and carry a timestamp; a missing user, a
        /// mismatched GUID or a null DateTimeGUID always throws Unauthorized.
        /// </summary>
        public static void CheckGUID(string guid, int userID, sacEntities ctx)
        {
            int _minutes = 60;
            var user_info = ctx.sys_users.Where(u => u.user_id == userID && u.GUID == guid).FirstOrDefault();
            // The configured lifetime is read only when the stamp is already more than an hour
            // old. Otherwise the 60-minute default stays in effect.
            if (user_info == null || (user_info.DateTimeGUID == null || user_info.DateTimeGUID.Value.AddHours(1) < DateTime.Now))
            {
                try
                {
                    Int32.TryParse(ConfigurationManager.AppSettings["GUID_EXPIRE_TIME_MINUTES"], out _minutes);
                }
                catch { }
            }
            // A failed TryParse sets _minutes to 0, so unparsable or zero settings both fall back
            // to 60 minutes.
            _minutes = _minutes == 0 ? 60 : _minutes; //default value
            if (user_info == null || (user_info.DateTimeGUID == null || user_info.DateTimeGUID.Value.AddMinutes(_minutes) < DateTime.Now))
                throw FaultMaker.Unauthorized();
        }

        /// <summary>
        /// Without a payload, the result is an error with Status 0 and TableIsEmpty. With a
        /// payload, Status is the Success code and the object is serialized as the result.
        /// </summary>
        public static QuarazoResult GetAccessErrorResult(object o = null)
        {
            QuarazoResult _result = new QuarazoResult();
            _result.Type = (int)QuarazoResultType.TrueOrFalse;
            JavaScriptSerializer js = new JavaScriptSerializer();
            if (o == null)
            {
                _result.Status = 0;
                QuarazoError _err = new QuarazoError(QuarazoErrors.TableIsEmpty);
                _result.Result = js.Serialize(_err);
            }
            else
            {
                _result.Status = (int)Errors.Success;
                _result.Result = js.Serialize(o);

            }
            return _result;
        }

        /// <summary>
        /// The fault reason text is empty; the information travels in the QuarazoError detail.
        /// </summary>
        public static FaultException<QuarazoError> BuildAccessErrorFault()
        {
            QuarazoError er = new QuarazoError(QuarazoErrors.TableIsEmpty);
            return new FaultException<QuarazoError>(er, "");
        }

        public static QuarazoResult GetInvalidVisitorErrorResult()
        {
            QuarazoResult _result = new QuarazoResult();
            _result.Type = (int)QuarazoResultType.TrueOrFalse;
            JavaScriptSerializer js = new JavaScriptSerializer();
            _result.Status = 0;
            QuarazoError _err = new QuarazoError(QuarazoErrors.InvalidVisitor);
            _result.Result = js.Serialize(_err);
            return _result;
        }

        /// <summary>
        /// Also reports the token's CPUID and its length in the error. A token whose CPUID is null
        /// throws NullReferenceException here.
        /// </summary>
        public static QuarazoResult BuildQuarazoErrorResult(SecurityTokenValidationResult er, SecurityToken token)
        {
            QuarazoResult _result = new QuarazoResult();
            _result.Status = 0;
            _result.Type = (int)QuarazoResultType.TrueOrFalse;
            QuarazoError err = new QuarazoError();
            err.CPUID = "cpuid length " + token.CPUID + " is " + token.CPUID.Length.ToString();
            err.ErrorCode = (int)er;
            err.ErrorMessage = er.ToString();
            JavaScriptSerializer js = new JavaScriptSerializer();
            _result.Result = js.Serialize(err);
            return _result;
        }

        public static QuarazoResult BuildQuarazoErrorResult(SecurityTokenValidationResult er)
        {
            QuarazoResult _result = new QuarazoResult();
            _result.Status = 0;
            _result.Type = (int)QuarazoResultType.TrueOrFalse;
            QuarazoError err = new QuarazoError();
            err.ErrorCode = (int)er;
            err.ErrorMessage = er.ToString();
            JavaScriptSerializer js = new JavaScriptSerializer();
            _result.Result = js.Serialize(err);
            return _result;
        }

        private static QuarazoResult BuildQuarazoValidationErrorResult(DbEntityValidationException ex)
        {
            QuarazoResult _result = new QuarazoResult();
            _result.Status = 0;
            _result.Type = (int)QuarazoResultType.TrueOrFalse;
            QuarazoError err = new QuarazoError();
            err.ErrorCode = (int)QuarazoErrors.CodeError;
            err.ErrorMessage = GenerateErrorMessageFromValidationError(ex);
            JavaScriptSerializer js = new JavaScriptSerializer();
            _result.Result = js.Serialize(err);
            return _result;
        }

        /// <summary>
        /// Validation exceptions are sent to the formatter that lists each entity and property
        /// error. Any other exception has its whole inner-exception chain joined into one message.
        /// </summary>
        public static QuarazoResult BuildQuarazoErrorResult(Exception ex)
        {
            if (ex is DbEntityValidationException)
            {
                return BuildQuarazoValidationErrorResult(ex as DbEntityValidationException);
            }
            else
            {
                QuarazoResult _result = new QuarazoResult();
                _result.Status = 0;
                _result.Type = (int)QuarazoResultType.TrueOrFalse;
                QuarazoError err = new QuarazoError();
                err.ErrorCode = (int)QuarazoErrors.CodeError;
                err.ErrorMessage = Util.GenerateErrorMessageFromException(ex);
                JavaScriptSerializer js = new JavaScriptSerializer();
                _result.Result = js.Serialize(err);
                return _result;
            }
        }

        /// <summary>
        /// Exposes a DbEntityValidationException as readable text. The base message is null, so
        /// Message is built from the inner exception every time it is read.
        /// </summary>
        public class FormattedDbEntityValidationException : Exception
        {
            public FormattedDbEntityValidationException(DbEntityValidationException innerException) :
                base(null, innerException)
            {
            }

            public override string Message
            {
                get
                {
                    var innerException = InnerException as DbEntityValidationException;
                    if (innerException != null)
                    {
                        var sb = new StringBuilder();

                        sb.AppendLine();
                        sb.AppendLine();
                        foreach (var eve in innerException.EntityValidationErrors)
                        {
                            // Adds one header line per failing entity with its CLR type and
                            // tracking state, then one line per property error below it.
                            sb.AppendLine(string.Format("- Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                                eve.Entry.Entity.GetType().FullName, eve.Entry.State));
                            foreach (var ve in eve.ValidationErrors)
                            {
                                sb.AppendLine(string.Format("-- Property: \"{0}\", Current Value: \"{1}\", Error: \"{2}\"",
                                    ve.PropertyName,
                                    eve.Entry.CurrentValues.GetValue<object>(ve.PropertyName),
                                    ve.ErrorMessage));
                            }
                        }
                        sb.AppendLine();

                        return sb.ToString();
                    }

                    // Reached only when the inner exception is not a validation exception.
                    return base.Message;
                }
            }
        }

        /// <summary>
        /// The result is the exception's own summary message, then a newline, then the detailed
        /// per-entity listing from the wrapper.
        /// </summary>
        public static string GenerateErrorMessageFromValidationError(DbEntityValidationException ex)
        {
            StringBuilder _msg = new StringBuilder();
            _msg.Append(ex.Message);
            _msg.AppendLine();
            FormattedDbEntityValidationException n = new FormattedDbEntityValidationException(ex);
            _msg.Append(n.Message);

            return _msg.ToString();
        }

        /// <summary>
        /// Walks the inner-exception chain to its end. An outer "A" with inner "B" gives "A inner
        /// ==&gt; B".
        /// </summary>
        public static string GenerateErrorMessageFromException(Exception ex)
        {
            StringBuilder _msg = new StringBuilder();
            _msg.Append(ex.Message);
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                _msg.Append(" inner ==> ");
                _msg.Append(ex.Message);
            }
            return _msg.ToString();
        }
    }
}
