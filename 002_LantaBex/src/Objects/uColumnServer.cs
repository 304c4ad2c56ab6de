/*
 * Static helpers store a uColumn's cells as one packed byte array, SizeOfColumn bytes per row, and
 * translate between that array and lists of strings. StringValuesToByteArray encodes one row's
 * element strings for a FieldType, SmearColumnData and SetColumnData copy the results into
 * ColumnData at row * SizeOfColumn, and CellDataToStringArray reads a row's slice back into
 * strings. Floats are stored with their 16-bit halves swapped and Timer elements as 12-byte blocks
 * holding hundredths of a second at offset 2, so the private encode and decode helpers must stay
 * in step. The remaining methods describe a FieldType: its edit width, display format, label, byte
 * size and whether it is an integer or project type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VelmeVan;
using Evteria.DataTables;

namespace LantaBex.Objects {
    public class uColumnServer {

        /// <summary>
        /// Only the integer types, as decided by prvIsDataTypeRealNum, are comparable or allow a
        /// view format.
        /// </summary>
        internal static bool IsDataTypeComparable(FieldType pType) {
            return prvIsDataTypeRealNum(pType);
        }

        internal static bool IsDataTypeSupportViewFormat(FieldType pType) {
            return prvIsDataTypeRealNum(pType);
        }

        /// <summary>
        /// Repeats the format of one element, separated by "; ". Example: Byte with 3 elements
        /// gives "###; ###; ###".
        /// </summary>
        internal static string FormattingString(FieldType pType, int pNumOfElements) {
            string FormatString = FormattingString(pType);
            StringBuilder sb = new StringBuilder();

            // A pNumOfElements of 0 or less gives an empty string.
            for (int i = 0; i < pNumOfElements; i++) {
                sb.Append(FormatString);
                if (i + 1 < pNumOfElements)
                    sb.Append("; ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Encodes pElementVals and copies the result into every row from pStartRow to pStartRow +
        /// pNumOfRows - 1 at offset row * SizeOfColumn; the copy is cut to SizeOfColumn so it never
        /// spills into the next row. Bytes past a shorter encoding keep their old contents, unlike
        /// in SetColumnData.
        /// </summary>
        internal static void SmearColumnData(uColumn pColumn, List<string> pElementVals, int pStartRow, int pNumOfRows) {
            byte[] L = pColumn.ColumnData;
            int Offset = pStartRow + pColumn.SizeOfColumn;
            byte[] Temp;
            for (int i = pStartRow; i < (pStartRow + pNumOfRows); i++) {
                Offset = i * pColumn.SizeOfColumn;
                Temp = StringValuesToByteArray(pElementVals, pColumn.DataType);

                Array.Copy(Temp, 0, L, Offset, Math.Min(Temp.Length, pColumn.SizeOfColumn));
            }
            pColumn.ColumnData = L;
        }

        /// <summary>
        /// Row pStartRow + i receives the encoding of pColumnVals[i]. CellData is cleared for each
        /// row, so an encoding shorter than the row leaves zeros after it: "AB" in a String column
        /// with SizeOfColumn 8 stores 'A', 'B' and six zero bytes, which CellDataToStringArray
        /// reads back as "AB".
        /// </summary>
        internal static void SetColumnData(uColumn pColumn, List<string>[] pColumnVals, int pStartRow) {
            byte[] L = pColumn.ColumnData;
            int Offset = pStartRow + pColumn.SizeOfColumn;
            byte[] CellData = new byte[pColumn.SizeOfColumn];
            byte[] Vals;

            for (int i = 0; i < pColumnVals.Length; i++) {
                Offset = ((pStartRow + i) * pColumn.SizeOfColumn);
                Vals = StringValuesToByteArray(pColumnVals[i], pColumn.DataType);
                Array.Clear(CellData, 0, CellData.Length);
                Array.Copy(Vals, 0, CellData, 0, Math.Min(Vals.Length, CellData.Length));
                Array.Copy(CellData, 0, L, Offset, CellData.Length);
            }
            pColumn.ColumnData = L;
        }

        /// <summary>
        /// Builds the bytes for one cell from its element strings; a value that fails to parse
        /// becomes 0, since TryParse sets its output to 0 when it fails.
        /// </summary>
        internal static byte[] StringValuesToByteArray(List<string> pValues, FieldType pType) {
            List<byte> L = new List<byte>();
            byte[] Buffer = null;

            // Only the first string is used for a String column; converting to ASCII replaces
            // characters outside ASCII, by default with '?'.
            if (pType == FieldType.String) {
                byte[] Value = Encoding.Default.GetBytes(pValues[0]);
                L.AddRange(Encoding.Convert(Encoding.Default, Encoding.ASCII, Value));
            } else
                switch (pType) {
                    case FieldType.Boolean:
                        // Eight flags share each byte, element i in bit i % 8 of byte i / 8, and
                        // any value above 0 counts as set: "1", "0", "5" give the single byte
                        // 0b101 = 5, while text such as "true" fails to parse and counts as 0. A
                        // Count of 8 gives 2 bytes, the second left at 0.
                        Buffer = new byte[pValues.Count / 8 + 1];
                        byte temp = 0;
                        for (int i = 0; i < pValues.Count; i++) {
                            byte.TryParse(pValues[i], out temp);
                            if (temp > 0) {
                                temp = 1;
                                temp <<= i % 8;
                                Buffer[i / 8] |= temp;
                            }
                        }

                        L.AddRange(Buffer);
                        break;
                    case FieldType.Byte:
                        byte b = 0;
                        foreach (string v in pValues) {
                            byte.TryParse(v, out b);
                            L.Add(b);
                        }
                        break;
                    case FieldType.Float:
                        float fl = 0;
                        foreach (string v in pValues) {
                            float.TryParse(v, out fl);
                            // Each float goes in word-swapped, the order that prvBytesToFloat
                            // undoes when reading.
                            Buffer = prvFloatToBytes(fl);
                            L.AddRange(Buffer);
                        }
                        break;
                    case FieldType.Int32:
                        int ui = 0;
                        foreach (string v in pValues) {
                            int.TryParse(v, out ui);
                            // The integer types are written in BitConverter's byte order, the same
                            // order the BitConverter reads in CellDataToStringArray use.
                            Buffer = BitConverter.GetBytes(ui);
                            L.AddRange(Buffer);
                        }
                        break;
                    case FieldType.UInt32:
                        uint dw = 0;
                        foreach (string v in pValues) {
                            uint.TryParse(v, out dw);
                            Buffer = BitConverter.GetBytes(dw);
                            L.AddRange(Buffer);
                        }
                        break;
                    case FieldType.UInt16:
                        ushort ul = 0;
                        foreach (string v in pValues) {
                            ushort.TryParse(v, out ul);
                            Buffer = BitConverter.GetBytes(ul);
                            L.AddRange(Buffer);
                        }
                        break;
                    case FieldType.Int16:
                        short si = 0;
                        foreach (string v in pValues) {
                            short.TryParse(v, out si);
                            Buffer = BitConverter.GetBytes(si);
                            L.AddRange(Buffer);
                        }
                        break;
                    case FieldType.Timer:
                        foreach (string v in pValues) {
                            // Each timer string is first normalised to the full "hh:mm:ss.cc" form
                            // that prvStringTimerToBytes needs, then becomes a 12-byte block.
                            Buffer = prvStringTimerToBytes(prvValidateTimerFormat(v));
                            L.AddRange(Buffer);
                        }
                        break;
                }
            return L.ToArray();
        }

        /// <summary>
        /// A type without a case, such as any AddressOf type, gets an empty format.
        /// </summary>
        internal static string FormattingString(FieldType pType) {
            string FormatString = string.Empty;

            switch (pType) {
                case FieldType.Boolean:
                    FormatString = "#b";
                    break;
                case FieldType.Byte:
                    FormatString = "###";
                    break;
                case FieldType.String:
                    FormatString = "String";
                    break;
                case FieldType.Float:
                    FormatString = "#####.#####";
                    break;
                case FieldType.Int32:
                    FormatString = "###########";
                    break;
                case FieldType.UInt32:
                    FormatString = "###########";
                    break;
                case FieldType.UInt16:
                    FormatString = "######";
                    break;
                case FieldType.Int16:
                    FormatString = "######";
                    break;
                case FieldType.Timer:
                    FormatString = "00:00:00.00";
                    break;
            }
            return FormatString;
        }

        /// <summary>
        /// Int32 is labelled "ML" and UInt32 "DW"; a value without a case gives an empty string.
        /// </summary>
        public static string TypeAsString(FieldType pType) {
            string temp = string.Empty;

            switch (pType) {
                case FieldType.AddressOfMI:
                    temp = "Address of MI";
                    break;
                case FieldType.AddressOfML:
                    temp = "Address of ML";
                    break;
                case FieldType.AddressOfSI:
                    temp = "Address of SI";
                    break;
                case FieldType.AddressOfSL:
                    temp = "Address of SL";
                    break;
                case FieldType.AddressOfMB:
                    temp = "Address of MB";
                    break;
                case FieldType.AddressOfInput:
                    temp = "Address of I";
                    break;
                case FieldType.AddressOfOutput:
                    temp = "Address of O";
                    break;
                case FieldType.AddressOfDW:
                    temp = "Address of DW";
                    break;
                case FieldType.AddressOfSDW:
                    temp = "Address of SDW";
                    break;
                case FieldType.AddressOfXB:
                    temp = "Address of XB";
                    break;
                case FieldType.AddressOfTimer:
                    temp = "Address of T";
                    break;
                case FieldType.AddressOfXI:
                    temp = "Address of XI";
                    break;
                case FieldType.AddressOfXL:
                    temp = "Address of XL";
                    break;
                case FieldType.AddressOfXDW:
                    temp = "Address of XDW";
                    break;
                case FieldType.Boolean:
                    temp = "Boolean";
                    break;

                case FieldType.Byte:
                    temp = "Byte";
                    break;

                case FieldType.String:
                    temp = "String";
                    break;

                case FieldType.Float:
                    temp = "Float";
                    break;

                case FieldType.Int32:
                    temp = "ML";
                    break;

                case FieldType.UInt32:
                    temp = "DW";
                    break;
                case FieldType.UInt16:
                    temp = "UShort";
                    break;
                case FieldType.Int16:
                    temp = "Short";
                    break;
                case FieldType.Timer:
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
        public static int EditLength(FieldType pType) {
            // A type without a case, such as any AddressOf type, returns 0.
            int temp = 0;
            switch (pType) {
                case FieldType.Boolean:
                    temp = (byte) 1;
                    break;
                case FieldType.Byte:
                    temp = (byte) 3;
                    break;
                case FieldType.String:
                    temp = (byte) 1;
                    break;
                case FieldType.Float:
                    temp = (byte) 10;
                    break;
                case FieldType.Int32:
                    temp = (byte) 10;
                    break;
                case FieldType.UInt32:
                    temp = (byte) 10;
                    break;
                case FieldType.UInt16:
                    temp = (byte) 5;
                    break;
                case FieldType.Int16:
                    temp = (byte) 6;
                    break;
                case FieldType.Timer:
                    temp = (byte) 11;
                    break;
            }
            return temp;

        }

        /// <summary>
        /// Float is excluded, leaving the five integer types.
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
        /// Bytes per element: 12 for a Timer's block, 2 for a project type, and 0 for the value 0.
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

        /// <summary>
        /// Copies row pRowIndex's SizeOfColumn bytes from offset pRowIndex * SizeOfColumn and
        /// decodes NumberOfElements values from them, so NumberOfElements times the element size
        /// must fit within SizeOfColumn or the BitConverter reads throw.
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
            Array.Copy(pColumn.ColumnData, pRowIndex * pColumn.SizeOfColumn, temp, 0, temp.Length);

            if (pColumn.DataType == FieldType.String) {
                // A String cell ends at its first zero byte or at the end of the row; each byte
                // becomes the char with that code.
                for (int i = 0; i < pColumn.SizeOfColumn; i++) {
                    if (temp[i] == 0)
                        break;
                    c = Convert.ToChar(temp[i]);
                    sb.Append(c);
                }
                Res.Add(sb.ToString());
            } else {
                switch (pColumn.DataType) {
                    case FieldType.Boolean:
                        for (int i = 0; i < pColumn.NumberOfElements; i++)
                            Res.Add((temp[i / 8] & (byte)Math.Pow(2, i % 8)) == 0 ? "0" : "1");
                        break;
                    case FieldType.Byte:
                        for (int i = 0; i < pColumn.NumberOfElements; i++)
                            Res.Add(temp[i].ToString());
                        break;
                    case FieldType.Float:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            unsignedVal = BitConverter.ToUInt32(temp, (sizeof(uint) * i));
                            val = prvBytesToFloat(unsignedVal);
                            Res.Add(val.ToString());
                        }
                        break;
                    case FieldType.Int32:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            signedVal = BitConverter.ToInt32(temp, (sizeof(int) * i));
                            Res.Add(signedVal.ToString());
                        }
                        break;
                    case FieldType.UInt32:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            unsignedVal = BitConverter.ToUInt32(temp, (sizeof(uint) * i));
                            Res.Add(unsignedVal.ToString());
                        }
                        break;
                    case FieldType.UInt16:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            smallUnsignedVal = BitConverter.ToUInt16(temp, (sizeof(ushort) * i));
                            Res.Add(smallUnsignedVal.ToString());
                        }
                        break;
                    case FieldType.Int16:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            smallVal = BitConverter.ToInt16(temp, (sizeof(short) * i));
                            Res.Add(smallVal.ToString());
                        }
                        break;
                    case FieldType.Timer:
                        for (int i = 0; i < pColumn.NumberOfElements; i++) {
                            // Timer elements are 12 bytes apart and each value starts 2 bytes into
                            // its block, so element 1 is read at offset 14.
                            unsignedVal = BitConverter.ToUInt32(temp, ((sizeof(uint) * 3) * i) + 2);
                            Res.Add(prvTimerValueToString(unsignedVal));
                        }
                        break;
                    // Types without a decoder, such as project types, show "0" for every element.
                    default:
                        for (int i = 0; i < pColumn.NumberOfElements; i++)
                            Res.Add("0");
                        break;
                }
            }
            return Res;
        }

        /// <summary>
        /// The uint from ToUInt32 turns back into the same bytes, and undoing the word swap
        /// restores the float: stored 80 3F 00 00 becomes 00 00 80 3F, which is 1.0f on a
        /// little-endian machine.
        /// </summary>
        private static float prvBytesToFloat(uint pValue) {
            prvReverseBytes(ref pValue);
            return BitConverter.ToSingle(BitConverter.GetBytes(pValue), 0);
        }

        private static void prvReverseBytes(ref uint pValue) {
            byte[] data = BitConverter.GetBytes(pValue);
            // Swapping bytes 0/2 and 1/3 exchanges the 16-bit halves, so applying it twice gives
            // back the original value.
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
        /// Hundredths of a second split into fields: 123456 gives 0 hours, 123456 / 6000 = 20
        /// minutes, 3456 / 100 = 34 seconds and 56 hundredths, so "00:20:34.56".
        /// </summary>
        private static string prvTimerValueToString(uint pTimerValue) {
            uint centi = 0;
            uint sec = 0;
            uint min = 0;
            uint hours = 0;
            // Clamping to 35999999 keeps the output at most 99:59:59.99.
            if (pTimerValue >= 36000000)
                pTimerValue = 35999999;
            hours = pTimerValue / 360000;
            min = (pTimerValue % 360000) / 6000;
            sec = (pTimerValue % 6000) / 100;
            centi = pTimerValue % 100;
            return String.Format("{0:00}:{1:00}:{2:00}.{3:00}", hours, min, sec, centi);
        }

        /// <summary>
        /// Needs the full "hh:mm:ss.cc" form: "01:02:03.04" gives 1 * 360000 + 2 * 6000 + 3 * 100 +
        /// 4 = 372304. The last '.' is searched after the centiseconds, is not found, and so the
        /// final piece runs to the end of the string.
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
                // uint.Parse throws on an empty or non-digit piece, which is why
                // StringValuesToByteArray passes the text through prvValidateTimerFormat first.
                val = uint.Parse(pTimerStr.Substring(q, p - q));
                tempVal += (mul[i] * val);
                q = p + 1;
            }
            if (tempVal >= 36000000)
                tempVal = 35999999;
            bTimerVal = BitConverter.GetBytes(tempVal);
            // The 4-byte value sits at offset 2 of a zeroed 12-byte block, where
            // CellDataToStringArray reads it back.
            Array.Copy(bTimerVal, 0, temp, 2, bTimerVal.Length);
            return temp;
        }

        /// <summary>
        /// Fills a "00:00:00.00" mask from the right with the digits of the input. A character that
        /// is not a digit still takes up a slot, which keeps the 0 already there, while a
        /// separator in the input waits for the mask's next separator, so "1:2:3.4" and
        /// "01:02:03.04" give the same time.
        /// </summary>
        private static string prvValidateTimerFormat(string pTimerStrValue) {
            // The mask is "00:00:00.00" reversed, so filling it from index 0 writes the least
            // significant digits first; digits beyond the mask are dropped, so "123:00:00.00"
            // keeps "23" as the hours.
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
                    // An input separator leaves j where it is, holding the following digits back
                    // until the mask reaches its own separator.
                    if (val[j] != ':' && val[j] != '.')
                        j++;
                } else if (j < val.Length && (val[j] == ':' || val[j] == '.'))
                    j++;
            }
            val = newStr.ToString().ToCharArray();
            Array.Reverse(val);
            return new string(val);
        }
    }
}
