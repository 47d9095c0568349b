/*
 * Drives the barcode add-in end to end through an OfficeHost Host. Each test instance gets its own
 * temporary directory and output writer, and registers BarcodeAddin.dll in the constructor. Tests
 * then send text commands such as start, open, choose, text, click and ribbon through Run, and
 * assert on the printed text or on cell and document state. Dispose sends quit before deleting the
 * directory. Tests that need a fresh load quit and build a new Host on the same directory and
 * writer, so saved settings carry over. The GUI collection keeps these tests from running in
 * parallel with the other GUI test classes.
 */
using System;
using System.Diagnostics;
using System.IO;
using OfficeHost;
using Xunit;

namespace Barcodes.Tests
{
    /// <summary>
    /// BarcodeAddin's AddinModule as the example host registers and loads it into the Excel and
    /// Word stand-ins, driven by the host's commands.
    /// </summary>
    [Collection("GUI")]
    public class AddinTests : IDisposable
    {
        /// <summary>
        /// The folder is unique per instance, so no two tests share the add-in's saved files, such
        /// as BarcodeAddin/SettingsX.xml under it.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "addin-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The host prints all command output here; Run clears it first, so each call returns only
        /// the output of its own commands.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// This is not readonly because tests that restart the add-in replace it with a new Host
        /// over the same directory and writer.
        /// </summary>
        private Host host;

        public AddinTests()
        {
            host = new Host(dir, output);
            // Registration comes before any start command, so every host version started
            // afterwards loads the add-in.
            Run("register \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BarcodeAddin.dll") + "\"");
        }

        public void Dispose()
        {
            // Quit shuts the host down, which is when the add-in saves its settings, so it must
            // come before the directory is deleted.
            Run("quit");
            Directory.Delete(dir, true);
        }

        private string Run(params string[] lines)
        {
            // Clearing before the commands rather than after keeps the constructor's output, and
            // that of earlier Run calls, out of the result.
            output.GetStringBuilder().Clear();
            foreach (string line in lines) host.Execute(line);
            return output.ToString();
        }

        private Excel.Range Cell(string address)
        {
            // This goes through ActiveWorkbook and ActiveSheet, so it needs an "open" command to
            // have run first.
            return host.Excel.ActiveWorkbook.ActiveSheet.get_Range(address);
        }

        [Fact]
        public void Loading_lists_the_installed_types_and_builds_the_ribbon_shown_while_a_workbook_is_open()
        {
            // With no workbook open, the tab is already built but reported as hidden.
            string ribbon = Run("start excel 16", "ribbon");
            Assert.Contains("tab Barcode (hidden)", ribbon);
            Assert.Contains("Barcode Type = Code 128 Auto [Code 128 Auto, Code 128 Set A, Code 128 Set B, Code 128 Set C, "
                + "EAN 128 Auto, EAN 128 Set A, EAN 128 Set B, EAN 128 Set C, Code 39, EAN 8, EAN 13, "
                + "Interleaved 2 of 5, ITF 14, OPC Code, UPC A, UPC E]", ribbon);
            Assert.Contains("Point Size = \"12\"", ribbon);
            // The control named CB Dialog Test must not appear on the ribbon.
            Assert.DoesNotContain("CB Dialog Test", ribbon);
            // Two opens and one close leave one workbook, so the tab stays visible. Stripping
            // carriage returns lets "\n" match the end of the line, which tells a visible tab
            // apart from "tab Barcode (hidden)".
            Assert.Contains("tab Barcode\n", Run("open", "open", "close", "ribbon").Replace("\r", ""));
            // Closing the last workbook hides the tab again.
            Assert.Contains("tab Barcode (hidden)", Run("close", "ribbon"));
        }

        [Fact]
        public void Word_2003_gets_a_command_bar_shown_while_a_document_is_open()
        {
            // Word 11 gets a command bar instead of a ribbon tab, shown and hidden with the open
            // documents in the same way.
            Assert.Contains("bar Barcodes (hidden)", Run("start word 11", "ribbon"));
            Assert.Contains("bar Barcodes\n", Run("open", "ribbon").Replace("\r", ""));
            Assert.Contains("bar Barcodes (hidden)", Run("close", "ribbon"));
        }

        [Fact]
        public void Without_barcode_fonts_the_controls_are_disabled()
        {
            // The host runs as a separate mono process, so the changed FONTCONFIG_FILE applies to
            // that process only and not to the test process.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OfficeHost.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + dir + "\"")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            // Only the system's fonts, none of the placeholder barcode families.
            start.EnvironmentVariables["FONTCONFIG_FILE"] = "/etc/fonts/fonts.conf";
            // Commands go in over standard input in the same form Host.Execute takes. The final
            // quit ends the process, so ReadToEnd returns.
            using (Process p = Process.Start(start))
            {
                p.StandardInput.WriteLine("start excel 16");
                p.StandardInput.WriteLine("open");
                p.StandardInput.WriteLine("ribbon");
                p.StandardInput.WriteLine("quit");
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // With no barcode family found, the type list is empty and its value blank, hence
                // the two spaces before "[]".
                Assert.Contains("Barcode Type =  [] (disabled)", text);
                Assert.Contains("Insert Barcode (disabled)", text);
                Assert.Contains("Quick Encode (disabled)", text);
            }
            // After a run with no fonts, no settings file exists in the add-in's folder.
            Assert.False(File.Exists(Path.Combine(dir, "BarcodeAddin", "SettingsX.xml")));
        }

