/*
 * Tests VelroLor's call-list client against the site served at the collection fixture's HTTP base.
 * They cover sending, reading back and deleting lists, account info and status, refusal codes, and
 * an unreachable site, plus the offline helpers for stripping characters, formatting phone numbers
 * and building request XML. The shared settings hold the site URL and agent key. xUnit builds a
 * new instance for every test, so the constructor resets both values before each test, including
 * after tests that overwrite them. The collection attribute keeps these tests from running in
 * parallel with others in the same collection, which matters because the settings are static.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Xunit;

namespace BririMex.Tests
{
    [Collection("StandIn")]
    public class CallListTests
    {
        private readonly VelroLor mVelroLor = new VelroLor();
        private readonly string mstrSite;

        public CallListTests(StandInFixture standIn)
        {
            mstrSite = standIn.HttpBase + "calllists/tellblast/";
            // Rewritten per test because SiteDown points the URL at a dead port and
            // UnknownAccountListKeyOrNumberAnsweredWithCodes swaps in a wrong key.
            Properties.Settings.Default["MemberCallerWebSiteURL"] = mstrSite;
            Properties.Settings.Default["MemberCallerAgentKey"] = "AK-TEST";
        }

        /// <summary>
        /// Arguments alternate description, phone. An odd count throws at index i + 1, and no
        /// arguments returns null because the loop never runs.
        /// </summary>
        private VelroLor.MemberCallerContactCollection Contacts(params string[] strDescAndPhone)
        {
            VelroLor.MemberCallerContactCollection coll = null;
            for (int i = 0; i < strDescAndPhone.Length; i += 2)
            {
                VelroLor.MemberCallerContact contact = new VelroLor.MemberCallerContact { Description = strDescAndPhone[i], PhoneNumber = strDescAndPhone[i + 1] };
                // The collection starts null and is passed by ref, so AddContactToCollection can
                // create it on the first call.
                mVelroLor.AddContactToCollection(ref contact, ref coll);
            }
            return coll;
        }

        /// <summary>
        /// Asserts that the answer parsed as a response and returns only the codes, discarding the
        /// texts.
        /// </summary>
        private string[] Errors(string strAnswer)
        {
            string[] strCodes = null, strTexts = null;
            Assert.True(mVelroLor.ParseErrorCodes(strAnswer, ref strCodes, ref strTexts));
            return strCodes;
        }

        private VelroLor.MemberCallerCallListCollection Lists(string strUA)
        {
            VelroLor.MemberCallerCallListCollection lists = null;
            mVelroLor.GetCallLists(strUA, ref lists);
            return lists;
        }

        [Fact]
        public void SendListAndDeleteACallList()
        {
            // The description holds characters the site refuses. All three phones reduce to ten
            // digits, with "+1" dropped, so no error codes are expected.
            VelroLor.MemberCallerContactCollection coll = Contacts("Smith & Sons <Jr>", "(555) 123.4567", "Ann; Lee", "+1 555 987 6543", "Bo", "555-000-1111");
            string strAnswer = mVelroLor.SendCallLists("UA1", "", "Youth #1", "Retreat: Friday", ref coll);
            Assert.Empty(Errors(strAnswer));
            string strID = XElement.Parse(strAnswer).Element("CallList").Element("ListID").Value;

            // Single fails if the new ID is missing or listed twice.
            VelroLor.MemberCallerCallList list = Lists("UA1").GetEnumerator().Cast<VelroLor.MemberCallerCallList>().Single(l => l.ListID == strID);
            // Shows the stored name and description were stripped: "#" and ":" are gone.
            Assert.Equal("Youth 1", list.ListName);
            Assert.Equal("Retreat Friday", list.ListDescription);
            // ListSize comes back as text, matching the three contacts sent.
            Assert.Equal("3", list.ListSize);

            Assert.True(mVelroLor.DeleteCallList("UA1", strID));
            Assert.DoesNotContain(Lists("UA1").GetEnumerator().Cast<VelroLor.MemberCallerCallList>(), l => l.ListID == strID);
            // After clearing, the collection is still usable and empty rather than null.
            mVelroLor.ClearCollection(ref coll);
            Assert.Equal(0, coll.Count());
        }

        [Fact]
        public void AccountInfoAndStatusAfterSending()
        {
            VelroLor.MemberCallerContactCollection coll = Contacts("Ann", "5551234567", "Bo", "5559876543");
            Assert.Empty(Errors(mVelroLor.SendCallLists("UA2", "", "Choir", "", ref coll)));

            VelroLor.MemberCallerAccountInfo acct = null;
            // Preset to "x" so the assert proves a successful call blanks the error.
            string strError = "x";
            mVelroLor.GetUserAccountInfo("UA2", ref acct, ref strError);
            Assert.Equal("", strError);
            Assert.Equal("UA2", acct.AccountID);

            string strPurchased = "", strUsed = "", strBalance = "";
            mVelroLor.GetUserAccountStatus("UA2", ref strPurchased, ref strUsed, ref strBalance);
            // The expected figures fit the two contacts sent above: 500 purchased − 2 used = 498
            // left.
            Assert.Equal(new[] { "500", "2", "498" }, new[] { strPurchased, strUsed, strBalance });
        }

        [Fact]
        public void UnknownAccountListKeyOrNumberAnsweredWithCodes()
        {
            VelroLor.MemberCallerContactCollection coll = Contacts("Ann", "555-1234");
            // A seven-digit number is refused with 105, an unknown account gets 102, and a wrong
            // agent key, tested below, gets 101.
            Assert.Equal(new[] { "105" }, Errors(mVelroLor.SendCallLists("UA1", "", "Short", "", ref coll)));
            Assert.Equal(new[] { "102" }, Errors(mVelroLor.SendCallLists("NOBODY", "", "List", "", ref coll)));
            Assert.False(mVelroLor.DeleteCallList("UA1", "no-such-list"));

            VelroLor.MemberCallerAccountInfo acct = null;
            string strError = "";
            mVelroLor.GetUserAccountInfo("NOBODY", ref acct, ref strError);
            // Failed account lookups report the site's code as a "102: " prefix in the error text.
            Assert.StartsWith("102: ", strError);
            Assert.Null(acct);

            Properties.Settings.Default["MemberCallerAgentKey"] = "AK-WRONG";
            Assert.Equal(new[] { "101" }, Errors(mVelroLor.SendCallLists("UA1", "", "List", "", ref coll)));
        }

        [Fact]
        public void SiteDown()
        {
            // Binding port 0 lets the OS pick a free port. Stopping the listener leaves nothing
            // there, so every request fails to connect.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int intPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Properties.Settings.Default["MemberCallerWebSiteURL"] = "http://127.0.0.1:" + intPort + "/calllists/";

            VelroLor.MemberCallerContactCollection coll = Contacts("Ann", "5551234567");
            string[] strCodes = null, strTexts = null;
            string strAnswer = mVelroLor.SendCallLists("UA1", "", "List", "", ref coll);
            // On a connection failure the answer is not XML but a message prefixed with the method
            // name.
            Assert.False(mVelroLor.ParseErrorCodes(strAnswer, ref strCodes, ref strTexts));
            Assert.StartsWith("SendCallLists: ", strAnswer);
            // A failed fetch yields an empty list collection, not an exception.
            Assert.Equal(0, Lists("UA1").Count());
            Assert.False(mVelroLor.DeleteCallList("UA1", "1"));

            VelroLor.MemberCallerAccountInfo acct = null;
            // Outputs are preset to "x" to prove the status call blanks them all on failure.
            string strError = "", strPurchased = "x", strUsed = "x", strBalance = "x";
            mVelroLor.GetUserAccountInfo("UA1", ref acct, ref strError);
            Assert.StartsWith("GetAccountInfo: ", strError);
            mVelroLor.GetUserAccountStatus("UA1", ref strPurchased, ref strUsed, ref strBalance);
            Assert.Equal("", strPurchased + strUsed + strBalance);
        }

        [Fact]
        public void StripsWhatTheSiteRefuses()
        {
            // Removes &, <, >, ;, tab, # and CR/LF, so "&Co." becomes "Co." and "<br/>;\t#1"
            // becomes "br/1". Apostrophes, commas, parentheses, slashes and accented letters are
            // kept.
            Assert.Equal("O'Brien, J. (Pastor) Co.br/1 José", mVelroLor.StripIllegalMemberCallerChars("O'Brien, J. (Pastor) &Co.<br/>;\t#1 José\r\n"));
        }

        [Fact]
        public void FormatsTenDigitNumbersOnly()
        {
            // Ten digits become 3-3-4, and eleven starting with 1 lose the 1. Eleven starting with
            // 2, or seven digits, come back as bare digits, and no digits gives "".
            Assert.Equal("555-123-4567", mVelroLor.FormatPhoneNumber("(555) 123.4567"));
            Assert.Equal("555-123-4567", mVelroLor.FormatPhoneNumber("+1 555 123 4567"));
            Assert.Equal("25551234567", mVelroLor.FormatPhoneNumber("2 555 123 4567"));
            Assert.Equal("1234567", mVelroLor.FormatPhoneNumber("123-4567 "));
            Assert.Equal("", mVelroLor.FormatPhoneNumber("none"));
        }

        [Fact]
        public void RequestAndListXml()
        {
            VelroLor.MemberCallerContactCollection coll = Contacts("Ann <A>", "555 123 4567");
            string strList = mVelroLor.BuildCallListNamesXML("7", "Men & Boys", "Desc", ref coll);
            // "&" is removed from "Men & Boys", leaving two spaces. No whitespace is written
            // between elements.
            Assert.Equal("<CallList><ListID>7</ListID><ListName>Men  Boys</ListName><ListDescription>Desc</ListDescription>" +
                "<Contacts><Contact><Description>Ann A</Description><PhoneNumber>555-123-4567</PhoneNumber></Contact></Contacts></CallList>", strList);

            // The values hold XML-special characters. They parse back unchanged, so the wrapper
            // escapes them.
            XElement xRequest = XElement.Parse(mVelroLor.BuildTellBlastRequestWrapper("K<&>", "UA'1", "SendCallList", strList));
            Assert.Equal("TellBlastRequest", xRequest.Name.LocalName);
            Assert.Equal(new[] { "K<&>", "UA'1", "SendCallList" }, new[] { "AgentKey", "UserAccount", "Method" }.Select(s => xRequest.Element(s).Value));
            // The list XML sits inside Data as a child element, identical to what was built.
            Assert.Equal(strList, xRequest.Element("Data").Element("CallList").ToString(SaveOptions.DisableFormatting));
            // An empty data string leaves Data with no child nodes.
            Assert.Empty(XElement.Parse(mVelroLor.BuildTellBlastRequestWrapper("K", "UA1", "GetCallLists", "")).Element("Data").Nodes());
        }

        [Fact]
        public void ParsesErrorCodesAndTexts()
        {
            string[] strCodes = null, strTexts = null;
            Assert.True(mVelroLor.ParseErrorCodes("<TellBlastResponse><Errors><Error><Code>102</Code><Text>Unknown user account X</Text></Error>" +
                "<Error><Code>105</Code><Text>Phone number refused</Text></Error></Errors></TellBlastResponse>", ref strCodes, ref strTexts));
            // Codes and texts come back as parallel arrays in document order.
            Assert.Equal(new[] { "102", "105" }, strCodes);
            Assert.Equal(new[] { "Unknown user account X", "Phone number refused" }, strTexts);

            // An empty Errors element still counts as a parsed response, yielding empty arrays.
            Assert.True(mVelroLor.ParseErrorCodes("<TellBlastResponse><Errors /></TellBlastResponse>", ref strCodes, ref strTexts));
            Assert.Empty(strCodes);
            Assert.Empty(strTexts);

            // Preset so the assert proves that unparseable input resets codes to empty while
            // returning false.
            strCodes = new[] { "old" };
            Assert.False(mVelroLor.ParseErrorCodes("The remote server returned an error", ref strCodes, ref strTexts));
            Assert.Empty(strCodes);
            Assert.False(mVelroLor.ParseErrorCodes(null, ref strCodes, ref strTexts));
        }
    }
}
