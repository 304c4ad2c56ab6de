using System;
using System.Windows.Forms;
using System.Data;
using System.Windows;
using System.Threading;
using System.Text.RegularExpressions;
using System.Globalization;
using System.ComponentModel;
using System.Collections.Generic;

using VelmeVan;

namespace BelraRex
{
	/// <summary>
	/// Represents a DataTable filler.
	/// </summary>
	public class DataFiller : IDisposable
	{
        /// <summary>
        /// This is set by each Fill call and read by the worker handlers, which take no reader
        /// argument of their own.
        /// </summary>
        private clsUsdFileServer m_UsdFileSrv = null;

        private DataTable dt;
        private List<string> m_DataRows = null;

        /// <summary>
        /// This is shared with the worker threads. They poll its DialogResult for cancellation, and
        /// the completed handlers close it and set it to null.
        /// </summary>
        private VelmeVan.frmProgress m_WaitForm = null;
        
        private bool m_Disposed;
        /// <summary>
        /// m_FromRow and m_NumOfRows hold the row range chosen by the last Fill call. They are read
        /// by the progress maths and the CSV row filter.
        /// </summary>
        private int m_FromRow;
        private int m_NumOfRows;

        private VelmeVan.enExportReport m_FillResult;

        /// <summary>
		/// Creates a new DataFiller class instance.
		/// </summary>
		public DataFiller ()
		{
            // Default maximum number of rows which can be exported to Excel application
            MaxNumOfRows = 65535;

			m_Disposed = false;

            m_FillResult = VelmeVan.enExportReport.eER_NoError;
		}

        //--
        // Properties
        // ---
        /**
         * Gets or sets maximum number of row which could be generated and filled in grid
         * */
        public int MaxNumOfRows { get; set; }

        /// <summary>
        /// The property should be checked after the "FillGrid" method returned
        /// Here we return the operation is completed successfully or aborted
        /// </summary>
        public VelmeVan.enExportReport FillResult
        {
            get { return m_FillResult; }
        }


		/// <summary>
		/// Frees all managed resources.
		/// </summary>
		public void Dispose()
		{
			// Only proceed once
			if(!m_Disposed)
			{
				// Destroy the wait form
				try
				{
					// The fill methods set m_WaitForm to null when they finish, so this can throw
					// NullReferenceException. The empty catch absorbs that.
					m_WaitForm.Dispose();
				}
				catch
				{
					;
				}// try

				// Prevent these tasks from executing again
				m_Disposed = true;
			}// if(!m_Disposed)
		}// Dispose()

