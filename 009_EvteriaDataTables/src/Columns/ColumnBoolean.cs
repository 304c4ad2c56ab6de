/*
 * Defines a boolean column that records its table and position, converts incoming values with
 * Convert.ToBoolean and uses false as its default.
 */
using System;

namespace Evteria.DataTables.Columns
{
    /// <summary>
    /// Represents boolean column of DataTables
    /// </summary>
    public class ColumnBoolean
        : Column
   {
        #region CTOR
        public ColumnBoolean(Table parentTable, int colIndex)
        {
            SetParentTable = parentTable;
            ColIndex = colIndex;
        }
        #endregion


        protected override object validate(object value)
        {
            try
            {
                // Numbers convert as nonzero gives true, text must read "true" or "false" in any
                // case, and null gives false.
                return Convert.ToBoolean(value);
            }
            catch
            {
                // Any failed conversion, such as the text "yes", is rethrown as ValueTypeMisMatch.
                throw new DataTablesExceptions("The given value does not match the column type",
                                               DataTablesExceptions.DataTablesException.ValueTypeMisMatch);
            }
        }

        protected override object defaultValue()
        {
            return false;
        }

        protected override object castedValue(object value)
        {
            return Convert.ToBoolean(value);
        }
    }
}
