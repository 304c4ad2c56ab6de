/*
 * Reads a run of one curve's samples from a trend file that stores data in blocks of a fixed
 * sample count, each block found at a byte offset listed in the Trend. GetSamples walks the data
 * block by block. It turns the sample index into a block number and position, and has
 * _readDataBlockFromFile seek to the block and return the curve's '|'-separated line. It scales
 * the numbers, then _createSamples stamps each value with a time from the trend's start time and
 * sample interval. Any exception makes GetSamples return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Evteria.TrendChart.DAL;
using System.IO;

namespace Evteria.TrendChart.DAL
{
    internal class SampleHelper
    {
        /// <summary>
        /// Returns up to length samples from firstSampleIndex, or fewer when the last block runs
        /// out. For example, with 100 samples per block, index 150 and length 80 start in block 1
        /// at position 50. That block yields 50 values, and block 2 then yields the remaining 30
        /// from position 0.
        /// </summary>
        internal List<Sample> GetSamples(int firstSampleIndex, Trend trend, Curve curve, int length)
        {
            try
            {
                int curveNumber = curve.CurveNumber;
                bool isDataOver = false;
                int samplePosition = firstSampleIndex;
                int totalNumberOfSamples = length;
                List<double> totalValues = new List<double>();
                do
                {
                    List<double> values = new List<double>();
                    int dataBlock = _getDataBlockForSample(samplePosition, trend.CommonDataBlockSampleNumber);
                    int samplePositionInBlock = _getSamplePositionInDataBlock(samplePosition, trend.CommonDataBlockSampleNumber);
                    string dataString = _readDataBlockFromFile(trend, curveNumber, dataBlock);
                    int endOfBlock = samplePositionInBlock + totalNumberOfSamples;
                    // Only the last block may be shorter: there the end is cut to
                    // LastDataBlockSampleNumber and the loop is told the data is over, while any
                    // other block is cut to the common block size.
                    if (dataBlock == _getTotalNumberOfDataBlocks(trend) - 1)
                    {
                        if (endOfBlock > trend.LastDataBlockSampleNumber)
                        {
                            endOfBlock = trend.LastDataBlockSampleNumber;
                            isDataOver = true;
                        }
                    }
                    else
                        if (endOfBlock > trend.CommonDataBlockSampleNumber)
                            endOfBlock = trend.CommonDataBlockSampleNumber;
                    string[] blockStringValues = dataString.Split('|');
                    // The field after the final '|' is never read as a value, so a line with n
                    // separators gives at most n values.
                    if (blockStringValues.Length - 1 < endOfBlock)
                        endOfBlock = blockStringValues.Length - 1;
                    for (int i = samplePositionInBlock; i < endOfBlock; i++)
                    {
                        values.Add(double.Parse(blockStringValues[i]));
                        // Raw values are divided by 10 to the power of DigitsAfterDecimalPoint, so
                        // 12345 with 2 digits becomes 123.45.
                        totalValues.Add(double.Parse(blockStringValues[i]) / Math.Pow(10, curve.DigitsAfterDecimalPoint));
                    }
                    samplePosition = samplePosition + values.Count;
                    totalNumberOfSamples = totalNumberOfSamples - values.Count;
                    // If a block's line had fewer fields than a full block, was read to its end,
                    // and more samples are wanted, the position jumps to the start of the next
                    // block. With 100 per block, position 250 becomes 250 + 100 - 50 = 300.
                    if (blockStringValues.Length - 1 < trend.CommonDataBlockSampleNumber && !isDataOver && endOfBlock == blockStringValues.Length - 1 && totalNumberOfSamples > 0)
                    {
                        samplePosition = samplePosition + trend.CommonDataBlockSampleNumber - samplePosition % trend.CommonDataBlockSampleNumber;
                    }
                } while (totalNumberOfSamples > 0 & !isDataOver);
                List<Sample> samples = new List<Sample>(totalValues.Count);
                samples.AddRange(_createSamples(trend.StartTime, trend.SampleTime, firstSampleIndex, totalValues));
                return samples;
            }
            catch
            {
                return null;
            }
        }
        private List<Sample> _createSamples(DateTime startTime, int sampleTime, int firstSampleIndex, List<double> values)
        {
            List<Sample> samples = new List<Sample>();
            foreach (double value in values)
            {
                // Each value is timed at startTime plus 100 ms times sampleTime times its index,
                // so sampleTime counts tenths of a second: sampleTime 5 at index 3 is 1500 ms
                // after the start.
                DateTime sampleDateTime = startTime.AddMilliseconds(100.0 * sampleTime * firstSampleIndex);
                firstSampleIndex++;
                samples.Add(new Sample(value, sampleDateTime));
            }
            return samples;
        }
        private int _getDataBlockForSample(int index, int singleBlockSampleCount)
        {
            return index / singleBlockSampleCount;
        }
        private int _getSamplePositionInDataBlock(int sampleIndex, int singleBlockSampleCount)
        {
            return sampleIndex % singleBlockSampleCount;
        }
        private int _getTotalNumberOfDataBlocks(Trend trend)
        {
            // This is ceiling division: 250 samples at 100 per block give 2 full blocks plus one
            // partial, so 3.
            int totalNumberofDataBlocks = trend.TotalNumberOfSamples / trend.CommonDataBlockSampleNumber;
            if (trend.TotalNumberOfSamples % trend.CommonDataBlockSampleNumber != 0)
                totalNumberofDataBlocks++;
            return totalNumberofDataBlocks;
        }

        private string _readDataBlockFromFile(Trend trend, int curveNumber, long dataBlock)
        {
            int _passedFirstNLines = 0;
            string line = null;
            using (FileStream fs = File.Open(trend.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
            {
                using (TextReader reader = new StreamReader(fs))
                {
                    // The seek happens before the reader's first read, so reading starts exactly
                    // at the block offset. The line there is skipped, and curveNumber + 1 further
                    // reads leave the curve's row in line; curve 0 takes the line right after the
                    // skipped one.
                    fs.Seek(trend.DataBlockLocations[(int)dataBlock], System.IO.SeekOrigin.Begin);
                    line = reader.ReadLine();
                    do
                    {
                        line = reader.ReadLine();
                        _passedFirstNLines++;
                    } while (_passedFirstNLines != curveNumber + 1);
                }
            }
            return line;
        }
    }
}
