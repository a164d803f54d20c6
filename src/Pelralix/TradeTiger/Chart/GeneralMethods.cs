using System.Globalization;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart book's steps on the chart window that its navigation bar (ChartBook) and scrip list call.
    /// </summary>
    public static class GeneralMethods
    {
        /// <summary>The chart a chart window holds.</summary>
        public static GraphContainer ParentWindow(GraphBaseContainer graphBase)
        {
            return graphBase.GetGraphContainer();
        }

        /// <summary>The tool window that holds a chart (GraphContainer.HostWindow).</summary>
        public static object ParentWindow(GraphContainer graph)
        {
            return graph.HostWindow;
        }

        /// <summary>The chart of a chart window takes the focus.</summary>
        public static void SetFocusChart(GraphBaseContainer graphBase)
        {
            SetFocusChart(graphBase.GetGraphContainer());
        }

        /// <summary>The chart takes the focus.</summary>
        public static void SetFocusChart(GraphContainer graph)
        {
            if (graph != null)
            {
                graph.FocusChart();
            }
        }

        /// <summary>The font the chart book's buttons show their scrips in, for the window's culture: the system's message font.</summary>
        public static FontFamily GetFont(CultureInfo culture)
        {
            return System.Windows.SystemFonts.MessageFontFamily;
        }

        /// <summary>The name a page of the chart book is shown with (its scrip).</summary>
        public static string GetSenescode(ChartPage page)
        {
            return page.ScripName;
        }
    }
}
