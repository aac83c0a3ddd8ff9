/*
 * Invoicing window. Frissit groups this month's sales into warehouse 3042 by Mozgas.Szamlakartya,
 * skips rows whose szamlaraktar is "x", and lists one row per card with a name and the summed
 * value. Selecting a card lists its sales, all checked. The button merges the checked sales'
 * baskets into one new Mozgas, calls Szamlazva on each sale, books the invoice with
 * Szamlazouj.Konyvel and rebuilds both lists. The kartyak dictionary built by Frissit is the state
 * that the selection handler reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Számlázás: az e havi, 3042-be ment és még nem számlázott eladások kártyánként
    /// (Mozgas.Szamlakartya). A kijelölt kártya bepipált eladásaiból egy számla lesz, az
    /// eladások megjelölve (Mozgas.Szamlazva), így többé nem kerülnek elő.
    /// </summary>
    public class Számlázni : Form
    {
        OleDbAdatbazis db;
        ListView listView_kartyak = new ListView();
        ListView listView_eladasok = new ListView();
        /// <summary>
        /// Maps card key to that card's sales. It is rebuilt on every Frissit, together with the
        /// card list whose Tags hold these keys.
        /// </summary>
        Dictionary<string, List<Mozgas>> kartyak;

        public Számlázni(OleDbAdatbazis db)
        {
            this.db = db;
            Text = "Számlázás";
            Size = new Size(760, 520);
            listView_kartyak.Bounds = new Rectangle(10, 10, 330, 420);
            listView_eladasok.Bounds = new Rectangle(350, 10, 390, 420);
            foreach (ListView lv in new ListView[] { listView_kartyak, listView_eladasok })
            {
                lv.View = View.Details;
                lv.FullRowSelect = true;
                lv.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                Controls.Add(lv);
            }
            listView_kartyak.MultiSelect = false;
            listView_kartyak.HideSelection = false;
            listView_kartyak.Columns.Add("Kártya", 90);
            listView_kartyak.Columns.Add("Név", 130);
            listView_kartyak.Columns.Add("Összeg", 90, HorizontalAlignment.Right);
            listView_kartyak.SelectedIndexChanged += listView_kartyak_SelectedIndexChanged;
            listView_eladasok.CheckBoxes = true;
            listView_eladasok.Columns.Add("Dátum", 100);
            listView_eladasok.Columns.Add("Típus", 100);
            listView_eladasok.Columns.Add("Honnan", 80);
            listView_eladasok.Columns.Add("Összeg", 90, HorizontalAlignment.Right);
            Button szamlaz = new Button { Text = "Számlázás", Bounds = new Rectangle(640, 440, 100, 30) };
            szamlaz.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            szamlaz.Click += button_szamlazas_Click;
            Controls.Add(szamlaz);
            Frissit();
        }

        /// <summary>
        /// Az e havi, még nem számlázott (szamlaraktar nem 'x') eladások kártyánként.
        /// </summary>
        private void Frissit()
        {
            kartyak = new Dictionary<string, List<Mozgas>>();
            foreach (DataRow dr in db.dataSet.Tables["mozgasok"].Select("raktarba = '3042'"))
            {
                // The cast requires datum to hold a DateTime; a DBNull there would throw
                // InvalidCastException.
                DateTime d = (DateTime)dr["datum"];
                // Both month and year are compared with today, so the same month of an earlier
                // year is excluded.
                if (dr["szamlaraktar"].ToString() == "x" || d.Month != DateTime.Now.Month || d.Year != DateTime.Now.Year)
                    continue;
                Mozgas m = new Mozgas().Load(db, dr);
                // The first sale of a card creates its list; later ones append to it.
                if (!kartyak.ContainsKey(m.Szamlakartya()))
                    kartyak[m.Szamlakartya()] = new List<Mozgas>();
                kartyak[m.Szamlakartya()].Add(m);
            }
            listView_kartyak.Items.Clear();
            listView_eladasok.Items.Clear();
            foreach (KeyValuePair<string, List<Mozgas>> kv in kartyak)
            {
                Kosar k = new Kosar();
                foreach (Mozgas m in kv.Value)
                    k.AddKosar(m.kosar);
                // The name comes from the card's first sale. The Tag is the dictionary key the
                // selection handler looks up.
                listView_kartyak.Items.Add(new ListViewItem(new string[] { kv.Key, kv.Value[0].Nev(), k.TotalValueToString() })).Tag = kv.Key;
            }
        }

        private void listView_kartyak_SelectedIndexChanged(object sender, EventArgs e)
        {
            listView_eladasok.Items.Clear();
            if (listView_kartyak.SelectedItems.Count == 0)
                return;
            // The key comes from the Tag that Frissit set, so it is always present in kartyak.
            foreach (Mozgas m in kartyak[(string)listView_kartyak.SelectedItems[0].Tag])
            {
                ListViewItem lvi = new ListViewItem(new string[] { DateTime.Parse(m.datum).ToShortDateString(), m.tipus, m.raktarbol, m.kosar.TotalValueToString() });
                lvi.Tag = m;
                // Every sale starts checked; unchecking one leaves it out of this invoice.
                lvi.Checked = true;
                listView_eladasok.Items.Add(lvi);
            }
        }

        private void button_szamlazas_Click(object sender, EventArgs e)
        {
            if (listView_eladasok.CheckedItems.Count == 0)
            {
                MessageBox.Show("Válassz ki legalább egy eladást!");
                return;
            }
            Mozgas szamla = new Mozgas();
            // The buyer and card number come from the first checked sale only; the other checked
            // sales are merged under that buyer.
            Mozgas elso = (Mozgas)listView_eladasok.CheckedItems[0].Tag;
            szamla.vasarlo = elso.vasarlo;
            szamla.szamlacardkod = elso.vasarlo.kartyaszam;
            // The first sale's warehouse is the starting value. Example: sales from 5012, 5012 and
            // 5013 end with "-1", and PrintSzallito then shows bizomanyos, if any, instead of a
            // loaded warehouse.
            szamla.szamlaraktar = elso.raktarbol;
            foreach (ListViewItem lvi in listView_eladasok.CheckedItems)
            {
                Mozgas m = (Mozgas)lvi.Tag;
                szamla.kosar.AddKosar(m.kosar);
                // Több raktár eladásai együtt: a számla bármely raktár alá tartozik (-1).
                if (m.raktarbol != szamla.szamlaraktar)
                    szamla.szamlaraktar = "-1";
                // Each sale is marked as it is added, before Konyvel books the invoice.
                m.Szamlazva(db);
            }
            Szamlazouj.Konyvel(db, szamla);
            // Frissit clears the sales list and rebuilds the cards, so the selection is dropped.
            Frissit();
        }
    }
}
