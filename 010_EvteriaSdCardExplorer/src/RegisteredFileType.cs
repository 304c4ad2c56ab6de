using System.Drawing;

namespace FileTypeAndIcon
{
    /// <summary>
    /// The icons that the system registers for a file extension. This machine has no file-type
    /// registry and no shell icons, so both lookups find none and callers fall back to their own
    /// image.
    /// </summary>
    public static class RegisteredFileType
    {
        /// <summary>
        /// The registered icons for ext (with its dot): [0] large, [1] small; null when none is
        /// registered.
        /// </summary>
        public static Icon[] GetIconFromExtension(string ext)
        {
            return null;
        }

        /// <summary>
        /// The shell's icons for ext (with its dot): [0] large, [1] small; null when the shell has
        /// none.
        /// </summary>
        public static Icon[] GetShellIconsFromExtension(string ext)
        {
            return null;
        }
    }
}
