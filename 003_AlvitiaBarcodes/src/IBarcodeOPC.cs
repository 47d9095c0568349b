/*
 * Declares the dual COM interface exposing BarcodeOPC's single named encoder, OPC.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeOPC
    {
        [ComVisible(true)]
        string OPC(string sData);
    }

}
