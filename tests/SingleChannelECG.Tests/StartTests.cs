using System.Linq;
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
                Assert.StartsWith("MESSAGE: USB Module Not Found", ui.Messages.Single());
                Assert.Contains("SW Rev 4.0.0.4", ui.SECG.Text);
                Assert.EndsWith("*** SIMULATION MODE *** ", ui.SECG.Text);

                ui.SECG.Amplitude.Value = 1;
                ui.SECG.FreqHz.Value = 1;
                Ui.Click(ui.SECG.MainOutput[1]);
                Ui.Pump(1000);

                double[] mV = ui.Curve();
                Assert.True(mV.Length >= 150, "packets computed: " + mV.Length / 50);
                Assert.InRange(mV.Max(), 0.49, 0.5);
                Assert.InRange(mV.Min(), -0.5, -0.49);
                Assert.InRange(mV[0], -0.01, 0.01);
            }
        }
    }
}
