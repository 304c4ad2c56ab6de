/*
 * Reads column limits for display without checking the column type. For a column of another
 * subclass the as-cast gives null, the resulting exception is swallowed, and StringLength returns
 * 0 while the Min and Max readers return "--".
 */
namespace SelneNex
{
    internal static class Extensions
    {
        internal static int StringLength(this Column C)
        {
            int lLen = 0;
            try
            {
                lLen = (C as ColumnString).MaxLength;
            }
            catch
            {
            }
            return lLen;
        }
        internal static string MaxValueToString(this Column C)
        {
            string lStr = "--";
            try
            {
                lStr = (C as ColumnNumeric).Max.ToString();
            }
            catch
            {
            }
            return lStr;
        }
        internal static string MinValueToString(this Column C)
        {
            string lStr = "--";
            try
            {
                lStr = (C as ColumnNumeric).Min.ToString();
            }
            catch
            {
            }
            return lStr;
        }
    }
}
