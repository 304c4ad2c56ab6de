using System;
using Evteria.DataTables;

namespace SelneNex
{
    public class ColumnNumeric : Column
    {
        /// <summary>
        /// Mininum value for numeric columns (only relevant
        /// if it is a numeric column)
        /// </summary>
        public Int64 Min { get; internal set; }
        /// <summary>
        /// Maximum value for numeric columns (only relevant
        /// if it is a numeric column)
        /// </summary>
        public Int64 Max { get; internal set; }
        /// <summary>
        /// For numeric columns, the format in which the
        /// value should be displayed
        /// </summary>
        public FormatView FormatView { get; internal set; }
        public ColumnNumeric(Table parentTable, int colIndex)
        {
            this.SetParentTable = parentTable;
            this.ColIndex = colIndex;
        }
        /// <summary>
        /// Min and Max are both inclusive. Conversion failures surface as FormatException or
        /// OverflowException, not ApplicationException. A double such as 2.5 rounds to even, giving
        /// 2.
        /// </summary>
        protected override object validate(object value)
        {
            Int64 tmpValue = Convert.ToInt64(value);
            if (tmpValue > Max || tmpValue < Min)
            {
                throw new ApplicationException("The given value is out of the Min/Max range");
            }
            return tmpValue;
        }

        /// <summary>
        /// Returns zero clamped into [Min, Max]. For example, Min 5 and Max 10 give 5, while Min
        /// -10 and Max -3 give -3.
        /// </summary>
        protected override object defaultValue()
        {
            Int64 rnd = 0;
            if (rnd < Min) { rnd = Min; }
            if (rnd > Max) { rnd = Max; }
            return rnd;
        }

        protected override object castedValue(object value)
        {
            return Convert.ToInt64(value);
        }
    }
}
