/*
 * Holds one price-list package with its items and the quantity used in a basket, and maps it to
 * the arlista, csomagok and aruk tables. Load reads the arlista row, then rebuilds the item list
 * by joining each csomagok row to its aruk row. Save writes the arlista row and replaces all of
 * the package's csomagok rows. Value and weight are derived from price, item weights and
 * mennyiseg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace adatbazis
{
    /// <summary>
    /// Egy árlista-csomag: egy termék, vagy akciós csomag több tétellel. A valid kódjai:
    /// "0" energy termék, "1" egyéb termék, "2" törölt, "3" bizományosi akció, "ÉÉÉÉHH" havi
    /// akció, "7" rejtett (borítékok, súlykorrekció), "8" többletköltség, "9" kedvezmény.
    /// </summary>
    public class Csomag
    {
        public string csomagkod = "";
        public string csomagnev = "";
        public List<Tetel> tetelek = new List<Tetel>();
        public string valid = "";
        public int mennyiseg = 0;
        public int price = 0;
        public Color szin = Color.Black;

        public Csomag()
        {
        }

        public Csomag Load(OleDbAdatbazis db, string csomagkod)
        {
            this.csomagkod = csomagkod;
            DataRow[] dr = db.dataSet.Tables["arlista"].Select("csomagkod = '" + CsomagSorterCustom.EscapeFilter(csomagkod) + "'");
            // An unknown code yields a package with only csomagkod set and the default name, price
            // and colour.
            if (dr.Length == 0) return this;
            csomagnev = dr[0]["csomagnev"].ToString();
            valid = dr[0]["ervenyes"].ToString();
            price = Convert.ToInt32(dr[0]["ar"].ToString());
            // The colour is stored as the ToArgb integer that Save writes, so it round-trips.
            szin = Color.FromArgb(Convert.ToInt32(dr[0]["szin"].ToString()));
            tetelek = new List<Tetel>();
            foreach (DataRow row in db.dataSet.Tables["csomagok"].Select("csomagkod = '" + CsomagSorterCustom.EscapeFilter(csomagkod) + "'"))
            {
                DataRow[] arurow = db.dataSet.Tables["aruk"].Select("arukod = '" + CsomagSorterCustom.EscapeFilter(row["arukod"].ToString()) + "'");
                // Items whose article is missing from aruk are skipped, so the load does not fail
                // on them.
                if (arurow.Length == 0) continue;
                Aru aru = new Aru();
                aru.arukod = arurow[0]["arukod"].ToString();
                aru.arunev = arurow[0]["arunev"].ToString();
                aru.suly = Convert.ToInt32(arurow[0]["suly"].ToString());
                aru.min = Convert.ToInt32(arurow[0]["min"].ToString());
                aru.max = Convert.ToInt32(arurow[0]["max"].ToString());
                aru.dbPerDoboz = Convert.ToInt32(arurow[0]["doboz"].ToString());
                tetelek.Add(new Tetel(aru, Convert.ToInt32(row["darab"].ToString())));
            }
            return this;
        }

        public void Save(OleDbAdatbazis db)
        {
            // The returned key replaces csomagkod, and the following steps use that value to key
            // the item rows.
            csomagkod = db.InsertOrEditIfExists("arlista", "csomagkod = '" + CsomagSorterCustom.EscapeFilter(csomagkod) + "'",
                new string[] { csomagkod, csomagnev, valid, price.ToString(), szin.ToArgb().ToString() });
            // The old item rows are deleted before the current list is added, so the table ends up
            // holding only the rows for tetelek.
            foreach (DataRow row in db.dataSet.Tables["csomagok"].Select("csomagkod = '" + CsomagSorterCustom.EscapeFilter(csomagkod) + "'"))
                row.Delete();
            foreach (Tetel t in tetelek)
                db.AddRow("csomagok", csomagkod, t.aru.arukod, t.mennyiseg.ToString());
        }

        public Csomag Clone()
        {
            // MemberwiseClone copies the fields, and tetelek gets a new list so that adding or
            // removing items in the clone leaves the original's list alone.
            Csomag cs = (Csomag)MemberwiseClone();
            cs.tetelek = new List<Tetel>(tetelek);
            return cs;
        }

        public int TotalValue()
        {
            return price * mennyiseg;
        }

        public string TotalValueToString()
        {
            return new Kosar().FormatValue(TotalValue());
        }

        /// <summary>
        /// A sor súlya grammban; a súlykorrekció súlya maga a mennyisége.
        /// </summary>
        public int suly()
        {
            // A weight-correction line carries grams in mennyiseg, so its quantity is its weight.
            if (csomagnev.ToLower() == "súlykorrekció") return mennyiseg;
            int s = 0;
            foreach (Tetel t in tetelek)
                s += t.aru.suly * t.mennyiseg * mennyiseg;
            return s;
        }

        public string ToStringForListView()
        {
            return mennyiseg + " x " + csomagnev + " = " + TotalValueToString();
        }

        /// <summary>
        /// Igaz, ha a csomag terméke szerepel valamelyik akcióban.
        /// </summary>
        public bool AkcioCheck(List<Csomag> akciok)
        {
            // Only the first item's article code is matched, against every item of every offer. An
            // empty package never counts as being in an offer.
            if (tetelek.Count == 0) return false;
            foreach (Csomag akcio in akciok)
                foreach (Tetel t in akcio.tetelek)
                    if (t.aru.arukod == tetelek[0].aru.arukod)
                        return true;
            return false;
        }

        public override string ToString()
        {
            // Quantity 0, as in price lists, shows the bare name. Otherwise the text reads like "3
            // x name".
            if (mennyiseg == 0) return csomagnev;
            return mennyiseg + " x " + csomagnev;
        }
    }

    /// <summary>
    /// Article data with weight, min, max and per-box count. Save writes all six fields to aruk,
    /// inserting or updating by arukod.
    /// </summary>
    public class Aru
    {
        public string arukod = "";
        public string arunev = "";
        public int suly;
        public int min;
        public int max;
        public int dbPerDoboz;

        public void Save(OleDbAdatbazis db)
        {
            db.InsertOrEditIfExists("aruk", "arukod = '" + CsomagSorterCustom.EscapeFilter(arukod) + "'",
                new string[] { arukod, arunev, suly.ToString(), min.ToString(), max.ToString(), dbPerDoboz.ToString() });
        }
    }
}
