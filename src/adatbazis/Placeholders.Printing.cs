// PLACEHOLDER (issue 7): stands only until the postal forms and the delivery note are written.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace adatbazis
{
    public class PrintPosta
    {
        public void Piros(PrintPageEventArgs e, Mozgas m) { }
        public void Piros(PrintPageEventArgs e, ListView lv) { }
        public void Zold(PrintPageEventArgs e, Mozgas m, int sor) { }
        public void Boritek(PrintPageEventArgs e, Mozgas m, string hova) { }
    }

    public class PrintSzallito
    {
        public void Szallito(PrintPageEventArgs e, Mozgas m, OleDbAdatbazis db) { }
    }
}
