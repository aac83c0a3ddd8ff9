/*
 * Keeps a basket of packages (Csomag) with quantities and works on it: merging and removing by
 * package code, fitting promotions, envelope, postage and weight-correction entries, totals and
 * display in a ListView. Most changes go through Inc, Dec and Remove. These match entries by
 * csomagkod, store clones, apply the arlista and NegativeAllowed rules and move visibleIndex,
 * which FillListView then scrolls to. The item-level list tetelek is rebuilt on demand by
 * ExtractTetelek or ExtractAlapTetelek, and CheckAkcio and SplitAkcios read it right after
 * rebuilding. The loaders replace the basket from the DataSet tables tetelek and mozgasok, or from
 * the energy stock tables, and Tetel pairs an Aru with a quantity.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;

namespace adatbazis
{
    public class Kosar
    {
        /// <summary>
        /// Entries are told apart by csomagkod; Inc merges into an existing entry with the same
        /// code, but Load, SetSuly and CheckAkcio add directly and do not merge.
        /// </summary>
        public List<Csomag> kosar = new List<Csomag>();
        /// <summary>
        /// Promotion packages that CheckAkcio tries to fit into the basket, each described by its
        /// own tetelek lines.
        /// </summary>
        public List<Csomag> akcio = new List<Csomag>();
        /// <summary>
        /// Item-level view merged by item code, rebuilt from kosar by ExtractTetelek or
        /// ExtractAlapTetelek; it is not kept in step with kosar otherwise.
        /// </summary>
        public List<Tetel> tetelek = new List<Tetel>();
        /// <summary>
        /// Index of the entry last added or changed, set by Inc, Dec and Remove and scrolled into
        /// view by FillListView.
        /// </summary>
        private int visibleIndex = 0;
        /// <summary>
        /// Price-list mode: zero quantities keep their entry instead of removing it, and
        /// FillListView shows a compact text and does not scroll.
        /// </summary>
        public bool arlista = false;
        /// <summary>
        /// When false, Inc ignores non-positive amounts except for the package named súlykorrekció;
        /// KeszletCs and SzamlazandoKosar switch it on.
        /// </summary>
        private bool NegativeAllowed = false;
        /// <summary>
        /// Records the last choice passed to posta.
        /// </summary>
        public bool postas = false;
        

        public Kosar()
        {
        }

        /// <summary>
        /// Keeps a reference to the given list, so later changes to that list are seen by
        /// CheckAkcio.
        /// </summary>
        public Kosar(List<Csomag> akcio)
        {
            this.akcio = akcio;
        }

        public Kosar(bool negativeAllowed)
        {
            NegativeAllowed = negativeAllowed;
        }

        /// <summary>
        /// Applies each promotion as many times as the base packages (valid 0 or 1) cover it, adds
        /// the promotion package that many times and takes the covered units out of the base
        /// packages. Example: promotion A×2 + B×1, base packages holding one unit of A (quantity 5)
        /// and of B (quantity 3): Lefed gives 2, the promotion gets 2, A drops by 4 to 1 and B by 2
        /// to 1.
        /// </summary>
        public void CheckAkcio()
        {
            foreach (Csomag acs in akcio)
            {
                // Rebuilt on every pass because the previous promotion may already have reduced
                // the base packages.
                ExtractAlapTetelek();
                int howmany = Lefed(tetelek, acs.tetelek);
                if (howmany != 0)
                {
                    Inc(acs, howmany);
                    // Collects base packages whose first item is a product of this promotion; only
                    // tetelek[0] is compared.
                    List<string> csomagok = new List<string>();
                    foreach (Tetel t in acs.tetelek)
                    {
                        foreach (Csomag cs in kosar)
                        {
                            if ((cs.valid == "0" || cs.valid == "1") && t.aru.arukod == cs.tetelek[0].aru.arukod)
                                for (int n = 0; n < t.mennyiseg; n++) csomagok.Add(cs.csomagkod);
                        }
                    }
                    // A package code is listed once per unit of each promotion line of its
                    // product, so Dec takes howmany times the line's quantity.
                    foreach (string csomagkod in csomagok)
                    {
                        Csomag cs = new Csomag();
                        cs.csomagkod = csomagkod;
                        Dec(cs, howmany);
                    }
                }
            }
            // Entries without item lines are taken out and appended again, so they end up after
            // the product entries, in their original relative order.
            List<Csomag> toBeMoved = new List<Csomag>();
            for (int i = 0; i < kosar.Count; ++i)
                if (kosar[i].tetelek.Count == 0)
                {
                    toBeMoved.Add(kosar[i]);
                    Remove(kosar[i]);
                    // Steps back because removal shifted the next entry into position i; Remove
                    // also moves visibleIndex.
                    --i;
                }
            foreach (Csomag cs in toBeMoved)
            {
                kosar.Add(cs);
            }
        }

        /// <summary>
        /// Returns how many whole times the lines of ezt fit into ez: each required line's matching
        /// quantity is divided by the required one and the smallest ratio wins. A required line
        /// without a big enough match gives 0, and an empty ezt also gives 0. Example: needs A×2,
        /// B×1, has A 5, B 3 gives min(2, 3) = 2.
        /// </summary>
        private int Lefed(List<Tetel> ez, List<Tetel> ezt)
        {
            bool volt = true;
            int howmany = 0;
            int osszevet;
            
            foreach (Tetel t in ezt)
            {
                volt = false;
                foreach (Tetel tt in ez)
                    if (t.aru.arukod == tt.aru.arukod && t.mennyiseg <= tt.mennyiseg)
                    {
                        osszevet = tt.mennyiseg / t.mennyiseg;
                        // 0 is the unset marker; with positive quantities a real ratio here is at
                        // least 1, since the required quantity does not exceed the held one.
                        if (howmany == 0 || howmany > osszevet) howmany = osszevet;
                        volt = true;
                    }
                if (!volt) return 0;
            }
            return howmany;
        }


        /// <summary>
        /// Empties both target baskets and sorts this basket's entries into them: valid 1 and 3 go
        /// to other, the rest to main. Each goes through the target's own Inc, so a target made
        /// with the default constructor drops entries whose quantity is not positive unless the
        /// package is named súlykorrekció.
        /// </summary>
        public void SplitbySource(Kosar main, Kosar other)
        {
            main.kosar = new List<Csomag>();
            other.kosar = new List<Csomag>();
            foreach (Csomag cs in kosar)
                if (cs.valid != "1" && cs.valid != "3")
                    main.Inc(cs, cs.mennyiseg);
                else
                    other.Inc(cs, cs.mennyiseg);
        }

        /// <summary>
        /// Breaks promotion packages back into base packages: all entries are flattened to item
        /// totals, and each total is re-added to the first package in alap whose first item has
        /// that code. Entries without item lines are kept and appended at the end; item codes with
        /// no matching package in alap are dropped.
        /// </summary>
        public void SplitAkcios(List<Csomag> alap)
        {
            ExtractTetelek();
            List<Csomag> sima = new List<Csomag>();
            foreach (Csomag cs in kosar)
            {
                if (cs.tetelek.Count == 0)
                    sima.Add(cs);
            }
            kosar = new List<Csomag>();
            foreach (Tetel tetel in tetelek)
                foreach (Csomag cs in alap)
                {
                    if (cs.tetelek[0].aru.arukod == tetel.aru.arukod)
                    {
                        Inc(cs, tetel.mennyiseg);
                        break;
                    }
                }
            foreach (Csomag cs in sima)
            {
                kosar.Add(cs);
            }
        }

        

        /// <summary>
        /// Sum of the Postaköltség entries' values with the sign flipped.
        /// </summary>
        public int SendValue()
        {
            int sendvalue = 0;
            foreach (Csomag cs in kosar)
                if (cs.csomagnev == "Postaköltség")
                    sendvalue -= cs.TotalValue();
            return sendvalue;
        }

        /// <summary>
        /// Swaps the basket's envelope (a package whose name starts with Boríték) for the next
        /// envelope in the hidden price-list order, wrapping to the first. Example: hidden E1, E2,
        /// E3 with E2 in the basket gives E3; E3 gives E1, since the loop ends still holding the
        /// first. An envelope not in the hidden list is also replaced by the first; no envelope in
        /// the basket means no change.
        /// </summary>
        public void chgboritek(OleDbAdatbazis db)
        {
            Csomag old = null;
            // The last envelope found in the basket is the one replaced.
            foreach(Csomag cs in kosar)
                if(cs.csomagnev.StartsWith("Boríték"))
                    old=cs;
            if (old == null) return;
            Arlista a = new Arlista().load_all(db);
            Csomag boritek = null;
            bool vanmar = false;
            foreach (Csomag cs in a.hidden)
                if (cs.csomagnev.StartsWith("Boríték"))
                {
                    if (vanmar)
                    {
                        boritek = cs;
                        break;
                    }
                    
                    if (boritek == null)
                        boritek = cs;
                    if (cs.csomagkod == old.csomagkod)
                        vanmar = true;
                }

            Remove(old);
            Inc(boritek, 1);
            
        }

        /// <summary>
        /// Total weight, summed from each entry's suly().
        /// </summary>
        public int Suly
        {
            get
            {
                int suly = 0;
                foreach (Csomag cs in kosar)
                    suly += cs.suly();
                return suly;
            }
        }

        /// <summary>
        /// Sets the weight correction, the first hidden price-list package whose lower-cased name
        /// starts with súly, to the difference between value and the weight of everything else. It
        /// is removed first so Suly leaves it out. For value 500 and other entries weighing 430 its
        /// quantity becomes 70, and a difference of 0 leaves it out of the basket.
        /// </summary>
        public void SetSuly(int value, OleDbAdatbazis db)
        {
            Arlista a = new Arlista().load_all(db);
            
            foreach (Csomag cs in a.hidden)
                if (cs.csomagnev.ToLower().StartsWith("súly"))
                {
                    Remove(cs);
                    cs.mennyiseg = value - Suly;
                    if(cs.mennyiseg != 0)
                        kosar.Add(cs);
                    break;
                }
            
        }


        /// <summary>
        /// boríték és postaköltség hozzáadása
        /// </summary>
        /// <param name="db">adatbáziskapcsolat</param>
        /// <param name="postase">kell-e postaköltség</param>
        public void posta(OleDbAdatbazis db,bool postase)
        {
            postas = postase;
            // An envelope already in the basket is reused, otherwise the first hidden envelope
            // from the price list is taken; either way it stays out of the basket until added back
            // below.
            Csomag boritek = null;
            foreach(Csomag cs in kosar)
                if(cs.csomagnev.StartsWith("Boríték"))
                    boritek = cs;
            if (boritek != null) Remove(boritek);

            else
            {
                Arlista a = new Arlista().load_all(db);
                foreach (Csomag cs in a.hidden)
                    if (cs.csomagnev.StartsWith("Boríték"))
                    {
                        boritek = cs;
                        break;
                    }
            }

            // The postage package is found by the name Postaköltség in the arlista table and its
            // entry removed, so the cost is computed afresh; with postase false or an emptied
            // basket, envelope and postage both stay removed.
            Csomag arkor = new Csomag().Load(db,db.dataSet.Tables["arlista"].Select("csomagnev = 'Postaköltség'")[0]["csomagkod"].ToString());
            Remove(arkor);

            if (postase && kosar.Count>0)
            {
                // The envelope goes in before Suly and TotalValue are read, so its weight and
                // value count towards the postage.
                Inc(boritek, 1);

                int postakoltseg = 0;
                int kisebb = 0,pluszsulyos = 0;
                int minimum = int.MaxValue;
                int suly = Suly;
                Config c = new Config();
                c.LoadPostaDijak(db);
                
                // Fixed part: the pajanlott and putanvet fees loaded into Config.
                postakoltseg += c.pajanlott + c.putanvet;
                // Weight band: the band with the smallest limit above the weight supplies its fee,
                // or none if the weight reaches every limit. Example: limits 500 and 1000 with
                // weight 600 picks the 1000 band.
                foreach (PostaDij pd in c.psulyok)
                {
                    if (pd.limit > suly && pd.limit < minimum)
                    {
                        kisebb = pd.ertek;
                        minimum = pd.limit;
                    }  
                }

                postakoltseg += kisebb;

                minimum = int.MaxValue;
                // Value band: the smallest limit that basket value plus postage so far plus that
                // band's own fee stays under supplies its fee. The postage entry is not in the
                // basket yet, so TotalValue leaves it out.
                foreach (PostaDij pd in c.pertekek)
                    if (TotalValue() + postakoltseg + pd.ertek < pd.limit && pd.limit < minimum)
                    {
                        pluszsulyos = pd.ertek;
                        minimum = pd.limit;
                    }

                postakoltseg += pluszsulyos;
                
                // The computed cost becomes the postage entry's quantity.
                Inc(arkor, postakoltseg);
            }
        }

        /// <summary>
        /// Replaces the basket with the saved rows of movement mozgaskod, adding each row as its
        /// own entry without merging, then sorts by item code; returns this for chaining.
        /// </summary>
        public Kosar Load(OleDbAdatbazis db, string mozgaskod)
        {
            kosar = new List<Csomag>();
            DataRow[] rows = db.dataSet.Tables["tetelek"].Select("mozgaskod = '" + mozgaskod + "'");
            foreach (DataRow row in rows)
            {
                Csomag a = new Csomag().Load(db, row["csomagkod"].ToString());
                a.mennyiseg = Convert.ToInt32(row["darab"]);
                kosar.Add(a);
            }
            SortByArukod();
            return this;
        }

        /// <summary>
        /// Marks the movement's existing rows deleted in the DataSet, then adds one row per entry
        /// with code and quantity, zero quantities included.
        /// </summary>
        public void Save(OleDbAdatbazis db, string mozgaskod)
        {
            DataRow[] rows = db.dataSet.Tables["tetelek"].Select("mozgaskod = '" + mozgaskod + "'");
            if (rows.Length != 0)
            {
                for(int i=0;i<rows.Length;++i)
                    rows[i].Delete();
            }
            foreach (Csomag c in kosar)
                db.AddRow("tetelek", new string[] { mozgaskod, c.csomagkod, c.mennyiseg.ToString() });
        }

        /// <summary>
        /// abban az esetben visszaadja a csomagban levő mennyiséget, ha a csomag szerepel a kosárban
        /// </summary>
        /// <param name="cs">megvizsgálandó csomag</param>
        /// <returns>keresett mennyiség, ha szerepel csomag, különben 0</returns>
        public int Contains(Csomag cs)
        {
            // The first entry with the code decides; 0 comes back both for an absent package and
            // for one kept at 0 in arlista mode, and RealContains tells those apart.
            foreach (Csomag c in kosar)
                if (c.csomagkod == cs.csomagkod)
                    return c.mennyiseg;
            return 0;
        }

        /// <summary>
        /// megvizsgálja, hogy a csomag szerepel-e a kosárban
        /// </summary>
        /// <param name="cs">megvizsgálandó csomag</param>
        /// <returns>igaz, ha szerepel a csomag, különben hamis</returns>
        public bool RealContains(Csomag cs)
        {
            foreach (Csomag c in kosar)
                if (c.csomagkod == cs.csomagkod)
                    return true;
            return false;
        }

        /// <summary>
        /// ez kitörli a kosárból a csomagot
        /// </summary>
        /// <param name="cs">ama csomag, amelyet ki kíván törölni</param>
        public void Remove(Csomag cs)
        {
            // The loop keeps overwriting index, so with duplicate codes the last one is removed.
            int index = -1;
            foreach (Csomag c in kosar)
                if (c.csomagkod == cs.csomagkod)
                    index = kosar.IndexOf(c);
            if (index != -1)
            {
                kosar.RemoveAt(index);
                // visibleIndex moves to the entry that slid into the freed slot, or to the new
                // last entry when the last was removed; an emptied list leaves it unchanged.
                // Example: 3 entries, removing index 2 gives 1.
                if (index <= kosar.Count - 1)
                    visibleIndex = index;
                else if (index == kosar.Count && index != 0)
                    visibleIndex = index - 1;
            }
        }

        /// <summary>
        /// hozzáadja a csomagot a kosárhoz a megadott mennyiséggel; negatív mennyiséget csak akkor, ha az engedélyezett
        /// </summary>
        /// <param name="csomag">hozzáadandó csomag</param>
        /// <param name="mennyi">a mennyiség, amelyet hozzá kíván adni a csomagjához</param>
        public void Inc(Csomag csomag, int mennyi)
        {
            // The basket stores a clone, so later changes to the caller's package and to the
            // stored entry stay apart.
            Csomag cs = csomag.Clone();
            if (mennyi > 0 || NegativeAllowed || cs.csomagnev.ToLower() == "súlykorrekció")
            {
                // Contains gives 0 for an absent package, so for a new entry the total equals
                // mennyi.
                int mennyiseg = Contains(cs) + mennyi;
                // Only an exact 0 removes; a negative total, when let through, stays in the
                // basket.
                if (mennyiseg == 0 && !arlista) //ha nem arlista, akkor kitöröljük ha 0 mennyiséget kapna
                    Remove(cs);
                else if (!RealContains(cs)) //ha még nincs a a kosárban, akkor hozzáadjuk ezt mert nem volt benne
                {
                    cs.mennyiseg = mennyi;
                    kosar.Add(cs);
                    visibleIndex = kosar.IndexOf(cs);
                }
                else //mert volt benne, ezért csak a mennyiséget növeljük
                {
                    // Every entry with the code gets the new total; visibleIndex follows only
                    // entries whose valid is 0, 1 or starts with 20.
                    foreach (Csomag c in kosar)
                        if (c.csomagkod == cs.csomagkod)
                        {
                            if (c.valid == "0" || c.valid == "1" || c.valid.StartsWith("20"))
                                visibleIndex = kosar.IndexOf(c);
                            c.mennyiseg = mennyiseg;
                        }

                }
            }
        }

        /// <summary>
        /// csökkenti a csomag mennyiségét a kosárban
        /// </summary>
        /// <param name="csomag">a csomag, amelyet ki kíván venni</param>
        /// <param name="mennyi">a mennyiség, amelyet ki kíván venni</param>
        public void Dec(Csomag csomag, int mennyi)
        {
            Csomag cs = csomag.Clone();
            // Zero and negative amounts are ignored.
            if (mennyi > 0)
            {
                int mennyiseg = Contains(cs) - mennyi;
                // Outside arlista mode a result of 0 or below removes the entry, and Dec on an
                // absent package does nothing; in arlista mode the quantity may drop to 0 or
                // below, and an absent package still gets no entry.
                if (mennyiseg <= 0 && !arlista)
                {
                    Remove(cs);
                }                    
                else
                {
                    foreach (Csomag c in kosar)
                        if (c.csomagkod == cs.csomagkod)
                        {
                            if (c.valid == "0" || c.valid == "1" || c.valid.StartsWith("20"))
                                visibleIndex = kosar.IndexOf(c);
                            c.mennyiseg = mennyiseg;
                        }
                }
            }
        }

        /// <summary>
        /// közvetlenül add hozzá a saját kosaráadhoz a másik kosár csomagjait a mennyiségek megtartásával
        /// </summary>
        /// <param name="k2">a kosár, amelynek a tartalmát hozzá kívánja adni a másikhoz</param>
        /// <returns>visszatérési érték</returns>
        public Kosar AddKosar(Kosar k2)
        {
            // Goes through Inc, so entries of k2 with non-positive quantity are skipped unless
            // this basket allows negatives or the package is súlykorrekció.
            foreach (Csomag cs in k2.kosar)
                Inc(cs, cs.mennyiseg);
            return this;
        }

        /// <summary>
        /// kivonja, a kosar2 -ban szerepelő csomageket és a mennyiségüket a kosarból
        /// </summary>
        /// <param name="k2">a kosar, amelynek a tartalmát ki kívánja vonni a másikból</param>
        /// <returns>visszatérési érték</returns>
        public Kosar SubKosar(Kosar k2)
        {
            // Uses Inc with the negated quantity, not Dec: without NegativeAllowed only k2 entries
            // with negative quantity take effect, as additions, apart from súlykorrekció.
            foreach (Csomag cs in k2.kosar)
                Inc(cs, -cs.mennyiseg);
            return this;
        }

        public void SortByNev()
        {
            kosar.Sort(new CsomagSorterNev());
            
        }

        public void SortByArukod()
        {
            kosar.Sort(new CsomagSorterArukod());
        }

        /// <summary>
        /// Sorts in place; visibleIndex is not adjusted.
        /// </summary>
        public void SortBy(IComparer<Csomag> cmp)
        {
            kosar.Sort(cmp);
        }

        /// <summary>
        /// ez feltölti a ListView-t adatokkal a kosárban lévő csomagokból
        /// </summary>
        /// <param name="lv">a ListView, amelyen megjeleníti a csomagokat</param>
        public void FillListView(ListView lv)
        {
            // Groups are rebuilt on every call: Termékek for product entries, Árkorrekció for the
            // rest.
            lv.Items.Clear();
            lv.Groups.Clear();
            ListViewGroup termekek = new ListViewGroup("Termékek", HorizontalAlignment.Center);
            lv.Groups.Add(termekek);
            ListViewGroup arkorrekcio = new ListViewGroup("Árkorrekció", HorizontalAlignment.Center);
            lv.Groups.Add(arkorrekcio);
            

            List<ListViewItem> tempitems =new List<ListViewItem>();
            foreach (Csomag c in kosar)
            {
                ListViewItem lvi = new ListViewItem();
                // In arlista mode the text is the quantity in brackets, then (Biz) for valid 3 or
                // (A) for valid starting with 20, then the name, e.g. "(4) (A) name".
                if (arlista)
                    lvi.Text= "(" + c.mennyiseg + ") "+ (c.valid == "3"? "(Biz) " : c.valid.StartsWith("20") ? "(A) ":"")+
                        c.csomagnev;
                else
                    lvi = new ListViewItem(c.ToStringForListView());
                // Tag holds a reference to the basket entry itself.
                lvi.Tag = c;
                lvi.ForeColor = c.szin;
                tempitems.Add(lvi);
                // An entry counts as a product only if it has item lines and its valid starts with
                // 0, 1, 3 or 20; entries without lines always go to Árkorrekció.
                if (c.tetelek.Count > 0)
                {
                    if (c.valid.StartsWith("0") || c.valid.StartsWith("1") 
                        || c.valid.StartsWith("3") || c.valid.StartsWith("20"))
                        termekek.Items.Add(lvi);
                    else
                        arkorrekcio.Items.Add(lvi);
                }
                else
                    arkorrekcio.Items.Add(lvi);
            }
            // Rows are added in basket order, so visibleIndex from Inc, Dec and Remove points at
            // the matching row.
            lv.Items.AddRange(tempitems.ToArray());
            if (lv.Items.Count > 0)
            {
                // Scrolls only outside arlista mode and only when visibleIndex is in range.
                if (!arlista && 0 <= visibleIndex && visibleIndex < lv.Items.Count)
                    lv.EnsureVisible(visibleIndex);
            }
        }

        /// <summary>
        /// Tracks one prospectus stock code: the product codes bundled with it and marad, its stock
        /// less the stock of those products.
        /// </summary>
        private class kozos
        {
            public string prospektuskod;
            public List<string> arukodok = new List<string>();
            int? marad;

            public kozos(string pkod, int mennyi)
            {
                prospektuskod = pkod;
                marad=mennyi;
            }

            /// <summary>
            /// Duplicates are ignored, so in Dec each stock row is subtracted at most once per
            /// prospectus.
            /// </summary>
            public void AddArukod(string kod)
            {
                foreach (string s in arukodok)
                    if (s == kod)
                        return;
                arukodok.Add(kod);
            }

            public void Dec(string kod, int x)
            {
                foreach (string s in arukodok)
                    if (s == kod)
                        marad -= x;
            }

            /// <summary>
            /// Returns null for a code that is not linked, so a remaining amount of 0 can be told
            /// apart from no link.
            /// </summary>
            public int? Mennyi(string kod)
            {
                foreach (string s in arukodok)
                    if (s == kod)
                        return marad;
                return null;
            }
        }

        /// <summary>
        /// Loads the energy stock table Zasoby and, for each row of store 32400, sets the quantity
        /// of the energy price-list package whose first item code equals MATCIS to minus SKLSTAV.
        /// That price-list list becomes the basket and is returned; packages with no row keep the
        /// quantity they were loaded with.
        /// </summary>
        public List<Csomag> KeszletCsEnergy(OleDbAdatbazis db, Processwatcher pw)
        {
            db.Energy_init_table("Zasoby");
            DataSet energy = db.energyDB;

            Arlista a = new Arlista().load_all(db);
            List<Csomag> cslist = a.energy;

            pw.Write("Az adatok kiolvasása...");

            foreach (DataRow dr in energy.Tables["Zasoby"].Select("SKLCIS ='32400'"))
            {
                try
                {
                    // The parsed value is not used: a non-numeric MATCIS throws and the empty
                    // catch skips the row, as it does for a non-numeric SKLSTAV.
                    Convert.ToInt32(dr["MATCIS"].ToString());
                    foreach (Csomag cs in cslist)
                        if (cs.tetelek[0].aru.arukod == dr["MATCIS"].ToString())
                        {
                            // The first matching package takes the negated stock, e.g. SKLSTAV 12
                            // gives quantity -12.
                            cs.mennyiseg = -Convert.ToInt32(dr["SKLSTAV"].ToString());
                            break;
                        }
                }
                catch (Exception) { }
            }
            
            kosar=cslist;
            return cslist;
        }

        /// <summary>
        /// Works out how much prospectus stock is left per bundled product: the prospectus stock
        /// minus the stock of every product linked to it, written as the quantity of those
        /// products' energy packages. Example: prospectus stock 100 with linked products of stock
        /// 30 and 50 gives 20 for both packages. KeszletCsEnergy runs first and loads Zasoby, but
        /// the basket ends as the energy list of a second price-list load.
        /// </summary>
        public List<Csomag> Prospektus(OleDbAdatbazis db, Processwatcher pw)
        {
            KeszletCsEnergy(db, pw);

            DataSet energy = db.energyDB;

            Arlista a = new Arlista().load_all(db);
            List<Csomag> csomagok = a.energy;

            List<kozos> fixek = new List<kozos>();

            pw.Write("Az adatok kiolvasása...");

            //ellenőrizzük hogy melyik készletkód rendelkezik prospektusfix tulajdonsággal
            foreach (DataRow dr in energy.Tables["Zasoby"].Select("SKLCIS ='32400'"))
            {
                try
                {
                    Convert.ToInt32(dr["MATCIS"].ToString());
                    // Codes starting with 8 are taken as prospectus codes, each starting with its
                    // own stock as the remaining amount.
                    if (dr["MATCIS"].ToString().StartsWith("8"))
                        fixek.Add(new kozos(dr["MATCIS"].ToString(),Convert.ToInt32(dr["SKLSTAV"].ToString())));
                }
                catch (Exception) { }
            }
            db.Energy_init_table("TovarBalicek");
            // For each bundle row pairing a prospectus (MatcisBal starting with 8) with a bundle
            // code MATCIS not starting with 00 or 60, every non-prospectus member of that bundle
            // is linked to the prospectus.
            foreach (DataRow dr in energy.Tables["TovarBalicek"].Rows)
                if (dr["MatcisBal"].ToString().StartsWith("8") && !dr["MATCIS"].ToString().StartsWith("00") && !dr["MATCIS"].ToString().StartsWith("60"))   
                    foreach (kozos k in fixek)
                        if (k.prospektuskod == dr["MatcisBal"].ToString())
                        {
                            foreach (DataRow dr2 in energy.Tables["TovarBalicek"].Select("MATCIS ='" + dr["MATCIS"].ToString() + "'"))
                                if (!dr2["MatcisBal"].ToString().StartsWith("8"))
                                    k.AddArukod(dr2["MatcisBal"].ToString());
                            break;
                        }
            
            // Subtracts each store 32400 row's stock from every prospectus it is linked to; there
            // is no try here, so a non-numeric SKLSTAV throws out of the method.
            foreach (DataRow dr in energy.Tables["Zasoby"].Select("SKLCIS ='32400'"))
                foreach (kozos k in fixek)
                    k.Dec(dr["MATCIS"].ToString(), Convert.ToInt32(dr["SKLSTAV"].ToString()));


            foreach (Csomag cs in csomagok)
            {
                // The first prospectus linking the package's first item code sets its quantity;
                // packages without a link keep what they had.
                foreach (kozos k in fixek)
                    if (k.Mennyi(cs.tetelek[0].aru.arukod).HasValue)
                    {
                        cs.mennyiseg = k.Mennyi(cs.tetelek[0].aru.arukod).Value;
                        break;
                    }
            }
            kosar = csomagok;
            return csomagok;
        }

        /// <summary>
        /// Computes the stock balance of warehouse raktarkod over a period: item rows of movements
        /// into it are added, of movements out of it subtracted, and the movement kivetel is
        /// skipped. With pontosido false only dates are compared, so tol and ig are inclusive whole
        /// days; with true exact timestamps are compared. realdatum picks the valosdatum column
        /// instead of datum.
        /// </summary>
        public List<Csomag> KeszletCs(OleDbAdatbazis db, string raktarkod,
            DateTime tol, DateTime ig, bool realdatum,Mozgas kivetel,bool pontosido)
        {

            kosar = new List<Csomag>();
            // Stays on for this instance afterwards, so negative balances are kept here and in
            // later Inc calls.
            NegativeAllowed = true;
            string datum = realdatum?"valosdatum":"datum";
            DataRow[] rows = db.dataSet.Tables["mozgasok"].Select("raktarba = '" + raktarkod + "'");
            foreach (DataRow dr in rows)
            {
                if (dr["mozgaskod"].ToString() != kivetel.mozgaskod)
                {
                    bool helytelendatum;
                    if (((DateTime)dr[datum]).Date >= tol.Date && ((DateTime)dr[datum]).Date <= ig.Date && !pontosido)
                        helytelendatum = false;
                    else if ((DateTime)dr[datum] >= tol && (DateTime)dr[datum] <= ig && pontosido)
                        helytelendatum=false;
                    else helytelendatum =true;

                    if (!helytelendatum)
                    {
                        DataRow[] parrows;
                        // Paired movements share one set of item rows under the lower code: an
                        // empty par or one containing a colon means the movement's own rows;
                        // otherwise the rows of the smaller of mozgaskod and par are read.
                        // Example: mozgaskod 120 with par 118 reads the rows of 118.
                        if (dr["par"].ToString() == "" || dr["par"].ToString().Contains(":"))
                            parrows = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                        else if (Convert.ToInt32(dr["mozgaskod"].ToString()) < Convert.ToInt32(dr["par"].ToString()))
                            parrows = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                        else
                            parrows = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["par"].ToString() + "'");
                        foreach (DataRow row in parrows)
                        {
                            Csomag a = new Csomag();
                            a.Load(db, row["csomagkod"].ToString());
                            a.mennyiseg = Convert.ToInt32(row["darab"]);
                            // Only the Inc amount counts; the quantity set on the line above does
                            // not change the result.
                            Inc(a, Convert.ToInt32(row["darab"]));
                        }
                    }
                }
            }
            
            rows = db.dataSet.Tables["mozgasok"].Select("raktarbol = '" + raktarkod + "'");
            foreach (DataRow dr in rows)
            {
                if (dr["mozgaskod"].ToString() != kivetel.mozgaskod)
                {
                    bool helytelendatum;
                    if (((DateTime)dr[datum]).Date >= tol.Date && ((DateTime)dr[datum]).Date <= ig.Date && !pontosido)
                        helytelendatum = false;
                    else if ((DateTime)dr[datum] >= tol && (DateTime)dr[datum] <= ig && pontosido)
                        helytelendatum = false;
                    else helytelendatum = true;

                    if (!helytelendatum)
                    {
                        DataRow[] parrows;
                        if (dr["par"].ToString() == "" || dr["par"].ToString().Contains(":"))
                            parrows = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                        else if (Convert.ToInt32(dr["mozgaskod"].ToString()) < Convert.ToInt32(dr["par"].ToString()))
                            parrows = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                        else
                            parrows = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["par"].ToString() + "'");
                        foreach (DataRow row in parrows)
                        {
                            Csomag a = new Csomag();
                            a.Load(db, row["csomagkod"].ToString());
                            // Outgoing items are added with negative amounts, which
                            // NegativeAllowed lets through.
                            Inc(a, Convert.ToInt32(row["darab"]) * -1);
                        }
                    }
                }
            }
            return kosar;
            
        }
       
        public List<Csomag> KeszletCs(OleDbAdatbazis db, string raktarkod,
            DateTime tol, DateTime ig, bool realdatum)
        {
            // Passes a new Mozgas as the exclusion and compares whole days.
            return KeszletCs(db,raktarkod, tol, ig, realdatum, new Mozgas(),false);
        }

        /// <summary>
        /// Builds this month's balance for warehouse 3042: items of movements into 3042 dated in
        /// the current month and year are added, those out of it subtracted, and the result is cut
        /// down by SplitbySource. raktarkod -1 means any counterpart warehouse and kartyaszam -1
        /// means any customer.
        /// </summary>
        public Kosar SzamlazandoKosar(OleDbAdatbazis db,string raktarkod, string kartyaszam)
        {
            kosar = new List<Csomag>();
            NegativeAllowed = true;
             
            string m = "";
            if (raktarkod != "-1") m=" AND raktarbol = '" + raktarkod + "'";

            DataRow[] rows = db.dataSet.Tables["mozgasok"].Select("raktarba = '3042'"+m);
            foreach (DataRow dr in rows)
            {
                if (DateTime.Parse(dr["datum"].ToString()).Month == DateTime.Now.Month
                    && DateTime.Parse(dr["datum"].ToString()).Year == DateTime.Now.Year)
                {
                    // Movements without a customer count only when no card is filtered (kartyaszam
                    // -1 or empty); movements with a customer count when kartyaszam is -1 or
                    // equals that customer's card number.
                    if (dr["vasarlokod"].ToString() == "-1")
                    {
                        if (kartyaszam == "-1" || kartyaszam == "")
                        {
                            DataRow[] rs;
                            if (dr["par"].ToString() == "" || dr["par"].ToString().Contains(":"))
                                rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                            else if (Convert.ToInt32(dr["mozgaskod"].ToString()) < Convert.ToInt32(dr["par"].ToString()))
                                rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                            else
                                rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["par"].ToString() + "'");
                            foreach (DataRow row in rs)
                            {
                                Csomag cs = new Csomag();
                                cs.Load(db, row["csomagkod"].ToString());
                                cs.mennyiseg = Convert.ToInt32(row["darab"]);
                                Inc(cs, Convert.ToInt32(row["darab"]));
                            }
                        }
                    }
                    else if (kartyaszam == "-1"||
                        kartyaszam == new Vasarlo().Load(db, dr["vasarlokod"].ToString()).kartyaszam)
                    {
                        DataRow[] rs;
                        if (dr["par"].ToString() == "" || dr["par"].ToString().Contains(":"))
                            rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                        else if (Convert.ToInt32(dr["mozgaskod"].ToString()) < Convert.ToInt32(dr["par"].ToString()))
                            rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                        else
                            rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["par"].ToString() + "'");
                        foreach (DataRow row in rs)
                        {
                            Csomag cs = new Csomag();
                            cs.Load(db, row["csomagkod"].ToString());
                            cs.mennyiseg = Convert.ToInt32(row["darab"]);
                            Inc(cs, Convert.ToInt32(row["darab"]));
                        }
                    }
                }
            }
            // Outgoing movements are filtered in the query by szamlaraktar and szamlacardkod
            // instead; an empty kartyaszam here filters for an empty szamlacardkod.
            if (raktarkod != "-1") m = " AND szamlaraktar = '" + raktarkod + "'";
            if (kartyaszam != "-1")
                m = m+ " AND szamlacardkod = '" + kartyaszam + "'";

            rows = db.dataSet.Tables["mozgasok"].Select("raktarbol = '3042'" + m);
            foreach (DataRow dr in rows)
                if (DateTime.Parse(dr["datum"].ToString()).Month == DateTime.Now.Month
                    && DateTime.Parse(dr["datum"].ToString()).Year == DateTime.Now.Year)
                {
                    // Outgoing rows are always read under the movement's own code; the par rule is
                    // not applied here.
                    DataRow[] rs = db.dataSet.Tables["tetelek"].Select("mozgaskod ='" + dr["mozgaskod"].ToString() + "'");
                    foreach (DataRow row in rs)
                    {
                        Csomag cs = new Csomag();
                        cs.Load(db, row["csomagkod"].ToString());
                        Inc(cs, Convert.ToInt32(row["darab"]) * -1);
                    }
                }
            // Splitting into a default basket keeps only entries whose valid is not 1 or 3 and
            // whose quantity is positive, or súlykorrekció; the other part is dropped.
            Kosar fo = new Kosar();
            SplitbySource(fo, new Kosar());
            kosar = fo.kosar;
            return this;
        }

        /// <summary>
        /// Flips the sign of every item line in place and returns the same list.
        /// </summary>
        public List<Tetel> NegateTetelek()
        {
            foreach (Tetel t in tetelek)
                t.mennyiseg *= -1;
            return tetelek;
        }

        /// <summary>
        /// Quantity of the first line with the same item code, or 0.
        /// </summary>
        public int ContainsTetel(Tetel t)
        {
            foreach (Tetel tet in tetelek)
                if (tet.aru.arukod == t.aru.arukod)
                   return tet.mennyiseg;
            return 0;
        }

        public void AddTetel(Aru aru)
        {
            
            AddTetel(new Tetel(aru,1));
        }
        
        /// <summary>
        /// When the code is new, the passed Tetel itself is stored, so later additions change that
        /// object.
        /// </summary>
        public void AddTetel(Tetel t)
        {
            // A line already present is added to, even when its quantity is 0 at the moment.
            if (!tetelek.Exists(tet => tet.aru.arukod == t.aru.arukod)) tetelek.Add(t);
            else
                foreach (Tetel tet in tetelek)
                    if (tet.aru.arukod == t.aru.arukod)
                        tet.mennyiseg += t.mennyiseg;
            
        }

        /// <summary>
        /// Rebuilds tetelek from every entry, multiplying each line by its package quantity and
        /// merging by item code. Example: a package of quantity 3 holding A×2 and one of quantity 1
        /// holding A×1 give A 7.
        /// </summary>
        public List<Tetel> ExtractTetelek()
        {
            tetelek = new List<Tetel>();
            foreach (Csomag cs in kosar)
                foreach (Tetel t in cs.tetelek)
                    AddTetel(new Tetel(t.aru, cs.mennyiseg * t.mennyiseg));

            return tetelek;
        }

        /// <summary>
        /// Same as ExtractTetelek but over base packages only (valid 0 or 1), the list CheckAkcio
        /// matches promotions against.
        /// </summary>
        public List<Tetel> ExtractAlapTetelek()
        {
            tetelek = new List<Tetel>();
            foreach (Csomag cs in kosar)
                if(cs.valid=="0"||cs.valid=="1")
                    foreach (Tetel t in cs.tetelek)
                        AddTetel(new Tetel(t.aru, cs.mennyiseg * t.mennyiseg));

            return tetelek;
        }

        public int TotalValue()
        {
            int total = 0;
            foreach (Csomag c in kosar)
                total += c.TotalValue();
            return total;
        }

        /// <summary>
        /// Total without the price-correction entries (valid 8 or 9); with TotalArkorrekcio it adds
        /// up to TotalValue.
        /// </summary>
        public int TotalReal()
        {
            int total = 0;
            foreach (Csomag c in kosar)
                if(c.valid!="8"&&c.valid!="9")
                    total += c.TotalValue();
            return total;
        }

        public int TotalArkorrekcio()
        {
            int total = 0;
            foreach (Csomag c in kosar)
                if (c.valid == "8" || c.valid == "9")
                    total += c.TotalValue();
            return total;
        }

        /// <summary>
        /// Formats whole amounts with dots between thousands and a trailing ",-" by picking a
        /// pattern with enough digit groups: 950 gives "950,-", -1500 gives "-1.500,-" and 1234567
        /// gives "1.234.567,-".
        /// </summary>
        public string FormatValue(int val)
        {
            if (-1000 < val && val < 1000)
                return val.ToString("0\",\"-");
            else if (-1000000 < val && val < 1000000)
                return val.ToString("0\".\"000\",\"-");
            else
                return val.ToString("0\".\"000\".\"000\",\"-");
        }



        public string TotalValueToString()
        {
            return FormatValue(TotalValue());
        }
    }

    /// <summary>
    /// One item line: an Aru and how many of it, used inside packages and in the basket's flattened
    /// tetelek.
    /// </summary>
    public class Tetel
    {
        public Aru aru;
        public int mennyiseg;

        public Tetel(Aru _aru, int _mennyiseg) 
        {
            aru = _aru;
            mennyiseg = _mennyiseg;
        }
    }
}
