/*
 * A Boolean column: validate converts with Convert.ToBoolean, so "true" or a nonzero number pass,
 * and turns any failure into an ApplicationException. castedValue lets the Convert exception
 * through unchanged, and new cells default to false.
 */
using System;

namespace SelneNex
{
    public class ColumnBoolean : Column
    {
        public ColumnBoolean(Table parentTable, int colIndex)
        {
            this.SetParentTable = parentTable;
            this.ColIndex = colIndex;
        }
        protected override object validate(object value)
        {
            try
            {
                return Convert.ToBoolean(value); ;
            }
            catch
            {
                throw new ApplicationException("The given value does not match the column type");
            }
        }

        protected override object defaultValue()
        {
            return false;
        }

        protected override object castedValue(object value)
        {
            return Convert.ToBoolean(value); ;
        }
    }
}
