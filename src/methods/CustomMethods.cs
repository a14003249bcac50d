using System;
using System.Security.Cryptography;
using SelreRen.DataAccess;
using SelreRen.Stubs.SmsGateway;

namespace SelreRen.methods
{
    /// <summary>The Touch API's SMS activation.</summary>
    public static class CustomMethods
    {
        public class SendResult
        {
            public bool Succeed { get; set; }
            public string Message { get; set; }
            public bool Result { get; set; }
        }

        /// <summary>Makes a five-digit code, stores it as an open invitation of the cell number (what
        /// VerifyActiveCode checks) and sends it by SMS.</summary>
        public static SendResult SendActiveCode(string cellNumber)
        {
            var bytes = new byte[4];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            var code = (10000 + BitConverter.ToUInt32(bytes, 0) % 90000).ToString();
            using (var db = new rahkaranEntities())
            {
                db.Invitations.Add(new Invitation { Code = code, CellNumber = cellNumber });
                db.SaveChanges();
            }
            try
            {
                SmsGateway.Send(cellNumber, "کد فعال سازی شما: " + code);
            }
            catch (Exception e)
            {
                return new SendResult { Succeed = false, Message = e.Message };
            }
            return new SendResult { Succeed = true, Message = "کد فعال سازی ارسال شد", Result = true };
        }
    }
}
