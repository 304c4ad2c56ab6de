/*
 * Loads a data-tables file in FDT or UDT format and shows its tables: one table's name per entry
 * in the list on the left, and the selected table in the grid. Ribbon, context-menu and keyboard
 * commands for save, copy, paste, edit, clear and export are routed here, and most of the work is
 * handed to MainPresenter. The state they share is dataTables (the loaded file), m_DataTable (the
 * DataTable bound to the grid), currentFilePath and validClipboardData. A file must be loaded
 * before any table command runs, because those commands find their table by looking up the
 * selected list text in dataTables.Tables.
 */
using System;
using System.Collections.Generic;      // List
using System.ComponentModel;           // CancelEventArgs
using System.Data;                   // DataTable
using System.Drawing;                  // Size
using System.Linq;
using System.Windows.Forms;            // Form
using System.IO;                       // Stream
using Infragistics.Excel;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Evteria.DataTables;
using Tools;

namespace IxvoNor
{
    public partial class MainView : Form
    {
        /// <summary>
        /// The loaded file's tables; null until prvOpenFile succeeds, and replaced only when a
        /// later file loads without error.
        /// </summary>
        DataTables dataTables;
        /// <summary>
        /// DataTable built by the presenter for the selected table and bound to the grid; null
        /// until a table is first selected, and also used as the test for whether a table is being
        /// shown.
        /// </summary>
        DataTable m_DataTable;
        /// <summary>
        /// Empty string means no file; toolSave passes this to prvSave, so while it is empty Save
        /// behaves like Save As.
        /// </summary>
        string currentFilePath = "";
        /// <summary>
        /// Refreshed on each timer tick from the clipboard text, then combined with the grid
        /// selection in getPasteEnableState.
        /// </summary>
        bool validClipboardData = false;
        MainPresenter m_Presenter;

        /// <summary>
        /// filePath may be empty, in which case nothing is opened when the form loads.
        /// </summary>
        public MainView(string filePath)
        {
            InitializeComponent();
            // Row selector numbers follow each row's visible position.
            this.ultraGrid1.DisplayLayout.Override.RowSelectorNumberStyle = RowSelectorNumberStyle.VisibleIndex;
            // Tools start disabled here and are enabled again in prvOpenFile once a table is
            // shown.
            this.disableToolsOnStartup();
            this.ultraToolbarsManager1.CreationFilter = new MyCreationFilter();
            Office2007ColorTable.ColorScheme = Office2007ColorScheme.Silver;
            // With the grid's built-in multi-cell operations turned off, Ctrl+C, Ctrl+V and Ctrl+A
            // are handled only by ultraGrid1_KeyDown.
            this.ultraGrid1.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            m_Presenter = new MainPresenter();
            // Whenever RecentsManager raises OnRecentsUpdate, the Recent1 to Recent9 buttons are
            // rebuilt from the list it sends.
            RecentsManager.OnRecentsUpdate += RecentsManager_OnRecentsUpdate;
            // The path is only stored here; opening waits for Load so the recents are filled
            // before the first file is read.
            currentFilePath = filePath;
        }

        //*************
        //* Form load *
        //*************
        private void MainView_Load(object sender, EventArgs e)
        {
            // Fills the Recent buttons before any file is opened.
            loadRecents(RecentsManager.GetRecents());

            // A path given to the constructor opens directly, without a file dialog.
            if (currentFilePath != "")
            {
                prvOpenFile(currentFilePath);
            }
        }

        //***********************
        //* Disable Tools       *
        //***********************
        private void disableToolsOnStartup()
        {
            // Everything except Open, Help, About and Exit stays unusable until a file with a
            // table has been shown.
            this.ultraToolbarsManager1.Tools["toolSave"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolSaveAs"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolExportToExcel"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolImportFromExcel"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolExportToCSV"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolCopy"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolPaste"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolEditCellsValues"].SharedProps.Enabled = false;
            this.ultraToolbarsManager1.Tools["toolClearCellsValues"].SharedProps.Enabled = false;
        }

        //*********************************
        //* ULTRA ToolbarManager controls *
        //*********************************
        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Removes the add/remove item from the quick access toolbar dropdown, so users cannot
            // change it.
            e.ShowQuickAccessToolbarAddRemoveMenuItem = false;
        }

