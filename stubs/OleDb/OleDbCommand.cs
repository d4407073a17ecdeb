// Stand-in for the Jet OLE DB provider (System.Data.OleDb, which Mono lacks): it hands the work on
// to SQLite through Mono.Data.Sqlite, turning the Jet SQL it is given into SQLite's.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(ToSqlite().ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = ToSqlite())
                return cmd.ExecuteScalar();
        }

        public void Dispose()
        {
        }

        private SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = new SqliteCommand(JetToSqlite(CommandText), Connection == null ? null : Connection.Sqlite);
            // Jet binds parameters by position; unnamed SQLite parameters bind to the ?s in turn.
            foreach (OleDbParameter p in Parameters)
                cmd.Parameters.Add(new SqliteParameter { Value = p.Value });
            return cmd;
        }

        /// <summary>
        /// Jet SQL to SQLite, outside quoted literals: LEN is LENGTH, "a mod n" is "a % n", and a
        /// Yes/No true is -1 in Jet but 1 in SQLite, so "= -1" becomes "&lt;&gt; 0". Jet compares
        /// text without case, so text columns of a new table get COLLATE NOCASE. IIF, TRIM, [Name],
        /// true/false, ? and a bare Yes/No column as a condition SQLite takes as they are.
        /// </summary>
        internal static string JetToSqlite(string sql)
        {
            bool bolCreateTable = Regex.IsMatch(sql, @"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase);
            string[] sParts = Regex.Split(sql, "('(?:[^']|'')*')");
            for (int i = 0; i < sParts.Length; i += 2)
            {
                sParts[i] = Regex.Replace(sParts[i], @"\bLEN\s*\(", "LENGTH(", RegexOptions.IgnoreCase);
                sParts[i] = Regex.Replace(sParts[i], @"\bmod\b", "%", RegexOptions.IgnoreCase);
                sParts[i] = Regex.Replace(sParts[i], @"(?<![<>!])=\s*-1\b", "<> 0");
                if (bolCreateTable)
                    sParts[i] = Regex.Replace(sParts[i], @"\b(TEXT|VARCHAR|CHAR|MEMO)\b(\s*\(\s*\d+\s*\))?", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
            }
            return string.Concat(sParts);
        }
    }
}
