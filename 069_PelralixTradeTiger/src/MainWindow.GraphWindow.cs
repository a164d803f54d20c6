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
        /// watch's tool window is. Its content is a WindowsFormsHost holding the chart in the content panel of a tool
        /// strip container, as a chart's base container holds it (its ChartContentContainer), so the chart's readers
        /// that climb three parents find a control there. Made on the window's thread.
        /// </summary>
        internal ToolWindow CreateGraphWindow(string key, GraphContainer graph)
        {
            if (!Dispatcher.CheckAccess())
            {
                return (ToolWindow)Dispatcher.Invoke(new Func<ToolWindow>(() => CreateGraphWindow(key, graph)));
            }
            System.Windows.Forms.ToolStripContainer chartContentContainer = new System.Windows.Forms.ToolStripContainer();
            chartContentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            chartContentContainer.ContentPanel.Controls.Add(graph);
            ToolWindow toolWndGraph;
            if (!dockSiteMain.ToolWindows.Contains(key))
            {
                toolWndGraph = new ToolWindow();
                toolWndGraph.Title = key;
                toolWndGraph.CanClose = true;
                toolWndGraph.Name = key;
                toolWndGraph.Content = new WindowsFormsHost { Child = chartContentContainer };
                dockSiteMain.ToolWindows.Add(toolWndGraph);
                toolWndGraph.Dock(tabbedMdiContainer, Direction.Content);
                toolWndGraph.Activate();
            }
            else
            {
                toolWndGraph = dockSiteMain.ToolWindows[key];
                toolWndGraph.Content = new WindowsFormsHost { Child = chartContentContainer };
            }
            return toolWndGraph;
        }
    }
}
