using ActiproSoftware.Windows.Controls.Docking;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using IOrder = Pelralix.TradeTiger.OrderServices.IOrder;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.AdvanceOptionChain;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Sets the derivatives report window title from user type, live mode and dynamic report
        /// flags. It does nothing when the window or its content is null, and any exception is
        /// logged instead of being thrown.
        /// </summary>
        public void DeriLiveMode(string reportName, ToolWindow toolWnd, AdminUserInfo admin = null)
        {
            try
            {
                if (toolWnd != null &&
                    toolWnd.Content != null)
                {
                    if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.Retail)
                    {
                        if (global::TradeTiger.Common.Instance.DeriLiveMode)
                        {
                            if (Global.UserSettings.Reference.DynamicRep)
                            {
                                toolWnd.Title = strRetarget.E + reportName + strRTObject.M;
                            }
                            else
                            {
                                toolWnd.Title = strSFObject.M + reportName + strNewReportUI.O;
                            }
                        }
                        else
                        {
                            toolWnd.Title = strRetarget.E + reportName + strNewReportUI.O;
                        }

                    }
                    else if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.CMI)
                    {
                        toolWnd.Title = strSFObject.M + reportName + strOfflineComm.S +
                                        global::TradeTiger.Common.Instance.OrderReportClientID +
                                        strColumn_Name.A + System.Environment.UserName +
                                        strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                        strObjTT.D + System.Environment.UserDomainName +
                                        strObjTT.D + Environment.MachineName;
                    }
                    else
                    {
                        // The account type is strUAT91.AC only when IsDynCashRptEnablePB is set
                        // and true and advanced orders are off. A null IsDynCashRptEnablePB
                        // selects strC521R500N100.W.
                        string accountType = String.Empty;
                        accountType = Global.UserSettings.Reference.IsDynCashRptEnablePB.HasValue &&
                                      Global.UserSettings.Reference.IsDynCashRptEnablePB.Value &&
                                      Global.UserSettings.Reference.IsAdvanceOrderEnabled == false
                                          ? strUAT91.AC
                                          : strC521R500N100.W;

                        if (global::TradeTiger.Common.Instance.IsAssosiated &&
                            Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            // When admin is null an empty string is appended, so the title ends
                            // with the account type.
                            toolWnd.Title = strSFObject.M + reportName + strDurationQty.O + accountType + ((admin == null) ? "" : strOrdersDB.Kargf1(admin));
                        }
                        else
                        {
                            // Titles outside the associated advanced-order case carry the client
                            // ID, user name, Sherutmp, domain and machine name joined by
                            // separators.
                            toolWnd.Title = strMOSDescription.G + reportName + strDurationQty.O + accountType +
                                            global::TradeTiger.Common.Instance.OrderReportClientID +
                                            strColumn_Name.A + System.Environment.UserName +
                                            strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                            strObjTT.D + System.Environment.UserDomainName +
                                            strObjTT.D + Environment.MachineName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, strMassPOST.S + ex.ToString() + strHelp.E + Common.GetStackTrace(ex));
            }
        }

        /// <summary>
        /// This is the simulation counterpart of DeriLiveMode, with the same null guard on the
        /// window and its content.
        /// </summary>
        public void DeriSimulationMode(string reportName, ToolWindow toolWnd)
        {
            try
            {
                if (toolWnd != null &&
                    toolWnd.Content != null)
                {
                    if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.Retail)
                    {
                        // In simulation both the non-dynamic branch and the branch where
                        // DeriLiveMode is off set the same suffix, so only DeriLiveMode with
                        // DynamicRep changes the title.
                        if (global::TradeTiger.Common.Instance.DeriLiveMode)
                        {
                            if (Global.UserSettings.Reference.DynamicRep)
                            {
                                toolWnd.Title = strStringTraceLog.M1 + reportName + strStringFnoReport8.C;
                            }
                            else
                            {
                                toolWnd.Title = strStringTraceLog.M1 + reportName + strStringFnoReport9.R;
                            }
                        }
                        else
                        {
                            toolWnd.Title = strStringTraceLog.M1 + reportName + strStringFnoReport9.R;
                        }

                    }
                    else if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.CMI)
                    {
                        toolWnd.Title = strStringTraceLog.M1 + reportName + strStringFnoReport11.B +
                                        global::TradeTiger.Common.Instance.OrderReportClientID +
                                        strColumn_Name.A + System.Environment.UserName +
                                        strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                        strObjTT.D + System.Environment.UserDomainName +
                                        strObjTT.D + Environment.MachineName;
                    }
                    else
                    {
                        string accountType = String.Empty;
                        // The account type rule matches the live mode version, and a null flag
                        // selects strC521R500N100.W.
                        accountType = Global.UserSettings.Reference.IsDynCashRptEnablePB.HasValue &&
                                      Global.UserSettings.Reference.IsDynCashRptEnablePB.Value &&
                                      Global.UserSettings.Reference.IsAdvanceOrderEnabled == false
                                          ? strUAT91.AC
                                          : strC521R500N100.W;

                        if (global::TradeTiger.Common.Instance.IsAssosiated &&
                            Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            toolWnd.Title = strStringTraceLog.M1 + reportName + strDurationQty.O + accountType + strStringFnoReport12.M;
                        }
                        else
                        {
                            toolWnd.Title = strStringTraceLog.M1 + reportName + strDurationQty.O + accountType + strStringFnoReport13.R +
                                            global::TradeTiger.Common.Instance.OrderReportClientID +
                                            strColumn_Name.A + System.Environment.UserName +
                                            strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                            strObjTT.D + System.Environment.UserDomainName +
                                            strObjTT.D + Environment.MachineName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, strRememberingMessage.S + ex.ToString() + strHelp.E + Common.GetStackTrace(ex));
            }
        }

        /// <summary>
        /// This overload applies no user type check and no null check on toolWnd; a null window
        /// throws inside the try and is only logged. admin is passed to Kargf1 unchecked.
        /// </summary>
        public void DeriSimulationMode(string reportName, ToolWindow toolWnd, AdminUserInfo admin)
        {
            try
            {
                if (global::TradeTiger.Common.Instance.IsAssosiated &&
                    Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                {
                    toolWnd.Title = strStringTraceLog.M1 + reportName + strStringFnoReport11.B + strOrdersDB.Kargf1(admin);
                }
                else
                {
                    toolWnd.Title = strStringTraceLog.M1 + reportName + strStringFnoReport11.B +
                                    global::TradeTiger.Common.Instance.OrderReportClientID +
                                    strColumn_Name.A + System.Environment.UserName +
                                    strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                    strObjTT.D + System.Environment.UserDomainName +
                                    strObjTT.D + Environment.MachineName;
                }
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, strStr4Object.C + ex.ToString() + strHelp.E + Common.GetStackTrace(ex));
            }
        }

        /// <summary>
        /// This method is used to set the title of the cashreport window
        /// </summary>
        /// <param name="reportName"></param>
        void CashLiveMode(string reportName)
        {
            try
            {
                // Retail titles are fixed strings and do not include reportName.
                if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.Retail)
                {
                    if (global::TradeTiger.Common.Instance.DeriLiveMode)
                    {
                        if (Global.UserSettings.Reference.DynamicRep)
                        {
                            MainWindow.Reference.ToolWndCashReport.Title = strRequestChannelColumn.C;
                        }
                        else
                        {
                            MainWindow.Reference.ToolWndCashReport.Title = strOrderType.S;
                        }
                    }
                    else
                    {
                        MainWindow.Reference.ToolWndCashReport.Title = strOrderType.S;
                    }

                }
                else if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.CMI)
                {
                    MainWindow.Reference.ToolWndCashReport.Title = strMAF.Y +
                                                                         global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                         strColumn_Name.A + System.Environment.UserName +
                                                                         strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                         strObjTT.D + System.Environment.UserDomainName +
                                                                         strObjTT.D + Environment.MachineName;
                }
                else
                {
                    // Only an associated user with advanced orders enabled gets reportName in the
                    // title; everyone else gets the identity suffix.
                    if (global::TradeTiger.Common.Instance.IsAssosiated &&
                        Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                    {
                        MainWindow.Reference.ToolWndCashReport.Title = strDTOException.M + reportName;
                    }
                    else
                    {
                        MainWindow.Reference.ToolWndCashReport.Title = strMAF.Y +
                                                                             global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                             strColumn_Name.A + System.Environment.UserName +
                                                                             strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                             strObjTT.D + System.Environment.UserDomainName +
                                                                             strObjTT.D + Environment.MachineName;
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, strStr4.XS + ex.ToString() + strHelp.E + Common.GetStackTrace(ex));
            }
        }

        /// <summary>
        /// This method is used to set the title of the cashreport window
        /// </summary>
        /// <param name="reportName"></param>
        void CashSimulationMode(string reportName)
        {
            // Unlike CashLiveMode this method has no try/catch, so an exception here reaches the
            // caller.
            if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.Retail)
            {
                if (global::TradeTiger.Common.Instance.DeriLiveMode)
                {
                    if (Global.UserSettings.Reference.DynamicRep)
                    {
                        MainWindow.Reference.ToolWndCashReport.Title = strStringUATFondLigneObject0.M1;
                    }
                    else
                    {
                        MainWindow.Reference.ToolWndCashReport.Title = strOrderServices.Dropbadgeval;
                    }
                }
                else
                {
                    MainWindow.Reference.ToolWndCashReport.Title = strOrderServices.Dropbadgeval;
                }

            }
            else if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.CMI)
            {
                MainWindow.Reference.ToolWndCashReport.Title = strOrderServices.Params +
                                                                     global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                     strColumn_Name.A + System.Environment.UserName +
                                                                     strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                     strObjTT.D + System.Environment.UserDomainName +
                                                                     strObjTT.D + Environment.MachineName;
            }
            else
            {
                if (global::TradeTiger.Common.Instance.IsAssosiated &&
                    Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                {
                    MainWindow.Reference.ToolWndCashReport.Title = strOrderServices.Params + reportName;
                }
                else
                {
                    MainWindow.Reference.ToolWndCashReport.Title = strOrderServices.Params +
                                                                         global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                         strColumn_Name.A + System.Environment.UserName +
                                                                         strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                         strObjTT.D + System.Environment.UserDomainName +
                                                                         strObjTT.D + Environment.MachineName;
                }
            }
        }

        /// <summary>
        /// This method is used to set the title of the fnoreport window
        /// </summary>
        /// <param name="reportName"></param>
        void FNOLiveMode(string reportName)
        {
            // The segment prefix is checked in order: all reports, then equity, then commodity.
            // The first enabled flag wins, and if none is set the prefix stays empty.
            string tabName = string.Empty;
            if (Global.Segregation.IsAllReportsEnabled)
            {
                tabName = strProjectNo.Equinas;
            }
            else if (Global.Segregation.IsEquityReportEnabled)
            {
                tabName = strStringAddScripControl17.Equity;
            }
            else if (Global.Segregation.IsCommodityReportEnabled)
            {
                tabName = strStringAddScripControl19.COMMODITY;
            }

            // For retail users the prefix is followed by a fixed suffix and reportName is ignored.
            if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.Retail)
            {
                if (global::TradeTiger.Common.Instance.DeriLiveMode)
                {
                    if (Global.UserSettings.Reference.DynamicRep)
                    {
                        MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader11.O;
                    }
                    else
                    {
                        MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader13.R100;
                    }
                }
                else
                {
                    MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader13.R100;
                }

            }
            else if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.CMI)
            {
                MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader14.O +
                                                                    global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                    strColumn_Name.A + System.Environment.UserName +
                                                                    strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                    strObjTT.D + System.Environment.UserDomainName +
                                                                    strObjTT.D + Environment.MachineName;
            }
            else
            {
                if (global::TradeTiger.Common.Instance.IsAssosiated &&
                    Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                {
                    MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader14.O + reportName;
                }
                else
                {
                    MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader14.O +
                                                                        global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                        strColumn_Name.A + System.Environment.UserName +
                                                                        strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                        strObjTT.D + System.Environment.UserDomainName +
                                                                        strObjTT.D + Environment.MachineName;
                }
            }
        }

        /// <summary>
        /// This method is used to set the title of the fnoreport window
        /// </summary>
        /// <param name="reportName"></param>
        void FNOSimulationMode(string reportName)
        {
            // This uses the same segment prefix precedence as FNOLiveMode.
            string tabName = string.Empty;
            if (Global.Segregation.IsAllReportsEnabled)
            {
                tabName = strProjectNo.Equinas;
            }
            else if (Global.Segregation.IsEquityReportEnabled)
            {
                tabName = strStringAddScripControl17.Equity;
            }
            else if (Global.Segregation.IsCommodityReportEnabled)
            {
                tabName = strStringAddScripControl19.COMMODITY;
            }

            if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.Retail)
            {
                if (global::TradeTiger.Common.Instance.DeriLiveMode)
                {
                    if (Global.UserSettings.Reference.DynamicRep)
                    {
                        MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader15.M;
                    }
                    else
                    {
                        MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader17.O;
                    }
                }
                else
                {
                    MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader17.O;
                }

            }
            else if (global::TradeTiger.Common.Instance.UserCode == Constants.UserType.CMI)
            {
                MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader18.B +
                                                                    global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                    strColumn_Name.A + System.Environment.UserName +
                                                                    strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                    strObjTT.D + System.Environment.UserDomainName +
                                                                    strObjTT.D + Environment.MachineName;
            }
            else
            {
                if (global::TradeTiger.Common.Instance.IsAssosiated &&
                    Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                {
                    MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader18.B + reportName;
                }
                else
                {
                    MainWindow.Reference.ToolWndFNOReport.Title = tabName + strStringLoader18.B +
                                                                        global::TradeTiger.Common.Instance.OrderReportClientID +
                                                                        strColumn_Name.A + System.Environment.UserName +
                                                                        strColumn_Name.A + TradeTiger.Tools.OShifter.Sherutmp +
                                                                        strObjTT.D + System.Environment.UserDomainName +
                                                                        strObjTT.D + Environment.MachineName;
                }
            }
        }

        /// <summary>
        /// This method is used to initialize the userSettings grid from file in app local data or default userSettings from application
        /// </summary>
        public void InitializeUserSettings()
        {
            try
            {
                // The application directories are checked before the settings paths below are
                // probed.
                Core.ValidateApplicationDirectories();

                // When no settings object exists yet, defaults are built into a local object and
                // filled from the file. That local object is never stored on
                // TradeTigerClient.Reference, so userSettings stays null after this branch.
                if (Global.UserSettings.Reference == null)
                {
                    // If user deletes settings file without opening application and restarts
                    Global.UserSettings tempUserSettings = Core.Instance.InitializeDefaultUserSettings();

                    // The app data settings file takes precedence; the settings shipped in the
                    // application folder are read only when no app data file is found.
                    if (FoldersPath.Reference.CheckIfSettingsAreAvailable(FoldersPath.Reference.AppDataSettingsPath))
                    {
                        // Create tempuser settings from file in app local data
                        Core.Instance.ReadSettingsFromFileInAppDataFolder(tempUserSettings);
                    }
                    else
                    {
                        // Create tempUserSettings from application user settings                         
                        Core.Instance.ReadSettingsFromFileInSTTApplicationFolder(tempUserSettings);
                    }
                }
                else
                {
                    // Here the existing userSettings object is filled in place, so its other
                    // holders see the values read from file.
                    if (FoldersPath.Reference.CheckIfSettingsAreAvailable(FoldersPath.Reference.AppDataSettingsPath))
                    {

                        // Create tempuser settings from file in app local data
                        Core.Instance.ReadSettingsFromFileInAppDataFolder(Global.UserSettings.Reference);
                    }
                    else
                    {
                        // Create tempUserSettings from application user settings                         
                        Core.Instance.ReadSettingsFromFileInSTTApplicationFolder(Global.UserSettings.Reference);
                    }
                }

                // The layout is validated after either branch, including the branch that leaves
                // userSettings null.
                Core.Instance.ValidateLayout(TradeTigerClient.Reference.layoutRoot);
            }
            catch (Exception ex)
            {
                // Any failure while reading settings or validating the layout is only logged, so
                // the caller continues with whatever settings state was reached.
                TraceLog.Write(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The square-off confirmation is shown only when the selected tab is the dynamic position
        /// view; otherwise the orders are ignored.
        /// </summary>
        private void SquareOffPositions(List<OrderInfo> order)
        {
            try
            {
                if (IsSelectedTabDynamic(Constants.OrderType.Position))
                {
                    xdynamicOrderBook.ShowSquareOffConfirmationMessage(order, Constants.OrderType.Position);
                }
            }
            catch(Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, ex.ToString());
            }
        }

        private void UpdatePuKPrice(object sender, OrderInfo order)
        {
            try
            {
                // A price change is routed through the same path as square-off, with the flag
                // always set to true.
                UpdatePuKAndDelOrder(order, true);
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, ex.ToString());
            }
        }

        private void LoadMarketWatch(string marketWatchName, List<MarketWatchItem> items)
        {
            try
            {
                MarketWatchControl marketWatch = null;
                // The Count check only skips the key lookup on an empty collection; either way a
                // missing key leaves marketWatch null, and a new one is created below.
                if (MarketWatchDataInit.DicMarketWatchCollection.Count > 0)
                {
                    // The lookup key is the market watch prefix plus the name with every
                    // strColumn_Name.A removed, while the window title set below keeps the name
                    // unchanged. Two names that differ only in those characters share one key and
                    // so reuse the same control.
                    if (MarketWatchDataInit.DicMarketWatchCollection.ContainsKey(Constants.MarketWatchPrefix + marketWatchName.Replace(strColumn_Name.A, "")))
                    {
                        marketWatch = MarketWatchDataInit.DicMarketWatchCollection[Constants.MarketWatchPrefix + marketWatchName.Replace(strColumn_Name.A, "")];
                    }
                }

                if (marketWatch == null)
                {
                    // The second argument is passed as true here; CreateMarketWatch is expected to
                    // return a control that is hosted in a dock site tool window, since the next
                    // line looks that window up.
                    marketWatch = TradeTigerClient.Reference.CreateMarketWatch(marketWatchName, true);
                }

                // FirstOrDefault returns null when no docked tool window hosts this market watch,
                // and setting Title on that null throws; the catch below then logs it and the
                // scrips are never added.
                TradeTigerClient.Reference.dockSite.ToolWindows.FirstOrDefault(w => w.Content == marketWatch).Title = marketWatchName.ToString();
                // Scrips are added to the reused or new market watch and the grid is refreshed
                // only after its window title is set, so a failure to find the window stops both
                // steps.
                MarketWatchDataInit.AddScripsToMarketWatch(marketWatch, items, true, false, false);
                marketWatch.RefreshMarketWatch(true);
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Nothing changes when there is no FNO report window or the report type is neither FNO
        /// mode. marketType is passed on as reportName.
        /// </summary>
        private void modifyFNOReportTab(object sender, string marketType)
        {
            try
            {
                if (MainWindow.Reference.ToolWndFNOReport != null)
                {
                    string reportType = Common.GetReportType(Common.RptHeaderType);
                    if (reportType != null)
                    {
                        if (reportType.Equals(Constants.cmdFNOLiveMode))
                        {
                            FNOLiveMode(marketType);
                        }
                        else if (reportType.Equals(Constants.cmdFNOSimulationMode))
                        {
                            FNOSimulationMode(marketType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, strStringFnoReport16.S + Common.GetExceptionMessageFromStandardMessageFormat(ex));
            }
        }

        void SingleOrder(List<IOrder> orders, OrderType orderType, OrderInvoke orderInvoke)
        {
            // The list overload delegates to MultipleOrder with both flags false.
            MultipleOrder(orders, orderType, orderInvoke, false, false);
        }

        void SingleOrder(IOrder order)
        {
            // Without an explicit invoke the order opens as a modify window.
            OrderHandler(this, order, null, OrderInvoke.ModifyWindow, 0);
        }

        void SingleOrder(IOrder order, OrderInvoke invoke)
        {
            // MODAMO orders bypass OrderHandler; the window is created lazily on first use and
            // reused after that.
            if (invoke == OrderInvoke.MODAMO)
            {
                if (modAmoWindow == null)
                    InitiateMODAMO();
                modAmoWindow.Initialize(order);
                return;
            }
            OrderHandler(this, order, null, invoke, 0);
        }

        private void multiSquareOffOrderBroadCast(List<OrderInfo> order)
        {
            try
            {
                // The order book confirmation is shown only when the selected tab is the dynamic
                // order book.
                if (IsSelectedTabDynamic(Constants.OrderType.OrderBook))
                {
                    xdynamicOrderBook.ShowSquareOffConfirmationMessage(order, Constants.OrderType.OrderBook);
                }
            }
            catch(Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, ex.ToString());
            }
        }

        private void singleSquareOffOrderBroadCast(OrderInfo order, bool isSquareOff)
        {
            try
            {
                // isSquareOff is passed straight through, so the same routine serves square-off
                // and other updates.
                UpdatePuKAndDelOrder(order, isSquareOff);
            }
            catch(Exception ex)
            {
                TraceLog.Write(TraceLevel.Error, ex.ToString());
            }
        }
    }
}
