/*
 * Turns a list of curves into a DataTable for export, with one double column per curve plus a
 * "Sample Time" column. Row i holds every curve's i-th sample and the first curve's time.
 * FillGridSilently builds the table on a separate thread and waits. FillGrid first asks the user
 * about oversized exports, then builds it on a BackgroundWorker while a modal progress form is
 * shown; the worker's handlers update and close that form and record cancellation. The entry
 * points set shared fields for the row range, table, form and cancel state that the builders read,
 * so one instance handles one export at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using VelmeVan;
using System.ComponentModel;
using Evteria.TrendChart.DAL;

namespace Evteria.TrendChart.Logic
{
    public class GridFiller : IDisposable
    {
        /// <summary>
        /// Row cap for one export; longer curves are cut to it silently or need a chosen range in
        /// FillGrid.
        /// </summary>
        private const int MAX_NUMBER_FOR_OPENOFFICE_EXPORT = 1048576;
        private const int MAX_NUMBER_FOR_OPENOFFICE_EXPORT_SELECTION = 65535;

        /// <summary>
        /// Result table, written by whichever builder runs and returned by the entry point; it is
        /// set to null when a FillGrid run is canceled or fails.
        /// </summary>
        private DataTable dt;
        private bool m_Canceled;
        /// <summary>
        /// First row and row count read by bw_WriteSpecifiedSamples and prvExportCurvesSilently.
        /// </summary>
        private int m_FromRow;
        private int m_NumOfSamples;
        private frmProgress m_WaitForm;
        private bool m_Disposed;

        // The constructor.
        public GridFiller()
        {
            m_Disposed = false;
        }

        // The Dispose method that implements IDisposable.
        public void Dispose()
        {
            if (m_Disposed)
                // Return immediately if Dispose has been called before.
                return;

            // Cleanup of resources
            try
            {
                // After a FillGrid run this field is null; the resulting exception, like any other
                // from disposing, is ignored and the object counts as disposed either way.
                m_WaitForm.Dispose();
            }
            catch
            { }
            finally
            {
                m_Disposed = true;
            }
        }

        public bool Canceled
        {
            get { return m_Canceled; }
        }

        public DataTable FillGridSilently(List<Curve> pListCurves, out bool numOfRowsExceededMax)
        {
            m_FromRow = 0;
            // The row count comes from the first curve and is capped at the row limit with the out
            // flag set; rows always start at 0.
            m_NumOfSamples = pListCurves[0].Samples.Count;
            numOfRowsExceededMax = false;

            if (m_NumOfSamples > MAX_NUMBER_FOR_OPENOFFICE_EXPORT)
            {
                m_NumOfSamples = MAX_NUMBER_FOR_OPENOFFICE_EXPORT;
                numOfRowsExceededMax = true;
            }

            // The build runs on its own STA thread with the en-US culture, so values are written
            // as text and converted back under one culture; Join blocks the caller until it ends.
            Thread thread = new Thread(prvExportCurvesSilently);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            thread.Start(pListCurves);
            thread.Join();

            return dt;
        }

        /// <summary>
        /// This method is called from the trend editor, it is invoked upon press of the "export all curves" ribbon bar button.
        /// </summary>
        /// <param name="pListCurves">The list of curves to export</param>
        /// <returns></returns>
        public DataTable FillGrid(List<Curve> pListCurves, Form pOwner)
        {
            m_Canceled = false;
            DialogResult res = DialogResult.No;
            m_FromRow = 0;

            m_NumOfSamples = pListCurves[0].Samples.Count;
            // Only exports above the cap prompt the user; otherwise res stays No and all samples
            // are written.
            if (m_NumOfSamples > MAX_NUMBER_FOR_OPENOFFICE_EXPORT)
            {
                DialogResult oResult = DialogResult.Cancel;
                if (m_NumOfSamples < MAX_NUMBER_FOR_OPENOFFICE_EXPORT_SELECTION)
                {
                    oResult = MessageBox.Show(pOwner, "You are about to export " + string.Format("{0:###,###,###}", m_NumOfSamples) + " rows of data,\n" +
                           "Exporting such a large quantity of data can take up to several minutes.\n" +
                           "Would you like to change this quantity? Click:\n\n" +
                           "       Yes - to specify a Start Row and Number of Rows to export\n\n" +
                           "       No - to continue exporting all data\n\n" +
                           "       Cancel - to quit Export"
                                , "Export to Excel", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                }
                else
                {
                    // Setting res to Cancel routes the worker to bw_WriteSpecifiedSamples, which
                    // uses the chosen start row and count.
                    res = DialogResult.Cancel;
                    oResult = MessageBox.Show(pOwner, "The amount of data for export is too large. \n" +
                           "Please specify start row and number of rows to export."
                                , "Export to Excel", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                }
                Application.DoEvents();

                // Cancelling the prompt or the range dialog returns null with Canceled set and
                // nothing built.
                if (DialogResult.Cancel == oResult)
                {
                    m_Canceled = true;
                    return null;
                }
                if (DialogResult.Yes == oResult || DialogResult.OK == oResult)
                {
                    // The range dialog is told the total rows and the cap; its StartRow and Count
                    // replace the range fields the worker reads.
                    using (frmBoundsRetriever oForm = new frmBoundsRetriever())
                    {
                        oForm.TotalNumOfRows = m_NumOfSamples;
                        oForm.MaxNumOfRows = MAX_NUMBER_FOR_OPENOFFICE_EXPORT;
                        if (DialogResult.OK == oForm.ShowDialog(pOwner))
                        {
                            m_FromRow = oForm.StartRow;
                            m_NumOfSamples = oForm.Count;
                            Application.DoEvents();
                        }
                        else
                        {
                            m_Canceled = true;
                            return null;
                        }
                    }
                }
            }
            //it's important to create the object here, because we want to pass the dialog result  to the backgroundworker thread
            frmProgress waitForm = m_WaitForm = new frmProgress();
            // The form is held in the field for the handlers and in a local, so this block can
            // dispose it even after the completion handler has cleared the field.
            try
            {
                m_WaitForm.Caption = "Export to Excel in progress";
                m_WaitForm.Note = "Creating data to export";
                m_WaitForm.Refresh();

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerSupportsCancellation = true;
                bw.WorkerReportsProgress = true;
                bw.ProgressChanged += new ProgressChangedEventHandler(bw_ProgressChanged);
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

                //beware that we must add bw_DoWork handler only after we know what Method should be run
                if (res == DialogResult.No)
                {
                    bw.DoWork += new DoWorkEventHandler(bw_WriteAllSamples);
                    bw.RunWorkerAsync(pListCurves);
                }
                else
                {
                    bw.DoWork += new DoWorkEventHandler(bw_WriteSpecifiedSamples);
                    bw.RunWorkerAsync(pListCurves);
                }
                // Blocks until the completion handler closes the form or the user dismisses it; a
                // Cancel result is what bw_WriteAllSamples polls to stop.
                m_WaitForm.ShowDialog(pOwner);
                // The dialog can close before the worker stops; wait until it has completed.
                while (bw.IsBusy)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            finally
            {
                if (null != waitForm)
                {
                    waitForm.Dispose();
                }
            }
            Thread.Sleep(200);
            // dt is returned as left by the worker, which the completion handler has set to null
            // on cancel or error.
            m_WaitForm = null;
            return dt;
        }



        private void bw_WriteSpecifiedSamples(object sender, DoWorkEventArgs e)
        {
            // Writes rows m_FromRow to m_FromRow + m_NumOfSamples - 1; a start of 100 and count of
            // 50 give indices 100 to 149. It neither reports progress nor checks for cancel.
            List<Curve> pListCurves = e.Argument as List<Curve>;
            dt = new DataTable();
            int j = 0;
            int i = 0;
            int numofcurves = pListCurves.Count + 1;
            for (j = 0; j < numofcurves - 1; j++)
            {
                dt.Columns.Add(prvUniqueColumnName(dt, pListCurves[j].CurveName), typeof(double));
            }
            dt.Columns.Add("Sample Time", typeof(DateTime));
            string[] sampleRow = new string[numofcurves + 1];
            for (i = m_FromRow; i < m_FromRow + m_NumOfSamples; i++)
            {
                List<string> _values = new List<string>();
                for (j = 0; j < pListCurves.Count + 1; j++)
                {
                    if (j == pListCurves.Count)
                        _values.Add(pListCurves[0].Samples[i].DateTime.ToString("o"));
                    else
                        _values.Add(pListCurves[j].Samples[i].Value.ToString());
                }
                // Rows are added as strings and converted by the table to double and DateTime
                // using the current culture; times go in round-trip form so their milliseconds stay.
                dt.Rows.Add(_values.ToArray());
            }
        }       

        private void bw_WriteAllSamples(object sender, DoWorkEventArgs e)
        {
            List<Curve> pListCurves = e.Argument as List<Curve>;
            BackgroundWorker worker = sender as BackgroundWorker;
            dt = new DataTable();
            int pPctComplete = 0;
            int lastPctComplete = 0;
            int j = 0;
            int numofcurves = pListCurves.Count + 1;
            for (j = 0; j < numofcurves - 1; j++)
            {
                dt.Columns.Add(prvUniqueColumnName(dt, pListCurves[j].CurveName), typeof(double));
            }
            dt.Columns.Add("Sample Time", typeof(DateTime));
            int i = 0;
            // Every row of the first curve is written from index 0 and the other curves are
            // indexed the same way, so each needs at least that many samples.
            int numOfSamples = pListCurves[0].Samples.Count;
            for (i = 0; i < numOfSamples; i++)
            {
                List<string> _values = new List<string>();
                for (j = 0; j < pListCurves.Count + 1; j++)
                {
                    if (j == pListCurves.Count)
                        _values.Add(pListCurves[0].Samples[i].DateTime.ToString("o"));
                    else
                        _values.Add(pListCurves[j].Samples[i].Value.ToString());
                }
                dt.Rows.Add(_values.ToArray());

                // Check for cancel
                if (m_WaitForm.DialogResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    break;
                }
                // The percentage is truncated and reported only when it changes. With 1000
                // samples, rows 0 to 9 give 0, row 10 gives 1 and the last row gives 99.
                pPctComplete = (int)(100d * (float)i / (float)numOfSamples);
                if (pPctComplete != lastPctComplete)
                {
                    worker.ReportProgress(pPctComplete);
                }
                lastPctComplete = pPctComplete;
            }
        }
        /// <summary>
        /// "Name values", or "Name-1 values", "Name-2 values" and so on when the table already
        /// holds that column, as the silent export names a repeated curve.
        /// </summary>
        private static string prvUniqueColumnName(DataTable pTable, string pCurveName)
        {
            string colName = pCurveName + " values";
            for (int k = 1; pTable.Columns.Contains(colName); k++)
            {
                colName = pCurveName + "-" + k + " values";
            }
            return colName;
        }

        void bw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This function fires on the UI thread so it's safe to edit
            // the UI control directly, no funny business with Control.Invoke :)
            BackgroundWorker worker = sender as BackgroundWorker;
            // Updates are skipped once cancellation is requested, and any exception from the form
            // is ignored.
            if (null != worker)
                if (!worker.CancellationPending)
                    try
                    {
                        m_WaitForm.SetProgressValue(e.ProgressPercentage);
                    }
                    catch
                    { }
        }
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A DoWork handler that set e.Cancel or threw marks the run canceled and drops the
            // partial table.
            m_Canceled = e.Cancelled || null != e.Error;
            if (m_Canceled)
            {
                dt = null;
            }
            // Closing the form ends ShowDialog in FillGrid; clearing the field makes a later call
            // skip the close.
            if (null != this.m_WaitForm)
            {
                this.m_WaitForm.Close();
                this.m_WaitForm = null;
            }
        }

        private void prvExportCurvesSilently(object pCurves)
        {
            // Unlike prvUniqueColumnName, this resolves a repeated name by renaming the curve
            // object itself: a second "Temp" becomes "Temp-1", and the caller's list keeps that
            // name.
            List<Curve> pListCurves = pCurves as List<Curve>;
            int i = 0;
            int j = 0;
            dt = new DataTable();
            int numofcurves = pListCurves.Count + 1;

            for (j = 0; j < numofcurves - 1; j++)
            {
                if (!dt.Columns.Contains(pListCurves[j].CurveName + " values"))
                {
                    dt.Columns.Add(pListCurves[j].CurveName + " values", typeof(double));
                }
                else
                {
                    int k = 1;
                    bool b = true;
                    while (b)
                    {
                        if (!dt.Columns.Contains(pListCurves[j].CurveName + "-" + k + " values"))
                        {
                            pListCurves[j].CurveName = pListCurves[j].CurveName + "-" + k;
                            dt.Columns.Add(pListCurves[j].CurveName + " values", typeof(double));
                            b = false;
                        }
                        else
                            k++;
                    }
                }
            }
            dt.Columns.Add("Sample Time", typeof(DateTime));
            // Uses the range set by FillGridSilently: from row 0 for the capped count.
            for (i = m_FromRow; i < m_FromRow + m_NumOfSamples; i++)
            {
                List<string> _values = new List<string>();
                for (j = 0; j < pListCurves.Count + 1; j++)
                {
                    if (j == pListCurves.Count)
                        _values.Add(pListCurves[0].Samples[i].DateTime.ToString("o"));
                    else
                        _values.Add(pListCurves[j].Samples[i].Value.ToString());
                }
                dt.Rows.Add(_values.ToArray());
            }
        }
    }
}
