using Evteria.DataTables;

namespace LantaBex.Objects {
    /// <summary>
    /// A column's raw bytes in the controller's layout: row i takes SizeOfColumn bytes from
    /// i * SizeOfColumn in ColumnData.
    /// </summary>
    public class uColumn {

        public uColumn(FieldType pDataType, int pNumberOfElements, int pStringLength) {
            DataType = pDataType;
            NumberOfElements = pNumberOfElements;
            StringLength = pStringLength;
            ColumnData = new byte[0];
        }

        public byte[] ColumnData { get; set; }

        public FieldType DataType { get; private set; }

        public int NumberOfElements { get; private set; }

        /// <summary>
        /// Characters of a string column, which holds one element.
        /// </summary>
        public int StringLength { get; private set; }

        /// <summary>
        /// Bytes per row as the controller packs a cell: a string takes StringLength bytes, flags
        /// one bit each rounded up to whole bytes, the other types SizeOfDataType per element.
        /// </summary>
        public int SizeOfColumn {
            get {
                if (DataType == FieldType.String)
                    return StringLength;
                if (DataType == FieldType.Boolean)
                    return (NumberOfElements + 7) / 8;
                return NumberOfElements * uColumnServer.SizeOfDataType(DataType);
            }
        }
    }
}
