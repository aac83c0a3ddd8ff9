using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace adatbazis
{
    /// <summary>
    /// Windows API hívások, és ami Mono alatt helyettük áll.
    /// </summary>
    public static class MyApi
    {
        /// <summary>
        /// Az ablakot előre hozza és aktiválja; false, ha nem sikerült (Mono alatt nincs user32).
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            try
            {
                return SetForegroundWindow32(hWnd);
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        static extern bool SetForegroundWindow32(IntPtr hWnd);

        /// <summary>
        /// A folyamatok, amelyek ugyanazt a programot futtathatják: a program nevűek, Mono alatt
        /// a többi mono folyamat is (ott minden program mono-sgen nevű).
        /// </summary>
        public static Process[] Tarsak(Process p)
        {
            List<Process> l = new List<Process>(Process.GetProcessesByName(p.ProcessName));
            if (File.Exists("/proc/self/maps"))
                l.AddRange(Process.GetProcessesByName("mono-sgen"));
            return l.ToArray();
        }

        /// <summary>
        /// A folyamat programfájlja. Mono alatt a mono folyamat parancssorában álló .exe, teljes
        /// útvonallal a folyamatba töltött fájlok közül (/proc/ID/maps).
        /// </summary>
        public static string Program(Process p)
        {
            string proc = "/proc/" + p.Id + "/";
            if (!File.Exists(proc + "maps")) return p.MainModule.FileName;
            try
            {
                string exe = Array.Find(File.ReadAllText(proc + "cmdline").Split('\0'), a => a.EndsWith(".exe"));
                foreach (string sor in File.ReadAllLines(proc + "maps"))
                    if (exe != null && sor.EndsWith("/" + Path.GetFileName(exe)))
                        return sor.Substring(sor.IndexOf('/'));
            }
            catch (UnauthorizedAccessException) { }
            return "";
        }
    }
}
