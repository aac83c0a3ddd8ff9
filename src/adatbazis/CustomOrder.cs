/*
 * Window for building a named custom product order. It lists the alap products, lets the user move
 * the selected one up or down, and saves the resulting order under a name. The caller must set db
 * and mainform before the window loads, because loading, saving and the main form's sorter refresh
 * all use them. Saving builds a CsomagSorterCustom from the ListView order, writes it, flushes the
 * database and closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Saját árusorrend: az alap termékek sorba rakva, név alatt elmentve (customorders).
    /// </summary>
    public class CustomOrder : Form
    {
        public OleDbAdatbazis db;
        public User1 mainform;
        ListView listView_aruk = new ListView();
        TextBox textBox_nev = new TextBox();

        public CustomOrder()
        {
            Text = "Saját árusorrend készítés";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 500);
            listView_aruk.View = View.Details;
            listView_aruk.FullRowSelect = true;
            listView_aruk.HideSelection = false;
            // Single selection keeps Mozgat working on one item, and HideSelection off keeps the
            // moved item highlighted while the buttons have focus.
            listView_aruk.MultiSelect = false;
            listView_aruk.Columns.Add("Termék", 255);
            listView_aruk.SetBounds(12, 12, 280, 440);
            listView_aruk.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button button_fel = new Button();
            button_fel.Text = "Fel";
            button_fel.SetBounds(300, 12, 88, 28);
            button_fel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button_fel.Click += new EventHandler(button_fel_Click);
            Button button_le = new Button();
            button_le.Text = "Le";
            button_le.SetBounds(300, 46, 88, 28);
            button_le.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button_le.Click += new EventHandler(button_le_Click);
            Label label1 = new Label();
            label1.Text = "Név:";
            label1.SetBounds(12, 465, 40, 20);
            label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            textBox_nev.SetBounds(55, 462, 237, 20);
            textBox_nev.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Button button_ment = new Button();
            button_ment.Text = "Mentés";
            button_ment.SetBounds(300, 458, 88, 28);
            button_ment.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_ment.Click += new EventHandler(button_ment_Click);
            Controls.AddRange(new Control[] { listView_aruk, button_fel, button_le, label1, textBox_nev, button_ment });
            Load += new EventHandler(CustomOrder_Load);
        }

        // A db és a mainform a konstruktor után kap értéket, ezért a lista csak betöltéskor telik meg.
        private void CustomOrder_Load(object sender, EventArgs e)
        {
            // Each load builds a fresh Arlista, so the list starts in the price list's name order.
            foreach (Csomag cs in new Arlista().load_all(db).alap)
            {
                ListViewItem lvi = new ListViewItem(cs.csomagnev);
                lvi.ForeColor = cs.szin;
                lvi.Tag = cs;
                listView_aruk.Items.Add(lvi);
            }
        }

        private void Mozgat(int irany)
        {
            if (listView_aruk.SelectedItems.Count == 0) return;
            ListViewItem lvi = listView_aruk.SelectedItems[0];
            // irany is -1 for up and 1 for down, and moves past the first or last row are ignored.
            int hova = lvi.Index + irany;
            if (hova < 0 || hova >= listView_aruk.Items.Count) return;
            // The item is removed and reinserted at the target index, then reselected and scrolled
            // into view, so repeated clicks keep moving the same item.
            listView_aruk.Items.Remove(lvi);
            listView_aruk.Items.Insert(hova, lvi);
            lvi.Selected = true;
            lvi.EnsureVisible();
        }

        private void button_fel_Click(object sender, EventArgs e)
        {
            Mozgat(-1);
        }

        private void button_le_Click(object sender, EventArgs e)
        {
            Mozgat(1);
        }

        private void button_ment_Click(object sender, EventArgs e)
        {
            string nev = textBox_nev.Text.Trim();
            // The name is trimmed first, so blank or whitespace-only names are rejected.
            if (nev == "")
            {
                MessageBox.Show("Adj nevet a sorrendnek!");
                return;
            }
            new CsomagSorterCustom().LoadFromListView(db, nev, listView_aruk).Save(db);
            // The sorter is saved and the database written before the main form is asked to
            // refresh its sorters, and the new name is passed along.
            db.UpdateAllWT();
            mainform.refresh_sorters(nev);
            Close();
        }
    }
}
