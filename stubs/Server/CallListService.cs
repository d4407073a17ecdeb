// Stands in for the call-list (TellBlast) service that the facade's call-list calls post to. It
// knows the user accounts given by --calllist-accounts UA1,UA2, each with the credits given by
// --credits N (one credit a contact held), takes the agent key given by --calllist-agent-key KEY,
// and keeps in memory the lists each account sends.
//
// The XML, one request a POST to /calllists/...:
//   <TellBlastRequest><AgentKey/><UserAccount/><Method/><Data>(below)</Data></TellBlastRequest>
// answered by
//   <TellBlastResponse><Errors><Error><Code/><Text/></Error>...</Errors>(below)</TellBlastResponse>
// with no Error when the request was done.
//   Method            Data                                      Answer
//   SendCallList      <CallList><ListID/><ListName/>            <CallList><ListID/><ListName/>
//                       <ListDescription/><Contacts>              <ListDescription/><ListSize/>
//                       <Contact><Description/><PhoneNumber/>   </CallList>
//                       </Contact>...</Contacts></CallList>
//   GetCallLists                                                <CallLists><CallList>..</CallList>...</CallLists>
//   DeleteCallList    <CallList><ListID/></CallList>
//   GetAccountInfo                                              <Account><AccountID/><FirstName/><LastName/>
//                                                                 <Address1/><Address2/><City/><State/><Zip/>
//                                                                 <PhoneNumber/><Email/></Account>
//   GetAccountStatus                                            <Status><Purchased/><Used/><Balance/></Status>
// An empty ListID makes a new list with the next number; a ListID held replaces that list. Phone
// numbers are taken as 555-123-4567 only; names and descriptions take only letters, digits, spaces
// and . , ' - ( ) /. Only the account ID is known of an account, so the other Account elements are
// empty. Codes: 100 not a request, 101 agent key refused, 102 unknown account, 103 unknown list,
// 104 unknown method, 105 phone number refused, 106 characters refused, 107 not enough credits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace StandIn
{
    public static class CallListService
    {
        private static readonly int mintCredits = int.Parse(Program.Options.ContainsKey("credits") ? Program.Options["credits"] : "0");
        private static readonly string mstrAgentKey = Program.Options.ContainsKey("calllist-agent-key") ? Program.Options["calllist-agent-key"] : "";

        /// <summary>
        /// The lists of each account by ID, as sent.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, XElement>> mAccounts =
            (Program.Options.ContainsKey("calllist-accounts") ? Program.Options["calllist-accounts"] : "")
            .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
            .ToDictionary(s => s.Trim(), s => new Dictionary<string, XElement>());

        private static int mintLastListID;

        public static void Handle(HttpListenerContext ctx)
        {
            XElement xAnswer = new XElement("TellBlastResponse", new XElement("Errors"));
            try
            {
                using (StreamReader sr = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                    Answer(XElement.Parse(sr.ReadToEnd()), xAnswer);
            }
            catch (Exception)
            {
                AddError(xAnswer, 100, "Not a request");
            }
            byte[] bytAnswer = Encoding.UTF8.GetBytes(xAnswer.ToString());
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytAnswer, 0, bytAnswer.Length);
        }

        private static void Answer(XElement xRequest, XElement xAnswer)
        {
            string strUA = (string)xRequest.Element("UserAccount");
            string strMethod = (string)xRequest.Element("Method");
            XElement xList = xRequest.Element("Data").Element("CallList");
            Dictionary<string, XElement> lists;
            if ((string)xRequest.Element("AgentKey") != mstrAgentKey)
            {
                AddError(xAnswer, 101, "Agent key refused");
                return;
            }
            if (!mAccounts.TryGetValue(strUA, out lists))
            {
                AddError(xAnswer, 102, "Unknown user account " + strUA);
                return;
            }
            int intUsed = lists.Values.Sum(x => x.Element("Contacts").Elements().Count());
            switch (strMethod)
            {
                case "SendCallList":
                    string strListID = (string)xList.Element("ListID");
                    XElement xHeld;
                    lists.TryGetValue(strListID, out xHeld);
                    XElement[] xContacts = xList.Element("Contacts").Elements("Contact").ToArray();
                    foreach (XElement xText in new[] { xList.Element("ListName"), xList.Element("ListDescription") }.Concat(xContacts.Select(x => x.Element("Description"))))
                        if (Regex.IsMatch(xText.Value, @"[^\p{L}\p{Nd} .,'()/-]"))
                            AddError(xAnswer, 106, "Characters refused in " + xText.Value);
                    foreach (XElement xPhone in xContacts.Select(x => x.Element("PhoneNumber")))
                        if (!Regex.IsMatch(xPhone.Value, @"^\d{3}-\d{3}-\d{4}$"))
                            AddError(xAnswer, 105, "Phone number refused: " + xPhone.Value);
                    if (intUsed - (xHeld == null ? 0 : xHeld.Element("Contacts").Elements().Count()) + xContacts.Length > mintCredits)
                        AddError(xAnswer, 107, "Not enough credits for " + xContacts.Length + " contacts");
                    if (xAnswer.Element("Errors").HasElements)
                        return;
                    if (strListID == "")
                        xList.Element("ListID").Value = strListID = (++mintLastListID).ToString();
                    lists[strListID] = xList;
                    xAnswer.Add(Describe(xList));
                    break;
                case "GetCallLists":
                    xAnswer.Add(new XElement("CallLists", lists.Values.Select(Describe)));
                    break;
                case "DeleteCallList":
                    if (!lists.Remove((string)xList.Element("ListID")))
                        AddError(xAnswer, 103, "Unknown call list " + (string)xList.Element("ListID"));
                    break;
                case "GetAccountInfo":
                    xAnswer.Add(new XElement("Account", new XElement("AccountID", strUA),
                        new[] { "FirstName", "LastName", "Address1", "Address2", "City", "State", "Zip", "PhoneNumber", "Email" }.Select(s => new XElement(s, ""))));
                    break;
                case "GetAccountStatus":
                    xAnswer.Add(new XElement("Status", new XElement("Purchased", mintCredits), new XElement("Used", intUsed), new XElement("Balance", mintCredits - intUsed)));
                    break;
                default:
                    AddError(xAnswer, 104, "Unknown method " + strMethod);
                    break;
            }
        }

        private static XElement Describe(XElement xList)
        {
            return new XElement("CallList", xList.Element("ListID"), xList.Element("ListName"), xList.Element("ListDescription"),
                new XElement("ListSize", xList.Element("Contacts").Elements().Count()));
        }

        private static void AddError(XElement xAnswer, int intCode, string strText)
        {
            xAnswer.Element("Errors").Add(new XElement("Error", new XElement("Code", intCode), new XElement("Text", strText)));
        }
    }
}
