/*
 * Exports tabular data to Excel workbooks in two ways. The static DataTable path builds a styled
 * Excel 2007 format workbook in memory with Syncfusion XlsIO and saves it, all on the caller's
 * thread. The grid path starts an STA thread that activates Excel through ExcelApp, selects the
 * whole DataGridView, copies it to the clipboard, pastes it at the requested start cell, formats
 * it, then saves and closes Excel. Instance methods share m_ExportResult, _err, _currFuncName and
 * m_ErrorMsg to record a failing step, and the static _busy flag marks a grid export in progress.
 */
#region

using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Syncfusion.XlsIO;
using VelmeVan;
using System.Data;
#endregion

namespace PelbenorExports {
    public class ExcelWriterLateBind : IDisposable {
        private string m_ErrorMsg = "";
        private const string LOG_FILE_NAME = "ExcelWriterLog.txt";
        private ExcelApp m_excelApplication;
        private bool _disposed;
        private string m_FilePathStr = null;
        private string m_FromColumn;
        private string m_FromRow;
        private string m_ToColumn;
        /// <summary>
        /// Names the step under way; prvBuildErrorMessageFromException copies it into m_ErrorMsg,
        /// so each step sets it before doing its work.
        /// </summary>
        private string _currFuncName = String.Empty;
        private Error _err = null;
        private enExportReport m_ExportResult;
        private StreamWriter _eventLog;
        /// <summary>
        /// Static, so it is shared by all instances and threads; it is true only from a successful
        /// activation in CopyFromGridPasteToExcelThreadFunc until that method's finally block.
        /// </summary>
        private static bool _busy;
        private static int _logEntryNumber;

        public static int MaxNumOfRowsSupported {
            // 2^20, the row limit of an Excel 2007 or later worksheet.
            get { return 1048576; }
        }

        public static bool Busy {
            get { return _busy; }
        }

        public ExcelWriterLateBind() {
            m_excelApplication = new ExcelApp();
            m_ExportResult = enExportReport.eER_NoError;
        }

        /// <summary>
        /// Also clears _disposed, so an instance that was disposed and then reactivated releases
        /// its Excel application again on the next Dispose.
        /// </summary>
        protected virtual bool ActivateExcel() {
            _currFuncName = "ActivateExcel";

            try {
                m_excelApplication.ActivateExcel();
                _disposed = false;
                return true;
            } catch (Exception Ex) {
                prvBuildErrorMessageFromException(Ex);
                Ex.Source = GetType().ToString();
                _err = new Error(Globals.MsgBoxWithLogOption, Ex);
                m_ExportResult = enExportReport.eER_Error;
                return false;
            }
        }

        /// <summary>
        /// Example: with _currFuncName "SaveExcel" and message "Access denied", the text is "Error
        /// in function SaveExcel: Access denied Line: " followed by e.Source. Callers overwrite
        /// Ex.Source only after this call, so the Source used here is the one the exception was
        /// thrown with.
        /// </summary>
        private void prvBuildErrorMessageFromException(Exception e) {
            m_ErrorMsg = "Error in function " + _currFuncName + ": ";
            m_ErrorMsg += e.Message;
            m_ErrorMsg += " Line: ";
            m_ErrorMsg += e.Source;
            prvWriteLogEntry(m_ErrorMsg);
        }

        public string ErrorMessage {
            get { return m_ErrorMsg; }
        }

        public bool IsExcelExist {
            get { return m_excelApplication.IsExcelExist; }
        }

