using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Opens order window
        /// </summary>
        public void OpenOrderWinNew(bool isSAM, BuySellType buySellType = BuySellType.Buy, Constants.OrderTradeType ordType = Constants.OrderTradeType.Normal)
        {
            try
            {
                // A failed connection check returns at once, and no window opens.
                if (!TradeTigerClient.Reference.ValidateInternetConnection(0))
                {
                    return;
                }

                // Reset before each open so that no radio-button order type is left over from a
                // previous window.
                Constants.IsOrdTypeRb = false;

                string focusedWindow = string.Empty;
                string focusedDocument = string.Empty;
                // Only one of the two names is filled here. With a primary document, the active
                // window is not read unless the special case below applies.
                if (dockSiteMain.PrimaryDocument != null)
                {
                    focusedWindow = dockSiteMain.PrimaryDocument.ToString();
                }
                else if (dockSiteMain.ActiveWindow != null)
                {
                    focusedDocument = dockSiteMain.ActiveWindow.ToString();
                }
                // Focus inside the info-and-charts or wide-screen message window does not count as
                // a target. The name is cleared and the active docked window is used in its place.
                if (focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts || focusedWindow == Constants.NAME_OF_WIN_MF_WIDE_SCREEN_MSG)
                {
                    focusedWindow = string.Empty;
                    if (dockSiteMain.ActiveWindow != null)
                    {
                        focusedDocument = dockSiteMain.ActiveWindow.ToString();
                    }
                }
                // Settings must load before any order window opens. A failure ends the call
                // without a message.
                if (!TradeTigerClient.Reference.ReadSettingsFile())
                {
                    return;
                }

                // Account details never opens an order window, whichever of the two names carries
                // it.
                if (!(focusedWindow == Constants.NAME_OF_WIN_ACCOUNT_DETAILS))
                {
                    if (!(focusedDocument == Constants.NAME_OF_WIN_ACCOUNT_DETAILS))
                    {
                        // Both branches make the same call. The first only names the usual
                        // sources, and the second lets every other window through except the MF
                        // market watch.
                        if (focusedWindow == Constants.NAME_OF_WIN_MARKET_WATCH || focusedWindow == Constants.NAME_OF_WIN_OPTION_CHAIN
                            || focusedWindow == Constants.NAME_OF_WIN_OPTION_CHAINV2 || focusedDocument == Constants.NAME_OF_WIN_MARKET_WATCH)
                        {
                            if (Constants.IsNewOrderControl)
                            {
                                TradeTigerClient.Reference.MarketWatchOrder(AdvOrderType.Regular, buySellType, ProductType.NRML, false, isSAM, false);
                            }
                            else
                            {
                                TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType);
                            }
                        }
                        else if (focusedWindow != Constants.NAME_OF_WIN_MF_MARKETWATCH && focusedDocument != Constants.NAME_OF_WIN_MF_MARKETWATCH)
                        {
                            if (Constants.IsNewOrderControl)
                            {
                                TradeTigerClient.Reference.MarketWatchOrder(AdvOrderType.Regular, buySellType, ProductType.NRML, false, isSAM, false);
                            }
                            else
                            {
                                TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged only, and the shortcut ends without a message to the user.
                _log.Log(ExceptionUtility.FormatExceptionMessage(ex));
            }
        }
        
        /// <summary>
        /// Opens order window based on the type of window, status of order etc
        /// </summary>
        /// <param name="focusedWindow"></param>
        /// <param name="focusedDocument"></param>
        /// <param name="isSAM"></param>
        /// <param name="ordType"></param>
        /// <param name="ignOrdType"></param>
        /// <param name="orderStatus"></param>
        public void OpenOrderWindowFromShortCut(string focusedWindow, string focusedDocument, bool isSAM,
         Constants.OrderTradeType ordType, Constants.IgOrderType ignOrdType, Constants.NewOrderStatus orderStatus)
        {
            try
            {
                if (!TradeTigerClient.Reference.ValidateInternetConnection(0))
                {
                    return;
                }
                // For the option chain or market watch, the window opens only while the market
                // watch has active items. With none, the shortcut does nothing.
                if (focusedWindow == Constants.NAME_OF_WIN_OPTION_CHAIN || focusedWindow == Constants.NAME_OF_WIN_OPTION_CHAINV2
                    || (focusedWindow == Constants.NAME_OF_WIN_MARKET_WATCH || focusedDocument == Constants.NAME_OF_WIN_MARKET_WATCH))
                {
                    // Counts active items across all market watch windows held for the terminal.
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                    {
                        switch (orderStatus)
                        {
                            case Constants.NewOrderStatus.PendingInitialAction:
                            case Constants.NewOrderStatus.LeverageInitialAction:
                                TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType, orderStatus);
                                break;
                            // Final action opens its own window here. The catch-all branch below
                            // sends it to the regular order window instead.
                            case Constants.NewOrderStatus.PendingFinalAction:
                                TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType, orderStatus);
                                break;
                            case Constants.NewOrderStatus.Open:
                            case Constants.NewOrderStatus.PendingMFOrderStatus:
                            case Constants.NewOrderStatus.TradeConfirmed:
                            case Constants.NewOrderStatus.Traded:
                            case Constants.NewOrderStatus.PartialTraded:
                            case Constants.NewOrderStatus.Rejected:
                            default:
                                TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType);
                                break;
                        }
                    }
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_Research || focusedDocument == Constants.NAME_OF_WIN_Research)
                {
                    // These windows return early and open no order window for this shortcut.
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CallIgniteToday || focusedDocument == Constants.NAME_OF_WIN_CallIgniteToday)
                {
                    TradeTigerClient.Reference.igniteCallsVM.GetNewOrderMenu(true, ignOrdType, false);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_SAM_ADDON_STRATEGY)
                {
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_STRATEGY_WATCH || focusedDocument == Constants.NAME_OF_WIN_STRATEGY_WATCH)
                {
                    MarketWatchItem mktWatItem = TradeTigerClient.Reference.UCStrategyWat.FetchMarketWatchItemSimpleCall(ordType);
                    // When the window has no active row, nothing opens.
                    if (mktWatItem == null)
                    {
                        return;
                    }

                    OpenOrderWindowShortcutMktWatchItem(ordType, orderStatus, mktWatItem);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CommodityWatch || focusedDocument == Constants.NAME_OF_WIN_CommodityWatch)
                {
                    MarketWatchItem mktWatItem = TradeTigerClient.Reference.UCCommWat.FetchMarketWatchItemSimpleCall(ordType);
                    if (mktWatItem == null)
                    {
                        return;
                    }

                    OpenOrderWindowShortcutMktWatchItem(ordType, orderStatus, mktWatItem);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TodaysCall || focusedDocument == Constants.NAME_OF_WIN_TodaysCall)
                {
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TradeCalculator || focusedDocument == Constants.NAME_OF_WIN_TradeCalculator)
                {
                    // The return value is ignored, and no order window is opened from this method.
                    HelperForTradeCalculator.GetActiveItem(TradeTigerClient.Reference.UCTradeCalculator, ordType);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CurrencyFundamentalWatch || focusedDocument == Constants.NAME_OF_WIN_CurrencyFundamentalWatch)
                {
                    MarketWatchItem mktWatItem = TradeTigerClient.Reference.UCCurrFundWatch.FetchMarketWatchItemSimpleCall(ordType);
                    if (mktWatItem == null)
                    {
                        return;
                    }

                    OpenOrderWindowShortcutMktWatchItem(ordType, orderStatus, mktWatItem);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CurrencyTechWatch || focusedDocument == Constants.NAME_OF_WIN_CurrencyTechWatch)
                {
                    return;
                }
                else
                {
                    switch (orderStatus)
                    {
                        case Constants.NewOrderStatus.PendingInitialAction:
                        case Constants.NewOrderStatus.LeverageInitialAction:
                            TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType, orderStatus);
                            break;
                        case Constants.NewOrderStatus.Open:
                        case Constants.NewOrderStatus.PendingFinalAction:
                        case Constants.NewOrderStatus.PendingMFOrderStatus:
                        case Constants.NewOrderStatus.TradeConfirmed:
                        case Constants.NewOrderStatus.Traded:
                        case Constants.NewOrderStatus.PartialTraded:
                        case Constants.NewOrderStatus.Rejected:
                        default:
                            TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, ordType);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Log(ExceptionUtility.FormatExceptionMessage(ex));
            }
        }
        
        /// <summary>
        /// Opens order window for the given market watch item
        /// </summary>
        /// <param name="ordType"></param>
        /// <param name="orderStatus"></param>
        /// <param name="mktItem"></param>
        public void OpenOrderWindowShortcutMktWatchItem(Constants.OrderTradeType ordType, Constants.NewOrderStatus orderStatus, MarketWatchItem mktItem)
        {
            try
            {
                switch (orderStatus)
                {
                    case Constants.NewOrderStatus.PendingInitialAction:
                    case Constants.NewOrderStatus.LeverageInitialAction:
                        TradeTigerClient.Reference.ShowOrderWindowMarketWatchItem(Constants.OrderType.Regular, ordType, orderStatus, mktItem);
                        break;
                    case Constants.NewOrderStatus.PendingFinalAction:
                        // Final action opens only where PopupOrderControl allows it for this
                        // exchange. Otherwise the user is told to use the wide-screen view.
                        if (PopupOrderControl(this, mktItem.ExchangeName))
                        {
                            TradeTigerClient.Reference.ShowOrderWindowMarketWatchItem(Constants.OrderType.Regular, ordType, orderStatus, mktItem);
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show(Constants.MarantMsg_OpenTTWideScreen, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        break;
                    case Constants.NewOrderStatus.Open:
                    case Constants.NewOrderStatus.PendingMFOrderStatus:
                    case Constants.NewOrderStatus.TradeConfirmed:
                    case Constants.NewOrderStatus.Traded:
                    case Constants.NewOrderStatus.PartialTraded:
                    case Constants.NewOrderStatus.Rejected:
                    default:
                        TradeTigerClient.Reference.ShowOrderWindowMarketWatchItem(Constants.OrderType.Regular, ordType, orderStatus, mktItem);
                        break;
                }
            }
            catch (Exception ex)
            {
                _log.Log(ex);
            }
        }

        /// <summary>
        /// Opens order window from shortcuts
        /// </summary>
        /// <param name="focusedWindow"></param>
        /// <param name="focusedDocument"></param>
        /// <param name="isSAM"></param>
        /// <param name="buySellType"></param>
        /// <param name="ignOrdType"></param>
        /// <param name="advOrdType"></param>
        /// <param name="pType"></param>
        /// <param name="isIgnite"></param>
        public void OpenOrderWindowFromShortCutNew(string focusedWindow, string focusedDocument, bool isSAM,
            BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, ProductType pType, bool isIgnite = false)
        {
            try
            {
                // Read before any other check, because the docked-window name is needed later. An
                // info-and-charts window that has focus stands in for the panel it belongs to.
                string strFocusedBrokerWindow = dockSiteMain.ActiveWindow != null ? dockSiteMain.ActiveWindow.ToString() : string.Empty;

                if (!TradeTigerClient.Reference.ValidateInternetConnection(0))
                {
                    return;
                }

                // The ignite availability check runs before the focused window is resolved. A
                // refusal stops every route, including plain basket adds. The message box appears
                // only when a reason string comes back; an empty reason fails silently.
                Tuple<bool, string> ignOrderBoolStrTuple = UIHelper.CheckForIgniteOrderAvailablityWithAacced(ignOrdType, isSAM);
                if (!ignOrderBoolStrTuple.Item1)
                {
                    if (!string.IsNullOrEmpty(ignOrderBoolStrTuple.Item2))
                    { CustomMessageBox.CustomMessageBox.Show(ignOrderBoolStrTuple.Item2, Constants.AppTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First); }
                    return;
                }

                // The caller's names are used only when both are given. Passing one empty string
                // makes the method look up both from the docking state.
                if (string.IsNullOrEmpty(focusedWindow) || string.IsNullOrEmpty(focusedDocument))
                {
                    // The primary document takes precedence. Open documents are scanned only when
                    // it yields no name.
                    if (dockSiteMain.PrimaryDocument != null)
                    { focusedWindow = dockSiteMain.PrimaryDocument.ToString(); }
                    if (string.IsNullOrEmpty(focusedWindow))
                    {
                        // The loop does not stop at the first match, so if more than one document
                        // reports IsActive, the last one wins.
                        foreach (ToolWindow window in dockSiteMain.Documents)
                        {
                            if (window.IsActive)
                            { focusedDocument = window.ToString(); }
                        }
                    }
                    // Tool windows are scanned only when neither a document name nor a window name
                    // has been found. Otherwise an earlier match could be replaced by a name from
                    // a different panel.
                    if (string.IsNullOrEmpty(focusedDocument))
                    {
                        if (string.IsNullOrEmpty(focusedWindow))
                        {
                            foreach (ToolWindow activeDocument in dockSiteMain.ToolWindows)
                            {
                                if (activeDocument.IsActive)
                                { focusedWindow = activeDocument.ToString(); }
                            }
                        }
                    }
                }

                // The first matching branch wins, so the order of these checks matters. The market
                // watch and option chain tests must stay ahead of the catch-all at the end.
                if (focusedWindow == Constants.NAME_OF_WIN_OPTION_CHAIN || focusedWindow == Constants.NAME_OF_WIN_MARKET_WATCH || focusedDocument == Constants.NAME_OF_WIN_MARKET_WATCH
                    || focusedWindow == Constants.NAME_OF_WIN_MINI_MARKET_WATCH || focusedWindow == Constants.NAME_OF_WIN_PREDEFINED_MARKET_WATCH)
                {
                    TradeTigerClient.Reference.MarketWatchOrder(advOrdType, buySellType, pType, ignOrdType, isIgnite, isSAM, false);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_OPTION_CHAINV2)
                {
                    // The same window name leads two ways. When integrated, the chosen row goes to
                    // the order list, picked by buy or sell. Otherwise it is added through the
                    // option sheet.
                    if (UCOptionChain.IsIntegratedInTT)
                    {
                        TradeTigerClient.Reference.UCOptionChainCntrl.ExecuteHotKey(((buySellType == BuySellType.Sell) ? Constants.OptionChain_SellScripToOrderList_NEW : Constants.OptionChain_BuyScripToOrderList_NEW));
                    }
                    else
                    {
                        TradeTigerClient.Reference.UcOptionSheet.PlaceOrderShortCut(isSAM, buySellType, ignOrdType, advOrdType, pType, isIgnite);
                    }
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_Research || focusedDocument == Constants.NAME_OF_WIN_Research)
                {
                    HelperForStockNews.GetActiveResearchItem(TradeTigerClient.Reference.UCResearchWatch, buySellType, ignOrdType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CallIgniteToday || focusedDocument == Constants.NAME_OF_WIN_CallIgniteToday)
                {
                    // Ignite call windows carry out the command themselves with the ignite order
                    // type. The buy/sell side is not passed to these, only to the level watch and
                    // scanners.
                    TradeTigerClient.Reference.igniteCallsVM.GetNewOrderMenu(true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CallIgnitePerformence || focusedDocument == Constants.NAME_OF_WIN_CallIgnitePerformence)
                {
                    TradeTigerClient.Reference.igniteCallPerformsVM.PlaceOrderMethod(true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CallxLTToday || focusedDocument == Constants.NAME_OF_WIN_CallxLTToday)
                {
                    TradeTigerClient.Reference.xltpicksCallsVM.GetNewOrderMenu(true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CallxLTPerformance || focusedDocument == Constants.NAME_OF_WIN_CallxLTPerformance)
                {
                    TradeTigerClient.Reference.xltCallPerformsVM.PlaceOrderMethod(true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TradeHunter_Calls || focusedDocument == Constants.NAME_OF_WIN_TradeHunter_Calls)
                {
                    TradeTigerClient.Reference.tradehunterCalls.OpenOrderWindow(true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TradeHunter_Performance || focusedDocument == Constants.NAME_OF_WIN_TradeHunter_Performance)
                {
                    TradeTigerClient.Reference.tradehunterPerformance.OpenOrderWindow(true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TRADEHUNTER_LEVEL_WATCH || focusedDocument == Constants.NAME_OF_WIN_TRADEHUNTER_LEVEL_WATCH)
                {
                    TradeTigerClient.Reference.tradehunterLevelWatch.OpenOrderWindow(buySellType, true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TRADEHUNTER_CEVET_SCANNER || focusedDocument == Constants.NAME_OF_WIN_TRADEHUNTER_CEVET_SCANNER)
                {
                    TradeTigerClient.Reference.thCeveatScanner.PlaceOrder(buySellType, true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TRADEHUNTER_DATR_SCANNER || focusedDocument == Constants.NAME_OF_WIN_TRADEHUNTER_DATR_SCANNER)
                {
                    TradeTigerClient.Reference.thDatrScanner.PlaceOrder(buySellType, true, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_STRATEGY_WATCH || focusedDocument == Constants.NAME_OF_WIN_STRATEGY_WATCH)
                {
                    TradeTigerClient.Reference.UCStrategyWat.PlaceOrder(buySellType, ignOrdType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CommodityWatch || focusedDocument == Constants.NAME_OF_WIN_CommodityWatch)
                {
                    TradeTigerClient.Reference.UCCommWat.PlaceOrder(buySellType, ignOrdType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TodaysCall || focusedDocument == Constants.NAME_OF_WIN_TodaysCall)
                {
                    TradeTigerClient.Reference.UCTodaysCall.PlaceOrder(buySellType, ignOrdType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_IgCallsHitTarget || focusedDocument == Constants.NAME_OF_DOC_IgCallsHitTarget)
                {
                    TradeTigerClient.Reference.igniteHitsVM.PlaceOrderMethod(true, buySellType, ignOrdType);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_Alerts || focusedDocument == Constants.NAME_OF_DOC_Alerts)
                {
                    // Alerts, the trade calculator, ignite and the ignite scanner accept no order
                    // shortcut. Returning here keeps them from reaching the basket fallback.
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TradeCalculator || focusedDocument == Constants.NAME_OF_WIN_TradeCalculator)
                {
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_MF_MARKETWATCH || focusedDocument == Constants.NAME_OF_WIN_MF_MARKETWATCH)
                {
                    CommandExecutor.CmdAddMFMarketWatch(UIHelper.GetMFMarketWatch(TradeTigerClient.Reference), buySellType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_StockIdeas || (focusedDocument == Constants.NAME_OF_WIN_StockIdeas || focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts && strFocusedBrokerWindow == Constants.NAME_OF_WIN_StockIdeas))
                {
                    TradeTigerClient.Reference.UCStockIdeas.Placeorder(buySellType, ignOrdType, isSAM, false);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_ViewAllCall || (focusedDocument == Constants.NAME_OF_WIN_ViewAllCall || focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts && strFocusedBrokerWindow == Constants.NAME_OF_WIN_ViewAllCall))
                {
                    TradeTigerClient.Reference.UCStockIdeas.Placeorder(buySellType, ignOrdType, isSAM, false);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_ViewAllRecommends || (focusedDocument == Constants.NAME_OF_DOC_ViewAllRecommends || focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts && strFocusedBrokerWindow == Constants.NAME_OF_WIN_ViewAllRecommends))
                {
                    CommandExecutor.CmdViewAllScripsOpenOrderWindow(UIHelper.GetViewAllScrips(TradeTigerClient.Reference), buySellType, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_Announcements || (focusedDocument == Constants.NAME_OF_DOC_Announcements || focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts && strFocusedBrokerWindow == Constants.NAME_OF_WIN_Announcements))
                {
                    TradeTigerClient.Reference.Newfna.PlaceOrder(buySellType, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_EarningResults || (focusedDocument == Constants.NAME_OF_DOC_EarningResults || focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts && strFocusedBrokerWindow == Constants.NAME_OF_WIN_EarningResults))
                {
                    CommandExecutor.CmdAddEarningResultsWatch(TradeTigerClient.Reference.NewEarnings, buySellType, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CordinanceActions || (focusedDocument == Constants.NAME_OF_DOC_CordinanceActions || focusedWindow == Constants.NAME_OF_WIN_StockInfoAndCharts && strFocusedBrokerWindow == Constants.NAME_OF_WIN_CordinanceActions))
                {
                    TradeTigerClient.Reference.NewCA.PlaceOrder(buySellType, ignOrdType, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_Ignite || focusedDocument == Constants.NAME_OF_DOC_Ignite)
                {
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_IgScanner || focusedDocument == Constants.NAME_OF_DOC_IgScanner)
                {
                    return;
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CurrencyFundamentalWatch || focusedDocument == Constants.NAME_OF_WIN_CurrencyFundamentalWatch)
                {
                    TradeTigerClient.Reference.UCCurrFundWatch.PlaceOrder(buySellType, ignOrdType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CurrencyTechWatch || focusedDocument == Constants.NAME_OF_WIN_CurrencyTechWatch)
                {
                    CommandExecutor.CmdAddCurrTechWatch(TradeTigerClient.Reference.UCCurrTechWatch, buySellType, ignOrdType, advOrdType, pType, isIgnite, isSAM);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_StockViewDashBoard || focusedDocument == Constants.NAME_OF_WIN_StockViewDashBoard)
                {
                    CommandExecutor.CmdAddStockViewDashBoard(TradeTigerClient.Reference.UcStockViewDashBoard, isSAM, buySellType, ignOrdType, advOrdType, pType, isIgnite);
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_ALL_CASH_REPORT)
                {
                    // A report window that is not open yields null, and the shortcut then does
                    // nothing.
                    CashReportWindow allCashReport = TradeTigerClient.Reference.AllCashRptWindow;
                    if (allCashReport != null)
                    {
                        allCashReport.PlaceOrderShortCut(isSAM, buySellType, ignOrdType, advOrdType, pType, isIgnite);
                    }
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_CASH_NET_POSITION_REPORT)
                {
                    CashReportWindow cashNetPositionReport = TradeTigerClient.Reference.CashNetPosRptWindow;
                    if (cashNetPositionReport != null)
                    {
                        cashNetPositionReport.PlaceOrderShortCut(isSAM, buySellType, ignOrdType, advOrdType, pType, isIgnite);
                    }
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_ALL_DERIVATIVES_REPORT)
                {
                    FNOReportWindow allDerivativesReport = TradeTigerClient.Reference.AllDerivativesRptWindow;
                    if (allDerivativesReport != null)
                    {
                        CommandExecutor.CmdAddReportWindow(allDerivativesReport, isSAM, buySellType, ignOrdType, advOrdType, pType, isIgnite);
                    }
                }
                else if (focusedWindow == Constants.NAME_OF_WIN_TURNOVER_REPORT)
                {
                    FNOReportWindow turnOverReport = TradeTigerClient.Reference.TurnOverRptWindow;
                    if (turnOverReport != null)
                    {
                        CommandExecutor.CmdAddReportWindow(turnOverReport, isSAM, buySellType, ignOrdType, advOrdType, pType, isIgnite);
                    }
                }
                else
                {
                    // Any other focus falls back to a cash equity basket entry, priced from the
                    // first exchange in the list.
                    AddInBasketExchWindow(advOrdType, buySellType, ignOrdType, isSAM);
                }
            }
            catch (Exception ex)
            {
                _log.Log(ExceptionUtility.FormatExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Adds to basket in exchange window
        /// </summary>
        /// <param name="advOrdType"></param>
        /// <param name="buySellType"></param>
        /// <param name="ignOrdType"></param>
        /// <param name="isSAM"></param>
        private void AddInBasketExchWindow(AdvOrderType advOrdType, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM = false)
        {
            try
            {
                // Starts from an empty price object so that only the entered price is filled in.
                PriceDetails priceDetails = new PriceDetails();
                HelperMarketDepth.FillPriceDetails(priceDetails, UIHelper.GetPriceEntered(Constants.lstExchange[0]));
                UIHelper.AddInBasketForCashEQ(priceDetails, buySellType, ignOrdType, isSAM);
            }
            catch (Exception ex)
            {
                _log.Log(ExceptionUtility.FormatExceptionMessage(ex));
            }
        }
    }
}
