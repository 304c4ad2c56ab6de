namespace TeltaRio
{
    partial class ImportFolderView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel ImportFolderView_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImportFolderView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImportFolderView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImportFolderView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ImportFolderView_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinStatusBar.UltraStatusBar ultraStatusBar1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.UltraWinStatusBar.UltraStatusPanel ultraStatusPanel2 = new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ImportFolderView_Fill_Panel = new System.Windows.Forms.Panel();
            this._ImportFolderView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
            this._ImportFolderView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ImportFolderView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ImportFolderView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // ImportFolderView_Fill_Panel
            // 
            this.ImportFolderView_Fill_Panel.BackColor = System.Drawing.SystemColors.Window;
            this.ImportFolderView_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ImportFolderView_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImportFolderView_Fill_Panel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ImportFolderView_Fill_Panel.Location = new System.Drawing.Point(8, 27);
            this.ImportFolderView_Fill_Panel.Name = "ImportFolderView_Fill_Panel";
            this.ImportFolderView_Fill_Panel.Size = new System.Drawing.Size(616, 284);
            this.ImportFolderView_Fill_Panel.TabIndex = 0;
            // 
            // _ImportFolderView_Toolbars_Dock_Area_Left
            // 
            this._ImportFolderView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ImportFolderView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ImportFolderView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ImportFolderView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.Color.White;
            this._ImportFolderView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._ImportFolderView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._ImportFolderView_Toolbars_Dock_Area_Left.Name = "_ImportFolderView_Toolbars_Dock_Area_Left";
            this._ImportFolderView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 284);
            this._ImportFolderView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.FormDisplayStyle = Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedFixed;
            // 
            // _ImportFolderView_Toolbars_Dock_Area_Right
            // 
            this._ImportFolderView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ImportFolderView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ImportFolderView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ImportFolderView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.Color.White;
            this._ImportFolderView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._ImportFolderView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(624, 27);
            this._ImportFolderView_Toolbars_Dock_Area_Right.Name = "_ImportFolderView_Toolbars_Dock_Area_Right";
            this._ImportFolderView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 284);
            this._ImportFolderView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _ImportFolderView_Toolbars_Dock_Area_Top
            // 
            this._ImportFolderView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ImportFolderView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ImportFolderView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ImportFolderView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.Color.White;
            this._ImportFolderView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ImportFolderView_Toolbars_Dock_Area_Top.Name = "_ImportFolderView_Toolbars_Dock_Area_Top";
            this._ImportFolderView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(632, 27);
            this._ImportFolderView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _ImportFolderView_Toolbars_Dock_Area_Bottom
            // 
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.Color.White;
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 311);
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.Name = "_ImportFolderView_Toolbars_Dock_Area_Bottom";
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(632, 0);
            this._ImportFolderView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraStatusBar1
            // 
            this.ultraStatusBar1.Location = new System.Drawing.Point(0, 311);
            this.ultraStatusBar1.Name = "ultraStatusBar1";
            ultraStatusPanel1.Key = "ProgressBar";
            ultraStatusPanel1.ProgressBarInfo.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            ultraStatusPanel1.Style = Infragistics.Win.UltraWinStatusBar.PanelStyle.Progress;
            ultraStatusPanel1.Width = 200;
            appearance1.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            appearance1.ForeColor = System.Drawing.Color.White;
            ultraStatusPanel2.Appearance = appearance1;
            ultraStatusPanel2.Key = "ActionText";
            ultraStatusPanel2.SizingMode = Infragistics.Win.UltraWinStatusBar.PanelSizingMode.Spring;
            ultraStatusPanel2.WrapText = Infragistics.Win.DefaultableBoolean.False;
            this.ultraStatusBar1.Panels.AddRange(new Infragistics.Win.UltraWinStatusBar.UltraStatusPanel[] {
            ultraStatusPanel1,
            ultraStatusPanel2});
            this.ultraStatusBar1.Size = new System.Drawing.Size(632, 23);
            this.ultraStatusBar1.TabIndex = 5;
            this.ultraStatusBar1.ViewStyle = Infragistics.Win.UltraWinStatusBar.ViewStyle.Office2007;
            // 
            // ImportFolderView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(632, 334);
            this.Controls.Add(this.ImportFolderView_Fill_Panel);
            this.Controls.Add(this._ImportFolderView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ImportFolderView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ImportFolderView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ImportFolderView_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraStatusBar1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportFolderView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import SD Folder";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportFolderView_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ImportFolderView_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
