// A stand-in for System.Data.OleDb off Windows: Mono has none (its OleDb classes throw, and
// their finalizer then ends the process). Only the members the program calls are here.
// A database is a folder, each of its tables a CSV file (comma-separated, UTF-8, header row,
// all columns strings): Data Source "C:\x\y.mdb" is the folder <EnergyMappa>/x/y.mdb, where
// the setting EnergyMappa of the config file (default "C") is relative to the current folder,
// the program folder, from which cucc.db is read too.
// SQL understood: "select * from Tabla", "select * from [Tabla]" and
// "select * from Tabla where OSZLOP = @PARAMETER".
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public enum OleDbType { Integer = 3 }

    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection
    {
        private string mappa;

        public OleDbConnection(string connectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = connectionString;
            string forras = b["Data Source"].ToString();
            if (forras.StartsWith("C:\\", StringComparison.OrdinalIgnoreCase))
                forras = Path.Combine(ConfigurationManager.AppSettings["EnergyMappa"] ?? "C", forras.Substring(3));
            mappa = Path.GetFullPath(forras.Replace('\\', Path.DirectorySeparatorChar));
        }

        public void Open()
        {
            if (!Directory.Exists(mappa))
                throw new FileNotFoundException("Could not find file '" + mappa + "'.", mappa);
        }

        /// <summary>
        /// Does nothing in this stub, unlike the real OleDbConnection.Close, which closes the
        /// connection; here no connection is held, and every query reads its file anew.
        /// </summary>
        public void Close() { }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(this);
        }

        /// <summary>
        /// Csak a táblák listája: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE.
        /// </summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            // The schema and restrictions arguments are ignored here, so every call lists all CSV
            // files as tables, unlike the real method, which returns the schema set chosen by the
            // Guid, filtered by the restrictions.
            DataTable t = new DataTable("Tables");
            foreach (string nev in new string[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" })
                t.Columns.Add(nev);
            foreach (string f in Directory.GetFiles(mappa, "*.csv"))
                t.Rows.Add(null, null, Path.GetFileNameWithoutExtension(f), "TABLE");
            return t;
        }

        internal string Fajl(string sql, out Match m)
        {
            m = Regex.Match(sql.Trim(), @"^select \* from (?:\[(.+)\]|(\w+))(?: where (\w+) = (@\w+))?$", RegexOptions.IgnoreCase);
            if (!m.Success)
                throw new NotSupportedException("OleDb stand-in: " + sql);
            string tabla = m.Groups[1].Success ? m.Groups[1].Value.Replace("]]", "]") : m.Groups[2].Value;
            return Path.Combine(mappa, tabla + ".csv");
        }

        /// <summary>
        /// A lekérdezés eredménye: a tábla sorai, a where-rel a paraméterrel egyezők.
        /// </summary>
        internal DataTable Lekerdez(string sql, OleDbParameterCollection parameters)
        {
            Match m;
            string[] sorok = File.ReadAllLines(Fajl(sql, out m), Encoding.UTF8);
            DataTable t = new DataTable();
            foreach (string nev in Mezok(sorok[0]))
                t.Columns.Add(nev);
            string ertek = m.Groups[3].Success ? Convert.ToString(parameters[m.Groups[4].Value].Value) : null;
            int oszlop = ertek == null ? 0 : t.Columns[m.Groups[3].Value].Ordinal;
            for (int i = 1; i < sorok.Length; i++)
            {
                List<string> mezok = Mezok(sorok[i]);
                if (sorok[i] != "" && (ertek == null || mezok[oszlop] == ertek))
                    t.Rows.Add(mezok.ToArray());
            }
            t.AcceptChanges();
            return t;
        }

        private static List<string> Mezok(string sor)
        {
            List<string> mezok = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool idezet = false;
            for (int i = 0; i < sor.Length; i++)
            {
                if (idezet && sor[i] == '"' && i + 1 < sor.Length && sor[i + 1] == '"') { sb.Append('"'); i++; }
                else if (sor[i] == '"') idezet = !idezet;
                else if (sor[i] == ',' && !idezet) { mezok.Add(sb.ToString()); sb.Length = 0; }
                else sb.Append(sor[i]);
            }
            mezok.Add(sb.ToString());
            return mezok;
        }
    }

    public class OleDbParameter
    {
        public string ParameterName;
        public OleDbType OleDbType;
        public object Value;
    }

    public class OleDbParameterCollection
    {
        private List<OleDbParameter> lista = new List<OleDbParameter>();

        public OleDbParameter Add(string name, OleDbType type)
        {
            OleDbParameter p = new OleDbParameter { ParameterName = name, OleDbType = type };
            lista.Add(p);
            return p;
        }

        public OleDbParameter this[string name]
        {
            // A name not in the list gives null here, whereas the real OleDbParameterCollection
            // indexer throws IndexOutOfRangeException.
            get { return lista.Find(p => p.ParameterName == name); }
        }
    }

    public class OleDbCommand
    {
        private OleDbConnection con;
        public string CommandText;
        public OleDbParameterCollection Parameters = new OleDbParameterCollection();

        public OleDbCommand(OleDbConnection connection)
        {
            con = connection;
        }

        public OleDbDataReader ExecuteReader()
        {
            return new OleDbDataReader(con.Lekerdez(CommandText, Parameters));
        }
    }

    public class OleDbDataReader
    {
        private DataTable t;
        private int sor = -1;

        internal OleDbDataReader(DataTable t)
        {
            this.t = t;
        }

        public bool Read()
        {
            return ++sor < t.Rows.Count;
        }

        public int GetOrdinal(string name)
        {
            return t.Columns[name].Ordinal;
        }

        public string GetString(int i)
        {
            return (string)t.Rows[sor][i];
        }
    }

    public class OleDbDataAdapter
    {
        private string sql;
        private OleDbConnection con;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            sql = selectCommandText;
            con = selectConnection;
        }

        /// <summary>
        /// A sorokat hozzáadja a táblához (a hiányzó oszlopokat is), változatlan állapotban.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            DataTable t = con.Lekerdez(sql, new OleDbParameterCollection());
            dataTable.Merge(t, false, MissingSchemaAction.Add);
            return t.Rows.Count;
        }

        /// <summary>
        /// A táblát visszaírja a CSV fájljába (a törölt sorok nélkül).
        /// </summary>
        public int Update(DataTable dataTable)
        {
            Match m;
            string fajl = con.Fajl(sql, out m);
            int valtozott = dataTable.GetChanges() == null ? 0 : dataTable.GetChanges().Rows.Count;
            dataTable.AcceptChanges();
            List<string> sorok = new List<string>();
            List<object> fejlec = new List<object>();
            foreach (DataColumn c in dataTable.Columns)
                fejlec.Add(c.ColumnName);
            sorok.Add(Sor(fejlec.ToArray()));
            foreach (DataRow r in dataTable.Rows)
                sorok.Add(Sor(r.ItemArray));
            File.WriteAllLines(fajl, sorok.ToArray(), new UTF8Encoding(false));
            return valtozott;
        }

        private static string Sor(object[] ertekek)
        {
            string[] s = new string[ertekek.Length];
            for (int i = 0; i < s.Length; i++)
                s[i] = "\"" + Convert.ToString(ertekek[i]).Replace("\"", "\"\"") + "\"";
            return string.Join(",", s);
        }
    }

    public class OleDbCommandBuilder
    {
        /// <summary>
        /// The adapter is ignored here, unlike the real builder, which generates insert, update and
        /// delete commands for the adapter; this stub's Update instead rewrites the whole CSV file.
        /// </summary>
        public OleDbCommandBuilder(OleDbDataAdapter adapter) { }
    }
}
