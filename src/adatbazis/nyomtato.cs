/*
 * Builds wide stock tables and two plain lists, and prints them through the PrintPage callback of
 * System.Drawing.Printing. PrepLeltar and PrepBiz fill sorok and szinek with a row of product
 * names, a row of unit prices and then one row per basket or movement. On the first Print call,
 * PrepPrint measures every cell with the helper Label, turns the sizes into grid lines and cuts
 * the grid into page tiles; each call then draws one tile with PrintTable and PrintData.
 * PrepArlista and PrepLejarat instead set mitnyomtat, so Print hands each page to PrintArlista or
 * PrintLejarat, which keep their own row cursor across pages. All of this state lives in fields
 * shared by a Prep call and the Print calls after it, so a Prep method must run before printing
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

namespace adatbazis
{
    /// <summary>
    /// Holds one print job at a time: whichever Prep method ran last decides what the next run of
    /// Print calls draws.
    /// </summary>
    public class Nyomtato
    {
        /// <summary>
        /// When true, PrepLeltar and PrepBiz overwrite every cell colour with black after building
        /// the table, and PrintArlista draws every entry in black instead of the package colour.
        /// </summary>
        public bool allBlack = false;

        /// <summary>
        /// Read only by PrepBiz: true makes every base price list package a column; false starts
        /// from the energy list (or from nothing for warehouse 3041) and adds only packages that
        /// appear in the movements.
        /// </summary>
        public bool allProducts = true;

        /// <summary>
        /// PrepBiz passes this to LoadNapiMozgasok for warehouse 3041; PrepLeltar uses its own
        /// parameter of the same name instead.
        /// </summary>
        public LoginInfo user = null;

        /// <summary>
        /// Number of page tiles of the table; 0 means the layout is not computed yet, which makes
        /// the next Print call run PrepPrint.
        /// </summary>
        private int pages;

        /// <summary>
        /// 1-based index of the tile the next Print call draws; tiles run across the columns first,
        /// then down.
        /// </summary>
        private int currentPage;

        /// <summary>
        /// X position of each vertical grid line relative to the table's left edge; there is one
        /// more entry than there are columns.
        /// </summary>
        private List<int> xracsok;

        /// <summary>
        /// Y position of each horizontal grid line relative to the table's top; there is one more
        /// entry than there are rows.
        /// </summary>
        private List<int> yracsok;

        /// <summary>
        /// Indexes into xracsok where a horizontal page slice starts; it always begins with 0, and
        /// its count is the number of slices across.
        /// </summary>
        private List<int> xOldaltoresRacsok;

        /// <summary>
        /// Indexes into yracsok where a vertical page slice starts; it begins with 0, and its count
        /// is the number of slices down.
        /// </summary>
        private List<int> yOldaltoresRacsok;

        /// <summary>
        /// Table rows: row 0 holds the corner label and product names, row 1 the unit prices, and
        /// each later row one basket or movement. Every row has as many cells as row 0, because
        /// PrepPrint sizes the columns from row 0.
        /// </summary>
        private List<List<string>> sorok;

        /// <summary>
        /// Text colour of each cell, parallel to sorok.
        /// </summary>
        private List<List<Color>> szinek;

        /// <summary>
        /// Background brush for each column, which PrintTable paints unless it is Transparent;
        /// PrepBiz sets it to null, which turns shading off.
        /// </summary>
        private List<Brush> akciososzlopok;

        /// <summary>
        /// Used only to measure text: after Text is set, its Width and Height give the size of the
        /// cell.
        /// </summary>
        private Label l;

        private Font f;

        /// <summary>
        /// Event args of the page being printed; every drawing method reads Graphics and
        /// MarginBounds from here, so it must be set before they run.
        /// </summary>
        private PrintPageEventArgs e;

        /// <summary>
        /// Selects the printer in Print: "arlista", "lejarat", or any other value for the table.
        /// </summary>
        private string mitnyomtat = "";

        private OleDbAdatbazis db;

        /// <summary>
        /// Index of the next price list entry to draw. It survives between pages and returns to 0
        /// after the last page, which also makes the next run measure the column widths again.
        /// </summary>
        private int arlistasor = 0;

        /// <summary>
        /// True restricts the price list to the energy list of Arlista.
        /// </summary>
        private bool csakEnergys = false;

        /// <summary>
        /// Next entry of the expiry list, kept across pages the same way as arlistasor.
        /// </summary>
        private int lejaratsor = 0;

        private List<Vasarlo> lista = new List<Vasarlo>();

        /// <summary>
        /// PrepLeltar writes its progress messages here, so this must be assigned before PrepLeltar
        /// runs.
        /// </summary>
        public Processwatcher pw;

        DateTime dt1;

        /// <summary>
        /// Column widths found by the list printers: the name column (with 5 units of padding) and
        /// the second column. They only grow until the matching Prep method sets them back to zero.
        /// </summary>
        private int columnWidth1;

        private int columnWidth2;

        /// <summary>
        /// Width of the third column, used only by the expiry list.
        /// </summary>
        private int columnWidth3 = 0;

        /// <summary>
        /// Sort order for the price list, set by PrepArlista.
        /// </summary>
        private IComparer<Csomag> c;

        /// <summary>
        /// Starts with no pages, so the first table print computes its layout.
        /// </summary>
        public Nyomtato()
        {
            dt1 = DateTime.Now;
            this.pages = 0;
        }

        private void pwriter(string name)
        {
        }

        /// <summary>
        /// Builds the inventory table as of ig: one column per base price list package plus a
        /// trailing total column, and one row per warehouse group. On the way it copies an order
        /// text to the clipboard. Stock is summed per warehouse into group baskets, and their
        /// combinations form the rows; the user parameter decides whether the last two rows appear.
        /// </summary>
        public void PrepLeltar(OleDbAdatbazis db, DateTime ig, LoginInfo user, bool exactTime)
        {
            dt1 = DateTime.Now;
            this.pw.Write("Init...");
            this.db = db;
            // Resets the table and sets pages to 0 so the next Print recomputes the layout; the
            // empty mitnyomtat selects table printing.
            this.sorok = new List<List<string>>();
            this.szinek = new List<List<Color>>();
            this.akciososzlopok = new List<Brush>();
            this.mitnyomtat = "";
            this.pages = 0;

            List<string> sor1 = new List<string>();
            List<string> sor2 = new List<string>();
            List<Color> sor3 = new List<Color>();

            List<Csomag> c_all = new Arlista().load_all(this.db).alap;

            // Column 0 of the header rows labels the rows; the date goes on a second line of the
            // same cell.
            sor1.Add("Leltár" + Environment.NewLine + ig.ToLongDateString());
            sor2.Add("Egységár");
            sor3.Add(Color.Black);
            this.akciososzlopok.Add(Brushes.Transparent);

            List<Csomag> akciosarlista = new Arlista().load_all(this.db).akcio;

            for (int i = 0; i < c_all.Count; i++)
            {
                // Quantity 1 makes TotalValueToString give the price of a single package for the
                // unit price row.
                c_all[i].mennyiseg = 1;

                sor1.Add(c_all[i].tetelek[0].aru.arunev);
                sor2.Add(c_all[i].TotalValueToString());
                sor3.Add(c_all[i].szin);
                // Packages that AkcioCheck finds in the promotion list get a PowderBlue column
                // background; the brush list keeps one entry per column, including column 0 and
                // the total column.
                if (c_all[i].AkcioCheck(akciosarlista)) this.akciososzlopok.Add(Brushes.PowderBlue); else this.akciososzlopok.Add(Brushes.Transparent);
            }

            // The last column holds each row's total value; the fill loops below leave it out of
            // the per-product cells.
            sor1.Add("Összeg");
            sor2.Add("");
            sor3.Add(Color.Black);
            this.akciososzlopok.Add(Brushes.Transparent);

            this.sorok.Add(sor1);
            this.sorok.Add(sor2);

            // Both header rows share one colour list, so a change to one of them changes the
            // other.
            this.szinek.Add(sor3);
            this.szinek.Add(sor3);

            List<Raktar> list_raktar = new Listak().LoadRaktarak(this.db);
            List<Kosar> list_kosar = new List<Kosar>();
            Kosar k_klub = new Kosar(true);
            Kosar k_szekreny = new Kosar(true);
            Kosar k_szoveg = new Kosar(true);
            Kosar k_szoveg_teljes = new Kosar(true);
            Kosar k_ateresitendo = new Kosar(true);
            Kosar k_energy_ok = new Kosar(true);
            Kosar k_prospektus = new Kosar(true);
            Kosar k_rendelni = new Kosar(true);
            Kosar k_total_pest = new Kosar(true);
            Kosar k_szeged_bizomany = new Kosar(true);
            Kosar k_bizomany = new Kosar(true);
            Kosar k_piactol = new Kosar(true);

            pwriter("init");

            foreach (Raktar r in list_raktar)
            {
                Kosar k_rak = new Kosar();
                // Warehouse 3000 keeps an empty basket: its stock is not loaded, yet it still
                // passes through the group checks below.
                if (r.raktarkod != "3000")
                {
                    this.pw.Write(r.raktarnev + " készlete...");
                    k_rak.KeszletCs(this.db, r.raktarkod, DateTime.MinValue, ig, false, new Mozgas(), exactTime);
                    pwriter("keszletcs " + r.raktarkod);
                }

                list_kosar.Add(k_rak);

                // One warehouse can feed more than one group. For example, 3042 goes into
                // k_szeged_bizomany and also into k_piactol, since it starts with 30 but not 300.
                // Every code starting with 300 goes into k_bizomany, and codes not starting with
                // 30 go into k_piactol.
                if (r.raktarkod == "3040") k_szekreny.AddKosar(k_rak);
                if (r.raktarkod == "3041") k_klub.AddKosar(k_rak);
                if (r.raktarkod == "3042" || r.raktarkod == "3043") k_szeged_bizomany.AddKosar(k_rak);
                if (r.raktarkod.StartsWith("300")) k_bizomany.AddKosar(k_rak);
                if (!r.raktarkod.StartsWith("30")) k_piactol.AddKosar(k_rak);

                pwriter("Add keszlet " + r.raktarkod);
            }

            // If loading the energy stock or the brochures throws, one message is shown and the
            // table is still built, with those two baskets holding whatever they had at that
            // point.
            try
            {
                this.pw.Write("Energy készlete...");
                k_energy_ok.KeszletCsEnergy(this.db, this.pw);
                pwriter("Energy készlet");
                this.pw.Write("Prospektusok...");
                k_prospektus.Prospektus(this.db, this.pw);
                pwriter("Prospektusok...done");
            }
            catch (Exception)
            {

                MessageBox.Show("Nincs meg az energy adatbázis!");
            }

            this.pw.Write("Klub készlet");
            // The rows nest: k_szoveg is the two Szeged stores, k_szoveg_teljes adds k_piactol to
            // it, and k_ateresitendo adds the energy stock before SplitbySource fills
            // k_total_pest. The second output basket of SplitbySource is thrown away.
            k_szoveg.AddKosar(k_szekreny);
            k_szoveg.AddKosar(k_klub);

            pwriter("Klub készlet");

            this.pw.Write("Total készlet");
            k_szoveg_teljes.AddKosar(k_piactol);
            k_szoveg_teljes.AddKosar(k_szoveg);

            pwriter("Total készlet");

            k_ateresitendo.AddKosar(k_szoveg_teljes);
            k_ateresitendo.AddKosar(k_energy_ok);
            k_ateresitendo.SplitbySource(k_total_pest, new Kosar());

            pwriter("Egyenleg");

            StringBuilder text = new StringBuilder();
            // The order text sits between the RendelesEleje and RendelesVege config values, which
            // default to empty.
            text.Append(new Config().Get(this.db, "RendelesEleje", ""));
            text.AppendLine();
            // k_rendelni starts from the base price list, so every package is present even with no
            // stock, and then takes in the Szeged store stock.
            k_rendelni.arlista = true;
            k_rendelni.kosar = new Arlista().load_all(this.db).alap;
            k_rendelni.AddKosar(k_szoveg);
            k_rendelni.SplitAkcios(new Arlista().load_all(this.db).alap);
            foreach (Csomag c in k_rendelni.kosar)
            {
                if (c.tetelek.Count > 0)
                {
                    // Negative stock counts as none, and a box size of 0 becomes 1. The new box
                    // size is written back to the article, and it keeps the division below off
                    // zero.
                    if (c.mennyiseg < 0) c.mennyiseg = 0;
                    if (c.tetelek[0].aru.dbPerDoboz == 0) c.tetelek[0].aru.dbPerDoboz = 1;
                    decimal dbMeglevo = c.mennyiseg;
                    // When one more full box still stays under max, the order is the gap to max
                    // divided and multiplied by the box size; with integer quantities, max 20,
                    // stock 3 and box 6 give (20-3)/6*6 = 12. Otherwise one box is ordered if
                    // stock is zero or below min, and nothing if not. From here on, mennyiseg
                    // means the quantity to order.
                    if (dbMeglevo + c.tetelek[0].aru.dbPerDoboz < c.tetelek[0].aru.max)
                    {
                        c.mennyiseg = ((c.tetelek[0].aru.max - c.mennyiseg) / c.tetelek[0].aru.dbPerDoboz) * c.tetelek[0].aru.dbPerDoboz;
                    }
                    else
                    {
                        if (c.mennyiseg == 0 || dbMeglevo < c.tetelek[0].aru.min) c.mennyiseg = c.tetelek[0].aru.dbPerDoboz;
                        else c.mennyiseg = 0;
                    }
                }
            }
            // The order text lists k_rendelni2, the first output of SplitbySource.
            Kosar k_rendelni2 = new Kosar(true);
            k_rendelni.SplitbySource(k_rendelni2, new Kosar());
            // Finds the longest name among packages that are actually ordered, so the quantities
            // can be aligned.
            int csomagnevlen = 0;
            foreach (Csomag c in k_rendelni2.kosar)
            {
                if (c.mennyiseg != 0 && c.csomagnev.Length > csomagnevlen) csomagnevlen = c.csomagnev.Length;
            }

            foreach (Csomag c in k_rendelni2.kosar)
            {
                if (c.mennyiseg != 0)
                {
                    text.Append(c.csomagnev + ":");
                    // Pads each name to the longest one plus one space: with a longest name of 10
                    // and a name of 7, the loop adds 4 spaces.
                    for (int d = c.csomagnev.Length; d <= csomagnevlen; d++)
                    {
                        text.Append(" ");
                    }
                    text.AppendLine("\t" + c.mennyiseg + " darabot");
                }
            }
            text.AppendLine();
            text.Append(new Config().Get(this.db, "RendelesVege", ""));
            System.Windows.Forms.Clipboard.SetText(text.ToString());
            MessageBox.Show("A rendelés szövege a vágólapra másolva!" + System.Environment.NewLine + "Ctrl + V -vel be leket illeszteni akárhova");

            pwriter("Rendelni");

            // Nine candidate rows, numbered 0 to 8; user kezelo1, compared case-insensitively,
            // gets neither row 7 (Prospektus hiány) nor row 8 (Egyenleg).
            for (int x = 0; x < 9; x++)
            {
                if (user.usernev.ToLower() == "kezelo1" && (x == 7 || x == 8))
                {
                }
                else
                {
                    List<string> sor = new List<string>();
                    List<Color> szin = new List<Color>();
                    // Each row starts as blank black cells, one per column, so its indexes line up
                    // with sor1.
                    for (int i = 0; i < sor1.Count; i++)
                    {
                        sor.Add("");
                        szin.Add(Color.Black);
                    }

                    // An empty spacer row goes before rows 1, 5 and 8, separating the groups on
                    // paper.
                    if (x == 1 || x == 5 || x == 8)
                    {
                        this.sorok.Add(sor);
                        this.szinek.Add(szin);
                        sor = new List<string>();
                        szin = new List<Color>();
                        for (int i = 0; i < sor1.Count; i++)
                        {
                            sor.Add("");
                            szin.Add(Color.Black);
                        }
                    }

                    Kosar k = new Kosar();

                    if (x == 0)
                    {
                        k = k_piactol;
                        sor[0] = "Bizományosok";
                    }
                    else if (x == 1)
                    {
                        k = k_szekreny;
                        sor[0] = "Szekrény (Szeged)";
                    }
                    else if (x == 2)
                    {
                        k = k_klub;
                        sor[0] = "Üzlet (Szeged)";
                    }
                    else if (x == 3)
                    {
                        k = k_szoveg;
                        sor[0] = "Szegedi Klub";
                    }
                    else if (x == 4)
                    {
                        k = k_rendelni;
                        sor[0] = "Rendelni";
                    }
                    else if (x == 5)
                    {
                        k = k_szoveg_teljes;
                        sor[0] = "Total Készlet";
                    }
                    else if (x == 6)
                    {
                        k = k_energy_ok;
                        sor[0] = "Energy Pest szerint";
                    }
                    else if (x == 7)
                    {
                        k = k_prospektus;
                        sor[0] = "Prospektus hiány";
                    }
                    else if (x == 8)
                    {
                        k = k_total_pest;
                        sor[0] = "Egyenleg";
                    }

                    // The row colour comes from its label; rows with no matching label stay black.
                    for (int i = 0; i < sor1.Count; i++)
                    {
                        if (sor[0] == "Total Készlet")
                            szin[i] = Color.Green;
                        else if (sor[0] == "Energy Pest szerint")
                            szin[i] = Color.Purple;
                        else if (sor[0] == "Szegedi Klub")
                            szin[i] = Color.LightSeaGreen;
                        else if (sor[0] == "Egyenleg" || sor[0] == "Prospektus hiány")
                            szin[i] = Color.DarkBlue;
                        else if (sor[0] == "Még nem számlázott"+System.Environment.NewLine+"vásárlások")
                            szin[i] = Color.DarkCyan;
                        else if (sor[0] == "Rendelni")
                            szin[i] = Color.Orchid;
                    }

                    List<string> tomb = new List<string>();
                    List<Tetel> tetelek = k.ExtractTetelek();
                    foreach (Tetel t in tetelek)
                    {
                        // Items are matched to columns by article name. Names missing from the
                        // header are dropped, and IndexOf gives the first column with that name.
                        if (sor1.IndexOf(t.aru.arunev) > -1)
                        {
                            tomb.Add(t.aru.arunev);
                            // The brochure row shows only shortfalls: a negative quantity appears
                            // as a number, anything else as ok.
                            if (sor[0] == "Prospektus hiány")
                            {
                                if (t.mennyiseg < 0)
                                {
                                    sor[sor1.IndexOf(t.aru.arunev)] = t.mennyiseg.ToString();
                                }
                                else sor[sor1.IndexOf(t.aru.arunev)] = "ok";
                            }
                            else sor[sor1.IndexOf(t.aru.arunev)] = t.mennyiseg.ToString();
                            // A negative quantity is shown in red in the balance and brochure
                            // rows.
                            if ((t.mennyiseg < 0) && (sor[0] == "Egyenleg" || sor[0] == "Prospektus hiány")) szin[sor1.IndexOf(t.aru.arunev)] = Color.Red;
                        }
                    }
                    // Product columns that got no item show 0; column 0 (the label) and the last
                    // column (the total) are skipped.
                    for (int i = 1; i < sor.Count - 1; i++) if (!tomb.Contains(sor1[i])) sor[i] = "0";
                    sor[sor.Count - 1] = k.TotalValueToString();
                    this.sorok.Add(sor);
                    this.szinek.Add(szin);
                }
            }
            // Runs after every row is built, so it also overrides the colours chosen above.
            if (this.allBlack)
            {
                for (int x = 0; x < this.szinek.Count; x++)
                {
                    for (int y = 0; y < this.szinek[x].Count; y++) this.szinek[x][y] = Color.Black;
                }
            }
            pwriter("Tablazat és szinezés prep");
        }

        /// <summary>
        /// Builds a movement table for one warehouse between tol and ig. It has header rows like
        /// PrepLeltar but with two trailing columns, Összeg and Korrekcio, followed by the opening
        /// stock, one row per movement, the change, and the closing stock. Warehouse 3041 is the
        /// daily list: its movements come from LoadNapiMozgasok, and its Összeg and Korrekcio
        /// values are totalled in the last two rows.
        /// </summary>
        public void PrepBiz(OleDbAdatbazis db, DateTime tol, DateTime ig, Raktar bizomanyos)
        {
            this.db = db;
            this.sorok = new List<List<string>>();
            this.szinek = new List<List<Color>>();
            // This table has no column shading; PrintTable checks for null.
            this.akciososzlopok = null;
            this.mitnyomtat = "";
            this.pages = 0;

            List<Mozgas> mozgasok;

            if (bizomanyos.raktarkod == "3041") mozgasok = new Listak().LoadNapiMozgasok(this.db, tol, ig, false, this.user); else mozgasok = new Listak().LoadBizomanyosMozgasok(this.db, bizomanyos.raktarkod, tol, ig);
            
            new Listak().RemoveSzamla(mozgasok);

            Kosar k_nyito = new Kosar();
            // The opening stock covers everything up to the day before tol, the closing stock
            // everything up to ig, and the change row covers tol to ig.
            k_nyito.KeszletCs(this.db, bizomanyos.raktarkod, DateTime.MinValue, tol.AddDays(-1), false);
            Kosar k_zaro = new Kosar();
            k_zaro.KeszletCs(this.db, bizomanyos.raktarkod, DateTime.MinValue, ig, false);

            Kosar k_plusmin = new Kosar();
            k_plusmin.KeszletCs(this.db, bizomanyos.raktarkod, tol, ig, false);

            foreach (Mozgas m in mozgasok)
            {
                m.kosar.SplitAkcios(new Arlista().load_all(this.db).alap);
            }

            List<string> sor1 = new List<string>();
            List<string> sor2 = new List<string>();
            List<Color> sor3 = new List<Color>();

            List<Csomag> c_all;

            if (this.allProducts) c_all = new Arlista().load_all(this.db).alap; else
            {
                if (bizomanyos.raktarkod == "3041") 
                {
                    c_all = new List<Csomag>();
                 } else
                  c_all = new Arlista().load_all(this.db).energy;
                foreach (Mozgas m in mozgasok)
                {
                    // Only packages whose valid field is 0 or 1 are added, and a csomagkod that is
                    // already present is skipped, so each code gets a single column.
                    foreach (Csomag c in m.kosar.kosar) if (c.valid == "0" || c.valid == "1")
                    {
                        bool c_mar_bent_van = false;
                        foreach (Csomag c2 in c_all) if (c2.csomagkod == c.csomagkod)
                            {
                                c_mar_bent_van = true;
                                break;
                            }
                        if (!c_mar_bent_van) c_all.Add(new Csomag().Load(this.db, c.csomagkod));
                    }
                }
            }
            c_all.Sort(new CsomagSorterArukod());

            // The weekday name appears only in the header of the daily list (3041).
            string nap = "";
            switch (tol.DayOfWeek)
            {
                case (DayOfWeek.Monday):
                    nap = "Hétfő";
                    break;
                case (DayOfWeek.Tuesday):
                    nap = "Kedd";
                    break;
                case (DayOfWeek.Wednesday):
                    nap = "Szerda";
                    break;
                case (DayOfWeek.Thursday):
                    nap = "Csütörtök";
                    break;
                case (DayOfWeek.Friday):
                    nap = "Péntek";
                    break;
                case (DayOfWeek.Saturday):
                    nap = "Szombat";
                    break;
                case (DayOfWeek.Sunday):
                    nap = "Vasárnap";
                    break;
            }

            if (bizomanyos.raktarkod == "3041") sor1.Add("Napi lista" + Environment.NewLine + Environment.NewLine + tol.ToLongDateString() + Environment.NewLine + nap);
            else sor1.Add(bizomanyos.raktarnev + Environment.NewLine + Environment.NewLine + tol.ToLongDateString() + "-" + Environment.NewLine + ig.ToLongDateString());
            sor2.Add("Egységár");
            sor3.Add(Color.Black);

            for (int i = 0; i < c_all.Count; i++)
            {
                // Quantity 1 makes the price row show single package prices.
                c_all[i].mennyiseg = 1;

                sor1.Add(c_all[i].tetelek[0].aru.arunev);
                sor2.Add(c_all[i].TotalValueToString());
                sor3.Add(c_all[i].szin);
            }

            // Two trailing value columns; in PrintData only the very last one, Korrekcio, is
            // right-aligned.
            sor1.Add("Összeg");
            sor1.Add("Korrekcio");
            sor2.Add("");
            sor2.Add("");
            sor3.Add(Color.Black);
            sor3.Add(Color.Black);
            this.sorok.Add(sor1);
            this.sorok.Add(sor2);

            this.szinek.Add(sor3);
            this.szinek.Add(sor3);

            // Running totals over the movement rows; they are shown only for warehouse 3041, in
            // the change and closing rows.
            int jarulekgyujt = 0;
            int korrekciogyujt = 0;

            // i = -1 is the opening stock, 0 to Count-1 are the movements, Count is the change and
            // Count+1 is the closing stock, giving Count+3 rows. With 4 movements, i runs from -1
            // to 5 for 7 rows.
            for (int i = -1; i < mozgasok.Count + 2; i++)
            {

                List<string> sor = new List<string>();
                List<Color> szin = new List<Color>();
                for (int x = 0; x < sor1.Count; x++)
                {
                    sor.Add("");
                    szin.Add(Color.Black);
                }

                Kosar k;

                if (i == -1)
                {
                    k = k_nyito;
                    sor[0] = "Nyitó készlet";
                }
                else if (i == mozgasok.Count)
                {
                    k = k_plusmin;
                    sor[0] = "Változás";
                }
                else if (i == mozgasok.Count + 1)
                {
                    k = k_zaro;
                    sor[0] = "Záró készlet";
                }
                else
                {
                    k = mozgasok[i].kosar;
                    if (bizomanyos.raktarkod == "3041") sor[0] = mozgasok[i].ToStringNyomtatni(true); else sor[0] = mozgasok[i].ToStringNyomtatni(false);
                }

                // The three fixed labels are tested before any mozgasok[i], so the list is never
                // indexed for i = -1, Count or Count+1.
                for (int x = 0; x < sor1.Count; x++)
                {
                    if (sor[0] == "Nyitó készlet")
                        szin[x] = Color.Red;
                    else if (sor[0] == "Változás")
                        szin[x] = Color.Purple;
                    else if (sor[0] == "Záró készlet")
                        szin[x] = Color.Blue;
                    else if (mozgasok[i].tipus == "Vásárlás")
                        szin[x] = Color.DarkCyan;
                    else if (mozgasok[i].tipus == "Posta")
                        szin[x] = Color.Green;
                    else if (mozgasok[i].tipus.StartsWith("Elszámol"))
                        szin[x] = Color.Navy;
                    else if (mozgasok[i].tipus == "Visz")
                        szin[x] = Color.Green;
                    else if (mozgasok[i].tipus == "Visszáru")
                        szin[x] = Color.Red;
                    else if (mozgasok[i].tipus == "Visszáru biz")
                        szin[x] = Color.Magenta;
                    else szin[x] = Color.Black;

                }

                List<string> tomb = new List<string>();
                List<Tetel> tetelek = k.ExtractTetelek();
                foreach (Tetel t in tetelek)
                {
                    if (sor1.IndexOf(t.aru.arunev) > -1)
                    {
                        tomb.Add(t.aru.arunev);
                        sor[sor1.IndexOf(t.aru.arunev)] = t.mennyiseg.ToString();
                    }
                }
                // Opening and closing rows fill missing products with 0. This loop stops only
                // before the last column, so the Összeg column also gets 0 here.
                if (sor[0] == "Nyitó készlet" || sor[0] == "Záró készlet")
                {
                    for (int x = 1; x < sor.Count - 1; x++) if (!tomb.Contains(sor1[x])) sor[x] = "0";
                }
                else if ((i > -1) && (i < mozgasok.Count))
                    if (mozgasok[i].tipus == "Posta fizetve")
                    {
                        // A paid post movement counts its whole value as a correction and nothing
                        // as Összeg.
                        sor[sor.Count - 2] = k.FormatValue(0);
                        korrekciogyujt += k.TotalValue();
                        sor[sor.Count - 1] = k.FormatValue(k.TotalValue());
                    }
                    else if (mozgasok[i].raktarba == "3042" || mozgasok[i].tipus == "Elszámol" || mozgasok[i].tipus == "Elszámolás")
                    {
                        // Settlements, and transfers into 3042, put TotalReal in Összeg and
                        // TotalArkorrekcio in Korrekcio, and both go into the running totals.
                        jarulekgyujt += k.TotalReal();
                        sor[sor.Count - 2] = k.FormatValue(k.TotalReal());
                        korrekciogyujt += k.TotalArkorrekcio();
                        sor[sor.Count - 1] = k.FormatValue(k.TotalArkorrekcio());
                    }
                    else if (mozgasok[i].raktarba == "3043")
                    {
                        // A transfer into 3043 counts its SendValue as a correction.
                        sor[sor.Count - 2] = k.FormatValue(0);
                        korrekciogyujt += k.SendValue();
                        sor[sor.Count - 1] = k.FormatValue(k.SendValue());
                    }
                // For 3041 the change row comes after every movement and shows both totals, and
                // the closing row's Korrekcio shows their sum: totals of 12000 and -500 give
                // 11500.
                if (sor[0] == "Változás" && bizomanyos.raktarkod == "3041")
                {
                    sor[sor.Count - 2] = k.FormatValue(jarulekgyujt);
                    sor[sor.Count - 1] = k.FormatValue(korrekciogyujt);
                }
                if (sor[0] == "Záró készlet" && bizomanyos.raktarkod == "3041")
                {
                    sor[sor.Count - 1] = k.FormatValue(jarulekgyujt + korrekciogyujt);
                }
                this.sorok.Add(sor);
                this.szinek.Add(szin);

            }
            // Runs after every row is built, so it also overrides the colours chosen above.
            if (this.allBlack)
            {
                for (int x = 0; x < this.szinek.Count; x++)
                {
                    for (int y = 0; y < this.szinek[x].Count; y++) this.szinek[x][y] = Color.Black;
                }
            }
        }

        /// <summary>
        /// Measures every cell with the helper label, turns the sizes into grid line positions, and
        /// splits those into page tiles that fit MarginBounds. It needs e, l and f, which Print
        /// sets before calling it.
        /// </summary>
        public void PrepPrint()
        {
            this.l.AutoSize = true;
            this.l.Font = this.f;
            this.l.Text = "";
            int sorMagassag = (int)this.f.GetHeight(this.e.Graphics);
            List<int> xmeret = new List<int>();
            List<int> ymeret = new List<int>();

            this.xracsok = new List<int>();
            this.yracsok = new List<int>();
            this.xracsok.Add(0);
            this.yracsok.Add(0);
            // The grid lists get one more entry than there are columns or rows; the size lists get
            // one entry per column or row.
            for (int x = 0; x < this.sorok[0].Count; x++)
            {
                this.xracsok.Add(0);
                xmeret.Add(0);
            }
            for (int y = 0; y < this.sorok.Count; y++)
            {
                this.yracsok.Add(0);
                ymeret.Add(0);
            }

            this.xOldaltoresRacsok = new List<int>();
            this.yOldaltoresRacsok = new List<int>();
            this.xOldaltoresRacsok.Add(0);
            this.yOldaltoresRacsok.Add(0);

            int oszlopszam = 0;
            int sorszam = 0;
            foreach (List<string> sor in this.sorok)
            {
                sorszam++;
                oszlopszam = 0;
                foreach (string cella in sor)
                {
                    oszlopszam++;
                    this.l.Text = cella;
                    // In the two header rows, every cell except column 0 is drawn turned by 90
                    // degrees, so its height sets the column width and its width sets the row
                    // height.
                    if ((sorszam == 1 || sorszam == 2) && oszlopszam != 1)
                    {
                        // The header assigns the width directly, and later data rows can still
                        // widen the column through the maximum below.
                        xmeret[oszlopszam - 1] = this.l.Height;
                        if (ymeret[sorszam - 1] < this.l.Width) ymeret[sorszam - 1] = this.l.Width;
                    }
                    else
                    {
                        if (ymeret[sorszam - 1] < this.l.Height) ymeret[sorszam - 1] = this.l.Height;
                        if (xmeret[oszlopszam - 1] < this.l.Width) xmeret[oszlopszam - 1] = this.l.Width;
                    }
                }
                // Grid positions are running sums of the sizes: widths 120, 40 and 40 give lines
                // at 0, 120, 160 and 200. They are recomputed after each row, and the final pass
                // gives the values that are used.
                for (int x = 0; x < xmeret.Count; x++)
                {
                    this.xracsok[x + 1] = this.xracsok[x] + xmeret[x];
                }
                for (int x = 0; x < ymeret.Count; x++)
                {
                    this.yracsok[x + 1] = this.yracsok[x] + ymeret[x];
                }
            }

            // With a margin width of 700 and lines at 0, 300, 600, 900 and 1200, the line at 900
            // overflows, so a break goes at index 2 (600) and measuring restarts from there. Then
            // 1200 - 600 fits, giving two slices across.
            int oldalszel = this.e.MarginBounds.Width;
            int szel = 0;
            foreach (int k in this.xracsok)
            {
                if (k - szel > oldalszel)
                {
                    // The break goes on the line before the one that overflows, so every slice
                    // ends on a whole column.
                    this.xOldaltoresRacsok.Add(this.xracsok.IndexOf(k) - 1);
                    szel = this.xracsok[this.xracsok.IndexOf(k) - 1];
                }
            }

            // Rows are split the same way against the margin height.
            int oldalmagas = this.e.MarginBounds.Height;
            szel = 0;
            foreach (int k in this.yracsok)
            {
                if (k - szel > oldalmagas)
                {
                    this.yOldaltoresRacsok.Add(this.yracsok.IndexOf(k) - 1);
                    szel = this.yracsok[this.yracsok.IndexOf(k) - 1];
                }
            }

            // Every slice across is paired with every slice down: 2 across and 3 down give 6
            // pages.
            this.pages = this.xOldaltoresRacsok.Count * this.yOldaltoresRacsok.Count;
            this.currentPage = 1;
        }

        /// <summary>
        /// Draws the grid lines and column shading of the current tile.
        /// </summary>
        public void PrintTable()
        {
            // Maps the page number to a tile: with 2 slices across, page 4 is slice 1 across and
            // slice 1 down, counting from 0.
            int aktualisXindex = (this.currentPage - 1) % this.xOldaltoresRacsok.Count;
            int aktualisYindex = (this.currentPage - 1) / this.xOldaltoresRacsok.Count;
            int StartX = this.xOldaltoresRacsok[aktualisXindex];
            int StartY = this.yOldaltoresRacsok[aktualisYindex];
            int EndX;
            // A tile ends at the next break, or at the final grid line on the last slice.
            if ((aktualisXindex + 1) < this.xOldaltoresRacsok.Count)
                EndX = this.xOldaltoresRacsok[aktualisXindex + 1];
            else EndX = this.xracsok.Count - 1;
            int EndY;
            if ((aktualisYindex + 1) < this.yOldaltoresRacsok.Count)
                EndY = this.yOldaltoresRacsok[aktualisYindex + 1];
            else EndY = this.yracsok.Count - 1;

            // These offsets move the tile's first grid lines to the top left corner of the
            // margins.
            int X = this.e.MarginBounds.X - this.xracsok[StartX];
            int Y = this.e.MarginBounds.Y - this.yracsok[StartY];

            for (int i = StartX; i <= EndX; i++)
            {
                this.e.Graphics.DrawLine(Pens.Black, this.xracsok[i] + X, this.yracsok[StartY] + Y, this.xracsok[i] + X, this.yracsok[EndY] + Y);
            }
            // Shading is painted after the vertical lines. The index check stops at the last
            // column, because the brush list has one entry per column while i runs up to the final
            // grid line.
            if (this.akciososzlopok != null)
                for (int i = StartX; i <= EndX; i++)
                {
                    if (i < this.akciososzlopok.Count)
                        if (this.akciososzlopok[i] != Brushes.Transparent)
                        {
                            this.e.Graphics.FillRectangle(this.akciososzlopok[i], this.xracsok[i] + X, this.yracsok[StartY] + Y, this.xracsok[i + 1] - this.xracsok[i], this.yracsok[EndY] - this.yracsok[StartY]);
                        }
                }
            for (int i = StartY; i <= EndY; i++)
            {
                this.e.Graphics.DrawLine(Pens.Black, this.xracsok[StartX] + X, this.yracsok[i] + Y, this.xracsok[EndX] + X, this.yracsok[i] + Y);
            }

        }

        /// <summary>
        /// Writes the text of every cell in the current tile, using the same tile bounds as
        /// PrintTable; here x counts rows and y counts columns.
        /// </summary>
        public void PrintData()
        {
            int aktualisXindex = (this.currentPage - 1) % this.xOldaltoresRacsok.Count;
            int aktualisYindex = (this.currentPage - 1) / this.xOldaltoresRacsok.Count;
            int StartX = this.xOldaltoresRacsok[aktualisXindex];
            int StartY = this.yOldaltoresRacsok[aktualisYindex];
            int EndX;
            if ((aktualisXindex + 1) < this.xOldaltoresRacsok.Count)
                EndX = this.xOldaltoresRacsok[aktualisXindex + 1];
            else EndX = this.xracsok.Count - 1;
            int EndY;
            if ((aktualisYindex + 1) < this.yOldaltoresRacsok.Count)
                EndY = this.yOldaltoresRacsok[aktualisYindex + 1];
            else EndY = this.yracsok.Count - 1;

            int X = this.e.MarginBounds.X - this.xracsok[StartX];
            int Y = this.e.MarginBounds.Y - this.yracsok[StartY];

            StringFormat format = new StringFormat();
            // The ends are exclusive: a break line is the first line of the next tile, so the
            // cells after it belong there.
            for (int x = StartY; x < EndY; x++)
            {
                for (int y = StartX; y < EndX; y++)
                {
                    // Header row: the corner cell is centred, and product names run downward from
                    // the top of their cell, centred on the column.
                    if (x == 0)
                    {
                        if (y == 0)
                        {
                            format.Alignment = StringAlignment.Center;
                            format.FormatFlags = StringFormatFlags.NoClip;
                            format.LineAlignment = StringAlignment.Center;
                            this.e.Graphics.DrawString(this.sorok[x][y], this.f, new SolidBrush(this.szinek[x][y]), this.xracsok[y] + (this.xracsok[y + 1] - this.xracsok[y]) / 2 + X, this.yracsok[x] + (this.yracsok[x + 1] - this.yracsok[x]) / 2 + Y, format);
                        }
                        else
                        {
                            format.Alignment = StringAlignment.Near;
                            format.FormatFlags = StringFormatFlags.DirectionVertical;
                            format.LineAlignment = StringAlignment.Center;
                            Fuggoleges(this.sorok[x][y], this.szinek[x][y], this.xracsok[y] + (this.xracsok[y + 1] - this.xracsok[y]) / 2 + X, this.yracsok[x] + Y, format);
                        }
                    }
                    else if (x == 1)
                    {
                        if (y == 0)
                        {
                            format.Alignment = StringAlignment.Center;
                            format.FormatFlags = StringFormatFlags.NoClip;
                            format.LineAlignment = StringAlignment.Center;
                            this.e.Graphics.DrawString(this.sorok[x][y], this.f, new SolidBrush(this.szinek[x][y]), this.xracsok[y] + (this.xracsok[y + 1] - this.xracsok[y]) / 2 + X, this.yracsok[x] + (this.yracsok[x + 1] - this.yracsok[x]) / 2 + Y, format);
                        }
                        else
                        {
                            format.Alignment = StringAlignment.Far;
                            format.FormatFlags = StringFormatFlags.DirectionVertical;
                            format.LineAlignment = StringAlignment.Center;
                            Fuggoleges(this.sorok[x][y], this.szinek[x][y], this.xracsok[y] + (this.xracsok[y + 1] - this.xracsok[y]) / 2 + X, this.yracsok[x + 1] + Y, format);
                        }
                    }
                    else
                    {
                        // Data rows: labels are left-aligned at the column's left line, the last
                        // column is right-aligned at its right line, and everything else is
                        // centred.
                        if (y == 0)
                        {
                            format.Alignment = StringAlignment.Near;
                            format.FormatFlags = StringFormatFlags.NoClip;
                            format.LineAlignment = StringAlignment.Center;
                            this.e.Graphics.DrawString(this.sorok[x][y], this.f, new SolidBrush(this.szinek[x][y]), this.xracsok[y] + X, this.yracsok[x] + (this.yracsok[x + 1] - this.yracsok[x]) / 2 + Y, format);
                        }
                        else if (y == this.xracsok.Count - 2)
                        {
                            format.Alignment = StringAlignment.Far;
                            format.FormatFlags = StringFormatFlags.NoClip;
                            format.LineAlignment = StringAlignment.Center;
                            this.e.Graphics.DrawString(this.sorok[x][y], this.f, new SolidBrush(this.szinek[x][y]), this.xracsok[y + 1] + X, this.yracsok[x] + (this.yracsok[x + 1] - this.yracsok[x]) / 2 + Y, format);
                        }
                        else
                        {
                            format.Alignment = StringAlignment.Center;
                            format.FormatFlags = StringFormatFlags.NoClip;
                            format.LineAlignment = StringAlignment.Center;
                            this.e.Graphics.DrawString(this.sorok[x][y], this.f, new SolidBrush(this.szinek[x][y]), this.xracsok[y] + (this.xracsok[y + 1] - this.xracsok[y]) / 2 + X, this.yracsok[x] + (this.yracsok[x + 1] - this.yracsok[x]) / 2 + Y, format);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mono (libgdiplus) draws no DirectionVertical text at all, so the header cells are drawn
        /// turned by 90 degrees, which is how GDI+ lays out vertical text.
        /// </summary>
        private void Fuggoleges(string szoveg, Color szin, float x, float y, StringFormat format)
        {
            // The transform is saved and restored so that later cells are drawn unrotated.
            System.Drawing.Drawing2D.Matrix eredeti = this.e.Graphics.Transform;
            // The caller's vertical flag is replaced because the rotation already turns the text;
            // the caller's Alignment still decides whether the text starts (Near) or ends (Far) at
            // the anchor point.
            format.FormatFlags = StringFormatFlags.NoClip;
            this.e.Graphics.TranslateTransform(x, y);
            this.e.Graphics.RotateTransform(90);
            this.e.Graphics.DrawString(szoveg, this.f, new SolidBrush(szin), 0, 0, format);
            this.e.Graphics.Transform = eredeti;
        }

        /// <summary>
        /// PrintPage handler: each call prints one page and sets HasMorePages. MonoJavitas is
        /// applied to the event args first, and then mitnyomtat picks the printer.
        /// </summary>
        public void Print(PrintPageEventArgs ee, Label helpLabel, Font ff)
        {
            PrintPosta.MonoJavitas(ee);
            if (mitnyomtat == "arlista") PrintArlista(ee, helpLabel, ff);
            else
                if (mitnyomtat == "lejarat") PrintLejarat(ee, helpLabel, ff);
                else
                {
                    this.e = ee;
                    this.l = helpLabel;
                    this.f = ff;
                    // The layout is computed once per job. After the last page currentPage returns
                    // to 1 but pages keeps its value, so printing the same table again reuses the
                    // layout until a Prep method sets pages back to 0.
                    if (this.pages == 0) PrepPrint();
                    PrintTable();
                    PrintData();
                    // With 3 pages, calls 1 and 2 ask for more pages, and call 3 stops and
                    // rewinds.
                    if (this.pages > this.currentPage)
                    {
                        this.currentPage++;
                        this.e.HasMorePages = true;
                    }
                    else
                    {
                        this.e.HasMorePages = false;
                        this.currentPage = 1;
                    }
                }
        }

        /// <summary>
        /// Switches Print to the price list, remembers the sort order and the energy-only choice,
        /// and clears the measured widths.
        /// </summary>
        public void PrepArlista(OleDbAdatbazis db, IComparer<Csomag> cc, bool csak)
        {
            this.db = db;
            this.c = cc;
            this.csakEnergys = csak;
            this.mitnyomtat = "arlista";
            this.columnWidth1 = this.columnWidth2 = 0;
        }

        /// <summary>
        /// Prints the price list as two name-and-price column pairs per page, filling the left pair
        /// and then the right. Each call prints one page and continues from arlistasor.
        /// </summary>
        public void PrintArlista(PrintPageEventArgs ee, Label helpLabel, Font ff)
        {
            Kosar k = new Kosar();
            StringFormat format = new StringFormat();
            this.e = ee;
            this.e.PageSettings.Landscape = false;
            this.l = helpLabel;
            this.l.Font = ff;
            this.f = ff;
            this.e.HasMorePages = false;
            // The list is reloaded and sorted on every page, and the cursor relies on getting the
            // same order each time.
            Arlista arlista = new Arlista().load_all(this.db);
            List<Csomag> CSLista;
            if (this.csakEnergys)
                CSLista = arlista.energy;
            else
                CSLista = arlista.alap;
            CSLista.Sort(this.c);
            // Row pitch is one unit more than the font line height in the page's 1/100 inch (the
            // printer graphics of Mono gives points, see PrintPosta.MonoJavitas).
            int rows = Convert.ToInt32(this.f.GetHeight(100)) + 1;
            // Number of entries that fit in one column pair on a page.
            int EgyOldalraHanySortCsinalok = this.e.MarginBounds.Height / rows;

            // Widths are measured only when a run starts, over the whole list, so every page uses
            // the same columns.
            if (this.arlistasor == 0)
            {//minden sor oszlopszelessegenek meghatarozasa
                foreach (Csomag c in CSLista)
                {
                    this.l.Text = c.csomagnev;
                    if (this.columnWidth1 < this.l.Width + 5) this.columnWidth1 = this.l.Width + 5;
                    this.l.Text = k.FormatValue(c.price);
                    if (this.columnWidth2 < this.l.Width) this.columnWidth2 = this.l.Width;
                }
            }

            while (this.arlistasor < CSLista.Count)
            {
                Csomag c = CSLista[this.arlistasor];
                format.Alignment = StringAlignment.Near;
                format.FormatFlags = StringFormatFlags.NoClip;
                format.LineAlignment = StringAlignment.Near;
                Color CL;
                if (this.allBlack) CL = Color.Black; else CL = c.szin;
                // Entry n goes to pair (n / perPage) % 2 and line n % perPage: with 50 per column,
                // entries 0-49 fill the left pair, 50-99 the right pair, and entry 100 starts the
                // left pair of the next page.
                this.e.Graphics.DrawString(c.csomagnev, this.f,
                    new SolidBrush(CL),
                    this.e.MarginBounds.X + (this.columnWidth1 + this.columnWidth2 + 20) * ((this.arlistasor / EgyOldalraHanySortCsinalok) % 2),
                   this.e.MarginBounds.Y + rows * (this.arlistasor % EgyOldalraHanySortCsinalok), format);

                // The price is right-aligned so it ends at the right edge of its pair,
                // columnWidth1 + columnWidth2 from the pair's left edge.
                format.Alignment = StringAlignment.Far;
                this.e.Graphics.DrawString(k.FormatValue(c.price), this.f,
                    new SolidBrush(CL),
                    this.columnWidth1 + this.columnWidth2 + this.e.MarginBounds.X + (this.columnWidth1 + this.columnWidth2 + 20) * ((this.arlistasor / EgyOldalraHanySortCsinalok) % 2),
                   this.e.MarginBounds.Y + rows * (this.arlistasor % EgyOldalraHanySortCsinalok), format);

                // After two full columns the page is done; the cursor moves past the entry just
                // drawn before the call returns.
                if ((this.arlistasor + 1) % (EgyOldalraHanySortCsinalok * 2) == 0)
                {
                    this.arlistasor++;
                    this.e.HasMorePages = true;
                    break;
                }
                this.arlistasor++;
            }
            // After the last entry the cursor rewinds, ready for the next print run.
            if (!this.e.HasMorePages)
            {
                this.arlistasor = 0;
            }
        }

        /// <summary>
        /// Switches Print to the expiry list for the given customers and clears the measured
        /// widths.
        /// </summary>
        public void PrepLejarat(OleDbAdatbazis db, List<Vasarlo> lista)
        {
            this.db = db;
            this.lista = lista;
            this.mitnyomtat = "lejarat";
            this.columnWidth1 = this.columnWidth2 = this.columnWidth3 = 0;
        }

        /// <summary>
        /// Prints the expiry list, always in black, as one block of name, card number and expiry
        /// lines per page; each call prints one page and continues from lejaratsor.
        /// </summary>
        public void PrintLejarat(PrintPageEventArgs ee, Label helpLabel, Font ff)
        {
            Kosar k = new Kosar();
            StringFormat format = new StringFormat();
            this.e = ee;
            this.e.PageSettings.Landscape = false;
            this.l = helpLabel;
            this.l.Font = ff;
            this.f = ff;
            this.e.HasMorePages = false;

            int rows = Convert.ToInt32(this.f.GetHeight(100)) + 1;
            int EgyOldalraHanySortCsinalok = this.e.MarginBounds.Height / rows;

            // Widths are measured only when a run starts, over the whole list.
            if (this.lejaratsor == 0)
            {//minden sor oszlopszelessegenek meghatarozasa
                foreach (Vasarlo v in lista)
                {
                    this.l.Text = v.nev;
                    if (this.columnWidth1 < this.l.Width + 5) this.columnWidth1 = this.l.Width + 5;
                    this.l.Text = v.kartyaszam;
                    if (this.columnWidth2 < this.l.Width) this.columnWidth2 = this.l.Width;
                    this.l.Text = v.lejar;
                    if (this.columnWidth3 < this.l.Width) this.columnWidth3 = this.l.Width;
                }
            }


            Color CL = Color.Black;
            while (this.lejaratsor < lista.Count)
            {
                Vasarlo v = lista[this.lejaratsor];
                format.Alignment = StringAlignment.Near;
                format.FormatFlags = StringFormatFlags.NoClip;
                format.LineAlignment = StringAlignment.Near;
                this.e.Graphics.DrawString(v.nev, this.f,
                    new SolidBrush(CL),
                    this.e.MarginBounds.X,
                   this.e.MarginBounds.Y + rows * (this.lejaratsor % EgyOldalraHanySortCsinalok), format);

                // From here on both columns are right-aligned, ending at the summed widths;
                // Alignment returns to Near at the next entry's name.
                format.Alignment = StringAlignment.Far;
                this.e.Graphics.DrawString(v.kartyaszam, this.f,
                    new SolidBrush(CL),
                    this.columnWidth1 + this.columnWidth2 + this.e.MarginBounds.X,
                   this.e.MarginBounds.Y + rows * (this.lejaratsor % EgyOldalraHanySortCsinalok), format);

                this.e.Graphics.DrawString(v.lejar, this.f,
                    new SolidBrush(CL),
                    this.columnWidth1 + this.columnWidth2 + this.columnWidth3 + this.e.MarginBounds.X,
                   this.e.MarginBounds.Y + rows * (this.lejaratsor % EgyOldalraHanySortCsinalok), format);

                // A page holds EgyOldalraHanySortCsinalok entries; after that many, the call ends
                // with HasMorePages set.
                if ((this.lejaratsor + 1) % (EgyOldalraHanySortCsinalok) == 0)
                {
                    this.lejaratsor++;
                    this.e.HasMorePages = true;
                    break;
                }
                this.lejaratsor++;
            }
            // After the last entry the cursor rewinds, ready for the next print run.
            if (!this.e.HasMorePages)
            {
                this.lejaratsor = 0;
            }
        }

    }
}
