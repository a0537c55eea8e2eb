/*
 * Checks the main window's visible behaviour: its title and starting choices, which input boxes
 * each link type enables, a GPIB connect and disconnect, the error icon's show-and-clear cycle,
 * the two help windows and the log height after a resize. Each test works on its own Window inside
 * a using block.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace JaltaTra.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartSelectsSerialListsBaudsAndSortsPorts()
        {
            using (Window w = new Window())
            {
                // The title carries the same version that the About dialog shows.
                Assert.Equal("IxsaRo (with GPIB) v1.4.0", w.Form.Text);
                Assert.True(w.Get<RadioButton>("radioSerial").Checked);
                Assert.Equal(new[] { "9600", "19200", "38400", "57600", "115200" }, w.Get<ComboBox>("comboBaud").Items.Cast<string>());
                // Rescan orders the ports by the number that ends their names, keeping ties in place.
                string[] expected = SerialPort.GetPortNames().OrderBy(p => int.Parse("0" + Regex.Match(p, "[0-9]*$").Value)).ToArray();
                // For example, COM10 and COM2 come out as COM2 then COM10, and a name with no
                // trailing digits parses as "0" and sorts first.
                ComboBox ports = w.Get<ComboBox>("comboComPort");
                Assert.Equal(expected, ports.Items.Cast<string>());
                // With no ports at all, the box text falls back to COM1.
                Assert.Equal(expected.FirstOrDefault() ?? "COM1", ports.Text);
            }
        }

        [Fact]
        public void RadioButtonsEnableTheirBoxes()
        {
            using (Window w = new Window())
            {
                // GPIB enables the address box and disables the serial and Ethernet boxes.
                w.Get<RadioButton>("radioGPIB").Checked = true;
                Assert.True(w.Get<ComboBox>("txtAddress").Enabled);
                Assert.False(w.Get<ComboBox>("comboComPort").Enabled);
                Assert.False(w.Get<TextBox>("txtIP").Enabled);

                // Ethernet enables the IP and port boxes and disables the address box and Rescan.
                w.Get<RadioButton>("radioEthernet").Checked = true;
                Assert.True(w.Get<TextBox>("txtIP").Enabled);
                Assert.True(w.Get<TextBox>("txtPort").Enabled);
                Assert.False(w.Get<ComboBox>("txtAddress").Enabled);
                Assert.False(w.Get<Button>("btnRescan").Enabled);

                // Serial turns the port list and Rescan back on and the Ethernet port box off.
                w.Get<RadioButton>("radioSerial").Checked = true;
                Assert.True(w.Get<ComboBox>("comboComPort").Enabled);
                Assert.True(w.Get<Button>("btnRescan").Enabled);
                Assert.False(w.Get<TextBox>("txtPort").Enabled);
            }
        }

        [Fact]
        public void GpibConnectQueriesIdentityAndDisconnects()
        {
            using (Window w = new Window())
            {
                w.ConnectGpib();
                // Connecting queries *IDN? and logs the controller's identity reply.
                Assert.Contains("*IDN? Valraren,Controller stand-in", w.Log);
                Assert.Contains("Communication connected successfully.", w.Log);
                Assert.True(w.Get<Button>("btnSend").Enabled);
                Assert.True(w.Get<Button>("btnSendSeq").Enabled);

                w.Send("SETPT 10");
                w.Send("SETPT?");
                Assert.Contains("SETPT? 10", w.Log);

                // Clicking Connect while connected disconnects and disables sending.
                w.Click("btnConnect");
                Assert.Equal("Connect", w.Get<Button>("btnConnect").Text);
                Assert.False(w.Get<Button>("btnSend").Enabled);
                Assert.Contains("Communication closed: GPIB on address 1", w.Log);
            }
        }

        [Fact]
        public void ErrorIconShowsAndClearsTheError()
        {
            using (Window w = new Window())
            {
                w.ConnectGpib();
                PictureBox icon = w.Get<PictureBox>("pictureError");
                w.Send("VENT");
                Assert.True(icon.Visible);

                // OnClick is protected, so reflection raises the icon's Click as a user click
                // would.
                Action clickIcon = () => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(icon, new object[] { EventArgs.Empty });
                Dialogs dialogs = new Dialogs(Dialogs.Press("OK"));
                clickIcon();
                dialogs.Stop();
                // The message starts with the stored error text, here the E02 left by VENT.
                Assert.StartsWith("Error caught: \r\nE", dialogs.Texts.Single());
                // Showing the message hides the icon again.
                Assert.False(icon.Visible);

                // A clean control clears the icon; a query for an unknown name sets it.
                w.Send("SETPT 3");
                Assert.False(icon.Visible);
                // The controller answers this query with "E01 unknown query NEVERSET".
                w.Send("NEVERSET?");
                Assert.True(icon.Visible);

                // With no stored text and no link, the click shows an empty error.
                w.Click("btnConnect");
                dialogs = new Dialogs(Dialogs.Press("OK"));
                clickIcon();
                dialogs.Stop();
                // After disconnecting, the message has nothing after its heading, and the icon
                // still hides.
                Assert.Equal("Error caught: \r\n", dialogs.Texts.Single());
                Assert.False(icon.Visible);
            }
        }

        [Fact]
        public void HelpMenusOpenTheirWindows()
        {
            using (Window w = new Window())
            {
                w.Get<ToolStripMenuItem>("instructionsToolStripMenuItem").PerformClick();
                // Single fails unless exactly one instructions window is open.
                Form instructions = Application.OpenForms.Cast<Form>().Single(f => f is FormInstructions);
                Assert.Contains("~REPEAT FROM N TIMES X", Dialogs.Find<TextBox>(instructions).Single().Text);

                w.Get<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();
                Form about = Application.OpenForms.Cast<Form>().Single(f => f is FormAbout);
                Assert.Contains("1.4.0", Dialogs.Find<Label>(about).Single().Text);
            }
        }

        [Fact]
        public void ResizingSetsTheLogHeight()
        {
            using (Window w = new Window())
            {
                w.Form.Height = 460;
                Assert.Equal((int)Math.Floor(0.21739130434782608 * w.Form.Height), w.Get<TextBox>("txtLog").Height);
                // Also fails if the log kept a height of 125 after the resize.
                Assert.NotEqual(125, w.Get<TextBox>("txtLog").Height);
            }
        }
    }
}
