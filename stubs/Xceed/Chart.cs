// Stand-in for Xceed Chart for .NET (Xceed.Chart.*), which is not to be had here; written from the
// calls of 011 Evteria.TrendChart (CustomChartControl, frmChartToolbarConfig, Settings). The chart
// renderer is not rebuilt: ChartControl draws with GDI+ what the code sets (background, header labels,
// the line series against the X values, axis texts in the axis format, data labels, legend), and the
// DataZoomTool zooms the axes to a rectangle dragged with the left button. ChartToolbarControl shows
// its configured buttons; PrintManager.ShowDialog shows a print preview of the chart. 3-D view values,
// render device, margins mode and the like are only kept.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;
using Xceed.Chart.Core;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Standard;

namespace Xceed.Chart.GraphicsCore
{
	public enum RenderDevice { GDI, OpenGL }
	public enum LinePattern { Solid, Dot, Dash, Dot2 }
	public enum FillEffectType { Solid, Gradient }
	public enum GradientStyle { Horizontal, Vertical }
	public enum GradientVariant { Variant1, Variant2, Variant3, Variant4 }
	public enum HorzAlign { Left, Center, Right }

	public partial class FillEffect
	{
		public FillEffectType Type { get; set; }
		public Color Color { get; set; } = Color.White;
		public Color EndColor { get; set; } = Color.White;
		public GradientStyle GradientStyle { get; set; }

		/// <summary>
		/// The variant argument is ignored in this stub, so every gradient is a plain two-colour
		/// linear one at 0 or 90 degrees, unlike Xceed Chart, where the variant changes how the
		/// gradient is laid out.
		/// </summary>
		public void SetGradient(GradientStyle style, GradientVariant variant, Color beginColor, Color endColor)
		{
			Type = FillEffectType.Gradient;
			GradientStyle = style;
			Color = beginColor;
			EndColor = endColor;
		}

		internal void Fill(Graphics g, Rectangle bounds)
		{
			if (Type == FillEffectType.Solid || bounds.Width <= 0 || bounds.Height <= 0)
				using (Brush brush = new SolidBrush(Color)) g.FillRectangle(brush, bounds);
			else
				using (Brush brush = new LinearGradientBrush(bounds, Color, EndColor, GradientStyle == GradientStyle.Horizontal ? 0f : 90f))
					g.FillRectangle(brush, bounds);
		}
	}

	public partial class LineProperties
	{
		public int Width { get; set; } = 1;
		public Color Color { get; set; } = Color.Black;
		public LinePattern Pattern { get; set; }
	}

	public partial class TextProps
	{
		public Font Font { get; set; } = new Font("Arial", 8f);
		public HorzAlign HorzAlign { get; set; }
	}
}

namespace Xceed.Chart.Utilities
{
	public enum ValueFormat { General, CustomFormat }

	public partial class ValueFormatting
	{
		public ValueFormat Format { get; set; }
		public string CustomFormat { get; set; }

		internal string ToString(double value, bool dateTime)
		{
			string format = Format == ValueFormat.CustomFormat ? CustomFormat : null;
			return dateTime ? DateTime.FromOADate(value).ToString(format ?? "g") : value.ToString(format, CultureInfo.CurrentCulture);
		}
	}

	/// <summary>Makes the chart objects that the designer reads from resources: a new default object of the type.</summary>
	public partial class ChartObjectConverter : TypeConverter
	{
		private readonly Type m_type;
		public ChartObjectConverter(Type type) { m_type = type; }
		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string); }
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return Activator.CreateInstance(m_type); }
	}
}

namespace Xceed.Chart.Standard
{
	public enum ProjectionType { Flat, Perspective, Orthogonal }

	/// <summary>The 3-D view, kept and stored in user settings (public properties for the XML serializer).</summary>
	public partial class View
	{
		public float Zoom { get; set; } = 100f;
		public ProjectionType Projection { get; set; }
		public float Elevation { get; set; }
		public float Rotation { get; set; }

		public void InitFromView(View view)
		{
			Zoom = view.Zoom; Projection = view.Projection; Elevation = view.Elevation; Rotation = view.Rotation;
		}
	}

