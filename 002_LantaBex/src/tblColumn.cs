using Evteria.DataTables;
using LantaBex.Objects;

namespace LantaBex {
    /// <summary>
    /// One column of a Table: its raw bytes and the texts a .usd column header is built from.
    /// </summary>
    public class tblColumn : uColumn {

        /// <summary>
        /// Joins the element values of one cell in a .usd row, and splits them again.
        /// </summary>
        public static readonly string[] ValueSeparatorInCell = { "; " };

        /// <summary>
        /// Splits the "(type, elements)" properties of an old-style .usd column header.
        /// </summary>
        public static readonly string[] PropsSeparatorInHeader = { "," };

        public tblColumn(string pName, FieldType pDataType, int pNumberOfElements, int pStringLength, string[] pElementDescriptions)
            : base(pDataType, pNumberOfElements, pStringLength) {
            Descriptions = new string[pElementDescriptions.Length + 1];
            Descriptions[0] = pName;
            pElementDescriptions.CopyTo(Descriptions, 1);
        }

        /// <summary>
        /// The column name, then the description of each element.
        /// </summary>
        public string[] Descriptions { get; private set; }

        public string TypeAsString {
            get { return uColumnServer.TypeAsString(DataType); }
        }

        public int NumberOfItems {
            get { return NumberOfElements; }
        }

        /// <summary>
        /// Type and element count as an old-style header holds them. Example: "ML, 3".
        /// </summary>
        public string PropsAsShortString {
            get { return TypeAsString + PropsSeparatorInHeader[0] + " " + NumberOfItems; }
        }
    }
}
