/*
 * Keeps two maps keyed by trend number: the curve names added per trend, and the one curve name
 * last selected per trend. Names are added one at a time or from a list, and removed by curve or
 * by whole trend. A trend's key is dropped once its name list empties, so HistoryContains then
 * returns false. Clear empties both maps; the selected-name map is only overwritten, never pruned
 * by curve removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evteria.TrendChart
{
    class HistoryLogic
    {
        /// <summary>
        /// Names are appended with no duplicate check, so adding a curve twice stores its name
        /// twice.
        /// </summary>
        private Dictionary<int, List<string>> m_addedCurvesHistory = new Dictionary<int, List<string>>();
        private Dictionary<int, string> m_selectedCurvesHistory = new Dictionary<int, string>();

        //-----------------------------------------------------------------
        // Function Name: AddToCurveHistory(Curve curve)
        //-----------------------------------------------------------------
        internal void AddToCurveHistory(Curve curve)
        {
            if (!m_addedCurvesHistory.Keys.Contains(curve.TrendNumber))
            {
                m_addedCurvesHistory.Add(curve.TrendNumber, new List<string>());
            }
            m_addedCurvesHistory[curve.TrendNumber].Add(curve.CurveName);
        }

        //-----------------------------------------------------------------
        // Function Name: AddToCurveHistory(List<Curve> list)
        //-----------------------------------------------------------------
        internal void AddToCurveHistory(List<Curve> list)
        {
            foreach (Curve curve in list)
            {
                AddToCurveHistory(curve);
            }
        }

        //-----------------------------------------------------------------
        // Function Name: Clear()
        //-----------------------------------------------------------------
        internal void Clear()
        {
            m_addedCurvesHistory.Clear();
            m_selectedCurvesHistory.Clear();
        }

        //-----------------------------------------------------------------
        // Function Name: GetSelectedCurve(int trendNumber)
        //-----------------------------------------------------------------
        internal string GetSelectedCurve(int trendNumber)
        {
            // Throws KeyNotFoundException for a trend with no name saved by SaveSelectedCurve.
            return m_selectedCurvesHistory[trendNumber];
        }

        //-----------------------------------------------------------------
        // Function Name: HistoryContains(Curve curve)
        //-----------------------------------------------------------------
        internal bool HistoryContains(Curve curve)
        {
            // Looks up by TrendNumber and CurveName only; other Curve fields play no part.
            if (!m_addedCurvesHistory.Keys.Contains(curve.TrendNumber))
            {
                return false;
            }

            if (m_addedCurvesHistory[curve.TrendNumber].Count == 0)
            {
                return false;
            }

            if (m_addedCurvesHistory[curve.TrendNumber] == null)
            {
                return false;
            }
            return m_addedCurvesHistory[curve.TrendNumber].Contains(curve.CurveName);
        }

        //-----------------------------------------------------------------
        // Function Name: RemoveCurveFromHistory(Curve curve)
        //-----------------------------------------------------------------
        internal void RemoveCurveFromHistory(Curve curve)
        {
            if (m_addedCurvesHistory.Keys.Contains(curve.TrendNumber))
            {
                // List.Remove drops only the first matching name, so a name added twice needs two
                // removals to disappear.
                m_addedCurvesHistory[curve.TrendNumber].Remove(curve.CurveName);
                if (m_addedCurvesHistory[curve.TrendNumber].Count == 0)
                {
                    m_addedCurvesHistory.Remove(curve.TrendNumber);
                }
            }
        }

        //-----------------------------------------------------------------
        // Function Name: RemoveTrendFromHistory(Trend trend)
        //-----------------------------------------------------------------
        internal void RemoveTrendFromHistory(Trend trend)
        {
            // Each curve is removed under its own TrendNumber rather than trend.TrendNumber.
            foreach (Curve curve in trend.Curves)
            {
                RemoveCurveFromHistory(curve);
            }
        }

        //-----------------------------------------------------------------
        // Function Name: SaveSelectedCurve(CurveInfo selectedCurveInfo)
        //-----------------------------------------------------------------
        internal void SaveSelectedCurve(CurveInfo selectedCurveInfo)
        {
            // Indexer assignment adds or replaces, so each trend keeps only its latest selected
            // name.
            m_selectedCurvesHistory[selectedCurveInfo.TrendNumber] = selectedCurveInfo.CurveName;
        }
    }
}
