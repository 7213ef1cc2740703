/*
 * Checks how main-window settings reach the unit and shape the output: the relay words sent for DC
 * offset, lead and impedance boxes, the stored impedance default, the baseline reset test, mains
 * noise, drift, the dynamic range test and frequency scans. Facts that need a unit build Ui with
 * "SECG", optionally with a unit number, and wait for the line the unit logs. The other facts read
 * the graph and the fields of ui.SECG. The stored-default fact opens a second Ui on the first
 * one's working directory, so the saved default is read when the window starts.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void DcOffsetSettingsSwitchTheRelaysAndChannelB()
        {
            using (Ui ui = new Ui("SECG"))
            {
                // Relays 2 (RL/N to channel B) and 4 (300 mV), with RA (R) on 8.
                ui.SECG.DCSetting.Value = 300;
                Assert.NotNull(ui.WaitForUnit("relays K=000114"));
                // Common mode adds relays 3 and 5.
                Ui.Click(ui.SECG.DCCommon);
                Assert.NotNull(ui.WaitForUnit("relays K=00013C"));

                // Variable mode moves the offset onto the channel B DAC and raises the setting's
                // maximum to 1000.
                Ui.Click(ui.SECG.DCVariable);
                ui.SECG.DCSetting.Value = 700;
                Assert.NotNull(ui.WaitForUnit("channel B DAC: 3048"));
                Assert.NotNull(ui.WaitForUnit("relays K=000101"));
                Assert.Equal(1000, ui.SECG.DCSetting.Maximum);

                // Clearing the log keeps an older line from matching the off message.
                ui.ClearUnitLog();
                Ui.Click(ui.SECG.DCVariable);
                Assert.NotNull(ui.WaitForUnit("DC offset off"));
                // Turning variable mode off also returns the setting to zero.
                Assert.Equal(0, ui.SECG.DCSetting.Value);
            }
        }

        [Fact]
        public void RelaysFollowTheBoxesAndTheStoredDefaultIsReadAtTheNextStart()
        {
            string workDir;
            using (Ui ui = new Ui("SECG"))
            {
                workDir = ui.WorkDir;
                Ui.Click(ui.SECG.InputImpedance);
                Assert.NotNull(ui.WaitForUnit("relays K=000102"));
                Ui.Click(ui.SECG.OutputLead[1]);
                Assert.NotNull(ui.WaitForUnit("relays K=000302"));
                Ui.Click(ui.SECG.OutputZSC[3]);
                Assert.NotNull(ui.WaitForUnit("relays K=100302"));
                ui.Click("ElectrodeImpedanceStoreDefaultButton");
                // Seven characters, one for each impedance box, with a 1 in the fourth place for
                // OutputZSC[3].
                Assert.Equal("0001000", File.ReadAllText("c:\\DORVORIX\\SECG_OutputRelayDefault.txt"));
            }
            using (Ui ui = new Ui(workDir: workDir))
                Assert.Equal(new[] { false, false, false, true, false, false, false }, ui.SECG.OutputZSC.Select(box => box.Checked));
        }

        [Fact]
        public void TheEarlyUnitsSwitchTheirOwnImpedanceRelays()
        {
            // RA (R) is relay 6 on both; V1 + V2 is relay 19, and on 2010002 also relay 20.
            foreach (string[] unit in new[] { new[] { "2010001", "080040" }, new[] { "2010002", "180040" } })
                using (Ui ui = new Ui("SECG", unit[0]))
                {
                    Ui.Click(ui.SECG.OutputZSC[3]);
                    Assert.NotNull(ui.WaitForUnit("relays K=" + unit[1]));
                }
        }

        [Fact]
        public void TheBaselineResetTestNeedsTheSineAndFollowsTheMainsFrequency()
        {
            using (Ui ui = new Ui())
            {
                Ui.Click(ui.SECG.Baseline1V);
                // Without the sine running, the box unchecks itself and a message gives the
                // reason.
                Assert.False(ui.SECG.Baseline1V.Checked);
                Assert.EndsWith("Must have Main Function set to sine function first for starting baseline overload test", ui.Messages.Last());

                Ui.Click(ui.SECG.MainOutput[1]);
                Ui.Click(ui.SECG.Baseline1V);
                // F follows the mains setting: 50 by default here, and 100 after N100Hz is
                // clicked.
                Assert.Equal(50, Ui.Field<double>(ui.SECG, "F"));
                // The amplitude is locked while the test runs.
                Assert.False(ui.SECG.Amplitude.Enabled);
                Assert.True(ui.Checked("Range2"));
                ui.Packets(2);
                Assert.InRange(ui.Curve().Max(), 1.6, 1.786);
                Ui.Click(ui.SECG.N100Hz);
                Assert.Equal(100, Ui.Field<double>(ui.SECG, "F"));
            }
        }

        [Fact]
        public void MainsNoiseDriftAndTheDynamicRangeTestShapeTheOutput()
        {
            using (Ui ui = new Ui())
            {
                // 0.2 mVpp at 50 Hz between the beats (the T wave ends at 0.38 s).
                Ui.Click(ui.SECG.Noise100uV);
                Ui.Field<NumericUpDown>(ui.SECG, "MainsNoiseAmp").Value = 0.2m;
                Ui.Click(ui.SECG.MainOutput[7]);
                ui.Packets(3);
                // Points 70 to 149 fall between the beats, after the T wave has ended.
                double[] between = ui.Curve().Skip(70).Take(80).ToArray();
                Assert.InRange(between.Max() - between.Min(), 0.15, 0.2);

                // The drift rises 0.8 mV/s, so the baseline stands at 1.92 mV at 2.4 s.
                Ui.Click(ui.SECG.MainOutput[0]);
                Ui.Click(ui.SECG.Noise100uV);
                // Clicked again later to switch the drift off before the next check.
                ui.Click("AAMIDriftTest");
                Ui.Click(ui.SECG.MainOutput[7]);
                ui.Packets(9);
                Assert.True(ui.Checked("Range5"));
                // Point 400 is 2.4 s, so points are 6 ms apart; the value is compared to two
                // decimals.
                Assert.Equal(1.92, ui.Curve()[400], 2);

                // The square plus the 1 mVpp sine is kept within 5 mV, on the 5 mV range.
                Ui.Click(ui.SECG.MainOutput[0]);
                ui.Click("AAMIDriftTest");
                ui.SECG.Amplitude.Value = 10;
                Ui.Click(ui.SECG.DynamicRangeTest);
                Ui.Click(ui.SECG.MainOutput[3]);
                Ui.Pump(300);
                ui.Packets(3);
                // The amplitude is cut from 10 to 9, so half of 9 plus half of the 1 mVpp sine
                // stays at 5.
                Assert.Equal(9, ui.SECG.Amplitude.Value);
                Assert.True(ui.Checked("Range5"));
                Assert.InRange(ui.Curve().Max(), 4.9, 5);
                Assert.DoesNotContain(ui.Messages, m => m.StartsWith("Warning: Calculation Error"));
            }
        }

        [Fact]
        public void FrequencyScansStopAtTheStopFrequency()
        {
            using (Ui ui = new Ui())
            {
                NumericUpDown start = Ui.Field<NumericUpDown>(ui.SECG, "ScanStartFreq");
                NumericUpDown stop = Ui.Field<NumericUpDown>(ui.SECG, "ScanStopFreq");
                Ui.Field<NumericUpDown>(ui.SECG, "ScanDuration").Value = 10;
                // Each scan runs upward and then downward between 1 and 2 Hz, with the duration
                // set to 10.
                foreach (decimal[] scan in new[] { new[] { 1m, 2m }, new[] { 2m, 1m } })
                {
                    start.Value = scan[0];
                    stop.Value = scan[1];
                    Ui.Click(ui.SECG.FreqScan1);
                    Assert.True(ui.SECG.MainOutput[1].Checked);
                    ui.Packets(17);
                    Assert.True(ui.SECG.FreqScan1.Checked);
                    // At the halfway point F is near 1.5 in either direction.
                    Assert.InRange(Ui.Field<double>(ui.SECG, "F"), 1.45, 1.55);
                    ui.Packets(18);
                    // After 35 packets the scan has ended, its box is cleared and FreqHz is within
                    // 0.02 of the stop value.
                    Assert.False(ui.SECG.FreqScan1.Checked);
                    Assert.InRange((double)ui.SECG.FreqHz.Value, (double)scan[1] - 0.02, (double)scan[1] + 0.02);
                }

                // The ECG scan runs 3 to 30 bpm over 30 s.
                Ui.Click(ui.SECG.FreqScan3);
                Assert.True(ui.SECG.MainOutput[7].Checked);
                ui.Packets(50);
                Assert.True(ui.SECG.FreqScan3.Checked);
                ui.Packets(51);
                Assert.False(ui.SECG.FreqScan3.Checked);
                // 30 bpm is 0.5 Hz, the value FreqHz is left at.
                Assert.InRange((double)ui.SECG.FreqHz.Value, 0.49, 0.51);
            }
        }
    }
}
