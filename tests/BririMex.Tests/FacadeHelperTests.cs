/*
 * Checks the small VelroLor helpers, each on its own new instance. It covers the Jet connection
 * string built from a folder and a file name, and the GUID, version, folder and user values read
 * from the running process. It also checks where the host's INI file lives and the four-state
 * barcode encoder, both against known bar strings and against bad input. The encoder answers bad
 * input with a text starting with "Error:" instead of throwing.
 */
using System;
using System.IO;
using Xunit;

namespace BririMex.Tests
{
    public class FacadeHelperTests
    {
        /// <summary>
        /// Twenty-digit tracking code that every barcode row uses. Its second digit is 1, inside
        /// the 0 to 4 range the encoder checks; one bad-input row breaks that rule by putting 5
        /// there.
        /// </summary>
        private const string TRACKING = "01234567094987654321";

        [Fact]
        public void ConnectionStringJoinsPathAndName()
        {
            var v = new VelroLor();
            const string strExpected = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\Data\Church.mdb;User Id=admin;password=;";
            // This call and the next must give the same string, so a folder with or without a
            // trailing backslash is joined to the file name with exactly one separator.
            Assert.Equal(strExpected, v.BuildMSAccessConnectionString(@"C:\Data", "Church.mdb"));
            Assert.Equal(strExpected, v.BuildMSAccessConnectionString(@"C:\Data\", "Church.mdb"));
        }

        [Fact]
        public void GuidVersionsFoldersAndUser()
        {
            var v = new VelroLor();
            Guid g;
            // The result must parse in the hyphenated "D" layout, and the next line checks that
            // two calls never give the same value.
            Assert.True(Guid.TryParseExact(v.CreateNewGuid(), "D", out g));
            Assert.NotEqual(v.CreateNewGuid(), v.CreateNewGuid());
            // The DLL version must equal the full four-part assembly version. The product version
            // only has to begin with its first three parts, so it may carry more text after them.
            Assert.Equal(typeof(VelroLor).Assembly.GetName().Version, Version.Parse(v.GetDLLVersion()));
            Assert.StartsWith(typeof(VelroLor).Assembly.GetName().Version.ToString(3), v.GetProductVersion());
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), v.GetFolderAllUsers());
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), v.GetFolderAppData());
            Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), v.GetFolderPublic());
            Assert.Equal(Environment.UserName, v.GetUserName());
        }

        [Fact]
        public void IniFileLivesInTheHostsAppDataFolder()
        {
            var v = new VelroLor();
            // The host's app-data folder must sit directly inside the all-users folder, and the
            // INI file must be Staff8.ini inside that folder.
            Assert.Equal(v.GetFolderAllUsers(), Path.GetDirectoryName(v.GetShepherdsStaffAppDataFolder()));
            Assert.Equal(Path.Combine(v.GetShepherdsStaffAppDataFolder(), "Staff8.ini"), v.GetShepherdsStaffINIPathAndName());
            Assert.Equal("DatabaseName", v.GetShepherdsStaffKeyName_DatabaseName());
            Assert.Equal("DatabasePath", v.GetShepherdsStaffKeyName_DatabasePath());
        }

        // The published examples of USPS-B-3200, one for each routing code length.
        [Theory]
        [InlineData("", "ATTFATTDTTADTAATTDTDTATTDAFDDFADFDFTFFFFFTATFAAAATDFFTDAADFTFDTDT")]
        [InlineData("01234", "DTTAFADDTTFTDTFTFDTDDADADAFADFATDDFTAAAFDTTADFAAATDFDTDFADDDTDFFT")]
        [InlineData("012345678", "ADFTTAFDTTTTFATTADTAAATFTFTATDAAAFDDADATATDTDTTDFDTDATADADTDFFTFA")]
        [InlineData("01234567891", "AADTFFDFTDADTAADAATFDTDDAAADDTDTTDAFADADDDTFFFDDTTTADFAAADFTDAADA")]
        public void BarcodeMatchesTheSpecificationExamples(string strRouting, string strBars)
        {
            // Each row keeps the same tracking code and uses a routing code of 0, 5, 9 or 11
            // digits, then compares the whole bar string.
            Assert.Equal(strBars, new VelroLor().EncodeZipToIMB_USPS4CB(TRACKING, strRouting));
        }

        [Theory]
        [InlineData("0123456709498765432", "", "20 digits")]
        [InlineData("0123456709498765432A", "", "digits only")]
        [InlineData("01234567094987654321", "0123", "0, 5, 9 or 11")]
        [InlineData("01234567094987654321", "0123456789012", "0, 5, 9 or 11")]
        [InlineData("01234567094987654321", "01-34", "digits only")]
        [InlineData("05234567094987654321", "01234", "0 to 4")]
        public void BarcodeRefusesBadInput(string strTracking, string strRouting, string strReason)
        {
            // Each row expects a text that starts with "Error:" and names the broken rule. The
            // rules are: tracking code length, digits only in either code, routing length, and the
            // second tracking digit.
            string strResult = new VelroLor().EncodeZipToIMB_USPS4CB(strTracking, strRouting);
            Assert.StartsWith("Error:", strResult);
            Assert.Contains(strReason, strResult);
        }
    }
}
