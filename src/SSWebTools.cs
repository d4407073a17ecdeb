/*
 * Wraps the generated SOAP client so that no remote operation throws to its caller. Each public
 * method builds a new proxy through CreateSSWSProxy, passes its arguments through unchanged,
 * disposes the proxy, and returns the service's integer or boolean result as it came back. Any
 * exception, including one from building or closing the proxy, is caught in that method and turned
 * into Failed (or false), with strError set to the method's name and the exception message.
 * CreateSSWSProxy reads the endpoint address from application settings on every call and picks a
 * transport-secured or plain binding from the URI scheme. CheckSupportContractStatus alone
 * installs a process-wide certificate callback around its call.
 */
namespace BririMex
{
  using BririMex.SSWS;
  using System;
  using System.ServiceModel;
  using System.Windows.Forms;

  /// <summary>
  /// Holds no proxy or connection between calls: every operation opens and closes its own client,
  /// so one instance can serve any number of calls in any order, and each call pays for a new
  /// channel.
  /// </summary>
  public class SSWebTools : ISSWebTools, IDisposable
  {
    /// <summary>
    /// When false, a plain BasicHttpBinding is used instead of transport security
    /// </summary>
    private bool mbUseHTTPS = true;
    /// <summary>
    /// The W_ properties expose result and action codes as short, taken from the enums. The literal
    /// values below must match the enum members of the same name, because callers may compare
    /// either form against a method's int result.
    /// </summary>
    public short W_Failed { get { return (short)WebToolsReturnValues.Failed; } }
    public short W_Success { get { return (short)WebToolsReturnValues.Success; } }

    /// <summary>
    /// Literal 5 equals WebToolsReturnValues.DatabaseAlreadyRegistered. This property and those
    /// after it repeat the enum numbers by hand, so changing an enum value means changing the
    /// matching property too.
    /// </summary>
    public short W_DatabaseAlreadyRegistered { get { return 5; } }
    public short W_SupportActive { get { return 3; } }
    public short W_SupportExpired { get { return 4; } }
    public short W_SupportContractNotFound { get { return 9; } }
    public short W_CustomerAccountNotFound { get { return 10; } }
    public short W_TooManyActiveDatabases { get { return 11; } }
    public short W_DatabaseFoundUnderDifferentAccount { get { return 12; } }

    /// <summary>
    /// These action codes come from WebToolsCustomerActivityActions, cast to short, so they run
    /// from 0 (Undefined) to 3 (RequestTrial).
    /// </summary>
    public short W_CustomerAction_Undefined { get { return (short)WebToolsCustomerActivityActions.Undefined; } }
    public short W_CustomerAction_RequestUpgrade { get { return (short)WebToolsCustomerActivityActions.RequestUpgrade; } }
    public short W_CustomerAction_RequestFeaturePack { get { return (short)WebToolsCustomerActivityActions.RequestFeaturePack; } }
    public short W_CustomerAction_RequestTrial { get { return (short)WebToolsCustomerActivityActions.RequestTrial; } }

    /// <summary>
    /// The methods hand back the service's int unchanged. Locally they produce only Failed (0),
    /// from their catch blocks, so any other value here means something only when it matches what
    /// the service sends. The numbering skips 2, 8 and 13 to 19.
    /// </summary>
    public enum WebToolsReturnValues
    {
      Failed = 0,
      Success = 1,
      SupportActive = 3,
      SupportExpired = 4,
      DatabaseAlreadyRegistered = 5,
      DatabaseNotFound = 6,
      DatabaseIsInactive = 7,

      SupportContractNotFound = 9,
      CustomerAccountNotFound = 10,
      TooManyActiveDatabases = 11,
      DatabaseFoundUnderDifferentAccount = 12,

      NoAttBatchesFound = 20,
      NoOffBatchesFound = 21
    }

    public enum WebToolsBatchQueryFlags
    {
      All = 0,
      NotYetSyncd = 1,
      ReadyToSync = 2,
      NotReadyToSync = 3,
      Syncd = 4
    }

    public enum WebToolsCustomerActivityActions
    {
      Undefined = 0,
      RequestUpgrade = 1,
      RequestFeaturePack = 2,
      RequestTrial = 3
    }

