// Stand-in for the controller's communication library (Evteria.ComDriver), which is not to be had here.
// The PLC is a plain stand-in for the device: it keeps the controller's memory as bytes (the retentive
// area read by binary requests, and the data-tables RAM read and written by the data-table messages),
// so a write then a read gives back what was written.
using System;
using System.Collections.Generic;
using Evteria.ComDriver.Messages;
using Evteria.ComDriver.Messages.DataRequest;

namespace Evteria.ComDriver
{
	public partial class PLC
	{
		/// <summary>The retentive memory (command code 5): the data tables' topic block and PartOfProject cells.</summary>
		public byte[] RetentiveMemory { get; set; } = new byte[16];

		/// <summary>The data tables' RAM.</summary>
		public byte[] DataTablesMemory { get; set; } = new byte[122880];

		public void ReadWrite(ref ReadWriteRequest[] requests)
		{
			foreach (ReadWriteRequest request in requests)
				request.Execute(this);
		}
	}

	public static partial class PLCFactory
	{
		/// <summary>Tells the library's installer that a library is in use; the stand-in has no installer.</summary>
		public static void ActivationService(string libraryName)
		{
		}
	}
}

namespace Evteria.ComDriver.Messages.DataRequest
{
	public abstract class ReadWriteRequest
	{
		public int SubCommand { get; set; }

		internal abstract void Execute(PLC plc);
	}

	/// <summary>Reads ElementsCount bytes of a memory area from Address.</summary>
	public class BinaryRequest : ReadWriteRequest
	{
		public int Address { get; set; }
		public int CommandCode { get; set; }
		public int ElementsCount { get; set; }
		public int ChunkSizeAlignment { get; set; }
		public int MessageKey { get; set; }
		public byte[] IncomingBuffer { get; private set; } = new byte[0];

		internal override void Execute(PLC plc)
		{
			byte[] memory = plc.RetentiveMemory;
			IncomingBuffer = new byte[ElementsCount];
			if (Address < memory.Length)
				Array.Copy(memory, Address, IncomingBuffer, 0, Math.Min(ElementsCount, memory.Length - Address));
		}
	}
}

namespace Evteria.ComDriver.Messages
{
	/// <summary>Reads a rectangle of the data tables' RAM: rows of RowSizeInBytes from StartAddress.</summary>
	public class ReadDataTables : ReadWriteRequest
	{
		public ushort NumberOfBytesToReadInRow { get; set; }
		public ushort NumberOfRowsToRead { get; set; }
		public bool PartOfProject { get; set; }
		public uint RowSizeInBytes { get; set; }
		public uint StartAddress { get; set; }
		public object ResponseValues { get; private set; }

		internal override void Execute(PLC plc)
		{
			object[] values = new object[NumberOfBytesToReadInRow * NumberOfRowsToRead];
			for (int row = 0; row < NumberOfRowsToRead; row++)
				for (int i = 0; i < NumberOfBytesToReadInRow; i++)
					values[row * NumberOfBytesToReadInRow + i] = plc.DataTablesMemory[StartAddress + row * RowSizeInBytes + i];
			ResponseValues = values;
		}
	}

	/// <summary>Writes Values into a rectangle of the data tables' RAM: rows of RowSizeInBytes from StartAddress.</summary>
	public class WriteDataTables : ReadWriteRequest
	{
		public ushort NumberOfBytesToWriteInRow { get; set; }
		public ushort NumberOfRowsToWrite { get; set; }
		public uint RowSizeInBytes { get; set; }
		public uint StartAddress { get; set; }
		public List<byte> Values { get; set; }

		internal override void Execute(PLC plc)
		{
			for (int row = 0; row < NumberOfRowsToWrite; row++)
				for (int i = 0; i < NumberOfBytesToWriteInRow; i++)
					plc.DataTablesMemory[StartAddress + row * RowSizeInBytes + i] = Values[row * NumberOfBytesToWriteInRow + i];
		}
	}
}
