using System.IO;
using BelraRex;
using LantaBex;

namespace SolveLor
{
    /// <summary>
    /// Writes SD objects (tables, logs and alarm buffers) into .usd files through one open
    /// clsUsdFileServer at a time; a call for another path closes the open one first.
    /// </summary>
    public class clsSdObjects
    {
        private clsUsdFileServer _usdFile;

        public clsSdObjects()
        {
            _usdFile = null;
        }

        /// <summary>
        /// The table name an alarm buffer is written under; reading an alarms file gives it back.
        /// </summary>
        public static string AlarmsLogTableName
        {
            get { return "Alarms Log"; }
        }

        /// <summary>
        /// Starts a new .usd file, replacing any old one, with the header of pTable and its rows.
        /// </summary>
        public void CreateSdObject(string pSavePath, Table pTable)
        {
            StopWriteSession();
            File.Delete(pSavePath);
            AppendDataTo(pSavePath, pTable);
        }

        /// <summary>
        /// Appends the rows of pTable to the .usd file at pSavePath.
        /// </summary>
        public void AppendDataTo(string pSavePath, Table pTable)
        {
            if (_usdFile == null || _usdFile.FilePath != pSavePath)
            {
                StopWriteSession();
                _usdFile = new clsUsdFileServer(pSavePath);
                _usdFile.InitWriteSession();
            }
            _usdFile.AppendData(pTable);
        }

        public void StopWriteSession()
        {
            if (_usdFile != null)
            {
                _usdFile.StopWriteSession();
                _usdFile = null;
            }
        }
    }
}
