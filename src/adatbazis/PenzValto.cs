/*
 * Builds a change table for an amount to be paid and shows it in an owner-drawn WinForms ToolTip.
 * SetToolTip stores the amount and hooks megjelen, which sizes the tip, and rajzol, which paints
 * it. Both rebuild the text with Visszajaro from the stored amount, so the size and the painted
 * lines stay in step.
 */
namespace adatbazis
{
    using System.Drawing;
    using System.Windows.Forms;

    public class PenzValto
    {
        /// <summary>
        /// Amount to be paid, read by Visszajaro on each Popup and Draw.
        /// </summary>
        private int x;
        /// <summary>
        /// The same font is used for sizing and painting, so line heights agree.
        /// </summary>
        private Font f = new Font(new FontFamily("Times New Roman"), 15);
        public PenzValto()
        {

        }

        public PenzValto(int x)
        {
            this.x = x;
        }

        public void SetToolTip(ToolTip tip, Control c, int x)
        {
            this.x = x;
            tip.Active = true;
            tip.ShowAlways = true;
            tip.OwnerDraw = true;
            tip.SetToolTip(c, Visszajaro());
            tip.ToolTipTitle = "Visszajáró";
            // The handlers of an earlier call are taken off first, so the ToolTip is drawn and
            // sized once.
            tip.Draw -= new DrawToolTipEventHandler(rajzol);
            tip.Popup -= new PopupEventHandler(megjelen);
            tip.Draw += new DrawToolTipEventHandler(rajzol);
            tip.Popup += new PopupEventHandler(megjelen);
        }
        public void megjelen(object sender, PopupEventArgs e)
        {
            using (Graphics g = e.AssociatedControl.CreateGraphics())
                e.ToolTipSize = new System.Drawing.Size(180, System.Convert.ToInt32(((Visszajaro().Split('\n')).Length - 1) * (f.GetHeight(g))));
                
        }
        public void rajzol(object sender, DrawToolTipEventArgs e)
        {
            e.Graphics.Clear(Color.LightGoldenrodYellow);
            string[] sorok = Visszajaro().Split('\n');
            for (int i = 0; i < sorok.Length; i++)
                e.Graphics.DrawString(sorok[i], f, Brushes.Black, 0, f.GetHeight(e.Graphics) * i);
        }

        public string Visszajaro()
        {
            // Each amount is the next multiple of a note strictly above x: for x = 3500, a = b =
            // 4000, c = 5000, d = 10000, e = 20000.
            int a = (x / 1000 + 1) * 1000;
            int b = (x / 2000 + 1) * 2000;
            int c = (x / 5000 + 1) * 5000;
            int d = (x / 10000 + 1) * 10000;
            int e = (x / 20000 + 1) * 20000;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("Fizetendő: " + x.ToString() + System.Environment.NewLine);
            sb.Append("Visszajárók: " + System.Environment.NewLine);
            sb.Append(a.ToString() + "-ből : " + (a - x).ToString() + System.Environment.NewLine);
            // An amount equal to an earlier one is skipped, so for 3500 the lines are 4000, 5000,
            // 10000 and 20000.
            if (a != b)
                sb.Append(b.ToString() + "-ből : " + (b - x).ToString() + System.Environment.NewLine);
            if (a != c && b != c)
                sb.Append(c.ToString() + "-ből : " + (c - x).ToString() + System.Environment.NewLine);
            if(a != d && b != d && c != d)
                sb.Append(d.ToString() + "-ből : " + (d - x).ToString() + System.Environment.NewLine);
            if (a != e && b != e && c != e && d != e)
                sb.Append(e.ToString() + "-ből : " + (e - x).ToString() + System.Environment.NewLine);
            return sb.ToString();
        }


    }
}
