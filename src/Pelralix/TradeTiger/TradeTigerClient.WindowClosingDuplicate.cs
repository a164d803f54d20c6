/*
 * Reacts to docked windows closing, loading or changing state. Depending on the context, it
 * unhooks windows from RequestManager, clears the fields that held their controls, and resets open
 * flags kept in Constants. Report handling branches on
 * Constants.oClientReportSettings.ShowSeparateReportsWnd. When it is true, the separate cash,
 * derivatives, order and net position report windows are used. Otherwise the combined
 * AllCashRptWindow and AllDerivativesRptWindow are used, and a report is touched only while its
 * ToolWindow in RmsClient.ToolWindows exists and is visible. Several handlers catch any exception
 * and log it through Logger.Logger.Instance, so a failure while closing does not propagate out of
 * the handler.
 */
using System;
using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient 
    {
        /// <summary>
        /// Switches the visible cash report control to dealer mode. In separate-windows mode this
        /// is CashOrderRptWindow; otherwise it is the combined AllCashRptWindow. The control field,
        /// its ToolWindow and the ToolWindow's IsVisible are checked in that order, so IsVisible is
        /// read only after the null test, and nothing happens if any check fails.
        /// </summary>
        private void ShowManagerReport()
        {
            if (Constants.oClientReportSettings.ShowSeparateReportsWnd)
            {
                if (CashOrderRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndCashOrderReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndCashOrderReport.IsVisible)
                        {
                            ManagerAccess.SetDealerMode(CashOrderRptWindow);
                        }
                    }
                }
            }
            else
            {
                if (AllCashRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndAllCashReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllCashReport.IsVisible)
                        {
                            ManagerAccess.SetDealerMode(AllCashRptWindow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The window is disconnected before the field is cleared, because once it is null there is
        /// no reference left to hand to RequestManager.
        /// </summary>
        private void Window_Closing()
        {
            RequestManager.DisconnectWindow(ActiveOrderWindow);
            ActiveOrderWindow = null;
        }

        /// <summary>
        /// Disconnects each child window of oNormalOrderWindow that is not null; oNormalOrderWindow
        /// itself is read without a check, so it must already be set when this runs.
        /// </summary>
        private void Order_Closed()
        {
            if( oNormalOrderWindow.oMFOrderConfirmationWindow != null)
                RequestManager.DisconnectWindow(oNormalOrderWindow.oMFOrderConfirmationWindow);
            if(oNormalOrderWindow.oCustomerProfileWindow != null)
                RequestManager.DisconnectWindow(oNormalOrderWindow.oCustomerProfileWindow);
        }

        /// <summary>
        /// Closes the client list only if ClientList reports it open, but clears the field in every
        /// case.
        /// </summary>
        private void CloseOrderBook()
        {
            if (ClientList.IsWindowOpen(oClientList))
                ClientList.Close(oClientList);
            oClientList = null;
        }

        /// <summary>
        /// Any exception from CloseStrategyBoard is logged with the current method name and
        /// swallowed, so the stock board can still finish closing.
        /// </summary>
        private void OnStockBoardClosing()
        {
            try
            {
                CloseStrategyBoard();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(Constants.GetCurrentMethod() + ex?.ToString());
            }
        }

        /// <summary>
        /// Closing the add-scrip control goes through AddScripControl.Close with the held window; a
        /// failure is logged and swallowed in the same way as the stock board handler.
        /// </summary>
        private void OnAddScripsClosing()
        {
            try
            {
                AddScrip.AddScripControl.Close(AddScripWindow);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(Constants.GetCurrentMethod() + ex?.ToString());
            }
        }

        private void Window_Closed()
        {
            HandleWindowClosed();
        }

        /// <summary>
        /// The advance market summary is added to the dock site only while AdvanceMarketDetatils is
        /// null.
        /// </summary>
        private void MarketSummary_Loaded()
        {
            if (AdvanceMarketDetatils == null)
            {
                AddAdvanceMarketSummaryToDockSite();
            }
        }

        /// <summary>
        /// Acts only in separate-windows mode, closing the cash net position window through
        /// DockSite when its ToolWindow is visible; in combined mode the method does nothing.
        /// Errors are logged under the literal method name rather than Constants.GetCurrentMethod.
        /// </summary>
        private void CashReport_Closed()
        {
            try
            {
                if (Constants.oClientReportSettings.ShowSeparateReportsWnd)
                {
                    if (CashNetPosRptWindow != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndCashNetPosReport.IsVisible)
                        {
                            DockSite.CloseWindow(CashNetPosRptWindow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("CashReport_Closed" + ex.ToString());
            }
        }


        /// <summary>
        /// Puts the cash report back into report mode, the counterpart of the dealer mode set by
        /// ShowManagerReport. In combined mode AllCashRptWindow is reset only when its selected
        /// report is CashNetPosition. In separate mode CashOrderRptWindow is reset whenever its
        /// ToolWindow is visible, with no report-name check.
        /// </summary>
        private void FOReport_Closed()
        {
            if (!Constants.oClientReportSettings.ShowSeparateReportsWnd)
            {
                if (AllCashRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndAllCashReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllCashReport.IsVisible)
                        {
                            if (AllCashRptWindow.CurrentSelectedReportName == ReportsName.CashNetPosition)
                            {
                                AllCashRptWindow.SetReportMode();
                            }
                        }
                    }
                }
            }
            else
            {
                if (CashOrderRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndCashOrderReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndCashOrderReport.IsVisible)
                        {
                            CashOrderRptWindow.SetReportMode();
                        }
                    }
                }
            }
        }

        void FundTransferBrowser_Closed()
        {
            try
            {
                // The FAuth singleton is fetched on every close and kept in oFAuthSubscreptionPin;
                // the market feed is resumed for ClientId only when IsFAuthRequest is exactly
                // true.
                oFAuthSubscreptionPin = Login.FAuthSubscreptionPin.GetInstance();
                if (oFAuthSubscreptionPin.IsFAuthRequest == true)
                {
                    RequestSender.MarketFeedEngine(RmsClient.ToolWindows, Constants.FeedRequest.MarketResumeFeed, ClientId);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("FundTransferBrowser_Closed" + ex?.ToString());
            }
        }


        /// <summary>
        /// Derivatives version of FOReport_Closed. In combined mode it resets
        /// AllDerivativesRptWindow only when its selected report is DerivativesNetPosition. In
        /// separate mode it resets FOOrderRptWindow whenever the derivatives order ToolWindow is
        /// visible.
        /// </summary>
        private void FunReport_Closed()
        {
            if (!Constants.oClientReportSettings.ShowSeparateReportsWnd)
            {
                if (AllDerivativesRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndAllDerivativesReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllDerivativesReport.IsVisible)
                        {
                            if (AllDerivativesRptWindow.CurrentSelectedReportName == ReportsName.DerivativesNetPosition)
                            {
                                AllDerivativesRptWindow.SetReportMode();
                            }
                        }
                    }
                }
            }
            else
            {
                if (FOOrderRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndDeriOrderReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndDeriOrderReport.IsVisible)
                        {
                            FOOrderRptWindow.SetReportMode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same checks and SetReportMode calls as FunReport_Closed, so a change to one
        /// should be mirrored here.
        /// </summary>
        private void FNR_Closed()
        {
            if (!Constants.oClientReportSettings.ShowSeparateReportsWnd)
            {
                if (AllDerivativesRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndAllDerivativesReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllDerivativesReport.IsVisible)
                        {
                            if (AllDerivativesRptWindow.CurrentSelectedReportName == ReportsName.DerivativesNetPosition)
                            {
                                AllDerivativesRptWindow.SetReportMode();
                            }
                        }
                    }
                }
            }
            else
            {
                if (FOOrderRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndDeriOrderReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndDeriOrderReport.IsVisible)
                        {
                            FOOrderRptWindow.SetReportMode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same checks and SetReportMode calls as FunReport_Closed and FNR_Closed.
        /// </summary>
        private void CFR_Closed()
        {
            if (!Constants.oClientReportSettings.ShowSeparateReportsWnd)
            {
                if (AllDerivativesRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndAllDerivativesReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllDerivativesReport.IsVisible)
                        {
                            if (AllDerivativesRptWindow.CurrentSelectedReportName == ReportsName.DerivativesNetPosition)
                            {
                                AllDerivativesRptWindow.SetReportMode();
                            }
                        }
                    }
                }
            }
            else
            {
                if (FOOrderRptWindow != null)
                {
                    if (RmsClient.ToolWindows.ToolWndDeriOrderReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndDeriOrderReport.IsVisible)
                        {
                            FOOrderRptWindow.SetReportMode();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-applies the context-menu enable state to every market watch grid held in
        /// MessageBoard.DicMarketWatchCollection.
        /// </summary>
        private void ShownDockingFrames()
        {
            try
            {
                // Iterating a ToList copy of the keys means the loop does not enumerate the
                // dictionary's live key collection. A key removed mid-loop would make the indexer
                // throw, and that exception is caught and logged below.
                foreach (string key in MessageBoard.DicMarketWatchCollection.Keys.ToList())
                {
                    EnableDisableMarketWatchDGContextMenu(MessageBoard.DicMarketWatchCollection[key]);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(Constants.GetCurrentMethod() + ex.StackTrace + "Error Message: " + ex.Message);
            }            
        }

        /// <summary>
        /// Recomputes the launch window size from this window, then calls SetDockingFramesState
        /// with the same two arguments as SetTradeConfirMationAndCalculatorWindow.
        /// </summary>
        private void Window_StateChanged()
        {
            SRMClientEngine.SetLaunchingWindowSize(this);
            RmsClient.ToolWindows.SetDockingFramesState(true, false);
        }

        /// <summary>
        /// Makes the same two calls, in the same order, as Window_StateChanged.
        /// </summary>
        private void SetTradeConfirMationAndCalculatorWindow()
        {
            SRMClientEngine.SetLaunchingWindowSize(this);
            RmsClient.ToolWindows.SetDockingFramesState(true, false);
        }

        /// <summary>
        /// Loads the locally stored stock view data at most once per successful load.
        /// Constants.IsStockViewDeltaDownloaded is set only when deserialization succeeds, so a
        /// failed load leaves it false and the next call tries again.
        /// </summary>
        private void DownloadStockViewDelta()
        {
            if (!Constants.IsStockViewDeltaDownloaded)
            {
                // The deserialize result is kept in Constants.IsStockViewDeserializeSuccessful, so
                // it can be read after this method returns.
                Constants.IsStockViewDeserializeSuccessful = StockViewSerializer.Deserialize(StockViewSerializer.DataFilePath);
                if (Constants.IsStockViewDeserializeSuccessful)
                {
                    Constants.IsStockViewDeltaDownloaded = true;
                    // The flag is set before the request is sent, so a second call made while the
                    // request is in progress will not deserialize or send again.
                    SendTradeRequest(true, Constants.TradeRequestTranCode.StockViewDelta, GetStockViewDeltaData(), 1, 1);
                }
            }
        }

        /// <summary>
        /// Refreshes visible report windows after clearing the current report filters. Combined
        /// mode refreshes the two all-reports windows and returns. Separate mode scans the dock
        /// site's tool windows in a cash pass, then a derivatives pass, then a final step that
        /// decides which held-back order and net position windows are refreshed.
        /// </summary>
        private void RefreshReportWindows()
        {
            try
            {
                // Filters are reset before any refresh, so every RefreshReportWindow call below
                // works with the cleared settings.
                OrderReportHelper.ResetReportFilters(Constants.CurrentReportSettings);
                if (!Constants.oClientReportSettings.ShowSeparateReportsWnd)
                {
                    if (RmsClient.ToolWindows.ToolWndAllCashReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllCashReport.IsVisible)
                        {
                            RefreshReportWindow(RmsClient.ToolWindows.ToolWndAllCashReport, AllCashRptWindow);
                        }
                    }
                    if (RmsClient.ToolWindows.ToolWndAllDerivativesReport != null)
                    {
                        if (RmsClient.ToolWindows.ToolWndAllDerivativesReport.IsVisible)
                        {
                            RefreshReportWindow(RmsClient.ToolWindows.ToolWndAllDerivativesReport, AllDerivativesRptWindow);
                        }
                    }
                    // In combined mode the method stops here and never scans the dock site's tool
                    // windows.
                    return;
                }

                ToolWindow cashOrderWindow = null;
                ToolWindow cashNetPosWindow = null;
                ToolWindow deriOrderWindow = null;
                ToolWindow deriNetPosWindow = null;

                // Cash pass: a visible window whose name contains CashReport is refreshed
                // immediately, unless its name equals one of the two order or net position names.
                // In that case it is only held in a local variable for the final step.
                foreach (ToolWindow toolWindow in RmsClient.ToolWindows.dockSite.ToolWindows)
                {
                    if (toolWindow.Name.Contains("CashReport"))
                    {
                        if (toolWindow.IsVisible)
                        {
                            if (toolWindow.Name == "CashOrderReport")
                            {
                                cashOrderWindow = toolWindow;
                            }
                            else if (toolWindow.Name == "CashNetPosReport")
                            {
                                cashNetPosWindow = toolWindow;
                            }
                            else
                            {
                                // The as cast yields null when the content is not a
                                // CashReportWindow, and that null is passed on to
                                // RefreshReportWindow unchanged.
                                OrderReport.CashReportWindow reportWindow = toolWindow.Content as OrderReport.CashReportWindow;
                                RefreshReportWindow(toolWindow, reportWindow);
                            }
                        }
                    }
                }

                // Derivatives pass: the same filtering as the cash pass, using DeriReport names
                // and FNOReportWindow content.
                foreach (ToolWindow toolWindow in RmsClient.ToolWindows.dockSite.ToolWindows)
                {
                    if (toolWindow.Name.Contains("DeriReport"))
                    {
                        if (toolWindow.IsVisible)
                        {
                            if (toolWindow.Name == "DeriOrderReport")
                            {
                                deriOrderWindow = toolWindow;
                            }
                            else if (toolWindow.Name == "DeriNetPosReport")
                            {
                                deriNetPosWindow = toolWindow;
                            }
                            else
                            {
                                OrderReport.FNOReportWindow reportWindow = toolWindow.Content as OrderReport.FNOReportWindow;
                                RefreshReportWindow(toolWindow, reportWindow);
                            }
                        }
                    }
                }

                // Without a held cash order window, the cash net position window and the
                // derivatives order window are refreshed here. With one, only the cash order
                // window is refreshed, and the cash net position window is left alone.
                if (cashOrderWindow == null)
                {
                    if (cashNetPosWindow != null)
                    {
                        OrderReport.CashReportWindow reportWindow = cashNetPosWindow.Content as OrderReport.CashReportWindow;
                        RefreshReportWindow(cashNetPosWindow, reportWindow);
                    }
                    if (deriOrderWindow != null)
                    {
                        OrderReport.FNOReportWindow reportWindow = deriOrderWindow.Content as OrderReport.FNOReportWindow;
                        RefreshReportWindow(deriOrderWindow, reportWindow);
                        // Clearing deriOrderWindow stops the check below from refreshing it a
                        // second time. For example, if only the derivatives order window was held,
                        // it is refreshed here once, and the null test below then skips it.
                        deriOrderWindow = null;
                    }
                }
                else
                {
                    OrderReport.CashReportWindow reportWindow = cashOrderWindow.Content as OrderReport.CashReportWindow;
                    RefreshReportWindow(cashOrderWindow, reportWindow);
                }

                // A held derivatives net position window is refreshed in place of the derivatives
                // order window. The order window is refreshed here only if it was not already
                // handled and cleared above.
                if (deriNetPosWindow == null)
                {
                    if (deriOrderWindow != null)
                    {
                        OrderReport.FNOReportWindow reportWindow = deriOrderWindow.Content as OrderReport.FNOReportWindow;
                        RefreshReportWindow(deriOrderWindow, reportWindow);
                    }
                }
                else
                {
                    OrderReport.FNOReportWindow reportWindow = deriNetPosWindow.Content as OrderReport.FNOReportWindow;
                    RefreshReportWindow(deriNetPosWindow, reportWindow);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(Constants.GetCurrentMethod() + ex.StackTrace + "Error Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Activates the UserSettings tool window, then shows it, and always selects the General
        /// page, whichever page was last open.
        /// </summary>
        private void ShowUserSettingsWindow()
        {
            RmsClient.ToolWindows.ActivateWindow("UserSettings");
            bool isOpened = RmsClient.ToolWindows.ShowWindow("UserSettings", true);
            UserSettingsWindow.SelectSetting("General");
        }

        #region Research Calls

        private void OnTradeCalculatorClosing()
        {
            UCTradeCalculator = null;
        }

        /// <summary>
        /// The facade's selected types and stock are reset before the control reference is dropped,
        /// so the next relative strength view starts without the previous selection.
        /// </summary>
        private void OnRelativeStrengthClosing()
        {
            FacadeRelativeStrength.ResetSelectedTypes();
            FacadeRelativeStrength.ResetSelectedStock();
            UcRelativeStrength = null;
        }

        private void OnIgnitePositionDetailClosing()
        {
            UCIgnitePositionDetail = null;
        }          

        private void OnTodaysCallClosing()
        {
            UCTodaysCall = null;
        }

        private void OnIgniteClientSummaryClosing()
        {
            UCIgniteClientSummary = null;
        }

        private void OnTodayCallClosed()
        {
            UCTodaysCallStatement = null;
        }

        /// <summary>
        /// This handler and the research, commodity, strategy, performance and currency handlers
        /// below each clear an open flag in Constants together with the field holding their
        /// control.
        /// </summary>
        private void OnResearchCallEquityClosed()
        {
            Constants.IsResCallOpen = false;
            UCResearchWatch = null;
        }

        private void OnCommCallEquityClosed()
        {
            UCCommWat = null;
            Constants.IsCommCallOpen = false;
        }

        private void OnStratCallEquityClosed()
        {
            Constants.IsStratCallOpen = false;
            UCStrategyWat = null;
        }

        private void OnResearchCallEquityPerformanceClosed()
        {
            UCResearchPerform = null;
            Constants.IsPerformanceCallOpen = false;
        }

        /// <summary>
        /// Besides the open flag, this also clears IsTwdStockIdeaCreated, which no other handler
        /// here touches.
        /// </summary>
        private void OnStockIdeasClosed()
        {
            UCStockIdeas = null;
            Constants.IsStockIdeaOpen = false;
            Constants.IsTwdStockIdeaCreated = false;
        }

        private void OnResearchCallCurrFundamentalClosed()
        {
            Constants.IsCurrencyCallOpen = false;
            UCCurrFundWatch = null;
        }

        private void OnResearchCallCurrTechnicalClosed()
        {

            Constants.IsCurrencyTechCallOpen = false;
            UCCurrTechWatch = null;
        }



        #endregion

        private void OnStockViewBoardClosing()
        {
            UcStockViewDashBoard =null;
        }

        /// <summary>
        /// The company details window is closed through StockDetailsForm while the reference is
        /// still held, and only then is the field cleared.
        /// </summary>
        private void OnStockViewCompanyDetailsClosing()
        {
            StockDetailsForm.CloseCompanyDetailsWindow(UCStockViewCompanyDetails);
            UCStockViewCompanyDetails = null;
        }

        /// <summary>
        /// Any exception from UpdateOptionChainState is logged with the method name and swallowed,
        /// so callers never see it.
        /// </summary>
        private void EnableDisableOptionChain()
        {
            try
            {
                UpdateOptionChainState();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(Constants.GetCurrentMethod() + ex?.ToString());
            }
        }
    }
}
