using System.Windows.Forms;

namespace WFFolderBrowser.Library
{
    /// <summary>
    /// Lets the user pick a folder. FileName holds the folder the dialog opens on and, after OK,
    /// the folder picked.
    /// </summary>
    public class WFFolderBrowserDialog
    {
        public string FileName { get; set; }

        /// <summary>
        /// True when the user picked a folder, false when the dialog was cancelled.
        /// </summary>
        public bool? ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = FileName;
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                FileName = dialog.SelectedPath;
                return true;
            }
        }
    }
}
