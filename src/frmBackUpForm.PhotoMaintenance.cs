/*
 * Runs the photo-maintenance side of the backup form. It lists the records of a chosen table,
 * flagging whether each names an image and whether that image is present. It also lists image
 * files on the drive that no record claims and backup-zip entries missing from the drive, and
 * shows a selected image from the drive and from the backup. The same partial class checks finance
 * out and in through SQL updates, rewrites the ini DatabaseName line, encrypts a file with
 * Rijndael, animates progress while a zip saves, and starts quick backups and photo restores.
 * frmBackUpForm_Shown fills dctImageDictionary and dctImagesOnDrive, which the listing, click and
 * restore handlers read, and the listing handler sets t2dCls for the click handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.IO;
using Ionic.Zip;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text;
using System.Security.Cryptography; 

namespace BririMex
{
    public partial class frmBackUpForm : Form
    {

        #region SupportingFunctions
        /// <summary>
        /// Rebuilds the list view for whichever table radio button is checked. t2dCls supplies the
        /// SQL, the column names, FileNameLocation and PointerToArray; it keeps its previous value
        /// when none of the four radios is checked.
        /// </summary>
        private void WhichTableToShowTheValuesInTheListboxForImageViewing(object sender, EventArgs e)
        {
            if (rdoPersonTable.Checked)
            {
                t2dCls = new TableToDisplayInListViewOfItsImagesClass(TableValues.PersonTable);
            }
            else if (rdoHouseHoldTable.Checked)
            {
                t2dCls = new TableToDisplayInListViewOfItsImagesClass(TableValues.HouseholdTable);
            }
            else if (rdoInventoryTable.Checked)
            {
                t2dCls = new TableToDisplayInListViewOfItsImagesClass(TableValues.InventoryTable);
            }
            else if (rdoAttachmentTable.Checked)
            {
                t2dCls = new TableToDisplayInListViewOfItsImagesClass(TableValues.EMailTable);
            }
            // Switching tables forces view-image mode, so a click on a row displays rather than
            // restores.
            rdoViewImage.Checked = true;
            string SQLcommand = t2dCls.SQLcommand;
            // cnn stays open while the reader below is used and is closed once its using block
            // ends.
            cnn.Open();


            lvRecordsInSelectedTable.View = View.Details;
            lvRecordsInSelectedTable.LabelEdit = false;
            lvRecordsInSelectedTable.AllowColumnReorder = true;
            lvRecordsInSelectedTable.CheckBoxes = true;
            lvRecordsInSelectedTable.FullRowSelect = true;
            lvRecordsInSelectedTable.GridLines = true;
            lvRecordsInSelectedTable.Font = new Font("Arial", 9, FontStyle.Regular);
            // Clear removes columns as well as items, so the column set is rebuilt from scratch
            // for the new table.
            lvRecordsInSelectedTable.Clear();
            // Column 0 belongs to the item's own text, which stays empty, and is given width 0.
            lvRecordsInSelectedTable.Columns.Add("Checked", 0, HorizontalAlignment.Left);
            lvRecordsInSelectedTable.Columns[0].Name = "Checked";
            // Adds one column per name in sColumnNamesForListView at indices 1 to n; the first
            // two, which carry the first two reader fields, get width 0 so they are hidden while
            // their text stays readable from code.
            for (int i = 1; i <= t2dCls.sColumnNamesForListView.Count(); i++)
            {
                int intTempColumnWidth = 130;
                if (i == 1 || i == 2) intTempColumnWidth = 0;
                lvRecordsInSelectedTable.Columns.Add(t2dCls.sColumnNamesForListView[i - 1], intTempColumnWidth, HorizontalAlignment.Left);
                lvRecordsInSelectedTable.Columns[i].Name = t2dCls.sColumnNamesForListView[i - 1];
            }
            // GetData sets bolRecordsPresent by reference; when it is false no row is read.
            bool bolRecordsPresent = false;
            using (OleDbDataReader dr = GetData(SQLcommand, cnn, ref bolRecordsPresent))
            {
                if (bolRecordsPresent)
                {
                    while (dr.Read())
                    {
                        // Subitems are laid out as dr[0], dr[1], a status text, then dr[2] onward,
                        // stopping before the last column name's field. With five names a row
                        // holds dr[0], dr[1], status, dr[2], dr[3], matching columns 1 to 5.
                        ListViewItem item = new ListViewItem();
                        item.Checked = true;
                        for (int i = 0; i < t2dCls.sColumnNamesForListView.Count(); i++)
                        {
                            // The status has two parts: before the colon, whether the file-name
                            // field is filled; after it, whether the image was found. Here the
                            // name is filled, so it must already be an upper-case key in
                            // dctImageDictionary or the indexer throws KeyNotFoundException; a
                            // size of -1 there yields "Yes:No".
                            if (i == 2 &&
                                dr[t2dCls.FileNameLocation].ToString().ToUpper().Length > 0)
                            {
                                if (dctImageDictionary[dr[t2dCls.FileNameLocation].ToString().ToUpper()].lngFileSize != -1)
                                {
                                    item.SubItems.Add("Yes:Yes");
                                }
                                else
                                {
                                    item.SubItems.Add("Yes:No");
                                }
                            }
                            else if (i == 2 &&
                                dr[t2dCls.FileNameLocation].ToString().Length < 1)
                            {
                                // With an empty file name, the field just before it must hold a
                                // whole number; FileNamePointerResourceForImagesAndAttachments
                                // turns it into an entry name looked up in dctImagesOnDrive. The
                                // leading space makes " No" as wide as "Yes".
                                string strEntryName = FileNamePointerResourceForImagesAndAttachments(0,
                                    Convert.ToInt64(dr[t2dCls.FileNameLocation - 1].ToString()));
                                if (dctImagesOnDrive.ContainsKey(strEntryName.ToUpper()))
                                {
                                    item.SubItems.Add(" No:Yes");
                                }
                                else
                                {
                                    item.SubItems.Add(" No:No");
                                }
                            }
                            // Appends the reader field with the same index, except for the last
                            // column name; at i == 2 this follows the status text.
                            if (i < t2dCls.sColumnNamesForListView.Count() - 1)
                            {
                                item.SubItems.Add(dr[i].ToString());
                            }
                        }
                        lvRecordsInSelectedTable.Items.Add(item);
                    }
                }
            }
            cnn.Close();

            CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath,
                strTablesWithImagesToZipUp[t2dCls.PointerToArray, (int)ImageTablesMasterArrayOffset.eTableName], 1);
            // Fills the list of drive files whose BImageInDatabase is false and that belong to the
            // selected table. An exception during the walk goes to SS_UI.ProcessError with code
            // 2138 and leaves a partial list.
            lbxItemsNotInTable.Items.Clear();
            if (dctImagesOnDrive.Count > 0)
            {
                try
                {
                    foreach (KeyValuePair<string, ImagesOnDriveInfoClass> kvpEntries in dctImagesOnDrive)
                    {
                        if (kvpEntries.Value.BImageInDatabase == false)
                        {
                            string strNameToDisplay = CombineOrSplitApartPaths(kvpEntries.Value.SFullPathToImage, null, 2);
                            //If not in the Database, then see if this name matches the SSDGUid or not.
                            if (t2dCls.PointerToArray == TableValues.PersonTable ||
                                t2dCls.PointerToArray == TableValues.HouseholdTable)
                            {
                                // For Person and Household a file counts only when its display
                                // name contains this database's GUID and its key starts with the
                                // table's prefix from strInitialFileNameCharacters, so other
                                // databases' and tables' files are left out.
                                if (strNameToDisplay.ToUpper().Contains(clsEnvironmentVariableValues.SSDataBaseGuidID.ToUpper()) &&
                                    kvpEntries.Key.StartsWith(strInitialFileNameCharacters[t2dCls.PointerToArray]))
                                {
                                    lbxItemsNotInTable.Items.Add(strNameToDisplay);
                                }
                            }
                            else if (t2dCls.PointerToArray == TableValues.InventoryTable &&
                                strNameToDisplay.ToUpper().Contains(CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabaseName.ToUpper(),
                                    SPLIT_FILENAME_FROM_EXTENSION, 1)))
                            {
                                // Inventory files are matched against the upper-cased database
                                // name as returned by CombineOrSplitApartPaths with
                                // SPLIT_FILENAME_FROM_EXTENSION.
                                lbxItemsNotInTable.Items.Add(strNameToDisplay);
                            }
                            else if (t2dCls.PointerToArray == TableValues.EMailTable &&
                                kvpEntries.Value.SFullPathToImage.ToUpper().Contains(strTablesWithImagesToZipUp[t2dCls.PointerToArray, (int)ImageTablesMasterArrayOffset.eTableName].ToUpper()))
                            {
                                // E-mail attachments match when their full path contains the
                                // table's name from strTablesWithImagesToZipUp, compared in upper
                                // case.
                                lbxItemsNotInTable.Items.Add(strNameToDisplay);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    SS_UI.ProcessError(ex, 2138, this.Name, MethodBase.GetCurrentMethod().Name);
                }
            }
            // When the label names an existing backup zip, lists its entries that have no
            // counterpart in dctImagesOnDrive; a read error is shown with code 2139 and leaves the
            // list as far as it got.
            if (File.Exists(lblFileNameToExamineAndOrRestore.Text))
            {
                try
                {
                    using (ZipFile zip1 = ZipFile.Read(lblFileNameToExamineAndOrRestore.Text))
                    {
                        lbxFilesThatDoNotExistButInBackUpFile.Items.Clear();
                        foreach (ZipEntry zipEntry in zip1)
                        {
                            bool bOKToCheckToSeeIfFileNameExists = true;
                            // For the e-mail table, entries whose upper-cased name starts with any
                            // prefix in strInitialFileNameCharactersAll are skipped; those
                            // prefixes must be upper case to match.
                            if (t2dCls.PointerToArray == TableValues.EMailTable)
                            {
                                for (int i = 0; i < strInitialFileNameCharactersAll.Count(); i++)
                                {
                                    if (zipEntry.FileName.ToUpper().StartsWith(strInitialFileNameCharactersAll[i]))
                                    {
                                        bOKToCheckToSeeIfFileNameExists = false;
                                        break;
                                    }
                                }
                            }
                            if (bOKToCheckToSeeIfFileNameExists)
                            {
                                // The entry name passes through CombineOrSplitApartPaths with
                                // SPLIT_FILENAME_FROM_EXTENSION before the lookup, and the entry
                                // named by HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE is never listed.
                                string strEntryName = CombineOrSplitApartPaths(zipEntry.FileName, SPLIT_FILENAME_FROM_EXTENSION,
                                    1);

                                if (zipEntry.FileName.ToUpper() != HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE.ToUpper() &&
                                    dctImagesOnDrive.ContainsKey(strEntryName.ToUpper()) == false)
                                {
                                    lbxFilesThatDoNotExistButInBackUpFile.Items.Add(zipEntry.FileName);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    SS_UI.DisplayMsg(ex.Message + "(2139)",
                        SS_UI.Msg_Problem);
                }
            }
        }
        /// <summary>
        /// Finds the file name for the clicked row, building one when the field is empty, then
        /// shows the image from the drive and from the backup, or restores it from the backup in
        /// restore mode. A row must be selected, since SelectedIndices[0] is read.
        /// </summary>
        private void lvRecordsInSelectedTable_Click(object sender, EventArgs e)
        {
            string strFileName = lvRecordsInSelectedTable.SelectedItems.ToString();
            int intIndex = lvRecordsInSelectedTable.SelectedIndices[0];
            // Reads the subitem at FileNameLocation + 1 as the file name.
            strFileName = lvRecordsInSelectedTable.Items[intIndex].SubItems[t2dCls.FileNameLocation + 1].Text;
            if (strFileName.Length < 1)
            {
                // For Person and Household rows with no name, builds a prefix from the table
                // name's first letter, "-CPH-", the subitem at FileNameLocation, "-" and the GUID;
                // a Person row with 42 there gives "P-CPH-42-" plus the GUID. The first unlisted
                // file starting with it supplies the full name and is selected.
                if (t2dCls.NameOfTableToPlaceIntoListView == "Person" ||
                    t2dCls.NameOfTableToPlaceIntoListView == "Household")
                {
                    strFileName = t2dCls.NameOfTableToPlaceIntoListView.Substring(0, 1) + "-CPH-" +
                        lvRecordsInSelectedTable.Items[intIndex].SubItems[t2dCls.FileNameLocation].Text +
                        "-" + clsEnvironmentVariableValues.SSDataBaseGuidID;
                    if (lbxItemsNotInTable.Items.Count > 0)
                    {
                        for (int i = 0; i < lbxItemsNotInTable.Items.Count; i++)
                        {
                            if (lbxItemsNotInTable.Items[i].ToString().StartsWith(strFileName))
                            {
                                strFileName = lbxItemsNotInTable.Items[i].ToString();
                                lbxItemsNotInTable.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
            // Folder holding the selected table's files, under the database path.
            string strPathOfFile = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath,
                strTablesWithImagesToZipUp[t2dCls.PointerToArray, (int)ImageTablesMasterArrayOffset.eTableName], 1);
            // Last fallback for tables other than Inventory and E-mail: prefix, subitem 6, "-",
            // the GUID and ".JPG". With fewer than seven subitems the index throws and the name
            // becomes empty.
            if (strFileName.Trim() == "" && t2dCls.PointerToArray != TableValues.InventoryTable &&
                t2dCls.PointerToArray != TableValues.EMailTable)
            {
                try
                {
                    strFileName = strInitialFileNameCharacters[t2dCls.PointerToArray] +
                                            lvRecordsInSelectedTable.Items[intIndex].SubItems[6].Text + "-" +
                                                    clsEnvironmentVariableValues.SSDataBaseGuidID + ".JPG";

                }
                catch (Exception)
                {
                    strFileName = "";
                }
            }
            // View mode shows the drive copy and, when the backup file exists, the backup copy
            // (mode 1); restore mode only makes the backup call (mode 0), again only when the file
            // exists.
            if (rdoViewImage.Checked == true)
            {
                strPathOfFile = DisplaySelectedImage(strFileName, strPathOfFile, lblNotAnImageLabelForCurrentImage,
                    pbxCurrentImage);
                if (File.Exists(this.lblFileNameToExamineAndOrRestore.Text))
                {
                    ViewImageFromBackupFileOrRestoreIt(strFileName, pbxBackupImage, 1);
                }
            }
            else if (rdoRestoreSelectedFiles.Checked && File.Exists(this.lblFileNameToExamineAndOrRestore.Text))
            {
                ViewImageFromBackupFileOrRestoreIt(strFileName, pbxBackupImage, 0);
            }
        }
        /// <summary>
        /// Combines folder and name, shows the file in pbxTemp when it exists and has a displayable
        /// extension, and otherwise points pbxTemp at the placeholder path and uses lblTemp for the
        /// message. Returns the combined path.
        /// </summary>
        private string DisplaySelectedImage(string strFileNameOfFile, string strPathOfFile, Label lblTemp, PictureBox pbxTemp)
        {
            strPathOfFile = CombineOrSplitApartPaths(strPathOfFile, strFileNameOfFile, 1);
            // An empty name that combines to a lone backslash means nothing to show: the
            // placeholder is loaded and the label hidden.
            if (strFileNameOfFile == "" && strPathOfFile == "\\")
            {
                pbxTemp.ImageLocation = "C:\\nada.bmp";
                lblTemp.Visible = false;
                return strPathOfFile;
            }
            string strUpperPath = strPathOfFile.ToUpper();
            // The test is an upper-case suffix match without the dot, so "photo.jpg" and
            // "photo.JPEG" both pass.
            bool bIsDisplayableImage = strUpperPath.EndsWith("BMP") || strUpperPath.EndsWith("JPG") ||
                strUpperPath.EndsWith("PNG") || strUpperPath.EndsWith("GIF") || strUpperPath.EndsWith("JPEG");
            if (File.Exists(strPathOfFile))
            {
                if (bIsDisplayableImage)
                {
                    pbxTemp.ImageLocation = strPathOfFile;
                    pbxTemp.Refresh();
                    lblTemp.Visible = false;
                }
                else
                {
                    // An existing non-image file shows lblTemp with whatever text it already
                    // holds.
                    lblTemp.Visible = true;
                    pbxTemp.ImageLocation = "C:\\nada.bmp";
                    lblTemp.Refresh();
                }
            }
            else
            {
                pbxTemp.ImageLocation = "C:\\nada.bmp";
                // For a missing file the "does not exist" text appears only when the name lacks an
                // image extension; a missing image leaves the label as it was.
                if (!bIsDisplayableImage)
                {
                    lblTemp.Text = "File " + strPathOfFile + " Does not exist!";
                    lblTemp.Refresh();
                    lblTemp.Visible = true;
                }
            }
            return strPathOfFile;
        }
        /// <summary>
        /// Checks finance out or in when the box changes, ignored while bolStartingFlag is set.
        /// bolWasRestoreFinanceOnlyEnabled records whether this form holds the check-out and
        /// changes only when an update succeeds.
        /// </summary>
        private void chkCheckOutFinance_CheckedChanged(object sender, EventArgs e)
        {
            if (!bolStartingFlag)
            {
                if (chkCheckOutFinance.Checked && !bolWasRestoreFinanceOnlyEnabled)
                {
                    DialogResult drQ = MessageBox.Show("Do you wish to check OUT Finance?", "Checking out finance:",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (drQ == DialogResult.Yes)
                    {
                        // Fills the template: flag "F", the backup user ID with single quotes
                        // doubled for the SQL literal (null becomes empty), and the current time
                        // in the culture's default format.
                        string strSQLCommand = FINANCE_UPDATE_CHECK_OUT_SQL_COMMAND;
                        strSQLCommand = strSQLCommand.Replace("@PH4FINANCEFLDFLG", "F");
                        strSQLCommand = strSQLCommand.Replace("@PH4USERID",
                            (clsEnvironmentVariableValues.SSBackUpUserID ?? "").Replace("'", "''"));
                        strSQLCommand = strSQLCommand.Replace("@PH4DTG", DateTime.Now.ToString());
                        cnn.Open();
                        bool bQuerySucceeded = RunNonReturnQueryButExecuteOnly(strSQLCommand);
                        cnn.Close();
                        if (bQuerySucceeded)
                        {
                            btnRestoreFinanceOnly.Enabled = true;
                            bolWasRestoreFinanceOnlyEnabled = true;
                            lblFinanceCheckedOutLabelFYI.Visible = true;
                        }
                        else
                        {
                            MessageBox.Show("Unable to check out Finance(2142)!");
                        }
                    }
                    else
                    {
                        // Declining unchecks the box; the event that raises finds it unchecked
                        // with bolWasRestoreFinanceOnlyEnabled still false, so neither branch
                        // runs.
                        chkCheckOutFinance.Checked = false;
                    }
                }
                else if (!chkCheckOutFinance.Checked && bolWasRestoreFinanceOnlyEnabled)
                {
                    DialogResult drQ = DialogResult.Yes;
                    // A restore-finance button reading "FINISHED" means check-in proceeds without
                    // asking.
                    if (btnRestoreFinanceOnly.Text != "FINISHED")
                    {
                        drQ = MessageBox.Show("Do you wish to check in Finance?", "Checking in finance:",
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    }
                    if (drQ == DialogResult.Yes)
                    {
                        // Check-in sets Finance to a single space in every ParishInfo row.
                        string strSQLCommand = "UPDATE ParishInfo SET Finance = ' '";
                        cnn.Open();
                        bool bQuerySucceeded = RunNonReturnQueryButExecuteOnly(strSQLCommand);
                        cnn.Close();
                        if (bQuerySucceeded)
                        {
                            bolWasRestoreFinanceOnlyEnabled = false;
                            lblFinanceCheckedOutLabelFYI.Visible = false;
                            btnRestoreFinanceOnly.Enabled = false;
                            btnRestoreFinanceOnly.Text = "Restore only Finance";
                        }
                        else
                        {
                            MessageBox.Show("Unable to check in Finance(2143)!");
                        }
                    }
                    else
                    {
                        // Declining re-checks the box; the resulting event sees it checked with
                        // bolWasRestoreFinanceOnlyEnabled true, so neither branch runs and the
                        // check-out stays.
                        chkCheckOutFinance.Checked = true;
                    }
                }
            }
        }
        /// <summary>
        /// On the first visit to the tab whose caption upper-cases to "PHOTO MAINTENANCE", opens
        /// the first previous backup if any, then lists the Person table;
        /// bolFirstTimeInPhotoMaintenance stops this repeating.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab.Text.ToUpper() == "PHOTO MAINTENANCE" &&
                bolFirstTimeInPhotoMaintenance == true)
            {
                if (lbxPreviousPhotoBackups.Items.Count > 0)
                {
                    lbxPreviousPhotoBackups.SelectedIndex = 0;
                    // Calls the list's click handler directly with null arguments so the first
                    // backup loads as if clicked.
                    lbxPreviousPhotoBackups_Click(null, null);
                }
                //Populate Listview
                rdoPersonTable.Checked = true;
                WhichTableToShowTheValuesInTheListboxForImageViewing(null, null);
                bolFirstTimeInPhotoMaintenance = false;
            }
        }
        /// <summary>
        /// Runs once, guarded by bolRunActiveFormCode: counts files in each images folder to size
        /// the progress bar, reads image names and needed space from the database, fills the drive
        /// dictionary, shows the space, and ends the previous-backups list with a prompt entry.
        /// </summary>
        private void frmBackUpForm_Shown(object sender, EventArgs e)
        {
            if (bolRunActiveFormCode)
            {
                lblBackupInfoLabel4Photos.Text = "Preparing images...";
                lblBackupInfoLabel4Photos.Visible = true;
                lblBackupInfoLabel4Photos.Refresh();
                // DoEvents lets the "Preparing images..." label paint before the slow work starts.
                Application.DoEvents();
                Cursor.Current = Cursors.WaitCursor;
                cnn.Open();
                ListBox lbxTemp = lbxPreviousPhotoBackups;
                long lngSpaceNeeded = 0;
                prgBackupPhotos.Value = 0;
                prgBackupPhotos.Refresh();
                int iNumOfFilesToProcess = 0;
                // Missing folders add nothing; the maximum is the running file total across
                // existing folders.
                for (int j = 0; j < strImagesLocations.Count(); j++)
                {
                    string strPathToProcess = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strImagesLocations[j],
                        1);

                    if (Directory.Exists(strPathToProcess))
                    {
                        DirectoryInfo di = new DirectoryInfo(strPathToProcess);
                        FileInfo[] fileInfo = di.GetFiles();
                        iNumOfFilesToProcess += fileInfo.Count();
                        prgBackupPhotos.Maximum = iNumOfFilesToProcess;
                    }
                }
                double dblBytes2MB;
                // RetrieveImageNamesFromDatabase takes the starting total and file count and
                // returns the bytes needed; it runs before FillDictionaryWithAllImagesOnDrive.
                lngSpaceNeeded = RetrieveImageNamesFromDatabase(lngSpaceNeeded, iNumOfFilesToProcess);
                FillDictionaryWithAllImagesOnDrive();
                prgBackupPhotos.Value = 0;
                // Resets the bar to MAX_4_PRGBAR for later use by SaveProgress.
                prgBackupPhotos.Maximum = MAX_4_PRGBAR;
                prgBackupPhotos.Refresh();
                // Divides by 1,048,576 bytes per MB, so 5,242,880 bytes shows as "5 MB needed";
                // bytes use thousands separators, e.g. "1,234,567 bytes needed".
                dblBytes2MB = Convert.ToDouble(lngSpaceNeeded) / 1048576;
                lblSpaceRequiredForPhotosBackup.Text = String.Format("{0:#,##0} bytes needed", lngSpaceNeeded);
                lblSpaceRequiredForPhotosBackup_MB.Text = String.Format("{0:#,##0.##} MB needed", dblBytes2MB);
                strBackUpExtension = ZIP_FILE_EXTENSION_FOR_PHOTOS;
                // With no images in dctImageDictionary both labels read zero, whatever
                // lngSpaceNeeded holds.
                if (dctImageDictionary.Count > 0)
                {
                    lblSpaceRequiredForPhotosBackup.Text = String.Format("{0:#,##0} bytes needed", lngSpaceNeeded);
                }
                else
                {
                    lblSpaceRequiredForPhotosBackup.Text = "0 bytes needed";
                    lblSpaceRequiredForPhotosBackup_MB.Text = "0 MB needed";
                }
                this.lblSpaceRequiredLabelOnDriveInfoTab.Text = this.lblSpaceRequiredForPhotosBackup.Text;
                //Fill photo file listing box

                if (lbxTemp.Items.Count > 0) { lbxTemp.Items.Add("Select a file not listed"); }
                else { lbxTemp.Items.Add("Select a file"); }
                // Cleared so later Shown events skip this setup.
                this.bolRunActiveFormCode = false;
                lblBackupInfoLabel4Photos.Visible = false;
                cnn.Close();
                lblBackupPhotosToCaption.Visible = true;
                Application.DoEvents();
                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Returns the hash recorded for strFileLookingFor in the zip's hash list, or "" if no line
        /// matches. Lines are a name, a tab and the hash; the first line whose upper-cased start
        /// matches the trimmed, upper-cased name wins, so a shorter name can match a longer one
        /// listed first.
        /// </summary>
        private string GetHashValueFromBackup(ZipEntry entryOfHashValueTxtFile, string strFileLookingFor)
        {
            string strToReturn = "";
            using (MemoryStream ms = new MemoryStream())
            {
                entryOfHashValueTxtFile.Extract(ms);
                // Rewinds the stream after Extract so the reader starts at the first byte.
                ms.Position = 0;
                System.IO.StreamReader sr = new System.IO.StreamReader(ms);
                string strContentAsFoundInHashFile = sr.ReadToEnd();
                // Splitting on '\n' leaves a trailing '\r' on CRLF lines, removed below:
                // "P-1.JPG", tab, "abc", CR, LF yields "abc".
                string[] strArraySplitContents = strContentAsFoundInHashFile.Split('\n');
                for (int i = 0; i < strArraySplitContents.Count(); i++)
                {
                    if (strArraySplitContents[i].ToUpper().StartsWith(strFileLookingFor.ToUpper().Trim()))
                    {
                        string[] strArrayNameAndHash = strArraySplitContents[i].Split('\t');
                        // Lines without a tab are skipped and the search goes on.
                        if (strArrayNameAndHash.Count() >= 2)
                        {
                            if (strArrayNameAndHash[1].EndsWith('\r'.ToString()))
                            {
                                strToReturn = strArrayNameAndHash[1].Substring(
                                    0, strArrayNameAndHash[1].Length - 1);
                            }
                            else
                            {
                                strToReturn = strArrayNameAndHash[1];
                            }
                            break;
                        }
                    }
                }
            }
            return strToReturn;
        }
        /// <summary>
        /// Clears the last-destination label of the current tab, photos or database.
        /// </summary>
        private void rdoSelectFileDuringRestore_Click(object sender, EventArgs e)
        {
            if (gbytViewingOption == VIEW_PHOTO_TAB_BYTE_INDICATOR)
            {
                lblLastPhotosBackupDestination.Text = "";
            }
            else
            {
                lblLastDBBackupDestination.Text = "";
            }
        }
        #endregion
        #region ChangeIniFile
        /// <summary>
        /// Replaces each ini line starting with "databasename" (any case) by "DatabaseName=" plus
        /// the new name and writes the file back. Returns true only when such a line exists, the
        /// file has under 150 lines and the write succeeds; a missing file returns false.
        /// </summary>
        private bool ChangeIniFile(string strNewDatabaseName)
        {
            bool bStatus = false;
            string strSourceFileName = CombineOrSplitApartPaths(clsEnvironmentVariableValues.VerificationPathLocation,
                SHEPHERDS_STAFF_INI_FILENAME, 1);
            if (File.Exists(strSourceFileName))
            {//Technically, should not need to do any of the following, as the sql program will build the ini and backup files
                //if they do not exist.  However, the below does not slow the limited speed of this process.
                System.IO.StreamReader readFilePointer = new System.IO.StreamReader(strSourceFileName);
                int intElementCounter = 0;
                List<string> strArrayRebuildIniFile = new List<string>();
                string inputLine = "";
                // Reading stops after 151 lines; a file of 150 or more lines leaves
                // intElementCounter at 150 or above, so the check below blocks the write, while a
                // 149-line file is rewritten.
                while ((inputLine = readFilePointer.ReadLine()) != null && intElementCounter <= 150)
                {
                    if (inputLine.ToLower().StartsWith("databasename"))
                    {
                        bStatus = true;
                        inputLine = "DatabaseName=" + strNewDatabaseName;
                    }
                    strArrayRebuildIniFile.Add(inputLine);
                    intElementCounter++;
                }
                if (intElementCounter > 149)
                {
                    bStatus = false;
                }
                // The reader is closed before the same path is opened for writing.
                readFilePointer.Close();

                if (bStatus)
                {
                    try
                    {
                        // A write failure is shown with code 2140 and makes the method return
                        // false.
                        System.IO.StreamWriter writeFilePointer = new System.IO.StreamWriter(strSourceFileName);
                        foreach (string item in strArrayRebuildIniFile)
                        {
                            writeFilePointer.WriteLine(item);
                        }
                        writeFilePointer.Close();
                    }
                    catch (Exception ex)
                    {
                        SS_UI.DisplayMsg(ex.Message + "(2140)", SS_UI.Msg_Problem);
                        bStatus = false;
                    }
                }
            }
            return bStatus;
        }
        #endregion
        #region Encrypt
        /// <summary>
        /// First of three steps revealing chkEncryptDB: a click toggles bytShowEncryptionCheckbox
        /// between 0 and 1; from 2 it falls back to 0.
        /// </summary>
        private void lblCurrentDBCaption_Click(object sender, EventArgs e)
        {
            if (bytShowEncryptionCheckbox == 0)
            {
                bytShowEncryptionCheckbox = 1;
            }
            else
            {
                bytShowEncryptionCheckbox = 0;
            }
        }
        /// <summary>
        /// Second step: a double-click advances 1 to 2 and otherwise resets to 0, so the order must
        /// be kept.
        /// </summary>
        private void lblSpaceNeededLabel_DoubleClick(object sender, EventArgs e)
        {
            if (bytShowEncryptionCheckbox == 1)
            {
                bytShowEncryptionCheckbox = 2;
            }
            else
            {
                bytShowEncryptionCheckbox = 0;
            }
        }
        /// <summary>
        /// Third step: at state 2 a click shows and enables chkEncryptDB; the state is not reset.
        /// </summary>
        private void lblDiskSpaceFreeLabel_Click(object sender, EventArgs e)
        {
            if (bytShowEncryptionCheckbox == 2)
            {
                chkEncryptDB.Visible = true;
                chkEncryptDB.Enabled = true;
            }
        }
        /// <summary>
        /// bolEncryptFlag mirrors the check box after each click.
        /// </summary>
        private void chkEncryptDB_Click(object sender, EventArgs e)
        {
            bolEncryptFlag = chkEncryptDB.Checked;
        }
        /// <summary>
        /// Encrypts the file into a sibling with "ENC" before the last period, e.g. "Data.mdb"
        /// becomes "DataENC.mdb", returning that name or "" on failure. Without a period,
        /// LastIndexOf gives -1 and Substring throws before the try.
        /// </summary>
        private string EncryptFile(string strFileToEncrypt)
        {
            int intPeriodLocation = strFileToEncrypt.LastIndexOf('.');
            string strEncryptedFileName = strFileToEncrypt.Substring(0, intPeriodLocation) +
                 "ENC" + strFileToEncrypt.Substring(intPeriodLocation);

            // The phrase gives the key and, by its length, the key size and vector length.
            string phrase = EnvironmentSetupForInitialization();
            int intPhraseLength = phrase.Length;
            UnicodeEncoding UE = new UnicodeEncoding();
            // UnicodeEncoding is UTF-16, giving two key bytes per phrase character.
            byte[] key = UE.GetBytes(phrase);

            try
            {
                // FileMode.Create replaces any existing file of that name.
                using (FileStream fsOutputFile = new FileStream(strEncryptedFileName, FileMode.Create))
                {
                    using (RijndaelManaged KeyCodeProvider = new RijndaelManaged())
                    {
                        KeyCodeProvider.KeySize = intPhraseLength * 8;
                        // Do not change this string: the initialisation vector is its first
                        // intPhraseLength characters, so files encrypted earlier can only be read with
                        // the same text. A phrase longer than the string makes Substring throw;
                        // the catch below reports that and returns "".
                        const string initVectorAsReadFromAfileThatLooksLikeCorrupted = "zywxvutsrqponmlkjihgfedcba9876543210";
                        string sInitVector = initVectorAsReadFromAfileThatLooksLikeCorrupted.Substring(
                            0, intPhraseLength);

                        // ASCII gives one byte per character, so the vector is intPhraseLength
                        // bytes long.
                        byte[] initVectorBytes = Encoding.ASCII.GetBytes(sInitVector);

                        // Bytes are copied one at a time; disposing the CryptoStream writes the
                        // final padded block before the output file closes.
                        using (CryptoStream cs = new CryptoStream(fsOutputFile,
                            KeyCodeProvider.CreateEncryptor(key, initVectorBytes),
                            CryptoStreamMode.Write))
                        {
                            using (FileStream fsReadOriginal = new FileStream(strFileToEncrypt, FileMode.Open))
                            {
                                int data;
                                int i = 0;
                                while ((data = fsReadOriginal.ReadByte()) != -1)
                                {
                                    cs.WriteByte((byte)data);
                                    i++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a key or vector length the cipher rejects, is shown in a
                // message box and the method returns "".
                MessageBox.Show(ex.Message);
                strEncryptedFileName = "";
            }
            return strEncryptedFileName;
        }
        /// <summary>
        /// Zip-save progress callback: counts calls in intRunCntr, which is not reset here, and on
        /// each iIncrement-th call moves a star along lblBackupInfoLabel4Photos and advances
        /// prgBarToDisplayAndRun.
        /// </summary>
        private void SaveProgress(object sender, SaveProgressEventArgs e)
        {
            intRunCntr++;
            int iIncrement = 1;
            if (dctImageDictionary.Count() > 0)
            {
                // Integer division: with fewer images than MAX_4_PRGBAR the step is (0 + 1) * 20 =
                // 20 calls, and each further multiple adds 20; with no images the step is 1.
                iIncrement = (dctImageDictionary.Count() / MAX_4_PRGBAR + 1) * 20;
                if (iIncrement == 0) { iIncrement = 1; }
            }
            if ((intRunCntr % iIncrement) == 0)
            {
                // IndexOf gives -1 when there is no star, so it starts at position 0; from
                // position 5 it moves to 6 (six spaces, then the star), and once at 21 it wraps to
                // 1.
                int iTemp = lblBackupInfoLabel4Photos.Text.IndexOf("*");
                if (iTemp > 20)
                {
                    iTemp = 1;
                }
                else
                {
                    iTemp += 1;
                }
                string strSpace = "";
                if (iTemp > 0)
                {
                    strSpace = new string(' ', iTemp);
                }
                strSpace += "*";
                // Padding to 21 characters keeps the label width steady while the star is within
                // the first 21 places.
                strSpace = strSpace.PadRight(21, ' ');
                if (prgBarToDisplayAndRun.Value < 76)
                {
                    // Stepping the value down and back up forces the bar to repaint before it
                    // increments; at the bar's minimum there is no step down. The bar stops
                    // advancing at 76.
                    int intProgressValue = prgBarToDisplayAndRun.Value;
                    intProgressValue -= 1;
                    if (intProgressValue >= prgBarToDisplayAndRun.Minimum) prgBarToDisplayAndRun.Value = intProgressValue;
                    intProgressValue += 1;
                    prgBarToDisplayAndRun.Value = intProgressValue;
                    prgBarToDisplayAndRun.Increment(1);
                    prgBarToDisplayAndRun.Refresh();
                }
                else
                {
                    prgBarToDisplayAndRun.Refresh();
                }
                lblBackupInfoLabel4Photos.Text = strSpace;
                lblBackupInfoLabel4Photos.Refresh();
            }
        }
        /// <summary>
        /// Toggles the current tab's space labels between byte and MB versions; the byte pair's
        /// visibility decides the direction.
        /// </summary>
        private void ShowMBsInLabelsOfSpace(object sender, EventArgs e)
        {
            if (gbytViewingOption == VIEW_DBTAB_BYTE_INDICATOR)
            {
                if (lblSpaceRequired.Visible)
                {
                    lblSpaceRequired.Visible = false;
                    lblDiskSpaceFree.Visible = false;
                    lblSpaceRequired_MB.Visible = true;
                    lblDiskSpaceFree_MB.Visible = true;
                }
                else
                {
                    lblSpaceRequired.Visible = true;
                    lblDiskSpaceFree.Visible = true;
                    lblSpaceRequired_MB.Visible = false;
                    lblDiskSpaceFree_MB.Visible = false;
                }
            }
            else if (gbytViewingOption == VIEW_PHOTO_TAB_BYTE_INDICATOR)
            {
                if (lblSpaceRequiredForPhotosBackup.Visible)
                {
                    lblSpaceRequiredForPhotosBackup.Visible = false;
                    lblDiskSpaceFree4Photos.Visible = false;
                    lblDiskSpaceFree4Photos_MB.Visible = true;
                    lblSpaceRequiredForPhotosBackup_MB.Visible = true;
                }
                else
                {
                    lblSpaceRequiredForPhotosBackup.Visible = true;
                    lblDiskSpaceFree4Photos.Visible = true;
                    lblDiskSpaceFree4Photos_MB.Visible = false;
                    lblSpaceRequiredForPhotosBackup_MB.Visible = false;
                }
            }
        }
        /// <summary>
        /// Shows or hides the backup-file list, its caption and its restore button with the check
        /// box.
        /// </summary>
        private void chkLookForBackupFiles_Click(object sender, EventArgs e)
        {
            if (chkLookForBackupFiles.Checked == true)
            {
                lbxBackupFileListing.Visible = true;
                lblBackUpsFoundInDirLabel.Visible = true;
                btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Visible = true;
            }
            else
            {
                btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Visible = false;
                lbxBackupFileListing.Visible = false;
                lblBackUpsFoundInDirLabel.Visible = false;
            }
        }
        /// <summary>
        /// Quick backup for either tab, driven by the last-backup-found label: "N/A" runs
        /// BackupDataProcedure(true, true); the found and not-found states reuse the last
        /// destination's folder, name a new zip from the date and back up to the locations
        /// DetermineLocationsForBackUpOperation returns.
        /// </summary>
        private void PerformQuickBackUpCalledFromQuickButton(
            Label lblTempLastBackupFileFound, Label lblTempLastBackupDestination, Label lblTempSpaceRequired,
            Label lblTempZipFileName)
        {
            if (lblTempLastBackupFileFound.Text == "N/A")
            {
                BackupDataProcedure(true, true);
            }
            else if (lblTempLastBackupFileFound.Text == PREVIOUS_BACKUP_FOUND)
            {
                string strFolderOfLastBackup = CombineOrSplitApartPaths(lblTempLastBackupDestination.Text, null, 1);
                if (Directory.Exists(strFolderOfLastBackup))
                {
                    lblTempZipFileName.Text = CombineOrSplitApartPaths(strFolderOfLastBackup, CreateNameFromDate(
                            strBackUpExtension, true, false), 1);
                    BackupDataProcedure(DetermineLocationsForBackUpOperation(0, 0, lblTempSpaceRequired.Text), false);
                }
                else
                {
                    // Only the found state reports a missing folder (code 2141); the not-found
                    // state then does nothing.
                    SS_UI.DisplayMsg(strFolderOfLastBackup + " does not exist(2141)!", SS_UI.Msg_Problem);
                }
            }
            else if (lblTempLastBackupFileFound.Text == PREVIOUS_BACKUP_NOT_FOUND)
            {
                string strFolderOfLastBackup = CombineOrSplitApartPaths(lblTempLastBackupDestination.Text, null, 1);
                if (Directory.Exists(strFolderOfLastBackup))
                {
                    lblTempZipFileName.Text = CombineOrSplitApartPaths(strFolderOfLastBackup, CreateNameFromDate(
                            strBackUpExtension, true, false), 1);
                    BackupDataProcedure(DetermineLocationsForBackUpOperation(0, 0, lblTempSpaceRequired.Text), false);
                }
            }
        }
        /// <summary>
        /// Database-tab quick backup with that tab's labels.
        /// </summary>
        private void btnQuickDBBackupToSameLocation_Click(object sender, EventArgs e)
        {
            PerformQuickBackUpCalledFromQuickButton(
                this.lblLastDBBackupFileFound, this.lblLastDBBackupDestination,
                this.lblSpaceRequired, this.lblZipFileName4DB);
        }
        /// <summary>
        /// Photo-tab quick backup with the photo labels.
        /// </summary>
        private void btnQuickPhotosBackupToSameLocation_Click(object sender, EventArgs e)
        {
            PerformQuickBackUpCalledFromQuickButton(
                this.lblLastPhotosBackupFileFound, this.lblLastPhotosBackupDestination,
                this.lblSpaceRequiredForPhotosBackup, this.lblZipFileName4Photos);
        }
        /// <summary>
        /// Restores images from a backup zip in the mode chosen by radio buttons. Selected-file and
        /// fix-pointer modes stop before restoring; the others may ask which file to use, then call
        /// StartRestoreProcess with a *.PTS filter.
        /// </summary>
        private void btnRestorePhotosAndAttachments_Click(object sender, EventArgs e)
        {
            long lngFilesMarkedForRestore = 0;
            bool bolProceedWithRestore = true;
            byte bytRestoreOption = OPTION_FOR_PHOTOS;
            // Marks for restore only the entries whose size is -1. lngFilesMarkedForRestore counts
            // the files marked.
            if (rdoRestoreOnlyMissingImages.Checked) // same name but different last write
            {
                bytRestoreOption = OPTION_FOR_PHOTOS;
                foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> item in dctImageDictionary)
                {
                    if (item.Value.lngFileSize == -1)
                    { // Does not exist, or same name, but dates were different.
                        item.Value.bolRestoreThisFile = true;
                        lngFilesMarkedForRestore += 1;
                    }
                    else
                    { // Exists
                        item.Value.bolRestoreThisFile = false;
                    }
                }
            }
            else if (rdoRestoreMissingAndDifferentImages.Checked)
            {
                bytRestoreOption = OPTION_FOR_PHOTOS;
                // Marking in this mode is left to GetListingOfHashesOfFilesInBackup.
                GetListingOfHashesOfFilesInBackup();
            }
            else if (rdoRestoreAllImages.Checked)
            {
                bytRestoreOption = OPTION_FOR_PHOTOS;
                // FlipFlagInAllDctImageDictionary(true, 0) returns the count it marked.
                lngFilesMarkedForRestore = FlipFlagInAllDctImageDictionary(true, 0);
            }
            else if (rdoRestoreSelectedFiles.Checked)
            {
                bolProceedWithRestore = false;
            }
            else if (rdoFixBrokenPointers.Checked)
            {
                bolProceedWithRestore = false;
            }
            else if (rdoRestoreAllImagesInZipFileEvenIfNotInDB.Checked)
            {
                // This mode uses another option byte and marks no dictionary entries here.
                bytRestoreOption = OPTION_FOR_ALL_NON_DB_TABLES_THAT_EITHER_CONTAIN_IMAGE_OR_LINK_TO_IMAGE;
            }
            // Asks only when the restore check box is clear and the named file exists: Yes keeps
            // it, No empties the label, Cancel aborts.
            if (chkRestoreThisZipFileForImages.Checked == false && File.Exists(lblFileNameToExamineAndOrRestore.Text) == true)
            {
                DialogResult drQ = MessageBox.Show("Do you wish to restore " + lblFileNameToExamineAndOrRestore.Text +
                    " (yes) or select another file (no)?", "Choose file to restore:", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                if (drQ == DialogResult.Cancel)
                {
                    bolProceedWithRestore = false;
                }
                else if (drQ == DialogResult.No)
                {
                    lblFileNameToExamineAndOrRestore.Text = ""; // Force the open dialog
                }
            }
            if (bolProceedWithRestore)
            {
                StartRestoreProcess(lblFileNameToExamineAndOrRestore, bytRestoreOption, "Restore Photos|*.PTS|All|*.*", true);
                // After restoring all images, each entry's size is re-read, its MD5 hash
                // recomputed (empty when the size is -1), and dctImagesOnDrive rebuilt so later
                // listings see the restored files.
                if (rdoRestoreAllImagesInZipFileEvenIfNotInDB.Checked ||
                    rdoRestoreAllImages.Checked)
                {
                    if (File.Exists(lblFileNameToExamineAndOrRestore.Text))
                    {
                        VelroLor cmn =  new VelroLor();
                        foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> item in dctImageDictionary)
                        {
                            item.Value.lngFileSize = GetFileSize(item.Value.strFileNameAndLocation);
                            item.Value.strHashValue = (item.Value.lngFileSize == -1) ? "" : cmn.GetHashValueForFile(item.Value.strFileNameAndLocation, true, "MD5");
                        }
                        FillDictionaryWithAllImagesOnDrive();
                    }
                }
            }
        }
        private void UnUsedZippingCode()
        {
        }
    }

    #endregion
}
