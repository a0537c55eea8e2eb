/*
 * Drives one instrument over GPIB, Ethernet or serial, with the type chosen once in the
 * constructor, and adds pressure unit conversion and two blocking waits. Every exchange runs talk,
 * then main_talk, then open(). open() builds the connection only while its handle is null, so the
 * first command connects and later ones reuse it until close() releases it. main_talk treats any
 * command containing "?" as a query and reads one reply, and talk trims the line ending and can
 * post the exchange to the shared Log. Many failures are posted to the Log with its Error flag
 * set, while main_talk logs timeouts and shows a message box for other errors.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.NI4882;
using System.IO.Ports;
using System.Windows.Forms;
using System.Net.Sockets;
using System.IO;
using System.Net;
using System.Threading;
using System.Drawing;

namespace JaltaTra
{
    class Library
    {
        /// <summary>
        /// Shared with the caller. Post writes to its text box, and Error is raised here when
        /// opening, closing, converting or delaying fails, so the caller checks it after a call.
        /// </summary>
        private Log log;
        /// <summary>
        /// Builds only the settings object for the chosen type and leaves the other two null. Any
        /// type that is not GPIB or Ethernet is treated as serial. No connection is made here; the
        /// first open(), normally reached through talk, makes it.
        /// </summary>
        public Library(ref Log LogObj, eConnectionType ConnectionType, string comPort, int baudrate, int IEEEaddress, IPAddress IPaddress, int PortNumber)
        {
            log = LogObj;
            comType = ConnectionType;

            if (ConnectionType == eConnectionType.CT_GPIB)
            {
                GpibCom = new cl_Gpib(IEEEaddress);
            }
            else if (ConnectionType == eConnectionType.CT_ETHERNET)
            {
                EthernetCom = new cl_Ethernet(IPaddress, PortNumber);
            }
            else
            {
                Com = new cl_Com(comPort, baudrate);
            }
        }

        /// <summary>
        /// Sets up the connection for comType only when it does not exist yet, which is why
        /// main_talk can call it before every command. Exceptions are caught, logged and flag
        /// Error, so callers see a failure only through the Log.
        /// </summary>
        public void open()
        {
            try
            {
                //Set up the specific communication type
                if (comType == eConnectionType.CT_GPIB)
                {
                    if (GpibDevice == null)
                    {
                        // Uses board 0 at the configured primary address. Convert.ToByte throws
                        // for addresses outside 0 to 255, and that lands in the catch below.
                        // close() never clears GpibDevice, so the same Device serves every later
                        // command.
                        GpibDevice = new Device(0, Convert.ToByte(GpibCom.IEEEaddress));
                        log.Post("Attempting communication via " + GetCommunicationTypeString(comType) + " on address " + GpibCom.IEEEaddress.ToString().Trim());
                    }
                }
                else if (comType == eConnectionType.CT_ETHERNET)
                {
                    if (tcp == null)
                    {
                        // Connect runs on its own thread so the wait can be capped, and Join(750)
                        // gives the host 750 ms. IsBackground keeps a stuck connect from holding
                        // the process open at exit.
                        Thread thrd = new Thread(ethernet_trytoconnect);
                        thrd.IsBackground = true;
                        thrd.Start();

                        if (!thrd.Join(750) || !tcp.Connected)
                        {
                            //Did not connect within the wait period, or the host refused. tcp is
                            //cleared so the next command tries again.
                            thrd.Abort();
                            tcp.Close();
                            tcp = null;
                            log.Error = true;
                            MessageBox.Show("Unable to connect over ethernet to " + EthernetCom.IP.ToString().Trim() + ":" + EthernetCom.Port, "Ethernet communication error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // With these 500 ms limits, a reply that has not arrived within half a
                        // second makes the read throw instead of blocking the UI thread.
                        tcp.ReceiveTimeout = 500;
                        tcp.SendTimeout = 500;
                        // Reader and writer share the client's one stream; close() disposes both
                        // before closing the TcpClient.
                        ethernet_output = new StreamWriter(tcp.GetStream());
                        ethernet_input = new StreamReader(tcp.GetStream());
                        log.Post("Attempting communication via " + GetCommunicationTypeString(comType) + " at " + EthernetCom.IP.ToString().Trim() + ":" + EthernetCom.Port);
                    }
                }
                else
                {
                    if (serialPort == null)
                    {
                        // Settings are copied from cl_Com. With its defaults this is 8 data bits,
                        // no parity, one stop bit and a 5000 ms read timeout.
                        serialPort = new SerialPort();
                        serialPort.PortName = Com.Comport.Trim();
                        serialPort.BaudRate = Com.Baudrate;
                        serialPort.Parity = Com.Parity;
                        serialPort.DataBits = Com.Databits;
                        serialPort.StopBits = Com.Stopbits;
                        serialPort.ReadTimeout = Com.Timeoutvaluems;
                        serialPort.DtrEnable = false;
                        log.Post("Attempting communication via " + GetCommunicationTypeString(comType) + " on port " + Com.Comport.Trim());
                    }

                    // Checked on every call, separately from creation. After close() shuts the
                    // port, the same SerialPort object is reopened with its earlier settings.
                    if (serialPort.IsOpen == false)
                    {
                        serialPort.Open();
                    }
                }
            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
                log.Error = true;
            }
        }

        /// <summary>
        /// Only the Ethernet branch releases its handles. The reader and writer are closed before
        /// the TcpClient that owns their stream, and the next open() connects again.
        /// </summary>
        public void close()
        {
            try
            {
                //Close the specific communication type
                if (comType == eConnectionType.CT_SERIAL)
                {
                    if (serialPort != null && serialPort.IsOpen)
                    {
                        serialPort.Close();
                    }

                    log.Post("Communication closed: " + GetCommunicationTypeString(comType) + " on port " + Com.Comport.Trim());
                }
                else if (comType == eConnectionType.CT_GPIB)
                {
                    // Nothing is released for GPIB; the Device built by open() stays in use for
                    // later commands.
                    log.Post("Communication closed: " + GetCommunicationTypeString(comType) + " on address " + GpibCom.IEEEaddress.ToString().Trim());
                }
                else if (comType == eConnectionType.CT_ETHERNET)
                {
                    if (tcp != null)
                    {
                        ethernet_input.Close();
                        ethernet_output.Close();
                        ethernet_input.Dispose();
                        ethernet_output.Dispose();
                        tcp.Close();
                        tcp = null;
                    }

                    log.Post("Communication closed: " + GetCommunicationTypeString(comType) + " at " + EthernetCom.IP.ToString().Trim() + ":" + EthernetCom.Port);
                }
            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
                log.Error = true;
            }
        }

        /// <summary>
        /// Sends cmd and returns the reply without logging. Results of commands that are not
        /// queries come back unchanged: for GPIB that is the driver status text, and for serial and
        /// Ethernet it is "".
        /// </summary>
        public string talk(string cmd)
        {
            string recv = main_talk(cmd);

            if (cmd.Contains("?"))
            {
                // The "\n" check runs before the "\r" check because a reply ends in the pair
                // "\r\n". Checking "\r" first would leave it in place. For example, "12.5\r\n"
                // becomes "12.5".
                if (recv.EndsWith("\n")) { recv = recv.Remove(recv.LastIndexOf("\n")); }
                if (recv.EndsWith("\r")) { recv = recv.Remove(recv.LastIndexOf("\r")); }
            }

            return recv;
        }

        /// <summary>
        /// Does the same exchange and trimming as talk(cmd), and also logs when DisplayLog is set.
        /// A query is logged as "cmd reply" only when the reply is not blank, so a failed query
        /// leaves no line; a command without "?" is always logged. An iIndex of 0 or more prefixes
        /// the line, so iIndex 3 gives "3: STABLE? YES", and the default -1 adds no prefix.
        /// </summary>
        public string talk(string cmd, bool DisplayLog, int iIndex = -1)
        {
            string recv = main_talk(cmd);

            if (cmd.Contains("?"))
            {
                if (recv.EndsWith("\n")) { recv = recv.Remove(recv.LastIndexOf("\n")); }
                if (recv.EndsWith("\r")) { recv = recv.Remove(recv.LastIndexOf("\r")); }

                if (DisplayLog)
                {
                    if (recv.Trim() != "")
                    {
                        //Check to see if an index was passed
                        if (iIndex >= 0)
                        {
                            log.Post(iIndex.ToString() + ": " + cmd + " " + recv);
                        }
                        else
                        {
                            log.Post(cmd + " " + recv);
                        }
                    }
                }
            }
            else
            {
                if (DisplayLog)
                {
                    //Check to see if an index was passed
                    if (iIndex >= 0)
                    {
                        log.Post(iIndex.ToString() + ": " + cmd);
                    }
                    else
                    {
                        log.Post(cmd);
                    }
                }
            }

            return recv;
        }

        /// <summary>
        /// Does one write and, for a query, one read. An empty result covers both a missing reply
        /// and a caught failure.
        /// </summary>
        private string main_talk(string cmd)
        {
            string recv = "";
            try
            {
                // Every command first waits 100 ms, so commands in a sequence are spaced at least
                // that far apart and each STABLE? poll takes at least 100 ms.
                Thread.Sleep(100);

                // Connects on first use and does nothing afterwards; the connection stays open
                // when this call returns.
                open();
                if (comType == eConnectionType.CT_GPIB)
                {
                    GpibDevice.Write(cmd + "\r");
                    // For GPIB commands that are not queries, the returned string is the driver
                    // status after the write, not a reply from the device. A query that fails
                    // to read returns "".
                    if (cmd.Contains("?"))
                    {
                        recv = GpibDevice.ReadString().Trim();
                    }
                    else
                    {
                        recv = GpibDevice.LastStatus.ToString();
                    }
                }
                else if (comType == eConnectionType.CT_ETHERNET)
                {
                    // WriteLine appends the writer's newline ("\r\n" on Windows) after the "\r",
                    // so the device receives cmd followed by "\r\r\n". Flush is needed because
                    // StreamWriter buffers, and without it the command would not be sent before
                    // the read.
                    ethernet_output.WriteLine(cmd + "\r");
                    ethernet_output.Flush();
                    if (cmd.Contains("?"))
                    {
                        // Drops any text the reader buffered during earlier reads, so ReadLine
                        // returns data that arrives after this command.
                        ethernet_input.DiscardBufferedData();
                        recv = ethernet_input.ReadLine().Trim();
                    }
                }
                else
                {
                    serialPort.Write(cmd + "\r");

                    if (cmd.Contains("?"))
                    {
                        // ReadTo returns the text before "\r\n" and leaves the terminator out. If
                        // no terminator arrives within ReadTimeout, it throws TimeoutException.
                        recv = serialPort.ReadTo("\r\n");
                    }
                }
            }
            catch (TimeoutException)
            {
                // Serial read timeouts end up here and are only logged. An Ethernet read that
                // passes ReceiveTimeout throws an IOException instead, and that goes to the catch
                // below.
                log.Post(cmd.Trim() + " timed out");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception caught while sending the command: " + cmd.Trim() + "\r\n\r\n" + ex.Message.Trim());
            }

            //No need to close comm

            return recv;
        }

        /// <summary>
        /// Runs on the thread started by open(). tcp is assigned before Connect, so open() can test
        /// Connected and close the client after a failed connect.
        /// </summary>
        private void ethernet_trytoconnect()
        {
            tcp = new TcpClient();
            try
            {
                tcp.Connect(EthernetCom.IP, EthernetCom.Port);
            }
            catch (Exception)
            {
                // An exception on this thread would end the program; open() reports the
                // unconnected client instead.
            }
        }

        //UNIT CONVERSION FUNCTIONS
        public enum Unit
        {
            /// <summary>
            /// Unit keys for the two converters below, which use psi as the common unit between any
            /// two units.
            /// </summary>
            BAR,
            MBAR,
            PSI,
            INHG_0C,
            INHG_60F,
            INH2O_4C,
            INH2O_20C,
            INH2O_60F,
            FTH2O_4C,
            FTH2O_20C,
            FTH2O_60F,
            MTORR,
            INSW,
            FTSW,
            ATM,
            MMH2O_4C,
            CMH2O_4C,
            MH2O_4C,
            MMHG_0C,
            CMHG_0C,
            TORR,
            KPA,
            PA,
            DYperCM2,
            GMperCM2,
            KGperCM2,
            MSW,
            OSI,
            PSF,
            TSF,
            MHG_0C,
            TSI,
            HPA,
            MPA,
            MMH2O_20C,
            CMH2O_20C,
            MH2O_20C,
            FEET,
            KNOTS
        }

        /// <summary>
        /// Multiplies x_value by the psi-per-unit factor for x_unit; for example, 2 BAR times
        /// 14.50377 gives 29.00754 psi. A unit with no branch leaves results at 0.
        /// </summary>
        public double ConvertToPsi(double x_value, Unit x_unit)
        {
            try
            {
                double results = 0;

                if (x_unit == Unit.BAR)
                {
                    results = x_value * 14.50377;
                }
                else if (x_unit == Unit.MBAR)
                {
                    results = x_value * .01450377;
                }
                else if (x_unit == Unit.PSI)
                {
                    results = x_value;
                }
                else if (x_unit == Unit.INHG_0C)
                {
                    results = x_value * .4911544;
                }
                else if (x_unit == Unit.INHG_60F)
                {
                    results = x_value * .4897707;
                }
                else if (x_unit == Unit.INH2O_4C)
                {
                    results = x_value * .03612629;
                }
                else if (x_unit == Unit.INH2O_20C)
                {
                    results = x_value * .03606233;
                }
                else if (x_unit == Unit.INH2O_60F)
                {
                    results = x_value * .03609119;
                }
                else if (x_unit == Unit.FTH2O_4C)
                {
                    results = x_value * .4335149;
                }
                else if (x_unit == Unit.FTH2O_20C)
                {
                    results = x_value * .432748;
                }
                else if (x_unit == Unit.FTH2O_60F)
                {
                    results = x_value * .4330943;
                }
                else if (x_unit == Unit.MTORR)
                {
                    results = x_value * 0.00001933672;
                }
                else if (x_unit == Unit.INSW)
                {
                    results = x_value * 0.0371425;
                }
                else if (x_unit == Unit.FTSW)
                {
                    results = x_value * 0.44571;
                }
                else if (x_unit == Unit.ATM)
                {
                    results = x_value * 14.69595;
                }
                else if (x_unit == Unit.MMH2O_4C)
                {
                    results = x_value * 0.001422295;
                }
                else if (x_unit == Unit.CMH2O_4C)
                {
                    results = x_value * 0.01422295;
                }
                else if (x_unit == Unit.MH2O_4C)
                {
                    results = x_value * 1.422295;
                }
                else if (x_unit == Unit.MMHG_0C)
                {
                    results = x_value * 0.01933672;
                }
                else if (x_unit == Unit.CMHG_0C)
                {
                    results = x_value * 0.1933672;
                }
                else if (x_unit == Unit.TORR)
                {
                    // TORR and MMHG_0C use the same factor, and so do MBAR and HPA.
                    results = x_value * 0.01933672;
                }
                else if (x_unit == Unit.KPA)
                {
                    results = x_value * 0.1450377;
                }
                else if (x_unit == Unit.PA)
                {
                    results = x_value * 0.0001450377;
                }
                else if (x_unit == Unit.DYperCM2)
                {
                    results = x_value * 0.00001450377;
                }
                else if (x_unit == Unit.GMperCM2)
                {
                    results = x_value * 0.01422334;
                }
                else if (x_unit == Unit.KGperCM2)
                {
                    results = x_value * 14.22334;
                }
                else if (x_unit == Unit.MSW)
                {
                    results = x_value * 1.462303;
                }
                else if (x_unit == Unit.OSI)
                {
                    results = x_value * 0.0625;
                }
                else if (x_unit == Unit.PSF)
                {
                    results = x_value * 0.006944444;
                }
                else if (x_unit == Unit.TSF)
                {
                    results = x_value * 13.88889;
                }
                else if (x_unit == Unit.MHG_0C)
                {
                    results = x_value * 19.33672;
                }
                else if (x_unit == Unit.TSI)
                {
                    results = x_value * 2000;
                }
                else if (x_unit == Unit.HPA)
                {
                    results = x_value * 0.01450377;
                }
                else if (x_unit == Unit.MPA)
                {
                    results = x_value * 145.0377;
                }
                else if (x_unit == Unit.MMH2O_20C)
                {
                    results = x_value * 0.001419777;
                }
                else if (x_unit == Unit.CMH2O_20C)
                {
                    results = x_value * 0.01419777;
                }
                else if (x_unit == Unit.MH2O_20C)
                {
                    results = x_value * 1.419777;
                }

                return results;
            }
            catch (Exception ex)
            {
                log.Error = true;
                log.Post(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Multiplies psi_value by the number of target units per psi. The BAR factors are
        /// reciprocals, since 14.50377 times 0.06894757 is about 1, so 29.00754 psi converted back
        /// to BAR gives about 2.0000. A unit with no branch returns 0.
        /// </summary>
        public double ConvertFromPsi(double psi_value, Unit unit)
        {
            try
            {
                double results = 0;

                if (unit == Unit.BAR)
                {
                    results = psi_value * 0.06894757;
                }
                else if (unit == Unit.MBAR)
                {
                    results = psi_value * 68.94757;
                }
                else if (unit == Unit.PSI)
                {
                    results = psi_value;
                }
                else if (unit == Unit.INHG_0C)
                {
                    results = psi_value * 2.03602;
                }
                else if (unit == Unit.INHG_60F)
                {
                    results = psi_value * 2.041772;
                }
                else if (unit == Unit.INH2O_4C)
                {
                    results = psi_value * 27.68067;
                }
                else if (unit == Unit.INH2O_20C)
                {
                    results = psi_value * 27.72977;
                }
                else if (unit == Unit.INH2O_60F)
                {
                    results = psi_value * 27.70759;
                }
                else if (unit == Unit.FTH2O_4C)
                {
                    results = psi_value * 2.306726;
                }
                else if (unit == Unit.FTH2O_20C)
                {
                    results = psi_value * 2.310814;
                }
                else if (unit == Unit.FTH2O_60F)
                {
                    results = psi_value * 2.308966;
                }
                else if (unit == Unit.MTORR)
                {
                    results = psi_value * 51715.08;
                }
                else if (unit == Unit.INSW)
                {
                    results = psi_value * 26.92334;
                }
                else if (unit == Unit.FTSW)
                {
                    results = psi_value * 2.243611;
                }
                else if (unit == Unit.ATM)
                {
                    results = psi_value * 0.06804596;
                }
                else if (unit == Unit.MMH2O_4C)
                {
                    results = psi_value * 703.089;
                }
                else if (unit == Unit.CMH2O_4C)
                {
                    results = psi_value * 70.3089;
                }
                else if (unit == Unit.MH2O_4C)
                {
                    results = psi_value * 0.703089;
                }
                else if (unit == Unit.MMHG_0C)
                {
                    results = psi_value * 51.71508;
                }
                else if (unit == Unit.CMHG_0C)
                {
                    results = psi_value * 5.171508;
                }
                else if (unit == Unit.TORR)
                {
                    results = psi_value * 51.71508;
                }
                else if (unit == Unit.KPA)
                {
                    results = psi_value * 6.894757;
                }
                else if (unit == Unit.PA)
                {
                    results = psi_value * 6894.757;
                }
                else if (unit == Unit.DYperCM2)
                {
                    results = psi_value * 68947.57;
                }
                else if (unit == Unit.GMperCM2)
                {
                    results = psi_value * 70.30697;
                }
                else if (unit == Unit.KGperCM2)
                {
                    results = psi_value * .07030697;
                }
                else if (unit == Unit.MSW)
                {
                    results = psi_value * 0.6838528;
                }
                else if (unit == Unit.OSI)
                {
                    results = psi_value * 16;
                }
                else if (unit == Unit.PSF)
                {
                    results = psi_value * 144;
                }
                else if (unit == Unit.TSF)
                {
                    results = psi_value * 0.072;
                }
                else if (unit == Unit.MHG_0C)
                {
                    results = psi_value * 0.05171508;
                }
                else if (unit == Unit.TSI)
                {
                    results = psi_value * 0.0005;
                }
                else if (unit == Unit.HPA)
                {
                    results = psi_value * 68.94757;
                }
                else if (unit == Unit.MPA)
                {
                    results = psi_value * 0.006894757;
                }
                else if (unit == Unit.MMH2O_20C)
                {
                    results = psi_value * 704.336;
                }
                else if (unit == Unit.CMH2O_20C)
                {
                    results = psi_value * 70.4336;
                }
                else if (unit == Unit.MH2O_20C)
                {
                    results = psi_value * 0.704336;
                }

                return results;
            }
            catch (Exception ex)
            {
                log.Error = true;
                log.Post(ex.Message);
            }

            return 0;
        }

        /// <summary>
        /// Polls STABLE? until the device reads stable for HoldStable seconds in a row or Timeout
        /// seconds have passed. A result below Timeout means the hold was met, a timeout returns
        /// the elapsed time (at least Timeout), and Timeout + 1 comes back only after an exception.
        /// Each poll goes through talk, so the connection is opened on demand and no poll is
        /// logged.
        /// </summary>
        public double WaitForStableFlag(double HoldStable, double Timeout, bool ShowStableWindow)
        {
            //Returns time waited in seconds

            bool wasUnstable = true;
            win_Stable winStable;

            try
            {
                winStable = new win_Stable(ref log);
                winStable.lblTime.ForeColor = Color.Black;

                if (ShowStableWindow)
                {
                    winStable.Show();
                }

                // tEnd is refreshed only at the bottom of each pass, so the elapsed time shown and
                // returned stops at the end of the previous poll.
                DateTime tStart = DateTime.Now;
                DateTime stable_on_timer = DateTime.Now;
                DateTime tEnd = DateTime.Now;

                do
                {
                    winStable.lblTime.Text = "Wait for stable flag " + (tEnd - tStart).TotalSeconds.ToString("F2") + " sec ";
                    Application.DoEvents();

                    // Any reply that contains "NO" counts as unstable and resets the hold timer, and
                    // so does an empty one, which is what a failed query returns. Any other reply
                    // counts as stable.
                    string sStable = talk("STABLE?", false).ToUpper();
                    if (sStable.Trim() == "" || sStable.Contains("NO"))
                    {
                        //Unstable
                        wasUnstable = true;
                        winStable.lblTime.ForeColor = Color.Black;
                        winStable.lblTime.Text = "Wait for stable flag " + string.Format("{0:00}", (tEnd - tStart).TotalSeconds) + " sec ";
                    }
                    else
                    {
                        // The first stable reply after an unstable one only starts the hold timer,
                        // and the hold is tested from the next stable reply on. So at least two
                        // stable replies in a row are needed; with HoldStable 0, the second one
                        // returns.
                        if (wasUnstable) { stable_on_timer = DateTime.Now; }
                        DateTime tMid = DateTime.Now;
                        winStable.lblTime.ForeColor = Color.Green;
                        winStable.lblTime.Text = "Wait stable time " + string.Format("{0:00}", (tEnd - tStart).TotalSeconds) + " sec ";

                        if (!wasUnstable)
                        {
                            // For example, with HoldStable 5 and polls about 0.2 s apart, this
                            // returns on the first stable reply at least 5 s after the one that
                            // started the timer. Any empty or "NO" reply in between starts the
                            // count again.
                            if ((tMid - stable_on_timer).TotalSeconds >= HoldStable)
                            {
                                winStable.Close();
                                log.Post((tEnd - tStart).TotalSeconds.ToString() + " sec til stable for " + HoldStable.ToString() + " sec");
                                return (tEnd - tStart).TotalSeconds;
                            }
                        }

                        wasUnstable = false;
                    }

                    tEnd = DateTime.Now;
                } while ((tEnd - tStart).TotalSeconds < Timeout);

                if (ShowStableWindow)
                {
                    winStable.Close();
                }

                // Timeout path: the loop ended because elapsed time reached Timeout. The window is
                // closed here only if it was shown.
                return (tEnd - tStart).TotalSeconds;

            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
            }

            return Timeout + 1;
        }

        /// <summary>
        /// Counts hours, min and sec down to zero in one-second steps timed with
        /// Environment.TickCount, blocking the caller while DoEvents keeps the UI responsive. The
        /// window is always created and closed but shown only when ShowDelayWindow is set.
        /// </summary>
        public void Delay(int hours, int min, int sec, bool ShowDelayWindow)
        {
            win_Delay winDelay = new win_Delay(ref log);
            try
            {
                if (ShowDelayWindow) { winDelay.Show(); }

                int ticker = System.Environment.TickCount;

                // First folds overflowing fields upward: 0 h 0 min 125 s becomes 0 h 2 min 5 s,
                // and 90 min becomes 1 h 30 min.
                while (sec > 59) { sec = sec - 60; min = min + 1; }
                while (min > 59) { min = min - 60; hours = hours + 1; }

                // Spins instead of sleeping, checking the tick count and rewriting the label on
                // every pass.
                while (hours != 0 || min != 0 || sec != 0)
                {
                    Application.DoEvents();
                    // Each elapsed second takes one from sec and borrows when sec drops below 0,
                    // so 1:00:00 becomes 0:59:59 and 0:02:00 becomes 0:01:59. ticker restarts
                    // after each step, so every step is timed from the moment the previous one was
                    // taken.
                    if ((System.Environment.TickCount - ticker) >= 1000)
                    {
                        sec = sec - 1;
                        if ((sec < 0) && (min == 0) && (hours > 0)) { sec = 59; min = 59; hours = hours - 1; }
                        else if ((sec < 0) && (min > 0)) { sec = 59; min = min - 1; }
                        else if ((sec < 0) && (min == 0) && (hours == 0)) { sec = 0; }

                        ticker = System.Environment.TickCount;
                    }
                    winDelay.lblTime.Text = "Time left " + string.Format("{0:00}", hours) + " hours " + string.Format("{0:00}", min) + " min " + string.Format("{0:00}", sec) + " sec\r\n";

                }

                winDelay.Close();
            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
                log.Error = true;
            }
        }

        /// <summary>
        /// Settings objects for the connection types. The constructor fills only the one for the
        /// chosen type.
        /// </summary>
        public cl_Com Com;
        public cl_Gpib GpibCom;
        public cl_Ethernet EthernetCom;

        /// <summary>
        /// Gives the connection type name used in log lines; a value without a case gives "".
        /// </summary>
        private string GetCommunicationTypeString(eConnectionType eComType)
        {
            string ConnectType = "";
            switch (eComType)
            {
                case eConnectionType.CT_SERIAL:
                    ConnectType = "Serial";
                    break;
                case eConnectionType.CT_GPIB:
                    ConnectType = "GPIB";
                    break;
                case eConnectionType.CT_ETHERNET:
                    ConnectType = "Ethernet";
                    break;
            }
            return ConnectType;
        }

        //Communication
        private SerialPort serialPort = null;
        /// <summary>
        /// Connection handles that open() creates when they are null. For Ethernet, tcp being null
        /// means not connected, and both open() and close() test it.
        /// </summary>
        private Device GpibDevice = null;
        private TcpClient tcp = null;
        private StreamWriter ethernet_output;
        private StreamReader ethernet_input;
        /// <summary>
        /// Set once by the constructor; it picks the branch taken in open(), close() and main_talk.
        /// </summary>
        eConnectionType comType;
    }
}
