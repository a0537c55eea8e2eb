// Stand-in for National Instruments' NI-488.2 .NET driver. There is no GPIB board here: every
// Device talks to one simulated Valraren controller in this process.
using ValrarenStandIn;

namespace NationalInstruments.NI4882
{
    public class Device
    {
        private static readonly ValrarenController controller = new ValrarenController();
        private string sReply = "";

        public Device(int boardNumber, byte primaryAddress)
        {
            LastStatus = "";
        }

        public string LastStatus { get; private set; }

        public void Write(string data)
        {
            lock (controller)
            {
                string answer = controller.Handle(data);
                if (answer != null)
                {
                    sReply = answer;
                }
            }
            LastStatus = "Complete";
        }

        public string ReadString()
        {
            string reply = sReply;
            sReply = "";
            LastStatus = "Complete";
            return reply;
        }
    }
}
