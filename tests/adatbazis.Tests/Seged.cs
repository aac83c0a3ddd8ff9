using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using adatbazis;
using Xunit;

// A program a munkamappából olvas (cucc.db), és ablakokat nyit: a tesztek egymás után futnak.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace adatbazis.Tests
{
    /// <summary>
    /// Tesztsegéd: friss cucc.db egy saját ideiglenes mappában, a program induló adataiból.
    /// </summary>
    public static class Seged
    {
        /// <summary>
        /// Az Ablak-kal nyitott főablakok adatbázisai: a "cucc.db"-t a munkamappában írják, ezért
        /// új munkamappa előtt megvárjuk, hogy a mentő száluk végezzen.
        /// </summary>
        static List<OleDbAdatbazis> ablakok = new List<OleDbAdatbazis>();

        public static string UjMappa()
        {
            foreach (OleDbAdatbazis db in ablakok)
                Var(db);
            ablakok.Clear();
            string mappa = Path.Combine(Path.GetTempPath(), "adatbazis-teszt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mappa);
            DataSet ds = new DataSet();
            ds.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cucc.xml"), XmlReadMode.ReadSchema);
            ds.AcceptChanges();
            using (FileStream fs = new FileStream(Path.Combine(mappa, "cucc.db"), FileMode.Create))
                new BinaryFormatter().Serialize(fs, ds);
            File.WriteAllText(Path.Combine(mappa, "test.txt"), "");
            return mappa;
        }

        /// <summary>
        /// A főablak egy friss adatmappában, bejelentkezés nélkül a megadott userrel (a
        /// User1_Load-ból a bejelentkezés utáni rész fut: reset_all).
        /// </summary>
        public static User1 Ablak(string usernev)
        {
            Environment.CurrentDirectory = UjMappa();
            User1 ablak = new User1();
            ablakok.Add(ablak.db);
            ablak.user = new LoginInfo().Load(ablak.db, usernev);
            ablak.CreateControl();
            Hiv(ablak, "reset_all");
            return ablak;
        }

        /// <summary>
        /// Az ablak egy (akár privát) metódusát hívja.
        /// </summary>
        public static object Hiv(object o, string nev, params object[] args)
        {
            foreach (MethodInfo mi in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (mi.Name == nev && mi.GetParameters().Length == args.Length)
                    return mi.Invoke(o, args);
            throw new MissingMethodException(o.GetType().Name, nev);
        }

        /// <summary>
        /// Az ablak egy (akár privát) mezője, például egy vezérlője.
        /// </summary>
        public static T Mezo<T>(object o, string nev)
        {
            return (T)o.GetType().GetField(nev, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// A felugró üzenetek szövegei, amióta a Valaszolo fut.
        /// </summary>
        public static List<string> Uzenetek = new List<string>();

        /// <summary>
        /// Modális ablakok megválaszolása, amíg a visszaadott időzítő él (using): minden
        /// üzenetablakot leír (Uzenetek) és OK-val bezár, minden más modális ablakot a kezelonek
        /// ad (az tölti ki, zárja be). Egy modális ablak üzenethurkában fut, 100 ms-onként.
        /// </summary>
        public static IDisposable Valaszolo(Action<Form> kezelo)
        {
            Uzenetek.Clear();
            bool fut = false;
            Timer idozito = new Timer();
            idozito.Interval = 100;
            idozito.Tick += delegate
            {
                foreach (Form f in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (!f.Modal) continue;
                    FieldInfo szoveg = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (szoveg != null)
                    {
                        Uzenetek.Add((string)szoveg.GetValue(f));
                        f.DialogResult = DialogResult.OK;
                    }
                    else if (kezelo != null && !fut)
                    {
                        // Később, a tick után fut, hogy az általa nyitott ablakot is meg lehessen válaszolni.
                        fut = true;
                        f.BeginInvoke((MethodInvoker)delegate { try { kezelo(f); } finally { fut = false; } });
                    }
                }
            };
            idozito.Start();
            return idozito;
        }

        /// <summary>
        /// Friss adatmappa munkamappaként (ahogy a programé; a test.txt miatt nincs feltöltés),
        /// benne a db.
        /// </summary>
        public static OleDbAdatbazis UjDb()
        {
            Environment.CurrentDirectory = UjMappa();
            return new OleDbAdatbazis(Path.GetFullPath("cucc.db"));
        }

        /// <summary>
        /// Megvárja, hogy az UpdateAllWT szála (és amit az utána indít) kiírja a cucc.db-t.
        /// </summary>
        public static void Var(OleDbAdatbazis db)
        {
            for (int i = 0; i < 100 && Mezo<System.Threading.Thread>(db, "UpdateThread") != null; i++)
                System.Threading.Thread.Sleep(100);
        }
    }
}