	public partial class ChartLabel
	{
		public string Text { get; set; }
		public float VerticalMargin { get; set; }
		public TextProps TextProps { get; } = new TextProps { Font = new Font("Arial", 12f, FontStyle.Bold) };
	}

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class Background
	{
		public FillEffect FillEffect { get; } = new FillEffect();
	}

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class ChartLabelCollection : List<ChartLabel>
	{
		public ChartLabel AddHeader(string text)
		{
			ChartLabel label = new ChartLabel { Text = text };
			Add(label);
			return label;
		}
	}

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class WatermarkCollection : List<object>
	{
	}
}

namespace Xceed.Chart.Core
{
	public enum StandardAxis { PrimaryY, PrimaryX, Depth }
	public enum AxisScaleMode { Numeric, DateTime }
	public enum RulerPagingMode { Relative, Absolute }
	public enum ChartWallType { Back, Floor, Left }
	public enum MarginMode { Percents, Pixels }
	public enum SeriesType { Line }
	public enum DataLabelsMode { None, AllPoints }
	public enum PointStyle { Rectangle, RectangleCorner }
	public enum LegendMode { Visible, Hidden }

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class Settings
	{
		/// <summary>
		/// The render device is only kept here; this stub always draws with GDI+, even when OpenGL
		/// is set.
		/// </summary>
		public RenderDevice RenderDevice { get; set; }
	}

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class ChartCollection : List<Chart>
	{
		public ChartCollection() { Add(new Chart()); }
	}

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class LegendCollection : List<Legend>
	{
		public LegendCollection() { Add(new Legend()); }
	}

	[TypeConverter(typeof(Utilities.ChartObjectConverter))]
	public partial class InteractivityOperationsCollection : List<object>
	{
	}

	public partial class Legend
	{
		public LegendMode Mode { get; set; }
	}

	public partial class ChartWall
	{
		public FillEffect FillEffect { get; } = new FillEffect();
	}

	/// <summary>The axis view: the zoomed range (null when the axis shows all its data).</summary>
	public partial class AxisRuler
	{
		private RulerPagingMode m_pagingMode;
		internal double? ViewBegin, ViewEnd;
		public double PageSize { get; set; }
		public RulerPagingMode PagingMode
		{
			get { return m_pagingMode; }
			set { m_pagingMode = value; ResetView(); }
		}

		internal void ResetView() { ViewBegin = ViewEnd = null; }
	}

	public partial class Axis
	{
		internal bool ShowAtBackWall;
		public bool Visible { get; set; } = true;
		public LineProperties MajorGridLine { get; } = new LineProperties { Color = Color.Gray };
		public AxisScaleMode ScaleMode { get; set; }
		public float OuterTickLength { get; set; }
		public float MinorTickLength { get; set; }
		public Utilities.ValueFormatting ValueFormatting { get; } = new Utilities.ValueFormatting();
		public TextProps Text { get; } = new TextProps();
		public bool StaggerTexts { get; set; }
		public AxisRuler Ruler { get; } = new AxisRuler();
		public List<double> MajorTicks { get; } = new List<double>();

		public void SetMajorShowAtWall(ChartWallType wall, bool show)
		{
			if (wall == ChartWallType.Back)
				ShowAtBackWall = show;
		}
	}

	public partial class DataLabels
	{
		public string Format { get; set; } = "<value>";
		public DataLabelsMode Mode { get; set; }
	}

	public partial class Markers
	{
		public bool Visible { get; set; }
		public PointStyle Style { get; set; }
	}

	public partial class Series
	{
		public string Name { get; set; }
		public DataLabels DataLabels { get; } = new DataLabels();
		public List<double> Values { get; } = new List<double>();
		public List<double> XValues { get; } = new List<double>();
		public bool UseXValues { get; set; }

		internal double X(int index) { return UseXValues ? XValues[index] : index; }
	}

	public partial class LineSeries : Series
	{
		public LineProperties LineBorder { get; } = new LineProperties();
		public Markers Markers { get; } = new Markers();
	}

	public partial class SeriesCollection : List<Series>
	{
		private readonly Chart m_chart;
		internal SeriesCollection(Chart chart) { m_chart = chart; }

