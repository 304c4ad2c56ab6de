// Stand-in for Infragistics' grid printing (Infragistics.Win.Printing, and the print members of
// Infragistics.Win.UltraWinGrid): UltraPrintDocument is a PrintDocument that draws a header and a
// footer line on each page; UltraGrid.PrintPreview copies the grid into a print layout, raises
// InitializeRow and InitializePrintPreview on it, draws its shown rows and columns onto pages and
// shows them in a preview window, whose Print button prints them where a printer is installed.
// Column hiding and row hiding are the inner DataGridView's Visible; clip settings are plain properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Printing;

namespace Infragistics.Win
{
	public partial class FontData
	{
		public DefaultableBoolean Bold { get; set; }
	}
}

namespace Infragistics.Win.Printing
{
	/// <summary>A line of text on each page, in three parts; "[Page #]" becomes the page number.</summary>
	public partial class PageSection
	{
		public PageSection() { Appearance = new Appearance(); }
		public Appearance Appearance { get; private set; }
		public string TextLeft { get; set; }
		public string TextCenter { get; set; }
		public string TextRight { get; set; }

		/// <summary>Draws the line at the top or the bottom of area; returns the height taken (0 when it has no text).</summary>
		internal int Draw(Graphics g, Rectangle area, bool atBottom, int page)
		{
			string[] texts = { TextLeft, TextCenter, TextRight };
			if (texts.All(string.IsNullOrEmpty)) return 0;
			using (Font font = new Font(SystemFonts.DefaultFont, Appearance.FontData.Bold == DefaultableBoolean.True ? FontStyle.Bold : FontStyle.Regular))
			{
				int height = (int)Math.Ceiling(font.GetHeight(g));
				int y = atBottom ? area.Bottom - height : area.Top;
				StringAlignment[] align = { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far };
				for (int i = 0; i < 3; i++)
				{
					if (string.IsNullOrEmpty(texts[i])) continue;
					using (StringFormat format = new StringFormat() { Alignment = align[i] })
						g.DrawString(texts[i].Replace("[Page #]", page.ToString()), font, Brushes.Black, new RectangleF(area.Left, y, area.Width, height), format);
				}
				return height + 10;
			}
		}
	}

	public partial class UltraPrintDocument : PrintDocument
	{
		int m_Page;

		public UltraPrintDocument()
		{
			Header = new PageSection();
			Footer = new PageSection();
		}

		public PageSection Header { get; private set; }
		public PageSection Footer { get; private set; }

