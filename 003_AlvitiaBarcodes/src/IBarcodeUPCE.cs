/*
 * Declares the dual COM interface through which BarcodeUPCE exposes its plain, HR and add-on
 * encoders by name.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeUPCE
    {
        [ComVisible(true)]
        string UPCE(string sData);
        [ComVisible(true)]
        string UPCEHR(string sData);
        [ComVisible(true)]
        string UPCEADDON(string sData, string sDataAddon);

    }
}
