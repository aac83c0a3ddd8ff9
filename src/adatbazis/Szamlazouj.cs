/*
 * Lets the user pick a warehouse code and a card number, then either lists the billable basket
 * items with their total or books them as an invoice. Both buttons rebuild the basket from the
 * database through SzamlazandoKosar with the same two selections, so nothing is cached between
 * clicks. Booking copies the selections onto a Mozgas built from the basket, loads the customer
 * with that card, and passes it to Konyvel, which stamps the invoice fields, saves, reloads the
 * saved movement and prints it. The list is then refreshed through the show handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Számlázó új: egy raktár és kártyaszám (vagy "-1" = mind) e havi számlázandó tételei
    /// (Kosar.SzamlazandoKosar), és ezek számlája: "Számla" mozgás 3042-ből 3000-be, a
    /// szamlaraktar / szamlacardkod mezőkkel, hogy utána már ne legyen számlázandó.
    /// </summary>
    public class Szamlazouj : Form
    {
        OleDbAdatbazis db;
        ComboBox comboBox_raktar = new ComboBox();
        ComboBox comboBox_kartya = new ComboBox();
        ListView listView_tetelek = new ListView();
        Label label_osszeg = new Label();

        public Szamlazouj(OleDbAdatbazis db)
        {
            this.db = db;
            Text = "Számlázó új";
            Size = new Size(520, 520);
            Controls.Add(new Label { Text = "Raktár:", Location = new Point(10, 13), AutoSize = true });
            comboBox_raktar.Bounds = new Rectangle(90, 10, 200, 24);
            comboBox_raktar.DropDownStyle = ComboBoxStyle.DropDownList;
            // The "-1" entry is a Raktar too, because Raktarkod casts every selection to Raktar;
            // setting index 0 below keeps SelectedItem non-null.
            comboBox_raktar.Items.Add(new Raktar { raktarkod = "-1", raktarnev = "Mind (-1)" });
            foreach (Raktar r in new Listak().LoadRaktarak(db))
                comboBox_raktar.Items.Add(r);
            comboBox_raktar.SelectedIndex = 0;
            Controls.Add(new Label { Text = "Kártyaszám:", Location = new Point(10, 43), AutoSize = true });
            comboBox_kartya.Bounds = new Rectangle(90, 40, 200, 24);
            // This box is not a drop-down list, so any typed card number is accepted; Kartyaszam
            // reads the trimmed text.
            comboBox_kartya.Items.Add("-1");
            foreach (DataRow dr in db.dataSet.Tables["vasarlo"].Select("kartyaszam <> ''", "kartyaszam"))
                comboBox_kartya.Items.Add(dr["kartyaszam"].ToString());
            comboBox_kartya.Text = "-1";
            Button mutat = new Button { Text = "Mutasd", Bounds = new Rectangle(300, 10, 90, 54) };
            mutat.Click += button_mutat_Click;
            Button szamla = new Button { Text = "Számla", Bounds = new Rectangle(400, 10, 90, 54) };
            szamla.Click += button_szamla_Click;
            Controls.Add(comboBox_raktar);
            Controls.Add(comboBox_kartya);
            Controls.Add(mutat);
            Controls.Add(szamla);
            listView_tetelek.Bounds = new Rectangle(10, 75, 480, 360);
            listView_tetelek.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView_tetelek.View = View.List;
            Controls.Add(listView_tetelek);
            label_osszeg.Bounds = new Rectangle(10, 445, 480, 24);
            label_osszeg.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(label_osszeg);
        }

        string Raktarkod()
        {
            return ((Raktar)comboBox_raktar.SelectedItem).raktarkod;
        }

        string Kartyaszam()
        {
            return comboBox_kartya.Text.Trim();
        }

        private void button_mutat_Click(object sender, EventArgs e)
        {
            Kosar k = new Kosar().SzamlazandoKosar(db, Raktarkod(), Kartyaszam());
            k.FillListView(listView_tetelek);
            label_osszeg.Text = "Számlázandó: " + k.TotalValueToString();
        }

        private void button_szamla_Click(object sender, EventArgs e)
        {
            // The basket is rebuilt here rather than taken from the shown list, so the invoice
            // matches the current data even if Mutasd was never pressed.
            Kosar k = new Kosar().SzamlazandoKosar(db, Raktarkod(), Kartyaszam());
            if (k.kosar.Count == 0)
            {
                MessageBox.Show("Nincs mit számlázni.");
                return;
            }
            Mozgas m = new Mozgas(k);
            m.szamlaraktar = Raktarkod();
            m.szamlacardkod = Kartyaszam();
            // The card number is escaped before it is quoted into the filter; for "-1" or an
            // unknown card no row matches, and the customer code falls back to "-1".
            DataRow[] v = db.dataSet.Tables["vasarlo"].Select("kartyaszam = '" + CsomagSorterCustom.EscapeFilter(m.szamlacardkod) + "'");
            m.vasarlo.Load(db, v.Length > 0 ? v[0]["kod"].ToString() : "-1");
            Konyvel(db, m);
            button_mutat_Click(sender, e);
        }

        /// <summary>
        /// Elmenti a számlát "Számla" mozgásként (3042-ből 3000-be), a következő számla
        /// sorszámmal, és kinyomtatja.
        /// </summary>
        internal static void Konyvel(OleDbAdatbazis db, Mozgas m)
        {
            // Whatever the Mozgas constructor set for type, warehouses, dates, comment and par is
            // overwritten here.
            m.tipus = "Számla";
            m.raktarbol = "3042";
            m.raktarba = "3000";
            m.datum = m.valosdatum = DateTime.Now.ToString();
            m.comment = m.par = "";
            m.okmany.SetTipus(db, "Számla");
            m.Save(db);
            db.UpdateAllWT();
            // The movement is reloaded by mozgaskod after saving, so the printout comes from the
            // stored record, not the in-memory object.
            Mozgas nyomtatni = new Mozgas().Load(db, m.mozgaskod);
            PrintDocument doc = new PrintDocument();
            // StandardPrintController prints without the default progress dialog.
            doc.PrintController = new StandardPrintController();
            // The document sets no page count of its own; any further pages depend on what
            // Szallito sets on the event arguments.
            doc.PrintPage += (s, e) => new PrintSzallito().Szallito(e, nyomtatni, db);
            doc.Print();
        }
    }
}
