/*
 * Reads and appends a binary log file. A BinaryWriter fills it with a header, then rows that are
 * each an Int32 row index followed by a length-prefixed text string, and ends it with an Int32 row
 * count in the last four bytes. Writers call InitWriteSession, then AppendData any number of
 * times, then StopWriteSession. Each append writes a header when none can be read, writes new rows
 * over the trailing count and then writes the new count. Readers call InitForReadOp to parse the
 * header and size _fileMap, pull rows with NextDataRow or GetDataRows, and end with
 * StopReadSession. All methods share one FileStream and its position, and column headers carry a
 * "^[[%Type;N]]^" prefix from which element counts and names are derived.
 */
using System;
using System.Collections.Generic;
using VelmeVan;
using LantaBex;
using LantaBex.Objects;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using BelraRex.Objects;

namespace BelraRex
{
    public class clsUsdFileServer : IDisposable
    {
        /// <summary>
        /// Header id that selects the single "|" separator when prvReadProps finds it; nothing in
        /// this class writes it any more.
        /// </summary>
        private const string FILE_ID = "EvteriaSDobjects";
        /// <summary>
        /// Header id written by both header writers; reading it back selects the "|~!" separator.
        /// </summary>
        private const string FILE_ID_1 = "EvteriaSDobjects_V1";

        private const string COLUMN_SEPARATOR = "|";        // OBSOLETE: Kept for backward compatibility
        private const string COLUMN_SEPARATOR_EX = "|~!";    // OBSOLETE: Kept for backward compatibility
        /// <summary>
        /// Text fields per alarm row before the row index is put in front; with the index a row
        /// splits into the ten names of prvGenerateAlarmLogColumnNames.
        /// </summary>
        private const int NUM_OF_COLS_IN_ALARM_RECORD = 9;

        private string _filePath;
        /// <summary>
        /// Starts as the old separator and is replaced by prvReadProps from the file's id, or by
        /// the header writers, so rows are joined and split with the separator of the file in hand.
        /// </summary>
        private string _columnSeparator = COLUMN_SEPARATOR;
        private string[] _colHeaderNames;
        /// <summary>
        /// Holds -1, which is no defined type, until AppendData picks a type or prvReadProps reads
        /// one.
        /// </summary>
        private enSdFileType _fileType;
        /// <summary>
        /// Set after the first append so the header is checked or written once per instance.
        /// </summary>
        private bool _bIsFileCreated;
        /// <summary>
        /// Passed by reference to RaiseErrorCallBack, so the callback can set it and callers can
        /// read it back through Abort.
        /// </summary>
        private bool _abort;

        private FileStream _fs;
        private BinaryWriter _bw;
        private BinaryReader _br;

        private int _iNumberOfDataRows;
        private long _lStoredPosition;
        /// <summary>
        /// One entry per row index: the stream offset just past that row's Int32 index, where its
        /// string starts; -1 means not yet found. GetDataRows seeks to an entry minus 4 to read the
        /// index again.
        /// </summary>
        private long[] _fileMap;

        private frmProgress _waitForm;

        public clsUsdFileServer(string pFileName)
        {
            _filePath = pFileName;
            _bIsFileCreated = false;
            _fileType = (enSdFileType)(-1);
            _colHeaderNames = new string[0];
            _abort = false;
            _iNumberOfDataRows = 0;
            _fileMap = new long[0];
        }

        /*********************/
        /* PUBLIC PROPERTIES */
        /*********************/

        public bool Abort
        {
            get { return _abort; }
            set { _abort = value; }
        }

        /// <summary>
        /// Filled by prvReadProps from the file's trailing count, so it includes any key rows
        /// written by AppendData(Table, string).
        /// </summary>
        public int NumberOfDataRows
        {
            get { return _iNumberOfDataRows; }
        }

        /// <summary>
        /// The getter is private, so only prvOnErrorRaise calls it.
        /// </summary>
        public RaiseErrorWithAbort RaiseErrorCallBack
        {
            private get;
            set;
        }

        /// <summary>
        /// Saves the shared stream position so a caller can read ahead with NextDataRow and then
        /// come back through RestorePosition.
        /// </summary>
        public void StoreCurrPosition()
        {
            _lStoredPosition = _fs.Position;
        }

        /// <summary>
        /// Without an earlier StoreCurrPosition the stored value is 0 and this seeks to the start
        /// of the file, into the header.
        /// </summary>
        public void RestorePosition()
        {
            _fs.Seek(_lStoredPosition, SeekOrigin.Begin);
        }

