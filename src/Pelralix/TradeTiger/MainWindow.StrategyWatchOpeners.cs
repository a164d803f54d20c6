using System;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.StrategySetting;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members of MainWindow that the strategy and advance option chain ribbon handlers (MainWindow.NewStgyMarketWatch_Click, PortfolioGreekWatch_Click, LoadStgyScrip_Click ...)
    /// use: the openers of their screens in the dock site, as the built Create*ToolWindow openers open theirs.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Whether the portfolio greeks watch is opened from a report (TradeTigerClient.WatchDataRequest) rather than from the ribbon
        /// (PortfolioGreekWatch_Click).
        /// </summary>
        internal bool PortFolioWatchfromReport;

        /// <summary>
        /// Shows (activates) or closes the tool window of the dock site under toolWndKey; nothing when no such window is
        /// there (GreeksSettings_Click, GreeksSettingControlOnCloseAction).
        /// </summary>
        internal void OpenToolWindow(string toolWndKey, bool isOpen)
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
            if (toolWindow == null)
                return;
            if (isOpen)
                toolWindow.Activate();
            else
                toolWindow.Close();
        }

        /// <summary>
        /// Docks a control as content of tabbedMdiContainer in a tool window named, titled and captioned by its key and
        /// activates it; an open window of that key shows the control again (the strategy and portfolio watches, the
        /// strategy monitor).
        /// </summary>
        private ToolWindow DockToolWindow(FrameworkElement content, string toolWndKey)
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
            if (toolWindow == null)
            {
                toolWindow = new ToolWindow();
                toolWindow.Key = toolWndKey;
                toolWindow.Name = toolWndKey;
                toolWindow.Title = toolWndKey;
                toolWindow.Caption = toolWndKey;
                toolWindow.CanClose = true;
                toolWindow.PreviewKeyDown += ToolWindow_KeyUp;
                toolWindow.Content = content;
                dockSiteMain.ToolWindows.Add(toolWindow);
                toolWindow.Dock(tabbedMdiContainer, Direction.Content);
            }
            else
            {
                toolWindow.Content = content;
            }
            toolWindow.Activate();
            return toolWindow;
        }

        /// <summary>
        /// A new strategy watch under key (NewStgyMarketWatch_Click): kept in the feed's strategy watch collection, made
        /// the last focused one and docked; the next watch takes the next index. Its events (removed and added pairs, its
        /// saved list, the keys F3, Ctrl+F3, F4, Ctrl+F4 and F7) and its grid's context menu are hooked to the main
        /// window's handlers as CreateBlankStgyMktWatchWindow hooks them.
        /// </summary>
        private StrategyMarketWatchControl NewStrategyMarketWatch(string key, bool isColumnVisibilitySet)
        {
            StrategyMarketWatchControl stgyWatch = new StrategyMarketWatchControl();
            stgyWatch.OnMultipleScripRemoved += stgymktWatchControl_OnMultipleScripRemoved;
            stgyWatch.OnAddInMarketWatch += stgymktWatchControl_OnAddInMarketWatch;
            stgyWatch.OnScripListSaved += stgymktWatchControl_OnScripListSaved;
            stgyWatch.OnAddCombinatioons += stgymktWatchControl_OnAddCombinatioons;
            stgyWatch.OnSaveScripListShortCut += stgymktWatchControl_OnSaveScripListShortCut;
            stgyWatch.OnLoadScripShortCut += stgymktWatchControl_OnLoadScripShortCut;
            stgyWatch.OnStgySettingShortcut += stgymktWatchControl_OnStgySettingShortcuthancler;
            stgyWatch.OnStgyMonitorShortcut += stgymktWatchControl_OnStgyMonitorShortcut;
            stgyWatch.ToolWindowKey = key;
            stgyWatch.Caption = key;
            stgyWatch.grdView.ContextMenu = stgycontextMenu.cmStgyMarketWatch;
            TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[key] = stgyWatch;
            Constants.LastFocusedStgyMarketWatch = key;
            StgyMarketWatchIndex++;
            DockToolWindow(stgyWatch, key);
            return stgyWatch;
        }

        /// <summary>
        /// The strategy monitor (StrategyMonitor_Click), docked under its module's name and made the last focused one; an
        /// open monitor is shown again.
        /// </summary>
        private void DisplayStgyMonitor()
        {
            string key = Constants.TTModules.StrategyMonitor.ToString();
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(key);
            DockToolWindow(toolWindow != null && toolWindow.Content is StrategyMonitorControl ? (StrategyMonitorControl)toolWindow.Content : NewStrategyMonitor(), key);
            Constants.LastFocusedStgyMonitor = key;
        }

        /// <summary>
        /// A new portfolio greeks watch under key (PortfolioGreekWatch_Click): the watches' F&amp;O and cash masters and
        /// their lookups are loaded from the feed's (PortFolioGreeksWatchControl.LoadScrip) before the watch is made; its
        /// add of scrips, its added scrips and its loaded lists are hooked to the main window's handlers (as
        /// InstantiatePortFolioGreekWatch hooks them); it is the main window's portfolio watch, kept in the feed's
        /// portfolio greeks watch collection under its key (as CreateBlankPortFolioGreeksWatchWindow
        /// keeps it), the last focused one, and docked; the next watch takes the next index.
        /// </summary>
        private PortFolioGreeksWatchControl CreateBlankPortFwatchWindow(string key, bool isColumnVisibilitySet)
        {
            FeedServerExchanges feed = TradeTigerClient.Reference.FeedServerExchanges;
            if (feed.NFExchange != null && feed.NCExchange != null)
            {
                PortFolioGreeksWatchControl.LoadScrip(feed.NFExchange.DicScripMaster, feed.NCExchange.DicScripMaster);
            }
            PortFolioGreeksWatchControl portfWatch = new PortFolioGreeksWatchControl();
            portfWatch.OnSingleScripAdded += portfwatchControl_OnSingleScripAdded;
            portfWatch.OnloadAddScrip += loadscripfun;
            portfWatch.OnLoadPortfolioScrips += PortfolioWatchControl_OnLoadPortfolioScrips;
            portfWatch.ToolWindowKey = key;
            portfWatch.Caption = key;
            TradeTigerClient.Reference.FeedServerExchanges.DicPortFGreeksWatchCollection[key] = portfWatch;
            Constants.LastFocusedPortfGreeksWatch = key;
            PortfwatchIndex++;
            DockToolWindow(portfWatch, key);
            return portfWatch;
        }

        /// <summary>
        /// Enables or disables the strategy tab's Save button (MnuitmRemovestgyScrip_Click, RemoveAllStgyScrip_Click: a
        /// strategy watch with no rows has nothing to save).
        /// </summary>
        private void EnableSaveToMenu(bool isEnabled)
        {
            btnSaveStgyScrip.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Loads a saved strategy watch (LoadStgyScrip_Click): asks for a file as the watch's save writes it and fills a
        /// new strategy watch from it.
        /// </summary>
        private void CreateAndAddToolWindow_LoadStrategyMarketWatchScrip()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.DefaultExt = ".bin";
            dialog.Filter = "Strategy watch (*.bin)|*.bin";
            if (dialog.ShowDialog() != true)
                return;
            StrategyMarketWatchControl stgyWatch = NewStrategyMarketWatch(Constants.kNewStgyMarketWatch + StgyMarketWatchIndex, true);
            stgyWatch.LoadLayout(dialog.FileName, false, false);
        }
    }
}
