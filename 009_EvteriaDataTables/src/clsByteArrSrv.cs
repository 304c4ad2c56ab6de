using System.IO;
using System.Text;
using Evteria.DataTables;

namespace VelmeVan
{
    /// <summary>
    /// Byte helpers for the controller's SD files, shared with the data-table reader: each hands on
    /// to the reader's own copy.
    /// </summary>
    public static class clsByteArrSrv
    {
        public static string ByteArrToString(byte[] pByteArr, int pStart, int pLength, bool pStopAtNull)
        {
            return DataTables.byteArrToString(pByteArr, pStart, pLength, pStopAtNull);
        }

        public static string ByteArrayToHexString(byte[] pByteArr, int pStart, int pLength, bool pStopAtNull)
        {
            return DataTables.byteArrayToHexString(pByteArr, pStart, pLength, pStopAtNull);
        }

        /// <summary>
        /// False when the data can't be decompressed; pDst is then left as it was.
        /// </summary>
        public static bool DecompressZipSafe(byte[] pSrc, ref byte[] pDst)
        {
            try
            {
                pDst = DataTables.UnCompressDataSafe(pSrc);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static int CalcCheckSum(byte[] pData)
        {
            return DataTables.calcChecksum(pData);
        }

        public static bool IsByteArrayContainFileNameChars(byte[] pByteArray)
        {
            return DataTables.isByteArrayContainFileNameChars(pByteArray);
        }

        /// <summary>
        /// The text up to the first 0, with each character not allowed in a file name turned into '_'.
        /// </summary>
        public static string ReplaceIllegalFileNameCharsWithUnlerlineChar(byte[] pByteArray)
        {
            string name = Encoding.Default.GetString(pByteArray).Split('\0')[0];
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
    }
}