    /// <summary>
    /// Sets up the pattern that every wrapper below repeats. A result is returned either straight
    /// from the service or as Failed from the catch. With a non-zero result, strError holds
    /// whatever the service put there; after an exception, strError holds this method's own
    /// message.
    /// </summary>
    public int ActivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        // The using block disposes the client as soon as the call ends, and disposing a ClientBase
        // closes its channel. If CreateSSWSProxy returned null, the next line throws a
        // NullReferenceException, and the catch below reports it.
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.ActivateDatabase(strCustomerWebToken, strDatabaseWebToken, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        // Inside a catch, GetCurrentMethod names the enclosing wrapper, so a timeout here yields
        // "ActivateDatabase: " followed by the exception text. Any error text the service already
        // placed in strError is replaced.
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Customer will only be called one time.
    /// </summary>
    /// <param name="strCPHARAccount"></param>
    /// <param name="strOrderOrInvoiceNumber"></param>
    /// <param name="bSupportIsActive"></param>
    /// <param name="bNoSupportContractFound"></param>
    /// <param name="dteContractEndDate"></param>
    /// <param name="strCustomerWebToken"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public bool RegisterCustomerAccount(string strCPHARAccount, string strOrderOrInvoiceNumber,
      ref bool bSupportIsActive, ref bool bNoSupportContractFound, ref DateTime dteContractEndDate,
      ref string strCustomerWebToken, ref string strError)
    {
      // The result is a bool rather than a code, so failure is just false. The catch sets only
      // strError, which leaves the support flags, the end date and the customer token as they were
      // when the exception occurred.
      try
      {
        bool bRsp = false;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          bRsp = ctsws.RegisterCustomerAccount(strCPHARAccount, strOrderOrInvoiceNumber, ref bSupportIsActive, ref bNoSupportContractFound, ref dteContractEndDate, ref strCustomerWebToken, ref strError);
        }

        return bRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return false;
      }
    }