		public Series Add(SeriesType type)
		{
			Series series = new LineSeries();
			Add(series);
			return series;
		}

		/// <summary>Removes every series; new data shows unzoomed.</summary>
		public new void Clear()
		{
			base.Clear();
			m_chart.Axis(StandardAxis.PrimaryX).Ruler.ResetView();
			m_chart.Axis(StandardAxis.PrimaryY).Ruler.ResetView();
		}
	}

	public partial class Chart
	{
		private readonly Dictionary<StandardAxis, Axis> m_axes = new Dictionary<StandardAxis, Axis>();
		private readonly Dictionary<ChartWallType, ChartWall> m_walls = new Dictionary<ChartWallType, ChartWall>();

		public Chart() { Series = new SeriesCollection(this); }

		public SeriesCollection Series { get; private set; }
		public Standard.View View { get; } = new Standard.View();
		/// <summary>
		/// MarginMode is only kept: prvPlotArea always reads Margins as percents of the control,
		/// even under Pixels, unlike Xceed Chart, which then takes them as pixels.
		/// </summary>
		public MarginMode MarginMode { get; set; }
		/// <summary>The plot area as left, top, width and height in percent of the control.</summary>
		public RectangleF Margins { get; set; } = new RectangleF(10f, 10f, 80f, 80f);

		public Axis Axis(StandardAxis axis)
		{
			if (!m_axes.ContainsKey(axis))
				m_axes[axis] = new Axis();
			return m_axes[axis];
		}

		public ChartWall Wall(ChartWallType wall)
		{
			if (!m_walls.ContainsKey(wall))
				m_walls[wall] = new ChartWall();
			return m_walls[wall];
		}
	}

	public partial class DataZoomTool
	{
		public int HorizontalAxisId { get; set; }
		public int VerticalAxisId { get; set; }
		public bool ClampValuesToRuler { get; set; }
		public float MinHorzPageSize { get; set; }
	}
}

namespace Xceed.Chart
{
	public static partial class Licenser
	{
		public static string LicenseKey { get; set; }
	}

	public enum ChartToolbarButtons
	{
		Separator, Add, Copy, Close, Delete, Clear, ImportExportText, ImportText, ExportText,
		ImportExportCustom, ImportCustom, ExportCustom, ImportExportDb, ImportContainerDb, ImportRawDb,
		ExportContainerDb, ExportRawDb, ImportExportTrnFile, ImportTrnFile, ExportTrnFile, New, Open, Save,
		SaveAs, SaveImage, Print, PrintPreview, PageSetup, PrintSetup, ShowWizard, ShowProperties, ShowEditors,
		ToggleMaximizePlotArea, ToggleLegend, ExportImage, Rotation, Elevation, ZoomIn, ZoomOut, ScrollLeft,
		ScrollRight, ResetView, MouseCursor
	}

	public partial class ChartToolbarButtonsArray : List<ChartToolbarButtons>
	{
		public ChartToolbarButtonsArray(object owner) { }
	}

	/// <summary>A tool strip with one button per configured value; a click raises Click.</summary>
	public partial class ChartToolbarControl : ToolStrip
	{
		private ChartToolbarButtonsArray m_buttons = new ChartToolbarButtonsArray(null);

		public ChartToolbarControl() { GripStyle = ToolStripGripStyle.Hidden; }

		public ChartControl ChartControl { get; set; }
		public float ChartSizeStep { get; set; }
		public float ElevationStep { get; set; }
		public float OffsetStep { get; set; }
		public float RotationStep { get; set; }
		public float ZoomStep { get; set; }

		public ChartToolbarButtonsArray ButtonsConfig
		{
			get { return m_buttons; }
			set
			{
				m_buttons = value;
				Items.Clear();
				foreach (ChartToolbarButtons button in value)
					Items.Add(button == ChartToolbarButtons.Separator ? (ToolStripItem)new ToolStripSeparator()
						: new ToolStripButton(button.ToString(), null, prvButtonClick) { Tag = button });
			}
		}

