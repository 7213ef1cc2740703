/*
 * A form that drives the main signal-generator form (SECG) through every combination of the
 * options ticked in a grid of check-box rows, applying one combination per timer tick. The
 * constructor builds the rows for cycle type "ACP" or "AHR" and lays them out. Start checks that
 * each row has a tick, counts the combinations, places each row on its first tick, starts the
 * timer and applies the first combination at once. Each tick writes the current row values into
 * SECG, calls SECG.Change, highlights the current boxes and advances the rows like an odometer,
 * with row 0 changing fastest. The tick after the last combination stops the timer and reports
 * completion.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SingleChannelECG
{
    public class AutocyclePacing : System.Windows.Forms.Form
    {

        /// <summary>
        /// Must be assigned by the caller before Start is clicked, because SetUpMainScreen and
        /// every tick write to it.
        /// </summary>
        public SingleChannelECG SECG;
        /// <summary>
        /// Count of combinations already applied; ChangeSettingsOnMainScreen increments it and
        /// Start resets it.
        /// </summary>
        int TestsDone = 0;
        /// <summary>
        /// Product of the ticked counts over all rows; it stays 0 until Start has run, which
        /// Continue relies on.
        /// </summary>
        int TotalTests = 0;
        Timer T1;
        /// <summary>
        /// Set by the advance step once the last row wraps, so the finishing branch runs one tick
        /// after the last combination was applied.
        /// </summary>
        bool AllTestsComplete = false;
        ECGParameter[] ECGParameters;
        /// <summary>
        /// Cycle type: "ACP" or "AHR" selects which rows are built and how their values map onto
        /// SECG.
        /// </summary>
        string CT;

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button TestStart;
        private System.Windows.Forms.Button TestStop;
        private NumericUpDown ChangeInterval;
        private Label label1;
        private Label label2;
        private Button ContinueTest;
        private Label TestStatus;
        private Button CloseAuto;
        private Button Group1Button;

        public AutocyclePacing(string CycleType)
        {
            InitializeComponent();
            // CT must be stored before SetUpScreen, since LoadECGParameters branches on it.
            CT = CycleType;
            SetUpScreen();
            SetUpTimer();
        }

        private void SetUpTimer()
        {
            T1 = new Timer();
            T1.Enabled = false;
            // The timer starts disabled; only StartTimer and Continue enable it.
            T1.Tick += new EventHandler(NextSetting);
        }

        private void TestStart_Click(object sender, EventArgs e)
        {
            // Runs before validation, so even a rejected Start resets the T-wave amplitude,
            // amplitude and selected output on SECG.
            SetUpMainScreen();
            if (!EachParameterHasOneSelected()) return;
            ResetAndCountTotalTests();
            GetAllParametersStartingPoint();
            StartTimer();
            // Called directly so the first combination appears immediately rather than after one
            // full interval.
            NextSetting(this, null);
        }

        /// <summary>
        /// Multiplies the ticked counts per row, e.g. rows with 2, 3 and 1 ticks give 1×2×3×1 = 6
        /// combinations.
        /// </summary>
        private void ResetAndCountTotalTests()
        {
            TotalTests = 1;
            TestsDone = 0;
            AllTestsComplete = false;
            int K = 0;
            for (var i = 0; i < ECGParameters.Length; i++)
            {
                for (var j = 0; j < ECGParameters[i].Selection.Length; j++)
                    if (ECGParameters[i].Selection[j].Checked) K++;
                TotalTests = K * TotalTests;
                K = 0;
            }
        }

        private void GetAllParametersStartingPoint()
        {
            for (var i = 0; i < ECGParameters.Length; i++) GetParameterStartingPoint(i);
        }

        /// <summary>
        /// Sets the row counter to its first ticked box; if none is ticked the counter is left
        /// unchanged.
        /// </summary>
        private void GetParameterStartingPoint(int i)
        {
            for (var j = 0; j < ECGParameters[i].Selection.Length; j++)
                if (ECGParameters[i].Selection[j].Checked)
                {
                    ECGParameters[i].counter = j; return;
                }
        }

        /// <summary>
        /// Shows one message per empty row, so two empty rows produce two message boxes.
        /// </summary>
        private bool EachParameterHasOneSelected()
        {
            bool NoErrors = true;
            for (var i = 0; i < ECGParameters.Length; i++)
                if (NoSelectionMade(ECGParameters[i]))
                {
                    ShowNoSelectionError();
                    NoErrors = false;
                }
            return NoErrors;
        }

        private void StartTimer()
        {
            // ChangeInterval is limited to 5–60 s in steps of 5, default 30, giving 30000 ms.
            T1.Interval = (int)ChangeInterval.Value * 1000; 
            T1.Enabled = true; 
        }

        private void SetUpMainScreen()
        {
            if (CT == "AHR") SECG.TWaveAmp.Value = 0;
            if (CT == "ACP") SECG.TWaveAmp.Value = 0.2M;
            SECG.Amplitude.Value = 1;
            // Output entry 7 is selected while cycling; NextSetting switches back to entry 0 when
            // done.
            SECG.MainOutput[7].Checked = true;       
        }

        private void NextSetting(object O, EventArgs E)
        {
            if (AllTestsComplete)
            {
                T1.Enabled = false;
                SECG.MainOutput[0].Checked = true;
                MessageBox.Show("All combinations complete", "End of test");
                SECG.Change();
                return;
            }

            // Runs before ChangeSettingsOnMainScreen increments TestsDone, so the third of 6
            // combinations shows "2 out of 6    33.3%".
            UpdateTestsCompleteIndication();
            ChangeSettingsOnMainScreen();
            SECG.Change();
    
            HighlightCurrentSettings();

            // The advance happens after applying, so counters already point at the next
            // combination when Stop is pressed and Continue resumes there.
            AllTestsComplete = FindNextSettingReturnTrueIfLast();
        }

        private void UpdateTestsCompleteIndication()
        {
            TestStatus.Text = "Tests complete: " + TestsDone + " out of " + TotalTests + "    " + ((float)TestsDone / TotalTests * 100d).ToString("0.0") + "%";
        }

        private void HighlightCurrentSettings()
        {
            for (var i = 0; i < ECGParameters.Length; i++)
            {
                for (var j = 0; j < ECGParameters[i].Selection.Length; j++)
                    if (j == ECGParameters[i].counter) ECGParameters[i].Selection[j].BackColor = Color.LightGreen;
                    else ECGParameters[i].Selection[j].BackColor = this.BackColor;
            }
        
        }

        /// <summary>
        /// Odometer step that relies on every row having a tick, which Start checks. Trace for AHR
        /// with ticks at 30 and 120 bpm, 1.0 mV and 40 ms (counters 0,1,0): the first call moves
        /// row 0 to 2 (120) and stops. The second call runs row 0 to 6, wraps it to 0 and carries;
        /// row 1 runs to 4 and wraps to 1; row 2 runs to 5, wraps to 0 and, being last, returns
        /// true after two combinations.
        /// </summary>
        private bool FindNextSettingReturnTrueIfLast()
        {
            bool AllDone = false;
            for (var j = 0; j < ECGParameters.Length; j++)
            {
                bool NextParameterFound = false;
                bool OK = false;
                while (!OK)
                {
                    ECGParameters[j].counter++;
                    // End-of-row is checked before IsSelected so Selection is never indexed at its
                    // length.
                    if (ECGParameters[j].IsEndOfLine())
                    {
                        NextParameterFound = true;
                        GetParameterStartingPoint(j);
                        if (j == ECGParameters.Length - 1) AllDone = true;
                    }
                    if (ECGParameters[j].IsSelected()) OK = true;
                }
                // Without a wrap there is no carry, so later rows keep their values.
                if (!NextParameterFound) { break; }
            }
            return AllDone;
        }

        private void ChangeSettingsOnMainScreen()
        {
            // Row indices here follow the build order in LoadECGParameters, and the string tests
            // must match the setting texts exactly.
            if (CT == "ACP")
            {
                SECG.PacingAmp.Value = ECGParameters[0].CurrentSelectionD();
                SECG.PacingDuration.Value = ECGParameters[1].CurrentSelectionD();
                if (ECGParameters[2].CurrentSelectionS() == "Synchronised")
                {
                    SECG.PacingSyncStatus.Checked = true;
                    SECG.FreqBPM.Value = 60;
                }
                else
                {
                    SECG.PacingSyncStatus.Checked = false;
                    // In asynchronous mode the pacing rate is fixed at 80 and the heart rate drops
                    // to 30; synchronised mode sets only the heart rate to 60.
                    SECG.PacingRate.Value = 80;
                    SECG.FreqBPM.Value = 30;
                }

                if (ECGParameters[3].CurrentSelectionS() == "Single") SECG.PacingSinglePulse.Checked = true;
                if (ECGParameters[3].CurrentSelectionS() == "Double -150ms") SECG.PacingDouble150ms.Checked = true;
                if (ECGParameters[3].CurrentSelectionS() == "Double -250ms") SECG.PacingDouble250ms.Checked = true;
                SECG.PacingOvershootTC.Value = ECGParameters[4].CurrentSelectionD();
                if (ECGParameters[5].CurrentSelectionS() == "On")
                {
                    SECG.Amplitude.Value = 1.0M;
                    SECG.TWaveAmp.Value = 0.2M; 
                }
                else
                {
                    SECG.Amplitude.Value = 0.0M; 
                    SECG.TWaveAmp.Value = 0.0M;
                }
            }

            if (CT == "AHR")
            {
                SECG.FreqBPM.Value = ECGParameters[0].CurrentSelectionD();
                SECG.Amplitude.Value = ECGParameters[1].CurrentSelectionD();
                SECG.QRSDuration.Value = ECGParameters[2].CurrentSelectionD();                  
            }
            TestsDone++;
        }

        private static void ShowNoSelectionError()
        {
            MessageBox.Show("Each row must have at least one item selected", "Message: Please review auto loop settings");
        }

        /// <summary>
        /// Besides testing for a tick, sets the counter to the first ticked box as a side effect;
        /// Start then sets it again through GetAllParametersStartingPoint.
        /// </summary>
        private bool NoSelectionMade(ECGParameter E)
        {
            bool Selection = false;
            for (var K = 0; K < E.length; K++)
                if (E.Selection[K].Checked)
                {
                    Selection = true;
                    E.counter = K;
                    break;
                }
            return !Selection;
        }

        private void TestStop_Click(object sender, EventArgs e)
        {
            // Only disables the timer; counters and TestsDone are kept so Continue resumes from
            // the same point.
            T1.Enabled = false;
        }

        /// <summary>
        /// Resumes from the current combination without resetting the counters. It needs a cycle
        /// that Start has counted (TotalTests stays 0 until then) and a checked entry in every row.
        /// </summary>
        private void Continue_Click(object sender, EventArgs e)
        {
            if (Array.Exists(ECGParameters, P => !Array.Exists(P.Selection, C => C.Checked))) { ShowNoSelectionError(); return; }
            if (TotalTests == 0) return;
            T1.Enabled = true;
        }

        /// <summary>
        /// One row of the grid: a title label, a check box per option, and a counter that indexes
        /// the current option and briefly equals Selection.Length during an advance.
        /// </summary>
        private class ECGParameter
        {
            public string name;
            public int length;
            public decimal[] values;
            public string[] settings;
            public string units;
            public Label TitleLabel;
            public CheckBox[] Selection;
            public int counter = 0;
            /// <summary>
            /// Horizontal pitch between boxes in PutOnScreen: 50 for numeric rows, 150 for text
            /// rows.
            /// </summary>
            public int Spacing;
            public string Type;

            public ECGParameter(string name, int length, decimal[] values, string units)
            {
                this.name = name;
                this.length = length;
                this.values = values;
                this.units = units;
                TitleLabel = new Label();
                TitleLabel.Text = name;
                string F = "0";
                // The format follows only the first value: Pacing Duration (0.1 first) shows
                // "0.1", "0.5", "1.0", "2.0"; Pacing Amplitude (2.0 first) shows "2", "-2", "100".
                if (values[0] < 1) F = "0.0";
                Selection = new CheckBox[length];
                for (int i = 0; i < length; i++)
                {
                    Selection[i] = new CheckBox();
                    CheckBox C = Selection[i];
                    C.Checked = false;
                    C.Text = values[i].ToString(F);
                    C.Size = new Size(50, 20);
                    // Only the last box carries the units and is widened to 70 to fit them.
                    if (i == length - 1) 
                    { 
                        C.Text += " " + units;
                        C.Size = new Size(70, 20);
                    }
                }
                Spacing = 50;
                Type = "Numerical";
            }

            /// <summary>
            /// Text rows leave values null, so only CurrentSelectionS applies to them; numeric rows
            /// leave settings null and use CurrentSelectionD.
            /// </summary>
            public ECGParameter(string name, int length, string[] settings)
            {
                this.name = name;
                TitleLabel = new Label();
                TitleLabel.Text = name;
                this.length = length;
                this.settings = settings;
                Selection = new CheckBox[length];
                for (int i = 0; i < length; i++)
                {
                    Selection[i] = new CheckBox();
                    CheckBox C = Selection[i];
                    C.Checked = false;
                    C.Text = settings[i];
                    C.Size = new Size(140, 20);
                }
                Spacing = 150;
                Type = "Text";
            }

            public decimal CurrentSelectionD()
            {
                return values[counter];
            }

            public string CurrentSelectionS()
            {
                return settings[counter];
            }

            public bool IsSelected()
            {
                return Selection[counter].Checked;
            }

            public bool IsEndOfLine()
            {
                if (counter == Selection.Length) return true;
                else return false;
            }
        }

        private void SetUpScreen()
        {
            LoadECGParameters();
            PutOnScreen();
        }

        /// <summary>
        /// Only "ACP" and "AHR" build rows; every box starts unticked.
        /// </summary>
        private void LoadECGParameters()
        {
            if (CT == "ACP")
            {
                ECGParameters = new ECGParameter[6];
                ECGParameters[0] = new ECGParameter("Pacing Amplitude", 10, new decimal[] { 2.0M, -2.0M, 100, -100, 300, -300, 500, -500, 700, -700 }, "mV");
                ECGParameters[1] = new ECGParameter("Pacing Duration", 4, new decimal[] { 0.1M, 0.5M, 1.0M, 2.0M }, "ms");
                ECGParameters[1].Selection[1].Checked = false;
                ECGParameters[1].Selection[2].Checked = false;
                ECGParameters[2] = new ECGParameter("Synchronisation", 2, new string[] { "Synchronised", "Asynchonised at 80bpm" });
                ECGParameters[3] = new ECGParameter("Number of Pulses", 3, new string[] { "Single", "Double -150ms", "Double -250ms" });
                ECGParameters[4] = new ECGParameter("Overshoot time constant", 6, new decimal[] { 0.0M, 4.0M, 10.0M, 20.0M, 50.0M, 100.0M }, "ms (Method A)");
                ECGParameters[5] = new ECGParameter("QRS / T", 2, new string[] { "On", "Off" });
                ECGParameters[5].Selection[1].Checked = false;
            }

            if (CT == "AHR")
            {
                // Only AHR retitles the form; ACP keeps the designer title.
                Text = "AUTO HEART RATE TESTING";
                ECGParameters = new ECGParameter[3];
                ECGParameters[0] = new ECGParameter("Heart Rate", 6, new decimal[] { 30.0M, 60.0M, 120.0M, 180.0M, 200.0M, 250.0M }, "bpm");
                ECGParameters[1] = new ECGParameter("QRS Amplitude", 4, new decimal[] { 0.5M, 1.0M, 2.0M, 5.0M }, "mV");
                ECGParameters[2] = new ECGParameter("QRS Duration", 5, new decimal[] { 40.0M, 70.0M, 80.0M, 100.0M, 120.0M }, "ms");
            }
        }

        /// <summary>
        /// Row j sits at y = j*25+10 and box i at x = 150 + i*Spacing, e.g. the third box of text
        /// row 2 lands at (450, 60); six rows reach y = 135, above the status label at 171.
        /// </summary>
        private void PutOnScreen()
        {
            for (var j = 0; j < ECGParameters.Length; j++)
            {
                ECGParameter E = ECGParameters[j];
                {
                    E.TitleLabel.Location = new Point(10, j * 25 + 10);
                    this.Controls.Add(E.TitleLabel);
                }

                for (var i = 0; i < E.length; i++)
                {
                    CheckBox C = E.Selection[i];
                    C.Location = new Point(150 + i * E.Spacing, j * 25 + 10);
                    this.Controls.Add(C);
                }

            }
        }

        private void CloseAuto_Click(object sender, EventArgs e)
        {
            // Stops the timer before closing so no tick writes to SECG afterwards.
            T1.Stop();
            Close();
        }

        private void Group1Button_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped before the designer components are disposed.
                T1.Stop();
                while (T1.Enabled) { }
                if (components != null) components.Dispose();
                
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed bottom strip of interval box, status label and buttons; the parameter
        /// rows are added later by SetUpScreen.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AutocyclePacing));
            this.TestStart = new System.Windows.Forms.Button();
            this.TestStop = new System.Windows.Forms.Button();
            this.ChangeInterval = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ContinueTest = new System.Windows.Forms.Button();
            this.TestStatus = new System.Windows.Forms.Label();
            this.CloseAuto = new System.Windows.Forms.Button();
            this.Group1Button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ChangeInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // TestStart
            // 
            this.TestStart.Location = new System.Drawing.Point(293, 204);
            this.TestStart.Name = "TestStart";
            this.TestStart.Size = new System.Drawing.Size(75, 23);
            this.TestStart.TabIndex = 0;
            this.TestStart.Text = "Start (Reset)";
            this.TestStart.UseVisualStyleBackColor = true;
            this.TestStart.Click += new System.EventHandler(this.TestStart_Click);
            // 
            // TestStop
            // 
            this.TestStop.Location = new System.Drawing.Point(374, 204);
            this.TestStop.Name = "TestStop";
            this.TestStop.Size = new System.Drawing.Size(75, 23);
            this.TestStop.TabIndex = 1;
            this.TestStop.Text = "Stop";
            this.TestStop.UseVisualStyleBackColor = true;
            this.TestStop.Click += new System.EventHandler(this.TestStop_Click);
            // 
            // ChangeInterval
            // 
            this.ChangeInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ChangeInterval.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.ChangeInterval.Location = new System.Drawing.Point(187, 202);
            this.ChangeInterval.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.ChangeInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.ChangeInterval.Name = "ChangeInterval";
            this.ChangeInterval.Size = new System.Drawing.Size(69, 26);
            this.ChangeInterval.TabIndex = 2;
            this.ChangeInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ChangeInterval.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.Location = new System.Drawing.Point(80, 207);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 16);
            this.label1.TabIndex = 3;
            this.label1.Text = "Change Interval";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label2.Location = new System.Drawing.Point(262, 207);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 16);
            this.label2.TabIndex = 3;
            this.label2.Text = "s";
            // 
            // ContinueTest
            // 
            this.ContinueTest.Location = new System.Drawing.Point(455, 204);
            this.ContinueTest.Name = "ContinueTest";
            this.ContinueTest.Size = new System.Drawing.Size(75, 23);
            this.ContinueTest.TabIndex = 4;
            this.ContinueTest.Text = "Continue";
            this.ContinueTest.UseVisualStyleBackColor = true;
            this.ContinueTest.Click += new System.EventHandler(this.Continue_Click);
            // 
            // TestStatus
            // 
            this.TestStatus.AutoSize = true;
            this.TestStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.TestStatus.Location = new System.Drawing.Point(80, 171);
            this.TestStatus.Name = "TestStatus";
            this.TestStatus.Size = new System.Drawing.Size(0, 16);
            this.TestStatus.TabIndex = 5;
            // 
            // CloseAuto
            // 
            this.CloseAuto.Location = new System.Drawing.Point(558, 204);
            this.CloseAuto.Name = "CloseAuto";
            this.CloseAuto.Size = new System.Drawing.Size(75, 23);
            this.CloseAuto.TabIndex = 6;
            this.CloseAuto.Text = "Close";
            this.CloseAuto.UseVisualStyleBackColor = true;
            this.CloseAuto.Click += new System.EventHandler(this.CloseAuto_Click);
            // 
            // Group1Button
            // 
            this.Group1Button.Location = new System.Drawing.Point(650, 12);
            this.Group1Button.Name = "Group1Button";
            this.Group1Button.Size = new System.Drawing.Size(75, 23);
            this.Group1Button.TabIndex = 7;
            this.Group1Button.Text = "Group1";
            this.Group1Button.UseVisualStyleBackColor = true;
            this.Group1Button.Visible = false;
            this.Group1Button.Click += new System.EventHandler(this.Group1Button_Click);
            // 
            // AutocyclePacing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 247);
            this.Controls.Add(this.Group1Button);
            this.Controls.Add(this.CloseAuto);
            this.Controls.Add(this.TestStatus);
            this.Controls.Add(this.ContinueTest);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ChangeInterval);
            this.Controls.Add(this.TestStop);
            this.Controls.Add(this.TestStart);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AutocyclePacing";
            this.Text = "Automatic Pacing Test";
            ((System.ComponentModel.ISupportInitialize)(this.ChangeInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
