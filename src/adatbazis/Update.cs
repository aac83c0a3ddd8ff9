using System;
using System.IO;
using System.Net;
using System.Text;

namespace adatbazis
{
    /// <summary>
    /// Programfrissítés: ha a szerveren közzétett változat (version.txt) újabb a futónál, letölti
    /// az új adatbazis.exe-t a régi helyére (a régi adatbazis.exe.old lesz), és kilép feltöltés
    /// nélkül; a következő indítás már az újat futtatja. Egyébként (vagy ha a szerver nem érhető
    /// el) nem történik semmi.
    /// </summary>
    public class Update
    {
        public Update()
        {
            try
            {
                string szoveg = Encoding.ASCII.GetString(UpdateData.Ftp("version.txt", WebRequestMethods.Ftp.DownloadFile, null));
                if (new Version(szoveg.Trim()) <= typeof(Update).Assembly.GetName().Version)
                    return;
                string exe = typeof(Update).Assembly.Location;
                File.WriteAllBytes(exe + ".new", UpdateData.Ftp("adatbazis.exe", WebRequestMethods.Ftp.DownloadFile, null));
                File.Delete(exe + ".old");
                File.Move(exe, exe + ".old");
                File.Move(exe + ".new", exe);
            }
            catch (Exception) { return; }
            // Azonnal kilép: a bezáráskori (kényszerített) feltöltés így nem fut le.
            Environment.Exit(0);
        }
    }
}
