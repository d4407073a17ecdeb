using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Xml;

namespace BririMex
{
    public partial class TransmitDataForm : Form, ITransmitClass
    {
        /// <summary>
        /// Written as an XML comment right after the declaration of every uploaded document.
        /// </summary>
        private const string XML_FORMAT_VERSION = "XML-Format-Version 1.0";
        /// <summary>
        /// Built in Main from mstrTables2Process; its three builders hold one tab-separated entry
        /// per table, in matching order.
        /// </summary>
        public TableAndFieldValues tfValues;
        /// <summary>
        /// Created by ExportXML on the first row of each batch and closed by Main before the batch
        /// is sent; it writes into sw4XMLinfo.
        /// </summary>
        public XmlWriter xmlWriter;

        /// <summary>
        /// Hyphens are stripped on the first row of each batch, and the result is written as the
        /// root GUID attribute and stored on the table for the contributor deletion call.
        /// </summary>
        private string mstrGuidPassedIn;
        /// <summary>
        /// Written verbatim as an XML comment in every document.
        /// </summary>
        private string mstrDLLinfo;
        /// <summary>
        /// Static because the nested TableAndFieldValues reads these when it builds the ParishInfo
        /// WHERE range, and it has no reference to a form instance; the constructor must set them
        /// before Main runs.
        /// </summary>
        private static int mintStartValueForAttType;
        private static int mintEndingValueForAttType;
        /// <summary>
        /// Inserted verbatim between the quotes of the Person IN (...) test, so more than one value
        /// must already contain the separating quote-comma-quote, e.g. V','G gives IN ('V','G').
        /// </summary>
        private static string mstrVisitorValues;
        /// <summary>
        /// Folder for the debugging copies of each XML document; when it cannot be created the
        /// constructor falls back to its parent folder.
        /// </summary>
        private string mstrXMLLocation;
        /// <summary>
        /// Pipe-delimited table names; each name needs a pipe on both sides to be detected, e.g.
        /// |EVENT|PERSON|.
        /// </summary>
        private string mstrTables2Process;
        /// <summary>
        /// Starts as the caller's debugging level, but ExportXML and Main overwrite it with state
        /// codes (11, 12, 13, 100); any non-zero value at the end keeps the form open with the
        /// summary.
        /// </summary>
        private byte mbytDebuggingFlag;
        /// <summary>
        /// Keeps the level passed in, because mbytDebuggingFlag is reused for state;
        /// DisplayDebuggingInfo decides what to show from this copy.
        /// </summary>
        public byte mbytDebuggingFlagStartValue;

        //Constants error codes
        private const int NO_ERRORS = 1;
        /// <summary>
        /// Values 0 to 3 are debugging levels given by the caller; 11, 12, 13 and 100 are states
        /// set while rows are processed.
        /// </summary>
        private const byte NO_DEBUGGING = 0;
        private const byte MESSAGE_BOX_DISPLAYED = 1;
        private const byte SLEEP_TIME_USED = 2;
        private const byte NO_STOPPING_UNTIL_END = 3;
        /// <summary>
        /// BAD_CHAR_FOUND lets processing continue after one report, while CANCEL_TABLE_PROCESSING
        /// stops reading the current table.
        /// </summary>
        private const byte BAD_CHAR_FOUND = 11;
        private const byte CANCEL_TABLE_PROCESSING = 12;
        private const byte CHURCH_RECEIVED_ERROR = 13;
        private const byte CONTINUE_ON_PROCESSING = 100;
        /// <summary>
        /// Passed as the iteration count to DisplayInfoMessageToForm to signal a query that
        /// returned no rows.
        /// </summary>
        private const string NO_RECORDS_PROCESSED = "-1";
        private const string WELVANIX_MESSAGE = "REPORT THIS TO Software Support AT (800)555-0100";
        /// <summary>
        /// Batch size used in the #RECS directives; EventEnrollee adds 200 to it, giving 350 rows
        /// per upload.
        /// </summary>
        private static int mintHowManyRecordsToProcessInOneShot = 150;
        /// <summary>
        /// Static so that codes set inside the dialog instance (103, 107, 108) are seen by the
        /// instance running CallTransmitTheDataProcedureForm.
        /// </summary>
        private static int mintStopCode = NO_ERRORS;

        //Global variables
        private int mintFormStartingHeight;
        /// <summary>
        /// Full size recorded before the constructor shrinks the window;
        /// EnlargeFormForReadingMessages restores it.
        /// </summary>
        private int mintFormStartingWidth;
        /// <summary>
        /// Static so that clsTable.TransmitTheData, which has no form reference, can read the
        /// finished XML; ExportXML replaces it at the start of every batch.
        /// </summary>
        public static StringWriter sw4XMLinfo;

        /// <summary>
        /// Opened and closed once in the constructor as a connection test, then reopened by Main
        /// for the whole run.
        /// </summary>
        OleDbConnection mcnn = new OleDbConnection();

        /// <summary>
        /// One selected column and the directives parsed from its #-tags in GetFieldValues.
        /// </summary>
        public class clsFieldValues
        {
            public string sFieldName{get; set;}
            /// <summary>
            /// Holds the prefix plus a dot, e.g. #PREF:P gives P., and is put before the field name
            /// in the SELECT list unless a #CALC expression is used.
            /// </summary>
            public string sPrefixAliasInFrontOfFieldName { get; set; }
            public string sAliasName {get; set;}
            public bool bHashForIntegrity {get; set;}
            /// <summary>
            /// Name of another reader column whose value ExportXML writes as the VALUE attribute of
            /// this field's element.
            /// </summary>
            public string sAttributeIsFromThisField{get; set;}
            /// <summary>
            /// Star-separated pairs of reader column and suffix token from #FLDVAL; ExportXML joins
            /// the non-empty values into this field's text.
            /// </summary>
            public string sValueFromOtherFieldName{get; set; }
            /// <summary>
            /// SQL expression from #CALC that replaces the prefixed field name in the SELECT list.
            /// </summary>
            public string sCalculationIO2GetValue{get; set;}
            public bool bHashThisField{get; set;}
            /// <summary>
            /// False means the column is still selected, so it can feed other fields or attributes,
            /// but gets no element of its own.
            /// </summary>
            public bool bPlaceValueIntoXML {get; set;}
            /// <summary>
            /// Defaults for a field whose directives omit a tag; NOFIELDNAME stays only if #NAME is
            /// missing.
            /// </summary>
            public clsFieldValues()
            {
                sFieldName = "NOFIELDNAME";
                bHashThisField = false;
                bPlaceValueIntoXML = true;
                bHashForIntegrity = false;
                sAliasName = "";
                sValueFromOtherFieldName = "";
                sCalculationIO2GetValue = "";
                sPrefixAliasInFrontOfFieldName = "";
                sAttributeIsFromThisField = "";
            }
        }//class clsFieldValues

        /// <summary>
        /// SQL clauses for one table, split from a pipe-separated string such as ORDER BY EventID |
        /// WHERE IsWebSyncRequired.
        /// </summary>
        public class clsSQLValues
        {
            public string sWhereClause{get; set;}
            public string sOrderByClause{get; set;}           
            public string sJoinClause{get; set;}
            public string sFromClause{get; set;}

            public string sFieldListing { get; set; }
            /// <summary>
            /// Each segment is trimmed and stored whole, keyword included; a segment matching no
            /// keyword is ignored and a later segment of the same kind overwrites an earlier one.
            /// </summary>
            public clsSQLValues(string sqlParameters, string strFromTable, string strFromTableAlias)
            {
                
                // Null tells GetSQLValues that the column list still has to be generated from the
                // field directives.
                sFieldListing = null;
                
                // Default FROM, e.g. FROM Event AS AttEvent; an explicit FROM segment replaces it.
                sFromClause = "FROM " + strFromTable + (strFromTableAlias.Length > 0 ? " AS " + strFromTableAlias : "");
                string[] sArray2 = sqlParameters.Split('|');
                foreach (string s in sArray2)
                {
                    string strTemp = s.Trim();
                    // StartsWith is case-sensitive here, so clause keywords must be written in
                    // upper case.
                    if (strTemp.StartsWith("ORDER BY"))
                        sOrderByClause = strTemp;
                    else if (strTemp.StartsWith("WHERE"))
                        sWhereClause   = strTemp;
                    else if (strTemp.StartsWith("FROM"))
                        sFromClause    = strTemp;
                    else if (strTemp.StartsWith("JOIN"))
                        sJoinClause    = strTemp;
                        
                }//foreach (string s in sArray2)   
            }//public clsSQLValues(string sqlParameters)
            /// <summary>
            /// Absent WHERE or ORDER BY clauses are null and concatenate as nothing, e.g. SELECT
            /// FundID,FundNumber,Name,IsInactive FROM ContributionFund WHERE IsWebSyncRequired
            /// ORDER BY FundID.
            /// </summary>
            public string BuildSQLcommand()
            {           
                return "SELECT " + sFieldListing + " " + sFromClause + " " + sWhereClause + " " + sOrderByClause;
            }
        }//public class clsSQLValues

