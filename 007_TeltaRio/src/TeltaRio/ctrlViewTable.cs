using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using BelraRex;
using PrintDataGrid;
using TeltaRio.Properties;

namespace TeltaRio
{
    /// <summary>
    /// Shows a table file (.usd) read through its clsUsdFileServer: one column per element header
    /// and the rows one page at a time (Settings.NumberOfRowsInPage rows a page), in a grid styled
    /// by the grid colour settings. Print prints the shown page.
    /// </summary>
    public partial class ctrlViewTable : UserControl
    {
        private clsUsdFileServer _dataReader;

        /// <summary>
        /// Index of the first row of the shown page, in the file.
        /// </summary>
        private int _iFirstRow;

        private int _iNumOfRowsInPage;

        public ctrlViewTable()
        {
            InitializeComponent();

            _iNumOfRowsInPage = Settings.Default.NumberOfRowsInPage;
            prvSetGridColors();
        }

        /// <summary>
        /// Setting it shows the first page of the file. The view owns the reader: a reader that is
        /// replaced is closed.
        /// </summary>
        public clsUsdFileServer DataReader
        {
            get { return _dataReader; }
            set
            {
                if (_dataReader != null && _dataReader != value)
                    _dataReader.Dispose();
                _dataReader = value;
                prvShowPage(0);
            }
        }

        /// <summary>
        /// Prints the rows of the shown page, with the options the user picks.
        /// </summary>
        public void Print()
        {
            new PrintDGV().Print_DataGridView(ultraGrid1);
        }

        #region *** Private methods ***

        private void prvSetGridColors()
        {
            Settings settings = Settings.Default;
            ultraGrid1.DisplayLayout.Appearance = new Infragistics.Win.Appearance() { BackColor = settings.GridBackColor };
            ultraGrid1.DisplayLayout.Override.HeaderAppearance = new Infragistics.Win.Appearance() { BackColor = settings.HeaderBackColor, ForeColor = settings.HeaderForeColor };
            ultraGrid1.DisplayLayout.Override.RowAppearance = new Infragistics.Win.Appearance() { BackColor = settings.RowBackColor, ForeColor = settings.RowForeColor };
            // With a common background every row takes the row colours.
            if (!settings.CommonBGColor)
                ultraGrid1.DisplayLayout.Override.RowAlternateAppearance = new Infragistics.Win.Appearance() { BackColor = settings.RowAltBackColor, ForeColor = settings.RowAltForeCiolor };
        }

        /// <summary>
        /// Reads the page that starts at row pFirstRow and shows it, with the element headers as
        /// column captions.
        /// </summary>
        private void prvShowPage(int pFirstRow)
        {
            DataTable dt = new DataTable();
            int iNumOfRows = 0;

            if (_dataReader != null)
            {
                foreach (string header in _dataReader.ElementHeaderNames)
                    dt.Columns.Add(header);

                // GetDataRows gives null past the last row (an empty file).
                List<string[]> rows = _dataReader.GetDataRows(pFirstRow, _iNumOfRowsInPage, true);
                if (rows != null)
                {
                    foreach (string[] row in rows)
                        dt.Rows.Add(row);
                }
                iNumOfRows = _dataReader.NumberOfDataRows;
            }

            _iFirstRow = pFirstRow;
            ultraGrid1.DataSource = dt;

            lblRows.Text = dt.Rows.Count == 0 ? "No rows" :
                string.Format("Rows {0} - {1} of {2}", _iFirstRow + 1, _iFirstRow + dt.Rows.Count, iNumOfRows);
            btnFirstPage.Enabled = btnPrevPage.Enabled = _iFirstRow > 0;
            btnNextPage.Enabled = btnLastPage.Enabled = _iFirstRow + _iNumOfRowsInPage < iNumOfRows;
        }

        #endregion *** Private methods ***

        #region *** Event Handlers ***

        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            prvShowPage(0);
        }

        private void btnPrevPage_Click(object sender, EventArgs e)
        {
            prvShowPage(Math.Max(0, _iFirstRow - _iNumOfRowsInPage));
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            prvShowPage(_iFirstRow + _iNumOfRowsInPage);
        }

        private void btnLastPage_Click(object sender, EventArgs e)
        {
            prvShowPage((_dataReader.NumberOfDataRows - 1) / _iNumOfRowsInPage * _iNumOfRowsInPage);
        }

        #endregion *** Event Handlers ***

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_dataReader != null)
                    _dataReader.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnFirstPage = new System.Windows.Forms.ToolStripButton();
            this.btnPrevPage = new System.Windows.Forms.ToolStripButton();
            this.btnNextPage = new System.Windows.Forms.ToolStripButton();
            this.btnLastPage = new System.Windows.Forms.ToolStripButton();
            this.lblRows = new System.Windows.Forms.ToolStripLabel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraGrid1
            // 
            this.ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid1.Name = "ultraGrid1";
            this.ultraGrid1.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnFirstPage,
            this.btnPrevPage,
            this.btnNextPage,
            this.btnLastPage,
            this.lblRows});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabIndex = 1;
            // 
            // btnFirstPage
            // 
            this.btnFirstPage.Name = "btnFirstPage";
            this.btnFirstPage.Text = "|<";
            this.btnFirstPage.ToolTipText = "First page";
            this.btnFirstPage.Click += new System.EventHandler(this.btnFirstPage_Click);
            // 
            // btnPrevPage
            // 
            this.btnPrevPage.Name = "btnPrevPage";
            this.btnPrevPage.Text = "<";
            this.btnPrevPage.ToolTipText = "Previous page";
            this.btnPrevPage.Click += new System.EventHandler(this.btnPrevPage_Click);
            // 
            // btnNextPage
            // 
            this.btnNextPage.Name = "btnNextPage";
            this.btnNextPage.Text = ">";
            this.btnNextPage.ToolTipText = "Next page";
            this.btnNextPage.Click += new System.EventHandler(this.btnNextPage_Click);
            // 
            // btnLastPage
            // 
            this.btnLastPage.Name = "btnLastPage";
            this.btnLastPage.Text = ">|";
            this.btnLastPage.ToolTipText = "Last page";
            this.btnLastPage.Click += new System.EventHandler(this.btnLastPage_Click);
            // 
            // lblRows
            // 
            this.lblRows.Name = "lblRows";
            // 
            // ctrlViewTable
            // 
            this.Controls.Add(this.ultraGrid1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "ctrlViewTable";
            this.Size = new System.Drawing.Size(600, 400);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid1)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid ultraGrid1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnFirstPage;
        private System.Windows.Forms.ToolStripButton btnPrevPage;
        private System.Windows.Forms.ToolStripButton btnNextPage;
        private System.Windows.Forms.ToolStripButton btnLastPage;
        private System.Windows.Forms.ToolStripLabel lblRows;
    }
}
