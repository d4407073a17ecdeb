using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BririMex
{
    public partial class frmBackUpForm : Form
    {
        private void ZipUpFilesInDictionaryListingOfFiles(VelroLor welvanix, string strPostCopyHashValue,
                                                                  bool bolEncrytpedFlag, 
                                                                  Dictionary<string, 
                                                                       FileAttributesForFilesToBackUpClass> 
                                                                           dctTempDictionaryToBackup)
        {
            int intModValue = dctTempDictionaryToBackup.Count / 25;
            if (intModValue == 0) intModValue = 1;
            int intCntr = 1;
            int intNumberOfFilesPassingThroughAndNotExisting = 0;
            using (Ionic.Zip.ZipFile ZipUtility = new Ionic.Zip.ZipFile())
            {
                ZipUtility.TempFileFolder = clsEnvironmentVariableValues.VerificationPathLocation;

                CreateCommentForZipFile(strPostCopyHashValue, ZipUtility, dctTempDictionaryToBackup);
                if (bolEncrytpedFlag || chkEncryptDB.Checked)
                {
                    //can't encrypt photos
                    if (gbytViewingOption == SS_BACK_UP_DATABASE_ONLY)
                    {
                        string strPasswordForBackup = NewTest01();
                        ZipUtility.Password = strPasswordForBackup;
                        ZipUtility.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                    }
                }

                if (gbytViewingOption == SS_BACK_UP_PHOTOS)
                {
                    //we need to check and see if the file does not exists, in whichever
                    //case we need to skip it and make a note as to its deletion.
                    //files must exists when using this mechanism.
                    List<string> lstTempList = new List<string>();

                    foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> faftbCls in dctTempDictionaryToBackup)
                    {
                        if ((File.Exists(faftbCls.Value.strFileNameAndLocation) == false) || (faftbCls.Value.lngFileSize == -1))
                        {
                            //file does not exist, so keep going through the loop
                            intNumberOfFilesPassingThroughAndNotExisting++;
                            lstTempList.Add(faftbCls.Key);
                        }
                    }

                    if (intNumberOfFilesPassingThroughAndNotExisting > 0)
                    {
                        string strLine2Append = (intNumberOfFilesPassingThroughAndNotExisting != 1) ?
                           intNumberOfFilesPassingThroughAndNotExisting.ToString() + " images do not exist!  Therefore, they will not be placed in the backup file." :
                           intNumberOfFilesPassingThroughAndNotExisting.ToString() + " image does not exist!  Therefore, it will not be placed in the backup file.";

                        SS_UI.DisplayMsg(strLine2Append, SS_UI.Msg_Problem); 
                        Application.DoEvents();
                        string strDir = clsEnvironmentVariableValues.SSDatabasePath;
                        strDir = CombineOrSplitApartPaths(strDir, "MissingFiles.txt", 1, false);
                        StreamWriter swr = new StreamWriter(strDir, true, System.Text.Encoding.ASCII);

                        swr.WriteLine(DateTime.Now.ToLongDateString());
                        swr.WriteLine(strLine2Append);
                        foreach (string strTemp in lstTempList)
                        {
                            swr.WriteLine("\t" + strTemp);
                        }
                       
                        swr.Close();
                    }
                }

                foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> faftbCls in dctTempDictionaryToBackup)
                {
                    if (intCntr % intModValue == 0) //checks to see if can update label only every once n a while
                    {
                        prgBarToDisplayAndRun.Increment(1);
                        prgBarToDisplayAndRun.Refresh();
                    }
                    lblStatus.Text = intCntr.ToString();
                    lblStatus.Refresh();
                    intCntr++;

                    try
                    {
                        if ((File.Exists(faftbCls.Value.strFileNameAndLocation)) && (faftbCls.Value.lngFileSize != -1))
                        {
                            ZipUtility.AddFile(faftbCls.Value.strFileNameAndLocation, "");
                        }

                    }
                    catch (Exception ex)
                    {

                        SS_UI.ProcessError(ex, 2136,
                                                      Name,
                                                      System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                      0);
                    }

                }

                //this next part will place in the txt file within the zip file the report of the hashvalues for each file backed up.
                string strLocationForHashValuesForFilesInBackupFile = CombineOrSplitApartPaths(clsEnvironmentVariableValues.VerificationPathLocation, HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE, 1, false);

                StreamWriter swr_BackupFile = new StreamWriter(strLocationForHashValuesForFilesInBackupFile, false, System.Text.Encoding.ASCII);
                foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> faftbCls in dctTempDictionaryToBackup)
                {
                    swr_BackupFile.WriteLine(faftbCls.Key + "\t" + faftbCls.Value.strHashValue);
                }

                try
                {
                    swr_BackupFile.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "(2148)");
                }

                if (File.Exists(strLocationForHashValuesForFilesInBackupFile))
                {
                    try
                    {
                        ZipUtility.AddFile(strLocationForHashValuesForFilesInBackupFile, "");
                        Label lblTempLabelForMessages = (gbytViewingOption == SS_BACK_UP_PHOTOS) ? lblBackupInfoLabel4Photos : lblBackupInfoLabel4DB;
                        lblTempLabelForMessages.Visible = true;
                        lblTempLabelForMessages.Text = "Creating the backup file...";
                        lblTempLabelForMessages.Refresh();

                        intPreviousBarValue = -1;
                        dblBytesTransferredToThisPoint = 0.0;
                        intRunCntr = 0; 
                        
                        ZipUtility.SaveProgress += SaveProgress; //used to update the progress bar
                        ZipUtility.Save(clsEnvironmentVariableValues.DestinationLocation);

                        prgBarToDisplayAndRun.Value = 75;
                        prgBarToDisplayAndRun.Refresh();

                    
                        //OK.  We need to remove the strLocationForHashValuesForFilesInBackupFile file so we do not have it
                        //contained in the verification process!
                        File.Delete(strLocationForHashValuesForFilesInBackupFile);

                        lblTempLabelForMessages.Text = "Verifying the backup file...";
                        lblTempLabelForMessages.Refresh();
                    }
                    catch (Exception ex)
                    {
                        SS_UI.ProcessError(ex, 2137,
                                      Name,
                                      System.Reflection.MethodBase.GetCurrentMethod().Name,
                                      0);
                        bolAbortFlag = true;
                    }
                }
                else
                {
                    ZipUtility.SaveProgress += new EventHandler<Ionic.Zip.SaveProgressEventArgs>(SaveProgress); //used to update the progress bar
                    ZipUtility.Save(clsEnvironmentVariableValues.DestinationLocation);
                }

                
                if (!bolAbortFlag)
                {
                    clsEnvironmentVariableValues.HashValueOfFinalDestinationFile = welvanix.GetHashValueForFile(
                        clsEnvironmentVariableValues.DestinationLocation, true, "MD5");

                }
            }
        }

        private void VerifyTheBackup(VelroLor welvanix, ref bool bolSuccessfulBackUpFlag,
                                                        ref bool bolVerifiedFlag,
                                                        Dictionary<string, FileAttributesForFilesToBackUpClass> dctTempDictionaryToBackup)
        {
            int intModValue = dctTempDictionaryToBackup.Count / 25;
            if (intModValue == 0) intModValue = 1;
            int intCntr = 1;
            // One entry that fails its comparison fails the whole backup, whatever the later ones give.
            bool bolAnEntryFailed = false;

            using (Ionic.Zip.ZipFile ZipUtility = Ionic.Zip.ZipFile.Read(clsEnvironmentVariableValues.DestinationLocation))
            {
                if ((bolEncryptFlag) && (gbytViewingOption == SS_BACK_UP_DATABASE_ONLY))
                {
                    //ZipUtility can't handle encrypted photo files.
                    string strPasswordForBackup = NewTest01();
                    ZipUtility.Password = strPasswordForBackup;
                    ZipUtility.Encryption = Ionic.Zip.EncryptionAlgorithm.WinZipAes256;
                }

                //OK, this is where the verification process goes.
                foreach (Ionic.Zip.ZipEntry ze in ZipUtility)
                {
                    if (intCntr % intModValue == 0) //checks to see if can update label only every once n a while
                    {
                        prgBarToDisplayAndRun.Increment(1);
                        prgBarToDisplayAndRun.Refresh();
                    }
                    lblVerifiedEntryCount.Text = intCntr.ToString();
                    lblVerifiedEntryCount.Refresh();
                    intCntr++;

                    if (ze.FileName.ToUpper().EndsWith(".HVTXT") == false)
                    {
                        //extract the files and see if the resulting hashvalues match.
                        
                        string strTempLocationToCopyFileInto = null;
                        string strHashValue = "NONE";

                        try
                        {
                            ze.Extract(clsEnvironmentVariableValues.VerificationPathLocation, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);  //ze.Extract is the command
                            strTempLocationToCopyFileInto = CombineOrSplitApartPaths(clsEnvironmentVariableValues.VerificationPathLocation, 
                                                                                     ze.FileName,
                                                                                     1, false);
                            strHashValue = welvanix.GetHashValueForFile(strTempLocationToCopyFileInto, true, "MD5");


                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message + " (2153)");
                        }
                        
                        try
                        {
                            

                            if (strHashValue == dctTempDictionaryToBackup[ze.FileName.ToUpper()].strHashValue)
                            {
                                rtxtReadMeInfo.Text += "success in comparing hashvalues " + ze.FileName + "\n";
                                bolSuccessfulBackUpFlag = bolAnEntryFailed ? BACKUP_SEEMS_NOT_SUCCESSFUL : BACKUP_SEEMS_SUCCESSFUL;
                                bolVerifiedFlag = bolAnEntryFailed ? BACKUP_FILE_NOT_VERIFIED : BACKUP_FILE_VERIFIED;
                            }
                            else
                            {
                                bolAnEntryFailed = true;
                                rtxtReadMeInfo.Text += "failed in comparing hash " + ze.FileName + "\n";
                                bolSuccessfulBackUpFlag = BACKUP_SEEMS_NOT_SUCCESSFUL;
                                bolVerifiedFlag = BACKUP_FILE_NOT_VERIFIED;

                            }
                        }
                        catch (Exception ex)
                        {
                            bolAnEntryFailed = true;
                            rtxtReadMeInfo.Text += ex.Message + "\n";
                            rtxtReadMeInfo.Text += "\tfailed in comparing hash " + ze.FileName + "\n";
                            bolSuccessfulBackUpFlag = BACKUP_SEEMS_NOT_SUCCESSFUL;
                            bolVerifiedFlag = BACKUP_FILE_NOT_VERIFIED;

                        }

                        if (strTempLocationToCopyFileInto != null)
                        {
                            try
                            {
                                File.Delete(strTempLocationToCopyFileInto);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message + "(2154)");
                            }
                        }
                    }
                }
                
                Directory.Delete(clsEnvironmentVariableValues.VerificationPathLocation);
                clsEnvironmentVariableValues.VerificationPathLocation =
                    CombineOrSplitApartPaths(clsEnvironmentVariableValues.VerificationPathLocation, null, 1, false);
                
                Label lblTempLabelForMessages = (gbytViewingOption == SS_BACK_UP_PHOTOS) ? lblBackupInfoLabel4Photos : lblBackupInfoLabel4DB;
                lblTempLabelForMessages.Visible = false;
                lblTempLabelForMessages.Text = "";
                lblTempLabelForMessages.Refresh();
            }
 
        }


        private string NewTest01()
        {
            string strAllCharacters = clsEnvironmentVariableValues.SSDataBaseGuidID;
            string strNewGUID = "";
            
            for(int i=0;i < strAllCharacters.Length;i++)
            {
                if (i % intTempX == 0)
                {
                    strNewGUID = strNewGUID + strAllCharacters[i].ToString();
                }
            }

            string strBeginning = Test03();
            strBeginning = strBeginning + strS[1].ToString() + 
                                          "SALT_PLACEHOLDER" + 
                                          strS[0].ToString();
            return (strNewGUID + strBeginning);
        }

        private string strS = "!@#$%^&*(){}[]-_:;";
        private string Test03()
        {
            return (Convert.ToChar(CONVERT_TO_UNICODE_99).ToString() + Convert.ToChar(CONVERT_TO_UNICODE_112).ToString() + Convert.ToChar(CONVERT_TO_UNICODE_104).ToString());
        }

        private void GetFieldsForCheckingContractStatus(ref string strCPHAccount, ref string strCustWebToken)
        {
            string strSQLForUpdateOrInsertRecordsIntoTables = ""; 
            bool bolAbortFlag = false;

            strSQLForUpdateOrInsertRecordsIntoTables = "SELECT SupportID FROM [General];";

            using (OleDbDataReader dbr_DataReader = GetData(strSQLForUpdateOrInsertRecordsIntoTables, cnn, ref bolAbortFlag))
            {
                if (bolAbortFlag)
                {
                    try
                    {
                        dbr_DataReader.Read();
                        strCPHAccount = dbr_DataReader[0].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "(2150)");
                        strCPHAccount = null;
                    }
                }
            }

            strSQLForUpdateOrInsertRecordsIntoTables = "SELECT CustomerWebToken FROM ParishInfo;";
            using (OleDbDataReader dbr_DataReader = GetData(strSQLForUpdateOrInsertRecordsIntoTables, cnn, ref bolAbortFlag))
            {
                if (bolAbortFlag)
                {
                    try
                    {
                        dbr_DataReader.Read();
                        strCustWebToken = dbr_DataReader[0].ToString();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message + "(2151)");
                        strCustWebToken = null;
                    }
                }
            }

            if (cnn.State.ToString().ToUpper() == "OPEN")
            {
                cnn.Close();
            }
        }

        private byte bytComparisonBetweenBackupAndCurrentDatabase = 1;
        private string strBackUpExtension = "*.WELVANIX";
        private string[] strInitialFileNameCharacters = new string[] { "P-CPH-", "H-CPH-", "I-CPH-" };
        private string[] strInitialFileNameCharactersAll = new string[] { "P-CPH-", "H-CPH-", "1P-CPH-", "1H-CPH-", "2P-CPH-", "2H-CPH-", "I-CPH-" };
        private string[] PHOTO_EXTENSIONS = new string[] { ".BMP", ".JPG", ".GIF", ".PNG" };
        private string strNotThreeImagesPerImage = "|SchedulerInventory|Attachment|";
        private string strStartingLocation = "";
        private OleDbConnection cnn = new OleDbConnection();
        private bool bolStartingFlag = true;
        public string strBackupStatus = "Nothing done";
        private TableToDisplayInListViewOfItsImagesClass t2dCls = new TableToDisplayInListViewOfItsImagesClass(-1);
        private string strServerShareEntryValue = "";
        private int intTempX = 3;
        private bool bolFirstTimeInPhotoMaintenance = true;
        private Dictionary<string, FileAttributesForFilesToBackUpClass> dctImageDictionary = new Dictionary<string, FileAttributesForFilesToBackUpClass>();
        private Dictionary<string, FileAttributesForFilesToBackUpClass> dctSSDBDictionary = new Dictionary<string, FileAttributesForFilesToBackUpClass>();
        private Dictionary<string, DriveAttributesForEachDriveFoundClass> dctDriveInfo = new Dictionary<string, DriveAttributesForEachDriveFoundClass>();
        private Dictionary<int, PreviousBackupInformationClass> dctPreviousBackupInfo = new Dictionary<int, PreviousBackupInformationClass>();
        private Dictionary<string, ImagesOnDriveInfoClass> dctImagesOnDrive = new Dictionary<string, ImagesOnDriveInfoClass>();
        private Dictionary<string, FileInfo> dctLookingForBackupFiles = new Dictionary<string, FileInfo>();
        private Dictionary<double, double> dctTEMP = new Dictionary<double, double>();
        private bool bolDisplayMessage = true;
        private CommonEnvironementalValuesClass clsEnvironmentVariableValues = new CommonEnvironementalValuesClass();

        public frmBackUpForm(string strUserID, string strDBPath, string strCommonDocumentsFolder, int intDebugLevel, byte bytViewingPreference = 1, bool bolHideFiance = false, bool bolEncryptFile = false, bool bolIsAdmin = false)
        {
            Cursor.Current = Cursors.WaitCursor;
            iDebuggingLevel = intDebugLevel;
            if (bytViewingPreference != 1 && bytViewingPreference != 2 && bytViewingPreference != 3)
            {
                bytViewingPreference = 1;
            }
            gbytViewingOption = bytViewingPreference;
            InitializeComponent();
            chkInternal.Visible = false;
            clrGroupBox = grpBackupDetails.BackColor;
            if (gbytViewingOption == SS_BACK_UP_PHOTOS)
            {
                monthCalendar4Photos.SelectionStart = DateTime.Now.AddDays(1.0);
            }
            else
            {
                monthCalendar4DB.SelectionStart = DateTime.Now.AddDays(1.0);
            }

            clsEnvironmentVariableValues.SSDatabasePath = CombineOrSplitApartPaths(strDBPath, null, 1, false);
            clsEnvironmentVariableValues.SSDatabaseFullName = strDBPath;
            clsEnvironmentVariableValues.SSDatabaseName = CombineOrSplitApartPaths(strDBPath, null, 2, false);
            dctDriveInfo = GetDriveFreeSpaceAndURIinfo();
            ListBox lbxTempPreviousBackups = lbxPreviousDBBackups;
            if (gbytViewingOption != 3)
            {
                if (iDebuggingLevel != 0)
                {
                    rtxtReadMeInfo.Visible = true;
                    rtxtReadMeInfo.Text = "Debugging program";
                    rtxtReadMeInfo.Refresh();
                    rtxtReadMeInfo.Visible = true;
                }
                else
                {
                    rtxtReadMeInfo.Visible = false;
                }

                VelroLor welvanix = new VelroLor();
                clsEnvironmentVariableValues.SSBackUpUserID = strUserID;
                clsEnvironmentVariableValues.MachineName = welvanix.GetMachineName();

                try
                {
                    cnn.ConnectionString = PRE_CONNECTION_STRING + clsEnvironmentVariableValues.SSDatabaseFullName + POST_CONNECTION_STRING;
                    cnn.Open();
                }
                catch (Exception ex)
                {
                    strBackupStatus = ex.Message + " (2101)";
                    MessageBox.Show(strBackupStatus);
                    strBackupStatus = PRE_STRING_FOR_ERROR_MESSAGE + strBackupStatus;
                    strBackupStatus = "ERROR\t" + strBackupStatus + "\t";
                    Close();
                    return;
                }

                string strCPHAccount = "";
                string strCustWebToken = "";
                DateTime dtPaidThroughDate = DateTime.Now;
                DateTime dtThirtyDaysAgo = DateTime.Now.AddDays(-30.0);
                string strContractMessage = "";
                GetFieldsForCheckingContractStatus(ref strCPHAccount, ref strCustWebToken);
                if (welvanix.Web_CheckSupportContractStatus(strCPHAccount, strCustWebToken, ref dtPaidThroughDate, ref strContractMessage) == welvanix.W_SupportActive || dtThirtyDaysAgo < dtPaidThroughDate)
                {
                    chkFTPbackUp2Server.Visible = false;
                    chkFTPbackUp2Server.Enabled = false;
                }

                GetInfoForComments();

                try
                {
                    if (!Directory.Exists(strCommonDocumentsFolder))
                    {
                        clsEnvironmentVariableValues.VerificationPathLocation = clsEnvironmentVariableValues.SSDatabasePath;
                    }
                    else
                    {
                        clsEnvironmentVariableValues.VerificationPathLocation = strCommonDocumentsFolder;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("The Common documents folder '" + strCommonDocumentsFolder + "' has a problem.  " + ex.Message + "(2100)");
                    clsEnvironmentVariableValues.VerificationPathLocation = clsEnvironmentVariableValues.SSDatabasePath;
                }

                string[] strSQLForBackupHistory = new string[2];
                long lngSpaceNeeded = 0;
                if (gbytViewingOption == SS_BACK_UP_DATABASE_ONLY)
                {
                    if (!bolIsAdmin)
                    {
                        tabControl1.TabPages.Remove(tabForRestoringDB);
                    }
                    bolEncryptFlag = bolEncryptFile;
                    if (bolHideFiance)
                    {
                        btnExplanationForCheckOutFinance.Visible = false;
                        chkCheckOutFinance.Visible = false;
                    }
                    else
                    {
                        IsFinanceCheckedOut();
                    }

                    strSQLForBackupHistory[0] = "SELECT DISTINCT BackupDestination FROM BackupHistory WHERE BackupType = 'Database'";
                    strSQLForBackupHistory[1] = "SELECT BackupDestination,BackupFileName, BackupDTG, UserID FROM BackupHistory WHERE BackupType = 'Database' ORDER BY BackupDTG DESC";
                    tabControl1.TabPages.Remove(tabEmergencyDBRecovery);
                    tabControl1.TabPages.Remove(tabForImageWork);
                    tabControl1.TabPages.Remove(tabForBackingUpPhotos);
                    tabControl1.TabPages.Remove(tabForRestoringPhotos);
                    if (intDebugLevel == 0)
                    {
                        tabControl1.TabPages.Remove(tabForExpert);
                        tabControl1.TabPages.Remove(tabStatus);
                    }
                    cbxDBPreviousLocation.Items.Add(MESSAGE_FOR_COMBO_BOX_PROMPT);
                    cbxDBPreviousLocation.SelectedIndex = 0;
                    lblDatabasePathAndNameOnDBTab.Text = clsEnvironmentVariableValues.SSDatabaseFullName;
                    strBackUpExtension = ZIP_FILE_EXTENSION_FOR_MDB;

                    dctSSDBDictionary.Add(clsEnvironmentVariableValues.SSDatabaseName, null);
                    FileAttributesForFilesToBackUpClass faftbCls = new FileAttributesForFilesToBackUpClass();
                    faftbCls.strFileNameAndLocation = clsEnvironmentVariableValues.SSDatabaseFullName;
                    faftbCls.lngFileSize = GetFileSize(faftbCls.strFileNameAndLocation);
                    faftbCls.strHashValue = welvanix.GetHashValueForFile(faftbCls.strFileNameAndLocation, true, "MD5");
                    dctSSDBDictionary[clsEnvironmentVariableValues.SSDatabaseName] = faftbCls;

                    lngSpaceNeeded = dctSSDBDictionary[clsEnvironmentVariableValues.SSDatabaseName].lngFileSize;
                    lblSpaceRequired.Text = string.Format("{0:#,##0} bytes needed", lngSpaceNeeded);
                    double dblMegabytesNeeded = Convert.ToDouble(lngSpaceNeeded) / 1048576.0;
                    lblSpaceRequired_MB.Text = string.Format("{0:#,##0.##} MB needed", dblMegabytesNeeded);
                    lblSpaceRequiredLabelOnDriveInfoTab.Text = lblSpaceRequired.Text;
                    lbxTempPreviousBackups = lbxPreviousDBBackups;
                }
                else if (gbytViewingOption == SS_BACK_UP_PHOTOS)
                {
                    lblDatabasePathAndNameOnPhotosTab.Text = clsEnvironmentVariableValues.SSDatabaseFullName;
                    strSQLForBackupHistory[0] = "SELECT DISTINCT BackupDestination FROM BackupHistory WHERE BackupType = 'Photos'";
                    strSQLForBackupHistory[1] = "SELECT BackupDestination,BackupFileName, BackupDTG, UserID FROM BackupHistory WHERE BackupType = 'Photos' ORDER BY BackupDTG DESC";
                    tabControl1.TabPages.Remove(tabEmergencyDBRecovery);
                    tabControl1.TabPages.Remove(tabForBackingUpDB);
                    tabControl1.TabPages.Remove(tabForExpert);
                    tabControl1.TabPages.Remove(tabForRestoringDB);
                    tabControl1.TabPages.Remove(tabStatus);
                    tabControl1.TabPages.Remove(tabForDriveInfo);
                    cbxPhotosPreviousLocation.Items.Add(MESSAGE_FOR_COMBO_BOX_PROMPT);
                    cbxPhotosPreviousLocation.SelectedIndex = 0;
                    if (intDebugLevel == 0)
                    {
                        tabControl1.TabPages.Remove(tabForExpert);
                        tabControl1.TabPages.Remove(tabStatus);
                    }
                    bolRunActiveFormCode = true;
                }

                string strBackupHistoryInfo = "";
                bool bolBackupHistoryFlag = false;
                if (welvanix.DoesTheTableExist(cnn, BACKUP_TABLE_NAME))
                {
                    ReadBackupHistoryTable(strUserID, strSQLForBackupHistory, ref strBackupHistoryInfo, ref bolBackupHistoryFlag);
                }
                else if (!RunNonReturnQueryButExecuteOnly(clsEnvironmentVariableValues.SQL_Command4CreatingBackupHistoryTable()))
                {
                    SS_UI.DisplayMsg("Unable to create the backup history table!", SS_UI.Msg_Problem);
                }

                if (txtLastDBBackedUpLocation.Text == PREVIOUS_BACKUP_NONE && gbytViewingOption == SS_BACK_UP_DATABASE_ONLY)
                {
                    rdoPreviousDBLocations.Enabled = false;
                    rdoLastDBLocationUsed.Enabled = false;
                    lblDatabaseBackupFileInfoLabel.Text = PREVIOUS_BACKUP_NONE;
                }
                else if (txtLastPhotosBackedUpLocation.Text == PREVIOUS_BACKUP_NONE && gbytViewingOption == SS_BACK_UP_PHOTOS)
                {
                    rdoPreviousPhotosLocations.Enabled = false;
                    rdoLastPhotosLocationUsed.Enabled = false;
                    lblPhotosBackupFileInfoLabel.Text = PREVIOUS_BACKUP_NONE;
                }
                cnn.Close();
            }
            else if (gbytViewingOption == 3)
            {
                tabControl1.TabPages.Remove(tabForImageWork);
                tabControl1.TabPages.Remove(tabForBackingUpPhotos);
                tabControl1.TabPages.Remove(tabForBackingUpDB);
                tabControl1.TabPages.Remove(tabForExpert);
                tabControl1.TabPages.Remove(tabForRestoringDB);
                strBackUpExtension = ZIP_FILE_EXTENSION_FOR_MDB;
            }

            if (!bolRunActiveFormCode)
            {
                if (lbxTempPreviousBackups.Items.Count > 0)
                {
                    lbxTempPreviousBackups.Items.Add("Select a file not listed");
                }
                else
                {
                    lbxTempPreviousBackups.Items.Add("Select a file");
                }
            }
            bolStartingFlag = false;
            Cursor.Current = Cursors.Default;
        }

        private void GetListingOfHashesOfFilesInBackup()
        {
            try
            {
                using (Ionic.Zip.ZipFile ZipUtility = Ionic.Zip.ZipFile.Read(lblLastPhotosBackupDestination.Text))
                {
                    Ionic.Zip.ZipEntry ze = ZipUtility[HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE];
                    if (ze != null && rdoRestoreMissingAndDifferentImages.Checked)
                    {
                        using (MemoryStream msHashValues = new MemoryStream())
                        {
                            ze.Extract(msHashValues);
                            rtxtImageZipFileInfo.Text = "";
                            msHashValues.Position = 0;
                            string[] strLines = new StreamReader(msHashValues).ReadToEnd().Split(new char[] { '\n' });
                            for (int i = 0; i < strLines.Length; i++)
                            {
                                string[] strParts = strLines[i].Split(new char[] { '\t' });
                                if (strParts.Length == 2)
                                {
                                    string strHashValue = strParts[1].EndsWith("\r") ? strParts[1].Substring(0, strParts[1].Length - 1) : strParts[1];
                                    if (dctImageDictionary.ContainsKey(strParts[0].ToUpper()))
                                    {
                                        if (dctImageDictionary[strParts[0].ToUpper()].strHashValue != strHashValue)
                                        {
                                            dctImageDictionary[strParts[0].ToUpper()].bolRestoreThisFile = true;
                                        }
                                        else
                                        {
                                            dctImageDictionary[strParts[0].ToUpper()].bolRestoreThisFile = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SS_UI.DisplayMsg(ex.Message + "(2145)", "Error");
            }
        }

        private void ViewImageFromBackupFileOrRestoreIt(string strFileToProcess, PictureBox pbxTemp, int intCallingProcedure = 0)
        {
            using (Ionic.Zip.ZipFile ZipUtility = Ionic.Zip.ZipFile.Read(lblFileNameToExamineAndOrRestore.Text))
            {
                if (strFileToProcess != null)
                {
                    string strEntryName = strFileToProcess;
                    Ionic.Zip.ZipEntry ze = ZipUtility[strEntryName];
                    if (ze != null)
                    {
                        if (rdoViewImage.Checked)
                        {
                            if (strEntryName.ToUpper().EndsWith("BMP") || strEntryName.ToUpper().EndsWith("JPG") ||
                                strEntryName.ToUpper().EndsWith("PNG") || strEntryName.ToUpper().EndsWith("GIF") ||
                                strEntryName.ToUpper().EndsWith("JPEG"))
                            {
                                lblNotAnImageLabelForBackupFile.Visible = false;
                                if (intCallingProcedure == 1)
                                {
                                    using (MemoryStream msImage = new MemoryStream())
                                    {
                                        ze.Extract(msImage);
                                        // The bitmap is copied from the decoded image, because an
                                        // image read from a stream needs that stream while it lives.
                                        using (Image imgFromBackup = Image.FromStream(msImage))
                                        {
                                            Bitmap bmpImageInReview = new Bitmap(imgFromBackup);
                                            pbxTemp.Image = bmpImageInReview;
                                        }
                                    }
                                }
                                else
                                {
                                    pbxTemp.ImageLocation = "C:\\nada.bmp";
                                    return;
                                }
                            }
                            else
                            {
                                lblNotAnImageLabelForBackupFile.Refresh();
                                lblNotAnImageLabelForBackupFile.Visible = true;
                                pbxTemp.ImageLocation = "C:\\nada.bmp";
                                return;
                            }
                        }
                        else if (rdoRestoreSelectedFiles.Checked)
                        {
                            string strDestination = "";
                            if (dctImageDictionary.ContainsKey(ze.FileName.ToUpper()))
                            {
                                strDestination = dctImageDictionary[ze.FileName.ToUpper()].strFileNameAndLocation;
                            }
                            else if (ze.FileName.Length > 7)
                            {
                                string strAllPrefixes = string.Join("|", strInitialFileNameCharactersAll);
                                string strPrefix6 = ze.FileName.Substring(0, 6);
                                string strPrefix7 = ze.FileName.Substring(0, 7);
                                if (strAllPrefixes.Contains(strPrefix6) || strAllPrefixes.Contains(strPrefix7))
                                {
                                    strDestination = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strImagesLocations[IMAGE_LOCATION_WITH_LEADING_CHARACTERS], 1, false);
                                }
                                else
                                {
                                    strDestination = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strImagesLocations[IMAGE_LOCATION_WITHOUT_LEADING_CHARACTERS], 1, false);
                                }
                            }
                            else
                            {
                                strDestination = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strImagesLocations[IMAGE_LOCATION_WITHOUT_LEADING_CHARACTERS], 1, false);
                            }

                            ExtractSpecifiedEntryInTheZipFileToAppropriateLocation(ze, strDestination, true);
                            if (!strDestination.ToUpper().EndsWith(ze.FileName.ToUpper()))
                            {
                                strDestination = CombineOrSplitApartPaths(strDestination, ze.FileName, 1, false);
                            }

                            if (File.Exists(strDestination))
                            {
                                lblRestoreMessage.Text = "Restored " + strDestination;
                                lblRestoreMessage.Refresh();
                                try
                                {
                                    if (lbxFilesThatDoNotExistButInBackUpFile.Items.Contains(ze.FileName))
                                    {
                                        lbxFilesThatDoNotExistButInBackUpFile.Items.Remove(ze.FileName);
                                    }

                                    if (dctImageDictionary.ContainsKey(ze.FileName.ToUpper()))
                                    {
                                        dctImageDictionary[ze.FileName.ToUpper()].lngFileSize = GetFileSize(strDestination);
                                    }
                                    else
                                    {
                                        lbxItemsNotInTable.Items.Add(ze.FileName);
                                    }

                                    string strNameWithoutExtension = CombineOrSplitApartPaths(ze.FileName, SPLIT_FILENAME_FROM_EXTENSION, 1, false).ToUpper();
                                    if (!dctImagesOnDrive.ContainsKey(strNameWithoutExtension))
                                    {
                                        ImagesOnDriveInfoClass iodCls = new ImagesOnDriveInfoClass(strDestination);
                                        dctImagesOnDrive.Add(strNameWithoutExtension, iodCls);
                                    }
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    if (ex.Message.ToUpper() != "The given key was not present in the dictionary.".ToUpper())
                                    {
                                        MessageBox.Show(ex.Message);
                                    }
                                    return;
                                }
                            }
                        }
                    }
                    else
                    {
                        pbxTemp.ImageLocation = "C:\\nada.bmp";
                    }
                }
            }
        }
    }
}
