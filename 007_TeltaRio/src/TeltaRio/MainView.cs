/*
 * Hosts the main window of an SD card data tool: a project tree on the left and a right-hand panel
 * that shows one file at a time, either as a table or as a trend chart. Selecting a tree node
 * probes the file, replaces the single view control in pnlNodeView, and then loads the data into
 * it, while the ribbon's print and export tools are switched on or off to match what is shown.
 * Projects are opened or created through the ribbon or the recent-files list, which stays in step
 * with RecentsManager through its update event. Chart toolbar and view settings are written to the
 * application settings whenever a chart may be replaced or the window closes, and the first chart
 * of a later session reads them back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

using VelmeVan;
using BelraRex;
using BelraRex.Objects;
using PelbenorExports;
using LantaBex;
using Evteria.TrendChart;
using Evteria.TrendChart.DAL;
using Evteria.TrendChart.Logic;
using Tools;
using System.Linq;

namespace TeltaRio
{
	public partial class MainView : System.Windows.Forms.Form
	{
       
        /// <summary>
        /// Kind of content in the right panel. Unknown means nothing exportable is shown.
        /// </summary>
        private enum enViewType { eVT_Unknown, eVT_Table , eVT_Chart };

        /// <summary>
        /// The one control hosted in pnlNodeView. Each new view disposes the previous one before
        /// taking its place, and the export, print and loading code cast it according to
        /// _currViewType.
        /// </summary>
        System.Windows.Forms.UserControl _currView;

        /// <summary>
        /// Path of the open project file. It holds the startup argument until a project is opened
        /// or created, and a failed open leaves it unchanged.
        /// </summary>
        private string m_FilePath;

		/// <summary>
		/// Filled only by prvReadPropsFromSettings from the NumberOfRowsInPage setting.
		/// </summary>
		private int _iNumOfRowsInPage;      
        MainView.enViewType _currViewType = MainView.enViewType.eVT_Unknown;

        /// <summary>
        /// Name of the first table in the shown table file, or null when a chart or nothing is
        /// shown. Both table export paths do nothing while it is null.
        /// </summary>
        string tableName;

        /// <summary>
        /// True until the first chart of this form instance is built. Only that chart is
        /// constructed with the saved chart settings.
        /// </summary>
        private bool _firstChartView = true;

        /// <summary>
        /// The import, print and export tools start disabled. openFile and showNewProjectDialog
        /// enable import once a project is loaded, and the tree-selection and display code enable
        /// print and export once a file is shown.
        /// </summary>
        public MainView(string filePath)
        {

            InitializeComponent();

            // The creation filter must be set after InitializeComponent, because the toolbars
            // manager it attaches to is created there.
            this.ultraToolbarsManager1.CreationFilter = new MyCreationFilter();
            Infragistics.Win.Office2007ColorTable.ColorScheme = Infragistics.Win.Office2007ColorScheme.Silver;

            solutionExplorer1.OnTreeAfterSelect += solutionExplorer1_OnTreeAfterSelect;
            solutionExplorer1.OnImportSdFolder += solutionExplorer1_OnImportSdFolder;

            // OnRecentsUpdate is reached through the RecentsManager type rather than an instance,
            // so any change to the recent list refreshes this form's Recent tools.
            RecentsManager.OnRecentsUpdate += RecentsManager_OnRecentsUpdate;
            m_FilePath = filePath;

            ultraToolbarsManager1.Tools["toolImportSdFolder"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["toolPrint"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["toolExportToExcel"].SharedProps.Enabled = false;
            ultraToolbarsManager1.Tools["toolExportToCSV"].SharedProps.Enabled = false;
        }

        #region *** window events ***

        private void MainView_Load(object sender, EventArgs e)
        {
            // The Recent tools are filled first, so Recent1's Tag holds the first path in the list
            // before it is read below.
            loadRecents(RecentsManager.GetRecents());

            string recentItem = "";
            // If the Tag is not a string, the cast throws and the empty catch leaves recentItem as
            // "".
            try
            {
                recentItem = (string)ultraToolbarsManager1.Tools["Recent1"].Tag;
            }
            catch
            {

            }
            
            // A path given at startup takes priority. Otherwise the first recent entry is
            // reopened, and if both are empty nothing is opened.
            if (m_FilePath != "")
            {
                openFile(m_FilePath);
            } else
            if (!string.IsNullOrEmpty(recentItem))
            {
                openFile(recentItem);
            }
        }

        private void RecentsManager_OnRecentsUpdate(object sender, EventArgs e)
        {
            // RecentsManager passes the updated list itself as the sender.
            List<string> recents = (List<string>)sender;
            loadRecents(recents);
        }

        /// <summary>
        /// Example: with three paths, Recent1 to Recent3 get captions such as "&amp;1   name.sddp",
        /// where the number becomes the access key. Each also gets the full path as its tooltip and
        /// Tag and is made visible, while Recent4 to Recent9 are hidden. The designer defines only
        /// Recent1 to Recent9, so the list is expected to hold at most nine paths.
        /// </summary>
        private void loadRecents(List<string> recents)
        {
            int count = 1;
            for (count = 1; count <= recents.Count(); count++)
            {
                ultraToolbarsManager1.Tools["Recent" + count.ToString()].SharedProps.Caption = "&" + count.ToString() + "   " + Path.GetFileName((recents)[count - 1]);
                ultraToolbarsManager1.Tools["Recent" + count.ToString()].SharedProps.ToolTipText = (recents)[count - 1];
                ultraToolbarsManager1.Tools["Recent" + count.ToString()].Tag = (recents)[count - 1];
                ultraToolbarsManager1.Tools["Recent" + count.ToString()].SharedProps.Visible = true;
            }
            // The loop continues from the first unused number, so every tool after the last filled
            // one is hidden. With an empty list, all nine are hidden.
            for (; count < 10; count++)
            {
                ultraToolbarsManager1.Tools["Recent" + count.ToString()].SharedProps.Visible = false;
            }
        }

        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
        {
            // Removes the add/remove command from the quick access toolbar's dropdown menu.
            e.ShowQuickAccessToolbarAddRemoveMenuItem = false;
        }

        #endregion *** window events ***

        #region *** SolutionExplorer events ***

        private void solutionExplorer1_OnTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The tree is expected to hold only SurfaceTreeNode items. A node of any other type
            // makes this cast throw.
            SurfaceTreeNode node = (SurfaceTreeNode)e.Node;

            // New, Open and Import are re-enabled in case a playing chart had disabled them. Chart
            // settings are saved now because the chart control may be replaced below.
            prvSetOuterCmdsEnableState(true);
            prvSaveChartSettings();
            
            string nodePath = node.Name;

            // A node without a path leaves the current view and tool states exactly as they are.
            if (string.IsNullOrEmpty(nodePath))
                return;

            Globals.SurfaceTreeNodeType type = node.SurfaceTreeNodeType;

            switch (type)
            {
                
                case Globals.SurfaceTreeNodeType.RootStorageFile:
                case Globals.SurfaceTreeNodeType.StorageFile:
                case Globals.SurfaceTreeNodeType.DataFile:
                case Globals.SurfaceTreeNodeType.TrendFile:
                    // Print is enabled once the file exists, even if its type turns out unknown.
                    // The export tools are set by prvDisplayDataFromFile according to the detected
                    // type.
                    if (System.IO.File.Exists(nodePath))
                    {
                        // The result is discarded here. prvDisplayDataFromFile probes the file
                        // again on its own.
                        prvGetFileType(nodePath);
                        prvDisplayDataFromFile(nodePath);
                        ultraToolbarsManager1.Tools["toolPrint"].SharedProps.Enabled = true;
                    } else
                    {
                        MessageBox.Show("The file '" + nodePath + "' does not exist", "Error opening file",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                
                // Every other node type clears the panel, disposes the view and resets the view
                // state. Print and export are turned off, so no later click acts on a view that is
                // gone.
                default:
                    pnlNodeView.Controls.Clear();
                    _currView?.Dispose();
                    _currView = null;
                    tableName = null;
                    _currViewType = MainView.enViewType.eVT_Unknown;
                    ultraToolbarsManager1.Tools["toolPrint"].SharedProps.Enabled = false;
                    ultraToolbarsManager1.Tools["toolExportToExcel"].SharedProps.Enabled = false;
                    ultraToolbarsManager1.Tools["toolExportToCSV"].SharedProps.Enabled = false;
                    break;
            }

        }

        /// <summary>
        /// Probes the file without touching the form. It first tries to read it as a table file,
        /// and only if that yields no sites does it try to load it as a trend. Result: Table if
        /// sites come back, Chart if a trend is returned, otherwise Unknown.
        /// </summary>
        private MainView.enViewType prvGetFileType(string pFilePath)
        {
            MainView.enViewType fileType = MainView.enViewType.eVT_Unknown;

            List<clsSite> LogTables = null;

            clsUsdFileServer dataReaderTemp = new clsUsdFileServer(pFilePath);

            // The temporary reader is used only to learn whether sites can be created. Only the
            // list is kept.
            if (dataReaderTemp.InitForReadOp())
            {
                LogTables = dataReaderTemp.CreateSites();
                dataReaderTemp.Dispose();
            }

            if (LogTables == null)
            {
                Trend testTrend = new TrendHelper().GetTrendFromFile(pFilePath);
                if (testTrend != null)
                {
                    fileType = enViewType.eVT_Chart;
                }
            }
            else
            {
                fileType = enViewType.eVT_Table;
            }

            return fileType;
        }

        /// <summary>
        /// Works in two phases. The first, inside the try, swaps in the right view control and sets
        /// tableName, _currViewType and the export tools. The second loads the file's data into
        /// that control. An Unknown file changes nothing.
        /// </summary>
        private void prvDisplayDataFromFile(string pFilePath)
        {
            MainView.enViewType fileType = prvGetFileType(pFilePath);

            if (fileType == MainView.enViewType.eVT_Unknown)
                return;

            try
            {
                switch (fileType)
                {
                    case enViewType.eVT_Chart:
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            tableName = null;

                            // The chart title is the file name without its extension, so
                            // "Run1.trd" becomes "Run1".
                            prvSetChartView(Path.GetFileNameWithoutExtension(pFilePath));

                            _currViewType = fileType;
                            ultraToolbarsManager1.Tools["toolExportToExcel"].SharedProps.Enabled = true;
                            // CSV export exists for tables only, so a chart turns it off even if a
                            // table had enabled it.
                            ultraToolbarsManager1.Tools["toolExportToCSV"].SharedProps.Enabled = false;
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                        finally 
                        {
                            this.Cursor = Cursors.Default;
                        }
                        break;

                    case enViewType.eVT_Table:
                        this.Cursor = Cursors.WaitCursor;

                        prvSetTableView();
                        // tableName comes from a separate temporary reader. It is what later lets
                        // the table exports run.
                        tableName = prvGetDisplayedTableName(pFilePath);

                        this.Cursor = Cursors.Default;

                        _currViewType = fileType;
                        ultraToolbarsManager1.Tools["toolExportToExcel"].SharedProps.Enabled = true;
                        ultraToolbarsManager1.Tools["toolExportToCSV"].SharedProps.Enabled = true;

                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure while setting up the view is shown as a message. Even so, the data
                // load below still runs for the detected type.
                MessageBox.Show(ex.Message, "Error showing file content",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
            // The data load sits outside the try, so its exceptions are not turned into a message
            // here. For a table, prvDisplayTableFromDBOnGrid returns without doing anything if the
            // current view is not a ctrlViewTable.
            if (fileType ==  MainView.enViewType.eVT_Table)
            {
                prvDisplayTableFromDBOnGrid(pFilePath);
                return;
            }
            if (fileType == enViewType.eVT_Chart)
            { 
                prvDisplayTrendData(pFilePath);
            }

        }

        /// <summary>
        /// The new control is created first, and then the old one is removed, disposed and replaced
        /// while layout is suspended, so the panel relays out once.
        /// </summary>
        private void prvSetTableView()
        {
            ctrlViewTable ctrl = new ctrlViewTable();
            this.SuspendLayout();
            pnlNodeView.Controls.Remove(_currView);
            _currView?.Dispose();
            _currView = ctrl;
            _currView.Dock = DockStyle.Fill;
            pnlNodeView.Controls.Add(_currView);
            this.ResumeLayout(false);
            this.PerformLayout();

            // Pending window messages are processed so the new control can paint before the data
            // reading that follows.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Keeps the shown chart's toolbar buttons and view in the settings before the chart is
        /// replaced or the window closes, so that the next session's first chart starts with them.
        /// </summary>
        private void prvSaveChartSettings()
        {
            CustomChartControl chartCtrl = _currView as CustomChartControl;
            if (chartCtrl != null)
            {
                TeltaRio.Properties.Settings.Default.ChartCtrlButtons = chartCtrl.ChartCtrlButtons;
                TeltaRio.Properties.Settings.Default.ChartViewSettings = chartCtrl.ChartView;
                TeltaRio.Properties.Settings.Default.Save();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Saves the settings before the base class raises FormClosing.
            prvSaveChartSettings();
            base.OnFormClosing(e);
        }

        private void prvSetChartView(string title)
        {
            this.SuspendLayout();

            CustomChartControl chartCtrl = null;
            // The flag changes once per form instance. Later charts use the control's defaults,
            // even though the settings are still saved when each one is replaced.
            if (_firstChartView)
            {
                _firstChartView = false;
                chartCtrl = new CustomChartControl(ExportTrend2ExcelFunc, SendMessageFunc, TeltaRio.Properties.Settings.Default.ChartCtrlButtons, TeltaRio.Properties.Settings.Default.ChartViewSettings);
                chartCtrl.Title = title;
            }
            else
            {
                chartCtrl = new CustomChartControl(ExportTrend2ExcelFunc, SendMessageFunc);
                chartCtrl.Title = title;
            }
            pnlNodeView.Controls.Remove(_currView);
            _currView?.Dispose();
            _currView = chartCtrl;
            _currView.Dock = DockStyle.Fill;
            pnlNodeView.Controls.Add(_currView);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        private void prvDisplayTableFromDBOnGrid(string pFilePath)
        {
            // Does nothing unless a table view is current, for example when setup failed in
            // prvDisplayDataFromFile.
            ctrlViewTable ctrlView = _currView as ctrlViewTable;
            if (ctrlView == null)
                return;

            this.Cursor = Cursors.WaitCursor;

            clsUsdFileServer dataReader = null;

            dataReader = new clsUsdFileServer(pFilePath);
            // The error callback is attached before InitForReadOp, so any error raised while the
            // reader initialises goes through it.
            dataReader.RaiseErrorCallBack = prvRaiseErrorCallBackWithAbort;
            dataReader.InitForReadOp();

            // The reader stays with the view as its DataReader. Both table exports read from it
            // later, through the view or as an argument.
            ctrlView.DataReader = dataReader;
            bool abort = dataReader.Abort;

            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Errors of type eET_Abort set abort and show an error box. All other error types show a
        /// warning and let reading go on.
        /// </summary>
        private void prvRaiseErrorCallBackWithAbort(Error err, ref bool pAbort)
        {
            if (err.ErrorType == enErrorType.eET_Abort)
            {
                pAbort = true;
                MessageBox.Show(this, err.Message, "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                MessageBox.Show(this, err.Message, "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Uses its own temporary reader and returns the name of the first entry of the first site.
        /// It returns null when the reader cannot initialise or no site list is produced. An empty
        /// list throws on indexing, and prvDisplayDataFromFile's catch shows that as a message.
        /// </summary>
        private string prvGetDisplayedTableName(string pFilePath)
        {
            List<clsSite> LogTablesList = null;

            clsUsdFileServer dataReaderTemp = new clsUsdFileServer(pFilePath);
            if (dataReaderTemp.InitForReadOp())
            {
                LogTablesList = dataReaderTemp.CreateSites();
                dataReaderTemp.Dispose();
            }

            if (LogTablesList != null)
            {
                return LogTablesList[0].NameAndCRCs[0].Name;
            }
            else
                return null;
        }

        #region *** Event Handlers ***

        /// <summary>
        /// Passed to every CustomChartControl as its export callback. A null trend or one with no
        /// curves returns NoError without showing any dialog. A cancelled dialog or a busy writer
        /// also returns NoError; only an exception thrown during the write gives eER_Error.
        /// </summary>
        private enExportReport ExportTrend2ExcelFunc(Trend pTrenToExport)
        {
            enExportReport exportRes = enExportReport.eER_NoError;

            if (pTrenToExport == null || pTrenToExport.Curves.Count == 0)
            {
                return exportRes;
            }

            string filePath = "";
            string dlgTitle = "Select Destination Excel File";
            string filters = "Microsoft Excel File (*.xlsx)|*.xlsx";

            string InitialDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);

            if (GlobalUtils.BrowseForFileToSave(dlgTitle, filters, InitialDir, ref filePath))
            {
                // The Excel writer's Busy flag is checked, so a new export does not start while
                // one is still running.
                if (!ExcelWriterLateBind.Busy)
                {
                    GridFiller filler = new GridFiller();

                    DataTable dt = filler.FillGrid(pTrenToExport.Curves,this);

                    if (dt != null)
                    {
                        string lastError = "";
                        try
                        {
                            ExcelWriterLateBind.ExportDataTableToExcel(filePath, dt, 1, 1);
                        }
                        catch (Exception ex)
                        {
                            lastError = ex.Message;
                            exportRes = enExportReport.eER_Error;
                        }
                        prvExcelReport(exportRes, lastError, filePath);
                        // The table and filler are disposed only after the report box closes. An
                        // empty fill skips the export and only disposes the filler.
                        dt.Dispose();
                    }
                    filler.Dispose();
                }
                else
                    MessageBox.Show("Export to Excel is in progress. Please wait.", "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            return exportRes;
        }
        #endregion *** Event Handlers ***
		
		/// <summary>
		/// Any view type other than Table is cast as a chart. The Excel tool is enabled only after
		/// a table or chart is displayed, and it is disabled when the view is cleared.
		/// </summary>
		private void prvExportToExcel()
		{
            if (_currViewType == enViewType.eVT_Table)
            {
                prvExportTableViewToExcel(((ctrlViewTable)_currView).DataReader);
            }
            else
            {
                ((CustomChartControl)_currView).ExportTrend2Excel();
            }
            
		}
		
		/// <summary>
		/// Charts have no CSV export, so for them this does nothing.
		/// </summary>
		private void prvExportToCSV()
		{
            if (enViewType.eVT_Table == _currViewType)
                prvExportTableToCSV();
		}

        #endregion *** SolutionExplorer events ***


        /// <summary>
        /// Opens the import dialog modally. Paths the dialog reports are added to the tree through
        /// importFolderView_OnPathNeedToBeAddedToTree, which may be called from another thread.
        /// </summary>
        private void importSdFolder()
        {
            ImportFolderView frm = new ImportFolderView();
            frm.OnPathNeedToBeAddedToTree += importFolderView_OnPathNeedToBeAddedToTree;

            frm.ShowDialog();
        }

        #region *** Private methods ***

        /// <summary>
        /// Exports the whole table behind the view's reader to an .xlsx file. The starting folder
        /// comes from a setting shared with the CSV export, or the desktop if it is empty.
        /// </summary>
        private void prvExportTableViewToExcel(clsUsdFileServer pDataReader)
		{
			
			string filePath = "";
			string dlgTitle = "Destination Excel File";
			string filters = "Microsoft Excel File (*.xlsx)|*.xlsx";
            string initialDir = TeltaRio.Properties.Settings.Default.InitialPathForOpenExcelFile;
            if (initialDir.Length == 0)
                initialDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);

            // The check short-circuits, so no file dialog opens while tableName is null.
            if (tableName != null && GlobalUtils.BrowseForFileToSave(dlgTitle, filters, initialDir, ref filePath))
            {
                // The chosen folder is saved before the export, so the next dialog opens there
                // even if the export fails.
                TeltaRio.Properties.Settings.Default.InitialPathForOpenExcelFile = System.IO.Path.GetDirectoryName(filePath);
                TeltaRio.Properties.Settings.Default.Save();

                if (!ExcelWriterLateBind.Busy)
                {
                    DataFiller filler = new DataFiller();
                    // The row count is capped at ExcelWriterLateBind.MaxNumOfRowsSupported.
                    DataTable dt = filler.FillGrid(pDataReader, ExcelWriterLateBind.MaxNumOfRowsSupported, this);

                    // A cancelled or failed fill returns the rows read so far; only a whole table
                    // is exported.
                    if (dt != null && filler.FillResult == enExportReport.eER_NoError)
                    {
                        enExportReport report = enExportReport.eER_NoError;
                        string lastError = "";
                        try
                        {
                            ExcelWriterLateBind.ExportDataTableToExcel(filePath, dt, 1, 1);
                        }
                        catch (Exception ex)
                        {
                            lastError = ex.Message;
                            report = enExportReport.eER_Error;
                        }

                        prvExcelReport(report, lastError, filePath);
                    }
                }
                else
                    MessageBox.Show(this, "Export to Excel in progress. Please wait.", "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
		}
		
		/// <summary>
		/// Writes the table behind the current view to a CSV file. It shares the folder setting and
		/// the tableName check with the Excel export.
		/// </summary>
		private void prvExportTableToCSV()
		{
			
			string filePath = "";
			string dlgTitle = "Destination CSV File";

			string filters = "CSV file (*.csv)|*.csv";
            string initialDir = TeltaRio.Properties.Settings.Default.InitialPathForOpenExcelFile;
            if (initialDir.Length == 0)
                initialDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);

            if (tableName != null && GlobalUtils.BrowseForFileToSave(dlgTitle, filters, initialDir, ref filePath))
            {
                TeltaRio.Properties.Settings.Default.InitialPathForOpenExcelFile = System.IO.Path.GetDirectoryName(filePath);
                TeltaRio.Properties.Settings.Default.Save();

                Cursor.Current = Cursors.WaitCursor;

                DataFiller filler = new DataFiller();
                Error err;
                // FillStrList reads through the reader kept by the table view. A fill that does
                // not end with NoError, or that returns null, writes no file.
                List<string> lines = filler.FillStrList(((ctrlViewTable)_currView).DataReader, ParentForm);

                if (filler.FillResult == enExportReport.eER_NoError && lines != null)
                {
                    enExportReport report = new clsCSVwriter().ExportTo(filePath, lines, out err);

                    // The wait cursor is reset in both branches, before any report box is shown.
                    Cursor.Current = Cursors.Default;
                    prvCSVReport(report, err, filePath);
                }
                else
                    Cursor.Current = Cursors.Default;
            }
		}

        /// <summary>
        /// Only NoError and Error show a box. Any other result is silent. After success, DoEvents
        /// lets the form repaint once the box closes.
        /// </summary>
        private void prvCSVReport(enExportReport pReport, Error pError, string pFilePath)
        {
            switch (pReport)
            {
                case enExportReport.eER_NoError:
                    MessageBox.Show(this, "Export to CSV file Completed.", "Export to CSV file report", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Application.DoEvents();
                    break;
                case enExportReport.eER_Error:
                    MessageBox.Show(this, pError.Message, "Export to CSV file report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                default:
                    break;
            }
		}
		/// <summary>
		/// Shows a box only for NoError and Error, as prvCSVReport does. pFilePath is not used.
		/// </summary>
		private void prvExcelReport(enExportReport pReport, string pErrorMsg, string pFilePath)
		{
			switch (pReport)
			{
			    case enExportReport.eER_NoError:
				    MessageBox.Show(this, "Export to Excel Completed.", "Export to Excel report", MessageBoxButtons.OK, MessageBoxIcon.Information);
				    Application.DoEvents();
				    break;
                case enExportReport.eER_Error:
				    MessageBox.Show(this, pErrorMsg, "Export to Excel report", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				    break;
                default:
                    break;

			}
		}

		/// <summary>
		/// Creates a new empty project through NewProjectView, saves it, and loads it into the
		/// tree. Any exception in these steps is shown as an error message, and the form's state is
		/// left as far as it got.
		/// </summary>
		private void showNewProjectDialog()
		{
		    try
		    {
		        NewProjectView projectView = new NewProjectView();

		        if (projectView.ShowDialog() == DialogResult.OK)
		        {
		            // The project folder is created if it is missing, so the save below has a
		            // folder to write into.
		            if (!Directory.Exists(projectView.ProjectLocation))
		            {
		                Directory.CreateDirectory(projectView.ProjectLocation);
		            }

		            string projectPath = projectView.ProjectLocation;

		            // A trailing backslash is stripped, so "C:\Data\" with name "Site" gives
		            // "C:\Data\Site.sddp" rather than a doubled separator.
		            if (projectPath.EndsWith(@"\"))
		            {
		                projectPath = projectPath.Remove(projectPath.Length - 1);
		            }

		            string projectName = projectView.ProjectName;
		            
		            SdDataProject project = new SdDataProject();
		            // The new empty project is written to disk before it is shown, so the recent
		            // list points at a file that exists.
		            project.Save(projectPath + "\\" + projectName + ".sddp");

		            m_FilePath = projectPath + "\\" + projectName + ".sddp";

		            RecentsManager.AddRecent(m_FilePath);

		            solutionExplorer1.Load(project, m_FilePath);
		            this.Text = projectName + " - SD Card Manager";

		            ultraToolbarsManager1.Tools["toolImportSdFolder"].SharedProps.Enabled = true;
		        }

		    }
		    catch (Exception exception)
		    {
		        MessageBox.Show(exception.Message, 
                    "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
		    }
		}

		/// <summary>
		/// Loads a project into the tree. An empty path first asks for one with a file dialog.
		/// Cancelling that dialog returns with nothing changed.
		/// </summary>
		private void openFile(string filePath)
		{
		    try
		    {
                if (filePath.Length == 0)
                {
                    #region initialize Open File Dialog
                    string InitialDir = TeltaRio.Properties.Settings.Default.InitialPathForOpenFile;
                    // An empty saved folder falls back to the user's documents folder.
                    if (InitialDir.Length == 0)
                        InitialDir = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                    OpenFileDialog openFileDialog = new OpenFileDialog()
                    {
                        InitialDirectory = InitialDir,
                        Filter = "Evteria SD Data Project File (*.sddp)|*.sddp",
                        Title = "Select SD Data Project File"
                    }; 
                    #endregion
                    
                    if (openFileDialog.ShowDialog() != DialogResult.OK)
                    { return; }
                    // The chosen folder is remembered so the next dialog starts there.
                    InitialDir = System.IO.Path.GetDirectoryName(openFileDialog.FileName);
                    TeltaRio.Properties.Settings.Default.InitialPathForOpenFile = InitialDir;
                    TeltaRio.Properties.Settings.Default.Save();

                    filePath = openFileDialog.FileName;
                }
                
                // If loading throws, the code goes straight to the catch. m_FilePath, the recent
                // list and the title change only after both the load and the tree fill succeed.
                SdDataProject project = SdDataProject.Load(filePath);

                //assume success
                solutionExplorer1.Load(project, filePath);
                ultraToolbarsManager1.Tools["toolImportSdFolder"].SharedProps.Enabled = true;

                m_FilePath = filePath;
                RecentsManager.AddRecent(m_FilePath);

                this.Text = Path.GetFileNameWithoutExtension(m_FilePath) + " - SD Card Manager";
            }
		    catch (Exception exception)
		    {
		        // A failing path that is in the recent list can be removed from it at the user's
		        // choice. Any other failing path only produces a warning.
		        if (RecentsManager.PathExistInRecents(filePath))
		        {
		            if (MessageBox.Show("The file '" + Path.GetFileName(filePath) + "' could not be opened. It might be corrupted, or the file does not exist.\r\nWould you like to remove it from the Recent Files list?", "SD Card Manager",
		                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
		            {
		                RecentsManager.RemoveRecent(filePath);
		            }
		        }
		        else
		        {
		            MessageBox.Show("The file '" + Path.GetFileName(filePath) + "' could not be opened. It might be corrupted, or the file does not exist.", "SD Card Manager",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
		        }
		        
		    }
		    
		}

        #endregion *** Private methods ***

        /// <summary>
        /// Callback from the chart control. While a trend plays, New, Open and Import are disabled,
        /// and they are re-enabled when it stops. Other codes are ignored.
        /// </summary>
        private void SendMessageFunc(enMainFormMsgCode pMsgCode)
        {
            switch (pMsgCode)
            {
                case enMainFormMsgCode.eMFMC_TrendPlayStart:
                    prvSetOuterCmdsEnableState(false);
                    break;
                case enMainFormMsgCode.eMFMC_TrendPlayStop:
                    prvSetOuterCmdsEnableState(true);
                    break;
            }
        }

        /// <summary>
        /// Sets New, Open and Import together. Print and export are not affected.
        /// </summary>
        private void prvSetOuterCmdsEnableState(bool pEnabled)
        {
            ultraToolbarsManager1.Tools["toolNew"].SharedProps.Enabled = pEnabled;
            ultraToolbarsManager1.Tools["toolOpen"].SharedProps.Enabled = pEnabled;
            ultraToolbarsManager1.Tools["toolImportSdFolder"].SharedProps.Enabled = pEnabled;
        }

        /// <summary>
        /// Assumes the current view is a chart, which prvDisplayDataFromFile ensures before
        /// calling. The cursor is restored even if the load throws, and the exception then passes
        /// on to the tree-selection handler.
        /// </summary>
        private void prvDisplayTrendData(string pFilePath)
        {
            this.Cursor = Cursors.WaitCursor;

            try
            {
                ((CustomChartControl)_currView).ShowTrendFromFile(pFilePath);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        #region *** ctrl methods ***

		private void prvReadPropsFromSettings()
		{
            _iNumOfRowsInPage = TeltaRio.Properties.Settings.Default.NumberOfRowsInPage;
		}

        #endregion *** ctrl methods ***

        /// <summary>
        /// Dispatches ribbon and application-menu clicks by tool key. Keys with no named case fall
        /// to the default branch.
        /// </summary>
        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "toolNew":
                    showNewProjectDialog();
                    break;
                case "toolOpen":
                    openFile("");
                    break;
                case "toolHelp":
                    string helpFile;
                    // The help file is expected next to the executable. The F1 handler uses the
                    // same path.
                    helpFile = System.Windows.Forms.Application.StartupPath + @"\SDCardSuite.chm";
                    Help.ShowHelp(null, helpFile);
                    break;
                case "toolAbout":
                    AboutView about = new AboutView();
                    about.ShowDialog();
                    break;
                case "toolExit":
                    this.Close();
                    break;
                case "toolImportSdFolder":
                    importSdFolder();
                    break;
                case "toolPrint":
                    // Print goes to whichever view is current. With no view, nothing happens.
                    if (_currView is ctrlViewTable)
                    {
                        (_currView as ctrlViewTable).Print();
                    } 
                    else if (_currView is CustomChartControl)
                    {
                        (_currView as CustomChartControl).Print();
                    }
                    break;
                case "toolExportToExcel":
                    prvExportToExcel();
                    break;
                case "toolExportToCSV":
                    prvExportToCSV();
                    break;
                default:
                    // Recent1 to Recent9 carry their path in Tag, set by loadRecents. Clicking one
                    // reopens that project through openFile.
                    if (e.Tool.Key.Substring(0, 6) == "Recent")
                    {
                        openFile((string)ultraToolbarsManager1.Tools[e.Tool.Key].Tag);
                    }
                    break;
            }
        }
        #region *** View event handlers ***

        private void solutionExplorer1_OnImportSdFolder(object sender, EventArgs e)
        {
            importSdFolder();
        }

        private void importFolderView_OnPathNeedToBeAddedToTree(object sender, EventArgs eventArgs)
        {
            // The sender is expected to be a list whose first two items are passed to AddPath.
            MethodInvoker uiDelegate = () =>
                {
                    List<string> paths = sender as List<string>;
                    solutionExplorer1.AddPath(paths[0], paths[1]) ;
                };

            UpdateUI(uiDelegate);

        }

        /// <summary>
        /// Invoke runs the delegate on the UI thread and waits for it. On the UI thread, the
        /// delegate runs directly.
        /// </summary>
        protected void UpdateUI(MethodInvoker uiDelegate)
        {
            if (InvokeRequired)
            {
                Invoke(uiDelegate);
            }
            else
            {
                uiDelegate();
            }
        }

        #endregion *** View event handlers ***

        private void ultraDockManager1_BeforeToggleDockState(object sender, Infragistics.Win.UltraWinDock.CancelablePaneEventArgs e)
        {
            // Every dock-state toggle is cancelled. Together with the designer's pane settings,
            // this keeps the explorer pane docked on the left.
            e.Cancel = true;
        }

        private void MainView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so F1 reaches this handler even when a child
            // control has focus.
            if (e.KeyCode == Keys.F1)
            {
                string helpFile;
                helpFile = System.Windows.Forms.Application.StartupPath + @"\SDCardSuite.chm";
                Help.ShowHelp(null, helpFile);
            }
        }
    }
}
