using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace BririMex
{
    public partial class frmBackUpForm : Form
    {
        #region Image tables
        /// <summary>
        /// Column positions in strTablesWithImagesToZipUp. eTableName is the folder, under the
        /// database path, that holds the table's images.
        /// </summary>
        private enum ImageTablesMasterArrayOffset
        {
            eQualifiedTableName = 0,
            eFieldNameForImagePath = 1,
            eTableName = 2,
            eIDFieldNameForIMage = 3
        }

        // One row for each table that points to images, in the order of strInitialFileNameCharacters
        // and TableValues: Person, Household, SchedulerInventory, Attachment.
        private string[,] strTablesWithImagesToZipUp = new string[,] {
            { "Person", "PictureFile", "Photos", "PersonID" },
            { "Household", "PictureFile", "Photos", "HouseID" },
            { "SchedulerInventory", "PictureFile", "Photos", "InventoryID" },
            { "Attachment", "AttachmentFile", "Attachments", "AttachmentID" } };

        // Attachments carry no table prefix, so they have no record to link a file back to.
        private string[] strTableSQLCommandsForExaimingMissingOrBrknPtrs = new string[] {
            "SELECT PersonID, PictureFile FROM Person",
            "SELECT HouseID, PictureFile FROM Household",
            "SELECT InventoryID, PictureFile FROM SchedulerInventory",
            "" };

        // The folders under the database path: images named with a table prefix, and the rest.
        private const int IMAGE_LOCATION_WITH_LEADING_CHARACTERS = 0;
        private const int IMAGE_LOCATION_WITHOUT_LEADING_CHARACTERS = 1;
        private string[] strImagesLocations = new string[] { "Photos", "Attachments" };
        #endregion Image tables

        #region FillDictionaryWithListingOfImages
        /// <summary>
        /// Adds every image that the query names to dctImageDictionary and returns lngFileSize
        /// plus their sizes. Person and household images also have the 1 and 2 copies beside
        /// them; those are added when they are on the drive.
        /// </summary>
        private long FillDictionaryWithListingOfImages(long lngFileSize, string strSQLToGetImageNamesFromDBTable, string strFullPathToImages,
            string strTableName, long lngFileCount = 0)
        {
            VelroLor welvanix = new VelroLor();
            bool bolRecordsPresent = false;
            using (OleDbDataReader rdr = GetData(strSQLToGetImageNamesFromDBTable, cnn, ref bolRecordsPresent))
            {
                if (bolRecordsPresent)
                {
                    while (rdr.Read())
                    {
                        string strImageName = rdr[0].ToString();
                        lngFileSize = FillDictionaryWithOneImage(lngFileSize, strFullPathToImages, welvanix, strImageName);
                        if (!strNotThreeImagesPerImage.Contains("|" + strTableName + "|"))
                        {
                            for (int i = 1; i < 3; i++)
                            {
                                if (File.Exists(CombineOrSplitApartPaths(strFullPathToImages, i.ToString() + strImageName, 1, false)))
                                {
                                    lngFileSize = FillDictionaryWithOneImage(lngFileSize, strFullPathToImages, welvanix, i.ToString() + strImageName);
                                }
                            }
                        }
                        if (lngFileCount > 0)
                        {
                            prgBackupPhotos.Increment(1);
                        }
                    }
                }
            }
            return lngFileSize;
        }
        #endregion FillDictionaryWithListingOfImages

        #region FillDictionaryWithOneImage
        /// <summary>
        /// Adds one image, keyed by its upper-case file name, with its size (-1 when it is not on
        /// the drive) and hash, and returns lngFileSize plus its size.
        /// </summary>
        private long FillDictionaryWithOneImage(long lngFileSize, string strFullPathToImages, VelroLor welvanix, string strImageName)
        {
            if (!dctImageDictionary.ContainsKey(strImageName.ToUpper()))
            {
                FileAttributesForFilesToBackUpClass faftbCls = new FileAttributesForFilesToBackUpClass();
                faftbCls.strFileNameAndLocation = CombineOrSplitApartPaths(strFullPathToImages, strImageName, 1, false);
                faftbCls.lngFileSize = GetFileSize(faftbCls.strFileNameAndLocation);
                faftbCls.strHashValue = (faftbCls.lngFileSize == -1) ? "" : welvanix.GetHashValueForFile(faftbCls.strFileNameAndLocation, true, "MD5");
                dctImageDictionary.Add(strImageName.ToUpper(), faftbCls);
                if (faftbCls.lngFileSize != -1)
                {
                    lngFileSize += faftbCls.lngFileSize;
                }
            }
            return lngFileSize;
        }
        #endregion FillDictionaryWithOneImage

        #region FillDictionaryWithAllImagesOnDrive
        /// <summary>
        /// Lists the files in the image folders, keyed by their upper-case name without the
        /// extension, each marked with whether the database points to it.
        /// </summary>
        private void FillDictionaryWithAllImagesOnDrive()
        {
            dctImagesOnDrive.Clear();
            for (int j = 0; j < strImagesLocations.Length; j++)
            {
                string strPathToProcess = CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabasePath, strImagesLocations[j], 1);
                if (Directory.Exists(strPathToProcess))
                {
                    foreach (FileInfo fiImage in new DirectoryInfo(strPathToProcess).GetFiles())
                    {
                        string strKey = CombineOrSplitApartPaths(fiImage.Name, SPLIT_FILENAME_FROM_EXTENSION, 1).ToUpper();
                        if (!dctImagesOnDrive.ContainsKey(strKey))
                        {
                            ImagesOnDriveInfoClass iodCls = new ImagesOnDriveInfoClass(fiImage.FullName);
                            iodCls.BImageInDatabase = dctImageDictionary.ContainsKey(fiImage.Name.ToUpper());
                            dctImagesOnDrive.Add(strKey, iodCls);
                        }
                    }
                }
            }
        }
        #endregion FillDictionaryWithAllImagesOnDrive

        #region FileNamePointerResourceForImagesAndAttachments
        /// <summary>
        /// ParseImageNameFromFile gives the record ID in a name such as P-CPH-42-key ("" when
        /// there is none); otherwise the name, without extension, that the record lngID of the
        /// table shown in the list view would have.
        /// </summary>
        private string FileNamePointerResourceForImagesAndAttachments(CommonData.ParseIndicator parseIndicator, long lngID = 0, string strFileName = "")
        {
            if (parseIndicator == CommonData.ParseIndicator.ParseImageNameFromFile)
            {
                int intPos = strFileName.ToUpper().IndexOf("-CPH-");
                if (intPos < 0)
                {
                    return "";
                }
                string strID = strFileName.Substring(intPos + 5);
                int intEnd = strID.IndexOfAny(new char[] { '-', '.' });
                return (intEnd < 0) ? strID : strID.Substring(0, intEnd);
            }
            if (t2dCls.PointerToArray < 0 || t2dCls.PointerToArray >= strInitialFileNameCharacters.Length)
            {
                return "";
            }
            return strInitialFileNameCharacters[t2dCls.PointerToArray] + lngID.ToString() + "-" + GetKeyFromFileName(t2dCls.PointerToArray);
        }
        #endregion FileNamePointerResourceForImagesAndAttachments

        #region GetKeyFromFileName
        /// <summary>
        /// The upper-case part of a table's image names after the record ID: the database GUID for
        /// person and household images, the database name for inventory images, none for
        /// attachments.
        /// </summary>
        private string GetKeyFromFileName(int intIndx)
        {
            if (intIndx == TableValues.PersonTable || intIndx == TableValues.HouseholdTable)
            {
                return clsEnvironmentVariableValues.SSDataBaseGuidID.ToUpper();
            }
            else if (intIndx == TableValues.InventoryTable)
            {
                return CombineOrSplitApartPaths(clsEnvironmentVariableValues.SSDatabaseName, SPLIT_FILENAME_FROM_EXTENSION, 1).ToUpper();
            }
            return "";
        }
        #endregion GetKeyFromFileName

        #region FlipFlagInAllDctImageDictionary
        /// <summary>
        /// Operation 0 sets every restore flag to bolValue; operation 1 only counts. Either way it
        /// returns how many entries then have the flag equal to bolValue.
        /// </summary>
        private long FlipFlagInAllDctImageDictionary(bool bolValue, byte bytOperation)
        {
            long lngCount = 0;
            foreach (KeyValuePair<string, FileAttributesForFilesToBackUpClass> kvp in dctImageDictionary)
            {
                if (bytOperation == 0)
                {
                    kvp.Value.bolRestoreThisFile = bolValue;
                }
                if (kvp.Value.bolRestoreThisFile == bolValue)
                {
                    lngCount++;
                }
            }
            return lngCount;
        }
        #endregion FlipFlagInAllDctImageDictionary

        #region lbxPreviousPhotoBackups_Click
        /// <summary>
        /// Makes the chosen photo backup the one to examine and restore from; the last entry asks
        /// for a file not listed. The listings of the shown table are then brought up to date.
        /// </summary>
        private void lbxPreviousPhotoBackups_Click(object sender, EventArgs e)
        {
            if (lbxPreviousPhotoBackups.SelectedItem == null)
            {
                return;
            }
            if (lbxPreviousPhotoBackups.SelectedIndex == lbxPreviousPhotoBackups.Items.Count - 1)
            {
                lblFileNameToExamineAndOrRestore.Text = "";
                chkRestoreThisZipFileForImages.Checked = false;
                btnExaminePhotos_Click(sender, e);
            }
            else
            {
                lblFileNameToExamineAndOrRestore.Text = lbxPreviousPhotoBackups.SelectedItem.ToString();
            }
            string strFileName = lblFileNameToExamineAndOrRestore.Text;
            chkRestoreThisZipFileForImages.Checked = File.Exists(strFileName);
            rtxtImageZipFileInfo.Text = "";
            RetrieveCommentsFromZipFile(rtxtImageZipFileInfo, strFileName);
            if (t2dCls.PointerToArray > -1)
            {
                WhichTableToShowTheValuesInTheListboxForImageViewing(null, null);
            }
        }
        #endregion lbxPreviousPhotoBackups_Click

        #region TableToDisplayInListViewOfItsImagesClass
        /// <summary>
        /// What the photo maintenance list view shows of one image table. The query gives the ID,
        /// the image file name, then the columns shown; its last column is never shown. A status
        /// column goes in after the file name, so the column names have one name for it.
        /// </summary>
        private class TableToDisplayInListViewOfItsImagesClass
        {
            public int PointerToArray { get; private set; }
            public string NameOfTableToPlaceIntoListView { get; private set; }
            public string SQLcommand { get; private set; }
            public string[] sColumnNamesForListView { get; private set; }
            public int FileNameLocation { get; private set; }

            public TableToDisplayInListViewOfItsImagesClass(int intPointerToTable)
            {
                PointerToArray = intPointerToTable;
                FileNameLocation = 1;
                NameOfTableToPlaceIntoListView = "";
                SQLcommand = "";
                sColumnNamesForListView = new string[0];
                if (intPointerToTable == TableValues.PersonTable)
                {
                    NameOfTableToPlaceIntoListView = "Person";
                    SQLcommand = "SELECT PersonID, PictureFile, FirstName, LastName, HouseID FROM Person ORDER BY LastName, FirstName";
                    sColumnNamesForListView = new string[] { "ID", "Image", "In database:On drive", "First Name", "Last Name" };
                }
                else if (intPointerToTable == TableValues.HouseholdTable)
                {
                    NameOfTableToPlaceIntoListView = "Household";
                    SQLcommand = "SELECT HouseID, PictureFile, Name, HouseID FROM Household ORDER BY Name";
                    sColumnNamesForListView = new string[] { "ID", "Image", "In database:On drive", "Household" };
                }
                else if (intPointerToTable == TableValues.InventoryTable)
                {
                    NameOfTableToPlaceIntoListView = "SchedulerInventory";
                    SQLcommand = "SELECT InventoryID, PictureFile, ItemName, InventoryID FROM SchedulerInventory ORDER BY ItemName";
                    sColumnNamesForListView = new string[] { "ID", "Image", "In database:On drive", "Item" };
                }
                else if (intPointerToTable == TableValues.EMailTable)
                {
                    NameOfTableToPlaceIntoListView = "Attachment";
                    SQLcommand = "SELECT AttachmentID, AttachmentFile, Description, AttachmentID FROM Attachment ORDER BY AttachmentID";
                    sColumnNamesForListView = new string[] { "ID", "File", "In database:On drive", "Description" };
                }
            }
        }
        #endregion TableToDisplayInListViewOfItsImagesClass
    }

    /// <summary>
    /// One file found in an image folder, and whether a record of the database points to it.
    /// </summary>
    internal class ImagesOnDriveInfoClass
    {
        public string SFullPathToImage { get; set; }
        public bool BImageInDatabase { get; set; }

        public ImagesOnDriveInfoClass(string strFullPathToImage)
        {
            SFullPathToImage = strFullPathToImage;
        }
    }
}
