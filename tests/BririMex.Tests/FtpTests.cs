using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// FTP upload of a backup against Debian's pyftpdlib started on a free loopback port.
    /// </summary>
    public class FtpTests : IDisposable
    {
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
        private readonly int mPort = FreePort();
        private readonly Process mServer;

        public FtpTests()
        {
            Directory.CreateDirectory(Path.Combine(mDir, "srv"));
            Directory.CreateDirectory(Path.Combine(mDir, "verify"));
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {mPort} -u church -P secret -d {Path.Combine(mDir, "srv")} -w")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            mServer = Process.Start(psi);
            mServer.BeginErrorReadLine();
            mServer.BeginOutputReadLine();
            for (int i = 0; i < 100 && !Answers(mPort); i++) Thread.Sleep(100);
            Point(false, mPort, "church", "secret");
            Point(true, mPort, "church", "secret");
        }

        public void Dispose()
        {
            if (!mServer.HasExited) mServer.Kill();
            mServer.WaitForExit();
            Directory.Delete(mDir, true);
        }

        internal static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static bool Answers(int port)
        {
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        internal static void Point(bool bolInternal, int port, string user, string password)
        {
            string pre = bolInternal ? "FTPInternal" : "FTP";
            Properties.Settings.Default[pre + "ServerAddress"] = $"ftp://127.0.0.1:{port}/";
            Properties.Settings.Default[pre + "User"] = user;
            Properties.Settings.Default[pre + "Password"] = password;
        }

        private string Backup(string name = "P-CPH-Test.WELVANIX")
        {
            string file = Path.Combine(mDir, name);
            byte[] data = new byte[200000];
            new Random(5).NextBytes(data);
            File.WriteAllBytes(file, data);
            return file;
        }

        [Fact]
        public void UploadLandsWithItsHashFileAndFillsTheBar()
        {
            string file = Backup();
            FTP_Class ftp = new FTP_Class(false) { prgBarTemp = new ProgressBar() };
            Assert.True(ftp.RetreiveNewAccountInfo());
            ftp.UploadFile2FTPSite(file, "abc123", Path.Combine(mDir, "verify"));
            Assert.Equal("SUCCESS", ftp.strResults);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(mDir, "srv", "P-CPH-Test.WELVANIX")));
            Assert.Equal("abc123", File.ReadAllText(Path.Combine(mDir, "srv", "P-CPH-Test.WELVANIX.txt")));
            Assert.Equal(100, ftp.prgBarTemp.Value);
            Assert.Empty(Directory.GetFiles(Path.Combine(mDir, "verify")));
        }

        [Fact]
        public void WrongPasswordOrMissingFileGivesFailure()
        {
            Point(false, mPort, "church", "wrong");
            FTP_Class ftp = new FTP_Class(false) { prgBarTemp = new ProgressBar() };
            Assert.True(ftp.RetreiveNewAccountInfo());
            ftp.UploadFile2FTPSite(Backup(), "abc123", Path.Combine(mDir, "verify"));
            Assert.Equal("FAILURE", ftp.strResults);
            Assert.Empty(Directory.GetFiles(Path.Combine(mDir, "srv")));

            ftp = new FTP_Class(true) { prgBarTemp = new ProgressBar() };
            Assert.True(ftp.RetreiveNewAccountInfo());
            ftp.UploadFile2FTPSite(Path.Combine(mDir, "none.WELVANIX"), "abc123", Path.Combine(mDir, "verify"));
            Assert.Equal("FAILURE", ftp.strResults);
        }

        [Fact]
        public void ServerDownGivesFalse()
        {
            mServer.Kill();
            mServer.WaitForExit();
            Assert.False(new FTP_Class(false).RetreiveNewAccountInfo());
        }

        [Fact]
        public void InternalFlagPicksTheInternalSettings()
        {
            Point(false, FreePort(), "church", "secret");
            Assert.True(new FTP_Class(true).RetreiveNewAccountInfo());
            Assert.False(new FTP_Class(false).RetreiveNewAccountInfo());

            Point(false, mPort, "church", "secret");
            Point(true, mPort, "", "secret");
            Assert.False(new FTP_Class(true).RetreiveNewAccountInfo());
            Assert.True(new FTP_Class(false).RetreiveNewAccountInfo());
        }
    }
}
