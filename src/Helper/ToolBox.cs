/*
 * Stores and removes news and card images on an FTP server and builds the web URLs they are served
 * from. Hosts, folders and credentials come from overal_setting rows looked up by numeric id.
 * GetPathFTP and GetPathWeb build the FTP and HTTP roots, sometimes inserting a host from getIP,
 * and each image method pairs an FTPHelper with a file name built from the record id. getIP caches
 * its choice in a static field for the life of the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Web.Configuration;
using System.Drawing;
using System.Web;
using log4net;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using SelreRen.DataAccess;

namespace SelreRen.Helper
{
    public class ToolBox
    {
        /// <summary>
        /// Shared by all calls. Once it is non-empty it is never refreshed, so later calls ignore
        /// the list passed in.
        /// </summary>
        static string IPServerForFTP;

        /// <summary>
        /// Reads this machine's public IP as plain text from a public IP-echo service, then chooses
        /// which setting supplies the host.
        /// </summary>
        public static string getIP(List<overal_setting> os)
        {

            if (String.IsNullOrEmpty(IPServerForFTP))
            {

                try
                {
                    WebRequest request = WebRequest.Create("http://api.ipify.org/");//here you should put Web URl 
                    request.Method = "POST";
                    request.Timeout = 4000;// 4 سیکند حداکثر صبر میکند
                    string IP;
                    using (WebResponse response = request.GetResponse())//here you recieve response
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))//use stream to read the response 
                        IP = sr.ReadToEnd();//you finaly have it :)



                    // For example, if setting 336 holds exactly the text the service returned,
                    // setting 335 is chosen; any other value keeps 336. A failed or timed-out
                    // request also falls back to 335.
                    IPServerForFTP = os.First(f => f.id == 336).dis != IP ? os.First(f => f.id == 336).dis : os.First(f => f.id == 335).dis;
                }
                catch (Exception e)
                {
                    IPServerForFTP = os.First(f => f.id == 335).dis;
                }
            }
            return IPServerForFTP;
        }

        /// <summary>
        /// Upload's bool result is not checked, so true means only that decoding, setting lookups
        /// and path building did not throw. Any throw returns false with Image unchanged.
        /// </summary>
        public static bool InsertNewsImage(NewsAddDTO NewsItem, List<overal_setting> os)
        {
            try
            {
                byte[] imageBytes = Convert.FromBase64String(NewsItem.ImageFile);
                var path = GetPathFTP(os) + "/Images/News/";
                string login = os.First(f => f.id == 325).dis;
                string password = os.First(f => f.id == 326).dis;
              FTPHelper ftpHelper = new FTPHelper(path, login, password);
                ftpHelper.Upload(new MemoryStream(imageBytes), string.Format("{0}.jpg", NewsItem.NewsID));
                NewsItem.Image = GetPathWeb(os, os.First(f => f.id == 336).dis) + string.Format("/ASan_Images/Images/News/{0}.jpg", NewsItem.NewsID);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        public static bool DeleteNewsImage(int NewsID, List<overal_setting> os)
        {
            try
            {
                var path = GetPathFTP(os) + "/Images/News/";
                string login = os.First(f => f.id == 325).dis;
                string password = os.First(f => f.id == 326).dis;
                FTPHelper ftpHelper = new FTPHelper(path, login, password);
                // delete reports failures as false, and that result is ignored here.
                ftpHelper.delete(string.Format("{0}.jpg", NewsID));

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        public static bool UpdateNewsImage(NewsAddDTO NewsItem, List<overal_setting> os)
        {
            try
            {
                // Decoding runs first, so an invalid or null ImageFile throws before the old file
                // is deleted and the old file stays in place.
                byte[] imageBytes = Convert.FromBase64String(NewsItem.ImageFile);
                var path = GetPathFTP(os) + @"/Images/News/";
                string login = os.First(f => f.id == 325).dis;
                string password = os.First(f => f.id == 326).dis;
                FTPHelper ftpHelper = new FTPHelper(path, login, password);
                ftpHelper.delete(string.Format("{0}.jpg", NewsItem.NewsID));
                ftpHelper.Upload(new MemoryStream(imageBytes), string.Format("{0}.jpg", NewsItem.NewsID));
                NewsItem.Image = GetPathWeb(os, os.First(f => f.id == 336).dis) + string.Format("/ASan_Images/Images/News/{0}.jpg", NewsItem.NewsID);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }

        }

        public static string GetPathWeb(List<overal_setting> os, string StaticIP = "")
        {
            overal_setting setting = os.First(f => f.id == 327);
            if (setting.value == 1)
            {
                return @"http://" + (String.IsNullOrEmpty(StaticIP) ? getIP(os) : StaticIP) + @"/" + setting.dis + @"/";
            }
            else
            {
                return @"http://" + setting.dis + @"/";
            }
        }

        /// <summary>
        /// Setting 324 follows the same rule without a static-host override or a trailing slash,
        /// which callers add themselves.
        /// </summary>
        public static string GetPathFTP(List<overal_setting> os)
        {
            string ftpserver = os.First(f => f.id == 324).dis;
            if (os.First(f => f.id == 324).value == 1)
            {
                return @"ftp://" + getIP(os) + @"/" + ftpserver;
            }
            else
            {
                return @"ftp://" + ftpserver;
            }
        }

        /// <summary>
        /// Uploads phone, tablet and mobile variants as CardID.jpg, CardID-Tablet.jpg and
        /// CardID-Mobile.jpg. Each variant has its own try block, so a null or invalid base64
        /// string skips only that variant and leaves its URL unchanged. Callers learn of failures
        /// only through unchanged URL properties.
        /// </summary>
        public static void InsertCardImage(CardDTO card, List<overal_setting> os)
        {
            try
            {
                var path = GetPathFTP(os) + @"/Images/Cards/";
                string login = os.First(f => f.id == 325).dis;
                string password = os.First(f => f.id == 326).dis;
                FTPHelper ftpHelper = new FTPHelper(path, login, password);

                // Upload Phone
                string webPath = GetPathWeb(os, os.First(f => f.id == 336).dis);
                try
                {
                    byte[] imageBytes = Convert.FromBase64String(card.ImageFile);
                    ftpHelper.Upload(new MemoryStream(imageBytes), string.Format("{0}.jpg", card.CardID));
                    card.ImageURL = webPath + string.Format("/ASan_Images/Images/Cards/{0}.jpg", card.CardID);
                }
                catch { }
                try
                {
                    byte[] imageBytesTablet = Convert.FromBase64String(card.ImageFileTablet);
                    ftpHelper.Upload(new MemoryStream(imageBytesTablet), string.Format("{0}-Tablet.jpg", card.CardID));
                    card.ImageURLTablet = webPath + string.Format("/ASan_Images/Images/Cards/{0}-Tablet.jpg", card.CardID);
                }
                catch { }
                try
                {
                    byte[] imageBytesMobile = Convert.FromBase64String(card.ImageFileMobile);
                    ftpHelper.Upload(new MemoryStream(imageBytesMobile), string.Format("{0}-Mobile.jpg", card.CardID));
                    card.ImageURLMobile = webPath + string.Format("/ASan_Images/Images/Cards/{0}-Mobile.jpg", card.CardID);
                }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// The three deletes are tried one by one, so a missing phone image does not stop the
        /// tablet and mobile deletions.
        /// </summary>
        public static void DeleteCardImage(Card card, List<overal_setting> os)
        {
            try
            {
                var path = GetPathFTP(os) + @"/Images/Cards/";
                string login = os.First(f => f.id == 325).dis;
                string password = os.First(f => f.id == 326).dis;
                FTPHelper ftpHelper = new FTPHelper(path, login, password);

                try
                {
                    ftpHelper.delete(string.Format("{0}.jpg", card.CardID));
                }
                catch { }

                try
                {
                    ftpHelper.delete(string.Format("{0}-Tablet.jpg", card.CardID));
                }
                catch { }

                try
                {
                    ftpHelper.delete(string.Format("{0}-Mobile.jpg", card.CardID));
                }
                catch { }



            }
            catch { }
        }

        /// <summary>
        /// For each variant, decoding comes before the delete, so bad input keeps the existing file
        /// and URL. The same webPath is reused by all three blocks.
        /// </summary>
        public static void UpdateCardImage(CardDTO card, List<overal_setting> os)
        {
            try
            {
                var path = GetPathFTP(os) + @"/Images/Cards/";
                string login = os.First(f => f.id == 325).dis;
                string password = os.First(f => f.id == 326).dis;
                FTPHelper ftpHelper = new FTPHelper(path, login, password);
                string webPath = GetPathWeb(os, os.First(f => f.id == 336).dis);

                //card پس از حذف تصویر قبلی تصویر با نام جدید را  در مسیر جایگزین میکنیم

                // Update Phone
                try
                {
                    byte[] imageBytes = Convert.FromBase64String(card.ImageFile);
                    // When there is no old file, delete returns false instead of throwing, so a
                    // first-time image still reaches Upload.
                    ftpHelper.delete(string.Format("{0}.jpg", card.CardID));
                    ftpHelper.Upload(new MemoryStream(imageBytes), string.Format("{0}.jpg", card.CardID));

                    card.ImageURL = webPath + string.Format("/ASan_Images/Images/Cards/{0}.jpg", card.CardID);
                }
                catch { }

                // Update Tablet
                try
                {
                    byte[] imageBytes = Convert.FromBase64String(card.ImageFileTablet);
                    ftpHelper.delete(string.Format("{0}-Tablet.jpg", card.CardID));
                    ftpHelper.Upload(new MemoryStream(imageBytes), string.Format("{0}-Tablet.jpg", card.CardID));

                    card.ImageURLTablet = webPath + string.Format("/ASan_Images/Images/Cards/{0}-Tablet.jpg", card.CardID);
                }
                catch { }

                // Update Mobile
                try
                {
                    byte[] imageBytes = Convert.FromBase64String(card.ImageFileMobile);
                    ftpHelper.delete(string.Format("{0}-Mobile.jpg", card.CardID));
                    ftpHelper.Upload(new MemoryStream(imageBytes), string.Format("{0}-Mobile.jpg", card.CardID));

                    card.ImageURLMobile = webPath + string.Format("/ASan_Images/Images/Cards/{0}-Mobile.jpg", card.CardID);
                }
                catch { }
            }
            catch { }
        }

    }
}
