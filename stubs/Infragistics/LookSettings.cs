// Stand-in for look-only settings of Infragistics' toolbars manager and dock manager
// (Infragistics.Win.UltraWinToolbars, Infragistics.Win.UltraWinDock): plain properties.
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	[Flags]
	public enum RuntimeCustomizationOptions { None = 0, AllowAltClickToolDragging = 1, AllowCustomizeDialog = 2, AllowImageEditing = 4, AllowToolbarCustomization = 8, Default = 15 }

	public partial class UltraToolbarsManager
	{
		public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
		public bool ShowQuickCustomizeButton { get; set; }
	}
}

namespace Infragistics.Win.UltraWinDock
{
	public partial class UltraDockManager
	{
		public bool ShowCloseButton { get; set; }
	}
}
