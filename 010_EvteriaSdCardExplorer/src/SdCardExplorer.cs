using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using Infragistics.Win.UltraWinToolbars;
using Evteria.ComDriver;
using static Evteria.ComDriver.SD;
using SdFile = Evteria.ComDriver.SD.File;

namespace Evteria.SdCardExplorer
{
    [ToolboxBitmap(typeof(resfinder), "Evteria.SdCardExplorer.Resources.ToolboxBitmap.png")]
    public partial class SdCardExplorer : UserControl
    {
        /// <summary>
        /// FileSelection hides the toolbar and turns off multi-select and dropping; it also makes
        /// double-click on a file, Ctrl+V, Ctrl+A, Delete and drops do nothing. SdBrowsing turns
        /// all of these back on.
        /// </summary>
        public enum enWorkingMode { FileSelection, SdBrowsing };
        /// <summary>
        /// Backing field for WorkingMode; read directly by the key, mouse and drop handlers.
        /// </summary>
        private enWorkingMode m_WorkingMode;

        /// <summary>
        /// Does the SD work and raises the events handled below; created in the constructor and
        /// never replaced.
        /// </summary>
        ExplorerPresenter m_BrowserPresenter;
        /// <summary>
        /// Last enable state received from the presenter, starting as a fresh GuiEnableState. Its
        /// flags are ANDed with the selection and clipboard checks wherever buttons are
        /// re-evaluated, and its Files and Folders flags gate the handlers.
        /// </summary>
        ExplorerPresenter.GuiEnableState m_guiEnableState;

        /// <summary>
        /// Backslash-separated tree FullPath of the selected folder, e.g. "Logs\Day1". AfterSelect
        /// writes it, and OnDirRelist walks it to reselect the folder; an empty value means the
        /// first root node is selected.
        /// </summary>
        string m_SelectedDir = "";
        /// <summary>
        /// Folder last picked in the folder browser; each download, folder read and backup opens
        /// the dialog there and stores the new choice.
        /// </summary>
        private string folderDialogSelectedPath = "";
        /// <summary>
        /// Text shown in the ConnectionText panel while no PLC is assigned.
        /// </summary>
        string connectionText = "";

        /// <summary>
        /// InitializeComponent must run first because every later step uses designer-created
        /// controls. All buttons start disabled and stay so until the presenter raises its first
        /// OnGuiEnableStateChanged.
        /// </summary>
        public SdCardExplorer()
        {
            InitializeComponent();
            m_BrowserPresenter = new ExplorerPresenter(this);
            m_BrowserPresenter.OnNotify += new EventHandler(m_BrowserPresenter_OnNotify);
            m_BrowserPresenter.OnGuiEnableStateChanged += new EventHandler(m_BrowserPresenter_OnGuiEnableStateChanged);
            m_BrowserPresenter.OnDirRelist += new EventHandler(m_BrowserPresenter_OnDirRelist);
            m_BrowserPresenter.OnBusyCursorVisibleChange += new EventHandler(m_BrowserPresenter_OnBusyCursorVisibleChange);
            // Raises the busy overlay above the other child controls so that, when shown, it
            // covers the browser.
            BusyCursor.BringToFront();
            BusyCursor.Visible = false;
            m_guiEnableState = new ExplorerPresenter.GuiEnableState();
            ultraToolbarsManager1.Tools["btnAbort"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnCopy"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnDeleteFile"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnDownloadFile"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnUploadFile"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnPaste"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnRefresh"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnBackupSD"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["btnEraseAll"].SharedProps.Enabled = false;

            // Goes through the property setter so toolbar visibility, multi-select and drop match
            // SdBrowsing from the start.
            WorkingMode = enWorkingMode.SdBrowsing;
            // Marks Details as the chosen view so the menu agrees with the Details view the list
            // starts in; the 'as' check skips this if the tool is not a ListTool.
            ListTool lt = ultraToolbarsManager1.Tools["ViewsList"] as ListTool;
            if (lt != null)
            {
                lt.SelectedItemIndex = lt.ListToolItems["Details"].Index;
            }
        }

        /// <summary>
        /// Hidden from the designer's property grid. Assigning a PLC switches the connection panel
        /// to the channel description; assigning null shows the stored ConnectionText instead.
        /// </summary>
        [Browsable(false)]
        public PLC Plc
        {
            get
            {
                return m_BrowserPresenter.Plc;
            }
            set
            {
                m_BrowserPresenter.Plc = value;
                if (m_BrowserPresenter.Plc == null)
                    ultraStatusBar1.Panels["ConnectionText"].Text = connectionText;
                else
                    ultraStatusBar1.Panels["ConnectionText"].Text = getComSettingsAsString();
                // The panel does not wrap, so the tooltip repeats the full text in case it is cut
                // off.
                ultraStatusBar1.Panels["ConnectionText"].ToolTipText = ultraStatusBar1.Panels["ConnectionText"].Text;
            }
        }
        /// <summary>
        /// The setter always stores the text but shows it only while no PLC is set. The getter
        /// returns what the panel shows, which is the channel description when a PLC is assigned.
        /// </summary>
        [Browsable(false)]
        public string ConnectionText
        {
            get
            {
                return ultraStatusBar1.Panels["ConnectionText"].Text;
            }
            set
            {
                connectionText = value;
                if (m_BrowserPresenter.Plc == null)
                    ultraStatusBar1.Panels["ConnectionText"].Text = connectionText;
                else
                    ultraStatusBar1.Panels["ConnectionText"].Text = getComSettingsAsString();
                ultraStatusBar1.Panels["ConnectionText"].ToolTipText = ultraStatusBar1.Panels["ConnectionText"].Text;
            }
        }

        /// <summary>
        /// Joins the home-based path of the selected tree folder with the first selected list
        /// item's text, e.g. "...\Logs" and "a.csv" give "...\Logs\a.csv". The item is used whether
        /// it is a file or a folder, and "" is returned when no tree node or no list item is
        /// selected.
        /// </summary>
        public string SelectedFile()
        {
            string path = "";

            if (treeFolders.SelectedNode != null)
            {
                if (listFiles.SelectedItems.Count > 0)
                {
                    path = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
                    path = path + "\\" + listFiles.SelectedItems[0].Text;
                }
            }

            return path;
        }

        public enWorkingMode WorkingMode
        {
            get
            {
                return m_WorkingMode;
            }
            set
            {
                m_WorkingMode = value;
                // The toolbar lookup uses the key "ultraToolbar2"; a setting that does not match a
                // toolbar key changes no toolbar.
                if (m_WorkingMode == enWorkingMode.FileSelection)
                {
                    ultraToolbarsManager1.Toolbars["ultraToolbar2"].Visible = false;
                    listFiles.MultiSelect = false;
                    listFiles.AllowDrop = false;
                }
                else
                {
                    ultraToolbarsManager1.Toolbars["ultraToolbar2"].Visible = true;
                    listFiles.MultiSelect = true;
                    listFiles.AllowDrop = true;
                }
            }
        }

        /// <summary>
        /// Passed straight through to the presenter; it is the base joined with tree paths by
        /// GetFullPathFromHomeDirAndPath throughout this control.
        /// </summary>
        public SdFolder HomeDirectory
        {
            get
            {
                return m_BrowserPresenter.HomeDirectory;
            }
            set
            {
                m_BrowserPresenter.HomeDirectory = value;
            }

        }

        /// <summary>
        /// Runs the delegate on the UI thread. Invoke blocks the calling thread until the delegate
        /// finishes, and on the UI thread the delegate is simply called.
        /// </summary>
        protected void UpdateUI(MethodInvoker uiDelegate)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(uiDelegate);
            }
            else
            {

                uiDelegate();

            }
        }

