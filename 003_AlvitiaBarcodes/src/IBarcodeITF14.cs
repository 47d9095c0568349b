/*
 * Declares the dual COM interface through which BarcodeITF14 exposes its only named encoder,
 * ITF14.
 */
using Alvitia.Barcodes;
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeITF14
    {
        [ComVisible(true)]
        string ITF14(string sData);
    }
}
