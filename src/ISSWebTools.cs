/*
 * Declares the contract for a client-side layer over the SSWS web service. It exposes nine status
 * codes and four action codes as short properties, plus a factory for the SSWebServiceClient
 * proxy. Each of its operations has the same name and parameter list as an ISSWebService
 * operation, and together they cover a subset of that service. Results come back as an int, or a
 * bool for RegisterCustomerAccount, with messages and extra outputs returned through ref
 * parameters. RegisterCustomerAccount returns strCustomerWebToken by ref, and many other calls
 * take that same parameter name as input.
 */
using System;
using BririMex.SSWS;
using System.ServiceModel;
using System.Net.Sockets;




namespace BririMex
{
    public interface ISSWebTools
    {
        /// <summary>
        /// The status properties are short while the operations return int, so comparing a result
        /// with one of them widens the short to int.
        /// </summary>
        short W_CustomerAccountNotFound { get; }
        short W_DatabaseAlreadyRegistered { get; }
        short W_DatabaseFoundUnderDifferentAccount { get; }
        short W_Failed { get; }
        short W_Success { get; }
        short W_SupportActive { get; }
        short W_SupportContractNotFound { get; }
        short W_SupportExpired { get; }
        short W_TooManyActiveDatabases { get; }
        /// <summary>
        /// Action codes for the siActionID of Web_InsertCustomerActivity; no method in this interface takes them.
        /// </summary>
        short W_CustomerAction_Undefined { get; }
        short W_CustomerAction_RequestUpgrade { get; }
        short W_CustomerAction_RequestFeaturePack { get; }
        short W_CustomerAction_RequestTrial { get; }

        /// <summary>
        /// Because strError is ref, C# requires the caller to assign it before the call; the same
        /// holds for every ref output below, such as bIsInactive and dteContractEndDate.
        /// </summary>
        int ActivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError);
        int CanCustomerDownloadThisProductVersion(string strWELVANIXAccountID, string strCustomerWebToken, int intProductType, string strVersionNumber, ref string strError);
        int CheckDatabaseStatus(string strCustomerWebToken, string strDatabaseWebToken, ref bool bIsInactive, ref string strError);
        int CheckSupportContractStatus(string strCPHARAccount, string strCustomerWebToken, ref DateTime dteContractEndDate, ref string strError);
        /// <summary>
        /// The only member that returns a proxy object rather than a result; every other call
        /// returns an int or, for RegisterCustomerAccount, a bool.
        /// </summary>
        SSWebServiceClient CreateSSWSProxy();
        int DeactivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError);
        /// <summary>
        /// List calls filter by intWhichBatches while detail calls name one batch by intWebBatchID;
        /// in both the XML comes back through strXML, and a byte bytVersion precedes the church
        /// database token.
        /// </summary>
        int GetAttendanceBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError);
        int GetAttendanceBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError);
        int GetOfferingBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError);
        int GetOfferingBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError);
        /// <summary>
        /// The payload goes in as ref strXML, so the call can also replace the caller's string on
        /// return; the Update calls below share this shape.
        /// </summary>
        int ProcessRecordDeletions(ref string strXML, ref string strError);
        bool RegisterCustomerAccount(string strCPHARAccount, string strOrderOrInvoiceNumber, ref bool bSupportIsActive, ref bool bNoSupportContractFound, ref DateTime dteContractEndDate, ref string strCustomerWebToken, ref string strError);
        int RegisterDatabase(string strCustomerWebToken, string strChurchDatabaseID, string strChurchName, string strChurchCity, string strChurchState, string strAttType1Name, string strAttType2Name, string strAttType3Name, string strAttType4Name, string strAttType5Name, ref string strDatabaseToken, ref string strError);
        int SetAttendanceBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError);
        int SetOfferingBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError);
        int UpdateAttendanceEvents(ref string strXML, ref string strError);
        int UpdateChurchInformation(ref string strXML, ref string strError);
        int UpdateContributionFunds(ref string strXML, ref string strError);
        int UpdateContributors(ref string strXML, ref string strError);
        int UpdateEventEnrollees(ref string strXML, ref string strError);
        int UpdatePeople(ref string strXML, ref string strError);
        int UpdateUserSecurity(ref string strXML, ref string strError);
    }
}
