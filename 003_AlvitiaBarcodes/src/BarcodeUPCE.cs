/*
 * Reduces a 10-digit number to the six-digit UPC-E form and encodes it, with readable and add-on
 * variants. Public methods clear sErrorMessage, validate and then call encodeData. That call can
 * still fail when the data fits none of the reduction rules, leaving an empty result and the
 * message in sErrorMessage. The check digit is not output; it selects which of the six digits
 * become shifted characters. The add-on overload adds the add-on only after the main encoding
 * succeeds.
 */
using System;
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    
    [GuidAttribute("71148812-C6B4-4E68-802C-F6CD9E561B5B")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class BarcodeUPCE : BarcodeBase, IBarcodeUPCE
    {
        /// <summary>
        /// nMinLength 10; checkValidData compares no check digit for this type.
        /// </summary>
        public BarcodeUPCE()
        {
            this.sFontnameBase = "BC UPC E";
            this.nMinLength = 10;
            this.bIsReadable = true;
        }

        [ComVisible(true)]
        public override string encodeAddon(string sData, string sDataAddon, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            if (sDataAddon.Length > 0) return UPCEADDON(sData, sDataAddon);
            if (bReadable) return UPCEHR(sData);

            return UPCE(sData);
        }

        [ComVisible(true)]
        public override string encode(string sData, bool bReadable = false, bool bCheckDigit = false, bool bMask = false)
        {
            return encodeAddon(sData, "", bReadable, bCheckDigit, bMask);
        }

        [ComVisible(true)]
        public string UPCE(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, false, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string UPCEHR(string sData)
        {
            sErrorMessage = "";
            string sEncoded = "";
            if (checkValidData(sData, "", out sErrorMessage))
                encodeData(sData, out sEncoded, true, true, false, out sErrorMessage);

            return sEncoded;
        }

        [ComVisible(true)]
        public string UPCEADDON(string sData, string sDataAddon)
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
            // Called with 1 and 3, as in the EAN-13 class; the result chooses the parity row
            // below.
            int nChk = getCheckNumeric(sData, 1, 3);
            
            sMessage = "";
            

            string sLoc;
            // Digits 3 to 5 decide the reduction; the last kept digit records which rule was used
            // (0-2, 3, 4, or the sixth digit itself). Each rule drops leading zeros of the
            // five-digit product number, so it applies only while that number is small enough.
            string sDec = sData.Substring(2, 3);
            // Example: "1230000045" has digits three to five "300" and a product number of 45, so
            // the second rule keeps "123" and "45" and adds marker 3, giving "123453".
            int nProduct = int.Parse(sData.Substring(5, 5));
            if ("000 100 200".IndexOf(sDec) != -1 && nProduct < 1000)
                sLoc = sData.Substring(0, 2) + sData.Substring(7, 3) + sData.Substring(2, 1);
            else if ("300 400 500 600 700 800 900".IndexOf(sDec) != -1 && nProduct < 100)
                sLoc = sData.Substring(0, 3) + sData.Substring(8, 2) + "3";
            else
            {
                sDec = sData.Substring(3, 2);
                // The last rule's sixth digit is always 5–9, so it cannot collide with the markers
                // 0–4 the other rules produce.
                if ("10 20 30 40 50 60 70 80 90".IndexOf(sDec) != -1 && nProduct < 10)
                    sLoc = sData.Substring(0, 4) + sData.Substring(9, 1) + "4";
                else if (nProduct >= 5 && nProduct < 10)
                    sLoc = sData.Substring(0, 5) + sData.Substring(9, 1);
                else
                {
                    sEncoded = "";
                    sMessage = "Data cannot be reduced to UPC E";
                    return false;
                }
            }
            sEncoded = "(";
            // The row is indexed by the check digit: "E" turns a digit into 'a'+digit and "O"
            // keeps it. For "123453" with check 0, row "EEEOOO" gives "(bcd453)".
            string[] sArr = new string[]{"EEEOOO", "EEOEOO", "EEOOEO", "EEOOOE", "EOEEOO", "EOOEEO", "EOOOEE",
              "EOEOEO", "EOEOOE", "EOOEOE"};
            for (int i = 0; i < 6; i++)
            {
                if (sArr[nChk].Substring(i, 1) == "E")
                    sEncoded += StringOffset(sLoc.Substring(i, 1), 'a');
                else
                    sEncoded += sLoc.Substring(i, 1);
               
            }
            sEncoded += ")";
            return true;
        }

        internal string StringOffset(string sInput, char cBase)
        {
            string sLoc = "";
            foreach (char c in sInput)
                sLoc += ((char)(cBase + int.Parse(c.ToString()))).ToString();

            return sLoc;
        }

        internal override bool encodeData(string sData, string sAddonData, out string sEncoded, bool bReadable, out string sMessage)
        {
            // A failed reduction stops here, with sEncoded empty and the message already set.
            bool bOK = encodeData(sData, out sEncoded, bReadable, false, false, out sMessage);
            if (!bOK) return false;

            // Here the last character of the add-on encoding is dropped rather than the main
            // string's, and a space separates the two.
            string sEncAdd =" " + encodeAddonData(sAddonData);
            sEncoded = sEncoded +  sEncAdd.Substring(0, sEncAdd.Length-1);
            return bOK;
        }

        /// <summary>
        /// Requires numeric data and add-on and an allowed length, passing false to
        /// checkDataLength; whether the digits can be reduced is found out only in encodeData.
        /// </summary>
        internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
        {
            sMessage = "";
            if (!isDataNumeric(sData, out sMessage)) return false;
            if (!isDataNumeric(sDataAddon, out sMessage)) return false;

            if (!checkDataLength(sData, sDataAddon, out sMessage, false)) return false;

            return true;
        }
    }
}
