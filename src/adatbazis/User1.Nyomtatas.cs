/*
 * Serves the order, postal-return, summary and printing parts of the form, with every method
 * reading or replacing form-level state. Selected orders are merged into total_rendeles, which the
 * import button copies into the sale cart kosar. The postal-return part moves sent movements
 * between two list views and writes a paired movement record for each chosen one. Print entry
 * points fill shared fields (postadoc, printposta, printSz, mozgas_to_print, sor, hova, doc,
 * nyomtato) and then start printing or a preview. The PrintPage handlers read those fields, so
 * each must be set before the document renders.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Data.SqlClient;

namespace adatbazis
{
    public partial class User1 : Form
    {

        /// <summary>
        /// Rebuilds the order list for the warehouse chosen in the combo box. SelectedItem is cast
        /// to Raktar, so a selection must exist before this runs.
        /// </summary>
        private void refresh_rendeles_listview()
        {
            listView_rendelesek.Items.Clear();
            // Each call fetches a fresh list from the database; nothing is cached between calls.
            List<Mozgas> rendelesek = new Listak().LoadRendelesek(db, ((Raktar)comboBox_rendeles_bizomanyos.SelectedItem).raktarkod);
            // The sort is applied with MozgasSorterDate constructed with "DESC".
            rendelesek.Sort(new MozgasSorterDate("DESC"));
            foreach (Mozgas mo in rendelesek)
            {
                // Only the date string is shown; the whole Mozgas rides in Tag so the click
                // handler can reach its kosar.
                ListViewItem lvi = new ListViewItem(new string[] { mo.datum });
                lvi.Tag = mo;
                listView_rendelesek.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Starts total_rendeles from an empty Kosar on every click, so it holds exactly the sum of
        /// the currently selected orders. With no selection, the details list is filled from an
        /// empty cart.
        /// </summary>
        private void listView_rendelesek_MouseClick(object sender, MouseEventArgs e)
        {
            total_rendeles = new Kosar();
            foreach (ListViewItem item in listView_rendelesek.SelectedItems)
            {
                // AddKosar merges each order's cart, so the same product in two orders adds up in
                // the combined cart.
                total_rendeles.AddKosar(((Mozgas)item.Tag).kosar);
            }
            total_rendeles.FillListView(listView_rendeles_reszletek);
        }

        private void comboBox_rendeles_bizomanyos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reloads only while the combo box has focus. Selection changes made from code while
            // it lacks focus do not trigger a reload.
            if (comboBox_rendeles_bizomanyos.Focused)
                refresh_rendeles_listview();
        }

        /// <summary>
        /// Jumps to the commission-sale tab and rebuilds the sale cart from the combined orders.
        /// Whatever was in kosar before is discarded.
        /// </summary>
        private void button_rendeles_import_Click(object sender, EventArgs e)
        {
            tabControl_main.SelectedTab = tabPage_arumozgas;
            tabControl_arumozgas.SelectedTab = tabPage_bizomanyo;
            // Matches partners by display text. If several items match, the last one stays
            // selected. If none match, the previous selection is left as it was.
            foreach (object o in comboBox_eladas_biz.Items)
            {
                if (o.ToString() == comboBox_rendeles_bizomanyos.SelectedItem.ToString())
                {
                    comboBox_eladas_biz.SelectedItem = o;
                }
            }
            radioB_visz.Checked = true;
            kosar = new Kosar();
            // Copies total_rendeles into a new cart, so later edits to kosar go into the new cart
            // object rather than total_rendeles.
            kosar.AddKosar(total_rendeles);
            // The base price list is loaded from the database on each import and handed to
            // SplitAkcios.
            kosar.SplitAkcios(new Arlista().load_all(db).alap);
            kosar.FillListView(listV_eladas_kosar);
        }

        public void reset_posta_vissza()
        {
            refresh_kuldott();
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            refresh_kuldott();
        }

        /// <summary>
        /// Lists every postal-sent movement whose customer name passes advanced_mach against the
        /// search box. The range DateTime.MinValue to DateTime.MaxValue means no date filtering.
        /// </summary>
        private void refresh_kuldott()
        {
            Listak ll = new Listak();
            ll.LoadPostaKuldott(db,DateTime.MinValue,DateTime.MaxValue);
            postaVissza_elkuldottek_lv.Items.Clear();
            foreach (Mozgas mo in ll.mozgasok)
            {
                if (advanced_mach(mo.vasarlo.nev, postaVissza_kereses_textbox.Text))
                {
                    // mo.datum is a string parsed with the current culture. A value in another
                    // format makes DateTime.Parse throw a FormatException.
                    ListViewItem lvi = new ListViewItem(new string[] { mo.vasarlo.nev, mo.kosar.TotalValueToString(), DateTime.Parse(mo.datum).ToShortDateString() });
                    lvi.Tag = mo;
                    postaVissza_elkuldottek_lv.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Sums TotalValue over every row in the chosen list, so an empty list shows a formatted 0.
        /// For example, rows worth 3000 and 4500 give 7500. The throwaway Kosar is used only for
        /// its FormatValue formatting.
        /// </summary>
        private void refresh_osszeg()
        {
            int osszeg = 0;
            Mozgas mozgas;
            foreach (ListViewItem item in postaVissza_kivalasztottak_lv.Items)
            {
                mozgas = (Mozgas)item.Tag;
                osszeg += mozgas.kosar.TotalValue();
            }
            Kosar k = new Kosar();
            postaVissza_price_label.Text = k.FormatValue(osszeg);
        }

        /// <summary>
        /// Moves the first selected sent movement into the chosen list and updates the running
        /// total. An empty selection, such as a click on blank space, does nothing.
        /// </summary>
        private void postaVissza_elkuldottek_lv_MouseClick(object sender, MouseEventArgs e)
        {
            if (postaVissza_elkuldottek_lv.SelectedItems.Count == 0)
                return;

            Mozgas mo = (Mozgas)postaVissza_elkuldottek_lv.SelectedItems[0].Tag;
            // The moved row gets only name and value columns; the date column is not carried over.
            ListViewItem lvi = new ListViewItem(new string[] { mo.vasarlo.nev, mo.kosar.TotalValueToString() });
            lvi.Tag = mo;
            postaVissza_kivalasztottak_lv.Items.Add(lvi);
            postaVissza_elkuldottek_lv.Items.Remove(postaVissza_elkuldottek_lv.SelectedItems[0]);
            refresh_osszeg();
        }

        /// <summary>
        /// Reverse move back to the sent list. The returned row has no date column until
        /// refresh_kuldott rebuilds the list.
        /// </summary>
        private void postaVissza_kivalasztottak_lv_MouseClick(object sender, MouseEventArgs e)
        {
            if (postaVissza_kivalasztottak_lv.SelectedItems.Count == 0)
                return;

            Mozgas mo = (Mozgas)postaVissza_kivalasztottak_lv.SelectedItems[0].Tag;
            ListViewItem lvi = new ListViewItem(new string[] { mo.vasarlo.nev, mo.kosar.TotalValueToString() });
            lvi.Tag = mo;
            postaVissza_elkuldottek_lv.Items.Add(lvi);
            postaVissza_kivalasztottak_lv.Items.Remove(postaVissza_kivalasztottak_lv.SelectedItems[0]);
            refresh_osszeg();
        }

        /// <summary>
        /// For each chosen movement, saves a new record loaded from the database copy, then links
        /// the original back to it through par.
        /// </summary>
        private void postaVissza_fizetve_button_Click(object sender, EventArgs e)
        {
            Mozgas mozgas2;
            Mozgas mozgas;
            foreach (ListViewItem item in postaVissza_kivalasztottak_lv.Items)
            {
                mozgas = (Mozgas)item.Tag;
                // Works on a fresh copy from the database, so the in-memory original is changed
                // only in its par field.
                mozgas2 = new Mozgas().Load(db, mozgas.mozgaskod);
                // Emptying mozgaskod before Save precedes reading mozgas2.mozgaskod into the
                // original's par. As a result, the two records reference each other through par.
                mozgas2.mozgaskod = "";
                // The new record is attributed to the logged-in user, unlike the returned-post
                // branch, which keeps the loaded creator.
                mozgas2.creator = user;
                mozgas2.par = mozgas.mozgaskod;
                mozgas2.raktarbol = "3043";
                mozgas2.raktarba = "3042";
                mozgas2.tipus = "Posta fizetve";
                // Both dates are stored as DateTime.Now.ToString() in the current culture's
                // format; refresh_kuldott later reads datum back with DateTime.Parse.
                mozgas2.datum = DateTime.Now.ToString();
                mozgas2.valosdatum = DateTime.Now.ToString();
                mozgas2.Save(db);
                mozgas.par = mozgas2.mozgaskod;
                mozgas.Save(db);
            }
            // Clears the chosen list before refresh_osszeg, so the label drops to a formatted 0.
            // The sent list is reloaded from the database.
            postaVissza_kivalasztottak_lv.Items.Clear();
            refresh_kuldott();
            refresh_osszeg();
            db.UpdateAllWT();
        }

        /// <summary>
        /// Same pairing as the paid button, but the target is "3041" and the type is "Posta
        /// visszajött". Here the creator is not overwritten, and UpdateAllWT runs before the lists
        /// are refreshed.
        /// </summary>
        private void postaVissza_nemvettekat_button_Click(object sender, EventArgs e)
        {
            Mozgas mozgas2;
            Mozgas mozgas;
            foreach (ListViewItem item in postaVissza_kivalasztottak_lv.Items)
            {
                mozgas = (Mozgas)item.Tag;
                mozgas2 = new Mozgas().Load(db, mozgas.mozgaskod);
                mozgas2.mozgaskod = "";
                mozgas2.par = mozgas.mozgaskod;
                mozgas2.raktarbol = "3043";
                mozgas2.raktarba = "3041";
                mozgas2.tipus = "Posta visszajött";
                mozgas2.datum = DateTime.Now.ToString();
                mozgas2.valosdatum = DateTime.Now.ToString();
                mozgas2.Save(db);
                mozgas.par = mozgas2.mozgaskod;
                mozgas.Save(db);
            }
            postaVissza_kivalasztottak_lv.Items.Clear();
            db.UpdateAllWT();
            refresh_kuldott();
            refresh_osszeg();
        }

        /// <summary>
        /// The movement comes from the Tag of the context menu that owns the clicked item. Printing
        /// goes straight to the printer, without a preview, only after the user confirms the
        /// Kerdes2 prompt with OK.
        /// </summary>
        public void print_posta_piros(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            mozgas_to_print = (Mozgas)mi.GetContextMenu().Tag;
            Kerdes2 k = new Kerdes2("Utánvételes (piros) lap nyomtatása",
                "Helyezz be a nyomtatóba egy piros lapot!" + Environment.NewLine + Environment.NewLine + Environment.NewLine+ "(Arccal felfelé, fejjel lefelé, jobb oldalra)");
            k.ShowDialog();
            if (k.DialogResult == DialogResult.OK)
            {
                // A fresh PrintDocument each time keeps handlers from earlier prints from also
                // firing on this one.
                postadoc = new PrintDocument();
                postadoc.PrintPage += new PrintPageEventHandler(Printp);
                printposta = new PrintPosta();
                postadoc.Print();
            }
        }

        /// <summary>
        /// Chooses the Upper paper source before drawing. If several sources are Upper, the last
        /// one wins. If none is, the page keeps its default source.
        /// </summary>
        public void Printp(object sender, PrintPageEventArgs e)
        {
            for (int a = 0; a < postadoc.PrinterSettings.PaperSources.Count; a++)
            {
                if (postadoc.PrinterSettings.PaperSources[a].Kind == PaperSourceKind.Upper)
                {
                    e.PageSettings.PaperSource = postadoc.PrinterSettings.PaperSources[a];
                }
            }

            // Reads mozgas_to_print, which print_posta_piros set just before Print.
            printposta.Piros(e, mozgas_to_print);
        }

        /// <summary>
        /// The prompt's sheet count is the number of rows in listV_eladas_mozgasok; the page
        /// handler receives that whole list view.
        /// </summary>
        public void print_posta_piros_all(object sender, EventArgs e)
        {
            Kerdes2 k = new Kerdes2("Utánvételes (piros) lapok nyomtatása",
                "Helyezz be a nyomtatóba "+listV_eladas_mozgasok.Items.Count+" piros lapot!" + Environment.NewLine + Environment.NewLine + Environment.NewLine + "(Arccal felfelé, fejjel lefelé, jobb oldalra)");
            k.ShowDialog();
            if (k.DialogResult == DialogResult.OK)
            {
                postadoc = new PrintDocument();
                postadoc.PrintPage += new PrintPageEventHandler(Printp_all);
                printposta = new PrintPosta();
                postadoc.Print();
            }
        }

        public void Printp_all(object sender, PrintPageEventArgs e)
        {
            for (int a = 0; a < postadoc.PrinterSettings.PaperSources.Count; a++)
            {
                if (postadoc.PrinterSettings.PaperSources[a].Kind == PaperSourceKind.Upper)
                {
                    e.PageSettings.PaperSource = postadoc.PrinterSettings.PaperSources[a];
                }
            }
            // Hands the whole list view to PrintPosta.Piros rather than a single movement.
            printposta.Piros(e, listV_eladas_mozgasok);
        }

        /// <summary>
        /// The clicked item's Tag gives the starting row. Convert.ToInt32 turns a null Tag into 0
        /// and throws on non-numeric text. Output goes through the ppp preview dialog, not straight
        /// to the printer.
        /// </summary>
        public void print_posta_zold(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            mozgas_to_print = (Mozgas)mi.GetContextMenu().Tag;
            postadoc = new PrintDocument();
            sor = Convert.ToInt32(mi.Tag);
            postadoc.PrintPage += new PrintPageEventHandler(Printz);
            postadoc.DefaultPageSettings.Landscape = true;
            ppp.Document = postadoc;
            printposta = new PrintPosta();
            ppp.ShowDialog();
        }

        public void Printz(object sender, PrintPageEventArgs e)
        {
            for (int a = 0; a < postadoc.PrinterSettings.PaperSources.Count; a++)
            {
                if (postadoc.PrinterSettings.PaperSources[a].Kind == PaperSourceKind.Upper)
                {
                    e.PageSettings.PaperSource = postadoc.PrinterSettings.PaperSources[a];
                }
            }

            // Draws the one movement from mozgas_to_print at row sor.
            printposta.Zold(e, mozgas_to_print, sor);
        }

        /// <summary>
        /// Same setup as the single-movement version, but it prints every movement in
        /// listV_eladas_mozgasok.
        /// </summary>
        public void print_posta_zold_all(object sender, EventArgs e)
        {
            postadoc = new PrintDocument();
            sor = Convert.ToInt32(((MenuItem)sender).Tag);
            postadoc.PrintPage += new PrintPageEventHandler(Printz_all);
            postadoc.DefaultPageSettings.Landscape = true;
            ppp.Document = postadoc;
            printposta = new PrintPosta();
            ppp.ShowDialog();
        }

        /// <summary>
        /// Prints each listed movement on consecutive rows starting at sor. For example, sor 2 with
        /// three rows prints at rows 2, 3 and 4. Restoring sor afterwards makes a second render,
        /// such as a print after the preview, start from the same row.
        /// </summary>
        public void Printz_all(object sender, PrintPageEventArgs e)
        {
            int temp = sor;
            for (int a = 0; a < postadoc.PrinterSettings.PaperSources.Count; a++)
            {
                if (postadoc.PrinterSettings.PaperSources[a].Kind == PaperSourceKind.Upper)
                {
                    e.PageSettings.PaperSource = postadoc.PrinterSettings.PaperSources[a];
                }
            }
            foreach (ListViewItem lvi in listV_eladas_mozgasok.Items)
            {
                printposta.Zold(e, (Mozgas)lvi.Tag, sor++);
            }
            sor = temp;
        }

        /// <summary>
        /// The target text comes from the menu item's Tag through Convert.ToString and is kept in
        /// hova for Printb.
        /// </summary>
        public void print_posta_boritek(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            mozgas_to_print = (Mozgas)mi.GetContextMenu().Tag;
            postadoc = new PrintDocument();
            hova = Convert.ToString(mi.Tag);
            postadoc.PrintPage += new PrintPageEventHandler(Printb);
            postadoc.DefaultPageSettings.Landscape = true;
            ppp.Document = postadoc;
            printposta = new PrintPosta();
            ppp.ShowDialog();
        }

        public void Printb(object sender, PrintPageEventArgs e)
        {
            for (int a = 0; a < postadoc.PrinterSettings.PaperSources.Count; a++)
            {
                if (postadoc.PrinterSettings.PaperSources[a].Kind == PaperSourceKind.Upper)
                {
                    e.PageSettings.PaperSource = postadoc.PrinterSettings.PaperSources[a];
                }
            }

            printposta.Boritek(e, mozgas_to_print, hova);
        }

        /// <summary>
        /// Uses a local PrintDocument but the shared ppp preview, sized for one column of five
        /// pages.
        /// </summary>
        public void print_szallito(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            mozgas_to_print = (Mozgas)mi.GetContextMenu().Tag;
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(Printsz);
            doc.DefaultPageSettings.Landscape = false;
            printSz = new PrintSzallito();
            ppp.Document = doc;

            ppp.PrintPreviewControl.Zoom = 1;
            ppp.PrintPreviewControl.Columns = 1;
            ppp.PrintPreviewControl.Rows = 5;
            ppp.Height = 750;
            ppp.Width = 850;
            // Removing pp_Shown before adding it keeps repeated calls from stacking the handler.
            // Removing a handler that is not attached does nothing.
            ppp.Shown -= new EventHandler(pp_Shown);
            ppp.Shown += new EventHandler(pp_Shown);

            ppp.ShowDialog();
        }

        /// <summary>
        /// Marks the movement's document type, and saves and refreshes the list only when the
        /// movement is not read-only, before drawing. PrintPage fires on every render, so showing
        /// the preview and then printing from it repeat these steps and the UpdateAllWT call.
        /// </summary>
        public void Printsz(object sender, PrintPageEventArgs e)
        {
            mozgas_to_print.okmany.SetTipus(db, "Szállítólevél");
            if (!mozgas_to_print.ReadOnly())
            {
                mozgas_to_print.Save(db);
                Refill_ListView_Mozgasok();
                listV_eladas_mozgasok.Refresh();
            }
            printSz.Szallito(e, mozgas_to_print, db);
            db.UpdateAllWT();
        }

        /// <summary>
        /// Prints the form's current mozgas rather than a context-menu movement, through the same
        /// PrintSzallito drawing used for the delivery note.
        /// </summary>
        public void print_nyugta(object sender, EventArgs e)
        {
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(Printny);
            doc.DefaultPageSettings.Landscape = false;
            printSz = new PrintSzallito();
            ppp.Document = doc;
            ppp.ShowDialog();
        }

        public void Printny(object sender, PrintPageEventArgs e)
        {
            // Same save-then-draw order as Printsz, with the "Nyugta" type.
            mozgas.okmany.SetTipus(db, "Nyugta");
            if (!mozgas.ReadOnly())
            {
                mozgas.Save(db);
                Refill_ListView_Mozgasok();
                listV_eladas_mozgasok.Refresh();
            }
            printSz.Szallito(e, mozgas, db);
            db.UpdateAllWT();
        }

        /// <summary>
        /// Rebuilds the sorter combo while keeping the user's choice. Index 1 is selected only when
        /// the combo was empty before the rebuild.
        /// </summary>
        private void reset_nyomtatas()
        {
            nyomtatas_fontminta_label.Font = nyf;
            int a = -1;
            if (nyomtatas_arlista_sorter_comboBox.Items.Count>0)
                a = nyomtatas_arlista_sorter_comboBox.SelectedIndex;
            nyomtatas_arlista_sorter_comboBox.Items.Clear();
            nyomtatas_arlista_sorter_comboBox.Items.Add(new CsomagSorterArukod());
            nyomtatas_arlista_sorter_comboBox.Items.Add(new CsomagSorterNev());
            nyomtatas_arlista_sorter_comboBox.Items.Add(new CsomagSorterSzin());
            if(a!=(-1))
                nyomtatas_arlista_sorter_comboBox.SelectedIndex=a;
            else
                nyomtatas_arlista_sorter_comboBox.SelectedIndex = 1;

            // DataTable.Select treats the trailing * as a wildcard, so warehouses whose code
            // starts with "30" are left out.
            foreach (DataRow dr in db.dataSet.Tables["raktarak"].Select("raktarkod NOT LIKE '30*'"))
            {
                cb_nyomtatas_bizlista.Items.Add(new Raktar().Load(db, dr["raktarkod"].ToString()));
            }
            // Goes back Day-1 days to the first of the month. On the 17th, AddDays(-16) gives the
            // 1st.
            dtp_nyomtatas_biz_tol.Value = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
            // Adds the days left in the month. In a 30-day month on the 17th, this adds 13 and
            // gives the 30th.
            dtp_nyomtatas_biz_ig.Value = DateTime.Today.AddDays(DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month) - DateTime.Today.Day);

            dateTimePicker_osszesito.Value = DateTime.Today;
            set_nyomtatas();
        }
        /// <summary>
        /// Makes a new doc and a new pp on every call, so each report starts with no stale
        /// handlers. Callers run this first and then change Landscape and prepare nyomtato before
        /// pp.Show. Margins are in hundredths of an inch.
        /// </summary>
        public void set_nyomtatas()
        {
            doc = new PrintDocument();
            doc.PrintPage += new PrintPageEventHandler(Print);
            doc.DefaultPageSettings.Landscape = true;
            doc.DefaultPageSettings.Margins.Bottom = 70;
            doc.DefaultPageSettings.Margins.Top = 100;
            doc.DefaultPageSettings.Margins.Left = 25;
            doc.DefaultPageSettings.Margins.Right = 25;
            ps.Document = doc;
            pp = new PrintPreviewDialog();
            pp.Document = doc;
            pp.PrintPreviewControl.Zoom = 1;
            pp.PrintPreviewControl.Columns = 2;
            pp.PrintPreviewControl.Rows = 1;
            pp.Height = 750;
            pp.Width = 1200;
            pp.Shown += new EventHandler(pp_Shown);
        }

        /// <summary>
        /// Moves whichever preview dialog raised Shown to the screen's top-left corner and brings
        /// it to the front. It is attached to both pp and ppp.
        /// </summary>
        void pp_Shown(object sender, EventArgs e)
        {
            Form shown = (Form)sender;
            shown.Left = 0;
            shown.Top = 0;
            shown.Activate();
            shown.BringToFront();
        }
        /// <summary>
        /// Price-list report. set_nyomtatas must run before the portrait override, because it
        /// creates the doc being changed.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            nyomtato = new Nyomtato();
            set_nyomtatas();

            doc.DefaultPageSettings.Landscape = false;
            nyomtato.allBlack = checkBox_print_allblack.Checked;
            // The combo's items are the Csomag sorters added in reset_nyomtatas, which is why the
            // cast to IComparer<Csomag> holds.
            nyomtato.PrepArlista(db, (IComparer<Csomag>)nyomtatas_arlista_sorter_comboBox.SelectedItem,nyomtatas_csakEnergy_checkBox.Checked);

            // Show is non-modal, so the preview stays open while the form remains usable.
            pp.Show();
        }

        /// <summary>
        /// Draws with whichever Nyomtato the last report button prepared, passing the help label
        /// and the chosen font nyf.
        /// </summary>
        public void Print(object sender, PrintPageEventArgs e)
        {
            nyomtato.Print(e, nyomtatas_helplabel, nyf);
        }

        /// <summary>
        /// Daily report for the date picked in the summary, with the same date as both start and
        /// end.
        /// </summary>
        private void nyomtat_napi_Click(object sender, EventArgs e)
        {
            set_nyomtatas();

            doc.DefaultPageSettings.Landscape = true;

            nyomtato = new Nyomtato();
            nyomtato.allBlack = checkBox_print_allblack.Checked;
            nyomtato.allProducts = Checkbox_allproduct.Checked;

            // The user is taken from a summary row coloured LightSeaGreen; the total row is
            // skipped because it has no LoginInfo Tag. With several such rows the last wins, and
            // with none, user is left unset.
            foreach (ListViewItem item in listView_osszesito.Items)
            {
                if (item.ForeColor == Color.LightSeaGreen && item.Text != "Összesen")
                    nyomtato.user = (LoginInfo)item.Tag;
            }

            nyomtato.PrepBiz(db, dateTimePicker_osszesito.Value, dateTimePicker_osszesito.Value, new Raktar().Load(db, "3041"));
            
            pp.Show();
        }

        /// <summary>
        /// set_nyomtatas runs before the selection check, so doc and pp are replaced even when the
        /// method returns early.
        /// </summary>
        private void nyomtat_biz_Click(object sender, EventArgs e)
        {
            set_nyomtatas();

            doc.DefaultPageSettings.Landscape = true;

            if (cb_nyomtatas_bizlista.SelectedItem == null)
            {
                MessageBox.Show("Válassz bizományost először!");
                return;
            }
            nyomtato = new Nyomtato();
            nyomtato.allBlack = checkBox_print_allblack.Checked;
            nyomtato.allProducts = false;
            nyomtato.PrepBiz(db, dtp_nyomtatas_biz_tol.Value, dtp_nyomtatas_biz_ig.Value, (Raktar)cb_nyomtatas_bizlista.SelectedItem);
            pp.Show();
        }

        private void nyomtat_leltar_Click(object sender, EventArgs e)
        {
            set_nyomtatas();
            // Everyone must pass DemandMinVezeto.
            if(!DemandMinVezeto())
            {
                MessageBox.Show("Ehhez nincsen jogosultságod!");
                return;
            }
            // The watcher window is shown and refreshed by hand because PrepLeltar runs on the UI
            // thread and blocks painting until it returns.
            Processwatcher pw= new Processwatcher(this);
            doc.DefaultPageSettings.Landscape = true;
            nyomtato = new Nyomtato();
            nyomtato.pw=pw;
            pw.Show();
            pw.Refresh();

            nyomtato.allBlack = checkBox_print_allblack.Checked;
            if (checkBox_leltar_time.Checked)
                nyomtato.PrepLeltar(db, dtp_leltar_ig.Value, user, true);
            else
                nyomtato.PrepLeltar(db, dtp_leltar_ig.Value, user,false);
            pw.Close();
            pp.Show();
        }

        /// <summary>
        /// Because fd.Font is preset to nyf, a cancelled dialog leaves the font unchanged.
        /// </summary>
        private void button_font_Click(object sender, EventArgs e)
        {
            fd.Font = nyf;
            fd.ShowDialog();
            nyf = fd.Font;
            nyomtatas_fontminta_label.Font = nyf;
        }

        /// <summary>
        /// Expiry report for customers whose homeclub equals the code of the warehouse chosen in
        /// comboBox_homeclub, sorted with VasarloSorter, portrait.
        /// </summary>
        private void button_lejaratnyomtatas_Click(object sender, EventArgs e)
        {
            set_nyomtatas();

            nyomtato = new Nyomtato();

            doc.DefaultPageSettings.Landscape = false;
            nyomtato.allBlack = checkBox_print_allblack.Checked;
            List<Vasarlo> vasarlok = new List<Vasarlo>();
            foreach (DataRow dr in db.dataSet.Tables["vasarlo"].Rows)
            {
                if (dr["homeclub"].ToString() == ((Raktar)comboBox_homeclub.SelectedItem).raktarkod)
                    vasarlok.Add(new Vasarlo().Load(db, dr["kod"].ToString()));
            }
            vasarlok.Sort(new VasarloSorter());
            nyomtato.PrepLejarat(db, vasarlok);

            pp.Show();
        }

        private void button6_Click_1(object sender, EventArgs e)
        {
            Számlázni s = new Számlázni(db);
            s.Show();
        }

        /// <summary>
        /// Builds a price-correction menu with two submenus: one from price-list rows with ervenyes
        /// '8' and one from rows with ervenyes '9'. Each item's Tag holds its own Csomag for
        /// Arkorrekcio.
        /// </summary>
        private void label31_MouseDown(object sender, MouseEventArgs e)
        {
            ContextMenu cm = new ContextMenu();
            MenuItem topitem = new MenuItem("Többet fizet");
            Csomag cs;
            MenuItem mi;
            foreach (DataRow dr in db.dataSet.Tables["arlista"].Select("ervenyes = '8'"))
            {
                cs = new Csomag().Load(db, dr["csomagkod"].ToString());
                if (cs.csomagnev == "Belépés")
                {
                    // For "Belépés" and "Újítás", two items with preset amounts are built instead
                    // of one.
                    mi = new MenuItem(cs.csomagnev + " Sima (Csöpp+Pentagram + 1000 = 7000)", new EventHandler(this.Arkorrekcio));
                    cs.mennyiseg = 1000;
                    mi.Tag = cs;
                    topitem.MenuItems.Add(mi);
                    mi = new MenuItem(cs.csomagnev + " Tanácsadó (Csöpp+Krém+Pentagram + 2100 = 11000)", new EventHandler(this.Arkorrekcio));
                    // Reloading gives the second item its own Csomag. Reusing the first object
                    // would overwrite the 1000 already tagged on the first item with 2100.
                    cs = new Csomag().Load(db, dr["csomagkod"].ToString());
                    cs.mennyiseg = 2100;
                    mi.Tag = cs;
                    topitem.MenuItems.Add(mi);
                }
                else if (cs.csomagnev == "Újítás")
                {
                    mi = new MenuItem(cs.csomagnev + " Sima (Csöpp + 600 = 6000)", new EventHandler(this.Arkorrekcio));
                    cs.mennyiseg = 600;
                    mi.Tag = cs;
                    topitem.MenuItems.Add(mi);
                    mi = new MenuItem(cs.csomagnev + " Tanácsadó (Csöpp + 2600 = 8000)", new EventHandler(this.Arkorrekcio));
                    cs = new Csomag().Load(db, dr["csomagkod"].ToString());
                    cs.mennyiseg = 2600;
                    mi.Tag = cs;
                    topitem.MenuItems.Add(mi);
                }
                else if (cs.csomagnev != "Postaköltség" && cs.csomagnev!="Csomagolás")
                {
                    mi = new MenuItem(cs.csomagnev, new EventHandler(this.Arkorrekcio));
                    mi.Tag = cs;
                    topitem.MenuItems.Add(mi);
                }
            }
            cm.MenuItems.Add(topitem);
            topitem = new MenuItem("Kevesebbet fizet");
            // Every row with ervenyes '9' gets an item, with no exceptions.
            foreach (DataRow dr in db.dataSet.Tables["arlista"].Select("ervenyes = '9'"))
            {
                cs = new Csomag().Load(db, dr["csomagkod"].ToString());
                mi = new MenuItem(cs.csomagnev, new EventHandler(this.Arkorrekcio));
                mi.Tag = cs;
                topitem.MenuItems.Add(mi);
            }
            cm.MenuItems.Add(topitem);
            cm.Show((Control)sender, new Point(e.X, e.Y));
        }

        /// <summary>
        /// Adds the chosen correction to the sale cart unless the current movement is read-only. A
        /// preset amount is used directly. An amount of 0 asks the Arkorrekcio dialog, whose Tag
        /// holds the amount, and cancelling it leaves everything unchanged.
        /// </summary>
        private void Arkorrekcio(object sender, EventArgs e)
        {
            if (mozgas.ReadOnly())
                return;
            Csomag c = (Csomag)((MenuItem)sender).Tag;
            if (c.mennyiseg == 0)
            {
                Arkorrekcio ak = new Arkorrekcio(c);
                if (ak.ShowDialog() == DialogResult.OK)
                    kosar.Inc(c, (int)ak.Tag);
                else
                    return;
            }
            else
                kosar.Inc(c, c.mennyiseg);
            // After the cart changes, promotions are rechecked, and on the postal tab postage is
            // recalculated before the views, total and weight are refilled.
            CheckActualAkcio();
            if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes))
                kosar.posta(db, true);
            kosar.FillListView(listV_eladas_kosar);
            label_eladas_total.Text = kosar.TotalValueToString();
            numericUpDown_suly.Value = kosar.Suly;
            ArlistaQuickRefresh();
            numericUpDown_mennyi.Focus();
        }

        /// <summary>
        /// Shows a tooltip with the hovered movement's creator, name, contents and total. Moving
        /// with the right button held is handled as a mouse-down instead.
        /// </summary>
        private void listV_eladas_mozgasok_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                listV_eladas_mozgasok_MouseDown(sender, e);
                return;
            }
            if (listV_eladas_mozgasok.GetItemAt(e.X, e.Y) == null)
            {
                // Over empty space, the tooltip is disposed and replaced, which hides it.
                t.Dispose();
                t = new ToolTip();
                return;
            }
            // An exact type check, so items of a ListViewItem subclass get no tooltip.
            if (listV_eladas_mozgasok.GetItemAt(e.X, e.Y).GetType() != typeof(ListViewItem))
                return;
            // Rebuilds at most once per 200 ms. For example, after a refresh at .100, a move at
            // .250 is ignored and a move at .350 rebuilds.
            if (DateTime.Now.AddMilliseconds(-200) > lastrefreshed)
            {
                Mozgas mo = (Mozgas)listV_eladas_mozgasok.GetItemAt(e.X, e.Y).Tag;
                StringBuilder sb = new StringBuilder();
                sb.Append("Csinálta: " + mo.creator.realnev + Environment.NewLine);
                sb.Append("Név:" + mo.Nev() + Environment.NewLine);
                sb.Append("Tartalom:" + Environment.NewLine);
                foreach (Csomag c in mo.kosar.kosar)
                {
                    sb.Append(c.ToString() + Environment.NewLine);
                }
                sb.Append("Összesen: " + mo.kosar.TotalValueToString());
                t.SetToolTip(listV_eladas_mozgasok, sb.ToString());
                lastrefreshed = DateTime.Now;
            }
        } 
        /// <summary>
        /// Adds the amounts to the entry with the same usernev, or appends a new entry when there
        /// is none. For example, 5000 then 2000 for one user gives bevetel 7000.
        /// </summary>
        private void AddBevetel(List<Osszesito> l,LoginInfo li,int bevetel, int korrekcio)
        {
            bool uj = true;
            foreach (Osszesito o in l)
            {
                if (o.li.usernev == li.usernev)
                {
                    o.bevetel += bevetel;
                    o.korrekcio += korrekcio;
                    uj = false;
                }
            }
            if (uj)
            {
                Osszesito o = new Osszesito(li);
                o.bevetel = bevetel;
                o.korrekcio = korrekcio;
                l.Add(o);
            }
        }

        /// <summary>
        /// Builds the per-user daily summary: name, income, correction and their sum, plus a final
        /// total row.
        /// </summary>
        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            List<Mozgas> mozgasok = new Listak().LoadNapiMozgasok(db, dateTimePicker_osszesito.Value, dateTimePicker_osszesito.Value,true);
            List<Osszesito> osszesitok = new List<Osszesito>();
            foreach (Mozgas mo in mozgasok)
            {
                // The type is tested first because paid-post records also have raktarba "3042".
                // Without this branch, they would fall into the income branch below.
                if (mo.tipus == "Posta fizetve")
                {
                    AddBevetel(osszesitok, mo.creator, 0, mo.kosar.TotalValue());
                }
                else if (mo.raktarba == "3042")
                {
                    AddBevetel(osszesitok, mo.creator, mo.kosar.TotalReal(),mo.kosar.TotalArkorrekcio());
                }
                else if (mo.raktarba == "3043")
                {
                    // Movements into "3043" add their SendValue to corrections only; movements
                    // matching none of the branches are ignored.
                    AddBevetel(osszesitok, mo.creator, 0, mo.kosar.SendValue());
                }
            }
            listView_osszesito.Items.Clear();
            int osszbevetel = 0;
            int osszkorrekcio = 0;
            Kosar k = new Kosar();
            foreach (Osszesito o in osszesitok)
            {
                osszbevetel += o.bevetel;
                osszkorrekcio += o.korrekcio;
                ListViewItem lvi = new ListViewItem(new string[] { o.li.realnev, k.FormatValue(o.bevetel), k.FormatValue(o.korrekcio), k.FormatValue(o.bevetel + o.korrekcio) });
                // Tag keeps the LoginInfo that nyomtat_napi reads from the highlighted row.
                lvi.Tag = o.li;
                listView_osszesito.Items.Add(lvi);
            }
            // The total row has no Tag and the text "Összesen", which nyomtat_napi uses to skip
            // it.
            listView_osszesito.Items.Add(new ListViewItem(new string[] { "Összesen", k.FormatValue(osszbevetel), k.FormatValue(osszkorrekcio), k.FormatValue(osszbevetel + osszkorrekcio) }));
        } 
        /// <summary>
        /// Hides this form while the modal data editor is open and shows it again afterwards.
        /// </summary>
        private void toolStripMenuItem3_Click_1(object sender, EventArgs e)
        {
            DataEditor de = new DataEditor(db);
            this.Visible = false;
            de.ShowDialog();
            this.Visible = true;
        }

        private void toolStripMenuItem2_Click_1(object sender, EventArgs e)
        {
            // Shows the result of the culture-sensitive string comparison, which is negative here.
            MessageBox.Show(("a".CompareTo("b")).ToString());
        }

        private void testingToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (!DemandAdmin())
            {
                MessageBox.Show("Ehhez nincsen jogosultságod!");
            }
        }

        /// <summary>
        /// With goods in the cart on the stock-movement tab, asks before closing. OK runs
        /// button1_Click and still cancels the close if the cart is not empty afterwards; any other
        /// answer cancels.
        /// </summary>
        private void User1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (tabControl_main.SelectedTab.Equals(tabPage_arumozgas) && kosar.kosar.Count!=0)
            {
                CloseProtect cp = new CloseProtect(this);
                cp.Tag = this;
                if (cp.ShowDialog() == DialogResult.OK)
                {
                    button1_Click(sender, EventArgs.Empty);
                    if(kosar.kosar.Count!=0)
                        e.Cancel = true;
                }
                else
                    e.Cancel = true;
            }
            // Runs even when the close was cancelled above, unless noupdate is set.
            if (!noupdate)
                db.UpdateAllWT_WForcedUpload();
        }

        /// <summary>
        /// Opens the postal-return overview modally, for admins only.
        /// </summary>
        private void button_posta_vissza_attekintes_Click(object sender, EventArgs e)
        {
            if (!DemandAdmin())
            {
                MessageBox.Show("Ehhez nincsen jogosultságod!");
                return;
            }
            PostaVisszaAttekinto pva = new PostaVisszaAttekinto(db);
            pva.ShowDialog();
        }

        /// <summary>
        /// Opens the debt overview modally, for admins only.
        /// </summary>
        private void button_tartozas_Click(object sender, EventArgs e)
        {
            if (!DemandAdmin())
            {
                MessageBox.Show("Ehhez nincsen jogosultságod!");
                return;
            }
            Tartozas_attekintes ta = new Tartozas_attekintes(db);
            ta.ShowDialog();
        }
    }
}
