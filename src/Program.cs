using System;
using System.Windows.Forms;

namespace Keysight.ObtQuickTest
{
    static class Program
    {
        /// <summary>
        /// Runs the main window; the VISA resource manager is closed once it has closed.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormMainTest());
            VisaRm.Close();
        }
    }
}
