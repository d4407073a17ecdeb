// Stand-in for the Jet OLE DB provider (System.Data.OleDb, which Mono lacks): it hands the work on
// to SQLite through Mono.Data.Sqlite, so the .MDB named in the connection string holds a SQLite file.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        internal SqliteConnection Sqlite;

        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>Jet's string: "Provider=...;Data Source=PATH;..."; only Data Source is used.</summary>
        public string ConnectionString { get; set; }

        public ConnectionState State
        {
            get { return Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        public void Open()
        {
            if (Sqlite != null)
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            string strPath = null;
            foreach (string strPart in (ConnectionString ?? "").Split(';'))
            {
                string[] sKeyValue = strPart.Split(new[] { '=' }, 2);
                if (sKeyValue.Length == 2 && sKeyValue[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                    strPath = sKeyValue[1].Trim().Trim('"').Replace('\\', '/');
            }
            // Jet never creates the database it is asked to open.
            if (strPath == null || !File.Exists(strPath))
                throw new OleDbException("Could not find file '" + strPath + "'.");
            SqliteConnection cnn = new SqliteConnection("Data Source=" + strPath + ";FailIfMissing=True");
            cnn.Open();
            Sqlite = cnn;
        }

        public void Close()
        {
            if (Sqlite != null)
                Sqlite.Dispose();
            Sqlite = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message) : base(message)
        {
        }
    }
}
