using System;
using System.Windows.Forms;

namespace BririMex
{
    /// <summary>
    /// The message boxes of the backup form: problems, information and the report of an
    /// exception caught in a routine.
    /// </summary>
    internal static class SS_UI
    {
        public const string Msg_Problem = "Problem";
        public const string Msg_RequiredInfoMissing = "Required information missing";

        public static DialogResult DisplayMsg(string strMessage, string strCaption)
        {
            return MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult DisplayInfoMsg(string strMessage, string strCaption)
        {
            return MessageBox.Show(strMessage, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows the exception with the error number, the form and routine it came from and the
        /// line, when one is given (0 leaves the line out).
        /// </summary>
        public static DialogResult ProcessError(Exception ex, int intErrorNumber, string strFormName, string strRoutineName, int intLine = 0)
        {
            string strMessage = ex.Message + " (" + intErrorNumber.ToString() + ")" + Environment.NewLine
                + strFormName + "." + strRoutineName + (intLine != 0 ? " line " + intLine.ToString() : "");
            return MessageBox.Show(strMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
