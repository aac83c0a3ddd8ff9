/*
 * Dialog for editing the euro rate kept under the "Euro" key in config. The text box starts with
 * the stored text. Mentés validates the input with Arfolyam, stores the trimmed text as typed and
 * writes the database. Mégse or Esc closes with Cancel and leaves config unchanged.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Az euró árfolyama (1 € hány forint), a config tábla "Euro" sorában.
    /// </summary>
    public class Euro : Form
    {
        OleDbAdatbazis db;
        TextBox textBox_arfolyam = new TextBox();

        public Euro(OleDbAdatbazis db)
        {
            this.db = db;
            Text = "Euro árfolyam";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 90);
            Label label1 = new Label();
            label1.Text = "1 € = ";
            label1.SetBounds(12, 15, 50, 20);
            textBox_arfolyam.Text = new Config().Get(db, "Euro", "");
            textBox_arfolyam.SetBounds(65, 12, 120, 20);
            Label label2 = new Label();
            label2.Text = "Ft";
            label2.SetBounds(190, 15, 50, 20);
            Button button_ok = new Button();
            button_ok.Text = "Mentés";
            button_ok.SetBounds(62, 50, 90, 28);
            button_ok.Click += new EventHandler(button_ok_Click);
            Button button_megse = new Button();
            button_megse.Text = "Mégse";
            button_megse.SetBounds(158, 50, 90, 28);
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label1, textBox_arfolyam, label2, button_ok, button_megse });
            AcceptButton = button_ok;
            CancelButton = button_megse;
        }

        /// <summary>
        /// A szöveg árfolyamként (tizedesvessző vagy pont), 0 ha nem pozitív szám.
        /// </summary>
        public static double Arfolyam(string s)
        {
            double d;
            // Commas become dots and parsing is culture-invariant, so "385,5" and "385.5" both
            // give 385.5. Text that fails to parse, zero and negatives all give 0, which callers
            // treat as invalid.
            if (!double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d) || d <= 0) return 0;
            return d;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            if (Arfolyam(textBox_arfolyam.Text) == 0)
            {
                MessageBox.Show("Az árfolyam egy pozitív szám legyen!");
                return;
            }
            // The stored value is the raw trimmed text and may contain a comma. Arfolyam reads
            // either form back.
            new Config().Set(db, "Euro", "", textBox_arfolyam.Text.Trim());
            db.UpdateAllWT();
            // The dialog closes with OK only after the value is saved and written, so an OK result
            // means the new rate is stored.
            DialogResult = DialogResult.OK;
        }
    }
}
