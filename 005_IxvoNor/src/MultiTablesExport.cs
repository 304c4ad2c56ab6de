/*
 * Offers a dialog that lists every table of a DataTables set, all ticked at first, and exports the
 * ticked ones into one .xlsx workbook. The Export button checks that something is ticked and asks
 * for the destination. ExportTables then builds a temporary grid for each table through
 * MainPresenter and has the grid exporter write it into a new worksheet, whose name prvSheetName
 * makes valid and unique. The workbook is saved once, after all sheets are added; on an exception
 * the message is shown and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Evteria.DataTables;

namespace IxvoNor
{
    /// <summary>
    /// Lets the user tick tables and writes each ticked table to its own worksheet of one Excel
    /// file, one column per field as in the single table export.
    /// </summary>
    public partial class MultiTablesExport : Form
    {
        DataTables m_DataTables;
        MainPresenter m_Presenter = new MainPresenter();

        public MultiTablesExport(DataTables dataTables)
        {
            InitializeComponent();
            m_DataTables = dataTables;

            foreach (var tbl in m_DataTables.Tables)
            {
                // The items are the table names, which ExportTables uses again as keys into
                // m_DataTables.Tables.
                chkListTables.Items.Add(tbl.Name, true);
            }
        }

        /// <summary>
        /// Writes the ticked tables into fileName, one worksheet each, named after the table.
        /// </summary>
        internal void ExportTables(IEnumerable<string> tableNames, string fileName)
        {
            var workbook = new Workbook(WorkbookFormat.Excel2007);
            foreach (string name in tableNames)
            {
                Table t = m_DataTables.Tables[name];
                // The bounds are inclusive, from row 0, column 0 to the last row and column, so
                // the whole table goes into the grid.
                UltraGrid tempGrid = m_Presenter.GetUltraGridWithExtendedColumnsFromTable(t, 0, 0, t.Rows.Count() - 1, t.Columns.Count() - 1);
                ultraGridExcelExporter1.Export(tempGrid, workbook.Worksheets.Add(prvSheetName(workbook, name)));
            }
            workbook.Save(fileName);
        }

        /// <summary>
        /// A sheet name holds at most 31 characters and none of : \ / ? * [ ]; a name already used
        /// gets a number.
        /// </summary>
        string prvSheetName(Workbook workbook, string tableName)
        {
            // Each forbidden character becomes '_'; the result is then trimmed, cut to 31
            // characters, and an empty result becomes Table. Example: "Temp/Hum" gives "Temp_Hum".
            string name = new string(tableName.Select(c => ":\\/?*[]".IndexOf(c) >= 0 ? '_' : c).ToArray()).Trim();
            if (name.Length > 31) name = name.Substring(0, 31);
            if (name == "") name = "Table";

            string unique = name;
            for (int i = 1; workbook.Worksheets.Exists(unique); i++)
            {
                // The base is cut to 27 characters before " (i)" is added, and i counts up until
                // the name is free. Example: a second "Recipes" becomes "Recipes (1)".
                unique = name.Substring(0, Math.Min(name.Length, 27)) + " (" + i.ToString() + ")";
            }
            return unique;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            if (chkListTables.CheckedItems.Count == 0)
            {
                MessageBox.Show("Please select at least one table.", "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            var saveFileDlg = new SaveFileDialog
            {
                FileName = @"",
                Title = "Select Destination Excel File",
                Filter = "Microsoft Excel File (*.xlsx)|*.xlsx"
            };

            if (saveFileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;
                ExportTables(chkListTables.CheckedItems.Cast<string>(), saveFileDlg.FileName);
                // Setting DialogResult closes the dialog when it is shown modally; after a failure
                // this line is skipped, so the user can try again.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void chkSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < chkListTables.Items.Count; i++)
            {
                // Ticks or unticks every table to match the box; ticking single tables does not
                // change the box.
                chkListTables.SetItemChecked(i, chkSelectAll.Checked);
            }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblTables = new System.Windows.Forms.Label();
            this.chkListTables = new System.Windows.Forms.CheckedListBox();
            this.chkSelectAll = new System.Windows.Forms.CheckBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.ultraGridExcelExporter1 = new Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter(this.components);
            this.SuspendLayout();
            // 
            // lblTables
            // 
            this.lblTables.AutoSize = true;
            this.lblTables.Location = new System.Drawing.Point(12, 9);
            this.lblTables.Name = "lblTables";
            this.lblTables.Text = "Tables to export:";
            // 
            // chkListTables
            // 
            this.chkListTables.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.chkListTables.CheckOnClick = true;
            this.chkListTables.Location = new System.Drawing.Point(12, 28);
            this.chkListTables.Name = "chkListTables";
            this.chkListTables.Size = new System.Drawing.Size(320, 214);
            this.chkListTables.TabIndex = 0;
            // 
            // chkSelectAll
            // 
            this.chkSelectAll.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.chkSelectAll.AutoSize = true;
            this.chkSelectAll.Checked = true;
            this.chkSelectAll.Location = new System.Drawing.Point(12, 254);
            this.chkSelectAll.Name = "chkSelectAll";
            this.chkSelectAll.TabIndex = 1;
            this.chkSelectAll.Text = "Select all";
            this.chkSelectAll.CheckedChanged += new System.EventHandler(this.chkSelectAll_CheckedChanged);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnExport.Location = new System.Drawing.Point(176, 250);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 2;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(257, 250);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            // 
            // MultiTablesExport
            // 
            this.AcceptButton = this.btnExport;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(344, 285);
            this.Controls.Add(this.lblTables);
            this.Controls.Add(this.chkListTables);
            this.Controls.Add(this.chkSelectAll);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultiTablesExport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export Multiple Tables to Excel";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTables;
        private System.Windows.Forms.CheckedListBox chkListTables;
        private System.Windows.Forms.CheckBox chkSelectAll;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnClose;
        private Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter ultraGridExcelExporter1;
    }
}
