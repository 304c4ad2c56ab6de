// Stand-in for Infragistics' common Windows Forms layer (Infragistics.Win): appearances, the
// Office 2007 colour scheme and the UI-element creation filter. They only set a look here, so
// they are plain properties; no UI elements are made, so a creation filter is never called.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum Alpha { Default, Opaque, Transparent, UseAlphaLevel }

	public enum Office2007ColorScheme { Blue, Black, Silver }

	public static partial class Office2007ColorTable
	{
		public static Office2007ColorScheme ColorScheme { get; set; }
	}

	public partial class Appearance
	{
		public object Image { get; set; }
		public Alpha BackColorAlpha { get; set; }
		public Color ForeColor { get; set; }
	}

	/// <summary>The base of the collections whose designer code adds its items with AddRange.</summary>
	public class RangeCollection<T> : Collection<T>
	{
		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}
	}

	public partial class UIElement
	{
	}

	public interface IUIElementCreationFilter
	{
		bool BeforeCreateChildElements(UIElement parent);
		void AfterCreateChildElements(UIElement parent);
	}
}
