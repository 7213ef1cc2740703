using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class SpecialWaveformTests
    {
        /// <summary>
        /// Opens the dialog from its button and makes a choice in it as a user does, naming file
        /// in the file dialog that ATC opens; a dialog left open is then cancelled.
        /// </summary>
        static void Choose(Ui ui, string choice, string button = "OK", decimal offset = 0, string file = null)
        {
            ui.WhenDialogOpens(dialog =>
            {
                Ui.Click(Ui.Find<RadioButton>(dialog, choice));
                Ui.Field<NumericUpDown>(dialog, "IBPOffset").Value = offset;
                if (file != null) PickFile(Path.GetFullPath(file));
                Ui.Click(Ui.Find<Button>(dialog, button));
                if (dialog.Visible) Ui.Click(Ui.Find<Button>(dialog, "Cancel"));
            });
            ui.Click("OpenSpecialWaveforms");
        }

        /// <summary>
        /// Types path into the next file dialog and presses Open. The dialog opens inside the
        /// watcher's own tick, which does not tick again until it returns, so a timer of its own
        /// waits for it.
        /// </summary>
        static void PickFile(string path)
        {
            Timer picker = new Timer { Interval = 50 };
            picker.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null) return;
                picker.Stop();
                Label name = Ui.Find<Label>(dialog, "File name:");
                dialog.Controls.OfType<ComboBox>().First(c => Math.Abs(c.Top - name.Top) < 10).Text = path;
                Ui.Click(Ui.Find<Button>(dialog, "Open"));
            };
            picker.Start();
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
        public void AnAtcFileIsPlayedAndAFileItCannotReadKeepsTheTableInUse()
        {
            using (Ui ui = new Ui())
            {
                // One 1 s sawtooth from -0.5 to +0.5 mV (2000 to a mV, as the program reads it).
                File.WriteAllLines("sawtooth.txt", Enumerable.Range(0, 301).Select(i => (i * 20 / 3 - 1000).ToString()));
                File.WriteAllLines("bad.txt", new[] { "500", "1.5" });
                Choose(ui, "ATC (from file)", file: "sawtooth.txt");
                Assert.Equal("ATC (from file)", ui.SECG.SelectedSpecialWaveform.Text);
                PlaySpecial(ui);
                Assert.InRange(ui.Curve().Min(), -0.5, -0.49);
                Assert.InRange(ui.Curve().Max(), 0.49, 0.5);

                Choose(ui, "ATC (from file)", file: "bad.txt");
                Assert.Equal("Error: Could not read ATC file", ui.Messages.Last());
                ui.Packets(4);
                Assert.InRange(ui.Curve().Min(), -0.5, -0.49);
                Assert.InRange(ui.Curve().Max(), 0.49, 0.5);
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