        /// <summary>
        /// Everything Main needs for one table: identity, batch rules, field directives, generated
        /// SQL and the results of each upload.
        /// </summary>
        public class clsTable
        {
            public string sTableName;
            public string sAlias;
            /// <summary>
            /// Table whose flag column is cleared after a successful upload; it defaults to the
            /// table itself and #FLGNTTBL points it elsewhere.
            /// </summary>
            public string sFlagFoundInOtherTable;
            /// <summary>
            /// Column set to false after upload; an empty #KEYFLD: value disables the UPDATE in
            /// Main.
            /// </summary>
            public string sKeyFieldForFlag;
            public string sDB_GUID;
            public string sDisplayMessageOnProcessing;
            /// <summary>
            /// Starts as 1 and gets |status-message appended for each batch sent, plus notes on bad
            /// characters.
            /// </summary>
            public string sProcessingMessages;
            /// <summary>
            /// Rows per upload; -1 means all rows go in one document.
            /// </summary>
            public int    iNumbOfRecordsToProcess;
            public int iNumbOfRecordsProcessed;
            /// <summary>
            /// When true, ExportXML puts every row into one R element and only Y_ columns repeat
            /// after the first row.
            /// </summary>
            public bool bAllRecordsIntoOne;
            public bool bSuccessInExporting;
            /// <summary>
            /// True until the first contributor batch has triggered the deletion call.
            /// </summary>
            public bool bFirstTimeCallWELVANIX;
            public clsFieldValues[] sFieldArray;
            public clsSQLValues sSQLparameters;
            /// <summary>
            /// The order matters: GetSQLValues needs sTableName and sAlias from GetTableValues and
            /// sFieldArray from GetFieldValues.
            /// </summary>
            public clsTable(string sTableValues, string sFieldValues,
                            string sSQLValues)
            {
                GetTableValues(sTableValues);
                GetFieldValues(sFieldValues);
                GetSQLValues(sSQLValues);
            }//public clsTable(string sTableValues, string sFieldValues, string sSQLValues)

            /// <summary>
            /// Parses comma-separated key:value pairs, e.g. #NAME:Event, #ALIAS:AttEvent,
            /// #RECS:150, after resetting every property to its default.
            /// </summary>
            public void GetTableValues(string sTV)
            {
                sTableName = "NOTABLENAME";
                sAlias     = "";
                sProcessingMessages = "1";
                bAllRecordsIntoOne  = false;
                bSuccessInExporting = true;
                bFirstTimeCallWELVANIX   = true;
                iNumbOfRecordsToProcess = -1;  //-1 means process all records
                iNumbOfRecordsProcessed = 0;
                sKeyFieldForFlag = "IsWebSyncRequired";                
                

                // Only the key is trimmed and only the text before a second colon is kept as the
                // value.
                string[] sArray1 = sTV.Split(',');
                foreach (string s in sArray1)
                {
                    string[] sArray2 = s.Split(':');
                    string strTemp = sArray2[0].Trim();
                    // A pair without a colon reports message 109 here, and any recognised key
                    // below then reads the same missing index again.
                    try
                    {
                        string strTemp2 = sArray2[1];
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "(109)");
                    }
                    
                    // #NAME also resets the flag table and progress text, so a #FLGNTTBL given
                    // before #NAME would be overwritten; the shown specs put #NAME first.
                    if (strTemp == "#NAME")
                    {
                        sTableName = sArray2[1];
                        sFlagFoundInOtherTable = sTableName;
                        sDisplayMessageOnProcessing = "Processing table " + sTableName + "...";
                    }
                    else if (strTemp == "#ALIAS")
                        sAlias = sArray2[1];
                    else if (strTemp == "#FLGNTTBL")
                        sFlagFoundInOtherTable = sArray2[1];
                    else if (strTemp == "#KEYFLD")
                        sKeyFieldForFlag = sArray2[1];
                    else if (strTemp == "#RECS")
                        iNumbOfRecordsToProcess = Convert.ToInt16(sArray2[1]);
                    else if (strTemp == "#ALLn1")
                        bAllRecordsIntoOne = Convert.ToBoolean(sArray2[1]);
                    else MessageBox.Show("Error! No value for this class attribute!(114)");
                }//foreach (string s in sArray1)
            }

            /// <summary>
            /// Fields are separated by pipes and each field's directives by commas; every Substring
            /// skips the tag plus its colon, e.g. #NAME:EventID gives EventID.
            /// </summary>
            public void GetFieldValues(string sFieldValuesInThisTable)
            {
                string[] sArray1 = sFieldValuesInThisTable.Split('|');
                sFieldArray = new clsFieldValues[sArray1.Count()];

                for (int intCnt = 0; intCnt < sArray1.Count(); intCnt++)
                {
                    sFieldArray[intCnt] = new clsFieldValues();
                    string[] sArray2 = sArray1[intCnt].Split(',');
                    foreach (string s in sArray2)
                    {
                        string s2 = s.Trim();
                        // Each directive is trimmed first, so spaces around commas and pipes in
                        // the spec strings do not reach the values.
                        if (s2.StartsWith("#NAME"))
                            sFieldArray[intCnt].sFieldName = s2.Substring(6);
                        else if (s2.StartsWith("#ALIAS"))
                            sFieldArray[intCnt].sAliasName = s2.Substring(7);
                        else if (s2.StartsWith("#HASHV"))
                            sFieldArray[intCnt].bHashThisField = Convert.ToBoolean(s2.Substring(7));
                        else if (s2.StartsWith("#HASHI"))
                        {
                            // Only a true value is assigned; false leaves the default false.
                            bool bValue = Convert.ToBoolean(s2.Substring(7));
                            if (bValue)
                                sFieldArray[intCnt].bHashForIntegrity = bValue;
                        }

                        else if (s2.StartsWith("#CALC"))
                        {
                            // Commas inside the expression are written as (C) because commas
                            // separate directives, so IIF((IsActive)(C)'0'(C)'1') becomes
                            // IIF((IsActive),'0','1').
                            s2 = s2.Replace("(C)", ",");
                            sFieldArray[intCnt].sCalculationIO2GetValue = s2.Substring(6);
                        }
                        else if (s2.StartsWith("#FLDVAL"))
                            sFieldArray[intCnt].sValueFromOtherFieldName = s2.Substring(8);
                        else if (s2.StartsWith("#INXML"))
                            sFieldArray[intCnt].bPlaceValueIntoXML = Convert.ToBoolean(s2.Substring(7));
                        else if (s2.StartsWith("#PREF"))
                            sFieldArray[intCnt].sPrefixAliasInFrontOfFieldName = s2.Substring(6) + ".";
                        else if (s2.StartsWith("#ATTR"))
                            sFieldArray[intCnt].sAttributeIsFromThisField = s2.Substring(6);
                        else MessageBox.Show("Not found in field listing " + s2 + "(115)");
                        }
                }
            }//public void GetFieldValues(string sFieldValuesInThisTable)

            /// <summary>
            /// Builds the SELECT list in field order, which ExportXML relies on when it indexes
            /// sFieldArray by reader column position; e.g. the EventEnrollee spec gives E.EventID
            /// AS EID,EnrolleeID AS PID,IsEnrolleeWebSyncRequired.
            /// </summary>
            private void GetSQLValues(string SQLarguments)
            {
                sSQLparameters = new clsSQLValues(SQLarguments, sTableName, sAlias);
                if (sSQLparameters.sFieldListing == null)
                {
                    sSQLparameters.sFieldListing = "";
                    // A #CALC expression replaces prefix and field name completely, so the AS
                    // alias is what names the reader column.
                    for (int intCnt = 0; intCnt < sFieldArray.Count(); intCnt++)
                    {
                        sSQLparameters.sFieldListing += (sFieldArray[intCnt].sCalculationIO2GetValue.Length < 1 ?
                                                         sFieldArray[intCnt].sPrefixAliasInFrontOfFieldName + sFieldArray[intCnt].sFieldName : 
                                                         sFieldArray[intCnt].sCalculationIO2GetValue) +
                                                         (sFieldArray[intCnt].sAliasName.Trim().Length > 0 ? 
                                                         " AS " + sFieldArray[intCnt].sAliasName.Trim() : "");
                        sSQLparameters.sFieldListing += ",";
                    }
                    // Removes the trailing comma; Split always returns at least one field, so
                    // there is always one to remove.
                    sSQLparameters.sFieldListing = sSQLparameters.sFieldListing.Substring(0, 
                                                   sSQLparameters.sFieldListing.Length - 1);
                }//if (sSQLparameters.sFieldListing == null)
            }//private void GetSQLValues(string SQLarguments)

