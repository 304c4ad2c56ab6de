/*
 * Extension methods that turn the structure and values of a data table, its columns and its cells
 * into strings and lists for display. The column helpers read from the first cell, so they need at
 * least one row. The type-specific helpers return a fallback when the column is not of the
 * expected subtype. Cell formatting renders Timer fields through FormatsConverter and every other
 * type with ToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evteria.DataTables;
using Evteria.DataTables.Columns;

namespace IxvoNor
{
    static class Extensions
    {

        #region # project\table part #

        internal static bool HasPartOfProjectFields(this Table T)
        {
            foreach (Column C in T.Columns)
            {
                if (C.PartOfProject) return true;
            }
            return false;
        }

        internal static bool IsEmpty(this Table T)
        {
            // A table counts as empty when it has no rows or no columns; either one alone is
            // enough.
            return ((T.Rows.Count() == 0) || (T.Columns.Count() == 0));
        }

        internal static List<String> GetColumnNames(this Table T)
        {
            List<String> l = new List<String>();
            foreach (Column col in T.Columns) l.Add(col.Name);
            return l;
        }

        internal static List<String> GetCellValues(this Table T,int pRowIndex,String pColName)
        {
            List<String> l = new List<String>();
            // Returns one string per field of the cell at the given row in the named column, in
            // field order.
            foreach (Field F in T.Columns[pColName].Cells[pRowIndex].Fields)
                l.Add(F.Value.ToString());
            return l;
        }

        internal static int GetNumOfRows(this Table T)
        {
            return T.Rows.Count();
        }

        /// <summary>
        /// Flattens every field of every cell in the row into one array, optionally led by the row
        /// index: for row 3 with cells of two fields and one field it returns four strings, "3" and
        /// then the three values.
        /// </summary>
        internal static String[] RowValuesToStringArray(this Table T, int pRowIndex, bool pWithIndex, bool pSeparateItems)
        {
            List<String> l = new List<String>();
            if (pWithIndex) l.Add(pRowIndex.ToString());
            foreach (Cell C in T.Rows[pRowIndex].Cells)
            {
                // The column type is looked up through the cell's ColumnIndex, so Timer fields
                // come out as timer text.
                l.AddRange(C.ValuesAsStringArray(T.Columns[C.ColumnIndex].Type));
            }
            return l.ToArray();
        }

        #endregion

        #region # column\cell part #
        /// <summary>
        /// Builds text such as "Speed (Float, 3)"; the field count is added only for columns with
        /// more than one field, so a single-field column gives "Speed (Float)".
        /// </summary>
        internal static String DescriptionAndInfo(this Column C)
        {
            String s = C.Name + " (" + C.Type.ToString();
            if (C.FieldsCount > 1) s = s + ", " + C.FieldsCount.ToString();
            s += ")";
            return s;
        }

        internal static List<String> ElementDescriptions(this Column C)
        {
            List<String> l = new List<string>();
            // Descriptions come from the fields of the first cell, so a column with no cells makes
            // Cells[0] throw.
            foreach (Field F in C.Cells[0].Fields)
            {
                l.Add(F.Description);
            }
            return l;
        }

        internal static int StringLength(this Column C)
        {
            int a = 0;
            try
            {
                // For a non-string column the as-cast yields null, reading MaxLength then throws,
                // and the empty catch leaves 0.
                a = (C as ColumnString).MaxLength;
            }
            catch { }
            return a;
        }

        internal static String MaxValueToString(this Column C)
        {
            String a = "--";
            try
            {
                // Non-numeric columns fall into the catch the same way and keep "--".
                a = (C as ColumnNumeric).Max.ToString();
            }
            catch { }
            return a;
        }

        internal static String MinValueToString(this Column C)
        {
            String a = "--";
            try
            {
                a = (C as ColumnNumeric).Min.ToString();
            }
            catch { }
            return a;
        }
        internal static int NumberOfElements(this Column C)
        {
            // The count is taken from the first cell, which assumes every cell in the column has
            // as many fields as the first one.
            return C.Cells[0].Fields.Count();
        }

        internal static String ValuesAsString(this Cell pCell, FieldType pType, String pSeparator)
        {
            int i = pCell.Fields.Count();
            StringBuilder sb = new StringBuilder();
            for (int j = 0; j < i; j++)
            {
                // The unboxing cast requires a Timer field's value to be stored as a UInt32.
                if (pType == FieldType.Timer)
                    sb.Append(FormatsConverter.TimerValueToString((UInt32)pCell.Fields[j].Value) + pSeparator);
                else sb.Append(pCell.Fields[j].Value.ToString() + pSeparator);
            }
            // Each value is followed by the separator, and the last separator is cut off here:
            // fields 1, 2, 3 with "; " give "1; 2; 3; " and then "1; 2; 3". The cut needs at least
            // one field, because with none its start index is negative.
            sb.Remove(sb.Length - pSeparator.Length, pSeparator.Length);

            return sb.ToString();
        }

        /// <summary>
        /// Uses the same per-type formatting as ValuesAsString, but keeps each value as its own
        /// array element instead of joining them.
        /// </summary>
        internal static String[] ValuesAsStringArray(this Cell pCell, FieldType pType)
        {
            int i = pCell.Fields.Count();
            List<String> l = new List<String>();

            for (int j = 0; j < i; j++)
            {
                if (pType == FieldType.Timer)
                    l.Add(FormatsConverter.TimerValueToString((UInt32)pCell.Fields[j].Value));
                else l.Add(pCell.Fields[j].Value.ToString());

            }

            return l.ToArray();
        }
        #endregion
    }
}
