/*
 * Tests the .usd log file from writing through display. Tables in the Motors and alarm layouts are
 * written with clsSdObjects: CreateSdObject, then AppendDataTo if needed, then StopWriteSession.
 * They are reopened with clsUsdFileServer, and InitForReadOp runs before any row, header or file
 * type is read. The rows read back feed DataFiller, which turns them into a typed DataTable or CSV
 * lines, either silently or with an owner form for its prompts and progress. Each test works in
 * its own temp folder, which is made with the instance and deleted on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BelraRex;
using BelraRex.Objects;
using SolveLor;
using VelmeVan;
using Xunit;
using Table = LantaBex.Table;

namespace Tests
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, so the tests here that show forms do
	/// not overlap with other tests in the "Forms" collection.
	/// </summary>
	[Collection("Forms")]
	public class BelraRexTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance of the class for each test, so each test gets its own empty
		/// folder under the temp path, and the Guid keeps the folders apart.
		/// </summary>
		private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "br-" + Guid.NewGuid())).FullName;

		public void Dispose()
		{
			// The recursive delete removes the .usd files the test wrote along with the folder.
			Directory.Delete(m_Dir, true);
		}

		/// <summary>The Motors log of LantaBexTests: a design block and rows, as the SD converter fills it in.</summary>
		internal static Table Motors(params byte[][] rows)
		{
			// UniqueNumber, DesignCRC and PlcName give the table the identity that CreateSites and
			// IsAppendLegal compare; SitesAndAppendsGoByTheTablesIdentity changes DesignCRC alone
			// to make an append illegal.
			Table table = new Table { UniqueNumber = 5, DesignCRC = 77, DbDesighCRC = 9, PlcName = "PLC1" };
			table.RestoreFromBinDesign(LantaBexTests.MotorsDesign());
			table.NumberOfRows = rows.Length;
			// Data holds the rows back to back in the order given, and NumberOfRows is their
			// count.
			table.Data = rows.SelectMany(r => r).ToArray();
			return table;
		}

		/// <summary>A 320-byte alarm record; times are BCD bytes sec, min, hour, weekday, month, day, year.</summary>
		internal static byte[] Alarm(int groupId, short alarmId, string name, string group, string priority, byte day)
		{
			// The size comes from clsAlarm.BinaryDataLength, so RestoreFromBinary takes the same
			// buffer, and unset bytes stay zero.
			byte[] rec = new byte[clsAlarm.BinaryDataLength];
			rec[1] = (byte)groupId;
			BitConverter.GetBytes(alarmId).CopyTo(rec, 2);
			// These bytes read as 13:04:05 on the given day of February 2024: with day 0x25 the
			// tests expect 02/25/2024 13:04:05, and a day that is not BCD, such as 0x1A, makes the
			// row fail to convert.
			new byte[] { 0x05, 0x04, 0x13, 0, 0x02, day, 0x24 }.CopyTo(rec, 10);
			// Name, group and priority follow from offset 64 as null-terminated ASCII in that
			// order; an empty name leaves only its terminator and reads back as an empty field.
			Encoding.ASCII.GetBytes(name + "\0" + group + "\0" + priority + "\0").CopyTo(rec, 64);
			return rec;
		}

		internal static Table Alarms(params byte[][] records)
		{
			// Key -2 and the alarms log table name make the reader report eSFT_Alarms; unlike
			// Motors, no design is restored here.
			return new Table { Key = -2, Name = clsSdObjects.AlarmsLogTableName, UniqueNumber = 5, PlcName = "PLC1", NumberOfRows = records.Length, Data = records.SelectMany(r => r).ToArray() };
		}

		/// <summary>Answers the size prompt of an export.</summary>
		private static Func<Form, bool> Reply(DialogResult pAnswer)
		{
			// Only the "Export to Excel" prompt matches. The assignment sets that form's
			// DialogResult, and comparing it with the answer just set makes the predicate true
			// once the answer is given.
			return f => f.Text == "Export to Excel" && (f.DialogResult = pAnswer) == pAnswer;
		}

		private static List<string[]> ReadAll(clsUsdFileServer usd)
		{
			List<string[]> rows = new List<string[]>();
			string[] row;
			// Reading starts wherever the reader stands and ends when GetNextDataRow returns null
			// past the last row; false keeps a multi-field cell in one string such as "1; 0".
			while ((row = usd.GetNextDataRow(false)) != null)
				rows.Add(row);
			return rows;
		}

		[Fact]
		public void TableWrittenAndAppendedIsReadBackRowByRow()
		{
			string path = Path.Combine(m_Dir, "motors.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(path, Motors(LantaBexTests.MotorsRow(-300, 1, "ab", 366101)));
			writer.AppendDataTo(path, Motors(LantaBexTests.MotorsRow(1200, 2, "wxyz", 0), LantaBexTests.MotorsRow(7, 3, "c", 100)));
			writer.StopWriteSession();

			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			{
				Assert.True(usd.InitForReadOp());
				Assert.Equal(3, usd.NumberOfDataRows);
				Assert.Equal(enSdFileType.eSFT_DTtoSD, usd.FileType);
				Assert.Equal(new[] { "Row # ", "Speed", "On (0)", "On (1)", "Label", "Delay" }, usd.ElementHeaderNames);
				// From row 2, asking for up to 5 rows yields only the one row left. With true,
				// each On field gets its own column, matching ElementHeaderNames. The call does
				// not move the reader, so ReadAll still starts at row 0.
				Assert.Equal(new[] { "2", "7", "1", "1", "c", "00:00:01.00" }, usd.GetDataRows(2, 5, true).Single());
				List<string[]> rows = ReadAll(usd);
				// With false, On byte 1 reads "1; 0" and byte 2 reads "0; 1"; a Delay of 366101
				// prints as 01:01:01.01.
				Assert.Equal(new[] { "0", "-300", "1; 0", "ab", "01:01:01.01" }, rows[0]);
				Assert.Equal(new[] { "1", "1200", "0; 1", "wxyz", "00:00:00.00" }, rows[1]);
				Assert.Equal(3, rows.Count);
			}

			// A key goes before the appended rows as a row of its own.
			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			{
				// AppendData follows InitWriteSession on the same server, and the using block
				// disposes of it before the next server reads the file.
				usd.InitWriteSession();
				usd.AppendData(Motors(LantaBexTests.MotorsRow(5, 0, "k", 0)), "Batch 2");
			}
			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			{
				Assert.True(usd.InitForReadOp());
				// The key counts as a data row: 3 old rows, the "Batch 2" row at index 3 and the
				// new row at index 4 make 5.
				Assert.Equal(5, usd.NumberOfDataRows);
				List<string[]> rows = ReadAll(usd);
				Assert.Equal(new[] { "3", "Batch 2" }, rows[3]);
				Assert.Equal(new[] { "4", "5" }, rows[4].Take(2));
			}
		}

		[Fact]
		public void ARowBlockIsFoundWhereverTheReaderStands()
		{
			string path = Path.Combine(m_Dir, "motors.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(path, Motors(LantaBexTests.MotorsRow(1, 0, "a", 0), LantaBexTests.MotorsRow(2, 0, "b", 0), LantaBexTests.MotorsRow(3, 0, "c", 0)));
			writer.StopWriteSession();

			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			{
				usd.InitForReadOp();
				usd.GetNextDataRow(false);
				usd.GetNextDataRow(false);
				// After two reads the reader stands at row 2. GetDataRows still finds row 0, and
				// the next sequential read returns row 2, whose Speed is 3.
				Assert.Equal(new[] { "0", "1" }, usd.GetDataRows(0, 1, false).Single().Take(2));
				Assert.Equal(new[] { "2", "3" }, usd.GetNextDataRow(false).Take(2));
			}
		}

		[Fact]
		public void SitesAndAppendsGoByTheTablesIdentity()
		{
			string path = Path.Combine(m_Dir, "motors.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(path, Motors(LantaBexTests.MotorsRow(1, 0, "a", 0)));
			writer.StopWriteSession();

			// CreateSites groups the file's tables by PLC; this file holds one Motors table from
			// PLC1.
			List<clsSite> sites = new clsUsdFileServer(path).CreateSites();
			Assert.Equal("PLC1", sites.Single().PlcName);
			Assert.Equal(new[] { "Motors" }, sites.Single().NameAndCRCs.Select(t => t.Name));
			Assert.True(new clsUsdFileServer(path).IsAppendLegal(Motors()));
			Table other = Motors();
			// Only DesignCRC differs from the written table, 78 against 77, and that alone makes
			// the append illegal.
			other.DesignCRC = 78;
			Assert.False(new clsUsdFileServer(path).IsAppendLegal(other));

			// Text in place of the header makes CreateSites return null and raise exactly one
			// eET_Abort error through the callback.
			File.WriteAllText(path, "not a usd file");
			List<Error> errors = new List<Error>();
			clsUsdFileServer bad = new clsUsdFileServer(path) { RaiseErrorCallBack = (Error e, ref bool abort) => errors.Add(e) };
			Assert.Null(bad.CreateSites());
			Assert.Equal(enErrorType.eET_Abort, errors.Single().ErrorType);
		}

		[Fact]
		public void AlarmBufferIsWrittenAndReadAsAlarmRows()
		{
			string path = Path.Combine(m_Dir, "alarms.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(path, Alarms(Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)));
			writer.AppendDataTo(path, Alarms(Alarm(4, 18, "", "Pump", "Low", 0x01)));
			writer.StopWriteSession();

			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			{
				Assert.True(usd.InitForReadOp());
				Assert.Equal(enSdFileType.eSFT_Alarms, usd.FileType);
				List<string[]> rows = ReadAll(usd);
				// Alarm rows read as row number, priority, group id, group name, alarm id, name
				// and start time, with the BCD time printed as month/day/year.
				Assert.Equal(new[] { "0", "High", "3", "Boiler", "17", "Overheat", "02/25/2024 13:04:05" }, rows[0].Take(7));
				Assert.Equal(new[] { "1", "Low", "4", "Pump", "18", "" }, rows[1].Take(6));
			}
			clsAlarm alarm = new clsAlarm();
			alarm.RestoreFromBinary(Alarm(3, 17, "Overheat", "Boiler", "High", 0x25));
			// RestoreFromBinary decodes the same BCD bytes into TimeStart with no file in between.
			Assert.Equal(new DateTime(2024, 2, 25, 13, 4, 5), alarm.TimeStart);
		}

		[Fact]
		public void UsdFileFillsATypedDataTableAndCsvLines()
		{
			string path = Path.Combine(m_Dir, "motors.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(path, Motors(LantaBexTests.MotorsRow(-300, 1, "ab", 366101), LantaBexTests.MotorsRow(1200, 2, "wxyz", 0)));
			writer.StopWriteSession();
			string alarms = Path.Combine(m_Dir, "alarms.usd");
			writer.CreateSdObject(alarms, Alarms(Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)));
			writer.StopWriteSession();

			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			using (Form owner = new Form())
			{
				usd.InitForReadOp();
				bool cut;
				// FillGridSilently shows no form, and cut stays false for these two rows.
				DataTable silent = new DataFiller().FillGridSilently(usd, out cut);
				Assert.False(cut);
				// Row number, Speed and each On field become int columns; Label and Delay stay
				// strings, with Delay in its hh:mm:ss.ff text.
				Assert.Equal(new[] { typeof(int), typeof(int), typeof(int), typeof(int), typeof(string), typeof(string) }, silent.Columns.Cast<DataColumn>().Select(c => c.DataType));
				Assert.Equal(new object[] { 1, 1200, 0, 1, "wxyz", "00:00:00.00" }, silent.Rows[1].ItemArray);

				owner.Show();
				DataFiller filler = new DataFiller();
				// FillGrid with a shown owner gives the same first row as the silent fill and
				// reports eER_NoError.
				Assert.Equal(silent.Rows[0].ItemArray, filler.FillGrid(usd, 100, owner).Rows[0].ItemArray);
				Assert.Equal(enExportReport.eER_NoError, filler.FillResult);
				// Lines join fields with the current culture's list separator, so the expected
				// text is built the same way and holds under any locale.
				string sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
				List<string> lines = new DataFiller().FillStrList(usd, owner);
				Assert.Equal(string.Join(sep, "Row # ", "Speed", "On (0)", "On (1)", "Label", "Delay"), lines[0]);
				Assert.Equal(string.Join(sep, "0", "-300", "1", "0", "ab", "01:01:01.01"), lines[1]);
				// The header line plus two data rows make 3 lines, and each On field is a separate
				// value here.
				Assert.Equal(3, lines.Count);
			}
			using (clsUsdFileServer usd = new clsUsdFileServer(alarms))
			{
				usd.InitForReadOp();
				bool cut;
				// In the alarm file, the Start Time column holds a DateTime, not the printed text.
				Assert.Equal(new DateTime(2024, 2, 25, 13, 4, 5), new DataFiller().FillGridSilently(usd, out cut).Rows[0]["Start Time"]);
			}
		}

		/// <summary>A date that is not one (day "1A") stops both fills with the rows before it, and they say so.</summary>
		[Fact]
		public void ARowThatDoesNotConvertFailsTheFill()
		{
			string path = Path.Combine(m_Dir, "alarms.usd");
			clsSdObjects writer = new clsSdObjects();
			// The second record's day byte 0x1A is not a BCD digit pair, so its start time cannot
			// convert.
			writer.CreateSdObject(path, Alarms(Alarm(3, 17, "Overheat", "Boiler", "High", 0x25), Alarm(4, 18, "Dry", "Pump", "Low", 0x1A)));
			writer.StopWriteSession();

			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			using (Form owner = new Form())
			{
				usd.InitForReadOp();
				bool cut;
				DataFiller silent = new DataFiller();
				// Each fill keeps the one row before the failing record and reports eER_Error
				// rather than throwing.
				Assert.Single(silent.FillGridSilently(usd, out cut).Rows);
				Assert.Equal(enExportReport.eER_Error, silent.FillResult);
				owner.Show();
				DataFiller filler = new DataFiller();
				Assert.Single(filler.FillGrid(usd, 100, owner).Rows);
				Assert.Equal(enExportReport.eER_Error, filler.FillResult);
			}
		}

		/// <summary>Over 65533 rows the CSV export asks for a range; the reader is back at its place afterwards. A cancelled fill says so.</summary>
		[Fact]
		public void ARangeOrACancelLeavesTheReaderAndTheResultRight()
		{
			string path = Path.Combine(m_Dir, "motors.usd");
			clsSdObjects writer = new clsSdObjects();
			// 70000 rows is over 65533, so the CSV export shows its size prompt.
			writer.CreateSdObject(path, Motors(Enumerable.Range(0, 70000).Select(i => LantaBexTests.MotorsRow((short)i, 0, "a", 0)).ToArray()));
			writer.StopWriteSession();

			using (clsUsdFileServer usd = new clsUsdFileServer(path))
			using (Form owner = new Form())
			{
				usd.InitForReadOp();
				owner.Show();
				List<string> lines = null;
				// Answering Yes brings up frmBoundsRetriever, where start 10 and count 2 are typed
				// in before its accept button is clicked.
				TeltaRioTableTests.Answer(() => lines = new DataFiller().FillStrList(usd, owner),
					Reply(DialogResult.Yes),
					f =>
					{
						if (!(f is frmBoundsRetriever)) return false;
						f.Controls["txtStart"].Text = "10";
						f.Controls["txtCount"].Text = "2";
						((Button)f.AcceptButton).PerformClick();
						return true;
					});
				// After the header, each line starts with its row number, so the two lines begin
				// "10" and "11".
				Assert.Equal(new[] { "10", "11" }, lines.Skip(1).Select(l => l.Substring(0, 2)));
				// The second export on the same reader answers No and gets all 70000 rows plus the
				// header, which also shows that the ranged export left the reader where it was.
				TeltaRioTableTests.Answer(() => lines = new DataFiller().FillStrList(usd, owner), Reply(DialogResult.No));
				Assert.Equal(70001, lines.Count);

				DataFiller filler = new DataFiller();
				TeltaRioTableTests.Answer(() => filler.FillGrid(usd, 100000, owner),
					f => f is frmProgress && (f.DialogResult = DialogResult.Cancel) == DialogResult.Cancel);
				// Cancelling the progress form sets FillResult to eER_Canceled.
				Assert.Equal(enExportReport.eER_Canceled, filler.FillResult);
			}
		}
	}
}
