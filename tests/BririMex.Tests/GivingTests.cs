/*
 * Exercises the VelroLor giving and people clients against routes served at
 * StandInFixture.HttpBase. Gifts are posted under a random client ID, then read back through a
 * session login, fund history by date range, and parsing into offerings. People are put and got
 * with a token. Service errors come back through an out string as "code: text", which is empty on
 * success. The constructor points both the test and live address settings at the same route, so
 * either isTest value works until a test changes one.
 */
using System;
using System.Linq;
using System.Net;
using Xunit;

namespace BririMex.Tests
{
    /// <summary>
    /// The collection shares one fixture and keeps these tests from running in parallel with the
    /// other StandIn classes that also rewrite the shared settings.
    /// </summary>
    [Collection("StandIn")]
    public class GivingTests
    {
        private readonly StandInFixture mStandIn;
        private readonly VelroLor mVelroLor = new VelroLor();
        /// <summary>
        /// A new client ID per test keeps one test's posted gifts out of another's history.
        /// </summary>
        private readonly string mstrClientID = Guid.NewGuid().ToString("N");
        private string mstrError;

        public GivingTests(StandInFixture standIn)
        {
            mStandIn = standIn;
            Properties.Settings.Default["VancoTestAddress"] = standIn.HttpBase + "vanco";
            Properties.Settings.Default["VancoLiveAddress"] = standIn.HttpBase + "vanco";
        }

        /// <summary>
        /// Arguments come in pairs, fund ID then amount. Every fund gets fee 0.30 and the name
        /// "Fund " plus its ID, and the other references are strRef with a prefix of C, ID or P. An
        /// odd count indexes past the end.
        /// </summary>
        private static string Gift(string strRef, string strProcessDate, params string[] strFundIDsAndAmounts)
        {
            string strFunds = "";
            for (int i = 0; i < strFundIDsAndAmounts.Length; i += 2)
                strFunds += "<Fund><FundID>" + strFundIDsAndAmounts[i] + "</FundID><FundName>Fund " + strFundIDsAndAmounts[i] + "</FundName><FundAmount>" +
                            strFundIDsAndAmounts[i + 1] + "</FundAmount><FundTransactionFee>0.30</FundTransactionFee><FundNote>note</FundNote></Fund>";
            return "<Transaction><TransactionRef>" + strRef + "</TransactionRef><CustomerRef>C" + strRef + "</CustomerRef><CustomerID>ID" + strRef +
                   "</CustomerID><PaymentMethodRef>P" + strRef + "</PaymentMethodRef><AccountType>CC</AccountType><ProcessDate>" + strProcessDate +
                   "</ProcessDate><DepositDate>" + strProcessDate + "</DepositDate><SettlementDate>" + strProcessDate + "</SettlementDate><Credit>N</Credit>" +
                   "<ReturnCode>0</ReturnCode><CCStatus>Approved</CCStatus><CCAuthDesc>OK</CCAuthDesc><Funds>" + strFunds + "</Funds></Transaction>";
        }

        private string Login()
        {
            // true selects the VancoTestAddress setting, as IsTestChoosesTheTestOrLiveAddress
            // shows.
            return mVelroLor.VancoGetSessionID("VUSER", "VPASS", out mstrError, true);
        }

        [Fact]
        public void FundHistoryOfADateRangeLoadsIntoOfferings()
        {
            using (WebClient wc = new WebClient())
            {
                wc.UploadString(mStandIn.HttpBase + "vanco/gifts/" + mstrClientID, Gift("T1", "2024-03-01", "1", "25.00", "2", "10.00"));
                wc.UploadString(mStandIn.HttpBase + "vanco/gifts/" + mstrClientID, Gift("T2", "2024-03-31", "1", "40.00"));
                // T1 and T2 fall on the first and last day of March, and T3 on April 1. The March
                // query includes both ends and leaves T3 out.
                wc.UploadString(mStandIn.HttpBase + "vanco/gifts/" + mstrClientID, Gift("T3", "2024-04-01", "1", "99.00"));
            }
            string strSession = Login();
            Assert.NotEqual("", strSession);
            string strXML = mVelroLor.VancoGetFundHistory(mstrClientID, strSession, "2024-03-01", "2024-03-31", out mstrError, true);
            Assert.Equal("", mstrError);

            VelroLor.VancoOfferingCollection colOfferings = mVelroLor.VancoLoadOfferingsFromXML(strXML, out mstrError);
            Assert.Equal("", mstrError);
            // Two transactions give three offerings, one per fund, in posted order: T1 fund 1, T1
            // fund 2, then T2.
            Assert.Equal(3, colOfferings.Count());
            Assert.Equal(new[] { "T1/1/25.00", "T1/2/10.00", "T2/1/40.00" }, new[] { 0, 1, 2 }.Select(i =>
                colOfferings.Item(i).TransactionRef + "/" + colOfferings.Item(i).FundID + "/" + colOfferings.Item(i).FundAmount));
        }

        [Fact]
        public void WrongLoginGivesNoSession()
        {
            Assert.Equal("", mVelroLor.VancoGetSessionID("VUSER", "wrong", out mstrError, true));
            Assert.Equal("101: Invalid login", mstrError);
        }

        [Fact]
        public void FundHistoryNeedsAValidSession()
        {
            Assert.Equal("", mVelroLor.VancoGetFundHistory(mstrClientID, "NOSUCHSESSION", "2024-01-01", "2024-12-31", out mstrError, true));
            Assert.Equal("102: Session not valid", mstrError);
        }

