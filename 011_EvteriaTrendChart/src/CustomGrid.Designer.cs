using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;

namespace Evteria.TrendChart
{
    public class CustomGrid : UserControl
    {
        private IContainer components;

        private Column columnTrendNumber;
        private Column columnCurveName;
        private Column columnCurveOperandType;
        private Column columnCurveOperandAddress;

        private Column colYMinValue;
        private Column colYMaxValue;
        private Column colStartTime;
        private Column colEndTime;
        private Column colSampleRate;
        private Column colAddedToChart;

        private Group m_group;
        private Panel mainPanel;
        private GridControl gridControl1;
        private ColumnManagerRow columnManagerRow1;
        private DataRow dataRowTemplate1;

        private ContextMenuStrip trendMenuStrip;
        private ToolStripMenuItem addAllCurvesToChartToolStripMenuItem;
        private ToolStripMenuItem removeAllCurvesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem removeTrendToolStripMenuItem;
        internal string SelectedGroupText { get; private set; }
        internal ColumnManagerRow ColManagerRow => columnManagerRow1;

        public event EventHandler AddAllCurvesToChartEvent;
        public event EventHandler RemoveAllCurvesFromChartEvent;
        public event EventHandler DeleteTrendEvent;
        public event EventHandler HeaderRowSelectedEvent;

        public GridControl GridControl => gridControl1;

