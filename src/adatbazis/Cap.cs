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
        /// Az ablak képe (kerettel, címsorral), az ablak méretében.
        /// </summary>
        public Image CaptureFormToImage(Form f)
        {
            Bitmap kep = new Bitmap(f.Width, f.Height);
            f.DrawToBitmap(kep, new Rectangle(0, 0, f.Width, f.Height));
            return kep;
        }
    }
}
