/*
 * A tree-view node that stores which kind of surface item it stands for and picks its image from
 * that kind when it is built; the kind is fixed at construction and read back through
 * SurfaceTreeNodeType.
 */
using System.Windows.Forms;
using BelraRex;
using VelmeVan;

namespace TeltaRio
{
    class SurfaceTreeNode : TreeNode
    {
        #region Private members

        Globals.SurfaceTreeNodeType m_SurfaceTreeNodeType;

        #endregion

        #region Properties

        /// <summary>
        /// Not set by the constructor, so it is null until a caller assigns it.
        /// </summary>
        internal string Description { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// The node's Name comes from the name argument while the displayed text is passed to the
        /// base constructor, so lookups by key and the shown label can differ.
        /// </summary>
        public SurfaceTreeNode(string text, string name, Globals.SurfaceTreeNodeType surfaceTreeNodeType)
            : base(text)
        {
            m_SurfaceTreeNodeType   = surfaceTreeNodeType;
            this.Name               = name;
            
            // The image keys must exist in the owning TreeView's ImageList to be shown; kinds not
            // listed in the switch keep TreeNode's default image.
            switch (m_SurfaceTreeNodeType)
            {
                case Globals.SurfaceTreeNodeType.Solution:

                    ImageKey = "Solution";
                    SelectedImageKey = "Solution";
                    break;

                case Globals.SurfaceTreeNodeType.MainDirectory:
                // Main directories and subdirectories share one image; only a missing main
                // directory gets its own.
                case Globals.SurfaceTreeNodeType.SubDirectory:

                    ImageKey = "Directory";
                    SelectedImageKey = "Directory";
                    break;

                case Globals.SurfaceTreeNodeType.MissingMainDirectory:
                    ImageKey            = "MissingDirectory";
                    SelectedImageKey    = "MissingDirectory";
                    break;

                case Globals.SurfaceTreeNodeType.Trend:

                    ImageKey = "Trend";
                    SelectedImageKey = "Trend";
                    break;

                case Globals.SurfaceTreeNodeType.Alarms:

                    ImageKey = "Alarms";
                    SelectedImageKey = "Alarms";
                    break;

                case Globals.SurfaceTreeNodeType.Table:

                    ImageKey = "Table";
                    SelectedImageKey = "Table";
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// There is no setter, so the kind cannot change after construction and the image chosen in
        /// the constructor stays consistent with it.
        /// </summary>
        internal Globals.SurfaceTreeNodeType SurfaceTreeNodeType
        {
            get { return m_SurfaceTreeNodeType; }
        }

        #endregion
    }
}
