namespace TeltaRio
{
	partial class MainView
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolNew");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolOpen");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("Recent Projects");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent3");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent4");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent5");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent6");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent7");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent8");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent9");
			Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribHome");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolNew");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolOpen");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup4 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup4");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolImportSdFolder");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExportToExcel");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExportToCSV");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup5 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup5");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolPrint");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
			Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup3");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolNew");
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolOpen");
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
			Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolImportSdFolder");
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolPrint");
			Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExportToExcel");
			Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExportToCSV");
			Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("Recent Projects");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent1");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent2");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent3");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent4");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent5");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent6");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent7");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent8");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Recent9");
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane1 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.Floating, new System.Guid("f8b034c8-89b4-4aee-8777-ad3ab0145ba3"));
			Infragistics.Win.UltraWinDock.DockAreaPane dockAreaPane2 = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedLeft, new System.Guid("d7bc0438-4e0a-4231-8518-e71e153a6941"));
			Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("3df77221-87b8-49ff-a75b-5987d583e920"), new System.Guid("f8b034c8-89b4-4aee-8777-ad3ab0145ba3"), 0, new System.Guid("d7bc0438-4e0a-4231-8518-e71e153a6941"), 0);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
			this.pnlSolutionExplorer = new System.Windows.Forms.Panel();
			this.solutionExplorer1 = new Evteria_SD_Card_Suite.Panes.SolutionExplorer();
			this.MainView_Fill_Panel = new System.Windows.Forms.Panel();
			this.pnlNodeView = new System.Windows.Forms.Panel();
			this._MainView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
			this._MainView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._MainView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.ultraDockManager1 = new Infragistics.Win.UltraWinDock.UltraDockManager();
			this._MainViewUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainViewUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainViewUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainViewUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
			this._MainViewAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
			this.dockableWindow1 = new Infragistics.Win.UltraWinDock.DockableWindow();
			this.windowDockingArea2 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.windowDockingArea3 = new Infragistics.Win.UltraWinDock.WindowDockingArea();
			this.pnlSolutionExplorer.SuspendLayout();
			this.MainView_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).BeginInit();
			this.dockableWindow1.SuspendLayout();
			this.windowDockingArea3.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlSolutionExplorer
			// 
			this.pnlSolutionExplorer.BackColor = System.Drawing.SystemColors.Window;
			this.pnlSolutionExplorer.Controls.Add(this.solutionExplorer1);
			this.pnlSolutionExplorer.Location = new System.Drawing.Point(0, 18);
			this.pnlSolutionExplorer.Name = "pnlSolutionExplorer";
			this.pnlSolutionExplorer.Size = new System.Drawing.Size(293, 530);
			this.pnlSolutionExplorer.TabIndex = 0;
			// 
			// solutionExplorer1
			// 
			this.solutionExplorer1.BackColor = System.Drawing.SystemColors.Window;
			this.solutionExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.solutionExplorer1.Location = new System.Drawing.Point(0, 0);
			this.solutionExplorer1.Name = "solutionExplorer1";
			this.solutionExplorer1.Size = new System.Drawing.Size(293, 530);
			this.solutionExplorer1.TabIndex = 0;
			// 
			// MainView_Fill_Panel
			// 
			this.MainView_Fill_Panel.Controls.Add(this.pnlNodeView);
			this.MainView_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.MainView_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.MainView_Fill_Panel.Location = new System.Drawing.Point(306, 158);
			this.MainView_Fill_Panel.Name = "MainView_Fill_Panel";
			this.MainView_Fill_Panel.Size = new System.Drawing.Size(686, 534);
			this.MainView_Fill_Panel.TabIndex = 0;
			// 
			// pnlNodeView
			// 
			this.pnlNodeView.BackColor = System.Drawing.SystemColors.Window;
			this.pnlNodeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlNodeView.Location = new System.Drawing.Point(0, 0);
			this.pnlNodeView.Name = "pnlNodeView";
			this.pnlNodeView.Size = new System.Drawing.Size(686, 534);
			this.pnlNodeView.TabIndex = 0;
			// 
			// _MainView_Toolbars_Dock_Area_Left
			// 
			this._MainView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._MainView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
			this._MainView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 158);
			this._MainView_Toolbars_Dock_Area_Left.Name = "_MainView_Toolbars_Dock_Area_Left";
			this._MainView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 534);
			this._MainView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraToolbarsManager1
			// 
			this.ultraToolbarsManager1.DesignerFlags = 1;
			this.ultraToolbarsManager1.DockWithinContainer = this;
			this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
			this.ultraToolbarsManager1.Office2007UICompatibility = false;
			buttonTool3.InstanceProps.IsFirstInGroup = true;
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaRight.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool1,
            buttonTool4,
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12});
			this.ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaRight.Settings.LabelDisplayStyle = Infragistics.Win.UltraWinToolbars.LabelMenuDisplayStyle.Header;
			this.ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage = ((System.Drawing.Image)(resources.GetObject("ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage")));
			ribbonTab1.Caption = "Home";
			ribbonGroup1.Caption = "New\\Open";
			buttonTool13.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool14.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool14});
			ribbonGroup4.Caption = "Convert\\Export";
			buttonTool15.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool16.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool17.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool15,
            buttonTool16,
            buttonTool17});
			ribbonGroup5.Caption = "Print";
			buttonTool18.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool18});
			ribbonGroup2.Caption = "Help\\About";
			buttonTool19.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			buttonTool20.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool19,
            buttonTool20});
			ribbonGroup3.Caption = "Exit";
			buttonTool21.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
			ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool21});
			ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup4,
            ribbonGroup5,
            ribbonGroup2,
            ribbonGroup3});
			this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
			this.ultraToolbarsManager1.Ribbon.Visible = true;
			appearance11.Image = resources.GetObject("appearance11.Image");
			buttonTool22.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
			buttonTool22.SharedPropsInternal.Caption = "New";
			buttonTool22.SharedPropsInternal.ToolTipText = "New SD Card Project";
			appearance12.Image = resources.GetObject("appearance12.Image");
			buttonTool23.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
			buttonTool23.SharedPropsInternal.Caption = "Open";
			buttonTool23.SharedPropsInternal.ToolTipText = "Open SD Card Project";
			appearance13.Image = resources.GetObject("appearance13.Image");
			buttonTool24.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
			buttonTool24.SharedPropsInternal.Caption = "Help";
			appearance14.Image = resources.GetObject("appearance14.Image");
			buttonTool25.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
			buttonTool25.SharedPropsInternal.Caption = "About";
			appearance15.Image = resources.GetObject("appearance15.Image");
			buttonTool26.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
			buttonTool26.SharedPropsInternal.Caption = "Exit";
			appearance16.Image = resources.GetObject("appearance16.Image");
			buttonTool27.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
			buttonTool27.SharedPropsInternal.Caption = "Import SD Folder";
			appearance17.Image = resources.GetObject("appearance17.Image");
			buttonTool28.SharedPropsInternal.AppearancesLarge.Appearance = appearance17;
			buttonTool28.SharedPropsInternal.Caption = "Print";
			appearance18.Image = resources.GetObject("appearance18.Image");
			buttonTool29.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
			buttonTool29.SharedPropsInternal.Caption = "Export To Excel";
			appearance19.Image = resources.GetObject("appearance19.Image");
			buttonTool30.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
			buttonTool30.SharedPropsInternal.Caption = "Export To CSV";
			labelTool2.SharedPropsInternal.Caption = "Recent Projects";
			buttonTool31.SharedPropsInternal.Caption = "&1   Recent";
			buttonTool32.SharedPropsInternal.Caption = "&1   Recent";
			buttonTool33.SharedPropsInternal.Caption = "&3   Recent";
			buttonTool34.SharedPropsInternal.Caption = "&4   Recent";
			buttonTool35.SharedPropsInternal.Caption = "&5   Recent";
			buttonTool36.SharedPropsInternal.Caption = "&6   Recent";
			buttonTool37.SharedPropsInternal.Caption = "&7   Recent";
			buttonTool38.SharedPropsInternal.Caption = "&8   Recent";
			buttonTool39.SharedPropsInternal.Caption = "&9   Recent";
			this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool22,
            buttonTool23,
            buttonTool24,
            buttonTool25,
            buttonTool26,
            buttonTool27,
            buttonTool28,
            buttonTool29,
            buttonTool30,
            labelTool2,
            buttonTool31,
            buttonTool32,
            buttonTool33,
            buttonTool34,
            buttonTool35,
            buttonTool36,
            buttonTool37,
            buttonTool38,
            buttonTool39});
			this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
			this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
			// 
			// _MainView_Toolbars_Dock_Area_Right
			// 
			this._MainView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._MainView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
			this._MainView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(992, 158);
			this._MainView_Toolbars_Dock_Area_Right.Name = "_MainView_Toolbars_Dock_Area_Right";
			this._MainView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 534);
			this._MainView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _MainView_Toolbars_Dock_Area_Top
			// 
			this._MainView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._MainView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._MainView_Toolbars_Dock_Area_Top.Name = "_MainView_Toolbars_Dock_Area_Top";
			this._MainView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1000, 158);
			this._MainView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// _MainView_Toolbars_Dock_Area_Bottom
			// 
			this._MainView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._MainView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
			this._MainView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._MainView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._MainView_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
			this._MainView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 692);
			this._MainView_Toolbars_Dock_Area_Bottom.Name = "_MainView_Toolbars_Dock_Area_Bottom";
			this._MainView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1000, 8);
			this._MainView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
			// 
			// ultraDockManager1
			// 
			dockAreaPane1.DockedBefore = new System.Guid("d7bc0438-4e0a-4231-8518-e71e153a6941");
			dockAreaPane1.FloatingLocation = new System.Drawing.Point(356, 467);
			dockAreaPane1.Size = new System.Drawing.Size(147, 392);
			dockAreaPane2.FloatingLocation = new System.Drawing.Point(356, 467);
			dockableControlPane1.Control = this.pnlSolutionExplorer;
			dockableControlPane1.FlyoutSize = new System.Drawing.Size(222, -1);
			dockableControlPane1.OriginalControlBounds = new System.Drawing.Rectangle(184, 106, 200, 100);
			dockableControlPane1.Settings.AllowClose = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane1.Settings.AllowDockAsTab = Infragistics.Win.DefaultableBoolean.True;
			dockableControlPane1.Settings.AllowDragging = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			dockableControlPane1.Size = new System.Drawing.Size(100, 100);
			dockableControlPane1.Text = "SD Data Explorer";
			dockAreaPane2.Panes.AddRange(new Infragistics.Win.UltraWinDock.DockablePaneBase[] {
            dockableControlPane1});
			dockAreaPane2.Size = new System.Drawing.Size(293, 534);
			this.ultraDockManager1.DockAreas.AddRange(new Infragistics.Win.UltraWinDock.DockAreaPane[] {
            dockAreaPane1,
            dockAreaPane2});
			this.ultraDockManager1.DragWindowStyle = Infragistics.Win.UltraWinDock.DragWindowStyle.LayeredWindowWithIndicators;
			this.ultraDockManager1.HostControl = this;
			this.ultraDockManager1.WindowStyle = Infragistics.Win.UltraWinDock.WindowStyle.Office2007;
			this.ultraDockManager1.BeforeToggleDockState += new Infragistics.Win.UltraWinDock.CancelablePaneEventHandler(this.ultraDockManager1_BeforeToggleDockState);
			// 
			// _MainViewUnpinnedTabAreaLeft
			// 
			this._MainViewUnpinnedTabAreaLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this._MainViewUnpinnedTabAreaLeft.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this._MainViewUnpinnedTabAreaLeft.Location = new System.Drawing.Point(8, 158);
			this._MainViewUnpinnedTabAreaLeft.Name = "_MainViewUnpinnedTabAreaLeft";
			this._MainViewUnpinnedTabAreaLeft.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaLeft.Size = new System.Drawing.Size(0, 534);
			this._MainViewUnpinnedTabAreaLeft.TabIndex = 5;
			// 
			// _MainViewUnpinnedTabAreaRight
			// 
			this._MainViewUnpinnedTabAreaRight.Dock = System.Windows.Forms.DockStyle.Right;
			this._MainViewUnpinnedTabAreaRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this._MainViewUnpinnedTabAreaRight.Location = new System.Drawing.Point(992, 158);
			this._MainViewUnpinnedTabAreaRight.Name = "_MainViewUnpinnedTabAreaRight";
			this._MainViewUnpinnedTabAreaRight.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaRight.Size = new System.Drawing.Size(0, 534);
			this._MainViewUnpinnedTabAreaRight.TabIndex = 6;
			// 
			// _MainViewUnpinnedTabAreaTop
			// 
			this._MainViewUnpinnedTabAreaTop.Dock = System.Windows.Forms.DockStyle.Top;
			this._MainViewUnpinnedTabAreaTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this._MainViewUnpinnedTabAreaTop.Location = new System.Drawing.Point(8, 158);
			this._MainViewUnpinnedTabAreaTop.Name = "_MainViewUnpinnedTabAreaTop";
			this._MainViewUnpinnedTabAreaTop.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaTop.Size = new System.Drawing.Size(984, 0);
			this._MainViewUnpinnedTabAreaTop.TabIndex = 7;
			// 
			// _MainViewUnpinnedTabAreaBottom
			// 
			this._MainViewUnpinnedTabAreaBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._MainViewUnpinnedTabAreaBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this._MainViewUnpinnedTabAreaBottom.Location = new System.Drawing.Point(8, 692);
			this._MainViewUnpinnedTabAreaBottom.Name = "_MainViewUnpinnedTabAreaBottom";
			this._MainViewUnpinnedTabAreaBottom.Owner = this.ultraDockManager1;
			this._MainViewUnpinnedTabAreaBottom.Size = new System.Drawing.Size(984, 0);
			this._MainViewUnpinnedTabAreaBottom.TabIndex = 8;
			// 
			// _MainViewAutoHideControl
			// 
			this._MainViewAutoHideControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this._MainViewAutoHideControl.Location = new System.Drawing.Point(25, 153);
			this._MainViewAutoHideControl.Name = "_MainViewAutoHideControl";
			this._MainViewAutoHideControl.Owner = this.ultraDockManager1;
			this._MainViewAutoHideControl.Size = new System.Drawing.Size(227, 392);
			this._MainViewAutoHideControl.TabIndex = 9;
			// 
			// dockableWindow1
			// 
			this.dockableWindow1.Controls.Add(this.pnlSolutionExplorer);
			this.dockableWindow1.Location = new System.Drawing.Point(0, 0);
			this.dockableWindow1.Name = "dockableWindow1";
			this.dockableWindow1.Owner = this.ultraDockManager1;
			this.dockableWindow1.Size = new System.Drawing.Size(293, 534);
			this.dockableWindow1.TabIndex = 20;
			// 
			// windowDockingArea2
			// 
			this.windowDockingArea2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.windowDockingArea2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.windowDockingArea2.Location = new System.Drawing.Point(4, 4);
			this.windowDockingArea2.Name = "windowDockingArea2";
			this.windowDockingArea2.Owner = this.ultraDockManager1;
			this.windowDockingArea2.Size = new System.Drawing.Size(147, 392);
			this.windowDockingArea2.TabIndex = 0;
			// 
			// windowDockingArea3
			// 
			this.windowDockingArea3.Controls.Add(this.dockableWindow1);
			this.windowDockingArea3.Dock = System.Windows.Forms.DockStyle.Left;
			this.windowDockingArea3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.windowDockingArea3.Location = new System.Drawing.Point(8, 158);
			this.windowDockingArea3.Name = "windowDockingArea3";
			this.windowDockingArea3.Owner = this.ultraDockManager1;
			this.windowDockingArea3.Size = new System.Drawing.Size(298, 534);
			this.windowDockingArea3.TabIndex = 15;
			// 
			// MainView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1000, 700);
			this.Controls.Add(this._MainViewAutoHideControl);
			this.Controls.Add(this.MainView_Fill_Panel);
			this.Controls.Add(this.windowDockingArea3);
			this.Controls.Add(this._MainViewUnpinnedTabAreaTop);
			this.Controls.Add(this._MainViewUnpinnedTabAreaBottom);
			this.Controls.Add(this._MainViewUnpinnedTabAreaRight);
			this.Controls.Add(this._MainViewUnpinnedTabAreaLeft);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._MainView_Toolbars_Dock_Area_Bottom);
			this.DoubleBuffered = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "MainView";
			this.Text = "SD Card Manager";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.MainView_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainView_KeyDown);
			this.pnlSolutionExplorer.ResumeLayout(false);
			this.MainView_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraDockManager1)).EndInit();
			this.dockableWindow1.ResumeLayout(false);
			this.windowDockingArea3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private System.Windows.Forms.Panel MainView_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinDock.UltraDockManager ultraDockManager1;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaLeft;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaRight;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaTop;
		private Infragistics.Win.UltraWinDock.UnpinnedTabArea _MainViewUnpinnedTabAreaBottom;
		private Infragistics.Win.UltraWinDock.AutoHideControl _MainViewAutoHideControl;
		private System.Windows.Forms.Panel pnlSolutionExplorer;
		private Infragistics.Win.UltraWinDock.DockableWindow dockableWindow1;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea3;
		private Infragistics.Win.UltraWinDock.WindowDockingArea windowDockingArea2;
		private Evteria_SD_Card_Suite.Panes.SolutionExplorer solutionExplorer1;
		private System.Windows.Forms.Panel pnlNodeView;
	}
}
