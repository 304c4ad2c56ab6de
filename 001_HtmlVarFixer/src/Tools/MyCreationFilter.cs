// The ribbon creation filter that the suite's main windows (005, 006, 007) set on their toolbars
// manager. Their code shows no change it should make to the UI elements, so it lets every element
// be created as it is.
using Infragistics.Win;

namespace Tools
{
	public class MyCreationFilter : IUIElementCreationFilter
	{
		public bool BeforeCreateChildElements(UIElement parent)
		{
			return false;
		}

		public void AfterCreateChildElements(UIElement parent)
		{
		}
	}
}
