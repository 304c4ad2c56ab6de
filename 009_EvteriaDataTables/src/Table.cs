/*
 * Maps a table's grid of cells onto two PLC memory areas and moves data between them. Cells of
 * part-of-project columns live in one area and all other cells in RAM. Each address adds up the
 * sizes of all earlier tables in the parent object, then row and column offsets inside this table,
 * with widths taken from Column.Size. Read fetches a rectangle from both areas and decodes it into
 * cells, and Write encodes the RAM cells of a rectangle into one request. Update carves rectangles
 * of changed cells and passes each one to Write, which clears their change flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evteria.ComDriver.CommunicationLayers;
using Evteria.ComDriver.Messages;
using Evteria.ComDriver.Messages.DataRequest;
using Evteria.DataTables.Collections;
using Evteria.DataTables.Columns;

namespace Evteria.DataTables
{
    public class Table
    {
        /// <summary>
        /// Keyed by name and also indexed by position; the position order fixes the byte order of
        /// each row in both memory areas.
        /// </summary>
        private Evteria.DataTables.Collections.DataTablesCollections<string, Evteria.DataTables.Columns.Column> m_Columns = new Evteria.DataTables.Collections.DataTablesCollections<string, Evteria.DataTables.Columns.Column>();
        /// <summary>
        /// Holds all cells as one flat row-major sequence. RowsCount and Update turn a flat index
        /// into a row and column by dividing by the column count.
        /// </summary>
        private Evteria.DataTables.Cells m_Cells;
        private DataTables m_ParentDataTablesObject;
        private Evteria.DataTables.Rows m_Rows;
        
        //Function
        public Table(DataTables parentDataTables)
        {
            // Rows and Cells both receive this table, so they must be built after the fields they
            // read.
            m_ParentDataTablesObject = parentDataTables;
            m_Rows = new Rows(this);
            m_Cells = new Cells(this);
        }
        //Properties
        public string Name { get; internal set; }
        public int Key { get; internal set; }

        public DataTablesCollections<string, Column> Columns
        {
            get { return m_Columns; }
        }
        /// <summary>
        /// Rounds the cell count up to whole rows: 7 cells with 3 columns gives (6 / 3) + 1 = 3
        /// rows. With no columns it returns 0 instead of dividing by zero.
        /// </summary>
        internal int RowsCount
        {
            get
            {
                if (m_Cells.ColsCount == 0)
                    return 0;
                return (((m_Cells.Count() - 1) / m_Cells.ColsCount) + 1);
            }
        }
        public Rows Rows
        {
            get { return m_Rows; }
        }
        public Cells Cells
        {
            get { return m_Cells; }
        }

        internal DataTables ParentDataTablesObject
        {
            get { return m_ParentDataTablesObject; }
        }

        //Methods
        //Read
        public void Read()
        {
            if (this.m_ParentDataTablesObject.Plc == null)
                throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);
            // Passes the whole table as one rectangle. The ranged overload repeats the connection
            // check and also checks the structure and the indices.
            Read(0, 0, this.RowsCount - 1, this.Columns.Count() - 1);
        }
        //Write
        public void Write()
        {
            if (this.m_ParentDataTablesObject.Plc == null)
                throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);
            Write(0, 0, this.RowsCount - 1, this.Columns.Count() - 1);
        }
        //Update
        public void Update()
        {
            if (this.m_ParentDataTablesObject.Plc == null)
                throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);
            Update(0, 0, this.RowsCount - 1, this.Columns.Count() - 1);
        }
        //Read
        public void Read(int row1, int col1, int row2, int col2)
        {
            // The parent's counter is raised under a lock on the parent object and lowered in
            // finally, so it stays balanced even when a check or the PLC call throws.
            lock (m_ParentDataTablesObject)
            {
                m_ParentDataTablesObject.ReadWriteActionsCounter++;
            }
            try
            {
                if (m_ParentDataTablesObject.Plc == null)
                    throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);
                // Unless structure checking is switched off, the PC layout must match the PLC's,
                // because every address below is computed from the PC's column definitions.
                if (!m_ParentDataTablesObject.IgnoreStructure && !m_ParentDataTablesObject.IsPcTablesCrcMatchesCrcOnPlc())
                    throw new DataTablesExceptions("The DataTables structure on the PC is different from the structure on the PLC", DataTablesExceptions.DataTablesException.PcPlcTablesStructureMismatch);

                //checking inputs validity                
                checkColIndexValidify(col1, "col1");
                checkRowIndexValidify(row1, col1, "row1");
                checkColIndexValidify(col2, "col2");
                checkRowIndexValidify(row2, col2, "row2");
                if (row1 > row2)
                    throw new System.ArgumentOutOfRangeException("row2", "'row2' must be equal or larger than row1");
                if (col1 > col2)
                    throw new System.ArgumentOutOfRangeException("col2", "'col2' must be equal or larger than col1");

                //reading from PLC
                int tableIndex = m_ParentDataTablesObject.GetTableIndex(this);
                // RAM and part-of-project cells come from separate requests. Each fill pass
                // decodes only the cells whose column flag matches its area, so the two passes
                // together cover the rectangle. An empty response skips decoding.
                byte[] dataFromRam = this.ReadRamCellsRectangle(tableIndex, row1, col1, row2, col2);
                if (dataFromRam.Length > 0)
                    this.FillCellsFromBinaryData(dataFromRam, row1, col1, row2, col2, false, false);
                byte[] dataFromFlash = this.ReadPartOfProjectCellsRectangle(tableIndex, row1, col1, row2, col2);
                if (dataFromFlash.Length > 0)
                    this.FillCellsFromBinaryData(dataFromFlash, row1, col1, row2, col2, true, false);
            }
            finally
            {
                lock (m_ParentDataTablesObject)
                {
                    m_ParentDataTablesObject.ReadWriteActionsCounter--;
                }
            }
        }
        //Write
        public void Write(int row1, int col1, int row2, int col2)
        {
            lock (m_ParentDataTablesObject)
            {
                m_ParentDataTablesObject.ReadWriteActionsCounter++;
            }
            try
            {
                if (m_ParentDataTablesObject.Plc == null)
                    throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);
                if (!m_ParentDataTablesObject.IgnoreStructure && !m_ParentDataTablesObject.IsPcTablesCrcMatchesCrcOnPlc())
                    throw new DataTablesExceptions("The DataTables structure on the PC is different from the structure on the PLC", DataTablesExceptions.DataTablesException.PcPlcTablesStructureMismatch);

                //checking inputs validity                
                checkColIndexValidify(col1, "col1");
                checkRowIndexValidify(row1, col1, "row1");
                checkColIndexValidify(col2, "col2");
                checkRowIndexValidify(row2, col2, "row2");
                if (row1 > row2)
                    throw new System.ArgumentOutOfRangeException("row2", "'row2' must be equal or larger than row1");
                if (col1 > col2)
                    throw new System.ArgumentOutOfRangeException("col2", "'col2' must be equal or larger than col1");

                // Only RAM cells are encoded, because part-of-project cells are skipped, so the
                // byte count matches the RAM-only widths used for the address below.
                byte[] binaryData = GetBinaryDataFromCells(row1, col1, row2, col2, false, false);

                int startAddress = 0;
                int tableIndex = m_ParentDataTablesObject.GetTableIndex(this);
                // The start address is the RAM size of every earlier table, plus the whole rows
                // before row1, plus the RAM columns before col1. With 40 bytes in earlier tables,
                // a 6-byte row, row1 = 2 and 2 bytes before col1, writing starts at 40 + 12 + 2 =
                // 54.
                for (int i = 0; i < tableIndex; i++)
                {
                    Table table = m_ParentDataTablesObject.Tables[i];
                    startAddress += table.Size(false);
                }
                // The full RAM row width is sent as RowSizeInBytes next to the per-row byte count,
                // so a rectangle narrower than the table can be placed row by row.
                int wholeRowSize = SizeOfCols(0, this.Columns.Count() - 1, partOfProject: false);

                int numberOfBytesToWriteInRow = SizeOfCols(col1, col2, partOfProject: false);

                //Sanity check
                if (binaryData.Length != numberOfBytesToWriteInRow * (row2 - row1 + 1))
                    throw new DataTablesExceptions("The size of the data to write to PLC is not equal to the expected size", DataTablesExceptions.DataTablesException.UnexpectedError);

                startAddress += wholeRowSize * row1;
                startAddress += SizeOfCols(0, col1 - 1, partOfProject: false);

                // Row counts and per-row byte counts must fit in 16 bits, and the address and row
                // size in 32 bits, or the casts wrap them.
                var writeTablesRequest = new WriteDataTables()
                {
                    NumberOfBytesToWriteInRow = (ushort)numberOfBytesToWriteInRow,
                    NumberOfRowsToWrite = (ushort)(row2 - row1 + 1),
                    RowSizeInBytes = (uint)wholeRowSize,
                    StartAddress = (uint)startAddress,
                    Values = binaryData.ToList(),
                    SubCommand = this.m_ParentDataTablesObject.SubCommand
                };

                ReadWriteRequest[] readWriteRequests = new ReadWriteRequest[] { writeTablesRequest };
                this.m_ParentDataTablesObject.Plc.ReadWrite(ref readWriteRequests);

                // Flags are cleared only after ReadWrite returns, so if it throws the cells stay
                // marked for a later Update. Part-of-project cells in the range are cleared too,
                // even though their values were not sent. This clearing lets Update's loop end.
                for (int i = row1; i <= row2; i++)
                {
                    CellsCollection<Cell> cells = Rows[i].Cells;
                    for (int j = col1; j <= col2; j++)
                        cells[j].ValueChanged = false;
                }
            }
            finally
            {
                lock (m_ParentDataTablesObject)
                {
                    m_ParentDataTablesObject.ReadWriteActionsCounter--;
                }
            }
        }
        //Update
        public void Update(int row1, int col1, int row2, int col2)
        {
            lock (m_ParentDataTablesObject)
            {
                m_ParentDataTablesObject.ReadWriteActionsCounter++;
            }
            try
            {
                if (m_ParentDataTablesObject.Plc == null)
                    throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);
                if (!m_ParentDataTablesObject.IgnoreStructure && !m_ParentDataTablesObject.IsPcTablesCrcMatchesCrcOnPlc())
                    throw new DataTablesExceptions("The DataTables structure on the PC is different from the structure on the PLC", DataTablesExceptions.DataTablesException.PcPlcTablesStructureMismatch);

                //check user entered inputs validity                
                checkColIndexValidify(col1, "col1");
                checkRowIndexValidify(row1, col1, "row1");
                checkColIndexValidify(col2, "col2");
                checkRowIndexValidify(row2, col2, "row2");
                if (row1 > row2)
                    throw new System.ArgumentOutOfRangeException("row2", "'row2' must be equal or larger than row1");
                if (col1 > col2)
                    throw new System.ArgumentOutOfRangeException("col2", "'col2' must be equal or larger than col1");


                // This query is lazy and looks only inside row1..row2 and col1..col2. Write clears
                // the flags of the cells it sent, so this query re-runs and shrinks on each pass.
                // The outer loop ends once no cell in the range is left marked.
                IEnumerable<Cell> remainingChangedCells = Enumerable.Range(row1, row2 - row1 + 1)
                    .SelectMany(i => Rows[i].Cells.Skip(col1).Take(col2 - col1 + 1)).Where(cell => cell.ValueChanged);
                // Each pass writes one rectangle. Write raises the parent counter again inside
                // this one, and it repeats the structure check on every pass.
                while (remainingChangedCells.Count() > 0)
                {
                    //Write partial update
                    int remainingCellCorIndex = this.Cells.IndexOf(remainingChangedCells.First());
                    int col = remainingCellCorIndex % this.Columns.Count();
                    int row = remainingCellCorIndex / this.Columns.Count();
                    // The value 3 turns on flags 0 and 1. Flag 0 keeps growing the rectangle to
                    // the right and flag 1 keeps growing it downward, and the loop takes one step
                    // of each until both are off.
                    DataTables.ByteBits isUpdateContinues = new DataTables.ByteBits(3);
                    int lastRow = row, lastCol = col;
                    while (isUpdateContinues[0] || isUpdateContinues[1])
                    {
                        //new coloumn to right
                        if (isUpdateContinues[0])
                        {
                            // Part-of-project columns are stepped over without checking their
                            // flags, since Write leaves them out of the bytes it sends.
                            while (lastCol < col2 && this.Columns[lastCol + 1].PartOfProject)
                                lastCol++;
                            if (lastCol < col2)
                            {
                                // The next column joins only if every row already in the rectangle
                                // has a changed cell there; otherwise rightward growth stops for
                                // good.
                                bool columnToRightIsValid = true;
                                // Column.Cells holds one cell per table row, so it is indexed by
                                // the absolute row number.
                                CellsCollection<Cell> cells = this.Columns[lastCol + 1].Cells;
                                for (int i = row; i <= lastRow; i++)
                                {
                                    if (!cells[i].ValueChanged)
                                    {
                                        columnToRightIsValid = false;
                                        break;
                                    }
                                }
                                if (columnToRightIsValid)
                                    lastCol++;
                                else
                                    isUpdateContinues[0] = false;
                            }
                            else
                                isUpdateContinues[0] = false;
                        }

                        if (isUpdateContinues[1])
                        {
                            // Growing downward also stops at row2.
                            if (lastRow < row2)
                            {
                                // The next row joins if each cell across the current column span
                                // is either changed or in a part-of-project column, since Write
                                // skips the latter anyway.
                                bool rowToBottomIsValid = true;
                                CellsCollection<Cell> cells = this.Rows[lastRow + 1].Cells;
                                for (int i = col; i <= lastCol; i++)
                                {
                                    Cell cell = cells[i];
                                    if (cell.ParentCol.PartOfProject || cell.ValueChanged)
                                        continue;
                                    else
                                    {
                                        rowToBottomIsValid = false;
                                        break;
                                    }
                                }
                                if (rowToBottomIsValid)
                                    lastRow++;
                                else
                                    isUpdateContinues[1] = false;
                            }
                            else
                                isUpdateContinues[1] = false;
                        }
                    }
                    //write new updated part
                    Write(row, col, lastRow, lastCol);
                }
            }
            finally
            {
                lock (m_ParentDataTablesObject)
                {
                    m_ParentDataTablesObject.ReadWriteActionsCounter--;
                }
            }
        }

        /// <summary>
        /// Reports through isPartOfProject which memory area holds the cell and returns its byte
        /// address in that area.
        /// </summary>
        public int GetCellAddress(int row, int col, out bool isPartOfProject)
        {
            isPartOfProject = this.Cells[row, col].PartOfProject;
            if (isPartOfProject)
                return getPartOfProjectCellAddress(row, col);
            else
                return getRamCellAddress(row, col);
        }
        
        /// <summary>
        /// Uses the same sum as Write's start address: the RAM sizes of earlier tables, the whole
        /// RAM rows before row, then the RAM columns before col.
        /// </summary>
        internal int getRamCellAddress(int row, int col)
        {
            int address = 0;
            for (int i = 0; i < m_ParentDataTablesObject.GetTableIndex(this); i++)
            {
                Table table = m_ParentDataTablesObject.Tables[i];
                address += table.Size(false);
            }
            Table tableOfCell = m_ParentDataTablesObject.Tables[m_ParentDataTablesObject.GetTableIndex(this)];
            int wholeRowSize = tableOfCell.SizeOfCols(0, tableOfCell.Columns.Count() - 1, partOfProject: false);
            address += wholeRowSize * row;
            address += this.SizeOfCols(0, col - 1, partOfProject: false);
            return address;
        }

        /// <summary>
        /// Mirrors getRamCellAddress, but it begins at the fixed offset and sums only
        /// part-of-project widths.
        /// </summary>
        internal int getPartOfProjectCellAddress(int row, int col)
        {            
            //28 at the start of reading from the plc
            int address = 28;
            for (int i = 0; i < m_ParentDataTablesObject.GetTableIndex(this); i++)
            {
                Table table = m_ParentDataTablesObject.Tables[i];
                address += table.Size(true);
            }
            Table tableOfCell = m_ParentDataTablesObject.Tables[m_ParentDataTablesObject.GetTableIndex(this)];
            int wholeRowSize = tableOfCell.SizeOfCols(0, tableOfCell.Columns.Count() - 1, partOfProject: true);
            address += wholeRowSize * row;
            address += this.SizeOfCols(0, col - 1, partOfProject: true);
            return address;
        }

        /// <summary>
        /// Gives the total bytes this table takes in one memory area: the per-row width of the
        /// matching columns times RowsCount. Columns of 4 and 2 bytes over 5 rows give 30 bytes.
        /// </summary>
        internal int Size(bool partOfProject)
        {
            int size = 0;
            foreach (Column col in m_Columns)
                if (col.PartOfProject == partOfProject)
                    size += col.Size();
            return size * this.RowsCount;
        }

        /// <summary>
        /// The range is inclusive. For column 0 callers pass col1 - 1 = -1, so the loop does not
        /// run and the offset is 0.
        /// </summary>
        internal int SizeOfCols(int col1, int col2, bool partOfProject)
        {
            int size = 0;
            for (int j = col1; j <= col2; j++)
            {
                Column column = this.m_Columns[j];
                if (column.PartOfProject == partOfProject)
                    size += column.Size();
            }
            return size;
        }
        
        /// <summary>
        /// Walks binData in order, one cell after another row by row, and advances byteCounter
        /// through it. The layout must match GetBinaryDataFromCells and Column.Size, or every
        /// following field is read from the wrong bytes.
        /// </summary>
        internal void FillCellsFromBinaryData(byte[] binData, int row1, int col1, int row2, int col2, bool partOfProjectCells, bool ignorePartOfProjectProperty)
        {            
            int byteCounter = 0;
            // bit is the next unused bit in the current byte. Only Boolean fields leave it
            // non-zero, and every other field first moves on to the next whole byte.
            int bit = 0;

            IEnumerable<CellsCollection<Cell>> outerCollection = Cells[row1, col1, row2, col2];
            foreach (CellsCollection<Cell> innerCollection in outerCollection)
            {
                foreach (Cell cell in innerCollection)
                {
                    // A new cell never shares a byte with the previous cell's Booleans, which
                    // matches Column.Size rounding each cell up to whole bytes.
                    if (bit != 0)
                    {
                        bit = 0;
                        byteCounter++;
                    }
                    // Cells of the other area are skipped without using any bytes, since binData
                    // holds only the matching cells unless ignorePartOfProjectProperty asks for
                    // all of them.
                    if (cell.ParentCol.PartOfProject == partOfProjectCells || ignorePartOfProjectProperty)
                    {
                        foreach (Field field in cell.Fields)
                        {
                            switch (field.ParentCell.ParentCol.Type)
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
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    // Address values are read as signed 16-bit numbers and stored
                                    // widened to long.
                                    field.ValueInternal = (long)BitConverter.ToInt16(binData, byteCounter);
                                    byteCounter += 2;
                                    break;
                                case FieldType.Boolean:
                                    // Booleans fill a byte from bit 0 upward and move to the next
                                    // byte after the eighth. Ten Boolean fields use bits 0 to 7 of
                                    // one byte and bits 0 and 1 of the next.
                                    DataTables.ByteBits byteBits = new DataTables.ByteBits(binData[byteCounter]);
                                    field.ValueInternal = byteBits[bit];
                                    bit = (bit + 1) % 8;
                                    if(bit==0)
                                        byteCounter++;
                                    break;
                                case FieldType.Byte:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    field.ValueInternal = (long)binData[byteCounter];
                                    byteCounter++;
                                    break;
                                case FieldType.Float:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    //special swap for Big Endian
                                    byte[] binDataForFloat = new byte[4];
                                    // The two 16-bit halves trade places, so bytes b0 b1 b2 b3
                                    // become b2 b3 b0 b1 before BitConverter reads them. This
                                    // undoes the order GetBinaryDataFromCells writes.
                                    Array.Copy(binData, byteCounter, binDataForFloat, 2, 2);
                                    Array.Copy(binData, byteCounter + 2, binDataForFloat, 0, 2);
                                    field.ValueInternal = BitConverter.ToSingle(binDataForFloat, 0);
                                    byteCounter += 4;
                                    break;
                                case FieldType.Int16:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    field.ValueInternal = (long)BitConverter.ToInt16(binData, byteCounter);
                                    byteCounter += 2;
                                    break;
                                case FieldType.Int32:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    field.ValueInternal = (long)BitConverter.ToInt32(binData, byteCounter);
                                    byteCounter += 4;
                                    break;
                                case FieldType.String:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    ColumnString col = field.ParentCell.ParentCol as ColumnString;
                                    // Each string takes exactly MaxLength bytes. The text ends at
                                    // the first NUL, so padding never reaches the field, and the
                                    // same Encoding.Default and Bidi conversion as when writing
                                    // are applied.
                                    byte[] strBinData = new byte[col.MaxLength];
                                    Array.Copy(binData, byteCounter, strBinData, 0, strBinData.Length);
                                    string value = System.Text.Encoding.Default.GetString(strBinData);
                                    int indexOfFirstZero = value.IndexOf('\0');
                                    if (indexOfFirstZero >= 0)
                                    {
                                        value = value.Remove(indexOfFirstZero);
                                    }
                                    //convert strings containing Hebrew characters
                                    if (Bidi.GetStringHebrewProps(value) != Bidi.enHebrewProps.eHP_NoHebrew)
                                    {
                                        value = Bidi.ConvertHebString(value);
                                    }
                                    field.ValueInternal = value;
                                    byteCounter += col.MaxLength;
                                    break;
                                case FieldType.Timer:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    // A Timer takes 12 bytes, and only the 4 bytes after its first
                                    // 2 are decoded, as an unsigned value stored as long.
                                    long timerTimeVal = BitConverter.ToUInt32(binData, byteCounter + 2);
                                    field.ValueInternal = timerTimeVal;
                                    byteCounter += 12;
                                    break;
                                case FieldType.UInt16:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    field.ValueInternal = (long)BitConverter.ToUInt16(binData, byteCounter);
                                    byteCounter += 2;
                                    break;
                                case FieldType.UInt32:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    field.ValueInternal = (long)BitConverter.ToUInt32(binData, byteCounter);
                                    byteCounter += 4;
                                    break;
                                // Unknown types only move to a byte boundary and use no bytes,
                                // matching their zero width in GetFieldTypeSizeInBits.
                                default:
                                    if (bit != 0)
                                    {
                                        bit = 0;
                                        byteCounter++;
                                    }
                                    break;
                            }
                        }
                    }
                    else
                        continue;
                }

            }            
        }

        /// <summary>
        /// Encodes the rectangle's cells of one memory area, or all cells when
        /// ignorePartOfProjectProperty is set, in the order and layout FillCellsFromBinaryData
        /// decodes.
        /// </summary>
        public byte[] GetBinaryDataFromCells(int row1, int col1, int row2, int col2, bool partOfProjectCells, bool ignorePartOfProjectProperty)
        {            
            // byteCounter is the next bit position in the last byte appended. It is reset at each
            // cell and by every non-Boolean field, so Booleans pack only with adjacent Boolean
            // fields of the same cell.
            int byteCounter = 0;
            
            List<byte> buussinessLayer = new List<byte>();
            foreach(CellsCollection<Cell> innerCollection in this.Cells[row1, col1, row2, col2])
            {
                foreach (Cell cell in innerCollection)
                {
                    if (byteCounter != 0)
                        byteCounter = 0;

                    if (cell.ParentCol.PartOfProject == partOfProjectCells || ignorePartOfProjectProperty)
                    {
                        foreach (Field field in cell.Fields)
                        {
                            switch (field.ParentCell.ParentCol.Type)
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
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    // Convert.ToInt16 throws OverflowException for values outside
                                    // -32768 to 32767, so an out-of-range address fails before
                                    // anything is sent.
                                    buussinessLayer.AddRange(System.BitConverter.GetBytes(Convert.ToInt16(field.Value)));
                                    break;
                                case FieldType.Boolean:
                                    // A Boolean at position 0 starts a new byte holding 0 or 1,
                                    // and later ones set their bit in that last byte, so three
                                    // true fields give one byte of value 7.
                                    if (byteCounter == 0)
                                    {
                                        byte val = 0;
                                        if ((bool)field.Value)
                                            val = 1;
                                        buussinessLayer.Add(val);
                                    }
                                    else
                                    {
                                        byte y = buussinessLayer[buussinessLayer.Count - 1];

                                        DataTables.ByteBits byteBits = new DataTables.ByteBits(y);
                                        byteBits[byteCounter] = (bool)field.Value;
                                        buussinessLayer[buussinessLayer.Count - 1] = byteBits.Value;
                                    }
                                    byteCounter = (byteCounter + 1) % 8;
                                    break;
                                case FieldType.Byte:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    buussinessLayer.Add(Convert.ToByte(field.Value));
                                    break;
                                case FieldType.Float:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    //Big Endian support                                        
                                    byte[] dataForFloat = System.BitConverter.GetBytes(Convert.ToSingle(field.Value));
                                    // BitConverter's bytes are appended with their 16-bit halves
                                    // swapped, b0 b1 b2 b3 becoming b2 b3 b0 b1.
                                    buussinessLayer.AddRange(new byte[] { dataForFloat[2], dataForFloat[3], dataForFloat[0], dataForFloat[1] });
                                    break;
                                case FieldType.Int16:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    buussinessLayer.AddRange(System.BitConverter.GetBytes(Convert.ToInt16(field.Value)));
                                    break;
                                case FieldType.Int32:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    buussinessLayer.AddRange(System.BitConverter.GetBytes(Convert.ToInt32(field.Value)));
                                    break;
                                case FieldType.String:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    ColumnString col = field.ParentCell.ParentCol as ColumnString;
                                    string value = (string)field.Value;
                                    // Longer strings are cut to MaxLength before the Bidi step,
                                    // and shorter ones are padded with NUL up to MaxLength
                                    // characters.
                                    if (value.Length > col.MaxLength)
                                    {
                                        value = value.Substring(0, col.MaxLength);
                                    }
                                    //convert strings containing Hebrew characters
                                    if (Bidi.GetStringHebrewProps(value) != Bidi.enHebrewProps.eHP_NoHebrew)
                                    {
                                        value = Bidi.ConvertHebString(value);
                                    }
                                    value = value.PadRight(col.MaxLength, '\0');
                                    buussinessLayer.AddRange(Encoding.Default.GetBytes(value));
                                    break;
                                case FieldType.Timer:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    //2 bytes of Last Sampled Time
                                    buussinessLayer.AddRange(new byte[2]);

                                    // Only the 4-byte time value comes from the field. Together
                                    // with the 2 leading and 6 trailing zero bytes it makes the 12
                                    // bytes Column.Size expects for a Timer.
                                    buussinessLayer.AddRange(System.BitConverter.GetBytes(Convert.ToUInt32(field.Value)));
                                    //6 bytes of Info
                                    buussinessLayer.AddRange(new byte[6]);
                                    break;
                                case FieldType.UInt16:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    buussinessLayer.AddRange(System.BitConverter.GetBytes(Convert.ToUInt16(field.Value)));
                                    break;
                                case FieldType.UInt32:
                                    if (byteCounter != 0)
                                    {
                                        byteCounter = 0;
                                    }
                                    buussinessLayer.AddRange(System.BitConverter.GetBytes(Convert.ToUInt32(field.Value)));
                                    break;
                            }

                        }
                    }
                    else
                        continue;
                }
            }                
            return buussinessLayer.ToArray();
        }

        /// <summary>
        /// Builds one RAM read for the rectangle. It uses the same start address as Write, the
        /// per-row byte count for col1 to col2, and the whole RAM row width.
        /// </summary>
        internal byte[] ReadRamCellsRectangle(int tableIndex, int row1, int col1, int row2, int col2)
        {            
            int startAddress = 0;
            for (int i = 0; i < tableIndex; i++)
            {
                Table table = m_ParentDataTablesObject.Tables[i];
                startAddress += table.Size(false);
            }
            Table tableOfCell = m_ParentDataTablesObject.Tables[tableIndex];
            int wholeRowSize = tableOfCell.SizeOfCols(0, tableOfCell.Columns.Count() - 1, partOfProject: false);
            int numberOfBytesToReadInRow = tableOfCell.SizeOfCols(col1, col2, partOfProject: false);
            startAddress += wholeRowSize * row1;
            startAddress += SizeOfCols(0, col1 - 1, partOfProject: false);

            var ReadTablesRequest = new ReadDataTables()
            {
                NumberOfBytesToReadInRow = (ushort)(numberOfBytesToReadInRow),
                NumberOfRowsToRead = (ushort)(row2 - row1 + 1),
                PartOfProject = false,
                RowSizeInBytes = (uint)wholeRowSize,
                StartAddress = (uint)(startAddress),
                SubCommand = this.m_ParentDataTablesObject.SubCommand
            };

            ReadWriteRequest[] readWriteRequests = new ReadWriteRequest[] { ReadTablesRequest };
            this.m_ParentDataTablesObject.Plc.ReadWrite(ref readWriteRequests);
            // The driver returns boxed values, and each one must be a boxed byte for the unboxing
            // cast to succeed.
            object[] responseValues = (object[])ReadTablesRequest.ResponseValues;
            byte[] response = new byte[responseValues.Length];
            for (int i = 0; i < response.Length; i++)
            {
                response[i] = (byte)responseValues[i];
            }
            return response;
        }

        /// <summary>
        /// Reads whole part-of-project rows from row1 to row2 in one binary request, then cuts the
        /// col1 to col2 slice out of each row.
        /// </summary>
        internal byte[] ReadPartOfProjectCellsRectangle(int tableIndex, int row1, int col1, int row2, int col2)
        {
            //28 at the start of reading from the plc
            int startAddress = 28;
            for (int i = 0; i < tableIndex; i++)
            {
                Table table = m_ParentDataTablesObject.Tables[i];
                startAddress += table.Size(true);
            }
            Table tableOfCell = m_ParentDataTablesObject.Tables[tableIndex];
            int wholeRowSize = tableOfCell.SizeOfCols(0, tableOfCell.Columns.Count() - 1, partOfProject: true);
            int numberOfBytesToReadInRow = tableOfCell.SizeOfCols(col1, col2, partOfProject: true);
            // A rectangle with no part-of-project columns sends no request and returns an empty
            // array, which Read treats as nothing to decode.
            if (numberOfBytesToReadInRow == 0)
                return new byte[0];

            BinaryRequest ReadBinary = new BinaryRequest()
            {
                Address = startAddress + wholeRowSize * row1,
                CommandCode = 5,            //0 = Input, 1 = Output, 2 = Internal, 5 = Retentive, 6 = Flash, 7 = Modbus Extended Range
                ElementsCount = wholeRowSize * (row2 - row1 + 1),
                ChunkSizeAlignment = 2
            };

            ReadWriteRequest[] readWriteRequests = new ReadWriteRequest[] { ReadBinary };
            this.m_ParentDataTablesObject.Plc.ReadWrite(ref readWriteRequests);

            
            byte[] data = new byte[numberOfBytesToReadInRow * (row2 - row1 + 1)];
            // When the slice spans the whole row, the buffer is returned as it is, without
            // copying.
            if (numberOfBytesToReadInRow == wholeRowSize)
                return ReadBinary.IncomingBuffer;
            // Each row's slice starts at that row's offset plus the part-of-project width before
            // col1. With 10-byte rows, 3 bytes before col1 and 4 bytes wanted, the second row is
            // copied from buffer index 13 to data index 4.
            for (int i = row1; i <= row2; i++)
            {
                Array.Copy(ReadBinary.IncomingBuffer, (i - row1) * wholeRowSize + SizeOfCols(0, col1 - 1, partOfProject: true), data, (i - row1) * numberOfBytesToReadInRow, numberOfBytesToReadInRow);
            }

            return data;
        }
        
        /// <summary>
        /// Accepts 0 up to the column count minus 1; this is checked before the row check, which
        /// relies on a valid column.
        /// </summary>
        private void checkColIndexValidify(int col, string name)
        {
            if (col >= this.Columns.Count() || col < 0)
                throw new System.ArgumentOutOfRangeException(name, "'col' must be non-negative and less than the number of columns in table");
        }
        private void checkRowIndexValidify(int row, int col, string name)
        {
            // A row is checked through the flat index row * columns + col against the cell count.
            // With 3 columns and 7 cells, row 2 passes for column 0 (index 6) but fails for column
            // 1 (index 7).
            int cellIndex = row * this.Columns.Count() + col;
            if (cellIndex >= this.m_Cells.Count() || cellIndex < 0)
                throw new System.ArgumentOutOfRangeException(name, "'row' must be non-negative and less than the number of rows in table");
        }
    }
}
