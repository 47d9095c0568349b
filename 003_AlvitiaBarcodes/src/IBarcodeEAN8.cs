/*
 * Declares the dual COM interface through which BarcodeEAN8 exposes its plain, HR and add-on
 * encoders; the add-on digits are passed separately.
 */
using Alvitia.Barcodes;
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeEAN8
    {
        [ComVisible(true)]
        string EAN8(string sData);
        [ComVisible(true)]
        string EAN8HR(string sData);
        [ComVisible(true)]
        string EAN8ADDON(string sData, string sDataAddon);
    }
}
