/*
 * Handles the reports and tools ribbon buttons of the main window by forwarding each click to a
 * report or tool-window opener. Report buttons for derivatives and NCD do nothing unless
 * Constants.IsNewFOReport is set, and each passes a report kind and an exchange label to
 * OpenDeriReports, OpenTurnOverDetRpt or OpenCallReports. Tool buttons usually create their window
 * and then call GlobalMethods.ManageWindowState with the same key to show it. Shared state lives
 * in static Constants fields and in TradeTigerClient.Reference, which the price alert, market
 * status, admin report and scrip master handlers read or set before opening their windows.
 */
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

        /// <summary>
        /// Derivatives all-orders report for every derivatives exchange; when
        /// Constants.IsNewFOReport is false the click has no effect, and exceptions are not caught
        /// here as they are in the NCD handlers below.
        /// </summary>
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
                // Turnover goes through OpenTurnOverDetRpt rather than OpenDeriReports, with the
                // null and false arguments passed unchanged.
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
                // Exercise and assignment uses OpenCallReports and is scoped to the MyDerivatives
                // label rather than all derivatives exchanges.
                OpenCallReports(StringResources.MyDerivatives, null, false);
            }
        }

        private void RPositionAnalysis_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsNewFOReport)
            {
                // Position analysis is scoped to MyDerivatives, while the orders and margin
                // buttons above use AllDerivativesExchangeName.
                OpenDeriReports(ReportsName.PositionAnalysis, StringResources.MyDerivatives);
            }
        }

        /// <summary>
        /// NCD counterpart of the orders report, behind the same flag; any exception is logged as
        /// fatal and swallowed so the click returns normally.
        /// </summary>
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
                    // Unlike the derivatives turnover button, the NCD turnover report is opened
                    // through the generic OpenDeriReports with ReportsName.TurnOverDetail.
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

        /// <summary>
        /// Seeds the price alert window with one instrument and its last price, taken either from
        /// the last focused market watch or from an active option chain window in the new layout,
        /// then opens the window and passes the price text to SetPrice.
        /// </summary>
        private void ToolsPriceAlert_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string strTickString = string.Empty;
                Tick tick;

                // The market watch keyed by Constants.LastFocusedMarketWatch takes precedence; the
                // docked option chain is looked at only when that key is absent.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    tick = Tick.GetLTP(TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);

                    // With no LTP tick the window is opened with no preset scrip, and the early
                    // return skips SetPrice.
                    if (tick == null)
                    {
                        CreatePriceAlertToolWindow(Constants.STR_Exe_PriceAlert, null);
                        GlobalMethods.ManageWindowState(this, Constants.STR_Exe_PriceAlert, true);
                        return;
                    }

                    // A negative strike price ends the handler without opening the window at all.
                    if (Convert.ToDouble(tick.StrikePrice) < 0) return;

                    List<MarketWatchItem> priceAlert = new List<MarketWatchItem>();
                    MarketWatchItem oMWItem = new MarketWatchItem();
                    oMWItem.Symbol = tick.ScripName;
                    oMWItem.OptionType = tick.CallPut;
                    oMWItem.StrikePrice = tick.StrikePrice.ToString();
                    oMWItem.InstrumentType = tick.InstrumentType;
                    priceAlert.Add(oMWItem);
                    // The one-item list is stored under the price alert key before the window is
                    // created below.
                    Utility.SetScripList(Application.Current, Constants.STR_Exe_PriceAlert, priceAlert);

                    float ltp = tick.LTP;
                    // The float LTP is turned into text with the current culture's default format,
                    // so 1234.5 becomes "1234.5" under an invariant-style culture.
                    strTickString = ltp.ToString();
                }
                else if (this.dockSiteMain.ActiveWindow != null)
                {
                    if (this.dockSiteMain.ActiveWindow.Title.Equals(StringResources.optionChain))
                    {
                        if (Global.UserSettings.Reference.IsNewOptionChainLayout == true)
                        {
                            // In integrated mode the window is opened bare, without scrip, price
                            // or a ManageWindowState call.
                            if (UCOptionChain.IsIntegratedInTT)
                            {
                                CreatePriceAlertToolWindow(Constants.STR_Exe_PriceAlert, null);
                                return;
                            }

                            CallsNPuts UCCallsNPuts = TradeTigerClient.Reference.UcOptionSheet.GetCurrentData();

                            if (UCCallsNPuts != null)
                            {
                                // A value equal to Constants.call is replaced by Constants.CE
                                // before the symbol lookup; any other option type is kept as read.
                                string strCallPut = Convert.ToString(UCCallsNPuts.OptionType);

                                if (strCallPut.Equals(Constants.call))
                                {
                                    strCallPut = Constants.CE;
                                }
                                
                                string Symbol = GeneralFunctions.ReturnSymbol(strCallPut);
                                string strStrikePrice = UCCallsNPuts.GetStrikePrice().ToString();
                                ScripMaster oScrip = ScripMaster.GetScripMasterFromUTID(Symbol, strStrikePrice) as ScripMaster;

                                // When the PE lookup finds no scrip, the symbol is rebuilt from
                                // Constants.put and looked up again, and that put value is what
                                // ends up in OptionType.
                                if (strCallPut.Equals(Constants.PE) && oScrip == null)
                                {
                                    strCallPut = Constants.put;
                                    Symbol = GeneralFunctions.ReturnSymbol(strCallPut);
                                    oScrip = ScripMaster.GetScripMasterFromUTID(Symbol, strStrikePrice) as ScripMaster;
                                }

                                // If neither lookup finds a scrip no list is stored, but the
                                // option's LTP below is still used as the alert price.
                                if (oScrip != null)
                                {
                                    string strInstrument = GeneralFunctions.ReturnInstrument(oScrip);
                                    List<MarketWatchItem> lstMIWItem = new List<MarketWatchItem>();
                                    MarketWatchItem oMWItem = new MarketWatchItem();
                                    oMWItem.Symbol = Symbol;
                                    oMWItem.OptionType = strCallPut;
                                    oMWItem.StrikePrice = strStrikePrice;
                                    oMWItem.InstrumentType = strInstrument;
                                    lstMIWItem.Add(oMWItem);
                                    Utility.SetScripList(Application.Current, Constants.STR_Exe_PriceAlert, lstMIWItem);
                                }

                                float ltp = UCCallsNPuts.LTP;
                                strTickString = ltp.ToString();
                            }
                        }
                    }
                }

                // Reached from both sources and also when neither matched, in which case
                // strTickString is still empty when handed to SetPrice.
                CreatePriceAlertToolWindow(Constants.STR_Exe_PriceAlert, null);
                GlobalMethods.ManageWindowState(this, Constants.STR_Exe_PriceAlert, true);

                TradeTigerClient.Reference.PriceAlertWindow.SetPrice(strTickString);

            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }

        }

        private void ToolsTickQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Tick query reuses the time and sales handler with the same sender and arguments.
                TimeAndSales_Click(sender, e);

            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void SShortCuts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The shortcuts tab item is focused only after the settings window has been
                // created and shown, so the window opens on that tab.
                CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
                bool tradeResult = GlobalMethods.ManageWindowState(this, Constants.SHOW_USER_SETTING_TAB, true);
                bool tradeRes = TradeTigerClient.Reference.UserSettingsWindow.tiShortcuts.Focus();
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void SCheckUpdates_Click(object sender, RoutedEventArgs e)
        {
            // Creates the version downloader window under the check-updates title and shows it
            // with that same key.
            CreateVersionDownloaderToolWindow(StringResources.checkUpdates);
            bool tradeResult = GlobalMethods.ManageWindowState(this, StringResources.checkUpdates, true);
        }
        private void SMarketStatus_Click(object sender, RoutedEventArgs e)
        {
            //Reset MarketStatus
            Constants.NXMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            // All eight per-exchange status texts are reset to the default before the request, so
            // each exchange starts from the default text when the new market status request is
            // sent.
            Constants.MXMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.RMMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.NCMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.BCMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.NFMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.BFMkStatusOnMsgBoard = StringResources.MkDefaultStatus;
            Constants.RNMkStatusOnMsgBoard = StringResources.MkDefaultStatus;

            TradeTigerClient.Reference.RequestForMarketStatus();
        }

        public void AdminReport_Click(object sender, RoutedEventArgs e)
        {
            // Public entry point that only forwards to OpenAdminReport.
            OpenAdminReport();
        }

        /// <summary>
        /// Opens the Admin Report
        /// </summary>
        private void OpenAdminReport()
        {
            try
            {
                // When unlocked, an existing admin report window first has its grid visibility
                // checked, then the window is shown and its state managed.
                if (!Constants.IsTerminalLocked) //when Terminal is unlocked
                {
                    if (TradeTigerClient.Reference.AdminReportWindow != null) { CheckReportGridVisibility(TradeTigerClient.Reference.AdminReportWindow); }

                    ShowAdminReportWindow();
                    bool tradeResult = GlobalMethods.ManageWindowState(this, Constants.AdminReportWindow, true);
                }
                else
                {
                    // When locked, UnlockProcess asks for the PIN; IsUnlockSucces is tested
                    // afterwards and reset to false, so a later click on a locked terminal asks
                    // for unlocking again.
                    TradeTigerClient.Reference.UnlockProcess(Constants.MessageToUnlockPin);
                    if (IsUnlockSucces)
                    {
                        if (TradeTigerClient.Reference.AdminReportWindow != null)
                        { CheckReportGridVisibility(TradeTigerClient.Reference.AdminReportWindow); }
                        bool tradeResult = GlobalMethods.ManageWindowState(this, Constants.AdminReportWindow, true);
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
                // Both manual-download flags are set before the window is created so the scrip
                // master download is treated as manual.
                TradeTigerClient.Reference.IsManulScripMaster = true;
                Constants.isScripMasterManuallyDownloaded = true;
                CreateScripMasterToolWindow();
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void ToolsEquity_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cash order window needs at least one market watch and at least one scrip in
                // the NC or BC market watch; each failing check shows its own error message
                // instead.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.NCExchange.ScripInMarketWatch.Count > 0 ||
                        TradeTigerClient.Reference.FeedServerExchanges.BCExchange.ScripInMarketWatch.Count > 0)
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

    }

}
