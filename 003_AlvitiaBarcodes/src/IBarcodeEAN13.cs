/*
 * Declares the dual COM interface through which BarcodeEAN13 exposes its plain, HR and add-on
 * encoders by name.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeEAN13
    {
        [ComVisible(true)]
        string EAN13(string sData);
        [ComVisible(true)]
        string EAN13HR(string sData);
        [ComVisible(true)]
        string EAN13ADDON(string sData, string sDataAddon);
    }
}
