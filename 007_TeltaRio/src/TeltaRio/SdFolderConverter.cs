/*
 * Copies the device folders of an SD card into a timestamped backup, converts device files to USD
 * files and USD files to Excel files, and reports progress through one event. Backup copies the
 * files of each folder in GlobalUtils.SD_FolderPaths from SourcePath to DestinationPath\SD Card
 * Backup\<DateTimeString>. Convert reads either that backup (SD card import, so Backup must run
 * first with the same DateTimeString) or SourcePath directly (local folder import). Both routes
 * run two phases: device files go to DestinationPath\Converted USD Files\<DateTimeString>, then
 * every USD file found there goes to DestinationPath\Converted Excel Files\<DateTimeString>. The
 * Abort flag is checked before each file and ends the running method early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using VelmeVan;
using TeltaRio.FilesConvert;
using TeltaRio.FolderImport;

namespace TeltaRio
{
    /// <summary>
    /// An instance carries one run's paths and options; the properties are read when Backup or
    /// Convert runs, not when the object is built, so they can still be changed in between.
    /// </summary>
    class SdFolderConverter
    {
        //===============================================
        // Consts
        //===============================================
        private enum SourceFileType { UnconvertedSdFiles, ConvertedUsdFiles }

        /// <summary>
        /// Folder names placed under DestinationPath, each followed by a DateTimeString subfolder,
        /// so runs with different stamps write to separate folders.
        /// </summary>
        string BACKUP_FOLDER    = "SD Card Backup";
        string EXCEL_FOLDER     = "Converted Excel Files";
        string USD_FOLDER       = "Converted USD Files";

        /// <summary>
        /// Compared against Path.GetExtension(...).ToLower(), so these must stay lowercase with the
        /// leading dot; file names match whatever their case.
        /// </summary>
        const string FILE_EXTENSION_ALARMS = ".ual";
        const string FILE_EXTENSION_LOG = ".ulg";
        const string FILE_EXTENSION_DATA_TABLES = ".udt";
        const string FILE_EXTENSION_FULL_DATA_TABLES = ".fdt";
        const string FILE_EXTENSION_TRENDS = ".utr";
        const string FILE_EXTENSION_USD = ".usd";

        //===============================================
        // Properties
        //===============================================
        public bool OpenFolderOnComplete { get; set; }
        /// <summary>
        /// When true, Backup deletes each copied file whose extension is a supported device
        /// extension; other files are copied but left in place.
        /// </summary>
        public bool DeleteSourceFiles { get; set; }
        /// <summary>
        /// For SD card import only Backup reads this, because convertFromSdCard takes its input
        /// from the backup under DestinationPath; for local folder import it is the root that is
        /// scanned.
        /// </summary>
        public string SourcePath { get; set; }
        /// <summary>
        /// Must be non-empty: every method indexes its last character to strip a trailing
        /// backslash, and that index is out of range on an empty string.
        /// </summary>
        public string DestinationPath { get; set; }
        /// <summary>
        /// Name of the stamp subfolder under each output folder; convertFromSdCard finds its input
        /// only if Backup ran with the same value.
        /// </summary>
        public string DateTimeString { get; set; }
        /// <summary>
        /// Once true, the running method sends an 'Aborted by user' progress message and returns
        /// without a Completed notification. Nothing in this class clears it, so a reused instance
        /// stays aborted.
        /// </summary>
        public bool Abort { get; set; }
        public FolderImport.MainView.ImportType ImportType { get; set; }

        //===============================================
        // Events
        //===============================================
        public delegate void ProgressStatusChangedDelegate(RequestProgress requestProgress);
        /// <summary>
        /// Sent as SetMinMax at the start of a phase, ProgressChanged before each file and
        /// Completed at the end of a finished phase; Convert sends one such sequence per phase, so
        /// the bar restarts between USD and Excel conversion.
        /// </summary>
        public event ProgressStatusChangedDelegate OnProgressChange;

        //===============================================
        // Constructors
        //===============================================
        public SdFolderConverter(bool openFolderOnComplete, bool deleteSourceFiles, string sourcePath, string destinationPath, 
                                    string dateTimeString, FolderImport.MainView.ImportType importType)
        {
            OpenFolderOnComplete    = openFolderOnComplete;
            DeleteSourceFiles       = deleteSourceFiles;
            SourcePath              = sourcePath;
            DestinationPath         = destinationPath;
            ImportType              = importType;
            DateTimeString          = dateTimeString;
        }

        //===============================================
        // Private Methods
        //===============================================
        private void prvFillFilesToConvertList(string targetDirectory, List<string> filesToConvert, SourceFileType sourceFileType)
        {
            // Process the list of files found in the directory.
            string[] fileEntries = Directory.GetFiles(targetDirectory);
            // A folder's files are added before any of its subfolders are visited, so the
            // conversion loops follow a depth-first order. The list is only appended to, which is
            // why callers clear it between phases.
            foreach (string fileName in fileEntries)
            {
                // The filter is chosen per file: device extensions for the first phase, only .usd
                // for the second.
                if (sourceFileType == SourceFileType.UnconvertedSdFiles)
                {
                    if (IsFileSupportedSDFile(fileName) == true)
                    {
                        filesToConvert.Add(fileName);
                    }
                }
                else
                {
                    if (IsUSDFile(fileName) == true)
                    {
                        filesToConvert.Add(fileName);
                    }
                }
            }

            // Recurse into subdirectories of this directory.
            string[] subdirectoryEntries = Directory.GetDirectories(targetDirectory);
            // Recursion has no depth limit, and any exception from Directory.GetFiles or
            // GetDirectories, such as denied access, propagates out to the caller.
            foreach (string subdirectory in subdirectoryEntries)
                prvFillFilesToConvertList(subdirectory, filesToConvert, sourceFileType);
        }

        /// <summary>
        /// The null check lets the converter run with no handler attached; handlers run
        /// synchronously on the calling thread before the conversion continues.
        /// </summary>
        private void ProgressChange(RequestProgress pr)
        {
            if(OnProgressChange != null)
            {
                OnProgressChange(pr);
            }
        }

        /// <summary>
        /// Example: 'LOG01.ULG' gives '.ulg' and is accepted; a name with no extension gives an
        /// empty string and is rejected; '.usd' is not in this set, so converted files are not
        /// picked up as device files.
        /// </summary>
        internal bool IsFileSupportedSDFile(string pFileName)
        {
            string ext = Path.GetExtension(pFileName).ToLower();

            if (ext == FILE_EXTENSION_ALARMS || ext == FILE_EXTENSION_DATA_TABLES || ext == FILE_EXTENSION_LOG || 
                ext == FILE_EXTENSION_TRENDS || ext == FILE_EXTENSION_FULL_DATA_TABLES)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Used for the second phase; its single extension does not overlap the device extensions,
        /// so the two scans select disjoint files.
        /// </summary>
        internal bool IsUSDFile(string pFileName)
        {
            string ext = Path.GetExtension(pFileName).ToLower();

            if (ext == FILE_EXTENSION_USD)
            {
                return true;
            }
            return false;
        }

        //===============================================
        // Public Methods
        //===============================================
        public int Backup()
        {
            // Counts files actually copied; it is returned only when the run is not aborted, since
            // an abort returns -1.
            int count = 0;

            // The maximum counts every file under SourcePath recursively, while the loop copies
            // only the top-level files of the listed folders, so Value can stay below Maximum
            // until the Completed step sets it equal.
            int numOfFilesToBackup = Directory.GetFiles(SourcePath, "*.*",  SearchOption.AllDirectories).Length;

            RequestProgress rp = new RequestProgress();
            rp.Minimum = 0;
            rp.Maximum = numOfFilesToBackup;
            rp.NotificationType = RequestProgress.en_NotificationType.SetMinMax;
            rp.Text = "";
            rp.Value = 0; 
            ProgressChange(rp);

            // Each name in GlobalUtils.SD_FolderPaths is looked up under SourcePath; missing
            // folders and folders with no files are skipped without creating a destination folder.
            foreach (string strFolderName in GlobalUtils.SD_FolderPaths)
            {
                if (Abort == true)
                {
                    rp.Text = "Aborted by user";
                    rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                    ProgressChange(rp);
                    return -1;
                }

                // GetFullPath resolves a relative SourcePath against the current directory.
                // Example: 'E:\' stays 'E:\', is trimmed to 'E:', then becomes 'E:\' plus the
                // folder name.
                string sourceFolderName = Path.GetFullPath(SourcePath);

                if (sourceFolderName[sourceFolderName.Length - 1] == '\\')
                {
                    sourceFolderName = sourceFolderName.Remove(sourceFolderName.Length - 1);
                }
                sourceFolderName = sourceFolderName + "\\" + strFolderName;

                string destinationFolderName = DestinationPath;

                if (destinationFolderName[destinationFolderName.Length - 1] == '\\')
                {
                    destinationFolderName = destinationFolderName.Remove(destinationFolderName.Length - 1);
                }
                // Example: DestinationPath 'C:\Data\' with DateTimeString S and folder F gives
                // 'C:\Data\SD Card Backup\S\F'.
                destinationFolderName = destinationFolderName + "\\" + BACKUP_FOLDER + "\\" + DateTimeString + "\\" + strFolderName;


                if (System.IO.Directory.Exists(sourceFolderName))
                {
                    // Only files directly in the folder are copied; its subfolders are not
                    // visited.
                    string[] str_files = System.IO.Directory.GetFiles(sourceFolderName);

                    if (str_files.Length > 0)
                    {
                        if (!System.IO.Directory.Exists(destinationFolderName))
                        {
                            System.IO.Directory.CreateDirectory(destinationFolderName);
                        }

                        foreach (string strFileName in str_files)
                        {
                            if (Abort == true)
                            {
                                rp.Text = "Aborted by user";
                                rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                                ProgressChange(rp);
                                return -1;
                            }

                            rp.Text = "Backing up '" + strFileName + "'";
                            rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                            ProgressChange(rp);

                            // Remove the read-only attribute
                            System.IO.File.SetAttributes(strFileName, System.IO.FileAttributes.Normal);
                            // The overwrite flag replaces a file of the same name left by an
                            // earlier run with the same stamp.
                            System.IO.File.Copy(strFileName, (destinationFolderName + "\\" + Path.GetFileName(strFileName)), true);
                            if (DeleteSourceFiles == true)
                            {
                                // Deletion comes only after the copy succeeded, since a failed
                                // copy throws before this point; a failed delete is ignored and
                                // the file still counts as backed up.
                                if (IsFileSupportedSDFile(strFileName) == true)
                                {
                                    try 
                                    {
                                        System.IO.File.Delete(strFileName);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            count++;
                            // This second notification sends the increased Value with the same
                            // text.
                            rp.Value++;
                            ProgressChange(rp);
                        }
                    }
                }
            }

            rp.NotificationType = RequestProgress.en_NotificationType.Completed;
            // Forces the bar to full even when fewer files were copied than were counted.
            rp.Value = rp.Maximum;
            rp.Text = "";
            ProgressChange(rp);

            return count;
        }

        /// <summary>
        /// On success the list holds the USD folder and the Excel folder, followed by a log path
        /// and message pair for each phase that had failures. At every abort point the list is
        /// still empty. For a local folder holding only USD files it holds just SourcePath.
        /// </summary>
        public List<string> Convert()
        {
            // Every ImportType other than SD_Card takes the local folder route.
            if (ImportType == FolderImport.MainView.ImportType.SD_Card)
            {
                return convertFromSdCard();
            }
            else
            {
                return convertFromLocalFolder();
            }
        }

        /// <summary>
        /// Takes its input from the backup under DestinationPath rather than from SourcePath, so it
        /// depends on Backup having run with the same DateTimeString.
        /// </summary>
        private List<string> convertFromSdCard()
        {
            SdfToUsdConverter convertSDFiles = new SdfToUsdConverter();
            UsdToExcelConverter convertUsdFiles = new UsdToExcelConverter();
            List<string> filesToConvert = new List<string>();
            List<string> returnedValues = new List<string>();
            string ExcelFllesPath = "";
            string USDFilesPath = "";
            bool usdFilesAreConvertedSuccesfully = true;
            string usdFilesAreConvertedSuccesfullyPath = "";

            #region initialize source and destination folders

                string destinationFolderName = DestinationPath;
            
                if (destinationFolderName[destinationFolderName.Length - 1] == '\\')
                {
                    destinationFolderName = destinationFolderName.Remove(destinationFolderName.Length - 1);
                }
                // The trailing backslash is kept here; the failed-file path below trims it before
                // appending the relative subfolder.
                destinationFolderName = destinationFolderName + "\\" + USD_FOLDER + "\\" + DateTimeString + "\\";

                if (!System.IO.Directory.Exists(destinationFolderName))
                {
                    System.IO.Directory.CreateDirectory(destinationFolderName);
                }
                
                string sourceFolderName = DestinationPath;

                if (sourceFolderName[sourceFolderName.Length - 1] == '\\')
                {
                    sourceFolderName = sourceFolderName.Remove(sourceFolderName.Length - 1);
                }
                // The same folder Backup wrote to, with no trailing backslash, so its length
                // equals the prefix of every file path the scan returns.
                sourceFolderName = sourceFolderName + "\\" + BACKUP_FOLDER + "\\" + DateTimeString;

                USDFilesPath = sourceFolderName;
            #endregion

            // A recursive scan of the whole backup, so files from every backed-up folder are
            // converted in one pass.
            prvFillFilesToConvertList(sourceFolderName, filesToConvert, SourceFileType.UnconvertedSdFiles);

            RequestProgress rp = new RequestProgress();
            rp.Minimum = 0;
            rp.Maximum = filesToConvert.Count;
            rp.NotificationType = RequestProgress.en_NotificationType.SetMinMax;
            rp.Text = "";
            rp.Value = 0; 
            ProgressChange(rp);

            foreach (string fileToConvert in filesToConvert)
            {
                if(Abort == true)
                {
                    rp.Text = "Aborted by user";
                    rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                    ProgressChange(rp);
                    return returnedValues;
                }

                rp.Text = "Converting '" + Path.GetFileName(fileToConvert) + "' file to USD format";
                rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                ProgressChange(rp);

                bool fileIsCorrupted;
                convertSDFiles.Convert(sourceFolderName, fileToConvert, destinationFolderName, out fileIsCorrupted);
                // The converter writes ErrorLog.txt in the file's mirrored subfolder. This is set
                // whenever the failure flag turns false, so it is never empty when read below.
                if (fileIsCorrupted)
                {
                    // Example: destination 'C:\Data\Converted USD Files\S\' and file 'C:\Data\SD
                    // Card Backup\S\F\a.utr' give the directory 'C:\Data\SD Card Backup\S\F';
                    // removing the source prefix leaves '\F', so the path becomes
                    // 'C:\Data\Converted USD Files\S\F'. Only the folder of the last failing file
                    // is kept.
                    usdFilesAreConvertedSuccesfullyPath = destinationFolderName.TrimEnd('\\') + Path.GetDirectoryName(fileToConvert).Remove(0, sourceFolderName.Length);
                }
                // A single failure keeps the flag false for the rest of the run.
                usdFilesAreConvertedSuccesfully = usdFilesAreConvertedSuccesfully && (!fileIsCorrupted);


                // Value is raised without a notification; the next file's ProgressChanged message
                // carries it.
                rp.Value++;
            }

            rp.NotificationType = RequestProgress.en_NotificationType.Completed;
            rp.Value = rp.Maximum;
            rp.Text = "";
            ProgressChange(rp);
            
            //clear the list to prepare for next phase

            filesToConvert.Clear();
            // Phase two uses the USD output folder as its root; this string still ends with a
            // backslash and becomes the first entry of the returned list.
            sourceFolderName = destinationFolderName;
            // Scans recursively for .usd files, so USD files already in this stamped folder from
            // an earlier run with the same stamp are converted as well.
            prvFillFilesToConvertList(sourceFolderName, filesToConvert, SourceFileType.ConvertedUsdFiles);

            #region initialize source and destination folders
            
                destinationFolderName = DestinationPath;
            
                if (destinationFolderName[destinationFolderName.Length - 1] == '\\')
                {
                    destinationFolderName = destinationFolderName.Remove(destinationFolderName.Length - 1);
                }
                // No trailing backslash here, so the Excel log path below is built by appending
                // '\ErrorLog.txt' directly.
                destinationFolderName = destinationFolderName + "\\" + EXCEL_FOLDER + "\\" + DateTimeString;

                ExcelFllesPath = destinationFolderName;

                if (!System.IO.Directory.Exists(destinationFolderName))
                {
                    System.IO.Directory.CreateDirectory(destinationFolderName);
                }

            #endregion initialize source and destination folders

            // A fresh progress object restarts the bar for the Excel phase.
            rp = new RequestProgress();
            rp.Minimum = 0;
            rp.Maximum = filesToConvert.Count;
            rp.NotificationType = RequestProgress.en_NotificationType.SetMinMax;
            rp.Text = "";
            rp.Value = 0; 
            ProgressChange(rp);

            List<string> errorList = new List<string>();

            foreach (string fileToConvert in filesToConvert)
            {
                if (Abort == true)
                {
                    rp.Text = "Aborted by user";
                    rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                    ProgressChange(rp);
                    return returnedValues;
                }
                rp.Text = "Converting '" + Path.GetFileName(fileToConvert) + "' file to Excel Format";
                rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                ProgressChange(rp);

                bool isFileCorrupted;

                convertUsdFiles.Convert(sourceFolderName, fileToConvert, destinationFolderName, out isFileCorrupted);
                if (isFileCorrupted == true)
                {
                    // Only the file name is kept for the message, so files in different subfolders
                    // are listed by name alone.
                    errorList.Add(Path.GetFileName(fileToConvert));
                }

                rp.Value++;
            }

            rp.NotificationType = RequestProgress.en_NotificationType.Completed;
            rp.Value = rp.Maximum;
            rp.Text = "";
            ProgressChange(rp);

            // The two folder entries come first; each optional error adds a log path followed by
            // its message.
            returnedValues.Add(sourceFolderName);
            returnedValues.Add(destinationFolderName);

            if (errorList.Count > 0)
            {
                returnedValues.Add(destinationFolderName + "\\ErrorLog.txt");
                StringBuilder sbErrMsg = new StringBuilder();
                sbErrMsg.Append("The following files could not be converted to Excel:\r\n\r\n");
                foreach (string file in errorList)
                {
                    sbErrMsg.Append(file);
                    sbErrMsg.Append("\r\n");
                }
                sbErrMsg.Append("\r\n");
                sbErrMsg.Append("For more details see ErrorLog.txt file.");
                returnedValues.Add(sbErrMsg.ToString());
            }

            if (usdFilesAreConvertedSuccesfully == false)
            {
                // Strips one trailing backslash so that appending '\ErrorLog.txt' does not double
                // it.
                if (usdFilesAreConvertedSuccesfullyPath[usdFilesAreConvertedSuccesfullyPath.Length - 1] == '\\')
                {
                    usdFilesAreConvertedSuccesfullyPath = usdFilesAreConvertedSuccesfullyPath.Remove(usdFilesAreConvertedSuccesfullyPath.Length - 1);
                }
                returnedValues.Add(usdFilesAreConvertedSuccesfullyPath + "\\ErrorLog.txt");
                StringBuilder sbErrMsg = new StringBuilder();
                sbErrMsg.Append("Some USD files are corrupted or have missing data\r\n");
                sbErrMsg.Append("For more details see ErrorLog.txt file.");

                returnedValues.Add(sbErrMsg.ToString());
            }

            return returnedValues;
        }

        /// <summary>
        /// Chooses by the mix of files under SourcePath: only USD files means nothing is converted,
        /// only device files runs both phases, and none or both throw ApplicationException.
        /// </summary>
        private List<string> convertFromLocalFolder()
        {
            SdfToUsdConverter convertSDFiles                = new SdfToUsdConverter();
            UsdToExcelConverter convertUsdFiles             = new UsdToExcelConverter();
            List<string> filesToConvert                     = new List<string>();
            List<string> returnedValues                     = new List<string>();
            string ExcelFllesPath                           = "";
            string USDFilesPath                             = "";
            bool usdFilesAreConvertedSuccesfully            = true;
            string usdFilesAreConvertedSuccesfullyPath      = "";

            #region initialize destination folders

            string destinationFolderName = DestinationPath;

            if (destinationFolderName[destinationFolderName.Length - 1] == '\\')
            {
                destinationFolderName = destinationFolderName.Remove(destinationFolderName.Length - 1);
            }

            // Created before the file checks, so DestinationPath exists even when the method then
            // throws.
            if (!Directory.Exists(destinationFolderName))
            {
                Directory.CreateDirectory(destinationFolderName);
            }

            #endregion

            #region check if source folder contains a usd files
            // A '*.usd' pattern with a three-character extension also matches longer extensions
            // that begin with 'usd', which IsUSDFile would reject.
            string[] cnvtedUsdFiles= Directory.GetFiles(SourcePath, "*.usd", System.IO.SearchOption.AllDirectories);


            prvFillFilesToConvertList(SourcePath, filesToConvert, SourceFileType.UnconvertedSdFiles);
            
            // Existing USD files are taken as already converted: progress jumps from 0 to 100, no
            // Excel conversion runs and only SourcePath is returned.
            if (cnvtedUsdFiles.Length > 0 && filesToConvert.Count() == 0)
            {
                RequestProgress rp = new RequestProgress();
                rp.Minimum = 0;
                rp.Maximum = 100;
                rp.NotificationType = RequestProgress.en_NotificationType.SetMinMax;
                rp.Text = "";
                rp.Value = 0;
                ProgressChange(rp);
                rp.Value = 100;
                rp.NotificationType = RequestProgress.en_NotificationType.Completed;
                ProgressChange(rp);

                returnedValues.Add(SourcePath);
                
                return returnedValues;
            }
            else if ((filesToConvert.Count() > 0 && cnvtedUsdFiles.Length == 0))
            {
                #region initialize source and destination folders

                if (destinationFolderName[destinationFolderName.Length - 1] == '\\')
                {
                    destinationFolderName = destinationFolderName.Remove(destinationFolderName.Length - 1);
                }
                // Output goes under DestinationPath as in the SD card route, but the input root is
                // SourcePath itself and no backup copy is made.
                destinationFolderName = destinationFolderName + "\\" + USD_FOLDER + "\\" + DateTimeString + "\\";

                if (!System.IO.Directory.Exists(destinationFolderName))
                {
                    System.IO.Directory.CreateDirectory(destinationFolderName);
                }

                string sourceFolderName = SourcePath;
                
                // Trimmed so its length matches the prefix of the scanned file paths, which the
                // failed-file path below strips off.
                if (sourceFolderName[sourceFolderName.Length - 1] == '\\')
                {
                    sourceFolderName = sourceFolderName.Remove(sourceFolderName.Length - 1);
                }

                USDFilesPath = sourceFolderName;
                #endregion

                RequestProgress rp = new RequestProgress();
                rp.Minimum = 0;
                rp.Maximum = filesToConvert.Count;
                rp.NotificationType = RequestProgress.en_NotificationType.SetMinMax;
                rp.Text = "";
                rp.Value = 0;
                ProgressChange(rp);

                foreach (string fileToConvert in filesToConvert)
                {
                    if (Abort == true)
                    {
                        rp.Text = "Aborted by user";
                        rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                        ProgressChange(rp);
                        return returnedValues;
                    }

                    rp.Text = "Converting '" + Path.GetFileName(fileToConvert) + "' file to USD format";
                    rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                    ProgressChange(rp);

                    bool fileIsCorrupted;
                    convertSDFiles.Convert(sourceFolderName, fileToConvert, destinationFolderName, out fileIsCorrupted);
                    if (fileIsCorrupted)
                    {
                        // Example: with SourcePath 'C:\In' and file 'C:\In\F\a.ulg', the relative
                        // part '\F' is appended to the trimmed USD folder.
                        usdFilesAreConvertedSuccesfullyPath = destinationFolderName.TrimEnd('\\') + Path.GetDirectoryName(fileToConvert).Remove(0, sourceFolderName.Length);
                    }
                    usdFilesAreConvertedSuccesfully = usdFilesAreConvertedSuccesfully && (!fileIsCorrupted);

                    rp.Value++;
                }

                rp.NotificationType = RequestProgress.en_NotificationType.Completed;
                rp.Value = rp.Maximum;
                rp.Text = "";
                ProgressChange(rp);

                //clear the list to prepare for next phase

                filesToConvert.Clear();
                // From here the steps match the SD card route: scan the USD folder, convert into
                // the stamped Excel folder and collect errors.
                sourceFolderName = destinationFolderName;
                prvFillFilesToConvertList(sourceFolderName, filesToConvert, SourceFileType.ConvertedUsdFiles);

                #region initialize source and destination folders

                destinationFolderName = DestinationPath;

                if (destinationFolderName[destinationFolderName.Length - 1] == '\\')
                {
                    destinationFolderName = destinationFolderName.Remove(destinationFolderName.Length - 1);
                }
                destinationFolderName = destinationFolderName + "\\" + EXCEL_FOLDER + "\\" + DateTimeString;

                
                ExcelFllesPath = destinationFolderName;
                USDFilesPath = sourceFolderName;

                if (!System.IO.Directory.Exists(destinationFolderName))
                {
                    System.IO.Directory.CreateDirectory(destinationFolderName);
                }

                #endregion

                rp = new RequestProgress();
                rp.Minimum = 0;
                rp.Maximum = filesToConvert.Count;
                rp.NotificationType = RequestProgress.en_NotificationType.SetMinMax;
                rp.Text = "";
                rp.Value = 0;
                ProgressChange(rp);

                List<string> errorList = new List<string>();
                foreach (string fileToConvert in filesToConvert)
                {
                    if (Abort == true)
                    {
                        rp.Text = "Aborted by user";
                        rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                        ProgressChange(rp);
                        return returnedValues;
                    }

                    rp.Text = "Converting '" + Path.GetFileName(fileToConvert) + "' file to Excel Format";
                    rp.NotificationType = RequestProgress.en_NotificationType.ProgressChanged;
                    ProgressChange(rp);

                    bool isFileCorrupted;

                    convertUsdFiles.Convert(sourceFolderName, fileToConvert, destinationFolderName, out isFileCorrupted);
                    if (isFileCorrupted == true)
                    {
                        errorList.Add(Path.GetFileName(fileToConvert));
                    }

                    rp.Value++;
                }

                rp.NotificationType = RequestProgress.en_NotificationType.Completed;
                rp.Value = rp.Maximum;
                rp.Text = "";
                ProgressChange(rp);

                // Same result layout as the SD card route: the USD folder, the Excel folder, then
                // optional log path and message pairs.
                returnedValues.Add(sourceFolderName);
                returnedValues.Add(destinationFolderName);

                if (errorList.Count > 0)
                {
                    returnedValues.Add(destinationFolderName + "\\ErrorLog.txt");
                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.Append("The following files could not be converted to Excel:\r\n\r\n");
                    foreach (string file in errorList)
                    {
                        sbErrMsg.Append(file);
                        sbErrMsg.Append("\r\n");
                    }
                    sbErrMsg.Append("\r\n");
                    sbErrMsg.Append("For more details see ErrorLog.txt file.");
                    returnedValues.Add(sbErrMsg.ToString());
                }

                if (usdFilesAreConvertedSuccesfully == false)
                {
                    if (usdFilesAreConvertedSuccesfullyPath[usdFilesAreConvertedSuccesfullyPath.Length - 1] == '\\')
                    {
                        usdFilesAreConvertedSuccesfullyPath = usdFilesAreConvertedSuccesfullyPath.Remove(usdFilesAreConvertedSuccesfullyPath.Length - 1);
                    }
                    returnedValues.Add(usdFilesAreConvertedSuccesfullyPath + "\\ErrorLog.txt");

                    StringBuilder sbErrMsg = new StringBuilder();
                    sbErrMsg.Append("Some USD files are corrupted or have missing data\r\n");
                    sbErrMsg.Append("For more details see ErrorLog.txt file.");

                    returnedValues.Add(sbErrMsg.ToString());
                }

                return returnedValues;
            }
           else if(filesToConvert.Count() == 0 && cnvtedUsdFiles.Length <= 0)
            {
                throw(new ApplicationException("Could not find any supported files in the given directory.\r\nFolder conversion and import were aborted."));
            }
            else
            {
                // Mixed folders are rejected as a whole rather than converting only part of them.
                throw(new ApplicationException("The given directory contains both converted and unconverted file formats.\r\nFolder conversion and import were aborted."));
            }
            #endregion
        }
    }
}
