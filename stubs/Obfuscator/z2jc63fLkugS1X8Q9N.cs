// Stand-in for the obfuscator's runtime (outside code that can't be had): setup does nothing and no string is decoded.
namespace SG9KiyIbtdgGDf12qr
{
    public static class z2jc63fLkugS1X8Q9N
    {
        public static void TrhALsn43()
        {
        }

        public static string tE1kD1vbB(int id)
        {
            return string.Empty;
        }
    }
}
