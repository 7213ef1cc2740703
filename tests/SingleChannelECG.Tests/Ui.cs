using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ECGWindow = SingleChannelECG.SingleChannelECG;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SingleChannelECG.Tests
{
    /// <summary>
    /// Starts the main window as Main does, in a working directory of its own, and stands in for
    /// the user. Two timers, which also tick inside modal loops, close each message box (keeping
    /// its caption and text) and hand each new dialog to the test's next action.
    /// </summary>
    class Ui : IDisposable
    {
        public const string PortFile = "c:\\DORVORIX\\SECG_COMPORT.txt";
        public ECGWindow SECG;
        public string WorkDir;
        public List<string> Messages = new List<string>();
        public List<string> UnitLog = new List<string>();
        Process Unit;
        System.Windows.Forms.Timer MessageWatcher = new System.Windows.Forms.Timer { Interval = 50 };
        System.Windows.Forms.Timer DialogWatcher = new System.Windows.Forms.Timer { Interval = 50 };
        Queue<Action<Form>> DialogActions = new Queue<Action<Form>>();
        HashSet<Form> DialogsSeen = new HashSet<Form>();

        /// <summary>
        /// With no model the port file names a port that does not exist (simulation); otherwise
        /// the module stand-in is started with that model and serial number. Without workDir
        /// the window starts in a new, empty working directory.
        /// </summary>
        public Ui(string model = null, string serial = "2010003", string workDir = null)
        {
            WorkDir = workDir ?? Path.Combine(Path.GetTempPath(), "secg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(WorkDir);
            Directory.SetCurrentDirectory(WorkDir);
            MessageWatcher.Tick += CloseMessageBoxes;
            DialogWatcher.Tick += HandDialogs;
            MessageWatcher.Start();
            DialogWatcher.Start();
            for (int attempt = 1; ; attempt++)
            {
                File.Delete(PortFile);
                if (model == null) File.WriteAllText(PortFile, "/dev/ttyNONE");
                else StartUnit(model, serial);
                SECG = new ECGWindow();
                SECG.Show();
                // InitializeTimer (600 ms) shows the simulation message, or sets the relays once
                // the serial number is in.
                Pump(900);
                // The program gives the unit 5 ms to name itself, and this host's pseudo-terminals
                // now and then take longer: then the unit and the window are started again.
                if (model == null || !SECG.Text.Contains("SIMULATION") || attempt == 3) break;
                SECG.Close();
                StopUnit();
                Messages.Clear();
                ClearUnitLog();
            }
        }

        void StartUnit(string model, string serial)
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs", "ecg_unit.py"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            Unit = new Process();
            Unit.StartInfo = new ProcessStartInfo("python3", "\"" + Path.Combine(root, "stubs", "ecg_unit.py") + "\" " + model + " " + serial)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = WorkDir
            };
            Unit.OutputDataReceived += (s, e) => { if (e.Data != null) lock (UnitLog) UnitLog.Add(e.Data); };
            Unit.Start();
            Unit.BeginOutputReadLine();
            for (int i = 0; i < 500 && !File.Exists(PortFile); i++) Thread.Sleep(10);
        }

        void CloseMessageBoxes(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(f.Text + ": " + Field<string>(f, "msgbox_text"));
                    f.Close();
                }
        }

        void HandDialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f != SECG && f.GetType().Name != "MessageBoxForm" && f.Visible && DialogsSeen.Add(f) && DialogActions.Count > 0)
                    DialogActions.Dequeue()(f);
        }

        /// <summary>The next dialog that opens is handed to action, which must close it.</summary>
        public void WhenDialogOpens(Action<Form> action)
        {
            DialogActions.Enqueue(action);
        }

        public static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        /// <summary>Pumps until the stand-in has printed a line that holds text; returns it.</summary>
        public string WaitForUnit(string text, int ms = 3000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            do
            {
                lock (UnitLog)
                {
                    string line = UnitLog.FirstOrDefault(l => l.Contains(text));
                    if (line != null) return line;
                }
                Pump(20);
            } while (DateTime.Now < end);
            return null;
        }

        public void ClearUnitLog()
        {
            lock (UnitLog) UnitLog.Clear();
        }

        /// <summary>A click as the user makes it: the control's own OnClick.</summary>
        public static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
        }

        public void Click(string control)
        {
            Click(Field<Control>(SECG, control));
        }

        public bool Checked(string radio)
        {
            return Field<RadioButton>(SECG, radio).Checked;
        }

        public static T Field<T>(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return (T)f.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static void Call(object o, string method, params object[] args)
        {
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);
        }

        public static T Find<T>(Control parent, string text) where T : Control
        {
            return parent.Controls.OfType<T>().First(c => c.Text == text);
        }

        /// <summary>The graph's main curve (or the pacing markers, 1), in mV less the display offset.</summary>
        public double[] Curve(int curve = 0)
        {
            double YS = Field<double>(SECG, "YS");
            ZedGraph.IPointList points = SECG.GraphControl.GraphPane.CurveList[curve].Points;
            return Enumerable.Range(0, points.Count).Select(i => points[i].Y - YS).ToArray();
        }

        /// <summary>Computes n packets as the module's requests (or the simulation timer) do.</summary>
        public void Packets(int n)
        {
            for (int i = 0; i < n; i++) Call(SECG, "SendNextPacket");
        }

        public void Dispose()
        {
            if (!SECG.IsDisposed) SECG.Close();
            MessageWatcher.Stop();
            DialogWatcher.Stop();
            StopUnit();
        }

        void StopUnit()
        {
            if (Unit == null) return;
            Unit.Kill();
            Unit.WaitForExit();
        }
    }
}