        /// <summary>
        /// Returns eER_Error without writing when activation fails, with the details left in
        /// ErrorMessage.
        /// </summary>
        public enExportReport WriteDataFromClipboard(string pFileName, string pTableName, string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols) {
            _currFuncName = "WriteDataFromClipboard";
            m_ExportResult = enExportReport.eER_NoError;

            if (ActivateExcel()) {
                try {
                    m_excelApplication.WriteDataFromClipboard(pFileName, pTableName, pFromRow, pNumOfRows, pFromCol, pNumOfCols);
                } catch (Exception Ex) {
                    prvBuildErrorMessageFromException(Ex);
                    Ex.Source = GetType().ToString();
                    _err = new Error(Globals.MsgBoxWithLogOption, Ex);
                    m_ExportResult = enExportReport.eER_Error;
                }
            }
            return m_ExportResult;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread, and nothing in this path catches, so any
        /// failure throws straight to the caller.
        /// </summary>
        public static void ExportDataTableToExcel(string pFilePathStr, DataTable dt, int pFromRow, int pFromCol) {
            var taskParams = new ExportDataTableToExcelParams {FilePathStr = pFilePathStr, Table = dt, FromRow = pFromRow, FromCol = pFromCol};
            exportDataTableToExcelThreadFunc(taskParams);
        }

        public enExportReport CopyFromGridPasteToExcel(string pFilePathStr, DataGridView pGrid, int pFromRow, int pFromCol) {
            var taskParams = new CopyFromGridPasteToExlParams {FilePathStr = pFilePathStr, Grid = pGrid, FromRow = pFromRow, FromCol = pFromCol};

            // Clipboard access from the grid copy needs a single-threaded apartment, so the work
            // runs on a new STA thread; en-US fixes the culture-dependent formatting on that
            // thread. Join blocks until it ends, after which m_ExportResult holds its outcome.
            Thread StaThread = new Thread(new ParameterizedThreadStart(CopyFromGridPasteToExcelThreadFunc));
            StaThread.SetApartmentState(ApartmentState.STA);
            StaThread.CurrentCulture = new CultureInfo("en-US");
            StaThread.Start(taskParams); //object

            StaThread.Join();
            return m_ExportResult;
        }

        private static void exportDataTableToExcelThreadFunc(object Params) {
            GC.Collect();
            // A null or wrong-typed Params gives a null input, and the next line throws.
            var input = Params as ExportDataTableToExcelParams;
            DataTable dt = input.Table;

            //Initialize XlsIO renderer.
            ExcelEngine excelEngine = new ExcelEngine();
            IApplication xlsApplication = excelEngine.Excel;
            xlsApplication.DefaultVersion = ExcelVersion.Excel2007;
            // A single sheet named Sheet1 is created, and all output goes to it.
            IWorkbook xlsWorkbook = xlsApplication.Workbooks.Create(new[] { "Sheet1" });
            IWorksheet xlsSheet = xlsWorkbook.Worksheets[0];
            IMigrantRange xlsMigrant = xlsSheet.MigrantRange;

            IStyle HeaderStyle = xlsWorkbook.Styles.Add("HeaderStyle");
            HeaderStyle.BeginUpdate();
            HeaderStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter;
            HeaderStyle.VerticalAlignment = ExcelVAlign.VAlignCenter;
            HeaderStyle.Color = SystemColors.Control;
            HeaderStyle.FillPattern = ExcelPattern.Solid;
            HeaderStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
            HeaderStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
            HeaderStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
            HeaderStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
            HeaderStyle.EndUpdate();

            // Header names go in row 1, columns 1 through N (1-based); the header style is
            // assigned to the migrant range after each value is set.
            for (int col = 0; col < dt.Columns.Count; col++) {
                Extensions.SetValue(xlsMigrant, 1, col + 1, dt.Columns[col].ColumnName);
                xlsMigrant.CellStyle = HeaderStyle;
            }

            IStyle BodyStyle = xlsWorkbook.Styles.Add("BodyStyle");
            BodyStyle.BeginUpdate();
            BodyStyle.HorizontalAlignment = ExcelHAlign.HAlignLeft;
            BodyStyle.VerticalAlignment = ExcelVAlign.VAlignTop;
            BodyStyle.Borders[ExcelBordersIndex.EdgeLeft].LineStyle = ExcelLineStyle.Thin;
            BodyStyle.Borders[ExcelBordersIndex.EdgeRight].LineStyle = ExcelLineStyle.Thin;
            BodyStyle.Borders[ExcelBordersIndex.EdgeTop].LineStyle = ExcelLineStyle.Thin;
            BodyStyle.Borders[ExcelBordersIndex.EdgeBottom].LineStyle = ExcelLineStyle.Thin;
            BodyStyle.EndUpdate();

            // row is the last sheet row written; data starts at row 2, under the header.
            int row = 1;
            // One range call styles the whole body, rows 2 to Rows.Count + 1: for 3 rows and 4
            // columns that is rows 2 to 4, columns 1 to 4. An empty table skips it, since the
            // range would end above its start.
            if (dt.Rows.Count > 0) xlsSheet.Range[row + 1, 1, dt.Rows.Count + 1, dt.Columns.Count].CellStyle = BodyStyle;
            foreach (DataRow dr in dt.Rows) {
                for (int col = 0; col < dr.ItemArray.Length; col++) {
                    Extensions.SetValue(xlsMigrant, row + 1, col + 1, dr.ItemArray[col]);
                }
                row++;

                // row starts at 1 and grows once per data row, so a collection runs after the
                // 99,999th row, the 199,999th, and so on, keeping memory bounded on large tables.
                if (row % 100000 == 0) GC.Collect();
            }

            for (int i = 0; i < dt.Columns.Count; i++) {
                // Autofit runs after all values are in, so each width reflects the full column.
                xlsSheet.AutofitColumn(i + 1);
            }

            //Save the file in the given path
            xlsWorkbook.SaveAs(input.FilePathStr);

            GC.Collect();
        }

        /// <summary>
        /// Length of the longest line, splitting on CR or LF with empty pieces dropped: "ab\r\ncde"
        /// gives pieces of length 2 and 3, so 3. An empty string gives 0; null throws.
        /// </summary>
        private static int getStringMaxLengh(string text) {
            int maxTextLengh = 0;
            string[] textLines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < textLines.Length; i++) {
                maxTextLengh = Math.Max(maxTextLengh, textLines[i].Length);
            }
            return maxTextLengh;
        }

