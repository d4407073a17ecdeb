using System;
using System.Data.OleDb;

namespace BririMex
{
    public partial class frmBackUpForm
    {
        // chkCheckOutFinance_CheckedChanged replaces the three placeholders: the flag ("F"), the
        // user id and the time. Checking in sets Finance back to ' '.
        private const string FINANCE_UPDATE_CHECK_OUT_SQL_COMMAND = "UPDATE ParishInfo SET Finance = '@PH4FINANCEFLDFLG', FinanceCheckedOutBy = '@PH4USERID', FinanceCheckedOutDTG = '@PH4DTG'";

        /// <summary>
        /// Reads the check-out flag in ParishInfo and shows it: the box checked, the notice
        /// visible and the finance-only restore enabled when Finance is checked out. Runs while
        /// bolStartingFlag is set, so checking the box asks nothing.
        /// </summary>
        private bool IsFinanceCheckedOut()
        {
            bool bolCheckedOut = false;
            bool bolRecordOpenedCorrectly = false;
            cnn.Open();
            using (OleDbDataReader dr = GetData("SELECT Finance FROM ParishInfo", cnn, ref bolRecordOpenedCorrectly))
            {
                if (bolRecordOpenedCorrectly && dr.Read())
                {
                    bolCheckedOut = dr[0].ToString().Trim() == "F";
                }
            }
            cnn.Close();
            chkCheckOutFinance.Checked = bolCheckedOut;
            bolWasRestoreFinanceOnlyEnabled = bolCheckedOut;
            lblFinanceCheckedOutLabelFYI.Visible = bolCheckedOut;
            btnRestoreFinanceOnly.Enabled = bolCheckedOut;
            return bolCheckedOut;
        }
    }
}
