using System.Windows.Forms;
using BelraRex;

using VelmeVan;

using LantaBex;

namespace TeltaRio.FilesConvert
{
    /// <summary>
    /// 
    /// </summary>
    public class SplitItem
    {
        /// <summary>
        /// Output path.
        /// </summary>
        public string SavePath;

        /// <summary>
        /// Extracted Data Base.
        /// </summary>
        public Table Item;

        /// <summary>
        /// 
        /// </summary>
        public string SourceFilePath;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pSavePath"></param>
        /// <param name="pTable"></param>
        public SplitItem(string pSavePath, Table pTable)
        {
            // May be empty when the path is assigned later; IsPathExist reports whether one is
            // set.
            SavePath = pSavePath;

            Item = pTable;
            // Starts empty. The single-table data table conversion sets it to the full source
            // path.
            SourceFilePath = string.Empty;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsPathExist
        {
            get
            {
                // Null and empty both count as no path.
                return !string.IsNullOrEmpty(SavePath);
            }
        }
    }
}
