using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Application = System.Windows.Application;
using Control = System.Windows.Controls.Control;
using Cursors = System.Windows.Input.Cursors;
using Keys = System.Windows.Forms.Keys;
using MessageBox = System.Windows.MessageBox;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// This method will call when a scrip is removed from a marketwatch.
        /// </summary>
        /// <param name="sender">MarketWatchControl from which the scrip is removed</param>
        /// <param name="toolWindowKey">Key of that marketwatch</param>
        /// <param name="exchangeCode">Exchange code</param>
        /// <param name="token">Scrip token</param>
        private void RemoveScripFromMarketWatch(object sender, string toolWindowKey, string exchangeCode, string token)
        {
            try
            {
                List<string> marketWatchKeys = null;
                FeedExchange exchange = null;
                MarketWatchItem addedItem;
                switch (exchangeCode)
                {
                    case "NC":
                        exchange = Constants.GlobalData.FeedServerExchanges.NCExchange;
                        break;
                    case "BC":
                        exchange = Constants.GlobalData.FeedServerExchanges.BCExchange;
                        break;
                    case "NF":
                        exchange = Constants.GlobalData.FeedServerExchanges.NFExchange;
                        break;
                    case "RN":
                        exchange = Constants.GlobalData.FeedServerExchanges.RNExchange;
                        break;
                    case "BF":
                        exchange = Constants.GlobalData.FeedServerExchanges.BFExchange;
                        break;
                    case "MX":
                        exchange = Constants.GlobalData.FeedServerExchanges.MXExchange;
                        break;
                    case "RM":
                        exchange = Constants.GlobalData.FeedServerExchanges.RMExchange;
                        break;
                    case "NX":
                        exchange = Constants.GlobalData.FeedServerExchanges.NXExchange;
                        break;
                }
                if (exchange != null)
                {
                    // Read the watch list for this token before unsubscribing it from this window,
                    // because the emptiness check below decides whether the whole exchange feed
                    // for the token is dropped.
                    marketWatchKeys = exchange.ScripInMarketWatch[token];
                    exchange.UpdateScripInMarketWatch(token, toolWindowKey, false);
                    if (marketWatchKeys != null)
                    {
                        marketWatchKeys.Remove(toolWindowKey);
                    }
                    // Runs even when the lookup gave null, so a token with no watch list lands in
                    // the catch below and neither the exchange entry nor the feed subscription is
                    // removed.
                    if (marketWatchKeys.Count == 0)
                    {
                        // This was the last market watch holding the token, so its entry is
                        // dropped and an unsubscribe request is sent (the false flag) through the
                        // same call that subscribes.
                        exchange.ScripInMarketWatch.Remove(token);
                        // Only the exchange code and token are set, since the unsubscribe call is
                        // keyed on these two values.
                        MarketWatchItem removedItem = new MarketWatchItem();
                        removedItem.ExchangeCode = exchangeCode;
                        removedItem.Token = token;
                        GlobalMethods.AddScripsInMarketWatch(Constants.GlobalData.FeedServerExchanges, removedItem, false, Constants.TTModules.MarketWatch);
                    }
                }
                // The shared added-items list holds one entry per exchange and token across all
                // market watches, so it is kept while any other window still shows the scrip.
                addedItem = Constants.TotalMktWatchAddedItems.FirstOrDefault(x => x.ExchangeCode == exchangeCode && x.Token == token);
                if (addedItem != null)
                {
                    int count = 0;
                    // The window the scrip was just removed from is skipped by reference, so its
                    // items are not counted whether or not the removal has reached them yet.
                    foreach (MarketWatchControl marketWatch in Constants.GlobalData.FeedServerExchanges.DicMarketWatchCollection.Values)
                    {
                        if ((object)marketWatch != sender)
                        {
                            // Null rows are filtered out first. The match is on token alone, so
                            // the same token under a different exchange also keeps the shared
                            // entry alive.
                            if (marketWatch.marketWatchItems.Where(x => x != null).FirstOrDefault(x => x.Token == token) != null)
                            {
                                count++;
                                // One other holder is enough, so the scan stops at the first
                                // match.
                                break;
                            }
                        }
                    }
                    if (count == 0)
                    {
                        Constants.TotalMktWatchAddedItems.Remove(addedItem);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.OnErrorOccured("RemoveScripFromMarketWatch(Error ArgumentOutOf Range)..." + ex.Message);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured("RemoveScripFromMarketWatch..." + ex.Message);
            }
        }

        private void UpdateMarketWatchUIData(MarketWatchControl mw, List<MarketWatchItem> marketWatchItems, string currentMarketWatchName, bool isOdinAddFromMenuBar = false, bool isLKOIAddFromMenuBar = false)
        {

            try
            {
                // The default path adds the items to this window's grid and then relabels its tool
                // window. The menu-bar path instead registers each token with its exchange and
                // subscribes the feed.
                if (isOdinAddFromMenuBar == false)
                {

                    // Items are added before the header is touched, so a failure here skips the
                    // relabel and goes to the catch.
                    GlobalMethods.AddScripsInCurrentMarketWatch(Constants.GlobalData.FeedServerExchanges, mw, marketWatchItems, true, false, isLKOIAddFromMenuBar);
                    // Tool window headers are UI objects, so a call from a feed or worker thread
                    // is sent to the UI dispatcher. Only the UI-thread branch also sets the
                    // snapshot and pending-order flag.
                    if (Thread.CurrentThread == this.Dispatcher.Thread)
                    {
                        if (dockSiteMain.ToolWindows[mw.ToolWindowKey] != null)
                        {
                            // Windows whose name contains the official marker get a fixed
                            // market-watch and file prefix in front of the name. All others show
                            // the name as given.
                            if (mw.DiffMWName.Contains(Constants.TT_Official))
                            {
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                            }
                            else
                            {
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = currentMarketWatchName;
                                dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = currentMarketWatchName;
                            }
                        }
                        // VisibleRowCount is never negative, so this always sets the flag to true,
                        // even for an empty grid.
                        if (mw.gridControl.VisibleRowCount >= 0)
                        {
                            this.IsMarketWatchSnapShotAndPendingOrderVisible = true;
                        }
                        else
                        {
                            this.IsMarketWatchSnapShotAndPendingOrderVisible = false;
                        }
                    }
                    else
                    {
                        // Queued and not awaited, so the header may change after this method has
                        // returned.
                        System.Windows.Threading.DispatcherOperation dispatcherOperation = Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, (System.Threading.ThreadStart)delegate
                        {
                            if (dockSiteMain.ToolWindows[mw.ToolWindowKey] != null)
                            {
                                if (mw.DiffMWName.Contains(Constants.TT_Official))
                                {
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = Constants.TT_MarketWatch + Constants.TT_Spece + Constants.TT_Hypen + Constants.TT_Spece + Constants.TT_File + currentMarketWatchName;
                                }
                                else
                                {
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Header = currentMarketWatchName;
                                    dockSiteMain.ToolWindows[mw.ToolWindowKey].Title = currentMarketWatchName;
                                }
                            }
                        });
                    }
                }
                else if (isOdinAddFromMenuBar && marketWatchItems != null)
                {
                    if (marketWatchItems.Count != 0)
                    {
                        foreach (MarketWatchItem item in marketWatchItems)
                        {
                            // Convert.ToInt32 throws on a token that is not numeric. The outer
                            // catch then drops every item after it, and no feed subscription is
                            // sent for any of them.
                            if (Convert.ToInt32(item.Token) >= 0)
                            {
                                FeedExchange exchange = null;
                                // An exchange code outside these eight leaves exchange null, so
                                // that item is not registered with any exchange but is still
                                // passed to the subscribe call below.
                                switch (item.ExchangeCode)
                                {
                                    case "NC":
                                        exchange = Constants.GlobalData.FeedServerExchanges.NCExchange;
                                        break;
                                    case "BC":
                                        exchange = Constants.GlobalData.FeedServerExchanges.BCExchange;
                                        break;
                                    case "NF":
                                        exchange = Constants.GlobalData.FeedServerExchanges.NFExchange;
                                        break;
                                    case "RN":
                                        exchange = Constants.GlobalData.FeedServerExchanges.RNExchange;
                                        break;
                                    case "BF":
                                        exchange = Constants.GlobalData.FeedServerExchanges.BFExchange;
                                        break;
                                    case "MX":
                                        exchange = Constants.GlobalData.FeedServerExchanges.MXExchange;
                                        break;
                                    case "RM":
                                        exchange = Constants.GlobalData.FeedServerExchanges.RMExchange;
                                        break;
                                    case "NX":
                                        exchange = Constants.GlobalData.FeedServerExchanges.NXExchange;
                                        break;
                                }
                                if (exchange != null)
                                {
                                    exchange.UpdateScripInMarketWatch(item.Token, mw.ToolWindowKey, true);
                                }
                            }
                        }
                        // A single item uses the single-scrip call, and larger lists go out in one
                        // batch call. An empty list never gets here.
                        if (marketWatchItems.Count == 1)
                        {
                            GlobalMethods.AddScripsInMarketWatch(Constants.GlobalData.FeedServerExchanges, marketWatchItems[0], true, Constants.TTModules.MarketWatch);
                        }
                        else
                        {
                            GlobalMethods.AddScripsInMarketWatchUsingList(Constants.GlobalData.FeedServerExchanges, marketWatchItems, true, Constants.TTModules.MarketWatch);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);
            }
        }

        /// <summary>
        /// This method will use to call all scrip which we received from BUY_SELL MAKET DEPTH 
        /// </summary>
        /// <param name="e">Selected scrip object</param>
        /// <param name="MarketWatchActionType">a menubar action</param>
        private void SelectedScripMenuAction(OrderInfo e, Constants.MarketWatchAction MarketWatchActionType)
        {
            try
            {
                // Nothing is routed while the connection check fails, so no demo screen or order
                // form opens offline.
                if (!Constants.GlobalData.ValidateConnectivity())
                {
                    return;
                }
                if (e == null)
                {
                    return;
                }
                switch (MarketWatchActionType)
                {
                    case Constants.MarketWatchAction.BuyAction:
                    case Constants.MarketWatchAction.SellAction:
                    case Constants.MarketWatchAction.SquareOffAction:
                        // Buy, sell and square-off need full market-watch access, and without it
                        // only an information box is shown.
                        if (!GlobalMethods.ValidatesMarketWatchMenu())
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = CustomMessageBox.CustomMessageBox.Show(Constants.TT_CompleteTradeTigerFacility, Constants.TT_Exchange_Order_Button_Name, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                        // Goes straight to order placement and skips the demo-user redirect the
                        // report actions below use.
                        Constants.GlobalData.sendOrder(e, true);
                        break;
                    case Constants.MarketWatchAction.PositionBookAction:
                        // Demo users with advance orders switched on see a demo report screen for
                        // a fixed segment in place of the real report. Each action below picks its
                        // own segment and screen.
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeNseFO, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.AdvanceSellOrderToolBarAction:
                    case Constants.MarketWatchAction.BSMenuStatus:
                    case Constants.MarketWatchAction.ReversalPlaceOrderToolBarAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            // The segment here comes from the selected scrip rather than a fixed
                            // value, and the advance order type and validation screen are passed
                            // along.
                            DemoTradeEvents(GlobalMethods.getOrderTypeForDemoTradeWindow(e), Constants.TT_AdvOrderType, Constants.TT_AdvOrdervalidation);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.TurnOverSummaryAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeRegularMCX, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.OrderBookAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeRegularNCDEX, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.TradeInformationAction:

                        // Opens warehouse information for this window and ignores the selected
                        // scrip.
                        GlobalMethods.WarehouseInformation(this);

                        break;
                    case Constants.MarketWatchAction.CashPositionBookAction:
                        if (Constants.IsAdvanceOrder && Constants.UserSettings.IsAdvanceOrderEnabled && GlobalMethods.getUserType() == Constants.User.DEMO)
                        {
                            DemoTradeEvents(Constants.TT_ExchangeNseCash, null, Constants.TT_FreeTradeWindow);
                            break;
                        }
                        this.OpenTradeForm(e, MarketWatchActionType);
                        break;
                    case Constants.MarketWatchAction.AdvanceBuyOrderToolBarAction:
                        if (!GlobalMethods.ValidatesMarketWatchMenu())
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = CustomMessageBox.CustomMessageBox.Show(Constants.TT_CompleteTradeTigerFacility, Constants.TT_Exchange_Order_Button_Name, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                        // Passes null sender and args, so the handler has to cope without them.
                        this.AdvanceOrder_Click(null, null);
                        break;
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);

            }
        }

        /// <summary>
        /// This method will open the order entry window for the given buy or sell side.
        /// </summary>
        /// <param name="buySellType">Buy or sell</param>
        /// <param name="isQuickOrder">passed on to the order entry window</param>
        private void OpenIgniteOrder(BuySellType buySellType, bool isQuickOrder)
        {
            try
            {
                Constants.IgOrderType orderType;
                // Anything other than Buy is treated as a sell order.
                if (buySellType != BuySellType.Buy)
                {
                    orderType = Constants.IgOrderType.Sell;
                }
                else
                {
                    orderType = Constants.IgOrderType.Buy;
                }
                // Opens with no scrip preset, delivery product and no advance order type.
                GlobalMethods.OpenIgniteOrderWindow(this, "", "", isQuickOrder, buySellType, orderType, AdvOrderType.None, ProductType.Delivery, false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);
            }
        }

        /// <summary>
        /// This method will open the admin report screen for a demo user.
        /// </summary>
        /// <param name="exchangeSegment">Exchange segment name</param>
        /// <param name="orderType">Order type</param>
        /// <param name="screenName">Screen to show</param>
        private void DemoTradeEvents(string exchangeSegment, string orderType, string screenName)
        {
            try
            {
                // The admin report window is opened first, so it is shown even when there is no
                // market watch to take a scrip from.
                this.OpenAdminReport_Click(null, null);
                if (Constants.GlobalData.FeedServerExchanges.DicMarketWatchCollection.Count < 1)
                {
                    return;
                }
                // Uses the last focused market watch's selected item, which throws (and is logged)
                // if that key is missing or nothing is selected.
                MarketWatchItem selectedItem = Constants.GlobalData.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                Constants.GlobalData.AdminEventArgs = new AdminEventArgs();
                // The selected scrip's token is carried over only when its exchange matches the
                // requested segment. Otherwise only the segment is sent and the report opens
                // without a scrip.
                if (selectedItem.ExchangeCode != null && selectedItem.ExchangeCode == GlobalMethods.GetExchangeCode(exchangeSegment))
                {
                    Constants.GlobalData.AdminEventArgs.ExchangeCode = selectedItem.ExchangeCode;
                    Constants.GlobalData.AdminEventArgs.ExchangeSegment = exchangeSegment;
                    Constants.GlobalData.AdminEventArgs.Token = selectedItem.Token;
                }
                else
                {
                    Constants.GlobalData.AdminEventArgs.ExchangeCode = GlobalMethods.GetExchangeCode(exchangeSegment);
                    Constants.GlobalData.AdminEventArgs.ExchangeSegment = exchangeSegment;
                    Constants.GlobalData.AdminEventArgs.Token = null;
                }
                // Set here and again below, so both assignments must change together.
                Constants.GlobalData.AdminEventArgs.ScreenName = screenName;
                Constants.GlobalData.AdminEventArgs.Symbol = null;
                Constants.GlobalData.AdminEventArgs.Series = null;
                Constants.GlobalData.AdminEventArgs.OrderType = orderType;
                Constants.GlobalData.AdminEventArgs.ScreenName = screenName;
                Constants.GlobalData.AdminReportWindow.ShowReport(screenName, Constants.GlobalData.AdminEventArgs);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured("DemoTradeEvents..." + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method will call to open+Send Data (selected scrip objects) toTradeEntryControl or keep that tradeform active.
        /// </summary>
        /// <param name="tradeEntryItems">selected scrip objects</param>
        /// <param name="MarketWatchActionType">a action that came from menubar</param>
        private void OpenTradeForm(OrderInfo tradeEntryItems, Constants.MarketWatchAction MarketWatchActionType)
        {
            try
            {

                // On a locked terminal the attempt is logged and only a successful unlock lets the
                // order form open.
                if (Constants.IsTerminalLocked)
                {
                    Constants.GlobalData.UpdateLogFile(Constants.TT_UnlockedTerminalToMoving);

                    if (!IsUnlockSucces)
                    {
                        return;
                    }

                }
                if (GlobalMethods.ValidatesMarketWatchMenu())
                {
                    // Routing is by the scrip's segment name: cash segments go to cash reports and
                    // derivative and commodity segments to F&O reports. Any other segment does
                    // nothing.
                    switch (GlobalMethods.getOrderTypeForDemoTradeWindow(tradeEntryItems))
                    {
                        case Constants.TT_ExchangeNseCashEx:
                        case Constants.TT_ExchangeNseCash:
                        case Constants.TT_ExchangeBseCash:
                        case Constants.TT_ExchangeBseCashEx:
                            // With the new cash report turned off, cash actions are silently
                            // ignored.
                            if (Constants.IsNewReport)
                            {
                                if (MarketWatchActionType == Constants.MarketWatchAction.AdvanceSellOrderToolBarAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.BSMenuStatus
                                    || MarketWatchActionType == Constants.MarketWatchAction.ReversalPlaceOrderToolBarAction)
                                {
                                    // Order actions open the order book and then pass on the
                                    // scrip. The report shown depends on whether the
                                    // separate-windows setting is on.
                                    if (this.IsReportsAccessible())
                                    {
                                        Constants.GlobalData.OpenAdminDesktopScreen(ReportsName.CashOrderReport);
                                        if (Constants.UserSettings.ShowSeparateReportsWnd)
                                        {
                                            GlobalMethods.OpenCashReportsWindow(this, Constants.TT_AdmCashOrderBook, "");
                                            if (Constants.GlobalData.CashOrderRptWindow != null)
                                            {
                                                Constants.GlobalData.CashOrderRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                        else
                                        {
                                            GlobalMethods.OpenReportsWindow(this, Constants.TT_AdmHeadingCashOrderBook, ReportsName.CashOrderReport, "");
                                            if (Constants.GlobalData.AllCashRptWindow != null)
                                            {
                                                Constants.GlobalData.AllCashRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                                else if (MarketWatchActionType == Constants.MarketWatchAction.CashPositionBookAction)
                                {
                                    // Position book actions open the cash position book first,
                                    // then hand it the scrip.
                                    this.OpenCashPositionBook(null, false);
                                    if (Constants.UserSettings.ShowSeparateReportsWnd)
                                    {
                                        if (Constants.GlobalData.CashNetPosRptWindow != null)
                                        {
                                            // Users who are not normal get the overload without
                                            // the action type.
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.CashNetPosRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.CashNetPosRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Constants.GlobalData.AllCashRptWindow != null)
                                        {
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.AllCashRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.AllCashRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case Constants.TT_ExchangeNseFO:
                        case Constants.TT_ExchangeNseFOEx:
                        case Constants.TT_ExchangeBseFO:
                        case Constants.TT_JustFNO:
                        case Constants.TT_ExchangeRegularMCX:
                        case Constants.TT_ExchangeRegularMCXEx:
                        case Constants.TT_ExchangeRegularIRD:
                        case Constants.TT_ExchangeNseCurrency:
                        case Constants.TT_ExchangeRegularNCDEX:
                        case Constants.TT_ExchangeRegularNCDEXEx:
                        case Constants.TT_ExchangeBseCurrency:
                        case Constants.TT_ExchangeNseCurrencyEx:
                            // With the new F&O report turned off, derivative actions are silently
                            // ignored.
                            if (Constants.IsNewFOReport)
                            {
                                if (MarketWatchActionType == Constants.MarketWatchAction.AdvanceSellOrderToolBarAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.BSMenuStatus
                                    || MarketWatchActionType == Constants.MarketWatchAction.ReversalPlaceOrderToolBarAction)
                                {
                                    if (this.IsReportsAccessible())
                                    {
                                        // The order report is logged before either window is
                                        // opened.
                                        Constants.GlobalData.SendReportLog(ReportsName.FOOrderReport, null);
                                        if (Constants.UserSettings.ShowSeparateReportsWnd)
                                        {
                                            GlobalMethods.OpenFOReportsWindow(this, Constants.TT_AdmFOOrderBook, "");
                                            if (Constants.GlobalData.FOOrderRptWindow != null)
                                            {
                                                Constants.GlobalData.FOOrderRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                        else
                                        {
                                            this.OpenDerivativesReportsWindow(Constants.TT_AdmHeadingFOOrderBook, ReportsName.FOOrderReport, "");
                                            if (Constants.GlobalData.AllDerivativesRptWindow != null)
                                            {
                                                Constants.GlobalData.AllDerivativesRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                                else if (MarketWatchActionType == Constants.MarketWatchAction.TurnOverSummaryAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.PositionBookAction
                                    || MarketWatchActionType == Constants.MarketWatchAction.OrderBookAction)
                                {
                                    // The action is mapped to a numeric report indicator and
                                    // passed as text.
                                    this.OpenSpringReport(Convert.ToString(this.GetSpringModuleIndicator(MarketWatchActionType)), null, false);
                                    if (Constants.UserSettings.ShowSeparateReportsWnd)
                                    {
                                        if (Constants.GlobalData.TurnOverRptWindow != null)
                                        {
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.TurnOverRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.TurnOverRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Constants.GlobalData.AllDerivativesRptWindow != null)
                                        {
                                            if (GlobalMethods.getUserType() != Constants.User.NORMAL)
                                            {
                                                Constants.GlobalData.AllDerivativesRptWindow.PlaceOrderMenuActions(tradeEntryItems);
                                            }
                                            else
                                            {
                                                Constants.GlobalData.AllDerivativesRptWindow.PlaceOrderMenuActions(tradeEntryItems, MarketWatchActionType);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                else
                {
                    // When market-watch access fails the user is told the feeds are unavailable.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult rslt = CustomMessageBox.CustomMessageBox.Show(Constants.TT_FeedsUnavailable, Constants.TT_Exchange_Order_Button_Name, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnErrorOccured(ex.Message);

            }
        }
    }
}
