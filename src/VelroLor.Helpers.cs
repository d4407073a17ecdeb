using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BririMex
{
    /// <summary>
    /// The small helpers of the facade: the mail barcode, the Access connection string, GUIDs,
    /// versions, folders, the user name and the host's INI file.
    /// </summary>
    public partial class VelroLor
    {
        /// <summary>
        /// The host's INI file, the folder under the common application data that holds it, and the
        /// keys that name the church database in it (frmBackUpForm.ChangeIniFile rewrites DatabaseName).
        /// </summary>
        public const string SHEPHERDS_STAFF_INI_FILENAME = "Staff8.ini";
        public const string SHEPHERDS_STAFF_APPDATA_FOLDER = "Staff8";
        public const string SHEPHERDS_STAFF_KEYNAME_DATABASENAME = "DatabaseName";
        public const string SHEPHERDS_STAFF_KEYNAME_DATABASEPATH = "DatabasePath";

        /// <summary>
        /// The 5-of-13 and 2-of-13 character tables of USPS-B-3200, built by its algorithm.
        /// </summary>
        private static readonly int[] mint5of13Table = BuildNof13Table(5, 1287);
        private static readonly int[] mint2of13Table = BuildNof13Table(2, 78);

        /// <summary>
        /// The bar-to-character table of USPS-B-3200, one row a bar: descender character (A = 0 ..
        /// J = 9) and its bit, ascender character and its bit.
        /// </summary>
        private static readonly byte[,] mbytBarToCharacter =
        {
            {7, 2, 4, 3}, {1, 10, 0, 0}, {9, 12, 2, 8}, {5, 5, 6, 11}, {8, 9, 3, 1},
            {0, 1, 5, 12}, {2, 5, 1, 8}, {4, 4, 9, 11}, {6, 3, 8, 10}, {3, 9, 7, 6},
            {5, 11, 1, 4}, {8, 5, 2, 12}, {9, 10, 0, 2}, {7, 1, 6, 7}, {3, 6, 4, 9},
            {0, 3, 8, 6}, {6, 4, 2, 7}, {1, 1, 9, 9}, {7, 10, 5, 2}, {4, 0, 3, 8},
            {6, 2, 0, 4}, {8, 11, 1, 0}, {9, 8, 3, 12}, {2, 6, 7, 7}, {5, 1, 4, 10},
            {1, 12, 6, 9}, {7, 3, 8, 0}, {5, 8, 9, 7}, {4, 6, 2, 10}, {3, 4, 0, 5},
            {8, 4, 5, 7}, {7, 11, 1, 9}, {6, 0, 9, 6}, {0, 6, 4, 8}, {2, 1, 3, 2},
            {5, 9, 8, 12}, {4, 11, 6, 1}, {9, 5, 7, 4}, {3, 3, 1, 2}, {0, 7, 2, 0},
            {1, 3, 4, 1}, {6, 10, 3, 5}, {8, 7, 9, 4}, {2, 11, 5, 6}, {0, 8, 7, 12},
            {4, 2, 8, 1}, {5, 10, 3, 0}, {9, 3, 0, 9}, {6, 5, 2, 4}, {7, 8, 1, 7},
            {5, 0, 4, 5}, {2, 3, 0, 10}, {6, 12, 9, 2}, {3, 11, 1, 6}, {8, 8, 7, 9},
            {5, 4, 0, 11}, {1, 5, 2, 2}, {9, 1, 4, 12}, {8, 3, 6, 6}, {7, 0, 3, 7},
            {4, 7, 7, 5}, {0, 12, 1, 11}, {2, 9, 9, 0}, {6, 8, 5, 3}, {3, 10, 8, 2}
        };

        /// <summary>
        /// The USPS Intelligent Mail barcode (USPS-B-3200) of a 20-digit tracking code and a routing
        /// code of 0, 5, 9 or 11 digits: 65 letters, A ascender, D descender, F full, T tracker.
        /// Input it refuses gives a text that starts with "Error:".
        /// </summary>
        public string EncodeZipToIMB_USPS4CB(string strTracking, string strRouting)
        {
            if (strTracking.Length != 20)
                return "Error: the tracking code must be 20 digits long.";
            if (!IsAllDigits(strTracking))
                return "Error: the tracking code must hold digits only.";
            if (strTracking[1] > '4')
                return "Error: the second digit of the tracking code must be 0 to 4.";
            if (strRouting.Length != 0 && strRouting.Length != 5 && strRouting.Length != 9 && strRouting.Length != 11)
                return "Error: the routing code must be 0, 5, 9 or 11 digits long.";
            if (!IsAllDigits(strRouting))
                return "Error: the routing code must hold digits only.";

            // Step 1: the routing code plus the offset of its length, then the tracking code, as a
            // 102-bit number in 13 bytes, most significant first.
            byte[] bytData = new byte[13];
            foreach (char chrDigit in strRouting)
                MultiplyAndAdd(bytData, 10, chrDigit - '0');
            if (strRouting.Length == 5)
                MultiplyAndAdd(bytData, 1, 1);
            else if (strRouting.Length == 9)
                MultiplyAndAdd(bytData, 1, 100001);
            else if (strRouting.Length == 11)
                MultiplyAndAdd(bytData, 1, 1000100001);
            MultiplyAndAdd(bytData, 10, strTracking[0] - '0');
            MultiplyAndAdd(bytData, 5, strTracking[1] - '0');
            for (int intIndx = 2; intIndx < 20; intIndx++)
                MultiplyAndAdd(bytData, 10, strTracking[intIndx] - '0');

            // Step 2: the 11-bit frame check sequence.
            int intFCS = GenerateCRC11FrameCheckSequence(bytData);

            // Step 3: codewords J (base 636) to A (base 1365; what is left of A is below 1365).
            int[] intCodewords = new int[10];
            intCodewords[9] = DivideWithRemainder(bytData, 636);
            for (int intIndx = 8; intIndx >= 0; intIndx--)
                intCodewords[intIndx] = DivideWithRemainder(bytData, 1365);

            // Step 4: orientation in codeword J, the FCS's top bit in codeword A.
            intCodewords[9] *= 2;
            if ((intFCS & 0x400) != 0)
                intCodewords[0] += 659;

            // Step 5: codewords to 13-bit characters, each inverted where its FCS bit is set.
            int[] intCharacters = new int[10];
            for (int intIndx = 0; intIndx < 10; intIndx++)
            {
                intCharacters[intIndx] = intCodewords[intIndx] < 1287 ? mint5of13Table[intCodewords[intIndx]] : mint2of13Table[intCodewords[intIndx] - 1287];
                if ((intFCS & (1 << intIndx)) != 0)
                    intCharacters[intIndx] ^= 0x1FFF;
            }

            // Step 6: characters to bars.
            char[] chrBars = new char[65];
            for (int intBar = 0; intBar < 65; intBar++)
            {
                bool bolDescender = ((intCharacters[mbytBarToCharacter[intBar, 0]] >> mbytBarToCharacter[intBar, 1]) & 1) != 0;
                bool bolAscender = ((intCharacters[mbytBarToCharacter[intBar, 2]] >> mbytBarToCharacter[intBar, 3]) & 1) != 0;
                chrBars[intBar] = bolAscender ? (bolDescender ? 'F' : 'A') : (bolDescender ? 'D' : 'T');
            }
            return new string(chrBars);
        }

        private static bool IsAllDigits(string strText)
        {
            foreach (char chr in strText)
                if (chr < '0' || chr > '9')
                    return false;
            return true;
        }

        private static void MultiplyAndAdd(byte[] bytNumber, int intMultiplier, int intAddend)
        {
            long lngCarry = intAddend;
            for (int intIndx = bytNumber.Length - 1; intIndx >= 0; intIndx--)
            {
                long lngValue = (long)bytNumber[intIndx] * intMultiplier + lngCarry;
                bytNumber[intIndx] = (byte)lngValue;
                lngCarry = lngValue >> 8;
            }
        }

        private static int DivideWithRemainder(byte[] bytNumber, int intDivisor)
        {
            int intRemainder = 0;
            for (int intIndx = 0; intIndx < bytNumber.Length; intIndx++)
            {
                int intValue = (intRemainder << 8) | bytNumber[intIndx];
                bytNumber[intIndx] = (byte)(intValue / intDivisor);
                intRemainder = intValue % intDivisor;
            }
            return intRemainder;
        }

        /// <summary>
        /// CRC-11 (generator 0x0F35, start 0x7FF) over the 102 bits: the top two bits of the first
        /// byte are skipped.
        /// </summary>
        private static int GenerateCRC11FrameCheckSequence(byte[] bytData)
        {
            int intFCS = 0x07FF;
            for (int intIndx = 0; intIndx < 13; intIndx++)
            {
                int intData = bytData[intIndx] << 3;
                for (int intBit = 0; intBit < 8; intBit++)
                {
                    if (intIndx > 0 || intBit >= 2)
                        intFCS = (((intFCS ^ intData) & 0x400) != 0 ? (intFCS << 1) ^ 0x0F35 : intFCS << 1) & 0x7FF;
                    intData <<= 1;
                }
            }
            return intFCS;
        }

        /// <summary>
        /// The N-of-13 table: each 13-bit value with N bits set, paired with its bit reversal from the
        /// bottom, the values that are their own reversal from the top.
        /// </summary>
        private static int[] BuildNof13Table(int intN, int intLength)
        {
            int[] intTable = new int[intLength];
            int intLower = 0, intUpper = intLength - 1;
            for (int intCount = 0; intCount < 8192; intCount++)
            {
                int intBitsSet = 0, intReverse = 0;
                for (int intBit = 0; intBit < 13; intBit++)
                {
                    intBitsSet += (intCount >> intBit) & 1;
                    intReverse |= ((intCount >> intBit) & 1) << (12 - intBit);
                }
                if (intBitsSet != intN || intReverse < intCount)
                    continue;
                if (intReverse == intCount)
                    intTable[intUpper--] = intCount;
                else
                {
                    intTable[intLower++] = intCount;
                    intTable[intLower++] = intReverse;
                }
            }
            return intTable;
        }

        /// <summary>
        /// The connection string the forms build for an Access database in strPath, which may end
        /// with a backslash or not.
        /// </summary>
        public string BuildMSAccessConnectionString(string strPath, string strDBName)
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;" +
                   "Data Source=" + (strPath.EndsWith(@"\") ? strPath : strPath + @"\") + strDBName + ";" +
                   "User Id=admin;password=;";
        }

        public string CreateNewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        public string GetDLLVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public string GetProductVersion()
        {
            return FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;
        }

        public string GetFolderAllUsers()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        public string GetFolderAppData()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public string GetFolderPublic()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);
        }

        public string GetUserName()
        {
            return Environment.UserName;
        }

        public string GetShepherdsStaffAppDataFolder()
        {
            return Path.Combine(GetFolderAllUsers(), SHEPHERDS_STAFF_APPDATA_FOLDER);
        }

        public string GetShepherdsStaffINIPathAndName()
        {
            return Path.Combine(GetShepherdsStaffAppDataFolder(), SHEPHERDS_STAFF_INI_FILENAME);
        }

        public string GetShepherdsStaffKeyName_DatabaseName()
        {
            return SHEPHERDS_STAFF_KEYNAME_DATABASENAME;
        }

        public string GetShepherdsStaffKeyName_DatabasePath()
        {
            return SHEPHERDS_STAFF_KEYNAME_DATABASEPATH;
        }
    }
}
