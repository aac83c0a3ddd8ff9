// PLACEHOLDER (issues 6 and 7): stands only until invoicing, the overviews and printing are written.
using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace adatbazis
{
    public class Számlázni : Form { public Számlázni(OleDbAdatbazis db) { } }
    public class Szamlazouj : Form { public Szamlazouj(OleDbAdatbazis db) { } }
    public class PostaVisszaAttekinto : Form { public PostaVisszaAttekinto(OleDbAdatbazis db) { } }
    public class Tartozas_attekintes : Form { public Tartozas_attekintes(OleDbAdatbazis db) { } }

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