        //====================================================================================
        /// <summary>
        /// The main method for fill the whole table with the data from the file
        /// </summary>
        /// <param name="pUsdFileSrv">Source *.usd file reader</param>
        /// <param name="pMaxNumOfRows">Max number of rows to export without asking</param>
        /// <param name="pOwner">Owner form of the dialogs</param>
        public DataTable FillGrid(clsUsdFileServer pUsdFileSrv, int pMaxNumOfRows, Form pOwner)
        {
            m_UsdFileSrv = pUsdFileSrv;
            m_FillResult = enExportReport.eER_NoError;

            DialogResult dlgResult = DialogResult.No;
            m_FromRow = 0;
            // If the row count is at most pMaxNumOfRows, dlgResult stays No and the whole file is
            // exported without any prompt.
            m_NumOfRows = m_UsdFileSrv.NumberOfDataRows;

            if (m_NumOfRows > pMaxNumOfRows)
            {
                // Between pMaxNumOfRows and MaxNumOfRows, the user may choose to export
                // everything. At or above MaxNumOfRows, only a range or cancel is offered.
                if (m_NumOfRows < MaxNumOfRows)
                {
                    dlgResult = MessageBox.Show(pOwner,
                        "You are about to export " + string.Format("{0:###,###,###}", m_NumOfRows) + " rows of data,\n" +
                        "Exporting such a large quantity of data can take up to several minutes.\n" +
                        "Would you like to change this quantity? Click:\n\n" +
                        "       Yes - to specify a Start Row and Number of Rows to export\n\n" +
                        "       No - to continue exporting all data\n\n" +
                        "       Cancel - to quit Export",
                        "Export to Excel",
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else // if (m_NumOfRows >= MaxNumOfRows)
                {
                    dlgResult = DialogResult.Cancel;
                    dlgResult = MessageBox.Show(pOwner,
                        "The amount of data for export is too large. \n" +
                        "Please specify start row and number of rows to export.",
                        "Export to Excel",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                }// if (m_NumOfRows < MaxNumOfRows)
                // This pumps pending messages so the owner repaints after the message box closes,
                // before the next dialog or the long work starts.
                Application.DoEvents();

                if (DialogResult.Cancel == dlgResult)
                {
                    m_FillResult = enExportReport.eER_Canceled;

                    return null;
                }// if (DialogResult.Cancel == dlgResult)

                // Export range of rows
                if (DialogResult.Yes == dlgResult || DialogResult.OK == dlgResult)
                {
                    using (VelmeVan.frmBoundsRetriever frmBoundsRtvr = new VelmeVan.frmBoundsRetriever())
                    {
                        frmBoundsRtvr.TotalNumOfRows = m_UsdFileSrv.NumberOfDataRows;
                        frmBoundsRtvr.MaxNumOfRows = pMaxNumOfRows;
                        if (DialogResult.OK == frmBoundsRtvr.ShowDialog(pOwner))
                        {
                            m_FromRow = frmBoundsRtvr.StartRow;
                            m_NumOfRows = frmBoundsRtvr.Count;
                            Application.DoEvents();
                        }
                        else // if (DialogResult.OK == frmBoundsRtvr.ShowDialog(pOwner))
                        {
                            m_FillResult = enExportReport.eER_Canceled;

                            return null;
                        }// if (DialogResult.OK == frmBoundsRtvr.ShowDialog(pOwner))
                    }
                }
            }// if (m_NumOfRows > pMaxNumOfRows)

            // frmProg and m_WaitForm are the same form. The using block disposes it after
            // ShowDialog returns.
            using (frmProgress frmProg = m_WaitForm = new frmProgress())
            {
                //-- Progress bar in separate thread
                m_WaitForm.Caption = "Export to Excel in progress";
                m_WaitForm.Note = "Creating data to export";
                m_WaitForm.Refresh();

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

                // Only the whole-file path streams rows with GetNextDataRow, which moves the
                // reader. The position is stored here and restored after the dialog closes.
                if (DialogResult.No == dlgResult)
                {
                    m_UsdFileSrv.StoreCurrPosition();
                    bw.DoWork += new DoWorkEventHandler(bw_ExportEntireFile);
                    bw.RunWorkerAsync(m_UsdFileSrv);
                }
                else // if (DialogResult.No == dlgResult)
                {
                    pOwner.Cursor = Cursors.WaitCursor;

                    // The chosen range is read here on the UI thread, under a wait cursor, before
                    // the progress dialog appears. The worker only adds the rows that were already
                    // read.
                    List<string[]> dataRows = m_UsdFileSrv.GetDataRows(m_FromRow, m_NumOfRows, true);

                    pOwner.Cursor = Cursors.Default;

                    bw.DoWork += new DoWorkEventHandler(bw_ExportSpecifiedRows);
                    bw.RunWorkerAsync(dataRows);
                }// if (DialogResult.No == dlgResult)

                // This modal loop runs until the worker's completed handler closes the form.
                // RunWorkerCompleted is raised on this UI thread during the loop, so it can close
                // the form.
                m_WaitForm.ShowDialog(pOwner);
                // Cancel closes the dialog before the worker stops; wait until it has completed,
                // so that FillResult and the table are final.
                while (bw.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }// using (frmProgress frmProg = m_WaitForm = new frmProgress())

            // Time to view the waitform...
            System.Threading.Thread.Sleep(200);

            // The completed handler has usually cleared this already. It is cleared again because
            // the form was disposed by the using block.
            m_WaitForm = null;

            if (DialogResult.No == dlgResult)
            {
                m_UsdFileSrv.RestorePosition();
            }// if (DialogResult.No == dlgResult)

            // dt is null if the fill never ran. It holds the rows loaded so far if the user
            // cancelled or a row failed. FillResult tells the outcomes apart.
            return dt;

        }// FillGrid(clsUsdFileServer pUsdFileSrv, int pMaxNumOfRows, Form pOwner)

        /// <summary>
        /// The method for fill the whole table with the data from the file without any dialogs
        /// </summary>
        /// <param name="pSdReader">Source *.usd file reader</param>
        /// <param name="numOfRowsExceededMax">Set when the number of rows was cut to the maximum</param>
        public DataTable FillGridSilently(clsUsdFileServer pSdReader, out bool numOfRowsExceededMax)
        {
           
            m_UsdFileSrv = pSdReader;

            DialogResult dlgResult = DialogResult.No;

            m_FromRow = 0;
            m_NumOfRows = pSdReader.NumberOfDataRows;
            numOfRowsExceededMax = false;

            // The silent path caps the export at 1048576 rows from row 0 and reports the cut
            // through numOfRowsExceededMax.
            if (m_NumOfRows > 1048576)
            {
                m_NumOfRows = 1048576;
                dlgResult = DialogResult.OK;

                numOfRowsExceededMax = true;
            }
            // if (m_NumOfRows > MAX_ROWS)

            // Whole file
            if (DialogResult.No == dlgResult)
            {
                pSdReader.StoreCurrPosition();

                // The worker runs with the en-US culture, which fixes the text format of the dates
                // written back into the rows. Join blocks the caller until it finishes, and no
                // messages are pumped meanwhile.
                Thread thr_GetFileUsdData = new Thread(prvWriteEntireFileToGridSilently);
                thr_GetFileUsdData.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                thr_GetFileUsdData.Start(pSdReader);
                thr_GetFileUsdData.Join();
            }
            else // if (DialogResult.No == dlgResult)
            {
                List<string[]> dataRows = pSdReader.GetDataRows(m_FromRow, m_NumOfRows, true);

                Thread thr_GetFileUsdData = new Thread(prvExportSpecifiedRowsSilently);
                thr_GetFileUsdData.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                thr_GetFileUsdData.Start(dataRows);
                thr_GetFileUsdData.Join();
            }
            // if (DialogResult.No == dlgResult)

            if (DialogResult.No == dlgResult)
            {
                pSdReader.RestorePosition();
            }// if (DialogResult.No == dlgResult)

            return dt;
        }// FillGridSilently(clsUsdFileServer pSdReader, out bool numOfRowsExceededMax)

        /// <summary>
        /// This is the thread body for a silent whole-file export. Any exception sets FillResult to
        /// eER_Error, and dt keeps the columns and any rows added before the failure.
        /// </summary>
        private void prvWriteEntireFileToGridSilently(object pFileReader)
        {
            try
            {
                clsUsdFileServer fileServer = pFileReader as clsUsdFileServer;

               dt = new DataTable();

                string[] tableHeaders = fileServer.FullTypeElementHeaderNames;

                int size = tableHeaders.Length;
                for (int i = 0; i < size; i++)
                {
                    // The header pattern is ^[[%type;number]]^name. Regex.Split also returns the
                    // captured groups, so [0] is the empty text before the match, [1] the type,
                    // [2] the number and [3] the column name.
                    string regularExpresion = "^\\^\\[\\[%(.*?);(\\d+)\\]\\]\\^(.*)";
                    if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion))
                    {
                        string[] strColArr =
                                System.Text.RegularExpressions.Regex.Split(tableHeaders[i], regularExpresion);
                        // Unknown types keep the full raw header text as the column name.
                        switch (strColArr[1])
                        {
                            case "Int32":
                            case "Boolean":
                                // Boolean values are stored as Int32 columns.
                                dt.Columns.Add(strColArr[3], typeof(Int32));
                                break;
                            case "Int64":
                                dt.Columns.Add(strColArr[3], typeof(Int64));
                                break;
                            case "Float":
                                dt.Columns.Add(strColArr[3], typeof(float));
                                break;
                            case "String":
                            case "Timer":
                                dt.Columns.Add(strColArr[3]);
                                break;
                            case "DateTime":
                                dt.Columns.Add(strColArr[3], typeof(DateTime));
                                break;
                            default:
                                dt.Columns.Add(tableHeaders[i]);
                                break;
                        }// switch (strColArr[1])
                    }
                    else // if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
                    {
                        dt.Columns.Add(tableHeaders[i]);
                    }// if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
                }// for (int i = 0; i < size; i++)

                string[] dataRow = null;
                while ((dataRow = fileServer.GetNextDataRow(true)) != null)
                {
                    for (int j = 0; j < dt.Columns.Count; ++j)
                    {
                        if (dt.Columns[j].DataType == typeof(System.DateTime))
                        {
                            string strTime = dataRow[j];

                            // A zero month and day cannot build a DateTime, so this all-zero date
                            // is replaced with January 1st before splitting.
                            if (strTime == @"00/00/2000 00:00:00")
                            {
                                strTime = @"01/01/2000 00:00:00";
                            }

                            // This expects "MM/dd/yyyy HH:mm:ss". A value without a space or with
                            // fewer parts throws IndexOutOfRangeException.
                            string[] strSplitAll = strTime.Split(' ');
                            string strDate = strSplitAll[0];
                            string strTimeOnly = strSplitAll[1];

                            string[] strSplitDate = strDate.Split('/');
                            int month = Convert.ToInt32(strSplitDate[0]);
                            int day = Convert.ToInt32(strSplitDate[1]);
                            int year = Convert.ToInt32(strSplitDate[2]);

                            string[] strSplitTime = strTimeOnly.Split(':');
                            int hour = Convert.ToInt32(strSplitTime[0]);
                            int min = Convert.ToInt32(strSplitTime[1]);
                            int sec = Convert.ToInt32(strSplitTime[2]);

                            DateTime dateTime = new DateTime(year, month, day, hour, min, sec);
                            dataRow[j] = dateTime.ToString();
                        }// if (dt.Columns[j].DataType == typeof(System.DateTime))
                    }// for (int j = 0; j < dt.Columns.Count; ++j)

                   // Rows are added as string arrays, so each value must convert to its column's
                   // type. Otherwise Add throws.
                   dt.Rows.Add(dataRow);
                }// while ((dataRow = fileServer.GetNextDataRow(true)) != null)

            }
            catch
            {
                m_FillResult = enExportReport.eER_Error;
            }// try

            return;
        }

        /// <summary>
        /// This is the BackgroundWorker body for the interactive whole-file export. Column setup
        /// here must stay in line with the other three fill methods.
        /// </summary>
        private void bw_ExportEntireFile(object sender, DoWorkEventArgs e)
        {
            clsUsdFileServer fileServer = e.Argument as clsUsdFileServer;

            BackgroundWorker bw = sender as BackgroundWorker;

           dt = new DataTable();

            string[] tableHeaders = fileServer.FullTypeElementHeaderNames;

            int prevPercent = 0, percentComplete = 0;

            int size = tableHeaders.Length;
            for (int i = 0; i < size; i++)
            {
                string regularExpresion = "^\\^\\[\\[%(.*?);(\\d+)\\]\\]\\^(.*)";
                if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion))
                {
                    string[] strColArr =
                            System.Text.RegularExpressions.Regex.Split(tableHeaders[i], regularExpresion);
                    switch (strColArr[1])
                    {
                        case "Int32":
                        case "Boolean":
                            dt.Columns.Add(strColArr[3], typeof(Int32));
                            break;
                        case "Int64":
                            dt.Columns.Add(strColArr[3], typeof(Int64));
                            break;
                        case "Float":
                            dt.Columns.Add(strColArr[3], typeof(float));
                            break;
                        case "String":
                        case "Timer":
                            dt.Columns.Add(strColArr[3]);
                            break;
                        case "DateTime":
                            dt.Columns.Add(strColArr[3], typeof(DateTime));
                            break;
                        default:
                            dt.Columns.Add(tableHeaders[i]);
                            break;
                    }// switch (strColArr[1])
                }
                else // if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
                {
                    dt.Columns.Add(tableHeaders[i]);
                }// if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
            }// for (int i = 0; i < size; i++)

            int rowCounter = 0;
            string[] dataRow = null;
            while ((dataRow = fileServer.GetNextDataRow(true)) != null)
            {
                for (int j = 0; j < dt.Columns.Count; ++j)
                {
                    if (dt.Columns[j].DataType == typeof(System.DateTime))
                    {
                        string strTime = dataRow[j];

                        if (strTime == @"00/00/2000 00:00:00")
                        {
                            strTime = @"01/01/2000 00:00:00";
                        }

                        string[] strSplitAll = strTime.Split(' ');
                        string strDate = strSplitAll[0];
                        string strTimeOnly = strSplitAll[1];

                        string[] strSplitDate = strDate.Split('/');
                        int month = Convert.ToInt32(strSplitDate[0]);
                        int day = Convert.ToInt32(strSplitDate[1]);
                        int year = Convert.ToInt32(strSplitDate[2]);

                        string[] strSplitTime = strTimeOnly.Split(':');
                        int hour = Convert.ToInt32(strSplitTime[0]);
                        int min = Convert.ToInt32(strSplitTime[1]);
                        int sec = Convert.ToInt32(strSplitTime[2]);

                        DateTime dateTime = new DateTime(year, month, day, hour, min, sec);
                        dataRow[j] = dateTime.ToString();
                    }// if (dt.Columns[j].DataType == typeof(System.DateTime))
                }// for (int j = 0; j < dt.Columns.Count; ++j)

                dt.Rows.Add(dataRow);
                ++rowCounter;

                // Check whether to quit...
                if (m_WaitForm.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return; // Quit...
                }// if (m_WaitForm.DialogResult == DialogResult.Cancel)

                // Progress is rows read out of the total. For example, 250 of 1000 rows gives 25.
                // A report is sent only when the whole percent changes, so there are about 100
                // reports at most.
                percentComplete = (int)((float)(100.0 * rowCounter) / (float)m_NumOfRows);
                if (prevPercent != percentComplete)
                {
                    bw.ReportProgress(percentComplete);
                }// if(prevPercent != percentComplete)
                prevPercent = percentComplete;
            }// while ((dataRow = fileServer.GetNextDataRow(true)) != null)
        }

