/*
 * Declares the library's public contracts, chief among them IVelroLor, a wide facade. IVelroLor
 * mixes local helpers (folder paths, GUIDs, hashing, phone formatting, connection strings,
 * backup), request builders and calls for outside services, and Web_ methods whose parameter lists
 * mostly match ISSWebService operations. Alongside it are small data interfaces for a call-list
 * account, list and contact, and for collections of lists and contacts. The two collection
 * interfaces share one cursor shape. The concrete VelroLor types they name are passed by ref into
 * the IVelroLor calls that work with them.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Dynamic;

namespace BririMex
{
    public interface IVelroLor
    {
        /// <summary>
        /// The same nine status code names as ISSWebTools; the four action codes declared there are
        /// not repeated here.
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
        /// Both parameters are ref, so an implementation may reassign the caller's variables as
        /// well as add to the collection.
        /// </summary>
        void AddContactToCollection(ref VelroLor.MemberCallerContact obj1, ref VelroLor.MemberCallerContactCollection obj2);
        string BuildCallListNamesXML(string strListID, string strListName, string strListDesc, ref VelroLor.MemberCallerContactCollection objContacts);
        string BuildMSAccessConnectionString(string strPath, string strDBName);
        string BuildTellBlastRequestWrapper(string strAgentKey, string strUA, string strMethod, string strInnerXml);
        /// <summary>
        /// Same parameters as ITransmitClass.CallTransmitTheDataProcedureForm, but returns a string
        /// where that one returns an int.
        /// </summary>
        string Web_CallTransmitTheDataProcedureForm(string sGuid, string sTables2Process, string sAccessDB, string strDLL, int intStrt, int intEnd, string strVisitorTypes, string xmlLocation, byte bDebuggingFlag);
        /// <summary>
        /// bolHideFinance, bolEncryptFile and bolIsAdmin are optional and default to false, so a
        /// call with only the first five arguments passes false for all three.
        /// </summary>
        string BackUpRoutineForSS(string strUser, string strDBPath, string strCommonDocumentsFolder, int intDebugLevel, byte bytWorkWithDatabaseAndNotPhotos, bool bolHideFinance = false, bool bolEncryptFile = false, bool bolIsAdmin = false);
        string Web_CallReceiveTheDataProcedureForm(string sGuid, string sProcessToRun, int iBatchesToRetrieve, byte bDebuggingFlag, string sAccessDB, string sWorkDBLocation);
        void ClearCollection(ref VelroLor.MemberCallerContactCollection objColl);
        string CreateNewGuid();
        bool DeleteCallList(string strUA, string strMCListID);
        string EncodeZipToIMB_USPS4CB(string strTracking, string strRouting);
        string FormatPhoneNumber(string strText);
        /// <summary>
        /// Returns nothing; the lists come back only through the ref collection, so the caller must
        /// pass an assigned variable.
        /// </summary>
        void GetCallLists(string strUA, ref VelroLor.MemberCallerCallListCollection objCallLists);
        string GetDLLVersion();
        string GetFolderAllUsers();
        string GetFolderAppData();
        string GetFolderPublic();
        string GetMachineName();
        string GetMemberCallerWebSiteURL();
        string GetProductVersion();
        /// <summary>
        /// Defaults to MD5 and to treating the input as a file name; with bolIsFileFlag false the
        /// string itself is hashed.
        /// </summary>
        string GetHashValueForFile(string strFileName, bool bolIsFileFlag=true, string strHashAlgorithm="MD5");
        string GetShepherdsStaffAppDataFolder();
        string GetShepherdsStaffINIPathAndName();
        string GetShepherdsStaffKeyName_DatabaseName();
        string GetShepherdsStaffKeyName_DatabasePath();
        void GetUserAccountInfo(string strUA, ref VelroLor.MemberCallerAccountInfo objAcct, ref string strError);
        /// <summary>
        /// Purchased, used and balance figures all come back as strings through ref parameters, so
        /// numeric use requires parsing by the caller.
        /// </summary>
        void GetUserAccountStatus(string strUA, ref string strPurchased, ref string strUsed, ref string strBalance);
        string GetUserName();
        /// <summary>
        /// The arrays are ref, so the method can replace them with new arrays of whatever length it
        /// needs.
        /// </summary>
        bool ParseErrorCodes(string strXml, ref string[] strErrorCode, ref string[] strErrorText);
        string SendCallLists(string strUA, string strListID, string strListName, string strListDesc, ref VelroLor.MemberCallerContactCollection objContacts);
        string StripIllegalMemberCallerChars(string strInput);
        string UniteGetPeople(string strUniteURL, string strUniteToken, int intPersonID, ref string strReturnCode);
        string UnitePutPeople(string strUniteURL, string strUniteToken, string strData, ref string strReturnCode);
        /// <summary>
        /// Uses out strErrorMsg instead of the ref strError of the Web_ methods, so the caller need
        /// not initialise it but the method must assign it before returning; bIsTest comes last.
        /// </summary>
        string VancoGetFundHistory(string strClientID, string strSessionID, string strFromDate, string strToDate, out string strErrorMsg, bool bIsTest);
        string VancoGetSessionID(string strUserID, string strPassword, out string strErrorMsg, bool bIsTest);
        VelroLor.VancoOfferingCollection VancoLoadOfferingsFromXML(string strXML, out string strErrorMsg);

        int Web_ActivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError);
        int Web_CanCustomerDownloadThisProductVersion(string strWELVANIXAccountID, string strCustomerWebToken, int intProductType, string strVersionNumber, ref string strError);
        int Web_CheckDatabaseStatus(string strCustomerWebToken, string strDatabaseWebToken, ref bool bIsInactive, ref string strError);
        int Web_CheckSupportContractStatus(string strCPHARAccount, string strCustomerWebToken, ref DateTime dteContractEndDate, ref string strError);
        int Web_DeactivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError);
        int Web_GetAttendanceBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError);
        int Web_GetAttendanceBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError);
        int Web_GetOfferingBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError);
        int Web_GetOfferingBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError);
        /// <summary>
        /// Matches the parameter list of ISSWebService.GetCurrentProductVersionAndServicePack under
        /// a shortened name.
        /// </summary>
        bool Web_GetCurrentProductVersionAndSP(string strProductType, ref string strLatestProductVersion, ref string strLatestServicePackVersion, ref string strError);
        string Web_GetWebServiceVersion();
        /// <summary>
        /// Every input except strError is passed by value, so the date, user ID and machine name
        /// must all be supplied by the caller.
        /// </summary>
        bool Web_InsertCustomerActivity(string strCustomerWebToken, short siActionID, DateTime dteActionDate, string strActionDescription, string strUserID, string strMachineName, ref string strError);
        bool Web_InsertErrorReport(string strCustomerWebToken, string strChurchDatabaseToken, string strServicePackVersion, DateTime dteErrorDate, string strErrorNumber, string strErrorText, int intErrorLine, string strRoutineName, string strErrorModule, string strModuleVersion, int intProductEdition, string strUserID, string strMachineName, string strExtraData, ref string strError);
        bool Web_RegisterCustomerAccount(string strCPHARAccount, string strOrderOrInvoiceNumber, ref bool bSupportIsActive, ref bool bNoSupportContractFound, ref DateTime dteContractEndDate, ref string strCustomerWebToken, ref string strError);
        int Web_RegisterDatabase(string strCustomerWebToken, string strChurchDatabaseID, string strChurchName, string strChurchCity, string strChurchState, string strAttType1Name, string strAttType2Name, string strAttType3Name, string strAttType4Name, string strAttType5Name, ref string strDatabaseToken, ref string strError);
        int Web_SetAttendanceBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError);
        int Web_SetOfferingBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError);
        /// <summary>
        /// The only Update operation on IVelroLor; the other Update calls exist on ISSWebTools.
        /// </summary>
        int Web_UpdatePeople(ref string strXML, ref string strError);
    }

    /// <summary>
    /// Every field, Zip and PhoneNumber included, is a read-write string.
    /// </summary>
    public interface IMemberCallerAccountInfo
    {
        string AccountID { get; set; }
        string Address1 { get; set; }
        string Address2 { get; set; }
        string City { get; set; }
        string Email { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string PhoneNumber { get; set; }
        string State { get; set; }
        string Zip { get; set; }
    }
    public interface IMemberCallerCallList
    {
        string ListDescription { get; set; }
        string ListID { get; set; }
        string ListName { get; set; }
        /// <summary>
        /// ListSize is a string, not a number, like every other field here.
        /// </summary>
        string ListSize { get; set; }
    }
    /// <summary>
    /// A cursor-style collection (Current, MoveNext, Reset); GetEnumerator returns an ArrayList.
    /// </summary>
    public interface IMemberCallerCallListCollection
    {
        /// <summary>
        /// Item returns the typed element while Current is typed object, so values read through the
        /// cursor need a cast; Count is a method, not a property.
        /// </summary>
        void Add(VelroLor.MemberCallerCallList obj);
        void Clear();
        int Count();
        ArrayList GetEnumerator();
        object Current { get; }
        VelroLor.MemberCallerCallList Item(int intPos);
        bool MoveNext();
        void Reset();
    }
    public interface IMemberCallerContact
    {
        string Description { get; set; }
        string PhoneNumber { get; set; }
    }
    /// <summary>
    /// Same members as IMemberCallerCallListCollection, differing only in element type, so code
    /// written against one shape carries over to the other.
    /// </summary>
    public interface IMemberCallerContactCollection
    {
        void Add(VelroLor.MemberCallerContact obj);
        void Clear();
        int Count();
        ArrayList GetEnumerator();
        object Current { get; }
        VelroLor.MemberCallerContact Item(int intPos);
        bool MoveNext();
        void Reset();
    }
}
