/*
 * Runs the Data Tables Editor's window and dialogs on files built with DataTablesTests' helpers,
 * and checks what a user would see or save. Open constructs MainView with a path and shows it, so
 * that its Load opens the file. Get and Call then reach private controls, fields and handlers by
 * name. Results are read back from the grid, the DataTables object, saved files, workbooks or the
 * clipboard. Every form is tracked in m_Forms so Dispose can unhook and dispose it, and each test
 * uses its own temporary folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Evteria.DataTables;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinToolbars;
using IxvoNor;
using Xunit;

namespace Tests
{
	/// <summary>The Data Tables Editor's jobs, through MainView and its presenter as the program joins them.</summary>
	[Collection("Forms")]
	public class IxvoNorTests : IDisposable
	{
		readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ixv-" + Guid.NewGuid())).FullName;
		/// <summary>
		/// Holds every window and dialog a test opens, so Dispose reaches them even when an
		/// assertion fails midway.
		/// </summary>
		readonly List<Form> m_Forms = new List<Form>();

		public void Dispose()
		{
			// A delegate built for the same window and the same private method compares equal to
			// the one MainView added, so the -= finds and removes it.
			foreach (Form f in m_Forms)
			{
				// The program's one window listens to the recent list for its life; a test's window stops here.
				if (f is MainView)
					Tools.RecentsManager.OnRecentsUpdate -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), f, typeof(MainView).GetMethod("RecentsManager_OnRecentsUpdate", BindingFlags.NonPublic | BindingFlags.Instance));
				f.Dispose();
			}
			Directory.Delete(m_Dir, true);
		}

		#region Files made by 009's writers (.fdt from XML) and from the .udt layout its reader documents (DataTablesTests' helpers)
		/// <summary>Recipes (every editable kind, a 3-field cell, a timer, a string), Limits (a read-only column), Setup (part of project).</summary>
		internal static string MakeFdt(string dir)
		{
			// Uses the same column kinds as DataTablesTests' XML, but every Label has text, Limits
			// has no PartOfProject columns, and Setup holds the only one, Preset. The .fdt is made
			// by loading the XML and saving it.
			string xml = Path.Combine(dir, "plant.xml"), fdt = Path.Combine(dir, "plant.fdt");
			File.WriteAllText(xml, "<DataTables><Tables>" +
				DataTablesTests.Table("Recipes", 1, new[] { DataTablesTests.Col("Boolean", "Valves", "In,Out,Drain"), DataTablesTests.Col("Int16", "Speed", "rpm", min: -100, max: 1000), DataTablesTests.Col("UInt32", "Count", "pcs", max: 4000000000),
					DataTablesTests.Col("Float", "Gain", "x"), DataTablesTests.Col("String", "Label", "text", strLen: 6), DataTablesTests.Col("Timer", "Delay", "t") },
					DataTablesTests.Row("true,false,true", "-42", "3000000000", "2.5", "Mix", "366101"), DataTablesTests.Row("false,true,false", "1000", "7", "-0.75", "Rinse", "0"), DataTablesTests.Row("true,true,true", "0", "1", "100", "Dry", "35999999")) +
				DataTablesTests.Table("Limits", 2, new[] { DataTablesTests.Col("Int32", "Low", "v", min: -70000, max: 70000), DataTablesTests.Col("Byte", "Code", "c", ro: true, min: 10, max: 200), DataTablesTests.Col("UInt16", "Level", "l", max: 65535) },
					DataTablesTests.Row("-65000", "10", "65535"), DataTablesTests.Row("70000", "200", "1")) +
				DataTablesTests.Table("Setup", 3, new[] { DataTablesTests.Col("Int16", "Preset", "p", pop: true, min: -10, max: 10), DataTablesTests.Col("UInt16", "Level", "l", max: 500) }, DataTablesTests.Row("3", "20")) +
				"</Tables></DataTables>");
			new DataTables(xml, FileType.XML).Save(fdt, FileType.FDT);
			return fdt;
		}

		/// <summary>A .udt of Motors; appended, a second save section follows and the file opens read-only.</summary>
		internal static string MakeUdt(string dir, bool appended)
		{
			// Motors has no PartOfProject column here, so the rows from MotorsRows line up one to
			// one with the columns.
			byte[][] motors = { DataTablesTests.ColDesign(FieldType.Int16, 1), DataTablesTests.ColDesign(FieldType.Boolean, 2), DataTablesTests.ColDesign(FieldType.String, 1, 4), DataTablesTests.ColDesign(FieldType.Timer, 1) };
			const string names = "Motors\0Speed\0rpm\0On\0fwd\0rev\0Label\0txt\0Delay\0t";
			IEnumerable<byte> data = DataTablesTests.UdtSegment(5, 2, names, motors, DataTablesTests.MotorsRows(new object[] { (short)-300, (byte)1, "ab", 366101u }, new object[] { (short)1200, (byte)2, "wxyz", 0u }));
			if (appended)
				data = data.Concat(DataTablesTests.UdtSegment(5, 1, names, motors, DataTablesTests.MotorsRows(new object[] { (short)7, (byte)3, "c", 100u })));
			// The names differ, so an appended log and a plain one can sit in the same folder.
			string path = Path.Combine(dir, appended ? "log-appended.udt" : "log.udt");
			DataTablesTests.WriteSdFile(path, data.ToArray());
			return path;
		}
		#endregion

		[Fact]
		public void OpenFdtFromTheCommandLineShowsEachTableAndItsColumns()
		{
			string fdt = MakeFdt(m_Dir);
			MainView view = Open(fdt);
			UltraGrid grid = Get<UltraGrid>(view, "ultraGrid1");

			Assert.Equal(new[] { "Recipes", "Limits", "Setup" }, Get<ListBox>(view, "listTables").Items.Cast<string>());
			// The grid's DataTable names each column by its name and type.
			Assert.Equal("Valves (Boolean)", Get<System.Data.DataTable>(view, "m_DataTable").Columns[0].ColumnName);
			// In the grid text, a multi-field cell joins its fields as 1 or 0 with "; ", and Delay
			// shows as a time.
			Assert.Equal(new[] { "1; 0; 1", "-42", "3000000000", "2.5", "Mix", "01:01:01.01" }, Row(grid, 0));
			Assert.Equal("plant.fdt - Data Tables Editor", view.Text);
			Assert.True(Get<UltraToolbarsManager>(view, "ultraToolbarsManager1").Tools["toolSave"].SharedProps.Enabled);
			// Opening a file also puts its path at the top of the recent list.
			Assert.Equal(fdt, Tools.RecentsManager.GetRecents()[0]);
		}

		[Fact]
		public void UdtWithAnAppendedSectionOpensReadOnlyWithSaveOff()
		{
			MainView view = Open(MakeUdt(m_Dir, true));

			// Two rows come from the first segment and one from the appended segment.
			Assert.Equal(3, Get<UltraGrid>(view, "ultraGrid1").Rows.Count);
			Assert.False(Get<UltraToolbarsManager>(view, "ultraToolbarsManager1").Tools["toolSave"].SharedProps.Enabled);
			Assert.False(Get<UltraToolbarsManager>(view, "ultraToolbarsManager1").Tools["toolSaveAs"].SharedProps.Enabled);
		}

		[Fact]
		public void OpenARecentFileFromTheApplicationMenu()
		{
			MainView view = Open(MakeFdt(m_Dir));
			string udt = MakeUdt(m_Dir, false);
			// AddRecent puts the .udt first, so the Recent1 tool opens it.
			Tools.RecentsManager.AddRecent(udt);
			UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(view, "ultraToolbarsManager1");

			Call(view, "ultraToolbarsManager1_ToolClick", toolbars, new ToolClickEventArgs(toolbars.Tools["Recent1"]));

			Assert.Equal(new[] { "Log - Motors" }, Get<ListBox>(view, "listTables").Items.Cast<string>());
		}

		[Fact]
		public void SaveWritesTheUdtBackAndSaveAsWritesACopy()
		{
			string udt = MakeUdt(m_Dir, false), copy = Path.Combine(m_Dir, "copy.udt");
			MainView view = Open(udt);
			UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(view, "ultraToolbarsManager1");
			// This is row 1's Label in Motors; "zz" fits its 4 characters.
			Get<DataTables>(view, "dataTables").Tables[0].Cells[1, 2].Fields[0].Value = "zz";

			Call(view, "ultraToolbarsManager1_ToolClick", toolbars, new ToolClickEventArgs(toolbars.Tools["toolSave"]));
			// Save writes to the open path. prvSave with the copy's path then writes there and
			// retitles the window.
			Call(view, "prvSave", copy);		// Save As, once its dialog has given the path

			Assert.Equal("zz", new DataTables(udt, FileType.UDT).Tables[0].Cells[1, 2].Fields[0].Value);
			Assert.Equal("zz", new DataTables(copy, FileType.UDT).Tables[0].Cells[1, 2].Fields[0].Value);
			Assert.Equal("copy.udt - Data Tables Editor", view.Text);
		}

		[Fact]
		public void ExportTableToExcelWritesOneColumnPerFieldWithNumbers()
		{
			MainView view = Open(MakeFdt(m_Dir));
			string xlsx = Path.Combine(m_Dir, "t.xlsx");
			Table table = Get<DataTables>(view, "dataTables").Tables["Recipes"];

			// Covers rows 1 to 2 and columns 0 to 5, with one grid column per field. As the sheet
			// shows, Valves takes sheet columns 1 to 3 (the third headed "(2)"), so Speed is
			// column 4 and Gain is column 6.
			UltraGrid grid = Get<MainPresenter>(view, "m_Presenter").GetUltraGridWithExtendedColumnsFromTable(table, 1, 0, 2, 5);
			Get<UltraGridExcelExporter>(view, "ultraGridExcelExporter1").Export(grid, xlsx, WorkbookFormat.Excel2007);

			using (var book = new XLWorkbook(xlsx))
			{
				IXLWorksheet sheet = book.Worksheet(1);
				Assert.Equal("Valves (Boolean) (2)", sheet.Cell(1, 3).GetString());
				// Sheet row 2 is table row 1. Speed 1000 and Gain -0.75 are stored as numbers,
				// while Delay in row 3 stays text.
				Assert.Equal(1000.0, sheet.Cell(2, 4).GetDouble());
				Assert.Equal(-0.75, sheet.Cell(2, 6).GetDouble());
				Assert.Equal("99:59:59.99", sheet.Cell(3, 8).GetString());
				// Only the two chosen rows are exported, under the header.
				Assert.True(sheet.Cell(4, 1).IsEmpty());
			}
		}

		[Fact]
		public void ExportSeveralTablesWritesASheetPerTickedTable()
		{
			string xlsx = Path.Combine(m_Dir, "m.xlsx");
			var export = new MultiTablesExport(new DataTables(MakeUdt(m_Dir, false), FileType.UDT));

			// Only the named table gets a sheet, and the sheet is named after it.
			export.ExportTables(new[] { "Log - Motors" }, xlsx);

			using (var book = new XLWorkbook(xlsx))
			{
				Assert.Equal(new[] { "Log - Motors" }, book.Worksheets.Select(w => w.Name));
				Assert.Equal(-300.0, book.Worksheet(1).Cell(2, 1).GetDouble());
				// Speed is column 1, so On's second field is column 3, headed with its field
				// index.
				Assert.Equal("On (Boolean) (1)", book.Worksheet(1).Cell(1, 3).GetString());
			}
		}

		[Fact]
		public void ExportTableToCsvWritesAFieldPerValue()
		{
			MainView view = Open(MakeUdt(m_Dir, false));
			// Fields are joined with the current culture's list separator. The expected text uses
			// it too, so the test holds under any culture.
			string csv = Path.Combine(m_Dir, "t.csv"), sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;

			Get<MainPresenter>(view, "m_Presenter").ExportTableToCSV(csv, Get<DataTables>(view, "dataTables").Tables[0]);

			// Header names are quoted, split per field with the field index and given no type.
			// Booleans are 1 or 0, text is quoted, numbers and timer text are not, and every line
			// ends in CRLF.
			Assert.Equal(string.Join(sep, "\"Speed\"", "\"On (0)\"", "\"On (1)\"", "\"Label\"", "\"Delay\"") + "\r\n" +
				string.Join(sep, "-300", "1", "0", "\"ab\"", "01:01:01.01") + "\r\n" + string.Join(sep, "1200", "0", "1", "\"wxyz\"", "00:00:00.00") + "\r\n", File.ReadAllText(csv));
		}

		[Fact]
		public void CopyPutsTheSelectedRowsFieldsOnTheClipboardWithoutHeaders()
		{
			MainView view = Open(MakeFdt(m_Dir));	// row 0 is selected on open

			Call(view, "copyTableToCliboard");

			// A tab separates the values, one per field, so Valves gives three. CRLF follows the
			// row, and there is no header line.
			Assert.Equal("1\t0\t1\t-42\t3000000000\t2.5\tMix\t01:01:01.01\r\n", Clipboard.GetText());
		}

		[Fact]
		public void PasteWritesFieldByFieldFromTheSelectedCell()
		{
			MainView view = Open(MakeFdt(m_Dir));
			UltraGrid grid = Get<UltraGrid>(view, "ultraGrid1");
			// Row 0, selected on open, is cleared so that the single cell at row 1, column 1
			// (Speed) is where pasting starts.
			grid.Rows[0].Selected = false;
			grid.Rows[1].Cells[1].Selected = true;
			Clipboard.SetText("5\t6\t7.5\r\n-1\t2\t3\r\n");
			// The clipboard timer's tick is run by hand, as the window's timer would run it,
			// before each paste.
			Call(view, "timerClipboard_Tick", null, EventArgs.Empty);

			Call(view, "prvPasteFromClipboard");

			Table table = Get<DataTables>(view, "dataTables").Tables["Recipes"];
			// Pasting fills right and down from the selected cell: row 1 gets Speed 5, Count 6 and
			// Gain 7.5, and row 2 gets the second line.
			Assert.Equal(new object[] { 5L, 6L, 7.5f }, Enumerable.Range(1, 3).Select(c => table.Cells[1, c].Fields[0].Value).ToArray());
			// Row 2's Valves, Label and Delay lie outside the pasted block and keep their values.
			Assert.Equal(new[] { "1; 1; 1", "-1", "2", "3", "Dry", "99:59:59.99" }, Row(grid, 2));

			// A column with a blank cell keeps the rows below the blank in their places.
			foreach (UltraGridCell cell in grid.Selected.Cells)
				cell.Selected = false;
			grid.Rows[0].Cells[4].Selected = true;
			// The empty middle line is pasted as an empty Label in row 1, so Cup lands in row 2.
			Clipboard.SetText("Tea\r\n\r\nCup\r\n");
			Call(view, "timerClipboard_Tick", null, EventArgs.Empty);
			Call(view, "prvPasteFromClipboard");
			Assert.Equal(new object[] { "Tea", "", "Cup" }, Enumerable.Range(0, 3).Select(r => table.Cells[r, 4].Fields[0].Value).ToArray());
		}

		[Fact]
		public void EditDialogWritesTheValuesIntoEveryRowOfTheRange()
		{
			Table table = new DataTables(MakeFdt(m_Dir), FileType.FDT).Tables["Recipes"];
			// Selects column 0 (Valves) over rows 1 and 2; the value grid has one row per field.
			var dlg = new EditCellView(new EditCellView.SelectedCells { Row = 1, Col = 0, NumOfRows = 2 }, table);
			m_Forms.Add(dlg);
			bool updated = false;
			dlg.OnValuesUpdate += delegate { updated = true; };
			DataGridView fields = Get<DataGridView>(dlg, "grdCellValues");
			fields.Rows[0].Cells[0].Value = "0";
			// Field 1 is left as shown. After Apply, both rows hold false, true, true, and row 0
			// is untouched.
			fields.Rows[2].Cells[0].Value = "1";

			// Apply writes the values and raises OnValuesUpdate.
			Call(dlg, "btnApply_Click", null, EventArgs.Empty);

			Assert.True(updated);
			Assert.Equal(new object[] { false, true, true, false, true, true }, new[] { 1, 2 }.SelectMany(r => table.Cells[r, 0].Fields.Select(f => f.Value)).ToArray());
			Assert.Equal(new object[] { true, false, true }, table.Cells[0, 0].Fields.Select(f => f.Value).ToArray());
		}

		[Fact]
		public void EditDialogShowsEachColumnTypeItsOwnWay()
		{
			Table table = new DataTables(MakeFdt(m_Dir), FileType.FDT).Tables["Recipes"];
			var dlg = new EditCellView(new EditCellView.SelectedCells { Row = 0, Col = 1, NumOfRows = 1 }, table);
			m_Forms.Add(dlg);
			Assert.Equal("Int16", Get<Label>(dlg, "lblTypeValue").Text);
			Assert.Equal("1000", Get<Label>(dlg, "lblMaxVal").Text);

			// Index 3 is Gain; a Float shows no maximum, only "--".
			Get<ComboBox>(dlg, "cboColumns").SelectedIndex = 3;

			Assert.Equal("Float", Get<Label>(dlg, "lblTypeValue").Text);
			Assert.Equal("--", Get<Label>(dlg, "lblMaxVal").Text);
			Assert.Equal("2.5", Get<DataGridView>(dlg, "grdCellValues").Rows[0].Cells[0].Value);

			Get<ComboBox>(dlg, "cboColumns").SelectedIndex = 4;		// a String column: value only, no description

			Assert.Equal("Mix", Get<DataGridView>(dlg, "grdCellValues").Rows[0].Cells[0].Value);
		}

		[Fact]
		public void EditDialogRefusesATimerTextThatIsNotATime()
		{
			Table table = new DataTables(MakeFdt(m_Dir), FileType.FDT).Tables["Recipes"];
			var dlg = new EditCellView(new EditCellView.SelectedCells { Row = 0, Col = 5, NumOfRows = 1 }, table);
			m_Forms.Add(dlg);
			// editingCell is set by reflection, as it would be during an edit, before validation
			// is raised.
			dlg.GetType().GetField("editingCell", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dlg, true);
			// The event args are built by reflection from the column, the row and the typed text,
			// because their constructor is not public.
			var e = (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(typeof(DataGridViewCellValidatingEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { 0, 0, "12:3" }, null);

			Call(dlg, "grdCellValues_CellValidating", null, e);

			// "12:3" is not a time in hh:mm:ss.ff form, so validation cancels.
			Assert.True(e.Cancel);
		}

		[Fact]
		public void ClearSetsTheSelectedRowsFieldsToTheirDefaults()
		{
			MainView view = Open(MakeFdt(m_Dir));	// row 0 is selected on open

			Call(view, "clearSelectedCells");

			Table table = Get<DataTables>(view, "dataTables").Tables["Recipes"];
			// Defaults by type are false, 0, empty text and 0. Speed's MinValue of -100 is below
			// zero, so its default is 0.
			Assert.Equal(new object[] { false, false, false, 0L, 0L, 0f, "", 0u }, table.Rows[0].Cells.SelectMany(c => c.Fields.Select(f => f.Value)).ToArray());
			Assert.Equal(new[] { "0; 0; 0", "0", "0", "0", "", "00:00:00.00" }, Row(Get<UltraGrid>(view, "ultraGrid1"), 0));
		}

		[Fact]
		public void EveryHomeToolIsOnTheStripOrInItsOverflow()
		{
			MainView view = Open(MakeFdt(m_Dir));
			ToolStrip home = (ToolStrip)view.Controls.Find("RibbonTab", true)[0];

			// Only Available items count. Each must sit in the overflow or inside the strip's
			// client area, and a failure names the item by its text.
			Assert.All(home.Items.Cast<ToolStripItem>().Where(i => i.Available), i => Assert.True(i.Placement == ToolStripItemPlacement.Overflow || home.ClientRectangle.Contains(i.Bounds), i.Text));
		}

		[Fact]
		public void CtrlASelectsEveryRow()
		{
			MainView view = Open(MakeFdt(m_Dir));
			UltraGrid grid = Get<UltraGrid>(view, "ultraGrid1");

			Call(view, "ultraGrid1_KeyDown", grid, new KeyEventArgs(Keys.Control | Keys.A));

			Assert.Equal(new[] { 0, 1, 2 }, grid.Selected.Rows.Select(r => r.Index));
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			MainView view = Open(MakeFdt(m_Dir));
			UltraToolbarsManager toolbars = Get<UltraToolbarsManager>(view, "ultraToolbarsManager1");

			Call(view, "ultraToolbarsManager1_ToolClick", toolbars, new ToolClickEventArgs(toolbars.Tools["toolExit"]));

			// The test passes whether the window was closed and disposed or only hidden.
			Assert.True(view.IsDisposed || !view.Visible);
		}

		#region Reaching the window's own members
		static object Call(object o, string method, params object[] args)
		{
			// Searches only non-public instance methods declared on the object's type. A missing
			// name gives null, and the Invoke then throws NullReferenceException.
			return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		static T Get<T>(object o, string field)
		{
			// Reads a non-public instance field and casts it to T; a wrong T throws
			// InvalidCastException.
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>The window started as Program starts it, with a file path, and shown (Load opens the file).</summary>
		MainView Open(string path)
		{
			// The window is added to m_Forms before it is shown, so Dispose still reaches it if
			// Show throws. DoEvents then handles the messages queued while showing, before the
			// test reads the controls.
			var view = new MainView(path);
			m_Forms.Add(view);
			view.Show();
			Application.DoEvents();
			return view;
		}

		static string[] Row(UltraGrid grid, int row)
		{
			// Reads each cell's displayed Text, so values are checked as the user sees them.
			return Enumerable.Range(0, grid.Rows[row].Cells.Count).Select(i => grid.Rows[row].Cells[i].Text).ToArray();
		}
		#endregion
	}
}
