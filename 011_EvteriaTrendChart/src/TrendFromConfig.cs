/*
 * Pairs a file path with a trend number and holds no logic.
 */
using System.Windows.Forms;

namespace Evteria.TrendChart
{
    class TrendFromConfig
    {
        public string FilePath { get; set; }
        public ushort TrendNumber { get; set; }
    }
}
