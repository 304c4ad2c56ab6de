using System;
using System.Windows.Forms;

namespace HtmlVarFixer
{
    static class Program
    {
        /// <summary>
        /// Hosts the view in a form; the view creates its own presenter.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Form frm = new Form();
            frm.Text = "HTML Var Fixer";
            ViewVarFixerParams view = new ViewVarFixerParams();
            frm.ClientSize = view.Size;
            view.Dock = DockStyle.Fill;
            view.Exit += delegate { frm.Close(); };
            frm.Controls.Add(view);
            Application.Run(frm);
        }
    }
}
