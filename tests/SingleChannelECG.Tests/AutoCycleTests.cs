/*
 * Drives the auto-cycle windows from the main form through the Ui harness and checks the settings
 * each combination applies. Cycle registers a handler for the window its button opens, then clicks
 * the button. The handler ticks entries and presses Start, and at each step it reads the main
 * window and checks Stop and Continue. It then calls NextSetting directly instead of waiting for
 * the timer T1. Readings collect until T1 switches itself off at the end of a run or 20 readings
 * build up. The facts compare those readings, the status text and the messages that Ui recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class AutoCycleTests
    {
        /// <summary>
        /// Opens the cycle window from its button, checks the entries named (row title and
        /// entry text) and presses Start (as many times as starts, each after the run's end);
        /// then, for each combination, the change interval passes once and what the main window
        /// shows is read.
        /// </summary>
        static List<string> Cycle(Ui ui, string button, string[][] entries, Func<string> read, int starts = 1)
        {
            // The limit of 20 in the loop below ends a run that never turns T1 off, so the test
            // cannot hang.
            List<string> seen = new List<string>();
            ui.WhenDialogOpens(form =>
            {
                foreach (string[] entry in entries)
                {
                    Label title = Ui.Find<Label>(form, entry[0]);
                    // An entry's checkbox is found by sharing its row title's vertical position
                    // and by its text starting with the entry, e.g. "60" under "Heart Rate".
                    Ui.Click(form.Controls.OfType<CheckBox>().First(c => c.Top == title.Top && c.Text.StartsWith(entry[1])));
                }
                Timer interval = Ui.Field<Timer>(form, "T1");
                Label status = Ui.Field<Label>(form, "TestStatus");
                for (int start = 0; start < starts; start++)
                {
                    Ui.Click(Ui.Find<Button>(form, "Start (Reset)"));
                    // T1 stays enabled while combinations remain; the cycle turns it off after the
                    // last one, which ends this start.
                    while (interval.Enabled && seen.Count < 20)
                    {
                        Ui.Pump(300);
                        // Each reading pairs the main window's state with the progress text in the
                        // status label.
                        seen.Add(read() + " | " + status.Text);
                        // Stop must disable T1 and Continue re-enable it; both are checked partway
                        // through the run.
                        Ui.Click(Ui.Find<Button>(form, "Stop"));
                        Assert.False(interval.Enabled);
                        Ui.Click(Ui.Find<Button>(form, "Continue"));
                        Assert.True(interval.Enabled);
                        // The interval is at least 5 s, so a change left for the end of a cycle is
                        // made before the next setting.
                        for (int wait = 0; wait < 40 && Ui.Field<bool>(ui.SECG, "ChangeOnNextCycle"); wait++) Ui.Pump(50);
                        // Calls the tick handler as T1 would, so the test does not wait out the
                        // interval.
                        Ui.Call(form, "NextSetting", interval, EventArgs.Empty);
                        Ui.Pump(100);
                    }
                }
                Ui.Click(Ui.Find<Button>(form, "Close"));
            });
            // The handler is registered first so that it is in place when this click opens the
            // window.
            ui.Click(button);
            return seen;
        }

        [Fact]
        public void AutoHeartRateStepsThroughEveryCombinationThenStops()
        {
            using (Ui ui = new Ui())
            {
                // Two heart rates times two amplitudes give four combinations; the single QRS
                // duration adds none.
                List<string> seen = Cycle(ui, "AutoHeartRate",
                    new[] { new[] { "Heart Rate", "60" }, new[] { "Heart Rate", "120" }, new[] { "QRS Amplitude", "1.0" }, new[] { "QRS Amplitude", "2.0" }, new[] { "QRS Duration", "100" } },
                    () => (double)ui.SECG.FreqBPM.Value + " bpm " + (double)ui.SECG.Amplitude.Value + " mV " + (double)ui.SECG.QRSDuration.Value + " ms " + ui.SECG.MainOutput.First(b => b.Checked).Text + " going " + Ui.Field<bool>(ui.SECG, "ECGGoing"),
                    starts: 2);
                // The first combination is the main window's own start values, so only the
                // cycle itself starts the output; the second Start runs every combination again.
                string[] run =
                {
                    "60 bpm 1 mV 100 ms ECG 2-27 going True | Tests complete: 0 out of 4    0.0%",
                    "120 bpm 1 mV 100 ms ECG 2-27 going True | Tests complete: 1 out of 4    25.0%",
                    "60 bpm 2 mV 100 ms ECG 2-27 going True | Tests complete: 2 out of 4    50.0%",
                    "120 bpm 2 mV 100 ms ECG 2-27 going True | Tests complete: 3 out of 4    75.0%",
                };
                // The second start repeats the same four readings from 0 out of 4, so Start resets
                // the count.
                Assert.Equal(run.Concat(run), seen);
                Assert.Equal("End of test: All combinations complete", ui.Messages.Last());
                // Once every combination has run, the main window is stopped: the first output
                // button is checked and ECGGoing is false.
                Assert.True(ui.SECG.MainOutput[0].Checked);
                Assert.False(Ui.Field<bool>(ui.SECG, "ECGGoing"));
            }
        }

        [Fact]
        public void AutoPacingAppliesThePacingRowsToTheMainWindow()
        {
            using (Ui ui = new Ui())
            {
                // Every row has one entry except Number of Pulses, which has two, so the run has
                // two combinations.
                List<string> seen = Cycle(ui, "PacAuto",
                    new[] { new[] { "Pacing Amplitude", "2" }, new[] { "Pacing Duration", "2.0" }, new[] { "Synchronisation", "Asynchonised" }, new[] { "Number of Pulses", "Single" }, new[] { "Number of Pulses", "Double -150ms" }, new[] { "Overshoot time constant", "10.0" }, new[] { "QRS / T", "Off" } },
                    () => (double)ui.SECG.PacingAmp.Value + " mV " + (double)ui.SECG.PacingDuration.Value + " ms " + (double)ui.SECG.PacingRate.Value + " bpm " + ui.SECG.PacingSyncStatus.Checked + " " + ui.SECG.PacingDouble150ms.Checked + " " + Ui.Field<int>(ui.SECG, "PulsesRequired") + " pulses " + (double)ui.SECG.PacingOvershootTC.Value + " ms " + (double)ui.SECG.Amplitude.Value + " mV");
                // Only the pulse radio buttons change between the two combinations.
                Assert.Equal(new[]
                {
                    "2 mV 2 ms 80 bpm False False 1 pulses 10 ms 0 mV | Tests complete: 0 out of 2    0.0%",
                    "2 mV 2 ms 80 bpm False True 2 pulses 10 ms 0 mV | Tests complete: 1 out of 2    50.0%",
                }, seen);
                Assert.True(ui.SECG.MainOutput[0].Checked);
            }
        }

        [Fact]
        public void EachEmptyRowIsReported()
        {
            using (Ui ui = new Ui())
            {
                // With only the Heart Rate row ticked, Start does not enable T1, so the loop never
                // reads anything.
                Assert.Empty(Cycle(ui, "AutoHeartRate", new[] { new[] { "Heart Rate", "60" } }, () => ""));
                Assert.Equal(2, ui.Messages.Count(m => m.EndsWith("Each row must have at least one item selected")));
            }
        }

        [Fact]
        public void ContinueNeedsAStartedCycleAndTheCloseBoxStopsIt()
        {
            using (Ui ui = new Ui())
            {
                Timer interval = null;
                List<bool> running = new List<bool>();
                ui.WhenDialogOpens(form =>
                {
                    // T1 is captured here so its state can still be checked after the window has
                    // closed.
                    interval = Ui.Field<Timer>(form, "T1");
                    // Continue leaves T1 off both before and after the rows are filled, because no
                    // cycle has been started yet.
                    Ui.Click(Ui.Find<Button>(form, "Continue"));
                    running.Add(interval.Enabled);
                    // Grouping checkboxes by Top gives one group per row, so every row gets its
                    // first entry ticked.
                    foreach (IGrouping<int, CheckBox> row in form.Controls.OfType<CheckBox>().GroupBy(c => c.Top)) Ui.Click(row.First());
                    Ui.Click(Ui.Find<Button>(form, "Continue"));
                    running.Add(interval.Enabled);
                    Ui.Click(Ui.Find<Button>(form, "Start (Reset)"));
                    running.Add(interval.Enabled);
                    // What the window's close box does.
                    form.Close();
                });
                ui.Click("AutoHeartRate");
                Assert.Equal(new[] { false, false, true }, running);
                Assert.Single(ui.Messages, m => m.EndsWith("Each row must have at least one item selected"));
                // Closing the window must also have stopped T1.
                Assert.False(interval.Enabled);
            }
        }
    }
}
