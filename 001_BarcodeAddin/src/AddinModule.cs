/*
 * Office add-in module for Excel and Word that turns typed or selected text into barcode-font
 * strings and writes them into the host in a matching barcode font. At start-up it scans the
 * installed font families for the BC barcode fonts and offers only the barcode types whose fonts
 * exist. It then loads the saved choices and builds either a ribbon, for host major version 12 and
 * later, or a command bar with a dialog. A chosen type name goes through SetupBarcode, which sets
 * the shared encoder, the encode method names and the base font name. EncodeBarcode, getFontname
 * and the output methods read these, so SetupBarcode must run before any encoding. The choices are
 * written back to a per-host settings file at shutdown.
 */
using System;
using System.ComponentModel;
using AddinExpress.MSO;

namespace BarcodeAddin {
	[System.Runtime.InteropServices.GuidAttribute("82356A85-2C09-4C2E-B3C0-2056A74D9DC3")]
	[System.Runtime.InteropServices.ProgIdAttribute("BarcodeAddin.AddinModule")]
	public class AddinModule : ADXAddinModule
	{
		public AddinModule()
		{
			//Required by Add-in Express - do not remove.
			System.Windows.Forms.Application.EnableVisualStyles();
			InitializeComponent();
		}

		#region ADXEvents_EventHandlers
		/// <summary>
		/// Runs once when the host loads the add-in; the order matters because each step feeds the
		/// next one.
		/// </summary>
		private void AddinModule_AddinInitialize(object sender, EventArgs e)
		{
			// One flag per font family prefix; each is set when any installed family name starts
			// with that prefix.
			bool bBC128 = false;
			bool bBC39 = false;
			bool bBC8 = false;
			bool bBC13 = false;
			bool bI25 = false;
			bool bUPCA = false;
			bool bUPCE = false;
			// The dialog must exist before the AddBarcode calls below, because each call also adds
			// the type name to the dialog's list.
			frmInsert = new FormInsert();

			foreach (System.Drawing.FontFamily f in System.Drawing.FontFamily.Families)
            {
				// The "BC " test skips most installed fonts cheaply; Math.Min in the checks below
				// keeps Substring within short names such as "BC 39" (length 5). A family such as
				// "BC 128 AB" also matches the "BC 128" prefix.
				if (f.Name.Length > 3 && f.Name.Substring(0,3) == "BC ")
				{
					if (!bBC128 && f.Name.Substring(0, Math.Min(6, f.Name.Length)) == "BC 128") bBC128 = true;
					if (!bBC39 && f.Name.Substring(0, Math.Min(5, f.Name.Length)) == "BC 39") bBC39 = true;
					if (!bBC8 && f.Name.Substring(0, Math.Min(8, f.Name.Length)) == "BC EAN 8") bBC8 = true;
					if (!bBC13 && f.Name.Substring(0, Math.Min(9, f.Name.Length)) == "BC EAN 13") bBC13 = true;
					if (!bI25 && f.Name.Substring(0, Math.Min(6, f.Name.Length)) == "BC I25") bI25 = true;
					if (!bUPCA && f.Name.Substring(0, Math.Min(8, f.Name.Length)) == "BC UPC A") bUPCA = true;
					if (!bUPCE && f.Name.Substring(0, Math.Min(8, f.Name.Length)) == "BC UPC E") bUPCE = true;
				}
            }
			// The ribbon list order follows these calls, so "Code 128 Auto" is item 0 whenever the
			// 128 fonts are present. Each caption must match a case in SetupBarcode.
			if (bBC128)
			{
				AddBarcode("Code 128 Auto");
				AddBarcode("Code 128 Set A");
				AddBarcode("Code 128 Set B");
				AddBarcode("Code 128 Set C");
				AddBarcode("EAN 128 Auto");
				AddBarcode("EAN 128 Set A");
				AddBarcode("EAN 128 Set B");
				AddBarcode("EAN 128 Set C");
			}
			if (bBC39)
				AddBarcode("Code 39");
			if (bBC8)
				AddBarcode("EAN 8");
			if (bBC13)
				AddBarcode("EAN 13");
			// All three types use the BC I25 fonts, so one flag enables all of them.
			if (bI25)
			{
				AddBarcode("Interleaved 2 of 5");
				AddBarcode("ITF 14");
				AddBarcode("OPC Code");
			}
			if (bUPCA)
				AddBarcode("UPC A");
			if (bUPCE)
				AddBarcode("UPC E");
			// The add-in counts as enabled when at least one barcode font family was found;
			// otherwise the UI is disabled and nothing is saved at shutdown.
			bAddinEnabled = (bBC128 | bBC39 | bBC8 | bBC13 | bI25 | bUPCA | bUPCE);

			// The instance is created before LoadSettings because, when no settings file exists or
			// it can't be read, LoadSettings fills in defaults on this object rather than creating one.
			mySettings = new BarcodeSettings();
			LoadSettings();

			// Major version 12 is the first ribbon host; older hosts get the command bar and
			// dialog.
			if (HostMajorVersion >= Office2007)
				SetupRibbon();
			else SetupCommandBar();
			// Hides the test group whose buttons run the command-bar handlers from the ribbon.
			this.adxRibbonGroupTest.Visible = false;
		}

		/// <summary>
		/// Adds a type both to the ribbon drop-down and to the dialog. The caption is the lookup
		/// key used later by SetupRibbon and by the drop-down handler, so it must stay equal to a
		/// SetupBarcode case.
		/// </summary>
		private void AddBarcode(string sName) {
			ADXRibbonItem item = new ADXRibbonItem();
			// Ids only need to be unique per ribbon, and the type names are all different.
			item.Id = "barcodeItem_" + sName;
			item.Caption = sName;
			item.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonBarcodeType.Items.Add(item);
			frmInsert.AddBarcode(sName);
		}

