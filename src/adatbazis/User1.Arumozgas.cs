/*
 * Handles the goods-movement tabs of the main form: it restricts tabs by role, builds right-click
 * menus for the listed movements, loads a saved movement back into the basket for editing, keeps
 * the price-list view in step with the basket, and saves the basket as one of several movement
 * types. The shared state is mozgas and mozgaskod (the movement being edited), kosar (the basket),
 * polc (stock counted for warehouse code "3041"), display (what the price list shows) and arl. A
 * click on the price list changes kosar, CheckActualAkcio reapplies promotions, and
 * ArlistaQuickRefresh rebuilds display. Each save method copies the basket and controls into a
 * Mozgas, calls Save, and then calls reset_mozgas to clear the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace adatbazis
{
    public partial class User1 : Form
    {

        #region Mozgasok tabpage stuff #1

        /// <summary>
        /// Refuses the editing tabs to users without enough rank: login and cost editing need
        /// DemandAdmin, the rest need DemandMinVezeto. Only one tab matches each event, so
        /// CancelTabPageChange runs at most once.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (e.TabPage.Equals(tabPage_szerk_login) && !DemandAdmin()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_szerk_koltsegek) && !DemandAdmin()) CancelTabPageChange(e);

            if (e.TabPage.Equals(tabPage_szerk_csomag) && !DemandMinVezeto()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_szerk_aru) && !DemandMinVezeto()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_szerk_biz) && !DemandMinVezeto()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_szerk_vasarlok) && !DemandMinVezeto()) CancelTabPageChange(e);
        }

        private void tabControl_arumozgas_Selecting(object sender, TabControlCancelEventArgs e)
        {
            // The postal tab is refused to a fixed list of user names, compared in lower case and
            // including an accented spelling. The other tabs are gated by role as in
            // tabControl1_Selecting.
            if (e.TabPage.Equals(tabPage_postakuldes) && (user.usernev.ToLower() == "bori" || user.usernev.ToLower() == "bóri" || user.usernev.ToLower() == "emese")) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_nyito) && !DemandAdmin()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_hiany) && !DemandMinVezeto()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_feltoltes) && !DemandMinVezeto()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_beszerzes) && !DemandMinVezeto()) CancelTabPageChange(e);
            if (e.TabPage.Equals(tabPage_visszaru) && !DemandMinVezeto()) CancelTabPageChange(e);
        }

        /// <summary>
        /// The order editor opens without blocking this form and receives the shared db and a
        /// reference to this form.
        /// </summary>
        private void sajátÁrusorrendKészítésToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomOrder k = new CustomOrder();
            k.db = db;
            k.mainform = this;
            k.Show();
        }

        #endregion

        #region Mozgasok tabpage stuff #2

        /// <summary>
        /// Only "Posta" and "Visz" movements get menus with print entries. Every other type,
        /// including any unlisted one, gets just the edit and delete entries from ContextMenu_Alap.
        /// </summary>
        public void ContextMenu_MozgasClick(object sender, MouseEventArgs e, Mozgas m)
        {
            switch (m.tipus)
            {
                case "Beszerzés":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Elszámol":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Feltöltés":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Feltöltés rev":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Hiány":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Nyitó készlet":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Posta":
                    ContextMenu_PrintPosta(sender, e, m);
                    break;
                case "Posta fizetve":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Számla":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Szolgálat":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Vásárlás":
                    ContextMenu_Alap(sender, e, m);
                    break;
                case "Visz":
                    ContextMenu_PrintSzallito(sender, e, m);
                    break;
                default:
                    ContextMenu_Alap(sender, e, m);
                    break;
            }
        }

        public void ContextMenu_PrintPosta(object sender, MouseEventArgs e, Mozgas m)
        {
            ContextMenu c = new ContextMenu();
            ContextMenu_add_defaults(c, m);
            c.MenuItems.Add("-");
            c.Name = "Nyomtatás";
            MenuItem n = new MenuItem("Nyomtatás");
            c.MenuItems.Add(n);
            MenuItem m1 = new MenuItem("Piros lap");
            n.MenuItems.Add(m1);
            MenuItem m2;
            // The "all" entry appears only when more than one movement is listed, and its label
            // shows the count, for example "(3)".
            if (listV_eladas_mozgasok.Items.Count > 1) { m2 = new MenuItem("Az összeset (" + listV_eladas_mozgasok.Items.Count + ")", print_posta_piros_all); m1.MenuItems.Add(m2); }
            MenuItem m3 = new MenuItem("Csak ezt", print_posta_piros);
            m1.MenuItems.Add(m3);
            MenuItem m4 = new MenuItem("Zöld lapra");
            MenuItem z1, z2;
            int i;
            MenuItem z;
            if (listV_eladas_mozgasok.Items.Count > 1)
            {
                z1 = new MenuItem("Mindet");
                // Offers only the starting rows that let every listed movement fit in 20 rows.
                // With 5 movements, i runs from 1 to 16, so starting at row 16 puts the fifth on
                // row 20. The Tag holds the starting row for print_posta_zold_all.
                for (i = 1; i <= 20 - listV_eladas_mozgasok.Items.Count + 1; i++) { z = new MenuItem(i.ToString() + ". sorba az elsőt", print_posta_zold_all); z.Tag = i; z1.MenuItems.Add(z); }
                m4.MenuItems.Add(z1);
            }
            // Single-movement printing may use any of the 20 rows, and each item's Tag carries the
            // chosen row number.
            for (i = 1; i <= 20; i++) { z = new MenuItem(i.ToString() + ". sorba csak ezt", print_posta_zold); z.Tag = i; m4.MenuItems.Add(z); }
            n.MenuItems.Add(m4);
            MenuItem boritek = new MenuItem("Boríték címke");
            // The Tag string "jobb" or "bal" is how print_posta_boritek learns which side to print
            // the label on.
            MenuItem j = new MenuItem("Jobb oldalra (--->>>)", print_posta_boritek); j.Tag = "jobb";
            MenuItem b = new MenuItem("Bal oldalra (<<<---)", print_posta_boritek); b.Tag = "bal";
            boritek.MenuItems.Add(j); boritek.MenuItems.Add(b);
            n.MenuItems.Add(boritek);
            // The menu is placed relative to the clicked ListView, 5 pixels to the right of the
            // click point.
            c.Show((ListView)sender, new Point(e.Location.X + 5, e.Location.Y));
        }

        public void ContextMenu_PrintSzallito(object sender, MouseEventArgs e, Mozgas m)
        {
            ContextMenu c = new ContextMenu();
            ContextMenu_add_defaults(c, m);
            c.MenuItems.Add("-");
            MenuItem n = new MenuItem("Szállítólevél nyomtatás", print_szallito);
            c.MenuItems.Add(n);
            c.Show((ListView)sender, new Point(e.Location.X + 5, e.Location.Y));
        }

        public void ContextMenu_PrintNyugta(object sender, MouseEventArgs e, Mozgas m)
        {
            ContextMenu c = new ContextMenu();
            ContextMenu_add_defaults(c, m);
            c.MenuItems.Add("-");
            MenuItem n = new MenuItem("Nyugta nyomtatás", print_nyugta);
            c.MenuItems.Add(n);
            c.Show((ListView)sender, new Point(e.Location.X + 5, e.Location.Y));
        }

        private void ContextMenu_Alap(object sender, MouseEventArgs e, Mozgas m)
        {
            ContextMenu c = new ContextMenu();
            ContextMenu_add_defaults(c, m);
            // Unlike the print menus, this one is always shown on listV_eladas_mozgasok rather
            // than on sender.
            c.Show(listV_eladas_mozgasok, new Point(e.Location.X + 5, e.Location.Y));
        }

        /// <summary>
        /// Storing the movement in menu.Tag is how javitas and torles find it later through
        /// GetContextMenu().Tag. Edit and delete are disabled when the movement is read-only or
        /// when its creator's user name differs from the current user's.
        /// </summary>
        private void ContextMenu_add_defaults(ContextMenu menu, Mozgas m)
        {
            menu.Tag = m;
            MenuItem item = new MenuItem("Javítás", javitas);
            if (m.ReadOnly() || m.creator.usernev != user.usernev) item.Enabled = false;
            menu.MenuItems.Add(item);
            item = new MenuItem("Törlés", torles);
            if (m.ReadOnly() || m.creator.usernev != user.usernev) item.Enabled = false;
            menu.MenuItems.Add(item);
        }

        /// <summary>
        /// Loads the clicked movement into the form for editing. If the basket is not empty,
        /// Kerdes3 asks first: OK saves the current basket through button1_Click and then loads, No
        /// discards it and loads, and any other answer leaves everything unchanged.
        /// </summary>
        public void javitas(Object sender, EventArgs e)
        {
            Mozgas m = (Mozgas)(((MenuItem)sender).GetContextMenu()).Tag;
            bool betolt = false;
            if (kosar.kosar.Count != 0)
            {
                Kerdes3 k = new Kerdes3("Kérdés", "Még nem mentetted el a változtatásokat." + Environment.NewLine + Environment.NewLine +
                                                  "Igen = Mented az aktuális mozgást és betöltöd az újat?" + Environment.NewLine +
                                                  "Nem = Nem mented az aktuális mozgást és betöltöd az újat?" + Environment.NewLine +
                                                  "Mégse = mégse...");
                k.ShowDialog();
                // The dialog's "save" answer comes back as DialogResult.OK, and button1_Click is
                // called with a fresh sender and event args.
                if (k.DialogResult == System.Windows.Forms.DialogResult.OK) { button1_Click(new Object(), new EventArgs()); betolt = true; }
                else if (k.DialogResult == System.Windows.Forms.DialogResult.No) { betolt = true; }
            }
            else betolt = true;
            if (betolt)
            {
                // mozgaskod is set here, so a later save through vasarlas, posta and the others
                // reloads this movement's code. The basket is rebuilt from the database for that
                // code, and SetArlista receives the movement as its kivetel argument.
                mozgas = m;
                mozgas.Load(db, mozgas.mozgaskod);
                mozgaskod = mozgas.mozgaskod;
                kosar = new Kosar().Load(db, mozgas.mozgaskod);
                kosar.FillListView(listV_eladas_kosar);
                Load_mozgas_properties();
                SetArlista(m);
            }
        }

        public void torles(Object sender, EventArgs e)
        {
            Mozgas m = (Mozgas)(((MenuItem)sender).GetContextMenu()).Tag;
            // Deletion needs the creator (matched by user name, as the menu checks it) or an
            // admin; the menu is disposed and the form reset either way.
            if (user.usernev == m.creator.usernev || DemandAdmin())
                m.Delete(db);
            ((MenuItem)sender).GetContextMenu().Dispose();
            // These steps run whether or not the delete was permitted. reset_mozgas then empties
            // the basket and refills today's movement list.
            db.UpdateAllWT();
            reset_mozgas();
        }

        #endregion

        #region Mozgasok tabpage stuff #3 (kosarral kapcsolatosok)

        /// <summary>
        /// Opens the Test form without blocking this form.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Form f = new Test();
            f.Show();
        }

        /// <summary>
        /// Rebuilds both sorter combo boxes from arl.sorters, keeping the chosen sorter by its
        /// ToString name. An empty nev means the current selection of the sales combo is used, if
        /// that combo has items. When no sorter matches, both combos fall back to index 0. The call
        /// ends with SetArlista, which recomputes shelf stock.
        /// </summary>
        public void refresh_sorters(String nev)
        {
            arl.load_all(db);
            if (nev == "" && eladas_arlista_sorter_comboBox.Items.Count != 0) nev = eladas_arlista_sorter_comboBox.SelectedItem.ToString();
            nyomtatas_arlista_sorter_comboBox.Items.Clear();
            eladas_arlista_sorter_comboBox.Items.Clear();
            foreach (IComparer<Csomag> tmp in arl.sorters)
            {
                nyomtatas_arlista_sorter_comboBox.Items.Add(tmp);
                eladas_arlista_sorter_comboBox.Items.Add(tmp);
                if (nev == tmp.ToString())
                {
                    nyomtatas_arlista_sorter_comboBox.SelectedItem = tmp;
                    eladas_arlista_sorter_comboBox.SelectedItem = tmp;
                }
            }
            if (nyomtatas_arlista_sorter_comboBox.SelectedItem == null) { nyomtatas_arlista_sorter_comboBox.SelectedIndex = 0; eladas_arlista_sorter_comboBox.SelectedIndex = 0; }
            SetArlista();
        }

        public void reset_mozgas()
        {
            // The basket is replaced first, because Clear_mozgas_properties reads
            // kosar.TotalValueToString for the total label.
            reset_kosar();
            mozgaskod = "";
            mozgas = new Mozgas();
            comboBox_arumozgas_reset();
            Clear_mozgas_properties();
            Refill_ListView_Mozgasok();
            numericUpDown_mennyi.Focus();
        }

        public void reset_kosar()
        {
            // The new basket gets the promotion list of a freshly loaded arl.
            arl.load_all(db);
            kosar = new Kosar(arl.akcio);
            listV_eladas_kosar.Items.Clear();
        }

        /// <summary>
        /// Blanks the movement controls and reloads the warehouse combo boxes from the raktarak
        /// table. The three filters differ: the consignee list excludes codes starting with 30, the
        /// source list keeps codes starting with 300, and the opening-stock list excludes only the
        /// code 3001, sorted by name.
        /// </summary>
        public void Clear_mozgas_properties()
        {
            mozgas_comment_textbox.Text = "";
            label_eladas_total.Text = kosar.TotalValueToString();
            numericUpDown_suly.Value = 0;
            // "Név" is the sorter name used when the combo box is still empty.
            if (eladas_arlista_sorter_comboBox.Items.Count > 0) refresh_sorters(eladas_arlista_sorter_comboBox.SelectedItem.ToString());
            else refresh_sorters("Név");
            comboBox_eladas_biz.Items.Clear();
            DataRow df;
            DataRow[] da = db.dataSet.Tables["raktarak"].Select("raktarkod NOT LIKE '30*'");
            for (Int32 anum = 0; anum < da.Length; anum++) { df = da[anum]; comboBox_eladas_biz.Items.Add(new Raktar().Load(db, df["raktarkod"].ToString())); }
            radioB_visz.Checked = radioB_Fizet.Checked = radioB_visszaru.Checked = false;
            comboBox_source.Items.Clear();
            da = db.dataSet.Tables["raktarak"].Select("raktarkod LIKE '300*'");
            for (Int32 anum = 0; anum < da.Length; anum++) { df = da[anum]; comboBox_source.Items.Add(new Raktar().Load(db, df["raktarkod"].ToString())); }
            radio_feltolt_normal.Checked = radio_feltolt_rev.Checked = false;
            rb_hiany_szekreny.Checked = rb_hiany_pult.Checked = false;
            comboBox_nyito_raktarak.Items.Clear();
            // Without a wildcard, NOT LIKE '3001' removes only that exact code.
            da = db.dataSet.Tables["raktarak"].Select("raktarkod NOT LIKE '3001'", "raktarnev ASC");
            for (Int32 anum = 0; anum < da.Length; anum++) { df = da[anum]; comboBox_nyito_raktarak.Items.Add(new Raktar().Load(db, df["raktarkod"].ToString())); }
        }

        /// <summary>
        /// Chooses the loader by the selected tab. Each loader covers only today, except the
        /// opening-stock tab, which loads all rows. SetPostas switches postal handling of the
        /// basket on when entering the postal tab and off when on any other tab.
        /// </summary>
        public void Refill_ListView_Mozgasok()
        {
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_vasarlas)) l.LoadVasarlasMozgasok(db, DateTime.Today, DateTime.Today);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) { l.LoadPostaMozgasok(db, DateTime.Today, DateTime.Today); SetPostas(true); }
            else SetPostas(false);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_bizomanyo)) l.LoadBizomanyosMozgasok(db, DateTime.Today, DateTime.Today);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_beszerzes)) l.LoadBeszerzesMozgasok(db, DateTime.Today, DateTime.Today);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_feltoltes)) l.LoadFeltoltesMozgasok(db, DateTime.Today, DateTime.Today);
            // The service and shortage tabs both list movements of one warehouse, loaded by a
            // fixed code.
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_szolgalat)) l.LoadRaktarMozgasok(db, new Raktar().Load(db, "30498"), DateTime.Today, DateTime.Today, true);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_hiany)) l.LoadRaktarMozgasok(db, new Raktar().Load(db, "30499"), DateTime.Today, DateTime.Today, true);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_nyito)) l.LoadNyitoKeszletek(db);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_visszaru)) l.LoadVisszaru(db, DateTime.Today, DateTime.Today);
            l.FillListView(listV_eladas_mozgasok, "mozgasok", user);
        }

        /// <summary>
        /// Reapplies promotions for the current tab. SplitAkcios against arl.alap runs first. The
        /// purchase and postal tabs use the regular promotions. The consignment tab uses the
        /// consignment promotions, plus the regular ones when "Elszámol" is checked. Other tabs
        /// skip CheckAkcio but still refresh the basket view and total.
        /// </summary>
        public void CheckActualAkcio()
        {
            kosar.SplitAkcios(arl.alap);
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes) || tabControl_arumozgas.SelectedTab.Equals(tabPage_vasarlas))
            {
                kosar.akcio = arl.load_all(db).akcio;
                kosar.CheckAkcio();
            }
            else if (tabControl_arumozgas.SelectedTab.Equals(tabPage_bizomanyo))
            {
                kosar.akcio = arl.load_all(db).bizomanyosakc;
                if (radioB_Fizet.Checked) kosar.akcio.AddRange(arl.akcio);
                kosar.CheckAkcio();
            }
            kosar.FillListView(listV_eladas_kosar);
            label_eladas_total.Text = kosar.TotalValueToString();
            listV_eladas_kosar.Refresh();
        }
        #endregion

        #region Mozgasok tabpage stuff #4 (Eventok)

        private void listV_eladas_kosar_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Every column click toggles between sorting by name and by article code, whichever
            // column was clicked.
            switch (sort)
            {
                case 0: kosar.SortByNev(); sort = 1; break;
                case 1: kosar.SortByArukod(); sort = 0; break;
            }
            kosar.FillListView(listV_eladas_kosar);
        }

        private void tabControl_eladas_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A basket with zero total value skips the promotion and weight update. The movement
            // list and price list are refreshed on every tab change.
            if (kosar.TotalValue() != 0)
            {
                CheckActualAkcio();
                kosar.FillListView(listV_eladas_kosar);
                label_eladas_total.Text = kosar.TotalValueToString();
                numericUpDown_suly.Value = kosar.Suly;
            }
            Refill_ListView_Mozgasok();
            ArlistaQuickRefresh();
            listV_eladas_kosar.Refresh();
        }

        private void numericUpDown_mennyi_Enter(object sender, EventArgs e)
        {
            // With dbnumberreset checked, entering the field resets the quantity to 1. The text is
            // then selected, so typing replaces it.
            if (dbnumberreset.Checked) numericUpDown_mennyi.Value = 1;
            numericUpDown_mennyi.Select(0, numericUpDown_mennyi.Value.ToString().Length);
        }

        private void label_eladas_total_MouseEnter(object sender, EventArgs e)
        {
            pv.SetToolTip(tip, label_eladas_total, kosar.TotalValue());
        }

        private void button_eladas_visszajaro_Click(object sender, EventArgs e)
        {
            // The change window gets the current basket total.
            Form f = new Visszajáró(db, kosar.TotalValue());
            f.Show();
        }

        private void eladas_arlista_sorter_comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the print tab's sorter on the same index as the sales sorter.
            nyomtatas_arlista_sorter_comboBox.SelectedIndex = eladas_arlista_sorter_comboBox.SelectedIndex;
            SetArlista();
        }

        private void SetArlista()
        {
            // Stock for code "3041" is queried over the full date range here, and
            // ArlistaQuickRefresh reuses polc without querying the database again.
            polc = new Kosar(true);
            polc.arlista = true;
            polc.KeszletCs(db, "3041", DateTime.MinValue, DateTime.MaxValue, true);
            ArlistaQuickRefresh();
        }

        private void SetArlista(Mozgas kivetel)
        {
            polc = new Kosar(true);
            polc.arlista = true;
            // Same as SetArlista(), but the movement being edited is passed to KeszletCs as
            // kivetel.
            polc.KeszletCs(db, "3041", DateTime.MinValue, DateTime.MaxValue, true, kivetel, false);
            ArlistaQuickRefresh();
        }

        /// <summary>
        /// Builds what the price list shows: the base list from a freshly loaded Arlista plus polc,
        /// with the basket adjusted by tab. The basket is added for consignment "Visszáru" and
        /// normal "Feltöltés", where biz and feltoltes set raktarba to "3041", the code polc
        /// counts. It is left out for "Elszámol", purchasing, opening stock and the szekrény
        /// shortage option. It is subtracted in every other case.
        /// </summary>
        private void ArlistaQuickRefresh()
        {
            display = new Kosar(true);
            display.arlista = true;
            display.kosar = new Arlista().load_all(db).alap;
            display.AddKosar(polc);
            if ((tabControl_arumozgas.SelectedTab.Equals(tabPage_bizomanyo) && radioB_visszaru.Checked) || (tabControl_arumozgas.SelectedTab.Equals(tabPage_feltoltes) && radio_feltolt_normal.Checked)) display.AddKosar(kosar);
            else if (!((tabControl_arumozgas.SelectedTab.Equals(tabPage_bizomanyo) && radioB_Fizet.Checked) || tabControl_arumozgas.SelectedTab.Equals(tabPage_beszerzes) || tabControl_arumozgas.SelectedTab.Equals(tabPage_nyito) || (tabControl_arumozgas.SelectedTab.Equals(tabPage_hiany) && rb_hiany_szekreny.Checked))) display.SubKosar(kosar);
            // i-- keeps the loop on the same index after a removal. If rows 2 and 3 are both
            // empty, removing row 2 shifts row 3 down to index 2, which is then checked again.
            for (int i = 0; i < display.kosar.Count; i++) if (display.kosar[i].tetelek.Count == 0) display.Remove(display.kosar[i--]);
            display.SplitAkcios(arl.alap);
            // The selected sorter object is used directly as the comparer, so the sales combo box
            // must have a selection at this point.
            display.SortBy((IComparer<Csomag>)eladas_arlista_sorter_comboBox.SelectedItem);
            display.FillListView(listV_eladas_aruk);
            listV_eladas_aruk.Refresh();
        }

        /// <summary>
        /// Acts only when the postal state actually changes. It then lets kosar.posta update the
        /// basket and refreshes the basket view, total, weight and focus.
        /// </summary>
        public void SetPostas(bool x) { if (x != kosar.postas) { kosar.posta(db, x); kosar.FillListView(listV_eladas_kosar); label_eladas_total.Text = kosar.TotalValueToString(); numericUpDown_suly.Value = kosar.Suly; numericUpDown_mennyi.Focus(); } }

        private void radioButtons_CheckedChanged(object sender, EventArgs e)
        {
            // Reacts only when the button has focus, which filters out Checked assignments made in
            // code while another control has focus, such as those in Clear_mozgas_properties and
            // Load_mozgas_properties.
            if (!((RadioButton)sender).Focused) return;
            CheckActualAkcio();
            ArlistaQuickRefresh();
        }

        #endregion

        #region Mozgasok tabpage stuff #4 (Globálisok)

        private void listV_eladas_arlista_MouseClick(object sender, MouseEventArgs e)
        {
            // Read-only movements cannot be changed by clicking.
            if (mozgas.ReadOnly()) return;
            if (listV_eladas_aruk.GetItemAt(e.X, e.Y) != null)
            {
                // Adds the quantity from numericUpDown_mennyi for the clicked package. On the
                // postal tab, postage is recalculated after promotions have been reapplied.
                kosar.Inc((Csomag)listV_eladas_aruk.GetItemAt(e.X, e.Y).Tag, Convert.ToInt32(numericUpDown_mennyi.Value));
                CheckActualAkcio();
                if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) kosar.posta(db, true);
                kosar.FillListView(listV_eladas_kosar);
                label_eladas_total.Text = kosar.TotalValueToString();
                numericUpDown_suly.Value = kosar.Suly;
                ArlistaQuickRefresh();
                numericUpDown_mennyi.Focus();
            }
        }

        private void listV_eladas_kosar_MouseClick(object sender, MouseEventArgs e)
        {
            if (mozgas.ReadOnly()) return;
            // The fixed x of 10 tests only the clicked row's vertical position, so the horizontal
            // click position does not matter.
            if (listV_eladas_kosar.GetItemAt(10, e.Y) != null)
            {
                Csomag r = (Csomag)listV_eladas_kosar.GetItemAt(10, e.Y).Tag;
                // The postage row cannot be changed by clicking. Clicking an envelope row changes
                // the envelope and recalculates postage. Rows with valid "8" or "9" are removed
                // whole. Any other row is decreased by the current quantity.
                if (r.csomagnev == "Postaköltség") { numericUpDown_mennyi.Focus(); return; }
                if (r.csomagnev.StartsWith("Boríték")) { kosar.chgboritek(db); kosar.posta(db, true); }
                else if (r.valid == "8" || r.valid == "9") kosar.Remove(r);
                else kosar.Dec(r, Convert.ToInt32(numericUpDown_mennyi.Value));
                if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) kosar.posta(db, true);
                kosar.FillListView(listV_eladas_kosar);
                label_eladas_total.Text = kosar.TotalValueToString();
                numericUpDown_suly.Value = kosar.Suly;
                ArlistaQuickRefresh();
            }
            numericUpDown_mennyi.Focus();
        }

        private void listV_eladas_mozgasok_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right-click on an existing row opens a menu. The clicked ListView is passed
            // on as sender.
            if (((ListView)sender).GetItemAt(e.X, e.Y) == null) return;
            Mozgas m = (Mozgas)listV_eladas_mozgasok.GetItemAt(e.X, e.Y).Tag;
            if (e.Button == System.Windows.Forms.MouseButtons.Right) ContextMenu_MozgasClick(sender, e, m);
        }

        /// <summary>
        /// Copies the loaded movement into the controls. Both the refill radio buttons and the
        /// shortage radio buttons are set from raktarbol: "3040" checks normal and szekrény, and
        /// "3041" checks rev and pult. These values match the raktarbol values feltoltes sets.
        /// </summary>
        public void Load_mozgas_properties()
        {
            label_eladas_total.Text = kosar.TotalValueToString();
            mozgas_comment_textbox.Text = mozgas.comment;
            numericUpDown_suly.Value = kosar.Suly;
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_vasarlas) || tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) { vasarlo_aktiv = mozgas.vasarlo; FillSearchValues(); }
            // Selection is matched by raktarkod. If no item matches, the combo box keeps its
            // previous selection.
            foreach (object o in comboBox_eladas_biz.Items) { if (((Raktar)o).raktarkod == mozgas.bizomanyos.raktarkod) comboBox_eladas_biz.SelectedItem = o; }
            radioB_visz.Checked = radioB_Fizet.Checked = radioB_visszaru.Checked = false;
            if (mozgas.tipus == "Visz") radioB_visz.Checked = true;
            if (mozgas.tipus == "Elszámol") radioB_Fizet.Checked = true;
            if (mozgas.tipus == "Visszáru") radioB_visszaru.Checked = true;
            foreach (object o in comboBox_source.Items) { if (((Raktar)o).raktarkod == mozgas.raktarbol) comboBox_source.SelectedItem = o; }
            radio_feltolt_normal.Checked = radio_feltolt_rev.Checked = false;
            if (mozgas.raktarbol == "3040") radio_feltolt_normal.Checked = true;
            if (mozgas.raktarbol == "3041") radio_feltolt_rev.Checked = true;
            rb_hiany_szekreny.Checked = rb_hiany_pult.Checked = false;
            if (mozgas.raktarbol == "3040") rb_hiany_szekreny.Checked = true;
            if (mozgas.raktarbol == "3041") rb_hiany_pult.Checked = true;
            // An opening-stock warehouse matches on either the source or the target code. When
            // several items match, the last one stays selected.
            foreach (object o in comboBox_nyito_raktarak.Items) { if (((Raktar)o).raktarkod == mozgas.raktarbol || ((Raktar)o).raktarkod == mozgas.raktarba) comboBox_nyito_raktarak.SelectedItem = o; }
        }
        #endregion

        #region Mozgasok tabpage stuff #5 (Ira'sok)

        public void vasarlas()
        {
            // A blank customer name stops the save before anything changes.
            if (comboBox_arumozgas_vasarlas_nev.Text.Trim() == "")
            {
                MessageBox.Show("A Vásárló megadása kötelező!");
                return;
            }
            // The movement is reloaded from mozgaskod, which javitas sets to the edited movement's
            // code and reset_mozgas clears. datum is always the save time, while valosdatum keeps
            // any value it already had.
            mozgas = new Mozgas().Load(db, mozgaskod);
            mozgas.kosar = kosar;
            mozgas.creator = user;
            mozgas.vasarlo = vasarlo_aktiv;
            mozgas.datum = DateTime.Now.ToString();
            if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
            mozgas.tipus = "Vásárlás";
            mozgas.raktarbol = "3041";
            mozgas.raktarba = "3042";
            mozgas.comment = mozgas_comment_textbox.Text;
            mozgas.Save(db);
            reset_mozgas();
            comboBox_arumozgas_vasarlas_nev.Focus();
        }

        /// <summary>
        /// Same flow as vasarlas, but the type is "Posta" and the goods go from "3041" to "3043".
        /// </summary>
        public void posta()
        {
            if (comboBox_arumozgas_posta_nev.Text.Trim() == "") { MessageBox.Show("A Vásárló megadása kötelező!"); return; }
            mozgas = new Mozgas().Load(db, mozgaskod);
            mozgas.kosar = kosar;
            mozgas.creator = user;
            mozgas.vasarlo = vasarlo_aktiv;
            mozgas.datum = DateTime.Now.ToString();
            if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
            mozgas.tipus = "Posta";
            mozgas.raktarbol = "3041";
            mozgas.raktarba = "3043";
            mozgas.comment = mozgas_comment_textbox.Text;
            mozgas.Save(db);
            reset_mozgas();
            comboBox_arumozgas_posta_nev.Focus();
        }

        /// <summary>
        /// Needs a consignee and one of the three type buttons. The date comes from the date picker
        /// rather than the clock, and the customer code is set to "-1". "Visz" moves goods from
        /// "3041" to the consignee, "Elszámol" from the consignee to "3042", and "Visszáru" from
        /// the consignee back to "3041".
        /// </summary>
        public void biz()
        {
            if (comboBox_eladas_biz.SelectedItem == null) { MessageBox.Show("Válassz Bizományost!"); return; }
            if (!radioB_visz.Checked && !radioB_Fizet.Checked && !radioB_visszaru.Checked) { MessageBox.Show("Visz / Elszámol / Visszáru?"); return; }
            mozgas = new Mozgas().Load(db, mozgaskod);
            mozgas.kosar = kosar;
            mozgas.creator = user;
            mozgas.vasarlo.kod = "-1";
            mozgas.datum = dateTimePick_eladas_biz.Value.ToString();
            if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
            if (radioB_visz.Checked) { mozgas.tipus = "Visz"; mozgas.raktarbol = "3041"; mozgas.raktarba = ((Raktar)comboBox_eladas_biz.SelectedItem).raktarkod; }
            if (radioB_Fizet.Checked) { mozgas.tipus = "Elszámol"; mozgas.raktarbol = ((Raktar)comboBox_eladas_biz.SelectedItem).raktarkod; mozgas.raktarba = "3042"; }
            if (radioB_visszaru.Checked) { mozgas.tipus = "Visszáru"; mozgas.raktarbol = ((Raktar)comboBox_eladas_biz.SelectedItem).raktarkod; mozgas.raktarba = "3041"; }
            mozgas.comment = mozgas_comment_textbox.Text;
            mozgas.Save(db);
            reset_mozgas();
        }

        /// <summary>
        /// Needs a selected source. The goods move from that source warehouse into "3040", with
        /// customer code "-1".
        /// </summary>
        public void beszerzes()
        {

            if (comboBox_source.SelectedItem == null) { MessageBox.Show("Válassz forrást!"); return; }
            mozgas = new Mozgas().Load(db, mozgaskod);
            mozgas.kosar = kosar;
            mozgas.creator = user;
            mozgas.vasarlo.kod = "-1";
            mozgas.datum = DateTime.Now.ToString();
            if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
            mozgas.tipus = "Beszerzés";
            mozgas.raktarbol = ((Raktar)comboBox_source.SelectedItem).raktarkod;
            mozgas.raktarba = "3040";
            mozgas.comment = mozgas_comment_textbox.Text;
            mozgas.Save(db);
            reset_mozgas();
        }

        public void feltoltes()
        {
            // One direction must be chosen. Normal refill moves goods from "3040" to "3041", and
            // "Feltöltés rev" moves them from "3041" back to "3040".
            if (!radio_feltolt_normal.Checked && !radio_feltolt_rev.Checked) { MessageBox.Show("Honnan hova?" + Environment.NewLine + "Válassz!"); return; }
            mozgas = new Mozgas().Load(db, mozgaskod);
            mozgas.kosar = kosar;
            mozgas.creator = user;
            mozgas.vasarlo.kod = "-1";
            mozgas.datum = DateTime.Now.ToString();
            if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
            if (radio_feltolt_normal.Checked) { mozgas.tipus = "Feltöltés"; mozgas.raktarbol = "3040"; mozgas.raktarba = "3041"; }
            else { mozgas.tipus = "Feltöltés rev"; mozgas.raktarbol = "3041"; mozgas.raktarba = "3040"; }
            mozgas.comment = mozgas_comment_textbox.Text;
            mozgas.Save(db);
            reset_mozgas();
        }
        #endregion
    }
}
