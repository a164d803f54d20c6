using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger {
    public sealed partial class TradeTigerClient {
        /// <summary>
        /// Initialize TradeTiger Wait Timer For New Releases and Restrict to Start Using Terminal.
        /// </summary>
        private void StartWaitTimer() {
            try {
                OpenTimer(CommonTitle.WaitTimerTitle);
            }
            catch (Exception ex) {
                GeneralEvents.Reference.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// Price Alert Received
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="message"></param>
        private void OnPriceAlertReceived(Object sender, string message) {
            try {
                // Price alerts are routed only while the cash report tool window exists, and only
                // to the active document's cash or all-cash report. Other modules ignore the
                // alert.
                if (MainWindow.Reference.ToolWndCashReport != null) {
                    string strModule = GetActiveDocument();
                    switch(strModule) {
                        case CommonTitle.CashReportTitle:
                            UpdateCashReportPriceAlert(message);
                            break;

                        case CommonTitle.AllCashReportTitle:
                            UpdateAllCashReportPriceAlert(message);
                            break;
                    }
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(LogMessages.PriceAlertReceived + ex.Message);
            }
        }

        /// <summary>
        /// News Received
        /// </summary>
        /// <param name="eModuleType"></param>
        /// <param name="selectedItem"></param>
        private void OnNewsReceived(Constants.NewsNeventsModuleType eModuleType, MarketWatchItem selectedItem) {
            NewsCoordinator.SendEvent(MainWindow.Reference, eModuleType, selectedItem);
        }

        /// <summary>
        /// To Close Wait Timer
        /// </summary>
        private void OnCloseWaitTimer() {
            // Invoke runs synchronously on the UI thread, so callers on other threads wait until
            // the timer is closed.
            MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate {
                CloseWaitTimer();
            });
        }

        /// <summary>
        /// To Invoke News and Events Reports
        /// </summary>
        /// <param name="eModuleType"></param>
        /// <param name="eDownloadType"></param>
        /// <param name="lstModifiedItems"></param>
        private void OnNewsEventsRequested(Constants.NewsNeventsModuleType eModuleType, Constants.DownloadType eDownloadType, List<MarketWatchItem> lstModifiedItems = null) {
            // BeginInvoke queues the news request on the UI thread without waiting, so the caller
            // returns at once.
            MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate {
                NewsCoordinator.SendEventByModule(MainWindow.Reference, eModuleType, eDownloadType, lstModifiedItems);
            });
        }

        /// <summary>
        /// To Subscribe MarketWatch Items
        /// </summary>
        /// <param name="mwtgId"></param>
        /// <param name="strMarketWatchItems"></param>
        private void SubscribeMarketWatchItems(string mwtgId, List<MarketWatchItem> strMarketWatchItems) {
            // Splits the scrips into pages of at most MARKETWATCH_SUBSCRIPTION_LIMIT and
            // subscribes each page into a market watch keyed by mwtgId plus the page index. For
            // example, with a limit of 50 and 120 items, pageCount is 3 and the pages hold items
            // 0–49, 50–99 and 100–119 under keys 0, 1 and 2.
            try {
                Dictionary<int, List<MarketWatchItem>> dicMarketwatchDivider = new Dictionary<int, List<MarketWatchItem>>();
                // A limit of zero means no paging. The check also keeps the division below from
                // producing infinity.
                if(Constants.MARKETWATCH_SUBSCRIPTION_LIMIT != 0) {
                    double pageCount = Math.Ceiling((double)strMarketWatchItems.Count / Constants.MARKETWATCH_SUBSCRIPTION_LIMIT);
                    // With one page or fewer, the dictionary stays empty and the fallback below
                    // subscribes the whole list as page 0. An empty list gives a pageCount of 0
                    // and also ends up as a single empty page 0.
                    if(pageCount > 1) {
                        int itemCount = 0;
                        for(int i = 0; i < pageCount; i++) {
                            List<MarketWatchItem> dicPageValues = new List<MarketWatchItem>();
                            // Each page starts at i * limit. The inner loop stops at the page end
                            // or at the end of the list, so the last page can be shorter.
                            itemCount = i * Constants.MARKETWATCH_SUBSCRIPTION_LIMIT;
                            while(itemCount < (Constants.MARKETWATCH_SUBSCRIPTION_LIMIT * (i + 1))) {
                                if(itemCount >= strMarketWatchItems.Count) {
                                    break;
                                }
                                else {
                                    dicPageValues.Add(strMarketWatchItems[itemCount]);
                                }
                                itemCount++;
                            }
                            dicMarketwatchDivider.Add(i, dicPageValues);
                        }
                    }
                }
                // This fallback runs when paging is off or everything fits in one page, so at
                // least one subscription always happens.
                if(dicMarketwatchDivider.Count == 0) {
                    dicMarketwatchDivider.Add(0, strMarketWatchItems);
                }
                foreach(KeyValuePair<int, List<MarketWatchItem>> currentItem in dicMarketwatchDivider) {
                    // The page watch is looked up by mwtgId followed by the page number, such as
                    // "abc0" or "abc1".
                    MarketWatch marketWatch = MainWindow.Reference.GetMarketWatch(mwtgId + currentItem.Key.ToString(), true);
                    // If the collection already holds this account's market watch, that instance
                    // is used for every page instead of the per-page one.
                    if(this.FeedServerExchanges.DicMarketWatchCollection.Count > 0) {
                        if(this.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.MarketWatch + mwtgId.Replace(Constants.UnderScore, ""))) {
                            marketWatch = this.FeedServerExchanges.DicMarketWatchCollection[Constants.MarketWatch + mwtgId.Replace(Constants.UnderScore, "")];
                        }
                    }
                    // The owning tool window is found by its content. It can be null when the
                    // watch is not docked in the dock site, and the pin title is then set on null.
                    var ownerTWindow = MainWindow.Reference.dockSiteMain.ToolWindows.FirstOrDefault(toolWindow => toolWindow.Content == marketWatch);
                    Commons.SetPintitle(ownerTWindow, mwtgId);
                    Core.SubscribeMarketWatchScrips(marketWatch, currentItem.Value, true, false, false);
                    // Data is reloaded after each page's subscription, so every page's scrips are
                    // loaded.
                    marketWatch.LoadMarketWatchData(true);
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// To Subscribe Scrips in the MarketWatch of an Account.
        /// </summary>
        /// <param name="eReportName"></param>
        /// <param name="strAccId"></param>
        /// <param name="values"></param>
        private void SubscribeAccountMarketWatch(ReportsName eReportName, string strAccId, List<MarketWatchItem> values) {
            // Reuses the account's existing market watch if there is one. Otherwise a new one is
            // created and marked as the last focused watch.
            try {
                MarketWatch marketWatch = null;
                // The collection key is the MarketWatch prefix plus the account id with
                // underscores removed. For example, account "A_1" becomes the prefix followed by
                // "A1".
                string mwtgid = Constants.MarketWatch + strAccId.Replace(Constants.UnderScore, "");
                if(this.FeedServerExchanges.DicMarketWatchCollection.Count > 0) {
                    if(this.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(mwtgid)) {
                        marketWatch = this.FeedServerExchanges.DicMarketWatchCollection[mwtgid];
                    }
                }
                if(marketWatch == null) {
                    // This is set before the instance is created, so the new watch is recorded as
                    // the last focused one.
                    Constants.LastFocusedMarketWatch = mwtgid;
                    // The title is derived from the key by swapping the MarketWatch title part for
                    // the MarketWatch_MarketWatch title.
                    marketWatch = Others.GetMarketWatchInstance(MainWindow.Reference, mwtgid.Replace(CommonTitle.MarketWatchTitle, CommonTitle.MarketWatch_MarketWatchTitle),
                        strAccId, true, false, null, null, false, false, false);
                }
                var ownerTWindow = MainWindow.Reference.dockSiteMain.ToolWindows.FirstOrDefault(toolWindow => toolWindow.Content == marketWatch);
                Commons.SetPintitle(ownerTWindow, strAccId);
                Core.SubscribeMarketWatchScrips(marketWatch, values, true, false, false);
                marketWatch.LoadMarketWatchData(true);
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(ex.ToString());
            }
        }

        /// <summary>
        /// To Show Order Report in a Separate Window
        /// </summary>
        /// <param name="eReportName"></param>
        /// <param name="dtValue"></param>
        private void OpenOrderReportWindow(ReportsName eReportName, DataRow dtValue) {
            try {
                // At most five order report windows may be open. A sixth request shows the
                // release-a-window notice instead.
                var listToolwindow = MainWindow.Reference.dockSiteMain.ToolWindows.Where(OrderReportCheckWord);
                if(listToolwindow != null) {
                    // Count() re-runs the filter over the current tool windows, so windows closed
                    // since the last call are not counted.
                    if(listToolwindow.Count() < 5) {
                        // The window title is the new-order prefix plus the row's Symbol column,
                        // so the row must contain that column.
                        string strWndTitle = CommonTitle.DataTradeTigerMainWindow_NewOrder + dtValue[CommonTitle.ReportColumn_Symbol].ToString();
                        OpenOrderReportInSeparateWindow(MainWindow.Reference, strWndTitle, eReportName, dtValue);
                        // Returning here skips the limit notice below. That notice is reached only
                        // when five or more windows are already open.
                        return;
                    }
                }
                var result = CustomMessageBox.CustomMessageBox.Show(
                    ResourceStrings.StrNotificationResources_PlsCl_TraderTiger, ResourceStrings.ReleaseAnyWindow_TraderTiger,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.OpenOrderReport, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// To Show Cash and FNO Order Reports
        /// </summary>
        /// <param name="eReportName"></param>
        /// <param name="dtValue"></param>
        /// <param name="blnIsGroup"></param>
        private void OpenCashFNOOrderReportWindow(ReportsName eReportName, DataRow dtValue, bool blnIsGroup) {
            try {
                // Cash and F&O reports are counted separately, each with its own limit of five.
                // Report names outside these five values do nothing.
                if(eReportName == ReportsName.AllCashOrderList || eReportName == ReportsName.CashOrderHistory || eReportName == ReportsName.AllCashOrderHistory) {
                    IEnumerable<ToolWindow> listToolwindow = MainWindow.Reference.dockSiteMain.ToolWindows.Where(CashReportCheckWord);
                    if(listToolwindow != null) {
                        if(listToolwindow.Count() < 5) {
                            string strWndTitle = CommonTitle.CashReport_CashOrderList + dtValue[CommonTitle.ReportColumn_Symbol].ToString();
                            OpenCashOrderReportInSeparateWindow(MainWindow.Reference, strWndTitle, eReportName, dtValue);
                            return;
                        }
                    }
                    var result = CustomMessageBox.CustomMessageBox.Show(ResourceStrings.StrNotificationResources_PlsCl_TraderTiger, ResourceStrings.ReleaseAnyWindow_TraderTiger,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
                else if(eReportName == ReportsName.FNOOrderHistory || eReportName == ReportsName.AllFNOOrderHistory) {
                    IEnumerable<ToolWindow> listToolwindow = MainWindow.Reference.dockSiteMain.ToolWindows.Where(FNOReportCheckWord);
                    if(listToolwindow != null) {
                        if(listToolwindow.Count() < 5) {
                            string strWndTitle = CommonTitle.FNOReport_FNOOrderList + dtValue[CommonTitle.ReportColumn_Symbol].ToString();
                            OpenFNOOrderReportInSeparateWindow(MainWindow.Reference, strWndTitle, eReportName, dtValue);
                            return;
                        }
                    }
                    var result = CustomMessageBox.CustomMessageBox.Show(ResourceStrings.StrNotificationResources_PlsCl_TraderTiger, ResourceStrings.ReleaseAnyWindow_TraderTiger,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.OpenOrderReport, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// To Show Pledge/Unpledge Order Reports
        /// </summary>
        /// <param name="eReportName"></param>
        /// <param name="dtvalue"></param>
        private void OpenPledgeUnpledgeReportWindow(ReportsName eReportName, DataRow dtvalue) {
            // Pledge/unpledge windows have their own count of at most five, matched by
            // CashReportPledgeUnpledgeCheckWord.
            try {
                var listToolwindow = MainWindow.Reference.dockSiteMain.ToolWindows.Where(CashReportPledgeUnpledgeCheckWord);
                if(listToolwindow != null) {
                    if(listToolwindow.Count() < 5) {
                        // The title uses the pledge/unpledge prefix plus the Symbol column of the
                        // row.
                        string strWndTitle = CommonTitle.CashReport_PledgeUnpledgeList + dtvalue[CommonTitle.ReportColumn_Symbol].ToString();
                        OpenFNOOrderReportInSeparateWindow(MainWindow.Reference, strWndTitle, eReportName, dtvalue);
                        return;
                    }
                }
                var result = CustomMessageBox.CustomMessageBox.Show(
                ResourceStrings.StrNotificationResources_PlsCl_TraderTiger, ResourceStrings.ReleaseAnyWindow_TraderTiger,
                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.OpenPledgeUnpledgeReport, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// To Show QuickMultiLeg
        /// </summary>
        /// <param name="selectedItem"></param>
        private void ShowQuickMultiLeg(MarketWatchItem selectedItem) {
            ShowModuleWindow(selectedItem.Exchange, selectedItem.ScripCode, false, null, Constants.TTModules.QuickMultiLeg);
        }

        /// <summary>
        /// To Update Margin Details
        /// </summary>
        /// <param name="eReportName"></param>
        /// <param name="strAccId"></param>
        private void UpdateMarginDetails(ReportsName eReportName, string strAccId) {
            try {
                // Only POSITIONS and FUNDS trigger an update. Other report names are ignored.
                if(eReportName == ReportsName.POSITIONS) {
                    ReportServiceRepository.Instance.PositionCashFNOSpan(MainWindow.Reference, strAccId, false);
                }
                else if(eReportName == ReportsName.FUNDS) {
                    ReportServiceRepository.Instance.UpdateFundslimitMargin(MainWindow.Reference, strAccId, false);
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.UpdateMarginDetails, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// To Refresh Report on Pin/Unpin Mode
        /// </summary>
        /// <param name="eReportName"></param>
        private void RefreshReportsOnPinMode(ReportsName eReportName) {
            // Refreshes only auto-hidden cash and F&O report windows, and only for TailSell users
            // with advance orders enabled. The window showing eReportName itself is skipped.
            try {
                if(Constants.IsNewReport == true) {
                    // ToList takes a snapshot, so a refresh that adds or removes tool windows does
                    // not break the enumeration.
                    foreach(ToolWindow item in MainWindow.Reference.dockSiteMain.ToolWindows.ToList()) {
                        // Each window has its own try/catch, so one failing report does not stop
                        // the refresh of the others.
                        try {
                            if(item.Name.StartsWith(CommonTitle.DataMainWindow_CashReport) || item.Name == CommonTitle.CashReport) {
                                if(item.IsAutoHidden) {
                                    CashReportWindow unitOfCashReport = item.Content as CashReportWindow;
                                    // The as-cast yields null for non-cash content, and such
                                    // windows are left alone.
                                    if(unitOfCashReport != null && ConfigMaster.Instance.User == Constants.User.TailSell && eReportName != unitOfCashReport.ReportName) {
                                        if(WindowsSwitcher.ToolWnd != null && Global.UserSettings.Reference.IsAdvanceOrderEnabled) {
                                            unitOfCashReport.RefereshReport(true);
                                        }
                                    }
                                    // An auto-hidden cash window is finished here, so it is never
                                    // also checked as an F&O window. Visible cash windows fall
                                    // through to the F&O check.
                                    continue;
                                }
                            }
                            // F&O windows are refreshed only when the new F&O report flag is also
                            // set.
                            if(Constants.IsNewFOReport == true) {
                                if(item.Name.StartsWith(CommonTitle.FNOReport_HeaderMain) || item.Name == CommonTitle.FNOReport) {
                                    if(item.IsAutoHidden) {
                                        FNOReportWindow figure = item.Content as FNOReportWindow;
                                        if(figure != null) {
                                            if(ConfigMaster.Instance.User == Constants.User.TailSell) {
                                                if(figure.ReportName != eReportName) {
                                                    if(WindowsSwitcher.ToolWnd != null) {
                                                        if(Global.UserSettings.Reference.IsAdvanceOrderEnabled) {
                                                            figure.RefereshReport();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch(Exception ex) {
                            GeneralEvents.Reference.LogError(string.Concat(LogMessages.RefreshReportItem, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
                        }
                    }
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.RefreshReportOnPin, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// To Refresh the Tool Windows on Pin
        /// </summary>
        /// <param name="eReportName"></param>
        private void RefreshToolWindowsOnPin(ReportsName eReportName) {
            // Finds the frame window that hosts the cash order list. With separate report windows
            // it is the dedicated cash order tool window. Otherwise it is the all-cash window, but
            // only while that window shows CashOrderList.
            try {
                Window hwndWndFrame = null;
                if(Global.UserSettings.Reference.ShowSeparateReportsWnd) {
                    if(eReportName == ReportsName.CashOrderList) {
                        if(MainWindow.Reference.ToolWndCashOrderReport != null) {
                            hwndWndFrame = Window.GetWindow(MainWindow.Reference.ToolWndCashOrderReport);
                        }
                    }
                }
                else {
                    if(MainWindow.Reference.ToolWndAllCashReport != null) {
                        Pelralix.TradeTiger.OrderReport.CashReportWindow uCashReport = MainWindow.Reference.ToolWndAllCashReport.Content as CashReportWindow;
                        if(uCashReport != null) {
                            if(uCashReport.ReportName == ReportsName.CashOrderList) {
                                hwndWndFrame = Window.GetWindow(MainWindow.Reference.ToolWndAllCashReport);
                            }
                        }
                    }
                }
                if(hwndWndFrame != null) {
                    // Widening by one and narrowing back leaves the width unchanged but pushes the
                    // frame through a resize, so its content is laid out again.
                    hwndWndFrame.Width = hwndWndFrame.Width + 1.0;
                    hwndWndFrame.Width = hwndWndFrame.Width - 1.0;
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.RefreshToolWindowOnPin, ex.Message, FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// To Show Downloads
        /// </summary>
        /// <param name="eReportOption"></param>
        /// <param name="strAccId"></param>
        /// <param name="ptRepFrom"></param>
        private void ShowLimitStatementDownload(ReportOptions eReportOption, string strAccId, Constants.RptLmtStatememtFrom ptRepFrom) {
            // Only LimitStatementProduct is handled here, and only for the buy or sell source. Any
            // other combination does nothing.
            if(eReportOption == ReportOptions.LimitStatementProduct) {
                switch(ptRepFrom) {
                    case Constants.RptLmtStatememtFrom.ExchillaBuy:
                        ReportServiceRepository.Instance.BuyLimitStatementExchilla(MainWindow.Reference, strAccId, false);
                        break;
                    case Constants.RptLmtStatememtFrom.ExchillaSell:
                        ReportServiceRepository.Instance.SellLimitStatementExchilla(MainWindow.Reference, strAccId, false);
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the statement download for the chosen option. LimitStatementProduct and
        /// LimitStatement share one download, and other options do nothing.
        /// </summary>
        private void ShowReportDownload(ReportOptions eReportOption, string strAccId) {
            switch(eReportOption) {
                case ReportOptions.TradeStats:
                    ReportServiceRepository.Instance.TradeStatement(MainWindow.Reference, strAccId, false);
                    break;

                case ReportOptions.LimitStatementProduct:
                case ReportOptions.LimitStatement:
                    ReportServiceRepository.Instance.LimitStatementProduct(MainWindow.Reference, strAccId, false);
                    break;

                case ReportOptions.ExchillaStats:
                    ReportServiceRepository.Instance.TradeStatementExchilla(MainWindow.Reference, strAccId, false);
                    break;

                case ReportOptions.AutoSqOff:
                    ReportServiceRepository.Instance.AutoSquareOff(MainWindow.Reference, strAccId, false);
                    break;
            }
        }

        /// <summary>
        /// To Open Site
        /// </summary>
        /// <param name="hyptext"></param>
        /// <param name="enBrowser"></param>
        /// <param name="sWeb"></param>
        private void OpenSite(string hyptext, Constants.BrowserOption enBrowser, string sWeb) {
            try {
                // While the terminal is locked, the site opens only after the unlock prompt has
                // set IsUnlockSucces.
                if(Constants.IsTerminalLocked == false) {
                    // string.Concat with one argument returns the same text, or an empty string
                    // when sWeb is null.
                    BrowserControl.OpenSite(MainWindow.Reference, string.Concat(sWeb), CommonTitle.LoginResponseItemMemberName_Tools, WebLinks.OpenSecure);
                }
                else {
                    RefocusOnTraderTigerWindow(CommonTitle.UIScreen_Please_Unlock__);
                    if(MainWindow.Reference.IsUnlockSucces) {
                        BrowserControl.OpenSite(MainWindow.Reference, string.Concat(sWeb), CommonTitle.LoginResponseItemMemberName_Tools, WebLinks.OpenSecure);
                        // The flag is cleared after use, so the next open while locked asks for
                        // unlock again.
                        MainWindow.Reference.IsUnlockSucces = false;
                    }
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// Sets the live-mode title of a pinned cash report. Null or visible (not auto-hidden)
        /// windows are left unchanged.
        /// </summary>
        public void CashLiveMode(string reportName, ToolWindow toolWnd, AdminUserInfo admin = null) {
            try {
                if(toolWnd == null) {
                    return;
                }

                if(toolWnd.IsAutoHidden == false) {
                    return;
                }

                // Customers get the dynamic suffix only when dynamic reports are allowed and
                // DynamicRep is on. Otherwise they get the static suffix.
                if(GetUserType() == Constants.UserType.Customer) {
                    if(IsDynamicReportAllowed()) {
                        if(Global.UserSettings.Reference.DynamicRep) {
                            Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_04);
                        }
                        else {
                            Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_05);
                        }
                    }
                    else {
                        Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_05);
                    }
                }
                else if(GetUserType() == Constants.UserType.Sdealer) {
                    Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_06,
                        GetLoginId(), Constants.UnderScore, GetClientCode(), Constants.UnderScore, GetAdmin(), ConstantStrings.NewLineLf,
                        GetAD(), ConstantStrings.NewLineLf, GetDwnCode()));
                }
                else {
                    string strModule = string.Empty;
                    // A null IsDynCashRptEnablePB counts as false. Title part _09 needs that flag
                    // true and advance orders disabled.
                    if(Global.UserSettings.Reference.IsDynCashRptEnablePB.HasValue && Global.UserSettings.Reference.IsDynCashRptEnablePB.Value
                        && Global.UserSettings.Reference.IsAdvanceOrderEnabled == false) {
                        strModule = CommonTitle.DataCashReportTitle_09;
                    }
                    else {
                        strModule = CommonTitle.DataCashReportTitle_10;
                    }

                    // The admin setting with advance orders shows the admin's e-mail, or nothing
                    // when admin is null.
                    if(GetSettingtypeAdmin() == true && Global.UserSettings.Reference.IsAdvanceOrderEnabled) {
                        Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_07, strModule,
                            (admin == null ? "" : admin.CKitEmail)));
                    }
                    else {
                        Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_07, strModule,
                                GetLoginId(), Constants.UnderScore, GetClientCode(), Constants.UnderScore, GetAdmin(), ConstantStrings.NewLineLf,
                                GetAD(), ConstantStrings.NewLineLf, GetDwnCode()));
                    }
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.CashReportTitle, ex.ToString(), FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// This is the simulation counterpart of CashLiveMode, with the same early returns and
        /// branches but simulation suffixes.
        /// </summary>
        public void CashSimulationMode(string reportName, ToolWindow toolWnd) {
            try {
                if(toolWnd == null) {
                    return;
                }

                if(toolWnd.IsAutoHidden == false) {
                    return;
                }

                if(GetUserType() == Constants.UserType.Customer) {
                    if(IsDynamicReportAllowed()) {
                        if(Global.UserSettings.Reference.DynamicRep) {
                            Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_11);
                        }
                        else {
                            Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_12);
                        }
                    }
                    else {
                        Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_12);
                    }
                }
                else if(GetUserType() == Constants.UserType.Sdealer) {
                    Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_08,
                        GetLoginId(), Constants.UnderScore, GetClientCode(), Constants.UnderScore, GetAdmin(), ConstantStrings.NewLineLf,
                        GetAD(), ConstantStrings.NewLineLf, GetDwnCode()));
                }
                else {
                    string strModule = string.Empty;
                    if(Global.UserSettings.Reference.IsDynCashRptEnablePB.HasValue && Global.UserSettings.Reference.IsDynCashRptEnablePB.Value
                        && Global.UserSettings.Reference.IsAdvanceOrderEnabled == false) {
                        strModule = CommonTitle.DataCashReportTitle_09;
                    }
                    else {
                        strModule = CommonTitle.DataCashReportTitle_10;
                    }

                    if(GetSettingtypeAdmin() == true && Global.UserSettings.Reference.IsAdvanceOrderEnabled) {
                        Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_07, strModule, CommonTitle.DataCashReportTitle_14));
                    }
                    else {
                        Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_07, strModule, CommonTitle.DataCashReportTitle_15,
                            GetLoginId(), Constants.UnderScore, GetClientCode(), Constants.UnderScore, GetAdmin(), ConstantStrings.NewLineLf,
                            GetAD(), ConstantStrings.NewLineLf, GetDwnCode()));
                    }
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.CashReportTitle, ex.ToString(), FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }

        /// <summary>
        /// This overload does not check for null or auto-hide. In the admin branch, admin must be
        /// non-null, because its e-mail is read directly.
        /// </summary>
        public void CashSimulationMode(string reportName, ToolWindow toolWnd, AdminUserInfo admin) {
            try {
                if(GetSettingtypeAdmin() == true && Global.UserSettings.Reference.IsAdvanceOrderEnabled) {
                    Commons.SetPintitle(toolWnd, CommonTitle.DataCashReportTitle_02 + reportName + CommonTitle.DataCashReportTitle_08 + admin.CKitEmail);
                }
                else {
                    Commons.SetPintitle(toolWnd, string.Concat(CommonTitle.DataCashReportTitle_02, reportName, CommonTitle.DataCashReportTitle_08,
                    GetLoginId(), Constants.UnderScore, GetClientCode(), Constants.UnderScore, GetAdmin(), ConstantStrings.NewLineLf,
                    GetAD(), ConstantStrings.NewLineLf, GetDwnCode()));
                }
            }
            catch(Exception ex) {
                GeneralEvents.Reference.LogError(string.Concat(LogMessages.CashSimulationTitle, ex.ToString(), FeedStructures.Constants.LogSeparator, ex.StackTrace));
            }
        }
    }
}
