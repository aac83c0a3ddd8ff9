using System;
using System.Windows.Forms;

namespace adatbazis
{
    static class Program
    {
        /// <summary>
        /// A program belépési pontja: a főablak a betöltő képernyővel indul, amelyet a
        /// User1_Load zár be a bejelentkezés előtt.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            User1 mainform = new User1();
            mainform.loading.Show();
            // Az üzenetek feldolgozása rajzolja ki, mielőtt a User1_Load (frissítés, rendelések) fut.
            Application.DoEvents();
            mainform.loading.Refresh();
            Application.Run(mainform);
        }
    }
}
