/*
 * Holds one immutable reading, a value and its time, set only through the constructor.
 */
using System;
namespace Evteria.TrendChart
{
    public class Sample
    {
        private readonly double m_value;
        private readonly DateTime m_dateTime;

        public Sample(double value, DateTime dateTime)
        {
            m_value = value;
            m_dateTime = dateTime;
        }

        public double Value
        {
            get { return m_value; }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
        }

        /// <summary>
        /// All four comparison operators look at Value alone and ignore DateTime, so samples of
        /// equal value taken at different times rank the same. A null operand throws.
        /// </summary>
        public static bool operator >(Sample x, Sample y)
        {
            return x.Value > y.Value;
        }

        public static bool operator >=(Sample x, Sample y)
        {
            return x.Value >= y.Value;
        }

        public static bool operator <(Sample x, Sample y)
        {
            return x.Value < y.Value;
        }

        public static bool operator <=(Sample x, Sample y)
        {
            return x.Value <= y.Value;
        }
    }
}
