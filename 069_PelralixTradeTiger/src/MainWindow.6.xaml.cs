using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TickQuery;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.StrategySetting;
using NSpring.Logging;
using System.ServiceModel;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {

        private void InvokePositionAnalysis(string toolName, RoutedEventArgs e, string exchange)
        {
            if (Constants.IsNewFOReport)
            {
                // Opens the derivative report and then toggles the separate F&O window or the
                // combined derivatives window, depending on the user setting.
                OpenDerivativeReports(exchange, false);
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                { ToolShowHide(TradeTigerClient.Reference.FOOrderRptWindow, toolName); }
                else { ToolShowHide(TradeTigerClient.Reference.AllDerivativesRptWindow, toolName); }
            }
            // The toggle button is updated only when called from a routed event. A null e skips
            // it.
            if (e != null) { SetToggleButtonUI(e, true); }
        }

        private void InvokeCallOption(string toolName, RoutedEventArgs e, string exchange)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDerivativeReports(exchange, false);
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                { ToolShowHide(TradeTigerClient.Reference.FOOrderRptWindow, toolName); }
                else { ToolShowHide(TradeTigerClient.Reference.AllDerivativesRptWindow, toolName); }
            }
            if (e != null) { SetToggleButtonUI(e, true); }
        }

        private void InvokeReports(string toolName, RoutedEventArgs e, string exchange)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDerivativeReports(exchange, false);
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                { ToolShowHide(TradeTigerClient.Reference.FOOrderRptWindow, toolName); }
                else { ToolShowHide(TradeTigerClient.Reference.AllDerivativesRptWindow, toolName); }
            }
            if (e != null) { SetToggleButtonUI(e, true); }
        }

        private void RDOrders_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDeriReports(ReportsName.AllOrders, StringResources.AllDerivativesExchangeName);
            }
        }

        private void RTurnOver_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewFOReport)
            {
                OpenTurnOverDetRpt(StringResources.AllDerivativesExchangeName, null, false);
            }
        }

        private void RUtiliseMargin_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDeriReports(ReportsName.UtilizeDetail, StringResources.AllDerivativesExchangeName);
            }
        }

        private void RExerciseAssign_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewFOReport)
            {
                // Exercise and assignment opens the call reports under the my derivatives name,
                // not the all derivatives exchange name.
                OpenCallReports(StringResources.MyDerivatives, null, false);
            }
        }

        private void RPositionAnalysis_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewFOReport)
            {
                OpenDeriReports(ReportsName.PositionAnalysis, StringResources.MyDerivatives);
            }
        }

        private void RCOrders_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewFOReport)
                {
                    OpenDeriReports(ReportsName.AllOrders, StringResources.NCDName);
                }
            }
            catch(Exception ex) { _log.Fatal(ex.ToString()); }

        }

        private void RCTurnOver_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewFOReport)
                {
                    OpenDeriReports(ReportsName.TurnOverDetail, StringResources.NCDName);
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void RCUtiliseMargin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewFOReport)
                {
                    OpenDeriReports(ReportsName.UtilizeDetail, StringResources.NCDName);
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void RCLimitStatement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsNewFOReport)
                {
                    OpenDeriReports(ReportsName.LimitStatement, StringResources.NCDName);
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void ToolsPriceAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // strTickString starts empty, so the tool receives an empty LTP when neither the
                // market watch branch nor the option chain branch sets a price.
                string strTickString = string.Empty;
                Tick tick;

                // The tool is seeded from the last focused market watch when it still exists.
                // Otherwise the active docked window is checked for an option chain.
                if (Hits.GetApplicationVM(Application.Current).DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    tick = Tick.GetLTP(Hits.GetApplicationVM(Application.Current).DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);

                    // If the focused market watch gives no tick, the price alert tool opens
                    // unseeded and the LTP assignment at the end is skipped.
                    if (tick == null)
                    {
                        Utility.Show(this, StringResources.priceAlert, null);
                        Utility.Activate(this, StringResources.priceAlert);
                        return;
                    }

                    // A negative strike price stops the handler before the price alert tool is
                    // opened or seeded.
                    if (Convert.ToDouble(tick.StrikePrice) < 0) return;

                    List<MarketWatchItem> priceAlert = new List<MarketWatchItem>();
                    MarketWatchItem oMWItem = new MarketWatchItem();
                    oMWItem.Symbol = tick.Symbol;
                    oMWItem.OptionType = tick.OptionType;
                    oMWItem.StrikePrice = tick.StrikePrice;
                    oMWItem.Instrument = tick.Instrument;
                    priceAlert.Add(oMWItem);
                    // A one-item list holding the focused scrip's symbol, option type, strike and
                    // instrument pre-fills the price alert tool.
                    Utility.SetScripList(Application.Current, StringResources.priceAlert, priceAlert);

                    float ltp = tick.GetLTPF();
                    strTickString = ltp.ToString();
                }
                else if (this.dockSiteMain.ActiveWindow != null)
                {
                    if (this.dockSiteMain.ActiveWindow.Title.Equals(StringResources.optionChain))
                    {
                        if (ApplicationViewModel().IsNewOptionChainLayout == true)
                        {
                            // When the option chain is integrated, the price alert opens against
                            // that control and returns at once, so no LTP is seeded here.
                            if (UCOptionChain.IsIntegratedInTT)
                            {
                                PriceAlertWindow.Show(TradeTigerClient.Reference.UCOptionChainCntrl, StringResources.priceAlert);
                                return;
                            }

                            CallsNPuts UCCallsNPuts = TradeTigerClient.Reference.UcOptionSheet.GetCallsNPuts();

                            if (UCCallsNPuts != null)
                            {
                                string strCallPut = Convert.ToString(TradeTigerClient.Reference.UcOptionSheet.SelectedCallPut);

                                // The call/put selection is mapped from the call label to CE
                                // before the symbol lookup.
                                if (strCallPut.Equals(Constants.call))
                                {
                                    strCallPut = Constants.CE;
                                }
                                
                                string Symbol = GeneralFunctions.ReturnSymbol(strCallPut);
                                string strStrikePrice = UCCallsNPuts.GetStrikePrice().ToString();
                                ScripMaster oScrip = ScripMaster.GetScripMasterFromUTID(Symbol, strStrikePrice) as ScripMaster;

                                // If no scrip is found for PE, the lookup is retried once with the
                                // put label at the same strike.
                                if (strCallPut.Equals(Constants.PE) && oScrip == null)
                                {
                                    strCallPut = Constants.put;
                                    Symbol = GeneralFunctions.ReturnSymbol(strCallPut);
                                    oScrip = ScripMaster.GetScripMasterFromUTID(Symbol, strStrikePrice) as ScripMaster;
                                }

                                // If neither lookup finds a scrip, no scrip list is set, but the
                                // LTP from the calls and puts control is still seeded below.
                                if (oScrip != null)
                                {
                                    string strInstrument = GeneralFunctions.ReturnInstrument(oScrip);
                                    List<MarketWatchItem> lstMIWItem = new List<MarketWatchItem>();
                                    MarketWatchItem oMWItem = new MarketWatchItem();
                                    oMWItem.Symbol = Symbol;
                                    oMWItem.OptionType = strCallPut;
                                    oMWItem.StrikePrice = strStrikePrice;
                                    oMWItem.Instrument = strInstrument;
                                    lstMIWItem.Add(oMWItem);
                                    Utility.SetScripList(Application.Current, StringResources.priceAlert, lstMIWItem);
                                }

                                float ltp = UCCallsNPuts.GetLTP();
                                strTickString = ltp.ToString();
                            }
                        }
                    }
                }

                // Every path that reaches here opens and activates the tool. When no scrip was
                // found, strTickString stays empty and the LTP is set to an empty string.
                Utility.Show(this, StringResources.priceAlert, null);
                Utility.Activate(this, StringResources.priceAlert);

                // The LTP is assigned after Show and Activate, so it reaches the tool's view model
                // once the tool is open.
                PriceAlertWindow.ApplicationViewModel(Application.Current).LTP = strTickString;

            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }

        }

        private void ToolsTickQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TickQuery.TickQuery.OpenTickQuery(this, sender, e);

            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void SShortCuts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Utility.ResetLayoutFromMemory(this, StringResources.userSettings);
                bool tradeResult = Utility.Activate(this, StringResources.userSettings);
                bool tradeRes = TradeTigerClient.Reference.UserSettingsWindow.tiShortcuts.Focus();
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void SCheckUpdates_Click(object sender, RoutedEventArgs e)
        {
            // The update check runs first, and the tool is then activated by its title.
            UpdateManager.Check(this, StringResources.checkUpdates);
            bool tradeResult = Utility.Activate(this, StringResources.checkUpdates);
        }
        private void SMarketStatus_Click(object sender, RoutedEventArgs e)
        {
            //Reset MarketStatus
            Constants.NXMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.MXMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            // Every exchange's message board status is set back to the default before the refresh,
            // so the refresh shows the reset values.
            Constants.RMMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.NCMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.BCMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.NFMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.BFMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.RNMkStatusOnMsgBoard = StringResources.MkDefaultStatus;

            // The refresh must come after all the assignments, or the board would show stale
            // statuses.
            Notify.RefreshMarketStatus(Application.Current);
        }

        public void AdminReport_Click(object sender, RoutedEventArgs e)
        {
            OpenAdminReport();
        }

        /// <summary>
        /// Opens the Admin Report
        /// </summary>
        private void OpenAdminReport()
        {
            try
            {
                if (!Constants.IsTerminalLocked) //when Terminal is unlocked
                {
                    // The grid visibility check runs only when the admin report window already
                    // exists, so the first open skips it.
                    if (TradeTigerClient.Reference.AdminReportWindow != null) { PelralixWindow.CheckReportGridVisibility(TradeTigerClient.Reference.AdminReportWindow); }

                    Utility.Show(this, StringResources.adminReport);
                    bool tradeResult = Utility.Activate(this, StringResources.adminReport);
                }
                else
                {
                    // While locked, the admin report is only activated after a successful unlock.
                    // The Show call from the unlocked path is not made here.
                    Utility.Unlock(Application.Current, StringResources.unlockReportsMsg);
                    if (IsUnlockSucces)
                    {
                        if (TradeTigerClient.Reference.AdminReportWindow != null)
                        { PelralixWindow.CheckReportGridVisibility(TradeTigerClient.Reference.AdminReportWindow); }
                        bool tradeResult = Utility.Activate(this, StringResources.adminReport);
                        // The unlock flag is cleared after use, so a later locked request has to
                        // unlock again.
                        IsUnlockSucces = false;
                    }
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void SScripMaster_Click(object sender, RoutedEventArgs e)
        {
            OpenScripMaster();
        }

        /// <summary>
        /// Opens the scrip master download as a manual download
        /// </summary>
        private void OpenScripMaster()
        {
            try
            {
                TradeTigerClient.Reference.IsManulScripMaster = true;
                Constants.isScripMasterManuallyDownloaded = true;
                ScripMaster.Show(this);
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void ToolsEquity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cash order window needs at least one market watch holding an NC or BC scrip.
                // Otherwise an error box explains which condition failed.
                if (Hits.GetMarketWatchCount(Hits.GetApplicationVM(Application.Current).DicMarketWatchCollection) > 0)
                {
                    // A scrip in either the NC or BC exchange is enough to open the cash order
                    // frame.
                    if (Hits.GetCount(Hits.GetApplicationVM(Application.Current).NCExchange.ScripInMarketWatch) > 0 ||
                        Hits.GetCount(Hits.GetApplicationVM(Application.Current).BCExchange.ScripInMarketWatch) > 0)
                    {
                        //To activate Order frame on equity to derivative
                        OrderWindowMain(Constants.Segement.Cash);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult _result = CustomMessageBox.CustomMessageBox.Show(StringResources.noCMScripMsg, Constants.productName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult _result = CustomMessageBox.CustomMessageBox.Show(StringResources.CMMarketWatch, Constants.productName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        /// <summary>
        /// Opens the requested cash report
        /// </summary>
        private void OpenCashReportsInternal(ReportsName cashName, bool ToggleButtonUpdate, string CustomerID = null)
        {
            try
            {
                // With separate report windows, each cash report gets its own tool window.
                // Otherwise all of them share the combined cash report window.
                if (ApplicationViewModel().ShowSeparateReportsWnd)
                {
                    switch (cashName)
                    {
                        case ReportsName.CashOrders:
                            Notify.Show(this, StringResources.cashOrders, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, cashName, ToolWndCashOrderReport);
                            // For CashOrders, the report window is shown only when a toggle update
                            // is requested and the user is not an admin. Other cases ignore
                            // ToggleButtonUpdate.
                            if (ToggleButtonUpdate && GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashOrderRptWindow, null);
                            }
                            break;

                        case ReportsName.CashNetPositions:
                            Notify.Show(this, StringResources.cashNetPos, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashNetPositions, ToolWndCashNetPosReport);

                            // Admin users get the tool registered but the report window is not
                            // shown.
                            if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashNetPosRptWindow, CustomerID);
                            }

                            break;

                        case ReportsName.DPSR_ShareTrf_Report:
                            Notify.Show(this, StringResources.DPSR, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.DPSR_ShareTrf_Report, ToolWndCashDPSRReport);

                            if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashDPSRRptWindow, CustomerID);
                            }

                            break;
                        case ReportsName.CashLimitStatement:
                            Notify.Show(this, StringResources.limitMsg, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashLimitStatement, ToolWndLimitSmtReport);
                            if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                            {
                                PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashLimitstmtRptWindow, CustomerID);
                            }
                            break;

                        case ReportsName.CashObligationReport:
                            Notify.Show(this, StringResources.cashObligation, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashObligationReport, ToolWndCashObligationReport);
                            // The obligation, DP, EMF, SR, intraday and unsettled reports are
                            // shown for every user type, including admins.
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashCaObligationRptWindow, null);
                            break;
                        case ReportsName.CashShareObligationReport:
                            Notify.Show(this, StringResources.cashShareObligation, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.CashShareObligationReport, ToolWndShareObligationReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashShareObligationRptWindow, null);
                            break;
                        case ReportsName.DP_InOut_Report:
                            Notify.Show(this, StringResources.cashDPInOut, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.DP_InOut_Report, ToolWndDPDetailsRepoert);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashDPDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.EMF_Settle_Report:
                            Notify.Show(this, StringResources.cashEMFSettle, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.EMF_Settle_Report, ToolWndEMFDetailsReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashEMFDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.EMFToDP_Report:
                            Notify.Show(this, StringResources.cashEMFToDPDetails, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.EMFToDP_Report, ToolWndEMFToDPDetailsReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashEMFToDPDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.SR_Details_Report:
                            Notify.Show(this, StringResources.cashSRDetails, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.SR_Details_Report, ToolWndSRDetailsReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashSRDetailsRptWindow, CustomerID);
                            break;
                        case ReportsName.IntradayLmt:
                            Notify.Show(this, StringResources.cashIntradayLimits, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.IntradayLmt, ToolWndIntradayLmtReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashIntradayLmtRptWindow, CustomerID);
                            break;
                        case ReportsName.UnsettledPos:
                            Notify.Show(this, StringResources.cashUnsettled, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, ReportsName.UnsettledPos, ToolWndUnsettledPosReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.cashUnsettledRptwindow, CustomerID);
                            break;
                        // An unknown report name falls back to the cash orders window and shows it
                        // for every user.
                        default:
                            Notify.Show(this, StringResources.cashOrders, "");
                            PelralixWindow.AddIntegratedToolToStore(Application.Current, cashName, ToolWndCashOrderReport);
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.CashOrderRptWindow, null);
                            break;
                    }
                }
                else
                {
                    Notify.ShowToolLoadChanged(this, StringResources.cashReport, cashName, "");
                    PelralixWindow.AddIntegratedToolToStore(Application.Current, cashName, ToolWndAllCashReport);
                    // In the combined window the report is shown only for a toggle update by a
                    // non-admin user. A layout restore passes false and only registers the tool.
                    if (ToggleButtonUpdate)
                    {
                        if (GeneralFunctions.GetUserType() != Constants.User.Admin)
                        {
                            PelralixWindow.ShowReportWindow(TradeTigerClient.Reference.AllCashRptWindow, null);
                        }
                    }
                }
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

    }

}
