// Stand-in for the Jet OLE DB provider (System.Data.OleDb, which Mono lacks): it hands the work on
// to SQLite through Mono.Data.Sqlite. Columns declared YESNO/BIT/BOOLEAN read as System.Boolean,
// and a column is looked up by name without regard to case, as with Jet.
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteDataReader rdr;
        private bool bolOnRow;

        internal OleDbDataReader(SqliteDataReader rdr)
        {
            this.rdr = rdr;
        }

        public bool HasRows { get { return rdr.HasRows; } }
        public int FieldCount { get { return rdr.FieldCount; } }
        public bool IsClosed { get { return rdr.IsClosed; } }
        public object this[int i] { get { return GetValue(i); } }
        public object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public bool Read()
        {
            return bolOnRow = rdr.Read();
        }

        public string GetName(int i)
        {
            return rdr.GetName(i);
        }

        public Type GetFieldType(int i)
        {
            return rdr.GetFieldType(i);
        }

        public int GetOrdinal(string name)
        {
            int i = rdr.GetOrdinal(name);
            if (i < 0)
                throw new IndexOutOfRangeException(name);
            return i;
        }

        public bool IsDBNull(int i)
        {
            return rdr.IsDBNull(i);
        }

        public string GetString(int i)
        {
            return rdr.GetString(i);
        }

        public object GetValue(int i)
        {
            // As with Jet, there is nothing to read before the first row or after the last.
            if (!bolOnRow)
                throw new InvalidOperationException("No data exists for the row/column.");
            try
            {
                return rdr.GetValue(i);
            }
            catch (FormatException)
            {
                // Jet takes a date written as text in the local format; SQLite's reader only ISO dates.
                return DateTime.Parse(rdr.GetString(i));
            }
        }

        public void Close()
        {
            rdr.Close();
        }

        public void Dispose()
        {
            rdr.Dispose();
        }
    }
}
