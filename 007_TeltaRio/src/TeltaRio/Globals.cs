/*
 * Groups shared enums in a static class; its one enum lists node kinds, valued from zero in
 * declaration order.
 */
namespace TeltaRio
{
    static class Globals
    {
        #region Enums

        internal enum SurfaceTreeNodeType
        {
            Solution,
            MainDirectory,
            MissingMainDirectory,
            SubDirectory,
            Alarms,
            Table,
            Trend,
            RootStorageFile,
            StorageFile,
            DataFile,
            TrendFile
        }

        #endregion Enums
    }
}
