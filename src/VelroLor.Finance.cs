using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Linq;

namespace BririMex
{
    public partial class VelroLor
    {
        /// <summary>
        /// The tables that make up Finance: the ones checked out and brought back by the
        /// finance-only restore.
        /// </summary>
        private static readonly string[] FINANCE_TABLES = new string[] { "Account", "Journal", "JournalDetail" };

        /// <summary>
        /// Replaces every finance table of the current database, whole, with the rows of the same
        /// table in the restored copy; every other table is left as it was. The copy's finance
        /// tables are all read before anything is changed, so a copy that lacks one leaves the
        /// current database untouched and gives false with the reason in strMessage. bolModifiedOk
        /// is taken for the callers; the merge does not read it.
        /// </summary>
        public bool MergeFinanceTablesFromTwoDatabases(string strCurrentDatabase, string strRestoredDatabase, bool bolModifiedOk, ref string strMessage)
        {
            string strTable = "";
            Dictionary<string, List<object[]>> dctRows = new Dictionary<string, List<object[]>>();
            Dictionary<string, string[]> dctColumns = new Dictionary<string, string[]>();
            try
            {
                using (OleDbConnection cnnRestored = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strRestoredDatabase + ";User Id=admin;password=;"))
                {
                    cnnRestored.Open();
                    foreach (string strFinanceTable in FINANCE_TABLES)
                    {
                        strTable = strFinanceTable;
                        using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM [" + strTable + "]", cnnRestored))
                        using (OleDbDataReader rdr = cmd.ExecuteReader())
                        {
                            dctColumns[strTable] = Enumerable.Range(0, rdr.FieldCount).Select(i => rdr.GetName(i)).ToArray();
                            dctRows[strTable] = new List<object[]>();
                            while (rdr.Read())
                            {
                                dctRows[strTable].Add(Enumerable.Range(0, rdr.FieldCount).Select(i => rdr[i]).ToArray());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strMessage = "The restored database has no usable " + strTable + " table: " + ex.Message;
                return false;
            }

            try
            {
                using (OleDbConnection cnnCurrent = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strCurrentDatabase + ";User Id=admin;password=;"))
                {
                    cnnCurrent.Open();
                    foreach (string strFinanceTable in FINANCE_TABLES)
                    {
                        strTable = strFinanceTable;
                        using (OleDbCommand cmd = new OleDbCommand("DELETE FROM [" + strTable + "]", cnnCurrent))
                        {
                            cmd.ExecuteNonQuery();
                        }
                        string strInsert = "INSERT INTO [" + strTable + "] ([" + string.Join("], [", dctColumns[strTable]) + "]) VALUES ("
                            + string.Join(", ", dctColumns[strTable].Select(c => "?")) + ")";
                        foreach (object[] objRow in dctRows[strTable])
                        {
                            using (OleDbCommand cmd = new OleDbCommand(strInsert, cnnCurrent))
                            {
                                for (int i = 0; i < objRow.Length; i++)
                                {
                                    cmd.Parameters.AddWithValue("@p" + i.ToString(), objRow[i]);
                                }
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                strMessage = "Unable to replace the " + strTable + " table of the current database: " + ex.Message;
                return false;
            }
            return true;
        }
    }
}
