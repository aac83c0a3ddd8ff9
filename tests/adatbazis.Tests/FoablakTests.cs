/*
 * Runs whole workflows through the main window User1 by setting its private controls and calling
 * its private event handlers by reflection. Results are checked through stock from Kosar.KeszletCs
 * and through the window's lists and labels. Most facts start from Bolt, which creates two
 * products through the product editor and books 10 of each into 3041 as opening stock; later
 * figures rely on that amount. Helpers choose a tab, click products into the cart at a given
 * quantity and save. Uzenetek captures and cancels any modal box an action opens, so missing-input
 * checks can be asserted by their message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    /// <summary>
    /// A főablak munkái a saját kezelőin át (DISPLAY kell hozzájuk).
    /// </summary>
    public class FoablakTests
    {
        static T M<T>(User1 w, string nev) { return Seged.Mezo<T>(w, nev); }

        /// <summary>Futtatja a munkát; a közben nyíló modális ablakokat bezárja, a szövegüket visszaadja.</summary>
        static List<string> Uzenetek(Action munka)
        {
            // Each form reaching the handler adds its type name to the shared list and is
            // dismissed with Cancel, which answers any question as cancelled.
            using (Seged.Valaszolo(f => { Seged.Uzenetek.Add(f.GetType().Name); f.DialogResult = DialogResult.Cancel; }))
                munka();
            return new List<string>(Seged.Uzenetek);
        }

        static void Termek(User1 w, string kod, string nev, object ar)
        {
            // The seven fields are filled in order from the two arrays, giving every product
            // weight 100, min 1, max 9 and 6 per box. ar is an object so that a non-numeric price
            // can be typed to test validation.
            string[] mezok = { "kod", "nev", "price", "suly", "min", "max", "doboz" };
            string[] ertekek = { kod, nev, ar.ToString(), "100", "1", "9", "6" };
            for (int i = 0; i < 7; i++) M<TextBox>(w, "textBox_aru_szerk_" + mezok[i]).Text = ertekek[i];
            M<RadioButton>(w, "radio_aruszerk_nem").Checked = true;
            Seged.Hiv(w, "button1_Click_1", null, EventArgs.Empty);
        }

        /// <summary>A raktár készlete a termékből.</summary>
        static int Db(User1 w, string raktar, string nev)
        {
            // Queries KeszletCs over the full date range. A product absent from the result counts
            // as 0, so an emptied warehouse reads 0 instead of failing.
            Csomag c = new Kosar(true).KeszletCs(w.db, raktar, DateTime.MinValue, DateTime.MaxValue, true).FirstOrDefault(x => x.csomagnev == nev);
            return c == null ? 0 : c.mennyiseg;
        }

        static void Lap(User1 w, string lap)
        {
            TabControl tc = M<TabControl>(w, "tabControl_arumozgas");
            tc.Handle.ToString(); // Monón ablak nélkül nem jön SelectedIndexChanged
            tc.SelectedTab = M<TabPage>(w, lap);
        }

        /// <summary>Kattintás az árlista egy sorára a megadott darabszámmal.</summary>
        static void Kosarba(User1 w, string nev, int db)
        {
            M<NumericUpDown>(w, "numericUpDown_mennyi").Value = db;
            ListViewItem li = M<ListView>(w, "listV_eladas_aruk").Items.Cast<ListViewItem>().First(x => ((Csomag)x.Tag).csomagnev == nev);
            // The quantity box is set first because the click adds that many. The click point is
            // offset 5 and 3 pixels into the row's bounds so that it falls inside that row.
            Seged.Hiv(w, "listV_eladas_arlista_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, li.Bounds.X + 5, li.Bounds.Y + 3, 0));
        }

        static void Ment(User1 w) { Seged.Hiv(w, "button1_Click", null, EventArgs.Empty); }

        static void Valaszt(User1 w, string combo, string raktarkod)
        {
            ComboBox c = M<ComboBox>(w, combo);
            // Picks the Raktar item by its code; First throws if the combo does not list it.
            c.SelectedItem = c.Items.Cast<Raktar>().First(r => r.raktarkod == raktarkod);
        }

        /// <summary>Két termék, a polcon 10-10 darab nyitó készlettel.</summary>
        static User1 Bolt()
        {
            // Bolt ends with 10 Csepp and 10 Krem in 3041 and an empty cart, the state the
            // workflow tests assume.
            User1 w = Seged.Ablak("admin");
            Termek(w, "100", "Csepp", 2000);
            Termek(w, "200", "Krem", 3500);
            Seged.Hiv(w, "reset_mozgas");
            Lap(w, "tabPage_nyito");
            Valaszt(w, "comboBox_nyito_raktarak", "3041");
            Kosarba(w, "Csepp", 10);
            Kosarba(w, "Krem", 10);
            Ment(w);
            return w;
        }

        [Fact]
        public void Vasarlas_vevo_nelkul_nem_ment_vevovel_a_polcrol_az_eladottba_visz()
        {
            // Worked case: after 2 go into the cart, the price list shows (8), the 10 on hand
            // minus the cart. Saving without a buyer moves nothing. With a buyer, 3041 keeps 8
            // Csepp and 3042 gets the 1 Krem.
            User1 w = Bolt();
            Assert.Equal(10, Db(w, "3041", "Csepp"));
            Lap(w, "tabPage_vasarlas");
            Kosarba(w, "Csepp", 2);
            Kosarba(w, "Krem", 1);
            Assert.Equal("(8) Csepp", M<ListView>(w, "listV_eladas_aruk").Items.Cast<ListViewItem>().First(x => x.Text.Contains("Csepp")).Text);
            Assert.Equal(new[] { "A Vásárló megadása kötelező!" }, Uzenetek(() => Ment(w)));
            Assert.Equal(0, Db(w, "3042", "Csepp"));
            M<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Kiss Anna";
            Ment(w);
            Assert.Equal(8, Db(w, "3041", "Csepp"));
            Assert.Equal(1, Db(w, "3042", "Krem"));
            ListView mozgasok = M<ListView>(w, "listV_eladas_mozgasok");
            Assert.Single(mozgasok.Items);
            System.Threading.Thread.Sleep(250);
            Rectangle r = mozgasok.Items[0].Bounds;
            // Hovering over the saved movement shows a tooltip that starts with its creator's real
            // name.
            Seged.Hiv(w, "listV_eladas_mozgasok_MouseMove", mozgasok, new MouseEventArgs(MouseButtons.None, 0, r.X + 5, r.Y + 3, 0));
            Assert.StartsWith("Csinálta: Rendszergazda", M<ToolTip>(w, "t").GetToolTip(mozgasok));
            // A darabszám a mezőbe lépéskor 1-re áll vissza, ha a menüben be van kapcsolva.
            M<NumericUpDown>(w, "numericUpDown_mennyi").Value = 5;
            Seged.Hiv(w, "numericUpDown_mennyi_Enter", null, EventArgs.Empty);
            Assert.Equal(1, M<NumericUpDown>(w, "numericUpDown_mennyi").Value);
        }

        static ListView Lv(User1 w, string nev) { return M<ListView>(w, nev); }

        static void Kijelol(User1 w, string lista, string szoveg, string kezelo)
        {
            // Monón a kijelölés csak létrehozott ablakú listában él.
            Lv(w, lista).Handle.ToString();
            // Selects the first item whose text contains szoveg, so an empty szoveg selects the
            // first item.
            ListViewItem li = Lv(w, lista).Items.Cast<ListViewItem>().First(x => x.Text.Contains(szoveg));
            li.Selected = true;
            Seged.Hiv(w, kezelo, null, new MouseEventArgs(MouseButtons.Left, 1, li.Bounds.X + 5, li.Bounds.Y + 3, 0));
        }

        static Vasarlo Vevo(User1 w, string nev, string kartya, string postakod = "")
        {
            // Saves a buyer with the given name, card and postal code and a fixed city straight to
            // the database, without going through the window.
            Vasarlo v = new Vasarlo();
            v.posta.kod = postakod;
            v.nev = nev;
            v.kartyaszam = kartya;
            v.posta.varos = "Gyula";
            v.Save(w.db);
            return v;
        }

        [Fact]
        public void Postakuldes_borítekkal_postakoltseggel_az_utra_majd_kifizetve_az_eladottba()
        {
            User1 w = Bolt();
            Vevo(w, "Kiss Anna", "123");
            Lap(w, "tabPage_postakuldes");
            Kosarba(w, "Csepp", 2);
            Kosarba(w, "Krem", 1);
            // On the postal tab the cart also gets a postage line and an envelope line, and
            // clicking the envelope line removes it.
            List<string> sorok = Lv(w, "listV_eladas_kosar").Items.Cast<ListViewItem>().Select(x => x.Text).ToList();
            Assert.Contains(sorok, x => x.Contains("Postaköltség"));
            string boritek = sorok.First(x => x.Contains("Boríték"));
            Kijelol(w, "listV_eladas_kosar", "Boríték", "listV_eladas_kosar_MouseClick");
            Assert.DoesNotContain(boritek, Lv(w, "listV_eladas_kosar").Items.Cast<ListViewItem>().Select(x => x.Text));
            Assert.Equal(new[] { "A Vásárló megadása kötelező!" }, Uzenetek(() => Ment(w)));
            // A vevő keresése a posta lapon a vásárlás lapot is kitölti.
            ComboBox nev = M<ComboBox>(w, "comboBox_arumozgas_posta_nev");
            nev.Text = "kiss";
            // Typing followed by KeyUp fills the combo with search results. Committing index 1
            // selects a buyer and copies the name and city to the purchase tab.
            Seged.Hiv(w, "comboBox_arumozgas_KeyUp", nev, new KeyEventArgs(Keys.S));
            nev.SelectedIndex = 1;
            Seged.Hiv(w, "comboBox_arumozgas_SelectionChangeCommitted", nev, EventArgs.Empty);
            Assert.Equal("Kiss Anna", M<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text);
            Assert.Equal("Gyula", M<ComboBox>(w, "comboBox_arumozgas_vasarlas_varos").Text);
            // After sending, 2 Csepp sit in 3043 and 3041 has 8. Marking the listed parcel paid
            // moves them from 3043 to 3042.
            Ment(w);
            Assert.Equal(2, Db(w, "3043", "Csepp"));
            Assert.Equal(8, Db(w, "3041", "Csepp"));
            Seged.Hiv(w, "reset_posta_vissza");
            // Clicking a sent parcel moves it out of the sent list, and the paid button then books
            // it.
            Kijelol(w, "postaVissza_elkuldottek_lv", "Kiss Anna", "postaVissza_elkuldottek_lv_MouseClick");
            Assert.Empty(Lv(w, "postaVissza_elkuldottek_lv").Items);
            Seged.Hiv(w, "postaVissza_fizetve_button_Click", null, EventArgs.Empty);
            Assert.Equal(0, Db(w, "3043", "Csepp"));
            Assert.Equal(2, Db(w, "3042", "Csepp"));
            // Egy másik csomagot nem vettek át: vissza a polcra.
            Seged.Hiv(w, "reset_mozgas");
            // Worked case: Krem drops to 10 - 1 - 3 = 6 on the shelf after both sends, and
            // returning the 3 that were not accepted gives 9. Clicking in the selected list moves
            // the parcel back, so the sent list is clicked again before the button.
            Kosarba(w, "Krem", 3);
            nev.Text = "Valaki"; // kiválasztott vevő nélkül: névtelen a listában
            Ment(w);
            Seged.Hiv(w, "reset_posta_vissza");
            Kijelol(w, "postaVissza_elkuldottek_lv", "", "postaVissza_elkuldottek_lv_MouseClick");
            Kijelol(w, "postaVissza_kivalasztottak_lv", "", "postaVissza_kivalasztottak_lv_MouseClick");
            Assert.Empty(Lv(w, "postaVissza_kivalasztottak_lv").Items);
            Kijelol(w, "postaVissza_elkuldottek_lv", "", "postaVissza_elkuldottek_lv_MouseClick");
            Seged.Hiv(w, "postaVissza_nemvettekat_button_Click", null, EventArgs.Empty);
            Assert.Equal(9, Db(w, "3041", "Krem"));
        }

        [Fact]
        public void Bizomanyos_visz_elszamol_visszaru_a_bizomanyos_raktaran_at()
        {
            User1 w = Bolt();
            Lap(w, "tabPage_bizomanyo");
            Kosarba(w, "Csepp", 3);
            Kosarba(w, "Krem", 1);
            // Saving needs a commission warehouse and then one of the three modes; neither error
            // moves any stock.
            Assert.Equal(new[] { "Válassz Bizományost!" }, Uzenetek(() => Ment(w)));
            Valaszt(w, "comboBox_eladas_biz", "62888");
            Assert.Equal(new[] { "Visz / Elszámol / Visszáru?" }, Uzenetek(() => Ment(w)));
            Assert.Equal(0, Db(w, "62888", "Csepp"));
            M<RadioButton>(w, "radioB_visz").Checked = true;
            Ment(w);
            Assert.Equal(3, Db(w, "62888", "Csepp"));
            Assert.Equal(7, Db(w, "3041", "Csepp"));
            // Worked case: 3 Csepp go out, leaving 7 in 3041. Paying for 1 moves it to 3042 and
            // returning 2 puts them back, so 62888 ends at 3 - 1 - 2 = 0 and 3041 at 7 + 2 = 9.
            foreach (string[] lepes in new[] { new[] { "radioB_Fizet", "1" }, new[] { "radioB_visszaru", "2" } })
            {
                Valaszt(w, "comboBox_eladas_biz", "62888");
                M<RadioButton>(w, lepes[0]).Checked = true;
                Kosarba(w, "Csepp", int.Parse(lepes[1]));
                Ment(w);
            }
            Assert.Equal(0, Db(w, "62888", "Csepp"));
            Assert.Equal(1, Db(w, "3042", "Csepp"));
            Assert.Equal(9, Db(w, "3041", "Csepp"));
        }

        [Theory]
        [InlineData("tabPage_beszerzes", "comboBox_source", "Válassz forrást!", "3000", "3040")]
        [InlineData("tabPage_feltoltes", "radio_feltolt_normal", "Honnan hova?", "3040", "3041")]
        [InlineData("tabPage_feltoltes", "radio_feltolt_rev", "Honnan hova?", "3041", "3040")]
        [InlineData("tabPage_szolgalat", null, null, "3041", "30498")]
        [InlineData("tabPage_hiany", "rb_hiany_szekreny", "Hol van a hiány?", "3040", "30499")]
        [InlineData("tabPage_hiany", "rb_hiany_pult", "Hol van a hiány?", "3041", "30499")]
        [InlineData("tabPage_visszaru", null, null, "3041", "3000")]
        public void Raktarmozgas_a_mentes_raktarai_kozott_valasztas_nelkul_semmit(string lap, string valaszto, string hiba, string honnan, string hova)
        {
            // Each row gives the tab, the control that picks the route (null when the tab needs
            // none), the expected first message and the two warehouses. A failed save must not
            // change the target; when the target is 3041, its 10 opening units are subtracted
            // first. Once the route is chosen, 2 Csepp move from source to target, so 3041 as
            // target reads 12 and any other target reads 2, and the cart is emptied.
            User1 w = Bolt();
            int elotte = Db(w, honnan, "Csepp");
            Lap(w, lap);
            Kosarba(w, "Csepp", 2);
            Kosarba(w, "Krem", 1);
            if (hiba != null)
            {
                // Single requires exactly one captured message.
                Assert.StartsWith(hiba, Uzenetek(() => Ment(w)).Single());
                Assert.Equal(0, Db(w, hova, "Csepp") - (hova == "3041" ? 10 : 0));
                // For combo-based routes the source warehouse is picked in the combo; otherwise
                // the given radio button is checked.
                if (valaszto.StartsWith("combo")) Valaszt(w, valaszto, honnan);
                else M<RadioButton>(w, valaszto).Checked = true;
            }
            Ment(w);
            Assert.Equal(elotte - 2, Db(w, honnan, "Csepp"));
            Assert.Equal(hova == "3041" ? 12 : 2, Db(w, hova, "Csepp"));
            Assert.Empty(Lv(w, "listV_eladas_kosar").Items);
        }

        [Fact]
        public void Felhasznalo_jelszoszabaly_es_a_letrehozo_javithatja_torolheti_a_mozgasat()
        {
            User1 w = Bolt();
            string[] mezok = { "usernev", "pass1", "pass2", "realnev" };
            string[] ertekek = { "bo", "titok1", "titok1", "Kovács Béla" };
            // A two-character name fails the 4-20 length rule and nothing is saved. With a
            // four-character name the user is stored with type User.
            for (int i = 0; i < 4; i++) M<TextBox>(w, "textBox_szerk_login_" + mezok[i]).Text = ertekek[i];
            Assert.Equal(new[] { "A User névnek 4-20 karakter hosszúnak kell lennie!" }, Uzenetek(() => Seged.Hiv(w, "button_szerk_login_ment_Click", null, EventArgs.Empty)));
            M<TextBox>(w, "textBox_szerk_login_usernev").Text = "bela";
            Seged.Hiv(w, "button_szerk_login_ment_Click", null, EventArgs.Empty);
            LoginInfo bela = new LoginInfo().Load(w.db, "bela");
            Assert.Equal("User", bela.tipus);
            // The stored passMD5 is expected to equal the HashString result with the character at
            // index 30 replaced by 9 and index 31 kept.
            string md5 = User1.HashString("titok1");
            Assert.Equal(md5.Substring(0, 30) + "9" + md5[31], bela.passMD5);

            // Acting as the new user, the creator of a purchase may both edit and delete it.
            // Editing reloads the 2 units into the cart and the price list shows 8 left; deleting
            // restores 10 and removes the purchase.
            w.user = bela;
            Lap(w, "tabPage_vasarlas");
            Kosarba(w, "Csepp", 2);
            M<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Nagy Éva";
            Ment(w);
            Mozgas m = (Mozgas)Lv(w, "listV_eladas_mozgasok").Items[0].Tag;
            ContextMenu c = new ContextMenu();
            Seged.Hiv(w, "ContextMenu_add_defaults", c, m);
            Assert.True(c.MenuItems[0].Enabled && c.MenuItems[1].Enabled);
            Seged.Hiv(w, "javitas", c.MenuItems[0], EventArgs.Empty);
            Assert.StartsWith("2 x Csepp", Lv(w, "listV_eladas_kosar").Items[0].Text);
            Assert.Contains(Lv(w, "listV_eladas_aruk").Items.Cast<ListViewItem>(), x => x.Text == "(8) Csepp");
            Seged.Hiv(w, "torles", c.MenuItems[1], EventArgs.Empty);
            Assert.Equal(10, Db(w, "3041", "Csepp"));
            Assert.Empty(w.db.dataSet.Tables["mozgasok"].Select("tipus = 'Vásárlás'"));
        }

        [Fact]
        public void Osszesito_a_nap_bevetele_szemelyenkent()
        {
            User1 w = Bolt();
            Lap(w, "tabPage_vasarlas");
            Kosarba(w, "Csepp", 2);
            M<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Nagy Éva";
            Ment(w);
            // Refreshing the summary lists one row per creator with that day's income, 2 x 2000 =
            // 4000, followed by a total row.
            Seged.Hiv(w, "dateTimePicker1_ValueChanged", null, EventArgs.Empty);
            ListView lv = Lv(w, "listView_osszesito");
            Assert.Equal(2, lv.Items.Count);
            Assert.Equal(new[] { "Rendszergazda", "4.000,-" }, new[] { lv.Items[0].Text, lv.Items[0].SubItems[1].Text });
            Assert.Equal("Összesen", lv.Items[1].Text);
        }

        [Fact]
        public void Szerkesztes_lapjai_szint_szerint()
        {
            User1 w = Seged.Ablak("admin");
            // Tab guards by user type: Vezető cannot open login or cost editing but can open
            // product editing and the editing tab, though not invoicing. User can open neither
            // editing nor the shortage tab. Each check returns whether the Selecting handler set
            // Cancel.
            w.user.tipus = "Vezető";
            Func<string, string, bool> tilt = (vezerlo, lap) =>
            {
                TabControlCancelEventArgs e = new TabControlCancelEventArgs(M<TabPage>(w, lap), 0, false, TabControlAction.Selecting);
                Uzenetek(() => Seged.Hiv(w, vezerlo, null, e));
                return e.Cancel;
            };
            Assert.True(tilt("tabControl1_Selecting", "tabPage_szerk_login"));
            Assert.True(tilt("tabControl1_Selecting", "tabPage_szerk_koltsegek"));
            Assert.False(tilt("tabControl1_Selecting", "tabPage_szerk_aru"));
            Assert.False(tilt("tabControl_main_Selecting", "tabPage_szerkesztes"));
            Assert.True(tilt("tabControl_main_Selecting", "tabPage_szamlazas"));
            w.user.tipus = "User";
            Assert.True(tilt("tabControl_main_Selecting", "tabPage_szerkesztes"));
            Assert.True(tilt("tabControl_arumozgas_Selecting", "tabPage_hiany"));
        }

        [Fact]
        public void Vasarlok_keresese_rendezese_es_a_kettozottek_osszevonasa()
        {
            User1 w = Seged.Ablak("admin");
            // Two buyers share card 5 with different postal codes, which sets up the later merge.
            Vevo(w, "Kiss Anna", "5", "7");
            Vevo(w, "Kiss Anna.", "5", "12");
            Vevo(w, "Ács Béla", "7");
            w.db.dataSet.AcceptChanges(); // mint a mentés után (DoUpdate)
            // Setting the search text filters the buyer list, and "kiss" matches two. Clearing it
            // and sorting by column 1 puts card 5 first. button11 merges the pair, leaving 2
            // buyers.
            M<TextBox>(w, "textB_szv_search_nev").Text = "kiss";
            Assert.Equal(2, Lv(w, "listV_szv_vasarlok").Items.Count);
            M<TextBox>(w, "textB_szv_search_nev").Text = "";
            Seged.Hiv(w, "listV_szv_vasarlok_ColumnClick", null, new ColumnClickEventArgs(1));
            Assert.Equal("5", Lv(w, "listV_szv_vasarlok").Items[0].SubItems[1].Text);
            Seged.Hiv(w, "button11_Click", null, EventArgs.Empty);
            Assert.Equal(2, w.db.dataSet.Tables["vasarlo"].Rows.Count);
            // Az összevont vevő postasora a saját kódján marad.
            Assert.Single(w.db.dataSet.Tables["posta"].Select("kod = '" + w.db.dataSet.Tables["vasarlo"].Select("kartyaszam = '5'")[0]["postakod"] + "'"));
        }

        [Fact]
        public void Akcio_a_honapra_es_a_vasarlasnal_ervenyesul()
        {
            User1 w = Bolt();
            Seged.Hiv(w, "reset_szerkesztes");
            // Selecting two products names the offer after both. Saving stores it with validity
            // equal to the current yyyyMM, and buying 1 of each then totals 5000 instead of 2000 +
            // 3500.
            Kijelol(w, "lV_szakc_aruk", "Csepp", "lV_szakc_aruk_MouseClick");
            Kijelol(w, "lV_szakc_aruk", "Krem", "lV_szakc_aruk_MouseClick");
            Assert.Equal("Csepp + Krem", M<TextBox>(w, "textB_szakc_nev").Text);
            M<TextBox>(w, "textB_szakc_price").Text = "5000";
            Seged.Hiv(w, "button3_Click", null, EventArgs.Empty);
            Assert.Single(Lv(w, "lV_szakc_szerk").Items);
            Assert.Equal(DateTime.Today.ToString("yyyyMM"), ((Csomag)Lv(w, "lV_szakc_szerk").Items[0].Tag).valid);
            Seged.Hiv(w, "reset_mozgas");
            Lap(w, "tabPage_vasarlas");
            Kosarba(w, "Csepp", 1);
            Kosarba(w, "Krem", 1);
            Assert.Equal("5.000,-", M<Label>(w, "label_eladas_total").Text);
            // Bizományosi akció: csak a bizományos lapon érvényes.
            Seged.Hiv(w, "reset_mozgas");
            Kijelol(w, "lV_szakc_aruk", "Csepp", "lV_szakc_aruk_MouseClick");
            // With the commission checkbox, the 1500 price for Csepp applies only on the
            // commission tab. 2 Csepp total 4000 at the normal price on the purchase tab and 3000
            // on the commission tab.
            M<CheckBox>(w, "checkBox_szerk_akc_bizomanyosar").Checked = true;
            M<TextBox>(w, "textB_szakc_price").Text = "1500";
            Seged.Hiv(w, "button3_Click", null, EventArgs.Empty);
            Kosarba(w, "Csepp", 2);
            Assert.Equal("4.000,-", M<Label>(w, "label_eladas_total").Text);
            Lap(w, "tabPage_bizomanyo");
            Assert.Equal("3.000,-", M<Label>(w, "label_eladas_total").Text);
        }

        [Fact]
        public void Arkorrekcio_tetel_felvetele_es_a_kosarban()
        {
            User1 w = Bolt();
            M<TextBox>(w, "textBox_szerk_koltseg_nev").Text = "Kupon";
            // Without a chosen sign, the cost item is rejected with one message; with the negative
            // sign it is listed with "-". A 300 coupon on one Csepp gives 2000 - 300 = 1700, and
            // button7 empties the cart back to 0.
            Assert.Single(Uzenetek(() => Seged.Hiv(w, "button_szerk_koltseg_ok_Click", null, EventArgs.Empty)));
            M<RadioButton>(w, "radioButton_szerk_koltseg_neg").Checked = true;
            Seged.Hiv(w, "button_szerk_koltseg_ok_Click", null, EventArgs.Empty);
            Assert.Contains(Lv(w, "listView_szerk_koltseg").Items.Cast<ListViewItem>(), x => x.Text == "Kupon" && x.SubItems[1].Text == "-");
            Lap(w, "tabPage_vasarlas");
            Kosarba(w, "Csepp", 1);
            Csomag kupon = new Arlista().load_all(w.db).koltsegek.First(x => x.csomagnev == "Kupon");
            kupon.mennyiseg = 300;
            MenuItem mi = new MenuItem("Kupon");
            mi.Tag = kupon;
            Seged.Hiv(w, "Arkorrekcio", mi, EventArgs.Empty);
            Assert.Equal("1.700,-", M<Label>(w, "label_eladas_total").Text);
            Seged.Hiv(w, "button7_Click", null, EventArgs.Empty);
            Assert.Equal("0,-", M<Label>(w, "label_eladas_total").Text);
        }

        [Fact]
        public void Lejarat_felvetele_szinezese_torlese()
        {
            User1 w = Bolt();
            Seged.Hiv(w, "reset_lejarat");
            // Adding an expiry requires a product to be chosen first. A date 100 days ahead is
            // shown on a yellow row, and deleting through the menu item's Tag removes it.
            Assert.Equal(new[] { "Válassz nevet először" }, Uzenetek(() => Seged.Hiv(w, "button4_Click", null, EventArgs.Empty)));
            Kijelol(w, "listView_szerk_lejarat_nevek", "Csepp", "listView_szerk_lejarat_nevek_MouseDown");
            M<DateTimePicker>(w, "dateTimePicker_szerk_lejarat").Value = DateTime.Today.AddDays(100);
            Seged.Hiv(w, "button4_Click", null, EventArgs.Empty);
            ListViewItem li = Lv(w, "listView_szerk_lejarat_ido").Items[0];
            Assert.Equal(Color.Yellow, li.BackColor);
            MenuItem mi = new MenuItem("Törlés");
            mi.Tag = li.Tag;
            Seged.Hiv(w, "Lejarattorol", mi, EventArgs.Empty);
            Assert.Empty(Lv(w, "listView_szerk_lejarat_ido").Items);
        }

        [Fact]
        public void Mozgasbongeszo_szures_rendezes_reszletek()
        {
            User1 w = Bolt();
            // Books 1 Krem to 30498 on the service tab, then filters the browser by that type. One
            // movement is found, and its details show its target and item. With type index 0 and
            // sorting on column 0, both movements are listed, opening stock first.
            Lap(w, "tabPage_szolgalat");
            Kosarba(w, "Krem", 1);
            Ment(w);
            Seged.Hiv(w, "reset_m_szerk");
            ComboBox tipus = M<ComboBox>(w, "comboBox_m_tipus");
            tipus.SelectedItem = "Szolgálat";
            Seged.Hiv(w, "button10_Click", null, EventArgs.Empty);
            Assert.Single(Lv(w, "listView_szerk_mozgasok").Items);
            Kijelol(w, "listView_szerk_mozgasok", "Szolgálat", "listView_szerk_mozgasok_MouseDown");
            Assert.Equal("30498", M<Label>(w, "label_mozgasok_raktarba").Text);
            Assert.Equal("Krem", Lv(w, "lv_szamlazando").Items[0].SubItems[2].Text);
            tipus.SelectedIndex = 0;
            Seged.Hiv(w, "listView_szerk_mozgasok_ColumnClick", null, new ColumnClickEventArgs(0));
            Assert.Equal(new[] { "Nyitó készlet", "Szolgálat" }, Lv(w, "listView_szerk_mozgasok").Items.Cast<ListViewItem>().Select(x => x.Text));
        }

        [Fact]
        public void Teli_kosarral_a_lap_elhagyasa_kerdez()
        {
            User1 w = Bolt();
            // The same event args are reused. With an empty cart leaving the tab is allowed; with
            // one item a single question appears, and answering it with Cancel cancels the tab
            // change.
            TabControlCancelEventArgs e = new TabControlCancelEventArgs(M<TabPage>(w, "tabPage_arumozgas"), 0, false, TabControlAction.Deselecting);
            Seged.Hiv(w, "tabControl_main_Deselecting", null, e);
            Assert.False(e.Cancel);
            Kosarba(w, "Csepp", 1);
            Assert.Single(Uzenetek(() => Seged.Hiv(w, "tabControl_main_Deselecting", null, e)));
            Assert.True(e.Cancel);
        }

        [Fact]
        public void Raktar_uj_es_szerkesztes()
        {
            User1 w = Seged.Ablak("admin");
            // A new warehouse saved from the editor is listed in its combo. Selecting it loads its
            // name and disables the code box, and after reset_mozgas it is also offered as a
            // commission warehouse.
            Seged.Hiv(w, "button_biz_szerkuj_Click", null, EventArgs.Empty);
            M<TextBox>(w, "text_b_sz_rkod").Text = "62999";
            M<TextBox>(w, "text_b_sz_rnev").Text = "Gyulai klub";
            Seged.Hiv(w, "button_biz_szerk_ment_Click", null, EventArgs.Empty);
            ComboBox c = M<ComboBox>(w, "comboBox_biz_szerk");
            c.SelectedItem = c.Items.Cast<Raktar>().First(x => x.raktarkod == "62999");
            Assert.Equal("Gyulai klub", M<TextBox>(w, "text_b_sz_rnev").Text);
            Assert.False(M<TextBox>(w, "text_b_sz_rkod").Enabled);
            Seged.Hiv(w, "reset_mozgas");
            Assert.Contains(M<ComboBox>(w, "comboBox_eladas_biz").Items.Cast<Raktar>(), x => x.raktarkod == "62999");
        }

        [Fact]
        public void Termek_kodcsere_letezo_kod_es_torles()
        {
            User1 w = Bolt();
            // A non-numeric price is refused and nothing is stored under code 300. Changing
            // Csepp's code to the existing 200 is refused; changing it to 101 saves with the new
            // price, and its 10 units stay in 3041. Deleting Krem removes it from the product
            // list.
            Assert.Equal(new[] { "Az árhoz számot kell beírnod!" }, Uzenetek(() => Termek(w, "300", "Gel", "sok")));
            Assert.Empty(w.db.dataSet.Tables["aruk"].Select("arukod = '300'"));
            Kijelol(w, "lv_aruszerk", "Csepp", "lv_aruszerk_MouseClick");
            Assert.Equal("100", M<TextBox>(w, "textBox_aru_szerk_kod").Text);
            M<TextBox>(w, "textBox_aru_szerk_kod").Text = "200";
            Assert.StartsWith("Ez az árukód már létezik!", Uzenetek(() => Seged.Hiv(w, "button1_Click_1", null, EventArgs.Empty)).Single());
            M<TextBox>(w, "textBox_aru_szerk_kod").Text = "101";
            M<TextBox>(w, "textBox_aru_szerk_price").Text = "2100";
            Seged.Hiv(w, "button1_Click_1", null, EventArgs.Empty);
            Csomag cs = new Arlista().load_all(w.db).alap.Single(x => x.csomagnev == "Csepp");
            Assert.Equal(new object[] { "101", 2100 }, new object[] { cs.tetelek[0].aru.arukod, cs.price });
            Assert.Equal(10, Db(w, "3041", "Csepp"));
            Kijelol(w, "lv_aruszerk", "Krem", "lv_aruszerk_MouseClick");
            Seged.Hiv(w, "button_aru_delete_Click", null, EventArgs.Empty);
            Assert.DoesNotContain(Lv(w, "lv_aruszerk").Items.Cast<ListViewItem>(), x => x.Text == "Krem");
        }
    }
}
