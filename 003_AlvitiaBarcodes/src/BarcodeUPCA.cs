/*
 * Builds the encoded character string for a UPC-A barcode from 11 or 12 digits, with readable and
 * add-on variants. Public methods clear sErrorMessage, validate with checkValidData and only then
 * call encodeData. They return an empty string when validation fails. StringOffset turns each
 * digit into a character shifted from a chosen base character. The add-on overload appends
 * encodeAddonData's output to the main string.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    
    [GuidAttribute("B8580F06-13A0-47A1-BDFC-3C7CCB1574E2")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeUPCA : BarcodeBase, IBarcodeUPCA
    {
        public BarcodeUPCA()
        {
            this.sFontnameBase = "BC UPC A";
            this.nMinLength = 11;
            this.bIsReadable = true;
        }

        [ComVisible(true)]
        public override string encodeAddon(string sData, string sDataAddon, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            if (sDataAddon.Length > 0) return UPCAADDON(sData, sDataAddon);
            // A non-empty add-on takes precedence over bReadable, and bCheckDigit and bMask are
            // not used.
            if (bReadable) return UPCAHR(sData); 

            return UPCA(sData);
        }

        [ComVisible(true)]
        public override string encode(string sData, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            return encodeAddon(sData, "", bReadable, bCheckDigit, bMask);
        }

        [ComVisible(true)]
        public string UPCA(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string UPCAHR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string UPCAADDON(string sData, string sDataAddon)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, sDataAddon, out sErrorMessage))
             {
                 if (sDataAddon.Length > 0)
                     encodeData(sData, sDataAddon, out sEncoded, true, out sErrorMessage);
                 else
                     encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);
             }
            return sEncoded;
        }

        internal override bool encodeData(string sData, out string sEncoded, bool bReadable, bool bCheckDigit, bool bMask, out string sMessage)
        {
            // The output always uses this computed check; a twelfth input digit has already been
            // required to equal it and is not read here.
            int nChk = getCheckNumeric(sData, 3, 1);
            
            sMessage = "";

            // Readable layout: the first digit from base 'Q', "(", the first digit again from base
            // '¡', digits two to six as they are, "-", digits seven to eleven from 'A', the check
            // from 'q', "(", and the check from 'Q'.
            if (bReadable)
            {
                sEncoded = StringOffset(sData.Substring(0, 1), 'Q') + "(";
                sEncoded += StringOffset(sData.Substring(0, 1), '¡');
                sEncoded += sData.Substring(1, 5) + "-";
                sEncoded += StringOffset(sData.Substring(6, 5), 'A');
                sEncoded += StringOffset(nChk.ToString(), 'q') + "(";
                sEncoded += StringOffset(nChk.ToString(), 'Q');
            }
            else
            {
                // The plain layout keeps the first six digits as they are and shifts digits seven
                // to eleven and the check from 'A', so '7' becomes 'H'.
                sEncoded = "(" + sData.Substring(0, 6) + "-";
                sEncoded += StringOffset(sData.Substring(6, 5), 'A');
                sEncoded += StringOffset(nChk.ToString(), 'A');
                sEncoded += "(";
            }
            return true;
        }

        /// <summary>
        /// Each character must be a digit or int.Parse throws; '5' with base 'A' gives 'F', and an
        /// empty input gives an empty string.
        /// </summary>
        internal string StringOffset(string sInput, char cBase)
        {
            string sLoc = "";
            foreach (char c in sInput)
                sLoc += ((char)(cBase + int.Parse(c.ToString()))).ToString();
            
            return sLoc;
        }

        /// <summary>
        /// Unlike the EAN classes, nothing is trimmed and no space is added; the add-on output
        /// follows the closing "(" directly.
        /// </summary>
        internal override bool encodeData(string sData, string sAddonData, out string sEncoded, bool bReadable, out string sMessage)
        {
            bool bOK = encodeData(sData, out sEncoded, bReadable, false, false, out sMessage);
            sEncoded = sEncoded + encodeAddonData(sAddonData);
            return bOK;
        }
        
        /// <summary>
        /// Requires numeric data and add-on and an allowed length; when a twelfth digit is present
        /// it must equal the computed check.
        /// </summary>
        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            sMessage = "";
            if (!isDataNumeric(sData, out sMessage)) return false;
            if (!isDataNumeric(sDataAddon, out sMessage)) return false;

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
