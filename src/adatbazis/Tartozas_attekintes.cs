/*
 * Lists every warehouse whose code does not start with "30" with its stock value, then adds a
 * total row. One Kosar is reused, and each KeszletCs call is followed at once by reading
 * TotalValue, which is both shown and added to the running int total.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Tartozás áttekintés: minden bizományos (a kódja nem 30-cal kezdődik) tartozása, vagyis a
    /// nála levő áru értéke (Kosar.KeszletCs).
    /// </summary>
    public class Tartozas_attekintes : Form
    {
        ListView listView_tartozasok = new ListView();

        public Tartozas_attekintes(OleDbAdatbazis db)
        {
            Text = "Tartozás áttekintés";
            Size = new Size(460, 460);
            listView_tartozasok.Dock = DockStyle.Fill;
            listView_tartozasok.View = View.Details;
            listView_tartozasok.FullRowSelect = true;
            listView_tartozasok.Columns.Add("Kód", 70);
            listView_tartozasok.Columns.Add("Bizományos", 220);
            listView_tartozasok.Columns.Add("Tartozás", 120, HorizontalAlignment.Right);
            Controls.Add(listView_tartozasok);
            Kosar k = new Kosar();
            int osszes = 0;
            foreach (Raktar r in new Listak().LoadRaktarak(db))
                if (!r.raktarkod.StartsWith("30"))
                {
                    // Passing MinValue to MaxValue puts no date limit on the stock calculation.
                    k.KeszletCs(db, r.raktarkod, DateTime.MinValue, DateTime.MaxValue, false);
                    osszes += k.TotalValue();
                    listView_tartozasok.Items.Add(new ListViewItem(new string[] { r.raktarkod, r.raktarnev, k.TotalValueToString() })).Tag = r;
                }
            // The total row carries no Tag and is formatted by the same Kosar; if no warehouse
            // matches, it shows zero.
            listView_tartozasok.Items.Add(new ListViewItem(new string[] { "", "Összesen", k.FormatValue(osszes) }));
        }
    }
}
