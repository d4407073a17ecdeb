/*
 * Runs the backup and restore actions of the backup form for either the database or the photo
 * files, chosen by gbytViewingOption. BackupDataProcedure is the hub: the backup buttons pick a
 * progress bar and a free-space result, then call it. It copies and hash-checks the database,
 * zips, verifies, can upload by FTP, appends to a history file and sets strBackupStatus and
 * bolExitProgram for later steps. The restore handlers set checkboxes, radio buttons and labels
 * first, because StartRestoreProcess and RestoreAllImages read those controls.
 * ReadBackupHistoryTable fills the previous-location combo boxes, backup lists and calendar from a
 * sequence of queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BririMex;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;

namespace BririMex
{
    public partial class frmBackUpForm : Form
    {
		/// <summary>
		/// Backs up the database or the photos. bolEnoughSpaceForBackup only decides whether to ask
		/// before going on. bolLocationNeedsToBeSelected lets the "choose location during backup"
		/// radio button force the save dialog. Ends by clearing bolAbortFlag and closing the form
		/// when bolExitProgram is set.
		/// </summary>
		private	void BackupDataProcedure(bool bolEnoughSpaceForBackup, bool bolLocationNeedsToBeSelected=true)
		{
			Cursor.Current = Cursors.WaitCursor;
			if (!bolAbortFlag)
			{
				DialogResult drResult = DialogResult.Yes;
				if (!bolEnoughSpaceForBackup)
				{
					drResult=MessageBox.Show("There does not appear to be enough disk space to do a backup.  Do you wish to try, anyway?"
						, "Try to do backup", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				}
				if (drResult==DialogResult.Yes)
				{
					// Callers normally set prgBarToDisplayAndRun before the call. When they don't,
					// the bar for the current viewing option is used.
					if (prgBarToDisplayAndRun == null)
					{
						prgBarToDisplayAndRun = gbytViewingOption == NonNumericConstants.cnstCodeBackupDB ? prgBackupDatabase : prgBackupPhotos;
					}
					prgBarToDisplayAndRun.Value=0;
					Label lblZipFileName=gbytViewingOption==NonNumericConstants.cnstCodeBackupDB ? lblZipFileName4DB : lblZipFileName4Photos;
					RadioButton rdoToUse =  gbytViewingOption == NonNumericConstants.cnstCodeBackupDB
						? rdoChooseDBLocationDuringBackup : rdoChoosePhotosLocationDuringBackup;
				    bool bolContinue = true;
					// The save dialog also opens when the directory taken from the zip-name label
					// doesn't exist, whatever the flag says, so an empty or stale label still
					// leads to a chosen location.
					if ((rdoToUse.Checked && bolLocationNeedsToBeSelected) || !Directory.Exists(CombineOrSplitApartPaths(lblZipFileName.Text, null)))
					{
						bolContinue = PickFileFromTheSaveFileDialogWindow();
					}
					if (bolContinue)
					{
						Cursor.Current = Cursors.WaitCursor;
						var objWELVANIX = new VelroLor();
						string strHashValue = "";
						bool bolBackupSuccessful = false;
						bool bolEncryptFileThisTime = bolEncryptFlag;
						bool bolWillVerifyLater = false;
						bool bolNoImagesInDB = false;
						// The verification folder gets a new date-based name under the existing
						// path, or under C:\ when none is set yet. The copy made below is placed
						// there.
						if (clsEnvironmentVariableValues.VerificationPathLocation != null)
						{
							clsEnvironmentVariableValues.VerificationPathLocation = CombineOrSplitApartPaths(clsEnvironmentVariableValues.VerificationPathLocation, CreateNameFromDate(), 1, true);
						}
						else
						{
							clsEnvironmentVariableValues.VerificationPathLocation = CombineOrSplitApartPaths("C:\\", CreateNameFromDate(), 1, true);
						}
						if (gbytViewingOption == NonNumericConstants.cnstCodeBackupDB)
						{
							// The progress is split into quarters. The copy step moves the bar to
							// 25, the hash step to 50, and the code after zipping fills the rest.
							prgBarToDisplayAndRun.Value+=25;
							prgBarToDisplayAndRun.Refresh();

							clsEnvironmentVariableValues.VerificationLocationAndName4MDB = CombineOrSplitApartPaths(clsEnvironmentVariableValues.VerificationPathLocation, CreateNameFromDate(".MDB"));

							// The key SSDatabaseName must be in dctSSDBDictionary. This lookup
							// sits outside the try, so a missing key throws out of the method.
							FileAttributesForFilesToBackUpClass fafftbcTemp = dctSSDBDictionary[clsEnvironmentVariableValues.SSDatabaseName];
							Dictionary<string, FileAttributesForFilesToBackUpClass> dctTemp = new Dictionary<string, FileAttributesForFilesToBackUpClass>();

							try
							{
								// dctTemp holds a single entry keyed by the upper-cased backup
								// name. It is the list of files handed to the zip and verify
								// steps, and its path is changed below to point at the
								// verification copy rather than the live database.
								dctTemp.Add(clsEnvironmentVariableValues.GetSSBackupNameForMDB.ToUpper(), fafftbcTemp);
								File.Copy(clsEnvironmentVariableValues.SSDatabaseFullName, clsEnvironmentVariableValues.VerificationLocationAndName4MDB);
								rtxtReadMeInfo.Text = rtxtReadMeInfo.Text+"Name of the database copy = "+clsEnvironmentVariableValues.VerificationLocationAndName4MDB +"\n";
								string strTemp = objWELVANIX.GetHashValueForFile(clsEnvironmentVariableValues.SSDatabaseFullName, true);
								strHashValue = objWELVANIX.GetHashValueForFile(clsEnvironmentVariableValues.VerificationLocationAndName4MDB, true);
								dctTemp[clsEnvironmentVariableValues.GetSSBackupNameForMDB.ToUpper()].strHashValue = strHashValue;
								dctTemp[clsEnvironmentVariableValues.GetSSBackupNameForMDB.ToUpper()].strFileNameAndLocation
									= clsEnvironmentVariableValues.VerificationLocationAndName4MDB;
								rtxtReadMeInfo.Text = rtxtReadMeInfo.Text + "Verification of copy operation: \n\tOriginal database hash value = "
									+strTemp+ "\n\tHash value from copy = " +strHashValue+"\n";
								// A hash mismatch alone doesn't stop the backup. The copy is
								// opened and queried, and only a failure there clears bolContinue.
								if (strTemp != strHashValue)
								{
									bolContinue = CheckDatabaseForFunctionality(bolContinue);
								}
							}
							catch (Exception exp)
							{
								// The error text goes into the readme box with its numeric code
								// appended, and zipping is skipped because bolContinue is now
								// false.
								string strMessageTemp = PRE_STRING_FOR_ERROR_MESSAGE + exp.Message+"(2108)";
								bolContinue = false;
								rtxtReadMeInfo.Text=rtxtReadMeInfo.Text+strMessageTemp+ "\n";
							}
							prgBarToDisplayAndRun.Value += 25;
							prgBarToDisplayAndRun.Refresh();
							if (bolContinue)
							{
								ZipUpFilesInDictionaryListingOfFiles(objWELVANIX, strHashValue, bolEncryptFileThisTime, dctTemp);
							}
							// The temporary copy is deleted only when the name returned for mode 2
							// starts with BACKUP_FILENAME_PREFIX. A delete failure is only shown
							// and does not stop the backup.
							if (File.Exists(dctTemp[clsEnvironmentVariableValues.GetSSBackupNameForMDB.ToUpper()].strFileNameAndLocation))
							{
								if (CombineOrSplitApartPaths(dctTemp[clsEnvironmentVariableValues.GetSSBackupNameForMDB.ToUpper()].strFileNameAndLocation,null,2).StartsWith(BACKUP_FILENAME_PREFIX))
								{
									try
									{
										File.Delete(dctTemp[clsEnvironmentVariableValues.GetSSBackupNameForMDB.ToUpper()].strFileNameAndLocation);
									}
									catch (Exception exp1)
									{
										SS_UI.DisplayMsg(exp1.Message + "(2127)", SS_UI.Msg_Problem);
									}
								}
							}
							int intTempValue;
							// Tops the bar up without passing 100. At 50 the step is 25, reaching
							// 75. At 90 the step is 100 − 90 = 10, reaching 100.
							if (prgBarToDisplayAndRun.Value > 74)
							{
								intTempValue = 100 - prgBarToDisplayAndRun.Value;
							}
							else
							{
								intTempValue = 25;
							}
							prgBarToDisplayAndRun.Value+=intTempValue;
							prgBarToDisplayAndRun.Refresh();
							// Verification runs only when DestinationLocation names an existing
							// file. Otherwise bolBackupSuccessful stays false and the backup is
							// counted as failed below.
							if (File.Exists(clsEnvironmentVariableValues.DestinationLocation))
							{
								VerifyTheBackup(objWELVANIX, ref bolBackupSuccessful, ref bolWillVerifyLater, dctTemp);
							}
							else
							{
								SS_UI.DisplayMsg("The backup file " + clsEnvironmentVariableValues.DestinationLocation + " does not exist(2147)! ", SS_UI.Msg_Problem);
							}
							strBackupStatus = "BACKUP DATABASE\t";
							// Sets the bar to exactly 100, whatever value the verify step left.
							prgBarToDisplayAndRun.Value+=100-prgBarToDisplayAndRun.Value;
							prgBarToDisplayAndRun.Refresh();
							if (bolBackupSuccessful && !bolAbortFlag)
							{
								if (chkFTPbackUp2Server.Checked)
								{
									prgBarToDisplayAndRun.Value=0;
									prgBarToDisplayAndRun.Refresh();
									// The upload reports progress on the same bar, which is why it
									// is reset to 0 first.
									FTP_Class ftpClassObject = new FTP_Class(chkInternal.Checked);
									ftpClassObject.prgBarTemp = prgBarToDisplayAndRun;

									lblBackupInfoLabel4DB.Visible=true;
									lblBackupInfoLabel4DB.Text="Uploading Database to RENVATRA";
									lblBackupInfoLabel4DB.Refresh();
									if (ftpClassObject.RetreiveNewAccountInfo())
									{
										lblBackupInfoLabel4DB.Text="Uploading Database to RENVATRA...";
										lblBackupInfoLabel4DB.Refresh();

										ftpClassObject.UploadFile2FTPSite(
											clsEnvironmentVariableValues.DestinationLocation,
											clsEnvironmentVariableValues.HashValueOfFinalDestinationFile,
											clsEnvironmentVariableValues.VerificationPathLocation
											);
										// The result string is compared case-insensitively. A
										// value other than FAILURE or SUCCESS appends no flag, so
										// the status field after the first tab then holds the
										// destination path.
										if (ftpClassObject.strResults.ToUpper()=="FAILURE")
										{
											strBackupStatus+="0\t";
											lblBackupInfoLabel4DB.Text="Unable to upload the database to RENVATRA!";
											lblBackupInfoLabel4DB.Refresh();
										}
										else if (ftpClassObject.strResults.ToUpper()=="SUCCESS")
										{
											strBackupStatus+="1\t";
											// The history table is updated here only on a
											// successful upload. With the FTP box unchecked it is
											// updated in the common block after the branches.
											IsUploadedToWELVANIX=true;
											// Update history file with actual hash value of copy
											UpdateBackUpHistoryTable(strHashValue, bolBackupSuccessful, bolEncryptFileThisTime, bolWillVerifyLater);
											lblBackupInfoLabel4DB.Text="Successfully uploaded the database to RENVATRA";
											lblBackupInfoLabel4DB.Refresh();
										}
									}
									else
									{
										strBackupStatus+="0\t";
										lblBackupInfoLabel4DB.Text="Problems with contacting FTP Server.  Contact WELVANIX...";
										lblBackupInfoLabel4DB.Refresh();
									}
									ftpClassObject=null;
								}
								else
								{
									strBackupStatus+="1\t";
								}
								// The form is set to close after any verified backup that wasn't
								// aborted, even when the upload failed.
								bolExitProgram = true;
							}
							else
							{
								strBackupStatus+="0\t";
							}
							strBackupStatus+=clsEnvironmentVariableValues.DestinationLocation;
							// Appends one ASCII, tab-separated line per database backup to
							// SSBackupHistoryFile.txt in the database folder: destination, user
							// ID, machine name, database GUID and a trailing tab.
							StreamWriter sw = new StreamWriter(CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, "SSBackupHistoryFile.txt"), true, Encoding.ASCII);
							string strOutput= clsEnvironmentVariableValues.DestinationLocation+"\t"
								+clsEnvironmentVariableValues.SSBackUpUserID+"\t"+clsEnvironmentVariableValues.MachineName
							+"\t"+clsEnvironmentVariableValues.SSDataBaseGuidID+"\t";
							sw.WriteLine(strOutput);
							sw.Close();
							prgBarToDisplayAndRun.Value=0;
							prgBarToDisplayAndRun.Refresh();
							// After showing its own failure message, this path clears
							// bolDisplayMessage, as the other failure paths below do.
							if (!bolBackupSuccessful || bolAbortFlag)
							{
								SS_UI.DisplayMsg("The backup failed!(2128)", "Backup database...");
								bolDisplayMessage = false;
							}
						}
						else if (gbytViewingOption == NonNumericConstants.cnstCodeBackupPhotos && dctImagesOnDrive.Count>0) //Photos
						{
							// Photos are backed up only when the database points at some images.
							// An empty dctImageDictionary sets bolNoImagesInDB, which keeps the
							// generic failure message below from showing as well.
							bool bolDoNotContinueWithPhotoBackup = false;
							if (dctImageDictionary.Count == 0)
							{
								bolNoImagesInDB=true;
								strBackupStatus="PHOTOS\t0\tNo Images in database (2114)";
								MessageBox.Show("There are no images being pointed by the database.  Thus, no backup will be done! (2114)");
								bolDoNotContinueWithPhotoBackup = true;
							}
							if (!bolDoNotContinueWithPhotoBackup)
							{
								// Photos are never encrypted. "PHOTOS" stands in for the hash
								// value passed to the zip step and recorded in the history.
								strHashValue = "PHOTOS";
								ZipUpFilesInDictionaryListingOfFiles(objWELVANIX, "PHOTOS", false, dctImageDictionary);
								if (File.Exists(clsEnvironmentVariableValues.DestinationLocation))
								{
									VerifyTheBackup(objWELVANIX, ref bolBackupSuccessful, ref bolWillVerifyLater, dctImageDictionary);
								}
								prgBarToDisplayAndRun.Value=0;
								prgBarToDisplayAndRun.Refresh();
							}
						}
						else if (gbytViewingOption == NonNumericConstants.cnstCodeBackupPhotos && dctImagesOnDrive.Count == 0)
						{
							// The message depends on what the database references. With 12
							// referenced images it reads "...there are 12 images that should exist
							// on this drive! (2113)".
							StringBuilder sb=new StringBuilder("There are no images on the drive to backup");
							if (dctImageDictionary.Count > 0)
							{
								sb.Append("!  However, there are " + dctImageDictionary.Count.ToString()
									+ " images that should exist on this drive! ");
							}
							else
							{
								sb.Append(" and according to the database there are no images being referenced! ");
							}
							bolNoImagesInDB=true;
							sb.Append("(2113)");
							strBackupStatus="BACKUP PHOTOS\t0\t"+sb.ToString();
							MessageBox.Show(sb.ToString());
						}
						else
						{
							SS_UI.DisplayInfoMsg("Error in frmBackUpForm:" +
									"  One of the radio buttons for choosing the type of files to backup needs to be selected!(2107)",
									SS_UI.Msg_RequiredInfoMissing);
						}

						// -this is here, since FTP could not have been performed yet
						if (File.Exists(clsEnvironmentVariableValues.DestinationLocation)
							&& !chkFTPbackUp2Server.Checked)
						{
							UpdateBackUpHistoryTable(strHashValue, bolBackupSuccessful, bolEncryptFileThisTime, bolWillVerifyLater);
							strBackupStatus = "BACKUP "
								+ (gbytViewingOption == NonNumericConstants.cnstCodeBackupDB ? "DATABASE\t" : "PHOTOS\t");
							if (bolBackupSuccessful)
							{
								strBackupStatus+="1\t";
								bolExitProgram = true;
							}
							else
							{
								strBackupStatus+="0\t";
							}
							strBackupStatus+=clsEnvironmentVariableValues.DestinationLocation;
						}
						else if (File.Exists(clsEnvironmentVariableValues.DestinationLocation)
							&& chkFTPbackUp2Server.Checked
							&& (gbytViewingOption==NonNumericConstants.cnstCodeBackupDB))
						{
							// if FTP uploading is checked and the backup happened successfully
							string strMessage = "The backup was successfully created; however, this file could not be uploaded to RENVATRA.";
							// Field 1 of the tab-split status is the flag appended in the FTP
							// branch, so "1" there means the upload succeeded.
							if (strBackupStatus.Contains('\t'))
							{
								if (strBackupStatus.Split('\t')[1] == "1")
								{
									strMessage="The backup was successfully created and uploaded to RENVATRA!";
								}
							}
							else
							{ // Everything failed...
								strBackupStatus="BACKUP DATATBASE\t";
								strBackupStatus+="0\t";
								strBackupStatus+=clsEnvironmentVariableValues.DestinationLocation;
							}
							SS_UI.DisplayMsg(strMessage, "Backup database...");
							bolDisplayMessage = false;
						}
						else if (!bolNoImagesInDB)
						{
							strBackupStatus="BACKUP "
								+ (gbytViewingOption==NonNumericConstants.cnstCodeBackupDB? "DATABASE\t" : "PHOTOS\t");
							strBackupStatus+="0\t";
							strBackupStatus+=clsEnvironmentVariableValues.DestinationLocation;
							SS_UI.DisplayMsg("The backup failed.", "Backup database...");
							bolDisplayMessage = false;
						}

					} // if (bolContinue)
				}  // (drResult==DialogResult.Yes)
			} // if (!bolAbortFlag)
			// The abort flag is cleared on every exit, so an abort only affects the run during
			// which it was set.
			bolAbortFlag = false;
			Cursor.Current = Cursors.Default;
			if (bolExitProgram)
			{
				// Closing goes through the Close button's handler. The null sender and arguments
				// are never read there.
				btnCloseBackup_Click(null, null);
			}

        }

        /// <summary>
        /// Shows a message box for a debugging event, only when iDebuggingLevel is 1. Unknown codes
        /// are ignored. For example, code 1 with label "Folder", text "X" and bolValue true shows
        /// "Folder - X found!".
        /// </summary>
        private void DebuggingInfo(int intCode, string strText2OutA="", string strLabelA="", string strText2OutB="",
            string strLabelB="", bool bolValue=false)
        {
            if (iDebuggingLevel == 1)
            {
                string strWasFound;
                switch (intCode)
                {
                    case 1: //Folder search
                        if (bolValue)
                        {
                            strWasFound = " found!";
                        }
                        else
                        {
                            strWasFound = " not found!";
                        }
                        MessageBox.Show(strLabelA + " - " + strText2OutA + strWasFound);
                        break;
                    case 2: //Added file to zip archive
                        MessageBox.Show(strText2OutA + " added to zip file!");
                        break;
                    case 3: //Zip file found - first check for existence
                        if (bolValue)
                        {
                            strWasFound = " found!";
                        }
                        else
                        {
                            strWasFound = " not found!";
                        }
                        MessageBox.Show("The zip file " + strText2OutA + strWasFound);
                        break;
                    case 4: //Listing of folders/files being zipped up
                        MessageBox.Show("Verification folder = " + strText2OutA + "\nCommon Folders = " + strText2OutB);
                        break;
                    default:
                        break;
                }
            }

        }

		/// <summary>
		/// Passes false, so a checked "choose during backup" option opens the save dialog only
		/// through the cleared label. The directory check in BackupDataProcedure then fails on the
		/// empty path.
		/// </summary>
		private void btnBackupPhotos_Click(object sender, EventArgs e)
		{
			if (rdoChoosePhotosLocationDuringBackup.Checked)
			{
				lblZipFileName4Photos.Text = "";
			}

			prgBarToDisplayAndRun = prgBackupPhotos;
			BackupDataProcedure(DeteremineIfEnoughSpaceWithKnowns(lblDiskSpaceFree4Photos, lblSpaceRequiredForPhotosBackup), false);
		}

		/// <summary>
		/// Passes true, so the database backup always opens the save dialog when the "choose
		/// location during backup" option is checked.
		/// </summary>
		private void btnBackupDatabase_Click(object sender, EventArgs e)
		{
			prgBarToDisplayAndRun = prgBackupDatabase;
			BackupDataProcedure(DeteremineIfEnoughSpaceWithKnowns(lblDiskSpaceFree, lblSpaceRequired), true);
		}

		/// <summary>
		/// Builds a dated zip name in the path chosen on the drive-info tab and runs the backup
		/// with that tab's progress bar. The space check comes from the bool result of
		/// DetermineLocationsForBackUpOperation.
		/// </summary>
		private void btnBackupFromDriveInfoTab_Click(object sender, EventArgs e)
		{
			Label lblTemp = gbytViewingOption==NonNumericConstants.cnstCodeBackupDB ? lblZipFileName4DB : lblZipFileName4Photos;
			Label lblDiskSpaceNedded = gbytViewingOption==NonNumericConstants.cnstCodeBackupDB
				? lblSpaceRequired : lblSpaceRequiredForPhotosBackup;
			prgBarToDisplayAndRun = prgBackupOnAdvancedTab;
			lblTemp.Text=CombineOrSplitApartPaths(lblPathChosen.Text, CreateNameFromDate(strBackUpExtension, true));
			BackupDataProcedure(DetermineLocationsForBackUpOperation(0, 0, lblDiskSpaceNedded.Text), false);
		}

		private void btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab_Click(object sender, EventArgs e)
		{
			// The label text, upper-cased, must be a key in dctLookingForBackupFiles. A missing
			// key throws before the existence check.
			string strFileName = dctLookingForBackupFiles[lblFileNameToRestore4FileSelectedFromDriveInfo.Text.ToUpper()].FullName;

			if (File.Exists(strFileName))
			{
				// Any viewing option other than photos is treated as a database restore. The
				// checkbox and label are set first because the restore reads them.
				if (gbytViewingOption != NonNumericConstants.cnstCodeBackupPhotos)
				{
					chkRestoreThisFile.Checked=true;
					lblFileNameToRestore4DB.Text=dctLookingForBackupFiles[lblFileNameToRestore4FileSelectedFromDriveInfo.Text.ToUpper()].FullName;
					RestoreSSDatabase(lblFileNameToRestore4DB);
				}
				else if (gbytViewingOption == NonNumericConstants.cnstCodeBackupPhotos)
				{
					chkRestoreThisZipFileForImages.Checked = true;
					lblFileNameToExamineAndOrRestore.Text = dctLookingForBackupFiles[lblFileNameToRestore4FileSelectedFromDriveInfo.Text.ToUpper()].FullName;
					rdoRestoreAllImages.Checked=true;
					RestoreAllImages(lblFileNameToExamineAndOrRestore);
				}
			}
			else
			{
				SS_UI.DisplayMsg(strFileName + " not found(2129)!", SS_UI.Msg_Problem);
			}
		}

		private void btnRestorePhotos_Click(object sender, EventArgs e)
		{
			RestoreAllImages(lblLastPhotosBackupDestination);
		}

		/// <summary>
		/// Sets bolRestoreThisFile on image entries according to the chosen restore mode, then
		/// starts the photo restore from the file named in lblTemp. The "even if not in DB" mode
		/// leaves the flags as they are.
		/// </summary>
		private void RestoreAllImages(Label lblTemp)
		{
			string strFindFileExt = "Restore Photos|*.PTS|All|*.*";

			if (rdoRestoreAllImages.Checked)
			{
				FlipFlagInAllDctImageDictionary(true, 0);
			}
			else if (!rdoRestoreAllImagesInZipFileEvenIfNotInDB.Checked)
			{
				if (rdoRestoreMissingAndDifferentImages.Checked) // Pictures that are missing or different
				{
					// This mode works on lblLastPhotosBackupDestination, not lblTemp. It asks for
					// a file when that path is missing or when the user chose to select one, and
					// builds the hash listing only if a file then exists.
					if (!File.Exists(lblLastPhotosBackupDestination.Text) || rdoSelectFileDuringRestorePhoto.Checked)
					{
						lblLastPhotosBackupDestination.Text = FindFileToOpen(strFindFileExt);
					}
					if (File.Exists(lblLastPhotosBackupDestination.Text))
					{
						GetListingOfHashesOfFilesInBackup();
					}
				}
				else if (rdoRestoreOnlyMissingImages.Checked) // Pictures missing
				{
					foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> kvpA in dctImageDictionary)
					{
						// An entry whose lngFileSize is −1 is marked for restore. Every other
						// entry is explicitly unmarked, so earlier selections don't carry over.
						if (kvpA.Value.lngFileSize == -1)
						{
							kvpA.Value.bolRestoreThisFile = true;
						}
						else
						{
							kvpA.Value.bolRestoreThisFile = false;
						}
					}
				}
			}
			StartRestoreProcess(lblTemp, NonNumericConstants.cnstCodeBackupPhotos, strFindFileExt);
		}

		private void btnRestoreDatabase_Click(object sender, EventArgs e)
		{
			DialogResult drResult = MessageBox.Show("Do you wish to continue with restoring the database?",
					"Restore Database", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			// The wait cursor is restored after the restore returns. An exception from the restore
			// would leave it as set.
			if (drResult == DialogResult.Yes)
       		{
				Cursor.Current = Cursors.WaitCursor;
				RestoreSSDatabase(lblLastDBBackupDestination);
				Cursor.Current = Cursors.Default;
       		}		
		}

		private void RestoreSSDatabase(Label lblTemp)
		{
			StartRestoreProcess(lblTemp, NonNumericConstants.cnstCodeBackupDB, "Restore Database|*.WELVANIX|All|*.*");
		}

		private void btnRestoreFinanceOnly_Click(object sender, EventArgs e)
		{
			lblLastDBBackupDestination.Text = "";
			// OPTION_FOR_FINANCE is passed as the restore type to mean finance-only. The label is cleared first so
			// StartRestoreProcess starts from an empty path.
			StartRestoreProcess(lblLastDBBackupDestination, OPTION_FOR_FINANCE, "Restore Database|*.WELVANIX|All|*.*");
		}

		private void btnRestoreSelectedFile_Click(object sender, EventArgs e)
		{
			// Does nothing until the examine step has found a file and checked this box.
			if (chkRestoreThisFile.Checked) //File was found giving description of options for restore
			{
				RestoreSSDatabase(lblFileNameToRestore4DB);
			}
		}

		private void btnExaminePhotos_Click(object sender, EventArgs e)
		{
			string strInitialDirectory = "";

			// The dialog opens only when no checked, existing file is already named. It starts in
			// the folder of the last photo backup when that folder exists. Path errors are ignored
			// so the dialog still opens at its default.
			if (!chkRestoreThisZipFileForImages.Checked || !File.Exists(lblFileNameToExamineAndOrRestore.Text))
			{
				try
				{
					string strDirectoryToUse = CombineOrSplitApartPaths(lblLastPhotosBackupDestination.Text, null);
					if (Directory.Exists(strDirectoryToUse))
					{
						strInitialDirectory = strDirectoryToUse;
					}
				}
				catch (Exception)
				{
				}

				OpenFileDialog OpenFileDlgTemp = new OpenFileDialog { Filter = "Restore Photos|*.PTS|All|*.*", Title = "Select file to restore", InitialDirectory = strInitialDirectory };
				using (OpenFileDlgTemp)
				{
					// Cancelling leaves the previously named file in the label.
					if (OpenFileDlgTemp.ShowDialog() == DialogResult.OK)
					{
						lblFileNameToExamineAndOrRestore.Text = OpenFileDlgTemp.FileName;
					}
				}

			}
		}

		private void btnResetDriveListBox_Click(object sender, EventArgs e)
		{
			// An empty starting location makes the list box start over from the top-level
			// locations.
			strStartingLocation = "";
			SetUpListBoxForLocation(strStartingLocation);
		}

        private void btnCloseRestore_Click(object sender, EventArgs e)
        {
            Close();
        }

		private void btnExamineFile_Click(object sender, EventArgs e)
		{
			rtxtInfoFromFile.Text = "";
			string strInitialDirectory = "";

			// A file already found and still present is read straight away, and the method returns
			// without a dialog.
			if (chkRestoreThisFile.Checked)
			{
				if (File.Exists(lblFileNameToRestore4DB.Text))
				{
					RetrieveCommentsFromZipFile(rtxtInfoFromFile, lblFileNameToRestore4DB.Text);
					return;
				}
			}

			// in case there are problems with the directory or file names do not do anything and go to "Examine file"
			try
			{
				if (Directory.Exists(txtLastDBBackedUpLocation.Text))
				{
					strInitialDirectory = txtLastDBBackedUpLocation.Text;
				}
			}
			catch (Exception exp)
			{
				SS_UI.ProcessError(exp, 0, this.Name, MethodBase.GetCurrentMethod().Name, 0);
			}

			OpenFileDialog OpenFileDlgTemp = new OpenFileDialog { Filter = "Restore Database|*.WELVANIX|Restore Photos|*.PTS|All|*.*", Title = "Select file to restore", InitialDirectory = strInitialDirectory };
			using (OpenFileDlgTemp)
			{
				if (OpenFileDlgTemp.ShowDialog() == DialogResult.OK)
				{
					lblFileNameToRestore4DB.Text = OpenFileDlgTemp.FileName;
					RetrieveCommentsFromZipFile(rtxtInfoFromFile, lblFileNameToRestore4DB.Text);
				}
			}

		}

		private void btnExplanationForCheckOutFinance_Click(object sender, EventArgs e)
		{
			SS_UI.DisplayInfoMsg("Check this box if you want to work on Finance from home.  Other users will be notified when they enter Finance that they should not make changes until you are done, and have restored the data using the \"Restore only Finance\" utility."
				+Environment.NewLine+Environment.NewLine+"(You can just unmark the box if you want to clear the check-out warning.)",
				"What is this...?");
		}

		private void btnCloseBackup_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnCloseRestorePhotos_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Shared by both previous-location combo boxes, so the sender is cast rather than a fixed
		/// control used. Picking the prompt entry unchecks the radio button and clears the zip
		/// name.
		/// </summary>
		private void cbxPreviousLocation_SelectedIndexChanged(object sender, EventArgs e)
		{
			ComboBox cbxTemp = (ComboBox)sender;
			RadioButton rdoTemp = gbytViewingOption==NonNumericConstants.cnstCodeBackupDB 
				? rdoPreviousDBLocations : rdoPreviousPhotosLocations;
			Label lblZipTemp = gbytViewingOption==NonNumericConstants.cnstCodeBackupDB
				? lblZipFileName4DB : lblZipFileName4Photos;
			if (MESSAGE_FOR_COMBO_BOX_PROMPT != cbxTemp.SelectedItem.ToString())
			{
				Label lblBackupSpace = gbytViewingOption==NonNumericConstants.cnstCodeBackupDB
					? lblSpaceRequired : lblSpaceRequiredForPhotosBackup;

				rdoTemp.Checked = true;
				// For an existing folder, a dated zip name is built and the free-space figures are
				// recalculated for the required size.
				if (Directory.Exists(cbxTemp.SelectedItem.ToString()))
				{
					lblZipTemp.Text = CombineOrSplitApartPaths(cbxTemp.SelectedItem.ToString(), CreateNameFromDate(strBackUpExtension, true));
					lblZipTemp.Refresh();
					DetermineLocationsForBackUpOperation(0, 0, lblBackupSpace.Text);
				}
				else //possibly the directory is no longer there - are we looking at a drive letter that we do not have assigned?
				{
					// When the folder is gone, the label shows its drive letter if that drive is
					// known, a UNC share, or "Unknown location". All free-space labels become
					// "Unknown". The choose-during-backup option is checked so the next backup
					// asks for a location.
					string strToLetter = CombineOrSplitApartPaths(cbxTemp.SelectedItem.ToString(), GET_DRIVE_LETTER_OR_SERVER_SHARENAME);
					if (dctDriveInfo.ContainsKey(strToLetter))
					{
						lblZipTemp.Text = strToLetter;
					}
					else if (strToLetter.StartsWith("\\")) // UNC Path?
					{
						lblZipTemp.Text = strToLetter;
					}
					else
					{
						lblZipTemp.Text = "Unknown location";
					}
					SS_UI.DisplayMsg("The directory " + cbxTemp.SelectedItem.ToString() + " does not appear to exist.", SS_UI.Msg_Problem);
					lblDiskSpaceFree.Text = "Unknown";
					lblDiskSpaceFree_MB.Text = "Unknown";
					lblDiskSpaceFree4Photos.Text = "Unknown";
					lblDiskSpaceFree4Photos_MB.Text = "Unknown";
					RadioButton _rdoToUse = gbytViewingOption == NonNumericConstants.cnstCodeBackupDB
						? rdoChooseDBLocationDuringBackup : rdoChoosePhotosLocationDuringBackup;
					_rdoToUse.Checked = true;
				}

			}
			else
			{
				rdoTemp.Checked = false;
				lblZipTemp.Text = "";
			}
		}

		/// <summary>
		/// Checks that the verification copy opens with OleDb and answers a query on Person and on
		/// Account. Any exception sets the result to false and shows the error. Otherwise the
		/// incoming flag is returned unchanged.
		/// </summary>
		private bool CheckDatabaseForFunctionality(bool bolSuccessFlagContinueOn)
		{
			using (OleDbConnection conn = new OleDbConnection())
			{
				conn.ConnectionString = PRE_CONNECTION_STRING + clsEnvironmentVariableValues.VerificationLocationAndName4MDB+POST_CONNECTION_STRING;
				try
				{
					conn.Open();
					bool bolFlag = false;
					string SQL = "SELECT * FROM Person ORDER BY PersonID";
					OleDbDataReader rdrTemp = GetData(SQL, conn, ref bolFlag);

					SQL = "SELECT * FROM Account";
					rdrTemp = GetData(SQL, conn, ref bolFlag);
					conn.Close();
					rdrTemp.Close();
				}
				catch (Exception exp)
				{
					bolSuccessFlagContinueOn = false;
					SS_UI.DisplayMsg(PRE_STRING_FOR_ERROR_MESSAGE + exp.Message+"(2110)", SS_UI.Msg_Problem);
				}
			}
			return bolSuccessFlagContinueOn;
		}

		/// <summary>
		/// Runs each command in SQL_Commands on cnn. Command 0 fills the previous-location combo
		/// box. Command 1 adds backups to dctPreviousBackupInfo and fills the most-recent labels
		/// while the last-backup box still reads PREVIOUS_BACKUP_NONE. Rows from other commands are
		/// read but not used. SQL is left holding the last command, and boolRecordsPresent reflects
		/// only that command.
		/// </summary>
		private void ReadBackupHistoryTable(string strUserID, string[] SQL_Commands, ref string SQL, ref bool boolRecordsPresent)
		{
			string strBackupDatesFromDBForCalendar = "";
			string strBackupTemp;
			for (int i = 0; i < SQL_Commands.Count(); i++)
			{
				SQL = SQL_Commands[i];
				boolRecordsPresent = false;
				DateTime dtTimeForBackup;
				using (OleDbDataReader rdr = GetData(SQL, cnn, ref boolRecordsPresent))
				{
					if (boolRecordsPresent)
					{
						int intIndex = 0;
						while (rdr.Read())
						{
							string strFileNameTemp = "";
							if (i == 0)
							{
								if (gbytViewingOption==NonNumericConstants.cnstCodeBackupDB)
								{
									cbxDBPreviousLocation.Items.Add(rdr[0].ToString());
								}
								else
								{
									cbxPhotosPreviousLocation.Items.Add(rdr[0].ToString());
								}
							}
							else if (i == 1)
							{
								intIndex=AddBackupToDictionary(rdr, intIndex, out strFileNameTemp, out dtTimeForBackup, out strBackupTemp, ref strBackupDatesFromDBForCalendar);
								if ((gbytViewingOption==NonNumericConstants.cnstCodeBackupDB ? txtLastDBBackedUpLocation : txtLastPhotosBackedUpLocation).Text
									== PREVIOUS_BACKUP_NONE)
								{
									string strToDir = rdr[0].ToString().Trim();
									// Column 0 is the backup folder and column 1 the file name.
									// Both most-recent labels get the same combined path.
									lblMostRecentDBBackupFilename.Text=CombineOrSplitApartPaths(strToDir, rdr[1].ToString().Trim());
									lblMostRecentPhotoBackupFilename.Text = lblMostRecentDBBackupFilename.Text;
									string strBackupUserID;
									try
									{
										// Column 3 holds the user ID. Reading it can throw,
										// and in that case "Unknown" is shown.
										strBackupUserID=rdr[3].ToString().Trim();
									}
									catch
									{
										strBackupUserID="Unknown";
									}
									UpdateLabelsForBackupFileInfo(strBackupUserID, dtTimeForBackup, strFileNameTemp, strToDir);
								}
							}
						}
						// Runs after each command that returned rows, adding every backup's full
						// name to the list box for the current viewing option.
						if (dctPreviousBackupInfo.Count>0)
						{
							ListBox lbxTemp = gbytViewingOption == NonNumericConstants.cnstCodeBackupDB
								? lbxPreviousDBBackups : lbxPreviousPhotoBackups;
							foreach (var kvpA in dctPreviousBackupInfo)
							{
								lbxTemp.Items.Add(kvpA.Value.BackupFullName);
							}
						}

					}
				}
			}
			// The calendar is set up once, after all commands, and only when command 1 gathered
			// backup dates.
			if (strBackupDatesFromDBForCalendar.Length > 0)
			{
				SetUpCalendarWithBackupDates(strBackupDatesFromDBForCalendar);
			}
		}
	}
}
