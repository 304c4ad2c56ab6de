// Stand-in for Infragistics' docking panes (Infragistics.Win.UltraWinDock). At EndInit each pane
// of a docked (not floating) area is shown on its side of the host control: the pane's control
// fills a window under a caption bar holding the pane's text. Panes can't be dragged, floated,
// unpinned or closed here; the window styles are plain properties.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinDock
{
	public enum DockedLocation { Floating, DockedLeft, DockedRight, DockedTop, DockedBottom }

	public enum DragWindowStyle { Standard, LayeredWindow, LayeredWindowWithIndicators, OutlineWithIndicators }

	public enum WindowStyle { Standard, VisualStudio2005, Office2003, Office2007, VisualStudio2008 }

	public delegate void CancelablePaneEventHandler(object sender, CancelablePaneEventArgs e);

	public partial class CancelablePaneEventArgs : CancelEventArgs
	{
		public CancelablePaneEventArgs(DockablePaneBase pane)
		{
			Pane = pane;
		}

		public DockablePaneBase Pane { get; private set; }
	}

	public partial class PaneSettings
	{
		public DefaultableBoolean AllowClose { get; set; }
		public DefaultableBoolean AllowDockAsTab { get; set; }
		public DefaultableBoolean AllowDragging { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
	}

	public abstract partial class DockablePaneBase
	{
		protected DockablePaneBase()
		{
			Settings = new PaneSettings();
		}

		public string Text { get; set; }
		public Size Size { get; set; }
		public PaneSettings Settings { get; private set; }
	}

	public partial class DockableControlPane : DockablePaneBase
	{
		public DockableControlPane()
		{
		}

		public DockableControlPane(Guid id, Guid floatingParentId, int floatingIndex, Guid dockedParentId, int dockedIndex)
		{
		}

		public Control Control { get; set; }
		public Size FlyoutSize { get; set; }
		public Rectangle OriginalControlBounds { get; set; }
	}

	public partial class DockablePanesCollection : RangeCollection<DockablePaneBase>
	{
	}

	public partial class DockAreaPane : DockablePaneBase
	{
		public DockAreaPane(DockedLocation location, Guid id)
		{
			DockedLocation = location;
			Panes = new DockablePanesCollection();
		}

		public DockedLocation DockedLocation { get; private set; }
		public Guid DockedBefore { get; set; }
		public Point FloatingLocation { get; set; }
		public DockablePanesCollection Panes { get; private set; }
	}

	public partial class DockAreasCollection : RangeCollection<DockAreaPane>
	{
	}

	public partial class UnpinnedTabArea : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	/// <summary>Shows unpinned panes when they fly out; none are unpinned here, so it stays hidden.</summary>
	public partial class AutoHideControl : Control
	{
		public AutoHideControl()
		{
			Visible = false;
		}

		public UltraDockManager Owner { get; set; }
	}

	public partial class DockableWindow : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	public partial class WindowDockingArea : Control
	{
		public UltraDockManager Owner { get; set; }
	}

	public partial class UltraDockManager : Component, ISupportInitialize
	{
		public event CancelablePaneEventHandler BeforeToggleDockState;

		public UltraDockManager()
		{
			DockAreas = new DockAreasCollection();
		}

		public UltraDockManager(IContainer container) : this()
		{
			container.Add(this);
		}

		public DockAreasCollection DockAreas { get; private set; }
		public Control HostControl { get; set; }
		public DragWindowStyle DragWindowStyle { get; set; }
		public WindowStyle WindowStyle { get; set; }

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (HostControl == null)
				return;
			foreach (DockAreaPane area in DockAreas)
			{
				if (area.DockedLocation == DockedLocation.Floating)
					continue;
				foreach (DockablePaneBase pane in area.Panes)
				{
					DockableControlPane controlPane = pane as DockableControlPane;
					if (controlPane != null && controlPane.Control != null)
						ShowPane(area, controlPane);
				}
			}
		}

		/// <summary>
		/// Fills the pane's window with its control under a caption; a pane whose control the
		/// designer did not put in a window gets a window and a docking area on the host.
		/// </summary>
		private void ShowPane(DockAreaPane area, DockableControlPane pane)
		{
			DockableWindow window = pane.Control.Parent as DockableWindow;
			if (window == null)
			{
				window = new DockableWindow();
				window.Owner = this;
				window.Controls.Add(pane.Control);
				WindowDockingArea dockingArea = new WindowDockingArea();
				dockingArea.Owner = this;
				dockingArea.Size = area.Size;
				dockingArea.Controls.Add(window);
				HostControl.Controls.Add(dockingArea);
				dockingArea.BringToFront();
				switch (area.DockedLocation)
				{
					case DockedLocation.DockedRight: dockingArea.Dock = DockStyle.Right; break;
					case DockedLocation.DockedTop: dockingArea.Dock = DockStyle.Top; break;
					case DockedLocation.DockedBottom: dockingArea.Dock = DockStyle.Bottom; break;
					default: dockingArea.Dock = DockStyle.Left; break;
				}
			}
			window.Dock = DockStyle.Fill;
			pane.Control.Dock = DockStyle.Fill;
			Label caption = new Label();
			caption.Text = pane.Text;
			caption.Dock = DockStyle.Top;
			caption.Height = 20;
			caption.TextAlign = ContentAlignment.MiddleLeft;
			caption.BackColor = SystemColors.ActiveCaption;
			caption.ForeColor = SystemColors.ActiveCaptionText;
			window.Controls.Add(caption);
		}
	}
}
