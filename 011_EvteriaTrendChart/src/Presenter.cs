/*
 * Drives a trend chart over trends loaded from sample files: it keeps the list of loaded trends,
 * the curves currently drawn, the selected curve and the paging position, and pushes results to an
 * IChartView and a grid. Each user action (checkbox toggle, row click, page move, page-size
 * change, play or pause) updates that shared state and then funnels through _drawCurvesInChart.
 * That method clamps the first sample index, reads one page of samples per drawn curve from the
 * selected trend's file, and redraws the chart, page counters, grid and buttons. A history helper
 * remembers which curves and which selected curve belong to each trend, so switching trends can
 * restore an earlier view. Play runs _playCurves on a BackgroundWorker that steps the first sample
 * index and redraws until it hits an end or is cancelled.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Evteria.TrendChart.DAL;
using System.ComponentModel;
using System.Threading;

namespace Evteria.TrendChart
{
    internal class Presenter
    {
        #region Private Fields

        /// <summary>
        /// View that receives all drawing, text and cursor updates and supplies the grid control
        /// and the page, step and page-size texts.
        /// </summary>
        private IChartView m_chartView;
        /// <summary>
        /// Captured once at construction; the config methods write it back into
        /// Environment.CurrentDirectory before touching the config file.
        /// </summary>
        readonly string m_currentDirectory = Environment.CurrentDirectory.ToString(); //for CSV file operations. Save the application current directory
        private CurveInfo m_selectedCurveInfo;//save the selected Curve, to draw it Bold
        /// <summary>
        /// Every loaded trend; trend numbers and file paths are looked up here with Single, which
        /// throws when there is no match.
        /// </summary>
        private List<Trend> m_trendList = new List<Trend>();
        /// <summary>
        /// One-based number of the shown page; 0 means nothing is drawn, which the navigation and
        /// play checks treat as "disabled".
        /// </summary>
        private int m_currentPage;
        /// <summary>
        /// Number of samples read per curve per page; starts from the view's text and is reset to
        /// 100 or to the trend's sample count on ordinary redraws.
        /// </summary>
        private int m_pageSize;
        private List<Curve> m_addedCurves = new List<Curve>();//Added Curves to chart, to select next curve acting related.
        private SampleHelper m_sampleLogic = new SampleHelper();
        private TrendHelper m_trendHelper = new TrendHelper();
        private ColorLogic m_colorLogic = new ColorLogic();
        private CommonLogic m_commonLogic = new CommonLogic();
        private HistoryLogic m_historyLogic = new HistoryLogic();
        private GridLogic m_gridLogic;
        private Validator m_validator;
        /// <summary>
        /// Zero-based index of the first sample shown; the current page is derived from it as
        /// m_firstSampleIndex / m_pageSize + 1.
        /// </summary>
        private int m_firstSampleIndex;//refers to startValue when pressing next/previous, to know where to start drawin
        /// <summary>
        /// Runs play; cancellation is polled inside _playCurves and completion re-enables the
        /// view's controls.
        /// </summary>
        private BackgroundWorker m_worker = new BackgroundWorker() { WorkerSupportsCancellation = true };
        /// <summary>
        /// Samples advanced per play frame, computed when play starts.
        /// </summary>
        private int m_step;
        /// <summary>
        /// Set only while DrawCurvesAfterPageSizeChanged redraws, so that _readSamplesFormFile
        /// keeps the new page size instead of resetting it.
        /// </summary>
        private bool m_onPageSizeChange;
        /// <summary>
        /// True during play and during MovePage; while set, redraws keep the page size and skip the
        /// grid row and checkbox refresh.
        /// </summary>
        private bool m_playShouldContinue;

        #endregion


        #region Constructor

        /// <summary>
        /// Wires the validator to the view's message display and the grid helper to the view's
        /// grid. Convert.ToInt32 throws if the page-size text is not a number. Both worker handlers
        /// are attached here, once per presenter.
        /// </summary>
        public Presenter(IChartView chartView)
        {
            this.m_chartView = chartView;
            this.m_validator = new Validator(m_chartView.DisplayMessage);
            this.m_gridLogic = new GridLogic(m_chartView.GridControl);
            m_pageSize = Convert.ToInt32(m_chartView.PageSizeText);
            m_worker.DoWork += new DoWorkEventHandler(m_worker_DoWork);
            m_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_worker_RunWorkerCompleted);
        }

        #endregion

        #region Manipulate curve and trend

        /// <summary>
        /// Finds the drawn curve matching the selected trend number and curve name; Single throws
        /// on zero or several matches, and the catch turns both cases into null.
        /// </summary>
        private Curve _getSelectedCurve()
        {
            try
            {
                return m_addedCurves.Single(c => c.CurveName == this.m_selectedCurveInfo.CurveName &&
                                            c.TrendNumber == this.m_selectedCurveInfo.TrendNumber);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the loaded trend with the selected trend number, or null when none or more than
        /// one matches; most paging helpers call this and dereference the result.
        /// </summary>
        private Trend _getSelectedTrend()
        {
            try
            {
                return m_trendList.Single(t => t.TrendNumber == m_selectedCurveInfo.TrendNumber);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get selected trend, and checks if file exists and reads all the samples from it
        /// </summary>
        /// <returns>The selected tren, with Curves and all samples</returns>
        internal Trend GetSelectedTrendForExportToExcel()
        {
            // Returns null without reading when there is no selected trend, its file is missing or
            // it cannot be read; otherwise the trend is returned with every curve loaded.
            Trend selectedTrend = this._getSelectedTrend();

            if (selectedTrend != null)
            {
                if (!m_validator.CheckFileExists(selectedTrend.FilePath))
                {
                    return null;
                }
                else if (!m_validator.CheckCanReadFromFile(selectedTrend.FilePath))
                {
                    return null;
                }

                m_chartView.SetCursor(Cursors.WaitCursor);
                foreach (Curve curve in selectedTrend.Curves)
                {
                    // Reads from sample 0 for TotalNumberOfSamples samples, replacing the curve's
                    // current page of samples with the full series; a null read leaves the curve's
                    // earlier samples in place.
                    List<Sample> samplesPerCurve = m_sampleLogic.GetSamples(0, selectedTrend, curve, selectedTrend.TotalNumberOfSamples);
                    if (samplesPerCurve != null)
                    {
                        curve.Samples = samplesPerCurve;
                    }
                }
                m_chartView.SetCursor(Cursors.Default);
            }
            return selectedTrend;
        }

        /// <summary>
        /// Returns the curve from the list of trends. Find the trend with the desired trend number from the CurveInfo class, and return relevant curve name.
        /// If no exception, return the desired curve.
        /// </summary>
        /// <param name="info">Trend number and curve name</param>
        /// <returns>The desired curve, with its samples</returns>
        private Curve _getCurve(CurveInfo info)
        {
            try
            {
                // Single on both levels means a missing trend, a missing curve name or a duplicate
                // all end in the catch and yield null.
                return this.m_trendList.Single(t => t.TrendNumber == info.TrendNumber).Curves.Single(c => c.CurveName == info.CurveName);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Central redraw used by every action. An empty drawn list clears the chart; otherwise it
        /// clamps the first sample index, reads one page per curve, and on success redraws the
        /// chart, bold selected curve, page counters and navigation state. A failed read removes
        /// the selected trend's grid group, clears the chart and cancels a running play.
        /// </summary>
        private void _drawCurvesInChart()
        {
            if (m_addedCurves.Count == 0)
            {
                ClearAllCurves();
                return;
            }
            // Page 0 means nothing was shown yet, so the first draw starts on page 1.
            if (m_currentPage == 0)
            {
                this._updateCurrentPage(1);
            }

            //update sample vars
            _updateFirstSampleIndex();
            bool allCurveSamplesWasRead = _readSamplesFormFile();
            //Clone the list to draw
            List<Curve> addedCurves = new List<Curve>(m_addedCurves);
            // A failed read means the trend file vanished, became unreadable or returned no
            // samples; the trend's group is dropped from the grid rather than left half drawn.
            if (!allCurveSamplesWasRead || addedCurves == null)
            {
                m_gridLogic.DeleteGroupFromGrid(this.m_selectedCurveInfo.TrendNumber);
                this.ClearAllCurves();
                if (this.CheckWorkerBusy())
                {
                    m_worker.CancelAsync();
                    m_chartView.UpdateConrolForPlay(true);
                }
                return;
            }

            //Draw and update all
            m_chartView.DisplayCurvesInChart(addedCurves);
            m_chartView.DrawSelectedCurve(m_selectedCurveInfo.ToString());
            // Page is recomputed from the sample offset: first index 200 with page size 100 gives
            // page 3.
            this._updateCurrentPage(m_firstSampleIndex / m_pageSize + 1);
            this._updateTotalPageNumber();
            // Grid highlight and checkboxes are left alone during play and MovePage, and refreshed
            // only for grid-driven redraws.
            if (!m_playShouldContinue)
            {
                m_gridLogic.DrawSelectedRowInDataGrid(m_selectedCurveInfo);
                m_gridLogic.UpdateCheckBoxes(this.m_addedCurves);
            }

            // During play the worker's completion handler refreshes the navigation buttons
            // instead.
            if (!this.CheckWorkerBusy())
            {
                m_chartView.UpdateNavigateButtons();
            }
            m_chartView.RefreshChart();
        }

        /// <summary>
        /// Replaces the chart with every curve of the given trend, records them in history and
        /// selects the trend's last curve. Null trends or null curve lists return without touching
        /// the chart; an empty curve list leaves it cleared.
        /// </summary>
        private void _drawTrendInChart(Trend trend)
        {
            if (trend == null)
            {
                return;
            }
            if (trend.Curves == null)
            {
                return;
            }
            ClearAllCurves();
            if (trend.Curves.Count == 0)
            {
                return;
            }

            m_addedCurves.AddRange(trend.Curves);
            m_historyLogic.AddToCurveHistory(trend.Curves);
            _saveSelectedCurve(trend.Curves[trend.Curves.Count - 1]);
            m_gridLogic.UpdateGridWithNewSelectedTrend(trend.TrendNumber);
            _drawCurvesInChart();
        }

        /// <summary>
        /// Switches the chart to another trend: its drawn curves come from history, the outgoing
        /// selection is stored in history first, and the curve last selected in the target trend
        /// becomes selected again. Single throws if the name from history is not a curve of that
        /// trend.
        /// </summary>
        private void _drawEntireTrendInChartIfDiffrentFromSelectedTrend(int trendNumber)
        {
            _updateAddedCurvesListFromHistory(trendNumber);
            m_historyLogic.SaveSelectedCurve(m_selectedCurveInfo);
            string selectedCurveName = m_historyLogic.GetSelectedCurve(trendNumber);
            Trend trendToDraw = m_trendList.Single(t => t.TrendNumber == trendNumber);
            _saveSelectedCurve(trendToDraw.Curves.Single(s => s.CurveName == selectedCurveName));
            _drawCurvesInChart();
        }

        private int _getLastPageStartSamplePosition()
        {
            Trend trend = this._getSelectedTrend();
            return this._getLastPageStartSamplePosition(trend);
        }
        /// <summary>
        /// Start index of the last page: 250 samples at page size 100 leaves remainder 50, so 200;
        /// 300 samples leaves remainder 0, so 300 - 100 = 200.
        /// </summary>
        private int _getLastPageStartSamplePosition(Trend trend)
        {
            int mod = trend.TotalNumberOfSamples % m_pageSize;
            if (mod == 0)
            {
                return trend.TotalNumberOfSamples - m_pageSize;
            }
            return trend.TotalNumberOfSamples - mod;
        }

        /// <summary>
        /// Calculate the suitable pause for full play, according to the sampling time.
        /// </summary>
        /// <returns>The pause time to wait</returns>
        private int _getSampleTime()
        {
            // Converts the trend's SampleTime to a sleep in milliseconds: 5 gives 500; 30 gives
            // 3000, which is above 2000 and becomes 1000.
            Trend trend = this._getSelectedTrend();

            int falseSamleTime = 100 * trend.SampleTime;
            if (falseSamleTime > 2000)
                falseSamleTime = 1000;
            return falseSamleTime;
        }
        /// <summary>
        /// Iterates over all curves, reads his sample from file (has to know from where to start, and where to end)
        /// Draw nothing, only read the samples
        /// </summary>
        /// <returns>True if file excists and sample have been read succsufulay. False if file or sample missing</returns>
        private bool _readSamplesFormFile()
        {
            // Reads only; the caller draws. Fails when there is no selected trend, the file check
            // fails, or any curve's read returns null; curves read before a failure keep their new
            // samples.
            Trend trend = this._getSelectedTrend();

            if (trend == null)
            {
                return false;
            }

            // Ordinary redraws reset the page size to 100, or to the sample count when it is 100
            // or fewer (80 samples give page size 80), and mirror it into the view.
            if (!m_onPageSizeChange && !m_playShouldContinue)
            {
                if (trend.TotalNumberOfSamples > 100)
                {
                    m_pageSize = 100;
                    m_chartView.PageSizeText = "100";
                }
                else
                {
                    m_pageSize = trend.TotalNumberOfSamples;
                    m_chartView.PageSizeText = trend.TotalNumberOfSamples.ToString();
                }
            }

            foreach (Curve curve in m_addedCurves)
            {
                // Every curve comes from the same trend file, so these checks repeat for the same
                // path on each pass.
                if (!m_validator.CheckFileExists(trend.FilePath))
                {
                    return false;
                }
                else if (!m_validator.CheckCanReadFromFile(trend.FilePath))
                {
                    return false;
                }

                List<Sample> samplesPerCurve = m_sampleLogic.GetSamples(m_firstSampleIndex, trend, curve, m_pageSize);
                if (samplesPerCurve == null)
                {
                    return false;
                }

                curve.Samples = samplesPerCurve;
            }

            return true;
        }
        /// <summary>
        /// Same arithmetic as _getLastPageStartSamplePosition, but it also writes the total page
        /// count into the current-page text, so the view shows the last page once forward play
        /// ends.
        /// </summary>
        private int _getLastPageStartPosition()
        {
            int lastPageStart;
            Trend trend = _getSelectedTrend();
            int modWithPageSize = trend.TotalNumberOfSamples % m_pageSize;

            if (modWithPageSize == 0)
            {
                lastPageStart = trend.TotalNumberOfSamples - m_pageSize;
            }
            else
            {
                lastPageStart = trend.TotalNumberOfSamples - modWithPageSize;
            }
            this.m_chartView.CurrentPageText = m_commonLogic.GetTotalPageNumber(m_pageSize, trend.TotalNumberOfSamples).ToString();
            return lastPageStart;
        }
        private void _updateCurrentPage(int value)
        {
            this.m_currentPage = value;
            m_chartView.CurrentPageText = value.ToString();
        }


        /// <summary>
        /// Moves the first sample index by m_step during play. Backward stops at 0; forward stops
        /// at the trend's sample count, and _playCurves later pulls it back to the last page start.
        /// </summary>
        private void _updateFirstSampleIndexOnPlay(PlayType playType)
        {
            if (playType == PlayType.Backward)
            {
                m_firstSampleIndex -= m_step;
                if (m_firstSampleIndex < 0)
                {
                    m_firstSampleIndex = 0;
                }
            }
            else if (playType == PlayType.Forward)
            {

                Trend trend = _getSelectedTrend();
                m_firstSampleIndex += m_step;
                if (m_firstSampleIndex > trend.TotalNumberOfSamples)
                {
                    m_firstSampleIndex = trend.TotalNumberOfSamples;
                }
            }
        }
        private void _updateTotalPageNumber()
        {
            Trend selectedTrend = this._getSelectedTrend();
            m_chartView.TotalPageNumber = m_commonLogic.GetTotalPageNumber(m_pageSize, selectedTrend.TotalNumberOfSamples);
        }
        /// <summary>
        /// Goes to history and get all curve names that were added and saved in the history for the desired
        /// trend number. 
        /// Get trend from the list of trends, and compare the curve from the list with the history list.
        /// </summary>
        /// <param name="trendNumber"></param>
        private void _updateAddedCurvesListFromHistory(int trendNumber)
        {
            Trend trendToDraw = this.m_trendList.Single(t => t.TrendNumber == trendNumber);
            m_addedCurves.Clear();
            foreach (Curve curve in trendToDraw.Curves)
            {
                if (m_historyLogic.HistoryContains(curve))
                {
                    this.m_addedCurves.Add(curve);
                }
            }
        }
        /// <summary>
        /// If the unchecked curve is the selected one, the grid proposes a new selection first; a
        /// null curve name from the grid keeps the old selection. The curve is then removed from
        /// history and from the drawn list.
        /// </summary>
        private void _updateForCheckBoxUnchecked(CurveInfo newCurveInfo)
        {
            if (newCurveInfo == this.m_selectedCurveInfo)
            {
                //If curve to be unchecked is selected one, needs to select next curve, and then remove curve from Grid and List
                CurveInfo settedCurveInfo = this.m_gridLogic.GetNewSelectedCurveFromGrid();
                if (settedCurveInfo.CurveName != null)
                {
                    this.m_selectedCurveInfo = settedCurveInfo;
                }
            }
            Curve curveToDelete = this._getCurve(newCurveInfo);
            this.m_historyLogic.RemoveCurveFromHistory(curveToDelete);
            this.m_addedCurves.Remove(curveToDelete);
        }
        /// <summary>
        /// Checking a curve of another trend switches the chart to that trend: the drawn list
        /// becomes the history curves of that trend plus the checked curve if it is not in history
        /// yet. Within the same trend the curve is added to history and the list. Either way the
        /// checked curve becomes selected.
        /// </summary>
        private void _updateForCheckBoxChecked(CurveInfo newCurveInfo)
        {
            if (newCurveInfo.TrendNumber != m_selectedCurveInfo.TrendNumber)
            {
                m_addedCurves.Clear();

                //Save the selected curve from the grid to history in cse the trend would change
                //Thus be able to return to it.
                this.m_historyLogic.SaveSelectedCurve(this.m_selectedCurveInfo);
                Trend trendToDraw = this.m_trendList.Single(t => t.TrendNumber == newCurveInfo.TrendNumber);

                //Insert the history to the added curves, compare the history curve list with the
                //current trend curve list.
                foreach (Curve curve in trendToDraw.Curves)
                {
                    if (m_historyLogic.HistoryContains(curve))
                    {
                        this.m_addedCurves.Add(curve);
                    }
                    if (curve.CurveName == newCurveInfo.CurveName && !m_historyLogic.HistoryContains(curve))
                    {
                        this.m_addedCurves.Add(curve);
                    }
                }
            }
            else
            {
                Curve curveToAdd = this._getCurve(newCurveInfo);
                this.m_historyLogic.AddToCurveHistory(curveToAdd);
                this.m_addedCurves.Add(curveToAdd);
            }
            this.m_selectedCurveInfo = newCurveInfo;
        }

        /// <summary>
        /// Outside play, pulls an index past the last page back to that page's start: with 250
        /// samples at page size 100, an index of 300 after Next becomes 200.
        /// </summary>
        private void _updateFirstSampleIndex()
        {
            //If the play is on, no need to change first Sample Index
            if (this.CheckWorkerBusy())
            {
                return;
            }

            Trend curveTrend = this._getSelectedTrend();
            int lastPageStartPosition = this._getLastPageStartSamplePosition(curveTrend);
            if (m_firstSampleIndex > lastPageStartPosition)
            {
                m_firstSampleIndex = this._getLastPageStartSamplePosition(_getSelectedTrend());
            }
        }

        #endregion

        #region Play

        /// <summary>
        /// Body of the worker's DoWork. Each frame steps the index, redraws, sleeps for the
        /// sample-time pause, then tests whether the end was reached. Cancellation is only seen at
        /// the top of the next frame, so a Pause lets the current frame finish. Always returns
        /// true.
        /// </summary>
        private bool _playCurves(BackgroundWorker worker, PlayType playType)
        {
            int sampleTime = _getSampleTime();
            m_playShouldContinue = true;
            while (m_playShouldContinue)
            {
                // Check for cancelation; later draws go back to updating the grid.
                if (worker.CancellationPending)
                {
                    m_playShouldContinue = false;
                    break;
                }

                _updateFirstSampleIndexOnPlay(playType);
                _drawCurvesInChart();
                Thread.Sleep(sampleTime);

                // Check for finished
                if (_checkIfPlayShouldFinesh(playType))
                {
                    m_playShouldContinue = false;
                    if (playType == PlayType.Forward)
                    {
                        // Forward play can stop with the index short of the last page (150 of 250
                        // at page size 100), so it is snapped to the last page start, 200.
                        m_firstSampleIndex = _getLastPageStartPosition();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Copies trend number and curve name into the selected-curve info instead of assigning a
        /// new value.
        /// </summary>
        private void _saveSelectedCurve(Curve curve)
        {
            this.m_selectedCurveInfo.TrendNumber = curve.TrendNumber;
            this.m_selectedCurveInfo.CurveName = curve.CurveName;
        }
        #endregion

        #region events

        /// <summary>
        /// Makes sure the config file exists, creating it when missing, and writes the window
        /// layout and the loaded trend list only if that succeeded.
        /// </summary>
        internal void SaveToConfig(WindowConfig windowConfig)
        {
            Environment.CurrentDirectory = m_currentDirectory;
            ConfigLogic configLogic = new ConfigLogic();
            bool sucessful = true;
            if (!configLogic.ValidateConfigXmlExists())
            {
                sucessful = configLogic.CreateFile();
            }
            if (sucessful == true)
            {
                configLogic.UpdateConfig(windowConfig, m_trendList);
            }
        }

        /// <summary>
        /// Re-adds each trend listed in the config through AddTrend, so its file, extension and
        /// duplicate checks still apply and failing entries are skipped. The window layout is
        /// restored afterwards.
        /// </summary>
        internal void LoadFromConfig()
        {
            Environment.CurrentDirectory = m_currentDirectory;
            ConfigLogic configLogic = new ConfigLogic();
            if (configLogic.ValidateConfigXmlExists())
            {
                List<TrendFromConfig> trends = configLogic.GetTrendsFromConfig();
                if (trends != null)
                {
                    trends.ForEach(trend => AddTrend(trend.FilePath));
                }
                WindowConfig windowConfig = configLogic.GetWindowConfig();
                if (windowConfig != null)
                {
                    m_chartView.UpdateForm(windowConfig);
                }
            }
        }

        /// <summary>
        /// Next and Previous shift by one page without a bound check; _drawCurvesInChart then
        /// clamps an index past the last page. m_playShouldContinue is raised for the redraw only
        /// so the page size is kept and the grid is not refreshed.
        /// </summary>
        internal void MovePage(MoveType moveType)
        {
            switch (moveType)
            {
                case MoveType.Next:
                    m_firstSampleIndex += m_pageSize;
                    break;

                case MoveType.Previous:
                    m_firstSampleIndex -= m_pageSize;
                    break;

                case MoveType.First:
                    m_firstSampleIndex = 0;
                    break;

                case MoveType.Last:
                    m_firstSampleIndex = _getLastPageStartSamplePosition();
                    break;
            }
            m_playShouldContinue = true;
            _drawCurvesInChart();
            m_playShouldContinue = false;
        }

        /// <summary>
        /// Previous is disabled on page 1 and when nothing is drawn (page 0).
        /// </summary>
        internal bool GetEnabledPropertyForPreviousButtons()
        {
            if (m_currentPage == 1 || m_currentPage == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Next is disabled on the last page and when nothing is drawn (page 0).
        /// </summary>
        internal bool GetEnabledPropertyForNextButtons(long totalPageNumber)
        {
            if (m_currentPage == totalPageNumber || m_currentPage == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Does nothing unless play is running and the grid still holds a curve; it then requests
        /// cancellation and re-enables the play controls right away.
        /// </summary>
        internal void Pause()
        {
            if (!m_worker.IsBusy)
            {
                return;
            }
            if (!m_validator.CheckAtLeastOneCurveInChart(m_chartView.GridControl))
            {
                return;
            }
            m_worker.CancelAsync();
            m_chartView.UpdateConrolForPlay(true);
        }

        /// <summary>
        /// Refuses to start while a play is running, with no curve in the grid, or at the end in
        /// the play direction. The step is computed from the view's step text and page size before
        /// the worker starts.
        /// </summary>
        internal bool Play(PlayType playType)
        {
            if (m_worker.IsBusy)
            {
                return false;
            }
            if (!m_validator.CheckAtLeastOneCurveInChart(m_chartView.GridControl))
            {
                return false;
            }
            if (!_checkPlayShouldStart(playType))
            {
                return false;
            }

            m_chartView.UpdateConrolForPlay(false);
            m_step = m_commonLogic.GetStep(m_chartView.Step, m_pageSize);
            m_worker.RunWorkerAsync(playType);
            return true;
        }

        /// <summary>
        /// Invalid page text is replaced by the current page. A valid page sets the first index to
        /// (page - 1) * page size: page 3 at size 100 starts at sample 200.
        /// </summary>
        internal void CurrentPageEnterPressed()
        {
            if (!m_validator.CheckValidCurrentPage(m_chartView.CurrentPageText, m_chartView.TotalPageNumber))
            {
                m_chartView.CurrentPageText = m_currentPage.ToString();
                return;
            }

            m_currentPage = Convert.ToInt32(m_chartView.CurrentPageText);
            m_firstSampleIndex = (m_currentPage - 1) * m_pageSize;
            _drawCurvesInChart();
        }

        /// <summary>
        /// Invalid text is restored to the page size in use; valid text is applied through
        /// DrawCurvesAfterPageSizeChanged.
        /// </summary>
        internal void PageSizeEnterPressed()
        {
            if (!m_validator.CheckValidPageSize(m_chartView.PageSizeText))
            {
                m_chartView.PageSizeText = m_pageSize.ToString();
                return;
            }
            DrawCurvesAfterPageSizeChanged();
        }

        internal void IncreasePageSize()
        {
            m_chartView.PageSizeText = (m_pageSize + 1).ToString();
            DrawCurvesAfterPageSizeChanged();
        }

        /// <summary>
        /// Applies the page size from the view's text and redraws the current page number at that
        /// size. If the current page is beyond the new total, the last page is used. Redraw only
        /// happens when a curve is in the grid and something has been shown; m_onPageSizeChange
        /// stops _readSamplesFormFile from resetting the size.
        /// </summary>
        internal void DrawCurvesAfterPageSizeChanged()
        {
            m_pageSize = Convert.ToInt32(m_chartView.PageSizeText);
            m_onPageSizeChange = true;

            if (m_validator.CheckAtLeastOneCurveInChart(m_chartView.GridControl) &&
                (m_currentPage != 0 || m_chartView.TotalPageNumber != 0))
            {
                Trend trend = _getSelectedTrend();
                int totalPageNumber = m_commonLogic.GetTotalPageNumber(m_pageSize, trend.TotalNumberOfSamples);

                if (m_currentPage > totalPageNumber)
                {
                    this._updateCurrentPage(totalPageNumber);
                }
                // Page 2 at the new size 50 starts at sample 50.
                m_firstSampleIndex = (m_currentPage - 1) * m_pageSize;
                _drawCurvesInChart();
            }
            m_onPageSizeChange = false;
        }

        internal void DecreasePageSize()
        {
            // The page size never drops below 1.
            if (m_pageSize == 1)
            {
                return;
            }
            m_chartView.PageSizeText = (m_pageSize - 1).ToString();
            DrawCurvesAfterPageSizeChanged();
        }

        /// <summary>
        /// The group title is mapped to a trend number; Single throws if no loaded trend has it.
        /// </summary>
        internal void AddAllCurvesToChart(string groupTitle)
        {
            int trendNumber = m_commonLogic.GetTrendNumberFromGroupTitle(groupTitle);
            Trend trend = m_trendList.Single(t => t.TrendNumber == trendNumber);
            _drawTrendInChart(trend);
        }

        /// <summary>
        /// Acts only when the group is the selected trend: its curves leave history and the chart
        /// is cleared. Groups of other trends are ignored.
        /// </summary>
        internal void RemoveAllTrendCurvesFromChart(string groupTitle)
        {
            if (m_commonLogic.GetTrendNumberFromGroupTitle(groupTitle) == m_selectedCurveInfo.TrendNumber)
            {
                Trend selectedTrend = this._getSelectedTrend();
                m_historyLogic.RemoveTrendFromHistory(selectedTrend);
                ClearAllCurves();
            }
        }

        /// <summary>
        /// Removes the trend from the list and its group from the grid; the chart is cleared only
        /// when the removed trend was the selected one.
        /// </summary>
        internal void DeleteTrend(string groupTitle)
        {
            int trendNumber = m_commonLogic.GetTrendNumberFromGroupTitle(groupTitle);

            m_trendList.Remove(m_trendList.Single(t => t.TrendNumber == trendNumber));

            if (m_selectedCurveInfo.TrendNumber == trendNumber)
            {
                ClearAllCurves();
            }

            m_gridLogic.DeleteGroupFromGrid(trendNumber);
        }
        internal void DeleteTrendByFilePath(string pFilePath)
        {
            // Single throws when no loaded trend or several have this path.
            var vTrendToDelete = m_trendList.Single(t => t.FilePath == pFilePath);
            m_trendList.Remove(m_trendList.Single(t => t.FilePath == pFilePath));

            if (m_selectedCurveInfo.TrendNumber == vTrendToDelete.TrendNumber)
            {
                ClearAllCurves();
            }

            m_gridLogic.DeleteGroupFromGrid(vTrendToDelete.TrendNumber);
        }

        internal void DeleteTrend(int pTrendNumber)
        {
            m_trendList.Remove(m_trendList.Single(t => t.TrendNumber == pTrendNumber));

            if (m_selectedCurveInfo.TrendNumber == pTrendNumber)
            {
                ClearAllCurves();
            }

            m_gridLogic.DeleteGroupFromGrid(pTrendNumber);
        }

        /// <summary>
        /// When moving to a curve of another trend while something is selected, the drawn list is
        /// rebuilt from that trend's history. The selection is updated even when the list ends up
        /// empty, in which case nothing is redrawn.
        /// </summary>
        internal void ChangeSelectedCurve(CurveInfo info)
        {
            if (info.TrendNumber != m_selectedCurveInfo.TrendNumber && m_selectedCurveInfo.CurveName != null)
            {
                Trend trendOfCurveInfo = m_trendList.Single(t => t.TrendNumber == info.TrendNumber);
                this.m_addedCurves.Clear();
                foreach (Curve curve in trendOfCurveInfo.Curves)
                {
                    if (m_historyLogic.HistoryContains(curve))
                    {
                        this.m_addedCurves.Add(curve);
                    }
                }
            }
            m_selectedCurveInfo = info;
            if (m_addedCurves.Count == 0)
            {
                return;
            }
            _drawCurvesInChart();
        }

        internal void CheckBoxChanged()
        {
            //Get Changed row 
            Xceed.Grid.Row row = m_chartView.GridControl.SelectedRows[0];
            // Rows that do not have exactly 10 cells are ignored.
            Xceed.Grid.DataRow dataRow = (Xceed.Grid.DataRow)row;
            // Reads the selected row and toggles cell "a" by hand.
            if (dataRow.Cells.Count != 10)
            {
                return;
            }

            //Get is it checked, and convert to unchecked
            bool beforeSet = !(bool)dataRow.Cells["a"].Value;
            dataRow.Cells["a"].Value = beforeSet;
            CurveInfo newCurveInfo = m_commonLogic.GetCurveInfoFromRow(dataRow);

            if (!beforeSet)
            {
                this._updateForCheckBoxUnchecked(newCurveInfo);
            }
            else if (beforeSet)
            {
                this._updateForCheckBoxChecked(newCurveInfo);
            }
            this._drawCurvesInChart();
        }

        /// <summary>
        /// A row of another trend switches the whole chart to that trend; a checked row of the same
        /// trend becomes the selection; an unchecked row of the same trend does nothing.
        /// </summary>
        internal void CellMouseDown(Xceed.Grid.DataRow row)
        {
            CurveInfo newCurveInfo = m_commonLogic.GetCurveInfoFromRow(row);
            if (newCurveInfo.TrendNumber != this.m_selectedCurveInfo.TrendNumber)
            {
                this._drawEntireTrendInChartIfDiffrentFromSelectedTrend(newCurveInfo.TrendNumber);
            }
            else if ((bool)row.Cells["a"].Value)
            {
                m_selectedCurveInfo = newCurveInfo;
                _drawCurvesInChart();
            }
        }
        /// <summary>
        /// Clicking a group header only switches trends; clicking the selected trend's header does
        /// nothing.
        /// </summary>
        internal void OnHeaderRowMouseDown(string groupTitle)
        {
            int newTrendNumber = m_commonLogic.GetTrendNumberFromGroupTitle(groupTitle);

            if (newTrendNumber != this.m_selectedCurveInfo.TrendNumber)
            {
                this._drawEntireTrendInChartIfDiffrentFromSelectedTrend(newTrendNumber);
            }
        }
        #endregion

        #region other

        internal bool CheckWorkerBusy()
        {
            return m_worker.IsBusy;
        }

        #endregion

        #region get

        internal Color GetCurveColor(Curve curve)
        {
            return m_colorLogic.GetColor(curve);
        }

        #endregion

        #region add/clear

        /// <summary>
        /// Each check returns early, so a null path, a missing or unreadable file, a wrong
        /// extension, a path already loaded, an unparsable file or a duplicate trend number all
        /// leave state unchanged. The current selection is stored in history before the new trend
        /// is drawn and selected, so switching back restores it.
        /// </summary>
        internal void AddTrend(string fileName)
        {
            if (fileName == null)
            {
                return;
            }
            if (!m_validator.CheckFileExists(fileName))
            {
                return;
            }
            if (!m_validator.CheckCanReadFromFile(fileName))
            {
                return;
            }
            if (!m_validator.CheckValidExtension(fileName))
            {
                return;
            }
            if (m_validator.CheckTrendAdded(m_trendList, fileName))
            {
                return;
            }
            Trend trend = m_trendHelper.GetTrendFromFile(fileName);
            if (!m_validator.CheckTrendNotNull(trend, fileName))
            {
                return;
            }
            if (!m_validator.CheckTrendNumberNotAdded(m_trendList, trend))
            {
                return;
            }
            m_trendList.Add(trend);
            List<Xceed.Grid.DataRow> checkBoxDataRows = m_gridLogic.AddTrendToGrid(trend);
            this.m_chartView.AddCheckBoxEvents(checkBoxDataRows);
            if (m_selectedCurveInfo.CurveName != null)
            {
                m_historyLogic.SaveSelectedCurve(m_selectedCurveInfo);
            }
            _drawTrendInChart(trend);
        }

        /// <summary>
        /// Resets the chart to the empty state: no drawn curves, page 0 and total 0 (the "nothing
        /// shown" marker the navigation and play checks test for), regular grid fonts and no
        /// checked boxes.
        /// </summary>
        internal void ClearAllCurves()
        {
            m_addedCurves.Clear();
            m_gridLogic.SetAllRowsFontToRegular();
            _updateCurrentPage(0);
            m_chartView.TotalPageNumber = 0;
            m_chartView.RemoveAllCurvesFromChart();
            m_chartView.UpdateNavigateButtons();
            m_gridLogic.ClearAllCheckBoxes();
            m_chartView.RefreshChart();
        }

        #endregion

        #region public fields/methods

        /// <summary>
        /// Set by the view while the right mouse button is held on the chart; OnMouseMove does
        /// nothing otherwise.
        /// </summary>
        public bool ChartMouseRightButtonPressed { get; set; }

        /// <summary>
        /// Anchor for right-drag paging; moved to the pointer's X after each page turn.
        /// </summary>
        public Point RightClickPosition { get; set; }

        /// <summary>
        /// Right-drag paging: each 40 pixels of horizontal travel from the anchor turns one page,
        /// leftward for Next and rightward for Previous. Anchor 300 and pointer 255 give 45 / 40 =
        /// 1, so Next runs and the anchor moves to 255; pointer 270 gives 0 and nothing happens.
        /// </summary>
        internal void OnMouseMove(Point point)
        {
            if (!ChartMouseRightButtonPressed)
                return;

            if (point.X < RightClickPosition.X)
            {
                if ((RightClickPosition.X - point.X) / 40 != 0)
                {
                    if (m_currentPage == m_chartView.TotalPageNumber)
                        return;


                    MovePage(MoveType.Next);
                    RightClickPosition = new Point(point.X, RightClickPosition.Y);
                }
            }
            else if (point.X > RightClickPosition.X)
            {
                if ((point.X - RightClickPosition.X) / 40 != 0)
                {
                    if (m_currentPage == 1)
                        return;

                    MovePage(MoveType.Previous);
                    RightClickPosition = new Point(point.X, RightClickPosition.Y);
                }
            }
        }

        #endregion
        #region private events
        /// <summary>
        /// Runs _playCurves with the PlayType passed to RunWorkerAsync; its result is not read by
        /// the completion handler.
        /// </summary>
        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = _playCurves(worker, (PlayType)e.Argument);
        }
        /// <summary>
        /// Runs after play ends by itself or by cancellation, re-enabling the play controls and
        /// refreshing navigation.
        /// </summary>
        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_chartView.UpdateConrolForPlay(true);
            m_chartView.UpdateNavigateButtons();
        }
        /// <summary>
        /// Play cannot start with nothing drawn (page 0), backward from page 1, or forward from the
        /// last page.
        /// </summary>
        private bool _checkPlayShouldStart(PlayType playType)
        {
            if (this.m_currentPage == 0)
            {
                return false;
            }
            if (playType == PlayType.Backward && this.m_currentPage == 1)
            {
                return false;
            }
            if (playType == PlayType.Forward)
            {
                Trend trend = _getSelectedTrend();
                if (m_currentPage == m_commonLogic.GetTotalPageNumber(m_pageSize, trend.TotalNumberOfSamples))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Backward ends once the index reaches 0. Forward ends when the shown page reaches the
        /// last sample: index 150 plus page size 100 meets a total of 250.
        /// </summary>
        private bool _checkIfPlayShouldFinesh(PlayType playType)
        {
            if (playType == PlayType.Backward && m_firstSampleIndex <= 0)
            {
                return true;
            }
            if (playType == PlayType.Forward)
            {
                Trend trend = _getSelectedTrend();
                if (m_firstSampleIndex + m_pageSize >= trend.TotalNumberOfSamples)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
