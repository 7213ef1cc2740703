using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class SpecialWaveformTests
    {
        /// <summary>Opens the dialog from its button and makes a choice in it as a user does.</summary>
        static void Choose(Ui ui, string choice, string button = "OK", decimal offset = 0)
        {
            ui.WhenDialogOpens(dialog =>
            {
                Ui.Click(Ui.Find<RadioButton>(dialog, choice));
                Ui.Field<NumericUpDown>(dialog, "IBPOffset").Value = offset;
                Ui.Click(Ui.Find<Button>(dialog, button));
            });
            ui.Click("OpenSpecialWaveforms");
        }

        static void PlaySpecial(Ui ui)
        {
            Ui.Click(ui.SECG.MainOutput[8]);
            ui.Packets(4);
        }

        [Fact]
        public void TheChosenTableIsPlayedBySpecialWithItsRange()
        {
            using (Ui ui = new Ui())
            {
                Choose(ui, "CAL20000 (4mVpp)");
                Assert.Equal("CAL20000 (4mVpp)", ui.SECG.SelectedSpecialWaveform.Text);
                PlaySpecial(ui);
                double[] mV = ui.Curve();
                // 2 mV for the first half of each 1 s cycle, -2 mV for the second.
                Assert.All(mV.Take(80), v => Assert.Equal(2, v, 3));
                Assert.All(mV.Skip(86).Take(80), v => Assert.Equal(-2, v, 3));
                Assert.True(Ui.Field<RadioButton>(ui.SECG, "Range2").Checked);

                Choose(ui, "aami4b_d");
                ui.Packets(4);
                Assert.True(Ui.Field<RadioButton>(ui.SECG, "Range5").Checked);
                Assert.InRange(ui.Curve().Max(), 3.8, 4.0);
            }
        }

        [Fact]
        public void IbpAddsItsOffsetToTheSineAndCancelKeepsTheChoice()
        {
            using (Ui ui = new Ui())
            {
                Choose(ui, "IBP (sine + offset)", offset: 2);
                Assert.Equal("IBP (2.0 mV offset)", ui.SECG.SelectedSpecialWaveform.Text);
                Choose(ui, "CAL05000 (1mVpp)", "Cancel");
                Assert.Equal("IBP (2.0 mV offset)", ui.SECG.SelectedSpecialWaveform.Text);

                PlaySpecial(ui);
                double[] mV = ui.Curve();
                Assert.InRange(mV.Max(), 2.49, 2.5);
                Assert.InRange(mV.Min(), 1.5, 1.51);
                Assert.True(Ui.Field<RadioButton>(ui.SECG, "Range5").Checked);
            }
        }

        [Fact]
        public void ASec1UnitIsNotOfferedIbp()
        {
            using (Ui ui = new Ui("SEC1"))
            {
                bool offered = true;
                ui.WhenDialogOpens(dialog =>
                {
                    offered = Ui.Find<RadioButton>(dialog, "IBP (sine + offset)").Enabled;
                    dialog.Close();
                });
                ui.Click("OpenSpecialWaveforms");
                Assert.False(offered);
            }
        }
    }
}
