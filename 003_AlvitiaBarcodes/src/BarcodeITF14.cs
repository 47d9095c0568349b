/*
 * Encodes an ITF-14 number with BarcodeI25's pair scheme, from 13 digits plus a computed check or
 * 14 digits whose last one matches it. It reuses the start and stop characters and the
 * sFontnameBase set by BarcodeI25's constructor, which runs before this one. ITF14 validates, then
 * encodes.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]

    [GuidAttribute("82120173-A8BC-4CAB-AA06-4D2027D72DE9")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeITF14 : BarcodeI25, IBarcodeITF14
    {
        /// <summary>
        /// Turns off bIsCheckDigit, which the BarcodeI25 constructor had set true.
        /// </summary>
        public BarcodeITF14()
        {
            this.nMinLength = 13;

            this.bIsReadable = this.bIsBearerBars = true;
            this.bIsCheckDigit = false;
        }

        [ComVisible(true)]
        public string ITF14(string sData)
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

            // Thirteen digits plus the check make fourteen, seven pairs; a validated fourteenth
            // digit is used as given.
            int nChk = getCheckNumeric(sData, 3, 1);
            if (sData.Length == nMinLength)
                sLoc = sData + nChk.ToString();
            else
                sLoc = sData;

            for (int i = 0; i < sLoc.Length / 2; i++)
            {
                if (int.TryParse(sLoc.Substring(i * 2, 2), out nChr))
                {
                    // bReadable and bCheckDigit are not consulted; every pair uses the plain +33
                    // or +67 mapping.
                    nChr += nChr < 94 ? 33 : 67;
                    sEncoded += getUnicodeChar(nChr);
                }
            }
            sEncoded = sStartChar + sEncoded + sStopChar;
            return true;
        }

        /// <summary>
        /// A fourteenth digit must equal the check from arguments 3 and 1, which is the same value
        /// encodeData computes.
        /// </summary>
        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            sMessage = "";
            if (!isDataNumeric(sData, out sMessage)) return false;

            if (!checkDataLength(sData, sDataAddon, out sMessage, true)) return false;

            if (sData.Length == nMinLength)
                return true;

            int nChk = getCheckNumeric(sData, 3, 1);
            if (sData.Substring(nMinLength, 1) != nChk.ToString())
            { sMessage = "Check digit incorrect, should be " + nChk.ToString(); return false; }

            return true;
        }
    }
}
