/*
 * Quick-formats a drive as FAT32 through the native FormatEx export, then creates a fixed folder
 * tree and can open the drive through the shell. Format stores the drive letter and resets the
 * shared _result; FormatEx reports through formatCallBack, which feeds ChangeProgress, records
 * failures in _result and on success calls prvCreateFolders. All state is static, so
 * SetProgressBarPic, ReportProcessFunc and ExploreAfterFormat take effect only if set before
 * Format, and concurrent formats would share these fields. Separate helpers list removable drives
 * that hold at least one file, and map folder names to file patterns.
 */
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using Tools;

namespace Tools
{
  //-------------------------------------------------------------------------------------
  //---PelbenorStream Format Routine                                                     
  //-------------------------------------------------------------------------------------
  internal static class clsFormatter
    {
      //Enums
      enum enCallbackCommand : int
        {
          PROGRESS = 0x00,   // Progress is being made.
          DONEWITHSTRUCTURE = 0x01,
          UNKNOWN2 = 0x02,
          UNKNOWN3 = 0x03,
          UNKNOWN4 = 0x04,
          UNKNOWN5 = 0x05,
          INSUFFICIENTRIGHTS = 0x06,   // The user doesn't have the appropriate permissions.
          WRITEPROTECTED = 0x07,   // the disk can't be written to (could be locked).
          DISKLOCKEDFORACCESS = 0x08,   // A process already has a lock open on the disk.
          UNKNOWN9 = 0x09,
          UNKNOWNA = 0x0A,
          DONE = 0x0B,   // Formatting is successfully completed.
          UNKNOWNC = 0x0C,
          UNKNOWND = 0x0D,
          OUTPUT = 0x0E,
          STRUCTUREPROGRESS = 0x0F,   // Progress is being made.
        }

      //delegates
      private delegate int FormatCallBackDelegate(enCallbackCommand CallBackCommand, int subActionCommand, System.IntPtr action);

      /// <summary>
      /// Uses sDriveLetter, set by Format or SetDriveLetter; if neither ran it is null and the
      /// DirectoryInfo constructor throws.
      /// </summary>
      static void prvCreateFolders()
      {
        DirectoryInfo mRoot = new DirectoryInfo(sDriveLetter);
        foreach (uFolder folder in SD_Folders)
          {
            foreach (string SD_FolderPath in folder.AllPaths())
            {
              // AllPaths yields parents first, and CreateSubdirectory also creates missing parents
              // and does not fail on folders that already exist.
              mRoot.CreateSubdirectory(SD_FolderPath);}}
      }

      /// <summary>
      /// Same walk on a caller-given root, so the tree can be created without formatting.
      /// </summary>
      internal static void prvCreateFolders(string driveLetter)
      {
        DirectoryInfo mRoot = new DirectoryInfo(driveLetter);
        foreach (uFolder folder in SD_Folders)
        {
          foreach (string SD_FolderPath in folder.AllPaths())
          {
            mRoot.CreateSubdirectory(SD_FolderPath);
          }
        }
      }
      //-------------------------------------------------------------------------------------
      //---Main format function code with all needed properties                          
      //-------------------------------------------------------------------------------------
      //Constants
      //------------------------------
      const int FMIFS_HARDDISK = 0xC;
      const int FMIFS_FLOPPY = 0x8;
      const int FMIFS_USBPEN = 0x250;
    
      //private data Members
      //---------------------
      private static PictureBox mPicProgress;
      /// <summary>
      /// Receives each progress percentage; null means no reporting.
      /// </summary>
      private static ReportProcess _reportProcessFunc = null;
      /// <summary>
      /// When true, a successful DONE opens the drive root through the shell.
      /// </summary>
      private static bool _exploreAfterFormat = true;
      private static string sDriveLetter;
      /// <summary>
      /// Pixel width of a full bar; ChangeProgress scales it by the percentage.
      /// </summary>
      public static int ProgressBarWidth = 363;
      /// <summary>
      /// Shared by Format and formatCallBack: reset before FormatEx, overwritten by failure
      /// callbacks, returned afterwards.
      /// </summary>
      private static enFormatResult _result;

      //DLL import to format the Disk
      [DllImport("fmifs.dll", CharSet = CharSet.Auto)]
      private static extern void FormatEx(string driveLetter, int mediaFlag, string fsType, string label, int quickFormat, int clusterSize, FormatCallBackDelegate callBackDelegate);

