/*
 * A table cell holding fields; its read-only and project flags come from its parent column, and
 * its position from the table's flat cell list.
 */
using System;
using System.Linq;
using Evteria.DataTables.Collections;
using Evteria.DataTables.Columns;

namespace Evteria.DataTables
{
    public class Cell
    {
        private Column m_ParentCol;

        public bool ValueChanged { get; internal set; }

        internal Column ParentCol { get { return m_ParentCol; } }    // Gets the column that the cell belongs to.

        private CellsCollection<Field> m_Fields = new CellsCollection<Field>();

        public Cell(Column parentCol)
        {
            m_ParentCol = parentCol;
        }

        public CellsCollection<Field> Fields { get { return m_Fields; } }

        public bool ReadOnly { get { return m_ParentCol.ReadOnly; } }

        public bool PartOfProject {get { return m_ParentCol.PartOfProject; }}

        /// <summary>
        /// The cell list is read row by row, so with 3 columns list index 7 gives column 7 % 3 = 1.
        /// </summary>
        public int ColumnIndex { get { return m_ParentCol.ParentTable.Cells.IndexOf(this) % m_ParentCol.ParentTable.Columns.Count(); } }

        /// <summary>
        /// The same index divided by the column count gives the row, e.g. 7 / 3 = 2, and zero
        /// columns throws here.
        /// </summary>
        public int RowIndex { get { return m_ParentCol.ParentTable.Cells.IndexOf(this) / m_ParentCol.ParentTable.Columns.Count(); } }
    }
}
