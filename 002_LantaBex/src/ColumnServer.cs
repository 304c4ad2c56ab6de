/*
 * Static helpers describe each FieldType (character width, byte size, whether it is an integer or
 * project type) and move string values into the fields of an Evteria column. SmearColumnData
 * writes one list of element values into every row of a range, while SetColumnData writes a
 * separate list per row; both convert Timer text through FormatsConverter and both skip any field
 * whose assignment throws. Reading goes the other way through CellDataToStringList, which relies
 * on the Cell extension in Extensions. The private byte and timer helpers convert between
 * word-swapped floats, hundredths-of-a-second timer values and "hh:mm:ss.cc" text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Evteria.DataTables.Columns;
using Evteria.DataTables;
using LantaBex.Objects;
using VelmeVan;

namespace LantaBex {
    public class ColumnServer {

        /// <summary>
        /// Only the integer types Byte, Int16, UInt16, Int32 and UInt32 count as comparable or as
        /// supporting a view format; Float, Boolean, String and Timer do not.
        /// </summary>
        internal static bool IsDataTypeComparable(FieldType pType) {
            return prvIsDataTypeRealNum(pType);
        }

        internal static bool IsDataTypeSupportViewFormat(FieldType pType) {
            return prvIsDataTypeRealNum(pType);
        }

        /// <summary>
        /// Writes the same pElementVals into each row from pStartRow to pStartRow + pNumOfRows - 1,
        /// element k going to the row's k-th field; for example pStartRow 4 and pNumOfRows 3 fill
        /// rows 4, 5 and 6 alike. Every row index must exist in pColumn.Cells, because only the
        /// per-field assignment sits inside the try.
        /// </summary>
        internal static void SmearColumnData(Column pColumn, List<string> pElementVals, int pStartRow, int pNumOfRows) {

            int j = 0;
            for (int i = pStartRow; i < (pStartRow + pNumOfRows); i++) {
                // Restarting j for each row is what makes every row receive the list from its
                // first element.
                j = 0;
                foreach (Field f in pColumn.Cells[i].Fields) {
                    // j is advanced inside the index expression before the list is read or the
                    // value converted, so a field that throws keeps its old value without shifting
                    // later values onto the wrong fields; a list shorter than the field count
                    // leaves the extra fields unchanged.
                    try {
                        if (pColumn.Type == FieldType.Timer) {
                            // Timer text is turned into the timer value before it is stored.
                            f.Value = FormatsConverter.TimerValueFromString(pElementVals[j++]);
                        } else
                            f.Value = pElementVals[j++];
                    } catch { }
                }
            }
        }

        /// <summary>
        /// Row pStartRow + i takes pColumnVals[i], so the array length sets how many rows are
        /// written; per field, conversion and failures behave as in SmearColumnData.
        /// </summary>
        internal static void SetColumnData(Column pColumn, List<string>[] pColumnVals, int pStartRow) {
            int j = 0;
            for (int i = 0; i < pColumnVals.Length; i++) {
                j = 0;
                foreach (Field f in pColumn.Cells[pStartRow + i].Fields) {
                    try {
                        if (pColumn.Type == FieldType.Timer)
                            f.Value = FormatsConverter.TimerValueFromString(pColumnVals[i][j++]);
                        else
                            f.Value = pColumnVals[i][j++];
                    } catch { }
                }
            }
        }

        /// <summary>
        /// Will return the basic length of the items in a cell in in "physical" characters.
        /// I.e. MI00012 has a EditLength of 5, 
        /// String items will always return one.
        /// Timer items will alsways return 11
        /// </summary>
        /// <param name="pType"> The data type of the column.</param>
        /// <returns>Match EditLength of the Data Type.</returns>
        public static int EditLength(FieldType pType) {
            // The byte casts have no effect on the result; a type outside the switch, which
            // includes every type for which IsPartOfProject is true, returns 0.
            int temp = 0;
            switch (pType) {
                case FieldType.Boolean:
                    temp = (byte)1;
                    break;
                case FieldType.Byte:
                    temp = (byte)3;
                    break;
                case FieldType.String:
                    temp = (byte)1;
                    break;
                case FieldType.Float:
                    temp = (byte)10;
                    break;
                case FieldType.Int32:
                    temp = (byte)10;
                    break;
                case FieldType.UInt32:
                    temp = (byte)10;
                    break;
                case FieldType.UInt16:
                    temp = (byte)5;
                    break;
                case FieldType.Int16:
                    temp = (byte)6;
                    break;
                case FieldType.Timer:
                    temp = (byte)11;
                    break;
            }
            return temp;

        }

        /// <summary>
        /// Float is left out, so only the five integer types return true.
        /// </summary>
        private static bool prvIsDataTypeRealNum(FieldType pType) {
            bool temp = false;
            switch (pType) {
                case FieldType.Byte:
                case FieldType.Int32:
                case FieldType.Int16:
                case FieldType.UInt32:
                case FieldType.UInt16:
                    temp = true;
                    break;
                default:
                    temp = false;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Only the value 0 and the nine basic types return false; every other FieldType value
        /// counts as part of the project.
        /// </summary>
        internal static bool IsPartOfProject(FieldType pType) {
            bool temp = true;
            switch (pType) {
                case 0:
                case FieldType.Boolean:
                case FieldType.Byte:
                case FieldType.String:
                case FieldType.Float:
                case FieldType.Int32:
                case FieldType.UInt32:
                case FieldType.UInt16:
                case FieldType.Int16:
                case FieldType.Timer:
                    temp = false;
                    break;
                default:
                    temp = true;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Gives the bytes one element takes: Timer needs 12 because prvStringTimerToBytes stores
        /// its value at offset 2 of a 12-byte block, project types take 2, and the value 0, the
        /// only other case reaching default, gives 0.
        /// </summary>
        public static int SizeOfDataType(FieldType pType) {
            int temp = 0;

            switch (pType) {
                case FieldType.Boolean:
                case FieldType.Byte:
                    temp = 1;
                    break;

                case FieldType.String:
                    temp = 1;
                    break;
                case FieldType.Float:
                    temp = 4;
                    break;
                case FieldType.Int32:
                case FieldType.UInt32:
                    temp = 4;
                    break;
                case FieldType.Int16:
                case FieldType.UInt16:
                    temp = 2;
                    break;
                case FieldType.Timer:
                    temp = 12;
                    break;
                default:
                    temp = 0;
                    if (IsPartOfProject(pType))
                        temp = 2;
                    break;
            }
            return temp;
        }

        public static List<string> CellDataToStringList(int pRowIndex, Column pColumn) {
            List<string> Res = new List<string>();
            // The cell at pRowIndex yields one string per field, with Timer values formatted as
            // time text.
            Res.AddRange(pColumn.Cells[pRowIndex].ValuesAsStringArray(pColumn.Type));
            return Res;
        }

        /// <summary>
        /// Inverse of prvFloatToBytes: the two 16-bit halves of the word are swapped back before
        /// the bits are read as a float.
        /// </summary>
        private static float prvBytesToFloat(uint pValue) {
            prvReverseBytes(ref pValue);
            return BitConverter.ToSingle(BitConverter.GetBytes(pValue), 0);
        }

        private static void prvReverseBytes(ref uint pValue) {
            byte[] data = BitConverter.GetBytes(pValue);
            // Swapping bytes 0/2 and 1/3 exchanges the two 16-bit halves while keeping the byte
            // order inside each half, so [a, b, c, d] becomes [c, d, a, b] and doing it twice
            // restores the value.
            GlobalUtils.Swap(ref data[0], ref data[2]);
            GlobalUtils.Swap(ref data[1], ref  data[3]);
            pValue = BitConverter.ToUInt32(data, 0);
        }

        private static byte[] prvFloatToBytes(float pValue) {
            // On a little-endian machine 1.0f gives 00 00 80 3F here and 80 3F 00 00 after the
            // swaps.
            byte[] temp = BitConverter.GetBytes(pValue);
            GlobalUtils.Swap(ref temp[0], ref temp[2]);
            GlobalUtils.Swap(ref temp[1], ref temp[3]);
            return temp;
        }

        /// <summary>
        /// pTimerValue counts hundredths of a second: 360000 per hour, 6000 per minute, 100 per
        /// second. Example: 366123 gives 1 hour, 6123 / 6000 = 1 minute, 123 / 100 = 1 second and
        /// 23 hundredths, so "01:01:01.23".
        /// </summary>
        private static string prvTimerValueToString(uint pTimerValue) {
            uint centi = 0;
            uint sec = 0;
            uint min = 0;
            uint hours = 0;
            // Values are clamped to 35999999, which prints as 99:59:59.99, keeping the hour part
            // to two digits.
            if (pTimerValue >= 36000000)
                pTimerValue = 35999999;
            hours = pTimerValue / 360000;
            min = (pTimerValue % 360000) / 6000;
            sec = (pTimerValue % 6000) / 100;
            centi = pTimerValue % 100;
            return String.Format("{0:00}:{1:00}:{2:00}.{3:00}", hours, min, sec, centi);
        }

        /// <summary>
        /// Expects the full "hh:mm:ss.cc" form that prvValidateTimerFormat produces: for
        /// "01:02:03.04" the pieces 1, 2, 3 and 4 weigh 360000, 6000, 100 and 1, giving 372304. The
        /// fourth separator '.' is not found after the centiseconds, so the last piece runs to the
        /// end of the string.
        /// </summary>
        private static byte[] prvStringTimerToBytes(string pTimerStr) {
            byte[] temp = new byte[12];
            uint tempVal = 0;
            uint val = 0;
            int p = 0, q = 0;
            uint[] mul = new uint[] { 360000, 6000, 100, 1 };
            char[] sep = { ':', ':', '.', '.' };
            byte[] bTimerVal;

            for (int i = 0; i < sep.Length; i++) {
                p = pTimerStr.IndexOf(sep[i], q);
                if (p < 0)
                    p = pTimerStr.Length;
                // uint.Parse throws on an empty or non-digit piece, and a string missing
                // separators can make IndexOf start past its end and throw.
                val = uint.Parse(pTimerStr.Substring(q, p - q));
                tempVal += (mul[i] * val);
                q = p + 1;
            }
            if (tempVal >= 36000000)
                tempVal = 35999999;
            bTimerVal = BitConverter.GetBytes(tempVal);
            // The 4-byte value goes in at offset 2 of a zeroed 12-byte block, the layout
            // SizeOfDataType counts for a Timer element.
            Array.Copy(bTimerVal, 0, temp, 2, bTimerVal.Length);
            return temp;
        }

        /// <summary>
        /// Writes input digits from the right into the reversed mask "00.00:00:00"; every input
        /// character, digit or not, takes one digit slot, and slots left over keep 0. Example:
        /// "1234" fills four slots and gives "00:00:12.34".
        /// </summary>
        private static string prvValidateTimerFormat(string pTimerStrValue) {
            StringBuilder newStr = new StringBuilder("00.00:00:00");
            char[] val = pTimerStrValue.ToCharArray();
            Array.Reverse(val);
            int j = 0;
            for (int i = 0; i < newStr.Length; i++) {
                if (newStr[i] == '0') {
                    if (j == val.Length)
                        break;
                    if (val[j] <= '9' && val[j] >= '0')
                        newStr[i] = val[j];
                    j++;
                }
            }
            val = newStr.ToString().ToCharArray();
            Array.Reverse(val);
            return new string(val);
        }

    }
}
