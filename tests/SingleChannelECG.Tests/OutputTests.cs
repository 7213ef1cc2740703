/*
 * Checks what the main window generates for each main function: the curve on its graph, the range
 * chosen, the caps on frequency and amplitude, and what a connected unit is sent. Each fact builds
 * a Ui harness, constructed with "SECG" when a unit is needed, and sets controls on ui.SECG. It
 * then clicks a MainOutput button, lets packets run and reads the graph's curves back in mV.
 * Messages the window would show are collected by Ui and matched by prefix.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class OutputTests
    {
        [Fact]
        public void EachMainFunctionHasItsShapeAndRange()
        {
            using (Ui ui = new Ui())
            {
                ui.SECG.Amplitude.Value = 2;
                // Function, highest and lowest mV on the graph, the range chosen. Exponential and
                // ECG 2-27 use the amplitude as their peak, the others as peak to peak.
                object[][] shapes =
                {
                    new object[] { 1, 1.0, -1.0, "Range1" },
                    new object[] { 2, 1.0, -1.0, "Range1" },
                    new object[] { 3, 1.0, -1.0, "Range1" },
                    new object[] { 4, 1.0, -1.0, "Range1" },
                    new object[] { 5, 1.0, -1.0, "Range1" },
                    new object[] { 6, 1.0, -1.0, "Range2" },
                    new object[] { 7, 1.75, -0.25, "Range2" },
                };
                foreach (object[] shape in shapes)
                {
                    // Clicking MainOutput[0] first stops the previous function, so each shape
                    // starts fresh.
                    Ui.Click(ui.SECG.MainOutput[0]);
                    Ui.Click(ui.SECG.MainOutput[(int)shape[0]]);
                    ui.Packets(3);
                    double[] mV = ui.Curve();
                    string name = ui.SECG.MainOutput[(int)shape[0]].Text;
                    // Each bound allows 0.1 mV either way, and a failure names the function and
                    // the value found.
                    Assert.True(System.Math.Abs(mV.Max() - (double)shape[1]) < 0.1, name + " max " + mV.Max());
                    Assert.True(System.Math.Abs(mV.Min() - (double)shape[2]) < 0.1, name + " min " + mV.Min());
                    Assert.True(ui.Checked((string)shape[3]), name + " range");
                }
            }
        }

        [Fact]
        public void PulseRatesAndTheEcgAmplitudeAreCapped()
        {
            using (Ui ui = new Ui())
            {
                ui.SECG.FreqHz.Value = 5;
                Ui.Click(ui.SECG.MainOutput[4]);
                // A 5 Hz setting is pulled down to 3 when function 4 starts.
                Assert.Equal(3, ui.SECG.FreqHz.Value);

                Ui.Click(ui.SECG.MainOutput[0]);
                ui.SECG.FreqHz.Value = 10;
                ui.SECG.Amplitude.Value = 8;
                Ui.Click(ui.SECG.MainOutput[7]);
                Ui.Pump(300);
                // Function 7 caps the rate at 6 and the amplitude at 5, and picks the 5 mV range.
                Assert.Equal(6, ui.SECG.FreqHz.Value);
                Assert.Equal(5, ui.SECG.Amplitude.Value);
                Assert.True(ui.Checked("Range5"));

                ui.SECG.PacingAmp.Value = 2;
                ui.Packets(1);
                Ui.Pump(300);
                // Turning pacing on lowers the amplitude cap to 2.5.
                Assert.Equal(2.5m, ui.SECG.Amplitude.Value);
            }
        }

        [Fact]
        public void PacingPulsesGoToTheUnitAndOntoTheGraph()
        {
            using (Ui ui = new Ui("SECG"))
            {
                ui.SECG.PacingAmp.Value = 2;
                Ui.Click(ui.SECG.MainOutput[7]);
                Assert.NotNull(ui.WaitForUnit("pacing DAC low range: 3668"));
                Assert.NotNull(ui.WaitForUnit("pacing flagged"));
                // Curve 1 holds the pacing markers, drawn at the pacing amplitude of 2.
                Assert.Contains(2.0, ui.Curve(1));

                ui.SECG.PacingAmp.Value = 100;
                // Raising the pacing amplitude to 100 moves the pacing DAC to its high range.
                Ui.Pump(1200);
                Assert.NotNull(ui.WaitForUnit("pacing DAC high range: 2333"));
                // The high range switches relay 0; RA (R) stays on relay 8.
                Assert.NotNull(ui.WaitForUnit("relays K=000101"));
            }
        }

        [Fact]
        public void DoublePulsesLeadByTheirAdvanceAndTheOvershootDecays()
        {
            using (Ui ui = new Ui())
            {
                // The QRS and T wave are zeroed, so only the pulses and their overshoot reach the
                // curve.
                ui.SECG.Amplitude.Value = 0;
                ui.SECG.TWaveAmp.Value = 0;
                ui.SECG.PacingAmp.Value = 2;
                ui.SECG.PacingOvershootTC.Value = 50;
                Ui.Click(ui.SECG.PacingDouble150ms);
                Ui.Click(ui.SECG.MainOutput[7]);
                ui.Packets(6);

                ZedGraph.IPointList markers = ui.SECG.GraphControl.GraphPane.CurveList[1].Points;
                // Each marker takes four points, so the X of every fourth point gives one marker's
                // time.
                double[] times = Enumerable.Range(0, markers.Count / 4).Select(i => markers[i * 4].X).ToArray();
                // Each marker is drawn at the end of the 6 ms block that holds its pulse: the pulse
                // at 1 s is led by one 150 ms less the 2 ms pulse duration.
                double[] expected = { 0, 0.852, 1, 1.852, 2 };
                Assert.Equal(expected.Length, times.Length);
                // A marker may trail its expected time by up to one 6 ms block and never lead it.
                for (int i = 0; i < times.Length; i++) Assert.InRange(times[i] - expected[i], 0, 0.0061);
                // The overshoot is a quarter of the pulse, opposed, decaying with 50 ms.
                Assert.InRange(ui.Curve().Min(), -0.55, -0.4);
            }
        }

        [Fact]
        public void TheDisplayScaleSetsTheGraphsAxisAndOffset()
        {
            using (Ui ui = new Ui())
            {
                Ui.Click(ui.SECG.MainOutput[1]);
                ui.Click("Graph4");
                ui.Packets(2);
                // Graph4 sets a 10 mV axis, and the sine sits near 5 at point 50.
                Assert.Equal(10, ui.SECG.GraphControl.GraphPane.YAxis.Scale.Max);
                Assert.InRange(ui.SECG.GraphControl.GraphPane.CurveList[0].Points[50].Y, 4.5, 5.5);
                ui.Click("Graph20");
                // Graph20 changes the axis and YS at once, with no further packets.
                Assert.Equal(2, ui.SECG.GraphControl.GraphPane.YAxis.Scale.Max);
                Assert.Equal(1, Ui.Field<double>(ui.SECG, "YS"));
            }
        }

        [Fact]
        public void ASamplePastTheDacRangeIsReportedOnce()
        {
            using (Ui ui = new Ui())
            {
                // With pacing on the range is 2.5 mV, so a 10 mVpp sine runs past the DAC.
                ui.SECG.Amplitude.Value = 10;
                ui.SECG.PacingAmp.Value = 2;
                Ui.Click(ui.SECG.MainOutput[1]);
                ui.Packets(3);
                // Three packets run past the DAC, yet the warning is shown only once.
                Assert.Single(ui.Messages, m => m.StartsWith("Warning: Calculation Error occured"));
            }
        }

        [Fact]
        public void ASequenceErrorFromTheUnitStopsTheOutput()
        {
            using (Ui ui = new Ui("SECG"))
            {
                Ui.Click(ui.SECG.MainOutput[1]);
                Assert.NotNull(ui.WaitForUnit("packet 2:"));
                // A block out of step, as a lost transfer leaves it.
                byte[] block = new byte[64];
                block[0] = 1;
                // SeqCheck plus 100 puts the block well out of sequence.
                block[1] = (byte)(Ui.Field<byte>(ui.SECG, "SeqCheck") + 100);
                ui.SECG.USBWrite(block);
                // The unit is told to stop, and the window drops back to MainOutput[0] with one
                // warning.
                Assert.NotNull(ui.WaitForUnit("stop"));
                Ui.Pump(300);
                Assert.True(ui.SECG.MainOutput[0].Checked);
                Assert.Single(ui.Messages, m => m.StartsWith("Warning: Sequence Error"));
            }
        }
    }
}
