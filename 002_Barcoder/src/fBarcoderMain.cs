/*
 * Turns typed data into a string for the installed "BC …" barcode fonts through the
 * Alvitia.Barcodes encoders, shows it in a preview box set in that font, and can copy it or save
 * it as an image. The constructor lists only barcode types whose font families are installed.
 * Choosing a type sets the shared state: the encoder bcLive, the font name bases, and for Code 128
 * and EAN 128 the method names called by reflection. Text and option changes then re-encode
 * through tbDataIn_TextChanged, and updatePreview picks the font. Settings are restored on Load
 * and saved on closing, and batch mode encodes a file line by line with optional "~~" header
 * lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Alvitia.Barcodes;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Barcoder.Properties;
using System.Runtime.InteropServices;

namespace Barcoder
{
    /// <summary>
    /// Barcoder Main UI FORM
    /// </summary>
    public class fBarcoderMain : System.Windows.Forms.Form
    {
        // Locals
        private const Int32 WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// Flags for AppendMenu: MF_STRING adds a text item and MF_SEPARATOR adds a divider line.
        /// </summary>
        private const Int32 MF_STRING = 0x0;
        private const Int32 MF_SEPARATOR = 0x800;
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, Boolean bRevert);
        
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool AppendMenu(IntPtr hMenu, Int32 uFlags, Int32 uIDNewItem, String lpNewItem);
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool InsertMenu(IntPtr hMenu, Int32 uPosition, Int32 uFlags, Int32 uIDNewItem, String lpNewItem);
        /// <summary>
        /// Runs after the base call so that the window handle exists, then appends a separator and
        /// an About item to the window's system menu with SYSMENU_ABOUT_ID as its command ID.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            IntPtr hSysMenu = GetSystemMenu(this.Handle, false);
            AppendMenu(hSysMenu, MF_SEPARATOR, 0, string.Empty);
            AppendMenu(hSysMenu, MF_STRING, SYSMENU_ABOUT_ID, "&About…");
        }
        /// <summary>
        /// The message is passed to the base first; a WM_SYSCOMMAND whose wParam equals
        /// SYSMENU_ABOUT_ID comes from the item added in OnHandleCreated and opens the About form
        /// modally.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if ((m.Msg == WM_SYSCOMMAND) && ((int)m.WParam == SYSMENU_ABOUT_ID))
            {
                FormAbout aboutDialog = new FormAbout();
                aboutDialog.ShowDialog();
            }
        }

        /// <summary>
        /// Owns the context menu and tooltip created in InitializeComponent and is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Barcode Base Class
        /// </summary>
        private Alvitia.Barcodes.BarcodeBase bcLive;

        /// <summary>
        /// List of Control Characters
        /// </summary>
        public static string[] sControl = new string[]{"NUL","SOH","STX","ETX","EOT","ENQ","ACK","BEL","BS","HT","LF","VT","FF","CR","SO","SI","DLE","DC1","DC2","DC3","DC4","NAK","SYN","ETB","CAN","EM","SUB","ESC","FS","GS","RS","US","DEL"};

        private System.Windows.Forms.TextBox tbDataIn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbDataOut;
        private System.Windows.Forms.ComboBox cbBarcodeType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox grpOptions;
        private System.Windows.Forms.CheckBox chkMaskBearer;
        private System.Windows.Forms.CheckBox chkCheckDigit;
        private System.Windows.Forms.CheckBox chkReadable;
        private System.Windows.Forms.Label lbDataAddon;
        private System.Windows.Forms.TextBox tbDataAddon;
        private System.Windows.Forms.RichTextBox rtbPreview;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btClipboard;
        private System.Windows.Forms.GroupBox grpHeight;
        private System.Windows.Forms.RadioButton rbOne;
        private System.Windows.Forms.RadioButton rbThreeQuarter;
        private System.Windows.Forms.RadioButton rbHalf;
        private System.Windows.Forms.RadioButton rbQuarter;
        private System.Windows.Forms.ComboBox cbPointSize;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label lbFontname;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btGraphic;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Flag for readable HR
        /// </summary>
        public static bool bReadable = false;
        /// <summary>
        /// Flag for mask of start and stop characters
        /// </summary>
        public static bool bMaskBearer = false;
        /// <summary>
        /// Flag for automatic Check Digit generation
        /// </summary>
        public static bool bCheckDigit = false;

        /// <summary>
        /// Its items are rebuilt when the Code 39 type is chosen and again in
        /// contextMenuStrip1_Opening for the Code 128 types, so designer items would not survive.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private TabControl tabControl1;
        private TabPage tabSingle;
        private TabPage tabBatch;
        private Button btBrowseOut;
        private Button btBrowseIn;
        private TextBox tbInFile;
        private Label label4;
        private TextBox tbOutFile;
        private Label label7;
        private Label label8;
        private TextBox tbBatchStatus;
        private Button btProcess;
        private OpenFileDialog openFileOutput;
        private OpenFileDialog openFileInput;
        private CheckBox cbAddInput;
        private CheckBox cbHeader;

        /// <summary>
        /// Flag for Code 128 Set C Mode
        /// </summary>
        public static bool bSetC = false;

        /// <summary>
        /// For Locating Flag that identifies Barcode Selection
        /// </summary>
        public static string sBarcodeName;
        /// <summary>
        /// Name of a public method on BarcodeCode128 that is looked up by reflection and called
        /// with the input text; null means the common encode or encodeAddon calls are used.
        /// </summary>
        private string sEncodeFunc;
        /// <summary>
        /// Method called instead of sEncodeFunc when readable text is on; null for the Auto
        /// entries, which have no readable variant.
        /// </summary>
        private string sEncodeHRFunc;
        /// <summary>
        /// Font family name before the height, Border and HR suffixes that getFontname adds.
        /// </summary>
        private string sFontnameBase;
        /// <summary>
        /// Separate base name used when readable text is on; an empty string means sFontnameBase
        /// serves for both.
        /// </summary>
        private string sFontnameBaseHR;

        /// <summary>
        /// Command ID of the system menu About item, matched against wParam in WndProc.
        /// </summary>
        private Int32 SYSMENU_ABOUT_ID = 1;

        /// <summary>
        /// Set to false when no barcode font is installed; the Load, closing, type change, options
        /// and preview code return early or skip work while it is false.
        /// </summary>
        public bool bLoadOK = true;

        /// <summary>
        /// Main Barcode Handling UI
        /// </summary>
        public fBarcoderMain()
        {
            // The handler for the designer's Load event is attached here, before the constructor
            // may attach fBarcoderMain_CloseOnStart below, so on a failed start the Load handler
            // runs first and then the form closes.
            InitializeComponent();
            // Mono gives a TextBox its own edit menu and shows it before the ContextMenuStrip, so the
            // control-code menu would never open on a right-click. On .NET this is already null.
            tbDataIn.ContextMenu = null;
            // One flag per font family; each flag decides whether that family's barcode types are
            // added to the type list.
            bool bI2o5Found = false;
            bool bC39Found = false;
            bool bEan8Found = false;
            bool bEan13Found = false;
            bool bUpcAFound = false;
            bool bUpcEFound = false;
            bool bC128Found = false;
            foreach (System.Drawing.FontFamily ffTest in System.Drawing.FontFamily.Families)
            {
                // Only families longer than three characters that begin with "BC " are checked;
                // Math.Min keeps Substring within short names. For example "BC 39 Short" is
                // matched by its first five characters, "BC 39", and "BC 128 AB" counts as a "BC
                // 128" font.
                if ((ffTest.Name.Length > 3) && (ffTest.Name.Substring(0, 3) == "BC "))
                {
                    if (!bC128Found && ffTest.Name.Substring(0,System.Math.Min(6, ffTest.Name.Length)) == "BC 128")
                    {
                        bC128Found = true;
                    }
                    if (!bC39Found && ffTest.Name.Substring(0, System.Math.Min(5, ffTest.Name.Length)) == "BC 39")
                    {
                        bC39Found = true;
                    }
                    if (!bEan8Found && ffTest.Name.Substring(0, System.Math.Min(8, ffTest.Name.Length)) == "BC EAN 8")
                    {
                        bEan8Found = true;
                    }
                    if (!bEan13Found && ffTest.Name.Substring(0, System.Math.Min(9, ffTest.Name.Length)) == "BC EAN 13")
                    {
                        bEan13Found = true;
                    }
                    if (!bI2o5Found && ffTest.Name.Substring(0, System.Math.Min(6, ffTest.Name.Length)) == "BC I25")
                    {
                        bI2o5Found = true;
                    }
                    if (!bUpcAFound && ffTest.Name.Substring(0, System.Math.Min(8, ffTest.Name.Length)) == "BC UPC A")
                    {
                        bUpcAFound = true;
                    }
                    if (!bUpcEFound && ffTest.Name.Substring(0, System.Math.Min(8, ffTest.Name.Length)) == "BC UPC E")
                    {
                        bUpcEFound = true;
                    }
                }
            }

            // Items are added per font family, so the list order follows this code and not the
            // installed fonts; Interleaved 2 of 5, ITF 14 and OPC Code all share the BC I25 fonts.
            if (bC128Found)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "Code 128 Auto",
            "Code 128 Set A",
            "Code 128 Set B",
            "Code 128 Set C",
            "EAN 128 Auto",
            "EAN 128 Set A",
            "EAN 128 Set B",
            "EAN 128 Set C"});
            }
            if (bC39Found)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "Code 39"});
            }
            if (bEan8Found)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "EAN 8"});
            }
            if (bEan13Found)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "EAN 13"});
            }
            if (bI2o5Found)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "Interleaved 2 of 5",
            "ITF 14",
            "OPC Code"});
            }
            if (bUpcAFound)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "UPC A"});
            }
            if (bUpcEFound)
            {
                cbBarcodeType.Items.AddRange(new object[] {
            "UPC E"});
            }

            rtbPreview.SelectionAlignment = HorizontalAlignment.Center;

            // A form cannot close from its constructor before it is shown, so closing is put off
            // to the Load event, and bLoadOK makes the other handlers skip their work meanwhile.
            if ((!bC128Found) && (!bC39Found) && (!bEan8Found) && (!bEan13Found) && (!bI2o5Found) && (!bUpcAFound) && (!bUpcEFound))
            {
                MessageBox.Show("No barcode fonts installed. Application will exit.");
                bLoadOK = false;
                this.Load += new EventHandler(fBarcoderMain_CloseOnStart);
            }
        }

        private void fBarcoderMain_CloseOnStart(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Things once Main UI is Loaded
        /// </summary>
        private void fBarcoderMain_Load(object sender, System.EventArgs e)
        {
            // Setting SelectedIndex first fires cbBarcodeType_SelectedIndexChanged, which enables
            // or disables the option boxes for that encoder; the saved check states are then
            // applied only to boxes left enabled, so disabled ones keep the values setOptions
            // forced.
            if (bLoadOK)
            {
                // FindString matches the saved name as a prefix of an item; -1 happens when the
                // saved type's font is no longer installed, and the first item is chosen instead.
                int nIndex = cbBarcodeType.FindString(Barcoder.Properties.Settings.Default.BarcodeType);
                cbBarcodeType.SelectedIndex = (nIndex == -1) ? 0 : nIndex;
                if (chkReadable.Enabled)
                {
                    chkReadable.Checked = Barcoder.Properties.Settings.Default.Readable;
                }
                if (chkCheckDigit.Enabled)
                {
                    chkCheckDigit.Checked = Barcoder.Properties.Settings.Default.CheckDigit;
                }
                if (chkMaskBearer.Enabled)
                {
                    chkMaskBearer.Checked = Barcoder.Properties.Settings.Default.MaskBearer;
                }
                cbPointSize.Text = Barcoder.Properties.Settings.Default.PointSize.ToString();
                setHeight(Barcoder.Properties.Settings.Default.FontHeight);
            }
            // Runs even when loading failed, where it returns at once because bLoadOK is false.
            updatePreview();
        }

        /// <summary>
        /// Skipped after a failed start, so the stored settings are not overwritten by the empty
        /// controls.
        /// </summary>
        private void fBarcoderMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bLoadOK)
            {
                Barcoder.Properties.Settings.Default.BarcodeType = cbBarcodeType.Text;
                Barcoder.Properties.Settings.Default.Readable = chkReadable.Checked;
                Barcoder.Properties.Settings.Default.CheckDigit = chkCheckDigit.Checked;
                Barcoder.Properties.Settings.Default.MaskBearer = chkMaskBearer.Checked;
                // The listed point sizes run from 8 to 72, all within a byte.
                Barcoder.Properties.Settings.Default.PointSize = Byte.Parse(cbPointSize.Text);
                Barcoder.Properties.Settings.Default.FontHeight = getHeight();
                Barcoder.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Maps the checked height button to an index, 0 for 1/4", 1 for 1/2", 2 for 3/4" and 3 for
        /// 1"; with none checked it gives 0. The index is stored in the settings and chooses the
        /// font suffix in getFontname.
        /// </summary>
        private byte getHeight()
        {
            if (rbQuarter.Checked) return 0;
            if (rbHalf.Checked) return 1;
            if (rbThreeQuarter.Checked) return 2;
            if (rbOne.Checked) return 3;
            return 0;
        }
        /// <summary>
        /// Values above 3 reset to 0, so a bad stored setting selects the 1/4" button; each button
        /// is set from its own comparison so exactly one ends up checked.
        /// </summary>
        private void setHeight(byte height)
        {
            if ((height < 0) || (height > 3))
            {
                height = 0;
            }
            rbQuarter.Checked = (height == 0);
            rbHalf.Checked = (height == 1);
            rbThreeQuarter.Checked = (height == 2);
            rbOne.Checked = (height == 3);
        }

        /// <summary>
        /// Also handles the addon box's TextChanged and is called by the type, option and check box
        /// handlers to re-encode with the current state. Empty input clears the encoded text and
        /// the preview and returns before any encoder is used.
        /// </summary>
        private void tbDataIn_TextChanged(object sender, System.EventArgs e)
        {
            string sEncoded = "";
            if (tbDataIn.Text.Length == 0)
            {
                tbDataOut.Text = rtbPreview.Text = "";
                return;
            }
            // The MethodInfo is taken from BarcodeCode128 and invoked on bcLive, which for the EAN
            // 128 entries is a BarcodeEAN128 object. With readable text on, the HR method replaces
            // the plain one when the type has one, for example "SetBHR" for Code 128 Set B.
            if (sEncodeFunc != null)
            {
                MethodInfo MyMethodInfo = typeof(BarcodeCode128).GetMethod(sEncodeFunc);
                if (bReadable && (sEncodeHRFunc != null))
                {
                    MyMethodInfo = typeof(BarcodeCode128).GetMethod(sEncodeHRFunc);
                }
                object[] parameters = { tbDataIn.Text };
                sEncoded = MyMethodInfo.Invoke(bcLive, parameters).ToString();

            }
            else if (tbDataAddon.Text != "")
            {
                // The addon path is taken only for types without a reflection method and only when
                // the addon box holds text, which happens for EAN and UPC types with readable text
                // on.
                sEncoded = bcLive.encodeAddon(tbDataIn.Text, tbDataAddon.Text, bReadable, bCheckDigit, bMaskBearer);
            }
            else
            {
                sEncoded = bcLive.encode(tbDataIn.Text, bReadable, bCheckDigit, bMaskBearer);
            }
            // An empty result means the encoder failed: the encoded box shows getLastError
            // instead, and the preview is emptied, which disables the copy and graphic buttons
            // through rtbPreview_TextChanged.
            tbDataOut.Text = (sEncoded == "") ? bcLive.getLastError() : sEncoded;
            rtbPreview.Text = sEncoded;
            // Forcing the refresh reapplies the barcode font to the new preview text even when the
            // font name has not changed.
            updatePreview(true);
        }

        /// <summary>
        /// Selects the whole preview before copying so the clipboard gets all of the barcode text,
        /// formatting included.
        /// </summary>
        private void btClipboard_Click(object sender, System.EventArgs e)
        {
            rtbPreview.SelectAll();
            rtbPreview.Copy();
        }

        /// <summary>
        /// On change of Barcode Type Selection modify control available
        /// </summary>
        private void cbBarcodeType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // During a failed start no encoder or font is set up.
            if (!bLoadOK)
            {
                return;
            }
            bool bAddon = false;
            bool bRet = true;

            // sBarcodeName is static and is read later by getFontname, chkReadable_CheckedChanged
            // and the context menu, so it must be set before those run.
            sBarcodeName = cbBarcodeType.Text;
            bSetC = (sBarcodeName.IndexOf("Set C") >= 0);
            // Resets the per-type state so that a field the chosen case does not set keeps no
            // value from the previous type; the context menu is attached again only by cases that
            // set it.
            tbDataIn.ContextMenuStrip = null;
            sEncodeHRFunc = sEncodeFunc = null;
            sFontnameBaseHR = "";
            switch (sBarcodeName)
            {
                // Code 39 gets a fixed menu of control characters built here;
                // contextMenuStrip1_Opening returns early for Code 39 and leaves it as it is.
                case "Code 39":
                    sFontnameBase = "BC 39";
                    bcLive = new Alvitia.Barcodes.BarcodeCode39();
                    contextMenuStrip1.Items.Clear();
                    addMenuItems(true, false, false);
                    tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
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
                    // The addon box is offered for EAN and UPC types only while readable text is
                    // on; chkReadable_CheckedChanged turns it on and off later.
                    if (bReadable)
                    {
                        bAddon = true;
                    }
                    break;
                case "EAN 13":
                    sFontnameBase = "BC EAN 13";
                    bcLive = new Alvitia.Barcodes.BarcodeEAN13();
                    if (bReadable)
                    {
                        bAddon = true;
                    }
                    break;
                case "UPC A":
                    sFontnameBase = "BC UPC A";
                    bcLive = new Alvitia.Barcodes.BarcodeUPCA();
                    if (bReadable)
                    {
                        bAddon = true;
                    }
                    break;
                case "UPC E":
                    sFontnameBase = "BC UPC E";
                    bcLive = new Alvitia.Barcodes.BarcodeUPCE();
                    if (bReadable)
                    {
                        bAddon = true;
                    }
                    break;
                // Auto has no HR method, and setOptions is passed false for readable text below,
                // so Auto previews never use an HR font.
                case "Code 128 Auto":
                    sFontnameBase = "BC 128";
                    bcLive = new Alvitia.Barcodes.BarcodeCode128();
                    sEncodeFunc = "Auto";
                    tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
                    break;
                case "EAN 128 Auto":
                    sFontnameBase = "BC 128";
                    bcLive = new Alvitia.Barcodes.BarcodeEAN128();
                    sEncodeFunc = "Auto";
                    tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
                    break;
                // Sets A and B share the "BC 128 AB" readable font, while Set C uses "BC 128 C".
                case "Code 128 Set A":
                    sFontnameBase = "BC 128";
                    sFontnameBaseHR = "BC 128 AB";
                    bcLive = new Alvitia.Barcodes.BarcodeCode128();
                    sEncodeFunc = "SetA";
                    sEncodeHRFunc = "SetAHR";
                    tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
                    break;
                case "Code 128 Set B":
                    sFontnameBase = "BC 128";
                    sFontnameBaseHR = "BC 128 AB";
                    bcLive = new Alvitia.Barcodes.BarcodeCode128();
                    sEncodeFunc = "SetB";
                    sEncodeHRFunc = "SetBHR";
                    tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
                    break;
                // The EAN 128 set entries leave tbDataIn without a context menu, so no
                // control-code menu opens for them.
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
                    tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
                    break;
                case "EAN 128 Set C":
                    sFontnameBase = "BC 128";
                    sFontnameBaseHR = "BC 128 C";
                    bcLive = new Alvitia.Barcodes.BarcodeEAN128();
                    sEncodeFunc = "SetC";
                    sEncodeHRFunc = "SetCHR";
                    break;
                // An unknown name leaves bRet false, so the options, addon and preview are not
                // touched.
                default:
                    sFontnameBase = "";
                    bRet = false;
                    break;
            }
            if (bRet)
            {
                // Readable text is disabled for the Auto entries whatever the encoder reports; the
                // other options come from the encoder's capability flags. Bearer bars and
                // start/stop masking share one check box.
                setOptions(!(sEncodeFunc == "Auto") && bcLive.IsReadable(), bcLive.IsCheckDigit(), bcLive.IsMaskSS(), bcLive.IsBearerBars());
                setupAddon(bAddon);
                // Re-encodes the current text with the new encoder; updatePreview then covers
                // empty input, where tbDataIn_TextChanged returns before switching the font.
                tbDataIn_TextChanged(sender, e);    // Update Preview Barcode too
                updatePreview();
            }
        }

        /// <summary>
        /// Enables each option box as allowed; setting Checked fires its CheckedChanged handler,
        /// which updates the static flag and re-encodes.
        /// </summary>
        private void setOptions(bool bReadableOpt = false, bool bCheckDigitOpt = false, bool bMaskOpt = false, bool bBearerOpt = false)
        {
            if (!bLoadOK)
            {
                return;
            }
            chkReadable.Enabled = bReadableOpt;
            if (!bReadableOpt)
            {
                chkReadable.Checked = false;
            }
            chkCheckDigit.Enabled = bCheckDigitOpt;
            if (!bCheckDigitOpt)
            {
                // A disabled check digit box is forced on, not off, so bCheckDigit becomes true
                // for encoders that give no choice.
                chkCheckDigit.Checked = true;
            }
            chkMaskBearer.Enabled = bMaskOpt || bBearerOpt;
            if (!(bMaskOpt || bBearerOpt))
            {
                chkMaskBearer.Checked = false;
            }
            // The shared box is relabelled to match what it does for this encoder, bearer bars
            // taking precedence when the encoder offers both.
            if (bBearerOpt)
            {
                chkMaskBearer.Text = "Bearer Bars";
                toolTip1.SetToolTip(this.chkMaskBearer, "Display Bearer Bars\r\naround barcode");
            }
            else
            {
                chkMaskBearer.Text = "Mask Start/Stop";
                toolTip1.SetToolTip(this.chkMaskBearer, "Mask the start and stop characters\r\non the readable text");
            }
        }

        /// <summary>
        /// Clearing the addon text when hiding it fires tbDataIn_TextChanged through the addon's
        /// TextChanged, so the barcode is re-encoded without the addon.
        /// </summary>
        private void setupAddon(bool bActive)
        {
            if (!bActive)
            {
                tbDataAddon.Text = "";
            }
            lbDataAddon.Visible = tbDataAddon.Visible =
                lbDataAddon.Enabled = tbDataAddon.Enabled = bActive;
        }

        /// <summary>
        /// CheckedChanged fires on the button being unchecked as well as the one being checked; the
        /// test keeps one preview update per change.
        /// </summary>
        private void height_CheckedChanged(object sender, System.EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                updatePreview();
            }
        }
        /// <summary>
        /// Computes the font name from the height, readable and mask or bearer state and applies it
        /// to the preview. Unless bRefresh is set it returns early when the preview already uses
        /// that name, so repeated calls do no work.
        /// </summary>
        private void updatePreview(bool bRefresh = false)
        {
            if (!bLoadOK)
            {
                return;
            }
            string sFontName;
            // Selecting all first makes SelectionFont below apply to the whole preview text.
            rtbPreview.SelectAll();
            Font displayfont = rtbPreview.Font;

            sFontName = getFontname(getHeight(), bReadable, bMaskBearer);
            if ((!bRefresh) && (rtbPreview.Font.Name == sFontName))
            {
                return;
            }

            rtbPreview.Font = rtbPreview.SelectionFont = new Font(sFontName, displayfont.Size, FontStyle.Regular);
            // A Font built for a family that is not installed takes another family, so a different
            // Name shows the requested font is missing. The " DEMO" variant is tried next, and the
            // label reports which font is in use or that both failed.
            if (rtbPreview.Font.Name != sFontName)
            {
                rtbPreview.Font = rtbPreview.SelectionFont = new Font(sFontName + " DEMO", displayfont.Size, FontStyle.Regular);
                if (!string.Equals(rtbPreview.Font.Name, sFontName + " DEMO", StringComparison.OrdinalIgnoreCase))
                {
                    sFontName += " (FAILED OR MISSING)";
                }
                else
                {
                    sFontName += " DEMO";
                }
            }
            lbFontname.Text = "Font Name: " + sFontName;
        }

        /// <summary>
        /// Builds the family name from the base name and suffixes; height 1 (1/2") adds no suffix.
        /// For example Code 128 Set B with height 2 and readable text gives "BC 128 AB Mid HR", and
        /// ITF 14 with height 1, bearer bars and no readable text gives "BC I25 Border".
        /// </summary>
        private string getFontname(int height, bool bReadable, bool bBearer)
        {
            string sName = (bReadable && sFontnameBaseHR != "") ? sFontnameBaseHR : sFontnameBase;
            switch (height)
            {
                case 0: sName += " Short"; break;
                case 2: sName += " Mid"; break;
                case 3: sName += " Tall"; break;
            default: break;
            }
            if (bBearer && (sBarcodeName == "ITF 14"))
            {
                sName += " Border";
            }
            if (bReadable)
            {
                sName += " HR";
            }
            return sName;
        }

        /// <summary>
        /// Keeps the preview's family and style and changes only the size; text that does not parse
        /// as a number leaves the font unchanged.
        /// </summary>
        private void cbPointSize_TextChanged(object sender, System.EventArgs e)
        {
            rtbPreview.SelectAll();
            Font displayfont = rtbPreview.Font;
            float fpointsize;
            if (float.TryParse(cbPointSize.Text, out fpointsize))
            {
                rtbPreview.Font = new Font(displayfont.FontFamily, fpointsize, displayfont.Style);
            }
        }

        /// <summary>
        /// For EAN and UPC types the addon box follows readable text; then the barcode is
        /// re-encoded and updatePreview switches to or from the HR font.
        /// </summary>
        private void chkReadable_CheckedChanged(object sender, System.EventArgs e)
        {
            bReadable = chkReadable.Checked;
            if ((sBarcodeName == "EAN 8") || (sBarcodeName == "EAN 13") || (sBarcodeName == "UPC A") || (sBarcodeName == "UPC E"))
            {
                setupAddon(bReadable);
            }
            tbDataIn_TextChanged(sender, e);    // Update Preview Barcode too
            updatePreview();
        }

        /// <summary>
        /// The check digit changes only the encoded string, not the font name, so only re-encoding
        /// is needed.
        /// </summary>
        private void chkCheckDigit_CheckedChanged(object sender, System.EventArgs e)
        {
            bCheckDigit = chkCheckDigit.Checked;
            tbDataIn_TextChanged(tbDataIn, e);    // Update Preview Barcode too
        }

        /// <summary>
        /// For ITF 14 the flag also adds the Border suffix in getFontname; that font change comes
        /// through the forced updatePreview inside tbDataIn_TextChanged when there is input text.
        /// </summary>
        private void chkMaskBearer_CheckedChanged(object sender, System.EventArgs e)
        {
            bMaskBearer = chkMaskBearer.Checked;
            tbDataIn_TextChanged(tbDataIn, e);    // Update Preview Barcode too
        }

        /// <summary>
        /// Copying or saving is possible only while the preview holds an encoded barcode.
        /// </summary>
        private void rtbPreview_TextChanged(object sender, System.EventArgs e)
        {
            bool bEnabled = rtbPreview.Text.Length > 0;
            btClipboard.Enabled = bEnabled;
            btGraphic.Enabled = bEnabled;
        }

        /// <summary>
        /// Measures the preview text in the preview font on a throwaway 1×1 bitmap to give the
        /// dialog its default width and height; the dialog's margin is left at its own default.
        /// </summary>
        private void btGraphic_Click(object sender, System.EventArgs e)
        {
            FormGraphic dlg = new FormGraphic();
            Image image = new Bitmap(1, 1);
            Graphics graphics = Graphics.FromImage(image);
            SizeF mySize = graphics.MeasureString(rtbPreview.Text, rtbPreview.Font);
            image.Dispose();
            graphics.Dispose();

            // Convert.ToInt32 rounds the measured float size to the nearest whole pixel.
            int nWidth = Convert.ToInt32(mySize.Width);    // Default width from this Barcode's size
            int nHeight = Convert.ToInt32(mySize.Height); // Default height from this Barcode's size
            int nMargin = 0;
            dlg.nWidth = nWidth;
            dlg.nHeight = nHeight;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                nWidth = dlg.nWidth;
                nHeight = dlg.nHeight;
                nMargin = dlg.nMargin;
                saveFileDialog1.Filter = "PNG Files (*.png)|*.png|JPG files (*.jpg)|*.jpg";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // FilterIndex follows the filter string order: 1 is PNG and 2 is JPG.
                    switch (saveFileDialog1.FilterIndex)
                    {
                        case 1: saveGraphic(saveFileDialog1.FileName, ImageFormat.Png, nWidth, nHeight, nMargin); break;
                        case 2: saveGraphic(saveFileDialog1.FileName, ImageFormat.Jpeg, nWidth, nHeight, nMargin); break;
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the font so the barcode text is nWidth pixels wide, then draws it in black on a
        /// canvas with the margin on every side. The requested height sets only the canvas, not the
        /// font size.
        /// </summary>
        private void saveGraphic(string sFileName, ImageFormat iFormat, int nWidth, int nHeight, int nMargin)
        {
            ImageCodecInfo jpgEncoder = GetEncoder(ImageFormat.Jpeg);
            // Create an Encoder object based on the GUID for the Quality parameter category.
            System.Drawing.Imaging.Encoder myEncoder = System.Drawing.Imaging.Encoder.Quality;

            // Create an EncoderParameters object in case of multiple parameters.
            EncoderParameters myEncoderParameters;

            // An EncoderParameter object has two parameters: an Encoder object and a value.
            EncoderParameter myEncoderParameter;

            float fPoints = 100;

            rtbPreview.SelectAll();
            Font displayfont = rtbPreview.Font;
            Font displaypreview = new Font(displayfont.FontFamily, fPoints, displayfont.Style);
            Image image = new Bitmap(1, 1);
            Graphics graphics = Graphics.FromImage(image);
            SizeF mySize = graphics.MeasureString(rtbPreview.Text, displaypreview);

            // The text width scales linearly with point size, so measuring at 100 points gives the
            // needed size: for example a 400 px measurement with nWidth 200 gives 200 / 400 × 100
            // = 50 points.
            fPoints = nWidth / mySize.Width * 100;
            displaypreview = new Font(displayfont.FontFamily, fPoints, displayfont.Style);
            image.Dispose();
            graphics.Dispose();

            // The margin is added on both sides: 200 × 17 with a margin of 5 gives a 210 × 27
            // bitmap, with the text drawn at (5, 5).
            image = new Bitmap(nWidth + (nMargin * 2), nHeight + (nMargin * 2));
            graphics = Graphics.FromImage(image);
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // PNG keeps a transparent background; JPEG has no alpha channel, so a white one is
            // used.
            graphics.Clear((iFormat == ImageFormat.Png) ? Color.Transparent : Color.White);
            Brush myBlackBrush = new SolidBrush(Color.Black);
            graphics.DrawString(rtbPreview.Text, displaypreview, myBlackBrush, nMargin, nMargin);
            graphics.Save();
            myBlackBrush.Dispose();
            graphics.Dispose();
            // JPEG is saved through the codec found by GetEncoder with quality set to 100, the
            // highest setting; PNG uses the default settings for its format.
            if (iFormat == ImageFormat.Jpeg)
            {
                myEncoder = System.Drawing.Imaging.Encoder.Quality;
                // Create an EncoderParameters object in case of multiple parameters.
                myEncoderParameters = new EncoderParameters(1);
                myEncoderParameter = new EncoderParameter(myEncoder, (long)100);
                myEncoderParameters.Param[0] = myEncoderParameter;
                image.Save(sFileName, jpgEncoder, myEncoderParameters);
            }
            else
            {
                image.Save(sFileName, iFormat);
            }
            image.Dispose();
        }

        /// <summary>
        /// Returns the first codec whose FormatID equals the format's Guid, or null when none
        /// matches.
        /// </summary>
        private ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }

        /// <summary>
        /// Turns a menu item into the text token the encoders read and places it in the input box.
        /// A control name becomes "~" and its three-digit index in sControl, so "CR" at index 13
        /// gives "~013". "DEL" sits at index 32 but gives "~127"; FNC, Code and Shift items give
        /// caret tokens.
        /// </summary>
        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItem selectedItem = e.ClickedItem;
            string sToken = "";
            int i;
            i = System.Array.IndexOf(sControl, selectedItem.Text);
            if (i != -1)
            {
                sToken = (i == System.Array.IndexOf(sControl, "DEL")) ? "~127" : "~" + i.ToString("D3");
            }
            else
            {
                switch (selectedItem.Text)
                {
                    case "FNC1": sToken = "^F1"; break;
                    case "FNC2": sToken = "^F2"; break;
                    case "FNC3": sToken = "^F3"; break;
                    case "FNC4": sToken = "^F4"; break;
                    case "Code A": sToken = "^CA"; break;
                    case "Code B": sToken = "^CB"; break;
                    case "Code C": sToken = "^CC"; break;
                    case "Shift": sToken = "^SH"; break;
                    default: break;
                }
            }
            if (sToken != "")
            {
                // The selection is saved before Text is changed because assigning Text resets it;
                // the token replaces a selected range or is inserted at the caret, and the caret
                // is moved past it. The Text change fires tbDataIn_TextChanged, which re-encodes.
                int nSS = tbDataIn.SelectionStart;
                int nSL = tbDataIn.SelectionLength;
                if (tbDataIn.SelectionLength > 0)
                {
                    tbDataIn.Text = tbDataIn.Text.Substring(0, nSS) + sToken + tbDataIn.Text.Substring(nSS + nSL, tbDataIn.Text.Length - nSS - nSL);
                }
                else
                {
                    tbDataIn.Text = tbDataIn.Text.Insert(tbDataIn.SelectionStart, sToken);
                }
                tbDataIn.SelectionStart = nSS + sToken.Length;
            }
        }

        /// <summary>
        /// Rebuilds the menu each time it opens, based on the type and on readable text, and
        /// cancels opening for any type without a menu. With readable text on, Sets A and B offer
        /// control characters, FNC1–4, Shift, Code A and Code B, and Set C offers only FNC1. With
        /// it off, Auto offers control characters and FNC1–4, and Sets A, B and C add Shift and
        /// Code A to C.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (sBarcodeName == "Code 39")
            {
                return;
            }
            if (bReadable)
            {
                switch (sBarcodeName)
                {
                    case "Code 128 Set A":
                    case "Code 128 Set B":
                        contextMenuStrip1.Items.Clear();
                        addMenuItems(true, true, true);
                        contextMenuStrip1.Items.Add("Code A");
                        contextMenuStrip1.Items.Add("Code B");
                        e.Cancel = false;
                        break;
                    case "Code 128 Set C":
                        contextMenuStrip1.Items.Clear();
                        contextMenuStrip1.Items.Add("FNC1");
                        e.Cancel = false;
                        break;
                    default: 
                        e.Cancel = true; 
                        break;
                }
            }
            else
            {
                switch (sBarcodeName)
                {
                    case "Code 128 Auto":
                        contextMenuStrip1.Items.Clear();
                        addMenuItems(true, true, false);
                        e.Cancel = false;
                        break;
                    case "Code 128 Set A":
                    case "Code 128 Set B":
                    case "Code 128 Set C":
                        contextMenuStrip1.Items.Clear();
                        addMenuItems(true, true, true);
                        contextMenuStrip1.Items.Add("Code A");
                        contextMenuStrip1.Items.Add("Code B");
                        contextMenuStrip1.Items.Add("Code C");
                        e.Cancel = false;
                        break;
                    default: 
                        e.Cancel = true; 
                        break;
                }
            }
        }

        /// <summary>
        /// The first 32 entries of sControl name the codes 0 to 31 and are followed by DEL, so
        /// indexes match the numbers built in contextMenuStrip1_ItemClicked.
        /// </summary>
        private void addMenuItems(bool bControl, bool bFNC, bool bShift)
        {
            if (bControl)
            {
                for (int i = 0; i < 32; i++)
                {
                    contextMenuStrip1.Items.Add(sControl[i]);
                }
                contextMenuStrip1.Items.Add("DEL");
            }
            if (bFNC)
            {
                for (int i = 0; i < 4; i++)
                {
                    contextMenuStrip1.Items.Add("FNC" + (i+1).ToString());
                }
            }
            if (bShift)
            {
                contextMenuStrip1.Items.Add("Shift");
            }
        }

        /// <summary>
        /// When no output name is set yet, one is suggested by putting "_out" before the last dot,
        /// so "list.txt" gives "list_out.txt"; a name with no dot just gets "_out" added.
        /// </summary>
        private void btBrowseIn_Click(object sender, EventArgs e)
        {
            if (openFileInput.ShowDialog() == DialogResult.OK)
            {
                String sLocalFilename = openFileInput.FileName;
                tbInFile.Text = sLocalFilename;

                if (tbOutFile.Text == "")
                {
                    int nPos = sLocalFilename.LastIndexOf('.');
                    String sFnLeft = (nPos < 0) ? sLocalFilename : sLocalFilename.Substring(0, nPos);
                    String sFnRight = (nPos < 0) ? "" : "." + sLocalFilename.Substring(nPos + 1);
                    tbOutFile.Text = sFnLeft + "_out" + sFnRight;
                }
            }
        }

        /// <summary>
        /// The output dialog does not require an existing file, so a new name can be chosen.
        /// </summary>
        private void btBrowseOut_Click(object sender, EventArgs e)
        {
            if (openFileOutput.ShowDialog() == DialogResult.OK)
            {
                String sLocalFilename = openFileOutput.FileName;
                tbOutFile.Text = sLocalFilename;
            }
        }

        /// <summary>
        /// Encodes each line of the input file and writes one output line per data line, with the
        /// encoded string or an error. The current single-mode encoder and options are copied in
        /// first as defaults that header lines may override, so the batch does not change the
        /// single-mode state.
        /// </summary>
        private void btProcess_Click(object sender, EventArgs e)
        {
            string sInFile = tbInFile.Text;
            string sOutFile = tbOutFile.Text;
            string sEnc = "";
            string sOutLine;
            string sInLine;
            string sLine;
            string sAddon;

            bool bBatchReadable = bReadable;
            bool bBatchCheckDigit = bCheckDigit;
            bool bBatchMaskBearer = bMaskBearer;
            BarcodeBase bcBatch = bcLive;
            string sBatchFunc = sEncodeFunc;
            string sBatchFuncHR = sEncodeHRFunc;

            StreamReader streamIn = null;
            StreamWriter streamOut = null;

            FileInfo f = new FileInfo(sInFile);
            if (!f.Exists)
            {
                MessageBox.Show("Input file not found", "Barcoder Batch Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            FileInfo fo = new FileInfo(sOutFile);
            if (!System.IO.Directory.Exists(fo.DirectoryName))
            {
                MessageBox.Show("Output directory not found", "Barcoder Batch Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The check compares the two strings exactly, as typed.
            if (sInFile == sOutFile)
            {
                MessageBox.Show("Input and Output files must be different", "Barcoder Batch Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                Int32 nLines = 0;
                Int32 nErrors = 0;
                bool bFirstLine = true;
                string sTemp;
                string sBarcodeName = "";

                streamIn = new StreamReader(sInFile);
                streamOut = new StreamWriter(sOutFile);
                tbBatchStatus.AppendText("Processing..." + Environment.NewLine);
                while (streamIn.Peek() != -1)
                {
                    sInLine = sLine = streamIn.ReadLine();
                    // bFirstLine stays true while "~~" header lines are read before the first data
                    // line. A header line has the form "~~key = value": "~~Barcode = EAN 13" gives
                    // "ean13", and "~~HR=1" turns readable text on while any other value turns it
                    // off. With the header box unchecked, header lines are skipped, as are those
                    // without "=".
                    if (bFirstLine)
                    {   // Header lines precede the data
                        if (sLine.IndexOf("~~") == 0)
                        {
                            if (!cbHeader.Checked)
                            {
                                continue;
                            }
                            Int32 nPos;
                            if ((nPos = sLine.IndexOf("=")) == -1)
                            {
                                continue;
                            }
                            sTemp = sLine.Substring(nPos + 1).Trim();
                            switch (sLine.Substring(2, nPos - 2).Trim().ToLower())
                            {
                                case "barcode":
                                    sBarcodeName = sTemp.Replace(" ", string.Empty).ToLower();
                                    continue;
                                case "hr":
                                    bBatchReadable = (sTemp == "1");
                                    continue;
                                case "check":
                                    bBatchCheckDigit = (sTemp == "1");
                                    continue;
                                case "mask":
                                    bBatchMaskBearer = (sTemp == "1");
                                    continue;
                                default:
                                    continue;
                            }
                        }
                        // A barcode named in the header replaces the encoder once, at the first
                        // data line; the method names are cleared first so a non-128 type uses
                        // encode. This local sBarcodeName hides the static field and stays empty
                        // when no header names a type.
                        if (sBarcodeName != "")
                        {
                            sBatchFunc = sBatchFuncHR = null;
                            switch (sBarcodeName)
                            {
                                case "code39":
                                    bcBatch = new Alvitia.Barcodes.BarcodeCode39();
                                    break;
                                case "interleaved2of5":
                                    bcBatch = new Alvitia.Barcodes.BarcodeI25();
                                    break;
                                case "opccode":
                                    bcBatch = new Alvitia.Barcodes.BarcodeOPC();
                                    break;
                                case "itf14":
                                    bcBatch = new Alvitia.Barcodes.BarcodeITF14();
                                    break;
                                case "ean8":
                                    bcBatch = new Alvitia.Barcodes.BarcodeEAN8();
                                    break;
                                case "ean13":
                                    bcBatch = new Alvitia.Barcodes.BarcodeEAN13();
                                    break;
                                case "upca":
                                    bcBatch = new Alvitia.Barcodes.BarcodeUPCA();
                                    break;
                                case "upce":
                                    bcBatch = new Alvitia.Barcodes.BarcodeUPCE();
                                    break;
                                case "code128auto":
                                    bcBatch = new Alvitia.Barcodes.BarcodeCode128();
                                    sBatchFunc = "Auto";
                                    break;
                                case "ean128auto":
                                    bcBatch = new Alvitia.Barcodes.BarcodeEAN128();
                                    sBatchFunc = "Auto";
                                    break;
                                case "code128seta":
                                    bcBatch = new Alvitia.Barcodes.BarcodeCode128();
                                    sBatchFunc = "SetA";
                                    sBatchFuncHR = "SetAHR";
                                    break;
                                case "code128setb":
                                    bcBatch = new Alvitia.Barcodes.BarcodeCode128();
                                    sBatchFunc = "SetB";
                                    sBatchFuncHR = "SetBHR";
                                    break;
                                case "code128setc":
                                    bcBatch = new Alvitia.Barcodes.BarcodeCode128();
                                    sBatchFunc = "SetC";
                                    sBatchFuncHR = "SetCHR";
                                    break;
                                case "ean128seta":
                                    bcBatch = new Alvitia.Barcodes.BarcodeEAN128();
                                    sBatchFunc = "SetA";
                                    sBatchFuncHR = "SetAHR";
                                    break;
                                case "ean128setb":
                                    bcBatch = new Alvitia.Barcodes.BarcodeEAN128();
                                    sBatchFunc = "SetB";
                                    sBatchFuncHR = "SetBHR";
                                    break;
                                case "ean128setc":
                                    bcBatch = new Alvitia.Barcodes.BarcodeEAN128();
                                    sBatchFunc = "SetC";
                                    sBatchFuncHR = "SetCHR";
                                    break;
                                default: break;
                            }
                        }
                        // No choice
                        if (!bcBatch.IsReadable())
                        {
                            // A header may ask for readable text or a check digit, but an encoder
                            // without the choice decides, as in single mode (setOptions): readable
                            // text off, check digit on.
                            bBatchReadable = false;
                        }
                        // Check digits are forced on for encoders that give no choice, matching
                        // setOptions.
                        if (!bcBatch.IsCheckDigit())
                        {
                            bBatchCheckDigit = true;
                        }
                        bFirstLine = false;
                    }
                    nLines++;
                    sAddon = "";
                    // For EAN and UPC types named in the header, text after the first "~" is the
                    // addon: "590123412345~12" encodes "590123412345" with addon "12".
                    if ((sBarcodeName == "ean8") || (sBarcodeName == "ean13") || (sBarcodeName == "upca") || (sBarcodeName == "upce"))
                    {
                        Int32 nPos;
                        if ((nPos = sLine.IndexOf("~")) != -1)
                        {
                            sLine = sLine.Substring(0, nPos);
                            sAddon = sInLine.Substring(nPos + 1);
                        }
                    }
                    if (bcBatch != null)
                    {
                        if (sBatchFunc != null)
                        {
                            MethodInfo MyMethodInfo = typeof(BarcodeCode128).GetMethod(sBatchFunc);
                            if (bBatchReadable && (sBatchFuncHR != null))
                            {
                                MyMethodInfo = typeof(BarcodeCode128).GetMethod(sBatchFuncHR);
                            }
                            object[] parameters = { sLine };
                            sEnc = MyMethodInfo.Invoke(bcBatch, parameters).ToString();
                        }
                        else if (sAddon != "")
                        {
                            sEnc = bcBatch.encodeAddon(sLine, sAddon, bBatchReadable, bBatchCheckDigit, bBatchMaskBearer);
                        }
                        else
                        {
                            sEnc = bcBatch.encode(sLine, bBatchReadable, bBatchCheckDigit, bBatchMaskBearer);
                        }
                    }
                    // A failed line is still written, as "ERROR: " and the encoder's message, so
                    // output lines keep step with data lines, and it is counted in the summary.
                    if (sEnc != "")
                    {
                        sOutLine = sEnc;
                    }
                    else
                    {
                        sOutLine = "ERROR: " + bcBatch.getLastError();
                        nErrors++;
                    }
                    // The original line, header-free and unsplit, follows a tab so each result can
                    // be matched to its input.
                    if (cbAddInput.Checked)
                    {   // Include Input in output separated by Tab
                        sOutLine += "\t" + sInLine;
                    }
                    streamOut.WriteLine(sOutLine);
                }
                
                streamIn.Close();
                streamOut.Close();
                tbBatchStatus.AppendText("Lines Processed: " + nLines.ToString() + Environment.NewLine);
                tbBatchStatus.AppendText("Number of Errors: " + nErrors.ToString() + Environment.NewLine);
                tbBatchStatus.AppendText("Processing Complete" + Environment.NewLine + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Either stream may still be null if opening failed, so each is closed only if it
                // was created.
                if (streamIn != null)
                {
                    streamIn.Close();
                }
                if (streamOut != null)
                {
                    streamOut.Close();
                }

                if ((ex is DriveNotFoundException) || (ex is DirectoryNotFoundException))
                {
                    MessageBox.Show("Invalid path", "Barcoder Batch Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Undefined error", "Barcoder Batch Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Process is enabled only while both file names are filled in; the files themselves are
        /// checked when it is clicked.
        /// </summary>
        private void Filename_TextChanged(object sender, EventArgs e)
        {
            btProcess.Enabled = ((tbInFile.Text != "") && (tbOutFile.Text != ""));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container holds the context menu and tooltip created in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fBarcoderMain));
            this.tbDataIn = new System.Windows.Forms.TextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbDataOut = new System.Windows.Forms.TextBox();
            this.cbBarcodeType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.grpOptions = new System.Windows.Forms.GroupBox();
            this.chkMaskBearer = new System.Windows.Forms.CheckBox();
            this.chkCheckDigit = new System.Windows.Forms.CheckBox();
            this.chkReadable = new System.Windows.Forms.CheckBox();
            this.lbDataAddon = new System.Windows.Forms.Label();
            this.tbDataAddon = new System.Windows.Forms.TextBox();
            this.rtbPreview = new System.Windows.Forms.RichTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btClipboard = new System.Windows.Forms.Button();
            this.grpHeight = new System.Windows.Forms.GroupBox();
            this.rbOne = new System.Windows.Forms.RadioButton();
            this.rbThreeQuarter = new System.Windows.Forms.RadioButton();
            this.rbHalf = new System.Windows.Forms.RadioButton();
            this.rbQuarter = new System.Windows.Forms.RadioButton();
            this.cbPointSize = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.lbFontname = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btGraphic = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSingle = new System.Windows.Forms.TabPage();
            this.tabBatch = new System.Windows.Forms.TabPage();
            this.cbHeader = new System.Windows.Forms.CheckBox();
            this.cbAddInput = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbBatchStatus = new System.Windows.Forms.TextBox();
            this.btProcess = new System.Windows.Forms.Button();
            this.btBrowseOut = new System.Windows.Forms.Button();
            this.btBrowseIn = new System.Windows.Forms.Button();
            this.tbInFile = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbOutFile = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.openFileOutput = new System.Windows.Forms.OpenFileDialog();
            this.openFileInput = new System.Windows.Forms.OpenFileDialog();
            this.grpOptions.SuspendLayout();
            this.grpHeight.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabSingle.SuspendLayout();
            this.tabBatch.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbDataIn
            // 
            this.tbDataIn.ContextMenuStrip = this.contextMenuStrip1;
            this.tbDataIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDataIn.Location = new System.Drawing.Point(16, 31);
            this.tbDataIn.Name = "tbDataIn";
            this.tbDataIn.Size = new System.Drawing.Size(235, 23);
            this.tbDataIn.TabIndex = 4;
            this.toolTip1.SetToolTip(this.tbDataIn, "Enter your Barcode Data String");
            this.tbDataIn.TextChanged += new System.EventHandler(this.tbDataIn_TextChanged);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = System.Drawing.SystemColors.Menu;
            this.contextMenuStrip1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowImageMargin = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(36, 4);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "&Data to Encode:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Encoded Data:";
            // 
            // tbDataOut
            // 
            this.tbDataOut.BackColor = System.Drawing.SystemColors.Info;
            this.tbDataOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDataOut.Location = new System.Drawing.Point(16, 78);
            this.tbDataOut.Name = "tbDataOut";
            this.tbDataOut.ReadOnly = true;
            this.tbDataOut.Size = new System.Drawing.Size(235, 23);
            this.tbDataOut.TabIndex = 8;
            this.toolTip1.SetToolTip(this.tbDataOut, "Displays your encoded Barcode Data String");
            // 
            // cbBarcodeType
            // 
            this.cbBarcodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBarcodeType.FormattingEnabled = true;
            this.cbBarcodeType.Location = new System.Drawing.Point(111, 11);
            this.cbBarcodeType.Name = "cbBarcodeType";
            this.cbBarcodeType.Size = new System.Drawing.Size(270, 21);
            this.cbBarcodeType.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cbBarcodeType, "Select required barcode type");
            this.cbBarcodeType.SelectedIndexChanged += new System.EventHandler(this.cbBarcodeType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "&Barcode Type:";
            // 
            // grpOptions
            // 
            this.grpOptions.Controls.Add(this.chkMaskBearer);
            this.grpOptions.Controls.Add(this.chkCheckDigit);
            this.grpOptions.Controls.Add(this.chkReadable);
            this.grpOptions.Location = new System.Drawing.Point(19, 41);
            this.grpOptions.Name = "grpOptions";
            this.grpOptions.Size = new System.Drawing.Size(362, 47);
            this.grpOptions.TabIndex = 2;
            this.grpOptions.TabStop = false;
            this.grpOptions.Text = "&Options";
            // 
            // chkMaskBearer
            // 
            this.chkMaskBearer.AutoSize = true;
            this.chkMaskBearer.Enabled = false;
            this.chkMaskBearer.Location = new System.Drawing.Point(248, 20);
            this.chkMaskBearer.Name = "chkMaskBearer";
            this.chkMaskBearer.Size = new System.Drawing.Size(104, 17);
            this.chkMaskBearer.TabIndex = 2;
            this.chkMaskBearer.Text = "Mask Start/Stop";
            this.chkMaskBearer.UseVisualStyleBackColor = true;
            this.chkMaskBearer.CheckedChanged += new System.EventHandler(this.chkMaskBearer_CheckedChanged);
            // 
            // chkCheckDigit
            // 
            this.chkCheckDigit.AutoSize = true;
            this.chkCheckDigit.Enabled = false;
            this.chkCheckDigit.Location = new System.Drawing.Point(143, 20);
            this.chkCheckDigit.Name = "chkCheckDigit";
            this.chkCheckDigit.Size = new System.Drawing.Size(81, 17);
            this.chkCheckDigit.TabIndex = 1;
            this.chkCheckDigit.Text = "Check Digit";
            this.toolTip1.SetToolTip(this.chkCheckDigit, "Calculate and add\r\na check digit");
            this.chkCheckDigit.UseVisualStyleBackColor = true;
            this.chkCheckDigit.CheckedChanged += new System.EventHandler(this.chkCheckDigit_CheckedChanged);
            // 
            // chkReadable
            // 
            this.chkReadable.AutoSize = true;
            this.chkReadable.Enabled = false;
            this.chkReadable.Location = new System.Drawing.Point(26, 20);
            this.chkReadable.Name = "chkReadable";
            this.chkReadable.Size = new System.Drawing.Size(96, 17);
            this.chkReadable.TabIndex = 0;
            this.chkReadable.Text = "Readable Text";
            this.toolTip1.SetToolTip(this.chkReadable, "Display human readable\r\ntext below the barcode");
            this.chkReadable.UseVisualStyleBackColor = true;
            this.chkReadable.CheckedChanged += new System.EventHandler(this.chkReadable_CheckedChanged);
            // 
            // lbDataAddon
            // 
            this.lbDataAddon.AutoSize = true;
            this.lbDataAddon.Enabled = false;
            this.lbDataAddon.Location = new System.Drawing.Point(263, 15);
            this.lbDataAddon.Name = "lbDataAddon";
            this.lbDataAddon.Size = new System.Drawing.Size(85, 13);
            this.lbDataAddon.TabIndex = 5;
            this.lbDataAddon.Text = "2/5 Digit &Addon:";
            this.lbDataAddon.Visible = false;
            // 
            // tbDataAddon
            // 
            this.tbDataAddon.Enabled = false;
            this.tbDataAddon.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbDataAddon.Location = new System.Drawing.Point(266, 31);
            this.tbDataAddon.MaxLength = 5;
            this.tbDataAddon.Name = "tbDataAddon";
            this.tbDataAddon.Size = new System.Drawing.Size(111, 23);
            this.tbDataAddon.TabIndex = 6;
            this.toolTip1.SetToolTip(this.tbDataAddon, "Enter either 2 or 5 digitis");
            this.tbDataAddon.Visible = false;
            this.tbDataAddon.TextChanged += new System.EventHandler(this.tbDataIn_TextChanged);
            // 
            // rtbPreview
            // 
            this.rtbPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbPreview.BackColor = System.Drawing.Color.White;
            this.rtbPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbPreview.Location = new System.Drawing.Point(16, 126);
            this.rtbPreview.Multiline = false;
            this.rtbPreview.Name = "rtbPreview";
            this.rtbPreview.ReadOnly = true;
            this.rtbPreview.Size = new System.Drawing.Size(235, 122);
            this.rtbPreview.TabIndex = 15;
            this.rtbPreview.Text = "";
            this.toolTip1.SetToolTip(this.rtbPreview, "Displays Valid Barcode using Current Font");
            this.rtbPreview.WordWrap = false;
            this.rtbPreview.TextChanged += new System.EventHandler(this.rtbPreview_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(13, 110);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 13);
            this.label5.TabIndex = 14;
            this.label5.Text = "Barcode Preview";
            // 
            // btClipboard
            // 
            this.btClipboard.Enabled = false;
            this.btClipboard.Location = new System.Drawing.Point(264, 77);
            this.btClipboard.Name = "btClipboard";
            this.btClipboard.Size = new System.Drawing.Size(113, 24);
            this.btClipboard.TabIndex = 9;
            this.btClipboard.Text = "Copy to &Clipboard";
            this.btClipboard.UseVisualStyleBackColor = true;
            this.btClipboard.Click += new System.EventHandler(this.btClipboard_Click);
            // 
            // grpHeight
            // 
            this.grpHeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpHeight.Controls.Add(this.rbOne);
            this.grpHeight.Controls.Add(this.rbThreeQuarter);
            this.grpHeight.Controls.Add(this.rbHalf);
            this.grpHeight.Controls.Add(this.rbQuarter);
            this.grpHeight.Location = new System.Drawing.Point(264, 120);
            this.grpHeight.Name = "grpHeight";
            this.grpHeight.Size = new System.Drawing.Size(114, 69);
            this.grpHeight.TabIndex = 10;
            this.grpHeight.TabStop = false;
            this.grpHeight.Text = "&Height at 12pt";
            // 
            // rbOne
            // 
            this.rbOne.AutoSize = true;
            this.rbOne.Location = new System.Drawing.Point(66, 41);
            this.rbOne.Name = "rbOne";
            this.rbOne.Size = new System.Drawing.Size(36, 17);
            this.rbOne.TabIndex = 3;
            this.rbOne.Text = "1\"";
            this.rbOne.UseVisualStyleBackColor = true;
            this.rbOne.CheckedChanged += new System.EventHandler(this.height_CheckedChanged);
            // 
            // rbThreeQuarter
            // 
            this.rbThreeQuarter.AutoSize = true;
            this.rbThreeQuarter.Location = new System.Drawing.Point(66, 18);
            this.rbThreeQuarter.Name = "rbThreeQuarter";
            this.rbThreeQuarter.Size = new System.Drawing.Size(47, 17);
            this.rbThreeQuarter.TabIndex = 2;
            this.rbThreeQuarter.Text = "3/4\"";
            this.rbThreeQuarter.UseVisualStyleBackColor = true;
            this.rbThreeQuarter.CheckedChanged += new System.EventHandler(this.height_CheckedChanged);
            // 
            // rbHalf
            // 
            this.rbHalf.AutoSize = true;
            this.rbHalf.Checked = true;
            this.rbHalf.Location = new System.Drawing.Point(7, 41);
            this.rbHalf.Name = "rbHalf";
            this.rbHalf.Size = new System.Drawing.Size(47, 17);
            this.rbHalf.TabIndex = 1;
            this.rbHalf.TabStop = true;
            this.rbHalf.Text = "1/2\"";
            this.rbHalf.UseVisualStyleBackColor = true;
            this.rbHalf.CheckedChanged += new System.EventHandler(this.height_CheckedChanged);
            // 
            // rbQuarter
            // 
            this.rbQuarter.AutoSize = true;
            this.rbQuarter.Location = new System.Drawing.Point(7, 18);
            this.rbQuarter.Name = "rbQuarter";
            this.rbQuarter.Size = new System.Drawing.Size(47, 17);
            this.rbQuarter.TabIndex = 0;
            this.rbQuarter.Text = "1/4\"";
            this.rbQuarter.UseVisualStyleBackColor = true;
            this.rbQuarter.CheckedChanged += new System.EventHandler(this.height_CheckedChanged);
            // 
            // cbPointSize
            // 
            this.cbPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbPointSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPointSize.FormattingEnabled = true;
            this.cbPointSize.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "32",
            "36",
            "48",
            "72"});
            this.cbPointSize.Location = new System.Drawing.Point(333, 195);
            this.cbPointSize.Name = "cbPointSize";
            this.cbPointSize.Size = new System.Drawing.Size(40, 21);
            this.cbPointSize.TabIndex = 12;
            this.cbPointSize.SelectedValueChanged += new System.EventHandler(this.cbPointSize_TextChanged);
            this.cbPointSize.TextChanged += new System.EventHandler(this.cbPointSize_TextChanged);
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(267, 198);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(57, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "&Point Size:";
            // 
            // lbFontname
            // 
            this.lbFontname.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbFontname.AutoSize = true;
            this.lbFontname.Location = new System.Drawing.Point(13, 256);
            this.lbFontname.Name = "lbFontname";
            this.lbFontname.Size = new System.Drawing.Size(62, 13);
            this.lbFontname.TabIndex = 16;
            this.lbFontname.Text = "Font Name:";
            this.toolTip1.SetToolTip(this.lbFontname, "Name of Font being used for Barcode");
            // 
            // btGraphic
            // 
            this.btGraphic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btGraphic.Enabled = false;
            this.btGraphic.Location = new System.Drawing.Point(264, 224);
            this.btGraphic.Name = "btGraphic";
            this.btGraphic.Size = new System.Drawing.Size(113, 24);
            this.btGraphic.TabIndex = 13;
            this.btGraphic.Text = "Save as &Graphic...";
            this.btGraphic.UseVisualStyleBackColor = true;
            this.btGraphic.Click += new System.EventHandler(this.btGraphic_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabSingle);
            this.tabControl1.Controls.Add(this.tabBatch);
            this.tabControl1.Location = new System.Drawing.Point(15, 102);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(404, 307);
            this.tabControl1.TabIndex = 17;
            // 
            // tabSingle
            // 
            this.tabSingle.BackColor = System.Drawing.SystemColors.Control;
            this.tabSingle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabSingle.Controls.Add(this.tbDataIn);
            this.tabSingle.Controls.Add(this.label1);
            this.tabSingle.Controls.Add(this.btGraphic);
            this.tabSingle.Controls.Add(this.tbDataOut);
            this.tabSingle.Controls.Add(this.lbFontname);
            this.tabSingle.Controls.Add(this.label2);
            this.tabSingle.Controls.Add(this.label6);
            this.tabSingle.Controls.Add(this.tbDataAddon);
            this.tabSingle.Controls.Add(this.cbPointSize);
            this.tabSingle.Controls.Add(this.lbDataAddon);
            this.tabSingle.Controls.Add(this.grpHeight);
            this.tabSingle.Controls.Add(this.rtbPreview);
            this.tabSingle.Controls.Add(this.btClipboard);
            this.tabSingle.Controls.Add(this.label5);
            this.tabSingle.Location = new System.Drawing.Point(4, 22);
            this.tabSingle.Name = "tabSingle";
            this.tabSingle.Padding = new System.Windows.Forms.Padding(3);
            this.tabSingle.Size = new System.Drawing.Size(396, 281);
            this.tabSingle.TabIndex = 0;
            this.tabSingle.Text = "Singles Mode";
            // 
            // tabBatch
            // 
            this.tabBatch.BackColor = System.Drawing.SystemColors.Control;
            this.tabBatch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tabBatch.Controls.Add(this.cbHeader);
            this.tabBatch.Controls.Add(this.cbAddInput);
            this.tabBatch.Controls.Add(this.label8);
            this.tabBatch.Controls.Add(this.tbBatchStatus);
            this.tabBatch.Controls.Add(this.btProcess);
            this.tabBatch.Controls.Add(this.btBrowseOut);
            this.tabBatch.Controls.Add(this.btBrowseIn);
            this.tabBatch.Controls.Add(this.tbInFile);
            this.tabBatch.Controls.Add(this.label4);
            this.tabBatch.Controls.Add(this.tbOutFile);
            this.tabBatch.Controls.Add(this.label7);
            this.tabBatch.Location = new System.Drawing.Point(4, 22);
            this.tabBatch.Name = "tabBatch";
            this.tabBatch.Padding = new System.Windows.Forms.Padding(3);
            this.tabBatch.Size = new System.Drawing.Size(396, 281);
            this.tabBatch.TabIndex = 1;
            this.tabBatch.Text = "Batch Mode";
            // 
            // cbHeader
            // 
            this.cbHeader.AutoSize = true;
            this.cbHeader.Checked = true;
            this.cbHeader.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHeader.Location = new System.Drawing.Point(19, 130);
            this.cbHeader.Name = "cbHeader";
            this.cbHeader.Size = new System.Drawing.Size(187, 17);
            this.cbHeader.TabIndex = 19;
            this.cbHeader.Text = "Use header parameters if included";
            this.toolTip1.SetToolTip(this.cbHeader, "Current Barcode parameters over-ridden by any header controls");
            this.cbHeader.UseVisualStyleBackColor = true;
            // 
            // cbAddInput
            // 
            this.cbAddInput.AutoSize = true;
            this.cbAddInput.Location = new System.Drawing.Point(19, 108);
            this.cbAddInput.Name = "cbAddInput";
            this.cbAddInput.Size = new System.Drawing.Size(171, 17);
            this.cbAddInput.TabIndex = 18;
            this.cbAddInput.Text = "Include input data in output file";
            this.toolTip1.SetToolTip(this.cbAddInput, "Input & Output data separated on same line");
            this.cbAddInput.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(13, 153);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Status";
            // 
            // tbBatchStatus
            // 
            this.tbBatchStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbBatchStatus.BackColor = System.Drawing.SystemColors.Info;
            this.tbBatchStatus.Location = new System.Drawing.Point(16, 169);
            this.tbBatchStatus.Multiline = true;
            this.tbBatchStatus.Name = "tbBatchStatus";
            this.tbBatchStatus.ReadOnly = true;
            this.tbBatchStatus.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBatchStatus.Size = new System.Drawing.Size(282, 95);
            this.tbBatchStatus.TabIndex = 16;
            this.toolTip1.SetToolTip(this.tbBatchStatus, "File Processing Display...");
            // 
            // btProcess
            // 
            this.btProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btProcess.Enabled = false;
            this.btProcess.Location = new System.Drawing.Point(305, 241);
            this.btProcess.Name = "btProcess";
            this.btProcess.Size = new System.Drawing.Size(75, 23);
            this.btProcess.TabIndex = 15;
            this.btProcess.Text = "Process";
            this.btProcess.UseVisualStyleBackColor = true;
            this.btProcess.Click += new System.EventHandler(this.btProcess_Click);
            // 
            // btBrowseOut
            // 
            this.btBrowseOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btBrowseOut.Location = new System.Drawing.Point(305, 77);
            this.btBrowseOut.Name = "btBrowseOut";
            this.btBrowseOut.Size = new System.Drawing.Size(75, 23);
            this.btBrowseOut.TabIndex = 14;
            this.btBrowseOut.Text = "Browse...";
            this.btBrowseOut.UseVisualStyleBackColor = true;
            this.btBrowseOut.Click += new System.EventHandler(this.btBrowseOut_Click);
            // 
            // btBrowseIn
            // 
            this.btBrowseIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btBrowseIn.Location = new System.Drawing.Point(305, 30);
            this.btBrowseIn.Name = "btBrowseIn";
            this.btBrowseIn.Size = new System.Drawing.Size(75, 23);
            this.btBrowseIn.TabIndex = 13;
            this.btBrowseIn.Text = "Browse...";
            this.btBrowseIn.UseVisualStyleBackColor = true;
            this.btBrowseIn.Click += new System.EventHandler(this.btBrowseIn_Click);
            // 
            // tbInFile
            // 
            this.tbInFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbInFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbInFile.Location = new System.Drawing.Point(16, 31);
            this.tbInFile.Name = "tbInFile";
            this.tbInFile.Size = new System.Drawing.Size(282, 20);
            this.tbInFile.TabIndex = 10;
            this.toolTip1.SetToolTip(this.tbInFile, "Enter <pathname> of input data file containing barcode data strings");
            this.tbInFile.TextChanged += new System.EventHandler(this.Filename_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Input File:";
            // 
            // tbOutFile
            // 
            this.tbOutFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbOutFile.BackColor = System.Drawing.SystemColors.Window;
            this.tbOutFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbOutFile.Location = new System.Drawing.Point(16, 78);
            this.tbOutFile.Name = "tbOutFile";
            this.tbOutFile.Size = new System.Drawing.Size(282, 20);
            this.tbOutFile.TabIndex = 12;
            this.toolTip1.SetToolTip(this.tbOutFile, "Enter <pathname> of output file for encoded barcode data strings");
            this.tbOutFile.TextChanged += new System.EventHandler(this.Filename_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(13, 62);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(61, 13);
            this.label7.TabIndex = 11;
            this.label7.Text = "Output File:";
            // 
            // openFileOutput
            // 
            this.openFileOutput.CheckFileExists = false;
            this.openFileOutput.Filter = "Text files|*.txt|All files|*.*";
            // 
            // openFileInput
            // 
            this.openFileInput.Filter = "Text files|*.txt|All files|*.*";
            // 
            // fBarcoderMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 427);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.grpOptions);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cbBarcodeType);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(450, 465);
            this.Name = "fBarcoderMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Alvitia Barcoder V5.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fBarcoderMain_FormClosing);
            this.Load += new System.EventHandler(this.fBarcoderMain_Load);
            this.grpOptions.ResumeLayout(false);
            this.grpOptions.PerformLayout();
            this.grpHeight.ResumeLayout(false);
            this.grpHeight.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabSingle.ResumeLayout(false);
            this.tabSingle.PerformLayout();
            this.tabBatch.ResumeLayout(false);
            this.tabBatch.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
