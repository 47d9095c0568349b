/*
 * Builds the encoded character string for an EAN-13 barcode from 12 or 13 digits, with readable
 * and add-on variants. Each public entry point clears sErrorMessage and runs checkValidData. Only
 * when that passes does it call encodeData, which indexes into the data without checking its
 * length. When validation fails it returns an empty string and the reason stays in sErrorMessage.
 * encodeAddon picks the add-on, readable or plain variant, and encode is encodeAddon with no
 * add-on.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    
    [GuidAttribute("CBCE5F3A-83E0-47D3-AB98-44585985C9A3")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeEAN13 : BarcodeBase, IBarcodeEAN13
    {
        /// <summary>
        /// nMinLength 12 counts the data digits without the check digit; checkValidData accepts
        /// exactly 12 digits as they are and otherwise compares the thirteenth.
        /// </summary>
        public BarcodeEAN13()
        {
            this.sFontnameBase = "BC EAN 13";
            this.nMinLength = 12;
            this.bIsReadable = true;
        }

        [ComVisible(true)]
        public override string encodeAddon(string sData, string sDataAddon, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            // A non-empty add-on takes precedence over bReadable, bCheckDigit and bMask are not
            // consulted, and a null sDataAddon throws on Length.
            if (sDataAddon.Length > 0) return EAN13ADDON(sData, sDataAddon);
            if (bReadable) return EAN13HR(sData);
            
            return EAN13(sData);
        }

        [ComVisible(true)]
        public override string encode(string sData, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            return encodeAddon(sData, "", bReadable, bCheckDigit, bMask);
        }

        [ComVisible(true)]
        public string EAN13(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, false, out sErrorMessage );

            return sEncoded;
        }

        [ComVisible(true)]
        public string EAN13HR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, false, out sErrorMessage );

            return sEncoded;
        }

        [ComVisible(true)]
        public string EAN13ADDON(string sData, string sDataAddon)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, sDataAddon, out sErrorMessage))
             {
                 // An empty add-on falls back to the readable encoding with no add-on.
                 if (sDataAddon.Length > 0)
                     encodeData(sData, sDataAddon, out sEncoded, true, out sErrorMessage);
                 else
                     encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);
             }
            return sEncoded;
        }

        
        /// <summary>
        /// For digits d0..d11 and check c the result is: a lead character from getUnicodeChar(81 +
        /// d0) when readable, "(", d1, five characters for d2..d6 chosen by d0's row, "-",
        /// 'A'+digit for d7..d11 and c, "(", and "&gt;" when readable.
        /// </summary>
        internal override bool encodeData(string sData, out string sEncoded, bool bReadable, bool bCheckDigit, bool bMask, out string sMessage)
        {
            int nChk = getCheckNumeric(sData, 1, 3);
            
            int n;
            sMessage = "";
            sEncoded = "";
            if (bReadable) sEncoded = getUnicodeChar(81 + int.Parse(sData.Substring(0, 1)));

            sEncoded += "(" + sData.Substring(1, 1);

            // A leading 0 copies d2..d6 unchanged, which is what the all-"A" first row would also
            // produce.
            if ((n = int.Parse(sData.Substring(0, 1))) == 0)
                sEncoded += sData.Substring(2, 5);
            else
            {
                // Example: "400638133393" has d0 = 4 and row "BAABB", so d2..d6 = 0,6,3,8,1 become
                // 'a','6','3','i','b'; "A" keeps the digit, "B" uses character 97 + digit.
                string[] sPatterns = new string[] { "AAAAA", "ABABB", "ABBAB", "ABBBA", "BAABB", "BBAAB", "BBBAA", "BABAB", "BABBA", "BBABA" };

                string sPattern = sPatterns[n];
                for (int i = 0; i < 5; i++)
                {
                    if (sPattern.Substring(i, 1) == "A")
                        sEncoded += sData.Substring(i + 2, 1);
                    else
                        sEncoded += ((char)(97 + int.Parse(sData.Substring(i + 2, 1)))).ToString();
                }
            }

            sEncoded += "-";
            // The right half ends with the computed check, never a supplied thirteenth digit,
            // which checkValidData has already required to be equal.
            string sAdd = sData.Substring(7, 5) + nChk.ToString();
            for (int i = 0; i < sAdd.Length; i++)
            {
                char c = sAdd[i];
                // Each digit maps to character 65 + digit, so '3' becomes 'D' and '9' becomes 'J'.
                sEncoded += ((char)(65 + int.Parse(c.ToString()))).ToString();
            }
            sEncoded += "(";
            if (bReadable) sEncoded += ">";
            return true;
        }

        /// <summary>
        /// Drops the last character of the main encoding, which is "&gt;" for EAN13ADDON's readable
        /// call, then appends a space and encodeAddonData's output.
        /// </summary>
        internal override bool encodeData(string sData, string sAddonData, out string sEncoded, bool bReadable, out string sMessage)
        {    
            bool bOK = encodeData(sData, out sEncoded, bReadable, false, false, out sMessage);
            sEncoded = sEncoded.Substring(0, sEncoded.Length-1) + " " + encodeAddonData(sAddonData);
            return bOK;
        }
        
        /// <summary>
        /// A thirteenth digit must equal the check from arguments 1 and 3, the same call encodeData
        /// makes; otherwise the message names the expected digit.
        /// </summary>
        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            sMessage = "";
            if (!isDataNumeric(sData, out sMessage)) return false;
          
            if (!checkDataLength(sData, sDataAddon, out sMessage, true)) return false;
            
            if (sData.Length == nMinLength)
                return true;
            
            int nChk = getCheckNumeric(sData, 1, 3);
            if (sData.Substring(nMinLength, 1) != nChk.ToString())
            { sMessage = "Check digit incorrect, should be " + nChk.ToString(); return false; } 

            return true;
        }
    }
}
