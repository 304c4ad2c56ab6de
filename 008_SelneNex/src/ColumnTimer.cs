/*
 * A timer column holding unsigned 32-bit values. validate converts with Convert.ToUInt32 and
 * reports any failure, such as a negative or too large number, as an ApplicationException, while
 * castedValue lets those exceptions through. New cells hold 0.
 */
using System;

namespace SelneNex
{
    public class ColumnTimer : Column
    {
        public ColumnTimer(Table parentTable, int colIndex)
        {
            this.SetParentTable = parentTable;
            this.ColIndex = colIndex;
        }
        protected override object validate(object value)
        {
            try
            {
                return Convert.ToUInt32(value);
            }
            catch
            {
                throw new ApplicationException("The given value does not match the column type");
            }
        }

        protected override object defaultValue()
        {
            return (uint)0;
        }

        protected override object castedValue(object value)
        {
            return Convert.ToUInt32(value);
        }
    }
}
