/*
 * Shows a modal print-options dialog for a grid. The caller passes the column captions and a row
 * count, shows the form, and after OK reads the title, which row mode is chosen, the zero-based
 * Range, the checked columns and any page settings. The row boxes count from 1 on screen, and
 * Range turns them into zero-based indexes. Page Setup edits a temporary PrintDocument and keeps
 * its settings only when that dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace PrintDataGrid
{
    /// <summary>
    /// The print options: a title, which rows (all, a range, or the selected cells), which columns,
    /// and optionally the printer and page settings. Row numbers in the dialog start at 1.
    /// </summary>
    class PrintOptions : Form
    {
        public PrintOptions(List<string> columnCaptions, int rowCount)
        {
            InitializeComponent();

            foreach (string caption in columnCaptions)
                chklstColumns.Items.Add(caption, true);

            // Math.Max keeps Maximum at least 1, so it never falls below the designer's Minimum of
            // 1 when the grid has no rows.
            numFrom.Maximum = numTo.Maximum = Math.Max(rowCount, 1);
            // Starts the range as the whole grid, from row 1 to the last row.
            numTo.Value = numTo.Maximum;
        }

        public string PrintTitle
        {
            get { return txtTitle.Text; }
        }

        public bool PrintAllRows
        {
            get { return rdoAllRows.Checked; }
        }

        public bool PrintRowsRange
        {
            get { return rdoRowsRange.Checked; }
        }

        /// <summary>
        /// Width is the index of the first printed row, Height the index of the last one.
        /// </summary>
        public Size Range
        {
            // Subtracts 1 from each box to give zero-based row indexes: "from 3 to 5" gives
            // Size(2, 4).
            get { return new Size((int)numFrom.Value - 1, (int)numTo.Value - 1); }
        }

        public bool PrintSelection
        {
            get { return rdoSelection.Checked; }
        }

        /// <summary>
        /// Null until the user sets the page up.
        /// </summary>
        public PrinterSettings PrinterSettings { get; private set; }

        public PageSettings PageSettings { get; private set; }

        public List<string> GetSelectedColumns()
        {
            // Returns the checked captions in list order, or an empty list when nothing is
            // checked.
            return chklstColumns.CheckedItems.Cast<string>().ToList();
        }

        private void btnPageSetup_Click(object sender, EventArgs e)
        {
            using (PrintDocument document = new PrintDocument())
            using (PageSetupDialog dialog = new PageSetupDialog())
            {
                dialog.Document = document;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Both settings come from the document the dialog edited and are set only on
                    // OK, so a cancelled setup keeps the earlier values, or null if setup was
                    // never confirmed.
                    PrinterSettings = document.PrinterSettings;
                    PageSettings = document.DefaultPageSettings;
                }
            }
        }

        private void rdoRowsRange_CheckedChanged(object sender, EventArgs e)
        {
            // The number boxes start disabled in the designer and are enabled only while the range
            // option is checked.
            numFrom.Enabled = numTo.Enabled = rdoRowsRange.Checked;
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.grpRows = new System.Windows.Forms.GroupBox();
            this.rdoAllRows = new System.Windows.Forms.RadioButton();
            this.rdoRowsRange = new System.Windows.Forms.RadioButton();
            this.numFrom = new System.Windows.Forms.NumericUpDown();
            this.lblTo = new System.Windows.Forms.Label();
            this.numTo = new System.Windows.Forms.NumericUpDown();
            this.rdoSelection = new System.Windows.Forms.RadioButton();
            this.grpColumns = new System.Windows.Forms.GroupBox();
            this.chklstColumns = new System.Windows.Forms.CheckedListBox();
            this.btnPageSetup = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpRows.SuspendLayout();
            this.grpColumns.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(60, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(292, 20);
            this.txtTitle.TabIndex = 0;
            // 
            // grpRows
            // 
            this.grpRows.Controls.Add(this.rdoAllRows);
            this.grpRows.Controls.Add(this.rdoRowsRange);
            this.grpRows.Controls.Add(this.numFrom);
            this.grpRows.Controls.Add(this.lblTo);
            this.grpRows.Controls.Add(this.numTo);
            this.grpRows.Controls.Add(this.rdoSelection);
            this.grpRows.Location = new System.Drawing.Point(12, 42);
            this.grpRows.Name = "grpRows";
            this.grpRows.Size = new System.Drawing.Size(340, 100);
            this.grpRows.TabIndex = 1;
            this.grpRows.TabStop = false;
            this.grpRows.Text = "Rows";
            // 
            // rdoAllRows
            // 
            this.rdoAllRows.AutoSize = true;
            this.rdoAllRows.Checked = true;
            this.rdoAllRows.Location = new System.Drawing.Point(10, 20);
            this.rdoAllRows.Name = "rdoAllRows";
            this.rdoAllRows.TabIndex = 0;
            this.rdoAllRows.TabStop = true;
            this.rdoAllRows.Text = "All rows";
            // 
            // rdoRowsRange
            // 
            this.rdoRowsRange.AutoSize = true;
            this.rdoRowsRange.Location = new System.Drawing.Point(10, 45);
            this.rdoRowsRange.Name = "rdoRowsRange";
            this.rdoRowsRange.TabIndex = 1;
            this.rdoRowsRange.Text = "Rows from";
            this.rdoRowsRange.CheckedChanged += new System.EventHandler(this.rdoRowsRange_CheckedChanged);
            // 
            // numFrom
            // 
            this.numFrom.Enabled = false;
            this.numFrom.Location = new System.Drawing.Point(110, 43);
            this.numFrom.Minimum = 1;
            this.numFrom.Name = "numFrom";
            this.numFrom.Size = new System.Drawing.Size(80, 20);
            this.numFrom.TabIndex = 2;
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(200, 47);
            this.lblTo.Name = "lblTo";
            this.lblTo.Text = "to";
            // 
            // numTo
            // 
            this.numTo.Enabled = false;
            this.numTo.Location = new System.Drawing.Point(225, 43);
            this.numTo.Minimum = 1;
            this.numTo.Name = "numTo";
            this.numTo.Size = new System.Drawing.Size(80, 20);
            this.numTo.TabIndex = 3;
            // 
            // rdoSelection
            // 
            this.rdoSelection.AutoSize = true;
            this.rdoSelection.Location = new System.Drawing.Point(10, 70);
            this.rdoSelection.Name = "rdoSelection";
            this.rdoSelection.TabIndex = 4;
            this.rdoSelection.Text = "Selected cells";
            // 
            // grpColumns
            // 
            this.grpColumns.Controls.Add(this.chklstColumns);
            this.grpColumns.Location = new System.Drawing.Point(12, 150);
            this.grpColumns.Name = "grpColumns";
            this.grpColumns.Size = new System.Drawing.Size(340, 170);
            this.grpColumns.TabIndex = 2;
            this.grpColumns.TabStop = false;
            this.grpColumns.Text = "Columns";
            // 
            // chklstColumns
            // 
            this.chklstColumns.CheckOnClick = true;
            this.chklstColumns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chklstColumns.Name = "chklstColumns";
            this.chklstColumns.TabIndex = 0;
            // 
            // btnPageSetup
            // 
            this.btnPageSetup.Location = new System.Drawing.Point(12, 330);
            this.btnPageSetup.Name = "btnPageSetup";
            this.btnPageSetup.Size = new System.Drawing.Size(100, 25);
            this.btnPageSetup.TabIndex = 3;
            this.btnPageSetup.Text = "Page Setup...";
            this.btnPageSetup.Click += new System.EventHandler(this.btnPageSetup_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(196, 330);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(277, 330);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // PrintOptions
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(364, 367);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.grpRows);
            this.Controls.Add(this.grpColumns);
            this.Controls.Add(this.btnPageSetup);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Options";
            this.grpRows.ResumeLayout(false);
            this.grpRows.PerformLayout();
            this.grpColumns.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.GroupBox grpRows;
        private System.Windows.Forms.RadioButton rdoAllRows;
        private System.Windows.Forms.RadioButton rdoRowsRange;
        private System.Windows.Forms.NumericUpDown numFrom;
        private System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.NumericUpDown numTo;
        private System.Windows.Forms.RadioButton rdoSelection;
        private System.Windows.Forms.GroupBox grpColumns;
        private System.Windows.Forms.CheckedListBox chklstColumns;
        private System.Windows.Forms.Button btnPageSetup;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
