// Stand-in for Syncfusion XlsIO (Syncfusion.XlsIO): only the members 003 PelbenorExports calls.
// The workbook, cells, styles and autofit are handed to ClosedXML, which writes the .xlsx file.
using System.Collections.Generic;
using System.Drawing;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    public enum ExcelVersion { Excel2007 }
    public enum ExcelHAlign { HAlignLeft, HAlignCenter }
    public enum ExcelVAlign { VAlignTop, VAlignCenter }
    public enum ExcelPattern { None, Solid }
    public enum ExcelBordersIndex { EdgeLeft, EdgeRight, EdgeTop, EdgeBottom }
    public enum ExcelLineStyle { None, Thin }

    public partial class ExcelEngine
    {
        public ExcelEngine() { Excel = new IApplication(); }
        public IApplication Excel { get; private set; }
    }

    public partial class IApplication
    {
        /// <summary>
        /// DefaultVersion is kept but never read. SaveAs always writes through ClosedXML, which
        /// produces an .xlsx file, whereas Syncfusion picks the file format from this version.
        /// </summary>
        public ExcelVersion DefaultVersion { get; set; }
        public IWorkbooks Workbooks { get { return new IWorkbooks(); } }
    }

    public partial class IWorkbooks
    {
        /// <summary>A new workbook with one sheet per name.</summary>
        public IWorkbook Create(string[] names)
        {
            XLWorkbook book = new XLWorkbook();
            foreach (string name in names)
                book.Worksheets.Add(name);
            return new IWorkbook(book);
        }
    }

    public partial class IWorkbook
    {
        private readonly XLWorkbook m_Book;
        internal IWorkbook(XLWorkbook book) { m_Book = book; }
        public IWorksheets Worksheets { get { return new IWorksheets(m_Book); } }
        public IStyles Styles { get { return new IStyles(); } }
        public void SaveAs(string fileName) { m_Book.SaveAs(fileName); }
    }

    public partial class IWorksheets
    {
        private readonly XLWorkbook m_Book;
        internal IWorksheets(XLWorkbook book) { m_Book = book; }
        public IWorksheet this[int index] { get { return new IWorksheet(m_Book.Worksheet(index + 1)); } }
    }

    public partial class IWorksheet
    {
        private readonly IXLWorksheet m_Sheet;
        internal IWorksheet(IXLWorksheet sheet) { m_Sheet = sheet; }
        public IMigrantRange MigrantRange { get { return new IMigrantRange(m_Sheet); } }
        /// <summary>Range[row1, col1, row2, col2], 1-based.</summary>
        public IRanges Range { get { return new IRanges(m_Sheet); } }
        public void AutofitColumn(int column) { m_Sheet.Column(column).AdjustToContents(); }
    }

    public partial class IRanges
    {
        private readonly IXLWorksheet m_Sheet;
        internal IRanges(IXLWorksheet sheet) { m_Sheet = sheet; }
        public IRange this[int row1, int col1, int row2, int col2]
        {
            get { return new IRange(m_Sheet.Range(row1, col1, row2, col2)); }
        }
    }

    public partial class IRange
    {
        protected IXLRange m_Range;
        internal IRange(IXLRange range) { m_Range = range; }
        /// <summary>
        /// The style's settings are copied into the ClosedXML range at the moment of assignment, so
        /// any later change to that IStyle does not reach these cells.
        /// </summary>
        public IStyle CellStyle { set { value.ApplyTo(m_Range.Style); } }
        /// <summary>Written as text, whatever it looks like.</summary>
        public string Text { set { m_Range.FirstCell().SetValue(value).SetDataType(XLDataType.Text); } }
    }

    /// <summary>
    /// One cell at a time, moved by ResetRowColumn.
    /// </summary>
    public partial class IMigrantRange : IRange
    {
        private readonly IXLWorksheet m_Sheet;
        internal IMigrantRange(IXLWorksheet sheet) : base(sheet.Range(1, 1, 1, 1)) { m_Sheet = sheet; }
        public void ResetRowColumn(int row, int column) { m_Range = m_Sheet.Range(row, column, row, column); }
        public void SetValue(int value) { m_Range.FirstCell().SetValue(value); }
        public void SetValue(double value) { m_Range.FirstCell().SetValue(value); }
        public void SetValue(bool value) { m_Range.FirstCell().SetValue(value); }
        public void SetValue(string value) { Text = value; }
        public void SetValue(System.DateTime value) { m_Range.FirstCell().SetValue(value); }
    }

    public partial class IStyles
    {
        /// <summary>
        /// The name is ignored and nothing is added to the workbook. This differs from Syncfusion,
        /// where Add registers a named style in the workbook and cells that use it follow later
        /// changes to it.
        /// </summary>
        public IStyle Add(string name) { return new IStyle(); }
    }

    public partial class IStyle
    {
        public IStyle() { Borders = new IBorders(); }
        public ExcelHAlign HorizontalAlignment { get; set; }
        public ExcelVAlign VerticalAlignment { get; set; }
        public Color Color { get; set; }
        public ExcelPattern FillPattern { get; set; }
        public IBorders Borders { get; private set; }
        /// <summary>
        /// Empty here, as is EndUpdate. Settings take effect only when the style is assigned to a
        /// range's CellStyle, not when an update ends as in Syncfusion.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }

        internal void ApplyTo(IXLStyle style)
        {
            style.Alignment.Horizontal = HorizontalAlignment == ExcelHAlign.HAlignCenter ? XLAlignmentHorizontalValues.Center : XLAlignmentHorizontalValues.Left;
            style.Alignment.Vertical = VerticalAlignment == ExcelVAlign.VAlignCenter ? XLAlignmentVerticalValues.Center : XLAlignmentVerticalValues.Top;
            if (FillPattern == ExcelPattern.Solid)
                style.Fill.SetBackgroundColor(XLColor.FromColor(Color));
            style.Border.LeftBorder = Borders.Style(ExcelBordersIndex.EdgeLeft);
            style.Border.RightBorder = Borders.Style(ExcelBordersIndex.EdgeRight);
            style.Border.TopBorder = Borders.Style(ExcelBordersIndex.EdgeTop);
            style.Border.BottomBorder = Borders.Style(ExcelBordersIndex.EdgeBottom);
        }
    }

    public partial class IBorders
    {
        private readonly Dictionary<ExcelBordersIndex, IBorder> m_Borders = new Dictionary<ExcelBordersIndex, IBorder>();
        public IBorder this[ExcelBordersIndex index]
        {
            get
            {
                if (!m_Borders.ContainsKey(index))
                    m_Borders[index] = new IBorder();
                return m_Borders[index];
            }
        }
        internal XLBorderStyleValues Style(ExcelBordersIndex index)
        {
            return this[index].LineStyle == ExcelLineStyle.Thin ? XLBorderStyleValues.Thin : XLBorderStyleValues.None;
        }
    }

    public partial class IBorder
    {
        public ExcelLineStyle LineStyle { get; set; }
    }
}
