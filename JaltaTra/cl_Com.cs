/*
 * Holds serial settings that Library.open() copies into a SerialPort; the caller picks only the
 * port and baud rate.
 */
using System.IO.Ports;

namespace JaltaTra
{
    public class cl_Com
    {
        public int Baudrate;
        public int Databits;
        public string Comport;
        public string ConnectionType;
        public int Timeoutvaluems;
        public Parity Parity;
        public StopBits Stopbits;

        /// <summary>
        /// New Serial port object
        /// </summary>
        public cl_Com(string port, int baudrate)
        {
            // The remaining fields get fixed defaults: 8 data bits, no parity, one stop bit and a
            // 5000 ms read timeout.
            this.ConnectionType = "RS232";
            this.Comport = port;
            this.Baudrate = baudrate;
            this.Parity = Parity.None;
            this.Databits = 8;
            this.Stopbits = StopBits.One;
            this.Timeoutvaluems = 5000;
        }
    }
}
