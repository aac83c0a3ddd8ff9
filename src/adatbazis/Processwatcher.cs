using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Kis ablak egy hosszú munka idejére: a Write-tal kapott szöveget rögtön kirajzolja.
    /// </summary>
    public class Processwatcher : Form
    {
        Label szoveg = new Label();

        public Processwatcher(Form owner)
        {
            Owner = owner;
            Text = "Dolgozom...";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 60);
            szoveg.Dock = DockStyle.Fill;
            szoveg.TextAlign = ContentAlignment.MiddleCenter;
            szoveg.Font = new Font(Font.FontFamily, 11f, FontStyle.Bold);
            szoveg.Text = "Kérlek, várj...";
            Controls.Add(szoveg);
        }

        public void Write(string s)
        {
            szoveg.Text = s;
            // A munka a felület szálán fut, ezért itt rajzolunk újra, nem az üzenetsorban.
            Refresh();
        }
    }
}
