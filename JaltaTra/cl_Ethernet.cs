using System.Net;

namespace JaltaTra
{
    /// <summary>
    /// Holds the Ethernet settings. Library connects a TcpClient to them when it opens the
    /// connection.
    /// </summary>
    public class cl_Ethernet
    {
        public IPAddress IP;
        public int Port;

        public cl_Ethernet(IPAddress address, int port)
        {
            this.IP = address;
            this.Port = port;
        }
    }
}
