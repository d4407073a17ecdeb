/*
 * Wraps each payment-service call in the VancoWS envelope, posts it, and turns the Error elements
 * of the answer into one message. Callers get either an answer document free of errors, or null
 * with the reasons. VancoGetFundHistory gives back the whole answer text, which is the
 * /VancoWS/Response shape that VancoLoadOfferingsFromXML splits into one offering per fund. The
 * people calls share UniteSend, which gives back the body and the HTTP status as text whether the
 * server accepted the request or refused it.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml;

namespace BririMex
{
    /// <summary>
    /// Online giving (the Vanco payment service: XML posted to its test or live address) and the
    /// Unite people calls (JSON over HTTP to the address, with the token, that the caller gives).
    /// </summary>
    public partial class VelroLor
    {
        /// <summary>
        /// Lets VancoReadErrors give back errors through the same cursor as the other collections.
        /// </summary>
        public class VancoErrorCollection : CursorCollection<VancoError>, IVancoErrorCollection { }

        /// <summary>
        /// Posts one request to the Vanco service and gives its answer. When the call fails or the
        /// answer holds errors, their text comes back through strErrorMsg and the answer is null.
        /// </summary>
        private XmlDocument VancoRequest(string strRequestType, string strSessionID, bool bIsTest, out string strErrorMsg, params string[] strNamesAndValues)
        {
            XmlDocument xdRequest = new XmlDocument();
            // The skeleton is fixed, so each SelectSingleNode below always finds its node. Setting
            // InnerText escapes any markup in the values.
            xdRequest.LoadXml("<VancoWS><Auth><RequestType /><SessionID /></Auth><Request><RequestVars /></Request></VancoWS>");
            xdRequest.SelectSingleNode("/VancoWS/Auth/RequestType").InnerText = strRequestType;
            xdRequest.SelectSingleNode("/VancoWS/Auth/SessionID").InnerText = strSessionID;
            XmlNode xnVars = xdRequest.SelectSingleNode("/VancoWS/Request/RequestVars");
            // Arguments are read as name, value pairs: "UserID", id, "Password", pw becomes
            // <UserID> and <Password>. An odd count throws at the missing value, and each name
            // must be a valid XML element name.
            for (int i = 0; i < strNamesAndValues.Length; i += 2)
                xnVars.AppendChild(xdRequest.CreateElement(strNamesAndValues[i])).InnerText = strNamesAndValues[i + 1];

            XmlDocument xdAnswer = new XmlDocument();
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.Encoding = Encoding.UTF8;
                    wc.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                    // bIsTest picks the test or the live address from the settings, and
                    // UploadString without a method posts. An answer that is not XML fails LoadXml
                    // and is reported the same way as a failed call.
                    xdAnswer.LoadXml(wc.UploadString(bIsTest ? Properties.Settings.Default.VancoTestAddress : Properties.Settings.Default.VancoLiveAddress, xdRequest.OuterXml));
                }
            }
            catch (Exception ex)
            {
                strErrorMsg = strRequestType + ": " + ex.Message;
                return null;
            }

            VancoErrorCollection colErrors = VancoReadErrors(xdAnswer);
            StringBuilder sbErrors = new StringBuilder();
            // The collection is new, so its cursor starts before the first error and this loop
            // reads every error once.
            while (colErrors.MoveNext())
            {
                VancoError objError = (VancoError)colErrors.Current;
                sbErrors.AppendLine(objError.ErrorCode + ": " + objError.ErrorMessage);
            }
            strErrorMsg = sbErrors.ToString().TrimEnd();
            // The answer is given only when it holds no errors. With errors E1 and E2, strErrorMsg
            // is "E1: text", a newline, then "E2: text", and the last newline is trimmed.
            return colErrors.Count() == 0 ? xdAnswer : null;
        }

        private VancoErrorCollection VancoReadErrors(XmlDocument xdAnswer)
        {
            VancoErrorCollection colErrors = new VancoErrorCollection();
            // An Error that lacks either child gives "" for that field instead of throwing.
            foreach (XmlNode xnError in xdAnswer.SelectNodes("/VancoWS/Response/Errors/Error"))
                colErrors.Add(new VancoError { ErrorCode = xnError["ErrorCode"]?.InnerText ?? "", ErrorMessage = xnError["ErrorDescription"]?.InnerText ?? "" });
            return colErrors;
        }

        public string VancoGetSessionID(string strUserID, string strPassword, out string strErrorMsg, bool bIsTest)
        {
            // Login is the one request sent without a session ID.
            XmlDocument xdAnswer = VancoRequest("Login", "", bIsTest, out strErrorMsg, "UserID", strUserID, "Password", strPassword);
            // Gives "" when the request failed, held errors, or had no SessionID element;
            // strErrorMsg then holds the reason, if any.
            return xdAnswer?.SelectSingleNode("/VancoWS/Response/SessionID")?.InnerText ?? "";
        }

        public string VancoGetFundHistory(string strClientID, string strSessionID, string strFromDate, string strToDate, out string strErrorMsg, bool bIsTest)
        {
            XmlDocument xdAnswer = VancoRequest("FundHistory", strSessionID, bIsTest, out strErrorMsg, "ClientID", strClientID, "FromDate", strFromDate, "ToDate", strToDate);
            // Gives the whole answer as text, or "" on failure.
            return xdAnswer?.OuterXml ?? "";
        }

        /// <summary>
        /// One offering per Fund of each Transaction: each field is read from the Fund's element of
        /// the same name, else from the Transaction's. What is missing is named in strErrorMsg.
        /// </summary>
        public VancoOfferingCollection VancoLoadOfferingsFromXML(string strXML, out string strErrorMsg)
        {
            VancoOfferingCollection colOfferings = new VancoOfferingCollection();
            XmlDocument xdHistory = new XmlDocument();
            try
            {
                // Only malformed XML is caught. It gives an empty collection, with the parser's
                // message as strErrorMsg.
                xdHistory.LoadXml(strXML);
            }
            catch (XmlException ex)
            {
                strErrorMsg = ex.Message;
                return colOfferings;
            }

            StringBuilder sbErrors = new StringBuilder();
            // A missing Transactions element is reported but stops nothing; the loop simply finds
            // no transactions.
            if (xdHistory.SelectSingleNode("/VancoWS/Response/Transactions") == null)
                sbErrors.AppendLine("No Transactions element");
            int intTransaction = 0;
            foreach (XmlNode xnTransaction in xdHistory.SelectNodes("/VancoWS/Response/Transactions/Transaction"))
            {
                // Counted from 1, so the messages name transactions as a reader counts them.
                intTransaction++;
                XmlNodeList xnlFunds = xnTransaction.SelectNodes("Funds/Fund");
                if (xnlFunds.Count == 0)
                    sbErrors.AppendLine("Transaction " + intTransaction + ": no Fund");
                foreach (XmlNode xnFund in xnlFunds)
                {
                    VancoOffering objOffering = new VancoOffering();
                    foreach (PropertyInfo pi in typeof(IVancoOffering).GetProperties())
                    {
                        // A Fund's own element wins over the Transaction's element of the same
                        // name. For example, a Transaction with two Funds gives two offerings that
                        // share its TransactionRef, each with its own FundAmount. A field found in
                        // neither keeps "" and is reported once for each Fund.
                        XmlNode xnField = xnFund[pi.Name] ?? xnTransaction[pi.Name];
                        if (xnField == null)
                            sbErrors.AppendLine("Transaction " + intTransaction + ": no " + pi.Name);
                        else
                            pi.SetValue(objOffering, xnField.InnerText);
                    }
                    // Added even when fields were missing, so the count of offerings always equals
                    // the count of Funds.
                    colOfferings.Add(objOffering);
                }
            }
            strErrorMsg = sbErrors.ToString().TrimEnd();
            return colOfferings;
        }

        public string UniteGetPeople(string strUniteURL, string strUniteToken, int intPersonID, ref string strReturnCode)
        {
            // The trailing slash is trimmed first, so both "api/people" and "api/people/" with ID
            // 42 become "api/people/42".
            return UniteSend("GET", strUniteURL.TrimEnd('/') + "/" + intPersonID, strUniteToken, null, ref strReturnCode);
        }

        public string UnitePutPeople(string strUniteURL, string strUniteToken, string strData, ref string strReturnCode)
        {
            // The data goes to the URL as given, sent as the JSON body.
            return UniteSend("PUT", strUniteURL, strUniteToken, strData, ref strReturnCode);
        }

        /// <summary>
        /// Sends one request to Unite and gives the body of its answer, with the HTTP status as
        /// strReturnCode ("0" and the error text when no answer came).
        /// </summary>
        private string UniteSend(string strMethod, string strURL, string strToken, string strData, ref string strReturnCode)
        {
            HttpWebResponse response;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURL);
                request.Method = strMethod;
                request.Accept = "application/json";
                request.Headers[HttpRequestHeader.Authorization] = "Bearer " + strToken;
                // GET passes null data, so no body or content type is sent.
                if (strData != null)
                {
                    byte[] bytData = Encoding.UTF8.GetBytes(strData);
                    request.ContentType = "application/json; charset=utf-8";
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(bytData, 0, bytData.Length);
                }
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            catch (Exception ex)
            {
                // "0" marks a call that never got a response, such as a bad URL or an unreachable
                // host, and the message stands in for the body.
                strReturnCode = "0";
                return ex.Message;
            }
            using (response)
            using (StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // The numeric status as text, such as "200" or "404".
                strReturnCode = ((int)response.StatusCode).ToString();
                return sr.ReadToEnd();
            }
        }
    }
}
