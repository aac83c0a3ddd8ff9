using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using adatbazis;

namespace adatbazis.Tests
{
    /// <summary>
    /// Tesztsegéd: friss cucc.db egy saját ideiglenes mappában, a program induló adataiból.
    /// </summary>
    public static class Seged
    {
        public static string UjMappa()
        {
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

        public static OleDbAdatbazis UjDb()
        {
            return new OleDbAdatbazis(Path.Combine(UjMappa(), "cucc.db"));
        }
    }
}
