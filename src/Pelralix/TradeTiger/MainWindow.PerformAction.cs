using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System.Windows.Threading;
using System.ServiceModel;

using Microsoft.Windows.Controls;
using Window = System.Windows.Window;
using MsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Dispatches ribbon and shortcut actions. The order actions do nothing unless the first
        /// TradeTiger2 window is logged in.
        /// </summary>
        public void PerformAction(Constants.ActionName ActionToPerform)
        {
            switch (ActionToPerform)
            {
                case Constants.ActionName.PlaceBuyOrder:
                    if (Pelralix.TradeTiger.Login.LoginUtils.IsLogIn(TradeTigerClient.Reference))
                    {
                        // On a locked terminal the lock message is always shown first. The order
                        // window opens only if IsUnlockSucces is already true by the time the
                        // message call returns.
                        if (Constants.IsTerminalLocked)
                        {
                            Functions.ShowAddToBasketInfo(TradeTigerClient.Reference, Constants.LockTradeMsg);
                            if (IsUnlockSucces)
                            {
                                // A failed validation shows an error box whose text is the
                                // TradeTiger version and returns before IsOrdTypeRb is touched, so
                                // the flag keeps its previous value.
                                if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                                {
                                    MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                                    return;
                                }
                                // IsOrdTypeRb is cleared before the order window opens, so the
                                // window starts from this state rather than one left by an earlier
                                // order.
                                Constants.IsOrdTypeRb = false;
                                Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.BUY);
                            }
                        }
                        else
                        {
                            // Unlocked path: same validation and reset as the unlocked-after-lock
                            // branch, with no lock message.
                            if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                            {
                                MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                                return;
                            }
                            Constants.IsOrdTypeRb = false;
                            Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.BUY);
                        }
                    }
                    break;
                case Constants.ActionName.PlaceSellOrder:
                    // The sell order goes straight to validation after the login check and does
                    // not read IsTerminalLocked or IsUnlockSucces.
                    if (Pelralix.TradeTiger.Login.LoginUtils.IsLogIn(TradeTigerClient.Reference))
                    {
                        if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                        {
                            MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                            return;
                        }
                        Constants.IsOrdTypeRb = false;
                        Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.SELL);
                    }
                    break;
                case Constants.ActionName.FreezeBuyOrder:
                    // Freeze buy follows the same lock, unlock and validation sequence as the buy
                    // order and only changes the trade type passed to the window.
                    if (Pelralix.TradeTiger.Login.LoginUtils.IsLogIn(TradeTigerClient.Reference))
                    {
                        if (Constants.IsTerminalLocked)
                        {
                            Functions.ShowAddToBasketInfo(TradeTigerClient.Reference, Constants.LockTradeMsg);
                            if (IsUnlockSucces)
                            {
                                if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                                {
                                    MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                                    return;
                                }
                                Constants.IsOrdTypeRb = false;
                                Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.FREEZBUY);
                            }
                        }
                        else
                        {
                            if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                            {
                                MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                                return;
                            }
                            Constants.IsOrdTypeRb = false;
                            Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.FREEZBUY);
                        }
                    }
                    break;
                case Constants.ActionName.FreezeSellOrder:
                    // Freeze sell follows the same sequence as freeze buy, with FREEZSELL as the
                    // trade type.
                    if (Pelralix.TradeTiger.Login.LoginUtils.IsLogIn(TradeTigerClient.Reference))
                    {
                        if (Constants.IsTerminalLocked)
                        {
                            Functions.ShowAddToBasketInfo(TradeTigerClient.Reference, Constants.LockTradeMsg);
                            if (IsUnlockSucces)
                            {
                                if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                                {
                                    MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                                    return;
                                }
                                Constants.IsOrdTypeRb = false;
                                Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.FREEZSELL);
                            }
                        }
                        else
                        {
                            if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                            {
                                MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                                return;
                            }
                            Constants.IsOrdTypeRb = false;
                            Order.OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, Constants.OrderTradeType.FREEZSELL);
                        }
                    }
                    break;
                case Constants.ActionName.SettingWindow:
                    // Settings open only when the setting button is marked visible, and only while
                    // the network is reported available. Otherwise a no-internet message is shown
                    // and nothing opens.
                    if (ButtonProperties.GetIsVisible(rbSetting))
                    {
                        if (Constants.IsNetworkAvailable == false)
                        {
                            Functions.ShowMessageBox(TradeTigerClient.Reference, StrRes.CAPTION_NO_INTERNET);
                            return;
                        }
                        // A visible button opens the settings window with no owner tab. A
                        // collapsed one opens it with this window as the second argument, and only
                        // when the first TradeTiger2 window already has a tab item. Otherwise
                        // nothing happens.
                        if (ButtonProperties.GetVisibility(rbSetting) != Visibility.Collapsed)
                        {
                            Functions.ShowUserSettingWindow(this, null, null);
                        }
                        else
                        {
                            if (TabHelper.IsHaveTabItem(TradeTigerClient.Reference))
                            {
                                Functions.ShowUserSettingWindow(this, this, null);
                            }

                        }
                        break;
                    }
                    break;
                case Constants.ActionName.ShowHelp:
                    HelpWindow();
                    break;
            }
        }
        /// <summary>
        /// Fills the first TradeTiger2 window's AdminEventArgs for the requested report and
        /// switches the admin report window to the matching tab. Actions not listed in the switch
        /// only reset the args.
        /// </summary>
        private void SelectReportType(Constants.ActionName actionN, KeyEventArgs e)
        {
            MarketWatchItem currentItem = null;

            // With no market watch in the collection, the item comes from
            // Functions.GetMarketWatchItem. Otherwise it is the entry keyed by
            // LastFocusedMarketWatch, so the report defaults follow the last focused watch.
            if (LinqExtender.Count(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection) < 1)
            {
                currentItem = Functions.GetMarketWatchItem();
            }
            else
            {
                currentItem = (MarketWatchItem)LinqExtender.First(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection, Constants.LastFocusedMarketWatch);
            }

            // A fresh args object is created for every call, so no field set by an earlier report
            // carries over into this one.
            TradeTigerClient.Reference.AdminEventArgs = new AdminReportEventArgs();

            switch (actionN)
            {
                case Constants.ActionName.DownloadReport:
                    // The tab key "DownloadReport" is matched by SetCurrentTab below. The report
                    // type string and the tab key must stay equal.
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = "DownloadReport";//This should not be changed.
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = currentItem.Exchange;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = currentItem.ScripCode;
                    // Unlike the stock board cases, the download report names a layout to load
                    // inside the tab.
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = Constants.TabToLoadDownloadReport;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, "DownloadReport", TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.OpenStockBoard:
                    // This second reset makes no difference, because the args were already renewed
                    // at the top of the method.
                    TradeTigerClient.Reference.AdminEventArgs = new AdminReportEventArgs();
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = "StockBoard";//This should not be changed.
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = currentItem.Exchange;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = currentItem.ScripCode;
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = null;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, "StockBoard", TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.MFMainStockBoard:
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = StrRes.LOAD_STOCK_BOARD;
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = currentItem.Exchange;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    // The board is pre-filled with the scrip only for BSEFO or BSECD items. Any
                    // other exchange, or an empty one, leaves the symbol null.
                    if (!string.IsNullOrEmpty(currentItem.Exchange) && (Functions.CheckExchange(currentItem.Exchange, Constants.BSEFO) || Functions.CheckExchange(currentItem.Exchange, Constants.BSECD)))
                    {
                        TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = currentItem.ScripCode;
                    }
                    else
                    {
                        TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = null;
                    }
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = null;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, StrRes.LOAD_STOCK_BOARD, TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.OpenAlertToTrade:
                    // The alert tab starts with no exchange or scrip preset, because it does not
                    // depend on the focused market watch.
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = StrRes.TO_VIEW_ALERT;
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = null;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, StrRes.TO_VIEW_ALERT, TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.OpenPriceAlert:
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = StrRes.TO_VIEW_ALERT;
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = null;
                    // Price alerts open the same TO_VIEW_ALERT tab as alert-to-trade. Only
                    // SettingFileToLoad tells the two apart.
                    TradeTigerClient.Reference.AdminEventArgs.SettingFileToLoad = StrRes.TO_VIEW_PRICE_ALERT;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = null;
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = null;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, StrRes.TO_VIEW_ALERT, TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.MFOrderReport:
                    // The MF order report reuses the download report tab and picks its content
                    // through TabLayoutToLoad.
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = "DownloadReport";//This should not be changed.
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = currentItem.Exchange;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = currentItem.ScripCode;
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = StrRes.LOAD_MF_ORDER_REPORT;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, "DownloadReport", TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.OrderReport:
                    // The order report is filled the same way as the MF order report, down to the
                    // same TabLayoutToLoad, so both open the same view.
                    TradeTigerClient.Reference.AdminEventArgs = new AdminReportEventArgs();
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = "DownloadReport";//This should not be changed.
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = currentItem.Exchange;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = currentItem.ScripCode;
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = StrRes.LOAD_MF_ORDER_REPORT;
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, "DownloadReport", TradeTigerClient.Reference.AdminEventArgs);
                    break;
                case Constants.ActionName.ViewStockBoard:
                    // The report type is first set to "DownloadReport" and then overwritten
                    // further down. Only the final "StockBoard" value reaches SetCurrentTab.
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = "DownloadReport";//This should not be changed.
                    TradeTigerClient.Reference.AdminEventArgs.ScripToken = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultExchange = currentItem.Exchange;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultInstrumentType = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultScripCode = null;
                    TradeTigerClient.Reference.AdminEventArgs.DefaultSymbol = currentItem.ScripCode;
                    TradeTigerClient.Reference.AdminEventArgs.TabLayoutToLoad = null;
                    TradeTigerClient.Reference.AdminEventArgs.DownloadReportType = "StockBoard";//This should not be changed.
                    Functions.SetCurrentTab(TradeTigerClient.Reference.AdminReportWindow, "StockBoard", TradeTigerClient.Reference.AdminEventArgs);
                    break;
            }
        }
        /// <summary>
        /// Research buttons follow the EnableResearch help flag. The IPO and RHP buttons are shown
        /// only when that flag is on and the RHP/DIPO window check also passes. All other research
        /// buttons only switch between enabled and disabled and never hide.
        /// </summary>
        public void EnableDisableResearchMenu()
        {
            if (Global.Constants.GetHelpInfo.EnableResearch)
            {
                if (Pelralix.TradeTiger.Login.LoginUtils.IsRHPDIPOWindowVisible())
                {
                    ButtonProperties.SetVisibility(rbIPO, Visibility.Visible);
                    ButtonProperties.SetVisibility(rbRHP, Visibility.Visible);
                }
                else
                {
                    ButtonProperties.SetVisibility(rbIPO, Visibility.Collapsed);
                    ButtonProperties.SetVisibility(rbRHP, Visibility.Collapsed);
                }
                ButtonProperties.SetIsEnabled(rbNine3Eight, true);
                ButtonProperties.SetIsEnabled(rbVoilatnGreater30Lakhs, true);
                ButtonProperties.SetIsEnabled(rbVoilatnTrendline, true);
                ButtonProperties.SetIsEnabled(rbVoltaionMktVltyIssue, true);
                ButtonProperties.SetIsEnabled(rbWeeklyVolatility, true);
                ButtonProperties.SetIsEnabled(rbSDMRHP, true);
                ButtonProperties.SetIsEnabled(rbIndexFutureOI, true);
            }
            else
            {
                ButtonProperties.SetVisibility(rbIPO, Visibility.Collapsed);
                ButtonProperties.SetVisibility(rbRHP, Visibility.Collapsed);
                ButtonProperties.SetIsEnabled(rbNine3Eight, false);
                ButtonProperties.SetIsEnabled(rbVoilatnGreater30Lakhs, false);
                ButtonProperties.SetIsEnabled(rbVoilatnTrendline, false);
                ButtonProperties.SetIsEnabled(rbVoltaionMktVltyIssue, false);
                ButtonProperties.SetIsEnabled(rbWeeklyVolatility, false);
                ButtonProperties.SetIsEnabled(rbSDMRHP, false);
                ButtonProperties.SetIsEnabled(rbIndexFutureOI, false);
            }
        }
        /// <summary>
        /// Opens an order window with Constants.NewOrderStatus.Open. It does this only for a logged-in admin
        /// user whose order validation passes. Any exception is logged and swallowed, so callers
        /// get no error.
        /// </summary>
        private void OpenAdminOrderWindow(Constants.OrderTradeType e)
        {
            try
            {
                if (LoginUtils.IsLogIn(TradeTigerClient.Reference))
                {
                    if (Functions.UserType == Constants.UserType.Admin)
                    {
                        if (MFUtilFun.PlaceValidationChecksForOrder() == false)
                        {
                            MsgBox.MessageBoxResult result = MsgBox.MessageBox(StrRes.WND_TITLE_TRADETIGER_PLUS, Pelralix.TradeTiger.Login.LoginUtils.TradeTigerVersion, MsgBox.MessageBoxButton.OK, MsgBox.MessageBoxIcon.Error);
                            return;
                        }
                        OrderWindow.Invoke(TradeTigerClient.Reference, Constants.OrderType.AddToBasket, e, Constants.NewOrderStatus.Open);
                    }
                }
            }
            catch (Exception ex)
            {
                Constants.LogObj.WriteLog(ex);
            }
        }
        /// <summary>
        /// Docks the IPO pane into dockSiteIPO, creating it on first use. With
        /// _isTabItemSetByForceFalse set, the only effect is closing the onboarding popup.
        /// </summary>
        internal void OpenIpoWindow(string _tabName = "ipo", string _tabHeaderTitle = "", bool _isTabItemSetByForceFalse = false)
        {
            // The onboarding popup is closed before the try block, so an exception there is not
            // caught by the logging handler below.
            TradeTigerClient.Reference.CloseOnboardingPopUp();
            try
            {
                if (_isTabItemSetByForceFalse == false)
                {
                    // The pane is looked up by name. Setting Name to _tabName below is what lets a
                    // later call find and reuse this pane instead of adding a duplicate.
                    ToolWindow tab = dock.ToolWindows[_tabName];
                    if (tab == null)
                    {
                        ToolWndIPO = new ToolWindow();
                        ToolWndIPO.Content = TradeTigerClient.Reference.NewIpo;
                        ToolWndIPO.AllowDrag = true;
                        ToolWndIPO.AllowClose = true;
                        ToolWndIPO.AllowFloat = true;
                        ToolWndIPO.AllowMaximize = true;
                        ToolWndIPO.AllowMinimize = true;
                        // Pinning is the only docking action turned off for this pane.
                        ToolWndIPO.AllowPin = false;
                        ToolWndIPO.AllowReposition = true;
                        ToolWndIPO.AllowResize = true;
                        ToolWndIPO.Name = _tabName;
                        ToolWndIPO.Title = _tabName;
                        ToolWndIPO.IsSplitPane = false;
                        dock.ToolWindows.Add(ToolWndIPO);
                        // The content must be docked before IsLoaded is checked. If the pane has
                        // not loaded yet at this point, the browser is not initialised or
                        // navigated by this call.
                        ToolWndIPO.Dock(dockSiteIPO, Direction.Content);
                        if (ToolWndIPO.IsLoaded == true)
                        {
                            TradeTigerClient.Reference.NewIpo.InitializeBrowser();
                            TradeTigerClient.Reference.NewIpo.NavigateToIpo();
                            // IsSubscribeIPO is set only after the browser has been initialised
                            // and navigated.
                            TradeTigerClient.Reference.NewIpo.IsSubscribeIPO = true;
                        }
                    }
                    else
                    {
                        // An existing pane is reused and only gets its content reattached. No
                        // browser navigation happens on this path.
                        ToolWndIPO = tab;
                        ToolWndIPO.Content = TradeTigerClient.Reference.NewIpo;
                    }
                    // TabText replaces the raw tab name that was used as the title, on both the
                    // new and the reused pane.
                    ToolWndIPO.TabText = StrRes.STRING_DARINGIPO;
                    Pelralix.TradeTiger.Global.UAT.UATNewsNEvents newsObj = new UATNewsNEvents(5);
                    // An empty header title falls back to the IPO string. The layout change is
                    // then pushed to every TradeTiger2 window.
                    newsObj.LayoutName = string.IsNullOrEmpty(_tabHeaderTitle) ? StrRes.STRING_DARINGIPO : _tabHeaderTitle;
                    UATFunctions.AllTradeTiger2WindowsChangeLayout(newsObj);
                }
            }
            catch (Exception ex)
            {
                Constants.LogObj.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Identical to OpenIpoWindow except that a newly created pane never initialises or
        /// navigates the browser. Use it when the layout is rebuilt rather than opened by the user.
        /// </summary>
        internal void RestoreIpoWindow(string _tabName = "ipo", string _tabHeaderTitle = "", bool _isTabItemSetByForceFalse = false)
        {

            TradeTigerClient.Reference.CloseOnboardingPopUp();
            try
            {
                if (_isTabItemSetByForceFalse == false)
                {
                    ToolWindow tab = dock.ToolWindows[_tabName];
                    if (tab == null)
                    {
                        ToolWndIPO = new ToolWindow();
                        ToolWndIPO.Content = TradeTigerClient.Reference.NewIpo;
                        ToolWndIPO.AllowDrag = true;
                        ToolWndIPO.AllowClose = true;
                        ToolWndIPO.AllowFloat = true;
                        ToolWndIPO.AllowMaximize = true;
                        ToolWndIPO.AllowMinimize = true;
                        ToolWndIPO.AllowPin = false;
                        ToolWndIPO.AllowReposition = true;
                        ToolWndIPO.AllowResize = true;
                        ToolWndIPO.Name = _tabName;
                        ToolWndIPO.Title = _tabName;
                        ToolWndIPO.IsSplitPane = false;
                        dock.ToolWindows.Add(ToolWndIPO);
                        ToolWndIPO.Dock(dockSiteIPO, Direction.Content);
                    }
                    else
                    {
                        ToolWndIPO = tab;
                        ToolWndIPO.Content = TradeTigerClient.Reference.NewIpo;
                    }
                    ToolWndIPO.TabText = StrRes.STRING_DARINGIPO;
                    Pelralix.TradeTiger.Global.UAT.UATNewsNEvents newsObj = new UATNewsNEvents(5);
                    newsObj.LayoutName = string.IsNullOrEmpty(_tabHeaderTitle) ? StrRes.STRING_DARINGIPO : _tabHeaderTitle;
                    UATFunctions.AllTradeTiger2WindowsChangeLayout(newsObj);
                }
            }
            catch (Exception ex)
            {
                Constants.LogObj.WriteLog(ex.ToString());
            }
        }

        /// <summary>
        /// Docks the macro events pane into the same dockSiteIPO site as the IPO pane. Unlike the
        /// IPO methods, it has no flag to skip the work.
        /// </summary>
        internal void OpenMacroEventsWindow(string _tabName = "macroevents", string _tabHeaderTitle = "")
        {
            TradeTigerClient.Reference.CloseMacroOnboardingPopUp();
            try
            {
                ToolWindow tab = dock.ToolWindows[_tabName];
                if (tab == null)
                {
                    ToolWndMACRO = new ToolWindow();
                    ToolWndMACRO.Content = TradeTigerClient.Reference.NewMacro;
                    ToolWndMACRO.AllowDrag = true;
                    ToolWndMACRO.AllowClose = true;
                    ToolWndMACRO.AllowFloat = true;
                    ToolWndMACRO.AllowMaximize = true;
                    ToolWndMACRO.AllowMinimize = true;
                    ToolWndMACRO.AllowPin = false;
                    ToolWndMACRO.AllowReposition = true;
                    ToolWndMACRO.AllowResize = true;
                    ToolWndMACRO.Name = _tabName;
                    ToolWndMACRO.Title = _tabName;
                    ToolWndMACRO.IsSplitPane = false;
                    dock.ToolWindows.Add(ToolWndMACRO);
                    ToolWndMACRO.Dock(dockSiteIPO, Direction.Content);
                    // Navigation and the domain access count update run only when the pane is
                    // first created. A reused pane keeps its current page.
                    TradeTigerClient.Reference.NewMacro.NavigateToMacroEvents();
                    WebPages.UpdateDomainAccessMaxCount(TradeTigerClient.Reference.NewMacro);
                }
                else
                {
                    ToolWndMACRO = tab;
                    ToolWndMACRO.Content = TradeTigerClient.Reference.NewMacro;
                }
                ToolWndMACRO.TabText = StrRes.STRING_MACROECONOMICEVENTS;
                // The argument differs from the IPO pane's value. The two panes pass different
                // values to UATNewsNEvents, so keep each method's own value when editing.
                Pelralix.TradeTiger.Global.UAT.UATNewsNEvents newsObj = new UATNewsNEvents(4);
                newsObj.LayoutName = string.IsNullOrEmpty(_tabHeaderTitle) ? StrRes.STRING_MACROECONOMICEVENTS : _tabHeaderTitle;
                UATFunctions.AllTradeTiger2WindowsChangeLayout(newsObj);
            }
            catch (Exception ex)
            {
                Constants.LogObj.WriteLog(ex.ToString());
            }
        }
        /// <summary>
        /// Same as OpenMacroEventsWindow but without navigation or the domain access count update,
        /// for rebuilding a saved layout.
        /// </summary>
        internal void RestoreMacroEventsWindow(string _tabName = "macroevents", string _tabHeaderTitle = "")
        {
            TradeTigerClient.Reference.CloseMacroOnboardingPopUp();
            try
            {
                ToolWindow tab = dock.ToolWindows[_tabName];
                if (tab == null)
                {
                    ToolWndMACRO = new ToolWindow();
                    ToolWndMACRO.Content = TradeTigerClient.Reference.NewMacro;
                    ToolWndMACRO.AllowDrag = true;
                    ToolWndMACRO.AllowClose = true;
                    ToolWndMACRO.AllowFloat = true;
                    ToolWndMACRO.AllowMaximize = true;
                    ToolWndMACRO.AllowMinimize = true;
                    ToolWndMACRO.AllowPin = false;
                    ToolWndMACRO.AllowReposition = true;
                    ToolWndMACRO.AllowResize = true;
                    ToolWndMACRO.Name = _tabName;
                    ToolWndMACRO.Title = _tabName;
                    ToolWndMACRO.IsSplitPane = false;
                    dock.ToolWindows.Add(ToolWndMACRO);
                    ToolWndMACRO.Dock(dockSiteIPO, Direction.Content);
                }
                else
                {
                    ToolWndMACRO = tab;
                    ToolWndMACRO.Content = TradeTigerClient.Reference.NewMacro;
                }
                ToolWndMACRO.TabText = StrRes.STRING_MACROECONOMICEVENTS;
                Pelralix.TradeTiger.Global.UAT.UATNewsNEvents newsObj = new UATNewsNEvents(4);
                newsObj.LayoutName = string.IsNullOrEmpty(_tabHeaderTitle) ? StrRes.STRING_MACROECONOMICEVENTS : _tabHeaderTitle;
                UATFunctions.AllTradeTiger2WindowsChangeLayout(newsObj);
            }
            catch (Exception ex)
            {
                Constants.LogObj.WriteLog(ex.ToString());
            }
        }
    }
}
