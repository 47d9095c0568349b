// Plain stand-in for the Add-in Express framework (AddinExpress.MSO), which no registry serves:
// only the members that the add-in and worksheet-function modules use, plus what a host needs to
// drive a module: load and unload it, raise the host's events through its event components, act
// on its ribbon and command-bar controls as a user would, and say whether the Function Wizard is
// open.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace AddinExpress.MSO
{
    [Flags]
    public enum ADXOfficeHostApp { ohaNone = 0, ohaExcel = 1, ohaWord = 2 }

    [Flags]
    public enum ADXRibbons { msrNone = 0, msrExcelWorkbook = 1, msrWordDocument = 2 }

    public enum ADXRibbonXBoxStyle { Horizontal, Vertical }

    public enum ADXRibbonXControlSize { Regular, Large }

    public delegate void ADXEvents_EventHandler(object sender, EventArgs e);
    public delegate void ADXRibbonOnAction_EventHandler(object sender, IRibbonControl control, bool pressed);
    public delegate void ADXRibbonOnActionSelected_EventHandler(object sender, IRibbonControl Control, string selectedId, int selectedIndex);
    public delegate void ADXClick_EventHandler(object sender);
    public delegate void ADXHostActiveObject_EventHandler(object sender, object hostObj);
    public delegate void ADXHostBeforeAction_EventHandler(object sender, ADXHostBeforeActionEventArgs e);

    public class ADXHostBeforeActionEventArgs : EventArgs
    {
        public ADXHostBeforeActionEventArgs(object hostObject)
        {
            HostObject = hostObject;
        }

        public object HostObject { get; private set; }
        public bool Cancel { get; set; }
    }

    /// <summary>
    /// The control that a ribbon callback names.
    /// </summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>
    /// Where registration records a module, for a host to find and load it.
    /// </summary>
    public static class ADXRegistry
    {
        private static string FilePath
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("LocalAppData") ??
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                return Path.Combine(root, "AddinExpress", "registered.txt");
            }
        }

        private static List<string> Read()
        {
            return File.Exists(FilePath) ? File.ReadAllLines(FilePath).ToList() : new List<string>();
        }

        internal static void Register(Type t, bool add)
        {
            string entry = t.Assembly.Location + "|" + t.FullName;
            List<string> lines = Read();
            lines.Remove(entry);
            if (add) lines.Add(entry);
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>
        /// The registered module types, loaded from their assemblies.
        /// </summary>
        public static IEnumerable<Type> Modules()
        {
            foreach (string line in Read())
            {
                string[] parts = line.Split('|');
                yield return System.Reflection.Assembly.LoadFrom(parts[0]).GetType(parts[1], true);
            }
        }
    }

    /// <summary>
    /// What a module of either kind has: its host, its name and its components.
    /// </summary>
    public abstract class ADXModuleBase : Component
    {
        public object HostApplication { get; private set; }
        public ADXOfficeHostApp HostType { get; private set; }
        public int HostMajorVersion { get; private set; }
        public string AddinName { get; set; }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        /// <summary>
        /// The module's components of one kind, in the order they were created.
        /// </summary>
        public IEnumerable<T> Components<T>()
        {
            return GetContainer().Components.OfType<T>();
        }

        /// <summary>
        /// Host side: connects the module to a host application.
        /// </summary>
        public virtual void Load(object hostApplication, ADXOfficeHostApp hostType, int majorVersion)
        {
            HostApplication = hostApplication;
            HostType = hostType;
            HostMajorVersion = majorVersion;
        }

        public virtual void Unload()
        {
        }
    }

    public class ADXAddinModule : ADXModuleBase
    {
        public static ADXAddinModule CurrentInstance { get; private set; }

        public string Description { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public event ADXEvents_EventHandler AddinInitialize;
        public event ADXEvents_EventHandler AddinBeginShutdown;

        public static void ADXRegister(Type t)
        {
            ADXRegistry.Register(t, true);
        }

        public static void ADXUnregister(Type t)
        {
            ADXRegistry.Register(t, false);
        }

        public virtual void UninstallControls()
        {
        }

        public override void Load(object hostApplication, ADXOfficeHostApp hostType, int majorVersion)
        {
            base.Load(hostApplication, hostType, majorVersion);
            CurrentInstance = this;
            if (AddinInitialize != null) AddinInitialize(this, EventArgs.Empty);
        }

        public override void Unload()
        {
            if (AddinBeginShutdown != null) AddinBeginShutdown(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A module of Excel worksheet functions: Excel calls the public static methods of its nested
    /// XLLContainer class by the FunctionName of each function descriptor.
    /// </summary>
    public class ADXXLLModule : ADXModuleBase
    {
        private static readonly Dictionary<System.Reflection.Assembly, ADXXLLModule> loaded =
            new Dictionary<System.Reflection.Assembly, ADXXLLModule>();

        /// <summary>
        /// The module of the calling assembly: Excel keeps each module apart, so each sees its own.
        /// </summary>
        public static ADXXLLModule CurrentInstance
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                ADXXLLModule module;
                loaded.TryGetValue(System.Reflection.Assembly.GetCallingAssembly(), out module);
                return module;
            }
        }

        /// <summary>
        /// True while Excel's Function Wizard is open; the host sets it.
        /// </summary>
        public bool IsInFunctionWizard { get; set; }

        public static void RegisterXLLInternal(Type t)
        {
            ADXRegistry.Register(t, true);
        }

        public static void UnregisterXLLInternal(Type t)
        {
            ADXRegistry.Register(t, false);
        }

        public override void Load(object hostApplication, ADXOfficeHostApp hostType, int majorVersion)
        {
            base.Load(hostApplication, hostType, majorVersion);
            loaded[GetType().Assembly] = this;
        }
    }

    public class ADXExcelFunctionCategory : Component
    {
        private readonly List<ADXExcelFunctionDescriptor> descriptors = new List<ADXExcelFunctionDescriptor>();

        public ADXExcelFunctionCategory(IContainer container)
        {
            container.Add(this);
        }

        public string CategoryName { get; set; }

        public List<ADXExcelFunctionDescriptor> FunctionDescriptors
        {
            get { return descriptors; }
        }
    }

    public class ADXExcelFunctionDescriptor : Component
    {
        public ADXExcelFunctionDescriptor(IContainer container)
        {
            container.Add(this);
        }

        public string Description { get; set; }
        public string FunctionName { get; set; }
    }

    /// <summary>
    /// A reference to cells, as Excel passes it for a reference argument.
    /// </summary>
    public class ADXExcelRef
    {
        public ADXExcelRef(string address)
        {
            Address = address;
        }

        public string Address { get; private set; }
    }

    /// <summary>
    /// Excel's error values; a function returns one to show #NULL! or #VALUE! in its cell.
    /// </summary>
    public enum ADXExcelError
    {
        xlErrorNull = 0,
        xlErrorValue = 15
    }

    /// <summary>
    /// Common part of the ribbon controls.
    /// </summary>
    public class ADXRibbonControl : Component, IRibbonControl
    {
        private readonly List<ADXRibbonControl> controls = new List<ADXRibbonControl>();

        public ADXRibbonControl()
        {
            Enabled = Visible = true;
        }

        public ADXRibbonControl(IContainer container) : this()
        {
            container.Add(this);
        }

        public string Id { get; set; }
        public string Caption { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public ADXRibbons Ribbons { get; set; }
        public string ScreenTip { get; set; }
        public string SuperTip { get; set; }
        public string SizeString { get; set; }
        public System.Drawing.Color ImageTransparentColor { get; set; }

        public List<ADXRibbonControl> Controls
        {
            get { return controls; }
        }
    }

    public class ADXRibbonTab : ADXRibbonControl
    {
        public ADXRibbonTab(IContainer container) : base(container) { }
    }

    public class ADXRibbonGroup : ADXRibbonControl
    {
        public ADXRibbonGroup(IContainer container) : base(container) { }
    }

    public class ADXRibbonBox : ADXRibbonControl
    {
        public ADXRibbonBox(IContainer container) : base(container) { }
        public ADXRibbonXBoxStyle BoxStyle { get; set; }
    }

    public class ADXRibbonSeparator : ADXRibbonControl
    {
        public ADXRibbonSeparator(IContainer container) : base(container) { }
    }

    public class ADXRibbonItem : ADXRibbonControl
    {
        public ADXRibbonItem() { }
        public ADXRibbonItem(IContainer container) : base(container) { }
    }

    public class ADXRibbonEditBox : ADXRibbonControl
    {
        public ADXRibbonEditBox(IContainer container) : base(container) { Text = ""; }
        public string Text { get; set; }
        public int MaxLength { get; set; }
    }

    public class ADXRibbonComboBox : ADXRibbonEditBox
    {
        private readonly List<ADXRibbonItem> items = new List<ADXRibbonItem>();

        public ADXRibbonComboBox(IContainer container) : base(container) { }

        public List<ADXRibbonItem> Items
        {
            get { return items; }
        }
    }

    public class ADXRibbonDropDown : ADXRibbonControl
    {
        private readonly List<ADXRibbonItem> items = new List<ADXRibbonItem>();

        public ADXRibbonDropDown(IContainer container) : base(container) { }

        public List<ADXRibbonItem> Items
        {
            get { return items; }
        }

        public int SelectedItemIndex { get; set; }

        public event ADXRibbonOnActionSelected_EventHandler OnAction;

        /// <summary>
        /// Host side: the user picks an item.
        /// </summary>
        public void Select(int index)
        {
            SelectedItemIndex = index;
            if (OnAction != null) OnAction(this, this, Items[index].Id, index);
        }
    }

    public class ADXRibbonCheckBox : ADXRibbonControl
    {
        public ADXRibbonCheckBox(IContainer container) : base(container) { }

        public bool Pressed { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// Host side: the user clicks the box.
        /// </summary>
        public void Toggle()
        {
            Pressed = !Pressed;
            if (OnClick != null) OnClick(this, this, Pressed);
        }
    }

    public class ADXRibbonButton : ADXRibbonControl
    {
        public ADXRibbonButton(IContainer container) : base(container) { }

        public string ImageMso { get; set; }
        public ADXRibbonXControlSize Size { get; set; }

        public event ADXRibbonOnAction_EventHandler OnClick;

        /// <summary>
        /// Host side: the user clicks the button.
        /// </summary>
        public void PerformClick()
        {
            if (OnClick != null) OnClick(this, this, false);
        }
    }

    public class ADXCommandBarControl : Component
    {
        public ADXCommandBarControl(IContainer container)
        {
            container.Add(this);
            Enabled = Visible = true;
        }

        public string Caption { get; set; }
        public string ControlTag { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public int UpdateCounter { get; set; }
        public System.Drawing.Color ImageTransparentColor { get; set; }
    }

    public class ADXCommandBarButton : ADXCommandBarControl
    {
        public ADXCommandBarButton(IContainer container) : base(container) { }

        public event ADXClick_EventHandler Click;

        /// <summary>
        /// Host side: the user clicks the button.
        /// </summary>
        public void PerformClick()
        {
            if (Click != null) Click(this);
        }
    }

    public class ADXCommandBar : ADXCommandBarControl
    {
        private readonly List<ADXCommandBarControl> controls = new List<ADXCommandBarControl>();

        public ADXCommandBar(IContainer container) : base(container) { }

        public string CommandBarName { get; set; }
        public string CommandBarTag { get; set; }
        public ADXOfficeHostApp SupportedApps { get; set; }

        public List<ADXCommandBarControl> Controls
        {
            get { return controls; }
        }
    }

    /// <summary>
    /// Excel's application events; the host raises them.
    /// </summary>
    public class ADXExcelAppEvents : Component
    {
        public ADXExcelAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostActiveObject_EventHandler WorkbookActivate;
        public event ADXHostActiveObject_EventHandler WorkbookDeactivate;

        public void RaiseWorkbookActivate(object workbook)
        {
            if (WorkbookActivate != null) WorkbookActivate(this, workbook);
        }

        public void RaiseWorkbookDeactivate(object workbook)
        {
            if (WorkbookDeactivate != null) WorkbookDeactivate(this, workbook);
        }
    }

    /// <summary>
    /// Word's application events; the host raises them.
    /// </summary>
    public class ADXWordAppEvents : Component
    {
        public ADXWordAppEvents(IContainer container)
        {
            container.Add(this);
        }

        public event ADXHostBeforeAction_EventHandler DocumentBeforeClose;
        public event ADXHostActiveObject_EventHandler DocumentOpen;
        public event ADXHostActiveObject_EventHandler NewDocument;

        public void RaiseDocumentBeforeClose(object document)
        {
            if (DocumentBeforeClose != null) DocumentBeforeClose(this, new ADXHostBeforeActionEventArgs(document));
        }

        public void RaiseDocumentOpen(object document)
        {
            if (DocumentOpen != null) DocumentOpen(this, document);
        }

        public void RaiseNewDocument(object document)
        {
            if (NewDocument != null) NewDocument(this, document);
        }
    }
}
