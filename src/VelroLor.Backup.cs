using System;
using System.Data;
using System.Data.OleDb;

namespace BririMex
{
    public partial class VelroLor
    {
        /// <summary>
        /// Opens the backup form (bytWorkWithDatabaseAndNotPhotos: 1 the database, 2 the photos,
        /// 3 emergency recovery) and gives its status. A database that does not open closes the
        /// form before it is shown; its status tells why.
        /// </summary>
        public string BackUpRoutineForSS(string strUser, string strDBPath, string strCommonDocumentsFolder, int intDebugLevel, byte bytWorkWithDatabaseAndNotPhotos, bool bolHideFinance = false, bool bolEncryptFile = false, bool bolIsAdmin = false)
        {
            using (frmBackUpForm frmBackUp = new frmBackUpForm(strUser, strDBPath, strCommonDocumentsFolder, intDebugLevel, bytWorkWithDatabaseAndNotPhotos, bolHideFinance, bolEncryptFile, bolIsAdmin))
            {
                if (!frmBackUp.IsDisposed)
                {
                    frmBackUp.ShowDialog();
                }
                return frmBackUp.strBackupStatus;
            }
        }

        /// <summary>
        /// Whether the database holds the table. A closed connection is opened and left open for
        /// the work that follows.
        /// </summary>
        public bool DoesTheTableExist(OleDbConnection cnn, string strTableName)
        {
            if (cnn.State != ConnectionState.Open)
            {
                cnn.Open();
            }
            try
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM [" + strTableName + "] WHERE 1 = 0", cnn))
                using (OleDbDataReader rdr = cmd.ExecuteReader())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
