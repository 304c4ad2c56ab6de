/*
 * Connects the parameter view to a VarFixerParams object and to HtmlVarFixer.Fix. The constructor
 * subscribes to the view's events; the browse and toggle handlers update the params and then push
 * them back with SetViewedObject, and the fix handler runs the conversion with default settings.
 * The view never changes the params itself; each change goes through a handler here followed by a
 * refresh.
 */
using System;
using System.Windows.Forms;

namespace HtmlVarFixer
{
    class ViewParamsPresenter
    {
        #region Initializations & Terminations

        internal ViewParamsPresenter(IViewParams pView, VarFixerParams pParams)
        {
            m_Params = pParams;
            m_View = pView;
            m_View.Loading += new EventHandler(View_Loading);
            m_View.OnGetDestFilePath += new EventHandler(View_OnGetDestFilePath);
            m_View.OnGetSourceFilePath += new EventHandler(View_OnGetSourceFilePath);
            m_View.OnToggleDestOpen += new EventHandler(View_OnToggleDestOpen);
            m_View.FixRequest += new EventHandler(View_OnFixRequest);

        }

        #endregion

        #region Event Handlers

        private void View_OnToggleDestOpen(object sender, EventArgs e)
        {
            // SetViewedObject sets the checkbox, and a checkbox change raises this event; the flag
            // makes such a change during a refresh be ignored instead of flipping OpenDstFile
            // back.
            if (!m_refreshing)
            {
                m_Params.OpenDstFile = !m_Params.OpenDstFile;
                prvRefreshGUI();
            }
            
        }

        private void View_Loading(object sender, EventArgs e)
        {
            prvRefreshGUI();
        }

        private void View_OnGetDestFilePath(object sender, EventArgs e)
        {
            string path = Services.BrowseForFileToSave(VarFixerParams.DstFileSelectorTitle, VarFixerParams.FileFilterString, "");
            // An empty path means the dialog was cancelled, so the previous destination is kept
            // and nothing is redrawn.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            m_Params.DestFilePath = path;
            prvRefreshGUI();
        }

        private void View_OnGetSourceFilePath(object sender, EventArgs e)
        {
            string path = Services.BrowseForFileToOpen(VarFixerParams.SrcFileSelectorTitle, VarFixerParams.FileFilterString, "");
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            m_Params.SourceFilePath = path;
            prvRefreshGUI();
        }

        private void View_OnFixRequest(object sender, EventArgs e)
        {
            VarFixerSettings sett = new VarFixerSettings();
            // Same value as the constructor default.
            sett.VarMaxLen = 35;
            if (sett.IsValid)
            {
                // The GUI is disabled and the wait cursor shown for the whole run; the finally
                // block undoes both even when Fix or the editor launch throws.
                prvSetOnMission(true);
                try
                {
                    HtmlVarFixer.Fix(m_Params, sett);
                    if (m_Params.OpenDstFile)
                    {
                        var cmdProsInfo = new System.Diagnostics.ProcessStartInfo();
                        cmdProsInfo.FileName = "notepad.exe";
                        // Quotes keep a path with spaces as a single argument to Notepad.
                        cmdProsInfo.Arguments = "\"" + m_Params.DestFilePath + "\"";
                        System.Diagnostics.Process.Start(cmdProsInfo);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including Fix rejecting an overlong placeholder, ends here; Fix
                    // creates the destination before converting, so after a failure that file may
                    // exist without the converted text.
                    m_View.ShowMsgBox(ex.Message + "\nOperation aborted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    prvSetOnMission(false);
                }

            }
            else
            {
                m_View.ShowMsgBox("Invalid settings - " + VarFixerSettings.HowTo + "\nOperation aborted", "Invalid Settings", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region Private and Protected Members

        private IViewParams m_View;
        private VarFixerParams m_Params;
        /// <summary>
        /// True only while prvRefreshGUI is pushing values into the view.
        /// </summary>
        private bool m_refreshing;

        private void prvRefreshGUI()
        {
            m_refreshing = true;
            m_View.SetViewedObject(m_Params);
            m_refreshing = false;
        }
        private void prvSetOnMission(bool pOn) 
        {
            m_View.ICursor = pOn ? Cursors.WaitCursor : Cursors.Default;
            m_View.EnableGUI = !pOn;
        }
        #endregion
    }
}
