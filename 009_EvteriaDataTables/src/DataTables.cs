/*
 * Holds a set of data tables that are loaded either from a PLC's topic block or from FDT, UDT or
 * XML files, and writes them back to those files or exchanges cell values with the PLC. Every
 * loading path ends in a binary design block: a header, per-table design records made of 26-byte
 * column entries, and a NUL-separated names container. createTablesColFromDesignBlock or
 * restoreTableFromUdtDesignBlock turns that block into Table, Column, Cell and Field objects
 * before cell bytes are filled in. The compressed design block and its CRC are kept in
 * m_DesignBlock and m_DesignCrc so that FDT, XML and UDT export can reuse the original layout,
 * while UDT loads keep per-table header chunks in m_udtHeaders. The save methods test these fields
 * to refuse format conversions they cannot make. Read, Write and Update bump a shared counter
 * under a lock so SetPLC can refuse to swap the PLC during an operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evteria.DataTables.Collections;
using Evteria.ComDriver;
using Evteria.ComDriver.Messages.DataRequest;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Evteria.DataTables
{
    /// <summary>
    /// Constructed either against a PLC or from a file; afterwards tables reach back to it through
    /// Plc, GetTableIndex and the shared read/write counter.
    /// </summary>
    public class DataTables
    {
        //fields
        private DataTablesCollections<string, Table> m_Tables = new DataTablesCollections<string, Table>();
        /// <summary>
        /// Null for tables loaded through the two-argument file constructor; Read, Write and Update
        /// throw until SetPLC supplies one.
        /// </summary>
        private PLC m_PLC = null;        //the plc object
        /// <summary>
        /// Filled only by the UDT loader, keyed by Table instance, holding the header chunk
        /// (checksum already stripped) of each table's first appearance. A non-empty map marks the
        /// object as UDT-sourced, which blocks FDT and XML saving and lets getUdtHeader return the
        /// stored header instead of building one.
        /// </summary>
        private Dictionary<Table, byte[]> m_udtHeaders = new Dictionary<Table, byte[]>();
        /// <summary>
        /// Compressed design block, padded to an even length, as read from the PLC or an FDT file
        /// or rebuilt from XML; it stays empty after a UDT load. Being non-empty selects the reuse
        /// paths in saveTablesIntoFdtFile, getUdtHeader and saveTablesIntoXmlFile.
        /// </summary>
        private byte[] m_DesignBlock = new byte[0];     //used by file opening & exporting
        /// <summary>
        /// CRC that leads the topic block; compared with the PLC's current value by
        /// IsPcTablesCrcMatchesCrcOnPlc and written back as the first topic field when an FDT file
        /// reuses m_DesignBlock.
        /// </summary>
        private int m_DesignCrc;                        //used by file opening & exporting
        private int m_SubCommand;
        /// <summary>
        /// False for PLC reads and plain file loads, true when a file is loaded together with a
        /// PLC; other classes read and change it through IgnoreStructure.
        /// </summary>
        private bool m_IgnoreStructure;
        /// <summary>
        /// Static field whose initializer sets the compression library license once, before any
        /// compress or decompress call from this class.
        /// </summary>
        private static ComponentsLicenser m_Licenser = new ComponentsLicenser();    //a global static Xceed licenser class

        /// <summary>
        /// Eight-flag view over one byte, bit 0 being the least significant. As a struct, changing
        /// a flag through the indexer changes only the copy held by the caller, which then reads
        /// Value. Example: new ByteBits(0x05)[2] is true and [1] is false.
        /// </summary>
        internal struct ByteBits
        {
            private byte bits;
            public ByteBits(byte initialBitValue)
            { bits = initialBitValue; }
            public bool this[int index]
            {
                // Tests the byte against 1 shifted left by index; indexes 8 through 31 give a mask
                // above the byte's range and always read false.
                get { return (bits & (1 << index)) != 0; }
                set
                {
                    // Setting ORs the mask in and clearing ANDs with its complement; the casts
                    // keep only the low eight bits.
                    if (value)
                        bits |= (byte)(1 << index);
                    else
                        bits &= (byte)~(1 << index);
                }
            }
            /// <summary>
            /// Current byte after any flag changes, for writing back to its source.
            /// </summary>
            internal byte Value
            { get { return bits; } }
        }

        /// <summary>
        /// Exists only so that the static field initializer runs the license setup once per
        /// AppDomain when DataTables is first used.
        /// </summary>
        private class ComponentsLicenser
        {
            public ComponentsLicenser()
            {
                //xceed compressor licenser
                Xceed.Compression.Formats.Licenser.LicenseKey = "YOUR-XCEED-LICENSE-KEY";
            }
        }

        /// <summary>
        /// Reads the topic block from the PLC, splits it into CRC, 'part of project' bytes and
        /// compressed design, builds the tables from the design and, unless only the structure is
        /// asked for, fills the cells. Every failure is rethrown as DataTablesExceptions whose
        /// category tells whether reading the structure, parsing it or loading values failed.
        /// </summary>
        public DataTables(PLC plc, DataTablesReadOptions readOptions)
        {
            // Checked before anything else because readTopicBlock sends its requests through
            // m_PLC.
            if (plc == null)
            {
                throw new DataTablesExceptions("PLC cannot be null", DataTablesExceptions.DataTablesException.InvalidPlcObject);
            }

            #region Initializing
            // Re-creates the licenser only when the static field has been cleared; otherwise the
            // static initializer has already run.
            if (m_Licenser == null)
            {
                m_Licenser = new ComponentsLicenser();
            }
            this.m_PLC = plc;
            // PLC-built tables follow the structure read from the controller, so the flag stays
            // off here.
            m_IgnoreStructure = false;

            //telling activation service we use Evteria library
            PLCFactory.ActivationService("Evteria");

            byte[] designBinData, topicBlock, actualDataBinDataLocal;
            int designCrc;
            bool success;

            // Communication errors arrive as exceptions, while an empty reply is reported through
            // success; both end as ReadTablesStructuresFailed.
            try
            { readTopicBlock(out topicBlock, out success); }
            catch (Exception ex)
            { throw new DataTablesExceptions("Failed reading DataTables structure from PLC. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.ReadTablesStructuresFailed); }

            //failed communication
            if (!success)
                throw new DataTablesExceptions("Failed reading DataTables structure from PLC", DataTablesExceptions.DataTablesException.ReadTablesStructuresFailed);

            // A topic block whose size fields exceed its length throws inside
            // splitBlocksFromDownloadTopic; the catch drops the detail and reports a structure
            // failure.
            try
            {
                splitBlocksFromDownloadTopic(topicBlock, out designBinData, out actualDataBinDataLocal, out designCrc);
                // Kept so IsPcTablesCrcMatchesCrcOnPlc can later tell whether the controller's
                // design changed since this read.
                this.m_DesignCrc = designCrc;
            }
            catch
            { throw new DataTablesExceptions("Failed reading DataTables structure from PLC", DataTablesExceptions.DataTablesException.ReadTablesStructuresFailed); }
            #endregion

            // Both branches build the tables in the same way; only the full read goes on to load
            // cell values.
            if (readOptions == DataTablesReadOptions.StructureOnly)
            {
                //creates just the tables structure without reading actual data                
                try { createTablesColFromDesignBlock(designBinData); }
                catch (Exception ex) { throw new DataTablesExceptions("Failed creating DataTables from design block. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }
            }
            else
            {
                // read tables structures and cells data
                try { createTablesColFromDesignBlock(designBinData); }      //create Tables
                catch (Exception ex) { throw new DataTablesExceptions("Failed creating DataTables from design block. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }

                // Tables are visited in collection order, which has to match the order their 'part
                // of project' bytes were laid out in the topic block, because offset walks that
                // block sequentially.
                try       //fill tables with their data from download topic block
                {
                    // Running position inside actualDataBinDataLocal; it advances only for tables
                    // that own 'part of project' columns.
                    int offset = 0;
                    for (int i = 0; i < this.Tables.Count(); i++)
                    {
                        Table table = this.Tables[i];

                        //fill table with values
                        byte[] readRamCells = table.ReadRamCellsRectangle(i, 0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1);
                        // Decodes the bytes read from the controller's RAM for the whole table,
                        // rows 0 to Rows-1 and columns 0 to Columns-1, with the flag false, the
                        // counterpart of the call with true below that fills the 'part of project'
                        // columns.
                        table.FillCellsFromBinaryData(readRamCells, 0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1, false, false);

                        //fill table with 'part of project' columns
                        int tableSize = table.Size(true);
                        // Size(true) is the byte count of the table's 'part of project' columns,
                        // and tables without any skip the copy. Example: two tables needing 40 and
                        // 0 bytes read positions 0..39 for the first and leave offset at 40.
                        if (tableSize > 0)
                        {
                            byte[] tableBytes = new byte[tableSize];
                            // Throws if the topic block holds fewer bytes than the designs
                            // require; the catch reports that as UnexpectedError.
                            Array.Copy(actualDataBinDataLocal, offset, tableBytes, 0, tableSize);
                            table.FillCellsFromBinaryData(tableBytes, 0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1, true, false);
                            offset += tableSize;
                        }

                    }
                }
                catch (Exception ex) { throw new DataTablesExceptions("Failed reading DataTables values from PLC. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }
            }

            //save design binary data                        
            this.m_DesignBlock = designBinData;

        }//new data tables

        /// <summary>
        /// Loads tables from a file with no PLC attached, so Read, Write and Update throw until
        /// SetPLC is called. An unrecognised FileType leaves the collection empty without any
        /// error.
        /// </summary>
        public DataTables(string filePath, FileType fileType)
        {
            if (m_Licenser == null)
            {
                m_Licenser = new ComponentsLicenser();
            }
            // File loads without a PLC keep the structure flag off.
            this.m_IgnoreStructure = false;
            switch (fileType)
            {
                case FileType.FDT:
                    loadTablesFromFdtFile(filePath);
                    break;
                case FileType.UDT:
                    this.loadTablesFromUdtFile(filePath);
                    break;
                case FileType.XML:
                    this.loadTablesFromXmlFile(filePath);
                    break;
                default:
                    break;
            }

            //tell Upgrade installation that we use this Evteria library
            PLCFactory.ActivationService("Evteria");
        }

        /// <summary>
        /// Same file loading as the two-argument constructor, but with IgnoreStructure set and the
        /// PLC attached after loading, so the file's tables can be exchanged with that controller
        /// right away.
        /// </summary>
        public DataTables(string filePath, FileType fileType, PLC plc)
        {
            if (m_Licenser == null)
            {
                m_Licenser = new ComponentsLicenser();
            }
            // Set before the loader runs, unlike m_PLC, which is assigned only after loading has
            // succeeded.
            this.m_IgnoreStructure = true;
            switch (fileType)
            {
                case FileType.FDT:
                    loadTablesFromFdtFile(filePath);
                    break;
                case FileType.UDT:
                    this.loadTablesFromUdtFile(filePath);
                    break;
                case FileType.XML:
                    this.loadTablesFromXmlFile(filePath);
                    break;
                default:
                    break;
            }

            //tell Upgrade installation that we use this Evteria library
            PLCFactory.ActivationService("Evteria");
            // Assigned last; plc is not checked for null here, so a null value behaves like the
            // file-only constructor.
            this.m_PLC = plc;
        }

        /// <summary>
        /// Dispatches to the per-format writer; each writer checks whether this object's origin
        /// allows its format and throws OperantionNotValid when it does not. An unrecognised
        /// FileType writes nothing.
        /// </summary>
        public void Save(string filePath, FileType fileType)
        {
            switch (fileType)
            {
                case FileType.FDT:
                    this.saveTablesIntoFdtFile(filePath);
                    break;
                case FileType.UDT:
                    this.saveTablesIntoUdtFile(filePath);
                    break;
                case FileType.XML:
                    this.saveTablesIntoXmlFile(filePath);
                    break;
                default:
                    break;
            }


        }

        /// <summary>
        /// Shortcut for Save with FileType.UDT; it throws in the same cases, for example when the
        /// tables were not loaded from a UDT file.
        /// </summary>
        public void SaveToUDT(string filePath)
        {
            this.saveTablesIntoUdtFile(filePath);
        }

        /// <summary>
        /// A collection of Tables
        /// </summary>
        public DataTablesCollections<string, Table> Tables
        {
            get { return m_Tables; }
        }

        internal PLC Plc
        {
            get { return m_PLC; }
        }

        /// <summary>
        /// Gets True when any of the Data Tables object actions - Read/Write/Update - is currently being executed, False otherwise
        /// </summary>
        internal bool IsExecutingReadWrite
        {
            get
            {
                // Reads the counter without taking the lock; SetPLC calls it while already holding
                // the lock on this object.
                return m_ReadWriteActionsCounter > 0;
            }
        }

        /// <summary>
        /// Takes the same lock as the counter updates in Read, Write and Update, so the check and
        /// the assignment cannot interleave with a counter change. A null plc is accepted, after
        /// which Read, Write and Update throw.
        /// </summary>
        public void SetPLC(PLC plc)
        {
            lock (this)
            {
                if (IsExecutingReadWrite)
                    throw new DataTablesExceptions("You cannot set a PLC while a Read/Write/Update action is in progress", DataTablesExceptions.DataTablesException.AccessDenied);

                this.m_PLC = plc;
            }
        }

        public int SubCommand
        {
            get { return m_SubCommand; }
            set { m_SubCommand = value; }
        }

        /// <summary>
        /// Set only by the UDT loader: when the file holds more than one header chunk, or when a
        /// header's row count differs from its design's row count.
        /// </summary>
        public bool IsReadOnly
        {
            get { return m_ReadOnly; }
        }

        internal bool IgnoreStructure
        {
            get { return m_IgnoreStructure; }
            set { m_IgnoreStructure = value; }
        }



        //Read/Write/Update
        private bool m_ReadOnly;
        /// <summary>
        /// Number of Read, Write or Update calls currently running across threads; changed under
        /// lock(this) by those methods and read by IsExecutingReadWrite.
        /// </summary>
        private int m_ReadWriteActionsCounter;

        /// <summary>
        /// Gets/sets the number of Data Tables object actions - Read/Write/Update - which are currently being executed
        /// </summary>
        internal int ReadWriteActionsCounter
        {
            get { return m_ReadWriteActionsCounter; }
            set { m_ReadWriteActionsCounter = value; }
        }


        /// <summary>
        /// Increments the counter before checking the PLC so the finally block always has a
        /// matching decrement, even when the null-PLC check throws.
        /// </summary>
        public void Read()
        {
            lock (this)
            {
                this.m_ReadWriteActionsCounter++;
            }

            try
            {
                // m_PLC is read outside the lock; SetPLC cannot replace it meanwhile because the
                // counter is already above zero and SetPLC throws in that state.
                if (m_PLC == null)
                    throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);

                // An exception from one table leaves the later tables unread and reaches the
                // caller after the counter has been restored.
                foreach (Table table in this.m_Tables)
                    table.Read();
            }
            finally
            {
                lock (this)
                {
                    this.m_ReadWriteActionsCounter--;
                }
            }
        }

        /// <summary>
        /// Same counting and guard pattern as Read, calling Table.Write for every table in
        /// collection order.
        /// </summary>
        public void Write()
        {
            lock (this)
            {
                this.m_ReadWriteActionsCounter++;
            }

            try
            {
                if (m_PLC == null)
                    throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);

                foreach (Table table in this.m_Tables)
                    table.Write();
            }
            finally
            {
                lock (this)
                {
                    this.m_ReadWriteActionsCounter--;
                }
            }
        }

        /// <summary>
        /// Same counting and guard pattern as Read, calling Table.Update for every table in
        /// collection order.
        /// </summary>
        public void Update()
        {
            lock (this)
            {
                this.m_ReadWriteActionsCounter++;
            }

            try
            {
                if (m_PLC == null)
                    throw new DataTablesExceptions("Operation is not valid for tables taken from a file, since a PLC connection is not present. Please set a PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);

                foreach (Table table in this.m_Tables)
                    table.Update();
            }
            finally
            {
                lock (this)
                {
                    m_ReadWriteActionsCounter--;
                }
            }
        }


        /// <summary>
        /// Decompresses and, when the compression library reports an IOException, retries once
        /// without the final byte. The writers in this class pad odd-length compressed blocks with
        /// a zero, so the retry removes that padding. Example: a 101-byte stream stored as 102
        /// bytes fails first, then decompresses from its first 101 bytes. Any other exception, or a
        /// failure on the retry, reaches the caller.
        /// </summary>
        internal static byte[] UnCompressDataSafe(byte[] src)
        {
            byte[] uncompBinData;

            try
            {
                uncompBinData = UnCompressData(src);
            }
            catch (System.IO.IOException)    //no need to re-throw
            {
                //the data may have been padded with a trailing 0 to reach an even length,
                //so we remove the last byte and retry the uncompression
                uncompBinData = (src.Take(src.Length - 1)).ToArray();
                // A second failure is not caught, so a block that is corrupt and not just padded
                // still throws.
                uncompBinData = UnCompressData(uncompBinData);
            }


            return uncompBinData;
        }//UnCompressDataSafe

        /// <summary>
        /// Single point for decompression; it is called directly only by UnCompressDataSafe.
        /// </summary>
        internal static byte[] UnCompressData(byte[] src)
        {
            return Xceed.Compression.Formats.XceedCompressedStreamEx.Decompress(src); //using the static decompress of XceedCompressedStreamEx           
        }//UnCompressData

        /// <summary>
        /// The output length can be odd; every caller that stores the result adds a padding byte to
        /// make it even.
        /// </summary>
        internal static byte[] CompressData(byte[] src)
        {
            return Xceed.Compression.Formats.XceedCompressedStreamEx.Compress(src); //using the static compress of XceedCompressedStreamEx            
        }//CompressData

        /// <summary>
        /// CRC-32 over the whole array with a starting value of 0, used for design-block CRCs,
        /// unlike calcChecksum, which sums 16-bit words for the 512-byte file blocks.
        /// </summary>
        internal static int CalcCrc(byte[] src)
        {
            return Xceed.Compression.Formats.ChecksumStream.CalculateCrc32(src, 0, src.Length, 0);
        }//CalcCrc

        /// <summary>
        /// Re-reads the topic block and compares its first four bytes, the design CRC, with the one
        /// kept from loading, so a change of table design on the controller is detected without
        /// parsing the rest.
        /// </summary>
        internal bool IsPcTablesCrcMatchesCrcOnPlc()
        {
            byte[] topicBlock;
            bool communicationSuccess;
            readTopicBlock(out topicBlock, out communicationSuccess);

            int efGreenPlcCrc = BitConverter.ToInt32(topicBlock, 0);
            if (efGreenPlcCrc == m_DesignCrc)       //pc tables crc is equal plc tables crc
                return true;

            return false;       //pc tables crc is not equal plc tables crc
        }

        /// <summary>
        /// The position is looked up by table name, so it follows the collection's key order rather
        /// than the Table object itself.
        /// </summary>
        internal int GetTableIndex(Table table)
        {
            return m_Tables.IndexOfKey(table.Name);
        }

        /// <summary>
        /// Reads the topic block in two requests through one reused BinaryRequest: first a fixed
        /// 16-byte header, whose bytes 4..7 give the total topic size, then the remainder starting
        /// at address 16. The returned array begins at address 16, which is where the CRC and size
        /// fields parsed by splitBlocksFromDownloadTopic start. Example: a total size of 1040 leads
        /// to a second read of 1024 elements.
        /// </summary>
        private void readTopicBlock(out byte[] topicBlock, out bool success)
        {
            byte[] headerBlock;

            List<byte> tempList = new List<byte>();
            // Early exits return this fresh 10-byte array rather than null.
            topicBlock = new byte[10];
            success = false;

            //read topic block header
            BinaryRequest binReq = new BinaryRequest
            {
                Address = 0,
                CommandCode = 5,
                ElementsCount = 16,
                ChunkSizeAlignment = 2 //send at least even number chunks to the plc
            };

            ReadWriteRequest[] requestsArr = new ReadWriteRequest[] { binReq };
            this.m_PLC.ReadWrite(ref requestsArr);

            headerBlock = binReq.IncomingBuffer;
            // An empty reply means no answer; success stays false so the constructor reports a
            // failed structure read.
            if (headerBlock.Length == 0)
            {
                topicBlock = new byte[10];
                success = false;
                return;
            }

            // The total size counts the 16 header bytes themselves, which is why 16 is subtracted
            // below.
            int allDataSize = BitConverter.ToInt32(headerBlock, 4);

            //normally not supposed to happen
            if (allDataSize == 16)		//empty topic block
            {
                // A total of exactly 16 means the header is all there is; success is true but the
                // returned array holds no sizes.
                topicBlock = new byte[10];
                success = true;
                return;
            }

            // read topic block content

            int remainSize = allDataSize - 16;

            // The same request object is reused: the address moves past the header, the count
            // becomes the remaining bytes and MessageKey is reset before resending.
            binReq.Address = 16;
            binReq.ElementsCount = remainSize;
            binReq.MessageKey = 0;
            binReq.SubCommand = 7;
            this.m_PLC.ReadWrite(ref requestsArr);

            tempList.AddRange(binReq.IncomingBuffer);
            topicBlock = tempList.ToArray();

            success = true;
        }

        /// <summary>
        /// Splits the topic block into the design CRC, the 'design' block and the 'part of project' block
        /// </summary>
        private void splitBlocksFromDownloadTopic(byte[] topicBlock, out byte[] designBlock, out byte[] partOfProjectBlock, out int designCRC)
        {
            //<0>CR Check: These relevant bytes are evaluated by the controller to verify that the download is not interrupted
            //<4>Size of Part Of Project columns
            //<8>Design block size (Columns design + Descriptions of columns + Tables names +Tables properties)
            //<12>Part of project block

            int sizeOfPartOfProject = BitConverter.ToInt32(topicBlock, 4);
            // Layout per the comment above: the 'part of project' bytes start at 12 and the design
            // block follows them. Example: sizes 40 and 300 in a 352-byte block give 'part of
            // project' bytes 12..51 and design bytes 52..351.
            int designBlockSize = BitConverter.ToInt32(topicBlock, 8);
            designCRC = BitConverter.ToInt32(topicBlock, 0);

            // Summed in long so two large sizes cannot wrap around int and pass the length test; a
            // block that is too short throws here instead of copying past its end.
            if (sizeOfPartOfProject < 0 || designBlockSize < 0 || 12L + sizeOfPartOfProject + designBlockSize > topicBlock.Length)
                throw new DataTablesExceptions("Invalid DataTables structure block", DataTablesExceptions.DataTablesException.ReadTablesStructuresFailed);

            // A size of zero yields an empty array and no copy.
            partOfProjectBlock = new byte[sizeOfPartOfProject];
            if (sizeOfPartOfProject > 0)
                Array.Copy(topicBlock, 12, partOfProjectBlock, 0, sizeOfPartOfProject);

            designBlock = new byte[designBlockSize];
            Array.Copy(topicBlock, 12 + sizeOfPartOfProject, designBlock, 0, designBlockSize);
        }


        /// <summary>
        /// Parses a compressed design block into Table objects and appends them to Tables. Header:
        /// byte 0 is the table count, bytes 1..2 the names container offset, 3..4 its length, and
        /// 4-byte table information entries start at 10. All names, in the order table name, then
        /// for each column its name and field descriptions, are taken one after another from a
        /// single NUL-split array, so the name cursor must advance exactly as the writer laid them
        /// out.
        /// </summary>
        private void createTablesColFromDesignBlock(byte[] designBlock)
        {
            // the design block is checksummed and compressed
            byte[] uncompBinData = UnCompressDataSafe(designBlock);

            // The count is a single byte, so at most 255 tables can be described.
            int tablesCount = uncompBinData[0];
            int containerTableInformationStart = BitConverter.ToUInt16(uncompBinData, 1);
            int containerAllTablesNamesLength = BitConverter.ToUInt16(uncompBinData, 3);
            byte[] tempBuffer = new byte[containerAllTablesNamesLength];
            string[] containerAllTablesNames;
            //check file encoding
            if (uncompBinData[containerTableInformationStart] == 1)
            {
                // A marker byte 1 at the container offset means single-byte default code page
                // names after the marker; any other byte means the container starts right there
                // and holds UTF-16 names. The writers in this class always emit the marker.
                Array.Copy(uncompBinData, containerTableInformationStart + 1, tempBuffer, 0, containerAllTablesNamesLength);
                // Splitting on NUL gives one entry per name, plus an empty last entry when the
                // container ends with a separator.
                containerAllTablesNames = System.Text.Encoding.Default.GetString(tempBuffer).Split(Convert.ToChar(0));
            }
            else
            {
                Array.Copy(uncompBinData, containerTableInformationStart, tempBuffer, 0, containerAllTablesNamesLength);
                containerAllTablesNames = System.Text.Encoding.Unicode.GetString(tempBuffer).Split(Convert.ToChar(0));
            }

            // Index of the next unread entry in containerAllTablesNames, shared by table names,
            // column names and descriptions.
            int tablesNamesUsedCharsCount = 0;
            // Cursor into the 4-byte table information entries, starting right after the 10-byte
            // container header.
            int tableDesignStartLookingAddress = 10; //First Table - start index is the size of the Container Header

            // read tables
            for (int tableIndex = 1; tableIndex <= tablesCount; tableIndex++)
            {
                //Container Table Information Header: 
                //Bytes 0-1: Offset where the table design begins (offset is from the beginning of the uncompressed data).
                //Bytes 2-3: Table design size (in bytes)
                int tableDesignOffsetAddress = BitConverter.ToUInt16(uncompBinData, tableDesignStartLookingAddress); // after header - table design start index
                // Each entry is an offset and a length as little-endian 16-bit values, so a table
                // design has to lie within the first 65535 bytes of the uncompressed block.
                tableDesignStartLookingAddress += 2;
                ushort tableDesignLength = BitConverter.ToUInt16(uncompBinData, tableDesignStartLookingAddress);
                tableDesignStartLookingAddress += 2;

                byte[] tempTableDesign = new byte[tableDesignLength];
                // The design is copied out so the column parsing below can use offsets relative to
                // the start of this table.
                Array.Copy(uncompBinData, tableDesignOffsetAddress, tempTableDesign, 0, tempTableDesign.Length);

                //table design buffer
                //Bytes 0-1: Number of columns: 
                //Bytes 2-3: Table key : Table object starts to count from 1 and increment in 1 for every new table
                //Bytes 4-5: Number of rows

                Table table = new Table(this);
                int numOfColumns = BitConverter.ToUInt16(tempTableDesign, 0); //first two bytes - number of columns
                int tableKey = BitConverter.ToUInt16(tempTableDesign, 2); //next two bytes - key value of the table object
                int numOfRows = BitConverter.ToUInt16(tempTableDesign, 4); //next two bytes - number of rows   
                table.Key = tableKey;

                // The first name in each table's run of names is the table name.
                table.Name = containerAllTablesNames[tablesNamesUsedCharsCount]; //get first table name from names str container
                tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration
                // Column entries start after the 6-byte table header and are 26 bytes each; column
                // n (counted from 1) begins at 6 + 26*(n-1), so the third column begins at 58.
                int columnDesignStartLookingAddress = 6;

                //columns designs 26 bytes * cols
                //Bytes 0-1: Reserved
                //Bytes 2-3: Column data type: 
                //Bytes 4-5: Column data size in bytes. 
                //Bytes 6-7: Number of fields in column. ReadOnly and FormatView refer to the field and not to the column.
                //Bytes 8-9: Column key: Cell object starts to count from 1 and increment in 1 for every new cell
                //Bytes 10-11: Maximum length of each string column. 
                //Byte 12: Indicator for a read-only Table column.
                //Byte 13: Indicator for a 'part of project' Table column.
                //Byte 14: Format view of a numeric column.
                //Bytes 18-25: For a Numeric column, the minimum and maximum values. 
                for (int columnIndex = 1; columnIndex <= numOfColumns; columnIndex++)
                {
                    byte[] tempColDesign = new byte[26];
                    Array.Copy(tempTableDesign, columnDesignStartLookingAddress, tempColDesign, 0, tempColDesign.Length);
                    columnDesignStartLookingAddress += 26;

                    Columns.Column tempColumn;
                    // The type code picks the Column subclass; an unknown code gives null and the
                    // column is dropped, though its names are still skipped below.
                    FieldType containerColDataType = (FieldType)BitConverter.ToUInt16(tempColDesign, 2);

                    switch (containerColDataType)
                    {
                        case FieldType.Boolean:
                            tempColumn = new Columns.ColumnBoolean(table, columnIndex - 1);
                            break;
                        case FieldType.Int16:
                        case FieldType.Int32:
                        case FieldType.UInt32:
                        case FieldType.Byte:
                        case FieldType.UInt16:
                            tempColumn = new Columns.ColumnNumeric(table, columnIndex - 1);
                            var tempColNumeric = tempColumn as Columns.ColumnNumeric;

                            // Byte 14 holds the format view; only this low byte is read.
                            tempColNumeric.FormatView = (FormatView)tempColDesign[14];

                            // UInt32 columns read their bounds unsigned so values above
                            // int.MaxValue keep their size; the other numeric types read them
                            // signed. Example: bytes FF FF FF FF at offset 22 give a Max of
                            // 4294967295 for UInt32 but -1 for Int32.
                            if (containerColDataType != FieldType.UInt32)
                            {
                                int minValueInCol = BitConverter.ToInt32(tempColDesign, 18);  //4 bytes number - get min value
                                int maxValueInCol = BitConverter.ToInt32(tempColDesign, 22); //4 bytes number - get max value

                                tempColNumeric.Min = minValueInCol;
                                tempColNumeric.Max = maxValueInCol;
                            }
                            else
                            {
                                uint minValueInCol = BitConverter.ToUInt32(tempColDesign, 18);  //4 bytes number - get min value
                                uint maxValueInCol = BitConverter.ToUInt32(tempColDesign, 22); //4 bytes number - get max value

                                tempColNumeric.Min = minValueInCol;
                                tempColNumeric.Max = maxValueInCol;
                            }

                            break;
                        case FieldType.Float:
                            tempColumn = new Columns.ColumnFloat(table, columnIndex - 1);
                            break;
                        case FieldType.String:
                            tempColumn = new Columns.ColumnString(table, columnIndex - 1);
                            // String columns keep their per-field maximum length from bytes
                            // 10..11.
                            ushort maxLengthOfString = BitConverter.ToUInt16(tempColDesign, 10); //2 bytes number - max string length
                            (tempColumn as Columns.ColumnString).MaxLength = maxLengthOfString;
                            break;
                        case FieldType.Timer:
                            tempColumn = new Columns.ColumnTimer(table, columnIndex - 1);
                            break;

                        case FieldType.AddressOfMI:
                        case FieldType.AddressOfML:
                        case FieldType.AddressOfSI:
                        case FieldType.AddressOfSL:
                        case FieldType.AddressOfMB:
                        case FieldType.AddressOfInput:
                        case FieldType.AddressOfOutput:
                        case FieldType.AddressOfDW:
                        case FieldType.AddressOfSDW:
                        case FieldType.AddressOfTimer:
                        case FieldType.AddressOfXB:
                        case FieldType.AddressOfXI:
                        case FieldType.AddressOfXL:
                        case FieldType.AddressOfXDW:
                            // Every address type becomes a plain numeric column shown in decimal
                            // with Min and Max both 0; the stored format view and bounds are not
                            // read.
                            tempColumn = new Columns.ColumnNumeric(table, columnIndex - 1);
                            var tempAddressNumeric = tempColumn as Columns.ColumnNumeric;

                            tempAddressNumeric.FormatView = FormatView.Decimal;
                            tempAddressNumeric.Min = 0; //no min 
                            tempAddressNumeric.Max = 0; //no max

                            break;
                        default:
                            tempColumn = null; //cannot handle such type
                            break;
                    }



                    // add it to the list
                    if (tempColumn != null)
                    {
                        // Bytes 6..7 count the fields, which also decides how many description
                        // names follow the column name.
                        int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6); //get number of fields - num of numeric or string fields
                        int keyValueOfCol = BitConverter.ToUInt16(tempColDesign, 8); //column key value
                        tempColumn.Key = keyValueOfCol;
                        // Convert.ToBoolean treats any non-zero byte as true.
                        tempColumn.ReadOnly = Convert.ToBoolean(tempColDesign[12]); //extract readonly bit
                        tempColumn.PartOfProject = Convert.ToBoolean(tempColDesign[13]); //extract part of project bit
                        tempColumn.Name = containerAllTablesNames[tablesNamesUsedCharsCount]; //get column name from names str container
                        tempColumn.Type = containerColDataType;
                        tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration

                        // A String column gets a single description, the first of its names, but
                        // the cursor still skips all numOfStringFields names so the next column
                        // stays aligned. Example: 3 fields with the column name at index 5 take
                        // the description from 6, and the next column starts at 9.
                        if (containerColDataType == FieldType.String)
                        {
                            tempColumn.InitFieldsDescriptionsArray(1);
                            //get string description
                            tempColumn.SetFieldDescription(0, containerAllTablesNames[tablesNamesUsedCharsCount]);
                            tablesNamesUsedCharsCount += numOfStringFields;
                        }
                        else if (numOfStringFields > 0)
                        {
                            // Other types take one description per field.
                            tempColumn.InitFieldsDescriptionsArray(numOfStringFields);
                            for (int i = 0; i < numOfStringFields; i++)
                            {
                                //get string description
                                tempColumn.SetFieldDescription(i, containerAllTablesNames[tablesNamesUsedCharsCount]);
                                tablesNamesUsedCharsCount++;
                            }
                        }

                        // Columns are added in design order, which the cell loops below and the
                        // binary fill methods rely on.
                        table.Columns.Add(tempColumn.Name, tempColumn);
                    }
                    else
                    {
                        //we need to increment the tablesNamesUsedCharsCount to skip the names of the unhandled column
                        tablesNamesUsedCharsCount++;
                        // Unhandled types still consume their name and every field description so
                        // the cursor stays in step for the next column.
                        int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);
                        tablesNamesUsedCharsCount += numOfStringFields; //will advance the name reader so that we skip this names in the next iteration
                    }

                }

                // A table with no usable column is left out of Tables; its cell loops below then
                // do nothing because the column count is zero.
                if (table.Columns.Count() > 0)
                    Tables.Add(table.Name, table);

                //now creating cells!
                for (int rowIndex = 0; rowIndex < numOfRows; rowIndex++)
                {
                    // Cells are appended row by row, column by column, so cell k belongs to row k
                    // / columns and column k % columns; each cell gets one Field per FieldsCount
                    // of its column.
                    for (int colIndex = 0; colIndex < table.Columns.Count(); colIndex++)
                    {
                        //create new cell object
                        Cell cell = new Cell(table.Columns[colIndex]);
                        table.Cells.Add(cell);
                        //create its fields

                        for (int fieldsCounter = 0; fieldsCounter < table.Columns[colIndex].FieldsCount; fieldsCounter++)
                        {
                            Field tempField = new Field(cell, fieldsCounter);
                            cell.Fields.Add(tempField);
                        }

                    }


                }


            }
        }

        /// <summary>
        /// Builds a compressed design block from the current Tables in the layout
        /// createTablesColFromDesignBlock parses: a 10-byte container header, one 4-byte
        /// information entry per table, the table designs back to back, then a marker byte 1 and
        /// the default code page names container. It returns the block padded to an even length and
        /// sets crc to the CRC-32 taken over header, entries and designs before the names are
        /// appended.
        /// </summary>
        private byte[] createDesignBlockFromTablesCol(out int crc)
        {
            //start creating the design data that will be placed in download topic block
            List<byte> totalDesignBytes = new List<byte>();
            //========container header start
            //offset  size	description
            //0	    1	    Number of tables 
            //1	    2	    Offset from the beginning of the buffer where the container of names begins
            //3	    2	    size of all tables names and descriptions concateneted in the buffer(including size of 0 separators)
            //5	    4	    CRC
            byte[] designHeader;
            // Names are joined with NUL separators in the order table name, column name, field
            // descriptions, matching the reader's cursor.
            string allDesignNames = "";

            // First part of design: container header
            designHeader = new byte[(Tables.Count() * 4) + 10];
            // Only the low byte of the table count is stored.
            designHeader[0] = (byte)Tables.Count();
            totalDesignBytes.AddRange(designHeader);       //add the header of the design block

            // Second part of design: Container Table information
            //Bytes 0-1: Offset where the table design begins (offset is from the beginning of the uncompressed data).
            //Bytes 2-3: Table design size (in bytes)

            //we start writing the tables information at the address 10 of totalDesignBytes since the conatiner header is 10 bytes
            int tableInfoReaderStartAddress = 10;
            // The first table design begins after the header and entries; with 3 tables that is
            // 3*4+10 = 22.
            int tablesDesignsIndexStart = (Tables.Count() * 4) + 10; //the design blocks start after the design header which is 4 bytes per table and 10 bytes for container header

            //DESIGN STRCUTURE:
            //:first the designHeader will hold tables 'general' infomration such as tables indexes in the totalDesignBytes
            //:then the designHeader is followed by all the actual tables design
            //:and the names and descriptions are placed on separated string with a \0 separator
            foreach (Table table in Tables)
            {
                List<byte> tableColumnsDesign = new List<byte>();
                // Counts, key and row count are stored as 16-bit values; the casts drop anything
                // above that range.
                tableColumnsDesign.AddRange(BitConverter.GetBytes((Int16)table.Columns.Count()));
                tableColumnsDesign.AddRange(BitConverter.GetBytes((Int16)table.Key));
                tableColumnsDesign.AddRange(BitConverter.GetBytes((Int16)table.Rows.Count()));

                allDesignNames += table.Name + Convert.ToChar(0); //add to table names container + Part 3 of design: Container of Names

                //iterate through all the coloumns and build design bin data
                foreach (Columns.Column col in table.Columns)
                {
                    // Each column entry must total 26 bytes so the reader's fixed stride holds: 2
                    // reserved, 2 type, 2 size, 2 fields, 2 key, 2 string length, 1 read-only, 1
                    // 'part of project', then the 12 bytes below.
                    List<byte> colDesign = new List<byte>();
                    colDesign.AddRange(new byte[2]); //two bytes of 0 for reserved
                    colDesign.AddRange(BitConverter.GetBytes((Int16)col.Type));
                    colDesign.AddRange(BitConverter.GetBytes((Int16)col.Size()));
                    colDesign.AddRange(BitConverter.GetBytes((Int16)col.FieldsCount));
                    colDesign.AddRange(BitConverter.GetBytes((Int16)col.Key));
                    if (col is Columns.ColumnString)
                    {
                        var tempStr = col as Columns.ColumnString;
                        colDesign.AddRange(BitConverter.GetBytes((Int16)tempStr.MaxLength));
                    }
                    else
                    {
                        colDesign.AddRange(BitConverter.GetBytes((Int16)0));
                    }
                    colDesign.Add((byte)(col.ReadOnly == true ? 1 : 0)); //ReadOnly
                    colDesign.Add((byte)(col.PartOfProject == true ? 1 : 0)); //PartOfProject

                    #region min/max and format view - 12 bytes total

                    if (col is Columns.ColumnNumeric)
                    {
                        var tempNumCol = col as Columns.ColumnNumeric;
                        // The format view as 16 bits plus 2 zero bytes fills bytes 14..17; readers
                        // take only byte 14.
                        colDesign.AddRange(BitConverter.GetBytes((short)tempNumCol.FormatView));
                        colDesign.AddRange(new byte[2]); //add 2 bytes reserved (aligned to 4 bytes)

                        byte[] tempBuffer = new byte[8];
                        // Only the first four bytes of each GetBytes result are kept, matching the
                        // reader's 4-byte slots at 18 and 22.
                        Array.Copy(BitConverter.GetBytes(tempNumCol.Min), 0, tempBuffer, 0, 4); //copy min 

                        Array.Copy(BitConverter.GetBytes(tempNumCol.Max), 0, tempBuffer, 4, 4); //copy max

                        colDesign.AddRange(tempBuffer); //add both 
                        tempBuffer = null;
                    }
                    else
                    {
                        // Non-numeric columns fill the same 12 bytes with the 32-bit values 1, 0
                        // and 0.
                        colDesign.AddRange(BitConverter.GetBytes(1)); //add 4 bytes instead of format view
                        colDesign.AddRange(BitConverter.GetBytes(0)); //add 4 bytes reserved instead (min instead)
                        colDesign.AddRange(BitConverter.GetBytes(0)); //add 4 bytes reserved instead (max instead)
                    }
                    #endregion

                    allDesignNames += col.Name + Convert.ToChar(0);  //add to table names container + Part 3 of design: Container of Names

                    //add the column descriptions as well 
                    if (col.FieldsCount > 0)
                    {
                        for (int i = 0; i < col.FieldsCount; i++)
                        {
                            // One description per field, so the reader's skip counts line up with
                            // FieldsCount.
                            allDesignNames += col.GetFieldDescription(i) + Convert.ToChar(0); //add to table names container + Part 3 of design: Container of Names
                        }
                    }


                    tableColumnsDesign.AddRange(colDesign);      //add the current column design block to the big container with other designs
                }//for all cols

                //add design bin data
                totalDesignBytes.AddRange(tableColumnsDesign); //add the design data of the entire table to the design array
                //update the Container of Table Information
                totalDesignBytes[tableInfoReaderStartAddress] = (byte)(tablesDesignsIndexStart % 256); //offset of the current table design
                // Offset and size are written low byte then high byte into this table's entry, the
                // little-endian form the reader's ToUInt16 expects. Example: offset 300 gives
                // bytes 44 and 1.
                totalDesignBytes[tableInfoReaderStartAddress + 1] = (byte)(tablesDesignsIndexStart / 256);
                totalDesignBytes[tableInfoReaderStartAddress + 2] = (byte)(tableColumnsDesign.Count() % 256);  //size of the current table design
                totalDesignBytes[tableInfoReaderStartAddress + 3] = (byte)(tableColumnsDesign.Count() / 256);

                //update location of next table design block
                tableInfoReaderStartAddress += 4;
                // The next table's design starts where this one ends; after the loop this value is
                // the offset of the names container.
                tablesDesignsIndexStart += tableColumnsDesign.Count();
            } //for all tables

            #region apply checksum and size bytes
            //now update the new design block crc and names ContainerSize at the reserved bytes 5-8(crc) and to 3-4 (names container length)
            int newCrc = CalcCrc(totalDesignBytes.ToArray());
            crc = newCrc;
            // The CRC slot at 5..8 is replaced with the same number of bytes, so every offset
            // written earlier stays valid.
            totalDesignBytes.RemoveRange(5, 4);  //remove previous CRC
            totalDesignBytes.InsertRange(5, BitConverter.GetBytes(newCrc));  //place new crc

            //put the names container starting index in the header bytes 1, 2
            totalDesignBytes[1] = (byte)(tablesDesignsIndexStart % 256);  //offset to container of names, after the design blocks
            // With the previous line this stores the names offset, which points at the marker byte
            // appended below; the reader tests that byte and then skips it.
            totalDesignBytes[2] = (byte)(tablesDesignsIndexStart / 256); //offset to container of names
            //now update the container of names length in bytes, then append the container of names
            totalDesignBytes[3] = (byte)(allDesignNames.Length % 256);  //add the length of containers of names to array header bytes 3,4
            // The stored length is the string's character count, written little-endian into bytes
            // 3 and 4.
            totalDesignBytes[4] = (byte)(allDesignNames.Length / 256);
            #endregion

            // Part three of design: names

            //we mark the start of the container of names, so that the reader knows
            //to use the default encoding for the container of names
            totalDesignBytes.Add(1);

            //now build the container of names, to be used by the controller when reading from file
            byte[] namesContainer = System.Text.Encoding.Default.GetBytes(allDesignNames); //get byte array from string
            totalDesignBytes.AddRange(namesContainer);


            //the compressed design block is padded to an even length
            byte[] compressedDesignBlock = CompressData(totalDesignBytes.ToArray());
            // Odd compressed lengths get a trailing zero so the block length is even;
            // UnCompressDataSafe removes it again on reading.
            if (compressedDesignBlock.Length % 2 != 0)
            {
                totalDesignBytes.Clear();
                totalDesignBytes.AddRange(compressedDesignBlock);
                totalDesignBytes.Add(0);
                return totalDesignBytes.ToArray();
            }
            return compressedDesignBlock;
        }



        /// <summary>
        /// Reads a UDT file of 512-byte blocks, each a 4-byte checksum plus 508 data bytes. After
        /// the checksums are stripped it walks the data in 508-byte chunks: a chunk that parses as
        /// a header starts a table, built from its compressed design, and the following chunks are
        /// gathered as that table's cell bytes until the next header. A table with an existing name
        /// but a different identity gets a numeric suffix, while a repeat of the same identity
        /// extends the existing table with more rows. Cells are filled from the gathered bytes once
        /// all chunks are read.
        /// </summary>
        private void loadTablesFromUdtFile(string filepath)
        {
            byte[] fileBinData;

            try { fileBinData = System.IO.File.ReadAllBytes(filepath); }
            catch (System.Exception ex) { throw new DataTablesExceptions("Could not open file: '" + filepath + "' Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.FileIOException); }

            // The length must be a positive multiple of 512, so 1536 bytes is three blocks.
            if (fileBinData == null || fileBinData.Length < 512 || fileBinData.Length % 512 != 0)
            { throw new DataTablesExceptions("File could not be opened. This may be because:\r\n-    The .udt file is corrupted\r\n-    The file you are trying to open is not a .udt\r\n", DataTablesExceptions.DataTablesException.CorruptedFile); }

            //remove CRC bytes from the header of each UDT
            List<byte> tmpListUdt = new List<byte>();

            // Any checksum mismatch throws inside the strip, and the catch reports it as a
            // corrupted file.
            try { tmpListUdt.AddRange(stripChecksumsFromSdFileBinaryData(fileBinData)); }
            catch
            { throw new DataTablesExceptions("File could not be opened. This may be because:\r\n-    The .udt file is corrupted\r\n-    The file you are trying to open is not a .udt\r\n", DataTablesExceptions.DataTablesException.CorruptedFile); }

            byte[] headerAndTablesBin = tmpListUdt.ToArray();

            byte[] chunk = new byte[0];
            // variables initializations
            byte tableFileVersion = 0;
            int lastRowNumber = 0;
            UInt32 uniqueNum = 0;
            int designCrc = 0;
            string keyString = "";
            string tableName = "";
            string modifyName = "";

            byte[] designBlock = new byte[0];
            byte[] keyBytes = new byte[16];

            int saveFromFile = 0;
            bool encodingIsAscii = true;

            // Cell bytes gathered for each final table name across data chunks, capped at the
            // table's total size.
            Dictionary<string, List<byte>> tableWSaveFromFile = new Dictionary<string, List<byte>>();
            // Identity (unique number, design CRC, key string) of the table first registered under
            // each name, used to tell a continuation of that table from a different table with the
            // same name.
            Dictionary<string, UdtTableInformation> tablesInformation = new Dictionary<string, UdtTableInformation>();

            int offset = 0;
            while (offset < headerAndTablesBin.Length)
            {
                // Every chunk is the 508-byte data part of one file block.
                int nextChunkLength = Math.Min(headerAndTablesBin.Length - offset, 512 - 4);
                byte[] chunkWithoutChecksum = new byte[nextChunkLength];
                Array.Copy(headerAndTablesBin, offset, chunkWithoutChecksum, 0, nextChunkLength);
                // Whether a chunk is a header is decided by trial parsing, including decompression
                // of its design, not by a marker.
                if (prvIsHeaderChunk(chunkWithoutChecksum))//header
                {
                    // A second header anywhere in the file makes the object read-only.
                    saveFromFile++;
                    if (saveFromFile > 1)
                        this.m_ReadOnly = true;
                    chunk = chunkWithoutChecksum;

                    // The version byte at 0 decides below whether the key bytes (103 and later)
                    // and the modify name (101 and later) are read.
                    tableFileVersion = chunkWithoutChecksum[0]; //version of table design in the actual file - using this we know how to interpret data on file

                    int tmpHeaderStartAddress = 4; //skip version and the following reserved bytes

                    // Fields after the 4 skipped bytes: unique number at 4, an unused checksum at
                    // 8, the design length at 12 and the compressed design from 14.
                    uniqueNum = BitConverter.ToUInt32(chunkWithoutChecksum, tmpHeaderStartAddress); //unique num , used to get different tables with same name after edit
                    tmpHeaderStartAddress += 4;
                    BitConverter.ToUInt32(chunkWithoutChecksum, tmpHeaderStartAddress); //file checksum, not used
                    tmpHeaderStartAddress += 4;

                    int designLen = BitConverter.ToInt16(chunkWithoutChecksum, tmpHeaderStartAddress); //size of the compressed design block
                    tmpHeaderStartAddress += 2;

                    // Remembers where the compressed design starts, offset 14, so it can be copied
                    // after the fields behind it are parsed.
                    int tmpSmartTableKeyFieldSizeLocation = (short)tmpHeaderStartAddress;

                    //skipping design and get more data
                    if (designLen > 0 && designLen < (512))
                    {
                        // Skips over the compressed design to the fields behind it: design CRC, 2
                        // bytes, row count, 16 key-pattern bytes, a mask, then a length-prefixed
                        // string.
                        tmpHeaderStartAddress += designLen;
                        designCrc = BitConverter.ToInt32(chunkWithoutChecksum, tmpHeaderStartAddress); //Design block checksum
                        tmpHeaderStartAddress += 4; //4 bytes checksum
                        BitConverter.ToInt16(chunkWithoutChecksum, tmpHeaderStartAddress); //unknown 2 bytes
                        tmpHeaderStartAddress += 2;
                        short rowsCountField = BitConverter.ToInt16(chunkWithoutChecksum, tmpHeaderStartAddress); //number of rows
                        tmpHeaderStartAddress += 2;
                        // The row count from the header goes to the design restore, which makes
                        // the object read-only when it differs from the design's own count.
                        lastRowNumber = rowsCountField;
                        BitConverter.ToInt32(chunkWithoutChecksum, tmpHeaderStartAddress); //key pattern
                        tmpHeaderStartAddress += 16;
                        // Bit 2 of the mask selects how the key bytes become text: clear gives hex
                        // digits, set gives decoded characters.
                        if ((BitConverter.ToInt16(chunkWithoutChecksum, tmpHeaderStartAddress) & 4) != 0) //key pattern mask
                            encodingIsAscii = false;
                        else
                            encodingIsAscii = true;
                        tmpHeaderStartAddress += 2;
                        // A length-prefixed string; a length of zero or less is treated as 8 bytes
                        // to skip.
                        int mandNumLen = BitConverter.ToInt16(chunkWithoutChecksum, tmpHeaderStartAddress);
                        if (mandNumLen <= 0)
                            mandNumLen = 8;
                        tmpHeaderStartAddress += 2 + mandNumLen; //go to end of string

                        string keyStringLoc = string.Empty;


                        if (tableFileVersion >= 103)
                        {
                            // Version 103 adds 8 bytes after the string; the 16 key bytes are
                            // taken from the end of the chunk, at 508 - 16 = 492.
                            tmpHeaderStartAddress += 8;

                            Array.Copy(chunkWithoutChecksum, 508 - keyBytes.Length, keyBytes, 0, keyBytes.Length);

                            // Hex example: key bytes 0A 1F followed only by zeros give "0A1F",
                            // because trailing zeros are trimmed.
                            if (encodingIsAscii)
                            { keyStringLoc = byteArrayToHexString(keyBytes, 0, keyBytes.Length, true); }
                            else
                            { keyStringLoc = byteArrToString(keyBytes, 0, keyBytes.Length, true); }

                            keyString = keyStringLoc;
                        }

                        #region read modifyName
                        // The modify name is read only while the cursor is still below byte 482 of
                        // the chunk.
                        if (tmpHeaderStartAddress < (482))
                        {
                            mandNumLen = BitConverter.ToInt16(chunkWithoutChecksum, tmpHeaderStartAddress);
                            // Skips a second length-prefixed string.
                            tmpHeaderStartAddress += 2 + mandNumLen;

                            if (tableFileVersion >= 101)  //Version 101 and more have UniqueNumber and ModifyName stored in the Table header.
                            {
                                // The modify name is a 21-byte field; leading bytes that are
                                // invalid file-name characters, such as NUL, are skipped first.
                                // When the field does not fit, the unique number in decimal is
                                // used instead.
                                if (tmpHeaderStartAddress + 21 < (482)) //21 is the size of modifyName
                                {
                                    //remove any non readable chars
                                    List<char> invalidFileNameChars = new List<char>(Path.GetInvalidFileNameChars());
                                    while (tmpHeaderStartAddress < chunkWithoutChecksum.Length && invalidFileNameChars.Contains((char)chunkWithoutChecksum[tmpHeaderStartAddress]))
                                    { tmpHeaderStartAddress++; }

                                    modifyName = byteArrToString(chunkWithoutChecksum, tmpHeaderStartAddress, 21, true);
                                    tmpHeaderStartAddress += 21;
                                }
                                else
                                { modifyName = uniqueNum.ToString(); }
                            }
                        }
                        #endregion

                        //design block to byte array
                        byte[] designInBytes = new byte[designLen];
                        // Copies the compressed design from offset 14 now that its length is
                        // known.
                        Array.Copy(chunkWithoutChecksum, tmpSmartTableKeyFieldSizeLocation, designInBytes, 0, designLen);

                        //table design was compress this is why we need to uncompress it:
                        try { designBlock = UnCompressDataSafe(designInBytes); }
                        catch { throw; }


                        // Builds a table without 'part of project' columns from the uncompressed
                        // design.
                        Table currentTable = restoreTableFromUdtDesignBlock(designBlock, lastRowNumber);

                        // lastRowNumber now holds the restored row count, which is used if this
                        // header continues an existing table.
                        lastRowNumber = currentTable.RowsCount;
                        // The display name is built as 'modifyName - designName [key ]', leaving
                        // out empty parts. Example: modify name A, design name T and key 0A1F give
                        // "A - T [0A1F ]".
                        tableName = "";

                        if (!(String.IsNullOrEmpty(modifyName)))
                            tableName += modifyName;
                        if (!string.IsNullOrEmpty(currentTable.Name))
                        {
                            if (!string.IsNullOrEmpty(tableName))
                                tableName += " - ";
                            tableName += currentTable.Name;
                        }

                        if (!String.IsNullOrEmpty(keyString) && !String.IsNullOrEmpty(tableName))
                        {
                            tableName += " [";
                            tableName += keyString;
                            tableName += " ]";
                        }

                        // Identity used to decide whether a later header with the same name is the
                        // same table.
                        UdtTableInformation tmpUdtTableInfo = new UdtTableInformation { DesignCrc = designCrc, KeyString = keyString, UniqueNumber = uniqueNum };

                        // A new name registers the table, its header chunk for later UDT saving
                        // and its identity.
                        if (!(this.Tables.ContainsKey(tableName)))
                        {
                            currentTable.Name = tableName;
                            this.Tables.Add(tableName, currentTable);
                            // we keep the first udt table header of every table, it is used when saving the table back into a udt file
                            m_udtHeaders.Add(currentTable, chunk);
                            tablesInformation.Add(tableName, tmpUdtTableInfo);
                        }
                        else if (tablesInformation[tableName] == tmpUdtTableInfo)
                        {
                            // Same identity: the newly restored table is discarded and the
                            // existing one grows by this header's row count, with cells and fields
                            // created as in the restore. Example: 10 existing rows and 5 more give
                            // new rows 10..14.
                            currentTable = this.Tables[tableName];
                            int lastTableRowNum = currentTable.Rows.Count();
                            for (int i = lastTableRowNum; i < lastTableRowNum + lastRowNumber; i++)
                            {
                                for (int j = 0; j < currentTable.Columns.Count(); j++)
                                {
                                    Cell cl = new Cell(currentTable.Columns[j]);
                                    currentTable.Cells.Add(cl);
                                    for (int k = 0; k < currentTable.Columns[j].FieldsCount; k++)
                                    {
                                        Field fld = new Field(cl, k);
                                        cl.Fields.Add(fld);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Different identity under an existing name: the first free suffix -0,
                            // -1 and so on is appended. Example: with T and T-0 taken, the new
                            // table becomes T-1.
                            for (int i = 0; i != Int32.MaxValue; i++)
                            {
                                // try to append an index to the end of the tabe name so we don't override the tables
                                if (this.Tables.ContainsKey(tableName + '-' + i.ToString()) == false)
                                {
                                    tableName += '-' + i.ToString();
                                    currentTable.Name = tableName;
                                    this.Tables.Add(tableName, currentTable);
                                    m_udtHeaders.Add(currentTable, chunk);
                                    tablesInformation.Add(tableName, tmpUdtTableInfo);
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (this.Tables.ContainsKey(tableName))
                {
                    // A non-header chunk is treated as cell data for the table named by the most
                    // recent header.
                    Table currTable = Tables[tableName];
                    // The expected byte total covers both column groups; gathering stops once that
                    // many bytes are collected.
                    int currLength = currTable.Size(false) + currTable.Size(true);
                    if (tableWSaveFromFile.ContainsKey(tableName))
                    {
                        // Only the bytes still missing are taken from this chunk. Example: a
                        // 600-byte table takes 508 bytes from its first data chunk, 92 from the
                        // second, and nothing from any later chunk.
                        int tableLength = currLength - tableWSaveFromFile[tableName].Count();
                        // find the number of bytes that we need to retrieve from chunk and add to the previous
                        // so the len would be in the same length as the table len - in case column were removed from table
                        // add only the till min(tableLength, chunk.Length)
                        tableWSaveFromFile[tableName].AddRange(((IEnumerable<byte>)chunkWithoutChecksum).Take(Math.Min(tableLength, chunkWithoutChecksum.Length)));
                    }
                    else
                    {
                        tableWSaveFromFile.Add(tableName, ((IEnumerable<byte>)chunkWithoutChecksum).Take(Math.Min(currLength, chunkWithoutChecksum.Length)).ToList());
                    }
                }

                offset += nextChunkLength;
            }

            //We will now loop through the tables we collected data for and fill their cells

            var allTables = tableWSaveFromFile.Keys; //get all the tables we need to update
            // Cells are filled only after every chunk has been read; any decoding error is
            // reported as a corrupted file.
            try
            {
                foreach (string tablKey in allTables)
                {
                    List<byte> tableCells = tableWSaveFromFile[tablKey];
                    Table currentTbl = Tables[tablKey];
                    currentTbl.FillCellsFromBinaryData(tableCells.ToArray(), 0, 0, currentTbl.Rows.Count() - 1, currentTbl.Columns.Count() - 1, false, true);
                }
            }
            catch
            {
                throw new DataTablesExceptions("File could not be opened, it might be corrupted", DataTablesExceptions.DataTablesException.CorruptedFile);
            }
        } //loadTablesFromUdtFile

        /// <summary>
        /// This method checks whether this is the header chunk of a table. It returns true only when the header can be parsed and its design block can be uncompressed.
        /// </summary>
        /// <param name="pChunk">the chunk to examine</param>
        private bool prvIsHeaderChunk(byte[] pChunk)
        {
            // Walks the same field layout as the loader and rejects the chunk when the design
            // length is not positive or would run past the chunk; bounds errors from BitConverter
            // land in the outer catch. Only a design that decompresses to a non-empty array makes
            // the chunk a header.
            var tmpHeaderStartAddress = 4; //skip version 1 byte + another unknown bytes

            bool returnValue = false; //assume this is a data chunk, not a header chunk

            try
            {
                System.BitConverter.ToUInt32(pChunk, tmpHeaderStartAddress); //unique number
                tmpHeaderStartAddress += 4;

                System.BitConverter.ToUInt32(pChunk, tmpHeaderStartAddress); //unused CRC
                tmpHeaderStartAddress += 4;

                int designLen = System.BitConverter.ToInt16(pChunk, tmpHeaderStartAddress); //size of the compressed design block
                tmpHeaderStartAddress += 2;

                // The design must end strictly inside the chunk: with 14 bytes before it, a
                // 508-byte chunk allows at most 493 design bytes.
                if (designLen <= 0 || tmpHeaderStartAddress + designLen >= pChunk.Length) //cannot even parse design block
                { return false; }

                byte[] designInBytes = new byte[designLen];
                Array.Copy(pChunk, tmpHeaderStartAddress, designInBytes, 0, designLen);

                tmpHeaderStartAddress += designLen;

                if (tmpHeaderStartAddress > pChunk.Length)
                { return false; }

                System.BitConverter.ToInt32(pChunk, tmpHeaderStartAddress); //read designBlockCRC 4 bytes
                tmpHeaderStartAddress += 4;
                tmpHeaderStartAddress += 4;  //skip unknown 2 bytes + rows 2 bytes
                System.BitConverter.ToInt32(pChunk, tmpHeaderStartAddress); //key pattern
                tmpHeaderStartAddress += 16;
                tmpHeaderStartAddress += 2; //skip key pattern mask

                //get actual table name
                int mandNumLen = System.BitConverter.ToInt16(pChunk, tmpHeaderStartAddress);
                // Only a negative length is replaced by 8 here; zero is kept.
                if (mandNumLen < 0)
                    mandNumLen = 8;

                tmpHeaderStartAddress += 2 + mandNumLen; //go to end of string

                if (tmpHeaderStartAddress > pChunk.Length)
                { return false; }

                //get creator name, not used
                mandNumLen = System.BitConverter.ToInt16(pChunk, tmpHeaderStartAddress);
                tmpHeaderStartAddress += 2 + mandNumLen;
                //it is possible that designLen is wrong, in order to avoid mistakes, we will uncompress the design
                //to make sure it is correct

                try
                {
                    // Decompression is the deciding test, because cell data can happen to pass the
                    // length checks above.
                    byte[] tempDesign = UnCompressDataSafe(designInBytes);
                    if (tempDesign.Length > 0)
                        returnValue = true;
                }
                catch { return false; }

            }

            catch
            {
                return false;
            }
            return returnValue;
        }

        /// <summary>
        /// A method which verifies if a byte array (string) contains INVALID file name characters
        /// </summary>
        /// <param name="pByteArray">The byte array</param>
        internal static bool isByteArrayContainFileNameChars(byte[] pByteArray)
        {
            bool arrayContains = false; //asssume false
            List<char> invalidFileNameChars = new List<char>(Path.GetInvalidFileNameChars());

            // Trailing zero bytes are skipped first, so NUL padding, itself an invalid file-name
            // character, does not count.
            int zeroValsHandler = pByteArray.Length - 1;
            while (zeroValsHandler > -1)
            { if (pByteArray[zeroValsHandler--] != 0) break; }
            zeroValsHandler++;

            while (zeroValsHandler > -1)
            {
                if (invalidFileNameChars.Contains((char)pByteArray[zeroValsHandler--]))
                {
                    arrayContains = true;
                    break;
                }

            }

            return arrayContains;
        }//isByteArrayContainFileNameChars

        /// <summary>
        /// Writes each byte as two uppercase hex digits. With pStopAtNull, zero bytes at the end of
        /// the whole array are trimmed first and the length is cut to end at the last non-zero
        /// byte.
        /// </summary>
        internal static string byteArrayToHexString(byte[] pByteArr, int pStart, int pLength, bool pStopAtNull)
        {
            int endIndex = pByteArr.Length - 1;
            if (pStopAtNull)
            {
                while (endIndex > -1)
                { if (pByteArr[endIndex--] != 0) break; }
                endIndex++;
            }

            if (pStart > endIndex)
                return string.Empty;
            if (pStart + pLength > endIndex)
                pLength = (endIndex - pStart) + 1;

            System.Text.StringBuilder tempBuilder = new System.Text.StringBuilder(pLength);

            for (int i = pStart; i < pLength + pStart; i++)
            {
                // Values up to 15 get a leading zero, so 10 becomes "0A" while 171 becomes "AB".
                tempBuilder.Append(string.Format(((pByteArr[i] > 15) ? "{0:X}" : "0{0:X}"), pByteArr[i]));
            }
            return tempBuilder.ToString();
        }//byteArrayToHexString

        /// <summary>
        /// Returns an empty string unless the range lies inside the array and has a positive
        /// length. With pStopAtNull it stops at the first zero byte, so bytes A, B, 0, C with
        /// length 4 give "AB". The bytes are decoded with the system default code page through a
        /// conversion to UTF-16 and then passed through Bidi.RearrangeHebrewInString.
        /// </summary>
        internal static string byteArrToString(byte[] pByteArr, int pStart, int pLength, bool pStopAtNull) //used on file open
        {
            string returnStr = "";
            if ((pStart + pLength <= pByteArr.Length) && pLength > 0 && pStart >= 0)
            {
                if (pStopAtNull)
                {
                    int index = pStart;
                    while (index < pStart + pLength && (pByteArr[index] != 0))
                    { index++; }
                    pLength = index - pStart;
                }

                byte[] tmpByteArr = new byte[pLength];
                Array.Copy(pByteArr, pStart, tmpByteArr, 0, pLength);
                // Re-encodes from the default code page to UTF-16 so the characters can then be
                // read as Unicode.
                var convertedDefaultToUnicode = Encoding.Convert(Encoding.Default, Encoding.Unicode, tmpByteArr);
                char[] pelbenorCodeChars = new char[Encoding.Unicode.GetCharCount(convertedDefaultToUnicode, 0, convertedDefaultToUnicode.Length)];
                Encoding.Unicode.GetChars(convertedDefaultToUnicode, 0, convertedDefaultToUnicode.Length, pelbenorCodeChars, 0);

                returnStr = new string(pelbenorCodeChars);
                returnStr = Bidi.RearrangeHebrewInString(returnStr);
            }
            return returnStr;
        }//byteArrToString



        /// <summary>
        /// Writes each table as one UDT segment: a header block followed by its cell bytes cut into
        /// 508-byte pieces, each block led by calcChecksum of its 508 data bytes. Only objects
        /// loaded from a UDT file can save this way, and tables holding 'part of project' bytes are
        /// refused.
        /// </summary>
        private void saveTablesIntoUdtFile(string filepath)
        {
            if (m_udtHeaders.Count == 0)
                throw new DataTablesExceptions("Cannot save into UDT file format from XML or FDT file formats, or from Data Tables Structure that was read from PLC.", DataTablesExceptions.DataTablesException.OperantionNotValid);

            List<byte> fileBinData = new List<byte>();
            for (int count = 0; count < Tables.Count(); count++)
            {
                byte[] tempData = new byte[508];
                int udtFilePointer = 34;
                int currentTableDataPointer = 0;
                Table currentTable;

                try { currentTable = Tables[count]; }
                catch { throw new DataTablesExceptions("Table index must be non-negative and less than the number of tables.", DataTablesExceptions.DataTablesException.UnexpectedError); }

                // Size(true) counts 'part of project' bytes; any such bytes stop the whole save.
                if (currentTable.Size(true) > 0) //this is not allowed since Part of Project was removed
                    throw new DataTablesExceptions("Saving table to UDT with part of project columns is not allowed", DataTablesExceptions.DataTablesException.UnexpectedError);

                byte[] tableDataToSave = getTableDataForUdt(currentTable);

                // One header block plus one block per started 508 data bytes: 508 bytes give 2
                // blocks, 600 give 3 and 0 gives 1.
                int numOfChunks = 1 + (int)(tableDataToSave.Length / 508);

                if (tableDataToSave.Length % 508 != 0)
                    ++numOfChunks;

                byte[] fileData = new byte[512 * numOfChunks];


                // Tables loaded from UDT reuse their stored header; getUdtHeader builds a new one
                // otherwise.
                byte[] udtHeader = getUdtHeader(currentTable);

                //add crc to header
                Array.Copy(BitConverter.GetBytes(calcChecksum(udtHeader)), 0, fileData, 0, 4);

                // The header's checksum sits at 0 and the header itself starts at 4.
                Array.Copy(udtHeader, 0, fileData, 4, udtHeader.Length);

                for (int i = 1; i < numOfChunks; i++)
                {
                    udtFilePointer = i * 512;

                    // Data block i carries table bytes from (i-1)*508 onward; the last one may
                    // hold fewer than 508.
                    currentTableDataPointer = (i - 1) * 508;
                    int dataChunkLength = 508;
                    if (dataChunkLength > (tableDataToSave.Length - currentTableDataPointer))
                        dataChunkLength = (tableDataToSave.Length - currentTableDataPointer);

                    Array.Copy(tableDataToSave, currentTableDataPointer, tempData, 0, dataChunkLength);

                    // The checksum covers the full 508-byte buffer, the same span the loader
                    // verifies.
                    byte[] crc = BitConverter.GetBytes(calcChecksum(tempData));

                    Array.Copy(crc, 0, fileData, udtFilePointer, 4);
                    udtFilePointer += 4;

                    Array.Copy(tempData, 0, fileData, udtFilePointer, 508);
                }

                fileBinData.AddRange(fileData);

            }
            //fileBinData currently contains the udt file in binary content
            try { System.IO.File.WriteAllBytes(filepath, fileBinData.ToArray()); }
            catch (System.Exception ex) { throw new DataTablesExceptions("Could not save tables into file '" + filepath + "'. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.FileIOException); }
        }//saveTablesIntoUdtFile




        /// <summary>
        /// Reads a 16-bit design length at 12 and copies that many bytes from 14, the same
        /// positions the UDT loader uses for the compressed design in a header chunk.
        /// </summary>
        private void splitBlocksFromUdtFile(byte[] topicBlock, out byte[] designBlock)
        {
            int designBlockSize = BitConverter.ToInt16(topicBlock, 12);

            designBlock = new byte[designBlockSize];

            Array.Copy(topicBlock, 14, designBlock, 0, designBlockSize);


        }

        /// <summary>
        /// Builds one Table from an uncompressed single-table design: bytes 0..1 hold the size of
        /// the table design that starts at 2, and all bytes after it form the NUL-separated names
        /// container in the default code page. 'Part of project' columns are parsed and their names
        /// consumed but are not added. A non-zero numOfRows that differs from the design's row
        /// count replaces it and makes the object read-only.
        /// </summary>
        private Table restoreTableFromUdtDesignBlock(byte[] designBlock, int numOfRows)
        {
            // Table binary data: 
            // - table design binary data portion 
            // - table names binary data portion

            int posDataEnd = BitConverter.ToUInt16(designBlock, 0) + 2;

            // posDataEnd is the first names byte: a stored size of 58 puts the names at 60.
            int sizeOfTableNameTypesBinData = designBlock.Length - posDataEnd;
            byte[] containerAllTablesNames = new byte[sizeOfTableNameTypesBinData];
            Array.Copy(designBlock, posDataEnd, containerAllTablesNames, 0, sizeOfTableNameTypesBinData);

            string[] containerAllTablesNamesSplit = System.Text.Encoding.Default.GetString(containerAllTablesNames).Split(Convert.ToChar(0));
            int tablesNameArrIndexHandler = 0; //start from 0 and incremement on every name we read from the split container


            int iterativeReader = 2; //we start to read an entry into the container from this offset


            byte[] temp2 = new byte[posDataEnd - 2];
            Array.Copy(designBlock, iterativeReader, temp2, 0, temp2.Length);

            Table table = new Table(this);
            int columnCount = BitConverter.ToUInt16(temp2, 0); //first two bytes - number of columns in table
            int tableKey = BitConverter.ToUInt16(temp2, 2); //third and fourth bytes - key value of the table object
            int num = BitConverter.ToUInt16(temp2, 4); //number of rows in table
            table.Key = tableKey;

            table.Name = containerAllTablesNamesSplit[tablesNameArrIndexHandler];

            tablesNameArrIndexHandler++;

            // Column entries begin at 6 in the table design and are 26 bytes each, as in the
            // topic-block format.
            int columnDesignStartLookingAddress = 6;
            for (int i = 1; i <= columnCount; i++)
            {
                byte[] tempColDesign = new byte[26];
                Array.Copy(temp2, columnDesignStartLookingAddress, tempColDesign, 0, tempColDesign.Length);
                columnDesignStartLookingAddress += 26;

                FieldType containerColDataType = (FieldType)BitConverter.ToUInt16(tempColDesign, 2);
                Columns.Column tempCol;

                switch (containerColDataType)
                {
                    case FieldType.Boolean:
                        tempCol = new Columns.ColumnBoolean(table, i - 1);
                        break;
                    case FieldType.Int16:
                    case FieldType.Int32:
                    case FieldType.UInt32:
                    case FieldType.Byte:
                    case FieldType.UInt16:
                        tempCol = new Columns.ColumnNumeric(table, i - 1);

                        var tempColNumeric = tempCol as Columns.ColumnNumeric;

                        tempColNumeric.FormatView = (FormatView)tempColDesign[14]; //format can set to 0-2 only, so a byte is fine                        

                        if (containerColDataType != FieldType.UInt32)
                        {
                            int minValueInCol = BitConverter.ToInt32(tempColDesign, 18);  //4 bytes number - get min value
                            int maxValueInCol = BitConverter.ToInt32(tempColDesign, 22); //4 bytes number - get max value

                            tempColNumeric.Min = minValueInCol;
                            tempColNumeric.Max = maxValueInCol;
                        }
                        else
                        {
                            uint minValueInCol = BitConverter.ToUInt32(tempColDesign, 18);  //4 bytes number - get min value
                            uint maxValueInCol = BitConverter.ToUInt32(tempColDesign, 22); //4 bytes number - get max value

                            tempColNumeric.Min = minValueInCol;
                            tempColNumeric.Max = maxValueInCol;
                        }

                        break;
                    case FieldType.Float:
                        tempCol = new Columns.ColumnFloat(table, i - 1);
                        break;
                    case FieldType.String:
                        tempCol = new Columns.ColumnString(table, i - 1);
                        var tempColString = tempCol as Columns.ColumnString;
                        ushort maxLengthOfString = BitConverter.ToUInt16(tempColDesign, 10); //2 bytes number - get max length
                        tempColString.MaxLength = maxLengthOfString;
                        break;
                    case FieldType.Timer:
                        tempCol = new Columns.ColumnTimer(table, i - 1);
                        break;

                    case FieldType.AddressOfMI:
                    case FieldType.AddressOfML:
                    case FieldType.AddressOfSI:
                    case FieldType.AddressOfSL:
                    case FieldType.AddressOfMB:
                    case FieldType.AddressOfInput:
                    case FieldType.AddressOfOutput:
                    case FieldType.AddressOfDW:
                    case FieldType.AddressOfSDW:
                    case FieldType.AddressOfTimer:
                    case FieldType.AddressOfXB:
                    case FieldType.AddressOfXI:
                    case FieldType.AddressOfXL:
                    case FieldType.AddressOfXDW:
                        tempCol = new Columns.ColumnNumeric(table, i - 1);
                        var tempColAddress = tempCol as Columns.ColumnNumeric;
                        tempColAddress.FormatView = FormatView.Decimal;
                        tempColAddress.Min = 0; //no min
                        tempColAddress.Max = 0; //no max
                        break;

                    default:
                        tempCol = null; //cannot handle such type
                        break;
                }

                if (tempCol != null)
                {
                    int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);
                    int keyValueOfCol = BitConverter.ToUInt16(tempColDesign, 8);
                    tempCol.Key = keyValueOfCol;
                    tempCol.ReadOnly = Convert.ToBoolean(tempColDesign[12]);
                    tempCol.PartOfProject = Convert.ToBoolean(tempColDesign[13]);
                    tempCol.Name = containerAllTablesNamesSplit[tablesNameArrIndexHandler];
                    tempCol.Type = containerColDataType;
                    tablesNameArrIndexHandler++;


                    if (containerColDataType == FieldType.String)
                    {
                        tempCol.InitFieldsDescriptionsArray(1);
                        //get description
                        tempCol.SetFieldDescription(0, containerAllTablesNamesSplit[tablesNameArrIndexHandler]);
                        tablesNameArrIndexHandler += numOfStringFields;
                    }
                    else if (numOfStringFields > 0)
                    {
                        tempCol.InitFieldsDescriptionsArray(numOfStringFields);
                        for (int j = 0; j < numOfStringFields; j++)
                        {
                            //get description
                            tempCol.SetFieldDescription(j, containerAllTablesNamesSplit[tablesNameArrIndexHandler]);
                            tablesNameArrIndexHandler++;
                        }
                    }




                    // 'Part of project' columns are left out, matching the UDT save, which refuses
                    // them; cells are created only for the columns that were added.
                    if (!tempCol.PartOfProject)
                    {
                        table.Columns.Add(tempCol.Name, tempCol);
                    }
                }
                else
                {
                    tablesNameArrIndexHandler++;
                    int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);
                    tablesNameArrIndexHandler += numOfStringFields;
                }
            }

            // Example: the design says 10 rows and the header says 12, so the table gets 12 rows
            // and the object becomes read-only. A header value of 0 keeps the design's count.
            if (num != numOfRows && numOfRows != 0)
            {
                this.m_ReadOnly = true;
                num = numOfRows;
            }

            //now creating cells!
            for (int rowIndex = 0; rowIndex < num; rowIndex++)
            {
                for (int colIndex = 0; colIndex < table.Columns.Count(); colIndex++)
                {
                    //create new cell object
                    Cell cell = new Cell(table.Columns[colIndex]);
                    table.Cells.Add(cell);
                    //create its fields

                    for (int fieldsCounter = 0; fieldsCounter < table.Columns[colIndex].FieldsCount; fieldsCounter++)
                    {
                        Field tempField = new Field(cell, fieldsCounter);
                        cell.Fields.Add(tempField);
                    }



                }


            }
            return table;
        }


        /// <summary>
        /// Same parsing as restoreTableFromUdtDesignBlock, but it takes compressed input, never
        /// replaces the row count, and adds the table to Tables when it has at least one column
        /// instead of returning it.
        /// </summary>
        private void createTablesFromUdtDesignBlock(byte[] designBlock)
        {
            // Table binary data: 
            // - table design binary data portion 
            // - table names binary data portion
            designBlock = UnCompressDataSafe(designBlock);

            int posDataEnd = BitConverter.ToUInt16(designBlock, 0) + 2;


            int sizeOfTableNameTypesBinData = designBlock.Length - posDataEnd;
            byte[] containerAllTablesNames = new byte[sizeOfTableNameTypesBinData];
            Array.Copy(designBlock, posDataEnd, containerAllTablesNames, 0, sizeOfTableNameTypesBinData);

            string[] containerAllTablesNamesSplit = System.Text.Encoding.Default.GetString(containerAllTablesNames).Split(Convert.ToChar(0));
            int tablesNameArrIndexHandler = 0; //start from 0 and incremement on every name we read from the split container


            //Table design:
            //2 bytes number (unsigned int): number of columns in table
            //2 bytes number (unsigned int): table key
            //2 bytes number (unsigned int): number of rows in table

            //Column design - 26 bytes per column: 
            //2 bytes: reserved
            //2 bytes: column data type
            //2 bytes: column data size in bytes
            //2 bytes: number of fields in column
            //2 bytes: column key
            //2 bytes: maximum length of each string column
            //1 byte: indicator for a read-only column
            //1 byte: indicator for a 'part of project' column
            //4 bytes: format view
            //4 bytes: min value
            //4 bytes: max value

            int iterativeReader = 2; //we start to read an entry into the container from this offset

            // The table design spans bytes 2 to posDataEnd-1 of the uncompressed block.
            byte[] temp2 = new byte[posDataEnd - 2];
            Array.Copy(designBlock, iterativeReader, temp2, 0, temp2.Length);

            Table table = new Table(this);
            int columnCount = BitConverter.ToUInt16(temp2, 0); //first two bytes - number of columns in table
            int tableKey    = BitConverter.ToUInt16(temp2, 2); //third and fourth bytes - key value of the table object
            int num         = BitConverter.ToUInt16(temp2, 4); //number of rows in table
            table.Key = tableKey;

            table.Name = containerAllTablesNamesSplit[tablesNameArrIndexHandler];

            tablesNameArrIndexHandler++;

            int columnDesignStartLookingAddress = 6;
            for (int i = 1; i <= columnCount; i++)
            {
                byte[] tempColDesign = new byte[26];
                Array.Copy(temp2, columnDesignStartLookingAddress, tempColDesign, 0, tempColDesign.Length);
                columnDesignStartLookingAddress += 26;

                FieldType containerColDataType = (FieldType)BitConverter.ToUInt16(tempColDesign, 2);
                Columns.Column tempCol;

                switch (containerColDataType)
                {
                    case FieldType.Boolean:
                        tempCol = new Columns.ColumnBoolean(table, i - 1);
                        break;
                    case FieldType.Int16:
                    case FieldType.Int32:
                    case FieldType.UInt32:
                    case FieldType.Byte:
                    case FieldType.UInt16:
                        tempCol = new Columns.ColumnNumeric(table, i - 1);

                        var tempColNumeric = tempCol as Columns.ColumnNumeric;

                        tempColNumeric.FormatView = (FormatView)tempColDesign[14]; //format can set to 0-2 only, so a byte is fine                        

                        if (containerColDataType != FieldType.UInt32)
                        {
                            int minValueInCol = BitConverter.ToInt32(tempColDesign, 18);  //4 bytes number - get min value
                            int maxValueInCol = BitConverter.ToInt32(tempColDesign, 22); //4 bytes number - get max value

                            tempColNumeric.Min = minValueInCol;
                            tempColNumeric.Max = maxValueInCol;
                        }
                        else
                        {
                            uint minValueInCol = BitConverter.ToUInt32(tempColDesign, 18);  //4 bytes number - get min value
                            uint maxValueInCol = BitConverter.ToUInt32(tempColDesign, 22); //4 bytes number - get max value

                            tempColNumeric.Min = minValueInCol;
                            tempColNumeric.Max = maxValueInCol;
                        }

                        break;
                    case FieldType.Float:
                        tempCol = new Columns.ColumnFloat(table, i - 1);
                        break;
                    case FieldType.String:
                        tempCol = new Columns.ColumnString(table, i - 1);
                        var tempColString = tempCol as Columns.ColumnString;
                        ushort maxLengthOfString = BitConverter.ToUInt16(tempColDesign, 10); //2 bytes number - get max length
                        tempColString.MaxLength = maxLengthOfString;
                        break;
                    case FieldType.Timer:
                        tempCol = new Columns.ColumnTimer(table, i - 1);
                        break;

                    case FieldType.AddressOfMI:
                    case FieldType.AddressOfML:
                    case FieldType.AddressOfSI:
                    case FieldType.AddressOfSL:
                    case FieldType.AddressOfMB:
                    case FieldType.AddressOfInput:
                    case FieldType.AddressOfOutput:
                    case FieldType.AddressOfDW:
                    case FieldType.AddressOfSDW:
                    case FieldType.AddressOfTimer:
                    case FieldType.AddressOfXB:
                    case FieldType.AddressOfXI:
                    case FieldType.AddressOfXL:
                    case FieldType.AddressOfXDW:
                        tempCol = new Columns.ColumnNumeric(table, i - 1);
                        var tempColAddress = tempCol as Columns.ColumnNumeric;
                        tempColAddress.FormatView = FormatView.Decimal;
                        tempColAddress.Min = 0; //no min
                        tempColAddress.Max = 0; //no max
                        break;

                    default:
                        tempCol = null; //cannot handle such type
                        break;
                }


                if (tempCol != null)
                {
                    int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);
                    int keyValueOfCol      = BitConverter.ToUInt16(tempColDesign, 8);
                    tempCol.Key            = keyValueOfCol;                    
                    tempCol.ReadOnly       = Convert.ToBoolean(tempColDesign[12]);
                    tempCol.PartOfProject  = Convert.ToBoolean(tempColDesign[13]);
                    tempCol.Name           = containerAllTablesNamesSplit[tablesNameArrIndexHandler];
                    tempCol.Type           = containerColDataType;
                    tablesNameArrIndexHandler++;
                    
                    if (containerColDataType == FieldType.String)
                    {
                        tempCol.InitFieldsDescriptionsArray(1);
                        //get description
                        tempCol.SetFieldDescription(0, containerAllTablesNamesSplit[tablesNameArrIndexHandler]);
                        tablesNameArrIndexHandler += numOfStringFields;
                    }
                    else if (numOfStringFields > 0)
                    {
                        tempCol.InitFieldsDescriptionsArray(numOfStringFields);
                        for (int j = 0; j < numOfStringFields; j++)
                        {
                            //get description
                            tempCol.SetFieldDescription(j, containerAllTablesNamesSplit[tablesNameArrIndexHandler]);
                            tablesNameArrIndexHandler++;
                        }
                    }


    
                    if (!tempCol.PartOfProject)
                    {
                        table.Columns.Add(tempCol.Name, tempCol);
                    }
                }
                else
                {
                    tablesNameArrIndexHandler++;
                    int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);
                    tablesNameArrIndexHandler += numOfStringFields;
                }

            }

            if (table.Columns.Count() > 0)
                Tables.Add(table.Name, table);

            //now creating cells!
            for (int rowIndex = 0; rowIndex < num; rowIndex++)
            {
                for (int colIndex = 0; colIndex < table.Columns.Count(); colIndex++)
                {
                    //create new cell object
                    Cell cell = new Cell(table.Columns[colIndex]);
                    table.Cells.Add(cell);
                    //create its fields

                    for (int fieldsCounter = 0; fieldsCounter < table.Columns[colIndex].FieldsCount; fieldsCounter++)
                    {
                        Field tempField = new Field(cell, fieldsCounter);
                        cell.Fields.Add(tempField);
                    }



                }


            }
        }

        /// <summary>
        /// Returns the stored header for tables loaded from UDT. Otherwise it builds a 512-byte
        /// header: checksum at 0, version at 4, unique number and file checksum filled with 0xFF,
        /// then this table's compressed design padded to an even length, its CRC, the row count,
        /// the cell size, the length-prefixed table name and a creator string.
        /// </summary>
        private byte[] getUdtHeader(Table table)
        {
            //a table read from a udt file keeps its original header
            if (m_udtHeaders.ContainsKey(table))
                return m_udtHeaders[table];

            //header layout (512 bytes):
            //0	    4	    checksum of the header
            //4	    1	    file version
            //6	    1	    unknown
            //8	    8	    unique number and file checksum (0xff = blank)
            //16	2	    size of the compressed design block
            //18	n	    compressed design block (aligned to 2)
            //18+n	4	    design block crc
            //...           rows count, cells size, table name and creator

            byte[] header = new byte[512];

            int udtFilePointer = 4; //4 bytes of checksum for the 512 block (validation)
            int designCrc = 0;
            byte[] tempDesign, compressedDesign;
            short compressedDesignLength = 0;

            // Version 101 is the lowest version for which the UDT loader reads a modify name.
            header[udtFilePointer] = 101; //version number
            udtFilePointer += 2;
            header[udtFilePointer] = 1;
            udtFilePointer += 2;

            //unique number
            for (; udtFilePointer < 12; udtFilePointer++)
                header[udtFilePointer] = 0xff;

            //file crc (blank)
            for (; udtFilePointer < 16; udtFilePointer++)
                header[udtFilePointer] = 0xff;

            string creatorStr;

            try
            {
                // When a design block exists, the table's column entries and names are copied from
                // it; otherwise they are rebuilt from the Table objects.
                if (m_DesignBlock.Length != 0)
                    tempDesign = getTableDesignBinDataUsingDesignBlock(table, m_DesignBlock);
                else
                    tempDesign = getTableDesignBinData(table);
            }
            catch (Exception ex) { throw new DataTablesExceptions("Could not reconstruct byte array from table design. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }

            try { compressedDesign = CompressData(tempDesign); }
            catch (Exception ex) { throw new DataTablesExceptions("Could not compress table design byte array. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }

            compressedDesignLength = (short)compressedDesign.Length;
            // Leaves 50 bytes for the fixed fields after the design plus room for the name; a
            // design that would not fit in one block is refused.
            if (udtFilePointer + compressedDesignLength + 50 + table.Name.Length > 512)
                throw new DataTablesExceptions("Table design is too big. Reduce table row size and try again", DataTablesExceptions.DataTablesException.UnexpectedError);

            //setting the length of the design inside the header, aligned to 2
            Array.Copy(BitConverter.GetBytes((compressedDesignLength & 1) == 1 ? compressedDesignLength + 1 : compressedDesignLength), 0, header, udtFilePointer, 2);
            udtFilePointer += 2;
            // Odd lengths are stored and skipped as length+1, so 101 becomes 102 and a zero pad
            // byte follows the design.
            if (compressedDesignLength > 0)
            {
                Array.Copy(compressedDesign, 0, header, udtFilePointer, compressedDesign.Length);
                udtFilePointer += (compressedDesignLength & 1) == 1 ? compressedDesignLength + 1 : compressedDesignLength;
            }

            // The CRC is taken over the unpadded compressed bytes.
            try { designCrc = CalcCrc(compressedDesign); }
            catch (Exception ex) { throw new DataTablesExceptions("Crc could not be calculated on table design. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }

            Array.Copy(BitConverter.GetBytes(designCrc), 0, header, udtFilePointer, 4);
            // Advances 6 bytes: the 4 CRC bytes plus 2 bytes left zero.
            udtFilePointer += 6;

            //rows count
            Array.Copy(BitConverter.GetBytes((short)table.RowsCount), 0, header, udtFilePointer, 2);
            // The row count is written twice, 10 bytes apart; the first copy is where the UDT
            // loader reads it.
            udtFilePointer += 10;

            Array.Copy(BitConverter.GetBytes((short)table.RowsCount), 0, header, udtFilePointer, 2);
            udtFilePointer += 2;

            //size of table cells
            Array.Copy(BitConverter.GetBytes((short)(table.SizeOfCols(0, table.Columns.Count() - 1, false) + table.SizeOfCols(0, table.Columns.Count() - 1, true))), 0, header, udtFilePointer, 2);
            udtFilePointer += 2;

            // 16 zero bytes follow the cell size before the name length.
            udtFilePointer += 16;

            //present length of table name
            Array.Copy(BitConverter.GetBytes((short)table.Name.Length), 0, header, udtFilePointer, 2);
            udtFilePointer += 2;

            //present table name
            tempDesign = System.Text.Encoding.Default.GetBytes(table.Name);
            Array.Copy(tempDesign, 0, header, udtFilePointer, tempDesign.Length);
            udtFilePointer += tempDesign.Length;

            //present the creator of the tables
            creatorStr = "Created_by_SolveLor";
            tempDesign = System.Text.Encoding.Default.GetBytes(creatorStr);
            Array.Copy(tempDesign, 0, header, udtFilePointer, tempDesign.Length);

            // The checksum is taken over all 512 bytes while bytes 0..3 are still zero.
            Array.Copy(BitConverter.GetBytes(calcChecksum(header)), 0, header, 0, 4);

            return header;
        }


        /// <summary>
        /// All rows and columns with the flags false and true, the same pair the UDT loader passes
        /// when filling cells.
        /// </summary>
        private byte[] getTableDataForUdt(Table table)
        {
            return table.GetBinaryDataFromCells(0, 0, table.RowsCount - 1, table.Columns.Count() - 1, false, true);
        }

        /// <summary>
        /// Loads tables from an FDT file
        /// </summary>
        /// <param name="filepath">The path of the FDT file</param>
        private void loadTablesFromFdtFile(string filepath)
        {
            // After the checksums are stripped, an FDT file holds a 16-byte file header whose
            // bytes 4..7 give the topic block size, the topic block (CRC, sizes, 'part of project'
            // bytes, compressed design), zero padding to a 508-byte boundary, and then each
            // table's remaining cell bytes back to back.
            byte[] fileBinData;
            try { fileBinData = System.IO.File.ReadAllBytes(filepath); }
            catch (System.Exception ex) { throw new DataTablesExceptions("Could not open file: '" + filepath + "' Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.FileIOException); }

            if (fileBinData == null || fileBinData.Length < 512 || fileBinData.Length%512 != 0)
            { throw new DataTablesExceptions("Invalid or corrupted FDT File", DataTablesExceptions.DataTablesException.CorruptedFile); }

            int topicBlockSize = 0;
            byte[] containerDesign;
            byte[] containerPartOfProject;
            int designCRC;


            //remove crc bytes from the header of each block
            List<byte> tmpListFdt = new List<byte>();

            try { tmpListFdt.AddRange(stripChecksumsFromSdFileBinaryData(fileBinData)); }
            catch
            { throw new DataTablesExceptions("Invalid or corrupted FDT File", DataTablesExceptions.DataTablesException.CorruptedFile); }

            byte[] fileBinDataWithoutCheckSum = tmpListFdt.ToArray();
            topicBlockSize = BitConverter.ToInt32(fileBinDataWithoutCheckSum, 4);

            // The topic block must fit after the 16-byte file header; in a 1016-byte stripped file
            // a size of 400 passes because it is at most 1000.
            if (topicBlockSize < 0 || topicBlockSize > fileBinDataWithoutCheckSum.Length - 16)
            { throw new DataTablesExceptions("Invalid or corrupted FDT File", DataTablesExceptions.DataTablesException.CorruptedFile); }

            //the topic block starts after the 16 bytes file header
            byte[] topicBlock = new byte[topicBlockSize];
            Array.Copy(fileBinDataWithoutCheckSum, 16, topicBlock, 0, topicBlockSize);

            // break into pieces
            try
            {
                splitBlocksFromDownloadTopic(topicBlock, out containerDesign, out containerPartOfProject, out designCRC);
                this.m_DesignCrc = designCRC;
            }

            catch
            { throw new DataTablesExceptions("Failed reading DataTables structure from FDT File", DataTablesExceptions.DataTablesException.ReadTablesStructuresFailed); }

            try { createTablesColFromDesignBlock(containerDesign); }      //create Tables
            catch (Exception ex) { throw new DataTablesExceptions("Failed creating DataTables from design block. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }

            try       //fill tables with their data from download topic block
            {
                int partOfProjectOffset = 0;
                // Cell bytes begin after the file header and the topic block, rounded up to a
                // multiple of 508; 28 counts the 16 file header bytes and 12 topic fields.
                // Example: a 300-byte design and 40 'part of project' bytes give 368, rounded up
                // to 508.
                int pointer = 28 + containerDesign.Length + containerPartOfProject.Length;
                if (pointer % 508 != 0)
                { pointer += (508 - (pointer % 508)); }

                for (int i = 0; i < this.Tables.Count(); i++)
                {
                    Table table = this.Tables[i];

                    // Each table consumes Size(false) bytes in collection order, so that order
                    // must match the one used when the file was written.
                    int tableSize = table.Size(false); //withOUT part of project columns
                    if (tableSize > 0)
                    {
                        byte[] tableBytes = new byte[tableSize];
                        Array.Copy(fileBinDataWithoutCheckSum, pointer, tableBytes, 0, tableSize);

                        table.FillCellsFromBinaryData(tableBytes, 0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1, false, false);
                        pointer += tableSize;

                    }

                    //fill table with 'part of project' columns
                    tableSize = table.Size(true);
                    // 'Part of project' values come from the topic block, walked by their own
                    // offset.
                    if (tableSize > 0)
                    {
                        byte[] tableBytes = new byte[tableSize];
                        Array.Copy(containerPartOfProject, partOfProjectOffset, tableBytes, 0, tableSize);
                        table.FillCellsFromBinaryData(tableBytes, 0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1, true, false);
                        partOfProjectOffset += tableSize;
                    }
                }
            }
            catch (Exception ex) { throw new DataTablesExceptions("Failed loading DataTables values from file. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }

            //save design binary data
            this.m_DesignBlock = containerDesign;

        }



        /// <summary>
        /// Writes an FDT file: four fixed signature bytes, the topic size and 0xFF padding to 16
        /// bytes, the topic block, zero padding to a multiple of 508, every table's cell bytes,
        /// zero padding so the cell area is 122880 bytes, and finally the whole result cut into
        /// 508-byte pieces each led by its checksum.
        /// </summary>
        private void saveTablesIntoFdtFile(string filepath)
        {
            // this is the save for an FDT file
            if (m_udtHeaders.Count != 0)
                throw new DataTablesExceptions("FDT file cannot be created from a UDT file", DataTablesExceptions.DataTablesException.OperantionNotValid);

            List<byte> fileBinData = new List<byte>();
            fileBinData.Add(0x44);//D
            fileBinData.Add(0x42);//B
            fileBinData.Add(0x64);//d
            fileBinData.Add(0xff);

            byte[] tableDesignForFile;
            int designBlockChecksum;
            // An existing design block is written unchanged with its original CRC; decompressing
            // it here only makes a corrupt block throw before anything is written.
            if (m_DesignBlock.Length != 0)
            {
                tableDesignForFile = m_DesignBlock;
                UnCompressDataSafe(tableDesignForFile);
                designBlockChecksum = m_DesignCrc;
            }
            else
                tableDesignForFile =  createDesignBlockFromTablesCol(out designBlockChecksum);

            //design block data
            List<byte> tempDownloadTopic = new List<byte>();
            // Topic fields in the order splitBlocksFromDownloadTopic reads them: design CRC, 'part
            // of project' size, design size, then the two blocks.
            tempDownloadTopic.AddRange(BitConverter.GetBytes(designBlockChecksum));

            List<byte> tmpListPart = new List<byte>();

            foreach (Table table in Tables)
                tmpListPart.AddRange(table.GetBinaryDataFromCells(0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1, true, false));

            tempDownloadTopic.AddRange(BitConverter.GetBytes(tmpListPart.Count()));
            tempDownloadTopic.AddRange(BitConverter.GetBytes(tableDesignForFile.Length));
            tempDownloadTopic.AddRange(tmpListPart);
            tempDownloadTopic.AddRange(tableDesignForFile);

            // The four signature bytes plus this 4-byte size fill bytes 0..7; the loader reads the
            // size back from offset 4.
            fileBinData.AddRange(BitConverter.GetBytes(tempDownloadTopic.Count())); //set raw data size in the header

            while (fileBinData.Count() < 16)
                fileBinData.Add(0xff);

            fileBinData.AddRange(tempDownloadTopic);
            // Matches the loader's rounding up of the cell start to a multiple of 508.
            if (fileBinData.Count() % 508 != 0)
                fileBinData.AddRange(new byte[508 - (fileBinData.Count() % 508)]);


            int pointer = fileBinData.Count();
            foreach (Table table in Tables)
                fileBinData.AddRange(table.GetBinaryDataFromCells(0, 0, table.Rows.Count() - 1, table.Columns.Count() - 1, false, false));

            // Pads the cell area, measured from pointer, up to 122880 bytes.
            if ((fileBinData.Count() - pointer) != 122880)
                fileBinData.AddRange(new byte[122880 - (fileBinData.Count() - pointer)]);
            if (fileBinData.Count() % 508 != 0)
                fileBinData.AddRange(new byte[508 - (fileBinData.Count() % 508)]);

            //crc
            int numberOfChunks = fileBinData.Count() / 508;

            byte[] fileDataForCrc = fileBinData.ToArray();
            fileBinData.Clear();

            for (int count = 0; count < numberOfChunks; count++)
            {
                byte[] tempBinDataBlock = new byte[512];
                // Each 508-byte piece goes to bytes 4..511 of a new block, and the checksum is
                // computed while bytes 0..3 are still zero, so it equals the sum over the data
                // alone, as stripChecksumsFromSdFileBinaryData verifies.
                Array.Copy(fileDataForCrc, count * 508, tempBinDataBlock, 4, 508);

                //apply checksum
                Array.Copy(BitConverter.GetBytes(calcChecksum(tempBinDataBlock)), 0, tempBinDataBlock, 0, 4);

                fileBinData.AddRange(tempBinDataBlock);

            }

            //SAVE FILE!
            try { System.IO.File.WriteAllBytes(filepath, fileBinData.ToArray()); }
            catch (System.Exception ex) { throw new DataTablesExceptions("Could not save tables into file '" + filepath + "'. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.FileIOException); }
        }


        /// <summary>
        /// Loads tables from an XML file
        /// </summary>
        /// <param name="filepath">The path of the XML file</param>
        private void loadTablesFromXmlFile(string filepath)
        {
            //this will load the file into an xml object:
            System.Xml.XmlDocument xmlFile = new XmlDocument();
            // With XmlResolver set to null, external entities and DTDs are not fetched while the
            // document loads.
            xmlFile.XmlResolver = null;

            // The design block is rebuilt from XML attributes in the layout
            // createDesignBlockFromTablesCol writes, compressed, padded and parsed by
            // createTablesColFromDesignBlock; Field values are then assigned by position from the
            // Row, Cell and Field elements.
            List<byte> design = new List<byte>(); //we shall write our xml file content here

            try { xmlFile.Load(filepath); }
            catch (System.Exception ex) { throw new DataTablesExceptions("Could not open file: '" + filepath + "' Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.FileIOException); }
            try
            {
                // GetElementsByTagName searches the whole document, so every Table element at any
                // depth counts, in document order.
                XmlNodeList nodeTables = xmlFile.GetElementsByTagName("Table"); //table node
                byte[] tableIndexContainer = new byte[nodeTables.Count * 4 + 10];
                tableIndexContainer[0] = (byte)(nodeTables.Count);
                design.AddRange(tableIndexContainer);

                int tableIndex = 10;
                int currentDesignOffset = nodeTables.Count * 4 + 10; //after the desing header all the design blocks come one after another

                string containerAllTablesNames = "";
                //handle each table
                foreach (XmlElement tableNode in nodeTables)
                {

                    List<byte> tableDesign = new List<byte>();

                    // A missing attribute throws, and the outer catch reports it as a corrupted or
                    // wrongly formatted file.
                    short tableColumns = Convert.ToInt16(tableNode.Attributes["ColumnsCount"].Value); //get number of columns of the node - design container                    
                    short tabeRows = Convert.ToInt16(tableNode.Attributes["RowsCount"].Value);     //get number of rows of the node - design container
                    tableDesign.AddRange(BitConverter.GetBytes(tableColumns));
                    tableDesign.AddRange(BitConverter.GetBytes(Convert.ToInt16(tableNode.Attributes["Key"].Value)));
                    tableDesign.AddRange(BitConverter.GetBytes(tabeRows));

                    containerAllTablesNames += tableNode.Attributes["Name"].Value + Convert.ToChar(0);

                    //handle each table column
                    foreach (XmlElement colInTable in tableNode.GetElementsByTagName("Column"))
                    {
                        List<byte> colDesign = new List<byte>();
                        colDesign.AddRange(new byte[2]); //two bytes of 0 reserved

                        // FieldType and FormatView are parsed by enum name, the form
                        // createXmlFromDesignBlock writes.
                        FieldType tmpColDataType = (FieldType)Enum.Parse(typeof(FieldType), colInTable.Attributes["FieldType"].Value);
                        short tmpColRows = Convert.ToInt16(colInTable.Attributes["FieldsCount"].Value);

                        // Data size is GetFieldTypeSizeInBits times the field count, rounded up to
                        // whole bytes; strings use StringLength instead. Example: 3 fields of 1
                        // bit give 3 bits, rounded up to 8, which is 1 byte.
                        short tmpColDataSize = (short)((Columns.Column.GetFieldTypeSizeInBits(tmpColDataType) * tmpColRows));
                        short tmpColStrLen = Convert.ToInt16(colInTable.Attributes["StringLength"].Value);
                        if (tmpColDataType == FieldType.String)
                        { tmpColDataSize = tmpColStrLen; }
                        else
                        {
                            if (tmpColDataSize % 8 != 0)
                            { tmpColDataSize += (short)(8 - (tmpColDataSize % 8)); }
                            tmpColDataSize = (short)(tmpColDataSize / 8);
                        }

                        colDesign.AddRange(BitConverter.GetBytes((short)tmpColDataType));
                        colDesign.AddRange(BitConverter.GetBytes(tmpColDataSize));
                        colDesign.AddRange(BitConverter.GetBytes(tmpColRows));
                        colDesign.AddRange(BitConverter.GetBytes(Convert.ToInt16(colInTable.Attributes["Key"].Value)));
                        // Fills bytes 10..11 of the column entry.
                        colDesign.AddRange(BitConverter.GetBytes(tmpColStrLen));

                        Boolean isReadOnly = Convert.ToBoolean(colInTable.Attributes["ReadOnly"].Value);
                        Boolean isPartOfProject = Convert.ToBoolean(colInTable.Attributes["PartOfProject"].Value);
                        colDesign.Add((byte)(isReadOnly == true ? 1 : 0)); //ReadOnly
                        colDesign.Add((byte)(isPartOfProject == true ? 1 : 0)); //PartOfProject

                        FormatView tempViewFormat = (FormatView)Enum.Parse(typeof(FormatView), colInTable.Attributes["FormatView"].Value);
                        colDesign.AddRange(BitConverter.GetBytes((short)tempViewFormat));
                        // The format view in 16 bits plus 2 zero bytes fills bytes 14..17.
                        colDesign.AddRange(new byte[2]); //2 bytes alignment

                        //add min and max
                        byte[] tempBuffer = new byte[8];
                        // UInt32 bounds are parsed unsigned so values above int.MaxValue are
                        // accepted.
                        if (tmpColDataType != FieldType.UInt32)
                        {
                            int minVal = Convert.ToInt32(colInTable.Attributes["MinValue"].Value);
                            int maxVal = Convert.ToInt32(colInTable.Attributes["MaxValue"].Value);

                            Array.Copy(BitConverter.GetBytes(minVal), 0, tempBuffer, 0, 4);
                            Array.Copy(BitConverter.GetBytes(maxVal), 0, tempBuffer, 4, 4);
                        }
                        else
                        {
                            uint minVal = Convert.ToUInt32(colInTable.Attributes["MinValue"].Value);
                            uint maxVal = Convert.ToUInt32(colInTable.Attributes["MaxValue"].Value);

                            Array.Copy(BitConverter.GetBytes(minVal), 0, tempBuffer, 0, 4);
                            Array.Copy(BitConverter.GetBytes(maxVal), 0, tempBuffer, 4, 4);
                        }

                        colDesign.AddRange(tempBuffer);

                        containerAllTablesNames += colInTable.Attributes["Name"].Value + Convert.ToChar(0);
                        // Every Description element under the column adds one name; their count
                        // has to equal FieldsCount to keep the reader's cursor aligned.
                        foreach (XmlElement colDescription in colInTable.GetElementsByTagName("Description"))
                            containerAllTablesNames += colDescription.Attributes["Name"].Value + Convert.ToChar(0);

                        tableDesign.AddRange(colDesign);

                    }


                    //add design bin data
                    design.AddRange(tableDesign); //add the design data of the entire table to the design array
                    // Offset and size are written little-endian into this table's information
                    // entry.
                    design[tableIndex] = (byte)(currentDesignOffset % 256); //update tables indexes
                    design[tableIndex + 1] = (byte)(currentDesignOffset / 256); //on every table we say where it's design starts
                    design[tableIndex + 2] = (byte)(tableDesign.Count() % 256); //and also what is the size of current design
                    design[tableIndex + 3] = (byte)(tableDesign.Count() / 256);

                    //update locations of next design block
                    tableIndex += 4;
                    currentDesignOffset += tableDesign.Count();



                }

                //now update the new design block crc and names offset at the reserved bytes 5-8(crc) and to 3-4                
                int newCrc = CalcCrc(design.ToArray());
                // The CRC is taken before the names are appended, as in
                // createDesignBlockFromTablesCol.
                design.RemoveRange(5, 4);  //remove previous CRC
                design.InsertRange(5, BitConverter.GetBytes(newCrc));  //place new crc

                //lets now set some attributes, such as names location, size
                design[1] = (byte)(currentDesignOffset % 256);  //set the location of table/col names container, just after the design blocks
                design[2] = (byte)(currentDesignOffset / 256);
                //now update the container of names length in bytes
                design[3] = (byte)(containerAllTablesNames.Length % 256);  //add the length of table/col names container
                design[4] = (byte)(containerAllTablesNames.Length / 256);

                //we mark the start of the container of names - so we know 
                //to use the default encoding for the container of names
                design.Add(1);

                //now build the container of names, to be used by the controller
                byte[] namesContainer = System.Text.Encoding.Default.GetBytes(containerAllTablesNames);
                design.AddRange(namesContainer);

                byte[] temp = CompressData(design.ToArray());
                design.Clear();
                design.AddRange(temp);
                // Odd compressed lengths get a zero pad byte, which UnCompressDataSafe removes
                // again.
                if (temp.Length % 2 != 0)
                    design.Add(0);

                // Parsing the freshly built block creates the Table objects in XML order.
                createTablesColFromDesignBlock(design.ToArray());

                //set values in tables
                int tempTableCounter = 0;
                foreach (XmlElement tableNode in nodeTables) //each table node
                {
                    int rowCounter = 0;
                    foreach (XmlElement rowNode in tableNode.GetElementsByTagName("Row")) //each row
                    {
                        int colCounter = 0;
                        foreach (XmlElement cellNode in rowNode.GetElementsByTagName("Cell")) //each col
                        {
                            int fieldCounter = 0;
                            foreach (XmlElement fieldNode in cellNode.GetElementsByTagName("Field")) //each field
                            {
                                // Values are set by position: the n-th Table element fills
                                // Tables[n], and the row, cell and field counters pick the Field.
                                Tables[tempTableCounter].Cells[rowCounter, colCounter].Fields[fieldCounter].ValueInternal = fieldNode.Attributes["Value"].Value;
                                fieldCounter++;
                            }
                            colCounter++;

                        }
                        rowCounter++;

                    }

                    tempTableCounter++;
                }

                // Stored so later FDT or XML saves reuse this block and CRC.
                m_DesignBlock = design.ToArray();
                m_DesignCrc = newCrc;
            }//try within
            catch (System.Exception ex)
            { throw new DataTablesExceptions("Could load tables from XML, file might be corrupted or in wrong format. Details:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.CorruptedFile); }
        }//loadTablesFromXmlFile



        /// <summary>
        /// Works only when a design block exists, that is after a PLC read or an FDT or XML load;
        /// UDT-loaded objects are refused first.
        /// </summary>
        private void saveTablesIntoXmlFile(string filepath)
        {
            // this is the save for a XML file
            if (m_udtHeaders.Count != 0)
                throw new DataTablesExceptions("XML file cannot be created from a UDT file", DataTablesExceptions.DataTablesException.OperantionNotValid);

            if (m_DesignBlock.Length != 0)
                createXmlFromDesignBlock(filepath);
            else
                throw new DataTablesExceptions("Could not save tables into XML, crucial data is missing", DataTablesExceptions.DataTablesException.UnexpectedError);
        }



        /// <summary>
        /// Writes DataTables/Tables/Table elements whose attributes are decoded from the design
        /// block, each holding Columns with FieldsDescriptions and Rows/Cells/Fields built from the
        /// current Field values. The XML loader reads these same element and attribute names back.
        /// </summary>
        private void createXmlFromDesignBlock(string filepath)
        {
            // create an xml from the design block and the tables cells values
            try
            {
                var xmlDataTablesDesignFile = new XElement("DataTables");
                var xmlDataTablesDesign = new XElement("Tables");
                xmlDataTablesDesignFile.Add(xmlDataTablesDesign);
                // Parses the same header and names container as createTablesColFromDesignBlock.
                byte[] tableDesignUncompressed = DataTables.UnCompressDataSafe(m_DesignBlock);
                int tablesCount = tableDesignUncompressed[0];
                int containerTableInformationStart = BitConverter.ToUInt16(tableDesignUncompressed, 1);
                int containerAllTablesNamesLength = BitConverter.ToUInt16(tableDesignUncompressed, 3);

                byte[] tempBuffer = new byte[containerAllTablesNamesLength];
                string[] containerAllTablesNames;
                //check file encoding
                if (tableDesignUncompressed[containerTableInformationStart] == 1)
                {
                    Array.Copy(tableDesignUncompressed, containerTableInformationStart + 1, tempBuffer, 0,
                               containerAllTablesNamesLength);
                    containerAllTablesNames = System.Text.Encoding.Default.GetString(tempBuffer).Split(Convert.ToChar(0));
                }
                else
                {
                    Array.Copy(tableDesignUncompressed, containerTableInformationStart, tempBuffer, 0,
                               containerAllTablesNamesLength);
                    containerAllTablesNames = System.Text.Encoding.Unicode.GetString(tempBuffer).Split(Convert.ToChar(0));
                }



                int tablesNamesUsedCharsCount = 0;
                int tableDesignStartLookingAddress = 10; //First Table - start index is the size of the Container Header



                // read tables
                for (int tableIndex = 1; tableIndex <= tablesCount; tableIndex++)
                {

                    //Container Table Information Header: 
                    //Bytes 0-1: Offset where the table design begins (offset is from the beginning of the uncompressed data).
                    //Bytes 2-3: Table design size (in bytes)
                    XAttribute attr;
                    var xmlTable = new XElement("Table");
                    xmlDataTablesDesign.Add(xmlTable);

                    int tableDesignOffsetAddress = BitConverter.ToUInt16(tableDesignUncompressed, tableDesignStartLookingAddress);
                    tableDesignStartLookingAddress += 2;
                    ushort tableDesignLength = BitConverter.ToUInt16(tableDesignUncompressed, tableDesignStartLookingAddress);
                    tableDesignStartLookingAddress += 2;

                    byte[] tempTableDesign = new byte[tableDesignLength];
                    Array.Copy(tableDesignUncompressed, tableDesignOffsetAddress, tempTableDesign, 0, tempTableDesign.Length);

                    //table design buffer
                    //Bytes 0-1: Number of columns: 
                    //Bytes 2-3: Table key : Table object starts to count from 1 and increment in 1 for every new table
                    //Bytes 4-5: Number of rows

                    int numOfColumns = BitConverter.ToUInt16(tempTableDesign, 0); //first two bytes - number of columns
                    attr = new XAttribute("ColumnsCount", numOfColumns);
                    xmlTable.Add(attr);

                    int tableKey = BitConverter.ToUInt16(tempTableDesign, 2); //next two bytes - key value of the table object
                    attr = new XAttribute("Key", tableKey);
                    xmlTable.Add(attr);
                    int numOfRows = BitConverter.ToUInt16(tempTableDesign, 4); //next two bytes - number of rows   
                    attr = new XAttribute("RowsCount", numOfRows);
                    xmlTable.Add(attr);

                    string myTableName = containerAllTablesNames[tablesNamesUsedCharsCount];
                    attr = new XAttribute("Name", myTableName); //get table name from names str container
                    xmlTable.Add(attr);
                    tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration
                    int columnDesignStartLookingAddress = 6;
                    var xmlColunmns = new XElement("Columns");
                    xmlTable.Add(xmlColunmns);
                    var xmlRows = new XElement("Rows");
                    xmlTable.Add(xmlRows);

                    //columns designs
                    //Bytes 0-1: Reserved
                    //Bytes 2-3: Column data type: 
                    //Bytes 4-5: Column data size in bytes.
                    //Bytes 6-7: Number of fields in column.
                    //Bytes 8-9: Column key
                    //Bytes 10-11: Maximum length of each string column. 
                    //Byte 12: Indicator for a read-only Table column.
                    //Byte 13: Indicator for a 'part of project' Table column.
                    //Byte 14: Format view.
                    //Bytes 18-25: For a Numeric column, the minimum and maximum values. 

                    for (int col = 1; col <= numOfColumns; col++)
                    {
                        XElement xmlColumn = new XElement("Column");
                        xmlColunmns.Add(xmlColumn);
                        byte[] tempColDesign = new byte[26];
                        // Reads the column entry directly from the uncompressed block at table
                        // offset plus column offset, the same bytes as the copied table design.
                        Array.Copy(tableDesignUncompressed, tableDesignOffsetAddress + columnDesignStartLookingAddress, tempColDesign, 0, tempColDesign.Length);
                        columnDesignStartLookingAddress += 26;

                        FieldType tmpColDataType = (FieldType)BitConverter.ToUInt16(tempColDesign, 2);
                        attr = new XAttribute("FieldType", tmpColDataType.ToString());
                        xmlColumn.Add(attr);

                        int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);
                        attr = new XAttribute("FieldsCount", numOfStringFields);
                        xmlColumn.Add(attr);

                        int keyValueOfCol = BitConverter.ToUInt16(tempColDesign, 8);
                        attr = new XAttribute("Key", keyValueOfCol);
                        xmlColumn.Add(attr);

                        int tmpColStringField = BitConverter.ToUInt16(tempColDesign, 10);
                        attr = new XAttribute("StringLength", tmpColStringField);
                        xmlColumn.Add(attr);

                        bool isReadOnly = Convert.ToBoolean(tempColDesign[12]); //extract readonly bit
                        attr = new XAttribute("ReadOnly", isReadOnly);
                        xmlColumn.Add(attr);

                        bool isPartOfProject = Convert.ToBoolean(tempColDesign[13]); //extract part of project bit
                        attr = new XAttribute("PartOfProject", isPartOfProject);
                        xmlColumn.Add(attr);

                        FormatView tempViewFormat = (FormatView)tempColDesign[14];
                        attr = new XAttribute("FormatView", tempViewFormat);
                        xmlColumn.Add(attr);

                        if (tmpColDataType != FieldType.UInt32)
                        {
                            int minValueInCol = BitConverter.ToInt32(tempColDesign, 18);  //4 bytes number - get min value
                            int maxValueInCol = BitConverter.ToInt32(tempColDesign, 22); //4 bytes number - get max value

                            attr = new XAttribute("MinValue", minValueInCol);
                            xmlColumn.Add(attr);
                            attr = new XAttribute("MaxValue", maxValueInCol);
                            xmlColumn.Add(attr);
                        }
                        else
                        {
                            uint minValueInCol = BitConverter.ToUInt32(tempColDesign, 18);  //4 bytes number - get min value
                            uint maxValueInCol = BitConverter.ToUInt32(tempColDesign, 22); //4 bytes number - get max value

                            attr = new XAttribute("MinValue", minValueInCol);
                            xmlColumn.Add(attr);
                            attr = new XAttribute("MaxValue", maxValueInCol);
                            xmlColumn.Add(attr);
                        }

                        string tmpString = containerAllTablesNames[tablesNamesUsedCharsCount];
                        attr = new XAttribute("Name", tmpString); //get column name from names str container
                        xmlColumn.Add(attr);

                        tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration

                        XElement xmlColDescription = new XElement("FieldsDescriptions");
                        xmlColumn.Add(xmlColDescription);

                        // Every field gets a Description element here, including all the names
                        // that String columns skip when tables are built.
                        if (numOfStringFields > 0)
                        {
                            for (int i = 0; i < numOfStringFields; i++)
                            {
                                //get string description
                                XElement xmlColDescriptionnName = new XElement("Description");
                                xmlColDescription.Add(xmlColDescriptionnName);
                                attr = new XAttribute("Name", containerAllTablesNames[tablesNamesUsedCharsCount]);
                                xmlColDescriptionnName.Add(attr);
                                tablesNamesUsedCharsCount++;
                            }
                        }






                    }

                    // now filling tables rows

                    //iterate on the cells and add the fields' data
                    for (int rowIndex = 0; rowIndex < numOfRows; rowIndex++)
                    {

                        XElement xmlRow = new XElement("Row");
                        xmlRows.Add(xmlRow);
                        XElement xmlCells = new XElement("Cells");
                        xmlRow.Add(xmlCells);

                        for (int colIndex = 0; colIndex < numOfColumns; colIndex++)
                        {
                            XElement xmlCell = new XElement("Cell");
                            xmlCells.Add(xmlCell);
                            XElement xmlFields = new XElement("Fields");
                            xmlCell.Add(xmlFields);

                            // Cell values come from Tables by position tableIndex-1, so the
                            // design's table order has to match the collection's.
                            for (int j = 0; j < Tables[tableIndex - 1].Cells[rowIndex, colIndex].Fields.Count(); j++)
                            {
                                XElement xmlField = new XElement("Field");
                                xmlFields.Add(xmlField);
                                attr = new XAttribute("Value", Tables[tableIndex - 1].Cells[rowIndex, colIndex].Fields[j].Value);
                                xmlField.Add(attr);
                            }

                        }

                    }
                }

                //save to file
                xmlDataTablesDesignFile.Save(filepath);
            }
            catch (Exception ex) { throw new DataTablesExceptions("Could not save tables into XML, due to unexpected error. Defails:\r\n" + ex.Message, DataTablesExceptions.DataTablesException.UnexpectedError); }
        }

        /// <summary>
        /// Output holds 508 bytes per 512-byte block, so 1024 input bytes become 1016. A trailing
        /// partial block is ignored, and the first block whose checksum does not match throws.
        /// </summary>
        private byte[] stripChecksumsFromSdFileBinaryData(byte[] binData)
        {
            //SD files store checksums at the beginning of every 512 bytes block. This function validates all the check sums and removes them.
            int blockSize = 512;
            int dataSize = blockSize - 4;
            int numOfBlocks = binData.Length / blockSize;

            byte[] result = new byte[numOfBlocks * dataSize];
            byte[] dataToVerifyCrc = new byte[dataSize];

            for (int i = 0; i < numOfBlocks; i++)
            {
                Array.Copy(binData, i * blockSize + 4, dataToVerifyCrc, 0, dataSize);
                if (System.BitConverter.ToInt32(binData, i * blockSize) != calcChecksum(dataToVerifyCrc))
                {
                    throw new DataTablesExceptions("Invalid Checksum in File", DataTablesExceptions.DataTablesException.CorruptedFile);
                }
                Array.Copy(dataToVerifyCrc, 0, result, i * dataSize, dataSize);
            }

            return result;
        }



        /// <summary>
        /// Adds the array as signed little-endian 16-bit words and keeps the low 24 bits. Example:
        /// bytes 01 00 FF FF sum to 1 + (-1) = 0. The array length has to be even, since every word
        /// reads two bytes.
        /// </summary>
        internal static int calcChecksum(byte[] binData)
        {
            int checksum = 0x00000000;
            for (int i = 0; i < binData.Length; i += 2)
            {
                checksum += BitConverter.ToInt16(binData, i);
            }
            checksum &= 0xFFFFFF;
            return checksum;
        }



        /// <summary>
        /// Builds an uncompressed single-table design in the layout restoreTableFromUdtDesignBlock
        /// parses: a 2-byte design size, the column count, a table key slot, the row count, 26-byte
        /// column entries, then NUL-separated names without a trailing separator. Bytes 4..5 stay
        /// zero, and each column's key slot gets a running number starting at 1.
        /// </summary>
        private byte[] getTableDesignBinData(Table table)
        {
            byte[] containerHeader = null;
            byte[] containerCols = null;
            byte[] colDesign = new byte[(table.Columns.Count()) * 26];
            int containerColIndex = 0;
            short tableId = 1;


            List<byte> containerSize = new List<byte>(); //we shall dictate the size of the design block while building it     
            containerCols = System.Text.Encoding.Default.GetBytes(table.Name);
            containerSize.AddRange(containerCols);
            containerSize.Add(0x00); //add separator        


            containerHeader = new byte[8]; //only 8 bytes for the container header since there is only one table
            Array.Copy(BitConverter.GetBytes(Convert.ToInt16(table.Columns.Count())), 0, containerHeader, 2, 2);           //copy number of cols
            Array.Copy(BitConverter.GetBytes(Convert.ToInt16(table.Rows.Count())), 0, containerHeader, 6, 2);               //copy number of rows      

            foreach (Columns.Column col in table.Columns)
            {
                Array.Copy(BitConverter.GetBytes(Convert.ToInt16(col.Type)), 0, colDesign, containerColIndex + 2, 2); //ADD 2 to skip the reserved 2 bytes
                Array.Copy(BitConverter.GetBytes(Convert.ToInt16(col.Size())), 0, colDesign, containerColIndex + 4, 2);
                Array.Copy(BitConverter.GetBytes(Convert.ToInt16(col.FieldsCount)), 0, colDesign, containerColIndex + 6, 2);
                Array.Copy(BitConverter.GetBytes(tableId), 0, colDesign, containerColIndex + 8, 2);
                if (col is Columns.ColumnString)
                {
                    var tempStr = col as Columns.ColumnString;
                    Array.Copy(BitConverter.GetBytes(Convert.ToInt16(tempStr.MaxLength)), 0, colDesign, containerColIndex + 10, 2);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(Convert.ToInt16(0)), 0, colDesign, containerColIndex + 10, 2);
                }
                colDesign[containerColIndex + 12] = (byte)(col.ReadOnly == true ? 1 : 0); //ReadOnly
                colDesign[containerColIndex + 13] = (byte)(col.PartOfProject == true ? 1 : 0); //PartOfProject

                if (col is Columns.ColumnNumeric)
                {
                    var tempNumCol = col as Columns.ColumnNumeric;
                    // The format view is written as 32 bits into bytes 14..17.
                    Array.Copy(BitConverter.GetBytes((int)(tempNumCol.FormatView)), 0, colDesign, containerColIndex + 14, 4);
                    Array.Copy(BitConverter.GetBytes(tempNumCol.Min), 0, colDesign, containerColIndex + 18, 4);
                    Array.Copy(BitConverter.GetBytes(tempNumCol.Max), 0, colDesign, containerColIndex + 22, 4);
                }
                else
                {
                    Array.Copy(BitConverter.GetBytes(0), 0, colDesign, containerColIndex + 14, 4);
                    Array.Copy(BitConverter.GetBytes(0), 0, colDesign, containerColIndex + 18, 4);
                    Array.Copy(BitConverter.GetBytes(0), 0, colDesign, containerColIndex + 22, 4);
                }


                ++tableId;
                containerColIndex += 26;
                containerCols = System.Text.Encoding.Default.GetBytes(col.Name);
                containerSize.AddRange(containerCols);
                containerSize.Add(0x00); //add separator            

                //insert col descriptions
                for (int i = 0; i < col.FieldsCount; i++)
                {
                    containerCols = System.Text.Encoding.Default.GetBytes(col.GetFieldDescription(i));
                    containerSize.AddRange(containerCols);
                    containerSize.Add(0x00); //add separator            
                }
            }


            //finalize the raw design
            containerSize.RemoveAt(containerSize.Count - 1); //remove the last separator (0h)

            // The size leaves out its own 2 bytes: 6 header bytes plus 26 per column, so 2 columns
            // give 58.
            Array.Copy(BitConverter.GetBytes(Convert.ToInt16(containerHeader.Length - 2 + colDesign.Length)), 0, containerHeader, 0, 2); //size of the design without the names
            List<byte> designBlock = new List<byte>();
            designBlock.AddRange(containerHeader);
            designBlock.AddRange(colDesign);
            designBlock.AddRange(containerSize.ToArray());

            return designBlock.ToArray();
        }

        /// <summary>
        /// Extracts one table's design from the stored topic-block design. It walks tables 0 to
        /// desiredTableIndex, advancing the names cursor through every name so it stays aligned,
        /// and for the wanted table it copies the 26-byte column entries and the names, while the
        /// counts come from the current Table. The table is located by its index in Tables, so that
        /// index has to equal its position in the design block.
        /// </summary>
        private byte[] getTableDesignBinDataUsingDesignBlock(Table table, byte[] compressedDesignBlock)
        {
            byte[] containerHeader = null;
            byte[] containerCols = null;
            byte[] colDesign = new byte[(table.Columns.Count()) * 26];
            int containerColIndex = 0;
            int desiredTableIndex = Tables.IndexOfKey(table.Name);


            // the design block is checksummed and compressed
            byte[] uncompBinData = UnCompressDataSafe(compressedDesignBlock);

            int containerTableInformationStart = BitConverter.ToUInt16(uncompBinData, 1);
            int containerAllTablesNamesLength = BitConverter.ToUInt16(uncompBinData, 3);
            byte[] tempBuffer = new byte[containerAllTablesNamesLength];
            string[] containerAllTablesNames;
            //check file encoding
            if (uncompBinData[containerTableInformationStart] == 1)
            {
                Array.Copy(uncompBinData, containerTableInformationStart + 1, tempBuffer, 0, containerAllTablesNamesLength);
                containerAllTablesNames = System.Text.Encoding.Default.GetString(tempBuffer).Split(Convert.ToChar(0));
            }
            else
            {
                Array.Copy(uncompBinData, containerTableInformationStart, tempBuffer, 0, containerAllTablesNamesLength);
                containerAllTablesNames = System.Text.Encoding.Unicode.GetString(tempBuffer).Split(Convert.ToChar(0));
            }

            int tablesNamesUsedCharsCount = 0;
            int tableDesignStartLookingAddress = 10; //First Table - start index is the size of the Container Header
            List<byte> containerSize = new List<byte>(); //container of the names of the desired table



            // read tables

            for (int tableIndex = 0; tableIndex <= desiredTableIndex; tableIndex++)
            {

                //Container Table Information Header: 
                //Bytes 0-1: Offset where the table design begins (offset is from the beginning of the uncompressed data).
                //Bytes 2-3: Table design size (in bytes)
                int tableDesignOffsetAddress = BitConverter.ToUInt16(uncompBinData, tableDesignStartLookingAddress);
                tableDesignStartLookingAddress += 2;
                UInt16 tableDesignLength = BitConverter.ToUInt16(uncompBinData, tableDesignStartLookingAddress);
                tableDesignStartLookingAddress += 2;

                byte[] tempTableDesign = new byte[tableDesignLength];
                Array.Copy(uncompBinData, tableDesignOffsetAddress, tempTableDesign, 0, tempTableDesign.Length);

                //table design buffer
                //Bytes 0-1: Number of columns: 
                //Bytes 2-3: Table key : Table object starts to count from 1 and increment in 1 for every new table
                //Bytes 4-5: Number of rows
                int numOfCols = BitConverter.ToUInt16(tempTableDesign, 0);
                int tableKeyOrder = BitConverter.ToUInt16(tempTableDesign, 2);


                string myTableName = containerAllTablesNames[tablesNamesUsedCharsCount];

                tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration

                if (tableIndex == desiredTableIndex)
                {
                    containerCols = System.Text.Encoding.Default.GetBytes(table.Name);
                    containerSize.AddRange(containerCols);
                    containerSize.Add(0x00); //add separator 

                    containerHeader = new byte[8];
                    Array.Copy(BitConverter.GetBytes((short)table.Columns.Count()), 0, containerHeader, 2, 2);     //copy number of cols
                    // The table key is taken from the design block, while the column and row
                    // counts come from the current table.
                    Array.Copy(BitConverter.GetBytes((short)tableKeyOrder), 0, containerHeader, 4, 2);              //copy table key
                    Array.Copy(BitConverter.GetBytes((short)table.Rows.Count()), 0, containerHeader, 6, 2);        //copy number of rows
                }

                //columns designs - 26 bytes each, the number of fields of the column is at offset 6
                int columnDesignStartLookingAddress = 6;
                for (int col = 1; col <= numOfCols; col++)
                {
                    byte[] tempColDesign = new byte[26];
                    Array.Copy(tempTableDesign, columnDesignStartLookingAddress, tempColDesign, 0, tempColDesign.Length);
                    columnDesignStartLookingAddress += 26;

                    //number of fields descriptions
                    int numOfStringFields = BitConverter.ToUInt16(tempColDesign, 6);

                    //column name
                    string colFieldsNames = containerAllTablesNames[tablesNamesUsedCharsCount];
                    tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration
                    if (tableIndex == desiredTableIndex)
                    {
                        // Column entries are copied unchanged, keeping the design's type, size,
                        // key and flags.
                        Array.Copy(tempColDesign, 0, colDesign, containerColIndex, 26);
                        containerColIndex += 26;
                        containerCols = System.Text.Encoding.Default.GetBytes(colFieldsNames);
                        containerSize.AddRange(containerCols);
                        containerSize.Add(0x00); //add separator 
                    }



                    if (numOfStringFields > 0)
                    {

                        for (int i = 0; i < numOfStringFields; i++)
                        {
                            string tableColFieldName = containerAllTablesNames[tablesNamesUsedCharsCount];
                            tablesNamesUsedCharsCount++; //will advance the name reader so that we skip this name in the next iteration
                            if (tableIndex == desiredTableIndex)
                            {
                                containerCols = System.Text.Encoding.Default.GetBytes(tableColFieldName);
                                containerSize.AddRange(containerCols);
                                containerSize.Add(0x00); //add separator 
                            }
                        }
                    }





                }

            }

            //finalize the raw design
            containerSize.RemoveAt(containerSize.Count - 1); //remove the last separator (0h)
            Array.Copy(BitConverter.GetBytes((short)(containerHeader.Length - 2 + colDesign.Length)), 0, containerHeader, 0, 2); //size of the design without the names
            List<byte> designBlock = new List<byte>();
            designBlock.AddRange(containerHeader);
            designBlock.AddRange(colDesign);
            designBlock.AddRange(containerSize.ToArray());

            return designBlock.ToArray();
        }


        /// <summary>
        /// Identity of a UDT table; two headers describe the same table only when unique number,
        /// design CRC and key string all match.
        /// </summary>
        private struct UdtTableInformation
        {
            public UInt32 UniqueNumber;
            public int DesignCrc;
            public string KeyString;

            public static bool operator ==(UdtTableInformation t1, UdtTableInformation t2)
            {
                return t1.DesignCrc == t2.DesignCrc && t1.KeyString == t2.KeyString && t1.UniqueNumber == t2.UniqueNumber;
            }
            public static bool operator !=(UdtTableInformation t1, UdtTableInformation t2)
            {
                return !(t1 == t2);
            }
        }


    }
}