        private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Keys are the tool keys created in InitializeComponent, and the same key reaches here
            // from the ribbon and from the application menu.
            switch (e.Tool.Key)
            {
                case "toolOpen":
                    prvOpenFile("");
                    break;
                case "toolSave":
                    prvSave(currentFilePath);
                    break;
                case "toolSaveAs":
                    prvSave("");
                    break;
                // Clicking the Export To Excel popup itself exports the whole table, the same as
                // its "Export table" item.
                case "ToolExportToExcel":
                    exportToExcel(true);
                    break;
                case "toolExportToCSV":
                    exportToCSV();
                    break;
                case "listExportToExcel":
                    // The items inside the list tool are told apart by ListToolItem.Key rather
                    // than by the tool key.
                    switch (e.ListToolItem.Key)
                    {
                        case "toolExportTable":
                            exportToExcel(true);
                            break;
                        case "toolExportCells":
                            exportToExcel(false);
                            break;
                        case "toolExportMultipleTables":
                            exportTablesToExcel();
                            break;
                    }
                    break;
                case "toolCopy":
                    prvCopyToClipboard();
                    break;
                case "toolPaste":
                    prvPasteFromClipboard();
                    break;
                case "toolEditCellsValues":
                    editCellsValues();
                    break;
                case "toolClearCellsValues":
                    clearSelectedCells();
                    break;
                case "toolHelp":
                    // The help file is expected next to the executable; F1 in MainView_KeyDown
                    // opens the same file.
                    Help.ShowHelp(null, Application.StartupPath + "\\SDCardSuite.chm");
                    break;
                case "toolAbout":
                    AboutView aboutDlg = new AboutView();
                    aboutDlg.ShowDialog();
                    break;
                case "toolExit":
                    Close();
                    break;
                default:
                    // Covers the Recent1 to Recent9 buttons.
                    if (e.Tool.Key.Substring(0, 6) == "Recent")
                    {
                        var recentTool = this.ultraToolbarsManager1.Tools[e.Tool.Key];
                        // Tag holds the full path that loadRecents stored for this slot.
                        string newFilePath = (string)recentTool.Tag;
                        prvOpenFile(newFilePath);
                    }
                    break;
            }
        }

        /// <summary>
        /// Raised by EditCellView after it changes values; the grid is refreshed from the table
        /// that is selected in the list.
        /// </summary>
        private void cellDlg_OnValuesUpdate(object sender, EventArgs e)
        {
            var table = dataTables.Tables[listTables.Text];
            m_Presenter.RefreshTableValues(table, ultraGrid1, m_DataTable);
        }

        /// <summary>
        /// Copies the selection made in EditCellView onto the grid: row selection is cleared, cells
        /// outside the dialog's column are deselected, then rows Row to Row+NumOfRows-1 in column
        /// Col are selected. For example, Row=3, NumOfRows=2, Col=1 selects rows 3 and 4 of column
        /// 1.
        /// </summary>
        private void cellDlg_OnSelectedCells(EditCellView.SelectedCells selectedCells)
        {
            // Layout is suspended while the selection changes one cell at a time and resumed at
            // the end.
            this.ultraGrid1.SuspendLayout();
            //First deselect all rows
            foreach (UltraGridRow row in ultraGrid1.Selected.Rows)
            {
                row.Selected = false;
            }
            //Secont, deselect all cells that are not relevant
            foreach (UltraGridCell cell in ultraGrid1.Selected.Cells)
            {
                if (cell.Column.Index != selectedCells.Col)  // Not our column - deselect
                    cell.Selected = false;
                else
                if (cell.Row.Index >= selectedCells.Row && cell.Row.Index < selectedCells.NumOfRows)  // Our column, our row - keep selected
                    cell.Selected = true;
                else                                                                                  // Our column, not our row - delselect
                    cell.Selected = false;
            }
            //Third, select all cells that are not selected already
            for (int i = selectedCells.Row; i < selectedCells.Row + selectedCells.NumOfRows; i++)
            {
                this.ultraGrid1.Rows[i].Cells[selectedCells.Col].Selected = true;
            }
            this.ultraGrid1.ResumeLayout();
        }

