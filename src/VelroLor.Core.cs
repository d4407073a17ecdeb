/*
 * Defines the item and collection types that the facade's calls take and give back, and passes
 * most web service work to one SSWebTools instance. All the collections share CursorCollection,
 * which keeps a single cursor moved by MoveNext and Reset, so a walk started in one place moves
 * that cursor for every other user of the same collection. The status codes and most Web_ calls go
 * straight through to mWebTools. Four Web_ calls instead open a fresh service proxy for each call
 * and turn any exception into text. The two form calls show a modal form and give back its result,
 * and the hash and machine-name helpers stand alone.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace BririMex
{
    /// <summary>
    /// The facade that the host program creates: the item and collection types of its calls, the
    /// status codes and the Web_ versions of the web service calls.
    /// </summary>
    public partial class VelroLor : IVelroLor
    {
        /// <summary>
        /// The cursor shared by the collections of the facade: MoveNext, Current and Reset walk the
        /// items, Item takes a zero-based position.
        /// </summary>
        public class CursorCollection<T> where T : class
        {
            /// <summary>
            /// Items are stored untyped. Add accepts only T, which is what lets Item cast each
            /// entry back to T.
            /// </summary>
            private ArrayList mItems = new ArrayList();
            /// <summary>
            /// -1 means the cursor sits before the first item, so MoveNext must run before Current
            /// gives anything.
            /// </summary>
            private int mintPosition = -1;

            /// <summary>
            /// Adding does not move the cursor, so an item added during a walk is reached once the
            /// walk gets to its position.
            /// </summary>
            public void Add(T obj) { mItems.Add(obj); }
            /// <summary>
            /// Clear also resets the cursor, so a walk over the refilled collection starts at the
            /// first item.
            /// </summary>
            public void Clear() { mItems.Clear(); Reset(); }
            /// <summary>
            /// Count is a method here, not a property, and it counts every item whatever the
            /// cursor's position.
            /// </summary>
            public int Count() { return mItems.Count; }
            /// <summary>
            /// Gives the internal list itself rather than a copy. A foreach over it leaves the
            /// cursor alone, and any change made through it changes the collection.
            /// </summary>
            public ArrayList GetEnumerator() { return mItems; }
            public object Current
            {
                // Null before the first MoveNext and after MoveNext has passed the end. With two
                // items, MoveNext gives true, true, false, which leaves the position at 2 and
                // Current null.
                get { return (mintPosition >= 0 && mintPosition < mItems.Count) ? mItems[mintPosition] : null; }
            }
            /// <summary>
            /// Zero-based and independent of the cursor; a position outside 0 to Count()-1 throws
            /// from the ArrayList.
            /// </summary>
            public T Item(int intPos) { return (T)mItems[intPos]; }
            /// <summary>
            /// The position is incremented before the test, so every call moves the cursor, even
            /// past the end. It stays past the end until Reset or Clear.
            /// </summary>
            public bool MoveNext() { return ++mintPosition < mItems.Count; }
            public void Reset() { mintPosition = -1; }
        }

        /// <summary>
        /// Every string property starts as "", so an item read from an answer that lacks an element
        /// holds "" rather than null.
        /// </summary>
        public class MemberCallerContact : IMemberCallerContact
        {
            public string Description { get; set; } = "";
            public string PhoneNumber { get; set; } = "";
        }
        /// <summary>
        /// Adds nothing to CursorCollection; it exists to carry the collection interface.
        /// </summary>
        public class MemberCallerContactCollection : CursorCollection<MemberCallerContact>, IMemberCallerContactCollection { }

        /// <summary>
        /// ReadMemberCallerItem fills these by reflection from the elements of the same names, so
        /// renaming a property changes which element it reads.
        /// </summary>
        public class MemberCallerCallList : IMemberCallerCallList
        {
            public string ListDescription { get; set; } = "";
            public string ListID { get; set; } = "";
            public string ListName { get; set; } = "";
            public string ListSize { get; set; } = "";
        }
        public class MemberCallerCallListCollection : CursorCollection<MemberCallerCallList>, IMemberCallerCallListCollection { }

        /// <summary>
        /// Also filled by name through ReadMemberCallerItem from the Account element of the answer.
        /// </summary>
        public class MemberCallerAccountInfo : IMemberCallerAccountInfo
        {
            public string AccountID { get; set; } = "";
            public string Address1 { get; set; } = "";
            public string Address2 { get; set; } = "";
            public string City { get; set; } = "";
            public string Email { get; set; } = "";
            public string FirstName { get; set; } = "";
            public string LastName { get; set; } = "";
            public string PhoneNumber { get; set; } = "";
            public string State { get; set; } = "";
            public string Zip { get; set; } = "";
        }

        /// <summary>
        /// VancoReadErrors fills this from the ErrorCode and ErrorDescription children of each
        /// Error.
        /// </summary>
        public class VancoError : IVancoError
        {
            public string ErrorCode { get; set; } = "";
            public string ErrorMessage { get; set; } = "";
        }

        /// <summary>
        /// Every value is kept as the text it was read as, with no parsing of dates or amounts. A
        /// field that VancoLoadOfferingsFromXML cannot find keeps its "".
        /// </summary>
        public class VancoOffering : IVancoOffering
        {
            public string AccountType { get; set; } = "";
            public string CCAuthDesc { get; set; } = "";
            public string CCStatus { get; set; } = "";
            public string Credit { get; set; } = "";
            public string CustomerID { get; set; } = "";
            public string CustomerRef { get; set; } = "";
            public string DepositDate { get; set; } = "";
            public string FundAmount { get; set; } = "";
            public string FundID { get; set; } = "";
            public string FundName { get; set; } = "";
            public string FundNote { get; set; } = "";
            public string FundTransactionFee { get; set; } = "";
            public string PaymentMethodRef { get; set; } = "";
            public string ProcessDate { get; set; } = "";
            public string ReturnCode { get; set; } = "";
            public string SettlementDate { get; set; } = "";
            public string TransactionRef { get; set; } = "";
        }
        public class VancoOfferingCollection : CursorCollection<VancoOffering>, IVancoOfferingCollection { }

        /// <summary>
        /// One instance per facade, created along with it. The status codes and every pass-through
        /// call share it, and it makes the proxies for the four direct calls.
        /// </summary>
        private readonly SSWebTools mWebTools = new SSWebTools();

        /// <summary>
        /// Each code is read from mWebTools on every get rather than stored here, so these values
        /// always match those of its SSWebTools.
        /// </summary>
        public short W_CustomerAccountNotFound { get { return mWebTools.W_CustomerAccountNotFound; } }
        public short W_DatabaseAlreadyRegistered { get { return mWebTools.W_DatabaseAlreadyRegistered; } }
        public short W_DatabaseFoundUnderDifferentAccount { get { return mWebTools.W_DatabaseFoundUnderDifferentAccount; } }
        public short W_Failed { get { return mWebTools.W_Failed; } }
        public short W_Success { get { return mWebTools.W_Success; } }
        public short W_SupportActive { get { return mWebTools.W_SupportActive; } }
        public short W_SupportContractNotFound { get { return mWebTools.W_SupportContractNotFound; } }
        public short W_SupportExpired { get { return mWebTools.W_SupportExpired; } }
        public short W_TooManyActiveDatabases { get { return mWebTools.W_TooManyActiveDatabases; } }

        /// <summary>
        /// This call and the pass-through calls after it hand their arguments and ref results
        /// straight to mWebTools and return its result unchanged. Nothing is caught here, so an
        /// exception from mWebTools reaches the caller.
        /// </summary>
        public int Web_ActivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError)
        {
            return mWebTools.ActivateDatabase(strCustomerWebToken, strDatabaseWebToken, ref strError);
        }

        public int Web_CanCustomerDownloadThisProductVersion(string strWELVANIXAccountID, string strCustomerWebToken, int intProductType, string strVersionNumber, ref string strError)
        {
            return mWebTools.CanCustomerDownloadThisProductVersion(strWELVANIXAccountID, strCustomerWebToken, intProductType, strVersionNumber, ref strError);
        }

        public int Web_CheckDatabaseStatus(string strCustomerWebToken, string strDatabaseWebToken, ref bool bIsInactive, ref string strError)
        {
            return mWebTools.CheckDatabaseStatus(strCustomerWebToken, strDatabaseWebToken, ref bIsInactive, ref strError);
        }

        public int Web_CheckSupportContractStatus(string strCPHARAccount, string strCustomerWebToken, ref DateTime dteContractEndDate, ref string strError)
        {
            return mWebTools.CheckSupportContractStatus(strCPHARAccount, strCustomerWebToken, ref dteContractEndDate, ref strError);
        }

        public int Web_DeactivateDatabase(string strCustomerWebToken, string strDatabaseWebToken, ref string strError)
        {
            return mWebTools.DeactivateDatabase(strCustomerWebToken, strDatabaseWebToken, ref strError);
        }

        public int Web_GetAttendanceBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError)
        {
            return mWebTools.GetAttendanceBatchListXML(bytVersion, strChurchDatabaseToken, intWhichBatches, ref strXML, ref strError);
        }

        public int Web_GetAttendanceBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError)
        {
            return mWebTools.GetAttendanceBatchDetailXML(bytVersion, strChurchDatabaseToken, intWebBatchID, ref strXML, ref strError);
        }

        public int Web_GetOfferingBatchListXML(byte bytVersion, string strChurchDatabaseToken, int intWhichBatches, ref string strXML, ref string strError)
        {
            return mWebTools.GetOfferingBatchListXML(bytVersion, strChurchDatabaseToken, intWhichBatches, ref strXML, ref strError);
        }

        public int Web_GetOfferingBatchDetailXML(byte bytVersion, string strChurchDatabaseToken, int intWebBatchID, ref string strXML, ref string strError)
        {
            return mWebTools.GetOfferingBatchDetailXML(bytVersion, strChurchDatabaseToken, intWebBatchID, ref strXML, ref strError);
        }

        /// <summary>
        /// The only pass-through that gives a bool rather than a code. The contract state comes
        /// back through the two ref flags and the end date.
        /// </summary>
        public bool Web_RegisterCustomerAccount(string strCPHARAccount, string strOrderOrInvoiceNumber, ref bool bSupportIsActive, ref bool bNoSupportContractFound, ref DateTime dteContractEndDate, ref string strCustomerWebToken, ref string strError)
        {
            return mWebTools.RegisterCustomerAccount(strCPHARAccount, strOrderOrInvoiceNumber, ref bSupportIsActive, ref bNoSupportContractFound, ref dteContractEndDate, ref strCustomerWebToken, ref strError);
        }

        public int Web_RegisterDatabase(string strCustomerWebToken, string strChurchDatabaseID, string strChurchName, string strChurchCity, string strChurchState, string strAttType1Name, string strAttType2Name, string strAttType3Name, string strAttType4Name, string strAttType5Name, ref string strDatabaseToken, ref string strError)
        {
            return mWebTools.RegisterDatabase(strCustomerWebToken, strChurchDatabaseID, strChurchName, strChurchCity, strChurchState, strAttType1Name, strAttType2Name, strAttType3Name, strAttType4Name, strAttType5Name, ref strDatabaseToken, ref strError);
        }

        public int Web_SetAttendanceBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
        {
            return mWebTools.SetAttendanceBatchSyncDate(strDatabaseWebToken, intWebBatchID, dteSyncDateTime, ref strError);
        }

        public int Web_SetOfferingBatchSyncDate(string strDatabaseWebToken, int intWebBatchID, DateTime dteSyncDateTime, ref string strError)
        {
            return mWebTools.SetOfferingBatchSyncDate(strDatabaseWebToken, intWebBatchID, dteSyncDateTime, ref strError);
        }

        public int Web_UpdatePeople(ref string strXML, ref string strError)
        {
            return mWebTools.UpdatePeople(ref strXML, ref strError);
        }

        // The four calls below have no counterpart in SSWebTools, so they go through its proxy.
        public string Web_GetWebServiceVersion()
        {
            // A new proxy is made and disposed for each call, so no connection state carries over
            // from one call to the next.
            try
            {
                using (SSWS.SSWebServiceClient ctsws = mWebTools.CreateSSWSProxy())
                {
                    return ctsws.GetWebServiceVersion();
                }
            }
            catch (Exception ex)
            {
                // A failure comes back in the same string a version would, as this method's name,
                // ": " and the message. Callers can tell the two apart only by the text.
                return System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
            }
        }

        public bool Web_GetCurrentProductVersionAndSP(string strProductType, ref string strLatestProductVersion, ref string strLatestServicePackVersion, ref string strError)
        {
            try
            {
                using (SSWS.SSWebServiceClient ctsws = mWebTools.CreateSSWSProxy())
                {
                    return ctsws.GetCurrentProductVersionAndServicePack(strProductType, ref strLatestProductVersion, ref strLatestServicePackVersion, ref strError);
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from making the proxy or from the call, overwrites
                // strError with the method name and message and gives false.
                strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
                return false;
            }
        }

        public bool Web_InsertCustomerActivity(string strCustomerWebToken, short siActionID, DateTime dteActionDate, string strActionDescription, string strUserID, string strMachineName, ref string strError)
        {
            try
            {
                using (SSWS.SSWebServiceClient ctsws = mWebTools.CreateSSWSProxy())
                {
                    return ctsws.InsertCustomerActivity(strCustomerWebToken, siActionID, dteActionDate, strActionDescription, strUserID, strMachineName, ref strError);
                }
            }
            catch (Exception ex)
            {
                strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
                return false;
            }
        }

        public bool Web_InsertErrorReport(string strCustomerWebToken, string strChurchDatabaseToken, string strServicePackVersion, DateTime dteErrorDate, string strErrorNumber, string strErrorText, int intErrorLine, string strRoutineName, string strErrorModule, string strModuleVersion, int intProductEdition, string strUserID, string strMachineName, string strExtraData, ref string strError)
        {
            try
            {
                using (SSWS.SSWebServiceClient ctsws = mWebTools.CreateSSWSProxy())
                {
                    return ctsws.InsertErrorReport(strCustomerWebToken, strChurchDatabaseToken, strServicePackVersion, dteErrorDate, strErrorNumber, strErrorText, intErrorLine, strRoutineName, strErrorModule, strModuleVersion, intProductEdition, strUserID, strMachineName, strExtraData, ref strError);
                }
            }
            catch (Exception ex)
            {
                strError = System.Reflection.MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Runs the upload form and gives its outcome as text.
        /// </summary>
        public string Web_CallTransmitTheDataProcedureForm(string sGuid, string sTables2Process, string sAccessDB, string strDLL, int intStrt, int intEnd, string strVisitorTypes, string xmlLocation, byte bDebuggingFlag)
        {
            // A new form is made for each call and used only through ITransmitClass. Its result,
            // whatever its type, is turned into text with ToString.
            ITransmitClass transmit = new TransmitDataForm();
            return transmit.CallTransmitTheDataProcedureForm(sGuid, sTables2Process, sAccessDB, strDLL, intStrt, intEnd, strVisitorTypes, xmlLocation, bDebuggingFlag).ToString();
        }

        /// <summary>
        /// Runs the receive form and gives its status text: the batches received of each kind, or
        /// the error that stopped it.
        /// </summary>
        public string Web_CallReceiveTheDataProcedureForm(string sGuid, string sProcessToRun, int iBatchesToRetrieve, byte bDebuggingFlag, string sAccessDB, string sWorkDBLocation)
        {
            // The using block disposes the form once ShowDialog returns. strStatus is read before
            // that happens.
            using (ReceiveDataForm frm = new ReceiveDataForm(sGuid, sProcessToRun, iBatchesToRetrieve, bDebuggingFlag, sWorkDBLocation))
            {
                frm.ShowDialog();
                return frm.strStatus;
            }
        }

        /// <summary>
        /// Hashes a file, or with bolIsFileFlag false the string itself, and gives the hash as
        /// lower-case hex.
        /// </summary>
        public string GetHashValueForFile(string strFileName, bool bolIsFileFlag = true, string strHashAlgorithm = "MD5")
        {
            // HashAlgorithm.Create looks the algorithm up by name, such as "SHA256". A name it
            // does not know gives null, and the ComputeHash call below then throws.
            using (HashAlgorithm hash = HashAlgorithm.Create(strHashAlgorithm))
            {
                byte[] bytHash;
                // The file is read as a stream and closed once it is hashed. In string mode the
                // text is hashed as its UTF-8 bytes, so the same text always gives the same hash.
                if (bolIsFileFlag)
                    using (FileStream fs = File.OpenRead(strFileName))
                        bytHash = hash.ComputeHash(fs);
                else
                    bytHash = hash.ComputeHash(Encoding.UTF8.GetBytes(strFileName));
                StringBuilder sb = new StringBuilder();
                // x2 writes each byte as two lower-case hex digits, padding with a zero: byte 10
                // gives "0a". MD5's 16 bytes therefore give 32 characters.
                foreach (byte b in bytHash)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public string GetMachineName()
        {
            // The NetBIOS name of the local computer, as the system reports it.
            return Environment.MachineName;
        }
    }
}
