/*
 * Drives an Excel instance through late-bound COM calls made with reflection, so the code needs no
 * compile-time reference to Excel's type library. ActivateExcel starts the application and either
 * adds a blank workbook or opens a file, keeping the worksheets collection. SetWorkingSheet picks
 * the sheet, SetRange or SelectRange picks the cells, and the formatting, table and paste methods
 * then act on those stored objects, so calls must follow that order. CloseExcel and Dispose
 * release every held COM object and clear the fields, after which ActivateExcel must run again
 * before further use.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PelbenorExports
{
    /// <summary>
    /// A view on the Microsoft Excel COM automation API.
    /// This class does not contain all the methods and properties from the API
    /// - feel free to add as necessary
    /// </summary>
    class ExcelApp : IDisposable
    {
        /// <summary>
        /// The fields form a chain from the application down to the current range, each read from
        /// the one before it, and each method reads the link it needs without checking it for null.
        /// </summary>
        private object _excelApplication = null;
        private object _workBook = null;
        private object _workBooks = null;
        private object _excelSheets = null;
        private object _excelSheet = null;
        private object _excelRange = null;
        /// <summary>
        /// Starts false, so the first ActivateExcel call runs Cleanup over fields that are all
        /// still null; the try blocks there absorb the resulting exceptions.
        /// </summary>
        private bool _disposed = false;

        internal void ActivateExcel()
        {
            // Releases any Excel session this object already holds before starting a new one, so
            // the fields never mix objects from two instances.
            if (!_disposed)
                Dispose();

            Type excelType = Type.GetTypeFromProgID("Excel.Application");
            _excelApplication = Activator.CreateInstance(excelType);

            // DisplayAlerts is set to 0 so Excel raises no prompts that would stop automated calls
            // such as SaveAs or Close.
            object[] p = new object[] { 0 };
            _excelApplication.GetType().InvokeMember("DisplayAlerts", BindingFlags.SetProperty, null, this._excelApplication, p);

            // Get the workbooks object
            _workBooks = _excelApplication.GetType().InvokeMember("Workbooks", BindingFlags. GetProperty, null, _excelApplication, null);

            // Workbooks.Add with no arguments creates a new blank workbook, and its Worksheets
            // collection is kept for SetWorkingSheet.
            _workBook = _workBooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, _workBooks, null);
            _excelSheets = this._workBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, this._workBook, null);
            _disposed = false;
        }
        internal void ActivateExcel(string pFileName)
        {
            if (!_disposed)
                Dispose();

            Type excelType = Type.GetTypeFromProgID("Excel.Application");
            _excelApplication = Activator.CreateInstance(excelType);
            _disposed = false;
            // Get the workbooks object
            _workBooks = _excelApplication.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty , null, _excelApplication, null);

            // Open the specified workbook
            object[] pParams = new object[15]
            {
                pFileName,                    // Filename                    
                Missing.Value,                  // UpdataeLinks                   
                Missing.Value,                  // ReadOnly                   
                Missing.Value,                  // Format                   
                Missing.Value,                  // Password                   
                Missing.Value,                  // WriteResPassword                   
                Missing.Value,                  // IgnoreReadOnlyRecommended                 
                Missing.Value,                  // Orgin                 
                Missing.Value,                  // Delimiter 
                Missing.Value,                  // ditable
                Missing.Value,                  // Notify
                Missing.Value,                  // Converter
                Missing.Value,                  // AddToMru
                Missing.Value,                  // Local
                Missing.Value                   // CorruptLoad
            };
            // Open receives all 15 positional arguments; each Missing.Value lets Excel use its own
            // default for that parameter.
            _workBook = _workBooks.GetType().InvokeMember("Open", BindingFlags.InvokeMethod, null, _workBooks, pParams);
            _excelSheets = _workBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, _workBook, null);

            _disposed = false;
        }
        	
        /// <summary>
        /// Probes whether Excel can be started by creating an instance and quitting it at once. If
        /// the ProgID is not registered, GetTypeFromProgID returns null and CreateInstance throws,
        /// which the catch turns into false.
        /// </summary>
        internal bool IsExcelExist
        {
            get 
            {
                try
                {
                    Type excelType = Type.GetTypeFromProgID("Excel.Application");
                    _excelApplication = Activator.CreateInstance(excelType);
                    Quit();
                    Marshal.ReleaseComObject(_excelApplication);
                    _excelApplication = null;
                    GC.Collect();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Requires an active application; calling it after Dispose fails because the field is
        /// null.
        /// </summary>
        internal void Quit()
        {
            _excelApplication.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, _excelApplication, null);
        }
        /// <summary>
        /// Renames whichever sheet was last chosen by SetWorkingSheet or WriteDataFromClipboard.
        /// </summary>
        internal void SetSheetName(string pName)
        {
            object[] pParms = new object[1] { pName };
            _excelSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, _excelSheet, pParms);
        }
        /// <summary>
        /// AutoFit runs after the bold font is applied, so column widths are measured with the bold
        /// text.
        /// </summary>
        internal void RangeSetFontBoldValue(bool pBoldValue, string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            SetRange(pFromRow, pNumOfRows, pFromCol, pNumOfCols);
            RangeSetFontBoldValue(pBoldValue);
            RangeAutoFit();
        }
        internal void RangeSetFontBoldValue(bool pBoldValue)
        {            
            object objFont = _excelRange.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, _excelRange, null);
            object[] pParms = new object[] { pBoldValue };
            objFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, objFont, pParms);
        }
        internal void RangeAutoFit(string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            SetRange(pFromRow, pNumOfRows, pFromCol, pNumOfCols);
            RangeAutoFit();
        }

        /// <summary>
        /// Fits whole columns, not only the cells of the range, so other rows in those columns
        /// affect the width.
        /// </summary>
        internal void RangeAutoFit()
        {
            object objColumns = _excelRange.GetType().InvokeMember("EntireColumn", BindingFlags.GetProperty, null, _excelRange, null);
            objColumns.GetType().InvokeMember("AutoFit", BindingFlags.InvokeMethod, null, objColumns, null);
        }
        internal void RangeSetHorizontalAlignment(int pValue, string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            SetRange(pFromRow, pNumOfRows, pFromCol, pNumOfCols);
            RangeSetHorizontalAlignment(pValue);
        }
        /// <summary>
        /// The alignment is set on the entire columns of the current range, not just its cells, and
        /// the numeric value goes to Excel unchanged.
        /// </summary>
        internal void RangeSetHorizontalAlignment(int pValue)
        {
            object objects = _excelRange.GetType().InvokeMember("EntireColumn", BindingFlags.GetProperty, null, _excelRange, null);
            object[] parmAlign = new object[] { pValue };
            objects.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objects, parmAlign);
        }
        /// <summary>
        /// Sets the number format of the current range; the "@" format passed by
        /// PasteFromClipboardToRange makes Excel store entries as text.
        /// </summary>
        internal void RangeSetCellFormat(string pFormat)
        {
            object[] p = new object[] { pFormat };
            _excelRange.GetType().InvokeMember("NumberFormat", BindingFlags.GetProperty, null, _excelRange, null);
            _excelRange.GetType().InvokeMember("NumberFormat", BindingFlags.SetProperty, null, _excelRange, p);
            _excelRange.GetType().InvokeMember("NumberFormat", BindingFlags.GetProperty, null, _excelRange, null);
        }
        internal void CreateListObject(string pName, string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            SetRange(pFromRow, pNumOfRows, pFromCol, pNumOfCols);
            CreateListObject(pName);
        }
        /// <summary>
        /// Builds a table from the current range, so SetRange must run first, then gives the new
        /// table the requested name.
        /// </summary>
        internal void CreateListObject(string pName)
        {
            object listObjects = _excelSheet.GetType().InvokeMember("ListObjects", BindingFlags.GetProperty, null, _excelSheet, null);
            object[] pParams = new object[] { 1, _excelRange, null, 1, null };
            object lo = listObjects.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, listObjects, pParams);

            pParams = new object[] { pName };
            lo.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, lo, pParams);
        }
        /// <summary>
        /// The end column is the start column plus pNumOfCols, while the end row is the start row
        /// plus pNumOfRows minus one. For example, ("2", 3, "B", 2) gives "D" from index 2+2=4 and
        /// row 2+3-1=4, so the range is B2:D4, three rows by three columns. A non-numeric pFromRow
        /// makes int.Parse throw.
        /// </summary>
        internal bool SetRange(string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            string col = ExcelServices.ComputeColumnLetter(pFromCol, pNumOfCols);
            object[] cell = new object[2] { pFromCol + pFromRow, col + (int.Parse(pFromRow) + pNumOfRows - 1).ToString() };
            _excelRange = _excelSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, _excelSheet, cell);
            _excelRange.GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, _excelRange, null);
            return true;
        }
        /// <summary>
        /// Builds the same address as SetRange but selects the range instead of activating it, so
        /// CopyToClipboard can then read it back through Application.Selection.
        /// </summary>
        internal bool SelectRange(string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            string col = ExcelServices.ComputeColumnLetter(pFromCol, pNumOfCols);
            object[] cell = new object[2] { pFromCol + pFromRow, col + (int.Parse(pFromRow) + pNumOfRows - 1).ToString() };
            _excelRange = _excelSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, _excelSheet, cell);
            _excelApplication.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, _excelRange, null);
            return true;
        }
        /// <summary>
        /// Same as the four-argument SetRange, but any COM or parsing error is reported as false
        /// instead of being thrown.
        /// </summary>
        internal bool SetRange(string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols, bool pWithSelect)
        {
            try
            {
                SetRange(pFromRow, pNumOfRows, pFromCol, pNumOfCols);
                if (pWithSelect)               
                    _excelRange.GetType().InvokeMember("Select", BindingFlags.GetProperty, null, _excelRange, null);
            }
            catch { return false; }
            return true;
        }        

        /// <summary>
        /// Here the counts are exact sizes: Resize(rows, cols) from the start cell, so ("B2", 3, 2)
        /// gives B2:C4, unlike the letter-based overload, which adds pNumOfCols to the start
        /// column.
        /// </summary>
        internal bool SetRange(string pFromCellLoc, int pNumOfRows, int pNumOfCols)
        {
            object[] objParam = new object[2] { pFromCellLoc, Missing.Value };
            _excelRange = _excelSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, _excelSheet, objParam);
            objParam = new object[2] { pNumOfRows, pNumOfCols };
            _excelRange = _excelRange.GetType().InvokeMember("Resize", BindingFlags.GetProperty, null, _excelRange, objParam);
            return true;
        }
        internal bool SetRange(string pFromCellLoc, int pNumOfRows, int pNumOfCols, bool pWithSelect)
        {
            try
            {
                SetRange(pFromCellLoc, pNumOfRows, pNumOfCols);
                if (pWithSelect)              
                    _excelRange.GetType().InvokeMember("Select", BindingFlags.GetProperty, null, _excelRange, null);
            }
            catch { return false; }
            return true;
        }
        /// <summary>
        /// Passes Length - 1 because SetRange adds the count to the start column; three values from
        /// column A give A..C on one row. The whole array is assigned first, and if Excel rejects
        /// that, the catch writes cell by cell.
        /// </summary>
        internal void RangeSetValues(string[] pValues, string pFromRow, string pFromCol)
        {
            SetRange(pFromRow, 1, pFromCol, pValues.Length - 1);            
            object[] values = new object[1];
            values[0] = pValues;
            try
            {
                _excelRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, _excelRange, values);
            }
            catch
            {
                object[] linearValues = new object[1];
                object objCell;
                values = new object[2];
                values[0] = 1;
                // Cells is 1-based, so column i of row 1 receives pValues[i - 1].
                for (int i = 1; i < pValues.Length + 1; i++)
                {
                    values[1] = i;
                    objCell = _excelRange.GetType().InvokeMember("Cells", BindingFlags.GetProperty, null, _excelRange, values);
                    linearValues[0] = pValues[i - 1];
                    objCell.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, objCell, linearValues);
                }
            }           
        }

        /// <summary>
        /// Making Excel visible and giving it user control hands the running instance over to the
        /// person at the screen.
        /// </summary>
        internal void VisualizeExcel()
        {
            object[] p = new object[1] { true };
            _excelApplication.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, _excelApplication, p);
            _excelApplication.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, _excelApplication, p);
        }
        /// <summary>
        /// SaveAs receives only the file name, so format and other options are left to Excel.
        /// </summary>
        internal void SaveExcel(string pFileName)
        {
            _workBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, _workBook, new object[] { pFileName });
        }
        /// <summary>
        /// Order matters: Quit needs _excelApplication, which Dispose sets to null, so Quit must
        /// come before Dispose.
        /// </summary>
        internal void CloseExcel()
        {
            object[] pParms = new object[] { 0, Missing.Value, Missing.Value };
            // Close the workbook without saving changes
            _workBook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, _workBook, pParms);
            // Close all workbooks
            _workBooks.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, _workBooks, null);

            Quit();
            Dispose();
        }

        /// <summary>
        /// Item takes a 1-based index. The sheet is activated and then read back from ActiveSheet,
        /// so _excelSheet holds the object Excel reports as active.
        /// </summary>
        internal void SetWorkingSheet(int pSheetIndex)
        {
            object[] p = new object[1] { pSheetIndex };
            // Get the sheets object
            _excelSheet = _excelSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, _excelSheets, p);
            _excelSheet.GetType().InvokeMember("Activate", BindingFlags.InvokeMethod, null, _excelSheet, null);
            _excelSheet = _excelApplication.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, _excelApplication, null);
        }

        /// <summary>
        /// Runs a full export: take sheet 1, paste the clipboard into it, name it, bold and fit the
        /// range, align, turn it into a table, save, and close. The range spans pNumOfRows + 1
        /// rows. Closing disposes the Excel session, so ActivateExcel is needed before this object
        /// can be used again.
        /// </summary>
        internal void WriteDataFromClipboard(string pFileName,
            string pSheetName,
            string pFromRow, int pNumOfRows, 
            string pFromCol, int pNumOfCols)
        {         
            System.Globalization.CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The thread culture is switched to en-US for the duration of the late-bound Excel
            // calls, and the finally block restores the caller's culture whether they succeed or
            // throw.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                object[] p = new object[1] { 1 };
                // Get the sheets object
                _excelSheet = _excelSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, _excelSheets, p);
                SetRange(pFromRow, pNumOfRows + 1, pFromCol, pNumOfCols);
                _excelRange.GetType().InvokeMember("Select", BindingFlags.GetProperty, null, _excelRange, null);
                _excelSheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, _excelSheet, null);
                SetSheetName(pSheetName);
                RangeSetFontBoldValue(true, pFromRow, pNumOfRows + 1, pFromCol, pNumOfCols);
                // Acts on the range left by RangeSetFontBoldValue's SetRange call, so it covers
                // the same columns.
                RangeSetHorizontalAlignment(3);
                // The table is built over the same range again, with the fixed name "PelbenorDT".
                CreateListObject("PelbenorDT");
                SaveExcel(pFileName);
                CloseExcel();
            }
            catch(Exception e)
            {
                throw e;
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
            }
        }
        /// <summary>
        /// Setting CutCopyMode to 0 clears any pending copy before the new one starts.
        /// </summary>
        internal void CopyToClipboard(int pFromRow, int pNumOfRows, int pFromCol, int pNumOfCols)
        {
            object[] p = new object[1] { 0 };
            _excelApplication.GetType().InvokeMember("CutCopyMode", BindingFlags.SetProperty, null, _excelApplication, p);
            // Turns a 1-based column number into letters; for example, 28 gives 28 % 26 = 2, which
            // is 'B', then (28 - 1) / 26 = 1, which is 'A', so the result is "AB".
            string col = ExcelServices.ComputeColumnLetter(pFromCol, 0);
            // The column count is reduced by one because SelectRange adds it to the start column;
            // starting at column 1 with 3 columns selects A through C.
            SelectRange(pFromRow.ToString(), pNumOfRows,col, pNumOfCols - 1);            
            object range = _excelApplication.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, _excelApplication, null);
            p = new object[1];
            p[0] = Missing.Value;
            // Copy with a missing destination puts the selected cells on the clipboard.
            range.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod, null, range, p);
        }

        /// <summary>
        /// Selects the target cells and sets them to text format before pasting, so the format is
        /// in place when the values arrive.
        /// </summary>
        internal void PasteFromClipboardToRange(string pFromRow, int pNumOfRows, string pFromCol, int pNumOfCols)
        {
            SetRange(pFromRow, pNumOfRows, pFromCol, pNumOfCols, true);
            RangeSetCellFormat("@");
            object[] p = { "General", 0, 0, Missing.Value, Missing.Value, Missing.Value, Missing.Value};
            try
            {
                // If PasteSpecial fails a plain Paste is tried, and an error from that goes to the
                // caller, which reports the export as failed.
                _excelSheet.GetType().InvokeMember("PasteSpecial", BindingFlags.InvokeMethod, null, _excelSheet, p);
            }
            catch
            {
                _excelSheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, _excelSheet, null);
            }
        }

        /// <summary>
        /// Each release sits in its own try block, so a null or already released field does not
        /// stop the rest from being released. The range is released first and the application last,
        /// and GC.Collect then lets the released wrappers be finalized.
        /// </summary>
        void Cleanup()
        {
            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_excelRange);
            }
            catch { }

            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_excelSheet);
            }
            catch { }

            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_excelSheets);
            }
            catch { }

            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_workBook);
            }
            catch { }

            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_workBooks);
            }
            catch { }

            try
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(_excelApplication);
            }
            catch { }

            _excelRange = null;
            _excelSheet = null;
            _excelSheets = null;
            _workBook = null;
            _workBooks = null;
            _excelApplication = null;
            GC.Collect();
        }
        
        #region IDisposable Members

        /// <summary>
        /// Guarded by _disposed, so repeated calls do nothing until ActivateExcel clears the flag
        /// again.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                Cleanup();
                _disposed = true;
            }
        }
        #endregion

    }
}
