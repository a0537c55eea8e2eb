using System;
using System.Windows.Forms;

namespace JaltaTra
{
    public partial class dia_EnterValue : Form
    {
        /// <summary>
        /// A small dialog that returns its result through the shared Log object, in BufferDouble,
        /// rather than through a return value.
        /// </summary>
        public dia_EnterValue(Log LogObj)
        {
            InitializeComponent();
            log = LogObj;
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {  
            double value;

            // BufferDouble is written only when the text parses as a number. Input that does not
            // parse gets the marker when the dialog closes.
            if (txtInput.Text.Trim() != "" && double.TryParse(txtInput.Text, out value))
            {
                log.BufferDouble = value;
            }

            this.Close();
            this.Dispose();
        }

        private void txtInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnEnter_Click(null, null);
            }        
        }

        /// <summary>
        /// Closing the dialog stores the number in the box, or a fixed marker value when the box is
        /// empty or isn't a number, so the caller can tell that no number was entered.
        /// </summary>
        private void dia_EnterValue_FormClosing(object sender, FormClosingEventArgs e)
        {
            double value;
            if (!double.TryParse(txtInput.Text, out value))
            {
                log.BufferDouble = -9999999999.99;
            }
            else
            {
                log.BufferDouble = value;
            }
        }
    }
}