        /// <summary>
        /// Body of the STA thread. If ActivateExcel fails it has already set eER_Error, and this
        /// returns without touching _busy. After a successful activation, Excel is saved and closed
        /// only when the grid step left no error; otherwise CloseExcel is called without SaveExcel.
        /// </summary>
        private void CopyFromGridPasteToExcelThreadFunc(object Params) {
            var input = Params as CopyFromGridPasteToExlParams;
            if (ActivateExcel()) {
                // The flag is static and shared by all instances; it is reset even if anything below
                // throws.
                _busy = true;
                try {
                    m_FilePathStr = input.FilePathStr;
                    m_ExportResult = enExportReport.eER_NoError;
                    // The start cell is kept as text in m_FromColumn and m_FromRow for the
                    // ExcelApp range calls that follow.
                    m_FromColumn = ExcelServices.ComputeColumnLetter(input.FromCol, 0);
                    m_FromRow = input.FromRow.ToString();
                    prvGridToExcel(input.Grid);

                    if (m_ExportResult == enExportReport.eER_NoError) {
                        SaveAndExitExcel(m_FilePathStr);
                    } else {
                        m_excelApplication.CloseExcel();
                    }
                } catch (Exception Ex) {
                    prvBuildErrorMessageFromException(Ex);
                    Ex.Source = GetType().ToString();
                    _err = new Error(Globals.MsgBoxWithLogOption, Ex);
                    m_ExportResult = enExportReport.eER_Error;
                } finally {
                    _busy = false;
                }
            }
        }

        private void prvGridToExcel(DataGridView pGrid) {
            _currFuncName = "prvGridToExcel";

            prvCopyFromGridPasteToExcel(pGrid);

            // Formatting runs only after a successful paste, and its exceptions are swallowed, so
            // a formatting failure keeps the result as success and the file is still saved.
            if (m_ExportResult == enExportReport.eER_NoError) {
                //just to be on the safe side
                try {
                    m_excelApplication.RangeSetFontBoldValue(true, m_FromRow, 1, m_FromColumn, pGrid.ColumnCount - 1);
                } catch {} //Just in case

                try {
                    //set centered aligment
                    m_excelApplication.RangeSetHorizontalAlignment(3, m_FromRow, pGrid.RowCount + 1, m_FromColumn, pGrid.ColumnCount - 1);
                    //create a ListObject with styles and header row
                    m_excelApplication.CreateListObject("PelbenorSdData");
                } catch {} //just in case
            }
        }

