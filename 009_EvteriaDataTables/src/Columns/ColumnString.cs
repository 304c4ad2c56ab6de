/*
 * Stores text in a column: validate turns any value into its ToString form and rejects strings
 * longer than MaxLength with StringIsTooLong. Other failures, such as a null value whose ToString
 * call throws, become ValueTypeMisMatch. defaultValue is the empty string, and castedValue
 * converts without a length check.
 */
namespace Evteria.DataTables.Columns
{
    public class ColumnString : Column
    {
        #region Properties

        public int MaxLength { get; internal set; }

        #endregion

        #region Constructor
        
        public ColumnString(Table parentTable, int colIndex)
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
                string l_Value = value.ToString();
                // The limit is inclusive: with MaxLength 5, "hello" passes and "hello!" (6
                // characters) is rejected.
                if (l_Value.Length > MaxLength)
                {
                    throw new DataTablesExceptions("The given value is longer than the column max string length",
                        DataTablesExceptions.DataTablesException.StringIsTooLong);
                }

                return l_Value;
            }
            catch (DataTablesExceptions)
            {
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
            return "";
        }

        protected override object castedValue(object value)
        {
            return value.ToString();
        }

        #endregion
    }
}
