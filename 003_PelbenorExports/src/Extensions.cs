using System;
using Syncfusion.XlsIO;

namespace PelbenorExports
{
    public static class Extensions
    {
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this IMigrantRange range, int row, int col, object value)
        {
            // Moves the migrant range to the target cell before the value is written.
            range.ResetRowColumn(row, col);
            // Each case calls the typed overload so the cell keeps its numeric, boolean, text or
            // date type.
            switch(value)
            {
                case int parValue:
                    range.SetValue(parValue); break;
                case double parValue:
                    range.SetValue(parValue); break;
                case bool parValue:
                    range.SetValue(parValue); break;
                case string parValue:
                    range.SetValue(parValue); break;
                case DateTime parValue:
                    range.SetValue(parValue); break;
                // Other types are written as text; a null value leaves the cell empty.
                default:
                    ((IRange)range).Text = value?.ToString() ?? string.Empty; break;
            }
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this IMigrantRange range, int row, int col, int value)
        {
            // Typed overloads skip the type switch when the static type is known.
            range.ResetRowColumn(row, col);
            range.SetValue(value);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this IMigrantRange range, int row, int col, double value)
        {
            range.ResetRowColumn(row, col);
            range.SetValue(value);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public static void SetValue(this IMigrantRange range, int row, int col, bool value)
        {
            range.ResetRowColumn(row, col);
            range.SetValue(value);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this IMigrantRange range, int row, int col, string value)
        {
            range.ResetRowColumn(row, col);
            range.SetValue(value);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="range">The range.</param>
        /// <param name="row">The row.</param>
        /// <param name="col">The col.</param>
        /// <param name="value">The value.</param>
        public static void SetValue(this IMigrantRange range, int row, int col, DateTime value)
        {
            range.ResetRowColumn(row, col);
            range.SetValue(value);
        }
    }
}
