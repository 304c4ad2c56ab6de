/*
 * Writes a DataTable as CSV: a header line of column names, then one line per row. Fields are
 * separated by commas and lines by CRLF, and every name and value goes through QuoteField first.
 */
using System;
using System.Data;
using System.IO;

namespace TeltaRio.FilesConvert
{
    /// <summary>
    /// Writes a data table to a comma separated file.
    /// </summary>
    class DataTableToCSV
    {
        /// <summary>
        /// Writes the column names and all rows of the table to the output file.
        /// </summary>
        /// <param name="outputFilename">Path of the CSV file.</param>
        /// <param name="dt">Table to write.</param>
        public static void Convert(string outputFilename, DataTable dt)
        {
            // Passing false truncates any existing file at this path instead of appending to it.
            using (StreamWriter writer = new StreamWriter(outputFilename, false))
            {
                // Header line
                for (int col = 0; col < dt.Columns.Count; col++)
                {
                    writer.Write(QuoteField(dt.Columns[col].ColumnName));
                    if (col < dt.Columns.Count - 1)
                    {
                        writer.Write(",");
                    }
                }
                // The header always ends in CRLF, so a table with no rows still produces a
                // one-line file.
                writer.Write("\r\n");

                // Data lines
                for (int rowIdx = 0; rowIdx < dt.Rows.Count; rowIdx++)
                {
                    DataRow row = dt.Rows[rowIdx];
                    for (int col = 0; col < dt.Columns.Count; col++)
                    {
                        // DBNull values print as empty fields.
                        writer.Write(QuoteField(row[col].ToString()));
                        if (col < dt.Columns.Count - 1)
                        {
                            writer.Write(",");
                        }
                    }
                    // No CRLF follows the last row.
                    if (rowIdx < dt.Rows.Count - 1)
                    {
                        writer.Write("\r\n");
                    }
                }
            }
        }

        private static string QuoteField(string value)
        {
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
            {
                return value;
            }
            // A field holding a comma, quote or line break is wrapped in quotes with its inner
            // quotes doubled, so a"b,c becomes "a""b,c".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
