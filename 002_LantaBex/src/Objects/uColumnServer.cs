using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelmeVan;

namespace LantaBex.Objects {
    /// <summary>
    /// Converts column data held as a flat byte array, one block of SizeOfColumn bytes per row, to
    /// and from text.
    /// </summary>
    public class uColumnServer {

        /// <summary>
        /// Only the integer types count as comparable; float, timer, flags and string do not.
        /// </summary>
        internal static bool IsDataTypeComparable(enFieldTypes pType) {
            return prvIsDataTypeRealNum(pType);
        }

        internal static bool IsDataTypeSupportViewFormat(enFieldTypes pType) {
            return prvIsDataTypeRealNum(pType);
        }

        /// <summary>
        /// Repeats the format of one element, separated by "; ". Example: eFT_Byte with 3 elements
        /// gives "###; ###; ###".
        /// </summary>
        internal static string FormattingString(enFieldTypes pType, int pNumOfElements) {
            string FormatString = FormattingString(pType);
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < pNumOfElements; i++) {
                sb.Append(FormatString);
                if (i + 1 < pNumOfElements)
                    sb.Append("; ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the same values into each row from pStartRow for pNumOfRows rows. Row i starts at
        /// byte i * SizeOfColumn; the first value given to Offset is replaced in the loop.
        /// </summary>
        internal static void SmearColumnData(uColumn pColumn, List<string> pElementVals, int pStartRow, int pNumOfRows) {
            byte[] L = pColumn.ColumnData;
            int Offset = pStartRow + pColumn.SizeOfColumn;
            byte[] Temp;
            for (int i = pStartRow; i < (pStartRow + pNumOfRows); i++) {
                Offset = i * pColumn.SizeOfColumn;
                // The bytes do not change between rows, yet they are built again for each row.
                Temp = StringValuesToByteArray(pElementVals, pColumn.DataType);

                // Copies only as many bytes as were built, so any bytes left in the row keep their
                // old values.
                Array.Copy(Temp, 0, L, Offset, Temp.Length);
            }
            pColumn.ColumnData = L;
        }

        /// <summary>
        /// Writes one list of values per row, starting at pStartRow. Each row is cleared to zeros
        /// first, so short input leaves trailing zeros.
        /// </summary>
        internal static void SetColumnData(uColumn pColumn, List<string>[] pColumnVals, int pStartRow) {
            byte[] L = pColumn.ColumnData;
            int Offset = pStartRow + pColumn.SizeOfColumn;
            byte[] CellData = new byte[pColumn.SizeOfColumn];
            byte[] Vals;

            for (int i = 0; i < pColumnVals.Length; i++) {
                Offset = ((pStartRow + i) * pColumn.SizeOfColumn);
                Vals = StringValuesToByteArray(pColumnVals[i], pColumn.DataType);
                // Clearing CellData stops bytes from the previous row carrying over into a shorter
                // row.
                Array.Clear(CellData, 0, CellData.Length);
                Array.Copy(Vals, 0, CellData, 0, Vals.Length);
                Array.Copy(CellData, 0, L, Offset, CellData.Length);
            }
            pColumn.ColumnData = L;
        }

        /// <summary>
        /// Packs text values into the column's byte layout. Values that fail to parse become 0, and
        /// types not listed give an empty array.
        /// </summary>
        internal static byte[] StringValuesToByteArray(List<string> pValues, enFieldTypes pType) {
            List<byte> L = new List<byte>();
            byte[] Buffer = null;

            if (pType == enFieldTypes.eFT_String) {
                // Only the first value is used for a string; characters outside ASCII become the
                // ASCII replacement character.
                byte[] Value = Encoding.Default.GetBytes(pValues[0]);
                L.AddRange(Encoding.Convert(Encoding.Default, Encoding.ASCII, Value));
            } else
                switch (pType) {
                    case enFieldTypes.eFT_Flags:
                        // One bit per flag, LSB first. Example: 10 flags use 10/8+1 = 2 bytes, and
                        // flag 9 is bit 1 of byte 1.
                        Buffer = new byte[pValues.Count / 8 + 1];
                        byte temp = 0;
                        for (int i = 0; i < pValues.Count; i++) {
                            // A flag is set by any value above 0; text that does not parse counts
                            // as 0.
                            byte.TryParse(pValues[i], out temp);
                            if (temp > 0) {
                                temp = 1;
                                temp <<= i % 8;
                                Buffer[i / 8] |= temp;
                            }
                        }

                        L.AddRange(Buffer);
                        break;
                    case enFieldTypes.eFT_Byte:
                        byte b = 0;
                        foreach (string v in pValues) {
                            byte.TryParse(v, out b);
                            L.Add(b);
                        }
                        break;
                    case enFieldTypes.eFT_Float:
                        float fl = 0;
                        foreach (string v in pValues) {
                            float.TryParse(v, out fl);
                            // Floats are stored with the 16-bit halves swapped;
                            // CellDataToStringArray swaps them back the same way when reading.
                            Buffer = prvFloatToBytes(fl);
                            L.AddRange(Buffer);
                        }
                        break;
                    case enFieldTypes.eFT_Long:
                        int ui = 0;
                        foreach (string v in pValues) {
                            int.TryParse(v, out ui);
                            Buffer = BitConverter.GetBytes(ui);
                            L.AddRange(Buffer);
                        }
                        break;
                    case enFieldTypes.eFT_DW:
                        uint dw = 0;
                        foreach (string v in pValues) {
                            uint.TryParse(v, out dw);
                            Buffer = BitConverter.GetBytes(dw);
                            L.AddRange(Buffer);
                        }
                        break;
                    case enFieldTypes.eFT_Unsigned_Integer:
                        ushort ul = 0;
                        foreach (string v in pValues) {
                            ushort.TryParse(v, out ul);
                            Buffer = BitConverter.GetBytes(ul);
                            L.AddRange(Buffer);
                        }
                        break;
                    case enFieldTypes.eFT_Integer:
                        short si = 0;
                        foreach (string v in pValues) {
                            short.TryParse(v, out si);
                            Buffer = BitConverter.GetBytes(si);
                            L.AddRange(Buffer);
                        }
                        break;
                    case enFieldTypes.eFT_Timer:
                        foreach (string v in pValues) {
                            // A timer takes 12 bytes, with the value in bytes 2 to 5; the text is
                            // first padded out to the HH:MM:SS.CC shape.
                            Buffer = prvStringTimerToBytes(prvValidateTimerFormat(v));
                            L.AddRange(Buffer);
                        }
                        break;
                }
            return L.ToArray();
        }

        /// <summary>
        /// Display mask for one element; any type not listed gives an empty string.
        /// </summary>
        internal static string FormattingString(enFieldTypes pType) {
            string FormatString = string.Empty;

            switch (pType) {
                case enFieldTypes.eFT_Flags:
                    FormatString = "#b";
                    break;
                case enFieldTypes.eFT_Byte:
                    FormatString = "###";
                    break;
                case enFieldTypes.eFT_String:
                    FormatString = "String";
                    break;
                case enFieldTypes.eFT_Float:
                    FormatString = "#####.#####";
                    break;
                case enFieldTypes.eFT_Long:
                    FormatString = "###########";
                    break;
                case enFieldTypes.eFT_DW:
                    FormatString = "###########";
                    break;
                case enFieldTypes.eFT_Unsigned_Integer:
                    FormatString = "######";
                    break;
                case enFieldTypes.eFT_Integer:
                    FormatString = "######";
                    break;
                case enFieldTypes.eFT_Timer:
                    FormatString = "00:00:00.00";
                    break;
            }
            return FormatString;
        }

        /// <summary>
        /// User-facing label of a data type; any type not listed gives an empty string.
        /// </summary>
        public static string TypeAsString(enFieldTypes pType) {
            string temp = string.Empty;

            switch (pType) {
                case enFieldTypes.eFT_AddrOfMI:
                    temp = "Address of MI";
                    break;
                case enFieldTypes.eFT_AddrOfML:
                    temp = "Address of ML";
                    break;
                case enFieldTypes.eFT_AddrOfSI:
                    temp = "Address of SI";
                    break;
                case enFieldTypes.eFT_AddrOfSL:
                    temp = "Address of SL";
                    break;
                case enFieldTypes.eFT_AddrOfMB:
                    temp = "Address of MB";
                    break;
                case enFieldTypes.eFT_AddrOfInput:
                    temp = "Address of I";
                    break;
                case enFieldTypes.eFT_AddrOfOutput:
                    temp = "Address of O";
                    break;
                case enFieldTypes.eFT_AddrOfDW:
                    temp = "Address of DW";
                    break;
                case enFieldTypes.eFT_AddrOfSDW:
                    temp = "Address of SDW";
                    break;
                case enFieldTypes.eFT_AddrOfXB:
                    temp = "Address of XB";
                    break;
                case enFieldTypes.eFT_AddrOfTimer:
                    temp = "Address of T";
                    break;
                case enFieldTypes.eFT_AddrOfXI:
                    temp = "Address of XI";
                    break;
                case enFieldTypes.eFT_AddrOfXL:
                    temp = "Address of XL";
                    break;
                case enFieldTypes.eFT_AddrOfXDW:
                    temp = "Address of XDW";
                    break;
                case enFieldTypes.eFT_Flags:
                    temp = "Boolean";
                    break;

                case enFieldTypes.eFT_Byte:
                    temp = "Byte";
                    break;

                case enFieldTypes.eFT_String:
                    temp = "String";
                    break;

                case enFieldTypes.eFT_Float:
                    temp = "Float";
                    break;

                case enFieldTypes.eFT_Long:
                    temp = "ML";
                    break;

                case enFieldTypes.eFT_DW:
                    temp = "DW";
                    break;
                case enFieldTypes.eFT_Unsigned_Integer:
                    temp = "UShort";
                    break;
                case enFieldTypes.eFT_Integer:
                    temp = "Short";
                    break;
                case enFieldTypes.eFT_Timer:
                    temp = "Timer";
                    break;
            }
            return temp;
        }
        /// <summary>
        /// Will return the basic length of the items in a cell in in "physical" characters.
        /// I.e. MI00012 has a EditLength of 5, 
        /// String items will always return one.
        /// Timer items will alsways return 11
        /// </summary>
        /// <param name="pType"> The data type of the column.</param>
        /// <returns>Match EditLength of the Data Type.</returns>
        public static int EditLength(enFieldTypes pType) {
            // Types not listed, such as the address types, give 0.
            int temp = 0;
            switch (pType) {
                case enFieldTypes.eFT_Flags:
                    temp = (byte) 1;
                    break;
                case enFieldTypes.eFT_Byte:
                    temp = (byte) 3;
                    break;
                case enFieldTypes.eFT_String:
                    temp = (byte) 1;
                    break;
                case enFieldTypes.eFT_Float:
                    temp = (byte) 10;
                    break;
                case enFieldTypes.eFT_Long:
                    temp = (byte) 10;
                    break;
                case enFieldTypes.eFT_DW:
                    temp = (byte) 10;
                    break;
                case enFieldTypes.eFT_Unsigned_Integer:
                    temp = (byte) 5;
                    break;
                case enFieldTypes.eFT_Integer:
                    temp = (byte) 6;
                    break;
                case enFieldTypes.eFT_Timer:
                    temp = (byte) 11;
                    break;
            }
            return temp;

        }

        private static bool prvIsDataTypeRealNum(enFieldTypes pType) {
            bool temp = false;
            switch (pType) {
                case enFieldTypes.eFT_Byte:
                case enFieldTypes.eFT_Long:
                case enFieldTypes.eFT_Integer:
                case enFieldTypes.eFT_DW:
                case enFieldTypes.eFT_Unsigned_Integer:
                    temp = true;
                    break;
                default:
                    temp = false;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// True for every type except 0 and the nine plain value types, so the address types count
        /// as part of the project.
        /// </summary>
        internal static bool IsPartOfProject(enFieldTypes pType) {
            bool temp = true;
            switch (pType) {
                case 0:
                case enFieldTypes.eFT_Flags:
                case enFieldTypes.eFT_Byte:
                case enFieldTypes.eFT_String:
                case enFieldTypes.eFT_Float:
                case enFieldTypes.eFT_Long:
                case enFieldTypes.eFT_DW:
                case enFieldTypes.eFT_Unsigned_Integer:
                case enFieldTypes.eFT_Integer:
                case enFieldTypes.eFT_Timer:
                    temp = false;
                    break;
                default:
                    temp = true;
                    break;
            }
            return temp;
        }

        /// <summary>
        /// Bytes per element. Address types take 2, and types not listed that are not part of the
        /// project take 0. A timer takes 12 even though only 4 of those bytes hold its value.
        /// </summary>
        public static int SizeOfDataType(enFieldTypes pType) {
            int temp = 0;

            switch (pType) {
                case enFieldTypes.eFT_Flags:
                case enFieldTypes.eFT_Byte:
                    temp = 1;
                    break;

                case enFieldTypes.eFT_String:
                    temp = 1;
                    break;
                case enFieldTypes.eFT_Float:
                    temp = 4;
                    break;
                case enFieldTypes.eFT_Long:
                case enFieldTypes.eFT_DW:
                    temp = 4;
                    break;
                case enFieldTypes.eFT_Integer:
                case enFieldTypes.eFT_Unsigned_Integer:
                    temp = 2;
                    break;
                case enFieldTypes.eFT_Timer:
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

        /// <summary>
        /// Decodes one row back into text, one string per element. A string reads up to its first
        /// zero byte or SizeOfColumn bytes, whichever comes first.
        /// </summary>
        public static List<string> CellDataToStringArray(int pRowIndex, uColumn pColumn) {
            char c = '\0';
            StringBuilder sb = new StringBuilder();
            List<string> Res = new List<string>();
            float val = 0;
            int signedVal = 0;
            uint unsignedVal = 0;
            ushort smallUnsignedVal = 0;
            short smallVal = 0;
            byte[] temp = new byte[pColumn.SizeOfColumn];
            // The row must lie within ColumnData, at bytes pRowIndex * SizeOfColumn onward.
            Array.Copy(pColumn.ColumnData, pRowIndex * pColumn.SizeOfColumn, temp, 0, temp.Length);

            if (pColumn.DataType == enFieldTypes.eFT_String) {
                for (int i = 0; i < pColumn.SizeOfColumn; i++) {
                    if (temp[i] == 0)
                        break;
                    c = Convert.ToChar(temp[i]);
                    sb.Append(c);
                }
                Res.Add(sb.ToString());
            } else {
                switch (pColumn.DataType) {
                    case enFieldTypes.eFT_Flags:
                        for (int i = 0; i < pColumn.NumberOfElements; i++)
                            Res.Add((temp[i / 8] & (byte)Math.Pow(2, i % 8)) == 0 ? "0" : "1");
                        break;
                    case enFieldTypes.eFT_Byte:
                        for (int i = 0; i < pColumn.NumberOfElements; i++)
                            Res.Add(temp[i].ToString());
                        break;
                    case enFieldTypes.eFT_Float:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            unsignedVal = BitConverter.ToUInt32(temp, (sizeof(uint) * i));
                            val = prvBytesToFloat(unsignedVal);
                            Res.Add(val.ToString());
                        }
                        break;
                    case enFieldTypes.eFT_Long:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            signedVal = BitConverter.ToInt32(temp, (sizeof(int) * i));
                            Res.Add(signedVal.ToString());
                        }
                        break;
                    case enFieldTypes.eFT_DW:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            unsignedVal = BitConverter.ToUInt32(temp, (sizeof(uint) * i));
                            Res.Add(unsignedVal.ToString());
                        }
                        break;
                    case enFieldTypes.eFT_Unsigned_Integer:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            smallUnsignedVal = BitConverter.ToUInt16(temp, (sizeof(ushort) * i));
                            Res.Add(smallUnsignedVal.ToString());
                        }
                        break;
                    case enFieldTypes.eFT_Integer:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            smallVal = BitConverter.ToInt16(temp, (sizeof(short) * i));
                            Res.Add(smallVal.ToString());
                        }
                        break;
                    case enFieldTypes.eFT_Timer:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            // Each timer takes 12 bytes and its value starts at offset 2. Example:
                            // element 1 is read from bytes 14 to 17.
                            unsignedVal = BitConverter.ToUInt32(temp, ((sizeof(uint) * 3) * i) + 2);
                            Res.Add(prvTimerValueToString(unsignedVal));
                        }
                        break;
                    default:
                        for (int i = 0; i < pColumn.NumberOfElements; i++)
                            Res.Add("0");
                        break;
                }
            }
            return Res;
        }

