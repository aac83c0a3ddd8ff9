/*
 * Holds simple data objects backed by the in-memory DataSet of OleDbAdatbazis. LoginInfo reads and
 * writes rows of the login table. Config reads and writes nev/flag/ertek rows of the config table
 * and turns the postal fee rows into PostaDij lists. Lookups build DataTable.Select filter strings
 * with every value passed through CsomagSorterCustom.EscapeFilter. Writes go through
 * db.InsertOrEditIfExists with a row filter and an array of values.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace adatbazis
{
    /// <summary>
    /// Egy felhasználó a login táblából. A passMD5 a jelszó MD5-je, amelynek 30. karaktere
    /// helyén a szint számjegye áll (0 Admin, 1 Vezető, 9 User).
    /// </summary>
    public class LoginInfo
    {
        public string usernev = "";
        public string realnev = "";
        public string tipus = "";
        public string passMD5 = "";
        public string cim = "";
        public string iranyitoszam = "";
        public string varos = "";
        public string telefon = "";
        /// <summary>
        /// Holds the name the object was loaded or last saved under; Save keys on it so that a
        /// changed usernev rewrites the same row. It is empty on a freshly constructed object.
        /// </summary>
        private string regiusernev = "";

        public LoginInfo()
        {
        }

        /// <summary>
        /// Név szerint tölt; ismeretlen névre null.
        /// </summary>
        public LoginInfo Load(OleDbAdatbazis db, string usernev)
        {
            // Returns null rather than this when no row matches, so callers must check. If names
            // repeat, the first row Select returns wins.
            DataRow[] dr = db.dataSet.Tables["login"].Select("usernev = '" + CsomagSorterCustom.EscapeFilter(usernev) + "'");
            if (dr.Length == 0) return null;
            return Load(dr[0]);
        }

        /// <summary>
        /// Név és tárolt jelszó-hash szerint tölt; ha nem egyezik, null.
        /// </summary>
        public LoginInfo Load(OleDbAdatbazis db, string usernev, string passMD5)
        {
            DataRow[] dr = db.dataSet.Tables["login"].Select("usernev = '" + CsomagSorterCustom.EscapeFilter(usernev) +
                "' AND passMD5 = '" + CsomagSorterCustom.EscapeFilter(passMD5) + "'");
            if (dr.Length == 0) return null;
            return Load(dr[0]);
        }

        /// <summary>
        /// Fills this instance and returns it, which lets new LoginInfo().Load(...) be used in one
        /// expression. Every column goes through ToString, so a DBNull field becomes an empty
        /// string.
        /// </summary>
        private LoginInfo Load(DataRow dr)
        {
            // regiusernev is set together with usernev, so a later Save targets this row even
            // after a rename.
            regiusernev = usernev = dr["usernev"].ToString();
            passMD5 = dr["passMD5"].ToString();
            tipus = dr["tipus"].ToString();
            realnev = dr["realnev"].ToString();
            cim = dr["cim"].ToString();
            iranyitoszam = dr["iranyitoszam"].ToString();
            varos = dr["varos"].ToString();
            telefon = dr["telefon"].ToString();
            return this;
        }

        public void Save(OleDbAdatbazis db)
        {
            // Átnevezéskor a régi nevű sort írja felül.
            string kulcs = regiusernev != "" ? regiusernev : usernev;
            // Example: an object loaded as "anna" and renamed to "anna2" filters on 'anna' and
            // writes "anna2" as the new usernev. A new object with an empty regiusernev filters on
            // its own usernev.
            db.InsertOrEditIfExists("login", "usernev = '" + CsomagSorterCustom.EscapeFilter(kulcs) + "'",
                new string[] { usernev, passMD5, tipus, realnev, cim, iranyitoszam, varos, telefon });
            // After saving, the new name becomes the key, so a second Save doesn't look for the
            // old name again.
            regiusernev = usernev;
        }
    }

    public class Config
    {
        public int pajanlott;
        public int putanvet;
        public List<PostaDij> psulyok = new List<PostaDij>();
        public List<PostaDij> pertekek = new List<PostaDij>();

        /// <summary>
        /// Builds the filter for one config entry, identified by the pair of nev and flag.
        /// </summary>
        private static string Where(string nev, string flag)
        {
            return "nev = '" + CsomagSorterCustom.EscapeFilter(nev) + "' AND flag = '" + CsomagSorterCustom.EscapeFilter(flag) + "'";
        }

        public string Get(OleDbAdatbazis db, string nev, string flag)
        {
            DataRow[] dr = db.dataSet.Tables["config"].Select(Where(nev, flag));
            // A missing entry gives an empty string, not null.
            if (dr.Length == 0) return "";
            return dr[0]["ertek"].ToString();
        }

        public void Set(OleDbAdatbazis db, string nev, string flag, string ertek)
        {
            db.InsertOrEditIfExists("config", Where(nev, flag), new string[] { nev, flag, ertek });
        }

        /// <summary>
        /// A postadíjak: ajánlott és utánvét díja, súlysávok (flag = a sáv felső határa grammban)
        /// és értéksávok (flag = a sáv felső határa forintban), ertek = a díj.
        /// </summary>
        public void LoadPostaDijak(OleDbAdatbazis db)
        {
            // Both rows must exist with numeric values: Get returns "" for a missing row, and
            // Convert.ToInt32 throws on that.
            pajanlott = Convert.ToInt32(Get(db, "PostaAjanlott", ""));
            putanvet = Convert.ToInt32(Get(db, "PostaUtanvet", ""));
            psulyok = LoadSavok(db, "PostaSuly");
            pertekek = LoadSavok(db, "PostaErtek");
        }

        /// <summary>
        /// Every config row with this nev becomes one band, whatever its flag. flag and ertek must
        /// be integer strings. No sorting is applied here, so the bands keep the order Select
        /// returns.
        /// </summary>
        private List<PostaDij> LoadSavok(OleDbAdatbazis db, string nev)
        {
            List<PostaDij> lista = new List<PostaDij>();
            foreach (DataRow dr in db.dataSet.Tables["config"].Select("nev = '" + CsomagSorterCustom.EscapeFilter(nev) + "'"))
            {
                PostaDij pd = new PostaDij();
                pd.nev = nev;
                pd.limit = Convert.ToInt32(dr["flag"].ToString());
                pd.ertek = Convert.ToInt32(dr["ertek"].ToString());
                lista.Add(pd);
            }
            return lista;
        }
    }

    public class Osszesito
    {
        public LoginInfo li;
        public int bevetel;
        public int korrekcio;

        public Osszesito(LoginInfo li)
        {
            this.li = li;
        }
    }

    public class EnergyVasarlo
    {
        public string kod;
        public string kartyaszam;
        public string lejar;

        public EnergyVasarlo(string kod, string kartyaszam, string lejar)
        {
            this.kod = kod;
            this.kartyaszam = kartyaszam;
            this.lejar = lejar;
        }
    }
}
