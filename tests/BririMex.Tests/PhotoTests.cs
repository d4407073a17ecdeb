/*
 * Tests image backup and restore on frmBackUpForm. Each instance builds a church database from
 * schema/church.sql under mDir/church, copies the example photos into its Photos folder, and
 * passes a docs folder as the driver's second Run argument. Most tests drive the form through
 * FormDriver, queuing steps that run in order on the open form. The last two build the form
 * directly and reach its private fields and methods by reflection.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Ionic.Zip;
using Mono.Data.Sqlite;
using Xunit;

namespace BririMex.Tests
{
    public class PhotoTests : IDisposable
    {
        /// <summary>
        /// The GUID that image names carry after prefix, "-CPH-" and record ID. The backup name and
        /// the zip info also show it.
        /// </summary>
        private const string GUID = "{6F1C2A3B-4D5E-4F60-8A9B-0C1D2E3F4A5B}";
        /// <summary>
        /// Protected members count as NonPublic, so Call and the calendar test can reach protected
        /// members as well.
        /// </summary>
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly string mDir = Path.Combine(Path.GetTempPath(), "ph" + Guid.NewGuid().ToString("N"));
        private readonly string mDocs, mDb, mPhotos;

        /// <summary>The example church database and its images (P-CPH-2 named but missing, P-CPH-3 on disk unnamed).</summary>
        public PhotoTests()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "schema", "church.sql"))) root = Path.GetDirectoryName(root);
            mDocs = Directory.CreateDirectory(Path.Combine(mDir, "docs")).FullName;
            mPhotos = Directory.CreateDirectory(Path.Combine(mDir, "church", "Photos")).FullName;
            mDb = Path.Combine(mDir, "church", "church.mdb");
            SqliteConnection.CreateFile(mDb);
            Sql(File.ReadAllText(Path.Combine(root, "schema", "church.sql")));
            foreach (string f in Directory.GetFiles(Path.Combine(root, "example", "photos")))
                File.Copy(f, Path.Combine(mPhotos, Path.GetFileName(f)));
        }

        public void Dispose() { Directory.Delete(mDir, true); }

        private string Sql(string sql)
        {
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + mDb))
            {
                cnn.Open();
                using (SqliteCommand cmd = new SqliteCommand(sql, cnn))
                    return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// For example, Nm("P", 1, ".png") gives "P-CPH-1-" + GUID + ".png".
        /// </summary>
        private static string Nm(string prefix, int id, string ext) { return prefix + "-CPH-" + id + "-" + GUID + ext; }

        private string Img(string prefix, int id, string ext) { return Path.Combine(mPhotos, Nm(prefix, id, ext)); }

        /// <summary>
        /// A wrong member name makes GetField or GetMethod return null, so the call throws instead
        /// of silently checking nothing.
        /// </summary>
        private static T Field<T>(object o, string name) { return (T)o.GetType().GetField(name, Any).GetValue(o); }

        private static object Call(object o, string name, params object[] args) { return o.GetType().GetMethod(name, Any).Invoke(o, args); }

        /// <summary>Shown lets events through before it has listed the images, so the first step only waits.</summary>
        private static FormDriver Drv() { return new FormDriver().Then(f => { }); }

        private string BackUp(FormDriver drv = null)
        {
            // Appends to the given driver, so a caller can queue its own steps before the backup
            // ones. Run is passed 2 here, where the finance tests pass 1.
            drv = drv ?? Drv();
            drv.FileToGive = Path.Combine(Directory.CreateDirectory(Path.Combine(mDir, "out")).FullName, "x");
            return drv.Then(f => FormDriver.Ctl<RadioButton>(f, "rdoChoosePhotosLocationDuringBackup").Checked = true)
                .Then(f => FormDriver.Click(f, "btnBackupPhotos")).Run(mDb, mDocs, 2);
        }

        [Fact]
        public void BackupZipsTheNamedImagesWithTheirHashesAndListsTheMissingOne()
        {
            var drv = Drv();
            // Field 2 of the status is the zip's path.
            string[] status = BackUp(drv).Split('\t');

            Assert.Equal(new[] { "BACKUP PHOTOS", "1" }, status.Take(2));
            Assert.Matches(@"SSBU-\{6F1C2A3B-4D5E-4F60-8A9B-0C1D2E3F4A5B\}_\d{8}\.PTS$", status[2]);
            using (ZipFile z = ZipFile.Read(status[2]))
            {
                // Only images that are named in the database and present on disk go in. P-2 is
                // named but missing and P-3 is present but unnamed, so both are left out. Ordinal
                // ordering keeps this comparison stable.
                Assert.Equal(new[] { Nm("H", 1, ".jpg"), "HashValues.HVTXT", "I-CPH-1-church.png", Nm("P", 1, ".png") },
                    z.EntryFileNames.OrderBy(n => n, StringComparer.Ordinal));
                var ms = new MemoryStream();
                z["HashValues.HVTXT"].Extract(ms);
                // The hash file lists each name upper-cased, then a tab, then the file's hash.
                Assert.Contains("I-CPH-1-CHURCH.PNG\t" + new VelroLor().GetHashValueForFile(Path.Combine(mPhotos, "I-CPH-1-church.png")), System.Text.Encoding.ASCII.GetString(ms.ToArray()));
            }
            Assert.Contains("1 image does not exist!  Therefore, it will not be placed in the backup file.", drv.Messages);
            // The missing image's name is written upper-case after a tab to MissingFiles.txt
            // beside the database.
            Assert.Contains("\t" + Nm("P", 2, ".png").ToUpper(), File.ReadAllText(Path.Combine(mDir, "church", "MissingFiles.txt")));
            Assert.Equal("PHOTOS|1", Sql("SELECT BackupType || '|' || Verified FROM BackupHistory"));
        }

        [Fact]
        public void AnImageChangedSinceItWasHashedLeavesTheBackupUnverified()
        {
            // This step runs after the form has listed and hashed the images but before the backup
            // is clicked. The changed file then fails verification, so the status is 0 and
            // Verified is 0.
            Assert.StartsWith("BACKUP PHOTOS\t0\t", BackUp(Drv().Then(f => File.WriteAllText(Img("P", 1, ".png"), "changed"))));
            Assert.Equal("PHOTOS|0", Sql("SELECT BackupType || '|' || Verified FROM BackupHistory"));
        }

        [Fact]
        public void NoImagesNamedGives2114AndNoneOnTheDriveGives2113()
        {
            Sql("UPDATE Person SET PictureFile = NULL; UPDATE Household SET PictureFile = NULL; UPDATE SchedulerInventory SET PictureFile = NULL");
            // With no image pointers at all the status has no "BACKUP" word and ends with (2114).
            Assert.Equal("PHOTOS\t0\tNo Images in database (2114)", BackUp());

            // One pointer is set again but every file is deleted, so the message counts one
            // expected image and ends with (2113).
            Sql("UPDATE Person SET PictureFile = 'P-CPH-1-x.png' WHERE PersonID = 1");
            foreach (string f in Directory.GetFiles(mPhotos)) File.Delete(f);
            Assert.Equal("BACKUP PHOTOS\t0\tThere are no images on the drive to backup!  However, there are 1 images that should exist on this drive! (2113)", BackUp());
        }

        [Fact]
        public void RestoreEachWayTheTabOffers()
        {
            string zip = BackUp().Split('\t')[2];
            using (ZipFile z = ZipFile.Read(zip))
            {
                // Adds an image that no record names, which only the last restore option should
                // bring out.
                z.AddEntry(Nm("P", 9, ".png"), "not named");
                z.Save();
            }
            string john = Img("P", 1, ".png"), house = Img("H", 1, ".jpg"), item = Path.Combine(mPhotos, "I-CPH-1-church.png");
            byte[] houseBytes = File.ReadAllBytes(house);
            File.Delete(john);
            File.WriteAllText(house, "changed");
            var drv = Drv();
            var seen = new System.Collections.Generic.List<string>();
            // Selects an option and restores. It records the status, whether john is back, and
            // whether house holds its original bytes again.
            Action<Form, string> restore = (f, option) =>
            {
                FormDriver.Ctl<RadioButton>(f, option).Checked = true;
                FormDriver.Click(f, "btnRestorePhotos");
                seen.Add(((frmBackUpForm)f).strBackupStatus + "|" + File.Exists(john) + "|" + File.ReadAllBytes(house).SequenceEqual(houseBytes));
            };
            // Trace: missing-only brings john back but leaves house changed. Missing-and-changed
            // also restores house. The third step deletes john and item and changes house again,
            // and "all" restores them. The last option also writes P-9.
            drv.Then(f => restore(f, "rdoRestoreOnlyMissingImages"))
                .Then(f => restore(f, "rdoRestoreMissingAndDifferentImages"))
                .Then(f => { File.Delete(john); File.Delete(item); File.WriteAllText(house, "changed"); restore(f, "rdoRestoreAllImages"); })
                .Then(f => { File.Delete(john); restore(f, "rdoRestoreAllImagesInZipFileEvenIfNotInDB"); })
                .Run(mDb, mDocs, 2);

            Assert.Equal(new[] {
                "RESTORE PHOTOS\t1\tRestore only the missing images|True|False",
                "RESTORE PHOTOS\t1\tRestore the missing and the changed images|True|True",
                "RESTORE PHOTOS\t1\tRestore all images|True|True",
                "RESTORE PHOTOS\t1\tRestore every image in the backup, even those not in the database|True|True" }, seen);
            Assert.True(File.Exists(item));
            Assert.True(File.Exists(Img("P", 9, ".png")));
            // One of the steps reports restoring fewer images than it set out to.
            Assert.Contains("There are 2 image(s) to restore; however,  only 1 image(s) were restored!", drv.Messages);
            string log = File.ReadAllText(Path.Combine(mDir, "church", "SSRestorePhotosIssues.txt"));
            // P-2 is named in the database but is neither on disk nor in the zip, and the issues
            // log lists it upper-cased.
            Assert.Contains("These files did not exist on the drive and also did not exist in the backup:\n\t" + Nm("P", 2, ".png").ToUpper(), log);
            Assert.Contains(Nm("P", 9, ".png") + " not found in SS", File.ReadAllText(Path.Combine(mDir, "church", "SSRestorationHistory.txt")));
            // The hash file read from the zip must not be left in Attachments.
            Assert.False(File.Exists(Path.Combine(mDir, "church", "Attachments", "HashValues.HVTXT")));
        }

        [Fact]
        public void AnImageThatFailsToExtractLeavesTheOneItWouldReplace()
        {
            string zip = BackUp().Split('\t')[2], house = Img("H", 1, ".jpg");
            byte[] bytes = File.ReadAllBytes(zip);
            // The first occurrence of the entry's name in the raw bytes is in its local header.
            // The two bytes before the name give the extra-field length, so the data starts after
            // the name and that field. Sixteen of its bytes are then flipped, corrupting the
            // entry.
            int name = System.Text.Encoding.GetEncoding(28591).GetString(bytes).IndexOf(Nm("H", 1, ".jpg"), StringComparison.Ordinal);
            for (int i = name + Nm("H", 1, ".jpg").Length + BitConverter.ToUInt16(bytes, name - 2), n = i + 16; i < n; i++) bytes[i] ^= 0x55;
            File.WriteAllBytes(zip, bytes);
            File.WriteAllText(house, "changed");
            Drv().Then(f => { FormDriver.Ctl<RadioButton>(f, "rdoRestoreMissingAndDifferentImages").Checked = true; FormDriver.Click(f, "btnRestorePhotos"); }).Run(mDb, mDocs, 2);

            // The failed extract keeps the changed file and leaves no other file starting with its
            // name.
            Assert.Equal("changed", File.ReadAllText(house));
            Assert.Equal(new[] { house }, Directory.GetFiles(mPhotos, Path.GetFileName(house) + "*"));
        }

        [Fact]
        public void PreviousBackupsFillTheListAndCalendarAndOneIsChosenForMaintenance()
        {
            string zip = BackUp().Split('\t')[2];
            object[] seen = null;
            var drv = Drv();
            // OnDateSelected is protected, so it is invoked by reflection to act as a user picking
            // today's date.
            drv.Then(f => typeof(MonthCalendar).GetMethod("OnDateSelected", Any).Invoke(FormDriver.Ctl<MonthCalendar>(f, "monthCalendar4Photos"),
                    new object[] { new DateRangeEventArgs(DateTime.Today, DateTime.Today) }))
                .Then(f => FormDriver.Ctl<TabControl>(f, "tabControl1").SelectedTab = FormDriver.Ctl<TabPage>(f, "tabForImageWork"))
                .Then(f => seen = new object[] {
                    FormDriver.Ctl<ListBox>(f, "lbxPreviousPhotoBackups").Items[0],
                    FormDriver.Ctl<MonthCalendar>(f, "monthCalendar4Photos").BoldedDates.Single().Date,
                    FormDriver.Ctl<ListBox>(f, "lbxPreviousPhotosBackupsChosenFromCalendar").Items.Cast<string>().Single(),
                    FormDriver.Ctl<Label>(f, "lblFileNameToExamineAndOrRestore").Text,
                    FormDriver.Ctl<CheckBox>(f, "chkRestoreThisZipFileForImages").Checked,
                    FormDriver.Ctl<RichTextBox>(f, "rtxtImageZipFileInfo").Text.Split('\t')[4] })
                .Run(mDb, mDocs, 2);

            Assert.DoesNotContain(drv.Messages, m => m.StartsWith("EXC"));
            // Every view shows the one backup just made: the list, the bolded date, the calendar
            // list, the label and the checkbox. Field 4 of the info text is the GUID.
            Assert.Equal(new object[] { zip, DateTime.Today, zip, zip, true, GUID }, seen);
        }

        [Fact]
        public void MaintenanceListsShowsRestoresAndFixesPointers()
        {
            BackUp();
            string john = Img("P", 1, ".png");
            File.Delete(john);
            // P-4 is a copy of P-3, and neither file is named by any record.
            File.Copy(Img("P", 3, ".jpg"), Img("P", 4, ".jpg"));
            var drv = Drv();
            string rows = null, orphans = null, onlyInBackup = null, shown = null;
            bool backupShown = false;
            Action<Form, string> pick = (f, id) =>
            {
                ListView lv = FormDriver.Ctl<ListView>(f, "lvRecordsInSelectedTable");
                // Rows are found by the ID in their second column. Selecting a row does not raise
                // the click, so the click is raised as well.
                lv.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == id).Selected = true;
                FormDriver.Click(f, "lvRecordsInSelectedTable");
            };
            drv.Then(f => FormDriver.Ctl<TabControl>(f, "tabControl1").SelectedTab = FormDriver.Ctl<TabPage>(f, "tabForImageWork"))
                .Then(f =>
                {
                    rows = string.Join(",", FormDriver.Ctl<ListView>(f, "lvRecordsInSelectedTable").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "=" + i.SubItems[3].Text));
                    orphans = string.Join(",", FormDriver.Ctl<ListBox>(f, "lbxItemsNotInTable").Items.Cast<string>().OrderBy(n => n));
                    onlyInBackup = string.Join(",", FormDriver.Ctl<ListBox>(f, "lbxFilesThatDoNotExistButInBackUpFile").Items.Cast<string>());
                })
                .Then(f => pick(f, "3"))
                .Then(f => { shown = FormDriver.Ctl<PictureBox>(f, "pbxCurrentImage").ImageLocation; pick(f, "1"); backupShown = FormDriver.Ctl<PictureBox>(f, "pbxBackupImage").Image != null; })
                .Then(f => { FormDriver.Ctl<RadioButton>(f, "rdoRestoreSelectedFiles").Checked = true; FormDriver.Click(f, "rdoRestoreSelectedFiles"); })
                .Then(f => pick(f, "1"))
                .Then(f => { Sql("UPDATE Person SET PictureFile = 'ruth.jpg' WHERE PersonID = 4"); FormDriver.Ctl<RadioButton>(f, "rdoFixBrokenPointers").Checked = true; FormDriver.Click(f, "rdoFixBrokenPointers"); })
                .Run(mDb, mDocs, 2);

            Assert.DoesNotContain(drv.Messages, m => m.StartsWith("EXC"));
            // Each record ID is paired with the row's fourth column.
            Assert.Equal("1=Yes:No,2=Yes:No,3= No:Yes,4= No:Yes,5= No:No", rows);
            // Both unnamed files are listed, and john, deleted after the backup, shows as only in
            // the backup.
            Assert.Equal(Nm("P", 3, ".jpg") + "," + Nm("P", 4, ".jpg"), orphans);
            Assert.Equal(Path.GetFileName(john), onlyInBackup);
            Assert.EndsWith(Nm("P", 3, ".jpg"), shown);
            Assert.True(backupShown);
            Assert.True(File.Exists(john));
            // Fixing pointers gives person 3 the P-3 name and replaces person 4's ruth.jpg with
            // P-4, and the history log records both.
            Assert.Equal(Nm("P", 3, ".jpg") + "|" + Nm("P", 4, ".jpg"),
                Sql("SELECT (SELECT PictureFile FROM Person WHERE PersonID = 3) || '|' || (SELECT PictureFile FROM Person WHERE PersonID = 4)"));
            Assert.Contains("There were 1 record with no image pointers and 1 record with broken image pointers that were fixed!", drv.Messages);
            string history = File.ReadAllText(Path.Combine(mDir, "church", "SSRestorationHistory.txt"));
            Assert.Contains("\tCreated pointer for " + Nm("P", 3, ".jpg"), history);
            Assert.Contains("\truth.jpg replaced with " + Nm("P", 4, ".jpg") + " for ID = 4", history);
        }

        [Fact]
        public void AnImageNameEndingInSpacesIsListedLikeAnyOther()
        {
            // Two trailing spaces on person 2's pointer; the list must still fill without an
            // exception.
            Sql("UPDATE Person SET PictureFile = PictureFile || '  ' WHERE PersonID = 2");
            var drv = Drv();
            string rows = null;
            drv.Then(f => FormDriver.Ctl<TabControl>(f, "tabControl1").SelectedTab = FormDriver.Ctl<TabPage>(f, "tabForImageWork"))
                .Then(f => rows = string.Join(",", FormDriver.Ctl<ListView>(f, "lvRecordsInSelectedTable").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + "=" + i.SubItems[3].Text)))
                .Run(mDb, mDocs, 2);

            Assert.DoesNotContain(drv.Messages, m => m.StartsWith("EXC"));
            Assert.Equal("1=Yes:Yes,2=Yes:No,3= No:Yes,4= No:No,5= No:No", rows);
        }

        [Fact]
        public void FileNamesCarryTheTablePrefixTheIdAndTheKey()
        {
            // The environment values and the table field are set by hand because no driver opens
            // this form.
            using (var f = new frmBackUpForm("u", "", "", 0, 3))
            {
                var env = Field<CommonEnvironementalValuesClass>(f, "clsEnvironmentVariableValues");
                env.SSDataBaseGuidID = GUID;
                env.SSDatabaseName = "Church.MDB";
                FieldInfo t2d = typeof(frmBackUpForm).GetField("t2dCls", Any);
                t2d.SetValue(f, Activator.CreateInstance(t2d.FieldType, TableValues.HouseholdTable));

                // The H prefix, record ID 5 and the GUID are joined into the name.
                Assert.Equal("H-CPH-5-" + GUID, Call(f, "FileNamePointerResourceForImagesAndAttachments", (CommonData.ParseIndicator)0, 5L, ""));
                Assert.Equal("CHURCH", Call(f, "GetKeyFromFileName", TableValues.InventoryTable));
                Assert.Equal("", Call(f, "GetKeyFromFileName", TableValues.EMailTable));
                // Parsing takes the number after "-CPH-" up to the next '-' or '.', even when
                // something precedes the prefix. A name without "-CPH-" gives an empty string.
                foreach (var c in new[] { Tuple.Create("P-CPH-42-" + GUID, "42"), Tuple.Create("1H-CPH-7-" + GUID + ".JPG", "7"), Tuple.Create("I-CPH-3.png", "3"), Tuple.Create("scan-01.png", "") })
                    Assert.Equal(c.Item2, Call(f, "FileNamePointerResourceForImagesAndAttachments", CommonData.ParseIndicator.ParseImageNameFromFile, 0L, c.Item1));
            }
        }

        [Fact]
        public void RestoreOptionsSetTheFlagsAndHashesDecideWhatDiffers()
        {
            string zip = Path.Combine(mDir, "h.PTS");
            using (ZipFile z = new ZipFile())
            {
                // The backup's hash list has one matching name, one with a different hash and one
                // absent from the drive.
                z.AddEntry("HashValues.HVTXT", "SAME.PNG\taaa\r\nOTHER.PNG\tbbb\r\nMISSING.PNG\tccc\r\n");
                z.Save(zip);
            }
            using (var f = new frmBackUpForm("u", "", "", 0, 3))
            {
                var dct = Field<System.Collections.Generic.Dictionary<string, FileAttributesForFilesToBackUpClass>>(f, "dctImageDictionary");
                dct["SAME.PNG"] = new FileAttributesForFilesToBackUpClass { lngFileSize = 5, strHashValue = "aaa" };
                dct["OTHER.PNG"] = new FileAttributesForFilesToBackUpClass { lngFileSize = 5, strHashValue = "xxx" };
                // Size -1 and an empty hash stand for a file that is not on disk.
                dct["MISSING.PNG"] = new FileAttributesForFilesToBackUpClass { lngFileSize = -1, strHashValue = "" };
                Func<string> flags = () => string.Join("", dct.Values.Select(v => v.bolRestoreThisFile ? "1" : "0"));

                // true sets every flag and the call returns 3. The call with false and 1 returns
                // 0.
                Assert.Equal(3L, Call(f, "FlipFlagInAllDctImageDictionary", true, (byte)0));
                Assert.Equal("111", flags());
                Assert.Equal(0L, Call(f, "FlipFlagInAllDctImageDictionary", false, (byte)1));

                FormDriver.Ctl<RadioButton>(f, "rdoRestoreOnlyMissingImages").Checked = true;
                FormDriver.Ctl<Label>(f, "lblLastPhotosBackupDestination").Text = zip;
                FormDriver.Ctl<RadioButton>(f, "rdoRestoreAllImagesInZipFileEvenIfNotInDB").Checked = true;
                // Clears every flag before the comparison.
                Call(f, "FlipFlagInAllDctImageDictionary", false, (byte)0);
                FormDriver.Ctl<RadioButton>(f, "rdoRestoreMissingAndDifferentImages").Checked = true;
                // With missing-and-different selected, the zip's hashes flag OTHER, whose hash
                // differs, and MISSING, which is not on disk. SAME stays unflagged.
                Call(f, "GetListingOfHashesOfFilesInBackup");
                Assert.Equal("011", flags());
                // With true and 1 the call now returns 2, the number of entries the hash
                // comparison flagged.
                Assert.Equal(2L, Call(f, "FlipFlagInAllDctImageDictionary", true, (byte)1));
            }
        }
    }
}
