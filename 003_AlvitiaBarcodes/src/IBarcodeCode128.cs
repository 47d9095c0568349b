/*
 * Declares the dual COM interface for Code 128: Auto, one method per code set A, B and C, and an
 * HR twin of each. Every method takes the data string and returns the encoded one.
 */
using System.Runtime.InteropServices;

namespace Alvitia.Barcodes
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBarcodeCode128
    {
        [ComVisible(true)]
        string Auto(string sData);
        [ComVisible(true)]
        string SetA(string sData);
        [ComVisible(true)]
        string SetB(string sData);
        [ComVisible(true)]
        string SetC(string sData);
        [ComVisible(true)]
        string SetAHR(string sData);
        [ComVisible(true)]
        string SetBHR(string sData);
        [ComVisible(true)]
        string SetCHR(string sData);
    }
}
