using System;
using System.Windows.Forms;

namespace Velberel.TrainTable.CD
{
    static class Program
    {
        /// <summary>
        /// Starts Quadri Orario on the data folder of the settings.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CdRicerca());
        }
    }
}
