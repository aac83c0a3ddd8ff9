// PLACEHOLDER (issue 5): stands only until the dialogs are written.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    public class Kerdes2 : Form { public Kerdes2(string cim, string szoveg) { } }
    public class Kerdes3 : Form { public Kerdes3(string cim, string szoveg) { } }
    public class CloseProtect : Form { public Button button3 = new Button(); public CloseProtect(User1 mainform) { } }
    public class VasarloEdit : Form { public VasarloEdit(OleDbAdatbazis db, Vasarlo v) { } }
    public class Arkorrekcio : Form { public Arkorrekcio(Csomag cs) { } }
    public class Visszajáró : Form { public Visszajáró(OleDbAdatbazis db, int total) { } }
    public class Euro : Form { public Euro(OleDbAdatbazis db) { } }
    public class CustomOrder : Form { public OleDbAdatbazis db; public User1 mainform; }
    public class DataEditor : Form { public DataEditor(OleDbAdatbazis db) { } }
    public class Test : Form { }
    public class Fenykep : Form { public Fenykep(string realnev, Image kep) { } }
    public class Noteview : Form { }
}
