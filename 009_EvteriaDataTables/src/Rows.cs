/*
 * Exposes a table's rows as lightweight views that keep only the parent table and a row index,
 * creating a new Row each time one is indexed or enumerated. The row count is always read from the
 * table, so the collection follows the table's current size.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Evteria.DataTables
{

    public class Row
    {
        private int m_RowIndex;
        private Table m_ParentTable;

        public Row(Table parentTable, int rowIndex)
        {
            this.m_ParentTable = parentTable;
            this.m_RowIndex = rowIndex;
        }

        public Evteria.DataTables.Collections.CellsCollection<Cell> Cells
        {
            get
            {
                // Requests the one-row rectangle from column 0 to the last column and takes its
                // first element, which holds that row's cells.
                return this.m_ParentTable.Cells[this.m_RowIndex, 0, this.m_RowIndex, this.m_ParentTable.Columns.Count() - 1][0];
            }
        }
    }

    public class Rows : IEnumerable<Row>
    {
        Table m_ParentTable;
        public Rows(Table parentTable)
        {
            this.m_ParentTable = parentTable;
        }

        public Row this[int index]
        {
            get
            {
                // The index is checked here because Row itself never validates its index.
                if (index >= Count() || index < 0)
                {
                    throw new ArgumentOutOfRangeException("index", "'index' must be non-negative and less than the number of rows in table");
                }
                return new Row(this.m_ParentTable, index);
            }
        }

        public int Count()
        {
            return this.m_ParentTable.RowsCount;
        }

        public IEnumerator<Row> GetEnumerator()
        {
            for (int Index = 0; Index < Count(); ++Index)
            {
                yield return new Row(this.m_ParentTable, Index);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
