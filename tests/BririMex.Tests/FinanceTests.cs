using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// Finance check-out, check-in and the finance-only restore.
    /// </summary>
    public class FinanceTests : IDisposable
    {
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "fin" + Guid.NewGuid().ToString("N"));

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

        private string Db(string name, string sql)
        {
            string path = Path.Combine(mDir, name);
            SqliteConnection.CreateFile(path);
            Run(path, sql);
            return path;
        }

        private static string Run(string path, string sql)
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

            Assert.True(new VelroLor().MergeFinanceTablesFromTwoDatabases(current, copy, false, ref message));

            Assert.Equal("1:New:10.25|3:Added:-", Run(current, "SELECT group_concat(AccountID || ':' || Name || ':' || IFNULL(Balance, '-'), '|') FROM (SELECT * FROM Account ORDER BY AccountID)"));
            Assert.Equal("0/0", Run(current, "SELECT (SELECT COUNT(*) FROM Journal) || '/' || (SELECT COUNT(*) FROM JournalDetail)"));
            Assert.Equal("1:Kept", Run(current, "SELECT group_concat(PersonID || ':' || FirstName) FROM Person"));
            Assert.Equal("", message);
        }

        [Fact]
        public void CopyLackingAFinanceTableIsReportedAndChangesNothing()
        {
            string current = Db("church.mdb", FINANCE + "INSERT INTO Account VALUES (1, 'Old', 5);");
            string copy = Db("SSBackup.MDB", FINANCE.Replace("CREATE TABLE JournalDetail", "CREATE TABLE Other") + "INSERT INTO Account VALUES (1, 'New', 1);");
            string message = "";

            Assert.False(new VelroLor().MergeFinanceTablesFromTwoDatabases(current, copy, false, ref message));

            Assert.Contains("JournalDetail", message);
            Assert.Equal("Old", Run(current, "SELECT Name FROM Account"));
        }
    }
}
