/*
 * Loads the price list into category lists chosen by each arlista row's ervenyes code, and
 * supplies the comparers and ListView fillers that display them. load_all must run before the
 * fields are used, because it rebuilds all six lists and the sorters. Each list entry is loaded on
 * its own through Csomag.Load, so a row that qualifies for two lists gives two separate objects.
 * The sorter classes order packages by name, by first item code or by colour, and the two Lvi
 * sorters order ListView rows by the object in their Tag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Az árlista csomagjai, érvényesség szerint listákba válogatva.
    /// </summary>
    public class Arlista
    {
        public List<Csomag> alap = new List<Csomag>();
        public List<Csomag> akcio = new List<Csomag>();
        public List<Csomag> bizomanyosakc = new List<Csomag>();
        public List<Csomag> hidden = new List<Csomag>();
        public List<Csomag> koltsegek = new List<Csomag>();
        public List<Csomag> energy = new List<Csomag>();
        public List<IComparer<Csomag>> sorters = new List<IComparer<Csomag>>();

        public Arlista load_all(OleDbAdatbazis db)
        {
            alap = new List<Csomag>();
            akcio = new List<Csomag>();
            bizomanyosakc = new List<Csomag>();
            hidden = new List<Csomag>();
            koltsegek = new List<Csomag>();
            energy = new List<Csomag>();
            // Monthly offers store their month as yyyyMM, so only the current month's offers land
            // in akcio. Other months and code "2" fall into no list.
            string honap = DateTime.Today.ToString("yyyyMM");
            foreach (DataRow dr in db.dataSet.Tables["arlista"].Select("", "csomagnev ASC"))
            {
                string valid = dr["ervenyes"].ToString();
                // Codes "0" and "1" both go to alap, and "0" also goes to energy, so alap holds
                // every energy and every other product.
                if (valid == "0" || valid == "1") alap.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
                if (valid == "0") energy.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
                if (valid == honap) akcio.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
                if (valid == "3") bizomanyosakc.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
                if (valid == "7") hidden.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
                if (valid == "8" || valid == "9") koltsegek.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
            }
            // The first three sorters are fixed, and custom orders follow in name order because
            // the customorders rows are read sorted by nev.
            sorters = new List<IComparer<Csomag>>();
            sorters.Add(new CsomagSorterNev());
            sorters.Add(new CsomagSorterArukod());
            sorters.Add(new CsomagSorterSzin());
            List<string> nevek = new List<string>();
            // A saved order has many rows under the same name, so nevek keeps one sorter per
            // distinct name. Each custom sorter is built against alap.
            foreach (DataRow dr in db.dataSet.Tables["customorders"].Select("", "nev ASC"))
                if (!nevek.Contains(dr["nev"].ToString()))
                {
                    nevek.Add(dr["nev"].ToString());
                    sorters.Add(new CsomagSorterCustom().Load(db, dr["nev"].ToString(), alap));
                }
            return this;
        }

        /// <summary>
        /// Filter and sort use DataTable.Select syntax on arlista, and an empty filter returns
        /// every row.
        /// </summary>
        public List<Csomag> load_spec(OleDbAdatbazis db, string filter, string sort)
        {
            List<Csomag> lista = new List<Csomag>();
            foreach (DataRow dr in db.dataSet.Tables["arlista"].Select(filter, sort))
                lista.Add(new Csomag().Load(db, dr["csomagkod"].ToString()));
            return lista;
        }

        public void FillListView(ListView lv, List<Csomag> lista)
        {
            lv.Items.Clear();
            foreach (Csomag cs in lista)
            {
                // The price text comes from a throwaway Kosar's FormatValue, and Tag carries the
                // package so selection handlers can get it back.
                ListViewItem lvi = new ListViewItem(new string[] { cs.csomagnev, new Kosar().FormatValue(cs.price) });
                lvi.Tag = cs;
                lvi.ForeColor = cs.szin;
                lv.Items.Add(lvi);
            }
        }

        public void FillAkcioSzerkesztesListView(ListView lv, List<Csomag> lista)
        {
            lv.Items.Clear();
            foreach (Csomag cs in lista)
            {
                // The third column shows "Bizományosi" for code "3" and the raw code otherwise,
                // such as an offer's yyyyMM month.
                ListViewItem lvi = new ListViewItem(new string[] { cs.csomagnev, new Kosar().FormatValue(cs.price), cs.valid == "3" ? "Bizományosi" : cs.valid });
                lvi.Tag = cs;
                lvi.ForeColor = cs.szin;
                lv.Items.Add(lvi);
            }
        }
    }

    public class CsomagSorterNev : IComparer<Csomag>
    {
        public int Compare(Csomag x, Csomag y)
        {
            return string.Compare(x.csomagnev, y.csomagnev, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return "Név";
        }
    }

    public class CsomagSorterArukod : IComparer<Csomag>
    {
        private static string Arukod(Csomag cs)
        {
            // Packages without items sort under an empty code, which ordinal comparison puts
            // first.
            return cs.tetelek.Count > 0 ? cs.tetelek[0].aru.arukod : "";
        }

        public int Compare(Csomag x, Csomag y)
        {
            // A számokból álló kódok számként rendeződnek (9 a 10 előtt).
            string a = Arukod(x), b = Arukod(y);
            // Two digit-led codes of different length compare by length, so "9" comes before "10".
            // Equal lengths, empty codes or a letter-led code fall through to ordinal order.
            if (a.Length != b.Length && a.Length > 0 && b.Length > 0 && char.IsDigit(a[0]) && char.IsDigit(b[0]))
                return a.Length.CompareTo(b.Length);
            return string.CompareOrdinal(a, b);
        }

        public override string ToString()
        {
            return "Árukód";
        }
    }

    public class CsomagSorterSzin : IComparer<Csomag>
    {
        public int Compare(Csomag x, Csomag y)
        {
            // Colours compare by their packed ARGB int, and equal colours are ordered by name.
            int c = x.szin.ToArgb().CompareTo(y.szin.ToArgb());
            if (c != 0) return c;
            return string.Compare(x.csomagnev, y.csomagnev, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return "Szín";
        }
    }

    public class LviVasarloSorter : IComparer<ListViewItem>
    {
        string szempont;

        public LviVasarloSorter(string szempont)
        {
            this.szempont = szempont;
        }

        public int Compare(ListViewItem x, ListViewItem y)
        {
            Vasarlo a = (Vasarlo)x.Tag, b = (Vasarlo)y.Tag;
            // The "kartya" key compares card numbers ordinally, and any other key is handed to
            // VasarloSorter.
            if (szempont == "kartya") return string.CompareOrdinal(a.kartyaszam, b.kartyaszam);
            return new VasarloSorter().Compare(a, b);
        }
    }

    public class LviMozgasSorter : IComparer<ListViewItem>
    {
        string szempont;

        public LviMozgasSorter(string szempont)
        {
            this.szempont = szempont;
        }

        public int Compare(ListViewItem x, ListViewItem y)
        {
            Mozgas a = (Mozgas)x.Tag, b = (Mozgas)y.Tag;
            // The "datum" key sorts newest first and "nev" sorts by the Nev() text under the
            // current culture. Any other key sorts by type.
            if (szempont == "datum") return new MozgasSorterDate("desc").Compare(a, b);
            if (szempont == "nev") return string.Compare(a.Nev(), b.Nev(), StringComparison.CurrentCulture);
            return string.Compare(a.tipus, b.tipus, StringComparison.CurrentCulture);
        }
    }
}
