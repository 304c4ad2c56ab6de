/*
 * Starts the program with visual styles and runs MainView as its main window.
 */
using System;
using System.Windows.Forms;

namespace NorlaTor
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainView());
        }
    }
}