        public CustomGrid()
        {
            InitializeComponent();
            gridControl1.MouseDown += gridControl1_MouseDown;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.columnCurveOperandAddress = new Xceed.Grid.Column();
            this.columnTrendNumber = new Xceed.Grid.Column();
            this.columnCurveName = new Xceed.Grid.Column();
            this.columnCurveOperandType = new Xceed.Grid.Column();
            this.colYMinValue = new Xceed.Grid.Column();
            this.colYMaxValue = new Xceed.Grid.Column();
            this.colStartTime = new Xceed.Grid.Column();
            this.colEndTime = new Xceed.Grid.Column();
            this.colSampleRate = new Xceed.Grid.Column();
            this.colAddedToChart = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.trendMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addAllCurvesToChartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeAllCurvesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.removeTrendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.trendMenuStrip.SuspendLayout();
            this.SuspendLayout();

            this.mainPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mainPanel.Controls.Add(this.gridControl1);
            this.mainPanel.Dock = DockStyle.Fill;
            this.mainPanel.Location = new Point(0, 0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Padding = new System.Windows.Forms.Padding(1);
            this.mainPanel.Size = new Size(1280, 488);
            this.mainPanel.TabIndex = 0;

            this.gridControl1.AllowCellNavigation = false;
            this.gridControl1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridControl1.ClipCurrentCellSelection = false;
            this.gridControl1.Columns.Add(this.columnCurveOperandAddress);
            this.gridControl1.Columns.Add(this.columnTrendNumber);
            this.gridControl1.Columns.Add(this.columnCurveName);
            this.gridControl1.Columns.Add(this.columnCurveOperandType);
            this.gridControl1.Columns.Add(this.colYMinValue);
            this.gridControl1.Columns.Add(this.colYMaxValue);
            this.gridControl1.Columns.Add(this.colStartTime);
            this.gridControl1.Columns.Add(this.colEndTime);
            this.gridControl1.Columns.Add(this.colSampleRate);
            this.gridControl1.Columns.Add(this.colAddedToChart);
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.FixedColumnSplitter.Visible = false;
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gridControl1.GridLineBackColor = System.Drawing.Color.Transparent;
            this.gridControl1.GridLineColor = System.Drawing.Color.Transparent;
            this.gridControl1.Location = new System.Drawing.Point(1, 1);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ReadOnly = true;
            this.gridControl1.RowSelectorPane.Visible = false;
            this.gridControl1.RowSelectorPane.Width = 20;
            this.gridControl1.ScrollBars = Xceed.Grid.GridScrollBars.None;
            this.gridControl1.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.gridControl1.ShowTreeLines = false;
            this.gridControl1.SideMargin.Visible = false;
            this.gridControl1.SideMargin.Width = 0;
            this.gridControl1.SingleClickEdit = false;
            this.gridControl1.Size = new System.Drawing.Size(1276, 484);
            this.gridControl1.SortedColumns.AddRange(new Xceed.Grid.Column[] { this.colStartTime });
            this.gridControl1.TabIndex = 0;
            this.gridControl1.Resize += new EventHandler(this.gridControl1_Resize);

            this.columnCurveOperandAddress.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.columnCurveOperandAddress.SortDirection = Xceed.Grid.SortDirection.None;
            this.columnCurveOperandAddress.VisibleIndex = 4;
            this.columnCurveOperandAddress.Width = 127;
            this.columnCurveOperandAddress.Initialize("Curve Operand Address", typeof(string));

            this.columnTrendNumber.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.columnTrendNumber.SortDirection = Xceed.Grid.SortDirection.None;
            this.columnTrendNumber.VisibleIndex = 1;
            this.columnTrendNumber.Width = 84;
            this.columnTrendNumber.Initialize("Trend Number", typeof(int));

            this.columnCurveName.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.columnCurveName.SortDirection = Xceed.Grid.SortDirection.None;
            this.columnCurveName.VisibleIndex = 2;
            this.columnCurveName.Width = 83;
            this.columnCurveName.Initialize("Curve Name", typeof(string));

            this.columnCurveOperandType.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.columnCurveOperandType.SortDirection = Xceed.Grid.SortDirection.None;
            this.columnCurveOperandType.VisibleIndex = 3;
            this.columnCurveOperandType.Width = 111;
            this.columnCurveOperandType.Initialize("Curve Operand Type", typeof(string));

            this.colYMinValue.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.colYMinValue.SortDirection = Xceed.Grid.SortDirection.None;
            this.colYMinValue.VisibleIndex = 5;
            this.colYMinValue.Width = 76;
            this.colYMinValue.Initialize("Y Min Value", typeof(double));

            this.colYMaxValue.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.colYMaxValue.SortDirection = Xceed.Grid.SortDirection.None;
            this.colYMaxValue.VisibleIndex = 6;
            this.colYMaxValue.Width = 78;
            this.colYMaxValue.Initialize("Y Max Value", typeof(double));

            this.colStartTime.FormatSpecifier = "g";
            this.colStartTime.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.colStartTime.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.colStartTime.VisibleIndex = 7;
            this.colStartTime.Width = 94;
            this.colStartTime.Initialize("Start Time", typeof(DateTime));

            this.colEndTime.FormatSpecifier = "g";
            this.colEndTime.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.colEndTime.SortDirection = Xceed.Grid.SortDirection.None;
            this.colEndTime.VisibleIndex = 8;
            this.colEndTime.Width = 88;
            this.colEndTime.Initialize("End Time", typeof(DateTime));

            this.colSampleRate.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.colSampleRate.SortDirection = Xceed.Grid.SortDirection.None;
            this.colSampleRate.VisibleIndex = 9;
            this.colSampleRate.Width = 89;
            this.colSampleRate.Initialize("Sample Rate", typeof(int));

            this.colAddedToChart.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.colAddedToChart.ReadOnly = false;
            this.colAddedToChart.SortDirection = Xceed.Grid.SortDirection.None;
            this.colAddedToChart.Tag = true;
            this.colAddedToChart.Title = "";
            this.colAddedToChart.VisibleIndex = 0;
            this.colAddedToChart.Width = 10;
            this.colAddedToChart.Initialize("a", typeof(bool));

            this.dataRowTemplate1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.dataRowTemplate1.ShowTreeLine = false;

            this.columnManagerRow1.Height = 20;
            this.columnManagerRow1.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;

            this.trendMenuStrip.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trendMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.addAllCurvesToChartToolStripMenuItem,
            this.removeAllCurvesToolStripMenuItem,
            this.toolStripMenuItem2,
            this.removeTrendToolStripMenuItem});
            this.trendMenuStrip.Name = "contextMenuStrip1";
            this.trendMenuStrip.Size = new System.Drawing.Size(162, 76);