        //------------------------------------------------------------
        public string[] NextDataRow
        {
            get
            {
                // The last four bytes hold the row count, so reaching them means no rows remain;
                // reading on would take the count as a row index.
                if (_fs.Position >= _fs.Length - 4)
                {
                    return null;
                }

                int iRowIndex = 0;
                string sRow = "";
                string[] sDivider = { _columnSeparator };

                // Reads from the current position, so the stream must sit on a row index, as
                // InitForReadOp leaves it after the header.
                iRowIndex = _br.ReadInt32();
                sRow = _br.ReadString();
                // The index is joined back in front so element 0 is the row number, matching the
                // "Row # " header from prvReadProps; e.g. index 4 and row "a|b" with "|" give
                // {"4","a","b"}.
                return (iRowIndex +_columnSeparator + sRow).Split(sDivider, StringSplitOptions.None);
            } //get
        }

        //------------------------------------------------------------
        public string[] GetNextDataRow(bool pSeparateElements)
        {
            string[] valuesRow = NextDataRow;
            if (valuesRow == null) { return null; }

            if (pSeparateElements) {
                return prvBreakColValuesToElementValues(valuesRow);
            }
            return valuesRow;
        }

        //------------------------------------------------------------
        private string[] prvBreakColValuesToElementValues(string[] pColValues)
        {
            // Splits every cell on tblColumn.ValueSeparatorInCell and adds the pieces in column
            // order; a cell without that separator stays one entry.
            List<string> sElements = new List<string>();
            foreach (string sValue in pColValues) {
                sElements.AddRange(sValue.Split(tblColumn.ValueSeparatorInCell, StringSplitOptions.None));
            }

            return sElements.ToArray();
        }

        /// <summary>
        /// Reads up to pCount rows starting at row index pStartRow, seeking through _fileMap and
        /// recording offsets as rows are passed. Returns null when pStartRow is past the last row,
        /// and puts the stream back where it was on entry.
        /// </summary>
        public List<string[]> GetDataRows(int pStartRow, int pCount, bool pSplitElements)
        {
            if (pStartRow >= _iNumberOfDataRows)
            {
                return null;
            }

            // Clamps the range to the row count; e.g. 10 rows, start 7 and count 5 give count 3,
            // rows 7 to 9.
            if (pStartRow + pCount >= _iNumberOfDataRows)
            {
                pCount = (_iNumberOfDataRows - pStartRow);
            }

            string[] sDivider = { _columnSeparator };
            string[] sValuesRow;
            int iPosition = 0;
            int iValidCount = 0;

            long lLastPosition = _fs.Position;


            List<string[]> sRows = new List<string[]>(pCount);

            // -1 means the offset of pStartRow is unknown, so it is found by scanning forward from
            // the nearest known row.
            if (_fileMap[pStartRow] == -1)
            {

                // Find valid place in _fileMap
                for (; iPosition < pStartRow && _fileMap[iPosition] != -1; iPosition++);
                // iPosition is now the first unmapped index at or before pStartRow, so scanning
                // resumes at row iPosition-1, the last one known in front of that gap; e.g. rows 0
                // to 3 mapped and pStartRow 8 give iPosition 4 and a seek to row 3.
                if (iPosition > 0)
                {
                    _fs.Seek(_fileMap[iPosition-1]-4, SeekOrigin.Begin); // -4 because file map offset is after int Row# and we will read the Row#
                }
                // END


                while ((iPosition = _br.ReadInt32()) < pStartRow)
                {
                    // Each skipped row's offset is recorded so later calls can seek straight to
                    // it.
                    prvMapRow(iPosition, _fs.Position);
                    _br.ReadString();
                }

                // Since we're at the correct row that was not recorded earlier in the file map, we need to seek back this read
                // because our next loop will need to read it too.
                // N.B.: We may potentially find out that _fileMap was not ready for this row.
                // But when we found it that way we also prepared it step by step up to this point...
                _fs.Seek(-4, SeekOrigin.Current); // From our current position - go back four bytes. That's the size of 1 int that we've already read.
                // END
            }
            else
            {
                _fs.Seek(_fileMap[pStartRow]-4, SeekOrigin.Begin); // -4 because file map offset is after int Row# and we will read the Row#
            }// End of: if (_fileMap[pStartRow] == -1)

            // Reads rows until an index reaches pStartRow + pCount. When the range ends at the
            // last row, the next Int32 is the trailing row count, which is never below pStartRow +
            // pCount after the clamp, so it stops the loop.
            while ((iPosition = _br.ReadInt32()) < (pStartRow + pCount))
            {
                prvMapRow(iPosition, _fs.Position);
                // Same row-number-first layout as NextDataRow.
                sValuesRow = (iPosition + _columnSeparator + _br.ReadString()).Split(sDivider, StringSplitOptions.None);
                
                if (pSplitElements) { sValuesRow = prvBreakColValuesToElementValues(sValuesRow); }
                // Inserting at iValidCount appends, so rows keep file order.
                sRows.Insert(iValidCount, sValuesRow);

                iValidCount++;
            }

            // Restoring the entry position lets GetDataRows be mixed with sequential NextDataRow
            // reads.
            _fs.Seek(lLastPosition, SeekOrigin.Begin);
            
            return sRows;
        }

