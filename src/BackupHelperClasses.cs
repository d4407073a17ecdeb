using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BririMex
{
    /// <summary>
    /// The values one run of the backup form works with: the database, its church, the user,
    /// the machine, where the backup goes and the SQL of the backup-history table.
    /// </summary>
    public class CommonEnvironementalValuesClass
    {
        public string ChurchName { get; set; } = "";
        public string DestinationLocation { get; set; }
        public string HashValueOfFinalDestinationFile { get; set; } = "";
        public string MachineName { get; set; } = "";
        public string SSBackUpUserID { get; set; } = "";
        public string SSDataBaseGuidID { get; set; } = "";
        public string SSDatabaseFullName { get; set; } = "";
        public string SSDatabaseName { get; set; } = "";
        public string SSDatabasePath { get; set; } = "";
        public string VerificationLocationAndName4MDB { get; set; }
        public string VerificationPathLocation { get; set; }

        /// <summary>
        /// The name of the database copy that goes into the zip file, taken from the copy's
        /// full name; null before a copy is named.
        /// </summary>
        public string GetSSBackupNameForMDB
        {
            get { return VerificationLocationAndName4MDB == null ? null : Path.GetFileName(VerificationLocationAndName4MDB); }
        }

        /// <summary>
        /// BackupHistory holds one row for each backup: the columns the history queries read
        /// (BackupDestination, BackupFileName, BackupDTG, UserID, BackupType) and the rest of
        /// what UpdateBackUpHistoryTable records.
        /// </summary>
        public string SQL_Command4CreatingBackupHistoryTable()
        {
            return "CREATE TABLE BackupHistory (UserID TEXT(50), BackupDestination TEXT(255), BackupFileName TEXT(70), "
                + "BackupURI TEXT(255), BackupType TEXT(20), Encrypted YESNO, Verified YESNO, Success YESNO, "
                + "HashValue TEXT(50), BackupDTG DATETIME, UploadedToServer YESNO, ComputerName TEXT(50), BackupFileHash TEXT(50))";
        }

        /// <summary>
        /// Thirteen positional parameters, in the order UpdateBackUpHistoryTable adds them.
        /// </summary>
        public string SQL_Command4InsertingRecordIntoBackupHistoryTable()
        {
            return "INSERT INTO BackupHistory (UserID, BackupDestination, BackupFileName, BackupURI, BackupType, Encrypted, "
                + "Verified, Success, HashValue, BackupDTG, UploadedToServer, ComputerName, BackupFileHash) "
                + "VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
        }
    }

    /// <summary>
    /// One file to back up or restore: where it is, its size (-1 when it is not on the drive),
    /// its hash and whether the restore takes it.
    /// </summary>
    public class FileAttributesForFilesToBackUpClass
    {
        public string strFileNameAndLocation = "";
        public long lngFileSize = -1;
        public string strHashValue = "";
        public bool bolRestoreThisFile = false;
    }

    /// <summary>
    /// A drive and the UNC name it is mapped to (its own name when it is not a mapped share).
    /// </summary>
    public class DriveAttributesForEachDriveFoundClass
    {
        public DriveInfo di;
        public string sUNC = "";
    }

    /// <summary>
    /// One row of the backup history as the restore tabs list it.
    /// </summary>
    public class PreviousBackupInformationClass
    {
        public string BackupName = "";
        public string BackupFullName = "";
        public DateTime BackupDateAndTime;
        public string BackupCategory = "";
        public string UserID = "";
    }

    /// <summary>
    /// Compares the keys of the drive dictionary by the drive that holds them, so a look-up by
    /// the first three characters of a path ("C:\" on Windows, "/ho" under Mono, where the only
    /// drive is "/") finds the drive of that path. Letters are compared without case.
    /// </summary>
    internal class DriveRootKeyComparer : IEqualityComparer<string>
    {
        private readonly List<string> mlstRoots;

        public DriveRootKeyComparer(IEnumerable<string> roots)
        {
            mlstRoots = roots.OrderByDescending(s => s.Length).ToList();
        }

        private string RootOf(string strKey)
        {
            string strRoot = mlstRoots.FirstOrDefault(s => strKey.StartsWith(s, StringComparison.OrdinalIgnoreCase));
            return (strRoot ?? strKey).ToUpperInvariant();
        }

        public bool Equals(string x, string y)
        {
            return RootOf(x) == RootOf(y);
        }

        public int GetHashCode(string strKey)
        {
            return RootOf(strKey).GetHashCode();
        }
    }

    public static class CommonData
    {
        /// <summary>
        /// What the form was opened for: 1 the database, 2 the photos.
        /// </summary>
        public enum ToggleOptions : byte
        {
            eBackupTables = 1,
            eRestoreUpdatedImagesOnly = 2
        }

        /// <summary>
        /// What a restore takes from the zip file: 2 the images of the database (refused from
        /// a backup of another database), 7 only the finance tables, 8 every entry.
        /// </summary>
        public enum RestoreOptions : byte
        {
            eDLImageFile = 2,
            eFinanceOnly = 7,
            eAll = 8
        }

        /// <summary>
        /// The restore comparison starts at 2 for a backup of this database and at 4 for one of
        /// another database; a backup whose database name differs adds 1 (2 same GUID and
        /// name, 3 same GUID other name, 4 other GUID same name, 5 other GUID and name).
        /// </summary>
        public enum ZipStatuses : byte
        {
            eZipFileRestoreSameDate = 2,
            eZipFileRestoreDifferentData = 4
        }

        /// <summary>
        /// How an image's file name is worked with; 0 builds the name from a record id.
        /// </summary>
        public enum ParseIndicator
        {
            ParseImageNameFromFile = 1
        }
    }

    public static class NonNumericConstants
    {
        public const byte cnstCodeBackupDB = 1;
        public const byte cnstCodeBackupPhotos = 2;
    }

    /// <summary>
    /// The rows of the image tables in the form's table arrays.
    /// </summary>
    public static class TableValues
    {
        public const int PersonTable = 0;
        public const int HouseholdTable = 1;
        public const int InventoryTable = 2;
        public const int EMailTable = 3;
    }

    /// <summary>
    /// The field of the zip comment (fields separated by tabs: church name, backup MDB name,
    /// database name, full database path, GUID, user ID, hash, size) that holds the GUID.
    /// </summary>
    public enum ZipFileStructureOffsets
    {
        SSGUID = 4
    }
}