            this.addAllCurvesToChartToolStripMenuItem.Name = "addAllCurvesToChartToolStripMenuItem";
            this.addAllCurvesToChartToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.addAllCurvesToChartToolStripMenuItem.Text = "Add all curves";
            this.addAllCurvesToChartToolStripMenuItem.Click += new EventHandler(addAllCurvesToChartToolStripMenuItem_Click);

            this.removeAllCurvesToolStripMenuItem.Name = "removeAllCurvesToolStripMenuItem";
            this.removeAllCurvesToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.removeAllCurvesToolStripMenuItem.Text = "Remove all curves";
            this.removeAllCurvesToolStripMenuItem.Click += new EventHandler(removeAllCurvesToolStripMenuItem_Click);

            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(158, 6);
            this.toolStripMenuItem2.Visible = false;

            this.removeTrendToolStripMenuItem.Name = "removeTrendToolStripMenuItem";
            this.removeTrendToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.removeTrendToolStripMenuItem.Text = "Delete Trend";
            this.removeTrendToolStripMenuItem.Visible = false;
            this.removeTrendToolStripMenuItem.Click += new EventHandler(removeTrendToolStripMenuItem_Click);

            this.Controls.Add(this.mainPanel);
            this.Name = "CustomGrid";
            this.Size = new System.Drawing.Size(1280, 488);
            this.Load += new EventHandler(this.Grouping_Load);

            this.mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.trendMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Grouping_Load(object sender, EventArgs e)
        {
            this._groupByTrendNumber();
        }

        private void gridControl1_Resize(object sender, EventArgs e)
        {
        }

        private void customGroupManagerRow_MouseUp(object sender, MouseEventArgs e)
        {
            gridControl1.ContextMenuStrip = null;
        }

        private void customGroupManagerRow_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                gridControl1.ContextMenuStrip = trendMenuStrip;
                ((GroupManagerRow)sender).IsSelected = true;
                SelectedGroupText = ((GroupManagerRow)sender).Title;
            }
            else if (e.Button == MouseButtons.Left && this.HeaderRowSelectedEvent != null)
            {
                HeaderRowSelectedEvent(((GroupManagerRow)sender).Title, EventArgs.Empty);

            }
        }

        private void gridControl1_MouseDown(object sender, MouseEventArgs e)
        {
            gridControl1.ContextMenuStrip = null;
        }

        private void _groupByTrendNumber()
        {
            this.gridControl1.BeginInit();

            this.m_group = new Group();
            this.m_group.GroupBy = "Trend Number";

            GroupManagerRow groupManagerRow = new GroupManagerRow();
            groupManagerRow.Font = new System.Drawing.Font(groupManagerRow.Font, System.Drawing.FontStyle.Bold);
            groupManagerRow.ForeColor = System.Drawing.Color.FromArgb(0x70, 0x6f, 0x91);
            groupManagerRow.Height = 32; //row height
            groupManagerRow.MouseDown += customGroupManagerRow_MouseDown;
            groupManagerRow.MouseUp += customGroupManagerRow_MouseUp;
            groupManagerRow.VerticalAlignment = Xceed.Grid.VerticalAlignment.Bottom;
            this.m_group.HeaderRows.Add(groupManagerRow);

            this.gridControl1.GroupTemplates.Add(this.m_group);

            this.m_group.SideMargin.BackColor = gridControl1.BackColor;
            this.m_group.SideMargin.Visible = false;
            this.gridControl1.UpdateGrouping();

            this.gridControl1.EndInit();
        }

        private void addAllCurvesToChartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.AddAllCurvesToChartEvent != null)
            {
                AddAllCurvesToChartEvent(this.SelectedGroupText, EventArgs.Empty);
            }
        }

        private void removeAllCurvesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.RemoveAllCurvesFromChartEvent != null)
            {
                RemoveAllCurvesFromChartEvent(SelectedGroupText, EventArgs.Empty);
            }
        }

        private void removeTrendToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.DeleteTrendEvent != null)
            {
                DeleteTrendEvent(SelectedGroupText, EventArgs.Empty);
            }
        }
    }
}
