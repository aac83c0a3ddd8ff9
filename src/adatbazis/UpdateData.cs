using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;

namespace adatbazis
{
    /// <summary>
    /// Adatok a központi szerverről: a mentés visszatöltése és a bizományosok rendelései.
    /// </summary>
    public class UpdateData
    {
        OleDbAdatbazis db;

        // A központi szerver címe a program beállításaiból (adatbazis.exe.config).
        static string szerver = ConfigurationManager.AppSettings["KozpontiSzerver"];

        public UpdateData(OleDbAdatbazis db)
        {
            this.db = db;
        }

        /// <summary>
        /// Egy FTP-kérés a központi szerverhez, rövid időkorláttal; a válasz tartalmát adja vissza.
        /// </summary>
        internal static byte[] Ftp(string nev, string method, byte[] adat)
        {
            FtpWebRequest req = (FtpWebRequest)WebRequest.Create(szerver + nev);
            req.Method = method;
            req.Timeout = req.ReadWriteTimeout = 5000;
            if (adat != null)
                using (Stream s = req.GetRequestStream())
                    s.Write(adat, 0, adat.Length);
            using (WebResponse resp = req.GetResponse())
            using (MemoryStream ms = new MemoryStream())
            {
                resp.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Letölti a szerveren tárolt mentést (cucc.zip), a helyi cucc.db helyére teszi, és
        /// betölti.
        /// </summary>
        public void GetReal()
        {
            try
            {
                byte[] zip = Ftp("cucc.zip", WebRequestMethods.Ftp.DownloadFile, null);
                using (ZipArchive za = new ZipArchive(new MemoryStream(zip)))
                    za.Entries[0].ExtractToFile("cucc.db", true);
                db.Reload();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Letölti a szerver rendelesek/ mappájában váró rendeléseket (fájlonként egy: a mozgás
        /// sora és a tételei DataSet XML-ben), rögzíti őket "Rendelés" típusú mozgásként
        /// (raktarbol = raktarba = a bizományos, így a készletet nem változtatják), és törli őket
        /// a szerverről.
        /// </summary>
        public void DoItAsServer()
        {
            string lista;
            try
            {
                lista = Encoding.UTF8.GetString(Ftp("rendelesek/", WebRequestMethods.Ftp.ListDirectory, null));
            }
            catch (Exception) { return; }
            bool volt = false;
            foreach (string sor in lista.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    string fajl = "rendelesek/" + Path.GetFileName(sor);
                    DataSet ds = new DataSet();
                    ds.ReadXml(new MemoryStream(Ftp(fajl, WebRequestMethods.Ftp.DownloadFile, null)));
                    DataRow m = ds.Tables["mozgasok"].Rows[0];
                    string biz = m["raktarbol"].ToString();
                    string datum = DateTime.Parse(m["datum"].ToString()).ToString();
                    string comment = ds.Tables["mozgasok"].Columns.Contains("comment") ? m["comment"].ToString() : "";
                    // Csak ellenőrzés: a hibás fájl (rossz dátum, nem szám darab) a szerveren marad.
                    foreach (DataRow t in ds.Tables["tetelek"].Rows)
                        Convert.ToInt32(t["darab"].ToString());
                    Ftp(fajl, WebRequestMethods.Ftp.DeleteFile, null);
                    string kod = db.AddRow("mozgasok", "", biz, biz, datum, datum, "Rendelés", "", comment, "-1", "", "", "");
                    foreach (DataRow t in ds.Tables["tetelek"].Rows)
                        db.AddRow("tetelek", kod, t["csomagkod"].ToString(), t["darab"].ToString());
                    volt = true;
                }
                catch (Exception) { }
            }
            if (volt)
                db.UpdateAllWT();
        }
    }
}
