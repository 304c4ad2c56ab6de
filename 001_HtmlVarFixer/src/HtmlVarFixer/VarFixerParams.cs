/*
 * Carries the user's choices for one run: source path, destination path and whether to open the
 * result afterwards; the presenter fills it and HtmlVarFixer.Fix reads the two paths.
 */
using System.IO;
namespace HtmlVarFixer
{
    internal class VarFixerParams
    {
        #region Constructors

        internal VarFixerParams()
        {
            SourceFilePath = string.Empty;
            DestFilePath  = string.Empty;
            OpenDstFile = false;
        }

        #endregion
        #region Internal Properties

        internal string SourceFilePath { get; set; }
        internal string DestFilePath { get; set; }
        internal bool OpenDstFile { get; set; }
        internal bool IsValid
        {
            get
            {
                // Only the source is checked on disk; the destination just has to be non-empty, so
                // an unusable destination shows up only when Fix creates the file.
                return File.Exists(SourceFilePath) && !string.IsNullOrEmpty(DestFilePath);
            }
        }

        #endregion

        #region Private & Protected Members

        internal static string FileFilterString = "HTM file (*.htm)|*.htm|HTML file (*.html)|*.html|Text file (*.txt)|*.txt;";
        internal static string SrcFileSelectorTitle = "Select Source file";
        internal static string DstFileSelectorTitle = "Select Destination file";

        #endregion

    }
}
