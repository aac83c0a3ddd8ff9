/*
 * Exercises invoicing on a fresh database per test: the constructor fills it through Adatok with
 * three packages, two customers with cards 1001 and 1002, and this month's movements from the shop
 * 3041 and the commission store 62888, all saved through the program's own Save methods. Tests
 * drive the invoicing forms by calling their private handlers and reading their controls through
 * Seged reflection. They then check the stored invoices and what is left to bill through
 * Kosar.SzamlazandoKosar. The db field is shared state: Adatok replaces it, so later Mozg calls
 * and forms in a test use whichever database was given last.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    public class SzamlazasTests
    {
        OleDbAdatbazis db;
        Csomag aloe, krem, gyertya;
        Vasarlo anna, bela;

        /// <summary>
        /// Seged.UjDb also makes the new folder the working directory, so each test starts from the
        /// program's initial data.
        /// </summary>
        public SzamlazasTests()
        {
            Adatok(Seged.UjDb());
        }

        // Két vevő (1001, 1002) és két raktár (üzlet 3041, bizományos 62888) e havi eladásai.
        void Adatok(OleDbAdatbazis db)
        {
            this.db = db;
            aloe = Termek("10001", "0", 5000);
            krem = Termek("10002", "0", 2500);
            gyertya = Termek("20001", "1", 1200);
            anna = new Vasarlo { nev = "Kovács Anna", kartyaszam = "1001" };
            bela = new Vasarlo { nev = "Nagy Béla", kartyaszam = "1002" };
            anna.Save(db);
            bela.Save(db);
            Mozg("Vásárlás", "3041", "3042", anna, aloe, 2, gyertya, 1);
            Mozg("Vásárlás", "3041", "3042", bela, krem, 1);
            Mozg("Vásárlás", "3041", "3042", anna, krem, 1);
            Mozg("Visz", "3041", "62888", null, aloe, 5);
            Mozg("Elszámol", "62888", "3042", null, aloe, 3);
        }

        /// <summary>
        /// Saves one article and a package holding one of it at the given price, then returns the
        /// package loaded back by the code that Save assigned; valid "1" marks a package the tests
        /// expect to be left out of billing, as gyertya is.
        /// </summary>
        Csomag Termek(string kod, string valid, int ar)
        {
            Aru a = new Aru { arukod = kod, arunev = "Áru " + kod };
            a.Save(db);
            Csomag cs = new Csomag { csomagnev = "Csomag " + kod, valid = valid, price = ar };
            cs.tetelek.Add(new Tetel(a, 1));
            cs.Save(db);
            return new Csomag().Load(db, cs.csomagkod);
        }

        /// <summary>
        /// Arguments after the customer come in pairs of package and count, e.g. (aloe, 2, gyertya,
        /// 1) puts 2 aloe and 1 gyertya in the basket, and an odd count fails on tetelek[i + 1]; a
        /// null customer becomes code "-1", and both dates are now, so every movement falls in the
        /// current month.
        /// </summary>
        Mozgas Mozg(string tipus, string bol, string ba, Vasarlo v, params object[] tetelek)
        {
            Mozgas m = new Mozgas { tipus = tipus, raktarbol = bol, raktarba = ba, comment = "", par = "" };
            m.datum = m.valosdatum = DateTime.Now.ToString();
            m.vasarlo = v ?? new Vasarlo { kod = "-1" };
            for (int i = 0; i < tetelek.Length; i += 2)
                m.kosar.Inc((Csomag)tetelek[i], (int)tetelek[i + 1]);
            m.Save(db);
            return m;
        }

        DataRow[] Szamlak()
        {
            // Sorted by mozgaskod, so index 0 is the earliest saved invoice.
            return db.dataSet.Tables["mozgasok"].Select("tipus = 'Számla'", "mozgaskod");
        }

        [Fact]
        public void Szamlazas_kartyankent_szamlaz_sorszamoz_es_ujra_nem_kinal()
        {
            Számlázni f = new Számlázni(db);
            ListView kartyak = Seged.Mezo<ListView>(f, "listView_kartyak");
            // A kijelölés és a pipák a Mono ListView-jában csak megjelenített ablakkal élnek.
            f.Show();
            Assert.Equal(new[] { "1001", "1002", "62888" }, new[] { kartyak.Items[0].Text, kartyak.Items[1].Text, kartyak.Items[2].Text });
            // Index 0 twice: once 1001 is billed it leaves the list, so the second pass bills
            // 1002, which is then first, and only 62888 remains.
            foreach (int i in new[] { 0, 0 })
            {
                kartyak.Items[i].Selected = true;
                Seged.Hiv(f, "listView_kartyak_SelectedIndexChanged", f, EventArgs.Empty);
                Seged.Hiv(f, "button_szamlazas_Click", f, EventArgs.Empty);
            }
            Assert.Equal("62888", kartyak.Items[0].Text);
            Assert.Single(kartyak.Items);
            Mozgas szamla = new Mozgas().Load(db, Szamlak()[0]);
            Assert.Equal(new[] { "Számla", "1", "1001", "3041", "3042", "3000" },
                new[] { szamla.okmany.tipus.nev, szamla.okmany.sorszam, szamla.szamlacardkod, szamla.szamlaraktar, szamla.raktarbol, szamla.raktarba });
            // Card 1001's two purchases: 2 × 5000 + 1200 + 2500 = 13700, with gyertya included on
            // this invoice.
            Assert.Equal(13700, szamla.kosar.TotalValue());
            // Numbering goes on, so the second invoice, for 1002, gets sorszam 2.
            Assert.Equal("2", new Mozgas().Load(db, Szamlak()[1]).okmany.sorszam);
            // Three rows marked 'x', as many as the purchases made by the two billed cards.
            Assert.Equal(3, db.dataSet.Tables["mozgasok"].Select("szamlaraktar = 'x'").Length);
            f.Close();
        }

        [Fact]
        public void Szamlazo_uj_raktarra_es_kartyara_szamlaz_es_utana_nem_esedekes()
        {
            Szamlazouj f = new Szamlazouj(db);
            ComboBox raktar = Seged.Mezo<ComboBox>(f, "comboBox_raktar");
            raktar.SelectedIndex = raktar.FindStringExact("Üzlet");
            Seged.Mezo<ComboBox>(f, "comboBox_kartya").Text = "1001";
            Seged.Hiv(f, "button_mutat_Click", f, EventArgs.Empty);
            // Only main-source packages count: 2 × 5000 + 2500 = 12500, without the 1200 gyertya.
            Assert.Equal("Számlázandó: 12.500,-", Seged.Mezo<Label>(f, "label_osszeg").Text);
            Seged.Hiv(f, "button_szamla_Click", f, EventArgs.Empty);
            Assert.Equal("Számlázandó: 0,-", Seged.Mezo<Label>(f, "label_osszeg").Text);
            Mozgas szamla = new Mozgas().Load(db, Szamlak()[0]);
            Assert.Equal(new[] { "1", "Kovács Anna", "3041", "1001" },
                new[] { szamla.okmany.sorszam, szamla.vasarlo.nev, szamla.szamlaraktar, szamla.szamlacardkod });
            // Once Anna is billed, what remains across all stores is Béla's 2500 plus 62888's
            // settled 3 × 5000, 17500 in all.
            Assert.Equal(17500, new Kosar().SzamlazandoKosar(db, "-1", "-1").TotalValue());

            // Vevő nélkül a bizományosnak: a számlán ő az átvevő (neve, címe a lap jobb felén).
            raktar.SelectedIndex = raktar.FindStringExact("Békéscsaba");
            Seged.Mezo<ComboBox>(f, "comboBox_kartya").Text = "-1";
            Seged.Hiv(f, "button_szamla_Click", f, EventArgs.Empty);
            szamla = new Mozgas().Load(db, db.dataSet.Tables["mozgasok"].Select("tipus = 'Számla' AND szamlaraktar = '62888'")[0]);
            Bitmap lap = NyomtatasTests.Lapok((s, e) => new PrintSzallito().Szallito(e, szamla, db), false)[0];
            // The crop is the right half of the first page from y 178, 50 pixels high and 100
            // pixels short of the right edge, and Tinta must give something other than an empty
            // rectangle there.
            Assert.NotEqual(Rectangle.Empty, NyomtatasTests.Tinta(lap.Clone(new Rectangle(lap.Width / 2, 178, lap.Width / 2 - 100, 50), lap.PixelFormat)));
        }

        [Fact]
        public void SzamlazandoKosar_csak_e_havi_a_raktarhoz_es_kartyahoz_a_fo_forrasbol()
        {
            Mozgas regi = Mozg("Vásárlás", "3041", "3042", anna, krem, 4);
            // Moves the extra purchase of 4 krem to last month directly in the table, so it must
            // not add 10000 to card 1001's amount.
            db.dataSet.Tables["mozgasok"].Select("mozgaskod = '" + regi.mozgaskod + "'")[0]["datum"] = DateTime.Now.AddMonths(-1);
            // Kettőspontos par nem pár (mint a KeszletCs-ben): a mozgás a saját tételeit adja.
            db.dataSet.Tables["mozgasok"].Select("raktarbol = '62888'")[0]["par"] = "1:2";
            // A gyertya (valid "1") nem a fő forrásból való: nem számlázandó.
            Assert.Equal(12500, new Kosar().SzamlazandoKosar(db, "3041", "1001").TotalValue());
            Assert.Equal(2500, new Kosar().SzamlazandoKosar(db, "3041", "1002").TotalValue());
            Assert.Equal(15000, new Kosar().SzamlazandoKosar(db, "62888", "-1").TotalValue());
            Assert.Equal(0, new Kosar().SzamlazandoKosar(db, "62888", "1001").TotalValue());
            // All sources together: 12500 + 2500 + 15000 = 30000, without the old purchase or
            // gyertya.
            Assert.Equal(30000, new Kosar().SzamlazandoKosar(db, "-1", "-1").TotalValue());
        }

        [Fact]
        public void Posta_visszaaru_attekintes_a_posta_vissza_fulon_rendezett_csomagokkal()
        {
            User1 w = Seged.Ablak("admin");
            // Ablak works in its own fresh folder, and Adatok on the window's db repoints the db
            // field, so the posta movements and PostaVisszaAttekinto below use that database.
            Adatok(w.db);
            Mozg("Posta", "3041", "3043", anna, aloe, 1);
            Mozg("Posta", "3041", "3043", bela, krem, 2);
            Mozg("Posta", "3041", "3043", bela, aloe, 3);
            Seged.Hiv(w, "reset_posta_vissza");
            // Anna's 5000 parcel is marked paid, then the first item showing 5.000,- (Béla's 2
            // krem) is marked returned, which leaves Béla's 3 aloe, 15000, still on the way.
            Rendez(w, "Kovács Anna", "postaVissza_fizetve_button_Click");
            Rendez(w, "5.000,-", "postaVissza_nemvettekat_button_Click");
            PostaVisszaAttekinto f = new PostaVisszaAttekinto(db);
            Assert.Equal(3, Seged.Mezo<ListView>(f, "listView_csomagok").Items.Count);
            Assert.Equal("Úton: 1 db, 15.000,-\nKifizetve: 1 db, 5.000,-\nVisszajött: 1 db, 5.000,-\n",
                Seged.Mezo<Label>(f, "label_osszesen").Text.Replace(Environment.NewLine, "\n"));
        }

        // A Posta vissza fülön: a csomag kiválasztása (név vagy érték szerint), majd a gomb.
        static void Rendez(User1 w, string szoveg, string gomb)
        {
            ListView lv = Seged.Mezo<ListView>(w, "postaVissza_elkuldottek_lv");
            // Reading Handle makes the list create its control handle before any item is selected.
            lv.Handle.ToString();
            foreach (ListViewItem li in lv.Items)
                if (li.Text == szoveg || li.SubItems[1].Text == szoveg)
                {
                    li.Selected = true;
                    break;
                }
            // The MouseClick handler runs first, then the button handler, in the order of a click
            // on the item followed by a click on the button.
            Seged.Hiv(w, "postaVissza_elkuldottek_lv_MouseClick", null, null);
            Seged.Hiv(w, gomb, null, EventArgs.Empty);
        }

        [Fact]
        public void Tartozas_attekintes_bizomanyosonkent_a_nala_levo_aru_erteke()
        {
            new Raktar { raktarkod = "62999", raktarnev = "Szentes" }.Save(db);
            Mozg("Visz", "3041", "62999", null, krem, 4);
            // 62888 still holds 5 − 3 = 2 aloe, worth 10000, and the new store 62999 holds 4 krem,
            // also 10000; the last row is the 20000 total with an empty first column.
            ListView lv = Seged.Mezo<ListView>(new Tartozas_attekintes(db), "listView_tartozasok");
            Assert.Equal(new[] { "62888 10.000,-", "62999 10.000,-", " 20.000,-" },
                new[] { lv.Items[0].Text + " " + lv.Items[0].SubItems[2].Text, lv.Items[1].Text + " " + lv.Items[1].SubItems[2].Text, lv.Items[2].Text + " " + lv.Items[2].SubItems[2].Text });
        }
    }
}
