// Stand-in for the SMS gateway that sends the Touch API's activation codes: records each message instead of sending it.
using System;
using System.Configuration;
using System.IO;

namespace SelreRen.Stubs.SmsGateway
{
    public static class SmsGateway
    {
        /// <summary>The file each message is appended to as "cell&lt;TAB&gt;text": appSettings SmsOutbox, or selreren-sms.txt in the temp folder.</summary>
        public static string Outbox => ConfigurationManager.AppSettings["SmsOutbox"] ?? Path.Combine(Path.GetTempPath(), "selreren-sms.txt");

        public static void Send(string cellNumber, string text)
        {
            File.AppendAllText(Outbox, cellNumber + "\t" + text.Replace('\n', ' ') + Environment.NewLine);
        }
    }
}
