/*
 * Reuses the Code 128 encoder in EAN mode, putting FNC1 after each start character and shifting
 * the checksum to count it.
 */
using System;
using System.Runtime.InteropServices;


namespace Alvitia.Barcodes
{
	/// <summary>
	/// EAN 128 barcode encoder
	/// </summary>
	[Guid("942D90D8-6F24-4EC4-BD6D-62FB7A70E3E5")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class BarcodeEAN128 : BarcodeCode128, IBarcodeCode128
	{
		/// <summary>constructor</summary>
		public BarcodeEAN128()
			: base()
		{
			// Adds 102 to the checksum offset, weights data from 2, and reads input characters
			// literally.
			bEAN = true;

			sEAN = FNC1;
		}
	} // BarcodeEAN128	
} //namespace
