// Stands in for the Vanco online giving (payment) service at /vanco: a login with the user and
// password given at start (--vanco-user U --vanco-password P) gives a session, and the fund history
// of a client for a date range needs one. It holds no gifts until they are added (below), in memory.
//
// Requests, POSTed as XML to /vanco:
//   <VancoWS><Auth><RequestType>Login</RequestType><SessionID /></Auth>
//     <Request><RequestVars><UserID>U</UserID><Password>P</Password></RequestVars></Request></VancoWS>
//   <VancoWS><Auth><RequestType>FundHistory</RequestType><SessionID>S</SessionID></Auth>
//     <Request><RequestVars><ClientID>C</ClientID><FromDate>2024-01-01</FromDate><ToDate>2024-01-31</ToDate></RequestVars></Request></VancoWS>
// Answers:
//   <VancoWS><Response><SessionID>S</SessionID></Response></VancoWS>
//   <VancoWS><Response><Transactions><Transaction>..</Transaction>..</Transactions></Response></VancoWS>
//     the client's gifts whose ProcessDate lies in the range, both dates included;
//   <VancoWS><Response><Errors><Error><ErrorCode>101</ErrorCode><ErrorDescription>..</ErrorDescription></Error>..</Errors></Response></VancoWS>
//     101 wrong login, 102 session not valid, 103 FromDate not a date, 104 ToDate not a date,
//     105 FromDate after ToDate, 100 unknown request type.
// A gift:
//   <Transaction><TransactionRef /><CustomerRef /><CustomerID /><PaymentMethodRef /><AccountType />
//     <ProcessDate /><DepositDate /><SettlementDate /><Credit /><ReturnCode /><CCStatus /><CCAuthDesc />
//     <Funds><Fund><FundID /><FundName /><FundAmount /><FundTransactionFee /><FundNote /></Fund>..</Funds>
//   </Transaction>
// Adding a gift (for tests only): POST /vanco/gifts/C with one Transaction element adds it to client C.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace StandIn
{
    public static class VancoService
    {
        private static readonly HashSet<string> mSessions = new HashSet<string>();
        private static readonly Dictionary<string, List<XElement>> mGifts = new Dictionary<string, List<XElement>>();

        public static void Handle(HttpListenerContext ctx)
        {
            XElement request;
            using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                request = XElement.Parse(sr.ReadToEnd());
            string[] segments = ctx.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (segments.Length == 3 && segments[1] == "gifts")
            {
                lock (mGifts)
                {
                    if (!mGifts.ContainsKey(segments[2]))
                        mGifts[segments[2]] = new List<XElement>();
                    mGifts[segments[2]].Add(request);
                }
                return;
            }

            XElement vars = request.Element("Request").Element("RequestVars");
            XElement response = new XElement("Response");
            List<XElement> errors = new List<XElement>();
            switch ((string)request.Element("Auth").Element("RequestType"))
            {
                case "Login":
                    string strUser, strPassword;
                    if (Program.Options.TryGetValue("vanco-user", out strUser) && Program.Options.TryGetValue("vanco-password", out strPassword)
                        && (string)vars.Element("UserID") == strUser && (string)vars.Element("Password") == strPassword)
                    {
                        string strSession = Guid.NewGuid().ToString("N");
                        lock (mSessions)
                            mSessions.Add(strSession);
                        response.Add(new XElement("SessionID", strSession));
                    }
                    else
                        errors.Add(Error("101", "Invalid login"));
                    break;
                case "FundHistory":
                    lock (mSessions)
                        if (!mSessions.Contains((string)request.Element("Auth").Element("SessionID")))
                            errors.Add(Error("102", "Session not valid"));
                    DateTime dteFrom, dteTo;
                    bool bFrom = Date(vars, "FromDate", out dteFrom), bTo = Date(vars, "ToDate", out dteTo);
                    if (!bFrom)
                        errors.Add(Error("103", "FromDate is not a date"));
                    if (!bTo)
                        errors.Add(Error("104", "ToDate is not a date"));
                    if (bFrom && bTo && dteFrom > dteTo)
                        errors.Add(Error("105", "FromDate is after ToDate"));
                    if (errors.Count > 0)
                        break;
                    List<XElement> gifts = new List<XElement>();
                    lock (mGifts)
                        if (mGifts.ContainsKey((string)vars.Element("ClientID") ?? ""))
                            gifts.AddRange(mGifts[(string)vars.Element("ClientID")]);
                    DateTime dteGift;
                    response.Add(new XElement("Transactions", gifts.Where(g => Date(g, "ProcessDate", out dteGift) && dteGift >= dteFrom && dteGift <= dteTo)));
                    break;
                default:
                    errors.Add(Error("100", "Unknown request type"));
                    break;
            }
            if (errors.Count > 0)
                response.Add(new XElement("Errors", errors));

            byte[] bytAnswer = Encoding.UTF8.GetBytes(new XElement("VancoWS", response).ToString(SaveOptions.DisableFormatting));
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytAnswer, 0, bytAnswer.Length);
        }

        private static XElement Error(string strCode, string strDescription)
        {
            return new XElement("Error", new XElement("ErrorCode", strCode), new XElement("ErrorDescription", strDescription));
        }

        private static bool Date(XElement parent, string strName, out DateTime dte)
        {
            return DateTime.TryParse((string)parent.Element(strName), CultureInfo.InvariantCulture, DateTimeStyles.None, out dte);
        }
    }
}
