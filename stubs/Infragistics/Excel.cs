// Stand-in for Infragistics' Excel workbook (Infragistics.Excel) and the grid's Excel exporter
// (Infragistics.Win.UltraWinGrid.ExcelExport): the workbook hands on to ClosedXML, and the
// exporter writes the grid's column headers and then its rows, numbers as numbers.
using System;
using System.ComponentModel;
using ClosedXML.Excel;
using Infragistics.Excel;

namespace Infragistics.Excel
{
	public enum WorkbookFormat { Excel97To2003, Excel2007, Excel2007MacroEnabled, Excel2007Template, Excel2007MacroEnabledTemplate }

	public partial class Workbook
	{
		internal readonly XLWorkbook m_Workbook = new XLWorkbook();

		public Workbook() : this(WorkbookFormat.Excel2007) { }
		public Workbook(WorkbookFormat format)
		{
			CurrentFormat = format;
			Worksheets = new WorksheetCollection(this);
		}

		public WorkbookFormat CurrentFormat { get; private set; }
		public WorksheetCollection Worksheets { get; private set; }

		/// <summary>Writes the workbook as an .xlsx file.</summary>
		public void Save(string fileName)
		{
			m_Workbook.SaveAs(fileName);
		}
	}

	public partial class WorksheetCollection
	{
		readonly Workbook m_Workbook;
		internal WorksheetCollection(Workbook workbook) { m_Workbook = workbook; }

		public int Count { get { return m_Workbook.m_Workbook.Worksheets.Count; } }
		public Worksheet Add(string name) { return new Worksheet(m_Workbook, m_Workbook.m_Workbook.Worksheets.Add(name)); }
		public bool Exists(string name) { return m_Workbook.m_Workbook.Worksheets.Contains(name); }
	}

	public partial class Worksheet
	{
		internal readonly IXLWorksheet m_Sheet;
		internal Worksheet(Workbook workbook, IXLWorksheet sheet) { Workbook = workbook; m_Sheet = sheet; }
		public Workbook Workbook { get; private set; }
		public string Name { get { return m_Sheet.Name; } }
	}
}

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
	public partial class UltraGridExcelExporter : Component
	{
		public UltraGridExcelExporter() { }
		public UltraGridExcelExporter(IContainer container) { container.Add(this); }

		/// <summary>Writes the grid into a new one-sheet workbook saved as fileName.</summary>
		public Workbook Export(UltraGrid grid, string fileName, WorkbookFormat format)
		{
			var workbook = new Workbook(format);
			Export(grid, workbook.Worksheets.Add("Sheet1"));
			workbook.Save(fileName);
			return workbook;
		}

		/// <summary>Writes the grid into worksheet: a header line, then one line per row.</summary>
		public Workbook Export(UltraGrid grid, Worksheet worksheet)
		{
			var sheet = worksheet.m_Sheet;
			int col = 1;
			foreach (UltraGridColumn c in grid.DisplayLayout.Bands[0].Columns)
			{
				sheet.Cell(1, col++).SetValue(c.HeaderText);
			}

			int row = 2;
			foreach (UltraGridRow r in grid.Rows)
			{
				for (int i = 0; i < r.Cells.Count; i++)
				{
					object value = r.Cells[i].Value;
					var cell = sheet.Cell(row, i + 1);
					if (value is string) cell.SetValue((string)value);
					else if (value is IConvertible && !(value is DBNull) && !(value is bool) && !(value is DateTime)) cell.SetValue(Convert.ToDouble(value));
					else cell.SetValue(r.Cells[i].Text);
				}
				row++;
			}
			return worksheet.Workbook;
		}
	}
}
