/*
 * Shows an SD data project as a tree and passes the tree's events on as its own. Load stores the
 * project and its file path, enables the Import SD Folder menu item and builds the tree. AddPath
 * adds a folder to the project, saves the project to that path and rebuilds the whole tree.
 * Clicking the menu item raises OnImportSdFolder, and selections are passed on through
 * OnTreeAfterSelect. AddPath needs Load to have run first, because it uses the stored project and
 * path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TeltaRio;

namespace Evteria_SD_Card_Suite.Panes
{
    /// <summary>
    /// The project tree: the project, its imported folders under their aliases (marked when the
    /// folder is gone), their subfolders and files. Every node's Name is its full path. The tree's
    /// menu offers Import SD Folder once a project is loaded.
    /// </summary>
    public class SolutionExplorer : UserControl
    {
        private TreeView treeView = new TreeView();
        private ToolStripMenuItem mnuImportSdFolder = new ToolStripMenuItem("Import SD Folder...");
        private SdDataProject m_Project;
        private string m_ProjectFilePath;

        public event TreeViewEventHandler OnTreeAfterSelect;
        public event EventHandler OnImportSdFolder;

        public SolutionExplorer()
        {
            treeView.Dock = DockStyle.Fill;
            // Keeps the selected node highlighted while the focus is elsewhere.
            treeView.HideSelection = false;
            treeView.BorderStyle = BorderStyle.None;
            treeView.AfterSelect += treeView_AfterSelect;
            treeView.ContextMenuStrip = new ContextMenuStrip();
            treeView.ContextMenuStrip.Items.Add(mnuImportSdFolder);
            // Stays off until Load has given the control a project.
            mnuImportSdFolder.Enabled = false;
            mnuImportSdFolder.Click += delegate
            {
                if (OnImportSdFolder != null)
                    OnImportSdFolder(this, EventArgs.Empty);
            };
            Controls.Add(treeView);
        }

        /// <summary>Shows the project; its file is where AddPath saves it.</summary>
        public new void Load(SdDataProject project, string projectFilePath)
        {
            m_Project = project;
            m_ProjectFilePath = projectFilePath;
            mnuImportSdFolder.Enabled = true;
            prvFillTree();
        }

        /// <summary>Adds an imported folder under its alias, saves the project and shows it.</summary>
        public void AddPath(string folderPath, string alias)
        {
            // The folder is added even if its path is already listed, and the project is saved
            // before the tree is redrawn.
            m_Project.Folders.Add(new SdDataFolder() { Path = folderPath, Alias = alias });
            m_Project.Save(m_ProjectFilePath);
            prvFillTree();
        }

        private void prvFillTree()
        {
            treeView.BeginUpdate();
            // The tree is rebuilt from scratch each time, so earlier selection and expansion are
            // lost; BeginUpdate holds off redrawing until EndUpdate.
            treeView.Nodes.Clear();
            SurfaceTreeNode root = new SurfaceTreeNode(Path.GetFileNameWithoutExtension(m_ProjectFilePath), m_ProjectFilePath, Globals.SurfaceTreeNodeType.Solution);
            treeView.Nodes.Add(root);
            foreach (SdDataFolder folder in m_Project.Folders)
            {
                // Without an alias, the folder's last name is shown. Trailing separators are
                // trimmed first, since GetFileName of C:\Data\ would otherwise give an empty
                // string.
                string text = string.IsNullOrEmpty(folder.Alias) ? Path.GetFileName(folder.Path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)) : folder.Alias;
                if (Directory.Exists(folder.Path))
                {
                    SurfaceTreeNode node = new SurfaceTreeNode(text, folder.Path, Globals.SurfaceTreeNodeType.MainDirectory);
                    root.Nodes.Add(node);
                    prvAddFolderContent(node, folder.Path, true);
                }
                else
                {
                    // A folder that no longer exists on disk stays listed, marked (missing), with
                    // no children.
                    root.Nodes.Add(new SurfaceTreeNode(text + " (missing)", folder.Path, Globals.SurfaceTreeNodeType.MissingMainDirectory));
                }
            }
            root.Expand();
            treeView.EndUpdate();
        }

        private void prvAddFolderContent(TreeNode parent, string folderPath, bool isRoot)
        {
            string[] folders = Directory.GetDirectories(folderPath);
            // Subfolders come first, then files, each sorted by name without regard to case.
            Array.Sort(folders, StringComparer.OrdinalIgnoreCase);
            foreach (string subFolder in folders)
            {
                SurfaceTreeNode node = new SurfaceTreeNode(Path.GetFileName(subFolder), subFolder, Globals.SurfaceTreeNodeType.SubDirectory);
                parent.Nodes.Add(node);
                prvAddFolderContent(node, subFolder, false);
            }
            string[] files = Directory.GetFiles(folderPath);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                // Files directly inside an imported folder get the root storage type; files deeper
                // down get the plain storage type.
                parent.Nodes.Add(new SurfaceTreeNode(Path.GetFileName(file), file,
                    isRoot ? Globals.SurfaceTreeNodeType.RootStorageFile : Globals.SurfaceTreeNodeType.StorageFile));
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (OnTreeAfterSelect != null)
                OnTreeAfterSelect(this, e);
        }
    }
}