        [Fact]
        public void UnreadableXMLGivesNoOfferingsAndAnError()
        {
            // Truncated XML gives an empty collection and an error text instead of throwing.
            Assert.Equal(0, mVelroLor.VancoLoadOfferingsFromXML("<VancoWS><Response><Transactions>", out mstrError).Count());
            Assert.NotEqual("", mstrError);
        }

        [Fact]
        public void PersonPutIsGotBackByID()
        {
            string strCode = "";
            string strURL = mStandIn.HttpBase + "unite/people";
            // The HTTP status comes back as text through the ref argument, and the GET returns the
            // body that was put under the same ID.
            mVelroLor.UnitePutPeople(strURL, "UTOKEN", "{\"id\":4101,\"firstName\":\"Ann\",\"lastName\":\"Lee\"}", ref strCode);
            Assert.Equal("200", strCode);
            string strBody = mVelroLor.UniteGetPeople(strURL, "UTOKEN", 4101, ref strCode);
            Assert.Equal("200", strCode);
            Assert.Contains("\"firstName\":\"Ann\"", strBody);
        }

        [Fact]
        public void UnknownIDIsNotFound()
        {
            string strCode = "";
            mVelroLor.UniteGetPeople(mStandIn.HttpBase + "unite/people", "UTOKEN", 999999, ref strCode);
            Assert.Equal("404", strCode);
        }

        [Fact]
        public void WrongTokenIsRefused()
        {
            string strCode = "";
            // With the wrong token the code is 401, and the returned body carries the service's
            // error text.
            Assert.Contains("Invalid token", mVelroLor.UnitePutPeople(mStandIn.HttpBase + "unite/people", "WRONG", "{\"id\":1}", ref strCode));
            Assert.Equal("401", strCode);
        }

        [Fact]
        public void EveryOfferingFieldIsReadAndWhatIsMissingIsNamed()
        {
            string strXML = "<VancoWS><Response><Transactions>" + Gift("T9", "2024-05-06", "7", "12.50") +
                            "<Transaction><TransactionRef>T10</TransactionRef><Funds><Fund><FundID>8</FundID></Fund></Funds></Transaction>" +
                            "</Transactions></Response></VancoWS>";
            VelroLor.VancoOfferingCollection colOfferings = mVelroLor.VancoLoadOfferingsFromXML(strXML, out mstrError);
            VelroLor.VancoOffering o = colOfferings.Item(0);
            // The expected values follow the same order as the property list below.
            Assert.Equal(new[] { "CC", "OK", "Approved", "N", "IDT9", "CT9", "2024-05-06", "12.50", "7", "Fund 7", "note", "0.30", "PT9", "2024-05-06", "0", "2024-05-06", "T9" },
                new[] { o.AccountType, o.CCAuthDesc, o.CCStatus, o.Credit, o.CustomerID, o.CustomerRef, o.DepositDate, o.FundAmount, o.FundID, o.FundName,
                        o.FundNote, o.FundTransactionFee, o.PaymentMethodRef, o.ProcessDate, o.ReturnCode, o.SettlementDate, o.TransactionRef });
            // The sparse second transaction is still loaded. The error counts transactions from 1,
            // names what is missing from the second, and does not mention the complete first one.
            Assert.Equal("8", colOfferings.Item(1).FundID);
            Assert.Contains("Transaction 2: no FundAmount", mstrError);
            Assert.DoesNotContain("Transaction 1", mstrError);

            mVelroLor.VancoLoadOfferingsFromXML("<VancoWS><Response /></VancoWS>", out mstrError);
            Assert.Equal("No Transactions element", mstrError);
        }

        [Fact]
        public void EveryServiceErrorIsReadWithCodeAndText()
        {
            string strSession = Login();
            // A bad session and a bad from-date are reported together, one per line, in that
            // order.
            mVelroLor.VancoGetFundHistory(mstrClientID, "NOSUCHSESSION", "someday", "2024-01-01", out mstrError, true);
            Assert.Equal("102: Session not valid" + Environment.NewLine + "103: FromDate is not a date", mstrError);
            // A valid session with the dates reversed gives an empty result and error 105.
            Assert.Equal("", mVelroLor.VancoGetFundHistory(mstrClientID, strSession, "2024-02-01", "2024-01-01", out mstrError, true));
            Assert.Equal("105: FromDate is after ToDate", mstrError);
        }

        [Fact]
        public void IsTestChoosesTheTestOrLiveAddress()
        {
            // Live now points at a route with no service: the test login still works, while the
            // live login fails with 404 in the error. The next block swaps the roles.
            Properties.Settings.Default["VancoLiveAddress"] = mStandIn.HttpBase + "nolive";
            Assert.NotEqual("", Login());
            Assert.Equal("", mVelroLor.VancoGetSessionID("VUSER", "VPASS", out mstrError, false));
            Assert.Contains("404", mstrError);

            Properties.Settings.Default["VancoLiveAddress"] = mStandIn.HttpBase + "vanco";
            Properties.Settings.Default["VancoTestAddress"] = mStandIn.HttpBase + "notest";
            Assert.NotEqual("", mVelroLor.VancoGetSessionID("VUSER", "VPASS", out mstrError, false));
            Assert.Equal("", Login());
        }
    }
}
