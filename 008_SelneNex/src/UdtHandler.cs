/*
 * Reads a .udt file into a TablesHandler; the file is a sequence of 512-byte blocks, each a 4-byte
 * checksum followed by 508 payload bytes. GetDataTables walks the blocks in order, strips and
 * verifies each checksum, and uses prvIsHeaderChunk to tell header blocks, which carry a
 * compressed table design, from data blocks, which carry row bytes. A header rebuilds a Table
 * through restoreTableFromUdtDesignBlock and either registers it or merges it with a table of the
 * same name and identity. The data blocks after it are indexed into that table's pages as file
 * offset and length pairs, without copying row bytes. The returned handler keeps the file stream
 * open for later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using Evteria.DataTables;
using Evteria.DataTables.Collections;

namespace SelneNex
{
    public class UdtHandler
    {
        #region Constants
        /// <summary>
        /// Rows per page: each page's byte budget is this times the table's row size, so 1000 rows
        /// of 10 bytes give 10000 bytes.
        /// </summary>
        public const int PAGE_ROWS_COUNT = 1000;
        #endregion

        /// <summary>
        /// Identity of a registered table name: two headers with the same name are merged only when
        /// unique number, DesignCrc and key string all match, as the == operator compares;
        /// DesignCrc is filled from the header's drSize value.
        /// </summary>
        private struct UdtTableInformation
        {
            public uint UniqueNumber;
            public int DesignCrc;
            public string KeyString;

            public static bool operator !=(UdtTableInformation t1, UdtTableInformation t2)
            {

                return (t1.DesignCrc != t2.DesignCrc || t1.KeyString != t2.KeyString || t1.UniqueNumber != t2.UniqueNumber);
            }
            public static bool operator ==(UdtTableInformation t1, UdtTableInformation t2)
            {

                return (t1.DesignCrc == t2.DesignCrc && t1.KeyString == t2.KeyString && t1.UniqueNumber == t2.UniqueNumber);
            }
        }

        /// <summary>
        /// Throws ApplicationException for a file whose length is not a positive multiple of 512 or
        /// whose block checksum fails. On any exception the stream is disposed before rethrowing;
        /// on success the caller owns the returned handler and must dispose it to close the file.
        /// Progress goes from 0 to 100 by file position.
        /// </summary>
        public static TablesHandler GetDataTables(string filepath, ProgressViewModel progressViewModel)
        {
            TablesHandler tables = new TablesHandler();
            FileStream fs = null;
            try
            {
                byte bFormatVersion;
                uint uTableUniqueNumber = 0;
                int drSize = 0;
                int rowsCount = 0;
                string tableKeyString = "";
                string tableDescription = "";
                byte[] deBin = new byte[0];
                string tableName = "";
                int headersCounter = 0;
                bool crc32Enabled = true;

                progressViewModel.Progress = 0;

                // tablesNames maps each registered name to the identity of its first header, and
                // tablesTable maps the same name to its Table; both are kept in step with
                // tables.Tables.
                Dictionary<string, UdtTableInformation> tablesNames = new Dictionary<string, UdtTableInformation>();

                DataTablesCollections<string, Table> tablesTable = new DataTablesCollections<string, Table>();


                fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                tables = new TablesHandler();
                tables.FileStream = fs;
                byte[] chunk = new byte[512];
                byte[] binTableKey = new byte[16];
                long fLength = fs.Length;
                // A valid file is a whole, non-zero number of 512-byte blocks.
                if (fLength < 512 || fLength % 512 != 0)
                    throw new ApplicationException("File could not be opened. This may be because:\r\n" +
                    "-    The .udt file is corrupted\r\n" +
                    "-    The file you are trying to open is not a .udt\r\n");
                // In total, offset advances 512 per block: 4 inside the body and 508 here. After
                // the body's += 4, offset is the file position of the block's first payload byte
                // (for example 516 for the second block), which is what the data branch records.
                for (int offset = 0; offset < fLength; offset += 508)
                {
                    progressViewModel.Progress = (int)(offset * 100 / fLength);
                    chunk = new byte[512];
                    // Each pass reads one whole block; stripping removes its 4-byte checksum,
                    // leaving a 508-byte chunk whose indexes below are payload positions.
                    fs.Read(chunk, 0, 512);
                    try
                    {
                        chunk = stripChecksumsFromSdFileBinaryData(chunk);
                    }
                    catch
                    {
                        throw new ApplicationException("File could not be opened. This may be because:\r\n" +
                    "-    The .udt file is corrupted\r\n" +
                    "-    The file you are trying to open is not a .udt\r\n");
                    }
                    offset += 4;
                    // A chunk counts as a header only if its design block decompresses, so any
                    // other block is treated as row data for the most recent header's table.
                    if (prvIsHeaderChunk(chunk))
                    {
                        headersCounter++;
                        int binOffset = 4;
                        // Get the file format version
                        bFormatVersion = chunk[0];

                        // Header layout within the payload: byte 0 holds the format version, bytes
                        // 4-7 the unique number, 8-11 an offset that is not used here, and 12-13
                        // the design block length. The compressed design block starts at 14 and is
                        // followed by the fixed fields read below.
                        uTableUniqueNumber = BitConverter.ToUInt32(chunk, binOffset);
                        binOffset += 4;
                        int offsetInUdtFile = BitConverter.ToInt32(chunk, binOffset);
                        binOffset += 4;
                        int sizeOfProject = BitConverter.ToInt16(chunk, binOffset);
                        binOffset += 2;
                        int binOffsetOfProjectData = binOffset;


                        // A header whose design length lies outside 1 to 511 is skipped entirely,
                        // and tableName keeps its previous value.
                        if (sizeOfProject > 0 && sizeOfProject < 512)//512-total content size in block
                        {
                            binOffset += sizeOfProject;
                            //Static part
                            drSize = BitConverter.ToInt32(chunk, binOffset);
                            binOffset += 4;

                            int DROffset = BitConverter.ToInt16(chunk, binOffset);
                            binOffset += 2;

                            short rsRowsCount = BitConverter.ToInt16(chunk, binOffset);

                            binOffset += 2;

                            rowsCount = rsRowsCount;

                            int deDate = BitConverter.ToInt32(chunk, binOffset);
                            // Skips the 4-byte value just read plus 12 more bytes to reach the
                            // flags word, whose bit with value 4 selects plain-text keys instead
                            // of hex.
                            binOffset += 16;
                            if ((BitConverter.ToInt16(chunk, binOffset) & 4) != 0)
                                crc32Enabled = false;
                            else
                                crc32Enabled = true;

                            binOffset += 2;

                            short descriptionLength = BitConverter.ToInt16(chunk, binOffset);

                            // A non-positive description length is treated as 8 reserved bytes.
                            if (descriptionLength <= 0)
                                descriptionLength = 8;

                            binOffset += 2 + descriptionLength;

                            if (bFormatVersion >= 103)
                            {
                                binOffset += 8;

                                // From version 103 the 16-byte key is taken from the last 16
                                // payload bytes (positions 492-507), whatever binOffset is. It
                                // becomes uppercase hex with trailing zero bytes trimmed, or text
                                // up to the first NUL when the flag bit is set.
                                Array.Copy(chunk, 508 - binTableKey.Length, binTableKey, 0, binTableKey.Length);
                                if (crc32Enabled)
                                    tableKeyString = byteArrayToHexString(binTableKey, 0, binTableKey.Length, true);
                                else
                                    tableKeyString = byteArrToString(binTableKey, 0, binTableKey.Length, true);
                            }
                            // 482 bounds the optional trailing fields. From version 101, a 21-byte
                            // description follows a skipped length-prefixed field, after any
                            // leading bytes that are invalid in file names. If it would not fit,
                            // the unique number's decimal text is used instead.
                            if (binOffset < 482)
                            {
                                descriptionLength = BitConverter.ToInt16(chunk, binOffset);
                                binOffset += 2 + descriptionLength;
                                if (bFormatVersion >= 101)
                                {
                                    if (binOffset + 21 < 482)
                                    {
                                        List<char> listInvalidFileNameChars = new List<char>(System.IO.Path.GetInvalidFileNameChars());
                                        while (binOffset < chunk.Length && listInvalidFileNameChars.Contains((char)chunk[binOffset]))
                                            binOffset++;
                                        tableDescription = byteArrToString(chunk, binOffset, 21, true);
                                        binOffset += 21;
                                    }
                                    else
                                        tableDescription = uTableUniqueNumber.ToString();
                                }

                            }

                            // The compressed design block is the sizeOfProject bytes right after
                            // the length field, starting at payload offset 14.
                            byte[] compressedDataBlock = new byte[sizeOfProject];
                            Array.Copy(chunk, binOffsetOfProjectData, compressedDataBlock, 0, sizeOfProject);
                            try
                            {
                                deBin = UnCompressDataSafe(compressedDataBlock);
                            }
                            catch
                            {
                                throw;
                            }

                            // restoreTableFromUdtDesignBlock uses the header's row count when it
                            // is nonzero, so tbl.RowsCount is the number of rows in this header's
                            // data run.
                            Table tbl = restoreTableFromUdtDesignBlock(deBin, rowsCount);
                            tbl.Owner = tables;

                            rowsCount = tbl.RowsCount;

                            // Names combine description, design name and key, for example "Line1 -
                            // Recipes [0A1B ]"; the key is appended only when some name text
                            // exists.
                            tableName = "";
                            if (!string.IsNullOrEmpty(tableDescription))
                                tableName += tableDescription;
                            if (!string.IsNullOrEmpty(tbl.Name))
                            {
                                if (!string.IsNullOrEmpty(tableName))
                                    tableName += " - ";
                                tableName += tbl.Name;
                            }
                            if (!string.IsNullOrEmpty(tableKeyString) && !string.IsNullOrEmpty(tableName))
                            {
                                tableName += " [";
                                tableName += tableKeyString;
                                tableName += " ]";
                            }

                            UdtTableInformation newTableInformation = new UdtTableInformation();
                            newTableInformation.DesignCrc = drSize;
                            newTableInformation.KeyString = tableKeyString;
                            newTableInformation.UniqueNumber = uTableUniqueNumber;

                            // New name: the table's single page expects RowsCount * rowSize bytes
                            // for this run and has room for PAGE_ROWS_COUNT rows.
                            if (!tablesTable.ContainsKey(tableName))
                            {
                                //First time we encountered this table

                                //Initialize tbl's page
                                var page = tbl.Pages.Last();
                                int rowSize = tbl.RowSize();
                                page.RemainigBytesCountForCurrentCollection = tbl.RowsCount * rowSize;
                                page.RemainingBytesCountForPage = PAGE_ROWS_COUNT * rowSize;

                                tbl.Name = tableName;
                                tablesTable.Add(tableName, tbl);
                                tables.Tables.Add(tbl);
                                tablesNames.Add(tableName, newTableInformation);
                            }
                            else if (tablesNames[tableName] == newTableInformation)
                            {
                                //Updating existing rs
                                int rowSize = tbl.RowSize();
                                // Same name and identity means this header continues an existing
                                // table. oldRowsCount is read before tbl is switched to the
                                // registered table, so it holds this header's row count, and the
                                // registered table's last page then expects that many rows' bytes
                                // next while its page budget carries on. For example, with 10-byte
                                // rows, a 1500-row table whose second page has 5000 bytes free,
                                // plus a 300-row run, ends at 1800 rows with 3000 bytes expected
                                // on that page.
                                int oldRowsCount = tbl.RowsCount;

                                tbl = tablesTable[tableName];
                                tbl.RowsCount += rowsCount;

                                //Update the last page counters
                                tbl.Pages.Last().RemainigBytesCountForCurrentCollection = oldRowsCount * rowSize;
                            }
                            else
                            {
                                //The RS exists in more than 1 file_ah

                                for (int n = 0; n < Int32.MaxValue; n++)
                                {
                                    // Same name but a different identity: try name-0, name-1 and
                                    // so on, appending to the first suffixed table whose identity
                                    // matches, or registering this one under the first unused
                                    // suffix, such as "Line1 - Recipes-0".
                                    string suffixedName = tableName + "-" + n.ToString();
                                    if (tablesNames.ContainsKey(suffixedName) && tablesNames[suffixedName] == newTableInformation)
                                    {
                                        //Updating existing suffixed rs
                                        int rowSize = tbl.RowSize();
                                        int oldRowsCount = tbl.RowsCount;

                                        tableName = suffixedName;
                                        tbl = tablesTable[tableName];
                                        tbl.RowsCount += rowsCount;

                                        //Update the last page counters
                                        tbl.Pages.Last().RemainigBytesCountForCurrentCollection = oldRowsCount * rowSize;
                                        break;
                                    }
                                    if (!tablesTable.ContainsKey(suffixedName))
                                    {
                                        var page = tbl.Pages.Last();
                                        int rowSize = tbl.RowSize();
                                        page.RemainigBytesCountForCurrentCollection = tbl.RowsCount * rowSize;
                                        page.RemainingBytesCountForPage = PAGE_ROWS_COUNT * rowSize;

                                        tableName = suffixedName;

                                        tbl.Name = tableName;
                                        tablesTable.Add(tableName, tbl);
                                        tables.Tables.Add(tbl);
                                        tablesNames.Add(tableName, newTableInformation);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Data chunks are indexed only when the most recent header's name is
                        // registered; otherwise the chunk is ignored.
                        if (tablesTable.ContainsKey(tableName))
                        {
                            Table tbl = tablesTable[tableName];
                            var rowSize = tbl.RowSize();
                            var currPage = tbl.Pages.Last();

                            //Add data offset info to last page
                            bool finishToReadThisChunk = true;
                            // bytesInChunk is 508, the payload size after stripping.
                            int bytesInChunk = chunk.Length;
                            int bytesInChunkCounter = 0;
                            while (finishToReadThisChunk)
                            {
                                // Each pass takes the smallest of three amounts: the bytes still
                                // expected for the run, the room left in the current page and the
                                // unread part of the chunk. It records that amount as one entry
                                // keyed by its file offset.
                                int bytesCountForPage = Math.Min(currPage.RemainigBytesCountForCurrentCollection, currPage.RemainingBytesCountForPage);
                                bytesCountForPage = Math.Min(bytesCountForPage, bytesInChunk - bytesInChunkCounter);

                                if (bytesCountForPage > 0)
                                {
                                    currPage.OffsetLenghDictionary.Add(offset + bytesInChunkCounter, bytesCountForPage);
                                    currPage.RemainigBytesCountForCurrentCollection -= bytesCountForPage;
                                    currPage.RemainingBytesCountForPage -= bytesCountForPage;
                                }

                                // When the page is full and both the chunk and the run still have
                                // bytes, a new page is started with the run's remaining count and
                                // a fresh budget, and the loop continues on it. For example, with
                                // 10-byte rows, 100 bytes left in the page, 2000 left in the run
                                // and a chunk at offset 516, the page gets (516, 100) and a new
                                // page gets (616, 408).
                                if (currPage.RemainingBytesCountForPage == 0)
                                {
                                    int bytesCountForNewPage = bytesInChunk - bytesCountForPage - bytesInChunkCounter;
                                    bytesCountForNewPage = Math.Min(bytesCountForNewPage, currPage.RemainigBytesCountForCurrentCollection);

                                    if (bytesCountForNewPage > 0)
                                    {
                                        DataPage newDataPage = new DataPage(tbl);
                                        newDataPage.RemainigBytesCountForCurrentCollection = currPage.RemainigBytesCountForCurrentCollection;
                                        newDataPage.RemainingBytesCountForPage = PAGE_ROWS_COUNT * rowSize;
                                        tbl.Pages.Add(newDataPage);
                                        newDataPage.Index = tbl.Pages.Count - 1;

                                        if (bytesCountForNewPage == 0)
                                        {
                                            finishToReadThisChunk = false;
                                        }
                                        currPage = newDataPage;
                                    }
                                    else
                                    {
                                        finishToReadThisChunk = false;
                                    }
                                }
                                else
                                {
                                    // A page that is not full means the run or the chunk is used
                                    // up, so this chunk is done; bytes beyond the end of a run are
                                    // never recorded.
                                    finishToReadThisChunk = false;
                                }
                                bytesInChunkCounter += bytesCountForPage;
                            }
                        }
                    }
                }
                progressViewModel.Progress = 100;
            }
            catch
            {
                if (fs != null)
                    fs.Dispose();
                throw;
            }
            return tables;
        }

        /// <summary>
        /// Verifies and removes the 4-byte checksum at the start of each 512-byte block and returns
        /// the 508-byte payloads concatenated. Trailing bytes short of a full block are dropped,
        /// and a mismatch throws ApplicationException.
        /// </summary>
        private static byte[] stripChecksumsFromSdFileBinaryData(byte[] binData)
        {
            int chunkSize = 512;
            int dataPerChunk = chunkSize - 4;
            int numOfChunks = binData.Length / chunkSize;
            byte[] rs = new byte[numOfChunks * dataPerChunk];
            byte[] chunkBinData = new byte[dataPerChunk];

            for (int i = 0; i < numOfChunks; i++)
            {
                Array.Copy(binData, (i * chunkSize) + sizeof(UInt32), chunkBinData, 0, dataPerChunk);
                if (BitConverter.ToInt32(binData, i * chunkSize) != calcChecksum(chunkBinData))
                    throw new ApplicationException("Invalid Checksum in File");
                Array.Copy(chunkBinData, 0, rs, i * dataPerChunk, dataPerChunk);
            }
            return rs;
        }

        /// <summary>
        /// Sums the data as signed little-endian 16-bit words and keeps the low 24 bits, so the
        /// stored Int32 must have a zero top byte to match. The length must be even or the last
        /// read throws. A negative sum wraps, so a total of -1 yields 0xFFFFFF (16777215).
        /// </summary>
        private static int calcChecksum(byte[] binData)
        {
            int res = 0;

            for (int i = 0; i < binData.Length; i += 2)
            {
                res += BitConverter.ToInt16(binData, i);
            }
            res = res & 0xffffff;
            return res;
        }

        /// <summary>
        /// Walks the same header layout that GetDataTables parses, only checking that each step
        /// stays inside the chunk, then accepts the chunk only if its design block decompresses to
        /// at least one byte. Out-of-range reads throw inside the try and, like decompression
        /// failures, yield false rather than an exception.
        /// </summary>
        private static Boolean prvIsHeaderChunk(byte[] pChunk)
        {
            int binOffset = 4;
            bool result = false;

            try
            {
                //GetDataLoggerIndex
                BitConverter.ToUInt32(pChunk, binOffset);
                binOffset += 4;
                BitConverter.ToUInt32(pChunk, binOffset);
                binOffset += 4;
                short size = BitConverter.ToInt16(pChunk, binOffset);
                binOffset += 2;

                // The design block must be non-empty and must end before the chunk does.
                if (size <= 0 || binOffset + size >= pChunk.Length)
                    return false;

                byte[] compressedDataBlock = new byte[size];
                Array.Copy(pChunk, binOffset, compressedDataBlock, 0, size);
                binOffset += size;

                if (binOffset > pChunk.Length)
                    return false;

                // Read in the newly formatted table header data
                BitConverter.ToInt32(pChunk, binOffset);
                binOffset += 4;

                // These skips mirror GetDataTables: 4 bytes for its DROffset and row count, then
                // 16 from the date onward, then 2 for the flags word.
                binOffset += 4;
                BitConverter.ToInt32(pChunk, binOffset);
                binOffset += 16;

                binOffset += 2;
                short tableDescriptionLen = BitConverter.ToInt16(pChunk, binOffset);

                if (tableDescriptionLen < 0)
                    tableDescriptionLen = 8;        // Just a reserved amount of bytes for something that was not implemented!

                binOffset = binOffset + 2 + tableDescriptionLen;

                if (binOffset > pChunk.Length)
                    return false;

                //Read in the newly formatted table key data

                tableDescriptionLen = BitConverter.ToInt16(pChunk, binOffset);
                binOffset = binOffset + 2 + tableDescriptionLen;

                try
                {
                    // Decompression is the deciding test; the result is discarded, and
                    // GetDataTables decompresses the block again.
                    if (UnCompressDataSafe(compressedDataBlock).Length > 0)
                        result = true;
                    else
                        result = false;
                }
                catch
                {
                    return false;
                }

            }
            catch
            {
                return false;
            }
            return result;
        }

        /// <summary>
        /// Only an IOException triggers the single retry without the last byte; any other
        /// exception, or a failure of the retry, reaches the caller.
        /// </summary>
        internal static byte[] UnCompressDataSafe(byte[] src)
        {
            byte[] dest;
            // XML file version 1.34 and before had an extra 0x00 at the end of the compress array
            try
            {
                dest = UnCompressData(src);
            }
            catch (System.IO.IOException)
            {
                // Take off the unneeded 0x00 at the end of the array.
                src = src.Take(src.Length - 1).ToArray();
                dest = UnCompressData(src);
            }
            catch
            {
                throw;
            }
            return dest;
        }

        /// <summary>
        /// Thin wrappers over the compression library's compressed stream format.
        /// </summary>
        internal static byte[] UnCompressData(byte[] src)
        {
            return Xceed.Compression.Formats.XceedCompressedStreamEx.Decompress(src);
        }
        internal static byte[] CompressData(byte[] src)
        {
            return Xceed.Compression.Formats.XceedCompressedStreamEx.Compress(src);
        }
        /// <summary>
        /// CRC-32 over the whole array, starting from an initial value of 0.
        /// </summary>
        internal static int CalcCrc(byte[] src)
        {
            return Xceed.Compression.Formats.ChecksumStream.CalculateCrc32(src, 0, src.Length, 0);
        }

        /// <summary>
        /// Formats bytes as two uppercase hex digits each. With pStopAtNull, pLength is first cut
        /// to end at the last nonzero byte of the whole array, so {0x0A, 0x1B, 0x00, 0x00} gives
        /// "0A1B"; a start past that byte gives an empty string.
        /// </summary>
        private static string byteArrayToHexString(byte[] pByteArr, int pStart, int pLength, Boolean pStopAtNull)
        {
            int i = pByteArr.Length - 1;
            String hexString;

            if (pStopAtNull)
            {
                for (i = pByteArr.Length - 1; (i >= 0) && (pByteArr[i] == 0); i--)
                    ;
                if (i < 0)
                    i = 0;
            }
            if (pStart > i)
                return String.Empty;
            if (pStart + pLength > i)
                pLength = i - pStart + 1;

            StringBuilder sb = new StringBuilder(pLength);
            for (i = pStart; i < (pLength + pStart); i++)
            {
                sb.Append(String.Format((pByteArr[i] > 0x0f) ? "{0:X}" : "0{0:X}", pByteArr[i]));
            }
            hexString = sb.ToString();

            return hexString;
        }

        /// <summary>
        /// Decodes a byte range in the system default code page, stopping at the first NUL when
        /// asked, and passes the text through Bidi.RearrangeHebrewInString. A range that is empty
        /// or outside the array yields an empty string without reordering.
        /// </summary>
        private static String byteArrToString(byte[] pByteArr, int pStart, int pLength, Boolean pStopAtNull)
        {
            String str = "";
            if ((pStart + pLength <= pByteArr.Length) && (pLength > 0) && (pStart >= 0))
            {
                if (pStopAtNull)
                {
                    //find first null
                    int j;
                    for (j = pStart; j < (pStart + pLength) && pByteArr[j] != 0; j++)
                        ;
                    pLength = j - pStart;
                }
                byte[] bySrc = new byte[pLength];
                Array.Copy(pByteArr, pStart, bySrc, 0, pLength);
                Byte[] bytes = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.Unicode, bySrc);
                Char[] chars1 = new Char[System.Text.Encoding.Unicode.GetCharCount(bytes, 0, bytes.Length)];
                System.Text.Encoding.Unicode.GetChars(bytes, 0, bytes.Length, chars1, 0);
                str = new string(chars1);
                str = Bidi.RearrangeHebrewInString(str);
            }
            return str;
        }
        /// <summary>
        /// Design block layout: a UInt16 length L, then L bytes of binary table data, then
        /// NUL-separated strings in the default code page. The binary part holds column count, key
        /// and row count as UInt16, then one 26-byte record per column. The strings hold the table
        /// name, then each column's name and field descriptions in record order, so spOffset must
        /// advance for every record, even ones not kept.
        /// </summary>
        private static Table restoreTableFromUdtDesignBlock(byte[] designBlock, int numOfRows)
        {
            int designBlockOffset = BitConverter.ToUInt16(designBlock, 0) + 2;
            int headerBlockLen = designBlock.Length - designBlockOffset;
            byte[] headerBlock = new byte[headerBlockLen];
            Array.Copy(designBlock, designBlockOffset, headerBlock, 0, headerBlockLen);
            String[] spBlock = System.Text.Encoding.Default.GetString(headerBlock).Split('\0');
            int spOffset = 0;
            int offset = 2;
            byte[] tableData = new byte[designBlockOffset - 2];
            Array.Copy(designBlock, offset, tableData, 0, tableData.Length);
            Table tbl = new Table();
            int columnCounter = BitConverter.ToUInt16(tableData, 0);
            int lastKeyRow = BitConverter.ToUInt16(tableData, 2);
            int rowsCounter = BitConverter.ToUInt16(tableData, 4);
            tbl.Key = lastKeyRow;
            tbl.Name = spBlock[spOffset];
            spOffset++;
            int data_offset = 6;
            for (int col_num = 1; col_num <= columnCounter; col_num++)
            {
                byte[] columnData = new byte[26];
                Array.Copy(tableData, data_offset, columnData, 0, columnData.Length);
                data_offset += 26;
                // Record layout: type at 2, field count at 6, key at 8, string length at 10,
                // read-only flag at 12, part-of-project flag at 13, format view at 14, min at 18
                // and max at 22.
                FieldType type = (FieldType)BitConverter.ToUInt16(columnData, 2);
                Column newCol;
                switch (type)
                {
                    case FieldType.Boolean:
                        newCol = new ColumnBoolean(tbl, col_num - 1);
                        break;
                    case FieldType.Int16:
                    case FieldType.Int32:
                    case FieldType.UInt32:
                    case FieldType.Byte:
                    case FieldType.UInt16:
                        newCol = new ColumnNumeric(tbl, col_num - 1);
                        ColumnNumeric ncol = (newCol as ColumnNumeric);
                        ncol.FormatView = (FormatView)(columnData[14]);
                        // UInt32 bounds are read unsigned so that values above Int32.MaxValue stay
                        // positive.
                        if (type != FieldType.UInt32)
                        {
                            int minVal = BitConverter.ToInt32(columnData, 18);
                            int maxVal = BitConverter.ToInt32(columnData, 22);
                            ncol.Min = minVal;
                            ncol.Max = maxVal;
                        }
                        else
                        {
                            UInt32 minVal = BitConverter.ToUInt32(columnData, 18);
                            UInt32 maxVal = BitConverter.ToUInt32(columnData, 22);
                            ncol.Min = minVal;
                            ncol.Max = maxVal;
                        }
                        break;
                    case FieldType.Float:
                        newCol = new ColumnFloat(tbl, col_num - 1);
                        break;
                    case FieldType.String:
                        newCol = new ColumnString(tbl, col_num - 1);
                        int maxLength = BitConverter.ToUInt16(columnData, 10);
                        (newCol as ColumnString).MaxLength = maxLength;
                        break;
                    case FieldType.Timer:
                        newCol = new ColumnTimer(tbl, col_num - 1);
                        break;
                    case FieldType.AddressOfMI:
                    case FieldType.AddressOfML:
                    case FieldType.AddressOfSI:
                    case FieldType.AddressOfSL:
                    case FieldType.AddressOfMB:
                    case FieldType.AddressOfInput:
                    case FieldType.AddressOfOutput:
                    case FieldType.AddressOfDW:
                    case FieldType.AddressOfSDW:
                    case FieldType.AddressOfTimer:
                    case FieldType.AddressOfXB:
                    case FieldType.AddressOfXI:
                    case FieldType.AddressOfXL:
                    case FieldType.AddressOfXDW:
                        newCol = new ColumnNumeric(tbl, col_num - 1);
                        ncol = (newCol as ColumnNumeric);
                        ncol.FormatView = FormatView.Decimal;
                        ncol.Min = 0;
                        ncol.Max = 0;
                        break;
                    // Unknown types produce no column, but their strings are still skipped below.
                    default:
                        newCol = null;
                        break;
                }
                if (newCol != null)
                {
                    int fieldsCount = BitConverter.ToUInt16(columnData, 6);
                    int key = BitConverter.ToUInt16(columnData, 8);
                    newCol.Key = key;
                    newCol.ReadOnly = Convert.ToBoolean(columnData[12]);
                    newCol.PartOfProject = Convert.ToBoolean(columnData[13]);
                    newCol.Name = spBlock[spOffset];
                    newCol.Type = type;
                    spOffset++;
                    if (type == FieldType.String)
                    {
                        newCol.InitFieldsDescriptionsArray(1);
                        newCol.SetFieldDescription(0, spBlock[spOffset]);
                        spOffset += (int)fieldsCount; //fieldsCount is actually the str length
                    }
                    else if (fieldsCount > 0)
                    {
                        newCol.InitFieldsDescriptionsArray(fieldsCount);
                        for (int i = 0; i < fieldsCount; i++)
                        {
                            newCol.SetFieldDescription(i, spBlock[spOffset]);
                            spOffset++;
                        }
                    }
                    // Only columns with PartOfProject false are added, keyed by name, so
                    // part-of-project columns never reach Columns here. The position col_num - 1
                    // passed to each constructor still counts every record.
                    if (!newCol.PartOfProject)
                        tbl.Columns.Add(newCol.Name, newCol);
                }
                else
                {
                    // Maintain array offset
                    spOffset++;
                    int fieldsCount = BitConverter.ToUInt16(columnData, 6);
                    spOffset += fieldsCount;
                }
            }
            // The header's row count overrides the design's own count unless the header's count is
            // zero.
            if (rowsCounter != numOfRows && numOfRows != 0)
                rowsCounter = numOfRows;
            tbl.RowsCount = rowsCounter;
            return tbl;
        }
    }
}
