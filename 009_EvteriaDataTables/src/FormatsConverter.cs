/*
 * Converts timer counts, held as hundredths of a second, to and from an HH:MM:SS.CC string and a
 * four-element array for HMI display. The two output methods share the same arithmetic and clamp.
 * The two input methods rebuild the count with the same formula, and any parse or indexing failure
 * becomes a WrongStringFormat exception.
 */
using System;

namespace Evteria.DataTables
{
    public static class FormatsConverter
    {
        #region Timers HMI formating
        public static String TimerValueToString(uint value)
        {
            uint csec = 0;
            uint sec = 0;
            uint minutes = 0;
            uint hour = 0;

            // Clamps to 35999999, the largest count whose hour fits two digits, shown as
            // 99:59:59.99.
            if (value >= 36000000)
            {
                value = 35999999;
            }
            // An hour is 360000 hundredths and a minute is 6000, so 366150 gives 1 h, 1 min, 1 s
            // and 50 cs, formatted as 01:01:01.50.
            hour = (uint)(value / 360000);
            minutes = (uint)(((value % 360000) / 6000));
            sec = (uint)(((value % 6000) / 100));
            csec = (uint)(value % 100);
            return String.Format("{0:00}:{1:00}:{2:00}.{3:00}", hour, minutes, sec, csec);
        }

        public static uint[] TimerValueToArray(uint value)
        {
            uint csec = 0;
            uint sec = 0;
            uint minutes = 0;
            uint hour = 0;

            if (value >= 36000000)
            {
                value = 35999999;
            }
            hour = (uint)(value / 360000);
            minutes = (uint)(((value % 360000) / 6000));
            sec = (uint)(((value % 6000) / 100));
            csec = (uint)(value % 100);
            // The smallest unit comes first, which is the order TimerValueFromArray reads back.
            return new uint[] { csec, sec, minutes, hour };
        }

        public static uint TimerValueFromString(String value)
        {
            value = value.Trim();

            uint csec = 0;
            uint sec = 0;
            uint minutes = 0;
            try
            {
                // Fixed positions assume two digits per part with one separator between them, so
                // 01:01:01.50 yields 366150; the separator characters are not checked.
                uint hours = uint.Parse(value.Substring(0, 2));
                minutes = uint.Parse(value.Substring(3, 2));
                sec = uint.Parse(value.Substring(6, 2));
                csec = uint.Parse(value.Substring(9, 2));
                return ((((hours * 60) + minutes) * 60) + sec) * 100 + csec;
            }
            catch
            {
                throw new DataTablesExceptions("String in wrong format", DataTablesExceptions.DataTablesException.WrongStringFormat);
            }
        }

        public static uint TimerValueFromArray(uint[] value)
        {
            try
            {
                uint csec = value[0];
                uint sec = value[1];
                uint minutes = value[2];
                uint hours = value[3];
                return ((((hours * 60) + minutes) * 60) + sec) * 100 + csec;
            }
            catch
            {
                throw new DataTablesExceptions("String in wrong format", DataTablesExceptions.DataTablesException.WrongStringFormat);
            }
        }
        #endregion

    }    
}
