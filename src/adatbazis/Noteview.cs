/*
 * Lists the notes stored as a serialized List<Note> under pics/notes.Object. Jegyzetek reads the
 * list through DataUpdater, Frissit sorts it and fills the list view, and selecting a row shows
 * its full comment and screenshot. The Kezelve button flags the selected note, writes the whole
 * list back with Ment and reloads, so the window shows the file's contents after every change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Az elmentett megjegyzések (Note) listája; a kiválasztott szövege és képe, kezeltnek jelölés.
    /// </summary>
    public class Noteview : Form
    {
        // A DataUpdater.Load a fájlnévhez ".Object"-et fűz, ezért a mentés is ezen a néven ír.
        static string fajl = Path.Combine("pics", "notes");
        /// <summary>
        /// The list from the last Frissit. Each list view item's Tag is one of these same Note
        /// objects, so changing a Tag changes this list.
        /// </summary>
        List<Note> notes;
        ListView listView_notes = new ListView();
        TextBox textBox_comment = new TextBox();
        PictureBox pictureBox1 = new PictureBox();

        public Noteview()
        {
            Text = "Megjegyzések";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(900, 650);
            listView_notes.View = View.Details;
            listView_notes.FullRowSelect = true;
            listView_notes.HideSelection = false;
            listView_notes.MultiSelect = false;
            listView_notes.Columns.Add("Dátum", 130);
            listView_notes.Columns.Add("Név", 120);
            listView_notes.Columns.Add("Jelleg", 130);
            listView_notes.Columns.Add("Kezelve", 60);
            listView_notes.Columns.Add("Megjegyzés", 400);
            listView_notes.SetBounds(12, 12, 876, 200);
            listView_notes.SelectedIndexChanged += new EventHandler(listView_notes_SelectedIndexChanged);
            textBox_comment.Multiline = true;
            textBox_comment.ReadOnly = true;
            textBox_comment.SetBounds(12, 220, 250, 380);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.SetBounds(270, 220, 618, 418);
            Button button_kezelve = new Button();
            button_kezelve.Text = "Kezelve";
            button_kezelve.SetBounds(12, 610, 100, 28);
            button_kezelve.Click += new EventHandler(button_kezelve_Click);
            Controls.AddRange(new Control[] { listView_notes, textBox_comment, pictureBox1, button_kezelve });
            Frissit();
        }

        internal static List<Note> Jegyzetek()
        {
            // A missing file gives an empty list instead of an error, so the window opens empty
            // before any note is saved.
            if (!File.Exists(fajl + ".Object")) return new List<Note>();
            // The cast requires that the stored object is a List<Note>.
            return (List<Note>)new DataUpdater().Load(fajl);
        }

        internal static void Ment(List<Note> notes)
        {
            new DataUpdater().Save(notes, fajl + ".Object");
        }

        private void Frissit()
        {
            notes = Jegyzetek();
            // The order comes from Note's own comparison.
            notes.Sort();
            listView_notes.Items.Clear();
            foreach (Note n in notes)
            {
                // Example: a note with Request and Fail set and Urgent not set shows "Kérés Hiba";
                // with no flag set the column is empty.
                string jelleg = (n.Request ? "Kérés " : "") + (n.Urgent ? "Sürgős " : "") + (n.Fail ? "Hiba" : "");
                ListViewItem lvi = new ListViewItem(new string[] { n.Date.ToString("yyyy.MM.dd HH:mm"), n.UserName, jelleg, n.Handeled ? "igen" : "", n.Comment });
                if (n.Handeled) lvi.ForeColor = Color.Gray;
                lvi.Tag = n;
                listView_notes.Items.Add(lvi);
            }
        }

        private void listView_notes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the selection is cleared, the handler returns early and the previous text and
            // picture stay on screen.
            if (listView_notes.SelectedItems.Count == 0) return;
            Note n = (Note)listView_notes.SelectedItems[0].Tag;
            textBox_comment.Text = n.Comment;
            // A ScreenShot minden olvasáskor új, a fájlt nyitva tartó képet ad: a régit eldobjuk.
            if (pictureBox1.Image != null) pictureBox1.Image.Dispose();
            // A missing image file leaves the picture empty, and ScreenShot isn't read at all.
            pictureBox1.Image = File.Exists(n.ImagePath) ? n.ScreenShot : null;
        }

        private void button_kezelve_Click(object sender, EventArgs e)
        {
            if (listView_notes.SelectedItems.Count == 0) return;
            ((Note)listView_notes.SelectedItems[0].Tag).Handeled = true;
            // Saves the whole list. The flagged note is saved with it because the Tag is the same
            // instance held in notes.
            Ment(notes);
            // Rebuilding the items also drops the selection.
            Frissit();
        }
    }
}