		/// <summary>
		/// Copies the loaded settings onto the ribbon controls, or disables the controls when no
		/// barcode font was found.
		/// </summary>
		void SetupRibbon()
		{
			if (bAddinEnabled) {
				// Selects the saved type by caption. If the caption is not in the list, for
				// example the default "", item 0 stays selected.
				sBarcodeName = mySettings.BarcodeType;
				this.adxRibbonBarcodeType.SelectedItemIndex = 0;
				int nItems = this.adxRibbonBarcodeType.Items.Count;
				for (int n = 0; n < nItems; n++)
					if (this.adxRibbonBarcodeType.Items[n].Caption == sBarcodeName) {
						adxRibbonBarcodeType.SelectedItemIndex = n;
						break;
					}
				// Each option is stored both in the shared static flag that the encoders read and
				// in the check box state.
				bReadable = this.adxRibbonCBHR.Pressed = mySettings.Readable;
				bCheckDigit = this.adxRibbonCBCheckDigit.Pressed = mySettings.CheckDigit;
				bMaskBearer = this.adxRibbonCBMask.Pressed = mySettings.MaskBearer;
				// Runs the drop-down handler directly to set up the encoder and option states for
				// the selected item. The handler reads only SelectedItemIndex, so null arguments
				// are enough. setOptions inside it may override the check-digit and readable flags
				// just loaded, when the type does not allow them.
				adxRibbonBarcodeType_OnAction(null, null, null, 0);
				string[] ptSizes = { "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "32", "36", "42", "48", "72" };
				for (int index = 0; index < ptSizes.Length; index++) {
					ADXRibbonItem item = new ADXRibbonItem();
					item.Id = "BarcodePtSize_" + ptSizes[index];
					item.Caption = ptSizes[index];
					item.ImageTransparentColor = System.Drawing.Color.Transparent;
					this.adxRibbonSize.Items.Add(item);
				}
				// The height index maps to the font suffixes in getFontname: 0 Short, 1 Regular
				// (no suffix), 2 Mid, 3 Tall.
				this.adxRibbonHeight.SelectedItemIndex = mySettings.FontHeight;
				this.adxRibbonSize.Text = mySettings.PointSize.ToString();
			}
			else
            {
				adxRibbonBarcodeType.Enabled = adxRibbonData.Enabled = adxRibbonInsert.Enabled = adxRibbonHeight.Enabled =
					adxRibbonSize.Enabled = adxRibbonQuickFormatButton.Enabled = adxRibbonCBHR.Enabled = adxRibbonCBCheckDigit.Enabled = false;
				adxRibbonCBMask.Visible = adxRibbonAddonData.Visible = false;
            }
			// The tab stays hidden until a workbook or document event shows it.
			this.adxRibbonBarcode.Visible = false;
		}

		/// <summary>
		/// The command-bar path keeps its options on the dialog, so the settings are pushed into
		/// the dialog's properties instead of ribbon controls.
		/// </summary>
		void SetupCommandBar()
		{
			if (bAddinEnabled)
			{
				frmInsert.HR = mySettings.Readable;
				frmInsert.CD = mySettings.CheckDigit;
				frmInsert.Mask = mySettings.MaskBearer;
				frmInsert.BarcodeType = mySettings.BarcodeType;
				frmInsert.BCHeight = mySettings.FontHeight;
				frmInsert.BCSize = mySettings.PointSize;
			}
            else
			{
				this.adxCBInsertButton.Enabled = this.adxCBQuickButton.Enabled = false;
			}
			// Hidden until a workbook or document event shows it.
			this.adxCBBarcode.Visible = false;
		}

		/// <summary>
		/// Uses the encoder that the last drop-down action set up through SetupBarcode; passing
		/// true makes a failed encode show the encoder's error.
		/// </summary>
		private void adxRibbonInsert_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			string sData = this.adxRibbonData.Text;
			string sDataAddon = this.adxRibbonAddonData.Text;
			string sEncoded = EncodeBarcode(sData, sDataAddon, true);
			if (sEncoded != "")
			{
				// An empty font name means neither the full nor the DEMO font exists;
				// OutputBarcode then does nothing.
				string sFontname = getFontname(this.adxRibbonHeight.SelectedItemIndex, this.adxRibbonCBHR.Pressed, this.adxRibbonCBMask.Pressed);
				OutputBarcode(sEncoded, sFontname, Convert.ToDouble(this.adxRibbonSize.Text));
			}
		}

		/// <summary>
		/// Dialog path: the dialog's values replace the shared option flags and type name before
		/// SetupBarcode picks the encoder from that name.
		/// </summary>
		private void adxCBInsertButton_Click(object sender)
		{
			if (frmInsert.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string sData = frmInsert.Data;
				string sDataAddon = frmInsert.DataAddon;
				bReadable = frmInsert.HR;
				bCheckDigit = frmInsert.CD;
				bMaskBearer = frmInsert.Mask;
				sBarcodeName = frmInsert.BarcodeType;
				string sEncoded = "";
				// Empty data is dropped here without a message.
				if (sData.Length == 0) return;

				if (SetupBarcode())
				{
					if (sEncodeFunc != null)
					{
						// Method names such as "SetA" are looked up on the BarcodeCode128 type and
						// invoked on bcLive, which may be a BarcodeEAN128. When human readable is
						// on and an HR name exists, for example "SetAHR", that method is used
						// instead. "Auto" has no HR name and is always used as is.
						System.Reflection.MethodInfo pInfo = typeof(Alvitia.Barcodes.BarcodeCode128).GetMethod(sEncodeFunc);
						if (frmInsert.HR && sEncodeHRFunc != null)
							pInfo = typeof(Alvitia.Barcodes.BarcodeCode128).GetMethod(sEncodeHRFunc);
						object[] pParameters = { sData };
						sEncoded = pInfo.Invoke(bcLive, pParameters).ToString();
					}
					else if (sDataAddon != "")
						sEncoded = bcLive.encodeAddon(sData, sDataAddon, bReadable, bCheckDigit, bMaskBearer);
					else sEncoded = bcLive.encode(sData, bReadable, bCheckDigit, bMaskBearer);
					// An encoder returns "" on failure and keeps the reason for getLastError.
					if (sEncoded == "")
					{
						System.Windows.Forms.MessageBox.Show("Error: " + bcLive.getLastError(), "Barcode Addin");
						return;
					}
					string sFontname = getFontname(frmInsert.BCHeight, bReadable, bMaskBearer);
					OutputBarcode(sEncoded, sFontname, frmInsert.BCSize);
				}
			}
		}

		/// <summary>
		/// Quick encode from the ribbon: the selected data is converted in place, and the add-on
		/// split is used only while the add-on box is visible, that is for EAN/UPC types with human
		/// readable on.
		/// </summary>
		private void adxRibbonQuickFormatButton_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			string sFontname = getFontname(this.adxRibbonHeight.SelectedItemIndex, this.adxRibbonCBHR.Pressed, this.adxRibbonCBMask.Pressed);
			double dbFontSize = Convert.ToDouble(this.adxRibbonSize.Text);
			QuickBarcode(sFontname, dbFontSize, this.adxRibbonAddonData.Visible);
		}

		/// <summary>
		/// Command-bar quick encode; unlike the ribbon, nothing has set up the encoder yet, so
		/// SetupBarcode runs here from the dialog's type.
		/// </summary>
		private void adxCBQuickButton_Click(object sender)
		{
			sBarcodeName = frmInsert.BarcodeType;
			// The encoder and its options come from the dialog, as in adxCBInsertButton_Click.
			bReadable = frmInsert.HR;
			bCheckDigit = frmInsert.CD;
			bMaskBearer = frmInsert.Mask;
			if (!SetupBarcode()) return;
			// Same rule as the ribbon: "~" add-on data is split off only for EAN 8, EAN 13, UPC A
			// and UPC E with human readable on.
			bool bAddon = (sBarcodeName == "EAN 8" || sBarcodeName == "EAN 13" || sBarcodeName == "UPC A" || sBarcodeName == "UPC E") && frmInsert.HR;
			string sFontname = getFontname(frmInsert.BCHeight, frmInsert.HR, frmInsert.Mask);
			double dbFontSize = Convert.ToDouble(frmInsert.BCSize);
			QuickBarcode(sFontname, dbFontSize, bAddon);
		}

		/// <summary>
		/// Shared encoder step for the ribbon and quick paths. It reads the static option flags and
		/// the encoder state left by SetupBarcode, and returns "" for empty data or a failed
		/// encode. bMessage is false for Excel cells, so bad cells are skipped silently.
		/// </summary>
		private string EncodeBarcode(string sData, string sDataAddon, bool bMessage = false)
        {
			string sEncoded = "";
			if (sData.Length == 0) return "";
			if (sEncodeFunc != null)
			{
				System.Reflection.MethodInfo pInfo = typeof(Alvitia.Barcodes.BarcodeCode128).GetMethod(sEncodeFunc);
				if (bReadable && sEncodeHRFunc != null)
					pInfo = typeof(Alvitia.Barcodes.BarcodeCode128).GetMethod(sEncodeHRFunc);
				object[] pParameters = { sData };
				sEncoded = pInfo.Invoke(bcLive, pParameters).ToString();
			}
			else if (sDataAddon != "")
				sEncoded = bcLive.encodeAddon(sData, sDataAddon, bReadable, bCheckDigit, bMaskBearer);
			else sEncoded = bcLive.encode(sData, bReadable, bCheckDigit, bMaskBearer);
			if (sEncoded == "")
			{
				if (bMessage) System.Windows.Forms.MessageBox.Show("Error: " + bcLive.getLastError(), "Barcode Addin");
				return "";
			}
			return sEncoded;
		}

