using System;
using System.Text;
using System.Runtime.InteropServices;


namespace Alvitia.Barcodes
{
	/// <summary>
	/// Base class for the barcode encoders
	/// </summary>
	[Guid("95E23FF2-125D-43D0-B446-5FA2F557FB80")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	abstract public class BarcodeBase : IBarcodeBase
	{
		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal string sFontnameBase;

		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal int nMinLength;

		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal bool bIsReadable;

		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal bool bIsCheckDigit;

		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal bool bIsMaskSS;

		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal bool bIsBearerBars;

		/// <summary>
		/// Required to get information about the Barcode
		/// </summary>
		internal string sErrorMessage;

		/// <summary>
		/// Derived classes must define this method and build encoded data
		/// </summary>
		/// <param name="sData"> the data to be encoded</param>
		/// <param name="sEncoded"> the encoded string of characters to use with the encoding font</param>
		/// <param name="bReadable">if true, add readable digits</param>
		/// <param name="bCheckDigit">if true, construct a check digit</param>
		/// <param name="bMask">if true, construct a masked barcode</param>
		/// <param name="sMessage"> the error message (if any) if return is false</param>
		/// <returns>returns true on success, false on failure</returns>
		abstract internal bool encodeData(
			string sData,
			out string sEncoded,
			bool bReadable,
			bool bCheckDigit,
			bool bMask,
			out string sMessage);

		/// <summary>
		/// Derived classes must define this method and validate the input data
		/// </summary>
		/// <param name="sData">the data to be encoded</param>
		/// <param name="sDataAddon"> the addon data to be encoded (if any)</param>
		/// <param name="sMessage"> the error message (if any) if return is false</param>
		/// <returns>returns true on success, false on failure</returns>
		abstract internal bool checkValidData(
			string sData,
			string sDataAddon,
			out string sMessage);

		/// <summary>
		/// Determine if the Barcode can be adorned with readable text
		/// </summary>
		/// <returns>true if the Barcode can be adorned with text representing the data</returns>
		public bool IsReadable()
		{
			return bIsReadable;
		}



		/// <summary>
		/// Determine if the Barocde can be adorned with a check digit
		/// </summary>
		/// <returns>true if the Barocde can be adorned with a check digit</returns>
		public bool IsCheckDigit()
		{
			return bIsCheckDigit;
		}



		/// <summary>
		/// Determine if the Barcode can be Masked
		/// </summary>
		/// <returns>true if the Barcode can be Masked</returns>
		public bool IsMaskSS()
		{
			return bIsMaskSS;
		}



		/// <summary>
		/// Determine if the Barcode can have Bearer Bars
		/// </summary>
		/// <returns>true if the Barcode can have Bearer Bars</returns>
		public bool IsBearerBars()
		{
			return bIsBearerBars;
		}

		
		
		/// <summary>
		/// Encode an addon barcode
		/// </summary>
		/// <param name="sData"> the data to be encoded for the barcode</param>
		/// <param name="sDataAddon"> the data to be encoded for the addon addon (if any) </param>
		/// <param name="bReadable">if true, add readable digits</param>
		/// <param name="bCheckDigit">if true, construct a check digit</param>
		/// <param name="bMask">if true, construct a masked barcode</param>
		/// <returns>the encoded addon barcode</returns>
		[ComVisible(true)]
		public virtual string encodeAddon(string sData,
								  string sDataAddon,
								 bool bReadable = false,
								 bool bCheckDigit = false,
								 bool bMask = false)
		{
			return encode(sData, bReadable, bCheckDigit, bMask);
		}



		/// <summary>
		/// Encode a barcode
		/// </summary>
		/// <param name="sData"> the data to be encoded</param>
		/// <param name="bReadable">if true, add readable digits</param>
		/// <param name="bCheckDigit">if true, construct a check digit</param>
		/// <param name="bMask">if true, construct a masked barcode</param>
		/// <returns>the encoded barcode</returns>
		[ComVisible(true)]
		public virtual string encode(string sData,
							 bool bReadable = false,
							 bool bCheckDigit = false,
							 bool bMask = false)
		{
			string s = "";

			// An empty result means failure; the message is left in sErrorMessage for
			// getLastError, and the return value of encodeData is not checked.
			if (checkValidData(sData, "", out sErrorMessage))
			{
				encodeData(sData, out s, bReadable, bCheckDigit, bMask, out sErrorMessage);
			}

			return s;
		}



		/// <summary>
		/// Derived classes may override this to perform other encoding to spec
		/// </summary>
		/// <param name="sData"> the data to be encoded</param>
		/// <param name="sDataAddon"> the addon data to be encoded (if any)</param>
		/// <param name="sEncoded"> the encoded string of characters to use with the encoding font</param>
		/// <param name="bReadable">if true, add readable digits</param>
		/// <param name="sMessage"> the error message (if any) if return is false</param>
		/// <returns></returns>
		virtual internal bool encodeData(
			string sData,
			string sDataAddon,
			out string sEncoded,
			bool bReadable,
			out string sMessage)
		{
			sEncoded = "";
			sMessage = "";

			return true;
		}

		/// <summary>return a meaningful error message</summary>
		/// <returns>return the class error message</returns>
		[ComVisible(true)]
		public string getLastError()
		{
			return sErrorMessage;
		}

		
		
		/// <summary>return a string to test passing Auto arguments to C#</summary>
		/// <param name="stest"></param>
		/// <returns>return a modified version of the input string</returns>
		virtual
		public string tester(string stest)
		{
			return "*%" + stest;
		}




		/// <summary>
		/// The fonts use windows-1252 encoding so that's the encoding I'm using here
		/// </summary>
		/// <param name="charIn">the input charater in the range of 0 to 255</param>
		/// <returns>the encoded windows-1252 char</returns>
		internal string getUnicodeChar(int charIn)
		{
			// Each value 0-255 maps to one byte, and windows-1252 turns that byte into the
			// character the barcode font draws at that code point.
			Encoding win1252 = Encoding.GetEncoding("windows-1252");
			// Convert.ToByte throws OverflowException for values outside 0-255, so every caller
			// must keep its offsets in that range.
			Byte[] bytes = new Byte[] { Convert.ToByte(charIn) };
			return new string(win1252.GetChars(bytes));
		}




		/// <summary>encode auuccessive numbers with a repeating modulo 4 pattern</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		internal string encodeAddonData(string sData)
		{
			// encode the data
			string sEncoded = "+";
			int index;

			// Only lengths 2 and 5 are handled; any other length falls into the five-digit branch,
			// and Substring throws if fewer than five characters remain.
			if (sData.Length == 2)
			{
				// The two-digit value modulo 4 picks the parity pattern; for example "13" gives 13
				// % 4 = 1, pattern "01".
				index = Convert.ToInt16(sData);
				index = index % 4;
				string[] sEncode = new string[] { "00",
										  "01",
										  "10",
										  "11" };
				string sParity = sEncode[index];

				for (int i = 0; i < 2; i++)
				{
					index = int.Parse(sData.Substring(i, 1));

					//If the encode bit is a 0, reverse the colors by adding 10 to the index value
					//IF the encode bit is a 1, add 0 to the index value
					sEncoded += ((char)(index + (sParity.Substring(i, 1) == "0" ? 203 : 193))).ToString();
					if (i == 0)
					{
						//add start character to be now 2 characters in the barcode
						sEncoded += "*";
					}
				}
			}
			else
			{
				// Five-digit add-on check: positions 0, 2 and 4 weigh 3 and positions 1 and 3
				// weigh 9, taken modulo 10. For "12345": 3+18+9+36+15 = 81, giving 1 and pattern
				// "10100".
				int checkValue = 0;
				for (int i = 0; i < 5; i++)
				{
					checkValue += int.Parse(sData.Substring(i, 1)) * (i % 2 == 0 ? 3 : 9);
				} // for
				checkValue = checkValue % 10;

				string[] sEncode = new string[] { "11000",
										  "10100",
										  "10010",
										  "10001",
										  "01100",
										  "00110",
										  "00011",
										  "01010",
										  "01001",
										  "00101" };
				for (int i = 0; i < 5; i++)
				{
					index = int.Parse(sData.Substring(i, 1));

					//If the encode value is a 0, reverse the colors by adding 10 to the index value
					//IF the encode value is a 1, add 0 to the index value
					sEncoded += ((char)(index + (sEncode[checkValue].Substring(i, 1) == "0" ? 203 : 193))).ToString();

					// Separators go between digits only, so five digits give four separators.
					if (i != 4)
					{
						//Add separator characters to be 5 characters in the barcode
						sEncoded += "*";
					}
				} // for
			}
			//add check charcters for the end of the add-on
			sEncoded += "=";

			return sEncoded;
		}



		/// <summary>
		/// All numbers accepted
		/// </summary>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>found message</returns>
		internal bool isDataNumeric(string sData, out string sMessage)
		{
			sMessage = "";
			foreach (char c in sData)
			{
				if (!char.IsDigit(c))
				{
					sMessage = "Invalid data - Numeric only";
					return false;
				}
			} // foreach

			return true;
		}



		/// <summary>
		/// All Ascii characters &lt; 32 or &gt; 126 flagged as invalid
		/// </summary>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>found ascii</returns>
		internal bool isDataAscii(string sData, out string sMessage)
		{
			int min = 32;		// space
			int max = 126;		// tilde
			sMessage = "";

			int iCharcode;
			foreach (char c in sData)
			{
				// Convert.ToInt32 takes the UTF-16 code unit, so any character above 126,
				// including non-Latin text, is rejected.
				iCharcode = Convert.ToInt32(c);
				if (iCharcode < min || iCharcode > max)
				{
					sMessage = "Invalid data";
					return false;
				}
			} // for
			return true;
		}



		/// <summary>
		/// Check the data to make sure it meets the spec:
		///     1. The length is the minimum or minimum+1 for a barcode with a check datigit appended
		///     2. The length is 2 or 5 for an addon
		/// Non-numerics, are not a problem for Code 128, they will be encoded
		/// </summary>
		/// <param name="sData"></param>
		/// <param name="sDataAddon"></param>
		/// <param name="sMessage"></param>
		/// <param name="bAllowCheck"></param>
		/// <returns>true if valid, false if not</returns>
		internal bool checkDataLength(
			string sData,
			string sDataAddon,
			out string sMessage,
			bool bAllowCheck = true)
		{
			sMessage = "";

			// for UPC_A and EAN_13, the data is not checked
			if (nMinLength == 0)
			{
				return true;
			}
			else
			{
				// With bAllowCheck, one extra character is accepted so data that already carries
				// its check digit still passes; for nMinLength 11, lengths 11 and 12 are valid.
				if (sData.Length < nMinLength || sData.Length > nMinLength + (bAllowCheck ? 1 : 0))
				{
					sMessage = "Data must contain " + nMinLength.ToString() + " numbers";
					return false;
				}
			}

			// An empty add-on is valid; a non-empty one must be exactly 2 or 5 long.
			if (sDataAddon.Length != 0 &&
				sDataAddon.Length != 2 &&
				sDataAddon.Length != 5)
			{
				sMessage = "Addon data must be 2 or 5 digits";
				return false;
			}

			return true;

		} // checkDataLength



		/// <summary>
		/// Calculate a check digit using all digits in the array, 1st digit = 3, 2nd = 1, alternating
		/// </summary>
		/// <param name="sData"></param>
		/// <param name="num1"></param>
		/// <param name="num2"></param>
		/// <returns>the checkdigit</returns>
		internal int getCheckNumeric(string sData, int num1 = 3, int num2 = 1)
		{
			int check = 0;
			int i = 0;
			// for UPC_A and EAN_13, the nMinlength is zero so the data length sets the bounds
			// for the other barcodes, the nMinLength serves as an important boundary
			int len = nMinLength == 0 ? sData.Length : nMinLength;
			for (i = 0; i < len; i++)
			{
				// Weights alternate from the left starting with num1; the default 3,1 on
				// "03600029145" gives a sum of 58 and a check digit of 2.
				check += int.Parse(sData.Substring(i, 1)) * (i % 2 == 0 ? num1 : num2);
			}//for
			check = check % 10;
			// This gives the amount that brings the sum to a multiple of 10, so a remainder of 0
			// stays 0 instead of becoming 10.
			check = (check == 0 ? 0 : 10 - (check));

			return check;
		}


		/// <summary>
		/// Calculate a check digit for the UPCE and EANE barcodes
		/// </summary>
		/// <param name="sData"></param>
		/// <returns>the checkdigit</returns>
		internal int getCheckNumericOPC(string sData)
		{
			int check = 0;
			int add = 0;
			int i = 0;
			for (i = 0; i < nMinLength; i++)
			{
				// Even positions are doubled and the digits of each product are summed, so 7*2 =
				// 14 adds 1+4 = 5.
				add = int.Parse(sData.Substring(i, 1)) * (i % 2 == 0 ? 2 : 1);
				check += add % 10;
				check += add / 10;
			}//for
			check %= 10;
			check = (check == 0 ? 0 : 10 - check);
			return check;
		}

	} //BarCodeEncode
} //namespace