        [Fact]
        public void Choosing_a_type_sets_the_option_boxes_and_the_addon_box()
        {
            Run("start excel 16", "open");
            // ITF 14 turns Human Readable and Bearer Bars off and forces Check Digit on, leaving
            // that box disabled.
            string ribbon = Run("choose \"Barcode Type\" \"ITF 14\"", "ribbon");
            Assert.Contains("Human Readable = off\n", ribbon.Replace("\r", ""));
            Assert.Contains("Bearer Bars = off", ribbon);
            Assert.Contains("Check Digit = on (disabled)", ribbon);
            // For Code 39 the shared box reads Mask Start/Stop, and Check Digit becomes changeable
            // again.
            ribbon = Run("choose \"Barcode Type\" \"Code 39\"", "ribbon");
            Assert.Contains("Mask Start/Stop = off", ribbon);
            Assert.Contains("Check Digit = on\n", ribbon.Replace("\r", ""));
            // EAN 8 has no mask box, and no add-on box until Human Readable is checked.
            ribbon = Run("choose \"Barcode Type\" \"EAN 8\"", "ribbon");
            Assert.DoesNotContain("Mask Start/Stop", ribbon);
            Assert.DoesNotContain("Addon Data", ribbon);
            Assert.Contains("Addon Data to Encode = \"\"", Run("check \"Human Readable\"", "ribbon"));
            // Code 128 Auto clears Human Readable and disables it.
            Assert.Contains("Human Readable = off (disabled)", Run("choose \"Barcode Type\" \"Code 128 Auto\"", "ribbon"));
        }

        [Fact]
        public void Insert_Barcode_writes_to_the_active_cell_in_the_barcode_font_and_grows_its_row()
        {
            // The selection is B2:C3, but only the active cell B2 receives the barcode, as the C3
            // assertion checks.
            Run("start excel 16", "open", "select B2:C3",
                "choose \"Barcode Type\" \"EAN 13\"", "check \"Human Readable\"", "choose Height Tall",
                "text \"Data to Encode\" 400638133393", "text \"Addon Data to Encode\" 12", "text \"Point Size\" 36",
                "click \"Insert Barcode\"");
            Assert.Equal("U(0a63ib-DDDJDB( +\u00CC*\u00CD=", Cell("B2").Value2);
            // The font family combines type, height and readable text: EAN 13, Tall and HR give
            // "BC EAN 13 Tall HR".
            Assert.Equal("BC EAN 13 Tall HR", Cell("B2").Font.Name);
            Assert.Equal(36.0, Cell("B2").Font.Size);
            // The row grows to fit the 36-point font; the test only requires it to exceed 40.
            Assert.True(Convert.ToDouble(Cell("B2").RowHeight) > 40);
            Assert.Null(Cell("C3").Value2);

            // Data the encoder rejects raises a message box with the reason and leaves the active
            // cell empty.
            Assert.Contains("Message (Barcode Addin): Error: Invalid data - Numeric only",
                Run("select D4", "text \"Data to Encode\" 40063813339A", "click \"Insert Barcode\""));
            Assert.Null(Cell("D4").Value2);
            // With a chart selected there is no cell to write to, and screen updating comes back on.
            Run("select chart", "text \"Data to Encode\" 400638133393", "click \"Insert Barcode\"");
            Assert.True(host.Excel.ScreenUpdating);
        }

        [Fact]
        public void Insert_Barcode_replaces_the_Word_selection_and_restores_the_old_font_after_it()
        {
            // Find selects XXXX, so the barcode replaces it, and text typed afterwards is back in
            // the old font.
            Run("start word 16", "open", "type \"Code: XXXX done\"", "find XXXX",
                "choose \"Barcode Type\" \"ITF 14\"", "check \"Bearer Bars\"",
                "text \"Data to Encode\" 1234567890123", "click \"Insert Barcode\"", "type \" ok\"");
            // Each line of "doc" is one run: its quoted text, font name and size. The barcode run
            // sits between two Times New Roman 12 runs.
            Assert.Equal(new[] {
                    "\"Code: \" Times New Roman 12",
                    "\"\u00AA-CYo{-@\u00AB\" BC I25 Border 12",
                    "\" ok done\\r\" Times New Roman 12" },
                Run("doc").Replace("\r", "").TrimEnd('\n').Split('\n'));
        }

