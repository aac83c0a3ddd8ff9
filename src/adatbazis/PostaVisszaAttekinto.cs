/*
 * Shows the postal packages posted in the chosen date range and what became of each. The list
 * comes from Listak.LoadPostaMozgasok. For a package that Atveve reports as settled, the paired
 * movement (par) gives the state and the settlement date. Counts and value totals per state are
 * summed while the rows are filled, then written to the bottom label. Changing either date picker
 * rebuilds everything, and the constructor runs the same handler once for the first fill.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Posta visszaáru áttekintés: a feladott csomagok (Posta, 3041-ből 3043-ba) és sorsuk: még
    /// úton, kifizetve (Posta fizetve, 3043-ból 3042-be) vagy visszajött (Posta visszajött,
    /// 3043-ból 3041-be), összesítve. A rendezett csomag párja (par) a rendező mozgás.
    /// </summary>
    public class PostaVisszaAttekinto : Form
    {
        OleDbAdatbazis db;
        DateTimePicker dtp_tol = new DateTimePicker();
        DateTimePicker dtp_ig = new DateTimePicker();
        ListView listView_csomagok = new ListView();
        Label label_osszesen = new Label();

        public PostaVisszaAttekinto(OleDbAdatbazis db)
        {
            this.db = db;
            Text = "Posta visszaáru áttekintés";
            Size = new Size(640, 560);
            Controls.Add(new Label { Text = "Feladva:", Location = new Point(10, 13), AutoSize = true });
            dtp_tol.Bounds = new Rectangle(80, 10, 120, 24);
            dtp_ig.Bounds = new Rectangle(210, 10, 120, 24);
            dtp_tol.Format = dtp_ig.Format = DateTimePickerFormat.Short;
            // The start defaults to the first day of the current month, and the end keeps the
            // picker's default date. Both are set before ValueChanged is subscribed, so the only
            // initial fill is the explicit call at the end.
            dtp_tol.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            dtp_tol.ValueChanged += dtp_ValueChanged;
            dtp_ig.ValueChanged += dtp_ValueChanged;
            Controls.Add(dtp_tol);
            Controls.Add(dtp_ig);
            listView_csomagok.Bounds = new Rectangle(10, 45, 600, 400);
            listView_csomagok.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView_csomagok.View = View.Details;
            listView_csomagok.FullRowSelect = true;
            listView_csomagok.Columns.Add("Név", 170);
            listView_csomagok.Columns.Add("Feladva", 90);
            listView_csomagok.Columns.Add("Érték", 90, HorizontalAlignment.Right);
            listView_csomagok.Columns.Add("Állapot", 110);
            listView_csomagok.Columns.Add("Rendezve", 90);
            Controls.Add(listView_csomagok);
            label_osszesen.Bounds = new Rectangle(10, 455, 600, 60);
            label_osszesen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Controls.Add(label_osszesen);
            dtp_ValueChanged(this, EventArgs.Empty);
        }

        private void dtp_ValueChanged(object sender, EventArgs e)
        {
            // The arrays are parallel: the index of the pair's type in tipusok is also the index
            // into allapotok, darab and ertek.
            string[] tipusok = { "Posta", "Posta fizetve", "Posta visszajött" };
            string[] allapotok = { "Úton", "Kifizetve", "Visszajött" };
            int[] darab = new int[3], ertek = new int[3];
            listView_csomagok.Items.Clear();
            foreach (Mozgas mo in new Listak().LoadPostaMozgasok(db, dtp_tol.Value, dtp_ig.Value))
            {
                string rendezve = "";
                // Index 0 ("Úton") stays for packages that Atveve doesn't report as settled; such
                // rows have an empty Rendezve column.
                int i = 0;
                if (mo.Atveve(db))
                {
                    Mozgas par = new Mozgas().Load(db, mo.par);
                    // Example: a pair of type "Posta fizetve" gives 1, which shows "Kifizetve"
                    // with the pair's date. This relies on the pair's tipus being one of the three
                    // names, since IndexOf gives -1 for anything else.
                    i = Array.IndexOf(tipusok, par.tipus);
                    rendezve = DateTime.Parse(par.datum).ToShortDateString();
                }
                darab[i]++;
                // The per-state value is the sum of the packages' basket totals, in the units
                // Kosar.TotalValue returns.
                ertek[i] += mo.kosar.TotalValue();
                ListViewItem lvi = new ListViewItem(new string[] { mo.vasarlo.nev, DateTime.Parse(mo.datum).ToShortDateString(),
                    mo.kosar.TotalValueToString(), allapotok[i], rendezve });
                lvi.Tag = mo;
                listView_csomagok.Items.Add(lvi);
            }
            // This Kosar is used only to format the totals.
            Kosar k = new Kosar();
            label_osszesen.Text = "";
            // Writes one line per state, as "state: count db, value", in the order of allapotok.
            for (int i = 0; i < 3; i++)
                label_osszesen.Text += allapotok[i] + ": " + darab[i] + " db, " + k.FormatValue(ertek[i]) + Environment.NewLine;
        }
    }
}
