/*
 * Models a decoded table: its columns, a row count, and a list of DataPage objects that index
 * where its row bytes sit in the source file. It also provides a holder that owns the open file
 * stream that all the tables read from. UdtHandler.GetDataTables builds each Table, sets Owner,
 * RowsCount and the page counters, and leaves the stream in TablesHandler.FileStream. To show
 * rows, a caller passes the raw bytes of a run of rows to FillCellsFromBinaryData, which lays them
 * out in a DataTable whose schema comes from GenerateDataTable. The size helpers give the byte
 * width of a row, of a column range, or of all rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Evteria.DataTables;
using Evteria.DataTables.Collections;
using ByteBits = Evteria.DataTables.DataTables.ByteBits;

namespace SelneNex
{
    /// <summary>
    /// A table always starts with one empty page from the constructor, so Pages.Last() is valid
    /// right after construction; the loader relies on that to set the first page's counters.
    /// </summary>
    public class Table
    {
        /// <summary>
        /// Set by the loader to the TablesHandler whose FileStream holds this table's row bytes.
        /// </summary>
        private TablesHandler _owner;
        /// <summary>
        /// Pages in file order; pages the loader appends get Index set to Count - 1 right after
        /// Add, so their Index matches their list position.
        /// </summary>
        private List<DataPage> _pages = new List<DataPage>();
        private int _nextRowsCount;
        private int _totalRowsCount;
        /// <summary>
        /// Cache for RowSize: null until the first call, after which the stored sum is returned
        /// even if Columns changes later.
        /// </summary>
        private int? _rowSize = null;

        public Table()
        {
            _pages.Add(new DataPage(this));
        }

        public string Name
        {
            get;
            internal set;
        }
        public int Key
        {
            get;
            internal set;
        }
        public TablesHandler Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
            }
        }
        public List<DataPage> Pages
        {
            get
            {
                return _pages;
            }
        }
        /// <summary>
        /// Total rows across every data run merged into this table; the loader adds each later
        /// run's header row count to it.
        /// </summary>
        internal int RowsCount
        {
            get
            {
                return _totalRowsCount;
            }
            set
            {
                _totalRowsCount = value;
            }
        }

        /// <summary>
        /// Keyed by column name and also indexed by position in SizeOfCols; it holds only the
        /// columns the design loader kept, in the order it added them, which is the order of fields
        /// in each row's binary data and of cells in the generated DataTable.
        /// </summary>
        private DataTablesCollections<string, Column> m_Columns = new DataTablesCollections<string, Column>();
        public DataTablesCollections<string, Column> Columns
        {
            get { return m_Columns; }
        }

        /// <summary>
        /// Bytes taken by the columns whose PartOfProject equals the flag, over all rows: for
        /// example, two matching columns of 2 and 4 bytes and 100 rows give 600.
        /// </summary>
        internal int Size(bool partOfProject)
        {
            int rs = 0;
            foreach (Column col in m_Columns)
            {
                if (col.PartOfProject == partOfProject)
                    rs += col.Size();
            }
            return rs * RowsCount;
        }

        /// <summary>
        /// Sum of Size() over all columns regardless of PartOfProject; the loader multiplies it by
        /// row counts and by PAGE_ROWS_COUNT to get page byte budgets.
        /// </summary>
        internal int RowSize()
        {
            if (!_rowSize.HasValue)
            {
                int rs = 0;
                foreach (Column col in m_Columns)
                {
                    rs += col.Size();
                }
                _rowSize = rs;
            }
            return _rowSize.Value;
        }

        /// <summary>
        /// Per-row width of the columns at positions col1 through col2 inclusive, counting only
        /// those with the given PartOfProject; unlike Size it is not multiplied by the row count.
        /// </summary>
        internal int SizeOfCols(int col1, int col2, bool partOfProject)
        {
            int rs = 0;
            for (int i = col1; i <= col2; i++)
            {
                Column col = m_Columns[i];
                if (col.PartOfProject == partOfProject)
                    rs += col.Size();
            }
            return rs;
        }

        /// <summary>
        /// Decodes rowsCount consecutive rows from binData into a new DataTable, numbering the '#'
        /// cell from firstForIndex. deIndex is the byte cursor, and newOffset is the bit cursor
        /// inside binData[deIndex] for packed Boolean fields. A column is decoded only if its
        /// PartOfProject equals partOfProjectCells or ignorePartOfProjectProperty is true;
        /// otherwise its cell is DBNull and no bytes are consumed, so binData must hold exactly the
        /// selected columns' fields back to back.
        /// </summary>
        internal DataTable FillCellsFromBinaryData(byte[] binData, int firstForIndex, int rowsCount, bool partOfProjectCells, bool ignorePartOfProjectProperty)
        {
            DataTable dt = GenerateDataTable();

            int deIndex = 0, newOffset = 0;

            // BeginLoadData suspends notifications, index maintenance and constraints until
            // EndLoadData, which keeps adding many rows cheap.
            dt.BeginLoadData();

            for (int iRow = 0; iRow < rowsCount; iRow++)
            {
                int colNum = 0;
                List<object> lstNewRow = new List<object>();
                // The first cell fills the '#' column, and every later cell must follow Columns
                // order because ItemArray is matched to the DataTable columns by position.
                lstNewRow.Add(firstForIndex + iRow);
                foreach (Column col in Columns)
                {
                    // Every column starts on a byte boundary: if the previous column ended
                    // part-way through a byte of Booleans, the rest of that byte is skipped.
                    if (newOffset != 0)
                    {
                        newOffset = 0;
                        deIndex++;
                    }

                    if (col.PartOfProject == partOfProjectCells || ignorePartOfProjectProperty)
                    {
                        String[] spCellData = new String[col.FieldsCount];
                        for (int j = 0; j < col.FieldsCount; j++)
                        {
                            switch (col.Type)
                            {
                                case FieldType.AddressOfMI:
                                case FieldType.AddressOfML:
                                case FieldType.AddressOfSI:
                                case FieldType.AddressOfSL:
                                case FieldType.AddressOfMB:
                                case FieldType.AddressOfInput:
                                case FieldType.AddressOfOutput:
                                case FieldType.AddressOfDW:
                                case FieldType.AddressOfSDW:
                                case FieldType.AddressOfTimer:
                                case FieldType.AddressOfXB:
                                case FieldType.AddressOfXI:
                                case FieldType.AddressOfXL:
                                case FieldType.AddressOfXDW:
                                    // Address fields are read as signed little-endian 16-bit
                                    // values, 2 bytes each, after realigning to a whole byte.
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    spCellData[j] = BitConverter.ToInt16(binData, deIndex).ToString();
                                    deIndex += 2;
                                    break;
                                // Boolean fields of one column are packed eight per byte: field j
                                // uses the bit at newOffset as indexed by ByteBits, and after the
                                // eighth bit the cursor moves to the next byte. For example, ten
                                // fields use bits 0-7 of one byte and bits 0-1 of the next, and
                                // the following column then begins one byte later.
                                case FieldType.Boolean:
                                    ByteBits bits = new ByteBits(binData[deIndex]);
                                    if (bits[newOffset])
                                        spCellData[j] = "1";
                                    else
                                        spCellData[j] = "0";
                                    newOffset = (newOffset + 1) % 8;
                                    if (newOffset == 0)
                                        deIndex++;
                                    break;
                                case FieldType.Byte:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    spCellData[j] = binData[deIndex].ToString();
                                    deIndex += 1;
                                    break;
                                case FieldType.Float:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    // The two 16-bit halves are swapped before conversion, so
                                    // input bytes b0 b1 b2 b3 become b2 b3 b0 b1 and the word at
                                    // deIndex supplies the high half of the float.
                                    byte[] bFloat = new byte[4];
                                    Array.Copy(binData, deIndex, bFloat, 2, 2);
                                    Array.Copy(binData, deIndex + 2, bFloat, 0, 2);
                                    spCellData[j] = BitConverter.ToSingle(bFloat, 0).ToString();
                                    deIndex += 4;
                                    break;
                                case FieldType.Int16:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    spCellData[j] = BitConverter.ToInt16(binData, deIndex).ToString();
                                    deIndex += 2;
                                    break;
                                case FieldType.Int32:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    spCellData[j] = BitConverter.ToInt32(binData, deIndex).ToString();
                                    deIndex += 4;
                                    break;
                                case FieldType.String:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    // A string field is a fixed MaxLength-byte slot decoded with
                                    // the system default code page; the text stops at the first
                                    // NUL, text containing Hebrew is converted by Bidi, and the
                                    // cursor always advances by the full slot.
                                    int maxLength = ((ColumnString)col).MaxLength;
                                    byte[] bStr = new byte[maxLength];
                                    Array.Copy(binData, deIndex, bStr, 0, bStr.Length);
                                    string str = System.Text.Encoding.Default.GetString(bStr);
                                    int index = str.IndexOf('\0');
                                    if (index >= 0)
                                        str = str.Remove(index);
                                    if (Bidi.GetStringHebrewProps(str) != Bidi.enHebrewProps.eHP_NoHebrew)
                                        str = Bidi.ConvertHebString(str);
                                    spCellData[j] = str;
                                    deIndex += maxLength;
                                    break;
                                case FieldType.Timer:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    // The count is read 2 bytes into the field and clamped to
                                    // 35,999,999 so that hours stay below 100, then split by
                                    // 360000, 6000 and 100. For example, 372345 gives 1 hour,
                                    // 12345 left for 2 minutes, 345 for 3 seconds and 45 as the
                                    // last part, formatted as 01:02:03.45.
                                    UInt32 tmrValue = BitConverter.ToUInt32(binData, deIndex + 2);
                                    UInt32 show_20ms = 0, show_sec = 0, show_min = 0, show_hour = 0;
                                    if (tmrValue >= 360000 * 100)
                                        tmrValue = 360000 * 100 - 1;

                                    show_hour = tmrValue / (360000);
                                    show_min = (tmrValue % (360000)) / (60 * 100);
                                    show_sec = (tmrValue % (60 * 100)) / 100;
                                    show_20ms = tmrValue % 100;

                                    spCellData[j] = String.Format("{0:00}:{1:00}:{2:00}.{3:00}", show_hour, show_min, show_sec, show_20ms);
                                    // A timer field occupies 12 bytes in total, although only
                                    // bytes 2 to 5 of it are read.
                                    deIndex += 12;
                                    break;
                                case FieldType.UInt16:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    spCellData[j] = BitConverter.ToUInt16(binData, deIndex).ToString();
                                    deIndex += 2;
                                    break;
                                case FieldType.UInt32:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    spCellData[j] = BitConverter.ToUInt32(binData, deIndex).ToString();
                                    deIndex += 4;
                                    break;
                                // Unknown types only realign to a byte boundary and consume no
                                // data bytes.
                                default:
                                    if (newOffset != 0)
                                    {
                                        newOffset = 0;
                                        deIndex++;
                                    }
                                    break;
                            }
                        }
                        // Single-field columns hold a string and multi-field columns a string
                        // array, matching the column types GenerateDataTable chose.
                        if (col.FieldsCount == 1)
                            lstNewRow.Add(spCellData[0]);
                        else
                            lstNewRow.Add(spCellData);
                    }
                    else
                    {
                        lstNewRow.Add(DBNull.Value);
                    }

                    colNum++;
                }
                DataRow dr = dt.NewRow();
                dr.ItemArray = lstNewRow.ToArray();
                dt.Rows.Add(dr);
            }
            dt.EndLoadData();
            return dt;
        }

        /// <summary>
        /// Builds the empty schema: a '#' column for the row number, then one column per entry in
        /// Columns, captioned with its name plus its type and flags; for example, a
        /// part-of-project, read-only Int16 column named Speed becomes "Speed (Int16, P, R)".
        /// </summary>
        internal DataTable GenerateDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("#");
            foreach (Column col in Columns)
            {
                String strCaption = col.Name + " (" + col.Type.ToString();
                if (col.PartOfProject) strCaption += ", P";
                if (col.ReadOnly) strCaption += ", R";
                strCaption += ")";
                DataColumn dc;
                if (col.FieldsCount == 1)
                    dc = new DataColumn(strCaption, typeof(String));
                else
                    dc = new DataColumn(strCaption, typeof(String[]));
                dt.Columns.Add(dc);
            }
            return dt;
        }
    }

    /// <summary>
    /// Owns the file stream for every table it lists; the stream stays open after loading because
    /// pages record file offsets and lengths of row data, and Dispose closes it.
    /// </summary>
    public class TablesHandler : IDisposable
    {
        private System.IO.FileStream _fileStream;
        public List<Table> Tables
        {
            get;
            internal set;
        }
        public TablesHandler()
        {
            Tables = new List<Table>();
        }

        internal System.IO.FileStream FileStream
        {
            get { return _fileStream; }
            set { _fileStream = value; }
        }

        #region IDisposable Members
        public void Dispose()
        {
            // Only the stream is released; the Tables list is left as it is.
            if (_fileStream != null)
                _fileStream.Dispose();
        }
        #endregion
    }
}
