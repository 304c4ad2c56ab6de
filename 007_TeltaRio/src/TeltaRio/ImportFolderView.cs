/*
 * Hosts a folder-import dialog that opens on a FolderImport.MainView and, once an option is
 * picked, replaces the fill panel's content with an SD or disk import view. The form listens to
 * events from the view it adds. Progress reports update the status bar panels keyed "ProgressBar"
 * and "ActionText". Convert start and end set a flag that blocks closing, and finish closes the
 * form. Path requests are passed on unchanged through the form's own OnPathNeedToBeAddedToTree
 * event.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using TeltaRio.FolderImport;

namespace TeltaRio
{
    /// <summary>
    /// Carries one object with an event; Param stays null when the parameterless constructor is
    /// used.
    /// </summary>
    public class ParamEventArgs : EventArgs
    {
        public object Param { get; set; }

        public ParamEventArgs()
        {

        }
        public ParamEventArgs(object pParam)
        {
            Param = pParam;
        }
    }

    public partial class ImportFolderView : Form
    {
        /// <summary>
        /// True from a view's convert start until its convert end or finish; while it is true,
        /// FormClosing cancels every close, including the one from Escape.
        /// </summary>
        private bool convertInProgress;

        public event EventHandler OnPathNeedToBeAddedToTree;

        public ImportFolderView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // ColorScheme is a static setting, so it applies beyond this form.
            Infragistics.Win.Office2007ColorTable.ColorScheme = Infragistics.Win.Office2007ColorScheme.Silver;

            FolderImport.MainView mainView = new FolderImport.MainView();
            mainView.Dock = DockStyle.Fill;
            mainView.OnOptionClick += mainView_OnOptionClick;
            ImportFolderView_Fill_Panel.Controls.Add(mainView);
        }

        private void mainView_OnOptionClick(object sender, EventArgs e)
        {
            // MainView passes the chosen import type as the sender, not itself, so any other
            // sender fails the cast. Any type other than SD_Card opens the disk view.
            if (((TeltaRio.FolderImport.MainView.ImportType) sender) ==
                TeltaRio.FolderImport.MainView.ImportType.SD_Card)
            {
                // Layout is suspended while MainView is removed and the new view is added, so the
                // panel lays out once at ResumeLayout.
                this.SuspendLayout();
                ImportFolderView_Fill_Panel.Controls.Clear();
                ImportFromSDView importFromSdView = new ImportFromSDView();
                importFromSdView.OnFinish += importFolders_OnFinish;
                importFromSdView.OnProgressChange += importFolders_OnProgressChange;
                importFromSdView.OnConvertStart += importFolders_OnConvertStart;
                importFromSdView.OnConvertEnd += importFolders_OnConvertEnd;
                importFromSdView.OnPathNeedToBeAddedToTree += importFolders_OnPathNeedToBeAddedToTree;
                importFromSdView.Dock = DockStyle.Fill;
                ImportFolderView_Fill_Panel.Controls.Add(importFromSdView);
                this.ResumeLayout();
            }
            else
            {
                this.SuspendLayout();
                ImportFolderView_Fill_Panel.Controls.Clear();
                // Wired the same way as the SD branch; only the view type differs.
                ImportFromHDView importFromHdView = new ImportFromHDView();
                importFromHdView.OnFinish += importFolders_OnFinish;
                importFromHdView.OnProgressChange += importFolders_OnProgressChange;
                importFromHdView.OnConvertStart += importFolders_OnConvertStart;
                importFromHdView.OnConvertEnd += importFolders_OnConvertEnd;
                importFromHdView.OnPathNeedToBeAddedToTree += importFolders_OnPathNeedToBeAddedToTree;
                importFromHdView.Dock = DockStyle.Fill;
                ImportFolderView_Fill_Panel.Controls.Add(importFromHdView);
                this.ResumeLayout();
            }
        }

        private void importFolders_OnPathNeedToBeAddedToTree(object sender, EventArgs e)
        {
            // With no subscribers the request is dropped; the original sender and args are passed
            // through, so listeners see the import view rather than this form.
            if (OnPathNeedToBeAddedToTree != null)
            {
                OnPathNeedToBeAddedToTree(sender, e);
            }
        }

        void importFolders_OnConvertEnd(object sender, EventArgs e)
        {
            convertInProgress = false;
        }

        void importFolders_OnConvertStart(object sender, EventArgs e)
        {
            convertInProgress = true;
        }

        void importFolders_OnProgressChange(RequestProgress requestProgress)
        {
            // The status-bar updates run through UpdateUI, so a report raised off the UI thread is
            // marshalled onto it.
            MethodInvoker uiDelegate = () =>
            {
                ultraStatusBar1.Panels["ActionText"].Text = requestProgress.Text;
                ultraStatusBar1.Panels["ProgressBar"].ProgressBarInfo.Minimum = requestProgress.Minimum;
                ultraStatusBar1.Panels["ProgressBar"].ProgressBarInfo.Maximum = requestProgress.Maximum;
                ultraStatusBar1.Panels["ProgressBar"].ProgressBarInfo.Value = requestProgress.Value;
                ultraStatusBar1.Panels["ActionText"].ToolTipText = requestProgress.Text;
            };

            UpdateUI(uiDelegate);
        }

        protected void UpdateUI(MethodInvoker uiDelegate)
        {
            // Invoke is synchronous, so a worker thread waits until the delegate has run on the UI
            // thread; on the UI thread the delegate runs directly.
            if (InvokeRequired)
            {
                Invoke(uiDelegate);
            }
            else
            {
                uiDelegate();
            }
        }

        void importFolders_OnFinish(object sender, EventArgs e)
        {
            // The flag is cleared first, so FormClosing does not cancel the Close call below.
            convertInProgress = false;
            Close();
        }


        private void ImportFolderView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close reason is cancelled here, including the window's close button and the
            // Escape handler.
            if (convertInProgress)
            {
                e.Cancel = true;
            }
        }

        private void ImportFolderView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches this handler even when a child control has
            // focus; Close still honours the convert guard.
            if (e.KeyCode == Keys.Escape)
            {
                Close();
            }
        }
    }
}
