using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;


namespace Alvitia.Barcodes
{
	/// <summary>
	/// Code 128 barcode encoder
	/// </summary>
	[Guid("CD14AA7F-8DF1-4444-8F35-DDCB4BE4C673")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	public class BarcodeCode128 : BarcodeBase, IBarcodeCode128
	{
		internal const string StartA = "\xA9";               //©
		internal const string StartB = "\xAA";               //ª
		internal const string StartC = "\xAB";               //«
		internal const string Stop = "\xAE";                 //®
		internal const string FNC1 = "\xA8";                 //¨


		// These strings are used to conrol the insertion of Control Codes
		internal const string sLookupIn = "F1 F2 F3 F4 SH CA CB CC";        // Increment by 3 bwetween elements
		/// <summary>
		/// Each output character lines up with a three-character slot in sLookupIn, so index / 3
		/// picks the matching code. The FNC4 slot holds \x00 because buildEncoded emits FNC4
		/// separately for each set.
		/// </summary>
		internal const string sLookupOut = "\xA8\xA3\xA2\x00\xA4\xA7\xA6\xA5";// FNC1 FNC2 FNC3 FNC4 SHIFT CodeA CodeB CodeC
		internal bool bSetA;
		internal bool bSetB;
		internal bool bSetC;
		internal bool bEAN;
		internal List<string> data = new List<string>();
		internal string sStartChar;
		internal string sStopChar;
		internal string sEAN;				// FNC1

		/// <summary>
		/// Start value added to the weighted sum: 103/104/105 for Sets A/B/C, plus 102 for a
		/// leading FNC1 in EAN mode.
		/// </summary>
		internal int modOffset;


		/// <summary>constructor</summary>
		public BarcodeCode128()
		{
			sFontnameBase = "BC 128";

			bIsReadable = true;

			bEAN = bSetA = bSetB = bSetC = false;
			sStopChar = Stop;
			sEAN = "";     // FNC1
		}


		// Interface methods
		/// <summary>Base procedure overridden for code 128</summary>
		/// <param name="sData"></param>
		/// <param name="bReadable"></param>
		/// <param name="bCheckDigit"></param>
		/// <param name="bMask"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public override string encode(string sData,
							  bool bReadable = false,
							  bool bCheckDigit = false,
							  bool bMask = false)
		{
			return Auto(sData);
		}



		/// <summary>Encode the string in the most efficient mode (A, B or mixed C|)</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string Auto(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			if (checkValidData(sData, "", out sErrorMessage))
			{
				sEncoded = Auto(sData, out sErrorMessage);
			}

			return sEncoded;
		}



		/// <summary>Encode the string in mode A</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string SetA(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			if (checkValidData(sData, "", out sErrorMessage))
			{
				sEncoded = SetABC("A", sData, out sErrorMessage);
			}

