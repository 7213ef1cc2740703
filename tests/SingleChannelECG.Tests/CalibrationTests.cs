/*
 * Runs Calibration Mode end to end, filling its grid as a user would, and checks the record, the
 * saved file and the clipboard summary. Calibrate waits for the window's start-up timer and then
 * moves the current cell down the Measurement column. Editable rows get the reading the callback
 * returns for that row and its nominal text from column 2. Moving the current cell commits the
 * edit, and the loop waits for the CallBack timer before going on. The Ui constructor's arguments
 * choose the unit, which sets how many rows the table has and which rows are N/A.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SingleChannelECG.Tests
{
    public class CalibrationTests
    {
        /// <summary>
        /// Grid column indexes: 4 holds the entered reading and 6 the Pass or Fail result.
        /// </summary>
        const int Measurement = 4, Result = 6;

        /// <summary>
        /// Opens Calibration Mode from its button and enters a reading in each open row, moving
        /// on as Enter does; computed and N/A rows step on by themselves. Returns the record.
        /// </summary>
        static string[][] Calibrate(Ui ui, Func<int, string, string> reading)
        {
            string[][] record = null;
            ui.WhenDialogOpens(form =>
            {
                DataGridView grid = Ui.Field<DataGridView>(form, "CalibrationRecord");
                Timer callBack = Ui.Field<Timer>(form, "CallBack");
                while (Ui.Field<Timer>(form, "StartUpTimer").Enabled) Ui.Pump(10);
                // Stops at the last row, the summary that counts passes; it is never entered.
                while (grid.CurrentCell.RowIndex < grid.RowCount - 1)
                {
                    int row = grid.CurrentCell.RowIndex;
                    if (!grid.CurrentCell.ReadOnly)
                    {
                        grid.BeginEdit(true);
                        // Passing the trimmed nominal text lets a callback return it unchanged as
                        // a passing reading.
                        grid.EditingControl.Text = reading(row, grid[2, row].Value.ToString().Trim());
                    }
                    grid.CurrentCell = grid[Measurement, row + 1];
                    // Pumps at least once, then until CallBack stops; read-only rows are only
                    // stepped past.
                    do Ui.Pump(5); while (callBack.Enabled);
                }
                // Convert.ToString turns a null cell into an empty string, so every record entry
                // is a string.
                record = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
                form.Close();
            });
            ui.Click("CalibrateButton");
            return record;
        }

        [Fact]
        public void ReadingsAtNominalPassAndTheRecordIsSaved()
        {
            using (Ui ui = new Ui())
            {
                bool staged = false;
                string[][] record = Calibrate(ui, (row, nominal) =>
                {
                    // Row 21 puts RA (R) out through the RL (N) impedance.
                    if (row == 21) staged = ui.SECG.OutputLead[0].Checked && ui.SECG.OutputZSC[6].Checked && !ui.SECG.OutputLead[1].Checked;
                    return nominal;
                });
                Assert.True(staged);
                Assert.Equal(68, record.Length);
                Assert.Equal("47.0", record[28][Measurement]);
                Assert.Equal("4.70", record[43][Measurement]);
                Assert.Equal("1000.0", record[64][Measurement]);
                // The 68-row table counts 43 passes; the summary row shows passes required, passes
                // got and the overall result.
                Assert.Equal(new[] { "43", "43", "Pass" }, new[] { record[67][2], record[67][Measurement], record[67][Result] });
                string saved = File.ReadAllText("c:\\DORVORIX\\SECG_Cal" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                // Minus one because one line beyond the 43 pass rows also ends in Pass.
                Assert.Equal(43, saved.Split('\n').Count(line => line.TrimEnd().EndsWith("Pass")) - 1);
                Assert.Contains("*SUMMARY", Clipboard.GetText());

                // A second run with one wrong reading fails that row and drops the count to 42,
                // failing the record.
                record = Calibrate(ui, (row, nominal) => row == 45 ? "0.6" : nominal);
                Assert.Equal("Fail", record[45][Result]);
                Assert.Equal(new[] { "42", "Fail" }, new[] { record[67][Measurement], record[67][Result] });
            }
        }

        [Fact]
        public void AVersion4UnitUsesItsOwnTable()
        {
            using (Ui ui = new Ui("SECG", "4010001"))
            {
                string[][] record = Calibrate(ui, (row, nominal) => nominal);
                // This unit's table has 32 rows and needs 22 passes.
                Assert.Equal(32, record.Length);
                Assert.Equal("1000.0", record[28][Measurement]);
                Assert.Equal(new[] { "22", "22", "Pass" }, new[] { record[31][2], record[31][Measurement], record[31][Result] });
            }
        }

        [Fact]
        public void ASec1UnitSkipsTheRowsItCannotTest()
        {
            using (Ui ui = new Ui("SEC1"))
            {
                string[][] record = Calibrate(ui, (row, nominal) => nominal);
                // Rows 8 to 16 and 23 to 40.
                int[] na = Enumerable.Range(8, 9).Concat(Enumerable.Range(23, 18)).ToArray();
                Assert.All(na, row => Assert.Equal("N/A", record[row][Measurement]));
                Assert.Equal("Pass", record[21][Result]);
                // With those rows skipped, 25 passes are required instead of 43.
                Assert.Equal(new[] { "25", "25", "Pass" }, new[] { record[67][2], record[67][Measurement], record[67][Result] });
            }
        }
    }
}
