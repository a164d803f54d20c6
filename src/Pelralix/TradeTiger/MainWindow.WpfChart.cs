using System.Windows;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the chart tab's handlers (MainWindow.mnuWPFChartFormatIndicator_Click, mnuWPFChartSave_Click and the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The chart-tab item that the advanced options drop-down disables each time it opens
        /// (btnAdvancedGOptions_DropDownOpened); MainWindow.xaml names no element for it.
        /// </summary>
        RibbonMenuItem KL = new RibbonMenuItem();

        /// <summary>
        /// The chart-type items of the position (OHAC), confluence and footprint charts, whose icons the chart-type sync
        /// sets with the candlestick, line and bar items' (SyncChartTypeIconForRibbonMenu); MainWindow.xaml names no
        /// element for them.
        /// </summary>
        RibbonMenuItem VL = new RibbonMenuItem(), UL = new RibbonMenuItem(), WL = new RibbonMenuItem();
    }

    /// <summary>The ribbon's drop-down items that are turned on or off as a menu opens.</summary>
    internal static class OrderBuilderAutomationHelper
    {
        /// <summary>Turns a drop-down item on or off.</summary>
        internal static void SetMruItemEnabled(UIElement item, bool enabled)
        {
            item.IsEnabled = enabled;
        }
    }

    /// <summary>The chart period gallery's state (MainWindow.rsbChart_DropDownOpened).</summary>
    internal static class RibbonGalleryManager
    {
        /// <summary>
        /// The period the chart that had the focus last draws, as the gallery's items tag it: the minutes of its intraday
        /// interval, or "Daily" for a chart of another periodicity; null while no chart has had the focus.
        /// </summary>
        internal static object GetCurrentPeriod()
        {
            GraphContainer chart = TradeTigerClient.Reference.LastFocusChart;
            if (chart == null)
                return null;
            return chart.DrawIntervalType == WinFormChartConstant.GraphIntervalType.INTRADAY
                ? ((int)chart.graphData.TickInterval / 60).ToString() : "Daily";
        }
    }
}
