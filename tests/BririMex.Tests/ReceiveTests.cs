/*
 * Runs the receive path against StandIn.exe and checks two things: the status text returned for
 * each call and the rows written to a per-test SQLite file. Each test instance gets its own empty
 * database file, and the shared fixture supplies the service address. Dispose puts that address
 * back and deletes the file, so a test that changes the address cannot affect the next one.
 */
using System;
using System.IO;
using Mono.Data.Sqlite;
using Xunit;

namespace BririMex.Tests
{
    [Collection("StandIn")]
    public class ReceiveTests : IDisposable
    {
        private readonly StandInFixture mStandIn;
        private readonly string mstrWorkDB = Path.Combine(Path.GetTempPath(), "work-" + Guid.NewGuid().ToString("N") + ".mdb");

        public ReceiveTests(StandInFixture standIn)
        {
            mStandIn = standIn;
            Properties.Settings.Default["SSWebServiceAddress"] = standIn.WebServiceAddress;
            // A zero-length file is a valid empty SQLite database, so the receive call and
            // CountStored open the same fresh store.
            File.WriteAllBytes(mstrWorkDB, new byte[0]);
        }

        public void Dispose()
        {
            // UnknownProcessAndServiceDownAreReported points the setting at an unused port, and
            // restoring it here keeps later tests in the collection on the fixture.
            Properties.Settings.Default["SSWebServiceAddress"] = mStandIn.WebServiceAddress;
            File.Delete(mstrWorkDB);
        }

        private string Receive(string strProcess, SSWebTools.WebToolsBatchQueryFlags flag)
        {
            return new VelroLor().Web_CallReceiveTheDataProcedureForm("CHURCH2", strProcess, (int)flag, 0, "", mstrWorkDB);
        }

        private long CountStored(string strWhere)
        {
            using (SqliteConnection cnn = new SqliteConnection("Data Source=" + mstrWorkDB))
            {
                cnn.Open();
                // COUNT(*) comes back as a long, which the cast needs.
                return (long)new SqliteCommand("SELECT COUNT(*) FROM WebBatchReceived WHERE " + strWhere, cnn).ExecuteScalar();
            }
        }

        [Fact]
        public void BothKindsAreStoredAndNothingComesTwice()
        {
            Assert.Equal("ATTENDANCE: 1 batches received", Receive("|ATTENDANCE|", SSWebTools.WebToolsBatchQueryFlags.ReadyToSync));
            Assert.Equal("ATTENDANCE: 1 batches received\nOFFERING: 2 batches received", Receive("|ATTENDANCE|OFFERING|", SSWebTools.WebToolsBatchQueryFlags.NotYetSyncd));
            Assert.Equal(1, CountStored("BatchKind = 'OFFERING' AND WebBatchID = 502 AND DetailXML LIKE '%Missions%'"));
            // Repeating the NotYetSyncd query gives the no-batches text for both kinds instead of
            // the batches already received.
            Assert.Equal("ATTENDANCE: no batches found (20)\nOFFERING: no batches found (21)", Receive("|ATTENDANCE|OFFERING|", SSWebTools.WebToolsBatchQueryFlags.NotYetSyncd));
            Assert.Equal("ATTENDANCE: 3 batches received", Receive("|ATTENDANCE|", SSWebTools.WebToolsBatchQueryFlags.Syncd));
            // 5 = 1 from ReadyToSync + 1 from NotYetSyncd + 3 from Syncd.
            Assert.Equal(5, CountStored("BatchKind = 'ATTENDANCE'"));
        }

        [Fact]
        public void UnknownProcessAndServiceDownAreReported()
        {
            Assert.EndsWith("(107)", Receive("|ATTENDANCE|PLEDGES|", SSWebTools.WebToolsBatchQueryFlags.All));
            Properties.Settings.Default["SSWebServiceAddress"] = "http://127.0.0.1:1/SSWebService.svc";
            Assert.StartsWith("OFFERING: 0 batches received, failed: GetOfferingBatchListXML:", Receive("|OFFERING|", SSWebTools.WebToolsBatchQueryFlags.All));
        }

        [Fact]
        public void BatchIDsAreReadFromTheList()
        {
            // Only AttendanceBatch elements contribute, so the Note element is skipped and the IDs
            // come back in document order.
            Assert.Equal(new[] { 7, 9 }, ReceiveDataForm.GetBatchIDs("<AttendanceBatches><AttendanceBatch ID=\"7\" Name=\"a\" /><Note /><AttendanceBatch ID=\"9\" /></AttendanceBatches>"));
        }
    }
}
