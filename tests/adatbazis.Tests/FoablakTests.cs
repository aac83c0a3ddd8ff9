using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    /// <summary>
    /// A főablak munkái a saját kezelőin át (DISPLAY kell hozzájuk).
    /// </summary>
    public class FoablakTests
    {
        static T M<T>(User1 w, string nev) { return Seged.Mezo<T>(w, nev); }

        /// <summary>Futtatja a munkát; a közben nyíló modális ablakokat bezárja, a szövegüket visszaadja.</summary>
        static List<string> Uzenetek(Action munka)
        {
            List<string> szovegek = new List<string>();
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Modal)
                    {
                        FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        szovegek.Add(fi != null ? (string)fi.GetValue(f) : f.GetType().Name);
                        f.DialogResult = DialogResult.Cancel;
                        f.Close();
                    }
            };
            t.Start();
            try { munka(); } finally { t.Stop(); t.Dispose(); }
            return szovegek;
        }

        static void Termek(User1 w, string kod, string nev, int ar)
        {
            string[] mezok = { "kod", "nev", "price", "suly", "min", "max", "doboz" };
            string[] ertekek = { kod, nev, ar.ToString(), "100", "1", "9", "6" };
            for (int i = 0; i < 7; i++) M<TextBox>(w, "textBox_aru_szerk_" + mezok[i]).Text = ertekek[i];
            M<RadioButton>(w, "radio_aruszerk_nem").Checked = true;
            Seged.Hiv(w, "button1_Click_1", null, EventArgs.Empty);
        }

        /// <summary>A raktár készlete a termékből.</summary>
        static int Db(User1 w, string raktar, string nev)
        {
            Csomag c = new Kosar(true).KeszletCs(w.db, raktar, DateTime.MinValue, DateTime.MaxValue, true).FirstOrDefault(x => x.csomagnev == nev);
            return c == null ? 0 : c.mennyiseg;
        }

        static void Lap(User1 w, string lap)
        {
            M<TabControl>(w, "tabControl_arumozgas").SelectedTab = M<TabPage>(w, lap);
        }

        /// <summary>Kattintás az árlista egy sorára a megadott darabszámmal.</summary>
        static void Kosarba(User1 w, string nev, int db)
        {
            M<NumericUpDown>(w, "numericUpDown_mennyi").Value = db;
            ListViewItem li = M<ListView>(w, "listV_eladas_aruk").Items.Cast<ListViewItem>().First(x => ((Csomag)x.Tag).csomagnev == nev);
            Seged.Hiv(w, "listV_eladas_arlista_MouseClick", null, new MouseEventArgs(MouseButtons.Left, 1, li.Bounds.X + 5, li.Bounds.Y + 3, 0));
        }

        static void Ment(User1 w) { Seged.Hiv(w, "button1_Click", null, EventArgs.Empty); }

        static void Valaszt(User1 w, string combo, string raktarkod)
        {
            ComboBox c = M<ComboBox>(w, combo);
            c.SelectedItem = c.Items.Cast<Raktar>().First(r => r.raktarkod == raktarkod);
        }

        /// <summary>Két termék, a polcon 10-10 darab nyitó készlettel.</summary>
        static User1 Bolt()
        {
            User1 w = Seged.Ablak("admin");
            Termek(w, "100", "Csepp", 2000);
            Termek(w, "200", "Krem", 3500);
            Seged.Hiv(w, "reset_mozgas");
            Lap(w, "tabPage_nyito");
            Valaszt(w, "comboBox_nyito_raktarak", "3041");
            Kosarba(w, "Csepp", 10);
            Kosarba(w, "Krem", 10);
            Ment(w);
            return w;
        }

        [Fact]
        public void Vasarlas_vevo_nelkul_nem_ment_vevovel_a_polcrol_az_eladottba_visz()
        {
            User1 w = Bolt();
            Assert.Equal(10, Db(w, "3041", "Csepp"));
            Lap(w, "tabPage_vasarlas");
            Kosarba(w, "Csepp", 2);
            Kosarba(w, "Krem", 1);
            Assert.Equal("(8) Csepp", M<ListView>(w, "listV_eladas_aruk").Items.Cast<ListViewItem>().First(x => x.Text.Contains("Csepp")).Text);
            Assert.Equal(new[] { "A Vásárló megadása kötelező!" }, Uzenetek(() => Ment(w)));
            Assert.Equal(0, Db(w, "3042", "Csepp"));
            M<ComboBox>(w, "comboBox_arumozgas_vasarlas_nev").Text = "Kiss Anna";
            Ment(w);
            Assert.Equal(8, Db(w, "3041", "Csepp"));
            Assert.Equal(1, Db(w, "3042", "Krem"));
            Assert.Single(M<ListView>(w, "listV_eladas_mozgasok").Items);
        }
    }
}
