/*
 * Covers the stored sequence list from editing to running. Rows show as "N: command", and every
 * edit must renumber them. The insert buttons prompt for values and reject bad ones with a
 * message. Sending runs the rows in order, handling ~REPEAT, ~DELAY and ~WAIT STABLE lines, and
 * Abort or a disconnect stops the run after the delay in progress. Saving writes one command per
 * line, and loading reads them back.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace JaltaTra.Tests
{
    public class SequenceTests
    {
        [Fact]
        public void EditingKeepsRowsNumbered()
        {
            using (Window w = new Window())
            {
                w.Add("A 1", "B 2", "X 9");
                // Removes the last row, X 9, so C 3 becomes row 3.
                w.Click("btnRemoveLastFromList");
                w.Add("C 3");
                Assert.Equal(new[] { "1: A 1", "2: B 2", "3: C 3" }, w.Rows);

                ListBox list = w.Get<ListBox>("listBoxSeq");
                list.SelectedIndex = 1;
                w.Click("btnMoveUp");
                Assert.Equal(new[] { "1: B 2", "2: A 1", "3: C 3" }, w.Rows);
                // The selection follows the moved row up to index 0.
                Assert.Equal(0, list.SelectedIndex);
                // Moving the top row up leaves the list unchanged.
                w.Click("btnMoveUp");
                Assert.Equal("1: B 2", w.Rows[0]);
                list.SelectedIndex = 1;
                w.Click("btnMoveDown");
                Assert.Equal(new[] { "1: B 2", "2: C 3", "3: A 1" }, w.Rows);
                w.Click("btnMoveDown");
                Assert.Equal("3: A 1", w.Rows[2]);

                // Answers in order: Yes deletes the double-clicked row, No declines the first
                // Clear, and Yes accepts the second.
                Dialogs dialogs = new Dialogs(Dialogs.Press("Yes"), Dialogs.Press("No"), Dialogs.Press("Yes"));
                System.Drawing.Rectangle row = list.GetItemRectangle(0);
                // Double-clicks a point inside row 0's rectangle so the handler finds that row.
                w.Call("listBoxSeq_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, row.X + 5, row.Y + 2, 0));
                Assert.Equal(new[] { "1: C 3", "2: A 1" }, w.Rows);
                w.Add("D 4");
                Assert.Equal("3: D 4", w.Rows[2]);

                w.Click("btnClear");
                // Clear was declined, so all three rows remain.
                Assert.Equal(3, w.Rows.Length);
                w.Click("btnClear");
                dialogs.Stop();
                Assert.Empty(w.Rows);
                w.Add("E 5");
                // Numbering restarts at 1 after the list is emptied.
                Assert.Equal("1: E 5", w.Rows.Single());
            }
        }

        [Fact]
        public void InsertsGoThroughTheValueDialog()
        {
            using (Window w = new Window())
            {
                Dialogs dialogs = new Dialogs(Dialogs.Press("OK"));
                w.Click("btnInsertRepeatFromTimesN");
                // A repeat needs at least one row to point back to.
                Assert.Equal("Please enter a sequence before adding a repeat command", dialogs.Texts.Single());

                w.Add("SETPT 1");
                // Values for five clicks: "2" adds ~DELAY 2, "abc" and "" add nothing, ~WAIT
                // STABLE takes no value, and "7" adds ~DELAY 7.
                dialogs = new Dialogs(Dialogs.Enter("2"), Dialogs.Enter("abc"), Dialogs.Enter(""), Dialogs.Enter("7"));
                w.Click("btnInsertDelay");
                w.Click("btnInsertDelay");
                w.Click("btnInsertDelay");
                w.Click("btnInsertWaitStable");
                w.Click("btnInsertDelay");
                Assert.Equal(new[] { "1: SETPT 1", "2: ~DELAY 2", "3: ~WAIT STABLE", "4: ~DELAY 7" }, w.Rows);

                // Prompts and messages land in Texts in order, so Texts[1], [3], [5] and [8] are
                // the error messages. Starts 5 and 0 fall outside rows 1 to 4, 1.5 does not parse,
                // and a count of -1 is below 0, each closed with OK. Only the final start 2 with
                // count 3 adds a row.
                dialogs = new Dialogs(Dialogs.Enter("5"), Dialogs.Press("OK"), Dialogs.Enter("0"), Dialogs.Press("OK"),
                    Dialogs.Enter("1.5"), Dialogs.Press("OK"), Dialogs.Enter("2"), Dialogs.Enter("-1"), Dialogs.Press("OK"),
                    Dialogs.Enter("1"), Dialogs.Enter("3x"), Dialogs.Enter(""), Dialogs.Enter("2"), Dialogs.Enter("3"));
                for (int i = 0; i < 7; i++)
                {
                    w.Click("btnInsertRepeatFromTimesN");
                }
                dialogs.Stop();
                Assert.StartsWith("Starting sequence index must be between 1 and 4", dialogs.Texts[1]);
                Assert.StartsWith("Starting sequence index must be between 1 and 4", dialogs.Texts[3]);
                Assert.StartsWith("Unable to parse the value: 1.5", dialogs.Texts[5]);
                Assert.StartsWith("Number of times to repeat must be greater or equal to 0", dialogs.Texts[8]);
                Assert.Equal(new[] { "1: SETPT 1", "2: ~DELAY 2", "3: ~WAIT STABLE", "4: ~DELAY 7", "5: ~REPEAT FROM 2 TIMES 3" }, w.Rows);
            }
        }

        [Fact]
        public void SendSequenceRunsRepeatsDelaysAndWaits()
        {
            using (Window w = new Window())
            {
                w.ConnectGpib();
                // Rows 1 and 2 run three times through row 3's two repeats, and the lower-case
                // first row is logged upper-case. Row 6 repeats zero times. Rows 7 and 8, one
                // missing TIMES and one starting at 0, are rejected.
                w.Add("sour:setpt 30", "SOUR:SETPT?", "~REPEAT FROM 1 TIMES 2", "~DELAY 0.6", "~WAIT STABLE", "~REPEAT FROM 4 TIMES 0",
                    "~REPEAT FROM 1", "~REPEAT FROM 0 TIMES 1");
                string countdown = "";
                // Records each window's label and returns true only for the delay window once its
                // countdown reads 01 sec.
                Dialogs dialogs = new Dialogs(f =>
                {
                    countdown = Dialogs.Find<Label>(f).Single().Text;
                    return f is win_Delay && countdown.Contains("01 sec");
                });
                w.Click("btnSendSeq");
                dialogs.Stop();

                // Three runs of rows 1 and 2: the first pass plus two repeats.
                Assert.Equal(3, Regex.Matches(w.Log, "^1: SOUR:SETPT 30\r$", RegexOptions.Multiline).Count);
                Assert.Equal(3, Regex.Matches(w.Log, "^2: SOUR:SETPT\\? 30\r$", RegexOptions.Multiline).Count);
                Assert.Contains("3: Repeating back to command 1, time # 2", w.Log);
                Assert.Contains("3: Completed repeating from command 3 back to 1", w.Log);
                // The countdown formats hours, minutes and seconds as two digits each.
                Assert.Equal("Time left 00 hours 00 min 01 sec\r\n", countdown);
                Assert.Matches("5: Instrument went stable after [0-9.]+ seconds", w.Log);
                Assert.Contains("6: Completed repeating from command 6 back to 4", w.Log);
                Assert.Contains("7: Invalid ~REPEAT command", w.Log);
                Assert.Contains("8: Invalid ~REPEAT command", w.Log);
                // Abort is disabled again once the sequence finishes.
                Assert.False(w.Get<Button>("btnAbort").Enabled);
            }
        }

        [Fact]
        public void AbortOrDisconnectStopsTheSequenceAfterTheRunningDelay()
        {
            using (Window w = new Window())
            {
                w.ConnectGpib();
                w.Add("~DELAY 1", "SETPT 8");
                Dialogs dialogs = new Dialogs(f =>
                {
                    // Clicks Abort as soon as any window appears during the run.
                    w.Click("btnAbort");
                    return f is win_Delay;
                });
                w.Click("btnSendSeq");
                dialogs.Stop();
                // Row 2 must never be sent once the delay ends after Abort.
                Assert.DoesNotContain("2: SETPT 8", w.Log);

                dialogs = new Dialogs(f =>
                {
                    if (f is win_Delay)
                    {
                        // Disconnecting while the delay window is up also stops the run and leaves
                        // the link closed.
                        w.Click("btnConnect");
                    }
                    return f is win_Delay;
                });
                w.Click("btnSendSeq");
                dialogs.Stop();
                Assert.DoesNotContain("2: SETPT 8", w.Log);
                Assert.Equal("Connect", w.Get<Button>("btnConnect").Text);
            }
        }

        [Fact]
        public void SaveAndLoadKeepOneCommandPerLine()
        {
            // The process id keeps the file name apart from other runs.
            string file = Path.Combine(Path.GetTempPath(), "jaltatra-test-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".txt");
            string again = file.Replace(".txt", "-again.txt");
            using (Window w = new Window())
            {
                w.Add("SOUR:PRES 1", "~DELAY 2", "~WAIT STABLE");
                Dialogs dialogs = new Dialogs(Dialogs.File(file, "Save"));
                w.Get<ToolStripMenuItem>("saveStoredSequenceToolStripMenuItem").PerformClick();
                // Each saved line drops the "N:" prefix but keeps the space that followed it.
                Assert.Equal(new[] { " SOUR:PRES 1", " ~DELAY 2", " ~WAIT STABLE" }, File.ReadAllLines(file));

                ListBox list = w.Get<ListBox>("listBoxSeq");
                // Removing a row first shows that loading replaces the list instead of appending
                // to it.
                list.Items.RemoveAt(0);
                dialogs = new Dialogs(Dialogs.File(file, "Open"));
                w.Get<ToolStripMenuItem>("loadStoredSequenceToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "1: SOUR:PRES 1", "2: ~DELAY 2", "3: ~WAIT STABLE" }, w.Rows);
                dialogs = new Dialogs(Dialogs.File(again, "Save"));
                w.Get<ToolStripMenuItem>("saveStoredSequenceToolStripMenuItem").PerformClick();
                dialogs.Stop();
                // Saving what was loaded writes the same text, so the round trip is stable.
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(again));
                w.Add("SETPT 2");
                // Numbering continues after the loaded rows.
                Assert.Equal("4: SETPT 2", w.Rows[3]);
            }
            File.Delete(file);
            File.Delete(again);
        }
    }
}
