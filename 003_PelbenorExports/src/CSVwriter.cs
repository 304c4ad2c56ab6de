/*
 * Writes a list of prebuilt text lines to a file, one line each, with the writing done on a
 * separate STA thread that the caller waits for. ExportTo resets the error fields, prvInitStream
 * opens the file and writer, ThreadFuncWriteData writes the lines, and prvClose releases both
 * streams. A failure at any step is stored in m_Error and m_ExportResult, which ExportTo hands
 * back through its out parameter and return value.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Data.OleDb;
using VelmeVan;

namespace PelbenorExports
{
    public class clsCSVwriter
    {
        string m_FilePathStr = null;
        /// <summary>
        /// Set by whichever step fails; the worker thread reports through these fields because a
        /// thread function cannot return a value.
        /// </summary>
        Error m_Error = null;
        enExportReport m_ExportResult;

        FileStream m_FS = null;
        StreamWriter m_SW;
        public clsCSVwriter()
        {
            m_Error = null;
            m_FS = null;
            m_SW = null;
            m_ExportResult = enExportReport.eER_NoError;
        }

        /// <summary>
        /// Blocks until writing ends. If opening fails the thread is never started, but prvClose
        /// still runs; pErr is null whenever the result is eER_NoError.
        /// </summary>
        public enExportReport ExportTo(string pFilePath, List<string> pData, out Error pErr)
        {
            m_FilePathStr = pFilePath;
            m_Error = null;
            m_ExportResult = enExportReport.eER_NoError;

            prvInitStream();

            if (m_ExportResult == enExportReport.eER_NoError)
            {
                Thread StaThread = new Thread(new ParameterizedThreadStart(ThreadFuncWriteData));
                StaThread.SetApartmentState(ApartmentState.STA);
                StaThread.Start(pData); //object
                StaThread.Join();
            }

            prvClose();
            pErr = m_Error;

            return m_ExportResult;
        }

        private void prvInitStream()
        {
            try
            {
                // FileMode.Create replaces an existing file of the same name rather than appending
                // to it.
                m_FS = new FileStream(m_FilePathStr, FileMode.Create);
            }
            catch (Exception Ex)
            {
                Ex.Source = this.GetType().ToString();
                m_Error = new Error(Globals.MsgBoxWithLogOption, Ex);
                m_ExportResult = enExportReport.eER_Error;
                return;
            }
            try
            {
                // Lines are written as given, with no quoting or escaping.
                m_SW = new StreamWriter(m_FS);
            }
            catch (Exception Ex)
            {
                Ex.Source = this.GetType().ToString();
                m_Error = new Error(Globals.MsgBoxWithLogOption, Ex);
                m_ExportResult = enExportReport.eER_Error;
                return;
            }
        }

        private void prvClose()
        {
            if (m_SW != null)
            {
                // The writer is closed first so its buffered text is flushed into the file stream
                // before that stream closes.
                m_SW.Close();
                m_SW.Dispose();
            }
            if (m_FS != null)
            {
                m_FS.Close();
                m_FS.Dispose();
            }
        }

        private void ThreadFuncWriteData(object pData)
        {
            // A null or non-list argument makes the cast yield null, and the foreach throws like a
            // failed write; either is reported as an export error.
            try
            {
                foreach (string line in pData as List<string>)
                {
                    m_SW.WriteLine(line);
                }
            }
            catch (Exception Ex)
            {
                Ex.Source = this.GetType().ToString();
                m_Error = new Error(Globals.MsgBoxWithLogOption, Ex);
                m_ExportResult = enExportReport.eER_Error;
            }
        }
    }

    /// <summary>
    /// Bundles the grid export arguments into one object, as ParameterizedThreadStart passes a
    /// single object.
    /// </summary>
    class CopyFromGridPasteToExlParams
    {
        internal DataGridView Grid;
        internal string FilePathStr;
        internal int FromRow;
        internal int FromCol;
    }

    /// <summary>
    /// Bundles the arguments that exportDataTableToExcelThreadFunc receives as one object.
    /// </summary>
    class ExportDataTableToExcelParams
    {
        internal DataTable Table;
        internal string FilePathStr;
        internal int FromRow;
        internal int FromCol;
    }
}