		/// <summary>
		/// Writes one encoded string in the given font at the current position of the host.
		/// </summary>
		private void OutputBarcode(string sEncoded, string sFontname, double fSize)
		{
			if (sFontname == "") return;
			// In Excel only the first cell of the first area of the selection is written.
			if (this.HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaExcel)
			{
				if (ExcelApp.ActiveSheet == null) return;

				Excel.Range objRngSel = null;
				Excel.Range objCell = null;
				Excel.Range objArea = null;
				// Screen updating is turned off while several formatting properties are set, and
				// it is turned back on after the COM objects are released, even when the selection
				// is not a range.
				ExcelApp.ScreenUpdating = false;

				try
				{
					// The cast gives null when the selection is not a range, for example a shape.
					objRngSel = ExcelApp.Selection as Excel.Range;
					objArea = objRngSel.Areas[1];
					objCell = objArea.Cells[1, System.Type.Missing] as Excel.Range;
					// Measured in points so it can be compared with RowHeight, which Excel also
					// gives in points.
					float barcodeHeight = CalcHeight(sFontname, fSize, sEncoded);
					float barcodeRowHeight = Convert.ToSingle(objCell.RowHeight);

					// Clears font effects that would distort the bars before the barcode font is
					// applied.
					objCell.Font.Bold = objCell.Font.Italic = objCell.Font.Color = 0;
					objCell.Font.Strikethrough = objCell.Font.Subscript = objCell.Font.Superscript = 0;
					objCell.Font.Shadow = objCell.Font.OutlineFont = 0;
					objCell.Font.Underline = Excel.XlUnderlineStyle.xlUnderlineStyleNone;
					objCell.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;
					objCell.Font.Name = sFontname;
					objCell.Font.Size = fSize;
					objCell.Value2 = sEncoded;
					objCell.Font.Color = Word.WdColor.wdColorBlack;
					// The row only grows: with a measured height of 40 and a current row height of
					// 15, the row becomes 40, while a 60-point row stays 60.
					objCell.RowHeight = Math.Max(barcodeHeight, barcodeRowHeight);
				}
				finally
				{
					// Releases the COM wrappers here and restores screen updating even when a step
					// above throws.
					if (objArea != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objArea);
					if (objCell != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objCell);
					if (objRngSel != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objRngSel);
					ExcelApp.ScreenUpdating = true;
				}
			}
			else
			if (this.HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaWord)
			{
				WordApp.ScreenUpdating = false;
				Word.Selection objSelection = null;
				Word.Font objfnt = null;
				Word.Font objfntold = null;
				Word.WdColor fntColorOld;
				Word.Range objrngSel = null;

				try
				{
					objSelection = this.WordApp.Selection;
					if (objSelection != null)
					{
						// For a longer story the format is taken from the last character of the
						// selection, so it can be restored after the barcode.
						if (objSelection.StoryLength > 1)
						{
							objrngSel = objSelection.Range;
							objrngSel.Start = objrngSel.End - 1;	// extract font format from last character
							objfntold = objrngSel.Font.Duplicate;
							fntColorOld = objrngSel.Font.Color;
						}
						else
						{
							objfntold = objSelection.Font.Duplicate;
							fntColorOld = objSelection.Font.Color;
						}
						// A fresh font with every effect off, normal position, scaling 100 and no
						// spacing, so only the barcode font and size shape the glyphs.
						objfnt = new Word.Font();
						int pos = objSelection.Start;
						objfnt.AllCaps = objfnt.Bold = objfnt.DoubleStrikeThrough = objfnt.Emboss = objfnt.Engrave = objfnt.Hidden = objfnt.Italic = objfnt.Outline = 
							objfnt.Shadow = objfnt.SmallCaps = objfnt.StrikeThrough = objfnt.Subscript = objfnt.Superscript = 0;
						objfnt.Position = 0;
						objfnt.Scaling = 100;
						objfnt.Spacing = 0.0f;
						objfnt.Animation = 0;
						objfnt.Underline = Word.WdUnderline.wdUnderlineNone;
						objfnt.Name = sFontname;
						objfnt.Size = (float)fSize;
						// Replaces the selected text with the barcode, then reselects exactly the
						// inserted characters from the remembered start.
						objSelection.Range.Text = "";
						objSelection.InsertAfter(sEncoded);
						objSelection.Start = pos;
						objSelection.End = pos + sEncoded.Length;
						objfnt.Color = Word.WdColor.wdColorBlack;
						objSelection.Font = objfnt;
						// Highlight is a range property, not part of the Font object, so it is
						// cleared separately.
						objSelection.Range.HighlightColorIndex = 0;
						object oCount = Type.Missing;
						object oExtend = Type.Missing;
						object oUnit = Type.Missing;
						// With all arguments missing, MoveRight uses its defaults and moves the
						// selection right, off the barcode; the saved format is then set on the
						// selection so text typed next does not continue in the barcode font.
						objSelection.MoveRight(ref oUnit, ref oCount, ref oExtend);
						objSelection.Font.Name = objfntold.Name;
						objSelection.Font.Size = objfntold.Size;
						objSelection.Font.Color = fntColorOld;
						objSelection.Font.AllCaps = objfntold.AllCaps;
						objSelection.Font.Bold = objfntold.Bold;
						objSelection.Font.DoubleStrikeThrough = objfntold.DoubleStrikeThrough;
						objSelection.Font.Emboss = objfntold.Emboss;
						objSelection.Font.Engrave = objfntold.Engrave;
						objSelection.Font.Hidden = objfntold.Hidden;
						objSelection.Font.Italic = objfntold.Italic;
						objSelection.Font.Outline = objfntold.Outline;
						objSelection.Font.Shadow = objfntold.Shadow;
						objSelection.Font.SmallCaps = objfntold.SmallCaps;
						objSelection.Font.StrikeThrough = objfntold.StrikeThrough;
						objSelection.Font.Subscript = objfntold.Subscript;
						objSelection.Font.Superscript = objfntold.Superscript;
						objSelection.Font.Position = objfntold.Position;
						objSelection.Font.Scaling = objfntold.Scaling;
						objSelection.Font.Spacing = objfntold.Spacing;
						objSelection.Font.Animation = objfntold.Animation;
						objSelection.Font.Underline = objfntold.Underline;
						objSelection.Font.UnderlineColor = objfntold.UnderlineColor;
						objSelection.Font.Kerning = objfntold.Kerning;
						WordApp.ActiveDocument.ActiveWindow.SetFocus();
					}
				}
				finally
				{
					if (objSelection != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objSelection);
					if (objfntold != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objfntold);
					if (objfnt != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objfnt);
					if (objrngSel != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objrngSel);
				}
				WordApp.ScreenUpdating = true;
			}
		}

