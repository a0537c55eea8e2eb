// Stand-in for a Valraren pressure controller on Ethernet, and on a serial port through socat.
// It listens on 127.0.0.1 only, on the port given as its argument (default 49405).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ValrarenStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 49405;
            ValrarenController controller = new ValrarenController();
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("Controller stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thrd = new Thread(() => Serve(client, controller));
                thrd.IsBackground = true;
                thrd.Start();
            }
        }

        // A command ends at CR, an LF is skipped, and each answer ends with CR LF.
        static void Serve(TcpClient client, ValrarenController controller)
        {
            StringBuilder command = new StringBuilder();
            try
            {
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        if (b == '\n')
                        {
                            continue;
                        }
                        if (b != '\r')
                        {
                            command.Append((char)b);
                            continue;
                        }

                        string answer;
                        lock (controller)
                        {
                            answer = controller.Handle(command.ToString());
                        }
                        command.Clear();
                        if (answer != null)
                        {
                            byte[] bytes = Encoding.ASCII.GetBytes(answer + "\r\n");
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            catch (IOException)
            {
                // The client went away.
            }
        }
    }
}
