using System;
using System.Text;

namespace PelbenorExports
{
    class ExcelServices
    {
        /// <summary>
        /// Converts column number to letter
        /// </summary>
        /// <param name="pFromCol">column number</param>
        /// <param name="pNumOfCols">number of columns to add</param>
        /// <returns>column letter</returns>
        internal static string ComputeColumnLetter(int pFromCol, int pNumOfCols)
        {
            pNumOfCols += pFromCol;
            char cNextPositionLetter;
            int iShift;
            StringBuilder colString = new StringBuilder();
            while (pNumOfCols > 0)
            {
                iShift = pNumOfCols % 26;                              
                // A remainder of 0 stands for "Z", and subtracting 1 before the division keeps 26
                // from carrying, e.g. 52 gives "AZ".
                cNextPositionLetter = (iShift <= 0) ? 'Z' : (char)((ushort)'A' + iShift - 1);
                colString.Insert(0, cNextPositionLetter);               
                pNumOfCols = (pNumOfCols - 1) / 26;
            }
            return colString.ToString();
        }
        /// <summary>
        /// Converts column letter to number and computes it
        /// </summary>
        /// <param name="pFromCol">column letter</param>
        /// <returns>column letter</returns>
        internal static string ComputeColumnLetter(string pFromCol, int pNumOfCols)
        {
            // For "B" and 3 this gives index 2, plus 3, so the result is "E".
            int iColumn = ComputeColumnIndex(pFromCol);
            return ComputeColumnLetter(iColumn, pNumOfCols);
        }
        /// <summary>
        /// Converts column letter to number
        /// </summary>
        /// <param name="pColumn">column letter</param>
        /// <returns></returns>
        internal static int ComputeColumnIndex(string pColumn)
        {
            char[] colString = pColumn.ToUpper().ToCharArray();
            int iColumnNum = 0;
            for (int i = 0; i < colString.Length; i++)
            {
                // Each letter counts as 1 to 26 in base 26, e.g. "AB" = 1*26 + 2 = 28. Non-letter
                // characters give wrong values.
                iColumnNum += ((int)colString[i] - ('A' - 1)) * (int)Math.Pow(26, (colString.Length - 1 - i));
            }
            return iColumnNum;
        }
    }
}
