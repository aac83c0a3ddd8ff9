/*
 * Fills the window with one docked label: the PenzValto breakdown of total, then total in euro at
 * the rate Euro.Arfolyam parses from the "Euro" config value, which is empty when unset.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// A visszajáró pénz táblázata (PenzValto) és a végösszeg euróban, az Euro ablak árfolyamán.
    /// </summary>
    public class Visszajáró : Form
    {
        public Visszajáró(OleDbAdatbazis db, int total)
        {
            Text = "Visszajáró";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 230);
            BackColor = Color.LightGoldenrodYellow;
            double arfolyam = Euro.Arfolyam(new Config().Get(db, "Euro", ""));
            Label label1 = new Label();
            label1.Font = new Font(new FontFamily("Times New Roman"), 15);
            label1.Dock = DockStyle.Fill;
            // A zero rate counts as unset, so no division by zero happens. For example, 10000 at
            // rate 400 gives 25.00 in the current culture's format.
            label1.Text = new PenzValto(total).Visszajaro() + Environment.NewLine + (arfolyam == 0 ? "Nincs euró árfolyam megadva." : "Euróban: " + (total / arfolyam).ToString("0.00") + " €");
            Controls.Add(label1);
        }
    }
}
