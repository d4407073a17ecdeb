/*
 * Builds the backup-and-restore dialog: a fixed, centred 1000×700 window holding one tab control
 * with nine pages for database backup, database restore, emergency recovery, photo backup, photo
 * restore, photo maintenance, drives, expert settings and status. InitializeComponent creates
 * every control, adds each one to its page or group box, sets its place and text, and wires its
 * events to handlers kept in the other parts of this partial class. The control fields it fills
 * are declared at the end, and those handlers read them. InitializeComponent must therefore run
 * before any handler or method such as IsFinanceCheckedOut uses a control, because each field is
 * null until then.
 */
namespace BririMex
{
    partial class frmBackUpForm
    {
        /// <summary>
        /// Stays null here, because InitializeComponent creates no component that goes into a
        /// container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Creates all controls first, then suspends layout on the form, each page and each group
        /// box, and opens BeginInit on both picture boxes, so the many property changes that follow
        /// trigger no layout passes. It ends with EndInit and then ResumeLayout(false) plus
        /// PerformLayout on each container, so the layout runs once after everything is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabForBackingUpDB = new System.Windows.Forms.TabPage();
            this.tabForRestoringDB = new System.Windows.Forms.TabPage();
            this.tabEmergencyDBRecovery = new System.Windows.Forms.TabPage();
            this.tabForBackingUpPhotos = new System.Windows.Forms.TabPage();
            this.tabForRestoringPhotos = new System.Windows.Forms.TabPage();
            this.tabForImageWork = new System.Windows.Forms.TabPage();
            this.tabForDriveInfo = new System.Windows.Forms.TabPage();
            this.tabForExpert = new System.Windows.Forms.TabPage();
            this.tabStatus = new System.Windows.Forms.TabPage();
            this.lblCurrentDBCaption = new System.Windows.Forms.Label();
            this.lblDatabasePathAndNameOnDBTab = new System.Windows.Forms.Label();
            this.grpBackupDetails = new System.Windows.Forms.GroupBox();
            this.rdoChooseDBLocationDuringBackup = new System.Windows.Forms.RadioButton();
            this.rdoLastDBLocationUsed = new System.Windows.Forms.RadioButton();
            this.txtLastDBBackedUpLocation = new System.Windows.Forms.TextBox();
            this.rdoPreviousDBLocations = new System.Windows.Forms.RadioButton();
            this.cbxDBPreviousLocation = new System.Windows.Forms.ComboBox();
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation = new System.Windows.Forms.RadioButton();
            this.lblZipFileName4DB = new System.Windows.Forms.Label();
            this.lblSpaceNeededLabel = new System.Windows.Forms.Label();
            this.lblSpaceRequired = new System.Windows.Forms.Label();
            this.lblSpaceRequired_MB = new System.Windows.Forms.Label();
            this.lblDiskSpaceFreeLabel = new System.Windows.Forms.Label();
            this.lblDiskSpaceFree = new System.Windows.Forms.Label();
            this.lblDiskSpaceFree_MB = new System.Windows.Forms.Label();
            this.chkEncryptDB = new System.Windows.Forms.CheckBox();
            this.chkFTPbackUp2Server = new System.Windows.Forms.CheckBox();
            this.chkCheckOutFinance = new System.Windows.Forms.CheckBox();
            this.btnExplanationForCheckOutFinance = new System.Windows.Forms.Button();
            this.btnBackupDatabase = new System.Windows.Forms.Button();
            this.btnQuickDBBackupToSameLocation = new System.Windows.Forms.Button();
            this.btnHelpBackupDB = new System.Windows.Forms.Button();
            this.btnCloseBackup = new System.Windows.Forms.Button();
            this.prgBackupDatabase = new System.Windows.Forms.ProgressBar();
            this.lblBackupInfoLabel4DB = new System.Windows.Forms.Label();
            this.grpRestoreDBDetails = new System.Windows.Forms.GroupBox();
            this.lblDatabaseBackupFileInfoLabel = new System.Windows.Forms.Label();
            this.lblLastDBBackupDate = new System.Windows.Forms.Label();
            this.lblLastDBBackupUserID = new System.Windows.Forms.Label();
            this.lblLastDBBackupDestination = new System.Windows.Forms.Label();
            this.lblLastDBBackupFileFound = new System.Windows.Forms.Label();
            this.rdoRestoreMostRecentDBBackup = new System.Windows.Forms.RadioButton();
            this.rdoSelectFileDuringRestoreDB = new System.Windows.Forms.RadioButton();
            this.rdoListBoxShownByDateDB = new System.Windows.Forms.RadioButton();
            this.rdoListBoxShownByAllDB = new System.Windows.Forms.RadioButton();
            this.lblMostRecentDBBackupFilename = new System.Windows.Forms.Label();
            this.lbxPreviousDBBackups = new System.Windows.Forms.ListBox();
            this.monthCalendar4DB = new System.Windows.Forms.MonthCalendar();
            this.lbxPreviousDBBackupsChosenFromCalendar = new System.Windows.Forms.ListBox();
            this.btnRestoreDatabase = new System.Windows.Forms.Button();
            this.btnRestoreFinanceOnly = new System.Windows.Forms.Button();
            this.lblFinanceCheckedOutLabelFYI = new System.Windows.Forms.Label();
            this.btnHelpRestoreDB = new System.Windows.Forms.Button();
            this.btnCloseRestore = new System.Windows.Forms.Button();
            this.prgRestoreDatabase = new System.Windows.Forms.ProgressBar();
            this.btnExamineFile = new System.Windows.Forms.Button();
            this.lblFileNameToRestore4DB = new System.Windows.Forms.Label();
            this.chkRestoreThisFile = new System.Windows.Forms.CheckBox();
            this.btnRestoreSelectedFile = new System.Windows.Forms.Button();
            this.rtxtInfoFromFile = new System.Windows.Forms.RichTextBox();
            this.lblDatabasePathAndNameOnPhotosTab = new System.Windows.Forms.Label();
            this.lblBackupPhotosToCaption = new System.Windows.Forms.Label();
            this.rdoChoosePhotosLocationDuringBackup = new System.Windows.Forms.RadioButton();
            this.rdoLastPhotosLocationUsed = new System.Windows.Forms.RadioButton();
            this.txtLastPhotosBackedUpLocation = new System.Windows.Forms.TextBox();
            this.rdoPreviousPhotosLocations = new System.Windows.Forms.RadioButton();
            this.cbxPhotosPreviousLocation = new System.Windows.Forms.ComboBox();
            this.lblZipFileName4Photos = new System.Windows.Forms.Label();
            this.lblSpaceRequiredForPhotosBackup = new System.Windows.Forms.Label();
            this.lblSpaceRequiredForPhotosBackup_MB = new System.Windows.Forms.Label();
            this.lblDiskSpaceFree4Photos = new System.Windows.Forms.Label();
            this.lblDiskSpaceFree4Photos_MB = new System.Windows.Forms.Label();
            this.btnBackupPhotos = new System.Windows.Forms.Button();
            this.btnQuickPhotosBackupToSameLocation = new System.Windows.Forms.Button();
            this.btnHelpBackupPhotos = new System.Windows.Forms.Button();
            this.prgBackupPhotos = new System.Windows.Forms.ProgressBar();
            this.lblBackupInfoLabel4Photos = new System.Windows.Forms.Label();
            this.grpRestorePhotoDetails = new System.Windows.Forms.GroupBox();
            this.lblPhotosBackupFileInfoLabel = new System.Windows.Forms.Label();
            this.lblLastPhotosBackupDate = new System.Windows.Forms.Label();
            this.lblLastPhotosBackupUserID = new System.Windows.Forms.Label();
            this.lblLastPhotosBackupDestination = new System.Windows.Forms.Label();
            this.lblLastPhotosBackupFileFound = new System.Windows.Forms.Label();
            this.rdoRestoreMostRecentPhotoBackup = new System.Windows.Forms.RadioButton();
            this.rdoSelectFileDuringRestorePhoto = new System.Windows.Forms.RadioButton();
            this.rdoListBoxShownByDatePhoto = new System.Windows.Forms.RadioButton();
            this.rdoListBoxShownByAllPhoto = new System.Windows.Forms.RadioButton();
            this.lblMostRecentPhotoBackupFilename = new System.Windows.Forms.Label();
            this.rdoRestoreOnlyMissingImages = new System.Windows.Forms.RadioButton();
            this.rdoRestoreMissingAndDifferentImages = new System.Windows.Forms.RadioButton();
            this.rdoRestoreAllImages = new System.Windows.Forms.RadioButton();
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB = new System.Windows.Forms.RadioButton();
            this.monthCalendar4Photos = new System.Windows.Forms.MonthCalendar();
            this.lbxPreviousPhotosBackupsChosenFromCalendar = new System.Windows.Forms.ListBox();
            this.btnRestorePhotos = new System.Windows.Forms.Button();
            this.btnHelpRestorePhotos = new System.Windows.Forms.Button();
            this.btnCloseRestorePhotos = new System.Windows.Forms.Button();
            this.prgRestorePhotos = new System.Windows.Forms.ProgressBar();
            this.grpTableForImages = new System.Windows.Forms.GroupBox();
            this.rdoPersonTable = new System.Windows.Forms.RadioButton();
            this.rdoHouseHoldTable = new System.Windows.Forms.RadioButton();
            this.rdoInventoryTable = new System.Windows.Forms.RadioButton();
            this.rdoAttachmentTable = new System.Windows.Forms.RadioButton();
            this.rdoViewImage = new System.Windows.Forms.RadioButton();
            this.rdoRestoreSelectedFiles = new System.Windows.Forms.RadioButton();
            this.rdoFixBrokenPointers = new System.Windows.Forms.RadioButton();
            this.lblImagesInSelectedTable = new System.Windows.Forms.Label();
            this.lvRecordsInSelectedTable = new System.Windows.Forms.ListView();
            this.pbxCurrentImage = new System.Windows.Forms.PictureBox();
            this.pbxBackupImage = new System.Windows.Forms.PictureBox();
            this.lblNotAnImageLabelForCurrentImage = new System.Windows.Forms.Label();
            this.lblNotAnImageLabelForBackupFile = new System.Windows.Forms.Label();
            this.lblRestoreMessage = new System.Windows.Forms.Label();
            this.lblImagesOnlyInBackup = new System.Windows.Forms.Label();
            this.lbxFilesThatDoNotExistButInBackUpFile = new System.Windows.Forms.ListBox();
            this.lbxItemsNotInTable = new System.Windows.Forms.ListBox();
            this.lbxPreviousPhotoBackups = new System.Windows.Forms.ListBox();
            this.rtxtImageZipFileInfo = new System.Windows.Forms.RichTextBox();
            this.lblFileNameToExamineAndOrRestore = new System.Windows.Forms.Label();
            this.chkRestoreThisZipFileForImages = new System.Windows.Forms.CheckBox();
            this.btnExaminePhotos = new System.Windows.Forms.Button();
            this.btnRestorePhotosAndAttachments = new System.Windows.Forms.Button();
            this.btnHelpPhotoMaint = new System.Windows.Forms.Button();
            this.txtEnterURI4BackingUp = new System.Windows.Forms.TextBox();
            this.chkShowURI = new System.Windows.Forms.CheckBox();
            this.lblPathChosen = new System.Windows.Forms.Label();
            this.lbxPath = new System.Windows.Forms.ListBox();
            this.btnResetDriveListBox = new System.Windows.Forms.Button();
            this.chkLookForBackupFiles = new System.Windows.Forms.CheckBox();
            this.lblSpaceRequiredLabelOnDriveInfoTab = new System.Windows.Forms.Label();
            this.lblSpaceAvailable = new System.Windows.Forms.Label();
            this.rtxtInfoFromDriveTab = new System.Windows.Forms.RichTextBox();
            this.lblBackupFileNameFromDriveSelectionTab = new System.Windows.Forms.Label();
            this.btnBackupFromDriveInfoTab = new System.Windows.Forms.Button();
            this.prgBackupOnAdvancedTab = new System.Windows.Forms.ProgressBar();
            this.lblBackUpsFoundInDirLabel = new System.Windows.Forms.Label();
            this.lbxBackupFileListing = new System.Windows.Forms.ListBox();
            this.lblFileNameToRestore4FileSelectedFromDriveInfo = new System.Windows.Forms.Label();
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab = new System.Windows.Forms.Button();
            this.btnSetDebugging = new System.Windows.Forms.Button();
            this.chkInternal = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblVerifiedEntryCount = new System.Windows.Forms.Label();
            this.rtxtReadMeInfo = new System.Windows.Forms.RichTextBox();
            this.tabControl1.SuspendLayout();
            this.tabForBackingUpDB.SuspendLayout();
            this.tabForRestoringDB.SuspendLayout();
            this.tabEmergencyDBRecovery.SuspendLayout();
            this.tabForBackingUpPhotos.SuspendLayout();
            this.tabForRestoringPhotos.SuspendLayout();
            this.tabForImageWork.SuspendLayout();
            this.tabForDriveInfo.SuspendLayout();
            this.tabForExpert.SuspendLayout();
            this.tabStatus.SuspendLayout();
            this.grpBackupDetails.SuspendLayout();
            this.grpRestoreDBDetails.SuspendLayout();
            this.grpRestorePhotoDetails.SuspendLayout();
            this.grpTableForImages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrentImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBackupImage)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabForBackingUpDB);
            this.tabControl1.Controls.Add(this.tabForRestoringDB);
            this.tabControl1.Controls.Add(this.tabEmergencyDBRecovery);
            this.tabControl1.Controls.Add(this.tabForBackingUpPhotos);
            this.tabControl1.Controls.Add(this.tabForRestoringPhotos);
            this.tabControl1.Controls.Add(this.tabForImageWork);
            this.tabControl1.Controls.Add(this.tabForDriveInfo);
            this.tabControl1.Controls.Add(this.tabForExpert);
            this.tabControl1.Controls.Add(this.tabStatus);
            this.tabControl1.Location = new System.Drawing.Point(6, 6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(988, 688);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabForBackingUpDB
            // 
            this.tabForBackingUpDB.Controls.Add(this.lblCurrentDBCaption);
            this.tabForBackingUpDB.Controls.Add(this.lblDatabasePathAndNameOnDBTab);
            this.tabForBackingUpDB.Controls.Add(this.grpBackupDetails);
            this.tabForBackingUpDB.Controls.Add(this.lblSpaceNeededLabel);
            this.tabForBackingUpDB.Controls.Add(this.lblSpaceRequired);
            this.tabForBackingUpDB.Controls.Add(this.lblSpaceRequired_MB);
            this.tabForBackingUpDB.Controls.Add(this.lblDiskSpaceFreeLabel);
            this.tabForBackingUpDB.Controls.Add(this.lblDiskSpaceFree);
            this.tabForBackingUpDB.Controls.Add(this.lblDiskSpaceFree_MB);
            this.tabForBackingUpDB.Controls.Add(this.chkEncryptDB);
            this.tabForBackingUpDB.Controls.Add(this.chkFTPbackUp2Server);
            this.tabForBackingUpDB.Controls.Add(this.chkCheckOutFinance);
            this.tabForBackingUpDB.Controls.Add(this.btnExplanationForCheckOutFinance);
            this.tabForBackingUpDB.Controls.Add(this.btnBackupDatabase);
            this.tabForBackingUpDB.Controls.Add(this.btnQuickDBBackupToSameLocation);
            this.tabForBackingUpDB.Controls.Add(this.btnHelpBackupDB);
            this.tabForBackingUpDB.Controls.Add(this.btnCloseBackup);
            this.tabForBackingUpDB.Controls.Add(this.prgBackupDatabase);
            this.tabForBackingUpDB.Controls.Add(this.lblBackupInfoLabel4DB);
            this.tabForBackingUpDB.Location = new System.Drawing.Point(4, 22);
            this.tabForBackingUpDB.Name = "tabForBackingUpDB";
            this.tabForBackingUpDB.Padding = new System.Windows.Forms.Padding(3);
            this.tabForBackingUpDB.Size = new System.Drawing.Size(980, 662);
            this.tabForBackingUpDB.TabIndex = 0;
            this.tabForBackingUpDB.Text = "Backup Database";
            this.tabForBackingUpDB.UseVisualStyleBackColor = true;
            // 
            // tabForRestoringDB
            // 
            this.tabForRestoringDB.Controls.Add(this.grpRestoreDBDetails);
            this.tabForRestoringDB.Controls.Add(this.lblMostRecentDBBackupFilename);
            this.tabForRestoringDB.Controls.Add(this.lbxPreviousDBBackups);
            this.tabForRestoringDB.Controls.Add(this.monthCalendar4DB);
            this.tabForRestoringDB.Controls.Add(this.lbxPreviousDBBackupsChosenFromCalendar);
            this.tabForRestoringDB.Controls.Add(this.btnRestoreDatabase);
            this.tabForRestoringDB.Controls.Add(this.btnRestoreFinanceOnly);
            this.tabForRestoringDB.Controls.Add(this.lblFinanceCheckedOutLabelFYI);
            this.tabForRestoringDB.Controls.Add(this.btnHelpRestoreDB);
            this.tabForRestoringDB.Controls.Add(this.btnCloseRestore);
            this.tabForRestoringDB.Controls.Add(this.prgRestoreDatabase);
            this.tabForRestoringDB.Location = new System.Drawing.Point(4, 22);
            this.tabForRestoringDB.Name = "tabForRestoringDB";
            this.tabForRestoringDB.Padding = new System.Windows.Forms.Padding(3);
            this.tabForRestoringDB.Size = new System.Drawing.Size(980, 662);
            this.tabForRestoringDB.TabIndex = 1;
            this.tabForRestoringDB.Text = "Restore Database";
            this.tabForRestoringDB.UseVisualStyleBackColor = true;
            // 
            // tabEmergencyDBRecovery
            // 
            this.tabEmergencyDBRecovery.Controls.Add(this.btnExamineFile);
            this.tabEmergencyDBRecovery.Controls.Add(this.lblFileNameToRestore4DB);
            this.tabEmergencyDBRecovery.Controls.Add(this.chkRestoreThisFile);
            this.tabEmergencyDBRecovery.Controls.Add(this.btnRestoreSelectedFile);
            this.tabEmergencyDBRecovery.Controls.Add(this.rtxtInfoFromFile);
            this.tabEmergencyDBRecovery.Location = new System.Drawing.Point(4, 22);
            this.tabEmergencyDBRecovery.Name = "tabEmergencyDBRecovery";
            this.tabEmergencyDBRecovery.Padding = new System.Windows.Forms.Padding(3);
            this.tabEmergencyDBRecovery.Size = new System.Drawing.Size(980, 662);
            this.tabEmergencyDBRecovery.TabIndex = 2;
            this.tabEmergencyDBRecovery.Text = "Emergency Recovery";
            this.tabEmergencyDBRecovery.UseVisualStyleBackColor = true;
            // 
            // tabForBackingUpPhotos
            // 
            this.tabForBackingUpPhotos.Controls.Add(this.lblDatabasePathAndNameOnPhotosTab);
            this.tabForBackingUpPhotos.Controls.Add(this.lblBackupPhotosToCaption);
            this.tabForBackingUpPhotos.Controls.Add(this.rdoChoosePhotosLocationDuringBackup);
            this.tabForBackingUpPhotos.Controls.Add(this.rdoLastPhotosLocationUsed);
            this.tabForBackingUpPhotos.Controls.Add(this.txtLastPhotosBackedUpLocation);
            this.tabForBackingUpPhotos.Controls.Add(this.rdoPreviousPhotosLocations);
            this.tabForBackingUpPhotos.Controls.Add(this.cbxPhotosPreviousLocation);
            this.tabForBackingUpPhotos.Controls.Add(this.lblZipFileName4Photos);
            this.tabForBackingUpPhotos.Controls.Add(this.lblSpaceRequiredForPhotosBackup);
            this.tabForBackingUpPhotos.Controls.Add(this.lblSpaceRequiredForPhotosBackup_MB);
            this.tabForBackingUpPhotos.Controls.Add(this.lblDiskSpaceFree4Photos);
            this.tabForBackingUpPhotos.Controls.Add(this.lblDiskSpaceFree4Photos_MB);
            this.tabForBackingUpPhotos.Controls.Add(this.btnBackupPhotos);
            this.tabForBackingUpPhotos.Controls.Add(this.btnQuickPhotosBackupToSameLocation);
            this.tabForBackingUpPhotos.Controls.Add(this.btnHelpBackupPhotos);
            this.tabForBackingUpPhotos.Controls.Add(this.prgBackupPhotos);
            this.tabForBackingUpPhotos.Controls.Add(this.lblBackupInfoLabel4Photos);
            this.tabForBackingUpPhotos.Location = new System.Drawing.Point(4, 22);
            this.tabForBackingUpPhotos.Name = "tabForBackingUpPhotos";
            this.tabForBackingUpPhotos.Padding = new System.Windows.Forms.Padding(3);
            this.tabForBackingUpPhotos.Size = new System.Drawing.Size(980, 662);
            this.tabForBackingUpPhotos.TabIndex = 3;
            this.tabForBackingUpPhotos.Text = "Backup Photos";
            this.tabForBackingUpPhotos.UseVisualStyleBackColor = true;
            // 
            // tabForRestoringPhotos
            // 
            this.tabForRestoringPhotos.Controls.Add(this.grpRestorePhotoDetails);
            this.tabForRestoringPhotos.Controls.Add(this.lblMostRecentPhotoBackupFilename);
            this.tabForRestoringPhotos.Controls.Add(this.rdoRestoreOnlyMissingImages);
            this.tabForRestoringPhotos.Controls.Add(this.rdoRestoreMissingAndDifferentImages);
            this.tabForRestoringPhotos.Controls.Add(this.rdoRestoreAllImages);
            this.tabForRestoringPhotos.Controls.Add(this.rdoRestoreAllImagesInZipFileEvenIfNotInDB);
            this.tabForRestoringPhotos.Controls.Add(this.monthCalendar4Photos);
            this.tabForRestoringPhotos.Controls.Add(this.lbxPreviousPhotosBackupsChosenFromCalendar);
            this.tabForRestoringPhotos.Controls.Add(this.btnRestorePhotos);
            this.tabForRestoringPhotos.Controls.Add(this.btnHelpRestorePhotos);
            this.tabForRestoringPhotos.Controls.Add(this.btnCloseRestorePhotos);
            this.tabForRestoringPhotos.Controls.Add(this.prgRestorePhotos);
            this.tabForRestoringPhotos.Location = new System.Drawing.Point(4, 22);
            this.tabForRestoringPhotos.Name = "tabForRestoringPhotos";
            this.tabForRestoringPhotos.Padding = new System.Windows.Forms.Padding(3);
            this.tabForRestoringPhotos.Size = new System.Drawing.Size(980, 662);
            this.tabForRestoringPhotos.TabIndex = 4;
            this.tabForRestoringPhotos.Text = "Restore Photos";
            this.tabForRestoringPhotos.UseVisualStyleBackColor = true;
            // 
            // tabForImageWork
            // 
            this.tabForImageWork.Controls.Add(this.grpTableForImages);
            this.tabForImageWork.Controls.Add(this.rdoViewImage);
            this.tabForImageWork.Controls.Add(this.rdoRestoreSelectedFiles);
            this.tabForImageWork.Controls.Add(this.rdoFixBrokenPointers);
            this.tabForImageWork.Controls.Add(this.lblImagesInSelectedTable);
            this.tabForImageWork.Controls.Add(this.lvRecordsInSelectedTable);
            this.tabForImageWork.Controls.Add(this.pbxCurrentImage);
            this.tabForImageWork.Controls.Add(this.pbxBackupImage);
            this.tabForImageWork.Controls.Add(this.lblNotAnImageLabelForCurrentImage);
            this.tabForImageWork.Controls.Add(this.lblNotAnImageLabelForBackupFile);
            this.tabForImageWork.Controls.Add(this.lblRestoreMessage);
            this.tabForImageWork.Controls.Add(this.lblImagesOnlyInBackup);
            this.tabForImageWork.Controls.Add(this.lbxFilesThatDoNotExistButInBackUpFile);
            this.tabForImageWork.Controls.Add(this.lbxItemsNotInTable);
            this.tabForImageWork.Controls.Add(this.lbxPreviousPhotoBackups);
            this.tabForImageWork.Controls.Add(this.rtxtImageZipFileInfo);
            this.tabForImageWork.Controls.Add(this.lblFileNameToExamineAndOrRestore);
            this.tabForImageWork.Controls.Add(this.chkRestoreThisZipFileForImages);
            this.tabForImageWork.Controls.Add(this.btnExaminePhotos);
            this.tabForImageWork.Controls.Add(this.btnRestorePhotosAndAttachments);
            this.tabForImageWork.Controls.Add(this.btnHelpPhotoMaint);
            this.tabForImageWork.Location = new System.Drawing.Point(4, 22);
            this.tabForImageWork.Name = "tabForImageWork";
            this.tabForImageWork.Padding = new System.Windows.Forms.Padding(3);
            this.tabForImageWork.Size = new System.Drawing.Size(980, 662);
            this.tabForImageWork.TabIndex = 5;
            this.tabForImageWork.Text = "Photo Maintenance";
            this.tabForImageWork.UseVisualStyleBackColor = true;
            // 
            // tabForDriveInfo
            // 
            this.tabForDriveInfo.Controls.Add(this.txtEnterURI4BackingUp);
            this.tabForDriveInfo.Controls.Add(this.chkShowURI);
            this.tabForDriveInfo.Controls.Add(this.lblPathChosen);
            this.tabForDriveInfo.Controls.Add(this.lbxPath);
            this.tabForDriveInfo.Controls.Add(this.btnResetDriveListBox);
            this.tabForDriveInfo.Controls.Add(this.chkLookForBackupFiles);
            this.tabForDriveInfo.Controls.Add(this.lblSpaceRequiredLabelOnDriveInfoTab);
            this.tabForDriveInfo.Controls.Add(this.lblSpaceAvailable);
            this.tabForDriveInfo.Controls.Add(this.rtxtInfoFromDriveTab);
            this.tabForDriveInfo.Controls.Add(this.lblBackupFileNameFromDriveSelectionTab);
            this.tabForDriveInfo.Controls.Add(this.btnBackupFromDriveInfoTab);
            this.tabForDriveInfo.Controls.Add(this.prgBackupOnAdvancedTab);
            this.tabForDriveInfo.Controls.Add(this.lblBackUpsFoundInDirLabel);
            this.tabForDriveInfo.Controls.Add(this.lbxBackupFileListing);
            this.tabForDriveInfo.Controls.Add(this.lblFileNameToRestore4FileSelectedFromDriveInfo);
            this.tabForDriveInfo.Controls.Add(this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab);
            this.tabForDriveInfo.Location = new System.Drawing.Point(4, 22);
            this.tabForDriveInfo.Name = "tabForDriveInfo";
            this.tabForDriveInfo.Padding = new System.Windows.Forms.Padding(3);
            this.tabForDriveInfo.Size = new System.Drawing.Size(980, 662);
            this.tabForDriveInfo.TabIndex = 6;
            this.tabForDriveInfo.Text = "Drives";
            this.tabForDriveInfo.UseVisualStyleBackColor = true;
            // 
            // tabForExpert
            // 
            this.tabForExpert.Controls.Add(this.btnSetDebugging);
            this.tabForExpert.Controls.Add(this.chkInternal);
            this.tabForExpert.Location = new System.Drawing.Point(4, 22);
            this.tabForExpert.Name = "tabForExpert";
            this.tabForExpert.Padding = new System.Windows.Forms.Padding(3);
            this.tabForExpert.Size = new System.Drawing.Size(980, 662);
            this.tabForExpert.TabIndex = 7;
            this.tabForExpert.Text = "Expert";
            this.tabForExpert.UseVisualStyleBackColor = true;
            // 
            // tabStatus
            // 
            this.tabStatus.Controls.Add(this.lblStatus);
            this.tabStatus.Controls.Add(this.lblVerifiedEntryCount);
            this.tabStatus.Controls.Add(this.rtxtReadMeInfo);
            this.tabStatus.Location = new System.Drawing.Point(4, 22);
            this.tabStatus.Name = "tabStatus";
            this.tabStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatus.Size = new System.Drawing.Size(980, 662);
            this.tabStatus.TabIndex = 8;
            this.tabStatus.Text = "Status";
            this.tabStatus.UseVisualStyleBackColor = true;
            // 
            // lblCurrentDBCaption
            // 
            this.lblCurrentDBCaption.Location = new System.Drawing.Point(12, 14);
            this.lblCurrentDBCaption.Name = "lblCurrentDBCaption";
            this.lblCurrentDBCaption.Size = new System.Drawing.Size(150, 20);
            this.lblCurrentDBCaption.TabIndex = 0;
            this.lblCurrentDBCaption.Text = "Current database:";
            this.lblCurrentDBCaption.Click += new System.EventHandler(this.lblCurrentDBCaption_Click);
            // 
            // lblDatabasePathAndNameOnDBTab
            // 
            this.lblDatabasePathAndNameOnDBTab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDatabasePathAndNameOnDBTab.Location = new System.Drawing.Point(170, 12);
            this.lblDatabasePathAndNameOnDBTab.Name = "lblDatabasePathAndNameOnDBTab";
            this.lblDatabasePathAndNameOnDBTab.Size = new System.Drawing.Size(790, 22);
            this.lblDatabasePathAndNameOnDBTab.TabIndex = 1;
            this.lblDatabasePathAndNameOnDBTab.Text = "";
            // 
            // grpBackupDetails
            // 
            this.grpBackupDetails.Controls.Add(this.rdoChooseDBLocationDuringBackup);
            this.grpBackupDetails.Controls.Add(this.rdoLastDBLocationUsed);
            this.grpBackupDetails.Controls.Add(this.txtLastDBBackedUpLocation);
            this.grpBackupDetails.Controls.Add(this.rdoPreviousDBLocations);
            this.grpBackupDetails.Controls.Add(this.cbxDBPreviousLocation);
            this.grpBackupDetails.Controls.Add(this.rdoLookAtDifferentDrivesToPickDBBackUpLocation);
            this.grpBackupDetails.Controls.Add(this.lblZipFileName4DB);
            this.grpBackupDetails.Location = new System.Drawing.Point(12, 44);
            this.grpBackupDetails.Name = "grpBackupDetails";
            this.grpBackupDetails.Size = new System.Drawing.Size(948, 172);
            this.grpBackupDetails.TabIndex = 2;
            this.grpBackupDetails.Text = "Backup location";
            // 
            // rdoChooseDBLocationDuringBackup
            // 
            this.rdoChooseDBLocationDuringBackup.Checked = true;
            this.rdoChooseDBLocationDuringBackup.Location = new System.Drawing.Point(12, 22);
            this.rdoChooseDBLocationDuringBackup.Name = "rdoChooseDBLocationDuringBackup";
            this.rdoChooseDBLocationDuringBackup.Size = new System.Drawing.Size(420, 22);
            this.rdoChooseDBLocationDuringBackup.TabIndex = 0;
            this.rdoChooseDBLocationDuringBackup.TabStop = true;
            this.rdoChooseDBLocationDuringBackup.Text = "Choose the location during the backup";
            this.rdoChooseDBLocationDuringBackup.UseVisualStyleBackColor = true;
            this.rdoChooseDBLocationDuringBackup.CheckedChanged += new System.EventHandler(this.rdoResetSpaceAvailableOnDriveToUNK);
            // 
            // rdoLastDBLocationUsed
            // 
            this.rdoLastDBLocationUsed.Location = new System.Drawing.Point(12, 50);
            this.rdoLastDBLocationUsed.Name = "rdoLastDBLocationUsed";
            this.rdoLastDBLocationUsed.Size = new System.Drawing.Size(200, 22);
            this.rdoLastDBLocationUsed.TabIndex = 1;
            this.rdoLastDBLocationUsed.Text = "Last location used:";
            this.rdoLastDBLocationUsed.UseVisualStyleBackColor = true;
            this.rdoLastDBLocationUsed.CheckedChanged += new System.EventHandler(this.rdoLastLocationUsed_CheckedChanged);
            // 
            // txtLastDBBackedUpLocation
            // 
            this.txtLastDBBackedUpLocation.Location = new System.Drawing.Point(220, 50);
            this.txtLastDBBackedUpLocation.Name = "txtLastDBBackedUpLocation";
            this.txtLastDBBackedUpLocation.Size = new System.Drawing.Size(712, 20);
            this.txtLastDBBackedUpLocation.TabIndex = 2;
            this.txtLastDBBackedUpLocation.Text = PREVIOUS_BACKUP_NONE;
            // 
            // rdoPreviousDBLocations
            // 
            this.rdoPreviousDBLocations.Location = new System.Drawing.Point(12, 80);
            this.rdoPreviousDBLocations.Name = "rdoPreviousDBLocations";
            this.rdoPreviousDBLocations.Size = new System.Drawing.Size(200, 22);
            this.rdoPreviousDBLocations.TabIndex = 3;
            this.rdoPreviousDBLocations.Text = "Previous location:";
            this.rdoPreviousDBLocations.UseVisualStyleBackColor = true;
            this.rdoPreviousDBLocations.CheckedChanged += new System.EventHandler(this.rdoPreviousLocation_CheckedChanged);
            // 
            // cbxDBPreviousLocation
            // 
            this.cbxDBPreviousLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDBPreviousLocation.FormattingEnabled = true;
            this.cbxDBPreviousLocation.Location = new System.Drawing.Point(220, 80);
            this.cbxDBPreviousLocation.Name = "cbxDBPreviousLocation";
            this.cbxDBPreviousLocation.Size = new System.Drawing.Size(712, 21);
            this.cbxDBPreviousLocation.TabIndex = 4;
            this.cbxDBPreviousLocation.SelectedIndexChanged += new System.EventHandler(this.cbxPreviousLocation_SelectedIndexChanged);
            // 
            // rdoLookAtDifferentDrivesToPickDBBackUpLocation
            // 
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.Location = new System.Drawing.Point(12, 110);
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.Name = "rdoLookAtDifferentDrivesToPickDBBackUpLocation";
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.Size = new System.Drawing.Size(420, 22);
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.TabIndex = 5;
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.Text = "Look at the drives to pick the location";
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.UseVisualStyleBackColor = true;
            this.rdoLookAtDifferentDrivesToPickDBBackUpLocation.Click += new System.EventHandler(this.rdoLookAtDifferentDrivesToPickBackUpLocation_Click);
            // 
            // lblZipFileName4DB
            // 
            this.lblZipFileName4DB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblZipFileName4DB.Location = new System.Drawing.Point(12, 140);
            this.lblZipFileName4DB.Name = "lblZipFileName4DB";
            this.lblZipFileName4DB.Size = new System.Drawing.Size(920, 22);
            this.lblZipFileName4DB.TabIndex = 6;
            this.lblZipFileName4DB.Text = "";
            // 
            // lblSpaceNeededLabel
            // 
            this.lblSpaceNeededLabel.Location = new System.Drawing.Point(12, 228);
            this.lblSpaceNeededLabel.Name = "lblSpaceNeededLabel";
            this.lblSpaceNeededLabel.Size = new System.Drawing.Size(150, 20);
            this.lblSpaceNeededLabel.TabIndex = 3;
            this.lblSpaceNeededLabel.Text = "Space needed:";
            this.lblSpaceNeededLabel.DoubleClick += new System.EventHandler(this.lblSpaceNeededLabel_DoubleClick);
            // 
            // lblSpaceRequired
            // 
            this.lblSpaceRequired.Location = new System.Drawing.Point(170, 228);
            this.lblSpaceRequired.Name = "lblSpaceRequired";
            this.lblSpaceRequired.Size = new System.Drawing.Size(250, 20);
            this.lblSpaceRequired.TabIndex = 4;
            this.lblSpaceRequired.Text = "";
            this.lblSpaceRequired.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // lblSpaceRequired_MB
            // 
            this.lblSpaceRequired_MB.Location = new System.Drawing.Point(430, 228);
            this.lblSpaceRequired_MB.Name = "lblSpaceRequired_MB";
            this.lblSpaceRequired_MB.Size = new System.Drawing.Size(250, 20);
            this.lblSpaceRequired_MB.TabIndex = 5;
            this.lblSpaceRequired_MB.Text = "";
            this.lblSpaceRequired_MB.Visible = false;
            this.lblSpaceRequired_MB.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // lblDiskSpaceFreeLabel
            // 
            this.lblDiskSpaceFreeLabel.Location = new System.Drawing.Point(12, 254);
            this.lblDiskSpaceFreeLabel.Name = "lblDiskSpaceFreeLabel";
            this.lblDiskSpaceFreeLabel.Size = new System.Drawing.Size(150, 20);
            this.lblDiskSpaceFreeLabel.TabIndex = 6;
            this.lblDiskSpaceFreeLabel.Text = "Disk space free:";
            this.lblDiskSpaceFreeLabel.Click += new System.EventHandler(this.lblDiskSpaceFreeLabel_Click);
            // 
            // lblDiskSpaceFree
            // 
            this.lblDiskSpaceFree.Location = new System.Drawing.Point(170, 254);
            this.lblDiskSpaceFree.Name = "lblDiskSpaceFree";
            this.lblDiskSpaceFree.Size = new System.Drawing.Size(250, 20);
            this.lblDiskSpaceFree.TabIndex = 7;
            this.lblDiskSpaceFree.Text = "Unknown";
            this.lblDiskSpaceFree.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // lblDiskSpaceFree_MB
            // 
            this.lblDiskSpaceFree_MB.Location = new System.Drawing.Point(430, 254);
            this.lblDiskSpaceFree_MB.Name = "lblDiskSpaceFree_MB";
            this.lblDiskSpaceFree_MB.Size = new System.Drawing.Size(250, 20);
            this.lblDiskSpaceFree_MB.TabIndex = 8;
            this.lblDiskSpaceFree_MB.Text = "Unknown";
            this.lblDiskSpaceFree_MB.Visible = false;
            this.lblDiskSpaceFree_MB.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // chkEncryptDB
            // 
            this.chkEncryptDB.Enabled = false;
            this.chkEncryptDB.Location = new System.Drawing.Point(12, 284);
            this.chkEncryptDB.Name = "chkEncryptDB";
            this.chkEncryptDB.Size = new System.Drawing.Size(300, 22);
            this.chkEncryptDB.TabIndex = 9;
            this.chkEncryptDB.Text = "Encrypt the backup";
            this.chkEncryptDB.UseVisualStyleBackColor = true;
            this.chkEncryptDB.Visible = false;
            this.chkEncryptDB.Click += new System.EventHandler(this.chkEncryptDB_Click);
            // 
            // chkFTPbackUp2Server
            // 
            this.chkFTPbackUp2Server.Location = new System.Drawing.Point(12, 310);
            this.chkFTPbackUp2Server.Name = "chkFTPbackUp2Server";
            this.chkFTPbackUp2Server.Size = new System.Drawing.Size(300, 22);
            this.chkFTPbackUp2Server.TabIndex = 10;
            this.chkFTPbackUp2Server.Text = "Upload the backup to the server";
            this.chkFTPbackUp2Server.UseVisualStyleBackColor = true;
            this.chkFTPbackUp2Server.CheckedChanged += new System.EventHandler(this.chkFTPbackUp2Server_CheckedChanged);
            // 
            // chkCheckOutFinance
            // 
            this.chkCheckOutFinance.Location = new System.Drawing.Point(12, 336);
            this.chkCheckOutFinance.Name = "chkCheckOutFinance";
            this.chkCheckOutFinance.Size = new System.Drawing.Size(200, 22);
            this.chkCheckOutFinance.TabIndex = 11;
            this.chkCheckOutFinance.Text = "Check out Finance";
            this.chkCheckOutFinance.UseVisualStyleBackColor = true;
            this.chkCheckOutFinance.CheckedChanged += new System.EventHandler(this.chkCheckOutFinance_CheckedChanged);
            // 
            // btnExplanationForCheckOutFinance
            // 
            this.btnExplanationForCheckOutFinance.Location = new System.Drawing.Point(220, 334);
            this.btnExplanationForCheckOutFinance.Name = "btnExplanationForCheckOutFinance";
            this.btnExplanationForCheckOutFinance.Size = new System.Drawing.Size(30, 26);
            this.btnExplanationForCheckOutFinance.TabIndex = 12;
            this.btnExplanationForCheckOutFinance.Text = "?";
            this.btnExplanationForCheckOutFinance.UseVisualStyleBackColor = true;
            this.btnExplanationForCheckOutFinance.Click += new System.EventHandler(this.btnExplanationForCheckOutFinance_Click);
            // 
            // btnBackupDatabase
            // 
            this.btnBackupDatabase.Location = new System.Drawing.Point(12, 376);
            this.btnBackupDatabase.Name = "btnBackupDatabase";
            this.btnBackupDatabase.Size = new System.Drawing.Size(160, 34);
            this.btnBackupDatabase.TabIndex = 13;
            this.btnBackupDatabase.Text = "Backup Database";
            this.btnBackupDatabase.UseVisualStyleBackColor = true;
            this.btnBackupDatabase.Click += new System.EventHandler(this.btnBackupDatabase_Click);
            // 
            // btnQuickDBBackupToSameLocation
            // 
            this.btnQuickDBBackupToSameLocation.Location = new System.Drawing.Point(182, 376);
            this.btnQuickDBBackupToSameLocation.Name = "btnQuickDBBackupToSameLocation";
            this.btnQuickDBBackupToSameLocation.Size = new System.Drawing.Size(230, 34);
            this.btnQuickDBBackupToSameLocation.TabIndex = 14;
            this.btnQuickDBBackupToSameLocation.Text = "Quick backup to the same location";
            this.btnQuickDBBackupToSameLocation.UseVisualStyleBackColor = true;
            this.btnQuickDBBackupToSameLocation.Click += new System.EventHandler(this.btnQuickDBBackupToSameLocation_Click);
            // 
            // btnHelpBackupDB
            // 
            this.btnHelpBackupDB.Location = new System.Drawing.Point(422, 376);
            this.btnHelpBackupDB.Name = "btnHelpBackupDB";
            this.btnHelpBackupDB.Size = new System.Drawing.Size(80, 34);
            this.btnHelpBackupDB.TabIndex = 15;
            this.btnHelpBackupDB.Text = "Help";
            this.btnHelpBackupDB.UseVisualStyleBackColor = true;
            this.btnHelpBackupDB.Click += new System.EventHandler(this.btnHelpBackupDB_Click);
            // 
            // btnCloseBackup
            // 
            this.btnCloseBackup.Location = new System.Drawing.Point(512, 376);
            this.btnCloseBackup.Name = "btnCloseBackup";
            this.btnCloseBackup.Size = new System.Drawing.Size(100, 34);
            this.btnCloseBackup.TabIndex = 16;
            this.btnCloseBackup.Text = "Close";
            this.btnCloseBackup.UseVisualStyleBackColor = true;
            this.btnCloseBackup.Click += new System.EventHandler(this.btnCloseBackup_Click);
            // 
            // prgBackupDatabase
            // 
            this.prgBackupDatabase.Location = new System.Drawing.Point(12, 422);
            this.prgBackupDatabase.Name = "prgBackupDatabase";
            this.prgBackupDatabase.Size = new System.Drawing.Size(600, 23);
            this.prgBackupDatabase.TabIndex = 17;
            // 
            // lblBackupInfoLabel4DB
            // 
            this.lblBackupInfoLabel4DB.Location = new System.Drawing.Point(12, 452);
            this.lblBackupInfoLabel4DB.Name = "lblBackupInfoLabel4DB";
            this.lblBackupInfoLabel4DB.Size = new System.Drawing.Size(600, 20);
            this.lblBackupInfoLabel4DB.TabIndex = 18;
            this.lblBackupInfoLabel4DB.Text = "";
            this.lblBackupInfoLabel4DB.Visible = false;
            // 
            // grpRestoreDBDetails
            // 
            this.grpRestoreDBDetails.Controls.Add(this.lblDatabaseBackupFileInfoLabel);
            this.grpRestoreDBDetails.Controls.Add(this.lblLastDBBackupDate);
            this.grpRestoreDBDetails.Controls.Add(this.lblLastDBBackupUserID);
            this.grpRestoreDBDetails.Controls.Add(this.lblLastDBBackupDestination);
            this.grpRestoreDBDetails.Controls.Add(this.lblLastDBBackupFileFound);
            this.grpRestoreDBDetails.Controls.Add(this.rdoRestoreMostRecentDBBackup);
            this.grpRestoreDBDetails.Controls.Add(this.rdoSelectFileDuringRestoreDB);
            this.grpRestoreDBDetails.Controls.Add(this.rdoListBoxShownByDateDB);
            this.grpRestoreDBDetails.Controls.Add(this.rdoListBoxShownByAllDB);
            this.grpRestoreDBDetails.Location = new System.Drawing.Point(12, 8);
            this.grpRestoreDBDetails.Name = "grpRestoreDBDetails";
            this.grpRestoreDBDetails.Size = new System.Drawing.Size(470, 240);
            this.grpRestoreDBDetails.TabIndex = 0;
            this.grpRestoreDBDetails.Text = "Backup to restore";
            // 
            // lblDatabaseBackupFileInfoLabel
            // 
            this.lblDatabaseBackupFileInfoLabel.Location = new System.Drawing.Point(12, 20);
            this.lblDatabaseBackupFileInfoLabel.Name = "lblDatabaseBackupFileInfoLabel";
            this.lblDatabaseBackupFileInfoLabel.Size = new System.Drawing.Size(446, 20);
            this.lblDatabaseBackupFileInfoLabel.TabIndex = 0;
            this.lblDatabaseBackupFileInfoLabel.Text = "Last Database Backup";
            // 
            // lblLastDBBackupDate
            // 
            this.lblLastDBBackupDate.Location = new System.Drawing.Point(12, 42);
            this.lblLastDBBackupDate.Name = "lblLastDBBackupDate";
            this.lblLastDBBackupDate.Size = new System.Drawing.Size(446, 20);
            this.lblLastDBBackupDate.TabIndex = 1;
            this.lblLastDBBackupDate.Text = "";
            // 
            // lblLastDBBackupUserID
            // 
            this.lblLastDBBackupUserID.Location = new System.Drawing.Point(12, 64);
            this.lblLastDBBackupUserID.Name = "lblLastDBBackupUserID";
            this.lblLastDBBackupUserID.Size = new System.Drawing.Size(446, 20);
            this.lblLastDBBackupUserID.TabIndex = 2;
            this.lblLastDBBackupUserID.Text = "";
            // 
            // lblLastDBBackupDestination
            // 
            this.lblLastDBBackupDestination.Location = new System.Drawing.Point(12, 86);
            this.lblLastDBBackupDestination.Name = "lblLastDBBackupDestination";
            this.lblLastDBBackupDestination.Size = new System.Drawing.Size(446, 36);
            this.lblLastDBBackupDestination.TabIndex = 3;
            this.lblLastDBBackupDestination.Text = "";
            // 
            // lblLastDBBackupFileFound
            // 
            this.lblLastDBBackupFileFound.ForeColor = System.Drawing.Color.DarkRed;
            this.lblLastDBBackupFileFound.Location = new System.Drawing.Point(12, 124);
            this.lblLastDBBackupFileFound.Name = "lblLastDBBackupFileFound";
            this.lblLastDBBackupFileFound.Size = new System.Drawing.Size(446, 20);
            this.lblLastDBBackupFileFound.TabIndex = 4;
            this.lblLastDBBackupFileFound.Text = "N/A";
            // 
            // rdoRestoreMostRecentDBBackup
            // 
            this.rdoRestoreMostRecentDBBackup.Location = new System.Drawing.Point(12, 148);
            this.rdoRestoreMostRecentDBBackup.Name = "rdoRestoreMostRecentDBBackup";
            this.rdoRestoreMostRecentDBBackup.Size = new System.Drawing.Size(446, 22);
            this.rdoRestoreMostRecentDBBackup.TabIndex = 5;
            this.rdoRestoreMostRecentDBBackup.Text = "Restore the most recent backup";
            this.rdoRestoreMostRecentDBBackup.UseVisualStyleBackColor = true;
            this.rdoRestoreMostRecentDBBackup.Click += new System.EventHandler(this.rdoRestoreMostRecentBackup_Click);
            // 
            // rdoSelectFileDuringRestoreDB
            // 
            this.rdoSelectFileDuringRestoreDB.Location = new System.Drawing.Point(12, 172);
            this.rdoSelectFileDuringRestoreDB.Name = "rdoSelectFileDuringRestoreDB";
            this.rdoSelectFileDuringRestoreDB.Size = new System.Drawing.Size(446, 22);
            this.rdoSelectFileDuringRestoreDB.TabIndex = 6;
            this.rdoSelectFileDuringRestoreDB.Text = "Select the backup file when restoring";
            this.rdoSelectFileDuringRestoreDB.UseVisualStyleBackColor = true;
            this.rdoSelectFileDuringRestoreDB.Click += new System.EventHandler(this.rdoSelectFileDuringRestore_Click);
            // 
            // rdoListBoxShownByDateDB
            // 
            this.rdoListBoxShownByDateDB.Location = new System.Drawing.Point(12, 196);
            this.rdoListBoxShownByDateDB.Name = "rdoListBoxShownByDateDB";
            this.rdoListBoxShownByDateDB.Size = new System.Drawing.Size(220, 22);
            this.rdoListBoxShownByDateDB.TabIndex = 7;
            this.rdoListBoxShownByDateDB.Text = "Backups of the date picked";
            this.rdoListBoxShownByDateDB.UseVisualStyleBackColor = true;
            this.rdoListBoxShownByDateDB.CheckedChanged += new System.EventHandler(this.rdoListBoxShownByDateOrAll);
            // 
            // rdoListBoxShownByAllDB
            // 
            this.rdoListBoxShownByAllDB.Location = new System.Drawing.Point(238, 196);
            this.rdoListBoxShownByAllDB.Name = "rdoListBoxShownByAllDB";
            this.rdoListBoxShownByAllDB.Size = new System.Drawing.Size(220, 22);
            this.rdoListBoxShownByAllDB.TabIndex = 8;
            this.rdoListBoxShownByAllDB.Text = "All backups";
            this.rdoListBoxShownByAllDB.UseVisualStyleBackColor = true;
            this.rdoListBoxShownByAllDB.CheckedChanged += new System.EventHandler(this.rdoListBoxShownByDateOrAll);
            // 
            // lblMostRecentDBBackupFilename
            // 
            this.lblMostRecentDBBackupFilename.Location = new System.Drawing.Point(12, 256);
            this.lblMostRecentDBBackupFilename.Name = "lblMostRecentDBBackupFilename";
            this.lblMostRecentDBBackupFilename.Size = new System.Drawing.Size(470, 20);
            this.lblMostRecentDBBackupFilename.TabIndex = 1;
            this.lblMostRecentDBBackupFilename.Text = "";
            // 
            // lbxPreviousDBBackups
            // 
            this.lbxPreviousDBBackups.FormattingEnabled = true;
            this.lbxPreviousDBBackups.HorizontalScrollbar = true;
            this.lbxPreviousDBBackups.Location = new System.Drawing.Point(12, 280);
            this.lbxPreviousDBBackups.Name = "lbxPreviousDBBackups";
            this.lbxPreviousDBBackups.Size = new System.Drawing.Size(470, 173);
            this.lbxPreviousDBBackups.TabIndex = 2;
            this.lbxPreviousDBBackups.Click += new System.EventHandler(this.lbxPreviousBackups_Click);
            // 
            // monthCalendar4DB
            // 
            this.monthCalendar4DB.Location = new System.Drawing.Point(500, 8);
            this.monthCalendar4DB.Name = "monthCalendar4DB";
            this.monthCalendar4DB.TabIndex = 3;
            this.monthCalendar4DB.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateSelected);
            // 
            // lbxPreviousDBBackupsChosenFromCalendar
            // 
            this.lbxPreviousDBBackupsChosenFromCalendar.FormattingEnabled = true;
            this.lbxPreviousDBBackupsChosenFromCalendar.HorizontalScrollbar = true;
            this.lbxPreviousDBBackupsChosenFromCalendar.Location = new System.Drawing.Point(500, 202);
            this.lbxPreviousDBBackupsChosenFromCalendar.Name = "lbxPreviousDBBackupsChosenFromCalendar";
            this.lbxPreviousDBBackupsChosenFromCalendar.Size = new System.Drawing.Size(460, 251);
            this.lbxPreviousDBBackupsChosenFromCalendar.TabIndex = 4;
            this.lbxPreviousDBBackupsChosenFromCalendar.Click += new System.EventHandler(this.lbxPreviousBackups_Click);
            // 
            // btnRestoreDatabase
            // 
            this.btnRestoreDatabase.Location = new System.Drawing.Point(12, 466);
            this.btnRestoreDatabase.Name = "btnRestoreDatabase";
            this.btnRestoreDatabase.Size = new System.Drawing.Size(160, 34);
            this.btnRestoreDatabase.TabIndex = 5;
            this.btnRestoreDatabase.Text = "Restore Database";
            this.btnRestoreDatabase.UseVisualStyleBackColor = true;
            this.btnRestoreDatabase.Click += new System.EventHandler(this.btnRestoreDatabase_Click);
            // 
            // btnRestoreFinanceOnly
            // 
            this.btnRestoreFinanceOnly.Enabled = false;
            this.btnRestoreFinanceOnly.Location = new System.Drawing.Point(182, 466);
            this.btnRestoreFinanceOnly.Name = "btnRestoreFinanceOnly";
            this.btnRestoreFinanceOnly.Size = new System.Drawing.Size(180, 34);
            this.btnRestoreFinanceOnly.TabIndex = 6;
            this.btnRestoreFinanceOnly.Text = "Restore only Finance";
            this.btnRestoreFinanceOnly.UseVisualStyleBackColor = true;
            this.btnRestoreFinanceOnly.Click += new System.EventHandler(this.btnRestoreFinanceOnly_Click);
            // 
            // lblFinanceCheckedOutLabelFYI
            // 
            this.lblFinanceCheckedOutLabelFYI.ForeColor = System.Drawing.Color.DarkRed;
            this.lblFinanceCheckedOutLabelFYI.Location = new System.Drawing.Point(372, 473);
            this.lblFinanceCheckedOutLabelFYI.Name = "lblFinanceCheckedOutLabelFYI";
            this.lblFinanceCheckedOutLabelFYI.Size = new System.Drawing.Size(260, 20);
            this.lblFinanceCheckedOutLabelFYI.TabIndex = 7;
            this.lblFinanceCheckedOutLabelFYI.Text = "Finance is checked out";
            this.lblFinanceCheckedOutLabelFYI.Visible = false;
            // 
            // btnHelpRestoreDB
            // 
            this.btnHelpRestoreDB.Location = new System.Drawing.Point(642, 466);
            this.btnHelpRestoreDB.Name = "btnHelpRestoreDB";
            this.btnHelpRestoreDB.Size = new System.Drawing.Size(80, 34);
            this.btnHelpRestoreDB.TabIndex = 8;
            this.btnHelpRestoreDB.Text = "Help";
            this.btnHelpRestoreDB.UseVisualStyleBackColor = true;
            this.btnHelpRestoreDB.Click += new System.EventHandler(this.btnHelpRestoreDB_Click);
            // 
            // btnCloseRestore
            // 
            this.btnCloseRestore.Location = new System.Drawing.Point(732, 466);
            this.btnCloseRestore.Name = "btnCloseRestore";
            this.btnCloseRestore.Size = new System.Drawing.Size(100, 34);
            this.btnCloseRestore.TabIndex = 9;
            this.btnCloseRestore.Text = "Close";
            this.btnCloseRestore.UseVisualStyleBackColor = true;
            this.btnCloseRestore.Click += new System.EventHandler(this.btnCloseRestore_Click);
            // 
            // prgRestoreDatabase
            // 
            this.prgRestoreDatabase.Location = new System.Drawing.Point(12, 512);
            this.prgRestoreDatabase.Name = "prgRestoreDatabase";
            this.prgRestoreDatabase.Size = new System.Drawing.Size(820, 23);
            this.prgRestoreDatabase.TabIndex = 10;
            // 
            // btnExamineFile
            // 
            this.btnExamineFile.Location = new System.Drawing.Point(12, 12);
            this.btnExamineFile.Name = "btnExamineFile";
            this.btnExamineFile.Size = new System.Drawing.Size(170, 32);
            this.btnExamineFile.TabIndex = 0;
            this.btnExamineFile.Text = "Examine a backup file";
            this.btnExamineFile.UseVisualStyleBackColor = true;
            this.btnExamineFile.Click += new System.EventHandler(this.btnExamineFile_Click);
            // 
            // lblFileNameToRestore4DB
            // 
            this.lblFileNameToRestore4DB.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileNameToRestore4DB.Location = new System.Drawing.Point(192, 17);
            this.lblFileNameToRestore4DB.Name = "lblFileNameToRestore4DB";
            this.lblFileNameToRestore4DB.Size = new System.Drawing.Size(768, 22);
            this.lblFileNameToRestore4DB.TabIndex = 1;
            this.lblFileNameToRestore4DB.Text = "";
            // 
            // chkRestoreThisFile
            // 
            this.chkRestoreThisFile.Location = new System.Drawing.Point(12, 54);
            this.chkRestoreThisFile.Name = "chkRestoreThisFile";
            this.chkRestoreThisFile.Size = new System.Drawing.Size(300, 22);
            this.chkRestoreThisFile.TabIndex = 2;
            this.chkRestoreThisFile.Text = "Restore this file";
            this.chkRestoreThisFile.UseVisualStyleBackColor = true;
            // 
            // btnRestoreSelectedFile
            // 
            this.btnRestoreSelectedFile.Location = new System.Drawing.Point(12, 82);
            this.btnRestoreSelectedFile.Name = "btnRestoreSelectedFile";
            this.btnRestoreSelectedFile.Size = new System.Drawing.Size(170, 32);
            this.btnRestoreSelectedFile.TabIndex = 3;
            this.btnRestoreSelectedFile.Text = "Restore";
            this.btnRestoreSelectedFile.UseVisualStyleBackColor = true;
            this.btnRestoreSelectedFile.Click += new System.EventHandler(this.btnRestoreSelectedFile_Click);
            // 
            // rtxtInfoFromFile
            // 
            this.rtxtInfoFromFile.Location = new System.Drawing.Point(12, 124);
            this.rtxtInfoFromFile.Name = "rtxtInfoFromFile";
            this.rtxtInfoFromFile.ReadOnly = true;
            this.rtxtInfoFromFile.Size = new System.Drawing.Size(948, 520);
            this.rtxtInfoFromFile.TabIndex = 4;
            this.rtxtInfoFromFile.Text = "";
            // 
            // lblDatabasePathAndNameOnPhotosTab
            // 
            this.lblDatabasePathAndNameOnPhotosTab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDatabasePathAndNameOnPhotosTab.Location = new System.Drawing.Point(12, 12);
            this.lblDatabasePathAndNameOnPhotosTab.Name = "lblDatabasePathAndNameOnPhotosTab";
            this.lblDatabasePathAndNameOnPhotosTab.Size = new System.Drawing.Size(948, 22);
            this.lblDatabasePathAndNameOnPhotosTab.TabIndex = 0;
            this.lblDatabasePathAndNameOnPhotosTab.Text = "";
            // 
            // lblBackupPhotosToCaption
            // 
            this.lblBackupPhotosToCaption.Location = new System.Drawing.Point(12, 44);
            this.lblBackupPhotosToCaption.Name = "lblBackupPhotosToCaption";
            this.lblBackupPhotosToCaption.Size = new System.Drawing.Size(300, 20);
            this.lblBackupPhotosToCaption.TabIndex = 1;
            this.lblBackupPhotosToCaption.Text = "Back up the photos to:";
            this.lblBackupPhotosToCaption.Visible = false;
            // 
            // rdoChoosePhotosLocationDuringBackup
            // 
            this.rdoChoosePhotosLocationDuringBackup.Checked = true;
            this.rdoChoosePhotosLocationDuringBackup.Location = new System.Drawing.Point(12, 68);
            this.rdoChoosePhotosLocationDuringBackup.Name = "rdoChoosePhotosLocationDuringBackup";
            this.rdoChoosePhotosLocationDuringBackup.Size = new System.Drawing.Size(420, 22);
            this.rdoChoosePhotosLocationDuringBackup.TabIndex = 2;
            this.rdoChoosePhotosLocationDuringBackup.TabStop = true;
            this.rdoChoosePhotosLocationDuringBackup.Text = "Choose the location during the backup";
            this.rdoChoosePhotosLocationDuringBackup.UseVisualStyleBackColor = true;
            this.rdoChoosePhotosLocationDuringBackup.CheckedChanged += new System.EventHandler(this.rdoResetSpaceAvailableOnDriveToUNK);
            // 
            // rdoLastPhotosLocationUsed
            // 
            this.rdoLastPhotosLocationUsed.Location = new System.Drawing.Point(12, 96);
            this.rdoLastPhotosLocationUsed.Name = "rdoLastPhotosLocationUsed";
            this.rdoLastPhotosLocationUsed.Size = new System.Drawing.Size(200, 22);
            this.rdoLastPhotosLocationUsed.TabIndex = 3;
            this.rdoLastPhotosLocationUsed.Text = "Last location used:";
            this.rdoLastPhotosLocationUsed.UseVisualStyleBackColor = true;
            this.rdoLastPhotosLocationUsed.CheckedChanged += new System.EventHandler(this.rdoLastLocationUsed_CheckedChanged);
            // 
            // txtLastPhotosBackedUpLocation
            // 
            this.txtLastPhotosBackedUpLocation.Location = new System.Drawing.Point(220, 96);
            this.txtLastPhotosBackedUpLocation.Name = "txtLastPhotosBackedUpLocation";
            this.txtLastPhotosBackedUpLocation.Size = new System.Drawing.Size(740, 20);
            this.txtLastPhotosBackedUpLocation.TabIndex = 4;
            this.txtLastPhotosBackedUpLocation.Text = PREVIOUS_BACKUP_NONE;
            // 
            // rdoPreviousPhotosLocations
            // 
            this.rdoPreviousPhotosLocations.Location = new System.Drawing.Point(12, 126);
            this.rdoPreviousPhotosLocations.Name = "rdoPreviousPhotosLocations";
            this.rdoPreviousPhotosLocations.Size = new System.Drawing.Size(200, 22);
            this.rdoPreviousPhotosLocations.TabIndex = 5;
            this.rdoPreviousPhotosLocations.Text = "Previous location:";
            this.rdoPreviousPhotosLocations.UseVisualStyleBackColor = true;
            this.rdoPreviousPhotosLocations.CheckedChanged += new System.EventHandler(this.rdoPreviousLocation_CheckedChanged);
            // 
            // cbxPhotosPreviousLocation
            // 
            this.cbxPhotosPreviousLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxPhotosPreviousLocation.FormattingEnabled = true;
            this.cbxPhotosPreviousLocation.Location = new System.Drawing.Point(220, 126);
            this.cbxPhotosPreviousLocation.Name = "cbxPhotosPreviousLocation";
            this.cbxPhotosPreviousLocation.Size = new System.Drawing.Size(740, 21);
            this.cbxPhotosPreviousLocation.TabIndex = 6;
            this.cbxPhotosPreviousLocation.SelectedIndexChanged += new System.EventHandler(this.cbxPreviousLocation_SelectedIndexChanged);
            // 
            // lblZipFileName4Photos
            // 
            this.lblZipFileName4Photos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblZipFileName4Photos.Location = new System.Drawing.Point(12, 158);
            this.lblZipFileName4Photos.Name = "lblZipFileName4Photos";
            this.lblZipFileName4Photos.Size = new System.Drawing.Size(948, 22);
            this.lblZipFileName4Photos.TabIndex = 7;
            this.lblZipFileName4Photos.Text = "";
            // 
            // lblSpaceRequiredForPhotosBackup
            // 
            this.lblSpaceRequiredForPhotosBackup.Location = new System.Drawing.Point(12, 190);
            this.lblSpaceRequiredForPhotosBackup.Name = "lblSpaceRequiredForPhotosBackup";
            this.lblSpaceRequiredForPhotosBackup.Size = new System.Drawing.Size(250, 20);
            this.lblSpaceRequiredForPhotosBackup.TabIndex = 8;
            this.lblSpaceRequiredForPhotosBackup.Text = "";
            this.lblSpaceRequiredForPhotosBackup.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // lblSpaceRequiredForPhotosBackup_MB
            // 
            this.lblSpaceRequiredForPhotosBackup_MB.Location = new System.Drawing.Point(272, 190);
            this.lblSpaceRequiredForPhotosBackup_MB.Name = "lblSpaceRequiredForPhotosBackup_MB";
            this.lblSpaceRequiredForPhotosBackup_MB.Size = new System.Drawing.Size(250, 20);
            this.lblSpaceRequiredForPhotosBackup_MB.TabIndex = 9;
            this.lblSpaceRequiredForPhotosBackup_MB.Text = "";
            this.lblSpaceRequiredForPhotosBackup_MB.Visible = false;
            this.lblSpaceRequiredForPhotosBackup_MB.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // lblDiskSpaceFree4Photos
            // 
            this.lblDiskSpaceFree4Photos.Location = new System.Drawing.Point(12, 214);
            this.lblDiskSpaceFree4Photos.Name = "lblDiskSpaceFree4Photos";
            this.lblDiskSpaceFree4Photos.Size = new System.Drawing.Size(250, 20);
            this.lblDiskSpaceFree4Photos.TabIndex = 10;
            this.lblDiskSpaceFree4Photos.Text = "Unknown";
            this.lblDiskSpaceFree4Photos.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // lblDiskSpaceFree4Photos_MB
            // 
            this.lblDiskSpaceFree4Photos_MB.Location = new System.Drawing.Point(272, 214);
            this.lblDiskSpaceFree4Photos_MB.Name = "lblDiskSpaceFree4Photos_MB";
            this.lblDiskSpaceFree4Photos_MB.Size = new System.Drawing.Size(250, 20);
            this.lblDiskSpaceFree4Photos_MB.TabIndex = 11;
            this.lblDiskSpaceFree4Photos_MB.Text = "Unknown";
            this.lblDiskSpaceFree4Photos_MB.Visible = false;
            this.lblDiskSpaceFree4Photos_MB.Click += new System.EventHandler(this.ShowMBsInLabelsOfSpace);
            // 
            // btnBackupPhotos
            // 
            this.btnBackupPhotos.Location = new System.Drawing.Point(12, 248);
            this.btnBackupPhotos.Name = "btnBackupPhotos";
            this.btnBackupPhotos.Size = new System.Drawing.Size(160, 34);
            this.btnBackupPhotos.TabIndex = 12;
            this.btnBackupPhotos.Text = "Backup Photos";
            this.btnBackupPhotos.UseVisualStyleBackColor = true;
            this.btnBackupPhotos.Click += new System.EventHandler(this.btnBackupPhotos_Click);
            // 
            // btnQuickPhotosBackupToSameLocation
            // 
            this.btnQuickPhotosBackupToSameLocation.Location = new System.Drawing.Point(182, 248);
            this.btnQuickPhotosBackupToSameLocation.Name = "btnQuickPhotosBackupToSameLocation";
            this.btnQuickPhotosBackupToSameLocation.Size = new System.Drawing.Size(230, 34);
            this.btnQuickPhotosBackupToSameLocation.TabIndex = 13;
            this.btnQuickPhotosBackupToSameLocation.Text = "Quick backup to the same location";
            this.btnQuickPhotosBackupToSameLocation.UseVisualStyleBackColor = true;
            this.btnQuickPhotosBackupToSameLocation.Click += new System.EventHandler(this.btnQuickPhotosBackupToSameLocation_Click);
            // 
            // btnHelpBackupPhotos
            // 
            this.btnHelpBackupPhotos.Location = new System.Drawing.Point(422, 248);
            this.btnHelpBackupPhotos.Name = "btnHelpBackupPhotos";
            this.btnHelpBackupPhotos.Size = new System.Drawing.Size(80, 34);
            this.btnHelpBackupPhotos.TabIndex = 14;
            this.btnHelpBackupPhotos.Text = "Help";
            this.btnHelpBackupPhotos.UseVisualStyleBackColor = true;
            this.btnHelpBackupPhotos.Click += new System.EventHandler(this.btnHelpBackupPhotos_Click);
            // 
            // prgBackupPhotos
            // 
            this.prgBackupPhotos.Location = new System.Drawing.Point(12, 294);
            this.prgBackupPhotos.Name = "prgBackupPhotos";
            this.prgBackupPhotos.Size = new System.Drawing.Size(490, 23);
            this.prgBackupPhotos.TabIndex = 15;
            // 
            // lblBackupInfoLabel4Photos
            // 
            this.lblBackupInfoLabel4Photos.Location = new System.Drawing.Point(12, 324);
            this.lblBackupInfoLabel4Photos.Name = "lblBackupInfoLabel4Photos";
            this.lblBackupInfoLabel4Photos.Size = new System.Drawing.Size(490, 20);
            this.lblBackupInfoLabel4Photos.TabIndex = 16;
            this.lblBackupInfoLabel4Photos.Text = "";
            this.lblBackupInfoLabel4Photos.Visible = false;
            // 
            // grpRestorePhotoDetails
            // 
            this.grpRestorePhotoDetails.Controls.Add(this.lblPhotosBackupFileInfoLabel);
            this.grpRestorePhotoDetails.Controls.Add(this.lblLastPhotosBackupDate);
            this.grpRestorePhotoDetails.Controls.Add(this.lblLastPhotosBackupUserID);
            this.grpRestorePhotoDetails.Controls.Add(this.lblLastPhotosBackupDestination);
            this.grpRestorePhotoDetails.Controls.Add(this.lblLastPhotosBackupFileFound);
            this.grpRestorePhotoDetails.Controls.Add(this.rdoRestoreMostRecentPhotoBackup);
            this.grpRestorePhotoDetails.Controls.Add(this.rdoSelectFileDuringRestorePhoto);
            this.grpRestorePhotoDetails.Controls.Add(this.rdoListBoxShownByDatePhoto);
            this.grpRestorePhotoDetails.Controls.Add(this.rdoListBoxShownByAllPhoto);
            this.grpRestorePhotoDetails.Location = new System.Drawing.Point(12, 8);
            this.grpRestorePhotoDetails.Name = "grpRestorePhotoDetails";
            this.grpRestorePhotoDetails.Size = new System.Drawing.Size(470, 240);
            this.grpRestorePhotoDetails.TabIndex = 0;
            this.grpRestorePhotoDetails.Text = "Backup to restore";
            // 
            // lblPhotosBackupFileInfoLabel
            // 
            this.lblPhotosBackupFileInfoLabel.Location = new System.Drawing.Point(12, 20);
            this.lblPhotosBackupFileInfoLabel.Name = "lblPhotosBackupFileInfoLabel";
            this.lblPhotosBackupFileInfoLabel.Size = new System.Drawing.Size(446, 20);
            this.lblPhotosBackupFileInfoLabel.TabIndex = 0;
            this.lblPhotosBackupFileInfoLabel.Text = "Last Photos Backup";
            // 
            // lblLastPhotosBackupDate
            // 
            this.lblLastPhotosBackupDate.Location = new System.Drawing.Point(12, 42);
            this.lblLastPhotosBackupDate.Name = "lblLastPhotosBackupDate";
            this.lblLastPhotosBackupDate.Size = new System.Drawing.Size(446, 20);
            this.lblLastPhotosBackupDate.TabIndex = 1;
            this.lblLastPhotosBackupDate.Text = "";
            // 
            // lblLastPhotosBackupUserID
            // 
            this.lblLastPhotosBackupUserID.Location = new System.Drawing.Point(12, 64);
            this.lblLastPhotosBackupUserID.Name = "lblLastPhotosBackupUserID";
            this.lblLastPhotosBackupUserID.Size = new System.Drawing.Size(446, 20);
            this.lblLastPhotosBackupUserID.TabIndex = 2;
            this.lblLastPhotosBackupUserID.Text = "";
            // 
            // lblLastPhotosBackupDestination
            // 
            this.lblLastPhotosBackupDestination.Location = new System.Drawing.Point(12, 86);
            this.lblLastPhotosBackupDestination.Name = "lblLastPhotosBackupDestination";
            this.lblLastPhotosBackupDestination.Size = new System.Drawing.Size(446, 36);
            this.lblLastPhotosBackupDestination.TabIndex = 3;
            this.lblLastPhotosBackupDestination.Text = "";
            // 
            // lblLastPhotosBackupFileFound
            // 
            this.lblLastPhotosBackupFileFound.ForeColor = System.Drawing.Color.DarkRed;
            this.lblLastPhotosBackupFileFound.Location = new System.Drawing.Point(12, 124);
            this.lblLastPhotosBackupFileFound.Name = "lblLastPhotosBackupFileFound";
            this.lblLastPhotosBackupFileFound.Size = new System.Drawing.Size(446, 20);
            this.lblLastPhotosBackupFileFound.TabIndex = 4;
            this.lblLastPhotosBackupFileFound.Text = "N/A";
            // 
            // rdoRestoreMostRecentPhotoBackup
            // 
            this.rdoRestoreMostRecentPhotoBackup.Location = new System.Drawing.Point(12, 148);
            this.rdoRestoreMostRecentPhotoBackup.Name = "rdoRestoreMostRecentPhotoBackup";
            this.rdoRestoreMostRecentPhotoBackup.Size = new System.Drawing.Size(446, 22);
            this.rdoRestoreMostRecentPhotoBackup.TabIndex = 5;
            this.rdoRestoreMostRecentPhotoBackup.Text = "Restore the most recent backup";
            this.rdoRestoreMostRecentPhotoBackup.UseVisualStyleBackColor = true;
            this.rdoRestoreMostRecentPhotoBackup.Click += new System.EventHandler(this.rdoRestoreMostRecentBackup_Click);
            // 
            // rdoSelectFileDuringRestorePhoto
            // 
            this.rdoSelectFileDuringRestorePhoto.Location = new System.Drawing.Point(12, 172);
            this.rdoSelectFileDuringRestorePhoto.Name = "rdoSelectFileDuringRestorePhoto";
            this.rdoSelectFileDuringRestorePhoto.Size = new System.Drawing.Size(446, 22);
            this.rdoSelectFileDuringRestorePhoto.TabIndex = 6;
            this.rdoSelectFileDuringRestorePhoto.Text = "Select the backup file when restoring";
            this.rdoSelectFileDuringRestorePhoto.UseVisualStyleBackColor = true;
            this.rdoSelectFileDuringRestorePhoto.Click += new System.EventHandler(this.rdoSelectFileDuringRestore_Click);
            // 
            // rdoListBoxShownByDatePhoto
            // 
            this.rdoListBoxShownByDatePhoto.Location = new System.Drawing.Point(12, 196);
            this.rdoListBoxShownByDatePhoto.Name = "rdoListBoxShownByDatePhoto";
            this.rdoListBoxShownByDatePhoto.Size = new System.Drawing.Size(220, 22);
            this.rdoListBoxShownByDatePhoto.TabIndex = 7;
            this.rdoListBoxShownByDatePhoto.Text = "Backups of the date picked";
            this.rdoListBoxShownByDatePhoto.UseVisualStyleBackColor = true;
            this.rdoListBoxShownByDatePhoto.CheckedChanged += new System.EventHandler(this.rdoListBoxShownByDateOrAll);
            // 
            // rdoListBoxShownByAllPhoto
            // 
            this.rdoListBoxShownByAllPhoto.Location = new System.Drawing.Point(238, 196);
            this.rdoListBoxShownByAllPhoto.Name = "rdoListBoxShownByAllPhoto";
            this.rdoListBoxShownByAllPhoto.Size = new System.Drawing.Size(220, 22);
            this.rdoListBoxShownByAllPhoto.TabIndex = 8;
            this.rdoListBoxShownByAllPhoto.Text = "All backups";
            this.rdoListBoxShownByAllPhoto.UseVisualStyleBackColor = true;
            this.rdoListBoxShownByAllPhoto.CheckedChanged += new System.EventHandler(this.rdoListBoxShownByDateOrAll);
            // 
            // lblMostRecentPhotoBackupFilename
            // 
            this.lblMostRecentPhotoBackupFilename.Location = new System.Drawing.Point(12, 256);
            this.lblMostRecentPhotoBackupFilename.Name = "lblMostRecentPhotoBackupFilename";
            this.lblMostRecentPhotoBackupFilename.Size = new System.Drawing.Size(470, 20);
            this.lblMostRecentPhotoBackupFilename.TabIndex = 1;
            this.lblMostRecentPhotoBackupFilename.Text = "";
            // 
            // rdoRestoreOnlyMissingImages
            // 
            this.rdoRestoreOnlyMissingImages.Checked = true;
            this.rdoRestoreOnlyMissingImages.Location = new System.Drawing.Point(12, 284);
            this.rdoRestoreOnlyMissingImages.Name = "rdoRestoreOnlyMissingImages";
            this.rdoRestoreOnlyMissingImages.Size = new System.Drawing.Size(470, 22);
            this.rdoRestoreOnlyMissingImages.TabIndex = 2;
            this.rdoRestoreOnlyMissingImages.TabStop = true;
            this.rdoRestoreOnlyMissingImages.Text = "Restore only the missing images";
            this.rdoRestoreOnlyMissingImages.UseVisualStyleBackColor = true;
            // 
            // rdoRestoreMissingAndDifferentImages
            // 
            this.rdoRestoreMissingAndDifferentImages.Location = new System.Drawing.Point(12, 308);
            this.rdoRestoreMissingAndDifferentImages.Name = "rdoRestoreMissingAndDifferentImages";
            this.rdoRestoreMissingAndDifferentImages.Size = new System.Drawing.Size(470, 22);
            this.rdoRestoreMissingAndDifferentImages.TabIndex = 3;
            this.rdoRestoreMissingAndDifferentImages.Text = "Restore the missing and the changed images";
            this.rdoRestoreMissingAndDifferentImages.UseVisualStyleBackColor = true;
            // 
            // rdoRestoreAllImages
            // 
            this.rdoRestoreAllImages.Location = new System.Drawing.Point(12, 332);
            this.rdoRestoreAllImages.Name = "rdoRestoreAllImages";
            this.rdoRestoreAllImages.Size = new System.Drawing.Size(470, 22);
            this.rdoRestoreAllImages.TabIndex = 4;
            this.rdoRestoreAllImages.Text = "Restore all images";
            this.rdoRestoreAllImages.UseVisualStyleBackColor = true;
            // 
            // rdoRestoreAllImagesInZipFileEvenIfNotInDB
            // 
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB.Location = new System.Drawing.Point(12, 356);
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB.Name = "rdoRestoreAllImagesInZipFileEvenIfNotInDB";
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB.Size = new System.Drawing.Size(470, 22);
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB.TabIndex = 5;
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB.Text = "Restore every image in the backup, even those not in the database";
            this.rdoRestoreAllImagesInZipFileEvenIfNotInDB.UseVisualStyleBackColor = true;
            // 
            // monthCalendar4Photos
            // 
            this.monthCalendar4Photos.Location = new System.Drawing.Point(500, 8);
            this.monthCalendar4Photos.Name = "monthCalendar4Photos";
            this.monthCalendar4Photos.TabIndex = 6;
            this.monthCalendar4Photos.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateSelected);
            // 
            // lbxPreviousPhotosBackupsChosenFromCalendar
            // 
            this.lbxPreviousPhotosBackupsChosenFromCalendar.FormattingEnabled = true;
            this.lbxPreviousPhotosBackupsChosenFromCalendar.HorizontalScrollbar = true;
            this.lbxPreviousPhotosBackupsChosenFromCalendar.Location = new System.Drawing.Point(500, 202);
            this.lbxPreviousPhotosBackupsChosenFromCalendar.Name = "lbxPreviousPhotosBackupsChosenFromCalendar";
            this.lbxPreviousPhotosBackupsChosenFromCalendar.Size = new System.Drawing.Size(460, 186);
            this.lbxPreviousPhotosBackupsChosenFromCalendar.TabIndex = 7;
            this.lbxPreviousPhotosBackupsChosenFromCalendar.Click += new System.EventHandler(this.lbxPreviousBackups_Click);
            // 
            // btnRestorePhotos
            // 
            this.btnRestorePhotos.Location = new System.Drawing.Point(12, 398);
            this.btnRestorePhotos.Name = "btnRestorePhotos";
            this.btnRestorePhotos.Size = new System.Drawing.Size(160, 34);
            this.btnRestorePhotos.TabIndex = 8;
            this.btnRestorePhotos.Text = "Restore Photos";
            this.btnRestorePhotos.UseVisualStyleBackColor = true;
            this.btnRestorePhotos.Click += new System.EventHandler(this.btnRestorePhotos_Click);
            // 
            // btnHelpRestorePhotos
            // 
            this.btnHelpRestorePhotos.Location = new System.Drawing.Point(182, 398);
            this.btnHelpRestorePhotos.Name = "btnHelpRestorePhotos";
            this.btnHelpRestorePhotos.Size = new System.Drawing.Size(80, 34);
            this.btnHelpRestorePhotos.TabIndex = 9;
            this.btnHelpRestorePhotos.Text = "Help";
            this.btnHelpRestorePhotos.UseVisualStyleBackColor = true;
            this.btnHelpRestorePhotos.Click += new System.EventHandler(this.btnHelpRestorePhotos_Click);
            // 
            // btnCloseRestorePhotos
            // 
            this.btnCloseRestorePhotos.Location = new System.Drawing.Point(272, 398);
            this.btnCloseRestorePhotos.Name = "btnCloseRestorePhotos";
            this.btnCloseRestorePhotos.Size = new System.Drawing.Size(100, 34);
            this.btnCloseRestorePhotos.TabIndex = 10;
            this.btnCloseRestorePhotos.Text = "Close";
            this.btnCloseRestorePhotos.UseVisualStyleBackColor = true;
            this.btnCloseRestorePhotos.Click += new System.EventHandler(this.btnCloseRestorePhotos_Click);
            // 
            // prgRestorePhotos
            // 
            this.prgRestorePhotos.Location = new System.Drawing.Point(12, 444);
            this.prgRestorePhotos.Name = "prgRestorePhotos";
            this.prgRestorePhotos.Size = new System.Drawing.Size(470, 23);
            this.prgRestorePhotos.TabIndex = 11;
            // 
            // grpTableForImages
            // 
            this.grpTableForImages.Controls.Add(this.rdoPersonTable);
            this.grpTableForImages.Controls.Add(this.rdoHouseHoldTable);
            this.grpTableForImages.Controls.Add(this.rdoInventoryTable);
            this.grpTableForImages.Controls.Add(this.rdoAttachmentTable);
            this.grpTableForImages.Location = new System.Drawing.Point(8, 4);
            this.grpTableForImages.Name = "grpTableForImages";
            this.grpTableForImages.Size = new System.Drawing.Size(470, 50);
            this.grpTableForImages.TabIndex = 0;
            this.grpTableForImages.Text = "Table";
            // 
            // rdoPersonTable
            // 
            this.rdoPersonTable.Location = new System.Drawing.Point(10, 20);
            this.rdoPersonTable.Name = "rdoPersonTable";
            this.rdoPersonTable.Size = new System.Drawing.Size(100, 22);
            this.rdoPersonTable.TabIndex = 0;
            this.rdoPersonTable.Text = "Person";
            this.rdoPersonTable.UseVisualStyleBackColor = true;
            this.rdoPersonTable.Click += new System.EventHandler(this.WhichTableToShowTheValuesInTheListboxForImageViewing);
            // 
            // rdoHouseHoldTable
            // 
            this.rdoHouseHoldTable.Location = new System.Drawing.Point(115, 20);
            this.rdoHouseHoldTable.Name = "rdoHouseHoldTable";
            this.rdoHouseHoldTable.Size = new System.Drawing.Size(110, 22);
            this.rdoHouseHoldTable.TabIndex = 1;
            this.rdoHouseHoldTable.Text = "Household";
            this.rdoHouseHoldTable.UseVisualStyleBackColor = true;
            this.rdoHouseHoldTable.Click += new System.EventHandler(this.WhichTableToShowTheValuesInTheListboxForImageViewing);
            // 
            // rdoInventoryTable
            // 
            this.rdoInventoryTable.Location = new System.Drawing.Point(230, 20);
            this.rdoInventoryTable.Name = "rdoInventoryTable";
            this.rdoInventoryTable.Size = new System.Drawing.Size(110, 22);
            this.rdoInventoryTable.TabIndex = 2;
            this.rdoInventoryTable.Text = "Inventory";
            this.rdoInventoryTable.UseVisualStyleBackColor = true;
            this.rdoInventoryTable.Click += new System.EventHandler(this.WhichTableToShowTheValuesInTheListboxForImageViewing);
            // 
            // rdoAttachmentTable
            // 
            this.rdoAttachmentTable.Location = new System.Drawing.Point(345, 20);
            this.rdoAttachmentTable.Name = "rdoAttachmentTable";
            this.rdoAttachmentTable.Size = new System.Drawing.Size(115, 22);
            this.rdoAttachmentTable.TabIndex = 3;
            this.rdoAttachmentTable.Text = "Attachment";
            this.rdoAttachmentTable.UseVisualStyleBackColor = true;
            this.rdoAttachmentTable.Click += new System.EventHandler(this.WhichTableToShowTheValuesInTheListboxForImageViewing);
            // 
            // rdoViewImage
            // 
            this.rdoViewImage.Checked = true;
            this.rdoViewImage.Location = new System.Drawing.Point(490, 24);
            this.rdoViewImage.Name = "rdoViewImage";
            this.rdoViewImage.Size = new System.Drawing.Size(110, 22);
            this.rdoViewImage.TabIndex = 1;
            this.rdoViewImage.TabStop = true;
            this.rdoViewImage.Text = "View image";
            this.rdoViewImage.UseVisualStyleBackColor = true;
            this.rdoViewImage.Click += new System.EventHandler(this.RadioButtonChosenForListBoxOnEntries);
            // 
            // rdoRestoreSelectedFiles
            // 
            this.rdoRestoreSelectedFiles.Location = new System.Drawing.Point(605, 24);
            this.rdoRestoreSelectedFiles.Name = "rdoRestoreSelectedFiles";
            this.rdoRestoreSelectedFiles.Size = new System.Drawing.Size(170, 22);
            this.rdoRestoreSelectedFiles.TabIndex = 2;
            this.rdoRestoreSelectedFiles.Text = "Restore selected files";
            this.rdoRestoreSelectedFiles.UseVisualStyleBackColor = true;
            this.rdoRestoreSelectedFiles.Click += new System.EventHandler(this.RadioButtonChosenForListBoxOnEntries);
            // 
            // rdoFixBrokenPointers
            // 
            this.rdoFixBrokenPointers.Location = new System.Drawing.Point(780, 24);
            this.rdoFixBrokenPointers.Name = "rdoFixBrokenPointers";
            this.rdoFixBrokenPointers.Size = new System.Drawing.Size(185, 22);
            this.rdoFixBrokenPointers.TabIndex = 3;
            this.rdoFixBrokenPointers.Text = "Fix broken pointers";
            this.rdoFixBrokenPointers.UseVisualStyleBackColor = true;
            this.rdoFixBrokenPointers.Click += new System.EventHandler(this.RadioButtonChosenForListBoxOnEntries);
            // 
            // lblImagesInSelectedTable
            // 
            this.lblImagesInSelectedTable.Location = new System.Drawing.Point(8, 60);
            this.lblImagesInSelectedTable.Name = "lblImagesInSelectedTable";
            this.lblImagesInSelectedTable.Size = new System.Drawing.Size(560, 18);
            this.lblImagesInSelectedTable.TabIndex = 4;
            this.lblImagesInSelectedTable.Text = "Images in the selected table";
            // 
            // lvRecordsInSelectedTable
            // 
            this.lvRecordsInSelectedTable.FullRowSelect = true;
            this.lvRecordsInSelectedTable.HideSelection = false;
            this.lvRecordsInSelectedTable.Location = new System.Drawing.Point(8, 80);
            this.lvRecordsInSelectedTable.Name = "lvRecordsInSelectedTable";
            this.lvRecordsInSelectedTable.Size = new System.Drawing.Size(560, 260);
            this.lvRecordsInSelectedTable.TabIndex = 5;
            this.lvRecordsInSelectedTable.UseCompatibleStateImageBehavior = false;
            this.lvRecordsInSelectedTable.View = System.Windows.Forms.View.Details;
            this.lvRecordsInSelectedTable.Click += new System.EventHandler(this.lvRecordsInSelectedTable_Click);
            // 
            // pbxCurrentImage
            // 
            this.pbxCurrentImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxCurrentImage.Location = new System.Drawing.Point(580, 80);
            this.pbxCurrentImage.Name = "pbxCurrentImage";
            this.pbxCurrentImage.Size = new System.Drawing.Size(185, 185);
            this.pbxCurrentImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxCurrentImage.TabIndex = 6;
            this.pbxCurrentImage.TabStop = false;
            // 
            // pbxBackupImage
            // 
            this.pbxBackupImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbxBackupImage.Location = new System.Drawing.Point(775, 80);
            this.pbxBackupImage.Name = "pbxBackupImage";
            this.pbxBackupImage.Size = new System.Drawing.Size(185, 185);
            this.pbxBackupImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbxBackupImage.TabIndex = 7;
            this.pbxBackupImage.TabStop = false;
            // 
            // lblNotAnImageLabelForCurrentImage
            // 
            this.lblNotAnImageLabelForCurrentImage.Location = new System.Drawing.Point(580, 270);
            this.lblNotAnImageLabelForCurrentImage.Name = "lblNotAnImageLabelForCurrentImage";
            this.lblNotAnImageLabelForCurrentImage.Size = new System.Drawing.Size(185, 40);
            this.lblNotAnImageLabelForCurrentImage.TabIndex = 8;
            this.lblNotAnImageLabelForCurrentImage.Text = "Not an image";
            this.lblNotAnImageLabelForCurrentImage.Visible = false;
            // 
            // lblNotAnImageLabelForBackupFile
            // 
            this.lblNotAnImageLabelForBackupFile.Location = new System.Drawing.Point(775, 270);
            this.lblNotAnImageLabelForBackupFile.Name = "lblNotAnImageLabelForBackupFile";
            this.lblNotAnImageLabelForBackupFile.Size = new System.Drawing.Size(185, 40);
            this.lblNotAnImageLabelForBackupFile.TabIndex = 9;
            this.lblNotAnImageLabelForBackupFile.Text = "Not an image";
            this.lblNotAnImageLabelForBackupFile.Visible = false;
            // 
            // lblRestoreMessage
            // 
            this.lblRestoreMessage.Location = new System.Drawing.Point(580, 316);
            this.lblRestoreMessage.Name = "lblRestoreMessage";
            this.lblRestoreMessage.Size = new System.Drawing.Size(380, 22);
            this.lblRestoreMessage.TabIndex = 10;
            this.lblRestoreMessage.Text = "";
            // 
            // lblImagesOnlyInBackup
            // 
            this.lblImagesOnlyInBackup.Location = new System.Drawing.Point(8, 348);
            this.lblImagesOnlyInBackup.Name = "lblImagesOnlyInBackup";
            this.lblImagesOnlyInBackup.Size = new System.Drawing.Size(270, 18);
            this.lblImagesOnlyInBackup.TabIndex = 11;
            this.lblImagesOnlyInBackup.Text = "Images only in the backup";
            // 
            // lbxFilesThatDoNotExistButInBackUpFile
            // 
            this.lbxFilesThatDoNotExistButInBackUpFile.FormattingEnabled = true;
            this.lbxFilesThatDoNotExistButInBackUpFile.HorizontalScrollbar = true;
            this.lbxFilesThatDoNotExistButInBackUpFile.Location = new System.Drawing.Point(8, 368);
            this.lbxFilesThatDoNotExistButInBackUpFile.Name = "lbxFilesThatDoNotExistButInBackUpFile";
            this.lbxFilesThatDoNotExistButInBackUpFile.Size = new System.Drawing.Size(270, 147);
            this.lbxFilesThatDoNotExistButInBackUpFile.TabIndex = 12;
            // 
            // lbxItemsNotInTable
            // 
            this.lbxItemsNotInTable.FormattingEnabled = true;
            this.lbxItemsNotInTable.HorizontalScrollbar = true;
            this.lbxItemsNotInTable.Location = new System.Drawing.Point(290, 368);
            this.lbxItemsNotInTable.Name = "lbxItemsNotInTable";
            this.lbxItemsNotInTable.Size = new System.Drawing.Size(278, 147);
            this.lbxItemsNotInTable.TabIndex = 13;
            // 
            // lbxPreviousPhotoBackups
            // 
            this.lbxPreviousPhotoBackups.FormattingEnabled = true;
            this.lbxPreviousPhotoBackups.HorizontalScrollbar = true;
            this.lbxPreviousPhotoBackups.Location = new System.Drawing.Point(580, 368);
            this.lbxPreviousPhotoBackups.Name = "lbxPreviousPhotoBackups";
            this.lbxPreviousPhotoBackups.Size = new System.Drawing.Size(380, 147);
            this.lbxPreviousPhotoBackups.TabIndex = 14;
            this.lbxPreviousPhotoBackups.Click += new System.EventHandler(this.lbxPreviousPhotoBackups_Click);
            // 
            // rtxtImageZipFileInfo
            // 
            this.rtxtImageZipFileInfo.Location = new System.Drawing.Point(8, 526);
            this.rtxtImageZipFileInfo.Name = "rtxtImageZipFileInfo";
            this.rtxtImageZipFileInfo.ReadOnly = true;
            this.rtxtImageZipFileInfo.Size = new System.Drawing.Size(560, 110);
            this.rtxtImageZipFileInfo.TabIndex = 15;
            this.rtxtImageZipFileInfo.Text = "";
            // 
            // lblFileNameToExamineAndOrRestore
            // 
            this.lblFileNameToExamineAndOrRestore.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileNameToExamineAndOrRestore.Location = new System.Drawing.Point(580, 526);
            this.lblFileNameToExamineAndOrRestore.Name = "lblFileNameToExamineAndOrRestore";
            this.lblFileNameToExamineAndOrRestore.Size = new System.Drawing.Size(380, 34);
            this.lblFileNameToExamineAndOrRestore.TabIndex = 16;
            this.lblFileNameToExamineAndOrRestore.Text = "";
            // 
            // chkRestoreThisZipFileForImages
            // 
            this.chkRestoreThisZipFileForImages.Location = new System.Drawing.Point(580, 566);
            this.chkRestoreThisZipFileForImages.Name = "chkRestoreThisZipFileForImages";
            this.chkRestoreThisZipFileForImages.Size = new System.Drawing.Size(380, 22);
            this.chkRestoreThisZipFileForImages.TabIndex = 17;
            this.chkRestoreThisZipFileForImages.Text = "Restore from this backup file";
            this.chkRestoreThisZipFileForImages.UseVisualStyleBackColor = true;
            // 
            // btnExaminePhotos
            // 
            this.btnExaminePhotos.Location = new System.Drawing.Point(580, 596);
            this.btnExaminePhotos.Name = "btnExaminePhotos";
            this.btnExaminePhotos.Size = new System.Drawing.Size(110, 34);
            this.btnExaminePhotos.TabIndex = 18;
            this.btnExaminePhotos.Text = "Examine...";
            this.btnExaminePhotos.UseVisualStyleBackColor = true;
            this.btnExaminePhotos.Click += new System.EventHandler(this.btnExaminePhotos_Click);
            // 
            // btnRestorePhotosAndAttachments
            // 
            this.btnRestorePhotosAndAttachments.Location = new System.Drawing.Point(698, 596);
            this.btnRestorePhotosAndAttachments.Name = "btnRestorePhotosAndAttachments";
            this.btnRestorePhotosAndAttachments.Size = new System.Drawing.Size(170, 34);
            this.btnRestorePhotosAndAttachments.TabIndex = 19;
            this.btnRestorePhotosAndAttachments.Text = "Restore Images";
            this.btnRestorePhotosAndAttachments.UseVisualStyleBackColor = true;
            this.btnRestorePhotosAndAttachments.Click += new System.EventHandler(this.btnRestorePhotosAndAttachments_Click);
            // 
            // btnHelpPhotoMaint
            // 
            this.btnHelpPhotoMaint.Location = new System.Drawing.Point(876, 596);
            this.btnHelpPhotoMaint.Name = "btnHelpPhotoMaint";
            this.btnHelpPhotoMaint.Size = new System.Drawing.Size(84, 34);
            this.btnHelpPhotoMaint.TabIndex = 20;
            this.btnHelpPhotoMaint.Text = "Help";
            this.btnHelpPhotoMaint.UseVisualStyleBackColor = true;
            this.btnHelpPhotoMaint.Click += new System.EventHandler(this.btnHelpPhotoMaint_Click);
            // 
            // txtEnterURI4BackingUp
            // 
            this.txtEnterURI4BackingUp.Location = new System.Drawing.Point(12, 12);
            this.txtEnterURI4BackingUp.Name = "txtEnterURI4BackingUp";
            this.txtEnterURI4BackingUp.Size = new System.Drawing.Size(600, 20);
            this.txtEnterURI4BackingUp.TabIndex = 0;
            this.txtEnterURI4BackingUp.Text = "";
            this.txtEnterURI4BackingUp.Enter += new System.EventHandler(this.txtEnterURI4BackingUp_Enter);
            this.txtEnterURI4BackingUp.TextChanged += new System.EventHandler(this.txtEnterURI4BackingUp_TextChanged);
            this.txtEnterURI4BackingUp.Validated += new System.EventHandler(this.txtEnterURI4BackingUp_Validated);
            // 
            // chkShowURI
            // 
            this.chkShowURI.Location = new System.Drawing.Point(625, 12);
            this.chkShowURI.Name = "chkShowURI";
            this.chkShowURI.Size = new System.Drawing.Size(250, 22);
            this.chkShowURI.TabIndex = 1;
            this.chkShowURI.Text = "Show the network names";
            this.chkShowURI.UseVisualStyleBackColor = true;
            // 
            // lblPathChosen
            // 
            this.lblPathChosen.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPathChosen.Location = new System.Drawing.Point(12, 40);
            this.lblPathChosen.Name = "lblPathChosen";
            this.lblPathChosen.Size = new System.Drawing.Size(600, 22);
            this.lblPathChosen.TabIndex = 2;
            this.lblPathChosen.Text = "";
            // 
            // lbxPath
            // 
            this.lbxPath.FormattingEnabled = true;
            this.lbxPath.HorizontalScrollbar = true;
            this.lbxPath.Location = new System.Drawing.Point(12, 68);
            this.lbxPath.Name = "lbxPath";
            this.lbxPath.Size = new System.Drawing.Size(600, 264);
            this.lbxPath.TabIndex = 3;
            this.lbxPath.Click += new System.EventHandler(this.lbxPath_Click);
            this.lbxPath.DoubleClick += new System.EventHandler(this.lbxPath_DoubleClick);
            // 
            // btnResetDriveListBox
            // 
            this.btnResetDriveListBox.Location = new System.Drawing.Point(625, 68);
            this.btnResetDriveListBox.Name = "btnResetDriveListBox";
            this.btnResetDriveListBox.Size = new System.Drawing.Size(160, 30);
            this.btnResetDriveListBox.TabIndex = 4;
            this.btnResetDriveListBox.Text = "List the drives";
            this.btnResetDriveListBox.UseVisualStyleBackColor = true;
            this.btnResetDriveListBox.Click += new System.EventHandler(this.btnResetDriveListBox_Click);
            // 
            // chkLookForBackupFiles
            // 
            this.chkLookForBackupFiles.Location = new System.Drawing.Point(625, 106);
            this.chkLookForBackupFiles.Name = "chkLookForBackupFiles";
            this.chkLookForBackupFiles.Size = new System.Drawing.Size(250, 22);
            this.chkLookForBackupFiles.TabIndex = 5;
            this.chkLookForBackupFiles.Text = "Look for backup files";
            this.chkLookForBackupFiles.UseVisualStyleBackColor = true;
            this.chkLookForBackupFiles.Click += new System.EventHandler(this.chkLookForBackupFiles_Click);
            // 
            // lblSpaceRequiredLabelOnDriveInfoTab
            // 
            this.lblSpaceRequiredLabelOnDriveInfoTab.Location = new System.Drawing.Point(625, 136);
            this.lblSpaceRequiredLabelOnDriveInfoTab.Name = "lblSpaceRequiredLabelOnDriveInfoTab";
            this.lblSpaceRequiredLabelOnDriveInfoTab.Size = new System.Drawing.Size(335, 20);
            this.lblSpaceRequiredLabelOnDriveInfoTab.TabIndex = 6;
            this.lblSpaceRequiredLabelOnDriveInfoTab.Text = "";
            // 
            // lblSpaceAvailable
            // 
            this.lblSpaceAvailable.Location = new System.Drawing.Point(625, 160);
            this.lblSpaceAvailable.Name = "lblSpaceAvailable";
            this.lblSpaceAvailable.Size = new System.Drawing.Size(335, 20);
            this.lblSpaceAvailable.TabIndex = 7;
            this.lblSpaceAvailable.Text = "None Selected";
            // 
            // rtxtInfoFromDriveTab
            // 
            this.rtxtInfoFromDriveTab.Location = new System.Drawing.Point(625, 190);
            this.rtxtInfoFromDriveTab.Name = "rtxtInfoFromDriveTab";
            this.rtxtInfoFromDriveTab.ReadOnly = true;
            this.rtxtInfoFromDriveTab.Size = new System.Drawing.Size(335, 370);
            this.rtxtInfoFromDriveTab.TabIndex = 8;
            this.rtxtInfoFromDriveTab.Text = "";
            // 
            // lblBackupFileNameFromDriveSelectionTab
            // 
            this.lblBackupFileNameFromDriveSelectionTab.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblBackupFileNameFromDriveSelectionTab.Location = new System.Drawing.Point(12, 340);
            this.lblBackupFileNameFromDriveSelectionTab.Name = "lblBackupFileNameFromDriveSelectionTab";
            this.lblBackupFileNameFromDriveSelectionTab.Size = new System.Drawing.Size(400, 22);
            this.lblBackupFileNameFromDriveSelectionTab.TabIndex = 9;
            this.lblBackupFileNameFromDriveSelectionTab.Text = "";
            // 
            // btnBackupFromDriveInfoTab
            // 
            this.btnBackupFromDriveInfoTab.Location = new System.Drawing.Point(422, 336);
            this.btnBackupFromDriveInfoTab.Name = "btnBackupFromDriveInfoTab";
            this.btnBackupFromDriveInfoTab.Size = new System.Drawing.Size(190, 30);
            this.btnBackupFromDriveInfoTab.TabIndex = 10;
            this.btnBackupFromDriveInfoTab.Text = "Back up to this location";
            this.btnBackupFromDriveInfoTab.UseVisualStyleBackColor = true;
            this.btnBackupFromDriveInfoTab.Visible = false;
            this.btnBackupFromDriveInfoTab.Click += new System.EventHandler(this.btnBackupFromDriveInfoTab_Click);
            // 
            // prgBackupOnAdvancedTab
            // 
            this.prgBackupOnAdvancedTab.Location = new System.Drawing.Point(12, 374);
            this.prgBackupOnAdvancedTab.Name = "prgBackupOnAdvancedTab";
            this.prgBackupOnAdvancedTab.Size = new System.Drawing.Size(600, 23);
            this.prgBackupOnAdvancedTab.TabIndex = 11;
            // 
            // lblBackUpsFoundInDirLabel
            // 
            this.lblBackUpsFoundInDirLabel.Location = new System.Drawing.Point(12, 406);
            this.lblBackUpsFoundInDirLabel.Name = "lblBackUpsFoundInDirLabel";
            this.lblBackUpsFoundInDirLabel.Size = new System.Drawing.Size(300, 18);
            this.lblBackUpsFoundInDirLabel.TabIndex = 12;
            this.lblBackUpsFoundInDirLabel.Text = "Backup files found in the folder";
            this.lblBackUpsFoundInDirLabel.Visible = false;
            // 
            // lbxBackupFileListing
            // 
            this.lbxBackupFileListing.FormattingEnabled = true;
            this.lbxBackupFileListing.HorizontalScrollbar = true;
            this.lbxBackupFileListing.Location = new System.Drawing.Point(12, 426);
            this.lbxBackupFileListing.Name = "lbxBackupFileListing";
            this.lbxBackupFileListing.Size = new System.Drawing.Size(300, 134);
            this.lbxBackupFileListing.TabIndex = 13;
            this.lbxBackupFileListing.Visible = false;
            this.lbxBackupFileListing.Click += new System.EventHandler(this.lbxBackupFileListing_Click);
            // 
            // lblFileNameToRestore4FileSelectedFromDriveInfo
            // 
            this.lblFileNameToRestore4FileSelectedFromDriveInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFileNameToRestore4FileSelectedFromDriveInfo.Location = new System.Drawing.Point(322, 426);
            this.lblFileNameToRestore4FileSelectedFromDriveInfo.Name = "lblFileNameToRestore4FileSelectedFromDriveInfo";
            this.lblFileNameToRestore4FileSelectedFromDriveInfo.Size = new System.Drawing.Size(290, 36);
            this.lblFileNameToRestore4FileSelectedFromDriveInfo.TabIndex = 14;
            this.lblFileNameToRestore4FileSelectedFromDriveInfo.Text = "";
            // 
            // btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab
            // 
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Location = new System.Drawing.Point(322, 470);
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Name = "btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab";
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Size = new System.Drawing.Size(290, 30);
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.TabIndex = 15;
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Text = "Restore the selected backup file";
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.UseVisualStyleBackColor = true;
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Visible = false;
            this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab.Click += new System.EventHandler(this.btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab_Click);
            // 
            // btnSetDebugging
            // 
            this.btnSetDebugging.Location = new System.Drawing.Point(12, 12);
            this.btnSetDebugging.Name = "btnSetDebugging";
            this.btnSetDebugging.Size = new System.Drawing.Size(160, 32);
            this.btnSetDebugging.TabIndex = 0;
            this.btnSetDebugging.Text = "Debugging";
            this.btnSetDebugging.UseVisualStyleBackColor = true;
            this.btnSetDebugging.Click += new System.EventHandler(this.btnSetDebugging_Click);
            // 
            // chkInternal
            // 
            this.chkInternal.Location = new System.Drawing.Point(12, 56);
            this.chkInternal.Name = "chkInternal";
            this.chkInternal.Size = new System.Drawing.Size(300, 22);
            this.chkInternal.TabIndex = 1;
            this.chkInternal.Text = "Internal server";
            this.chkInternal.UseVisualStyleBackColor = true;
            this.chkInternal.CheckedChanged += new System.EventHandler(this.chkInternal_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(300, 20);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "";
            // 
            // lblVerifiedEntryCount
            // 
            this.lblVerifiedEntryCount.Location = new System.Drawing.Point(322, 12);
            this.lblVerifiedEntryCount.Name = "lblVerifiedEntryCount";
            this.lblVerifiedEntryCount.Size = new System.Drawing.Size(300, 20);
            this.lblVerifiedEntryCount.TabIndex = 1;
            this.lblVerifiedEntryCount.Text = "";
            // 
            // rtxtReadMeInfo
            // 
            this.rtxtReadMeInfo.Location = new System.Drawing.Point(12, 40);
            this.rtxtReadMeInfo.Name = "rtxtReadMeInfo";
            this.rtxtReadMeInfo.ReadOnly = true;
            this.rtxtReadMeInfo.Size = new System.Drawing.Size(948, 604);
            this.rtxtReadMeInfo.TabIndex = 2;
            this.rtxtReadMeInfo.Text = "";
            // 
            // frmBackUpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBackUpForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Backup and Restore";
            this.Shown += new System.EventHandler(this.frmBackUpForm_Shown);
            this.tabControl1.ResumeLayout(false);
            this.tabForBackingUpDB.ResumeLayout(false);
            this.tabForBackingUpDB.PerformLayout();
            this.tabForRestoringDB.ResumeLayout(false);
            this.tabForRestoringDB.PerformLayout();
            this.tabEmergencyDBRecovery.ResumeLayout(false);
            this.tabEmergencyDBRecovery.PerformLayout();
            this.tabForBackingUpPhotos.ResumeLayout(false);
            this.tabForBackingUpPhotos.PerformLayout();
            this.tabForRestoringPhotos.ResumeLayout(false);
            this.tabForRestoringPhotos.PerformLayout();
            this.tabForImageWork.ResumeLayout(false);
            this.tabForImageWork.PerformLayout();
            this.tabForDriveInfo.ResumeLayout(false);
            this.tabForDriveInfo.PerformLayout();
            this.tabForExpert.ResumeLayout(false);
            this.tabForExpert.PerformLayout();
            this.tabStatus.ResumeLayout(false);
            this.tabStatus.PerformLayout();
            this.grpBackupDetails.ResumeLayout(false);
            this.grpBackupDetails.PerformLayout();
            this.grpRestoreDBDetails.ResumeLayout(false);
            this.grpRestoreDBDetails.PerformLayout();
            this.grpRestorePhotoDetails.ResumeLayout(false);
            this.grpRestorePhotoDetails.PerformLayout();
            this.grpTableForImages.ResumeLayout(false);
            this.grpTableForImages.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbxCurrentImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBackupImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// The pages take tab indexes 0 to 8 in the order they are added, so code that switches on
        /// SelectedIndex in tabControl1_SelectedIndexChanged depends on that order.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabForBackingUpDB;
        private System.Windows.Forms.TabPage tabForRestoringDB;
        private System.Windows.Forms.TabPage tabEmergencyDBRecovery;
        private System.Windows.Forms.TabPage tabForBackingUpPhotos;
        private System.Windows.Forms.TabPage tabForRestoringPhotos;
        private System.Windows.Forms.TabPage tabForImageWork;
        private System.Windows.Forms.TabPage tabForDriveInfo;
        private System.Windows.Forms.TabPage tabForExpert;
        private System.Windows.Forms.TabPage tabStatus;
        private System.Windows.Forms.Label lblCurrentDBCaption;
        private System.Windows.Forms.Label lblDatabasePathAndNameOnDBTab;
        private System.Windows.Forms.GroupBox grpBackupDetails;
        /// <summary>
        /// Starts checked. On both the database and the photo page, this radio's CheckedChanged
        /// goes to rdoResetSpaceAvailableOnDriveToUNK, and the free-space labels start as "Unknown"
        /// to match.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoChooseDBLocationDuringBackup;
        private System.Windows.Forms.RadioButton rdoLastDBLocationUsed;
        /// <summary>
        /// Starts with the text PREVIOUS_BACKUP_NONE, as does its photo counterpart.
        /// </summary>
        private System.Windows.Forms.TextBox txtLastDBBackedUpLocation;
        private System.Windows.Forms.RadioButton rdoPreviousDBLocations;
        private System.Windows.Forms.ComboBox cbxDBPreviousLocation;
        /// <summary>
        /// Wired to Click, not CheckedChanged, so its handler runs on every click, even when the
        /// radio is already checked.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoLookAtDifferentDrivesToPickDBBackUpLocation;
        private System.Windows.Forms.Label lblZipFileName4DB;
        private System.Windows.Forms.Label lblSpaceNeededLabel;
        private System.Windows.Forms.Label lblSpaceRequired;
        /// <summary>
        /// Hidden at start. All eight space labels on the two backup pages, visible or not, share
        /// the ShowMBsInLabelsOfSpace click handler.
        /// </summary>
        private System.Windows.Forms.Label lblSpaceRequired_MB;
        private System.Windows.Forms.Label lblDiskSpaceFreeLabel;
        private System.Windows.Forms.Label lblDiskSpaceFree;
        private System.Windows.Forms.Label lblDiskSpaceFree_MB;
        /// <summary>
        /// Both disabled and hidden here, so a user cannot click it until code changes that.
        /// </summary>
        private System.Windows.Forms.CheckBox chkEncryptDB;
        private System.Windows.Forms.CheckBox chkFTPbackUp2Server;
        /// <summary>
        /// CheckedChanged fires when code sets Checked as well as on a click, so
        /// IsFinanceCheckedOut's assignment also reaches chkCheckOutFinance_CheckedChanged.
        /// </summary>
        private System.Windows.Forms.CheckBox chkCheckOutFinance;
        private System.Windows.Forms.Button btnExplanationForCheckOutFinance;
        private System.Windows.Forms.Button btnBackupDatabase;
        private System.Windows.Forms.Button btnQuickDBBackupToSameLocation;
        private System.Windows.Forms.Button btnHelpBackupDB;
        private System.Windows.Forms.Button btnCloseBackup;
        private System.Windows.Forms.ProgressBar prgBackupDatabase;
        private System.Windows.Forms.Label lblBackupInfoLabel4DB;
        private System.Windows.Forms.GroupBox grpRestoreDBDetails;
        private System.Windows.Forms.Label lblDatabaseBackupFileInfoLabel;
        private System.Windows.Forms.Label lblLastDBBackupDate;
        private System.Windows.Forms.Label lblLastDBBackupUserID;
        private System.Windows.Forms.Label lblLastDBBackupDestination;
        private System.Windows.Forms.Label lblLastDBBackupFileFound;
        private System.Windows.Forms.RadioButton rdoRestoreMostRecentDBBackup;
        private System.Windows.Forms.RadioButton rdoSelectFileDuringRestoreDB;
        /// <summary>
        /// The By-date and All radios on both restore pages share rdoListBoxShownByDateOrAll
        /// through CheckedChanged. That event fires for the radio turning off as well as the one
        /// turning on, so each switch calls the handler twice.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoListBoxShownByDateDB;
        private System.Windows.Forms.RadioButton rdoListBoxShownByAllDB;
        private System.Windows.Forms.Label lblMostRecentDBBackupFilename;
        private System.Windows.Forms.ListBox lbxPreviousDBBackups;
        /// <summary>
        /// Both calendars share monthCalendar_DateSelected. Both calendar list boxes and
        /// lbxPreviousDBBackups share lbxPreviousBackups_Click, so those handlers must tell the
        /// controls apart by the sender.
        /// </summary>
        private System.Windows.Forms.MonthCalendar monthCalendar4DB;
        private System.Windows.Forms.ListBox lbxPreviousDBBackupsChosenFromCalendar;
        private System.Windows.Forms.Button btnRestoreDatabase;
        /// <summary>
        /// Starts disabled, and the notice beside it starts hidden. IsFinanceCheckedOut enables the
        /// button and shows the notice only when Finance is checked out.
        /// </summary>
        private System.Windows.Forms.Button btnRestoreFinanceOnly;
        private System.Windows.Forms.Label lblFinanceCheckedOutLabelFYI;
        private System.Windows.Forms.Button btnHelpRestoreDB;
        private System.Windows.Forms.Button btnCloseRestore;
        private System.Windows.Forms.ProgressBar prgRestoreDatabase;
        private System.Windows.Forms.Button btnExamineFile;
        private System.Windows.Forms.Label lblFileNameToRestore4DB;
        private System.Windows.Forms.CheckBox chkRestoreThisFile;
        private System.Windows.Forms.Button btnRestoreSelectedFile;
        private System.Windows.Forms.RichTextBox rtxtInfoFromFile;
        private System.Windows.Forms.Label lblDatabasePathAndNameOnPhotosTab;
        private System.Windows.Forms.Label lblBackupPhotosToCaption;
        private System.Windows.Forms.RadioButton rdoChoosePhotosLocationDuringBackup;
        private System.Windows.Forms.RadioButton rdoLastPhotosLocationUsed;
        private System.Windows.Forms.TextBox txtLastPhotosBackedUpLocation;
        private System.Windows.Forms.RadioButton rdoPreviousPhotosLocations;
        private System.Windows.Forms.ComboBox cbxPhotosPreviousLocation;
        private System.Windows.Forms.Label lblZipFileName4Photos;
        private System.Windows.Forms.Label lblSpaceRequiredForPhotosBackup;
        private System.Windows.Forms.Label lblSpaceRequiredForPhotosBackup_MB;
        private System.Windows.Forms.Label lblDiskSpaceFree4Photos;
        private System.Windows.Forms.Label lblDiskSpaceFree4Photos_MB;
        private System.Windows.Forms.Button btnBackupPhotos;
        private System.Windows.Forms.Button btnQuickPhotosBackupToSameLocation;
        private System.Windows.Forms.Button btnHelpBackupPhotos;
        private System.Windows.Forms.ProgressBar prgBackupPhotos;
        private System.Windows.Forms.Label lblBackupInfoLabel4Photos;
        private System.Windows.Forms.GroupBox grpRestorePhotoDetails;
        private System.Windows.Forms.Label lblPhotosBackupFileInfoLabel;
        private System.Windows.Forms.Label lblLastPhotosBackupDate;
        private System.Windows.Forms.Label lblLastPhotosBackupUserID;
        private System.Windows.Forms.Label lblLastPhotosBackupDestination;
        private System.Windows.Forms.Label lblLastPhotosBackupFileFound;
        private System.Windows.Forms.RadioButton rdoRestoreMostRecentPhotoBackup;
        private System.Windows.Forms.RadioButton rdoSelectFileDuringRestorePhoto;
        private System.Windows.Forms.RadioButton rdoListBoxShownByDatePhoto;
        private System.Windows.Forms.RadioButton rdoListBoxShownByAllPhoto;
        private System.Windows.Forms.Label lblMostRecentPhotoBackupFilename;
        /// <summary>
        /// Checked by default. None of the four restore-mode radios has a handler, so their state
        /// only counts when it is read during a photo restore.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoRestoreOnlyMissingImages;
        private System.Windows.Forms.RadioButton rdoRestoreMissingAndDifferentImages;
        private System.Windows.Forms.RadioButton rdoRestoreAllImages;
        private System.Windows.Forms.RadioButton rdoRestoreAllImagesInZipFileEvenIfNotInDB;
        private System.Windows.Forms.MonthCalendar monthCalendar4Photos;
        private System.Windows.Forms.ListBox lbxPreviousPhotosBackupsChosenFromCalendar;
        private System.Windows.Forms.Button btnRestorePhotos;
        private System.Windows.Forms.Button btnHelpRestorePhotos;
        private System.Windows.Forms.Button btnCloseRestorePhotos;
        private System.Windows.Forms.ProgressBar prgRestorePhotos;
        private System.Windows.Forms.GroupBox grpTableForImages;
        /// <summary>
        /// The four table radios share WhichTableToShowTheValuesInTheListboxForImageViewing through
        /// Click, and none is checked at start.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoPersonTable;
        private System.Windows.Forms.RadioButton rdoHouseHoldTable;
        private System.Windows.Forms.RadioButton rdoInventoryTable;
        private System.Windows.Forms.RadioButton rdoAttachmentTable;
        /// <summary>
        /// Checked by default. It and the other two action radios share
        /// RadioButtonChosenForListBoxOnEntries.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoViewImage;
        private System.Windows.Forms.RadioButton rdoRestoreSelectedFiles;
        private System.Windows.Forms.RadioButton rdoFixBrokenPointers;
        private System.Windows.Forms.Label lblImagesInSelectedTable;
        /// <summary>
        /// Uses the Details view with full-row selection. HideSelection is false, so the chosen row
        /// stays highlighted while the picture boxes or buttons have focus. No columns are added
        /// here.
        /// </summary>
        private System.Windows.Forms.ListView lvRecordsInSelectedTable;
        private System.Windows.Forms.PictureBox pbxCurrentImage;
        private System.Windows.Forms.PictureBox pbxBackupImage;
        private System.Windows.Forms.Label lblNotAnImageLabelForCurrentImage;
        private System.Windows.Forms.Label lblNotAnImageLabelForBackupFile;
        private System.Windows.Forms.Label lblRestoreMessage;
        private System.Windows.Forms.Label lblImagesOnlyInBackup;
        private System.Windows.Forms.ListBox lbxFilesThatDoNotExistButInBackUpFile;
        private System.Windows.Forms.ListBox lbxItemsNotInTable;
        private System.Windows.Forms.ListBox lbxPreviousPhotoBackups;
        private System.Windows.Forms.RichTextBox rtxtImageZipFileInfo;
        private System.Windows.Forms.Label lblFileNameToExamineAndOrRestore;
        private System.Windows.Forms.CheckBox chkRestoreThisZipFileForImages;
        private System.Windows.Forms.Button btnExaminePhotos;
        private System.Windows.Forms.Button btnRestorePhotosAndAttachments;
        private System.Windows.Forms.Button btnHelpPhotoMaint;
        /// <summary>
        /// Three handlers are wired: Enter, TextChanged on each keystroke, and Validated after
        /// focus leaves and validation passes.
        /// </summary>
        private System.Windows.Forms.TextBox txtEnterURI4BackingUp;
        /// <summary>
        /// No handler is wired, so its state only counts where code reads it.
        /// </summary>
        private System.Windows.Forms.CheckBox chkShowURI;
        private System.Windows.Forms.Label lblPathChosen;
        /// <summary>
        /// Click and DoubleClick are both wired, so a double-click first raises Click and then
        /// DoubleClick.
        /// </summary>
        private System.Windows.Forms.ListBox lbxPath;
        private System.Windows.Forms.Button btnResetDriveListBox;
        private System.Windows.Forms.CheckBox chkLookForBackupFiles;
        private System.Windows.Forms.Label lblSpaceRequiredLabelOnDriveInfoTab;
        private System.Windows.Forms.Label lblSpaceAvailable;
        private System.Windows.Forms.RichTextBox rtxtInfoFromDriveTab;
        private System.Windows.Forms.Label lblBackupFileNameFromDriveSelectionTab;
        /// <summary>
        /// Starts hidden, as do the backup-file list, its caption and the restore button under it.
        /// Code on the drives page must show them.
        /// </summary>
        private System.Windows.Forms.Button btnBackupFromDriveInfoTab;
        private System.Windows.Forms.ProgressBar prgBackupOnAdvancedTab;
        private System.Windows.Forms.Label lblBackUpsFoundInDirLabel;
        private System.Windows.Forms.ListBox lbxBackupFileListing;
        private System.Windows.Forms.Label lblFileNameToRestore4FileSelectedFromDriveInfo;
        private System.Windows.Forms.Button btnRestoreSelectedFileFromFoundZipFileInDriveInfoTab;
        private System.Windows.Forms.Button btnSetDebugging;
        private System.Windows.Forms.CheckBox chkInternal;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblVerifiedEntryCount;
        private System.Windows.Forms.RichTextBox rtxtReadMeInfo;
    }
}
