/*
 * Exposes three Excel worksheet functions in a "Barcode" category, each turning a cell value into
 * an EAN-8 encoded string: plain, with human-readable text, or with an add-on. Each function first
 * normalises its argument through ProcessObject, which yields either text to encode or an early
 * result for the cell. It then runs the encoder and passes the output and the encoder's last error
 * to CheckEncoded. Both helpers are reached through CurrentInstance, and both change their output
 * while the Function Wizard is open so the dialog shows readable text instead of an error value.
 */
using AddinExpress.MSO;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace BarcodeXLLEAN8
{
	[ComVisible(true)]
	public class XLLModule : ADXXLLModule
	{
		#region XLL Container
		/// <summary>
		/// Holds the public static methods that InitializeComponent registers by function name;
		/// they keep no state of their own and reach the loaded module through CurrentInstance on
		/// every call.
		/// </summary>
		internal static class XLLContainer
		{
			internal static XLLModule Module
			{
				get
				{
				    return XLLModule.CurrentInstance;
				}
			}

			public static object BCEAN8(object data)
			{
			    string sEncoded;
                object objData;

					// When ProcessObject returns false, objData already holds what the cell should
					// show (an error value, a wizard hint such as "Missing", or an empty string),
					// so it is returned without encoding.
					if (XLLModule.CurrentInstance.ProcessObject(data, XLLModule.CurrentInstance.IsInFunctionWizard, out objData) == false)
                        return objData;

                    // A fresh encoder per call, so the error read after encoding comes from the
                    // same instance that did the work.
                    Alvitia.Barcodes.BarcodeEAN8 barcode = new Alvitia.Barcodes.BarcodeEAN8();
                    sEncoded = barcode.EAN8(objData.ToString());

                    return XLLModule.CurrentInstance.CheckEncoded(sEncoded, barcode.getLastError());
			}

            public static object BCEAN8HR(object data)
            {
                string sEncoded;
                object objData;

                if (XLLModule.CurrentInstance.ProcessObject(data, XLLModule.CurrentInstance.IsInFunctionWizard, out objData) == false)
                    return objData;

                Alvitia.Barcodes.BarcodeEAN8 barcode = new Alvitia.Barcodes.BarcodeEAN8();
                sEncoded = barcode.EAN8HR(objData.ToString());

                return XLLModule.CurrentInstance.CheckEncoded(sEncoded, barcode.getLastError());
            }

            public static object BCEAN8ADDON(object data, object dataAddon)
            {
                string sEncoded;
                object objData;

                if (XLLModule.CurrentInstance.ProcessObject(data, XLLModule.CurrentInstance.IsInFunctionWizard, out objData) == false)
                    return objData;

                object objAddon;
                // Unlike the main data, an add-on that is missing, null, a reference or an
                // unsupported type is encoded as an empty string rather than ending the call
                // early.
                if (XLLModule.CurrentInstance.ProcessObject(dataAddon, XLLModule.CurrentInstance.IsInFunctionWizard, out objAddon) == false)
					objAddon = "";

                Alvitia.Barcodes.BarcodeEAN8 barcode = new Alvitia.Barcodes.BarcodeEAN8();
                sEncoded = barcode.EAN8ADDON(objData.ToString(), objAddon.ToString());

                return XLLModule.CurrentInstance.CheckEncoded(sEncoded, barcode.getLastError());
            }
        };
        #endregion XLL Container

        public XLLModule()
        { 
          Application.EnableVisualStyles();
          InitializeComponent();
        }

        #region Component Designer Support
        private AddinExpress.MSO.ADXExcelFunctionCategory adxBarcodeCategory;
        private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN8HR;
        private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN8ADDON;
        private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN8;
		private IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.adxBarcodeCategory = new AddinExpress.MSO.ADXExcelFunctionCategory(this.components);
            this.adxExcelEAN8 = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN8HR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN8ADDON = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            // adxBarcodeCategory
            this.adxBarcodeCategory.CategoryName = "Barcode";
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN8);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN8HR);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN8ADDON);
            // adxExcelEAN8
            this.adxExcelEAN8.Description = "Encode EAN8 data";
            this.adxExcelEAN8.FunctionName = "BCEAN8";
            // adxExcelEAN8HR
            this.adxExcelEAN8HR.Description = "Encode EAN8 data with Human Readable";
            this.adxExcelEAN8HR.FunctionName = "BCEAN8HR";
            // adxExcelEAN8ADDON
            this.adxExcelEAN8ADDON.Description = "Encode EAN8 data with Addon data";
            this.adxExcelEAN8ADDON.FunctionName = "BCEAN8ADDON";
            // XLLModule
            this.AddinName = "Barcode EAN8";
        }

        /// <summary>
        /// Creates the container on demand if components is still null.
        /// </summary>
        public override IContainer GetContainer()
        {
            if (components == null)
                components = new System.ComponentModel.Container();
            return components;
        }

        /// <summary>
        /// COM registration hooks that hand the type to the base class to register or remove the
        /// XLL.
        /// </summary>
        [ComRegisterFunction()]
        public static void RegisterXLL(Type t)
        {
          ADXXLLModule.RegisterXLLInternal(t);
        }
        [ComUnregisterFunction()]
        public static void UnregisterXLL(Type t)
        {
          ADXXLLModule.UnregisterXLLInternal(t);
        }
		#endregion

        /// <summary>
        /// Null if the module the base class holds is not an XLLModule, because of the as cast.
        /// </summary>
        public static XLLModule CurrentInstance
        {
            get { return ADXXLLModule.CurrentInstance as XLLModule; }
        }

        public Excel._Application ExcelApp
        {
            get { return HostApplication as Excel._Application; }
        }

        private bool ProcessObject(object arg, bool bInWizard, out object sData)
        {
            bool bRet = false;
			sData = "";

            // Only double, Int16, string and bool succeed, so 12345670 becomes "12345670" and
            // true; a two-dimensional range is reduced to its top-left element, so {"1234567","x"}
            // encodes only "1234567".
            if (arg is double || arg is Int16 || arg is string || arg is bool)
            {
                sData = arg.ToString();
                bRet = true;
            }
			else if (arg is object[,])
				return ProcessObject(((object[,])arg)[0, 0], bInWizard, out sData);
            else if (arg is Missing)
            {
                if (bInWizard == true)
                    sData = "Missing";
                else
                    sData = ADXExcelError.xlErrorNull;
            }
            else if (arg == null)
            {
                if (bInWizard == true)
                    sData = "Null";
                else
                    sData = ADXExcelError.xlErrorNull;
            }
            else if (arg is ADXExcelRef)
            {
                // A reference argument yields "ERROR" in the wizard and an empty cell otherwise.
                if (bInWizard == true)
                    sData = "ERROR";
                else
                    sData = "";
            }
            // Every path except the scalar branch returns false, and any type not listed leaves
            // sData as an empty string.
            return bRet;
        }

        private object CheckEncoded(string sEncoded, string sError)
        {
            // An empty string means the encoder failed, so the wizard shows the encoder's message
            // while a worksheet cell gets #VALUE!.
            if (sEncoded == "")
            {
                if (XLLModule.CurrentInstance.IsInFunctionWizard)
                    return sError;
                else
                    return ADXExcelError.xlErrorValue;
            }
            else
                return sEncoded;
        }
    }
}