            /// <summary>
            /// Sends the finished document to the service call chosen by table name and records the
            /// outcome; strFileName is the folder-and-name prefix for the debugging copy and
            /// intRecordCnt is one past the last row number of the batch.
            /// </summary>
            public int TransmitTheData(string strFileName, int intRecordCnt, byte bytDebuggingLevelTmp)
            {
                // Read from the static writer, so Main must have closed xmlWriter first for the
                // text to be complete.
                string sXMLstring = sw4XMLinfo.ToString();
                if (bytDebuggingLevelTmp != NO_DEBUGGING)
                    WriteOutXMLStringToFile(sXMLstring, strFileName);

                // Stays 0 for a table name not listed below, and 0 differs from NO_ERRORS, so such
                // a table counts as failed.
                int intReturnCodeStatus = 0;
                string strReturnCodeMessage = "";
                SSWebTools csTools = new SSWebTools();
                //The service calls must not wait on the form's thread (Mono's web requests post back to it)
                System.Threading.SynchronizationContext ctxForm = System.Threading.SynchronizationContext.Current;
                System.Threading.SynchronizationContext.SetSynchronizationContext(null);

                // Names are compared in upper case, so the spellings used in TableAndFieldValues
                // match regardless of case.
                if (sTableName.ToUpper() == "EVENT")
                    intReturnCodeStatus = csTools.UpdateAttendanceEvents(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "PARISHINFO")
                    intReturnCodeStatus = csTools.UpdateChurchInformation(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "PERSON")
                    intReturnCodeStatus = csTools.UpdatePeople(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "EVENTENROLLEE")
                    intReturnCodeStatus = csTools.UpdateEventEnrollees(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "USERSECURITY")
                    intReturnCodeStatus = csTools.UpdateUserSecurity(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "CONTRIBUTIONFUND")
                    intReturnCodeStatus = csTools.UpdateContributionFunds(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "CONTRIBUTOR")
                    if (this.bFirstTimeCallWELVANIX)
                    {
                        // The first contributor batch first removes the database's contributors by
                        // GUID, and only uploads if that succeeded; later batches only upload.
                        intReturnCodeStatus = csTools.DeleteContributorsForDatabase(sDB_GUID, ref strReturnCodeMessage);
                        if (intReturnCodeStatus == NO_ERRORS)
                        {
                            this.bFirstTimeCallWELVANIX = false;
                            intReturnCodeStatus = csTools.UpdateContributors(ref sXMLstring, ref strReturnCodeMessage);
                        }
                    }
                    else
                        intReturnCodeStatus = csTools.UpdateContributors(ref sXMLstring, ref strReturnCodeMessage);
                else if (sTableName.ToUpper() == "WEBTOOLSDELETIONS")
                    intReturnCodeStatus = csTools.ProcessRecordDeletions(ref sXMLstring, ref strReturnCodeMessage);
                // Restores the form's context before any more UI work happens on this thread.
                System.Threading.SynchronizationContext.SetSynchronizationContext(ctxForm);
                

                // E.g. two successful batches with the messages A and B leave 1|1-A|1-B.
                sProcessingMessages += "|" + intReturnCodeStatus.ToString() + "-" + strReturnCodeMessage;
                if (intReturnCodeStatus != NO_ERRORS)               
                    {
                        // One failed batch marks the whole table failed, which blocks its flag
                        // UPDATE and makes the final result CHURCH_RECEIVED_ERROR.
                        bSuccessInExporting = false;
                    }
                else
                {
                    // Main passes the counter after its increment, so subtracting one gives the
                    // batch size: a full batch of 150 arrives as 151 and adds 150.
                    intRecordCnt--;
                    iNumbOfRecordsProcessed += intRecordCnt;
                }
                return intReturnCodeStatus;
            }//public int TransmitTheData(string strFileName, int intRecordCnt, byte bytDebuggingLevelTmp)

