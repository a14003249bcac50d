using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace SelreRen.Helper
{
    /// <summary>Compression of the results sent as QuarazoResultType.IList.</summary>
    public static class GZip
    {
        /// <summary>The text as UTF-8, gzipped, in base64.</summary>
        public static string Compress3(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                    gzip.Write(bytes, 0, bytes.Length);
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}