        /// <summary>
        /// Swaps the 16-bit halves before reinterpreting the bits, the reverse of prvFloatToBytes.
        /// </summary>
        private static float prvBytesToFloat(uint pValue) {
            prvReverseBytes(ref pValue);
            return BitConverter.ToSingle(BitConverter.GetBytes(pValue), 0);
        }

        private static void prvReverseBytes(ref uint pValue) {
            byte[] data = BitConverter.GetBytes(pValue);
            GlobalUtils.Swap(ref data[0], ref data[2]);
            GlobalUtils.Swap(ref data[1], ref  data[3]);
            pValue = BitConverter.ToUInt32(data, 0);
        }

        private static byte[] prvFloatToBytes(float pValue) {
            byte[] temp = BitConverter.GetBytes(pValue);
            GlobalUtils.Swap(ref temp[0], ref temp[2]);
            GlobalUtils.Swap(ref temp[1], ref temp[3]);
            return temp;
        }

        /// <summary>
        /// The value is in hundredths of a second, capped at 99:59:59.99. Example: 366150 gives
        /// "01:01:01.50".
        /// </summary>
        private static string prvTimerValueToString(uint pTimerValue) {
            uint centi = 0;
            uint sec = 0;
            uint min = 0;
            uint hours = 0;
            if (pTimerValue >= 36000000)
                pTimerValue = 35999999;
            hours = pTimerValue / 360000;
            min = (pTimerValue % 360000) / 6000;
            sec = (pTimerValue % 6000) / 100;
            centi = pTimerValue % 100;
            return String.Format("{0:00}:{1:00}:{2:00}.{3:00}", hours, min, sec, centi);
        }

