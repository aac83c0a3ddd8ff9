/*
 * Maps rows of the in-memory DataSet tables of an OleDbAdatbazis (mozgasok, vasarlo, posta,
 * raktarak, okmanyok, config, lejarat) onto plain objects, and writes them back through
 * InsertOrEditIfExists or AddRow. Mozgas is the hub. Its Load pulls in the creator, a Vasarlo, an
 * Okmany, a Kosar and a Raktar. For "Elszámolás" rows it also recursively loads every row whose
 * par names it. Save runs in a fixed order: first the Vasarlo, so its key lands in Parameters,
 * then the mozgasok row, then the Okmany and Kosar keyed by the resulting mozgaskod. Comparer
 * classes order lists by parsed date strings or simplified names, and DataUpdater persists objects
 * with BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// One mozgasok row together with its related objects; vasarlo.kod "-1" marks a row with no
    /// customer, which Nev and ToString fall back on.
    /// </summary>
    public class Mozgas
    {
        public string mozgaskod;           //a mozgás kódja
        public string raktarbol;           //honnan jön a gyasz
        public string raktarba;            //hová megy a gyasz
        public string datum;               //a beírás dátuma
        public string valosdatum;           //a mozgás valós dátuma
        /// <summary>
        /// Load compares this against "Elszámolás", "Nyitó készlet" and "Visz" to decide how the
        /// basket and bizomanyos are filled.
        /// </summary>
        public string tipus;
        public string comment;             //megjegyzés
        public string szamlaraktar;         //számlák...
        public string szamlacardkod;        //számlák kártyakód
        /// <summary>
        /// A non-empty par without ':' is parsed as a numeric mozgaskod in Load and Save; a par
        /// containing ':' instead lets Save run even when the row already has a document number.
        /// </summary>
        public string par;                 //ha elszámolás akkor mire
        public OleDbAdatbazis db;
        public LoginInfo creator = new LoginInfo();     //felvevő     
        public Okmany okmany = new Okmany();            //okmány
        public Vasarlo vasarlo = new Vasarlo();          //vásárló
        public Kosar kosar = new Kosar();           //a mozgáshoz tartozó kosár
        public Raktar bizomanyos = new Raktar();     //a mozgáshoz tartozó raktár
        public Raktar nyito = new Raktar();         //a nyitó
        /// <summary>
        /// Filled only by Load for "Elszámolás" rows; stays empty otherwise.
        /// </summary>
        public List<Mozgas> elszamolasok = new List<Mozgas>();

        public Mozgas()
        {
        }
        public Mozgas(Kosar k)
        {
            kosar = k;
        }

        public string Szamlakartya()
        {
            // An empty card number falls back to the source warehouse code.
            return (vasarlo.kartyaszam != "" ? vasarlo.kartyaszam : raktarbol);
        }

        public bool ReadOnly()      //van-e már számlasorszám
        {
            // "-1" is what Okmany.getNextAvailable yields when no document type is set, so it
            // counts as unnumbered just like "".
            if (okmany.sorszam == "" || okmany.sorszam == "-1") return false;
            return true;
        }

        public string[] Parameters()
        {
            // Save hands this array positionally to InsertOrEditIfExists, so the index order is
            // the contract; the creator and customer are stored only by their usernev and kod.
            string[] r = new string[12];
            r[0] = mozgaskod;
            r[1] = raktarbol;
            r[2] = raktarba;
            r[3] = datum;
            r[4] = valosdatum;
            r[5] = tipus;
            r[6] = creator.usernev;
            r[7] = comment;
            r[8] = vasarlo.kod;
            r[9] = szamlaraktar;
            r[10] = szamlacardkod;
            r[11] = par;
            return r;
        }

        public Mozgas Load(OleDbAdatbazis db, string mkod)
        {
            // An empty code returns a new object rather than this, so callers must use the return
            // value.
            if (mkod == "") return new Mozgas();
            // The code must exist in mozgasok: with no match the Select array is empty and
            // indexing [0] throws.
            DataRow dr = db.dataSet.Tables["mozgasok"].Select("mozgaskod = '" + mkod + "'")[0];
            return Load(db,dr);
        }

        public Mozgas Load(OleDbAdatbazis db, DataRow dr)
        {
            mozgaskod = dr["mozgaskod"].ToString();
            raktarbol = dr["raktarbol"].ToString();
            raktarba = dr["raktarba"].ToString();
            datum = dr["datum"].ToString();
            valosdatum = dr["valosdatum"].ToString();
            tipus = dr["tipus"].ToString();
            // The result of LoginInfo.Load is null-checked, and a null is replaced so that
            // Parameters can still read creator.usernev.
            creator = new LoginInfo().Load(db,dr["creator"].ToString());
            if (creator == null) creator = new LoginInfo();
            comment = dr["comment"].ToString();
            // Vasarlo.Load resets the customer to kod "-1" with empty fields when the code is "-1"
            // or not found.
            vasarlo.Load(db,dr["vasarlokod"].ToString());
            szamlaraktar = dr["szamlaraktar"].ToString();
            szamlacardkod = dr["szamlacardkod"].ToString();
            par = dr["par"].ToString();
            // With no okmanyok row a fresh Okmany comes back, so sorszam stays "" and ReadOnly is
            // false.
            okmany = new Okmany().Load(db,mozgaskod);
            string kod = mozgaskod;
            // A settlement's basket is built, not loaded: every row whose par equals this code is
            // loaded recursively and its basket merged in with AddKosar.
            if (tipus == "Elszámolás")
            {
                DataRow[] elszamoltak = db.dataSet.Tables["mozgasok"].Select("par = '" + mozgaskod + "'");
                kosar = new Kosar(); //ebbe gyűjtsem be a többit
                elszamolasok = new List<Mozgas>();
                foreach (DataRow drell in elszamoltak)
                {
                    Mozgas el = new Mozgas().Load(db, drell);
                    elszamolasok.Add(el);
                    kosar.AddKosar(el.kosar);
                }
            }
            else
            {
                // Two paired rows share one basket keyed by the smaller code; mozgaskod "120" with
                // par "118" loads the basket under "118". Both values must be numeric or
                // Convert.ToInt32 throws.
                if (par != null)
                    if (par != "" && !par.Contains(":"))
                    {
                        kod = (Convert.ToInt32(mozgaskod) < Convert.ToInt32(par) ? mozgaskod : par);
                    }
                kosar.Load(db, kod);
            }

            // "Nyitó készlet" takes raktarbol only when it is "3000", otherwise raktarba; "Visz"
            // takes raktarba; every other type takes raktarbol. Raktar.Load returns null for an
            // empty code.
            if (tipus == "Nyitó készlet")
                bizomanyos = (raktarbol == "3000" ? new Raktar().Load(db, raktarbol) : new Raktar().Load(db, raktarba));
            else
                bizomanyos = (tipus == "Visz" ? new Raktar().Load(db, raktarba) : new Raktar().Load(db, raktarbol));
            // Returning this allows the new Mozgas().Load(...) chaining used in the settlement
            // loop.
            return this;
        }

        public bool Atveve(OleDbAdatbazis db)
        {
            // True when any mozgasok row names this code in its par, the same link a settlement
            // uses to gather its rows.
            return (db.dataSet.Tables["mozgasok"].Select("par = '" + mozgaskod + "'").Length > 0);
        }

        public void Szamlazva(OleDbAdatbazis db)
        {
            // Writes "x" straight into the stored DataRow without going through Save; it throws if
            // the row is not in the table.
            db.dataSet.Tables["mozgasok"].Select("mozgaskod = '" + mozgaskod + "'")[0]["szamlaraktar"]="x";
        }

        public string Nev()
        {
            // "-1" is the no-customer marker, so the warehouse name is shown instead.
            if (vasarlo.kod != "-1") return vasarlo.nev;
            return bizomanyos.raktarnev;
        }
    
        public void Save(OleDbAdatbazis db)
        {
            // A numbered row is left untouched unless par contains ':'; a numbered row with a null
            // par still proceeds.
            if (ReadOnly())
            {
                if (par != null)
                    if (!par.Contains(":")) return;
            }
            // The customer is saved first because Vasarlo.Save may replace its kod, and Parameters
            // reads vasarlo.kod.
            vasarlo.Save(db);
            // The returned key replaces mozgaskod, so a newly inserted row has its code before the
            // document and basket are keyed to it.
            mozgaskod = db.InsertOrEditIfExists("mozgasok", "mozgaskod = '" + mozgaskod + "'", Parameters());
            // Okmany.Save checks ReadOnly itself and adds an okmanyok row only for a typed, still
            // unnumbered document.
            okmany.Save(db, this);

            string kod = mozgaskod;
            // A settlement's basket is the merged sum of other rows' baskets, so it is not saved
            // under its own code.
            if (tipus != "Elszámolás")
            {
                if (par != null)
                    if (par != "" && !par.Contains(":"))
                    {
                        kod = (Convert.ToInt32(mozgaskod) < Convert.ToInt32(par) ? mozgaskod : par);
                    }
                kosar.Save(db, kod);
            }
        }

        public void Delete(OleDbAdatbazis db)
        {

            // Numbered rows and codes absent from the table are left alone. DataRow.Delete only
            // marks the row, and the document and basket rows are not touched.
            if (ReadOnly()) return;
            DataRow[] dr = db.dataSet.Tables["mozgasok"].Select("mozgaskod = '" + mozgaskod + "'");
            if (dr.Length == 0) return;
            dr[0].Delete();
        }
        public override string ToString()
        {
            // Names over 10 characters are cut to 9 plus "..": "ABCDEFGHIJKL" becomes
            // "(ABCDEFGHI..) ", and the basket total follows. The type is cut to 4 characters, so
            // "Elszámolás" shows as "(Elsz..) ".
            if (vasarlo.kod!="-1") return (vasarlo.nev.Length > 10 ? "(" + vasarlo.nev.Substring(0, 9) + "..) " : "(" + vasarlo.nev + ") ") + " " + kosar.TotalValueToString();
            return (tipus.Length > 4 ? "(" + tipus.Substring(0, 4) + "..) " : "(" + tipus + ") ") + (bizomanyos.raktarnev.Length > 10 ? "(" + bizomanyos.raktarnev.Substring(0, 9) + "..) " : "(" + bizomanyos.raktarnev + ") ") + " " + kosar.TotalValueToString();
        }

        /// <summary>
        /// napi true shows the shortened warehouse name; false shows datum as a short date, which
        /// throws if datum cannot be parsed.
        /// </summary>
        public string ToStringNyomtatni(Boolean napi)
        {
            if (vasarlo.kod != "-1") return (tipus.Length > 4 ? "(" + tipus.Substring(0, 4) + "..) " : "(" + tipus + ") ") + vasarlo.nev ;
            return (tipus.Length > 4 ? "(" + tipus.Substring(0, 4) + "..) " : "(" + tipus + ") ") + 
               (napi ?   (bizomanyos.raktarnev.Length > 10 ? "(" + bizomanyos.raktarnev.Substring(0, 9) + "..) " : "(" + bizomanyos.raktarnev + ") ") :   DateTime.Parse(datum).ToShortDateString())  ;
        }
    }


    /// <summary>
    /// Orders by the parsed datum string; "desc" in any letter case reverses the order, and any
    /// other value sorts ascending.
    /// </summary>
    public class MozgasSorterDate : IComparer<Mozgas>
    {
        string direction = "";
        public MozgasSorterDate()
        {
        }
        public MozgasSorterDate(string order)
        {
            direction = order;
        }
        #region IComparer<Mozgas> Members

        public int Compare(Mozgas x, Mozgas y)
        {
            // A failed TryParse leaves DateTime.MinValue, so unparseable dates sort first in
            // ascending order.
            DateTime xdate; DateTime.TryParse(x.datum, out xdate);
            DateTime ydate; DateTime.TryParse(y.datum, out ydate);
            if (direction.ToLower() == "desc") return -(xdate.CompareTo(ydate));
            return xdate.CompareTo(ydate);
        }

        #endregion
    }

    /// <summary>
    /// Same ordering as MozgasSorterDate, but on valosdatum.
    /// </summary>
    public class MozgasSorterRealDate : IComparer<Mozgas>
    {
        string direction = "";
        public MozgasSorterRealDate()
        {
        }
        public MozgasSorterRealDate(string order)
        {
            direction = order;
        }

        #region IComparer<Mozgas> Members

        public int Compare(Mozgas x, Mozgas y)
        {
            DateTime xdate; DateTime.TryParse(x.valosdatum, out xdate);
            DateTime ydate; DateTime.TryParse(y.valosdatum, out ydate);
            if (direction.ToLower() == "desc") return -(xdate.CompareTo(ydate));
            return xdate.CompareTo(ydate);
        }

        #endregion
    }

    public class Vasarlo
    {
        public string kod="";
        public string nev = "";          //Név
        public string kartyaszam = "";   //Kártyaszám
        public string lejar = "";        //Kártyaszám érvényessége ÉÉÉÉ.HH
        public Postainfo posta = new Postainfo();
        public string comment = "";
        /// <summary>
        /// Chooses which field ToString puts first; an unknown value falls back to nev.
        /// </summary>
        public string comboboxstrtype = "";
        public Raktar homeclub = new Raktar();
        public string par = "";
        public string iranyitoszam="";
        public string varos="";
        public string cim="";

        public Vasarlo()
        {
        }

        public Vasarlo Load(OleDbAdatbazis db,string kod)
        {
            // kod is set before the lookup and then overwritten: an unknown "57" becomes "-1" with
            // the name, card, comment, expiry, posta, homeclub and par cleared.
            this.kod = kod;
            DataRow[] dr = db.dataSet.Tables["vasarlo"].Select("kod='" + kod + "'");
            if (kod == "-1" || dr.Length == 0)
            {
                this.kod = "-1";
                nev = "";
                kartyaszam = "";
                comment = "";
                lejar = "";
                posta = new Postainfo();
                homeclub = new Raktar();
                par = "";
                return this;
            }
            return Load(db,dr[0]);
        }
        public Vasarlo Load(OleDbAdatbazis db, DataRow dr)
        {
            // Any exception is shown in a MessageBox, and the partly filled object is still
            // returned.
            try
            {
                kod = dr["kod"].ToString();
                nev = dr["nev"].ToString();
                kartyaszam = dr["kartyaszam"].ToString();
                lejar = dr["lejar"].ToString();
                // An empty postakod leaves the existing posta object as it was.
                if (dr["postakod"].ToString() != "") posta.Load(db, dr["postakod"].ToString());
                if (dr["homeclub"].ToString() != "") homeclub = new Raktar().Load(db, dr["homeclub"].ToString());
                comment = dr["comment"].ToString();
                // par is read only when the column exists and is not the first column of the
                // table.
                if (dr.Table.Columns.IndexOf("par") > 0) par = dr["par"].ToString();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            return this;
        }

        public bool ervenyes()
        {
            // lejar must split into exactly two numeric parts, year and month. A card stays valid
            // through its whole expiry month: the current year and month pass, while an earlier
            // year, or an earlier month in the current year, fails.
            String[] S = lejar.Split('.');
            if (S.Length != 2) return false;
            int ev;
            int honap;
            try
            {
                ev = Convert.ToInt32(S[0]);
                honap = Convert.ToInt32(S[1]);
            }
            catch (Exception)
            {
                return false;
            }
            if (ev < DateTime.Now.Year) return false;
            if (ev == DateTime.Now.Year && honap < DateTime.Now.Month) return false;
            return true;
        }

        public void Save(OleDbAdatbazis db)
        {
            // "-1" is never written. A record with neither name nor card number is turned into
            // "-1", so the owning Mozgas stores no customer.
            if (kod == "-1") return;
            if ((nev == "" || nev == null) && (kartyaszam == "" || kartyaszam == null))   //ha nélkül próbálnánk...
            {
                kod = "-1";
                return;
            }

            // The address is saved first so posta.kod in the array below holds its current key.
            posta.Save(db);

            // Values are positional, in the vasarlo column order: kod, nev, kartyaszam, postakod,
            // comment, lejar, homeclub, par.
            kod = db.InsertOrEditIfExists("vasarlo","kod ='"+kod+"'", new string[] {kod, nev, kartyaszam, posta.kod, comment, lejar, homeclub.raktarkod, par} );
        }

        public override string ToString()
        {
            switch (comboboxstrtype)
            {
                case "cim":
                    return posta.cim + " (" + nev + ")";
                case "varos":
                    return posta.varos + " (" + nev + ")";
                case "iranyitoszam":
                    return posta.iranyitoszam + " (" + nev + ")";
                case "comment":
                    return comment + " (" + nev + ")";
                case "nev":
                    return nev;
                case "kartyaszam":
                    return kartyaszam + " (" + nev + ")";
            }
            return nev;
        }

    }

    /// <summary>
    /// Orders customers by name after simplify_string, so accents, dots and spaces do not affect
    /// the order.
    /// </summary>
    public class VasarloSorter : IComparer<Vasarlo>
    {
        public string simplify_string(string str)
        {
            String temp = str;
            temp = temp.ToLower();
            List<string> eredeti = new List<string>();
            List<string> cserelendo = new List<string>();
            // Each character of eredeti[i] is replaced by cserelendo[i] after lowercasing; the
            // last pair deletes dots and spaces. "Új Ház." becomes "ujhaz".
            eredeti.AddRange(new string[] { "áä", "é", "ííÍ", "óöő", "úüű", ". " });
            cserelendo.AddRange(new string[] { "a", "e", "i", "o", "u", "" });
            for (int i = 0; i < eredeti.Count; i++)
            {
                string egy = eredeti[i];
                for (int k = 0; k < egy.Length; k++)
                {
                    char r = egy[k];
                    temp = temp.Replace(r.ToString(), cserelendo[i]);
                }
            }
            return temp;
        }
        #region IComparer<Vasarlo> Members

        public int Compare(Vasarlo x, Vasarlo y)
        {
            // Uses string.CompareTo, which compares by the current culture.
            return simplify_string(x.nev).CompareTo(simplify_string(y.nev));
        }

        #endregion
    }


    public class Postainfo
    {
        public string kod="";
        public string iranyitoszam ="";
        public string varos ="";
        public string cim ="";

        public Postainfo() { }

        public Postainfo Load(OleDbAdatbazis db, string kod)
        {
            // kod is kept even when no row matches; the address fields then keep their previous
            // values.
            this.kod = kod;
            if (kod == "-1" || kod=="" || kod==null) return this;
            DataRow[] dr= db.dataSet.Tables["posta"].Select("kod='" + kod + "'");
            if (dr.Length == 0) return this;
            DataRow d = dr[0];
            iranyitoszam = d["iranyitoszam"].ToString();
            varos = d["varos"].ToString();
            cim = d["cim"].ToString();
            return this;
        }

        public void Save(OleDbAdatbazis db)
        {
            // An entirely empty address or the "-1" code is not written, and kod is left
            // unchanged.
            if (iranyitoszam == "" && varos == "" && cim == "") return;
            if (kod == "-1") return;

            kod = db.InsertOrEditIfExists("posta", "kod='" + kod + "'", new string[] { kod, iranyitoszam, varos, cim });
        }

        /// <summary>
        /// Reverse lookup: the first vasarlo row with this postakod, or null when there is none.
        /// </summary>
        public Vasarlo vasarlo(OleDbAdatbazis db)
        {
            if (kod == "" || kod == null) return null;
            DataRow[] dr = db.dataSet.Tables["vasarlo"].Select("postakod ='" + kod + "'");
            if (dr.Length == 0) return null;

            return new Vasarlo().Load(db, dr[0]["kod"].ToString());
        }
    }

    public class Raktar
    {
        public string raktarkod;           //kod
        public string raktarnev;           //neve
        public string kapcsolattarto;
        public string iranyitoszam;
        public string varos;
        public string cim;
        public string telefon;
        public string comment;

        public Raktar()
        { }

        public Raktar Load(OleDbAdatbazis db, string kod)
        {
            // Returns null for an empty code; a code missing from raktarak makes the [0] index
            // throw.
            if (kod == "" || kod == null) return null;
            raktarkod = kod;
            DataRow dr = db.dataSet.Tables["raktarak"].Select("raktarkod='" + raktarkod + "'")[0];
            raktarnev = dr["raktarnev"].ToString();
            kapcsolattarto = dr["kapcsolattarto"].ToString();
            iranyitoszam = dr["iranyitoszam"].ToString();
            varos = dr["varos"].ToString();
            cim = dr["cim"].ToString();
            telefon = dr["telefon"].ToString();
            comment = dr["comment"].ToString();
            return this;
        }

        public void Save(OleDbAdatbazis db)
        {
            // Values are positional in the raktarak column order, and the returned key replaces
            // raktarkod.
            raktarkod = db.InsertOrEditIfExists("raktarak", "raktarkod='" + raktarkod + "'", new string[] { raktarkod, raktarnev, kapcsolattarto, iranyitoszam, varos, cim, telefon, comment });
        }

        public override string ToString()
        {
            return raktarnev;
        }

    }

    public class Okmany
    {
        public OkmanyTipus tipus = new OkmanyTipus();
        public string sorszam = "";
        public class OkmanyTipus
        {
            public string kod = "";
            public string nev = "";
            public OkmanyTipus()
            {

            }
            public OkmanyTipus(string kod, string nev)
            {
                this.kod = kod;
                this.nev = nev;
            }
        }

        public Okmany()
        {
        }

        /// <summary>
        /// The next number is the count of okmanyok rows of the same type plus one: three existing
        /// rows give "4".
        /// </summary>
        private string getNextAvailable(OleDbAdatbazis db)
        {
            if (tipus.kod == "") return "-1";
            DataRow[] dr = db.dataSet.Tables["okmanyok"].Select("tipus ='" + tipus.kod + "'");
            return (dr.Length + 1).ToString();
        }

        public void SetTipus(OleDbAdatbazis db,string nevOrKod)
        {
            // Matches config rows named 'Okmany' by either flag or ertek; flag becomes the type
            // code and ertek its name. With no match tipus is set to null.
            DataRow[] dr = db.dataSet.Tables["config"].Select("nev ='Okmany' AND (flag = '" + nevOrKod + "' OR ertek = '" + nevOrKod + "')");
            if (dr.Length == 0) tipus = null;
            else tipus = new OkmanyTipus(dr[0]["flag"].ToString(), dr[0]["ertek"].ToString());            
        }
        public Okmany Load(OleDbAdatbazis db,string mozgaskod)
        {
            DataRow[] dr = db.dataSet.Tables["okmanyok"].Select("mkod ='" + mozgaskod + "'");
            // Returns a new instance rather than this when the movement has no document.
            if (dr.Length == 0) return new Okmany();
            SetTipus(db,dr[0]["tipus"].ToString());
            sorszam = dr[0]["sorszam"].ToString();
            return this;
        }

        public void Save(OleDbAdatbazis db,Mozgas m)
        {
            // Only typed documents without a number get one; AddRow appends type code, number and
            // movement code in that order.
            if (tipus.kod == "" || m.ReadOnly()) return;
            sorszam = getNextAvailable(db);
            db.AddRow("okmanyok", new string[] { tipus.kod, sorszam, m.mozgaskod });
        }
        /// <summary>
        /// Finds the movement that owns this document by type and number, or returns null.
        /// </summary>
        public Mozgas mozgas(OleDbAdatbazis db)
        {
            if (tipus == null || sorszam == null) return null;
            DataRow[] dr=db.dataSet.Tables["okmanyok"].Select("tipus ='" +tipus.kod+"' AND sorszam = '"+sorszam+"'");
            if (dr.Length == 0) return null;
            return new Mozgas().Load(db, dr[0]["mkod"].ToString());
        }
    }

  

    public class Lejarat
    {
        public string kod = "";
        public Csomag csomag;
        public string lejarat;

        public Lejarat()
        {
            
        }
        public Lejarat(string kod, Csomag csomag, string lejarat)
        {
            this.kod = kod;
            this.csomag = csomag;
            this.lejarat = lejarat;
        }

        public Lejarat Load(OleDbAdatbazis db, string kod)
        {
            DataRow[] dr=db.dataSet.Tables["lejarat"].Select("kod = '"+kod+"'");
            this.kod = kod;
            // The lejarat code must exist, or [0] throws.
            csomag = new Csomag().Load(db,dr[0]["csomagkod"].ToString());
            lejarat = dr[0]["lejarat"].ToString();
            return this;
        }

        public void Save(OleDbAdatbazis db)
        {
            kod = db.InsertOrEditIfExists("lejarat", "kod = '" + kod + "'", Parameters());
        }

        public string[] Parameters()
        {

            // Positional order matches the lejarat table: kod, lejarat, csomagkod.
            string[] r = new string[3];
            r[0] = kod;
            r[1] = lejarat;
            r[2] = csomag.csomagkod;
            return r;
        }

        public List<Lejarat> Getall(OleDbAdatbazis db)
        {
            List<Lejarat> L = new List<Lejarat>();
            foreach (DataRow dr in db.dataSet.Tables["lejarat"].Rows)
            {
                // Rows marked Deleted are skipped, because reading fields of a deleted DataRow
                // throws.
                if (dr.RowState != DataRowState.Deleted)
                    L.Add (new Lejarat(dr["kod"].ToString(), new Csomag().Load(db,dr["csomagkod"].ToString()), dr["lejarat"].ToString()));
            }
            L.Sort(new LejaratSorterDate());
            return L;
        }

    }

    public class LejaratSorterDate : IComparer<Lejarat>
    {
        #region IComparer<Lejarat> Members

        public int Compare(Lejarat x, Lejarat y)
        {
            // Unparseable expiry strings become DateTime.MinValue and so sort first.
            DateTime xdate; DateTime.TryParse(x.lejarat, out xdate);
            DateTime ydate; DateTime.TryParse(y.lejarat, out ydate);
            return xdate.CompareTo(ydate);
        }

        #endregion
    }


    public class DataUpdater
    {
        public void Save(Object lista, string filenev)
        {
            // FileMode.Create overwrites an existing file; the finally block closes the stream
            // even if serialization throws.
            System.IO.FileStream writerFileStream = new System.IO.FileStream(filenev, System.IO.FileMode.Create);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter serializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            try { serializer.Serialize(writerFileStream,lista); }
            finally { writerFileStream.Close(); }
        }

        public Object Load(string filenev)
        {
            Object lista = new Object();
            // lista is still a plain Object here, so the path is always filenev followed by
            // ".Object".
            System.IO.FileStream readerFileStream = new System.IO.FileStream(filenev+"."+lista.GetType().Name, System.IO.FileMode.Open);
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter deserializer = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            try { lista = deserializer.Deserialize(readerFileStream); }
            finally { readerFileStream.Close(); }
            return lista;
        }

    }
    public class PostaDij
    {
        public String nev;
        public int limit;
        public int ertek;
    }
}
