namespace TeltaRio.FilesConvert
{
  using System;

  /// <summary>
  /// A generic converter.
  /// </summary>
  internal abstract class ConverterBase
  {
    /// <summary>
    /// This is set by Cancel. Nothing in this class reads it, so derived converters must check it
    /// to stop a running Convert.
    /// </summary>
    protected bool _canceled;

    /// <summary>
    /// Convert all compatible tye of files in given folder and create cdc in destination folder.
    /// </summary>
    /// <param name="pSrcFolder">The source folder.</param>
    /// <param name="pSrcFilePath">Source file path</param>
    /// <param name="pDstFolderout">The destination folder.</param>
    /// <param name="numOfRowsExceededMax">true if maximum number of rows exceeded.</param>
    /// <returns>true if the convert succeeded, false otherwise.</returns>
    internal abstract bool Convert(string pSrcFolder, string pSrcFilePath, string pDstFolderout, out bool numOfRowsExceededMax);

    /// <summary>
    /// Determines whether pFileName is supported.
    /// </summary>
    /// <param name="pFileName">Name of the file.</param>
    /// <returns>
    /// Return true if folder is supported; otherwise false.
    /// </returns>
    internal abstract bool IsFileSupported(string pFileName);

    /// <summary>
    /// Gets the convert status of all the files.
    /// </summary>
    /// <param name="pFileName">Name of the file.</param>
    /// <returns>teh status of the convert of pFileName</returns>
    internal abstract string GetStatusMessage(string pFileName);

    /// <summary>
    /// Cancel the convert operation
    /// </summary>
    internal virtual void Cancel()
    {
      // This only raises the flag and returns at once; work stops when the derived converter next
      // checks _canceled.
      this._canceled = true;
    }
  }
}
