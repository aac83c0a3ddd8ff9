/*
 * Orders Csomag objects by a named custom sequence kept in the "customorders" table. Load reads
 * the stored positions for a name, or LoadFromListView takes them from a list view's row order.
 * Either way, base price-list packages that are still missing are then appended at the end. Save
 * writes the map back under the same name, and Compare sorts with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace adatbazis
{
    public class CsomagSorterCustom : IComparer<Csomag>
    {
        /// <summary>
        /// Position of each package, keyed by csomagkod through CsEqComp.
        /// </summary>
        public Dictionary<Csomag, int> corder;

        public string nev = "";

        private class CsEqComp : IEqualityComparer<Csomag>
        {
            public bool Equals(Csomag x, Csomag y)
            {
                return x.csomagkod == y.csomagkod;
            }

            public int GetHashCode(Csomag obj)
            {
                // With a constant hash, every key falls in one bucket, so equality rests on
                // csomagkod alone and lookups compare against each key in turn.
                return 0;
            }
        };

        public CsomagSorterCustom()
        {
            this.corder= new Dictionary<Csomag, int>(new CsEqComp());
        }

        internal static string EscapeFilter(string value)
        {
            // Doubling single quotes lets the name sit inside the quoted Select filter; null
            // becomes an empty name.
            return (value ?? "").Replace("'", "''");
        }

        public CsomagSorterCustom Load(OleDbAdatbazis db, string nev)
        {
            this.nev = nev;
            Arlista alist = new Arlista().load_all(db);
            return Load(db, nev, alist.alap);
        }
        public CsomagSorterCustom Load(OleDbAdatbazis db, string nev, List<Csomag> alap)
        {
            this.nev = nev;
            System.Data.DataRow[] rows = db.dataSet.Tables["customorders"].Select("nev = '" + EscapeFilter(nev) +"'");
            foreach (System.Data.DataRow row in rows)
                this.corder.Add(new Csomag().Load(db, row["csomagkod"].ToString()), Convert.ToInt32(row["sorszam"]));

            // Unlisted base packages take the current count as their position: after three stored
            // rows, the first gets 3 and the next 4.
            foreach (Csomag csom in alap)
                if(!this.corder.ContainsKey(csom))
                    this.corder.Add(csom, this.corder.Count);

            return this;
        }
        public CsomagSorterCustom LoadFromListView(OleDbAdatbazis db, string nev, System.Windows.Forms.ListView lv)
        {
            this.nev = nev;
            Arlista alist = new Arlista().load_all(db);

            foreach (System.Windows.Forms.ListViewItem item in lv.Items)
                this.corder.Add((Csomag)item.Tag, item.Index);

            foreach (Csomag csom in alist.alap)
                if (!this.corder.ContainsKey(csom))
                    this.corder.Add(csom, this.corder.Count);
            return this;
        }

        public void Save(OleDbAdatbazis db)
        {
            System.Data.DataRow[] rows = db.dataSet.Tables["customorders"].Select("nev = '" + EscapeFilter(nev) + "'");
            // Every existing row for this name is deleted before all entries are re-added.
            if (rows.Length != 0)
                for (int i = 0; i < rows.Length; i++) rows[i].Delete();
            int sorszam = 0;
            foreach (Csomag csom in this.corder.Keys)
            {
                this.corder.TryGetValue(csom, out sorszam);
                db.AddRow("customorders", nev, csom.csomagkod, sorszam.ToString());
            }
        }

        public int Compare(Csomag x, Csomag y)
        {
            int u, z;
            // An unknown x takes the position of the first stored package with the same first item
            // arukod; if none matches, u stays 0 from the failed TryGetValue.
            if (!this.corder.TryGetValue(x, out u))
                foreach (Csomag o in this.corder.Keys)
                {
                    // A package with no items sorts before the other one, and equal to another
                    // unlisted one with no items.
                    if (x.tetelek.Count == 0)
                        return (y.tetelek.Count == 0 && !this.corder.ContainsKey(y)) ? 0 : -1;
                    if(o.tetelek.Count>0)
                        if(o.tetelek[0].aru.arukod == x.tetelek[0].aru.arukod)
                        {
                            this.corder.TryGetValue(o, out u);
                            break;
                        }
                }

            if(!this.corder.TryGetValue(y, out z))
                foreach(Csomag o in this.corder.Keys)
                {
                    // An unknown y with no items sorts after x.
                    if(y.tetelek.Count == 0)
                        return 1;
                    if(o.tetelek.Count>0)
                        if(o.tetelek[0].aru.arukod == y.tetelek[0].aru.arukod)
                        {
                            this.corder.TryGetValue(o, out z);
                            break;
                        }
                }

            // With u = 2 and z = 5, the result is -1.
            return u > z ? 1 : (u == z ? 0 : -1);
        }

        public override string ToString()
        {
            return nev;
        }
    }
}
