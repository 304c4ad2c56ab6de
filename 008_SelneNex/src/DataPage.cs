using System.Collections.Generic;
using System.Data;
using System.IO;

namespace SelneNex
{
    /// <summary>
    /// One page of a table (up to UdtHandler.PAGE_ROWS_COUNT rows), kept as the ranges of the .udt
    /// file that hold its rows (file offset -> byte count); the rows are read only when the page is shown.
    /// </summary>
    public class DataPage
    {
        private Table _owner;

        public DataPage(Table owner)
        {
            _owner = owner;
            OffsetLenghDictionary = new SortedDictionary<int, int>();
        }

        /// <summary>
        /// Position of the page in its table, counted from 0.
        /// </summary>
        public int Index { get; internal set; }

        /// <summary>
        /// Bytes still expected for the rows of the table segment being read.
        /// </summary>
        internal int RemainigBytesCountForCurrentCollection { get; set; }

        /// <summary>
        /// Bytes still free in this page.
        /// </summary>
        internal int RemainingBytesCountForPage { get; set; }

        public SortedDictionary<int, int> OffsetLenghDictionary { get; private set; }

        /// <summary>
        /// Reads the page's ranges from the handler's open file and decodes them into a DataTable.
        /// </summary>
        public DataTable GetDataTable()
        {
            FileStream fs = _owner.Owner.FileStream;
            List<byte> binData = new List<byte>();
            foreach (KeyValuePair<int, int> range in OffsetLenghDictionary)
            {
                byte[] buf = new byte[range.Value];
                fs.Seek(range.Key, SeekOrigin.Begin);
                fs.Read(buf, 0, buf.Length);
                binData.AddRange(buf);
            }
            return _owner.FillCellsFromBinaryData(binData.ToArray(), Index * UdtHandler.PAGE_ROWS_COUNT, binData.Count / _owner.RowSize(), false, true);
        }
    }
}
