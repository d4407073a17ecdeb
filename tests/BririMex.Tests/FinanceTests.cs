/*
 * Tests the finance check-out flag, the finance table merge, and the restore paths of the backup
 * form. Small SQLite files built from FINANCE feed MergeFinanceTablesFromTwoDatabases directly.
 * Full church databases built from schema/church.sql are driven through the form with FormDriver.
 * Each test instance works in its own temp folder, created in the constructor and deleted with all
 * its contents in Dispose. ChurchDb, BackUp and Run are internal static so FtpTests can reuse
 * them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// Finance check-out, check-in and the finance-only restore.
    /// </summary>
    public class FinanceTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the random name gives every test a folder
        /// of its own.
        /// </summary>
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "fin" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Three finance tables plus Person, a non-finance table the merge must leave untouched.
        /// </summary>
        private const string FINANCE = "CREATE TABLE Account (AccountID INTEGER PRIMARY KEY, Name TEXT, Balance REAL);"
            + "CREATE TABLE Journal (JournalID INTEGER PRIMARY KEY, Memo TEXT);"
            + "CREATE TABLE JournalDetail (DetailID INTEGER PRIMARY KEY, JournalID INTEGER, Amount REAL);"
            + "CREATE TABLE Person (PersonID INTEGER PRIMARY KEY, FirstName TEXT);";

        public FinanceTests()
        {
            Directory.CreateDirectory(mDir);
        }

        public void Dispose()
        {
            Directory.Delete(mDir, true);
        }

        /// <summary>A church database from schema/church.sql in its own folder under dir.</summary>
        internal static string ChurchDb(string dir, string folder)
        {
            // Walks up from the test binary folder until a folder holds schema/church.sql. If none
            // does, the root becomes null and Path.Combine throws.
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "schema", "church.sql"))) root = Path.GetDirectoryName(root);
            // Each database gets its own subfolder, so one test can hold two databases that are
            // both named Church.MDB.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, folder)).FullName, "Church.MDB");
            SqliteConnection.CreateFile(path);
            Run(path, File.ReadAllText(Path.Combine(root, "schema", "church.sql")));
            return path;
        }

        /// <summary>A database backup through the save dialog into dir; returns the backup's path.</summary>
        internal static string BackUp(string db, string dir)
        {
            // FileToGive is the path the driver hands to the save dialog. The caller reads the
            // real backup path back from the status, not from this name.
            var drv = new FormDriver { FileToGive = Path.Combine(Directory.CreateDirectory(Path.Combine(dir, "out")).FullName, "x") };
            // Picks the location during backup so the dialog, and with it FileToGive, is used, and
            // then clicks backup.
            string status = drv.Then(f => FormDriver.Ctl<RadioButton>(f, "rdoChooseDBLocationDuringBackup").Checked = true)
                .Then(f => FormDriver.Click(f, "btnBackupDatabase")).Run(db, dir, 1);
            // The status is tab-separated: operation, 1 or 0 for success, then a path or message.
            // Field 2 is the backup file's path here.
            return status.Split('\t')[2];
        }

        /// <summary>
        /// Gives checkbox checked, FYI label visible and finance-only button enabled. These match
        /// Yes or No only when all three agree. The restore tab is selected first because Visible
        /// reads false while the label's page is not shown.
        /// </summary>
        private static object[] Shown(Form f)
        {
            RestoreTab(f);
            return new object[] { FormDriver.Ctl<CheckBox>(f, "chkCheckOutFinance").Checked,
                FormDriver.Ctl<Label>(f, "lblFinanceCheckedOutLabelFYI").Visible, FormDriver.Ctl<Button>(f, "btnRestoreFinanceOnly").Enabled };
        }

        private static void RestoreTab(Form f)
        {
            TabControl tabs = FormDriver.Ctl<TabControl>(f, "tabControl1");
            tabs.SelectedTab = tabs.TabPages["tabForRestoringDB"];
        }

        private static object[] Yes = { true, true, true }, No = { false, false, false };

        private string Db(string name, string sql)
        {
            string path = Path.Combine(mDir, name);
            SqliteConnection.CreateFile(path);
            Run(path, sql);
            return path;
        }

        /// <summary>
        /// Opens a new connection for each call and returns the first column of the first row as
        /// text. A statement with no result, or a NULL value, gives an empty string.
        /// </summary>
        internal static string Run(string path, string sql)
        {
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + path))
            {
                cnn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, cnn))
                    return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void MergeReplacesFinanceTablesWholeAndLeavesTheRest()
        {
            string current = Db("church.mdb", FINANCE + "INSERT INTO Account VALUES (1, 'Old', 5), (2, 'Gone', 7);"
                + "INSERT INTO Journal VALUES (1, 'old memo'); INSERT INTO JournalDetail VALUES (1, 1, 5);"
                + "INSERT INTO Person VALUES (1, 'Kept');");
            string copy = Db("SSBackup.MDB", FINANCE + "INSERT INTO Account VALUES (1, 'New', 10.25), (3, 'Added', NULL);"
                + "INSERT INTO Person VALUES (9, 'CopyOnly');");
            string message = "";

            // Accounts 1 and 2 and one journal row sit in the current database. The copy has
            // accounts 1 and 3 and no journal rows.
            Assert.True(new VelroLor().MergeFinanceTablesFromTwoDatabases(current, copy, false, ref message));

            // Account 2 is gone, 1 is replaced and 3 is added with its NULL balance shown as '-'.
            // The journal tables end up empty like the copy's, and Person keeps its own row, not
            // the copy's. So finance tables are replaced whole, not merged row by row.
            Assert.Equal("1:New:10.25|3:Added:-", Run(current, "SELECT group_concat(AccountID || ':' || Name || ':' || IFNULL(Balance, '-'), '|') FROM (SELECT * FROM Account ORDER BY AccountID)"));
            Assert.Equal("0/0", Run(current, "SELECT (SELECT COUNT(*) FROM Journal) || '/' || (SELECT COUNT(*) FROM JournalDetail)"));
            Assert.Equal("1:Kept", Run(current, "SELECT group_concat(PersonID || ':' || FirstName) FROM Person"));
            Assert.Equal("", message);
        }

        [Fact]
        public void CopyLackingAFinanceTableIsReportedAndChangesNothing()
        {
            string current = Db("church.mdb", FINANCE + "INSERT INTO Account VALUES (1, 'Old', 5);");
            // The copy lacks JournalDetail. The merge must fail, name that table, and leave
            // Account as "Old" even though Account comes earlier in the schema.
            string copy = Db("SSBackup.MDB", FINANCE.Replace("CREATE TABLE JournalDetail", "CREATE TABLE Other") + "INSERT INTO Account VALUES (1, 'New', 1);");
            string message = "";

            Assert.False(new VelroLor().MergeFinanceTablesFromTwoDatabases(current, copy, false, ref message));

            Assert.Contains("JournalDetail", message);
            Assert.Equal("Old", Run(current, "SELECT Name FROM Account"));
        }
    
        [Fact]
        public void CheckOutWritesFlagUserAndTimeNoLeavesItAndCheckInClearsIt()
        {
            string db = ChurchDb(mDir, "church");
            int asked = 0;
            var states = new System.Collections.Generic.List<object>();
            // The && stops asked++ from running unless the message is a check-in question. Trace:
            // the check-OUT prompt gets Yes, the first check-in gets No (asked becomes 1), and the
            // second check-in gets Yes.
            var drv = new FormDriver { Answer = m => m.Contains("check in") && asked++ == 0 ? DialogResult.No : DialogResult.Yes };
            // Six snapshots: checked out with flag F, user tester and a non-empty time, then a
            // refused check-in, then an accepted one.
            drv.Then(f => FormDriver.Ctl<CheckBox>(f, "chkCheckOutFinance").Checked = true)
                .Then(f => { states.Add(Shown(f)); states.Add(Run(db, "SELECT Finance || '|' || FinanceCheckedOutBy || '|' || (LENGTH(FinanceCheckedOutDTG) > 0) FROM ParishInfo")); })
                .Then(f => FormDriver.Ctl<CheckBox>(f, "chkCheckOutFinance").Checked = false)
                .Then(f => { states.Add(Shown(f)); states.Add(Run(db, "SELECT Finance FROM ParishInfo")); })
                .Then(f => FormDriver.Ctl<CheckBox>(f, "chkCheckOutFinance").Checked = false)
                .Then(f => { states.Add(Shown(f)); states.Add(Run(db, "SELECT Finance FROM ParishInfo")); })
                .Run(db, mDir, 1);

            // After the accepted check-in every control reads false and Finance holds a single
            // space.
            Assert.Equal(new object[] { Yes, "F|tester|1", Yes, "F", No, " " }, states);
            Assert.Equal(new[] { "Do you wish to check OUT Finance?", "Do you wish to check in Finance?", "Do you wish to check in Finance?" }, drv.Messages);

            // A driver that answers No to every question: checking the box is refused, so the
            // seventh snapshot, states[6], reads No and the flag stays a space.
            var refused = new FormDriver { Answer = m => DialogResult.No };
            refused.Then(f => FormDriver.Ctl<CheckBox>(f, "chkCheckOutFinance").Checked = true).Then(f => states.Add(Shown(f))).Run(db, mDir, 1);
            Assert.Equal(No, states[6]);
            Assert.Equal(" ", Run(db, "SELECT Finance FROM ParishInfo"));
        }

        [Fact]
        public void FormOpenedOnACheckedOutDatabaseShowsIt()
        {
            string db = ChurchDb(mDir, "church");
            // The flag is set before the form opens. The form must show the checked-out state
            // without asking anything.
            Run(db, "UPDATE ParishInfo SET Finance = 'F'");
            object[] shown = null;
            var drv = new FormDriver().Then(f => shown = Shown(f));
            drv.Run(db, mDir, 1);
            Assert.Equal(Yes, shown);
            Assert.Empty(drv.Messages);
        }

        /// <summary>
        /// Backs up first, then renames the accounts, empties JournalDetail, renames person 1 and
        /// checks finance out. This lets a finance-only restore show what it brings back and what
        /// it keeps.
        /// </summary>
        private string ChangeCheckedOutDatabase(string db)
        {
            string zip = BackUp(db, mDir);
            Run(db, "UPDATE Account SET Name = 'Changed'; DELETE FROM JournalDetail; UPDATE Person SET FirstName = 'Kept' WHERE PersonID = 1; UPDATE ParishInfo SET Finance = 'F'");
            return zip;
        }

        private void AssertFinanceRestoredAndCheckedIn(string db, string status)
        {
            // After the restore, account 1 reads "Checking" again, two detail rows return, person
            // 1 stays "Kept" and the flag is cleared to a space.
            Assert.Equal("RESTORE FINANCE ONLY\t1\tChurch.MDB", status);
            Assert.Equal("Checking|2|Kept| ", Run(db, "SELECT (SELECT Name FROM Account WHERE AccountID = 1) || '|' || (SELECT COUNT(*) FROM JournalDetail) || '|' || (SELECT FirstName FROM Person WHERE PersonID = 1) || '|' || Finance FROM ParishInfo"));
        }

        [Fact]
        public void FinanceOnlyRestoreBringsBackFinanceAndKeepsTheRest()
        {
            string db = ChurchDb(mDir, "church");
            var drv = new FormDriver { FileToGive = ChangeCheckedOutDatabase(db) };
            string status = drv.Then(f => FormDriver.Click(f, "btnRestoreFinanceOnly")).Run(db, mDir, 1);
            AssertFinanceRestoredAndCheckedIn(db, status);
            // The restore clears the flag itself, without the check-in question.
            Assert.DoesNotContain("Do you wish to check in Finance?", drv.Messages);
        }

        [Fact]
        public void FullRestoreWhileCheckedOutAsksWhetherFinanceOnlyWasMeant()
        {
            string db = ChurchDb(mDir, "church");
            string zip = ChangeCheckedOutDatabase(db);
            var drv = new FormDriver { FileToGive = zip };
            // Chooses the file during restore and then asks for a full restore. While finance is
            // checked out, the form asks whether finance-only was meant. With the driver's default
            // answer, the form then ends exactly like the direct finance-only button.
            string status = drv.Then(f => { RestoreTab(f); FormDriver.Click(f, "rdoSelectFileDuringRestoreDB"); })
                .Then(f => FormDriver.Click(f, "btnRestoreDatabase")).Run(db, mDir, 1);
            Assert.Contains("Finance has been checked out.  Did you mean to restore only Finance?", drv.Messages);
            AssertFinanceRestoredAndCheckedIn(db, status);
        }

        [Fact]
        public void BackupWithoutTheFinanceTablesGives2111()
        {
            string old = ChurchDb(mDir, "old");
            Run(old, "DROP TABLE JournalDetail");
            string db = ChurchDb(mDir, "church");
            Run(db, "UPDATE ParishInfo SET Finance = 'F'");
            var drv = new FormDriver { FileToGive = BackUp(old, mDir) };
            // The backup lacks JournalDetail. The restore fails with status 0, a message naming
            // the table and ending in (2111), and the current database keeps its two detail rows
            // and its F flag.
            string status = drv.Then(f => FormDriver.Click(f, "btnRestoreFinanceOnly")).Run(db, mDir, 1);

            Assert.Equal("RESTORE FINANCE ONLY\t0\tChurch.MDB", status);
            Assert.Contains(drv.Messages, m => m.Contains("JournalDetail") && m.EndsWith("(2111)"));
            Assert.Equal("2|F", Run(db, "SELECT (SELECT COUNT(*) FROM JournalDetail) || '|' || Finance FROM ParishInfo"));
        }
    }
}
