/*
 * Provides the in-cell editor for timer cells in a DataGridView: a masked text box that takes two
 * digits each for hours, minutes, seconds and hundredths. The grid gives it its grid and row,
 * pushes the cell style in, and reads and writes the text as the formatted value. Each text change
 * flags the value as changed and marks the grid's current cell dirty, so the grid knows an edit is
 * pending.
 */
using System;
using System.Windows.Forms;

namespace LantaBex.Objects
{
    /// <summary>
    /// Editor of a DataGridViewTimerCell: a masked box whose formatted value is the HH:MM:SS.CC
    /// text.
    /// </summary>
    public class DataGridViewTimerEditingControl : MaskedTextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// Each 0 needs a digit and the escaped colons and dot are literals, so the text reads like
        /// 01:02:03.04.
        /// </summary>
        public DataGridViewTimerEditingControl() { Mask = @"00\:00\:00\.00"; }

        public DataGridView EditingControlDataGridView { get; set; }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            set { Text = value as string; }
        }

        public Cursor EditingPanelCursor { get { return base.Cursor; } }

        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) { return Text; }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            ForeColor = dataGridViewCellStyle.ForeColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Left, Right, Home and End stay in the box to move the caret; any other key goes to
            // the box only when the grid does not want it.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                SelectAll();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            EditingControlValueChanged = true;
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
            base.OnTextChanged(e);
        }
    }
}
