// Stand-in for Infragistics' list and popup-menu tools (Infragistics.Win.UltraWinToolbars): a
// ListTool shows its items as a drop-down, and a click on an item raises ToolClick with the list
// tool and the item; a PopupMenuTool is a drop-down of its tools, with a list tool's items shown
// in place. A popup menu itself raises no ToolClick.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public partial class ToolClickEventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : this(tool)
		{
			ListToolItem = listToolItem;
		}

		/// <summary>The clicked item of a list tool; null for other tools.</summary>
		public ListToolItem ListToolItem { get; private set; }
	}

	public partial class ListToolItem
	{
		public ListToolItem(string key)
		{
			Key = key;
			Text = key;
		}

		public string Key { get; set; }
		public string Text { get; set; }
	}

	public partial class ListToolItemsCollection : Collection<ListToolItem>
	{
	}

	public partial class ListTool : ToolBase
	{
		public ListTool(string key) : base(key)
		{
			ListToolItemsInternal = new ListToolItemsCollection();
		}

		public ListToolItemsCollection ListToolItemsInternal { get; private set; }

		protected internal override bool RaisesToolClick { get { return false; } }

		/// <summary>One item per list item, each raising ToolClick with the root list tool and the item.</summary>
		internal void AddItems(ToolStripItemCollection items)
		{
			ListTool root = (ListTool)Root;
			UltraToolbarsManager manager = Manager;
			foreach (ListToolItem listItem in root.ListToolItemsInternal)
			{
				ListToolItem clicked = listItem;
				ToolStripMenuItem item = new ToolStripMenuItem(listItem.Text);
				item.Name = listItem.Key;
				item.Click += delegate { manager.OnToolClick(new ToolClickEventArgs(root, clicked)); };
				items.Add(item);
			}
		}

		protected internal override ToolStripItem CreateItem(bool inMenu, bool large)
		{
			ToolStripDropDownItem dropDown = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			AddItems(dropDown.DropDownItems);
			return dropDown;
		}
	}

	public partial class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key)
		{
			Tools = new ToolsCollection();
		}

		public ToolsCollection Tools { get; private set; }

		protected internal override bool RaisesToolClick { get { return false; } }

		protected internal override ToolStripItem CreateItem(bool inMenu, bool large)
		{
			ToolStripDropDownItem dropDown = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			if (large)
			{
				dropDown.TextImageRelation = TextImageRelation.ImageAboveText;
				dropDown.ImageScaling = ToolStripItemImageScaling.None;
			}
			foreach (ToolBase tool in ((PopupMenuTool)Root).Tools)
			{
				if (tool is ListTool)
				{
					tool.Manager = Manager;
					((ListTool)tool).AddItems(dropDown.DropDownItems);
				}
				else
					dropDown.DropDownItems.Add(tool.MakeItem(Manager, true));
			}
			return dropDown;
		}
	}
}
