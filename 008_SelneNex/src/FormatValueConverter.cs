using System;
using System.Globalization;
using System.Windows.Data;

namespace SelneNex
{
    /// <summary>
    /// Shows a cell of several fields (string[]) as its fields joined by "; ", for example "1; 0; 5".
    /// Other values are shown as they are.
    /// </summary>
    public class FormatValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] fields = value as string[];
            if (fields != null)
                return string.Join("; ", fields);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
