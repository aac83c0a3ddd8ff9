// PLACEHOLDER (issue 6): stands only until invoicing and the overviews are written.
using System;
using System.Windows.Forms;

namespace adatbazis
{
    public class Számlázni : Form { public Számlázni(OleDbAdatbazis db) { } }
    public class Szamlazouj : Form { public Szamlazouj(OleDbAdatbazis db) { } }
    public class PostaVisszaAttekinto : Form { public PostaVisszaAttekinto(OleDbAdatbazis db) { } }
    public class Tartozas_attekintes : Form { public Tartozas_attekintes(OleDbAdatbazis db) { } }
}