		/// <summary>
		/// Only Print, PrintPreview, ToggleLegend, ZoomIn and ZoomOut do anything in this stub;
		/// every other button only refreshes the chart and raises Click, unlike Xceed Chart's
		/// toolbar, whose buttons act on the chart themselves.
		/// </summary>
		private void prvButtonClick(object sender, EventArgs e)
		{
			switch ((ChartToolbarButtons)((ToolStripItem)sender).Tag)
			{
				// Both Print and PrintPreview open the same preview window in this stub; Print
				// does not send the chart straight to a printer, and printing starts only from the
				// preview's Print button.
				case ChartToolbarButtons.Print:
				case ChartToolbarButtons.PrintPreview:
					ChartControl.PrintManager.ShowDialog();
					break;
				case ChartToolbarButtons.ToggleLegend:
					ChartControl.Legends[0].Mode = ChartControl.Legends[0].Mode == LegendMode.Visible ? LegendMode.Hidden : LegendMode.Visible;
					break;
				case ChartToolbarButtons.ZoomIn:
				case ChartToolbarButtons.ZoomOut:
					// Zoom here changes View.Zoom, which Draw never reads, so the drawn chart does
					// not change in this stub, unlike Xceed Chart, where it zooms the 3-D view.
					ChartControl.Charts[0].View.Zoom += (ChartToolbarButtons)((ToolStripItem)sender).Tag == ChartToolbarButtons.ZoomIn ? ZoomStep : -ZoomStep;
					break;
			}
			ChartControl.Refresh();
			OnClick(e);
		}
	}

	public partial class PrintManager
	{
		private readonly ChartControl m_chart;
		internal PrintManager(ChartControl chart) { m_chart = chart; }

