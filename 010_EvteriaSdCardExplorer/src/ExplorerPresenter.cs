/*
 * Browses a PLC's SD card. It keeps a cached tree of the card's folders and files, and it runs
 * listing, download, upload and delete requests against Plc.SD on thread-pool threads. Each entry
 * point checks for a PLC and then starts a private worker through a delegate's BeginInvoke. The
 * worker disables the GUI flags, raises the notify, GUI-state and busy-cursor events, and talks to
 * the card with progressStatusChanged as its progress sink; the matching completion callback then
 * calls EndInvoke, turns any exception into an ERROR status and re-enables the GUI. The shared
 * Notifiy, GuiEnableState, m_Folder and keepAlive fields are written on those worker threads, and
 * the events are raised there too, so subscribers must marshal to the UI themselves. A timer pings
 * the PLC every 15 seconds, but only while keepAlive is set between operations.
 */
using Evteria.ComDriver;
using static Evteria.ComDriver.SD;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace Evteria.SdCardExplorer
{
    /// <summary>
    /// Holds no controls of its own: the owner form is used only to marshal the
    /// replace-confirmation dialog, and all other output goes out through the four events.
    /// </summary>
    internal class ExplorerPresenter
    {
        #region Private members
        /// <summary>
        /// Set through the Plc property. While it is null, every entry point reports an error and
        /// returns instead of starting work.
        /// </summary>
        private PLC m_Plc;

        /// <summary>
        /// A single status object reused for every notification. It is passed as the event sender,
        /// so subscribers read its current values rather than a snapshot.
        /// </summary>
        private Notifiy m_Notifiy;
        /// <summary>
        /// A single flag set reused for every GUI-state event and passed as its sender. Workers and
        /// completion callbacks overwrite it in place.
        /// </summary>
        private GuiEnableState m_GuiEnableState;

        private Color ERROR_COLOR = System.Drawing.Color.White;
        private Color NORMAL_COLOR = System.Drawing.Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// Root of the cached card tree, with card folders hanging below it. Workers replace it, or
        /// edit its nodes in place, before raising OnDirRelist, and GetSdFolderFromPath walks it by
        /// name.
        /// </summary>
        private Folder m_Folder;

        /// <summary>
        /// Read by the timer thread. Each worker clears it at its start and each completion
        /// callback sets it again, so pings go out only while no card operation is running.
        /// </summary>
        bool keepAlive;
        /// <summary>
        /// Kept in a field so the timer stays referenced for the presenter's lifetime.
        /// </summary>
        System.Threading.Timer keepAliveTimer;

        /// <summary>
        /// Used as the parent and marshalling target for the replace-confirmation dialog.
        /// </summary>
        private SdCardExplorer m_Owner;
        #endregion

        #region event handlers
        /// <summary>
        /// Notification that is changed.
        /// </summary>
        internal event EventHandler OnNotify;

        /// <summary>
        /// GuieEnabeState is changed.
        /// </summary>
        internal event EventHandler OnGuiEnableStateChanged;

        /// <summary>
        /// DirRelist when is finished.
        /// </summary>
        internal event EventHandler OnDirRelist;

        /// <summary>
        /// Bussy Cursor is visible
        /// </summary>
        internal event EventHandler OnBusyCursorVisibleChange;

        #endregion // event handlers

        #region constructor

        /// <summary>
        /// Starts idle: progress is 0 of 100, every GUI action is disabled, the tree is empty and
        /// HomeDirectory is Error. The keep-alive timer starts here with a 15000 ms first delay and
        /// period, but its ticks do nothing until a completion callback sets keepAlive.
        /// </summary>
        public ExplorerPresenter(SdCardExplorer owner)
		{
            this.m_Notifiy = new Notifiy();
            this.m_Notifiy.ProgressMax = 100;
            this.m_Notifiy.ProgressMin = 0;
            this.m_Notifiy.ProgressValue = 0;
            this.m_Notifiy.ShowProgress = true;
            this.m_Notifiy.StatusText = "";
            this.m_Notifiy.StatusTextColor = NORMAL_COLOR;

            this.m_GuiEnableState = new GuiEnableState();

            this.m_GuiEnableState.Abort = false;
            this.m_GuiEnableState.Copy = false;
            this.m_GuiEnableState.Delete = false;
            this.m_GuiEnableState.Download = false;
            this.m_GuiEnableState.Files = false;
            this.m_GuiEnableState.Folders = false;
            this.m_GuiEnableState.Paste = false;
            this.m_GuiEnableState.Refresh = false;
            this.m_GuiEnableState.Upload = false;
            this.m_GuiEnableState.Backup = false;
            this.m_GuiEnableState.EraseAll = false;

            this.m_Folder = new Folder();
            this.HomeDirectory = SdFolder.Error;

            keepAliveTimer = new System.Threading.Timer(connectionKeepAlive, null, 15000, 15000);
            keepAlive = false;

            this.m_Owner = owner;
        }

        #endregion // constructor

        #region public methods
        /// <summary>
        /// return all root child directories 
        /// </summary>
        /// <returns></returns>
        internal List<SdFolder> GetRootChildDirectory()
        {
            // Builds a flat list in display order, with each parent followed directly by its
            // children from GetChildDirectory. Backup, Programs, Sc_Source and Sc_Other are added
            // without children.
            List<SdFolder> result = new List<SdFolder>() { SdFolder.Files };
            result.AddRange(GetChildDirectory(SdFolder.Files));
            result.Add(SdFolder.Other);
            result.AddRange(GetChildDirectory(SdFolder.Other));
            result.Add(SdFolder.Backup);
            result.Add(SdFolder.Programs);
            result.Add(SdFolder.Sc_Target);
            result.AddRange(GetChildDirectory(SdFolder.Sc_Target));
            result.Add(SdFolder.Sc_Source);
            result.Add(SdFolder.Sc_Other);

            return result;
        }

        /// <summary>
        /// Return the child directories of given parent directory
        /// </summary>
        /// <param name="parentDir">Parent Directory</param>
        /// <returns></returns>
        internal List<SdFolder> GetChildDirectory(SdFolder parentDir)
        {
            List<SdFolder> result = new List<SdFolder>();

            // Only Files, Other and Sc_Target have children here. Any other value, including
            // Error, yields an empty list.
            switch (parentDir)
            {
                case SdFolder.Files:
                    result.Add(SdFolder.Files_Excel);
                    result.Add(SdFolder.Files_Tables);
                    result.Add(SdFolder.Files_Messages);
                    result.Add(SdFolder.Files_Paths);
                    break;

                case SdFolder.Other:
                    result.Add(SdFolder.Other_Excel);
                    result.Add(SdFolder.Other_Tables);
                    result.Add(SdFolder.Other_Messages);
                    result.Add(SdFolder.Other_Paths);
                    break;

                case SdFolder.Sc_Target:
                    result.Add(SdFolder.Sc_Target_Full);
                    result.Add(SdFolder.Sc_Target_UIs);
                    result.Add(SdFolder.Sc_Target_Scripts);
                    result.Add(SdFolder.Sc_Target_Applications);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Get/Set the Plc
        /// </summary>
        internal PLC Plc
        {
            get { return m_Plc; }
            // Assigning a PLC starts an asynchronous full listing. Assigning null clears the tree
            // and raises OnDirRelist and OnGuiEnableStateChanged; the GUI-state event then reports
            // every action disabled, because m_Plc is null.
            set 
            { 
                m_Plc = value;
                if (m_Plc != null)
                {
                    ReloadFilesList();
                }
                else
                {
                    m_Folder = new Folder();
                    DirRelist();
                    GuiEnableStateChanged();
                }
            }
        }

        /// <summary>
        /// Chooses the card folder that a full listing starts from, and the base against which
        /// isEvteriaDirectory resolves relative paths.
        /// </summary>
        internal SdFolder HomeDirectory
        {
            get;
            set;
        }

        /// <summary>
        /// Resolves path against the parent of the home folder via GetFullPathFromHomeDirAndPath.
        /// It returns true when that full path maps to any SdFolder other than Error.
        /// </summary>
        internal bool isEvteriaDirectory(string path)
        {
            SdFolder sdFolder = GetSdFolderFromString(GetFullPathFromHomeDirAndPath(HomeDirectory, path));
            if (sdFolder == SdFolder.Error) return false;
            return true;
        }

        internal void ReloadFilesList()
        {
            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }


            // Runs dirAllSubFoldersAndFiles on a thread-pool thread, and dirCompleted runs
            // afterwards on that thread. This method returns at once, so the tree is not loaded
            // yet when it returns.
            MethodInvoker mi = new MethodInvoker(dirAllSubFoldersAndFiles);
            mi.BeginInvoke(dirCompleted, null);
           



        }

        /// <summary>
        /// Forwards to the PLC without waiting. Any running worker and its completion callback
        /// still finish on their own thread.
        /// </summary>
        internal void Abort()
        {
            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }
            
            Plc.Abort();
        }

        /// <summary>
        /// Returns without any status change when both lists are empty. The caller's
        /// doOnDownloadComplete travels as the async state and is picked up by downloadCompleted.
        /// </summary>
        internal void DownloadFilesAndFolders(string currentDir, List<File> files, List<Folder> folders, string destPath, bool allowResume, MethodInvoker doOnDownloadComplete)
        {
            if (files.Count == 0 && folders.Count == 0)
            {
                return;
            }

            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }

            downloadFilesAndFoldersDelegate download = new downloadFilesAndFoldersDelegate(downloadFilesAndFolders);
            download.BeginInvoke(currentDir, files, folders, destPath, allowResume, downloadCompleted, doOnDownloadComplete);
        }

        /// <summary>
        /// Deletes the listed files and, recursively, every file inside the listed folders, then
        /// relists the whole card. deleteAllFilesCompleted restores the GUI afterwards.
        /// </summary>
        internal void DeleteFilesAndFolders(string currentDir, List<File> files, List<Folder> folders)
        {
            if (files.Count == 0 && folders.Count == 0) return;

            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }

            deleteFilesAndFoldersDelegate delete = new deleteFilesAndFoldersDelegate(deleteFilesAndFolders);
            delete.BeginInvoke(currentDir, files, folders, deleteAllFilesCompleted, null);


        }

        /// <summary>
        /// files are local paths and destPath names a card folder. Only files whose extension suits
        /// that folder get written.
        /// </summary>
        internal void UploadFiles(List<string> files, string destPath)
        {
            if (files.Count == 0) return;

            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }

            uploadFilesDelegate upload = new uploadFilesDelegate(uploadFiles);
            upload.BeginInvoke(files, destPath, uploadCompleted, null);
        }

        /// <summary>
        /// files are full card paths with a backslash before each name. Only the folder of the last
        /// entry is relisted afterwards.
        /// </summary>
        internal void DeleteFiles(List<string> files)
        {
            if (files.Count == 0) return;

            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }

            deleteFilesDelegate delete = new deleteFilesDelegate(deleteFiles);
            delete.BeginInvoke(files, deleteCompleted, null);
        }

        internal void CopyFiles(List<string> files)
        {
            if (files.Count == 0) return;

            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }
        }

        internal void PasteFiles(List<string> files, string destPath)
        {
            if (files.Count == 0) return;

            if (Plc == null)
            {
                this.m_Notifiy.StatusText = "ERROR: PLC was not set";
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                notify();
                return;
            }
        }

        /// <summary>
        /// Walks the cached tree from m_Folder one backslash-separated segment per level, matching
        /// folder names with exact, case-sensitive equality. For A\B it returns the B child of the
        /// root's A child. If any segment is missing it returns null.
        /// </summary>
        internal Folder GetSdFolderFromPath(string path)
        {
            Folder result = new Folder();

            string[] splitted = path.Split(new char[] { '\\' });
            Folder folder = m_Folder;
            for (int i = 0; i < splitted.Length; i++)
            {
                Folder subFolder;
                if (searchForSubFolder(folder, splitted[i], out subFolder))
                {
                    folder = subFolder;
                }
                else
                {
                    return null;
                }
            }

            return folder;
        }

        /// <summary>
        /// Drops the last segment of the home folder's path and appends path, so path is taken
        /// relative to the home folder's parent. Example: home A\B with path B\C becomes \A\B, then
        /// \A, then \A\B\C, and the leading backslash is removed to give A\B\C. Example: home A
        /// with path X becomes \A, is cut to nothing at index 0, becomes \X, and ends as X.
        /// </summary>
        internal static string GetFullPathFromHomeDirAndPath(SdFolder homeDir, string path)
        {
            string sdFolder = GetSdFolderAsString(homeDir);
            sdFolder = "\\" + sdFolder;
            int lastIndex = sdFolder.LastIndexOf('\\');
            sdFolder = sdFolder.Substring(0, lastIndex);
            sdFolder = sdFolder + "\\" + path;
            if (sdFolder[0] == '\\') sdFolder = sdFolder.Substring(1);
            return sdFolder;
        }

        /// <summary>
        /// Rounds up to whole 1024-byte kilobytes. 1500 bytes gives 1 with remainder 476, so 2 KB;
        /// 2048 gives exactly 2 KB; 0 gives 0 KB. Thousands are grouped, so 1048577 bytes gives
        /// 1,025 KB, shown with the current culture's separator.
        /// </summary>
        internal static string FileSizeAsString(uint fileSize)
        {
            uint size = fileSize / 1024;
            if (fileSize % 1024 != 0)
                size++;
            return size.ToString("###,###,##0") + " KB";
        }

        /// <summary>
        /// Invoke blocks the calling worker until the delegate returns. downloadFile relies on this
        /// to read the dialog result only after the modal dialog has closed.
        /// </summary>
        protected void UpdateUI(MethodInvoker uiDelegate)
        {
            if (m_Owner.InvokeRequired)
            {
                m_Owner.Invoke(uiDelegate);
            }
            else
            {
                uiDelegate();
            }
        }




        #endregion // public methods

        #region private methods

        /// <summary>
        /// Search for sub folder in folder
        /// </summary>
        /// <param name="folderToSearchIn"></param>
        /// <param name="subFolder"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        private bool searchForSubFolder(Folder folderToSearchIn, string subFolder, out Folder result)
        {
            // Returns the first direct child with exactly that name. Deeper levels are not
            // searched.
            foreach (Folder folder in folderToSearchIn.Folders)
            {
                if (folder.Name == subFolder)
                {
                    result = folder;
                    return true;
                }
            }
            result = null;
            return false;
        }

        private void notify()
        {
            // The Notifiy object is the sender and the event args are null.
            if (OnNotify != null) OnNotify(m_Notifiy, null);
        }

        /// <summary>
        /// With no PLC, every flag and keepAlive are forced off before the event is raised.
        /// Otherwise the flags go out exactly as the caller set them.
        /// </summary>
        private void GuiEnableStateChanged()
        {
            if (m_Plc == null)
            {
                m_GuiEnableState.Abort = false;
                m_GuiEnableState.Copy = false;
                m_GuiEnableState.Delete = false;
                m_GuiEnableState.Download = false;
                m_GuiEnableState.Files = false;
                m_GuiEnableState.Folders = false;
                m_GuiEnableState.Paste = false;
                m_GuiEnableState.Refresh = false;
                m_GuiEnableState.Upload = false;
                m_GuiEnableState.Backup = false;
                m_GuiEnableState.EraseAll = false;
                keepAlive = false;
            }

            if (OnGuiEnableStateChanged != null) OnGuiEnableStateChanged(m_GuiEnableState, null);
        }

        /// <summary>
        /// The sender is the root Folder of the cache.
        /// </summary>
        private void DirRelist()
        {
            if (OnDirRelist != null) OnDirRelist(m_Folder, null);
        }

        /// <summary>
        /// The bool is boxed as the sender.
        /// </summary>
        private void BusyCursorVisibleChange(bool value)
        {
            if (OnBusyCursorVisibleChange != null) OnBusyCursorVisibleChange(value, null);
        }

        /// <summary>
        /// Disables every action except Abort, stops pings and shows the busy cursor, then reads
        /// the card into a new tree. Exceptions from Plc.SD propagate to dirCompleted.
        /// </summary>
        private void dirAllSubFoldersAndFiles()
        {
            m_Notifiy.StatusText = "Listing Folders & Files";
            m_Notifiy.StatusTextColor = NORMAL_COLOR;
            m_Notifiy.ProgressMin = 0;
            m_Notifiy.ProgressMax = 100;
            m_Notifiy.ProgressValue = 0;
            m_GuiEnableState.Copy = false;
            m_GuiEnableState.Delete = false;
            m_GuiEnableState.Download = false;
            m_GuiEnableState.Files = false;
            m_GuiEnableState.Folders = false;
            m_GuiEnableState.Paste = false;
            m_GuiEnableState.Upload = false;
            m_GuiEnableState.Refresh = false;
            m_GuiEnableState.Backup = false;
            m_GuiEnableState.EraseAll = false;
            m_GuiEnableState.Abort = true;
            keepAlive = false;
            notify();
            GuiEnableStateChanged();
            BusyCursorVisibleChange(true);

            ProgressStatusChangedDelegate delegatePgrss = new ProgressStatusChangedDelegate(progressStatusChanged);
            
            // With no home folder path, the whole card is read. Otherwise only the home folder is
            // read, recursively, and wrapped as the single child of a new root, so tree paths
            // start with that folder's name.
            if (GetSdFolderAsString(HomeDirectory) == "") 
            {
                m_Folder = Plc.SD.Dir(delegatePgrss);
            }
            else
            {
                m_Folder = new Folder();
                Folder f = new Folder();
                f = Plc.SD.Dir(HomeDirectory, "*.*", true, delegatePgrss);
                m_Folder.Folders.Add(f);
            }


           
             
            DirRelist();
        }

        /// <summary>
        /// Lists one card folder non-recursively and swaps its file list into the matching node of
        /// the cached tree; that node's subfolder entries are left as they were. A null path falls
        /// back to a full listing.
        /// </summary>
        private void reDirSpecificFolder(string path)
        {
            if (path == null)
            {
                dirAllSubFoldersAndFiles();
                return;
            }

            m_Notifiy.StatusText = "Listing Folders & Files";
            m_Notifiy.StatusTextColor = NORMAL_COLOR;
            m_Notifiy.ProgressMin = 0;
            m_Notifiy.ProgressMax = 100;
            m_Notifiy.ProgressValue = 0;
            m_GuiEnableState.Copy = false;
            m_GuiEnableState.Delete = false;
            m_GuiEnableState.Download = false;
            m_GuiEnableState.Files = false;
            m_GuiEnableState.Folders = false;
            m_GuiEnableState.Paste = false;
            m_GuiEnableState.Upload = false;
            m_GuiEnableState.Refresh = false;
            m_GuiEnableState.Backup = false;
            m_GuiEnableState.EraseAll = false;
            m_GuiEnableState.Abort = true;

            keepAlive = false;
            notify();
            GuiEnableStateChanged();
            BusyCursorVisibleChange(true);

            ProgressStatusChangedDelegate delegatePgrss = new ProgressStatusChangedDelegate(progressStatusChanged);

            string dirPath = GetSdFolderAsString(HomeDirectory);

            // The folder is read from the card and then looked up in the cached tree, because the
            // fresh file list is copied into the existing node found there.
            Folder f = Plc.SD.Dir(path, "*.*", false, delegatePgrss);
            Folder target = GetSdFolderFromPath(path);
            target.Files.Clear();
            target.Files.AddRange(f.Files);

         
           
            DirRelist();
        }

        /// <summary>
        /// Runs on a worker thread. Files are deleted first, then folder contents depth first. The
        /// full relist afterwards rebuilds the tree and keeps the GUI disabled until
        /// deleteAllFilesCompleted.
        /// </summary>
        private void deleteFilesAndFolders(string currentDir, List<File> files, List<Folder> folders)
        {
            m_Notifiy.StatusText = "Deleting All Files From SD";
            m_Notifiy.StatusTextColor = NORMAL_COLOR;
            m_Notifiy.ProgressMin = 0;
            m_Notifiy.ProgressMax = 100;
            m_Notifiy.ProgressValue = 0;
            m_GuiEnableState.Copy = false;
            m_GuiEnableState.Delete = false;
            m_GuiEnableState.Download = false;
            m_GuiEnableState.Files = false;
            m_GuiEnableState.Folders = false;
            m_GuiEnableState.Paste = false;
            m_GuiEnableState.Upload = false;
            m_GuiEnableState.Refresh = false;
            m_GuiEnableState.Backup = false;
            m_GuiEnableState.EraseAll = false;
            m_GuiEnableState.Abort = true;
            keepAlive = false;
            notify();
            GuiEnableStateChanged();
            BusyCursorVisibleChange(true);

            deleteFiles(currentDir, files);
            deleteAllFilesFromFolder(currentDir, folders);
            dirAllSubFoldersAndFiles();

            DirRelist();
          
        }

        private void deleteFiles(string currentDir, List<File> files)
        {

            ProgressStatusChangedDelegate delegatePgrss = new ProgressStatusChangedDelegate(progressStatusChanged);
            // The card path is passed without one leading backslash, so \A\B becomes A\B. Each
            // file is then deleted by name in that folder.
            if (currentDir.Length > 0 && currentDir[0] == '\\') currentDir = currentDir.Substring(1);
            
            foreach (File file in files)
            {
                Plc.SD.DeleteFile(currentDir, file.Name, delegatePgrss);
            }
        }

        /// <summary>
        /// Deletes only files; the folder entries themselves are not removed. Paths are built as
        /// currentDir\name, so folder X under A gives A\X, and its child Y gives A\X\Y.
        /// </summary>
        private void deleteAllFilesFromFolder(string currentDir, List<Folder> folders)
        {

            foreach (Folder folder in folders)
            {
                deleteFiles(currentDir + @"\" + folder.Name, folder.Files);
                deleteAllFilesFromFolder(currentDir + @"\" + folder.Name, folder.Folders);
            }
        }


        /// <summary>
        /// Disables the GUI, downloads the top-level files, then recurses into the folders. One
        /// replace-confirmation choice is shared by ref across the whole run.
        /// </summary>
        private void downloadFilesAndFolders(string currentDir, List<File> files, List<Folder> folders, string destPath, bool allowResume)
        {
            m_Notifiy.StatusText = "Reading Folders & Files";
            m_Notifiy.StatusTextColor = NORMAL_COLOR;
            m_Notifiy.ProgressMin = 0;
            m_Notifiy.ProgressMax = 100;
            m_Notifiy.ProgressValue = 0;
            m_GuiEnableState.Copy = false;
            m_GuiEnableState.Delete = false;
            m_GuiEnableState.Download = false;
            m_GuiEnableState.Files = false;
            m_GuiEnableState.Folders = false;
            m_GuiEnableState.Paste = false;
            m_GuiEnableState.Upload = false;
            m_GuiEnableState.Refresh = false;
            m_GuiEnableState.Backup = false;
            m_GuiEnableState.EraseAll = false;
            m_GuiEnableState.Abort = true;
            keepAlive = false;
            notify();
            GuiEnableStateChanged();
            BusyCursorVisibleChange(true);

            // None means no choice has been made yet, so the first existing local file opens the
            // dialog.
            frmConfirmFileReplace.ConfirmReplaceButtons confirmReplaceResult = frmConfirmFileReplace.ConfirmReplaceButtons.None;

            downloadFile(currentDir, files, destPath, allowResume, ref confirmReplaceResult);
            downloadFolder(currentDir, folders, destPath, allowResume, ref confirmReplaceResult);
        }

        private void downloadFile(string currentDir, List<File> files, string destPath, bool allowResume, ref frmConfirmFileReplace.ConfirmReplaceButtons confirmReplaceResult)
        {
            ProgressStatusChangedDelegate delegatePgrss = new ProgressStatusChangedDelegate(progressStatusChanged);

            // destPath must be non-empty because its last character is indexed directly. A
            // trailing backslash is stripped here, and a leading one is stripped from currentDir.
            if (destPath[destPath.Length - 1] == '\\') destPath = destPath.Substring(0, destPath.Length - 1);
            if (currentDir.Length > 0 && currentDir[0] == '\\') currentDir = currentDir.Substring(1);

            // CreateDirectory also creates missing parents, so nested folders from downloadFolder
            // work at any depth.
            if (!System.IO.Directory.Exists(destPath))
                System.IO.Directory.CreateDirectory(destPath);
        
            foreach (File file in files)
            {
                // Without allowResume, or when no local copy exists, each file is read from the
                // start.
                if (allowResume)
                {
                    // A local copy exists. The dialog's button mask depends on whether the local
                    // file is smaller than the card's copy.
                    if (System.IO.File.Exists(destPath + @"\" + file.Name))
                    {
                        System.IO.FileInfo defaultFileInfo = new System.IO.FileInfo(destPath + @"\" + file.Name);
                        long currentFileSize = defaultFileInfo.Length;
                        int enabledbuttons = 0;
                        if (currentFileSize < file.Size)
                        {
                            enabledbuttons = 127;
                        }
                        else
                        {
                            enabledbuttons = 123;
                        }

                        // The dialog appears only when no earlier choice applies. An All choice
                        // keeps it from appearing for the rest of the run, including files in
                        // subfolders.
                        if (confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.None)
                        {
                            string extention = string.Empty;
                            // If GetExtension throws, the extension stays empty, which affects
                            // only the icon lookup.
                            try
                            {
                                extention = System.IO.Path.GetExtension(file.Name);
                            }
                            catch
                            {
                            }
                           

                            frmConfirmFileReplace confirmReplace = new frmConfirmFileReplace();
                            confirmReplace.FileName = file.Name;
                            confirmReplace.SizeExisting = currentFileSize;
                            confirmReplace.DateExisting = defaultFileInfo.LastWriteTime.ToString();
                            confirmReplace.SizeNew = file.Size;
                            confirmReplace.DateNew = file.DateModified.ToString();
                            confirmReplace.enabledButtons = enabledbuttons;

                            // Tries the registered icon first and the shell icon as a fallback.
                            // The first icon of a complete pair is shown; otherwise no icon is
                            // set.
                            System.Drawing.Icon[] icon = FileTypeAndIcon.RegisteredFileType.GetIconFromExtension(extention);
                            if (icon == null || icon[0] == null || icon[1] == null)
                            {
                                icon = FileTypeAndIcon.RegisteredFileType.GetShellIconsFromExtension(extention);
                            }
                            if (icon != null && icon[0] != null && icon[1] != null)
                            {
                                confirmReplace.FileIcon = icon[0].ToBitmap();
                            }
                            else
                            {
                                confirmReplace.FileIcon = null;
                                
                            }

                            // The dialog is shown modally on the UI thread through UpdateUI, so
                            // this worker waits until it closes.
                            MethodInvoker mi = new MethodInvoker(delegate() { confirmReplace.ShowDialog(m_Owner); });
                            UpdateUI(mi);

                            confirmReplaceResult = confirmReplace.Result;

                            // Cancel ends this call's loop. The Cancel value remains in the shared
                            // ref value.
                            if (confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Cancel) return;

                        }

                        if (confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Skip
                            || confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.SkipAll)
                        {
                            //skip file
                        }
                        else if (confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Resume
                            || confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.ResumeAll)
                        {
                            // Resume reads only when the local file is smaller, passing true as
                            // the resume argument. An equal or larger local file is left
                            // untouched.
                            if (currentFileSize < file.Size)
                            {
                                Plc.SD.ReadFile(currentDir, file.Name, destPath, true, delegatePgrss);
                            }
                        }
                        else if (confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Overwrite
                            || confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.OverwriteAll)
                        {
                            Plc.SD.ReadFile(currentDir, file.Name, destPath, false, delegatePgrss);
                        }
                        
                    }
                    else
                    {
                        Plc.SD.ReadFile(currentDir, file.Name, destPath, false, delegatePgrss);
                    }
                }
                else
                {
                    Plc.SD.ReadFile(currentDir, file.Name, destPath, false, delegatePgrss);
                }
                   

                // Single-file choices reset to None so the next existing file prompts again. All
                // choices persist for the rest of the run.
                if (confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Overwrite
                    || confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Resume
                    || confirmReplaceResult == frmConfirmFileReplace.ConfirmReplaceButtons.Skip)
                {
                    confirmReplaceResult = frmConfirmFileReplace.ConfirmReplaceButtons.None;
                }
                    
            }
        }

        /// <summary>
        /// Mirrors the card tree locally: folder X is read from currentDir\X into destPath\X. It
        /// recurses depth first with the same shared choice.
        /// </summary>
        private void downloadFolder(string currentDir, List<Folder> folders, string destPath, bool allowResume, ref frmConfirmFileReplace.ConfirmReplaceButtons confirmReplaceResult)
        {
            foreach (Folder folder in folders)
            {
                downloadFile(currentDir + @"\" + folder.Name, folder.Files, destPath + @"\" + folder.Name, allowResume, ref confirmReplaceResult);
                downloadFolder(currentDir + @"\" + folder.Name, folder.Folders, destPath + @"\" + folder.Name, allowResume, ref confirmReplaceResult);
            }
        }

        /// <summary>
        /// Returns before any status change when destPath is not a recognised card folder.
        /// uploadCompleted still re-enables the GUI in that case.
        /// </summary>
        private void uploadFiles(List<string> files, string destPath)
        {
            int filesCounter = 0;

            if (!isEvteriaDirectory(destPath))
            {
                return;
            }

            m_Notifiy.StatusText = "Writting Files to SD";
            m_Notifiy.StatusTextColor = NORMAL_COLOR;
            m_Notifiy.ProgressMin = 0;
            m_Notifiy.ProgressMax = 100;
            m_Notifiy.ProgressValue = 0;
            m_GuiEnableState.Copy = false;
            m_GuiEnableState.Delete = false;
            m_GuiEnableState.Download = false;
            m_GuiEnableState.Files = false;
            m_GuiEnableState.Folders = false;
            m_GuiEnableState.Paste = false;
            m_GuiEnableState.Upload = false;
            m_GuiEnableState.Refresh = false;
            m_GuiEnableState.Backup = false;
            m_GuiEnableState.EraseAll = false;
            m_GuiEnableState.Abort = true;
            keepAlive = false;
            notify();
            GuiEnableStateChanged();
            BusyCursorVisibleChange(true);

            
            ProgressStatusChangedDelegate delegatePgrss = new ProgressStatusChangedDelegate(progressStatusChanged);
            // destPath is mapped straight to a folder here. isEvteriaDirectory instead joined it
            // to the home folder first, so the two can differ when a home folder is set.
            SdFolder sdFolder = GetSdFolderFromString(destPath);
            foreach (string file in files)
            {
                // The extension is uppercased because allowedExtention compares case-sensitively
                // against uppercase lists.
                string extention = getExtention(file).ToUpper();
                if (allowedExtention(sdFolder, extention))
                {
                    filesCounter++;

                    // Each file is read fully into memory before it is written to the card.
                    byte[] data = System.IO.File.ReadAllBytes(file); 
                    string fileName = System.IO.Path.GetFileName(file);
                    Plc.SD.WriteFile(sdFolder, fileName, data, delegatePgrss);
                }
            }

            //get list of files of the destination path
            if (filesCounter > 0)
            {
                // Only the destination folder's file list is refreshed, and only when at least one
                // file was written.
                reDirSpecificFolder(destPath);
                DirRelist();
            }

            // write number of files written being uploaded
            if (filesCounter == 1)
                m_Notifiy.StatusText = filesCounter.ToString() + " file was written to SD Card.";
            else
                m_Notifiy.StatusText = filesCounter.ToString() + " files were written to SD Card.";

            // Example: uploading 3 files with 2 allowed into Other gives "2 files were written to
            // SD Card. 1 file was ignored (allowed files extensions: CSV, TXT)." uploadCompleted
            // does not clear StatusText on success, so this summary stays shown.
            if (filesCounter != files.Count())
            {
                int errorCounter = files.Count() - filesCounter;

                if (errorCounter == 1)
                    m_Notifiy.StatusText = m_Notifiy.StatusText + " " + errorCounter.ToString() + " file was ignored (allowed files extensions: " + allowedExtentions(sdFolder) + ").";
                else
                    m_Notifiy.StatusText = m_Notifiy.StatusText + " " + errorCounter.ToString() + " files were ignored (allowed files extensions: " + allowedExtentions(sdFolder) + ").";
            }

            m_Notifiy.StatusTextColor = NORMAL_COLOR; 
            
            notify();
        }

        /// <summary>
        /// Splits each full path at its last backslash into folder and name. A path with no
        /// backslash makes Remove(-1) throw, which deleteCompleted reports as an error.
        /// </summary>
        private void deleteFiles(List<string> files)
        {
            m_Notifiy.StatusText = "Deleting Files";
            m_Notifiy.StatusTextColor = NORMAL_COLOR;
            m_Notifiy.ProgressMin = 0;
            m_Notifiy.ProgressMax = 100;
            m_Notifiy.ProgressValue = 0;
            m_GuiEnableState.Copy = false;
            m_GuiEnableState.Delete = false;
            m_GuiEnableState.Download = false;
            m_GuiEnableState.Files = false;
            m_GuiEnableState.Folders = false;
            m_GuiEnableState.Paste = false;
            m_GuiEnableState.Upload = false;
            m_GuiEnableState.Refresh = false;
            m_GuiEnableState.Backup = false;
            m_GuiEnableState.EraseAll = false;
            m_GuiEnableState.Abort = true;
            keepAlive = false;
            notify();
            GuiEnableStateChanged();
            BusyCursorVisibleChange(true);

            ProgressStatusChangedDelegate delegatePgrss = new ProgressStatusChangedDelegate(progressStatusChanged);
            string path = "";
            foreach (string file in files)
            {
                int lastIndexOf = file.LastIndexOf('\\');
                path = file.Remove(lastIndexOf);
                string name = file.Substring(lastIndexOf + 1);
                Plc.SD.DeleteFile(path, name, delegatePgrss);
            }

            // Only the folder of the last deleted entry is relisted.
            reDirSpecificFolder(path);

            DirRelist();
           
        }

        /// <summary>
        /// EndInvoke rethrows any exception from the worker. On failure the tree is kept, or an
        /// empty one is created, and relisted so the view still updates. In every case all actions
        /// are re-enabled, Abort is disabled, pings resume and the busy cursor is hidden.
        /// </summary>
        private void dirCompleted(IAsyncResult result)
        {
            try
            {
                ((MethodInvoker)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
                this.m_Notifiy.StatusText = "";
            }
            catch (Exception ex)
            {
                if(m_Folder == null)
                    m_Folder = new Folder();
                this.m_Notifiy.StatusText = "ERROR: " + ex.Message;
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
                DirRelist();
            }
            finally
            {
                m_GuiEnableState.Copy = true;
                m_GuiEnableState.Delete = true;
                m_GuiEnableState.Download = true;
                m_GuiEnableState.Files = true;
                m_GuiEnableState.Folders = true;
                m_GuiEnableState.Paste = true;
                m_GuiEnableState.Upload = true;
                m_GuiEnableState.Refresh = true;
                m_GuiEnableState.Backup = true;
                m_GuiEnableState.EraseAll = true;
                m_GuiEnableState.Abort = false;
                keepAlive = true;
                notify();
                GuiEnableStateChanged();
                BusyCursorVisibleChange(false);
            }
        }

        /// <summary>
        /// Unlike the other completion callbacks, success leaves StatusText untouched, so the
        /// upload summary stays visible. Failure replaces it with the ERROR text.
        /// </summary>
        private void uploadCompleted(IAsyncResult result)
        {
            try
            {
                ((uploadFilesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
            }
            catch (Exception ex)
            {
                this.m_Notifiy.StatusText = "ERROR: " + ex.Message;
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
            }
            finally
            {
                m_GuiEnableState.Copy = true;
                m_GuiEnableState.Delete = true;
                m_GuiEnableState.Download = true;
                m_GuiEnableState.Files = true;
                m_GuiEnableState.Folders = true;
                m_GuiEnableState.Paste = true;
                m_GuiEnableState.Upload = true;
                m_GuiEnableState.Refresh = true;
                m_GuiEnableState.Backup = true;
                m_GuiEnableState.EraseAll = true;
                m_GuiEnableState.Abort = false;
                keepAlive = true;
                notify();
                GuiEnableStateChanged();
                BusyCursorVisibleChange(false);
            }
           
        }

        /// <summary>
        /// Restores the GUI the same way as dirCompleted but without relisting, since a download
        /// only reads from the card.
        /// </summary>
        private void downloadCompleted(IAsyncResult result)
        {
            MethodInvoker callback = null;
            try
            {
                System.Runtime.Remoting.Messaging.AsyncResult asyncResult = (System.Runtime.Remoting.Messaging.AsyncResult)result;
                downloadFilesAndFoldersDelegate del = (downloadFilesAndFoldersDelegate)asyncResult.AsyncDelegate;

                // The AsyncState carries the caller's completion callback. It runs only when the
                // download succeeded, so an error or abort text stays shown.
                callback = (MethodInvoker)asyncResult.AsyncState;

                del.EndInvoke(result);
                this.m_Notifiy.StatusText = "";
            }
            catch (Exception ex)
            {
                callback = null;
                this.m_Notifiy.StatusText = "ERROR: " + ex.Message;
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
            }
            finally
            {
                m_GuiEnableState.Copy = true;
                m_GuiEnableState.Delete = true;
                m_GuiEnableState.Download = true;
                m_GuiEnableState.Files = true;
                m_GuiEnableState.Folders = true;
                m_GuiEnableState.Paste = true;
                m_GuiEnableState.Upload = true;
                m_GuiEnableState.Refresh = true;
                m_GuiEnableState.Backup = true;
                m_GuiEnableState.EraseAll = true;
                m_GuiEnableState.Abort = false;
                keepAlive = true;
                notify();
                GuiEnableStateChanged();
                BusyCursorVisibleChange(false);

                // The callback starts only after the GUI flags and events have been raised.
                // BeginInvoke runs it on a thread-pool thread, not on the UI thread.
                if (callback != null)
                {
                    callback.BeginInvoke(null, null);
                }
            }

           
        }

        /// <summary>
        /// Success clears the status and failure shows ERROR with the exception message. On success
        /// the worker has already relisted the tree.
        /// </summary>
        private void deleteAllFilesCompleted(IAsyncResult result)
        {
            try
            {
                ((deleteFilesAndFoldersDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
                this.m_Notifiy.StatusText = "";
            }
            catch (Exception ex)
            {
                this.m_Notifiy.StatusText = "ERROR: " + ex.Message;
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
            }
            finally
            {
                m_GuiEnableState.Copy = true;
                m_GuiEnableState.Delete = true;
                m_GuiEnableState.Download = true;
                m_GuiEnableState.Files = true;
                m_GuiEnableState.Folders = true;
                m_GuiEnableState.Paste = true;
                m_GuiEnableState.Upload = true;
                m_GuiEnableState.Refresh = true;
                m_GuiEnableState.Backup = true;
                m_GuiEnableState.EraseAll = true;
                m_GuiEnableState.Abort = false;
                keepAlive = true;
                notify();
                GuiEnableStateChanged();
                BusyCursorVisibleChange(false);
            }

          
        }

        /// <summary>
        /// Follows the same pattern as deleteAllFilesCompleted for deletes by full path.
        /// </summary>
        private void deleteCompleted(IAsyncResult result)
        {
            try
            {
                ((deleteFilesDelegate)((System.Runtime.Remoting.Messaging.AsyncResult)result).AsyncDelegate).EndInvoke(result);
                this.m_Notifiy.StatusText = "";
            }
            catch (Exception ex)
            {
                this.m_Notifiy.StatusText = "ERROR: " + ex.Message;
                this.m_Notifiy.StatusTextColor = ERROR_COLOR;
            }
            finally
            {
                m_GuiEnableState.Copy = true;
                m_GuiEnableState.Delete = true;
                m_GuiEnableState.Download = true;
                m_GuiEnableState.Files = true;
                m_GuiEnableState.Folders = true;
                m_GuiEnableState.Paste = true;
                m_GuiEnableState.Upload = true;
                m_GuiEnableState.Refresh = true;
                m_GuiEnableState.Backup = true;
                m_GuiEnableState.EraseAll = true;
                m_GuiEnableState.Abort = false;
                keepAlive = true;
                notify();
                GuiEnableStateChanged();
                BusyCursorVisibleChange(false);
            }
        }


        /// <summary>
        /// Returns the text after the last dot, so a.tar.csv gives csv. A name without a dot
        /// returns the whole name, which only matches a list containing it or *.*.
        /// </summary>
        private string getExtention(string filename)
        {
            string[] splitted = filename.Split(new char[] { '.' });
            return splitted[splitted.Length - 1];
        }

        /// <summary>
        /// Gives a comma-separated extension list per card folder, used both for filtering uploads
        /// and in the ignored-files message. Sc_Other allows anything through *.*. Any folder not
        /// listed, including Error, gets no extensions, so every upload there is ignored.
        /// </summary>
        private string allowedExtentions(SdFolder sdFolder)
        {
            switch (sdFolder)
            {
                case SdFolder.Evteria:
                    return "UAL";

                case SdFolder.Files:
                case SdFolder.Files_Excel:
                case SdFolder.Files_Messages:
                case SdFolder.Files_Paths:
                case SdFolder.Files_Tables:
                    return "UDT, FDT";

                case SdFolder.Log:
                    return "ULG";

                case SdFolder.Other:
                case SdFolder.Other_Excel:
                case SdFolder.Other_Messages:
                case SdFolder.Other_Paths:
                case SdFolder.Other_Tables:
                    return "CSV, TXT";

                case SdFolder.Sc_Target:
                case SdFolder.Sc_Target_Applications:
                case SdFolder.Sc_Target_Full:
                case SdFolder.Sc_Target_Scripts:
                case SdFolder.Sc_Target_UIs:
                    return "UTR";

                case SdFolder.Backup:
                    return "UDB";

                case SdFolder.Programs:
                    return "O13, O35, O57, O10, O43, O70, C13, C35, C57, C10, C43, C70";

                case SdFolder.Sc_Source:
                    return "V13, V35, V57, V10, V43, V70";

                case SdFolder.Sc_Other:
                    return "*.*";

                default:
                    return "";
            }
        }

        private bool allowedExtention(SdFolder sdFolder, string extention)
        {
            // Splits on commas and spaces and drops empty entries, so "CSV, TXT" becomes CSV and
            // TXT. The membership test is exact and case-sensitive.
            string[] ext = allowedExtentions(sdFolder).Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (ext.Contains("*.*")) return true;
            else if (ext.Contains(extention)) return true;

            return false;
        }

        /// <summary>
        /// Progress sink handed to every Plc.SD call, running on the calling worker's thread. Range
        /// sets the whole range, Step only the value, and Final jumps to the maximum. Any other
        /// notification type only re-raises OnNotify with the values unchanged.
        /// </summary>
        private void progressStatusChanged(RequestProgress requestProgree)
        {
            switch (requestProgree.NotificationType)
            {
                case RequestProgress.en_NotificationType.Range:
                    this.m_Notifiy.ProgressMin = requestProgree.Minimum;
                    this.m_Notifiy.ProgressMax = requestProgree.Maximum;
                    this.m_Notifiy.ProgressValue = requestProgree.Value;
                    this.m_Notifiy.StatusText = requestProgree.Text;
                    break;
                case RequestProgress.en_NotificationType.Step:
                    this.m_Notifiy.ProgressValue = requestProgree.Value;
                    this.m_Notifiy.StatusText = requestProgree.Text;
                    break;
                case RequestProgress.en_NotificationType.Final:
                    this.m_Notifiy.ProgressValue = requestProgree.Maximum;
                    this.m_Notifiy.StatusText = requestProgree.Text;
                    break;
            }

            notify();

        }

        /// <summary>
        /// Timer callback, run on a thread-pool thread. It sends "ID" only while idle and
        /// connected, and every exception is swallowed, since an unhandled exception in a timer
        /// callback would end the process.
        /// </summary>
        private void connectionKeepAlive(Object source)
        {
            try
            {
                if (keepAlive)
                {
                    if (m_Plc != null && m_Plc.PLCChannel != null && m_Plc.PLCChannel.Connected)
                    {
                        Plc.SendString("ID");
                    }
                }
            }
            catch
            { 

            }
        }

       #endregion


        #region Private Helper Class
        /// <summary>
        /// Mutable status record shared with OnNotify subscribers. Its fields change on worker
        /// threads while subscribers may be reading them.
        /// </summary>
        internal class Notifiy
        {
            internal string StatusText;
            internal Color StatusTextColor;
            internal int ProgressMin;
            internal int ProgressMax;
            internal int ProgressValue;
            internal bool ShowProgress;
        }

        /// <summary>
        /// One flag per GUI action. Workers clear all but Abort and set Abort; completion callbacks
        /// set all but Abort and clear Abort; a null PLC clears every flag.
        /// </summary>
        internal class GuiEnableState
        {
            internal bool Refresh;
            internal bool Abort;
            internal bool Download;
            internal bool Upload;
            internal bool Copy;
            internal bool Paste;
            internal bool Delete;
            internal bool Folders;
            internal bool Files;
            internal bool Backup;
            internal bool EraseAll;
        }

        #region Delegates

        /// <summary>
        /// These signatures match the private workers, so BeginInvoke takes the extra callback and
        /// state arguments. The completion callbacks cast AsyncDelegate back to these types for
        /// EndInvoke.
        /// </summary>
        internal delegate void deleteFilesAndFoldersDelegate(string currentDir, List<File> files, List<Folder> folders);
        internal delegate void deleteFilesDelegate(List<string> files);
        internal delegate void downloadFilesAndFoldersDelegate(string currentDir, List<File> files, List<Folder> folders, string destPath, bool allowResume);
        internal delegate void uploadFilesDelegate(List<string> files, string destPath);

        #endregion



        #endregion
    }
}
