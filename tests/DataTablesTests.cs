/*
 * Checks the DataTables library across its file formats and the controller. Tables built from XML
 * are saved and reopened as .fdt and XML, and .udt logs are assembled byte by byte and opened
 * read-only. Further tests pack cells into the controller layout, validate field values against
 * column limits, convert timer values, and write and read cell blocks through a PLC object. The
 * helpers at the top build the inputs: XML strings in the loader's layout, and SD files whose
 * 508-byte data blocks each carry a checksum and hold .udt segments with compressed designs. Each
 * test writes into its own temp folder, which is deleted on Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Evteria.ComDriver;
using Evteria.DataTables;
using Xceed.Compression.Formats;
using Xunit;

namespace Tests
{
	public class DataTablesTests : IDisposable
	{
		private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "dt-" + Guid.NewGuid())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		#region XML input (the layout loadTablesFromXmlFile reads)
		internal static string Col(string type, string name, string descs, int strLen = 0, bool pop = false, bool ro = false, long min = 0, long max = 0)
		{
			string[] d = descs.Split(',');
			// The comma-separated descriptions set both FieldsCount and one Description per field,
			// so "In,Out,Drain" gives a three-field column.
			return string.Format("<Column FieldType='{0}' FieldsCount='{1}' Key='1' StringLength='{2}' ReadOnly='{3}' PartOfProject='{4}' FormatView='Decimal' MinValue='{5}' MaxValue='{6}' Name='{7}'><FieldsDescriptions>{8}</FieldsDescriptions></Column>",
				type, d.Length, strLen, ro, pop, min, max, name, string.Concat(d.Select(n => "<Description Name='" + n + "'/>")));
		}

		/// <summary>A row's cells; a cell's fields are separated by commas.</summary>
		internal static string Row(params string[] cells)
		{
			// Each cell string is split on commas into Field values, so a three-field Boolean cell
			// takes "true,false,true", and a value cannot itself contain a comma.
			return "<Row><Cells>" + string.Concat(cells.Select(c => "<Cell><Fields>" + string.Concat(c.Split(',').Select(v => "<Field Value='" + v + "'/>")) + "</Fields></Cell>")) + "</Cells></Row>";
		}

		internal static string Table(string name, int key, string[] cols, params string[] rows)
		{
			// ColumnsCount and RowsCount are taken from the arrays passed, so they match the
			// Columns and Rows written.
			return string.Format("<Table ColumnsCount='{0}' Key='{1}' RowsCount='{2}' Name='{3}'><Columns>{4}</Columns><Rows>{5}</Rows></Table>",
				cols.Length, key, rows.Length, name, string.Concat(cols), string.Concat(rows));
		}

		/// <summary>Two tables of every handled kind; Limits has PartOfProject columns between RAM ones.
		/// Sizes (PartOfProject P = 216, design D = 258 with the Xceed stand-in) put 28 + D + P at 502, so 16 more topic bytes
		/// would move the .fdt RAM data to the next 508-byte block.</summary>
		private string MakeXml()
		{
			string path = Path.Combine(m_Dir, "tables.xml");
			// Preset, Set and Note are the PartOfProject columns of Limits; each row takes 2 + 4 +
			// 102 bytes for them, so two rows make the 216 bytes named above.
			File.WriteAllText(path, "<DataTables><Tables>" +
				Table("Recipes", 1, new[] { Col("Boolean", "Valves", "In,Out,Drain"), Col("Int16", "Speed", "rpm", min: -100, max: 1000),
					Col("UInt32", "Count", "pcs", max: 4000000000), Col("Float", "Gain", "x"), Col("String", "Label", "text", strLen: 6), Col("Timer", "Delay", "t") },
					Row("true,false,true", "-42", "3000000000", "2.5", "Mix", "366101"),
					Row("false,true,false", "1000", "7", "-0.75", "Rinse!", "0"),
					Row("true,true,true", "0", "1", "100", "", "35999999")) +
				Table("Limits", 2, new[] { Col("Int32", "Low", "v", min: -70000, max: 70000), Col("Int16", "Preset", "p", pop: true, min: -10, max: 10),
					Col("Byte", "Code", "c", ro: true, min: 10, max: 200), Col("UInt16", "Level", "l", max: 65535), Col("UInt32", "Set", "s", pop: true, max: 100000),
					Col("String", "Note", "n", strLen: 102, pop: true) },
					Row("-65000", "3", "10", "65535", "99999", "abc"),
					Row("70000", "-7", "200", "1", "5", "xyz")) +
				"</Tables></DataTables>");
			return path;
		}
		#endregion

		#region SD files (512-byte blocks: int32 checksum + 508 bytes)
		internal static void WriteSdFile(string path, byte[] data)
		{
			// The data length must be a multiple of 508, as UdtSegment sizes it; a shorter last
			// slice would make ToInt16 read past the array.
			using (FileStream file = File.Create(path))
				for (int i = 0; i < data.Length; i += 508)
				{
					int sum = 0;
					// The checksum sums the 254 signed little-endian 16-bit words of the slice,
					// and only its low 24 bits are written, in the 4 bytes before the data.
					for (int j = i; j < i + 508; j += 2)
						sum += BitConverter.ToInt16(data, j);
					file.Write(BitConverter.GetBytes(sum & 0xFFFFFF), 0, 4);
					file.Write(data, i, 508);
				}
		}

		private static byte[] ReadSdFile(string path)
		{
			byte[] file = File.ReadAllBytes(path);
			// Takes each whole 512-byte block, drops its 4 checksum bytes and joins the 508-byte
			// data parts; a trailing partial block is ignored.
			return Enumerable.Range(0, file.Length / 512).SelectMany(i => file.Skip(i * 512 + 4).Take(508)).ToArray();
		}

		internal static byte[] ColDesign(FieldType type, int fields, int strLen = 0, bool pop = false)
		{
			// A 26-byte column record: FieldType at offset 2, field count at 6, string length at
			// 10 and the PartOfProject flag at 13, with all other bytes zero.
			byte[] rec = new byte[26];
			BitConverter.GetBytes((short)type).CopyTo(rec, 2);
			BitConverter.GetBytes((short)fields).CopyTo(rec, 6);
			BitConverter.GetBytes((short)strLen).CopyTo(rec, 10);
			rec[13] = (byte)(pop ? 1 : 0);
			return rec;
		}

		/// <summary>A .udt segment: a version 101 header (compressed table design, rows, creator, modify name "Log" unless told) and its data chunks.</summary>
		internal static byte[] UdtSegment(uint uniqueNum, short rows, string names, byte[][] cols, byte[] data, string modifyName = "Log")
		{
			List<byte> design = new List<byte>();
			// The design starts with its fixed size, 6 bytes plus 26 per column. The column count,
			// a 1 and the row count follow, then the column records and the null-separated table,
			// column and description names.
			design.AddRange(BitConverter.GetBytes((short)(6 + 26 * cols.Length)));
			design.AddRange(BitConverter.GetBytes((short)cols.Length));
			design.AddRange(BitConverter.GetBytes((short)1));
			design.AddRange(BitConverter.GetBytes(rows));
			design.AddRange(cols.SelectMany(c => c));
			design.AddRange(Encoding.ASCII.GetBytes(names));
			// The design goes into the header compressed, with its packed length written before it
			// as an Int16.
			byte[] packed = XceedCompressedStreamEx.Compress(design.ToArray());

			// The first byte holds 101, the version, and the unique number follows at offset 4;
			// the third segment in Udt reuses 5 and its row joins the Motors table.
			List<byte> header = new List<byte> { 101, 0, 0, 0 };
			header.AddRange(BitConverter.GetBytes(uniqueNum));
			header.AddRange(new byte[4]);
			header.AddRange(BitConverter.GetBytes((short)packed.Length));
			header.AddRange(packed);
			header.AddRange(BitConverter.GetBytes(77));		//design CRC
			header.AddRange(new byte[2]);
			header.AddRange(BitConverter.GetBytes(rows));
			header.AddRange(new byte[18]);						//key pattern and mask
			// "T1" and "PLC" each carry an Int16 length prefix. The modify name has none and runs
			// into the zero padding, so an empty name leaves only zeros after the creator.
			header.AddRange(BitConverter.GetBytes((short)2));
			header.AddRange(Encoding.ASCII.GetBytes("T1"));
			header.AddRange(BitConverter.GetBytes((short)3));
			header.AddRange(Encoding.ASCII.GetBytes("PLC"));	//creator
			header.AddRange(Encoding.ASCII.GetBytes(modifyName));	//modify name

			// The header fills the first 508-byte block, and the data starts at the next block,
			// rounded up to whole blocks. Two 19-byte Motors rows make 38 bytes, and (38 + 507) /
			// 508 = 1 block, so the segment is 1016 bytes. CopyTo throws if the header exceeds 508
			// bytes.
			byte[] segment = new byte[508 * (1 + (data.Length + 507) / 508)];
			header.CopyTo(segment);
			data.CopyTo(segment, 508);
			return segment;
		}

		/// <summary>A Float as the controller stores it: its two 16-bit words swapped.</summary>
		private static byte[] Swapped(float value)
		{
			byte[] b = BitConverter.GetBytes(value);
			// Swaps the two words while each keeps its little-endian bytes, so 1.5f, whose bytes
			// are 00 00 C0 3F, becomes C0 3F 00 00.
			return new[] { b[2], b[3], b[0], b[1] };
		}

		/// <summary>Motors rows: Speed (Int16), On (2 Booleans), Label (String 4), Delay (Timer: 2 bytes, UInt32, 6 bytes).</summary>
		internal static byte[] MotorsRows(params object[][] rows)
		{
			MemoryStream data = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(data);
			foreach (object[] row in rows)
			{
				writer.Write((short)row[0]);
				// The two On Booleans share this byte, with bit 0 for the first field: 1 gives
				// true,false; 2 gives false,true; 3 gives true,true.
				writer.Write((byte)row[1]);
				// Label is padded with zeros to its string length of 4 and not null-terminated, so
				// "wxyz" fills it exactly.
				writer.Write(Encoding.ASCII.GetBytes(((string)row[2]).PadRight(4, '\0')));
				writer.Write((short)0);
				writer.Write((uint)row[3]);
				writer.Write(new byte[6]);
			}
			return data.ToArray();
		}

		private static byte[] Udt(bool appended)
		{
			// Hidden is a PartOfProject Int16 column, yet MotorsRows writes no bytes for it, and
			// the opened table lists no Hidden column.
			byte[][] motors = { ColDesign(FieldType.Int16, 1), ColDesign(FieldType.Int16, 1, pop: true), ColDesign(FieldType.Boolean, 2), ColDesign(FieldType.String, 1, 4), ColDesign(FieldType.Timer, 1) };
			const string motorNames = "Motors\0Speed\0rpm\0Hidden\0h\0On\0fwd\0rev\0Label\0txt\0Delay\0t";
			// Each Tanks row is a swapped Float and then a UInt32: 1.5 and 4000000000, then -1 and
			// 12.
			byte[] tanks = Swapped(1.5f).Concat(BitConverter.GetBytes(4000000000u)).Concat(Swapped(-1f)).Concat(BitConverter.GetBytes(12u)).ToArray();
			IEnumerable<byte> file = UdtSegment(5, 2, motorNames, motors, MotorsRows(new object[] { (short)-300, (byte)1, "ab", 366101u }, new object[] { (short)1200, (byte)2, "wxyz", 0u }))
				.Concat(UdtSegment(6, 2, "Tanks\0Gain\0x\0Total\0l", new[] { ColDesign(FieldType.Float, 1), ColDesign(FieldType.UInt32, 1) }, tanks));
			// The extra segment repeats unique number 5 and the Motors design, so on opening its
			// row 7 appears as Motors row 3.
			if (appended)
				file = file.Concat(UdtSegment(5, 1, motorNames, motors, MotorsRows(new object[] { (short)7, (byte)3, "c", 100u })));
			return file.ToArray();
		}
		#endregion

		private static object[] Values(Table table)
		{
			// Flattens a table to its field values, cell by cell in row order, so whole tables
			// compare as one array.
			return table.Cells.SelectMany(c => c.Fields).Select(f => f.Value).ToArray();
		}

		private static void AssertSameTables(DataTables expected, DataTables actual)
		{
			// Names are compared first, so a missing or reordered table fails before the lookup by
			// name below.
			Assert.Equal(expected.Tables.Select(t => t.Name), actual.Tables.Select(t => t.Name));
			foreach (Table table in expected.Tables)
				Assert.Equal(Values(table), Values(actual.Tables[table.Name]));
		}

		[Fact]
		public void XmlTablesSavedAsFdtReopenWithTheirValues()
		{
			DataTables source = new DataTables(MakeXml(), FileType.XML);
			Table recipes = source.Tables["Recipes"];
			// Int16 and UInt32 values come back as long, Float as float and the Timer as uint, so
			// the expected array mixes those types.
			Assert.Equal(new object[] { true, false, true, -42L, 3000000000L, 2.5f, "Mix", 366101u }, recipes.Rows[0].Cells.SelectMany(c => c.Fields).Select(f => f.Value));
			Assert.Equal(new[] { "In", "Out", "Drain" }, recipes.Cells[0, 0].Fields.Select(f => f.Description));

			string fdt = Path.Combine(m_Dir, "tables.fdt");
			source.Save(fdt, FileType.FDT);
			DataTables reopened = new DataTables(fdt, FileType.FDT);

			AssertSameTables(source, reopened);
			// The PartOfProject cells of Limits, taken row by row, keep their values through the
			// .fdt round trip.
			Assert.Equal(new object[] { 3L, 99999L, "abc", -7L, 5L, "xyz" }, reopened.Tables["Limits"].Cells.Where(c => c.PartOfProject).Select(c => c.Fields[0].Value));
		}

		[Fact]
		public void FdtTablesSavedAsXmlReopenWithTheirValues()
		{
			string fdt = Path.Combine(m_Dir, "tables.fdt"), xml = Path.Combine(m_Dir, "saved.xml");
			new DataTables(MakeXml(), FileType.XML).Save(fdt, FileType.FDT);
			DataTables source = new DataTables(fdt, FileType.FDT);

			source.Save(xml, FileType.XML);

			AssertSameTables(source, new DataTables(xml, FileType.XML));
		}

		[Fact]
		public void UdtWithSeveralTablesAndAnAppendedSegmentOpensReadOnly()
		{
			string path = Path.Combine(m_Dir, "log.udt");
			WriteSdFile(path, Udt(true));

			DataTables log = new DataTables(path, FileType.UDT);

			// A .udt log opens read-only, and each table is named from the modify name "Log" and
			// its table name.
			Assert.True(log.IsReadOnly);
			Assert.Equal(new[] { "Log - Motors", "Log - Tanks" }, log.Tables.Select(t => t.Name));
			Table motors = log.Tables["Log - Motors"];
			Assert.Equal(new[] { "Speed", "On", "Label", "Delay" }, motors.Columns.Select(c => c.Name));	//the PartOfProject column is dropped
			// The last three values, 7 with On true,true, "c" and 100, come from the appended
			// segment.
			Assert.Equal(new object[] { -300L, true, false, "ab", 366101u, 1200L, false, true, "wxyz", 0u, 7L, true, true, "c", 100u }, Values(motors));
			Assert.Equal(new object[] { 366101u, 0u, 100u }, motors.Columns["Delay"].Cells.Select(c => c.Fields[0].Value));
			// Swapped Floats read back in normal order; this UInt32 column reads back as long,
			// while the Timer above stays uint.
			Assert.Equal(new object[] { 1.5f, 4000000000L, -1f, 12L }, Values(log.Tables["Log - Tanks"]));
			string reason;
			// A cell in the read-only log rejects even a value in range.
			Assert.False(motors.Cells[0, 0].Fields[0].IsValidValue(5, out reason));
			Assert.Throws<DataTablesExceptions>(() => log.Save(Path.Combine(m_Dir, "log.fdt"), FileType.FDT));
		}

		/// <summary>A header whose block is zeros after the creator, with no modify name, still opens, in 009 and in 008.</summary>
		[Fact]
		public void UdtWithoutAModifyNameOpens()
		{
			string path = Path.Combine(m_Dir, "log.udt");
			// An empty modify name leaves no bytes after "PLC" in the header block.
			WriteSdFile(path, UdtSegment(6, 1, "Tanks\0Gain\0x", new[] { ColDesign(FieldType.Float, 1) }, Swapped(1.5f), ""));

			Assert.Equal(new object[] { 1.5f }, Values(new DataTables(path, FileType.UDT).Tables.Single()));
			// UdtHandler in SelneNex reads the same file separately and finds the one row.
			using (SelneNex.TablesHandler handler = SelneNex.UdtHandler.GetDataTables(path, new SelneNex.ProgressViewModel()))
				Assert.Equal(1, handler.Tables.Single().RowsCount);
		}

		[Fact]
		public void UdtSavedAsUdtReopensWithItsTables()
		{
			string path = Path.Combine(m_Dir, "log.udt"), saved = Path.Combine(m_Dir, "saved.udt");
			WriteSdFile(path, Udt(false));
			DataTables log = new DataTables(path, FileType.UDT);

			log.Save(saved, FileType.UDT);

			AssertSameTables(log, new DataTables(saved, FileType.UDT));
		}

		[Fact]
		public void CellsPackToTheControllerLayout()
		{
			DataTables tables = new DataTables(MakeXml(), FileType.XML);
			// Packs row 0 of Recipes, columns 0 to 5. The Valves fields true,false,true become the
			// single byte 0x05 (bits 0 and 2). Int16 and UInt32 go in little-endian order and the
			// Float is word-swapped. Label is padded with zeros to its length of 6, and Delay
			// takes the 12-byte timer layout with the value after 2 zero bytes.
			byte[] row = tables.Tables["Recipes"].GetBinaryDataFromCells(0, 0, 0, 5, false, false);

			byte[] expected = new byte[] { 0x05 }.Concat(BitConverter.GetBytes((short)-42)).Concat(BitConverter.GetBytes(3000000000u))
				.Concat(Swapped(2.5f)).Concat(Encoding.ASCII.GetBytes("Mix\0\0\0"))
				.Concat(new byte[2]).Concat(BitConverter.GetBytes(366101u)).Concat(new byte[6]).ToArray();
			Assert.Equal(expected, row);
			//PartOfProject cells only, from the second column on: Preset, Set, Note of row 1
			byte[] pop = tables.Tables["Limits"].GetBinaryDataFromCells(1, 1, 1, 5, true, false);
			// Note's length of 102 holds "xyz" and 99 zero bytes.
			Assert.Equal(BitConverter.GetBytes((short)-7).Concat(BitConverter.GetBytes(5u)).Concat(Encoding.ASCII.GetBytes("xyz")).Concat(new byte[99]), pop);
		}

		[Fact]
		public void FieldValuesAreValidatedAgainstTheirColumn()
		{
			DataTables tables = new DataTables(MakeXml(), FileType.XML);
			Table recipes = tables.Tables["Recipes"], limits = tables.Tables["Limits"];
			Field speed = recipes.Cells[1, 1].Fields[0];
			string reason;

			// A numeric string is parsed and stored as long; -100 is the column's Min, so it is
			// accepted and the cell is marked changed.
			speed.Value = "-100";
			Assert.Equal(-100L, speed.Value);
			Assert.True(recipes.Cells[1, 1].ValueChanged);
			Assert.Equal(DataTablesExceptions.DataTablesException.NumIsOutOfMinMaxRange, Assert.Throws<DataTablesExceptions>(() => speed.Value = 1001).ErrorCode);
			Assert.Equal(DataTablesExceptions.DataTablesException.ValueTypeMisMatch, Assert.Throws<DataTablesExceptions>(() => speed.Value = "fast").ErrorCode);
			// Rejected sets leave the earlier -100 in place.
			Assert.Equal(-100L, speed.Value);
			// "Rinse!!" has 7 characters against a StringLength of 6, while row 1's "Rinse!" fits
			// exactly.
			Assert.Equal(DataTablesExceptions.DataTablesException.StringIsTooLong, Assert.Throws<DataTablesExceptions>(() => recipes.Cells[0, 4].Fields[0].Value = "Rinse!!").ErrorCode);
			Assert.False(limits.Cells[0, 2].Fields[0].IsValidValue(20, out reason));	//read-only column
			Assert.NotEmpty(reason);
			Assert.False(limits.Cells[0, 1].Fields[0].IsValidValue(1, out reason));		//PartOfProject column
			Assert.True(recipes.Cells[0, 5].Fields[0].IsValidValue("4294967295", out reason));
			// A valid value leaves reason as the empty string.
			Assert.Equal("", reason);
			// Code's range is 10 to 200, so its default is its Min and not 0.
			Assert.Equal(10L, limits.Cells[0, 2].Fields[0].DefaultValue);				//Min above zero
		}

		[Fact]
		public void TimerValuesConvertToAndFromText()
		{
			// 366101 is 1 hour (360000), 1 minute (6000), 1 second (100) and 1 hundredth, which
			// matches "01:01:01.01" and the array {1, 1, 1, 1}.
			Assert.Equal("01:01:01.01", FormatsConverter.TimerValueToString(366101));
			// 40000000 lies past 35999999, the largest value that hh:mm:ss.ff can show, and prints
			// as 99:59:59.99.
			Assert.Equal("99:59:59.99", FormatsConverter.TimerValueToString(40000000));
			// Spaces around the text are ignored.
			Assert.Equal(366101u, FormatsConverter.TimerValueFromString(" 01:01:01.01 "));
			Assert.Equal(new uint[] { 1, 1, 1, 1 }, FormatsConverter.TimerValueToArray(366101));
			Assert.Equal(366101u, FormatsConverter.TimerValueFromArray(new uint[] { 1, 1, 1, 1 }));
			Assert.Equal(DataTablesExceptions.DataTablesException.WrongStringFormat, Assert.Throws<DataTablesExceptions>(() => FormatsConverter.TimerValueFromString("1:01")).ErrorCode);
		}

		[Fact]
		public void CellBlocksAreWrittenToAndReadFromThePlc()
		{
			string fdt = Path.Combine(m_Dir, "tables.fdt");
			new DataTables(MakeXml(), FileType.XML).Save(fdt, FileType.FDT);
			//the controller holds the .fdt topic block in its retentive memory, behind a 16-byte header giving the total size
			byte[] file = ReadSdFile(fdt);
			// The int at offset 4 of the .fdt data is the topic size; the controller copy takes
			// the 16-byte header plus that many bytes.
			int topicSize = BitConverter.ToInt32(file, 4);
			PLC plc = new PLC { RetentiveMemory = file.Take(16 + topicSize).ToArray() };
			BitConverter.GetBytes(16 + topicSize).CopyTo(plc.RetentiveMemory, 4);

			DataTables live = new DataTables(fdt, FileType.FDT, plc);
			Table recipes = live.Tables["Recipes"];
			// A full Write puts every cell of Recipes into the controller's data memory before the
			// block test.
			recipes.Write();
			object[] block = { 500L, 9L, 1.25f, -5L, 10L, -2f };
			for (int i = 0; i < 6; i++)
				recipes.Cells[1 + i / 3, 1 + i % 3].Fields[0].Value = block[i];
			recipes.Write(1, 1, 2, 3);
			bool isPartOfProject;
			// GetCellAddress gives the byte offset of row 2, Speed, in DataTablesMemory, where the
			// Int16 -5 now sits.
			Assert.Equal(-5, BitConverter.ToInt16(plc.DataTablesMemory, recipes.GetCellAddress(2, 1, out isPartOfProject)));
			for (int i = 0; i < 6; i++)
				recipes.Cells[1 + i / 3, 1 + i % 3].Fields[0].Value = 0;
			recipes.Read(1, 1, 2, 3);
			Assert.Equal(block, Enumerable.Range(0, 6).Select(i => recipes.Cells[1 + i / 3, 1 + i % 3].Fields[0].Value));

			DataTables fromPlc = new DataTables(plc, DataTablesReadOptions.StructureOnly);
			fromPlc.Tables["Limits"].Read(1, 1, 1, 4);
			// Reading columns 1 to 4 of row 1 returns Preset -7 and Set 5 from the saved project.
			// Code and Level were never written to the controller for Limits and read 0.
			Assert.Equal(new object[] { -7L, 0L, 0L, 5L }, fromPlc.Tables["Limits"].Rows[1].Cells.Skip(1).Take(4).Select(c => c.Fields[0].Value));
			fromPlc.Tables["Limits"].Read(1, 1, 1, 5);
			Assert.Equal("xyz", fromPlc.Tables["Limits"].Cells[1, 5].Fields[0].Value);
			// StructureAndValues loads values as well, and they match what Write put into the
			// controller.
			Assert.Equal(Values(recipes), Values(new DataTables(plc, DataTablesReadOptions.StructureAndValues).Tables["Recipes"]));
			// Update writes the changed cells of its range only.
			recipes.Cells[1, 1].Fields[0].Value = 600L;
			recipes.Cells[2, 1].Fields[0].Value = 700L;
			// Only row 1 is updated: its changed Speed of 600 is written and its flag cleared. Row
			// 2's 700 stays unwritten, leaving -5 in memory and the flag set.
			recipes.Update(1, 1, 1, 3);
			Assert.Equal(-5, BitConverter.ToInt16(plc.DataTablesMemory, recipes.GetCellAddress(2, 1, out isPartOfProject)));
			Assert.True(recipes.Cells[2, 1].ValueChanged);
			Assert.False(recipes.Cells[1, 1].ValueChanged);
		}
	}
}
