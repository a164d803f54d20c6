using System;
using System.Windows.Forms.Integration;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The tool window of a chart that the chart opener makes (TradeTigerClient.InvokeGraph): looked up by the
        /// chart's key, or made with the key as its name and title (the key the chart collection, ActivateChart and
        /// the feed's chart branch find it by), docked as content of tabbedMdiContainer and activated, as a market
        /// watch's tool window is. Its content is a WindowsFormsHost holding the chart's base container
        /// (GraphBaseContainer, its tool strip), the chart in the content panel of its ChartContentContainer, so the
        /// chart's readers that climb three parents find the base container; the chart's HostWindow is the tool window.
        /// Made on the window's thread.
        /// </summary>
        internal ToolWindow CreateGraphWindow(string key, GraphContainer graph)
        {
            if (!Dispatcher.CheckAccess())
            {
                return (ToolWindow)Dispatcher.Invoke(new Func<ToolWindow>(() => CreateGraphWindow(key, graph)));
            }
            GraphBaseContainer graphBaseContainer = new GraphBaseContainer();
            graphBaseContainer.ChartContentContainer.ContentPanel.Controls.Add(graph);
            graphBaseContainer.SetGraphContainerTagging(graph);
            ToolWindow toolWndGraph;
            if (!dockSiteMain.ToolWindows.Contains(key))
            {
                toolWndGraph = new ToolWindow();
                toolWndGraph.Title = key;
                toolWndGraph.CanClose = true;
                toolWndGraph.Name = key;
                toolWndGraph.Content = new WindowsFormsHost { Child = graphBaseContainer };
                dockSiteMain.ToolWindows.Add(toolWndGraph);
                toolWndGraph.Dock(tabbedMdiContainer, Direction.Content);
                toolWndGraph.Activate();
            }
            else
            {
                toolWndGraph = dockSiteMain.ToolWindows[key];
                toolWndGraph.Content = new WindowsFormsHost { Child = graphBaseContainer };
            }
            graph.HostWindow = toolWndGraph;
            return toolWndGraph;
        }
    }
}
