/*
 * Modal dialog that asks for a positive forint amount for the given package and hands it back to
 * the caller. The caller shows it, checks for DialogResult.OK and reads the amount from Tag as an
 * int. On Mégse or Esc the result is Cancel and Tag is left unset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Egy árkorrekció összege, ha a csomag nem hoz magával összeget; az OK a Tag-be teszi.
    /// </summary>
    public class Arkorrekcio : Form
    {
        NumericUpDown numericUpDown_osszeg = new NumericUpDown();

        public Arkorrekcio(Csomag cs)
        {
            Text = "Árkorrekció";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 110);
            Label label1 = new Label();
            label1.Text = cs.csomagnev + " összege (Ft):";
            label1.SetBounds(12, 15, 276, 20);
            // The range of 1 to 10,000,000 means the OK path can never return zero or a negative
            // amount.
            numericUpDown_osszeg.Minimum = 1;
            numericUpDown_osszeg.Maximum = 10000000;
            numericUpDown_osszeg.SetBounds(12, 40, 276, 20);
            Button button_ok = new Button();
            button_ok.Text = "OK";
            button_ok.SetBounds(102, 72, 90, 28);
            button_ok.Click += new EventHandler(button_ok_Click);
            Button button_megse = new Button();
            button_megse.Text = "Mégse";
            button_megse.SetBounds(198, 72, 90, 28);
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label1, numericUpDown_osszeg, button_ok, button_megse });
            AcceptButton = button_ok;
            CancelButton = button_megse;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // The decimal value is cast to int before it is stored, so callers must unbox Tag as
            // int.
            Tag = (int)numericUpDown_osszeg.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
