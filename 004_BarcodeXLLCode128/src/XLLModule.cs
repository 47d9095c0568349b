namespace BarcodeXLLCode128
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using AddinExpress.MSO;

	/// <summary>
	///   Add-in Express XLL Module
	/// </summary>
	[ ComVisible(true) ]
	public class XLLModule : ADXXLLModule
	{
		// 
		// This class is the main starting point for all XLL 
		// operations. All XLL functions must be defined in 
		// this file - not in additional classes or modules. 
		// 
		private AddinExpress.MSO.ADXExcelFunctionCategory adxBarcodeCategory;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128AUTO;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128SETA;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128SETB;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128SETC;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128SETAHR;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128SETBHR;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelCODE128SETCHR;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128AUTO;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128SETA;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128SETB;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128SETC;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128SETAHR;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128SETBHR;
		private AddinExpress.MSO.ADXExcelFunctionDescriptor adxExcelEAN128SETCHR;
		private System.ComponentModel.IContainer components;

		///
		/// required by Excel in order to register the XLL functions
		///
		public XLLModule()
		{
			// Visual styles are turned on before any components are created, so any Windows Forms
			// UI from this module uses the themed look.
			System.Windows.Forms.Application.EnableVisualStyles();
			InitializeComponent();
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.adxBarcodeCategory = new AddinExpress.MSO.ADXExcelFunctionCategory(this.components);
            this.adxExcelCODE128AUTO = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelCODE128SETA = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelCODE128SETB = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelCODE128SETC = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelCODE128SETAHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelCODE128SETBHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelCODE128SETCHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128AUTO = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128SETA = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128SETB = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128SETC = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128SETAHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128SETBHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            this.adxExcelEAN128SETCHR = new AddinExpress.MSO.ADXExcelFunctionDescriptor(this.components);
            // 
            // adxBarcodeCategory
            // 
            this.adxBarcodeCategory.CategoryName = "Barcode";
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128AUTO);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128SETA);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128SETB);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128SETC);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128SETAHR);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128SETBHR);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelCODE128SETCHR);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128AUTO);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128SETA);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128SETB);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128SETC);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128SETAHR);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128SETBHR);
            this.adxBarcodeCategory.FunctionDescriptors.Add(this.adxExcelEAN128SETCHR);
            // 
            // adxExcelCODE128AUTO
            // 
            this.adxExcelCODE128AUTO.Description = "Encode Code 128 data in Auto mode";
            this.adxExcelCODE128AUTO.FunctionName = "CODE128AUTO";

            // 
            // adxExcelCODE128SETA
            // 
            this.adxExcelCODE128SETA.Description = "Encode Code 128 data using Set A";
            this.adxExcelCODE128SETA.FunctionName = "CODE128SETA";

            // 
            // adxExcelCODE128SETB
            // 
            this.adxExcelCODE128SETB.Description = "Encode Code 128 data using Set B";
            this.adxExcelCODE128SETB.FunctionName = "CODE128SETB";

            // 
            // adxExcelCODE128SETC
            // 
            this.adxExcelCODE128SETC.Description = "Encode Code 128 data using Set C";
            this.adxExcelCODE128SETC.FunctionName = "CODE128SETC";

            // 
            // adxExcelCODE128SETAHR
            // 
            this.adxExcelCODE128SETAHR.Description = "Encode Code 128 data using Set A Human Readable";
            this.adxExcelCODE128SETAHR.FunctionName = "CODE128SETAHR";

            // 
            // adxExcelCODE128SETBHR
            // 
            this.adxExcelCODE128SETBHR.Description = "Encode Code 128 data using Set B Human Readable";
            this.adxExcelCODE128SETBHR.FunctionName = "CODE128SETBHR";

            // 
            // adxExcelCODE128SETCHR
            // 
            this.adxExcelCODE128SETCHR.Description = "Encode Code 128 data using Set C Human Readable";
            this.adxExcelCODE128SETCHR.FunctionName = "CODE128SETCHR";

            // 
            // adxExcelEAN128AUTO
            // 
            this.adxExcelEAN128AUTO.Description = "Encode EAN 128 data in Auto mode";
            this.adxExcelEAN128AUTO.FunctionName = "EAN128AUTO";

            // 
            // adxExcelEAN128SETA
            // 
            this.adxExcelEAN128SETA.Description = "Encode EAN 128 data using Set A";
            this.adxExcelEAN128SETA.FunctionName = "EAN128SETA";

            // 
            // adxExcelEAN128SETB
            // 
            this.adxExcelEAN128SETB.Description = "Encode EAN 128 data using Set B";
            this.adxExcelEAN128SETB.FunctionName = "EAN128SETB";

            // 
            // adxExcelEAN128SETC
            // 
            this.adxExcelEAN128SETC.Description = "Encode EAN 128 data using Set C";
            this.adxExcelEAN128SETC.FunctionName = "EAN128SETC";

            // 
            // adxExcelEAN128SETAHR
            // 
            this.adxExcelEAN128SETAHR.Description = "Encode EAN 128 data using Set A Human Readable";
            this.adxExcelEAN128SETAHR.FunctionName = "EAN128SETAHR";

            // 
            // adxExcelEAN128SETBHR
            // 
            this.adxExcelEAN128SETBHR.Description = "Encode EAN 128 data using Set B Human Readable";
            this.adxExcelEAN128SETBHR.FunctionName = "EAN128SETBHR";

            // 
            // adxExcelEAN128SETCHR
            // 
            this.adxExcelEAN128SETCHR.Description = "Encode EAN 128 data using Set C Human Readable";
            this.adxExcelEAN128SETCHR.FunctionName = "EAN128SETCHR";

            // 
            // XLLModule
            // 
            this.AddinName = "Barcode Code 128";

		}

		// This method is required for Add-in Express module
		public override System.ComponentModel.IContainer GetContainer()
		{
			// The framework may ask for the container before InitializeComponent has run, so one
			// is created here when needed instead of returning null.
			if (components == null)
				components = new System.ComponentModel.Container();
			return components;
		}
		
		///
		/// COM Registration function
		/// 
		[ComRegisterFunction()]
		public static void RegisterXLL(Type t)
		{
			// Called during COM registration of the assembly. It registers this module with Excel
			// as an XLL, so the functions in the Barcode category become available in Excel.
			ADXXLLModule.RegisterXLLInternal(t);
		}
		
		///
		/// COM Un-registration function
		/// 
		[ComUnregisterFunction()]
		public static void UnregisterXLL(Type t)
		{
			ADXXLLModule.UnregisterXLLInternal(t);
		}
		
		public static XLLModule CurrentInstance
		{
			// Null when the running module is not an XLLModule. Every worksheet function goes
			// through this property, so it must return this module whenever Excel calls one of
			// them.
			get { return ADXXLLModule.CurrentInstance as XLLModule; }
		}

		///
		/// Application object
		///
		public Excel._Application ExcelApp
		{
			get 
			{ 
				// Null when the host is not Excel or before the module is connected to it.
				return HostApplication as Excel._Application; 
			}
		}

		// 
		// This code parses supplied objects and retrieves their string representations.
		// 
		private bool ProcessObject(object arg, bool bInWizard, out object sData)
		{
			bool bValid = false;
			sData = "";
			// Only double, Int16, string and bool values are accepted, and each is turned into
			// text with ToString, so a numeric cell arrives as its default double text. Every
			// other type leaves bValid false, and the caller returns sData to the cell in place of
			// encoding.
			if(arg is double || arg is Int16 || arg is string || arg is bool)
			{
				sData = arg.ToString();
				bValid = true;
			}
			else if(arg is object[,]) 
				return ProcessObject(((object[,])arg)[0, 0], bInWizard, out sData);
			else if(arg is System.Reflection.Missing) 
			{ 
				if(bInWizard) 
					sData = "Missing"; 
				else
					sData = ADXExcelError.xlErrorNull;
			}
			else if(arg == null) 
			{ 
				if(bInWizard) 
					sData = "Null"; 
				else
					sData = ADXExcelError.xlErrorNull;
			}
			else if(arg is ADXExcelRef)
				sData = (bInWizard ? "ERROR" : "");

			// When this returns false, sData holds what the cell should show: a #NULL! error for a
			// missing or null argument outside the Function Wizard, a short word such as
			// "Missing", "Null" or "ERROR" inside it, and an empty string for a range reference or
			// an unlisted type.
			return bValid;
		}
		// 
		// This code parses result of barcode encoding
		// 
		private object CheckEncoded(string sEncoded, string sError)
		{
			// The encoder signals failure with an empty string. Inside the Function Wizard the
			// encoder's own error text is shown so the user can read why it failed, while on the
			// sheet the cell shows a #VALUE! error.
			if(sEncoded == "")
			{
				if (CurrentInstance.IsInFunctionWizard)
					return sError;
				else
					return ADXExcelError.xlErrorValue;
			}
			return sEncoded;
		}

		///
		/// Container Class
		/// 
		internal static class XLLContainer
		{
			/// <summary>
			/// Gives the same instance as CurrentInstance. The worksheet functions here call
			/// CurrentInstance directly.
			/// </summary>
			internal static XLLModule Module
			{
				get { return ADXXLLModule.CurrentInstance as XLLModule; }
			}
			
			/// <summary>
			/// Every public static method in this class becomes a worksheet function. Each one
			/// checks the argument with ProcessObject, encodes it with a new encoder and passes the
			/// result through CheckEncoded. The HR variants return the human-readable line instead
			/// of the string for the barcode font.
			/// </summary>
			public static object CODE128AUTO(object data)
			{
/*
Uses the AUTO method of Code128 to automatically encode a string in minimum space.

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				// Set by ProcessObject: the argument's text when the call succeeds, or the error
				// value or wizard message to return when it fails.
				object inData;
				// A false result means the argument could not be used as text, and inData already
				// holds the value the cell should show, so it is returned without encoding.
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				// A new encoder is created on every call, so getLastError only ever reports the
				// failure from this call's encoding.
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.Auto(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object CODE128SETA(object data)
			{
/*
Explicitly encodes a Code128 barcode using Code Set A

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.SetA(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object CODE128SETB(object data)
			{
/*
Explicitly encodes a Code128 barcode using Code Set B

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.SetB(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object CODE128SETC(object data)
			{
/*
Explicitly encodes a Code128 barcode using Code Set C

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.SetC(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object CODE128SETAHR(object data)
			{
/*
Explicitly encodes a Code128 barcode using Code Set A Human Readable

Parameters:
Text to encode (string)
Returns: Encoded Human Readable string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.SetAHR(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object CODE128SETBHR(object data)
			{
/*
Explicitly encodes a Code128 barcode using Code Set B Human Readable

Parameters:
Text to encode (string)
Returns: Encoded Human Readable string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.SetBHR(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object CODE128SETCHR(object data)
			{
/*
Explicitly encodes a Code128 barcode using Code Set C Human Readable

Parameters:
Text to encode (string)
Returns: Encoded Human Readable string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeCode128 barcode = new Alvitia.Barcodes.BarcodeCode128();
				encodedStr = barcode.SetCHR(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128AUTO(object data)
			{
/*
Uses the AUTO method of EAN128 to automatically encode a string in minimum space.

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.Auto(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128SETA(object data)
			{
/*
Explicitly encodes an EAN128 barcode using Set A

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.SetA(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128SETB(object data)
			{
/*
Explicitly encodes an EAN128 barcode using Set B

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.SetB(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128SETC(object data)
			{
/*
Explicitly encodes an EAN128 barcode using Set C

Parameters:
Text to encode (string)
Returns: Encoded scriptconvert string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.SetC(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128SETAHR(object data)
			{
/*
Explicitly encodes an EAN128 barcode using Code Set A Human Readable

Parameters:
Text to encode (string)
Returns: Encoded Human Readable string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.SetAHR(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128SETBHR(object data)
			{
/*
Explicitly encodes an EAN128 barcode using Code Set B Human Readable

Parameters:
Text to encode (string)
Returns: Encoded Human Readable string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.SetBHR(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
			public static object EAN128SETCHR(object data)
			{
/*
Explicitly encodes an EAN128 barcode using Code Set C Human Readable

Parameters:
Text to encode (string)
Returns: Encoded Human Readable string (string)
*/
				string encodedStr;
				object inData;
				if (!CurrentInstance.ProcessObject(data, CurrentInstance.IsInFunctionWizard, out inData))
					return inData;
				Alvitia.Barcodes.BarcodeEAN128 barcode = new Alvitia.Barcodes.BarcodeEAN128();
				encodedStr = barcode.SetCHR(inData.ToString());
				return CurrentInstance.CheckEncoded(encodedStr, barcode.getLastError());
			}
		}
	}
}