        [Fact]
        public void Quick_Encode_replaces_every_selected_cell_and_the_selected_Word_text()
        {
            // "A1:A2,C1" is a selection of two areas, and every cell in every area is encoded in
            // place; C5 and D5 lie outside it and are left alone.
            Run("start excel 16", "open", "set A1 CODE39", "set A2 abc", "set C1 1234", "set C5 4006381333931~12", "set D5 bad~",
                "select A1:A2,C1", "choose \"Barcode Type\" \"Code 39\"", "click \"Quick Encode\"");
            Assert.Equal("*CODE39W*", Cell("A1").Value2);
            Assert.Equal("*+A+B+CR*", Cell("A2").Value2);
            // A cell holding a number is encoded the same way as text.
            Assert.Equal("*1234A*", Cell("C1").Value2);
            Assert.Equal("BC 39", Cell("C1").Font.Name);
            // With readable EAN 13 the text after ~ is the add-on; a cell that can't be encoded stays.
            Run("select C5:D5", "choose \"Barcode Type\" \"EAN 13\"", "check \"Human Readable\"", "click \"Quick Encode\"");
            Assert.Equal("U(0a63ib-DDDJDB( +\u00CC*\u00CD=", Cell("C5").Value2);
            Assert.Equal("bad~", Cell("D5").Value2);
            // The cell that could not be encoded keeps both its text and its original font,
            // Calibri.
            Assert.Equal("Calibri", Cell("D5").Font.Name);
            Run("select chart", "click \"Quick Encode\"");
            Assert.True(host.Excel.ScreenUpdating);
            // The Excel session ends here, and the Word part runs in a new Host on the same
            // directory and writer; Dispose quits that one.
            Run("quit");

            host = new Host(dir, output);
            Run("start word 16", "open", "type \"see 1234 here\"", "find 1234", "click \"Quick Encode\"");
            // In a fresh Word session no type has been chosen, and the BC 128 font shows the
            // default Code 128 Auto was used.
            Assert.Equal("see \u00AB,Br\u00AE here\r", host.Word.ActiveDocument.Text);
            Assert.Contains("\"\u00AB,Br\u00AE\" BC 128 12", Run("doc"));
        }

        [Fact]
        public void Office_2003_Insert_Barcode_dialog_and_Quick_Barcode_encode_the_same()
        {
            // Quick Barcode works from the dialog's choices before the dialog was ever used.
            Run("start excel 11", "open", "set A1 1234", "select A1", "click \"Quick Barcode\"");
            // Under Office 11 there is no ribbon, so Quick Barcode encodes with the dialog's
            // initial choices.
            Assert.Equal("\u00AB,Br\u00AE", Cell("A1").Value2);
            Assert.Equal("BC 128", Cell("A1").Font.Name);
            // The dialog commands fill the Insert Barcode dialog, OK stores its choices, and
            // Insert Barcode then encodes with them.
            Run("select B1",
                "dialog \"Barcode Type\" \"UPC A\"", "dialog \"Data to Encode\" 03600029145", "dialog \"Human Readable\" on",
                "dialog Height Mid", "dialog OK", "click \"Insert Barcode\"");
            Assert.Equal("Q(\u00A136000-CJBEFs(S", Cell("B1").Value2);
            Assert.Equal("BC UPC A Mid HR", Cell("B1").Font.Name);
            // Quick Barcode now follows the dialog's last choices, UPC A with readable text, and
            // the part after ~ becomes the add-on.
            Run("set C1 '03600029145~12", "select C1", "click \"Quick Barcode\"");
            Assert.Equal("Q(\u00A136000-CJBEFs(S+\u00CC*\u00CD=", Cell("C1").Value2);
            // Under Office 11 the ribbon commands are refused with this message instead of being
            // carried out.
            Assert.Contains("Office 11 has no ribbon", Run("click \"Quick Encode\"", "choose \"Barcode Type\" \"EAN 8\""));
        }

        [Fact]
        public void Settings_are_saved_per_host_on_shutdown_and_restored_at_the_next_load()
        {
            // These choices go through the ribbon and are only in memory until quit.
            Run("start excel 16", "open", "choose \"Barcode Type\" \"UPC E\"", "choose Height Short", "text \"Point Size\" 20");
            Run("quit");
            // Quit writes the Excel settings to SettingsX.xml in the add-in's folder under dir.
            Assert.True(File.Exists(Path.Combine(dir, "BarcodeAddin", "SettingsX.xml")));

            // The new Host reads the same folder, so the saved choices appear as soon as Excel
            // starts, before any workbook is open.
            host = new Host(dir, output);
            string ribbon = Run("start excel 16", "ribbon");
            Assert.Contains("Barcode Type = UPC E [", ribbon);
            Assert.Contains("Height = Short [", ribbon);
            Assert.Contains("Point Size = \"20\"", ribbon);
            Run("quit");

            // Word keeps its own file, so it starts from the defaults.
            host = new Host(dir, output);
            // Word keeps its own settings file, so Excel's saved choices have no effect here.
            ribbon = Run("start word 16", "ribbon");
            Assert.Contains("Barcode Type = Code 128 Auto [", ribbon);
            Assert.Contains("Height = Regular [", ribbon);
        }
    }
}
