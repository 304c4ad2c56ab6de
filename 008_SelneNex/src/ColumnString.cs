/*
 * A text column whose cells hold at most MaxLength characters. validate and castedValue both call
 * ToString, so a null value throws. validate also rejects longer text: 6 characters fail when
 * MaxLength is 5, while exactly 5 pass. New cells default to the empty string.
 */
using System;

namespace SelneNex
{
    public class ColumnString : Column
    {
        /// <summary>
        /// Maximum string length
        /// </summary>
        public int MaxLength { get; internal set; }
        public ColumnString(Table parentTable, int colIndex)
        {
            this.SetParentTable = parentTable;
            this.ColIndex = colIndex;
        }
        protected override object validate(object value)
        {
            string tmpValue = value.ToString();
            if (tmpValue.Length > MaxLength)
            {
                throw new ApplicationException("The given value is longer than the column max string length");
            }
            return tmpValue;
        }

        protected override object defaultValue()
        {
            return "";
        }

        protected override object castedValue(object value)
        {
            return value.ToString();
        }
    }
}
