using System;
using System.Runtime.InteropServices;

namespace adatbazis
{
    /// <summary>
    /// Windows API hívások.
    /// </summary>
    public static class MyApi
    {
        /// <summary>
        /// Az ablakot előre hozza és aktiválja; false, ha nem sikerült.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
