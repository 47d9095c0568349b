/*
 * Gathers the settings for one barcode in a modal dialog. A host fills the type list with
 * AddBarcode, presets the choices through the properties, shows the form and, on OK, reads the
 * same properties back. Each property reads or writes its control directly. Enter and Esc press OK
 * and Cancel, which close the dialog through their DialogResult.
 */
using System;
using System.Windows.Forms;

namespace BarcodeAddin
{
	/// <summary>
	/// The Insert Barcode dialog that hosts older than Office 2007 use in place of the ribbon.
	/// </summary>
	public class FormInsert : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox cbBarcodeType;
		private System.Windows.Forms.TextBox tbData;
		private System.Windows.Forms.TextBox tbDataAddon;
		private System.Windows.Forms.CheckBox chkReadable;
		private System.Windows.Forms.CheckBox chkCheckDigit;
		private System.Windows.Forms.CheckBox chkMask;
		private System.Windows.Forms.ComboBox cbHeight;
		private System.Windows.Forms.ComboBox cbPointSize;
		private System.Windows.Forms.Button btOK;
		private System.Windows.Forms.Button btCancel;

		public FormInsert()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Adds a type to the list; the list keeps the order in which types are added.
		/// </summary>
		public void AddBarcode(string sName)
		{
			cbBarcodeType.Items.Add(sName);
		}

		/// <summary>
		/// A type that is not listed selects the first one.
		/// </summary>
		public string BarcodeType
		{
			get { return cbBarcodeType.Text; }
			set
			{
				// FindStringExact ignores case and gives -1 when no item matches, so the types
				// must be added before this is set. With an empty list n stays -1 and the
				// selection is cleared.
				int n = cbBarcodeType.FindStringExact(value);
				cbBarcodeType.SelectedIndex = (n == -1 && cbBarcodeType.Items.Count > 0) ? 0 : n;
			}
		}

		public bool HR
		{
			get { return chkReadable.Checked; }
			set { chkReadable.Checked = value; }
		}

		public bool CD
		{
			get { return chkCheckDigit.Checked; }
			set { chkCheckDigit.Checked = value; }
		}

		public bool Mask
		{
			get { return chkMask.Checked; }
			set { chkMask.Checked = value; }
		}

		/// <summary>
		/// 0 to 3 for Short, Regular, Mid and Tall.
		/// </summary>
		public int BCHeight
		{
			// Any value outside -1 to 3 makes the setter throw ArgumentOutOfRangeException. The
			// designer starts it at 1.
			get { return cbHeight.SelectedIndex; }
			set { cbHeight.SelectedIndex = value; }
		}

		public double BCSize
		{
			get { return Convert.ToDouble(cbPointSize.Text); }
			set { cbPointSize.Text = value.ToString(); }
		}

		public string Data
		{
			get { return tbData.Text; }
		}

