using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategySetting;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The strategy monitor's tool window under toolWndKey (the strategy watch's context menu, ShowSheruAmiScripMonitor):
        /// docked and made the last focused monitor as DisplayStgyMonitor does; an open monitor is shown again.
        /// </summary>
        private ToolWindow CreateStrategyMonitorToolWindow(string toolWndKey)
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
            toolWindow = DockToolWindow(toolWindow != null && toolWindow.Content is StrategyMonitorControl ? (StrategyMonitorControl)toolWindow.Content : new StrategyMonitorControl(), toolWndKey);
            Constants.LastFocusedStgyMonitor = toolWndKey;
            return toolWindow;
        }
    }
}
