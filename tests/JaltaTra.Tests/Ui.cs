/*
 * Drives the real Form1 from tests without a person at the screen. Window opens the form and
 * reaches its private controls and handlers by reflection. Dialogs polls the open forms on a UI
 * timer and answers each new dialog with the next queued step. Only the newest Dialogs runs, held
 * in a static field, and all tests share the open forms list, so test parallelization is turned
 * off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JaltaTra;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JaltaTra.Tests
{
    /// <summary>
    /// Opens Form1 as the program does and reaches its private controls and handlers.
    /// </summary>
    class Window : IDisposable
    {
        public readonly Form1 Form = new Form1();

        public Window()
        {
            // Closes any dialog that a test does not answer itself.
            new Dialogs();
            Form.Show();
        }

        public T Get<T>(string name)
        {
            // The name must match a private instance field of Form1 exactly, and a value of the
            // wrong type fails the cast.
            return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void Call(string method, params object[] args)
        {
            typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, args);
        }

        public string Log
        {
            get { return Get<TextBox>("txtLog").Text; }
        }

        public string[] Rows
        {
            get { return Get<ListBox>("listBoxSeq").Items.Cast<object>().Select(o => o.ToString()).ToArray(); }
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        public void Send(string command)
        {
            Get<TextBox>("txtSend").Text = command;
            Click("btnSend");
        }

        public void Add(params string[] commands)
        {
            // Each command goes through the text box and the Add button in turn, so rows appear in
            // the order given.
            foreach (string command in commands)
            {
                Get<TextBox>("txtSend").Text = command;
                Click("btnAddToList");
            }
        }

        public void ConnectGpib()
        {
            Get<RadioButton>("radioGPIB").Checked = true;
            Get<ComboBox>("txtAddress").Text = "1";
            Click("btnConnect");
            // The test treats the caption Disconnect as proof that the connection opened.
            Assert.Equal("Disconnect", Get<Button>("btnConnect").Text);
        }

        public void Dispose()
        {
            // The open forms are copied to a list first, because closing a form changes the
            // collection being looped over.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Close();
            }
        }
    }

    /// <summary>
    /// Answers the dialogs that the next call opens, in order, from a timer on the UI thread. A
    /// dialog left over after the steps, or after 20 s, is closed so no test waits on a person.
    /// </summary>
    class Dialogs
    {
        public readonly List<string> Texts = new List<string>();
        readonly Queue<Func<Form, bool>> steps;
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly Timer timer = new Timer();
        readonly DateTime start = DateTime.Now;

        /// <summary>
        /// A new instance stops the previous one's timer, so only the latest set of steps answers
        /// dialogs.
        /// </summary>
        static Dialogs current;

        public Dialogs(params Func<Form, bool>[] answers)
        {
            if (current != null)
            {
                current.Stop();
            }
            current = this;
            steps = new Queue<Func<Form, bool>>(answers);
            timer.Interval = 100;
            timer.Tick += Tick;
            timer.Start();
        }

        /// <summary>
        /// This is a Windows Forms timer, so it fires on the UI thread, also while a modal dialog
        /// runs its own loop.
        /// </summary>
        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is Form1 || seen.Contains(f) || !f.Visible)
                {
                    continue;
                }
                // With no steps left, or 20 s after construction, modal forms are closed
                // unanswered and non-modal ones are left open.
                if (steps.Count == 0 || (DateTime.Now - start).TotalSeconds > 20)
                {
                    if (f.Modal)
                    {
                        f.Close();
                    }
                    continue;
                }
                // If the form has a private msgbox_text field, its value is recorded as the dialog
                // text; otherwise the title is recorded.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                string shown = text != null ? (string)text.GetValue(f) : f.Text;
                // A step that returns false stays at the head of the queue and is tried on the
                // next form or tick. On true, the text is kept and the form is marked so it is not
                // answered twice.
                if (steps.Peek()(f))
                {
                    Texts.Add(shown);
                    steps.Dequeue();
                    seen.Add(f);
                }
            }
        }

        public static Func<Form, bool> Press(string button)
        {
            return f =>
            {
                Button b = Find<Button>(f).FirstOrDefault(x => x.Text == button);
                if (b == null)
                {
                    return false;
                }
                b.PerformClick();
                return true;
            };
        }

        /// <summary>Types the value into dia_EnterValue and presses Enter.</summary>
        public static Func<Form, bool> Enter(string value)
        {
            return f =>
            {
                // Any other form is refused, so the step waits for the value dialog; the first
                // text box found receives the value.
                if (!(f is dia_EnterValue))
                {
                    return false;
                }
                Find<TextBox>(f).First().Text = value;
                Press("Enter")(f);
                return true;
            };
        }

        /// <summary>Types a path into Mono's file dialog and presses Save or Open.</summary>
        public static Func<Form, bool> File(string path, string button)
        {
            return f =>
            {
                Label label = Find<Label>(f).FirstOrDefault(x => x.Text == "File name:");
                if (label == null)
                {
                    return false;
                }
                // Picks the combo box level with the label. For example, with the label at Top 300
                // and boxes at Top 20 and 298, the differences 280 and 2 select the second box.
                Find<ComboBox>(f).OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = path;
                return Press(button)(f);
            };
        }

        /// <summary>
        /// Walks depth-first, yielding each control before its own children. The parent itself is
        /// never yielded.
        /// </summary>
        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T)
                {
                    yield return (T)c;
                }
                foreach (T inner in Find<T>(c))
                {
                    yield return inner;
                }
            }
        }

        public void Stop()
        {
            timer.Stop();
            timer.Dispose();
        }
    }
}
