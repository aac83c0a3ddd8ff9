/*
 * Adds a Nem button that returns DialogResult.No. Igen is moved left into a free slot and Nem
 * takes the place where OK stood.
 */
using System;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Háromgombos kérdés: Igen (OK), Nem (No), Mégse (Cancel).
    /// </summary>
    public class Kerdes3 : Kerdes2
    {
        public Kerdes3(string cim, string szoveg) : base(cim, szoveg)
        {
            button_ok.Text = "Igen";
            button_ok.Left = 126;
            Button button_nem = new Button();
            button_nem.Text = "Nem";
            button_nem.SetBounds(222, 130, 90, 28);
            button_nem.DialogResult = DialogResult.No;
            Controls.Add(button_nem);
        }
    }
}
