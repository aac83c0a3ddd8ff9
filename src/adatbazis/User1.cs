/*
 * Acts as the program's main window. The constructor first looks for another running copy of the
 * same program. If it finds one, it brings that copy to the front and ends this process. On load,
 * the form runs the update steps and shows a login dialog. For non-Admin users it then hides
 * controls and removes tab pages, may warn about stock close to expiry, and resets the movement,
 * editing and printing pages. While the form runs, tab selection is gated by the user's type, and
 * switching tabs reloads the page being entered. Text search compares strings after
 * simplify_string removes accents, dots and spaces.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Net.Mail;
using System.Drawing.Printing;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
namespace adatbazis {
    public partial class User1 : Form {
    	//main
    	public LoginInfo user=null;
		public string mozgaskod=null;
		/// <summary>
		/// Created with the form and closed in User1_Load once the update steps have finished, just
		/// before the login dialog is shown.
		/// </summary>
		public Loading loading=new Loading();
		/// <summary>
		/// The database file name is relative, so it resolves against the process's working
		/// directory, not the executable's folder.
		/// </summary>
		public OleDbAdatbazis db=new OleDbAdatbazis("cucc.db");
		//szükséges listák
		Listak l=new Listak();
		public Arlista arl=new Arlista();
		public Kosar kosar=new Kosar();
		public Kosar polc=new Kosar();
		public Kosar display=new Kosar();
		public Mozgas mozgas=new Mozgas();
		ToolTip tip=new ToolTip();
		PenzValto pv=new PenzValto();
		/// <summary>
		/// Raised to true only while the Update object is being constructed in User1_Load, then
		/// lowered again.
		/// </summary>
		public bool noupdate=false;
		int sort=0;		
		public Vasarlo vasarlo_aktiv=new Vasarlo();
		string searchstr="";
		Raktar raktar_szerk=new Raktar();
		public Color ujarucolor=Color.Black;
		public bool aruszerk=false;
		string regikod="";
		string szempont_VasarloSorter = "nev";
		Process p=null;
		Csomag lejaratcsomag;
		public Csomag alapcsszerk;
		PrintDocument postadoc;
		PrintPosta printposta;
		int sor;
		string hova;
		Nyomtato nyomtato;
		Kosar k=new Kosar();
		Csomag cs=new Csomag();
		Color color=Color.Black;
		LoginInfo szerk_logininfo=new LoginInfo();
		string listView_szerk_mozgasok_Sortorder="tipus";
		Kosar total_rendeles=new Kosar();
		PrintPreviewDialog ppp=new PrintPreviewDialog();
		Mozgas mozgas_to_print=new Mozgas();
		PrintSzallito printSz=new PrintSzallito();
		PrintDocument doc=new PrintDocument();
		PageSetupDialog ps=new PageSetupDialog();
		PrintPreviewDialog pp=new PrintPreviewDialog();
		FontDialog fd=new FontDialog();
		Font nyf=new Font("Times New Roman",12f,FontStyle.Regular);
		ToolTip t=new ToolTip();
		/// <summary>
		/// Set once, when the form is constructed.
		/// </summary>
		DateTime lastrefreshed=DateTime.Now;
		System.ComponentModel.IContainer components=null;
		
        /// <summary>
        /// InitializeComponent must run first so the designer controls exist. Multitest then runs
        /// before the form is ever shown, so a second copy can end itself without opening a window.
        /// </summary>
        public User1() {
            InitializeComponent();
			Multitest();
			
        }
		
		/// <summary>
		/// Each process returned by MyApi.Tarsak is compared with this one by MyApi.Program. A
		/// match with a different Id means another copy is running. In that case its main window is
		/// brought forward and this process is killed. The method returns null on every path, and
		/// the constructor does not use the result.
		/// </summary>
		public static Process Multitest() 
        {
            Process currentProcess = Process.GetCurrentProcess();
            Process[] processes = MyApi.Tarsak(currentProcess);
            foreach (Process process in processes) 
            {
            	// Without the Id check the process would match itself and always kill itself.
            	// Reading the program file of a process that cannot be inspected throws, which
            	// would stop start-up here.
            	if (process.Id != currentProcess.Id) 
                    if (MyApi.Program(process) == MyApi.Program(currentProcess)) 
                    {
                        // Focus is handed to the running copy before this process ends, so the
                        // user is left looking at the existing window.
                        MyApi.SetForegroundWindow(process.MainWindowHandle);
                        currentProcess.Kill();
                    }
            }
            return null;
        }
		
		/// <summary>
		/// Replaces the table's primary key with a key of exactly one column, so any earlier
		/// multi-column key on the table is dropped.
		/// </summary>
		void SetPrimaryKeys(System.Data.DataTable table, System.Data.DataColumn column){
		    System.Data.DataColumn[] arrPrimaryKeys = new System.Data.DataColumn[1];
		    arrPrimaryKeys[0] = column;
		    table.PrimaryKey = arrPrimaryKeys;
		}
        /// <summary>
        /// The steps run in a fixed order: update program and data, close the loading screen, log
        /// in, restrict by user, alert, then reset the pages. The rest of the method reads user, so
        /// it must not run until the login has succeeded.
        /// </summary>
        void User1_Load(object sender, EventArgs e) {
        	p = Process.GetCurrentProcess();
        	noupdate=true;
			new Update();
			noupdate=false;
			
			new UpdateData(db).DoItAsServer();
			loading.Close();
			Login loginwindow=new Login(this);
			if(loginwindow.ShowDialog()==DialogResult.OK)
			{
				// Reached only on OK, where the dialog has set user. The title then shows the real
				// name and user type.
				this.Text=user.realnev+" bejelentkezve. ("+user.tipus+")";
			}else
			{
				// On cancel the form is disposed and the method returns at once. This skips the
				// user-based restrictions and page resets, which would otherwise read the
				// still-null user.
				this.Dispose();
				return;
			}
			
			
        	// The type check is exact and case-sensitive, so only the string "Admin" keeps every
        	// tab and control.
        	if(user.tipus!="Admin")
			{
				// The username is lower-cased before comparing, so any capitalization of the
				// listed names hides the address and postcode fields. One name is listed with both
				// accented and unaccented spellings, because lowering does not remove accents.
				if(user.usernev.ToLower()=="zsofi" || user.usernev.ToLower()=="zsófi" || user.usernev.ToLower()=="lili")
				{
					label10.Visible=false;
					label9.Visible=false;
					label69.Visible=false;
					label68.Visible=false;
					label67.Visible=false;
					comboBox_arumozgas_posta_cim.Visible=false;
					comboBox_arumozgas_vasarlas_cim.Visible=false;
					comboBox_arumozgas_posta_varos.Visible=false;
					comboBox_arumozgas_vasarlas_varos.Visible=false;
					comboBox_arumozgas_posta_iranyito.Visible=false;
					comboBox_arumozgas_vasarlas_iranyito.Visible=false;
					label11.Visible=false;
				}
	        	// This if has no braces, so it guards only the inventory group. The lines after it
	        	// apply to every non-Admin user.
	        	if(user.usernev.ToLower()!="géza")
					groupBox_leltar.Visible=false;
				groupBox_postava.Visible=false;
				groupBox_tartozasa.Visible=false;
				// Removed pages cannot be selected at all. The permission checks in
				// tabControl_main_Selecting therefore only matter for pages still present.
				tabControl_main.TabPages.Remove(tabPage_szerkesztes);
        		tabControl_main.TabPages.Remove(tabPage_szamlazas);
        		tabControl_main.TabPages.Remove(tabPage_elszamolasok);
        		
        		tabControl_arumozgas.TabPages.Remove(tabPage_feltoltes);
				tabControl_arumozgas.TabPages.Remove(tabPage_beszerzes);
				tabControl_arumozgas.TabPages.Remove(tabPage_hiany);
				tabControl_arumozgas.TabPages.Remove(tabPage_nyito);
				tabControl_arumozgas.TabPages.Remove(tabPage_visszaru);
				ToolStripMenuItem_testing.Visible = false;
				toolStripMenuItem3.Visible = false;
        	}

			
			// If a file named test.txt exists in the working directory, the expiry warning is
			// skipped.
			if(!File.Exists("test.txt"))
				Alerts();
			reset_all();
			this.BringToFront();
			this.Focus();
		}
		
		/// <summary>
		/// Collects the package name of every expiry record whose date falls within 90 days,
		/// including dates already past. All of them are shown in a single message box.
		/// </summary>
		public void Alerts()
		{
			List<Lejarat> list=new Lejarat().Getall(db);
			StringBuilder sb=new StringBuilder();
			foreach(Lejarat item in list)
			{
				// For example, a date 60 days ahead minus 90 days lies 30 days in the past, which
				// is earlier than now, so the item is listed. A date 120 days ahead gives 30 days
				// in the future, so it is not listed. DateTime.Parse uses the current culture and
				// throws on text it cannot read.
				if((DateTime.Parse(item.lejarat).AddDays(-90)<DateTime.Now))
					sb.Append(item.csomag.csomagnev+System.Environment.NewLine);
			}
			// The message box appears only when at least one item qualified.
			if(sb.Length!=0)
				MessageBox.Show("A következő termékekből van raktáron, melynek a szavatossága 90 napon belül lejár!\n\n"+sb.ToString());
		}
		
		/// <summary>
		/// Repaints the goods list whenever the window regains focus.
		/// </summary>
		void User1_Activated(object sender, EventArgs e)
		{
			listV_eladas_aruk.Refresh();
		}
		
		public bool DemandAdmin()
		{
			if(user.tipus=="Admin")
				return true;
			else return false;
		}
		
		/// <summary>
		/// Grants access to both "Admin" and "Vezető". As in DemandAdmin, the comparison is exact.
		/// </summary>
		public bool DemandMinVezeto()
		{
			if(user.tipus=="Admin" || user.tipus=="Vezető")
				return true;
			else return false;
		}
		
		/// <summary>
		/// Setting e.Cancel keeps the previously selected tab active after the message box closes.
		/// </summary>
		public void CancelTabPageChange(TabControlCancelEventArgs e)
		{
			MessageBox.Show("Ehhez nincsen jogosultságod!");
			e.Cancel=true;
		}
		
		/// <summary>
		/// The two checks are independent. The billing page needs Admin, and the editing page needs
		/// at least Vezető.
		/// </summary>
		void tabControl_main_Selecting(object sender, TabControlCancelEventArgs e)
		{
			if (e.TabPage.Equals(tabPage_szamlazas))
				if(!DemandAdmin())
					CancelTabPageChange(e);
			if (e.TabPage.Equals(tabPage_szerkesztes))
				if(!DemandMinVezeto())
					CancelTabPageChange(e);
		}
		
		private void reset_all()
		{
			reset_nyomtatas();
			reset_szerkesztes();
			reset_mozgas();
		}
		/// <summary>
		/// Both strings are passed through simplify_string before a substring test. For example,
		/// "Kávé Plusz" becomes "kaveplusz" and "kave p" becomes "kavep", so they match. An empty
		/// search simplifies to "", which every string contains, so an empty search matches
		/// everything.
		/// </summary>
		public bool advanced_mach(string full, string search){
      		string fuent = simplify_string(full);
      		string searchent = simplify_string(search);
      		if(fuent.Contains(searchent))
		      	return true;
      		else return false;
      	}
      	/// <summary>
      	/// Lower-casing comes first, so the replacement table only needs lower-case letters. For
      	/// example, "Ő" becomes "ő" and then "o".
      	/// </summary>
      	public string simplify_string(string str){
     		string temp=str;
      		temp=temp.ToLower();
      		List<string> eredeti=new List<string>();
			List<string>cserelendo=new List<string>();
			// Each string in eredeti pairs by index with the replacement in cserelendo, so both
			// lists must keep the same length and order. The last pair deletes dots and spaces, so
			// search text can differ in spacing and still match.
			eredeti.AddRange(new string[]{"áä","é","ííÍ","óöő","úüű",". "});
			cserelendo.AddRange(new string[]{"a","e","i","o","u",""});
			// Every character of eredeti[i] is replaced, one at a time, by the single replacement
			// at the same index. An empty replacement deletes the character.
			for(int i=0;i<eredeti.Count;i++){
					string egy=eredeti[i];
					for(int j=0;j<egy.Length;j++){
						char k=egy[j];
						temp=temp.Replace(k.ToString(),cserelendo[i]);
					}

			}
			return temp;
		}
		
		void toolStripButton1_Click_1(object sender, EventArgs e)
		{
			// The pics folder is created before the capture, presumably because the photo dialog
			// stores images there.
			if(!System.IO.Directory.Exists("pics"))
				System.IO.Directory.CreateDirectory("pics");
			// Captures the form as an image. The image is passed, with the user's real name, to
			// the Fenykep dialog, which is shown modally.
			Image kep=new Cap().CaptureFormToImage(this);
			Fenykep fenykep=new Fenykep(user.realnev,kep);
			fenykep.ShowDialog();
		}
		/// <summary>
		/// Entering a page reloads it, so it reflects changes made elsewhere. Each check is
		/// separate, and only the page being entered matches.
		/// </summary>
		private void tabControl_main_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl_main.SelectedTab.Equals(tabPage_arumozgas)) reset_mozgas();
			if (tabControl_main.SelectedTab.Equals(tabPage_szerkesztes)) reset_szerkesztes();
			if (tabControl_main.SelectedTab.Equals(tabPage_posta_vissza)) reset_posta_vissza();
			// The summary page has no reset method of its own. Its date-change handler is called
			// with the summary's date picker, which rebuilds the list for the date currently
			// selected.
			if (tabControl_main.SelectedTab.Equals(tabPage_osszesitok)) dateTimePicker1_ValueChanged(dateTimePicker_osszesito, EventArgs.Empty);
			if (tabControl_main.SelectedTab.Equals(tabPage_rendelesek)) reset_rendelesek();
		}
		
		/// <summary>
		/// Designer controls follow. InitializeComponent creates them, sets their properties and
		/// lays them out, and their names are those given in the designer.
		/// </summary>
		ToolStrip toolStrip1;
		MenuStrip menuStrip1;
		TabControl tabControl_main;
		TabPage tabPage_arumozgas;
		Label label1;
		Label label3;
		Label label2;
		NumericUpDown numericUpDown_mennyi;
		Label labelv;
		Label label4;
		Label label_eladas_total;
		Button button_eladas_fizetve;
		Label label5;
		Button button_eladas_visszajaro;
		ToolStripMenuItem toolStripMenuItem1;
		ToolStripMenuItem dbnumberreset;
		Label label6;
		TabControl tabControl_arumozgas;
		TabPage tabPage_vasarlas;
		TabPage tabPage_postakuldes;
		TabPage tabPage_bizomanyo;
		Label label7;
		Label label8;
		Label label11;
		Label label10;
		Label label9;
		DateTimePicker dateTimePick_eladas_biz;
		Label label12;
		ComboBox comboBox_eladas_biz;
		GroupBox groupBox1;
		RadioButton radioB_Fizet;
		RadioButton radioB_visz;
		Label label13;
		RadioButton radioB_visszaru;
		Label label14;
		Label label15;
		TabPage tabPage_osszesitok;
		TabPage tabPage_szerkesztes;
		TabControl tabControl1;
		TabPage tabPage_szerk_biz;
		TabPage tabPage_szerk_vasarlok;
		TabPage tabPage_szerk_aru;
		TabPage tabPage_szerk_csomag;
		Label label23;
		Label label22;
		Label label21;
		Label label20;
		Label label19;
		Label label18;
		Label label17;
		Label label16;
		TextBox text_b_sz_comment;
		TextBox text_b_sz_tel;
		TextBox text_b_sz_cim;
		TextBox text_b_sz_varos;
		TextBox text_b_sz_iranyito;
		TextBox text_b_sz_kapcsolat;
		TextBox text_b_sz_rnev;
		TextBox text_b_sz_rkod;
		GroupBox groupBox2;
		Label label25;
		Label label24;
		ComboBox comboBox_biz_szerk;
		Button button_biz_szerkuj;
		Button button_biz_szerk_ment;
		GroupBox groupBox3;
		Button button_biz_szerk_megse;
		CheckBox checkBox1;
		Label label27;
		Label label26;
		GroupBox groupBox4;
		TextBox textBox_aru_szerk_nev;
		TextBox textBox_aru_szerk_kod;
		Button button1;
		TextBox textBox_aru_szerk_price;
		Label label28;
		GroupBox groupBox5;
		ComboBox comboB_akcio_honap;
		Label label30;
		ComboBox comboB_akcio_ev;
		Label label29;
		GroupBox groupBox7;
		TextBox textB_szakc_nev;
		GroupBox groupBox6;
		ListView lV_szakc_tartalom;
		ColumnHeader chnev;
		ColumnHeader chdarab;
		GroupBox groupBox8;
		ListView lV_szakc_aruk;
		ListView lV_szakc_szerk;
		Button button2;
		ListView listV_eladas_aruk;
		ListView listV_eladas_kosar;
		ListView listV_eladas_mozgasok;
		ColumnHeader columnHeader1;
		ColumnHeader columnHeader2;
		ColumnHeader columnHeader3;
		ListView listV_szv_vasarlok;
		GroupBox groupBox12;
		ColumnHeader columnHeader4;
		ColumnHeader columnHeader5;
		ListView lv_aruszerk;
		GroupBox groupBox14;
		GroupBox groupBox16;
		Label label34;
		Label label33;
		ComboBox cb_nyomtatas_bizlista;
		DateTimePicker dtp_nyomtatas_biz_ig;
		DateTimePicker dtp_nyomtatas_biz_tol;
		Button nyomtat_napi;
		Button nyomtat_biz;
		Label nyomtatas_helplabel;
		GroupBox groupBox17;
		ColumnHeader a;
		ColumnHeader columnHeader6;
		ColumnHeader columnHeader7;
		TextBox textB_szv_search_card;
		TextBox textB_szv_search_nev;
		TextBox textB_szakc_price;
		Label label41;
		Label label32;
		Button button3;
		Button button5;
		GroupBox groupBox_leltar;
		DateTimePicker dtp_leltar_ig;
		Button nyomtat_leltar;
		Label label43;
		TabPage tabPage_beszerzes;
		RadioButton radio_aruszerk_nem;
		Label label45;
		RadioButton radio_arusz_igen;
		GroupBox groupBox19;
		ComboBox comboBox_source;
		TabPage tabPage_feltoltes;
		TabPage tabPage_szolgalat;
		GroupBox groupBox21;
		RadioButton radio_feltolt_rev;
		RadioButton radio_feltolt_normal;
		Button button_font;
		TabPage tabPage_hiany;
		GroupBox groupBox22;
		RadioButton rb_hiany_szekreny;
		RadioButton rb_hiany_pult;
		GroupBox groupBox23;
		CheckBox checkBox_print_allblack;
		TabPage tabPage_posta_vissza;
		TabPage tabPage_szamlazas;
		GroupBox groupBox11;
		Button button6;
		ListView postaVissza_elkuldottek_lv;
		GroupBox groupBox25;
		GroupBox groupBox24;
		Label label47;
		TextBox postaVissza_kereses_textbox;
		TabPage tabPage_nyito;
		TabPage tabPage_visszaru;
		Label label49;
		Label label48;
		ComboBox comboBox_nyito_raktarak;
		GroupBox groupBox26;
		Button button8;
		ListView postaVissza_kivalasztottak_lv;
		Label label50;
		Label postaVissza_price_label;
		Button postaVissza_nemvettekat_button;
		Button postaVissza_fizetve_button;
		ColumnHeader ch_nev;
		ColumnHeader columnHeader8;
		ColumnHeader columnHeader9;
		ColumnHeader columnHeader10;
		Label label51;
		TextBox mozgas_comment_textbox;
		Label label52;
		ComboBox eladas_arlista_sorter_comboBox;
		GroupBox groupBox27;
		CheckBox nyomtatas_csakEnergy_checkBox;
		Label nyomtatas_fontminta_label;
		Label label53;
		ComboBox nyomtatas_arlista_sorter_comboBox;
		Label label54;
		TextBox textBox_aru_szerk_suly;
		TabPage tabPage_szerk_koltsegek;
		GroupBox groupBox29;
		ListView listView_szerk_koltseg;
		GroupBox groupBox28;
		TextBox textBox_szerk_koltseg_nev;
		Label label55;
		RadioButton radioButton_szerk_koltseg_poz;
		RadioButton radioButton_szerk_koltseg_neg;
		Button button_szerk_koltseg_megse;
		Button button_szerk_koltseg_ok;
		ColumnHeader columnHeader11;
		ColumnHeader columnHeader12;
		TextBox textBox_szerk_koltseg_kod;
		Label label56;
		Label label58;
		Label suly_label;
		TabPage tabPage_szerk_login;
		GroupBox groupBox30;
		GroupBox groupBox20;
		ListView listView_szerk_login;
		ColumnHeader columnHeader13;
		ColumnHeader columnHeader14;
		TextBox textBox_szerk_login_varos;
		TextBox textBox_szerk_login_cim;
		TextBox textBox_szerk_login_telefon;
		TextBox textBox_szerk_login_pass1;
		TextBox textBox_szerk_login_pass2;
		TextBox textBox_szerk_login_realnev;
		TextBox textBox_szerk_login_iranyito;
		TextBox textBox_szerk_login_usernev;
		Label label66;
		Label label65;
		Label label64;
		Label label63;
		Label label62;
		Label label61;
		Label label60;
		Label label59;
		Label label57;
		Button button_szerk_login_ment;
		ComboBox comboBox_szerk_login_level;
		Button button_szerk_login_megse;
		CheckBox checkBox_szerk_akc_bizomanyosar;
		ComboBox comboBox_arumozgas_vasarlas_nev;
		ComboBox comboBox_arumozgas_vasarlas_kartya;
		ComboBox comboBox_arumozgas_vasarlas_cim;
		ComboBox comboBox_arumozgas_vasarlas_varos;
		ComboBox comboBox_arumozgas_vasarlas_iranyito;
		Label label67;
		Label label68;
		Label label69;
		ComboBox comboBox_arumozgas_vasarlas_comment;
		ComboBox comboBox_arumozgas_posta_cim;
		ComboBox comboBox_arumozgas_posta_varos;
		ComboBox comboBox_arumozgas_posta_iranyito;
		ComboBox comboBox_arumozgas_posta_comment;
		ComboBox comboBox_arumozgas_posta_kartya;
		ComboBox comboBox_arumozgas_posta_nev;
		ToolStripMenuItem sajátÁrusorrendKészítésToolStripMenuItem;
		Label label31;
		TabPage tabPage_szerk_lejarat;
		ListView listView_szerk_lejarat_ido;
		ColumnHeader columnHeader15;
		ColumnHeader columnHeader16;
		GroupBox groupBox9;
		ListView listView_szerk_lejarat_nevek;
		Label label35;
		DateTimePicker dateTimePicker_szerk_lejarat;
		Button button4;
		Label label_lejarat_nev;
		Label label37;
		Label label36;
		TextBox textBox_aru_szerk_max;
		TextBox textBox_aru_szerk_min;
		GroupBox groupBox10;
		ListView listView_osszesito;
		ColumnHeader columnHeader17;
		ColumnHeader columnHeader18;
		ColumnHeader columnHeader19;
		ColumnHeader columnHeader20;
		DateTimePicker dateTimePicker_osszesito;
		Label label38;
		TextBox textBox_aru_szerk_doboz;
		ToolStripMenuItem ToolStripMenuItem_testing;
		ToolStripMenuItem toolStripMenuItem3;
		ToolStripMenuItem toolStripMenuItem2;
		ColumnHeader columnHeader21;
		GroupBox groupBox_postava;
		Button button_posta_vissza_attekintes;
		GroupBox groupBox_tartozasa;
		Button button_tartozas;
		NumericUpDown numericUpDown_suly;
		Button button7;
		ToolStripMenuItem webToolStripMenuItem;
		Label label39;
		Label label_ervenyes1;
		Label label_ervenyes2;
		Label label42;
		Button button9;
		TabPage tabPage_szerk_mozgasok;
		ListView listView_szerk_mozgasok;
		GroupBox groupBox32;
		ComboBox comboBox_m_tipus;
		Label label46;
		ComboBox comboBox_m_bizom;
		Label label44;
		ComboBox comboBox_m_csomag;
		Label label40;
		TextBox textBox_m_vasarlo;
		Label label70;
		ColumnHeader columnHeader22;
		ColumnHeader columnHeader23;
		ColumnHeader columnHeader24;
		GroupBox groupBox33;
		Label label71;
		ComboBox comboBox_homeclub;
		Button button_lejaratnyomtatas;
		TabPage tabPage_rendelesek;
		TabPage tabPage_elszamolasok;
		Button button_rendeles_import;
		ComboBox comboBox_rendeles_bizomanyos;
		Label label73;
		Label label72;
		ListView listView_rendelesek;
		ColumnHeader columnHeader25;
		Label label74;
		ListView listView_rendeles_reszletek;
		ColumnHeader columnHeader26;
		ColumnHeader columnHeader27;
		ColumnHeader columnHeader28;
		Button button10;
		ToolStripMenuItem getrealToolStripMenuItem;
		Button button_rendeles_update;
		CheckBox Checkbox_allproduct;
		ToolStripMenuItem euroÁrfolyamBeállításToolStripMenuItem;
		Button button11;
		TabPage tabPage_RendelésSzöveg;
		Button button_saverendelesszoveg;
		TextBox textBox_rendelesvege;
		Label label76;
		TextBox textBox_rendeleseleje;
		Label label75;
		Button button_mozgasok_mehet;
		ListView lv_szamlazando;
		ColumnHeader columnHeader29;
		ColumnHeader columnHeader30;
		ColumnHeader columnHeader31;
		Label label_mozgasok_nev;
		Label label_mozgasok_kartyaszam;
		Label label78;
		Label label77;
		Label label_mozgasok_raktarbol;
		Label label_mozgasok_raktarba;
		Label label81;
		Label label82;
		Label label79;
		RichTextBox richTextBox_mozgasok_comment;
		Button button12;
		Button button_aru_delete;
		ToolStripButton toolStripButton1;
		ToolStripMenuItem notesToolStripMenuItem;
		CheckBox checkBox_leltar_time;
    }
}
