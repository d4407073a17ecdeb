/*
 * Drives the backup form end to end on Mono's WinForms. Each test builds a throw-away SQLite
 * church database from schema/church.sql in its own temp folder. A FormDriver then queues steps
 * that click, type and pick on the form while VelroLor.BackUpRoutineForSS keeps it open. Most
 * tests assert on the routine's tab-separated status string ("BACKUP DATABASE", a 1 and a path,
 * "Nothing done", or an ERROR line), the zip files, the BackupHistory table, the ini file and the
 * message texts the driver collected. Steps run one per timer tick, and a step's dialogs are
 * answered by later ticks before the next step may start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ionic.Zip;
using Mono.Data.Sqlite;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// Works the backup form as BackUpRoutineForSS opens it: a WinForms Timer runs the steps on
    /// the form once it is shown, answers its message boxes (Yes unless Answer says otherwise),
    /// gives file dialogs FileToGive (cancels them without), names the folder frmGetText asks
    /// for, and closes the form when the steps are done.
    /// </summary>
    internal sealed class FormDriver
    {
        /// <summary>
        /// Also gets "EXC " plus the exception for any step that threw, so a failing Assert inside
        /// a step lands here instead of propagating out of Run.
        /// </summary>
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Tests return No to turn a question down, as with the too-little-space and
        /// different-database prompts.
        /// </summary>
        public Func<string, DialogResult> Answer = m => DialogResult.Yes;
        /// <summary>
        /// The whole string goes into the dialog's name box, so a full path picks both folder and
        /// name.
        /// </summary>
        public string FileToGive;
        public string FolderToMake;
        /// <summary>The form asks the web service for the support status: by default no service is at this address.</summary>
        public string WebService = "http://127.0.0.1:9/SSWebService.svc";
        /// <summary>
        /// Consumed in the order Then queued them, one step per tick and never two at once; once it
        /// is empty the next tick closes the form.
        /// </summary>
        private readonly Queue<Action<Form>> mSteps = new Queue<Action<Form>>();
        /// <summary>
        /// True from posting a step until it returns or throws, including while a modal dialog the
        /// step opened is up, so no second step starts meanwhile.
        /// </summary>
        private bool mBusy;
        /// <summary>
        /// The file dialog or frmGetText already given its input; it stays in OpenForms until its
        /// posted click closes it, and this keeps later ticks from filling it twice.
        /// </summary>
        private Form mHandled;

        /// <summary>
        /// Mono's file dialogs open in the last folder they remember (~/.mono/mwf_config); one that
        /// no longer exists stops the dialog, so each run starts without that memory.
        /// </summary>
        static FormDriver()
        {
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mono", "mwf_config"));
        }

        /// <summary>
        /// Returns the driver so steps chain; they must all be queued before Run, which consumes
        /// them.
        /// </summary>
        public FormDriver Then(Action<Form> step) { mSteps.Enqueue(step); return this; }

        public string Run(string db, string docs, byte option, bool admin = true)
        {
            // Set before the routine starts, since the form reads this setting during the call.
            Properties.Settings.Default["SSWebServiceAddress"] = WebService;
            // A WinForms Timer ticks on this thread, so ticks arrive only while BackUpRoutineForSS
            // pumps messages, that is while its forms are up; the using stops it once the routine
            // returns.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) => Tick();
                timer.Start();
                // The return value is the status string the tests split on tabs; "tester" is the
                // user that shows up in the zip comment and BackupHistory, docs is the folder
                // holding Staff8.ini, and option is the viewing option 1 to 3.
                return new VelroLor().BackUpRoutineForSS("tester", db, docs, 0, option, false, false, admin);
            }
        }

        /// <summary>
        /// Handles at most one form per tick: the first message box, new file dialog or frmGetText
        /// met in OpenForms; only when none is met does it post the next step to the backup form.
        /// </summary>
        private void Tick()
        {
            Form main = null;
            // Walks a copy, since answering a form can close it and change the live collection.
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                string type = f.GetType().Name;
                if (type == "MessageBoxForm")
                {
                    // Mono's message box keeps its text in the private field msgbox_text; reading
                    // it by reflection lets tests match on the wording.
                    string text = (string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    Messages.Add(text);
                    // Setting DialogResult on the modal box closes it with that result.
                    f.DialogResult = Answer(text);
                    return;
                }
                // A dialog already filled is still closing; returning here also holds back the
                // next step until it is gone.
                if (f == mHandled) return;
                if (type == "DialogForm")
                {
                    mHandled = f;
                    if (FileToGive == null) { f.DialogResult = DialogResult.Cancel; return; }
                    // Posted, so the filling and clicking run after this tick returns rather than
                    // inside it.
                    f.BeginInvoke((Action)(() =>
                    {
                        // The type check takes only the exact ComboBox type, not controls derived
                        // from it; the button is whichever of Save or Open the dialog shows.
                        All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = FileToGive;
                        All(f).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                    }));
                    return;
                }
                if (f is frmGetText)
                {
                    mHandled = f;
                    // The prompt's first text box takes the folder name, and OK is clicked on a
                    // later message, as with the file dialog.
                    All(f).OfType<TextBox>().First().Text = FolderToMake;
                    f.BeginInvoke((Action)(() => Ctl<Button>(f, "btnOK").PerformClick()));
                    return;
                }
                // The backup form may come before a dialog in the list, so it is only remembered
                // here and acted on after the loop.
                if (f is frmBackUpForm) main = f;
            }
            // No step while the form is not shown yet or a step is still running.
            if (main == null || mBusy) return;
            // The step is posted, not run in the tick: a Timer does not tick again while its own
            // Tick runs, and the step may open dialogs that the next ticks must answer.
            mBusy = true;
            // An empty queue means the test's steps are done; closing the form ends
            // BackUpRoutineForSS and so Run.
            Action<Form> step = mSteps.Count > 0 ? mSteps.Dequeue() : (f => f.Close());
            // The finally clears mBusy even when a step throws, so later steps still run and the
            // form is still closed in the end.
            main.BeginInvoke((Action)(() => { try { step(main); } catch (Exception ex) { Messages.Add("EXC " + ex); } finally { mBusy = false; } }));
        }

        /// <summary>
        /// Yields every descendant depth first, each control before its children, so controls
        /// nested in tab pages and panels are found too.
        /// </summary>
        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x)) yield return y;
            }
        }

        /// <summary>
        /// Searches all descendants by Name; with no match the [0] throws, which inside a step
        /// becomes an EXC entry in Messages.
        /// </summary>
        public static T Ctl<T>(Form f, string name) where T : Control { return (T)f.Controls.Find(name, true)[0]; }

        /// <summary>Raises a control's Click (or DoubleClick) as the user would, on any tab.</summary>
        public static void Click(Form f, string name, string evt = "OnClick")
        {
            // Labels and list boxes have no PerformClick, so the protected On... method of Control
            // is called instead; evt may name any such method that takes EventArgs, as
            // OnDoubleClick and OnValidated do in the tests.
            typeof(Control).GetMethod(evt, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ctl<Control>(f, name), new object[] { EventArgs.Empty });
        }
    }

    /// <summary>
    /// xUnit makes a new instance for each test, so each gets its own temp folder with a fresh
    /// Church.MDB, and Dispose removes it all.
    /// </summary>
    public class BackupFormTests : IDisposable
    {
        /// <summary>
        /// Written into ParishInfo.DatabaseGUID of the main database; it appears in the backup's
        /// file name and zip comment.
        /// </summary>
        private const string GUID = "{11111111-2222-3333-4444-555555555555}";
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "bk" + Guid.NewGuid().ToString("N"));
        private readonly string mDocs;
        private readonly string mDb;

        public BackupFormTests()
        {
            // The documents folder passed to the routine; the ini test puts Staff8.ini here.
            mDocs = Directory.CreateDirectory(Path.Combine(mDir, "docs")).FullName;
            // The database is church/Church.MDB, so the history text file and PriorDatabase.MDB
            // are looked for in the church folder.
            mDb = MakeDb("church", "Church.MDB", GUID);
        }

        public void Dispose()
        {
            // Recursive, so the backups, copies and databases made under it go too.
            Directory.Delete(mDir, true);
        }

        private string MakeDb(string folder, string name, string guid)
        {
            // Walks up from the test binaries until a folder holds schema/church.sql; some
            // ancestor must have it.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "schema", "church.sql"))) root = Path.GetDirectoryName(root);
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(mDir, folder)).FullName, name);
            SqliteConnection.CreateFile(path);
            // Schema and UPDATE run as one command text; the UPDATE sets the church name tests
            // read back as 'First Church' and the GUID that decides whether a restore counts as
            // the same database.
            Sql(path, File.ReadAllText(Path.Combine(root, "schema", "church.sql"))
                + ";UPDATE ParishInfo SET ChurchName = 'First Church', DatabaseGUID = '" + guid + "'");
            return path;
        }

        /// <summary>
        /// Gives the first column of the first row as text; Convert.ToString turns no result into
        /// "", so updates can go through it too.
        /// </summary>
        private static string Sql(string path, string sql)
        {
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + path))
            {
                cnn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, cnn))
                    return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// CreateDirectory leaves an existing folder as it is, so the same name always gives the
        /// same folder.
        /// </summary>
        private string Dir(string name) { return Directory.CreateDirectory(Path.Combine(mDir, name)).FullName; }

        /// <summary>A driver that shows the encrypt box by its hidden sequence and ticks it.</summary>
        private static FormDriver Encrypting()
        {
            // Click, double-click, click on those three labels is the sequence; each is its own
            // step, so each finishes before the next starts.
            return new FormDriver().Then(f => FormDriver.Click(f, "lblCurrentDBCaption"))
                .Then(f => FormDriver.Click(f, "lblSpaceNeededLabel", "OnDoubleClick"))
                .Then(f => FormDriver.Click(f, "lblDiskSpaceFreeLabel"))
                .Then(f => { Assert.True(FormDriver.Ctl<CheckBox>(f, "chkEncryptDB").Visible); FormDriver.Click(f, "chkEncryptDB"); });
        }

        /// <summary>A backup through the save dialog into the folder; returns the backup's path.</summary>
        private string BackUp(string db, string folder, FormDriver drv = null)
        {
            drv = drv ?? new FormDriver();
            // The form names the file itself: the test below expects SSBU-<GUID>_<eight
            // digits>.WELVANIX in this folder.
            drv.FileToGive = Path.Combine(folder, "x");
            // Choosing the location during backup is what makes the form open the save dialog.
            string status = drv.Then(f => FormDriver.Ctl<RadioButton>(f, "rdoChooseDBLocationDuringBackup").Checked = true)
                .Then(f => FormDriver.Click(f, "btnBackupDatabase")).Run(db, mDocs, 1);
            string[] fields = status.Split('\t');
            // Fields: the action, 1 for success, then the backup's full path.
            Assert.Equal("BACKUP DATABASE\t1", fields[0] + "\t" + fields[1]);
            return fields[2];
        }

        [Fact]
        public void EachViewingOptionKeepsItsTabsAndTheHistoryTableIsMade()
        {
            // One run per viewing option; each run's only step records the tab page names before
            // the driver closes the form.
            var tabs = new List<string>();
            foreach (byte option in new byte[] { 1, 2, 3 })
                new FormDriver().Then(f => tabs.Add(string.Join(",", FormDriver.Ctl<TabControl>(f, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Name))))
                    .Run(mDb, mDocs, option);

            Assert.Equal("tabForBackingUpDB,tabForRestoringDB,tabForDriveInfo", tabs[0]);
            Assert.Equal("tabForBackingUpPhotos,tabForRestoringPhotos,tabForImageWork", tabs[1]);
            Assert.Equal("tabEmergencyDBRecovery,tabForRestoringPhotos,tabForDriveInfo,tabStatus", tabs[2]);
            // The count query needs the table to exist; opening the form without backing up leaves
            // it empty.
            Assert.Equal("0", Sql(mDb, "SELECT COUNT(*) FROM BackupHistory"));
        }

        [Fact]
        public void BackupThroughTheSaveDialogIsZippedWithHashAndCommentVerifiedAndRecorded()
        {
            string zip = BackUp(mDb, Dir("out"));

            Assert.Matches(@"SSBU-\{11111111-2222-3333-4444-555555555555\}_\d{8}\.WELVANIX$", zip);
            using (ZipFile z = ZipFile.Read(zip))
            {
                // The zip comment is tab-separated: church name, name of the copy inside the zip,
                // database file name, its full path, GUID, user, hash of the copy, then a number
                // that must be positive.
                string[] comment = z.Comment.Split('\t');
                string copy = comment[1];
                Assert.Equal(new[] { "First Church", copy, "Church.MDB", mDb, GUID, "tester" }, comment.Take(6));
                // Sorting by length puts the copy first because its name is longer than
                // HashValues.HVTXT, so the check holds whatever order the entries were written in.
                Assert.Equal(new[] { copy, "HashValues.HVTXT" }, z.EntryFileNames.OrderByDescending(n => n.Length));
                var ms = new MemoryStream();
                z["HashValues.HVTXT"].Extract(ms);
                // HashValues.HVTXT holds one line: the copy's name upper-cased, a tab and the same
                // hash as the comment, in ASCII ending with the platform newline.
                Assert.Equal(copy.ToUpper() + "\t" + comment[6] + Environment.NewLine, System.Text.Encoding.ASCII.GetString(ms.ToArray()));
                z[copy].Extract(mDir);
                // The hash is recomputed from the extracted copy with the routine's own
                // GetHashValueForFile, so the stored value must match the file as zipped.
                Assert.Equal(new VelroLor().GetHashValueForFile(Path.Combine(mDir, copy)), comment[6]);
                Assert.True(long.Parse(comment[7]) > 0);
            }
            // One BackupHistory row, with folder and file name stored apart, type DATABASE, and
            // Verified and Success both 1.
            Assert.Equal("tester|" + Path.GetDirectoryName(zip) + "|" + Path.GetFileName(zip) + "|DATABASE|1|1",
                Sql(mDb, "SELECT UserID || '|' || BackupDestination || '|' || BackupFileName || '|' || BackupType || '|' || Verified || '|' || Success FROM BackupHistory"));
            // The history text file sits beside the database, in the church folder, and starts
            // with the backup path and the user.
            Assert.StartsWith(zip + "\ttester\t", File.ReadAllText(Path.Combine(mDir, "church", "SSBackupHistoryFile.txt")));
        }

        [Fact]
        public void HistoryFillsTheLocationsListAndCalendarAndBacksUpToPreviousAndLastLocations()
        {
            // This first backup gives the history the later runs draw on.
            string first = BackUp(mDb, Dir("a"));
            object[] seen = null;
            string previous = new FormDriver()
                .Then(f => seen = new object[] {
                    FormDriver.Ctl<ComboBox>(f, "cbxDBPreviousLocation").Items.Cast<object>().Last(),
                    FormDriver.Ctl<ListBox>(f, "lbxPreviousDBBackups").Items[0],
                    FormDriver.Ctl<MonthCalendar>(f, "monthCalendar4DB").BoldedDates.Single().Date })
                .Then(f => FormDriver.Ctl<MonthCalendar>(f, "monthCalendar4DB").SetDate(DateTime.Today))
                .Then(f => Assert.Equal(first, FormDriver.Ctl<ListBox>(f, "lbxPreviousDBBackupsChosenFromCalendar").Items.Cast<string>().Single()))
                .Then(f => FormDriver.Ctl<ComboBox>(f, "cbxDBPreviousLocation").SelectedIndex = 1)
                .Then(f => FormDriver.Click(f, "btnBackupDatabase")).Run(mDb, mDocs, 1);
            // Expected: the last entry of the locations list is folder a, the first list entry is
            // the backup's path, and today is the only bolded date.
            Assert.Equal(new object[] { Path.GetDirectoryName(first), first, DateTime.Today }, seen);
            // This second backup goes to the location at index 1; its name carries six more digits
            // after the date, unlike the first.
            Assert.Matches(@"^BACKUP DATABASE\t1\t.*_\d{8}_\d{6}\.WELVANIX$", previous);

            string last = new FormDriver().Then(f => FormDriver.Ctl<RadioButton>(f, "rdoLastDBLocationUsed").Checked = true)
                .Then(f => FormDriver.Click(f, "btnBackupDatabase")).Run(mDb, mDocs, 1);
            // Last location used gives back exactly the first backup's path.
            Assert.Equal("BACKUP DATABASE\t1\t" + first, last);

            string quick = new FormDriver().Then(f => FormDriver.Click(f, "btnQuickDBBackupToSameLocation")).Run(mDb, mDocs, 1);
            // Quick backup to the same location writes into folder a.
            Assert.StartsWith("BACKUP DATABASE\t1\t" + Path.GetDirectoryName(first), quick);

            string drives = Dir("drives");
            string viaDriveTab = new FormDriver().Then(f => FormDriver.Click(f, "rdoLookAtDifferentDrivesToPickDBBackUpLocation"))
                .Then(f => FormDriver.Ctl<TextBox>(f, "txtEnterURI4BackingUp").Text = drives)
                .Then(f => FormDriver.Click(f, "btnBackupFromDriveInfoTab")).Run(mDb, mDocs, 1);
            // The backup lands in the typed folder; the / separator assumes Unix paths.
            Assert.StartsWith("BACKUP DATABASE\t1\t" + drives + "/", viaDriveTab);
            // Five successful rows: first, index 1, last location, quick and drive tab.
            Assert.Equal("5", Sql(mDb, "SELECT COUNT(*) FROM BackupHistory WHERE Success"));
        }

        [Fact]
        public void HiddenSequenceShowsTheEncryptBoxAndTheBackupIsEncryptedAndVerified()
        {
            string zip = BackUp(mDb, Dir("enc"), Encrypting());

            // Every entry, the copy and HashValues.HVTXT alike, must be encrypted.
            using (ZipFile z = ZipFile.Read(zip))
                Assert.All(z.Entries, e => Assert.True(e.UsesEncryption));
        }

        [Fact]
        public void TooLittleSpaceAsksFirstAndNoStopsTheBackup()
        {
            // No answers every message box, so the space question is turned down.
            var drv = new FormDriver { Answer = m => DialogResult.No, FileToGive = Path.Combine(Dir("small"), "x") };
            // The labels are set to show 999,999,999,999,999 bytes needed against 1,000 free
            // before the backup is asked for.
            string status = drv.Then(f => FormDriver.Ctl<Label>(f, "lblSpaceRequired").Text = "999,999,999,999,999 bytes needed")
                .Then(f => FormDriver.Ctl<Label>(f, "lblDiskSpaceFree").Text = "1,000 bytes free")
                .Then(f => FormDriver.Click(f, "btnBackupDatabase")).Run(mDb, mDocs, 1);

            Assert.Equal("Nothing done", status);
            Assert.Contains("There does not appear to be enough disk space to do a backup.  Do you wish to try, anyway?", drv.Messages);
        }

        /// <summary>Restores the file picked in the open dialog the restore tab offers.</summary>
        private string RestoreFile(string zip, FormDriver drv = null, string db = null)
        {
            drv = drv ?? new FormDriver();
            drv.FileToGive = zip;
            // Picking the file during restore makes the form open the file dialog, which is given
            // zip.
            return drv.Then(f => FormDriver.Click(f, "rdoSelectFileDuringRestoreDB")).Then(f => FormDriver.Click(f, "btnRestoreDatabase")).Run(db ?? mDb, mDocs, 1);
        }

        [Fact]
        public void RestoreOfTheSameDatabaseKeepsTheReplacedOne()
        {
            BackUp(mDb, Dir("r"));
            Sql(mDb, "UPDATE ParishInfo SET ChurchName = 'Changed'");

            // No radio is set and FileToGive is null, so any file dialog would be cancelled; the
            // restore comes from the backup just made.
            string status = new FormDriver().Then(f => FormDriver.Click(f, "btnRestoreDatabase")).Run(mDb, mDocs, 1);

            Assert.Equal("RESTORE DATABASE\t1\tChurch.MDB", status);
            Assert.Equal("First Church", Sql(mDb, "SELECT ChurchName FROM ParishInfo"));
            // The replaced database is kept beside it as PriorDatabase.MDB, still holding the
            // changed name.
            Assert.Equal("Changed", Sql(Path.Combine(mDir, "church", "PriorDatabase.MDB"), "SELECT ChurchName FROM ParishInfo"));
        }

        [Fact]
        public void RestoreUnderAnotherNameRewritesTheIniAndAnotherGuidAsksFirst()
        {
            // An ini naming Church.MDB; a restore under another name must rewrite this key.
            File.WriteAllText(Path.Combine(mDocs, "Staff8.ini"), "[Data]\r\ndatabasename=Church.MDB\r\nUser=x\r\n");
            // Old.MDB shares the main GUID; Other.MDB gets a different one, which makes its
            // restore ask first.
            string sameGuid = BackUp(MakeDb("old", "Old.MDB", GUID), Dir("r1"));
            string otherGuid = BackUp(MakeDb("other", "Other.MDB", "{99999999-2222-3333-4444-555555555555}"), Dir("r2"));

            // No to the different-database question only; every other box gets Yes.
            var refused = new FormDriver { Answer = m => m.StartsWith("This backup is from a different") ? DialogResult.No : DialogResult.Yes };
            Assert.Equal("Nothing done", RestoreFile(otherGuid, refused));
            // Same GUID, so no question, and the status names the restored file Old.MDB.
            Assert.Equal("RESTORE DATABASE\t1\tOld.MDB", RestoreFile(sameGuid));

            Assert.True(File.Exists(Path.Combine(mDir, "church", "Old.MDB")));
            // Exactly one file matching Church2*.MDB is left in the church folder beside Old.MDB.
            Assert.Single(Directory.GetFiles(Path.Combine(mDir, "church"), "Church2*.MDB"));
            // The key is rewritten as DatabaseName with the new file name and the User line kept;
            // carriage returns are stripped so only the text is compared.
            Assert.Equal("[Data]\nDatabaseName=Old.MDB\nUser=x\n", File.ReadAllText(Path.Combine(mDocs, "Staff8.ini")).Replace("\r", ""));

            var asked = new FormDriver();
            // Restored over Old.MDB this time with every answer Yes, so the different-database
            // question is asked and accepted.
            Assert.Equal("RESTORE DATABASE\t1\tOther.MDB", RestoreFile(otherGuid, asked, Path.Combine(mDir, "church", "Old.MDB")));
            Assert.Contains(asked.Messages, m => m.StartsWith("This backup is from a different church database."));
            Assert.Contains("DatabaseName=Other.MDB", File.ReadAllText(Path.Combine(mDocs, "Staff8.ini")));
            Assert.True(File.Exists(Path.Combine(mDir, "church", "PriorDatabase.MDB")));
        }

        [Fact]
        public void TheBackupPickedInTheListIsRestoredAndItsLastEntryAsksForTheFile()
        {
            // The two backups differ only by church name, OLDER then NEWER; saved keeps the NEWER
            // state.
            Sql(mDb, "UPDATE ParishInfo SET ChurchName = 'OLDER'");
            string older = BackUp(mDb, Dir("older"));
            Sql(mDb, "UPDATE ParishInfo SET ChurchName = 'NEWER'");
            BackUp(mDb, Dir("newer"));
            string saved = Path.Combine(mDir, "saved.MDB");
            File.Copy(mDb, saved);
            Func<FormDriver, Func<ListBox, object>, string> restore = (drv, item) =>
            {
                // Each restore starts from the NEWER database, so reading OLDER afterwards shows
                // the picked backup was restored.
                File.Copy(saved, mDb, true);
                // The item is selected and the list's Click raised, as a user's click would do
                // both.
                drv.Then(f => { ListBox l = FormDriver.Ctl<ListBox>(f, "lbxPreviousDBBackups"); l.SelectedItem = item(l); FormDriver.Click(f, "lbxPreviousDBBackups"); })
                    .Then(f => FormDriver.Click(f, "btnRestoreDatabase")).Run(mDb, mDocs, 1);
                return Sql(mDb, "SELECT ChurchName FROM ParishInfo");
            };

            // The entry is the older backup's path, restored with FileToGive null, so no file
            // dialog is needed.
            Assert.Equal("OLDER", restore(new FormDriver(), l => older));
            // The last entry makes the form ask for the file; the open dialog is given the older
            // backup.
            Assert.Equal("OLDER", restore(new FormDriver { FileToGive = older }, l => l.Items[l.Items.Count - 1]));
        }

        [Fact]
        public void BackupWhoseHashDoesNotMatchIsRefused()
        {
            string zip = BackUp(mDb, Dir("bad"));
            using (ZipFile z = ZipFile.Read(zip))
            {
                // The hash line keeps the right copy name but has hash 0123, which does not match
                // the copy.
                z.UpdateEntry("HashValues.HVTXT", z.Comment.Split('\t')[1].ToUpper() + "\t0123");
                z.Save();
            }
            var drv = new FormDriver();
            Assert.Equal("Nothing done", RestoreFile(zip, drv));
            // The refusal message carries (2118), and no PriorDatabase.MDB appears, so the
            // database was not replaced.
            Assert.Contains(drv.Messages, m => m.Contains("(2118)"));
            Assert.False(File.Exists(Path.Combine(mDir, "church", "PriorDatabase.MDB")));
        }

        [Fact]
        public void ExamineShowsTheCommentAndAMissingFileIsReported()
        {
            string zip = BackUp(mDb, Dir("ex"));
            string shown = null, missing = null;
            // Examining runs under viewing option 3; the file's information is shown in
            // rtxtInfoFromFile.
            new FormDriver { FileToGive = zip }.Then(f => FormDriver.Click(f, "btnExamineFile"))
                .Then(f => shown = FormDriver.Ctl<RichTextBox>(f, "rtxtInfoFromFile").Text)
                .Run(mDb, mDocs, 3);
            // With the last backup gone, the next opening of the form reports it missing.
            File.Delete(zip);
            new FormDriver().Then(f => missing = FormDriver.Ctl<Label>(f, "lblLastDBBackupFileFound").Text).Run(mDb, mDocs, 1);

            // The shown text starts with the zip comment and lists the entry names.
            Assert.StartsWith("First Church\t", shown);
            Assert.Contains("HashValues.HVTXT", shown);
            Assert.Equal("NOT FOUND!!!", missing);
        }

        [Fact]
        public void DriveTabListsDrivesWalksFoldersMakesOneAndRestoresAFoundBackup()
        {
            string folder = Dir("drv");
            // gone exists when mDir is listed and is deleted in a later step, so the form is asked
            // to open a folder that no longer exists.
            string zip = BackUp(mDb, folder), gone = Dir("gone");
            var drv = new FormDriver { FolderToMake = "made" };
            var seen = new List<string>();
            // Selects an lbxPath entry and raises its DoubleClick, as a user opening that folder
            // would.
            Action<Form, object> dbl = (f, item) => { ListBox l = FormDriver.Ctl<ListBox>(f, "lbxPath"); l.SelectedItem = item; FormDriver.Click(f, "lbxPath", "OnDoubleClick"); };
            // Reset lists the drives; the unknown folder is reported once Validated is raised;
            // typing mDir sets lblPathChosen; the deleted folder gives a message naming it; the
            // walk ends in folder/made, made through the frmGetText prompt; with
            // chkLookForBackupFiles on, the listing shows the zip, which is then restored.
            string status = drv.Then(f => FormDriver.Click(f, "btnResetDriveListBox"))
                .Then(f => seen.Add((string)FormDriver.Ctl<ListBox>(f, "lbxPath").Items[0]))
                .Then(f => { FormDriver.Ctl<TextBox>(f, "txtEnterURI4BackingUp").Text = "/no/such/folder"; FormDriver.Click(f, "txtEnterURI4BackingUp", "OnValidated"); })
                .Then(f => FormDriver.Ctl<TextBox>(f, "txtEnterURI4BackingUp").Text = mDir)
                .Then(f => seen.Add(FormDriver.Ctl<Label>(f, "lblPathChosen").Text))
                .Then(f => { Directory.Delete(gone); dbl(f, gone); })
                .Then(f => dbl(f, FormDriver.Ctl<ListBox>(f, "lbxPath").Items[0]))
                .Then(f => dbl(f, folder))
                .Then(f => dbl(f, FormDriver.Ctl<ListBox>(f, "lbxPath").Items[1]))
                .Then(f => seen.Add(FormDriver.Ctl<Label>(f, "lblPathChosen").Text))
                .Then(f => FormDriver.Click(f, "chkLookForBackupFiles"))
                .Then(f => dbl(f, FormDriver.Ctl<ListBox>(f, "lbxPath").Items[0]))
                .Then(f => seen.Add(string.Join(",", FormDriver.Ctl<ListBox>(f, "lbxBackupFileListing").Items.Cast<string>())))
                .Then(f => { FormDriver.Ctl<ListBox>(f, "lbxBackupFileListing").SelectedItem = Path.GetFileName(zip); FormDriver.Click(f, "lbxBackupFileListing"); FormDriver.Click(f, "btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab"); })
                .Run(mDb, mDocs, 1);

            // The first drive entry starts with the root of the temp folder and a tab.
            Assert.StartsWith(Path.GetPathRoot(mDir) + "\t", seen[0]);
            // After the drives entry, seen holds the chosen path once mDir is typed, the chosen
            // path after the walk, and the single backup found.
            Assert.Equal(new[] { mDir, Path.Combine(folder, "made"), Path.GetFileName(zip) }, seen.Skip(1));
            Assert.Contains("/no/such/folder NOT FOUND!", drv.Messages);
            Assert.Contains(drv.Messages, m => m.Contains(gone));
            Assert.True(Directory.Exists(Path.Combine(folder, "made")));
            Assert.Equal("RESTORE DATABASE\t1\tChurch.MDB", status);
        }

        [Fact]
        public void EmergencyRecoveryRestoresTheExaminedOrFoundBackupOverADatabaseThatNoLongerOpens()
        {
            string folder = Dir("em");
            // One plain and one encrypted backup: the encrypted one is restored through Examine,
            // the plain one through the drive listing.
            string zip = BackUp(mDb, folder);
            string encrypted = BackUp(mDb, Dir("emx"), Encrypting());
            // Overwritten with text, the database no longer opens as SQLite.
            File.WriteAllText(mDb, "not a database");
            // Option 3 shows the emergency recovery tab; ticking chkRestoreThisFile lets the
            // examined encrypted backup be restored.
            string examined = new FormDriver { FileToGive = encrypted }.Then(f => FormDriver.Click(f, "btnExamineFile"))
                .Then(f => { FormDriver.Ctl<CheckBox>(f, "chkRestoreThisFile").Checked = true; FormDriver.Click(f, "btnRestoreSelectedFile"); }).Run(mDb, mDocs, 3);

            Assert.Equal("RESTORE DATABASE\t1\tChurch.MDB", examined);
            Assert.Equal("First Church", Sql(mDb, "SELECT ChurchName FROM ParishInfo"));
            // PriorDatabase.MDB keeps the broken file exactly as it was.
            Assert.Equal("not a database", File.ReadAllText(Path.Combine(mDir, "church", "PriorDatabase.MDB")));

            File.WriteAllText(mDb, "broken again");
            // The typed folder em/sub is empty; the backup in em is reached by double-clicking the
            // first lbxPath entry before the listing is read.
            string found = new FormDriver().Then(f => FormDriver.Ctl<RadioButton>(f, "rdoRestoreAllImagesInZipFileEvenIfNotInDB").Checked = true)
                .Then(f => FormDriver.Ctl<TextBox>(f, "txtEnterURI4BackingUp").Text = Dir(Path.Combine("em", "sub")))
                .Then(f => FormDriver.Click(f, "chkLookForBackupFiles"))
                .Then(f => { FormDriver.Ctl<ListBox>(f, "lbxPath").SelectedIndex = 0; FormDriver.Click(f, "lbxPath", "OnDoubleClick"); })
                .Then(f => { FormDriver.Ctl<ListBox>(f, "lbxBackupFileListing").SelectedItem = Path.GetFileName(zip); FormDriver.Click(f, "lbxBackupFileListing"); FormDriver.Click(f, "btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab"); })
                .Run(mDb, mDocs, 3);

            Assert.Equal("RESTORE DATABASE\t1\tChurch.MDB", found);
            Assert.Equal("First Church", Sql(mDb, "SELECT ChurchName FROM ParishInfo"));
        }

        [Fact]
        public void DatabaseThatDoesNotOpenReports2101()
        {
            // No steps are queued: the database cannot open, so the status and exactly one message
            // carry (2101), and the status ends with an empty third field.
            var drv = new FormDriver();
            string status = drv.Run(Path.Combine(mDir, "none", "Nothing.MDB"), mDocs, 1);
            Assert.Matches(@"^ERROR\tError: .*\(2101\)\t$", status);
            Assert.Single(drv.Messages, m => m.EndsWith("(2101)"));
        }

        /// <summary>
        /// Cases are path, second part, mode and expected: mode 1 with no second part gives the
        /// folder, mode 2 the file name, a second part is joined on, the two marker strings split
        /// off the extension ("/a/b/c.MDB" to "/a/b/c") or give the root ("/"), and an empty path
        /// gives "".
        /// </summary>
        [Theory]
        [InlineData("/a/b/c.MDB", null, 1, "/a/b")]
        [InlineData("/a/b/c.MDB", null, 2, "c.MDB")]
        [InlineData("/a/b", "c.MDB", 1, "/a/b/c.MDB")]
        [InlineData("/a/b/c.MDB", "<split the extension off>", 1, "/a/b/c")]
        [InlineData("c.MDB", "<split the extension off>", 1, "c")]
        [InlineData("/a/b/c.MDB", "<drive or share>", 1, "/")]
        [InlineData("", null, 1, "")]
        public void PathsCombineAndSplit(string path, string second, int mode, string expected)
        {
            // The form is built with option 3 but never shown; the private method is called by
            // reflection with false as its fourth argument.
            using (var f = new frmBackUpForm("u", "", "", 0, 3))
                Assert.Equal(expected, typeof(frmBackUpForm).GetMethod("CombineOrSplitApartPaths", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { path, second, mode, false }));
        }
    }
}
