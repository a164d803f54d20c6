using System.Linq;
using System.Windows.Forms;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart operations the keyboard shortcuts of GraphContainer.PerformAction hand on to, each
    /// working on the chart's own graphs, data holder and tools.
    /// </summary>
    public static class GraphCommonMethod
    {
        /// <summary>Adds the main price graph (line, bar or candle by its key) when the chart has none.</summary>
        public static void AddMainGraph(GraphContainer graph, string chartKey)
        {
            graph.AddMainPriceGraph(chartKey);
        }

        /// <summary>Sets how a graph draws its bars.</summary>
        public static void SetGraphType(GraphDesigner graphDesigner, WinFormChartConstant.GraphType graphType)
        {
            graphDesigner.GraphType = graphType;
        }

        /// <summary>The periodicity the chart draws.</summary>
        public static WinFormChartConstant.GraphIntervalType GetTimeUnit(GraphContainer graph)
        {
            return graph.DrawIntervalType;
        }

        /// <summary>Sets the intraday interval by its index in the chart's interval list.</summary>
        public static void SetInterval(GraphContainer graph, int intervalIndex)
        {
            graph.SetIntervalIndex(intervalIndex);
        }

        /// <summary>Steps the intraday interval to the next longer one of the interval list.</summary>
        public static void ModifyInterval(GraphContainer graph)
        {
            graph.SetIntervalIndex(GraphContainer.lstIntervalData.IndexOf((int)graph.graphData.TickInterval) + 1);
            graph.Invalidate();
        }

        /// <summary>Steps the intraday interval to the next shorter one of the interval list.</summary>
        public static void ModifyinvertInterval(GraphContainer graph)
        {
            graph.SetIntervalIndex(GraphContainer.lstIntervalData.IndexOf((int)graph.graphData.TickInterval) - 1);
            graph.Invalidate();
        }

        /// <summary>Takes a text or note tool out of the chart's tool holder.</summary>
        public static void RemoveTextTool(GraphContainer graph, ITool tool)
        {
            graph.oToolHolder.Remove(tool);
        }

        /// <summary>The window that holds the chart (its owner).</summary>
        public static object GetParentWindow(GraphContainer graph)
        {
            return graph.parent;
        }

        /// <summary>Maximizes the chart's form, or puts it back when it is maximized.</summary>
        public static void Graph_FullScreen(GraphContainer graph)
        {
            Form form = graph.FindForm();
            if (form != null)
            {
                form.WindowState = form.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
            }
        }

        /// <summary>Goes back to the plain volume style: the context menu's Volume.</summary>
        public static void ChangeVolumeDecrease(GraphContainer graph, bool isIncrease)
        {
            graph.mnuVolume.PerformClick();
        }

        /// <summary>The trend line the chart's selection (right click) is on, if any.</summary>
        public static TTTrendLineNew GetRightClickTool(GraphContainer graph)
        {
            return graph.SelectedTool as TTTrendLineNew;
        }

        /// <summary>Redraws the chart at once.</summary>
        public static void RefreshGraphBase(GraphContainer graph)
        {
            graph.Refresh();
        }

        /// <summary>Shows or hides the volume graph.</summary>
        public static void ToggleVolumeBar(GraphContainer graph)
        {
            GraphDesigner volume = graph.graphInstContainer[Constants.VolumeControl];
            volume.IsVisible = !volume.IsVisible;
        }

        /// <summary>Shows or hides the indicator graphs: the graphs other than the main price graph and the volume graph.</summary>
        public static void HideIndicatorGraph(GraphContainer graph, bool isVisible)
        {
            foreach (GraphDesigner graphDesigner in graph.graphInstContainer.Where(g => g.Key != ChartConstants.CandleStick && g.Key != Constants.VolumeControl).Select(g => g.Value))
            {
                graphDesigner.IsVisible = isVisible;
            }
        }

        /// <summary>Takes one bar off the space kept right of the last bar.</summary>
        public static void ContractRightAxis(GraphContainer graph)
        {
            if (graph.graphData.ReservedTickSpace > 0)
            {
                graph.graphData.ReservedTickSpace--;
                graph.Invalidate();
            }
        }

        /// <summary>Sets the number of bars the view is moved by.</summary>
        public static void SetZoomOffset(GraphContainer graph, float offset)
        {
            graph.graphData.NoOfTickToBeMoved = (int)offset;
        }

        /// <summary>Redraws the chart with its scroll position.</summary>
        public static void UpdateScrollBar(GraphContainer graph)
        {
            graph.Invalidate();
        }
    }
}