        private void bw_ExportSpecifiedRows(object sender, DoWorkEventArgs e)
        {
            List<string[]> dataRows = e.Argument as List<string[]>;

            BackgroundWorker bw = sender as BackgroundWorker;

            dt = new DataTable();

            string[] tableHeaders = m_UsdFileSrv.FullTypeElementHeaderNames;

            int prevPercent = 0, percentComplete = 0;

            int size = tableHeaders.Length;
            for (int i = 0; i < size; i++)
            {
                string regularExpresion = "^\\^\\[\\[%(.*?);(\\d+)\\]\\]\\^(.*)";
                if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion))
                {
                    string[] strColArr =
                            System.Text.RegularExpressions.Regex.Split(tableHeaders[i], regularExpresion);
                    switch (strColArr[1])
                    {
                        case "Int32":
                        case "Boolean":
                            dt.Columns.Add(strColArr[3], typeof(Int32));
                            break;
                        case "Int64":
                            dt.Columns.Add(strColArr[3], typeof(Int64));
                            break;
                        case "Float":
                            dt.Columns.Add(strColArr[3], typeof(float));
                            break;
                        case "String":
                        case "Timer":
                            dt.Columns.Add(strColArr[3]);
                            break;
                        case "DateTime":
                            dt.Columns.Add(strColArr[3], typeof(DateTime));
                            break;
                        default:
                            dt.Columns.Add(tableHeaders[i]);
                            break;
                    }// switch (strColArr[1])
                }
                else // if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
                {
                    dt.Columns.Add(tableHeaders[i]);
                }// if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
            }// for (int i = 0; i < size; i++)

