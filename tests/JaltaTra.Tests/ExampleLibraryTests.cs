/*
 * Checks the example application's Library against the simulated Valraren controller. The first
 * test runs over GPIB: a set and read-back, unit conversions in both directions, the stable wait
 * and a timed delay. The second starts on an Ethernet port nobody listens on, then brings up
 * listeners and reads the same stored setpoint over Ethernet and over the serial device StartTty
 * returns. Open gives each Library a fresh Log on its own TextBox.
 */
using System.Windows.Forms;
using Xunit;

namespace JaltaTra.Tests
{
    using Library = CPC_Example_App.Library;

    public class ExampleLibraryTests
    {
        static Library Open(string link, string port, int tcpPort)
        {
            return new Library(new Log(new TextBox()), link, port, 57600, 1, System.Net.IPAddress.Loopback, tcpPort);
        }

        [Fact]
        public void GpibTalksConvertsWaitsAndDelays()
        {
            Library lib = Open("GPIB", "", 0);
            lib.talk("SETPT 20");
            Assert.Equal("20", lib.talk("SETPT?"));

            // One bar is 14.50377 psi, so 2 bar gives 29.00754, and converting back recovers 2 to
            // four places.
            Assert.Equal(29.00754, lib.ConvertToPsi(2, Library.Unit.BAR), 5);
            Assert.Equal(2.0, lib.ConvertFromPsi(29.00754, Library.Unit.BAR), 4);
            // FEET and KNOTS are not pressure units, and both conversions give 0 for them.
            Assert.Equal(0, lib.ConvertToPsi(5, Library.Unit.FEET));
            Assert.Equal(0, lib.ConvertFromPsi(5, Library.Unit.KNOTS));
            Assert.Equal(19.33672, lib.ConvertToPsi(1, Library.Unit.MHG_0C), 5);
            Assert.Equal(0.05171508, lib.ConvertFromPsi(1, Library.Unit.MHG_0C), 8);
            Log log = new Log(new TextBox());
            // The JaltaTra Library must give the same MHG_0C factors as the example one.
            global::JaltaTra.Library link = new global::JaltaTra.Library(ref log, eConnectionType.CT_GPIB, "", 0, 1, null, 0);
            Assert.Equal(19.33672, link.ConvertToPsi(1, global::JaltaTra.Library.Unit.MHG_0C), 5);
            Assert.Equal(0.05171508, link.ConvertFromPsi(1, global::JaltaTra.Library.Unit.MHG_0C), 8);
            // Rounded to two decimals, 14.50377 becomes "14.50".
            Assert.Equal("14.50", lib.ResolutionString(14.50377));

            // SETPT just changed, so the stand-in answers NO twice before YES.
            double waited = lib.WaitForStableFlag(0, 10, false);
            Assert.InRange(waited, 0.1, 9.9);

            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            lib.Delay(0, 0, 1, false);
            Assert.InRange(watch.ElapsedMilliseconds, 900, 5000);
        }

        [Fact]
        public void EthernetAndSerialLinksTalk()
        {
            // A refused connect gives an empty reply, and the next command connects again.
            int port = StandIns.FreePort();
            Library ethernet = Open("ETHERNET", "", port);
            Dialogs dialogs = new Dialogs();
            Assert.Equal("", ethernet.talk("SETPT?"));
            using (StandIns standIns = new StandIns(port))
            {
                ethernet.talk("SETPT 12.5");
                Assert.Equal("12.5", ethernet.talk("SETPT?"));
                ethernet.close();

                // The serial link reads the 12.5 written over Ethernet, so both links reach one
                // controller state.
                Library serial = Open("RS232", standIns.StartTty(), 0);
                Assert.Equal("12.5", serial.talk("SETPT?"));
                Assert.StartsWith("Valraren", serial.talk("*IDN?"));
                serial.close();
            }
            dialogs.Stop();
        }
    }
}
