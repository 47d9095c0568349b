// Example host that does Office's part for the add-in modules, and no more: it registers and loads
// them into the Excel or Word stand-in of a chosen major version, opens and closes workbooks and
// documents, lets a user fill cells or type and select text, acts on the add-in's ribbon and
// command-bar controls by caption, answers its dialogs, calls worksheet functions, and prints
// what the user would see.
// Commands come one a line, typed or piped from a file; see Help below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AddinExpress.MSO;

namespace OfficeHost
{
    public class Host
    {
        private const string Help = @"Commands:
  register PATH | unregister PATH     register a module assembly (its [ComRegisterFunction]s)
  start excel|word VERSION            start the host (16: ribbon, 11: command bar) and load modules
  open | close                        open a new, or close the active, workbook or document
  set CELL VALUE | select ADDRESS     Excel: fill a cell ('text keeps text); select cells (A1:B2,D4),
                                      or a chart (select chart)
  cells                               Excel: print the filled cells
  type TEXT | select START END | find TEXT | doc
                                      Word: type, select by position or text, print text and fonts
  choose CAPTION ITEM | text CAPTION VALUE | check CAPTION | click CAPTION | ribbon
                                      act on the add-in's controls, print them
  dialog LABEL VALUE | dialog BUTTON  answers for the next dialog
  wizard on|off                       Excel: say whether the Function Wizard is open
  call FUNCTION ARG...                Excel: call a worksheet function; an argument is a number,
                                      TRUE, FALSE, {a,b} (a range), missing, null, ref:A1, or text
                                      ('text keeps text); prints what the cell shows
  quit                                unload the modules and stop";

        private readonly TextWriter output;
        private readonly List<ADXModuleBase> modules = new List<ADXModuleBase>();
        private readonly List<string[]> answers = new List<string[]>();
        private ADXOfficeHostApp hostType;
        private int version;

        public Host(string localAppData, TextWriter output)
        {
            Environment.SetEnvironmentVariable("LocalAppData", localAppData);
            this.output = output;
        }

        public Excel.Application Excel { get; private set; }
        public Word.Application Word { get; private set; }

        [STAThread]
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LocalAppData");
            var host = new Host(Path.GetFullPath(folder), Console.Out);
            Console.WriteLine("Office host; 'help' lists the commands.");
            string line;
            while ((line = Console.ReadLine()) != null && host.Execute(line))
            {
            }
        }

        /// <summary>
        /// Runs one command line; false once the host has quit.
        /// </summary>
        public bool Execute(string line)
        {
            List<string> a = Split(line);
            if (a.Count == 0 || a[0].StartsWith("#")) return true;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerModal();
            timer.Start();
            try
            {
                return Run(a);
            }
            catch (Exception ex)
            {
                // Office reports an exception from an add-in's handler and carries on.
                if (ex is TargetInvocationException) ex = ex.InnerException;
                output.WriteLine("Add-in error: " + ex.GetType().Name + ": " + ex.Message);
                return true;
            }
            finally
            {
                timer.Dispose();
            }
        }

        private bool Run(List<string> a)
        {
            switch (a[0].ToLowerInvariant())
            {
                case "register":
                case "unregister":
                    // Only the methods marked [ComRegisterFunction] or [ComUnregisterFunction]
                    // run, each given its own type; unlike regasm, no COM class entries are
                    // written for the assembly's types.
                    Type attribute = a[0] == "register" ? typeof(ComRegisterFunctionAttribute) : typeof(ComUnregisterFunctionAttribute);
                    foreach (Type t in Assembly.LoadFrom(Path.GetFullPath(a[1])).GetTypes())
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                            .Where(m => m.IsDefined(attribute, false)))
                        {
                            m.Invoke(null, new object[] { t });
                            output.WriteLine(a[0] + "ed " + t.FullName);
                        }
                    break;
                case "start":
                    Start(a[1].ToLowerInvariant() == "word" ? ADXOfficeHostApp.ohaWord : ADXOfficeHostApp.ohaExcel, int.Parse(a[2]));
                    break;
                case "open":
                    if (Excel != null)
                    {
                        var book = Excel.Workbooks.Add();
                        // Only WorkbookActivate is raised for the new workbook, whereas Excel also
                        // raises NewWorkbook for it.
                        foreach (var events in Each<ADXExcelAppEvents>()) events.RaiseWorkbookActivate(book);
                    }
                    else
                    {
                        var doc = Word.Documents.Add();
                        foreach (var events in Each<ADXWordAppEvents>()) events.RaiseNewDocument(doc);
                    }
                    break;
                case "close":
                    if (Excel != null)
                    {
                        var book = Excel.ActiveWorkbook;
                        // Only WorkbookDeactivate is raised before the workbook goes, whereas
                        // Excel first raises WorkbookBeforeClose, where a handler can cancel the
                        // close; here the close always happens.
                        foreach (var events in Each<ADXExcelAppEvents>()) Guarded(() => events.RaiseWorkbookDeactivate(book));
                        Excel.Workbooks.Close(book);
                    }
                    else
                    {
                        var doc = Word.ActiveDocument;
                        foreach (var events in Each<ADXWordAppEvents>()) Guarded(() => events.RaiseDocumentBeforeClose(doc));
                        Word.Documents.Close(doc);
                    }
                    break;
                case "set":
                    double number;
                    Excel.ActiveWorkbook.ActiveSheet.get_Range(a[1]).Value2 = a[2].StartsWith("'") ? a[2].Substring(1) :
                        double.TryParse(a[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : a[2];
                    break;
                case "select":
                    if (Excel != null && a[1] == "chart") Excel.ActiveWorkbook.ActiveSheet.SelectChart();
                    else if (Excel != null) Excel.ActiveWorkbook.ActiveSheet.Select(a[1]);
                    else
                    {
                        Word.Selection.Start = 0;
                        Word.Selection.End = int.Parse(a[2]);
                        Word.Selection.Start = int.Parse(a[1]);
                    }
                    break;
                case "find":
                    int at = Word.ActiveDocument.Text.IndexOf(a[1], StringComparison.Ordinal);
                    Word.Selection.End = at + a[1].Length;
                    Word.Selection.Start = at;
                    break;
                case "type":
                    Word.Selection.TypeText(a[1]);
                    break;
                case "cells":
                    foreach (var cell in Excel.ActiveWorkbook.ActiveSheet.UsedCells())
                        output.WriteLine("{0}: \"{1}\" {2} {3} row {4}", cell.Key, cell.Value.Text, cell.Value.Font.Name,
                            Format(cell.Value.Font.Size), Format(cell.Value.RowHeight));
                    break;
                case "doc":
                    PrintDocument();
                    break;
                case "choose":
                    var dropDown = Control<ADXRibbonDropDown>(a[1]);
                    if (dropDown != null) dropDown.Select(dropDown.Items.FindIndex(i => i.Caption == a[2]));
                    break;
                case "text":
                    var edit = Control<ADXRibbonEditBox>(a[1]);
                    if (edit != null) edit.Text = a[2];
                    break;
                case "check":
                    var box = Control<ADXRibbonCheckBox>(a[1]);
                    if (box != null) box.Toggle();
                    break;
                case "click":
                    Click(a[1]);
                    break;
                case "ribbon":
                    PrintControls();
                    break;
                case "wizard":
                    foreach (var xll in modules.OfType<ADXXLLModule>()) xll.IsInFunctionWizard = a[1] == "on";
                    break;
                case "call":
                    object result = Call(a[1], a.Skip(2).Select(Argument).ToArray());
                    // Every error value except xlErrorNull prints as #VALUE!, whereas Excel shows
                    // each error as its own text, such as #N/A or #DIV/0!.
                    output.WriteLine(result is ADXExcelError ? ((ADXExcelError)result == ADXExcelError.xlErrorNull ? "#NULL!" : "#VALUE!") : Format(result));
                    break;
                case "dialog":
                    answers.Add(a.Skip(1).ToArray());
                    break;
                case "quit":
                    foreach (var module in modules) Guarded(module.Unload);
                    return false;
                default:
                    output.WriteLine(Help);
                    break;
            }
            return true;
        }

        private void Start(ADXOfficeHostApp type, int majorVersion)
        {
            hostType = type;
            version = majorVersion;
            object app;
            if (type == ADXOfficeHostApp.ohaExcel) app = Excel = new Excel.Application();
            else app = Word = new Word.Application();
            foreach (Type t in ADXRegistry.Modules())
            {
                var module = (ADXModuleBase)Activator.CreateInstance(t);
                var addin = module as ADXAddinModule;
                if (addin != null ? (addin.SupportedApps & type) == 0 : type != ADXOfficeHostApp.ohaExcel) continue;
                modules.Add(module);
                Guarded(() => module.Load(app, type, majorVersion));
                output.WriteLine("loaded " + module.AddinName);
            }
        }

        /// <summary>
        /// Calls a worksheet function by its registered name, as Excel does: the public static
        /// method of the module's XLLContainer, with omitted arguments missing.
        /// </summary>
        private object Call(string name, object[] args)
        {
            foreach (var xll in modules.OfType<ADXXLLModule>())
                if (xll.Components<ADXExcelFunctionDescriptor>().Any(d => d.FunctionName == name))
                {
                    MethodInfo function = xll.GetType().GetNestedType("XLLContainer", BindingFlags.Public | BindingFlags.NonPublic).GetMethod(name);
                    object[] full = function.GetParameters().Select((p, i) => i < args.Length ? args[i] : Missing.Value).ToArray();
                    // A delegate passes Missing on as a value, where reflection would take it for "use the default".
                    if (full.Length == 1)
                        return ((Func<object, object>)Delegate.CreateDelegate(typeof(Func<object, object>), function))(full[0]);
                    return ((Func<object, object, object>)Delegate.CreateDelegate(typeof(Func<object, object, object>), function))(full[0], full[1]);
                }
            return "#NAME?";
        }

        /// <summary>
        /// An argument of the kind Excel passes: a number, TRUE or FALSE, a range {a,b,...} of
        /// values, missing, null, a reference ref:A1, or text ('text keeps text).
        /// </summary>
        private static object Argument(string word)
        {
            double number;
            if (word.StartsWith("'")) return word.Substring(1);
            if (word.StartsWith("{") && word.EndsWith("}"))
            {
                string[] values = word.Substring(1, word.Length - 2).Split(',');
                var range = new object[1, values.Length];
                for (int i = 0; i < values.Length; i++) range[0, i] = Argument(values[i]);
                return range;
            }
            if (word.StartsWith("ref:")) return new ADXExcelRef(word.Substring(4));
            switch (word.ToLowerInvariant())
            {
                case "missing": return Missing.Value;
                case "null": return null;
                case "true": return true;
                case "false": return false;
            }
            return double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : word;
        }

        /// <summary>
        /// Runs an add-in handler; an exception from it is reported and the host goes on.
        /// </summary>
        private void Guarded(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception ex)
            {
                output.WriteLine("Add-in error: " + ex.GetType().Name + ": " + ex.Message);
            }
        }

        private IEnumerable<T> Each<T>()
        {
            return modules.Where(m => m.GetContainer() != null).SelectMany(m => m.Components<T>()).ToList();
        }

        /// <summary>
        /// The ribbon (Office 2007 and later) as tabs with their controls, each with its tab.
        /// </summary>
        private IEnumerable<KeyValuePair<ADXRibbonTab, ADXRibbonControl>> RibbonControls()
        {
            foreach (var tab in Each<ADXRibbonTab>())
                foreach (var control in Walk(tab))
                    yield return new KeyValuePair<ADXRibbonTab, ADXRibbonControl>(tab, control);
        }

        /// <summary>
        /// The controls shown under a parent; a hidden control hides what it holds.
        /// </summary>
        private static IEnumerable<ADXRibbonControl> Walk(ADXRibbonControl parent)
        {
            foreach (var control in parent.Controls.Where(c => c.Visible))
            {
                yield return control;
                foreach (var inner in Walk(control)) yield return inner;
            }
        }

        /// <summary>
        /// A ribbon control by caption, if the user can reach it: its tab shown, itself enabled.
        /// </summary>
        private T Control<T>(string caption) where T : ADXRibbonControl
        {
            if (version < 12)
            {
                output.WriteLine("Office " + version + " has no ribbon");
                return null;
            }
            var pair = RibbonControls().FirstOrDefault(p => p.Value.Caption == caption && p.Value is T);
            if (pair.Value == null) output.WriteLine("No control " + caption);
            else if (!pair.Key.Visible) output.WriteLine("The " + pair.Key.Caption + " tab is not shown");
            else if (!pair.Value.Enabled) output.WriteLine(caption + " is not available");
            else return (T)pair.Value;
            return null;
        }

        private void Click(string caption)
        {
            if (version >= 12)
            {
                var button = Control<ADXRibbonButton>(caption);
                if (button != null) button.PerformClick();
                return;
            }
            var bar = Each<ADXCommandBar>().FirstOrDefault(b => b.Controls.Any(c => c.Caption == caption));
            var barButton = bar == null ? null : bar.Controls.OfType<ADXCommandBarButton>().FirstOrDefault(b => b.Caption == caption);
            if (barButton == null) output.WriteLine("No control " + caption);
            else if (!bar.Visible) output.WriteLine("The " + bar.CommandBarName + " bar is not shown");
            else if (!barButton.Visible || !barButton.Enabled) output.WriteLine(caption + " is not available");
            else barButton.PerformClick();
        }

        private void PrintControls()
        {
            if (version < 12)
            {
                foreach (var bar in Each<ADXCommandBar>())
                {
                    output.WriteLine("bar " + bar.CommandBarName + (bar.Visible ? "" : " (hidden)"));
                    foreach (var button in bar.Controls)
                        output.WriteLine("  " + button.Caption + (button.Enabled ? "" : " (disabled)"));
                }
                return;
            }
            foreach (var tab in Each<ADXRibbonTab>())
            {
                output.WriteLine("tab " + tab.Caption + (tab.Visible ? "" : " (hidden)"));
                foreach (var control in Walk(tab).Where(c => c.Caption != null))
                {
                    if (control is ADXRibbonGroup)
                    {
                        output.WriteLine("  group " + control.Caption);
                        continue;
                    }
                    string value = "";
                    if (control is ADXRibbonDropDown)
                    {
                        var dropDown = (ADXRibbonDropDown)control;
                        value = " = " + (dropDown.SelectedItemIndex < dropDown.Items.Count ? dropDown.Items[dropDown.SelectedItemIndex].Caption : "")
                            + " [" + string.Join(", ", dropDown.Items.Select(i => i.Caption)) + "]";
                    }
                    else if (control is ADXRibbonEditBox) value = " = \"" + ((ADXRibbonEditBox)control).Text + "\"";
                    else if (control is ADXRibbonCheckBox) value = ((ADXRibbonCheckBox)control).Pressed ? " = on" : " = off";
                    output.WriteLine("    " + control.Caption + value + (control.Enabled ? "" : " (disabled)"));
                }
            }
        }

        private void PrintDocument()
        {
            Word.Document doc = Word.ActiveDocument;
            string text = doc.Text;
            for (int start = 0, end; start < text.Length; start = end)
            {
                Word.Font font = doc.FontAt(start);
                for (end = start + 1; end < text.Length && doc.FontAt(end).Name == font.Name && doc.FontAt(end).Size == font.Size; end++)
                {
                }
                output.WriteLine("\"{0}\" {1} {2}", text.Substring(start, end - start).Replace("\r", "\\r"), font.Name, Format(font.Size));
            }
        }

        private static string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// What the user does while a dialog is open: reads and closes a message box, or fills
        /// in the dialog with the answers given beforehand.
        /// </summary>
        private void AnswerModal()
        {
            Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
            if (modal == null) return;
            FieldInfo text = modal.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            if (text != null)
            {
                output.WriteLine("Message (" + modal.Text + "): " + text.GetValue(modal));
                modal.Close();
                return;
            }
            List<string[]> given = answers.ToList();
            answers.Clear();
            foreach (string[] answer in given)
            {
                List<Control> all = All(modal).ToList();
                if (answer.Length == 1)
                {
                    all.OfType<Button>().First(b => b.Text.Replace("&", "") == answer[0]).PerformClick();
                    continue;
                }
                Control target = all.OfType<CheckBox>().FirstOrDefault(c => c.Text == answer[0]);
                Label label = all.OfType<Label>().FirstOrDefault(l => l.Text.Replace("&", "").TrimEnd(':') == answer[0]);
                if (target == null && label != null)
                    target = all.First(c => c.Parent == label.Parent && c.TabIndex == label.TabIndex + 1);
                if (target is CheckBox) ((CheckBox)target).Checked = answer[1] == "on";
                else if (target is ComboBox && ((ComboBox)target).DropDownStyle == ComboBoxStyle.DropDownList)
                    ((ComboBox)target).SelectedIndex = ((ComboBox)target).FindStringExact(answer[1]);
                else if (target != null) target.Text = answer[1];
                else output.WriteLine("No field " + answer[0]);
            }
        }

        /// <summary>
        /// Every control on a form, nested ones included.
        /// </summary>
        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control inner in All(c)) yield return inner;
            }
        }

        /// <summary>
        /// Words of a command line; "double quotes" keep spaces.
        /// </summary>
        private static List<string> Split(string line)
        {
            var words = new List<string>();
            for (int i = 0; i < line.Length; i++)
            {
                if (char.IsWhiteSpace(line[i])) continue;
                int end = line[i] == '"' ? line.IndexOf('"', i + 1) : line.IndexOfAny(new[] { ' ', '\t' }, i);
                if (end < 0) end = line.Length;
                words.Add(line[i] == '"' ? line.Substring(i + 1, end - i - 1) : line.Substring(i, end - i));
                i = end;
            }
            return words;
        }
    }
}