        private void prvMapRow(int pRowIndex, long pPosition)
        {
            // Indexes outside the map are ignored, so an empty map records nothing.
            if (pRowIndex >= 0 && pRowIndex < _fileMap.Length)
            {
                _fileMap[pRowIndex] = pPosition;
            }
        }

        public string FilePath
        {
            get { return _filePath; }
        }

        public void InitWriteSession()
        {
            // OpenOrCreate keeps existing content, so appends extend an existing file; reader and
            // writer share _fs and its position.
            _fs = new FileStream(_filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            _bw = new BinaryWriter(_fs);
            _br = new BinaryReader(_fs);
        }
        public void StopWriteSession()
        {
            // After this, InitWriteSession or InitForReadOp must run again before any further
            // access.
            _bw.Close();
            _br.Close();
            _fs.Close();
            _fs.Dispose();
        }

        /// <summary>
        /// A read session has no writer, so only the reader and the stream are closed.
        /// </summary>
        public void StopReadSession()
        {
            _br.Close();
            _fs.Close();
            _fs.Dispose();
        }

        public enSdFileType FileType
        {
            get  { return _fileType; }
        }

        public void Dispose()
        {
            // The null checks let Dispose run whether or not a session was opened.
            if (_br != null) { _br.Close(); }
            if (_bw != null) { _bw.Close(); }
            if (_fs != null) { _fs.Close(); _fs.Dispose(); }
        }

        /*************************/
        /* APPENDING DATA TO SD FILE */
        /*************************/
        public bool IsAppendLegal(Table pTable)
        {
            // An append counts as legal only when the file can be opened and its header matches
            // the table.
            bool bOk = true;

            try
            {
                _fs = new FileStream(_filePath, FileMode.Open, FileAccess.ReadWrite);
            }
            catch
            {
                // Any failure to open the file makes the result false.
                bOk = false;
            }

            if (!bOk) { return false; }

            _br = new BinaryReader(_fs);
            // Reads the header from the start of the file; prvReadProps returns null for an
            // unrecognized id.
            Table fileTable = prvReadProps();
            _br.Close();
            _fs.Close();
            _fs.Dispose();

            // The result is Table's == comparison of pTable with the table rebuilt from the
            // header.
            return (pTable == fileTable);
        }
        //------------------------------------------------------------
        private void prvWriteTableProps(Table pTable)
        {
            // Headers written here use the extended separator, and later joins in this instance
            // use it too.
            _columnSeparator = COLUMN_SEPARATOR_EX;

            // The order of writes must match what prvReadProps reads back: id, type, design CRC,
            // name, unique number, PLC name, DB CRC, headers. NameToDisplay comes back as Name,
            // and _fileType must already be set by AppendData.
            _bw.Write(FILE_ID_1);
            _bw.Write((int)_fileType);
            _bw.Write(pTable.DesignCRC);
            _bw.Write(pTable.NameToDisplay);
            _bw.Write(pTable.UniqueNumber);
            _bw.Write(pTable.PlcName);
            _bw.Write(pTable.DbDesighCRC);
            // The column headers are stored as one string; the reader puts the Row # header in
            // front when it splits them.
            _bw.Write(String.Join(_columnSeparator, prvGenerateColumnNames(pTable)));
            _bw.Write(0); // place holder for number of data rows!
        }
        //------------------------------------------------------------
        private void prvWriteAlarmTableProps(Table pTable)
        {
            _columnSeparator = COLUMN_SEPARATOR_EX;

            _bw.Write(FILE_ID_1);
            // Alarm headers hold only the type, unique number and PLC name; prvReadProps supplies
            // the name, CRCs and fixed column names for eSFT_Alarms.
            _bw.Write((int)enSdFileType.eSFT_Alarms);
            _bw.Write(pTable.UniqueNumber);
            _bw.Write(pTable.PlcName);
            _bw.Write(0); // place holder for number of data rows!
        }
        //------------------------------------------------------------
        public bool AppendData(Table pTable)
        {
            // Key -2 marks alarm data; otherwise RowIndex -1 selects eSFT_LogToSD and any other
            // value eSFT_DTtoSD. The type is set before the header is written because
            // prvWriteTableProps stores it.
            _fileType = (pTable.Key == -2) ? enSdFileType.eSFT_Alarms : 
                        (pTable.RowIndex == -1 ? enSdFileType.eSFT_LogToSD : enSdFileType.eSFT_DTtoSD);

            switch (_fileType)
            {
                case enSdFileType.eSFT_DTtoSD:
                case enSdFileType.eSFT_LogToSD:
                    return prvAppendTableData(pTable);
                case enSdFileType.eSFT_Alarms:
                    return prvAppendAlarmsData(pTable);
            }
            
            return false;
        }

        /// <summary>
        /// Same as AppendData(Table), but pKey is stored as its own row in front of the table rows;
        /// alarm data ignores the key.
        /// </summary>
        public bool AppendData(Table pTable, string pKey)
        {
            _fileType = (pTable.Key == -2) ? enSdFileType.eSFT_Alarms :
                        (pTable.RowIndex == -1 ? enSdFileType.eSFT_LogToSD : enSdFileType.eSFT_DTtoSD);

            switch (_fileType)
            {
                case enSdFileType.eSFT_DTtoSD:
                case enSdFileType.eSFT_LogToSD:
                    return prvAppendTableData(pTable, pKey);
                case enSdFileType.eSFT_Alarms:
                    return prvAppendAlarmsData(pTable);
            }

            return false;
        }
        //------------------------------------------------------------
        /**********************/
        /* for re-import data */
        /**********************/
        public string[] ColHeaderNames
        {
            get { return _colHeaderNames; }
        }
        //------------------------------------------------------------
        public string[] FullTypeElementHeaderNames
        {
            get
            {
                // Expands each column header into one name per element and keeps the full header
                // text. E.g. "^[[%Int32;3]]^Speed (x)" gives that text with " (0)", " (1)" and "
                // (2)" appended; a count of 1 keeps the header unchanged.
                string[] sInputColNames = ColHeaderNames;
                var sNamesOfAllElementsInADimension = new List<string>();
                int index = 1;
                string sColNameInCurrLoop = string.Empty;

                foreach (string headerName in sInputColNames)
                {
                    index = prvGetNumOfElementsInColFromColHeader(headerName);
                    sColNameInCurrLoop = headerName;

                    if (index == 1)
                    {
                        sNamesOfAllElementsInADimension.Add(sColNameInCurrLoop);
                    }
                    else
                    {
                        for (int iElementIndex = 0; iElementIndex < index; iElementIndex++)
                        {
                            sNamesOfAllElementsInADimension.Add(sColNameInCurrLoop + " (" + iElementIndex.ToString() + ")");
                        }// for (int j = 0; j < index; j++)
                    }// ENS else of: if (index == 1)
                }// foreach (string name in colNames)

                return sNamesOfAllElementsInADimension.ToArray();
            }
        }
        //------------------------------------------------------------
        public string[] ElementHeaderNames
        {
            get
            {
                // Like FullTypeElementHeaderNames but uses the short name from
                // prvGetElementHeaderNameFromColHeader; e.g. "^[[%Float;2]]^Temp (x)" gives "Temp
                // (0)" and "Temp (1)".
                string[] sInputColNames = ColHeaderNames;
                var sNamesOfAllElementsInADimension = new List<string>();
                int index = 1;
                string sElementNameInCurrLoop = string.Empty;

                foreach (string header in sInputColNames)
                {
                    index = prvGetNumOfElementsInColFromColHeader(header);
                    sElementNameInCurrLoop = prvGetElementHeaderNameFromColHeader(header);

                    if (index == 1)
                    {
                        sNamesOfAllElementsInADimension.Add(sElementNameInCurrLoop);
                    }
                    else
                    {
                        for (int j = 0; j < index; j++)
                        {
                            sNamesOfAllElementsInADimension.Add(sElementNameInCurrLoop +" (" + j.ToString() + ")");
                        }// for (int j = 0; j < index; j++)
                    }// ENS else of: if (index == 1)
                }// foreach (string name in colNames)

                return sNamesOfAllElementsInADimension.ToArray();
            }
        }
        //------------------------------------------------------------
        public bool InitForReadOp()
        {
            // Opens the file read-only and leaves the stream on the first row; this must come
            // before NextDataRow and GetDataRows. If anything throws, it raises an abort-type
            // error through the callback and returns false.
            try
            {
                _fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read);
                _br = new BinaryReader(_fs);
                // Sets the separator, file type, headers and row count, and leaves the stream just
                // after the header.
                prvReadProps();

                // Every row holds at least an Int32 index and a string length prefix
                if (_iNumberOfDataRows < 0 || _iNumberOfDataRows > _fs.Length / 5)
                {
                    // E.g. a 1000-byte file allows at most 200 rows; a larger or negative count
                    // throws, which ends in the catch below.
                    throw new InvalidDataException();
                }
                
                // The map is reallocated and cleared to -1 only when its size differs; at an equal
                // size the existing entries are kept.
                if (_fileMap.Length != _iNumberOfDataRows)
                {
                    _fileMap = new long[_iNumberOfDataRows];
                    for (int i = 0; i < _iNumberOfDataRows; i++)
                    {
                        _fileMap[i] = -1;
                    }
                }
                // The first row follows the header, so it is mapped from the start.
                if (_iNumberOfDataRows > 0) { _fileMap[0] = _fs.Position + 4; }

                return true;
            }
            catch
            {
                string sMessage = "Failed to open SD file, unknown file format or the file might be corrupted.";
                // _abort is passed by reference so the callback can set Abort.
                prvOnErrorRaise(new Error(enErrorType.eET_Abort, new Exception(sMessage)), ref _abort);
                return false;
            }
        }

