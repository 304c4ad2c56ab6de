// Stand-in for Xceed Grid for .NET (Xceed.Grid), which is not to be had here; written from the calls
// of 011 Evteria.TrendChart (CustomGrid, GridLogic, Presenter). A GridControl painted with GDI+:
// a column header row, then the data rows grouped by the value of GroupTemplates[0].GroupBy, each
// group under a header row made from the template's GroupManagerRow (its mouse handlers included).
// A mouse press selects the data row under it and raises the mouse events of the cell or header row.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Collections;

namespace Xceed.Grid.Collections
{
	public partial class CellCollection : List<Cell>
	{
		public Cell this[string fieldName] { get { return Find(c => c.ParentColumn.FieldName == fieldName); } }
	}

	public partial class DataRowCollection : List<DataRow>
	{
		private readonly GridControl m_grid;
		internal DataRowCollection(GridControl grid) { m_grid = grid; }

		/// <summary>Adds a row with one empty cell per column, made from the grid's DataRowTemplate.</summary>
		public DataRow AddNew()
		{
			DataRow row = m_grid.DataRowTemplate.CopyTemplate(new DataRow());
			row.Grid = m_grid;
			foreach (Column column in m_grid.Columns)
				row.Cells.Add(new Cell(column, row));
			Add(row);
			return row;
		}

		public new bool Remove(DataRow row)
		{
			m_grid.Invalidate();
			return base.Remove(row);
		}
	}
}

namespace Xceed.Grid
{
	public static partial class Licenser
	{
		public static string LicenseKey { get; set; }
	}

	public enum GridScrollBars { None, Horizontal, Vertical, Both }
	public enum HorizontalAlignment { Left, Center, Right }
	public enum VerticalAlignment { Top, Center, Bottom }
	public enum SortDirection { None, Ascending, Descending }

	public partial class Margin
	{
		public bool Visible { get; set; }
		public int Width { get; set; }
		public Color BackColor { get; set; }
	}

	public partial class Column
	{
		public string FieldName { get; private set; }
		public Type DataType { get; private set; }
		public string Title { get; set; }
		public int Width { get; set; }
		public int VisibleIndex { get; set; }
		public string FormatSpecifier { get; set; }
		public bool ReadOnly { get; set; }
		public object Tag { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public SortDirection SortDirection { get; set; }

		public void Initialize(string fieldName, Type dataType)
		{
			FieldName = fieldName;
			DataType = dataType;
			if (Title == null)
				Title = fieldName;
		}
	}

	public partial class Cell
	{
		private object m_value;
		internal Cell(Column column, Row parentRow) { ParentColumn = column; ParentRow = parentRow; }

		public Column ParentColumn { get; private set; }
		public Row ParentRow { get; private set; }
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;

		public object Value
		{
			get { return m_value; }
			set { m_value = value; ParentRow.Invalidate(); }
		}

		internal void RaiseMouse(bool down, MouseEventArgs e)
		{
			MouseEventHandler handler = down ? MouseDown : MouseUp;
			if (handler != null)
				handler(this, e);
		}
	}

