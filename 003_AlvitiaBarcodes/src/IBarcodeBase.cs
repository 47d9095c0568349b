/*
 * Declares the common COM-visible surface: capability queries, encode and encodeAddon, and
 * getLastError. The encode signatures match those the EAN and UPC classes override. Those classes
 * ignore bCheckDigit and bMask.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    public interface IBarcodeBase
    {
        [ComVisible(true)]
        bool IsReadable();
        [ComVisible(true)]
        bool IsCheckDigit();
        [ComVisible(true)]
        bool IsMaskSS();
        [ComVisible(true)]
        bool IsBearerBars();
        [ComVisible(true)]
        string encodeAddon(string sData, string sDataAddon, bool bReadable=false, bool bCheckDigit=false, bool bMask=false);
        [ComVisible(true)]
        string encode(string sData, bool bReadable=false, bool bCheckDigit=false, bool bMask=false);
        [ComVisible(true)]
        string getLastError();
        /// <summary>
        /// Function for testing only!!
        /// </summary>
        /// <param name="stest">testdata</param>
        /// <returns>string for unit testing</returns>
        [ComVisible(true)]
        string tester(string stest);
    }
}
