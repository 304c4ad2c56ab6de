/*
 * Decodes one fixed-length binary alarm record into fields, and turns its packed time stamps into
 * text and DateTime values. A caller first passes the raw bytes to RestoreFromBinary, then reads
 * the properties. The name and time properties decode from the stored bytes again on every get. A
 * small comparer class in the same file matches name and CRC entries by their CRC alone.
 */
using System;
using System.Collections.Generic;
using VelmeVan;

namespace BelraRex.Objects
{
    public class clsAlarm
    {
        /// <summary>
        /// Size in bytes of one alarm record. It is exposed through BinaryDataLength so callers can
        /// size a record.
        /// </summary>
        private const int ALARM_BIN_LENTGH = 320;
        private const int CURR_SD_VERSION = 2;
        private const int HISTORY_VERSION = 2;

        /// <summary>
        /// RestoreFromBinary fills these fields. HistoryVer, GroupID, GroupPriority and Valid each
        /// come from one byte, so they range from 0 to 255. AlarmID and both index fields come from
        /// two-byte signed integers read by BitConverter in machine byte order, so they range from
        /// -32768 to 32767.
        /// </summary>
        private int _historyVer, _groupID, _alarmID, _priority, _Valid, _alarmSSIndex, _groupSSIndex;

        /// <summary>
        /// Each time stamp is eight bytes. The converters read bytes 0, 1 and 2 as second, minute
        /// and hour, bytes 4 and 5 as month and day, and byte 6 as the year past 2000. Bytes 3 and
        /// 7 are not read.
        /// </summary>
        private byte[] _binTimeStartAlarm = new byte[8];
        private byte[] _binTimeAckAlarm = new byte[8];
        private byte[] _binTimeResetAlarm = new byte[8];
        private byte[] _binTimeAlarmOff = new byte[8];
        private byte[] _spare2 = new byte[22];
        /// <summary>
        /// These three text buffers receive zero-terminated bytes from RestoreFromBinary. Each
        /// holds 128 bytes, so a string that is longer than that with its terminator makes
        /// Array.Copy throw.
        /// </summary>
        private byte[] _alarmName = new byte[128];
        private byte[] _groupName = new byte[128];
        private byte[] _proprityStr = new byte[128];

        #region -- Properties ------------------------------------------------------------------
        public int HistoryVer
        {
            get { return _historyVer; }
            set { _historyVer = value; }
        }

        public int GroupID
        {
            get { return _groupID; }
            set { _groupID = value; }
        }

        public int AlarmID
        {
            get { return _alarmID; }
            set { _alarmID = value; }
        }

        public int GroupPriority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        public string PriorityAsString
        {
            get { return clsByteArrSrv.ByteArrToString(_proprityStr, 0, 128, true); }
        }

        public int Valid
        {
            get { return _Valid; }
            set { _Valid = value; }
        }

        public int AlarmSSIndex
        {
            get { return _alarmSSIndex; }
            set { _alarmSSIndex = value; }
        }

        public int GroupSSIndex
        {
            get { return _groupSSIndex; }
            set { _groupSSIndex = value; }
        }

        /// <summary>
        /// The getter hands out the live array that RestoreFromBinary copies into. An array set
        /// here must therefore hold at least eight bytes, or the next restore throws.
        /// </summary>
        public byte[] BinTimeStartAlarm
        {
            get { return _binTimeStartAlarm; }
            set { _binTimeStartAlarm = value; }
        }

        public byte[] BinTimeAckAlarm
        {
            get { return _binTimeAckAlarm; }
            set { _binTimeAckAlarm = value; }
        }

        public byte[] BinTimeResetAlarm
        {
            get { return _binTimeResetAlarm; }
            set { _binTimeResetAlarm = value; }
        }

        public byte[] BinTimeAlarmOff
        {
            get { return _binTimeAlarmOff; }
            set { _binTimeAlarmOff = value; }
        }

        public string AlarmName
        {
            get { return clsByteArrSrv.ByteArrToString(_alarmName, 0, 128, true); }
        }

        public string TimeStartAsString
        {
            get { return prvConvertTimeByteArrayToString(_binTimeStartAlarm); }
        }

        /// <summary>
        /// Every read decodes the bytes again. A byte whose hex digits are not all decimal, such as
        /// 0x1A, makes int.Parse throw FormatException.
        /// </summary>
        public DateTime TimeStart
        {
            get { return convertTimeByteArrayToDateTime(_binTimeStartAlarm); }
        }

