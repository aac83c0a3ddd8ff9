/*
 * Event handlers for this form cover several jobs: guarding the stock-movement tab while the
 * basket holds items, keeping the weight field and basket total in step, and emptying the basket.
 * Others repair and merge customer rows in db.dataSet, import customers from a second table, and
 * open helper windows. The basket handlers share the kosar object, and each change to the basket
 * is followed by FillListView and TotalValueToString so the list and the total label match it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Windows.Forms;
using System.Data;
using adatbazis;

namespace adatbazis
{
    public partial class User1 : Form
    {
        void tabControl_main_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Leaving the stock-movement tab with items in the basket asks for confirmation. On OK
            // it runs button1_Click and allows the tab change only if the basket is empty
            // afterwards; any other answer cancels the change.
            if (e.TabPage.Equals(tabPage_arumozgas) && kosar.kosar.Count != 0)
            {
                CloseProtect c = new CloseProtect(this);
                c.button3.Text = "Mentés és tovább";
                if (c.ShowDialog() == DialogResult.OK)
                {
                    button1_Click(sender, EventArgs.Empty);
                    if (kosar.kosar.Count != 0) e.Cancel = true;
                }
                else e.Cancel = true;
            }
        }
        
        private void numericUpDown_suly_ValueChanged(object sender, EventArgs e)
        {
            // Only user edits are handled, and only when the value differs from the basket weight.
            // Because of the second check, the event raised again by the write-back at the end
            // returns here at once.
            if (!numericUpDown_suly.Focused || kosar.Suly == numericUpDown_suly.Value) return;
            // Convert.ToInt32 rounds the decimal to the nearest integer, with halves going to the
            // even number, so 2.5 becomes 2.
            kosar.SetSuly(Convert.ToInt32(numericUpDown_suly.Value), db);
            // Postage is recalculated only while the postal-sending tab is open.
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) kosar.posta(db, true);
            kosar.FillListView(listV_eladas_kosar);
            label_eladas_total.Text = kosar.TotalValueToString();
            // The field is set to the weight the basket now holds, which SetSuly may have set to
            // something other than the typed value.
            numericUpDown_suly.Value = kosar.Suly;
        }
        /// <summary>
        /// Same steps as the value-changed handler, but without the equality check and the
        /// write-back, so each key release while typing updates the basket.
        /// </summary>
        private void numericUpDown_suly_KeyUp(object sender, KeyEventArgs e)
        {
            if (!numericUpDown_suly.Focused) return;
            kosar.SetSuly(Convert.ToInt32(numericUpDown_suly.Value), db);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) kosar.posta(db, true);
            kosar.FillListView(listV_eladas_kosar);
            label_eladas_total.Text = kosar.TotalValueToString();
        }
        private void button7_Click(object sender, EventArgs e)
        {
            // The basket is emptied by giving it a new list, then the list view, total, weight and
            // price list are refreshed, and focus returns to the quantity field.
            kosar.kosar = new List<Csomag>();
            kosar.FillListView(listV_eladas_kosar);
            label_eladas_total.Text = kosar.TotalValueToString();
            numericUpDown_suly.Value = kosar.Suly;
            ArlistaQuickRefresh();
            numericUpDown_mennyi.Focus();
        }
        
        private void webToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Update();
        }

        private void button9_Click(object sender, EventArgs e)
        {
            Processwatcher pw = new Processwatcher(this);
            pw.Show();
            pw.Refresh();
            string tmp;
            foreach (DataRow row in db.dataSet.Tables["vasarlo"].Rows)
            {
                // A blank expiry is set to "0000.00" first, so the row keeps this value if any
                // later step throws.
                if(simplify_string(row["lejar"].ToString()) == "") row["lejar"] = "0000.00";
                try
                {
                    // Spaces are removed and the text is parsed as an integer, so "12 345" becomes
                    // "12345" and "00123" becomes "123". The cleaned number is written back before
                    // the lookup, so it stays even if the lookup fails.
                    row["kartyaszam"] = Convert.ToInt32(row["kartyaszam"].ToString().Replace(" ", "").Trim()).ToString();
                    tmp = db.GetExpiration(row["kartyaszam"].ToString());
                    // The progress is the row index times 100 divided by the row count, so row 3
                    // of 40 shows 7%.
                    pw.Write((db.dataSet.Tables["vasarlo"].Rows.IndexOf(row) * 100 / db.dataSet.Tables["vasarlo"].Rows.Count).ToString() + "%");
                    // The expiry text is split after four characters, so "202412" becomes
                    // "2024.12".
                    row["lejar"] = tmp.Substring(0, 4) + "." + tmp.Substring(4);
                }
                catch (Exception){}
            }
            pw.Close();
            MessageBox.Show("Kész!");
            db.UpdateAllWT();
        }
        private void button10_Click_1(object sender, EventArgs e)
        {
            db.Energy_init_table("Zakaznici");
            // In the filter, LIKE 'Békés*' matches any town name that starts with that text.
            DataRow[] rows = db.energyDB.Tables["Zakaznici"].Select("SPONZOR = '62888' or MESTO LIKE 'Békés*' or MESTO = 'Újkígyós' or MESTO = 'Kamut'");
            foreach (DataRow row in rows)
            {
                // A new customer is created only when no row in the customer table has this card
                // number.
                if (db.dataSet.Tables["vasarlo"].Select("kartyaszam = '" + row["CISLO"].ToString() + "'").Length == 0)
                {
                    Vasarlo tmp = new Vasarlo();
                    tmp.kartyaszam = row["CISLO"].ToString();
                    tmp.homeclub = new Raktar().Load(db, "62888");
                    tmp.nev = row["ZAKAZNIK"].ToString();
                    tmp.posta.cim = row["ULICE"].ToString();
                    tmp.posta.varos = row["MESTO"].ToString();
                    tmp.posta.iranyitoszam = row["PSC"].ToString();
                    // REG_DO must have at least six characters, for example "202506" becomes
                    // "2025.06". A shorter value throws out of the loop, and customers saved
                    // before it stay saved.
                    tmp.lejar = row["REG_DO"].ToString().Substring(0, 4) + "." + row["REG_DO"].ToString().Substring(4, 2);
                    tmp.Save(db);
                }
            }
            db.UpdateAllWT();
            MessageBox.Show("ok");
        }

        private void getrealToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateData u = new UpdateData(db);
            u.GetReal();
            reset_all();
        }



        private void button_rendeles_update_Click(object sender, EventArgs e)
        {
            // The form is disabled during the synchronous DoItAsServer call so it takes no input,
            // then the order list is reloaded.
            Enabled = false;
            UpdateData u = new UpdateData(db);
            u.DoItAsServer();
            refresh_rendeles_listview();
            Enabled = true;
        }
        
        private void listView_osszesito_MouseDown(object sender, MouseEventArgs e)
        {
            // The hit test uses a fixed x of 10, inside the first column, so a click anywhere
            // along a row finds that row. All rows are reset to black and only the clicked one is
            // coloured.
            ListViewItem it = listView_osszesito.GetItemAt(10, e.Y);
            foreach (ListViewItem it2 in listView_osszesito.Items)
                it2.ForeColor = Color.Black;
            if (it != null)
                it.ForeColor = Color.LightSeaGreen;
        }
        private void listView_osszesito_MouseUp(object sender, MouseEventArgs e)
        {
            // Every row is unselected on release, so the colour set on mouse-down is the only
            // highlight that remains.
            foreach (ListViewItem it2 in listView_osszesito.Items)
                it2.Selected = false;
        }
        
        private void euroÁrfolyamBeállításToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Euro(db).ShowDialog();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            Processwatcher pw = new Processwatcher(this);
            pw.Show();
            int count;
            // The rows are sorted by name so that possible duplicates lie close together.
            DataRow[] vasarlo = db.dataSet.Tables["vasarlo"].Select("", "nev ASC");
            List<DataRow> vasarlok = new List<DataRow>();
            vasarlok.AddRange(vasarlo);

            for (int i = 0; i < vasarlok.Count - 1; i++)
            {
                for (int j = i + 1; j < vasarlok.Count; j++)
                {
                    string tmp1 = simplify_string(vasarlok[i]["nev"].ToString());
                    string tmp2 = simplify_string(vasarlok[j]["nev"].ToString());
                    if (tmp1.Length > 0 && tmp2.Length > 0)
                    {
                        // The inner scan stops when the later row's simplified name starts with a
                        // greater first letter. The check is skipped if either simplified name is
                        // empty.
                        if (tmp1.Substring(0, 1).CompareTo(tmp2.Substring(0, 1)) == -1)
                        {
                            break;
                        }
                    }
                    count = (vasarlok.Count - i);
                    // count*(count+1) is only a rough amount of remaining work, for example 100
                    // rows left shows 10100.
                    pw.Write((count * (count + 1)).ToString() + " van hátra...");
                    // Two rows count as duplicates when both their simplified names and their
                    // simplified card numbers are equal.
                    if (tmp1 == tmp2 && simplify_string(vasarlok[i]["kartyaszam"].ToString()) == simplify_string(vasarlok[j]["kartyaszam"].ToString()))
                    {
                        v_replace(vasarlok[i], vasarlok[j]);
                        vasarlok.RemoveAt(j);
                        // After a merge, j is removed from the list and i is decremented before
                        // the break, so the outer loop's increment returns to the same i and
                        // rescans for further duplicates.
                        i--;
                        break;
                    }
                }
            }
            pw.Close();
        }
        /// <summary>
        /// Merges customer v2 into v1 and then deletes v2. For every column except kod and
        /// postakod, v1 takes v2's value when v2's simplified text is longer.
        /// </summary>
        public void v_replace(DataRow v1, DataRow v2)
        {
            foreach (DataColumn c in v1.Table.Columns)
                if (c.ColumnName != "kod" && c.ColumnName != "postakod")
                    if (simplify_string(v2[c.ColumnName].ToString()).Length > simplify_string(v1[c.ColumnName].ToString()).Length)
                        v1[c.ColumnName] = v2[c.ColumnName].ToString();


            // If v1 has no postal code it takes v2's. If both have one, v1 keeps its own posta
            // row, which is filled with the longer fields of v2's posta row.
            if(v1["postakod"].ToString() == "") v1["postakod"] = v2["postakod"].ToString();
            else if (v2["postakod"].ToString() != "")
            {
                // [0] throws if no posta row matches the code, so both codes must refer to
                // existing posta rows.
                DataRow p1 = db.dataSet.Tables["posta"].Select("kod='" + v1["postakod"].ToString() + "'")[0];
                DataRow p2 = db.dataSet.Tables["posta"].Select("kod='" + v2["postakod"].ToString() + "'")[0];
                
                foreach (DataColumn c in p1.Table.Columns)
                    if (c.ColumnName != "kod" && simplify_string(p2[c.ColumnName].ToString()).Length > simplify_string(p1[c.ColumnName].ToString()).Length)
                        p1[c.ColumnName] = p2[c.ColumnName].ToString();
            }

            // Stock-movement rows that point to v2's kod as customer or as invoice card are
            // repointed to v1's kod.
            DataRow[] mozgasok_to_change = db.dataSet.Tables["mozgasok"].Select("vasarlokod = '" + v2["kod"].ToString() + "' OR szamlacardkod = '" + v2["kod"].ToString() + "'");
            foreach (DataRow r in mozgasok_to_change)
            {
                if (r["vasarlokod"].ToString() == v2["kod"].ToString())
                    r["vasarlokod"] = v1["kod"].ToString();
                else if (r["szamlacardkod"].ToString() == v2["kod"].ToString() && v2["kod"].ToString() != "")
                    r["szamlacardkod"] = v1["kod"].ToString();
            }
            
            // Delete marks the row as deleted, and Rows.Remove then takes it out of the customer
            // table.
            v2.Delete();
            
            db.dataSet.Tables["vasarlo"].Rows.Remove(v2);
        }

        private void notesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Noteview().Show();
        }

        private void checkBox_leltar_time_CheckedChanged(object sender, EventArgs e)
        {
            // The picker switches between date and time display on each change, based on its
            // current format and not on the checkbox state.
            if (dtp_leltar_ig.Format == DateTimePickerFormat.Long) dtp_leltar_ig.Format = DateTimePickerFormat.Time;
            else dtp_leltar_ig.Format = DateTimePickerFormat.Long;
        }

        private void button12_Click(object sender, EventArgs e)
        {
            new Szamlazouj(db).Show();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is the designer's container and is null when the form has no designer
            // components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
