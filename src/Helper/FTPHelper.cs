/*
 * Uploads and deletes single files in one FTP directory, given as a base URL with login
 * credentials at construction. Upload first walks the base URL and sends a make-directory request
 * for each path level past the host, ignoring failures, then sends the whole stream as one binary
 * upload. delete sends one delete request. Both target Address plus a slash plus the file name,
 * write the server status to the console, and return false instead of throwing on any exception.
 */
using System;
using System.IO;
using System.Net;

namespace SelreRen.Helper
{
    public class FTPHelper
    {

        private string m_Address;
        private string m_Login;
        private string m_Password;
        
        public string Address { 
            get { return m_Address; }
            set {m_Address = value;}
        }
        public string Login {
            get { return m_Login; }
            set { m_Login = value; }
        }
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }
        public  FTPHelper(string address, string login, string password)
        {
            Address = address;
            Login = login;
            Password = password;
        }

           private void CreateFTPDirectory()
        {
            string[] subDirs = Address.Split('/');
            int i = 0;
            string current = "";
            foreach (string subDir in subDirs)
            {
                i++;
                current = current + subDir;
                if (i <= 3)
                    current = current + "/";
                else
                {
                    // Each failure is swallowed, so the walk continues to deeper levels and Upload
                    // still runs even if no directory could be created.
                    try
                    {
                        // FTP Folder Create if (if exist return other things)
                        FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri(current));
                        ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                        ftpRequest.Credentials = new NetworkCredential(Login, Password);
                        ftpRequest.UsePassive = true;
                        ftpRequest.UseBinary = true;
                        ftpRequest.KeepAlive = false;
                        FtpWebResponse response = (FtpWebResponse)ftpRequest.GetResponse();
                        Stream ftpStream = response.GetResponseStream();
                        ftpStream.Close();
                        response.Close();
                    }
                    catch
                    {
                        // Directory already exists - not a problem.
                    }
                    current = current + "/";
                }
            }

        }

        public bool Upload(MemoryStream stream, String fileName)
        {
            try
            {
                CreateFTPDirectory();

                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(Address + "/" + fileName);
                request.Method = WebRequestMethods.Ftp.UploadFile;

                request.Credentials = new NetworkCredential(Login, Password);
                request.UseBinary = true;

                // The buffer is sized by the stream's full Length and filled from its current
                // position, so callers pass new MemoryStreams that start at zero. The stream is
                // closed here, so the caller cannot reuse it.
                byte[] file2Upload = new byte[stream.Length];
                stream.Read(file2Upload, 0, file2Upload.Length);
                stream.Close();
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(file2Upload, 0, file2Upload.Length);

                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                Console.WriteLine("Upload Done: {0}", response.StatusDescription);
                response.Close();
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the request, the transfer or the response all end here and are
                // discarded, so only false reaches the caller.
                return false; 
            }
        }

        public bool delete(String fileName)
        {
            try
            {

               
                // No directory walk happens here, so a missing folder surfaces as a failed request
                // and a false result.
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(Address + "/" + fileName );
                request.Method = WebRequestMethods.Ftp.DeleteFile;

                request.Credentials = new NetworkCredential(Login,Password);

                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    string status = response.StatusDescription;
                    Console.WriteLine("Delete status: {0}",status);
                }
               
                
                return true;

            }
            catch (Exception ex)
            {

                return false; 
            }

        }

    }

}
