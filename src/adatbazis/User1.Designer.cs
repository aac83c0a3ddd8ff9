using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace adatbazis
{
    partial class User1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// A főablak vezérlői. A mezők a User1.cs végén vannak; a segédfüggvények (lent) egy
        /// vezérlőt helyeznek el a szülőjén, a nevüket a végén a mezőnevükből kapják.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            SuspendLayout();
            // Menü és eszköztár
            toolStripMenuItem1 = new ToolStripMenuItem("Beállítások");
            dbnumberreset = new ToolStripMenuItem("Darabszám visszaállítása 1-re");
            dbnumberreset.CheckOnClick = true;
            dbnumberreset.Checked = true;
            sajátÁrusorrendKészítésToolStripMenuItem = new ToolStripMenuItem("Saját árusorrend készítése...", null, sajátÁrusorrendKészítésToolStripMenuItem_Click);
            euroÁrfolyamBeállításToolStripMenuItem = new ToolStripMenuItem("Euró árfolyam beállítása...", null, euroÁrfolyamBeállításToolStripMenuItem_Click);
            toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] { dbnumberreset, sajátÁrusorrendKészítésToolStripMenuItem, euroÁrfolyamBeállításToolStripMenuItem });
            ToolStripMenuItem_testing = new ToolStripMenuItem("Tesztelés");
            toolStripMenuItem2 = new ToolStripMenuItem("Szövegrendezés próbája", null, toolStripMenuItem2_Click_1);
            toolStripMenuItem3 = new ToolStripMenuItem("Adatszerkesztő", null, toolStripMenuItem3_Click_1);
            ToolStripMenuItem_testing.DropDownItems.AddRange(new ToolStripItem[] { toolStripMenuItem2, toolStripMenuItem3 });
            ToolStripMenuItem_testing.DropDownOpening += testingToolStripMenuItem_DropDownOpening;
            webToolStripMenuItem = new ToolStripMenuItem("Programfrissítés", null, webToolStripMenuItem_Click);
            getrealToolStripMenuItem = new ToolStripMenuItem("Adatok letöltése a szerverről", null, getrealToolStripMenuItem_Click);
            notesToolStripMenuItem = new ToolStripMenuItem("Jegyzetek", null, notesToolStripMenuItem_Click);
            menuStrip1 = new MenuStrip();
            menuStrip1.Items.AddRange(new ToolStripItem[] { toolStripMenuItem1, ToolStripMenuItem_testing, webToolStripMenuItem, getrealToolStripMenuItem, notesToolStripMenuItem });
            toolStripButton1 = new ToolStripButton("Képernyőkép", null, toolStripButton1_Click_1);
            toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Text;
            toolStripButton1.ToolTipText = "Képernyőkép és megjegyzés a fejlesztőnek";
            toolStrip1 = new ToolStrip(toolStripButton1);

            tabControl_main = new TabControl();
            tabControl_main.Dock = DockStyle.Fill;
            tabPage_arumozgas = Lap(tabControl_main, "Árumozgás");
            tabPage_osszesitok = Lap(tabControl_main, "Összesítők, nyomtatás");
            tabPage_szerkesztes = Lap(tabControl_main, "Szerkesztés");
            tabPage_posta_vissza = Lap(tabControl_main, "Posta vissza");
            tabPage_szamlazas = Lap(tabControl_main, "Számlázás");
            tabPage_rendelesek = Lap(tabControl_main, "Rendelések");
            tabPage_elszamolasok = Lap(tabControl_main, "Elszámolások");
            tabControl_main.Selecting += tabControl_main_Selecting;
            tabControl_main.Deselecting += tabControl_main_Deselecting;
            tabControl_main.SelectedIndexChanged += tabControl_main_SelectedIndexChanged;

            // Árumozgás: árlista balra, fölül a mozgás fajtája, alatta kosár, lent a mai mozgások
            TabPage p = tabPage_arumozgas;
            label52 = Felirat(p, "Rendezés:", 5, 9);
            eladas_arlista_sorter_comboBox = Tesz(p, Lenyilo(), 75, 5, 200, 21, null);
            eladas_arlista_sorter_comboBox.SelectedIndexChanged += eladas_arlista_sorter_comboBox_SelectedIndexChanged;
            label3 = Felirat(p, "(kattintás: kosárba)", 285, 9);
            listV_eladas_aruk = Lista(p, 5, 32, 420, 770, columnHeader1 = Oszlop("Árlista (polcon lévő db)", 395));
            listV_eladas_aruk.MouseClick += listV_eladas_arlista_MouseClick;
            tabControl_arumozgas = Tesz(p, new TabControl(), 432, 5, 835, 215, null);
            tabPage_vasarlas = Lap(tabControl_arumozgas, "Vásárlás");
            tabPage_postakuldes = Lap(tabControl_arumozgas, "Postaküldés");
            tabPage_bizomanyo = Lap(tabControl_arumozgas, "Bizományos");
            tabPage_beszerzes = Lap(tabControl_arumozgas, "Beszerzés");
            tabPage_feltoltes = Lap(tabControl_arumozgas, "Feltöltés");
            tabPage_szolgalat = Lap(tabControl_arumozgas, "Szolgálat");
            tabPage_hiany = Lap(tabControl_arumozgas, "Hiány");
            tabPage_nyito = Lap(tabControl_arumozgas, "Nyitó készlet");
            tabPage_visszaru = Lap(tabControl_arumozgas, "Visszáru");
            tabControl_arumozgas.Selecting += tabControl_arumozgas_Selecting;
            tabControl_arumozgas.SelectedIndexChanged += tabControl_eladas_SelectedIndexChanged;
            labelv = Felirat(p, "Kosár (kattintás: kivesz; fejléc: rendezés):", 432, 225);
            listV_eladas_kosar = Lista(p, 432, 245, 520, 360, columnHeader2 = Oszlop("Kosár", 495));
            listV_eladas_kosar.MouseClick += listV_eladas_kosar_MouseClick;
            listV_eladas_kosar.ColumnClick += listV_eladas_kosar_ColumnClick;
            label1 = Felirat(p, "Darabszám:", 960, 248);
            numericUpDown_mennyi = Tesz(p, new NumericUpDown(), 1060, 245, 80, 20, null);
            numericUpDown_mennyi.Minimum = 1;
            numericUpDown_mennyi.Maximum = 10000;
            numericUpDown_mennyi.Enter += numericUpDown_mennyi_Enter;
            label2 = Felirat(p, "Súly:", 960, 281);
            numericUpDown_suly = Tesz(p, new NumericUpDown(), 1060, 278, 80, 20, null);
            numericUpDown_suly.Maximum = 10000000;
            numericUpDown_suly.ValueChanged += numericUpDown_suly_ValueChanged;
            numericUpDown_suly.KeyUp += numericUpDown_suly_KeyUp;
            suly_label = Felirat(p, "g", 1145, 281);
            label4 = Felirat(p, "Összesen:", 960, 318);
            label_eladas_total = Tesz(p, new Label(), 1060, 310, 200, 28, "");
            label_eladas_total.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            label_eladas_total.MouseEnter += label_eladas_total_MouseEnter;
            label31 = Tesz(p, new Label(), 960, 350, 140, 22, "Árkorrekció ▼");
            label31.BorderStyle = BorderStyle.FixedSingle;
            label31.TextAlign = ContentAlignment.MiddleCenter;
            label31.Cursor = Cursors.Hand;
            label31.MouseDown += label31_MouseDown;
            button_eladas_visszajaro = Gomb(p, "Visszajáró...", 960, 385, 145, 30, button_eladas_visszajaro_Click);
            button7 = Gomb(p, "Kosár ürítése", 1115, 385, 145, 30, button7_Click);
            label51 = Felirat(p, "Megjegyzés:", 960, 425);
            mozgas_comment_textbox = Tesz(p, new TextBox(), 960, 445, 300, 75, null);
            mozgas_comment_textbox.Multiline = true;
            button_eladas_fizetve = Gomb(p, "Mentés", 960, 530, 300, 75, button1_Click);
            button_eladas_fizetve.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            label5 = Felirat(p, "A mai nap mozgásai (jobb gomb: javítás, törlés, nyomtatás):", 432, 612);
            listV_eladas_mozgasok = Lista(p, 432, 632, 835, 170, columnHeader3 = Oszlop("Mozgás", 810));
            listV_eladas_mozgasok.MouseDown += listV_eladas_mozgasok_MouseDown;
            listV_eladas_mozgasok.MouseMove += listV_eladas_mozgasok_MouseMove;

            // Vásárlás és Postaküldés: a vásárló 6-6 keresőmezője (közvetlenül a lapokon)
            p = tabPage_vasarlas;
            label7 = Felirat(p, "Név:", 10, 13);
            comboBox_arumozgas_vasarlas_nev = Kereso(p, 110, 10, 300);
            label8 = Felirat(p, "Kártyaszám:", 420, 13);
            comboBox_arumozgas_vasarlas_kartya = Kereso(p, 520, 10, 295);
            label11 = Felirat(p, "Irányítószám:", 10, 43);
            comboBox_arumozgas_vasarlas_iranyito = Kereso(p, 110, 40, 300);
            label9 = Felirat(p, "Város:", 420, 43);
            comboBox_arumozgas_vasarlas_varos = Kereso(p, 520, 40, 295);
            label10 = Felirat(p, "Cím:", 10, 73);
            comboBox_arumozgas_vasarlas_cim = Kereso(p, 110, 70, 300);
            label12 = Felirat(p, "Megjegyzés:", 420, 73);
            comboBox_arumozgas_vasarlas_comment = Kereso(p, 520, 70, 295);
            label39 = Felirat(p, "Kártya érvényes:", 10, 108);
            label_ervenyes1 = Felirat(p, "", 110, 108);
            label6 = Felirat(p, "Gépelj a mezőbe, és válassz a listából; új név: Enter (új vásárló).", 10, 140);

            p = tabPage_postakuldes;
            label13 = Felirat(p, "Név:", 10, 13);
            comboBox_arumozgas_posta_nev = Kereso(p, 110, 10, 300);
            label14 = Felirat(p, "Kártyaszám:", 420, 13);
            comboBox_arumozgas_posta_kartya = Kereso(p, 520, 10, 295);
            label69 = Felirat(p, "Irányítószám:", 10, 43);
            comboBox_arumozgas_posta_iranyito = Kereso(p, 110, 40, 300);
            label68 = Felirat(p, "Város:", 420, 43);
            comboBox_arumozgas_posta_varos = Kereso(p, 520, 40, 295);
            label67 = Felirat(p, "Cím:", 10, 73);
            comboBox_arumozgas_posta_cim = Kereso(p, 110, 70, 300);
            label15 = Felirat(p, "Megjegyzés:", 420, 73);
            comboBox_arumozgas_posta_comment = Kereso(p, 520, 70, 295);
            label42 = Felirat(p, "Kártya érvényes:", 10, 108);
            label_ervenyes2 = Felirat(p, "", 110, 108);
            Felirat(p, "A postaköltség és a boríték magától kerül a kosárba (borítékcsere: kattints rá).", 10, 140);

            p = tabPage_bizomanyo;
            label26 = Felirat(p, "Bizományos:", 10, 13);
            comboBox_eladas_biz = Tesz(p, Lenyilo(), 110, 10, 300, 21, null);
            label27 = Felirat(p, "Dátum:", 10, 48);
            dateTimePick_eladas_biz = Tesz(p, new DateTimePicker(), 110, 45, 200, 20, null);
            groupBox1 = Tesz(p, new GroupBox(), 430, 5, 385, 110, "Mozgás");
            radioB_visz = Radio(groupBox1, "Visz (a polcról a bizományoshoz)", 10, 20);
            radioB_Fizet = Radio(groupBox1, "Elszámol (a bizományos eladta)", 10, 48);
            radioB_visszaru = Radio(groupBox1, "Visszáru (a bizományostól a polcra)", 10, 76);

            p = tabPage_beszerzes;
            groupBox19 = Tesz(p, new GroupBox(), 10, 5, 400, 60, "Honnan érkezik az áru (a szekrénybe, 3040)?");
            comboBox_source = Tesz(groupBox19, Lenyilo(), 10, 25, 375, 21, null);

            p = tabPage_feltoltes;
            groupBox21 = Tesz(p, new GroupBox(), 10, 5, 400, 85, "Honnan hova?");
            radio_feltolt_normal = Radio(groupBox21, "Szekrényből a polcra (3040 → 3041)", 10, 22);
            radio_feltolt_rev = Radio(groupBox21, "Polcról vissza a szekrénybe (3041 → 3040)", 10, 50);

            p = tabPage_szolgalat;
            label16 = Felirat(p, "Szolgálati felhasználás: a kosár tartalma a polcról (3041) a szolgálati raktárba (30498) kerül.", 10, 13);

            p = tabPage_hiany;
            groupBox22 = Tesz(p, new GroupBox(), 10, 5, 400, 85, "Hol van a hiány?");
            rb_hiany_pult = Radio(groupBox22, "A pultban, polcon (3041)", 10, 22);
            rb_hiany_szekreny = Radio(groupBox22, "A szekrényben (3040)", 10, 50);

            p = tabPage_nyito;
            label48 = Felirat(p, "Raktár:", 10, 13);
            comboBox_nyito_raktarak = Tesz(p, Lenyilo(), 110, 10, 300, 21, null);
            label49 = Felirat(p, "A kosár tartalma lesz a kiválasztott raktár nyitó készlete.", 10, 45);

            p = tabPage_visszaru;
            label17 = Felirat(p, "Visszáru Pestre: a kosár tartalma a polcról (3041) a központba (3000) kerül.", 10, 13);

            foreach (RadioButton r in new RadioButton[] { radioB_visz, radioB_Fizet, radioB_visszaru, radio_feltolt_normal, radio_feltolt_rev, rb_hiany_pult, rb_hiany_szekreny })
                r.CheckedChanged += radioButtons_CheckedChanged;

            // Összesítők és nyomtatás
            p = tabPage_osszesitok;
            groupBox10 = Tesz(p, new GroupBox(), 5, 5, 620, 500, "Napi bevétel személyenként");
            label38 = Felirat(groupBox10, "Nap:", 10, 28);
            dateTimePicker_osszesito = Tesz(groupBox10, new DateTimePicker(), 60, 25, 200, 20, null);
            dateTimePicker_osszesito.ValueChanged += dateTimePicker1_ValueChanged;
            listView_osszesito = Lista(groupBox10, 10, 55, 600, 385, columnHeader17 = Oszlop("Név", 200), columnHeader18 = Oszlop("Bevétel", 120),
                columnHeader19 = Oszlop("Korrekció", 120), columnHeader20 = Oszlop("Összesen", 130));
            listView_osszesito.MouseDown += listView_osszesito_MouseDown;
            listView_osszesito.MouseUp += listView_osszesito_MouseUp;
            nyomtat_napi = Gomb(groupBox10, "Napi nyomtatás (a kijelölt személy)", 10, 452, 260, 32, nyomtat_napi_Click);
            Checkbox_allproduct = Tesz(groupBox10, new CheckBox(), 285, 458, 250, 22, "Minden termék a listán");
            groupBox27 = Tesz(p, new GroupBox(), 640, 5, 300, 150, "Árlista nyomtatása");
            label53 = Felirat(groupBox27, "Rendezés:", 10, 28);
            nyomtatas_arlista_sorter_comboBox = Tesz(groupBox27, Lenyilo(), 85, 25, 200, 21, null);
            nyomtatas_csakEnergy_checkBox = Tesz(groupBox27, new CheckBox(), 10, 60, 250, 22, "Csak az Energy termékek");
            button8 = Gomb(groupBox27, "Árlista nyomtatás", 10, 100, 275, 32, button8_Click);
            groupBox_leltar = Tesz(p, new GroupBox(), 640, 165, 300, 150, "Leltár");
            label43 = Felirat(groupBox_leltar, "Eddig:", 10, 28);
            dtp_leltar_ig = Tesz(groupBox_leltar, new DateTimePicker(), 85, 25, 200, 20, null);
            checkBox_leltar_time = Tesz(groupBox_leltar, new CheckBox(), 10, 60, 250, 22, "Időpontra (dátum helyett óra:perc)");
            checkBox_leltar_time.CheckedChanged += checkBox_leltar_time_CheckedChanged;
            nyomtat_leltar = Gomb(groupBox_leltar, "Leltár nyomtatás", 10, 100, 275, 32, nyomtat_leltar_Click);
            groupBox33 = Tesz(p, new GroupBox(), 640, 325, 300, 110, "Klubtagok kártyalejárata");
            label71 = Felirat(groupBox33, "Klub:", 10, 28);
            comboBox_homeclub = Tesz(groupBox33, Lenyilo(), 85, 25, 200, 21, null);
            button_lejaratnyomtatas = Gomb(groupBox33, "Lejáratok nyomtatása", 10, 62, 275, 32, button_lejaratnyomtatas_Click);
            groupBox17 = Tesz(p, new GroupBox(), 955, 5, 300, 150, "Betűtípus");
            button_font = Gomb(groupBox17, "Betűtípus választása...", 10, 25, 275, 32, button_font_Click);
            nyomtatas_fontminta_label = Tesz(groupBox17, new Label(), 10, 65, 275, 75, "Minta: Árvíztűrő tükörfúrógép 123");
            groupBox23 = Tesz(p, new GroupBox(), 955, 165, 300, 60, "Színek");
            checkBox_print_allblack = Tesz(groupBox23, new CheckBox(), 10, 25, 275, 22, "Minden fekete (színek nélkül)");
            groupBox_postava = Tesz(p, new GroupBox(), 955, 235, 300, 70, "Posta");
            button_posta_vissza_attekintes = Gomb(groupBox_postava, "Postai csomagok áttekintése", 10, 25, 275, 32, button_posta_vissza_attekintes_Click);
            groupBox_tartozasa = Tesz(p, new GroupBox(), 955, 315, 300, 70, "Bizományosok");
            button_tartozas = Gomb(groupBox_tartozasa, "Bizományosok tartozása", 10, 25, 275, 32, button_tartozas_Click);
            // A nyomtató ezzel a (rejtett) címkével mér szöveget.
            nyomtatas_helplabel = Tesz(p, new Label(), 5, 520, 100, 20, "");
            nyomtatas_helplabel.AutoSize = true;
            nyomtatas_helplabel.Visible = false;

            // Szerkesztés
            tabControl1 = Tesz(tabPage_szerkesztes, new TabControl(), 0, 0, 10, 10, null);
            tabControl1.Dock = DockStyle.Fill;
            tabPage_szerk_biz = Lap(tabControl1, "Raktárak");
            tabPage_szerk_vasarlok = Lap(tabControl1, "Vásárlók");
            tabPage_szerk_aru = Lap(tabControl1, "Termékek");
            tabPage_szerk_csomag = Lap(tabControl1, "Akciók");
            tabPage_szerk_koltsegek = Lap(tabControl1, "Árkorrekciók");
            tabPage_szerk_login = Lap(tabControl1, "Felhasználók");
            tabPage_szerk_lejarat = Lap(tabControl1, "Lejáratok");
            tabPage_szerk_mozgasok = Lap(tabControl1, "Mozgások");
            tabPage_RendelésSzöveg = Lap(tabControl1, "Rendelés szövege");
            tabControl1.Selecting += tabControl1_Selecting;
            tabControl1.SelectedIndexChanged += tabControl1_SelectedIndexChanged;

            p = tabPage_szerk_biz;
            groupBox2 = Tesz(p, new GroupBox(), 10, 10, 420, 120, "Raktár kiválasztása");
            label24 = Felirat(groupBox2, "Raktár:", 10, 28);
            comboBox_biz_szerk = Tesz(groupBox2, Lenyilo(), 110, 25, 295, 21, null);
            comboBox_biz_szerk.SelectedIndexChanged += comboBox_biz_szerk_SelectedIndexChanged;
            button_biz_szerkuj = Gomb(groupBox2, "Új raktár", 110, 55, 140, 28, button_biz_szerkuj_Click);
            label25 = Felirat(groupBox2, "A bizományosok kódja nem 30-cal kezdődik.", 10, 92);
            groupBox3 = Tesz(p, new GroupBox(), 10, 140, 420, 330, "Raktár adatai");
            groupBox3.Enabled = false;
            string[] rf = { "Raktárkód:", "Név:", "Kapcsolattartó:", "Irányítószám:", "Város:", "Cím:", "Telefon:", "Megjegyzés:" };
            Label[] rl = new Label[8];
            TextBox[] rt = new TextBox[8];
            for (int i = 0; i < 8; i++)
            {
                rl[i] = Felirat(groupBox3, rf[i], 10, 28 + i * 30);
                rt[i] = Tesz(groupBox3, new TextBox(), 110, 25 + i * 30, 295, 20, null);
            }
            label23 = rl[0]; label22 = rl[1]; label21 = rl[2]; label20 = rl[3]; label19 = rl[4]; label18 = rl[5]; label29 = rl[6]; label30 = rl[7];
            text_b_sz_rkod = rt[0]; text_b_sz_rnev = rt[1]; text_b_sz_kapcsolat = rt[2]; text_b_sz_iranyito = rt[3];
            text_b_sz_varos = rt[4]; text_b_sz_cim = rt[5]; text_b_sz_tel = rt[6]; text_b_sz_comment = rt[7];
            button_biz_szerk_ment = Gomb(groupBox3, "Mentés", 110, 280, 140, 32, button_biz_szerk_ment_Click);
            button_biz_szerk_megse = Gomb(groupBox3, "Mégse", 265, 280, 140, 32, button_biz_szerk_megse_Click);
            // Ezt a jelölőt a program nem olvassa: rejtve marad.
            checkBox1 = Tesz(groupBox3, new CheckBox(), 10, 285, 90, 22, "");
            checkBox1.Visible = false;

            p = tabPage_szerk_vasarlok;
            groupBox12 = Tesz(p, new GroupBox(), 10, 10, 600, 60, "Keresés");
            label41 = Felirat(groupBox12, "Név:", 10, 28);
            textB_szv_search_nev = Tesz(groupBox12, new TextBox(), 50, 25, 250, 20, null);
            label32 = Felirat(groupBox12, "Kártyaszám:", 315, 28);
            textB_szv_search_card = Tesz(groupBox12, new TextBox(), 400, 25, 185, 20, null);
            textB_szv_search_nev.TextChanged += refresh_szv_vasarlok;
            textB_szv_search_card.TextChanged += refresh_szv_vasarlok;
            listV_szv_vasarlok = Lista(p, 10, 80, 600, 680, columnHeader4 = Oszlop("Név", 380), columnHeader5 = Oszlop("Kártyaszám", 190));
            listV_szv_vasarlok.MouseClick += listV_szv_vasarlok_MouseClick;
            listV_szv_vasarlok.ColumnClick += listV_szv_vasarlok_ColumnClick;
            label33 = Felirat(p, "Kattints egy vásárlóra a szerkesztéshez; a fejléccel rendezhetsz.", 630, 80);
            button9 = Gomb(p, "Kártyák lejáratának frissítése", 630, 110, 300, 35, button9_Click);
            button10 = Gomb(p, "Vásárlók átvétele az Energy adatbázisból", 630, 155, 300, 35, button10_Click_1);
            button11 = Gomb(p, "Kétszer felvett vásárlók összevonása", 630, 200, 300, 35, button11_Click);

            p = tabPage_szerk_aru;
            groupBox14 = Tesz(p, new GroupBox(), 10, 10, 500, 750, "Termékek (kattintás: szerkesztés)");
            lv_aruszerk = Lista(groupBox14, 10, 20, 480, 720, a = Oszlop("Név", 340), columnHeader6 = Oszlop("Ár", 110));
            lv_aruszerk.MultiSelect = true;
            lv_aruszerk.MouseClick += lv_aruszerk_MouseClick;
            groupBox4 = Tesz(p, new GroupBox(), 520, 10, 420, 380, "Termék adatai");
            string[] af = { "Árukód:", "Név:", "Ár (Ft):", "Súly (g):", "Minimum:", "Maximum:", "Db / doboz:" };
            Label[] al = new Label[7];
            TextBox[] at = new TextBox[7];
            for (int i = 0; i < 7; i++)
            {
                al[i] = Felirat(groupBox4, af[i], 10, 28 + i * 30);
                at[i] = Tesz(groupBox4, new TextBox(), 110, 25 + i * 30, 295, 20, null);
            }
            label28 = al[0]; label34 = al[1]; label35 = al[2]; label54 = al[3]; label36 = al[4]; label37 = al[5]; label58 = al[6];
            textBox_aru_szerk_kod = at[0]; textBox_aru_szerk_nev = at[1]; textBox_aru_szerk_price = at[2]; textBox_aru_szerk_suly = at[3];
            textBox_aru_szerk_min = at[4]; textBox_aru_szerk_max = at[5]; textBox_aru_szerk_doboz = at[6];
            label45 = Felirat(groupBox4, "Energy termék?", 10, 243);
            radio_arusz_igen = Radio(groupBox4, "Igen", 110, 240);
            radio_aruszerk_nem = Radio(groupBox4, "Nem", 200, 240);
            radio_arusz_igen.Width = radio_aruszerk_nem.Width = 80;
            button2 = Gomb(groupBox4, "Szín...", 110, 280, 140, 32, button2_Click);
            button1 = Gomb(groupBox4, "Mentés", 265, 280, 140, 32, button1_Click_1);
            button_aru_delete = Gomb(groupBox4, "Kijelöltek törlése", 265, 330, 140, 32, button_aru_delete_Click);

            p = tabPage_szerk_csomag;
            groupBox5 = Tesz(p, new GroupBox(), 10, 10, 400, 90, "Melyik hónap akciója?");
            label40 = Felirat(groupBox5, "Év:", 10, 28);
            comboB_akcio_ev = Tesz(groupBox5, Lenyilo(), 60, 25, 100, 21, null);
            label44 = Felirat(groupBox5, "Hónap:", 180, 28);
            comboB_akcio_honap = Tesz(groupBox5, Lenyilo(), 240, 25, 80, 21, null);
            comboB_akcio_honap.SelectedIndexChanged += comboB_akcio_honap_SelectedIndexChanged;
            checkBox_szerk_akc_bizomanyosar = Tesz(groupBox5, new CheckBox(), 10, 58, 300, 22, "Bizományosi akció (hónaptól független)");
            checkBox_szerk_akc_bizomanyosar.CheckedChanged += checkBox_szerk_akc_bizomanyosar_CheckedChanged;
            groupBox8 = Tesz(p, new GroupBox(), 10, 110, 400, 650, "Termékek (kattintás: az akcióba)");
            lV_szakc_aruk = Lista(groupBox8, 10, 20, 380, 620, columnHeader7 = Oszlop("Név", 260), chdarab = Oszlop("Ár", 95));
            lV_szakc_aruk.MouseClick += lV_szakc_aruk_MouseClick;
            groupBox6 = Tesz(p, new GroupBox(), 420, 10, 400, 300, "Az akció tartalma (kattintás: kivesz)");
            lV_szakc_tartalom = Lista(groupBox6, 10, 20, 380, 270, chnev = Oszlop("Tartalom", 355));
            lV_szakc_tartalom.MouseClick += lV_szakc_tartalom_MouseClick;
            groupBox7 = Tesz(p, new GroupBox(), 420, 320, 400, 150, "Az akció neve és ára");
            label46 = Felirat(groupBox7, "Név:", 10, 28);
            textB_szakc_nev = Tesz(groupBox7, new TextBox(), 70, 25, 315, 20, null);
            label47 = Felirat(groupBox7, "Ár (Ft):", 10, 58);
            textB_szakc_price = Tesz(groupBox7, new TextBox(), 70, 55, 150, 20, null);
            button5 = Gomb(groupBox7, "Szín...", 70, 95, 150, 32, button5_Click);
            button3 = Gomb(groupBox7, "Mentés", 235, 95, 150, 32, button3_Click);
            label50 = Felirat(p, "A hónap akciói és a bizományosi akciók (kattintás: szerkesztés):", 830, 10);
            lV_szakc_szerk = Lista(p, 830, 30, 420, 730, columnHeader21 = Oszlop("Név", 240));
            lV_szakc_szerk.Columns.Add("Ár", 80);
            lV_szakc_szerk.Columns.Add("Érvényes", 75);
            lV_szakc_szerk.MouseClick += lV_szakc_szerk_MouseClick;

            p = tabPage_szerk_koltsegek;
            groupBox29 = Tesz(p, new GroupBox(), 10, 10, 400, 500, "Árkorrekciós tételek (kattintás: szerkesztés)");
            listView_szerk_koltseg = Lista(groupBox29, 10, 20, 380, 470, columnHeader11 = Oszlop("Név", 280), columnHeader12 = Oszlop("+ / -", 70));
            listView_szerk_koltseg.MouseClick += listView_szerk_koltseg_MouseClick;
            groupBox28 = Tesz(p, new GroupBox(), 420, 10, 400, 200, "Tétel");
            label55 = Felirat(groupBox28, "Név:", 10, 28);
            textBox_szerk_koltseg_nev = Tesz(groupBox28, new TextBox(), 70, 25, 315, 20, null);
            label56 = Felirat(groupBox28, "Kód:", 10, 58);
            textBox_szerk_koltseg_kod = Tesz(groupBox28, new TextBox(), 70, 55, 150, 20, null);
            textBox_szerk_koltseg_kod.ReadOnly = true;
            radioButton_szerk_koltseg_poz = Radio(groupBox28, "Többletköltség (+)", 70, 85);
            radioButton_szerk_koltseg_neg = Radio(groupBox28, "Kedvezmény (-)", 70, 110);
            button_szerk_koltseg_ok = Gomb(groupBox28, "Mentés", 70, 150, 150, 32, button_szerk_koltseg_ok_Click);
            button_szerk_koltseg_megse = Gomb(groupBox28, "Mégse", 235, 150, 150, 32, button_szerk_koltseg_megse_Click);

            p = tabPage_szerk_login;
            groupBox20 = Tesz(p, new GroupBox(), 10, 10, 400, 500, "Felhasználók (kattintás: szerkesztés)");
            listView_szerk_login = Lista(groupBox20, 10, 20, 380, 470, columnHeader13 = Oszlop("Usernév", 220), columnHeader14 = Oszlop("Szint", 130));
            listView_szerk_login.MouseClick += listView_szerk_login_MouseClick;
            groupBox30 = Tesz(p, new GroupBox(), 420, 10, 420, 370, "Felhasználó adatai");
            string[] lf = { "Usernév:", "Jelszó:", "Jelszó újra:", "Teljes név:", "Szint:", "Irányítószám:", "Város:", "Cím:", "Telefon:" };
            Label[] ll = new Label[9];
            for (int i = 0; i < 9; i++) ll[i] = Felirat(groupBox30, lf[i], 10, 28 + i * 30);
            label57 = ll[0]; label59 = ll[1]; label60 = ll[2]; label61 = ll[3]; label62 = ll[4]; label63 = ll[5]; label64 = ll[6]; label65 = ll[7]; label66 = ll[8];
            textBox_szerk_login_usernev = Tesz(groupBox30, new TextBox(), 110, 25, 295, 20, null);
            textBox_szerk_login_pass1 = Tesz(groupBox30, new TextBox(), 110, 55, 295, 20, null);
            textBox_szerk_login_pass2 = Tesz(groupBox30, new TextBox(), 110, 85, 295, 20, null);
            textBox_szerk_login_pass1.PasswordChar = textBox_szerk_login_pass2.PasswordChar = '*';
            textBox_szerk_login_realnev = Tesz(groupBox30, new TextBox(), 110, 115, 295, 20, null);
            comboBox_szerk_login_level = Tesz(groupBox30, Lenyilo(), 110, 145, 150, 21, null);
            textBox_szerk_login_iranyito = Tesz(groupBox30, new TextBox(), 110, 175, 295, 20, null);
            textBox_szerk_login_varos = Tesz(groupBox30, new TextBox(), 110, 205, 295, 20, null);
            textBox_szerk_login_cim = Tesz(groupBox30, new TextBox(), 110, 235, 295, 20, null);
            textBox_szerk_login_telefon = Tesz(groupBox30, new TextBox(), 110, 265, 295, 20, null);
            button_szerk_login_ment = Gomb(groupBox30, "Mentés", 110, 310, 140, 32, button_szerk_login_ment_Click);
            button_szerk_login_megse = Gomb(groupBox30, "Mégse / új", 265, 310, 140, 32, button_szerk_login_megse_Click);

            p = tabPage_szerk_lejarat;
            label72 = Felirat(p, "Lejáratok (piros: 90, sárga: 180 napon belül; jobb gomb: törlés):", 10, 10);
            listView_szerk_lejarat_ido = Lista(p, 10, 30, 450, 730, columnHeader15 = Oszlop("Termék", 300), columnHeader16 = Oszlop("Lejárat", 120));
            listView_szerk_lejarat_ido.MouseDown += listView_szerk_lejarat_ido_MouseDown;
            groupBox9 = Tesz(p, new GroupBox(), 470, 10, 450, 750, "Új lejárat");
            listView_szerk_lejarat_nevek = Lista(groupBox9, 10, 20, 430, 600, columnHeader27 = Oszlop("Termék (kattintás: kiválaszt)", 300), columnHeader28 = Oszlop("Ár", 100));
            listView_szerk_lejarat_nevek.MouseDown += listView_szerk_lejarat_nevek_MouseDown;
            label73 = Felirat(groupBox9, "Termék:", 10, 633);
            label_lejarat_nev = Felirat(groupBox9, "", 80, 633);
            label74 = Felirat(groupBox9, "Lejárat:", 10, 663);
            dateTimePicker_szerk_lejarat = Tesz(groupBox9, new DateTimePicker(), 80, 660, 200, 20, null);
            button4 = Gomb(groupBox9, "Hozzáadás", 80, 700, 200, 32, button4_Click);

            p = tabPage_szerk_mozgasok;
            groupBox32 = Tesz(p, new GroupBox(), 10, 10, 1240, 60, "Szűrés");
            label70 = Felirat(groupBox32, "Típus:", 10, 28);
            comboBox_m_tipus = Tesz(groupBox32, Lenyilo(), 60, 25, 170, 21, null);
            label75 = Felirat(groupBox32, "Raktár:", 245, 28);
            comboBox_m_bizom = Tesz(groupBox32, Lenyilo(), 300, 25, 200, 21, null);
            label76 = Felirat(groupBox32, "Termék:", 515, 28);
            comboBox_m_csomag = Tesz(groupBox32, Lenyilo(), 575, 25, 260, 21, null);
            label77 = Felirat(groupBox32, "Vásárló:", 850, 28);
            textBox_m_vasarlo = Tesz(groupBox32, new TextBox(), 910, 25, 180, 20, null);
            button_mozgasok_mehet = Gomb(groupBox32, "Keresés", 1105, 20, 120, 30, button10_Click);
            listView_szerk_mozgasok = Lista(p, 10, 80, 700, 680, columnHeader22 = Oszlop("Típus", 140), columnHeader23 = Oszlop("Dátum", 170),
                columnHeader24 = Oszlop("Vásárló / raktár", 360));
            listView_szerk_mozgasok.ColumnClick += listView_szerk_mozgasok_ColumnClick;
            listView_szerk_mozgasok.MouseDown += listView_szerk_mozgasok_MouseDown;
            listView_szerk_mozgasok.MouseMove += listView_szerk_mozgasok_MouseMove;
            label78 = Felirat(p, "Név:", 725, 83);
            label_mozgasok_nev = Felirat(p, "-", 830, 83);
            label79 = Felirat(p, "Kártyaszám:", 725, 108);
            label_mozgasok_kartyaszam = Felirat(p, "-", 830, 108);
            label81 = Felirat(p, "Honnan:", 725, 133);
            label_mozgasok_raktarbol = Felirat(p, "-", 830, 133);
            label82 = Felirat(p, "Hova:", 725, 158);
            label_mozgasok_raktarba = Felirat(p, "-", 830, 158);
            richTextBox_mozgasok_comment = Tesz(p, new RichTextBox(), 725, 185, 525, 80, null);
            richTextBox_mozgasok_comment.ReadOnly = true;
            lv_szamlazando = Lista(p, 725, 275, 525, 485, columnHeader29 = Oszlop("Árukód", 100), columnHeader30 = Oszlop("Db", 60), columnHeader31 = Oszlop("Név", 340));

            p = tabPage_RendelésSzöveg;
            Felirat(p, "A rendelés eleje:", 10, 10);
            textBox_rendeleseleje = Tesz(p, new TextBox(), 10, 30, 700, 200, null);
            Felirat(p, "A rendelés vége:", 10, 240);
            textBox_rendelesvege = Tesz(p, new TextBox(), 10, 260, 700, 200, null);
            textBox_rendeleseleje.Multiline = textBox_rendelesvege.Multiline = true;
            button_saverendelesszoveg = Gomb(p, "Mentés", 10, 470, 150, 32, button_saverendelesszoveg_Click);

            // Posta vissza
            p = tabPage_posta_vissza;
            Felirat(p, "Keresés (név):", 10, 15);
            postaVissza_kereses_textbox = Tesz(p, new TextBox(), 110, 12, 300, 20, null);
            postaVissza_kereses_textbox.TextChanged += textBox1_TextChanged;
            groupBox24 = Tesz(p, new GroupBox(), 10, 45, 500, 735, "Elküldött csomagok (kattintás: kiválaszt)");
            postaVissza_elkuldottek_lv = Lista(groupBox24, 10, 20, 480, 705, ch_nev = Oszlop("Név", 250), columnHeader8 = Oszlop("Összeg", 110), columnHeader9 = Oszlop("Feladva", 95));
            postaVissza_elkuldottek_lv.MouseClick += postaVissza_elkuldottek_lv_MouseClick;
            groupBox25 = Tesz(p, new GroupBox(), 520, 45, 450, 560, "Kiválasztottak (kattintás: vissza)");
            postaVissza_kivalasztottak_lv = Lista(groupBox25, 10, 20, 430, 530, columnHeader10 = Oszlop("Név", 280));
            postaVissza_kivalasztottak_lv.Columns.Add("Összeg", 120);
            postaVissza_kivalasztottak_lv.MouseClick += postaVissza_kivalasztottak_lv_MouseClick;
            groupBox26 = Tesz(p, new GroupBox(), 520, 615, 450, 165, "A kiválasztottak");
            Felirat(groupBox26, "Összesen:", 10, 28);
            postaVissza_price_label = Tesz(groupBox26, new Label(), 110, 20, 200, 28, "");
            postaVissza_price_label.Font = new Font(Font.FontFamily, 14f, FontStyle.Bold);
            postaVissza_fizetve_button = Gomb(groupBox26, "Kifizették (Posta fizetve)", 10, 60, 430, 40, postaVissza_fizetve_button_Click);
            postaVissza_nemvettekat_button = Gomb(groupBox26, "Nem vették át (visszajött a polcra)", 10, 110, 430, 40, postaVissza_nemvettekat_button_Click);

            // Számlázás
            groupBox11 = Tesz(tabPage_szamlazas, new GroupBox(), 10, 10, 400, 130, "Számlázás");
            button6 = Gomb(groupBox11, "Havi számlázás...", 10, 25, 375, 40, button6_Click_1);
            button12 = Gomb(groupBox11, "Számlázó (új)...", 10, 75, 375, 40, button12_Click);

            // Rendelések
            p = tabPage_rendelesek;
            Felirat(p, "Bizományos:", 10, 13);
            comboBox_rendeles_bizomanyos = Tesz(p, Lenyilo(), 100, 10, 250, 21, null);
            comboBox_rendeles_bizomanyos.SelectedIndexChanged += comboBox_rendeles_bizomanyos_SelectedIndexChanged;
            button_rendeles_update = Gomb(p, "Frissítés a szerverről", 365, 5, 200, 30, button_rendeles_update_Click);
            Felirat(p, "Rendelések (több is kijelölhető):", 10, 45);
            listView_rendelesek = Lista(p, 10, 65, 350, 715, columnHeader25 = Oszlop("Dátum", 320));
            listView_rendelesek.MultiSelect = true;
            listView_rendelesek.MouseClick += listView_rendelesek_MouseClick;
            Felirat(p, "A kijelölt rendelések tartalma:", 375, 45);
            listView_rendeles_reszletek = Lista(p, 375, 65, 500, 715, columnHeader26 = Oszlop("Tétel", 470));
            button_rendeles_import = Gomb(p, "Betöltés a bizományosi kosárba", 890, 65, 300, 40, button_rendeles_import_Click);

            // Elszámolások
            groupBox16 = Tesz(tabPage_elszamolasok, new GroupBox(), 10, 10, 420, 170, "Bizományosi elszámolás nyomtatása");
            Felirat(groupBox16, "Bizományos:", 10, 28);
            cb_nyomtatas_bizlista = Tesz(groupBox16, Lenyilo(), 110, 25, 295, 21, null);
            Felirat(groupBox16, "Ettől:", 10, 58);
            dtp_nyomtatas_biz_tol = Tesz(groupBox16, new DateTimePicker(), 110, 55, 200, 20, null);
            Felirat(groupBox16, "Eddig:", 10, 88);
            dtp_nyomtatas_biz_ig = Tesz(groupBox16, new DateTimePicker(), 110, 85, 200, 20, null);
            nyomtat_biz = Gomb(groupBox16, "Nyomtatás", 110, 120, 200, 32, nyomtat_biz_Click);

            Controls.Add(tabControl_main);
            Controls.Add(toolStrip1);
            Controls.Add(menuStrip1);
            MainMenuStrip = menuStrip1;
            AutoScaleMode = AutoScaleMode.None;
            ClientSize = new Size(1280, 900);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Bolt";
            Load += User1_Load;
            Activated += User1_Activated;
            FormClosing += User1_FormClosing;
            // Minden vezérlő, oszlop és menüpont a mezője nevét kapja.
            foreach (FieldInfo f in typeof(User1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                object o = f.GetValue(this);
                if (o is Control && !(o is Form)) ((Control)o).Name = f.Name;
                else if (o is ToolStripItem) ((ToolStripItem)o).Name = f.Name;
                else if (o is ColumnHeader) ((ColumnHeader)o).Name = f.Name;
            }
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        static T Tesz<T>(Control hova, T c, int x, int y, int w, int h, string szoveg) where T : Control
        {
            c.Bounds = new Rectangle(x, y, w, h);
            if (szoveg != null) c.Text = szoveg;
            hova.Controls.Add(c);
            return c;
        }

        static Label Felirat(Control hova, string szoveg, int x, int y)
        {
            Label l = Tesz(hova, new Label(), x, y, 10, 13, szoveg);
            l.AutoSize = true;
            return l;
        }

        Button Gomb(Control hova, string szoveg, int x, int y, int w, int h, EventHandler katt)
        {
            Button b = Tesz(hova, new Button(), x, y, w, h, szoveg);
            b.Click += katt;
            return b;
        }

        static RadioButton Radio(Control hova, string szoveg, int x, int y)
        {
            return Tesz(hova, new RadioButton(), x, y, Math.Min(360, hova.Width - x - 10), 24, szoveg);
        }

        static ComboBox Lenyilo()
        {
            ComboBox c = new ComboBox();
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            return c;
        }

        /// <summary>Vásárló-keresőmező: gépelhető, a találatok lenyílnak.</summary>
        ComboBox Kereso(Control hova, int x, int y, int w)
        {
            ComboBox c = Tesz(hova, new ComboBox(), x, y, w, 21, null);
            c.SelectionChangeCommitted += comboBox_arumozgas_SelectionChangeCommitted;
            c.KeyUp += comboBox_arumozgas_KeyUp;
            c.KeyDown += comboBox_arumozgas_vasarlas_nev_KeyDown;
            return c;
        }

        static TabPage Lap(TabControl tc, string szoveg)
        {
            TabPage p = new TabPage(szoveg);
            p.UseVisualStyleBackColor = true;
            tc.TabPages.Add(p);
            return p;
        }

        static ColumnHeader Oszlop(string szoveg, int w)
        {
            ColumnHeader c = new ColumnHeader();
            c.Text = szoveg;
            c.Width = w;
            return c;
        }

        static ListView Lista(Control hova, int x, int y, int w, int h, params ColumnHeader[] oszlopok)
        {
            ListView lv = Tesz(hova, new ListView(), x, y, w, h, null);
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.HideSelection = false;
            lv.MultiSelect = false;
            lv.Columns.AddRange(oszlopok);
            return lv;
        }
    }
}
