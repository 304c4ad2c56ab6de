/*
 * Holds a trend's header fields as parsed from text, its curves, file path, sample count and block
 * layout. The start time is kept in a public field behind StartTime and starts at
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using Timer = System.Threading.Timer;

namespace Evteria.TrendChart
{
    public class Trend
    {
        #region Parameters
        //Collected from file:
        public int Version { get; set; }
        public int TrendNumber { get; set; }
        public string PlcModel { get; set; }
        public int SampleTime { get; set; } 
        public int NumberOfCurves { get; set; }
        public List<Curve> Curves { get; set; }
        //-----------------------------------
        public string FilePath { get; set; }
        public int TotalNumberOfSamples { get; set; }
        public List<long> DataBlockLocations { get; set; }
        public int CommonDataBlockSampleNumber { get; set; }
        public int LastDataBlockSampleNumber { get; set; }
        public DateTime m_startTime = DateTime.MinValue;
        #endregion

        #region Constructor
        public Trend()
        {
            // Curves starts as an empty list, so callers can iterate it before any curve is added.
            Curves = new List<Curve>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// End is start plus TotalNumberOfSamples × SampleTime × 100 ms: 120 samples at SampleTime
        /// 5 give 60 000 ms, one minute after StartTime.
        /// </summary>
        public DateTime EndTime { get { return m_startTime.AddMilliseconds(TotalNumberOfSamples * 100.0 * SampleTime); } }
        public DateTime StartTime { get { return m_startTime; } set { m_startTime = value; } }
        #endregion
    }
}
