using System;
using VelmeVan;

namespace PelbenorExports
{
    /// <summary>
    /// Opens or creates Excel spreadsheet and prepares it to store data from PelbenorVerse file using copy values for faster processing
    /// </summary>
    public class ExcelToClipboard : IDisposable
    {
        /// <summary>
        /// Created in the constructor; Excel itself only starts when a method activates it.
        /// </summary>
        ExcelApp m_excelApplication;
        bool m_Disposed = false;
        string m_CurrFuncName = string.Empty;

        Error m_Error;
        string m_ErrMsg = string.Empty;
        /// <summary>
        /// Class constructor
        /// </summary>
        public ExcelToClipboard()
        {
            m_excelApplication = new PelbenorExports.ExcelApp();
        }
        /// <summary>
        /// Cleanup
        /// </summary>
        public void Dispose()
        {
            m_excelApplication.Dispose();
        }

        /// <summary>
        /// Copies cells range location into clipboard
        /// </summary>
        /// <param name="pFileName"></param>
        /// <param name="pFromRow"></param>
        /// <param name="pNumOfRows"></param>
        /// <param name="pFromCol"></param>
        /// <param name="pNumOfCols"></param>
        /// <returns></returns>
        public int CopyFromExcelToClipboard(string pFileName,int pFromRow, int pNumOfRows, int pFromCol, 
            int pNumOfCols)
        {
            m_CurrFuncName = "CopyFromExcelToClipboard";
            int ret = 0;
            try
            {
                // Opens the file, reads sheet 1 and copies the range; Excel stays open so the
                // clipboard remains valid.
                m_excelApplication.ActivateExcel(pFileName);
                m_excelApplication.SetWorkingSheet(1);
                m_excelApplication.CopyToClipboard(pFromRow, pNumOfRows, pFromCol, pNumOfCols);
                // Returns 1 on success and 0 on failure; the reason is read through GetLastError.
                ret = 1;
            }
            catch (Exception e)
            {
                prvBuildErrorMessageFromException(e);                
            }
            return ret;
        }

        /// <summary>
        /// Holds only the most recent failure message and is never cleared on success.
        /// </summary>
        public string GetLastError
        {
            get
            {
                return m_ErrMsg;
            }
        }

        #region Methods Implementation
        /// <summary>
        /// Accesses the active Excel and turns it visually on if not turned on already. If Excel Object does not exist, it creates one.
        /// </summary>
        /// <returns>returns true if Excel spreadhseet was successfuly activated</returns>
        internal bool ActivateExcel()
        {
            try
            {
                m_excelApplication.ActivateExcel();       
                m_Disposed = false;
                return true;                
            }
            catch (Exception e)
            {
                prvBuildErrorMessageFromException(e);
                // Source is overwritten only after the message is built, so the message still
                // holds the original source.
                e.Source = this.GetType().ToString();
                m_Error = new Error(enErrorType.eET_Abort, e);
                return false;
            }
        }

        #endregion

        #region Helpers
        private void prvBuildErrorMessageFromException(Exception e)
        {
            // Built as function name, inner message, outer message, then Source labelled as
            // "Line".
            m_ErrMsg = "Error in function " + m_CurrFuncName + ": ";
            if (e.InnerException != null)
                m_ErrMsg += e.InnerException.Message;
            m_ErrMsg += e.Message;
            m_ErrMsg += " Line: ";
            m_ErrMsg += e.Source;
        }


        #endregion
    }   
}
