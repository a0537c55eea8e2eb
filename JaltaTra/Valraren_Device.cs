/*
 * Wraps a connected device. The constructor builds one Library object from the connection
 * settings. Every Talk overload, EndTalk, WaitForStableFlag and Delay forwards to that shared
 * object, and EndTalk closes it. A holder for a GPIB address and the connection-type enum sit
 * alongside.
 */
using System.Net;

namespace JaltaTra
{
    public class Valraren_Device
    {
        Log log;
        Library lib;

        public Valraren_Device(ref Log LogObj, eConnectionType ConnectionType, string comPort, int baudrate, int IEEEaddress, IPAddress IPaddress, int PortNumber)
        {
            log = LogObj;
            lib = new Library(ref LogObj, ConnectionType, comPort, baudrate, IEEEaddress, IPaddress, PortNumber);
        }

        public string Talk(string cmd)
        {
            return lib.talk(cmd);
        }

        public string Talk(string cmd, bool DisplayLog)
        {
            // Passes -1 as the index, standing in for the explicit index that the three-argument
            // overload takes.
            return lib.talk(cmd, DisplayLog, -1);
        }

        public string Talk(string cmd, bool DisplayLog, int iIndex)
        {
            return lib.talk(cmd, DisplayLog, iIndex);
        }

        public void EndTalk()
        {
            lib.close();
        }

        public double WaitForStableFlag(double HoldStable, int Timeout, bool ShowStableWindow)
        {
            return lib.WaitForStableFlag(HoldStable, Timeout, ShowStableWindow);
        }

        public void Delay(int hours, int min, int sec, bool ShowDelayWindow)
        {
            lib.Delay(hours, min, sec, ShowDelayWindow);
        }
    }

    public class cl_Gpib
    {
        public string ConnectionType;
        public int IEEEaddress;

        public cl_Gpib(int address)
        {
            // The connection type is fixed text here, and only the address differs between
            // instances.
            ConnectionType = "GPIB";
            IEEEaddress = address;
        }

    }

    public enum eConnectionType
    {
        CT_SERIAL = 0,
        CT_GPIB = 1,
        CT_ETHERNET = 2,
    }
}