        private void prvCreateFileMap()
        {
            _fileMap = new long[_iNumberOfDataRows];
            BackgroundWorker bw = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            bw.RunWorkerCompleted += bw_RunWorkerCompleted;
            bw.ProgressChanged += bw_ProgressChanged;
            bw.DoWork += bw_CreateFileMap;
            bw.RunWorkerAsync();

            _waitForm.ShowDialog();

            //after showdialog finishes, wait a bit longer for the bw_RunWorkerCompleted to set the _waitForm to null
            System.Threading.Thread.Sleep(200);
            _waitForm = null;
        }

        private void bw_CreateFileMap(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int index = 0;
            int prevProg = 0;
            int progress = 0;
            BackgroundWorker worker = sender as BackgroundWorker;
            
            for (int i = 0; i < _iNumberOfDataRows; i++)
            {
                index = _br.ReadInt32();
                _br.ReadString();
                prvMapRow(index, _fs.Position);
                progress = (int)(100.0 * (float)i / (float)_iNumberOfDataRows);
                if (prevProg != progress)
                {
                    worker.ReportProgress(progress);
                    Application.DoEvents();
                }
                prevProg = progress;
            }
        }

        private void bw_WriteFileMap(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            int prevProg = 0;
            int progress = 0;
            BackgroundWorker worker = sender as BackgroundWorker;

            _bw.Write(-1);
            for (int i = 0; i < _iNumberOfDataRows; i++)
            {
                _bw.Write(_fileMap[i]);
                progress = (int)(100.0 * (float)i / (float)_iNumberOfDataRows);
                if (prevProg != progress)
                {
                    worker.ReportProgress(progress);
                    Application.DoEvents();
                }
                prevProg = progress;
            }
            _bw.Write(-1);
        }

