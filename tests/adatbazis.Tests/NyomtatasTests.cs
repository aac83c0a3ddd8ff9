/*
 * Printing tests that render the main window's print handlers through a preview controller into
 * bitmaps, then check page counts and where the ink lands. Helpers write private fields by
 * reflection, seed packages P1 and P2 and movements using them, and answer pop-up dialogs through
 * Seged.Valaszolo. Tinta reduces a page to the bounding box of its dark or colored pixels. The
 * summary tests press a window button, close the preview dialog it opened and render the window's
 * doc again. They then read the rows kept in the sorok field of the window's Nyomtato.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    /// <summary>
    /// A nyomtatási munkák a főablak kezelőin át, előnézeti nyomtatással (a lapok képek, egy
    /// képpont = 1/100 hüvelyk). Nyomtató kell hozzájuk (tools/printer.sh) és DISPLAY.
    /// </summary>
    public class NyomtatasTests
    {
        /// <summary>
        /// Shorthand for Seged.Mezo: reads a field of o by name.
        /// </summary>
        static T M<T>(object o, string nev) { return Seged.Mezo<T>(o, nev); }

        static void Beallit(object o, string nev, object ertek)
        {
            // The field is looked up on the object's runtime type, public or not. GetField returns
            // null for an unknown name, so a misspelled field fails with NullReferenceException.
            o.GetType().GetField(nev, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, ertek);
        }

        static List<Bitmap> Lapok(PrintDocument d)
        {
            // The preview controller draws each page into an image instead of sending it to a
            // printer. Print runs the PrintPage handler until it reports no more pages, and the
            // images come back in page order.
            PreviewPrintController pc = new PreviewPrintController();
            d.PrintController = pc;
            d.Print();
            return pc.GetPreviewPageInfo().Select(p => (Bitmap)p.Image).ToList();
        }

        internal static List<Bitmap> Lapok(PrintPageEventHandler kezelo, bool fekvo)
        {
            // Each call uses a new document, so handlers and page settings from an earlier render
            // never carry over; fekvo selects landscape.
            PrintDocument d = new PrintDocument();
            d.DefaultPageSettings.Landscape = fekvo;
            d.PrintPage += kezelo;
            return Lapok(d);
        }

        /// <summary>A festett képpontok befoglalója (a színeseké, ha szines).</summary>
        internal static Rectangle Tinta(Bitmap b, bool szines = false)
        {
            // Only every second pixel in each direction is sampled, so edges are accurate to about
            // 2 units. A pixel counts as ink when R+G+B is under 600 (white is 765). In colored
            // mode it counts only when R and G, or G and B, differ by more than 60, which leaves
            // gray and black out. x1 stays -1 when nothing matched, giving Rectangle.Empty. Right
            // and bottom lie one past the last hit.
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int y = 0; y < b.Height; y += 2)
                for (int x = 0; x < b.Width; x += 2)
                {
                    Color c = b.GetPixel(x, y);
                    if (szines ? Math.Max(Math.Abs(c.R - c.G), Math.Abs(c.G - c.B)) > 60 : c.R + c.G + c.B < 600)
                    {
                        x0 = Math.Min(x0, x); y0 = Math.Min(y0, y); x1 = Math.Max(x1, x); y1 = Math.Max(y1, y);
                    }
                }
            return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        /// <summary>Futtatja a munkát a Seged.Valaszolo-val; a betűtípus-ablakban a méretet 20-ra
        /// állítja és OK. Az üzenetek szövegét adja.</summary>
        static List<string> Ablakokkal(Action munka)
        {
            using (Seged.Valaszolo(f =>
            {
                // The font dialog is recognized by a list box holding the exact entry "20". Any
                // other form, such as a message box, is closed. In the font dialog, size 20 is
                // selected and OK clicked.
                ListBox meret = f.Controls.OfType<ListBox>().FirstOrDefault(l => l.FindStringExact("20") >= 0);
                if (meret == null) { f.Close(); return; }
                meret.SelectedIndex = meret.FindStringExact("20");
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            }))
                munka();
            // Returns a copy of the messages collected during the run.
            return new List<string>(Seged.Uzenetek);
        }

        /// <summary>
        /// Product i gets article A{i} of weight 100 and package P{i} priced 100*i, holding one
        /// unit of the article, colored dark green. valid is stored as given. Example: i = 2 gives
        /// A2 and P2 with price 200.
        /// </summary>
        static Csomag Termek(OleDbAdatbazis db, int i, string valid)
        {
            Aru a = new Aru { arukod = "A" + i, arunev = "Termék " + i, suly = 100, min = 2, max = 10, dbPerDoboz = 2 };
            a.Save(db);
            Csomag c = new Csomag { csomagkod = "P" + i, csomagnev = a.arunev, valid = valid, price = 100 * i, szin = Color.DarkGreen };
            c.tetelek.Add(new Tetel(a, 1));
            c.Save(db);
            return c;
        }

        /// <summary>
        /// The basket holds db1 units of P1 (2 by default) and one P2, so both packages must exist
        /// first. A null buyer stores code "-1"; otherwise a name and a Szeged postal address are
        /// set. Both dates hold the same moment, and the creator is loaded by user name. The reload
        /// by mozgaskod returns what the database holds after Save.
        /// </summary>
        static Mozgas Mozgas(OleDbAdatbazis db, string tipus, string bol, string ba, string vevo, DateTime mikor, string user = "admin", int db1 = 2)
        {
            Mozgas m = new Mozgas();
            m.tipus = tipus; m.raktarbol = bol; m.raktarba = ba;
            m.datum = m.valosdatum = mikor.ToString();
            m.creator = new LoginInfo().Load(db, user);
            if (vevo == null) m.vasarlo.kod = "-1";
            else { m.vasarlo.nev = vevo; m.vasarlo.posta.iranyitoszam = "6720"; m.vasarlo.posta.varos = "Szeged"; m.vasarlo.posta.cim = "Kárász u. 1."; }
            Csomag c = new Csomag().Load(db, "P1"); c.mennyiseg = db1; m.kosar.kosar.Add(c);
            c = new Csomag().Load(db, "P2"); c.mennyiseg = 1; m.kosar.kosar.Add(c);
            m.Save(db);
            return new Mozgas().Load(db, m.mozgaskod);
        }

        /// <summary>Főablak két termékkel és három postai csomaggal a mozgások listájában.</summary>
        static User1 Postas(out Mozgas[] p)
        {
            User1 w = Seged.Ablak("admin");
            Termek(w.db, 1, "0"); Termek(w.db, 2, "1");
            p = new[] { "Kovács Éva", "Nagy Árpád", "Szőke Ödön" }.Select(n => Mozgas(w.db, "Posta", "3041", "3043", n, DateTime.Now)).ToArray();
            ListView lv = M<ListView>(w, "listV_eladas_mozgasok");
            // The list view is rebuilt to hold only these three movements, each tagged with its
            // Mozgas. postadoc and printposta are then replaced with new objects, so print state
            // starts fresh.
            lv.Items.Clear();
            foreach (Mozgas m in p) lv.Items.Add(new ListViewItem(m.ToString()) { Tag = m });
            Beallit(w, "postadoc", new PrintDocument());
            Beallit(w, "printposta", new PrintPosta());
            return w;
        }

        [Fact]
        public void Piros_lap_egy_csomagra_a_lap_jobb_oldalan()
        {
            Mozgas[] p;
            User1 w = Postas(out p);
            Beallit(w, "mozgas_to_print", p[1]);
            List<Bitmap> lapok = Lapok(w.Printp, false);
            Assert.Single(lapok);
            // Ink starting no more than 560 units (5.6 inches) from the right edge places the slip
            // on the right side of the page.
            Assert.True(Tinta(lapok[0]).Left >= lapok[0].Width - 560);
        }

        [Fact]
        public void Piros_lap_mindre_lapszamlaloval_ujra_is_az_elejerol()
        {
            Mozgas[] p;
            User1 w = Postas(out p);
            // Rendering the batch twice must give three pages both times, so the page counter
            // restarts with each print job.
            Assert.Equal(3, Lapok(w.Printp_all, false).Count);
            Assert.Equal(3, Lapok(w.Printp_all, false).Count);
        }

        [Fact]
        public void Zold_lap_a_valasztott_sortol_es_a_sor_visszaall()
        {
            Mozgas[] p;
            User1 w = Postas(out p);
            Beallit(w, "mozgas_to_print", p[0]);
            // Row n spans 190+(n-1)*29 to 190+n*29, so row 5 covers 306..335. The single slip's
            // ink must lie there, with 5 units of slack above (top from 301). With sor 3 the three
            // slips fill rows 3 to 5: the top falls in 243..277 and the bottom in 306..335.
            Beallit(w, "sor", 5);
            Rectangle egy = Tinta(Lapok(w.Printz, true).Single());
            Assert.InRange(egy.Top, 190 + 4 * 29 - 5, 190 + 5 * 29);
            Assert.InRange(egy.Bottom, 190 + 4 * 29, 190 + 5 * 29);
            Beallit(w, "sor", 3);
            Rectangle mind = Tinta(Lapok(w.Printz_all, true).Single());
            Assert.InRange(mind.Top, 190 + 2 * 29 - 5, 190 + 3 * 29);
            Assert.InRange(mind.Bottom, 190 + 4 * 29, 190 + 5 * 29);
            // After all three slips print from row 3, sor must be back at 3 rather than advanced
            // past the printed rows.
            Assert.Equal(3, M<int>(w, "sor"));
        }

        [Fact]
        public void Boritek_cimke_jobb_vagy_bal_oldalra()
        {
            Mozgas[] p;
            User1 w = Postas(out p);
            Beallit(w, "mozgas_to_print", p[2]);
            // With hova set to "jobb", all ink must sit in the right half of the landscape page;
            // with "bal", all of it in the left half.
            Beallit(w, "hova", "jobb");
            Bitmap jobb = Lapok(w.Printb, true).Single();
            Assert.True(Tinta(jobb).Left >= jobb.Width / 2);
            Beallit(w, "hova", "bal");
            Bitmap bal = Lapok(w.Printb, true).Single();
            Assert.True(Tinta(bal).Right <= bal.Width / 2);
        }

        [Fact]
        public void Szallitolevel_es_nyugta_egy_lap_es_egyszer_kap_sorszamot()
        {
            User1 w = Seged.Ablak("admin");
            Termek(w.db, 1, "0"); Termek(w.db, 2, "1");
            Mozgas[] visz = { Mozgas(w.db, "Visz", "3041", "62888", null, DateTime.Now), Mozgas(w.db, "Visz", "3041", "62888", null, DateTime.Now) };
            // Each delivery note is printed twice, and both runs give one page. The number is
            // assigned only on the first run, so the two movements get 1 and 2, and each has one
            // okmanyok row.
            foreach (Mozgas m in visz)
            {
                Beallit(w, "mozgas_to_print", m);
                Assert.Single(Lapok(w.Printsz, false));
                Assert.Single(Lapok(w.Printsz, false));
            }
            Assert.Equal(new[] { "1", "2" }, visz.Select(m => m.okmany.sorszam));
            Assert.Equal("Szállítólevél", new Mozgas().Load(w.db, visz[0].mozgaskod).okmany.tipus.nev);
            Assert.Single(w.db.dataSet.Tables["okmanyok"].Select("mkod = '" + visz[0].mozgaskod + "'"));
            // Az épp szerkesztett, még mentetlen mozgás nyugtája.
            Mozgas uj = new Mozgas { tipus = "Vásárlás", raktarbol = "3041", raktarba = "3042", par = "" };
            uj.datum = uj.valosdatum = DateTime.Now.ToString();
            uj.vasarlo.nev = "Ács Anna";
            uj.kosar.Inc(new Csomag().Load(w.db, "P1"), 1);
            Beallit(w, "mozgas", uj);
            // After the receipt prints, the unsaved purchase can be loaded by its mozgaskod with
            // number 1. Delivery notes already used 1 and 2, so receipts are numbered on their
            // own.
            Assert.Single(Lapok(w.Printny, false));
            Assert.Equal("1", new Mozgas().Load(w.db, uj.mozgaskod).okmany.sorszam);
            // Kettőspontos par-ral a számozott mozgás újra menthető, de nem kap új sorszámot.
            uj.par = "1:2";
            uj.Save(w.db);
            Assert.Single(w.db.dataSet.Tables["okmanyok"].Select("mkod = '" + uj.mozgaskod + "'"));
        }

        [Fact]
        public void Egy_nyomtato_mindig_az_utoljara_elokeszitett_munkat_nyomtatja()
        {
            User1 w = Seged.Ablak("admin");
            Termek(w.db, 1, "0"); Termek(w.db, 2, "1");
            Mozgas(w.db, "Visz", "3041", "62888", null, DateTime.Today);
            Mozgas(w.db, "Vásárlás", "3041", "3042", "Ács Anna", DateTime.Now);
            Raktar biz = new Raktar().Load(w.db, "62888"), uzlet = new Raktar().Load(w.db, "3041");
            // nyomat renders a Nyomtato's pages in landscape through its Print method, using the
            // window's help label and font nyf. Each page is reduced to its ink box so two outputs
            // can be compared.
            Func<Nyomtato, List<Rectangle>> nyomat = ny => Lapok((s, e) => ny.Print(e, M<Label>(w, "nyomtatas_helplabel"), M<Font>(w, "nyf")), true).Select(b => Tinta(b)).ToList();
            Nyomtato egy = new Nyomtato(), napi = new Nyomtato(), bizlap = new Nyomtato();
            // egy is first prepared and printed as a price list, then reused for the daily and
            // consignee summaries. Its pages must match those of a Nyomtato that had only the one
            // preparation, so nothing from the earlier job shows in the layout.
            egy.PrepArlista(w.db, new CsomagSorterNev(), false);
            nyomat(egy);
            egy.PrepBiz(w.db, DateTime.Today, DateTime.Today, uzlet);
            napi.PrepBiz(w.db, DateTime.Today, DateTime.Today, uzlet);
            Assert.Equal(nyomat(napi), nyomat(egy));
            egy.PrepBiz(w.db, DateTime.Today.AddDays(-1), DateTime.Today, biz);
            bizlap.PrepBiz(w.db, DateTime.Today.AddDays(-1), DateTime.Today, biz);
            Assert.Equal(nyomat(bizlap), nyomat(egy));
        }

        /// <summary>Egy összesítő gomb: a kész dokumentum lapjai (az előnézeti ablak bezárva).</summary>
        static List<Bitmap> Osszesito(User1 w, string gomb, List<string> uzenetek = null)
        {
            // The handler runs under Ablakokkal, so message boxes get closed and a font dialog
            // gets size 20. Then the preview dialog pp is closed, and the window's doc is rendered
            // again to get its pages.
            List<string> u = Ablakokkal(() => Seged.Hiv(w, gomb, null, EventArgs.Empty));
            if (uzenetek != null) uzenetek.AddRange(u);
            M<PrintPreviewDialog>(w, "pp").Close();
            return Lapok(M<PrintDocument>(w, "doc"));
        }

        static List<string> Sorcimkek(User1 w)
        {
            // Takes the first cell of each row the window's Nyomtato keeps in sorok, which holds
            // the row labels.
            return M<List<List<string>>>(M<Nyomtato>(w, "nyomtato"), "sorok").Select(s => s[0]).ToList();
        }

        [Fact]
        public void Arlista_lapokra_tordel_csak_energy_fekete_es_a_betu_gomb()
        {
            User1 w = Seged.Ablak("admin");
            // Of the 110 products, every fifth (22 in all) gets valid "0" and the rest "1". The
            // full list needs two pages, and the energy-only list fits on one.
            for (int i = 1; i <= 110; i++) Termek(w.db, i, i % 5 == 0 ? "0" : "1");
            Assert.Equal(2, Osszesito(w, "button8_Click").Count);
            M<CheckBox>(w, "nyomtatas_csakEnergy_checkBox").Checked = true;
            List<Bitmap> energy = Osszesito(w, "button8_Click");
            Assert.Single(energy);
            // The energy-only page still shows colored ink from the dark green package color. With
            // all-black checked, no colored pixel remains. After the font button picks size 20,
            // the printed block grows taller.
            Assert.False(Tinta(energy[0], true).IsEmpty);
            M<CheckBox>(w, "checkBox_print_allblack").Checked = true;
            Assert.True(Tinta(Osszesito(w, "button8_Click")[0], true).IsEmpty);
            Ablakokkal(() => Seged.Hiv(w, "button_font_Click", null, EventArgs.Empty));
            Assert.Equal(20f, M<Font>(w, "nyf").Size);
            Assert.True(Tinta(Osszesito(w, "button8_Click")[0]).Height > Tinta(energy[0]).Height);
        }

        [Fact]
        public void Napi_lista_a_kijelolt_emberre_vagy_mindenkire()
        {
            User1 w = Seged.Ablak("admin");
            Termek(w.db, 1, "0"); Termek(w.db, 2, "1");
            new LoginInfo { usernev = "kezelo1", realnev = "Kezelő Kati", tipus = "User", passMD5 = "" }.Save(w.db);
            Mozgas(w.db, "Vásárlás", "3041", "3042", "Ács Anna", DateTime.Now);
            Mozgas(w.db, "Vásárlás", "3041", "3042", "Bodnár Béla", DateTime.Now, "kezelo1");
            // The date handler runs first; the lookup below expects listView_osszesito to contain
            // "Kezelő Kati".
            Seged.Hiv(w, "dateTimePicker1_ValueChanged", null, EventArgs.Empty);
            Assert.NotEmpty(Osszesito(w, "nyomtat_napi_Click"));
            // With everyone included the summary has seven rows. After Kati's row is selected, the
            // rows from the third on are opening stock, her single purchase (shortened type plus
            // buyer), change and closing stock.
            Assert.Equal(7, Sorcimkek(w).Count);
            ListView lv = M<ListView>(w, "listView_osszesito");
            ListViewItem kati = lv.Items.Cast<ListViewItem>().First(i => i.Text == "Kezelő Kati");
            // The click lands 2 units below the top of Kati's item, so hit-testing by y picks her
            // row.
            Seged.Hiv(w, "listView_osszesito_MouseDown", lv, new MouseEventArgs(MouseButtons.Left, 1, 10, kati.Bounds.Y + 2, 0));
            Assert.NotEmpty(Osszesito(w, "nyomtat_napi_Click"));
            Assert.Equal(new[] { "Nyitó készlet", "(Vásá..) Bodnár Béla", "Változás", "Záró készlet" }, Sorcimkek(w).Skip(2));
        }

        [Fact]
        public void Bizomanyosi_elszamolas_datumkozre_bizomanyos_nelkul_uzenet()
        {
            User1 w = Seged.Ablak("admin");
            Termek(w.db, 1, "0"); Termek(w.db, 2, "1");
            Mozgas(w.db, "Visz", "3041", "62888", null, DateTime.Today.AddDays(-3));
            Mozgas(w.db, "Visz", "3041", "62888", null, DateTime.Today.AddDays(-40));
            // Without a chosen consignee, the only message asks to pick one first.
            List<string> u = Ablakokkal(() => Seged.Hiv(w, "nyomtat_biz_Click", null, EventArgs.Empty));
            Assert.Equal(new[] { "Válassz bizományost először!" }, u);
            ComboBox cb = M<ComboBox>(w, "cb_nyomtatas_bizlista");
            cb.SelectedItem = cb.Items.Cast<Raktar>().First(r => r.raktarkod == "62888");
            // A ten-day range includes the delivery from 3 days ago but not the one from 40 days
            // ago. That older one counts only in opening stock, whose second cell is 2, matching
            // its P1 quantity.
            M<DateTimePicker>(w, "dtp_nyomtatas_biz_tol").Value = DateTime.Today.AddDays(-10);
            M<DateTimePicker>(w, "dtp_nyomtatas_biz_ig").Value = DateTime.Today;
            Assert.Single(Osszesito(w, "nyomtat_biz_Click"));
            List<string> sorok = Sorcimkek(w);
            Assert.Equal(new[] { "Nyitó készlet", "(Visz) " + DateTime.Today.AddDays(-3).ToShortDateString(), "Változás", "Záró készlet" }, sorok.Skip(2));
            Assert.Equal("2", M<List<List<string>>>(M<Nyomtato>(w, "nyomtato"), "sorok")[2][1]);
        }

        [Fact]
        public void Leltar_pontos_idovel_vagy_napra_es_rendeles_a_vagolapon()
        {
            User1 w = Seged.Ablak("admin");
            Termek(w.db, 1, "0"); Termek(w.db, 2, "1");
            new Config().Set(w.db, "RendelesEleje", "", "Kedves Pest!");
            // 20 units of P1 arrive at 8:00 and 5 leave at 16:00, with the cut-off at 12:00.
            // Counting whole days, the shop's Termék 1 cell shows 15 (20 - 5). With
            // checkBox_leltar_time the exact time applies, and only the 8:00 arrival counts,
            // giving 20.
            Mozgas(w.db, "Feltöltés", "3000", "3041", null, DateTime.Today.AddHours(8), "admin", 20);
            Mozgas(w.db, "Vásárlás", "3041", "3042", "Ács Anna", DateTime.Today.AddHours(16), "admin", 5);
            M<DateTimePicker>(w, "dtp_leltar_ig").Value = DateTime.Today.AddHours(12);
            // A User-type login gets only the permission message.
            w.user = new LoginInfo { usernev = "peldanev", tipus = "User" };
            Assert.Equal(new[] { "Ehhez nincsen jogosultságod!" }, Ablakokkal(() => Seged.Hiv(w, "nyomtat_leltar_Click", null, EventArgs.Empty)));
            w.user = new LoginInfo().Load(w.db, "admin");
            List<string> u = new List<string>();
            Assert.NotEmpty(Osszesito(w, "nyomtat_leltar_Click", u));
            // The missing energy database produces a message, yet pages still print. The order
            // text copied to the clipboard starts with the RendelesEleje config value.
            Assert.Contains("Nincs meg az energy adatbázis!", u);
            Assert.StartsWith("Kedves Pest!", Clipboard.GetText());
            List<List<string>> sorok = M<List<List<string>>>(M<Nyomtato>(w, "nyomtato"), "sorok");
            // The column is found by the product name in the header row sorok[0].
            Assert.Equal("15", sorok.First(s => s[0] == "Üzlet (Szeged)")[sorok[0].IndexOf("Termék 1")]);
            M<CheckBox>(w, "checkBox_leltar_time").Checked = true;
            Osszesito(w, "nyomtat_leltar_Click");
            sorok = M<List<List<string>>>(M<Nyomtato>(w, "nyomtato"), "sorok");
            Assert.Equal("20", sorok.First(s => s[0] == "Üzlet (Szeged)")[sorok[0].IndexOf("Termék 1")]);
        }

        [Fact]
        public void Lejarati_lista_a_torzsklub_vasarloirol_nev_szerint()
        {
            User1 w = Seged.Ablak("admin");
            foreach (string n in new[] { "Zsiga Béla", "Ács Anna", "Éles Ildikó" })
                new Vasarlo { nev = n, kartyaszam = "36" + n.Length, lejar = "2026.10", homeclub = new Raktar().Load(w.db, "3040") }.Save(w.db);
            new Vasarlo { nev = "Pesti Pál", kartyaszam = "3699", homeclub = new Raktar().Load(w.db, "3000") }.Save(w.db);
            ComboBox cb = M<ComboBox>(w, "comboBox_homeclub");
            cb.SelectedItem = cb.Items.Cast<Raktar>().First(r => r.raktarkod == "3040");
            Assert.Single(Osszesito(w, "button_lejaratnyomtatas_Click"));
            // The expected order needs culture-aware comparison, since ordinal comparison would
            // put Á and É after Z.
            Assert.Equal(new[] { "Ács Anna", "Éles Ildikó", "Zsiga Béla" }, M<List<Vasarlo>>(M<Nyomtato>(w, "nyomtato"), "lista").Select(v => v.nev));
        }
    }
}
