using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace BririMex
{
    /// <summary>
    /// Uploads a database backup and a text file holding its hash to the FTP server. The internal
    /// flag picks the internal server's settings instead of the public server's. strResults ends
    /// as "SUCCESS" or "FAILURE".
    /// </summary>
    public class FTP_Class
    {
        public ProgressBar prgBarTemp;
        public string strResults = "";

        private bool bolInternalServer;
        private string strFTPServerAddress;
        private string strFTPUser;
        private string strFTPPassword;

        public FTP_Class(bool bolInternal)
        {
            bolInternalServer = bolInternal;
        }

        /// <summary>
        /// Reads the server address, user and password from the settings. False when one of them
        /// is missing or the server does not greet within five seconds.
        /// </summary>
        public bool RetreiveNewAccountInfo()
        {
            Properties.Settings stgFTP = Properties.Settings.Default;
            strFTPServerAddress = bolInternalServer ? stgFTP.FTPInternalServerAddress : stgFTP.FTPServerAddress;
            strFTPUser = bolInternalServer ? stgFTP.FTPInternalUser : stgFTP.FTPUser;
            strFTPPassword = bolInternalServer ? stgFTP.FTPInternalPassword : stgFTP.FTPPassword;
            if (string.IsNullOrEmpty(strFTPServerAddress) || string.IsNullOrEmpty(strFTPUser) || string.IsNullOrEmpty(strFTPPassword))
            {
                return false;
            }
            try
            {
                Uri uriServer = new Uri(strFTPServerAddress);
                using (TcpClient tcpServer = new TcpClient())
                {
                    if (!tcpServer.ConnectAsync(uriServer.Host, uriServer.Port).Wait(5000))
                    {
                        return false;
                    }
                    tcpServer.ReceiveTimeout = 5000;
                    using (StreamReader srGreeting = new StreamReader(tcpServer.GetStream()))
                    {
                        return (srGreeting.ReadLine() ?? "").StartsWith("220");
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uploads the backup, moving prgBarTemp, then a text file named after the backup that
        /// holds its hash; the text file is written in the verification folder and removed once sent.
        /// </summary>
        public void UploadFile2FTPSite(string strFileToUpload, string strHashValue, string strVerificationFolder)
        {
            string strFileName = strFileToUpload.Substring(strFileToUpload.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
            string strHashFile = Path.Combine(strVerificationFolder, strFileName + ".txt");
            try
            {
                UploadOneFile(strFileToUpload, strFileName, prgBarTemp);
                File.WriteAllText(strHashFile, strHashValue);
                UploadOneFile(strHashFile, strFileName + ".txt", null);
                File.Delete(strHashFile);
                strResults = "SUCCESS";
            }
            catch (Exception)
            {
                strResults = "FAILURE";
            }
        }

        private void UploadOneFile(string strLocalFile, string strRemoteName, ProgressBar prgBar)
        {
            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(strFTPServerAddress.TrimEnd('/') + "/" + strRemoteName);
            ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
            ftpRequest.Credentials = new NetworkCredential(strFTPUser, strFTPPassword);
            ftpRequest.UseBinary = true;
            ftpRequest.KeepAlive = false;
            using (FileStream fsLocal = File.OpenRead(strLocalFile))
            {
                using (Stream stmRemote = ftpRequest.GetRequestStream())
                {
                    byte[] bytBuffer = new byte[65536];
                    int intRead;
                    while ((intRead = fsLocal.Read(bytBuffer, 0, bytBuffer.Length)) > 0)
                    {
                        stmRemote.Write(bytBuffer, 0, intRead);
                        if (prgBar != null)
                        {
                            prgBar.Value = (int)(fsLocal.Position * prgBar.Maximum / fsLocal.Length);
                            prgBar.Refresh();
                        }
                    }
                }
            }
            ftpRequest.GetResponse().Close();
        }
    }
}