        private void prvCopyFromGridPasteToExcel(DataGridView pGrid) {
            _currFuncName = "prvCopyFromGridPasteToExcel";
            // A null grid is recorded as an error without throwing, so the caller closes Excel
            // without saving.
            if (pGrid == null) {
                Exception exc = new Exception("Data source is unavailable");
                exc.Source = GetType().ToString();
                _err = new Error(Globals.MsgBoxWithLogOption, exc);
                m_ExportResult = enExportReport.eER_Error;
                return;
            }

            //Selected the datagridview all cell
            pGrid.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            pGrid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithAutoHeaderText;
            pGrid.SelectAll();
            // With no selected cells the clipboard is only cleared, so the paste below cannot use
            // content it already held.
            try {
                //Add the selection to the clipboard
                Clipboard.Clear();
                if (pGrid.GetCellCount(DataGridViewElementStates.Selected) > 0)
                    Clipboard.SetDataObject(pGrid.GetClipboardContent());
            } catch (ExternalException e) {
                prvBuildErrorMessageFromException(e);
                //Fix for "Requested Clipboard operation did not succeed" exception
                e.Source = GetType().ToString();
                _err = new Error(Globals.MsgBoxWithLogOption, e);
                m_ExportResult = enExportReport.eER_Error;
                return;
            }

            try {
                // Sheet 1 is selected first so the pasted data lands on the first worksheet.
                m_excelApplication.SetWorkingSheet(1);

                m_excelApplication.PasteFromClipboardToRange(m_FromRow, pGrid.RowCount + 1, m_FromColumn, pGrid.ColumnCount - 1);
            } catch (Exception e) {
                prvBuildErrorMessageFromException(e);
                e.Source = GetType().ToString();
                _err = new Error(Globals.MsgBoxWithLogOption, e);
                m_ExportResult = enExportReport.eER_Error;
            }
        }

        /// <summary>
        /// Opens the file in Excel and shows it; any failure is ignored and leaves no error or
        /// message behind.
        /// </summary>
        public void LoadExcel(string pFileName) {
            _currFuncName = "LoadExcel";
            try {
                m_excelApplication.ActivateExcel(pFileName);
                //open Excel form, show it to the user.
                m_excelApplication.VisualizeExcel();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Excel is closed whether or not the save succeeded; the return value tells which.
        /// </summary>
        protected virtual bool SaveAndExitExcel(string pFileName) {
            bool wasSaved = SaveExcel(pFileName);
            m_excelApplication.CloseExcel();
            return wasSaved;
        }

        /// <summary>
        /// On failure it returns false and sets eER_Error, so a failed save shows in the export
        /// result.
        /// </summary>
        protected virtual bool SaveExcel(string pFileName) {
            _currFuncName = "SaveExcel";
            try {
                m_excelApplication.SaveExcel(pFileName);
                return true;
            } catch (Exception Ex) {
                prvBuildErrorMessageFromException(Ex);
                Ex.Source = GetType().ToString();
                _err = new Error(Globals.MsgBoxWithLogOption, Ex);
                m_ExportResult = enExportReport.eER_Error;
                return false;
            }
        }

        /// <summary>
        /// Exceptions are swallowed so that Dispose still goes on to release the Excel application.
        /// </summary>
        private void Cleanup() {
            _currFuncName = "Cleanup";
            try {
                _eventLog.Close();
                _eventLog.Dispose();
            } catch { } //pass through on exception ins Cleanup - should not allow exiting
        }

        /// <summary>
        /// The _disposed guard makes repeat calls do nothing until ActivateExcel clears it again.
        /// </summary>
        public void Dispose() {
            if (!_disposed) {
                Cleanup();
                m_excelApplication.Dispose();
                _disposed = true;
            }
        }

        private void prvWriteLogEntry(string pLogMsg) {}
    }
}
