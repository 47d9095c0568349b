using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    /// <summary>
    /// Code 39 encoder: the 43 symbols are written as themselves, every other character as its
    /// Full ASCII pair, between start and stop characters.
    /// </summary>
    [ComVisible(true)]

    [GuidAttribute("B7378540-CFB3-4614-80B1-D68F2949A430")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeCode39 : BarcodeBase, IBarcodeCode39
    {
        /// <summary>
        /// The symbols in value order 0 to 42; the first 39 (up to space) stand for themselves.
        /// </summary>
        internal const string sSymbols = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";

        public BarcodeCode39()
        {
            this.sFontnameBase = "BC 39";

            this.bIsReadable = this.bIsCheckDigit = this.bIsMaskSS = true;
            this.bIsBearerBars = false;
        }

        [ComVisible(true)]
        public string Code39(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, false, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39HR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, false, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39Check(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39CheckHR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39Mask(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, false, true, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39MaskHR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, false, true, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39CheckMask(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, true, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string Code39CheckMaskHR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, true, out sErrorMessage);

            return sEncoded;
        }

        /// <summary>
        /// Start and stop are "*", or "!" when masked; the check character is the symbol at the
        /// sum of the symbol values modulo 43. Readable text comes from the HR font family.
        /// </summary>
        internal override bool encodeData(string sData, out string sEncoded, bool bReadable, bool bCheckDigit, bool bMask, out string sMessage)
        {
            sMessage = "";
            string sSym = "";
            string str;
            int val;

            for (int i = 0; i < sData.Length; i++)
            {
                int c = sData[i];
                // ~nnn is read as in BarcodeCode128.buildDataArray: 000-031 and 127 give that
                // control character, 032-126 that character.
                if (c == '~' &&
                    sData.Length > (i + 3) &&
                    isDataNumeric(sData.Substring(i + 1, 3), out str) &&
                    int.TryParse(sData.Substring(i + 1, 3), out val) &&
                    val < 128)
                {
                    c = val;
                    i += 3;
                }
                int nSym = sSymbols.IndexOf((char)c);
                sSym += (nSym >= 0 && nSym < 39) ? ((char)c).ToString() : getFullAscii(c);
            }

            if (bCheckDigit)
            {
                int nChk = 0;
                foreach (char s in sSym)
                    nChk += sSymbols.IndexOf(s);
                sSym += sSymbols[nChk % 43];
            }

            // A space glyph can't print as bars, so the space symbol is written as 172.
            string sStartStop = bMask ? "!" : "*";
            sEncoded = sStartStop + sSym.Replace(" ", getUnicodeChar(172)) + sStartStop;
            return true;
        }

        /// <summary>
        /// The Full ASCII pair for a character that is not one of the first 39 symbols.
        /// </summary>
        internal string getFullAscii(int c)
        {
            if (c == 0) return "%U";
            if (c < 27) return "$" + (char)('A' + c - 1);
            if (c < 32) return "%" + (char)('A' + c - 27);
            if (c == 58) return "/Z";
            if (c == 64) return "%V";
            if (c == 96) return "%W";
            if (c < 58) return "/" + (char)('A' + c - 33);
            if (c < 64) return "%" + (char)('F' + c - 59);
            if (c < 96) return "%" + (char)('K' + c - 91);
            if (c < 123) return "+" + (char)('A' + c - 97);
            return "%" + (char)('P' + c - 123);
        }

        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            return isDataAscii(sData, out sMessage);
        }
    }
}
