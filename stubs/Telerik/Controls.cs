// Stand-in for Telerik's WPF controls (RadRibbonWindow, RadRibbonView, RadGridView), which are not to be had here.
// Plain WPF underneath: the window is a Window, the ribbon a ContentControl, the grid a DataGrid that raises
// AutoGeneratingColumn with a GridViewDataColumn and shows each column through the DataMemberBinding the handler gives it.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Telerik.Windows.Controls.GridView;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
	public partial class RadRibbonWindow : Window
	{
	}

	public partial class RadRibbonView : ContentControl
	{
	}

	public partial class GridViewColumn
	{
		public string UniqueName { get; set; }
	}

	public partial class GridViewDataColumn : GridViewColumn
	{
		public Binding DataMemberBinding { get; set; }
	}

	public partial class RadGridView : DataGrid
	{
		public new event EventHandler<GridViewAutoGeneratingColumnEventArgs> AutoGeneratingColumn;

		public RadGridView()
		{
			base.AutoGeneratingColumn += (sender, e) =>
			{
				GridViewDataColumn column = new GridViewDataColumn { UniqueName = e.PropertyName, DataMemberBinding = new Binding(e.PropertyName) };
				if (AutoGeneratingColumn != null)
					AutoGeneratingColumn(this, new GridViewAutoGeneratingColumnEventArgs { Column = column });
				e.Column = new DataGridTextColumn { Header = column.UniqueName, Binding = column.DataMemberBinding };
			};
		}
	}
}

namespace Telerik.Windows.Controls.GridView
{
	public partial class GridViewAutoGeneratingColumnEventArgs : EventArgs
	{
		public GridViewColumn Column { get; set; }
	}
}
