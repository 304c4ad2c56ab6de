/*
 * Writes a small .udt file to the temp folder once and checks that UdtHandler splits it into named
 * tables and 1000-row pages, reports progress, fills page DataTables with the values
 * Evteria.DataTables' reader gets from the same file, and refuses damaged copies. MakeUdt joins
 * the header and row blocks that Segment builds from AlarmRow and RecipeRow bytes, then puts a
 * checksum before each 508-byte block. Segments with the same name and unique number are expected
 * to merge into one table, while another unique number gives a separate table with a numeric
 * suffix. Shown turns the reference reader's field values into the strings the pages hold.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Evteria.DataTables;
using SelneNex;
using Xceed.Compression.Formats;
using Xunit;
using Table = SelneNex.Table;

namespace Tests
{
	public class SelneNexTests
	{
		// Log1 - Alarms: 1200 rows (two pages), 5 more rows in a later segment of the same table;
		// Log1 - Recipes: 3 rows, and again under another unique number (Recipes-0).
		static readonly string Udt = MakeUdt();

		[Fact]
		public void UdtIsIndexedIntoTablesAndPagesWithProgress()
		{
			ProgressViewModel progress = new ProgressViewModel();
			List<int> seen = new List<int>();
			progress.PropertyChanged += (s, e) => seen.Add(progress.Progress);
			using (TablesHandler handler = UdtHandler.GetDataTables(Udt, progress))
			{
				Assert.Equal(new[] { "Log1 - Alarms", "Log1 - Recipes", "Log1 - Recipes-0" }, handler.Tables.Select(t => t.Name));
				Table alarms = handler.Tables[0];
				Assert.Equal(1205, alarms.RowsCount);
				Assert.Equal(new[] { 0, 1 }, alarms.Pages.Select(p => p.Index));
				// The summed OffsetLenghDictionary lengths are 1000 and 205 rows of 31 bytes, the
				// size AlarmRow produces, so a page holds at most 1000 rows and the second page
				// includes the 5 rows from the later segment.
				Assert.Equal(new[] { 1000 * 31, 205 * 31 }, alarms.Pages.Select(p => p.OffsetLenghDictionary.Values.Sum()));
				Assert.Equal(0, seen.First());
				Assert.Equal(100, seen.Last());
				// Equal to its sorted copy only if the reported values never go down.
				Assert.Equal(seen.OrderBy(v => v), seen);
			}
		}

		[Fact]
		public void PagesFillDataTablesWithWhat009ReadsFromTheFile()
		{
			DataTables expected = new DataTables(Udt, FileType.UDT);
			using (TablesHandler handler = UdtHandler.GetDataTables(Udt, new ProgressViewModel()))
				foreach (Table table in handler.Tables)
				{
					// The reference table is found by the same name, so the names UdtHandler gives
					// must match the reference reader's table keys.
					Evteria.DataTables.Table other = expected.Tables[table.Name];
					// Counted across pages, so the "#" column must go on numbering on the next
					// page instead of restarting at 0.
					int row = 0;
					foreach (DataPage page in table.Pages)
						foreach (DataRow dr in page.GetDataTable().Rows)
						{
							Assert.Equal(row.ToString(), dr["#"]);
							for (int c = 0; c < other.Columns.Count(); c++)
								Assert.Equal(other.Cells[row, c].Fields.Select(f => Shown(f.Value, other.Columns[c].Type)), dr[c + 1] as string[] ?? new[] { (string)dr[c + 1] });
							row++;
						}
					Assert.Equal(other.Rows.Count(), row);
				}
			using (TablesHandler handler = UdtHandler.GetDataTables(Udt, new ProgressViewModel()))
				Assert.Equal("Level (Int16, R)", handler.Tables[0].Pages[0].GetDataTable().Columns[1].ColumnName);
		}

		[Fact]
		public void DamagedUdtIsRefused()
		{
			string path = Path.GetTempFileName();
			byte[] bytes = File.ReadAllBytes(Udt);
			// Offset 600 is in the data of the second 512-byte block, the first Alarms row block,
			// so incrementing it changes that block's word sum and its stored checksum no longer
			// matches.
			bytes[600]++;
			File.WriteAllBytes(path, bytes);
			Assert.Throws<ApplicationException>(() => UdtHandler.GetDataTables(path, new ProgressViewModel()));
			// 1000 bytes stop partway through the second block, so the Alarms segment holds far
			// fewer rows than its header declares.
			File.WriteAllBytes(path, bytes.Take(1000).ToArray());
			Assert.Throws<ApplicationException>(() => UdtHandler.GetDataTables(path, new ProgressViewModel()));
			File.Delete(path);
		}

		/// <summary>
		/// Booleans are expected as "1" or "0" and Timer values as FormatsConverter's text; other
		/// values use ToString.
		/// </summary>
		static string Shown(object value, FieldType type)
		{
			if (value is bool)
				return (bool)value ? "1" : "0";
			return type == FieldType.Timer ? FormatsConverter.TimerValueToString((uint)value) : value.ToString();
		}

		// A .udt as 008's UdtHandler and 009's reader read it: 512-byte blocks of an int32 checksum (the sum
		// of the 254 Int16 words, & 0xFFFFFF) and 508 data bytes; a table segment is one header block
		// (version 101, compressed table design, rows count, modify name) and then its packed rows.
		static string MakeUdt()
		{
			// Each tuple is (type, field count, size, read-only, name), in the order of Segment's
			// column parameter.
			var alarms = new[] { (FieldType.Int16, 1, 2, true, "Level"), (FieldType.Boolean, 3, 1, false, "Flags"),
				(FieldType.Float, 1, 4, false, "Temp"), (FieldType.Timer, 1, 12, false, "Time"),
				(FieldType.String, 1, 8, false, "Note"), (FieldType.UInt32, 1, 4, false, "Count") };
			var recipes = new[] { (FieldType.Byte, 2, 2, false, "Step"), (FieldType.Int32, 1, 4, false, "Target") };
			List<byte[]> blocks = new List<byte[]>();
			// The second Alarms segment comes after Recipes, so the handler has to join
			// non-adjacent segments of one table.
			Segment(blocks, "Alarms", 1, alarms, Enumerable.Range(0, 1200).Select(AlarmRow));
			Segment(blocks, "Recipes", 1, recipes, Enumerable.Range(0, 3).Select(RecipeRow));
			Segment(blocks, "Alarms", 1, alarms, Enumerable.Range(1200, 5).Select(AlarmRow));
			Segment(blocks, "Recipes", 2, recipes, Enumerable.Range(3, 3).Select(RecipeRow));
			string path = Path.Combine(Path.GetTempPath(), "SelneNexTests.udt");
			// Int16 words are signed, so the sum can be negative; the mask keeps its low 24 bits,
			// so a sum of -1 is stored as 0x00FFFFFF.
			File.WriteAllBytes(path, blocks.SelectMany(b => BitConverter.GetBytes(Enumerable.Range(0, 254).Sum(i => BitConverter.ToInt16(b, 2 * i)) & 0xFFFFFF).Concat(b)).ToArray());
			return path;
		}

		/// <summary>
		/// Row r becomes 31 bytes: Int16 r-600 (r=0 gives -600), a flag byte, float r*0.5 with its
		/// two 16-bit halves swapped, two zero bytes, uint r*101, six zero bytes, the zero-padded
		/// ASCII "N"+r in 8 bytes and uint r*100000.
		/// </summary>
		static byte[] AlarmRow(int r)
		{
			byte[] f = BitConverter.GetBytes(r * 0.5f);
			byte[] s = new byte[8];
			Encoding.ASCII.GetBytes("N" + r).CopyTo(s, 0);
			// The flag byte takes bit 0 from r%2, bit 1 from (r/2)%2 and bit 2 set: r=3 gives
			// 1|2|4 = 7, and r=4 gives 4.
			return BitConverter.GetBytes((short)(r - 600)).Concat(new[] { (byte)(r % 2 | r / 2 % 2 << 1 | 4), f[2], f[3], f[0], f[1], (byte)0, (byte)0 })
				.Concat(BitConverter.GetBytes((uint)r * 101)).Concat(new byte[6]).Concat(s).Concat(BitConverter.GetBytes((uint)r * 100000u)).ToArray();
		}

		/// <summary>
		/// Six bytes per row: r, r+10, then Int32 r*-70000 (r=2 gives -140000).
		/// </summary>
		static byte[] RecipeRow(int r)
		{
			return new[] { (byte)r, (byte)(r + 10) }.Concat(BitConverter.GetBytes(r * -70000)).ToArray();
		}

		/// <summary>
		/// Appends one header block and then the row blocks of a segment. rows is enumerated twice
		/// and must not be empty, because the row size comes from its first element.
		/// </summary>
		static void Segment(List<byte[]> blocks, string name, uint unique, (FieldType type, int fields, int size, bool readOnly, string name)[] cols, IEnumerable<byte[]> rows)
		{
			byte[] data = rows.SelectMany(r => r).ToArray();
			MemoryStream design = new MemoryStream();
			BinaryWriter w = new BinaryWriter(design);
			// Fixed-part length: 6 plus 26 bytes for each column record (six ushorts, six flag
			// bytes, two ints), e.g. 6 + 26*6 = 162 for Alarms.
			w.Write((ushort)(6 + 26 * cols.Length));
			w.Write((ushort)cols.Length);
			w.Write((ushort)7);
			w.Write((ushort)0);	//rows are taken from the header, so a table's segments share one design CRC
			foreach (var col in cols)
			{
				w.Write((ushort)0);
				w.Write((ushort)col.type);
				w.Write((ushort)col.size);
				w.Write((ushort)col.fields);
				w.Write((ushort)0);
				w.Write((ushort)(col.type == FieldType.String ? col.size : 0));
				w.Write(new byte[] { (byte)(col.readOnly ? 1 : 0), 0, 1, 0, 0, 0 });
				w.Write(0);
				w.Write(1000000);
			}
			// The records are followed by null-terminated names: the table name, then each column
			// name followed by one "d" per field.
			w.Write(Encoding.ASCII.GetBytes(name + "\0" + string.Concat(cols.Select(c => c.name + "\0" + string.Concat(Enumerable.Repeat("d\0", c.fields))))));
			byte[] packed = XceedCompressedStreamEx.Compress(design.ToArray());
			byte[] header = new byte[508];
			header[0] = 101;
			BitConverter.GetBytes(unique).CopyTo(header, 4);
			BitConverter.GetBytes((short)packed.Length).CopyTo(header, 12);
			packed.CopyTo(header, 14);
			int p = 14 + packed.Length;
			// The CRC covers the uncompressed design, not the packed bytes.
			BitConverter.GetBytes(ChecksumStream.CalculateCrc32(design.ToArray(), 0, (int)design.Length, 0)).CopyTo(header, p);
			// Rows count as a short, e.g. 37200 / 31 = 1200 for the first Alarms segment.
			BitConverter.GetBytes((short)(data.Length / rows.First().Length)).CopyTo(header, p + 6);
			Encoding.ASCII.GetBytes("Log1").CopyTo(header, p + 38);	//after key, flags, 8 reserved and an empty creator
			blocks.Add(header);
			// Rows are cut into 508-byte blocks with no regard to row edges, so a row can span two
			// blocks; 1200 Alarms rows make 74 blocks, the last one zero-padded.
			for (int i = 0; i < data.Length; i += 508)
			{
				byte[] block = new byte[508];
				Array.Copy(data, i, block, 0, Math.Min(508, data.Length - i));
				blocks.Add(block);
			}
		}
	}
}
