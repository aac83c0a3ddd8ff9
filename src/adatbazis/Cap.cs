using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Képernyőkép egy ablakról.
    /// </summary>
    public class Cap
    {
        /// <summary>
        /// Az ablak képe: a látható ablak belsejét a képernyőről veszi (Monón a
        /// DrawToBitmap csak a hátteret rajzolná), a rejtettet megrajzoltatja.
        /// </summary>
        public Image CaptureFormToImage(Form f)
        {
            if (!f.Visible)
            {
                Bitmap rejtett = new Bitmap(f.Width, f.Height);
                f.DrawToBitmap(rejtett, new Rectangle(0, 0, f.Width, f.Height));
                return rejtett;
            }
            Bitmap kep = new Bitmap(f.ClientSize.Width, f.ClientSize.Height);
            using (Graphics g = Graphics.FromImage(kep))
                g.CopyFromScreen(f.PointToScreen(Point.Empty), Point.Empty, f.ClientSize);
            return kep;
        }
    }
}
