using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security;
using System.Text;
using System.Xml.Linq;

namespace BririMex
{
    /// <summary>
    /// The call-list calls of the facade: contacts gathered in a MemberCallerContactCollection are
    /// sent to the call-list site as a list, and the site's lists and account are read back. Every
    /// request is a TellBlastRequest posted to the site's address; every answer carries its errors.
    /// </summary>
    public partial class VelroLor
    {
        public void AddContactToCollection(ref MemberCallerContact obj1, ref MemberCallerContactCollection obj2)
        {
            if (obj2 == null)
                obj2 = new MemberCallerContactCollection();
            obj2.Add(obj1);
        }

        public void ClearCollection(ref MemberCallerContactCollection objColl)
        {
            objColl.Clear();
        }

        /// <summary>
        /// The site takes only letters, digits, spaces and . , ' - ( ) / in names and descriptions.
        /// </summary>
        public string StripIllegalMemberCallerChars(string strInput)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strInput)
                if (char.IsLetterOrDigit(c) || " .,'-()/".IndexOf(c) >= 0)
                    sb.Append(c);
            return sb.ToString();
        }

        /// <summary>
        /// Ten digits (eleven with a leading 1) come back as 555-123-4567, the only form the site
        /// takes; any other number comes back as its digits alone.
        /// </summary>
        public string FormatPhoneNumber(string strText)
        {
            string strDigits = new string(strText.Where(c => c >= '0' && c <= '9').ToArray());
            if (strDigits.Length == 11 && strDigits[0] == '1')
                strDigits = strDigits.Substring(1);
            if (strDigits.Length != 10)
                return strDigits;
            return strDigits.Substring(0, 3) + "-" + strDigits.Substring(3, 3) + "-" + strDigits.Substring(6);
        }

        public string GetMemberCallerWebSiteURL()
        {
            return Properties.Settings.Default.MemberCallerWebSiteURL;
        }

        /// <summary>
        /// The list as the site takes it: names stripped, phone numbers formatted. An empty list ID
        /// asks the site for a new list; a known one replaces that list.
        /// </summary>
        public string BuildCallListNamesXML(string strListID, string strListName, string strListDesc, ref MemberCallerContactCollection objContacts)
        {
            XElement xContacts = new XElement("Contacts");
            foreach (MemberCallerContact contact in objContacts.GetEnumerator())
                xContacts.Add(new XElement("Contact",
                    new XElement("Description", StripIllegalMemberCallerChars(contact.Description)),
                    new XElement("PhoneNumber", FormatPhoneNumber(contact.PhoneNumber))));
            return new XElement("CallList",
                new XElement("ListID", strListID),
                new XElement("ListName", StripIllegalMemberCallerChars(strListName)),
                new XElement("ListDescription", StripIllegalMemberCallerChars(strListDesc)),
                xContacts).ToString(SaveOptions.DisableFormatting);
        }

        public string BuildTellBlastRequestWrapper(string strAgentKey, string strUA, string strMethod, string strInnerXml)
        {
            return "<TellBlastRequest><AgentKey>" + SecurityElement.Escape(strAgentKey) + "</AgentKey><UserAccount>" + SecurityElement.Escape(strUA) +
                "</UserAccount><Method>" + SecurityElement.Escape(strMethod) + "</Method><Data>" + strInnerXml + "</Data></TellBlastRequest>";
        }

        /// <summary>
        /// Reads the errors of an answer of the site; false when the text is no answer at all.
        /// </summary>
        public bool ParseErrorCodes(string strXml, ref string[] strErrorCode, ref string[] strErrorText)
        {
            strErrorCode = new string[0];
            strErrorText = new string[0];
            XElement xAnswer;
            try
            {
                xAnswer = XElement.Parse(strXml);
            }
            catch (Exception)
            {
                return false;
            }
            XElement[] xErrors = xAnswer.Descendants("Error").ToArray();
            strErrorCode = xErrors.Select(x => (string)x.Element("Code") ?? "").ToArray();
            strErrorText = xErrors.Select(x => (string)x.Element("Text") ?? "").ToArray();
            return true;
        }

        /// <summary>
        /// Gives the site's answer, for ParseErrorCodes (its CallList holds the ID the site keeps the
        /// list under), or, when the site can't be reached, why.
        /// </summary>
        public string SendCallLists(string strUA, string strListID, string strListName, string strListDesc, ref MemberCallerContactCollection objContacts)
        {
            try
            {
                return PostToMemberCallerSite(strUA, "SendCallList", BuildCallListNamesXML(strListID, strListName, strListDesc, ref objContacts));
            }
            catch (Exception ex)
            {
                return MethodBase.GetCurrentMethod().Name + ": " + ex.Message;
            }
        }

        public void GetCallLists(string strUA, ref MemberCallerCallListCollection objCallLists)
        {
            string strError = "";
            objCallLists = new MemberCallerCallListCollection();
            XElement xAnswer = AskMemberCallerSite(strUA, "GetCallLists", "", ref strError);
            if (xAnswer != null)
                foreach (XElement x in xAnswer.Descendants("CallList"))
                    objCallLists.Add(ReadMemberCallerItem<MemberCallerCallList>(x));
        }

        public bool DeleteCallList(string strUA, string strMCListID)
        {
            string strError = "";
            string strInnerXml = new XElement("CallList", new XElement("ListID", strMCListID)).ToString(SaveOptions.DisableFormatting);
            return AskMemberCallerSite(strUA, "DeleteCallList", strInnerXml, ref strError) != null;
        }

        public void GetUserAccountInfo(string strUA, ref MemberCallerAccountInfo objAcct, ref string strError)
        {
            XElement xAnswer = AskMemberCallerSite(strUA, "GetAccountInfo", "", ref strError);
            if (xAnswer != null)
                objAcct = ReadMemberCallerItem<MemberCallerAccountInfo>(xAnswer.Element("Account"));
        }

        /// <summary>
        /// All three are empty when the site gave no status.
        /// </summary>
        public void GetUserAccountStatus(string strUA, ref string strPurchased, ref string strUsed, ref string strBalance)
        {
            string strError = "";
            XElement xStatus = AskMemberCallerSite(strUA, "GetAccountStatus", "", ref strError)?.Element("Status");
            strPurchased = (string)xStatus?.Element("Purchased") ?? "";
            strUsed = (string)xStatus?.Element("Used") ?? "";
            strBalance = (string)xStatus?.Element("Balance") ?? "";
        }

        private string PostToMemberCallerSite(string strUA, string strMethod, string strInnerXml)
        {
            using (WebClient wc = new WebClient())
            {
                wc.Encoding = Encoding.UTF8;
                wc.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                return wc.UploadString(GetMemberCallerWebSiteURL(), "POST",
                    BuildTellBlastRequestWrapper(Properties.Settings.Default.MemberCallerAgentKey, strUA, strMethod, strInnerXml));
            }
        }

        /// <summary>
        /// The answer when the site did the request; otherwise null, with its errors ("code: text",
        /// one a line) or why it could not be asked in strError.
        /// </summary>
        private XElement AskMemberCallerSite(string strUA, string strMethod, string strInnerXml, ref string strError)
        {
            string[] strCodes = null;
            string[] strTexts = null;
            string strAnswer;
            try
            {
                strAnswer = PostToMemberCallerSite(strUA, strMethod, strInnerXml);
            }
            catch (Exception ex)
            {
                strError = strMethod + ": " + ex.Message;
                return null;
            }
            if (!ParseErrorCodes(strAnswer, ref strCodes, ref strTexts))
            {
                strError = strMethod + ": the call-list site gave no answer";
                return null;
            }
            strError = string.Join(Environment.NewLine, strCodes.Select((s, i) => s + ": " + strTexts[i]));
            return strCodes.Length == 0 ? XElement.Parse(strAnswer) : null;
        }

        /// <summary>
        /// Fills the string properties of an item from the elements of the same names.
        /// </summary>
        private static T ReadMemberCallerItem<T>(XElement x) where T : new()
        {
            T item = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
                p.SetValue(item, (string)x.Element(p.Name) ?? "");
            return item;
        }
    }
}
