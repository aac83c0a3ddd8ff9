/*
 * A modal login dialog checks a name and password against the login table. LoginInfo.Load looks up
 * the row by user name, User1.HashString hashes the typed password, and the two hashes are
 * compared. On success the loaded LoginInfo goes into the main form's user field and the dialog
 * closes with OK. Mégse closes it with Cancel through CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Bejelentkezés: a user név és a jelszó a login táblából, a button_szerk_login_ment_Click
    /// szabálya szerint (MD5, a 30. karakter helyén a szint számjegye).
    /// </summary>
    public class Login : Form
    {
        User1 mainform;
        TextBox textBox_usernev = new TextBox();
        TextBox textBox_jelszo = new TextBox();
        Button button_ok = new Button();
        Button button_megse = new Button();

        public Login(User1 mainform)
        {
            this.mainform = mainform;
            Text = "Bejelentkezés";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(300, 130);
            Label label1 = new Label();
            label1.Text = "User név:";
            label1.SetBounds(12, 15, 80, 20);
            Label label2 = new Label();
            label2.Text = "Jelszó:";
            label2.SetBounds(12, 45, 80, 20);
            textBox_usernev.Name = "textBox_usernev";
            textBox_usernev.SetBounds(100, 12, 185, 20);
            textBox_jelszo.Name = "textBox_jelszo";
            textBox_jelszo.SetBounds(100, 42, 185, 20);
            textBox_jelszo.UseSystemPasswordChar = true;
            button_ok.Text = "Belépés";
            button_ok.SetBounds(100, 85, 90, 28);
            button_ok.Click += new EventHandler(button_ok_Click);
            button_megse.Text = "Mégse";
            button_megse.SetBounds(195, 85, 90, 28);
            // A button's DialogResult closes a modal dialog with that result, so Mégse needs no
            // click handler.
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label1, label2, textBox_usernev, textBox_jelszo, button_ok, button_megse });
            // Enter triggers button_ok_Click and Esc triggers Mégse.
            AcceptButton = button_ok;
            CancelButton = button_megse;
        }

        private void button_ok_Click(object sender, EventArgs e)
        {
            LoginInfo li = new LoginInfo().Load(mainform.db, textBox_usernev.Text);
            string hash = User1.HashString(textBox_jelszo.Text);
            // The checks run left to right, so a null li or a passMD5 that isn't 32 characters
            // fails before Substring is called. The comparison covers zero-based positions 0–29
            // and 31 and skips position 30, where the stored value holds the level digit. The same
            // password therefore matches whatever the user's level.
            if (li == null || li.passMD5.Length != 32 || li.passMD5.Substring(0, 30) != hash.Substring(0, 30) || li.passMD5.Substring(31, 1) != hash.Substring(31, 1))
            {
                MessageBox.Show("Hibás user név vagy jelszó!");
                // On failure only the password is cleared and refocused; the user name stays for a
                // retry.
                textBox_jelszo.Clear();
                textBox_jelszo.Focus();
                return;
            }
            // mainform.user is set before DialogResult, so it is filled by the time the modal
            // dialog closes with OK.
            mainform.user = li;
            DialogResult = DialogResult.OK;
        }
    }
}
