using System.Windows.Forms;

namespace Evteria.SdCardExplorer
{
    /// <summary>
    /// A ListView painted through a back buffer, so refilling it does not flicker.
    /// </summary>
    internal class FlickerFreeListView : ListView
    {
        public FlickerFreeListView()
        {
            this.DoubleBuffered = true;
        }
    }
}
