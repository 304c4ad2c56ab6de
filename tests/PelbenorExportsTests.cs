/*
 * Checks exports of card data. An alarm or motors record written with clsSdObjects is read back
 * through clsUsdFileServer and DataFiller, then written out as an Excel workbook by
 * ExcelWriterLateBind or as CSV lines by clsCSVwriter. The Excel test opens the result with
 * ClosedXML to check headers, styles and cell types. The CSV test checks that the lines come back
 * unchanged and that a path that cannot be written gives an error report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BelraRex;
using ClosedXML.Excel;
using PelbenorExports;
using SolveLor;
using VelmeVan;
using Xunit;

namespace Tests
{
	[Collection("Forms")]
	public class PelbenorExportsTests : IDisposable
	{
		private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pe-" + Guid.NewGuid())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		[Fact]
		public void UsdTableIsExportedToAnXlsxWithTypedCells()
		{
			string usdPath = Path.Combine(m_Dir, "alarms.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(usdPath, BelraRexTests.Alarms(BelraRexTests.Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)));
			// The write session ends before the file is opened for reading.
			writer.StopWriteSession();
			DataTable dt;
			using (clsUsdFileServer usd = new clsUsdFileServer(usdPath))
			{
				usd.InitForReadOp();
				bool cut;
				dt = new DataFiller().FillGridSilently(usd, out cut);
			}
			// A long column added after filling comes out as text, as the check on column 11
			// shows.
			dt.Columns.Add("Count", typeof(long));
			dt.Rows[0]["Count"] = 12L;
			string xlsx = Path.Combine(m_Dir, "alarms.xlsx");

			ExcelWriterLateBind.ExportDataTableToExcel(xlsx, dt, 1, 1);

			using (XLWorkbook book = new XLWorkbook(xlsx))
			{
				IXLWorksheet sheet = book.Worksheet("Sheet1");
				Assert.Equal(new[] { "Row # ", "Priority", "Group ID", "Group Name" }, Enumerable.Range(1, 4).Select(c => sheet.Cell(1, c).GetString()));
				Assert.Equal(XLAlignmentHorizontalValues.Center, sheet.Cell(1, 1).Style.Alignment.Horizontal);
				Assert.Equal(XLBorderStyleValues.Thin, sheet.Cell(2, 3).Style.Border.BottomBorder);
				Assert.Equal(3.0, sheet.Cell(2, 3).GetDouble());
				Assert.Equal("Overheat", sheet.Cell(2, 6).GetString());
				Assert.Equal(new DateTime(2024, 2, 25, 13, 4, 5), sheet.Cell(2, 7).GetDateTime());
				Assert.Equal(XLDataType.Text, sheet.Cell(2, 11).DataType);
				Assert.Equal("12", sheet.Cell(2, 11).GetString());
				// Only one alarm was written, so the sheet ends after the header row and one data
				// row.
				Assert.True(sheet.Cell(3, 1).IsEmpty());
			}
		}

		[Fact]
		public void UsdLinesAreWrittenToACsvFileOrTheErrorIsReported()
		{
			string usdPath = Path.Combine(m_Dir, "motors.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(usdPath, BelraRexTests.Motors(LantaBexTests.MotorsRow(-300, 1, "ab", 366101)));
			writer.StopWriteSession();
			List<string> lines;
			using (clsUsdFileServer usd = new clsUsdFileServer(usdPath))
			using (Form owner = new Form())
			{
				usd.InitForReadOp();
				// The owner form is shown before FillStrList is given it.
				owner.Show();
				lines = new DataFiller().FillStrList(usd, owner);
			}
			string path = Path.Combine(m_Dir, "rows.csv");
			Error err;
			Assert.Equal(enExportReport.eER_NoError, new clsCSVwriter().ExportTo(path, lines, out err));
			Assert.Null(err);
			Assert.Equal(lines, File.ReadAllLines(path));
			Assert.Equal(2, lines.Count);

			// The folder "no" does not exist, so the write fails and the error comes back as an
			// abort with a message.
			Assert.Equal(enExportReport.eER_Error, new clsCSVwriter().ExportTo(Path.Combine(m_Dir, "no", "rows.csv"), new List<string> { "x" }, out err));
			Assert.Equal(enErrorType.eET_Abort, err.ErrorType);
			Assert.NotEqual("", err.Message);
		}
	}
}
