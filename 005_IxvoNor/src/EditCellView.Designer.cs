namespace IxvoNor
{
    partial class EditCellView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditCellView));
            this.EditCellView_Fill_Panel = new System.Windows.Forms.Panel();
            this.grdCellValues = new System.Windows.Forms.DataGridView();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblColumn = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblMaxVal = new System.Windows.Forms.Label();
            this.lblMax = new System.Windows.Forms.Label();
            this.lblMinVal = new System.Windows.Forms.Label();
            this.lblMin = new System.Windows.Forms.Label();
            this.chkPartOfProject = new System.Windows.Forms.CheckBox();
            this.chkReadOnly = new System.Windows.Forms.CheckBox();
            this.lblTypeValue = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.cboStartRow = new System.Windows.Forms.ComboBox();
            this.lblFromRow = new System.Windows.Forms.Label();
            this.cboNumOfRows = new System.Windows.Forms.ComboBox();
            this.lblNumOfRows = new System.Windows.Forms.Label();
            this.cboColumns = new System.Windows.Forms.ComboBox();
            this._EditCellView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._EditCellView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._EditCellView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._EditCellView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.EditCellView_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCellValues)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // EditCellView_Fill_Panel
            // 
            this.EditCellView_Fill_Panel.BackColor = System.Drawing.SystemColors.Window;
            this.EditCellView_Fill_Panel.Controls.Add(this.grdCellValues);
            this.EditCellView_Fill_Panel.Controls.Add(this.lblColumn);
            this.EditCellView_Fill_Panel.Controls.Add(this.panel1);
            this.EditCellView_Fill_Panel.Controls.Add(this.groupBox1);
            this.EditCellView_Fill_Panel.Controls.Add(this.cboStartRow);
            this.EditCellView_Fill_Panel.Controls.Add(this.lblFromRow);
            this.EditCellView_Fill_Panel.Controls.Add(this.cboNumOfRows);
            this.EditCellView_Fill_Panel.Controls.Add(this.lblNumOfRows);
            this.EditCellView_Fill_Panel.Controls.Add(this.cboColumns);
            this.EditCellView_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.EditCellView_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EditCellView_Fill_Panel.Location = new System.Drawing.Point(4, 31);
            this.EditCellView_Fill_Panel.Name = "EditCellView_Fill_Panel";
            this.EditCellView_Fill_Panel.Size = new System.Drawing.Size(368, 349);
            this.EditCellView_Fill_Panel.TabIndex = 0;
            // 
            // grdCellValues
            // 
            this.grdCellValues.AllowUserToAddRows = false;
            this.grdCellValues.AllowUserToDeleteRows = false;
            this.grdCellValues.AllowUserToResizeRows = false;
            this.grdCellValues.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdCellValues.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colValue,
            this.colDescription});
            this.grdCellValues.Location = new System.Drawing.Point(12, 171);
            this.grdCellValues.Name = "grdCellValues";
            this.grdCellValues.RowHeadersVisible = false;
            this.grdCellValues.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grdCellValues.RowTemplate.Height = 18;
            this.grdCellValues.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.grdCellValues.Size = new System.Drawing.Size(344, 128);
            this.grdCellValues.TabIndex = 12;
            this.grdCellValues.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.grdCellValues_CellBeginEdit);
            this.grdCellValues.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.grdCellValues_CellValidating);
            this.grdCellValues.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCellValues_CellEndEdit);
            this.grdCellValues.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdCellValues_CellClick);
            // 
            // colValue
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.Format = "G";
            dataGridViewCellStyle1.NullValue = null;
            this.colValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colDescription.DefaultCellStyle = dataGridViewCellStyle2;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            this.colDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // lblColumn
            // 
            this.lblColumn.AutoSize = true;
            this.lblColumn.Location = new System.Drawing.Point(9, 14);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Size = new System.Drawing.Size(45, 13);
            this.lblColumn.TabIndex = 7;
            this.lblColumn.Text = "Column:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Location = new System.Drawing.Point(155, 310);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(204, 28);
            this.panel1.TabIndex = 13;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(139, 3);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(64, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(71, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(64, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(3, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(64, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblMaxVal);
            this.groupBox1.Controls.Add(this.lblMax);
            this.groupBox1.Controls.Add(this.lblMinVal);
            this.groupBox1.Controls.Add(this.lblMin);
            this.groupBox1.Controls.Add(this.chkPartOfProject);
            this.groupBox1.Controls.Add(this.chkReadOnly);
            this.groupBox1.Controls.Add(this.lblTypeValue);
            this.groupBox1.Controls.Add(this.lblType);
            this.groupBox1.Location = new System.Drawing.Point(12, 69);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(344, 96);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Cell Properties";
            // 
            // lblMaxVal
            // 
            this.lblMaxVal.AutoSize = true;
            this.lblMaxVal.Location = new System.Drawing.Point(245, 73);
            this.lblMaxVal.Name = "lblMaxVal";
            this.lblMaxVal.Size = new System.Drawing.Size(0, 13);
            this.lblMaxVal.TabIndex = 7;
            // 
            // lblMax
            // 
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new System.Drawing.Point(177, 73);
            this.lblMax.Name = "lblMax";
            this.lblMax.Size = new System.Drawing.Size(62, 13);
            this.lblMax.TabIndex = 6;
            this.lblMax.Text = "Max. value:";
            // 
            // lblMinVal
            // 
            this.lblMinVal.AutoSize = true;
            this.lblMinVal.Location = new System.Drawing.Point(245, 48);
            this.lblMinVal.Name = "lblMinVal";
            this.lblMinVal.Size = new System.Drawing.Size(0, 13);
            this.lblMinVal.TabIndex = 5;
            // 
            // lblMin
            // 
            this.lblMin.AutoSize = true;
            this.lblMin.Location = new System.Drawing.Point(177, 48);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(59, 13);
            this.lblMin.TabIndex = 4;
            this.lblMin.Text = "Min. value:";
            // 
            // chkPartOfProject
            // 
            this.chkPartOfProject.AutoSize = true;
            this.chkPartOfProject.Enabled = false;
            this.chkPartOfProject.Location = new System.Drawing.Point(13, 73);
            this.chkPartOfProject.Name = "chkPartOfProject";
            this.chkPartOfProject.Size = new System.Drawing.Size(92, 17);
            this.chkPartOfProject.TabIndex = 3;
            this.chkPartOfProject.Text = "Part of project";
            this.chkPartOfProject.UseVisualStyleBackColor = true;
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSize = true;
            this.chkReadOnly.Enabled = false;
            this.chkReadOnly.Location = new System.Drawing.Point(13, 47);
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Size = new System.Drawing.Size(74, 17);
            this.chkReadOnly.TabIndex = 2;
            this.chkReadOnly.Text = "Read only";
            this.chkReadOnly.UseVisualStyleBackColor = true;
            // 
            // lblTypeValue
            // 
            this.lblTypeValue.AutoSize = true;
            this.lblTypeValue.Location = new System.Drawing.Point(50, 23);
            this.lblTypeValue.Name = "lblTypeValue";
            this.lblTypeValue.Size = new System.Drawing.Size(0, 13);
            this.lblTypeValue.TabIndex = 1;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(10, 23);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(34, 13);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Type:";
            // 
            // cboStartRow
            // 
            this.cboStartRow.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStartRow.FormattingEnabled = true;
            this.cboStartRow.Location = new System.Drawing.Point(73, 39);
            this.cboStartRow.Name = "cboStartRow";
            this.cboStartRow.Size = new System.Drawing.Size(64, 21);
            this.cboStartRow.TabIndex = 9;
            this.cboStartRow.SelectedIndexChanged += new System.EventHandler(this.cboStartRow_SelectedIndexChanged);
            // 
            // lblFromRow
            // 
            this.lblFromRow.AutoSize = true;
            this.lblFromRow.Location = new System.Drawing.Point(9, 45);
            this.lblFromRow.Name = "lblFromRow";
            this.lblFromRow.Size = new System.Drawing.Size(58, 13);
            this.lblFromRow.TabIndex = 14;
            this.lblFromRow.Text = "From Row:";
            // 
            // cboNumOfRows
            // 
            this.cboNumOfRows.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNumOfRows.FormattingEnabled = true;
            this.cboNumOfRows.Location = new System.Drawing.Point(294, 40);
            this.cboNumOfRows.Name = "cboNumOfRows";
            this.cboNumOfRows.Size = new System.Drawing.Size(62, 21);
            this.cboNumOfRows.TabIndex = 10;
            this.cboNumOfRows.SelectedIndexChanged += new System.EventHandler(this.cboNumOfRows_SelectedIndexChanged);
            // 
            // lblNumOfRows
            // 
            this.lblNumOfRows.AutoSize = true;
            this.lblNumOfRows.Location = new System.Drawing.Point(199, 45);
            this.lblNumOfRows.Name = "lblNumOfRows";
            this.lblNumOfRows.Size = new System.Drawing.Size(89, 13);
            this.lblNumOfRows.TabIndex = 11;
            this.lblNumOfRows.Text = "Number of Rows:";
            // 
            // cboColumns
            // 
            this.cboColumns.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboColumns.FormattingEnabled = true;
            this.cboColumns.Location = new System.Drawing.Point(73, 11);
            this.cboColumns.Name = "cboColumns";
            this.cboColumns.Size = new System.Drawing.Size(283, 21);
            this.cboColumns.TabIndex = 8;
            this.cboColumns.SelectedIndexChanged += new System.EventHandler(this.cboColumns_SelectedIndexChanged);
            // 
            // _EditCellView_Toolbars_Dock_Area_Left
            // 
            this._EditCellView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditCellView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._EditCellView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._EditCellView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditCellView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 4;
            this._EditCellView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 31);
            this._EditCellView_Toolbars_Dock_Area_Left.Name = "_EditCellView_Toolbars_Dock_Area_Left";
            this._EditCellView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(4, 349);
            this._EditCellView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.FormDisplayStyle = Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedSizable;
            // 
            // _EditCellView_Toolbars_Dock_Area_Right
            // 
            this._EditCellView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditCellView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._EditCellView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._EditCellView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditCellView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 4;
            this._EditCellView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(372, 31);
            this._EditCellView_Toolbars_Dock_Area_Right.Name = "_EditCellView_Toolbars_Dock_Area_Right";
            this._EditCellView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(4, 349);
            this._EditCellView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _EditCellView_Toolbars_Dock_Area_Top
            // 
            this._EditCellView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditCellView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._EditCellView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._EditCellView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditCellView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._EditCellView_Toolbars_Dock_Area_Top.Name = "_EditCellView_Toolbars_Dock_Area_Top";
            this._EditCellView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(376, 31);
            this._EditCellView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _EditCellView_Toolbars_Dock_Area_Bottom
            // 
            this._EditCellView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._EditCellView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
            this._EditCellView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._EditCellView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._EditCellView_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 4;
            this._EditCellView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 380);
            this._EditCellView_Toolbars_Dock_Area_Bottom.Name = "_EditCellView_Toolbars_Dock_Area_Bottom";
            this._EditCellView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(376, 4);
            this._EditCellView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // EditCellView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(376, 384);
            this.Controls.Add(this.EditCellView_Fill_Panel);
            this.Controls.Add(this._EditCellView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._EditCellView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._EditCellView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._EditCellView_Toolbars_Dock_Area_Bottom);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditCellView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Cells View";
            this.Shown += new System.EventHandler(this.EditCellView_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditCellView_KeyDown);
            this.EditCellView_Fill_Panel.ResumeLayout(false);
            this.EditCellView_Fill_Panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCellValues)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel EditCellView_Fill_Panel;
        private System.Windows.Forms.DataGridView grdCellValues;
        private System.Windows.Forms.DataGridViewTextBoxColumn colValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMaxVal;
        private System.Windows.Forms.Label lblMax;
        private System.Windows.Forms.Label lblMinVal;
        private System.Windows.Forms.Label lblMin;
        private System.Windows.Forms.CheckBox chkPartOfProject;
        private System.Windows.Forms.CheckBox chkReadOnly;
        private System.Windows.Forms.Label lblTypeValue;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cboStartRow;
        private System.Windows.Forms.Label lblFromRow;
        private System.Windows.Forms.ComboBox cboNumOfRows;
        private System.Windows.Forms.Label lblNumOfRows;
        private System.Windows.Forms.ComboBox cboColumns;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _EditCellView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _EditCellView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _EditCellView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _EditCellView_Toolbars_Dock_Area_Bottom;
    }
}
