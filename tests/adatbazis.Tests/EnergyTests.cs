using System;
using System.Collections.Generic;
using System.IO;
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
        private static OleDbAdatbazis UjDb()
        {
            Environment.CurrentDirectory = Seged.UjMappa();
            return new OleDbAdatbazis("cucc.db");
        }

        private static void Tabla(string tabla, params string[] sorok)
        {
            string mappa = Path.Combine("C", "Program Files", "SoftWare", "324", "db", "EnergyK.mdb");
            Directory.CreateDirectory(mappa);
            File.WriteAllLines(Path.Combine(mappa, tabla + ".csv"), sorok);
        }

        private static void EnergyTermek(OleDbAdatbazis db, string arukod)
        {
            Aru aru = new Aru { arukod = arukod, arunev = "Termék " + arukod };
            aru.Save(db);
            Csomag cs = new Csomag { csomagkod = "", csomagnev = aru.arunev, valid = "0", price = 100 };
            cs.tetelek.Add(new Tetel(aru, 1));
            cs.Save(db);
        }

        [Fact]
        public void Lejarat_a_kartyaszam_szerint()
        {
            OleDbAdatbazis db = UjDb();
            Assert.Equal("", db.GetExpiration("123"));
            Tabla("Zakaznici", "CISLO,REG_DO,ZAKAZNIK", "1234,202401,Nagy Béla", "123,202512,\"Kiss, Anna\"");
            Assert.Equal("202512", db.GetExpiration("123"));
            Assert.Equal("000000", db.GetExpiration("999"));
        }

        [Fact]
        public void Energy_keszlet_es_prospektus_hiany()
        {
            OleDbAdatbazis db = UjDb();
            EnergyTermek(db, "1001");
            EnergyTermek(db, "1002");
            Assert.ThrowsAny<Exception>(() => new Kosar().KeszletCsEnergy(db, new Processwatcher(null)));
            Tabla("Zasoby", "SKLCIS,MATCIS,SKLSTAV", "32400,1001,5", "32400,1002,3", "32400,8001,10", "32500,1001,99");
            Tabla("TovarBalicek", "MATCIS,MatcisBal", "5001,8001", "5001,1001", "5001,1002");

            List<Csomag> keszlet = new Kosar().KeszletCsEnergy(db, new Processwatcher(null));
            Assert.Equal(new[] { -5, -3 }, keszlet.ConvertAll(cs => cs.mennyiseg));
            List<Csomag> hiany = new Kosar().Prospektus(db, new Processwatcher(null));
            Assert.Equal(new[] { 2, 2 }, hiany.ConvertAll(cs => cs.mennyiseg));
        }
    }
}