        void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                _waitForm.progress.Invoke(new MethodInvoker(delegate { _waitForm.progress.Value = e.ProgressPercentage; }));
            }
            catch
            {
            }

        }

        void bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            //File map is done, someone (as seen above) should wait for the _waitForm to become null
            //for the file map to populate.
            //But at the same time, the _waitForm could be opened twice simultaneously, on the ProgressChanged and WorkerCompleted events
            //Thus, check for null instead of polling on the variable
            if (_waitForm != null)
            {
                _waitForm.Completed();
                _waitForm.Hide();
                _waitForm = null;
            }
        }

        // Read Metadata from the file
        // Returns null if failed to parse metadata (eg. abnormal file format)
        private Table prvReadProps()
        {
            int iType = 0;
            long lPostion;
            Table sqlTable = null;

            bool fileFormat = true;
            string[] sDividerSnapshot = new string[1];

            // Any exception, such as ReadString on an empty new file, ends reading. The method
            // then returns sqlTable as it stands, which is null if the failure came before the
            // Table was created. The append methods rely on that null to decide to write a header.
            try
            {
                string file_id = _br.ReadString();
                // A case-sensitive match; the id picks the separator used to split headers and
                // rows.
                if (string.Compare(file_id, FILE_ID, false) == 0)
                {
                    _columnSeparator = COLUMN_SEPARATOR;
                }
                else if (string.Compare(file_id, FILE_ID_1, false) == 0)
                {
                    _columnSeparator = COLUMN_SEPARATOR_EX;
                }
                else
                {
                    fileFormat = false;
                }

                if (fileFormat)
                {
                    sDividerSnapshot[0] = _columnSeparator;
                    sqlTable = new Table();
                    
                    iType = _br.ReadInt32();
                    _fileType = (enSdFileType)iType;
                    
                    // Alarm files store no name, CRCs or column headers, so these come from
                    // constants.
                    if (_fileType == enSdFileType.eSFT_Alarms)
                    {
                        sqlTable.UniqueNumber = _br.ReadUInt32();
                        sqlTable.PlcName = _br.ReadString();
                        sqlTable.DesignCRC = 0;
                        sqlTable.DbDesighCRC = 0;
                        sqlTable.Name = "Alarms Log";
                        _colHeaderNames = prvGenerateAlarmLogColumnNames();
                    }
                    else
                    {
                        sqlTable.DesignCRC = _br.ReadInt32();
                        sqlTable.Name = _br.ReadString();
                        sqlTable.UniqueNumber = _br.ReadUInt32();
                        sqlTable.PlcName = _br.ReadString();
                        sqlTable.DbDesighCRC = _br.ReadInt32();
                        /* Read Column headers */
                        string sColHeaderValues = _br.ReadString();

                        // A Row # header is put in front so header positions line up with rows,
                        // whose element 0 is the row index.
                        _colHeaderNames = ("^[[%Int32;1]]^Row # " + _columnSeparator + sColHeaderValues).Split(sDividerSnapshot, StringSplitOptions.None);
                    }

                    // The row count is in the last four bytes, not in the header; for a file
                    // holding only a header that is the placeholder 0. The stream goes back to the
                    // end of the header so reading continues at the first row.
                    lPostion = _fs.Position;

                    _fs.Seek(-4, SeekOrigin.End); // 4 bytes length of a Int32
                    _iNumberOfDataRows = _br.ReadInt32(); // From PLC file
                    _fs.Seek(lPostion, SeekOrigin.Begin);
                }
            }
            catch
            {
                // No file found, or file invalid. Do nothing here, basic type was initialized and sqlTable set to null
            }

            return sqlTable;
        }
        //------------------------------------------------------------
        private bool prvAppendTableData(Table pTable)
        {
            string[] sValues = null;
            string sRow;
            int i = 0;
            if (!_bIsFileCreated)
            {
                // On an existing file this also sets _columnSeparator from its id, so appended
                // rows use that file's separator.
                if (prvReadProps() == null)
                {
                    prvWriteTableProps(pTable);
                }
                _bIsFileCreated = true;
            }

            // An empty Data buffer writes no rows and leaves the count untouched.
            if (pTable.Data.Length != 0)
            {
                // Go to EOF (in case file was opened in read mode)
                if (_fs.Position < _fs.Length) { _fs.Seek(0, SeekOrigin.End); }
                // Steps back onto the trailing count, reads it as the next row index, then steps
                // back again so the first new row overwrites it.
                _fs.Seek(-4, SeekOrigin.Current);
                int iRows = _br.ReadInt32();
                _bw.BaseStream.Seek(-4, SeekOrigin.Current);

                for (i = 0; i < pTable.NumberOfRows; i++)
                {
                    sValues = pTable.RowValuesToStringArray(i, false, false);
                    if (sValues == null) { break; }
                    // E.g. 5 existing rows and 3 new ones give indexes 5, 6 and 7 and a final
                    // count of 8.
                    _bw.Write(iRows + i);
                    sRow = String.Join(_columnSeparator, sValues);
                    _bw.Write(sRow);
                }


                // A null row from RowValuesToStringArray stopped the loop early; the rest are
                // padded so the count still grows by NumberOfRows.
                if (i < pTable.NumberOfRows)
                {
                    string sMessage = "Missing data in table '" + pTable.Name + "': expected " + pTable.NumberOfRows + " rows, found " + i + ".\nMIssing data will be added artificially.";
                    prvOnErrorRaise(new Error(enErrorType.eET_Skip, new Exception(sMessage)), ref _abort);
                    
                    // Row 0's value array is used only for its length, with every entry set to
                    // "0".
                    sValues = pTable.RowValuesToStringArray(0, false, false);
                    for(int iKeys = 0; iKeys < sValues.Length; iKeys++){ sValues[iKeys] = "0";}
                    for (; i < pTable.NumberOfRows; i++)
                    {
                        _bw.Write(iRows + i);
                        sRow = String.Join(_columnSeparator, sValues);
                        _bw.Write(sRow);
                    }

                }

                // The new count is written last so it again fills the final four bytes.
                _bw.Write((i + iRows));
            }

            return true;
        }
            //------------------------------------------------------------
        private bool prvAppendTableData(Table pTable, string pKey)
        {
            string[] sValues         = null;
            string sRow;
            int i                    = 0;
            if (!_bIsFileCreated)
            {
                if (prvReadProps() == null)
                {
                    prvWriteTableProps(pTable);
                }
                _bIsFileCreated = true;
            }

            if (pTable.Data.Length != 0)
            {
                // Go to EOF (in case file was opened in read mode)
                if (_fs.Position < _fs.Length){_fs.Seek(0, SeekOrigin.End);}
                _fs.Seek(-4, SeekOrigin.Current);
                int iRows = _br.ReadInt32();
                _bw.BaseStream.Seek(-4, SeekOrigin.Current);

                if (!string.IsNullOrEmpty(pKey))
                {
                    // The key is written between the last existing row and the new rows, as a row
                    // of its own with the next index, so readers take it as a row and the count
                    // includes it.
                    _bw.Write(iRows++);
                    // E.g. 5 existing rows, key "K" and 3 table rows give the key at index 5, rows
                    // at 6, 7 and 8, and a count of 9.
                    _bw.Write(pKey);
                }

                for (i = 0; i < pTable.NumberOfRows; i++)
                {
                    /*************************************
                        *  Iterate over the rows            *
                        *************************************/
                    sValues = pTable.RowValuesToStringArray(i, false, false);
                    if (sValues == null) { break; }
                    _bw.Write(iRows + i);
                    sRow = String.Join(_columnSeparator, sValues);
                    _bw.Write(sRow);
                }

                // i counts the table rows written, and iRows already includes any key row.
                _bw.Write((i + iRows));
            }

            return true;
        }
        //------------------------------------------------------------
        private bool prvAppendAlarmsData(Table pAlarms)
        {
            string[] sValues         = new string[NUM_OF_COLS_IN_ALARM_RECORD];
            string sRowValues;
            byte[] bBinary           = new byte[clsAlarm.BinaryDataLength];
            int start;
            clsAlarm alarm           = null;
            if (!_bIsFileCreated)
            {
                if (prvReadProps() == null)
                {
                    prvWriteAlarmTableProps(pAlarms);
                }
                _bIsFileCreated = true;
            }
            // Go to EOF (in case file was opened in read mode)
            if (_fs.Position < _fs.Length) { _fs.Seek(0, SeekOrigin.End); }
            // _bw.BaseStream is _fs, so this steps back onto the trailing count exactly as the
            // table append does.
            _bw.BaseStream.Seek(-4, SeekOrigin.Current);
            start = _br.ReadInt32();
            _bw.BaseStream.Seek(-4, SeekOrigin.Current);
            for (int i = 0; i < pAlarms.NumberOfRows; i++)
            {
                /*************************************
                 *  Iterate over the alarm buffer    *
                 *************************************/
                Array.Copy(pAlarms.Data, i * clsAlarm.BinaryDataLength, bBinary,
                            0, clsAlarm.BinaryDataLength);
                // bBinary was just filled from offset i * BinaryDataLength of Data; e.g. with
                // record length L, record 2 covers bytes 2L to 3L-1.
                alarm = new clsAlarm();
                alarm.RestoreFromBinary(bBinary);

                _bw.Write(start + i);
                // The field order must match prvGenerateAlarmLogColumnNames after its Row # entry.
                sRowValues = alarm.PriorityAsString + _columnSeparator + alarm.GroupID.ToString() + _columnSeparator +
                             alarm.GroupName + _columnSeparator + alarm.AlarmID.ToString() + _columnSeparator +
                             alarm.AlarmName + _columnSeparator + alarm.TimeStartAsString + _columnSeparator +
                             alarm.TimeAckAsString + _columnSeparator + alarm.TimeResetAsString + _columnSeparator +
                             alarm.TimeOffAsString;
                _bw.Write(sRowValues);
            }

            _bw.Write((pAlarms.NumberOfRows + start));

            return true;
        }
        //------------------------------------------------------------
        private string[] prvGenerateAlarmLogColumnNames()
        {
            // Fixed headers for alarm files with Row # first; each carries the type and count
            // prefix that the header parsers read.
            return new string[] {
            "^[[%Int32;1]]^Row # ",
            "^[[%String;1]]^Priority",
            "^[[%Int32;1]]^Group ID",
            "^[[%String;1]]^Group Name",
            "^[[%Int32;1]]^Alarm ID",
            "^[[%String;1]]^Alarm Name",
            "^[[%DateTime;1]]^Start Time",
            "^[[%DateTime;1]]^Ack. Time",
            "^[[%DateTime;1]]^Reset Time",
            "^[[%DateTime;1]]^Time Off" };
        }
        //------------------------------------------------------------
        private string[] prvGenerateColumnNames(Table pTable)
        {
            // Builds one header per field: a "^[[%Type;N]]^" prefix with N from NumberOfItems,
            // then the first description and the short props in parentheses. E.g. a Float field
            // with 4 items and description Temp gives "^[[%Float;4]]^Temp (" + props + ")".
            string[] sOut = new string[pTable.Fields.Length];

            for (int i = 0; i < pTable.Fields.Length; i++)
            {
                sOut[i] = "";

                // Several source types share one stored type; Byte, ML, UShort and Short all
                // become Int32. A type not listed gets no prefix, and the readers then fall back
                // to the old parenthesis format.
                switch (pTable.Fields[i].TypeAsString)
                {
                    case "Boolean":
                        sOut[i] = "^[[%Boolean;" + pTable.Fields[i].NumberOfItems + "]]^";
                        break;
                    case "Byte":
                    case "ML":
                    case "UShort":
                    case "Short":
                        sOut[i] = "^[[%Int32;" + pTable.Fields[i].NumberOfItems + "]]^";
                        break;
                    case "DW":
                        sOut[i] = "^[[%Int64;" + pTable.Fields[i].NumberOfItems + "]]^";
                        break;
                    case "String":
                    case "Not defined":
                        sOut[i] = "^[[%String;" + pTable.Fields[i].NumberOfItems + "]]^";
                        break;
                    case "Float":
                        sOut[i] = "^[[%Float;" + pTable.Fields[i].NumberOfItems + "]]^";
                        break;
                    case "Timer":
                        sOut[i] = "^[[%Timer;" + pTable.Fields[i].NumberOfItems + "]]^";
                        break;
                }// endof: switch (TypeAsString(items[i]._type))

                sOut[i] += pTable.Fields[i].Descriptions[0] + " (" +
                                 pTable.Fields[i].PropsAsShortString + ")";
            }  //endof: for (int i = 0; i < items.Length; i++)
            return sOut;
        }
        //------------------------------------------------------------
        public List<clsSite> CreateSites()
        {
            // Cleared first so Abort reflects only this call's error.
            _abort = false;
            _fs = new FileStream(_filePath, FileMode.Open, FileAccess.Read);
            _br = new BinaryReader(_fs);

            Table sqlTable = prvReadProps();

            _br.Close();
            _fs.Close();
            _fs.Dispose();

            List<clsSite> sites              = null;
            clsSite usdSite                  = null;
            if (sqlTable != null)
            {
                sites = new List<clsSite>();
                usdSite = new clsSite(sqlTable.UniqueNumber, sqlTable.PlcName);
                
                /* Add table */
                usdSite.AddTable(true, sqlTable.DesignCRC, sqlTable.Name, _filePath);
                
                sites.Add(usdSite);
            }
            else
            {
                string sMessage = "Failed to open file, unrecognized file format or the file might be corrupted.";
                prvOnErrorRaise(new Error(enErrorType.eET_Abort, new Exception(sMessage)), ref _abort);
            }

            return sites;
        }

        //------------------------------------------------------------
        private void prvOnErrorRaise(Error err, ref bool pAbort)
        {
            // Without a callback the error is dropped and pAbort is unchanged.
            if (RaiseErrorCallBack != null)
            {
                /* Call and forget. */
                RaiseErrorCallBack(err, ref pAbort);
            }
        }

        //------------------------------------------------------------
        private int prvGetNumOfElementsInColFromColHeader(string pColHeader)
        {
            // Regex.Split with a pattern matching the whole header gives the captures at 1, 2 and
            // 3 (type, count, rest) between empty strings. A known type returns the count, e.g.
            // "^[[%Timer;5]]^T1 (x)" gives 5; anything else uses the old-format parse.
            string sPatternOfNewString = @"^\^\[\[%(.*?);(\d+)\]\]\^(.*)";

            if (System.Text.RegularExpressions.Regex.IsMatch(pColHeader, sPatternOfNewString))
            {
                string[] splitter      = System.Text.RegularExpressions.Regex.Split(pColHeader, sPatternOfNewString);
                string sName           = splitter[1];
                switch (sName)
                {
                    case "Boolean":
                    case "Int32":
                    case "Int64":
                    case "Float":
                    case "DateTime":
                    case "String":
                    case "Timer":
                        int iNumOfElements = Convert.ToInt32(splitter[2]);
                        return iNumOfElements;
                    default:
                        return prvGetNumOfElementsInColFromOldColHeader(pColHeader);
                }
            }
            return prvGetNumOfElementsInColFromOldColHeader(pColHeader);
        }
        //------------------------------------------------------------
        private int prvGetNumOfElementsInColFromOldColHeader(string pColHeader)
        {
            /* backwards compatibility for old col name convension */
            int iNumOfElements = 1;
            // Takes the text between the first "(" and the first ")", splits it by
            // tblColumn.PropsSeparatorInHeader, and uses the second part as the count unless the
            // first part names the not-defined type. Any parse failure, including a header without
            // parentheses, leaves the count at 1.
            int index1 = pColHeader.IndexOf("(");
            int index2 = pColHeader.IndexOf(")");
            try
            {
                string[] types = pColHeader.Substring(index1 + 1, index2 - index1 - 1).Split(tblColumn.PropsSeparatorInHeader, StringSplitOptions.None);
                if (false == types[0].Equals(uColumnServer.TypeAsString(Evteria.DataTables.FieldType.NotDefined), StringComparison.CurrentCulture))
                {
                    /* certenly this is an array */
                    iNumOfElements = Int32.Parse(types[1].Trim());
                }
            }
            catch { /* It can be unknown eg. table col header where the user maked changes in the design*/ }
            return iNumOfElements;
        }

        //------------------------------------------------------------
        private string prvGetElementHeaderNameFromColHeader(string pColHeader)
        {
            // Strips a known type prefix, then cuts at the first "(" and drops the character
            // before it, which the header builder writes as a space. E.g. "^[[%Float;2]]^Temp (x)"
            // gives "Temp"; a header without "(", such as "Row # ", comes back as it is after the
            // prefix is stripped.
            string sPatternOfNewString = @"^\^\[\[%(.*?);(\d+)\]\]\^(.*)";
            int index;

            if (System.Text.RegularExpressions.Regex.IsMatch(pColHeader, sPatternOfNewString))
            {
                string[] splitter      = System.Text.RegularExpressions.Regex.Split(pColHeader, sPatternOfNewString);
                string sName           = splitter[1];
                switch (sName)
                {
                    case "Boolean":
                    case "Int32":
                    case "Int64":
                    case "Float":
                    case "DateTime":
                    case "String":
                    case "Timer":
                        pColHeader = splitter[3];
                        break;
                    default:
                        // Do nothing here
                        break;
                }               
            }
            index = pColHeader.IndexOf("(");
            if (index < 0)
            {
                return pColHeader;
            }
            return pColHeader.Substring(0, index - 1).Trim();
        }
    }
}
