/*
 * Defines the exception type the library throws. It carries an error code from a fixed enumeration
 * alongside the usual message, so callers can branch on the kind of failure.
 */
using System;

namespace Evteria.DataTables
{
    #region Data Exceptions Class

    public class DataTablesExceptions : Exception
    {
        #region Exception Codes Enumeration

        public enum DataTablesException
        {
            UnexpectedError,
            ValueIsReadOnly,
            StringIsTooLong,
            NumIsOutOfMinMaxRange,
            ValueTypeMisMatch,
            ReadTablesStructuresFailed,
            OperantionNotValid,
            PcPlcTablesStructureMismatch,
            InvalidPlcObject,
            CorruptedFile,
            FileIOException,
            WrongStringFormat,
            None,
            AccessDenied
        };

        #endregion

        #region Private Members

        // Exception error code
        private DataTablesException _errCode = DataTablesException.None;

        #endregion

        #region Constructor

        /// <summary>
        /// The code passed here replaces the None initial value, so ErrorCode reports whatever the
        /// thrower chose, while the message goes to the base Exception.
        /// </summary>
        public DataTablesExceptions(String pExceptionMsg, DataTablesException pErrCode) : base(pExceptionMsg) 
        {
            this._errCode = pErrCode;
        }

        #endregion

        #region Properties

        public DataTablesException ErrorCode
        {
            get { return this._errCode; }
        }

        #endregion
    }

    #endregion 
}
