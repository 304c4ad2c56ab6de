using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinGrid;

namespace PrintDataGrid
{
    /// <summary>
    /// Gathers the print options from the dialog, then hides rows and columns in the print layout
    /// through two grid events while the preview is built.
    /// </summary>
    class PrintDGV
    {
        string pageTitle = "";
        List<string> selectedColumns = new List<string>();

        bool printAllRows;
        bool printRowsRange;
        bool printSelection;
       
        // in case of printing the rows in range or only the selected rows,
        // + printing only selected columns  --> selected columns and range of rows
        int fromRow, toRow, fromCol, toCol;

        public void Print_DataGridView(UltraGrid ultraGrid)
        {
            UltraPrintDocument pd = new UltraPrintDocument();
            pd.Header.Appearance.FontData.Bold = DefaultableBoolean.True;
            // The time is taken when this method runs, not when the pages print.
            pd.Header.TextRight = DateTime.Now.ToString();
            // The page token in the footer is filled in with the number of each printed page.
            pd.Footer.TextCenter = "[Page #]";
            
            //construct the select columns checkboxes
            List<string> columns = new List<string>(); columns.Clear();
            try
            {
                // Only band 0 columns that are visible on screen are offered, and they are listed
                // by caption.
                foreach (UltraGridColumn dc in ultraGrid.DisplayLayout.Bands[0].Columns)
                    if (!dc.Hidden)
                        columns.Add(dc.Header.Caption);
                
                //construct the print option dialog
                using (PrintOptions printDialog = new PrintOptions(columns, ultraGrid.Rows.Count))
                {
                    if (printDialog.ShowDialog() != DialogResult.OK)
                        return;

                    pageTitle = printDialog.PrintTitle;  //get page title 
                    pd.Header.TextLeft = pageTitle;
 
                    printAllRows = printDialog.PrintAllRows;                                
                   
                    //construct the range of printed rows
                    if (!printAllRows)
                    {
                        printRowsRange = printDialog.PrintRowsRange;
                        if (printRowsRange) 
                        {
                            // The dialog's Range carries the first row in Width and the last row
                            // in Height.
                            fromRow = printDialog.Range.Width;
                            toRow = printDialog.Range.Height;
                        }
                        
                        // When both range and selection are on, the selection bounds replace the
                        // range bounds.
                        printSelection = printDialog.PrintSelection;
                        if (printSelection)
                        {
                            // The first and last selected cells mark the bounds of the printed
                            // block, both rows and columns.
                            fromRow = ultraGrid.Selected.Cells[0].Row.Index;
                            toRow = ultraGrid.Selected.Cells[ultraGrid.Selected.Cells.Count - 1].Row.Index;
                            fromCol = ultraGrid.Selected.Cells[0].Column.Index;
                            toCol = ultraGrid.Selected.Cells[ultraGrid.Selected.Cells.Count - 1].Column.Index;
                            if (fromRow > toRow) { int t = fromRow; fromRow = toRow; toRow = t; }
                            if (fromCol > toCol) { int t = fromCol; fromCol = toCol; toCol = t; }
                        }
                    }

                    selectedColumns = printDialog.GetSelectedColumns(); //construct the list of printed colums
                    // When the dialog gives no settings, the document keeps its own printer and
                    // page defaults.
                    if (printDialog.PrinterSettings != null)
                     pd.PrinterSettings = printDialog.PrinterSettings;
                    if (printDialog.PageSettings != null)
                       pd.DefaultPageSettings = printDialog.PageSettings;               
                }

                // Attach a couple event handlers which we need to do our
                // print-time auto-fit and clipping
                ultraGrid.InitializePrintPreview += new InitializePrintPreviewEventHandler(dgv_InitializePrintPreview);
                // These handlers have to be attached before PrintPreview, because the preview
                // raises both events while it builds the print layout.
                ultraGrid.InitializeRow += new InitializeRowEventHandler(dgv_InitializeRow);

                // Print
                ultraGrid.PrintPreview(ultraGrid.DisplayLayout, pd);

                // Detach our event handlers
                ultraGrid.InitializePrintPreview -=
                    new InitializePrintPreviewEventHandler(dgv_InitializePrintPreview);
                // Detaching keeps later InitializeRow events on the grid from being filtered by
                // this row range.
                ultraGrid.InitializeRow -=
                    new InitializeRowEventHandler(dgv_InitializeRow);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // In our InitializePrintPreview event handler, we're going to set up
        // our columns to print to best fit the page. We're also going to set
        // up the print layout to allow our rows to clip if the row is too
        // large to fit on the page (.ClipRow). We are also going to set the
        // print layout to clip the last column that doesn't fit on the page
        // by setting .ColumnClipMode to ClipAtCellBoundry
        void dgv_InitializePrintPreview(object sender, CancelablePrintPreviewEventArgs e)
        {
            // Setting e.PrintLayout.AutoFit AutoFitStyle to None allows the
            // PrintLayout to use the Rows and Columns autofit settings to
            // resize the printing layout according to available free print space.
            // You must set the autofit sytle to None in order for your
            // ColumnAutoSizeMode to work.
            e.PrintLayout.AutoFitStyle = AutoFitStyle.None;

            // Set the row clipping mode to clip rows that are too large to
            // fit on the page.
            e.DefaultLogicalPageLayoutInfo.ClipRowBehavior =
                ClipRowBehavior.ClipAlways;

            // Set the column clipping mode to ClipAtCellBoundry, which will
            // clip columns that don't fit in the available print area.
            e.DefaultLogicalPageLayoutInfo.ColumnClipMode =
                ColumnClipMode.ClipAtCellBoundary;            

            // Iterate through each column in the band 0 printing layout,
            // set it's auto size mode to all rows in the band, and then call the auto-
            // resize funtionality to have the columns automatically auto-fit
            // themselves width-wise so the column width fits the column
            // data in the visible rows.
            foreach (UltraGridColumn column in e.PrintLayout.Bands[0].Columns)
            {
               column.AutoSizeMode = ColumnAutoSizeMode.AllRowsInBand;
               // Widths are fitted here, before any columns are hidden below.
               column.Width = column.CalculateAutoResizeWidth(PerformAutoSizeType.VisibleRows, true);                
            }

            //if printing all rows or range rows, print only the selected columns
            if (printAllRows || printRowsRange)
            {
                // Columns are matched by caption, so columns that share a caption are shown or
                // hidden together.
                foreach (UltraGridColumn column in e.PrintLayout.Bands[0].Columns)
                    if (!(selectedColumns.Contains(column.Header.Caption))) 
                        column.Hidden = true;
            }
            //if printing selected cells, print only the columns of the selection
            else if (printSelection)
            {
                foreach (UltraGridColumn column in e.PrintLayout.Bands[0].Columns)
                    if ((column.Index < fromCol) || (column.Index > toCol))
                        column.Hidden = true;
            }
        }

        // In our InitializeRow event, we're going to hide the rows that are
        // outside the range of printed rows.
        void dgv_InitializeRow(object sender,
            InitializeRowEventArgs e)
        {

            // If all rows are printed, exit the event handler.
            if (printAllRows) return;

            // The range is inclusive. With fromRow 2 and toRow 5, rows with index 2, 3, 4 and 5
            // print.
            if (printSelection || printRowsRange)
            {
                if ((e.Row.Index < fromRow) || (e.Row.Index > toRow))
                    e.Row.Hidden = true;                           
            }
        }
    }
}
