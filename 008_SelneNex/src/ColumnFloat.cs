/*
 * A float column: validate converts with Convert.ToSingle and turns any failure into an
 * ApplicationException, while castedValue lets the Convert exception through unchanged. New cells
 * start at 0, and the constructor stores the parent table and column index.
 */
using System;

namespace SelneNex
{
    public class ColumnFloat : Column
    {
        public ColumnFloat(Table parentTable, int colIndex)
        {
            this.SetParentTable = parentTable;
            this.ColIndex = colIndex;
        }
        protected override object validate(object value)
        {
            try
            {
                return Convert.ToSingle(value);
            }
            catch
            {
                throw new ApplicationException("The given value does not match the column type");
            }
        }

        protected override object defaultValue()
        {
            return (float)0;
        }

        protected override object castedValue(object value)
        {
            return Convert.ToSingle(value);
        }
    }
}
