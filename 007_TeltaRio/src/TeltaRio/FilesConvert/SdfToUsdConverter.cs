/*
 * Converts binary SD files into USD files. The SD files are read as fixed 512-byte rows, and the
 * extension picks the parser: alarm, data table and log files are decoded row by row here, while
 * trend and full data table files are handed to the Evteria converters. Convert mirrors the source
 * subfolder under the destination root, then prvConvert opens the file on the shared _oFS/_oBR
 * pair. The row parsers pull 5,242,880-byte chunks through prvGetChunkFromFileStream and slice
 * them into rows. Each parser keeps a list of SplitItem entries, one per output file, and
 * prvLogExist finds the entry for a table seen again so its later data is appended through
 * _sdObjUtil instead of opening a new file. Parsers end by closing the reader and calling
 * StopWriteSession, and their lists are then added to the holder set through ConvertResultHolder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using VelmeVan;
using BelraRex;
using SolveLor;
using TeltaRio.FilesConvert;
using LantaBex;
using Table = LantaBex.Table;
using System.Linq;
using BelraRex.Objects;


namespace TeltaRio.FilesConvert
{
    /// <summary>
    /// Every Convert call reuses the same stream fields, _sdObjUtil and _dstFolder, so one instance
    /// handles one file at a time; Dispose releases the handles of the last file opened.
    /// </summary>
    class SdfToUsdConverter : ConverterBase, IDisposable
    {
        #region ** [Constants] **
        /// <summary>
        /// In SD file the number of data bytes in each row is 512 bytes.
        /// </summary>
        private const int FILE_ROW_LENGTH = 512;
        /// <summary>
        /// Number of bytes of check sum at the beginning of each row in SD file.
        /// </summary>
        private const int CHKSUM_SIZE = 4;
        /// <summary>
        /// The reading length needed to read 10,240 rows. 5 MB
        /// </summary>
        private const int READ_CHUNK_LENGTH = 10240 * FILE_ROW_LENGTH;
        /// <summary>
        /// USD file extension.
        /// </summary>
        private const string FILE_EXTENSION = ".usd";
        /// <summary>
        /// Exposes the .usd extension so UsdToExcelConverter can recognize the files this class
        /// writes.
        /// </summary>
        internal static string UsdFileExtension
        {
            get { return FILE_EXTENSION; }
        }
        /// <summary>
        /// Alarms file extension.
        /// </summary>
        internal const string FILE_EXTENSION_ALARMS = ".ual";
        /// <summary>
        /// Log file extension.
        /// </summary>
        internal const string FILE_EXTENSION_LOG = ".ulg";
        /// <summary>
        /// Data Table file extension.
        /// </summary>
        internal const string FILE_EXTENSION_DATA_TABLES = ".udt";
        /// <summary>
        /// Trend file extension.
        /// </summary>
        internal const string FILE_EXTENSION_TRENDS = ".utr";
        /// <summary>
        /// Full Data Table file extension.
        /// </summary>
        internal const string FILE_EXTENSION_FULL_DATA_TABLES = ".fdt";

        /// <summary>
        /// The version of binary design block data.
        /// </summary>
        private const byte BLOCK_VERSION = 100;
        /// <summary>
        /// The version of binary design block data.
        /// </summary>
        private const byte BLOCK_VERSION_WITH_PLC_NAME = 101;
        /// <summary>
        /// The version of binary design block data.
        /// </summary>
        private const byte BLOCK_VERSION_WITH_TABLE_KEY_OPERAND = 103;
        /// <summary>
        /// The version of Alarms history file.
        /// </summary>
        private const byte ALARMS_STRUCT_VERSION = 2;
        /// <summary>
        /// The subfolder of the selected SD root folder that will contain all converted USD files.
        /// </summary>
        private const string CONVERTED_FILES_FOLDER_NAME = "Converted USD Files";
        #endregion

        #region ** [Members] **
        /// <summary>
        /// Output Folder.
        /// </summary>
        private string _dstFolder = string.Empty;
        /// <summary>
        /// SD file length.
        /// </summary>
        private long _fileLength = 0;

        /// <summary>
        /// The stream and its reader are reopened for each source file by prvSetFileToProcess and
        /// are shared by every parser.
        /// </summary>
        System.IO.FileStream _oFS;
        System.IO.BinaryReader _oBR;
        /// <summary>
        /// A new instance is created in Convert for every source file; it writes and appends the
        /// USD outputs, and each parser ends by calling StopWriteSession on it.
        /// </summary>
        SolveLor.clsSdObjects _sdObjUtil;

        /// <summary>
        /// Accumulates summary of all the converted files.
        /// </summary>
        private List<SplitItem> _convertResult;
        #endregion

        #region ** [Properties] **
        #region ** [ImplementedMethodsRegion] **

        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pSrcFolder"></param>
        /// <param name="pSrcFilePath"></param>
        /// <param name="pDstFolder"></param>
        /// <returns></returns>
        internal override bool Convert(string pSrcFolder, string pSrcFilePath, string pDstFolder, out bool corruptedOrMissingData)
        {
            // The flag starts false, so a canceled call reports nothing corrupted.
            corruptedOrMissingData = false;
            // Once canceled, every later call returns true at once without opening the file.
            // Otherwise the file's folder, minus the source root prefix, is mirrored under
            // pDstFolder: source C:\SD with file C:\SD\A\x.udt gives \A. The file must therefore
            // lie under pSrcFolder, or Remove throws.
            if (_canceled)
            {
                return true;
            }
            //Get the file path relative to the source folder path.
            string relativeFilePath = Path.GetDirectoryName(pSrcFilePath).Remove(0, pSrcFolder.Length);
            //Optionally, create the destination folder (it exists already in case its a second file), and set _dstFolder accordingly.
            prvCreateDestinationFolder(pDstFolder, relativeFilePath);
            _sdObjUtil = new clsSdObjects();
            // prvConvert returns false only when the data table parser found rows missing, which
            // is reported as corruptedOrMissingData. The method itself returns true unless
            // something throws.
            corruptedOrMissingData = !prvConvert(pSrcFilePath);
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        internal override bool IsFileSupported(string pFileName)
        {
            // Lower-casing makes the match case-insensitive. Plain .usd files are not in the list,
            // so converted output is never converted again.
            string fileExtension = Path.GetExtension(pFileName).ToLower();
            if (fileExtension == FILE_EXTENSION_ALARMS ||
                fileExtension == FILE_EXTENSION_DATA_TABLES ||
                fileExtension == FILE_EXTENSION_LOG ||
                fileExtension == FILE_EXTENSION_TRENDS ||
                fileExtension == FILE_EXTENSION_FULL_DATA_TABLES)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        internal override string GetStatusMessage(string pFileName)
        {
            return "Converting '" + pFileName + "' file to USD format";
        }

        #endregion

        internal List<SplitItem> ConvertResultHolder
        {
            // Optional; when it is never set, each file's result list stays local to prvConvert.
            set { _convertResult = value; }
        }

        internal string DestFolderName
        {
            get { return CONVERTED_FILES_FOLDER_NAME; }
        }
        #endregion

        #region ** [IDisposable] **
        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
            // Called on shutdown and also by prvSetFileToProcess before each file, so the previous
            // file's handles are released before the next file is opened.
            if (_oFS != null)
            {
                _oFS.Close();
                _oFS.Dispose();
            }
            if (_oBR != null)
            {
                _oBR.Close();
            }
        }
        #endregion

        #region ** [Methods] **

        private bool prvConvert(string pFileName)
        {
            // bRes stays true for alarm, log and trend files and for unknown extensions; only the
            // two data table parsers can change it.
            bool bRes = true;
            List<SplitItem> convertResult = new List<SplitItem>();

            // The stream is opened before dispatch even for trend and full data table files, which
            // the Evteria classes read by path themselves.
            prvSetFileToProcess(pFileName);
            switch (Path.GetExtension(pFileName).ToLower())
            {
                case FILE_EXTENSION_ALARMS:
                    //No adaptation really needed. Just have to support alarm history files with plc name.
                    prvConvertAlarmFile(pFileName, convertResult);
                    break;
                case FILE_EXTENSION_DATA_TABLES:
                    bRes = prvConvertDataTableFile(pFileName, convertResult);
                    break;
                case FILE_EXTENSION_LOG:
                    prvConvertLogFile(pFileName, convertResult);
                    break;
                case FILE_EXTENSION_TRENDS:
                    prvConvertTrendFile(pFileName, convertResult);
                    break;
                case FILE_EXTENSION_FULL_DATA_TABLES:
                    //Full data table exported to USD file.
                    bRes = prvConvertFullDataTableFile(pFileName, convertResult);
                    break;
            }
            // Results are gathered per file and merged into the shared holder only after the
            // parser has finished.
            if (_convertResult != null)
            {
                _convertResult.AddRange(convertResult);
            }
            return bRes;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        private void prvSetFileToProcess(string pFileName)
        {
            Dispose();

            _fileLength = 0;

            // The stream is opened read-only, and _fileLength caches its length so
            // prvGetChunkFromFileStream can compute how much remains.
            _oFS = new FileStream(pFileName, FileMode.Open, FileAccess.Read);
            _oBR = new BinaryReader(_oFS);

            _fileLength = _oFS.Length;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        private void prvConvertAlarmFile(string pFileName, List<SplitItem> pConvertedFiles)
        {
            // Each alarm row stands alone. After the 4-byte checksum it holds a 28-byte header
            // followed by that many fixed-size alarm records: byte 0 must be zero, byte 1 is the
            // version, byte 2 is the record count, byte 3 is skipped, bytes 4..7 are the UID and
            // bytes 8..27 are the PLC name.
            Table tmpBD = null;
            byte[] data;
            byte[] alarmData;
            byte[] rowData = new byte[FILE_ROW_LENGTH];
            int readLen = 0;
            int start;
            // Numbers new output files _1, _2, and so on, in the order their tables first appear.
            int currFileIdx = 1;
            long rowCount = 0;
            bool chkSumOK = true;
            byte numberOfRows = 0;
            string savePath = string.Empty;
            SplitItem saveItem = null;
            data = null;

            // Read a chunk of SD file at a time
            while (!_canceled && 
                    (readLen = prvGetChunkFromFileStream(ref data)) > 0)
            {
                rowCount += readLen;
                start = 0;

                // Process one row at a time
                do
                {
                    // Get one row of the chunk
                    Array.Copy(data, start, rowData, 0, FILE_ROW_LENGTH);
                    byte[] rData = prvCheckAndRemoveChkSum(ref chkSumOK, rowData);
                    start += FILE_ROW_LENGTH;
                    // A failed checksum breaks only the row loop, dropping the rest of this chunk;
                    // the outer loop still reads the next chunk.
                    if (!chkSumOK)
                    {
                        break;
                    }

                    //_____(1 byte * 2 Checksum = 255)____(1byte * 2 )____(4 bytes)________(4 bytes)______(20 bytes) = 285 bytes
                    //| Last Row || Version || Sub Table||    UID  | |       Plc Name     ||  VR_AlarmLogRec
                    if (rData[0] != 0)
                    {
                        // A nonzero byte 0 drops the rest of the chunk, just like a checksum
                        // failure.
                        chkSumOK = false;
                        break;
                    }
                    // Only structure version 2 rows are decoded; any other version also drops the
                    // rest of the chunk.
                    if (ALARMS_STRUCT_VERSION != rData[1])
                    {
                        chkSumOK = false;
                        break;
                    }
                    int offset = 2;

                    //Read number of actual records.
                    numberOfRows = rData[offset];
                    // The count occupies byte 2 and byte 3 is skipped, so the UID starts at byte
                    // 4.
                    offset += 2;

                    //Get UID and Plc name in this row
                    tmpBD = new Table();
                    // Every alarm row gets the same Key, Name and DesignCRC; only the UID and PLC
                    // name vary from row to row.
                    tmpBD.Key = -2;
                    tmpBD.Name = clsSdObjects.AlarmsLogTableName;
                    tmpBD.DesignCRC = 0;

                    tmpBD.UniqueNumber = BitConverter.ToUInt32(rData, offset);
                    offset += 4;
                    tmpBD.PlcName = clsByteArrSrv.ByteArrToString(rData, offset, 20, true);
                    // Records start at byte 28 of the 508-byte checksum-free row, which leaves 480
                    // bytes for them.
                    offset += 20;

                    //The records of this row must fit inside the row data.
                    if ((long)clsAlarm.BinaryDataLength * numberOfRows > rData.Length - offset)
                    {
                        // A row that claims more records than fit in those 480 bytes is rejected.
                        // The long cast computes the product in 64 bits.
                        chkSumOK = false;
                        break;
                    }

                    // On a match, prvLogExist swaps tmpBD for the stored Table and returns that
                    // table's save path.
                    if (!prvLogExist(ref tmpBD, pConvertedFiles, ref savePath))
                    {
                        //Log does not exist create a new one
                        tmpBD.NumberOfRows = numberOfRows;
                        // Only the declared records are copied; unused bytes at the end of the row
                        // are ignored.
                        alarmData = new byte[clsAlarm.BinaryDataLength * tmpBD.NumberOfRows];
                        Array.Copy(rData, offset, alarmData, 0, alarmData.Length);
                        tmpBD.Data = alarmData;
                        saveItem = new SplitItem(String.Empty, tmpBD);
                        // The new file path has the form <dst>\<source name>_<n>.usd.
                        saveItem.SavePath = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pFileName) + "_" + currFileIdx + FILE_EXTENSION;
                        currFileIdx++;
                        _sdObjUtil.CreateSdObject(saveItem.SavePath, tmpBD);
                        pConvertedFiles.Add(saveItem);
                    }
                    else
                    {
                        //Append new records to existing log
                        tmpBD.NumberOfRows = numberOfRows;
                        alarmData = new byte[clsAlarm.BinaryDataLength * tmpBD.NumberOfRows];
                        Array.Copy(rData, offset, alarmData, 0, alarmData.Length);
                        tmpBD.Data = alarmData;
                        // For a table already written, only this row's records are appended to its
                        // file.
                        _sdObjUtil.AppendDataTo(savePath, tmpBD);
                    }

                } while (!_canceled && (start < readLen));
            }
            // Each parser closes the shared reader itself before ending the write session.
            _oBR.Close();
            _sdObjUtil.StopWriteSession();
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        private void prvConvertTrendFile(string pFileName, List<SplitItem> pConvertedFiles)
        {
            // The output keeps the source name with .usd in the destination folder. The SplitItem,
            // with a Table that carries only the name, is recorded only when the Evteria converter
            // reports success.
            string trendFilePath = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pFileName) + SdfToUsdConverter.UsdFileExtension;
            Evteria.TrendConverter.ConvertFromBinary converter = new Evteria.TrendConverter.ConvertFromBinary(pFileName, trendFilePath);
            if (converter.Convert())
            {
                Table td = new Table();
                td.Name = Path.GetFileNameWithoutExtension(pFileName);
                SplitItem si = new SplitItem(trendFilePath, td);
                pConvertedFiles.Add(si);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="pConvertedFiles"></param>
        /// <returns></returns>
        private bool prvConvertFullDataTableFile(string pFileName, List<SplitItem> pConvertedFiles)
        {
            bool bRes = false;
            Table tbl = null;
            SplitItem saveItem = new SplitItem(null, null);
            List<string> fileNamesList = new List<string>();
            try
            {
                // The Evteria reader parses the whole FDT file by path; _oBR is not read here.
                Evteria.DataTables.DataTables allDataTables = new Evteria.DataTables.DataTables(pFileName, Evteria.DataTables.FileType.FDT);
                foreach (Evteria.DataTables.Table tab in allDataTables.Tables)
                {
                    //New USD object from existing full table
                    tbl = new Table(tab);
                    //Insert data into the new USD object
                    //We exclude header row from binary output
                    tbl.Data = tab.GetBinaryDataFromCells(0, 0, tab.Rows.Count() - 1, tab.Columns.Count() - 1, false, true);
                    //Save new SD file in the converted files array
                    saveItem = new SplitItem(String.Empty, tbl);
                    // The path uses each table's FileName, giving <dst>\<source
                    // name>_<FileName>.usd.
                    saveItem.SavePath = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pFileName) + "_" + tbl.FileName + FILE_EXTENSION;
                    _sdObjUtil.CreateSdObject(saveItem.SavePath, tbl);
                    pConvertedFiles.Add(saveItem);
                }
                _oBR.Close();
                _sdObjUtil.StopWriteSession();
                bRes = true;
            }
            catch
            {
                // Any failure propagates to the caller, so bRes comes back true only when every
                // table was written.
                bRes = false;
                throw;
            }
            return bRes;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        private bool prvConvertDataTableFile(string pFileName, List<SplitItem> pConvertedFiles)
        {
            // A data table file holds header rows followed by raw data rows. A header either
            // starts a table or begins another block of a table already seen, and the
            // checksum-stripped bytes of each data row are concatenated onto the current table.
            // Data gathered since a table's previous header is flushed on its next header or at
            // the end of the file.
            int offset = 0;
            int readLen = 0;
            int i;
            int currFileIdx = 1;
            // Counts the recognized header rows, including any later skipped for a bad meta size;
            // the count is used to detect single-table files.
            int nDataTableCount = 0;

            byte[] rowData;
            byte[] data;
            byte[] raw_data;
            byte[] rData;
            byte[] sData;
            // Receives the last 16 bytes of a header row, from which the key string is decoded.
            byte[] serverState = new byte[16];

            bool bResult;
            bool isFirstChunk = true;
            bool chkSumOK = false;

            bool dataMissing = false;
            // Follows flag bit 4 of each header row and defaults to true.
            bool keyIsHex = true;

            // Version Information
            short metaSize = 0;
            short dataSize = 0;
            short userCount = 0;

            string savePath = string.Empty;
            string keyString = string.Empty;

            byte blockVersion = 0;

            Table tmpBD = null;
            SplitItem saveItem = new SplitItem(String.Empty, null);

            // File names already used in this source file, kept so that output paths stay
            // distinct.
            List<string> filePathSearchList = new List<string>();

            

            rowData = new byte[FILE_ROW_LENGTH];

            data = null;
            rData = null;


            // Read a chunk of SD file at a time
            while (!_canceled &&
                    (readLen = prvGetChunkFromFileStream(ref data)) > 0)
            {
                i = 0;
                // The type check runs once, on the first chunk; unless byte 6 of the first row is
                // 1, nothing is converted.
                if (isFirstChunk)
                {
                    isFirstChunk = false;
                    // Check that first data in first row is OS_DESIGN Type
                    if (1 != data[6])
                    {
                        // The file type is not DATA_TABLE! exit now!
                        break;
                    }
                }
                // ###################################################################
                //                   Convert a single data table
                // ###################################################################

                do
                {
                    // Get one row of the chunk
                    Array.Copy(data, i, rowData, 0, FILE_ROW_LENGTH);
                    i += FILE_ROW_LENGTH;

                    // Check if this is chunk is a header or data chunk
                    if (prvIsHeaderChunk(rowData))
                    {
                        // Reaching here means prvIsHeaderChunk decompressed this row's meta block.
                        // The row is then parsed again from its raw 512 bytes, so offsets count
                        // from the start of the row.
                        nDataTableCount++;
                        tmpBD = new Table();
                        // Build a new data base object
                        // (1 byte Version)
                        blockVersion = rowData[4];
                        // (8 bytes Server State)
                        offset = (1 /* OS_DESIGN   */+
                                  1 /* Version     */+
                                  1 /* serverstate */+
                                  1 /* runstat     */+
                                  4 /* AppVersion  */);

                        // 4 bytes unique number; little-endian
                        tmpBD.UniqueNumber = BitConverter.ToUInt32(rowData, offset);
                        // Fields are read from byte 8: the UID at 8, the OS version at 12, the
                        // meta size at 16 and the compressed meta from 18.
                        offset += 4;
                        tmpBD.OsVersion = BitConverter.ToUInt32(rowData, offset);
                        offset += 4;
                        // 2 bytes meta size; little-endian
                        metaSize = BitConverter.ToInt16(rowData, offset);
                        offset += 2;
                        int metaOffset = offset;

                        // A meta size outside 1..511 skips the row. Inside a do-while, continue
                        // jumps to the loop test, and the fresh tmpBD stays the current table.
                        if (metaSize <= 0 ||
                            metaSize >= FILE_ROW_LENGTH)
                        {
                            // table is not be proccissed!
                            continue;
                        }

                        // Read Meta Data
                        offset += metaSize; // SKIP META
                        // Trace with metaSize 100: the meta spans 18..117 and DesignCRC sits at
                        // 118. Two bytes are skipped, the user count sits at 124, and DbDesighCRC
                        // is read at 126 without advancing. Sixteen bytes are then skipped to the
                        // flags at 142, and the data size sits at 144.
                        tmpBD.DesignCRC = BitConverter.ToInt32(rowData, offset);
                        offset += 4;

                        offset += 2;
                        // User Count
                        userCount = BitConverter.ToInt16(rowData, offset);
                        offset += 2;

                        // The header's user count becomes the row count; the existing-table branch
                        // resets it to this value after each flush.
                        tmpBD.NumberOfRows = userCount;

                        tmpBD.DbDesighCRC = BitConverter.ToInt32(rowData, offset);

						// Data Size
						offset += 16;

                        // Key operand format flag
                        if ((BitConverter.ToInt16(rowData, offset) & 4) != 0)
                        {
                            // When bit 4 is set the key bytes are read as text; when it is clear
                            // they are turned into a hex string.
                            keyIsHex = false;
                        }
                        else
                        {
                            keyIsHex = true;
                        }
                        offset += 2;

                        dataSize = BitConverter.ToInt16(rowData, offset);
                        if (dataSize <= 0)
                        {
                            // A non-positive data size falls back to 8 bytes. Trace: a dataSize of
                            // 10 at offset 144 moves offset to 156.
                            dataSize = 8;
                        }
                        
                        // Skip over meta data
                        offset += 2 + dataSize;

                        //Handling new version requirement for adding server selections. (8 bytes)
                        keyString = string.Empty;
                        // Versions 103 and above carry 8 more bytes here and a 16-byte key in
                        // bytes 496..511 of the row.
                        if (blockVersion >= BLOCK_VERSION_WITH_TABLE_KEY_OPERAND)
                        {
                            offset += 8;

							//take bytes from the end of the row and decode them into keystring
							Array.Copy(rowData, FILE_ROW_LENGTH - serverState.Length, serverState, 0, serverState.Length);
                            if (keyIsHex)
                            {
                                keyString = clsByteArrSrv.ByteArrayToHexString(serverState, 0, serverState.Length, true);
                            }
                            else
                            {
                                keyString = clsByteArrSrv.ByteArrToString(serverState, 0, serverState.Length, true);
                            }
							tmpBD.KeyString = keyString;
                        }
                        
                        // The column-selection and PLC name fields are read only while offset
                        // stays below 482, which is 512 minus 30.
                        if (offset < FILE_ROW_LENGTH - 30/*Number of bytes required to read before the next if statement*/)
                        {
                            //Handling BLOCK_VERSION_WITH_PLC_NAME
                            // Skip over Column User Selections
                            dataSize = BitConverter.ToInt16(rowData, offset);


                            // Skips a 2-byte length and that many column-selection bytes.
                            offset += 2 + dataSize;


                            // Get Plc Name
                            if (blockVersion >= BLOCK_VERSION_WITH_PLC_NAME)
                            {
                                // Versions 101 and above read a 21-byte PLC name when offset + 21
                                // stays below 482; otherwise PlcName is set to the UID in decimal.
                                if ((offset + 21) < FILE_ROW_LENGTH - 30)
                                {
                                    List<char> invalidFileChars = new List<char>(Path.GetInvalidFileNameChars());
                                    // Leading bytes that are invalid file name characters are
                                    // skipped, stopping at byte 491 at most.
                                    while (invalidFileChars.Contains((char)rowData[offset]) && offset < (FILE_ROW_LENGTH - 21))
                                    {
                                        offset++;
                                    }
                                    tmpBD.PlcName = clsByteArrSrv.ByteArrToString(rowData, offset, 21, true);
                                    offset += 21;
                                }
                                else
                                {
                                    tmpBD.PlcName = tmpBD.UniqueNumber.ToString();
                                }
                            }
                        }

                        // Decides whether this header starts a new output file or continues one
                        // already written from this source file.
                        if (!prvLogExist(ref tmpBD, pConvertedFiles, ref savePath))
                        {
                            rData = null;

                            // Decompress data
                            raw_data = new byte[metaSize];
                            // The meta bytes saved at metaOffset are decompressed and restored
                            // into the table design.
                            Array.Copy(rowData, metaOffset, raw_data, 0, metaSize);

                            try
                            {

                                // A failed or throwing decompression leaves bResult false, so the
                                // table is not saved. Its data rows still gather on tmpBD, but
                                // they are never written because the table is not in
                                // pConvertedFiles.
                                bResult = clsByteArrSrv.DecompressZipSafe(raw_data, ref rData);
                            }
                            catch (Exception ex)
                            {
                                bResult = false;
                            }

                            if (bResult)
                            {
                                bResult = tmpBD.RestoreFromBinDesign(rData);
                                // The key decoded from this row is set again after the restore, so
                                // this is the value that gets saved.
                                tmpBD.KeyString = keyString; 
                            }

                            if (bResult)
                            {
                                saveItem = new SplitItem(string.Empty, tmpBD);

                                // The loop relies on FileName changing as FileNameIndex grows, and
                                // runs until it produces a name not yet used in this source file.
                                while (filePathSearchList.Contains(tmpBD.FileName))
                                {
                                    tmpBD.FileNameIndex++;
                                }
                                filePathSearchList.Add(tmpBD.FileName);

                                // If IsByteArrayContainFileNameChars flags the name's
                                // Encoding.Default bytes, those characters are replaced with
                                // underscores before <dst>\<source name>_<name>.usd is built.
                                if (clsByteArrSrv.IsByteArrayContainFileNameChars(Encoding.Default.GetBytes(tmpBD.FileName)))
                                {
                                    saveItem.SavePath = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pFileName) + "_"
                                                        + clsByteArrSrv.ReplaceIllegalFileNameCharsWithUnlerlineChar(Encoding.Default.GetBytes(tmpBD.FileName)) + FILE_EXTENSION;
                                }
                                else
                                {
                                    saveItem.SavePath = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pFileName) + "_" + tmpBD.FileName + FILE_EXTENSION;
                                }

                                
                                currFileIdx++;
                                // The file is created from the header alone; data rows that arrive
                                // later are written by the appends in this method.
                                _sdObjUtil.CreateSdObject(saveItem.SavePath, tmpBD);
                                pConvertedFiles.Add(saveItem);
                            }
                        }
                        else
                        {
                            // Log exists, append to it
                            bResult = true;
                            // tmpBD is now the stored Table. It holds the rows gathered since its
                            // previous header, and they are appended using that header's row
                            // count.
                            _sdObjUtil.AppendDataTo(savePath, tmpBD);
                            // Example: 10 rows of 50 bytes need 500 bytes. If only 400 were
                            // gathered, the gap is logged to ErrorLog.txt in the destination
                            // folder and the method will report missing data.
                            if ((tmpBD.RowSizeInBytes * tmpBD.NumberOfRows) > tmpBD.Data.Length)//This also checks if actual sized table was recovered
                            {
                                string filePath = "ErrorLog.txt";
                                using (StreamWriter sw = File.AppendText(_dstFolder + "\\" + filePath))
                                {
                                    sw.WriteLine("The file '" + savePath + "' have some missing data. Some of the rows might contain corrupted data or be filled with zeroes.");
                                }
                                dataMissing = true;
                            }
                            // Clearing Data and loading this header's user count starts the next
                            // block of the same table.
                            tmpBD.Data = new byte[0];
                            tmpBD.NumberOfRows = userCount;
                        }
                    }
                    else if (tmpBD != null)
                    {
                        // Concatenate Table Data in OLD Format; rows before any header belong to
                        // no table and are passed over.
                        sData = prvCheckAndRemoveChkSum(ref chkSumOK, rowData);
                        // The 508 checksum-free bytes of each data row are appended by copying the
                        // old Data and the new bytes into a larger array.
                        raw_data = new byte[tmpBD.Data.Length + sData.Length];
                        Array.Copy(tmpBD.Data, 0, raw_data, 0, tmpBD.Data.Length);
                        Array.Copy(sData, 0, raw_data, tmpBD.Data.Length, sData.Length);
                        tmpBD.Data = raw_data;
                    }

                } while (!_canceled && i < readLen);
            }
            _oBR.Close();

            // A table whose Data is not empty still holds rows gathered after its last header.
            // They are written here, with the same size check and error log entry.
            foreach (SplitItem split in pConvertedFiles)
            {
                if (split.Item.Data.Length != 0 )//This means we partially recovered rows, and thus must append row info to file.
                {
                    _sdObjUtil.AppendDataTo(split.SavePath, split.Item);
                    if ((split.Item.RowSizeInBytes * split.Item.NumberOfRows) > split.Item.Data.Length)
                    {
                        string filePath = "ErrorLog.txt";
                        using (StreamWriter sw = File.AppendText(_dstFolder + "\\" + filePath))
                        {
                            sw.WriteLine("The file '" + split.SavePath + "' have some missing data. Some of the rows might contain corrupted data or be filled with zeroes.");
                        }
                        dataMissing = true;
                    }
                }
            }
            if (nDataTableCount == 1 && pConvertedFiles.Count > 0)
            {
                //For single table conversion SourceFilePath doesn't necessarily contain SourceFolder by default. It is configured to contain rest of path
                //relative to SourceFolder, thus it is overwritten with pFileName, which is the entire path.
                pConvertedFiles[0].SourceFilePath = pFileName;
            }


            // Returns false when any size check found fewer bytes than the rows need; Convert
            // reports that as corrupted or missing data.
            _sdObjUtil.StopWriteSession();
            return !dataMissing;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="pConvertedFiles"></param>
        private void prvConvertLogFile(string pFileName, List<SplitItem> pConvertedFiles)
        {
            // Every row of a log file is one record: a header describing its table, followed by
            // that record's bytes. Records of a table already seen are appended to that table's
            // file.
            int offset = 0;
            int readLen = 0;
            int i;
            int currFileIdx = 1;
            
            byte[] rowData;
            byte[] data;
            byte[] rData;
            byte[] sData;

            bool bResult;
            bool isFirstChunk = true;

            // Version Information
            short metaSize;
            short dataSize = 0;

            string savePath = string.Empty;
  
            byte blockVersion = 0;

            SplitItem saveItem = new SplitItem(String.Empty, null);

            rowData = new byte[FILE_ROW_LENGTH];

            data = null;
            rData = null;
            sData = null;
            // Read a chunk of SD file at a time
            while (!_canceled &&
                    (readLen = prvGetChunkFromFileStream(ref data)) > 0)
            {
                i = 0;
                // Conversion runs only if byte 6 of the first row is 2.
                if (isFirstChunk)
                {
                    isFirstChunk = false;
                    // Check that first data in first row is OS_DESIGN Type
                    if (2 != data[6])
                    {
                        // The file type is not LOG_MATRIX! exit now!
                        break;
                    }
                }
                // ###################################################################
                //                   Convert a single data table
                // ###################################################################

                do
                {
                    // Get one row of the chunk
                    Array.Copy(data, i, rowData, 0, FILE_ROW_LENGTH);
                    i += FILE_ROW_LENGTH;

                    // A new Table is built for every row; prvLogExist replaces it with the stored
                    // one when the table was seen before.
                    Table tmpLB = new Table();
                    // Build a new data base object
                    // (1 byte Version)
                    blockVersion = rowData[4];
                    // (8 bytes Server State)
                    offset = (1 /* OS_LOG       */+
                              1 /* Version     */+
                              1 /* serverstate */+
                              1 /* runstat     */+
                              4 /* AppVersion  */);

                    // 4 bytes unique number; little-endian
                    tmpLB.UniqueNumber = BitConverter.ToUInt32(rowData, offset);
                    // The layout starts at byte 8: the UID at 8, the row index at 12, the meta
                    // size at 14 and the compressed meta from 16, followed by DesignCRC.
                    offset += 4;
                    // Record Row Idx 
                    tmpLB.RowIndex = BitConverter.ToInt16(rowData, offset);
                    offset += 2;
                    // 2 bytes meta size; little-endian
                    metaSize = BitConverter.ToInt16(rowData, offset);
                    offset += 2;
                    // A meta size outside 1..511 skips the whole row through continue.
                    int metaOffset = offset;

                    if (metaSize <= 0 ||
                        metaSize >= FILE_ROW_LENGTH)
                    {
                        // table is not be proccissed!
                        continue;
                    }

                    // Read Meta Data
                    offset += metaSize; // SKIP META
                    // Trace with metaSize 40: the meta spans 16..55, DesignCRC sits at 56 and the
                    // user data length at 60.
                    tmpLB.DesignCRC = BitConverter.ToInt32(rowData, offset);
                    offset += 4;
                    
                    if (!prvLogExist(ref tmpLB, pConvertedFiles, ref savePath))
                    {
                        rData = null;

                        // Decompress data
                        byte[] raw_data = new byte[metaSize];
                        Array.Copy(rowData, metaOffset, raw_data, 0, metaSize);

                        // Read Table User Count
                        dataSize = BitConverter.ToInt16(rowData, offset);

                        // Skip User Data: [nMetaDetailSize(2bytes) + nMetaDetailSize + 12 bytes
                        offset += 2 + dataSize;
                        // Twelve further bytes follow the user data, before the optional PLC name.
                        offset += 12;

                        // The PLC name is read only when the version equals 101 exactly, whereas
                        // data table headers accept 101 and above.
                        if (blockVersion == BLOCK_VERSION_WITH_PLC_NAME)
                        {
                            tmpLB.PlcName = clsByteArrSrv.ByteArrToString(rowData, offset, 21, true);
                            offset += 21;
                        }


                        try
                        {

                            bResult = clsByteArrSrv.DecompressZipSafe(raw_data, ref rData);
                        }
                        catch (Exception ex)
                        {
                            bResult = false;
                        }
                        if (bResult)
                        {
                            bResult = tmpLB.RestoreFromBinDesign(rData);

                            // After Restoring from binary metadata the number of rows is wrong so fix it here
                            tmpLB.NumberOfRows = 1;
                        }
                        
                        // The record is kept only if it fits inside the row. For example, offset
                        // 100 with a 400-byte record passes, while a 420-byte record fails and the
                        // row is dropped.
                        if (bResult &&
                            (offset + tmpLB.RowSizeInBytes) < FILE_ROW_LENGTH)
                        {
                            rData = new byte[tmpLB.RowSizeInBytes];
                            Array.Copy(rowData, offset, rData, 0, rData.Length);

                            tmpLB.Data = rData;

                            saveItem = new SplitItem(String.Empty, tmpLB);
                            // The path has the form <dst>\<source name>_<n>.usd, numbered in
                            // first-seen order.
                            saveItem.SavePath = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pFileName) + "_" +
                                                currFileIdx + FILE_EXTENSION;
                            currFileIdx++;
                           
                            _sdObjUtil.CreateSdObject(saveItem.SavePath, tmpLB);
                            pConvertedFiles.Add(saveItem);
                        }
                    }
                    else
                    {
                        // Log exists, append to it

                        // Skip User Data: [nMetaDetailSize(2bytes) + nMetaDetailSize + 12 bytes
                        dataSize = BitConverter.ToInt16(rowData, offset);
                        // Uses the same skips as the new-table branch, so offset lands on the
                        // record bytes.
                        offset += 2 + dataSize;
                        offset += 12;

                        if (blockVersion == BLOCK_VERSION_WITH_PLC_NAME)
                        {
                            offset += 21;
                        }
                        // The stored table's RowSizeInBytes sets how many bytes are copied and
                        // appended.
                        sData = new byte[tmpLB.RowSizeInBytes];
                        Array.Copy(rowData, offset, sData, 0, sData.Length);

                        tmpLB.Data = sData;
                        _sdObjUtil.AppendDataTo(savePath, tmpLB);
                    }
                    
                } while (!_canceled && i < readLen);
            }
            _oBR.Close();

            _sdObjUtil.StopWriteSession();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pChksumOK"></param>
        /// <param name="pRowData"></param>
        /// <returns></returns>
        private byte[] prvCheckAndRemoveChkSum(ref bool pChksumOK, byte[] pRowData)
        {
            // Each row begins with a 4-byte checksum. The other 508 bytes are returned and checked
            // with clsByteArrSrv.CalcCheckSum, and the result is reported through pChksumOK.
            int savedChkSum = 0;
            int calculatedChkSum = 0;

            var rData = new byte[FILE_ROW_LENGTH - CHKSUM_SIZE];  // Return buffer without checksum
            Array.Copy(pRowData, CHKSUM_SIZE, rData, 0, FILE_ROW_LENGTH - CHKSUM_SIZE);

            savedChkSum = BitConverter.ToInt32(pRowData, 0);

            calculatedChkSum = clsByteArrSrv.CalcCheckSum(rData);
            pChksumOK = savedChkSum == calculatedChkSum;

            return rData;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pChunk"></param>
        /// <returns></returns>
        private bool prvIsHeaderChunk(
            byte[] pChunk)
        {
            // Parses the row as a header from byte 8 and returns true only when its compressed
            // meta block decompresses. Every bounds failure or exception returns false, so any
            // other row counts as data.
            int offset = 8;
            bool bRes = false;

            try
            {
                Table tmpBD = new Table();
                tmpBD.UniqueNumber = BitConverter.ToUInt32(pChunk, offset);
                offset += 4;
                tmpBD.OsVersion = BitConverter.ToUInt32(pChunk, offset);
                offset += 4;
                // Read Meta Size
                short metaDesSize = BitConverter.ToInt16(pChunk, offset);
                offset += 2;

                // Avoid to many bad data in file to crush the App
                // meta size can't be bigger than 512 bytes for one data chunk!
                if (metaDesSize <= 0 ||
                    (offset + metaDesSize) >= pChunk.Length)
                {
                    // The meta block must be non-empty and must end before the row does.
                    return false;
                }

                byte[] metaDecompressed = null;
                // Decompress meta data
                byte[] metaCompressed = new byte[metaDesSize];
                Array.Copy(pChunk, offset, metaCompressed, 0, metaDesSize);

                offset += metaDesSize;
                if (offset > pChunk.Length)
                {
                    return false;
                }

                // Read Table ID
                tmpBD.DesignCRC = BitConverter.ToInt32(pChunk, offset);
                // From DesignCRC to the data size field is 26 bytes, the same span
                // prvConvertDataTableFile walks through.
                offset += 4;

                // Read SD Creation Time
                offset += 4;
                // Read Data Base Tab CRC
                tmpBD.DbDesighCRC = BitConverter.ToInt32(pChunk, offset);

                // SKIP: Size(16 bytes) + flags (2 bytes)
                offset += 16 + 2;

                // Read Table User Count
                short dataSize = BitConverter.ToInt16(pChunk, offset);
                //Check if this format by some stupid reason do not have the meta data block
                if (dataSize < 0)
                {
                    // Only a negative size becomes 8 here, while prvConvertDataTableFile also
                    // turns zero into 8.
                    dataSize = 8;
                }

                // Skip User Data: [nMetaDetailSize(2bytes) + nMetaDetailSize]
                offset += 2 + dataSize;

                //By now we reached the end of SD file header and we may try and decompress the metadata
                if (offset > pChunk.Length)
                {
                    return false;
                }

                // Read Table User Count
                dataSize = BitConverter.ToInt16(pChunk, offset);

                // Skip User Data: [nMetaDetailSize(2bytes) + nMetaDetailSize]
                offset += 2 + dataSize;

                try
                {
                    // bRes is the decompressor's result; the decompressed meta itself is thrown
                    // away.
                    bRes = clsByteArrSrv.DecompressZipSafe(metaCompressed, ref metaDecompressed);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return bRes;
        }

            
        /// <summary>
        /// Retrieves a chunk of SD file
        /// </summary>
        /// <param name="pChunk"></param>
        /// <returns></returns>
        private int prvGetChunkFromFileStream(ref byte[] pChunk)
        {
            // Reads the smaller of the remaining bytes and READ_CHUNK_LENGTH from the current
            // position. For example, a 5,243,904-byte file (10,242 rows) yields 5,242,880, then
            // 1,024, then 0, and 0 ends the caller's loop.
            int readLen = 0;

            // Remaining counts above Int32.MaxValue are capped before the cast to int, so the cast
            // cannot overflow.
            if ((_fileLength - _oFS.Seek(0, System.IO.SeekOrigin.Current)) > Int32.MaxValue)
            {
                //File is larger than Int32.MaxValue
                readLen = READ_CHUNK_LENGTH;
            }
            else
            {
                //File is smaller than Int32.MaxValue
                readLen = (int)(_fileLength - _oFS.Seek(0, System.IO.SeekOrigin.Current));
            }
            if (readLen > READ_CHUNK_LENGTH)
            {
                readLen = READ_CHUNK_LENGTH;
            }
            pChunk = _oBR.ReadBytes(readLen);

            // Returns the requested length, which the row loops treat as the chunk size. They copy
            // whole 512-byte rows, so the file length is expected to be a multiple of 512.
            return readLen;
        }

        /// <summary>
        /// Looks for an entry whose Item compares equal to pLog under ==. On a match, pLog becomes
        /// that stored Table and pFilePath receives its save path, so callers keep filling the same
        /// object and append to the right file.
        /// </summary>
        private bool prvLogExist(ref Table pLog, List<SplitItem> pConvertedFiles, ref string pFilePath)
        {
            foreach (SplitItem split in pConvertedFiles)
            {
                if (split.Item == pLog)
                {
                    pLog = split.Item;
                    pFilePath = split.SavePath;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calculated the current destination folder path and possibly creates it.
        /// </summary>
        /// <param name="pRootFolder">Destination folder root path.</param>
        /// <param name="pRelativePath">Path to the file being hanged relative to the source folder root path.</param>
        private void prvCreateDestinationFolder(string pRootFolder, string pRelativePath)
        {
            //Remember: All source sub folders are being mirrored under the new destination sub folder.
            string dstFolder = pRootFolder + "\\" + pRelativePath;
            // The folder is created only when it differs, ignoring case, from the current
            // _dstFolder; CreateDirectory also succeeds when the folder exists already.
            if (!_dstFolder.ToLower().Equals(dstFolder, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    //If directory already exists or the path to it already exists - files are copied and overwrite if already pesissted
                    Directory.CreateDirectory(dstFolder);
                    // _dstFolder changes only after creation succeeds.
                    _dstFolder = dstFolder;
                }
                catch (Exception exc)
                {
                    // A failure is shown in a message box and then rethrown out of Convert.
                    MessageBox.Show("Error: " + exc.Message);
                    throw;
                }
            }
        }
        #endregion
    }
}
