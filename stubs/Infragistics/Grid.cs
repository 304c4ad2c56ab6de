// Stand-in for Infragistics' data grid (Infragistics.Win.UltraWinGrid): an UltraGrid is a
// DataGridView inside a Control, bound to a DataTable, with the grid's own names for rows, cells,
// columns, selection, the active row, double-click and Copy (the selected rows or cells as
// tab-separated text, without headers). Layout and appearance settings are plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Wraps a WinForms DataGridView in a Control and exposes it through the grid's own shapes. The
	/// column, row, cell and selection collections read the inner grid on each access and hand out
	/// new wrapper objects, so two wrappers of one row are never the same instance. Binding, the
	/// active row, copying and double-click all run on that inner grid.
	/// </summary>
	public enum GradientStyle { Default, None, Vertical, Horizontal, BackwardDiagonal, ForwardDiagonal, Elliptical, Rectangular, Circular }

	public partial class FontData
	{
		public string BoldAsString { get; set; }
		public string Name { get; set; }
		public float SizeInPoints { get; set; }
	}

	public partial class Appearance
	{
		FontData m_FontData;
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public FontData FontData { get { return m_FontData ?? (m_FontData = new FontData()); } }
		public Alpha ThemedElementAlpha { get; set; }
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public enum AllowMultiCellOperation { None = 0, Copy = 1, CopyWithHeaders = 2, Cut = 4, Delete = 8, Paste = 16, Undo = 32, Redo = 64, All = 127 }

	public enum RowSelectorNumberStyle { Default, None, DataRowIndex, ListIndex, RowIndex, VisibleIndex }

	public enum ColumnAutoSizeMode { Default, None, VisibleRows, SiblingRowsOnly, AllRowsInBand }

	public enum PerformAutoSizeType { None, VisibleRows, AllRowsInBand }

	public enum CellClickAction { Default, Edit, RowSelect, CellSelect, EditAndSelectText }

	public enum UltraGridAction { Copy, Cut, Paste, Undo, Redo, DeleteCells }

	public enum AutoFitStyle { None, ResizeAllColumns, ExtendLastColumn }

	public enum AllowColMoving { Default, NotAllowed, WithinBand, WithinGroup }

	public enum AllowColSwapping { Default, NotAllowed, WithinBand, WithinGroup }

	public enum GroupBySummaryDisplayStyle { Default, Text, SummaryCells, SummaryCellsAlwaysBelowDescription }

	public enum SelectType { Default, None, Single, Extended, SingleAutoDrag, ExtendedAutoDrag }

	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }

	public enum ScrollStyle { Deferred, Immediate }

	public delegate void DoubleClickCellEventHandler(object sender, DoubleClickCellEventArgs e);

	public partial class DoubleClickCellEventArgs : EventArgs
	{
		public DoubleClickCellEventArgs(UltraGridCell cell) { Cell = cell; }
		public UltraGridCell Cell { get; private set; }
	}

	public partial class UltraGridOverride
	{
		public AllowColMoving AllowColMoving { get; set; }
		public AllowColSwapping AllowColSwapping { get; set; }
		public Appearance CardAreaAppearance { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public GroupBySummaryDisplayStyle GroupBySummaryDisplayStyle { get; set; }
		public Appearance HeaderAppearance { get; set; }
		public Appearance RowSelectorAppearance { get; set; }
		public DefaultableBoolean RowSelectors { get; set; }
		public Appearance SelectedRowAppearance { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public RowSelectorNumberStyle RowSelectorNumberStyle { get; set; }
		/// <summary>Which clipboard actions PerformAction carries out.</summary>
		public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
	}

	public partial class UltraGridLayout
	{
		internal UltraGridLayout(UltraGrid grid)
		{
			Override = new UltraGridOverride();
			Bands = new BandsCollection(grid);
		}

		public Appearance Appearance { get; set; }
		public AutoFitStyle AutoFitStyle { get; set; }
		public int MaxColScrollRegions { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public UltraGridOverride Override { get; private set; }
		public BandsCollection Bands { get; private set; }
	}

	/// <summary>The grid shows one flat band: Bands[0].</summary>
	public partial class BandsCollection
	{
		readonly UltraGridBand m_Band;
		internal BandsCollection(UltraGrid grid) { m_Band = new UltraGridBand(grid); }
		/// <summary>
		/// Only index 0 is accepted and Count is fixed at 1, so the stub has one flat band and no
		/// child bands, unlike Infragistics, where a hierarchical data source gives a band per
		/// level.
		/// </summary>
		public UltraGridBand this[int index]
		{
			get
			{
				if (index != 0) throw new ArgumentOutOfRangeException("index");
				return m_Band;
			}
		}
		public int Count { get { return 1; } }
	}

	public partial class UltraGridBand
	{
		internal UltraGridBand(UltraGrid grid) { Columns = new ColumnsCollection(grid); }
		public ColumnsCollection Columns { get; private set; }
	}

	public partial class ColumnsCollection : IEnumerable<UltraGridColumn>
	{
		readonly UltraGrid m_Grid;
		internal ColumnsCollection(UltraGrid grid) { m_Grid = grid; }
		public int Count { get { return m_Grid.InnerGrid.Columns.Count; } }
		public UltraGridColumn this[int index] { get { return new UltraGridColumn(m_Grid.InnerGrid.Columns[index]); } }
		public IEnumerator<UltraGridColumn> GetEnumerator()
		{
			return m_Grid.InnerGrid.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.Index).Select(c => new UltraGridColumn(c)).ToList().GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public partial class UltraGridColumn
	{
		internal readonly DataGridViewColumn m_Column;
		internal UltraGridColumn(DataGridViewColumn column) { m_Column = column; }

		public int Index { get { return m_Column.Index; } }
		public int Width { get { return m_Column.Width; } set { m_Column.Width = value; } }
		public ColumnAutoSizeMode AutoSizeMode { get; set; }
		public CellClickAction CellClickAction { get; set; }
		internal string HeaderText { get { return m_Column.HeaderText; } }

		/// <summary>The width that fits the column's cell texts, and its header when asked.</summary>
		public int CalculateAutoResizeWidth(PerformAutoSizeType type, bool includeHeader)
		{
			DataGridView grid = m_Column.DataGridView;
			int width = includeHeader ? TextRenderer.MeasureText(m_Column.HeaderText, grid.ColumnHeadersDefaultCellStyle.Font ?? grid.Font).Width : 0;
			foreach (DataGridViewRow row in grid.Rows)
			{
				width = Math.Max(width, TextRenderer.MeasureText(Convert.ToString(row.Cells[m_Column.Index].Value), grid.Font).Width);
			}
			return width + 12;
		}
	}

	public partial class UltraGridRow
	{
		internal readonly DataGridViewRow m_Row;
		internal UltraGridRow(DataGridViewRow row) { m_Row = row; }

		public int Index { get { return m_Row.Index; } }
		public bool Selected { get { return m_Row.Selected; } set { m_Row.Selected = value; } }
		public CellsCollection Cells { get { return new CellsCollection(this); } }
	}

	public partial class CellsCollection
	{
		readonly UltraGridRow m_Row;
		internal CellsCollection(UltraGridRow row) { m_Row = row; }
		public int Count { get { return m_Row.m_Row.Cells.Count; } }
		public UltraGridCell this[int index] { get { return new UltraGridCell(m_Row.m_Row.Cells[index]); } }
	}

	public partial class UltraGridCell
	{
		internal readonly DataGridViewCell m_Cell;
		internal UltraGridCell(DataGridViewCell cell) { m_Cell = cell; }

		public bool Selected { get { return m_Cell.Selected; } set { m_Cell.Selected = value; } }
		public UltraGridRow Row { get { return new UltraGridRow(m_Cell.OwningRow); } }
		public UltraGridColumn Column { get { return new UltraGridColumn(m_Cell.OwningColumn); } }
		public object Value { get { return m_Cell.Value; } }
		public string Text { get { return m_Cell.Value == null || m_Cell.Value == DBNull.Value ? "" : m_Cell.Value.ToString(); } }
	}

	public partial class RowsCollection : IEnumerable<UltraGridRow>
	{
		readonly UltraGrid m_Grid;
		internal RowsCollection(UltraGrid grid) { m_Grid = grid; }
		public int Count { get { return m_Grid.InnerGrid.Rows.Count; } }
		public UltraGridRow this[int index] { get { return new UltraGridRow(m_Grid.InnerGrid.Rows[index]); } }
		/// <summary>Every row, as an array whose elements are UltraGridRows.</summary>
		public object[] All { get { return this.ToArray(); } }
		public IEnumerator<UltraGridRow> GetEnumerator()
		{
			return m_Grid.InnerGrid.Rows.Cast<DataGridViewRow>().Select(r => new UltraGridRow(r)).ToList().GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>
	/// The selected rows, in row order. Enumerating takes a snapshot, so rows can be deselected
	/// inside a foreach.
	/// </summary>
	public partial class SelectedRowsCollection : IEnumerable<UltraGridRow>
	{
		readonly UltraGrid m_Grid;
		internal SelectedRowsCollection(UltraGrid grid) { m_Grid = grid; }
		List<UltraGridRow> items()
		{
			return m_Grid.InnerGrid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => new UltraGridRow(r)).ToList();
		}
		public int Count { get { return m_Grid.InnerGrid.SelectedRows.Count; } }
		public UltraGridRow this[int index] { get { return items()[index]; } }
		public void AddRange(UltraGridRow[] rows)
		{
			foreach (var row in rows) row.Selected = true;
		}
		public IEnumerator<UltraGridRow> GetEnumerator() { return items().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>
	/// The cells selected on their own (not as part of a selected row), in row then column order.
	/// Enumerating takes a snapshot.
	/// </summary>
	public partial class SelectedCellsCollection : IEnumerable<UltraGridCell>
	{
		readonly UltraGrid m_Grid;
		internal SelectedCellsCollection(UltraGrid grid) { m_Grid = grid; }
		List<UltraGridCell> items()
		{
			return m_Grid.InnerGrid.SelectedCells.Cast<DataGridViewCell>().Where(c => !c.OwningRow.Selected)
				.OrderBy(c => c.RowIndex).ThenBy(c => c.ColumnIndex).Select(c => new UltraGridCell(c)).ToList();
		}
		public int Count { get { return items().Count; } }
		public UltraGridCell this[int index] { get { return items()[index]; } }
		public IEnumerator<UltraGridCell> GetEnumerator() { return items().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public partial class Selected
	{
		internal Selected(UltraGrid grid)
		{
			Rows = new SelectedRowsCollection(grid);
			Cells = new SelectedCellsCollection(grid);
		}
		public SelectedRowsCollection Rows { get; private set; }
		public SelectedCellsCollection Cells { get; private set; }
	}

	public partial class UltraGrid : Control, ISupportInitialize
	{
		readonly DataGridView m_Grid = new DataGridView();
		object m_DataSource;

		public UltraGrid()
		{
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.AllowUserToAddRows = false;
			m_Grid.AllowUserToDeleteRows = false;
			m_Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			m_Grid.MultiSelect = true;
			// Copying is the grid's PerformAction, as AllowMultiCellOperations allows.
			m_Grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
			m_Grid.RowHeadersWidth = 50;
			m_Grid.BackgroundColor = SystemColors.Window;
			m_Grid.KeyDown += (s, e) => OnKeyDown(e);
			m_Grid.CellDoubleClick += m_Grid_CellDoubleClick;
			m_Grid.RowPostPaint += m_Grid_RowPostPaint;
			Controls.Add(m_Grid);

			DisplayLayout = new UltraGridLayout(this);
			Rows = new RowsCollection(this);
			Selected = new Selected(this);
		}

		internal DataGridView InnerGrid { get { return m_Grid; } }

		public UltraGridLayout DisplayLayout { get; private set; }
		public RowsCollection Rows { get; private set; }
		public Selected Selected { get; private set; }
		public event DoubleClickCellEventHandler DoubleClickCell;

		public object DataSource
		{
			get { return m_DataSource; }
			set { SetDataBinding(value, ""); }
		}

		/// <summary>Shows the rows of dataSource (e.g. a DataTable), one column per data column.</summary>
		public void SetDataBinding(object dataSource, string dataMember)
		{
			if (m_DataSource is DataTable) ((DataTable)m_DataSource).ColumnChanged -= dataSource_ColumnChanged;
			m_DataSource = dataSource;
			if (dataSource is DataTable) ((DataTable)dataSource).ColumnChanged += dataSource_ColumnChanged;
			m_Grid.DataSource = null;
			m_Grid.DataMember = dataMember ?? "";
			m_Grid.DataSource = dataSource;
			// Rows keep the data source's order, so a row's Index is its index in the data.
			foreach (DataGridViewColumn c in m_Grid.Columns)
			{
				c.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}

		// A value set in the data while its cell is being edited shows in the editor, so ending
		// the edit keeps it.
		void dataSource_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (m_Grid.IsCurrentCellInEditMode) m_Grid.RefreshEdit();
		}

		public UltraGridRow ActiveRow
		{
			get { return m_Grid.CurrentRow == null ? null : new UltraGridRow(m_Grid.CurrentRow); }
			set
			{
				if (value == null || m_Grid.Columns.Count == 0) return;
				// Moving the current cell leaves the selection as it was.
				var selectedRows = m_Grid.SelectedRows.Cast<DataGridViewRow>().ToList();
				var selectedCells = m_Grid.SelectedCells.Cast<DataGridViewCell>().ToList();
				m_Grid.CurrentCell = value.m_Row.Cells[0];
				m_Grid.ClearSelection();
				foreach (var r in selectedRows) r.Selected = true;
				foreach (var c in selectedCells) if (!selectedRows.Contains(c.OwningRow)) c.Selected = true;
			}
		}

		/// <summary>
		/// Copy puts the selected rows (or else the selected cells) on the clipboard: cell texts
		/// separated by tabs, one line per row, no header line.
		/// </summary>
		public bool PerformAction(UltraGridAction action)
		{
			// Only Copy is carried out: Cut, Paste, Undo, Redo and DeleteCells return false here,
			// whereas Infragistics performs them when AllowMultiCellOperations allows. Header
			// lines are never copied, even with CopyWithHeaders.
			if (action != UltraGridAction.Copy || (DisplayLayout.Override.AllowMultiCellOperations & AllowMultiCellOperation.Copy) == 0)
			{
				return false;
			}

			var sb = new StringBuilder();
			if (Selected.Rows.Count > 0)
			{
				foreach (var row in Selected.Rows)
				{
					sb.Append(string.Join("\t", Enumerable.Range(0, row.Cells.Count).Select(i => row.Cells[i].Text))).Append("\r\n");
				}
			}
			else
			{
				foreach (var line in Selected.Cells.GroupBy(c => c.Row.Index))
				{
					sb.Append(string.Join("\t", line.Select(c => c.Text))).Append("\r\n");
				}
			}

			if (sb.Length == 0) return false;
			Clipboard.SetText(sb.ToString());
			return true;
		}

		public void BeginInit() { }
		public void EndInit() { }

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			m_Grid.ContextMenuStrip = ContextMenuStrip;
			base.OnContextMenuStripChanged(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			m_Grid.Focus();
		}

		void m_Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && DoubleClickCell != null)
			{
				DoubleClickCell(this, new DoubleClickCellEventArgs(new UltraGridCell(m_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex])));
			}
		}

		// The row selectors show row numbers from 1 unless RowSelectorNumberStyle is None/Default.
		void m_Grid_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			var style = DisplayLayout.Override.RowSelectorNumberStyle;
			// All other styles number rows by their position in the inner grid plus one, so
			// DataRowIndex, ListIndex, RowIndex and VisibleIndex look alike here, while
			// Infragistics tells them apart; VisibleIndex, for one, skips hidden rows.
			if (style == RowSelectorNumberStyle.None || style == RowSelectorNumberStyle.Default) return;
			var bounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, m_Grid.RowHeadersWidth - 4, e.RowBounds.Height);
			TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), m_Grid.Font, bounds, SystemColors.ControlText,
				TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
		}
	}
}
