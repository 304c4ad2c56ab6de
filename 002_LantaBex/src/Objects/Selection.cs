/*
 * Rectangular block of cells, given by a start row and column and a count of rows and columns.
 * Rows are kept in the Width and columns in the Height of two System.Drawing.Size values, and the
 * properties read and write those parts directly.
 */
using System.Drawing;

namespace LantaBex.Objects {
    public class Selection {

        private Size m_SelectionStart;
        private Size m_SelectionSize;

        internal Selection(int pFromRow, int pNumOfRows, int pFromCol, int pNumOfCols) {
            // new Selection(5, 2, 1, 3) starts at row 5, column 1 and spans 2 rows and 3 columns.
            m_SelectionStart = new Size(pFromRow, pFromCol);
            m_SelectionSize = new Size(pNumOfRows, pNumOfCols);
        }

        internal int StartRow {
            get {
                return m_SelectionStart.Width;
            }
            set {
                m_SelectionStart.Width = value;
            }
        }

        internal int StartColumn {
            get {
                return m_SelectionStart.Height;
            }
            set {
                m_SelectionStart.Height = value;
            }
        }

        internal int NumOfRows {
            get {
                return m_SelectionSize.Width;
            }
            set {
                m_SelectionSize.Width = value;
            }
        }

        internal int NumOfColumns {
            get {
                return m_SelectionSize.Height;
            }
            set {
                m_SelectionSize.Height = value;
            }
        }
    }
}