      //Properties this object publish
      //------------------------------------
      public static uFolder[] SD_Folders 
      {
          // A new tree is built on every get, so callers never share or alter one copy; the order
          // here is the creation order.
          get {
                List<uFolder> FolderTree = new List<uFolder>();
                FolderTree.Add(new uFolder("ALARMS"));
                uFolder DT = new uFolder("DT");
                DT.AddFolder(new uFolder("DT1"));
                DT.AddFolder(new uFolder("DT2"));
                DT.AddFolder(new uFolder("DT3"));
                DT.AddFolder(new uFolder("DT4"));
                FolderTree.Add(DT);
                FolderTree.Add(new uFolder("LOG"));
                FolderTree.Add(new uFolder("SYSTEM"));
                FolderTree.Add(new uFolder("USER_APP"));
                FolderTree.Add(new uFolder("Web"));

                uFolder Trends = new uFolder("TRENDS");
                Trends.AddFolder(new uFolder("TRENDS1"));
                Trends.AddFolder(new uFolder("TRENDS2"));
                Trends.AddFolder(new uFolder("TRENDS3"));
                Trends.AddFolder(new uFolder("TRENDS4"));
                FolderTree.Add(Trends);
                FolderTree.Add(new uFolder("SDBLOCKS"));
                        
                uFolder Excel = new uFolder("EXCEL");
                Excel.AddFolder(new uFolder("EXCEL1"));
                Excel.AddFolder(new uFolder("EXCEL2"));
                Excel.AddFolder(new uFolder("EXCEL3"));
                Excel.AddFolder(new uFolder("EXCEL4"));
                FolderTree.Add(Excel);
                return FolderTree.ToArray();
          }
      }

      /// <summary>
      /// Flattens SD_Folders into 21 paths, e.g. "ALARMS", "DT", "DT\DT1" through "DT\DT4", "LOG"
      /// and so on.
      /// </summary>
      public static string[] SD_FolderPaths
      {
          get {
              List<string> paths = new List<string>();
              foreach(uFolder folder in SD_Folders)
              {
                paths.AddRange(folder.AllPaths());
              }
              return paths.ToArray();
          }
      }

      public static ReportProcess ReportProcessFunc
      {
        set 
        {
          _reportProcessFunc = value;
        }
      }

      public static bool ExploreAfterFormat
      { 
        set
        {
          _exploreAfterFormat = value;
        }
      }
      //Methods this object exposes
      //---------------------------------
      public static enFormatResult Format(string pDriveLetter, string pLabel)
        {
          FormatCallBackDelegate _handler;
          _handler = new FormatCallBackDelegate(formatCallBack);
          // Starts as success; only a DONE with empty text or a WRITEPROTECTED callback changes
          // it.
          _result = enFormatResult.eFR_Success;
          string mFileSystem = "FAT32";
          sDriveLetter = pDriveLetter;
          // Media flag FMIFS_USBPEN, quick format on (1), cluster size 0x100 << 4 = 4096, and
          // _handler as the callback.
          FormatEx(pDriveLetter, FMIFS_USBPEN, mFileSystem, pLabel, 1, 0x100 << 4, _handler);
          // Returns whatever the callbacks left in _result once FormatEx returns.
          return _result;
        }
    
      #region private methods

      /// <summary>
      /// Every command returns 1 to the native caller; commands without a case, including
      /// INSUFFICIENTRIGHTS, DISKLOCKEDFORACCESS and the UNKNOWN values, leave _result unchanged.
      /// </summary>
      private static int formatCallBack(enCallbackCommand CallBackCommand, int subActionCommand, System.IntPtr action)
        {
          int retVal = 0;
          //allow other threads to process when run in a background thread
          Application.DoEvents();
          switch (CallBackCommand)
            {
              case enCallbackCommand.PROGRESS:
                  // The first byte of the ANSI text at action is taken as the percentage, empty
                  // text reports 0; e.g. a first byte of 25 makes the bar 363*25/100 = 90 pixels.
                  string printAction = Marshal.PtrToStringAnsi(action);
                  if (printAction == "")
                    {
                      retVal = 0;
                    }
                  else
                    {
                      retVal = Encoding.ASCII.GetBytes(printAction)[0];
                    }
                  ChangeProgress(retVal);
                  break;
              case clsFormatter.enCallbackCommand.DONE:
                  printAction = Marshal.PtrToStringAnsi(action);
                  // Empty text on DONE is treated as a failed format; any other text counts as
                  // success and creates the folder tree.
                  if (printAction == "")
                    {
                        _result = enFormatResult.eFR_UnknownFail;
                    }
                  else
                    {
                      prvCreateFolders();
                      if (_exploreAfterFormat == true)
                        {
                          // Shell execution with the drive letter as file name opens the drive
                          // root; the started process is not waited on.
                          Process p = new Process();
                          p.EnableRaisingEvents = false;
                          p.StartInfo.FileName = sDriveLetter;
                          p.StartInfo.UseShellExecute = true;
                          p.Start();
                        }
                    }
                  // Hides and zeroes the bar on DONE whether or not formatting succeeded.
                  if (mPicProgress != null)
                    {
                      mPicProgress.Visible = false; 
                      mPicProgress.Width = 0;
                    }
                  break;
              case clsFormatter.enCallbackCommand.WRITEPROTECTED:
                    _result = enFormatResult.eFR_WriteProtectedFail;
                  break;
              case clsFormatter.enCallbackCommand.STRUCTUREPROGRESS:
                  printAction = Marshal.PtrToStringAnsi(action);
                  if (string.IsNullOrEmpty(printAction))
                  {
                    retVal = 0;
                  }
                  else
                  {
                    // Same first-byte rule as PROGRESS, but null text is also read as 0 here.
                    retVal = Encoding.ASCII.GetBytes(printAction)[0];
                  }
                  ChangeProgress(retVal);                
                  break;
              case clsFormatter.enCallbackCommand.DONEWITHSTRUCTURE:
                  break;
            }
          return 1;
        }

