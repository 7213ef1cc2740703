/*
 * Steps an operator through a calibration record held in a grid. Rows are loaded from an embedded
 * text resource, and entering a row's Measurement cell stages that row's relay and signal settings
 * on the SECG window and pushes them with SetRelays. Leaving a cell records its row, so the next
 * CellEnter can grade it: percentage error is computed from Nominal and the typed Measurement and
 * compared with Limit. Rows that are derived from earlier readings, or that do not apply to the
 * connected type, are filled in and skipped through the CallBack timer, which moves the current
 * cell on and so re-enters CellEnter. On the final row the Pass count is checked against an
 * expected total, and the grid is copied to the clipboard and written to a dated text file.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace SingleChannelECG
{
    /// <summary>
    /// Grid-driven calibration dialog. SECG must be assigned before the first timer tick, because
    /// StartUpTimer_Tick and every CellEnter dereference it without a null check.
    /// </summary>
    public class CalibrationForm : Form
    {
        /// <summary>
        /// Main window whose check boxes, numeric controls and SetRelays call stage and apply each
        /// step. This form only writes to it.
        /// </summary>
        public SingleChannelECG SECG;
        private string S = "";
        private StreamReader F;
        /// <summary>
        /// Instruction text for each grid row, indexed by zero-based row number. A resource with
        /// more than 70 lines throws IndexOutOfRangeException in the constructor.
        /// </summary>
        private string[] CalInstr = new string[70];
        /// <summary>
        /// Amplitude held for a deferred "SqW" request until CallBackTimer_Tick applies it.
        /// </summary>
        private decimal CalAmp;
        /// <summary>
        /// Row most recently left, written by CellLeave and graded on the next CellEnter.
        /// </summary>
        private int PreviousCell = 0;
        /// <summary>
        /// Row that DataGridCallBackOption_Tick moves to when a step is skipped.
        /// </summary>
        private int NextCell = 0;
        /// <summary>
        /// Single pending request slot for CallBackTimer_Tick. A later request in the same step
        /// overwrites an earlier one, so only the last is carried out.
        /// </summary>
        private string CallBackTimerRequest = "";
        private Timer SlowDownTimer = new System.Windows.Forms.Timer();
        private bool ReadyForNextSetting = true;

        /// <summary>
        /// Each resource line is fixed-width: Parameter at 0–22, Nominal at 23–28, Limit at 30–33,
        /// and the instruction from 35 on. A line shorter than 35 characters makes Substring throw.
        /// </summary>
        public CalibrationForm(bool Version4)
        {
            InitializeComponent();
            // The resource name is chosen here, but later code also reads SECG.Version4. The two
            // must agree, or row-based switches and fixed row indices point at the wrong steps.
            if (Version4) GetTheStream("CalVersion4.txt"); else GetTheStream("Cal2.txt");
            int n = 0;
            while (!F.EndOfStream)
            {
                S = F.ReadLine();
                CalInstr[n] = S.Substring(35);
                // Step labels are one-based, so row index n is shown as "#n+1". SetUpVersion4
                // switches on this same one-based number.
                CalibrationRecord.Rows.Add("#" + (n + 1).ToString(), S.Substring(0, 23), S.Substring(23, 6), S.Substring(30, 4));
                CalibrationRecord[Error.Index, n].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                // A leading '*' in the parameter text leaves Nominal and Measurement at the
                // default alignment.
                if (S[0] != '*')
                {
                    CalibrationRecord[Nominal.Index, n].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                    CalibrationRecord[Measurement.Index, n].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                }
                // A leading '*' in the instruction marks a step with nothing to type, so its
                // Measurement cell is prefilled and locked.
                if (CalInstr[n][0] == '*')
                {
                    CalibrationRecord[Measurement.Index, n].Value = "None required";
                    CalibrationRecord[Measurement.Index, n].ReadOnly = true;
                }
                // For the non-Version4 file, any row whose characters 3–5 read "Cap" is locked
                // against typing. Its Measurement cell can still be written by code.
                if (!Version4)
                    if (S.Substring(3, 3) == "Cap") CalibrationRecord[Measurement.Index, n].ReadOnly = true;
                n++;
            }
            // Row 28's reading is locked.
            CalibrationRecord[Measurement.Index, 28].ReadOnly = true;
            F.Close();

            // The 500 ms tick re-runs CellEnter once ReadyForNextSetting has been set again.
            SlowDownTimer.Interval = 500;
            SlowDownTimer.Tick += SlowDownTimer_Tick;

            // CellLeave must fire before CellEnter for PreviousCell to hold the row being left.
            // The grid raises them in that order when the current cell moves.
            CalibrationRecord.CellLeave += CalibrationRecord_CellLeave;
            CalibrationRecord.CellEnter += CalibrationRecord_CellEnter;
        }

        /// <summary>
        /// Marks the form ready and replays CellEnter for the current cell. CellEnter reads only
        /// CurrentCell, so the null event arguments are never used.
        /// </summary>
        private void SlowDownTimer_Tick(object sender, EventArgs e)
        {
            ReadyForNextSetting = true;
            CalibrationRecord_CellEnter(this, null);
        }

        /// <summary>
        /// Runs once per row entry, whether by the user, by StartUpTimer_Tick or by the CallBack
        /// timer. In order it computes any derived value, clears outputs, stages and applies the
        /// new step, shows its instructions, grades the row just left, and on the final row
        /// produces the summary.
        /// </summary>
        private void CalibrationRecord_CellEnter(object sender, DataGridViewCellEventArgs e)
        {

            if (!ReadyForNextSetting)
            {
                ReadyForNextSetting = false;
                SlowDownTimer.Start();
            }
            else
            {

                int j = CalibrationRecord.CurrentCell.RowIndex;
                // Must run before the step is staged. For calculated rows it writes Measurement
                // and returns true, which suppresses setup and instructions and triggers the
                // automatic advance.
                bool StepForwardNeeded = PerformCalcIfRequired_ReturnTrueIfStepForwardNeeded(j);
                // Every step starts from all lead and ZSC outputs off and InputImpedance on. A
                // step's setup then turns on only what it needs.
                ClearOutputRelays();
                // For SEC1 on the older file, rows 8–16 and 23–40 (steps #9–#17 and #24–#41) are
                // marked N/A and skipped, so they carry no Pass and are left out of the final
                // count.
                if (!SECG.Version4)
                    if (SECG.SECGType == "SEC1")
                    if ((j > 7 && j < 17) || (j > 22 && j < 41))
                    {
                        CalibrationRecord.CurrentCell.Value = "N/A";
                        StepForwardNeeded = true;
                    }
                // For SEC3 the skipped ranges are narrower: rows 10–16 and 27–40.
                if (!SECG.Version4)
                    if (SECG.SECGType == "SEC3")
                    if ((j > 9 && j < 17) || (j > 26 && j < 41))
                    {
                        CalibrationRecord.CurrentCell.Value = "N/A";
                        StepForwardNeeded = true;
                    }

                // Relay and signal settings are only staged on SECG controls here. Nothing reaches
                // the hardware until SetRelays runs.
                // Under Mono, ShowDialog disables the main window and with it every switch that
                // SetZ and SetO test, so it is enabled while the step is staged.
                bool MainWindowEnabled = SECG.Enabled;
                SECG.Enabled = true;
                if (SECG.Version4) SetUpVersion4(j, StepForwardNeeded); else SetUpVersion3(j, StepForwardNeeded);
                SECG.Enabled = MainWindowEnabled;


                SECG.SetRelays(this, null);

                // Instructions use '@' as a line-break marker. For example, "Connect@Press OK" is
                // shown on two lines. Skipped steps leave the previous text in the box.
                if (!StepForwardNeeded)
                {
                    string s = "";
                    for (int i = 0; i < CalInstr[j].Length; i++)
                    {
                        string c = CalInstr[j].Substring(i, 1);
                        if (c == "@") s += "\r\n";
                        else s += c;
                    }
                    CalInstructionBox.Text = s;
                }

                // Grades the row left, not the row entered. Any of Nominal, Limit or Measurement
                // being zero or unreadable yields "---". For example, Nominal 10, Measurement 10.3
                // and Limit 2 give (10.3/10 − 1) × 100 = 3.0%, which is above 2 and so shows
                // "Fail".
                int k = PreviousCell;
                double Nom = GetGridValue(Nominal.Index, k);
                double Lim = GetGridValue(Limit.Index, k);
                double Meas = GetGridValue(Measurement.Index, k);
                if ((Nom != 0) && (Lim != 0) && (Meas != 0))
                {
                    double Err = ((Meas / Nom) - 1) * 100;
                    // Row 64 is where the non-Version4 DividerRatio result is written, and it is
                    // shown with two decimals instead of one.
                    if (k != 64) CalibrationRecord[Error.Index, k].Value = Err.ToString("0.0") + "%";
                    else CalibrationRecord[Error.Index, k].Value = Err.ToString("0.00") + "%";


                    if (Math.Abs(Err) > Lim) CalibrationRecord[Result.Index, k].Value = "Fail";
                    else CalibrationRecord[Result.Index, k].Value = "Pass";
                }
                else
                {
                    CalibrationRecord[Error.Index, k].Value = "---";
                    CalibrationRecord[Result.Index, k].Value = "---";
                }

                // Advancing is deferred to the CallBack timer, not done here, because CellEnter is
                // still running for the current cell when this line runs.
                if (StepForwardNeeded)
                {
                    NextCell = j + 1;
                    CallBack.Start();
                }

                // The final row is row 67 on the older file or row 31 on Version4. The non-strict
                // | means both conditions are always evaluated.
                if ((j == 67) | (SECG.Version4 & (j == 31)))
                {
                    int i = 0;
                    // Counts Pass over every row except the last. The try/catch skips cells whose
                    // Value is null, where ToString would throw.
                    for (int k2 = 0; k2 < CalibrationRecord.RowCount - 1; k2++)
                        try { if (CalibrationRecord[Result.Index, k2].Value.ToString() == "Pass") i++; } catch { }
                    CalibrationRecord[Measurement.Index, j].Value = i.ToString();
                    CalibrationRecord[Error.Index, j].Value = "---";
                    int n = 0;
                    // The expected Pass total depends on SECGType. Version4 is tested last, so it
                    // overrides the type.
                    if (SECG.SECGType == "SECG") n = 43;
                    if (SECG.SECGType == "SEC1") n = 25;
                    if (SECG.SECGType == "SEC3") n = 29;
                    if (SECG.Version4) n = 22;
                    CalibrationRecord[Nominal.Index, j].Value = n.ToString();
                    if (i == n) CalibrationRecord[Result.Index, j].Value = "Pass";
                    else CalibrationRecord[Result.Index, j].Value = "Fail";

                    // Passing true to SetDataObject keeps the copied grid on the clipboard after
                    // the application exits.
                    CalibrationRecord.SelectAll();
                    DataObject d = CalibrationRecord.GetClipboardContent();
                    Clipboard.SetDataObject(d, true);
                    CalibrationRecord.ClearSelection();

                    if (!Directory.Exists(@"c:\DORVORIX")) Directory.CreateDirectory(@"c:\DORVORIX");
                    // The file name carries the date as yyyyMMdd, so a second run on the same day
                    // overwrites the earlier file.
                    string date = System.DateTime.Now.Year.ToString() +
                       System.DateTime.Now.Month.ToString("00") +
                       System.DateTime.Now.Day.ToString("00");
                    System.IO.File.WriteAllText(@"c:\DORVORIX\SECG_Cal" + date + ".txt", d.GetText());
                }
            }
        }

        /// <summary>
        /// Switches on the zero-based row index. Rows with no case get only the cleared outputs
        /// from ClearOutputRelays. Calculated and skipped rows are not set up at all.
        /// </summary>
        private void SetUpVersion3(int i, bool StepForwardNeeded)
        {
            if (!StepForwardNeeded)
                switch (i)
                {
                    case 7: SetZ(6); break;  //Cap_100nF
                    case 8: SetZ(6); break;  //Cap_47nF
                    case 9: SetZ(6); break;  //Cap_1pF
                    case 10: SetZ(2); break;  //Cap_CME
                    case 11: SetZ(6); break;  //Cap_NL
                    case 12: SetZ(6); break;  //Cap_PA
                    case 13: SetZ(6); break;  //Cap_OM
                    case 14: SetZ(6); break;  //Cap_V1
                    case 15: SetZ(6); break;  //Cap_V2
                    case 16: SetZ(6); break;  //Cap_V4
                    // InputImpedance is cleared after ClearOutputRelays set it. The "Off" request
                    // then selects MainOutput[0] 400 ms later.
                    case 17: SetZ(0); SetZ(6); SetO(0); CallBackTimerRequest = "Off"; CallBackTimer.Start();
                        SECG.InputImpedance.Checked = false;
                        break;    //z = 0, CM delay and square wave
                    //Cable Resistance
                    case 20: SetO(0); SetZ(0); SetZ(6); Set1Vpp(80); break; //Vmax
                    case 21: SetO(0); SetZ(6); Set1Vpp(80); break; //RA - FBate 2.5
                    case 23: SetO(1); SetZ(6); Set1Vpp(80); break; //LA - HBate 2.3
                    case 25: SetO(2); SetZ(6); Set1Vpp(80); break; //RA - LL 2.3
                    case 27: SetO(9); SetZ(2); Set1Vpp(80); break; //C1 - CME CMRR 
                    case 29: SetO(3); SetZ(6); Set1Vpp(80); break; //V3 - SF
                    case 31: SetO(4); SetZ(6); Set1Vpp(80); break; //V4
                    case 33: SetO(5); SetZ(6); Set1Vpp(80); break; //V5
                    case 35: SetO(6); SetZ(6); Set1Vpp(80); break; //V6
                    case 37: SetO(7); SetZ(6); Set1Vpp(80); break; //RL - Accu A32
                    case 39: SetO(8); SetZ(6); Set1Vpp(80); break; //LL - Accu1
                    // Clears InputImpedance, then schedules N100Hz to be checked after the
                    // CallBackTimer delay.
                    case 41: SetO(0); SetZ(0); SetZ(6); SECG.InputImpedance.Checked = false; CallBackTimerRequest = "100Hz"; CallBackTimer.Start(); break; //Noise
                    case 42: SECG.MainOutput[0].Checked = true; SECG.Baseline1V.Checked = false; break; //POI/Gain Linearity
                    //Dynamic voltage
                    case 45: SetO(0); SetZ(0); SetZ(6); SetSqWave(0.5M); break;
                    case 46: SetO(0); SetZ(0); SetZ(6); SetSqWave(1M); break;
                    case 47: SetO(0); SetZ(0); SetZ(6); SetSqWave(2.5M); break;
                    case 48: SetO(0); SetZ(0); SetZ(6); SetSqWave(3M); break;
                    case 49: SetO(0); SetZ(0); SetZ(6); SetSqWave(4M); break;
                    case 50: SetO(0); SetZ(0); SetZ(6); SetSqWave(5M); break;
                    case 51: SetO(0); SetZ(0); SetZ(6); SetSqWave(7M); break;
                    case 52: SetO(0); SetZ(0); SetZ(6); SetSqWave(10M); break; //DC Offsets
                    // The DC offset steps zero the amplitude and drive DCSetting directly.
                    // DCVariable and Check2mVdc choose how the setting is applied for each step.
                    case 53: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.Check2mVdc = true; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 0; break;
                    case 54: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.Check2mVdc = true; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 2; break;
                    case 55: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.Check2mVdc = true; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -2; break;
                    case 56: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.Check2mVdc = false; SECG.DCVariable.Checked = false; SECG.DCSetting.Value = 300; break;
                    case 57: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 200; break;
                    case 58: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 600; break;
                    case 59: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 900; break;
                    case 60: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -200; break;
                    case 61: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -600; break;
                    case 62: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -900; break;
                    case 63: SetO(0); SetZ(0); SetZ(6); SECG.DCSetting.Value = 0; SECG.DCVariable.Checked = false; SetSqWave(10M); break;
                    case 65: SetO(0); SetZ(0); SetZ(6); SECG.FreqHz.Value = 10; SECG.MainOutput[1].Checked = true; break;
                    case 66: SetO(0); SetZ(0); SetZ(6); SECG.FreqHz.Value = 40; SECG.MainOutput[1].Checked = true; break;
                    //ECG Display
                    case 67: SECG.MainOutput[0].Checked = true; SECG.Check2mVdc = false; SECG.Amplitude.Value = 1; SECG.FreqHz.Value = 1; SECG.DCSetting.Value = 0; break;
                }

            
        }

        /// <summary>
        /// Switches on i + 1, the one-based step number shown in the Step column, so case 13
        /// handles row index 12.
        /// </summary>
        private void SetUpVersion4(int i, bool StepForwardNeeded)
        {
            if (!StepForwardNeeded)
                switch (i+1)
                {
                    //3 Cap_1pF
                    case 9: SetZ(0); SetZ(6); SetO(0); CallBackTimerRequest = "Off"; CallBackTimer.Start(); SECG.InputImpedance.Checked = false; break;    //commonmode
                    //5 Cap_NL
                    case 11: SetZ(0); SetZ(6); SetO(0); CallBackTimerRequest = "Off"; CallBackTimer.Start(); SECG.InputImpedance.Checked = false; break;    //DeltaNoise
                    //7 Cap_PA
                    case 13: SetO(0); SetZ(0); SetZ(6); SetSqWave(0.5M); break; //PaceAmp
                    case 14: SetO(0); SetZ(0); SetZ(6); SetSqWave(1M); break; //PaceWidth
                    case 15: SetO(0); SetZ(0); SetZ(6); SetSqWave(2M); break;  //PW & PAmp
                    case 16: SetO(0); SetZ(0); SetZ(6); SetSqWave(3M); break;
                    case 17: SetO(0); SetZ(0); SetZ(6); SetSqWave(4M); break;
                    case 18: SetO(0); SetZ(0); SetZ(6); SetSqWave(5M); break;
                    case 19: SetO(0); SetZ(0); SetZ(6); SetSqWave(7M); break;
                    case 20: SetO(0); SetZ(0); SetZ(6); SetSqWave(10M); break;
                    //27 CM delay
                    case 21: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.Check2mVdc = false; SECG.DCVariable.Checked = false; SECG.DCSetting.Value = 300; break;
                    case 22: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 200; break;
                    case 23: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 600; break;
                    case 24: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = 1000; break;
                    case 25: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -200; break;
                    case 26: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -600; break;
                    case 27: SetO(0); SetZ(0); SetZ(6); SECG.Amplitude.Value = 0; SECG.DCVariable.Checked = true; SECG.DCSetting.Value = -1000; break;
                    case 28: SetO(0); SetZ(0); SetZ(6); SECG.DCSetting.Value = 0; SECG.DCVariable.Checked = false; SetSqWave(10M); break;
                    case 30: SetO(0); SetZ(0); SetZ(6); SECG.FreqHz.Value = 10; SECG.MainOutput[1].Checked = true; break;
                    case 31: SetO(0); SetZ(0); SetZ(6); SECG.FreqHz.Value = 40; SECG.MainOutput[1].Checked = true; break;
                }


        }

        /// <summary>
        /// Iterates over the full OutputLead and OutputZSC arrays, so it follows whatever lengths
        /// the SECG window defines.
        /// </summary>
        private void ClearOutputRelays()
        {
            for (int k = 0; k < SECG.OutputLead.Length; k++) SECG.OutputLead[k].Checked = false;
            for (int k = 0; k < SECG.OutputZSC.Length; k++) SECG.OutputZSC[k].Checked = false;
            SECG.InputImpedance.Checked = true;
        }

        /// <summary>
        /// Chooses the calculation by the row's whole instruction text. Each recognised key returns
        /// true even when an input is missing; in that case Measurement is left unchanged and the
        /// row is still skipped.
        /// </summary>
        private bool PerformCalcIfRequired_ReturnTrueIfStepForwardNeeded(int i)
        {
            bool StepForwardNeeded = false;
            switch (CalInstr[i])
            {
                case "C47":
                    {
                        // Uses the row just above and row 20. A ratio of 1 gives 212.060747 −
                        // 59.075907 = 152.98, shown as "153.0".
                        double C47 = GetGridValue(Measurement.Index, i - 1);
                        double C4n7 = GetGridValue(Measurement.Index, 20);
                        if ((C47 != 0) && (C4n7 != 0))
                        {
                            double df = C47 / C4n7;
                            double c47 = df * 212.060747 - 59.075907;
                            CalibrationRecord[Measurement.Index, i].Value = c47.ToString("0.0");
                        }
                        StepForwardNeeded = true;
                        break;
                    }
                case "C4n7":
                    {
                        // Reads row 41. A reading of 11 gives 0.2005114 × 10 − 1.4572 = 0.5479,
                        // shown as "0.55".
                        double C4n7k = GetGridValue(Measurement.Index, 41);
                        if (C4n7k != 0)
                        {
                            double c4n7 = 0.2005114 * (C4n7k - 1) - 1.4572;
                            CalibrationRecord[Measurement.Index, i].Value = c4n7.ToString("0.00");
                        }
                        StepForwardNeeded = true;
                        break;
                    }
                // Source and target rows differ by file: rows 52 and 63 feed row 64, or rows 19
                // and 27 feed row 28 on Version4. Row 28 is the row locked in the constructor.
                // Readings of 10 and 10 give "1000.0".
                case "DividerRatio":
                    int j = 52;
                    int k = 63;
                    int l = 64;
                    if (SECG.Version4)
                    {
                        j = 19;
                        k = 27;
                        l = 28;
                    }
                    {
                        double ECGmV = GetGridValue(Measurement.Index, j);
                        double ECGOut = GetGridValue(Measurement.Index, k);
                        if ((ECGmV != 0) && (ECGOut != 0)) CalibrationRecord[Measurement.Index, l].Value = (ECGmV / ECGOut * 1000).ToString("0.0");
                        StepForwardNeeded = true;
                        break;
                    }
                default:
                    break;
            }
            return StepForwardNeeded;
        }

        private void CalibrationRecord_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            // CurrentCell still refers to the cell being left while CellLeave runs.
            PreviousCell = CalibrationRecord.CurrentCell.RowIndex;
        }

        /// <summary>
        /// Parses a cell as a number, accepting a trailing '%' and a comma decimal separator under
        /// invariant culture. Any failure, including a null Value, returns 0. Callers treat 0 as
        /// "no reading", so a genuine zero reading is never graded.
        /// </summary>
        private double GetGridValue(int x, int y)
        {
            try
            {
                string N = CalibrationRecord[x, y].Value.ToString();
                N = N.TrimEnd('%');
                N = N.Replace(',', '.');
                return Convert.ToDouble(N, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (Exception) { return 0; }
        }

        private void UpdateCalInstructions(int j)
        {
            SECG.MainOutput[0].Checked = true;
            for (int k = 0; k < 10; k++) SECG.OutputLead[k].Checked = false;
            for (int k = 0; k < 7; k++) SECG.OutputZSC[k].Checked = false;
        }

        /// <summary>
        /// Reads from the assembly's embedded resources. If the name is not found,
        /// GetManifestResourceStream returns null and the StreamReader constructor throws.
        /// </summary>
        private void GetTheStream(string Name)
        {
            F = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SingleChannelECG.CalTextFiles." + Name));
        }

        /// <summary>
        /// One-shot start-up step that fires on the timer's default interval. It resets every
        /// output the steps touch, applies that state, then selects row 0's Measurement cell, which
        /// raises the first CellEnter.
        /// </summary>
        private void StartUpTimer_Tick(object sender, EventArgs e)
        {
            StartUpTimer.Stop();
            SECG.MainOutput[0].Checked = true;
            for (int k = 0; k < SECG.OutputLead.Length; k++) SECG.OutputLead[k].Checked = false;
            for (int k = 0; k < SECG.OutputZSC.Length; k++) SECG.OutputZSC[k].Checked = false;
            SECG.Baseline1V.Checked = false; SECG.Noise100uV.Checked = false; SECG.DynamicRangeTest.Checked = false;
            SECG.FreqScan1.Checked = false;
            SECG.FreqScan3.Checked = false;
            SECG.PacingAmp.Value = 0;
            SECG.DCSetting.Value = 0; SECG.DCVariable.Checked = false; SECG.DCCommon.Checked = false;
            SECG.InputImpedance.Checked = true;
            SECG.SetRelays(this, null);
            CalibrationRecord.Focus();
            CalibrationRecord.CurrentCell = CalibrationRecord[Measurement.Index, 0];
            CalibrationRecord.BeginEdit(false);

        }

        /// <summary>
        /// One-shot: stopping first prevents repeated advances.
        /// </summary>
        private void DataGridCallBackOption_Tick(object sender, EventArgs e)
        {
            CallBack.Stop();
            // Moving to the next row's Measurement cell raises CellEnter for that row.
            CalibrationRecord.CurrentCell = CalibrationRecord[Measurement.Index, NextCell];
        }

        /// <summary>
        /// Controls that are disabled are skipped silently. This is why CellEnter enables the main
        /// window while a step is staged.
        /// </summary>
        private void SetZ(int i)
        {
            if (SECG.OutputZSC[i].Enabled) SECG.OutputZSC[i].Checked = true;
        }

        private void SetO(int i)
        {
            if (SECG.OutputLead[i].Enabled) SECG.OutputLead[i].Checked = true;
        }

        /// <summary>
        /// Does nothing if the baseline is already on. Otherwise it selects MainOutput[1] at 10 Hz
        /// and the 80 or 100 filter. Any other F selects neither filter. Baseline1V is turned on
        /// 400 ms later.
        /// </summary>
        private void Set1Vpp(int F)
        {
            if (!SECG.Baseline1V.Checked)
            {
                SECG.FreqHz.Value = 10;
                SECG.MainOutput[1].Checked = true;
                if (F == 80) SECG.N80Hz.Checked = true;
                if (F == 100) SECG.N100Hz.Checked = true;
                CallBackTimerRequest = "1VppOn";
                CallBackTimer.Start();
            }
        }

        /// <summary>
        /// If square-wave output (MainOutput[3]) is already selected, only the amplitude changes.
        /// Otherwise amplitude, output and 0.1 Hz are applied together by CallBackTimer_Tick.
        /// </summary>
        private void SetSqWave(decimal A)
        {
            CalAmp = A;
            SECG.Baseline1V.Checked = false;
            if (!SECG.MainOutput[3].Checked)
            {
                CallBackTimerRequest = "SqW";
                CallBackTimer.Start();
            }
            else
                SECG.Amplitude.Value = A;
        }

        /// <summary>
        /// One-shot, 400 ms after the last Start. Unknown request strings do nothing.
        /// </summary>
        private void CallBackTimer_Tick(object sender, EventArgs e)
        {
            CallBackTimer.Stop();
            switch (CallBackTimerRequest)
            {
                case "Off": SECG.MainOutput[0].Checked = true; break;
                case "1VppOn": SECG.Baseline1V.Checked = true; break;
                case "SqW": SECG.Amplitude.Value = CalAmp; SECG.MainOutput[3].Checked = true; SECG.FreqHz.Value = 0.1M; break;
                case "100Hz": SECG.N100Hz.Checked = true; break;
            }
        }

        /// <summary>
        /// SlowDownTimer was created outside the components container, so it is stopped here
        /// separately.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                SlowDownTimer.Stop();
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox CalInstructionBox;
        private System.Windows.Forms.DataGridView CalibrationRecord;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer StartUpTimer;
        /// <summary>
        /// Uses the default 100 ms interval, which sets the pause before a skipped row advances.
        /// </summary>
        private System.Windows.Forms.Timer CallBack;
        private System.Windows.Forms.Timer CallBackTimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn Step;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Nominal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Limit;
        private System.Windows.Forms.DataGridViewTextBoxColumn Measurement;
        private System.Windows.Forms.DataGridViewTextBoxColumn Error;
        private System.Windows.Forms.DataGridViewTextBoxColumn Result;

        /// <summary>
        /// EditMode EditOnEnter makes entering a Measurement cell start editing at once.
        /// StartUpTimer is enabled here, so it ticks soon after the form's message loop runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationForm));
            CalInstructionBox = new System.Windows.Forms.TextBox();
            CalibrationRecord = new System.Windows.Forms.DataGridView();
            Step = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Parameter = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Nominal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Limit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Measurement = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Error = new System.Windows.Forms.DataGridViewTextBoxColumn();
            Result = new System.Windows.Forms.DataGridViewTextBoxColumn();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            StartUpTimer = new System.Windows.Forms.Timer(this.components);
            CallBack = new System.Windows.Forms.Timer(this.components);
            CallBackTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(CalibrationRecord)).BeginInit();
            this.SuspendLayout();
            // 
            // CalInstructionBox
            // 
            CalInstructionBox.Location = new System.Drawing.Point(12, 41);
            CalInstructionBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            CalInstructionBox.Multiline = true;
            CalInstructionBox.Name = "CalInstructionBox";
            CalInstructionBox.Size = new System.Drawing.Size(333, 201);
            CalInstructionBox.TabIndex = 0;
            // 
            // CalibrationRecord
            // 
            CalibrationRecord.AllowUserToAddRows = false;
            CalibrationRecord.AllowUserToDeleteRows = false;
            CalibrationRecord.AllowUserToResizeColumns = false;
            CalibrationRecord.AllowUserToResizeRows = false;
            CalibrationRecord.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            CalibrationRecord.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { Step, Parameter, Nominal, Limit, Measurement, Error, Result });
            CalibrationRecord.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            CalibrationRecord.Location = new System.Drawing.Point(364, 13);
            CalibrationRecord.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            CalibrationRecord.Name = "CalibrationRecord";
            CalibrationRecord.RowHeadersVisible = false;
            CalibrationRecord.Size = new System.Drawing.Size(553, 375);
            CalibrationRecord.TabIndex = 2;
            // 
            // Step
            // 
            Step.HeaderText = "Step";
            Step.Name = "Step";
            Step.ReadOnly = true;
            Step.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Step.Width = 30;
            // 
            // Parameter
            // 
            Parameter.HeaderText = "Parameter";
            Parameter.Name = "Parameter";
            Parameter.ReadOnly = true;
            Parameter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Parameter.Width = 150;
            // 
            // Nominal
            // 
            Nominal.HeaderText = "Nominal";
            Nominal.Name = "Nominal";
            Nominal.ReadOnly = true;
            Nominal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Nominal.Width = 60;
            // 
            // Limit
            // 
            Limit.HeaderText = "Limit";
            Limit.Name = "Limit";
            Limit.ReadOnly = true;
            Limit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Limit.Width = 60;
            // 
            // Measurement
            // 
            Measurement.HeaderText = "Measurement";
            Measurement.Name = "Measurement";
            Measurement.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Measurement.Width = 110;
            // 
            // Error
            // 
            Error.HeaderText = "Error";
            Error.Name = "Error";
            Error.ReadOnly = true;
            Error.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Error.Width = 60;
            // 
            // Result
            // 
            Result.HeaderText = "Result";
            Result.Name = "Result";
            Result.ReadOnly = true;
            Result.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            Result.Width = 60;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 23);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(116, 14);
            label1.TabIndex = 3;
            label1.Text = "Calibration Instructions";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 245);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(283, 154);
            label2.TabIndex = 3;
            label2.Text = resources.GetString("label2.Text");
            // 
            // StartUpTimer
            // 
            StartUpTimer.Enabled = true;
            StartUpTimer.Tick += StartUpTimer_Tick;
            // 
            // CallBack
            // 
            CallBack.Tick += DataGridCallBackOption_Tick;
            // 
            // CallBackTimer
            // 
            CallBackTimer.Interval = 400;
            CallBackTimer.Tick += CallBackTimer_Tick;
            // 
            // CalibrationForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(929, 401);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(CalibrationRecord);
            Controls.Add(CalInstructionBox);
            Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            Name = "CalibrationForm";
            Text = "Calibration Procedure and Record";
            ((System.ComponentModel.ISupportInitialize)(CalibrationRecord)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
