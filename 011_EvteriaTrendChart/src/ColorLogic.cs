/*
 * Gives each curve a lasting color from an eight-color palette, so curves with the same trend
 * number get different colors where possible. A curve is found by its ToString() text. A new curve
 * takes the first palette color its trend has not used yet, and that color is recorded in both
 * dictionaries.
 */
namespace Evteria.TrendChart {
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Gets color for curves
    ///dictionary where key is trend number.
    ///
    ///[1,
    ///[1,RED],
    ///[1,BLUE],
    ///...]
    ///
    ///[2,
    ///[2,RED],
    ///[2,BLUE],
    ///...]
    ///
    ///....
    /// </summary>
    internal class ColorLogic {
        /// <summary>
        /// Color cache keyed by curve.ToString(), so two curves with the same text share one color.
        /// </summary>
        private Dictionary<string, Color> m_curveColors = new Dictionary<string, Color>();
        /// <summary>
        /// Palette colors already given out per trend number; each trend uses the palette on its
        /// own.
        /// </summary>
        private Dictionary<int, List<Color>> m_trendColors = new Dictionary<int, List<Color>>();

        /// <summary>
        /// Get color for curve
        /// </summary>
        /// <param name="curve">Curve</param>
        /// <returns>Color for curve</returns>
        internal Color GetColor(Curve curve) {
            if (m_curveColors.Keys.Contains(curve.ToString())) {
                return m_curveColors[curve.ToString()];
            } else {
                // Palette order decides the choice: if trend 3 already holds Red and Blue, its
                // next new curve gets Green.
                for (int i = 0; i < 8; i++) {
                    Color tmpColor = _getDefaultColor(i);
                    if (m_trendColors.Keys.Contains(curve.TrendNumber)) {
                        //check color for this trend
                        if (!m_trendColors[curve.TrendNumber].Contains(tmpColor)) {
                            m_trendColors[curve.TrendNumber].Add(tmpColor);
                            m_curveColors.Add(curve.ToString(), tmpColor);
                            return tmpColor;
                        }
                    } else {
                        //if trend doesnt exists in the dictionary
                        List<Color> tmplistOfColors = new List<Color> { tmpColor };
                        m_trendColors.Add(curve.TrendNumber, tmplistOfColors);
                        m_curveColors.Add(curve.ToString(), tmpColor);
                        return tmpColor;
                    }
                }
                // All eight colors are taken in this trend. Black is not cached, so each later
                // call for such a curve repeats the search and gets Black again.
                return Color.Black;
            }
        }

        private Color _getDefaultColor(int i) {
            switch (i) {
                case 0: return Color.Red;
                case 1: return Color.Blue;
                case 2: return Color.Green;
                case 3: return Color.DarkGoldenrod;
                case 4: return Color.Indigo;
                case 5: return Color.DeepSkyBlue;
                case 6: return Color.OliveDrab;
                default: return Color.Orange;
            }
        }
    }
}
