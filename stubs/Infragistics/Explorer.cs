// Stand-in for the parts of Infragistics' toolbars and status bar that the SD card explorer uses
// (Infragistics.Win.UltraWinToolbars, Infragistics.Win.UltraWinStatusBar): toolbars, shown as a
// ToolStrip each under the manager's ribbon strips, whose tools show their instance caption when
// they have one (their key when they have no caption at all); list items found by key; a status
// panel's visibility and appearance. Borders, styles and docking settings only set a look and are
// plain properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public enum UIElementBorderStyle { Default, None, Solid, Inset, Raised, Dotted, Dashed, Rounded1, Rounded4, Rounded4Thick }
}

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolbarStyle { Default, Office2000, OfficeXP, Office2003, VisualStudio2005, Office2007 }

	public enum ToolDisplayStyle { DefaultForToolType, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, ImageAndText }

	public partial class SharedProps
	{
		public ToolDisplayStyle DisplayStyle { get; set; }
		public string CustomizerCaption { get; set; }
	}

	public partial class InstanceProps
	{
		/// <summary>The caption of this instance of the tool; when set it is shown instead of the shared one.</summary>
		public string Caption { get; set; }
	}

	public partial class ListToolItem
	{
		internal ListToolItemsCollection Owner { get; set; }

		public int Index { get { return Owner == null ? -1 : Owner.IndexOf(this); } }
	}

	public partial class ListToolItemsCollection
	{
		/// <summary>The item of this key (case ignored); throws when missing.</summary>
		public ListToolItem this[string key]
		{
			get
			{
				foreach (ListToolItem item in this)
					if (string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
						return item;
				throw new KeyNotFoundException("No list item with the key '" + key + "'.");
			}
		}

		protected override void InsertItem(int index, ListToolItem item)
		{
			item.Owner = this;
			base.InsertItem(index, item);
		}
	}

	public partial class ListTool
	{
		public ListToolItemsCollection ListToolItems { get { return ((ListTool)Root).ListToolItemsInternal; } }
		public int SelectedItemIndex { get; set; }
	}

	public partial class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public DefaultableBoolean FillEntireRow { get; set; }
	}

	public partial class UltraToolbar
	{
		private bool _visible = true;
		private ToolStrip _strip;

		public UltraToolbar(string key)
		{
			Key = key;
			Text = key;
			NonInheritedTools = new ToolsCollection();
			Settings = new ToolbarSettings();
		}

		public string Key { get; private set; }
		public string Text { get; set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public Point FloatingLocation { get; set; }
		public Size FloatingSize { get; set; }
		public ToolsCollection NonInheritedTools { get; private set; }
		public ToolbarSettings Settings { get; private set; }

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				if (_strip != null)
					_strip.Visible = value;
			}
		}

		/// <summary>A strip with an item per tool; an instance caption, when set, stays over the shared one.</summary>
		internal ToolStrip CreateStrip(UltraToolbarsManager manager)
		{
			_strip = new ToolStrip();
			_strip.Name = Key;
			_strip.GripStyle = ToolStripGripStyle.Hidden;
			_strip.Visible = _visible;
			foreach (ToolBase tool in NonInheritedTools)
			{
				if (tool.InstanceProps.IsFirstInGroup && _strip.Items.Count > 0)
					_strip.Items.Add(new ToolStripSeparator());
				ToolStripItem item = tool.MakeItem(manager, false);
				// A tool with no caption at all shows its key, since its image is only a blank placeholder here.
				string caption = !string.IsNullOrEmpty(tool.InstanceProps.Caption) ? tool.InstanceProps.Caption : (string.IsNullOrEmpty(tool.SharedProps.Caption) ? tool.Key : null);
				if (caption != null)
				{
					item.Text = caption;
					tool.SharedProps.Changed += delegate { item.Text = caption; };
				}
				_strip.Items.Add(item);
			}
			return _strip;
		}
	}

	/// <summary>Toolbars by index or by key; the key lookup ignores case and throws when missing.</summary>
	public partial class UltraToolbarsCollection : RangeCollection<UltraToolbar>
	{
		public UltraToolbar this[string key]
		{
			get
			{
				foreach (UltraToolbar toolbar in this)
					if (string.Equals(toolbar.Key, key, StringComparison.OrdinalIgnoreCase))
						return toolbar;
				throw new KeyNotFoundException("No toolbar with the key '" + key + "'.");
			}
		}

	}

	public partial class UltraToolbarsManager
	{
		private UltraToolbarsCollection _toolbars;
		private ToolbarSettings _toolbarSettings;

		public UltraToolbarsCollection Toolbars { get { return _toolbars ?? (_toolbars = new UltraToolbarsCollection()); } }
		public ToolbarSettings ToolbarSettings { get { return _toolbarSettings ?? (_toolbarSettings = new ToolbarSettings()); } }
		public bool LockToolbars { get; set; }
		public ToolbarStyle Style { get; set; }
		public bool UseLargeImagesOnToolbar { get; set; }

		partial void BuildToolbars(List<ToolStrip> strips)
		{
			foreach (UltraToolbar toolbar in Toolbars)
				strips.Add(toolbar.CreateStrip(this));
		}
	}
}

namespace Infragistics.Win.UltraWinStatusBar
{
	/// <summary>Margins around the bar's panels; the bar takes them as its padding.</summary>
	public partial class UIElementMargins
	{
		public UIElementMargins(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}

		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }

		public static implicit operator Padding(UIElementMargins margins)
		{
			return new Padding(margins.Left, margins.Top, margins.Right, margins.Bottom);
		}
	}

	public partial class UltraStatusPanel
	{
		private bool _visible = true;

		public UIElementBorderStyle BorderStyle { get; set; }

		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				if (_item != null)
					_item.Visible = value;
			}
		}
	}

	public partial class UltraStatusBar
	{
		/// <summary>Gives each panel added an appearance of its own, as the panels of Infragistics have.</summary>
		protected override void OnItemAdded(ToolStripItemEventArgs e)
		{
			if (Panels != null)
				foreach (UltraStatusPanel panel in Panels)
					if (panel.Appearance == null)
						panel.Appearance = new Appearance();
			base.OnItemAdded(e);
		}
	}
}
