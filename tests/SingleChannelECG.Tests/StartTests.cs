/*
 * Checks how the form starts with and without a connected unit. Each test builds a Ui harness,
 * optionally naming a unit type and serial, then asserts on the title, messages and which controls
 * are enabled or visible. Two tests also pick a sine output and check the waveform that results.
 */
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class StartTests
    {
        [Fact]
        public void WithoutTheModuleItRunsInSimulationAndDrawsTheChosenSine()
        {
            using (Ui ui = new Ui())
            {
                // With no unit type given, the only expected message is the module-not-found
                // notice.
                Assert.StartsWith("MESSAGE: USB Module Not Found", ui.Messages.Single());
                Assert.Contains("SW Rev 4.0.0.4", ui.SECG.Text);
                Assert.EndsWith("*** SIMULATION MODE *** ", ui.SECG.Text);

                ui.SECG.Amplitude.Value = 1;
                ui.SECG.FreqHz.Value = 1;
                Ui.Click(ui.SECG.MainOutput[1]);
                // Pump lets queued work run so the simulation can produce packets before the curve
                // is read.
                Ui.Pump(1000);

                double[] mV = ui.Curve();
                // Curve values come 50 per packet, so 150 values means at least three packets; the
                // failure message reports that packet count.
                Assert.True(mV.Length >= 150, "packets computed: " + mV.Length / 50);
                // An amplitude of 1 should give a peak of about 0.5 on each side, and the first
                // sample near zero means the sine starts at phase zero.
                Assert.InRange(mV.Max(), 0.49, 0.5);
                Assert.InRange(mV.Min(), -0.5, -0.49);
                Assert.InRange(mV[0], -0.01, 0.01);
            }
        }

        [Fact]
        public void WithTheUnitItLinksStreamsTheSineAndSaysCloseAtTheEnd()
        {
            using (Ui ui = new Ui("SECG"))
            {
                Assert.Empty(ui.Messages);
                Assert.DoesNotContain("SIMULATION", ui.SECG.Text);
                Assert.Equal("Test Unit s/n 2010-003 detected", ui.SECG.DebugBox.Text);
                // RA (R), relay 8, on a unit from 2010003 on; the input impedance is shorted.
                Assert.NotNull(ui.WaitForUnit("relays K=000100"));

                ui.SECG.Amplitude.Value = 1;
                Ui.Click(ui.SECG.MainOutput[1]);
                string packet = ui.WaitForUnit("packet 3:");
                Assert.NotNull(packet);
                // Pulls the signed decimal numbers out of the packet report; the first two must
                // lie within ±0.5.
                double[] range = Regex.Matches(packet, @"-?\d+\.\d+").Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
                Assert.InRange(range[0], -0.5, 0.5);
                Assert.InRange(range[1], -0.5, 0.5);

                // Closing the form should send a closing report to the unit and leave
                // MainOutput[0] checked.
                ui.SECG.Close();
                Assert.NotNull(ui.WaitForUnit("C: closing"));
                Assert.True(ui.SECG.MainOutput[0].Checked);
            }
        }

        [Fact]
        public void ASec1UnitHasNoOutputLeadChoice()
        {
            using (Ui ui = new Ui("SEC1"))
            {
                Assert.Equal("SEC1", ui.SECG.SECGType);
                // On a SEC1 unit every output-lead box is disabled, and only the first impedance
                // box stays enabled.
                Assert.DoesNotContain(ui.SECG.OutputLead, box => box.Enabled);
                Assert.True(ui.SECG.OutputZSC[0].Enabled);
                Assert.DoesNotContain(ui.SECG.OutputZSC.Skip(1), box => box.Enabled);
            }
        }

        [Fact]
        public void AVersion4UnitHidesTheImpedanceRlAndRangeControls()
        {
            using (Ui ui = new Ui("SECG", "4010001"))
            {
                Assert.True(ui.SECG.Version4);
                Assert.DoesNotContain(ui.SECG.OutputZSC, box => box.Visible);
                Assert.False(ui.SECG.OutputLead[9].Visible);
                Assert.True(ui.SECG.OutputLead[8].Visible);
                Assert.False(Ui.Field<Panel>(ui.SECG, "panel4").Visible);
            }
        }
    }
}
