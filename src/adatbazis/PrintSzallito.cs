/*
 * Draws one page of a delivery note, receipt or invoice for a Mozgas, after PrintPosta.MonoJavitas
 * adjusts the units under Mono. The layout comes from MarginBounds and a line height, sor. The
 * title and date go on top, the issuer and recipient address blocks sit side by side, then come
 * the item table built by Sor, a total row and two signature lines. The issuer and recipient are
 * chosen from the movement's warehouses and buyer, loading Raktar rows from the database where
 * needed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace adatbazis
{
    /// <summary>
    /// Szállítólevél, nyugta, számla lapja: az okmány neve és sorszáma, kelte, a kiállító és az
    /// átvevő, a kosár sorai és az összeg.
    /// </summary>
    public class PrintSzallito
    {
        private Font f = new Font("Arial", 10);
        private Font cim = new Font("Arial", 16, FontStyle.Bold);

        public void Szallito(PrintPageEventArgs e, Mozgas m, OleDbAdatbazis db)
        {
            PrintPosta.MonoJavitas(e);
            Graphics g = e.Graphics;
            Rectangle r = e.MarginBounds;
            // The font height measured at 100 dpi matches the page's hundredth-inch units; the
            // extra 4 adds spacing between rows.
            int sor = (int)f.GetHeight(100) + 4;
            g.DrawString(m.okmany.tipus.nev + "   " + m.okmany.sorszam + ". sz.", cim, Brushes.Black, r.Left, r.Top);
            // Far alignment at r.Right makes the date end at the right margin.
            g.DrawString("Kelt: " + DateTime.Parse(m.datum).ToShortDateString(), f, Brushes.Black, r.Right, r.Top + 8, new StringFormat { Alignment = StringAlignment.Far });
            // A saját raktárakból (30...) az üzlet ad ki, bizományostól a bizományos maga.
            Raktar kiado = new Raktar().Load(db, m.raktarbol.StartsWith("30") ? "3041" : m.raktarbol);
            // Example: raktarbol "3042" starts with 30, so the issuer is 3041. A raktarbol of
            // "5012" makes that warehouse the issuer.
            g.DrawString("Kiállító:" + Cim(kiado.raktarnev, kiado.iranyitoszam, kiado.varos, kiado.cim), f, Brushes.Black, r.Left, r.Top + 60);
            string atvevo = "";
            // A vasarlo.kod of "-1" means there is no buyer, and the recipient then comes from a
            // warehouse.
            if (m.vasarlo.kod != "-1")
                atvevo = Cim(m.vasarlo.nev, m.vasarlo.posta.iranyitoszam, m.vasarlo.posta.varos, m.vasarlo.posta.cim);
            else
            {
                // Vevő nélküli számlán a számlázott raktár az átvevő, ha az bizományos.
                Raktar b = m.tipus == "Számla" && m.szamlaraktar != "-1" ? new Raktar().Load(db, m.szamlaraktar) : m.bizomanyos;
                // Szamlazni sets szamlaraktar to "-1" for invoices that mix warehouses, and those
                // fall back to bizomanyos. If that is null or an own 30… warehouse, the recipient
                // stays blank.
                if (b != null && !b.raktarkod.StartsWith("30"))
                    atvevo = Cim(b.raktarnev, b.iranyitoszam, b.varos, b.cim);
            }
            g.DrawString("Átvevő:" + atvevo, f, Brushes.Black, r.Left + r.Width / 2, r.Top + 60);

            Kosar k = new Kosar();
            // The 5*sor gap below Top+60 leaves room for the label line plus the three address
            // lines that Cim produces.
            int y = r.Top + 60 + 5 * sor;
            Sor(g, r, y, "Kód", "Megnevezés", "Mennyiség", "Egységár", "Érték");
            g.DrawLine(Pens.Black, r.Left, y + sor, r.Right, y + sor);
            foreach (Csomag c in m.kosar.kosar)
            {
                y += sor;
                // The +2 pushes each row's text just below the rule drawn under the header.
                Sor(g, r, y + 2, c.csomagkod, c.csomagnev, c.mennyiseg.ToString(), k.FormatValue(c.price), c.TotalValueToString());
            }
            y += sor + 4;
            g.DrawLine(Pens.Black, r.Left, y, r.Right, y);
            Sor(g, r, y + 2, "", "Összesen", "", "", m.kosar.TotalValueToString());
            // The signature lines go five rows below the total.
            y += 5 * sor;
            g.DrawString("..............................\n           átadó", f, Brushes.Black, r.Left + 40, y);
            g.DrawString("..............................\n           átvevő", f, Brushes.Black, r.Right - 240, y);
        }

        private string Cim(string nev, string iranyitoszam, string varos, string cim)
        {
            // The leading newline puts the block under its "Kiállító:" or "Átvevő:" label. Trim
            // drops the joining space when the postcode or city is empty, so only a city prints
            // without a leading space.
            return Environment.NewLine + nev + Environment.NewLine + (iranyitoszam + " " + varos).Trim() + Environment.NewLine + cim;
        }

        /// <summary>
        /// Egy tételsor: kód, név balra, mennyiség, egységár, érték jobbra igazítva.
        /// </summary>
        private void Sor(Graphics g, Rectangle r, int y, params string[] s)
        {
            // These are the column anchors. The first two are left edges; the last three are right
            // edges, because those columns are drawn with Far alignment.
            int[] x = { r.Left, r.Left + 100, r.Right - 220, r.Right - 110, r.Right };
            StringFormat jobbra = new StringFormat { Alignment = StringAlignment.Far };
            for (int i = 0; i < s.Length; i++)
                g.DrawString(s[i], f, Brushes.Black, x[i], y, i < 2 ? StringFormat.GenericDefault : jobbra);
        }
    }
}
