/*
 * Tests the Barcoder desktop window by creating fBarcoderMain directly, finding its controls by
 * name through Gui.Find, setting them as a user would, and reading back the encoded text, preview
 * font and labels. Each instance opens a fresh window and a temporary folder for output files.
 * Dispose closes the window, which saves its settings, then deletes the folder. Context menus and
 * the system menu are reached by passing window messages to the protected WndProc through
 * reflection. Modal dialogs are handled by Gui.OnModal callbacks, which are registered before the
 * click that opens the dialog.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Barcoder;
using Xunit;

namespace Barcodes.Tests
{
    /// <summary>
    /// Barcoder's main window as Program creates it, with the placeholder barcode fonts installed.
    /// </summary>
    [Collection("GUI")]
    public class BarcoderTests : IDisposable
    {
        /// <summary>
        /// Start replaces this when a test restarts the window.
        /// </summary>
        private fBarcoderMain form;
        /// <summary>
        /// Graphic and batch files are written to this per-instance folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "barcoder-" + Guid.NewGuid().ToString("N"));

        public BarcoderTests()
        {
            Directory.CreateDirectory(dir);
            Start();
        }

        public void Dispose()
        {
            form.Close();
            form.Dispose();
            Directory.Delete(dir, true);
        }

        private void Start()
        {
            form = new fBarcoderMain();
            form.Show();
            // Processing pending messages lets the newly shown window settle before tests read its
            // controls.
            Application.DoEvents();
        }

        private T Get<T>(string name) where T : Control
        {
            return Gui.Find<T>(form, name);
        }

        /// <summary>
        /// The type is set first because it decides which boxes are enabled. By default, check is
        /// on and mask is off.
        /// </summary>
        private void Choose(string type, bool readable, bool check = true, bool mask = false)
        {
            Get<ComboBox>("cbBarcodeType").SelectedItem = type;
            // A user can only change the boxes that the type leaves enabled.
            Tick("chkReadable", readable);
            Tick("chkCheckDigit", check);
            Tick("chkMaskBearer", mask);
        }

        private void Tick(string box, bool value)
        {
            // A disabled box is left untouched, so a value the type forces stays as the type set
            // it.
            if (Get<CheckBox>(box).Enabled) Get<CheckBox>(box).Checked = value;
        }

        private string Encoded
        {
            // tbDataOut holds either the encoded text or the encoder's error message, as in the
            // ITF 14 case.
            get { return Get<TextBox>("tbDataOut").Text; }
        }

        [Fact]
        public void Lists_every_type_whose_font_is_installed()
        {
            // All placeholder families are installed, so all sixteen types appear, in this order.
            Assert.Equal(new object[] { "Code 128 Auto", "Code 128 Set A", "Code 128 Set B", "Code 128 Set C",
                "EAN 128 Auto", "EAN 128 Set A", "EAN 128 Set B", "EAN 128 Set C", "Code 39", "EAN 8", "EAN 13",
                "Interleaved 2 of 5", "ITF 14", "OPC Code", "UPC A", "UPC E" },
                Get<ComboBox>("cbBarcodeType").Items.Cast<object>().ToArray());
        }

        [Fact]
        public void Single_mode_encodes_and_previews_in_the_barcode_font()
        {
            RichTextBox preview = Get<RichTextBox>("rtbPreview");
            Get<RadioButton>("rbHalf").Checked = true;
            Choose("Code 39", false);
            Get<TextBox>("tbDataIn").Text = "CODE39";
            // Setting the input text encodes at once; no button needs to be clicked.
            Assert.Equal("*CODE39W*", Encoded);
            Assert.Equal("*CODE39W*", preview.Text);
            Assert.Equal("BC 39", preview.Font.Name);
            Assert.Equal("Font Name: BC 39", Get<Label>("lbFontname").Text);

            // Readable text, mask and the 1" radio pick the tall HR family.
            Get<CheckBox>("chkReadable").Checked = true;
            Get<CheckBox>("chkMaskBearer").Checked = true;
            Get<RadioButton>("rbOne").Checked = true;
            Assert.Equal("!CODE39W!", Encoded);
            Assert.Equal("BC 39 Tall HR", preview.Font.Name);
            // The point size changes the preview font only, not the encoded text.
            Get<ComboBox>("cbPointSize").SelectedItem = "24";
            Assert.Equal(24f, preview.Font.Size);

            // Readable Code 128 Set C has a family of its own; Auto offers no readable text.
            Choose("Code 128 Set C", true);
            Assert.Equal("Font Name: BC 128 C Tall HR", Get<Label>("lbFontname").Text);
            Choose("Code 128 Auto", true);
            Assert.False(Get<CheckBox>("chkReadable").Enabled);
            Assert.False(Get<CheckBox>("chkReadable").Checked);

            // ITF 14 with bearer bars uses the Border family.
            Choose("ITF 14", false, true, true);
            // For ITF 14, the box Code 39 uses for the mask is relabelled Bearer Bars.
            Assert.Equal("Bearer Bars", Get<CheckBox>("chkMaskBearer").Text);
            // rbOne, chosen earlier, is still selected, so the family is Tall; bearer bars add
            // Border.
            Assert.Equal("Font Name: BC I25 Tall Border", Get<Label>("lbFontname").Text);

            Get<TextBox>("tbDataIn").Text = "12345";
            // With too few digits, the reason takes the place of the output, the preview empties,
            // and both output buttons are disabled.
            Assert.Equal("Data must contain 13 numbers", Encoded);
            Assert.Equal("", preview.Text);
            Assert.False(Get<Button>("btClipboard").Enabled);
            Assert.False(Get<Button>("btGraphic").Enabled);
        }

        [Fact]
        public void The_addon_box_shows_for_EAN_and_UPC_with_readable_text()
        {
            TextBox addon = Get<TextBox>("tbDataAddon");
            Choose("Code 39", true);
            Assert.False(addon.Visible);
            Choose("EAN 13", true);
            Assert.True(addon.Visible);
            Get<TextBox>("tbDataIn").Text = "400638133393";
            addon.Text = "12";
            Assert.Equal("U(0a63ib-DDDJDB( +\u00CC*\u00CD=", Encoded);
            // Turning readable text off hides and clears the add-on box, and the encoding drops
            // the add-on part.
            Get<CheckBox>("chkReadable").Checked = false;
            Assert.False(addon.Visible);
            Assert.Equal("", addon.Text);
            Assert.Equal("(0a63ib-DDDJDB(", Encoded);
        }

        /// <summary>
        /// Invoking Control.WndProc through reflection handles the message at once on this thread,
        /// as if the system had sent it. Reading control.Handle creates the handle if it does not
        /// exist yet.
        /// </summary>
        private static void Send(Control control, int msg, IntPtr wParam, IntPtr lParam)
        {
            object[] message = { Message.Create(control.Handle, msg, wParam, lParam) };
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, message);
        }

        private ContextMenuStrip RightClick()
        {
            TextBox data = Get<TextBox>("tbDataIn");
            // Should a modal menu open instead, a click on the form closes it after 2 s, so the test fails rather than waits.
            using (new System.Threading.Timer(_ => form.BeginInvoke((Action)(() => Send(form, 0x0201, new IntPtr(1), IntPtr.Zero))),
                null, 2000, System.Threading.Timeout.Infinite))
            {
                // A right-click reaches the box as WM_CONTEXTMENU; a point of (-1, -1) lets the box place the menu.
                Send(data, 0x007B, data.Handle, new IntPtr(-1));
            }
            // Send has returned and the timer is disposed, so its click only happens if the menu
            // blocked; here the menu must be open.
            Assert.True(data.ContextMenuStrip.Visible, "a right-click opens the control-code menu");
            return data.ContextMenuStrip;
        }

        private void ClickMenu(string item)
        {
            // Right-clicking first shows the menu with the items for the current type before one
            // is picked.
            ContextMenuStrip menu = RightClick();
            // A click on an item reaches the menu as ItemClicked, which Mono's PerformClick skips.
            typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu,
                new object[] { new ToolStripItemClickedEventArgs(menu.Items.Cast<ToolStripItem>().First(i => i.Text == item)) });
            // Closing the menu keeps the next RightClick from finding it already open.
            menu.Close();
        }

        [Fact]
        public void The_control_code_menu_inserts_tokens_at_the_caret()
        {
            TextBox data = Get<TextBox>("tbDataIn");
            Choose("Code 128 Auto", false);
            // The caret is placed explicitly because tokens go in at the caret: with the caret at
            // 2 in "AB", NUL gives "AB~000".
            data.Text = "AB";
            data.SelectionStart = 2;
            ClickMenu("NUL");
            Assert.Equal("AB~000", data.Text);
            // The expected value comes from the encoder library itself, so the window only has to
            // pass its text through BarcodeCode128.Auto.
            Assert.Equal(new Alvitia.Barcodes.BarcodeCode128().Auto("AB~000"), Encoded);

            Choose("Code 128 Set B", false);
            data.Text = "AB";
            data.SelectionStart = 1;
            ClickMenu("CR");
            // With the caret at 1, CR goes in between the letters as ~013.
            Assert.Equal("A~013B", data.Text);
            // Position 6 is the end of "A~013B", so ^F1 is appended.
            data.SelectionStart = 6;
            ClickMenu("FNC1");
            Assert.Equal("A~013B^F1", data.Text);
            // No caret is set here, yet ^CC lands at the end, so an insertion leaves the caret
            // after its token.
            ClickMenu("Code C");
            Assert.Equal("A~013B^F1^CC", data.Text);

            // Code 39 leaves Check Digit enabled, so the check character can be turned off here.
            Choose("Code 39", false, false);
            data.Text = "A";
            data.SelectionStart = 1;
            ClickMenu("DEL");
            // Code 39 offers the control characters alone: NUL to US, then DEL.
            Assert.Equal(33, data.ContextMenuStrip.Items.Count);
            Assert.Equal("A~127", data.Text);
            Assert.Equal("*A%T*", Encoded);
        }

        [Fact]
        public void Copy_to_Clipboard_copies_the_encoded_text()
        {
            Choose("Code 39", false);
            Get<TextBox>("tbDataIn").Text = "CODE39";
            // PerformClick runs the button's Click handler directly.
            Get<Button>("btClipboard").PerformClick();
            Assert.Equal("*CODE39W*", Clipboard.GetText());
        }

        private void SaveGraphic(string file, string type)
        {
            // This starts true, so the final assertion fails if the dialog callback never runs.
            bool okWhileWidthInvalid = true;
            // Both callbacks are registered before the click that opens their modal dialog,
            // because each runs inside that dialog's message loop.
            Gui.OnModal(dlg =>
            {
                Assert.IsType<FormGraphic>(dlg);
                // The width is made invalid first so the OK button's state can be read, then valid
                // values are entered.
                Gui.Find<TextBox>(dlg, "tbWidth").Text = "x";
                Gui.Find<TextBox>(dlg, "tbHeight").Text = "60";
                okWhileWidthInvalid = Gui.Find<Button>(dlg, "btOK").Enabled;
                Gui.Find<TextBox>(dlg, "tbWidth").Text = "300";
                Gui.Find<TextBox>(dlg, "tbMargin").Text = "5";
                Gui.OnModal(save =>
                {
                    // The save dialog's controls are found by kind, not by name. The only
                    // drop-down list with two entries picks the format, index 0 for PNG and 1 for
                    // JPG. The first editable combo box takes the file name.
                    ComboBox[] boxes = OfficeHost.Host.All(save).OfType<ComboBox>().ToArray();
                    boxes.Single(b => b.DropDownStyle == ComboBoxStyle.DropDownList && b.Items.Count == 2).SelectedIndex = type == "png" ? 0 : 1;
                    boxes.First(b => b.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    Gui.Click(save, "Save");
                });
                Gui.Click(dlg, "OK");
            });
            Get<Button>("btGraphic").PerformClick();
            Assert.False(okWhileWidthInvalid, "OK stays disabled while Width is not a number");
        }

        [Fact]
        public void Save_as_Graphic_writes_PNG_and_JPG_at_the_chosen_size_and_margin()
        {
            Choose("Code 39", false);
            Get<TextBox>("tbDataIn").Text = "CODE39";
            string png = Path.Combine(dir, "code.png");
            string jpg = Path.Combine(dir, "code.jpg");
            SaveGraphic(png, "png");
            SaveGraphic(jpg, "jpg");
            using (Image image = Image.FromFile(png))
            {
                Assert.Equal(ImageFormat.Png, image.RawFormat);
                // A 300 x 60 image with a margin of 5 on each side gives 310 x 70.
                Assert.Equal(new Size(310, 70), image.Size);
            }
            using (Image image = Image.FromFile(jpg))
            {
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                Assert.Equal(new Size(310, 70), image.Size);
            }
        }

        /// <summary>
        /// includeInput checks cbAddInput, which appends a tab and the input line to each output
        /// line.
        /// </summary>
        private string[] Batch(string[] input, bool includeInput)
        {
            string inFile = Path.Combine(dir, "in.txt");
            string outFile = Path.Combine(dir, "out.txt");
            File.WriteAllLines(inFile, input);
            // Index 1 is the batch tab.
            Get<TabControl>("tabControl1").SelectedIndex = 1;
            Get<TextBox>("tbInFile").Text = inFile;
            Get<TextBox>("tbOutFile").Text = outFile;
            Get<CheckBox>("cbAddInput").Checked = includeInput;
            Get<Button>("btProcess").PerformClick();
            // The handler has finished writing by the time PerformClick returns, so the file can
            // be read at once.
            return File.ReadAllLines(outFile);
        }

        [Fact]
        public void Batch_mode_applies_headers_and_reports_errors()
        {
            Choose("Code 128 Auto", false);
            // The ~~ header lines override the window's Code 128 Auto choice for this file and
            // produce no output, so five input lines give three output lines.
            Assert.Equal(new[] {
                    "U(0a63ib-DDDJDB( +\u00CC*\u00CD=\t400638133393~12",
                    "ERROR: Invalid data - Numeric only\t40063813339A",
                    "U(0a63ib-DDDJDB(>\t4006381333931" },
                Batch(new[] { "~~Barcode = EAN 13", "~~HR = 1", "400638133393~12", "40063813339A", "4006381333931" }, true));
            string status = Get<TextBox>("tbBatchStatus").Text;
            // Only data lines are counted, and the failed line counts both as processed and as an
            // error.
            Assert.Contains("Lines Processed: 3", status);
            Assert.Contains("Number of Errors: 1", status);

            // A header line after the first data line is data.
            Assert.Equal(new[] { "!CODE39W!", "!%S%SM+A+S+K\u00AC%H\u00AC05!" },
                Batch(new[] { "~~Barcode = Code 39", "~~Check = 1", "~~Mask = 1", "CODE39", "~~Mask = 0" }, false));
        }

        /// <summary>
        /// Gui.OnMessage captures the message box's caption and text instead of showing it.
        /// </summary>
        private void AssertBatchMessage(string inFile, string outFile, string message)
        {
            Get<TextBox>("tbInFile").Text = inFile;
            Get<TextBox>("tbOutFile").Text = outFile;
            string caption = null, text = null;
            Gui.OnMessage((c, t) => { caption = c; text = t; });
            Get<Button>("btProcess").PerformClick();
            Assert.Equal("Barcoder Batch Error", caption);
            Assert.Equal(message, text);
        }

        [Fact]
        public void Batch_mode_refuses_missing_files_and_the_same_file_twice()
        {
            string inFile = Path.Combine(dir, "in.txt");
            File.WriteAllText(inFile, "1234\n");
            // The checks come in this order: input file exists, output directory exists, then the
            // two paths differ.
            Get<TabControl>("tabControl1").SelectedIndex = 1;
            AssertBatchMessage(Path.Combine(dir, "none.txt"), Path.Combine(dir, "out.txt"), "Input file not found");
            AssertBatchMessage(inFile, Path.Combine(dir, "none", "out.txt"), "Output directory not found");
            AssertBatchMessage(inFile, inFile, "Input and Output files must be different");
        }

        [Fact]
        public void Settings_are_saved_on_close_and_restored_at_the_next_start()
        {
            Choose("UPC A", true);
            Get<RadioButton>("rbThreeQuarter").Checked = true;
            Get<ComboBox>("cbPointSize").SelectedItem = "18";
            // Closing the window is what saves the settings.
            form.Close();
            // What is in memory is dropped, so only what was saved can come back.
            var settings = (ApplicationSettingsBase)typeof(fBarcoderMain).Assembly
                .GetType("Barcoder.Properties.Settings").GetProperty("Default").GetValue(null);
            // EAN 8 is set only in memory, and Reload reads the stored values back over it, so a
            // UPC A result after the restart can only come from the save.
            settings["BarcodeType"] = "EAN 8";
            settings.Reload();

            Start();
            Assert.Equal("UPC A", Get<ComboBox>("cbBarcodeType").Text);
            Assert.True(Get<CheckBox>("chkReadable").Checked);
            Assert.True(Get<RadioButton>("rbThreeQuarter").Checked);
            Assert.Equal("18", Get<ComboBox>("cbPointSize").Text);
            // rbThreeQuarter selects the Mid height, which with readable text gives "BC UPC A Mid
            // HR".
            Assert.Equal("Font Name: BC UPC A Mid HR", Get<Label>("lbFontname").Text);
        }

        [Fact]
        public void The_About_system_menu_command_opens_the_About_dialog()
        {
            string text = null;
            Gui.OnModal(about =>
            {
                // The label texts are joined with "|" in control order.
                text = string.Join("|", OfficeHost.Host.All(about).OfType<Label>().Select(l => l.Text));
                Gui.Click(about, "OK");
            });
            // Sends the system command with identifier 1, which the test name ties to the About
            // menu item; the callback above handles the dialog that opens.
            Send(form, 0x112, (IntPtr)1, IntPtr.Zero);
            Assert.Equal("Alvitia Barcoder|Version 5.0.0.0", text);
        }
    }
}
