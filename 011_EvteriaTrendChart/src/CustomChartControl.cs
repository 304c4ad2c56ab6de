/*
 * Hosts a trend chart above a trend grid and acts as the view for a Presenter, which it creates
 * with itself as argument. User actions are forwarded to the presenter: page navigation, page
 * size, play and pause, adding or deleting trends, grid clicks and chart mouse moves. The
 * presenter calls back through the IChartView members to draw curves, set page texts, highlight a
 * curve and enable buttons. Several of those members marshal onto the UI thread with Invoke, so
 * they can be reached from another thread. The chart view (zoom, projection, elevation, rotation)
 * and the toolbar button set are kept in application Settings and restored whenever the chart is
 * configured.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Chart.Core;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Standard;
using Xceed.Chart;
using System.Resources;
using VelmeVan;
using System.Xml.Linq;
using Evteria.TrendChart.Properties;
using System.ComponentModel;
using Settings = Evteria.TrendChart.Properties.Settings;

namespace Evteria.TrendChart {
    /// <summary>
    /// Implements IChartView so the Presenter built in _initMe can drive this control without
    /// knowing its concrete widgets.
    /// </summary>
    public class CustomChartControl : UserControl, IChartView {
        #region private members
        /// <summary>
        /// Created in _initMe, so every constructor overload leaves it non-null before any handler
        /// or public method can run.
        /// </summary>
        private Presenter m_presenter;
        /// <summary>
        /// Current data-label mode, toggled between AllPoints and None by _updateDataLabels and
        /// copied onto each new series in DisplayCurvesInChart.
        /// </summary>
        private DataLabelsMode m_dataLabelMode;
        /// <summary>
        /// Header label added to the chart in _initMe; Title reads and writes its text.
        /// </summary>
        Xceed.Chart.Standard.ChartLabel header;
        /// <summary>
        /// These delegate types let the methods of the same signature re-invoke themselves through
        /// Control.Invoke when called off the UI thread.
        /// </summary>
        private delegate void DisplayCurvesInChartDelegate(List<Curve> curves);
        private delegate void CurrentPageTextDelegate(string text);
        private delegate void RefreshChartDelegate();
        private delegate void DrawSelectedCurveDelegate(string selectedCurveName);
        private delegate void UpdateTotalPageNumberDelegate(int pageNumber);
        private delegate void UpdateConrolForPlayDelegate(bool value);
        /// <summary>
        /// True only while ShowTrendFromFile adds its trend;
        /// cbSamplePageSize_SelectedIndexChanged_1 then updates the ruler page size but skips
        /// asking the presenter to redraw.
        /// </summary>
        private bool _onLoad;
        #endregion
        #region ctor

        /// <summary>
        /// With no callbacks set, ExportTrend2Excel returns eER_Error and _onSendMessageCallback
        /// sends nothing.
        /// </summary>
        public CustomChartControl() {
            _initMe();
        }
        public CustomChartControl(ExportTrendToExcelHandler pExportToExcelCallback) {
            _initMe();
            Export2ExcelCallback = pExportToExcelCallback;
        }

        public CustomChartControl(ExportTrendToExcelHandler pExportToExcelCallback, MessageToMainForm pSendMsgCallback) {
            _initMe();
            Export2ExcelCallback = pExportToExcelCallback;
            SendMessageCallback = pSendMsgCallback;

        }
        /// <summary>
        /// The settings are written and saved before _initMe, because _configureChart inside it
        /// reads Settings.Default.ChartView and ChartCtrlButtons. If _initMe ran first, the chart
        /// would load the previous values and the passed ones would only take effect on the next
        /// configure.
        /// </summary>
        public CustomChartControl(ExportTrendToExcelHandler pExportToExcelCallback, MessageToMainForm pSendMsgCallback, ArrayList pChartCtrlButtons, Xceed.Chart.Standard.View pChartView) {
            Export2ExcelCallback = pExportToExcelCallback;
            SendMessageCallback = pSendMsgCallback;
            Settings.Default.ChartCtrlButtons = pChartCtrlButtons;
            Settings.Default.Save();
            Settings.Default.ChartView = pChartView;
            Settings.Default.Save();
            _initMe();
        }
     
        /// <summary>
        /// Getter is private so only this control invokes the export callback; a null value is
        /// allowed and checked before use.
        /// </summary>
        public ExportTrendToExcelHandler Export2ExcelCallback { private get; set; }
        public MessageToMainForm SendMessageCallback { private get; set; }

        /// <summary>
        /// Chart control (Toolbar) buttons saved in configuration file 
        /// </summary>
        /// <returns>ArrayList - serialized list of enum ChartToolbarButtons</returns>
        public ArrayList ChartCtrlButtons {
            // Builds a new ArrayList from the toolbar's current ButtonsConfig on each read, in the
            // form stored in Settings.ChartCtrlButtons.
            get { return prvCreateCtrlButtonsArray(); }
        }
        public Xceed.Chart.Standard.View ChartView {
            // Returns the View of the first chart, the same object prvResetChartView and
            // chartToolbarControl1_Click store into Settings.
            get { return userChartControl.Charts[0].View; }
        }
        /// <summary>
        /// gets and sets the title of the form displayed in the header
        /// </summary>
        public string Title {
            // Valid only after _initMe has created the header label, which every constructor does.
            get { return header.Text; }
            set { header.Text = value; }
        }

        /// <summary>
        /// reads a trend from a user given file and adds it to the view
        /// </summary>
        /// <param name="pFilePath"></param>
        public void AddTrendFromFile(string pFilePath) {
            // Adds to the trends already shown; ShowTrendFromFile first removes the current one.
            m_presenter.AddTrend(pFilePath);
        }

        /// <summary>
        /// reads a trend from a user given file and adds it to the cleared view
        /// </summary>
        /// <param name="pFilePath"></param>
        public void ShowTrendFromFile(string pFilePath) {
            // Removes the trend whose number is in the first grid row's "Trend Number" cell. Any
            // exception, such as when the grid has no rows, is swallowed so the new file still
            // loads into the view.
            try {
                m_presenter.DeleteTrend((int)customGrid1.GridControl.DataRows[0].Cells["Trend Number"].Value);
            } catch { }

            // Brackets AddTrend so a page-size selection change raised during the load does not
            // trigger DrawCurvesAfterPageSizeChanged.
            _onLoad = true;
            m_presenter.AddTrend(pFilePath);
            _onLoad = false;
        }

        /// <summary>
        /// Passes the presenter's selected trend to the host's export callback and returns its
        /// report; with no callback it reports eER_Error without exporting anything.
        /// </summary>
        public enExportReport ExportTrend2Excel() {
            if (Export2ExcelCallback != null) {
                return Export2ExcelCallback.Invoke(m_presenter.GetSelectedTrendForExportToExcel());
            }
            return enExportReport.eER_Error;
        }

        /// <summary>
        /// Write-only: each path in the assigned list is handed to AddTrend in list order, adding
        /// to whatever trends are already shown.
        /// </summary>
        public List<string> ConvertedFiles {
            set {
                foreach (string convertedFilePath in value) {
                    m_presenter.AddTrend(convertedFilePath);
                }
            }
        }

        /// <summary>
        /// perfomes all the interface initial configuration
        /// as well as pointing all the presenter to the view
        /// </summary>
        private void _initMe() {
            // The Xceed licenser keys are assigned before InitializeComponent constructs the chart
            // and grid controls that use them.
            Xceed.Chart.Licenser.LicenseKey = "XCEED-CHART-LICENSE-KEY";
            Xceed.Grid.Licenser.LicenseKey = "XCEED-GRID-LICENSE-KEY";
            InitializeComponent();
            // The header starts with empty text, a 2-unit vertical margin and centred text; Title
            // fills it later.
            header = userChartControl.Labels.AddHeader("");
            header.VerticalMargin = 2.0f;
            header.TextProps.HorzAlign = HorzAlign.Center;
            // The presenter is given this view before the grid events below are wired, so every
            // grid handler has a presenter to call.
            m_presenter = new Presenter(this);
            _configureChart();
            // Each grid event handler passes sender.ToString() to the presenter as the identifier
            // of the trend concerned.
            customGrid1.AddAllCurvesToChartEvent += customGrid1_AddAllCurvesToChart;
            customGrid1.RemoveAllCurvesFromChartEvent += customGrid1_RemoveAllCurvesFromChart;
            customGrid1.DeleteTrendEvent += customGrid1_DeleteTrendEvent;
            customGrid1.HeaderRowSelectedEvent += customGrid1_HeaderRowSelectedEvent;
        }
        #endregion
#region public interface
        /// <summary>
        /// Opens the chart library's print dialog for the current chart.
        /// </summary>
        public void Print () {
            userChartControl.PrintManager.ShowDialog();
        }

        #region Add local members to the Chart
        /// <summary>
        /// inerface ChartMouseOperation with one InteractivityOperations called DataZoomTool
        /// </summary>
        private void _addDataZoomTool() {
            // Clearing first means repeated calls from _configureChart and double-click leave
            // exactly one zoom tool rather than stacking them.
            this.userChartControl.InteractivityOperations.Clear();
            DataZoomTool dataZoomTool1 = new DataZoomTool();
            // The zoom rectangle acts on the primary X (time) and Y (value) axes only.
            dataZoomTool1.HorizontalAxisId = (int)StandardAxis.PrimaryX;
            dataZoomTool1.VerticalAxisId = (int)StandardAxis.PrimaryY;
            dataZoomTool1.ClampValuesToRuler = true;
            // A DateTime under one day of ticks converts with ToOADate as a time of day. Here 1.5
            // s / 86400 s ≈ 0.0000174 days, so zooming cannot narrow the X range below about 1.5
            // seconds. The X values are OA dates, as set in DisplayCurvesInChart.
            var time = new DateTime(1, 1, 1, 0, 0, 1, 500);
            var systemTime = Convert.ToSingle(time.ToOADate());
            dataZoomTool1.MinHorzPageSize = systemTime;
            (userChartControl.InteractivityOperations).Add(dataZoomTool1);
        }
        /// <summary>
        /// Set all the chart configuration related with graphical interface
        /// Important for keeping the view analogous to other similar views of Evteria software
        /// Add interaction members to the chart
        /// </summary>
        private void _configureChart() {
            // Index 0 is the "10%" step item, which the Step property parses to 10.
            stepComboBox.SelectedIndex = 0;
            // Set to AllPoints so that _updateDataLabels(null) at the end toggles it to None, so
            // labels end up hidden after each configure.
            m_dataLabelMode = DataLabelsMode.AllPoints;
            // Only the X and Y axes are shown; the depth axis is hidden.
            this.userChartControl.Charts[0].Axis(StandardAxis.Depth).Visible = false;
            this.userChartControl.Charts[0].MarginMode = MarginMode.Pixels;
            // Because MarginMode is Pixels, these margins are pixel offsets of the plot area
            // rather than percentages.
            this.userChartControl.Charts[0].Margins = new RectangleF(10.0f, 7.0f, 80.0f, 80.0f);
            this.userChartControl.Background.FillEffect.SetGradient((GradientStyle.Horizontal), (GradientVariant.Variant2) , Color.White, Color.CornflowerBlue);
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).SetMajorShowAtWall(ChartWallType.Back, true);
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).MajorGridLine.Pattern = LinePattern.Dot2;
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.DateTime;
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).OuterTickLength = 1.5f;
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).MinorTickLength = 1.0f;
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.Format = ValueFormat.CustomFormat;
            // Applies the "HH:mm:ss" X format; the handler only touches menu check marks and the
            // axis, so a null sender is fine.
            mnuBtnTimeOnly_Click(null, new EventArgs());
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).Text.Font = new Font("Arial", 7.0f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            (userChartControl).Charts[0].Axis(StandardAxis.PrimaryX).StaggerTexts = true;
            (userChartControl).Charts[0].Wall(ChartWallType.Floor).FillEffect.Type = FillEffectType.Solid;
            (userChartControl).Settings.RenderDevice = RenderDevice.OpenGL;
            // Restores the saved view, or applies and saves defaults when none is stored.
            prvSetChartView();

            // Absolute paging on every ruler makes Ruler.PageSize, set from cbSamplePageSize, an
            // axis-value span rather than a relative fraction.
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).Ruler.PagingMode = RulerPagingMode.Absolute;
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryY).Ruler.PagingMode = RulerPagingMode.Absolute;
            this.userChartControl.Charts[0].Axis(StandardAxis.Depth).Ruler.PagingMode = RulerPagingMode.Absolute;

            // _addDataZoomTool also clears the operations before adding its tool, so only one zoom
            // tool remains.
            this.userChartControl.InteractivityOperations.Clear();
            _addDataZoomTool();
            // Called with null so no menu check mark changes. It flips the mode set above to None,
            // applies it to every series and refreshes the chart.
            _updateDataLabels(null);
            // Restores the toolbar buttons last; this does not depend on the chart settings above.
            prvLoadChartCtrlButtons();
        }

        /// <summary>
        /// Load chart view. Default values: zoom, projection, elevation, rotation
        /// </summary>
        private void prvSetChartView() {
            // A null setting means no view has been saved yet. The defaults are then applied and
            // written back, so later loads take the InitFromView branch.
            Xceed.Chart.Standard.View pChartView = Settings.Default.ChartView;
            if (pChartView == null) {
                prvResetChartView();
            } else {
                this.userChartControl.Charts[0].View.InitFromView(pChartView);
            }
         }
        /// <summary>
        /// Set chart default values: zoom, projection, elevation, rotation
        /// </summary>
        private void prvResetChartView() {
            // Defaults: 100% zoom, flat projection, 8° elevation, no rotation.
            this.userChartControl.Charts[0].View.Zoom = 100.0f;
            this.userChartControl.Charts[0].View.Projection = ProjectionType.Flat;
            this.userChartControl.Charts[0].View.Elevation = 8.0f;
            this.userChartControl.Charts[0].View.Rotation = 0.0f;
            // Stores the first chart's View in Settings and saves it, so the next prvSetChartView
            // restores it with InitFromView.
            Settings.Default.ChartView = this.userChartControl.Charts[0].View;
            Settings.Default.Save();
        }

        /// <summary>
        /// Rebuilds the toolbar from the saved list, casting each element to ChartToolbarButtons in
        /// order. A null or empty list falls back to frmChartToolbarConfig.DefaultButtons instead
        /// of leaving the toolbar with no buttons.
        /// </summary>
        private void prvLoadChartCtrlButtons() {
            ArrayList buttons = Settings.Default.ChartCtrlButtons;
            ChartToolbarButtonsArray chartToolbarButtonsArray = new ChartToolbarButtonsArray(null);
            if (buttons != null && buttons.Count > 0) {
                foreach (ChartToolbarButtons button in buttons) {
                    chartToolbarButtonsArray.Add(button);
                }
            } else {
                chartToolbarButtonsArray = frmChartToolbarConfig.DefaultButtons;
            }
            this.chartToolbarControl1.ButtonsConfig = chartToolbarButtonsArray;
        }
        #endregion
        #region MISC
        /// <summary>
        /// opens and interface to allow the user to open converted trends
        /// </summary>
        private void _showAddTrendDialog() {
            // Lets the user pick several files and adds each to the view through the presenter, in
            // the order the dialog returns them. Cancelling adds nothing.
            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                openFileDialog.Title = "Open converted UTR file";
                openFileDialog.Filter = "usd files (*.usd)|*.usd|All files (*.*)|*.*";
                openFileDialog.Multiselect = true;

                if (System.Windows.Forms.DialogResult.OK == openFileDialog.ShowDialog()) {
                    foreach (string file in openFileDialog.FileNames) {
                        m_presenter.AddTrend(file);
                    }
                }
            }
        }

        /// <summary>
        /// Returns string.Empty when the user cancels; callers test IsNullOrEmpty before adding a
        /// trend.
        /// </summary>
        private string _getFileFromUser() {
            string filePath = string.Empty;
            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                openFileDialog.Title = "Open Evteria SD file";
                openFileDialog.Filter = "usd files (*.usd)|*.usd|All files (*.*)|*.*";
                openFileDialog.Multiselect = false;

                if (System.Windows.Forms.DialogResult.OK == openFileDialog.ShowDialog()) {
                    filePath = openFileDialog.FileName;
                }
            }
            // Pumps pending messages so the area under the closed dialog repaints before the
            // caller starts loading the file.
            System.Windows.Forms.Application.DoEvents();
             return filePath;
        }

        /// <summary>
        /// Show or hide data labels
        /// </summary>
        /// <param name="pSender"></param>
        private void _updateDataLabels(ToolStripMenuItem pSender) {
            // Toggles the mode: None becomes AllPoints, and any other mode becomes None.
            if (m_dataLabelMode == DataLabelsMode.None) { 
                m_dataLabelMode = DataLabelsMode.AllPoints;
            } else {
                m_dataLabelMode = DataLabelsMode.None;
            }
            // With a menu item as sender its check mark follows the new state; with null, as from
            // _configureChart, no check mark is touched.
            if (pSender != null) {
                pSender.Checked = m_dataLabelMode != DataLabelsMode.None;
            }
            // Applies the mode to every series; each series is a LineSeries because
            // DisplayCurvesInChart adds only line series.
            foreach (LineSeries series in userChartControl.Charts[0].Series) {
                ((Series)series).DataLabels.Mode = m_dataLabelMode;
            }
            this.RefreshChart(); 
        }

        /// <summary>
        /// When called off the UI thread it re-invokes itself on the UI thread and returns. On the
        /// UI thread it writes the label. The doubled braces are escapes: value 7 produces "of
        /// {7}", the form TotalPageNumber parses back.
        /// </summary>
        private void _updateTotalPageNumber(int value) {
            if (this.InvokeRequired) {
                if (this.InvokeRequired) {
                    this.Invoke(new UpdateTotalPageNumberDelegate(_updateTotalPageNumber), new object[] { 
                        value  
                    });
                    return;
                }
            } else {
                tbTotalPages.Text = string.Format("of {{{0}}}", value);
            }
        }

        /// <summary>
        /// Messages are dropped when the host set no callback.
        /// </summary>
        private void _onSendMessageCallback(enMainFormMsgCode pMsgCode) {
            if (SendMessageCallback != null) {
                SendMessageCallback(pMsgCode);
            }
        }
        #endregion
       
        
        #endregion
        #region IChartView Members  
      
        #region private
        /// <summary>
        /// Marshals to the UI thread before writing the text box, so the presenter may set
        /// CurrentPageText from a worker thread.
        /// </summary>
        private void _updateCurrentPageText(string text) {
            if (this.InvokeRequired) {
                this.Invoke(new CurrentPageTextDelegate(_updateCurrentPageText),
                    new object[] { text });
                return;
            }
            tbCurrentPage.Text = text;
        }
#endregion
        /// <summary>
        /// Parses the step combo text by dropping its trailing '%': "30%" gives 30.0, a percentage
        /// rather than a fraction. The combo is a DropDownList filled with "10%"…"100%", and
        /// _configureChart selects index 0.
        /// </summary>
        public double Step { get { string step = this.stepComboBox.Text; 
                                    return double.Parse(this.stepComboBox.Text.Remove(this.stepComboBox.Text.Length - 1)); } }
        /// <summary>
        /// Raw combo text; it may hold a value the user typed that is not in the list, for the
        /// presenter to validate.
        /// </summary>
        public string PageSizeText {
            get { return this.cbSamplePageSize.Text; }
            set { this.cbSamplePageSize.Text = value; }
        }
        /// <summary>
        /// Reads directly, but writes through _updateCurrentPageText so the setter works from any
        /// thread.
        /// </summary>
        public string CurrentPageText {
            get { return this.tbCurrentPage.Text; }
            set { _updateCurrentPageText(value); }
        }
        public int TotalPageNumber {
            // Parses the label written by _updateTotalPageNumber. For "of {7}", Remove(0,4) leaves
            // "7}", dropping the last character leaves "7", and the result is 7. At design time
            // the label reads "of {0}", which parses to 0.
            get { string s = tbTotalPages.Text.Remove(0,4);
                    return int.Parse(s.Remove(s.Length -1)); }
            set { _updateTotalPageNumber(value); }
        }

        #region from old CustomGrid
        /// <summary>
        /// Expose the grid control
        /// </summary>
        public GridControl GridControl { get { return customGrid1.GridControl; } }
        #endregion

        /// <summary>
        /// used to change the cursor
        /// </summary>
        /// <param name="pCursor"></param>
        public void SetCursor(Cursor pCursor) {
            // Sets the cursor on the hosting form, so this control must be placed on a form before
            // the call.
            this.ParentForm.Cursor = pCursor;
        }
        /// <summary>
        /// adds the events to the role checkboxes
        /// </summary>
        /// <param name="addedRows"></param>
        public void AddCheckBoxEvents(List<DataRow> addedRows) {
            // On each new row, the "a" cell's MouseUp goes to CustomChartControl_MouseUp. Every
            // other cell's MouseDown goes to cell_MouseDown. Calling this twice for the same row
            // subscribes the handlers twice, so each click would reach the presenter twice.
            foreach (DataRow dataRow in addedRows) {
                dataRow.Cells["a"].MouseUp += new MouseEventHandler(CustomChartControl_MouseUp);
                foreach (Cell cell in dataRow.Cells) {
                    if (dataRow.Cells["a"] != cell) {
                        cell.MouseDown += new MouseEventHandler(cell_MouseDown);
                    }
                }
            }
        }
        /// <summary>
        /// Prepares the formatting for the MessageBox as required by the interface
        /// </summary>
        /// <param name="messageType"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public DialogResult DisplayMessage(MessageType messageType, string text) {
            // Errors and warnings show an OK box; questions show Yes/No with a warning icon. Any
            // other message type shows nothing and returns DialogResult.None.
            switch (messageType) {
                case MessageType.Error:
                    return MessageBox.Show(text, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                case MessageType.Warning:
                    return MessageBox.Show(text, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                case MessageType.Question:
                    return MessageBox.Show(text, "Trend Chart", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            }
            return DialogResult.None;
        }
        /// <summary>
        /// Updates the size and the state of the interface
        /// window, called at the beginning of the application and also used when
        /// a configuration is loaded
        /// </summary>
        /// <param name="config"></param>
        public void UpdateForm(WindowConfig config) {
            // The size is applied first. The window state changes only for the exact strings
            // "Maximized" and "Normal"; any other value leaves the parent form's state as it is.
            this.Width = config.Width;
            this.Height = config.Height;
            if (config.WindowState == "Maximized") {
                (this.Parent as Form).WindowState = FormWindowState.Maximized;
            } else if (config.WindowState == "Normal") {
                (this.Parent as Form).WindowState = FormWindowState.Normal;
            }
        }
        /// <summary>
        /// Highlights a certain curve shown in the chart
        /// </summary>
        /// <param name="selectedCurveName"></param>
        public void DrawSelectedCurve(string selectedCurveName) {
            // The first loop resets the first series found at width 3 back to 1. The second widens
            // the first series whose name matches. An unknown name therefore leaves no curve
            // highlighted. Names come from curve.ToString() in DisplayCurvesInChart.
            if (userChartControl.InvokeRequired) {
                this.Invoke(new DrawSelectedCurveDelegate(DrawSelectedCurve),new object[] {selectedCurveName });
                return;
            }
            // Iterates over an array taken from the series collection.
            foreach (LineSeries line in (userChartControl.Charts[0].Series).ToArray()) {
                if (line.LineBorder.Width == 3) {
                    line.LineBorder.Width = 1;
                    break;
                }
            }
            foreach (LineSeries line in (userChartControl.Charts[0].Series).ToArray()) {
                if (line.Name == selectedCurveName) {
                    line.LineBorder.Width = 3;
                    break;
                }
            }
        }
        /// <summary>
        /// Updates the buttons to the previous and next page
        /// </summary>
        public void UpdateNavigateButtons() {
            // Off the UI thread it returns without marshalling, so the buttons keep their previous
            // enabled state.
            if (this.InvokeRequired) {
                return;
            }
            // First and Previous share one presenter predicate, and Next and Last share another.
            // The latter is fed the page count parsed back from the tbTotalPages label.
            this.movePreviousButton.Enabled = this.m_presenter.GetEnabledPropertyForPreviousButtons();
            this.moveFirstButton.Enabled = this.m_presenter.GetEnabledPropertyForPreviousButtons();
            this.moveNextButton.Enabled = this.m_presenter.GetEnabledPropertyForNextButtons(this.TotalPageNumber);
            this.moveLastButton.Enabled = this.m_presenter.GetEnabledPropertyForNextButtons(this.TotalPageNumber);

        }
        /// <summary>
        /// refreshes the interface chart
        /// </summary>
        public void RefreshChart() {
            // Marshals to the UI thread with no arguments, then repaints the chart.
            if (this.InvokeRequired) {
                this.Invoke(new RefreshChartDelegate(RefreshChart), new object[] { });
                return;
            }
            this.userChartControl.Refresh();
        }
        /// <summary>
        /// removes a single curve from the chart
        /// </summary>
        public void RemoveSingleCurveFromChart(string curveName) {
            // Removes only the first series with that name and stops; a name that matches nothing
            // leaves the chart unchanged.
            foreach (LineSeries line in (userChartControl.Charts[0].Series).ToArray()) {
                if (line.Name == curveName) {
                    (userChartControl.Charts[0].Series).Remove(line);
                    break;
                }
            }
        }
        /// <summary>
        /// removes all the curves from the chart
        /// </summary>
        public void RemoveAllCurvesFromChart() {
            (userChartControl.Charts[0].Series).Clear();
            (userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).MajorTicks).Clear();
            // Series and X ticks are cleared and the floor wall is set to white.
            userChartControl.Charts[0].Wall(ChartWallType.Floor).FillEffect.Color = Color.White;
        }
        /// <summary>
        /// Given a FilePath as defined by the converter user interface, saved as member in the CustomGrid class
        /// will remove all the curves from the chart and also eliminate the row on the grid.
        /// </summary>
        /// <param name="pTrendFilePath"></param>
        public void RemoveTrendFromView(string pTrendFilePath) {
            // The presenter looks up the trend by the file path it was loaded from and removes its
            // curves and grid row.
            m_presenter.DeleteTrendByFilePath(pTrendFilePath);
        }
        /// <summary>
        /// Clears all curves and displays the new ones. only used in the beginning of the application
        /// </summary>
        /// <param name="curves"></param>
        public void DisplayCurvesInChart(List<Curve> curves) {
            // Replaces all series with one line series per curve, in list order, after clearing
            // the X major ticks. Each sample adds its value as Y and its timestamp as an OA date
            // for X; for example a sample at 12:00 gets a day fraction of .5. The time-of-day or
            // date format chosen for the X axis then shows that timestamp.
            if (this.userChartControl.InvokeRequired) {
                this.Invoke(new DisplayCurvesInChartDelegate(DisplayCurvesInChart),
                    new object[] { curves });
                return;
            }
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).MajorTicks.Clear();
            this.userChartControl.Charts[0].Series.Clear();
            foreach (Curve curve in curves) {
                var chartLine = (LineSeries)this.userChartControl.Charts[0].Series.Add(SeriesType.Line);
                // The curve's ToString becomes the series name, the key used by DrawSelectedCurve
                // and RemoveSingleCurveFromChart.
                chartLine.Name = curve.ToString();
                chartLine.DataLabels.Format = "<value>";
                chartLine.Markers.Visible = false;
                chartLine.Markers.Style = PointStyle.RectangleCorner;
                chartLine.LineBorder.Color = m_presenter.GetCurveColor(curve);
                // New series take the current label mode, so labels toggled off stay off after a
                // redraw.
                chartLine.DataLabels.Mode = m_dataLabelMode;
                // Without UseXValues the points would be placed by index; with it they sit at
                // their OA-date X values.
                chartLine.UseXValues = true;
                foreach (Sample sample in curve.Samples) {
                    chartLine.Values.Add(sample.Value);
                    chartLine.XValues.Add(sample.DateTime.ToOADate());
                }
            }
        }

        /// <summary>
        /// The same value enables or disables the grid, navigation, page-size, play and step
        /// controls together, and the main form is told whether playback started or stopped.
        /// </summary>
        public void UpdateConrolForPlay(bool value) {
            if (this.InvokeRequired) {
                this.Invoke(new UpdateConrolForPlayDelegate(UpdateConrolForPlay), new object[] { value                 });
                return;
            }
            
            this.customGrid1.Enabled = value;
            this.clearChartButton.Enabled = value;
            this.moveFirstButton.Enabled = value;
            this.moveLastButton.Enabled = value;
            this.moveNextButton.Enabled = value;
            this.movePreviousButton.Enabled = value;
            this.playBackwardButton.Enabled = value;
            this.playButton.Enabled = value;
            this.stepComboBox.Enabled = value;
            this.addTrendIcon.Enabled = value;
            this.cbSamplePageSize.Enabled = value;
            this.increasePageSizeButton.Enabled = value;
            this.decreasePageSizeButton.Enabled = value;
            this.tbCurrentPage.Enabled = value;
            // true re-enables the controls and reports eMFMC_TrendPlayStop. false disables them for
            // playback and reports eMFMC_TrendPlayStart.
            enMainFormMsgCode msgCode = (value)?enMainFormMsgCode.eMFMC_TrendPlayStop : enMainFormMsgCode.eMFMC_TrendPlayStart;
            _onSendMessageCallback(msgCode);
        }
        #endregion

        #region GUI & internal events handlers

        /// <summary>
        /// Forwards a mouse-up on a row's "a" cell to the presenter; any exception it throws is
        /// ignored.
        /// </summary>
        private void CustomChartControl_MouseUp(object sender, MouseEventArgs e) {
            try {
                m_presenter.CheckBoxChanged();
            } catch  { }
        }


        #region from old CustomGrid
        /// <summary>
        /// Only rows with exactly 10 cells reach the presenter; other rows, and any exception such
        /// as a sender that is not a cell in a DataRow, are ignored.
        /// </summary>
        private void cell_MouseDown(object sender, MouseEventArgs e) {
            try {
                var cell = sender as Cell;
                var row = cell.ParentRow as DataRow;
                if (row.Cells.Count != 10) {
                    return;
                }
                m_presenter.CellMouseDown(row);
            } catch { }
        }
        /// <summary>
        /// The header row's identity is passed as its ToString(); exceptions from the presenter are
        /// swallowed.
        /// </summary>
        private void customGrid1_HeaderRowSelectedEvent(object sender, EventArgs e) {
            try {
                m_presenter.OnHeaderRowMouseDown(sender.ToString());
            } catch { }
        }

        /// <summary>
        /// These three handlers have no try block, so presenter exceptions propagate to the grid's
        /// event caller.
        /// </summary>
        private void customGrid1_AddAllCurvesToChart(object sender, EventArgs e) {
            m_presenter.AddAllCurvesToChart(sender.ToString());
        }
        private void customGrid1_RemoveAllCurvesFromChart(object sender, EventArgs e) {
            m_presenter.RemoveAllTrendCurvesFromChart(sender.ToString());
        }
        private void customGrid1_DeleteTrendEvent(object sender, EventArgs e) {
            m_presenter.DeleteTrend(sender.ToString());
        }
        #endregion
        #region from Trend Chart (original)
        
        /// <summary>
        /// Ignored while the presenter's worker is busy. A right-button press switches to the hand
        /// cursor and records the press and its position in the presenter.
        /// </summary>
        private void userChartControl_MouseDown(object sender, MouseEventArgs e) {
            if (this.m_presenter.CheckWorkerBusy()) {
                return;
            }
            if (e.Button == MouseButtons.Right) {
                this.userChartControl.Cursor = Cursors.Hand;
                this.m_presenter.ChartMouseRightButtonPressed = true;
                this.m_presenter.RightClickPosition = e.Location;
            }
        }
        /// <summary>
        /// if right button is released the instance variable is updated
        /// </summary>
        private void userChartControl_MouseUp(object sender, MouseEventArgs e) {
            // Not gated by the busy check, so the pressed flag and cursor are always reset when
            // the right button is released.
            if (e.Button == MouseButtons.Right) {
                this.m_presenter.ChartMouseRightButtonPressed = false;
                this.userChartControl.Cursor = Cursors.Default; //when right button released, change the cursor effect 
            }
        }
    /// <summary>
    /// when the mouse hovers over a trendline of the chart it displays the correspon
    /// ding description in a messagebox
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
        private void userChartControl_MouseMove(object sender, MouseEventArgs e) {
            // Hover handling is skipped while the worker is busy or while this control's cursor is
            // the wait cursor.
            if (this.m_presenter.CheckWorkerBusy()) {
                return;
            }
            if (this.Cursor == Cursors.WaitCursor) {
                return;
            }
            this.m_presenter.OnMouseMove(e.Location);
        }

        /// <summary>
        /// Starts the playing of a trend
        /// </summary>
        private void playButton_Click(object sender, EventArgs e) {
            this.m_presenter.Play(PlayType.Forward);
        }
       /// <summary>
       /// instantly stop the playing
       /// </summary>
        private void stopButton_Click(object sender, EventArgs e) {
            m_presenter.Pause();
        }
        /// <summary>
        /// Starts the playing of a trend
        /// </summary>
        private void playBackwardButton_Click(object sender, EventArgs e) {
            m_presenter.Play(PlayType.Backward);
        }

        /// <summary>
        /// Enter commits a typed page size through the presenter; picking from the list goes
        /// through the SelectedIndexChanged handler instead.
        /// </summary>
        private void cbSamplePageSize_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Enter) {
                m_presenter.PageSizeEnterPressed();
            }
        }
        /// <summary>
        /// changes axix page size if valid size is given
        /// </summary>
        private void cbSamplePageSize_SelectedIndexChanged_1(object sender, EventArgs e) {
            // The selected item is a string such as "50", converted to 50.0 and used as the X
            // ruler's page size. The presenter redraws unless a trend is being loaded.
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).Ruler.PageSize = Convert.ToDouble(this.cbSamplePageSize.SelectedItem);
            if (!_onLoad) {
                m_presenter.DrawCurvesAfterPageSizeChanged();
            }
        }

        /// <summary>
        /// Enter asks the presenter to jump to the page typed in the current-page box.
        /// </summary>
        private void tbCurrentPage_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyData == Keys.Enter) {
                m_presenter.CurrentPageEnterPressed();
            }
        }

        /// <summary>
        /// Displays the next results in the User Interface 
        /// </summary>
        private void moveNextButton_Click(object sender, EventArgs e) {
            m_presenter.MovePage(MoveType.Next);
        }

        private void moveLastButton_Click(object sender, EventArgs e) {
            m_presenter.MovePage(MoveType.Last);
        }
        /// <summary>
        /// Displays the prevoius results in the User Interface 
        /// </summary>
        private void movePreviousButton_Click(object sender, EventArgs e) {
            m_presenter.MovePage(MoveType.Previous);
        }

        private void moveFirstButton_Click(object sender, EventArgs e) {
            m_presenter.MovePage(MoveType.First);
        }

        /// <summary>
        /// A cancelled dialog returns an empty path, which is ignored.
        /// </summary>
        private void addTrendButton_Click(object sender, EventArgs e) {
            string filePath = _getFileFromUser();
            if (!string.IsNullOrEmpty(filePath)) {
                m_presenter.AddTrend(filePath);
            }
        }
        /// <summary>
        /// configures the legend. If its already visible it will be hidden, else show
        /// </summary>
        private void legendButton_Click(object sender, EventArgs e) {
            // Toggles the first legend between visible and hidden; any other mode becomes visible.
            Legend legend = this.userChartControl.Legends[0];
            if (legend.Mode == LegendMode.Visible) {
                legend.Mode = LegendMode.Hidden;
            } else {
                legend.Mode = LegendMode.Visible;
            }
            this.RefreshChart();
        }
        private void clearChartButton_Click(object sender, EventArgs e) {
            this.m_presenter.ClearAllCurves();
        }

        private void increasePageSizeButton_Click(object sender, EventArgs e) {
            this.m_presenter.IncreasePageSize();
        }

        private void decreasePageSizeButton_Click(object sender, EventArgs e) {
            this.m_presenter.DecreasePageSize();
        }

        private void showDataLabes_Click(object sender, EventArgs e) {
            _updateDataLabels((ToolStripMenuItem)sender);
        }

        /// <summary>
        /// Re-running _configureChart resets the label mode to AllPoints and toggles it, so labels
        /// end hidden whatever they were before. mnuBtnResetAxes_Click instead keeps the previous
        /// mode.
        /// </summary>
        private void resetAxisButton_Click(object sender, EventArgs e) {
            this._configureChart();
            this.RefreshChart();
        }

        private void addTrendIcon_Click(object sender, EventArgs e) {
            string filePath = _getFileFromUser();
            if (!string.IsNullOrEmpty(filePath)) {
                m_presenter.AddTrend(filePath);
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// close the main form
        /// </summary>
        private void exitButton_Click(object sender, EventArgs e) {
            // Closes the hosting form, not just this control.
            this.ParentForm.Close();
        }

        private void CustomChartControl_Load(object sender, EventArgs e) {

        }

        /// <summary>
        /// Left and Right click Previous and Next only when those buttons are enabled, so the
        /// keyboard obeys the same limits UpdateNavigateButtons sets.
        /// </summary>
        private void toolStrip2_KeyUp(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.Left:
                    if (movePreviousButton.Enabled) {
                        movePreviousButton.PerformClick();
                    }
                    break;
                case Keys.Right:
                    if (moveNextButton.Enabled ) {
                        moveNextButton.PerformClick();
                    }
                    break;
            }
        }

        private void userChartControl_KeyUp(object sender, KeyEventArgs e) {
            // Key-ups on the chart reuse the toolbar handler, so arrow-key paging works while the
            // chart has focus.
            toolStrip2_KeyUp(sender, e);
        }

        /// <summary>
        /// Keeps toolBtnTimeOnly and toolBtnDateTime mutually exclusive and sets the X axis to show
        /// time of day only.
        /// </summary>
        private void toolBtnTimeOnly_Click(object sender, EventArgs e) {
            toolBtnTimeOnly.Checked = true;
            toolBtnDateTime.Checked = false;
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "HH:mm:ss";
            userChartControl.Refresh();
        }

        private void toolBtnDateTime_Click(object sender, EventArgs e) {
            toolBtnTimeOnly.Checked = false;
            toolBtnDateTime.Checked = true;
            // Full date and time on X ticks, day first.
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            userChartControl.Refresh();
        }

        private void chartToolbarControl1_Click(object sender, EventArgs e) {
            // Any click on the chart toolbar stores the current chart view in Settings and saves
            // it, so rotations and zooms done through the toolbar persist.
            Settings.Default.ChartView = this.userChartControl.Charts[0].View;
            Settings.Default.Save();
        }

        private void mnuBtnDateTime_Click(object sender, EventArgs e) {
            // These check marks belong to the View drop-down items on toolStrip4, whichever menu
            // raised the click.
            toolBtnTimeOnlyFomat.Checked = false;
            toolBtnDateTimeFormat.Checked = true;
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "dd/MM/yyyy HH:mm:ss";
            userChartControl.Refresh();
        }

        private void mnuBtnTimeOnly_Click(object sender, EventArgs e) {
            // Also reached from _configureChart, so each configure returns the X format to time
            // only.
            toolBtnTimeOnlyFomat.Checked = true;
            toolBtnDateTimeFormat.Checked = false;
            this.userChartControl.Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "HH:mm:ss";
            userChartControl.Refresh();
        }

  
        /// <summary>
        /// Toggles the first legend and sets the check of the clicked menu item; sender must be a
        /// ToolStripMenuItem.
        /// </summary>
        private void mnuBtnShowLegend_Click(object sender, EventArgs e) {
            Legend legend = this.userChartControl.Legends[0];
            bool showLegend = false;
            if (legend.Mode == LegendMode.Visible) {
                legend.Mode = LegendMode.Hidden;
            } else {
                legend.Mode = LegendMode.Visible;
                showLegend = true;
            }
            ((ToolStripMenuItem)sender).Checked = showLegend;
            this.RefreshChart();
        }

        private void mnuBtnShowDataLabels_Click(object sender, EventArgs e) {
            _updateDataLabels((ToolStripMenuItem)sender);
        }

        private void mnuBtnResetAxes_Click(object sender, EventArgs e) {
            // The label mode is saved around _configureChart, which would otherwise hide labels.
            // The view is reset to defaults and saved, and the restored mode is reapplied to each
            // series.
            DataLabelsMode dataLabelsMode = this.m_dataLabelMode;
            this._configureChart();
            this.m_dataLabelMode = dataLabelsMode;
            prvResetChartView();
            foreach (LineSeries series in userChartControl.Charts[0].Series) {
                ((Series)series).DataLabels.Mode = m_dataLabelMode;
            }
            this.RefreshChart();
         
        }

        private void toolBtnDesignChartMenues_Click(object sender, EventArgs e) {
            OnEditButtons(sender, e);
        }

        /// <summary>
        /// Shows the toolbar configuration dialog seeded with the current buttons. On OK the new
        /// set is applied first, then read back through prvCreateCtrlButtonsArray and saved, so the
        /// stored list matches what is shown. Cancel changes nothing.
        /// </summary>
        public void OnEditButtons(object sender, EventArgs e) {
            chartToolbarControl1.SuspendLayout();
            ChartToolbarControl pChartCtrl = chartToolbarControl1;
            using (frmChartToolbarConfig frmConfig = new frmChartToolbarConfig()) {
                frmConfig.ButtonConfig = chartToolbarControl1.ButtonsConfig;
                if (frmConfig.ShowDialog() == DialogResult.OK) {
                    System.Windows.Forms.Application.DoEvents();
                    pChartCtrl.ButtonsConfig = frmConfig.ButtonConfig;
                    Settings.Default.ChartCtrlButtons = prvCreateCtrlButtonsArray();
                    Settings.Default.Save();
                }
            }
            chartToolbarControl1.ResumeLayout();
        }

        /// <summary>
        /// Copies each configured button into a new ArrayList, in toolbar order.
        /// </summary>
        private ArrayList prvCreateCtrlButtonsArray() {
            ArrayList pArrayList = new ArrayList();
            foreach (ChartToolbarButtons btn in chartToolbarControl1.ButtonsConfig) {
                pArrayList.Add(btn);
            }
            return pArrayList;
        }

        /// <summary>
        /// Double-clicking re-creates the zoom tool; _addDataZoomTool clears the old one first.
        /// </summary>
        private void userChartControl_DoubleClick(object sender, EventArgs e) {
            _addDataZoomTool();
        }

        #region Members
        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button ZoomInFillEffectButton;
        private System.Windows.Forms.Button ZoomOutFillEffectButton;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private ChartControl userChartControl;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip toolStrip2;
        private ToolStripButton moveFirstButton;
        private ToolStripButton movePreviousButton;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripButton moveNextButton;
        private ToolStripButton moveLastButton;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox cbSamplePageSize;
        private ToolStripLabel toolStripLabel3;
        private ToolStripTextBox tbCurrentPage;
        private ToolStripLabel tbTotalPages;
        private SplitContainer splitContainer1;
        private Panel panel1;
        private ToolStrip toolStrip1;
        private ToolStripButton clearChartButton;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton showDataLabes;
        private ToolStripButton legendButton;
        private ToolStripButton resetAxisButton;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStrip toolStrip4;
        private ToolStripButton playButton;
        private ToolStripButton stopButton;
        private ToolStripButton playBackwardButton;
        private ToolStripComboBox stepComboBox;
        private ToolStripLabel toolLblStepP1;
        private ToolStripLabel toolLblPlayStepP2;
        private ToolStripButton decreasePageSizeButton;
        private ToolStripButton increasePageSizeButton;
        /// <summary>
        /// Grid below the chart; its row events and the GridControl property both go through it.
        /// </summary>
        CustomGrid customGrid1;
        private ToolStripButton addTrendIcon;
        private ToolStripButton toolBtnExportTrendToExcel;
        private ToolStripDropDownButton toolStripDropDownButton1;
        private ToolStripMenuItem toolBtnDateTime;
        private ToolStripMenuItem toolBtnTimeOnly;
        private ToolStripSplitButton toolDropView;
        private ToolStripMenuItem mnuBtnShowLegend;
        private ToolStripMenuItem mnuBtnShowDataLabels;
        private ToolStripMenuItem mnuBtnResetAxes;
        private ToolStripMenuItem xAxiToolStripMenuItem;
        private ToolStripMenuItem mnuBtnTimeOnly;
        private ToolStripMenuItem mnuBtnDateTime;
        /// <summary>
        /// Internal so other classes in the assembly can reach the chart toolbar.
        /// </summary>
        internal ChartToolbarControl chartToolbarControl1;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSplitButton toolStripDropDownMenu;
        private ToolStripMenuItem toolBtnShowLegend;
        private ToolStripMenuItem toolBtnShowLabels;
        private ToolStripMenuItem toolBtnResetAxes;
        private ToolStripMenuItem toolBtnXformat;
        private ToolStripMenuItem toolBtnTimeOnlyFomat;
        private ToolStripMenuItem toolBtnDateTimeFormat;
        private ToolStripButton toolBtnDesignChartMenues;

      
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            // Managed components are disposed only on an explicit Dispose; the base class releases
            // the control itself in both cases.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomChartControl));
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.userChartControl = new Xceed.Chart.ChartControl();
            this.ZoomInFillEffectButton = new System.Windows.Forms.Button();
            this.ZoomOutFillEffectButton = new System.Windows.Forms.Button();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.playBackwardButton = new System.Windows.Forms.ToolStripButton();
            this.stopButton = new System.Windows.Forms.ToolStripButton();
            this.playButton = new System.Windows.Forms.ToolStripButton();
            this.toolLblStepP1 = new System.Windows.Forms.ToolStripLabel();
            this.stepComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolLblPlayStepP2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownMenu = new System.Windows.Forms.ToolStripSplitButton();
            this.toolBtnShowLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnShowLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnResetAxes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnXformat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnTimeOnlyFomat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnDateTimeFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnDesignChartMenues = new System.Windows.Forms.ToolStripButton();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.movePreviousButton = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.moveFirstButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tbCurrentPage = new System.Windows.Forms.ToolStripTextBox();
            this.tbTotalPages = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.moveNextButton = new System.Windows.Forms.ToolStripButton();
            this.moveLastButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.decreasePageSizeButton = new System.Windows.Forms.ToolStripButton();
            this.cbSamplePageSize = new System.Windows.Forms.ToolStripComboBox();
            this.increasePageSizeButton = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.clearChartButton = new System.Windows.Forms.ToolStripButton();
            this.toolDropView = new System.Windows.Forms.ToolStripSplitButton();
            this.mnuBtnShowLegend = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBtnShowDataLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBtnResetAxes = new System.Windows.Forms.ToolStripMenuItem();
            this.xAxiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBtnTimeOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuBtnDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.addTrendIcon = new System.Windows.Forms.ToolStripButton();
            this.toolBtnExportTrendToExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.legendButton = new System.Windows.Forms.ToolStripButton();
            this.showDataLabes = new System.Windows.Forms.ToolStripButton();
            this.resetAxisButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolBtnDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBtnTimeOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.chartToolbarControl1 = new Xceed.Chart.ChartToolbarControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.customGrid1 = new Evteria.TrendChart.CustomGrid();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(165, 22);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            // 
            // userChartControl
            // 
            this.userChartControl.AllowDrop = true;
            this.userChartControl.BackColor = System.Drawing.SystemColors.Control;
            this.userChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("userChartControl.Background")));
            this.userChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("userChartControl.Charts")));
            this.userChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("userChartControl.InteractivityOperations")));
            this.userChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("userChartControl.Labels")));
            this.userChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("userChartControl.Legends")));
            this.userChartControl.Location = new System.Drawing.Point(0, 0);
            this.userChartControl.Name = "userChartControl";
            this.userChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("userChartControl.Settings")));
            this.userChartControl.Size = new System.Drawing.Size(1280, 592);
            this.userChartControl.TabIndex = 44;
            this.userChartControl.Text = "chartControl1";
            this.userChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("userChartControl.Watermarks")));
            this.userChartControl.DoubleClick += new System.EventHandler(this.userChartControl_DoubleClick);
            this.userChartControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.userChartControl_MouseMove);
            this.userChartControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.userChartControl_KeyUp);
            this.userChartControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.userChartControl_MouseDown);
            this.userChartControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.userChartControl_MouseUp);
            // 
            // ZoomInFillEffectButton
            // 
            this.ZoomInFillEffectButton.Location = new System.Drawing.Point(8, 248);
            this.ZoomInFillEffectButton.Name = "ZoomInFillEffectButton";
            this.ZoomInFillEffectButton.Size = new System.Drawing.Size(160, 23);
            this.ZoomInFillEffectButton.TabIndex = 24;
            this.ZoomInFillEffectButton.Text = "Zoom In Fill Effect...";
            // 
            // ZoomOutFillEffectButton
            // 
            this.ZoomOutFillEffectButton.Location = new System.Drawing.Point(8, 280);
            this.ZoomOutFillEffectButton.Name = "ZoomOutFillEffectButton";
            this.ZoomOutFillEffectButton.Size = new System.Drawing.Size(160, 23);
            this.ZoomOutFillEffectButton.TabIndex = 25;
            this.ZoomOutFillEffectButton.Text = "Zoom Out Fill Effect...";
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.BottomToolStripPanel
            // 
            this.toolStripContainer1.BottomToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.userChartControl);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1280, 592);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            // 
            // toolStripContainer1.RightToolStripPanel
            // 
            this.toolStripContainer1.RightToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainer1.Size = new System.Drawing.Size(1280, 617);
            this.toolStripContainer1.TabIndex = 46;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip4);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip2);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip4
            // 
            this.toolStrip4.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playBackwardButton,
            this.stopButton,
            this.playButton,
            this.toolLblStepP1,
            this.stepComboBox,
            this.toolLblPlayStepP2,
            this.toolStripSeparator5,
            this.toolStripDropDownMenu,
            this.toolBtnDesignChartMenues});
            this.toolStrip4.Location = new System.Drawing.Point(4, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(348, 25);
            this.toolStrip4.TabIndex = 2;
            // 
            // playBackwardButton
            // 
            this.playBackwardButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.playBackwardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.playBackwardButton.Image = ((System.Drawing.Image)(resources.GetObject("playBackwardButton.Image")));
            this.playBackwardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.playBackwardButton.Name = "playBackwardButton";
            this.playBackwardButton.Size = new System.Drawing.Size(23, 22);
            this.playBackwardButton.Text = "Play Backward";
            this.playBackwardButton.Click += new System.EventHandler(this.playBackwardButton_Click);
            // 
            // stopButton
            // 
            this.stopButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.stopButton.Image = ((System.Drawing.Image)(resources.GetObject("stopButton.Image")));
            this.stopButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(23, 22);
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
            // 
            // playButton
            // 
            this.playButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.playButton.Image = ((System.Drawing.Image)(resources.GetObject("playButton.Image")));
            this.playButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.playButton.Name = "playButton";
            this.playButton.Size = new System.Drawing.Size(23, 22);
            this.playButton.Text = "Play Forward";
            this.playButton.Click += new System.EventHandler(this.playButton_Click);
            // 
            // toolLblStepP1
            // 
            this.toolLblStepP1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolLblStepP1.Name = "toolLblStepP1";
            this.toolLblStepP1.Size = new System.Drawing.Size(29, 22);
            this.toolLblStepP1.Text = "Step";
            // 
            // stepComboBox
            // 
            this.stepComboBox.AutoCompleteCustomSource.AddRange(new string[] {
            "10%",
            "20%",
            "30%",
            "40%",
            "50%",
            "60%",
            "70%",
            "80%",
            "90%",
            "100%"});
            this.stepComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stepComboBox.Items.AddRange(new object[] {
            "10%",
            "20%",
            "30%",
            "40%",
            "50%",
            "60%",
            "70%",
            "80%",
            "90%",
            "100%"});
            this.stepComboBox.Name = "stepComboBox";
            this.stepComboBox.Size = new System.Drawing.Size(75, 25);
            // 
            // toolLblPlayStepP2
            // 
            this.toolLblPlayStepP2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolLblPlayStepP2.Name = "toolLblPlayStepP2";
            this.toolLblPlayStepP2.Size = new System.Drawing.Size(96, 22);
            this.toolLblPlayStepP2.Text = "of samples in page";
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripDropDownMenu
            // 
            this.toolStripDropDownMenu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripDropDownMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnShowLegend,
            this.toolBtnShowLabels,
            this.toolBtnResetAxes,
            this.toolBtnXformat});
            this.toolStripDropDownMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownMenu.Name = "toolStripDropDownMenu";
            this.toolStripDropDownMenu.Size = new System.Drawing.Size(45, 22);
            this.toolStripDropDownMenu.Text = "View";
            // 
            // toolBtnShowLegend
            // 
            this.toolBtnShowLegend.Checked = true;
            this.toolBtnShowLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBtnShowLegend.Name = "toolBtnShowLegend";
            this.toolBtnShowLegend.Size = new System.Drawing.Size(159, 22);
            this.toolBtnShowLegend.Text = "Show Legend";
            this.toolBtnShowLegend.Click += new System.EventHandler(this.mnuBtnShowLegend_Click);
            // 
            // toolBtnShowLabels
            // 
            this.toolBtnShowLabels.Name = "toolBtnShowLabels";
            this.toolBtnShowLabels.Size = new System.Drawing.Size(159, 22);
            this.toolBtnShowLabels.Text = "Show Data Labels";
            this.toolBtnShowLabels.Click += new System.EventHandler(this.mnuBtnShowDataLabels_Click);
            // 
            // toolBtnResetAxes
            // 
            this.toolBtnResetAxes.Name = "toolBtnResetAxes";
            this.toolBtnResetAxes.Size = new System.Drawing.Size(159, 22);
            this.toolBtnResetAxes.Text = "Reset Axes";
            this.toolBtnResetAxes.Click += new System.EventHandler(this.mnuBtnResetAxes_Click);
            // 
            // toolBtnXformat
            // 
            this.toolBtnXformat.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnTimeOnlyFomat,
            this.toolBtnDateTimeFormat});
            this.toolBtnXformat.Name = "toolBtnXformat";
            this.toolBtnXformat.Size = new System.Drawing.Size(159, 22);
            this.toolBtnXformat.Text = "X axis fromat";
            // 
            // toolBtnTimeOnlyFomat
            // 
            this.toolBtnTimeOnlyFomat.Checked = true;
            this.toolBtnTimeOnlyFomat.CheckOnClick = true;
            this.toolBtnTimeOnlyFomat.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBtnTimeOnlyFomat.Name = "toolBtnTimeOnlyFomat";
            this.toolBtnTimeOnlyFomat.Size = new System.Drawing.Size(122, 22);
            this.toolBtnTimeOnlyFomat.Text = "Time only";
            this.toolBtnTimeOnlyFomat.Click += new System.EventHandler(this.mnuBtnTimeOnly_Click);
            // 
            // toolBtnDateTimeFormat
            // 
            this.toolBtnDateTimeFormat.CheckOnClick = true;
            this.toolBtnDateTimeFormat.Name = "toolBtnDateTimeFormat";
            this.toolBtnDateTimeFormat.Size = new System.Drawing.Size(122, 22);
            this.toolBtnDateTimeFormat.Text = "Date Time";
            this.toolBtnDateTimeFormat.Click += new System.EventHandler(this.mnuBtnDateTime_Click);
            // 
            // toolBtnDesignChartMenues
            // 
            this.toolBtnDesignChartMenues.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnDesignChartMenues.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnDesignChartMenues.Image")));
            this.toolBtnDesignChartMenues.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnDesignChartMenues.Name = "toolBtnDesignChartMenues";
            this.toolBtnDesignChartMenues.Size = new System.Drawing.Size(23, 22);
            this.toolBtnDesignChartMenues.ToolTipText = "Configure Chart Tools";
            this.toolBtnDesignChartMenues.Click += new System.EventHandler(this.toolBtnDesignChartMenues_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moveFirstButton,
            this.movePreviousButton,
            this.bindingNavigatorSeparator,
            this.toolStripLabel3,
            this.tbCurrentPage,
            this.tbTotalPages,
            this.bindingNavigatorSeparator1,
            this.moveNextButton,
            this.moveLastButton,
            this.toolStripSeparator4,
            this.toolStripLabel2,
            this.decreasePageSizeButton,
            this.cbSamplePageSize,
            this.increasePageSizeButton});
            this.toolStrip2.Location = new System.Drawing.Point(352, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(470, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.KeyUp += new System.Windows.Forms.KeyEventHandler(this.toolStrip2_KeyUp);
            // 
            // movePreviousButton
            // 
            this.movePreviousButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.movePreviousButton.Enabled = false;
            this.movePreviousButton.Image = ((System.Drawing.Image)(resources.GetObject("movePreviousButton.Image")));
            this.movePreviousButton.Name = "movePreviousButton";
            this.movePreviousButton.RightToLeftAutoMirrorImage = true;
            this.movePreviousButton.Size = new System.Drawing.Size(23, 22);
            this.movePreviousButton.ToolTipText = "Previous Page";
            this.movePreviousButton.Click += new System.EventHandler(this.movePreviousButton_Click);
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // moveFirstButton
            // 
            this.moveFirstButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveFirstButton.Enabled = false;
            this.moveFirstButton.Image = ((System.Drawing.Image)(resources.GetObject("moveFirstButton.Image")));
            this.moveFirstButton.Name = "moveFirstButton";
            this.moveFirstButton.RightToLeftAutoMirrorImage = true;
            this.moveFirstButton.Size = new System.Drawing.Size(23, 22);
            this.moveFirstButton.ToolTipText = "Go To First Page";
            this.moveFirstButton.Click += new System.EventHandler(this.moveFirstButton_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(31, 22);
            this.toolStripLabel3.Text = "Page";
            // 
            // tbCurrentPage
            // 
            this.tbCurrentPage.AccessibleName = "Position";
            this.tbCurrentPage.AutoSize = false;
            this.tbCurrentPage.MaxLength = 12;
            this.tbCurrentPage.Name = "tbCurrentPage";
            this.tbCurrentPage.Size = new System.Drawing.Size(50, 21);
            this.tbCurrentPage.Text = "0";
            this.tbCurrentPage.ToolTipText = "Current Page";
            this.tbCurrentPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbCurrentPage_KeyDown);
            // 
            // tbTotalPages
            // 
            this.tbTotalPages.Name = "tbTotalPages";
            this.tbTotalPages.Size = new System.Drawing.Size(36, 22);
            this.tbTotalPages.Text = "of {0}";
            this.tbTotalPages.ToolTipText = "Total number of Pages";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // moveNextButton
            // 
            this.moveNextButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveNextButton.Enabled = false;
            this.moveNextButton.Image = ((System.Drawing.Image)(resources.GetObject("moveNextButton.Image")));
            this.moveNextButton.Name = "moveNextButton";
            this.moveNextButton.RightToLeftAutoMirrorImage = true;
            this.moveNextButton.Size = new System.Drawing.Size(23, 22);
            this.moveNextButton.ToolTipText = "Go To Next";
            this.moveNextButton.Click += new System.EventHandler(this.moveNextButton_Click);
            // 
            // moveLastButton
            // 
            this.moveLastButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.moveLastButton.Enabled = false;
            this.moveLastButton.Image = ((System.Drawing.Image)(resources.GetObject("moveLastButton.Image")));
            this.moveLastButton.Name = "moveLastButton";
            this.moveLastButton.RightToLeftAutoMirrorImage = true;
            this.moveLastButton.Size = new System.Drawing.Size(23, 22);
            this.moveLastButton.ToolTipText = "Go To Last Page";
            this.moveLastButton.Click += new System.EventHandler(this.moveLastButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(84, 22);
            this.toolStripLabel2.Text = "Samples in page";
            // 
            // decreasePageSizeButton
            // 
            this.decreasePageSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.decreasePageSizeButton.Image = ((System.Drawing.Image)(resources.GetObject("decreasePageSizeButton.Image")));
            this.decreasePageSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.decreasePageSizeButton.Name = "decreasePageSizeButton";
            this.decreasePageSizeButton.Size = new System.Drawing.Size(23, 22);
            this.decreasePageSizeButton.ToolTipText = "Decrement";
            this.decreasePageSizeButton.Click += new System.EventHandler(this.decreasePageSizeButton_Click);
            // 
            // cbSamplePageSize
            // 
            this.cbSamplePageSize.DropDownWidth = 75;
            this.cbSamplePageSize.Items.AddRange(new object[] {
            "5",
            "10",
            "50",
            "100",
            "250",
            "500"});
            this.cbSamplePageSize.Name = "cbSamplePageSize";
            this.cbSamplePageSize.Size = new System.Drawing.Size(75, 25);
            this.cbSamplePageSize.Text = "10";
            this.cbSamplePageSize.SelectedIndexChanged += new System.EventHandler(this.cbSamplePageSize_SelectedIndexChanged_1);
            this.cbSamplePageSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbSamplePageSize_KeyDown);
            // 
            // increasePageSizeButton
            // 
            this.increasePageSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.increasePageSizeButton.Image = ((System.Drawing.Image)(resources.GetObject("increasePageSizeButton.Image")));
            this.increasePageSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.increasePageSizeButton.Name = "increasePageSizeButton";
            this.increasePageSizeButton.Size = new System.Drawing.Size(23, 22);
            this.increasePageSizeButton.ToolTipText = "Increment";
            this.increasePageSizeButton.Click += new System.EventHandler(this.increasePageSizeButton_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearChartButton,
            this.toolDropView,
            this.addTrendIcon,
            this.toolBtnExportTrendToExcel,
            this.toolStripSeparator2,
            this.legendButton,
            this.showDataLabes,
            this.resetAxisButton,
            this.toolStripSeparator3,
            this.toolStripDropDownButton1});
            this.toolStrip1.Location = new System.Drawing.Point(735, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(48, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Visible = false;
            // 
            // clearChartButton
            // 
            this.clearChartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.clearChartButton.Image = ((System.Drawing.Image)(resources.GetObject("clearChartButton.Image")));
            this.clearChartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.clearChartButton.Name = "clearChartButton";
            this.clearChartButton.Size = new System.Drawing.Size(23, 22);
            this.clearChartButton.Text = "Clear Chart";
            this.clearChartButton.Visible = false;
            this.clearChartButton.Click += new System.EventHandler(this.clearChartButton_Click);
            // 
            // toolDropView
            // 
            this.toolDropView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolDropView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBtnShowLegend,
            this.mnuBtnShowDataLabels,
            this.mnuBtnResetAxes,
            this.xAxiToolStripMenuItem});
            this.toolDropView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDropView.Name = "toolDropView";
            this.toolDropView.Size = new System.Drawing.Size(45, 22);
            this.toolDropView.Text = "View";
            // 
            // mnuBtnShowLegend
            // 
            this.mnuBtnShowLegend.Checked = true;
            this.mnuBtnShowLegend.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuBtnShowLegend.Name = "mnuBtnShowLegend";
            this.mnuBtnShowLegend.Size = new System.Drawing.Size(159, 22);
            this.mnuBtnShowLegend.Text = "Show Legend";
            this.mnuBtnShowLegend.Click += new System.EventHandler(this.mnuBtnShowLegend_Click);
            // 
            // mnuBtnShowDataLabels
            // 
            this.mnuBtnShowDataLabels.Name = "mnuBtnShowDataLabels";
            this.mnuBtnShowDataLabels.Size = new System.Drawing.Size(159, 22);
            this.mnuBtnShowDataLabels.Text = "Show Data Labels";
            this.mnuBtnShowDataLabels.Click += new System.EventHandler(this.mnuBtnShowDataLabels_Click);
            // 
            // mnuBtnResetAxes
            // 
            this.mnuBtnResetAxes.Name = "mnuBtnResetAxes";
            this.mnuBtnResetAxes.Size = new System.Drawing.Size(159, 22);
            this.mnuBtnResetAxes.Text = "Reset Axes";
            this.mnuBtnResetAxes.Click += new System.EventHandler(this.mnuBtnResetAxes_Click);
            // 
            // xAxiToolStripMenuItem
            // 
            this.xAxiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuBtnTimeOnly,
            this.mnuBtnDateTime});
            this.xAxiToolStripMenuItem.Name = "xAxiToolStripMenuItem";
            this.xAxiToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.xAxiToolStripMenuItem.Text = "X axis fromat";
            // 
            // mnuBtnTimeOnly
            // 
            this.mnuBtnTimeOnly.Checked = true;
            this.mnuBtnTimeOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuBtnTimeOnly.Name = "mnuBtnTimeOnly";
            this.mnuBtnTimeOnly.Size = new System.Drawing.Size(122, 22);
            this.mnuBtnTimeOnly.Text = "Time only";
            this.mnuBtnTimeOnly.Click += new System.EventHandler(this.mnuBtnTimeOnly_Click);
            // 
            // mnuBtnDateTime
            // 
            this.mnuBtnDateTime.Name = "mnuBtnDateTime";
            this.mnuBtnDateTime.Size = new System.Drawing.Size(122, 22);
            this.mnuBtnDateTime.Text = "Date Time";
            this.mnuBtnDateTime.Click += new System.EventHandler(this.mnuBtnDateTime_Click);
            // 
            // addTrendIcon
            // 
            this.addTrendIcon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.addTrendIcon.Image = ((System.Drawing.Image)(resources.GetObject("addTrendIcon.Image")));
            this.addTrendIcon.ImageTransparentColor = System.Drawing.Color.White;
            this.addTrendIcon.Name = "addTrendIcon";
            this.addTrendIcon.Size = new System.Drawing.Size(23, 22);
            this.addTrendIcon.ToolTipText = "Open converted file";
            this.addTrendIcon.Visible = false;
            this.addTrendIcon.Click += new System.EventHandler(this.addTrendIcon_Click);
            // 
            // toolBtnExportTrendToExcel
            // 
            this.toolBtnExportTrendToExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBtnExportTrendToExcel.Image = ((System.Drawing.Image)(resources.GetObject("toolBtnExportTrendToExcel.Image")));
            this.toolBtnExportTrendToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBtnExportTrendToExcel.Name = "toolBtnExportTrendToExcel";
            this.toolBtnExportTrendToExcel.Size = new System.Drawing.Size(23, 22);
            this.toolBtnExportTrendToExcel.ToolTipText = "Export current Trend to Excel";
            this.toolBtnExportTrendToExcel.Visible = false;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator2.Visible = false;
            // 
            // legendButton
            // 
            this.legendButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.legendButton.Image = ((System.Drawing.Image)(resources.GetObject("legendButton.Image")));
            this.legendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.legendButton.Name = "legendButton";
            this.legendButton.Size = new System.Drawing.Size(23, 22);
            this.legendButton.Text = "Show Hide Legend";
            this.legendButton.Visible = false;
            this.legendButton.Click += new System.EventHandler(this.legendButton_Click);
            // 
            // showDataLabes
            // 
            this.showDataLabes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showDataLabes.Image = ((System.Drawing.Image)(resources.GetObject("showDataLabes.Image")));
            this.showDataLabes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showDataLabes.Name = "showDataLabes";
            this.showDataLabes.Size = new System.Drawing.Size(23, 22);
            this.showDataLabes.Text = "Show / Hide Data Labels";
            this.showDataLabes.Visible = false;
            this.showDataLabes.Click += new System.EventHandler(this.showDataLabes_Click);
            // 
            // resetAxisButton
            // 
            this.resetAxisButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.resetAxisButton.Image = ((System.Drawing.Image)(resources.GetObject("resetAxisButton.Image")));
            this.resetAxisButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.resetAxisButton.Name = "resetAxisButton";
            this.resetAxisButton.Size = new System.Drawing.Size(23, 22);
            this.resetAxisButton.Text = "Reset Axis To Default";
            this.resetAxisButton.Visible = false;
            this.resetAxisButton.Click += new System.EventHandler(this.resetAxisButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator3.Visible = false;
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBtnDateTime,
            this.toolBtnTimeOnly});
            this.toolStripDropDownButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButton1.Image")));
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(29, 22);
            this.toolStripDropDownButton1.Text = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Visible = false;
            // 
            // toolBtnDateTime
            // 
            this.toolBtnDateTime.Name = "toolBtnDateTime";
            this.toolBtnDateTime.Size = new System.Drawing.Size(122, 22);
            this.toolBtnDateTime.Text = "Date Time";
            // 
            // toolBtnTimeOnly
            // 
            this.toolBtnTimeOnly.Checked = true;
            this.toolBtnTimeOnly.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolBtnTimeOnly.Name = "toolBtnTimeOnly";
            this.toolBtnTimeOnly.Size = new System.Drawing.Size(122, 22);
            this.toolBtnTimeOnly.Text = "Time Only";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.toolStripContainer1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.customGrid1);
            this.splitContainer1.Size = new System.Drawing.Size(1280, 998);
            this.splitContainer1.SplitterDistance = 617;
            this.splitContainer1.TabIndex = 47;
            // 
            // chartToolbarControl1
            // 
            this.chartToolbarControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(239)))), ((int)(((byte)(236)))), ((int)(((byte)(222)))));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ToggleMaximizePlotArea)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ToggleLegend)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.Print)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ExportImage)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.Separator)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.Rotation)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.Elevation)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ZoomIn)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ZoomOut)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.Separator)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ScrollLeft)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ScrollRight)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.ResetView)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.Separator)));
            this.chartToolbarControl1.ButtonsConfig.Add(((Xceed.Chart.ChartToolbarButtons)(Xceed.Chart.ChartToolbarButtons.MouseCursor)));
            this.chartToolbarControl1.ChartControl = this.userChartControl;
            this.chartToolbarControl1.ChartSizeStep = 5F;
            this.chartToolbarControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.chartToolbarControl1.ElevationStep = 10F;
            this.chartToolbarControl1.Location = new System.Drawing.Point(0, 0);
            this.chartToolbarControl1.Name = "chartToolbarControl1";
            this.chartToolbarControl1.OffsetStep = 5F;
            this.chartToolbarControl1.RotationStep = 10F;
            this.chartToolbarControl1.Size = new System.Drawing.Size(1280, 26);
            this.chartToolbarControl1.TabIndex = 52;
            this.chartToolbarControl1.ZoomStep = 5F;
            this.chartToolbarControl1.Click += new System.EventHandler(this.chartToolbarControl1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1280, 998);
            this.panel1.TabIndex = 53;
            // 
            // customGrid1
            // 
            this.customGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.customGrid1.Location = new System.Drawing.Point(0, 0);
            this.customGrid1.Name = "customGrid1";
            this.customGrid1.Size = new System.Drawing.Size(1280, 377);
            this.customGrid1.TabIndex = 0;
            // 
            // CustomChartControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.chartToolbarControl1);
            this.Name = "CustomChartControl";
            this.Size = new System.Drawing.Size(1280, 1024);
            this.Load += new System.EventHandler(this.CustomChartControl_Load);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
#endregion
        #endregion
    }
}