		/// <summary>The part of the page between the header and the footer, for the page being printed.</summary>
		internal Rectangle ContentBounds { get; private set; }

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			m_Page = 0;
			base.OnBeginPrint(e);
		}

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			m_Page++;
			Rectangle area = e.MarginBounds;
			int top = Header.Draw(e.Graphics, area, false, m_Page);
			int footer = Footer.Draw(e.Graphics, area, true, m_Page);
			ContentBounds = new Rectangle(area.Left, area.Top + top, area.Width, area.Height - top - footer);
			base.OnPrintPage(e);
		}

		/// <summary>
		/// The pages as images (1/100 inch a pixel), drawn as printing would draw them. Without a
		/// printer the page settings can't be read: the page is then US Letter with 1 inch margins.
		/// </summary>
		internal List<Image> MakePreviewPages()
		{
			Rectangle page = new Rectangle(0, 0, 850, 1100), margins = new Rectangle(100, 100, 650, 900);
			PageSettings settings = DefaultPageSettings;
			if (PrinterSettings.IsValid)
			{
				page.Size = settings.Landscape ? new Size(settings.PaperSize.Height, settings.PaperSize.Width) : new Size(settings.PaperSize.Width, settings.PaperSize.Height);
				margins = Rectangle.FromLTRB(settings.Margins.Left, settings.Margins.Top, page.Width - settings.Margins.Right, page.Height - settings.Margins.Bottom);
			}

			List<Image> pages = new List<Image>();
			PrintEventArgs print = new PrintEventArgs();
			OnBeginPrint(print);
			bool more = !print.Cancel;
			while (more)
			{
				Bitmap image = new Bitmap(page.Width, page.Height);
				image.SetResolution(100, 100);
				using (Graphics g = Graphics.FromImage(image))
				{
					g.Clear(Color.White);
					PrintPageEventArgs e = new PrintPageEventArgs(g, margins, page, settings);
					OnPrintPage(e);
					more = e.HasMorePages && !e.Cancel;
				}
				pages.Add(image);
			}
			OnEndPrint(print);
			return pages;
		}
	}

	/// <summary>The preview window: the pages one under another, at 60 %, under a strip with Print and Close.</summary>
	internal partial class PreviewForm : Form
	{
		public PreviewForm(UltraPrintDocument document)
		{
			List<Image> pages = document.MakePreviewPages();
			Text = "Print Preview";
			Size = new Size(620, 760);
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel panel = new FlowLayoutPanel() { Dock = DockStyle.Fill, AutoScroll = true, FlowDirection = FlowDirection.TopDown, WrapContents = false, BackColor = Color.Gray };
			foreach (Image page in pages)
			{
				panel.Controls.Add(new PictureBox() { Image = page, Size = new Size(page.Width * 6 / 10, page.Height * 6 / 10), SizeMode = PictureBoxSizeMode.Zoom, Margin = new Padding(10), BorderStyle = BorderStyle.FixedSingle });
			}
			ToolStrip strip = new ToolStrip() { GripStyle = ToolStripGripStyle.Hidden };
			strip.Items.Add("Print", null, delegate
			{
				try { document.Print(); }
				catch (InvalidPrinterException ex) { MessageBox.Show(this, ex.Message, Text); }
			});
			strip.Items.Add("Close", null, delegate { Close(); });
			strip.Items.Add(new ToolStripLabel(pages.Count == 1 ? "1 page" : pages.Count + " pages"));
			Controls.Add(panel);
			Controls.Add(strip);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (PictureBox box in Controls[0].Controls) box.Image.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

namespace Infragistics.Win.UltraWinGrid
{
	public enum ClipRowBehavior { Default, ClipAlways }

	public enum ColumnClipMode { Default, ClipAtCellBoundary }

	public delegate void InitializePrintPreviewEventHandler(object sender, CancelablePrintPreviewEventArgs e);

	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

	public partial class LogicalPageLayoutInfo
	{
		public ClipRowBehavior ClipRowBehavior { get; set; }
		public ColumnClipMode ColumnClipMode { get; set; }
	}

	public partial class CancelablePrintPreviewEventArgs : CancelEventArgs
	{
		public CancelablePrintPreviewEventArgs(UltraGridLayout printLayout)
		{
			PrintLayout = printLayout;
			DefaultLogicalPageLayoutInfo = new LogicalPageLayoutInfo();
		}
		public UltraGridLayout PrintLayout { get; private set; }
		public LogicalPageLayoutInfo DefaultLogicalPageLayoutInfo { get; private set; }
	}

	public partial class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; private set; }
	}

	public partial class ColumnHeader
	{
		readonly DataGridViewColumn m_Column;
		internal ColumnHeader(DataGridViewColumn column) { m_Column = column; }
		public string Caption { get { return m_Column.HeaderText; } set { m_Column.HeaderText = value; } }
	}

	public partial class UltraGridColumn
	{
		public ColumnHeader Header { get { return new ColumnHeader(m_Column); } }
		public bool Hidden { get { return !m_Column.Visible; } set { m_Column.Visible = !value; } }
	}

	public partial class UltraGridRow
	{
		public bool Hidden { get { return !m_Row.Visible; } set { m_Row.Visible = !value; } }
	}

	public partial class UltraGridOverride
	{
		public Appearance RowAppearance { get; set; }
		public Appearance RowAlternateAppearance { get; set; }
	}

	public partial class UltraGrid
	{
		/// <summary>Raised for each row of the print layout, which starts as a copy of the grid.</summary>
		public event InitializeRowEventHandler InitializeRow;
		/// <summary>Raised once the print layout is made, before the pages are drawn.</summary>
		public event InitializePrintPreviewEventHandler InitializePrintPreview;

		/// <summary>
		/// Copies the grid's columns and rows into a print layout, lets the handlers change it,
		/// then shows the pages of its shown rows and columns, with the document's header and footer.
		/// </summary>
		public void PrintPreview(UltraGridLayout layout, PrintDocument document)
		{
			using (UltraGrid print = new UltraGrid())
			{
				print.DisplayLayout.AutoFitStyle = layout.AutoFitStyle;
				foreach (DataGridViewColumn column in m_Grid.Columns)
				{
					print.m_Grid.Columns.Add(new DataGridViewTextBoxColumn() { Name = column.Name, HeaderText = column.HeaderText, Width = column.Width, Visible = column.Visible });
				}
				foreach (DataGridViewRow row in m_Grid.Rows)
				{
					int index = print.m_Grid.Rows.Add(row.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray());
					print.m_Grid.Rows[index].Visible = row.Visible;
				}

				foreach (UltraGridRow row in print.Rows)
				{
					if (InitializeRow != null) InitializeRow(this, new InitializeRowEventArgs(row));
				}
				CancelablePrintPreviewEventArgs e = new CancelablePrintPreviewEventArgs(print.DisplayLayout);
				if (InitializePrintPreview != null) InitializePrintPreview(this, e);
				if (e.Cancel) return;

				List<DataGridViewColumn> columns = print.m_Grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).ToList();
				List<DataGridViewRow> rows = print.m_Grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible).ToList();
				int next = 0;
				PrintEventHandler begin = delegate { next = 0; };
				PrintPageEventHandler page = delegate(object sender, PrintPageEventArgs pe)
				{
					UltraPrintDocument ultraDocument = document as UltraPrintDocument;
					next = DrawPage(pe.Graphics, ultraDocument != null ? ultraDocument.ContentBounds : pe.MarginBounds, columns, rows, next);
					pe.HasMorePages = next < rows.Count;
				};
				document.BeginPrint += begin;
				document.PrintPage += page;
				try
				{
					using (PreviewForm preview = new PreviewForm((UltraPrintDocument)document))
					{
						preview.ShowDialog(FindForm());
					}
				}
				finally
				{
					document.BeginPrint -= begin;
					document.PrintPage -= page;
				}
			}
		}

		/// <summary>
		/// Draws the column captions and the rows from first on that fit the area; returns the
		/// next row to draw. Columns are drawn left to right while whole columns fit (at least one).
		/// </summary>
		int DrawPage(Graphics g, Rectangle area, List<DataGridViewColumn> columns, List<DataGridViewRow> rows, int first)
		{
			using (Font font = new Font(m_Grid.Font.FontFamily, 8))
			using (Font bold = new Font(font, FontStyle.Bold))
			using (StringFormat format = new StringFormat() { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap, LineAlignment = StringAlignment.Center })
			{
				int height = (int)Math.Ceiling(font.GetHeight(g)) + 6;
				List<Rectangle> cells = new List<Rectangle>();
				int x = area.Left;
				foreach (DataGridViewColumn column in columns)
				{
					if (cells.Count > 0 && x + column.Width > area.Right) break;
					cells.Add(new Rectangle(x, 0, Math.Min(column.Width, area.Right - x), height));
					x += column.Width;
				}

				int y = area.Top;
				g.FillRectangle(Brushes.Gainsboro, area.Left, y, x - area.Left, height);
				for (int i = 0; i < cells.Count; i++)
				{
					Rectangle cell = new Rectangle(cells[i].X, y, cells[i].Width, height);
					g.DrawRectangle(Pens.Gray, cell);
					g.DrawString(columns[i].HeaderText, bold, Brushes.Black, Rectangle.Inflate(cell, -2, 0), format);
				}
				int next = first;
				for (y += height; next < rows.Count && (next == first || y + height <= area.Bottom); y += height, next++)
				{
					for (int i = 0; i < cells.Count; i++)
					{
						Rectangle cell = new Rectangle(cells[i].X, y, cells[i].Width, height);
						g.DrawRectangle(Pens.Gray, cell);
						g.DrawString(Convert.ToString(rows[next].Cells[columns[i].Index].Value), font, Brushes.Black, Rectangle.Inflate(cell, -2, 0), format);
					}
				}
				return next;
			}
		}
	}
}
