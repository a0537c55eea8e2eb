/*
 * Wraps one instrument link, chosen at construction as RS232, GPIB or Ethernet, and sends text
 * commands over it. Any command containing "?" is treated as a query, and its one-line reply is
 * read back. Callers use talk, which goes through main_talk, and main_talk calls open before every
 * command, so the link is built on first use and rebuilt after close has cleared it. The class
 * also converts pressures using psi as the common unit, polls the instrument's STABLE? reply until
 * it has held long enough, and runs a countdown delay. Failures are mostly logged and flagged on
 * the shared Log rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using NationalInstruments.NI4882;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.IO;
using JaltaTra;

namespace CPC_Example_App
{
    /// <summary>
    /// Holds the state for a single link type: the constructor creates only the settings object
    /// that matches comType, and open builds only that link.
    /// </summary>
    class Library
    {
        /// <summary>
        /// Shared log that these methods post to. They set its Error flag on failure instead of
        /// throwing.
        /// </summary>
        Log log;

        //serial port
        SerialPort serialPort;

        //GPIB port
        Device GpibDevice;

        //ethernet port
        private TcpClient tcp;
        /// <summary>
        /// Both streams wrap the same network stream of tcp. They are created only after a connect
        /// succeeds and are closed together in close().
        /// </summary>
        StreamWriter ethernet_output;
        StreamReader ethernet_input;

        //the ports to be used
        public cl_Com Com;
        public cl_Gpib GpibCom;
        public cl_Ethernet EthernetCom;

        //comunication type
        string comType = "RS232";

        /// <summary>
        /// Standard .NET numeric format used by ResolutionString: fixed point with two decimals.
        /// </summary>
        string resolution_string = "F2";

        /// <summary>
        /// Members are numbered from 0 in declaration order. FEET and KNOTS have no factor in
        /// either conversion method, so converting them yields 0.
        /// </summary>
        public enum Unit
        {
            BAR = 0, MBAR, PSI, INHG_0C, INHG_60F, INH2O_4C, INH2O_20C, INH2O_60F, FTH2O_4C, FTH2O_20C, FTH2O_60F, MTORR, 
            INSW, FTSW, ATM, MMH2O_4C, CMH2O_4C, MH2O_4C, MMHG_0C, CMHG_0C, TORR, KPA, PA, DYperCM2, GMperCM2, KGperCM2, 
            MSW, OSI, PSF, TSF, MHG_0C, TSI, HPA, MPA, MMH2O_20C, CMH2O_20C, MH2O_20C, 
            FEET, KNOTS
        }


        /// <summary>
        /// Only records settings and opens nothing. The port, address or endpoint is used later,
        /// when open() runs.
        /// </summary>
        public Library(Log LogObj, string ConnectionType, string comPort, int baudrate, int IEEEaddress, IPAddress IPaddress, int PortNumber)
        {
            log = LogObj;
            comType = ConnectionType;
            // Strings are matched exactly, including case. Any value other than "GPIB" or
            // "ETHERNET" falls through to the serial settings.
            if (ConnectionType == "GPIB")
            {
                GpibCom = new cl_Gpib(IEEEaddress);
            }
            else if (ConnectionType == "ETHERNET")
            {
                EthernetCom = new cl_Ethernet(IPaddress, PortNumber);
            }
            else
            {
                Com = new cl_Com(comPort, baudrate);
            }
            
        }


        /// <summary>
        /// Opens the selected link on demand and can be called repeatedly. Each branch checks
        /// whether its object already exists, so repeated calls from main_talk reuse the link.
        /// Errors are logged and flagged, not thrown.
        /// </summary>
        public void open()
        {
            try
            {
                if (comType == "RS232")
                {
                    // The port object is built once from the Com settings. After close() it is
                    // reopened with the same settings rather than rebuilt.
                    if (serialPort == null)
                    {
                        serialPort = new SerialPort();
                        serialPort.PortName = Com.Comport.Trim();
                        serialPort.BaudRate = Com.Baudrate;
                        serialPort.Parity = Com.Parity;
                        serialPort.DataBits = Com.Databits;
                        serialPort.StopBits = Com.Stopbits;
                        serialPort.ReadTimeout = Com.Timeoutvaluems;
                        serialPort.DtrEnable = false;
                        log.Post("Communication initiated via " + comType + " on port " + Com.Comport.Trim());
                    }
                    // Covers both the first call and a port that close() has shut while keeping
                    // the object.
                    if (!serialPort.IsOpen)
                    {
                        serialPort.Open();
                    }
                }
                else if (comType == "GPIB")
                {
                    
                    if (GpibDevice == null)
                    {
                        // Board index 0 is used. Convert.ToByte throws for an address above 255,
                        // and that exception lands in the catch below.
                        GpibDevice = new Device(0, System.Convert.ToByte(GpibCom.IEEEaddress));
                        log.Post("Communication initiated via " + comType + " on address " + GpibCom.IEEEaddress.ToString().Trim());
                    }
                    
                }
                else if (comType == "ETHERNET")
                {
                    // tcp is null before the first connect and again after a failed attempt or
                    // close(), so each of those cases starts a new connect.
                    if (tcp == null)
                    {
                        Thread tcpConnectionThread = new Thread(ethernet_trytoconnect);
                        tcpConnectionThread.IsBackground = true;
                        tcpConnectionThread.Start();
                        // Gives the connect 750 ms. If it has not finished, or the host refused,
                        // the attempt is abandoned, tcp is cleared so the next call tries again, the
                        // error flag is set and the method returns without creating the streams.
                        if (!tcpConnectionThread.Join(750) || !tcp.Connected)
                        {
                            tcpConnectionThread.Abort();
                            tcp.Close();
                            tcp = null;
                            log.Error = true;
                            MessageBox.Show("Unable to connect over ethernet to " + EthernetCom.IP.ToString().Trim() + ":" + EthernetCom.Port, "Ethernet communication error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        // Reads and writes on the socket give up after 500 ms instead of blocking
                        // the calling thread.
                        tcp.ReceiveTimeout = 500;
                        tcp.SendTimeout = 500;

                        ethernet_output = new StreamWriter(tcp.GetStream());
                        ethernet_input = new StreamReader(tcp.GetStream());

                        log.Post("Communication initiated via " + comType + " at " + EthernetCom.IP.ToString().Trim() + ":" + EthernetCom.Port);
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
        /// Returns the reply of main_talk. For queries, a trailing line ending is removed. Nothing
        /// is logged.
        /// </summary>
        public String talk(string cmd)
        {
            String dispstr = main_talk(cmd);

            if (cmd.Contains("?"))
            {
                // Remove at the last index drops only the final character, because the string ends
                // with it. Example: "1.25\r\n" becomes "1.25\r" here, then "1.25" in the next
                // check.
                if (dispstr.EndsWith("\n"))
                {
                    dispstr = dispstr.Remove(dispstr.LastIndexOf("\n"));
                }

                if (dispstr.EndsWith("\r"))
                {
                    dispstr = dispstr.Remove(dispstr.LastIndexOf("\r"));
                }

            }
        
            return dispstr;
        }


        /// <summary>
        /// Same reply handling as talk(cmd). When DisplayLog is set it also posts the command, plus
        /// the reply for queries.
        /// </summary>
        public String talk(string cmd, bool DisplayLog)
        {
            String dispstr = main_talk(cmd);

            if (cmd.Contains("?"))
            {
                if (dispstr.EndsWith("\n"))
                {
                    dispstr = dispstr.Remove(dispstr.LastIndexOf("\n"));
                }

                if (dispstr.EndsWith("\r"))
                {
                    dispstr = dispstr.Remove(dispstr.LastIndexOf("\r"));
                }

                if (DisplayLog)
                {
                    // An empty query reply is not logged, which also hides timeouts, since
                    // main_talk returns "" for them.
                    if (dispstr.Trim() != "")
                    {
                        log.Post(cmd + " " + dispstr);
                    }
                }

            }
            else
            {
                // For a non-query, only the command is logged. A GPIB status text returned by
                // main_talk is not shown.
                if (DisplayLog)
                {
                    log.Post(cmd);
                }
            }

            return dispstr;
        }


        /// <summary>
        /// Sends one command over whichever link comType selects and returns the reply, or ""
        /// when nothing was read. Timeouts are only logged; any other failure shows a message box.
        /// Neither is passed on to the caller, so callers cannot tell an empty reply from a
        /// failure.
        /// </summary>
        string main_talk(string cmd)
        {
            String str = "";

            try
            {
                // Every command waits 100 ms first, which paces back-to-back commands. A polling
                // loop therefore runs at most about ten commands per second.
                Thread.Sleep(100);
                // Called on every command, so a closed or never-opened link is set up here.
                open();

                if (comType == "RS232")
                {
                    // Commands end with a carriage return. ReadTo waits for "\r\n", returns the
                    // text before it and throws TimeoutException after the port's ReadTimeout.
                    serialPort.Write(cmd + "\r");
                    if (cmd.Contains("?"))
                        str = serialPort.ReadTo("\r\n");
                }
                else if (comType == "GPIB")
                {
                    GpibDevice.Write(cmd + "\r");
                    // A command that is not a query returns the GPIB status text instead of a
                    // reply. A query that fails to read returns "".
                    if (cmd.Contains("?"))
                    {
                        str = GpibDevice.ReadString().Trim();
                    }
                    else
                    {
                        str = GpibDevice.LastStatus.ToString();
                    }
                }
                else if (comType == "ETHERNET")
                {
                    // WriteLine adds the writer's NewLine after the explicit "\r". Flush is needed
                    // because StreamWriter buffers, and without it the command would not reach the
                    // socket.
                    ethernet_output.WriteLine(cmd + "\r");
                    ethernet_output.Flush();
                    if (cmd.Contains("?"))
                    {
                        // Drops text the reader has already buffered, so a leftover line is not
                        // taken as this reply. Data still waiting in the socket is not affected.
                        ethernet_input.DiscardBufferedData();
                        // When the 500 ms receive timeout runs out, the socket read raises an
                        // IOException, not a TimeoutException. It therefore reaches the general
                        // catch and shows a message box.
                        str = ethernet_input.ReadLine().Trim();
                    }
                }
                
            }
            catch (TimeoutException)
            {
                log.Post(cmd.Trim() + " timed out");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception caught while sending the command: " + cmd.Trim() + "\r\n" + "\r\n" + ex.Message.Trim());
            }

            return str;
        }

        #region ethernet connection
        /// <summary>
        /// Runs on the background thread started by open(). Connect blocks, and this thread lets
        /// open() give up after 750 ms.
        /// </summary>
        private void ethernet_trytoconnect()
        {
            // Assigned before connecting, so open() can read Connected on this object after Join.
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

        #endregion
     
        /// <summary>
        /// Releases the link so the next open() sets it up again. Errors are logged and flagged.
        /// </summary>
        public void close()
        {
            try
            {
                if (comType == "RS232")
                {
                    if (serialPort != null)
                    {
                        if (serialPort.IsOpen)
                        {
                            // serialPort is kept, so open() reopens the same port with the same
                            // settings.
                            serialPort.Close();
                        }
                    }
                }
                else if (comType == "GPIB")
                {
                    //don't close the gpid port just leave it so others programs can use it
                }
                else if (comType == "ETHERNET")
                {
                    // A null tcp means no connection was made or it was already closed, so calling
                    // this twice does nothing.
                    if (tcp != null)
                    {
                        ethernet_input.Close();
                        ethernet_output.Close();

                        ethernet_input.Dispose();
                        ethernet_output.Dispose();

                        tcp.Close();
                        // Clearing tcp makes the next open() reconnect and create new streams.
                        tcp = null;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
                log.Error = true;
            }
        }

        #region pressure unit conversion
        /// <summary>
        /// Converts a pressure to psi by multiplying by one factor per unit. Any unit without a
        /// branch leaves the result at 0.
        /// </summary>
        public double ConvertToPsi(double x_value, Unit x_unit)
        {
            try
            {
                double psi_value = 0;
                // Example: 2 BAR gives 2 × 14.50377 = 29.00754 psi.
                if (x_unit == Unit.BAR) { psi_value = x_value * 14.50377; }
                else if (x_unit == Unit.MBAR) { psi_value = x_value * 0.01450377; }
                else if (x_unit == Unit.PSI) { psi_value = x_value; }
                else if (x_unit == Unit.INHG_0C) { psi_value = x_value * 0.4911544; }
                else if (x_unit == Unit.INHG_60F) { psi_value = x_value * 0.4897707; }
                else if (x_unit == Unit.INH2O_4C) { psi_value = x_value * 0.03612629; }
                else if (x_unit == Unit.INH2O_20C) { psi_value = x_value * 0.03606233; }
                else if (x_unit == Unit.INH2O_60F) { psi_value = x_value * 0.03609119; }
                else if (x_unit == Unit.FTH2O_4C) { psi_value = x_value * 0.4335149; }
                else if (x_unit == Unit.FTH2O_20C) { psi_value = x_value * 0.432748; }
                else if (x_unit == Unit.FTH2O_60F) { psi_value = x_value * 0.4330943; }
                else if (x_unit == Unit.MTORR) { psi_value = x_value * 0.00001933672; }
                else if (x_unit == Unit.INSW) { psi_value = x_value * 0.0371425; }
                else if (x_unit == Unit.FTSW) { psi_value = x_value * 0.44571; }
                else if (x_unit == Unit.ATM) { psi_value = x_value * 14.69595; }
                else if (x_unit == Unit.MMH2O_4C) { psi_value = x_value * 0.001422295; }
                else if (x_unit == Unit.CMH2O_4C) { psi_value = x_value * 0.01422295; }
                else if (x_unit == Unit.MH2O_4C) { psi_value = x_value * 1.422295; }
                else if (x_unit == Unit.MMHG_0C) { psi_value = x_value * 0.01933672; }
                else if (x_unit == Unit.CMHG_0C) { psi_value = x_value * 0.1933672; }
                else if (x_unit == Unit.TORR) { psi_value = x_value * 0.01933672; }
                else if (x_unit == Unit.KPA) { psi_value = x_value * 0.1450377; }
                else if (x_unit == Unit.PA) { psi_value = x_value * 0.0001450377; }
                else if (x_unit == Unit.DYperCM2) { psi_value = x_value * 0.00001450377; }
                else if (x_unit == Unit.GMperCM2) { psi_value = x_value * 0.01422334; }
                else if (x_unit == Unit.KGperCM2) { psi_value = x_value * 14.22334; }
                else if (x_unit == Unit.MSW) { psi_value = x_value * 1.462303; }
                else if (x_unit == Unit.OSI) { psi_value = x_value * 0.0625; }
                else if (x_unit == Unit.PSF) { psi_value = x_value * 0.006944444; }
                else if (x_unit == Unit.TSF) { psi_value = x_value * 13.88889; }
                else if (x_unit == Unit.MHG_0C) { psi_value = x_value * 19.33672; }
                else if (x_unit == Unit.TSI) { psi_value = x_value * 2000; }
                else if (x_unit == Unit.HPA) { psi_value = x_value * 0.01450377; }
                else if (x_unit == Unit.MPA) { psi_value = x_value * 145.0377; }
                else if (x_unit == Unit.MMH2O_20C) { psi_value = x_value * 0.001419777; }
                else if (x_unit == Unit.CMH2O_20C) { psi_value = x_value * 0.01419777; }
                else if (x_unit == Unit.MH2O_20C) { psi_value = x_value * 1.419777; }
                return psi_value;
            }
            catch (Exception ex)
            {
                log.Error = true;
                log.Post(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Inverse of ConvertToPsi, with factors that are approximately the reciprocals of those
        /// there. Units without a branch return 0.
        /// </summary>
        public double ConvertFromPsi(double psi_value, Unit unit)
        {
            try
            {
                double value = 0;
                // Example: 29.00754 psi × 0.06894757 ≈ 2.0000 bar, which reverses the ConvertToPsi
                // example.
                if (unit == Unit.BAR) { value = psi_value * 0.06894757; }
                else if (unit == Unit.MBAR) { value = psi_value * 68.94757; }
                else if (unit == Unit.PSI) { value = psi_value; }
                else if (unit == Unit.INHG_0C) { value = psi_value * 2.03602; }
                else if (unit == Unit.INHG_60F) { value = psi_value * 2.041772; }
                else if (unit == Unit.INH2O_4C) { value = psi_value * 27.68067; }
                else if (unit == Unit.INH2O_20C) { value = psi_value * 27.72977; }
                else if (unit == Unit.INH2O_60F) { value = psi_value * 27.70759; }
                else if (unit == Unit.FTH2O_4C) { value = psi_value * 2.306726; }
                else if (unit == Unit.FTH2O_20C) { value = psi_value * 2.310814; }
                else if (unit == Unit.FTH2O_60F) { value = psi_value * 2.308966; }
                else if (unit == Unit.MTORR) { value = psi_value * 51715.08; }
                else if (unit == Unit.INSW) { value = psi_value * 26.92334; }
                else if (unit == Unit.FTSW) { value = psi_value * 2.243611; }
                else if (unit == Unit.ATM) { value = psi_value * 0.06804596; }
                else if (unit == Unit.MMH2O_4C) { value = psi_value * 703.089; }
                else if (unit == Unit.CMH2O_4C) { value = psi_value * 70.3089; }
                else if (unit == Unit.MH2O_4C) { value = psi_value * 0.703089; }
                else if (unit == Unit.MMHG_0C) { value = psi_value * 51.71508; }
                else if (unit == Unit.CMHG_0C) { value = psi_value * 5.171508; }
                else if (unit == Unit.TORR) { value = psi_value * 51.71508; }
                else if (unit == Unit.KPA) { value = psi_value * 6.894757; }
                else if (unit == Unit.PA) { value = psi_value * 6894.757; }
                else if (unit == Unit.DYperCM2) { value = psi_value * 68947.57; }
                else if (unit == Unit.GMperCM2) { value = psi_value * 70.30697; }
                else if (unit == Unit.KGperCM2) { value = psi_value * 0.07030697; }
                else if (unit == Unit.MSW) { value = psi_value * 0.6838528; }
                else if (unit == Unit.OSI) { value = psi_value * 16; }
                else if (unit == Unit.PSF) { value = psi_value * 144; }
                else if (unit == Unit.TSF) { value = psi_value * 0.072; }
                else if (unit == Unit.MHG_0C) { value = psi_value * 0.05171508; }
                else if (unit == Unit.TSI) { value = psi_value * 0.0005; }
                else if (unit == Unit.HPA) { value = psi_value * 68.94757; }
                else if (unit == Unit.MPA) { value = psi_value * 0.006894757; }
                else if (unit == Unit.MMH2O_20C) { value = psi_value * 704.336; }
                else if (unit == Unit.CMH2O_20C) { value = psi_value * 70.4336; }
                else if (unit == Unit.MH2O_20C) { value = psi_value * 0.704336; }
                return value;
            }
            catch (Exception ex)
            {
                log.Error = true;
                log.Post(ex.Message);
                return 0;
            }
        }

        #endregion

        #region delay and wait for stable flag

        /// <summary>
        /// Polls "STABLE?" until stable replies have followed each other for at least HoldStable
        /// seconds, or until Timeout seconds pass. Returns the seconds elapsed. A value at or above
        /// Timeout means the time ran out, and an exception returns Timeout + 1. The loop runs on
        /// the calling thread.
        /// </summary>
        public double WaitForStableFlag(double HoldStable, double Timeout, bool ShowStableWindow)
        {
            // True while no run of stable replies is in progress. The first stable reply of a run
            // sets firstStableTime and clears it.
            bool init = true;
            win_Stable stab = null;
            DateTime startTime, lastTime, firstStableTime;

            try
            {
                stab = new win_Stable(ref log);

                DateTime stableTime = DateTime.Now;
                stab.lblTime.ForeColor = Color.Black;
                
                // The window is always created, because its label is updated every pass. It is
                // only shown when requested.
                if (ShowStableWindow)
                {
                    stab.Show();
                }

                startTime = DateTime.Now;
                lastTime = DateTime.Now;
                firstStableTime = DateTime.Now;
            
                // This is a do-while, so at least one query is made even when Timeout is 0 or
                // negative.
                do
                {
                    
                    stab.lblTime.Text = "Wait for stable flag " + (lastTime - startTime).TotalSeconds.ToString("F2") + " sec ";
                    // Lets the window repaint and handle input, since this loop blocks the UI
                    // thread.
                    Application.DoEvents();

                    // Any reply that does not contain "NO" counts as stable, except an empty reply,
                    // which is what a timeout or failed query returns.
                    string stableReply = talk("STABLE?", false).ToUpper();
                    if (stableReply.Trim() == "" || stableReply.Contains("NO"))
                    {
                        init = true;
                        stab.lblTime.ForeColor = Color.Black;
                        stab.lblTime.Text = "Wait for stable flag " + string.Format("{0:00}", ((lastTime - startTime).TotalSeconds)) + " sec ";
                    }
                    else
                    {
                        // Starts a new run on the first stable reply after a non-stable one. Any
                        // non-stable reply sets init again and restarts the hold time.
                        if (init == true)
                        {
                            firstStableTime = DateTime.Now;
                        }
                        stableTime = DateTime.Now;
                        stab.lblTime.ForeColor = Color.Green;

                        stab.lblTime.Text = "Wait stable time " + string.Format("{0:00}", ((lastTime - startTime).TotalSeconds)) + " sec ";

                        // Skipped on the first stable reply of a run, so even HoldStable 0 needs
                        // two stable replies in a row. Example: HoldStable 5 with stable replies
                        // from t = 2.0 s returns on the first stable reply at or after t = 7.0 s.
                        if (init == false)
                        {
                            if ((stableTime - firstStableTime).TotalSeconds >= HoldStable)
                            {
                                stab.Close();
                                log.Post((lastTime - startTime).TotalSeconds.ToString() + " sec til stable for " + HoldStable.ToString() + " sec");
                                // lastTime was set at the end of the previous pass, so the
                                // reported time trails by about one poll.
                                return (lastTime - startTime).TotalSeconds;
                            }
                        }
                        init = false;
                    }
                    lastTime = DateTime.Now;
                } while ((lastTime - startTime).TotalSeconds < Timeout);
                
                // On timeout, the return value is elapsed time, which is at or above Timeout.
                if (ShowStableWindow)
                {
                    stab.Close();
                }

                return (lastTime - startTime).TotalSeconds;
            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
                // Being above Timeout, this value cannot be mistaken for a successful wait.
                return Timeout + 1;
            }

        }

        /// <summary>
        /// Counts down the given time while keeping the UI responsive, updating a window label on
        /// every pass. Seconds and minutes above 59 are carried into the next larger unit first.
        /// </summary>
        public void Delay(int hours, int min, int sec, bool ShowDelayWindow)
        {

            win_Delay del = new win_Delay(ref log);

            try
            {
                if (ShowDelayWindow)
                {
                    del.Show();
                }

                // Environment.TickCount is in milliseconds. The int subtraction below is
                // unchecked, so it still works across its wrap-around.
                int lastTime = System.Environment.TickCount;
                // Example: 0 h 0 min 125 s becomes 0 h 2 min 5 s.
                while (sec > 59)
                {
                    sec = sec - 60;
                    min = min + 1;
                }
                while (min > 59)
                {
                    min = min - 60;
                    hours = hours + 1;
                }

                // Busy loop that repeats until all three parts reach zero. It spins continuously
                // and does not sleep between checks.
                while (hours != 0 || min != 0 || sec != 0)
                {
                    Application.DoEvents();
                    // Each step is timed from when the previous one was noticed, so every counted
                    // second lasts at least 1000 ms.
                    if (System.Environment.TickCount - lastTime >= 1000)
                    {
                        sec--;
                        // Borrows from hours when minutes are used up. Example: 1:00:00 becomes
                        // 0:59:59 after the first second.
                        if (sec < 0 && min == 0 && hours > 0)
                        {
                            sec = 59;
                            min = 59;
                            hours = hours - 1;
                        }
                        else if (sec < 0 && min > 0)
                        {
                            sec = 59;
                            min = min - 1;
                        }
                        else if (sec < 0 && min == 0 && hours == 0)
                        {
                            // Only reachable when the call started with negative seconds. It
                            // clamps to zero so the loop can end.
                            sec = 0;
                        }
                        lastTime = System.Environment.TickCount;
                    }
                    del.lblTime.Text = "Time left " + string.Format("{0:00}", hours) + " hours " + string.Format("{0:00}", min) + " min " + string.Format("{0:00}", sec) + " sec\r\n";
                }
                // Closed whether or not the window was shown. It was created before the try block,
                // so it exists at this point.
                del.Close();

            }
            catch (Exception ex)
            {
                log.Post(ex.Message);
                log.Error = true;
            }
        }

        #endregion

        /// <summary>
        /// Formats d with two decimals, for example 3.14159 becomes "3.14", using the current
        /// culture's decimal separator.
        /// </summary>
        public string ResolutionString(double d)
        {
            return d.ToString(resolution_string);
        }

    }
}