		public string DataAddon
		{
			get { return tbDataAddon.Text; }
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.cbBarcodeType = new System.Windows.Forms.ComboBox();
			this.tbData = new System.Windows.Forms.TextBox();
			this.tbDataAddon = new System.Windows.Forms.TextBox();
			this.chkReadable = new System.Windows.Forms.CheckBox();
			this.chkCheckDigit = new System.Windows.Forms.CheckBox();
			this.chkMask = new System.Windows.Forms.CheckBox();
			this.cbHeight = new System.Windows.Forms.ComboBox();
			this.cbPointSize = new System.Windows.Forms.ComboBox();
			this.btOK = new System.Windows.Forms.Button();
			this.btCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "&Barcode Type:";
			// 
			// cbBarcodeType
			// 
			this.cbBarcodeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbBarcodeType.Location = new System.Drawing.Point(110, 12);
			this.cbBarcodeType.Name = "cbBarcodeType";
			this.cbBarcodeType.Size = new System.Drawing.Size(200, 21);
			this.cbBarcodeType.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(85, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "&Data to Encode:";
			// 
			// tbData
			// 
			this.tbData.Location = new System.Drawing.Point(110, 39);
			this.tbData.Name = "tbData";
			this.tbData.Size = new System.Drawing.Size(200, 20);
			this.tbData.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(85, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "2/5 Digit &Addon:";
			// 
			// tbDataAddon
			// 
			this.tbDataAddon.Location = new System.Drawing.Point(110, 65);
			this.tbDataAddon.MaxLength = 5;
			this.tbDataAddon.Name = "tbDataAddon";
			this.tbDataAddon.Size = new System.Drawing.Size(80, 20);
			this.tbDataAddon.TabIndex = 5;
			// 
			// chkReadable
			// 
			this.chkReadable.AutoSize = true;
			this.chkReadable.Location = new System.Drawing.Point(15, 95);
			this.chkReadable.Name = "chkReadable";
			this.chkReadable.Size = new System.Drawing.Size(110, 17);
			this.chkReadable.TabIndex = 6;
			this.chkReadable.Text = "Human Readable";
			this.chkReadable.UseVisualStyleBackColor = true;
			// 
			// chkCheckDigit
			// 
			this.chkCheckDigit.AutoSize = true;
			this.chkCheckDigit.Location = new System.Drawing.Point(130, 95);
			this.chkCheckDigit.Name = "chkCheckDigit";
			this.chkCheckDigit.Size = new System.Drawing.Size(81, 17);
			this.chkCheckDigit.TabIndex = 7;
			this.chkCheckDigit.Text = "Check Digit";
			this.chkCheckDigit.UseVisualStyleBackColor = true;
			// 
			// chkMask
			// 
			this.chkMask.AutoSize = true;
			this.chkMask.Location = new System.Drawing.Point(220, 95);
			this.chkMask.Name = "chkMask";
			this.chkMask.Size = new System.Drawing.Size(104, 17);
			this.chkMask.TabIndex = 8;
			this.chkMask.Text = "Mask Start/Stop";
			this.chkMask.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 125);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(41, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "&Height:";
			// 
			// cbHeight
			// 
			this.cbHeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbHeight.Items.AddRange(new object[] {
			"Short",
			"Regular",
			"Mid",
			"Tall"});
			this.cbHeight.Location = new System.Drawing.Point(60, 122);
			this.cbHeight.Name = "cbHeight";
			this.cbHeight.Size = new System.Drawing.Size(80, 21);
			this.cbHeight.TabIndex = 10;
			this.cbHeight.SelectedIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(160, 125);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(57, 13);
			this.label5.TabIndex = 11;
			this.label5.Text = "&Point Size:";
			// 
			// cbPointSize
			// 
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
			"42",
			"48",
			"72"});
			this.cbPointSize.Location = new System.Drawing.Point(225, 122);
			this.cbPointSize.Name = "cbPointSize";
			this.cbPointSize.Size = new System.Drawing.Size(50, 21);
			this.cbPointSize.TabIndex = 12;
			this.cbPointSize.Text = "12";
			// 
			// btOK
			// 
			this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btOK.Location = new System.Drawing.Point(154, 158);
			this.btOK.Name = "btOK";
			this.btOK.Size = new System.Drawing.Size(75, 23);
			this.btOK.TabIndex = 13;
			this.btOK.Text = "OK";
			this.btOK.UseVisualStyleBackColor = true;
			// 
			// btCancel
			// 
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Location = new System.Drawing.Point(235, 158);
			this.btCancel.Name = "btCancel";
			this.btCancel.Size = new System.Drawing.Size(75, 23);
			this.btCancel.TabIndex = 14;
			this.btCancel.Text = "Cancel";
			this.btCancel.UseVisualStyleBackColor = true;
			// 
			// FormInsert
			// 
			this.AcceptButton = this.btOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.ClientSize = new System.Drawing.Size(330, 195);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.cbBarcodeType);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tbData);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.tbDataAddon);
			this.Controls.Add(this.chkReadable);
			this.Controls.Add(this.chkCheckDigit);
			this.Controls.Add(this.chkMask);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cbHeight);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cbPointSize);
			this.Controls.Add(this.btOK);
			this.Controls.Add(this.btCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormInsert";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Insert Barcode";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
