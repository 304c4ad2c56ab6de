/*
 * Declares the delegate shape for exporting a trend: it takes a Trend and returns an
 * enExportReport.
 */
using System.Windows.Forms;
using VelmeVan;
using Evteria.TrendChart.DAL;
using Evteria.TrendChart.Logic;

namespace Evteria.TrendChart
{
    public delegate enExportReport ExportTrendToExcelHandler(Trend pTrend);
}
