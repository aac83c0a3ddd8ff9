/*
 * Exercises the data layer directly against a fresh database from Seged.UjDb, with no window
 * involved. Three builders create fixtures that later steps depend on. Termek saves an Aru and a
 * one-item Csomag, then reloads it so its tetelek[0].aru can seed offers. Akcio saves a multi-item
 * package with a given validity. Mozgas saves a stock movement carrying the given packages at
 * their current mennyiseg. The facts then check config storage, offer matching and splitting in
 * Kosar, postage charges, stock queries over date ranges, custom sorting, totals and formatting,
 * movement lists and login lookup.
 */
using System;
using System.Collections.Generic;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    public class AdatTests
    {
        /// <summary>
        /// Returns the package reloaded by its csomagkod rather than cs itself, so callers see what
        /// Save stored; csomagkod is only available after Save. Every product built here gets min
        /// 1, max 10 and one unit per box.
        /// </summary>
        public static Csomag Termek(OleDbAdatbazis db, string arukod, string nev, int ar, int suly)
        {
            Aru aru = new Aru();
            aru.arukod = arukod; aru.arunev = nev; aru.suly = suly; aru.min = 1; aru.max = 10; aru.dbPerDoboz = 1;
            aru.Save(db);
            Csomag cs = new Csomag();
            cs.csomagnev = nev; cs.valid = "1"; cs.price = ar;
            cs.tetelek.Add(new Tetel(aru, 1));
            cs.Save(db);
            return new Csomag().Load(db, cs.csomagkod);
        }

        /// <summary>
        /// Unlike Termek, this returns the saved object without reloading it; callers only need the
        /// row to exist so that Arlista.load_all can pick it up.
        /// </summary>
        static Csomag Akcio(OleDbAdatbazis db, string valid, int ar, params Tetel[] tetelek)
        {
            Csomag cs = new Csomag();
            cs.csomagnev = "Akció"; cs.valid = valid; cs.price = ar;
            cs.tetelek.AddRange(tetelek);
            cs.Save(db);
            return cs;
        }

        /// <summary>
        /// Each package is added with its mennyiseg at call time, so tests set that field before
        /// calling, and one Csomag can be reused with different quantities across calls. datum and
        /// valosdatum both get the date's default string form, and vasarlo.kod is "-1" for every
        /// movement built here.
        /// </summary>
        public static Mozgas Mozgas(OleDbAdatbazis db, string tipus, string bol, string ba, DateTime datum, string creator, params Csomag[] csomagok)
        {
            Mozgas m = new Mozgas();
            m.tipus = tipus; m.raktarbol = bol; m.raktarba = ba; m.vasarlo.kod = "-1";
            m.datum = m.valosdatum = datum.ToString();
            m.creator = new LoginInfo(); m.creator.usernev = creator;
            foreach (Csomag cs in csomagok) m.kosar.Inc(cs, cs.mennyiseg);
            m.Save(db);
            return m;
        }

        [Fact]
        public void Config_Set_utan_Get_az_uj_erteket_adja()
        {
            // An unset key reads back as the given default "". The first Set stores a value
            // containing apostrophes and the second overwrites it; the final Select proves the key
            // still has exactly one row rather than one per Set.
            OleDbAdatbazis db = Seged.UjDb();
            Assert.Equal("", new Config().Get(db, "RendelesEleje", ""));
            new Config().Set(db, "RendelesEleje", "", "Kedves 'Pest'!");
            new Config().Set(db, "RendelesEleje", "", "Szia!");
            Assert.Equal("Szia!", new Config().Get(db, "RendelesEleje", ""));
            Assert.Single(db.dataSet.Tables["config"].Select("nev = 'RendelesEleje'"));
        }

        [Fact]
        public void Havi_akcio_annyiszor_ahanyszor_a_kosar_fedi_es_szetbonthato()
        {
            OleDbAdatbazis db = Seged.UjDb();
            // Worked case: the current-month offer needs 2 Alma and 1 Barack for 2000. With 7 Alma
            // and 5 Barack it fits min(7/2, 5/1) = 3 times, leaving 1 Alma and 2 Barack, so the
            // total is 3*2000 + 1000 + 2*500 = 8000.
            Csomag a = Termek(db, "100", "Alma", 1000, 10), b = Termek(db, "200", "Barack", 500, 10);
            Akcio(db, DateTime.Today.ToString("yyyyMM"), 2000, new Tetel(a.tetelek[0].aru, 2), new Tetel(b.tetelek[0].aru, 1));
            // This offer is dated next month, and Assert.Single below expects load_all to list
            // only the current one.
            Akcio(db, DateTime.Today.AddMonths(1).ToString("yyyyMM"), 1, new Tetel(a.tetelek[0].aru, 1));
            Arlista arl = new Arlista().load_all(db);
            Assert.Single(arl.akcio);
            Kosar k = new Kosar(arl.akcio);
            k.Inc(a, 7); k.Inc(b, 5);
            k.CheckAkcio();
            Assert.Equal(3, k.kosar.Find(c => c.csomagnev == "Akció").mennyiseg);
            Assert.Equal(1, k.Contains(a));
            Assert.Equal(2, k.Contains(b));
            Assert.Equal(3 * 2000 + 1000 + 2 * 500, k.TotalValue());
            // SplitAkcios with the base price list turns the 3 offers back into their parts,
            // giving 7 and 5 again as two separate lines.
            k.SplitAkcios(arl.alap);
            Assert.Equal(7, k.Contains(a));
            Assert.Equal(5, k.Contains(b));
            Assert.Equal(2, k.kosar.Count);
        }

        [Fact]
        public void Bizomanyosi_akcio_csak_a_bizomanyosi_listaban()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Csomag a = Termek(db, "100", "Alma", 1000, 10);
            // With validity "3" the offer is expected only in bizomanyosakc, not in akcio. A cart
            // built on that list prices 2 Alma at 2 x 800 = 1600 instead of 2000.
            Akcio(db, "3", 800, new Tetel(a.tetelek[0].aru, 1));
            Arlista arl = new Arlista().load_all(db);
            Assert.Empty(arl.akcio);
            Kosar k = new Kosar(arl.bizomanyosakc);
            k.Inc(a, 2);
            k.CheckAkcio();
            Assert.Equal(1600, k.TotalValue());
            Assert.True(a.AkcioCheck(arl.bizomanyosakc));
        }

        [Fact]
        public void Posta_boritekot_es_dijat_ad_a_suly_es_ertek_savok_szerint()
        {
            OleDbAdatbazis db = Seged.UjDb();
            // Each unit weighs 120, so two units give the 240 used by the existing comment. On an
            // empty cart posta adds nothing. Calling it again on a filled cart leaves SendValue
            // unchanged, so the charges are not added twice.
            Csomag a = Termek(db, "100", "Alma", 1000, 120);
            Kosar k = new Kosar();
            k.posta(db, true);
            Assert.Empty(k.kosar);
            k.Inc(a, 2);
            k.posta(db, true);
            // 240 g: a 250 g-os sáv (390), ajánlott 475, utánvét 330; az érték 50000 alatt: 0.
            Assert.Equal(-(475 + 330 + 390), k.SendValue());
            Assert.Equal("Boríték kicsi", k.kosar.Find(c => c.csomagnev.StartsWith("Boríték")).csomagnev);
            k.posta(db, true);
            Assert.Equal(-(475 + 330 + 390), k.SendValue());
            // chgboritek switches between the small and the large envelope, so two calls return to
            // the small one.
            k.chgboritek(db);
            Assert.Equal("Boríték nagy", k.kosar.Find(c => c.csomagnev.StartsWith("Boríték")).csomagnev);
            k.chgboritek(db);
            Assert.Equal("Boríték kicsi", k.kosar.Find(c => c.csomagnev.StartsWith("Boríték")).csomagnev);
            // SetSuly overrides the weight: at 600 the band charge becomes 650. After setting 100
            // and calling posta with false, SendValue is 0 and no envelope line remains.
            k.SetSuly(600, db);
            Assert.Equal(600, k.Suly);
            k.posta(db, true);
            Assert.Equal(-(475 + 330 + 650), k.SendValue());
            k.SetSuly(100, db);
            Assert.Equal(100, k.Suly);
            k.posta(db, false);
            Assert.Equal(0, k.SendValue());
            Assert.Null(k.kosar.Find(c => c.csomagnev.StartsWith("Boríték")));
        }

        [Fact]
        public void Keszlet_datumkozben_a_part_egyszer_olvassa()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Csomag a = Termek(db, "100", "Alma", 1000, 10);
            // Timeline: 10 arrive in 3041 three days ago, 4 leave for 3043 yesterday, and the paid
            // pair then moves those 4 from 3043 to 3042.
            a.mennyiseg = 10;
            Mozgas(db, "Feltöltés", "3040", "3041", DateTime.Today.AddDays(-3), "admin", a);
            a.mennyiseg = 4;
            Mozgas posta = Mozgas(db, "Posta", "3041", "3043", DateTime.Today.AddDays(-1), "admin", a);
            // A kifizetett csomag párja a postai mozgás tételeit olvassa, nem a sajátját.
            Mozgas fizetve = new Mozgas().Load(db, posta.mozgaskod);
            // The copy's mozgaskod is cleared so Save stores a new movement, and the two movements
            // then point at each other through par. The Select below proves the paid movement has
            // no item rows of its own.
            fizetve.mozgaskod = ""; fizetve.par = posta.mozgaskod; fizetve.tipus = "Posta fizetve";
            fizetve.raktarbol = "3043"; fizetve.raktarba = "3042";
            fizetve.Save(db);
            posta.par = fizetve.mozgaskod; posta.Save(db);
            Assert.Empty(db.dataSet.Tables["tetelek"].Select("mozgaskod = '" + fizetve.mozgaskod + "'"));
            // Over all dates 3041 holds 10 - 4 = 6. Up to two days ago only the first movement
            // counts, giving 10. 3043 nets to zero and is absent from the result, while 3042
            // receives 4 through the paired movement's items, counted once.
            Assert.Equal(6, new Kosar().KeszletCs(db, "3041", DateTime.MinValue, DateTime.MaxValue, false)[0].mennyiseg);
            Assert.Equal(10, new Kosar().KeszletCs(db, "3041", DateTime.MinValue, DateTime.Today.AddDays(-2), false)[0].mennyiseg);
            Assert.Empty(new Kosar().KeszletCs(db, "3043", DateTime.MinValue, DateTime.MaxValue, false));
            Assert.Equal(4, new Kosar().KeszletCs(db, "3042", DateTime.MinValue, DateTime.MaxValue, false)[0].mennyiseg);
        }

        [Fact]
        public void Sajat_sorrendben_a_tetel_nelkuli_csomagok_elol_egymas_kozt_egyenloek()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Csomag a = Termek(db, "100", "Alma", 1000, 10);
            // K1 and K2 have no items. They compare equal to each other and sort before a, which
            // has an item, in either argument order.
            CsomagSorterCustom s = new CsomagSorterCustom().Load(db, "Saját", new List<Csomag> { a });
            Csomag k1 = new Csomag { csomagkod = "K1" }, k2 = new Csomag { csomagkod = "K2" };
            Assert.Equal(new[] { 0, 0, -1, 1 }, new[] { s.Compare(k1, k1), s.Compare(k1, k2), s.Compare(k1, a), s.Compare(a, k1) });
        }

        [Fact]
        public void Osszegek_es_formazas()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Csomag a = Termek(db, "100", "Alma", 1000, 10);
            // A price of -1 makes the quantity act as an amount, so 250 units subtract 250.
            // TotalReal sums only the goods, 3 x 1000; TotalArkorrekcio sums only the correction;
            // TotalValue sums both: 3000 - 250 = 2750.
            Csomag kedvezmeny = new Csomag(); kedvezmeny.csomagnev = "Törzsvásárló"; kedvezmeny.valid = "9"; kedvezmeny.price = -1; kedvezmeny.Save(db);
            Kosar k = new Kosar();
            k.Inc(a, 3);
            k.Inc(kedvezmeny, 250);
            Assert.Equal(2750, k.TotalValue());
            Assert.Equal(3000, k.TotalReal());
            Assert.Equal(-250, k.TotalArkorrekcio());
            // Amounts use dots as thousand separators and a ",-" suffix, and negative amounts keep
            // their minus sign.
            Assert.Equal("2.750,-", k.TotalValueToString());
            Assert.Equal("-250,-", k.FormatValue(-250));
            Assert.Equal("1.234.567,-", k.FormatValue(1234567));
        }

        [Fact]
        public void Listak_a_fulek_mozgasait_adjak()
        {
            OleDbAdatbazis db = Seged.UjDb();
            Csomag a = Termek(db, "100", "Alma", 1000, 10);
            a.mennyiseg = 1;
            // Six movements are saved: five dated now and one purchase dated yesterday, with one
            // of them created by a second user.
            Mozgas(db, "Vásárlás", "3041", "3042", DateTime.Now, "admin", a);
            Mozgas(db, "Vásárlás", "3041", "3042", DateTime.Now.AddDays(-1), "admin", a);
            Mozgas(db, "Posta", "3041", "3043", DateTime.Now, "bori", a);
            Mozgas(db, "Visz", "3041", "62888", DateTime.Now, "admin", a);
            Mozgas(db, "Számla", "3042", "3000", DateTime.Now, "admin", a);
            Mozgas(db, "Rendelés", "62888", "62888", DateTime.Now, "admin", a);
            Listak l = new Listak();
            // The day filter keeps only today's purchase. Of the five movements dated today the
            // daily list returns 4, and RemoveSzamla then removes one entry from that same list
            // object. Filtering the daily list by the second user's LoginInfo leaves only that
            // user's movement.
            Assert.Single(l.LoadVasarlasMozgasok(db, DateTime.Today, DateTime.Today));
            Assert.Single(l.LoadPostaKuldott(db, DateTime.MinValue, DateTime.MaxValue));
            Assert.Single(l.LoadBizomanyosMozgasok(db, DateTime.Today, DateTime.Today));
            Assert.Single(l.LoadBizomanyosMozgasok(db, "62888", DateTime.Today, DateTime.Today));
            Assert.Single(l.LoadRendelesek(db, "62888"));
            List<Mozgas> napi = l.LoadNapiMozgasok(db, DateTime.Today, DateTime.Today, true);
            Assert.Equal(4, napi.Count);
            new Listak().RemoveSzamla(napi);
            Assert.Equal(3, napi.Count);
            LoginInfo bori = new LoginInfo(); bori.usernev = "bori";
            Assert.Equal("Posta", Assert.Single(l.LoadNapiMozgasok(db, DateTime.Today, DateTime.Today, true, bori)).tipus);
        }

        [Fact]
        public void LoginInfo_nev_es_jelszo_szerint_tolt_es_atnevezve_ment()
        {
            OleDbAdatbazis db = Seged.UjDb();
            // An unknown user loads as null. Loading by name plus hash needs the stored passMD5 to
            // match, so the hash of the username is refused. After the rename and Save, the old
            // name no longer loads, and the new name carries the same real name, so the row was
            // updated rather than copied.
            Assert.Null(new LoginInfo().Load(db, "nincsilyen"));
            LoginInfo admin = new LoginInfo().Load(db, "admin");
            Assert.Equal("Admin", admin.tipus);
            Assert.NotNull(new LoginInfo().Load(db, "admin", admin.passMD5));
            Assert.Null(new LoginInfo().Load(db, "admin", User1.HashString("admin")));
            admin.usernev = "fonok";
            admin.Save(db);
            Assert.Null(new LoginInfo().Load(db, "admin"));
            Assert.Equal("Rendszergazda", new LoginInfo().Load(db, "fonok").realnev);
        }
    }
}
