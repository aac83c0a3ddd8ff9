/*
 * Tests the import paths that read an external customer and stock store, which here is a set of
 * CSV files that Tabla writes under a fixed relative path in the working directory. Zakaznici
 * writes three customer rows shared by the card-expiry and import tests. Each test gets a window
 * from Seged.Ablak, writes the files, then triggers the main window's handlers by reflection.
 * Uzenetek collects the text of message boxes closed during an action, and Kartya summarizes
 * matching vasarlo rows by card number for compact asserts.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    /// <summary>
    /// Az energy adatbázis (stubs/OleDb): táblái CSV fájlok a munkamappa
    /// C/Program Files/SoftWare/324/db/EnergyK.mdb mappájában.
    /// </summary>
    public class EnergyTests
    {
        private static void Tabla(string tabla, params string[] sorok)
        {
            // The table name becomes the file name with a .csv extension, and the first string is
            // the header row. An existing file is overwritten, so a test can rewrite a table.
            string mappa = Path.Combine("C", "Program Files", "SoftWare", "324", "db", "EnergyK.mdb");
            Directory.CreateDirectory(mappa);
            File.WriteAllLines(Path.Combine(mappa, tabla + ".csv"), sorok);
        }

        private static void Zakaznici()
        {
            // The first customer's name is quoted because it contains a comma, and the import test
            // expects that comma to be kept.
            Tabla("Zakaznici", "CISLO,REG_DO,SPONZOR,MESTO,ZAKAZNIK,ULICE,PSC",
                "123,202512,62888,Gyula,\"Kiss, Anna\",Fő u. 1.,5700",
                "1234,202402,1,Békéscsaba,Nagy Béla,Petőfi u. 2.,5600",
                "555,202601,1,Budapest,Tóth Ede,Váci út 3.,1134");
        }

        /// <summary>Futtatja a munkát; az üzenetablakokat OK-val bezárja, a szövegüket visszaadja.</summary>
        private static List<string> Uzenetek(Action munka)
        {
            // A null handler leaves each box to be closed with its default answer. The returned
            // list is a copy, so later actions do not change it.
            using (Seged.Valaszolo(null))
                munka();
            return new List<string>(Seged.Uzenetek);
        }

        private static string Kartya(User1 w, string kartyaszam)
        {
            // Result format: the count, then name, lejar and homeclub for each row, separated by
            // spaces. No match gives "0 ", and an empty homeclub leaves a trailing space.
            DataRow[] r = w.db.dataSet.Tables["vasarlo"].Select("kartyaszam = '" + kartyaszam + "'");
            return r.Length + " " + string.Join(" ", r.Select(x => x["nev"] + " " + x["lejar"] + " " + x["homeclub"]));
        }

        [Fact]
        public void Valasztott_vasarlo_kartyajanak_lejarata()
        {
            User1 w = Seged.Ablak("admin");
            Zakaznici();
            ComboBox nev = Seged.Mezo<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev");
            // Card 123 is in the customer file with REG_DO 202512, so the label shows the last day
            // of that month. Card 777 is absent, and the label is cleared.
            foreach (string kartya in new[] { "123", "777" })
            {
                nev.Items.Clear();
                nev.Items.Add("Kiss");
                nev.Items.Add(new Vasarlo { kod = "1", nev = "Kiss Anna", kartyaszam = kartya });
                nev.SelectedIndex = 1;
                Seged.Hiv(w, "comboBox_arumozgas_SelectionChangeCommitted", nev, EventArgs.Empty);
                Assert.Equal(kartya == "123" ? "2025. 12. 31. -ig" : "", Seged.Mezo<Label>(w, "label_ervenyes2").Text);
            }
        }

        [Fact]
        public void Kartyak_lejaratanak_frissitese()
        {
            User1 w = Seged.Ablak("admin");
            Zakaznici();
            // After the refresh, the stored card "00 123" is found as 123 with the expiry taken
            // from the file. A card missing from the file gets 0000.00.
            new Vasarlo { nev = "Kiss Anna", kartyaszam = "00 123", lejar = "2020.01" }.Save(w.db);
            new Vasarlo { nev = "Nagy Béla", kartyaszam = "1234" }.Save(w.db);
            new Vasarlo { nev = "Ismeretlen", kartyaszam = "777", lejar = "2021.05" }.Save(w.db);
            Assert.Equal(new[] { "Kész!" }, Uzenetek(() => Seged.Hiv(w, "button9_Click", null, EventArgs.Empty)));
            Assert.Equal("1 Kiss Anna 2025.12 ", Kartya(w, "123"));
            Assert.Equal("1 Nagy Béla 2024.02 ", Kartya(w, "1234"));
            Assert.Equal("1 Ismeretlen 0000.00 ", Kartya(w, "777"));
        }

        [Fact]
        public void Bekesi_vasarlok_atvetele_egyszer()
        {
            User1 w = Seged.Ablak("admin");
            Zakaznici();
            // The first run imports and the second reports only "ok". Each card still has a single
            // row afterwards, so repeating the import adds no duplicates. Cards 123 and 1234 are
            // imported with homeclub 62888, 555 is not, and the city comes from MESTO.
            Uzenetek(() => Seged.Hiv(w, "button10_Click_1", null, EventArgs.Empty));
            Assert.Equal(new[] { "ok" }, Uzenetek(() => Seged.Hiv(w, "button10_Click_1", null, EventArgs.Empty)));
            Assert.Equal("1 Kiss, Anna 2025.12 62888", Kartya(w, "123"));
            Assert.Equal("1 Nagy Béla 2024.02 62888", Kartya(w, "1234"));
            Assert.Equal("0 ", Kartya(w, "555"));
            Assert.Equal("Gyula", new Vasarlo().Load(w.db, w.db.dataSet.Tables["vasarlo"].Select("kartyaszam = '123'")[0]).posta.varos);
        }

        [Fact]
        public void Leltar_energy_es_prospektus_sorai()
        {
            Environment.CurrentDirectory = Seged.UjMappa();
            OleDbAdatbazis db = new OleDbAdatbazis("cucc.db");
            foreach (string arukod in new[] { "1001", "1002" })
            {
                Aru aru = new Aru { arukod = arukod, arunev = "Termék " + arukod, dbPerDoboz = 1 };
                aru.Save(db);
                Csomag cs = new Csomag { csomagnev = aru.arunev, valid = "0", price = 100 };
                cs.tetelek.Add(new Tetel(aru, 1));
                cs.Save(db);
            }
            Nyomtato ny = new Nyomtato { pw = new Processwatcher(null) };
            // Without the CSV folder, the report shows the missing-store message.
            Assert.Contains("Nincs meg az energy adatbázis!", Uzenetek(() => ny.PrepLeltar(db, DateTime.Now, new LoginInfo().Load(db, "admin"), true)));

            // Rows for store 32400 give 5 and 3 for the two products, matching the expected -5 and
            // -3; the 32500 row does not appear in them. The first row is searched for the product
            // name to find its column, and GetRange reads that column and the next.
            Tabla("Zasoby", "SKLCIS,MATCIS,SKLSTAV", "32400,1001,5", "32400,1002,3", "32400,8001,6", "32500,1001,99");
            Tabla("TovarBalicek", "MATCIS,MatcisBal", "5001,8001", "5001,1001", "5001,1002");
            Assert.DoesNotContain("Nincs meg az energy adatbázis!", Uzenetek(() => ny.PrepLeltar(db, DateTime.Now, new LoginInfo().Load(db, "admin"), true)));
            List<List<string>> sorok = Seged.Mezo<List<List<string>>>(ny, "sorok");
            int oszlop = sorok[0].IndexOf("Termék 1001");
            Assert.Equal(new[] { "-5", "-3" }, sorok.Find(s => s[0] == "Energy Pest szerint").GetRange(oszlop, 2));
            Assert.Equal(new[] { "-2", "-2" }, sorok.Find(s => s[0] == "Prospektus hiány").GetRange(oszlop, 2));
        }
    }
}
