/*
 * Encodes 9 digits plus a check, or 10 validated digits, with BarcodeI25's pair scheme, taking the
 * check from getCheckNumericOPC instead of getCheckNumeric. OPC validates with checkValidData
 * before calling encodeData. It returns an empty string with sErrorMessage set when validation
 * fails.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]

    [GuidAttribute("A58C2554-0889-41F5-B3AA-64B69FD08A1C")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeOPC : BarcodeI25, IBarcodeOPC
    {
        /// <summary>
        /// The second assignment leaves bIsCheckDigit false while bIsReadable stays true;
        /// nMinLength 9 excludes the check digit.
        /// </summary>
        public BarcodeOPC()
        {
            this.sFontnameBase = "BC I25";

            this.bIsReadable = this.bIsCheckDigit = true;
            this.bIsCheckDigit = false;
            this.nMinLength = 9;
         }

        [ComVisible(true)]
        public string OPC(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, false, false, out sErrorMessage);

            return sEncoded;
        }
      
        internal override bool encodeData(string sData, out string sEncoded, bool bReadable, bool bCheckDigit, bool bMask, out string sMessage)
        {
            sMessage = "";
            sEncoded = "";
            string sLoc;
            
            int nChr;

            int nChk = 0;
            // Nine digits plus the check make ten, five pairs; a tenth digit, already validated,
            // is kept as given.
            if (sData.Length == nMinLength)
            {
                nChk = getCheckNumericOPC(sData);
                sLoc = sData + nChk.ToString();
            }
            else
                sLoc = sData;

            for (int i = 0; i < sLoc.Length / 2; i++)
            {
                if (int.TryParse(sLoc.Substring(i * 2, 2), out nChr))
                {
                    // Same mapping as the base: pairs 00–93 add 33, pairs 94–99 add 67.
                    nChr += nChr < 94 ? 33 : 67;
                    sEncoded += getUnicodeChar(nChr);
                }
            }
            sEncoded = sStartChar + sEncoded + sStopChar;
            return true;
        }

        /// <summary>
        /// A tenth digit must equal getCheckNumericOPC's result, and the message names the expected
        /// digit.
        /// </summary>
        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            sMessage = "";
            if (!isDataNumeric(sData, out sMessage)) return false;

            if (!checkDataLength(sData, sDataAddon, out sMessage, true)) return false;

            if (sData.Length == nMinLength)
                return true;

            int nChk = getCheckNumericOPC(sData);
            if (sData.Substring(nMinLength, 1) != nChk.ToString())
            { sMessage = "Check digit incorrect, should be " + nChk.ToString(); return false; }

            return true;
        }
    }
}
