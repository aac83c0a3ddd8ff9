using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace adatbazis
{
    /// <summary>
    /// Az adatfájl mentése a központi szerverre.
    /// </summary>
    public class Uploader
    {
        /// <summary>
        /// Tömöríti a helyi fájlt (local), és remote néven feltölti a szerverre. Ha a szerver nem
        /// érhető el, nem történik semmi: a program megy tovább.
        /// </summary>
        public void UploadMainWoT(string local, string remote, OleDbAdatbazis db)
        {
            try
            {
                MemoryStream ms = new MemoryStream();
                using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    zip.CreateEntryFromFile(local, Path.GetFileName(local));
                UpdateData.Ftp(remote, WebRequestMethods.Ftp.UploadFile, ms.ToArray());
            }
            catch (Exception) { }
        }
    }
}
