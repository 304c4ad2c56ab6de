/*
 * Wraps the standard open and save file dialogs in two static calls that each return the chosen
 * path, or an empty string when the user cancels, so callers test for empty instead of checking a
 * dialog result.
 */
using System.Windows.Forms;

namespace HtmlVarFixer
{
  class Services
  {
        #region Public Members

        public static string BrowseForFileToOpen(string pDlgTitle, string pFilter, string pDlgInitialDir)
        {
            string selFile = string.Empty;
            using (OpenFileDialog fileDlg = new OpenFileDialog())
            {
                fileDlg.Title = pDlgTitle;
                fileDlg.InitialDirectory = pDlgInitialDir;
                fileDlg.Filter = pFilter;
                // RestoreDirectory puts the process working directory back after the dialog, so
                // browsing does not change how relative paths resolve later.
                fileDlg.RestoreDirectory = true;
                if (fileDlg.ShowDialog() == DialogResult.OK)
                {
                    selFile = fileDlg.FileName;
                }
                // Pending window messages are handled before the dialog is disposed and control
                // returns to the caller.
                Application.DoEvents();
            }
            return selFile;
        }

        public static string BrowseForFileToSave(string pTitle, string pFilter, string pInitDir)
        {
            string selFile = string.Empty;
            using (SaveFileDialog fileDlg = new SaveFileDialog())
            {
                fileDlg.Title = pTitle;
                fileDlg.Filter = pFilter;
                fileDlg.InitialDirectory = pInitDir;
                // The dialog itself asks for confirmation before an existing file is picked for
                // overwriting.
                fileDlg.OverwritePrompt = true;
                if (DialogResult.OK == fileDlg.ShowDialog())
                {
                    selFile = fileDlg.FileName;
                }
                Application.DoEvents();
            }
            return selFile;
        }

        #endregion

    }
}
