// Test helper: builds FormUSBdll as Program does, on the stand-in serial line, and works it the way
// a user does, in a message loop bounded in time. Modal boxes are recorded and closed; a file
// dialog gets FileToPick typed into its name box and is accepted.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using USBdllTest;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IncubatorShaker.Tests
{
    public sealed class FormDriver : IDisposable
    {
        public readonly FormUSBdll Form;
        public readonly string Folder;
        public readonly List<string> Boxes = new List<string>();
        public string FileToPick;
        readonly System.Windows.Forms.Timer watchdog = new System.Windows.Forms.Timer { Interval = 50 };
        Exception failure;

        public FormDriver(string standInPorts = "COM5:2:1")
        {
            Environment.SetEnvironmentVariable("STANDIN_PORTS", standInPorts);
            Folder = Path.Combine(Path.GetTempPath(), "incubator-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;      // the log file goes here
            Application.ThreadException += Failed;
            Form = new FormUSBdll();
            Form.Show();
            // the dialogs start in the test's folder, as if the user had gone there
            Field<OpenFileDialog>("openBatchFile").InitialDirectory = Folder;
            Field<OpenFileDialog>("openFlashFile").InitialDirectory = Folder;
            watchdog.Tick += CloseModalBoxes;
            watchdog.Start();
        }

        void Failed(object sender, ThreadExceptionEventArgs e)
        {
            failure = e.Exception;
        }

        public T Field<T>(string name)
        {
            return (T)typeof(FormUSBdll).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public string Text(string control)
        {
            return Field<Control>(control).Text;
        }

        public void SetText(string control, string text)
        {
            Field<Control>(control).Text = text;
        }

        public string Log
        {
            get { return Text("logWindow"); }
        }

        public object Call(string method, params object[] arguments)
        {
            return typeof(FormUSBdll).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, arguments);
        }

        /// <summary>Clicks a button on its tab, as a user does.</summary>
        public void Click(string button)
        {
            Button b = Field<Button>(button);
            TabPage page = b.Parent as TabPage;
            if (page != null)
                ((TabControl)page.Parent).SelectedTab = page;
            b.PerformClick();
            Pump();
        }

        /// <summary>Picks a port from a port list; the form then refreshes the list.</summary>
        public void SelectPort(string combo, string port)
        {
            ComboBox box = Field<ComboBox>(combo);
            box.Text = port;
            if (!box.Items.Contains(port))
                box.Items.Add(port);
            box.SelectedIndex = box.Items.IndexOf(port);
        }

        /// <summary>Runs the message loop until the condition holds, at most the given time.</summary>
        public bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                Pump();
                if (condition())
                    return true;
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Thread.Sleep(2);
            }
        }

        void Pump()
        {
            Application.DoEvents();
            if (failure != null)
            {
                Exception e = failure;
                failure = null;
                throw new Exception("exception in the form's message loop", e);
            }
        }

        public bool Timer(string name)
        {
            return Field<System.Windows.Forms.Timer>(name).Enabled;
        }

        public void OpenPort1()
        {
            Click("bOpen");
            Assert.False(Field<Button>("bOpen").Enabled, "port 1 did not open: " + string.Join(" | ", Boxes));
        }

        /// <summary>Sends a free command with SendCom and waits for its reply in the log window.</summary>
        public string SendCom(string command)
        {
            int sent = Log.Length + command.Length + " --> ".Length;
            SetText("textCommand", command);
            Click("bDllRFV");
            Assert.True(Until(() => Log.Length > sent && Field<int>("MsgLengthISR") == 0), "no reply to " + command);
            return Log.Substring(sent);
        }

        /// <summary>Clicks a button that starts a timerPollCom sequence and waits for its end.</summary>
        public void Sequence(string button)
        {
            Click(button);
            Assert.True(Until(() => !Timer("timerPollCom")), button + " did not finish");
        }

        void CloseModalBoxes(object sender, EventArgs e)
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
            {
                Label fileName = box.Controls.OfType<Label>().FirstOrDefault(l => l.Text == "File name:");
                if (fileName == null)
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Boxes.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    box.Close();
                }
                else if (FileToPick == null)
                    box.BeginInvoke((Action)box.Controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick);
                else
                {
                    ComboBox name = box.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox))
                        .OrderBy(c => Math.Abs(c.Top - fileName.Top)).First();
                    name.Text = FileToPick;
                    FileToPick = null;
                    // clicked after this tick, so that a box it opens is closed by the next one
                    box.BeginInvoke((Action)box.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick);
                }
            }
        }

        public void Dispose()
        {
            watchdog.Dispose();
            foreach (string port in new[] { "comport", "comport2", "comport3", "comport4", "comport5" })
                Field<Com>(port).closeCom();
            Field<IContainer>("components").Dispose();      // stops the form's timers
            StreamWriter log = Field<StreamWriter>("myStreamWriter");
            if (log != null)
                log.Dispose();
            Form.Dispose();
            Application.ThreadException -= Failed;
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Folder, true);
        }
    }
}
