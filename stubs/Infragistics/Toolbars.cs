// Stand-in for Infragistics' toolbars and ribbon (Infragistics.Win.UltraWinToolbars). The manager
// shows its ribbon as plain strips in the form's top dock area: a MenuStrip with the application
// menu and the ribbon tabs, then a ToolStrip with the selected tab's groups and their tools.
// Tools are found by key (case ignored); a key's SharedProps (caption, enabled, visible, tooltip,
// image) show on every item made for that key, and a click on an item raises ToolClick with the
// tool. Look-only settings (styles, flags, creation filter) are plain properties.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Top, Bottom, Left, Right, Floating }

	public enum RibbonToolSize { Default, ImageOnly, Normal, Large }

	public enum LabelMenuDisplayStyle { Text, Header }

	public enum FormDisplayStyle { Standard, RoundedFixed, RoundedSizable }

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

	public partial class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool)
		{
			Tool = tool;
		}

		public ToolBase Tool { get; private set; }
	}

	public partial class BeforeToolbarListDropdownEventArgs : CancelEventArgs
	{
		public bool ShowQuickAccessToolbarAddRemoveMenuItem { get; set; }
	}

	public partial class AppearancesHolder
	{
		public Appearance Appearance { get; set; }
	}

	/// <summary>Props of a tool key, shown on every item of that key; a change updates them.</summary>
	public partial class SharedProps
	{
		private string _caption = "";
		private bool _enabled = true;
		private bool _visible = true;
		private string _toolTipText = "";

		internal event EventHandler Changed;

		public SharedProps()
		{
			AppearancesLarge = new AppearancesHolder();
			AppearancesSmall = new AppearancesHolder();
		}

		public string Caption { get { return _caption; } set { _caption = value; OnChanged(); } }
		public bool Enabled { get { return _enabled; } set { _enabled = value; OnChanged(); } }
		public bool Visible { get { return _visible; } set { _visible = value; OnChanged(); } }
		public string ToolTipText { get { return _toolTipText; } set { _toolTipText = value; OnChanged(); } }
		public AppearancesHolder AppearancesLarge { get; private set; }
		public AppearancesHolder AppearancesSmall { get; private set; }

		protected internal void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public partial class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		public RibbonToolSize MinimumSizeOnRibbon { get; set; }
	}

	public abstract partial class ToolBase
	{
		protected ToolBase(string key)
		{
			Key = key;
			SharedPropsInternal = new SharedProps();
			InstanceProps = new InstanceProps();
		}

		public string Key { get; private set; }
		public object Tag { get; set; }
		public SharedProps SharedPropsInternal { get; private set; }
		public InstanceProps InstanceProps { get; private set; }

		/// <summary>The manager's tool of this key shares its props with every instance of the key.</summary>
		public SharedProps SharedProps { get { return Root.SharedPropsInternal; } }

		internal UltraToolbarsManager Manager { get; set; }

		internal ToolBase Root
		{
			get
			{
				if (Manager != null && Manager.Tools.Exists(Key))
					return Manager.Tools[Key];
				return this;
			}
		}

		/// <summary>Whether a click on this tool's item raises ToolClick.</summary>
		protected internal virtual bool RaisesToolClick { get { return true; } }

		/// <summary>Makes the item that shows this tool: a menu item in menus, a button on a strip.</summary>
		protected internal virtual ToolStripItem CreateItem(bool inMenu, bool large)
		{
			if (inMenu)
				return new ToolStripMenuItem();
			ToolStripButton button = new ToolStripButton();
			button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			if (large)
			{
				button.TextImageRelation = TextImageRelation.ImageAboveText;
				button.ImageScaling = ToolStripItemImageScaling.None;
			}
			return button;
		}

		/// <summary>Makes this tool's item, bound to the shared props of its key and to ToolClick.</summary>
		protected internal ToolStripItem MakeItem(UltraToolbarsManager manager, bool inMenu)
		{
			Manager = manager;
			ToolBase root = Root;
			bool large = !inMenu && InstanceProps.MinimumSizeOnRibbon == RibbonToolSize.Large;
			ToolStripItem item = CreateItem(inMenu, large);
			item.Name = Key;
			SharedProps props = root.SharedPropsInternal;
			EventHandler show = delegate
			{
				item.Text = props.Caption;
				item.Enabled = props.Enabled;
				item.Available = props.Visible;
				item.ToolTipText = string.IsNullOrEmpty(props.ToolTipText) ? null : props.ToolTipText;
				Appearance look = large ? props.AppearancesLarge.Appearance : (props.AppearancesSmall.Appearance ?? props.AppearancesLarge.Appearance);
				item.Image = look != null ? look.Image as Image : null;
			};
			show(props, EventArgs.Empty);
			props.Changed += show;
			if (RaisesToolClick)
				item.Click += delegate { manager.OnToolClick(new ToolClickEventArgs(root)); };
			return item;
		}
	}

	public partial class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key)
		{
		}
	}

	public partial class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key)
		{
		}

		protected internal override bool RaisesToolClick { get { return false; } }

		protected internal override ToolStripItem CreateItem(bool inMenu, bool large)
		{
			return new ToolStripLabel();
		}
	}

	/// <summary>Tools by index or by key; the key lookup ignores case and throws when missing.</summary>
	public partial class ToolsCollection : RangeCollection<ToolBase>
	{
		private readonly UltraToolbarsManager _owner;

		public ToolsCollection()
		{
		}

		internal ToolsCollection(UltraToolbarsManager owner)
		{
			_owner = owner;
		}

		public ToolBase this[string key]
		{
			get
			{
				foreach (ToolBase tool in this)
					if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase))
						return tool;
				throw new KeyNotFoundException("No tool with the key '" + key + "'.");
			}
		}

		public bool Exists(string key)
		{
			foreach (ToolBase tool in this)
				if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		protected override void InsertItem(int index, ToolBase item)
		{
			if (_owner != null)
				item.Manager = _owner;
			base.InsertItem(index, item);
		}
	}

	public partial class ApplicationMenuAreaSettings
	{
		public LabelMenuDisplayStyle LabelDisplayStyle { get; set; }
	}

	public partial class ApplicationMenuArea
	{
		public ApplicationMenuArea()
		{
			NonInheritedTools = new ToolsCollection();
			Settings = new ApplicationMenuAreaSettings();
		}

		public ToolsCollection NonInheritedTools { get; private set; }
		public ApplicationMenuAreaSettings Settings { get; private set; }
	}

	public partial class ApplicationMenu
	{
		public ApplicationMenu()
		{
			ToolAreaLeft = new ApplicationMenuArea();
			ToolAreaRight = new ApplicationMenuArea();
		}

		public ApplicationMenuArea ToolAreaLeft { get; private set; }
		public ApplicationMenuArea ToolAreaRight { get; private set; }
	}

	public partial class RibbonGroup
	{
		public RibbonGroup(string key)
		{
			Key = key;
			Caption = key;
			Tools = new ToolsCollection();
		}

		public string Key { get; private set; }
		public string Caption { get; set; }
		public ToolsCollection Tools { get; private set; }
	}

	public partial class RibbonGroupsCollection : RangeCollection<RibbonGroup>
	{
	}

	public partial class RibbonTab
	{
		public RibbonTab(string key)
		{
			Key = key;
			Caption = key;
			Groups = new RibbonGroupsCollection();
		}

		public string Key { get; private set; }
		public string Caption { get; set; }
		public RibbonGroupsCollection Groups { get; private set; }
	}

	public partial class RibbonTabsCollection : RangeCollection<RibbonTab>
	{
	}

	public partial class Ribbon
	{
		public Ribbon()
		{
			ApplicationMenu = new ApplicationMenu();
			NonInheritedRibbonTabs = new RibbonTabsCollection();
		}

		public ApplicationMenu ApplicationMenu { get; private set; }
		public Image ApplicationMenuButtonImage { get; set; }
		public RibbonTabsCollection NonInheritedRibbonTabs { get; private set; }
		public bool Visible { get; set; }
	}

	/// <summary>A band on one side of the container; the manager puts its strips in the top one.</summary>
	public partial class UltraToolbarsDockArea : Control
	{
		private DockedPosition _dockedPosition;
		private UltraToolbarsManager _toolbarsManager;

		public DockedPosition DockedPosition
		{
			get { return _dockedPosition; }
			set
			{
				_dockedPosition = value;
				switch (value)
				{
					case DockedPosition.Top: Dock = DockStyle.Top; break;
					case DockedPosition.Bottom: Dock = DockStyle.Bottom; break;
					case DockedPosition.Left: Dock = DockStyle.Left; break;
					case DockedPosition.Right: Dock = DockStyle.Right; break;
					default: Dock = DockStyle.None; break;
				}
			}
		}

		public int InitialResizeAreaExtent { get; set; }

		public UltraToolbarsManager ToolbarsManager
		{
			get { return _toolbarsManager; }
			set
			{
				_toolbarsManager = value;
				if (value != null)
					value.AddDockArea(this);
			}
		}
	}

	public partial class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();
		private Control _dockWithinContainer;
		private bool _built;

		public event ToolClickEventHandler ToolClick;
		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;

		public UltraToolbarsManager()
		{
			Tools = new ToolsCollection(this);
			Ribbon = new Ribbon();
		}

		public UltraToolbarsManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public int DesignerFlags { get; set; }
		public Type DockWithinContainerBaseType { get; set; }
		public bool Office2007UICompatibility { get; set; }
		public FormDisplayStyle FormDisplayStyle { get; set; }
		public IUIElementCreationFilter CreationFilter { get; set; }
		public Ribbon Ribbon { get; private set; }
		public ToolsCollection Tools { get; private set; }

		/// <summary>The control the strips go into; they are built at EndInit, or when its handle is made.</summary>
		public Control DockWithinContainer
		{
			get { return _dockWithinContainer; }
			set
			{
				_dockWithinContainer = value;
				if (value != null)
					value.HandleCreated += delegate { Build(); };
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Build();
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			if (!_dockAreas.Contains(area))
				_dockAreas.Add(area);
		}

		protected internal virtual void OnToolClick(ToolClickEventArgs e)
		{
			if (ToolClick != null)
				ToolClick(this, e);
		}

		/// <summary>Other toolbars add their strips here (top to bottom, after the ribbon's).</summary>
		partial void BuildToolbars(List<ToolStrip> strips);

		/// <summary>Builds the strips once and puts them in the top dock area; empty areas are hidden.</summary>
		private void Build()
		{
			if (_built || _dockWithinContainer == null)
				return;
			_built = true;

			List<ToolStrip> strips = new List<ToolStrip>();
			if (Ribbon.Visible)
				strips.AddRange(BuildRibbon());
			BuildToolbars(strips);

			UltraToolbarsDockArea top = _dockAreas.Find(delegate(UltraToolbarsDockArea a) { return a.DockedPosition == DockedPosition.Top; });
			if (top == null && strips.Count > 0)
			{
				top = new UltraToolbarsDockArea();
				top.DockedPosition = DockedPosition.Top;
				top.ToolbarsManager = this;
				_dockWithinContainer.Controls.Add(top);
			}
			if (top != null)
			{
				int height = 0;
				// Dock order: the last added is docked first, so the first strip ends up on top.
				for (int i = strips.Count - 1; i >= 0; i--)
				{
					strips[i].Dock = DockStyle.Top;
					top.Controls.Add(strips[i]);
					height += strips[i].GetPreferredSize(Size.Empty).Height;
				}
				top.Height = height;
			}
			foreach (UltraToolbarsDockArea area in _dockAreas)
				area.Visible = area.Controls.Count > 0;
		}

		/// <summary>The application menu and tab captions in a MenuStrip, the shown tab in a ToolStrip.</summary>
		private List<ToolStrip> BuildRibbon()
		{
			MenuStrip menu = new MenuStrip();
			menu.Name = "Ribbon";
			ToolStripMenuItem appMenu = new ToolStripMenuItem("File", Ribbon.ApplicationMenuButtonImage);
			appMenu.Name = "ApplicationMenu";
			AddMenuTools(appMenu.DropDownItems, Ribbon.ApplicationMenu.ToolAreaLeft);
			if (Ribbon.ApplicationMenu.ToolAreaRight.NonInheritedTools.Count > 0)
			{
				appMenu.DropDownItems.Add(new ToolStripSeparator());
				AddMenuTools(appMenu.DropDownItems, Ribbon.ApplicationMenu.ToolAreaRight);
			}
			menu.Items.Add(appMenu);

			ToolStrip tabStrip = new ToolStrip();
			tabStrip.Name = "RibbonTab";
			tabStrip.GripStyle = ToolStripGripStyle.Hidden;
			// Mono lays the overflow out on its old items when an item goes back onto the strip, which
			// leaves that item where it stood in the overflow, off the strip; the overflow waits here
			// until the strip's layout is done.
			tabStrip.Layout += delegate { tabStrip.OverflowButton.DropDown.SuspendLayout(); };
			tabStrip.LayoutCompleted += delegate { tabStrip.OverflowButton.DropDown.ResumeLayout(); };
			foreach (RibbonTab tab in Ribbon.NonInheritedRibbonTabs)
			{
				ToolStripMenuItem tabItem = new ToolStripMenuItem(tab.Caption);
				tabItem.Name = tab.Key;
				RibbonTab shownTab = tab;
				tabItem.Click += delegate { ShowTab(menu, tabStrip, shownTab); };
				menu.Items.Add(tabItem);
			}
			if (Ribbon.NonInheritedRibbonTabs.Count > 0)
				ShowTab(menu, tabStrip, Ribbon.NonInheritedRibbonTabs[0]);
			return new List<ToolStrip> { menu, tabStrip };
		}

		private void AddMenuTools(ToolStripItemCollection items, ApplicationMenuArea area)
		{
			foreach (ToolBase tool in area.NonInheritedTools)
			{
				if (tool.InstanceProps.IsFirstInGroup && items.Count > 0)
					items.Add(new ToolStripSeparator());
				ToolStripItem item = tool.MakeItem(this, true);
				if (item is ToolStripLabel && area.Settings.LabelDisplayStyle == LabelMenuDisplayStyle.Header)
					item.Font = new Font(item.Font, FontStyle.Bold);
				items.Add(item);
			}
		}

		private void ShowTab(MenuStrip menu, ToolStrip tabStrip, RibbonTab tab)
		{
			foreach (ToolStripItem tabItem in menu.Items)
				if (tabItem is ToolStripMenuItem && tabItem.Name != "ApplicationMenu")
					((ToolStripMenuItem)tabItem).Checked = tabItem.Name == tab.Key;
			tabStrip.Items.Clear();
			foreach (RibbonGroup group in tab.Groups)
			{
				if (tabStrip.Items.Count > 0)
					tabStrip.Items.Add(new ToolStripSeparator());
				ToolStripLabel caption = new ToolStripLabel(group.Caption);
				caption.ForeColor = SystemColors.GrayText;
				caption.Font = new Font(caption.Font, FontStyle.Italic);
				tabStrip.Items.Add(caption);
				foreach (ToolBase tool in group.Tools)
					tabStrip.Items.Add(tool.MakeItem(this, false));
			}
		}
	}
}
