using System;
using System.Windows.Forms;

namespace LantaBex.Objects
{
    public class DataGridViewTimerCell : DataGridViewTextBoxCell
    {
        public DataGridViewTimerCell() : base() { Style.Format = "00:00:00.00"; }

        public override void InitializeEditingControl(int rowIndex, Object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Mono's text box cell puts a text box of its own in, in place of the timer editor the
            // grid has already made from EditType, so the base is called only where Mono isn't.
            if (Type.GetType("Mono.Runtime") == null)
                base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The cast yields null if the grid's editing control is another type, and the next
            // line then throws.
            DataGridViewTimerEditingControl calendar = this.DataGridView.EditingControl as DataGridViewTimerEditingControl;
            // A non-string Value throws here; the editor is always given the raw stored text, not
            // the formatted value.
            calendar.Text = (string)this.Value;
        }

        public override Type EditType { get { return typeof(DataGridViewTimerEditingControl); } }

        public override Type ValueType { get { return typeof(string); } }

        public override Object DefaultNewRowValue { get { return "00:00:00.00"; } }

        public override void PositionEditingControl(bool setLocation, bool setSize, System.Drawing.Rectangle cellBounds, System.Drawing.Rectangle cellClip, DataGridViewCellStyle cellStyle, bool singleVerticalBorderAdded, bool singleHorizontalBorderAdded, bool isFirstDisplayedColumn, bool isFirstDisplayedRow)
        {
            // Passing false for setSize keeps the editor at its own size instead of stretching it
            // to the cell.
            base.PositionEditingControl(setLocation, false, cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
        }
    }
}
