using System;
using System.Windows.Forms;

namespace IxvoNor
{
    static class Program
    {
        /// <summary>
        /// Starts the Data Tables Editor; the first argument, if any, is the .FDT/.UDT file to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MainView(args.Length > 0 ? args[0] : ""));
        }
    }
}
