/*
 * Handles the backup form's smaller jobs: checking backup file names and zip contents, restoring
 * photo entries from a zip archive to the paths held in dctImageDictionary, and finding free space
 * for a target path. It also opens web help pages, toggles the debugging level and links the FTP
 * checkbox to the encryption flag. Restore and examination both read the zip path from
 * lblFileNameToExamineAndOrRestore, so that label must hold a file path before they run.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Management;
using System.Windows.Forms;
using Ionic.Zip;


namespace BririMex
{
    public partial class frmBackUpForm : System.Windows.Forms.Form
    {
        #region Class Scope Declarations

        /// <summary>
        /// Uses string.Contains, which is ordinal and case-sensitive, so the database GUID must
        /// appear in the name with the same casing.
        /// </summary>
        private bool CheckForDBGuidInFileName(string strFileNameToCheckForDBGuid)
        {
            if (strFileNameToCheckForDBGuid.Contains(clsEnvironmentVariableValues.SSDataBaseGuidID))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        private void FileToRestoreExistsEnableButtonToRestore()
        {
            // Only reports whether the label's path exists; it enables nothing itself.
            if (File.Exists(lblFileNameToExamineAndOrRestore.Text))
            {
                _ = MessageBox.Show("Select Restore button now!");

            }
            else
            {
                _ = SS_UI.DisplayMsg("File not found or not selected(2132)!", SS_UI.Msg_Problem);

            }
        }

        /// <summary>
        /// Opens the zip named in the label just to test for one entry; any failure, such as a
        /// missing or corrupt file, is reported through ProcessError and yields false.
        /// </summary>
        private bool LookForFileInBackup(string strEntityName)
        {
            bool bolReturnValue = false;
            try
            {
                using (ZipFile zip = ZipFile.Read(lblFileNameToExamineAndOrRestore.Text))
                {
                    bolReturnValue = zip.ContainsEntry(strEntityName);
                }
            }
            catch (Exception Exc)
            {
                _ = SS_UI.ProcessError(Exc, 0, Name, System.Reflection.MethodInfo.GetCurrentMethod().Name, 0);
            }

            return bolReturnValue;
        }

        private void ExtractFilesFromZipFile(
                                            int intCntr,
                                            int intModOperator,
                                                   string strFileToRestore)
        {
            using (ZipFile zip = ZipFile.Read(strFileToRestore))
            {

                // Only archives whose upper-cased name ends with the photo extension are walked;
                // any other archive extracts nothing but still ends with the Finished message.
                if (strFileToRestore.ToUpper().EndsWith(ZIP_FILE_EXTENSION_FOR_PHOTOS))
                {

                    foreach (ZipEntry ZipEntryForPhoto in zip)
                    {
                        // An entry that names no image in dctImageDictionary has nowhere to go.
                        if (!dctImageDictionary.ContainsKey(ZipEntryForPhoto.FileName.ToUpper())) continue;
                        // ZipEntryForPhoto.FileName as a key
                        string strExtractDestinationPhotoForThisKey = dctImageDictionary[ZipEntryForPhoto.FileName.ToUpper()].strFileNameAndLocation;

                        // An image counts as missing when its recorded size is -1.
                        if (rdoRestoreOnlyMissingImages.Checked && dctImageDictionary[ZipEntryForPhoto.FileName.ToUpper()].lngFileSize == -1)
                        {

                            // Passes true for every photo extraction, whichever radio button chose
                            // the entry.
                            ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(ZipEntryForPhoto, strExtractDestinationPhotoForThisKey, true);
                        }
                        else if (rdoRestoreAllImages.Checked)
                        {

                            // With Restore All selected, every entry found in dctImageDictionary
                            // is extracted, whatever its recorded size.
                            ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(ZipEntryForPhoto, strExtractDestinationPhotoForThisKey, true);


                        }


                    }

                }

            }

            SS_UI.DisplayInfoMsg("Finished!", "Finished!");


        }
        /// <summary>
        /// Returns bytes free for a location: UNC paths are asked of the share, local paths are
        /// looked up in dctDriveInfo by their first three characters, and -1 means the drive was
        /// not found. A path shorter than three characters makes Substring throw.
        /// </summary>
        private long DetermineHowMuchFreeSpaceForThisParameter(string strCheckThisLocationForFreeSpace)
        {
            long lngAmountOfFreeSpaceFoundFromWithinDctDrives = 0;

            if (strCheckThisLocationForFreeSpace.StartsWith(@"\\"))
            {
                lngAmountOfFreeSpaceFoundFromWithinDctDrives = GetAvailableSpaceOnSharedDrive(strCheckThisLocationForFreeSpace);
            }
            else
            {
                // we need to ignore any upper on lower comparisons here.

                string strDriveKey = strCheckThisLocationForFreeSpace.Substring(0, 3);

                // Builds the all-lower or all-upper form of the key, so "d:\Backups" gives "d:\"
                // and then "D:\"; a mixed-case key gets only these two tries.
                string strDriveKeyOtherCase = strDriveKey == strDriveKey.ToUpper() ? strDriveKey.ToLower() : strDriveKey.ToUpper();

                if (dctDriveInfo.ContainsKey(strDriveKey))
                {

                    lngAmountOfFreeSpaceFoundFromWithinDctDrives = dctDriveInfo[strDriveKey].di.AvailableFreeSpace;

                }
                else if (dctDriveInfo.ContainsKey(strDriveKeyOtherCase))
                {

                    lngAmountOfFreeSpaceFoundFromWithinDctDrives = dctDriveInfo[strDriveKeyOtherCase].di.AvailableFreeSpace;
                }
                else
                {

                    lngAmountOfFreeSpaceFoundFromWithinDctDrives = -1;
                }
            }
            return lngAmountOfFreeSpaceFoundFromWithinDctDrives;
        }

        private string EnvironmentSetupForInitialization()
        {
            // Each PadRight only pads up to its given width, so the result is always 16
            // characters.
            return "CHANGE_ME".PadRight(10, 'z').PadRight(12, 'a').PadRight(14, 'm').PadRight(16, '!');
        }



        #region Help Related

        private void btnHelpBackupDB_Click(object sender, EventArgs e)
        {
            LaunchWebHelp(221736467);
        }
        /// <summary>
        /// Builds the article address from the numeric ID; if starting the browser fails, the
        /// exception is swallowed and the user sees nothing.
        /// </summary>
        private void LaunchWebHelp(Int64 lngHelpID)
        {

            try
            {
                System.Diagnostics.Process.Start("https://help.example/hc/en-us/articles/" + lngHelpID.ToString());

            }
            catch (System.Exception)
            {


            }
        }

        private void btnHelpRestoreDB_Click(object sender, EventArgs e)
        {
            LaunchWebHelp(115009609087);
        }

        private void btnHelpBackupPhotos_Click(object sender, EventArgs e)
        {
            LaunchWebHelp(115009778528);
        }

        private void btnHelpRestorePhotos_Click(object sender, EventArgs e)
        {
            LaunchWebHelp(115009779548);
        }

        private void btnHelpPhotoMaint_Click(object sender, EventArgs e)
        {
            LaunchWebHelp(115010223347);
        }
        #endregion
        private void btnSetDebugging_Click(object sender, EventArgs e)
        {


            // Any level other than 0 drops back to 0, so repeated clicks alternate between 0 and
            // 1, with image 5 shown for on and image 4 for off.
            if (iDebuggingLevel == 0)
            {
                iDebuggingLevel = 1;
                btnSetDebugging.ImageIndex = 5;

            }
            else
            {
                iDebuggingLevel = 0;
                btnSetDebugging.ImageIndex = 4;
            }


        }

        private void chkFTPbackUp2Server_CheckedChanged(object sender, EventArgs e)
        {

            // bolEncryptFlag tracks the checkbox, so turning on the server upload also turns on
            // encryption, and clearing it turns encryption off.
            if (chkFTPbackUp2Server.Checked)
            {
                bolEncryptFlag = true;
            }
            else
            {
                bolEncryptFlag = false;
            }
        }

        private void chkInternal_CheckedChanged(object sender, EventArgs e)
        {
            // Shows and enables the server-upload checkbox on every change, even when chkInternal
            // is being cleared.
            chkFTPbackUp2Server.Visible = true;
            chkFTPbackUp2Server.Enabled = true;

        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components container, if one was created, before the base
            // form releases its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

    }




}
