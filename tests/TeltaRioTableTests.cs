/*
 * Opens the SD Card Manager window on a project folder that holds three .usd files written by
 * clsSdObjects, and checks how a table picked in the tree is shown page by page in an UltraGrid,
 * exported to Excel or CSV and print-previewed. The constructor writes the files and project and
 * opens MainView. Dispose restores the rows-per-page setting, disposes the window and deletes the
 * folder. Answer answers the modal dialogs that a tool opens: its timer runs inside their message
 * loops and hands each form to Save, Report or an inline handler in turn. Controls and Item search
 * the window's control tree and tool strips.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Infragistics.Win.UltraWinGrid;
using SolveLor;
using TeltaRio;
using Xunit;

namespace Tests
{
	/// <summary>The SD Card Manager's table jobs: a .usd table picked in the tree is shown, exported and printed.</summary>
	[Collection("Forms")]
	public class TeltaRioTableTests : IDisposable
	{
		/// <summary>
		/// xUnit builds one instance per test, so each test gets its own folder and window.
		/// </summary>
		readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tlt-" + Guid.NewGuid())).FullName;
		readonly string m_Motors, m_Alarms, m_Empty;
		readonly MainView m_View;
		/// <summary>
		/// Saved because a test changes this user setting, and Dispose writes it back so later
		/// tests see the original page size.
		/// </summary>
		readonly int m_RowsInPage = TeltaRio.Properties.Settings.Default.NumberOfRowsInPage;

		/// <summary>A project whose folder holds a Motors table (3 rows), one without rows and an alarms log made by 012's writer, open in the window.</summary>
		public TeltaRioTableTests()
		{
			string card = Directory.CreateDirectory(Path.Combine(m_Dir, "card")).FullName;
			m_Motors = Path.Combine(card, "motors.usd");
			m_Alarms = Path.Combine(card, "alarms.usd");
			clsSdObjects writer = new clsSdObjects();
			writer.CreateSdObject(m_Motors, BelraRexTests.Motors(LantaBexTests.MotorsRow(-300, 1, "ab", 366101), LantaBexTests.MotorsRow(1200, 2, "wxyz", 0), LantaBexTests.MotorsRow(7, 3, "c", 100)));
			// Each file's write is ended with StopWriteSession before the next CreateSdObject.
			writer.StopWriteSession();
			m_Empty = Path.Combine(card, "empty.usd");
			// The table design with no rows, for the empty-table test.
			writer.CreateSdObject(m_Empty, BelraRexTests.Motors());
			writer.StopWriteSession();
			writer.CreateSdObject(m_Alarms, BelraRexTests.Alarms(BelraRexTests.Alarm(3, 17, "Overheat", "Boiler", "High", 0x25)));
			writer.StopWriteSession();
			string project = Path.Combine(m_Dir, "Plant.sddp");
			SdDataProject sdp = new SdDataProject();
			sdp.Folders.Add(new SdDataFolder() { Path = card, Alias = "Card" });
			sdp.Save(project);

			// DoEvents lets the shown window finish loading the project before a test looks up
			// tree nodes.
			m_View = new MainView(project);
			m_View.Show();
			Application.DoEvents();
		}

		public void Dispose()
		{
			TeltaRio.Properties.Settings.Default.NumberOfRowsInPage = m_RowsInPage;
			m_View.Dispose();
			Directory.Delete(m_Dir, true);
		}

		[Fact]
		public void TableFromTheTreeIsShownPageByPage()
		{
			// At two rows per page, the three Motors rows split into pages of 2 and 1.
			TeltaRio.Properties.Settings.Default.NumberOfRowsInPage = 2;
			Select(m_Motors);
			UltraGrid grid = Grid();
			// The two-field Boolean column shows as one grid column per field, with the field
			// index in brackets; these captions have no type, unlike the Excel ones.
			Assert.Equal(new[] { "Row # ", "Speed", "On (0)", "On (1)", "Label", "Delay" }, grid.DisplayLayout.Bands[0].Columns.Select(c => c.Header.Caption));
			Assert.Equal(new[] { "0", "1" }, Column(grid, 0));
			Assert.Equal(new[] { "ab", "wxyz" }, Column(grid, 4));

			Item(m_View, "btnNextPage").PerformClick();
			Assert.Equal(new[] { "2" }, Column(Grid(), 0));
			// The second page is the last, so Next is disabled.
			Assert.False(Item(m_View, "btnNextPage").Enabled);

			Select(m_Alarms);
			Assert.Equal(new[] { "Overheat" }, Column(Grid(), 5));
			// grid still refers to the Motors grid.
			Assert.True(grid.IsDisposed);	// with the table view it was on

			Select(Path.GetDirectoryName(m_Motors));
			// A folder node shows no table, so there is nothing to print.
			Assert.Empty(Controls(m_View).OfType<UltraGrid>());
			Assert.False(Item(m_View, "toolPrint").Enabled);
		}

		[Fact]
		public void TableWithoutRowsShowsItsColumnsOnly()
		{
			Select(m_Empty);

			// Six columns: row number, Speed, the two On fields, Label and Delay.
			Assert.Equal(6, Grid().DisplayLayout.Bands[0].Columns.Count);
			Assert.Equal(0, Grid().Rows.Count);
			Assert.False(Item(m_View, "btnNextPage").Enabled);
		}

		[Fact]
		public void ExportToExcelWritesTheTableRows()
		{
			string xlsx = Path.Combine(m_Dir, "motors.xlsx");
			Select(m_Motors);

			// The save dialog gets the path and then the report box is closed; Answer fails if
			// either never opens.
			Answer(() => Item(m_View, "toolExportToExcel").PerformClick(),
				f => Save(f, "Destination Excel File", xlsx),
				f => Report(f, "Export to Excel report"));

			using (XLWorkbook book = new XLWorkbook(xlsx))
			{
				IXLWorksheet sheet = book.Worksheets.First();
				// Excel headers add the type and field count, and each split field keeps that full
				// header plus its index.
				Assert.Equal(new[] { "Row # ", "Speed (Short, 1)", "On (Boolean, 2) (0)", "On (Boolean, 2) (1)", "Label (String, 1)", "Delay (Timer, 1)" }, sheet.Row(1).Cells(1, 6).Select(c => c.GetString()));
				// Sheet row 4 is the third data row after the header: MotorsRow(7, 3, "c", 100)
				// gives both On fields 1 and a delay of 00:00:01.00.
				Assert.Equal(new[] { "2", "7", "1", "1", "c", "00:00:01.00" }, sheet.Row(4).Cells(1, 6).Select(c => c.GetString()));
			}
		}

		[Fact]
		public void ExportToCsvWritesTheTableRows()
		{
			string csv = Path.Combine(m_Dir, "motors.csv");
			Select(m_Motors);

			Answer(() => Item(m_View, "toolExportToCSV").PerformClick(),
				f => Save(f, "Destination CSV File", csv),
				f => Report(f, "Export to CSV file report"));

			// The CSV uses the current culture's list separator, so the expected lines are joined
			// with it.
			string sep = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			string[] lines = File.ReadAllLines(csv);
			Assert.Equal(string.Join(sep, "Row # ", "Speed", "On (0)", "On (1)", "Label", "Delay"), lines[0]);
			// lines[2] is the second data row, and 4 lines are the header plus three rows.
			Assert.Equal(string.Join(sep, "1", "1200", "0", "1", "wxyz", "00:00:00.00"), lines[2]);
			Assert.Equal(4, lines.Length);
		}

		[Fact]
		public void PrintPreviewsTheChosenRowsAndColumns()
		{
			Select(m_Motors);
			UltraGrid grid = Grid();
			List<UltraGridRow> rows = new List<UltraGridRow>();
			UltraGridLayout layout = null;
			// The handlers record each row the grid initializes and the print layout, so the test
			// can read which rows and columns the preview hides.
			grid.InitializeRow += (s, e) => rows.Add(e.Row);
			grid.InitializePrintPreview += (s, e) => layout = e.PrintLayout;
			int[] printed = null;
			string[] columns = null;
			int pages = 0;

			Answer(() => Item(m_View, "toolPrint").PerformClick(),
				f =>
				{
					if (!(f is PrintDataGrid.PrintOptions)) return false;
					// Asks for the 1-based rows 2 to 3 and unchecks item 4, Label, then accepts.
					f.Controls.Find("txtTitle", true)[0].Text = "Motors";
					((RadioButton)f.Controls.Find("rdoRowsRange", true)[0]).Checked = true;
					((NumericUpDown)f.Controls.Find("numFrom", true)[0]).Value = 2;
					((NumericUpDown)f.Controls.Find("numTo", true)[0]).Value = 3;
					((CheckedListBox)f.Controls.Find("chklstColumns", true)[0]).SetItemChecked(4, false);
					((Button)f.AcceptButton).PerformClick();
					return true;
				},
				f =>
				{
					if (f.Text != "Print Preview") return false;
					// Rows outside the range are hidden, so the visible ones are the 0-based
					// indexes 1 and 2.
					printed = rows.Where(r => !r.Hidden).Select(r => r.Index).ToArray();
					columns = layout.Bands[0].Columns.Where(c => !c.Hidden).Select(c => c.Header.Caption).ToArray();
					// Each PictureBox in the preview form is counted as a page.
					pages = Controls(f).OfType<PictureBox>().Count();
					f.Close();
					return true;
				});

			Assert.Equal(new[] { 1, 2 }, printed);
			Assert.Equal(new[] { "Row # ", "Speed", "On (0)", "On (1)", "Delay" }, columns);
			Assert.Equal(1, pages);
		}

		#region Helpers
		void Select(string path)
		{
			Select(m_View, path);
		}

		/// <summary>Selects the tree node of a path, as a click on it does.</summary>
		internal static void Select(MainView view, string path)
		{
			TreeView tree = Controls(view).OfType<TreeView>().Single();
			// Nodes.Find matches node keys, so a file node's key must be its full path, and Single
			// fails if the path is missing or appears twice; DoEvents lets the selection handlers
			// swap the view.
			tree.SelectedNode = tree.Nodes.Find(path, true).Single();
			Application.DoEvents();
		}

		UltraGrid Grid()
		{
			// Single fails unless exactly one grid is on the window.
			return Controls(m_View).OfType<UltraGrid>().Single();
		}

		static string[] Column(UltraGrid grid, int index)
		{
			return grid.Rows.Select(r => r.Cells[index].Text).ToArray();
		}

		/// <summary>Answers the save dialog titled title with the file path.</summary>
		internal static bool Save(Form f, string title, string path)
		{
			if (f.Text != title) return false;
			// The file name box is the visible, enabled, editable drop-down; the button is matched
			// with its & mnemonic removed.
			Controls(f).OfType<ComboBox>().First(c => c.Visible && c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
			Controls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
			return true;
		}

		static ToolStripItem Item(Form view, string name)
		{
			// Only top-level tool strip items are searched, not items inside drop-downs.
			return Controls(view).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).First(i => i.Name == name);
		}

		static IEnumerable<Control> Controls(Control parent)
		{
			// Depth-first walk over all descendants, each parent yielded before its children.
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Controls(child))
					yield return grandChild;
			}
		}

		/// <summary>Closes the message box captioned caption.</summary>
		internal static bool Report(Form f, string caption)
		{
			if (f.Text != caption) return false;
			// Setting DialogResult on a modal form closes it.
			f.DialogResult = DialogResult.OK;
			return true;
		}

		/// <summary>Runs act; the modal forms it shows get the answers in turn (an answer that returns false waits for the next form).</summary>
		internal static void Answer(Action act, params Func<Form, bool>[] answers)
		{
			int next = 0;
			// A Windows Forms Timer ticks on the UI thread and keeps ticking while act waits in
			// ShowDialog, because the modal loop pumps messages.
			using (Timer timer = new Timer() { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// The last visible modal form is taken as the newest, so a report box shown
					// after the save dialog closes gets the next answer.
					Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
					if (form != null && next < answers.Length && answers[next](form))
						next++;
				};
				timer.Start();
				act();
			}
			// Every answer must have been used once act returns; a dialog that never opened fails
			// here.
			Assert.Equal(answers.Length, next);
		}
		#endregion
	}
}
