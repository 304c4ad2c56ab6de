/*
 * Moves data between a data table model, a System.Data.DataTable bound to an Infragistics
 * UltraGrid, the clipboard and CSV files. In the bound DataTable each table column maps to one
 * DataColumn, and each grid cell shows all fields of its cell joined by "; " through
 * getStringValueFromField. After the model changes, that text is rebuilt the same way by
 * getDataTableFromTable, ClearSelectedCells, RefreshTableValues and the paste path, which keeps
 * the grid in step. Copying builds a separate grid with one column per field and lets it copy
 * itself. Pasting splits clipboard text into a matrix, turns each value back into a field value
 * with getValueBackFromString, and then rewrites the affected DataTable rows. Grid row and column
 * indexes are used directly as indexes into the model and the DataTable, so all three must keep
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Infragistics.Win.UltraWinGrid;
using System.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Evteria.DataTables;
using Evteria.DataTables.Columns;
using Evteria.DataTables.Collections;
using System.Threading;
using System.Globalization;

namespace IxvoNor
{
    /// <summary>
    /// Holds no state of its own; every operation receives the model table, the grid and the
    /// DataTable it works on as parameters.
    /// </summary>
    class MainPresenter
    {
        #region # valid values and limitations #
        #endregion

        #region # paremeters#

     
        #endregion

        #region # object types #
        #endregion

        #region # Event Handlers #
        #endregion

        #region # general functions #
        #endregion

        #region # tables creation #
 
        

        /// <summary>
        /// Builds the display DataTable: one untyped column per table column and one row per table
        /// row, so each DataColumn holds the joined field text of its cells.
        /// </summary>
        internal DataTable getDataTableFromTable(Table table)
        {
            DataTable dt = new DataTable();

            int NumOfRows = 0;
            foreach (Column col in table.Columns)
            {
                #region # set DataColumn Header #
                // Header flags: a Float column "Gain" that is part of the project and read-only
                // gets the header "Gain (Float, P, R)"; a plain one gets "Gain (Float)".
                string header = col.Name + " (" + col.Type.ToString();
                if (col.PartOfProject) header = header + ", P";
                if (col.ReadOnly) header = header + ", R";
                header += ")";
                dt.Columns.Add(header);
                #endregion
 
            }

            foreach (Row tableRow in table.Rows)
            {
                #region 
                CellsCollection<Cell> cells = tableRow.Cells;
                // The array is sized by the row's cells, which must match the number of
                // DataColumns added above for Rows.Add to line up.
                object[] arr = new object[cells.Count()];
                for (int i = 0; i < cells.Count(); i++)
                {
                    //get first element in cell
                    String s = getStringValueFromField(cells[i].Fields[0], table, i);
                    //get rest of elements
                    for (int j = 1; j < cells[i].Fields.Count(); j++)
                    {
                        // Fields after the first are appended with "; ", so a cell holding 1, 2, 3
                        // shows "1; 2; 3"; reading Fields[0] first means every cell needs at least
                        // one field.
                        s = s + "; " + getStringValueFromField(cells[i].Fields[j], table, i);
                    }

                    arr[i] = s;
                }
                dt.Rows.Add(arr);

                NumOfRows++;
                #endregion
            }
 
            return dt;
        }

        /// <summary>
        /// Copies either the span of the selected rows with all columns, or the bounding rectangle
        /// of the selected cells. The span is contiguous, so selecting rows 2 and 5 copies rows 2
        /// through 5.
        /// </summary>
        internal void CopyToClipboard(Table table, UltraGrid ultraGrid1)
        {
            if (ultraGrid1.Selected.Rows.Count > 0)
            {
                // startRow is seeded with the row count and endRow with 0, so the first selected
                // index replaces both.
                int startRow = ultraGrid1.Rows.Count;
                int endRow = 0;
                for (int i = 0; i < ultraGrid1.Selected.Rows.Count; i++)
                {
                    startRow = Math.Min(ultraGrid1.Selected.Rows[i].Index, startRow);
                    endRow = Math.Max(ultraGrid1.Selected.Rows[i].Index, endRow);
                }

                // Passes every column, from 0 to the last index, so whole rows are copied with one
                // spreadsheet column per field.
                UltraGrid excelGrid = GetUltraGridWithExtendedColumnsFromTable(table, startRow, 0, endRow, table.Columns.Count() - 1);
                for (int i = 0; i < excelGrid.Rows.Count; i++)
                {
                    // Every row of the temporary grid is selected so the copy action takes its
                    // whole contents.
                    excelGrid.Rows[i].Selected = true;
                }
                // Enabling multi-cell copy on the temporary grid lets PerformAction(Copy) put the
                // selected rows on the clipboard.
                excelGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.Copy;
                excelGrid.PerformAction(UltraGridAction.Copy);
            }
            else if (ultraGrid1.Selected.Cells.Count > 0)
            {
                // Here endRow ends up holding the smallest selected row index and startRow the
                // largest; startCol and endCol hold the smallest and largest column index.
                int startCol = ultraGrid1.DisplayLayout.Bands[0].Columns.Count;
                int endRow = ultraGrid1.Rows.Count;
                int endCol = 0;
                int startRow = 0;
                for (int i = 0; i < ultraGrid1.Selected.Cells.Count; i++)
                {
                    startCol = Math.Min(ultraGrid1.Selected.Cells[i].Column.Index, startCol);
                    endCol = Math.Max(ultraGrid1.Selected.Cells[i].Column.Index, endCol);
                    endRow = Math.Min(ultraGrid1.Selected.Cells[i].Row.Index, endRow);
                    startRow = Math.Max(ultraGrid1.Selected.Cells[i].Row.Index, startRow);
                }

                // Arguments go in as smallest row, smallest column, largest row and largest
                // column, so selecting cells (4,1) and (2,3) copies rows 2–4 and columns 1–3.
                UltraGrid excelGrid = GetUltraGridWithExtendedColumnsFromTable(table, endRow, startCol, startRow, endCol);
                for (int i = 0; i < excelGrid.Rows.Count; i++)
                {
                    excelGrid.Rows[i].Selected = true;
                }
                excelGrid.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.Copy;
                excelGrid.PerformAction(UltraGridAction.Copy);

            }
        }

  

        /// <summary>
        /// Returns false on an empty clipboard, with no selection, when the block would not fit, or
        /// on an exception. It returns true once values have been written, even if some fields
        /// rejected theirs; those cases only raise a warning.
        /// </summary>
        internal bool PasteRangeFromExcelToRangeInTable(Table pTable, DataTable dataTable,UltraGrid ultraGrid1)
        {
            try
            {
                #region # build value-matrix from clipboard #
                String clipT = System.Windows.Forms.Clipboard.GetText();
                if (String.IsNullOrEmpty(clipT))
                {
                    System.Windows.Forms.MessageBox.Show("Clipboard is empty, operation aborted.", "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                // The trailing line break a spreadsheet adds is removed, so it makes no extra row;
                // other empty lines are kept as rows.
                if (clipT.EndsWith("\r\n")) clipT = clipT.Substring(0, clipT.Length - 2);
                // Lines are split only on "\r\n", and empty lines inside the text are kept as
                // rows.
                String[] rows = clipT.Split(new String[] { "\r\n" }, StringSplitOptions.None);
                if (rows.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Clipboard holds data that is not legal for this operation, operation aborted.", "Paste from Excel", MessageBoxButtons.OK,
MessageBoxIcon.Warning);
                    return false;
                }

                String[][] valMatrix = new string[rows.Length][];
                #endregion

                #region # clipboard matrix values into the selected cells #
                int startCellIndex = 0;
                int startRowIndex = 0;
                // The paste anchor is the first entry in the selected-cells collection, or column
                // 0 of the first selected row when only rows are selected.
                if (ultraGrid1.Selected.Cells.Count > 0)
                {
                    startCellIndex = ultraGrid1.Selected.Cells[0].Column.Index;
                    startRowIndex = ultraGrid1.Selected.Cells[0].Row.Index;
                }
                else if (ultraGrid1.Selected.Rows.Count > 0)
                {
                    startCellIndex = 0;
                    startRowIndex = ultraGrid1.Selected.Rows[0].Index;
                }
                else return false;

                int rowcounter = 0;
                foreach (String r in rows)
                {
                    // Each line splits on tabs into values, and lines may differ in length.
                    valMatrix[rowcounter++] = r.Split(new String[] { "\t" }, StringSplitOptions.None);
                }

                int matrixcols = 0;
                // Clipboard columns map to fields, not cells, so the width available is the sum of
                // field counts from the anchor column to the end: columns holding 1, 3 and 2
                // fields from the anchor give 5.
                for (int z = startCellIndex; z < pTable.Columns.Count(); z++)
                {
                    matrixcols += pTable.Columns[z].FieldsCount;
                }

                // Only the first line's width is checked here; a longer later line is cut at the
                // last table column inside the matrix-writing helper.
                if (valMatrix.Length + startRowIndex > pTable.Rows.Count() || valMatrix[0].Length > matrixcols)
                {
                    System.Windows.Forms.MessageBox.Show("The information cannot be pasted because the Pasted area will exceed the table boundaries.", "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }


                int invisibles = 0;
                // invisibles receives the largest number of cells any line touched and is used
                // below as the width of the block to reselect.
                bool status = prvPutValuesIntoRangeInTableFromTextMatrix(valMatrix, pTable, dataTable,startRowIndex, startCellIndex, out invisibles);


                #endregion

                #region # mark the fields that were set with new value #
                // Selects the pasted block in the grid: matrix height from the anchor row, and
                // invisibles cells from the anchor column.
                rowcounter = startRowIndex;
                for (; rowcounter < (valMatrix.Length + startRowIndex); rowcounter++)
                    for (int cellcounter = startCellIndex; cellcounter < startCellIndex + invisibles; cellcounter++)
                        ultraGrid1.Rows[rowcounter].Cells[cellcounter].Selected = true;

                if (!status)
                {
                    System.Windows.Forms.MessageBox.Show
(
"Some of the fields in the selection could not be pasted because of one of the following reasons:\r\n" +
"    *  The pasted value was from a different type of data\r\n" +
"    *  The pasted value was exceeding the Min\\Max range or length limitation\r\n" +
"    *  The field is read-only\r\n",
"Data Tables Editor",
MessageBoxButtons.OK,
MessageBoxIcon.Warning
);
                }

                #endregion
                return true;

            }
            catch (Exception ex)
            {
                // Any exception in parsing or writing is shown to the user and reported as a
                // failed paste.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Builds a separate grid holding the inclusive block of rows startRow..endRow and columns
        /// startCol..endCol, with each field of a multi-field column expanded into its own
        /// DataColumn.
        /// </summary>
        internal UltraGrid GetUltraGridWithExtendedColumnsFromTable(Table table, int startRow,int startCol, int endRow, int endCol)
        {

            UltraGrid g = new UltraGrid();
            // The new grid has no parent form, so it is given its own BindingContext before
            // SetDataBinding.
            g.BindingContext = new BindingContext();
            DataTable dt = new DataTable();

            int NumOfRows = 0;
            int startColNum = startCol;
            int endColNum = endCol;
            int startRowNum = startRow;
            int endRowNum = endRow;

            for (int i = startColNum; i <= endColNum; i++)
            {
                Column col = table.Columns[i];

                string header = "";

                // A single-field column gets one header such as "Pos (Int16)"; a two-field column
                // gets "Pos (Int16) (0)" and "Pos (Int16) (1)".
                if (col.FieldsCount == 1)
                {
                    header = col.Name + " (" + col.Type.ToString();
                    if (col.PartOfProject) header = header + ", P";
                    if (col.ReadOnly) header = header + ", R";
                    header += ")";
                    dt.Columns.Add(header);

                    // The DataColumn type comes from getTypeOfColForExport, so numeric fields are
                    // held as numbers rather than text.
                    dt.Columns[dt.Columns.Count - 1].DataType = this.getTypeOfColForExport(col);

                }
                else
                {
                    #region # add columns for multiply fields in Column #
                    for (int c = 0; c < col.FieldsCount; c++)
                    {
                        header = col.Name + " (" + col.Type.ToString();
                        if (col.PartOfProject) header = header + ", P";
                        if (col.ReadOnly) header = header + ", R";
                        header += ")";
                        header = header + " " + "(" + c.ToString() + ")";
                        dt.Columns.Add(header);
                        dt.Columns[dt.Columns.Count - 1].DataType = this.getTypeOfColForExport(col);
                    }
                }
                #endregion
            }

            for (int i = startRowNum; i <= endRowNum; i++)
            {

                CellsCollection<Cell> cells = table.Rows[i].Cells;

                List<Object> cnList = new List<object>();
                for (int j = startColNum; j <= endColNum; j++)
                {
                    for (int k = 0; k < cells[j].Fields.Count(); k++)
                    {
                        // Values are added as strings in field order, matching the expanded
                        // columns; DataTable converts each to its column's DataType when the row
                        // is added.
                        cnList.Add(getStringValueFromField(cells[j].Fields[k], table, j));
                    }
                }
                dt.Rows.Add(cnList.ToArray());

                NumOfRows++;
            }

            // Layout is suspended while binding and sizing columns, and resumed with a layout pass
            // at the end.
            g.SuspendLayout();

            g.SetDataBinding(dt, "");
            foreach (UltraGridColumn c in g.DisplayLayout.Bands[0].Columns)
            {
                c.AutoSizeMode = ColumnAutoSizeMode.None;
                // Automatic sizing is turned off and a width that fits the content of all rows is
                // set once.
                c.Width = c.CalculateAutoResizeWidth(PerformAutoSizeType.AllRowsInBand, true);
                c.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;

            }

            g.ResumeLayout(true);

            return g;
        }

        /// <summary>
        /// Maps field types to DataColumn types: Boolean and the integer types go to Int64, Float
        /// to Single, and every other type, including String and Timer, to String.
        /// </summary>
        Type getTypeOfColForExport(Column col)
        {
            Type t;
            switch (col.Type)
            {
                case FieldType.Boolean:
                case FieldType.Int32:
                case FieldType.Int16:
                case FieldType.UInt16:
                case FieldType.UInt32:
                case FieldType.Byte:
                    t = typeof(Int64);
                    break;
                case FieldType.Float:
                    t = typeof(Single);
                    break;
                default: t = typeof(String); break;
            }
            return t;
        }

        #region # project\table file setups #
 
        /// <summary>
        /// This function exports the table to a file in the CSV format
        /// </summary>
        /// <param name="fileName">the path of the CSV file to write</param>
        /// <param name="table">the table to export</param>
        internal void ExportTableToCSV(String fileName, Table table)
        {
            #region # set header line #
            // Header names are quoted with inner quotes doubled; multi-field columns produce "Name
            // (0)", "Name (1)" and so on, separated by the culture list separator.
            StringBuilder sb = new StringBuilder();
            // The separator is the current culture's list separator, so the file matches what a
            // spreadsheet in that culture expects.
            String sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            int colCount = table.Columns.Count();
            for (int i = 0; i < table.Columns.Count(); i++)
            {
                if (table.Columns[i].FieldsCount == 1)
                {
                    sb.Append("\"");
                    sb.Append(table.Columns[i].Name.Replace("\"", "\"\""));
                    sb.Append("\"");
                }
                else
                {
                    for (int j = 0; j < table.Columns[i].FieldsCount; j++)
                    {
                        sb.Append("\"");
                        sb.Append(table.Columns[i].Name.Replace("\"", "\"\""));
                        sb.Append(" (");
                        sb.Append(j.ToString());
                        sb.Append(")");
                        sb.Append("\"");
                        if (j < table.Columns[i].FieldsCount - 1) sb.Append(sep);
                    }
                }
                // A separator goes between columns, and the header line ends with "\r\n" after the
                // last column.
                if (i < table.Columns.Count() - 1) sb.Append(sep);
                else sb.Append("\r\n");
                
            }
            #endregion

            #region # write columns #
            foreach (Row tableRow in table.Rows)
            {
                // col counts cells in order, so the row's cells must follow column order for the
                // type lookup and last-field test to match.
                int col = 0;
                foreach (Cell cell in tableRow.Cells)
                {
                    int numOfFields = 0;
                    int lastField = cell.Fields.Count();
                    foreach(Field field in cell.Fields)
                    {
                        // Only the last field of the last cell in a row is written without a
                        // separator after it, so with two columns of 2 and 1 fields a row reads
                        // a;b;c.
                        if (col == colCount - 1 && numOfFields == lastField - 1) //last field in row
                        {
                            // Only STRING values are quoted; quotes inside a value are doubled.
                            if (table.Columns[col].Type == FieldType.String)
                            {
                                sb.Append("\"");
                                sb.Append(getStringValueFromField(field, table, col).Replace("\"", "\"\""));
                                sb.Append("\"");
                            }
                            else sb.Append(getStringValueFromField(field, table, col));
                        }
                        else
                        {
                            if (table.Columns[col].Type == FieldType.String)
                            {
                                sb.Append("\"");
                                sb.Append(getStringValueFromField(field, table, col).Replace("\"", "\"\""));
                                sb.Append("\"");
                                sb.Append(sep);

                            }
                            else
                            {
                                sb.Append(getStringValueFromField(field, table, col));
                                sb.Append(sep);
                            }
                        }
                        
                        numOfFields++;
                    }
                    
                    col++;
                }
                // Each data row ends with "\r\n", matching the header line.
                sb.Append("\r\n");

            }
            #endregion

            // Writes the whole file in one call and overwrites any existing file at that path.
            File.WriteAllText(fileName, sb.ToString());
        }

        #region # Clear Cell #
        
        /// <summary>
        /// Resets fields to their DefaultValue in the selected rows and the selected cells,
        /// skipping cells that are read-only or part of the project, then rewrites the affected
        /// grid text.
        /// </summary>
        internal void ClearSelectedCells(Table table, UltraGrid ultraGrid1, DataTable dataTable)
        {
            try
            {
                // Shows a wait cursor and suspends grid layout; the finally block undoes both even
                // when an exception is shown.
                Cursor.Current = Cursors.WaitCursor;
 
                ultraGrid1.SuspendLayout();
                //the selected rows
                foreach (UltraGridRow uRow in ultraGrid1.Selected.Rows)
                {
                    int rowIndex = uRow.Index;
                    // The grid row index is used directly as the index into both the DataTable and
                    // the model table.
                    DataRow currentDataRow = dataTable.Rows[rowIndex];
                    CellsCollection<Cell> cells = table.Rows[rowIndex].Cells;
                    foreach (Cell cell in cells)
                    {
                        if (!(cell.ReadOnly || cell.PartOfProject))
                        {
 
                            foreach (Field field in cell.Fields)
                            {
                                try
                                {
                                    // A default value the field refuses is skipped silently, and
                                    // the remaining fields are still reset.
                                    field.Value = field.DefaultValue;
 
                                }
                                catch 
                                {
                                }
                            }
                        }
                    }

                    #region # value into grid #
                    // Every cell of the row is rewritten, skipped ones included, so the row shows
                    // the model's current values.
                    for (int i = 0; i < cells.Count(); i++)
                    {
                        //get first element in cell
                        String s = getStringValueFromField(cells[i].Fields[0], table, i);
                        //get rest of elements
                        for (int j = 1; j < cells[i].Fields.Count(); j++)
                        {
                            s = s + "; " + getStringValueFromField(cells[i].Fields[j], table, i);
                        }

                        currentDataRow[i] = s;
                    }
                    #endregion
                }
                //the selected cells
                foreach (UltraGridCell uCell in ultraGrid1.Selected.Cells)
                {
                    int rowIndex = uCell.Row.Index;
                    int columnIndex = uCell.Column.Index;
                    DataRow currentDataRow = dataTable.Rows[rowIndex];
                    // The model cell is found by the grid's row and column index, which assumes
                    // one grid column per table column.
                    Cell currentCell = table.Cells[uCell.Row.Index, uCell.Column.Index];
                    if (!(currentCell.ReadOnly || currentCell.PartOfProject))
                    {

                        foreach (Field field in currentCell.Fields)
                        {
                            try
                            {
                                field.Value = field.DefaultValue;

                            }
                            catch
                            {
                            }
                        }
                    }
                    #region # value into grid #
                    //get first element in cell
                    String s = getStringValueFromField(currentCell.Fields[0], table, columnIndex);
                    //get rest of elements
                    for (int j = 1; j < currentCell.Fields.Count(); j++)
                    {
                        s = s + "; " + getStringValueFromField(currentCell.Fields[j], table, columnIndex);
                    }
                    // Only the grid cell that was cleared is rewritten here, not the whole row.
                    currentDataRow[columnIndex] = s;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any error aborts the remaining cells and is shown as an information message.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                ultraGrid1.ResumeLayout();

                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Rewrites every DataTable row from the model using the same "; "-joined text, assuming
        /// both hold the same rows in the same order.
        /// </summary>
        internal void RefreshTableValues(Table table, UltraGrid   ultraGrid1, DataTable dataTable)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ultraGrid1.SuspendLayout();
                int index = 0;
                foreach (Row tableRow in table.Rows)
                {
                    CellsCollection<Cell> cells = tableRow.Cells;
                    DataRow currentDataRow = dataTable.Rows[index];
                    object[] arr = new object[cells.Count()];
                    for (int i = 0; i < cells.Count(); i++)
                    {

                        //get first element in cell
                        String s = getStringValueFromField(cells[i].Fields[0], table, i);
                        //get rest of elements
                        for (int j = 1; j < cells[i].Fields.Count(); j++)
                        {
                            s = s + "; " + getStringValueFromField(cells[i].Fields[j], table, i);
                        }

                        arr[i] = s;
                        currentDataRow[i] = s;
                    }
                    
                    index++;
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Data Tables Editor", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                ultraGrid1.ResumeLayout();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Formats one field as text by the type of column colIndex: Boolean gives "1" or "0",
        /// Timer goes through FormatsConverter, Byte shows negative values as an empty string, and
        /// all other types use ToString.
        /// </summary>
        String getStringValueFromField(Field field, Table table, int colIndex)
        {
            switch (table.Columns[colIndex].Type)
            {
                case FieldType.Boolean:
                    // Any value Convert.ToBoolean treats as true gives "1", so the text can be
                    // read back by getValueBackFromString.
                    if (Convert.ToBoolean(field.Value)) return "1";
                    else return "0";
                case FieldType.Int32:
                case FieldType.Int16:
                case FieldType.UInt16:
                case FieldType.UInt32:
                    {
                        return field.Value.ToString();
                    }

                case FieldType.Float:
                    return field.Value.ToString();

                case FieldType.String:
                    return field.Value.ToString();
                case FieldType.Timer:
                    return FormatsConverter.TimerValueToString(Convert.ToUInt32(field.Value));
                case FieldType.Byte:
                    {
                        
                        // Negative values are shown as an empty string.
                        decimal x = Convert.ToDecimal(field.Value);
                        if (x >= 0) return field.Value.ToString();
                        else return "";
                        
                    }
                default:
                    return field.Value.ToString();
            }
        }

        #region # excel grid action #
        /// <summary>
        /// Writes a text matrix into the model table starting at the given row and column, then
        /// refreshes the DataTable rows it touched. Returns false if any value could not be
        /// converted or stored, or a line ran past the last column.
        /// </summary>
        bool prvPutValuesIntoRangeInTableFromTextMatrix(String[][] pValMatrix,Table pTable,DataTable dt, int startRowIndex, int startCellIndex, out int endCol)
        {
            bool status = true;
            endCol = 0;
            for (int i = 0; i < pValMatrix.Length; i++)
            {
                // cnt is the field inside the current cell and colCnt counts cells from the
                // anchor; j walks the clipboard values of the line.
                int cnt = 0;//starting field in cell
                int colCnt = 0;//cell count
                for (int j = 0; j < pValMatrix[i].Length; j++)
                {
                    // A line that runs past the last table column stops here and marks the paste
                    // as partial.
                    if (colCnt + startCellIndex >= pTable.Columns.Count())
                    {
                        status = false;
                        break;
                    }
                    try
                    {
                        // Conversion or assignment errors only clear status, so the remaining
                        // values are still written.
                        pTable.Cells[i + startRowIndex, colCnt + startCellIndex].Fields[cnt].Value = getValueBackFromString(pTable, colCnt + startCellIndex, pValMatrix[i][j]);
                    }
                    catch 
                    {
                        status = false;
                    }

                    cnt++;
                    // Moves to the next cell once this one's fields are filled or the line ends.
                    // With the anchor on a 2-field column followed by a 1-field column, "a\tb\tc"
                    // puts a and b in the first cell and c in the next, and endCol becomes 2.
                    if (cnt >= pTable.Columns[colCnt + startCellIndex].FieldsCount || j == pValMatrix[i].Length - 1)
                    {
                        cnt = 0;
                        colCnt++;
                        // endCol keeps the widest number of cells reached by any line.
                        endCol = Math.Max(colCnt, endCol);
                    }
                }

                #region # value into grid #
                // The whole model row is written back into the DataTable, not only the pasted
                // cells.
                DataRow currentDataRow = dt.Rows[i + startRowIndex];
                CellsCollection<Cell> cells = pTable.Rows[i + startRowIndex].Cells;
                for (int iCellIndex = 0; iCellIndex < cells.Count(); iCellIndex++)
                {
                    //get first element in cell
                    String s = getStringValueFromField(cells[iCellIndex].Fields[0], pTable, iCellIndex);
                    //get rest of elements
                    for (int j = 1; j < cells[iCellIndex].Fields.Count(); j++)
                    {
                        s = s + "; " + getStringValueFromField(cells[iCellIndex].Fields[j], pTable, iCellIndex);
                    }

 
                    currentDataRow[iCellIndex] = s;
                }
#endregion
            }
            return status;
        }


        
        /// <summary>
        /// Turns clipboard text back into a field value by column type, the reverse of
        /// getStringValueFromField; a conversion failure throws and is caught by the caller.
        /// </summary>
        object getValueBackFromString(Table table, int colIndex, String value)
        {
            switch (table.Columns[colIndex].Type)
            {
                case FieldType.Boolean:
                    bool retVal = false;
                    int num = Convert.ToInt32(value);
                    // Parsed as an integer and true only when odd: "1" gives true, "0" and "2"
                    // give false, and "-1" gives false because -1 % 2 is -1.
                    if (num % 2 == 1) retVal = true;
                    return retVal;
                case FieldType.Int32:
                case FieldType.Int16:
                case FieldType.UInt16:
                case FieldType.UInt32:
                    // All integer kinds are parsed as Int64; whether the field accepts the value
                    // is left to the field's own setter.
                    return Convert.ToInt64(value);

                case FieldType.Float:
                    // Convert.ToSingle parses with the current culture, so the decimal separator
                    // must match it.
                    return Convert.ToSingle(value);

                case FieldType.String:
                    return value;
                
                case FieldType.Timer:
                    // Timer text is parsed by FormatsConverter.
                    return FormatsConverter.TimerValueFromString(value);
                default:
                    return value;
            }
        }

        #endregion
        #endregion
    }
}
