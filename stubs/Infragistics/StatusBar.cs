// Stand-in for Infragistics' status bar (Infragistics.Win.UltraWinStatusBar) and its progress-bar
// style (Infragistics.Win.UltraWinProgressBar). The bar is a StatusStrip: a Progress panel is a
// progress bar showing ProgressBarInfo's Minimum/Maximum/Value, any other panel a label showing
// its Text and ToolTipText. Styles and appearances are plain properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
	public enum ProgressBarStyle { Default, Segmented, Continuous, SegmentedPartial }
}

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum PanelStyle { Text, AutoStatusText, Progress, Button, StateButton, ControlContainer, Date, Time }

	public enum PanelSizingMode { Fixed, Automatic, Spring, Adjustable }

	public enum ViewStyle { Standard, Office2003, Office2007, VisualStudio2005 }

	public partial class ProgressBarInfo
	{
		private int _minimum;
		private int _maximum = 100;
		private int _value;

		internal event EventHandler Changed;

		public Infragistics.Win.UltraWinProgressBar.ProgressBarStyle Style { get; set; }
		public int Minimum { get { return _minimum; } set { _minimum = value; OnChanged(); } }
		public int Maximum { get { return _maximum; } set { _maximum = value; OnChanged(); } }
		public int Value { get { return _value; } set { _value = value; OnChanged(); } }

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public partial class UltraStatusPanel
	{
		private string _text = "";
		private string _toolTipText = "";
		private int _width = 100;
		private ToolStripItem _item;

		public UltraStatusPanel()
		{
			ProgressBarInfo = new ProgressBarInfo();
			ProgressBarInfo.Changed += delegate { ShowProgress(); };
		}

		public string Key { get; set; }
		public PanelStyle Style { get; set; }
		public PanelSizingMode SizingMode { get; set; }
		public Appearance Appearance { get; set; }
		public DefaultableBoolean WrapText { get; set; }
		public ProgressBarInfo ProgressBarInfo { get; private set; }
		public string Text { get { return _text; } set { _text = value; ShowText(); } }
		public string ToolTipText { get { return _toolTipText; } set { _toolTipText = value; ShowText(); } }
		public int Width { get { return _width; } set { _width = value; if (_item != null && !_item.AutoSize) _item.Width = value; } }

		/// <summary>Makes the item that shows this panel on the strip.</summary>
		internal ToolStripItem CreateItem()
		{
			// Only a Progress panel gets a progress bar. Every other style, Date, Time and Button
			// included, becomes a plain label that shows Text, whereas Infragistics fills in a
			// Date or Time panel by itself. Style, SizingMode and the bar style are read only
			// here, so a later change to them does not reach the item.
			if (Style == PanelStyle.Progress)
			{
				ToolStripProgressBar bar = new ToolStripProgressBar();
				bar.Style = ProgressBarInfo.Style == Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous ? System.Windows.Forms.ProgressBarStyle.Continuous : System.Windows.Forms.ProgressBarStyle.Blocks;
				_item = bar;
				ShowProgress();
			}
			else
			{
				ToolStripStatusLabel label = new ToolStripStatusLabel();
				label.Spring = SizingMode == PanelSizingMode.Spring;
				label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				_item = label;
				ShowText();
			}
			_item.Name = Key;
			if (Style == PanelStyle.Progress)
			{
				_item.AutoSize = false;
				_item.Width = _width;
			}
			return _item;
		}

		private void ShowText()
		{
			if (_item == null)
				return;
			_item.Text = _text;
			_item.ToolTipText = _toolTipText;
		}

		private void ShowProgress()
		{
			ToolStripProgressBar bar = _item as ToolStripProgressBar;
			if (bar == null)
				return;
			int max = Math.Max(ProgressBarInfo.Minimum, ProgressBarInfo.Maximum);
			bar.Minimum = 0;
			bar.Maximum = max;
			bar.Minimum = ProgressBarInfo.Minimum;
			bar.Value = Math.Min(max, Math.Max(ProgressBarInfo.Minimum, ProgressBarInfo.Value));
		}
	}

	/// <summary>Panels by index or by key (case ignored); added panels show on the bar.</summary>
	public partial class UltraStatusPanelsCollection : RangeCollection<UltraStatusPanel>
	{
		private readonly UltraStatusBar _owner;

		internal UltraStatusPanelsCollection(UltraStatusBar owner)
		{
			_owner = owner;
		}

		public UltraStatusPanel this[string key]
		{
			get
			{
				foreach (UltraStatusPanel panel in this)
					if (string.Equals(panel.Key, key, StringComparison.OrdinalIgnoreCase))
						return panel;
				throw new KeyNotFoundException("No panel with the key '" + key + "'.");
			}
		}

		/// <summary>
		/// Only insertion reaches the strip: removing or clearing panels leaves their items on the
		/// bar, unlike Infragistics, where a removed panel leaves the bar.
		/// </summary>
		protected override void InsertItem(int index, UltraStatusPanel item)
		{
			base.InsertItem(index, item);
			_owner.Items.Insert(index, item.CreateItem());
		}
	}

	public partial class UltraStatusBar : StatusStrip
	{
		public UltraStatusBar()
		{
			Panels = new UltraStatusPanelsCollection(this);
			SizingGrip = false;
		}

		public UltraStatusPanelsCollection Panels { get; private set; }
		public ViewStyle ViewStyle { get; set; }
	}
}
