/*
 * Builds the encoded character string for an EAN-8 barcode from 7 or 8 digits, with readable and
 * add-on variants. Public methods reset sErrorMessage and validate with checkValidData. Only then
 * do they call encodeData, returning an empty string when validation fails. encodeAddon routes to
 * the add-on, readable or plain method. The add-on overload wraps the main encodeData.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    
    [GuidAttribute("C43D2A7F-0426-4B56-8565-D7CDD7728374")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeEAN8 : BarcodeBase, IBarcodeEAN8
    {
        /// <summary>
        /// nMinLength 7 excludes the check digit; an eighth digit, when given, must match it.
        /// </summary>
        public BarcodeEAN8()
        {
            this.sFontnameBase = "BC EAN 8";
    
            this.nMinLength = 7;
            this.bIsReadable = true;
        }

        [ComVisible(true)]
        public override string encodeAddon(string sData, string sDataAddon, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            // A non-empty add-on takes precedence over bReadable, and bCheckDigit and bMask are
            // not used.
            if (sDataAddon.Length > 0) return EAN8ADDON(sData, sDataAddon);
            if (bReadable) return EAN8HR(sData);

            return EAN8(sData);
        }

        [ComVisible(true)]
        public override string encode(string sData, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            return encodeAddon(sData, "", bReadable, bCheckDigit, bMask);
        }

        [ComVisible(true)]
        public string EAN8(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string EAN8HR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string EAN8ADDON(string sData, string sDataAddon)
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
        
        /// <summary>
        /// Result: "&lt;" when readable, "(", the first four digits as they are, "-", digits five
        /// to seven and the check each as 'A'+digit, "(", and "&gt;" when readable. Example:
        /// "5512345" gives "(5512-DEF", the check character and "(".
        /// </summary>
        internal override bool encodeData(string sData, out string sEncoded, bool bReadable, bool bCheckDigit, bool bMask, out string sMessage)
        {
            // Called with 3 and 1, the reverse of the EAN-13 class; the output always uses this
            // value rather than an eighth input digit.
            int nChk = getCheckNumeric(sData, 3, 1);
     
            sMessage = "";

            sEncoded = (bReadable ? "<" : "") + "(" + sData.Substring(0, 4) + "-";
            string sAdd = sData.Substring(4, 3) + nChk.ToString();
            for (int i = 0; i < sAdd.Length; i++)
            {
                char c = sAdd[i];
                sEncoded += ((char)(65 + int.Parse(c.ToString()))).ToString();
            }

            sEncoded += "(";
            if (bReadable) 
                sEncoded += ">";
            
            return true;
        }

        /// <summary>
        /// Replaces the last character, "&gt;" for EAN8ADDON's readable call, with a space followed
        /// by encodeAddonData's output.
        /// </summary>
        internal override bool encodeData(string sData, string sAddonData, out string sEncoded, bool bReadable, out string sMessage)
        {
            bool bOK = encodeData(sData, out sEncoded, bReadable, false, false, out sMessage);
            sEncoded = sEncoded.Substring(0, sEncoded.Length - 1) + " " + encodeAddonData(sAddonData);
            return bOK;
        }

        /// <summary>
        /// Data and add-on must both be numeric before the length check; with more than 7 digits
        /// the eighth must equal the computed check.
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
