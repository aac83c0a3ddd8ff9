/*
 * Drives the application's modal dialogs: those the main window opens while editing, closing or
 * applying price corrections, and standalone forms for ordering, buyer editing, exchange rates,
 * table editing and screenshot notes. Main-window fixtures come from FoablakTests' private
 * helpers, reached by reflection through F. Valasz answers any modal box that opens during an
 * action by clicking the button with the given caption. Tests that check persistence wait on the
 * database with Seged.Var and reopen cucc.db, so their asserts read what was written rather than
 * rows held in memory.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    public class DialogTests
    {
        // A FoablakTests segédei (Bolt: két termék 10-10 db-bal a polcon; Kosarba; Lap; Ment).
        static object F(string nev, params object[] a)
        {
            // Looks the helper up by name as a non-public static method and passes the arguments
            // as an object array. A misspelled name makes GetMethod return null, and the Invoke
            // call then throws.
            return typeof(FoablakTests).GetMethod(nev, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, a);
        }

        // Futtatja a munkát; a közben nyíló modális ablakban a megadott feliratú gombra kattint.
        static void Valasz(string gomb, Action munka)
        {
            // The handler is active only inside the using block, so modal boxes opened after munka
            // returns are not answered. First throws if no button has that caption.
            using (Seged.Valaszolo(f => f.Controls.OfType<Button>().First(b => b.Text == gomb).PerformClick()))
                munka();
        }

        static string Kosar(User1 w)
        {
            // Builds a comparable snapshot of the cart list: the item texts joined with "|", or an
            // empty string for an empty cart.
            return string.Join("|", Seged.Mezo<ListView>(w, "listV_eladas_kosar").Items.Cast<ListViewItem>().Select(x => x.Text));
        }

        [Fact]
        public void Mentetlen_kosarnal_a_kerdes_valaszai_szerint_jar_el()
        {
            // Saves a purchase and builds the context menu for that saved movement. It then puts
            // an unsaved item into the cart, so editing the saved movement has to ask what to do
            // with the current cart.
            User1 w = (User1)F("Bolt");
            F("Lap", w, "tabPage_vasarlas");
            F("Kosarba", w, "Csepp", 2);
            Seged.Mezo<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Nagy Éva";
            F("Ment", w);
            ContextMenu c = new ContextMenu();
            Seged.Hiv(w, "ContextMenu_add_defaults", c, Seged.Mezo<ListView>(w, "listV_eladas_mozgasok").Items[0].Tag);
            F("Kosarba", w, "Krem", 1);
            string kosar = Kosar(w);
            // Cancel keeps the current cart untouched. No discards it and loads the saved
            // movement, whose cart starts with the 2 units. The last step leaves the movement tab
            // with a buyer set and chooses save-and-continue, which must not cancel the tab change
            // and must leave the cart empty.
            Valasz("Mégse", () => Seged.Hiv(w, "javitas", c.MenuItems[0], EventArgs.Empty));
            Assert.Equal(kosar, Kosar(w));
            Valasz("Nem", () => Seged.Hiv(w, "javitas", c.MenuItems[0], EventArgs.Empty));
            Assert.StartsWith("2 x Csepp", Kosar(w));
            Seged.Mezo<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Nagy Éva";
            TabControlCancelEventArgs e = new TabControlCancelEventArgs(Seged.Mezo<TabPage>(w, "tabPage_arumozgas"), 0, false, TabControlAction.Deselecting);
            Valasz("Mentés és tovább", () => Seged.Hiv(w, "tabControl_main_Deselecting", null, e));
            Assert.False(e.Cancel);
            Assert.Equal("", Kosar(w));
        }

        [Fact]
        public void Bezaraskor_teli_kosarnal_megse_nyitva_hagy_mentes_utan_bezar()
        {
            // With items in the cart, Cancel in the closing question sets e.Cancel and keeps the
            // cart. Once a buyer is set, save-and-exit lets the form close and stores exactly one
            // purchase.
            User1 w = (User1)F("Bolt");
            F("Lap", w, "tabPage_vasarlas");
            F("Kosarba", w, "Csepp", 2);
            FormClosingEventArgs e = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Valasz("Mégse", () => Seged.Hiv(w, "User1_FormClosing", null, e));
            Assert.True(e.Cancel);
            Assert.StartsWith("2 x Csepp", Kosar(w));
            Seged.Mezo<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Nagy Éva";
            e = new FormClosingEventArgs(CloseReason.UserClosing, false);
            Valasz("Mentés és kilépés", () => Seged.Hiv(w, "User1_FormClosing", null, e));
            Assert.False(e.Cancel);
            Assert.Single(w.db.dataSet.Tables["mozgasok"].Select("tipus = 'Vásárlás'"));
        }

        [Fact]
        public void Osszeg_nelkuli_arkorrekcio_megse_utan_a_kosar_marad()
        {
            User1 w = (User1)F("Bolt");
            F("Kosarba", w, "Csepp", 1);
            string kosar = Kosar(w);
            MenuItem mi = new MenuItem("Kedvezmény");
            // The first cost item gets quantity 0, so no amount is given and a dialog opens;
            // cancelling it must leave the cart text unchanged.
            mi.Tag = new Arlista().load_all(w.db).koltsegek.First();
            ((Csomag)mi.Tag).mennyiseg = 0;
            Valasz("Mégse", () => Seged.Hiv(w, "Arkorrekcio", mi, EventArgs.Empty));
            Assert.Equal(kosar, Kosar(w));
        }

        [Fact]
        public void Sajat_arusorrend_elmentodik_a_rendezesek_koze_kerul_es_rendezi_az_arlistat()
        {
            User1 w = (User1)F("Bolt");
            // db and mainform are set before Show. After the second product is moved up and the
            // order is saved under a name, the main window's sorter combo shows that name and its
            // price list starts with the moved item.
            CustomOrder co = new CustomOrder();
            co.db = w.db;
            co.mainform = w;
            co.Show();
            ListView lv = Seged.Mezo<ListView>(co, "listView_aruk");
            Assert.Equal("Csepp|Krem", string.Join("|", lv.Items.Cast<ListViewItem>().Select(x => x.Text)));
            lv.Items[1].Selected = true;
            Seged.Hiv(co, "button_fel_Click", null, EventArgs.Empty);
            Seged.Mezo<TextBox>(co, "textBox_nev").Text = "Pult";
            Seged.Hiv(co, "button_ment_Click", null, EventArgs.Empty);
            Assert.Equal("Pult", Seged.Mezo<ComboBox>(w, "eladas_arlista_sorter_comboBox").SelectedItem.ToString());
            Assert.Contains("Krem", Seged.Mezo<ListView>(w, "listV_eladas_aruk").Items[0].Text);
        }

        [Fact]
        public void Uj_vasarlo_postacimmel_es_klubbal_mentodik_es_a_posta_keresesbol_megtalalhato()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Vasarlo v = new Vasarlo();
            v.posta.varos = "Szeged";
            // Only the city is preset on the buyer; name, address and card expiry come from the
            // text boxes. The saved buyer is found again from a reopened database through its
            // postal row, and its homeclub is expected to be 3040. ve.Tag holds the saved Vasarlo,
            // whose kod must match.
            VasarloEdit ve = new VasarloEdit(db, v);
            Seged.Mezo<TextBox>(ve, "textBox_nev").Text = "Kiss Anna";
            Seged.Mezo<TextBox>(ve, "textBox_cim").Text = "Fő utca 1.";
            Seged.Mezo<TextBox>(ve, "textBox_lejar").Text = "2030.05";
            Seged.Hiv(ve, "button_ok_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, ve.DialogResult);
            Seged.Var(db);
            db = new OleDbAdatbazis("cucc.db");
            DataRow p = db.dataSet.Tables["posta"].Select("varos = 'Szeged'")[0];
            Vasarlo talalt = new Postainfo().Load(db, p["kod"].ToString()).vasarlo(db);
            Assert.Equal("Kiss Anna", talalt.nev);
            Assert.Equal("Fő utca 1.", talalt.posta.cim);
            Assert.Equal("3040", talalt.homeclub.raktarkod);
            Assert.Equal(((Vasarlo)ve.Tag).kod, talalt.kod);
        }

        [Fact]
        public void Nev_es_kartyaszam_nelkuli_vasarlo_nem_mentodik()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Vasarlo v = new Vasarlo();
            v.posta.cim = "Fő utca 1.";
            VasarloEdit ve = new VasarloEdit(db, v);
            // With an address but no name or card number, OK is refused. The dialog result stays
            // None, neither the vasarlo nor the posta table gets a row, and the buyer keeps an
            // empty kod.
            Seged.Hiv(ve, "button_ok_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.None, ve.DialogResult);
            Assert.Equal(0, db.dataSet.Tables["vasarlo"].Rows.Count);
            Assert.Equal(0, db.dataSet.Tables["posta"].Rows.Count);
            Assert.Equal("", v.kod);
        }

        [Fact]
        public void Arkorrekcio_a_beirt_osszeget_adja()
        {
            Csomag cs = new Csomag();
            cs.csomagnev = "Kedvezmény";
            Arkorrekcio ak = new Arkorrekcio(cs);
            // The dialog returns the typed amount as an int in Tag, together with DialogResult.OK.
            Seged.Mezo<NumericUpDown>(ak, "numericUpDown_osszeg").Value = 750;
            Seged.Hiv(ak, "button_ok_Click", null, EventArgs.Empty);
            Assert.Equal(DialogResult.OK, ak.DialogResult);
            Assert.Equal(750, (int)ak.Tag);
        }

        [Fact]
        public void Euro_arfolyam_ujrainditas_utan_is_megvan_es_a_visszajaro_azzal_szamol()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Euro eu = new Euro(db);
            // Worked case: at a rate of 400, 4500 in change is 4500 / 400 = 11.25 euros, shown
            // with the current culture's decimal separator. The rate is read back from a reopened
            // database, so it survives a restart, and the label starts with the breakdown from
            // PenzValto.
            Seged.Mezo<TextBox>(eu, "textBox_arfolyam").Text = "400";
            Seged.Hiv(eu, "button_ok_Click", null, EventArgs.Empty);
            Seged.Var(db);
            db = new OleDbAdatbazis("cucc.db");
            Assert.Equal("400", Seged.Mezo<TextBox>(new Euro(db), "textBox_arfolyam").Text);
            string s = new Visszajáró(db, 4500).Controls[0].Text;
            Assert.StartsWith(new PenzValto(4500).Visszajaro(), s);
            Assert.EndsWith("11" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + "25 €", s);
        }

        [Fact]
        public void Adatszerkeszto_a_modositott_sort_elmenti()
        {
            OleDbAdatbazis db = Seged.UjDb();
            DataEditor de = new DataEditor(db);
            de.Show();
            // Choosing the config table binds the grid to it, and row 0's ertek cell is then
            // edited through the grid before any rows are added.
            Seged.Mezo<ComboBox>(de, "comboBox_tabla").SelectedItem = "config";
            DataGridView racs = Seged.Mezo<DataGridView>(de, "dataGridView1");
            int sorok = db.dataSet.Tables["config"].Rows.Count;
            racs.Rows[0].Cells["ertek"].Value = "módosítva";
            // Egy kitöltött új sor, majd egy üres, amit a rács magától vesz fel (Mono: a kurzor az új soron át).
            CurrencyManager cm = (CurrencyManager)de.BindingContext[racs.DataSource];
            cm.AddNew();
            ((DataRowView)cm.Current)["nev"] = "új";
            cm.AddNew();
            // After saving and reopening the database the edit is kept and the row count grows by
            // exactly one. Only the filled new row is stored; the trailing empty row is not.
            Seged.Hiv(de, "button_ment_Click", null, EventArgs.Empty);
            de.Close();
            Seged.Var(db);
            DataTable config = new OleDbAdatbazis("cucc.db").dataSet.Tables["config"];
            Assert.Equal("módosítva", config.Rows[0]["ertek"]);
            Assert.Equal(sorok + 1, config.Rows.Count);
            Assert.Single(config.Select("nev = 'új'"));
        }

        [Fact]
        public void Kepernyokep_megjegyzese_a_kepppel_mentodik_listazhato_es_kezeltnek_jelolheto()
        {
            // Runs in a fresh directory because the form saves into a relative pics folder, which
            // the test creates first.
            Environment.CurrentDirectory = Seged.UjMappa();
            Directory.CreateDirectory("pics");
            Fenykep f = new Fenykep("Teszt Elek", new Bitmap(40, 30));
            Seged.Mezo<TextBox>(f, "textBox_comment").Text = "Nem nyomtat";
            Seged.Mezo<CheckBox>(f, "checkBox_hiba").Checked = true;
            // OK writes one jpg into pics, along with a note holding the comment and the fail
            // flag, which Noteview later lists.
            Seged.Hiv(f, "button_ok_Click", null, EventArgs.Empty);
            Assert.Single(Directory.GetFiles("pics", "*.jpg"));

            Noteview nv = new Noteview();
            nv.Show();
            ListView lv = Seged.Mezo<ListView>(nv, "listView_notes");
            Assert.Single(lv.Items);
            lv.Items[0].Selected = true;
            // The selection handler is called by hand and must fill the comment box and load the
            // picture for the selected note.
            Seged.Hiv(nv, "listView_notes_SelectedIndexChanged", null, EventArgs.Empty);
            Assert.Equal("Nem nyomtat", Seged.Mezo<TextBox>(nv, "textBox_comment").Text);
            Assert.NotNull(Seged.Mezo<PictureBox>(nv, "pictureBox1").Image);
            Seged.Hiv(nv, "button_kezelve_Click", null, EventArgs.Empty);
            nv.Close();
            // Notes are read back from pics/notes as a List<Note>. After the note is marked
            // handled, Handeled and Fail are set, Urgent is clear, and the user name is the one
            // passed to Fenykep.
            Note n = ((System.Collections.Generic.List<Note>)new DataUpdater().Load(Path.Combine("pics", "notes")))[0];
            Assert.True(n.Handeled && n.Fail && !n.Urgent);
            Assert.Equal("Teszt Elek", n.UserName);
        }
    }
}
