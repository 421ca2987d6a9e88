using System;
using System.Windows.Forms;

namespace Calrafen
{
    static class Program
    {
        /// <summary>
        /// File name of the local database, inside mainForm.currentAppDataDirectory.
        /// </summary>
        public static string DBFileName = "calrafen.db";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new mainForm());
        }
    }
}
