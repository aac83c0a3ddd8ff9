using System;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Figyelmeztetés, ha a kosár nincs elmentve: button3 ment és folytat (OK), a Mégse marad.
    /// </summary>
    public class CloseProtect : Kerdes2
    {
        public Button button3;

        public CloseProtect(User1 mainform)
            : base("Nincs elmentve", "A kosárban még elmentetlen tételek vannak." + Environment.NewLine + "Elmented a mozgást?")
        {
            button3 = button_ok;
            button3.Text = "Mentés és kilépés";
            button3.SetBounds(172, 130, 140, 28);
        }
    }
}
