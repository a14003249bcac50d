/*
 * Turns text into base64 of its gzip-compressed UTF-8 bytes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace SelreRen.Helper
{
    /// <summary>Compresses a report's JSON for QuarazoResult.Result: UTF-8, gzip, base64.</summary>
    public static class GZip
    {
        public static string Compress3(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            using (var ms = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray, because disposing writes the
                // final block and the gzip footer. ToArray still works after that dispose also
                // closes ms.
                using (var gz = new GZipStream(ms, CompressionMode.Compress))
                    gz.Write(bytes, 0, bytes.Length);
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
