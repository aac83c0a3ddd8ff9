using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Tesztelés: az adatbázis bármely táblája rácsban szerkeszthető, a Mentés kiírja.
    /// </summary>
    public class DataEditor : Form
    {
        OleDbAdatbazis db;
        ComboBox comboBox_tabla = new ComboBox();
        DataGridView dataGridView1 = new DataGridView();

        public DataEditor(OleDbAdatbazis db)
        {
            this.db = db;
            Text = "Adatok szerkesztése";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(900, 600);
            comboBox_tabla.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_tabla.SetBounds(12, 12, 250, 20);
            foreach (DataTable t in db.dataSet.Tables)
                comboBox_tabla.Items.Add(t.TableName);
            comboBox_tabla.SelectedIndexChanged += new EventHandler(comboBox_tabla_SelectedIndexChanged);
            Button button_ment = new Button();
            button_ment.Text = "Mentés";
            button_ment.SetBounds(270, 9, 90, 28);
            button_ment.Click += new EventHandler(button_ment_Click);
            dataGridView1.SetBounds(12, 45, 876, 543);
            dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.AddRange(new Control[] { comboBox_tabla, button_ment, dataGridView1 });
        }

        private void comboBox_tabla_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A rács a tábla másolatát szerkeszti: a mentés szála AcceptChanges-szel a táblát
            // frissíti, és a hozzá kötött rács a más szálról jövő értesítéstől összeomlana.
            dataGridView1.DataSource = db.dataSet.Tables[comboBox_tabla.Text].Copy();
        }

        private void button_ment_Click(object sender, EventArgs e)
        {
            // A félbehagyott sor szerkesztését is lezárja, hogy a mentésbe bekerüljön.
            dataGridView1.EndEdit();
            DataTable masolat = dataGridView1.DataSource as DataTable;
            if (masolat != null)
            {
                BindingContext[masolat].EndCurrentEdit();
                // A rács magától is felvesz üres sort (Mono: amikor a kurzor az új során átmegy): ez nem mentendő.
                foreach (DataRow ures in masolat.Select("", "", DataViewRowState.Added))
                    if (Array.TrueForAll(ures.ItemArray, o => o.ToString() == ""))
                        masolat.Rows.Remove(ures);
                masolat.AcceptChanges();
                DataTable tabla = db.dataSet.Tables[masolat.TableName];
                tabla.Clear();
                tabla.Merge(masolat);
            }
            db.UpdateAllWT();
        }
    }
}