        //***********************
        //* Open File           *
        //***********************
        private void prvOpenFile(string filePath)
        {
            try
            {
                // An empty path means Open was clicked, so the user chooses a file; cancelling
                // returns with nothing changed.
                if (filePath == "")
                {
                    OpenFileDialog dlg = new OpenFileDialog
                    {
                        Title = "Select a file to load Data Tables from",
                        Filter = "Data Tables Files (*.FDT, *.UDT) | *.FDT;*.UDT"
                    };

                    if (DialogResult.OK != dlg.ShowDialog())
                    {
                        return;
                    }

                    filePath = dlg.FileName;
                }

                var fi = new FileInfo(filePath);

                // The format comes from the extension, compared in upper case, so ".fdt" and
                // ".FDT" are treated the same.
                switch (fi.Extension.ToUpper())
                {
                    case ".FDT":
                        // If the DataTables constructor throws, dataTables is not assigned and the
                        // previous file stays loaded; the catch block shows the message.
                        dataTables = new DataTables(filePath, FileType.FDT);
                        break;
                    case ".UDT":
                        dataTables = new DataTables(filePath, FileType.UDT);
                        break;
                    default:
                        // Any other extension leaves the previous file, path and title untouched.
                        MessageBox.Show("Unknown file type. Please choose either FDT or UDT file.", "Data Tables Editor",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                }

                // Reached only after a successful load; this path becomes the Save target and is
                // added to the recents.
                currentFilePath = filePath;
                RecentsManager.AddRecent(filePath);
                this.Text = Path.GetFileName(filePath) + " - Data Tables Editor";
                // Selecting list index 0 raises SelectedIndexChanged, which sets m_DataTable and
                // binds the grid.
                setLoadTablesToGui();

                // If the new file has no tables, m_DataTable keeps whatever an earlier file left,
                // or stays null if no table was ever shown, and then the tools are left as they
                // were.
                if (m_DataTable != null)
                {
                    // A read-only file cannot be saved, but export, copy, paste, edit and clear
                    // are still enabled.
                    if (dataTables.IsReadOnly)
                    {
                        this.ultraToolbarsManager1.Tools["toolSave"].SharedProps.Enabled = false;
                        this.ultraToolbarsManager1.Tools["toolSaveAs"].SharedProps.Enabled = false;
                    }
                    else
                    {
                        this.ultraToolbarsManager1.Tools["toolSave"].SharedProps.Enabled = true;
                        this.ultraToolbarsManager1.Tools["toolSaveAs"].SharedProps.Enabled = true;
                    }
                    this.ultraToolbarsManager1.Tools["toolExportToExcel"].SharedProps.Enabled = true;
                    this.ultraToolbarsManager1.Tools["toolImportFromExcel"].SharedProps.Enabled = true;
                    this.ultraToolbarsManager1.Tools["toolExportToCSV"].SharedProps.Enabled = true;
                    this.ultraToolbarsManager1.Tools["toolCopy"].SharedProps.Enabled = true;
                    // Paste depends on clipboard text and a grid selection, not only on having a
                    // table loaded.
                    this.ultraToolbarsManager1.Tools["toolPaste"].SharedProps.Enabled = getPasteEnableState();
                    this.ultraToolbarsManager1.Tools["toolEditCellsValues"].SharedProps.Enabled = true;
                    this.ultraToolbarsManager1.Tools["toolClearCellsValues"].SharedProps.Enabled = true;
                }
            }
            catch (Exception e)
            {
                // Errors from the dialog, the load or filling the list are only shown in a message
                // box; nothing is rethrown.
                MessageBox.Show(e.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //***********************
        //* Save File           *
        //***********************
        private void prvSave(string filePath)
        {
            try
            {
                // Save As passes an empty path, and so does Save before any file has been opened.
                if (filePath == "")
                {
                    SaveFileDialog dlg = new SaveFileDialog
                    {
                        Title = "Select a file to save Data Tables to",
                        Filter = "Data Tables Files (*.FDT, *.UDT, *.XML) | *.FDT;*.UDT;*.XML"
                    };

                    if (DialogResult.OK != dlg.ShowDialog())
                    {
                        return;
                    }

                    filePath = dlg.FileName;
                }

                var fi = new FileInfo(filePath);

                // An .XML name from the dialog filter goes to the default branch, so only FDT and
                // UDT are written; the chosen extension sets the format, which lets Save As write
                // the other format.
                switch (fi.Extension.ToUpper())
                {
                    case ".FDT":
                        dataTables.Save(filePath, FileType.FDT);
                        break;
                    case ".UDT":
                        dataTables.Save(filePath, FileType.UDT);
                        break;
                    default:
                        MessageBox.Show("Unknown file format. Please choose either FDT or UDT file.", "Data Tables Editor",
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                }

                // After a successful save the new file becomes the current file and the title
                // shows its name.
                currentFilePath = filePath;
                RecentsManager.AddRecent(filePath);
                this.Text = Path.GetFileName(filePath) + " - Data Tables Editor";
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //*************************
        //* setLoadTablesToGui    *
        //*************************
        private void setLoadTablesToGui()
        {
            listTables.SuspendLayout();
            // The list is rebuilt from scratch for each file, with one entry per table name.
            listTables.Items.Clear();

            foreach (var tbl in dataTables.Tables)
            {
                listTables.Items.Add(tbl.Name);
            }

            listTables.ResumeLayout();
            // With zero tables no selection is made, so the grid keeps its previous contents.
            if (listTables.Items.Count > 0)
            {
                listTables.SelectedIndex = 0;
            }
        }

        private void listTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The selected item's text is the table name, used as the key into
                // dataTables.Tables.
                if (listTables.Text != null)
                {
                    var tbl = dataTables.Tables[listTables.Text];
                    // The presenter converts the file table into a DataTable; later edits pass
                    // both the table and m_DataTable to the presenter.
                    m_DataTable = m_Presenter.getDataTableFromTable(tbl);
                    // Handles pending window messages before the grid is rebound.
                    Application.DoEvents();

                    this.ultraGrid1.SuspendLayout();
                    this.ultraGrid1.DataSource = m_DataTable;

                    // Re-size columns to fit contents
                    foreach (var c in this.ultraGrid1.DisplayLayout.Bands[0].Columns)
                    {
                        c.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
                        // Width is measured from the rows that are visible now, and header text is
                        // included.
                        c.Width = c.CalculateAutoResizeWidth(Infragistics.Win.UltraWinGrid.PerformAutoSizeType.VisibleRows, true);
                        // A click puts the cell into edit mode with its text selected.
                        c.CellClickAction = CellClickAction.EditAndSelectText; //when clicking on cell make row active, and allow for text editing
                    }


                    // Selecting the first row right away gives copy, paste and export a selection
                    // to work on.
                    if (this.ultraGrid1.Rows.Count > 0) //table is not empty -> mark first row as active row and select it
                    {
                        this.ultraGrid1.Rows[0].Selected = true;
                        this.ultraGrid1.ActiveRow = this.ultraGrid1.Rows[0]; //for row selection headers!!!
                    }

                    this.ultraGrid1.ResumeLayout(); // Attemp to prevent flicker
                }
            }
            catch (Exception justForMyOwnSanity)
            {
                MessageBox.Show(justForMyOwnSanity.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Runs every 500 ms while the timer is enabled (set in InitializeComponent). Any non-empty
        /// clipboard text counts as valid, so the Paste button follows clipboard and selection
        /// changes within about half a second.
        /// </summary>
        private void timerClipboard_Tick(object sender, EventArgs e)
        {
            //Clipboard have valid data or not!!!
            if (String.IsNullOrEmpty(Clipboard.GetText()))
            {
                //Clipboard does not have valid data. Disable Paste button.
                validClipboardData = false;
            }
            else
            {
                //Clipboard has valid data. Enable Paste button.
                validClipboardData = true;
            }
            this.ultraToolbarsManager1.Tools["toolPaste"].SharedProps.Enabled = getPasteEnableState();
        }

        private void prvCopyToClipboard()
        {
            // Copy goes through copyTableToCliboard, which does nothing when nothing is selected.
            copyTableToCliboard();
        }

        private void prvPasteFromClipboard()
        {
            // The check is repeated here because the context-menu Paste item is not disabled by
            // the timer.
            if (getPasteEnableState())
            {
                var table = dataTables.Tables[listTables.Text];
                // Tables with Part Of Project columns are refused before anything is changed.
                if (Extensions.HasPartOfProjectFields(table))
                {
                    MessageBox.Show("The table contains Part Of Project columns. Therefore it cannot be edited", "Data Tables Editor",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return;
                }

                // The presenter pastes using the file table, the bound DataTable and the grid's
                // current selection.
                m_Presenter.PasteRangeFromExcelToRangeInTable(table, m_DataTable, ultraGrid1);
            }
        }


        private bool getPasteEnableState()
        {

            // Both are required: clipboard text, and at least one selected cell or row.
            return validClipboardData && (this.ultraGrid1.Selected.Cells.Count > 0 || this.ultraGrid1.Selected.Rows.Count > 0);
        }

        private void ultraGrid1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only Ctrl+C, Ctrl+V and Ctrl+A are handled here; other keys go on to the grid
                // unchanged.
                switch (e.KeyCode)
                {
                    case Keys.C:
                        // Default CTRL + C will now also include headers ...
                        if (e.Control)
                        {
                            copyTableToCliboard();
                        }
                        break;
                    case Keys.V:
                        // Ctrl+V follows the same rules as the Paste tool: clipboard text, a
                        // selection, and no Part Of Project columns.
                        if (e.Control && getPasteEnableState())
                        {
                            // ... until we get our own CTRL + C it will be the same as standard CTRL + V
                            var t = dataTables.Tables[listTables.Text];

                            if (Extensions.HasPartOfProjectFields(t))
                            {
                                MessageBox.Show("The table contains Part Of Project columns. Therefore it cannot be edited", "Data Tables Editor",
                                       MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            m_Presenter.PasteRangeFromExcelToRangeInTable(t, m_DataTable, ultraGrid1);
                        }
                        break;
                    case Keys.A:
                        // NOT default CTRL + A
                        if (e.Control)
                        {
                            if (this.ultraGrid1.Rows.Count > 0) //table is not empty
                            {
                                // Ctrl+A selects every row by adding all rows to the selection.
                                this.ultraGrid1.Selected.Rows.AddRange((UltraGridRow[])this.ultraGrid1.Rows.All);
                            }
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                // Any exception from the presenter during a key command is reported as a warning
                // instead of reaching the grid.
                MessageBox.Show(exc.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void copyTableToCliboard()
        {
            // With an empty selection nothing is copied and the clipboard is left as it was.
            if (this.ultraGrid1.Selected.Rows.Count > 0 || this.ultraGrid1.Selected.Cells.Count > 0)
            {
                var t = dataTables.Tables[listTables.Text];
                m_Presenter.CopyToClipboard(t, ultraGrid1);
            }
        }

        /// <summary>
        /// With exportEntireTable true, all rows and columns are exported. With false, the export
        /// is cut down to the bounding rectangle of the selection, so any unselected cells inside
        /// that rectangle are included.
        /// </summary>
        private void exportToExcel(bool exportEntireTable)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                var t = dataTables.Tables[listTables.Text];
                int row1 = 0;
                int row2 = this.ultraGrid1.Rows.Count - 1;
                int col1 = 0;
                // The column range comes from the file table, not from the grid's columns.
                int col2 = t.Columns.Count() - 1;

                // If false is passed but nothing is selected, the whole-table bounds set above are
                // used.
                if (exportEntireTable == false)
                {
                    // Rows selected
                    if (this.ultraGrid1.Selected.Rows.Count > 0)
                    {
                        // Min and max are seeded at opposite ends. Rows 4 and 7 selected give rows
                        // 4 to 7, including 5 and 6, with all columns.
                        row1 = this.ultraGrid1.Rows.Count;
                        row2 = 0;

                        for (int i = 0; i < this.ultraGrid1.Selected.Rows.Count; i++)
                        {
                            row1 = Math.Min(this.ultraGrid1.Selected.Rows[i].Index, row1);
                            row2 = Math.Max(this.ultraGrid1.Selected.Rows[i].Index, row2);
                        }
                    }
                    // Cells selected
                    else if (this.ultraGrid1.Selected.Cells.Count > 0)
                    {
                        // Cells at row 2, column 1 and at row 5, column 3 give rows 2 to 5 and
                        // columns 1 to 3.
                        col1 = this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count;
                        row1 = this.ultraGrid1.Rows.Count;
                        col2 = 0;
                        row2 = 0;

                        for (int i = 0; i < this.ultraGrid1.Selected.Cells.Count; i++)
                        {
                            col1 = Math.Min(this.ultraGrid1.Selected.Cells[i].Column.Index, col1);
                            col2 = Math.Max(this.ultraGrid1.Selected.Cells[i].Column.Index, col2);

                            row1 = Math.Min(this.ultraGrid1.Selected.Cells[i].Row.Index, row1);
                            row2 = Math.Max(this.ultraGrid1.Selected.Cells[i].Row.Index, row2);
                        }
                    }
                }

                // Temp grid to avoid leaving the current table changed
                UltraGrid tempGrid = m_Presenter.GetUltraGridWithExtendedColumnsFromTable(t, row1, col1, row2, col2);

                //export to excel
                var saveFileDlg = new SaveFileDialog
                {
                    FileName = @"",
                    Title = "Select Destination Excel File",
                    Filter = "Microsoft Excel File (*.xlsx)|*.xlsx"
                };

                // The temporary grid is built before the dialog opens, so it is built even when
                // the user cancels; only the grid is written, as .xlsx.
                if (saveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    this.ultraGridExcelExporter1.Export(tempGrid, saveFileDlg.FileName, WorkbookFormat.Excel2007);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }


        private void exportTablesToExcel()
        {
            // The dialog receives every table in the loaded file, not just the one shown.
            MultiTablesExport export = new MultiTablesExport(this.dataTables);
            export.ShowDialog();

        }

        private void exportToCSV()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                var t = dataTables.Tables[listTables.Text];

                //export to CSV
                var saveFileDlg = new SaveFileDialog
                {
                    FileName = @"",
                    Title = "Select Destination CSV File",
                    Filter = "CSV file (*.csv)|*.csv"
                };

                if (saveFileDlg.ShowDialog() == DialogResult.OK)
                {
                    // The whole selected table is written; the grid selection plays no part in CSV
                    // export.
                    m_Presenter.ExportTableToCSV(saveFileDlg.FileName, t);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Works out a start row, a column and a row count for EditCellView from the grid
        /// selection.
        /// </summary>
        private void editCellsValues()
        {
            var sel = new EditCellView.SelectedCells();
            var t = dataTables.Tables[listTables.Text];

            // Read-only files are refused first, before the Part Of Project check.
            if (dataTables.IsReadOnly == true)
            {
                MessageBox.Show("The UDT file comprises appended sections. Therefore it cannot be edited", "Data Tables Editor",
                   MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (Extensions.HasPartOfProjectFields(t))
            {
                MessageBox.Show("The table contains Part Of Project columns. Therefore it cannot be edited", "Data Tables Editor",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // With rows selected, editing starts at the topmost selected row in column 0 and
            // covers one row. Rows 5 and 2 give Row=2, NumOfRows=1.
            if (this.ultraGrid1.Selected.Rows.Count > 0)
            {
                int row = this.ultraGrid1.Rows.Count;
                for (int i = 0; i < this.ultraGrid1.Selected.Rows.Count; i++)
                {
                    row = Math.Min(this.ultraGrid1.Selected.Rows[i].Index, row);
                }
                sel.Row = row;
                sel.Col = 0;
                sel.NumOfRows = 1;
            }
            else if (this.ultraGrid1.Selected.Cells.Count > 0)
            {
                int row = this.ultraGrid1.Rows.Count;
                int col = this.ultraGrid1.DisplayLayout.Bands[0].Columns.Count;
                int endRow = 0;

                for (int i = 0; i < this.ultraGrid1.Selected.Cells.Count; i++)
                {
                    row = Math.Min(this.ultraGrid1.Selected.Cells[i].Row.Index, row);
                    col = Math.Min(this.ultraGrid1.Selected.Cells[i].Column.Index, col);
                    endRow = Math.Max(this.ultraGrid1.Selected.Cells[i].Row.Index, endRow);
                }
                sel.Row = row;
                sel.Col = col;
                // Cells in rows 3 to 6 give Row=3 and NumOfRows=4, using the leftmost selected
                // column.
                sel.NumOfRows = endRow - row + 1; //note: row is staring position!!! 
            }
            else
            {
                // With no selection, editing starts at the first cell.
                sel.Row = 0;
                sel.Col = 0;
                sel.NumOfRows = 1;
            }

            // The dialog is modal and is disposed after it closes; its two events update the grid
            // selection and values while it is open.
            using (var cellDlg = new EditCellView(sel, t))
            {
                cellDlg.OnSelectedCells += cellDlg_OnSelectedCells;
                cellDlg.OnValuesUpdate += cellDlg_OnValuesUpdate;
                cellDlg.ShowDialog();
            }
        }

        private void clearSelectedCells()
        {
            // The table shown is cleared through the presenter, after the same Part Of Project
            // check used for paste and edit.
            if (listTables.Text != null)
            {
                var table = dataTables.Tables[listTables.Text];
                if (Extensions.HasPartOfProjectFields(table))
                {
                    MessageBox.Show("The table contains Part Of Project columns. Therefore it cannot be edited", "Data Tables Editor",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                m_Presenter.ClearSelectedCells(table, ultraGrid1, m_DataTable);
            }
        }

        private void ultraGrid1_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            // A double click opens the same editor as the Edit Cells Values tool, with the same
            // checks.
            editCellsValues();
        }

        private void RecentsManager_OnRecentsUpdate(object sender, EventArgs e)
        {
            // The event sends the new recents list as its sender, not in the event arguments.
            var newRecents = (List<String>)sender;
            loadRecents(newRecents);
        }

        private void loadRecents(List<string> recents)
        {
            int i = 1;
            // Slot i shows recents[i-1]: the caption gets "&i" as its access key plus the file
            // name, while the tooltip and Tag hold the full path that ToolClick reads.
            for (i = 1; i <= recents.Count(); i++)
            {
                // Set recent
                this.ultraToolbarsManager1.Tools["Recent" + i.ToString()].SharedProps.Caption = "&" + i.ToString() + "   " + Path.GetFileName(recents[i - 1]);
                this.ultraToolbarsManager1.Tools["Recent" + i.ToString()].SharedProps.ToolTipText = recents[i - 1];
                this.ultraToolbarsManager1.Tools["Recent" + i.ToString()].Tag = recents[i - 1];
                this.ultraToolbarsManager1.Tools["Recent" + i.ToString()].SharedProps.Visible = true;
            }

            // Hide recents
            for (; i < 10; i++)
            {
                // The slots left over up to Recent9 are hidden; with 3 recents, Recent4 to Recent9
                // are hidden.
                this.ultraToolbarsManager1.Tools["Recent" + i.ToString()].SharedProps.Visible = false;
            }
        }


        // Export whole table to excel
        private void exportWholeTableToExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The context-menu items call the same methods as the matching ribbon tools.
            exportToExcel(true);
        }

        private void exportSelectedCellsToExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportToExcel(false);
        }

        private void exportTableToCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            exportToCSV();
        }

        private void copySelectedCellsToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            prvCopyToClipboard();
        }

        private void pasteClipboardIntoSelectedCellsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            prvPasteFromClipboard();
        }

        private void editCellsValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            editCellsValues();
        }

        private void clearCellsValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            clearSelectedCells();
        }

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The menu is not shown until a table has been bound, so its commands cannot run
            // before a file has loaded.
            if (m_DataTable == null)
            {
                e.Cancel = true;
            }
        }

        private void MainView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so F1 reaches this handler even while a
            // child control has focus.
            if (e.KeyCode == Keys.F1)
            {
                Help.ShowHelp(null, Application.StartupPath + "\\SDCardSuite.chm");
            }
        }
    }
}
