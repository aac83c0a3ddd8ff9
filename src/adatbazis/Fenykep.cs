/*
 * Dialog that shows a screenshot and collects a comment with request, urgent and fault flags for
 * it. Mentés turns the input into a Note stamped with the current time and the given user name. It
 * appends the note to the list read from Noteview.Jegyzetek and hands the whole list back to
 * Noteview.Ment. Mégse or Esc closes with Cancel and saves nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Megjegyzés egy képernyőképhez: Note lesz belőle, a kép a pics mappába kerül.
    /// </summary>
    public class Fenykep : Form
    {
        string realnev;
        Image kep;
        TextBox textBox_comment = new TextBox();
        CheckBox checkBox_keres = new CheckBox();
        CheckBox checkBox_surgos = new CheckBox();
        CheckBox checkBox_hiba = new CheckBox();

        public Fenykep(string realnev, Image kep)
        {
            this.realnev = realnev;
            this.kep = kep;
            Text = "Megjegyzés a képhez";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 520);
            PictureBox pictureBox1 = new PictureBox();
            pictureBox1.Image = kep;
            // Zoom scales the image to fit the box while keeping its aspect ratio.
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.SetBounds(12, 12, 616, 330);
            textBox_comment.Multiline = true;
            textBox_comment.ScrollBars = ScrollBars.Vertical;
            textBox_comment.SetBounds(12, 350, 616, 100);
            checkBox_keres.Text = "Kérés";
            checkBox_keres.SetBounds(12, 458, 90, 24);
            checkBox_surgos.Text = "Sürgős";
            checkBox_surgos.SetBounds(105, 458, 90, 24);
            checkBox_hiba.Text = "Hiba";
            checkBox_hiba.SetBounds(198, 458, 90, 24);
            Button button_ok = new Button();
            button_ok.Text = "Mentés";
            button_ok.SetBounds(442, 482, 90, 28);
            button_ok.Click += new EventHandler(button_ok_Click);
            Button button_megse = new Button();
            button_megse.Text = "Mégse";
            button_megse.SetBounds(538, 482, 90, 28);
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { pictureBox1, textBox_comment, checkBox_keres, checkBox_surgos, checkBox_hiba, button_ok, button_megse });
            CancelButton = button_megse;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            Note n = new Note();
            n.UserName = realnev;
            n.Date = DateTime.Now;
            n.Comment = textBox_comment.Text;
            n.Request = checkBox_keres.Checked;
            n.Urgent = checkBox_surgos.Checked;
            n.Fail = checkBox_hiba.Checked;
            // The file name comes from the note's timestamp down to milliseconds, relative to the
            // pics folder, so notes saved at different moments get different names.
            n.ImagePath = Path.Combine("pics", n.Date.ToString("yyyyMMdd_HHmmss_fff") + ".jpg");
            n.ScreenShot = kep;
            // Ment receives the full list, so the existing notes are read first and the new one is
            // appended.
            List<Note> notes = Noteview.Jegyzetek();
            notes.Add(n);
            Noteview.Ment(notes);
            DialogResult = DialogResult.OK;
        }
    }
}
