/*
 * Extension methods read Evteria tables, columns and cells as plain strings and lists for the rest
 * of LantaBex. Table helpers report emptiness, column names and a row's or a cell's values as
 * text, and clear a Selection's range by setting fields to null. Column helpers describe a column
 * and its min, max and string length, falling back to 0 or "--" when the column is not of the
 * needed kind. Cell values become strings through ValuesAsStringArray and ValuesAsString, which
 * turn Timer values into time text via FormatsConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evteria.DataTables;
using Evteria.DataTables.Columns;

namespace LantaBex.Objects {
    static class Extensions {
        internal static bool HasPartOfProjectFields(this Evteria.DataTables.Table T) {
            foreach (Column C in T.Columns)
                if (C.PartOfProject)
                    return true;
            return false;
        }

        internal static bool IsEmpty(this Evteria.DataTables.Table T) {
            // A table with rows but no columns, or columns but no rows, also counts as empty.
            return ((T.Rows.Count() == 0) || (T.Columns.Count() == 0));
        }

        internal static List<string> GetColumnNames(this Evteria.DataTables.Table T) {
            List<string> L = new List<string>();
            foreach (Column C in T.Columns)
                L.Add(C.Name);
            return L;
        }

        internal static List<string> GetCellValues(this Evteria.DataTables.Table T, int pRowIndex, string pColName) {
            List<string> L = new List<string>();
            // ToString is called on each field's Value, so none may be null here.
            foreach (Field F in T.Columns[pColName].Cells[pRowIndex].Fields)
                L.Add(F.Value.ToString());
            return L;
        }

        internal static int GetNumOfRows(this Evteria.DataTables.Table T) {
            return T.Rows.Count();
        }

        /// <summary>
        /// Each cell adds one string per field, so with pWithIndex a row holding a 3-field and a
        /// 1-field column yields 5 strings, the row index first.
        /// </summary>
        internal static string[] RowValuesToStringArray(this Evteria.DataTables.Table T, int pRowIndex, bool pWithIndex, bool pSeparateItems) {
            List<string> L = new List<string>();

            if (pWithIndex)
                L.Add(pRowIndex.ToString());

            foreach (Cell idC in T.Rows[pRowIndex].Cells)
                L.AddRange(idC.ValuesAsStringArray(T.Columns[idC.ColumnIndex].Type));

            return L.ToArray();
        }

        internal static void ClearSelectedCells(this Evteria.DataTables.Table T, Selection pRange) {
            // Walks the rectangle column by column; every row and column inside it must exist in
            // the table.
            for (int i = 0; i < pRange.NumOfColumns; i++)
                for (int j = 0; j < pRange.NumOfRows; j++)
                    foreach (Field F in T.Columns[pRange.StartColumn + i].Cells[pRange.StartRow + j].Fields)
                        F.Value = null;
        }

        /// <summary>
        /// Example: a column "Speed" of type Int16 with 3 fields gives "Speed (Int16,
        /// 3)"; with a single field the count is left out.
        /// </summary>
        internal static string DescriptionAndInfo(this Column C) {
            string temp = C.Name + " (" + C.Type.ToString();
            if (C.FieldsCount > 1)
                temp += ", " + C.FieldsCount.ToString();
            temp += ")";
            return temp;
        }

        internal static List<string> ElementDescriptions(this Column C) {
            List<string> L = new List<string>();
            // Row 0 stands for the column's layout, so the column needs at least one row; the same
            // holds for NumberOfElements.
            foreach (Field F in C.Cells[0].Fields)
                L.Add(F.Description);
            return L;
        }

        internal static int StringLength(this Column C) {
            int temp = 0;
            try {
                // For a column that is not a ColumnString the cast gives null and the member
                // access throws, which the catch turns into 0; MaxValueToString and
                // MinValueToString fall back to "--" the same way for columns that are not
                // ColumnNumeric.
                temp = (C as ColumnString).MaxLength;
            } catch { }
            return temp;
        }

        internal static string MaxValueToString(this Column C) {
            string temp = "--";
            try {
                temp = (C as ColumnNumeric).Max.ToString();
            } catch { }
            return temp;
        }

        internal static string MinValueToString(this Column C) {
            string temp = "--";
            try {
                temp = (C as ColumnNumeric).Min.ToString();
            } catch { }
            return temp;
        }

        internal static int NumberOfElements(this Column C) {
            return C.Cells[0].Fields.Count();
        }

        internal static string ValuesAsString(this Cell pCell, FieldType pType, string pSeparator) {
            int NumOfElements = pCell.Fields.Count(); 
            StringBuilder L = new StringBuilder();

            for (int i = 0; i < NumOfElements; i++) {
                if (pType == FieldType.Timer) {
                    // The unboxing cast needs Timer values stored as uint.
                    L.Append(FormatsConverter.TimerValueToString((uint) pCell.Fields[i].Value) + pSeparator);
                } else
                    L.Append(pCell.Fields[i].Value.ToString() + pSeparator);
            }
            // Each value was followed by the separator, so the last one is cut off: fields 1, 2, 3
            // with "; " give "1; 2; 3". With a non-empty separator, a cell with no fields makes
            // the start index negative here and Remove throws.
            L.Remove(L.Length - pSeparator.Length, pSeparator.Length);
            return L.ToString();
        }

        /// <summary>
        /// Same conversion as ValuesAsString, with one array entry per field instead of a joined
        /// string.
        /// </summary>
        internal static string[] ValuesAsStringArray(this Cell pCell, FieldType pType) {
            int NumOfElements = pCell.Fields.Count();
            List<string> L = new List<string>();

            for (int i = 0; i < NumOfElements; i++) {
                
                if (pType == FieldType.Timer) {
                    L.Add(FormatsConverter.TimerValueToString((uint) pCell.Fields[i].Value));
                } else
                    L.Add(pCell.Fields[i].Value.ToString());
            }
            return L.ToArray();
        }
    }
}
