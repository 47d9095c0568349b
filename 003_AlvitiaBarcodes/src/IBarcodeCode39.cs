/*
 * Declares the dual COM interface for Code 39. It has one method for each combination of the Check
 * and Mask options, each in a plain and an HR form, eight in all. Every method takes the data
 * string and returns the encoded one.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeCode39
    {
        [ComVisible(true)]
        string Code39(string sData);
        [ComVisible(true)]
        string Code39HR(string sData);
        [ComVisible(true)]
        string Code39Check(string sData);
        [ComVisible(true)]
        string Code39CheckHR(string sData);
        [ComVisible(true)]
        string Code39Mask(string sData);
        [ComVisible(true)]
        string Code39MaskHR(string sData);
        [ComVisible(true)]
        string Code39CheckMask(string sData);
        [ComVisible(true)]
        string Code39CheckMaskHR(string sData);
    }
}
