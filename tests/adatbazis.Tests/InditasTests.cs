using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using adatbazis;
using Xunit;

namespace adatbazis.Tests
{
    public class InditasTests
    {
        /// <summary>
        /// A User1_Load útja a bejelentkezéssel: a Login ablakot a megadott névvel és jelszavakkal
        /// tölti ki, sorban; a rossz jelszó után az ablak nyitva marad.
        /// </summary>
        static User1 Indit(string usernev, params string[] jelszavak)
        {
            Environment.CurrentDirectory = Seged.UjMappa();
            User1 ablak = new User1();
            new LoginInfo { usernev = "pista", realnev = "Kiss Pista", tipus = "User", passMD5 = Jelszo("pista", "9") }.Save(ablak.db);
            int probalt = 0;
            Seged.Valaszolo(f =>
            {
                if (!(f is Login) || probalt == jelszavak.Length) return;
                Seged.Mezo<TextBox>(f, "textBox_usernev").Text = usernev;
                Seged.Mezo<TextBox>(f, "textBox_jelszo").Text = jelszavak[probalt++];
                Seged.Hiv(f, "button_ok_Click", null, EventArgs.Empty);
            });
            Seged.Hiv(ablak, "User1_Load", null, EventArgs.Empty);
            return ablak;
        }

        static string Jelszo(string jelszo, string szint)
        {
            string h = User1.HashString(jelszo);
            return h.Substring(0, 30) + szint + h.Substring(31, 1);
        }

        [Fact]
        public void Rossz_jelszot_elutasit_az_admint_beengedi()
        {
            User1 ablak = Indit("admin", "rossz", "admin");
            Assert.Equal("Hibás user név vagy jelszó!", Assert.Single(Seged.Uzenetek));
            Assert.Equal("admin", ablak.user.usernev);
            Assert.Equal("Rendszergazda bejelentkezve. (Admin)", ablak.Text);
            Assert.Contains(Seged.Mezo<TabPage>(ablak, "tabPage_szerkesztes"), Seged.Mezo<TabControl>(ablak, "tabControl_main").TabPages.Cast<TabPage>());
        }

        [Fact]
        public void User_szintu_elveszti_a_szerkesztest_szamlazast_es_a_raktari_fuleket()
        {
            User1 ablak = Indit("pista", "pista");
            Assert.Equal("User", ablak.user.tipus);
            TabControl fo = Seged.Mezo<TabControl>(ablak, "tabControl_main"), arumozgas = Seged.Mezo<TabControl>(ablak, "tabControl_arumozgas");
            foreach (string lap in new[] { "tabPage_szerkesztes", "tabPage_szamlazas", "tabPage_elszamolasok" })
                Assert.DoesNotContain(Seged.Mezo<TabPage>(ablak, lap), fo.TabPages.Cast<TabPage>());
            foreach (string lap in new[] { "tabPage_feltoltes", "tabPage_beszerzes", "tabPage_hiany", "tabPage_nyito", "tabPage_visszaru" })
                Assert.DoesNotContain(Seged.Mezo<TabPage>(ablak, lap), arumozgas.TabPages.Cast<TabPage>());
            Assert.Contains(Seged.Mezo<TabPage>(ablak, "tabPage_vasarlas"), arumozgas.TabPages.Cast<TabPage>());
            Assert.False(Seged.Mezo<GroupBox>(ablak, "groupBox_leltar").Visible);
        }

        [Fact]
        public void Lejarati_figyelmeztetes_csak_a_90_napon_beluli_termekre()
        {
            User1 ablak = Seged.Ablak("admin");
            Csomag alma = AdatTests.Termek(ablak.db, "100", "Alma", 1000, 10), korte = AdatTests.Termek(ablak.db, "200", "Körte", 500, 10);
            new Lejarat("", korte, DateTime.Today.AddDays(200).ToString()).Save(ablak.db);
            Seged.Valaszolo(null);
            ablak.Alerts();
            Assert.Empty(Seged.Uzenetek);
            new Lejarat("", alma, DateTime.Today.AddDays(60).ToString()).Save(ablak.db);
            ablak.Alerts();
            string uzenet = Assert.Single(Seged.Uzenetek);
            Assert.Contains("Alma", uzenet);
            Assert.DoesNotContain("Körte", uzenet);
        }
    }
}