			return sEncoded;
		}



		/// <summary>Encode the string in mode B</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string SetB(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			if (checkValidData(sData, "", out sErrorMessage))
			{
				sEncoded = SetABC("B", sData, out sErrorMessage);
			}

			return sEncoded;
		}



		/// <summary>Encode the string in mode C</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string SetC(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			if (checkValidData(sData, "", out sErrorMessage))
			{
				sEncoded = SetABC("C", sData, out sErrorMessage);
			}

			return sEncoded;
		}



		/// <summary>Encode the string in mode A with human readable text</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string SetAHR(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			if (checkValidData(sData, "", out sErrorMessage))
			{
				sEncoded = SetABHR("A", sData, out sErrorMessage);
			}

			return sEncoded;
		}



		/// <summary>Encode the string in mode B with human readable text</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string SetBHR(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			if (checkValidData(sData, "", out sErrorMessage))
			{
				sEncoded = SetABHR("B", sData, out sErrorMessage);
			}

			return sEncoded;
		}



		/// <summary>Encode the string in mode C with human readable text</summary>
		/// <param name="sData"></param>
		/// <returns>the encoded string</returns>
		[ComVisible(true)]
		public string SetCHR(string sData)
		{
			string sEncoded = "";

			sErrorMessage = "";
			// EAN data is checked as digits only, because buildDataArray keeps ^F1 as plain
			// characters in EAN mode. Other data may hold ^F1 markers at even digit boundaries.
			if (bEAN)
			{
				if (isDataNumeric(sData, out sErrorMessage))
				{
					sEncoded = SetCHR(sData, out sErrorMessage);
				}
			}
			else
			{
				if (checkValidDataFNC1(sData, "", out sErrorMessage))
				{
					sEncoded = SetCHR(sData, out sErrorMessage);
				}
			}

			return sEncoded;
		}



		// Derived Classes do not implement this
		internal override bool encodeData(
			string sData,
			out string sEncoded,
			bool bReadable,
			bool bCheckDigit,
			bool bMask,
			out string sMessage)
		{
			sEncoded = "";
			sMessage = "NOT SUPPORTED";
			return false;
		}


		// Encode classes
		/// <summary>Encode the string in A, B or C</summary>
		/// <param name="sSet"></param>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>the encoded string</returns>
		internal string SetABC(string sSet, string sData, out string sMessage)
		{
			string sText = "";
			sMessage = "";

			bSetA = sSet == "A";
			bSetB = sSet == "B";
			bSetC = sSet == "C";

			sStartChar = bSetA ? StartA : bSetB ? StartB : StartC;
			modOffset = bSetA ? 103 : bSetB ? 104 : 105;
			if (bEAN)
			{
				// The FNC1 after the start character has value 102 at weight 1, so the data
				// weights begin at 2; the value is folded into the offset here.
				modOffset += 102;
			}

			int checksum = 0;
			string sCheck;
			int dMode = bSetA ? 1 : bSetB ? 2 : 3;

			// Convert data string to an array of chars and control sets

			buildDataArray(sData, true, true);

			// convert to encoded string

			sText = buildEncoded(false, dMode, out sMessage);
			if (sMessage != "")
			{
				return "";
			}

			// calc modulo 103 checksum

			checksum = calcChecksum(sText, bEAN ? 2 : 1);
			// Modulo 103 check; for example, Set B "A" gives (104 + 33*1) % 103 = 34.
			checksum = (checksum + modOffset) % 103;

			// translate checkvalue to char	

			sCheck = getUnicodeChar(getCheckCode(checksum, false));

			// assemble final encoded string

			sText = sStartChar + sEAN + sText + sCheck + sStopChar;

			return sText;
		}



		/// <summary>Encode the string in A or B with human readable text</summary>
		/// <param name="sSet">either A or B</param>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>the encoded string</returns>
		internal string SetABHR(string sSet, string sData, out string sMessage)
		{
			string sText = "";
			string sCheck;
			sMessage = "";
			bool bWithText = true;

			bSetA = sSet == "A";
			bSetB = sSet == "B";

			sStartChar = bSetA ? StartA : StartB;
			modOffset = bSetA ? 103 : 104;
			if (bEAN)
			{
				modOffset += 102;
			}

			int checksum = 0;

			// Convert data string to an array of chars and control sets

			buildDataArray(sData, true, false);

			// convert to encoded string

			sText = buildEncoded(bWithText, bSetA ? 1 : 2, out sMessage);
			if (sMessage != "")
			{
				return "";
			}

			// calc modulo 103 checksum

			checksum = calcChecksum(sText, bEAN ? 2 : 1);
			checksum = (checksum + modOffset) % 103;

			// translate checkvalue to char	

			sCheck = getUnicodeChar(getCheckCode(checksum, bWithText));

			// assemble final encoded string

			sText = sStartChar + sEAN + sText + sCheck + sStopChar;

			return sText;
		} // SetABHR



		/// <summary>Encode an all numeric (even num) string in C</summary>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>the encoded string</returns>
		internal string SetCHR(
			string sData,
			out string sMessage)
		{
			string sText = "";
			sMessage = "";
			bool bWithText = true;
			bSetC = true;

			sStartChar = StartC;
			modOffset = 105 + (bEAN ? 102 : 0);

			int checksum = 0;
			int index = 0;

			int num;
			string sData1 = sData;
			string sCheck = "";

			// build the check value as we go

			sText = "";
			sMessage = "";
			// Turning "^F1" into "F1" makes that pair fail int.TryParse, which emits FNC1 below.
			sData1 = sData1.Replace("^F1", "F1");
			if ((sData1.Length % 2) == 1)
			{
				// Set C needs digit pairs, so an odd-length string gets a leading zero; "123" is
				// encoded as 01 23.
				sData1 = "0" + sData1;
			}

			for (int i = 0; i < (sData1.Length / 2); i++)
			{
				if (int.TryParse(sData1.Substring(i * 2, 2), out num))
				{
					// The weight is the pair position plus 1, or plus 2 when an EAN FNC1 takes
					// weight 1.
					checksum += ((i + (bEAN ? 2 : 1)) * num);

					if (num == 0)
					{
						// Value 0 uses font code 172, not 32, because a space glyph cannot print
						// as bars.
						sText += getUnicodeChar(172);
					}
					else if (num < 95)
					{
						sText += getUnicodeChar(num + 32);
					}
					else
					{
						sText += getUnicodeChar(num + 66);
					}
				}
				else
				{
					// FNC1 has value 102 in Set C.
					checksum += (i + 1) * 102;
					sText += FNC1;
				}

			} // for

			index = (checksum + modOffset) % 103;
			sCheck = getUnicodeChar(getCheckCode(index, bWithText));

			// assemble final encoded string

			sText = sStartChar + sEAN + sText + sCheck + sStopChar;
			return sText;
		} // SetCHR



		// Auto encoding
		/// <summary>Encode data using the most efficient (smallest )
		/// mode switching to minimize the string</summary>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>return the encoded string</returns>
		internal string Auto(
			string sData,
			out string sMessage)
		{
			string sText = "";
			string sCheck;
			int dMode = 2;
			int idNums, idControl, idLower;
			bool cFirst = false;
			sMessage = "";
			bool bWithText = false;

			// Set A = ©, Set B = ª, Set C = «

			// Convert data string to an array of chars and control sets

			buildDataArray(sData, false, false);

			// calc the predominant mode
			// Use Set C if there are 4 or more leading numbers, or the data is just 2 digits
			// Otherwise pick Set A, unless Set B has lower case

			idNums = getNumbers(0);
			idControl = getControlPos(0);
			idLower = getLowerPos(0);

			// Set C is chosen when there are at least four leading digits, or when the whole data
			// is exactly two digits, because a pair saves a character.
			if (idNums == 2 && data.Count == 2 ||
				  idNums >= 4)
			{
				dMode = 3;
				cFirst = true;
			}
			else if (idControl >= 0)
			{
				// Set A is chosen only when a control code comes before any lowercase character;
				// otherwise Set B stays the default.
				if (idLower == -1 || idControl < idLower)
				{
					dMode = 1;
				}
			}
			modOffset = 102 + dMode + (bEAN ? 102 : 0);
			// The font places StartA, StartB and StartC at 169, 170 and 171, so 168 + mode picks
			// the right start character.
			sStartChar = getUnicodeChar(168 + dMode);

			int curMode = dMode;
			for (int i = 0; i < data.Count; i++)
			{
				idNums = getNumbers(i);
				idControl = getControlPos(i);
				idLower = getLowerPos(i);

				// change to A or B as appropriate
				// when to switch from 1-3 digits to a control Code

				switch (curMode)
				{
					case 1:											// Set A
						if (idNums >= 4)
						{
							i = processC(i);
							curMode = 3;
							continue;
						}
						if (idLower == i)
						{
							idLower = getLowerPos(i + 1);
							// SHIFT covers a single lowercase character; a full switch to B is
							// used only when more lowercase follows before the next control code.
							if (idLower == -1 || (idControl >= 0 && idControl < idLower))
							{
								data.Insert(i, "SH");						// shift to B for 1 lower case char
							}
							else
							{
								data.Insert(i, "CB");						// switch to B if more lower case
								curMode = 2;
							}
							// This skips past the inserted code so the loop goes on with the
							// character it shifted.
							i++;
						}
						continue;

					case 2:											// Set B
						if (idNums >= 4)
						{
							i = processC(i);
							curMode = 3;
							continue;
						}
						if (idControl == i)
						{
							idControl = getControlPos(i + 1);
							if (idControl == -1 || (idLower >= 0 && idLower < idControl))
							{
								data.Insert(i, "SH");						// shift to A for 1 control char
							}
							else
							{
								data.Insert(i, "CA");						// switch to A if more control chars
								curMode = 1;
							}
							i++;
						}
						continue;

					case 3:											// Set C
						break;

					default:										// None of the above ?
						continue;
				} // switch mode

				// process Set C	
				if (cFirst)											// prefix C
				{
					i = processC(i, false);
					cFirst = false;
				}

				// switch to A or B
				if (idControl >= 0)
				{
					if (idLower == -1 || idControl < idLower)
					{
						curMode = 1;
					}
					else
					{
						curMode = 2;
					}
				}
				else
				{
					curMode = 2;
				}

				// Leaving Set C always inserts CA or CB before the next non-digit. A switch left
				// at the very end is removed after the loop.
				data.Insert(i, curMode == 1 ? "CA" : "CB");	// change mode 
				i++;
			} // for

			// drop a trailing code switch
			string str = data.ElementAt(data.Count - 1);
			if ((str.Length == 2) && (str.Substring(0, 1) == "C"))
			{
				data.RemoveAt(data.Count - 1);
			}

			// convert to encoded string
			sText = buildEncoded(bWithText, dMode, out sMessage);
			if (sMessage != "")
			{
				return "";
			}

			// calc modulo 103 checksum

			int checksum = calcChecksum(sText, bEAN ? 2 : 1);
			checksum = (checksum + modOffset) % 103;

			// translate checkvalue to char	

			sCheck = getUnicodeChar(getCheckCode(checksum, bWithText));

			// assemble final encoded string

			sText = sStartChar + sEAN + sText + sCheck + sStopChar;
			return sText;
		}



		/// <summary>Check that the data is Ascii, not that it is valid</summary>
		/// <param name="sData"></param>
		/// <param name="sDataAddon"></param>
		/// <param name="sMessage"></param>
		/// <returns>true is valid</returns>
		internal override bool checkValidData(string sData, string sDataAddon, out string sMessage)
		{
			sMessage = "";
			return isDataAscii(sData, out sMessage);
		}



		/// <summary>Check that the data contains valid chars, FNC1 only on even numbers</summary>
		/// <param name="sData"></param>
		/// <param name="sDataAddon"></param>
		/// <param name="sMessage"></param>
		/// <returns>true is valid</returns>
		internal bool checkValidDataFNC1(string sData, string sDataAddon, out string sMessage)
		{
			sMessage = "";
			return isDataNumericFNC1(sData, out sMessage);
		}



		internal void buildDataArray(string sData, bool bShift, bool bCodeC)
		{
			// separate the String into an array of chars and codes
			// translate ~nnn => char or control code and ^xx => control code

			char c;
			string sCharcodes = "F1 F2 F3 F4";		// Increment by 3 between elements
			if (bShift)
			{
				sCharcodes += " SH CA CB";
			}
			if (bCodeC)
			{
				sCharcodes += " CC";
			}

			data.Clear();

			if (bEAN)
			{
				for (int i = 0; i < sData.Length; i++)
				{
					c = sData.ElementAt(i);
					data.Add(c.ToString());
				}
			}
			else
			{
				for (int i = 0; i < sData.Length; i++)
				{
					c = sData.ElementAt(i);
					string str;
					int val;
					if (c == '~' &&
						sData.Length > (i + 3) &&
						isDataNumeric(sData.Substring(i + 1, 3), out str) &&
						int.TryParse(sData.Substring(i + 1, 3), out val))
					{
						// ~nnn with a value of 0-31 or 127 stays a three-digit control token;
						// 32-126 becomes the literal character.
						if ((val >= 0 && val < 32) || val == 127)
						{
							data.Add(val.ToString("D3"));
							i += 3;
							continue;
						}
						else
						{
							if ((val >= 32 && val < 127))
							{
								data.Add(getUnicodeChar(val));
								i += 3;
								continue;
							} // if
						} // if
					} // if
					if (c == '^' && sData.Length > (i + 2))
					{
						str = sData.Substring(i + 1, 2);
						val = sCharcodes.IndexOf(str);
						// Only matches on a 3-character boundary count, so a string such as "1 "
						// that spans two codes is ignored and stays as literal text.
						if (val != -1 && (val % 3 == 0))
						{
							data.Add(str);
							i += 2;
							continue;
						} // if
					} // if

					data.Add(c.ToString());

				} // for
			} // if
		} // buildDataArray



		/// <summary>create the string with all valid chars from the input</summary>
		/// <param name="bReadable"></param>
		/// <param name="nMode">Set A=1, B=2, C=3</param>
		/// <param name="sMessage"></param>
		/// <returns>the encoded string</returns>
		internal string buildEncoded(bool bReadable, int nMode, out string sMessage)
		{
			int index;
			string sEncoded = "";
			string cData = "";

			int dMode = nMode;
			bool bSetC = (nMode == 3);
			sMessage = "";

			foreach (string element in data)
			{
				if (element.Length == 1)
				{
					if (bSetC)
					{
						// handle literal values in set C
						if (char.IsDigit(element, 0))
						{
							cData += element;
							continue;
						}
						else
						{
							sMessage = "Invalid data - Numeric only in Set C";
							return "";
						} // if
					}
					else
					{
						// handle literal values in Sets A and B
						sEncoded += (element == " ") ? getUnicodeChar(172) : element;
						continue;
					} // if bSetC
				}
				else
				{
					if (element.Length == 2)
					{
						// handle literal/control values in Sets A, B and C
						// Lets look at our lookup indexes
						index = sLookupIn.IndexOf(element);

						if (bSetC)									// in Set C
						{
							switch (element)
							{
								// literal FNC1 only on 2 digit boundary, output FNC1 (# 88)
								case "F1":						// FNC1 ¨
									// FNC1 is allowed only between whole digit pairs, since the
									// buffered digits are flushed as pairs.
									if (cData.Length % 2 != 0)
									{
										sMessage = "FNC1 must be on pair boundary";
										return "";
									}
									break;

								// Switch to CodeA or CodeB
								case "CA":
								case "CB":
									bSetC = false;
									if (cData.Length % 2 == 0)
									{
										// Buffered digits must be flushed before the switch code
										// so the switch follows them in the output.
										sEncoded += encodeCdata(cData, bReadable) + sLookupOut[index / 3].ToString();
										dMode = (element == "CA") ? 1 : 2;
										cData = "";
									}
									else
									{
										sMessage = "Digits must be in pairs in Set C";
										return "";
									} // if enough digits
									continue;

								// Illegal action in Set C
								default:
									sMessage = "Illegal code in Set C";
									return "";
							}													// switch
							sEncoded += encodeCdata(cData, bReadable) + FNC1;
							cData = "";
							continue;
						}
						else										// not in set C
						{
							// handle control and special codes in Sets A and B
							if (index != -1 && (index % 3 == 0))
							{
								switch (element)
								{
									// enable Set C/EAN
									case "CC":
										bSetC = true;
										dMode = 3;
										break;

									// Switch to CodeA or CodeB
									case "CA":
									case "CB":
										dMode = (element == "CA") ? 1 : 2;
										break;

									// FNC4
									case "F4":
										// FNC4 differs between Sets A and B
										sEncoded += getUnicodeChar(dMode == 1 ? 167 : 166);
										continue;
								} // switch

								// all other lookups just encode them
								sEncoded += sLookupOut[index / 3].ToString();
								continue;
							} // if
						} // if bSetC
					} // if c.length = 2

					if (element.Length == 3)
					{
						// numeric literals in Sets A and B
						if (bSetC)
						{
							sMessage = "Control Codes not allowed in Set C";
							return "";
						}

						int.TryParse(element, out index);

						// control codes
						if (index >= 0 && index < 31)
						{
							// Readable output uses the 218+ glyphs that show the control name;
							// otherwise value 64+n is drawn at 96+n.
							sEncoded += getUnicodeChar(index + (bReadable ? 218 : 96));

							// space char
						}
						else if (index == 32)
						{
							sEncoded += getUnicodeChar(bReadable ? 254 : 172);

							// Odd ball controls in Set A or Set B
						}
						else if (index == 31 || index == 127)
						{
							sEncoded += getUnicodeChar(bReadable ? 249 : 161);
						}
						else
						{
							sEncoded += getUnicodeChar(index);
						} // if		
					}// if c.length = 3 
				} // if c.length = 2
			} // foreach data

			// suffix the remaining C code
			if (cData.Length > 0)
			{
				// pad an odd run of digits when the data is all digits
				// this is needed for EAN

				if (data.Count == cData.Length && cData.Length % 2 != 0)
				{
					cData = "0" + cData;
				}

				if (cData.Length % 2 != 0)
				{
					sMessage = "Digits must be in pairs in Set C";
					return "";
				}
				sEncoded += encodeCdata(cData, bReadable);
			}

			return sEncoded;
		} // buildEncoded



		/// <summary>encode data in code C (pairs of digits)</summary>
		/// <param name="sCdata"></param>
		/// <param name="bReadable">true to decorate ctrl chars</param>
		/// <returns>the encoded string</returns>
		internal string encodeCdata(string sCdata, bool bReadable)
		{
			// encode the buffered cData
			string sEncoded = "";
			int num;
			for (int i = 0; i < (sCdata.Length / 2); i++)
			{
				if (int.TryParse(sCdata.Substring(i * 2, 2), out num))
				{
					if (num == 0)
					{
						sEncoded += getUnicodeChar(172);
					}
					else if (num < 95)
					{
						sEncoded += getUnicodeChar(num + 32);
					}
					else
					{
						sEncoded += getUnicodeChar(num + 66);
					} //if
				} // if
			} // for
			return sEncoded;
		} // encodeCdata



		/// <summary>Check that the data contains valid chars, FNC1 only on even numbers</summary>
		/// <param name="sData"></param>
		/// <param name="sMessage"></param>
		/// <returns>true is valid</returns>
		internal bool isDataNumericFNC1(string sData, out string sMessage)
		{
			// scan from the right for ^F1 (FNC1)
			int fnc_index = sData.LastIndexOf("^F1");

			// no FNC1 left, the rest must be numeric
			if (fnc_index == -1)
			{
				return isDataNumeric(sData, out sMessage);
			}

			// number of chars after the right-most FNC1
			int numcount = sData.Length - fnc_index - 3;

			// if string after right-most FNC1 has an odd number of chars => error

			if ((numcount % 2) != 0)
			{
				sMessage = "FNC1 must be on pair boundary";
				return false;
			}

			// if the string after right-most FNC1 is not all digits => error

			if (!isDataNumeric(sData.Substring((sData.Length - numcount), numcount), out sMessage))
			{
				return false;
			}

			// call recursively
			return isDataNumericFNC1(sData.Substring(0, fnc_index), out sMessage);
		}

		

		/// <summary>Translate the numeric check value to a Unicode char</summary>
		/// <param name="checkValue"></param>
		/// <param name="bReadable">true for displayed text</param>
		/// <returns></returns>
		internal int getCheckCode(int checkValue, bool bReadable)
		{
			if (bReadable)
			{
				if (checkValue == 0)
				{
					checkValue = 254;
				}
				else if (checkValue < 12)
				{
					// print as upper case letters (control)
					checkValue = checkValue + 129;
				}
				else if (checkValue < 21)
				{
					// numbers
					checkValue = checkValue + 133;
				}
				else if (checkValue < 100)
				{
					// ascii
					checkValue = checkValue + 154;
				}
				else
				{
					// last half of table.
					checkValue = checkValue + 66;
				} // if
			}
			else
			{
				if (checkValue == 0)
				{
					checkValue = 172;
				}
				else
				{
					checkValue = checkValue + (checkValue <= 94 ? 32 : 66);
				} //if
			} // if
			return checkValue;
		} // getCheckCode



		/// <summary>Calculate the checksum</summary>
		/// <param name="sData"></param>
		/// <param name="index"></param>
		/// <returns>the checksum</returns>
		internal int calcChecksum(string sData, int index)
		{
			int checksum = 0;
			int val = 0;
			foreach (char c in sData)
			{
				// This reverses the font mapping to recover symbol values; readable control glyphs
				// 218-249 map back to 64-95.
				if (c < 127)
				{
					val = c - 32;
				}
				else if (c == 172 || c == 173 || c == 254)
				{
					val = 0;
				}
				else if (c > 160 && c < 169)
				{
					val = c - 66;
				}
				else if (c >= 218 && c < 250)
				{
					val = c - 154;
				} // if
				// Weights increase by one per symbol, starting at index.
				checksum += (val * index++);
			} // foreach

			return checksum;
		}



		// count # digits before terminating control char
		/// <summary>count # digits before terminating control char</summary>
		/// <param name="nStart">index</param>
		/// <returns>number of increments</returns>
		private int getNumbers(int nStart = 0)
		{
			// handle end of data
			if (nStart >= data.Count)
			{
				return 0;
			}

			// check for digit or fnc1(with digit count = even #)
			string str;			// sample
			int count = 0;		// digit count
			for (int i = nStart; i < data.Count; i++)
			{
				str = data.ElementAt(i);
				if (str.Length == 1 && char.IsDigit(str, 0))				// digit
				{
					count++;
				}
				else
				{
					// FNC1 may continue a digit run only after an even count, matching the pair
					// boundary rule.
					if (str == "F1" && (count % 2) == 0)					// can be zero count
					{
						continue;
					}
					else
					{
						break;								// something else
					} // if
				} // if
			} // for

			// can be 0
			return count;
		} // getNumbers



		/// <summary>return the index of the first digit or -1 for none</summary>
		/// <param name="nStart">start index</param>
		/// <returns></returns>
		private int getDigitPos(int nStart)
		{
			// handle end of data
			if (nStart >= data.Count)
			{
				return -1;
			}

			// get digit position
			string str;
			int result = -1;
			for (int i = nStart; i < data.Count; i++)
			{
				str = data.ElementAt(i);
				if (str.Length == 1 && char.IsDigit(str, 0))
				{
					result = i;
					break;
				}
			}
			return result;
		}



		/// <summary>return the position of the first control char or -1 for not found</summary>
		/// <param name="nStart">start index</param>
		/// <returns></returns>
		private int getControlPos(int nStart = 0)
		{
			// handle end of data
			if (nStart >= data.Count)
			{
				return -1;
			}

			// find "nnn" of ctrl chars = 000-031
			string str;
			int result = -1;
			int val;
			for (int i = nStart; i < data.Count; i++)
			{
				str = data.ElementAt(i);
				if (str.Length == 3)
				{
					int.TryParse(str, out val);
					if (val >= 0 && val < 32)
					{
						result = i;
						break;
					}
				}
			}
			return result;
		}



		/// <summary>return the position of the first lowercase literal or -1 for not found</summary>
		/// <param name="nStart">start index</param>
		/// <returns></returns>
		private int getLowerPos(int nStart = 0)
		{
			// handle end of data
			if (nStart >= data.Count)
			{
				return -1;
			}

			// find 127 & lower case chars
			string str;
			int result = -1;
			for (int i = nStart; i < data.Count; i++)
			{
				str = data.ElementAt(i);
				if (str.Length == 3)								// del
				{
					if (str == "127")
					{
						result = i;
						break;
					}
				}
				else
				{
					if (str.Length == 1)
					{
						char c = str.ElementAt(0);
						if (c >= '`' && c < 127)
						{
							result = i;
							break;
						}
					}
				} // if
			} // for
			return result;
		} // getLowerPos



		// return the new index
		/// <summary>process possible formats for Set C and add data</summary>
		/// <param name="nStart"></param>
		/// <param name="bAddC"></param>
		/// <returns>the new index</returns>
		private int processC(int nStart, bool bAddC = true)
		{
			// count number of digits until a non-FNC1 item which stops Set C data
			int nPosFirst = -1;
			int nPosSecond = -1;
			int nFirstNum = -1;
			int nSecondNum = -1;
			int numCount = 0;
			int newIndex = -1;
			string str;
			for (int i = nStart; i < data.Count; i++)
			{
				str = data.ElementAt(i);
				if (str.Length == 1 && char.IsDigit(str, 0))
				{
					if (numCount == 0)
					{
						if (nPosFirst == -1)
						{
							nPosFirst = i;
						}
						else
						{
							nPosSecond = i;
						} // if first position
					} // if numcount
					numCount++;
					continue;
				}

				// always fnc1
				if (str == "F1")
				{
					if (numCount > 0)
					{
						if (nFirstNum == -1)
						{
							nFirstNum = numCount;
						}
						else
						{
							nSecondNum = numCount;
						} // if firstnum
						numCount = 0;
					} // if num count
					continue;
				} // if F1

				break;
			} // for

			// set the count
			if (nFirstNum == -1)
			{
				nFirstNum = numCount;
			}
			else
			{
				nSecondNum = numCount;
			}

			// adjust both points for consecutive numerics (c sets)
			if (bAddC)
			{
				if (nPosFirst != -1)
				{
					// CC goes after the first digit when the run length is odd, so the odd digit
					// stays in the current set.
					data.Insert(nPosFirst + (nFirstNum % 2), "CC");
				}
				if (nPosSecond != -1)
				{
					// The resume index skips only whole pairs, so an odd last digit is handled in
					// the next set.
					newIndex = nPosSecond + (nSecondNum - (nSecondNum % 2));
				}
				else
				{
					newIndex = nPosFirst + nFirstNum;
				} // if
			}
			else
			{
				if (nPosSecond != -1)
				{
					newIndex = nPosSecond + (nSecondNum - (nSecondNum % 2));
				}
				else
				{
					newIndex = nPosFirst + (nFirstNum - (nFirstNum % 2));
				} // if
			} // if bAdd;
			return newIndex;
		} // processC
	} // BarcodeCode128	
} //namespace
