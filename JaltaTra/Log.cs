/*
 * Collects program messages in one text box and carries flags and values other classes share
 * through its public fields, such as Error and BufferDouble.
 */
using System.Drawing;
using System.Windows.Forms;

namespace JaltaTra
{
    public class Log
    {
        public TextBox txtBox;
        public string Label;
        public bool Error;
        public double BufferDouble;
        public int xNextGraphPosition;
        public int xGraphPositionIncr;
        public int yNextGraphPosition;
        public int yGraphPositionIncr;

        public Log(TextBox TextBoxObj)
        {
            txtBox = TextBoxObj;
            Label = "";
            Error = false;
            BufferDouble = 0;
            yNextGraphPosition = 75;
            xNextGraphPosition = 480;
            yGraphPositionIncr = 25;
            xGraphPositionIncr = 15;
            txtBox.Font = new Font("Consolas", 9.75F);
            txtBox.ScrollBars = ScrollBars.Vertical;
        }

        /// <summary>
        /// Appends one line, prefixed by Label when it is not empty, scrolls to the end, and runs
        /// DoEvents so the line appears during long operations.
        /// </summary>
        public void Post(string Text)
        {
            if (Label == "")
            {
                txtBox.Text += Text + "\r\n";
            }
            else
            {
                txtBox.Text += Label + " " + Text + "\r\n";
            }

            txtBox.SelectionStart = txtBox.Text.Length;
            txtBox.ScrollToCaret();
            Application.DoEvents();
        }
    }
}