        /// <summary>
        /// Centers the busy overlay, e.g. width 656 and overlay width 73 give Left = (656 - 73) / 2
        /// = 291, and height 334 gives Top = (334 - 73) / 2 = 130.
        /// </summary>
        private void Browser_Resize(object sender, EventArgs e)
        {
            BusyCursor.Left = (this.Width - BusyCursor.Width) / 2;
            BusyCursor.Top = (this.Height - BusyCursor.Height) / 2;
        }

        /// <summary>
        /// Selection changes can add or remove files from the selection, so delete and download are
        /// re-evaluated against the stored flags.
        /// </summary>
        private void listFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            ultraToolbarsManager1.Tools["btnDeleteFile"].SharedProps.Enabled = m_guiEnableState.Delete && checkDeleteEnableState();
            ultraToolbarsManager1.Tools["btnDownloadFile"].SharedProps.Enabled = m_guiEnableState.Download && checkDownloadEnableState();
        }

        /// <summary>
        /// Runs every 500 ms because clipboard changes raise no event here; paste is enabled only
        /// when the presenter allows it and the clipboard holds file-drop paths of which at least
        /// one has an extension.
        /// </summary>
        private void timerCheckPaste_Tick(object sender, EventArgs e)
        {
            ultraToolbarsManager1.Tools["btnPaste"].SharedProps.Enabled = m_guiEnableState.Paste && checkPasteEnableState(); 
        }

        /// <summary>
        /// ListToolItem is set only when a view was picked from the list. Unknown keys leave the
        /// view unchanged, and BeginUpdate/EndUpdate hold redraws while the view switches.
        /// </summary>
        private void ViewsClicked(object sender, ToolClickEventArgs e)
        {
            if (e.ListToolItem != null)
            {
                listFiles.BeginUpdate();
                switch (e.ListToolItem.Key)
                {
                    case "Icons":
                        listFiles.View = View.LargeIcon;
                        break;
                    case "List":
                        listFiles.View = View.List;
                        break;
                    case "Details":
                        listFiles.View = View.Details;
                        break;
                }

                listFiles.EndUpdate();
            }
        }

        /// <summary>
        /// Fills the list with the selected folder's subfolders first, then its files, using the
        /// Folder the presenter finds for the node's tree path. It ends by re-evaluating delete and
        /// download, because clearing the list drops the selection.
        /// </summary>
        private void treeFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string selectedFolderPath = e.Node.FullPath;
            m_SelectedDir = selectedFolderPath;
            Folder homeDir = m_BrowserPresenter.GetSdFolderFromPath(selectedFolderPath);
            // Mono's TreeView selects a neighbouring node while the tree is cleared for a relist,
            // and that folder may no longer be in the listing (no PLC).
            if (homeDir == null)
                return;

            listFiles.BeginUpdate();

            listFiles.Items.Clear();
            foreach (Folder folder in homeDir.Folders)
            {
                // Folder rows have an empty size and the type "File Folder". The Tag holds the
                // Folder object, which other handlers test with 'is Folder' to tell folders from
                // files.
                ListViewItem lvi = new ListViewItem(new string[] { folder.Name, "", "File Folder", folder.DateModified.ToString() });
                lvi.Tag = folder;
                // The folder's full path is home-based selected path plus its name;
                // isEvteriaDirectory decides between the unlocked and locked icons.
                string currentDir = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
                currentDir = currentDir + "\\" + folder.Name;
                // Folders reported by isEvteriaDirectory get the unlocked icon, all others the
                // locked one.
                if (m_BrowserPresenter.isEvteriaDirectory(currentDir))
                    lvi.ImageKey = "unlockedFolder.png";
                else
                    lvi.ImageKey = "lockedFolder.png";
                listFiles.Items.Add(lvi);
            }


            foreach (SdFile file in homeDir.Files)
            {
                // Extension without its dot, upper-cased, e.g. "log.txt" gives ".txt" then "TXT",
                // shown as type "TXT File". If GetExtension throws, ext stays empty and the type
                // reads " File".
                string ext = string.Empty;
                try
                {
                    ext = Path.GetExtension(file.Name);
                    if (ext != "")
                        ext = Path.GetExtension(file.Name).Substring(1).ToUpper();
                }
                catch
                {
                }
                ListViewItem tlvi = new ListViewItem(new string[] { file.Name, ExplorerPresenter.FileSizeAsString(file.Size), ext + " File" ,file.DateModified.ToString()});
                tlvi.Tag = file;
                // An image already keyed by the upper-case extension is reused; otherwise an icon
                // is looked up and added below.
                if (smallImageList.Images.ContainsKey(ext))
                {
                    tlvi.ImageKey = ext;
                }
                else
                {
                    // Extension read again, this time keeping its leading dot, e.g. ".txt"; this
                    // is the form passed to both icon lookups and used as the new image key.
                    ext = string.Empty;
                    try
                    {
                        ext = Path.GetExtension(file.Name);
                    }
                    catch
                    {
                    }
                    // icons[0] goes to the large list and icons[1] to the small list. The shell
                    // icons are tried when the registered lookup returns null or lacks either
                    // size.
                    Icon[] icons = FileTypeAndIcon.RegisteredFileType.GetIconFromExtension(ext);
                    if ((icons == null) || (icons[0] == null) || (icons[1] == null))
                        icons = FileTypeAndIcon.RegisteredFileType.GetShellIconsFromExtension(ext);
                    if (icons != null)
                    {
                        if ((icons[0] != null) || (icons[1] != null))
                        {
                            // Each list takes its own size when that icon exists and has non-zero
                            // width and height, else the other size, so both lists get an entry
                            // under the same key and switching views keeps the icon.
                            if ((icons[0] != null)&&(icons[0].Width!=0)&&(icons[0].Height!=0))
                                largeImageList.Images.Add(ext, icons[0]);
                            else
                                largeImageList.Images.Add(ext, icons[1]);
                            if ((icons[1] != null) && (icons[1].Width != 0) && (icons[1].Height != 0))
                                smallImageList.Images.Add(ext, icons[1]);
                            else
                                smallImageList.Images.Add(ext, icons[0]);

                            // Icons added with a dotted key such as ".txt" are not found by the
                            // upper-case "TXT" check above, so the lookup runs again for each
                            // file.
                            tlvi.ImageKey = ext;
                        }
                        else
                            tlvi.ImageKey = "File.png";
                    }
                    else
                        tlvi.ImageKey = "File.png";
                }
                listFiles.Items.Add(tlvi);
            }
            listFiles.EndUpdate();

            // The list was just rebuilt with no selection, so both buttons follow the
            // empty-selection checks.
            ultraToolbarsManager1.Tools["btnDeleteFile"].SharedProps.Enabled = m_guiEnableState.Delete && checkDeleteEnableState();
            ultraToolbarsManager1.Tools["btnDownloadFile"].SharedProps.Enabled = m_guiEnableState.Download && checkDownloadEnableState();
        }

        /// <summary>
        /// Recursively mirrors a Folder tree into TreeNodes. Each child node is added under
        /// parentNode; only at the top level (addToTree) are nodes also put in treeFolders.Nodes,
        /// and deeper levels reach the tree through their parents. Node Name is the folder name,
        /// which the Nodes[name] lookups in relist, double-click and Enter handling depend on.
        /// </summary>
        private void updateFoldersAndFilesLists(Folder folder, System.Windows.Forms.TreeNode parentNode, bool addToTree)
        {
            foreach (Folder f in folder.Folders)
            {
                System.Windows.Forms.TreeNode newNode = new System.Windows.Forms.TreeNode(f.Name);
                newNode.Text = f.Name;
                newNode.Name = f.Name;
                parentNode.Nodes.Add(newNode);
                if (addToTree)
                    treeFolders.Nodes.Add(newNode);
                // The node's FullPath is checked with isEvteriaDirectory; SelectedImageKey is set
                // to the same icon so selecting a node does not swap its picture.
                string currentDir = newNode.FullPath;
                if (m_BrowserPresenter.isEvteriaDirectory(currentDir))
                {
                    newNode.ImageKey = "unlockedFolder.png";
                    newNode.SelectedImageKey = "unlockedFolder.png";
                }
                else
                {
                    newNode.ImageKey = "lockedFolder.png";
                    newNode.SelectedImageKey = "lockedFolder.png";
                }
                updateFoldersAndFilesLists(f, newNode, false);
            }
        }

        /// <summary>
        /// The sender is the new home Folder; anything else is ignored. The tree is rebuilt, the
        /// list cleared, and the previously selected folder reselected, which makes AfterSelect
        /// refill the list.
        /// </summary>
        private void m_BrowserPresenter_OnDirRelist(object sender, EventArgs e)
        {
            Folder homeDir = sender as Folder;

            if (homeDir != null)
            {
                MethodInvoker ProcessDirRelist = delegate()
                {
                    // Mono's TreeView selects the selected node's following siblings while it is
                    // cleared, and treeFolders_AfterSelect then overwrites m_SelectedDir, so the
                    // folder to reselect is kept before the clear.
                    string selectedDir = m_SelectedDir;
                    treeFolders.BeginUpdate();
                    treeFolders.Nodes.Clear();
                    // Restores the path saved before Clear so the walk below uses the folder that
                    // was selected before the rebuild.
                    m_SelectedDir = selectedDir;
                    TreeNode rootNode = new TreeNode();

                    updateFoldersAndFilesLists(homeDir, rootNode, true);

                    treeFolders.EndUpdate();
                    treeFolders.Refresh();
                    // Emptied here; AfterSelect fills it when a node is selected below. With no
                    // nodes at all, the list stays empty and nothing is selected.
                    listFiles.Items.Clear();

                    if (treeFolders.Nodes.Count > 0)
                    {
                        if (m_SelectedDir == "")
                        {
                            treeFolders.SelectedNode = treeFolders.Nodes[0];
                        }
                        else
                        {
                            // Walks the saved path one segment at a time, e.g. "Logs\Day1" finds
                            // Nodes["Logs"] then its Nodes["Day1"]. A missing segment yields null,
                            // and any later step throws on null and is swallowed, so test ends
                            // null and the first root is selected.
                            string[] words = m_SelectedDir.Split('\\');
                            TreeNode test = null;
                            try
                            {
                                test = treeFolders.Nodes[words[0]];
                            }
                            catch{}
                            for (int i = 1; i < words.Length; i++)
                            {
                                try
                                {
                                    test = test.Nodes[words[i]];
                                }
                                catch { }
                            }
                            if (test == null)
                            {
                                treeFolders.SelectedNode = treeFolders.Nodes[0];
                            }
                            else
                            {
                                treeFolders.SelectedNode = test;
                            }
                        }
                    }
                };
                UpdateUI(ProcessDirRelist);
            }
        }
 
        /// <summary>
        /// The sender is the new GuiEnableState and is stored before the null check. Each button
        /// follows its flag, with delete, download and paste further limited by the selection or
        /// clipboard, and the Folders flag enables or disables the whole tree.
        /// </summary>
        private void m_BrowserPresenter_OnGuiEnableStateChanged(object sender, EventArgs e)
        {
            ExplorerPresenter.GuiEnableState guiEnableState = sender as ExplorerPresenter.GuiEnableState;
            m_guiEnableState = guiEnableState;

            if (guiEnableState != null)
            {
                MethodInvoker ProcessGuiEnableStateChanged = delegate()
                {
                    ultraToolbarsManager1.Tools["btnAbort"].SharedProps.Enabled = guiEnableState.Abort;
                    ultraToolbarsManager1.Tools["btnCopy"].SharedProps.Enabled = guiEnableState.Copy;
                    ultraToolbarsManager1.Tools["btnDeleteFile"].SharedProps.Enabled = guiEnableState.Delete && checkDeleteEnableState();
                    ultraToolbarsManager1.Tools["btnDownloadFile"].SharedProps.Enabled = guiEnableState.Download && checkDownloadEnableState();
                    ultraToolbarsManager1.Tools["btnUploadFile"].SharedProps.Enabled = guiEnableState.Upload;
                    ultraToolbarsManager1.Tools["btnPaste"].SharedProps.Enabled = guiEnableState.Paste && checkPasteEnableState();
                    ultraToolbarsManager1.Tools["btnRefresh"].SharedProps.Enabled = guiEnableState.Refresh;
                    ultraToolbarsManager1.Tools["btnBackupSD"].SharedProps.Enabled = guiEnableState.Backup;
                    ultraToolbarsManager1.Tools["btnEraseAll"].SharedProps.Enabled = guiEnableState.EraseAll;
                    treeFolders.Enabled = guiEnableState.Folders;
                };
                UpdateUI(ProcessGuiEnableStateChanged);
            }

        }

        /// <summary>
        /// The sender carries status text, color and progress. Any text containing "still aborting"
        /// is shown as "Request aborted by user".
        /// </summary>
        private void m_BrowserPresenter_OnNotify(object sender, EventArgs e)
        {
            ExplorerPresenter.Notifiy notify = sender as ExplorerPresenter.Notifiy;
            if (notify != null)
            {
                MethodInvoker ProcessNotify = delegate()
                {
                    if (notify.StatusText.Contains("still aborting"))
                        ultraStatusBar1.Panels["ActionText"].Text = "Request aborted by user";
                    else
                        ultraStatusBar1.Panels["ActionText"].Text = notify.StatusText;
                    ultraStatusBar1.Panels["ActionText"].ToolTipText = ultraStatusBar1.Panels["ActionText"].Text;
                    // Opaque white stands for the default color: white on the Black Office 2007
                    // scheme, otherwise dark blue (41, 32, 122).
                    if (notify.StatusTextColor == Color.FromArgb(255, 255, 255, 255))
                    {
                        if (Infragistics.Win.Office2007ColorTable.ColorScheme == Infragistics.Win.Office2007ColorScheme.Black)
                        {
                            ultraStatusBar1.Panels["ActionText"].Appearance.ForeColor = Color.White;
                        }
                        else
                        {
                            ultraStatusBar1.Panels["ActionText"].Appearance.ForeColor = Color.FromArgb(255, 41, 32, 122);
                        }
                    }
                    else
                    {
                        ultraStatusBar1.Panels["ActionText"].Appearance.ForeColor = notify.StatusTextColor;
                    }
                    // Minimum and maximum are set before the value so it is placed within the new
                    // range; the progress panel is then shown or hidden.
                    ultraStatusBar1.Panels["ProgressBar"].ProgressBarInfo.Minimum = notify.ProgressMin;
                    ultraStatusBar1.Panels["ProgressBar"].ProgressBarInfo.Maximum = notify.ProgressMax;
                    ultraStatusBar1.Panels["ProgressBar"].ProgressBarInfo.Value = notify.ProgressValue;
                    ultraStatusBar1.Panels["ProgressBar"].Visible = notify.ShowProgress;
                };
                UpdateUI(ProcessNotify);
            }
          
        }

        /// <summary>
        /// The sender is a boxed bool carrying the new visibility; any other sender makes the cast
        /// throw.
        /// </summary>
        private void m_BrowserPresenter_OnBusyCursorVisibleChange(object sender, EventArgs e)
        {
            bool busyCursorVisibility = (bool)sender;
            MethodInvoker ProcessBusyCursorVisibleChange = delegate()
            {
                BusyCursor.Visible = busyCursorVisibility;
            };
            UpdateUI(ProcessBusyCursorVisibleChange);
        }

        /// <summary>
        /// Dispatches on the tool key; the "ViewsList" key is raised when an item is picked from
        /// the Views popup list.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "btnRefresh":
                    reloadFilesList();
                    break;
                case "btnAbort":
                    abort();
                    break;
                case "btnDownloadFile":
                    downloadFilesAndFolders();
                    break;
                case "btnUploadFile":
                    uploadFiles();
                    break;
                case "btnDeleteFile":
                    deleteFiles();
                    break;
                case "btnCopy":
                    copyFiles();
                    break;
                case "btnPaste":
                    pasteFiles();
                    break;
                case "ViewsList":
                    ViewsClicked(sender, e);
                    break;
                case "btnBackupSD":
                    backupSD();
                    break;
                case "btnEraseAll":
                    eraseSD();
                    break;
            }
        }

        /// <summary>
        /// Double-clicking a folder selects the child tree node of the same name, which refills the
        /// list through AfterSelect. Double-clicking a file in SdBrowsing mode downloads it to the
        /// temp folder and opens it; any exception is swallowed.
        /// </summary>
        private void listFiles_DoubleClick(object sender, EventArgs e)
        {
            if (!m_guiEnableState.Files)
                return;

            try
            {
                if ((listFiles.SelectedItems.Count > 0) && (listFiles.SelectedItems[0].Tag is Folder))
                {
                    string folderText = listFiles.SelectedItems[0].Text;
                    treeFolders.SelectedNode = treeFolders.SelectedNode.Nodes[folderText];
                }
                else
                {
                    if (listFiles.SelectedItems.Count > 0)
                    {
                        if (m_WorkingMode == enWorkingMode.FileSelection)
                            return;
                        List<SdFile> fileNames = new List<SdFile>();
                        List<Folder> folderNames = new List<Folder>();
                        string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
                        fileNames.Add((SdFile)listFiles.SelectedItems[0].Tag);
                        // The trailing backslash is removed because openFileAfterDownload adds its
                        // own, e.g. "...\Temp\" becomes "...\Temp" and then "...\Temp\a.txt".
                        string destPath = Path.GetTempPath();
                        if (destPath[destPath.Length - 1] == '\\')
                            destPath = destPath.Substring(0, destPath.Length - 1);
                        // Handed to the presenter as the last argument of DownloadFilesAndFolders;
                        // it opens the first file from destPath.
                        MethodInvoker m = delegate()
                        {
                            openFileAfterDownload(dirText, fileNames, folderNames, destPath);
                        };
                        m_BrowserPresenter.DownloadFilesAndFolders(dirText, fileNames, folderNames, destPath, false, m);
                    }
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Cancels the menu when nothing is selected or the Files flag is off. Read is enabled for
        /// any selection; delete only when at least one selected item is a file.
        /// </summary>
        private void filesContextMenu_Opening(object sender, CancelEventArgs e)
        {
            if ((listFiles.SelectedItems.Count == 0) || (!m_guiEnableState.Files))
            {
                e.Cancel = true;
                return;
            }
            filesContextMenu.Items["readSelectedFilesAndFoldersToolStripMenuItem"].Enabled = checkDownloadEnableState();
            filesContextMenu.Items["deleteSelectedFilesToolStripMenuItem"].Enabled = checkDeleteEnableState();
        }

        /// <summary>
        /// Cancels the folder menu when no node is selected or the Folders flag is off.
        /// </summary>
        private void foldersMenu_Opening(object sender, CancelEventArgs e)
        {
            if ((treeFolders.SelectedNode == null) || (!m_guiEnableState.Folders))
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Selects the clicked node for any mouse button, so a right-click opens the folder menu
        /// for the node under the pointer.
        /// </summary>
        private void treeFolders_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeFolders.SelectedNode = e.Node;
        }

        /// <summary>
        /// Dispatches on the menu item Name set in the designer. Properties counts the selected
        /// files plus everything inside the selected folders, and shows the home-based location of
        /// the current folder.
        /// </summary>
        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch ((sender as ToolStripMenuItem).Name)
            {
                case "readSelectedFilesAndFoldersToolStripMenuItem":
                    downloadFilesAndFolders();
                    break;
                case "deleteSelectedFilesToolStripMenuItem":
                    deleteFiles();
                    break;
                case "propertiesToolStripMenuItem":
                    int numOfFiles,numOfFolders;
                    long totalSize; 
                    getSelectedFilesAndFoldersParams(out numOfFiles, out numOfFolders, out totalSize);
                    frmFilesProperties f = new frmFilesProperties();
                    f.NumOfFiles = numOfFiles;
                    f.NumOfFoldres = numOfFolders;
                    f.Size = totalSize;
                    f.FilesLocation = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
                    f.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Same dispatch for the folder tree menu; properties here cover the selected tree folder
        /// and all its contents.
        /// </summary>
        private void foldersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeFolders.SelectedNode == null)
                return;
            switch ((sender as ToolStripMenuItem).Name)
            {
                case "readSelectedFolder":
                    downloadSelectedFolder();
                    break;
                case "folderProperties":
                    int numOfFiles, numOfFolders;
                    long totalSize;
                    getSelectedFolderParams(out numOfFiles, out numOfFolders, out totalSize);
                    frmFilesProperties f = new frmFilesProperties();
                    f.NumOfFiles = numOfFiles;
                    f.NumOfFoldres = numOfFolders;
                    f.Size = totalSize;
                    f.FilesLocation = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
                    f.ShowDialog();
                    break;
            }
        }

        /// <summary>
        /// Enter on a selected folder opens it in the tree; Ctrl+V pastes, Ctrl+A selects all, and
        /// Delete deletes, each requiring exactly those modifiers and SdBrowsing mode. Exceptions
        /// are swallowed.
        /// </summary>
        private void listFiles_KeyUp(object sender, KeyEventArgs e)
        {
            if (!m_guiEnableState.Files)
                return;
            try
            {
                if ((listFiles.SelectedItems.Count > 0) && (listFiles.SelectedItems[0].Tag is Folder)&&(e.KeyValue==(int)Keys.Enter))
                {
                    string folderText = listFiles.SelectedItems[0].Text;
                    treeFolders.SelectedNode = treeFolders.SelectedNode.Nodes[folderText];
                }
                else
                {
                    if ((e.KeyValue == (int)System.Windows.Forms.Keys.V)&&(e.Control)&&(!e.Alt)&&(!e.Shift))
                    {
                        if (m_WorkingMode == enWorkingMode.FileSelection)
                            return;
                        pasteFiles();
                    }
                    else if ((e.KeyValue == (int)System.Windows.Forms.Keys.A) && (e.Control) && (!e.Alt) && (!e.Shift))
                    {
                        if (m_WorkingMode == enWorkingMode.FileSelection)
                            return;
                        listFiles.Focus();
                        // Select-all by keystrokes: Home moves to the first item and space selects
                        // it, then Shift+End extends the selection to the last item.
                        SendKeys.Send("{HOME} ");
                        SendKeys.Send("+{END}");
                    }
                    else if ((e.KeyValue == (int)System.Windows.Forms.Keys.Delete) && (!e.Control) && (!e.Alt) && (!e.Shift))
                    {
                        if (m_WorkingMode == enWorkingMode.FileSelection)
                            return;
                        deleteFiles();
                    }
                }
            }
            
            catch
            {
            }
            
        }

        /// <summary>
        /// Enter here still acts on the folder selected in the list, not the tree, and Ctrl+V
        /// pastes into the selected tree folder.
        /// </summary>
        private void treeFolders_KeyUp(object sender, KeyEventArgs e)
        {
            if (!m_guiEnableState.Files)
                return;
            try
            {
                if ((listFiles.SelectedItems.Count > 0) && (listFiles.SelectedItems[0].Tag is Folder) && (e.KeyValue == (int)Keys.Enter))
                {
                    string folderText = listFiles.SelectedItems[0].Text;
                    treeFolders.SelectedNode = treeFolders.SelectedNode.Nodes[folderText];
                }
                else
                {
                    if ((e.KeyValue == (int)System.Windows.Forms.Keys.V) && (e.Control) && (!e.Alt) && (!e.Shift))
                    {
                        if (m_WorkingMode == enWorkingMode.FileSelection)
                            return;
                        pasteFiles();
                    }
                }
            }

            catch
            {
            }
        }

        /// <summary>
        /// Only dropped paths with an extension are uploaded, e.g. "a.txt" is kept while "Docs" or
        /// "README" is skipped; nothing is sent if none remain.
        /// </summary>
        private void listFiles_DragDrop(object sender, DragEventArgs e)
        {
            if (m_WorkingMode == enWorkingMode.FileSelection)
                return;
            if (!m_guiEnableState.Files)
                return;

            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (treeFolders.SelectedNode == null)
                return;
            if (filenames == null)
                return;
            if (filenames.Count() == 0)
                return;
            string currentDir = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);

            List<string> filePaths = new List<string>();
            foreach (string file in filenames)
            {
                if (Path.GetExtension(file) != "")
                    filePaths.Add(file);
            }
            if (filePaths.Count() > 0)
                m_BrowserPresenter.UploadFiles(filePaths, currentDir);
        }

        /// <summary>
        /// Only file drops get an effect; other data keeps the default, so it cannot be dropped.
        /// </summary>
        private void listFiles_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.All;
        }

        #region private methods

        private void reloadFilesList()
        {
            // Relisting leads the presenter to raise OnDirRelist, which rebuilds the tree.
            m_BrowserPresenter.ReloadFilesList();
        }

        private void abort()
        {
            m_BrowserPresenter.Abort();
        }

        /// <summary>
        /// Asks for a local destination, splits the selected items into folders and files by their
        /// Tag type, and passes both lists with the home-based current folder to the presenter.
        /// </summary>
        private void downloadFilesAndFolders()
        {
            if (treeFolders.SelectedNode == null)
                return;
            if (!m_guiEnableState.Files)
                return;
            ListView.SelectedListViewItemCollection selectedIems = listFiles.SelectedItems;
            if (selectedIems.Count == 0)
                return;
            WFFolderBrowser.Library.WFFolderBrowserDialog folderBrowserDialog1 = new WFFolderBrowser.Library.WFFolderBrowserDialog();
            folderBrowserDialog1.FileName = folderDialogSelectedPath;
            // Any result other than true counts as cancel and leaves the remembered path
            // unchanged.
            if (folderBrowserDialog1.ShowDialog() != true)
                return;
            folderDialogSelectedPath = folderBrowserDialog1.FileName;

            List<SdFile> selectedFiles;
            List<Folder> selectedFolers;
            selectedFiles = new List<SdFile>();
            selectedFolers = new List<Folder>();

            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            foreach (ListViewItem item in selectedIems)
            {
                if (item.Tag is Folder)
                    selectedFolers.Add((Folder)item.Tag);
                else
                    selectedFiles.Add((SdFile)item.Tag);
            }
            m_BrowserPresenter.DownloadFilesAndFolders(dirText, selectedFiles, selectedFolers, folderBrowserDialog1.FileName, true, null);
        }

        /// <summary>
        /// Reads the whole folder selected in the tree. dirText is the path of the folder's parent,
        /// to which the folder's own name is joined.
        /// </summary>
        private void downloadSelectedFolder()
        {
            if (treeFolders.SelectedNode == null)
                return;
            if (!m_guiEnableState.Folders)
                return;

            WFFolderBrowser.Library.WFFolderBrowserDialog folderBrowserDialog1 = new WFFolderBrowser.Library.WFFolderBrowserDialog();
            folderBrowserDialog1.FileName = folderDialogSelectedPath;
            if (folderBrowserDialog1.ShowDialog() != true)
                return;
            folderDialogSelectedPath = folderBrowserDialog1.FileName;

            List<SdFile> selectedFiles;
            List<Folder> selectedFolers;
            selectedFiles = new List<SdFile>();
            selectedFolers = new List<Folder>();

            string folderPath = treeFolders.SelectedNode.FullPath;
            // Looked up with the tree path itself, as in AfterSelect, not with the home-based
            // path.
            Folder selectedfolder = m_BrowserPresenter.GetSdFolderFromPath(folderPath);
            selectedFolers.Add(selectedfolder);

            // A top-level node has no Parent, so "" is joined, meaning the home directory itself.
            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.Parent == null ? "" : treeFolders.SelectedNode.Parent.FullPath);
            m_BrowserPresenter.DownloadFilesAndFolders(dirText, selectedFiles, selectedFolers, folderBrowserDialog1.FileName, true, null);
        }

        /// <summary>
        /// Backs up the card by passing every top-level tree folder as a selected folder under the
        /// home directory; the callback then sets the status to "Backup Completed".
        /// </summary>
        private void backupSD()
        {

            WFFolderBrowser.Library.WFFolderBrowserDialog folderBrowserDialog1 = new WFFolderBrowser.Library.WFFolderBrowserDialog();
            folderBrowserDialog1.FileName = folderDialogSelectedPath;
            if (folderBrowserDialog1.ShowDialog() != true)
                return;
            folderDialogSelectedPath = folderBrowserDialog1.FileName;

            List<SdFile> selectedFiles;
            List<Folder> selectedFolers;
            selectedFiles = new List<SdFile>();
            selectedFolers = new List<Folder>();
            foreach(TreeNode node in treeFolders.Nodes)
            {
                string folderPath = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, node.FullPath);
                Folder selectedfolder = m_BrowserPresenter.GetSdFolderFromPath(folderPath);
                selectedFolers.Add(selectedfolder); 
            }

            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, "");
            // The status update is wrapped in UpdateUI so it works on whichever thread the
            // presenter runs the callback.
            MethodInvoker m = delegate()
            {
                MethodInvoker resetText = delegate()
                {
                    ultraStatusBar1.Panels["ActionText"].Text = "Backup Completed";
                    ultraStatusBar1.Panels["ActionText"].ToolTipText = ultraStatusBar1.Panels["ActionText"].Text;
                    if (Infragistics.Win.Office2007ColorTable.ColorScheme == Infragistics.Win.Office2007ColorScheme.Black)
                    {
                        ultraStatusBar1.Panels["ActionText"].Appearance.ForeColor = Color.White;
                    }
                    else
                    {
                        ultraStatusBar1.Panels["ActionText"].Appearance.ForeColor = Color.FromArgb(255, 41, 32, 122);
                    }
                };
                UpdateUI(resetText);
            };
            m_BrowserPresenter.DownloadFilesAndFolders(dirText, selectedFiles, selectedFolers, folderBrowserDialog1.FileName, true,m);
        }

        /// <summary>
        /// Passes every top-level tree folder to DeleteFilesAndFolders from the home directory,
        /// with an empty file list, after a Yes/No warning.
        /// </summary>
        private void eraseSD()
        {
            if (!m_guiEnableState.Files)
                return;

            // Only No returns; the dialog offers only Yes and No.
            if (MessageBox.Show(
                "You are about to delete all the files located on the SD.\r\nAll the files will be lost without a chance of restoring them.\r\nAre you absolutly sure you want to delete all the files?",
                "Confirm Files delete",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }

            List<SdFile> selectedFiles;
            List<Folder> selectedFolers;
            selectedFiles = new List<SdFile>();
            selectedFolers = new List<Folder>();
            foreach (TreeNode node in treeFolders.Nodes)
            {
                string folderPath = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, node.FullPath);
                Folder selectedfolder = m_BrowserPresenter.GetSdFolderFromPath(folderPath);
                selectedFolers.Add(selectedfolder);
            }

            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, "");
            m_BrowserPresenter.DeleteFilesAndFolders(dirText, selectedFiles,selectedFolers);

        }

        /// <summary>
        /// The outputs are zeroed first so early returns yield 0, 0, 0. The selected folder counts
        /// as one folder plus all its descendants. This also overwrites m_SelectedDir with the
        /// home-based path, which the next relist walks.
        /// </summary>
        private void getSelectedFolderParams(out int numOfFiles, out int numOfFolders, out long totalSize)
        {
            numOfFiles = 0;
            numOfFolders = 0;
            totalSize = 0;

            if (treeFolders.SelectedNode == null)
                return;
            if (!m_guiEnableState.Folders)
                return;

            List<SdFile> selectedFiles;
            List<Folder> selectedFolers;
            selectedFiles = new List<SdFile>();
            selectedFolers = new List<Folder>();

            string folderPath = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            m_SelectedDir = folderPath;
            Folder selectedfolder = m_BrowserPresenter.GetSdFolderFromPath(folderPath);
            selectedFolers.Add(selectedfolder);
            getFoldersParams(selectedFolers, ref numOfFiles, ref numOfFolders, ref totalSize);

        }

        /// <summary>
        /// Counts the selected files and, recursively, the selected folders. E.g. a.txt (10 bytes)
        /// plus folder X holding b.txt (5 bytes) and an empty subfolder Y gives 2 files, 2 folders,
        /// 15 bytes.
        /// </summary>
        private void getSelectedFilesAndFoldersParams(out int numOfFiles, out int numOfFolders, out long totalSize)
        {
            numOfFiles = 0;
            numOfFolders = 0;
            totalSize = 0;

            List<SdFile> selectedFiles;
            List<Folder> selectedFolders;
            selectedFiles = new List<SdFile>();
            selectedFolders = new List<Folder>();

            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            foreach (ListViewItem item in listFiles.SelectedItems)
            {
                if (item.Tag is Folder)
                    selectedFolders.Add((Folder)item.Tag);
                else
                    selectedFiles.Add((SdFile)item.Tag);
            }
            getFilesParams(selectedFiles, ref numOfFiles, ref numOfFolders, ref totalSize);
            getFoldersParams(selectedFolders, ref numOfFiles, ref numOfFolders, ref totalSize);
        }

        /// <summary>
        /// Adds one per file and its Size to the running totals passed by ref.
        /// </summary>
        private void getFilesParams(List<SdFile> files, ref int numOfFiles, ref int numOfFolders, ref long totalSize)
        {
            foreach (SdFile file in files)
            {
                numOfFiles=numOfFiles+1;
                totalSize = totalSize+file.Size;
            }
        }

        /// <summary>
        /// Counts each folder, adds its files, then recurses into its subfolders, so totals cover
        /// every depth.
        /// </summary>
        private void getFoldersParams(List<Folder> folders, ref int numOfFiles, ref int numOfFolders, ref long totalSize)
        {
            foreach (Folder folder in folders)
            {
                numOfFolders=numOfFolders+1;
                getFilesParams(folder.Files, ref numOfFiles, ref numOfFolders, ref totalSize);
                getFoldersParams(folder.Folders, ref numOfFiles, ref numOfFolders, ref totalSize);
            }
        }
        /// <summary>
        /// Lets the user choose several local files and passes every chosen path for upload to the
        /// selected SD folder.
        /// </summary>
        private void uploadFiles()
        {
            if (treeFolders.SelectedNode == null)
                return;
            OpenFileDialog browseFile = new OpenFileDialog();
            browseFile.Multiselect = true;
            if (browseFile.ShowDialog() != DialogResult.OK)
                return;
            if (browseFile.FileNames.Count() == 0)
                return;

            string currentDir = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            List<string> filePaths = System.Linq.Enumerable.ToList<string>(browseFile.FileNames);
            m_BrowserPresenter.UploadFiles(filePaths, currentDir);
        }

        /// <summary>
        /// Only file items are collected, as full home-based paths such as "...\Logs\a.csv";
        /// selected folders are skipped. The user must confirm first.
        /// </summary>
        private void deleteFiles()
        {
            if (treeFolders.SelectedNode == null)
                return;
            if (!m_guiEnableState.Files)
                return;
            ListView.SelectedListViewItemCollection selectedIems = listFiles.SelectedItems;
            if (selectedIems.Count == 0)
                return;
            if (MessageBox.Show(
                "Are you sure you want to delete the selected file(s)?",
                "Confirm File(s) delete",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.No)
            {
                return;
            }
            List<string> fileNames = new List<string>();
            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            foreach (ListViewItem file in selectedIems)
            {
                if (!(file.Tag is Folder))
                {
                    string name = dirText + "\\" + file.Text;
                    fileNames.Add(name);
                }
            }


            m_BrowserPresenter.DeleteFiles(fileNames);
        }

        /// <summary>
        /// Places the full SD paths of the selected files, not folders, on the clipboard in
        /// FileDrop format.
        /// </summary>
        private void copyFiles()
        {
            if (treeFolders.SelectedNode == null)
                return;
            if (!m_guiEnableState.Files)
                return;
            ListView.SelectedListViewItemCollection selectedIems = listFiles.SelectedItems;
            if (selectedIems.Count == 0)
                return;
            List<string> fileNames = new List<string>();
            string dirText = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            foreach (ListViewItem file in selectedIems)
            {
                if (!(file.Tag is Folder))
                {
                    string name = dirText + "\\" + file.Text;
                    fileNames.Add(name);
                }
            }
            Clipboard.SetData(DataFormats.FileDrop, fileNames.ToArray());
        }

        /// <summary>
        /// Every clipboard path is passed for upload; the extension test applies only in
        /// checkPasteEnableState, which decides whether the button is enabled.
        /// </summary>
        private void pasteFiles()
        {
            if (treeFolders.SelectedNode == null)
                return;
            if (!m_guiEnableState.Files)
                return;

            string[] filenames = (string[])Clipboard.GetData(DataFormats.FileDrop);
            if (filenames == null)
                return;
            if (filenames.Count() == 0)
                return;
            string currentDir = ExplorerPresenter.GetFullPathFromHomeDirAndPath(HomeDirectory, treeFolders.SelectedNode.FullPath);
            List<string> filePaths = System.Linq.Enumerable.ToList<string>(filenames);
            m_BrowserPresenter.UploadFiles(filePaths, currentDir);

        }

        /// <summary>
        /// Starts a process for destPath joined with the first file's name; nothing happens when
        /// the file list is empty.
        /// </summary>
        private void openFileAfterDownload(string currentDir, List<SdFile> files, List<Folder> folders, string destPath)
        {
            if (files.Count() == 0)
                return;
            Process extProcess = new Process();
            extProcess.StartInfo.FileName = destPath + "\\" + files[0].Name;
            extProcess.EnableRaisingEvents = false;
            extProcess.Start();


        }

        /// <summary>
        /// Download needs just one selected item, file or folder.
        /// </summary>
        private bool checkDownloadEnableState()
        {
            if (listFiles.SelectedItems.Count > 0)
                return true;
            return false;
        }

        /// <summary>
        /// True when at least one selected item is not a Folder, e.g. a folder plus a file gives
        /// true, and only folders give false.
        /// </summary>
        private bool checkDeleteEnableState()
        {

            if (listFiles.SelectedItems.Count == 0)
                return false;
            foreach (var selectedItem in listFiles.SelectedItems)
            {
                if (!(((ListViewItem)selectedItem).Tag is Folder))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True when a tree folder is selected and the clipboard's FileDrop list has a path with an
        /// extension, e.g. ["Docs", "a.txt"] gives true and ["Docs"] gives false.
        /// </summary>
        private bool checkPasteEnableState()
        {
            if (treeFolders.SelectedNode == null)
                return false;
            string[] filenames = (string[])Clipboard.GetData(DataFormats.FileDrop);
            if (filenames == null)
                return false;
            if (filenames.Count() == 0)
                return false;
            foreach (string file in filenames)
            {
                if (Path.GetExtension(file) != "")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the connection description for the PLC's channel type; callers call it only when
        /// Plc is set. A PlcName read that throws leaves "undefined", and a channel of any other
        /// type gives "".
        /// </summary>
        private string getComSettingsAsString()
        {
            string os = "";
            
            string plcName = "";
            try
            {
                plcName = m_BrowserPresenter.Plc.PlcName;
            }
            catch { }
            if (m_BrowserPresenter.Plc.PLCChannel is Serial)
            {
                Serial ser = m_BrowserPresenter.Plc.PLCChannel as Serial;
                // Strips the "BR" and "DB" text from the baud rate and data bits, e.g. a value
                // printed as "BR9600" becomes "9600".
                os = "Serial: " + ser.PortName.ToString() + ", " +
                    ser.BaudRate.ToString().Replace("BR", "") + ", " +
                   "(" + ser.DataBits.ToString().Replace("DB", "") + ", " + ser.Parity.ToString() + ", " + ser.StopBits.ToString() + "), " +
                    "Unit ID:" + m_BrowserPresenter.Plc.UnitId.ToString() +
                    ", PLC Name: ";
                if (plcName != "")
                    os = os + "'" + plcName + "'";
                else
                    os = os + "undefined";
            }
            else if (m_BrowserPresenter.Plc.PLCChannel is Ethernet)
            {
                Ethernet et = m_BrowserPresenter.Plc.PLCChannel as Ethernet;
                os = "Ethernet (Call, " + et.Protocol.ToString() + "): " +
                    et.RemoteIP.ToString() + ":" + et.RemotePort.ToString() +
                    ", Unit ID:" + m_BrowserPresenter.Plc.UnitId.ToString() +
                    ", PLC Name: ";
                if (plcName != "")
                    os = os + "'" + plcName + "'";
                else
                    os = os + "undefined";
            }
            else if (m_BrowserPresenter.Plc.PLCChannel is EthernetListener)
            {
                EthernetListener el = m_BrowserPresenter.Plc.PLCChannel as EthernetListener;
                os = "Listener, Port: " + el.LocalPort.ToString() +
                    ", Unit ID:" + m_BrowserPresenter.Plc.UnitId.ToString() +
                    ", PLC Name: ";
                if (plcName != "")
                    os = os + "'" + plcName + "'";
                else
                    os = os + "undefined";
            }
            return os;
        }
        #endregion
    }
}
