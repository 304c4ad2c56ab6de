/*
 * Exercises the LantaBex table model and the Evteria data-table helpers on tables the tests build
 * themselves. Recipes writes a data-table XML file and loads it. Design and MotorsRow assemble a
 * design block and rows in the controller's byte layout. The table tests hand those bytes to
 * LantaBex.Table and compare the decoded text, and the column-server tests write text into cells
 * and raw column bytes and read it back. The last test drives a DataGridView timer column through
 * its editor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Evteria.DataTables;
using LantaBex;
using LantaBex.Objects;
using VelmeVan;
using Xceed.Compression.Formats;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, not in parallel.
	/// </summary>
	[Collection("Forms")]
	public class LantaBexTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own folder, which
		/// Dispose deletes with all it holds.
		/// </summary>
		private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lb-" + Guid.NewGuid())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		/// <summary>Recipes: Valves (3 Booleans), Speed (Int16), Gain (Float), Label (String 6), Delay (Timer); two rows.</summary>
		internal static Evteria.DataTables.Table Recipes(string dir)
		{
			string path = Path.Combine(dir, "recipes.xml");
			// Builds one Column element. FieldsCount is the number of comma-separated
			// descriptions, so "In,Out,Drain" makes Valves a column of three Boolean fields, each
			// with its own Description.
			Func<string, string, string, int, string> col = (type, name, descs, len) => string.Format(
				"<Column FieldType='{0}' FieldsCount='{1}' Key='1' StringLength='{2}' ReadOnly='False' PartOfProject='False' FormatView='Decimal' MinValue='-1000' MaxValue='1000' Name='{3}'><FieldsDescriptions>{4}</FieldsDescriptions></Column>",
				type, descs.Split(',').Length, len, name, string.Concat(descs.Split(',').Select(d => "<Description Name='" + d + "'/>")));
			// Builds one Row element: each string is a cell and its comma-separated parts are that
			// cell's fields, so "true,false,true" fills the three Valves fields.
			Func<string[], string> row = cells => "<Row><Cells>" + string.Concat(cells.Select(c => "<Cell><Fields>" + string.Concat(c.Split(',').Select(v => "<Field Value='" + v + "'/>")) + "</Fields></Cell>")) + "</Cells></Row>";
			// Row 0 holds -42, 2.5, "Mix" and a Delay of 366101. Row 1 holds Speed 1000 (the
			// MaxValue given), "Rinse!" (exactly the six characters StringLength allows) and a
			// zero Delay.
			File.WriteAllText(path, "<DataTables><Tables><Table ColumnsCount='5' Key='3' RowsCount='2' Name='Recipes'><Columns>" +
				col("Boolean", "Valves", "In,Out,Drain", 0) + col("Int16", "Speed", "rpm", 0) + col("Float", "Gain", "x", 0) + col("String", "Label", "text", 6) + col("Timer", "Delay", "t", 0) +
				"</Columns><Rows>" + row(new[] { "true,false,true", "-42", "2.5", "Mix", "366101" }) + row(new[] { "false,true,false", "1000", "-0.75", "Rinse!", "0" }) +
				"</Rows></Table></Tables></DataTables>");
			return new DataTables(path, FileType.XML).Tables["Recipes"];
		}

		/// <summary>A design block as the controller's SD header holds it (decompressed): sizes, 26 bytes a column, then the names.</summary>
		internal static byte[] Design(string names, params object[][] cols)
		{
			List<byte> design = new List<byte>();
			// The header is four shorts: 6 plus 26 for each column, the column count, then 4 and 2
			// as they stand. With the five Motors columns the first short is 136.
			design.AddRange(BitConverter.GetBytes((short)(6 + 26 * cols.Length)));
			design.AddRange(BitConverter.GetBytes((short)cols.Length));
			design.AddRange(BitConverter.GetBytes((short)4));
			design.AddRange(BitConverter.GetBytes((short)2));
			foreach (object[] c in cols)
			{
				// Each column record is 26 bytes, zero except for the field type at offset 2, the
				// fields count at 6, the string length at 10 (0 when the column array gives none)
				// and byte 13, which is 1 when the column array has a fourth item.
				byte[] rec = new byte[26];
				BitConverter.GetBytes((short)(FieldType)c[0]).CopyTo(rec, 2);
				BitConverter.GetBytes((short)(int)c[1]).CopyTo(rec, 6);
				BitConverter.GetBytes((short)(c.Length > 2 ? (int)c[2] : 0)).CopyTo(rec, 10);
				rec[13] = (byte)(c.Length > 3 ? 1 : 0);
				design.AddRange(rec);
			}
			// The names follow as one ASCII string: the table name, then each column's name and
			// its field descriptions, separated by NUL characters.
			design.AddRange(Encoding.ASCII.GetBytes(names));
			return design.ToArray();
		}

		/// <summary>Motors: Speed (Int16), Hidden (part of project), On (2 Booleans), Label (String 4), Delay (Timer).</summary>
		internal static byte[] MotorsDesign()
		{
			// Hidden carries the fourth item, so byte 13 of its record is 1; the decoding test
			// expects only Speed, On, Label and Delay back.
			return Design("Motors\0Speed\0rpm\0Hidden\0h\0On\0fwd\0rev\0Label\0txt\0Delay\0t",
				new object[] { FieldType.Int16, 1 }, new object[] { FieldType.Int16, 1, 0, true }, new object[] { FieldType.Boolean, 2 },
				new object[] { FieldType.String, 1, 4 }, new object[] { FieldType.Timer, 1 });
		}

		/// <summary>A Motors row in the controller's layout.</summary>
		internal static byte[] MotorsRow(short speed, byte on, string label, uint delay)
		{
			// Each row is 19 bytes: 2 for speed, 1 holding both On Booleans, 4 for the label
			// padded with NULs, 2 zero bytes, 4 for delay and 6 zero bytes. Hidden gets no bytes,
			// and 19 is the RowSizeInBytes the decoding test asserts.
			return BitConverter.GetBytes(speed).Concat(new[] { on }).Concat(Encoding.ASCII.GetBytes(label.PadRight(4, '\0')))
				.Concat(new byte[2]).Concat(BitConverter.GetBytes(delay)).Concat(new byte[6]).ToArray();
		}

		[Fact]
		public void TableFromADataTableDecodesTheRowsItsCellsPackTo()
		{
			Evteria.DataTables.Table recipes = Recipes(m_Dir);
			LantaBex.Table table = new LantaBex.Table(recipes);
			// Packs every cell of both rows, from row and column 0 to the last, into controller
			// bytes and hands them to the table built from the same columns.
			table.Data = recipes.GetBinaryDataFromCells(0, 0, recipes.Rows.Count() - 1, recipes.Columns.Count() - 1, false, true);

			// Descriptions[0] is the column name and the rest are the field descriptions, as the
			// next assertion shows for the three Valves fields.
			Assert.Equal(new[] { "Valves", "Speed", "Gain", "Label", "Delay" }, table.Fields.Select(f => f.Descriptions[0]));
			Assert.Equal(new[] { "In", "Out", "Drain" }, table.Fields[0].Descriptions.Skip(1));
			Assert.Equal(table.NumberOfRows * table.RowSizeInBytes, table.Data.Length);
			// With the second argument true, the row index leads the array. With the third false,
			// the three Valves Booleans come as one "0; 1; 0" string. The zero Delay reads
			// 00:00:00.00.
			Assert.Equal(new[] { "1", "0; 1; 0", "1000", "-0.75", "Rinse!", "00:00:00.00" }, table.RowValuesToStringArray(1, true, false));
			// With the third argument true, each Boolean gets its own entry, and no index leads.
			// 366101 counts hundredths of a second (360000 + 6000 + 100 + 1), which reads as
			// 01:01:01.01.
			Assert.Equal(new[] { "1", "0", "1", "-42", "2.5", "Mix", "01:01:01.01" }, table.RowValuesToStringArray(0, false, true));
			// Row 2 is past the two rows, so the call gives null.
			Assert.Null(table.RowValuesToStringArray(2, false, false));
		}

		[Fact]
		public void TableFromADesignBlockTakesItsColumnsAndDecodesRows()
		{
			byte[] design = null;
			// A stream compressed with the Xceed helper decompresses to the design, while three
			// loose bytes are refused with false.
			Assert.True(clsByteArrSrv.DecompressZipSafe(XceedCompressedStreamEx.Compress(MotorsDesign()), ref design));
			Assert.False(clsByteArrSrv.DecompressZipSafe(new byte[] { 1, 2, 3 }, ref design));
			LantaBex.Table table = new LantaBex.Table();
			// The table starts empty and takes its name, columns and row size from the design
			// block alone.
			Assert.True(table.RestoreFromBinDesign(design));
			// Two rows of 19 bytes give 38 bytes, so NumberOfRows is 38 / 19 = 2.
			table.Data = MotorsRow(-300, 1, "ab", 366101).Concat(MotorsRow(1200, 2, "wxyz", 0)).ToArray();

			Assert.Equal("Motors", table.Name);
			Assert.Equal(2, table.NumberOfRows);
			Assert.Equal(new[] { "Speed", "On", "Label", "Delay" }, table.Fields.Select(f => f.Descriptions[0]));
			// Int16 columns report their type as "Short".
			Assert.Equal(new[] { "Short", "Boolean", "String", "Timer" }, table.Fields.Select(f => f.TypeAsString));
			Assert.Equal("Boolean, 2", table.Fields[1].PropsAsShortString);
			Assert.Equal(19, table.RowSizeInBytes);
			// An On byte of 2 sets only the second Boolean, so the pair reads "0; 1"; "wxyz" fills
			// all four label bytes with no NUL left.
			Assert.Equal(new[] { "1200", "0; 1", "wxyz", "00:00:00.00" }, table.RowValuesToStringArray(1, false, false));
			Assert.False(new LantaBex.Table().RestoreFromBinDesign(new byte[] { 40, 0, 1 }));
		}

		[Fact]
		public void TablesAreTheSameObjectWhenNumberCrcAndKeyMatch()
		{
			LantaBex.Table a = new LantaBex.Table { UniqueNumber = 5, DesignCRC = 77, KeyString = "A1", Name = "x" };
			// Equality compares UniqueNumber, DesignCRC and KeyString only: the Names differ here,
			// and the tables are still equal.
			Assert.True(a == new LantaBex.Table { UniqueNumber = 5, DesignCRC = 77, KeyString = "A1", Name = "y" });
			// A change in KeyString or in UniqueNumber alone makes the tables differ, and a table
			// is not equal to null.
			Assert.True(a != new LantaBex.Table { UniqueNumber = 5, DesignCRC = 77, KeyString = "A2" });
			Assert.True(a != new LantaBex.Table { UniqueNumber = 6, DesignCRC = 77, KeyString = "A1" });
			Assert.True(a != null);
		}

		[Fact]
		public void ColumnServerWritesTextIntoFieldsAndGivesEditLengths()
		{
			Evteria.DataTables.Table recipes = Recipes(m_Dir);
			// Writes "7" into the Speed cells from row 0 on. Row 1 then reads "7", so the smear
			// reaches past the first row.
			ColumnServer.SmearColumnData(recipes.Columns["Speed"], new List<string> { "7" }, 0, 2);
			// One list per row, starting at row 0: row 0 gets one minute, and row 1 gets one hour
			// and fifty hundredths.
			ColumnServer.SetColumnData(recipes.Columns["Delay"], new[] { new List<string> { "00:01:00.00" }, new List<string> { "01:00:00.50" } }, 0);

			Assert.Equal(new[] { "7" }, ColumnServer.CellDataToStringList(1, recipes.Columns["Speed"]));
			Assert.Equal(new[] { "00:01:00.00" }, ColumnServer.CellDataToStringList(0, recipes.Columns["Delay"]));
			Assert.Equal(new[] { "01:00:00.50" }, ColumnServer.CellDataToStringList(1, recipes.Columns["Delay"]));
			// The edit lengths equal the widest text of each type: 11 for "00:00:00.00" and 6 for
			// "-32768"; AddressOfMI gets 0.
			Assert.Equal(11, ColumnServer.EditLength(FieldType.Timer));
			Assert.Equal(6, ColumnServer.EditLength(FieldType.Int16));
			Assert.Equal(0, ColumnServer.EditLength(FieldType.AddressOfMI));
		}

		[Fact]
		public void RawColumnsTurnTextToTheControllerBytesAndBack()
		{
			// Two floats a row at four bytes each make 8 bytes a row, so the 16 bytes hold two
			// rows.
			uColumn floats = new uColumn(FieldType.Float, 2, 0) { ColumnData = new byte[16] };
			// Row 0 gets "1.5" and "-2". Row 1 gets only "x", which is not a number, and the test
			// expects both of its values to read 0.
			uColumnServer.SetColumnData(floats, new[] { new List<string> { "1.5", "-2" }, new List<string> { "x" } }, 0);
			uColumn timers = new uColumn(FieldType.Timer, 1, 0) { ColumnData = new byte[36] };
			// Smears one timer text from row 1 on. Row 0 keeps its zero bytes, while row 2 reads
			// the text with each part padded to two digits, 01:02:03.04.
			uColumnServer.SmearColumnData(timers, new List<string> { "1:2:3.4" }, 1, 2);

			// The first four bytes the column stores for 1.5, in the order the controller takes
			// them.
			Assert.Equal(new byte[] { 0xC0, 0x3F, 0, 0 }, floats.ColumnData.Take(4));
			Assert.Equal(new[] { "1.5", "-2" }, uColumnServer.CellDataToStringArray(0, floats));
			Assert.Equal(new[] { "0", "0" }, uColumnServer.CellDataToStringArray(1, floats));
			Assert.Equal(new[] { "00:00:00.00" }, uColumnServer.CellDataToStringArray(0, timers));
			Assert.Equal(new[] { "01:02:03.04" }, uColumnServer.CellDataToStringArray(2, timers));
			// For a Byte column with three fields, the format repeats "###" once for each field,
			// joined by "; ".
			Assert.Equal("###; ###; ###", uColumnServer.FormattingString(FieldType.Byte, 3));
			Assert.Equal("ML", uColumnServer.TypeAsString(FieldType.Int32));
		}

		[Fact]
		public void ClearingASelectionResetsOnlyItsCells()
		{
			Evteria.DataTables.Table recipes = Recipes(m_Dir);
			// The selection is row 1, columns 1 to 2, so Speed and Gain of row 1 are cleared while
			// row 0 keeps its values.
			recipes.ClearSelectedCells(new Selection(1, 1, 1, 2));

			// Int16 cells read back as long and Float cells as float, so the expected boxes must
			// be -42L and 2.5f for Equal to match.
			Assert.Equal(new object[] { -42L, 2.5f }, new[] { recipes.Cells[0, 1].Fields[0].Value, recipes.Cells[0, 2].Fields[0].Value });
			Assert.Equal(new object[] { 0L, 0f }, new[] { recipes.Cells[1, 1].Fields[0].Value, recipes.Cells[1, 2].Fields[0].Value });
		}

		/// <summary>The grid's BeginEdit puts in the editor the cell names, on the cell's timer text.</summary>
		[Fact]
		public void TimerColumnCellsEditAsTimerText()
		{
			DataGridView grid = new DataGridView();
			grid.Columns.Add(new DataGridTimerColumn());
			grid.Rows.Add("01:02:03.04");
			// BeginEdit needs a current cell; its true argument asks it to select all of the
			// editor's text.
			grid.CurrentCell = grid.Rows[0].Cells[0];
			Assert.True(grid.BeginEdit(true));
			IDataGridViewEditingControl editor = Assert.IsType<DataGridViewTimerEditingControl>(grid.EditingControl);

			// Before any typing, the editor shows the cell text as it is.
			Assert.Equal("01:02:03.04", editor.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting));
			((Control)editor).Text = "102030405";
			// Setting the editor's Text marks its value as changed.
			Assert.True(editor.EditingControlValueChanged);
			// The parsing text must be one that FormatsConverter reads back as a timer number,
			// 3723040 here.
			Assert.Equal(3723040u, FormatsConverter.TimerValueFromString((string)editor.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Parsing)));
		}
	}
}