		/// <summary>
		/// Shows a print preview of the chart (a page drawn here: Mono's own preview needs an installed
		/// printer), from which it can be printed.
		/// </summary>
		public void ShowDialog()
		{
			using (Bitmap page = new Bitmap(1100, 850))
			using (Form preview = new Form { Text = "Print Preview", ClientSize = new Size(900, 720), StartPosition = FormStartPosition.CenterParent })
			{
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					m_chart.Draw(g, new Rectangle(50, 50, 1000, 750));
				}
				ToolStrip strip = new ToolStrip();
				strip.Items.Add("Print", null, (sender, e) => prvPrint());
				strip.Items.Add("Close", null, (sender, e) => preview.Close());
				preview.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = page, SizeMode = PictureBoxSizeMode.Zoom });
				preview.Controls.Add(strip);
				preview.ShowDialog(m_chart.FindForm());
			}
		}

		private void prvPrint()
		{
			using (PrintDocument document = new PrintDocument())
			using (PrintDialog dialog = new PrintDialog { Document = document })
			{
				document.PrintPage += (sender, e) => m_chart.Draw(e.Graphics, e.MarginBounds);
				if (dialog.ShowDialog() == DialogResult.OK)
					document.Print();
			}
		}
	}

	public partial class ChartControl : Control
	{
		private Point? m_dragStart, m_dragEnd;

		public ChartControl()
		{
			PrintManager = new PrintManager(this);
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
		}

		public Background Background { get; set; } = new Background();
		public ChartCollection Charts { get; set; } = new ChartCollection();
		public InteractivityOperationsCollection InteractivityOperations { get; set; } = new InteractivityOperationsCollection();
		public ChartLabelCollection Labels { get; set; } = new ChartLabelCollection();
		public LegendCollection Legends { get; set; } = new LegendCollection();
		public Core.Settings Settings { get; set; } = new Core.Settings();
		public WatermarkCollection Watermarks { get; set; } = new WatermarkCollection();
		public PrintManager PrintManager { get; private set; }

		private Rectangle prvPlotArea(Rectangle bounds)
		{
			RectangleF m = Charts[0].Margins;
			return new Rectangle(bounds.X + (int)(bounds.Width * m.X / 100), bounds.Y + (int)(bounds.Height * m.Y / 100),
				(int)(bounds.Width * m.Width / 100), (int)(bounds.Height * m.Height / 100));
		}

		/// <summary>The shown range of an axis: its zoomed view, else the span of the series' values.</summary>
		private void prvRange(Axis axis, bool x, out double min, out double max)
		{
			min = double.MaxValue; max = double.MinValue;
			foreach (Series series in Charts[0].Series)
				for (int i = 0; i < series.Values.Count; i++)
				{
					double v = x ? series.X(i) : series.Values[i];
					min = Math.Min(min, v); max = Math.Max(max, v);
				}
			if (min > max) { min = 0; max = 1; }
			if (!x) { double pad = (max - min) * 0.05; min -= pad; max += pad; }
			if (min == max) { min -= 1; max += 1; }
			if (axis.Ruler.ViewBegin.HasValue) { min = axis.Ruler.ViewBegin.Value; max = axis.Ruler.ViewEnd.Value; }
		}

		/// <summary>Draws the chart into bounds (the control, or a printed page).</summary>
		internal void Draw(Graphics g, Rectangle bounds)
		{
			Core.Chart chart = Charts[0];
			Axis axisX = chart.Axis(StandardAxis.PrimaryX), axisY = chart.Axis(StandardAxis.PrimaryY);
			Background.FillEffect.Fill(g, bounds);
			foreach (ChartLabel label in Labels)
				TextRenderer.DrawText(g, label.Text, label.TextProps.Font, new Rectangle(bounds.X, bounds.Y + (int)(bounds.Height * label.VerticalMargin / 100), bounds.Width, label.TextProps.Font.Height), Color.Black, TextFormatFlags.HorizontalCenter);
			Rectangle plot = prvPlotArea(bounds);
			if (plot.Width <= 0 || plot.Height <= 0)
				return;
			chart.Wall(ChartWallType.Back).FillEffect.Fill(g, plot);
			g.DrawRectangle(Pens.Black, plot);
			double minX, maxX, minY, maxY;
			prvRange(axisX, true, out minX, out maxX);
			prvRange(axisY, false, out minY, out maxY);
			Func<double, float> px = v => plot.Left + (float)((v - minX) / (maxX - minX) * plot.Width);
			Func<double, float> py = v => plot.Bottom - (float)((v - minY) / (maxY - minY) * plot.Height);
			using (Pen grid = new Pen(axisX.MajorGridLine.Color) { DashStyle = axisX.MajorGridLine.Pattern == LinePattern.Solid ? DashStyle.Solid : DashStyle.Dot })
			{
				// The tick count comes from the plot size (one X tick per 120 pixels, one Y tick
				// per 40, at least 2 each), and MajorTicks is never read in this stub. For
				// example, a 600 by 300 plot gets 5 X intervals and 7 Y intervals.
				int ticksX = Math.Max(2, plot.Width / 120), ticksY = Math.Max(2, plot.Height / 40);
				for (int i = 0; i <= ticksX; i++)
				{
					double v = minX + (maxX - minX) * i / ticksX;
					if (axisX.ShowAtBackWall)
						g.DrawLine(grid, px(v), plot.Top, px(v), plot.Bottom);
					string text = axisX.ValueFormatting.ToString(v, axisX.ScaleMode == AxisScaleMode.DateTime);
					Size size = TextRenderer.MeasureText(text, axisX.Text.Font);
					int row = axisX.StaggerTexts && i % 2 == 1 ? size.Height : 0;
					TextRenderer.DrawText(g, text, axisX.Text.Font, new Point((int)px(v) - size.Width / 2, plot.Bottom + 4 + row), Color.Black);
				}
				for (int i = 0; i <= ticksY; i++)
				{
					double v = minY + (maxY - minY) * i / ticksY;
					g.DrawLine(grid, plot.Left, py(v), plot.Right, py(v));
					// The Y labels always use the fixed "0.###" format and ignore
					// axisY.ValueFormatting in this stub, unlike the X labels above.
					string text = v.ToString("0.###");
					Size size = TextRenderer.MeasureText(text, axisY.Text.Font);
					TextRenderer.DrawText(g, text, axisY.Text.Font, new Point(plot.Left - size.Width - 4, (int)py(v) - size.Height / 2), Color.Black);
				}
			}
			Region clip = g.Clip;
			g.SetClip(plot);
			foreach (LineSeries series in Charts[0].Series)
			{
				if (series.Values.Count == 0)
					continue;
				PointF[] points = new PointF[series.Values.Count];
				for (int i = 0; i < points.Length; i++)
					points[i] = new PointF(px(series.X(i)), py(series.Values[i]));
				using (Pen pen = new Pen(series.LineBorder.Color, series.LineBorder.Width))
					if (points.Length > 1) g.DrawLines(pen, points); else g.DrawRectangle(pen, points[0].X - 1, points[0].Y - 1, 2, 2);
				if (series.DataLabels.Mode == DataLabelsMode.AllPoints)
					for (int i = 0; i < points.Length; i++)
						TextRenderer.DrawText(g, series.DataLabels.Format.Replace("<value>", series.Values[i].ToString()), axisY.Text.Font, new Point((int)points[i].X, (int)points[i].Y - axisY.Text.Font.Height - 2), series.LineBorder.Color);
			}
			g.Clip = clip;
			if (Legends[0].Mode == LegendMode.Visible && chart.Series.Count > 0)
			{
				int y = plot.Top;
				foreach (LineSeries series in chart.Series)
				{
					using (Brush brush = new SolidBrush(series.LineBorder.Color))
						g.FillRectangle(brush, plot.Right + 8, y + 5, 16, 4);
					TextRenderer.DrawText(g, series.Name, Font, new Point(plot.Right + 28, y), Color.Black);
					y += Font.Height + 4;
				}
			}
			if (m_dragStart.HasValue && m_dragEnd.HasValue)
				using (Pen pen = new Pen(Color.Black) { DashStyle = DashStyle.Dash })
					g.DrawRectangle(pen, Math.Min(m_dragStart.Value.X, m_dragEnd.Value.X), Math.Min(m_dragStart.Value.Y, m_dragEnd.Value.Y),
						Math.Abs(m_dragEnd.Value.X - m_dragStart.Value.X), Math.Abs(m_dragEnd.Value.Y - m_dragStart.Value.Y));
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Draw(e.Graphics, ClientRectangle);
		}

		/// <summary>The arrow keys go to the chart's key events rather than moving the focus.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && InteractivityOperations.Exists(o => o is DataZoomTool))
				m_dragStart = e.Location;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (m_dragStart.HasValue)
			{
				m_dragEnd = e.Location;
				Invalidate();
			}
		}

		/// <summary>Zooms the tool's axes to the dragged rectangle (at least MinHorzPageSize wide, inside the data when clamped).</summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			DataZoomTool tool = (DataZoomTool)InteractivityOperations.Find(o => o is DataZoomTool);
			if (m_dragStart.HasValue && tool != null && Math.Abs(e.X - m_dragStart.Value.X) > 3)
			{
				Rectangle plot = prvPlotArea(ClientRectangle);
				Axis axisX = Charts[0].Axis((StandardAxis)tool.HorizontalAxisId), axisY = Charts[0].Axis((StandardAxis)tool.VerticalAxisId);
				double minX, maxX, minY, maxY;
				prvRange(axisX, true, out minX, out maxX);
				prvRange(axisY, false, out minY, out maxY);
				double x1 = minX + (Math.Min(e.X, m_dragStart.Value.X) - plot.Left) * (maxX - minX) / plot.Width;
				double x2 = minX + (Math.Max(e.X, m_dragStart.Value.X) - plot.Left) * (maxX - minX) / plot.Width;
				double y1 = minY + (plot.Bottom - Math.Max(e.Y, m_dragStart.Value.Y)) * (maxY - minY) / plot.Height;
				double y2 = minY + (plot.Bottom - Math.Min(e.Y, m_dragStart.Value.Y)) * (maxY - minY) / plot.Height;
				if (tool.ClampValuesToRuler)
				{
					x1 = Math.Max(x1, minX); x2 = Math.Min(x2, maxX);
					y1 = Math.Max(y1, minY); y2 = Math.Min(y2, maxY);
				}
				if (x2 - x1 < tool.MinHorzPageSize)
					x2 = x1 + tool.MinHorzPageSize;
				if (x2 > x1 && y2 > y1)
				{
					axisX.Ruler.ViewBegin = x1; axisX.Ruler.ViewEnd = x2;
					axisY.Ruler.ViewBegin = y1; axisY.Ruler.ViewEnd = y2;
				}
			}
			m_dragStart = m_dragEnd = null;
			Invalidate();
		}
	}
}