            // The rows were already read by FillGrid, so this loop only adds them and reports
            // progress.
            for (int i = 0; i < dataRows.Count; ++i)
            {
                dt.Rows.Add(dataRows[i]);

                // Check whether to quit...
                if (m_WaitForm.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return; // Quit...
                }// if (m_WaitForm.DialogResult == DialogResult.Cancel)

                // This uses i rather than i + 1, so the last report is just under 100. For
                // example, row 999 of 1000 gives 99.
                percentComplete = (int)((float)(100.0 * i) / (float)dataRows.Count);
                if (prevPercent != percentComplete)
                {
                    bw.ReportProgress(percentComplete);
                }// if(prevPercent != percentComplete)
                prevPercent = percentComplete;

            }// for (int i = 0; i < dataRows.Count; ++i)

        }// private void bw_ExportSpecifiedRows(object sender, DoWorkEventArgs e)

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Access the bw that called this event, 
            // so that we can check whether it's still running...
            BackgroundWorker bgw = sender as BackgroundWorker;

            // Doublecheck...
            if (bgw != null && !bgw.CancellationPending)
            {
                // Catch the fact that the wait form is no longer there
                try
                {
                    m_WaitForm.SetProgressValue(e.ProgressPercentage);
                }
                catch
                {
                    ;
                }// try
            }

        }// void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)

        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancellation and a failed row only set the result. The partial dt is left in place.
            if (e.Cancelled == true)
            {
                m_FillResult = enExportReport.eER_Canceled;
            }
            else if (e.Error != null)
            {
                m_FillResult = enExportReport.eER_Error;
            }// if (e.Cancelled == true)

            if (m_WaitForm != null)
            {
                m_WaitForm.Close();
                m_WaitForm = null;
            }
        }// bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        
        /// <summary>
        /// This is the thread body for the silent range export. A conversion failure in Rows.Add
        /// sets FillResult to eER_Error, as in the whole-file export.
        /// </summary>
        private void prvExportSpecifiedRowsSilently(object pRowsToExport)
        {
            List<string[]> dataRows = pRowsToExport as List<string[]>;

            dt = new DataTable();

            string[] tableHeaders = m_UsdFileSrv.FullTypeElementHeaderNames;

            int size = tableHeaders.Length;
            for (int i = 0; i < size; i++)
            {
                string regularExpresion = "^\\^\\[\\[%(.*?);(\\d+)\\]\\]\\^(.*)";
                if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion))
                {
                    string[] strColArr =
                            System.Text.RegularExpressions.Regex.Split(tableHeaders[i], regularExpresion);
                    switch (strColArr[1])
                    {
                        case "Int32":
                        case "Boolean":
                            dt.Columns.Add(strColArr[3], typeof(Int32));
                            break;
                        case "Int64":
                            dt.Columns.Add(strColArr[3], typeof(Int64));
                            break;
                        case "Float":
                            dt.Columns.Add(strColArr[3], typeof(float));
                            break;
                        case "String":
                        case "Timer":
                            dt.Columns.Add(strColArr[3]);
                            break;
                        case "DateTime":
                            dt.Columns.Add(strColArr[3], typeof(DateTime));
                            break;
                        default:
                            dt.Columns.Add(tableHeaders[i]);
                            break;
                    }// switch (strColArr[1])
                }
                else // if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
                {
                    dt.Columns.Add(tableHeaders[i]);
                }// if (System.Text.RegularExpressions.Regex.IsMatch(tableHeaders[i], regularExpresion) == true)
            }// for (int i = 0; i < size; i++)

            try
            {
                for (int i = 0; i < dataRows.Count; ++i)
                {
                    dt.Rows.Add(dataRows[i]);
                }
            }
            catch
            {
                m_FillResult = enExportReport.eER_Error;
            }// try

        }// prvExportSpecifiedRowsSilently(object pRowsToExport)

        //====================================================================================
        /// <summary>
        /// The main method for fill a list of separated text lines with the data from the file
        /// </summary>
        /// <param name="pSdReader">Source *.usd file reader</param>
        /// <param name="pOwner">Owner form of the dialogs</param>
        public List<string> FillStrList(clsUsdFileServer pSdReader, Form pOwner)
        {
            m_UsdFileSrv = pSdReader;

            DialogResult dlgResult = DialogResult.No;
            m_FromRow = 0;
            m_NumOfRows = pSdReader.NumberOfDataRows;

            // The CSV path has a fixed prompt threshold of 65533 rows, independent of
            // MaxNumOfRows.
            if (m_NumOfRows > 65533)
            {
                dlgResult = MessageBox.Show(pOwner,
                    "You are about to export " + string.Format("{0:###,###,###}", m_NumOfRows) + " rows of data,\n" +
                    "Exporting such a large quantity of data can take up to several minutes.\n" +
                    "Would you like to change this quantity? Click:\n\n" +
                    "       Yes - to specify a Start Row and Number of Rows to export\n\n" +
                    "       No - to continue exporting all data\n\n" +
                    "       Cancel - to quit Export",
                    "Export to Excel",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                Application.DoEvents();

                if (DialogResult.Cancel == dlgResult)
                {
                    m_FillResult = enExportReport.eER_Canceled;
                    return null;
                }// if (DialogResult.Cancel == dlgResult)

                // Export range of rows
                if (DialogResult.Yes == dlgResult)
                {
                    using (VelmeVan.frmBoundsRetriever frmBoundsRtvr = new VelmeVan.frmBoundsRetriever())
                    {
                        frmBoundsRtvr.TotalNumOfRows = pSdReader.NumberOfDataRows;
                        frmBoundsRtvr.MaxNumOfRows = 65533;
                        if (DialogResult.OK == frmBoundsRtvr.ShowDialog(pOwner))
                        {
                            m_FromRow = frmBoundsRtvr.StartRow;
                            m_NumOfRows = frmBoundsRtvr.Count;
                            Application.DoEvents();
                        }
                        else // if (DialogResult.OK == frmBoundsRtvr.ShowDialog(pOwner))
                        {
                            m_FillResult = enExportReport.eER_Canceled;
                            return null;
                        }// if (DialogResult.OK == frmBoundsRtvr.ShowDialog(pOwner))
                    }
                }// if (DialogResult.Yes == dlgResult)

            }// if (m_NumOfRows > 65533)

            using (frmProgress frmProg = m_WaitForm = new frmProgress())
            {
                //-- Progress bar in separate thread
                m_WaitForm.Caption = "Export to CSV file in progress";
                m_WaitForm.Note = "Creating data to export";
                m_WaitForm.Refresh();

                BackgroundWorker bw = new BackgroundWorker()
                    { WorkerSupportsCancellation = true, WorkerReportsProgress = true };
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompletedCSV);

                // The worker streams the rows from here on every path, so the position is
                // stored here and restored below.
                pSdReader.StoreCurrPosition();
                bw.DoWork += new DoWorkEventHandler(BW_ExportSCV);
                bw.RunWorkerAsync();

                m_WaitForm.ShowDialog(pOwner);
                // Cancel closes the dialog before the worker stops; wait until it has completed.
                while (bw.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }// using (frmProgress frmProg = m_WaitForm = new frmProgress())

            // Time to view the wait form...
            System.Threading.Thread.Sleep(200);
            m_WaitForm = null;

            pSdReader.RestorePosition();

            return m_DataRows;
        } // FillStrList(clsUsdFileServer pSdReader, Form pOwner)

        /// <summary>
        /// Quotes each value that holds the separator, a double quote or a line break, doubling its
        /// quotes, so it stays one CSV field.
        /// </summary>
        private static string[] prvQuoteCsvFields(string[] pValues, string pSeparator)
        {
            return Array.ConvertAll(pValues, v => v.Contains(pSeparator) || v.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v);
        }

        /// <summary>
        /// This builds the CSV lines by streaming the reader from its current position. Rows before
        /// m_FromRow are read and skipped, not fetched by index.
        /// </summary>
        private void BW_ExportSCV(object sender, DoWorkEventArgs e)
        {
            Application.DoEvents();

            BackgroundWorker bw = sender as BackgroundWorker;

            // We must read data rows
            string[] rowValues;

            string[] headerElems = m_UsdFileSrv.ElementHeaderNames;

            List<string> dataRows = new List<string>();// total Csv files data

            // List separator of the current culture for String.Join method
            string strListSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;

            int prevPercent = 0, percentComplete = 0;
            int rowCounter = 0;

            // Header must be added always, so we work outside "if (rowCounter >= m_FromRow..."
            dataRows.Add(string.Join(strListSeparator, prvQuoteCsvFields(headerElems, strListSeparator)));

            while ((rowValues = m_UsdFileSrv.GetNextDataRow(true)) != null)
            {
                // Only rows inside [m_FromRow, m_FromRow + m_NumOfRows) are kept. The loop breaks
                // at the first row past the range, so the rest of the file is not read.
                if (rowCounter >= m_FromRow && rowCounter < m_FromRow + m_NumOfRows)
                {
                    dataRows.Add(string.Join(strListSeparator, prvQuoteCsvFields(rowValues, strListSeparator)));
                }
                else if (rowCounter >= m_FromRow + m_NumOfRows)
                {
                    break;
                }

                ++rowCounter;

                // Check whether to quit...
                if (m_WaitForm.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return; // Quit...
                }// if (m_WaitForm.DialogResult == DialogResult.Cancel)

                // The skipped leading rows are also read, so the total includes them. For example,
                // starting at row 1000 with 500 rows gives a total of 1500, so row 750 shows 50%.
                percentComplete = (int)((float)(100.0 * rowCounter) / (float)(m_FromRow + m_NumOfRows));
                if (prevPercent != percentComplete)
                {
                    bw.ReportProgress(percentComplete);
                    // This is needed to update Progress Form
                    Application.DoEvents();
                }
                prevPercent = percentComplete;
            }

            // The list only reaches m_DataRows through e.Result in the completed handler. A
            // cancelled run leaves m_DataRows unchanged.
            e.Result = dataRows;
        } // private void BW_ExportSCV(object sender, DoWorkEventArgs e)

        /// <summary>
        /// This is the completion handler for the CSV worker. It runs on the UI thread and closes
        /// the wait form to end ShowDialog in FillStrList.
        /// </summary>
        private void bw_RunWorkerCompletedCSV(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled == true)
            {
                m_FillResult = enExportReport.eER_Canceled;
            }
            else if (e.Error != null)
            {
                m_FillResult = enExportReport.eER_Error;
            }
            else
            {
                m_DataRows = e.Result as List<string>;
            }// if (e.Cancelled == true)

            if (m_WaitForm != null)
            {
                m_WaitForm.Close();
                m_WaitForm = null;
            }
        }// bw_RunWorkerCompletedCSV(object sender, RunWorkerCompletedEventArgs e)
    }
}
