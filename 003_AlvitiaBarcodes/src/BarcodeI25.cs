/*
 * Encodes a digit string two digits per character between fixed start and stop characters,
 * optionally appending a check digit and giving the last pair a readable form. Each of the three
 * public methods chooses one flag combination and validates through checkValidData before
 * encoding. BarcodeITF14 and BarcodeOPC inherit the start and stop constants and supply their own
 * encodeData and checkValidData.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    
    [GuidAttribute("B914DCE6-07EF-4C33-9998-A7FA567F358E")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeI25 : BarcodeBase, IBarcodeI25
    {
        /// <summary>
        /// The derived classes wrap their output in this same start and stop pair.
        /// </summary>
        internal const string sStartChar = "ª";
        internal const string sStopChar = "«";

        public BarcodeI25()
        {
            this.sFontnameBase = "BC I25";

            this.bIsReadable = this.bIsCheckDigit = true;
        }

        [ComVisible(true)]
        public string I25(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, false, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string I25Check(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, false, out sErrorMessage);
            return sEncoded;
        }

        [ComVisible(true)]
        public string I25CheckHR(string sData) 
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);

            return sEncoded;
        }

        internal override bool encodeData(string sData, out string sEncoded, bool bReadable, bool bCheckDigit, bool bMask, out string sMessage)
        {
            sMessage = "";
            sEncoded = "";
            string sLoc;

            int nChk = 0;

            if (bCheckDigit)
            {
                // The check is computed with a leading zero when the data length is even, the same
                // zero the odd-length padding below adds to data plus check, so the digit
                // positions agree. Example: "1234" is checked as "01234" and encoded as "01234c".
                nChk = getCheckNumeric(sData.Length % 2 == 0 ? "0" + sData : sData, 3, 1);
                sLoc = sData + nChk.ToString();
            }
            else
                sLoc = sData;

            //if odd make even by adding preceding zero
            if (sLoc.Length % 2 == 1)
                sLoc = "0" + sLoc;

            int nChr;
            int nRpt = sLoc.Length / 2;
            for (int i = 0; i < nRpt; i++)
            {
                // Ordinary pairs map 00–93 to 33–126 and 94–99 to 161–166, so "12" gives 45 and
                // "95" gives 162; a pair that fails to parse is skipped.
                if (int.TryParse(sLoc.Substring(i * 2, 2), out nChr))
                {
                    // Only a final pair holding the check digit in readable mode shifts
                    // differently: 00–10 to 130–140, 11–22 to 145–156, 23–99 to 174–250, so "07"
                    // gives 137.
                    if (i == nRpt-1 && bCheckDigit && bReadable)
                    {
                        if (nChr < 11)
                            nChr += 130;
                        else if (nChr < 23)
                            nChr += 134;
                        else        
                            nChr += 151;

                    }
                    else 
                        nChr += nChr < 94 ? 33 : 67;
                    sEncoded += getUnicodeChar(nChr);
                }
            }

            sEncoded = sStartChar + sEncoded + sStopChar;

            return true;
        }

        /// <summary>
        /// Only digit content and length are checked, since I25Check and I25CheckHR append the
        /// check rather than read one.
        /// </summary>
        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            sMessage = "";
            if (!isDataNumeric(sData, out sMessage)) return false;

            return checkDataLength(sData, sDataAddon, out sMessage, true);
        }
    }
}