	public partial class Row : ISupportInitialize
	{
		internal GridControl Grid;
		public object Tag { get; set; }
		public Font Font { get; set; }
		public Color ForeColor { get; set; }
		public int Height { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;

		public void BeginInit() { }
		public void EndInit() { }

		internal void Invalidate()
		{
			if (Grid != null)
				Grid.Invalidate();
		}

		internal void RaiseMouse(bool down, MouseEventArgs e)
		{
			MouseEventHandler handler = down ? MouseDown : MouseUp;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>A copy of this template row, its look and its mouse handlers.</summary>
		internal T CopyTemplate<T>(T copy) where T : Row
		{
			Row row = copy;
			row.Font = Font; row.ForeColor = ForeColor; row.Height = Height;
			row.HorizontalAlignment = HorizontalAlignment; row.VerticalAlignment = VerticalAlignment;
			row.MouseDown = MouseDown; row.MouseUp = MouseUp;
			return copy;
		}
	}

	public partial class CellRow : Row
	{
		public CellCollection Cells { get; } = new CellCollection();
	}

	public partial class DataRow : CellRow
	{
		public bool ShowTreeLine { get; set; }
		public void BeginEdit() { }
		public void EndEdit() { Invalidate(); }
	}

	public partial class ColumnManagerRow : Row
	{
	}

	public partial class GroupManagerRow : Row
	{
		internal Group ParentGroup;
		public GroupManagerRow() { Font = Control.DefaultFont; ForeColor = SystemColors.ControlText; Height = 20; }
		public bool IsSelected { get; set; }
		public string Title { get { return ParentGroup == null ? string.Empty : ParentGroup.Title; } }
	}

	public partial class Group
	{
		public string GroupBy { get; set; }
		public string Title { get; set; }
		public List<GroupManagerRow> HeaderRows { get; } = new List<GroupManagerRow>();
		public Margin SideMargin { get; } = new Margin();
		internal object Key;
	}

	public partial class GridControl : Control, ISupportInitialize
	{
		private readonly Dictionary<object, Group> m_groups = new Dictionary<object, Group>();

		public GridControl()
		{
			DataRows = new DataRowCollection(this);
			DataRowTemplate = new DataRow();
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
			BackColor = SystemColors.Window;
		}

		public bool AllowCellNavigation { get; set; }
		public bool ClipCurrentCellSelection { get; set; }
		public BorderStyle BorderStyle { get; set; }
		public Color GridLineBackColor { get; set; }
		public Color GridLineColor { get; set; }
		public bool ReadOnly { get; set; }
		public GridScrollBars ScrollBars { get; set; }
		public SelectionMode SelectionMode { get; set; }
		public bool ShowTreeLines { get; set; }
		public bool SingleClickEdit { get; set; }
		public Margin FixedColumnSplitter { get; } = new Margin();
		public Margin RowSelectorPane { get; } = new Margin();
		public Margin SideMargin { get; } = new Margin();
		public List<Column> Columns { get; } = new List<Column>();
		public List<Column> SortedColumns { get; } = new List<Column>();
		public List<Row> FixedHeaderRows { get; } = new List<Row>();
		public List<Group> GroupTemplates { get; } = new List<Group>();
		public DataRow DataRowTemplate { get; set; }
		public DataRowCollection DataRows { get; private set; }
		public List<Row> SelectedRows { get; } = new List<Row>();
		public Row CurrentRow { get; set; }

		public void BeginInit() { }
		public void EndInit() { Invalidate(); }
		public void UpdateGrouping() { Invalidate(); }

		/// <summary>
		/// One group per value of the GroupBy cell, in ascending order; a group keeps its Title
		/// while rows with its value remain.
		/// </summary>
		public List<Group> Groups
		{
			get
			{
				List<Group> groups = new List<Group>();
				if (GroupTemplates.Count == 0)
					return groups;
				Group template = GroupTemplates[0];
				SortedSet<object> keys = new SortedSet<object>(Comparer<object>.Default);
				foreach (DataRow row in DataRows)
					if (row.Cells[template.GroupBy] != null && row.Cells[template.GroupBy].Value != null)
						keys.Add(row.Cells[template.GroupBy].Value);
				foreach (object key in keys)
				{
					Group group;
					if (!m_groups.TryGetValue(key, out group))
					{
						group = new Group { GroupBy = template.GroupBy, Title = key.ToString(), Key = key };
						foreach (GroupManagerRow header in template.HeaderRows)
							group.HeaderRows.Add(header.CopyTemplate(new GroupManagerRow { ParentGroup = group, Grid = this }));
						m_groups[key] = group;
					}
					groups.Add(group);
				}
				return groups;
			}
		}

		private List<Column> prvVisibleColumns()
		{
			List<Column> columns = new List<Column>(Columns);
			columns.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
			return columns;
		}

		private int prvRowHeight(Row row)
		{
			return row.Height > 0 ? row.Height : (row.Font ?? Font).Height + 6;
		}

		/// <summary>The rows in display order with their bounds: header rows, then each group's header and rows.</summary>
		private List<KeyValuePair<Rectangle, Row>> prvLayout()
		{
			List<KeyValuePair<Rectangle, Row>> layout = new List<KeyValuePair<Rectangle, Row>>();
			int y = 0;
			Action<Row> place = row => { int h = prvRowHeight(row); layout.Add(new KeyValuePair<Rectangle, Row>(new Rectangle(0, y, Width, h), row)); y += h; };
			FixedHeaderRows.ForEach(place);
			List<Group> groups = Groups;
			if (groups.Count == 0)
				DataRows.ForEach(place);
			foreach (Group group in groups)
			{
				group.HeaderRows.ForEach(place);
				foreach (DataRow row in DataRows)
					if (Equals(row.Cells[group.GroupBy].Value, group.Key))
						place(row);
			}
			return layout;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			List<Column> columns = prvVisibleColumns();
			foreach (KeyValuePair<Rectangle, Row> item in prvLayout())
			{
				Rectangle bounds = item.Key;
				Row row = item.Value;
				Font font = row.Font ?? Font;
				if (row is GroupManagerRow)
				{
					g.FillRectangle(SystemBrushes.Control, bounds);
					TextRenderer.DrawText(g, ((GroupManagerRow)row).Title, font, bounds, row.ForeColor,
						TextFormatFlags.Left | (row.VerticalAlignment == VerticalAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter));
					continue;
				}
				g.FillRectangle(row is ColumnManagerRow ? SystemBrushes.Control : SelectedRows.Contains(row) ? Brushes.LightSteelBlue : SystemBrushes.Window, bounds);
				int x = 0;
				foreach (Column column in columns)
				{
					Rectangle cellBounds = new Rectangle(x, bounds.Y, column.Width, bounds.Height);
					x += column.Width;
					if (row is ColumnManagerRow)
					{
						TextRenderer.DrawText(g, column.Title, font, cellBounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
						g.DrawRectangle(SystemPens.ControlDark, cellBounds);
						continue;
					}
					object value = ((DataRow)row).Cells[column.FieldName].Value;
					if (value is bool)
						ControlPaint.DrawCheckBox(g, new Rectangle(cellBounds.X, cellBounds.Y + (cellBounds.Height - 10) / 2, 10, 10), (bool)value ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
					else if (value != null)
						TextRenderer.DrawText(g, value is IFormattable ? ((IFormattable)value).ToString(column.FormatSpecifier, null) : value.ToString(),
							font, cellBounds, SystemColors.WindowText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
				}
			}
		}

		private void prvMouse(bool down, MouseEventArgs e)
		{
			foreach (KeyValuePair<Rectangle, Row> item in prvLayout())
			{
				if (!item.Key.Contains(e.Location))
					continue;
				DataRow dataRow = item.Value as DataRow;
				if (dataRow == null)
				{
					// A right click on a header row opens the menu its MouseDown handler set.
					if (!down && e.Button == MouseButtons.Right && item.Value is GroupManagerRow && ContextMenuStrip != null)
						ContextMenuStrip.Show(this, e.Location);
					item.Value.RaiseMouse(down, e);
					break;
				}
				if (down)
				{
					SelectedRows.Clear();
					SelectedRows.Add(dataRow);
					CurrentRow = dataRow;
				}
				int x = 0;
				foreach (Column column in prvVisibleColumns())
				{
					x += column.Width;
					if (e.X < x)
					{
						dataRow.Cells[column.FieldName].RaiseMouse(down, e);
						break;
					}
				}
				break;
			}
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			prvMouse(true, e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			prvMouse(false, e);
		}
	}
}
