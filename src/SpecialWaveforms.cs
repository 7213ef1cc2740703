/*
 * Builds a dialog that picks what the Special main output plays and writes that choice into the
 * SingleChannelECG held in SECG. The opener must assign SECG before OK is pressed. The constructor
 * adds four CAL and ten IEC227W radio buttons beside the designer's controls. Radio buttons with
 * the same parent exclude each other, so at most one choice is checked. OK sends the checked
 * choice through SelectWaveform, which clears IBPOn and sets the waveform name, row and label. The
 * IBP branch then sets IBPOn again, an ATC choice first loads its table from a file, and a Special
 * output that is already playing is restarted through Change.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SingleChannelECG
{
    /// <summary>
    /// Picks the waveform that the Special main output plays: a CAL row, one of the IEC227W
    /// tables, an ATC table read from a file, or IBP (the sine with a DC offset).
    /// </summary>
    public class SpecialWaveforms : Form
    {
        /// <summary>
        /// Never assigned here; OKButton_Click writes every choice through it.
        /// </summary>
        public SingleChannelECG SECG;
        private RadioButton[] CALChoice = new RadioButton[4];
        private RadioButton[] AAMIChoice = new RadioButton[10];

        public SpecialWaveforms(bool SEC1)
        {
            InitializeComponent();
            // Rows 0 to 3 of IEC251W are CAL50000 divided by 10, 5, 2.5 and 1.
            string[] CALNames = { "CAL05000 (1mVpp)", "CAL10000 (2mVpp)", "CAL20000 (4mVpp)", "CAL50000 (10mVpp)" };
            // Buttons are stacked 22 pixels apart from y 30, so row 3 sits at y 96, above the
            // Other label at 130.
            for (int i = 0; i < 4; i++) CALChoice[i] = AddChoice(CALNames[i], 12, i * 22 + 30);
            // The IEC227W tables are named, in their order, by the embedded file list.
            StreamReader Files = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("SingleChannelECG.aamiFileList.txt"));
            // Each line of the embedded list becomes one button's text, and that button's index is
            // the row passed to SelectWaveform.
            for (int i = 0; i < 10; i++) AAMIChoice[i] = AddChoice(Files.ReadLine(), 180, i * 22 + 30);
            Files.Close();
            // The IBP output is not offered on SEC1 units.
            IBPChoice.Enabled = !SEC1;
            IBPOffset.Enabled = !SEC1;
        }

        /// <summary>
        /// The button is added straight to the form, so it joins the same exclusive group as
        /// ATCChoice and IBPChoice.
        /// </summary>
        private RadioButton AddChoice(string Name, int x, int y)
        {
            RadioButton button = new RadioButton();
            button.Text = Name;
            button.Location = new Point(x, y);
            button.Size = new Size(150, 20);
            Controls.Add(button);
            return button;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // At most one branch fires because only one radio button can be checked; its text
            // becomes the label in the main window.
            for (int i = 0; i < 4; i++) if (CALChoice[i].Checked) SelectWaveform("IEC251W", i, CALChoice[i].Text);
            for (int i = 0; i < 10; i++) if (AAMIChoice[i].Checked) SelectWaveform("IEC227W", i, AAMIChoice[i].Text);
            if (ATCChoice.Checked)
            {
                // The dialog stays open when no file is read.
                if (!ReadATC()) return;
                SelectWaveform("ATC", 0, ATCChoice.Text);
            }
            if (IBPChoice.Checked)
            {
                // IBPOn is set after SelectWaveform because SelectWaveform clears it; an offset of
                // 2.5 gives the label "IBP (2.5 mV offset)".
                SelectWaveform("Sine", 0, "IBP (" + IBPOffset.Value.ToString("0.0") + " mV offset)");
                SECG.IBPOn = true;
                SECG.IBPOffset = (double)IBPOffset.Value;
            }
            // A Special output that is playing takes the choice at once: until Change runs, the
            // new SpecialWaveFormNo would index the table that is still playing.
            if (SECG.MainOutput[8].Checked) SECG.Change();
            // With nothing checked the dialog still closes, and the main window keeps its earlier
            // choice.
            Close();
        }

        /// <summary>
        /// Every choice clears IBPOn first, so only the IBP branch leaves it set.
        /// </summary>
        private void SelectWaveform(string Name, int No, string Text)
        {
            SECG.IBPOn = false;
            SECG.SpecialWaveForm = Name;
            SECG.SpecialWaveFormNo = No;
            SECG.SelectedSpecialWaveform.Text = Text;
        }

        /// <summary>
        /// Fills ATC from the chosen file, one integer a line and at most 301 of them; ATCMax, its
        /// largest magnitude, later picks the output range.
        /// </summary>
        private bool ReadATC()
        {
            OpenFileDialog Dialog = new OpenFileDialog();
            Dialog.Title = "ATC waveform (one value a line, 300 a second)";
            if (Dialog.ShowDialog() != DialogResult.OK) return false;
            string[] Lines = File.ReadAllLines(Dialog.FileName);
            // Values has the ATC table's length, so lines past it are dropped, and a shorter file
            // leaves the trailing entries at zero rather than keeping the old ones.
            int[] Values = new int[SECG.ATC.Length];
            try
            {
                for (int i = 0; i < Lines.Length && i < Values.Length; i++) Values[i] = Convert.ToInt32(Lines[i]);
            }
            catch
            {
                // A line that is not a whole number leaves the table in use as it was.
                MessageBox.Show("Could not read ATC file", "Error");
                return false;
            }
            // The table is replaced only after every line has parsed.
            Values.CopyTo(SECG.ATC, 0);
            SECG.ATCMax = 0;
            // ATCMax is the largest absolute value: 120, -300 and 50 give 300.
            foreach (int V in Values) SECG.ATCMax = Math.Max(SECG.ATCMax, Math.Abs(V));
            return true;
        }

        private void CancelChoice_Click(object sender, EventArgs e)
        {
            Close();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton ATCChoice;
        private System.Windows.Forms.RadioButton IBPChoice;
        private System.Windows.Forms.NumericUpDown IBPOffset;
        private System.Windows.Forms.Button OKButton;
        private System.Windows.Forms.Button CancelChoice;

        private void InitializeComponent()
        {
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            ATCChoice = new System.Windows.Forms.RadioButton();
            IBPChoice = new System.Windows.Forms.RadioButton();
            IBPOffset = new System.Windows.Forms.NumericUpDown();
            OKButton = new System.Windows.Forms.Button();
            CancelChoice = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(IBPOffset)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 10);
            label1.Name = "label1";
            label1.Text = "IEC 60601-2-51 (IEC251W)";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(180, 10);
            label2.Name = "label2";
            label2.Text = "IEC 60601-2-27 (IEC227W)";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 130);
            label3.Name = "label3";
            label3.Text = "Other";
            // 
            // ATCChoice
            // 
            ATCChoice.Location = new System.Drawing.Point(12, 150);
            ATCChoice.Name = "ATCChoice";
            ATCChoice.Size = new System.Drawing.Size(150, 20);
            ATCChoice.Text = "ATC (from file)";
            // 
            // IBPChoice
            // 
            IBPChoice.Location = new System.Drawing.Point(12, 174);
            IBPChoice.Name = "IBPChoice";
            IBPChoice.Size = new System.Drawing.Size(150, 20);
            IBPChoice.Text = "IBP (sine + offset)";
            // 
            // IBPOffset
            // 
            IBPOffset.DecimalPlaces = 1;
            IBPOffset.Location = new System.Drawing.Point(30, 198);
            IBPOffset.Maximum = 5;
            IBPOffset.Minimum = -5;
            IBPOffset.Name = "IBPOffset";
            IBPOffset.Size = new System.Drawing.Size(60, 20);
            IBPOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(95, 200);
            label4.Name = "label4";
            label4.Text = "mV offset";
            // 
            // OKButton
            // 
            OKButton.Location = new System.Drawing.Point(180, 260);
            OKButton.Name = "OKButton";
            OKButton.Size = new System.Drawing.Size(75, 23);
            OKButton.Text = "OK";
            OKButton.Click += OKButton_Click;
            // 
            // CancelChoice
            // 
            CancelChoice.Location = new System.Drawing.Point(265, 260);
            CancelChoice.Name = "CancelChoice";
            CancelChoice.Size = new System.Drawing.Size(75, 23);
            CancelChoice.Text = "Cancel";
            CancelChoice.Click += CancelChoice_Click;
            // 
            // SpecialWaveforms
            // 
            AcceptButton = OKButton;
            CancelButton = CancelChoice;
            ClientSize = new System.Drawing.Size(352, 295);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(label3);
            Controls.Add(label4);
            Controls.Add(ATCChoice);
            Controls.Add(IBPChoice);
            Controls.Add(IBPOffset);
            Controls.Add(OKButton);
            Controls.Add(CancelChoice);
            Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "SpecialWaveforms";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Select Special Waveform";
            ((System.ComponentModel.ISupportInitialize)(IBPOffset)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
