// PLACEHOLDER (issue 4): stands only until the main window's designer part is written.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace adatbazis
{
    public partial class User1
    {
        private void InitializeComponent() { throw new NotImplementedException(); }
    }

    public class Processwatcher : Form
    {
        public Processwatcher(Form owner) { }
        public void Write(string s) { }
    }

    public static class MyApi
    {
        public static bool SetForegroundWindow(IntPtr hWnd) { return false; }
    }

    public class Cap
    {
        public Image CaptureFormToImage(Form f) { throw new NotImplementedException(); }
    }
}