		/// <summary>
		/// Converts the selected data in place. In Excel every cell of every area is encoded and
		/// formatted, and cells that fail are left unchanged. In Word the whole selection is one
		/// barcode, written through OutputBarcode.
		/// </summary>
		private void QuickBarcode(string sFontname, double fSize, bool bAddon)
        {
			int nPos;
			string sData = "";
			string sDataAddon = "";
			string sEncoded = "";

			if (sFontname == "")
				return;
			if (this.HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaExcel)
			{
				if (ExcelApp.ActiveSheet == null) return;

				Excel.Range objRngSel = null;
				Excel.Range objCell = null;
				Excel.Range objArea = null;
				ExcelApp.ScreenUpdating = false;

				try
				{
					objRngSel = ExcelApp.Selection as Excel.Range;
					for (int j = 1; j <= objRngSel.Areas.Count; j++)
					{
						objArea = objRngSel.Areas[j];
						for (int i = 1; i <= objArea.Cells.Count; i++)
						{
							objCell = objArea.Cells[i, System.Type.Missing] as Excel.Range;
							// Text gives the cell as displayed, so a formatted number is encoded
							// as shown.
							sData = objCell.Text.ToString();
							sDataAddon = "";
							if (bAddon)
							{
								// Example: "12345~67" gives nPos 5, add-on Substring(6, 8 - 5 - 1)
								// = "67" and data "12345". Without "~" the add-on stays "".
								nPos = sData.IndexOf('~');
								if (nPos != -1)
								{
									sDataAddon = sData.Substring(nPos + 1, sData.Length - nPos - 1);
									sData = sData.Substring(0, nPos);
								}
							}
							sEncoded = EncodeBarcode(sData, sDataAddon);
							if (sEncoded != "")
							{
								float barcodeHeight = CalcHeight(sFontname, fSize, sEncoded);
								float barcodeRowHeight = Convert.ToSingle(objCell.RowHeight);

								objCell.Font.Italic = objCell.Font.Bold = objCell.Font.Color = 0;
								objCell.Font.Subscript = objCell.Font.Superscript = objCell.Font.Strikethrough = 0;
								objCell.Font.Shadow = objCell.Font.OutlineFont = 0;
								objCell.Font.Underline = Excel.XlUnderlineStyle.xlUnderlineStyleNone;
								objCell.VerticalAlignment = Excel.XlVAlign.xlVAlignTop;
								objCell.Font.Name = sFontname;
								objCell.Font.Size = fSize;
								objCell.Value2 = sEncoded;
								objCell.Font.Color = Word.WdColor.wdColorBlack;
								objCell.RowHeight = Math.Max(barcodeHeight, barcodeRowHeight);
							}
						}
					}
				}
				finally
				{
					if (objArea != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objArea);
					if (objCell != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objCell);
					if (objRngSel != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objRngSel);
					ExcelApp.ScreenUpdating = true;
				}
			}
			else
			if (this.HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaWord)
			{
				Word.Selection objSelection = null;

				try
				{
					objSelection = this.WordApp.Selection;
					if (objSelection == null)
					{
						System.Windows.Forms.MessageBox.Show("No data selected in document", "Barcode Addin");
						return;
					}
					sData = objSelection.Text;
					// Drops a trailing paragraph mark picked up when the selection reaches the end
					// of a paragraph.
					if (sData[sData.Length - 1] == '\r') sData = sData.Substring(0, sData.Length - 1);
					if (bAddon)
					{
						nPos = sData.IndexOf('~');
						if (nPos != -1)
						{
							sDataAddon = sData.Substring(nPos + 1, sData.Length - nPos - 1);
							sData = sData.Substring(0, nPos);
						}
					}
					// Word shows encode errors because only one barcode is produced.
					sEncoded = EncodeBarcode(sData, sDataAddon, true);
					if (sEncoded != "")
					{
						OutputBarcode(sEncoded, sFontname, fSize);
					}
				}
				finally
				{
					if (objSelection != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(objSelection);
				}
			}
		}

		/// <summary>
		/// Returns the rendered height in points of the encoded text in the given font. A 1x1
		/// bitmap exists only to obtain a Graphics to measure with, and all three drawing objects
		/// are disposed before returning.
		/// </summary>
		private float CalcHeight(string sFontname, double fSize, string sEncoded)
		{
			var barcodeFont = new System.Drawing.Font(sFontname, (float)fSize, System.Drawing.FontStyle.Regular);
			System.Drawing.Image fakeImage = new System.Drawing.Bitmap(1, 1);
			var graphics = System.Drawing.Graphics.FromImage(fakeImage);
			graphics.PageUnit = System.Drawing.GraphicsUnit.Point;
			float barcodeHeight = graphics.MeasureString(sEncoded, barcodeFont).Height;
			fakeImage.Dispose();
			graphics.Dispose();
			barcodeFont.Dispose();
			return barcodeHeight;
		}
		#endregion

		#region ADXAddinModule_Members
		/// <summary>
		/// Returns the module that Add-in Express created, or null when the current module is not
		/// of this type.
		/// </summary>
		public static AddinModule CurrentInstance
		{
			get
			{
				return ADXAddinModule.CurrentInstance as AddinModule;
			}
		}
		#endregion

		#region Addin Express automation code
		// Required by Add-in Express - do not modify
		// the methods within this region

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.adxRibbonBarcode = new AddinExpress.MSO.ADXRibbonTab(this.components);
			this.adxRibbonFullGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.adxRibbonBox1 = new AddinExpress.MSO.ADXRibbonBox(this.components);
			this.adxRibbonBarcodeType = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
			this.adxRibbonData = new AddinExpress.MSO.ADXRibbonEditBox(this.components);
			this.adxRibbonAddonData = new AddinExpress.MSO.ADXRibbonEditBox(this.components);
			this.adxRibbonSeparator1 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
			this.adxRibbonCBHR = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
			this.adxRibbonCBCheckDigit = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
			this.adxRibbonCBMask = new AddinExpress.MSO.ADXRibbonCheckBox(this.components);
			this.adxRibbonSeparator2 = new AddinExpress.MSO.ADXRibbonSeparator(this.components);
			this.adxRibbonHeight = new AddinExpress.MSO.ADXRibbonDropDown(this.components);
			this.adxRibbonItem1 = new AddinExpress.MSO.ADXRibbonItem(this.components);
			this.adxRibbonItem2 = new AddinExpress.MSO.ADXRibbonItem(this.components);
			this.adxRibbonItem3 = new AddinExpress.MSO.ADXRibbonItem(this.components);
			this.adxRibbonItem4 = new AddinExpress.MSO.ADXRibbonItem(this.components);
			this.adxRibbonSize = new AddinExpress.MSO.ADXRibbonComboBox(this.components);
			this.adxRibbonInsert = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.adxRibbonQuickGroup = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.adxRibbonQuickFormatButton = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.adxRibbonGroupTest = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.adxRibbonButtonTest = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.adxRibbonButtonQTest = new AddinExpress.MSO.ADXRibbonButton(this.components);
			this.adxCBBarcode = new AddinExpress.MSO.ADXCommandBar(this.components);
			this.adxCBInsertButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxCBQuickButton = new AddinExpress.MSO.ADXCommandBarButton(this.components);
			this.adxExcelEvents = new AddinExpress.MSO.ADXExcelAppEvents(this.components);
			this.adxWordEvents = new AddinExpress.MSO.ADXWordAppEvents(this.components);
			// 
			// adxRibbonBarcode
			// 
			this.adxRibbonBarcode.Caption = "Barcode";
			this.adxRibbonBarcode.Controls.Add(this.adxRibbonFullGroup);
			this.adxRibbonBarcode.Controls.Add(this.adxRibbonQuickGroup);
			this.adxRibbonBarcode.Controls.Add(this.adxRibbonGroupTest);
			this.adxRibbonBarcode.Id = "adxRibbonTab_fd0597eae9914a88a57d5ec06b55d52d";
			this.adxRibbonBarcode.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonFullGroup
			// 
			this.adxRibbonFullGroup.Caption = "Full Barcode";
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonBox1);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonSeparator1);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonCBHR);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonCBCheckDigit);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonCBMask);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonSeparator2);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonHeight);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonSize);
			this.adxRibbonFullGroup.Controls.Add(this.adxRibbonInsert);
			this.adxRibbonFullGroup.Id = "adxRibbonGroup_3c338f9b3a7b445ca6d72331e2835138";
			this.adxRibbonFullGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonFullGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonBox1
			// 
			this.adxRibbonBox1.BoxStyle = AddinExpress.MSO.ADXRibbonXBoxStyle.Horizontal;
			this.adxRibbonBox1.Controls.Add(this.adxRibbonBarcodeType);
			this.adxRibbonBox1.Controls.Add(this.adxRibbonData);
			this.adxRibbonBox1.Controls.Add(this.adxRibbonAddonData);
			this.adxRibbonBox1.Id = "adxRibbonBox_4d0e52985492483d884bf4ae969e9df9";
			this.adxRibbonBox1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonBarcodeType
			// 
			this.adxRibbonBarcodeType.Caption = "Barcode Type";
			this.adxRibbonBarcodeType.Id = "adxRibbonDropDown_82fb27cdb2374e12a75e28093b337063";
			this.adxRibbonBarcodeType.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonBarcodeType.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonBarcodeType.ScreenTip = "Barcode Type";
			this.adxRibbonBarcodeType.SelectedItemIndex = 0;
			this.adxRibbonBarcodeType.SizeString = "Interleaved 2 of 5 X";
			this.adxRibbonBarcodeType.SuperTip = "Select required barcode type";
			this.adxRibbonBarcodeType.OnAction += new AddinExpress.MSO.ADXRibbonOnActionSelected_EventHandler(this.adxRibbonBarcodeType_OnAction);
			// 
			// adxRibbonData
			// 
			this.adxRibbonData.Caption = "Data to Encode";
			this.adxRibbonData.Id = "adxRibbonEditBox_7afd23f93b9046c891c5f33827cc868a";
			this.adxRibbonData.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonData.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonData.ScreenTip = "Data to Encode";
			this.adxRibbonData.SizeString = "Interleaved 2 of 5 XXxx";
			this.adxRibbonData.SuperTip = "Enter barcode data string";
			// 
			// adxRibbonAddonData
			// 
			this.adxRibbonAddonData.Caption = "Addon Data to Encode";
			this.adxRibbonAddonData.Enabled = false;
			this.adxRibbonAddonData.Id = "adxRibbonEditBox_8c28ea3c67f044e2a61990ed685810ba";
			this.adxRibbonAddonData.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonAddonData.MaxLength = 5;
			this.adxRibbonAddonData.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonAddonData.ScreenTip = "EAN Addon Data";
			this.adxRibbonAddonData.SizeString = "AAAAAAA";
			this.adxRibbonAddonData.SuperTip = "Enter either 2 or 5 digits";
			// 
			// adxRibbonSeparator1
			// 
			this.adxRibbonSeparator1.Id = "adxRibbonSeparator_90892612776e4a43a26194e5f41d9fb3";
			this.adxRibbonSeparator1.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonCBHR
			// 
			this.adxRibbonCBHR.Caption = "Human Readable";
			this.adxRibbonCBHR.Id = "adxRibbonCheckBox_efab9fa2435d48cca282afa6e590e1f2";
			this.adxRibbonCBHR.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonCBHR.ScreenTip = "Human Readable Text";
			this.adxRibbonCBHR.SuperTip = "Output barcode with human readable text shown below the barcode";
			this.adxRibbonCBHR.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonCBHR_OnClick);
			// 
			// adxRibbonCBCheckDigit
			// 
			this.adxRibbonCBCheckDigit.Caption = "Check Digit";
			this.adxRibbonCBCheckDigit.Id = "adxRibbonCheckBox_5400eaa5437142d19c490411d810f202";
			this.adxRibbonCBCheckDigit.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonCBCheckDigit.ScreenTip = "Include Check Digit";
			this.adxRibbonCBCheckDigit.SuperTip = "Calculate the check digit and include it on barcode";
			this.adxRibbonCBCheckDigit.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonCBCheckDigit_OnClick);
			// 
			// adxRibbonCBMask
			// 
			this.adxRibbonCBMask.Caption = "Mask Stop/Start";
			this.adxRibbonCBMask.Enabled = false;
			this.adxRibbonCBMask.Id = "adxRibbonCheckBox_25c562af786b4717ae17877a35af2d30";
			this.adxRibbonCBMask.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonCBMask.ScreenTip = "Mask the Start/Stop Characters";
			this.adxRibbonCBMask.SuperTip = "Masks the start and stop characters from displaying when human readable text is shown";
			this.adxRibbonCBMask.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonCBMask_OnClick);
			// 
			// adxRibbonSeparator2
			// 
			this.adxRibbonSeparator2.Id = "adxRibbonSeparator_3ceea2dd8c1947eb89ec375b608cd9a6";
			this.adxRibbonSeparator2.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonHeight
			// 
			this.adxRibbonHeight.Caption = "Height";
			this.adxRibbonHeight.Id = "adxRibbonDropDown_9efaad680d4045d39c75198c9d2f4dd4";
			this.adxRibbonHeight.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonHeight.Items.Add(this.adxRibbonItem1);
			this.adxRibbonHeight.Items.Add(this.adxRibbonItem2);
			this.adxRibbonHeight.Items.Add(this.adxRibbonItem3);
			this.adxRibbonHeight.Items.Add(this.adxRibbonItem4);
			this.adxRibbonHeight.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonHeight.ScreenTip = "Height (Aspect Ratio)";
			this.adxRibbonHeight.SelectedItemIndex = 1;
			this.adxRibbonHeight.SizeString = "RegularXI";
			this.adxRibbonHeight.SuperTip = "Small = 1/4\" at 12pt\rRegular = 1/2\" at 12pt\rMid = 3/4\" at 12pt\rTall = 1\" at 12pt";
			// 
			// adxRibbonItem1
			// 
			this.adxRibbonItem1.Caption = "Short";
			this.adxRibbonItem1.Id = "adxRibbonItem_f20e9e60bef44c55bf050e56ded86ed0";
			this.adxRibbonItem1.ImageTransparentColor = System.Drawing.Color.Transparent;
			// 
			// adxRibbonItem2
			// 
			this.adxRibbonItem2.Caption = "Regular";
			this.adxRibbonItem2.Id = "adxRibbonItem_0d0f330a60b446e9a71ce22bc1a57b48";
			this.adxRibbonItem2.ImageTransparentColor = System.Drawing.Color.Transparent;
			// 
			// adxRibbonItem3
			// 
			this.adxRibbonItem3.Caption = "Mid";
			this.adxRibbonItem3.Id = "adxRibbonItem_a96b3693088847acac13c5b8ac67cb73";
			this.adxRibbonItem3.ImageTransparentColor = System.Drawing.Color.Transparent;
			// 
			// adxRibbonItem4
			// 
			this.adxRibbonItem4.Caption = "Tall";
			this.adxRibbonItem4.Id = "adxRibbonItem_c1fa55ae766343728ba223e56ea985ac";
			this.adxRibbonItem4.ImageTransparentColor = System.Drawing.Color.Transparent;
			// 
			// adxRibbonSize
			// 
			this.adxRibbonSize.Caption = "Point Size";
			this.adxRibbonSize.Id = "adxRibbonComboBox_15e7e7b2aeea408e888ffe0900cdd43b";
			this.adxRibbonSize.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonSize.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonSize.SizeString = "XXXXX";
			// 
			// adxRibbonInsert
			// 
			this.adxRibbonInsert.Caption = "Insert Barcode";
			this.adxRibbonInsert.Id = "adxRibbonButton_96142d1032e84a00bc4914496e81f494";
			this.adxRibbonInsert.ImageMso = "JustifyVerticalFlyoutAnchor";
			this.adxRibbonInsert.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonInsert.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonInsert.ScreenTip = "Insert Barcode";
			this.adxRibbonInsert.SuperTip = "Using data entered & controls, insert at cursor formatted Barcode";
			this.adxRibbonInsert.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonInsert_OnClick);
			// 
			// adxRibbonQuickGroup
			// 
			this.adxRibbonQuickGroup.Caption = "Quick Barcode";
			this.adxRibbonQuickGroup.Controls.Add(this.adxRibbonQuickFormatButton);
			this.adxRibbonQuickGroup.Id = "adxRibbonGroup_6cd479f1a22f48379ab0351cab232623";
			this.adxRibbonQuickGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonQuickGroup.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonQuickFormatButton
			// 
			this.adxRibbonQuickFormatButton.Caption = "Quick Encode";
			this.adxRibbonQuickFormatButton.Id = "adxRibbonButton_509d78935d5e4a37bae2f4ba2a8377f4";
			this.adxRibbonQuickFormatButton.ImageMso = "JustifyVerticalFlyoutAnchor";
			this.adxRibbonQuickFormatButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonQuickFormatButton.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonQuickFormatButton.ScreenTip = "Quick Encode";
			this.adxRibbonQuickFormatButton.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
			this.adxRibbonQuickFormatButton.SuperTip = "Using highlighted data, convert & replace with formatted Barcode";
			this.adxRibbonQuickFormatButton.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonQuickFormatButton_OnClick);
			// 
			// adxRibbonGroupTest
			// 
			this.adxRibbonGroupTest.Caption = "Command Bar Test";
			this.adxRibbonGroupTest.Controls.Add(this.adxRibbonButtonTest);
			this.adxRibbonGroupTest.Controls.Add(this.adxRibbonButtonQTest);
			this.adxRibbonGroupTest.Id = "adxRibbonGroup_c4c7ad9aabd2473d813cade1e7b1173e";
			this.adxRibbonGroupTest.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonGroupTest.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			// 
			// adxRibbonButtonTest
			// 
			this.adxRibbonButtonTest.Caption = "CB Dialog Test";
			this.adxRibbonButtonTest.Id = "adxRibbonButton_bf510144e4cc45d483b000f7458ae82e";
			this.adxRibbonButtonTest.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonButtonTest.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonButtonTest.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonTest_OnClick);
			// 
			// adxRibbonButtonQTest
			// 
			this.adxRibbonButtonQTest.Caption = "CB Quick Test";
			this.adxRibbonButtonQTest.Id = "adxRibbonButton_c4dc661a0fd64350a359944d92a6d589";
			this.adxRibbonButtonQTest.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonButtonQTest.Ribbons = AddinExpress.MSO.ADXRibbons.msrExcelWorkbook | AddinExpress.MSO.ADXRibbons.msrWordDocument;
			this.adxRibbonButtonQTest.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButtonQTest_OnClick);
			// 
			// adxCBBarcode
			// 
			this.adxCBBarcode.CommandBarName = "Barcodes";
			this.adxCBBarcode.CommandBarTag = "d732a34e-0462-4ad2-ba2b-a497355ad497";
			this.adxCBBarcode.Controls.Add(this.adxCBInsertButton);
			this.adxCBBarcode.Controls.Add(this.adxCBQuickButton);
			this.adxCBBarcode.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel | AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
			this.adxCBBarcode.UpdateCounter = 15;
			// 
			// adxCBInsertButton
			// 
			this.adxCBInsertButton.Caption = "Insert Barcode";
			this.adxCBInsertButton.ControlTag = "c2d5fdea-8263-49bb-b9b0-c7678218e267";
			this.adxCBInsertButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCBInsertButton.UpdateCounter = 4;
			this.adxCBInsertButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCBInsertButton_Click);
			// 
			// adxCBQuickButton
			// 
			this.adxCBQuickButton.Caption = "Quick Barcode";
			this.adxCBQuickButton.ControlTag = "5406f639-b22f-4212-93ae-10bc1a005ed1";
			this.adxCBQuickButton.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxCBQuickButton.UpdateCounter = 7;
			this.adxCBQuickButton.Click += new AddinExpress.MSO.ADXClick_EventHandler(this.adxCBQuickButton_Click);
			// 
			// adxExcelEvents
			// 
			this.adxExcelEvents.WorkbookActivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookActivate);
			this.adxExcelEvents.WorkbookDeactivate += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxExcelEvents_WorkbookDeactivate);
			// 
			// adxWordEvents
			// 
			this.adxWordEvents.DocumentBeforeClose += new AddinExpress.MSO.ADXHostBeforeAction_EventHandler(this.adxWordEvents_DocumentBeforeClose);
			this.adxWordEvents.DocumentOpen += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxWordEvents_Document);
			this.adxWordEvents.NewDocument += new AddinExpress.MSO.ADXHostActiveObject_EventHandler(this.adxWordEvents_Document);
			// 
			// AddinModule
			// 
			this.AddinName = "Barcode Utility";
			this.Description = "Barcode utility encodes data for use with barcode fonts";
			this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaExcel | AddinExpress.MSO.ADXOfficeHostApp.ohaWord;
			this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
			this.AddinBeginShutdown += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
		}

		/// <summary>
		/// Returns the component container, creating it on first use when InitializeComponent has
		/// not run yet.
		/// </summary>
		public override System.ComponentModel.IContainer GetContainer()
		{
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}

		/// <summary>
		/// Called during COM registration; the Add-in Express base class does the add-in
		/// registration.
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunctionAttribute()]
		public static void AddinRegister(System.Type t)
		{
			ADXAddinModule.ADXRegister(t);
		}

		/// <summary>
		/// Counterpart of AddinRegister, called during COM unregistration.
		/// </summary>
		[System.Runtime.InteropServices.ComUnregisterFunctionAttribute()]
		public static void AddinUnregister(System.Type t)
		{
			ADXAddinModule.ADXUnregister(t);
		}

		public override void UninstallControls()
		{
			base.UninstallControls();
		}

		private System.ComponentModel.IContainer components;
		private AddinExpress.MSO.ADXRibbonTab adxRibbonBarcode;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonFullGroup;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonQuickGroup;
        private AddinExpress.MSO.ADXRibbonButton adxRibbonQuickFormatButton;
		private AddinExpress.MSO.ADXRibbonEditBox adxRibbonData;
		private AddinExpress.MSO.ADXRibbonDropDown adxRibbonBarcodeType;
		private AddinExpress.MSO.ADXRibbonEditBox adxRibbonAddonData;
		private AddinExpress.MSO.ADXRibbonCheckBox adxRibbonCBHR;
		private AddinExpress.MSO.ADXRibbonCheckBox adxRibbonCBCheckDigit;
		private AddinExpress.MSO.ADXRibbonCheckBox adxRibbonCBMask;
		private AddinExpress.MSO.ADXRibbonDropDown adxRibbonHeight;
		private AddinExpress.MSO.ADXRibbonItem adxRibbonItem1;
		private AddinExpress.MSO.ADXRibbonItem adxRibbonItem2;
		private AddinExpress.MSO.ADXRibbonItem adxRibbonItem3;
		private AddinExpress.MSO.ADXRibbonItem adxRibbonItem4;
		private AddinExpress.MSO.ADXRibbonComboBox adxRibbonSize;
		private AddinExpress.MSO.ADXRibbonButton adxRibbonInsert;
		private AddinExpress.MSO.ADXRibbonBox adxRibbonBox1;
		private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator1;
		private AddinExpress.MSO.ADXRibbonSeparator adxRibbonSeparator2;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroupTest;
		private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonTest;
		private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonQTest;
		private AddinExpress.MSO.ADXCommandBar adxCBBarcode;
        private AddinExpress.MSO.ADXCommandBarButton adxCBInsertButton;
        private AddinExpress.MSO.ADXCommandBarButton adxCBQuickButton;
        private AddinExpress.MSO.ADXExcelAppEvents adxExcelEvents;
        private AddinExpress.MSO.ADXWordAppEvents adxWordEvents;
        #endregion

        /// <summary>
        /// Null when the host is not Excel, because of the as cast.
        /// </summary>
        public Excel._Application ExcelApp {
			get {
				return this.HostApplication as Excel._Application;
			}
		}
		/// <summary>
		/// Null when the host is not Word.
		/// </summary>
		public Word._Application WordApp {
			get {
				return this.HostApplication as Word._Application;
			}
		}

		/// <summary>
		/// Encoder created by SetupBarcode for the current type; it is replaced on every
		/// SetupBarcode call.
		/// </summary>
		Alvitia.Barcodes.BarcodeBase bcLive;
		/// <summary>
		/// These static option flags are shared by the ribbon handlers, the dialog path and
		/// EncodeBarcode, and are saved at shutdown.
		/// </summary>
		public static bool bReadable = false;
		public static bool bMaskBearer = false;
		public static bool bCheckDigit = false;
		public static bool bSetC = false;
		public static string sBarcodeName;
		public int nHeight = 0;
		public int nSize = 0;
        /// <summary>
        /// Null for types encoded by encode/encodeAddon; otherwise a method name, "Auto", "SetA",
        /// "SetB" or "SetC", invoked through reflection.
        /// </summary>
        private string sEncodeFunc;
		/// <summary>
		/// HR variant of sEncodeFunc; null when there is none.
		/// </summary>
		private string sEncodeHRFunc;
		/// <summary>
		/// Family prefix that getFontname extends with height, border, HR and DEMO suffixes.
		/// </summary>
		private string sFontnameBase;
		/// <summary>
		/// Separate base family for human readable output; "" when the type uses sFontnameBase for
		/// both.
		/// </summary>
		private string sFontnameBaseHR;
		/// <summary>
		/// Host major version that first has the ribbon; compared with HostMajorVersion.
		/// </summary>
		private static short Office2007 = 12;
		private FormInsert frmInsert;
        private BarcodeSettings mySettings;
		public bool bAddinEnabled = true;

		/// <summary>
		/// Lets the command-bar dialog path be run from the hidden ribbon test group.
		/// </summary>
		private void adxRibbonButtonTest_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			adxCBInsertButton_Click(sender);
		}

		private void adxRibbonButtonQTest_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			adxCBQuickButton_Click(sender);
		}

		/// <summary>
		/// Runs when a type is chosen, and once from SetupRibbon. It sets up the encoder and then
		/// enables only the options that encoder supports.
		/// </summary>
		private void adxRibbonBarcodeType_OnAction(object sender, IRibbonControl Control, string selectedId, int selectedIndex)
		{
			bool bAddon = false;
			int nIndex = adxRibbonBarcodeType.SelectedItemIndex;
			sBarcodeName = adxRibbonBarcodeType.Items[nIndex].Caption;
			// An unknown caption makes SetupBarcode return false, and then the option controls
			// keep their state.
			if (SetupBarcode())
			{
				// Auto types get no human readable option even when the encoder offers one.
				setOptions(sEncodeFunc != "Auto" && bcLive.IsReadable(), 
					bcLive.IsCheckDigit(), bcLive.IsMaskSS(), bcLive.IsBearerBars());
				// The add-on box is shown only for EAN/UPC types while human readable is on.
				bAddon = (sBarcodeName == "EAN 8" || sBarcodeName == "EAN 13" || sBarcodeName == "UPC A" || sBarcodeName == "UPC E") && bReadable;
				setupAddon(bAddon);
			}
		}

		/// <summary>
		/// Maps sBarcodeName to a font base name, a new encoder and optional encode method names.
		/// It returns false, with an empty base name, for any other name.
		/// </summary>
		private bool SetupBarcode()
		{
			bool ret = true;
			// Resets the per-type names first so that values from the previous type, such as
			// "SetCHR", don't carry over to a type without them.
			sEncodeFunc = sEncodeHRFunc = null;
			sFontnameBaseHR = "";
			switch (sBarcodeName)
			{
				case "Code 39":
					sFontnameBase = "BC 39";
					bcLive = new Alvitia.Barcodes.BarcodeCode39();
					break;
				case "Interleaved 2 of 5":
					sFontnameBase = "BC I25";
					bcLive = new Alvitia.Barcodes.BarcodeI25();
					break;
				case "OPC Code":
					sFontnameBase = "BC I25";
					bcLive = new Alvitia.Barcodes.BarcodeOPC();
					break;
				case "ITF 14":
					sFontnameBase = "BC I25";
					bcLive = new Alvitia.Barcodes.BarcodeITF14();
					break;
				case "EAN 8":
					sFontnameBase = "BC EAN 8";
					bcLive = new Alvitia.Barcodes.BarcodeEAN8();
					break;
				case "EAN 13":
					sFontnameBase = "BC EAN 13";
					bcLive = new Alvitia.Barcodes.BarcodeEAN13();
					break;
				case "UPC A":
					sFontnameBase = "BC UPC A";
					bcLive = new Alvitia.Barcodes.BarcodeUPCA();
					break;
				case "UPC E":
					sFontnameBase = "BC UPC E";
					bcLive = new Alvitia.Barcodes.BarcodeUPCE();
					break;
				case "Code 128 Auto":
					sFontnameBase = "BC 128";
					bcLive = new Alvitia.Barcodes.BarcodeCode128();
					sEncodeFunc = "Auto";
					break;
				case "EAN 128 Auto":
					sFontnameBase = "BC 128";
					bcLive = new Alvitia.Barcodes.BarcodeEAN128();
					sEncodeFunc = "Auto";
					break;
				case "Code 128 Set A":
					sFontnameBase = "BC 128";
					sFontnameBaseHR = "BC 128 AB";
					bcLive = new Alvitia.Barcodes.BarcodeCode128();
					sEncodeFunc = "SetA";
					sEncodeHRFunc = "SetAHR";
					break;
				case "Code 128 Set B":
					sFontnameBase = "BC 128";
					sFontnameBaseHR = "BC 128 AB";
					bcLive = new Alvitia.Barcodes.BarcodeCode128();
					sEncodeFunc = "SetB";
					sEncodeHRFunc = "SetBHR";
					break;
				case "EAN 128 Set A":
					sFontnameBase = "BC 128";
					sFontnameBaseHR = "BC 128 AB";
					bcLive = new Alvitia.Barcodes.BarcodeEAN128();
					sEncodeFunc = "SetA";
					sEncodeHRFunc = "SetAHR";
					break;
				case "EAN 128 Set B":
					sFontnameBase = "BC 128";
					sFontnameBaseHR = "BC 128 AB";
					bcLive = new Alvitia.Barcodes.BarcodeEAN128();
					sEncodeFunc = "SetB";
					sEncodeHRFunc = "SetBHR";
					break;
				case "Code 128 Set C":
					sFontnameBase = "BC 128";
					sFontnameBaseHR = "BC 128 C";
					bcLive = new Alvitia.Barcodes.BarcodeCode128();
					sEncodeFunc = "SetC";
					sEncodeHRFunc = "SetCHR";
					break;
				case "EAN 128 Set C":
					sFontnameBase = "BC 128";
					sFontnameBaseHR = "BC 128 C";
					bcLive = new Alvitia.Barcodes.BarcodeEAN128();
					sEncodeFunc = "SetC";
					sEncodeHRFunc = "SetCHR";
					break;
				default:
					sFontnameBase = "";
					ret = false;
					break;
			}
			return ret;
		}

		/// <summary>
		/// Enables each ribbon option by what the encoder supports. A disabled human readable box
		/// is forced off, while a disabled check-digit box is forced on, together with the flag it
		/// mirrors.
		/// </summary>
		private void setOptions(bool bReadableOpt = false, bool bCheckDigitOpt = false, bool bMaskOpt = false, bool bBearerOpt = false)
		{
			adxRibbonCBHR.Enabled = bReadableOpt;
			if (!bReadableOpt)
			{
				bReadable = adxRibbonCBHR.Pressed = false;
			}
			adxRibbonCBCheckDigit.Enabled = bCheckDigitOpt;
			if (!bCheckDigitOpt)
			{
				bCheckDigit = adxRibbonCBCheckDigit.Pressed = true;
			}
			// One check box serves two roles. Bearer bars take precedence over mask start/stop,
			// and the box is hidden when the type has neither.
			if (bMaskOpt || bBearerOpt)
			{
				adxRibbonCBMask.Visible = adxRibbonCBMask.Enabled = true;
				if (bBearerOpt)
				{
					adxRibbonCBMask.Caption = "Bearer Bars";
					adxRibbonCBMask.ScreenTip = "Display Bearer Bars";
					adxRibbonCBMask.SuperTip = "Displays the barcode with Bearer Bars";
				}
				else
				{
					adxRibbonCBMask.Caption = "Mask Start/Stop";
					adxRibbonCBMask.ScreenTip = "Mask the Start/Stop Characters";
					adxRibbonCBMask.SuperTip = "Masks the start and stop characters from displaying when human readable text is shown";
				}
			}
			else adxRibbonCBMask.Visible = false;
		}

		/// <summary>
		/// Shows or hides the add-on edit box.
		/// </summary>
		private void setupAddon(bool bActive)
		{
			// Clearing the text matters because EncodeBarcode takes the add-on path whenever the
			// add-on text is not empty.
			if (!bActive)
			{
				// reset
				adxRibbonAddonData.Text = "";
			}
			adxRibbonAddonData.Visible = bActive;
			adxRibbonAddonData.Enabled = bActive;
		}

		/// <summary>
		/// Builds the installed font name from the current base name. Example: "Code 128 Set A"
		/// with height 3 and readable on gives "BC 128 AB Tall HR", then "BC 128 AB Tall HR DEMO"
		/// if that family is missing, then "" if neither exists.
		/// </summary>
		private string getFontname(int height, bool bReadable, bool bBearer)
		{
			string sFontname = bReadable && sFontnameBaseHR != "" ? sFontnameBaseHR : sFontnameBase;
			switch (height)
			{
				case 0:
					sFontname += " Short";
					break;
				case 2:
					sFontname += " Mid";
					break;
				case 3:
					sFontname += " Tall";
					break;
			}
			// Only ITF 14 has border families; with height 0, bearer and readable it gives "BC I25
			// Short Border HR".
			if (bBearer && sBarcodeName == "ITF 14")
				sFontname += " Border";
			if (bReadable) sFontname += " HR";
			if (!DoesFontExist(sFontname))
			{
				sFontname += " DEMO";
				if (!DoesFontExist(sFontname)) sFontname = "";
			}
			return sFontname;
		}

		/// <summary>
		/// Constructing a FontFamily throws ArgumentException when no such family is installed,
		/// which is turned into false here.
		/// </summary>
		public bool DoesFontExist(string fontFamilyName)
		{
			try
			{
				using (var f = new System.Drawing.FontFamily(fontFamilyName))
				{
					return f.IsStyleAvailable(System.Drawing.FontStyle.Regular);
				}
			}
			catch (ArgumentException)
			{
				return false;
			}
		}

		/// <summary>
		/// Keeps the add-on box in step with human readable for the EAN/UPC types, the same rule as
		/// in the drop-down handler.
		/// </summary>
		private void adxRibbonCBHR_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			bReadable = adxRibbonCBHR.Pressed;
			if (sBarcodeName == "EAN 8" || sBarcodeName == "EAN 13" || sBarcodeName == "UPC A" || sBarcodeName == "UPC E")
			{
				setupAddon(bReadable);
			}
		}

		private void adxRibbonCBCheckDigit_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			bCheckDigit = adxRibbonCBCheckDigit.Pressed;
		}

		private void adxRibbonCBMask_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			bMaskBearer = adxRibbonCBMask.Pressed;
		}

		/// <summary>
		/// Reads the per-host settings into mySettings, which must already exist. Word uses
		/// SettingsW.xml and other hosts SettingsX.xml, under LocalAppData, or under AppData when
		/// LocalAppData is not set.
		/// </summary>
		private void LoadSettings()
		{
			string appdPath = System.Environment.GetEnvironmentVariable("LocalAppData");
			if (appdPath == null) appdPath = System.Environment.GetEnvironmentVariable("AppData");
			string settingsPath = appdPath + "\\BarcodeAddin\\";
			string settingsFile = settingsPath + "Settings" + ((HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaWord) ? "W" : "X") + ".xml";
			bool bLoaded = false;
			if (System.IO.File.Exists(settingsFile))
			{
				System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(BarcodeSettings));
				// Read access with read sharing, so another host that holds the same folder open
				// does not block loading.
				System.IO.FileStream fileStream = new System.IO.FileStream(settingsFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
				try
				{
					mySettings = (BarcodeSettings)serializer.Deserialize(fileStream);
					bLoaded = true;
				}
				catch (InvalidOperationException) { }
				finally
				{
					fileStream.Close();
				}
			}
			if (!bLoaded)
            {
				// Defaults used when no file exists or it can't be read: no type (so the first
				// listed type is used), options off, Regular height and 12 pt.
				mySettings.BarcodeType = "";
				mySettings.CheckDigit = mySettings.MaskBearer = mySettings.Readable = false;
				mySettings.FontHeight = 1;
				mySettings.PointSize = 12.0;
			}
		}

		/// <summary>
		/// Saves the current choices to the same per-host file that LoadSettings reads. Nothing is
		/// saved when no barcode font was found.
		/// </summary>
		private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
		{
			if (!bAddinEnabled) return;
			string appdPath = System.Environment.GetEnvironmentVariable("LocalAppData");
			if (appdPath == null) appdPath = System.Environment.GetEnvironmentVariable("AppData");
			string settingsPath = appdPath + "\\BarcodeAddin\\";
			string settingsFile = settingsPath + "Settings" + ((this.HostType == AddinExpress.MSO.ADXOfficeHostApp.ohaWord) ? "W" : "X") + ".xml";
			if (!System.IO.Directory.Exists(settingsPath))
			{
				System.IO.Directory.CreateDirectory(settingsPath);
			}
			// The ribbon path keeps its state in the static flags and ribbon controls; the older
			// path keeps it on the dialog.
			if (HostMajorVersion >= Office2007)
			{
				mySettings.BarcodeType = sBarcodeName;
				mySettings.Readable = bReadable;
				mySettings.CheckDigit = bCheckDigit;
				mySettings.MaskBearer = bMaskBearer;
				mySettings.FontHeight = this.adxRibbonHeight.SelectedItemIndex;
				// A size that is not a number keeps the saved one, so the other choices are saved.
				double dbSize;
				if (double.TryParse(this.adxRibbonSize.Text, out dbSize)) mySettings.PointSize = dbSize;
			}
            else
            {
				mySettings.BarcodeType = this.frmInsert.BarcodeType;
				mySettings.Readable = this.frmInsert.HR;
				mySettings.CheckDigit = this.frmInsert.CD;
				mySettings.MaskBearer = this.frmInsert.Mask;
				mySettings.FontHeight = this.frmInsert.BCHeight;
				mySettings.PointSize = this.frmInsert.BCSize;
			}
			System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(BarcodeSettings));
			// The serializer writes the whole settings object, replacing any earlier file.
			System.IO.StreamWriter writer = new System.IO.StreamWriter(settingsFile);
			serializer.Serialize(writer, mySettings);
			writer.Close();
		}
		/// <summary>
		/// Shows the barcode UI once a workbook is active; initialization leaves it hidden.
		/// </summary>
		private void adxExcelEvents_WorkbookActivate(object sender, object hostObj)
		{
			if (HostMajorVersion >= Office2007)
			{
				this.adxRibbonBarcode.Visible = true;
			}
			else
            {
				this.adxCBBarcode.Visible = true;
			}
		}

		/// <summary>
		/// When the workbook being deactivated is the only open one, the barcode UI is hidden.
		/// </summary>
		private void adxExcelEvents_WorkbookDeactivate(object sender, object hostObj)
		{
			Excel.Workbooks workbooks = ExcelApp.Workbooks;
			if (workbooks.Count == 1)
			{
				if (HostMajorVersion >= Office2007)
				{
					this.adxRibbonBarcode.Visible = false;
				}
				else
				{
					this.adxCBBarcode.Visible = false;
				}
			}
			// Releases the Workbooks wrapper obtained above.
			System.Runtime.InteropServices.Marshal.ReleaseComObject(workbooks);
		}

		/// <summary>
		/// Hides the UI when the document closing is the last open one, the same as the Excel
		/// deactivate handler.
		/// </summary>
		private void adxWordEvents_DocumentBeforeClose(object sender, AddinExpress.MSO.ADXHostBeforeActionEventArgs e)
		{
			Word.Documents docs = WordApp.Documents;
			if (docs.Count == 1)
			{
				if (HostMajorVersion >= Office2007)
				{
					this.adxRibbonBarcode.Visible = false;
				}
				else
				{
					this.adxCBBarcode.Visible = false;
				}
			}
			if (docs != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(docs);
		}

		/// <summary>
		/// Handles both DocumentOpen and NewDocument, showing the UI that initialization hid.
		/// </summary>
		private void adxWordEvents_Document(object sender, object hostObj)
		{
			if (HostMajorVersion >= Office2007)
			{
				this.adxRibbonBarcode.Visible = true;
			}
			else
			{
				this.adxCBBarcode.Visible = true;
			}
		}
	}
}
