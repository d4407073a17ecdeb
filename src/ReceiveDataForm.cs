/*
 * Fetches the attendance and offering batch lists for one church GUID, then each batch's detail.
 * Each detail is stored in the WebBatchReceived table of an Access work database and the batch is
 * marked as synced on the service. The Shown handler runs Main synchronously with the
 * synchronization context cleared. It keeps the status text in strStatus and either closes or
 * leaves the debugging view open. Each stage reports through DisplayInfoMessageToForm, which can
 * pause according to the debugging flag.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BririMex
{
    /// <summary>
    /// Downloads the attendance and offering batches of a church database from the web service,
    /// keeps each batch's detail in the work database and marks the batch as synced on the service.
    /// </summary>
    public partial class ReceiveDataForm : Form
    {
        //Constants error codes, as in TransmitDataForm
        private const byte NO_DEBUGGING = 0;
        /// <summary>
        /// Debugging flag 1 shows a message box after each progress message, and flag 2 sleeps
        /// mintWaitTime seconds.
        /// </summary>
        private const byte MESSAGE_BOX_DISPLAYED = 1;
        private const byte SLEEP_TIME_USED = 2;
        /// <summary>
        /// Passed to every list and detail call as the format of the XML asked for.
        /// </summary>
        private const byte XML_FORMAT_VERSION = 1;
        /// <summary>
        /// One row per received batch: its kind, the service's batch ID, the raw detail XML and the
        /// local receive time.
        /// </summary>
        private const string CREATE_WORK_TABLE_SQL = "CREATE TABLE WebBatchReceived (BatchKind TEXT(20), WebBatchID LONG, DetailXML MEMO, ReceivedOn DATETIME)";
        /// <summary>
        /// OleDb binds '?' parameters by position, so Main must add them in this column order.
        /// </summary>
        private const string INSERT_BATCH_SQL = "INSERT INTO WebBatchReceived (BatchKind, WebBatchID, DetailXML, ReceivedOn) VALUES (?, ?, ?, ?)";

        private string mstrGuidPassedIn;
        private string mstrProcessToRun;
        /// <summary>
        /// Passed to the list calls as how many batches to ask for.
        /// </summary>
        private int mintBatchesToRetrieve;
        private byte mbytDebuggingFlag;
        private string mstrWorkDBLocation;
        private int mintWaitTime = 5;
        public string strStatus = "";

        public ReceiveDataForm(string sGuid, string sProcessToRun, int iBatchesToRetrieve, byte bDebuggingFlag, string sWorkDBLocation)
        {
            InitializeComponent();
            mstrGuidPassedIn = sGuid;
            mstrProcessToRun = sProcessToRun;
            mintBatchesToRetrieve = iBatchesToRetrieve;
            mbytDebuggingFlag = bDebuggingFlag;
            mstrWorkDBLocation = sWorkDBLocation;
            //Small while processing; enlarged while debugging
            this.Height = 120;
        }

        /// <summary>
        /// The web batch IDs of a batch list: the ID attribute of each batch element.
        /// </summary>
        public static List<int> GetBatchIDs(string strXML)
        {
            List<int> lstIDs = new List<int>();
            XmlDocument xmlDoc = new XmlDocument();
            // Throws on malformed XML. Only direct children of the root count: <L><B ID="12"/><B
            // ID="15"/></L> gives 12 and 15. A non-integer ID throws FormatException.
            xmlDoc.LoadXml(strXML);
            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                if (node is XmlElement && ((XmlElement)node).HasAttribute("ID"))
                    lstIDs.Add(int.Parse(((XmlElement)node).GetAttribute("ID")));
            return lstIDs;
        }

        public string Main()
        {
            List<string> lstKinds = new List<string>();
            // The process text lists kinds between pipes. "|Attendance|Offering|" upper-cases, and
            // each found kind removes "KIND|", leaving "|". More than one character left means an
            // unknown kind, so "|ATTENDANCE|FOO|" returns "Processes not found |FOO|(107)". Kinds
            // always run attendance first, whatever the input order.
            string strTemp = mstrProcessToRun.ToUpper();
            foreach (string strKind in new string[] { "ATTENDANCE", "OFFERING" })
                if (strTemp.IndexOf("|" + strKind + "|") > -1)
                {
                    lstKinds.Add(strKind);
                    strTemp = strTemp.Replace(strKind + "|", "");
                }
            if (strTemp.Length > 1 || lstKinds.Count == 0)
                return "Processes not found " + strTemp + "(107)";

            StringBuilder sbStatus = new StringBuilder();
            SSWebTools csTools = new SSWebTools();
            using (OleDbConnection cnn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + mstrWorkDBLocation + ";User Id=admin;password=;"))
            {
                try
                {
                    cnn.Open();
                    // The work table is created on first use only.
                    if (!new VelroLor().DoesTheTableExist(cnn, "WebBatchReceived"))
                        new OleDbCommand(CREATE_WORK_TABLE_SQL, cnn).ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // A failure to open or create stops everything before any service call.
                    return ex.Message + "(108)";
                }
                foreach (string strKind in lstKinds)
                {
                    bool bAttendance = strKind == "ATTENDANCE";
                    string strXML = "", strError = "";
                    int intRsp = bAttendance ? csTools.GetAttendanceBatchListXML(XML_FORMAT_VERSION, mstrGuidPassedIn, mintBatchesToRetrieve, ref strXML, ref strError)
                                             : csTools.GetOfferingBatchListXML(XML_FORMAT_VERSION, mstrGuidPassedIn, mintBatchesToRetrieve, ref strXML, ref strError);
                    // A no-batches code adds its own line and skips the received/failed line for
                    // that kind.
                    if (intRsp == (int)SSWebTools.WebToolsReturnValues.NoAttBatchesFound || intRsp == (int)SSWebTools.WebToolsReturnValues.NoOffBatchesFound)
                    {
                        sbStatus.Append(strKind + ": no batches found (" + intRsp + ")\n");
                        continue;
                    }
                    int intReceived = 0;
                    // Any other non-success list code skips the loop and reports 0 received with
                    // strError.
                    if (intRsp == (int)SSWebTools.WebToolsReturnValues.Success)
                        foreach (int intWebBatchID in GetBatchIDs(strXML))
                        {
                            DisplayInfoMessageToForm(strKind + " batch " + intWebBatchID);
                            // Reusing strXML is fine: GetBatchIDs parsed the list once when the
                            // foreach began.
                            intRsp = bAttendance ? csTools.GetAttendanceBatchDetailXML(XML_FORMAT_VERSION, mstrGuidPassedIn, intWebBatchID, ref strXML, ref strError)
                                                 : csTools.GetOfferingBatchDetailXML(XML_FORMAT_VERSION, mstrGuidPassedIn, intWebBatchID, ref strXML, ref strError);
                            // The first failure ends this kind, leaves later batches unfetched and
                            // carries the failing code to the status line.
                            if (intRsp != (int)SSWebTools.WebToolsReturnValues.Success)
                                break;
                            // The detail is stored before the sync date is set. If marking fails,
                            // the row stays stored but is not counted.
                            using (OleDbCommand cmd = new OleDbCommand(INSERT_BATCH_SQL, cnn))
                            {
                                cmd.Parameters.AddWithValue("?", strKind);
                                cmd.Parameters.AddWithValue("?", intWebBatchID);
                                cmd.Parameters.AddWithValue("?", strXML);
                                cmd.Parameters.AddWithValue("?", DateTime.Now);
                                cmd.ExecuteNonQuery();
                            }
                            intRsp = bAttendance ? csTools.SetAttendanceBatchSyncDate(mstrGuidPassedIn, intWebBatchID, DateTime.Now, ref strError)
                                                 : csTools.SetOfferingBatchSyncDate(mstrGuidPassedIn, intWebBatchID, DateTime.Now, ref strError);
                            if (intRsp != (int)SSWebTools.WebToolsReturnValues.Success)
                                break;
                            intReceived++;
                        }
                    // For example, "ATTENDANCE: 3 batches received" followed by "OFFERING: 1
                    // batches received, failed: ..." when the second batch failed.
                    sbStatus.Append(strKind + ": " + intReceived + " batches received");
                    sbStatus.Append(intRsp == (int)SSWebTools.WebToolsReturnValues.Success ? "\n" : ", failed: " + strError + "\n");
                }
            }
            // TrimEnd drops the last newline.
            return sbStatus.ToString().TrimEnd();
        }

        private void DisplayInfoMessageToForm(string strMessage)
        {
            lblMessage.Text = strMessage;
            lblMessage.Refresh();
            // Without debugging, only the label changes and nothing pauses.
            if (mbytDebuggingFlag == NO_DEBUGGING)
                return;
            rtxtInfoDisplay.Text += strMessage + "\n";
            if (mbytDebuggingFlag == MESSAGE_BOX_DISPLAYED)
                MessageBox.Show("Press any key to continue");
            else if (mbytDebuggingFlag == SLEEP_TIME_USED)
                System.Threading.Thread.Sleep(mintWaitTime * 1000); //1000 = 1 second
        }

        private void ReceiveDataForm_Shown(object sender, EventArgs e)
        {
            if (mbytDebuggingFlag != NO_DEBUGGING)
            {
                //Enlarge the form's size while debugging
                this.Height = 748;
                rtxtInfoDisplay.Visible = true;
                btnClose.Visible = true;
            }
            lblMessage.Text = "Receiving your church information...";
            lblMessage.Refresh();
            //Mono's WCF client completes its calls through the current synchronization context,
            //which this handler holds: make the calls without it
            System.Threading.SynchronizationContext syncContext = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // Main runs on the UI thread inside Shown, so the form does not respond to input until
            // it returns.
            strStatus = Main();
            // Restoring the context lets later UI work on this thread use the form's context
            // again.
            System.Threading.SynchronizationContext.SetSynchronizationContext(syncContext);

            //Close for users to view lblMessage
            if (mbytDebuggingFlag == NO_DEBUGGING)
                Close();
            else //User will review debugging information
            {
                // In debugging mode the form stays open with the status appended. btnClose, shown
                // earlier, closes it, and strStatus stays readable after closing.
                rtxtInfoDisplay.Text += strStatus + "\n";
                lblMessage.Text = "Finished processing data!";
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
