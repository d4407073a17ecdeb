// Stands in for the vendor's web service (SSWebService.svc, BririMex.SSWS.ISSWebService), which is
// also the vendor's licence server. As a licence server it always refuses: no customer account is
// ever granted, so no support contract is found and no database can be registered, activated,
// deactivated or checked. The data calls do their work on what it holds, in memory:
//
// - Update... calls: the XML that TransmitDataForm.ExportXML writes, a root element named after the
//   table with the database GUID as attribute, one R element per record:
//     <Person GUID="..."><R N="1"><HH>..</HH><HID>..</HID><PID>..</PID>...</R>...</Person>
//   Records are kept per GUID and table, keyed by their ID elements (KeyElements below; a record
//   sent again replaces the one held).
// - ProcessRecordDeletions: <Deletions GUID="..."><R N="1"><RID>12</RID><T>PID</T></R></Deletions>
//   T names the ID element; every record of that GUID whose T element holds RID is removed.
// - DeleteContributorsForDatabase drops the Contributor records of that GUID.
// - With --dump DIR it rewrites DIR/<GUID>_<Table>.xml on each change of a table (same layout as
//   sent), and DIR/ErrorReports.xml and DIR/CustomerActivity.xml as reports and activity arrive.
//
// The batch file (--batches FILE), one element per batch; any other attributes (Name, Date, ...)
// and the child elements are the batch's own and are served as they are:
//   <Batches>
//     <AttendanceBatch ID="1" Token="TESTTOKEN" Ready="1" SyncDate="" Name=".." Date="..">
//       <Event EventID="3" Name=".."><Attendee PID="12" /></Event>
//     </AttendanceBatch>
//     <OfferingBatch ID="1" Token="TESTTOKEN" Ready="0" SyncDate="2024-01-08T10:00:00" ...>
//       <Gift Env="101" FundID="1" Amount="25.00" />
//     </OfferingBatch>
//   </Batches>
// Token selects the database; Ready="1" marks a batch ready to sync; SyncDate is empty until a
// sync date is set. List XML: <AttendanceBatches> (or <OfferingBatches>) holding each matching batch
// element with its attributes only. Detail XML: the batch element with its children.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using BririMex;
using BririMex.SSWS;