        public string TimeAckAsString
        {
            get { return prvConvertTimeByteArrayToString(_binTimeAckAlarm); }
        }

        public DateTime TimeAck
        {
            get { return convertTimeByteArrayToDateTime(_binTimeAckAlarm); }
        }

        public string TimeResetAsString
        {
            get { return prvConvertTimeByteArrayToString(_binTimeResetAlarm); }
        }

        public DateTime TimeReset
        {
            get { return convertTimeByteArrayToDateTime(_binTimeResetAlarm); }
        }

        public string TimeOffAsString
        {
            get { return prvConvertTimeByteArrayToString(_binTimeAlarmOff); }
        }

        public DateTime TimeOff
        {
            get { return convertTimeByteArrayToDateTime(_binTimeAlarmOff); }
        }

        public string GroupName
        {
            get { return clsByteArrSrv.ByteArrToString(_groupName, 0, 128, true); }
        }

        public static int BinaryDataLength
        {
            get { return ALARM_BIN_LENTGH; }
        }
        #endregion

        /// <summary>
        /// Fixed header layout: offset 0 is the version, 1 the group ID, 2–3 the alarm ID, 4 the
        /// priority, 5 Valid, 6–7 and 8–9 the two indexes, 10–41 the four time stamps and 42–63
        /// spare bytes. Three zero-terminated strings follow from offset 64: alarm name, group
        /// name, then priority text.
        /// </summary>
        public void RestoreFromBinary(byte[] pAlarmBinData)
        {
            int SourceIndex = 0;
            HistoryVer = pAlarmBinData[SourceIndex];
            SourceIndex++;
            GroupID = pAlarmBinData[SourceIndex];
            SourceIndex++;
            AlarmID = BitConverter.ToInt16(pAlarmBinData, SourceIndex);
            SourceIndex = SourceIndex + 2;
            GroupPriority = pAlarmBinData[SourceIndex];
            SourceIndex++;
            Valid = pAlarmBinData[SourceIndex];
            SourceIndex++;
            AlarmSSIndex = BitConverter.ToInt16(pAlarmBinData, SourceIndex);
            SourceIndex = SourceIndex + 2;
            GroupSSIndex = BitConverter.ToInt16(pAlarmBinData, SourceIndex);
            SourceIndex = SourceIndex + 2;

            Array.Copy(pAlarmBinData, SourceIndex, _binTimeStartAlarm, 0, 8);
            SourceIndex = SourceIndex + 8;
            Array.Copy(pAlarmBinData, SourceIndex, _binTimeAckAlarm, 0, 8);
            SourceIndex = SourceIndex + 8;
            Array.Copy(pAlarmBinData, SourceIndex, _binTimeResetAlarm, 0, 8);
            SourceIndex = SourceIndex + 8;
            Array.Copy(pAlarmBinData, SourceIndex, _binTimeAlarmOff, 0, 8);
            SourceIndex = SourceIndex + 8;

            // After this step SourceIndex is 64, the start of the variable-length strings.
            SourceIndex = SourceIndex + 22; //skip spare2 filed

            int nameLength = 0;
            // The scan stops at the first zero byte, so each string must be terminated inside the
            // array. Otherwise the index runs past the end and throws IndexOutOfRangeException.
            while (pAlarmBinData[SourceIndex + nameLength] != 0)
            {
                nameLength++;
            }

            //copy _alarmName
            if (nameLength > 0)
            {
                // The copy includes the terminator. An empty string copies nothing and leaves the
                // buffer with whatever it held before, which on a new instance is all zeros.
                Array.Copy(pAlarmBinData, SourceIndex, _alarmName, 0, nameLength + 1);
            }
            //move SourceIndex for one element forward
            SourceIndex = SourceIndex + nameLength + 1;
            nameLength = 0;

            //measure group name length in source binary array
            while (pAlarmBinData[SourceIndex + nameLength] != 0)
            {
                nameLength++;
            }

            // copy _groupName
            if (nameLength > 0)
            {
                // The group name starts right after the alarm name's terminator. With an empty
                // alarm name it starts one byte after offset 64.
                Array.Copy(pAlarmBinData, SourceIndex, _groupName, 0, nameLength + 1);
            }
            //move SourceIndex for one element forward
            SourceIndex = SourceIndex + nameLength + 1;
            nameLength = 0;

            while (pAlarmBinData[SourceIndex + nameLength] != 0)
            {
                nameLength++;
            }

            // Copy priority string
            if (nameLength > 0)
            {
                Array.Copy(pAlarmBinData, SourceIndex, _proprityStr, 0, nameLength + 1);

                SourceIndex = SourceIndex + nameLength + 1;

                nameLength = 0;
            }

        }// RestoreFromBinary(byte[] pAlarmBinData)

