using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evteria.DataTables;
using Evteria.DataTables.Columns;
using LantaBex.Objects;

namespace LantaBex {
    /// <summary>
    /// The table model of one SD table, log or alarm buffer: who it belongs to, its columns, and
    /// its rows as the controller's raw bytes, RowSizeInBytes each, in Data.
    /// </summary>
    public class Table {

        public Table() {
            Name = string.Empty;
            KeyString = string.Empty;
            PlcName = string.Empty;
            Fields = new tblColumn[0];
            Data = new byte[0];
        }

        /// <summary>
        /// Takes the name, key, columns and row count of a data table; Data is left for the caller.
        /// </summary>
        public Table(Evteria.DataTables.Table pTable) : this() {
            Name = pTable.Name;
            Key = pTable.Key;
            NumberOfRows = pTable.Rows.Count();
            List<tblColumn> fields = new List<tblColumn>();
            foreach (Column C in pTable.Columns) {
                ColumnString S = C as ColumnString;
                string[] descriptions = NumberOfRows == 0 ? new string[0] : C.Cells[0].Fields.Select(F => F.Description).ToArray();
                fields.Add(new tblColumn(C.Name, C.Type, C.FieldsCount, S == null ? 0 : S.MaxLength, descriptions));
            }
            Fields = fields.ToArray();
        }

        /// <summary>
        /// -2 marks an alarm buffer.
        /// </summary>
        public int Key { get; set; }

        /// <summary>
        /// -1 marks a table that is not an array.
        /// </summary>
        public int RowIndex { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The name a .usd header holds; reading the file gives it back as Name.
        /// </summary>
        public string NameToDisplay {
            get { return Name; }
        }

        public int FileNameIndex { get; set; }

        /// <summary>
        /// Name, then "_" and FileNameIndex once that counts up, so tables of one name get their
        /// own files.
        /// </summary>
        public string FileName {
            get { return FileNameIndex == 0 ? Name : Name + "_" + FileNameIndex; }
        }

        public string KeyString { get; set; }

        public uint UniqueNumber { get; set; }

        public string PlcName { get; set; }

        public int DesignCRC { get; set; }

        public int DbDesighCRC { get; set; }

        public uint OsVersion { get; set; }

        public int NumberOfRows { get; set; }

        public byte[] Data { get; set; }

        public tblColumn[] Fields { get; private set; }

        public int RowSizeInBytes {
            get { return Fields.Sum(F => F.SizeOfColumn); }
        }

        /// <summary>
        /// Rebuilds the name, key, row count and columns from a decompressed design block: UInt16
        /// size of the design part, then UInt16 column count, key and row count, 26 bytes per
        /// column (type at 2, element count at 6, string length at 10, part of project at 13),
        /// then the table name, column names and element descriptions, each ended by a 0. Part of
        /// project columns and unknown types are passed over, as the data-table reader does.
        /// </summary>
        public bool RestoreFromBinDesign(byte[] pDesign) {
            try {
                int posDataEnd = BitConverter.ToUInt16(pDesign, 0) + 2;
                string[] names = Encoding.Default.GetString(pDesign, posDataEnd, pDesign.Length - posDataEnd).Split('\0');
                int columnCount = BitConverter.ToUInt16(pDesign, 2);
                int nameIndex = 1;
                List<tblColumn> fields = new List<tblColumn>();

                Key = BitConverter.ToUInt16(pDesign, 4);
                NumberOfRows = BitConverter.ToUInt16(pDesign, 6);
                Name = names[0];
                for (int i = 0; i < columnCount; i++) {
                    int colDesign = 8 + i * 26;
                    FieldType type = (FieldType)BitConverter.ToUInt16(pDesign, colDesign + 2);
                    int numOfElements = BitConverter.ToUInt16(pDesign, colDesign + 6);
                    string colName = names[nameIndex++];
                    string[] descriptions = names.Skip(nameIndex).Take(numOfElements).ToArray();
                    nameIndex += numOfElements;
                    if (uColumnServer.TypeAsString(type) == string.Empty || pDesign[colDesign + 13] != 0)
                        continue;
                    if (type == FieldType.String)
                        fields.Add(new tblColumn(colName, type, 1, BitConverter.ToUInt16(pDesign, colDesign + 10), descriptions.Take(1).ToArray()));
                    else
                        fields.Add(new tblColumn(colName, type, numOfElements, 0, descriptions));
                }
                Fields = fields.ToArray();
                return true;
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Decodes row pRowIndex of Data, one entry per column with its element values joined by
        /// tblColumn.ValueSeparatorInCell, or one entry per element with pSeparateItems; the row
        /// index comes first with pWithIndex. Returns null when Data does not hold the row.
        /// </summary>
        public string[] RowValuesToStringArray(int pRowIndex, bool pWithIndex, bool pSeparateItems) {
            int offset = pRowIndex * RowSizeInBytes;
            if (pRowIndex < 0 || RowSizeInBytes == 0 || offset + RowSizeInBytes > Data.Length)
                return null;

            List<string> L = new List<string>();
            if (pWithIndex)
                L.Add(pRowIndex.ToString());
            foreach (tblColumn F in Fields) {
                F.ColumnData = new byte[F.SizeOfColumn];
                Array.Copy(Data, offset, F.ColumnData, 0, F.SizeOfColumn);
                offset += F.SizeOfColumn;
                List<string> values = uColumnServer.CellDataToStringArray(0, F);
                if (pSeparateItems)
                    L.AddRange(values);
                else
                    L.Add(String.Join(tblColumn.ValueSeparatorInCell[0], values.ToArray()));
            }
            return L.ToArray();
        }

        /// <summary>
        /// Two tables are the same SD object when unique number, design CRC and key string match.
        /// </summary>
        public static bool operator ==(Table t1, Table t2) {
            if (ReferenceEquals(t1, t2))
                return true;
            if (ReferenceEquals(t1, null) || ReferenceEquals(t2, null))
                return false;
            return t1.UniqueNumber == t2.UniqueNumber && t1.DesignCRC == t2.DesignCRC && t1.KeyString == t2.KeyString;
        }

        public static bool operator !=(Table t1, Table t2) {
            return !(t1 == t2);
        }
    }
}