    /// <summary>
    /// Database will only be registered one time.
    /// </summary>
    /// <param name="strCustomerWebToken"></param>
    /// <param name="strChurchDatabaseID"></param>
    /// <param name="strChurchName"></param>
    /// <param name="strChurchCity"></param>
    /// <param name="strChurchState"></param>
    /// <param name="strDatabaseToken"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int RegisterDatabase(string strCustomerWebToken, string strChurchDatabaseID,
      string strChurchName, string strChurchCity, string strChurchState,
      string strAttType1Name, string strAttType2Name, string strAttType3Name, string strAttType4Name, string strAttType5Name,
      ref string strDatabaseToken, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // The five attendance type names are sent in order, first to fifth. strDatabaseToken
          // comes back from the service through ref and is what later database calls take as
          // strDatabaseWebToken.
          iRsp = ctsws.RegisterDatabase(strCustomerWebToken, strChurchDatabaseID, 
            strChurchName, strChurchCity, strChurchState, 
            strAttType1Name, strAttType2Name, strAttType3Name, strAttType4Name, strAttType5Name, 
            ref strDatabaseToken, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        // The token is cleared on failure, so a caller that stores strDatabaseToken after a failed
        // call stores an empty string instead of the value it passed in.
        strDatabaseToken = "";
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Returns Support Status
    /// </summary>
    /// <param name="strWELVANIXAccountID"></param>
    /// <param name="strCustomerWebToken"></param>
    /// <param name="intProductType"></param>
    /// <param name="strVersionNumber"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int CanCustomerDownloadThisProductVersion(string strWELVANIXAccountID, string strCustomerWebToken, int intProductType,
      string strVersionNumber, ref string strError)
    {
      // The result is the service's int passed through, with Failed (0) on any local exception;
      // the version check itself happens on the service side.
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.CanCustomerDownloadThisProductVersion(strWELVANIXAccountID, strCustomerWebToken, intProductType, strVersionNumber, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Returns database status
    /// </summary>
    /// <param name="strDatabaseWebToken"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int CheckDatabaseStatus(string strCustomerWebToken, string strDatabaseWebToken, ref bool bIsInactive, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.CheckDatabaseStatus(strCustomerWebToken, strDatabaseWebToken, ref bIsInactive, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        // On failure the flag is forced to false, which also means "active", so callers must check
        // the return code before trusting bIsInactive.
        bIsInactive = false;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Deactivates a church database
    /// </summary>
    /// <param name="strDatabaseWebToken"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int DeactivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Mirrors ActivateDatabase with the same two tokens. Only the service decides what
          // deactivation changes.
          iRsp = ctsws.DeactivateDatabase(strCustomerWebToken, strDatabaseWebToken, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Returns Support Status
    /// </summary>
    /// <param name="strCPHARAccount"></param>
    /// <param name="strCustomerWebToken"></param>
    /// <param name="dteContractEndDate"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int CheckSupportContractStatus(string strCPHARAccount, string strCustomerWebToken, ref DateTime dteContractEndDate, ref string strError)
    {
      try
      {
        // ServicePointManager is static, so this callback applies to every HTTPS connection the
        // process opens while it is set, not only to this proxy. It is installed before the proxy
        // is created so that the TLS handshake of this call goes through MyCertValidationCb01.
        System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(MyCertValidationCb01);

        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.CheckSupportContractStatus(strCPHARAccount, strCustomerWebToken, ref dteContractEndDate, ref strError);
        }

        // Setting the callback back to null after a successful call restores the platform's
        // default certificate validation for the rest of the process.
        System.Net.ServicePointManager.ServerCertificateValidationCallback = null;
        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        // The fallback end date is 1 January 1900. Because day and month are both 01, the current
        // culture's date order cannot change which date "01/01/1900" parses to.
        dteContractEndDate = Convert.ToDateTime("01/01/1900");
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Tests the certificate against the name of the Ixnenor Publishing House
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="certificate"></param>
    /// <param name="chain"></param>
    /// <param name="sslPolicyErrors"></param>
    /// <returns></returns>
    private static bool MyCertValidationCb01(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            System.Security.Cryptography.X509Certificates.X509Chain chain,
            System.Net.Security.SslPolicyErrors sslPolicyErrors)
    {
      // Any platform-detected problem, such as a name mismatch or an untrusted chain, rejects the
      // certificate before the subject checks or the prompt. The prompt is therefore reached only
      // for certificates that already pass validation but carry neither expected subject.
      if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None)
        return false;

      // Both sides are upper-cased, so the match ignores case, but it is still a plain substring
      // test. The subject must contain the organization, locality and state parts adjacent, in
      // this order, with exactly these ", " separators. A switch on a bool with only a true case
      // falls through when the test is false.
      switch (certificate.Subject.ToString().ToUpper().Contains("O=Ixnenor Publishing House, L=Sample City, S=Sample State".ToUpper()))
      {
        case true:
        {
          return true;
        }
      }

      // The second accepted form is a CN substring, checked the same case-insensitive way, for a
      // certificate that does not carry the organization fields above.
      switch (certificate.Subject.ToString().ToUpper().Contains("CN=webservice.example".ToUpper()))
      {
        case true:
        {
          return true;
        }
      }

      // Shows a modal Yes/No box that blocks the request until the user answers. No rejects the
      // certificate and fails the call; Yes accepts this certificate for this handshake only,
      // since nothing is remembered.
      if (MessageBox.Show("Certificate does not match Ixnenor Publishing House as it is = " + certificate.Subject.ToString(), "Accept this certificate?", MessageBoxButtons.YesNo) == DialogResult.No)
        return false;
      else
        return true;
    }

    /// <summary>
    /// Creates the web service proxy
    /// </summary>
    /// <returns></returns>
    public SSWS.SSWebServiceClient CreateSSWSProxy()
    {
      // Public, so callers may also build a proxy directly. Such a caller then owns its disposal
      // and gets null, not an exception, when setup fails.
      try
      {
        // The address comes from the SSWebServiceAddress setting, whose default is
        // mucProductionServer. A value configured for the application replaces the default without
        // a rebuild.
        EndpointAddress endpointAddress = new EndpointAddress(Properties.Settings.Default.SSWebServiceAddress);
        // Only an "https" scheme selects transport security. The field is overwritten on every
        // call, so it always reflects the last proxy created.
        this.mbUseHTTPS = endpointAddress.Uri.Scheme == Uri.UriSchemeHttps;
        if (this.mbUseHTTPS)
        {
          // Caps messages at 250000 bytes. A reply larger than that, such as a big batch-detail
          // XML, fails, and the wrapper's catch reports it as Failed. MaxBufferSize is set to the
          // same value because buffered transfer on BasicHttpBinding requires the two to be equal.
          int iMaxMessageSize = 250000;
          BasicHttpBinding httpBinding = new BasicHttpBinding(BasicHttpSecurityMode.Transport);
          httpBinding.MaxReceivedMessageSize = iMaxMessageSize;
          httpBinding.MaxBufferSize = iMaxMessageSize;
          httpBinding.MaxBufferPoolSize = iMaxMessageSize;

          return new SSWS.SSWebServiceClient(httpBinding, endpointAddress);
        }
        else
        {
          // The plain binding keeps the library defaults, including a 65536-byte limit on received
          // messages. A reply of 100000 bytes therefore fits over HTTPS here but not over plain
          // HTTP.
          return new SSWS.SSWebServiceClient(new BasicHttpBinding(), endpointAddress);
        }
      }
      catch (Exception ex)
      {
        // Any setup error, such as a malformed address in settings, returns null instead of
        // throwing. The calling wrapper then fails on its first use of the proxy and returns
        // Failed with that error.
        return null;
      }
    }

    /// <summary>
    /// Saves UPDATEINST and DOWNLOADINST XML to the cloud after a church has been registered
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdateChurchInformation(ref string strXML, ref string strError)
    {
      // strXML is passed by ref, so the service may send back a changed XML string in place of the
      // one sent. The caller should read strXML again after the call.
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.UpdateChurchInformation(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves ATTENDANCEEVENT XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdateAttendanceEvents(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        // Same round trip as UpdateChurchInformation, sending the XML to the
        // UpdateAttendanceEvents operation.
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.UpdateAttendanceEvents(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves FUNDS XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdateContributionFunds(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        // Same round trip, sending the XML to UpdateContributionFunds. A failure returns Failed
        // and leaves strXML as it was when the exception occurred.
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.UpdateContributionFunds(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves ATTENDANCEEVENTENROLLEE XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdateEventEnrollees(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        // Same round trip, sending the XML to UpdateEventEnrollees.
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          iRsp = ctsws.UpdateEventEnrollees(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Deletes all contributors
    /// </summary>
    /// <param name="strDatabaseWebToken"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int DeleteContributorsForDatabase(string strDatabaseWebToken, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Takes only the database token, no XML. The service alone decides which contributor
          // records the token selects.
          iRsp = ctsws.DeleteContributorsForDatabase(strDatabaseWebToken, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves INDIV XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdateContributors(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Same ref-XML round trip as the other update calls, sent to UpdateContributors.
          iRsp = ctsws.UpdateContributors(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves PEOPLE XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdatePeople(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Same ref-XML round trip, sent to UpdatePeople.
          iRsp = ctsws.UpdatePeople(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves USERSECURITY XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int UpdateUserSecurity(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Same ref-XML round trip, sent to UpdateUserSecurity.
          iRsp = ctsws.UpdateUserSecurity(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Saves WHOLETABLE XML to the cloud 
    /// </summary>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int ProcessRecordDeletions(ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // The XML for this call is sent to ProcessRecordDeletions, even though the summary above
          // describes it as saving table XML.
          iRsp = ctsws.ProcessRecordDeletions(ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Sets Sync Date on Attendance Batch after it has been syncd
    /// </summary>
    /// <param name="strDatabaseWebToken"></param>
    /// <param name="intWebBatchID"></param>
    /// <param name="dteSyncDateTime"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int SetAttendanceBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Passes the batch id and timestamp through unchanged, and the DateTime keeps its Kind
          // as the caller built it.
          iRsp = ctsws.SetAttendanceBatchSyncDate(strDatabaseWebToken, intWebBatchID, dteSyncDateTime, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Sets Sync Date on Offering Batch after it has been syncd
    /// </summary>
    /// <param name="strDatabaseWebToken"></param>
    /// <param name="intWebBatchID"></param>
    /// <param name="dteSyncDateTime"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int SetOfferingBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // The offering counterpart of SetAttendanceBatchSyncDate, with the same arguments and
          // result handling.
          iRsp = ctsws.SetOfferingBatchSyncDate(strDatabaseWebToken, intWebBatchID, dteSyncDateTime, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Will be used to retrieve a list of Attendance batches from SSWebTools based on the criteria passed
    /// </summary>
    /// <param name="bytVersion"></param>
    /// <param name="strChurchDatabaseToken"></param>
    /// <param name="intWhichBatches"></param>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int GetAttendanceBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // bytVersion and intWhichBatches are forwarded as given, with no local range check. The
          // list comes back only through strXML.
          iRsp = ctsws.GetAttendanceBatchListXML(bytVersion, strChurchDatabaseToken, intWhichBatches, ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Will be used to retrieve an xml document containing the attendance batch, events, and attendees from SSWebTools based on the specific batch requested
    /// </summary>
    /// <param name="bytVersion"></param>
    /// <param name="strChurchDatabaseToken"></param>
    /// <param name="intWebBatchID"></param>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int GetAttendanceBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Asks for a single batch by intWebBatchID. The reply goes into strXML and is subject to
          // the binding's message size limit.
          iRsp = ctsws.GetAttendanceBatchDetailXML(bytVersion, strChurchDatabaseToken, intWebBatchID, ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Will be used to retrieve a list of Offering batches from SSWebTools based on the criteria passed
    /// </summary>
    /// <param name="bytVersion"></param>
    /// <param name="strChurchDatabaseToken"></param>
    /// <param name="intWhichBatches"></param>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int GetOfferingBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Offering counterpart of GetAttendanceBatchListXML, with the same pass-through of
          // version and selection.
          iRsp = ctsws.GetOfferingBatchListXML(bytVersion, strChurchDatabaseToken, intWhichBatches, ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    /// <summary>
    /// Will be used to retrieve an xml document containing the offering batch, funds, and individuals from SSWebTools based on the specific batch requested
    /// </summary>
    /// <param name="bytVersion"></param>
    /// <param name="strChurchDatabaseToken"></param>
    /// <param name="intWebBatchID"></param>
    /// <param name="strXML"></param>
    /// <param name="strError"></param>
    /// <returns></returns>
    public int GetOfferingBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError)
    {
      try
      {
        int iRsp = (int)WebToolsReturnValues.Failed;
        using (SSWS.SSWebServiceClient ctsws = this.CreateSSWSProxy())
        {
          // Offering counterpart of GetAttendanceBatchDetailXML, with the batch reply likewise
          // returned in strXML.
          iRsp = ctsws.GetOfferingBatchDetailXML(bytVersion, strChurchDatabaseToken, intWebBatchID, ref strXML, ref strError);
        }

        return iRsp;
      }
      catch (Exception ex)
      {
        strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
        return (int)WebToolsReturnValues.Failed;
      }
    }

    #region Implementation of IDisposable

    /// <summary>
    /// Dispose
    /// </summary>
    public void Dispose()
    {
      // Standard dispose pattern. SuppressFinalize stops the finalizer from running again once
      // disposal has been done explicitly.
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Destructor
    /// </summary>
    ~SSWebTools()
    {
      // The finalizer passes false, so only unmanaged cleanup would run here, never managed
      // members.
      this.Dispose(false);
    }

    #endregion

    /// <summary>
    /// Guards against repeated disposal. It is set only after the body runs, so a second Dispose
    /// call does nothing.
    /// </summary>
    private bool mbIsDisposed;
    protected virtual void Dispose(bool bDisposing)
    {
      // Nothing is held to release, because each wrapper disposes its own proxy. The method only
      // marks the instance as disposed.
      if (this.mbIsDisposed) return;
      // Free any unmanaged resources here.

      this.mbIsDisposed = true;
    }

    /// <summary>
    /// Must stay a compile-time const, because the settings class uses it inside an attribute as
    /// the default address. gucSSWebService is the same value under another name.
    /// </summary>
    public const string mucProductionServer = "https://webservice.example/SSWebService.svc";
    public const string gucSSWebService = mucProductionServer;

  }
}
