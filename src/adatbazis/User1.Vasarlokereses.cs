/*
 * Records stock movements of several kinds from the form, and drives the customer lookup combo
 * boxes that are paired across the vasarlas and postakuldes tabs. Each movement method reloads the
 * movement for mozgaskod, copies in kosar, user and the comment text, stamps the times, sets fixed
 * source and target codes, saves through db and calls reset_mozgas. button1_Click picks the method
 * from the selected tab and then calls db.UpdateAllWT. For lookups, KeyDown remembers the typed
 * text, KeyUp searches the vasarlo or posta table and lists Vasarlo matches behind a first item
 * holding the typed text, and SelectionChangeCommitted either adopts a listed customer or opens
 * VasarloEdit. FillSearchValues mirrors vasarlo_aktiv into both tabs, and the remaining methods
 * refresh the editing tabs, expiration entries and warehouse editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
namespace adatbazis
{
	partial class User1
	{



		/// <summary>
		/// Every movement method here sets vasarlo.kod to "-1" instead of a real customer. datum is
		/// always overwritten, while valosdatum keeps any loaded value and is filled with the
		/// current time only when null or empty.
		/// </summary>
		public void szolgalat()
		{
			// The movement starts from whatever Load returns for mozgaskod, so any field not
			// assigned below keeps its loaded value.
			mozgas = new Mozgas().Load(db, mozgaskod);
			mozgas.kosar = kosar;
			mozgas.creator = user;
			mozgas.vasarlo.kod = "-1";
			mozgas.datum = DateTime.Now.ToString();
			if (mozgas.valosdatum == null || mozgas.valosdatum =="") mozgas.valosdatum = DateTime.Now.ToString();
			mozgas.tipus = "Szolgálat";
			mozgas.raktarbol = "3041";
			mozgas.raktarba = "30498";
			mozgas.comment = mozgas_comment_textbox.Text;
			mozgas.Save(db);
			// reset_mozgas runs only after Save, so the form is cleared once the movement has been
			// written.
			reset_mozgas();
		}


		/// <summary>
		/// Needs one of the two radio buttons checked. With neither checked it only shows a message
		/// and nothing is saved.
		/// </summary>
		public void hiany()
		{


			if (!rb_hiany_pult.Checked && !rb_hiany_szekreny.Checked)
			{

				MessageBox.Show("Hol van a hiány?" + Environment.NewLine + "Válassz!");

			}

			else
			{
				mozgas = new Mozgas().Load(db, mozgaskod);
				mozgas.kosar = kosar;
				mozgas.creator = user;
				mozgas.vasarlo.kod = "-1";
				mozgas.datum = DateTime.Now.ToString();
				if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
				mozgas.tipus = "Hiány";

				// The outer check guarantees one button is checked, so the else branch covers
				// rb_hiany_szekreny. The target code is the same for both.
				if (rb_hiany_pult.Checked) mozgas.raktarbol = "3041";
				else mozgas.raktarbol = "3040";


				mozgas.raktarba = "30499";
				mozgas.comment = mozgas_comment_textbox.Text;
				mozgas.Save(db);
				reset_mozgas();
			}
		}






		/// <summary>
		/// Same sequence as szolgalat, with type "Visszáru pestre", source 3041 and target 3000.
		/// </summary>
		public void visszaru()
		{
			mozgas = new Mozgas().Load(db, mozgaskod);
			mozgas.kosar = kosar;
			mozgas.creator = user;
			mozgas.vasarlo.kod = "-1";
			mozgas.datum = DateTime.Now.ToString();
			if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
			mozgas.tipus = "Visszáru pestre";
			mozgas.raktarbol = "3041";
			mozgas.raktarba = "3000";
			mozgas.comment = mozgas_comment_textbox.Text;
			mozgas.Save(db);
			reset_mozgas();
		}


		/// <summary>
		/// Needs a warehouse selected in comboBox_nyito_raktarak. Otherwise it only shows a
		/// message.
		/// </summary>
		public void nyito()
		{
			if (comboBox_nyito_raktarak.SelectedItem == null)
			{
				MessageBox.Show("Válassz Bizományost!");
			}
			else
			{
				mozgas = new Mozgas().Load(db, mozgaskod);
				mozgas.kosar = kosar;
				mozgas.creator = user;
				mozgas.vasarlo.kod = "-1";
				// datum is pushed back 1000 years, so this movement is dated before any movement
				// stamped with the current time. valosdatum still gets the current time when
				// empty.
				mozgas.datum = (DateTime.Now.AddYears(-1000)).ToString();
				if (mozgas.valosdatum == null || mozgas.valosdatum == "") mozgas.valosdatum = DateTime.Now.ToString();
				mozgas.tipus = "Nyitó készlet";
				// Selecting raktarkod "3000" gives a 3000 to 3001 movement. Any other selection
				// gives 3001 to the selected code; for example, choosing code 3041 gives 3001 to
				// 3041.
				if (((Raktar)comboBox_nyito_raktarak.SelectedItem).raktarkod == "3000")
				{
					mozgas.raktarbol = "3000";
					mozgas.raktarba = "3001";
				}
				else
				{
					mozgas.raktarbol = "3001";
					mozgas.raktarba = ((Raktar)comboBox_nyito_raktarak.SelectedItem).raktarkod;
				}
				mozgas.comment = mozgas_comment_textbox.Text;
				mozgas.Save(db);
				reset_mozgas();
			}
		}


		/// <summary>
		/// Read-only movements are not deleted. reset_mozgas runs in both branches.
		/// </summary>
		private void button_torol_Click(object sender, EventArgs e)
		{
			if (mozgas.ReadOnly())
			{
				MessageBox.Show("Ez a mozgás nem törölhető!");
			}
			else mozgas.Delete(db);
			reset_mozgas();
		}


		/// <summary>
		/// Each check is a separate if, and only one tab can be selected, so at most one method
		/// runs. UpdateAllWT runs even when a method stopped at a validation message.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_vasarlas)) vasarlas();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_postakuldes)) posta();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_bizomanyo)) biz();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_beszerzes)) beszerzes();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_feltoltes)) feltoltes();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_szolgalat)) szolgalat();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_hiany)) hiany();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_visszaru)) visszaru();
			if (tabControl_arumozgas.SelectedTab.Equals(tabPage_nyito)) nyito();

			db.UpdateAllWT();
		}


		/// <summary>
		/// Replaces vasarlo_aktiv with an empty Vasarlo and clears the text, items and color of the
		/// lookup boxes. Only controls whose exact runtime type matches
		/// comboBox_arumozgas_vasarlas_nev are touched; the expiration labels are left alone.
		/// </summary>
		public void comboBox_arumozgas_reset()
		{
			vasarlo_aktiv = new Vasarlo();
			foreach(Control c in tabPage_vasarlas.Controls)
			{
				if(c.GetType()==comboBox_arumozgas_vasarlas_nev.GetType())
				{
					((ComboBox)c).BackColor = Color.White;
					((ComboBox)c).Text = "";
					((ComboBox)c).Items.Clear();
				}
			}
			foreach(Control c in tabPage_postakuldes.Controls)
			{
				if(c.GetType()==comboBox_arumozgas_vasarlas_nev.GetType())
				{
					((ComboBox)c).BackColor = Color.White;
					((ComboBox)c).Text = "";
					((ComboBox)c).Items.Clear();
				}
			}
		}


		/// <summary>
		/// Accepts letters, the top-row digits, the keypad digits, Backspace and the OEM
		/// punctuation keys. Only these keys trigger a search. Arrows, Enter and modifier keys do
		/// not.
		/// </summary>
		public bool AllowedKey(KeyEventArgs e)
		{
			if (e == null) return false;
			if (e.KeyCode >= Keys.A && e.KeyCode <= Keys.Z) return true;
			if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) return true;
			if (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) return true;
			if (e.KeyCode == Keys.Back || e.KeyCode == Keys.OemPeriod || e.KeyCode == Keys.OemBackslash || e.KeyCode == Keys.OemQuotes || e.KeyCode == Keys.OemCloseBrackets || e.KeyCode == Keys.OemPipe || e.KeyCode == Keys.OemSemicolon || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.Oemplus || e.KeyCode == Keys.OemOpenBrackets || e.KeyCode == Keys.OemQuestion) return true;
			if (e.KeyCode==Keys.Oemtilde) return true;
			return false;
		}


		/// <summary>
		/// Maps a lookup box to the column it searches. Either box of a pair matches through Parja,
		/// so both tabs search the same column. Unknown boxes give "". The cast requires sender to
		/// be a ComboBox.
		/// </summary>
		public string SearchField(object sender)
		{
			if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_cim) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_cim))) return "cim";
			if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_varos) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_varos))) return "varos";
			if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_iranyito) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_iranyito))) return "iranyitoszam";
			if (((ComboBox)sender).Equals(comboBox_arumozgas_vasarlas_comment) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_vasarlas_comment))) return "comment";
			if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_nev) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_nev))) return "nev";
			if (((ComboBox)sender).Equals(comboBox_arumozgas_vasarlas_kartya) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_vasarlas_kartya))) return "kartyaszam";
			return "";
		}


		/// <summary>
		/// Pairs each posta box with its vasarlas counterpart in both directions, six pairs in all.
		/// Any other box returns null.
		/// </summary>
		public ComboBox Parja(ComboBox c)
		{
			if (c.Equals(comboBox_arumozgas_posta_cim)) return comboBox_arumozgas_vasarlas_cim;
			if (c.Equals(comboBox_arumozgas_vasarlas_cim)) return comboBox_arumozgas_posta_cim;
			if (c.Equals(comboBox_arumozgas_posta_varos)) return comboBox_arumozgas_vasarlas_varos;
			if (c.Equals(comboBox_arumozgas_vasarlas_varos)) return comboBox_arumozgas_posta_varos;
			if (c.Equals(comboBox_arumozgas_posta_iranyito)) return comboBox_arumozgas_vasarlas_iranyito;
			if (c.Equals(comboBox_arumozgas_vasarlas_iranyito)) return comboBox_arumozgas_posta_iranyito;
			if (c.Equals(comboBox_arumozgas_posta_comment)) return comboBox_arumozgas_vasarlas_comment;
			if (c.Equals(comboBox_arumozgas_vasarlas_comment)) return comboBox_arumozgas_posta_comment;
			if (c.Equals(comboBox_arumozgas_posta_nev)) return comboBox_arumozgas_vasarlas_nev;
			if (c.Equals(comboBox_arumozgas_vasarlas_nev)) return comboBox_arumozgas_posta_nev;
			if (c.Equals(comboBox_arumozgas_posta_kartya)) return comboBox_arumozgas_vasarlas_kartya;
			if (c.Equals(comboBox_arumozgas_vasarlas_kartya)) return comboBox_arumozgas_posta_kartya;
			return null;
		}


		/// <summary>
		/// Writes each field of vasarlo_aktiv into both boxes of its pair, so the two tabs always
		/// show the same customer.
		/// </summary>
		public void FillSearchValues()
		{
			comboBox_arumozgas_vasarlas_cim.Text = comboBox_arumozgas_posta_cim.Text = vasarlo_aktiv.posta.cim;
			comboBox_arumozgas_vasarlas_varos.Text = comboBox_arumozgas_posta_varos.Text = vasarlo_aktiv.posta.varos;
			comboBox_arumozgas_vasarlas_iranyito.Text = comboBox_arumozgas_posta_iranyito.Text = vasarlo_aktiv.posta.iranyitoszam;
			comboBox_arumozgas_posta_comment.Text = comboBox_arumozgas_vasarlas_comment.Text = vasarlo_aktiv.comment;
			comboBox_arumozgas_vasarlas_nev.Text = comboBox_arumozgas_posta_nev.Text = vasarlo_aktiv.nev;
			comboBox_arumozgas_posta_kartya.Text = comboBox_arumozgas_vasarlas_kartya.Text = vasarlo_aktiv.kartyaszam;
			if (vasarlo_aktiv.kartyaszam != "")
			{
				try
				{
					// The card number is trimmed and converted to int and back, so leading zeros
					// and spaces are dropped; for example, " 00123 " is looked up as "123".
					string s = db.GetExpiration(Convert.ToInt32(vasarlo_aktiv.kartyaszam.Trim()).ToString());
					// Expects the first four characters to be the year and the rest the month. The
					// label shows year, month and DaysInMonth for that month, followed by "-ig".
					label_ervenyes1.Text = label_ervenyes2.Text = s.Substring(0, 4) + ". " + s.Substring(4) + ". " + DateTime.DaysInMonth(Convert.ToInt32(s.Substring(0, 4)), Convert.ToInt32(s.Substring(4))).ToString() + ". -ig";
				}
				catch (Exception)
				{
					// Any failure, such as a non-numeric card number, a short or null result, or
					// an invalid month, blanks both labels.
					label_ervenyes1.Text = label_ervenyes2.Text = "";
				}

			}
			else
			{
				label_ervenyes1.Text = label_ervenyes2.Text = "";
			}
			// An empty kod paints every lookup box white; any other kod paints them aquamarine.
			if (vasarlo_aktiv.kod == "") SetVasarlasColor(Color.White);
			else SetVasarlasColor(Color.Aquamarine);

		}

		/// <summary>
		/// Colors every control whose exact type is ComboBox on both tabs.
		/// </summary>
		public void SetVasarlasColor(Color c)
		{

			foreach (Control a in tabPage_vasarlas.Controls) if (a.GetType() == typeof(ComboBox)) a.BackColor = c;
			foreach (Control a in tabPage_postakuldes.Controls) if (a.GetType() == typeof(ComboBox)) a.BackColor = c;
		}


		/// <summary>
		/// Upper-cases the first character of each space-separated word and leaves the rest
		/// unchanged; for example, "ab cd" becomes "Ab Cd". Empty pieces from repeated spaces are
		/// kept, so the spacing is preserved.
		/// </summary>
		public void Nagybetu(ComboBox c)
		{
			StringBuilder s = new StringBuilder();
			string[] szavak = c.Text.Split(' ');
			for(int i=0;i<szavak.Length;i++)
			{
				string szo=szavak[i];
				if (szo.Length > 0) s.Append(szo.Substring(0, 1).ToUpper());
				if (szo.Length > 1) s.Append(szo.Substring(1, szo.Length - 1));
				if (i != szavak.Length - 1) s.Append(" ");
			}
			c.Text = s.ToString();
		}


		/// <summary>
		/// Requires a selected item and a box that has a pair. It copies the item's text into both
		/// boxes and marks both orange.
		/// </summary>
		public void EditField(object sender)
		{
			((ComboBox)sender).Text = Parja((ComboBox)sender).Text = ((ComboBox)sender).SelectedItem.ToString();
			((ComboBox)sender).BackColor = Parja((ComboBox)sender).BackColor = Color.Orange;
		}



		/// <summary>
		/// Index 0 is always the typed-text item, and the first block guarantees the box has one
		/// and something is selected before the index is read.
		/// </summary>
		private void comboBox_arumozgas_SelectionChangeCommitted(object sender, EventArgs e)
		{
			if (((ComboBox)sender).Items.Count == 0)
			{
				((ComboBox)sender).Items.Add(((ComboBox)sender).Text);
				((ComboBox)sender).SelectedIndex = 0;
				((ComboBox)sender).DroppedDown = false;
			}
			else if (((ComboBox)sender).SelectedItem == null)
			{
					((ComboBox)sender).SelectedIndex = 0;
					((ComboBox)sender).DroppedDown = false;
			}

			// Any index other than 0 is a Vasarlo added by the KeyUp search, so it becomes the
			// active customer.
			if (((ComboBox)sender).SelectedIndex != 0)
			{
				vasarlo_aktiv = (Vasarlo)((ComboBox)sender).SelectedItem;
				FillSearchValues();
			}
			else
			{
				// KeyUp sets Tag to true after an allowed key, so the edit dialog opens only when
				// the user has typed since the last commit. Tag is already null on this early
				// return.
				if (((ComboBox)sender).Tag == null) return;

				// Prefills a new customer with the typed text in the field that this box searches.
				Vasarlo va = new Vasarlo();
				if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_cim) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_cim))) va.posta.cim = ((ComboBox)sender).Text;
				if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_varos) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_varos))) va.posta.varos = ((ComboBox)sender).Text;
				if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_iranyito) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_iranyito))) va.posta.iranyitoszam = ((ComboBox)sender).Text;
				if (((ComboBox)sender).Equals(comboBox_arumozgas_vasarlas_comment) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_vasarlas_comment))) va.comment = ((ComboBox)sender).Text;
				if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_nev) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_nev))) va.nev = ((ComboBox)sender).Text;
				if (((ComboBox)sender).Equals(comboBox_arumozgas_vasarlas_kartya) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_vasarlas_kartya))) va.kartyaszam = ((ComboBox)sender).Text;
				VasarloEdit v = new VasarloEdit(db, va);
				// OK takes the customer from the dialog's Tag; any other result leaves an empty
				// Vasarlo. The dialog is disposed only after Tag is read.
				if (v.ShowDialog() == DialogResult.OK) vasarlo_aktiv = (Vasarlo)v.Tag;
				else vasarlo_aktiv = new Vasarlo();
				v.Dispose();
				FillSearchValues();

			}
			((ComboBox)sender).Tag = null;
		}

		/// <summary>
		/// Stores the text before the key takes effect. KeyUp puts it back on Enter, so the text
		/// committed is what was typed before Enter.
		/// </summary>
		private void comboBox_arumozgas_vasarlas_nev_KeyDown(object sender, KeyEventArgs e)
		{
			searchstr = ((ComboBox)sender).Text;
		}

		/// <summary>
		/// The caret position is saved first and restored at the end, because clearing and adding
		/// items and Nagybetu all rewrite Text.
		/// </summary>
		private void comboBox_arumozgas_KeyUp(object sender, KeyEventArgs e)
		{
			int i = ((ComboBox)sender).SelectionStart;

			if (e.KeyCode == Keys.Return)
			{
				((ComboBox)sender).Text = searchstr;
				comboBox_arumozgas_SelectionChangeCommitted(sender,new EventArgs());
			}



			// Name boxes on both tabs are capitalized on every key release, including keys that do
			// not trigger a search.
			if (((ComboBox)sender).Equals(comboBox_arumozgas_posta_nev) || ((ComboBox)sender).Equals(Parja(comboBox_arumozgas_posta_nev))) Nagybetu((ComboBox)sender);

			// Only keys accepted by AllowedKey rebuild the list. Tag = true marks that typing
			// happened for SelectionChangeCommitted.
			if (AllowedKey(e))
			{
				((ComboBox)sender).Tag = true;
				bool b = false;
				e = null;


				((ComboBox)sender).Items.Clear();

				// Name, card number and comment are searched in the vasarlo table; address, city
				// and postal code are searched in the posta table. Rows are sorted ascending by
				// the searched column.
				if (SearchField(sender) == "nev" || SearchField(sender) == "kartyaszam" || SearchField(sender) == "comment")
				{
					foreach (DataRow dr in db.dataSet.Tables["vasarlo"].Select("", SearchField(sender) + " ASC"))
					{
						if (advanced_mach(dr[SearchField(sender)].ToString(), ((ComboBox)sender).Text))
						{
							// The first match inserts the typed text at index 0, so the customers
							// always start at index 1.
							if (((ComboBox)sender).Items.Count == 0)
							{
								((ComboBox)sender).Items.Add(((ComboBox)sender).Text);
								((ComboBox)sender).SelectedIndex = 0;
							}
							// Each match loads the full Vasarlo by kod, and comboboxstrtype
							// records which field was searched.
							Vasarlo f = new Vasarlo().Load(db, dr["kod"].ToString());
							f.comboboxstrtype = SearchField(sender);
							((ComboBox)sender).Items.Add(f);
							b = true;
						}
					}
				}
				else
				{
					foreach (DataRow dr in db.dataSet.Tables["posta"].Select("", SearchField(sender) + " ASC"))
					{
						if (advanced_mach(dr[SearchField(sender)].ToString(), ((ComboBox)sender).Text))
						{
							if (((ComboBox)sender).Items.Count == 0)
							{
								((ComboBox)sender).Items.Add(((ComboBox)sender).Text);
								((ComboBox)sender).SelectedIndex = 0;
							}
							// Posta rows are mapped to their customer, and null results are
							// skipped. The placeholder item may already have been added for such a
							// row.
							Vasarlo f = new Postainfo().Load(db, dr["kod"].ToString()).vasarlo(db);
							if (f != null)
							{
								f.comboboxstrtype = SearchField(sender);
								((ComboBox)sender).Items.Add(f);
								b = true;
							}
						}
					}
				}
				// The list drops down only when at least one customer was added.
				if (b)
				{
					((ComboBox)sender).DroppedDown = true;
					Cursor.Current = Cursors.Arrow;
				}
			}

			// With no items left, the typed text becomes the only item at index 0, which keeps the
			// placeholder rule for SelectionChangeCommitted.
			if (((ComboBox)sender).Items.Count == 0)
			{
				((ComboBox)sender).Items.Add(((ComboBox)sender).Text);
				((ComboBox)sender).SelectedIndex = 0;
				((ComboBox)sender).DroppedDown = false;
			}

			((ComboBox)sender).SelectionStart = i;
		}


		private void button_ujvasarlo_Click(object sender, EventArgs e)
		{
			comboBox_arumozgas_reset();
		}

		/// <summary>
		/// Refills the editing controls: login levels, the warehouse editor list, the customer
		/// search, the year and month pickers, price lists and the home club list.
		/// </summary>
		private void reset_szerkesztes()
		{
			comboBox_szerk_login_level.Items.Clear();
			comboBox_szerk_login_level.Items.AddRange(new string[] { "Admin", "Vezető", "User" });
			reset_szerk_login();
			comboBox_biz_szerk.Items.Clear();

			refresh_szv_vasarlok(textB_szv_search_nev, EventArgs.Empty);

			comboB_akcio_ev.Items.Clear();
			comboB_akcio_honap.Items.Clear();
			foreach (DataRow dr in db.dataSet.Tables["raktarak"].Select())
				comboBox_biz_szerk.Items.Add(new Raktar().Load(db, dr["raktarkod"].ToString()));
			// Offers the current year and the next year, with the current year selected.
			comboB_akcio_ev.Items.AddRange(new string[] { DateTime.Today.Year.ToString(), (DateTime.Today.Year + 1).ToString() });
			comboB_akcio_ev.SelectedItem = DateTime.Today.Year.ToString();
			comboB_akcio_honap.Items.AddRange(new string[] { "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11", "12" });
			// Pads the month to two digits to match the "01".."12" items; for example, month 3
			// selects "03".
			comboB_akcio_honap.SelectedItem = DateTime.Today.Month < 10 ? "0" + DateTime.Today.Month.ToString() : DateTime.Today.Month.ToString();

			arl.load_all(db);
			arl.FillListView(lv_aruszerk, arl.alap);
			arl.FillListView(lV_szakc_aruk,arl.alap);

			comboBox_homeclub.Items.Clear();
			foreach (Raktar r in new Listak().LoadRaktarak(db))
			{
				// Keeps warehouses whose code does not start with "304", plus 3040 itself, and
				// selects 3040 when it is reached. For example, "3041" is left out and "3000" is
				// kept.
				if(!r.raktarkod.StartsWith("304")||r.raktarkod=="3040")comboBox_homeclub.Items.Add(r);
				if (r.raktarkod == "3040") comboBox_homeclub.SelectedIndex = comboBox_homeclub.Items.Count - 1;
			}
		}

		/// <summary>
		/// Only these four tabs reload on selection; other tabs do nothing here.
		/// </summary>
		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (tabControl1.SelectedTab.Equals(tabPage_szerk_koltsegek)) reset_koltsegek();
			if (tabControl1.SelectedTab.Equals(tabPage_szerk_lejarat)) reset_lejarat();
			if (tabControl1.SelectedTab.Equals(tabPage_szerk_mozgasok)) reset_m_szerk();
			if (tabControl1.SelectedTab.Equals(tabPage_RendelésSzöveg)) LoadRendelesSzoveg();
		}

		/// <summary>
		/// Reads the two order-text settings. The write-back in button_saverendelesszoveg_Click
		/// uses the same keys and the same "" argument.
		/// </summary>
		public void LoadRendelesSzoveg()
		{
			textBox_rendeleseleje.Text = new Config().Get(db, "RendelesEleje", "");
			textBox_rendelesvege.Text = new Config().Get(db, "RendelesVege", "");
		}

		private void button_saverendelesszoveg_Click(object sender, EventArgs e)
		{
			new Config().Set(db, "RendelesEleje", "", textBox_rendeleseleje.Text);
			new Config().Set(db, "RendelesVege", "", textBox_rendelesvege.Text);
		}


		/// <summary>
		/// Rebuilds the three filter combos and restores the previous selection by position, not by
		/// item. If the list changed, the same index may point to a different entry; out of range,
		/// index 0 is selected.
		/// </summary>
		public void reset_m_szerk()
		{
			int i = comboBox_m_bizom.SelectedIndex;
			comboBox_m_bizom.Items.Clear();
			foreach (Raktar r in new Listak().LoadRaktarak(db)) comboBox_m_bizom.Items.Add(r);
			// "-" is inserted after loading, so every warehouse sits one index higher than in the
			// loaded list.
			comboBox_m_bizom.Items.Insert(0, "-");
			if (i >= 0 && comboBox_m_bizom.Items.Count > i) comboBox_m_bizom.SelectedIndex = i;
			else comboBox_m_bizom.SelectedIndex = 0;

			i = comboBox_m_tipus.SelectedIndex;
			comboBox_m_tipus.Items.Clear();
			List<string> ls = new List<string>();
			ls.Add("-");
			// Collects distinct tipus values by linear scan. Seeding with "-" means a tipus equal
			// to "-" is not listed twice.
			foreach (DataRow dr in db.dataSet.Tables["mozgasok"].Select())
			{
				bool b = false;
				foreach (string s in ls) if (s == dr["tipus"].ToString())
					{
						b = true;
						break;
					}
				if (!b) ls.Add(dr["tipus"].ToString());
			}
			// Sorting happens after "-" is added, so the fallback index 0 selects whichever string
			// sorts first.
			ls.Sort();
			foreach (string s in ls) comboBox_m_tipus.Items.Add(s);
			if (i >= 0 && comboBox_m_tipus.Items.Count > i) comboBox_m_tipus.SelectedIndex = i;
			else comboBox_m_tipus.SelectedIndex = 0;


			i = comboBox_m_csomag.SelectedIndex;
			comboBox_m_csomag.Items.Clear();
			comboBox_m_csomag.Items.Add("-");
			// Lists alap, then hidden, then koltsegek, each sorted by CsomagSorterNev, after the
			// "-" entry.
			Arlista ar = new Arlista().load_all(db);
			ar.alap.Sort(new CsomagSorterNev());
			ar.hidden.Sort(new CsomagSorterNev());
			ar.koltsegek.Sort(new CsomagSorterNev());
			foreach (Csomag c in ar.alap) comboBox_m_csomag.Items.Add(c);
			foreach (Csomag c in ar.hidden) comboBox_m_csomag.Items.Add(c);
			foreach (Csomag c in ar.koltsegek) comboBox_m_csomag.Items.Add(c);
			if (i >= 0 && comboBox_m_csomag.Items.Count > i) comboBox_m_csomag.SelectedIndex = i;
			else comboBox_m_csomag.SelectedIndex = 0;
		}

		/// <summary>
		/// Entries are green by default, yellow within 180 days of expiry and red within 90 days,
		/// including past dates; for example, 100 days out is yellow and 30 days is red. The Csomag
		/// selection is cleared at the end.
		/// </summary>
		public void reset_lejarat()
		{
			listView_szerk_lejarat_ido.Items.Clear();
			foreach (Lejarat l in new Lejarat().Getall(db))
			{
				// DateTime.Parse throws if lejarat cannot be parsed.
				ListViewItem li = new ListViewItem(new string[] { l.csomag.csomagnev, DateTime.Parse(l.lejarat).ToShortDateString() });
				li.BackColor = Color.LightGreen;
				if (DateTime.Parse(l.lejarat).AddDays(-180) < DateTime.Now) li.BackColor = Color.Yellow;
				if (DateTime.Parse(l.lejarat).AddDays(-90) < DateTime.Now) li.BackColor = Color.Red;
				li.Tag = l;
				listView_szerk_lejarat_ido.Items.Add(li);
			}

			arl.load_all(db);
			arl.FillListView(listView_szerk_lejarat_nevek, arl.alap);
			lejaratcsomag = null;
			label_lejarat_nev.Text = "";

		}

		/// <summary>
		/// Clicks outside an item are ignored. An item's Tag must hold a Csomag.
		/// </summary>
		private void listView_szerk_lejarat_nevek_MouseDown(object sender, MouseEventArgs e)
		{
			if (listView_szerk_lejarat_nevek.GetItemAt(e.X, e.Y) == null) return;
			lejaratcsomag = (Csomag)listView_szerk_lejarat_nevek.GetItemAt(e.X, e.Y).Tag;
			label_lejarat_nev.Text = lejaratcsomag.csomagnev;
		}

		private void listView_szerk_lejarat_ido_MouseDown(object sender, MouseEventArgs e)
		{
			// Hit-testing at x = 10 finds the row under the cursor wherever the click falls
			// horizontally.
			ListViewItem li = listView_szerk_lejarat_ido.GetItemAt(10, e.Y);
			if (e.Button == MouseButtons.Right && li != null)
			{
				ContextMenu m = new ContextMenu();
				MenuItem me = new MenuItem("Törlés", new EventHandler(Lejarattorol));
				// The menu item carries the Lejarat in its Tag, which Lejarattorol reads back.
				me.Tag = li.Tag;
				m.MenuItems.Add(me);
				m.Show(listView_szerk_lejarat_ido, new System.Drawing.Point(e.X, e.Y));
			}
		}

		private void Lejarattorol(object sender, EventArgs e)
		{
			Lejarat l = (Lejarat)((MenuItem)sender).Tag;
			// Deletes only when exactly one row matches kod. The list is then rebuilt and
			// UpdateAllWT stores the change.
			DataRow[] dr = db.dataSet.Tables["lejarat"].Select("kod ='" + l.kod + "'");
			if (dr.Length == 1) dr[0].Delete();
			reset_lejarat();
			db.UpdateAllWT();
		}

		/// <summary>
		/// Needs a Csomag chosen in the names list. It saves an expiration entry with the picker's
		/// value as a string and then refreshes and stores.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			if (lejaratcsomag == null)
			{
				MessageBox.Show("Válassz nevet először");
			}
			else
			{
				Lejarat l = new Lejarat();
				l.lejarat = dateTimePicker_szerk_lejarat.Value.ToString();
				l.csomag = lejaratcsomag;
				l.Save(db);
				reset_lejarat();
				db.UpdateAllWT();
			}
		}

		/// <summary>
		/// Any exception from the cast or from raktar_szerk_mehet shows the message. The code field
		/// is locked for an existing warehouse.
		/// </summary>
		private void comboBox_biz_szerk_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				raktar_szerk = (Raktar)comboBox_biz_szerk.SelectedItem;
				raktar_szerk_mehet();
				text_b_sz_rkod.Enabled = false;
			}
			catch (Exception)
			{
				MessageBox.Show("Ki kell választanod egy létező raktárat, hogy szerkeszthesd!");
			}
		}

		/// <summary>
		/// A new warehouse gets an empty Raktar, and its code field is editable.
		/// </summary>
		private void button_biz_szerkuj_Click(object sender, EventArgs e)
		{
			raktar_szerk = new Raktar();
			raktar_szerk_mehet();
			text_b_sz_rkod.Enabled = true;
		}
	}
}
