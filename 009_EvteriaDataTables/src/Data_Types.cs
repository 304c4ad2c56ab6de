/*
 * Declares the library's shared enumerations: read options that load either structure alone or
 * structure and values, number display formats, field data types and file types.
 */
namespace Evteria.DataTables
{
    public enum DataTablesReadOptions
    {
        StructureOnly,
        StructureAndValues
    }

    public enum FormatView
    {
        NotDefined,
        Decimal,
        HexDecimal,
        Binary
    }

    public enum FieldType
    {
        NotDefined,
        Boolean,
        Int16,
        Int32,
        UInt32,
        Byte,
        String,
        AddressOfMI,
        AddressOfML,
        AddressOfSI,
        AddressOfSL,
        AddressOfMB,
        AddressOfInput,
        AddressOfOutput,
        AddressOfDW,
        AddressOfSDW,
        AddressOfTimer,
        UInt16,
        Timer,
        Float,
        AddressOfXB,
        AddressOfXI,
        AddressOfXL,
        AddressOfXDW
    };

    public enum FileType
    {
        /// <summary>
        /// These explicit numbers fix each file type's integer value regardless of declaration
        /// order.
        /// </summary>
        FDT = 0,
        UDT = 1,
        XML = 2
    };
}
