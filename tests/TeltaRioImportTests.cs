/*
 * Writes controller files in the binary layouts a card holds (checksummed 512-byte rows,
 * compressed table designs, blocks of trend samples) into a fresh temp folder. It then runs
 * SdFolderConverter over them, as an SD card or as a local folder import, and checks what lands
 * under the output folder. Card builds one file of each kind from the row builders below. Each
 * test makes a converter with Converter, calls Backup and then Convert, and reads back the .usd,
 * .xlsx, .csv and error log files. Every test runs in its own folder, which Dispose removes with
 * everything in it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BelraRex;
using ClosedXML.Excel;
using Evteria.DataTables;
using TeltaRio;
using VelmeVan;
using Xceed.Compression.Formats;
using Xunit;
using ImportType = TeltaRio.FolderImport.MainView.ImportType;

namespace Tests
{
	public class TeltaRioImportTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for each test, so each test gets its own unique folder
		/// under the temp path, and the converter's output root lives inside it too.
		/// </summary>
		private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tr-" + Guid.NewGuid())).FullName;

		public void Dispose()
		{
			// The recursive delete removes the card, the local folders and all of the test's
			// converter output.
			Directory.Delete(m_Dir, true);
		}

		#region Controller files (the layouts SdfToUsdConverter reads; .utr in the trend converter stand-in's layout)
		/// <summary>512-byte rows: the Int32 checksum of the 508 bytes that follow, then the row.</summary>
		internal static void SdFile(string path, params byte[][] rows)
		{
			// Creating the parent first lets callers name nested paths such as DT/DT1 without
			// setting them up.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (FileStream file = File.Create(path))
				foreach (byte[] r in rows)
				{
					// Each row is padded with zeros to 508 bytes, and a longer row makes CopyTo
					// throw. An empty row still writes a full row of zeros behind its checksum.
					byte[] row = new byte[508];
					r.CopyTo(row, 0);
					// The checksum covers the padded 508 bytes, not just the given ones. It goes
					// first, as 4 bytes in BitConverter's byte order, so every row is exactly 512
					// bytes.
					file.Write(BitConverter.GetBytes(clsByteArrSrv.CalcCheckSum(row)), 0, 4);
					file.Write(row, 0, 508);
				}
		}

		/// <summary>A version 101 .udt table header: compressed design, design CRC 77, user data "T1", PLC name.</summary>
		internal static byte[] UdtHeader(uint unique, byte[] design)
		{
			// The design goes in compressed, and its compressed length is written as a 16-bit
			// count just before it, so the reader can find the fields that follow.
			byte[] packed = XceedCompressedStreamEx.Compress(design);
			// unique is the only field that varies between headers; Card passes 1 and 2 to put two
			// tables of the same design in one .udt. The 16-bit length 2 comes just before the
			// user data "T1".
			return new byte[] { 101, 0, 1, 0 }.Concat(BitConverter.GetBytes(unique)).Concat(new byte[4]).Concat(BitConverter.GetBytes((short)packed.Length))
				.Concat(packed).Concat(BitConverter.GetBytes(77)).Concat(new byte[4]).Concat(BitConverter.GetBytes(9)).Concat(new byte[14])
				.Concat(BitConverter.GetBytes((short)2)).Concat(Encoding.ASCII.GetBytes("T1")).Concat(new byte[2]).Concat(Encoding.ASCII.GetBytes("PLC1")).ToArray();
		}

		/// <summary>A version 101 log row: compressed design, design CRC 77, PLC name, then the record.</summary>
		private static byte[] LogRow(byte[] record)
		{
			// Every log row carries the Motors design, so the record that follows must be laid out
			// as LantaBexTests.MotorsRow lays it.
			byte[] packed = XceedCompressedStreamEx.Compress(LantaBexTests.MotorsDesign());
			// The PLC name is padded with nulls to a fixed 21 bytes, so the record starts at a
			// fixed distance after the design CRC.
			return new byte[] { 101, 0, 2, 0 }.Concat(BitConverter.GetBytes(7u)).Concat(BitConverter.GetBytes((short)-1)).Concat(BitConverter.GetBytes((short)packed.Length))
				.Concat(packed).Concat(BitConverter.GetBytes(77)).Concat(new byte[14]).Concat(Encoding.ASCII.GetBytes("PLC1".PadRight(21, '\0'))).Concat(record).ToArray();
		}

		/// <summary>An alarms row (version 2) holding one record.</summary>
		private static byte[] AlarmRow(byte[] record)
		{
			// Unlike a log row, an alarm row carries no design: the PLC name takes a fixed 20
			// bytes and the record follows.
			return new byte[] { 0, 2, 1, 0 }.Concat(BitConverter.GetBytes(5u)).Concat(Encoding.ASCII.GetBytes("PLC1".PadRight(20, '\0'))).Concat(record).ToArray();
		}

		/// <summary>A .utr: header block (trend 3, sample time 10, two curves, one decimal on the first), then a block for each array of samples.</summary>
		private static void Utr(string path, params short[][] blocks)
		{
			// One 512-byte header block, plus one block for each sample array; bytes that are not
			// written stay zero.
			byte[] utr = new byte[512 * (blocks.Length + 1)];
			// Each pair is a byte offset into the header and the 16-bit value written there.
			foreach (int[] f in new[] { new[] { 0, 1 }, new[] { 2, 3 }, new[] { 4, 10 }, new[] { 6, 2 }, new[] { 32, 1 }, new[] { 34, 1 }, new[] { 38, 12 }, new[] { 80, 1 }, new[] { 86, 13 } })
				BitConverter.GetBytes((short)f[1]).CopyTo(utr, f[0]);
			BitConverter.GetBytes(3913056000u).CopyTo(utr, 8);	// 1 Jan 2024
			Encoding.ASCII.GetBytes("M90").CopyTo(utr, 12);
			Encoding.ASCII.GetBytes("Temp").CopyTo(utr, 48);
			Encoding.ASCII.GetBytes("Level").CopyTo(utr, 96);
			for (int b = 0; b < blocks.Length; b++)
			{
				// Each block starts with its sample count, which is half the array length because
				// the array interleaves one value for each of the two curves. The samples begin 16
				// bytes into the block. For { 215, 40, 220, 41, 218, 39 } the count is 3.
				BitConverter.GetBytes((short)(blocks[b].Length / 2)).CopyTo(utr, 512 * (b + 1));
				for (int i = 0; i < blocks[b].Length; i++)
					BitConverter.GetBytes(blocks[b][i]).CopyTo(utr, 512 * (b + 1) + 16 + 2 * i);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, utr);
		}

		/// <summary>One file of each kind, laid out as on a card: alarms, a log, a .udt with two Motors tables, a .fdt, a trend.</summary>
		private string Card(string root)
		{
			// The alarms, the log, a .udt of two tables with two rows each, the .fdt and the trend
			// make five files, the count that Backup returns for this card.
			SdFile(Path.Combine(root, "ALARMS", "alarms.ual"), AlarmRow(BelraRexTests.Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)), AlarmRow(BelraRexTests.Alarm(4, 18, "Dry", "Pump", "Low", 0x01)));
			SdFile(Path.Combine(root, "LOG", "motors.ulg"), LogRow(LantaBexTests.MotorsRow(-300, 1, "ab", 366101)), LogRow(LantaBexTests.MotorsRow(1200, 2, "wxyz", 0)));
			SdFile(Path.Combine(root, "DT", "DT1", "tables.udt"), UdtHeader(1, LantaBexTests.MotorsDesign()), LantaBexTests.MotorsRow(5, 1, "a", 0).Concat(LantaBexTests.MotorsRow(6, 2, "b", 0)).ToArray(),
				UdtHeader(2, LantaBexTests.MotorsDesign()), LantaBexTests.MotorsRow(7, 3, "c", 100).Concat(LantaBexTests.MotorsRow(8, 0, "d", 0)).ToArray());
			// The recipes XML is written to the test folder, outside root, so only the .fdt saved
			// from it is part of the card.
			LantaBexTests.Recipes(m_Dir);
			Directory.CreateDirectory(Path.Combine(root, "DT", "DT2"));
			new DataTables(Path.Combine(m_Dir, "recipes.xml"), FileType.XML).Save(Path.Combine(root, "DT", "DT2", "recipes.fdt"), FileType.FDT);
			Utr(Path.Combine(root, "TRENDS", "TRENDS1", "trend.utr"), new short[] { 215, 40, 220, 41, 218, 39 });
			return root;
		}
		#endregion

		private SdFolderConverter Converter(string source, ImportType type)
		{
			// Output goes under the test folder's SD subfolder, and "stamp" names the folder that
			// the run writes under both the backup folder and the converted-files folder.
			return new SdFolderConverter(false, false, source, Path.Combine(m_Dir, "SD"), "stamp", type);
		}

		[Fact]
		public void CardIsBackedUpConvertedToUsdAndToExcelAndCsv()
		{
			SdFolderConverter converter = Converter(Card(Path.Combine(m_Dir, "card")), ImportType.SD_Card);

			// A card import copies first. Backup returns the number of files copied, here the five
			// that Card wrote.
			Assert.Equal(5, converter.Backup());
			List<string> result = converter.Convert();

			// The backup keeps the card's folder tree under the stamp folder.
			Assert.True(File.Exists(Path.Combine(m_Dir, "SD", "SD Card Backup", "stamp", "DT", "DT1", "tables.udt")));
			Assert.Equal(2, result.Count);
			// The first result is the folder of converted .usd files and the second is the folder
			// of Excel and CSV files. TrimEnd lets a trailing separator on the returned path pass.
			Assert.Equal(Path.GetFullPath(Path.Combine(m_Dir, "SD", "Converted USD Files", "stamp")), Path.GetFullPath(result[0]).TrimEnd('/'));
			using (clsUsdFileServer usd = new clsUsdFileServer(Path.Combine(result[0], "DT", "DT1", "tables_Motors_1.usd")))
			{
				Assert.True(usd.InitForReadOp());
				// tables_Motors_1.usd holds the .udt's second table, so its first row is the
				// record built from 7, 3 and "c".
				Assert.Equal(new[] { "0", "7", "1; 1", "c", "00:00:01.00" }, usd.GetNextDataRow(false));
			}
			string excel = result[1];
			using (XLWorkbook book = new XLWorkbook(Path.Combine(excel, "DT", "DT1", "tables_Motors.xlsx")))
			{
				Assert.Equal("Speed (Short, 1)", book.Worksheet(1).Cell(1, 2).GetString());
				// Row 1 holds the headers and row 2 the first record, so row 3, column 2 is the
				// second row of the first table, the one built from 6.
				Assert.Equal("6", book.Worksheet(1).Cell(3, 2).GetString());
			}
			Assert.Equal("Row # ,Priority,Group ID,Group Name,Alarm ID,Alarm Name", string.Join(",", File.ReadAllLines(Path.Combine(excel, "ALARMS", "alarms_1.csv"))[0].Split(',').Take(6)));
			Assert.StartsWith("1,Low,4,Pump,18,Dry,", File.ReadAllLines(Path.Combine(excel, "ALARMS", "alarms_1.csv"))[2]);
			Assert.Equal(new[] { "0,-300,1,0,ab,01:01:01.01", "1,1200,0,1,wxyz,00:00:00.00" }, File.ReadAllLines(Path.Combine(excel, "LOG", "motors_1.csv")).Skip(1));
			Assert.Equal("1,0,1,0,1000,-0.75,Rinse!,00:00:00.00", File.ReadAllLines(Path.Combine(excel, "DT", "DT2", "recipes_Recipes.csv"))[2]);
			// The one decimal set on the first curve turns 215 into 21.5, while the second curve
			// stays whole. The header's sample time of 10 puts the rows one second apart.
			Assert.Equal(new[] { "Temp values,Level values,Sample Time", "21.5,40,1/1/2024 12:00:00 AM", "22,41,1/1/2024 12:00:01 AM", "21.8,39,1/1/2024 12:00:02 AM" },
				File.ReadAllLines(Path.Combine(excel, "TRENDS", "TRENDS1", "trend.csv")));
		}

		[Fact]
		public void LocalFolderOfControllerFilesIsConvertedWithoutBackup()
		{
			List<string> result = Converter(Card(Path.Combine(m_Dir, "local")), ImportType.Local_Folder).Convert();

			Assert.Equal(2, result.Count);
			// A local folder is converted where it is, so no backup folder is made.
			Assert.False(Directory.Exists(Path.Combine(m_Dir, "SD", "SD Card Backup")));
			Assert.True(File.Exists(Path.Combine(result[0], "TRENDS", "TRENDS1", "trend.usd")));
			Assert.Equal("0,5,1,0,a,00:00:00.00", File.ReadAllLines(Path.Combine(result[1], "DT", "DT1", "tables_Motors.csv"))[1]);
		}

		[Fact]
		public void TrendWithABlockShortOfItsCapacityKeepsAllItsSamples()
		{
			string local = Path.Combine(m_Dir, "local");
			// The first block holds three samples and the second holds one, so the converter must
			// read each block's own count rather than assume the first block's size.
			Utr(Path.Combine(local, "TRENDS", "trend.utr"), new short[] { 215, 40, 220, 41, 218, 39 }, new short[] { 221, 42 });

			List<string> result = Converter(local, ImportType.Local_Folder).Convert();

			string[] rows = File.ReadAllLines(Path.Combine(result[1], "TRENDS", "trend.csv"));
			// The header line plus 3 + 1 samples gives 5 lines, and the last line is 221 and 42,
			// scaled as the header says.
			Assert.Equal(5, rows.Length);
			Assert.StartsWith("22.1,42,", rows[4]);
		}

		[Fact]
		public void LocalFolderOfUsdFilesIsTakenAsItIsAndAMixedOrEmptyFolderIsRefused()
		{
			string folder = Directory.CreateDirectory(Path.Combine(m_Dir, "usd")).FullName;
			SolveLor.clsSdObjects writer = new SolveLor.clsSdObjects();
			writer.CreateSdObject(Path.Combine(folder, "alarms.usd"), BelraRexTests.Alarms(BelraRexTests.Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)));
			writer.StopWriteSession();

			// A folder that already holds only .usd files is not converted: the result is just
			// that folder.
			Assert.Equal(new[] { folder }, Converter(folder, ImportType.Local_Folder).Convert());

			// Adding one unconverted .ual beside the .usd makes the folder mixed, and Convert
			// refuses it with an ApplicationException.
			SdFile(Path.Combine(folder, "ALARMS", "alarms.ual"), AlarmRow(BelraRexTests.Alarm(4, 18, "Dry", "Pump", "Low", 0x01)));
			Assert.StartsWith("The given directory contains both converted and unconverted", Assert.Throws<ApplicationException>(() => Converter(folder, ImportType.Local_Folder).Convert()).Message);
			string empty = Directory.CreateDirectory(Path.Combine(m_Dir, "empty")).FullName;
			Assert.StartsWith("Could not find any supported files", Assert.Throws<ApplicationException>(() => Converter(empty, ImportType.Local_Folder).Convert()).Message);
		}

		[Fact]
		public void CancelStopsTheBackupAndTheConversionBeforeTheNextFile()
		{
			SdFolderConverter converter = Converter(Card(Path.Combine(m_Dir, "card")), ImportType.SD_Card);
			// With Abort set before the copy starts, Backup returns -1 and leaves no backup
			// folder.
			converter.Abort = true;
			Assert.Equal(-1, converter.Backup());
			Assert.False(Directory.Exists(Path.Combine(m_Dir, "SD", "SD Card Backup")));

			// Converting the same card as a local folder with Abort set returns an empty list and
			// writes no file under the output root.
			converter = Converter(Path.Combine(m_Dir, "card"), ImportType.Local_Folder);
			converter.Abort = true;
			Assert.Empty(converter.Convert());
			Assert.Empty(Directory.GetFiles(Path.Combine(m_Dir, "SD"), "*", SearchOption.AllDirectories));
		}

		[Fact]
		public void MissingRowsAreLoggedWhereTheResultSaysAndADamagedTableFileStopsNothing()
		{
			string folder = Path.Combine(m_Dir, "local");
			byte[] notes = LantaBexTests.Design("Notes\0Text\0t", new object[] { FieldType.String, 1, 300 });
			// notes.udt holds a table header and then one row of plain text, which is expected to
			// come out as "first".
			SdFile(Path.Combine(folder, "DT", "DT1", "notes.udt"), UdtHeader(1, notes), Encoding.ASCII.GetBytes("first"));
			// damaged.udt starts with a row that holds only five bytes of a header, padded by
			// SdFile, before a whole table header.
			SdFile(Path.Combine(folder, "DT", "DT2", "damaged.udt"), new byte[] { 101, 0, 1, 0, 9 }, UdtHeader(2, notes));

			List<string> result = Converter(folder, ImportType.Local_Folder).Convert();

			// With missing data, the result grows past the two folders: the third entry is a log
			// file that names the affected .usd, and the fourth is a message for the user.
			Assert.Equal(4, result.Count);
			Assert.Contains("notes_Notes.usd' have some missing data", File.ReadAllText(result[2]));
			Assert.StartsWith("Some USD files are corrupted or have missing data", result[3]);
			// The row that was present is still converted despite the missing data.
			Assert.Equal("0,first", File.ReadAllLines(Path.Combine(result[1], "DT", "DT1", "notes_Notes.csv"))[1]);

			// An alarm whose date does not convert (day "1A"): its files keep the rows before it, and the result lists the file.
			string alarms = Path.Combine(m_Dir, "alarms");
			// Two alarms are written, and the date of the second cannot be converted.
			SdFile(Path.Combine(alarms, "ALARMS", "alarms.ual"), AlarmRow(BelraRexTests.Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)), AlarmRow(BelraRexTests.Alarm(4, 18, "Dry", "Pump", "Low", 0x1A)));
			result = Converter(alarms, ImportType.Local_Folder).Convert();
			Assert.StartsWith("The following files could not be converted to Excel", result[3]);
			Assert.Contains("could not be read to the end", File.ReadAllText(Path.Combine(result[1], "ALARMS", "ErrorLog.txt")));
			// The CSV holds only the header and the first alarm.
			Assert.Equal(2, File.ReadAllLines(Path.Combine(result[1], "ALARMS", "alarms_1.csv")).Length);
		}
	}
}
