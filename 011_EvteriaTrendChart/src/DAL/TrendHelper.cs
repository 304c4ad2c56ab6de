/*
 * Builds a Trend from a trend file. The first line is the trend header and the next NumberOfCurves
 * lines are curve headers, both parsed by Converters. The file's last line holds '|'-separated
 * counts, a byte offset and the start time, and that offset leads to a line of data block offsets.
 * The public methods chain these private readers in that order and return null when any step
 * throws. A reader that returned null makes the next step throw, so it also ends in null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evteria.TrendChart.DAL;
using System.IO;

namespace Evteria.TrendChart.DAL
{
    public class TrendHelper
    {
        /// <summary>
        /// Loads the headers and block layout but no samples; FilePath is set and every curve gets
        /// the trend's number so its samples can be read later.
        /// </summary>
        public Trend GetTrendFromFile(string filePath)
        {
            try
            {
                Trend trend = _readTrendHeader(filePath);
                trend.Curves = _readCurvesHeadersFromFile(filePath, trend.NumberOfCurves);
                string lastLineFromFile = _readLastLineFromFile(filePath);
                trend = _updateTrendWithInformationFromLastLine(trend, lastLineFromFile, filePath);
                trend.FilePath = filePath;
                foreach (Curve curve in trend.Curves)
                {
                    curve.TrendNumber = trend.TrendNumber;
                }
                return trend;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the start-time field of the last line as raw text, which may still be in the
        /// "**seconds" form.
        /// </summary>
        public string GetDateTimeFromFile(string filePath)
        {
            try
            {
                Trend trend = _readTrendHeader(filePath);
                trend.Curves = _readCurvesHeadersFromFile(filePath, trend.NumberOfCurves);
                string lastLineFromFile = _readLastLineFromFile(filePath);
                string time = lastLineFromFile.Split('|')[4];
                return time;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Loads the trend as GetTrendFromFile does, then reads each curve's full sample range from
        /// index 0; a curve whose read returns null gets no Samples assigned here.
        /// </summary>
        public Trend GetTrendFilledWithSamplesFromFile(string filePath)
        {
            try
            {
                Trend trend = _readTrendHeader(filePath);
                trend.Curves = _readCurvesHeadersFromFile(filePath, trend.NumberOfCurves);
                string lastLineFromFile = _readLastLineFromFile(filePath);
                trend = _updateTrendWithInformationFromLastLine(trend, lastLineFromFile, filePath);
                trend.FilePath = filePath;
                SampleHelper sampleHelper = new SampleHelper();
                foreach (Curve curve in trend.Curves)
                {
                    curve.TrendNumber = trend.TrendNumber;
                    List<Sample> samples = sampleHelper.GetSamples(0, trend, curve, trend.TotalNumberOfSamples);
                    if (samples != null)
                        curve.Samples = samples;
                }
                return trend;
            }
            catch
            {
                return null;
            }
        }

        private Trend _readTrendHeader(string path)
        {
            try
            {
                Trend trend = null;
                using (FileStream fs = File.OpenRead(path))
                {
                    using (TextReader reader = new StreamReader(fs))
                    {
                        Converters converter = new Converters();
                        trend = converter.Text2Trend(reader.ReadLine());
                    }
                }
                return trend;
            }
            catch
            {
                return null;
            }
        }
        private List<Curve> _readCurvesHeadersFromFile(string path, int numberOfCurves)
        {
            try
            {
                List<Curve> curves = new List<Curve>();
                using (FileStream fs = File.OpenRead(path))
                {
                    using (TextReader reader = new StreamReader(fs))
                    {
                        int curveCounter = 0;
                        string line = reader.ReadLine();
                        // The trend header line was consumed above, so each read returns one curve
                        // header. CurveNumber is the zero-based order, which SampleHelper uses to
                        // find the curve's line inside each data block.
                        for (int i = 0; i < numberOfCurves; i++)
                        {
                            line = reader.ReadLine();
                            Curve curve = new Converters().Text2Curve(line);
                            curve.CurveNumber = curveCounter;
                            curveCounter++;
                            curves.Add(curve);
                        }
                    }
                }
                return curves;
            }
            catch
            {
                return null;
            }
        }
        private string _getDataBlockLocationsLine(string filePath, string loc)
        {
            long position = long.Parse(loc);
            string line = string.Empty;
            using (FileStream fs = File.OpenRead(filePath))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    // Seeking before the reader's first read makes reading start at the stored
                    // offset; the line there is discarded and the following one, holding the block
                    // offsets, is returned.
                    fs.Seek(position, System.IO.SeekOrigin.Begin);
                    line = sr.ReadLine();
                    line = sr.ReadLine();
                }
            }
            return line;
        }
        private List<long> _getDataBlockLocations(string dataBlockLocationLine)
        {
            List<long> dataBlockLocations = new List<long>();
            foreach (string locationValue in dataBlockLocationLine.Split('|'))
            {
                // Empty fields, such as the one after a trailing '|', are skipped, so "1024|2048|"
                // gives 1024 and 2048.
                if (locationValue != string.Empty)
                    dataBlockLocations.Add(long.Parse(locationValue));
            }
            return dataBlockLocations;
        }
        private string _readLastLineFromFile(string filePath)
        {
            try
            {
                String lastLine = null;
                using (FileStream fs = File.OpenRead(filePath))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        // Walks back from the last byte, reading from each position to the end,
                        // and stops once the text contains a newline, so lastLine keeps the
                        // previous newline-free text. If the file ends with a newline, the first
                        // step already stops and null is returned. Byte 0 is never read.
                        for (long i = fs.Length - 1; i > 0; i--)
                        {
                            sr.BaseStream.Position = i;
                            string s = sr.ReadToEnd();
                            if (s.Contains('\n'))
                                break;
                            lastLine = s;
                        }
                    }
                }
                return lastLine;

            }
            catch
            {
                return null;
            }
        }
        private Trend _updateTrendWithInformationFromLastLine(Trend newTrend, string lastLine, string filePath)
        {
            Trend newTrendToReturn = newTrend;
            string[] lastLineWithDetails = lastLine.Split('|');

            // The start time is either "**" followed by seconds added to the fixed base date in
            // the code, so "**3600" is one hour after it, or a date string parsed with the current
            // culture.
            if (lastLineWithDetails[4].StartsWith("**"))
            {
                String seconds = lastLineWithDetails[4].Substring(2);
                newTrend.StartTime = new DateTime(1900, 1, 1).AddSeconds(Convert.ToDouble(seconds));
            }
            else
                newTrend.StartTime = DateTime.Parse(lastLineWithDetails[4]);
            // Field 0 is the total sample count, field 1 the count in a full block and field 2 the
            // count in the last block. Field 3 is the byte offset passed to
            // _getDataBlockLocationsLine.
            newTrend.TotalNumberOfSamples = int.Parse(lastLineWithDetails[0]);
            newTrend.CommonDataBlockSampleNumber = int.Parse(lastLineWithDetails[1]);
            newTrend.LastDataBlockSampleNumber = int.Parse(lastLineWithDetails[2]);
            string dataBlockLocationsLine = _getDataBlockLocationsLine(filePath, lastLineWithDetails[3]);
            newTrend.DataBlockLocations = _getDataBlockLocations(dataBlockLocationsLine);
            // The trend passed in is updated in place and the same object is returned.
            return newTrendToReturn;
        }
    }
}
