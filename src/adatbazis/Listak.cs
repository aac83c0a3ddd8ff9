/*
 * The shared Load walks every mozgasok row and keeps the rows whose day falls in the range and
 * that pass a predicate, building a Mozgas for each. The public loaders differ only in that
 * predicate and in which date column they read. LoadRendelesek is the exception: it takes only
 * orders, ignores dates and does not sort. FillListView shows whatever the last loader left in the
 * field, so a loader must run before it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Mozgáslisták a fülek és a nyomtatványok számára. Minden Load... a mozgasok mezőt tölti
    /// és azt adja vissza, dátum szerint rendezve.
    /// </summary>
    public class Listak
    {
        public List<Mozgas> mozgasok = new List<Mozgas>();

        private List<Mozgas> Load(OleDbAdatbazis db, DateTime tol, DateTime ig, bool realdatum, Predicate<DataRow> feltetel)
        {
            mozgasok = new List<Mozgas>();
            // realdatum picks the valosdatum column instead of datum.
            string datum = realdatum ? "valosdatum" : "datum";
            foreach (DataRow dr in db.dataSet.Tables["mozgasok"].Select())
            {
                // The cast expects a DateTime value in the chosen column. Times are dropped, so
                // both end days of the range are included in full.
                DateTime d = ((DateTime)dr[datum]).Date;
                // A rendelés nem mozgat árut, csak a Rendelések fül mutatja.
                if (d >= tol.Date && d <= ig.Date && dr["tipus"].ToString() != "Rendelés" && feltetel(dr))
                    mozgasok.Add(new Mozgas().Load(db, dr));
            }
            mozgasok.Sort(new MozgasSorterDate());
            return mozgasok;
        }

        private List<Mozgas> LoadTipus(OleDbAdatbazis db, DateTime tol, DateTime ig, params string[] tipusok)
        {
            // A row matches when its type equals any of the given names, for example Feltöltés or
            // Feltöltés rev for uploads.
            return Load(db, tol, ig, false, dr => Array.IndexOf(tipusok, dr["tipus"].ToString()) >= 0);
        }

        public List<Mozgas> LoadVasarlasMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return LoadTipus(db, tol, ig, "Vásárlás");
        }

        public List<Mozgas> LoadPostaMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return LoadTipus(db, tol, ig, "Posta");
        }

        public List<Mozgas> LoadBeszerzesMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return LoadTipus(db, tol, ig, "Beszerzés");
        }

        public List<Mozgas> LoadFeltoltesMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return LoadTipus(db, tol, ig, "Feltöltés", "Feltöltés rev");
        }

        public List<Mozgas> LoadVisszaru(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return LoadTipus(db, tol, ig, "Visszáru pestre");
        }

        /// <summary>
        /// Az elküldött csomagok, amelyek még nincsenek se kifizetve, se visszaküldve.
        /// </summary>
        public List<Mozgas> LoadPostaKuldott(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return Load(db, tol, ig, false, dr => dr["tipus"].ToString() == "Posta" && dr["par"].ToString() == "");
        }

        public List<Mozgas> LoadBizomanyosMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig)
        {
            return LoadTipus(db, tol, ig, "Visz", "Elszámol", "Visszáru");
        }

        public List<Mozgas> LoadBizomanyosMozgasok(OleDbAdatbazis db, string raktarkod, DateTime tol, DateTime ig)
        {
            // Unlike the type-based overload, this one keeps every movement touching the
            // warehouse, in either direction.
            return Load(db, tol, ig, false, dr => dr["raktarbol"].ToString() == raktarkod || dr["raktarba"].ToString() == raktarkod);
        }

        public List<Mozgas> LoadRaktarMozgasok(OleDbAdatbazis db, Raktar raktar, DateTime tol, DateTime ig, bool realdatum)
        {
            return Load(db, tol, ig, realdatum, dr => dr["raktarbol"].ToString() == raktar.raktarkod || dr["raktarba"].ToString() == raktar.raktarkod);
        }

        public List<Mozgas> LoadNyitoKeszletek(OleDbAdatbazis db)
        {
            // MinValue and MaxValue let every row pass the date filter, so all opening stocks are
            // returned.
            return LoadTipus(db, DateTime.MinValue, DateTime.MaxValue, "Nyitó készlet");
        }

        public List<Mozgas> LoadNapiMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig, bool realdatum)
        {
            return LoadNapiMozgasok(db, tol, ig, realdatum, null);
        }

        /// <summary>
        /// A nap(ok) mozgásai; ha user nem null, csak az övéi.
        /// </summary>
        public List<Mozgas> LoadNapiMozgasok(OleDbAdatbazis db, DateTime tol, DateTime ig, bool realdatum, LoginInfo user)
        {
            return Load(db, tol, ig, realdatum, dr => user == null || dr["creator"].ToString() == user.usernev);
        }

        /// <summary>
        /// A bizományos szerverről letöltött, még be nem vitt rendelései.
        /// </summary>
        public List<Mozgas> LoadRendelesek(OleDbAdatbazis db, string raktarkod)
        {
            mozgasok = new List<Mozgas>();
            // Orders are picked by type and warehouse in the Select itself, because Load drops
            // Rendelés rows. No date range or sorting is applied.
            foreach (DataRow dr in db.dataSet.Tables["mozgasok"].Select("tipus = 'Rendelés' AND raktarbol = '" + CsomagSorterCustom.EscapeFilter(raktarkod) + "'"))
                mozgasok.Add(new Mozgas().Load(db, dr));
            return mozgasok;
        }

        public void RemoveSzamla(List<Mozgas> lista)
        {
            // This removes entries in place from the list passed in, which may be the mozgasok
            // field itself.
            lista.RemoveAll(m => m.tipus == "Számla");
        }

        public List<Raktar> LoadRaktarak(OleDbAdatbazis db)
        {
            List<Raktar> raktarak = new List<Raktar>();
            // Warehouses come back ordered by code, and each is loaded separately by Raktar.Load.
            foreach (DataRow dr in db.dataSet.Tables["raktarak"].Select("", "raktarkod ASC"))
                raktarak.Add(new Raktar().Load(db, dr["raktarkod"].ToString()));
            return raktarak;
        }

        /// <summary>
        /// A betöltött mozgásokat teszi a listába; a más által felvettek szürkék.
        /// </summary>
        public void FillListView(ListView lv, string mit, LoginInfo user)
        {
            lv.Items.Clear();
            // Any mit other than "mozgasok" leaves the list cleared and empty.
            if (mit != "mozgasok") return;
            foreach (Mozgas m in mozgasok)
            {
                ListViewItem lvi = new ListViewItem(m.ToString());
                lvi.Tag = m;
                // With a null user nothing is greyed, and otherwise the match is on user name.
                if (user != null && m.creator.usernev != user.usernev) lvi.ForeColor = Color.Gray;
                lv.Items.Add(lvi);
            }
        }
    }
}
