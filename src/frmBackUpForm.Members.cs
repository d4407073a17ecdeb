using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace BririMex
{
    public partial class frmBackUpForm : Form
    {
        // Viewing options: 1 the database, 2 the photos, 3 emergency recovery.
        private byte gbytViewingOption;
        private int iDebuggingLevel;
        private bool bolAbortFlag = false;
        private bool bolExitProgram = false;
        private bool bolEncryptFlag = false;
        private bool bolRunActiveFormCode = false;
        private bool bolWasRestoreFinanceOnlyEnabled = false;
        // The step reached in the hidden three-click sequence that shows the encrypt checkbox.
        private byte bytShowEncryptionCheckbox = 0;
        private Color clrGroupBox;
        private int intRunCntr = 0;
        private int intPreviousBarValue = -1;
        private double dblBytesTransferredToThisPoint = 0.0;
        private bool IsUploadedToWELVANIX = false;
        private ProgressBar prgBarToDisplayAndRun = null;

        private const byte SS_BACK_UP_DATABASE_ONLY = 1;
        private const byte SS_BACK_UP_PHOTOS = 2;
        private const byte OPTION_FOR_DB = 1;
        private const byte OPTION_FOR_PHOTOS = 2;
        private const byte OPTION_FOR_FINANCE = 7;
        private const byte OPTION_FOR_ALL_NON_DB_TABLES_THAT_EITHER_CONTAIN_IMAGE_OR_LINK_TO_IMAGE = 8;
        private const byte VIEW_DBTAB_BYTE_INDICATOR = 1;
        private const byte VIEW_PHOTO_TAB_BYTE_INDICATOR = 2;
        private const bool BACKUP_SEEMS_SUCCESSFUL = true;
        private const bool BACKUP_SEEMS_NOT_SUCCESSFUL = false;
        private const bool BACKUP_FILE_VERIFIED = true;
        private const bool BACKUP_FILE_NOT_VERIFIED = false;
        private const int MAX_4_PRGBAR = 100;
        private const int CONVERT_TO_UNICODE_99 = 99;
        private const int CONVERT_TO_UNICODE_104 = 104;
        private const int CONVERT_TO_UNICODE_112 = 112;

        private const string BACKUP_TABLE_NAME = "BackupHistory";
        private const string BACKUP_FILENAME_PREFIX = "SSBU-";
        private const string ZIP_FILE_EXTENSION_FOR_MDB = ".WELVANIX";
        private const string ZIP_FILE_EXTENSION_FOR_PHOTOS = ".PTS";
        private const string HASH_VALUES_FOR_ENTRIES_IN_ZIP_FILE = "HashValues.HVTXT";
        private const string MDB_PRIORDB_GENERIC_NAME = "PriorDatabase.MDB";
        private const string RESTORATION_HISTORY_FILE = "SSRestorationHistory.txt";
        private const string SHEPHERDS_STAFF_INI_FILENAME = VelroLor.SHEPHERDS_STAFF_INI_FILENAME;
        private const string PRE_CONNECTION_STRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        private const string POST_CONNECTION_STRING = ";";
        private const string PRE_STRING_FOR_ERROR_MESSAGE = "Error: ";
        private const string MESSAGE_FOR_COMBO_BOX_PROMPT = "Select a previous location";
        private const string PREVIOUS_BACKUP_NONE = "None";
        private const string PREVIOUS_BACKUP_FOUND = "FOUND";
        private const string PREVIOUS_BACKUP_NOT_FOUND = "NOT FOUND!!!";
        private const string DRIVE_NOT_AVAILABLE_MESSAGE = "Drive not available";
        private const string GO_UP_ONE_DIRECTORY = "..  (up one folder)";
        private const string MAKE_DIRECTORY = "<Make a new folder here>";
        // Given as the second part to CombineOrSplitApartPaths, these ask it to split a path
        // rather than combine two.
        private const string SPLIT_FILENAME_FROM_EXTENSION = "<split the extension off>";
        private const string GET_DRIVE_LETTER_OR_SERVER_SHARENAME = "<drive or share>";

        /// <summary>
        /// With a second part, gives the two combined (mode ignored); with none, mode 1 gives the
        /// folder of the path and mode 2 its file name. The two split requests give the path
        /// without its extension and the drive root or \\server\share. bolCreateDirectory makes
        /// the resulting folder.
        /// </summary>
        private string CombineOrSplitApartPaths(string strPath, string strSecondPart = null, int intMode = 1, bool bolCreateDirectory = false)
        {
            string strResult;
            if (strSecondPart == SPLIT_FILENAME_FROM_EXTENSION)
            {
                strResult = Path.Combine(Path.GetDirectoryName(strPath), Path.GetFileNameWithoutExtension(strPath));
            }
            else if (strSecondPart == GET_DRIVE_LETTER_OR_SERVER_SHARENAME)
            {
                strResult = Path.GetPathRoot(strPath);
            }
            else if (strSecondPart != null)
            {
                strResult = Path.Combine(strPath, strSecondPart);
            }
            else if (intMode == 2)
            {
                strResult = Path.GetFileName(strPath);
            }
            else
            {
                // An empty path (a cleared label) gives an empty folder, which does not exist.
                strResult = strPath.Trim() == "" ? "" : Path.GetDirectoryName(strPath);
            }
            if (bolCreateDirectory)
            {
                Directory.CreateDirectory(strResult);
            }
            return strResult;
        }

        /// <summary>
        /// Backup names are the prefix, the database GUID and the date (and time with
        /// bolIncludeTime) and the extension, e.g. SSBU-{guid}_20240131_154500.WELVANIX.
        /// bolStampOnly gives the date stamp alone, for renaming a file out of the way.
        /// </summary>
        private string CreateNameFromDate(string strExtension = "", bool bolIncludeTime = false, bool bolStampOnly = false)
        {
            string strStamp = DateTime.Now.ToString(bolIncludeTime ? "yyyyMMdd_HHmmss" : "yyyyMMdd");
            if (bolStampOnly)
            {
                return strStamp;
            }
            return BACKUP_FILENAME_PREFIX + clsEnvironmentVariableValues.SSDataBaseGuidID + "_" + strStamp + strExtension;
        }

        /// <summary>
        /// Runs a query on an open connection. bolRecordsPresent tells whether it returned rows;
        /// a query that fails gives null and false.
        /// </summary>
        private OleDbDataReader GetData(string SQL, OleDbConnection conn, ref bool bolRecordsPresent)
        {
            bolRecordsPresent = false;
            try
            {
                OleDbCommand cmd = new OleDbCommand(SQL, conn);
                OleDbDataReader rdr = cmd.ExecuteReader();
                bolRecordsPresent = rdr.HasRows;
                return rdr;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs a statement on cnn, which the caller has opened; false when it fails.
        /// </summary>
        private bool RunNonReturnQueryButExecuteOnly(string SQL)
        {
            try
            {
                using (OleDbCommand cmd = new OleDbCommand(SQL, cnn))
                {
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The size of a file, -1 when it is not there.
        /// </summary>
        private long GetFileSize(string strFileName)
        {
            return File.Exists(strFileName) ? new FileInfo(strFileName).Length : -1;
        }

        /// <summary>
        /// The number at the start of a space label ("1,234 bytes needed"), -1 when there is
        /// none (e.g. "Unknown").
        /// </summary>
        private long GetBytesFromLabelText(string strLabelText)
        {
            long lngBytes;
            return long.TryParse(strLabelText.Replace(",", "").Trim().Split(' ')[0], out lngBytes) ? lngBytes : -1;
        }

        /// <summary>
        /// Compares the free space and space needed shown in the two labels. A free space that
        /// is not known yet (the location is chosen during the backup) counts as enough.
        /// </summary>
        private bool DeteremineIfEnoughSpaceWithKnowns(Label lblFreeSpace, Label lblSpaceNeeded)
        {
            long lngFree = GetBytesFromLabelText(lblFreeSpace.Text);
            return lngFree < 0 || lngFree > GetBytesFromLabelText(lblSpaceNeeded.Text);
        }

        /// <summary>
        /// Takes the backup file named in the zip-file label of the viewing option as the
        /// destination, shows the free space of its drive or share and tells whether it holds
        /// the space needed. A free space or space needed of 0 is worked out here.
        /// </summary>
        private bool DetermineLocationsForBackUpOperation(long lngFreeSpace, long lngSpaceNeeded, string strSpaceNeeded)
        {
            bool bolDB = gbytViewingOption == SS_BACK_UP_DATABASE_ONLY;
            Label lblZipTemp = bolDB ? lblZipFileName4DB : lblZipFileName4Photos;
            Label lblFreeTemp = bolDB ? lblDiskSpaceFree : lblDiskSpaceFree4Photos;
            Label lblFreeMBTemp = bolDB ? lblDiskSpaceFree_MB : lblDiskSpaceFree4Photos_MB;

            clsEnvironmentVariableValues.DestinationLocation = lblZipTemp.Text;
            if (lngFreeSpace == 0)
            {
                lngFreeSpace = DetermineHowMuchFreeSpaceForThisParameter(lblZipTemp.Text);
            }
            if (lngSpaceNeeded == 0)
            {
                lngSpaceNeeded = GetBytesFromLabelText(strSpaceNeeded);
            }
            if (lngFreeSpace < 0)
            {
                lblFreeTemp.Text = "Unknown";
                lblFreeMBTemp.Text = "Unknown";
                return false;
            }
            lblFreeTemp.Text = string.Format("{0:#,##0} bytes free", lngFreeSpace);
            lblFreeMBTemp.Text = string.Format("{0:#,##0.##} MB free", lngFreeSpace / 1048576.0);
            return lngFreeSpace > lngSpaceNeeded;
        }

        /// <summary>
        /// The drives, keyed by their root, each with the UNC name it is mapped to. The keys
        /// compare by the drive that holds them, so dctDriveInfo[path.Substring(0, 3)] finds the
        /// drive of a path on Windows ("C:\") and under Mono (whose one drive is "/") alike.
        /// Where WMI is missing, each drive keeps its own name as its UNC name.
        /// </summary>
        private Dictionary<string, DriveAttributesForEachDriveFoundClass> GetDriveFreeSpaceAndURIinfo()
        {
            DriveInfo[] diDrives = DriveInfo.GetDrives();
            Dictionary<string, DriveAttributesForEachDriveFoundClass> dctDrives =
                new Dictionary<string, DriveAttributesForEachDriveFoundClass>(new DriveRootKeyComparer(diDrives.Select(d => d.Name)));
            Dictionary<string, string> dctUNC = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                dctUNC = GetUNCNamesOfMappedDrives();
            }
            catch (Exception)
            {
            }
            foreach (DriveInfo di in diDrives)
            {
                dctDrives[di.Name] = new DriveAttributesForEachDriveFoundClass { di = di, sUNC = dctUNC.ContainsKey(di.Name) ? dctUNC[di.Name] : di.Name };
            }
            return dctDrives;
        }

        /// <summary>
        /// Mapped drives ("X:\") and their shares, from WMI; throws where WMI is not there.
        /// </summary>
        private Dictionary<string, string> GetUNCNamesOfMappedDrives()
        {
            Dictionary<string, string> dctUNC = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (ManagementObjectSearcher mos = new ManagementObjectSearcher("SELECT Name, ProviderName FROM Win32_LogicalDisk WHERE DriveType = 4"))
            {
                foreach (ManagementObject mo in mos.Get())
                {
                    dctUNC[mo["Name"].ToString() + "\\"] = Convert.ToString(mo["ProviderName"]);
                }
            }
            return dctUNC;
        }

        /// <summary>
        /// Shows the free space of a drive on the drive tab against the space needed.
        /// </summary>
        private void GetDriveInfo(string strDrive)
        {
            SetSpaceAvailableColorAndSizeAvailable(dctDriveInfo[strDrive].di.AvailableFreeSpace, lblSpaceRequiredLabelOnDriveInfoTab, lblSpaceAvailable);
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetDiskFreeSpaceEx(string lpDirectoryName, out ulong lpFreeBytesAvailable, out ulong lpTotalNumberOfBytes, out ulong lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Free space on a share (\\server\share\...), -1 when it cannot be had.
        /// </summary>
        private long GetAvailableSpaceOnSharedDrive(string strShare)
        {
            try
            {
                ulong ulngFree, ulngTotal, ulngTotalFree;
                return GetDiskFreeSpaceEx(strShare, out ulngFree, out ulngTotal, out ulngTotalFree) ? (long)ulngFree : -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Reads the church name and the database GUID that the zip comment and the backup
        /// names carry.
        /// </summary>
        private void GetInfoForComments()
        {
            bool bolRecordsPresent = false;
            cnn.Open();
            using (OleDbDataReader rdr = GetData("SELECT ChurchName, DatabaseGUID FROM ParishInfo", cnn, ref bolRecordsPresent))
            {
                if (bolRecordsPresent && rdr.Read())
                {
                    clsEnvironmentVariableValues.ChurchName = rdr[0].ToString().Trim();
                    clsEnvironmentVariableValues.SSDataBaseGuidID = rdr[1].ToString().Trim();
                }
            }
            cnn.Close();
        }

        /// <summary>
        /// Adds one history row (destination, file name, date, user) under intIndex and gives the
        /// next index. The date goes onto the list of calendar dates, separated by "|".
        /// </summary>
        private int AddBackupToDictionary(OleDbDataReader rdr, int intIndex, out string strFileName, out DateTime dtTimeForBackup,
            out string strBackupCategory, ref string strBackupDatesForCalendar)
        {
            PreviousBackupInformationClass pbiTemp = new PreviousBackupInformationClass();
            pbiTemp.BackupName = rdr[1].ToString().Trim();
            pbiTemp.BackupFullName = CombineOrSplitApartPaths(rdr[0].ToString().Trim(), pbiTemp.BackupName);
            pbiTemp.BackupDateAndTime = Convert.ToDateTime(rdr[2]);
            pbiTemp.BackupCategory = gbytViewingOption == SS_BACK_UP_DATABASE_ONLY ? "Database" : "Photos";
            pbiTemp.UserID = rdr[3].ToString().Trim();
            dctPreviousBackupInfo[intIndex] = pbiTemp;

            strFileName = pbiTemp.BackupFullName;
            dtTimeForBackup = pbiTemp.BackupDateAndTime;
            strBackupCategory = pbiTemp.BackupCategory;
            strBackupDatesForCalendar += (strBackupDatesForCalendar.Length > 0 ? "|" : "") + dtTimeForBackup.ToShortDateString();
            return intIndex + 1;
        }

        /// <summary>
        /// Lists the backups made on the days of the range.
        /// </summary>
        private void FillInListBoxOfBackUpFiles(DateRangeEventArgs e, ListBox lbxTemp)
        {
            lbxTemp.Items.Clear();
            foreach (PreviousBackupInformationClass pbiTemp in dctPreviousBackupInfo.Values)
            {
                if (pbiTemp.BackupDateAndTime.Date >= e.Start.Date && pbiTemp.BackupDateAndTime.Date <= e.End.Date)
                {
                    lbxTemp.Items.Add(pbiTemp.BackupFullName);
                }
            }
        }

        /// <summary>
        /// Asks for a backup file to open; "" when cancelled.
        /// </summary>
        private string FindFileToOpen(string strFilter)
        {
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = strFilter, Title = "Select file to restore" })
            {
                return ofd.ShowDialog() == DialogResult.OK ? ofd.FileName : "";
            }
        }

        /// <summary>
        /// The backup file picked among those found in a folder of the drive tab is the one its
        /// restore button restores.
        /// </summary>
        private void lbxBackupFileListing_Click(object sender, EventArgs e)
        {
            if (lbxBackupFileListing.SelectedItem != null)
                lblFileNameToRestore4FileSelectedFromDriveInfo.Text = lbxBackupFileListing.SelectedItem.ToString();
        }

        /// <summary>
        /// The backup picked in a restore tab's list is the one its restore button restores; the
        /// last entry of the previous backups, "Select a file…", leaves the restore to ask for it.
        /// </summary>
        private void lbxPreviousBackups_Click(object sender, EventArgs e)
        {
            ListBox lbxTemp = (ListBox)sender;
            if (lbxTemp.SelectedItem == null)
            {
                return;
            }
            Label lblTemp = lbxTemp == lbxPreviousPhotosBackupsChosenFromCalendar ? lblLastPhotosBackupDestination : lblLastDBBackupDestination;
            lblTemp.Text = (lbxTemp == lbxPreviousDBBackups && lbxTemp.SelectedIndex == lbxTemp.Items.Count - 1) ? "" : lbxTemp.SelectedItem.ToString();
        }
    }
}
