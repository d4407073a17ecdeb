/*
 * Drives the upload path end to end. Each test builds a fresh SQLite database from
 * schema/church.sql and runs Web_CallTransmitTheDataProcedureForm while a WinForms timer answers
 * for the user. It then inspects four things: what StandIn.exe dumped for the test's GUID, the
 * form's final text, the XML folder, and the sync flags left in the database. FLAGS_SET counts
 * those flags, so a successful upload drives it to zero and a failed one leaves it unchanged. The
 * last test parses the table and field descriptors directly, without uploading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Mono.Data.Sqlite;
using Xunit;

namespace BririMex.Tests
{
    [Collection("StandIn")]
    public class TransmitTests : IDisposable
    {
        /// <summary>
        /// Pipe-separated table names, in the order the descriptor test expects the tables back.
        /// </summary>
        private const string ALL_TABLES = "|EVENT|CONTRIBUTOR|EVENTENROLLEE|USERSECURITY|PERSON|PARISHINFO|CONTRIBUTIONFUND|WEBTOOLSDELETIONS|";
        /// <summary>
        /// EventEnrollee's flag lives on Event as IsEnrolleeWebSyncRequired; Contributor and
        /// ParishInfo are not counted because their descriptors name no flag field.
        /// </summary>
        private const string FLAGS_SET = "SELECT (SELECT COUNT(*) FROM Event WHERE IsWebSyncRequired OR IsEnrolleeWebSyncRequired)" +
            " + (SELECT COUNT(*) FROM Person WHERE IsWebSyncRequired) + (SELECT COUNT(*) FROM UserSecurity WHERE IsWebSyncRequired)" +
            " + (SELECT COUNT(*) FROM ContributionFund WHERE IsWebSyncRequired) + (SELECT COUNT(*) FROM WebToolsDeletions WHERE IsWebSyncRequired)";

        private readonly StandInFixture mStandIn;
        private readonly string mstrWork = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Passed as the upload's first argument; the dump files are named after it with the
        /// hyphens removed, which keeps each test's held records apart.
        /// </summary>
        private readonly string mstrGuid = Guid.NewGuid().ToString();
        private string DB { get { return Path.Combine(mstrWork, "church.mdb"); } }
        /// <summary>
        /// Gets the sent XML only when a debugging level is set, and stays empty at level 0.
        /// </summary>
        private string XmlFolder { get { return Path.Combine(mstrWork, "xml"); } }

        // What the timer saw: MessageBoxes answered, and the finished form before it was closed.
        private int mintMessageBoxes;
        private int mintFormHeight;
        /// <summary>
        /// Starts empty so the Contains checks fail plainly if the finished form was never seen.
        /// </summary>
        private string mstrInfoDisplay = "";

        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own work folder and a
        /// database created from the schema script, found by walking up from the base directory.
        /// </summary>
        public TransmitTests(StandInFixture standIn)
        {
            mStandIn = standIn;
            Directory.CreateDirectory(mstrWork);
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(strRoot, "schema", "church.sql")))
                strRoot = Path.GetDirectoryName(strRoot);
            Sql(File.ReadAllText(Path.Combine(strRoot, "schema", "church.sql")));
        }

        public void Dispose()
        {
            Directory.Delete(mstrWork, true);
        }

        /// <summary>
        /// Each call opens a new connection, which creates the database file on first use. Values
        /// bind in order to the ? placeholders, and the first column of the first row is returned,
        /// as a long for COUNT(*).
        /// </summary>
        private object Sql(string strSql, params object[] values)
        {
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + DB))
            using (SqliteCommand cmd = new SqliteCommand(strSql, cnn))
            {
                cnn.Open();
                foreach (object o in values)
                    cmd.Parameters.Add(new SqliteParameter { Value = o });
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs the upload as the host does; a WinForms timer answers each MessageBox and closes the
        /// form once it has finished and waits for the user.
        /// </summary>
        private string Upload(string strTables, byte bytDebuggingFlag = 0)
        {
            // A WinForms timer ticks on the thread running the message loop, so it fires while the
            // upload's modal form and message boxes are up.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // OpenForms is copied first because answering or closing a form changes the
                    // collection during the loop.
                    foreach (Form f in new ArrayList(Application.OpenForms))
                    {
                        TransmitDataForm frm = f as TransmitDataForm;
                        if (frm == null)
                        {
                            // Any other open form is taken for a MessageBox; setting DialogResult
                            // on a modal dialog closes it.
                            mintMessageBoxes++;
                            f.DialogResult = DialogResult.OK;
                        }
                        else if (frm.LabelText == "Finished processing data!")
                        {
                            // Height and text are read before the close button is pressed, while
                            // the form still exists.
                            mintFormHeight = frm.Height;
                            mstrInfoDisplay = frm.Controls["rtxtInfoDisplay"].Text;
                            ((Button)frm.Controls["btnClose"]).PerformClick();
                        }
                    }
                };
                timer.Start();
                // Blocks until the form is closed; the tests expect "1" from a completed run,
                // "107" for an unknown table and "13" when the service cannot be reached.
                return new VelroLor().Web_CallTransmitTheDataProcedureForm(mstrGuid, strTables, DB, "BririMex upload test",
                                                                             1, 5, "V", XmlFolder, bytDebuggingFlag);
            }
        }

        private XElement[] Held(string strTable)
        {
            // One R element per record the service kept for that table.
            return XElement.Load(Path.Combine(mStandIn.DumpDir, mstrGuid.Replace("-", "") + "_" + strTable + ".xml")).Elements("R").ToArray();
        }

        private XElement HeldRecord(string strTable, string strKey, string strValue)
        {
            // Single also checks that exactly one held record has that key value.
            return Held(strTable).Single(r => (string)r.Element(strKey) == strValue);
        }

        [Fact]
        public void UploadsEveryTableInBatchesAndClearsTheFlags()
        {
            // Adds 200 flagged people, 101 to 300, on top of the rows the schema script already
            // flags.
            for (int intID = 101; intID <= 300; intID++)
                Sql("INSERT INTO Person (PersonID, HouseID, FirstName, LastName, Sequence, IsMember, Sex, MemberParticipation, IsWebSyncRequired) " +
                    "VALUES (?, 2, ?, 'Young', 2, 0, 'F', 'M', 1)", intID, "Child" + intID);
            // This deletion names PID 300, so that person is sent but must not remain in the held
            // set.
            Sql("INSERT INTO WebToolsDeletions VALUES (3, 300, 'PID', 1)");

            Assert.Equal("1", Upload(ALL_TABLES));

            XElement[] people = Held("Person");
            Assert.Equal(203, people.Length);   // 4 flagged + 200 new, less the one deleted
            // Attribute N numbers records within a batch, so two rows numbered 1 mean two batches,
            // and the largest N is the first batch's size.
            Assert.Equal(2, people.Count(r => (string)r.Attribute("N") == "1"));   // sent as 150 + 54
            Assert.Equal(150, people.Max(r => (int)r.Attribute("N")));
            Assert.DoesNotContain(people, r => (string)r.Element("PID") == "300");
            Assert.Equal(3, Held("AttEvent").Length);
            Assert.Equal(4, Held("AttEventEnrollee").Length);
            Assert.Equal(3, Held("Contributor").Length);
            Assert.Equal(3, Held("UserSecurity").Length);
            Assert.Equal(3, Held("ContributionFund").Length);
            // ParishInfo goes out as the single ChurchInfo record, with the five attendance type
            // names as numbered elements.
            XElement church = Held("ChurchInfo").Single();
            Assert.Equal("Grace Church", (string)church.Element("ChurchName"));
            Assert.Equal(new[] { "Worship", "Sunday School", "Choir", "Youth Group", "Bible Study" },
                         Enumerable.Range(1, 5).Select(i => (string)church.Element("AttType" + i + "Name")));
            // Every flag counted by FLAGS_SET is cleared after a successful upload.
            Assert.Equal(0L, Sql(FLAGS_SET));
            Assert.Empty(Directory.GetFiles(XmlFolder));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void DebuggingLevelsEnlargeTheFormAndWriteTheXML(byte bytLevel)
        {
            Assert.Equal("1", Upload("|CONTRIBUTIONFUND|", bytLevel));

            // Any debugging level makes the form taller than 120 and writes the table name into
            // its info box.
            Assert.True(mintFormHeight > 120);
            Assert.Contains("ContributionFund", mstrInfoDisplay);
            Assert.Equal(bytLevel == 1 ? 2 : 0, mintMessageBoxes);   // before the table and after its transmission
            // Exactly one file is written for the one table, holding the ContributionFund rows as
            // sent.
            XElement sent = XElement.Load(Directory.GetFiles(XmlFolder).Single());
            Assert.Equal("ContributionFund", sent.Name.LocalName);
            Assert.Equal(new[] { "0", "0", "1" }, sent.Elements("R").Select(r => (string)r.Element("IsInactive")));
        }

        [Fact]
        public void UnknownTableIsReported()
        {
            // The unknown name is reported through one MessageBox and the "107" result.
            Assert.Equal("107", Upload("|NOSUCHTABLE|"));
            Assert.Equal(1, mintMessageBoxes);
        }

        [Fact]
        public void ServiceDownReportsFailureAndLeavesTheFlagsSet()
        {
            // Flag count before the failed upload, expected unchanged afterwards.
            object flags = Sql(FLAGS_SET);
            string strAddress = Properties.Settings.Default.SSWebServiceAddress;
            Properties.Settings.Default["SSWebServiceAddress"] = "http://127.0.0.1:1/SSWebService.svc";
            try
            {
                Assert.Equal("13", Upload(ALL_TABLES));
            }
            finally
            {
                // Restored in finally so later tests of the shared collection still reach the
                // fixture even when the assertion fails.
                Properties.Settings.Default["SSWebServiceAddress"] = strAddress;
            }
            Assert.Equal(flags, Sql(FLAGS_SET));
            // Person and the last table, WebToolsDeletions, are each reported, so one table's
            // failure does not stop the later ones from being tried.
            Assert.Contains("The table Person failed processing", mstrInfoDisplay);
            Assert.Contains("The table WebToolsDeletions failed processing", mstrInfoDisplay);
        }

        [Fact]
        public void ValuesAreCalculatedCombinedHashedAndBadCharactersMarked()
        {
            Sql("INSERT INTO Person (PersonID, HouseID, FirstName, LastName, Sequence, IsMember, Sex, MemberParticipation, IsWebSyncRequired) " +
                "VALUES (7, 3, ?, 'Clark', 2, 0, 'F', 'M', 1)", "Ann\u0007");

            Assert.Equal("1", Upload("|USERSECURITY|PERSON|"));

            XElement john = HeldRecord("Person", "PID", "1");
            // HH and FN are combined values: FN joins first, middle and nick name, with the nick
            // name in parentheses, following the FN descriptor checked below.
            Assert.Equal(new[] { "Adams, John & Mary", "John Q (Jack)", "Adams Jr", "1", "0", "0" },
                         new[] { "HH", "FN", "LN", "Mbr", "Rem", "Vis" }.Select(t => (string)john.Element(t)));
            Assert.Equal("Mary", (string)HeldRecord("Person", "PID", "2").Element("FN"));
            Assert.Equal("1", (string)HeldRecord("Person", "PID", "3").Element("Vis"));
            Assert.Equal(new[] { "Ruth Ann", "1" }, new[] { "FN", "Rem" }.Select(t => (string)HeldRecord("Person", "PID", "4").Element(t)));

            // The bad value is replaced by a marker in the sent record, and the info box reports
            // it with its table and tag name.
            Assert.Equal("***ERROR - BELL CHARACTER***", (string)HeldRecord("Person", "PID", "7").Element("FN"));
            Assert.Contains("A BAD CHARACTER(BELL) WAS FOUND IN THE TABLE: PERSON(104)!", mstrInfoDisplay);
            Assert.Contains("BELL Found in Tagname: FN", mstrInfoDisplay);

            // Pwd carries the lowercase hex MD5 of the ASCII password stored in the schema.
            using (MD5 md5 = MD5.Create())
                Assert.Equal(BitConverter.ToString(md5.ComputeHash(Encoding.ASCII.GetBytes("secret"))).Replace("-", "").ToLower(),
                             (string)HeldRecord("UserSecurity", "UID", "admin").Element("Pwd"));
            // IsInactive, AttBatch (VALUE: AccessAttendance), OffBatch (VALUE: AccessContributions), OffName
            string[] Access(string strUser)
            {
                XElement r = HeldRecord("UserSecurity", "UID", strUser);
                return new[] { (string)r.Element("IsInactive"), (string)r.Element("AttBatch"), (string)r.Element("AttBatch").Attribute("VALUE"),
                               (string)r.Element("OffBatch"), (string)r.Element("OffBatch").Attribute("VALUE"), (string)r.Element("OffName") };
            }
            Assert.Equal(new[] { "0", "1", "1", "1", "3", "0" }, Access("admin"));
            Assert.Equal(new[] { "0", "0", "0", "0", "16", "1" }, Access("clerk"));
            Assert.Equal(new[] { "1", "1", "1", "0", "0", "0" }, Access("old"));
            // The field named as the attribute source supplies the VALUE attribute and is not sent
            // as an element of its own.
            Assert.Null(HeldRecord("UserSecurity", "UID", "old").Element("SkipThisFieldAccessAttendance"));
        }

        [Fact]
        public void TableAndFieldDescriptorsAreParsed()
        {
            TransmitDataForm.TableAndFieldValues tf = new TransmitDataForm.TableAndFieldValues(ALL_TABLES);
            // Each builder holds a tab-separated list with one entry per table in the same order,
            // so index i of each belongs to the same table.
            string[] sTables = tf.sbTableNames.ToString().Split('\t'), sFields = tf.sbFieldNames.ToString().Split('\t'),
                     sSQL = tf.sbSQLinfo.ToString().Split('\t');
            Dictionary<string, TransmitDataForm.clsTable> tables = Enumerable.Range(0, sTables.Length)
                .Select(i => new TransmitDataForm.clsTable(sTables[i], sFields[i], sSQL[i])).ToDictionary(t => t.sTableName);
            // Keys come back in ALL_TABLES order, with the capitalization from the descriptors.
            Assert.Equal(new[] { "Event", "Contributor", "EventEnrollee", "UserSecurity", "Person", "ParishInfo", "ContributionFund", "WebToolsDeletions" },
                         tables.Keys);

            // table: #NAME #ALIAS #FLGNTTBL #KEYFLD #RECS #ALLn1
            Func<TransmitDataForm.clsTable, string> describe = t => string.Join(",", t.sAlias, t.sFlagFoundInOtherTable, t.sKeyFieldForFlag,
                                                                                 t.iNumbOfRecordsToProcess, t.bAllRecordsIntoOne);
            Assert.Equal("AttEvent,Event,IsWebSyncRequired,150,False", describe(tables["Event"]));
            Assert.Equal("AttEventEnrollee,Event,IsEnrolleeWebSyncRequired,350,False", describe(tables["EventEnrollee"]));
            // Contributor has no alias and no flag field, so those slots are empty.
            Assert.Equal(",Contributor,,150,False", describe(tables["Contributor"]));
            // A count of -1 and True send every ParishInfo row as one record, the ChurchInfo
            // record checked in the upload test.
            Assert.Equal("ChurchInfo,ParishInfo,,-1,True", describe(tables["ParishInfo"]));

            // fields: #NAME #ALIAS #PREF #CALC (with (C) for commas) #INXML, and the SQL built from them
            Assert.Equal("SELECT E.EventID AS EID,EnrolleeID AS PID,IsEnrolleeWebSyncRequired FROM Event AS V, EventEnrollee AS E " +
                         "WHERE V.EventID = E.EventID AND V.IsEnrolleeWebSyncRequired ORDER BY V.EventID",
                         tables["EventEnrollee"].sSQLparameters.BuildSQLcommand());
            // The enrollee query joins Event as V to EventEnrollee as E and selects on the
            // Event-side flag; the Event query turns IsActive into IsInactive with IIF.
            Assert.Equal("SELECT EventID,EventName,Type1,Type2,Type3,Type4,Type5,IIF((IsActive),'0','1') AS IsInactive FROM Event AS AttEvent " +
                         "WHERE IsWebSyncRequired ORDER BY EventID", tables["Event"].sSQLparameters.BuildSQLcommand());
            // The flag column is selected with the enrollee rows but left out of the XML.
            Assert.False(tables["EventEnrollee"].sFieldArray[2].bPlaceValueIntoXML);

            // #FLDVAL, #HASHV, #ATTR
            TransmitDataForm.clsFieldValues[] person = tables["Person"].sFieldArray, user = tables["UserSecurity"].sFieldArray;
            // (SPACE) and (PARNS) in the calculation put a space, and parentheses around the next
            // field, which gives "John Q (Jack)" for person 1.
            Assert.Equal("FN*(SPACE)*Middlename*(SPACE)*Nickname*(PARNS)", person[3].sValueFromOtherFieldName);
            Assert.Equal("P.", person[3].sPrefixAliasInFrontOfFieldName);
            Assert.Equal(new[] { false, true }, new[] { person[4].bPlaceValueIntoXML, person[3].bPlaceValueIntoXML });
            // Among the UserSecurity fields only Pwd is hashed.
            Assert.Equal(new[] { "Pwd" }, user.Where(f => f.bHashThisField).Select(f => f.sAliasName));
            // The field behind VALUE is the one the upload test finds absent from the held
            // UserSecurity records.
            Assert.Equal("SkipThisFieldAccessAttendance", user[5].sAttributeIsFromThisField);
        }
    }
}
