/*
 * Keeps two sets of in-memory tables: one read from a password-protected Jet (Access) database,
 * and one stored as a binary-serialized DataSet in a local file. On the Jet side, customer rows
 * are loaded on a background thread into a dictionary keyed by card number. Single card numbers
 * can be looked up directly, and every table found in the schema is filled into a DataSet along
 * with an adapter per table. On the file side, edits go through AddRow/EditRow/Clear helpers on
 * that DataSet. Saves run on a worker thread that merges overlapping requests and starts an upload
 * at most every five minutes, unless an upload is forced or denied. The file ends with a
 * message-hook delegate and a hotkey modifier flags enum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CodeProject.Win32;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Data.OleDb;

namespace adatbazis
{
    /// <summary>
    /// Each instance serves both roles, but the constructor reads the serialized file immediately.
    /// Energy_init must be called before the Jet tables or adapters are used.
    /// </summary>
    public class OleDbAdatbazis
    {
        #region energy

        /// <summary>
        /// Filled by RefreshEnergyCustomersThread and keyed by each row's CISLO value as text. A
        /// later row with the same key overwrites an earlier one.
        /// </summary>
        public Dictionary<string, EnergyVasarlo> elist;

        /// <summary>
        /// Betölti az energyK.mdb adatbázist
        /// </summary>
        public DataSet energyDB = new DataSet();

        /// <summary>
        /// Shared by GetExpiration, Energy_init_table and the schema loaders, each of which opens
        /// and closes it around its own work.
        /// </summary>
        private OleDbConnection energycon;

        /// <summary>
        /// Replaced as a whole by each refresh; it holds a single table named "Customers".
        /// </summary>
        public DataSet energyCustomers = null;//<--ez ugyanaz, mint energyDB.Tables["Zakaznici"], de szebb úgy
        /// <summary>
        /// Set to true only after elist has been assigned, so a reader that sees true also sees
        /// both collections filled.
        /// </summary>
        public bool CustomersReady = false;

        /// <summary>
        /// Holds one adapter per table that filled successfully in FillTables2; tables that failed
        /// to load get no entry.
        /// </summary>
        private List<AdapterforES> adapterek;

        private Processwatcher pw;

        /// <summary>
        /// Wraps a Jet table name in brackets and doubles any closing bracket so it cannot end the
        /// name early, e.g. a]b becomes [a]]b]. A null name is returned unchanged.
        /// </summary>
        private static string QuoteTableName(string name)
        {
            if (name == null)
                return name;
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns at once; callers learn the load is finished by checking CustomersReady.
        /// </summary>
        public void RefreshEnergyCustomers()
        {
            Thread t = new Thread(RefreshEnergyCustomersThread);
            t.Start();
        }

        /// <summary>
        /// Uses a local connection rather than the shared field, so it does not interfere with
        /// lookups on the calling thread. The DataSet and dictionary are built completely before
        /// being published to the fields.
        /// </summary>
        public void RefreshEnergyCustomersThread()
        {
            OleDbConnection energycon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\Program Files\\SoftWare\\324\\db\\EnergyK.mdb;" +
            "Jet OLEDB:Database Password=DB_PASSWORD;");
            energycon.Open();
            OleDbDataAdapter dataadapter = new OleDbDataAdapter("select * from Zakaznici", energycon);
            Dictionary<string, EnergyVasarlo> ret = new Dictionary<string, EnergyVasarlo>();
            DataSet ds = new DataSet();
            ds.Tables.Add("Customers");
            dataadapter.Fill(ds.Tables["Customers"]);
            energyCustomers = ds;
            foreach (DataRow r in ds.Tables["Customers"].Rows)
                ret[r["CISLO"].ToString()] = new EnergyVasarlo(r["CISLO"].ToString(), r["CISLO"].ToString(), r["REG_DO"].ToString());
            elist = ret;
            CustomersReady = true;
            energycon.Close();
        }

        /// <summary>
        /// Returns the REG_DO text for a card. It returns "000000" for an empty card, a card that
        /// is not an integer (Convert.ToInt32 throws) or a card with no matching row. Any other
        /// failure returns an empty string.
        /// </summary>
        public string GetExpiration(string card_no)
        {
            if (card_no == "")
                return "000000";
            try
            {
                energycon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\Program Files\\SoftWare\\324\\db\\EnergyK.mdb;" +
                    "Jet OLEDB:Database Password=DB_PASSWORD;");
                energycon.Open();
                OleDbCommand command = energycon.CreateCommand();
                command.CommandText = "select * From Zakaznici where CISLO = @CISLO";
                OleDbParameter parameter = command.Parameters.Add("@CISLO", OleDbType.Integer);
                try
                {
                    // The parameter is typed as an integer, so "0042" matches the same row as
                    // "42".
                    parameter.Value = Convert.ToInt32(card_no);
                }
                catch (Exception)
                {
                    energycon.Close();
                    return "000000";
                }
                // Only the first matching row is read. The REG_DO column must hold text, otherwise
                // GetString throws and the outer catch returns "".
                OleDbDataReader reader = command.ExecuteReader();
                if (!reader.Read())
                {
                    energycon.Close();
                    return "000000";
                }
                string regdo = reader.GetString(reader.GetOrdinal("REG_DO"));
                energycon.Close();
                return regdo;
            }
            catch (Exception)
            {
                energycon.Close();
                return "";
            }
        }

        #region Energy_initek

        /// <summary>
        /// Stores the progress writer used by the loaders, then rebuilds energyDB and the adapter
        /// list from the database schema.
        /// </summary>
        public void Energy_init(Processwatcher pw)
        {
            this.pw = pw;
            pw.Write("Kapcsolódás az energy adatbázishoz...");
            energycon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\Program Files\\SoftWare\\324\\db\\EnergyK.mdb;" +
            "Jet OLEDB:Database Password=DB_PASSWORD;");
            adapterek = new List<AdapterforES>();
            load_all2();
        }

        /// <summary>
        /// Reloads one table from scratch: any existing table of that name is dropped, so its rows
        /// and pending changes are lost. A fill error closes the connection and is rethrown to the
        /// caller.
        /// </summary>
        public void Energy_init_table(string table_name)
        {
            energycon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\\Program Files\\SoftWare\\324\\db\\EnergyK.mdb;" +
            "Jet OLEDB:Database Password=DB_PASSWORD;");
            if (energyDB.Tables.Contains(table_name))
                energyDB.Tables.Remove(table_name);
            energyDB.Tables.Add(table_name);
            energycon.Open();
            // load and fill technics tables from energy database
            OleDbDataAdapter specialForFill = new OleDbDataAdapter("select * from " + QuoteTableName(table_name), energycon);
            try
            {
                specialForFill.Fill(energyDB.Tables[table_name]);
            }
            catch (Exception) { energycon.Close(); throw; }
            energycon.Close();
        }

        #endregion

        /// <summary>
        /// Táblanevek kinyerése
        /// </summary>
        private void load_tables2()
        {
            pw.Write("Táblanevek beolvasása...");
            // Replaces the DataSet object, so references taken from the old energyDB no longer
            // reflect later loads.
            energyDB = new DataSet();
            energycon.Open();
            // Retrieve the schema of all tables in the table collection 
            DataTable dtSchema2 = energycon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
            // Iterate throug the table collection and create a dataset containing all tables found 
            // in the database and a dataadapter for each table.
            foreach (DataRow row in dtSchema2.Rows)
            {
                // Column 2 of the schema rows is TABLE_NAME; the empty tables created here are
                // filled later by FillTables2.
                String tablename = row[2].ToString();
                energyDB.Tables.Add(tablename);
            }
            energycon.Close();
        }

        /// <summary>
        /// Táblák feltöltése
        /// </summary>
        private void FillTables2()
        {
            int i = 0;
            string notloadedyet = "";
            energycon.Open();
            // The schema is read again, not taken from load_tables2, so both methods depend on
            // seeing the same table list.
            adapterek = new List<AdapterforES>();
            // Retrieve the schema of all tables in the table collection 
            DataTable dtSchema2 = energycon.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

            // Iterate throug the table collection and create a dataset containing all tables found 
            // in the database and a dataadapter for each table.
            foreach (DataRow row in dtSchema2.Rows)
            {
                String tablename = row[2].ToString();
                pw.Write(tablename + " nevű tábla beolvasása...");
                OleDbDataAdapter specialForFill = new OleDbDataAdapter("select * from " + QuoteTableName(tablename), energycon);
                try
                {
                    // If one table fails, the error is caught, the table name is collected and the
                    // loop continues. All failures are then reported in a single message box after
                    // the connection closes.
                    specialForFill.Fill(energyDB.Tables[tablename]);
                    adapterek.Add(new AdapterforES(specialForFill, tablename));
                }
                catch (Exception) { notloadedyet += tablename + Environment.NewLine; i++; }
            }
            energycon.Close();
            if (i > 0) MessageBox.Show("Nem sikerült beolvasni:" + Environment.NewLine + notloadedyet);
        }

        /// <summary>
        /// Táblák lekérdezése
        /// </summary>
        private void load_all2()
        {
            load_tables2();
            FillTables2();
        }

        /// <summary>
        /// Pairs a table name with the adapter that filled it. The command builder generates the
        /// insert, update and delete commands that Update needs from the adapter's select text.
        /// </summary>
        public class AdapterforES
        {
            public OleDbDataAdapter adapter;
            public OleDbCommandBuilder commands;
            public string tablanev;
            public AdapterforES() { }
            public AdapterforES(OleDbDataAdapter _adapter, string _tablanev)
            {
                adapter = _adapter;
                tablanev = _tablanev;
                commands = new OleDbCommandBuilder(adapter);
            }
            /// <summary>
            /// Writes the table's added, changed and deleted rows back to the Jet database through
            /// the generated commands.
            /// </summary>
            public void Update(DataTable table)
            {
                adapter.Update(table);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (System.Data.DataRow r in table.Rows)
                {
                    for (int i = 0; i < r.ItemArray.Length; i++)
                    {
                        sb.Append(r.ItemArray[i].ToString() + "\t");
                    }
                    sb.Append(Environment.NewLine);
                }
            }
        }
        #endregion

        #region hibabejelentes-dataset

        public DataSet dataSet = new DataSet("adatbazis");

        /// <summary>
        /// Name handed to the uploader on every upload.
        /// </summary>
        string filename = "cucc.zip";

        /// <summary>
        /// Path of the binary-serialized DataSet that is read at construction and overwritten on
        /// every save.
        /// </summary>
        string filenev;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first save always passes the five-minute check.
        /// </summary>
        DateTime lastUpload = DateTime.MinValue;

        /// <summary>
        /// Set by UpdateAllWT_WForcedUpload, it makes the next save upload regardless of time; it
        /// is cleared only after an upload happens.
        /// </summary>
        bool forced = false;

        /// <summary>
        /// Skips the upload for exactly one save, then is reset by DoUpdate.
        /// </summary>
        public bool denyed = false;

        public OleDbAdatbazis(String filenev)
        {
            this.filenev = filenev;
            load_all();
        }

        public void load_all()
        {
            // FileMode.Open throws if the file is missing, so construction fails without a saved
            // DataSet. The stream is closed even if deserialization fails.
            FileStream fs = new FileStream(filenev, FileMode.Open);
            BinaryFormatter bf = new BinaryFormatter();
            try { dataSet = (DataSet)bf.Deserialize(fs); }
            finally { fs.Close(); }
        }

        public void Reload()
        {
            load_all();
        }

        public void DoUpload()
        {
            // When test.txt exists in the current working directory, no upload is attempted.
            if (File.Exists("test.txt"))
            {
                return;
            }
            Uploader worker = new Uploader();
            worker.UploadMainWoT("cucc.db", filename, this);
        }

        private Thread UpdateThread = null;

        private Boolean UpdateRequired = false;

        public void DoUpdate()
        {
            // Cleared before saving: a request that arrives after this line sets the flag again
            // and causes one more save once this one ends.
            UpdateRequired = false;
            FileStream fs = new FileStream(filenev, FileMode.Create);
            BinaryFormatter bf = new BinaryFormatter();
            // Accepting changes first drops deleted rows and marks all rows unchanged, so the file
            // holds only the current rows.
            dataSet.AcceptChanges();
            bf.Serialize(fs, dataSet);
            fs.Close();
            if (!denyed)
            {
                // Example: with a last upload at 10:00, a save at 10:03 uploads only if forced,
                // while a save at 10:06 uploads.
                if (lastUpload < DateTime.Now.AddMinutes(-5) || forced)
                {
                    DoUpload();
                    lastUpload = DateTime.Now;
                    forced = false;
                }
            }
            else
            {
                denyed = false;
            }
            // Clearing UpdateThread inside the lock lets UpdateAllWT start a new worker. Because
            // lock is re-entrant on the same thread, the nested UpdateAllWT call does not block.
            lock (this)
            {
                UpdateThread = null;
                if (UpdateRequired)
                    UpdateAllWT();
            }
        }

        public void UpdateAllWT_WForcedUpload()
        {
            forced = true;
            UpdateAllWT();
        }
        public void UpdateAllWT_WoUpload()
        {
            denyed = true;
            UpdateAllWT();
        }

        /// <summary>
        /// Only one save thread runs at a time. Any number of requests made while it runs collapse
        /// into a single follow-up save, which starts when the running thread finishes.
        /// </summary>
        public void UpdateAllWT()
        {
            lock (this)
            {
                if (UpdateThread != null)
                {
                    UpdateRequired = true;
                }
                else
                {
                    UpdateThread = new Thread(DoUpdate);
                    UpdateThread.Start();
                }
            }
        }
        /// <summary>
        /// Hozzáad egy sort a megadott adatbázis táblához
        /// </summary>
        /// <remarks>
        /// Ha üres stringet kapunk az első elemre, akkor beszúrja a következő ID-vel
        /// </remarks>
        /// <param name="tablanev">
        /// A tábla neve
        /// </param>
        /// <param name="p">
        /// Beszúrandó elemek
        /// </param>
        public string AddRow(String tablanev, params String[] p)
        {
            // A new ID is one more than the largest first-column value. For IDs 3, 7, 5 the max
            // goes 0→4→8 and stays 8, giving "8"; an empty table gives "0". Every existing first
            // value must parse as an integer.
            if (p[0] == null || p[0] == "")
            {
                int max = 0;
                foreach (DataRow r in dataSet.Tables[tablanev].Select())
                {
                    if (max <= Convert.ToInt32(r[0].ToString()))
                        max = (Convert.ToInt32(r[0].ToString()) + 1);
                }
                p[0] = max.ToString();
            }
            DataRow row = dataSet.Tables[tablanev].NewRow();
            try
            {
                // Values are given by column position. If conversion or a key constraint fails,
                // the error is shown in a message box, the row is not added, and p[0] is still
                // returned.
                row.ItemArray = p;
                dataSet.Tables[tablanev].Rows.Add(row);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            return p[0];
        }

        /// <summary>
        /// Módosít egy sort a megadott adatbázis táblaban
        /// </summary>
        /// <remarks>
        /// Csak akkor módosít, ha egyedi sort kapunk vissza
        /// </remarks>
        /// <param name="tablanev">
        /// A tábla neve
        /// </param>
        /// <param name="where">
        /// Hogy melyik sort? Az sql where-nek megfelelő stringet kell megaadni
        /// </param>
        /// <param name="param">
        /// Módosítandó elemek
        /// </param>
        /// <returns>
        /// Sikeres módosítás esetén a módosított elem első értékét (általában ID), egyébként (több elem, vagy nincs találat) null
        /// </returns>
        public string EditRow(String tablanev, String where, String[] param)
        {
            // The where text uses DataTable.Select filter syntax, not SQL sent to a database.
            DataRow[] edit = dataSet.Tables[tablanev].Select(where);
            if (edit.Length != 1)
            {
                return null;
            }
            try
            {
                // The whole row is overwritten by position. If this throws, the error is shown and
                // param[0] is still returned.
                edit[0].ItemArray = param;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            return param[0];
        }

        /// <summary>
        /// Módosít vagy hozzáad egy sort a megadott adatbázis táblához
        /// </summary>
        /// <remarks>
        /// Ha van a megadott where-nek eleget tevő sor, akkor azt módosítja a param szerint, egyébként hozzáad
        /// </remarks>
        /// <param name="tablanev">
        /// A tábla neve
        /// </param>
        /// <param name="where">
        /// A where fele
        /// </param>
        /// <param name="param">
        /// A paraméterek tömbje
        /// </param>
        /// <returns>
        /// Az új elem első értéke
        /// </returns>
        public string InsertOrEditIfExists(String tablanev, String where, String[] param)
        {
            DataRow[] letezo = dataSet.Tables[tablanev].Select(where);
            // When more than one row matches, EditRow is reached and returns null without changing
            // anything.
            if (letezo.Length == 0)
                return AddRow(tablanev, param);
            else
                return EditRow(tablanev, where, param);
        }

        public void ClearTable(string table)
        {
            // Select returns an array copy, so deleting in the loop does not change the collection
            // being iterated. Rows added since the last AcceptChanges are removed outright; the
            // others are marked deleted until the next save.
            DataRow[] rows = dataSet.Tables[table].Select();
            for (int i = 0; i < rows.Length; i++)
                rows[i].Delete();
        }

        public void ClearAllTables()
        {
            foreach (DataTable t in dataSet.Tables)
                ClearTable(t.TableName);
        }
        #endregion
    }

}

namespace CodeProject.Win32
{
    /// <summary>
    /// The message and the Handled flag are passed by reference, so a handler can change the
    /// message or mark it as consumed.
    /// </summary>
    public delegate void MessageEventHandler(Object Sender, ref Message msg, ref bool Handled);

    /// <summary>
    /// Values are single bits that combine with bitwise OR, e.g. MOD_CONTROL | MOD_SHIFT gives
    /// 0x0006.
    /// </summary>
    [Flags]
    public enum Modifiers
    {
        MOD_ALT = 0x0001,
        MOD_CONTROL = 0x0002,
        MOD_SHIFT = 0x0004,
        MOD_WIN = 0x0008
    }
}
