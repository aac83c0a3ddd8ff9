/*
 * Edit handlers for one part of the User1 form: warehouses, goods and their one-item packages,
 * customers, promotions, cost/discount entries, logins, stock movements and orders. Most editors
 * follow the same cycle: a list click copies an object into the input boxes and a form field
 * (raktar_szerk, alapcsszerk and regikod, cs and k, szerk_logininfo), a save button copies the
 * boxes back and calls Save(db), and then db.UpdateAllWT() or a variant runs. After that the
 * editor resets and its list reloads. The shared fields carry state between the click and the
 * save, so the save path depends on which item was clicked last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Text;

namespace adatbazis
{
    public partial class User1 : Form
    {
        /// <summary>
        /// Opens the warehouse editor by enabling groupBox3 and locking groupBox2, then fills every
        /// box from raktar_szerk, which the caller must have set first.
        /// </summary>
        public void raktar_szerk_mehet()
        {
            groupBox3.Enabled = true;
            groupBox2.Enabled = false;
            text_b_sz_cim.Text = raktar_szerk.cim;
            text_b_sz_comment.Text = raktar_szerk.comment;
            text_b_sz_iranyito.Text = raktar_szerk.iranyitoszam;
            text_b_sz_kapcsolat.Text = raktar_szerk.kapcsolattarto;
            text_b_sz_rkod.Text = raktar_szerk.raktarkod;
            text_b_sz_rnev.Text = raktar_szerk.raktarnev;
            text_b_sz_tel.Text = raktar_szerk.telefon;
            text_b_sz_varos.Text = raktar_szerk.varos;
        }
        /// <summary>
        /// Writes the boxes back into the same raktar_szerk object, so Save(db) stores the
        /// warehouse that was opened. It then replaces the field with an empty Raktar, so a second
        /// click on save without reopening edits a blank object.
        /// </summary>
        private void button_biz_szerk_ment_Click(object sender, EventArgs e)
        {
            raktar_szerk.cim = text_b_sz_cim.Text;
            raktar_szerk.comment = text_b_sz_comment.Text;
            raktar_szerk.iranyitoszam = text_b_sz_iranyito.Text;
            raktar_szerk.kapcsolattarto = text_b_sz_kapcsolat.Text;
            raktar_szerk.raktarkod = text_b_sz_rkod.Text;
            raktar_szerk.raktarnev = text_b_sz_rnev.Text;
            raktar_szerk.telefon = text_b_sz_tel.Text;
            raktar_szerk.varos = text_b_sz_varos.Text;
            raktar_szerk.Save(db);
            db.UpdateAllWT();

            raktar_szerk = new Raktar();
            groupBox3.Enabled = false;
            groupBox2.Enabled = true;
            reset_szerkesztes();
        }
        /// <summary>
        /// Drops the edit without saving and restores the same group state as a save does.
        /// </summary>
        private void button_biz_szerk_megse_Click(object sender, EventArgs e)
        {
            raktar_szerk = new Raktar();
            groupBox3.Enabled = false;
            groupBox2.Enabled = true;
            reset_szerkesztes();
        }
        /// <summary>
        /// Does not delete rows: each selected package gets valid = "2" and is saved. After that
        /// the price list is reloaded and both goods list views are refilled.
        /// </summary>
        private void button_aru_delete_Click(object sender, EventArgs e)
        {
            Csomag cs;
            foreach (ListViewItem f in lv_aruszerk.SelectedItems)
            {
                cs = (Csomag)f.Tag;
                cs.valid = "2";
                cs.Save(db);
            }
            arl.load_all(db);
            arl.FillListView(lv_aruszerk, arl.alap);
            arl.FillListView(lV_szakc_aruk, arl.alap);
            db.UpdateAllWT_WoUpload();
        }
        /// <summary>
        /// Adds or updates a good together with its one-item package. An empty regikod means a new
        /// item. A non-empty regikod, set by lv_aruszerk_MouseClick, means the item that was
        /// clicked is being edited.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            // The code, name and price are required. Weight, minimum, maximum and box size are
            // only checked below by Convert.ToInt32, and an empty box makes that call throw, so
            // those fields are required as well.
            if (textBox_aru_szerk_kod.Text == "" || textBox_aru_szerk_nev.Text == "" || textBox_aru_szerk_price.Text == "")
            {
                MessageBox.Show("Tölts ki minden rublikát!");
                return;
            }
            else
            {
                // Each try only checks that the value parses. The values are converted again when
                // the objects are filled, and any failure shows a message and returns before
                // anything is written.
                try
                {
                    Convert.ToInt32(textBox_aru_szerk_suly.Text);
                }
                catch
                {
                    MessageBox.Show("A súlyhoz számot kell beírnod!");
                    return;
                }
                try
                {
                    Convert.ToInt32(textBox_aru_szerk_min.Text);
                }
                catch
                {
                    MessageBox.Show("A minimumhoz számot kell beírnod!");
                    return;
                }
                try
                {
                    Convert.ToInt32(textBox_aru_szerk_max.Text);
                }
                catch
                {
                    MessageBox.Show("A maximumhoz számot kell beírnod!");
                    return;
                }
                try
                {
                    Convert.ToInt32(textBox_aru_szerk_doboz.Text);
                }
                catch
                {
                    MessageBox.Show("A dobozhoz számot kell beírnod!");
                    return;
                }
                try
                {
                    Convert.ToInt32(textBox_aru_szerk_price.Text);
                }
                catch
                {
                    MessageBox.Show("Az árhoz számot kell beírnod!");
                    return;
                }
                // One of the two "energy" radio buttons must be chosen. "Yes" later stores valid =
                // "0" and "no" stores "1".
                if (!radio_arusz_igen.Checked && !radio_aruszerk_nem.Checked)
                {
                    MessageBox.Show("Energy termék?\nVálassz!");
                    return;
                }
                // Single quotes are doubled because the code is placed inside a DataTable filter
                // string literal.
                DataRow[] letezo = db.dataSet.Tables["aruk"].Select("arukod = '" + textBox_aru_szerk_kod.Text.Replace("'", "''") + "'");
                // An existing code is rejected for new items, and for edits only when the code was
                // changed. For example, editing "A1" and keeping "A1" passes even though a row
                // exists, but changing it to an existing "B2" fails.
                if ((regikod != textBox_aru_szerk_kod.Text || regikod == "") && letezo.Length != 0)
                {
                    MessageBox.Show("Ez az árukód már létezik!\nVálassz másikat!");
                    return;
                }
                // Rows that hold the old code in both the aruk and csomagok tables are rewritten
                // to the new code before saving, so the two tables keep matching codes.
                foreach (DataRow dr in db.dataSet.Tables["aruk"].Select("arukod = '" + regikod.Replace("'", "''") + "'"))
                {
                    dr["arukod"] = textBox_aru_szerk_kod.Text;
                }
                foreach (DataRow dr in db.dataSet.Tables["csomagok"].Select("arukod = '" + regikod.Replace("'", "''") + "'"))
                {
                    dr["arukod"] = textBox_aru_szerk_kod.Text;
                }
                // New item: the package gets no csomagkod here. The loop below finds it by
                // cs.csomagkod after Save and the reload, and scrolls it into view.
                if (regikod == "")
                {
                    Aru aru = new Aru();
                    Csomag cs = new Csomag();
                    List<Tetel> tetelek = new List<Tetel>();
                    aru.arukod = textBox_aru_szerk_kod.Text;
                    aru.arunev = textBox_aru_szerk_nev.Text;
                    aru.suly = Convert.ToInt32(textBox_aru_szerk_suly.Text);
                    aru.min = Convert.ToInt32(textBox_aru_szerk_min.Text);
                    aru.max = Convert.ToInt32(textBox_aru_szerk_max.Text);
                    aru.dbPerDoboz = Convert.ToInt32(textBox_aru_szerk_doboz.Text);
                    aru.Save(db);
                    // A plain good is stored as a package with one line, quantity 1, named after
                    // the good.
                    Tetel t = new Tetel(aru, 1);
                    tetelek.Add(t);
                    cs.csomagnev = aru.arunev;
                    cs.tetelek = tetelek;
                    if (radio_arusz_igen.Checked) cs.valid = "0"; else cs.valid = "1";
                    cs.price = Convert.ToInt32(textBox_aru_szerk_price.Text);
                    cs.szin = ujarucolor;
                    cs.Save(db);

                    textBox_aru_szerk_kod.Clear();
                    textBox_aru_szerk_nev.Clear();
                    textBox_aru_szerk_price.Clear();
                    textBox_aru_szerk_suly.Clear();
                    textBox_aru_szerk_min.Clear();
                    textBox_aru_szerk_max.Clear();
                    textBox_aru_szerk_doboz.Clear();
                    arl.load_all(db);
                    arl.FillListView(lv_aruszerk, arl.alap);
                    arl.FillListView(lV_szakc_aruk, arl.alap);
                    foreach (ListViewItem f in lv_aruszerk.Items)
                        if (((Csomag)f.Tag).csomagkod == cs.csomagkod)
                        {
                            f.EnsureVisible();
                            break;
                        }
                }
                else
                {
                    // Edit path: regikod is cleared first, so the next save counts as a new item
                    // unless another row is clicked. The package reuses alapcsszerk.csomagkod, so
                    // Save targets the package that was clicked.
                    regikod = "";
                    Aru aru = new Aru();
                    Csomag cs = new Csomag();
                    List<Tetel> tetelek = new List<Tetel>();
                    aru.arukod = textBox_aru_szerk_kod.Text;
                    aru.arunev = textBox_aru_szerk_nev.Text;
                    aru.suly = Convert.ToInt32(textBox_aru_szerk_suly.Text);
                    aru.min = Convert.ToInt32(textBox_aru_szerk_min.Text);
                    aru.max = Convert.ToInt32(textBox_aru_szerk_max.Text);
                    aru.dbPerDoboz = Convert.ToInt32(textBox_aru_szerk_doboz.Text);
                    aru.Save(db);
                    Tetel t = new Tetel(aru, 1);
                    tetelek.Add(t);
                    cs.csomagkod = alapcsszerk.csomagkod;
                    cs.csomagnev = aru.arunev;
                    cs.tetelek = tetelek;
                    if (radio_arusz_igen.Checked) cs.valid = "0"; else cs.valid = "1";
                    cs.price = Convert.ToInt32(textBox_aru_szerk_price.Text);
                    cs.szin = ujarucolor;
                    cs.Save(db);

                    textBox_aru_szerk_kod.Clear();
                    textBox_aru_szerk_nev.Clear();
                    textBox_aru_szerk_price.Clear();
                    textBox_aru_szerk_suly.Clear();
                    textBox_aru_szerk_min.Clear();
                    textBox_aru_szerk_max.Clear();
                    textBox_aru_szerk_doboz.Clear();
                    textBox_aru_szerk_kod.Enabled = true;
                    arl.load_all(db);
                    arl.FillListView(lv_aruszerk, arl.alap);
                    arl.FillListView(lV_szakc_aruk, arl.alap);
                }
                // The energy choice is cleared on both paths, so the next save asks for it again.
                db.UpdateAllWT();
                radio_arusz_igen.Checked = false;
                radio_aruszerk_nem.Checked = false;
            }
        }

        /// <summary>
        /// Loads the clicked package into the goods editor. The good's own fields are read from its
        /// first tetel, because these packages hold one line. Setting regikod here switches
        /// button1_Click_1 into edit mode.
        /// </summary>
        private void lv_aruszerk_MouseClick(object sender, MouseEventArgs e)
        {
            if (lv_aruszerk.SelectedItems.Count == 0) return;
            Csomag cs = (Csomag)lv_aruszerk.SelectedItems[0].Tag;
            ujarucolor = cs.szin;
            alapcsszerk = cs;
            regikod = textBox_aru_szerk_kod.Text = cs.tetelek[0].aru.arukod;
            textBox_aru_szerk_nev.Text = cs.csomagnev;
            textBox_aru_szerk_price.Text = cs.price.ToString();
            textBox_aru_szerk_suly.Text = cs.tetelek[0].aru.suly.ToString();
            textBox_aru_szerk_min.Text = cs.tetelek[0].aru.min.ToString();
            textBox_aru_szerk_max.Text = cs.tetelek[0].aru.max.ToString();
            textBox_aru_szerk_doboz.Text = cs.tetelek[0].aru.dbPerDoboz.ToString();
            textBox_aru_szerk_kod.ForeColor = ujarucolor;
            textBox_aru_szerk_nev.ForeColor = ujarucolor;
            textBox_aru_szerk_price.ForeColor = ujarucolor;
            textBox_aru_szerk_suly.ForeColor = ujarucolor;
            textBox_aru_szerk_min.ForeColor = ujarucolor;
            textBox_aru_szerk_max.ForeColor = ujarucolor;
            textBox_aru_szerk_doboz.ForeColor = ujarucolor;
            // valid "0" means the "yes" radio. Any other value, including "2" or a promotion code,
            // selects "no".
            if (cs.valid == "0") radio_arusz_igen.Checked = true; else radio_aruszerk_nem.Checked = true;
        }

        /// <summary>
        /// Only the colour is stored in ujarucolor and previewed on the text boxes. It is written
        /// to a package only by the next save.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ColorDialog cdia = new ColorDialog();
            if (cdia.ShowDialog() != DialogResult.OK) return;
            ujarucolor = cdia.Color;
            textBox_aru_szerk_kod.ForeColor = ujarucolor;
            textBox_aru_szerk_nev.ForeColor = ujarucolor;
            textBox_aru_szerk_price.ForeColor = ujarucolor;
            textBox_aru_szerk_suly.ForeColor = ujarucolor;
            textBox_aru_szerk_min.ForeColor = ujarucolor;
            textBox_aru_szerk_max.ForeColor = ujarucolor;
            textBox_aru_szerk_doboz.ForeColor = ujarucolor;
        }
        #region vasarloszerkesztes

        /// <summary>
        /// Opens a modal VasarloEdit for the first selected customer and rebuilds the list after it
        /// closes, so any changes appear at once.
        /// </summary>
        private void listV_szv_vasarlok_MouseClick(object sender, MouseEventArgs e)
        {
            Vasarlo v = (Vasarlo)listV_szv_vasarlok.SelectedItems[0].Tag;
            VasarloEdit vasarloEdit = new VasarloEdit(db, v);
            vasarloEdit.ShowDialog();
            refresh_szv_vasarlok(null, EventArgs.Empty);
        }

        /// <summary>
        /// Only the "Név" and "Kártyaszám" headers change the sort key ("nev" or "kartya"). Other
        /// columns re-sort with the key that is already set.
        /// </summary>
        private void listV_szv_vasarlok_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (listV_szv_vasarlok.Columns[e.Column].Text == "Név") szempont_VasarloSorter = "nev";
            if (listV_szv_vasarlok.Columns[e.Column].Text == "Kártyaszám") szempont_VasarloSorter = "kartya";
            refresh_szv_vasarlok(null, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the customer list from the vasarlo table. A row is kept only when advanced_mach
        /// accepts both the name filter and the card filter. Items are collected first so they can
        /// be sorted by szempont_VasarloSorter before being added in one call.
        /// </summary>
        public void refresh_szv_vasarlok(object sender, EventArgs e)
        {
            listV_szv_vasarlok.Items.Clear();
            List<ListViewItem> items = new List<ListViewItem>();
            Vasarlo v;
            ListViewItem lvi;
            foreach (DataRow r in db.dataSet.Tables["vasarlo"].Rows)
            {
                v = new Vasarlo().Load(db, r);
                if (advanced_mach(v.nev, textB_szv_search_nev.Text) && advanced_mach(v.kartyaszam, textB_szv_search_card.Text))
                {
                    string[] a = new string[2]; 
                    a[0] = v.nev; 
                    a[1] = v.kartyaszam;
                    lvi = new ListViewItem(a);
                    lvi.Tag = v;
                    items.Add(lvi);
                }
            }
            items.Sort(new LviVasarloSorter(szempont_VasarloSorter));
            listV_szv_vasarlok.Items.AddRange(items.ToArray());
        }
        #endregion

        #region akciokszerkesztese

        /// <summary>
        /// Each click adds one of the clicked package to the working basket k. If k holds at most
        /// one entry, the name and colour are taken from that package. Otherwise " + name" is
        /// appended, which builds a combined promotion name.
        /// </summary>
        private void lV_szakc_aruk_MouseClick(object sender, MouseEventArgs e)
        {
            if (lV_szakc_aruk.SelectedItems.Count == 0) return;
            k.Inc((Csomag)lV_szakc_aruk.SelectedItems[0].Tag, 1);
            if (k.kosar.Count <= 1)
            {
                color = ((Csomag)lV_szakc_aruk.SelectedItems[0].Tag).szin;
                textB_szakc_nev.Text = ((Csomag)lV_szakc_aruk.SelectedItems[0].Tag).csomagnev;
                textB_szakc_price.ForeColor = textB_szakc_nev.ForeColor = button5.ForeColor = color;
            }
            else
            {
                textB_szakc_nev.Text += " + " + ((Csomag)lV_szakc_aruk.SelectedItems[0].Tag).csomagnev;
            }
            k.FillListView(lV_szakc_tartalom);
            textB_szakc_price.Focus();
        }

        /// <summary>
        /// Checking the commission price option turns off the year and month choice, because
        /// button3_Click then stores valid = "3" and not a year-month value.
        /// </summary>
        private void checkBox_szerk_akc_bizomanyosar_CheckedChanged(object sender, EventArgs e)
        {
            comboB_akcio_ev.Enabled = comboB_akcio_honap.Enabled = !checkBox_szerk_akc_bizomanyosar.Checked;
        }

        /// <summary>
        /// Removes one of the clicked package from k and redraws the content list.
        /// </summary>
        private void lV_szakc_tartalom_MouseClick(object sender, MouseEventArgs e)
        {
            if (lV_szakc_tartalom.SelectedItems.Count == 0) return;
            k.Dec((Csomag)lV_szakc_tartalom.SelectedItems[0].Tag, 1);
            k.FillListView(lV_szakc_tartalom);
        }

        /// <summary>
        /// Picks the promotion colour into the shared color field and previews it on the name,
        /// price and colour button.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            ColorDialog dia = new ColorDialog();
            if (dia.ShowDialog() != DialogResult.OK) return;
            color = dia.Color;
            textB_szakc_price.ForeColor = textB_szakc_nev.ForeColor = button5.ForeColor = color;
        }

        /// <summary>
        /// Saves the promotion that is in the shared cs field. This is either a fresh Csomag or the
        /// one loaded by lV_szakc_szerk_MouseClick, so an opened promotion is updated, not copied.
        /// Only a parse failure of the price stops the save.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                cs.price = Convert.ToInt32(textB_szakc_price.Text);
            }
            catch (Exception)
            {
                MessageBox.Show("Az Ár-hoz csak számot írhatsz!");
                return;
            }
            // The package lines come from the basket through ExtractAlapTetelek, so what the
            // content list shows is what gets stored.
            cs.tetelek = k.ExtractAlapTetelek();
            cs.szin = color;
            cs.csomagnev = textB_szakc_nev.Text;
            // valid holds "3" for a commission-price promotion. Otherwise it holds the selected
            // year text followed directly by the month text, with no separator.
            if (checkBox_szerk_akc_bizomanyosar.Checked) cs.valid = "3";
            else cs.valid = comboB_akcio_ev.SelectedItem.ToString() + comboB_akcio_honap.SelectedItem.ToString();
            cs.Save(db);
            db.UpdateAllWT();
            // Resets cs and k so the next promotion starts empty, then clears the content list and
            // reloads the promotion list.
            cs = new Csomag();
            k = new Kosar();
            k.FillListView(lV_szakc_tartalom);
            refresh_lV_szakc_szerk();
        }
        private void comboB_akcio_honap_SelectedIndexChanged(object sender, EventArgs e)
        {
            refresh_lV_szakc_szerk();
        }
        /// <summary>
        /// Lists the promotions whose ervenyes value equals the year and month combo texts joined
        /// together, sorted by name. The bizomanyosakc packages from a fresh load_all follow them,
        /// so commission promotions show for every month.
        /// </summary>
        private void refresh_lV_szakc_szerk()
        {
            List<Csomag> akciok = new List<Csomag>();
            akciok.AddRange(arl.load_spec(db, "ervenyes = '" + comboB_akcio_ev.Text + comboB_akcio_honap.Text + "'", "csomagnev ASC"));
            akciok.AddRange(arl.load_all(db).bizomanyosakc);
            arl.FillAkcioSzerkesztesListView(lV_szakc_szerk, akciok);
        }

        /// <summary>
        /// Reacts only to a single selection. It makes the clicked promotion the shared cs, so the
        /// next button3_Click overwrites it.
        /// </summary>
        private void lV_szakc_szerk_MouseClick(object sender, MouseEventArgs e)
        {
            if (lV_szakc_szerk.SelectedItems.Count != 1) return;
            cs = (Csomag)lV_szakc_szerk.SelectedItems[0].Tag;
            if (cs.valid == "3") checkBox_szerk_akc_bizomanyosar.Checked = true;
            else checkBox_szerk_akc_bizomanyosar.Checked = false;
            // A new basket is filled with the promotion and passed through SplitAkcios with
            // arl.alap before display, so the content list shows its parts and not the promotion
            // as one row.
            k = new Kosar();
            k.Inc(cs, 1);
            k.SplitAkcios(arl.alap);
            k.FillListView(lV_szakc_tartalom);
            textB_szakc_nev.Text = cs.csomagnev;
            textB_szakc_price.Text = cs.price.ToString();
            textB_szakc_price.ForeColor = textB_szakc_nev.ForeColor = button5.ForeColor = color = cs.szin;
        }
        #endregion

        #region koltsegeksapkaadok
        /// <summary>
        /// Reloads the price list and shows arl.koltsegek. A price of exactly 1 shows "+", and any
        /// other price shows "-".
        /// </summary>
        public void reset_koltsegek()
        {
            arl.load_all(db);
            listView_szerk_koltseg.Items.Clear();
            foreach (Csomag csr in arl.koltsegek)
            {
                string[] s = new string[2];
                s[0] = csr.csomagnev;
                s[1] = csr.price == 1 ? "+" : "-";
                ListViewItem lvi = new ListViewItem(s);
                lvi.Tag = csr;
                lvi.ForeColor = csr.szin;
                listView_szerk_koltseg.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Selects the matching radio from valid: "9" selects negative and "8" selects positive.
        /// With any other value both radios are cleared.
        /// </summary>
        private void listView_szerk_koltseg_MouseClick(object sender, MouseEventArgs e)
        {
            if (listView_szerk_koltseg.SelectedItems.Count == 0) return;
            Csomag cs = (Csomag)listView_szerk_koltseg.SelectedItems[0].Tag;
            radioButton_szerk_koltseg_neg.Checked = cs.valid == "9";
            radioButton_szerk_koltseg_poz.Checked = cs.valid == "8";
            textBox_szerk_koltseg_nev.Text = cs.csomagnev;
            textBox_szerk_koltseg_kod.Text = cs.csomagkod;
        }

        /// <summary>
        /// Builds a new Csomag from the boxes each time. The entry keeps its identity only through
        /// the code typed in textBox_szerk_koltseg_kod.
        /// </summary>
        private void button_szerk_koltseg_ok_Click(object sender, EventArgs e)
        {
            if (!radioButton_szerk_koltseg_neg.Checked && !radioButton_szerk_koltseg_poz.Checked)
            {
                MessageBox.Show("Kedvezmény / Többletköltség\nVálassz!");
                return;
            }
            if (textBox_szerk_koltseg_nev.Text == "")
            {
                MessageBox.Show("Nincs név...");
                return;
            }
            Csomag cs = new Csomag();
            cs.csomagnev = textBox_szerk_koltseg_nev.Text;
            cs.csomagkod = textBox_szerk_koltseg_kod.Text;
            // Negative entries store price -1 with valid "9", and positive ones store price 1 with
            // valid "8". reset_koltsegek reads the sign back from that price.
            if (radioButton_szerk_koltseg_neg.Checked)
            {
                cs.price = -1;
                cs.valid = "9";
            }
            else
            {
                cs.price = 1;
                cs.valid = "8";
            }
            cs.Save(db);
            db.UpdateAllWT();
            reset_koltsegek();
            radioButton_szerk_koltseg_neg.Checked = false;
            radioButton_szerk_koltseg_poz.Checked = false;
            textBox_szerk_koltseg_nev.Clear();
            textBox_szerk_koltseg_kod.Clear();
        }

        /// <summary>
        /// Clears the cost editor boxes without saving.
        /// </summary>
        private void button_szerk_koltseg_megse_Click(object sender, EventArgs e)
        {
            radioButton_szerk_koltseg_neg.Checked = false;
            radioButton_szerk_koltseg_poz.Checked = false;
            textBox_szerk_koltseg_nev.Clear();
            textBox_szerk_koltseg_kod.Clear();
        }
        #endregion

        #region szerkeszteslogin
        /// <summary>
        /// Hit-tests the row under the pointer and makes its LoginInfo the object being edited. The
        /// password boxes are emptied, because the save path always requires a new password.
        /// </summary>
        private void listView_szerk_login_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewItem lvi = listView_szerk_login.GetItemAt(e.X, e.Y);
            if (lvi == null) return;
            szerk_logininfo = (LoginInfo)lvi.Tag;
            textBox_szerk_login_cim.Text = szerk_logininfo.cim;
            textBox_szerk_login_iranyito.Text = szerk_logininfo.iranyitoszam;
            textBox_szerk_login_pass1.Text = "";
            textBox_szerk_login_pass2.Text = "";
            textBox_szerk_login_realnev.Text = szerk_logininfo.realnev;
            textBox_szerk_login_telefon.Text = szerk_logininfo.telefon;
            textBox_szerk_login_usernev.Text = szerk_logininfo.usernev;
            textBox_szerk_login_varos.Text = szerk_logininfo.varos;
            // The level is stored as the character at index 30 of passMD5. "9" maps to combo index
            // 2, and any other digit is used as the index, so "0" gives 0 and "1" gives 1.
            comboBox_szerk_login_level.SelectedIndex = Convert.ToInt32(szerk_logininfo.passMD5.Substring(30, 1)) == 9 ? 2 :
                Convert.ToInt32(szerk_logininfo.passMD5.Substring(30, 1));
        }

        /// <summary>
        /// Returns the MD5 of the string's ASCII bytes as lowercase hex, two characters per byte,
        /// 32 in all. Encoding.ASCII turns non-ASCII characters into '?' before hashing.
        /// </summary>
        public static String HashString(string value)
        {
            byte[] hash = (new System.Security.Cryptography.MD5CryptoServiceProvider()).ComputeHash(System.Text.Encoding.ASCII.GetBytes(value));
            StringBuilder hashString = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
                hashString.Append(hash[i].ToString("x2"));

            return hashString.ToString();
        }

        /// <summary>
        /// Checks in order: a changed user name must not exist yet, the user name and password must
        /// each be 4–20 characters, and the two password boxes must match. Any failure shows a
        /// message and returns without saving.
        /// </summary>
        private void button_szerk_login_ment_Click(object sender, EventArgs e)
        {
            if (textBox_szerk_login_usernev.Text != szerk_logininfo.usernev)
                if (db.dataSet.Tables["login"].Select("usernev = '" + textBox_szerk_login_usernev.Text.Replace("'", "''") + "'").Length != 0)
                {
                    MessageBox.Show("Már van ilyen usernév!");
                    return;
                }
            if (textBox_szerk_login_usernev.Text.Length < 4 || textBox_szerk_login_usernev.Text.Length > 20)
            {
                MessageBox.Show("A User névnek 4-20 karakter hosszúnak kell lennie!");
                return;
            }
            if (textBox_szerk_login_pass1.Text.Length < 4 || textBox_szerk_login_pass1.Text.Length > 20)
            {
                MessageBox.Show("A jelszónak 4-20 karakter hosszúnak kell lennie!");
                return;
            }
            if (textBox_szerk_login_pass1.Text != textBox_szerk_login_pass2.Text)
            {
                MessageBox.Show("A két jelszó nem egyezik meg!");
                return;
            }
            // The stored value is the 32-character hash with its character at index 30 replaced by
            // the level digit. For a hash h and level index 1, the result is h[0..29] + "1" +
            // h[31]. Levels 0 and 1 store their index, and any other level stores "9".
            StringBuilder hash = new StringBuilder();
            hash.Append(HashString(textBox_szerk_login_pass1.Text).Substring(0, 30));
            switch (comboBox_szerk_login_level.SelectedIndex)
            {
                case 0: hash.Append(comboBox_szerk_login_level.SelectedIndex); break;
                case 1: hash.Append(comboBox_szerk_login_level.SelectedIndex); break;
                default: hash.Append("9"); break;
            }
            hash.Append(HashString(textBox_szerk_login_pass1.Text).Substring(31, 1));

            szerk_logininfo.passMD5 = hash.ToString();
            // tipus stores the visible text of the chosen level, while the digit in passMD5 stores
            // its index.
            szerk_logininfo.tipus = comboBox_szerk_login_level.SelectedItem.ToString();
            szerk_logininfo.cim = textBox_szerk_login_cim.Text;
            szerk_logininfo.iranyitoszam = textBox_szerk_login_iranyito.Text;
            szerk_logininfo.realnev = textBox_szerk_login_realnev.Text;
            szerk_logininfo.telefon = textBox_szerk_login_telefon.Text;
            szerk_logininfo.usernev = textBox_szerk_login_usernev.Text;
            szerk_logininfo.varos = textBox_szerk_login_varos.Text;
            szerk_logininfo.Save(db);
            db.UpdateAllWT();
            reset_szerk_login();
        }

        /// <summary>
        /// Starts a fresh LoginInfo, clears the boxes and sets the level to index 2, the same index
        /// that a "9" digit reads back as. It then rebuilds the list from the login table sorted by
        /// user name, with each row tagged with a LoginInfo loaded by name and stored hash.
        /// </summary>
        public void reset_szerk_login()
        {
            szerk_logininfo = new LoginInfo();
            textBox_szerk_login_cim.Clear();
            textBox_szerk_login_iranyito.Clear();
            textBox_szerk_login_pass1.Clear();
            textBox_szerk_login_pass2.Clear();
            textBox_szerk_login_realnev.Clear();
            textBox_szerk_login_telefon.Clear();
            textBox_szerk_login_usernev.Clear();
            textBox_szerk_login_varos.Clear();
            comboBox_szerk_login_level.SelectedIndex = 2;
            listView_szerk_login.Items.Clear();
            foreach (DataRow r in db.dataSet.Tables["login"].Select("", "usernev ASC"))
            {
                string[] s = new string[2];
                s[0] = r["usernev"].ToString();
                s[1] = r["tipus"].ToString();
                ListViewItem lvi = new ListViewItem(s);
                lvi.Tag = new LoginInfo().Load(db, r["usernev"].ToString(), r["passMD5"].ToString());
                listView_szerk_login.Items.Add(lvi);
            }
        }

        private void button_szerk_login_megse_Click(object sender, EventArgs e)
        {
            reset_szerk_login();
        }
        #endregion

        /// <summary>
        /// The clicked header text is tested with advanced_mach against "tipus", "datum" and
        /// "vasarlo". The last one sorts by "nev". The list is then rebuilt with the new order.
        /// </summary>
        private void listView_szerk_mozgasok_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            string oszlop = listView_szerk_mozgasok.Columns[e.Column].Text;
            if (advanced_mach(oszlop, "tipus")) listView_szerk_mozgasok_Sortorder = "tipus";
            if (advanced_mach(oszlop, "datum")) listView_szerk_mozgasok_Sortorder = "datum";
            if (advanced_mach(oszlop, "vasarlo")) listView_szerk_mozgasok_Sortorder = "nev";
            button10_Click(null, EventArgs.Empty);
        }

        #region mozgasok
        /// <summary>
        /// Rebuilds the movement list. A movement is shown only if it passes every active filter. A
        /// combo left on "-" and an empty customer box apply no filter.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            listView_szerk_mozgasok.Items.Clear();
            List<ListViewItem> items = new List<ListViewItem>();
            // Uses its own freshly loaded Arlista, not the arl field, to split promotions for the
            // package filter.
            Arlista arlista = new Arlista().load_all(db);
            Mozgas m;
            bool megfelel;
            Kosar temp;
            ListViewItem lvi;
            foreach (DataRow r in db.dataSet.Tables["mozgasok"].Rows)
            {
                m = new Mozgas().Load(db, r);
                megfelel = true;
                if (comboBox_m_bizom.SelectedItem.ToString() != "-")
                    if (comboBox_m_bizom.SelectedItem.ToString() != m.bizomanyos.raktarnev)
                        megfelel = false;
                if (comboBox_m_tipus.SelectedItem.ToString() != "-")
                    if (comboBox_m_tipus.SelectedItem.ToString() != m.tipus)
                        megfelel = false;
                // The movement's basket is copied into a temporary Kosar and its promotions are
                // split, so a package inside a promotion also matches. Contains returning 0 means
                // the package is absent.
                if (comboBox_m_csomag.SelectedItem.ToString() != "-")
                {
                    temp = new Kosar();
                    temp.AddKosar(m.kosar);
                    temp.SplitAkcios(arlista.alap);
                    if (temp.Contains((Csomag)comboBox_m_csomag.SelectedItem) == 0) megfelel = false;
                }
                if (textBox_m_vasarlo.Text != "")
                    if (!advanced_mach(m.vasarlo.nev, textBox_m_vasarlo.Text))
                        megfelel = false;
                if (megfelel)
                {
                    string[] ak = new string[3];
                    ak[0] = m.tipus;
                    ak[1] = m.datum;
                    // The third column shows the customer name, or the commission warehouse name
                    // when the customer code is "-1".
                    ak[2] = (m.vasarlo.kod != "-1" ? m.vasarlo.nev : m.bizomanyos.raktarnev);
                    lvi = new ListViewItem(ak);
                    lvi.Tag = m;
                    items.Add(lvi);
                }
            }
            items.Sort(new LviMozgasSorter(listView_szerk_mozgasok_Sortorder));
            listView_szerk_mozgasok.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Clears the detail panel first, so a click on empty space leaves the labels at "-". It
        /// hit-tests at a fixed x of 10, so only the vertical position picks the row.
        /// </summary>
        private void listView_szerk_mozgasok_MouseDown(object sender, MouseEventArgs e)
        {
            lv_szamlazando.Items.Clear();
            label_mozgasok_kartyaszam.Text = label_mozgasok_nev.Text = label_mozgasok_raktarba.Text = label_mozgasok_raktarbol.Text = "-";

            if (listView_szerk_mozgasok.GetItemAt(10, e.Y) == null) return;
            Mozgas m = (Mozgas)listView_szerk_mozgasok.GetItemAt(10, e.Y).Tag;
            label_mozgasok_raktarbol.Text = m.raktarbol;
            label_mozgasok_raktarba.Text = m.raktarba;
            // The customer name and card are shown only when the lower-cased type contains
            // "vásárlás".
            if (m.tipus.ToLower().Contains("vásárlás"))
            {
                label_mozgasok_nev.Text = m.vasarlo.nev;
                label_mozgasok_kartyaszam.Text = m.vasarlo.kartyaszam;
            }
            richTextBox_mozgasok_comment.Text = m.comment;
            FillListView(m.kosar, lv_szamlazando);
        }

        /// <summary>
        /// Fills a list view from a basket. The selection is kept by matching csomagkod with the
        /// package that was selected before the list was cleared.
        /// </summary>
        public void FillListView(Kosar k, ListView lv)
        {
            Csomag cs = new Csomag();
            if (lv.SelectedItems.Count != 0) cs = (Csomag)lv.SelectedItems[0].Tag;
            lv.Items.Clear();
            ListViewItem lvi;
            foreach (Csomag c in k.kosar)
            {   //ezek a rubrikak
                // The first column shows "AKC" when the package has more than one line, otherwise
                // the first line's good code, or an empty string when it has no lines.
                string[] rubrikak = new string[3] { (c.tetelek.Count > 1 ? "AKC" : (c.tetelek.Count > 0 ? c.tetelek[0].aru.arukod : "")), c.mennyiseg.ToString(), c.csomagnev };
                lvi = new ListViewItem(rubrikak);
                // Packages whose valid is neither "0" nor "1" get a Thistle background.
                if (c.valid != "0" && c.valid != "1") lvi.BackColor = Color.Thistle;
                lvi.Tag = c;
                lvi.ForeColor = c.szin;
                lv.Items.Add(lvi);
                if (c.csomagkod == cs.csomagkod) lvi.Selected = true;
            }
        }

        /// <summary>
        /// When the pointer is not over a row, the tooltip t is disposed and replaced so no old
        /// text stays. Over a row, the text is rebuilt at most once every 200 ms, measured against
        /// lastrefreshed.
        /// </summary>
        private void listView_szerk_mozgasok_MouseMove(object sender, MouseEventArgs e)
        {
            if (listView_szerk_mozgasok.GetItemAt(10, e.Y) == null) { t.Dispose(); t = new ToolTip(); return; }
            if (listView_szerk_mozgasok.GetItemAt(10, e.Y).GetType() == typeof(ListViewItem))
            {
                if (DateTime.Now.AddMilliseconds(-200) > lastrefreshed)
                {
                    Mozgas m = (Mozgas)listView_szerk_mozgasok.GetItemAt(10, e.Y).Tag;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Csinálta: " + m.creator.realnev + Environment.NewLine);
                    sb.Append("Név:" + m.Nev() + Environment.NewLine);
                    // The card line is added only when both the customer and its card number are
                    // not null.
                    if(m.vasarlo != null)
                        if (m.vasarlo.kartyaszam != null) sb.Append("Kártyaszám:" + m.vasarlo.kartyaszam + Environment.NewLine);
                    sb.Append("Tartalom:" + Environment.NewLine);
                    foreach (Csomag cs in m.kosar.kosar)
                    {
                        sb.Append(cs.ToString() + Environment.NewLine);
                    }
                    sb.Append("Összesen: " + m.kosar.TotalValueToString());
                    t.SetToolTip(listView_szerk_mozgasok, sb.ToString());
                    lastrefreshed = DateTime.Now;
                }
            }
        }
        #endregion

        #region rendelesekkelkapcsolatos
        /// <summary>
        /// Fills the order warehouse combo, skipping codes that start with "30" and preselecting
        /// the one with code "62888". The form is disabled while UpdateData runs DoItAsServer, and
        /// the order list is refreshed before the form is enabled again.
        /// </summary>
        public void reset_rendelesek()
        {
            comboBox_rendeles_bizomanyos.Items.Clear();
            foreach (Raktar r in new Listak().LoadRaktarak(db))
                if (!r.raktarkod.StartsWith("30"))
                {
                    comboBox_rendeles_bizomanyos.Items.Add(r);
                    if (r.raktarkod == "62888") comboBox_rendeles_bizomanyos.SelectedItem = r;
                }
            Enabled = false;
            new UpdateData(db).DoItAsServer();
            refresh_rendeles_listview();
            Enabled = true;
        }
        #endregion
    }
}
