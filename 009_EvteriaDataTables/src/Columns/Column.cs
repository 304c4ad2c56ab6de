/*
 * Describes one table column: its type, flags, field descriptions and the bytes each of its cells
 * takes in the PLC memory image. Subclasses supply validation, default values and casting through
 * three abstract hooks, and the explicit IValidator members call them. Validate first refuses any
 * value when the column is read-only or part-of-project, or when the parent data-tables object is
 * read-only. Cells finds the column by name in its parent table, so the parent must be set through
 * SetParentTable before Cells or Validate is used.
 */
using System;
using Evteria.DataTables.Collections;

namespace Evteria.DataTables.Columns
{
    public abstract class Column : IValidator
    {
        /// <summary>
        /// Set only through SetParentTable; Cells, ParentTable and Validate all dereference it, so
        /// it must be assigned first.
        /// </summary>
        private Table m_ParentTable;
        private int m_ColIndex;
        /// <summary>
        /// Holds one description per field. It stays null until InitFieldsDescriptionsArray runs,
        /// so that call must come before SetFieldDescription.
        /// </summary>
        private string[] m_FieldsDescriptions;
        private int m_FieldsCount;

        #region Properties
        public FieldType Type { get; internal set; }
        public bool ReadOnly { get; internal set; }
        public string Name { get; internal set; }
        public bool PartOfProject { get; internal set; }
        public int Key { get; internal set; }
        internal Table ParentTable
        {
            get { return m_ParentTable; }
        }
        /// <summary>
        /// Write-only, so only subclasses can attach the column, while code inside the assembly
        /// reads it through ParentTable.
        /// </summary>
        protected Table SetParentTable
        {
            set { m_ParentTable = value; }
        }
        protected int ColIndex
        {
            set { m_ColIndex = value; }
        }
        public CellsCollection<Cell> Cells
        {
            get
            {
                // A fresh collection is built on each access, with one cell per table row in row
                // order, so adding to or removing from it does not change the table.
                CellsCollection<Cell> tableCVector = new CellsCollection<Cell>();

                // m_ColIndex is the column's place in the design, which counts columns that were
                // dropped on loading; the cells follow the table's own columns.
                int colIndex = m_ParentTable.Columns.IndexOfKey(Name);
                for (int i = 0; i < m_ParentTable.RowsCount; i++)
                    tableCVector.Add(m_ParentTable.Cells[i, colIndex]);

                return tableCVector;
            }
        }
        internal void InitFieldsDescriptionsArray(int fieldsCount) 
        {
            m_FieldsDescriptions = new string[fieldsCount];
            m_FieldsCount = fieldsCount;
        }
        internal string GetFieldDescription(int fieldIndex)
        {
            // Any failure yields an empty string instead of an exception, whether the index is
            // outside the array or the array was never created.
            try
            {
                return m_FieldsDescriptions[fieldIndex];
            }
            catch
            {
                return "";
            }
        }
        internal void SetFieldDescription(int fieldIndex, string description)
        {
            m_FieldsDescriptions[fieldIndex] = description;
        }
        /// <summary>
        /// Gives the bytes one cell of this column occupies: the field bit width times the field
        /// count, rounded up to whole bytes. A Boolean column with 3 fields needs 3 bits and takes
        /// 1 byte. An Int16 column with 2 fields needs 32 bits and takes 4 bytes.
        /// </summary>
        internal int Size()
        {
            int size = 0;
            if (Type == FieldType.String)
            {
                // String columns are expected to be ColumnString. MaxLength replaces the field
                // count here, so a String column with MaxLength 10 takes 10 bytes.
                ColumnString col = this as ColumnString;
                size = GetFieldTypeSizeInBits(this.Type) * col.MaxLength;
            }
            else
                size = GetFieldTypeSizeInBits(this.Type) * FieldsCount;
            if (size % 8 == 0)
                size /= 8;
            else
                size = size / 8 + 1;
            return size;
        }

        public int FieldsCount
        {
            get { return m_FieldsCount; }
        }

        #endregion
        
        #region Abstract Methods
        protected abstract object validate(object value);
        protected abstract object defaultValue();
        protected abstract object castedValue(object value);
        #endregion

        #region Function
        protected Column()
        {
        }
        #endregion

        /// <summary>
        /// Address types are 16-bit values. Timer is 96 bits, the 12 bytes the table reads and
        /// writes per timer. Unknown types give 0 and so add nothing to any size.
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
                    return 16;
                case FieldType.Boolean:
                    return 1;
                case FieldType.Byte:
                    return 8;
                case FieldType.Float:
                    return 32;
                case FieldType.Int16:
                    return 16;
                case FieldType.Int32:
                    return 32;
                case FieldType.String:
                    return 8;
                case FieldType.Timer:                    
                    return 96;
                case FieldType.UInt16:
                    return 16;
                case FieldType.UInt32:
                    return 32;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// The read-only checks come before the subclass hook, so validate only ever sees values
        /// bound for a writable RAM column.
        /// </summary>
        object IValidator.Validate(object value)
        {
            if (this.ReadOnly || this.PartOfProject || this.ParentTable.ParentDataTablesObject.IsReadOnly)
                throw new DataTablesExceptions("Value cannot be assigned to Field -- it is read only", DataTablesExceptions.DataTablesException.ValueIsReadOnly);
            return validate(value);
        }

        object IValidator.DefaultValue()
        {
            return defaultValue();
        }

        object IValidator.CastedValue(object value)
        {
            return castedValue(value);
        }
        
    }
}
