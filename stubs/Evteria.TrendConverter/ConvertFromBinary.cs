// Stand-in for the controller's trend converter (Evteria.TrendConverter), which is not to be had here.
// The controller's own .utr layout is described nowhere in this project, so this stand-in reads a plain
// layout of its own, and writes the trend .usd text that 011's TrendHelper reads.
//
// .utr (this stand-in's layout): 512-byte blocks, numbers little-endian.
//   Block 0, the header:
//     0  Int16  version              2  Int16  trend number
//     4  Int16  sample time (x 100 ms)  6  Int16  number of curves (1 to 8)
//     8  UInt32 start time, seconds since 1 Jan 1900
//     12 20 bytes PLC model (ASCII, 0-padded)
//     32 48 bytes per curve: Int16 valid, Int16 digits after the point, Int16 operand type,
//        Int16 operand address, Int32 Y max, Int32 Y min, 32 bytes name (ASCII, 0-padded)
//   Blocks 1..n, the samples:
//     0  Int16  number of samples in the block, 2..15 unused,
//     16 the samples as Int16, sample after sample, each with one value per curve
//        (at most 496 / (2 x curves) samples in a block).
//
// .usd trend text written (lines end with CR LF; the last line has no line end):
//   version|trend|model|sampleTime|curves~
//   valid|digits|type|address|yMax|yMin|name~          one line per curve
//   Block n~  then per curve  v|v|...|                  the samples in order, samplesPerBlock to a
//                                                       group (the last group may hold fewer)
//   Blocks~   then  offset|offset|...|                  byte offsets of the "Block n~" lines
//   total|samplesPerBlock|samplesInLastBlock|offsetOfBlocksLine|**startSeconds
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Evteria.TrendConverter
{
    public class ConvertFromBinary
    {
        private const int BLOCK_SIZE = 512;
        private const int BLOCK_HEADER_SIZE = 16;
        private const int CURVE_HEADER_SIZE = 48;

        private readonly string _utrPath;
        private readonly string _usdPath;

        public ConvertFromBinary(string utrPath, string usdPath)
        {
            _utrPath = utrPath;
            _usdPath = usdPath;
        }

        /// <summary>
        /// Writes the .usd trend file; false when the .utr can't be read or its header is not valid.
        /// </summary>
        public bool Convert()
        {
            try
            {
                byte[] utr = File.ReadAllBytes(_utrPath);
                if (utr.Length < BLOCK_SIZE)
                    return false;
                int numOfCurves = BitConverter.ToInt16(utr, 6);
                if (numOfCurves < 1 || numOfCurves > 8)
                    return false;
                int perBlock = (BLOCK_SIZE - BLOCK_HEADER_SIZE) / (2 * numOfCurves);

                StringBuilder text = new StringBuilder();
                text.Append(BitConverter.ToInt16(utr, 0) + "|" + BitConverter.ToInt16(utr, 2) + "|" + prvText(utr, 12, 20) + "|" +
                            BitConverter.ToInt16(utr, 4) + "|" + numOfCurves + "~\r\n");
                for (int c = 0; c < numOfCurves; c++)
                {
                    int o = 32 + c * CURVE_HEADER_SIZE;
                    text.Append(BitConverter.ToInt16(utr, o) + "|" + BitConverter.ToInt16(utr, o + 2) + "|" + BitConverter.ToInt16(utr, o + 4) + "|" +
                                BitConverter.ToInt16(utr, o + 6) + "|" + BitConverter.ToInt32(utr, o + 8) + "|" + BitConverter.ToInt32(utr, o + 12) + "|" +
                                prvText(utr, o + 16, 32) + "~\r\n");
                }

                // Where each sample starts in the .utr, block after block; a block may hold fewer
                // than perBlock, but every .usd block but the last must be full.
                List<int> samples = new List<int>();
                for (int b = BLOCK_SIZE; b + BLOCK_SIZE <= utr.Length; b += BLOCK_SIZE)
                    for (int s = 0; s < Math.Min((int)BitConverter.ToInt16(utr, b), perBlock); s++)
                        samples.Add(b + BLOCK_HEADER_SIZE + s * numOfCurves * 2);

                List<int> blockOffsets = new List<int>();
                int total = 0;
                int inLastBlock = 0;
                for (int first = 0; first < samples.Count; first += perBlock)
                {
                    int count = Math.Min(samples.Count - first, perBlock);
                    blockOffsets.Add(text.Length);
                    text.Append("Block " + blockOffsets.Count + "~\r\n");
                    for (int c = 0; c < numOfCurves; c++)
                    {
                        for (int s = first; s < first + count; s++)
                            text.Append(BitConverter.ToInt16(utr, samples[s] + c * 2) + "|");
                        text.Append("\r\n");
                    }
                    total += count;
                    inLastBlock = count;
                }

                int locationsLine = text.Length;
                text.Append("Blocks~\r\n");
                foreach (int offset in blockOffsets)
                    text.Append(offset + "|");
                text.Append("\r\n");
                text.Append(total + "|" + perBlock + "|" + inLastBlock + "|" + locationsLine + "|**" + BitConverter.ToUInt32(utr, 8));

                // ASCII keeps each character one byte, so the offsets above are byte offsets.
                File.WriteAllText(_usdPath, text.ToString(), Encoding.ASCII);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        private static string prvText(byte[] data, int start, int length)
        {
            return Encoding.ASCII.GetString(data, start, length).Split('\0')[0].Replace('|', '_');
        }
    }
}
