using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The feed route's chart branch (BroadCastMarketWatchVO's ticks to the charts): the charts are the client's, a
    /// chart's scrip and exchange its key's, its window
    /// the chart's tool window (MainWindow.CreateGraphWindow keys it by the chart's key), the tick its market watch value's.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Chart controls belong to the UI thread. A call from any other thread re-posts itself to
        /// the main dispatcher and returns at once, so the tick is drawn later and asynchronously,
        /// not before this method returns.
        /// </summary>
        private static void BroadCastTickToGraphs(string exchange, MarketWatchVO tick)
        {
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new ThreadStart(delegate
                    {
                        BroadCastTickToGraphs(exchange, tick);
                    }));
                return;
            }
            try
            {
                // A chart is updated only when both its series token and its exchange match the
                // tick. The same token on a different exchange is skipped.
                foreach (KeyValuePair<string, GraphContainer> graph in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (graph.Value != null)
                    {
                        if (graph.Value.GraphKey.ScripCode == tick.CurrentTick.ScripCode)
                        {
                            if (graph.Value.GraphKey.Exchange == exchange)
                            {
                                bool isPaused = false;
                                // A chart that is still loading is treated the same as a paused
                                // one. It still receives the tick, but with the paused flag set.
                                if (graph.Value.IsLoadChartContainer || graph.Value.IsPaused)
                                {
                                    isPaused = true;
                                }
                                ToolWindow toolWindow = MainWindow.Reference.dockSiteMain.ToolWindows.Contains(graph.Key) ? MainWindow.Reference.dockSiteMain.ToolWindows[graph.Key] : null;
                                if (toolWindow != null)
                                {
                                    // The window title is rewritten on every matching tick, so it
                                    // always shows the latest instrument, symbol and description
                                    // for that chart.
                                    toolWindow.Title = string.Format("{0} {1} {2} {3} {4}", new object[] { exchange, graph.Value.GraphKey.Interval, tick.CurrentTick.InstrumentType, tick.CurrentTick.ScripName, tick.CurrentTick.CompanyName });
                                }
                                graph.Value.RefreshCharts(tick.CurrentTick, isPaused);
                            }
                        }
                    }
                }
            }
            catch (Exception ee)
            {
                Logger.Logger.Error("Error: " + ee);
            }
        }
    }
}
