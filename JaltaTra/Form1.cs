/*
 * Provides the main window for talking to an instrument over serial, GPIB or Ethernet and for
 * building and running numbered command sequences. The radio handlers pick the connection type,
 * Connect builds a Valraren_Device from the panel fields and checks it with *IDN?, and single
 * commands or the lines of listBoxSeq are then passed to its Talk method. Each list entry is held
 * as "n: command"; RemoveIndex, AddIndex, GetIndex and RedoIndexes strip and rebuild those
 * prefixes, and iSeqListCount gives the number for the next line. Running a sequence handles lines
 * starting with ~REPEAT FROM, ~DELAY and ~WAIT STABLE locally and sends every other line to the
 * device, with iSeqLocation as the shared step position that Abort and Disconnect push past the
 * end. Sequences are saved and loaded as plain text, one command per line.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.IO.Ports;
using System.Threading;
using System.Net;
using System.Text.RegularExpressions;


namespace JaltaTra
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds one parsed ~REPEAT line: iSeqLocation is the list index of the repeat line itself,
        /// iStartIndex the 0-based index to jump back to, iTimes the number of jumps allowed and
        /// iTimesRunSoFar the jumps taken in the current round.
        /// </summary>
        private class cRepeat
        {
            public cRepeat(int location, int start, int times)
            {
                iStartIndex = start;
                iSeqLocation = location;
                iTimes = times;
                // The count begins at zero, so the first arrival at the repeat line counts as jump
                // 1; btnSendSeq_Click puts it back to zero when the jumps are used up.
                iTimesRunSoFar = 0;
            }

            public int iSeqLocation { get; set; }
            public int iStartIndex { get; set; }
            public int iTimes { get; set; }
            public int iTimesRunSoFar { get; set; }
        }

        /// <summary>
        /// Created in Form1_Load from txtLog and passed to the device by ref; the insert dialogs
        /// are given it too, and their entered number is read back from its BufferDouble.
        /// </summary>
        private Log log = null;
        /// <summary>
        /// Null whenever no link is open; set by Connect and cleared by Disconnect or a failed
        /// *IDN? check.
        /// </summary>
        private Valraren_Device instrument = null;
        /// <summary>
        /// Set only by the three radio handlers and read when Connect builds the device.
        /// </summary>
        private eConnectionType comType;
        /// <summary>
        /// Line count as the numbering sees it; each new line gets iSeqListCount + 1 as its prefix,
        /// and removals, clears and loads bring it back in line with the list.
        /// </summary>
        private int iSeqListCount = 0;
        /// <summary>
        /// 0-based index of the step btnSendSeq_Click is running; Abort and Disconnect set it to
        /// the item count so the run loop stops.
        /// </summary>
        private int iSeqLocation = 0;
        /// <summary>
        /// Reply to the last failed ERROR? check from btnSend_Click, shown and emptied by
        /// pictureError_Click.
        /// </summary>
        private string sErrorText = "";

        public Form1()
        {
            // Fixing the culture before any control exists makes number parsing and ToString use a
            // period as decimal mark, which the ~DELAY values and the dialog numbers written into
            // list lines rely on.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

            InitializeComponent();
        }

        /// <summary>
        /// Uses the outer form height, not ClientSize; for a form 690 pixels tall, floor(125.0 /
        /// 575 * 690) = 150, so the log becomes 150 pixels high, growing upward from the bottom
        /// edge it is docked to.
        /// </summary>
        private void Form1_Resize(Object sender, EventArgs e)
        {
            // The log keeps the designer's proportion: a form height of 575 gives 125, the
            // designer height of txtLog.
            txtLog.Height = Convert.ToInt32 (Math.Floor(125.0 / 575 * this.Height));
        }

        /// <summary>
        /// Called from Form1_Load as well as by the button, so the port list is filled at startup.
        /// </summary>
        private void btnRescan_Click(object sender, EventArgs e)
        {
            //
            //  Scan through the ports in the system and add them to the dropdown menu
            //  The first port to show up will be taken as the default, the rest of the ports follow
            //  in increasing numeric value
            //
            string[] serialArray;
            string tempString;
            bool setDefault = true;


            serialArray = SerialPort.GetPortNames();
            // Old entries are dropped first so a rescan lists only the ports reported now.
            comboComPort.Items.Clear();

            //
            //  Put the ports into order
            //
            bool bChanged;
            int iPrevious, iNext;
            // Bubble sort: each pass swaps neighbours that are out of order, and passes repeat
            // until one makes no swap. Example: COM3, COM12, COM1 becomes COM3, COM1, COM12 after
            // pass one, COM1, COM3, COM12 after pass two, and pass three changes nothing.
            do
            {
                bChanged = false;
                // Ports are ordered by the number that ends each name, so COM12 sorts after COM3.
                // A name that doesn't end in a number counts as 0.
                for (int i = 1; i < serialArray.Length; i++)
                {
                    int.TryParse(Regex.Match(serialArray[i - 1], "[0-9]+$").Value, out iPrevious);
                    int.TryParse(Regex.Match(serialArray[i], "[0-9]+$").Value, out iNext);
                    if (iPrevious > iNext)
                    {
                        tempString = serialArray[i - 1];
                        serialArray[i - 1] = serialArray[i];
                        serialArray[i] = tempString;
                        bChanged = true;
                    }
                }
            }
            while (bChanged);

            //
            //  Display the ports on this computer
            //
            for (int i = 0; i < serialArray.Length; i++)
            {
                // After sorting, the lowest-numbered port becomes the selected text.
                if (setDefault)
                {
                    comboComPort.Text = serialArray[i];
                    setDefault = false;
                }
                comboComPort.Items.Add (serialArray[i]);
            }
        }

        /// <summary>
        /// The button caption doubles as the connection state: "Connect" opens and tests a link,
        /// "Disconnect" closes it. txtSend_KeyPress reads the same caption.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            string sResult;
            if (btnConnect.Text == "Connect")
            {
                // Every field is parsed here whatever the connection type, so baud, address, port
                // and IP must each hold a valid value even when their box is disabled;
                // Convert.ToInt32 and IPAddress.Parse throw otherwise.
                if (instrument == null)
                {
                    instrument = new Valraren_Device(ref log, comType, comboComPort.Text.Trim(), Convert.ToInt32(comboBaud.Text.Trim()),
                                             Convert.ToInt32(txtAddress.Text.Trim()), IPAddress.Parse(txtIP.Text.Trim()), Convert.ToInt32(txtPort.Text.Trim()));
                }

                btnConnect.Text = "Disconnect";

                // *IDN? is the standard identification query; any non-blank reply counts as a
                // working link.
                sResult = instrument.Talk("*IDN?", true);

                if (sResult.Trim() == "")
                {
                    log.Post("Communication problem. Did not respond to *IDN?");
                    btnConnect.Text = "Connect";
                    btnSend.Enabled = false;
                    btnSendSeq.Enabled = false;
                    // Closing errors are ignored so the form always returns to the disconnected
                    // state, and instrument is nulled so the next Connect builds a fresh device.
                    try
                    {
                        instrument.EndTalk();
                    }
                    catch
                    {
                        //
                        //  nothing
                        //
                    }
                    instrument = null;
                }
                else
                {
                    // The send buttons are enabled only here, so commands can be sent only after
                    // the device has answered.
                    log.Post("Communication connected successfully.");
                    btnSend.Enabled = true;
                    btnSendSeq.Enabled = true;
                    txtSend.Focus();
                }
                
            }
            else
            {
                btnConnect.Text = "Connect";
                btnSend.Enabled = false;
                btnSendSeq.Enabled = false;
                // Stops a running sequence as Abort does, before its next step needs the device.
                iSeqLocation = listBoxSeq.Items.Count;
                // Closing errors are ignored; instrument is set to null either way.
                try
                {
                    instrument.EndTalk();
                }
                catch
                {
                    //
                    //  nothing here
                    //
                }
                instrument = null;
            }
        }

      
        /// <summary>
        /// Each radio handler runs both for the button being cleared and the one being set; the
        /// Checked test lets only the newly chosen type update comType and enable its own fields.
        /// </summary>
        private void radioSerial_CheckedChanged(object sender, EventArgs e)
        {
            if (radioSerial.Checked)
            {
                comType = eConnectionType.CT_SERIAL;
                comboComPort.Enabled = true;
                btnRescan.Enabled = true;
                txtAddress.Enabled = false;
                txtIP.Enabled = false;
                txtPort.Enabled = false;
            }
        }

        /// <summary>
        /// Same pattern as the serial handler; GPIB uses only the address box.
        /// </summary>
        private void radioGPIB_CheckedChanged(object sender, EventArgs e)
        {
            if (radioGPIB.Checked)
            {
                comType = eConnectionType.CT_GPIB;
                comboComPort.Enabled = false;
                btnRescan.Enabled = false;
                txtAddress.Enabled = true;
                txtIP.Enabled = false;
                txtPort.Enabled = false;
            }
        }

        /// <summary>
        /// Same pattern again; Ethernet uses only the IP and port boxes.
        /// </summary>
        private void radioEthernet_CheckedChanged(object sender, EventArgs e)
        {
            if (radioEthernet.Checked)
            {
                comType = eConnectionType.CT_ETHERNET;
                comboComPort.Enabled = false;
                btnRescan.Enabled = false;
                txtAddress.Enabled = false;
                txtIP.Enabled = true;
                txtPort.Enabled = true;
            }
        }


        /// <summary>
        /// Checking radioSerial fires its handler, so serial is the starting type. The log is
        /// created before anything can post to it, the rescan fills the port list, and the baud
        /// choices are added afterwards while the designer text 57600 stays as the starting baud.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            radioSerial.Checked = true;
            log = new Log(txtLog);
            btnRescan_Click(sender, e);
            comboBaud.Items.Add("9600");
            comboBaud.Items.Add("19200");
            comboBaud.Items.Add("38400");
            comboBaud.Items.Add("57600");
            comboBaud.Items.Add("115200");



        }

        /// <summary>
        /// Sends the trimmed text once and, when error checking is on, judges the result: text
        /// containing ? is treated as a query and judged by its own reply, anything else is
        /// followed by an ERROR? query.
        /// </summary>
        private void btnSend_Click(object sender, EventArgs e)
       {
            string s = "";

            if (txtSend.Text.Trim() != "")
            {
                s = instrument.Talk(txtSend.Text.Trim(), true);
                if (chkErrorChecking.Checked)
                {
                    if (txtSend.Text.Trim().Contains("?"))
                    {
                        //  We received a query. Results end in a "?", unless there was an error
                        if (s.Length > 0)
                        {
                            // Only the first character is tested. This branch does not store
                            // sErrorText, so clicking the icon afterwards asks the device again.
                            if (s.Substring(0, 1) == "E")
                            {
                                pictureError.Visible = true;
                            }
                            else
                            {
                                pictureError.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        //  We received a control, check for errors
                        s = instrument.Talk("ERROR?", true);
                        // A reply containing NO ERROR clears the icon and the stored text; any
                        // other non-empty reply is kept in sErrorText for the icon's click. An
                        // empty reply leaves the icon as it was.
                        if (s.Length > 0)
                        {
                            if (s.Contains("NO ERROR"))
                            {
                                pictureError.Visible = false;
                                sErrorText = "";
                            }
                            else
                            {
                                pictureError.Visible = true;
                                sErrorText = s;
                            }
                        }
                    }
                }
            }

            // The box is emptied after every click, even when nothing was sent.
            txtSend.Text = "";
        }

        /// <summary>
        /// instrument is null when no link is open; the catch absorbs that exception as well as any
        /// closing error.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                instrument.EndTalk();
            }
            catch
            {
                //
                //  Nothing here.
                //
            }
               
            // Killing the process ends it at once, without the usual form closing events.
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Runs in two passes: first every well-formed ~REPEAT line is parsed into a cRepeat, then
        /// the list is walked step by step through iSeqLocation, which repeat lines may move back.
        /// </summary>
        private void btnSendSeq_Click(object sender, EventArgs e)
        {
            String sLine = "";
            List<cRepeat> cRepeatIndexes = new List<cRepeat>();
            int iVal, iTimes;


            //
            //  Find any repeat commands and store them
            //
            for (int i = 0; i < listBoxSeq.Items.Count; i++)
            {
                // Lines are upper-cased and stripped of their n: prefix before matching, and that
                // same upper-cased text is what the second pass sends to the device.
                sLine = RemoveIndex(listBoxSeq.Items[i].ToString().ToUpper().Trim()).Trim();
                if (sLine.StartsWith("~REPEAT FROM ") && sLine.Contains("TIMES"))
                {
                    // Cutting 12 characters leaves the text after ~REPEAT FROM with a leading
                    // space. Example: "~REPEAT FROM 2 TIMES 3" becomes " 2 TIMES 3", and splitting
                    // on TIMES gives "2 " and " 3", parsed as start 2 and 3 jumps.
                    sLine = sLine.Substring(12, sLine.Length - 12);
                    string[] sArray = sLine.Trim().Split(new string[] { "TIMES" }, StringSplitOptions.None);
                    if (int.TryParse(sArray[0].Trim(), out iVal) && iVal > 0 && int.TryParse(sArray[1].Trim(), out iTimes))
                    {
                        // The user enters 1-based line numbers, and this stores the start as
                        // 0-based. Lines whose numbers don't parse, or start below 1, are not stored.
                        cRepeatIndexes.Add(new cRepeat(i, iVal - 1, iTimes));
                    }
                }
            }


            //
            //  Go through the entire sequence.
            //
            iSeqLocation = 0;
            // Items.Count and iSeqLocation are read again on each pass, so setting iSeqLocation to
            // the count from Abort or Disconnect ends the loop after the current step.
            while (iSeqLocation < listBoxSeq.Items.Count)
            {
                btnAbort.Enabled = true;
                sLine = RemoveIndex(listBoxSeq.Items[iSeqLocation].ToString().ToUpper().Trim()).Trim();
                if (sLine.StartsWith("~REPEAT FROM "))
                {
                    //
                    //  Locate the repeat command at this index in the structure
                    //
                    int j = 0;
                    for (; j < cRepeatIndexes.Count; j++)
                    {
                        // Repeats are matched by the list index of their own line, recorded in the
                        // first pass.
                        if (iSeqLocation == cRepeatIndexes[j].iSeqLocation) break;
                    }

                    // A ~REPEAT line that the scan above did not store is skipped.
                    if (j == cRepeatIndexes.Count)
                    {
                        log.Post((iSeqLocation + 1).ToString() + ": Invalid ~REPEAT command");
                    }
                    else
                    {
                        cRepeatIndexes[j].iTimesRunSoFar++;
                        if (cRepeatIndexes[j].iTimesRunSoFar <= cRepeatIndexes[j].iTimes)
                        {
                            log.Post((iSeqLocation + 1).ToString() + ": Repeating back to command " + (cRepeatIndexes[j].iStartIndex + 1).ToString() + ", time # " + cRepeatIndexes[j].iTimesRunSoFar.ToString());
                            // Set one below the target because the loop adds one at the bottom;
                            // start index 1 gives 0 here and 1 on the next pass.
                            iSeqLocation = cRepeatIndexes[j].iStartIndex - 1;
                        }
                        else
                        {
                            log.Post((iSeqLocation + 1).ToString() + ": Completed repeating from command " + (cRepeatIndexes[j].iSeqLocation + 1).ToString() + " back to " + (cRepeatIndexes[j].iStartIndex + 1).ToString());
                            // Resetting lets an enclosing repeat run this inner one again in full.
                            cRepeatIndexes[j].iTimesRunSoFar = 0;
                        }
                    }
                }
                else if (sLine.StartsWith("~DELAY "))
                {
                    // Splitting "~DELAY 2.5" on spaces gives "~DELAY" and "2.5"; rounding away
                    // from zero then turns 2.5 into 3 and 0.4 into 0.
                    string[] a = sLine.Split(' ');
                    if (a.Length > 1)
                    {
                        // Insert Delay writes any number; Library.Delay takes whole seconds.
                        if (Convert.ToDouble(a[1]) >= 0)
                        {
                            instrument.Delay(0, 0, (int)Math.Round(Convert.ToDouble(a[1]), MidpointRounding.AwayFromZero), true);
                        }
                        else log.Post((iSeqLocation + 1).ToString() + ": Invalid ~DELAY command. Delay must be >= 0");
                    }
                    else log.Post("Invalid ~DELAY command");
                }
                else if (sLine.StartsWith("~WAIT STABLE"))
                {
                    // The returned value is logged as the time to stability when it is at most
                    // 240, matching the 240 passed in; a larger value is reported as never stable.
                    double d = instrument.WaitForStableFlag(0.0, 240, true);
                    if (d <= 240)
                    {
                        log.Post((iSeqLocation + 1).ToString() + ": Instrument went stable after " + d.ToString("F6") + " seconds");
                    }
                    else
                    {
                        log.Post((iSeqLocation + 1).ToString() + ": Instrument never went stable. Took longer than 240 seconds");
                    }
                }
                else
                {
                    // Every line that is not a ~ step goes to the device together with its line
                    // number.
                    instrument.Talk(sLine, true, iSeqLocation + 1);   // line enumeration: start at 1
                }
                // Sleep(0) gives up the rest of the thread's time slice between steps.
                Thread.Sleep(0);
                iSeqLocation++;
            }

            // Abort is disabled once the loop has ended, whether the run finished or was stopped.
            if (iSeqLocation >= listBoxSeq.Items.Count)
            {
                btnAbort.Enabled = false;
            }
        }

        /// <summary>
        /// The while loop in btnSendSeq_Click exits once iSeqLocation is not below the item count.
        /// </summary>
        private void btnAbort_Click(object sender, EventArgs e)
        {
            iSeqLocation = listBoxSeq.Items.Count;
        }


        //---------------------------------------------------------------------------------
        //
        //
        //      Use these references to assist in reading / writing files:
        //              https://msdn.microsoft.com/en-us/library/system.io.streamreader(v=vs.110).aspx
        //              https://msdn.microsoft.com/en-us/library/system.io.file.createtext(v=vs.110).aspx
        //
        //
        //---------------------------------------------------------------------------------
        private void loadStoredSequenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            //  Open a file and read it out to the screen
            //
            openFileDialog1.Multiselect = false;
            // FilterIndex counts from 1, so the *.txt filter is preselected.
            openFileDialog1.Filter = "Sequence File (*.txt)| *.txt|All Files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Multiselect = false;

            DialogResult dlgResult = openFileDialog1.ShowDialog();
            if (dlgResult == DialogResult.OK)
            {
                string sFile = openFileDialog1.FileName;

                System.IO.StreamReader sr = new System.IO.StreamReader(sFile);

                string sReadIn = sr.ReadLine();
                // An empty file leaves the current list untouched and only logs a message.
                if (sReadIn != null)
                {
                    // The old list and numbering are replaced; each file line is trimmed and given
                    // the next number, so a saved file loads back as "1: ...", "2: ..." in order.
                    listBoxSeq.Items.Clear();
                    iSeqListCount = 0;
                    log.Post("Read out the file: " + sFile);
                    do
                    {
                        listBoxSeq.Items.Add((iSeqListCount + 1).ToString() + ": " + sReadIn.Trim());
                        iSeqListCount++;
                        sReadIn = sr.ReadLine();
                    }
                    while (sReadIn != null);
                }
                else
                {
                    log.Post("Unable to read out the selected file.");
                }
                sr.Close();
            }
   
        }

        private void saveStoredSequenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //
            //  Create a new text file and write the commands
            //
            SaveFileDialog fileDlg = new SaveFileDialog();

            fileDlg.Filter = "Sequence File |*.txt";
            fileDlg.Title = "Save a sequence file as text";
            // The dialog result is not checked; cancelling leaves FileName empty on this new
            // dialog, which the next test catches.
            fileDlg.ShowDialog();

            if (fileDlg.FileName != "")
            {
                string sFile = fileDlg.FileName;

                // CreateText replaces any existing file of that name.
                using (System.IO.StreamWriter sw = System.IO.File.CreateText(sFile))
                {
                    for (int i = 0; i < listBoxSeq.Items.Count; i++)
                    {
                        // RemoveIndex keeps the space after the colon, so each saved line starts
                        // with a space. Loading trims it and adds the "n: " prefix.
                        sw.WriteLine(RemoveIndex(listBoxSeq.Items[i].ToString()));
                    }
                }

                log.Post("Created the file: " + sFile);
            }
        }

        /// <summary>
        /// Each click opens a further non-modal window; a failure to create it is shown in a
        /// message box.
        /// </summary>
        private void instructionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormInstructions formInstructions = new FormInstructions();
                formInstructions.Show();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.Trim(), "Exception caught", MessageBoxButtons.OK, MessageBoxIcon.Stop );
            }


        }

        /// <summary>
        /// Works like the instructions item, for the about window.
        /// </summary>
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FormAbout formAbout = new FormAbout();
                formAbout.Show();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.Trim(), "Exception caught", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void txtSend_KeyPress(object sender, KeyPressEventArgs e)
        {
            //
            //  Hit the enter key (= carriage return)
            //
            if (e.KeyChar == '\r')
            {
                // Enter sends only while connected, judged by the caption set in btnConnect_Click,
                // so btnSend_Click is not reached while instrument is null.
                if (btnConnect.Text == "Disconnect")
                {
                    btnSend_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// The typed text is appended with the next number and stays in the box; TopIndex scrolls
        /// the list so the new last line is visible.
        /// </summary>
        private void btnAddToList_Click(object sender, EventArgs e)
        {
            listBoxSeq.Items.Add((iSeqListCount + 1).ToString() + ": " + txtSend.Text.Trim());
            iSeqListCount++;
            listBoxSeq.TopIndex = listBoxSeq.Items.Count - 1;
        }

        private void btnRemoveLastFromList_Click(object sender, EventArgs e)
        {
           
            // Acts only on a non-empty list; the count is set to the items left, so the next added
            // line gets the freed number.
            if (listBoxSeq.Items.Count-1 >= 0)
            {
               listBoxSeq.Items.RemoveAt(listBoxSeq.Items.Count-1);
               iSeqListCount = listBoxSeq.Items.Count;
               listBoxSeq.TopIndex = listBoxSeq.Items.Count - 1;
            }
        }

        private void listBoxSeq_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // IndexFromPoint gives NoMatches when the click falls below the last item.
            int index = listBoxSeq.IndexFromPoint(e.Location);
            if (index != ListBox.NoMatches)
            {
                DialogResult dlgResult = MessageBox.Show("Remove the command \"" + listBoxSeq.Items[index].ToString().Trim() + "\" from the sequence?", "Remove at index " + index.ToString(), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dlgResult == DialogResult.Yes)
                {
                    listBoxSeq.Items.RemoveAt(index);
                    RedoIndexes();
                    iSeqListCount = listBoxSeq.Items.Count;
                }
            }
        }

        private void btnMoveUp_Click(object sender, EventArgs e)
        {
            try
            {
                string s1 = "";
                string s2 = "";
                int i1 = 0;
                int i2 = 0;

                //
                //  Get the currently highlighted item and the item above it and switch them
                //
                if (listBoxSeq.SelectedIndex != 0 && listBoxSeq.SelectedIndex != -1)
                {
                    i1 = GetIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex].ToString());
                    s1 = RemoveIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex].ToString()).Trim();
                    i2 = GetIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex-1].ToString());
                    s2 = RemoveIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex-1].ToString()).Trim();

                    // AddIndex leaves out the prefix when GetIndex returned 0 or less, that is
                    // when the part before the colon did not parse.
                    listBoxSeq.Items[listBoxSeq.SelectedIndex] = AddIndex(i1, s2);
                    listBoxSeq.Items[listBoxSeq.SelectedIndex-1] = AddIndex(i2, s1);

                    listBoxSeq.SelectedIndex = (listBoxSeq.SelectedIndex - 1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to move line up:\r\n" + ex.Message.Trim(), "Error moving", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Mirror of btnMoveUp_Click, swapping with the line below; the last line or no selection
        /// does nothing.
        /// </summary>
        private void btnMoveDown_Click(object sender, EventArgs e)
        {
            try 
            {
                string s1 = "";
                string s2 = "";
                int i1 = 0;
                int i2 = 0;

                //
                //  Get the currently highlighted item and the item below it and switch them
                //
                if (listBoxSeq.SelectedIndex != listBoxSeq.Items.Count - 1 && listBoxSeq.SelectedIndex != -1)
                {
                    i1 = GetIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex + 1].ToString());
                    s1 = RemoveIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex+1].ToString()).Trim();
                    i2 = GetIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex].ToString());
                    s2 = RemoveIndex(listBoxSeq.Items[listBoxSeq.SelectedIndex].ToString()).Trim();

                    listBoxSeq.Items[listBoxSeq.SelectedIndex] = AddIndex(i2, s1);
                    listBoxSeq.Items[listBoxSeq.SelectedIndex+1] = AddIndex(i1, s2);

                    listBoxSeq.SelectedIndex = (listBoxSeq.SelectedIndex + 1);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to move line down:\r\n" + ex.Message.Trim(), "Error moving", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// The number the dialog leaves in log.BufferDouble is appended as a ~DELAY line unless it
        /// equals the compared value, in which case nothing is added. It is written with ToString
        /// under the en-US culture, so 2.5 gives "~DELAY 2.5".
        /// </summary>
        private void btnInsertDelay_Click(object sender, EventArgs e)
        {
            dia_EnterValue dia = new dia_EnterValue(log);
            dia.Text = "Enter the number of seconds to delay";
            dia.ShowDialog();
            if (log.BufferDouble != -9999999999.99)
            {
                listBoxSeq.Items.Add((iSeqListCount + 1).ToString() + ": ~DELAY " + log.BufferDouble.ToString());
                iSeqListCount++;
            }
        }

        /// <summary>
        /// Always appended at the end of the list, with no dialog.
        /// </summary>
        private void btnInsertWaitStable_Click(object sender, EventArgs e)
        {
            listBoxSeq.Items.Add((iSeqListCount + 1).ToString() + ": " + "~WAIT STABLE");
            iSeqListCount++;
        }

        /// <summary>
        /// Asks for two numbers through the same dialog and appends "~REPEAT FROM start TIMES n".
        /// Example: with 5 lines, start 2 and times 3 give "6: ~REPEAT FROM 2 TIMES 3".
        /// </summary>
        private void btnInsertRepeatFromTimesN_Click(object sender, EventArgs e)
        {
            if (iSeqListCount > 0)
            {
                dia_EnterValue dia = new dia_EnterValue(log);
                dia.Text = "Enter the starting line number to repeat from (1 to " + iSeqListCount.ToString() + ")";
                dia.ShowDialog();
                if (log.BufferDouble != -9999999999.99)
                {
                    int iVal;
                    // Parsing the double's text as an int rejects fractions: 2.5 prints as "2.5"
                    // and fails, while 2 prints as "2" and passes.
                    if (int.TryParse(log.BufferDouble.ToString(), out iVal))
                    {
                        // The start must name an existing line, from 1 to iSeqListCount.
                        if (iVal > 0 && iVal <= iSeqListCount)
                        {
                            dia = new dia_EnterValue(log);
                            dia.Text = "Enter the number of times to repeat";
                            dia.ShowDialog();
                            if (log.BufferDouble != -9999999999.99)
                            {
                                int iTimes;
                                if (int.TryParse(log.BufferDouble.ToString(), out iTimes))
                                {
                                    // Zero is accepted; such a repeat line is passed once without
                                    // jumping.
                                    if (iTimes >= 0)
                                    {
                                        listBoxSeq.Items.Add((iSeqListCount + 1).ToString() + ": ~REPEAT FROM " + iVal.ToString() + 
                                                                " TIMES " + iTimes.ToString());
                                        iSeqListCount++;
                                    }
                                    else
                                    {
                                        MessageBox.Show("Number of times to repeat must be greater or equal to 0.\r\nPlease try again", "Invalid number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("Unable to parse the value: " + log.BufferDouble.ToString() + ".\r\nPlease try again", "Invalid sequence index", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }

                        }
                        else
                        {
                            MessageBox.Show("Starting sequence index must be between 1 and " + iSeqListCount.ToString() +".\r\nPlease try again", "Invalid sequence index", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Unable to parse the value: " + log.BufferDouble.ToString() + ".\r\nPlease try again", "Invalid sequence index", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            else
            {
                MessageBox.Show("Please enter a sequence before adding a repeat command", "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = MessageBox.Show("Are you sure you want to clear the entire sequence list?", "Clear List", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgResult == DialogResult.Yes)
            {
                // Numbering restarts at 1 for the next added line.
                listBoxSeq.Items.Clear();
                iSeqListCount = 0;
            }
        }

        /// <summary>
        /// With no stored text the device is asked with ERROR?; otherwise the stored reply from
        /// btnSend_Click is shown and then cleared. In both cases the icon is hidden.
        /// </summary>
        private void pictureError_Click(object sender, EventArgs e)
        {
            if (sErrorText.Trim() == "")
            {
                // After a disconnect there is no device to ask.
                string s = instrument != null ? instrument.Talk("ERROR?", false) : "";
                MessageBox.Show("Error caught: \r\n" + s);
            }
            else
            {
                MessageBox.Show("Error caught: \r\n" + sErrorText);
                sErrorText = "";
            }
            pictureError.Visible = false;
        }
        
        //-------------------------------------------------
        //  REMOVE INDEX
        //------------------------------------------
        private string RemoveIndex(string sCurrent)
        {
            string sNewString = "";

            // Everything before the first colon is treated as the index. The pieces after it are
            // joined back together with the colons between them. Example: "4: ~DELAY 5" gives "
            // ~DELAY 5", with the leading space kept, and "2: SOUR:PRES 10" gives " SOUR:PRES 10".
            for (int i = 0; i < sCurrent.Trim().Split(':').Length; i++)    
            {
                //
                //  Only the value after the colon, not the very first element
                //
                if (i > 0) 
                {
                    if (i > 1) sNewString += ":";
                    sNewString += sCurrent.Trim().Split(':')[i];
                }
            }
            // Text with no colon splits into a single piece, so the loop adds nothing and the
            // result is empty.
            return sNewString;
        }
        //-------------------------------------------------
        //  ADD INDEX
        //------------------------------------------
        private string AddIndex(int iIndex, string sCurrent)
        {
            // An index of 0 or less returns the text with no prefix; 3 and "A" give "3: A".
            string sNewString = sCurrent;

            if (iIndex > 0) sNewString = iIndex.ToString() + ": " + sNewString;

            return sNewString;
        }
        //-------------------------------------------------
        //  GET INDEX
        //------------------------------------------
        private int GetIndex(string sCurrent)
        {
            // Returns -1 only for blank input; otherwise TryParse overwrites iRet, giving 0 when
            // the part before the first colon is not a number, as in "X: Y".
            int iRet = -1;

            if (sCurrent.Trim().Length > 0)
            {
                if (sCurrent.Trim().Split(':').Length > 0)
                {
                    int.TryParse(sCurrent.Trim().Split(':')[0], out iRet);
                }
            }

            return iRet;
        }
        //-------------------------------------------------
        //  REDO INDEXES
        //------------------------------------------
        private void RedoIndexes()
        {
            // Rebuilds every entry as "n: command", numbered from 1 in list order, whatever
            // numbers the entries had before.
            List<string> sList = new List<string>();
            
            //
            //  Store all the commands with their indexes
            //
            for (int i = 0; i < listBoxSeq.Items.Count; i++)
            {
                sList.Add(RemoveIndex(listBoxSeq.Items[i].ToString()).Trim());
            }

            //
            //  Clear the table and re-display the string commands with their new indexes
            //
            listBoxSeq.Items.Clear();
            for (int i = 0; i < sList.Count; i++)
            {
                listBoxSeq.Items.Add((i+1).ToString() + ": " + sList[i]);
            }
        }
    }
}
