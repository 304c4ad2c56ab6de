/*
 * Holds a table's cells in one flat list in row-major order and maps (row, column) pairs onto it
 * with the formula row * column count + column. The column count is read from the parent table's
 * columns on every access, so the layout depends on it matching how the cells were added. The
 * single-cell indexer returns one cell. The four-index indexer returns a rectangle as a collection
 * of row collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evteria.DataTables.Collections;

namespace Evteria.DataTables
{
    public class Cells : IEnumerable<Cell>
    {
        private Table m_ParentTable;
        private List<Cell> m_Cells = new List<Cell>();

        public Cells(Table parentTable)
        {
            m_ParentTable = parentTable;
        }
        internal Table ParentTable { get { return m_ParentTable;}}

        /// <summary>
        /// Counted again on each access, not cached, so every index uses the table's current column
        /// count.
        /// </summary>
        internal int ColsCount { get { return m_ParentTable.Columns.Count(); } }

        internal int IndexOf(Cell cell) { return m_Cells.IndexOf(cell); }

        public Cell this[int row, int col]
        {
            get
            {
                checkColIndexValidify(col, "col");
                checkRowIndexValidify(row, col, "row");
                // Example: with 3 columns, row 2, col 1 maps to index 2 * 3 + 1 = 7.
                int index = row * ColsCount + col;
                return m_Cells[index];
            }
        }

        public CellsCollection<CellsCollection<Cell>> this[int row1, int col1, int row2, int col2]
        {
            get
            {
                CellsCollection <CellsCollection <Cell>> res = new CellsCollection<CellsCollection<Cell>>();

                checkColIndexValidify(col1, "col1");
                checkRowIndexValidify(row1, col1, "row1");
                checkColIndexValidify(col2, "col2");
                checkRowIndexValidify(row2, col2, "row2");
                // Each corner is checked on its own first; only then is the order of the corners
                // checked.
                if (row1 > row2)
                {
                    throw new ArgumentOutOfRangeException("row2", "'row2' must be equal or larger than row1");
                }
                if (col1 > col2)
                {
                    throw new ArgumentOutOfRangeException("col2", "'col2' must be equal or larger than col1");
                }
                for (int j = row1; j <= row2; j++)
                {
                    int rowStartPos = j * ColsCount + col1;
                    // Each row's slice runs from col1 to col2 inclusive. Example: 3 columns, cols
                    // 0..1, row 2 starts at index 6, so this takes cells 6 and 7.
                    List<Cell> cells = m_Cells.GetRange(rowStartPos, col2 - col1 + 1);
                    CellsCollection<Cell> rowColl = new CellsCollection<Cell>();
                    foreach (Cell cell in cells)
                    {
                        rowColl.Add(cell);
                    }
                    res.Add(rowColl);
                }
                return res;
            }
        }

        private void checkColIndexValidify(int col, string name)
        {
            if (col >= ColsCount || col < 0)
            {
                throw new ArgumentOutOfRangeException(name, "'col' must be non-negative and less than the number of columns in table");
            }
        }

        private void checkRowIndexValidify(int row, int col, string name)
        {
            // A row counts as valid when the flat index for that row and column points to an
            // existing cell.
            int index = row * ColsCount + col;
            if (index >= m_Cells.Count || index < 0)
            {
                throw new ArgumentOutOfRangeException(name, "'row' must be non-negative and less than the number of rows in table");
            }
        }

        /// <summary>
        /// Appends to the end, so a cell's grid position comes only from the order of Add calls.
        /// </summary>
        internal void Add(Cell cell) { m_Cells.Add(cell); }

        public int Count()
        {
            return m_Cells.Count();
        }

        #region IEnumerable<Cell> Members

        public IEnumerator<Cell> GetEnumerator()
        {
            foreach (Cell row in m_Cells)
            {
                yield return row;
            }
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
