/*
 * Edits one Vasarlo in a fixed dialog. The constructor copies the customer's fields, including the
 * postal address under posta, into text boxes stacked 30 pixels apart, and fills the home-club
 * list from the Raktar records in db. Mentés writes every box back into the same object and calls
 * its Save. A kod of "-1" afterwards marks a refused save, and the dialog stays open with an
 * error. On success it calls UpdateAllWT, puts the customer in Tag and closes with OK, so callers
 * read the result from Tag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Egy vásárló adatai postacímmel és törzsklubbal; a Mentés elmenti és a Tag-be teszi.
    /// </summary>
    public class VasarloEdit : Form
    {
        OleDbAdatbazis db;
        Vasarlo v;
        TextBox textBox_nev, textBox_kartya, textBox_lejar, textBox_iranyito, textBox_varos, textBox_cim, textBox_comment;
        ComboBox comboBox_homeclub = new ComboBox();
        Label label_hiba = new Label();

        public VasarloEdit(OleDbAdatbazis db, Vasarlo v)
        {
            this.db = db;
            this.v = v;
            Text = "Vásárló adatai";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(400, 330);
            textBox_nev = Mezo("Név:", 12, v.nev);
            textBox_kartya = Mezo("Kártyaszám:", 42, v.kartyaszam);
            textBox_lejar = Mezo("Lejárat (ÉÉÉÉ.HH):", 72, v.lejar);
            textBox_iranyito = Mezo("Irányítószám:", 102, v.posta.iranyitoszam);
            textBox_varos = Mezo("Város:", 132, v.posta.varos);
            textBox_cim = Mezo("Cím:", 162, v.posta.cim);
            textBox_comment = Mezo("Megjegyzés:", 192, v.comment);
            comboBox_homeclub.DropDownStyle = ComboBoxStyle.DropDownList;
            Sor("Törzsklub:", 222, comboBox_homeclub);
            // A választható klubok, mint a szerkesztés fülön: a 304x raktárak közül csak a 3040.
            foreach (Raktar r in new Listak().LoadRaktarak(db))
                if (!r.raktarkod.StartsWith("304") || r.raktarkod == "3040")
                {
                    comboBox_homeclub.Items.Add(r);
                    // The customer's own club takes precedence, because 3040 is selected only
                    // while nothing is selected yet and a later match replaces it. For example,
                    // with 3040 listed before 3100 and homeclub 3100, 3040 is picked first and
                    // then 3100. A home club filtered out above, such as 3041, leaves 3040
                    // selected. If neither is listed, nothing is selected.
                    if (r.raktarkod == v.homeclub.raktarkod || (comboBox_homeclub.SelectedIndex < 0 && r.raktarkod == "3040"))
                        comboBox_homeclub.SelectedItem = r;
                }
            label_hiba.ForeColor = Color.Red;
            label_hiba.SetBounds(12, 256, 376, 20);
            Button button_ok = new Button();
            button_ok.Text = "Mentés";
            button_ok.SetBounds(200, 290, 90, 28);
            button_ok.Click += new EventHandler(button_ok_Click);
            Button button_megse = new Button();
            button_megse.Text = "Mégse";
            button_megse.SetBounds(295, 290, 90, 28);
            // Mégse closes the dialog through its DialogResult alone, and Enter triggers Mentés
            // through AcceptButton.
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label_hiba, button_ok, button_megse });
            AcceptButton = button_ok;
            CancelButton = button_megse;
        }

        private TextBox Mezo(string felirat, int y, string ertek)
        {
            TextBox textBox = new TextBox();
            textBox.Text = ertek;
            Sor(felirat, y, textBox);
            return textBox;
        }

        private void Sor(string felirat, int y, Control c)
        {
            Label label = new Label();
            label.Text = felirat;
            // The 3-pixel drop lines the label text up with the 20-pixel-tall control in the same
            // row.
            label.SetBounds(12, y + 3, 125, 20);
            c.SetBounds(140, y, 245, 20);
            Controls.Add(label);
            Controls.Add(c);
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            // Kept because a refused Save overwrites kod with "-1".
            string kod = v.kod;
            v.nev = textBox_nev.Text;
            v.kartyaszam = textBox_kartya.Text;
            v.lejar = textBox_lejar.Text;
            v.posta.iranyitoszam = textBox_iranyito.Text;
            v.posta.varos = textBox_varos.Text;
            v.posta.cim = textBox_cim.Text;
            v.comment = textBox_comment.Text;
            // With nothing selected in the list, this stores null.
            v.homeclub = (Raktar)comboBox_homeclub.SelectedItem;
            v.Save(db);
            // Név és kártyaszám nélkül a Save nem ment, csak -1-re állítja a kódot.
            if (v.kod == "-1")
            {
                // Only kod is restored, and the other fields keep the edited values in v.
                v.kod = kod;
                label_hiba.Text = "Név vagy kártyaszám nélkül nem menthető!";
                return;
            }
            db.UpdateAllWT();
            Tag = v;
            DialogResult = DialogResult.OK;
        }
    }
}
