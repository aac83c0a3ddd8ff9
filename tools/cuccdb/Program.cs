using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace cuccdb
{
    /// <summary>
    /// cuccdb FORRAS.xml CEL.db: a DataSet-et (sémával) XML-ből beolvassa, és úgy írja ki,
    /// ahogy az OleDbAdatbazis olvassa (BinaryFormatter).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(args[0], XmlReadMode.ReadSchema);
            ds.AcceptChanges();
            using (FileStream fs = new FileStream(args[1], FileMode.Create))
                new BinaryFormatter().Serialize(fs, ds);
        }
    }
}
