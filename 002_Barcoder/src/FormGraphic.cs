/*
 * Edits the width, height and margin used for a barcode image, starting from values the caller
 * puts in the public fields before ShowDialog and reading them back after OK. Each box's
 * TextChanged handler parses straight into its field, and OK stays enabled only while all three
 * boxes parse as integers.
 */
using System;
using System.Windows.Forms;

namespace Barcoder
{
    public partial class FormGraphic : Form
    {
        /// <summary>
        /// Public so the caller can seed the defaults before showing the dialog and read the edited
        /// values after OK; the Load handler copies them into the text boxes.
        /// </summary>
        public int nWidth = 200;
        public int nHeight = 17;
        public int nMargin = 5;

        public FormGraphic()
        {
            InitializeComponent();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void FormGraphic_Load(object sender, EventArgs e)
        {
            tbWidth.Text = nWidth.ToString();
            tbHeight.Text = nHeight.ToString();
            tbMargin.Text = nMargin.ToString();
        }

        /// <summary>
        /// OK is enabled only while all three boxes hold numbers, so no field is read as 0.
        /// </summary>
        private bool allValid()
        {
            int n;
            return Int32.TryParse(tbWidth.Text, out n) && Int32.TryParse(tbHeight.Text, out n) && Int32.TryParse(tbMargin.Text, out n);
        }

        private void tbWidth_TextChanged(object sender, EventArgs e)
        {
            // TryParse writes 0 into nWidth when the text does not parse, so the field briefly
            // holds 0 while OK is disabled; the same holds for nHeight and nMargin in the next two
            // handlers.
            if (Int32.TryParse(tbWidth.Text, out nWidth))
            {
                btOK.Enabled = allValid();
            }
            else
            {
                btOK.Enabled = false;
            }
        }

        private void tbHeight_TextChanged(object sender, EventArgs e)
        {
            if (Int32.TryParse(tbHeight.Text, out nHeight))
            {
                btOK.Enabled = allValid();
            }
            else
            {
                btOK.Enabled = false;
            }
        }

        private void tbMargin_TextChanged(object sender, EventArgs e)
        {
            if (Int32.TryParse(tbMargin.Text, out nMargin))
            {
                btOK.Enabled = allValid();
            }
            else
            {
                btOK.Enabled = false;
            }
        }
    }
}
