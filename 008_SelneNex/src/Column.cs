using System;
using Evteria.DataTables;

namespace SelneNex
{
#if OWN_COPIES // 009's FieldType and FormatView are used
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
    }
    public enum FormatView
    {
        NotDefined,
        Decimal,
        HexDecimal,
        Binary
    }
#endif
    /// <summary>
    /// Base class for typed table columns. Validation, defaults and casting are reached only
    /// through the explicit IValidator members.
    /// </summary>
    public abstract class Column : IValidator
    {
        /// <summary>
        /// Columns type
        /// </summary>
        public FieldType Type { get; internal set; }

        /// <summary>
        /// Is read only column
        /// </summary>
        public bool ReadOnly { get; internal set; }
        /// <summary>
        /// Column name
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// Is part of the project
        /// </summary>
        public bool PartOfProject { get; internal set; }
        /// <summary>
        /// Is this field key (and which index)
        /// </summary>
        public int Key { get; internal set; }
        /// <summary>
        /// The parent table for this column
        /// </summary>
        internal Table ParentTable
        {
            get { return m_ParentTable; }
        }
        private Table m_ParentTable;
        protected Table SetParentTable
        {
            set { m_ParentTable = value; }
        }
        private int m_ColIndex;
        protected int ColIndex
        {
            set { m_ColIndex = value; }
        }
        private string[] m_FieldsDescriptions;
        private int m_FieldsCount;
        /// <summary>
        /// This sets FieldsCount. Until it runs, FieldsCount is 0 and SetFieldDescription throws.
        /// </summary>
        internal void InitFieldsDescriptionsArray(int fieldsCount)
        {
            m_FieldsDescriptions = new string[fieldsCount];
            m_FieldsCount = fieldsCount;
        }
        internal string GetFieldDescription(int fieldIndex)
        {
            // An index out of range, or an array not yet created, gives an empty description.
            try { return m_FieldsDescriptions[fieldIndex]; }
            catch { return ""; }
        }
        internal void SetFieldDescription(int fieldIndex, string description)
        {
            m_FieldsDescriptions[fieldIndex] = description;
        }
        /// <summary>
        /// The size of a single cell in the column (in bytes)
        /// </summary>
        internal int Size()
        {
            int size = 0;
            // A String column must be a ColumnString, because its size comes from MaxLength rather
            // than FieldsCount.
            if (Type == FieldType.String)
            {
                ColumnString col = this as ColumnString;
                size = GetFieldTypeSizeInBits(Type) * col.MaxLength;
            }
            else
            {
                size = GetFieldTypeSizeInBits(Type) * FieldsCount;
            }
            // Rounds up to whole bytes. For example, 10 Boolean fields take 10 bits, so 2 bytes,
            // and a 2-field Timer takes 192 bits, so 24 bytes.
            if (size % 8 == 0)
            {
                size /= 8;
            }
            else
            {
                size = (size / 8) + 1;
            }
            return size;
        }
        /// <summary>
        /// How many fields are inside the column
        /// </summary>
        public int FieldsCount
        {
            get { return m_FieldsCount; }
        }
        /// <summary>
        /// Width of one field in bits. Every address type is 16 bits, and NotDefined gives 0, so
        /// such columns have size 0.
        /// </summary>
        internal static int GetFieldTypeSizeInBits(FieldType fieldType)
        {
            switch (fieldType)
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
                case FieldType.UInt16:
                case FieldType.Int16: return 16;
                case FieldType.Boolean: return 1;
                case FieldType.Byte: return 8;
                case FieldType.Float:
                case FieldType.Int32:
                case FieldType.UInt32: return 32;
                case FieldType.String: return 8;
                case FieldType.Timer: return 96;
                default: return 0;
            }
        }
        protected abstract object validate(object value);
        protected abstract object defaultValue();
        protected abstract object castedValue(object value);
        object IValidator.Validate(object value)
        {
            // Read-only and project columns are refused before any type conversion is tried.
            if (ReadOnly == true || PartOfProject == true)
            {
                throw new ApplicationException("Value cannot be assigned to Field -- it is read only");
            }
            return this.validate(value);
        }
        object IValidator.DefaultValue()
        {
            return this.defaultValue();
        }
        object IValidator.CastedValue(object value)
        {
            return this.castedValue(value);
        }
    }
}
