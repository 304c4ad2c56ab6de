/*
 * Declares what a chart window must provide so other code can drive it. This covers showing typed
 * messages, exposing the X axis step and the page-size, current-page and total-page values, and
 * drawing or removing curves. It also covers refreshing the chart and its navigation buttons,
 * switching controls for playback, exposing its grid and cursor, and hooking check-box events onto
 * newly added grid rows. The two enums name navigation moves and playback directions.
 */
using System.Collections.Generic;

using Evteria.TrendChart.DAL;
using System.Windows.Forms;
using Evteria.TrendChart.Logic;
using Xceed.Grid;

namespace Evteria.TrendChart
{
    enum MoveType { Next, Last, Previous, First }
    enum PlayType { Forward, Backward }
    interface IChartView
    {
        DialogResult DisplayMessage(MessageType messageType, string text);

        /// <summary>
        /// X axis step
        /// </summary>
        /// <returns></returns>
        double Step { get; }
        void UpdateForm(WindowConfig config);

        /// <summary>
        /// chart size text
        /// </summary>
        /// <returns></returns>
        string PageSizeText { get; set; }
        string CurrentPageText { get; set; }
        int TotalPageNumber { get; set; }

        void DrawSelectedCurve(string selectedCurveName);

        void UpdateNavigateButtons();

        void RefreshChart();

        void RemoveSingleCurveFromChart(string p);
        void RemoveAllCurvesFromChart();
        void DisplayCurvesInChart(List<Curve> curves);
        void UpdateConrolForPlay(bool value);

        GridControl GridControl { get; }
        void SetCursor(Cursor pCursor);

        void AddCheckBoxEvents(List<DataRow> addedRows);
    }
}
