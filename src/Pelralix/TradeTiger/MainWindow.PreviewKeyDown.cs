/*
 * Turns key presses on the main window into terminal actions in one PreviewKeyDown handler, which
 * runs before any child control sees the key. Until user settings exist, only Ctrl+L and Ctrl+X
 * are honoured. After that, keys typed into a TextBox are left alone, the name of the active
 * docked window is resolved, and the key and its modifiers are looked up in the chart, market
 * watch or general hotkey tables of UserSettings. A few keys are forced to fixed actions. A switch
 * then calls the matching click handler or order-window opener, with static flags in Constants,
 * chiefly IsTerminalLocked, gating most actions and deciding e.Handled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// Runs for every key press routed through the window, and e.Handled decides whether the
        /// key still reaches the focused control. A key is marked handled when the terminal is
        /// unlocked and the key resolves to an action the switch knows, or when a chart hotkey
        /// reports success. Keys stopped by the early returns before the switch are not marked
        /// here. When the terminal is locked, only a chart hotkey can set it to true.
        /// </summary>
        private void MainWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {

                // A null settings reference means the hotkey tables are not available yet, so only
                // two fixed shortcuts work. The modifier test is an exact match: Ctrl+L counts but
                // Ctrl+Shift+L does not. This branch always returns without touching e.Handled, so
                // the key continues to its normal target.
                if (Global.UserSettings.Reference == null)
                {
                    var ctrlAndModifier = ModifierKeys.Control;
                    if (e.KeyboardDevice.Modifiers == ctrlAndModifier)
                    {
                        if (e.Key == Key.L)
                        {
                            // Here Ctrl+L only closes the scrip search list, and only when the
                            // list is loaded and not collapsed. Opening it needs the Search action
                            // further down, which requires settings.
                            if (ComboLbxScripList.IsLoaded)
                            {
                                if (ComboLbxScripList.Visibility != System.Windows.Visibility.Collapsed)
                                {
                                    CloseScripComboLbxList(null, null);
                                }
                            }
                        }
                        else if (e.Key == Key.X)
                        {
                            // Ctrl+X calls the same exit handler as the Close action in the
                            // switch, passing a null sender and null arguments.
                            ExitBtn_Click(null, null);
                        }
                    }
                    return;
                }

                try
                {
                    // Keys consumed by an input method editor, or reported with no key at all, are
                    // only traced, and processing still continues with them.
                    if (e.ImeProcessedKey != Key.None || e.Key == Key.None)
                    {
                        TraceWriter.WriteTrace("BrowserTabItem Changed selected item (" +
                        e.Key + ") (" + Keyboard.Modifiers + ") (" + e.ImeProcessedKey);
                    }
                    // The type test is exact, so focus in a TextBox leaves every key to that box.
                    // That includes + and -, which would otherwise open buy and sell orders. A
                    // control whose type is derived from TextBox does not match, so its keys are
                    // still processed as hotkeys.
                    if (Keyboard.FocusedElement != null)
                    {
                        if (Keyboard.FocusedElement.GetType() == typeof(TextBox))
                            return;
                    }
                }
                catch (Exception)
                {
                    // An exception from the focus checks is logged here, and processing carries on
                    // with the window lookup below.
                    TraceWriter.WriteTrace(Keyboard.FocusedElement.ToString());
                }

                // Both names start empty, and an empty name is how the lookups below signal that
                // no window was found. After the lookups, at most one of them is non-empty.
                // graphWindowName comes from the dock site's active window, or, if both that and
                // the docking-window scan find nothing, from the tool-window scan. toolWindowName
                // comes only from the docking-window scan.
                string graphWindowName = string.Empty;
                string toolWindowName = string.Empty;

                // Plus and minus keys whose event originates inside a WebBrowser control return
                // before any lookup, so the key stays unhandled and goes to the browser.
                if (e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.OemPlus || e.Key == Key.OemMinus)
                {
                    if (e.OriginalSource.GetType() == typeof(WebBrowser))
                        return;
                }

                // The active window's string form serves as its name and is compared below with
                // the window names held in Strings and Constants.
                if (dockSiteMain.ActiveWindow != null)
                    graphWindowName = dockSiteMain.ActiveWindow.ToString();

                if (graphWindowName.Length == 0)
                {
                    // Each docking window is cast to ToolWindow. The loop does not stop at the
                    // first match, so if several report IsActive, the last one in the collection
                    // supplies the name.
                    foreach (DockingWindow Window in dockSiteMain.DockingWindows)
                    {
                        ToolWindow fWindow = (ToolWindow)Window;
                        if (fWindow.IsActive)
                            toolWindowName = fWindow.ToString();
                    }
                }


                if (toolWindowName.Length == 0)
                {

                    if (graphWindowName.Length == 0)
                    {

                        // Reached only when neither the active window nor the docking-window scan
                        // produced a name. The result goes into graphWindowName, so later tests
                        // treat it like the dock site's active window. As in the loop above, the
                        // last active match wins.
                        foreach (ToolWindow Window in dockSiteMain.ToolWindows)
                        {
                            if (Window.IsActive)
                                graphWindowName = Window.ToString();
                        }
                    }
                }

                // This general-table lookup has one use: detecting the SearchClient hotkey, which
                // must escape the chart branch below and reach the main switch.
                Pelralix.TradeTiger.Global.Constants.ActionName actionSelected = Constants.ActionName.None;

                // WPF reports an Alt combination as Key.System with the real key in SystemKey, and
                // SystemKey is None otherwise, so this test means e.Key is the key to look up. For
                // example, Ctrl+F gives Key F and SystemKey None, so F is looked up. Alt+F gives
                // Key System and SystemKey F, so this lookup is skipped and actionSelected stays
                // None.
                if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                {
                    actionSelected = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers,
                          e.Key, Global.Constants.TTModules.ActionHotKeySetting);
                }

                // Chart windows consume their own keys. Apart from a key resolved to SearchClient,
                // every key in a chart ends at the return below, so the market watch, general and
                // buy/sell mappings never apply there.
                if (graphWindowName == Strings.WndChart || toolWindowName == Strings.WndChart)
                {
                    if (actionSelected != Constants.ActionName.SearchClient)
                    {
                        // Only one of the two names can be non-empty, so exactly one branch
                        // records it, and in either branch the recorded name equals
                        // Strings.WndChart. RecentlyOpenedGraph is a static that outlives this
                        // call, and it serves as the key into the graph collection.
                        if (graphWindowName.Length > 0)
                        {
                            Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph = graphWindowName;

                            try
                            {
                                // The indexer throws when no graph is registered under the name.
                                // The catch only traces this, so LastFocusChart keeps whatever
                                // chart it held before, and the chart hotkey below goes to that
                                // chart.
                                TradeTigerClient.Reference.LastFocusChart
                                = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[
                                Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph];
                            }
                            catch (Exception ex)
                            {
                                TraceWriter.WriteTrace("MainWindow Line6340: " + ex);
                            }
                        }
                        else if (toolWindowName.Length > 0)
                        {
                            Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph = toolWindowName;
                            try
                            {
                                TradeTigerClient.Reference.LastFocusChart
                                = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[
                                Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph];
                            }
                            catch (Exception ex)
                            {
                                TraceWriter.WriteTrace("MainWindow Line6342: " + ex);
                            }

                        }
                        try
                        {
                            if (!string.IsNullOrEmpty(Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph))
                            {
                                // Chart hotkeys are only offered when that tool window is not in
                                // the Document state. A chart shown as a document gets no chart
                                // action from this branch, yet the return below still keeps its
                                // keys out of the rest of the method.
                                if (dockSiteMain.ToolWindows[Pelralix.TradeTiger.Global.Constants.RecentlyOpenedGraph].State != DockingWindowState.Document)
                                {
                                    Constants.ActionName chartAction = Constants.ActionName.None;

                                    // Same Key/SystemKey choice as above, but against the chart
                                    // hotkey table. Here an Alt combination is looked up by its
                                    // real key.
                                    if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                                    {
                                        chartAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers,
                                         e.Key, Global.Constants.TTModules.ActionChartHotkeys);
                                    }
                                    else
                                    {
                                        chartAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.SystemKey, Global.Constants.TTModules.ActionChartHotkeys);
                                    }

                                    if (graphWindowName == Strings.WndChart || toolWindowName == Strings.WndChart)
                                    {
                                        // Main-keyboard plus and minus are looked up as the
                                        // numeric-pad Add and Subtract, so one binding covers both
                                        // keys. Whatever OemPlus itself is bound to is discarded,
                                        // and the Add result is kept only if it is one of the two
                                        // zoom actions. For example, with Add bound to
                                        // ChartZoomBullishCandle, pressing OemPlus looks up Add,
                                        // gets the zoom action and keeps it. If Add is bound to
                                        // anything else, OemPlus does nothing.
                                        if (e.Key == Key.OemPlus)
                                        {
                                            chartAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, Key.Add, Global.Constants.TTModules.ActionChartHotkeys);
                                            if (chartAction != Constants.ActionName.ChartZoomBullishCandle && chartAction != Constants.ActionName.ChartZoomBearishCandle)
                                            {
                                                chartAction = Constants.ActionName.None;
                                            }
                                        }
                                        else if (e.Key == Key.OemMinus)
                                        {
                                            chartAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, Key.Subtract, Global.Constants.TTModules.ActionChartHotkeys);
                                            if (chartAction != Constants.ActionName.ChartZoomBullishCandle && chartAction != Constants.ActionName.ChartZoomBearishCandle)
                                            {
                                                chartAction = Constants.ActionName.None;
                                            }
                                        }
                                        else if (e.Key == Key.NumPad5 || e.Key == Key.Clear)
                                        {
                                            // Numeric-pad 5 arrives as NumPad5 with NumLock on and
                                            // as Clear with NumLock off. Both are looked up as the
                                            // main-row D5, and the result is kept only if that
                                            // binding is Neutral.
                                            chartAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, Key.D5, Global.Constants.TTModules.ActionChartHotkeys);
                                            if (chartAction != Constants.ActionName.Neutral)
                                            {
                                                chartAction = Constants.ActionName.None;
                                            }
                                        }

                                        // e.Handled takes the chart's answer, so a key the chart
                                        // declines stays unhandled. With no chart action,
                                        // e.Handled is not touched here.
                                        if (chartAction != Constants.ActionName.None)
                                            e.Handled = TradeTigerClient.Reference.LastFocusChart.PerformAction(chartAction);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceWriter.WriteTrace(ex);
                        }
                        // This return is unconditional: whether or not a chart action ran, chart
                        // keys never reach the switch below.
                        return;
                    }
                }

                Constants.ActionName hotKeyAction = Constants.ActionName.None;

                // A web browser window, identified here by its name rather than by the event
                // source as above, also keeps plus and minus. They return before the buy/sell
                // mapping and stay unhandled.
                if (graphWindowName == Constants.WebBrowser || toolWindowName == Constants.WebBrowser)
                {
                    if (e.Key == Key.Add || e.Key == Key.Subtract || e.Key == Key.OemPlus || e.Key == Key.OemMinus)
                        return;
                }

                // Windows that list scrips try the market watch table first. Market watch,
                // portfolio and FnO match through either name, while option chain and global
                // market watch match only through graphWindowName.
                if (graphWindowName == Constants.NAME_OF_WIN_MARKET_WATCH || toolWindowName == Constants.NAME_OF_WIN_MARKET_WATCH ||
                    graphWindowName == Strings.WndPortfolio || toolWindowName == Strings.WndPortfolio ||
                    graphWindowName == Strings.WndFnO || toolWindowName == Strings.WndFnO ||
                    graphWindowName == Constants.NAME_OF_WIN_OPTION_CHAIN || graphWindowName == Strings.WndGlobalMarketWatch)
                {
                    if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                    {
                        hotKeyAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.Key, Global.Constants.TTModules.ActionMarketWatchHotkeys);
                    }
                    else
                    {
                        hotKeyAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.SystemKey, Global.Constants.TTModules.ActionMarketWatchHotkeys);
                    }
                    // In these windows, Insert with no modifier always means AddScrip, replacing
                    // whatever the table returned.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        if (e.Key == Key.Insert)
                            hotKeyAction = Constants.ActionName.AddScrip;
                    }
                }

                // When no window-specific action was found, the general hotkey table is tried.
                // Ctrl+O is then forced to Open, overriding any binding of that combination.
                if (hotKeyAction == Constants.ActionName.None)
                {
                    if (e.SystemKey == Key.System || e.SystemKey == Key.None)
                    {
                        hotKeyAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.Key, Global.Constants.TTModules.ActionHotKeySetting);
                    }
                    else
                    {
                        hotKeyAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.SystemKey, Global.Constants.TTModules.ActionHotKeySetting);
                    }
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        if (e.Key == Key.O)
                            hotKeyAction = Constants.ActionName.Open;
                    }
                }

                // Plus overrides every lookup above, whatever the modifiers. Outside charts it
                // always opens a new buy order; inside a chart it clears the action. A chart only
                // gets this far when its key resolved to SearchClient, so in that case a plus
                // bound to SearchClient ends in the None case.
                if (e.Key == Key.OemPlus || e.Key == Key.Add)
                {
                    if (graphWindowName == Strings.WndChart || toolWindowName == Strings.WndChart)
                        hotKeyAction = Constants.ActionName.None;
                    else
                        hotKeyAction = Constants.ActionName.NewBuyOrder;
                }

                // Minus maps to a new sell order in the same way, but the main-keyboard minus
                // counts only with no modifiers, while the numeric-pad Subtract counts with any.
                // For example, Ctrl+OemMinus keeps its table action, while Ctrl+Subtract becomes
                // NewSellOrder.
                if ((Keyboard.Modifiers == ModifierKeys.None && e.Key == Key.OemMinus) || e.Key == Key.Subtract)
                {
                    if (graphWindowName == Strings.WndChart || toolWindowName == Strings.WndChart)
                        hotKeyAction = Constants.ActionName.None;
                    else
                        hotKeyAction = Constants.ActionName.NewSellOrder;
                }

                // A last market watch lookup for market watch and FnO windows. It matches only on
                // graphWindowName and always uses e.Key, so for an Alt combination it looks up
                // Key.System rather than the real key.
                if (hotKeyAction == Constants.ActionName.None)
                {
                    if (graphWindowName == Constants.NAME_OF_WIN_MARKET_WATCH || graphWindowName == Strings.WndFnO)
                    {
                        hotKeyAction = Global.UserSettings.Reference.FetchActionName(e.KeyboardDevice.Modifiers, e.Key, Global.Constants.TTModules.ActionMarketWatchHotkeys);
                    }
                }

                // From here on, any action the switch knows keeps the key handled when the
                // terminal is unlocked, even if its case returns without doing anything. Only the
                // None and default paths set e.Handled back to false. With the terminal locked,
                // e.Handled stays as it was, and most cases return at their lock check.
                if (!Constants.IsTerminalLocked)
                {
                    e.Handled = true;
                }

                // Most cases run the same steps in order: return if the terminal is locked,
                // optionally divert to the advanced bulk order tool, then act on the selected
                // market watch scrip or show the empty-market-watch message. Every case ends in
                // its own return, so the statement after the switch runs only for the default
                // branch.
                switch (hotKeyAction)
                {
                    case Constants.ActionName.OrderBook:
                        if (Constants.IsTerminalLocked)
                            return;
                        OpenCashOrderReport();
                        // After the cash order report opens, logical focus inside gridWorkspace
                        // moves to the report window, but only if it ended up visible.
                        if (ToolWndCashOrderReport.Visibility == System.Windows.Visibility.Visible)
                        {
                            FocusManager.SetFocusedElement(gridWorkspace, ToolWndCashOrderReport);
                        }
                        return;
                    case Constants.ActionName.OpenMarketDepthWindow:
                        if (Constants.IsTerminalLocked)
                            return;
                        // For a parent user with advanced orders enabled, the bulk order tool
                        // opens instead, and PushOntoStack receives the action together with the
                        // key event. On this path the market depth window itself is not opened.
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            if (Constants.MyUser == Constants.User.PARENT_USER)
                            {
                                ToolsAdvBulkOrder_Click(null, null);
                                this.PushOntoStack(hotKeyAction, e);
                                return;
                            }
                        }
                        // Without a scrip visible in a market watch there is nothing to act on, so
                        // an information message is shown instead. The same test-then-message
                        // steps repeat in many of the cases below.
                        if (IsMarketWatchScripVisible())
                        {
                            MarketDepth_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    // Tiling has no lock check, so it also runs while the terminal is locked; in
                    // that state e.Handled stays as the event arrived.
                    case Constants.ActionName.TileHorizontally:
                        TileHorizontalDock_Click(null, null);
                        return;
                    case Constants.ActionName.TileVertically:
                        TileVerticalDock_Click(null, null);
                        return;
                    // Quote, ScripInfo and SnapQuote follow the same three steps as
                    // OpenMarketDepthWindow, each calling its own click handler.
                    case Constants.ActionName.Quote:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            if (Constants.MyUser == Constants.User.PARENT_USER)
                            {
                                ToolsAdvBulkOrder_Click(null, null);
                                this.PushOntoStack(hotKeyAction, e);
                                return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            OpenQuote_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.ScripInfo:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            if (Constants.MyUser == Constants.User.PARENT_USER)
                            {
                                ToolsAdvBulkOrder_Click(null, null);
                                this.PushOntoStack(hotKeyAction, e);
                                return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            mnuItemContractInfo_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.SnapQuote:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            if (Constants.MyUser == Constants.User.PARENT_USER)
                            {
                                ToolsAdvBulkOrder_Click(null, null);
                                this.PushOntoStack(hotKeyAction, e);
                                return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            SnapQuote_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    // Ticker, net position and trade report need only an unlocked terminal. They
                    // open regardless of market watch state.
                    case Constants.ActionName.Ticker:
                        if (Constants.IsTerminalLocked)
                            return;
                        TickerView_Click(null, null);
                        return;
                    // Opens the same cash order report as OrderBook, but does not move focus to
                    // it.
                    case Constants.ActionName.NewOrderStatus:
                        if (Constants.IsTerminalLocked)
                            return;
                        this.OpenCashOrderReport();
                        return;
                    case Constants.ActionName.NetPosition:
                        if (Constants.IsTerminalLocked)
                            return;
                        RNetPosition_Click(null, null);
                        return;
                    case Constants.ActionName.TradeReport:
                        if (Constants.IsTerminalLocked)
                            return;
                        RibTradeReport_Click(null, null);
                        return;
                    // Opens the bulk order tool only for a parent user with the international
                    // market service enabled. Unlike the other redirects, it does not call
                    // PushOntoStack.
                    case Constants.ActionName.NewExitAdvanceOrderDepth:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Constants.MyUser != Constants.User.PARENT_USER ||
                            !Pelralix.TradeTiger.Global.Constants.IsInternational2MarketServiceEnabled)
                            return;
                        ToolsAdvBulkOrder_Click(null, null);
                        return;
                    // The client search box takes precedence over the client combo box, and its
                    // text is selected so that typing replaces it. The local try means a failure
                    // here is traced without falling to the outer handler.
                    case Constants.ActionName.SearchClient:
                        try
                        {
                            if (Constants.IsTerminalLocked)
                                return;
                            if (txtClientSearch.Visibility != System.Windows.Visibility.Collapsed)
                            {
                                txtClientSearch.Focus();
                                txtClientSearch.SelectAll();
                            }
                            else if (cmbPBClientList.Visibility != System.Windows.Visibility.Collapsed)
                            {
                                cmbPBClientList.Focus();
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceWriter.WriteTrace(ex.ToString());
                        }
                        return;
                    // Option chain adds the IsAdvanceOrderAllowed flag in front of the redirect
                    // test. The bulk order tool takes over only when advanced orders are both
                    // allowed and enabled for a parent user.
                    case Constants.ActionName.OptionChain:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                {
                                    ToolsAdvBulkOrder_Click(null, null);
                                    this.PushOntoStack(hotKeyAction, e);
                                    return;
                                }
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            OptionChain_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    // For News, and likewise Research, Time and Sales, Scrip Order Status,
                    // Fundamentals and Peer Comparison, the three conditions that open the bulk
                    // order tool elsewhere make the key do nothing at all. When the terminal is
                    // unlocked, the key still stays handled.
                    case Constants.ActionName.News:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                    return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            News_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.Research:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                    return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            if (Constants.IsTerminalLocked)
                                return;
                            mnuItemResearch_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.CorporateAction:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (IsMarketWatchScripVisible())
                        {
                            CorporateAction_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.TimeAndSales:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                    return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            TimeAndSales_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    // Spread order redirects for a parent user with advanced orders enabled but,
                    // unlike option chain, does not check IsAdvanceOrderAllowed. It also needs no
                    // visible scrip.
                    case Constants.ActionName.SpreadOrder:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            if (Constants.MyUser == Constants.User.PARENT_USER)
                            {
                                ToolsAdvBulkOrder_Click(null, null);
                                this.PushOntoStack(hotKeyAction, e);
                                return;
                            }
                        }
                        SpreadOrder_Click(null, null);
                        return;
                    case Constants.ActionName.ScripOrderStatus:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                    return;
                            }
                        }
                        // Opens the same cash order report as OrderBook, but only when a market
                        // watch scrip is visible.
                        if (IsMarketWatchScripVisible())
                        {
                            this.OpenCashOrderReport();
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.HistoricalData:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (IsMarketWatchScripVisible())
                        {
                            HistoricalData_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.PriceAlert:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (IsMarketWatchScripVisible())
                        {
                            PriceAlert_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_MSG, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    // Basket and snap orders are reached only through the bulk order tool. Unless
                    // advanced orders are allowed and enabled and the user is a parent user, the
                    // key does nothing. Otherwise the tool opens and PushOntoStack receives the
                    // action and the event.
                    case Constants.ActionName.BasketOrder:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed ||
                            !Global.UserSettings.Reference.IsAdvanceOrderEnabled ||
                            Constants.MyUser != Constants.User.PARENT_USER)
                            return;
                        ToolsAdvBulkOrder_Click(null, null);
                        this.PushOntoStack(hotKeyAction, e);
                        return;
                    case Constants.ActionName.SnapOrder:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed ||
                            !Global.UserSettings.Reference.IsAdvanceOrderEnabled ||
                            Constants.MyUser != Constants.User.PARENT_USER)
                            return;
                        ToolsAdvBulkOrder_Click(null, null);
                        this.PushOntoStack(hotKeyAction, e);
                        return;
                    // Gated by whether an order can be sent for AppContext.CurrentClient, not by
                    // the terminal lock.
                    case Constants.ActionName.AdvancedMarketSummary:
                        if (!Pelralix.TradeTiger.TradeTigerLayer.AppContext.CanOrderBeSent(Pelralix.TradeTiger.TradeTigerLayer.AppContext.CurrentClient))
                            return;
                        OpenMarketSummary(null, null);
                        return;
                    // No action was resolved, so the key is released to the focused control.
                    case Constants.ActionName.None:
                        e.Handled = false;
                        return;
                    // TradeBook and TradeReport call the same report handler.
                    case Constants.ActionName.TradeBook:
                        if (Constants.IsTerminalLocked)
                            return;
                        RibTradeReport_Click(null, null);
                        return;
                    case Constants.ActionName.OptionCalculator:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                {
                                    ToolsAdvBulkOrder_Click(null, null);
                                    this.PushOntoStack(hotKeyAction, e);
                                    return;
                                }
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            OptionCalculator_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.Fundamentals:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                    return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            SOFundamentals_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.PeerComparison:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsAdvanceOrderAllowed)
                        {
                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (Constants.MyUser == Constants.User.PARENT_USER)
                                    return;
                            }
                        }
                        if (IsMarketWatchScripVisible())
                        {
                            if (Constants.IsTerminalLocked)
                                return;
                            PeerComparison_Click(null, null);
                            return;
                        }
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Pelralix.TradeTiger.CustomMessageBox.Message.MARKET_WATCH_EMPTY_MSG, Pelralix.TradeTiger.CustomMessageBox.Strings.TT_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case Constants.ActionName.Holdings:
                        if (Constants.IsTerminalLocked)
                            return;
                        ViewMyDpStocks_Click(null, null);
                        return;
                    // Close calls the same exit handler as Ctrl+X above and has no lock check.
                    case Constants.ActionName.Close:
                        ExitBtn_Click(null, null);
                        return;
                    case Constants.ActionName.ColorPreferences:
                        if (Constants.IsTerminalLocked)
                            return;
                        // Unlike the other click handlers called here, this one receives a
                        // RoutedEventArgs with no routed event and no source instead of null.
                        SUserSettings_Click(null, new RoutedEventArgs(null, null));
                        return;
                    case Constants.ActionName.FontSetting:
                        if (Constants.IsTerminalLocked)
                            return;
                        FontSettingTab_Click(null, null);
                        return;
                    case Constants.ActionName.ToolTipSetting:
                        if (Constants.IsTerminalLocked)
                            return;
                        ToolTipSettingTab_Click(null, null);
                        return;
                    case Constants.ActionName.GlobalChartSetting:
                        if (Constants.IsTerminalLocked)
                            return;
                        SGraphSettings_Click(null, null);
                        return;
                    case Constants.ActionName.Properties:
                        if (Constants.IsTerminalLocked)
                            return;
                        Properties_Click(null, null);
                        return;
                    // AddScrip never applies to the predefined market watch. For the market watch
                    // family, at least one market watch must exist. The Add Scrip tab is opened if
                    // it is not already among the tool windows, and is then told which window to
                    // add to.
                    case Constants.ActionName.AddScrip:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (string.Equals(graphWindowName, Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH) || string.Equals(toolWindowName, Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH))
                            return;
                        if (graphWindowName == Constants.NAME_OF_WIN_MARKET_WATCH || graphWindowName == Strings.WndGlobalMarketWatch ||
                            toolWindowName == Constants.NAME_OF_WIN_MARKET_WATCH || graphWindowName == Strings.WndFnO || toolWindowName == Strings.WndFnO)
                        {
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count <= 0)
                                return;
                            if (!dockSiteMain.ToolWindows.Contains(Strings.WndAddScrip))
                            {
                                OpenTab(Strings.WndAddScrip, null, false);
                            }
                            // The target is chosen in this order: market watch through either
                            // name, then global market watch through graphWindowName only,
                            // otherwise FnO. For example, an active FnO window fails the first two
                            // tests and gets Strings.WndFnO.
                            if (graphWindowName == Constants.NAME_OF_WIN_MARKET_WATCH || toolWindowName == Constants.NAME_OF_WIN_MARKET_WATCH)
                            {
                                TradeTigerClient.Reference.SetAddScripTarget(Constants.NAME_OF_WIN_MARKET_WATCH);
                                return;
                            }
                            if (graphWindowName == Strings.WndGlobalMarketWatch)
                            {
                                TradeTigerClient.Reference.SetAddScripTarget(Strings.WndGlobalMarketWatch);
                                return;
                            }
                            TradeTigerClient.Reference.SetAddScripTarget(Strings.WndFnO);
                            return;
                        }
                        // A portfolio target needs at least one portfolio. The portfolio add-scrip
                        // tab is closed and then shown again, so each press ends with a freshly
                        // shown tab.
                        if (graphWindowName == Strings.WndPortfolio || toolWindowName == Strings.WndPortfolio)
                        {
                            if (Pelralix.TradeTiger.DataModel.DMTradeTigerClient.GetInstance(TradeTigerClient.Reference).TotalPortfolio <= 0)
                                return;
                            CloseTab(Strings.WndAddPortfolioScrip);
                            ShowTab(Strings.WndAddPortfolioScrip, true);
                            return;
                        }
                        // Only the strategy watch reaches the final target; the scanner and every
                        // other window return here.
                        if (string.Equals(graphWindowName, Strings.WndScanner) || string.Equals(toolWindowName, Strings.WndScanner) ||
                            (!string.Equals(graphWindowName, Constants.NAME_OF_WIN_STRATEGY_WATCH) && !string.Equals(toolWindowName, Constants.NAME_OF_WIN_STRATEGY_WATCH)))
                            return;
                        TradeTigerClient.Reference.SetAddScripTarget(Constants.NAME_OF_WIN_STRATEGY_WATCH);
                        return;
                    // IsNewOrderControl picks between the two order-window openers, and both
                    // receive the resolved window names. The new opener takes side, order type,
                    // advanced order type and product type separately; the older one takes a trade
                    // type and a product status. Plain buy and sell orders have no lock check.
                    case Constants.ActionName.NewBuyOrder:
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.NEW_BUY, Global.AdvOrderType.NONE, Global.ProductType.NORMAL, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.BUY, Constants.IgOrderType.NEW_BUY, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    case Constants.ActionName.NewBuyOrderAfterMarket:
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_AFTER_MARKET, Global.AdvOrderType.NONE, Global.ProductType.AFTER_MARKET, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.BUY, Constants.IgOrderType.BUY_AFTER_MARKET, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    // NewSellOrder, NewSellOrderAfterMarket, NewExitNormalOrder,
                    // NewBuyAdvanceOrder and NewSellAdvanceOrder reset the static IsOrdTypeRb flag
                    // to false before opening the window. The other order cases leave it as it is.
                    case Constants.ActionName.NewSellOrder:
                        Pelralix.TradeTiger.Global.Constants.IsOrdTypeRb = false;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.NEW_SELL, Global.AdvOrderType.NONE, Global.ProductType.NORMAL, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.SELL, Constants.IgOrderType.NEW_SELL, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    case Constants.ActionName.NewSellOrderAfterMarket:
                        Pelralix.TradeTiger.Global.Constants.IsOrdTypeRb = false;
                        // Returns without opening an order when BrowserWindow exists, is visible
                        // and is the active window. IsOrdTypeRb has already been reset by then.
                        if (BrowserWindow != null)
                            if (BrowserWindow.IsVisible)
                                if (BrowserWindow.IsActive)
                                    return;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_AFTER_MARKET, Global.AdvOrderType.NONE, Global.ProductType.AFTER_MARKET, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.SELL, Constants.IgOrderType.SELL_AFTER_MARKET, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    // GTD orders are handled only through the new order control; with the older
                    // control the key does nothing. The limit variants pass AdvOrderType LIMIT,
                    // and the plain GTD variants pass STOP_LOSS.
                    case Constants.ActionName.NewBuyAdvanceOrder_GTD_Limit:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                            return;
                        OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_GTD_LIMIT, Global.AdvOrderType.LIMIT, Global.ProductType.GTD, false);
                        return;
                    case Constants.ActionName.NewSellAdvanceOrder_GTD_Limit:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                            return;
                        OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_GTD_LIMIT, Global.AdvOrderType.LIMIT, Global.ProductType.GTD, false);
                        return;
                    case Constants.ActionName.NewBuyAdvanceOrder_GTD:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                            return;
                        OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_GTD, Global.AdvOrderType.STOP_LOSS, Global.ProductType.GTD, false);
                        return;
                    case Constants.ActionName.NewSellAdvanceOrder_GTD:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                            return;
                        OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_GTD, Global.AdvOrderType.STOP_LOSS, Global.ProductType.GTD, false);
                        return;
                    // Exit is the only action that passes true as the third argument. With the
                    // older opener it becomes a SQUARE_OFF trade; with the new one, a
                    // normal-product sell.
                    case Constants.ActionName.NewExitNormalOrder:
                        Pelralix.TradeTiger.Global.Constants.IsOrdTypeRb = false;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, true, Global.BuySellType.SELL, Constants.IgOrderType.NEW_SELL, Global.AdvOrderType.NONE, Global.ProductType.NORMAL, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, true, Constants.OrderTradeType.SQUARE_OFF, Constants.IgOrderType.NEW_SELL, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    // Two-leg advance orders are limited to users whose UserType is TRADER. They
                    // are the only calls that pass true as the last argument of the new opener.
                    case Constants.ActionName.NewBuyAdvanceOrder_2L:
                        if (UserInfo.UserType != Constants.UserType.TRADER)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_VAIBHAV_2L, Global.AdvOrderType.LIMIT, Global.ProductType.VAIBHAV, true);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.ADVANCE_BUY, Constants.IgOrderType.BUY_VAIBHAV_2L, Constants.NewOrderStatus.Product_Vaibhav_TwoLeg);
                        return;
                    case Constants.ActionName.NewSellAdvanceOrder_2L:
                        if (UserInfo.UserType != Constants.UserType.TRADER)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_VAIBHAV_2L, Global.AdvOrderType.LIMIT, Global.ProductType.VAIBHAV, true);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.ADVANCE_SELL, Constants.IgOrderType.SELL_VAIBHAV_2L, Constants.NewOrderStatus.Product_Vaibhav_TwoLeg);
                        return;
                    // STP orders have no lock or user-type check, unlike the bracket orders, which
                    // check the lock, and the two-leg orders, which check the user type.
                    case Constants.ActionName.NewBuyAdvanceOrder_STP:
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_VAIBHAV_STP, Global.AdvOrderType.LIMIT, Global.ProductType.VAIBHAV, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.ADVANCE_BUY, Constants.IgOrderType.BUY_VAIBHAV_STP, Constants.NewOrderStatus.Product_Vaibhav);
                        return;
                    case Constants.ActionName.NewSellAdvanceOrder_STP:
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_VAIBHAV_STP, Global.AdvOrderType.LIMIT, Global.ProductType.VAIBHAV, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.ADVANCE_SELL, Constants.IgOrderType.SELL_VAIBHAV_STP, Constants.NewOrderStatus.Product_Vaibhav);
                        return;
                    // Bracket orders pass STOP_LOSS as the advanced type with a NORMAL product to
                    // the new opener, and Product_Bracket to the older one.
                    case Constants.ActionName.NewBuyOrder_Bracket:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_BRACKET, Global.AdvOrderType.STOP_LOSS, Global.ProductType.NORMAL, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.BUY, Constants.IgOrderType.BUY_BRACKET, Constants.NewOrderStatus.Product_Bracket);
                        return;
                    case Constants.ActionName.NewSellOrder_Bracket:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_BRACKET, Global.AdvOrderType.STOP_LOSS, Global.ProductType.NORMAL, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.SELL, Constants.IgOrderType.SELL_BRACKET, Constants.NewOrderStatus.Product_Bracket);
                        return;
                    // The older opener gives plain advance orders an ADVANCE trade type with
                    // Product_NormalOrder. The new opener gives them the VAIBHAV product with no
                    // advanced type.
                    case Constants.ActionName.NewBuyAdvanceOrder:
                        Pelralix.TradeTiger.Global.Constants.IsOrdTypeRb = false;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.BUY, Constants.IgOrderType.BUY_VAIBHAV, Global.AdvOrderType.NONE, Global.ProductType.VAIBHAV, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.ADVANCE_BUY, Constants.IgOrderType.BUY_VAIBHAV, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    case Constants.ActionName.NewSellAdvanceOrder:
                        Pelralix.TradeTiger.Global.Constants.IsOrdTypeRb = false;
                        if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                        {
                            OpenOrderWindowFromShortCutNew(graphWindowName, toolWindowName, false, Global.BuySellType.SELL, Constants.IgOrderType.SELL_VAIBHAV, Global.AdvOrderType.NONE, Global.ProductType.VAIBHAV, false);
                            return;
                        }
                        OpenOrderWindowFromShortCut(graphWindowName, toolWindowName, false, Constants.OrderTradeType.ADVANCE_SELL, Constants.IgOrderType.SELL_VAIBHAV, Constants.NewOrderStatus.Product_NormalOrder);
                        return;
                    // This case reads dockSiteMain.ActiveWindow directly, not the names resolved
                    // above.
                    case Constants.ActionName.OpenNormalGraph:
                        {
                            // In the option chain, a chart needs the new-layout flag to be true,
                            // and null counts as not set. The integrated option chain control
                            // handles the key itself when it is present; otherwise the option
                            // sheet supplies the scrip.
                            if (dockSiteMain.ActiveWindow.ToString() == Constants.NAME_OF_WIN_OPTION_CHAIN)
                            {
                                bool? isNewOptionChainLayout = Global.UserSettings.Reference.IsNewOptionChainLayout;
                                if (isNewOptionChainLayout != true)
                                    return;
                                if (UCOptionChain.IsIntegratedInTT)
                                {
                                    if (TradeTigerClient.Reference.UCOptionChainCntrl != null)
                                    {
                                        TradeTigerClient.Reference.UCOptionChainCntrl.ExecuteHotKey(Strings.OptionChainGraphAction);
                                        return;
                                    }
                                }
                                if (TradeTigerClient.Reference.UcOptionSheet == null)
                                    return;
                                string exchange = TradeTigerClient.Reference.UcOptionSheet.SelectedScrip.Exchange;
                                // The option sheet's exchange string is translated to the one used
                                // for the chart before the graph is invoked. Other exchanges pass
                                // through unchanged.
                                if (string.Equals(exchange, Strings.OptionSheetExchange))
                                {
                                    exchange = Strings.ChartExchange;
                                }
                                CallsNPuts callsNPuts = TradeTigerClient.Reference.UcOptionSheet.GetCurrentData();
                                string scripCode = callsNPuts.ScripCode;
                                TradeTigerClient.Reference.InvokeGraph(exchange, scripCode.ToString(), false, false, false, true, null, null);
                                return;
                            }
                            // Outside the option chain, the active window must be a market watch
                            // or the global market watch, and the last focused market watch must
                            // still be in the collection. The graph then opens for its selected
                            // item, provided that item has both an exchange and a scrip code.
                            if ((dockSiteMain.ActiveWindow.ToString() != Constants.NAME_OF_WIN_MARKET_WATCH && dockSiteMain.ActiveWindow.ToString() != Strings.WndGlobalMarketWatch) ||
                                !TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Pelralix.TradeTiger.Global.Constants.LastFocusedMarketWatch))
                                return;
                            Pelralix.TradeTiger.Global.MarketWatchItem selectedItem = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Pelralix.TradeTiger.Global.Constants.LastFocusedMarketWatch].SelectedMWItem;
                            if (selectedItem.Exchange == null || selectedItem.ScripCode == null)
                                return;
                            TradeTigerClient.Reference.InvokeGraph(selectedItem.Exchange, selectedItem.ScripCode, false, false, false, true, null, null);
                            return;
                        }
                    case Constants.ActionName.MarketDepth:
                        {
                            if (Constants.IsTerminalLocked)
                                return;
                            // In the option chain with the new layout, the option sheet is tried
                            // before the integrated control, the reverse of the order used for
                            // OpenNormalGraph.
                            if (dockSiteMain.ActiveWindow.ToString() == Constants.NAME_OF_WIN_OPTION_CHAIN)
                            {
                                bool? isNewOptionChainLayout = Global.UserSettings.Reference.IsNewOptionChainLayout;
                                if (isNewOptionChainLayout != true)
                                    return;
                                if (TradeTigerClient.Reference.UcOptionSheet != null)
                                {
                                    TradeTigerClient.Reference.UcOptionSheet.OpenMarketDepth();
                                    return;
                                }
                                if (!UCOptionChain.IsIntegratedInTT)
                                    return;
                                TradeTigerClient.Reference.UCOptionChainCntrl.ExecuteHotKey(Strings.OptionChainDepthAction);
                                return;
                            }
                            // Everywhere else, the market depth handler is called with the real
                            // sender and key event instead of nulls.
                            MarketDepth_Click(sender, e);
                            return;
                        }
                    case Constants.ActionName.Open:
                        if (Constants.IsTerminalLocked)
                            return;
                        // Open does nothing for the predefined market watch or the scanner. From
                        // here on, names are matched by prefix, so any window whose name begins
                        // with the portfolio name opens the portfolio tool.
                        if (string.Equals(graphWindowName, Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH) || string.Equals(toolWindowName, Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH) ||
                            string.Equals(graphWindowName, Strings.WndScanner) || string.Equals(toolWindowName, Strings.WndScanner))
                            return;
                        if (graphWindowName.StartsWith(Strings.WndPortfolio) || toolWindowName.StartsWith(Strings.WndPortfolio))
                        {
                            ToolsPortfolio_Click(null, null);
                            return;
                        }
                        try
                        {
                            // For the global market watch, the collection must hold an entry keyed
                            // by graphWindowName. A window found only through toolWindowName
                            // passes the prefix test but fails this check, and nothing happens.
                            if (graphWindowName.StartsWith(Strings.WndGlobalMarketWatch) || toolWindowName.StartsWith(Strings.WndGlobalMarketWatch))
                            {
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0 &&
                                    TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(graphWindowName))
                                {
                                    string selectedWatchList = string.Empty;
                                    // The dialog lists a copy of listForGMWData, and an empty list
                                    // shows a message instead. A cancelled dialog or an empty
                                    // selection loads nothing.
                                    if (Pelralix.TradeTiger.Global.Constants.listForGMWData.Count > 0)
                                    {
                                        GlobalMwListWnd globalMwListWnd = new GlobalMwListWnd();
                                        globalMwListWnd.Owner = this;
                                        globalMwListWnd.lstMarketWatch = new System.Collections.ObjectModel.ObservableCollection<string>(Pelralix.TradeTiger.Global.Constants.listForGMWData);
                                        if (globalMwListWnd.ShowDialog() == true)
                                        {
                                            selectedWatchList = globalMwListWnd.SelectedMarketWatch;
                                        }
                                    }
                                    else
                                    {
                                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(Strings.GMW_EMPTY_MSG, Strings.GMW_TITLE, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                        return;
                                    }
                                    if (!string.IsNullOrEmpty(selectedWatchList))
                                    {
                                        MWLoadScripList(selectedWatchList, "");
                                    }
                                }
                            }
                            else
                            {
                                // Any other window not excluded above falls to the generic
                                // scrip-list loader.
                                LoadScrip_Click(null, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            TraceWriter.WriteTrace(ex);
                        }
                        return;
                    case Constants.ActionName.New:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (string.Equals(graphWindowName, Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH) || string.Equals(toolWindowName, Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH))
                            return;
                        // New opens a portfolio only when graphWindowName equals the portfolio
                        // name exactly. Market watch, global market watch and FnO match by prefix
                        // through either name, and other windows do nothing.
                        if (graphWindowName == Strings.WndPortfolio)
                        {
                            rbtPort_Click(null, null);
                            return;
                        }
                        if (graphWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) || toolWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) ||
                            graphWindowName.StartsWith(Strings.WndGlobalMarketWatch) || toolWindowName.StartsWith(Strings.WndGlobalMarketWatch) ||
                            graphWindowName.StartsWith(Strings.WndFnO) || toolWindowName.StartsWith(Strings.WndFnO))
                        {
                            NewMarketWatch_Click(null, null);
                        }
                        return;
                    case Constants.ActionName.WatchListClose:
                        // Only a market watch or global market watch found through graphWindowName
                        // can be closed this way.
                        if (graphWindowName == Constants.NAME_OF_WIN_MARKET_WATCH || graphWindowName == Strings.WndGlobalMarketWatch)
                        {
                            CloseMarketWatch_Click(null, null);
                        }
                        return;
                    case Constants.ActionName.ShowNotifications:
                        // The notification window is restored if minimized, then shown and made
                        // topmost, with no lock check.
                        if (Pelralix.TradeTiger.TradeTigerLayer.AppContext.NotificationWindow.IsMinimized)
                        {
                            Pelralix.TradeTiger.TradeTigerLayer.AppContext.NotificationWindow.IsMinimized = false;
                        }
                        Pelralix.TradeTiger.TradeTigerLayer.AppContext.NotificationWindow.Show();
                        Pelralix.TradeTiger.TradeTigerLayer.AppContext.NotificationWindow.Topmost = true;
                        return;
                    case Constants.ActionName.Search:
                        // Search toggles the scrip list: a visible list is closed, and a hidden
                        // one is opened only once the scrip master is loaded. With the network
                        // unavailable, nothing toggles and a status message appears instead. For
                        // example, a first press opens the list and a second press closes it.
                        if (!ComboLbxScripList.IsLoaded)
                            return;
                        if (!Pelralix.TradeTiger.Global.Constants.IsNetworkAvailable)
                        {
                            GeneralEvents.Reference.ShowStatusMessage(Strings.NETWORK_UNAVAILABLE_MSG);
                            return;
                        }
                        if (ComboLbxScripList.Visibility != System.Windows.Visibility.Collapsed)
                        {
                            CloseScripComboLbxList(null, null);
                            return;
                        }
                        if (TradeTigerClient.Reference.IsScripMasterLoaded)
                        {
                            OpenScripComboLbxList(this, null);
                        }
                        return;
                    case Constants.ActionName.MoveScripToTop:
                        if (Constants.IsTerminalLocked)
                            return;
                        // The four move commands act only in market watch or FnO windows matched
                        // by prefix. In any other window they do nothing, though the key stays
                        // handled when the terminal is unlocked.
                        if (graphWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) || toolWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) ||
                            graphWindowName.StartsWith(Strings.WndFnO) || toolWindowName.StartsWith(Strings.WndFnO))
                        {
                            MoveScripToTop_Click(null, null);
                        }
                        return;
                    case Constants.ActionName.MoveScripUp:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (graphWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) || toolWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) ||
                            graphWindowName.StartsWith(Strings.WndFnO) || toolWindowName.StartsWith(Strings.WndFnO))
                        {
                            MoveScripUp_Click(null, null);
                        }
                        return;
                    case Constants.ActionName.MoveScripDown:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (graphWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) || toolWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) ||
                            graphWindowName.StartsWith(Strings.WndFnO) || toolWindowName.StartsWith(Strings.WndFnO))
                        {
                            MoveScripDown_Click(null, null);
                        }
                        return;
                    case Constants.ActionName.MoveScripToBottom:
                        if (Constants.IsTerminalLocked)
                            return;
                        if (graphWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) || toolWindowName.StartsWith(Constants.NAME_OF_WIN_MARKET_WATCH) ||
                            graphWindowName.StartsWith(Strings.WndFnO) || toolWindowName.StartsWith(Strings.WndFnO))
                        {
                            MoveScripToBottom_Click(null, null);
                        }
                        return;
                    // These actions have no handler here. Returning keeps e.Handled as set above,
                    // so with the terminal unlocked the key is consumed and does not reach the
                    // focused control, unlike keys in the default branch.
                    case Constants.ActionName.WatchListOpen:
                    case Constants.ActionName.IncrementQuantity:
                    case Constants.ActionName.DecrementQuantity:
                    case Constants.ActionName.ChartScrollBackward:
                    case Constants.ActionName.ChartScrollForward:
                        return;
                    default:
                        break;
                }
                // Reached only from the default branch: actions without a case are released to the
                // focused control.
                e.Handled = false;

            }
            catch (Exception ex)
            {
                // Any exception in the handler is traced and swallowed. e.Handled keeps whatever
                // value it had when the exception was thrown, which can be true once the
                // unlocked-terminal step has run.
                TraceWriter.WriteTrace(ex.ToString());
            }
        } // END METHOD MainWindow_PreviewKeyDown
    } // END CLASS MainWindow
} // END NAMESPACE Pelralix.TradeTiger
