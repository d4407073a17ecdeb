/*
 * Drives the location-picking and restore side of the backup form: a list box that browses drives,
 * shared folders and subfolders, free-space checks against the required size, and several ways of
 * choosing where a backup file goes. It also lists earlier backups by date, runs a two-pass repair
 * of image path pointers in the database, and starts a restore after checking that the backup
 * belongs to the current database. The field strStartingLocation holds the folder being browsed.
 * The double-click, make-directory and URI text box handlers write it, and SetUpListBoxForLocation
 * reads it to rebuild the list. Most handlers use gbytViewingOption to pick between the database
 * controls and the photo controls. Each database reader works inside its own cnn.Open and
 * cnn.Close pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Data.OleDb;
using Ionic.Zip;

namespace BririMex
{
    public partial class frmBackUpForm : Form
    {
        #region Listbox & related
        #region Regular drive listbox processing

        #region lbxPath_Click
        /// <summary>
        /// Updates the free-space display for the clicked entry without moving into it. The root to
        /// query is the last three characters when the entry describes a volume and drive.
        /// Otherwise it is the first three characters, so "D:\" followed by a tab and a UNC path
        /// gives "D:\". With nothing selected, the drive dictionary is rebuilt instead, so later
        /// list rebuilds see current UNC data.
        /// </summary>
        private void lbxPath_Click(object sender, EventArgs e)
        {
            bool bolSharedDirectory = false;
            long lngFreeSpace = 0;

            if ((lbxPath.SelectedItem != null))
            {
                // The "make directory" and "go up" rows and unavailable-drive rows have no free
                // space to show. Unavailable rows are sent down the -1 path below, which resets
                // the display to "None Selected".
                if ((lbxPath.SelectedItem.ToString() != MAKE_DIRECTORY) && (lbxPath.SelectedItem.ToString() != GO_UP_ONE_DIRECTORY)
                    && (lbxPath.SelectedItem.ToString().IndexOf(DRIVE_NOT_AVAILABLE_MESSAGE) < 0))
                {
                    string strTemp = lbxPath.SelectedItem.ToString().Trim();
                    // An entry containing both "Volume:" and "Drive:" is taken to end in its
                    // three-character root, so only the tail is kept.
                    if (strTemp.IndexOf("Volume:") > -1 && strTemp.IndexOf("Drive:") > -1)
                    {
                        strTemp = lbxPath.SelectedItem.ToString().Trim();
                        strTemp = strTemp.Substring(strTemp.Length - 3);
                    }
                    else
                    {
                        strTemp = lbxPath.SelectedItem.ToString().Substring(0, 3);
                    }

                    // A root beginning with two backslashes is a network path. Its free space
                    // comes from the share helper, which gets the whole trimmed entry rather than
                    // just three characters. Local roots go through GetDriveInfo.
                    bolSharedDirectory = strTemp.StartsWith(@"\\");
                    if (bolSharedDirectory)
                    {

                        lngFreeSpace = GetAvailableSpaceOnSharedDrive(lbxPath.SelectedItem.ToString().Trim());
                        SetSpaceAvailableColorAndSizeAvailable(lngFreeSpace, lblSpaceRequiredLabelOnDriveInfoTab, lblSpaceAvailable);
                    }
                    else
                    {
                        GetDriveInfo(strTemp);
                    }
                }
                else
                {
                    if (lbxPath.SelectedItem.ToString().IndexOf(DRIVE_NOT_AVAILABLE_MESSAGE) >= 0)
                        SetSpaceAvailableColorAndSizeAvailable(-1, lblSpaceRequiredLabelOnDriveInfoTab, lblSpaceAvailable);
                }

            }
            else
            {
                // dctDriveInfo is keyed by drive name, and SetUpListBoxForLocation reads its sUNC
                // value for every ready drive. Refreshing it here keeps those lookups current.
                dctDriveInfo = GetDriveFreeSpaceAndURIinfo();
            }
        }
        #endregion lbxPath_Click

        #region lbxPath_DoubleClick
        /// <summary>
        /// Moves the browser into the double-clicked entry. It remembers the old location, works
        /// out the new strStartingLocation, rebuilds the list, and, when asked, lists backup files
        /// found in the new folder. Any exception inside the try is swallowed. The label fix-up
        /// after the try therefore still runs, showing whatever strStartingLocation holds at that
        /// point.
        /// </summary>
        private void lbxPath_DoubleClick(object sender, EventArgs e)
        {
            string strTemp = "";

            try
            {
                // The label first shows the raw entry text. For a navigation row it is replaced
                // after the try with the location actually reached.
                lblBackupFileNameFromDriveSelectionTab.Text = lbxPath.SelectedItem.ToString();

                btnBackupFromDriveInfoTab.Visible = true;

                if (lbxPath.SelectedItem.ToString().IndexOf(DRIVE_NOT_AVAILABLE_MESSAGE) > -1)
                {
                    SetSpaceAvailableColorAndSizeAvailable(-1, lblSpaceRequiredLabelOnDriveInfoTab, lblSpaceAvailable);
                    SS_UI.DisplayMsg("This drive is not available!", SS_UI.Msg_Problem);
                }
                else
                {
                    // strTemp keeps the previous location, because "go up" and "make directory"
                    // both work relative to it after strStartingLocation has been overwritten.
                    strTemp = strStartingLocation;
                    #region Parse for a URI from the RichTextBox to change the path
                    // Drive rows have the form name, tab, UNC path. With chkShowURI checked and a
                    // second part that starts with two backslashes, browsing moves to the share
                    // rather than the drive letter. For example, "Z:\" tab "\\srv\data" goes to
                    // "\\srv\data". Every other case uses the text before the tab.
                    string[] strURIparsed = lbxPath.SelectedItem.ToString().Split('\t');
                    if (strURIparsed.GetLength(0) == 2 && chkShowURI.Checked)
                    {
                        if (strURIparsed[1].StartsWith(@"\\"))
                        {
                            strStartingLocation = strURIparsed[1];
                        }
                        else
                        {
                            strStartingLocation = strURIparsed[0];
                        }
                    }
                    else
                    {
                        strStartingLocation = strURIparsed[0];
                    }
                    #endregion USE THE URI value whenever it is there to change the path

                    // Volume-and-drive entries are cut to their last three characters, matching
                    // the click handler.
                    if (strStartingLocation.IndexOf("Volume:") > -1 && strStartingLocation.IndexOf("Drive:") > -1)
                    {
                        strStartingLocation = strStartingLocation.Trim();
                        strStartingLocation = strStartingLocation.Substring(strStartingLocation.Length - 3);
                    }
                    else if (strStartingLocation == GO_UP_ONE_DIRECTORY)
                    {
                        // Going up from a root such as "C:\" yields the empty string, which
                        // SetUpListBoxForLocation treats as a request to list all drives again.
                        if (strTemp.Length == 3) //no where to go up to. we are on the c drive with no where to go
                        {
                            strStartingLocation = "";
                        }
                        else
                        {
                            // Example: strTemp "C:\Data\Sub" has its last separator at index 7, so
                            // the substring is "C:\Data".
                            int intPos = strTemp.LastIndexOf(Path.DirectorySeparatorChar);
                            strStartingLocation = strTemp.Substring(0, intPos);
                            // Cutting "C:\Data" at its last backslash gives "C:", so the separator
                            // is added back to keep a valid root "C:\" (or "/").
                            if (strStartingLocation.IndexOf(Path.DirectorySeparatorChar) < 0) strStartingLocation = strStartingLocation + Path.DirectorySeparatorChar;
                        }
                    }
                    else if (strStartingLocation == MAKE_DIRECTORY)
                    {
                        // MakeADirectory sets strStartingLocation itself, either to the name the
                        // user returned or back to the previous location. The list rebuild below
                        // then uses that value.
                        MakeADirectory(strTemp);
                    }

                    // The rebuild runs for every kind of entry, including an unavailable drive,
                    // after which the list shows the location currently held.
                    SetUpListBoxForLocation(strStartingLocation);

                    // The new folder's top-level files are scanned for the backup extension. The
                    // text box, list box and dictionary are cleared first, so they reflect only
                    // this folder. At the drive list the location is empty, the DirectoryInfo
                    // constructor rejects it, and the scan ends in the catch below.
                    if (chkLookForBackupFiles.Checked)
                    {
                        DirectoryInfo currentDir = new DirectoryInfo(strStartingLocation);
                        FileInfo[] fileList = currentDir.GetFiles();
                        rtxtInfoFromDriveTab.Text = "";
                        lbxBackupFileListing.Items.Clear();
                        dctLookingForBackupFiles.Clear();
                        for (int intIndx = 0; intIndx < fileList.Count(); intIndx++)
                        {
                            // EndsWith here compares case-sensitively, so only files whose names
                            // end in strBackUpExtension exactly as written are listed. Each file
                            // is keyed by its upper-cased name.
                            if (fileList[intIndx].Name.EndsWith(strBackUpExtension))
                            {
                                FileInfo tempFileInfo = new FileInfo(fileList[intIndx].FullName);
                                rtxtInfoFromDriveTab.Text = rtxtInfoFromDriveTab.Text + fileList[intIndx].FullName + "\n";
                                lbxBackupFileListing.Items.Add(fileList[intIndx].Name);
                                dctLookingForBackupFiles.Add(fileList[intIndx].Name.ToUpper(), tempFileInfo);
                            }
                        }
                    }
                }


            }
            catch (Exception)
            {
            }

            // A navigation row's text is not a useful backup name, so the label shows the location
            // reached instead.
            if ((lblBackupFileNameFromDriveSelectionTab.Text == MAKE_DIRECTORY) || (lblBackupFileNameFromDriveSelectionTab.Text == GO_UP_ONE_DIRECTORY))
                lblBackupFileNameFromDriveSelectionTab.Text = strStartingLocation;

            lblBackupFileNameFromDriveSelectionTab.Refresh();
        }
        #endregion

        #region MakeADirectory
        /// <summary>
        /// Asks for a directory through frmGetText, seeded with the current location. A non-empty
        /// reply becomes the new browse location, and an empty reply leaves the browser where it
        /// was. Nothing on disk is created in this method; it only moves strStartingLocation.
        /// </summary>
        private void MakeADirectory(string strLocationToMakeDirectory)
        {
            // ShowDialog blocks until the dialog closes, so str2Return is read after the user has
            // finished and before the form is disposed.
            frmGetText fGetText = new frmGetText(strLocationToMakeDirectory, "Create directory entered");
            fGetText.ShowDialog();
            string strDirectoryName = fGetText.str2Return;
            fGetText.Dispose();
            if (strDirectoryName != "")
            {
                strStartingLocation = strDirectoryName;
            }
            else
            {
                strStartingLocation = strLocationToMakeDirectory;
            }
        }
        #endregion MakeADirectory

        #endregion Regular drive listbox processing

        #region monthCalendar_DateSelected
        /// <summary>
        /// Both calendars share this handler. The one named "monthCalendar4DB" fills the database
        /// backup list, and any other calendar fills the photo backup list, both for the selected
        /// date range.
        /// </summary>
        private void monthCalendar_DateSelected(object sender, DateRangeEventArgs e)
        {
            string strTemp = sender.ToString();
            ListBox lbxTemp;

            if (((MonthCalendar)sender).Name == "monthCalendar4DB")
            {
                lbxTemp = lbxPreviousDBBackupsChosenFromCalendar;
            }
            else
            {
                lbxTemp = lbxPreviousPhotosBackupsChosenFromCalendar;
            }

            FillInListBoxOfBackUpFiles(e, lbxTemp);
        }
        #endregion

        #region PickFileFromTheSaveFileDialogWindow
        /// <summary>
        /// Lets the user choose where the backup file goes and returns true only if the dialog was
        /// confirmed and the space check passed. The file name comes from CreateNameFromDate, and
        /// the user may change the folder but not the name. The chosen path is written to the
        /// database or photo zip-name label, depending on the viewing mode.
        /// </summary>
        private bool PickFileFromTheSaveFileDialogWindow()
        {
            string strTitle = @"Select the location and file name for the backup";
            string strFilter = "Backup Files(" + strBackUpExtension + ")|*" + strBackUpExtension + "|All Files(*.*)|*.*";

            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = strTitle;
            fileDialog.Filter = strFilter;
            string strFileName = CreateNameFromDate(strBackUpExtension);
            fileDialog.FileName = strFileName;
            bool bolSaveFileChosen = false;
            bool bolDriveChosenSufficientlyBig = false;
            Label lblTemp, lblSpaceRequired;

            // Backup-tables mode uses the database labels. Every other mode uses the photo labels,
            // including the photo space-required label that the space check reads.
            if (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables)
            {
                lblTemp = lblZipFileName4DB;
                lblSpaceRequired = this.lblSpaceRequired;
            }
            else
            {
                lblTemp = lblZipFileName4Photos;
                lblSpaceRequired = lblSpaceRequiredForPhotosBackup;
            }

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strSavedWorkingDir;
                // The comparison ignores case, so picking the same name in another folder is
                // accepted as is. Otherwise the chosen path goes through the one-argument
                // CombineOrSplitApartPaths, is combined again with the generated name, and the
                // user is told the name cannot be changed.
                if (fileDialog.FileName.ToUpper().EndsWith(strFileName.ToUpper()))
                {
                    lblTemp.Text = fileDialog.FileName;
                }
                else
                {
                    strSavedWorkingDir = CombineOrSplitApartPaths(fileDialog.FileName);
                    fileDialog.FileName = CombineOrSplitApartPaths(strSavedWorkingDir, strFileName);
                    lblTemp.Text = fileDialog.FileName;
                    SS_UI.DisplayInfoMsg("The file name cannot be changed because the program relies on this filename!", @"Cannot the change filename...");
                }

                bolSaveFileChosen = true;

                // The space check runs only after OK. On Cancel both flags stay false and the
                // method returns false.
                bolDriveChosenSufficientlyBig = DetermineLocationsForBackUpOperation(0, 0, lblSpaceRequired.Text);
            }

            return (bolSaveFileChosen && bolDriveChosenSufficientlyBig);
        }
        #endregion

        #region PullInfoFromDictionaryAboutBackup
        /// <summary>
        /// Fills a rich text box with five fields of one earlier backup, one per line: name, full
        /// name, date and time, category and user. The box is cleared first, and a missing key
        /// shows "Not in dictionary" instead.
        /// </summary>
        private void PullInfoFromDictionaryAboutBackup(int intDictionaryKey, RichTextBox rtbxToFillIn)
        {
            rtbxToFillIn.Text = "";
            if (dctPreviousBackupInfo.ContainsKey(intDictionaryKey))
            {
                rtbxToFillIn.Text = rtbxToFillIn.Text + dctPreviousBackupInfo[intDictionaryKey].BackupName + "\n";
                rtbxToFillIn.Text = rtbxToFillIn.Text + dctPreviousBackupInfo[intDictionaryKey].BackupFullName + "\n";
                rtbxToFillIn.Text = rtbxToFillIn.Text + dctPreviousBackupInfo[intDictionaryKey].BackupDateAndTime + "\n";
                rtbxToFillIn.Text = rtbxToFillIn.Text + dctPreviousBackupInfo[intDictionaryKey].BackupCategory + "\n";
                rtbxToFillIn.Text = rtbxToFillIn.Text + dctPreviousBackupInfo[intDictionaryKey].UserID + "\n";
            }
            else
            {
                rtbxToFillIn.Text = "Not in dictionary\n";
            }
        }
        #endregion

        #region rdoResetSpaceAvailableOnDriveToUNK
        /// <summary>
        /// Free space is unknown until a location is picked during the backup, so the labels for
        /// each checked "choose location during backup" radio are reset. Both sets are reset when
        /// both radios are checked.
        /// </summary>
        private void rdoResetSpaceAvailableOnDriveToUNK(object sender, EventArgs e)
        {
            if (rdoChooseDBLocationDuringBackup.Checked)
            {
                lblDiskSpaceFree.Text = "Unknown";
                lblDiskSpaceFree_MB.Text = "Unknown";
            }

            if (rdoChoosePhotosLocationDuringBackup.Checked)
            {
                lblDiskSpaceFree4Photos.Text = "Unknown";
                lblDiskSpaceFree4Photos_MB.Text = "Unknown";
            }

        }
        #endregion

        #region rdoRestoreMostRecentBackup_Click
        /// <summary>
        /// Copies the most recent backup file name into the last-destination label. The photo label
        /// is used when restoring updated images, and the database label otherwise.
        /// </summary>
        private void rdoRestoreMostRecentBackup_Click(object sender, EventArgs e)
        {
            if (gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly) lblLastPhotosBackupDestination.Text = lblMostRecentPhotoBackupFilename.Text;
            else lblLastDBBackupDestination.Text = lblMostRecentDBBackupFilename.Text;
        }
        #endregion rdoRestoreMostRecentBackup_Click

        #region RadioButtonChosenForListBoxOnEntries
        /// <summary>
        /// Responds to the mode radios over the records list. Viewing an image allows a single
        /// selection, and restoring selected files allows several and explains how. Fixing broken
        /// pointers asks for confirmation and then runs two passes over every image table. The
        /// first pass links image files on disk to records with no pointer, and the second repoints
        /// records whose pointer does not match their file.
        /// </summary>
        private void RadioButtonChosenForListBoxOnEntries(object sender, EventArgs e)
        {
            if (rdoViewImage.Checked)
            {
                lvRecordsInSelectedTable.MultiSelect = false;
            }
            else if (rdoRestoreSelectedFiles.Checked)
            {
                lvRecordsInSelectedTable.MultiSelect = true;
                SS_UI.DisplayInfoMsg("Now select the image you wish to restore in the listing of '" + lblImagesInSelectedTable.Text + "' or '" + lblImagesOnlyInBackup.Text + "'.", "Select image...");
            }
            else if (rdoFixBrokenPointers.Checked)
            {
                //Do the fixing and show the results below
                DialogResult dlgResult = MessageBox.Show("Are you sure you wish to fix the broken pointers?", "Fix broken pointers", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dlgResult == DialogResult.Yes)
                {
                    string strTemp1;
                    string strButtonText;

                    strButtonText = rdoFixBrokenPointers.Text;
                    // The button caption is padded wider than the original text so "Working..."
                    // overwrites the whole label area while the loops run. The caption is restored
                    // once both passes are done.
                    rdoFixBrokenPointers.Text = "Working...".PadRight(strButtonText.Length + 25);
                    rdoFixBrokenPointers.Refresh();

                    rtxtImageZipFileInfo.Text = "";

                    int intCountMissingPointers = 0, intCountBrokenPointers = 0;
                    // This object is passed to FillDictionaryWithOneImage for each pointer the
                    // first pass creates.
                    VelroLor welvanix = new VelroLor();

                    // The history file is opened in append mode, so each run adds to the earlier
                    // log. It is closed only at the end of the Yes branch, so an exception before
                    // that Close leaves it open.
                    StreamWriter oSW = new StreamWriter(CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, RESTORATION_HISTORY_FILE, 1), true, Encoding.ASCII);
                    // Pass one looks for image files on disk that no record points to.
                    string strOutput = "Find records that do not have pointers to them at " + System.DateTime.Now.ToString();
                    oSW.WriteLine(strOutput);

                    // Rows with an empty examine query are skipped in both passes. A table only
                    // takes part when a query for it is defined.
                    for (int intIndx = 0; intIndx < strTablesWithImagesToZipUp.GetLength(0); intIndx++)
                    {
                        if (strTableSQLCommandsForExaimingMissingOrBrknPtrs[intIndx] != "")
                        {
                            string strTempEnding = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eTableName].ToUpper();
                            string strTempFieldName = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eFieldNameForImagePath];
                            string strTempKeyLetter = strInitialFileNameCharacters[intIndx].ToUpper();
                            string strTempTableName = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eQualifiedTableName];
                            string strTempBasicQuery = strTableSQLCommandsForExaimingMissingOrBrknPtrs[intIndx];

                            foreach (KeyValuePair<string, ImagesOnDriveInfoClass> kvpDictionaryOfImages in dctImagesOnDrive)
                            {
                                string strActualFullPath = CombineOrSplitApartPaths(kvpDictionaryOfImages.Value.SFullPathToImage);
                                // A file is a candidate when its key is longer than the table's
                                // initial characters, it is not yet marked as in the database, and
                                // its path ends with the table name in upper case. That last test
                                // ties the file to this table's folder.
                                if ((kvpDictionaryOfImages.Key.Length >= strTempKeyLetter.Length + 1) && (kvpDictionaryOfImages.Value.BImageInDatabase == false)
                                    && (strActualFullPath.ToUpper().EndsWith(strTempEnding)))
                                {
                                    if (kvpDictionaryOfImages.Key.Substring(0, strTempKeyLetter.Length).ToUpper() == strTempKeyLetter)
                                    {
                                        //VERY IMPORTANT.. the GetKeyFromFileName is NECESSARY for dealing with file names with a dash(-) in the image name
                                        //Index on the file name
                                        string strTempKeyString = GetKeyFromFileName(intIndx);

                                        long lngRecordID;
                                        // The record ID is parsed out of the file name, and files
                                        // without a numeric ID are skipped. The key must also
                                        // contain the table-specific key string.
                                        if ((kvpDictionaryOfImages.Key.ToUpper().Contains(strTempKeyString)) &&
                                            (long.TryParse(FileNamePointerResourceForImagesAndAttachments(parseIndicator: CommonData.ParseIndicator.ParseImageNameFromFile, strFileName: kvpDictionaryOfImages.Key), out lngRecordID)))
                                        {
                                            bool bolRecordOpenedCorrectly;

                                            // This WHERE clause serves both the SELECT and the
                                            // later UPDATE, so the update can only touch the
                                            // record with this ID.
                                            string strTempEndOfQuery = " WHERE " + strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eIDFieldNameForIMage] + "=" + lngRecordID.ToString();

                                            string strGetData = strTempBasicQuery + strTempEndOfQuery;

                                            bolRecordOpenedCorrectly = false;

                                            // The connection is opened and closed once for each
                                            // candidate file. The Close below runs after the
                                            // using block has disposed the reader, and the UPDATE
                                            // inside it runs while this connection is still open.
                                            cnn.Open();
                                            using (OleDbDataReader DataReaderCheckingForMissingPointers = GetData(strGetData, cnn, ref bolRecordOpenedCorrectly))
                                            {
                                                if (bolRecordOpenedCorrectly)
                                                {
                                                    DataReaderCheckingForMissingPointers.Read();
                                                    // If column 1 already holds more than one non-space
                                                    // character, the record has a pointer and is left
                                                    // alone. Otherwise a second Read tests uniqueness.
                                                    // If a second row exists, reading column 0 succeeds
                                                    // and the record is refused. With a single row,
                                                    // reading column 0 throws, the catch runs, and the
                                                    // flag stays true, so the update goes ahead.
                                                    if (DataReaderCheckingForMissingPointers[1].ToString().Trim().Length > 1 && DataReaderCheckingForMissingPointers[1].ToString() != null)
                                                    {
                                                        bolRecordOpenedCorrectly = false;
                                                    }
                                                    else
                                                    {
                                                        try
                                                        {
                                                            DataReaderCheckingForMissingPointers.Read();
                                                            string strTempValue;

                                                            strTempValue = DataReaderCheckingForMissingPointers[0].ToString();
                                                            bolRecordOpenedCorrectly = false;
                                                            SS_UI.DisplayMsg("Unable to update this record because it is not unique! (2120)", SS_UI.Msg_Problem);
                                                        }
                                                        catch (Exception)
                                                        {
                                                        }
                                                    }
                                                }
                                            }

                                            if (bolRecordOpenedCorrectly)
                                            {
                                                // The stored pointer is the second form of
                                                // CombineOrSplitApartPaths applied to the file path.
                                                // Single quotes are doubled for the SQL literal, so
                                                // "O'Neil" becomes "O''Neil".
                                                string strTempActualFullPath = CombineOrSplitApartPaths(kvpDictionaryOfImages.Value.SFullPathToImage, null, 2);

                                                string strUpdatePointerSQL = @"UPDATE " + strTempTableName + " SET " + strTempFieldName + @"='" + strTempActualFullPath.Replace("'", "''") + @"' " + strTempEndOfQuery;

                                                bool bolSuccessPointerUpdate = RunNonReturnQueryButExecuteOnly(strUpdatePointerSQL );
                                                if (bolSuccessPointerUpdate)
                                                {
                                                    long lngImageFileSize = 0;
                                                    // After a successful update, the image is added to
                                                    // the image dictionary and the drive entry is
                                                    // flagged as in the database, so no later table
                                                    // matches it again. The list view is also corrected,
                                                    // and the creation is logged and counted.
                                                    lngImageFileSize = FillDictionaryWithOneImage(lngImageFileSize, CombineOrSplitApartPaths(kvpDictionaryOfImages.Value.SFullPathToImage),
                                                        welvanix, strTempActualFullPath);
                                                    dctImagesOnDrive[kvpDictionaryOfImages.Key].BImageInDatabase = true;
                                                    UpdateListViewWithCorrectedImage(lngRecordID, strTempActualFullPath, 1, intIndx);
                                                    strTemp1 = "\tCreated pointer for " + strTempActualFullPath;
                                                    oSW.WriteLine(strTemp1);
                                                    intCountMissingPointers++;
                                                }
                                                else
                                                {
                                                    SS_UI.DisplayMsg("Unable to update the record! (2121)", SS_UI.Msg_Problem);
                                                    strTemp1 = "\tUNABLE TO CREATE pointer for " + strTempActualFullPath;
                                                    oSW.WriteLine(strTemp1);
                                                }
                                            }
                                            cnn.Close();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Pass two looks for records whose stored pointer does not match the file
                    // expected for their ID.
                    rdoFixBrokenPointers.Text = "Working!!!".PadRight(strButtonText.Length + 10);
                    rdoFixBrokenPointers.Refresh();

                    strOutput = "\nFix broken pointers at " + System.DateTime.Now.ToString();
                    oSW.WriteLine(strOutput);

                    rtxtImageZipFileInfo.Text = rtxtImageZipFileInfo.Text + "\n";

                    for (int intIndx = 0; intIndx < strTablesWithImagesToZipUp.GetLength(0); intIndx++)
                    {
                        string strTempKey; bool bolRecordOpenedCorrectly;

                        if (strTableSQLCommandsForExaimingMissingOrBrknPtrs[intIndx] != "")
                        {
                            string strTempTableName = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eQualifiedTableName];
                            string strTempFieldName = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eFieldNameForImagePath];
                            // Only records whose trimmed pointer is longer than three characters
                            // are checked. Empty pointers belong to pass one.
                            string strTempBasicQuery = strTableSQLCommandsForExaimingMissingOrBrknPtrs[intIndx] + " WHERE LEN(TRIM(" + strTempFieldName + ")) > 3;";
                            bolRecordOpenedCorrectly = false;

                            cnn.Open();
                            using (OleDbDataReader tempDataReader = GetData(strTempBasicQuery, cnn, ref bolRecordOpenedCorrectly))
                            {
                                if (bolRecordOpenedCorrectly)
                                {
                                    strTempKey = GetKeyFromFileName(intIndx);
                                    int intCountTooManyFilesNotFound = 0;
                                    while (tempDataReader.Read())
                                    {
                                        string strTempImagePtr = "";
                                        long lngBrknDBID;
                                        if (long.TryParse(tempDataReader[strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eIDFieldNameForIMage]].ToString(), out lngBrknDBID))
                                        {
                                            // The expected file name starts with the table's
                                            // initial characters, the ID and a dash. With initial
                                            // characters "P" and ID 42 that prefix is "P42-". A
                                            // pointer is treated as broken if it lacks that
                                            // prefix, or, outside the inventory table, lacks the
                                            // table key. The replacement file is then looked up
                                            // under the prefix plus the key, upper-cased.
                                            string strTempFilenameToMatch = strInitialFileNameCharacters[intIndx] + lngBrknDBID.ToString() + "-";
                                            strTempImagePtr = tempDataReader[strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eFieldNameForImagePath]].ToString();
                                            if (!strTempImagePtr.StartsWith(strTempFilenameToMatch) || (!strTempImagePtr.ToUpper().Contains(strTempKey) && intIndx != TableValues.InventoryTable))
                                            {
                                                string strTempTotalFilenameToMatch = strTempFilenameToMatch + strTempKey;

                                                //Find matching filename in file listing
                                                if (dctImagesOnDrive.ContainsKey(strTempTotalFilenameToMatch.ToUpper()))
                                                {
                                                    // The new pointer is built and quoted the same way
                                                    // as in pass one. A failed update is not logged and
                                                    // not counted.
                                                    string strTempNewImagePtr = CombineOrSplitApartPaths(dctImagesOnDrive[strTempTotalFilenameToMatch.ToUpper()].SFullPathToImage, null, 2);
                                                    string strTempEndOfQuery = " WHERE " + strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eIDFieldNameForIMage] + "=" + lngBrknDBID.ToString();
                                                    string strUpdatePointerSQL = @"UPDATE " + strTempTableName + " SET " + strTempFieldName + @"='" + strTempNewImagePtr.Replace("'", "''") + @"' " + strTempEndOfQuery;

                                                    bool bolSuccessPointerUpdate = RunNonReturnQueryButExecuteOnly(strUpdatePointerSQL );
                                                    if (bolSuccessPointerUpdate)
                                                    {
                                                        UpdateListViewWithCorrectedImage(lngBrknDBID, strTempNewImagePtr, 1, intIndx);
                                                        strTemp1 = "\t" + strTempImagePtr + " replaced with " + strTempNewImagePtr + " for ID = " + lngBrknDBID.ToString();
                                                        intCountBrokenPointers++;
                                                        oSW.WriteLine(strTemp1);
                                                    }
                                                }
                                                else
                                                {
                                                    intCountTooManyFilesNotFound++;
                                                    // Only the first two missing files produce a log
                                                    // line and a message box, so a table with many
                                                    // missing files does not flood the user. The total
                                                    // count is reported once after the loop.
                                                    if (intCountTooManyFilesNotFound < 3)
                                                    {
                                                        strTemp1 = "***No image for " + strTempTotalFilenameToMatch;
                                                        oSW.WriteLine(strTemp1);
                                                        SS_UI.DisplayMsg(strTempTotalFilenameToMatch + " does not exist! (2122)", SS_UI.Msg_Problem);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (intCountTooManyFilesNotFound >= 3)
                                    {
                                        MessageBox.Show("There was " + intCountTooManyFilesNotFound.ToString() + " files not found!");
                                    }
                                    // After each table, the image dictionary is cleared and
                                    // rebuilt from the database and the drive, so the tables that
                                    // follow see the pointers just changed.
                                    dctImageDictionary.Clear();
                                    RetrieveImageNamesFromDatabase(0, 0);
                                    FillDictionaryWithAllImagesOnDrive();
                                }
                            }
                            cnn.Close();
                        }
                    }
                    string strTempMissingPointerPart2, strTempBrokenPointerPart2;

                    // The wording switches between singular and plural for each count. Counts of 1
                    // and 3 give "There were 1 record with no image pointers and 3 records with
                    // broken pointers that were fixed!".
                    strTempMissingPointerPart2 = (intCountMissingPointers == 1) ? " record with no image pointers and " : " records with no image pointers and ";
                    strTempBrokenPointerPart2 = (intCountBrokenPointers == 1) ? " record with broken image pointers that were fixed!" : " records with broken pointers that were fixed! ";

                    rdoFixBrokenPointers.Text = strButtonText;
                    rdoFixBrokenPointers.Refresh();

                    MessageBox.Show("There were " + intCountMissingPointers.ToString() + strTempMissingPointerPart2 + intCountBrokenPointers.ToString() + strTempBrokenPointerPart2);

                    // Closing the writer flushes every line both passes wrote to the history file.
                    oSW.Close();
                } //end of Dialog result was OK

                // Runs on Yes and No alike, so the list always returns to single-select view mode
                // after a pointer-fix request.
                rdoViewImage.Checked = true;
            }
        }
        #endregion RadioButtonChosenForListBoxOnEntries

        #region rdoLookAtDifferentDrivesToPickBackUpLocation_Click
        /// <summary>
        /// Only the database "look at different drives" radio switches to the drive-info tab.
        /// Unchecking it leaves the current tab.
        /// </summary>
        private void rdoLookAtDifferentDrivesToPickBackUpLocation_Click(object sender, EventArgs e)
        {
            if (rdoLookAtDifferentDrivesToPickDBBackUpLocation.Checked)
            {
                tabControl1.SelectedTab = tabControl1.TabPages["tabForDriveInfo"];
            }
        }
        #endregion

        #region rdoLastLocationUsed_CheckedChanged
        /// <summary>
        /// When the "last location used" radio for the current mode is checked, the zip-name label
        /// becomes the last backed-up folder combined with a fresh date-based name. Space is then
        /// checked against that mode's required-space label, and the result is not used here.
        /// </summary>
        private void rdoLastLocationUsed_CheckedChanged(object sender, EventArgs e)
        {
            if ((rdoLastDBLocationUsed.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables)
                || (rdoLastPhotosLocationUsed.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly))
            {
                Label lblTemp = (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) ? lblZipFileName4DB : lblZipFileName4Photos;
                TextBox txtTemp = (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) ? txtLastDBBackedUpLocation : txtLastPhotosBackedUpLocation;
                Label lblSpaceRequired = (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) ? this.lblSpaceRequired : lblSpaceRequiredForPhotosBackup;

                lblTemp.Text = CombineOrSplitApartPaths(txtTemp.Text, CreateNameFromDate(strBackUpExtension));

                DetermineLocationsForBackUpOperation(0, 0, lblSpaceRequired.Text);
            }
        }
        #endregion rdoLastLocationUsed_CheckedChanged

        #region rdoPreviousLocation_CheckedChanged
        /// <summary>
        /// Does the same for the chosen previous location, but only when the combo box holds a real
        /// folder rather than the prompt text. In every other case, the photo mode included, only
        /// the database zip-name label is cleared.
        /// </summary>
        private void rdoPreviousLocation_CheckedChanged(object sender, EventArgs e)
        {
            if ((rdoPreviousDBLocations.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables
                && (cbxDBPreviousLocation.SelectedItem.ToString() != MESSAGE_FOR_COMBO_BOX_PROMPT))
                || (rdoPreviousPhotosLocations.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly
                && (cbxPhotosPreviousLocation.SelectedItem.ToString() != MESSAGE_FOR_COMBO_BOX_PROMPT)))
            {
                Label lblTemp = (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) ? lblZipFileName4DB : lblZipFileName4Photos;
                ComboBox cbxTemp = (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) ? cbxDBPreviousLocation : cbxPhotosPreviousLocation;
                Label lblSpaceRequired = (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) ? this.lblSpaceRequired : lblSpaceRequiredForPhotosBackup;


                lblTemp.Text = CombineOrSplitApartPaths(cbxTemp.SelectedItem.ToString(), CreateNameFromDate(strBackUpExtension));

                DetermineLocationsForBackUpOperation(0, 0, lblSpaceRequired.Text);
            }
            else
            {
                lblZipFileName4DB.Text = "";
            }
        }
        #endregion rdoPreviousLocation_CheckedChanged

        #region rdoListBoxShownByDateOrAll
        /// <summary>
        /// The "all" radios list backups from the last 270 days through now and relabel themselves
        /// with the start date, for example "Since " followed by the short date 270 days ago. The
        /// "by date" radios only empty the list, leaving it for the calendar to fill.
        /// </summary>
        private void rdoListBoxShownByDateOrAll(object sender, EventArgs e)
        {

            DateTime tRightNow = System.DateTime.Now;
            DateRangeEventArgs dre;

            if (rdoListBoxShownByAllDB.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables)
            {
                dre = new DateRangeEventArgs(tRightNow.AddDays(-270), tRightNow);
                rdoListBoxShownByAllDB.Text = "Since " + dre.Start.ToShortDateString();
                FillInListBoxOfBackUpFiles(dre, lbxPreviousDBBackupsChosenFromCalendar);
            }
            else if (rdoListBoxShownByDateDB.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables)
            {
                lbxPreviousDBBackupsChosenFromCalendar.Items.Clear();
            }
            else if (rdoListBoxShownByAllPhoto.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly)
            {
                dre = new DateRangeEventArgs(tRightNow.AddDays(-270), tRightNow);
                rdoListBoxShownByAllPhoto.Text = "Since " + dre.Start.ToShortDateString();
                FillInListBoxOfBackUpFiles(dre, lbxPreviousPhotosBackupsChosenFromCalendar); 
            }
            else if (rdoListBoxShownByDatePhoto.Checked && gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly)
            {
                lbxPreviousPhotosBackupsChosenFromCalendar.Items.Clear();
            }
        }
        #endregion rdoListBoxShownByDateOrAll

        #region RetrieveImageNamesFromDatabase
        /// <summary>
        /// For each image table it builds the folder from the database path, the table name and a
        /// trailing backslash, and selects the distinct non-blank pointers. lngFileSize is passed
        /// through every FillDictionaryWithListingOfImages call, so the return value is the total
        /// those calls produce. lngFileCount is passed unchanged to each call.
        /// </summary>
        private long RetrieveImageNamesFromDatabase(long lngFileSize, long lngFileCount = 0)
        {
            for (int intIndx = 0; intIndx < strTablesWithImagesToZipUp.GetLength(0); intIndx++)
            {
                string strTempTableName = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eQualifiedTableName];
                string strTempFieldName = strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eFieldNameForImagePath];
                string strTempFullPathToImages = "";

                strTempFullPathToImages = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath,
                        strTablesWithImagesToZipUp[intIndx, (int)ImageTablesMasterArrayOffset.eTableName] + @"\");
                // LEN(TRIM(...)) > 0 leaves out records whose pointer is empty or only spaces.
                string strSQLToGetImageNamesFromDBTable = "SELECT DISTINCT " + strTempFieldName + " FROM " + strTempTableName +
                    " WHERE LEN(TRIM(" + strTempFieldName + ")) > 0;";

                lngFileSize = FillDictionaryWithListingOfImages(lngFileSize, strSQLToGetImageNamesFromDBTable, strTempFullPathToImages, strTempTableName, lngFileCount);
            }

            return lngFileSize;
        }
        #endregion RetrieveImageNamesFromDatabase

        #region RestoreFile
        /// <summary>
        /// Restores from a backup file. If Finance is checked out and a non-Finance restore was
        /// requested, the user may narrow it to Finance only, go ahead as asked, or cancel. After
        /// extraction, the exit flag decides whether the form closes.
        /// </summary>
        private void RestoreFile(string strFileNameToRestore, byte bytCode = (byte)CommonData.RestoreOptions.eAll, bool bolShowStatusTab = false, string strSingleImageToRestore = null)
        {
            DialogResult dlgResult = DialogResult.No;
            // When Finance is checked out, a full restore would overwrite it, so the
            // user can narrow the restore to Finance only. Cancel aborts the restore, and No
            // restores as requested.
            if ((gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables) && chkCheckOutFinance.Checked
                && lblFinanceCheckedOutLabelFYI.Visible && bytCode != (byte)CommonData.RestoreOptions.eFinanceOnly)
            {
                dlgResult = MessageBox.Show("Finance has been checked out.  Did you mean to restore only Finance?", "Finance Checked Out", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    bytCode = (byte)CommonData.RestoreOptions.eFinanceOnly;
                }
            }

            // No keeps the requested restore code. Only Cancel skips extraction.
            if (dlgResult != DialogResult.Cancel)
            {
                UnzipFileAndExtractEntities(bytCode, strSingleImageToRestore, strFileNameToRestore);
            }

            // bolExitProgram is read after extraction. When set, the cursor is reset and the close
            // handler is called directly with null arguments.
            if (bolExitProgram)
            {
                Cursor.Current = Cursors.Default;
                btnCloseBackup_Click(null, null);      //mini close
            }
        }
        #endregion

        #region SetSpaceAvailableColorAndSizeAvailable
        /// <summary>
        /// Shows free space formatted with thousands separators, so 1234567 shows as "1,234,567".
        /// It colours green when the space is strictly larger than required, and yellow when equal
        /// or smaller. A value of -1 resets to "None Selected" on white, and values below -1 change
        /// nothing.
        /// </summary>
        private void SetSpaceAvailableColorAndSizeAvailable(long lngAvailableFreeSpace,
            Label lblTempSpaceRequired, Label lblTempSpaceAvailable)
        {
            if (lngAvailableFreeSpace > -1)
            {
                lblTempSpaceAvailable.Text = lngAvailableFreeSpace.ToString("#,##0");
                // The required-space label reads "1,234 bytes needed", so the number before the
                // first space is taken without its commas. Green means strictly more free space
                // than required.
                if (lngAvailableFreeSpace > GetBytesFromLabelText(lblTempSpaceRequired.Text))
                {
                    lblTempSpaceAvailable.BackColor = Color.ForestGreen;
                }
                else
                {
                    lblTempSpaceAvailable.BackColor = Color.Yellow;
                }
            }
            else
            {
                if (lngAvailableFreeSpace == -1)
                {
                    // The reset writes to the lblSpaceAvailable field, not to the label passed in.
                    lblSpaceAvailable.Text = "None Selected";
                    lblSpaceAvailable.BackColor = Color.White;
                }
            }
        }
        #endregion SetSpaceAvailableColorAndSizeAvailable

        #region SetUpCalendarWithBackupDates
        /// <summary>
        /// Takes pipe-separated dates and bolds them on the calendar for the current mode. The
        /// array has one slot per piece, and a piece that fails to parse leaves its slot at
        /// DateTime.MinValue. A mode other than backup-tables or restore-updated-images changes
        /// neither calendar.
        /// </summary>
        private void SetUpCalendarWithBackupDates(string strDatesOfBackup)
        {
            string[] strDatesOfBackUpPool = strDatesOfBackup.Split('|');

            DateTime[] dtTemp = new DateTime[strDatesOfBackUpPool.Length];

            DateTime dtTempParsed;
            for (int intIndx = 0; intIndx < strDatesOfBackUpPool.Length; intIndx++)
            {
                if (DateTime.TryParse(strDatesOfBackUpPool[intIndx], out dtTempParsed))
                {
                    dtTemp[intIndx] = dtTempParsed;
                }
            }

            if (gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables)
            {
                monthCalendar4DB.BoldedDates = dtTemp;
            }
            else if (gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly)
            {
                monthCalendar4Photos.BoldedDates = dtTemp;
            }
        }
        #endregion SetUpCalendarWithBackupDates

        #region SetUpListBoxForLocation
        /// <summary>
        /// Rebuilds the browse list. An empty location lists every drive, and any other location
        /// lists "go up", "make directory" and the subfolders. Drive details are then appended to
        /// the info text box for the drives that answered.
        /// </summary>
        private void SetUpListBoxForLocation(string strCurrentLocation)
        {
            lbxPath.Items.Clear();
            Dictionary<string, DriveInfo> dctLogicalDriveObj = new Dictionary<string, DriveInfo>();

            if (strCurrentLocation == "")
            {
                SetSpaceAvailableColorAndSizeAvailable(-1, lblSpaceRequiredLabelOnDriveInfoTab, lblSpaceAvailable);

                foreach (DriveInfo tmpDriveInfo in DriveInfo.GetDrives())
                {
                    lblPathChosen.Text = "";

                    try
                    {
                        // These reads query the drive, so a drive that is not ready throws and
                        // lands in the catch. A drive missing from dctDriveInfo throws as well,
                        // and both cases add a "not available" row instead.
                        tmpDriveInfo.AvailableFreeSpace.ToString();
                        tmpDriveInfo.DriveFormat.ToString();
                        tmpDriveInfo.DriveType.ToString();
                        tmpDriveInfo.IsReady.ToString();
                        tmpDriveInfo.RootDirectory.ToString();
                        tmpDriveInfo.TotalFreeSpace.ToString();
                        tmpDriveInfo.TotalSize.ToString();
                        tmpDriveInfo.ToString();
                        // Rows have the form name, tab, UNC path, and the double-click handler
                        // splits on that tab to decide where to browse.
                        lbxPath.Items.Add(tmpDriveInfo.Name + "\t" + dctDriveInfo[tmpDriveInfo.Name].sUNC);
                        dctLogicalDriveObj.Add(tmpDriveInfo.ToString(), tmpDriveInfo);
                    }
                    catch (Exception)
                    {
                        lbxPath.Items.Add(tmpDriveInfo.Name + " Drive not available");
                    }
                }
            }
            else
            {
                // This branch lists strStartingLocation, not the parameter. Every caller in this
                // file passes that same field.
                lblPathChosen.Text = strStartingLocation;

                lbxPath.Items.Add(GO_UP_ONE_DIRECTORY);
                lbxPath.Items.Add(MAKE_DIRECTORY);

                try
                {
                    int intDirCount = Directory.GetDirectories(strStartingLocation).Length;

                    foreach (string strDirectoryNames in Directory.GetDirectories(strStartingLocation))
                    {
                        lbxPath.Items.Add(strDirectoryNames);
                    }
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    // A folder that cannot be listed is reported; the list keeps its way up.
                    SS_UI.DisplayMsg(ex.Message, SS_UI.Msg_Problem);
                }
            }

            // dctLogicalDriveObj is only filled in the drive-list branch, so in a folder view this
            // loop adds nothing. The text is appended to, not cleared.
            foreach (var kvpEntries in dctLogicalDriveObj)
            {
                rtxtInfoFromDriveTab.Text = rtxtInfoFromDriveTab.Text + "\n" + kvpEntries.Key + " - " + kvpEntries.Value.Name + "\n\t";
                rtxtInfoFromDriveTab.Text = rtxtInfoFromDriveTab.Text + kvpEntries.Value.AvailableFreeSpace.ToString() + " - " +
                    kvpEntries.Value.VolumeLabel + " - " + kvpEntries.Value.Name;
                rtxtInfoFromDriveTab.Refresh();
            }
        }
        #endregion SetUpListBoxForLocation

        #region ShareDirectoryFound
        /// <summary>
        /// Called when the typed path exists. It makes that path the browse location, lists its
        /// subfolders and shows its free space from the share helper.
        /// </summary>
        private void ShareDirectoryFound()
        {
            strStartingLocation = txtEnterURI4BackingUp.Text;

            SetUpListBoxForLocation(strStartingLocation);
            long lngFreeSpace = GetAvailableSpaceOnSharedDrive(strStartingLocation);
            SetSpaceAvailableColorAndSizeAvailable(lngFreeSpace, lblSpaceRequiredLabelOnDriveInfoTab, lblSpaceAvailable);
        }
        #endregion ShareDirectoryFound

        #region StartRestoreProcess
        /// <summary>
        /// Decides whether a restore may go ahead, then either restores the file in the label or
        /// asks for one and calls itself once with intCallCount -1. A file whose path lacks the
        /// current database ID has its zip comment read, split on tabs, and the ID field compared.
        /// A match proceeds. A mismatch, or too few fields, asks Yes/No/Cancel, and only Yes
        /// proceeds. A download-image file from another database is refused outright.
        /// </summary>
        private void StartRestoreProcess(Label lblTemp, byte bytRestoreOption,
            string strFilter, bool bolShowStatusTab = true, string strSingleImageToRestore = null, int intCallCount = 1)
        {
            DialogResult dlgResult = DialogResult.Yes;

            if ((!lblTemp.Text.ToUpper().Trim().Contains(clsEnvironmentVariableValues.SSDataBaseGuidID.ToUpper().Trim()) && File.Exists(lblTemp.Text)))
            {
                if (bytRestoreOption == (byte)CommonData.RestoreOptions.eDLImageFile)
                {
                    dlgResult = DialogResult.No;
                    MessageBox.Show("You CANNOT restore a different database then currently selected!(2119)");
                }
                else
                {

                    dlgResult = DialogResult.No;
                    string[] strComments = RetrieveCommentsFromZipFile(rtxtImageZipFileInfo, lblTemp.Text).Split('\t');

                    // The comment must have strictly more than SSGUID plus one fields before the
                    // ID field is read. A shorter comment is handled as coming from another
                    // database.
                    if (strComments.GetLength(0) > (int)ZipFileStructureOffsets.SSGUID + 1)
                    {
                        string strSSGUID = strComments[(int)ZipFileStructureOffsets.SSGUID];

                        if (clsEnvironmentVariableValues.SSDataBaseGuidID.ToUpper() == strSSGUID.ToUpper())
                        {
                            bytComparisonBetweenBackupAndCurrentDatabase = (byte)CommonData.ZipStatuses.eZipFileRestoreSameDate;
                            dlgResult = DialogResult.Yes;
                        }
                        else
                        {
                            dlgResult = MessageBox.Show("This backup is from a different church database. Do you still want to Restore from this file?", "Different zip file", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                            bytComparisonBetweenBackupAndCurrentDatabase = (byte)CommonData.ZipStatuses.eZipFileRestoreDifferentData;
                        }
                    }
                    else
                    {
                        dlgResult = MessageBox.Show("This backup is from a different church database. Do you still want to Restore from this file?", "Different zip file", MessageBoxButtons.YesNoCancel);
                        bytComparisonBetweenBackupAndCurrentDatabase = (byte)CommonData.ZipStatuses.eZipFileRestoreDifferentData;
                    }
                }
            }
            else if (lblTemp.Text.ToUpper().Trim().Contains(clsEnvironmentVariableValues.SSDataBaseGuidID.ToUpper().Trim()) && File.Exists(lblTemp.Text))
            {
                // A path containing the current database ID skips reading the zip comment, and
                // dlgResult keeps its starting Yes. The same holds when the file does not exist,
                // which leads to the file prompt below.
                bytComparisonBetweenBackupAndCurrentDatabase = (byte)CommonData.ZipStatuses.eZipFileRestoreSameDate;
            }

            if (dlgResult == DialogResult.Yes)
            {
                // In the "select file during restore" modes the label is cleared, so the user must
                // pick a file. The recursive call passes -1 to keep the file just chosen. The step
                // is skipped when restoring missing and different images from a file that exists.
                if ((gbytViewingOption != (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly)
                    || ((gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly) && !rdoRestoreMissingAndDifferentImages.Checked) 
                    || !File.Exists(lblTemp.Text))
                {
                    if ((gbytViewingOption == (byte)CommonData.ToggleOptions.eBackupTables && rdoSelectFileDuringRestoreDB.Checked) ||
                        (gbytViewingOption == (byte)CommonData.ToggleOptions.eRestoreUpdatedImagesOnly && rdoSelectFileDuringRestorePhoto.Checked))
                    {
                        if(intCallCount != (-1)) lblTemp.Text = ""; //if -1 then user chose none and simply want to view the zip contents
                    }
                }

                // Recursion happens only when FindFileToOpen returns a non-empty name, and it
                // passes -1 so the clearing step above cannot empty the label again. An empty
                // result ends the process without restoring.
                if (File.Exists(lblTemp.Text))
                {
                    RestoreFile(lblTemp.Text, bytRestoreOption, bolShowStatusTab, strSingleImageToRestore);
                }
                else   //we do not have anything chosen - go to method to find one
                {
                    lblTemp.Text = FindFileToOpen(strFilter);

                    if (lblTemp.Text.Length > 0)
                    {
                        StartRestoreProcess(lblTemp, bytRestoreOption, strFilter, bolShowStatusTab, strSingleImageToRestore, -1);
                    }
                }
            }
        }
        #endregion

        #region txtEnterURI4BackingUp events
        #region txtEnterURI4BackingUp_Enter
        /// <summary>
        /// Remembers the text on entry, so validation can stay silent when the user leaves an
        /// unchanged value that does not exist.
        /// </summary>
        private void txtEnterURI4BackingUp_Enter(object sender, EventArgs e)
        {
            strServerShareEntryValue = txtEnterURI4BackingUp.Text;
        }
        #endregion txtEnterURI4BackingUp_Enter

        #region txtEnterURI4BackingUp_TextChanged
        /// <summary>
        /// Runs on every change. The chosen-path label mirrors the text, and once the text names an
        /// existing directory the browser moves there and shows its free space.
        /// </summary>
        private void txtEnterURI4BackingUp_TextChanged(object sender, EventArgs e)
        {
            lblPathChosen.Text = txtEnterURI4BackingUp.Text;
            if (Directory.Exists(txtEnterURI4BackingUp.Text))
            {
                ShareDirectoryFound();
            }
        }
        #endregion txtEnterURI4BackingUp_TextChanged

        #region txtEnterURI4BackingUp_Validated
        /// <summary>
        /// On validation, an existing directory becomes the browse location and the list is rebuilt
        /// without a space lookup. A missing one is reported only if the trimmed text differs from
        /// what was there on entry.
        /// </summary>
        private void txtEnterURI4BackingUp_Validated(object sender, EventArgs e)
        {
            if (Directory.Exists(txtEnterURI4BackingUp.Text))
            {
                strStartingLocation = txtEnterURI4BackingUp.Text;

                SetUpListBoxForLocation(strStartingLocation);
            }
            else
            {
                if(strServerShareEntryValue.Trim() != txtEnterURI4BackingUp.Text.Trim()) SS_UI.DisplayMsg(txtEnterURI4BackingUp.Text + " NOT FOUND!", SS_UI.Msg_Problem);
            }
        }
        #endregion txtEnterURI4BackingUp_Validated
        #endregion txtEnterURI4BackingUp events
        #endregion Listbox & related
    }
}
