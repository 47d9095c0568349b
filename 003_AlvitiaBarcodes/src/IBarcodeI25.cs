/*
 * Declares the dual COM interface for BarcodeI25: encoding without a check digit, with one, and
 * with one plus the readable form.
 */
using Alvitia.Barcodes;
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeI25
    {
        [ComVisible(true)]
        string I25(string sData);
        [ComVisible(true)]
        string I25Check(string sData);
        [ComVisible(true)]
        string I25CheckHR(string sData);
    }
}
