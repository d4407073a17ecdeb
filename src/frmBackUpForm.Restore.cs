/*
 * Restores backup ZIP files to the drive and keeps the backup form, its list view and the backup
 * history table in step with them. UnzipFileAndExtractEntities is the main path. It reads the
 * tab-separated comment written by CreateCommentForZipFile and sets a password when the ZIP
 * reports encryption. It then swaps in a restored database, merges finance tables, or extracts
 * photo entries, and every single entry goes through
 * ExtractSpecifiedEntryInTheZipFileToAppropriateLocation and its folder check. Form fields carry
 * state between these calls: bolAbortFlag halts later extractions once set,
 * bytComparisonBetweenBackupAndCurrentDatabase decides how the old database is set aside,
 * strBackupStatus holds a tab-separated result line, and dctImageDictionary lists the images with
 * their restore flags. RunProgressBar expects one setup call, whose result is the step interval,
 * before its per-file calls, each of which returns the counter for the next call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using System.Management;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.EnterpriseServices;
using System.Runtime.CompilerServices;

namespace BririMex
{
    public partial class frmBackUpForm : System.Windows.Forms.Form
    {

  
        /// <summary>
        /// Searches only the checked rows of lvRecordsInSelectedTable for the one whose SubItems[1]
        /// holds lngID as text, and stops at the first match. With an empty strNewFileName it
        /// selects and focuses that row and shows the record's name; with any other value it writes
        /// that value into the file-name column. The match is an exact string compare, so lngID 42
        /// matches "42" but not "042" or " 42", and an unchecked row is never found.
        /// </summary>
        private void UpdateListViewWithCorrectedImage(long lngID, string strNewFileName = "", byte bytOperation = 0, int intPointerToTable = 0)
        {
            for (int itm = 0; itm <= lvRecordsInSelectedTable.CheckedIndices.Count - 1; itm++)
            {
                // CheckedIndices gives each checked row's position in Items, so intIndex, not the
                // loop counter itm, addresses the row.
                System.Int32 intIndex = lvRecordsInSelectedTable.CheckedIndices[itm];
                if (strNewFileName == "")
                {
                    if (lvRecordsInSelectedTable.Items[intIndex].SubItems[1].Text == lngID.ToString())
                    {
                        lvRecordsInSelectedTable.Items[intIndex].Selected = true;
                        lvRecordsInSelectedTable.Items[intIndex].Focused = true;
                        // HideSelection is cleared so the highlight stays visible after focus
                        // leaves the list, for example while the message box below is open.
                        lvRecordsInSelectedTable.HideSelection = false;
                        lvRecordsInSelectedTable.Select();
                        lvRecordsInSelectedTable.Focus();

                        string strName2Report = "";
                        // Column positions are fixed: for Person rows SubItems[4] and SubItems[5]
                        // are joined with a space, and for any other table SubItems[4] is used
                        // alone. A row with fewer sub items than that throws here.
                        if (t2dCls.NameOfTableToPlaceIntoListView == "Person")
                        {
                            //Person
                            strName2Report = lvRecordsInSelectedTable.Items[intIndex].SubItems[4].Text + " " + lvRecordsInSelectedTable.Items[intIndex].SubItems[5].Text; //first name last name - hardwired
                        }
                        else
                        {
                            //church
                            strName2Report = lvRecordsInSelectedTable.Items[intIndex].SubItems[4].Text; //for church 1 = name
                        }

                        // Only the name is shown, and the break means a duplicate id among the
                        // checked rows is reported once.
                        MessageBox.Show(strName2Report);
                        break;
                    }
                }
                else
                {
                    if (lvRecordsInSelectedTable.Items[intIndex].SubItems[1].Text == lngID.ToString())
                    {
                        new TableToDisplayInListViewOfItsImagesClass(intPointerToTable);
                        // The target column is t2dCls.FileNameLocation + 1, so with
                        // FileNameLocation 3 the text goes into SubItems[4]. The row is changed in
                        // place and no other column is touched.
                        lvRecordsInSelectedTable.Items[intIndex].SubItems[t2dCls.FileNameLocation + 1].Text = strNewFileName;
                        break;
                    }
                }

            }
        }










        /// <summary>
        /// Inserts one row into the backup history table describing the file at
        /// clsEnvironmentVariableValues.DestinationLocation, together with the caller's hash,
        /// success, encryption and verification flags. The shared connection cnn is opened at the
        /// start and closed at the end, so it must be closed when this is called, because
        /// OleDbConnection.Open throws on a connection that is already open. A failing insert is
        /// shown with code 2149 and not rethrown, so the caller cannot tell from this method
        /// whether the row was written.
        /// </summary>
        private void UpdateBackUpHistoryTable(string strHashValue, bool bolSuccessFlag, bool bolEncrypted, bool bolVerified)
        {
            cnn.Open();
            using (OleDbCommand cmd = new OleDbCommand())
            {
                DateTime dtgNow = System.DateTime.Now;
                cmd.Connection = cnn;
                cmd.CommandText = clsEnvironmentVariableValues.SQL_Command4InsertingRecordIntoBackupHistoryTable();

                // The destination is split into two values: the default mode of
                // CombineOrSplitApartPaths gives the value stored as the backup location, and mode
                // 2 gives the value stored as the file name.
                string strLoc = CombineOrSplitApartPaths(clsEnvironmentVariableValues.DestinationLocation);
                string strName = CombineOrSplitApartPaths(clsEnvironmentVariableValues.DestinationLocation, null, 2);
                // Upper-casing the destination makes this test ignore case only if
                // ZIP_FILE_EXTENSION_FOR_MDB is itself upper case. Anything that does not end with
                // it is recorded as PHOTOS.
                string strType = clsEnvironmentVariableValues.DestinationLocation.ToUpper().EndsWith(ZIP_FILE_EXTENSION_FOR_MDB) ? "DATABASE" : "PHOTOS";

                // A path that already starts with \\ is stored as is. Otherwise its first three
                // characters, such as "E:\", are looked up in dctDriveInfo for the drive's UNC
                // form, and a drive missing from the dictionary leaves "Unknown".
                string strURI = "Unknown";
                if (clsEnvironmentVariableValues.DestinationLocation.StartsWith(@"\\"))
                {
                    // BackUp location has already been converted to UNC path
                    strURI = clsEnvironmentVariableValues.DestinationLocation;
                }
                else
                {
                    // BackUp location is on mapped drive and needs to be converted to UNC path
                    if (dctDriveInfo.ContainsKey(clsEnvironmentVariableValues.DestinationLocation.Substring(0, 3)))
                    {
                        strURI = dctDriveInfo[clsEnvironmentVariableValues.DestinationLocation.Substring(0, 3)].sUNC;
                    }
                }

                //Ensure that ZIP file name does not excees the 70 char limit of the strFilename field, by checking for length and substituting and error message
                if (strName.Trim().Length > 70)
                {
                    // The substitute text is 26 characters, well inside the limit. The length is
                    // measured after trimming, but a name that passes is stored untrimmed.
                    strName = "ERROR-NAME_TOO_LONG_TO_FIT";
                }

                // OleDb binds parameters by position, not by name, so this array's order must
                // match the order of the placeholders in the SQL from
                // SQL_Command4InsertingRecordIntoBackupHistoryTable; the @ names are only labels.
                // The time is passed as DateTime.ToString(), which is text in the current
                // culture's format. The upload flag and the final file hash come from state set
                // elsewhere.
                cmd.Parameters.AddRange(new OleDbParameter[]  { new OleDbParameter("@pUserBackingUp", clsEnvironmentVariableValues.SSBackUpUserID), 
                    new OleDbParameter("@pBackUpLocation", strLoc),
                    new OleDbParameter("@pBackUpFileName", strName), 
                    new OleDbParameter("@pURIBackUpLocation", strURI), 
                    new OleDbParameter("@pBackUpItem", strType),
                    new OleDbParameter("@pDBEncrypted", bolEncrypted), 
                    new OleDbParameter("@pVerified", bolVerified), 
                    new OleDbParameter("@pSuccessInBackingUp", bolSuccessFlag), 
                    new OleDbParameter("@pPostHashValue", strHashValue), 
                    new OleDbParameter("@pDTGBackUpMade", dtgNow.ToString()), 
                    new OleDbParameter("@pUploadedToWELVANIX", IsUploadedToWELVANIX), 
                    new OleDbParameter("@pComputerName", clsEnvironmentVariableValues.MachineName),
                    new OleDbParameter("@pBackupFileHash", clsEnvironmentVariableValues.HashValueOfFinalDestinationFile) }); 

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    SS_UI.DisplayMsg(ex.Message + "(2149)", SS_UI.Msg_Problem);
                }
            }
            // Close also runs after a failed insert, because the insert's exception is caught
            // inside the using block.
            cnn.Close();
        }




        /// <summary>
        /// Fills the database or photo restore panel, chosen by gbytViewingOption, with one
        /// backup's user, date and file, and marks the panel red when that file is not on disk. It
        /// also sets the caption and radio button that say whether this is the last backup:
        /// intPointer 0 or 10000 means the most recent one, and any other value means an older one.
        /// A null strLastBackedUpLocation leaves the location text box unchanged.
        /// </summary>
        private void UpdateLabelsForBackupFileInfo(string strUserID, DateTime dtgBackupDate, string strFullFileName, string strLastBackedUpLocation, int intPointer = 0)
        {
            Label lblTemp = null;
            RadioButton rdoTemp = null; //most recent
            RadioButton rdoTemp2 = null; //other files
            // Any viewing option other than photos falls back to the database group box and label
            // here, although the label updates below run only for the database and photo options.
            GroupBox grpTemp = (gbytViewingOption == OPTION_FOR_PHOTOS) ? grpRestorePhotoDetails : grpRestoreDBDetails;
            Label lblTemp2 = (gbytViewingOption == OPTION_FOR_PHOTOS) ? lblLastPhotosBackupFileFound : lblLastDBBackupFileFound;



            // The file is checked on every call. A backup still in history but since moved or
            // deleted gets a PaleVioletRed panel and a visible "NOT FOUND!!!" label; an existing
            // file gets clrGroupBox back and the label hidden.
            if (File.Exists(strFullFileName))
            {
                grpTemp.BackColor = clrGroupBox;
                lblTemp2.Visible = false;
                lblTemp2.Text = PREVIOUS_BACKUP_FOUND;
            }
            else
            {
                grpTemp.BackColor = System.Drawing.Color.PaleVioletRed;
                lblTemp2.Visible = true;
                lblTemp2.Text = "NOT FOUND!!!";
            }


            // The date text comes from DateTime.ToString(), so its format follows the current
            // culture; the user id and full file name are copied as given.
            if (gbytViewingOption == OPTION_FOR_DB)
            {
                if (strLastBackedUpLocation != null)
                {
                    txtLastDBBackedUpLocation.Text = strLastBackedUpLocation;
                }
                lblLastDBBackupDate.Text = dtgBackupDate.ToString().Trim();
                lblLastDBBackupUserID.Text = strUserID;
                lblLastDBBackupDestination.Text = strFullFileName;
                rdoTemp = rdoRestoreMostRecentDBBackup;
                rdoTemp2 = rdoListBoxShownByDateDB;
                lblTemp = lblDatabaseBackupFileInfoLabel;
            }
            else if (gbytViewingOption == OPTION_FOR_PHOTOS)
            {
                if (strLastBackedUpLocation != null)
                {
                    txtLastPhotosBackedUpLocation.Text = strLastBackedUpLocation;
                }
                lblLastPhotosBackupDate.Text = dtgBackupDate.ToString().Trim();
                lblLastPhotosBackupDestination.Text = strFullFileName;
                lblLastPhotosBackupUserID.Text = strUserID;
                rdoTemp = rdoRestoreMostRecentPhotoBackup;
                rdoTemp2 = rdoListBoxShownByDatePhoto;
                lblTemp = lblPhotosBackupFileInfoLabel;
            }

            // lblTemp stays null for any option other than database or photos, which leaves the
            // caption and radio buttons as they were.
            if (lblTemp != null)
            {
                string strDB = "Last Database Backup";
                string strPhotos = "Last Photos Backup";
                string strNotLastDBBackupCaption = "NOT The Last Database Backup";
                string strNotLastPhotosBackupCaption = "NOT The Last Photos Backup";
                string strLastBackupCaption = (gbytViewingOption == OPTION_FOR_DB) ? strDB : strPhotos;
                string strNotLastBackupCaption = (gbytViewingOption == OPTION_FOR_DB) ? strNotLastDBBackupCaption : strNotLastPhotosBackupCaption;

                // Example: intPointer 3 in database view gives "NOT The Last Database Backup" and
                // checks rdoListBoxShownByDateDB. intPointer 0 or 10000 gives "Last Database
                // Backup" and checks rdoRestoreMostRecentDBBackup.
                switch (intPointer)
                {
                    case 0:
                    case 10000:
                        lblTemp.Text = strLastBackupCaption;
                        break;
                    default:
                        lblTemp.Text = strNotLastBackupCaption;
                        break;
                }

                // The radio button is chosen from the caption just set, both sides using the same
                // variable, so caption and selection always agree.
                if (lblTemp.Text == strLastBackupCaption)
                {
                    rdoTemp.Checked = true;
                }
                else
                {
                    rdoTemp2.Checked = true;
                }

            }

        }



        /// <summary>
        /// Writes the ZIP comment as eight tab-separated fields: church name, recovery MDB backup
        /// name, database name, database full name, database GUID, user id, post-copy hash and file
        /// size. UnzipFileAndExtractEntities reads them back by position, using index 1 as the MDB
        /// entry name and index 2 as the database name. Inserting or reordering a field, or a tab
        /// inside any value, shifts every later field for that reader.
        /// </summary>
        private void CreateCommentForZipFile(string strPostCopyHashValue, ZipFile zipUtility, Dictionary<string, FileAttributesForFilesToBackUpClass> dctTempDict)
        {
            // A null backup name becomes an empty field instead of being left out, which keeps the
            // later fields at their positions.
            string strRecoverySSBackupNameMDB = (clsEnvironmentVariableValues.GetSSBackupNameForMDB == null) ? "" : clsEnvironmentVariableValues.GetSSBackupNameForMDB;
            string strSize = "0";

            // Only a database backup records a size, read from dctSSDBDictionary under the current
            // database name, which must be a key there. Every other option stores "0".
            if (gbytViewingOption == OPTION_FOR_DB)
            {
                strSize = (dctSSDBDictionary[clsEnvironmentVariableValues.SSDatabaseName].lngFileSize).ToString();
            }
            zipUtility.Comment = clsEnvironmentVariableValues.ChurchName + "\t"
                       + strRecoverySSBackupNameMDB + "\t"
                       + clsEnvironmentVariableValues.SSDatabaseName + "\t"
                       + clsEnvironmentVariableValues.SSDatabaseFullName + "\t"
                       + clsEnvironmentVariableValues.SSDataBaseGuidID + "\t"
                       + clsEnvironmentVariableValues.SSBackUpUserID + "\t"
                       + strPostCopyHashValue + "\t"
                       + strSize;
        }




        /// <summary>
        /// Appends a ZIP file's comment and DotNetZip's Info summary to rtxtTemp and returns the
        /// comment. Nothing is cleared, so repeated calls add up in the box. For a missing file it
        /// appends a not-found note, says whether the mode 1 part of the path exists as a
        /// directory, and returns an empty string. An empty result can therefore mean a missing
        /// file or a ZIP with no comment.
        /// </summary>
        private string RetrieveCommentsFromZipFile(RichTextBox rtxtTemp, string strFileNameToGetCommentsFrom)
        {
            string strComment = "";
            if (!File.Exists(strFileNameToGetCommentsFrom))
            {
                rtxtTemp.Text = rtxtTemp.Text + "\n\nUNABLE TO FIND FILE " + strFileNameToGetCommentsFrom + "\n";
                string strDir = CombineOrSplitApartPaths(strFileNameToGetCommentsFrom, null, 1);
                if (Directory.Exists(strDir))
                {
                    rtxtTemp.Text = rtxtTemp.Text + "\tHowever, the directory " + strDir + " exists!" + "\n";
                }
                else
                {
                    rtxtTemp.Text = rtxtTemp.Text + "\tDirectory " + strDir + " Not found!" + "\n";
                }
            }
            else
            {

                // The ZipFile is disposed when the using block ends, which releases the file
                // before the method returns.
                using (ZipFile zip = ZipFile.Read(strFileNameToGetCommentsFrom))
                {
                    //this is a comment, it does not mean version shown is version of ZIP file
                    rtxtTemp.Text += zip.Comment;
                    rtxtTemp.Text += "\n\nInfo\n";
                    rtxtTemp.Text += zip.Info;
                    rtxtTemp.Text += "\n\nInfo by item:\n\t";
                    strComment = zip.Comment;
                }
            }

            return strComment;
        }

   

        /// <summary>
        /// Extracts one entry into strBaseDirectory after checking that the drive is known, has
        /// room, and that the entry's path stays inside the folder. It returns true only when
        /// extraction succeeded and bolAbortFlag is clear. bolAbortFlag is a form field, set for an
        /// unknown drive, an unusable base directory, too little space or a wrong password. Once it
        /// is set, every later call skips extraction and returns false, which is how the callers'
        /// loops stop. An entry pointing outside the folder or any other extraction error returns
        /// false without setting it.
        /// </summary>
        private bool ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(ZipEntry eZipped, string strBaseDirectory, bool bolSplitApartBaseDir = true)
        {
            // bolPassFail starts true and each failure below clears it. The free space stays 0
            // when the drive lookup fails, but the abort check comes before it is compared.
            bool bolPassFail = true;
            string strTempMsg = null;
            long lngFreeDiskSpace = 0;
            //a bare drive letter gets a trailing backslash
            if (strBaseDirectory.Trim().Length == 2)
            {
                strBaseDirectory += @"\";
            }


            try
            {
                // Free space is looked up by the first three characters, for example "C:\" from
                // "C:\Photos". A key missing from dctDriveInfo aborts with message 2123.
                if (dctDriveInfo.ContainsKey(strBaseDirectory.Substring(0, 3)))
                {
                    lngFreeDiskSpace = dctDriveInfo[strBaseDirectory.Substring(0, 3)].di.AvailableFreeSpace;
                }
                else
                {
                    // abort - this should never happen
                    bolAbortFlag = true;
                    strTempMsg = "The drive letter " + strBaseDirectory.Substring(0, 3) + " not found in dictionary! Program will abort. (2123)";
                }
            }
            catch (Exception)
            {
                bolAbortFlag = true;
                if (strBaseDirectory == null)
                {
                    strTempMsg = "Base directory is equal to null! Program will abort. (2124)";
                }
                else
                {
                    strTempMsg = "Base directory is equal to '" + strBaseDirectory + "'! Program will abort. (2125)";
                }
            }

            if (!bolAbortFlag)
            {
                // A margin of 32,000 bytes is kept beyond the entry's uncompressed size. An entry
                // of 1,000,000 bytes needs more than 1,032,000 bytes free; otherwise the restore
                // aborts with message 2117.
                if (eZipped.UncompressedSize + 32000 < lngFreeDiskSpace)
                {

                    // The name is stripped only when bolSplitApartBaseDir is true and the base
                    // path ends with the entry's name, compared without case. This lets a caller
                    // pass either a folder or the full path of the target file.
                    if (bolSplitApartBaseDir && strBaseDirectory.ToUpper().EndsWith(eZipped.FileName.ToUpper()))
                    {
                        //strip out the file name from the base directory
                        strBaseDirectory = CombineOrSplitApartPaths(strBaseDirectory, null, 1);
                    }

                    // Extraction is refused when the entry name, joined to the folder, resolves
                    // outside it. This returns false but does not set bolAbortFlag, so a loop over
                    // entries carries on.
                    if (!EntryStaysInsideFolder(strBaseDirectory, eZipped.FileName))
                    {
                        MessageBox.Show("The entry " + eZipped.FileName + " points outside of " + strBaseDirectory + " and was not restored.");
                        return false;
                    }

                    try
                    {
                        // OverwriteSilently replaces an existing file of the same name without
                        // asking. The photo restore keeps a .prior copy of the old file for that
                        // reason.
                        eZipped.Extract(strBaseDirectory, ExtractExistingFileAction.OverwriteSilently);
                        bolPassFail = true;
                    }
                    catch (BadPasswordException)
                    {
                        MessageBox.Show("Error!  Contact WELVANIX problem with backup file! (2115)");
                        bolPassFail = false;
                        bolAbortFlag = true; // bad password - either a corrupt zip file or a program issue - abort
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "- Filename = " + eZipped.FileName  + " (2116)");
                        bolPassFail = false;
                    }
                }
                else
                {
                    MessageBox.Show("Not enough space to restore " + eZipped.FileName + "(2117)");
                    bolPassFail = false;
                    bolAbortFlag = true; // no room abort
                }
            }
            else if (bolAbortFlag && strTempMsg != null)
            {
                // The message is shown only when this call set the abort. An abort left from an
                // earlier call has no message here and ends silently with false.
                SS_UI.DisplayMsg(strTempMsg, SS_UI.Msg_Problem);
            }


            // A set abort flag means nothing was extracted, so it is a failure too.
            return bolPassFail && !bolAbortFlag;
        }

        /// <summary>
        /// Decides whether an entry name, joined to the base folder, stays inside it once both
        /// paths are made absolute. The base gets a trailing separator so that "C:\Data" is not
        /// matched by a target in "C:\Data2". Example: base "C:\Data" and entry "..\x.jpg" resolve
        /// to "C:\x.jpg", which does not start with "C:\Data\", so the result is false; a rooted
        /// entry name replaces the base in Path.Combine and fails the same way. Case is ignored,
        /// and any exception from an invalid path counts as outside.
        /// </summary>
        private static bool EntryStaysInsideFolder(string strBaseDirectory, string strEntryName)
        {
            try
            {
                string strBase = Path.GetFullPath(strBaseDirectory);
                if (!strBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    strBase += Path.DirectorySeparatorChar;
                }
                string strTarget = Path.GetFullPath(Path.Combine(strBase, strEntryName));
                return strTarget.StartsWith(strBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Restores from the ZIP at strFileToRestore according to bytCode and returns whether the
        /// restore succeeded. For the database and finance codes it first extracts the database
        /// entry named in the comment into SSDatabasePath and checks it against the stored hash. It
        /// then either swaps the database in or merges its finance tables. For the photo codes it
        /// extracts image entries into their folders. Results go to strBackupStatus, log files and
        /// message boxes, and an exception is shown with code 2146 while bolFlag keeps its value at
        /// that point.
        /// </summary>
        private bool UnzipFileAndExtractEntities(byte bytCode, string strPotentialSingleFileToRestore, string strFileToRestore, string strBaseDir = "")
        {
            //strBsaeDir is an optional base directory that can be passed in
            //in addition, the strPotentialSingleFile was a way to generalize an approach where a single file 
            //can be restored from within a ZIP file; but, this has not been implmeneted
            int intImagesToRestore = 0;
            // intCntr counts files found on disk after extraction and is compared with
            // intImagesToRestore at the end to pick the message.
            int intCntr = 0;
            VelroLor welvanix = new VelroLor();
            // bolFlag starts false, so the database and finance path goes on only if the
            // extraction sets it and the hash check leaves it set.
            bool bolFlag = false;

            // The finance option shares the database progress bar; every other viewing option uses
            // the photo bar.
            ProgressBar pgbTemp = (gbytViewingOption == OPTION_FOR_DB || gbytViewingOption == OPTION_FOR_FINANCE) ? prgRestoreDatabase : prgRestorePhotos;

            try
            {

                using (ZipFile zip = ZipFile.Read(strFileToRestore))
                {
                    string strDatabaseNameInBackup = "";
                    string strMDBInTheZipFile = "";
                    if (bytCode == OPTION_FOR_DB || bytCode == OPTION_FOR_FINANCE)
                    {
                        // The comment is split on tabs in the field order of
                        // CreateCommentForZipFile. Fewer than three fields leaves both the entry
                        // name and the database name empty.
                        string[] strCommentFields = zip.Comment.Split('\t');
                        if (Enumerable.Count(strCommentFields) > 2)
                        {
                            strMDBInTheZipFile = strCommentFields[1];
                            strDatabaseNameInBackup = strCommentFields[2];
                        }
                        else
                        {
                            strMDBInTheZipFile = "";
                            strDatabaseNameInBackup = "";
                        }
                        // Option 3 never opens the database, so the password is made from the
                        // GUID that the backup's comment carries.
                        if (gbytViewingOption == 3 && strCommentFields.Length > (int)ZipFileStructureOffsets.SSGUID)
                        {
                            clsEnvironmentVariableValues.SSDataBaseGuidID = strCommentFields[(int)ZipFileStructureOffsets.SSGUID];
                        }

                        string zipinfo = zip.Info;
                        // Encryption is read from DotNetZip's Info text. For example, "Encrypted?:
                        // True" anywhere passes the first test. "Encrypted?:    True" with extra
                        // spaces passes neither exact test, so the fallback looks at the last
                        // "ENCRYPTED?:" label, takes at most 24 characters up to the newline, and
                        // searches them for TRUE.
                        if (zipinfo.ToUpper().Contains("ENCRYPTED?: TRUE"))
                        {
                            //Encrypted
                            string strPSWD = NewTest01();
                            // Setting Password before any entry is extracted lets the extractions
                            // below decrypt. The same password from NewTest01 applies to every
                            // entry.
                            zip.Password = strPSWD;
                            zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                        }
                        else if (!zipinfo.ToUpper().Contains("ENCRYPTED?: FALSE"))
                        {
                            int intEncPos = zipinfo.ToUpper().LastIndexOf("ENCRYPTED?:");
                            int intEncryptedFieldLength = zipinfo.IndexOf('\n', intEncPos) - intEncPos;
                            if (intEncryptedFieldLength > 24) { intEncryptedFieldLength = 24;}

                            if (zipinfo.Substring(intEncPos, intEncryptedFieldLength).ToUpper().IndexOf("TRUE") > -1)
                            {
                                string strPSWD = NewTest01();
                                zip.Password = strPSWD;
                                zip.Encryption = EncryptionAlgorithm.WinZipAes256;
                            }
                        }

                        ZipEntry z = zip[strMDBInTheZipFile];

                        pgbTemp.Visible = true;
                        // Progress goes in quarters: 25 before extraction, 50 after it, 75 after
                        // the hash check, and 100 once the whole restore succeeds.
                        pgbTemp.Value = 25;
                        pgbTemp.Refresh();
                        // The entry is extracted without splitting into SSDatabasePath under its
                        // own name from comment field 1. strTempDBName is where the code then
                        // expects it.
                        bolFlag = ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(z, clsEnvironmentVariableValues.SSDatabasePath, false);
                        string strTempDBName = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strMDBInTheZipFile, 1);

                        // comparison from backup to restore (currently loaded db):
                        // 2 - same name, same GUID - only write over current database
                        // 3 - same GUID, different name, therefore change over renaming old DB
                        // 4 - same name, different GUID
                        bytComparisonBetweenBackupAndCurrentDatabase += System.Convert.ToByte((strDatabaseNameInBackup.ToUpper() == clsEnvironmentVariableValues.SSDatabaseName.ToUpper()) ? 0 : 1);

                        // The line above adds 1 to bytComparisonBetweenBackupAndCurrentDatabase
                        // only when the database names differ, ignoring case. Because it adds
                        // instead of assigning, the field's value before this call is part of the
                        // result, and that sum picks the branch in the database case. The restored
                        // file must exist and the extraction must have succeeded; & evaluates both
                        // sides.
                        if (File.Exists(strTempDBName) & bolFlag)
                        {
                            // HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE names an entry holding stored
                            // hashes. When it is absent, or yields an empty hash for the MDB, the
                            // restored file is accepted without comparison. Only a non-empty
                            // mismatch fails the restore, with message 2118.
                            z = zip[HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE];
                            pgbTemp.Value += 25;
                            pgbTemp.Refresh();
                            if (z != null)
                            {
                                string strPostCopyHashValue = welvanix.GetHashValueForFile(strTempDBName, true); //check the MDB file   
                                string strOriginalCopyHashValue = GetHashValueFromBackup(z, strMDBInTheZipFile);
                                if (strOriginalCopyHashValue != strPostCopyHashValue && strOriginalCopyHashValue != "")
                                {
                                    bolFlag = false;
                                    MessageBox.Show("There appears to be a problem with the restoration of the database.  Please contact WELVANIX! (2118)");
                                }
                            }

                            pgbTemp.Value += 25;
                            pgbTemp.Refresh();
                        }
                        else
                        {
                            bolFlag = false;
                        }
                    }

                    // restoration was split apart into restoring databases and restoring photos
                    // in this routine, aside from the database related functions, only restoring photos occurs and bolFlag
                    // is used as a flag to determine if the database restoration occured
                    if (bolFlag || gbytViewingOption == OPTION_FOR_PHOTOS)
                    {
                        // In the photo view bolFlag is forced true here even though no database
                        // step ran, so each case below starts from success and clears it on
                        // failure.
                        bolFlag = true;
                        if (bytCode == OPTION_FOR_PHOTOS && rdoRestoreAllImagesInZipFileEvenIfNotInDB.Checked)
                        {
                            // "Restore all images in zip" overrides a photo restore's code, so every
                            // entry is extracted; a database or finance restore keeps its own.
                            bytCode = OPTION_FOR_ALL_NON_DB_TABLES_THAT_EITHER_CONTAIN_IMAGE_OR_LINK_TO_IMAGE;
                        }

                        // bolAllRestored, lngFilesToRestore and strValue are declared in the
                        // photos section. A switch block is a single scope in C#, so the later
                        // all-entries section reuses those declarations and must assign them
                        // itself before use.
                        switch (bytCode)
                        {

                            case OPTION_FOR_DB:
                                string strRenamedExistingDatabase;

                                // The current database is normally moved aside to
                                // MDB_PRIORDB_GENERIC_NAME in its folder. An older file with that
                                // name is deleted first. If the current database itself has that
                                // name, ignoring case, it is kept and a date-stamped name is used
                                // instead, so the live file is never deleted here.
                                string strFilenameToSaveOldDatabaseAs = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, MDB_PRIORDB_GENERIC_NAME);

                                //State Data Record 
                                //DATABASE	   0	   Success=1 Failure=0	  Filename if Success
                                strBackupStatus = "RESTORE DATABASE\t0\t" + strDatabaseNameInBackup;

                                if (File.Exists(strFilenameToSaveOldDatabaseAs))
                                {
                                    try
                                    {
                                        if (clsEnvironmentVariableValues.SSDatabaseFullName.ToUpper() != strFilenameToSaveOldDatabaseAs.ToUpper())
                                        {
                                            File.Delete(strFilenameToSaveOldDatabaseAs);
                                        }
                                        else
                                        {
                                            strFilenameToSaveOldDatabaseAs = CombineOrSplitApartPaths(CombineOrSplitApartPaths(strFilenameToSaveOldDatabaseAs), CreateNameFromDate(".MDB", true, true)) + ".MDB";
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                        SS_UI.DisplayMsg("***need error info***1473 - " + ex.Message, SS_UI.Msg_Problem);
                                    }
                                }

                                try
                                {
                                    // Code 3 (same GUID, different name) sets the old database
                                    // aside under its own base name plus a date stamp and ".MDB",
                                    // for example MYDATA followed by the stamp, instead of the
                                    // generic name.
                                    if (bytComparisonBetweenBackupAndCurrentDatabase == 3)
                                    {
                                        strFilenameToSaveOldDatabaseAs = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabaseName, SPLIT_FILENAME_FROM_EXTENSION);
                                        strFilenameToSaveOldDatabaseAs = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strFilenameToSaveOldDatabaseAs);
                                        strFilenameToSaveOldDatabaseAs += CreateNameFromDate(".MDB", true, true) + ".MDB";
                                    }

                                    // Code 4 (same name, different GUID) does not move the current
                                    // file here. Its destination below is built from the same
                                    // name, so it exists at that point and is renamed with a date
                                    // stamp by the step that follows.
                                    if (bytComparisonBetweenBackupAndCurrentDatabase != 4)
                                    {
                                        //save away the old database being restored
                                        File.Move(clsEnvironmentVariableValues.SSDatabaseFullName, strFilenameToSaveOldDatabaseAs);
                                    }

                                    string strTempDatabaseName = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strMDBInTheZipFile);

                                    //actual destination database 
                                    string strRestoredDatabaseDestination = "";

                                    //now write out the newly restored file from the backup to the database path
                                    if (bytComparisonBetweenBackupAndCurrentDatabase == 2)
                                    {
                                        // Only code 2 targets SSDatabaseFullName directly, and
                                        // that file was moved away above, so nothing is in the
                                        // way. Every other code writes to SSDatabasePath joined
                                        // with the database name from the backup's comment.
                                        strRestoredDatabaseDestination = clsEnvironmentVariableValues.SSDatabaseFullName;
                                    }
                                    else
                                    {
                                        strRestoredDatabaseDestination = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strDatabaseNameInBackup);
                                    }

                                    // A file already at the destination is renamed with a date
                                    // stamp, not deleted, before the restored file moves in.
                                    if (File.Exists(strRestoredDatabaseDestination))
                                    {
                                        //rename the current file being moved over
                                        strRenamedExistingDatabase = CombineOrSplitApartPaths(strRestoredDatabaseDestination, SPLIT_FILENAME_FROM_EXTENSION) + CreateNameFromDate(".MDB", false, true) + ".MDB";
                                        File.Move(strRestoredDatabaseDestination, strRenamedExistingDatabase);
                                    }


                                    // The extracted copy is moved, not copied, so it no longer
                                    // exists under its extracted name afterwards. Success is
                                    // recorded as soon as the move finishes.
                                    File.Move(strTempDatabaseName, strRestoredDatabaseDestination);
                                    strBackupStatus = "RESTORE DATABASE\t1\t" + strDatabaseNameInBackup;

                                    // A restore under a different name needs the ini file pointed
                                    // at the new database. The status reads success whether or not
                                    // ChangeIniFile succeeds, and only a message tells the user it
                                    // failed.
                                    if (strDatabaseNameInBackup.ToUpper() != clsEnvironmentVariableValues.SSDatabaseName.ToUpper())
                                    {
                                        //the database names are different, write a new ini file
                                        if (ChangeIniFile(strDatabaseNameInBackup))
                                        {
                                            //Success
                                            strBackupStatus = "RESTORE DATABASE\t1\t" + strDatabaseNameInBackup;
                                        }
                                        else
                                        {
                                            strBackupStatus = "RESTORE DATABASE\t1\t" + strDatabaseNameInBackup;
                                            MessageBox.Show("Unable to modify the Staff8.ini file and it is still pointing to the old database of " + clsEnvironmentVariableValues.SSDatabaseName + " to the freshly restored database of " + strDatabaseNameInBackup);
                                        }
                                    }
                                }
                                catch (System.Exception ex)
                                {
                                    // Any exception while moving files sets the status to 0. Files
                                    // already moved before the exception stay where they were
                                    // moved.
                                    SS_UI.DisplayMsg("***need error info***1474 - " + ex.Message, SS_UI.Msg_Problem);
                                    strBackupStatus = "RESTORE DATABASE\t0\t" + strDatabaseNameInBackup;
                                }


                                //Remove the ldb file
                                string strFile2RemoveTemp = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, clsEnvironmentVariableValues.SSDatabaseName.Substring(0, clsEnvironmentVariableValues.SSDatabaseName.Length - 3) + "LDB");
                                // The .LDB lock file name is formed by replacing the last three
                                // characters of the current database name, so DATA.MDB gives
                                // DATA.LDB. It is removed whether or not the restore succeeded.
                                if (File.Exists(strFile2RemoveTemp))
                                {
                                    try
                                    {
                                        File.Delete(strFile2RemoveTemp);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        SS_UI.DisplayMsg("***need error info***1473 - " + ex.Message, SS_UI.Msg_Problem);
                                    }
                                }

                                if (strBackupStatus.StartsWith("RESTORE DATABASE\t1"))
                                {
                                    // Only a successful database restore sets bolExitProgram; the
                                    // finance and photo cases leave it alone.
                                    bolExitProgram = true;
                                }

                                break;

                            case OPTION_FOR_FINANCE:
                                string strProgramMessage = "";
                                bool bolModifedOk = false;


                                // The merge takes the current database and the MDB extracted
                                // above. bolModifedOk is passed by value as false, and any text
                                // placed in strProgramMessage is shown on failure with code 2111
                                // appended.
                                bolFlag = welvanix.MergeFinanceTablesFromTwoDatabases(clsEnvironmentVariableValues.SSDatabaseFullName, CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strMDBInTheZipFile), bolModifedOk, ref strProgramMessage);

                                if (!bolFlag)
                                {
                                    strProgramMessage += "(2111)";
                                    strBackupStatus = "RESTORE FINANCE ONLY\t0\t" + strDatabaseNameInBackup;
                                    SS_UI.DisplayMsg(strProgramMessage, SS_UI.Msg_Problem);
                                }
                                else
                                {
                                    //1 - SUCCESS
                                    strBackupStatus = "RESTORE FINANCE ONLY\t1\t" + strDatabaseNameInBackup;
                                    // On success the button caption becomes FINISHED and
                                    // chkCheckOutFinance is cleared.
                                    btnRestoreFinanceOnly.Text = "FINISHED";
                                    chkCheckOutFinance.Checked = false;
                                }
                                break;

                            case OPTION_FOR_PHOTOS:
                            // bolFlag is cleared by any failed extraction, and bolAllRestored by
                            // any flagged file that is present in the ZIP but still missing
                            // afterwards.
                            bolFlag = true;
                            bool bolAllRestored = true;

                            long lngFilesToRestore = 0;
                            // The value returned by FlipFlagInAllDctImageDictionary is used as the
                            // number of files to restore. It feeds the progress bar and decides
                            // whether the loop runs at all; inside the loop only entries with
                            // bolRestoreThisFile set are handled.
                            lngFilesToRestore = FlipFlagInAllDctImageDictionary(true, 1);
                            // The issue log is opened for appending with ASCII encoding, so each
                            // restore adds a dated section to SSRestorePhotosIssues.txt in the
                            // database folder. Non-ASCII characters in file names are written as
                            // '?'.
                            using (StreamWriter stmErrorLog = new StreamWriter(CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, "SSRestorePhotosIssues.txt"), true, System.Text.Encoding.ASCII))
                            {
                                stmErrorLog.WriteLine("Restored photos on " + DateTime.Now.ToLongDateString());

                                if (lngFilesToRestore != 0)
                                {
                                    int intMod;

                                    // The first call is the progress bar's setup, and its result
                                    // becomes intMod, the step interval. intCntrb then carries the
                                    // per-file counter from call to call.
                                    intMod = RunProgressBar(lngFilesToRestore, 0, 0, pgbTemp, OPTION_FOR_PHOTOS);
                                    int intCntrb = 1;

                                    List<string> lstNotRestored = new List<string>();
                                    List<string> lstMissingFromBackup = new List<string>();
                                    List<string> lstMissingEverywhere = new List<string>();
                                    List<string> lstNotMovedAside = new List<string>();

                                    // Each issue list is paired with the heading it is logged
                                    // under after the loop. The dictionary holds the same list
                                    // objects, so entries added in the loop appear in the log.
                                    Dictionary<string, List<string>> dctIssueLists = new Dictionary<string, List<string>>();
                                    dctIssueLists.Add("These files could not be restored:", lstNotRestored);
                                    dctIssueLists.Add("These files were missing from backup:", lstMissingFromBackup);
                                    dctIssueLists.Add("These files did not exist on the drive and also did not exist in the backup:", lstMissingEverywhere);
                                    dctIssueLists.Add("These files could not be deleted:", lstNotMovedAside);



                                    foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> kvp in dctImageDictionary)
                                    {
                                        if (kvp.Value.bolRestoreThisFile)
                                        {

                                            intImagesToRestore += 1;
                                            intCntrb = RunProgressBar(lngFilesToRestore, intMod, intCntrb, pgbTemp);

                                            // The entry is looked up by the dictionary key, so the
                                            // key must equal the entry's name in the ZIP for the
                                            // file to be found.
                                            ZipEntry eEachZippedFile = zip[kvp.Key];

                                            if (eEachZippedFile != null) //file found in ZIPFile        
                                            {
                                                string strPriorImage = kvp.Value.strFileNameAndLocation + ".prior";
                                                try
                                                {
                                                    // The old file is set aside before extraction and
                                                    // deleted once the extracted one stands in its place;
                                                    // when extraction leaves nothing there, it is put back.
                                                    // If setting it aside fails, the name is logged, and
                                                    // extraction still tries to overwrite it.
                                                    if (File.Exists(kvp.Value.strFileNameAndLocation))
                                                    {
                                                        File.Move(kvp.Value.strFileNameAndLocation, strPriorImage);
                                                    }
                                                }
                                                catch (System.Exception)
                                                {
                                                    // A file that could not be moved to .prior is listed
                                                    // under the "could not be deleted" heading.
                                                    // Extraction then tries to overwrite it in place.
                                                    lstNotMovedAside.Add(kvp.Key);
                                                }

                                                // The entry is extracted into the folder of the
                                                // file's recorded location under the entry's own
                                                // name. The checks below on strFileNameAndLocation
                                                // rely on that name matching the recorded file name.
                                                bool bolContinueFlag = ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(eEachZippedFile, CombineOrSplitApartPaths(kvp.Value.strFileNameAndLocation, null, 1), false);
                                                if (File.Exists(strPriorImage) && !File.Exists(kvp.Value.strFileNameAndLocation)) File.Move(strPriorImage, kvp.Value.strFileNameAndLocation);
                                                else if (File.Exists(strPriorImage)) File.Delete(strPriorImage);

                                                // An abort (no room, bad password, unknown drive)
                                                // ends the whole loop. Any other failure only clears
                                                // bolFlag, and the next image is tried.
                                                if (bolAbortFlag)
                                                {
                                                    bolFlag = false;
                                                    break;   // abort loop
                                                    
                                                }
                                                else if (!bolContinueFlag)
                                                {
                                                    bolFlag = false;  //keep going
                                                }


                                                // Success is judged by the extraction and the file
                                                // existing afterwards. Its size and hash are refreshed
                                                // so the dictionary matches the drive.
                                                if (bolContinueFlag && File.Exists(kvp.Value.strFileNameAndLocation))
                                                {
                                                    ++intCntr;
                                                    kvp.Value.lngFileSize = GetFileSize(kvp.Value.strFileNameAndLocation);
                                                    kvp.Value.strHashValue = welvanix.GetHashValueForFile(kvp.Value.strFileNameAndLocation, true);
                                                }
                                                else
                                                {
                                                    lstNotRestored.Add(kvp.Key);
                                                    bolAllRestored = false;
                                                }


                                            }
                                            else if (kvp.Value.lngFileSize == -1)
                                            {
                                                // Entries missing from the ZIP are sorted by
                                                // lngFileSize. A size of -1 puts them under the
                                                // heading for files missing from both the drive and
                                                // the backup, and any other size under missing from
                                                // backup. Neither case clears bolAllRestored or
                                                // bolFlag.
                                                lstMissingEverywhere.Add(kvp.Key);
                                            }
                                            else
                                            {
                                                lstMissingFromBackup.Add(kvp.Key);
                                            }
                                        }
                                    }

                                    // Every heading is written, including those whose list is
                                    // empty.
                                    foreach (KeyValuePair<string, List<string>> kvpIssueList in dctIssueLists)
                                    {
                                        stmErrorLog.WriteLine(kvpIssueList.Key);
                                        foreach (var item in kvpIssueList.Value)
                                        {
                                            stmErrorLog.WriteLine("\t" + item);
                                        }
                                    }
                                }
                                else
                                {
                                    stmErrorLog.WriteLine("No Photos to restore");
                                    // With nothing flagged, the missing-and-different option still
                                    // counts the entries whose size is -1. The "No files are
                                    // different or missing!" message therefore appears only when
                                    // none of them is missing from the drive.
                                    if (gbytViewingOption == OPTION_FOR_PHOTOS && rdoRestoreMissingAndDifferentImages.Checked && intImagesToRestore == 0)
                                    {
                                        foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> kvp in dctImageDictionary)
                                        {
                                            if (kvp.Value.lngFileSize == -1)
                                            {
                                                intImagesToRestore++;
                                            }
                                        }
                                    }

                                    

                                    if (intImagesToRestore == 0)
                                    {
                                        MessageBox.Show("No files are different or missing!");
                                    }
                                }
                            }
                            // strValue records which restore option was used: the text of
                            // rdoRestoreAllImages by default, or the missing-and-different or
                            // only-missing option when one is checked. Status 1 needs both
                            // bolAllRestored and bolFlag. When there was nothing to restore, the
                            // status is 0 with an explanation instead of the option text.
                            string strValue = rdoRestoreAllImages.Text;
                            if (rdoRestoreMissingAndDifferentImages.Checked)
                            {
                                strValue = rdoRestoreMissingAndDifferentImages.Text;
                            }
                            else if (rdoRestoreOnlyMissingImages.Checked)
                            {
                                strValue = rdoRestoreOnlyMissingImages.Text;
                            }

                            if (bolAllRestored & bolFlag)
                            {
                                strBackupStatus = "RESTORE PHOTOS\t1\t" + strValue;
                            }
                            else if (intImagesToRestore != 0)
                            {
                                strBackupStatus = "RESTORE PHOTOS\t0\t" + strValue;
                            }
                            else
                            {
                                strBackupStatus = "RESTORE PHOTOS\t0\tNo Files Selected to be restored or not in backup!";
                            }
                            break;

                        case OPTION_FOR_ALL_NON_DB_TABLES_THAT_EITHER_CONTAIN_IMAGE_OR_LINK_TO_IMAGE:
                            //restores every file in the zip file, even those not linked in the database

                            bolFlag = true;
                            bolAllRestored = true;

                            using (StreamWriter stmErrorLog = new StreamWriter(CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, RESTORATION_HISTORY_FILE), true, System.Text.Encoding.ASCII))
                            {
                                // This case appends ASCII text to RESTORATION_HISTORY_FILE, not to
                                // the photo issue log, starting with the current time.
                                stmErrorLog.WriteLine("Starting restoring all files in zip file at " + DateTime.Now.ToString());

                                string strDatabasePath;
                                strDatabasePath = clsEnvironmentVariableValues.SSDatabasePath;
                                // The total is zip.Count, which includes the hash listing. The
                                // progress call comes before that entry is skipped, so the listing
                                // still advances the bar by one step.
                                lngFilesToRestore = zip.Count;

                                int intMod;

                                intMod = RunProgressBar(lngFilesToRestore, 0, 0, pgbTemp, OPTION_FOR_PHOTOS);
                                int intCntrb = 1;

                                // intCntr restarts at 0, so only files found after this case's
                                // extractions are counted.
                                intCntr = 0;

                                foreach (ZipEntry eEachZippedFile in zip)
                                {
                                    intCntrb = RunProgressBar(lngFilesToRestore, intMod, intCntrb, pgbTemp);
                                    // The hash listing is not a file of the church.
                                    if (eEachZippedFile.FileName.ToUpper() == HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE.ToUpper()) continue;

                                    // The ZIP name is looked up upper-cased, so only upper-case
                                    // keys in dctImageDictionary match. A known name goes back to
                                    // the folder of its recorded location.
                                    if (dctImageDictionary.ContainsKey(eEachZippedFile.FileName.ToUpper()))
                                    {
                                        strBaseDir = CombineOrSplitApartPaths(dctImageDictionary[eEachZippedFile.FileName.ToUpper()].strFileNameAndLocation, null, 1);
                                    }
                                    else
                                    {
                                        // An unknown name gets a folder from its prefix. Each
                                        // entry of strInitialFileNameCharacters is tried against
                                        // the upper-cased name and against the name without its
                                        // first character, and the first match picks that table's
                                        // folder under the database path from
                                        // strTablesWithImagesToZipUp. With a prefix such as "P",
                                        // both "P12.JPG" and "xP12.JPG" match. A name matching no
                                        // prefix goes to the EMail table's folder, and every
                                        // unknown name is logged.
                                        string strTempCode2 = eEachZippedFile.FileName.Substring(1).ToUpper();
                                        strBaseDir = strDatabasePath;
                                        for (int intIterateThroughTables = 0; intIterateThroughTables < Enumerable.Count(strInitialFileNameCharacters); intIterateThroughTables++)
                                        {
                                            if (strTempCode2.StartsWith(strInitialFileNameCharacters[intIterateThroughTables]) || eEachZippedFile.FileName.ToUpper().StartsWith(strInitialFileNameCharacters[intIterateThroughTables]))
                                            {
                                                strBaseDir = CombineOrSplitApartPaths(strDatabasePath, strTablesWithImagesToZipUp[intIterateThroughTables, (int)ImageTablesMasterArrayOffset.eTableName]);
                                                break;
                                            }

                                        }

                                        //if it does not start with any of the initial table prefixes, its probably an ORF file generated by TwainPro
                                        if (strBaseDir == strDatabasePath)
                                        {
                                            strBaseDir = CombineOrSplitApartPaths(strDatabasePath, strTablesWithImagesToZipUp[TableValues.EMailTable, (int)ImageTablesMasterArrayOffset.eTableName]);
                                        }

                                        string strCommentToQuery = eEachZippedFile.FileName + " not found in SS";
                                        stmErrorLog.WriteLine(strCommentToQuery);
                                    }


                                    // The entry is extracted into strBaseDir under its own name.
                                    // An abort stops the loop, and any other failure clears
                                    // bolFlag and the loop continues.
                                    bool bolTempContinueFlag = ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(eEachZippedFile, strBaseDir, false);
                                    if (bolAbortFlag)
                                    {
                                        bolFlag = false;
                                        break;
                                    }
                                    else if (!bolTempContinueFlag)
                                    {
                                        bolFlag = false;

                                    }

                                    // The count depends only on whether a file exists at
                                    // strBaseDir joined with the entry name (mode 1), not on the
                                    // extraction result.
                                    if (File.Exists(CombineOrSplitApartPaths(strBaseDir, eEachZippedFile.FileName, 1)))
                                    {
                                        ++intCntr;
                                    }
                                    else
                                    {
                                        bolAllRestored = false;
                                    }
                                }
                            }

                            // The status names the all-entries option. Status 1 needs every
                            // counted file present and no failed extraction.
                            strValue = rdoRestoreAllImagesInZipFileEvenIfNotInDB.Text;
                            if (bolAllRestored & bolFlag)
                            {
                                strBackupStatus = "RESTORE PHOTOS\t1\t" + strValue;
                            }
                            else
                            {
                                strBackupStatus = "RESTORE PHOTOS\t0\t" + strValue;
                            }
                            break;
                    }
                }
            }
            }
            catch (System.Exception ex)
            {
                // Exceptions from reading the ZIP, moving files or the finance merge land here.
                // The code below still runs, with bolFlag at its last value.
                SS_UI.DisplayMsg(ex.Message + "(2146)", "ERROR");
            }

            // After a photo restore that left at least one file, dctImageDictionary is rebuilt
            // from the drive. With the missing-and-different option, entries still at size -1
            // after the rescan are added to intImagesToRestore, so the comparison below reports
            // them as not restored.
            if (bytCode == OPTION_FOR_PHOTOS || bytCode == OPTION_FOR_ALL_NON_DB_TABLES_THAT_EITHER_CONTAIN_IMAGE_OR_LINK_TO_IMAGE)
            {//Xcept for db and finance
                if (intCntr != 0)
                {
                    FillDictionaryWithAllImagesOnDrive();
                    if (rdoRestoreMissingAndDifferentImages.Checked)
                    {
                        foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> kvp in dctImageDictionary)
                        {
                            if (kvp.Value.lngFileSize == -1)
                            {
                                intImagesToRestore++;
                            }
                        }
                    }
                
                    rdoViewImage.Checked = true;
                }
            }

            // On success in the photo view with an only-missing or missing-and-different option,
            // intImagesToRestore is compared with intCntr. For example, 5 to restore and 3
            // restored gives "There are 5 image(s) to restore; however, only 3 image(s) were
            // restored!". Equal non-zero counts give the success message.
            if (bolFlag)
            {
                // Adding 100 minus the current value sets Value to exactly 100.
                pgbTemp.Value += (100 - pgbTemp.Value);
                pgbTemp.Refresh();
                if (gbytViewingOption == OPTION_FOR_PHOTOS)
                {
                    if (rdoRestoreOnlyMissingImages.Checked || rdoRestoreMissingAndDifferentImages.Checked)
                    {
                        if (intImagesToRestore != intCntr)
                        {
                            string strTemp2 = intCntr == 0 ? " no images were restored!" : " only " + intCntr.ToString() + " image(s) were restored!";
                            SS_UI.DisplayMsg("There are " + intImagesToRestore.ToString() + " image(s) to restore; however, " + strTemp2, "Message");
                        }
                        else if (intCntr != 0)
                        {
                            SS_UI.DisplayInfoMsg("The restore was successful!", "Finished...");
                        }
                    }
                    else if (intCntr != 0)
                    {
                        SS_UI.DisplayInfoMsg("The restore was successful!", "Finished...");
                    }

                } 

                pgbTemp.Value = 0;
                pgbTemp.Refresh();
            }
            else
            {
                //don't display the failure message if the user requested based on the options, an attempt to some how restore
                //something that doesn't exist such as a different image file or missing image file
                if (intImagesToRestore == 0)
                {
                    // With bolFlag false and nothing to restore, only the photo view with an
                    // only-missing or missing-and-different option shows a message. With files to
                    // restore and a count that falls short, "The restore failed!" is shown
                    // instead.
                    if (rdoRestoreOnlyMissingImages.Checked || rdoRestoreMissingAndDifferentImages.Checked)
                    {
                        if (gbytViewingOption == OPTION_FOR_PHOTOS)
                        { 
                            SS_UI.DisplayMsg("No files were needed to be restored!", SS_UI.Msg_Problem);
                        }

                    }
                }
                else if (intImagesToRestore > 0 && intCntr != intImagesToRestore)
                {
                    //there were files to restore, but restore failed
                    SS_UI.DisplayMsg("The restore failed!", SS_UI.Msg_Problem);
                }
                pgbTemp.Value = 0;
                pgbTemp.Refresh();
            }

            return bolFlag;
        }

        /// <summary>
        /// Drives a progress bar across a file loop in two modes. Option 2 is the setup: it shows
        /// the bar at 0 and returns the step interval. That interval is n/100 by integer division
        /// for n of 100 or more (250 files give 2), 0 for 1 to 99 files, and -1 for none. Option 1,
        /// the default, is called once per file with that interval and the current counter, and
        /// returns the counter plus one. Callers pass OPTION_FOR_PHOTOS for setup, which reaches
        /// option 2 only if that constant equals 2; any option other than 1 or 2 changes nothing
        /// and returns intCntr.
        /// </summary>
        private int RunProgressBar(long lngFilesToRestore, int intMod, int intCntr, ProgressBar pgbTemp, int intOptionToRun = 1)
        {
            //progress bar control 
            switch (intOptionToRun)
            {
                case 1:
                    // With fewer than 100 files every call steps by 100/n, rounded by
                    // Convert.ToInt16 with halves going to even: 3 files give 33 per file, and 40
                    // files give 2, from 2.5. Testing intMod for 0 first also keeps the modulo
                    // below from dividing by zero.
                    if (intMod == 0)
                    {
                        int intStepsPerFile = System.Convert.ToInt16((1 / (lngFilesToRestore / 100.0)));
                        pgbTemp.Increment(intStepsPerFile);
                        //we need at least 100 entires for this to work; so if <100 then mod =0
                    }
                    else if (intCntr % intMod == 0)
                    {
                        // With 100 or more files the bar steps by 1 on every intMod-th counter
                        // value. For example, 250 files with intMod 2 step on even counters.
                        // ProgressBar.Increment never moves past Maximum.
                        pgbTemp.Increment(1); //all others 1
                    }

                    //no matter what - fills the bar - overrules
                    if (intCntr >= (lngFilesToRestore - 1))
                    {
                        // Once the counter reaches n - 1 the bar is pushed by 100, which Increment
                        // caps at Maximum. Rounding in the steps above therefore never leaves the
                        // bar short at the end.
                        pgbTemp.Increment(100);
                    }

                    intCntr += 1;
                    break;

                case 2:
                    if ((lngFilesToRestore >= 100))
                    {
                        // Convert.ToInt16 throws OverflowException once n/100 exceeds 32,767,
                        // which happens from 3,276,800 files upward.
                        intMod = System.Convert.ToInt16(lngFilesToRestore / 100);
                    }
                    else if ((lngFilesToRestore > 0))
                    {
                        intMod = 0;
                    }
                    else
                    {
                        intMod = -1;
                    }
                    pgbTemp.Visible = true;
                    pgbTemp.Value = 0;
                    // The setup call returns intMod through the counter's return value, which is
                    // how callers get the interval.
                    intCntr = intMod;
                    break;
            }

            return intCntr;
        }
    }
}