namespace StandIn
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class SSWebServiceStandIn : ISSWebService
    {
        private const int Failed = (int)SSWebTools.WebToolsReturnValues.Failed;
        private const int Success = (int)SSWebTools.WebToolsReturnValues.Success;

        /// <summary>
        /// The elements that identify a record of each table; a table not named here is keyed by its
        /// first element, ChurchInfo holds one record.
        /// </summary>
        private static readonly Dictionary<string, string[]> KeyElements = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "AttEvent", new[] { "EventID" } },
            { "AttEventEnrollee", new[] { "EID", "PID" } },
            { "ChurchInfo", new string[0] },
            { "Contributor", new[] { "Env" } },
            { "ContributionFund", new[] { "FundID" } },
            { "Person", new[] { "PID" } },
            { "UserSecurity", new[] { "UID" } }
        };

        // GUID -> table -> record key -> record
        private readonly Dictionary<string, Dictionary<string, Dictionary<string, XElement>>> mRecords =
            new Dictionary<string, Dictionary<string, Dictionary<string, XElement>>>();
        private readonly XElement mBatches;
        private readonly XElement mErrorReports = new XElement("ErrorReports");
        private readonly XElement mCustomerActivity = new XElement("CustomerActivity");

        public SSWebServiceStandIn()
        {
            mBatches = Program.Options.ContainsKey("batches") ? XElement.Load(Program.Options["batches"]) : new XElement("Batches");
        }

        private static string Option(string strName, string strDefault)
        {
            string strValue;
            return Program.Options.TryGetValue(strName, out strValue) ? strValue : strDefault;
        }

        private static void Save(XElement root, string strName)
        {
            if (Program.Options.ContainsKey("dump"))
                root.Save(Path.Combine(Program.Options["dump"], strName + ".xml"));
        }

        #region Licence: always refused

        /// <summary>The end date a refused contract gives: long past, as no contract is in force.</summary>
        private static readonly DateTime NoContractEndDate = new DateTime(1900, 1, 1);

        private static int Refuse(string strAccount, string strCustomerWebToken, ref string strError)
        {
            if (!string.IsNullOrEmpty(strCustomerWebToken))
                return NoAccount(strCustomerWebToken, ref strError);
            strError = "No support contract found for account " + strAccount;
            return (int)SSWebTools.WebToolsReturnValues.SupportContractNotFound;
        }

        private static int NoAccount(string strCustomerWebToken, ref string strError)
        {
            strError = "No customer account found for web token " + strCustomerWebToken;
            return (int)SSWebTools.WebToolsReturnValues.CustomerAccountNotFound;
        }

        public bool RegisterCustomerAccount(string strCPHARAccount, string strOrderOrInvoiceNumber, ref bool bSupportIsActive, ref bool bNoSupportContractFound, ref DateTime dteContractEndDate, ref string strCustomerWebToken, ref string strError)
        {
            bSupportIsActive = false;
            bNoSupportContractFound = true;
            dteContractEndDate = NoContractEndDate;
            strCustomerWebToken = "";
            strError = "No support contract found for account " + strCPHARAccount;
            return false;
        }

        public int CheckSupportContractStatus(string strCPHARAccount, string strCustomerWebToken, ref DateTime dteContractEndDate, ref string strError)
        {
            dteContractEndDate = NoContractEndDate;
            return Refuse(strCPHARAccount, strCustomerWebToken, ref strError);
        }

        public int CanCustomerDownloadThisProductVersion(string strWELVANIXAccountID, string strCustomerWebToken, int intProductType, string strVersionNumber, ref string strError)
        {
            return Refuse(strWELVANIXAccountID, strCustomerWebToken, ref strError);
        }

        public int RegisterDatabase(string strCustomerWebToken, string strChurchDatabaseID, string strChurchName, string strChurchCity, string strChurchState, string strAttType1Name, string strAttType2Name, string strAttType3Name, string strAttType4Name, string strAttType5Name, ref string strDatabaseToken, ref string strError)
        {
            strDatabaseToken = "";
            return NoAccount(strCustomerWebToken, ref strError);
        }

        public int CheckDatabaseStatus(string strCustomerWebToken, string strDatabaseWebToken, ref bool bIsInactive, ref string strError)
        {
            return NoAccount(strCustomerWebToken, ref strError);
        }

        public int ActivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError)
        {
            return NoAccount(strCustomerWebToken, ref strError);
        }

        public int DeactivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError)
        {
            return NoAccount(strCustomerWebToken, ref strError);
        }

        #endregion

        #region Records sent by the upload

        private Dictionary<string, XElement> Table(string strGuid, string strTable)
        {
            Dictionary<string, Dictionary<string, XElement>> tables;
            if (!mRecords.TryGetValue(strGuid, out tables))
                mRecords[strGuid] = tables = new Dictionary<string, Dictionary<string, XElement>>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, XElement> records;
            if (!tables.TryGetValue(strTable, out records))
                tables[strTable] = records = new Dictionary<string, XElement>();
            return records;
        }

        private void SaveTable(string strGuid, string strTable)
        {
            Save(new XElement(strTable, new XAttribute("GUID", strGuid), Table(strGuid, strTable).Values), strGuid + "_" + strTable);
        }

        private static string Key(string strTable, XElement record)
        {
            string[] names;
            if (!KeyElements.TryGetValue(strTable, out names))
                names = record.Elements().Take(1).Select(e => e.Name.LocalName).ToArray();
            return string.Join("|", names.Select(n => (string)record.Element(n)));
        }

        /// <summary>
        /// Parses an upload's XML: its table (root) and database GUID; null with the error text when
        /// it has no GUID or is no XML.
        /// </summary>
        private static XElement Parse(string strXML, ref string strError)
        {
            try
            {
                XElement root = XElement.Parse(strXML);
                if (root.Attribute("GUID") != null)
                    return root;
                strError = "The XML names no database GUID";
            }
            catch (Exception ex)
            {
                strError = ex.Message;
            }
            return null;
        }

        private int Store(ref string strXML, ref string strError)
        {
            XElement root = Parse(strXML, ref strError);
            if (root == null)
                return Failed;
            string strGuid = (string)root.Attribute("GUID");
            string strTable = root.Name.LocalName;
            Dictionary<string, XElement> records = Table(strGuid, strTable);
            foreach (XElement record in root.Elements("R"))
                records[Key(strTable, record)] = record;
            SaveTable(strGuid, strTable);
            return Success;
        }

        public int UpdateChurchInformation(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }
        public int UpdateAttendanceEvents(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }
        public int UpdateContributionFunds(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }
        public int UpdateEventEnrollees(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }
        public int UpdateContributors(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }
        public int UpdatePeople(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }
        public int UpdateUserSecurity(ref string strXML, ref string strError) { return Store(ref strXML, ref strError); }

        public int ProcessRecordDeletions(ref string strXML, ref string strError)
        {
            XElement root = Parse(strXML, ref strError);
            if (root == null)
                return Failed;
            string strGuid = (string)root.Attribute("GUID");
            Dictionary<string, Dictionary<string, XElement>> tables;
            if (!mRecords.TryGetValue(strGuid, out tables))
                return Success;
            foreach (KeyValuePair<string, Dictionary<string, XElement>> table in tables)
            {
                int intHeld = table.Value.Count;
                foreach (XElement deletion in root.Elements("R"))
                {
                    string strIDElement = (string)deletion.Element("T");
                    string strRecordID = (string)deletion.Element("RID");
                    foreach (string strKey in table.Value.Where(kvp => (string)kvp.Value.Element(strIDElement) == strRecordID).Select(kvp => kvp.Key).ToList())
                        table.Value.Remove(strKey);
                }
                if (table.Value.Count != intHeld)
                    SaveTable(strGuid, table.Key);
            }
            return Success;
        }

        public int DeleteContributorsForDatabase(string strDatabaseWebToken, ref string strError)
        {
            Table(strDatabaseWebToken, "Contributor").Clear();
            SaveTable(strDatabaseWebToken, "Contributor");
            return Success;
        }

        #endregion

        #region Batches

        private static bool Matches(XElement batch, int intWhichBatches)
        {
            bool bSyncd = !string.IsNullOrEmpty((string)batch.Attribute("SyncDate"));
            bool bReady = (string)batch.Attribute("Ready") == "1";
            switch ((SSWebTools.WebToolsBatchQueryFlags)intWhichBatches)
            {
                case SSWebTools.WebToolsBatchQueryFlags.All: return true;
                case SSWebTools.WebToolsBatchQueryFlags.NotYetSyncd: return !bSyncd;
                case SSWebTools.WebToolsBatchQueryFlags.ReadyToSync: return bReady && !bSyncd;
                case SSWebTools.WebToolsBatchQueryFlags.NotReadyToSync: return !bReady && !bSyncd;
                case SSWebTools.WebToolsBatchQueryFlags.Syncd: return bSyncd;
            }
            return false;
        }

        private IEnumerable<XElement> Batches(string strKind, string strToken)
        {
            return mBatches.Elements(strKind + "Batch").Where(b => (string)b.Attribute("Token") == strToken);
        }

        private int List(string strKind, string strToken, int intWhichBatches, int intNoneFound, ref string strXML, ref string strError)
        {
            if (!Enum.IsDefined(typeof(SSWebTools.WebToolsBatchQueryFlags), intWhichBatches))
            {
                strError = "Unknown batch query flag " + intWhichBatches;
                return Failed;
            }
            XElement list = new XElement(strKind + "Batches",
                Batches(strKind, strToken).Where(b => Matches(b, intWhichBatches)).Select(b => new XElement(b.Name, b.Attributes())));
            strXML = list.ToString();
            if (list.HasElements)
                return Success;
            strError = "No " + strKind.ToLower() + " batches found";
            return intNoneFound;
        }

        private XElement Find(string strKind, string strToken, int intWebBatchID, ref string strError)
        {
            XElement batch = Batches(strKind, strToken).FirstOrDefault(b => (string)b.Attribute("ID") == intWebBatchID.ToString());
            if (batch == null)
                strError = strKind + " batch " + intWebBatchID + " not found";
            return batch;
        }

        private int Detail(string strKind, string strToken, int intWebBatchID, ref string strXML, ref string strError)
        {
            XElement batch = Find(strKind, strToken, intWebBatchID, ref strError);
            if (batch == null)
                return Failed;
            strXML = batch.ToString();
            return Success;
        }

        private int SetSyncDate(string strKind, string strToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
        {
            XElement batch = Find(strKind, strToken, intWebBatchID, ref strError);
            if (batch == null)
                return Failed;
            batch.SetAttributeValue("SyncDate", dteSyncDateTime.ToString("s"));
            return Success;
        }

        public int GetAttendanceBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError)
        {
            return List("Attendance", strChurchDatabaseToken, intWhichBatches, (int)SSWebTools.WebToolsReturnValues.NoAttBatchesFound, ref strXML, ref strError);
        }

        public int GetOfferingBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError)
        {
            return List("Offering", strChurchDatabaseToken, intWhichBatches, (int)SSWebTools.WebToolsReturnValues.NoOffBatchesFound, ref strXML, ref strError);
        }

        public int GetAttendanceBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError)
        {
            return Detail("Attendance", strChurchDatabaseToken, intWebBatchID, ref strXML, ref strError);
        }

        public int GetOfferingBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError)
        {
            return Detail("Offering", strChurchDatabaseToken, intWebBatchID, ref strXML, ref strError);
        }

        public int SetAttendanceBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
        {
            return SetSyncDate("Attendance", strDatabaseWebToken, intWebBatchID, dteSyncDateTime, ref strError);
        }

        public int SetOfferingBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
        {
            return SetSyncDate("Offering", strDatabaseWebToken, intWebBatchID, dteSyncDateTime, ref strError);
        }

        #endregion

        #region Versions, error reports and activity

        public string GetWebServiceVersion()
        {
            return Option("service-version", "1.0.0");
        }

        public bool GetCurrentProductVersionAndServicePack(string strProductType, ref string strLatestProductVersion, ref string strLatestServicePackVersion, ref string strError)
        {
            strLatestProductVersion = Option("product-version", "1.0.0");
            strLatestServicePackVersion = Option("service-pack", "0");
            return true;
        }

        public bool InsertErrorReport(string strCustomerWebToken, string strChurchDatabaseToken, string strServicePackVersion, DateTime dteErrorDate, string strErrorNumber, string strErrorText, int intErrorLine, string strRoutineName, string strErrorModule, string strModuleVersion, int intProductEdition, string strUserID, string strMachineName, string strExtraData, ref string strError)
        {
            mErrorReports.Add(new XElement("ErrorReport",
                new XAttribute("CustomerWebToken", strCustomerWebToken ?? ""), new XAttribute("ChurchDatabaseToken", strChurchDatabaseToken ?? ""),
                new XAttribute("ServicePackVersion", strServicePackVersion ?? ""), new XAttribute("ErrorDate", dteErrorDate.ToString("s")),
                new XAttribute("ErrorNumber", strErrorNumber ?? ""), new XAttribute("ErrorLine", intErrorLine),
                new XAttribute("RoutineName", strRoutineName ?? ""), new XAttribute("ErrorModule", strErrorModule ?? ""),
                new XAttribute("ModuleVersion", strModuleVersion ?? ""), new XAttribute("ProductEdition", intProductEdition),
                new XAttribute("UserID", strUserID ?? ""), new XAttribute("MachineName", strMachineName ?? ""),
                new XElement("ErrorText", strErrorText), new XElement("ExtraData", strExtraData)));
            Save(mErrorReports, "ErrorReports");
            return true;
        }

        public bool InsertCustomerActivity(string strCustomerWebToken, short siActionID, DateTime dteActionDate, string strActionDescription, string strUserID, string strMachineName, ref string strError)
        {
            mCustomerActivity.Add(new XElement("Activity",
                new XAttribute("CustomerWebToken", strCustomerWebToken ?? ""), new XAttribute("ActionID", siActionID),
                new XAttribute("ActionDate", dteActionDate.ToString("s")), new XAttribute("UserID", strUserID ?? ""),
                new XAttribute("MachineName", strMachineName ?? ""), strActionDescription));
            Save(mCustomerActivity, "CustomerActivity");
            return true;
        }

        #endregion
    }
}
