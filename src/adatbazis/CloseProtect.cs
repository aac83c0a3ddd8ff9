using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Figyelmeztetés, ha a kosár nincs elmentve: button3 ment és folytat (OK), a Mégse marad.
    /// </summary>
    public class CloseProtect : Form
    {
        public Button button3 = new Button();

        public CloseProtect(User1 mainform)
        {
            Text = "Nincs elmentve";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 110);
            Label label1 = new Label();
            label1.Text = "A kosárban még elmentetlen tételek vannak." + Environment.NewLine + "Elmented a mozgást?";
            label1.SetBounds(12, 12, 336, 50);
            button3.Text = "Mentés és kilépés";
            button3.SetBounds(112, 70, 140, 28);
            button3.DialogResult = DialogResult.OK;
            Button button_megse = new Button();
            button_megse.Text = "Mégse";
            button_megse.SetBounds(258, 70, 90, 28);
            button_megse.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { label1, button3, button_megse });
            AcceptButton = button3;
            CancelButton = button_megse;
        }
    }
}
