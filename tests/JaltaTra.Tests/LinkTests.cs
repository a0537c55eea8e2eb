/*
 * Exercises the Ethernet and serial links, first through the main window and then through
 * Valraren_Device directly. A connect sends *IDN? and logs the reply, and commands go out from the
 * text box or by Enter. A command the controller rejects shows the error icon, and clicking
 * Connect again disconnects and then reconnects. Failed connects must leave the window
 * disconnected after their message boxes, and a device whose listener went away must run its wait
 * out rather than report stable.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace JaltaTra.Tests
{
    public class LinkTests
    {
        [Fact]
        public void EthernetConnectsSendsChecksErrorsAndDisconnects()
        {
            using (StandIns standIns = new StandIns())
            using (Window w = new Window())
            {
                w.Get<RadioButton>("radioEthernet").Checked = true;
                w.Get<TextBox>("txtIP").Text = "127.0.0.1";
                w.Get<TextBox>("txtPort").Text = standIns.Port.ToString();
                w.Click("btnConnect");
                Assert.Contains("*IDN? Valraren,Controller stand-in", w.Log);
                Assert.True(w.Get<Button>("btnSend").Enabled);

                // Enter in the command box sends as the button does.
                TextBox send = w.Get<TextBox>("txtSend");
                send.Text = "SETPT 10";
                // Call invokes the handler by name with a carriage return, and the box empties
                // once the command is sent.
                w.Call("txtSend_KeyPress", send, new KeyPressEventArgs('\r'));
                Assert.Equal("", send.Text);
                w.Send("SETPT?");
                Assert.Contains("SETPT? 10", w.Log);

                // VENT carries no value, so the controller stores "E02 no value given for VENT"
                // and the icon appears.
                w.Send("VENT");
                Assert.True(w.Get<PictureBox>("pictureError").Visible);

                // The same button toggles, and this click closes the link, logging its address and
                // port.
                w.Click("btnConnect");
                Assert.Contains("Communication closed: Ethernet at 127.0.0.1:" + standIns.Port, w.Log);
                Assert.False(w.Get<Button>("btnSend").Enabled);

                w.Click("btnConnect");
                Assert.Equal("Disconnect", w.Get<Button>("btnConnect").Text);
                w.Send("SETPT?");
                // The reply 10 survives the reconnect because the controller keeps its values
                // between connections.
                Assert.EndsWith("SETPT? 10\r\n", w.Log);
            }
        }

        [Fact]
        public void SerialConnectsThroughThePseudoTerminal()
        {
            using (StandIns standIns = new StandIns())
            using (Window w = new Window())
            {
                w.Get<ComboBox>("comboComPort").Text = standIns.StartTty();
                w.Click("btnConnect");
                Assert.Contains("Communication connected successfully.", w.Log);
                w.Send("SETPT 4");
                w.Send("SETPT?");
                Assert.Contains("SETPT? 4", w.Log);

                w.Click("btnConnect");
                w.Click("btnConnect");
                Assert.Equal("Disconnect", w.Get<Button>("btnConnect").Text);
            }
        }

        [Fact]
        public void MissingSerialPortOrRefusedEthernetLeavesTheProgramDisconnected()
        {
            using (Window w = new Window())
            {
                // A path with no device behind it, so the *IDN? sent at connect fails.
                w.Get<ComboBox>("comboComPort").Text = "/tmp/jaltatra-test-no-such-tty";
                Dialogs dialogs = new Dialogs(Dialogs.Press("OK"));
                w.Click("btnConnect");
                dialogs.Stop();

                Assert.Contains("Exception caught while sending the command: *IDN?", dialogs.Texts[0]);
                Assert.Contains("Communication problem. Did not respond to *IDN?", w.Log);
                Assert.Equal("Connect", w.Get<Button>("btnConnect").Text);
                Assert.False(w.Get<Button>("btnSend").Enabled);
                Assert.False(w.Get<Button>("btnSendSeq").Enabled);

                // Nothing listens on this port, so the connect is refused at once.
                int port = StandIns.FreePort();
                w.Get<RadioButton>("radioEthernet").Checked = true;
                w.Get<TextBox>("txtIP").Text = "127.0.0.1";
                w.Get<TextBox>("txtPort").Text = port.ToString();
                // A refused Ethernet connect raises two message boxes, each closed with OK.
                dialogs = new Dialogs(Dialogs.Press("OK"), Dialogs.Press("OK"));
                w.Click("btnConnect");
                dialogs.Stop();
                Assert.Equal("Unable to connect over ethernet to 127.0.0.1:" + port, dialogs.Texts[0]);
                // The log must end with the missing reply followed by the close line, so no later
                // entry appears.
                Assert.EndsWith("Did not respond to *IDN?\r\nCommunication closed: Ethernet at 127.0.0.1:" + port + "\r\n", w.Log);
                Assert.Equal("Connect", w.Get<Button>("btnConnect").Text);
            }
        }

        [Fact]
        public void EthernetDeviceRetriesARefusedConnectAndNeverCallsALostLinkStable()
        {
            int port = StandIns.FreePort();
            Log log = new Log(new TextBox());
            Valraren_Device device = new Valraren_Device(ref log, eConnectionType.CT_ETHERNET, "", 9600, 1, System.Net.IPAddress.Loopback, port);
            // Closes the message boxes of the failed commands.
            Dialogs dialogs = new Dialogs();
            // Nothing listens yet, so Talk returns an empty string.
            Assert.Equal("", device.Talk("*IDN?"));
            using (StandIns standIns = new StandIns(port))
            {
                // The next Talk connects again and gets the identity reply.
                Assert.StartsWith("Valraren", device.Talk("*IDN?"));
                standIns.Dispose();
                // After Dispose the wait must return no less than 2 and no more than 10, and the
                // log checked below must hold no stable message.
                Assert.InRange(device.WaitForStableFlag(0, 2, false), 2, 10);
            }
            dialogs.Stop();
            Assert.DoesNotContain("til stable", log.txtBox.Text);
        }
    }
}
