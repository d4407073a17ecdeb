/*
 * Each test starts its own python3 pyftpdlib process serving mDir/srv, waits until the port
 * answers, and points the normal and internal FTP settings at it. Tests then upload through
 * FTP_Class directly, or through the backup form driven by FormDriver. The web-service address
 * comes from the shared StandInFixture. Dispose kills the server if it still runs, waits for it to
 * exit, and then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// FTP upload of a backup against Debian's pyftpdlib started on a free loopback port; the backup
    /// form asks the web-service stand-in for the support contract, which it refuses.
    /// </summary>
    [Collection("StandIn")]
    public class FtpTests : IDisposable
    {
        private readonly StandInFixture mStandIn;
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "ftp" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// FreePort picks the port before the server starts, and each test instance gets its own
        /// port.
        /// </summary>
        private readonly int mPort = StandInFixture.FreePort();
        private readonly Process mServer;

        public FtpTests(StandInFixture standIn)
        {
            mStandIn = standIn;
            Directory.CreateDirectory(Path.Combine(mDir, "srv"));
            Directory.CreateDirectory(Path.Combine(mDir, "verify"));
            // -u and -P define the one login and -d sets the served folder. -w grants write
            // permission, without which every upload would be refused.
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3",
                $"-m pyftpdlib -i 127.0.0.1 -p {mPort} -u church -P secret -d {Path.Combine(mDir, "srv")} -w")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            mServer = Process.Start(psi);
            // Reading the redirected output in the background keeps the pipes from filling and
            // blocking the server.
            mServer.BeginErrorReadLine();
            mServer.BeginOutputReadLine();
            // Tries to connect up to 100 times, 100 ms apart, about ten seconds in all. If the
            // port never answers, setup goes on and the tests fail later.
            for (int i = 0; i < 100 && !Answers(mPort); i++) Thread.Sleep(100);
            // Both setting sets point at the same server, so FTP_Class reaches it whichever flag
            // it is given.
            Point(false, mPort, "church", "secret");
            Point(true, mPort, "church", "secret");
        }

        public void Dispose()
        {
            if (!mServer.HasExited) mServer.Kill();
            mServer.WaitForExit();
            Directory.Delete(mDir, true);
        }

        private static bool Answers(int port)
        {
            // Connects and closes at once; only a SocketException counts as not answering.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        internal static void Point(bool bolInternal, int port, string user, string password)
        {
            // The flag picks the setting-name prefix, so true writes the FTPInternal settings and
            // false writes the FTP ones.
            string pre = bolInternal ? "FTPInternal" : "FTP";
            Properties.Settings.Default[pre + "ServerAddress"] = $"ftp://127.0.0.1:{port}/";
            Properties.Settings.Default[pre + "User"] = user;
            Properties.Settings.Default[pre + "Password"] = password;
        }

        private string Backup(string name = "P-CPH-Test.WELVANIX")
        {
            string file = Path.Combine(mDir, name);
            byte[] data = new byte[200000];
            // The fixed seed gives the same 200000 bytes on every run.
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
            // The hash string is uploaded as a .txt file beside the backup. The verify folder must
            // be empty again once the upload is done.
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
            // Account lookup still succeeds with the wrong password; the failure only shows in
            // strResults after the upload.
            Assert.True(ftp.RetreiveNewAccountInfo());
            ftp.UploadFile2FTPSite(Backup(), "abc123", Path.Combine(mDir, "verify"));
            Assert.Equal("FAILURE", ftp.strResults);
            Assert.Empty(Directory.GetFiles(Path.Combine(mDir, "srv")));

            ftp = new FTP_Class(true) { prgBarTemp = new ProgressBar() };
            Assert.True(ftp.RetreiveNewAccountInfo());
            // A local file that does not exist also gives FAILURE, here through the internal
            // settings.
            ftp.UploadFile2FTPSite(Path.Combine(mDir, "none.WELVANIX"), "abc123", Path.Combine(mDir, "verify"));
            Assert.Equal("FAILURE", ftp.strResults);
        }

        [Fact]
        public void ServerDownGivesFalse()
        {
            mServer.Kill();
            mServer.WaitForExit();
            // With the server gone, the account lookup itself returns false.
            Assert.False(new FTP_Class(false).RetreiveNewAccountInfo());
        }

        [Fact]
        public void InternalFlagPicksTheInternalSettings()
        {
            // Only the normal settings move to an unused port. The internal flag still succeeds
            // and the normal one fails; after that, a blank internal user gives false.
            Point(false, StandInFixture.FreePort(), "church", "secret");
            Assert.True(new FTP_Class(true).RetreiveNewAccountInfo());
            Assert.False(new FTP_Class(false).RetreiveNewAccountInfo());

            Point(false, mPort, "church", "secret");
            Point(true, mPort, "", "secret");
            Assert.False(new FTP_Class(true).RetreiveNewAccountInfo());
            Assert.True(new FTP_Class(false).RetreiveNewAccountInfo());
        }
    
        /// <summary>A database backup with the upload box checked; gives the status, the label when the
        /// closing message shows, and that message.</summary>
        private string[] BackUpAndUpload(string db)
        {
            string label = null;
            var drv = new FormDriver { FileToGive = Path.Combine(mDir, "x"), WebService = mStandIn.WebServiceAddress };
            // Answers Yes to everything. When the closing message appears, it reads the label from
            // the open backup form at that moment, before the form can change it further.
            drv.Answer = m =>
            {
                if (m.StartsWith("The backup was"))
                    foreach (Form f in Application.OpenForms)
                        if (f is frmBackUpForm) label = FormDriver.Ctl<Label>(f, "lblBackupInfoLabel4DB").Text;
                return DialogResult.Yes;
            };
            // The upload box must be visible before it is clicked on.
            string status = drv.Then(f => { Assert.True(FormDriver.Ctl<CheckBox>(f, "chkFTPbackUp2Server").Visible); FormDriver.Click(f, "chkFTPbackUp2Server"); })
                .Then(f => FormDriver.Ctl<RadioButton>(f, "rdoChooseDBLocationDuringBackup").Checked = true)
                .Then(f => FormDriver.Click(f, "btnBackupDatabase")).Run(db, mDir, 1);
            // The third entry is null if no message starts with "The backup was".
            return new[] { status, label, drv.Messages.Find(m => m.StartsWith("The backup was")) };
        }

        [Fact]
        public void BackupWithTheUploadBoxLandsOnTheServerAndIsMarkedUploaded()
        {
            string db = FinanceTests.ChurchDb(mDir, "church");
            string[] result = BackUpAndUpload(db);
            string zip = result[0].Split('\t')[2];

            Assert.Equal("BACKUP DATABASE\t1\t" + zip, result[0]);
            Assert.Equal(new[] { "Successfully uploaded the database to RENVATRA", "The backup was successfully created and uploaded to RENVATRA!" }, result.Skip(1));
            string landed = Path.Combine(mDir, "srv", Path.GetFileName(zip));
            Assert.Equal(File.ReadAllBytes(zip), File.ReadAllBytes(landed));
            // The .txt beside the upload holds the same hash that GetHashValueForFile computes for
            // the local zip.
            Assert.Equal(new VelroLor().GetHashValueForFile(zip), File.ReadAllText(landed + ".txt"));
            // A successful upload is recorded in BackupHistory as UploadedToServer True.
            Assert.Equal("True", FinanceTests.Run(db, "SELECT UploadedToServer FROM BackupHistory"));
        }

        [Fact]
        public void FailedUploadOrServerDownKeepsTheBackupAndSaysSo()
        {
            // Runs twice, first with a wrong password and then with the server killed. Each gives
            // its own first message but the same closing one.
            string db = FinanceTests.ChurchDb(mDir, "church");
            Point(false, mPort, "church", "wrong");
            string[] wrong = BackUpAndUpload(db);
            mServer.Kill();
            mServer.WaitForExit();
            string[] down = BackUpAndUpload(db);

            const string NOT_UPLOADED = "The backup was successfully created; however, this file could not be uploaded to RENVATRA.";
            Assert.Equal(new[] { "Unable to upload the database to RENVATRA!", NOT_UPLOADED }, wrong.Skip(1));
            Assert.Equal(new[] { "Problems with contacting FTP Server.  Contact WELVANIX...", NOT_UPLOADED }, down.Skip(1));
            // In both runs the backup file stays on disk while the status reports 0.
            Assert.All(new[] { wrong[0], down[0] }, s => Assert.True(File.Exists(s.Split('\t')[2]) && s.StartsWith("BACKUP DATABASE\t0\t")));
        }
    }
}
