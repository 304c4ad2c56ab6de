using System;
using System.Windows.Forms;

namespace TeltaRio
{
    static class Program
    {
        /// <summary>
        /// Starts the SD Card Manager; the first argument, if any, is the .sddp project to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainView(args.Length > 0 ? args[0] : ""));
        }
    }
}
