namespace Evteria.SdCardExplorer
{
    partial class SdCardExplorer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel3 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SdCardExplorer));
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("UltraToolbar2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAbort");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDownloadFile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUploadFile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnBackupSD");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopy");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPaste");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDeleteFile");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnEraseAll");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Views");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnRefresh");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDownloadFile");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnUploadFile");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnDeleteFile");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnAbort");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnCopy");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnPaste");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ListTool listTool1 = new Infragistics.Win.UltraWinToolbars.ListTool("ViewsList");
            Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem1 = new Infragistics.Win.UltraWinToolbars.ListToolItem("Icons");
            Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem2 = new Infragistics.Win.UltraWinToolbars.ListToolItem("List");
            Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem3 = new Infragistics.Win.UltraWinToolbars.ListToolItem("Details");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Views");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ListTool listTool2 = new Infragistics.Win.UltraWinToolbars.ListTool("ViewsList");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnBackupSD");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("btnEraseAll");
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.Browser_Fill_Panel = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeFolders = new System.Windows.Forms.TreeView();
            this.foldersMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.readSelectedFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.folderProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.pnlFolders = new System.Windows.Forms.Panel();
            this.lblFolders = new System.Windows.Forms.Label();
            this.listFiles = new FlickerFreeListView();
            this.ColName = new System.Windows.Forms.ColumnHeader();
            this.ColSize = new System.Windows.Forms.ColumnHeader();
            this.ColType = new System.Windows.Forms.ColumnHeader();
            this.ColDateModified = new System.Windows.Forms.ColumnHeader();
            this.filesContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.readSelectedFilesAndFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.largeImageList = new System.Windows.Forms.ImageList(this.components);
            this._Browser_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._Browser_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Browser_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._Browser_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.timerCheckPaste = new System.Windows.Forms.Timer(this.components);
            this.BusyCursor = new TransparentControl();
            this.Browser_Fill_Panel.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.foldersMenu.SuspendLayout();
            this.pnlFolders.SuspendLayout();
            this.filesContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraStatusBar1
            // 
            this.ultraStatusBar1.Location = new System.Drawing.Point(0, 311);
            this.ultraStatusBar1.Name = "ultraStatusBar1";
            this.ultraStatusBar1.Padding = new Infragistics.Win.UltraWinStatusBar.UIElementMargins(0, 2, 2, 0);
            ultraStatusPanel1.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4Thick;
            ultraStatusPanel1.Key = "ProgressBar";
            ultraStatusPanel1.ProgressBarInfo.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.SegmentedPartial;
            ultraStatusPanel1.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            ultraStatusPanel1.Width = 200;
            ultraStatusPanel2.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4Thick;
            ultraStatusPanel2.Key = "ActionText";
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel2.Width = 150;
            ultraStatusPanel2.WrapText = Infragistics.Win.DefaultableBoolean.False;
            ultraStatusPanel3.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4Thick;
            ultraStatusPanel3.Key = "ConnectionText";
            ultraStatusPanel3.Width = 350;
            ultraStatusPanel3.WrapText = Infragistics.Win.DefaultableBoolean.False;
            this.ultraStatusBar1.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2,
            ultraStatusPanel3});
            this.ultraStatusBar1.Size = new System.Drawing.Size(656, 23);
            this.ultraStatusBar1.TabIndex = 0;
            this.ultraStatusBar1.Text = "ultraStatusBar1";
            this.ultraStatusBar1.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2007;
            // 
            // Browser_Fill_Panel
            // 
            this.Browser_Fill_Panel.Controls.Add(this.splitContainer1);
            this.Browser_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Browser_Fill_Panel.Location = new System.Drawing.Point(0, 46);
            this.Browser_Fill_Panel.Name = "Browser_Fill_Panel";
            this.Browser_Fill_Panel.Size = new System.Drawing.Size(656, 265);
            this.Browser_Fill_Panel.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeFolders);
            this.splitContainer1.Panel1.Controls.Add(this.pnlFolders);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listFiles);
            this.splitContainer1.Size = new System.Drawing.Size(656, 265);
            this.splitContainer1.SplitterDistance = 200;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeFolders
            // 
            this.treeFolders.AllowDrop = true;
            this.treeFolders.ContextMenuStrip = this.foldersMenu;
            this.treeFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFolders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.treeFolders.HideSelection = false;
            this.treeFolders.ImageIndex = 0;
            this.treeFolders.ImageList = this.smallImageList;
            this.treeFolders.Location = new System.Drawing.Point(0, 23);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.SelectedImageIndex = 0;
            this.treeFolders.Size = new System.Drawing.Size(200, 242);
            this.treeFolders.TabIndex = 4;
            this.treeFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeFolders_AfterSelect);
            this.treeFolders.KeyUp += new System.Windows.Forms.KeyEventHandler(this.treeFolders_KeyUp);
            this.treeFolders.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFolders_NodeMouseClick);
            // 
            // foldersMenu
            // 
            this.foldersMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readSelectedFolder,
            this.toolStripSeparator2,
            this.folderProperties});
            this.foldersMenu.Name = "foldersMenu";
            this.foldersMenu.Size = new System.Drawing.Size(177, 54);
            this.foldersMenu.Opening += new System.ComponentModel.CancelEventHandler(this.foldersMenu_Opening);
            // 
            // readSelectedFolder
            // 
            this.readSelectedFolder.Name = "readSelectedFolder";
            this.readSelectedFolder.Size = new System.Drawing.Size(176, 22);
            this.readSelectedFolder.Text = "Read Selected Folder";
            this.readSelectedFolder.Click += new System.EventHandler(this.foldersToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(173, 6);
            // 
            // folderProperties
            // 
            this.folderProperties.Name = "folderProperties";
            this.folderProperties.Size = new System.Drawing.Size(176, 22);
            this.folderProperties.Text = "Properties";
            this.folderProperties.Click += new System.EventHandler(this.foldersToolStripMenuItem_Click);
            // 
            // smallImageList
            // 
            this.smallImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallImageList.ImageStream")));
            this.smallImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.smallImageList.Images.SetKeyName(0, "unlockedFolder.png");
            this.smallImageList.Images.SetKeyName(1, "lockedFolder.png");
            this.smallImageList.Images.SetKeyName(2, "File.png");
            // 
            // pnlFolders
            // 
            this.pnlFolders.Controls.Add(this.lblFolders);
            this.pnlFolders.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFolders.Location = new System.Drawing.Point(0, 0);
            this.pnlFolders.Name = "pnlFolders";
            this.pnlFolders.Size = new System.Drawing.Size(200, 23);
            this.pnlFolders.TabIndex = 2;
            // 
            // lblFolders
            // 
            this.lblFolders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFolders.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.lblFolders.Location = new System.Drawing.Point(0, 0);
            this.lblFolders.Name = "lblFolders";
            this.lblFolders.Size = new System.Drawing.Size(200, 23);
            this.lblFolders.TabIndex = 2;
            this.lblFolders.Text = " Folders";
            this.lblFolders.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listFiles
            // 
            this.listFiles.AllowDrop = true;
            this.listFiles.BackColor = System.Drawing.SystemColors.Window;
            this.listFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColName,
            this.ColSize,
            this.ColType,
            this.ColDateModified});
            this.listFiles.ContextMenuStrip = this.filesContextMenu;
            this.listFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.listFiles.ForeColor = System.Drawing.SystemColors.WindowText;
            this.listFiles.HideSelection = false;
            this.listFiles.LargeImageList = this.largeImageList;
            this.listFiles.Location = new System.Drawing.Point(0, 0);
            this.listFiles.Name = "listFiles";
            this.listFiles.Size = new System.Drawing.Size(452, 265);
            this.listFiles.SmallImageList = this.smallImageList;
            this.listFiles.TabIndex = 0;
            this.listFiles.UseCompatibleStateImageBehavior = false;
            this.listFiles.View = System.Windows.Forms.View.Details;
            this.listFiles.SelectedIndexChanged += new System.EventHandler(this.listFiles_SelectedIndexChanged);
            this.listFiles.DoubleClick += new System.EventHandler(this.listFiles_DoubleClick);
            this.listFiles.DragDrop += new System.Windows.Forms.DragEventHandler(this.listFiles_DragDrop);
            this.listFiles.DragEnter += new System.Windows.Forms.DragEventHandler(this.listFiles_DragEnter);
            this.listFiles.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listFiles_KeyUp);
            // 
            // ColName
            // 
            this.ColName.Text = "Name";
            this.ColName.Width = 140;
            // 
            // ColSize
            // 
            this.ColSize.Text = "Size";
            this.ColSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColSize.Width = 90;
            // 
            // ColType
            // 
            this.ColType.Text = "Type";
            this.ColType.Width = 86;
            // 
            // ColDateModified
            // 
            this.ColDateModified.Text = "Date Modified";
            this.ColDateModified.Width = 132;
            // 
            // filesContextMenu
            // 
            this.filesContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.readSelectedFilesAndFoldersToolStripMenuItem,
            this.deleteSelectedFilesToolStripMenuItem,
            this.toolStripSeparator1,
            this.propertiesToolStripMenuItem});
            this.filesContextMenu.Name = "filesContextMenu";
            this.filesContextMenu.Size = new System.Drawing.Size(227, 76);
            this.filesContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.filesContextMenu_Opening);
            // 
            // readSelectedFilesAndFoldersToolStripMenuItem
            // 
            this.readSelectedFilesAndFoldersToolStripMenuItem.Name = "readSelectedFilesAndFoldersToolStripMenuItem";
            this.readSelectedFilesAndFoldersToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.readSelectedFilesAndFoldersToolStripMenuItem.Text = "Read Selected Files and Folders";
            this.readSelectedFilesAndFoldersToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // deleteSelectedFilesToolStripMenuItem
            // 
            this.deleteSelectedFilesToolStripMenuItem.Name = "deleteSelectedFilesToolStripMenuItem";
            this.deleteSelectedFilesToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.deleteSelectedFilesToolStripMenuItem.Text = "Delete Selected Files";
            this.deleteSelectedFilesToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(223, 6);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // largeImageList
            // 
            this.largeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("largeImageList.ImageStream")));
            this.largeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.largeImageList.Images.SetKeyName(0, "unlockedFolder.png");
            this.largeImageList.Images.SetKeyName(1, "lockedFolder.png");
            this.largeImageList.Images.SetKeyName(2, "File.png");
            // 
            // _Browser_Toolbars_Dock_Area_Right
            // 
            this._Browser_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Browser_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(230)))), ((int)(((byte)(246)))));
            this._Browser_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._Browser_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Browser_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(656, 46);
            this._Browser_Toolbars_Dock_Area_Right.Name = "_Browser_Toolbars_Dock_Area_Right";
            this._Browser_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 265);
            this._Browser_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.LockToolbars = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2007;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.FloatingLocation = new System.Drawing.Point(398, 141);
            ultraToolbar1.FloatingSize = new System.Drawing.Size(172, 120);
            buttonTool1.InstanceProps.Caption = "Refresh Files and Folders List";
            buttonTool1.InstanceProps.IsFirstInGroup = true;
            buttonTool2.InstanceProps.Caption = "Abort Action";
            buttonTool2.InstanceProps.IsFirstInGroup = true;
            buttonTool3.InstanceProps.Caption = "Read Selected Files and Folders from SD";
            buttonTool3.InstanceProps.IsFirstInGroup = true;
            buttonTool4.InstanceProps.Caption = "Write Files to SD";
            buttonTool6.InstanceProps.Caption = "Copy Selected Files to Clipboard";
            buttonTool6.InstanceProps.IsFirstInGroup = true;
            buttonTool7.InstanceProps.Caption = "Paste Files From Clipboard";
            buttonTool7.InstanceProps.IsFirstInGroup = true;
            buttonTool8.InstanceProps.Caption = "Delete Selected Files";
            buttonTool8.InstanceProps.IsFirstInGroup = true;
            popupMenuTool1.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            popupMenuTool1});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Text = "UltraToolbar2";
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance12.Image = resources.GetObject("appearance12.Image");
            buttonTool10.SharedProps.AppearancesLarge.Appearance = appearance12;
            buttonTool10.SharedProps.Caption = "btnRefresh";
            appearance14.Image = resources.GetObject("appearance14.Image");
            buttonTool11.SharedProps.AppearancesLarge.Appearance = appearance14;
            buttonTool11.SharedProps.Caption = "Read Selected Files and Folders from SD";
            appearance15.Image = resources.GetObject("appearance15.Image");
            buttonTool12.SharedProps.AppearancesLarge.Appearance = appearance15;
            buttonTool12.SharedProps.Caption = "Write Files to SD";
            appearance11.Image = resources.GetObject("appearance11.Image");
            buttonTool13.SharedProps.AppearancesLarge.Appearance = appearance11;
            buttonTool13.SharedProps.Caption = "Delete selected files";
            buttonTool13.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            appearance13.Image = resources.GetObject("appearance13.Image");
            buttonTool14.SharedProps.AppearancesLarge.Appearance = appearance13;
            buttonTool14.SharedProps.Caption = "Abort action";
            appearance16.Image = resources.GetObject("appearance16.Image");
            buttonTool15.SharedProps.AppearancesLarge.Appearance = appearance16;
            buttonTool15.SharedProps.Caption = "Copy selected file to Clipboard";
            buttonTool15.SharedProps.Visible = false;
            appearance17.Image = resources.GetObject("appearance17.Image");
            buttonTool16.SharedProps.AppearancesLarge.Appearance = appearance17;
            buttonTool16.SharedProps.Caption = "Paste files from Clipboard";
            listToolItem1.Key = "Icons";
            listToolItem1.Text = "Icons";
            listToolItem2.Key = "List";
            listToolItem2.Text = "List";
            listToolItem3.Key = "Details";
            listToolItem3.Text = "Details";
            listTool1.ListToolItemsInternal.Add(listToolItem1);
            listTool1.ListToolItemsInternal.Add(listToolItem2);
            listTool1.ListToolItemsInternal.Add(listToolItem3);
            listTool1.SharedProps.Caption = "ViewsList";
            listTool1.SharedProps.CustomizerCaption = "&More Items...";
            appearance18.Image = resources.GetObject("appearance18.Image");
            popupMenuTool2.SharedProps.AppearancesSmall.Appearance = appearance18;
            popupMenuTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            listTool2});
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool17.SharedProps.AppearancesLarge.Appearance = appearance19;
            buttonTool17.SharedProps.Caption = "Backup All SD Files and Folders into Local Drive";
            appearance20.Image = resources.GetObject("appearance20.Image");
            buttonTool18.SharedProps.AppearancesLarge.Appearance = appearance20;
            buttonTool18.SharedProps.Caption = "Erase All Files on SD";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool10,
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            buttonTool16,
            listTool1,
            popupMenuTool2,
            buttonTool17,
            buttonTool18});
            this.ultraToolbarsManager1.UseLargeImagesOnToolbar = true;
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _Browser_Toolbars_Dock_Area_Left
            // 
            this._Browser_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Browser_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(230)))), ((int)(((byte)(246)))));
            this._Browser_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._Browser_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Browser_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 46);
            this._Browser_Toolbars_Dock_Area_Left.Name = "_Browser_Toolbars_Dock_Area_Left";
            this._Browser_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 265);
            this._Browser_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _Browser_Toolbars_Dock_Area_Bottom
            // 
            this._Browser_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Browser_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(230)))), ((int)(((byte)(246)))));
            this._Browser_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._Browser_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Browser_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 311);
            this._Browser_Toolbars_Dock_Area_Bottom.Name = "_Browser_Toolbars_Dock_Area_Bottom";
            this._Browser_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(656, 0);
            this._Browser_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _Browser_Toolbars_Dock_Area_Top
            // 
            this._Browser_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._Browser_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(230)))), ((int)(((byte)(246)))));
            this._Browser_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._Browser_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Browser_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._Browser_Toolbars_Dock_Area_Top.Name = "_Browser_Toolbars_Dock_Area_Top";
            this._Browser_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(656, 46);
            this._Browser_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // timerCheckPaste
            // 
            this.timerCheckPaste.Enabled = true;
            this.timerCheckPaste.Interval = 500;
            this.timerCheckPaste.Tick += new System.EventHandler(this.timerCheckPaste_Tick);
            // 
            // BusyCursor
            // 
            this.BusyCursor.BackColor = System.Drawing.Color.Transparent;
            this.BusyCursor.Image = ((System.Drawing.Image)(resources.GetObject("BusyCursor.Image")));
            this.BusyCursor.Location = new System.Drawing.Point(122, 93);
            this.BusyCursor.Name = "BusyCursor";
            this.BusyCursor.Size = new System.Drawing.Size(73, 73);
            this.BusyCursor.TabIndex = 6;
            this.BusyCursor.Visible = false;
            // 
            // SdCardExplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Browser_Fill_Panel);
            this.Controls.Add(this.BusyCursor);
            this.Controls.Add(this._Browser_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._Browser_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._Browser_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._Browser_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraStatusBar1);
            this.Name = "SdCardExplorer";
            this.Size = new System.Drawing.Size(656, 334);
            this.Resize += new System.EventHandler(this.Browser_Resize);
            this.Browser_Fill_Panel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.foldersMenu.ResumeLayout(false);
            this.pnlFolders.ResumeLayout(false);
            this.filesContextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;
        private System.Windows.Forms.Panel Browser_Fill_Panel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ColumnHeader ColName;
        private System.Windows.Forms.ColumnHeader ColSize;
        private System.Windows.Forms.ColumnHeader ColType;
        private System.Windows.Forms.ColumnHeader ColDateModified;
        private System.Windows.Forms.Panel pnlFolders;
        private TransparentControl BusyCursor;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Browser_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Browser_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Browser_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _Browser_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.ImageList smallImageList;
        private System.Windows.Forms.TreeView treeFolders;
        private System.Windows.Forms.ImageList largeImageList;
        private FlickerFreeListView listFiles;
        private System.Windows.Forms.Label lblFolders;
        private System.Windows.Forms.Timer timerCheckPaste;
        private System.Windows.Forms.ContextMenuStrip filesContextMenu;
        private System.Windows.Forms.ToolStripMenuItem readSelectedFilesAndFoldersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteSelectedFilesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip foldersMenu;
        private System.Windows.Forms.ToolStripMenuItem readSelectedFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem folderProperties;
    }
}
