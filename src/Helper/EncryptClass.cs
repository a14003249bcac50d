using System;
using System.Security.Cryptography;
using System.Text;

namespace SelreRen.Helper
{
    /// <summary>
    /// Customers' passwords in CUSTOMERS.Password and KGCustomers.PassWord: AES with a fixed key and IV,
    /// so the same password always gives the same text (compared in SQL) and logins can decrypt it.
    /// </summary>
    public static class EncryptClass
    {
        static readonly byte[] Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("SelreRen"));
        static readonly byte[] IV = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("SelreRen"));

        public static string EncryptAES(string text)
        {
            using (var aes = Aes.Create())
            using (var enc = aes.CreateEncryptor(Key, IV))
            {
                var bytes = Encoding.UTF8.GetBytes(text);
                return Convert.ToBase64String(enc.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }

        public static string DecryptAES(string cipher)
        {
            using (var aes = Aes.Create())
            using (var dec = aes.CreateDecryptor(Key, IV))
            {
                var bytes = Convert.FromBase64String(cipher);
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(bytes, 0, bytes.Length));
            }
        }
    }
}
