using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>The period changes the main window's chart period gallery asks of a chart (MainWindow.rgChart_SelectionChanged).</summary>
    public static partial class ContextMenuControl
    {
        /// <summary>
        /// The gallery's minute items: the chart draws intraday bars of that many minutes, the entry of the chart's interval
        /// list (kept in seconds) of that length; a length the list does not hold leaves the chart as it is.
        /// </summary>
        public static void ChartingModeContainers(GraphContainer chart, float minutes, bool isIgniteCall, object sender)
        {
            WinFormChartHelper.SetIntervalTime(chart, GraphContainer.lstIntervalData.IndexOf((int)(minutes * 60)), isIgniteCall, chart);
            chart.Invalidate();
        }

        /// <summary>
        /// The gallery's second items: the chart draws intraday bars of that many seconds, the entry of the chart's interval
        /// list of that length; a length the list does not hold leaves the chart as it is.
        /// </summary>
        public static void ChangeSecondsPeriodFromToolbarMenu(GraphContainer chart, int seconds, bool isIgniteCall, object sender)
        {
            WinFormChartHelper.SetIntervalTime(chart, GraphContainer.lstIntervalData.IndexOf(seconds), isIgniteCall, chart);
            chart.Invalidate();
        }

        /// <summary>
        /// The gallery's day items: intraday sets the chart to intraday bars of its current interval (the first of the
        /// interval list when it draws another), as the chart's intraday shortcuts set theirs (GraphCommonMethod.SetInterval);
        /// daily goes through the chart's own timeframe shortcut, five days through its five-day five-minute item; the chart
        /// has no view of three or ten days or of live ticks, which leave it as it is.
        /// </summary>
        public static void ChangeIntradayDaysFromToolbarMenu(GraphContainer chart, WinFormChartConstant.GraphIntervalType intervalType, bool isIgniteCall, object sender)
        {
            switch (intervalType)
            {
                case WinFormChartConstant.GraphIntervalType.INTRADAY:
                    GraphCommonMethod.SetInterval(chart, System.Math.Max(0, GraphContainer.lstIntervalData.IndexOf((int)chart.graphData.TickInterval)));
                    chart.Invalidate();
                    break;
                case WinFormChartConstant.GraphIntervalType.DAILY:
                    chart.PerformAction(Constants.ActionName.DailyTimeFrame);
                    break;
                case WinFormChartConstant.GraphIntervalType.FiveDay:
                    chart.PerformAction(Constants.ActionName.IntraWeek5min);
                    break;
            }
        }
    }
}
