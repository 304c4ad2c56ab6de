/*
 * Stores long integers in a column bounded by the inclusive Min and Max properties. validate
 * converts with Convert.ToInt64, rejects values outside the range with NumIsOutOfMinMaxRange, and
 * maps any other failure to ValueTypeMisMatch. defaultValue clamps zero into the range, and
 * castedValue converts without any range check.
 */
using System;

namespace Evteria.DataTables.Columns
{
    public class ColumnNumeric : Column
    {
        #region Properties

        public long Min { get; internal set; }
        public long Max { get; internal set; }
        public FormatView FormatView { get;internal set; }

        #endregion

        #region Constructor
        
        public ColumnNumeric(Table parentTable, int colIndex)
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
                long l_Num = Convert.ToInt64(value);
                if (l_Num > Max || l_Num < Min)
                {
                    throw new DataTablesExceptions("The given value is out of the Min/Max range",
                        DataTablesExceptions.DataTablesException.NumIsOutOfMinMaxRange);
                }

                return l_Num;
            }
            catch (DataTablesExceptions)
            {
                // Rethrown unchanged so that the general catch below does not swallow the
                // out-of-range error and relabel it as a type mismatch.
                throw;
            }
            catch
            {
                throw new DataTablesExceptions("The given value does not match the column type",
                    DataTablesExceptions.DataTablesException.ValueTypeMisMatch);
            }
        }

        protected override object defaultValue()
        {
            // Example: with Min 5 and Max 10 the default becomes 5; with Min -10 and Max -3 it
            // becomes -3.
            long l_Num = 0;
            if (l_Num < Min)
            {
                l_Num = Min;
            }

            if (l_Num > Max)
            {
                l_Num = Max;
            }

            return l_Num;
        }

        protected override object castedValue(object value)
        {
            return Convert.ToInt64(value);
        }

        #endregion
    }
}
