/*
 * Declares the dual COM interface through which BarcodeUPCA exposes its plain, HR and add-on
 * encoders by name.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeUPCA
    {
        [ComVisible(true)]
        string UPCA(string sData);
        [ComVisible(true)]
        string UPCAHR(string sData);
        [ComVisible(true)]
        string UPCAADDON(string sData, string sDataAddon);

    }
}
