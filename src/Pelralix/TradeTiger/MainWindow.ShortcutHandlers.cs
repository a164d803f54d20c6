using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using NSpring.Logging;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global.Subcription;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS;
using Pelralix.TradeTiger.TickQuery;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using System.Xml.Serialization;
using System;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <param name="sender">referece to the first parameter Advance Bulk Order Source</param>
        /// <param name="e">Routed Event Arguments</param>
        private void ToolsAdvBulkOrder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Three outcomes. Unlocked opens the tool. Locked after an auto login shows the
                // screen-locked notice. Locked after a manual login shows the not-authorized
                // notice for advanced tools.
                if (!Constants.IsTerminalLocked)
                {
                    CreateAdvanceBulkOrderToolwindow(Messages.ADVANCE_BULK_ORDER, string.Empty);
                    // Runs right after the window is opened, with the same title key used to open
                    // it.
                    GlobalMethods.ManageWindowState(this, Messages.ADVANCE_BULK_ORDER, true);
                }
                else if (Constants.IsAutoLoggedIn)
                {
                    ShowMessage(Messages.SCREEN_LOCKED);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(Messages.NOT_AUTHORIZED_ADVTOOLS, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        private void MarketDepth_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing opens when the focused watch is not in the collection.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    // When the watch has no selected scrip, reading it fails and the exception is
                    // written to the log.
                    MarketWatchItem scrip = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                    TradeTigerClient.Reference.InvokeMarketDepth(GetMarketDepthExchange(scrip.Exchange), scrip.Token, false, null, Constants.TTModules.MarketDepth);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }

        private void mnuItemContractInfo_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ShowScripInfo(this, sender, null);
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        private void RibTradeReport_Click(object sender, RoutedEventArgs e)
        {
            TabActive(Constants.WindowName.TradeDashboardWindow, false);
            this.OpenWindow(Constants.WindowName.TradeDashboardWindow);
        }

        /// <summary>
        /// New Option Chain Handeler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OptionChain_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Either the integrated option chain control or the new layout setting sends the
                // click to the new layout. The checks below apply only to the old layout.
                if ((Pelralix.TradeTiger.OptionChain.UCOptionChain.IsIntegratedInTT == true || ((Global.UserSettings.Reference.IsNewOptionChainLayout == true))))
                {
                    OptionChain_NewLayout(this);
                }
                else
                {
                    // Unlike mnuItemOptionChain_Click, this checks only the equity trade status.
                    // Being offline there blocks the click even if other segments are online.
                    if (GetTradeStatus == Constants.TradeStatus.Offline)
                    {

                        CustomMessageBox.CustomMessageBox.MessageBoxResult mb = CustomMessageBox.CustomMessageBox.Show(Constants.LOGIN_FIRST_A_LITTLE, Constants.STR_ERROR, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return;
                    }
                    if (Constants.IsFocusNormalMarketWatch)
                    {
                        if (Constants.LastFocusedMarketWatch != string.Empty)
                        {
                            it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedMWItem;
                        }
                    }
                    if (it != null)
                    {
                        if (it.ScripCode != null)
                        {
                            if (it.ToString() != null)
                            {
                                // Re-checks the focused id because it can still hold a row from an
                                // earlier focus while LastFocusedMarketWatch is now 0. In that
                                // case the handler falls through to the NIFTY default below.
                                if (Constants.LastFocusedMarketWatch != string.Empty)
                                {
                                    MarketWatchControl getMarketWatchUserControlInfo = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch);
                                    iw = ProcessEventHandler.GetInstance().GetOptionChainRequestFromGridSelectedNode(getMarketWatchUserControlInfo);
                                    // A valid scrip opens its own chain and returns early, so the
                                    // default request further down is never sent as well.
                                    if (OptionChainInfo.IsEnableOptionChainScripName(iw.Exchange, iw.ScripName))
                                    {
                                        OpenAdvanceOptionChain(iw);
                                        return;
                                    }
                                    // For an invalid scrip, no warning is shown when the active
                                    // docking window's title contains the first option chain's
                                    // request title. In every case the toggle pn is unchecked so
                                    // it does not stay on with no chain open.
                                    if (this.dockSiteMain.ActiveWindow != null)
                                    {
                                        if (this.dockSiteMain.ActiveWindow.Title.Contains(Constants.kNewAdvOptionChainItem + 1))
                                        {
                                            this.pn.IsChecked = false;
                                        }
                                        else
                                        {
                                            CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show(Constants.InvalidScrip, Constants.STR_ERROR, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                        }
                                    }
                                    this.pn.IsChecked = false;
                                    return;
                                }
                            }
                        }
                    }
                    // Reached when there is no usable selected row. It falls back to a NIFTY chain
                    // on NFO. An empty Expiry leaves the choice of expiry to the request handler.
                    if (GetTradeStatus != Constants.TradeStatus.Offline)
                    {
                        iw = new OptionChainInfo();
                        iw.Exchange = Constants.NSEFO;
                        iw.ScripName = Constants.NIFTY;
                        iw.Instrument = Constants.OPTIDX;
                        iw.Expiry = string.Empty;
                        OpenAdvanceOptionChain(iw);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Opens the research stock board for the selected market watch row. Every path that has no
        /// row does nothing.
        /// </summary>
        private void mnuItemResearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.IsFocusNormalMarketWatch)
                {
                    if (Constants.LastFocusedMarketWatch != string.Empty)
                    {
                        it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.GetValueOrDefault(Constants.LastFocusedMarketWatch).SelectedMWItem;
                    }
                }
                if (it != null)
                {
                    if (it.ScripCode != null)
                    {
                        if (it.ToString() != null)
                        {
                            string selectedScripName = it.ToString();
                            string scripInstrumentCode = it.InstrumentType;
                            string scripExchSymbol = it.Symbol;
                            // Maps the row's instrument to a board category and instrument code.
                            // Anything not listed keeps VIX as the category and the row's own
                            // instrument code.
                            string selectedInstrument = Constants.VIX;
                            if (it.InstrumentType.Equals(Constants.FUTIDX))
                            {
                                // Index futures and index options both use NIFTY as the category.
                                // Stock futures and stock options use the index futures constant
                                // as the category instead.
                                selectedInstrument = "NIFTY";
                                scripInstrumentCode = Constants.INDEXFUTURES;
                            }

                            else if (it.InstrumentType.Equals(Constants.OPTIDX))
                            {
                                selectedInstrument = "NIFTY";
                                scripInstrumentCode = Constants.INDEXOPTION;
                            }
                            else if (it.InstrumentType.Equals(Constants.FUTSTK))
                            {
                                selectedInstrument = Constants.INDEXFUTURES;
                                scripInstrumentCode = Constants.STOCKFUTURES;
                            }
                            else if (it.InstrumentType.Equals(Constants.OPTSTK))
                            {
                                selectedInstrument = Constants.INDEXFUTURES;
                                scripInstrumentCode = Constants.STOCKOPTIONS;
                            }

                            StockBoardHandler.GetInstance().AddStockBoard(selectedScripName, scripInstrumentCode, true, scripExchSymbol, selectedInstrument);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// The price alert window is created with no scrip and no extra context.
        /// </summary>
        private void PriceAlert_Click(object sender, RoutedEventArgs e)
        {
            CreatePriceAlertToolWindow(Constants.STR_Exe_PriceAlert, null, false);
        }

        private void OptionCalculator_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OptionCalcFunctionality();
            }
            catch (Exception ex)
            {
                _log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void SOFundamentals_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ViewMyDpStocks_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                // The DP stock report is held by one of two PreRequest types, depending on
                // IsNewReport. Both paths read the ScripCode column, map it to a BSE/NSE code, and
                // build one market watch item per row.
                if (Constants.IsNewReport)
                {
                    DataTable dtDPSRReport = RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport;
                    for (int rows = 0; rows < dtDPSRReport.Rows.Count; rows++)
                    {
                        string scripCode = dtDPSRReport.Rows[rows]["ScripCode"].ToString();
                        string bseNseCode = ScripMasterInfo.Reference.GetGfCode(scripCode);
                        string key = GetKey(scripCode, bseNseCode);
                        marketWatchItems.Add(new MarketWatchItem() { ScripCode = scripCode, Exchange = bseNseCode, PriceQuoteKey = key });
                    }
                }
                else
                {
                    // The cast and the property lookups repeat on every iteration, including the
                    // Rows.Count in the loop condition.
                    for (int rows = 0; rows < RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows.Count; rows++)
                    {
                        string scripCode = RequestUtilityNew.ObjRequestUtilityNew.oDPSR.dtDPSRReport.Rows[rows]["ScripCode"].ToString();
                        string bseNseCode = ScripMasterInfo.Reference.GetGfCode(scripCode);
                        string key = GetKey(scripCode, bseNseCode);
                        marketWatchItems.Add(new MarketWatchItem() { ScripCode = scripCode, Exchange = bseNseCode, PriceQuoteKey = key });
                    }
                }
                CreateBlankMarketWatchWindow(Constants.HEAT_MAP + TradeTigerClient.Reference.FeedServerExchanges.HeatmapCount++, true, marketWatchItems);
                e.Handled = true;
            }
            catch (Exception ex) { Logger.Logger.GetInstance.WriteLog(ex.ToString()); }
        }

        private void SUserSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The saved layout is reset before activation. Then the General tab is focused,
                // while the shortcuts handler focuses the shortcuts tab.
                CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
                bool tradeResult = GlobalMethods.ManageWindowState(this, Constants.SHOW_USER_SETTING_TAB, true);
                bool tradeRes = TradeTigerClient.Reference.UserSettingsWindow.TiGeneral.Focus();
            }
            catch (Exception ex) { _log.Fatal(ex.ToString()); }
        }

        private void SGraphSettings_Click(object sender, RoutedEventArgs e)
        {
            ShowGraphSettings(this, Constants.ToolType.None, null);
        }

        /// <summary>
        /// The settings window is constructed, then shown as a tool window, then its Market Watch
        /// tab is given focus. The focus call reaches it through MainWindow.Reference.UserSettingsWindow,
        /// not through the new instance.
        /// </summary>
        private void Properties_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
                bool isShow = GlobalMethods.ManageWindowState(this, Constants.SHOW_USER_SETTING_TAB, true);

                bool isTabSelected = TradeTigerClient.Reference.UserSettingsWindow.tabMarketWatch.Focus();
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.ToString());
            }
        }

        public void MWLoadScripList(string fileName, string extn)
        {
            try
            {
                string mwName = string.Empty;
                // A rooted path is used as is and its name becomes the tab name; a bare name is
                // taken as a saved list in the buy-files folder with an ".xml" extension, e.g.
                // "Banks" becomes "<buy-files>/Banks.xml".
                if (Path.IsPathRooted(fileName))
                {
                    mwName = Path.GetFileNameWithoutExtension(fileName);
                }
                else
                {
                    mwName = fileName;
                    fileName = Path.Combine(FoldersPath.Reference.ScripListFolderPath, fileName + ".xml");
                }

                var buyFilePath = FoldersPath.Reference.ScripListFolderPath;
                // GetFilesToOpen may return several files; each one opens in its own new tab.
                var files = GetFilesToOpen(fileName, buyFilePath);

                foreach (var f in files)
                {
                    // A rooted file overrides the tab name, so each tab is named after its own
                    // file; otherwise the name from the argument is reused.
                    if (Path.IsPathRooted(f))
                    {
                        mwName = Path.GetFileNameWithoutExtension(f);
                    }

                    MarketWatchControl marketWatch = CreateBlankMarketWatchWindow(mwName, true);
                    // The tab caption is copied to the docked window that is now last focused, so
                    // addNewTab must have updated LastFocusedMarketWatch to the new tab.
                    dockSiteMain.ValueById(Constants.LastFocusedMarketWatch).Title = marketWatch.Caption;

                    // The extension check is an exact, case-sensitive match on "XLS"; any other
                    // value goes to the spend-data loaders.
                    if (extn.Equals("XLS"))
                    {
                        marketWatch.AsyncLoadScripList(f, false, false);
                    }
                    else if (Path.IsPathRooted(Path.GetDirectoryName(f) + global::TradeTiger.StringTable.Get(6615) + mwName + ".sccmw"))
                    {
                        marketWatch.AsyncLoadScripList(f, false, false);
                    }
                    else
                    {
                        marketWatch.AsyncLoadScripList(f, false, false);
                    }

                    // The timers are started only after the rows are loaded, so the first ticks
                    // and sync runs see the filled watch.
                    CreateTimer(marketWatch, false);
                    CreateTimerForMktWahchItemSync(marketWatch, false);
                    CreateTimerForSync5Paisa(marketWatch, false);


                }
            }
            catch (Exception ex)
            {
                ErrorLogger.Error(ex);
            }
        }

        private void ToolsPortfolio_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// While the terminal is locked, the portfolio is shown only after a successful password
        /// check, and only for auto-logged-in users. Other users get a warning and nothing opens.
        /// </summary>
        private void rbtPort_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsTerminalLocked)
            {
                if (Constants.IsAutoLoggedIn)
                {
                    if (!ShowProfileLockWindow(UserActions.Portfolio_View))
                        return;
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = ShowMessageBox(LogMessageText.MyPortfolio_Text, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
            }
            ShowMyPortfolio();


        }

        /// <summary>
        /// Opens a new market watch. If "don't repeat" was saved for the global watch, it opens one
        /// directly without asking the user.
        /// </summary>
        private void NewMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Global MW Functionality

                // The saved flag is read from recently opened watches; when there is no global
                // entry the flag is treated as unset.
                if (UserData.dicRecentlyOpenedMW.ContainsKey(ResourceMessage.GlobalMW))
                {
                    Constants.isCheckedForGM = ((GlobalMW)UserData.dicRecentlyOpenedMW[ResourceMessage.GlobalMW]).DtrepatMsgGM;
                }
                else
                {
                    Constants.isCheckedForGM = false;
                }
                // The count of open market watches is read before the prompt and passed to it for
                // its message text.
                int newMWMessage = TradeTigerClient.Reference.FeedServerExchanges.MarketWatchCount;
                AlertMessageForMW alertmessagemw;
                #endregion

                alertmessagemw = new AlertMessageForMW();
                Utility.SetOwnerForWPFWindow(alertmessagemw);
                alertmessagemw.Count = newMWMessage;
                alertmessagemw.chkDontRepeat.IsChecked = Constants.isCheckedForGM;

                #region Opening MarketWatches

                // When the flag is set, a global watch opens and the method returns before the
                // dialog is shown.
                if (Constants.isCheckedForGM)
                {
                    string gmKey = ResourceMessage.GlobalMW + MarketWatchIndex;
                    var GlobalMW = UtilityMethods.OpenMarketWatch(this, gmKey);
                    return;
                }
                // The dialog can return null, which is handled the same as false: no watch is
                // opened.
                bool? dialog = alertmessagemw.ShowDialog();
                if (dialog == true)
                {
                    if (alertmessagemw.OpenWindow == ResourceMessage.MarketWatchMyTrader)
                    {
                        string cmwKey = ResourceMessage.CustomMW + CMarketWatchIndex;
                        var CMarketWatch = UtilityMethods.OpenMarketWatch(this, cmwKey, isMyTrader: true);
                    }
                    else if (alertmessagemw.OpenWindow == ResourceMessage.GlobalMW)
                    {
                        // The flag is only ever set to true here; unchecking the box leaves the
                        // current value unchanged.
                        if ((bool)alertmessagemw.chkDontRepeat.IsChecked)
                            Constants.isCheckedForGM = (bool)alertmessagemw.chkDontRepeat.IsChecked;
                        // The flag is persisted before the global watch opens, so the next click
                        // honours it.
                        SetGlobalMwFlag(Constants.isCheckedForGM);
                        string gmKey = ResourceMessage.GlobalMW + MarketWatchIndex;
                        var GlobalMW = UtilityMethods.OpenMarketWatch(this, gmKey);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.LogException(ex.ToString());
            }
        }

        public void CreateAdvanceBulkOrderToolwindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                // When advanced bulk orders are disabled the method returns before any window or
                // usage tag is created.
                if (!Pelralix.TradeTiger.Global.Constants.IsAdvBulkEnabled) return;
                // The bulk order view is created lazily once and shared; a reopened window gets
                // the same instance.
                if (Pelralix.TradeTiger.Global.Constants.optionChainVM.AdvanceBulkOrderWindow == null)
                {
                    Pelralix.TradeTiger.Global.Constants.optionChainVM.InitializeAdvanceBulkOrder();
                }
                if (!this.dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
                {
                    this.toolWndAdvanceBulkOrder = new ToolWindow();
                    this.toolWndAdvanceBulkOrder.KeyUp += new KeyEventHandler(ToolWindow_KeyUp);
                    this.toolWndAdvanceBulkOrder.CanClose = true;
                    this.toolWndAdvanceBulkOrder.IsFloating = true;
                    this.toolWndAdvanceBulkOrder.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.AdvanceBulkOrderWindow;
                    this.toolWndAdvanceBulkOrder.CanFloat = true;
                    this.toolWndAdvanceBulkOrder.CanAutoHide = true;
                    this.toolWndAdvanceBulkOrder.CanDockAsTabbedDocument = true;
                    this.toolWndAdvanceBulkOrder.CanDockAsToolWindow = true;
                    this.toolWndAdvanceBulkOrder.CanTogglePinState = true;
                    this.toolWndAdvanceBulkOrder.CanHide = true;
                    this.toolWndAdvanceBulkOrder.Name = toolWndKey;
                    this.toolWndAdvanceBulkOrder.Tag = toolWndKey;
                    this.toolWndAdvanceBulkOrder.TabIndex = 0;
                    this.toolWndAdvanceBulkOrder.Title = "Advance BulkOrder";
                    this.dockSiteMain.ToolWindows.Add(this.toolWndAdvanceBulkOrder);
                    // Unlike the other panels this one is not docked but floated and centred at a
                    // fixed 1050 by 550 size.
                    this.toolWndAdvanceBulkOrder.CenterToContainer(new System.Windows.Point(200, 200), new System.Windows.Size(1050, 550));
                }
                else
                {
                    this.toolWndAdvanceBulkOrder = this.dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
                    this.toolWndAdvanceBulkOrder.Content = Pelralix.TradeTiger.Global.Constants.optionChainVM.AdvanceBulkOrderWindow;

                }
                // Pinning and the usage tag run on both the new and the reused path, so every open
                // is logged with its layout name, which is empty by default.
                this.toolWndAdvanceBulkOrder.IsPinned = true;
                UATBulkOrder_Open objUatBulkOrderOpen = GetObjBO_UATBulkOrder_Open();
                objUatBulkOrderOpen.LayoutName = layoutName;
                AddTagForUATLog(objUatBulkOrderOpen);
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(nameof(MainWindow) + Constants.underscore + nameof(CreateAdvanceBulkOrderToolwindow) + Constants.Space + Constants.Colon + Constants.Space + Constants.ErrorOccurred + (ex == null ? null : ex.ToString()));
            }

        }

        /// <summary>
        /// Replaces the global watch entry with a new GlobalMW holding only isRemove, then writes
        /// the user settings. Nothing is done when the dictionary is null.
        /// </summary>
        public void SetGlobalMwFlag(bool isRemoveFlag)
        {
            if (UserData.dicRecentlyOpenedMW != null)
            {
                if (!UserData.dicRecentlyOpenedMW.ContainsKey(ResourceMessage.GlobalMW))
                {
                    var val = new GlobalMW();
                    val.DtrepatMsgGM = isRemoveFlag;
                    UserData.dicRecentlyOpenedMW.Add(ResourceMessage.GlobalMW, val);
                }
                else
                {
                    // The existing entry is replaced rather than updated, so any other fields it
                    // held are lost.
                    var v = new GlobalMW();
                    v.DtrepatMsgGM = isRemoveFlag;
                    UserData.dicRecentlyOpenedMW[ResourceMessage.GlobalMW] = v;
                }
                // Writes the settings folder so the changed flag survives a restart.
                UserData.SerializeUserDetails(null);
            }
        }
    }
}