      private static void ChangeProgress(int pProgress)
      {
        if (mPicProgress != null)
          {
            // Integer math with the multiply first: 50 gives 363*50/100 = 181 pixels, whereas
            // dividing first would give 0 below 100.
            mPicProgress.Width = ProgressBarWidth * pProgress / 100;
          }
        if (_reportProcessFunc != null)
          {
            // The delegate gets the raw percentage, not the pixel width.
            _reportProcessFunc(pProgress);
          }
      }

      public static void SetProgressBarPic(PictureBox pProgressPic)
        {
          mPicProgress = pProgressPic;
        }
      public static void SetDriveLetter(string pDriveLetter)
        {
          sDriveLetter = pDriveLetter;
        }

      /// <summary>
      /// Returns root names such as "E:\" of removable, ready drives with over 15000 bytes free and
      /// at least one file anywhere on them.
      /// </summary>
      public static List<string> GetAttachedPelbenorDrives()
      {
        List<string> drivesToUpadate = new List<string>();

        try
        {
          DriveInfo[] drives = DriveInfo.GetDrives();
          foreach (DriveInfo drive in drives)
          {
            // The && order matters: IsReady is checked before AvailableFreeSpace and the file
            // walk, which throw on a drive that is not ready.
            if (drive.DriveType == DriveType.Removable && drive.IsReady && drive.AvailableFreeSpace > 15000 && prvIsPelbenorDriveBackupNeeded(drive))
            {
              drivesToUpadate.Add(drive.Name);
            }
          }
        }
        catch
        {
          // Any exception, including one from an unreadable folder during the walk, ends the whole
          // scan; drives added before it are still returned.
          ;
        }
        return drivesToUpadate;
      }

      private static bool prvIsPelbenorDriveBackupNeeded(DriveInfo pDriveInfo)
      {
        // Every file in the tree is counted, though only a count above zero matters.
        int filesToDelete = 0;
        prvCountFilesIn(pDriveInfo.Name, ref filesToDelete);
        return (filesToDelete > 0);
      }

      private static void prvCountFilesIn(string pDirectory, ref int pResult)
      {
        // GetFiles lists one directory, and recursion covers each subdirectory once, so each file
        // is counted once.
        foreach (string filesInFolder in Directory.GetFiles(pDirectory))
        {
          pResult++;
        }
        foreach (string subDir in Directory.GetDirectories(pDirectory))
        {
          prvCountFilesIn(subDir, ref pResult);
        }
      }

      private static List<string> prvGetFolderFilters(string pSdFolderName)
      {          
          List<string> toDelete = new List<string>();
          // Enum.Parse ignores case, so "SDBLOCKS" matches Folders.SdBlocks; a name that is not a
          // Folders member throws ArgumentException.
          Folders folderOptions = (Folders)System.Enum.Parse(typeof(Folders), pSdFolderName, true);
          switch (folderOptions)
            {
              case Folders.ALARMS:
                toDelete.Add(@"*.UAL");
                break;
              case Folders.DT:
                toDelete.Add(@"*.UDT");
                toDelete.Add(@"*.FDT");
                break;
              case Folders.LOG:
                toDelete.Add(@"*.ULG");
                break;
              case Folders.SYSTEM:
                toDelete.Add(@"*.O13");
                toDelete.Add(@"*.O35");
                toDelete.Add(@"*.O57");
                break;
              case Folders.TRENDS:
                toDelete.Add(@"*.UTR");
                break;
              case Folders.USER_APP:
                toDelete.Add(@"*.U13");
                toDelete.Add(@"*.U35");
                toDelete.Add(@"*.U57");
                break;
              case Folders.SdBlocks:
                toDelete.Add(@"*.UDB");
                break;
              case Folders.My_Files:
                toDelete.Add(@"*.*");
                break;
          }
          // A name that parses but has no case returns an empty list.
          return toDelete;
        }
      
      #endregion
    }
}
