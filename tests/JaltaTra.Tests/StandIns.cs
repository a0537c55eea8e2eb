using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace JaltaTra.Tests
{
    /// <summary>
    /// Starts the controller stand-in on a free loopback port and, on request, a pseudo-terminal
    /// joined to it by socat. Both are stopped on Dispose.
    /// </summary>
    class StandIns : IDisposable
    {
        public readonly int Port;
        /// <summary>
        /// The process id in the link path keeps concurrent test runs from sharing one terminal
        /// name.
        /// </summary>
        public readonly string Tty = "/tmp/jaltatra-test-" + Process.GetCurrentProcess().Id + "-tty";
        readonly Process server;
        Process socat;

        public StandIns(int port = 0)
        {
            // Zero means pick a port: FreePort binds port 0, which the system answers with a free
            // port, and releases it again.
            Port = port != 0 ? port : FreePort();
            string exe = Path.Combine(Path.GetDirectoryName(typeof(StandIns).Assembly.Location), "ControllerServer.exe");
            server = Start("mono", exe + " " + Port);
            Until(() =>
            {
                try
                {
                    // The server counts as ready once a connection succeeds, and the probe client
                    // is closed at once.
                    new TcpClient("127.0.0.1", Port).Close();
                    return true;
                }
                catch (SocketException)
                {
                    return false;
                }
            });
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public string StartTty()
        {
            socat = Start("socat", "pty,raw,echo=0,link=" + Tty + " tcp:127.0.0.1:" + Port);
            // The link file appears only after socat has created the terminal, so its existence is
            // the readiness signal.
            Until(() => File.Exists(Tty));
            return Tty;
        }

        static Process Start(string file, string args)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            return Process.Start(info);
        }

        static void Until(Func<bool> ready)
        {
            // Checks at most 100 times, 100 ms apart, so for about 10 s. It returns either way,
            // and callers carry on even if ready never became true.
            for (int i = 0; i < 100 && !ready(); i++)
            {
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            foreach (Process p in new[] { socat, server })
            {
                if (p != null && !p.HasExited)
                {
                    p.Kill();
                    p.WaitForExit();
                }
            }
        }
    }
}
