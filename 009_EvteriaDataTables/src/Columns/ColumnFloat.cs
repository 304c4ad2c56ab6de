/*
 * Stores single-precision floats in a column: validate converts input with Convert.ToSingle and
 * turns any conversion failure into a DataTablesExceptions with ValueTypeMisMatch, and
 * defaultValue supplies 0.0F.
 */
using System;

namespace Evteria.DataTables.Columns
{
    public class ColumnFloat : Column
    {
        #region Constructor


        public ColumnFloat(Table parentTable, int colIndex)
        {
            SetParentTable = parentTable;
            ColIndex = colIndex;
        }

        #endregion

        #region Validation methods

        protected override object validate(object value)
        {
            try
            {
                return Convert.ToSingle(value);
            }
            catch
            {
                throw new DataTablesExceptions("The given value does not match the column type",
                    DataTablesExceptions.DataTablesException.ValueTypeMisMatch);
            }
        }

        protected override object defaultValue()
        {
            return 0.0F;
        }

        /// <summary>
        /// Unlike validate, a failed conversion here escapes as the original Convert exception, not
        /// a DataTablesExceptions.
        /// </summary>
        protected override object castedValue(object value)
        {
            return Convert.ToSingle(value);
        }

        #endregion
    }
}
