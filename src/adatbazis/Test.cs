/*
 * Sets only the window title and adds no controls.
 */
using System.Windows.Forms;

namespace adatbazis
{
    /// <summary>
    /// Üres próbaablak.
    /// </summary>
    public class Test : Form
    {
        public Test()
        {
            Text = "Teszt";
        }
    }
}