        /// <summary>
        /// Parses "HH:MM:SS.CC" into hundredths of a second. Each part ends at its separator or at
        /// the end of the text, and a part that is empty or not a number makes uint.Parse throw.
        /// </summary>
        private static byte[] prvStringTimerToBytes(string pTimerStr) {
            byte[] temp = new byte[12];
            uint tempVal = 0;
            uint val = 0;
            int p = 0, q = 0;
            uint[] mul = new uint[] { 360000, 6000, 100, 1 };
            // The fourth separator is not found after the last dot, so the centiseconds run to the
            // end of the text.
            char[] sep = { ':', ':', '.', '.' };
            byte[] bTimerVal;

            for (int i = 0; i < sep.Length; i++) {
                p = pTimerStr.IndexOf(sep[i], q);
                if (p < 0)
                    p = pTimerStr.Length;
                val = uint.Parse(pTimerStr.Substring(q, p - q));
                tempVal += (mul[i] * val);
                q = p + 1;
            }
            if (tempVal >= 36000000)
                tempVal = 35999999;
            bTimerVal = BitConverter.GetBytes(tempVal);
            Array.Copy(bTimerVal, 0, temp, 2, bTimerVal.Length);
            return temp;
        }

        /// <summary>
        /// Fills a "00:00:00.00" mask from the right with the digits of the input. A character that
        /// is not a digit still takes up a slot, which keeps the 0 already there, and the
        /// separators in the input are skipped the same way.
        /// </summary>
        private static string prvValidateTimerFormat(string pTimerStrValue) {
            // The mask is written reversed so it can be filled from its start while the input is
            // read from its end.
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
