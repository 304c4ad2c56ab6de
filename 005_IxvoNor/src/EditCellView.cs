/*
 * Shows a dialog for editing the fields of a range of cells in one table column: the user picks a
 * column, a start row and a row count, sees the fields of the start row's cell in a grid, and
 * writes them back. The constructor fills the three combo boxes in order, and setting each combo's
 * SelectedIndex fires its change handler, so the shared selection in m_SelectedCells, the property
 * labels and the grid are kept in step through those handlers. Grid edits are checked in the
 * CellValidating handler against the column type and, for non-Boolean columns, against the start
 * cell's first field. OK and Apply copy each grid value into the same field of every cell in the
 * selected rows and then raise OnValuesUpdate. OnSelectedCells reports every selection change and
 * is also raised once when the form is shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Evteria.DataTables;
using Evteria.DataTables.Columns;
using Evteria.DataTables.Collections;
using ColumnServer = LantaBex.ColumnServer;
using LantaBex.Objects;

namespace IxvoNor
{
    /// <summary>
    /// Show Cells window
    /// Edit cells by setting their values
    /// </summary>
    public partial class EditCellView : Form
    {
        #region Constants

        /// <summary>
        /// Signature for listeners of OnSelectedCells; since SelectedCells is a struct, they
        /// receive a copy of the current selection.
        /// </summary>
        public delegate void CellsSelectionDelegate(SelectedCells selectedCells);

        #endregion

        #region Members

        /// <summary>
        /// Current selection, kept equal to the three combo boxes by their change handlers; Row and
        /// Col are zero-based indices into the table.
        /// </summary>
        private SelectedCells m_SelectedCells;
        /// <summary>
        /// Table being edited; it supplies the columns, rows and cells behind every combo, label
        /// and write.
        /// </summary>
        private Table m_Table;
        object oldCellValue;        //>>> a value before editing.
        /// <summary>
        /// Set by CellBeginEdit and cleared by CellEndEdit, so CellValidating checks a value only
        /// after an edit of a cell has started.
        /// </summary>
        bool editingCell;           //>>> True while editing a cell

        /// <summary>
        /// Raised with the current selection whenever the column, start row or row count changes,
        /// and once when the form is first shown.
        /// </summary>
        public event CellsSelectionDelegate OnSelectedCells;
        /// <summary>
        /// Invoked with a null sender and null arguments after OK or Apply has written the values
        /// to the table.
        /// </summary>
        public EventHandler OnValuesUpdate;

        /// <summary>
        /// Selected cells
        /// </summary>
        public struct SelectedCells
        {
            /// <summary>
            /// Zero-based start row; it is also the SelectedIndex of the start-row combo, which
            /// shows it one-based.
            /// </summary>
            public int Row;
            public int Col;
            /// <summary>
            /// Number of rows from Row that OK or Apply write to; the row-count combo's index is
            /// this value minus one.
            /// </summary>
            public int NumOfRows;
        }

        #endregion

        #region Ctor

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="selectedCells"></param>
        /// <param name="table"></param>
        public EditCellView(SelectedCells selectedCells, Table table)
        {
            InitializeComponent();
            // ColorScheme is set through the type, so it is a static setting that applies to every
            // Infragistics control in the process, not just this form.
            Infragistics.Win.Office2007ColorTable.ColorScheme = Infragistics.Win.Office2007ColorScheme.Black;

            m_SelectedCells = selectedCells;
            m_Table = table;

            // Each fill sets its combo's SelectedIndex, which fires its change handler; those
            // handlers already run setCheckboxes, setMinMaxLabels and addFields, which are
            // repeated below, and OnSelectedCells has no listeners yet. Col must be below the
            // column count and Row below the row count, or setting SelectedIndex throws
            // ArgumentOutOfRangeException. The order matters because the row-count combo is built
            // from the start-row combo's index.
            fillColumnsCombo();
            fillStartRowCombo();
            fillNumOfRowsCombo();
            setCheckboxes();
            setMinMaxLabels();

            addFields();
        }

        /// <summary>
        /// Listeners can only subscribe after the constructor returns, so the selection is reported
        /// again here to give them the initial range.
        /// </summary>
        void EditCellView_Shown(object sender, EventArgs e)
        {
            if (OnSelectedCells != null)
            {
                OnSelectedCells(m_SelectedCells);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// fill columns combo
        /// </summary>
        private void fillColumnsCombo()
        {
            cboColumns.Items.Clear();
            foreach (Column col in m_Table.Columns)
            {
                cboColumns.Items.Add(col.Name);
            }

            //>>> set combo box selected index to selected column
            cboColumns.SelectedIndex = m_SelectedCells.Col;

        }

        /// <summary>
        /// fill start row combo
        /// </summary>
        private void fillStartRowCombo()
        {
            cboStartRow.Items.Clear();

            // Items are one-based row labels, so item index i stands for zero-based table row i;
            // for example, 5 rows give "1" to "5".
            for (int i = 0; i < m_Table.Rows.Count(); i++)
            {
                cboStartRow.Items.Add((i + 1).ToString());
            }

            //>>> set combo box selected index to selected start row
            cboStartRow.SelectedIndex = m_SelectedCells.Row;

        }

        /// <summary>
        /// fill num of rows combo
        /// </summary>
        private void fillNumOfRowsCombo()
        {
            cboNumOfRows.Items.Clear();

            // Only rows from the start row to the table end can be chosen: with 10 rows and start
            // index 2, the combo offers "1" to "8". NumOfRows must not exceed that count, or
            // setting SelectedIndex below throws.
            int numOfOptionalRows = m_Table.Rows.Count() - cboStartRow.SelectedIndex;
            for (int i = 0; i < numOfOptionalRows; i++)
            {
                cboNumOfRows.Items.Add((i + 1).ToString());
            }

            //>>> set combo box selected index to selected num of rows
            cboNumOfRows.SelectedIndex = m_SelectedCells.NumOfRows - 1;
        }

        /// <summary>
        /// set read only + part of project checkbox
        /// </summary>
        private void setCheckboxes()
        {
            // Both checkboxes are disabled in the designer, so they only display the column's
            // flags.
            chkPartOfProject.Checked = m_Table.Columns[cboColumns.SelectedIndex].PartOfProject;
            chkReadOnly.Checked = m_Table.Columns[cboColumns.SelectedIndex].ReadOnly;
        }

        /// <summary>
        /// set min, max labels
        /// </summary>
        private void setMinMaxLabels()
        {
            Column col = m_Table.Columns[cboColumns.SelectedIndex];
            lblTypeValue.Text = col.Type.ToString();
            // Shows the value range a grid edit may take; for example, a Boolean column shows 0
            // and 1, which matches the 0/1 check in CellValidating.
            switch (col.Type)
            {
                case FieldType.Boolean://>>> boolean is limited to 0 and 1
                    {
                        lblMinVal.Text = "0";
                        lblMaxVal.Text = "1";
                    }
                    break;

                case FieldType.Int16:
                case FieldType.UInt16:
                case FieldType.Byte:
                case FieldType.Int32:
                case FieldType.UInt32:
                    {
                        // Columns of these types are ColumnNumeric.
                        ColumnNumeric colNum = (ColumnNumeric)col;
                        // These integer types require the column object to be a ColumnNumeric,
                        // since the cast above throws InvalidCastException otherwise.
                        lblMinVal.Text = colNum.Min.ToString();
                        lblMaxVal.Text = colNum.Max.ToString();
                    }
                    break;

                // Float, String, Timer and any other type show "--", because no range is read for
                // them.
                case FieldType.Float://>>> ColumnFloat has no range
                case FieldType.String:
                case FieldType.Timer:
                default://>>> no min & max for other types
                    {
                        lblMinVal.Text = "--";
                        lblMaxVal.Text = "--";
                    }
                    break;
            }
        }

        /// <summary>
        /// add fields to the datagrid, corresponding with current start/num_rows/col 
        /// </summary>
        private void addFields()
        {
            // Only the start row's cell is shown; its fields become grid rows in order, and
            // OK/Apply later copy grid row i into field i of every selected cell.
            Cell cell = m_Table.Cells[m_SelectedCells.Row, m_SelectedCells.Col];

            grdCellValues.SuspendLayout();

            // Rebuilds the grid's columns for the current column type before any rows are added.
            prvSetViewByColumnType();

            foreach (Field field in cell.Fields)
            {
                // Text for the Value column, in the format that the grid edits use, for example
                // "1" or "0" for a Boolean.
                string value = getStringValueFromField(field, m_Table, cboColumns.SelectedIndex);
                // The string view has no description column, and Mono's Rows.Add takes no value past the
                // last column.
                grdCellValues.Rows.Add(grdCellValues.Columns.Count > 1 ? new object[] { value, field.Description } : new object[] { value });
            }

            grdCellValues.ResumeLayout();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// column changed - update current selection
        /// </summary>
        private void cboColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo index is the table column index, because fillColumnsCombo adds names in
            // the order of m_Table.Columns.
            m_SelectedCells.Col = cboColumns.SelectedIndex;

            setCheckboxes();
            setMinMaxLabels();

            addFields();

            if (OnSelectedCells != null)
            {
                OnSelectedCells(m_SelectedCells);
            }
        }

        /// <summary>
        /// start row changed - update current selection
        /// </summary>
        private void cboStartRow_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Moving the start row may push the range past the table end: with 10 rows, start 8
            // and 3 rows, 8 + 3 > 10, so NumOfRows drops to 2.
            m_SelectedCells.Row = cboStartRow.SelectedIndex;

            //>>> chack if selection exceeded the number of rows - correct num-of-rows
            if (m_SelectedCells.Row + m_SelectedCells.NumOfRows > m_Table.Rows.Count())
            {
                m_SelectedCells.NumOfRows = m_Table.Rows.Count() - m_SelectedCells.Row;
            }

            cboNumOfRows.SuspendLayout();
            // Rebuilds the row-count options for the new start row; setting its SelectedIndex
            // fires cboNumOfRows_SelectedIndexChanged, which also raises OnSelectedCells.
            fillNumOfRowsCombo();
            cboNumOfRows.ResumeLayout();

            if (OnSelectedCells != null)
            {
                OnSelectedCells(m_SelectedCells);
            }
        }

        /// <summary>
        /// num of rows changed - update current selection
        /// </summary>
        private void cboNumOfRows_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 means one row.
            m_SelectedCells.NumOfRows = cboNumOfRows.SelectedIndex + 1;

            if (OnSelectedCells != null)
            {
                OnSelectedCells(m_SelectedCells);
            }
        }
        
        /// <summary>
        /// String columns get a single Value column limited to the column's MaxLength; every other
        /// type gets a Value column plus the designer's Description column.
        /// </summary>
        private void prvSetViewByColumnType()
        {
            if (m_Table.Columns[cboColumns.SelectedIndex].Type == FieldType.String)
            {
                prvSetStringView();
            }
            else
            {
                prvSetRegularView();
            }
        }

        private void prvSetStringView()
        {
            // This also removes Description, which is why addFields passes a single value per row
            // for this view.
            grdCellValues.Columns.Clear();

            DataGridViewColumn colValue = new DataGridViewTextBoxColumn();
            colValue.Name = "colValue";
            colValue.HeaderText = "Value";
            (colValue as DataGridViewTextBoxColumn).MaxInputLength =
                (m_Table.Columns[cboColumns.SelectedIndex] as ColumnString).MaxLength;
            colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colValue.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            grdCellValues.Columns.AddRange(new DataGridViewColumn[] {colValue});
        }

        private void prvSetRegularView()
        {
            grdCellValues.Columns.Clear();

            DataGridViewColumn colValue = new DataGridViewColumn();
            colValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.NotSet;
            colValue.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colValue.Width = 100;
            colValue.DefaultCellStyle.Format = "G";

            FieldType columnType = m_Table.Columns[cboColumns.SelectedIndex].Type;
            // Timer columns use DataGridTimerColumn for the value; all other types use a text box
            // limited to ColumnServer.EditLength for the column type.
            if (columnType == FieldType.Timer)
            {
                colValue = new DataGridTimerColumn();
                colValue.Name = "colValue";
                colValue.HeaderText = "Value";
                colValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            else
            {
                colValue = new DataGridViewTextBoxColumn();
                colValue.Name = "colValue";
                colValue.HeaderText = "Value";
                (colValue as DataGridViewTextBoxColumn).MaxInputLength =
                    ColumnServer.EditLength(m_Table.Columns[cboColumns.SelectedIndex].Type);
            }

            grdCellValues.Columns.Add(colValue);
            // The designer-created colDescription is re-added after each Clear, so the same
            // instance is reused whenever the column changes.
            grdCellValues.Columns.Add(colDescription);
        }

        /// <summary>
        /// convert table value to string
        /// </summary>
        /// <param name="field"></param>
        /// <param name="table"></param>
        /// <param name="colIndex"></param>
        /// <returns></returns>
        private string getStringValueFromField(Field field, Table table, int colIndex)
        {
            // The choice depends on the column's declared type, not on the runtime type of the
            // field's value.
            switch (table.Columns[colIndex].Type)
            {
                case FieldType.Boolean:// === boolean
                    {
                        // Boolean values are shown as "1" or "0" so they can be edited as the
                        // numbers the validator accepts.
                        if (Convert.ToBoolean(field.Value)) return "1";
                        else return "0";
                    }
                case FieldType.Int16:
                case FieldType.UInt16:
                case FieldType.Byte:
                case FieldType.Float:
                case FieldType.Int32:
                case FieldType.UInt32:
                    {
                        return field.Value.ToString();
                    }                    
                    
                case FieldType.String:
                    {
                        return field.Value.ToString();
                    }
                case FieldType.Timer:
                    {
                        // Timer values are converted to UInt32 and formatted as text;
                        // CellValidating and setValuesToTable parse that text back with
                        // TimerValueFromString.
                        return FormatsConverter.TimerValueToString(Convert.ToUInt32(field.Value));
                    }
                default:
                    {
                        return field.Value.ToString();
                    }
            }
        }

        /// <summary>
        /// assigns view values to data-table
        /// </summary>
        private void setValuesToTable()
        {
            // The combo's index equals m_SelectedCells.Col here, because the column handler keeps
            // the two the same.
            Column currentCol = m_Table.Columns[cboColumns.SelectedIndex];
            CellsCollection<Cell> cellCollection = currentCol.Cells;

            //>>> for each row:
            for (int currentRow = m_SelectedCells.Row;
                 currentRow < (m_SelectedCells.Row + m_SelectedCells.NumOfRows); currentRow++)
            {
                //>>> for each field:
                for (int currentField = 0; currentField < currentCol.FieldsCount; currentField++)
                {
                    // Grid row currentField holds the value for field currentField, and that same
                    // value goes into the field of every row in the range; for example, Row 2 with
                    // NumOfRows 3 writes rows 2, 3 and 4.
                    if (m_Table.Columns[m_SelectedCells.Col].Type == FieldType.Timer)
                    {
                        //>>> TIMER: convert string to integer
                        try
                        {
                            // Text that fails to parse throws, and the empty catch skips this
                            // field, leaving its table value unchanged.
                            uint value = FormatsConverter.TimerValueFromString(
                                (string)grdCellValues.Rows[currentField].Cells[0].Value);

                            cellCollection[currentRow].Fields[currentField].Value = value;
                        }
                        catch { }
                    }
                    else if (m_Table.Columns[m_SelectedCells.Col].Type == FieldType.Boolean)
                    {
                        //>>> BOOLEAN: 1 is True, 0 is False
                        try
                        {
                            bool val;
                            
                            // Any number other than 0 becomes true; text that is not a number
                            // throws, and the field is skipped.
                            if(Convert.ToInt32(grdCellValues.Rows[currentField].Cells[0].Value) == 0)
                                {
                                    val = false;
                                }
                                else 
                                {
                                    val = true;
                                }

                            cellCollection[currentRow].Fields[currentField].Value = val;

                        }
                        catch { }
                    }
                    else
                    {
                        //>>> OTHER: just take the value
                        try
                        {
                            // The grid cell's value is stored as it is, without conversion to the
                            // column type.
                            cellCollection[currentRow].Fields[currentField].Value =
                                grdCellValues.Rows[currentField].Cells[0].Value; 
                        }
                        catch { }
                    }                               
                }
            }

            //>>> inform listeners that cells have changed
            if (OnValuesUpdate != null)
            {
                // Raised after the loop whether or not any field was skipped.
                OnValuesUpdate(null, null);
            }
        }

        #endregion

        /// <summary>
        /// Only the Value column can be edited by keystroke or F2; clicking any other column
        /// switches the grid to programmatic editing, so the user cannot start an edit there.
        /// </summary>
        void grdCellValues_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 0)
            {
                grdCellValues.EditMode = DataGridViewEditMode.EditProgrammatically;
            }
            else
            {
                grdCellValues.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
            }
        }

        void grdCellValues_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

            // HasPartOfProjectFields is asked of the whole table, so any such field blocks editing
            // in every column.
            if (m_Table.HasPartOfProjectFields())
            {//>>> Not allow to edit PartOfProject value
                e.Cancel = true;
                
            }
            // Marks an edit as started so that CellValidating checks the value when the user
            // leaves the cell.
            editingCell = true;
            oldCellValue = grdCellValues.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
        }

        void grdCellValues_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            editingCell = false;
        }

        /// <summary>
        /// Setting e.Cancel keeps the user in the cell until a valid value is entered.
        /// </summary>
        void grdCellValues_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0 is the Value column; only values typed after an edit began are checked.
            if (e.ColumnIndex == 0 && editingCell == true)
            {
                //>>> Check if the value is inside the column min and max
                Cell cell = m_Table.Cells[m_SelectedCells.Row, m_SelectedCells.Col];
                string error;

                // Every grid row is checked against the first field of the start-row cell, not
                // against the field of its own row.
                if (m_Table.Columns[m_SelectedCells.Col].Type == FieldType.Timer)
                {
                    uint timeValue;
                    try
                    {
                        // The text must parse as a timer value; a DataTablesExceptions thrown by
                        // the parser rejects it.
                        timeValue = FormatsConverter.TimerValueFromString((string)e.FormattedValue);
                    }
                    catch (DataTablesExceptions)
                    {//>>> not an HH:MM:SS.CC text
                        e.Cancel = true;
                        return;
                    }

                    if (!cell.Fields[0].IsValidValue(timeValue, out error))
                    {
                        e.Cancel = true;
                    }                    
                }
                else if (m_Table.Columns[m_SelectedCells.Col].Type == FieldType.Boolean)
                {
                    int newAccessValue;
                    // The text must be the integer 0 or 1; for example, "2" parses but fails the
                    // range test, "yes" fails to parse, and both are rejected.
                    if (!int.TryParse(Convert.ToString(e.FormattedValue), out newAccessValue) ||
                        (newAccessValue != 0 & newAccessValue != 1))
                    {
                        e.Cancel = true;
                    }
                }
                else if (!cell.Fields[0].IsValidValue(e.FormattedValue, out error))
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The button's DialogResult is OK, so a modally shown form closes after this handler has
        /// written the values.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            setValuesToTable();
        }

        /// <summary>
        /// Writes the values but leaves the form open, so further ranges can be edited.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            setValuesToTable();
        }

        /// <summary>
        /// KeyPreview is on, so Escape closes the form even when a child control has focus.
        /// </summary>
        private void EditCellView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