            /// <summary>
            /// Saves a copy of the XML under the prefix plus a timestamp and .XML; failures are
            /// shown as message 116 and do not stop the upload.
            /// </summary>
            private void WriteOutXMLStringToFile(string strXMLdata, string strFileName)
            {
                // StringWriter makes the declaration say utf-16, while StreamWriter writes UTF-8
                // by default, so the declaration is changed to match the file.
                strXMLdata = strXMLdata.Replace("utf-16", "utf-8");

                DateTime dt = System.DateTime.Now;
                // The parts are not zero-padded, so month 1 day 12 and month 11 day 2 produce the
                // same digits.
                string strDateAndTime = dt.Year.ToString() + dt.Month.ToString() + dt.Day.ToString() +
                                        dt.Hour.ToString() + dt.Minute.ToString() + dt.Second.ToString() + 
                                        dt.Millisecond.ToString() + ".XML";
                strFileName = strFileName + strDateAndTime;
                try
                {
                    // Writes to a new file or overwrites one of the same name.
                    StreamWriter sw = new StreamWriter(strFileName);
                    sw.Write(strXMLdata);
                    sw.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "(116)");
                }
            }//private void WriteOutXMLStringToFile()
        }//public class clsTable

        /// <summary>
        /// Turns the requested table list into three tab-separated strings, where entry i of each
        /// holds the table, field and SQL spec of the same table, in the order of the blocks below.
        /// </summary>
        public class TableAndFieldValues
        {
            public StringBuilder sbFieldNames = new StringBuilder();
            public StringBuilder sbTableNames = new StringBuilder();
            public StringBuilder sbSQLinfo    = new StringBuilder();

            public TableAndFieldValues(string strTables2Process)
            {
                string strTemp;
                strTemp = strTables2Process;
                // Detection wants pipes on both sides, but removal drops only the name and its
                // trailing pipe, so a fully recognised list such as |EVENT|PERSON| shrinks to a
                // single pipe.
                if (strTables2Process.ToUpper().IndexOf("|EVENT|") > -1)
                {
                    strTemp = strTemp.Replace("EVENT|", "");
                    // #RECS sets the batch size from the shared static value.
                    sbTableNames.Append("#NAME:Event, #ALIAS:AttEvent, #RECS:" + 
                                                       mintHowManyRecordsToProcessInOneShot.ToString() + "\t");
                    // IsActive is selected through IIF as IsInactive, so an active event is
                    // written as 0 and an inactive one as 1.
                    sbFieldNames.Append("#NAME:EventID | #NAME:EventName | #NAME:Type1 | #NAME:Type2 | #NAME:Type3 | " +
                        "#NAME:Type4 | #NAME:Type5 | #NAME:IsActive, #ALIAS:IsInactive, #CALC:IIF((IsActive)(C)'0'(C)'1') \t");
                    sbSQLinfo.Append("ORDER BY EventID | WHERE IsWebSyncRequired \t");
                }           

                if (strTables2Process.ToUpper().IndexOf("|CONTRIBUTOR|") > -1)
                {
                    strTemp = strTemp.Replace("CONTRIBUTOR|", "");
                    // The empty #KEYFLD: disables the flag UPDATE for contributors, whose first
                    // batch instead deletes the server copy before uploading.
                    sbTableNames.Append("#NAME:Contributor, #KEYFLD:, #RECS:" + 
                                                           mintHowManyRecordsToProcessInOneShot.ToString() + "\t");
                    sbFieldNames.Append("#NAME:Envelope, #ALIAS:Env |#NAME:EnvelopeName, #ALIAS:EN \t");
                    sbSQLinfo.Append("ORDER BY Envelope  \t");
                }

                if (strTables2Process.ToUpper().IndexOf("|EVENTENROLLEE|") > -1)
                {
                    strTemp = strTemp.Replace("EVENTENROLLEE|", "");
                    // After a successful upload the flag cleared is
                    // Event.IsEnrolleeWebSyncRequired, because #FLGNTTBL redirects the UPDATE to
                    // the Event table.
                    sbTableNames.Append("#NAME:EventEnrollee, #FLGNTTBL:Event, #KEYFLD:IsEnrolleeWebSyncRequired, #ALIAS:AttEventEnrollee");
                    sbTableNames.Append(", #RECS:" + (mintHowManyRecordsToProcessInOneShot + 200).ToString() + "\t");
                    // The flag column is selected but, with #INXML:False, not written.
                    sbFieldNames.Append("#NAME:EventID, #PREF:E, #ALIAS:EID |#NAME:EnrolleeID, #ALIAS:PID |#NAME:IsEnrolleeWebSyncRequired, #INXML:False \t");
                    // The FROM segment replaces the default FROM built from the table name and
                    // alias.
                    sbSQLinfo.Append("ORDER BY V.EventID|WHERE V.EventID = E.EventID AND V.IsEnrolleeWebSyncRequired|FROM Event AS V, EventEnrollee AS E\t");
                }

                if (strTables2Process.ToUpper().IndexOf("|USERSECURITY|") > -1)
                {
                    strTemp = strTemp.Replace("USERSECURITY|", "");
                    // No #RECS, so every user goes into one document.
                    sbTableNames.Append("#NAME:UserSecurity\t");
                    // Password is sent as an MD5 hex digest; each access column is selected twice,
                    // once through IIF into a 0/1 element and once raw, hidden, to supply that
                    // element's VALUE attribute. E.g. AccessContributions 3 gives (3+1) mod 4 = 0,
                    // so OffBatch is 1, and 16 gives (16+16) mod 32 = 0 < 16, so OffName is 1.
                    sbFieldNames.Append("#NAME:UserID, #ALIAS:UID|#NAME:Password, #ALIAS:Pwd, #HASHV:True|#NAME:FirstName, #ALIAS:FN |" +
                                        "#NAME:LastName, #ALIAS:LN |#NAME:IsActive, #ALIAS:IsInactive, " +
                                        "#CALC:IIF((IsActive)(C)'0'(C)'1') |#NAME:AccessAttendance, #ALIAS:AttBatch,  " +
                                        "#CALC:IIF(AccessAttendance>0(C)'1'(C)'0'),#ATTR:SkipThisFieldAccessAttendance" +
                                        "|#NAME:AccessAttendance, #ALIAS:SkipThisFieldAccessAttendance, #INXML:False" +
                                        "|#NAME:AccessContributions, #ALIAS:OffBatch, #CALC:IIF(((AccessContributions + 1)" +
                                        " mod 4) = 0(C)'1'(C)'0'),#ATTR:SkipThisFieldAccessContributions" +
                                        "|#NAME:AccessContributions, #ALIAS:OffName, #CALC:IIF(((AccessContributions+16) " +
                                        "mod 32)<16 (C)'1'(C)'0')" +
                                        "|#NAME:AccessContributions, #ALIAS:SkipThisFieldAccessContributions, #INXML:False \t");
                    sbSQLinfo.Append("ORDER BY LastName|WHERE IsWebSyncRequired \t");
                }

                if (strTables2Process.ToUpper().IndexOf("|PERSON|") > -1)
                {
                    strTemp = strTemp.Replace("PERSON|", "");
                    sbTableNames.Append("#NAME:Person, #RECS:" + mintHowManyRecordsToProcessInOneShot.ToString() + "\t");
                    // #FLDVAL joins reader columns with suffix tokens, e.g. first name A, empty
                    // middle name and nickname B give A (B), because empty values are skipped
                    // along with their suffix and (PARNS) adds parentheses without a trailing
                    // space.
                    sbFieldNames.Append("#NAME:Name, #ALIAS:HH, #PREF:H" +

                                        "|#NAME:HouseID, #ALIAS:HID, #PREF:H" +

                                        "|#NAME:PersonID, #ALIAS:PID, #PREF:P" +
                                        "|#NAME:FirstName, #ALIAS:FN, #FLDVAL:FN*(SPACE)*Middlename*(SPACE)*Nickname*(PARNS), #PREF:P" +
                                        "|#NAME:MiddleName, #INXML:False, #PREF:P" +
                                        "|#NAME:Nickname,#INXML:False, #PREF:P" +

                                        "|#NAME:LastName, #ALIAS:LN,#FLDVAL:LN*(SPACE)*NameSuffix*(NA), #PREF:P" +
                                        "|#NAME:NameSuffix,#INXML:False , #PREF:P" +
                            
                                        "|#NAME:Sequence, #ALIAS:Seq, #PREF:P" +
                                        "|#NAME:SundaySchoolGrade, #ALIAS:SSG, #PREF:P" +
                                        "|#NAME:IsMember, #ALIAS:Mbr, #PREF:P" +
                                        "|#NAME:Sex, #PREF:P" +
                                        "|#NAME:RemovedBy, #ALIAS:Rem, #PREF:P, #CALC:IIF(LEN(TRIM(P.RemovedBy)) > 0(C)'1'(C)'0')" +
                                       "|#NAME:MemberParticipation, #ALIAS:Vis, #PREF:P, #CALC:IIF((P.MemberParticipation IN" +
                                                  " ('" + mstrVisitorValues + "'))=-1(C)'1'(C)'0')\t");

                    // The unqualified IsWebSyncRequired in the WHERE clause has to resolve to a
                    // single column across PERSON and Household.
                    sbSQLinfo.Append("ORDER BY P.LastName|FROM PERSON AS P, Household AS H|WHERE P.HouseID = H.HouseID" +
                        " AND IsWebSyncRequired\t");
                }

                if (strTables2Process.ToUpper().IndexOf("|PARISHINFO|") > -1)
                {
                    strTemp = strTemp.Replace("PARISHINFO|", "");
                    // ALLn1 puts all rows into one R element, the empty #KEYFLD: skips the flag
                    // UPDATE, and the Y_CNBI_ alias makes ExportXML number the DisplayText tags
                    // per row.
                    sbTableNames.Append("#NAME:ParishInfo, #ALIAS:ChurchInfo, #KEYFLD:, #ALLn1:True\t");
                    sbFieldNames.Append("#NAME:ChurchName,#PREF:P" +
                        "|#NAME:ChurchCity,#PREF:P" +
                        "|#NAME:ChurchState,#PREF:P" +
                        "|#NAME:DisplayText,#ALIAS:Y_CNBI_AttType_Name,#PREF:U\t");
                    // The FieldID range comes from the static start and end values set by the
                    // constructor.
                    sbSQLinfo.Append("ORDER BY FieldID|WHERE U.FieldID >=" + mintStartValueForAttType.ToString() + " AND U.FieldID <= " + mintEndingValueForAttType.ToString() + "|FROM ParishInfo AS P, UserDefinedField AS U\t");
                }

                if (strTables2Process.ToUpper().IndexOf("|CONTRIBUTIONFUND|") > -1)
                {
                    strTemp = strTemp.Replace("CONTRIBUTIONFUND|", "");
                    sbTableNames.Append("#NAME:ContributionFund\t");
                    // IsInactive is not rewritten by the query, so ExportXML's Boolean branch
                    // turns it into 1 or 0.
                    sbFieldNames.Append("#NAME:FundID|#NAME:FundNumber|#NAME:Name|#NAME:IsInactive\t");
                    sbSQLinfo.Append("ORDER BY FundID|WHERE IsWebSyncRequired\t");
                }

                if (strTables2Process.ToUpper().IndexOf("|WEBTOOLSDELETIONS|") > -1)
                {
                    strTemp = strTemp.Replace("WEBTOOLSDELETIONS|", "");
                    sbTableNames.Append("#NAME:WebToolsDeletions, #ALIAS:Deletions\t");
                    // DeletionID is selected but not written to the XML.
                    sbFieldNames.Append("#NAME:DeletionID, #INXML:False" +
                                        "|#NAME:RecordID, #ALIAS:RID|#NAME:IDType, #ALIAS:T\t");

                    sbSQLinfo.Append("ORDER BY DeletionID|WHERE IsWebSyncRequired\t");
                }

                // Anything longer than the leftover single pipe is a name no block recognised.
                if (strTemp.Length > 1)
                {
                    strTemp = "Tables not found " + strTemp;
                    // Set on the static stop code so the caller sees 107 even though the
                    // recognised tables still upload.
                    mintStopCode = 107;
                    MessageBox.Show(strTemp + "(107)");
                }
                // Main splits the field and SQL strings without dropping empty entries, so the
                // indexes only line up if each table appended exactly one tab to each builder.
                if (sbTableNames.Length > 0) //None when every table was not found
                {
                    sbTableNames.Remove(sbTableNames.Length - 1, 1);
                    sbFieldNames.Remove(sbFieldNames.Length - 1, 1);
                    sbSQLinfo.Remove(sbSQLinfo.Length - 1, 1);
                }
            }
        }//public class TableAndFieldValues

        /// <summary>
        /// Keyed by the #NAME value; Main passes that key to ExportXML, which looks the table up on
        /// every field.
        /// </summary>
        public Dictionary<string, clsTable> dctTables = new Dictionary<string, clsTable>();

        /// <summary>
        /// Seconds to pause per progress message at debugging level SLEEP_TIME_USED.
        /// </summary>
        int mintWaitTime = 5;
        public StringBuilder sbXML = new StringBuilder();

        public string LabelText
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }
        public byte BytDebuggingFlag
        {
            get { return mbytDebuggingFlag; }
            set { mbytDebuggingFlag = value; }
        }

        /// <summary>
        /// Does not call InitializeComponent, so on an instance built this way lblMessage, btnClose
        /// and rtxtInfoDisplay stay null.
        /// </summary>
        public TransmitDataForm()
        {
        }

        /// <summary>
        /// Opens the upload form, runs it and gives NO_ERRORS when every table went up, else the
        /// code that stopped it.
        /// </summary>
        public int CallTransmitTheDataProcedureForm(string sGuid, string sTables2Process, string sAccessDB, string strDLL, int intStrt, int intEnd, string strVisitorTypes, string xmlLocation, byte bDebuggingFlag)
        {
            // Reset because the static code keeps its value from any earlier run.
            mintStopCode = NO_ERRORS;
            // The using disposes the dialog once ShowDialog returns, after the run and any review
            // of the report.
            using (TransmitDataForm frm = new TransmitDataForm(sGuid, sTables2Process, sAccessDB, strDLL, intStrt, intEnd, strVisitorTypes, xmlLocation, bDebuggingFlag))
            {
                frm.ShowDialog();
                // Failed uploads only mark their table, so they are turned into 13 here, and only
                // when no other code (such as 107 or 108) was set.
                if (mintStopCode == NO_ERRORS && frm.dctTables.Values.Any(t => !t.bSuccessInExporting))
                    mintStopCode = CHURCH_RECEIVED_ERROR;
            }
            return mintStopCode;
        }

        /// <summary>
        /// Stores the parameters (several in static fields read later by TableAndFieldValues),
        /// shrinks and centres the window, makes sure the XML folder exists and tests the database
        /// connection.
        /// </summary>
        public TransmitDataForm(string sGuid, string sTablesToProcess,
                                string sAccessDB, string strDLL, 
                                int intStrt, int intEnd, string strVisitorTypes,
                                string xmlLocation, byte bDebuggingFlag) 
        {
            InitializeComponent();
            mintFormStartingHeight = this.Height + 36; //two lines for debugging messages
            mintFormStartingWidth = this.Width;

            //Make the form smaller while
            //processing data...while debugging
            //the form will be enlarged
            this.Height = 120;
            // Recentred by hand because the height was changed after the designer's CenterScreen
            // setting.
            this.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2,
                                                     (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);


            mintStartValueForAttType = intStrt;      //These two are values in the database to use
            mintEndingValueForAttType = intEnd;
            mstrVisitorValues = strVisitorTypes;
            mstrGuidPassedIn = sGuid;
            mstrDLLinfo = strDLL;
            mstrTables2Process = sTablesToProcess;
            mbytDebuggingFlag = bDebuggingFlag;
            mbytDebuggingFlagStartValue = bDebuggingFlag;
            mstrXMLLocation = xmlLocation;
            // Only the missing folder is created; its existing parents are not checked separately.
            if (!Directory.Exists(xmlLocation))
            {
                try
                {
                    Directory.CreateDirectory(xmlLocation);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "(118)");
                    // On failure the path falls back one level, e.g. C:\A\B becomes C:\A; if that
                    // also fails, writing the debugging copies later shows message 116.
                    int intLastPosition = xmlLocation.LastIndexOf(@"\");
                    if (intLastPosition > 0) xmlLocation = xmlLocation.Substring(0, intLastPosition);
                    mstrXMLLocation = xmlLocation;
                }
            }
            try
            {
                // The database path is inserted as given, with the admin user and an empty
                // password.
                mcnn.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                                    "Data Source=" + sAccessDB + ";" +
                                    "User Id=admin;password=;";
                // A failure here only shows 106; the open in Main then fails as well and sets 108.
                mcnn.Open();
                mcnn.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "(106)");
            }
        }//public TransmitDataForm(...)

        /// <summary>
        /// Updates the label and pauses according to the debugging level; it returns an empty
        /// string in every path.
        /// </summary>
        private string DisplayInfoMessageToForm(string strMessage, string strIterationCnt)
        {
            if (mbytDebuggingFlag != NO_DEBUGGING)
            {
                if (strIterationCnt == NO_RECORDS_PROCESSED)
                    lblMessage.Text = strMessage + " HAS NO RECORDS TO PROCESS!";
                else lblMessage.Text = strMessage + (strIterationCnt == "0" ? "" : " - " + strIterationCnt);
            }
            lblMessage.Refresh();
            // State codes such as 100 or 13 equal neither level, so they change the label but
            // never pause.
            if (mbytDebuggingFlag != NO_DEBUGGING)
            {
                if (mbytDebuggingFlag == MESSAGE_BOX_DISPLAYED)
                    MessageBox.Show("Press any key to continue");
                else if (mbytDebuggingFlag == SLEEP_TIME_USED)
                    System.Threading.Thread.Sleep(mintWaitTime * 1000); //1000 = 1 second
            }
            return "";
        }

        /// <summary>
        /// Writes one reader row as XML; intCntr is the 1-based row number within the current
        /// batch, and counter 1 starts a new document for the table named by strKeyValue.
        /// </summary>
        public void ExportXML(OleDbDataReader rdr, int intCntr, string strFileName, 
                              string strXMLfilename, string strKeyValue)
        {
            if (intCntr == 1) //Then create root node
            {
                // A fresh writer for every batch, so each upload is a complete document of its
                // own.
                sw4XMLinfo = new StringWriter();
                xmlWriter = XmlWriter.Create(sw4XMLinfo);

                xmlWriter.WriteStartDocument();
                xmlWriter.WriteComment(XML_FORMAT_VERSION);
                // The stylesheet tag goes into the XML as comment text, e.g. href='AttEvent.xslt'
                // for the Event table.
                string strStyleSheetTag = "<?xml-stylesheet type='text/xsl' href='" +
                                          strXMLfilename + ".xslt'?>";
                xmlWriter.WriteComment(mstrDLLinfo);
                xmlWriter.WriteComment(strStyleSheetTag);
                // The root element is named after the alias, or after the table when it has no
                // alias.
                xmlWriter.WriteStartElement(strXMLfilename);

                // Removing hyphens again on later batches changes nothing.
                mstrGuidPassedIn = mstrGuidPassedIn.Replace("-", "");
                dctTables[strKeyValue].sDB_GUID = mstrGuidPassedIn;
                xmlWriter.WriteAttributeString("GUID", mstrGuidPassedIn);
            }

            // Each row normally gets its own R element with its batch row number in N; with
            // all-in-one only row 1 opens it, and WriteEndDocument closes it later.
            if ((!dctTables[strKeyValue].bAllRecordsIntoOne) || intCntr == 1)
            {
                xmlWriter.WriteStartElement("R");
                xmlWriter.WriteAttributeString("N", intCntr.ToString());
            }

            for (int intCnt = 0; intCnt < rdr.FieldCount; intCnt++)
            {
                // The tag is the alias or field name, which is also the reader column name
                // produced by the generated SELECT.
                string strTagName = dctTables[strKeyValue].sFieldArray[intCnt].sAliasName.Length > 0 ?
                                    dctTables[strKeyValue].sFieldArray[intCnt].sAliasName :
                                    dctTables[strKeyValue].sFieldArray[intCnt].sFieldName;
                if (dctTables[strKeyValue].sFieldArray[intCnt].bPlaceValueIntoXML)
                {
                    // Read by name; at most one of the branches below then rewrites it: the
                    // all-in-one renaming, MD5 hashing, joining from other columns, or 1/0 for
                    // Boolean columns.
                    string strValue = rdr[strTagName].ToString();
                    string strAttributeIsFromThisField = "";
                    if (dctTables[strKeyValue].bAllRecordsIntoOne)
                    {
                        // After the first row only Y_ columns are written; the null tag makes the
                        // code below skip every other field.
                        if (intCntr != 1 && rdr.GetName(intCnt).Substring(0, 2) != "Y_")
                        {
                            strValue = null;
                            strTagName = null;
                        }
                        else if (rdr.GetName(intCnt).Substring(0, 2) == "Y_")
                        {
                            // The name is split on underscores, so Y_CNBI_AttType_Name gives the
                            // parts Y, CNBI, AttType and Name.
                            string[] sArray1 = rdr.GetName(intCnt).Split('_');
                            if (sArray1[1].ToUpper() == "CNBI")
                            {
                                // CNBI puts the row number between the third and fourth parts,
                                // e.g. row 3 gives AttType3Name; SNSV uses the third part alone.
                                strTagName = sArray1[2] + intCntr.ToString() +
                                                (sArray1.Length > 3 ? sArray1[3] : "");
                            }//if (sArray1[1].ToUpper() == "CNBI")
                            else if (sArray1[1].ToUpper() == "SNSV")
                                strTagName = sArray1[2];
                            else MessageBox.Show("Error!  No value for this case!(117)");
                        }
                    }//if (dctTables[strKeyValue].bAllRecordsIntoOne)
                    else if (dctTables[strKeyValue].sFieldArray[intCnt].bHashThisField)
                    {
                        // Lowercase hex of the MD5 digest of the ASCII bytes, 32 characters;
                        // characters outside ASCII become question marks before hashing.
                        using (System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create())
                        {
                            byte[] data = System.Text.Encoding.ASCII.GetBytes(rdr[strTagName].ToString());
                            strValue = System.BitConverter.ToString(md5Hash.ComputeHash(data)).Replace("-", "").ToLower();
                        }
                    }//else if (...bHashThisField)
                    else if (dctTables[strKeyValue].sFieldArray[intCnt].sValueFromOtherFieldName.Length > 0)
                    {
                        StringBuilder sbTemp2 = new StringBuilder();
                        // Items alternate between column name and suffix token; the loop reads
                        // pairs, so an unpaired last item is ignored.
                        string[] sArray1 = dctTables[strKeyValue].sFieldArray[intCnt].sValueFromOtherFieldName.Split('*');
                        int intTemp = sArray1.Count();  //Should always be an even number
                        for (int intCntr2 = 0; intCntr2 < intTemp - 1; intCntr2 += 2)
                        {
                            string strFieldValue = rdr[sArray1[intCntr2]].ToString();
                            // An empty column contributes neither its value nor its suffix.
                            if (strFieldValue.Length > 0)
                            {
                                string strFieldSuffix = sArray1[intCntr2 + 1];
                                if (strFieldSuffix == "(SPACE)")
                                    sbTemp2.Append(strFieldValue + " ");
                                else if (strFieldSuffix == "(NA)")
                                    sbTemp2.Append(strFieldValue);
                                else if (strFieldSuffix.StartsWith("(PAR"))                                    
                                {
                                    string strTrailingSpace = "";
                                    if (strFieldSuffix.EndsWith("SP)"))
                                        strTrailingSpace = " ";
                                    
                                    sbTemp2.Append("(" + strFieldValue + ")" + strTrailingSpace);
                                }    
                                else MessageBox.Show("Not set up for defaulting to space!");
                            }//if (strFieldValue.Length > 0)

                        }//for (int intCntr2 = 0; intCntr2 < intTemp-1; intCntr2+=2)                    
                        // Trim removes the space left by a trailing (SPACE) token or (PAR...SP)
                        // suffix.
                        strValue = sbTemp2.ToString().Trim();

                    }
                    else if (rdr.GetFieldType(intCnt).ToString() == "System.Boolean")
                        strValue = rdr[intCnt].ToString().ToUpper() == "TRUE" ? "1" : "0";

                    // Lets one element carry a second column, e.g. AttBatch gets the raw
                    // AccessAttendance value as VALUE.
                    if (dctTables[strKeyValue].sFieldArray[intCnt].sAttributeIsFromThisField.Length > 0)
                        strAttributeIsFromThisField = rdr[dctTables[strKeyValue].sFieldArray[intCnt].sAttributeIsFromThisField].ToString();

                    // Null only for non-Y_ fields after row 1 of an all-in-one table.
                    if (strTagName != null)
                    {
                        xmlWriter.WriteStartElement(strTagName);
                        string sBadCharFound = "";
                        // The code passed on to the report as the error number for the character
                        // found.
                        string strReturnCode = "200"; //Assume Success
                        // Tests run in order and only the first match is handled; the value
                        // becomes an error text and the attribute is dropped, but the row is still
                        // written. XmlWriter with default settings rejects NUL and BELL, and DEL
                        // and line breaks are replaced as well.
                        if (strValue.IndexOf((char)0x0000) > -1 || strAttributeIsFromThisField.IndexOf((char)0x0000) > -1)
                        {
                            if (strAttributeIsFromThisField.Length > 0)
                                strAttributeIsFromThisField = "";
                            sBadCharFound = "NULL";
                            strReturnCode = "101";
                            strValue = DisplayBadCharacterInformationToChurch(intCntr, strKeyValue, strTagName,
                                                                              sBadCharFound, strReturnCode);
                        }
                        else if (strValue.IndexOf((char)0x0007) > -1 || strAttributeIsFromThisField.IndexOf((char)0x0007) > -1)
                        {
                            if (strAttributeIsFromThisField.Length > 0)
                                strAttributeIsFromThisField = "";
                            sBadCharFound = "BELL";
                            strReturnCode = "104";
                            strValue = DisplayBadCharacterInformationToChurch(intCntr, strKeyValue, strTagName,
                                                                              sBadCharFound, strReturnCode);
                        }
                        else if (strValue.IndexOf((char)0x007f) > -1 || strAttributeIsFromThisField.IndexOf((char)0x007f) > -1)
                        {
                            if (strAttributeIsFromThisField.Length > 0)
                                strAttributeIsFromThisField = "";
                            sBadCharFound = "DELETE";
                            strReturnCode = "105";
                            strValue = DisplayBadCharacterInformationToChurch(intCntr, strKeyValue, strTagName,
                                                                              sBadCharFound, strReturnCode);
                        }
                        else if (strValue.IndexOf((char)0x000D) > -1 || strAttributeIsFromThisField.IndexOf((char)0x000D) > -1 ||
                                 strValue.IndexOf((char)0x000A) > -1 || strAttributeIsFromThisField.IndexOf((char)0x000A) > -1)
                        {
                            // Carriage return and line feed are both reported as Return with code
                            // 112.
                            if (strAttributeIsFromThisField.Length > 0)
                                strAttributeIsFromThisField = "";
                            sBadCharFound = "Return";
                            strReturnCode = "112";
                            strValue = DisplayBadCharacterInformationToChurch(intCntr, strKeyValue, strTagName,
                                                                              sBadCharFound, strReturnCode);
                        }
                        // An exception while writing ends the table: the field loop is left, the
                        // open element stays open and Main stops reading rows for this table.
                        try
                        {
                            if (strAttributeIsFromThisField.Length > 0)
                                xmlWriter.WriteAttributeString("VALUE", strAttributeIsFromThisField);
                            xmlWriter.WriteString(strValue);
                            xmlWriter.WriteEndElement();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Transmitting data has received an unrecoverable error for table " + strKeyValue.ToUpper() + "(102)");
                            
                            // Main checks this after the row to stop reading and mark the table
                            // failed.
                            mbytDebuggingFlag = CANCEL_TABLE_PROCESSING;
                            rtxtInfoDisplay.Text += "THE TABLE " + strKeyValue.ToUpper() + " FAILED IN PROCESSING(102)!\n";
                            rtxtInfoDisplay.Text += "\tTAG NAME " + strTagName.ToUpper() + " HAS AN ISSUE!\n";
                            rtxtInfoDisplay.Text += "\tRECORD NUMBER: " + intCntr.ToString() + "\n";
                            rtxtInfoDisplay.Text += "\t" + ex.Message + "(102)\n";
                            rtxtInfoDisplay.Text += "\t" + WELVANIX_MESSAGE + "\n";
                            rtxtInfoDisplay.Refresh();
                            // Leaves only the field loop; the check after it skips closing the
                            // row.
                            break;
                        }//catch (Exception ex)
                    }//if (strTagName != null)
                }//if (dctTables[strKeyValue].sFieldArray[intCnt].bPlaceValueIntoXML)
            }//for (int intCnt = 0; intCnt < rdr.FieldCount; intCnt++)
            // Closes the row's R element unless the table is all-in-one or was cancelled; a
            // failure here also cancels the table.
            if (!dctTables[strKeyValue].bAllRecordsIntoOne && mbytDebuggingFlag != CANCEL_TABLE_PROCESSING)
            {
                try
                {
                    xmlWriter.WriteEndElement();
                }
                catch (Exception)
                {
                    mbytDebuggingFlag = CANCEL_TABLE_PROCESSING;
                }
            }
        }//public void ExportXML(...)

        /// <summary>
        /// Records a bad character in the table's processing messages and the report box, and
        /// returns the text that replaces the field value.
        /// </summary>
        private string DisplayBadCharacterInformationToChurch(int intCntr, string strKeyValue, string strFieldName,
                                                              string strBadCharacter, string strErrorNumber)
        {
            string strTemp = "***ERROR - " + strBadCharacter + " CHARACTER***";
            dctTables[strKeyValue].sProcessingMessages += " " + strBadCharacter + " Found in Tagname: " + strFieldName.ToUpper();
            rtxtInfoDisplay.Text += "A BAD CHARACTER(" + strBadCharacter + ") WAS FOUND IN THE TABLE: " + strKeyValue.ToUpper() +
                                    "(" + strErrorNumber + ")!\n";
            rtxtInfoDisplay.Text += "\tTAG NAME: " + strFieldName.ToUpper() + "\n";
            rtxtInfoDisplay.Text += "\tRECORD NUMBER: " + intCntr.ToString() + "\n";
            rtxtInfoDisplay.Text += "\t" + WELVANIX_MESSAGE + "\n\n";
            rtxtInfoDisplay.Refresh();

            // Main sees this after the row, shows the report and switches to
            // CONTINUE_ON_PROCESSING so reading goes on.
            mbytDebuggingFlag = BAD_CHAR_FOUND;

            // The replacement text, e.g. ***ERROR - BELL CHARACTER***.
            return strTemp;
        }//private string DisplayBadCharacterInformationToChurch()

        /// <summary>
        /// Runs a query on the given connection and returns the open reader, or null after message
        /// 110 when execution fails.
        /// </summary>
        private OleDbDataReader GetData(string SQL, ref OleDbConnection cnn)
        {
            OleDbDataReader rdrReader1 = null;
            OleDbCommand objcmd = new OleDbCommand();
            objcmd.Connection = cnn;
            objcmd.CommandText = SQL;
            try
            {
                rdrReader1 = objcmd.ExecuteReader();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message+ "(110)");
            }
            // Null is checked by Main, which then reports 111 and moves on to the next table.
            return rdrReader1;
        }

        /// <summary>
        /// Runs the whole upload: builds the table specs, opens the connection, exports and sends
        /// every table in batches, clears sync flags and fills the report when one is needed.
        /// </summary>
        public void Main()
        {
            try
            {
                tfValues = new TableAndFieldValues(mstrTables2Process);
                // Empty table entries are dropped, so an empty list gives no tables and the loop
                // below does nothing.
                string[] sTables = tfValues.sbTableNames.ToString().Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // Index i of these arrays belongs to table i, because every table appended one tab
                // to each builder.
                string[] sFields = tfValues.sbFieldNames.ToString().Split('\t');
                string[] sSQLinfo = tfValues.sbSQLinfo.ToString().Split('\t');
                for (int intCnt = 0; intCnt < sTables.Count(); intCnt++)
                {
                    clsTable table2Process = new clsTable(sTables[intCnt], sFields[intCnt],
                                                            sSQLinfo[intCnt]);
                    // Duplicate keys cannot occur, since each table block in TableAndFieldValues
                    // runs at most once.
                    dctTables.Add(table2Process.sTableName, table2Process);
                }

                // The connection stays open for every query and UPDATE until all tables are done.
                bool bConnToAccessDB = false;
                try
                {
                    mcnn.Open();
                    bConnToAccessDB = true;
                }
                catch (Exception ex)
                {
                    mintStopCode = 108;
                    MessageBox.Show(ex.Message + "(108)");
                }
                if (bConnToAccessDB)
                {
                    foreach (KeyValuePair<string, clsTable> kvp in dctTables)
                    {
                        // One SELECT per table, built from its clauses and generated column list.
                        string strSql = kvp.Value.sSQLparameters.BuildSQLcommand();
                        if (mbytDebuggingFlag != NO_DEBUGGING)
                            DisplayDebuggingInfo(kvp, strSql);
                        // The reader is disposed at the end of the using block, once this table is
                        // finished.
                        OleDbDataReader rdr = GetData(strSql, ref mcnn);

                        using (rdr)
                        {
                            if (rdr != null)
                            {
                                int intTxRecordCounter = 0;
                                // Without rows nothing is sent and the flag UPDATE is skipped.
                                if (rdr.HasRows == true)
                                {
                                    string strFileName;
                                    // Debugging copies are named after the alias, or the table
                                    // name when there is none.
                                    string strXMLfilename = kvp.Value.sAlias.Length > 0 ? kvp.Value.sAlias : kvp.Value.sTableName;
                                    if (mstrXMLLocation.EndsWith(@"\"))
                                        strFileName = mstrXMLLocation + strXMLfilename;
                                    else strFileName = mstrXMLLocation + @"\" + strXMLfilename;

                                    // intCntr counts rows within the current batch;
                                    // intTxRecordCounter counts batches sent and only feeds the
                                    // progress text.
                                    int intCntr = 1;
                                    bool bProcessedRemainingRecords = false;
                                    while (rdr.Read())
                                    {
                                        ExportXML(rdr, intCntr, strFileName, strXMLfilename, kvp.Key);
                                        // A cancel stops reading this table; a bad character is
                                        // reported and processing continues with the next row.
                                        if (mbytDebuggingFlag == CANCEL_TABLE_PROCESSING)
                                            break;
                                        else if (mbytDebuggingFlag == BAD_CHAR_FOUND)
                                        {
                                            // Since the flag is no longer NO_DEBUGGING after this,
                                            // the form stays open for review at the end.
                                            DisplayDebuggingInfo(kvp, "");
                                            mbytDebuggingFlag = CONTINUE_ON_PROCESSING;
                                        }

                                        intCntr++;
                                        // Cleared on every row, so it is true only when the last
                                        // row read just completed a batch.
                                        bProcessedRemainingRecords = false;
                                        // With a batch size of 150 the counter reaches 151 after
                                        // row 150, so the batch is closed and sent and counting
                                        // restarts at 1; the -1 test keeps all-rows tables from
                                        // ever splitting.
                                        if (intCntr > (kvp.Value.iNumbOfRecordsToProcess) &
                                            !(kvp.Value.iNumbOfRecordsToProcess == -1))
                                        {
                                            // Ending the document also closes every open element
                                            // and the writer, so sw4XMLinfo holds the finished
                                            // batch.
                                            xmlWriter.WriteEndDocument();
                                            xmlWriter.Close();
                                            bProcessedRemainingRecords = true;
                                            DisplayInfoMessageToForm(kvp.Value.sDisplayMessageOnProcessing, intTxRecordCounter.ToString());
                                            intTxRecordCounter++;
                                            // Any non-zero flag, state codes included, makes
                                            // TransmitTheData also write a debugging copy.
                                            if (kvp.Value.TransmitTheData(strFileName, intCntr, mbytDebuggingFlag) != NO_ERRORS)
                                                mbytDebuggingFlag = CHURCH_RECEIVED_ERROR;
                                            intCntr = 1;
                                        }//if (intCntr > (kvp.Value.iNumbOfRecordsToProcess) & ...

                                    }//while (rdr.Read())
                                    // A cancelled table is not sent any further and is marked
                                    // failed; the flag is reset so the next table runs, and its
                                    // first row starts a new writer.
                                    if (mbytDebuggingFlag == CANCEL_TABLE_PROCESSING)
                                    {
                                        DisplayDebuggingInfo(kvp, "");
                                        kvp.Value.bSuccessInExporting = false;
                                        mbytDebuggingFlag = CONTINUE_ON_PROCESSING;
                                    }
                                    else
                                    {
                                        // Sends the last, partly filled batch; skipped when the
                                        // final row completed a full batch, so no empty document
                                        // is sent.
                                        if (!bProcessedRemainingRecords) //Then the final transmission hasn't been done
                                        {
                                            xmlWriter.WriteEndDocument();
                                            xmlWriter.Close();

                                            DisplayInfoMessageToForm(kvp.Value.sDisplayMessageOnProcessing, intTxRecordCounter.ToString());
                                            if (kvp.Value.TransmitTheData(strFileName, intCntr, mbytDebuggingFlag) != NO_ERRORS)
                                                mbytDebuggingFlag = CHURCH_RECEIVED_ERROR;
                                        }//if(!bProcessedRemainingRecords) //Then the final transmission hasn't been done

                                        // Runs only when every batch of the table succeeded and a
                                        // flag column is set.
                                        if (kvp.Value.bSuccessInExporting && 
                                           kvp.Value.sKeyFieldForFlag.Trim().Length > 0)
                                        {
                                            // The UPDATE has no WHERE, so it sets the flag on
                                            // every row of the flag table, e.g. UPDATE Event SET
                                            // IsEnrolleeWebSyncRequired = false for EventEnrollee.
                                            string strTemp = "UPDATE " + kvp.Value.sFlagFoundInOtherTable +
                                                 " SET " + kvp.Value.sKeyFieldForFlag + " = false";

                                            using (OleDbCommand cmd1 = new OleDbCommand())
                                            {
                                                cmd1.Connection = mcnn;
                                                cmd1.CommandText = strTemp;
                                                try
                                                {
                                                    cmd1.ExecuteNonQuery();
                                                }
                                                catch (Exception ex)
                                                {
                                                    MessageBox.Show(ex.Message + "(113)");
                                                }
                                            }//using (OleDbCommand cmd1 = new OleDbCommand())
                                        }//if (kvp.Value.bSuccessInExporting)
                                    }//else
                                }//if (rdr.HasRows == true)
                                else DisplayInfoMessageToForm(kvp.Value.sDisplayMessageOnProcessing, NO_RECORDS_PROCESSED);
                            }//if (rdr != null)
                            else MessageBox.Show("Error!  Unable to execute query! (111)");
                        }//using (rdr)
                    }//foreach (KeyValuePair<string,clsTable> kvp in dctTables)
                    // Closed only on this path; an exception leaving the try closes it in the
                    // catch below.
                    mcnn.Close();
                }//if(bConnToAccessDB)
                else foreach (KeyValuePair<string, clsTable> kvp in dctTables)
                    {
                        // With no database every table fails, so the summary shows this message
                        // and the caller keeps code 108.
                        kvp.Value.bSuccessInExporting = false;
                        kvp.Value.sProcessingMessages = "Unable to Open database.";
                    }//foreach (KeyValuePair<string, clsTable> kvp in dctTables)
                // Shown whenever the flag is non-zero at the end, whether from a debugging level
                // or from a state set during processing.
                if (mbytDebuggingFlag != NO_DEBUGGING)
                {
                    EnlargeFormForReadingMessages();
                    // After a server error only the failed tables are listed, with their messages;
                    // otherwise every table gets name, record count and messages.
                    if (mbytDebuggingFlag != CHURCH_RECEIVED_ERROR)
                        rtxtInfoDisplay.Text += "\nTable values\t\tRecord count\t\tProcessing Msgs\n";
                    int intNumOfSpaces = 20;
                    foreach (KeyValuePair<string, clsTable> kvp in dctTables)
                    {
                        // Names pad to at least 20 characters, or to their own length when longer.
                        if (kvp.Key.Length > 20)
                            intNumOfSpaces = kvp.Key.Length;
                        else intNumOfSpaces = 20;
                        if (mbytDebuggingFlag == CHURCH_RECEIVED_ERROR)
                        {
                            if (!kvp.Value.bSuccessInExporting)
                            {
                                rtxtInfoDisplay.Text += "The table " + kvp.Key + " failed processing...\n\t";
                                rtxtInfoDisplay.Text += kvp.Value.sProcessingMessages + "\n";
                            }
                        }
                        else
                        {
                            // iNumbOfRecordsProcessed only grows from successful batches.
                            rtxtInfoDisplay.Text += "\t" + kvp.Key.PadRight(intNumOfSpaces);
                            rtxtInfoDisplay.Text += "\t\t" + kvp.Value.iNumbOfRecordsProcessed;
                            rtxtInfoDisplay.Text += "\t\t" + kvp.Value.sProcessingMessages + "\n";
                        }
                        rtxtInfoDisplay.Refresh();
                    }//foreach (KeyValuePair<string,clsTable> kvp in dctTables)
                }//if (mbytDebuggingFlag != NO_DEBUGGING)
            }//try
            catch (Exception ex)
            {
                // Any other exception ends the run with 103, including spec parsing errors such as
                // a bad #RECS value.
                mintStopCode = 103;
                mcnn.Close();
                MessageBox.Show(ex.Message + " (103)");
            }
        }//public void Main()

        /// <summary>
        /// Writes the table key and SQL to the report at debugging levels 1 to 3 and, without a
        /// starting level, lists a failed upload; it returns an empty string in every path.
        /// </summary>
        private string DisplayDebuggingInfo(KeyValuePair<string, clsTable> kvp, string strSQLcommand)
        {
            string strResult = "";
            if (mbytDebuggingFlag != NO_DEBUGGING)
                EnlargeFormForReadingMessages();
            // The starting level is used because the current flag may already hold a state code.
            if (mbytDebuggingFlagStartValue == MESSAGE_BOX_DISPLAYED ||
                mbytDebuggingFlagStartValue == SLEEP_TIME_USED ||
                mbytDebuggingFlagStartValue == NO_STOPPING_UNTIL_END)
            {
                // Callers reporting a bad character or a cancel pass an empty SQL text, so only
                // the key shows.
                rtxtInfoDisplay.Text += kvp.Key + "\n\t";
                rtxtInfoDisplay.Text += strSQLcommand + "\n";    //To display added 10/09
                
                if (mbytDebuggingFlagStartValue == MESSAGE_BOX_DISPLAYED)
                {
                    MessageBox.Show("Press any key to continue");
                    return strResult;
                }
                else if (mbytDebuggingFlagStartValue == SLEEP_TIME_USED)
                {
                    rtxtInfoDisplay.Text += "\tSleeping " + mintWaitTime.ToString() + " Seconds...\n\n";
                    rtxtInfoDisplay.Refresh();
                    return strResult;
                }
            }//if (mbytDebuggingFlagStartValue is a debugging level)
            else if (mbytDebuggingFlag == CHURCH_RECEIVED_ERROR &&
                     !kvp.Value.bSuccessInExporting)
            {
                // Reached only when no debugging level was given and the current flag is the
                // server-error state.
                rtxtInfoDisplay.Text += kvp.Key + "\n\t";
                rtxtInfoDisplay.Text += "Failed uploading to server...\n";
                rtxtInfoDisplay.Refresh();
            }
            return strResult;
        }//private string DisplayDebuggingInfo(...)

        /// <summary>
        /// Restores the size saved in the constructor and recentres the window, then shows the
        /// report box and the Close button hidden in the designer.
        /// </summary>
        private void EnlargeFormForReadingMessages()
        {
            //Enlarge the form's size while debugging
            this.Height = mintFormStartingHeight;
            this.Width = mintFormStartingWidth;
            this.Location = new System.Drawing.Point((System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2,
                                                     (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2);
            // The designer hides both controls, so the report and the Close button stay invisible
            // until this runs.
            rtxtInfoDisplay.Visible = true;
            btnClose.Visible = true;
        }//private void EnlargeFormForReadingMessages()

        private void TransmitDataForm_Load(object sender, EventArgs e)
        {            
            //Allow the form to build quickly before any data is transmitted
            Application.DoEvents();
        }

        /// <summary>
        /// Runs the whole upload once the window is first shown, so the progress label is visible
        /// before the work blocks the UI thread.
        /// </summary>
        private void TransmitDataForm_Shown(object sender, EventArgs e)
        {
            // Without a debugging level DisplayInfoMessageToForm does not change the label, so
            // this text stays up for the whole run.
            if (mbytDebuggingFlag == NO_DEBUGGING)
            {
                lblMessage.Text = "Uploading your church information...";
                lblMessage.Refresh();
            }
            // Main blocks this thread, so the window only repaints through the explicit Refresh
            // calls.
            Main();

            //Close for users to view lblMessage
            if (mbytDebuggingFlag == NO_DEBUGGING)
                Close();
            else //User will review debugging information
            {
                // The form stays open because a debugging level or a processing state left the
                // flag non-zero; the user closes it with btnClose.
                this.LabelText = "Finished processing data!";
            }
        }

        /// <summary>
        /// The only way to close the review window, because the designer turns off the control box.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void lblMessage_Click(object sender, EventArgs e)
        {

        }
    }
}
