using System;
using System.IO;
using System.Windows.Forms;
using BelraRex;
using System.Data;
using PelbenorExports;

using Evteria.TrendChart.DAL;
using Evteria.TrendChart.Logic;
using System.Collections.Generic;
using Graph = System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<double>>;
using Encoding = System.Text.Encoding;
using StreamWriter = System.IO.StreamWriter;
using Path = System.IO.Path;
using File = System.IO.File;
using DataRow = System.Data.DataRow;
using DataColumn = System.Data.DataColumn;
using Evteria.TrendChart;
using System.Linq.Expressions;
using System.Data.Common;
using Infragistics.Win.UltraWinGrid;

namespace TeltaRio.FilesConvert
{
    class UsdToExcelConverter : ConverterBase
    {
        #region ** [Constants] **
        /// <summary>
        /// 
        /// </summary>
        private const string EXCEL_FILE_EXTENSION = ".xlsx";
        /// <summary>
        /// The subfolder of the selected SD root folder that will contain all converted Excel files.
        /// </summary>
        private const string CONVERTED_FILES_FOLDER_NAME = "Converted Excel Files";
        #endregion

        #region ** [Members] **
        /// <summary>
        /// Output Folder.
        /// </summary>
        string _dstFolder = string.Empty;
        #endregion

