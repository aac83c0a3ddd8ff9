/*
 * Shows a borderless, centred splash window outside the taskbar while the program starts. A single
 * bold label fills the window with a loading message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Betöltő képernyő, amíg a program indul.
    /// </summary>
    public class Loading : Form
    {
        public Loading()
        {
            Label label = new Label();
            label.Text = "Betöltés...";
            label.Font = new Font("Times New Roman", 20f, FontStyle.Bold);
            label.TextAlign = ContentAlignment.MiddleCenter;
            // With Dock Fill and MiddleCenter alignment, the text stays centred in the fixed
            // 320×120 window.
            label.Dock = DockStyle.Fill;
            Controls.Add(label);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.LightGoldenrodYellow;
            ShowInTaskbar = false;
            Size = new Size(320, 120);
        }
    }
}
