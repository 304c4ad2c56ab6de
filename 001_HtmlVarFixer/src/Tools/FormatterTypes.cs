namespace Tools
{
  /// <summary>
  /// Receives the format progress, 0 to 100.
  /// </summary>
  public delegate void ReportProcess(int pProgress);

  public enum enFormatResult
    {
      eFR_Success,
      eFR_UnknownFail,
      eFR_WriteProtectedFail
    }

  /// <summary>
  /// SD folders that have file masks (clsFormatter.prvGetFolderFilters).
  /// </summary>
  enum Folders
    {
      ALARMS,
      DT,
      LOG,
      SYSTEM,
      TRENDS,
      USER_APP,
      SdBlocks,
      My_Files
    }
}
