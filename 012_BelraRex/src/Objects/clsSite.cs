/*
 * Keeps a site's UniqueID and PlcName with a list of table entries, each built from a design CRC,
 * table name and file path. AddTable appends entries and, when duplicates are disallowed, refuses
 * any entry that clsNameAndCRC.Compare rates equal to an existing one. RemoveByPath drops entries
 * by file path, and Reset and Dispose empty the list while keeping it usable.
 */
using System;
using System.Collections.Generic;

namespace BelraRex.Objects
{
    public class clsSite : IDisposable
    {
        private UInt32 _uniqueID = 0;
        private string _plcName = null;
        private List<clsNameAndCRC> _nameAndCRC = null;

        public clsSite(UInt32 pUniqueID, string pPlcName)
        {
            _uniqueID = pUniqueID;
            _plcName = pPlcName;
            _nameAndCRC = new List<clsNameAndCRC>();
        }

        public UInt32 UniqueID { get { return _uniqueID; } }
        public string PlcName { get { return _plcName; } }
        public int TablesCount { get { return _nameAndCRC.Count; } }


        public bool AddTable(bool bAllowDuplicate, int pDesignCRC, string pTableName, string pFilePath)
        {
            clsNameAndCRC newItem = new clsNameAndCRC(pDesignCRC, pTableName, pFilePath);

            if (bAllowDuplicate)
            {
                _nameAndCRC.Add(newItem);
                return true;
            }
            else
            {
                // FindIndex gives -1 only when no stored entry compares as 0 against the new one;
                // otherwise the list is left unchanged and false is returned.
                if (_nameAndCRC.FindIndex(x => newItem.Compare(x, newItem) == 0) < 0)
                {
                    _nameAndCRC.Add(newItem);
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Same duplicate rule as the overload above; the entry also carries a source file path.
        /// </summary>
        public bool AddTable(bool bAllowDuplicate, int pDesignCRC, string pTableName, string pFilePath, string pSrcFilePath)
        {
            clsNameAndCRC newItem = new clsNameAndCRC(pDesignCRC, pTableName, pFilePath, pSrcFilePath);

            if (bAllowDuplicate)
            {
                _nameAndCRC.Add(newItem);
                return true;
            }
            else
            {
                if (_nameAndCRC.FindIndex(x => newItem.Compare(x, newItem) == 0) < 0)
                {
                    _nameAndCRC.Add(newItem);
                    return true;
                }
                else
                    return false;
            }
        }

        public void RemoveByPath(string pPath)
        {
            for (int i = 0; i < _nameAndCRC.Count; i++)
            {
                if (_nameAndCRC[i].FilePath == pPath)
                {
                    _nameAndCRC.RemoveAt(i);
                    // Stepping back rechecks the entry shifted into slot i, so adjacent matches at
                    // 2 and 3 are both removed.
                    i--;
                }
            }
        }

        public void Reset()
        {
            _uniqueID = 0;
            // PlcName is kept; the list instance survives, so AddTable still works after Reset.
            Dispose();
        }

        public void Dispose()
        {
            _nameAndCRC.Clear();
        }

        /// <summary>
        /// Returns the live list, so callers' additions skip the duplicate check.
        /// </summary>
        public List<clsNameAndCRC> NameAndCRCs { get { return _nameAndCRC; } }
    }
}
