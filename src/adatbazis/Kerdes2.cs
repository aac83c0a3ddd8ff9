/*
 * Base yes/no dialog that shows a title and a message and closes with OK or Cancel, with Enter and
 * Esc mapped to the two buttons. button_ok is protected so subclasses can relabel, move or reuse
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Igen/nem kérdés: OK vagy Mégse.
    /// </summary>
    public class Kerdes2 : Form
    {
        protected Button button_ok = new Button();

        public Kerdes2(string cim, string szoveg)
        {
            Text = cim;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 170);
            Label label1 = new Label();
            label1.Text = szoveg;
            // The label is 110 px high so multi-line messages fit above the buttons.
            label1.SetBounds(12, 12, 396, 110);
            button_ok.Text = "OK";
            button_ok.SetBounds(222, 130, 90, 28);
            // Setting DialogResult on the button closes the modal dialog without a click handler.
            button_ok.DialogResult = DialogResult.OK;
            Button button_megse = new Button();
            button_megse.Text = "Mégse";
            button_megse.SetBounds(318, 130, 90, 28);
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label1, button_ok, button_megse });
            AcceptButton = button_ok;
            CancelButton = button_megse;
        }
    }
}
