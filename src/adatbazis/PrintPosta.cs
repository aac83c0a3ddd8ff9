using System;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Postai nyomtatványok kitöltése a vásárló nevével, címével és a kosár összegével: piros
    /// utánvételes lap, a zöld feladójegyzék egy sora, boríték címke. A helyek század hüvelykben
    /// vannak a lap bal felső sarkától, mert előre nyomott lapokra kerülnek.
    /// </summary>
    public class PrintPosta
    {
        private Font f = new Font("Arial", 11);
        private Font nagy = new Font("Arial", 16, FontStyle.Bold);

        /// <summary>
        /// Az összes piros lap nyomtatásakor a következő lap sorszáma; az utolsó után 0, így az
        /// előnézet és a nyomtatás is az elejéről indul.
        /// </summary>
        private int oldal = 0;

        /// <summary>
        /// A piros lap a tálca jobb oldalán fut be, ezért a lap jobb felső részére kerül.
        /// </summary>
        public void Piros(PrintPageEventArgs e, Mozgas m)
        {
            MonoJavitas(e);
            // A lap szélessége a két margóval (Mono fekvő lapon a PageBounds-ot nem fordítja el).
            int x = e.MarginBounds.Left + e.MarginBounds.Right - 560;
            Vasarlo v = m.vasarlo;
            Irj(e, f, x, 60, "Utánvételi összeg:");
            Irj(e, nagy, x + 200, 52, m.kosar.TotalValueToString() + " Ft");
            Irj(e, f, x, 120, "Befizető:", v.nev, v.posta.iranyitoszam + " " + v.posta.varos, v.posta.cim);
            if (m.bizomanyos != null)
                Irj(e, f, x, 240, "Címzett:", m.bizomanyos.raktarnev, (m.bizomanyos.iranyitoszam + " " + m.bizomanyos.varos).Trim(), m.bizomanyos.cim);
        }

        /// <summary>
        /// Egy lap a listában álló mozgások mindegyikének (a sorok Tag-je a Mozgas).
        /// </summary>
        public void Piros(PrintPageEventArgs e, ListView lv)
        {
            Piros(e, (Mozgas)lv.Items[oldal].Tag);
            oldal++;
            e.HasMorePages = oldal < lv.Items.Count;
            if (!e.HasMorePages) oldal = 0;
        }

        /// <summary>
        /// A fekvő zöld feladójegyzék sor-adik (1..20) sora: név, irányítószám és város, cím,
        /// utánvételi összeg, tömeg.
        /// </summary>
        public void Zold(PrintPageEventArgs e, Mozgas m, int sor)
        {
            MonoJavitas(e);
            int y = 190 + (sor - 1) * 29;
            Vasarlo v = m.vasarlo;
            Irj(e, f, 90, y, v.nev);
            Irj(e, f, 380, y, v.posta.iranyitoszam + " " + v.posta.varos);
            Irj(e, f, 600, y, v.posta.cim);
            Irj(e, f, 900, y, m.kosar.TotalValueToString());
            Irj(e, f, 1030, y, m.kosar.Suly + " g");
        }

        /// <summary>
        /// Címke a fekvő lap jobb ("jobb") vagy bal felére.
        /// </summary>
        public void Boritek(PrintPageEventArgs e, Mozgas m, string hova)
        {
            MonoJavitas(e);
            int x = (hova == "jobb" ? (e.MarginBounds.Left + e.MarginBounds.Right) / 2 + 80 : 80);
            Vasarlo v = m.vasarlo;
            Irj(e, f, x, 300, "Utánvéttel: " + m.kosar.TotalValueToString() + " Ft");
            Irj(e, nagy, x, 350, v.nev, v.posta.varos, v.posta.cim, v.posta.iranyitoszam);
        }

        /// <summary>
        /// Mono a nyomtató (PostScript) lapján a szöveget pontban helyezi el, minden mást a lap
        /// egységében (század hüvelyk), így a szöveg 100/72-szer messzebb és nagyobb lenne. Pont
        /// egységgel és 0,72-es nagyítással a kettő egyezik, a rajz marad század hüvelykben. Csak
        /// ennek a lapnak üres a VisibleClipBounds-a (előnézeten, képen nem). Utána a
        /// Font.GetHeight(Graphics) pontot ad, ezért a sormagasság GetHeight(100).
        /// Mono előnézeti ablakának nyomtató gombja csak kiírja, hogy "do print here": előnézet
        /// rajzolásakor a nyitott előnézetek gombja kinyomtatja a dokumentumukat.
        /// </summary>
        internal static void MonoJavitas(PrintPageEventArgs e)
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            if (e.Graphics.VisibleClipBounds.IsEmpty)
            {
                e.Graphics.PageUnit = GraphicsUnit.Point;
                e.Graphics.ResetTransform();
                e.Graphics.ScaleTransform(0.72f, 0.72f);
                return;
            }
            foreach (PrintPreviewDialog pd in Application.OpenForms.OfType<PrintPreviewDialog>())
                foreach (ToolBar tb in pd.Controls.OfType<ToolBar>().Where(t => t.Tag == null))
                {
                    tb.Tag = pd;
                    tb.ButtonClick += (s, a) =>
                    {
                        if (!(a.Button.Tag is int) || (int)a.Button.Tag != 0) return;
                        pd.Document.PrintController = new StandardPrintController();
                        pd.Document.Print();
                    };
                }
        }

        /// <summary>
        /// A sorokat egymás alá írja, a (x, y) ponttól kezdve.
        /// </summary>
        private void Irj(PrintPageEventArgs e, Font font, int x, int y, params string[] sorok)
        {
            foreach (string s in sorok)
            {
                e.Graphics.DrawString(s, font, Brushes.Black, x, y);
                y += (int)font.GetHeight(100) + 2;
            }
        }
    }
}
