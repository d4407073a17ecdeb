/*
 * Drives the VelroLor web-service wrappers against the service set up by the shared
 * StandInFixture, checking return codes and the text left in ref parameters. The facts cover
 * refused licensing calls, people updates held in one file per database GUID, batch lists filtered
 * by a query flag and changed by sync dates, version, error-report and activity calls, and an
 * unreachable address. Results the service stores are read back from the fixture's DumpDir. The
 * outage fact swaps the address setting and restores it afterwards so that later facts still reach
 * the fixture's service.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// Joining the StandIn collection gives every fact here the same fixture instance and keeps
    /// these facts from running in parallel with other classes in that collection.
    /// </summary>
    [Collection("StandIn")]
    public class WebServiceTests
    {
        private readonly StandInFixture mStandIn;
        /// <summary>
        /// xUnit creates a new test-class instance for each fact, so each fact gets its own
        /// VelroLor.
        /// </summary>
        private readonly VelroLor mVelroLor = new VelroLor();

        public WebServiceTests(StandInFixture standIn)
        {
            // The fixture provides the dump directory read back by the facts and the address that
            // the outage fact restores.
            mStandIn = standIn;
        }

        [Fact]
        public void LicenceCallsAreRefused()
        {
            // Token "x" and bActive true are seeded so the asserts prove the call overwrote them:
            // active becomes false, no-contract becomes true and the token is emptied.
            string strError = "", strToken = "x";
            bool bActive = true, bNoContract = false, bInactive = false;
            DateTime dteEnd = DateTime.Today;
            Assert.False(mVelroLor.Web_RegisterCustomerAccount("ACC1", "INV1", ref bActive, ref bNoContract, ref dteEnd, ref strToken, ref strError));
            Assert.False(bActive);
            Assert.True(bNoContract);
            Assert.Equal("", strToken);
            Assert.Contains("ACC1", strError);

            // Cleared so the message checked next can only have come from this call.
            strError = "";
            // With an empty customer ID the contract-not-found code comes back, while a non-empty
            // ID gives account-not-found with that ID in the message.
            Assert.Equal(mVelroLor.W_SupportContractNotFound, mVelroLor.Web_CheckSupportContractStatus("ACC1", "", ref dteEnd, ref strError));
            Assert.Contains("No support contract", strError);
            Assert.Equal(mVelroLor.W_CustomerAccountNotFound, mVelroLor.Web_CheckSupportContractStatus("ACC1", "CUST1", ref dteEnd, ref strError));
            Assert.Contains("CUST1", strError);
            Assert.Equal(mVelroLor.W_CustomerAccountNotFound, mVelroLor.Web_CanCustomerDownloadThisProductVersion("ACC1", "CUST1", 1, "1.0", ref strError));

            // Reseeded so the emptied token after the failed registration is observable.
            strToken = "x";
            Assert.Equal(mVelroLor.W_CustomerAccountNotFound, mVelroLor.Web_RegisterDatabase("CUST1", "DB1", "First Church", "Town", "ST", "A", "B", "C", "D", "E", ref strToken, ref strError));
            Assert.Equal("", strToken);
            Assert.Equal(mVelroLor.W_CustomerAccountNotFound, mVelroLor.Web_ActivateDatabase("CUST1", "DBTOKEN", ref strError));
            Assert.Equal(mVelroLor.W_CustomerAccountNotFound, mVelroLor.Web_DeactivateDatabase("CUST1", "DBTOKEN", ref strError));
            strError = "";
            Assert.Equal(mVelroLor.W_CustomerAccountNotFound, mVelroLor.Web_CheckDatabaseStatus("CUST1", "DBTOKEN", ref bInactive, ref strError));
            Assert.Contains("CUST1", strError);
        }

        [Fact]
        public void UpdatePeopleIsHeldPerDatabaseAndReplacedByID()
        {
            // A fresh hyphen-free GUID names the held file, so this fact does not read rows from
            // an earlier run.
            string strGuid = Guid.NewGuid().ToString("N"), strError = "";
            string strXML = "<?xml version=\"1.0\" encoding=\"utf-16\"?><!--1.0--><Person GUID=\"" + strGuid + "\">" +
                            "<R N=\"1\"><HH>Doe</HH><HID>1</HID><PID>1</PID><FN>John</FN><LN>Doe</LN></R>" +
                            "<R N=\"2\"><HH>Doe</HH><HID>1</HID><PID>2</PID><FN>Jane</FN><LN>Doe</LN></R></Person>";
            Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_UpdatePeople(ref strXML, ref strError));
            // The second payload has no XML declaration or version comment and reuses N="1" for
            // PID 2. The held file ends as John then Janet, so Jane's row was replaced by ID, not
            // by N or by position.
            strXML = "<Person GUID=\"" + strGuid + "\"><R N=\"1\"><HH>Doe</HH><HID>1</HID><PID>2</PID><FN>Janet</FN><LN>Doe</LN></R></Person>";
            Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_UpdatePeople(ref strXML, ref strError));

            XElement held = XElement.Load(Path.Combine(mStandIn.DumpDir, strGuid + "_Person.xml"));
            Assert.Equal(new[] { "John", "Janet" }, held.Elements("R").Select(r => (string)r.Element("FN")));
        }

        /// <summary>
        /// Returns the ID attribute of each top-level child in document order, null where a child
        /// has none.
        /// </summary>
        private static string[] IDs(string strXML)
        {
            return XElement.Parse(strXML).Elements().Select(b => (string)b.Attribute("ID")).ToArray();
        }

        [Fact]
        public void BatchesListedByQueryFlagServedByIDAndSyncd()
        {
            string strXML = "", strError = "";
            // Row i holds the IDs expected for query flag i; flag 0 lists all three batches of
            // each kind.
            string[][] attendance = { new[] { "101", "102", "103" }, new[] { "101", "102" }, new[] { "101" }, new[] { "102" }, new[] { "103" } };
            string[][] offering = { new[] { "201", "202", "203" }, new[] { "201", "202" }, new[] { "201" }, new[] { "202" }, new[] { "203" } };
            for (int intFlag = 0; intFlag <= 4; intFlag++)
            {
                Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_GetAttendanceBatchListXML(1, "TESTTOKEN", intFlag, ref strXML, ref strError));
                Assert.Equal(attendance[intFlag], IDs(strXML));
                Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_GetOfferingBatchListXML(1, "TESTTOKEN", intFlag, ref strXML, ref strError));
                Assert.Equal(offering[intFlag], IDs(strXML));
            }
            // An unknown token gives a different non-success code for each list call, not
            // W_Failed.
            Assert.Equal(20, mVelroLor.Web_GetAttendanceBatchListXML(1, "NOSUCHTOKEN", 0, ref strXML, ref strError));
            Assert.Equal(21, mVelroLor.Web_GetOfferingBatchListXML(1, "NOSUCHTOKEN", 0, ref strXML, ref strError));

            // Batch 103 holds three Attendee elements, and offering 201's first Gift carries its
            // amount as the text "25.00".
            Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_GetAttendanceBatchDetailXML(1, "TESTTOKEN", 103, ref strXML, ref strError));
            Assert.Equal(3, XElement.Parse(strXML).Descendants("Attendee").Count());
            Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_GetOfferingBatchDetailXML(1, "TESTTOKEN", 201, ref strXML, ref strError));
            Assert.Equal("25.00", (string)XElement.Parse(strXML).Element("Gift").Attribute("Amount"));
            strError = "";
            // A token that does not own batch 101 fails, and the message names the batch.
            Assert.Equal(mVelroLor.W_Failed, mVelroLor.Web_GetAttendanceBatchDetailXML(1, "OTHERTOKEN", 101, ref strXML, ref strError));
            Assert.Contains("101", strError);

            // After 101 and 202 are marked synced, the flag-1 lists shrink: attendance goes from
            // 101,102 to 102, and offering from 201,202 to 201.
            Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_SetAttendanceBatchSyncDate("TESTTOKEN", 101, DateTime.Now, ref strError));
            Assert.Equal(mVelroLor.W_Success, mVelroLor.Web_SetOfferingBatchSyncDate("TESTTOKEN", 202, DateTime.Now, ref strError));
            mVelroLor.Web_GetAttendanceBatchListXML(1, "TESTTOKEN", 1, ref strXML, ref strError);
            Assert.Equal(new[] { "102" }, IDs(strXML));
            mVelroLor.Web_GetOfferingBatchListXML(1, "TESTTOKEN", 1, ref strXML, ref strError);
            Assert.Equal(new[] { "201" }, IDs(strXML));
            // Setting a sync date on a batch that does not exist fails.
            Assert.Equal(mVelroLor.W_Failed, mVelroLor.Web_SetOfferingBatchSyncDate("TESTTOKEN", 999, DateTime.Now, ref strError));
        }

        [Fact]
        public void VersionsErrorReportAndActivity()
        {
            string strProduct = "", strServicePack = "", strError = "";
            // The service and the current product report the same version, with service pack "0".
            Assert.Equal("1.0.0", mVelroLor.Web_GetWebServiceVersion());
            Assert.True(mVelroLor.Web_GetCurrentProductVersionAndSP("1", ref strProduct, ref strServicePack, ref strError));
            Assert.Equal("1.0.0", strProduct);
            Assert.Equal("0", strServicePack);

            // Both calls write to XML files in the dump directory, which are checked by searching
            // their raw text for the submitted message.
            Assert.True(mVelroLor.Web_InsertErrorReport("CUST1", "TESTTOKEN", "0", DateTime.Now, "57", "Disk full", 12, "Backup", "frmBackUpForm", "1.0", 2, "admin", "PC1", "", ref strError));
            Assert.True(mVelroLor.Web_InsertCustomerActivity("CUST1", 1, DateTime.Now, "Asked for an upgrade", "admin", "PC1", ref strError));
            Assert.Contains("Disk full", File.ReadAllText(Path.Combine(mStandIn.DumpDir, "ErrorReports.xml")));
            Assert.Contains("Asked for an upgrade", File.ReadAllText(Path.Combine(mStandIn.DumpDir, "CustomerActivity.xml")));
        }

        [Fact]
        public void ServiceDownGivesFailedAndTheErrorText()
        {
            // Points the wrapper at a loopback port where no service is expected to answer, so
            // every call fails at the transport.
            Properties.Settings.Default["SSWebServiceAddress"] = "http://127.0.0.1:1/SSWebService.svc";
            try
            {
                string strXML = "<Person GUID=\"G\" />", strError = "";
                DateTime dteEnd = DateTime.Today;
                Assert.Equal(mVelroLor.W_Failed, mVelroLor.Web_UpdatePeople(ref strXML, ref strError));
                // Each wrapper prefixes its own name to the error text, and the prefixes differ:
                // "UpdatePeople: " here, "Web_InsertCustomerActivity: " below.
                Assert.StartsWith("UpdatePeople: ", strError);
                Assert.Equal(mVelroLor.W_Failed, mVelroLor.Web_CheckSupportContractStatus("ACC1", "", ref dteEnd, ref strError));
                // On failure the end date is reset to the fixed value asserted here, not left at
                // today.
                Assert.Equal(new DateTime(1900, 1, 1), dteEnd);
                Assert.False(mVelroLor.Web_InsertCustomerActivity("CUST1", 1, DateTime.Now, "x", "admin", "PC1", ref strError));
                Assert.StartsWith("Web_InsertCustomerActivity: ", strError);
            }
            finally
            {
                // Restored in finally so that a failed assertion still leaves later facts pointed
                // at the fixture's service.
                Properties.Settings.Default["SSWebServiceAddress"] = mStandIn.WebServiceAddress;
            }
        }
    }
}