        #region ** [Methods] **
        #region ** [ImplementedMethodsRegion] **

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pSrcFolder"></param>
        /// <param name="pSrcFilePath"></param>
        /// <param name="pDstFolder"></param>
        /// <returns></returns>
        internal override bool Convert(string pSrcFolder, string pSrcFilePath, string pDstFolder, out bool numOfRowsExceededMax)
        {
            numOfRowsExceededMax = false;
            bool success = true;

            if (!_canceled &&
                this.IsFileSupported(pSrcFilePath))
            {
                string pRelativePath = Path.GetDirectoryName(pSrcFilePath);
                string relativePath;
                if (pRelativePath.Length > pSrcFolder.Length)
                {
                    relativePath = pRelativePath.Remove(0, pSrcFolder.Length);
                }
                else
                {
                    relativePath = "";
                }
                this.prvCreateDestinationFolder(pDstFolder, relativePath);

                if (_dstFolder[_dstFolder.Length - 1] == '\\')
                {
                    _dstFolder = _dstFolder.Remove(_dstFolder.Length - 1);
                }
                string pExlFileName = _dstFolder + "\\" + Path.GetFileNameWithoutExtension(pSrcFilePath) + EXCEL_FILE_EXTENSION;
                TrendHelper trendHelper = new TrendHelper();
                Trend trend = trendHelper.GetTrendFilledWithSamplesFromFile(pSrcFilePath);
                if (trend != null)
                {
                    if (trend.Curves != null &&
                        trend.Curves.Count > 0 && 
                        trend.Curves[0].Samples != null)
                    {
                        prvExportCurvesToExcel(pExlFileName, trend.Curves, 1, 1, out numOfRowsExceededMax);
                    }
                    if (numOfRowsExceededMax)
                    {
                        string filePath = "ErrorLog.txt";
                        using (StreamWriter sw = File.AppendText(_dstFolder + "\\" + filePath))
                        {
                            sw.WriteLine("The file '" + pSrcFilePath + "' could not be exported to Excel because the number of rows exceeds the maximum number of rows allowed in XLSX file (1048576 rows)");
                        }
                    }
                }
                else
                {
                    clsUsdFileServer pSdFileSrv = new clsUsdFileServer(pSrcFilePath);
                    try
                    {
                        if (pSdFileSrv.InitForReadOp())
                        {
                            bool readToTheEnd = prvExportTableToExcel(pExlFileName, pSdFileSrv, 1, 1, out numOfRowsExceededMax);
                            if (numOfRowsExceededMax)
                            {
                                string filePath = "ErrorLog.txt";
                                using (StreamWriter sw = File.AppendText(_dstFolder + "\\" + filePath))
                                {
                                    sw.WriteLine("The file '" + pSrcFilePath + "' could not be exported to Excel because the number of rows exceeds the maximum number of rows allowed in XLSX file (1048576 rows)");
                                }
                            }
                            if (!readToTheEnd)
                            {
                                // Listed with the files that could not be converted, as above.
                                numOfRowsExceededMax = true;
                                using (StreamWriter sw = File.AppendText(_dstFolder + "\\ErrorLog.txt"))
                                {
                                    sw.WriteLine("The file '" + pSrcFilePath + "' could not be read to the end, so its Excel and CSV files hold only the rows before the error.");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        success = false;
                        throw ex;
                    }
                    finally
                    {
                        pSdFileSrv.StopReadSession();
                    }
                }
            }
            return success;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        internal override bool IsFileSupported(string pFileName)
        {
            return SdfToUsdConverter.UsdFileExtension.Equals(System.IO.Path.GetExtension(pFileName),StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pFileName"></param>
        /// <returns></returns>
        internal override string GetStatusMessage(string pFileName)
        {
            return "Converting '" + pFileName + "' file to Excel format";
        }

        #endregion

        #region ** [SupplementaryMethodsRegion] **
        /// <summary>
        /// Calculated the current destination folder path and possibly creates it.
        /// </summary>
        /// <param name="pRootFolder">Destination folder root path.</param>
        /// <param name="pRelativePath">Path to the file being hanged relative to the source folder root path.</param>
        private void prvCreateDestinationFolder(string pRootFolder, string pRelativePath)
        {
            //Remember: All source sub folders are being mirrored under the new destination sub folder.
            string dstFolder = pRootFolder + "\\" + pRelativePath;
            if (!_dstFolder.ToLower().Equals(dstFolder, StringComparison.CurrentCultureIgnoreCase))
            {
                try
                {
                    //If directory already exists or the path to it already exists - files are copied and overwrite if already pesissted
                    Directory.CreateDirectory(dstFolder);
                    _dstFolder = dstFolder;
                }
                catch (Exception exc)
                {
                    MessageBox.Show("Error: " + exc.Message);
                    throw;
                }
            }
        }

        /// <summary>
        /// Always treats the file as a trend file.
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool prvIsTrendFile(string filePath)
        {
            return true;
        }

        /// <summary>
        /// Exports trend curves to Excel and CSV files.
        /// </summary>
        /// <param name="pExlFileName">Output Excel file path.</param>
        /// <param name="pCurves">Curves to export.</param>
        /// <param name="pFromRow">First row in the sheet.</param>
        /// <param name="pFromCol">First column in the sheet.</param>
        /// <param name="numOfRowsExceededMax">Set when the rows don't fit in an XLSX file.</param>
        private void prvExportCurvesToExcel(string pExlFileName, List<Evteria.TrendChart.Curve> pCurves, int pFromRow, int pFromCol, out bool numOfRowsExceededMax)
        {
            var gridFiller = new GridFiller();
            numOfRowsExceededMax = false;
            var dt = gridFiller.FillGridSilently(pCurves, out numOfRowsExceededMax);
            if (dt != null)
            {
                if (!numOfRowsExceededMax)
                {
                    ExcelWriterLateBind.ExportDataTableToExcel(pExlFileName, dt, pFromRow, pFromCol);
                }
                DataTableToCSV.Convert(Path.Combine(Path.GetDirectoryName(pExlFileName), Path.GetFileNameWithoutExtension(pExlFileName) + ".csv"), dt);
                Application.DoEvents();

                if (dt != null)
                    dt.Dispose();
                dt = null;
            }
        }

        /// <summary>
        /// Exports a USD table to Excel and CSV files.
        /// </summary>
        /// <param name="pExlFileName">Output Excel file path.</param>
        /// <param name="pSdFileSrv">USD File Server.</param>
        /// <param name="pFromRow">First row in the sheet.</param>
        /// <param name="pFromCol">First column in the sheet.</param>
        /// <param name="numOfRowsExceededMax">Set when the rows don't fit in an XLSX file.</param>
        /// <returns>False when a row could not be read, so the files hold the rows before it.</returns>
        private bool prvExportTableToExcel(string pExlFileName, clsUsdFileServer pSdFileSrv, int pFromRow, int pFromCol, out bool numOfRowsExceededMax)
        {
            var gridFiller = new DataFiller();
            numOfRowsExceededMax = false;
            var dt = gridFiller.FillGridSilently(pSdFileSrv, out numOfRowsExceededMax);
            if (dt != null)
            {
                if (!numOfRowsExceededMax)
                {
                    ExcelWriterLateBind.ExportDataTableToExcel(pExlFileName, dt, pFromRow, pFromCol);
                }
                DataTableToCSV.Convert(Path.Combine(Path.GetDirectoryName(pExlFileName), Path.GetFileNameWithoutExtension(pExlFileName) + ".csv"), dt);
                Application.DoEvents();

                if (dt != null)
                    dt.Dispose();
                dt = null;
            }
            return gridFiller.FillResult == VelmeVan.enExportReport.eER_NoError;
        }
        #endregion
        #endregion
    }
}
