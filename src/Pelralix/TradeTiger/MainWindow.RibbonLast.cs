using System.Collections.Generic;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.StrategySetting;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The strategy monitor's tool window under toolWndKey (the strategy watch's context menu, ShowSheruAmiScripMonitor):
        /// docked and made the last focused monitor as DisplayStgyMonitor does; an open monitor is shown again.
        /// </summary>
        internal ToolWindow CreateStrategyMonitorToolWindow(string toolWndKey)
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
            toolWindow = DockToolWindow(toolWindow != null && toolWindow.Content is StrategyMonitorControl ? (StrategyMonitorControl)toolWindow.Content : NewStrategyMonitor(), toolWndKey);
            Constants.LastFocusedStgyMonitor = toolWndKey;
            return toolWindow;
        }

        /// <summary>
        /// A new strategy monitor whose start and stop buttons reach the strategy process: a started strategy is
        /// registered and activated there (StgyProcess.StartStrategy), a stopped one stopped (StopStrategy); its edit
        /// opens the strategy on the setting screen (stgyMonitor_OnEditStgy).
        /// </summary>
        private StrategyMonitorControl NewStrategyMonitor()
        {
            StrategyMonitorControl monitor = new StrategyMonitorControl();
            monitor.OnEditStgy += stgyMonitor_OnEditStgy;
            monitor.OnStartStgy += StgyProcess.StgyRef.StartStrategy;
            monitor.OnStopStgy += StgyProcess.StgyRef.StopStrategy;
            monitor.OnStartAllStgy += strategies => strategies.ForEach(StgyProcess.StgyRef.StartStrategy);
            monitor.OnStopAllStgy += strategies => strategies.ForEach(StgyProcess.StgyRef.StopStrategy);
            return monitor;
        }

        /// <summary>
        /// Refreshes a watch's record of the rows it has subscribed (its lstExistingMWItems) after its rows were removed
        /// (mnuItemRemoveAllScrips_Click): the record is emptied, so the watch's next subscription pass records the rows it
        /// still shows.
        /// </summary>
        private void UpdateMwListBox(List<MarketWatchItem> existingItems)
        {
            existingItems.Clear();
        }

        /// <summary>
        /// Fills the open option calculator (opened by OptionCalcFunctionality just before, mnuItemOptionPricing_Click) with
        /// the scrip's price and days to expiry and prices it; the strike is left for the user. Nothing when no calculator
        /// is open.
        /// </summary>
        internal void OpenOptionPricingWindow(TradeTigerClient client, string price, string instType, string days)
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(Constants.TTModules.OptionCalculator.ToString());
            OptionCalculatorControl calculator = toolWindow == null ? null : toolWindow.Content as OptionCalculatorControl;
            if (calculator != null)
                calculator.LoadValues(price, string.Empty, days);
        }
    }
}
