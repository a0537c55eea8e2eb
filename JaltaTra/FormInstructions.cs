/*
 * Fills the instructions window's multiline text box with fixed help text when the form loads. The
 * text covers connecting, what the controls do, the three built-in sequence commands and the
 * sample sequence files. The Load handler is hooked up in the designer part, and it rebuilds the
 * whole text every time the form loads.
 */
using System;
using System.Windows.Forms;

namespace JaltaTra
{
    public partial class FormInstructions : Form
    {
        /// <summary>
        /// InitializeComponent must run first, because it creates txtInstruction and attaches
        /// FormInstructions_Load to the Load event.
        /// </summary>
        public FormInstructions()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the text by repeated +=. Every piece ends in "\r\n" because a multiline TextBox
        /// needs CR LF to start a new line, and "\t" indents the items in the connection list.
        /// </summary>
        private void FormInstructions_Load(object sender, EventArgs e)
        {
            // The first piece uses = rather than +=, so text from an earlier load is replaced
            // instead of added to.
            txtInstruction.Text  = "This program is intended as an example program for developers.\r\n";
            txtInstruction.Text += "Refer to your Valraren manual for specific remote commands for your device.\r\n";
            txtInstruction.Text += "\r\n";
            txtInstruction.Text += "Developed using \"Microsoft Visual C# 2010\"\r\n";
            txtInstruction.Text += "Microsoft .NET Framework 4.0 must be installed\r\n";
            txtInstruction.Text += "http://www.microsoft.com/en-us/download/details.aspx?id=24872\r\n";
            txtInstruction.Text += "IEEE-488 communication uses National Instruments GPIB interface NI-488.2\r\n";
            // Dash lines underline each section heading.
            txtInstruction.Text += "---------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n";
            txtInstruction.Text += "\r\n";
            txtInstruction.Text += "Communication\r\n";
            txtInstruction.Text += "---------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n";
            txtInstruction.Text += "Switch the controller to the Valraren command set.\r\n";
            txtInstruction.Text += "Connect to the Valraren controller using one of the communication types:\r\n";
            txtInstruction.Text += "\tEthernet\r\n";
            // The 8,N,1 framing listed here matches the cl_Com defaults (8 data bits, Parity.None,
            // StopBits.One). The baud rate is whatever the caller passes to the Library
            // constructor.
            txtInstruction.Text += "\tSerial (RS-232, 57600 baud, 8,N,1 echo off). Use Rescan to poll available COM Ports\r\n";
            txtInstruction.Text += "\tGPIB\r\n";
            txtInstruction.Text += "\r\n";
            txtInstruction.Text += "Functionality\r\n";
            txtInstruction.Text += "---------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n";
            txtInstruction.Text += "+ Use the Send Command feature to send a single command manually (Only active when connected).\r\n";
            txtInstruction.Text += "+ Use the Send Sequence feature to send a complete list of commands (Only active when connected).\r\n";
            txtInstruction.Text += "+ The Abort button will stop the Sequence after the current command is finished executing (Only active when running a Sequence).\r\n";
            txtInstruction.Text += "+ Select a command on the sequence list and use the move up or move down buttons to change the order\r\n";
            txtInstruction.Text += "+ Use File->Save Sequence to save the commands listed on the screen to a sequence text file.\r\n";
            txtInstruction.Text += "+ Use File->Load Sequence to load an existing sequence text file to the screen.\r\n";
            txtInstruction.Text += "+ Double-click on an individual command in the sequence list to remove it.\r\n";
            txtInstruction.Text += "\r\n";
            txtInstruction.Text += "Special Built-in Commands\r\n";
            txtInstruction.Text += "---------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n";
            // Library.Delay counts down hours, minutes and seconds, and Library.WaitForStableFlag
            // polls STABLE? until a hold time has passed, which matches the first two built-in
            // commands described here.
            txtInstruction.Text += "(1) Insert: Delay (~DELAY) is not a valid controller command, but a built-in routine to this program. Allows the sequence to pause for a user-settable amount of time.\r\n";
            txtInstruction.Text += "(2) Insert: Wait Stable (~WAIT STABLE) is not a valid controller command, but a built-in routine to this program.  Allows the sequence to pause until the controller returns it has gone stable at the setpoint.\r\n";
            txtInstruction.Text += "(3) Insert: Repeat (~REPEAT FROM N TIMES X) is not a valid controller command, but a built-in routine to this program.  Allows the sequence to repeat starting from sequence line N, X number of times.\r\n";
            txtInstruction.Text += "\r\n";
            txtInstruction.Text += "Notes\r\n";
            txtInstruction.Text += "---------------------------------------------------------------------------------------------------------------------------------------------------------------\r\n";
            txtInstruction.Text += "Two example sequence files are provided.\r\n";
            txtInstruction.Text += "(1) Example_Sequence_All_Cmds.txt : A sequence containing Valraren queries associated with the CPC6000 device.\r\n";
            txtInstruction.Text += "(2) Example_25%Points.txt : A sequence to run 25% points utilizing the special commands of ~DELAY and ~WAIT STABLE.\r\n";
        }
    }
}
