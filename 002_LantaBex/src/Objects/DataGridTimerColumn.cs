using System;
using System.Windows.Forms;

namespace LantaBex.Objects
{
    /// <summary>
    /// Column whose cells are DataGridViewTimerCell instances; new rows and cloned cells come from
    /// that template.
    /// </summary>
    public class DataGridTimerColumn : DataGridViewColumn
    {
        private DataGridViewColumnSortMode sortMode;

        public DataGridTimerColumn() : base(new DataGridViewTimerCell())
        {
            // Starts as Automatic, so setting it later under FullRowSelect throws unless
            // NotSortable is chosen.
            sortMode = DataGridViewColumnSortMode.Automatic;
        }

        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                // Ensure that the cell used for the template is a DataGridViewCell.
                if (value != null && !typeof(DataGridViewCell).IsAssignableFrom(value.GetType()))
                {
                    throw new InvalidCastException("Must be a DataGridViewCell");
                }
                base.CellTemplate = value;
            }
        }

        /// <summary>
        /// This hides the base SortMode and keeps its own field, passing each new value on to the
        /// base so the grid's header sorting follows it.
        /// </summary>
        public DataGridViewColumnSortMode SortMode
        {
            get { return sortMode; }
            set
            {
                // Only NotSortable is accepted while the grid uses FullRowSelect; a column not yet
                // in a grid accepts any value.
                if (DataGridView != null && DataGridView.SelectionMode == DataGridViewSelectionMode.FullRowSelect && value != DataGridViewColumnSortMode.NotSortable)
                {
                    throw new InvalidOperationException("Value conflicts with DataGridView.SelectionMode.");
                }
                sortMode = value;
                base.SortMode = value;
            }
        }

        public override string ToString() { return GetType().Name; }
    }
}
