/*
 * Shows a notice at most once per AppDomain. A message box comes first, and if that throws, a
 * second text is written into the current HTTP response when one exists.
 */
using System.Web;
using System.Windows.Forms;

namespace Protection
{
    internal class ProtectionNotice
    {
        private static bool shown;

        internal static void ShowOnce()
        {
            if (!shown)
            {
                // The flag is set before showing, so a failing or re-entrant call never displays
                // the notice twice.
                shown = true;
                try
                {
                    MessageBox.Show(SG9KiyIbtdgGDf12qr.z2jc63fLkugS1X8Q9N.tE1kD1vbB(0x2700));
                }
                catch
                {
                    try
                    {
                        if (HttpContext.Current != null && HttpContext.Current.Response != null)
                            HttpContext.Current.Response.Write(SG9KiyIbtdgGDf12qr.z2jc63fLkugS1X8Q9N.tE1kD1vbB(0x27A6));
                    }
                    catch { }
                }
            }
        }
    }
}