        private string prvConvertTimeByteArrayToString(byte[] p_binTime)
        {
            string strSec, strMin, strHour, strDay, strMonth, strYear;
            // Each byte is printed as two hex digits and kept as text, so 0x45 becomes "45"
            // seconds. The digits are therefore treated as decimal.
            strSec = string.Format("{0:X2}", p_binTime[0]);
            strMin = string.Format("{0:X2}", p_binTime[1]);
            strHour = string.Format("{0:X2}", p_binTime[2]);
            strMonth = string.Format("{0:X2}", p_binTime[4]);
            strDay = string.Format("{0:X2}", p_binTime[5]);


            int intYear = new int();
            // The year byte is formatted without padding and then parsed. For example, 0x07 gives
            // "7", which becomes 7 and is added to 2000.
            intYear = Int32.Parse(p_binTime[6].ToString("X"));
            intYear = 2000 + intYear;

            strYear = intYear.ToString();

            // A zero month or day is replaced with "01" so the text names a real date. The result
            // is in month/day/year order, the same order the DataTable fill splits on '/'.
            if (strMonth == "00")
            {
                strMonth = "01";
            }

            if (strDay == "00")
            {
                strDay = "01";
            }

            return strMonth + "/" + strDay + "/" + strYear + " " + strHour + ":" + strMin + ":" + strSec;
        }

        private DateTime convertTimeByteArrayToDateTime(byte[] p_binTime)
        {
            // This is the same digit decoding as the string form, parsed to integers: 0x30 gives
            // "30", which becomes 30.
            int sec = int.Parse(string.Format("{0:X2}", p_binTime[0]));
            int min = int.Parse(string.Format("{0:X2}", p_binTime[1]));
            int hour = int.Parse(string.Format("{0:X2}", p_binTime[2]));
            int month = int.Parse(string.Format("{0:X2}", p_binTime[4]));
            int day = int.Parse(string.Format("{0:X2}", p_binTime[5]));

            int year = 2000 + int.Parse(p_binTime[6].ToString("X"));

            // A zero month or day becomes 1, as in the string form. Hour, minute and second are
            // not checked, so a value such as 25 hours makes the DateTime constructor throw
            // ArgumentOutOfRangeException.
            if (month <= 0)
                month = 1;

            if (day <= 0)
                day = 1;

            return new DateTime(year, month, day, hour, min, sec);
        }
    }//public class clsAlarm

    #region -- Class for comparer ---------------------------------------------------------
    /// <summary>
    /// Holds a design CRC with a name and file paths. It also serves as its own comparer.
    /// </summary>
    public class clsNameAndCRC : IComparer<clsNameAndCRC>
    {
        #region -- Fields and Properties -------------------------------------------------------
        public int DesignCRC;
        public string Name;
        public String FilePath;
        public String SourceFilePath;
        #endregion -- Fields and Properties -------------------------------------------------------

        // Note, both constructors calls fields setter internally, so the difference
        // between stored source file path is either empty string,
        // or an actual file name with path / value
        public clsNameAndCRC(int pDesignCRC, string pTableName, String pFilePath)
        {
            SourceFilePath = string.Empty;
            prvSetFields(pDesignCRC, pTableName, pFilePath);
        }

        public clsNameAndCRC(int pDesignCRC, string pTableName, String pFilePath, String pSrcFilePath)
        {
            prvSetFields(pDesignCRC, pTableName, pFilePath);
            SourceFilePath = pSrcFilePath;
        }

        private void prvSetFields(int pDesignCRC, string pTableName, String pFilePath)
        {
            DesignCRC = pDesignCRC;
            Name = pTableName;
            FilePath = pFilePath;
        }

        #region IComparer<clsNameAndCRC> Members
        /// <summary>
        /// Only DesignCRC is compared; the name and paths play no part. Equal CRCs return 0, and
        /// any difference returns 1 whatever the argument order, so the result tells a match and
        /// gives no ordering.
        /// </summary>
        public int Compare(clsNameAndCRC t1, clsNameAndCRC t2)
        {
            if (t1.DesignCRC == t2.DesignCRC)
            {
                return 0;
            }
            // Else - nothin matters
            return 1;
        }
        #endregion
    }
    #endregion -- Class for comparer ---------------------------------------------------------
}
