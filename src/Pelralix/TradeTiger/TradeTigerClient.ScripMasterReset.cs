using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.TradeTigerLayer;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void ResetScripMaster(string strTopicName)
        {

            if (strTopicName != null)
            {

                switch (strTopicName)
                {
                    case "Topic_ScripMaster_NC_":
                        if (FeedServerExchanges.NCExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.NCExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.NCExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.NCExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.NCExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;

                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("NC");
                        break;
                    case "Topic_ScripMaster_BC_":
                        if (FeedServerExchanges.BCExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.BCExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.BCExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.BCExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.BCExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;

                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("BC");
                        break;
                    case "Topic_ScripMaster_NF_":
                        if (FeedServerExchanges.NFExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.NFExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.NFExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.NFExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("NF");
                        if (this.downloader != null)
                            this.downloader.DownloadMasterStart("NF");
                        break;

                    case "Topic_ScripMaster_BF_":
                        if (FeedServerExchanges.BFExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.BFExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.BFExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.BFExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("BF");
                        if (this.downloader != null)
                            this.downloader.DownloadMasterStart("BF");
                        break;

                    case "MX":
                        if (FeedServerExchanges.MXExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.MXExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.MXExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.MXExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("MX");
                        if (this.downloader != null)
                            this.downloader.DownloadMasterStart("MX");
                        break;

                    // The RM case only clears and flags the master. It starts no download here, so
                    // one has to be triggered somewhere else.
                    case "Topic_ScripMaster_RM_":
                        if (FeedServerExchanges.RMExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.RMExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.RMExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.RMExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.RMExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        break;

                    case "NX":
                        if (FeedServerExchanges.NXExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.NXExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.NXExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.NXExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("NX");
                        if (this.downloader != null)
                            this.downloader.DownloadMasterStart("NX");
                        break;

                    // MF has only a forward map to clear, and like RM it starts no download from
                    // here.
                    case "Topic_ScripMaster_MF_":
                        if (FeedServerExchanges.MFExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.MFExchange.DicScripMaster.Clear();

                        FeedServerExchanges.MFExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        break;

                    // The RX topic key resets the RN exchange, and the downloads are started with
                    // the "RX" code.
                    case "Topic_ScripMaster_RX_":
                        if (FeedServerExchanges.RNExchange.DicScripMaster.Count > 0)
                            FeedServerExchanges.RNExchange.DicScripMaster.Clear();

                        if (FeedServerExchanges.RNExchange.ReverseScripMaster.Count > 0)
                            FeedServerExchanges.RNExchange.ReverseScripMaster.Clear();

                        FeedServerExchanges.RNExchange.MasterDownloadStatus = Constants.ScripMasterStatus.ToDownload;
                        if (AddScripWindow != null)
                            AddScripWindow.DownloadMasterStart("RX");
                        if (this.downloader != null)
                            this.downloader.DownloadMasterStart("RX");
                        break;
                }

            }

            // ProcessOrderMessage is queued on the add-scrip window's dispatcher so it runs on
            // that window's UI thread. It is skipped when no window exists.
            if (AddScripWindow != null)
                AddScripWindow.Dispatcher.BeginInvoke(new Action(ProcessOrderMessage), System.Windows.Threading.DispatcherPriority.Normal);
        }

        /// <summary>
        /// nIndex follows the slot order of UpdateValidExchanges: 0 NC, 1 BC, 2 NF, 3 BF, 4 MX, 5
        /// NX. Any value outside 0 to 8 changes nothing.
        /// </summary>
        private void SetApplyContinuousQuoting(int nIndex, bool value)
        {
            try
            {
                switch (nIndex)
                {
                    case 0:
                        Setting_ApplyContinuousQuoting_NC = value;
                        break;
                    case 1:
                        Setting_ApplyContinuousQuoting_BC = value;
                        break;
                    case 2:
                        Setting_ApplyContinuousQuoting_NF = value;
                        break;
                    case 3:
                        Setting_ApplyContinuousQuoting_BF = value;
                        break;
                    case 4:
                        Setting_ApplyContinuousQuoting_MX = value;
                        break;
                    case 5:
                        Setting_ApplyContinuousQuoting_NX = value;
                        break;
                    case 6:
                        Setting_ApplyContinuousQuoting_BX = value;
                        break;
                    case 7:
                        Setting_ApplyContinuousQuoting_RX = value;
                        break;
                    case 8:
                        Setting_ApplyContinuousQuoting_MF = value;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(ex);
            }
        }

        /// <summary>
        /// Sets the market status of seven exchanges to Blank. RN and MF are not included in this
        /// list.
        /// </summary>
        public void ClearMarketStatus()
        {
            try
            {
                MarketStatus_Pre(FeedServerExchanges.NCExchange, Constants.Status.Blank);
                MarketStatus_Pre(FeedServerExchanges.BCExchange, Constants.Status.Blank);
                MarketStatus_Pre(FeedServerExchanges.NFExchange, Constants.Status.Blank);
                MarketStatus_Pre(FeedServerExchanges.BFExchange, Constants.Status.Blank);
                MarketStatus_Pre(FeedServerExchanges.MXExchange, Constants.Status.Blank);
                MarketStatus_Pre(FeedServerExchanges.RMExchange, Constants.Status.Blank);
                MarketStatus_Pre(FeedServerExchanges.NXExchange, Constants.Status.Blank);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(ex);
            }
        }

        /// <summary>
        /// Opens or activates the add-instrument dialog for the calling screen, sets its title and
        /// tab state, and moves focus to the right input. A "MouseDoubleClick" source opens the
        /// dialog modally in its own window instead of through the window manager.
        /// </summary>
        public void ShowAddScirpWindow(string triggerSource)
        {
            try
            {
                // The window is created lazily, so every member access below depends on
                // AddScripAdd assigning AddScripWindow.
                if (AddScripWindow == null)
                {
                    AddScripAdd();
                }
                AddScripWindow.ReceiveTriggerSource(triggerSource);

                // Docked handling is skipped for double-click, because that path hosts the control
                // in a modal window further down.
                if (triggerSource != "MouseDoubleClick")
                {
                    // The dialog can already be registered under three different keys, and they
                    // are checked in order: AddScrip first, then AddScripFno, then
                    // AddScripCurrency. A new AddScrip window is opened only when none of them is
                    // present.
                    if (MainWindowManager.GetInstance().dicOpenWindows.Keys.Contains("AddScrip"))
                    {
                        GeneralEvents.Reference.Debug("Add study with bod");
                        MainWindowManager.GetInstance().ActivateWindow("AddScrip", true);
                    }
                    else if (MainWindowManager.GetInstance().dicOpenWindows.Keys.Contains("AddScripFno"))
                    {
                        MainWindowManager.GetInstance().ActivateWindow("AddScripFno", true);
                        // Reactivating the derivative or currency variant turns the derivative
                        // combo back on, in case an earlier portfolio-greeks call disabled it.
                        if (!AddScripWindow.cmbScripDerivative.IsEnabled)
                        {
                            AddScripWindow.cmbScripDerivative.IsEnabled = true;
                        }
                    }
                    else if (MainWindowManager.GetInstance().dicOpenWindows.Keys.Contains("AddScripCurrency"))
                    {
                        MainWindowManager.GetInstance().ActivateWindow("AddScripCurrency", true);
                        if (!AddScripWindow.cmbScripDerivative.IsEnabled)
                        {
                            AddScripWindow.cmbScripDerivative.IsEnabled = true;
                        }
                    }
                    else
                    {
                        MainWindowManager.GetInstance().OpenWindow("AddScrip", null, false);
                    }
                }

                if (triggerSource == "MarketWatch" || triggerSource == "Ticker")
                {
                    MainWindowManager.GetInstance().SetWindowTitle("AddScrip", "Add Scrip");
                }
                else if (triggerSource == "Chart" || triggerSource == "Chart")
                {
                    MainWindowManager.GetInstance().SetWindowTitle("AddScrip", "Add Chart Scrip");
                }
                else if (triggerSource == "MultiChart")
                {
                    MainWindowManager.GetInstance().SetWindowTitle("AddScrip", "Add Chart Scrip");
                }
                else if (triggerSource == "StockBoard")
                {
                    MainWindowManager.GetInstance().SetWindowTitle("AddScrip", "Add Scrip");
                }
                else
                {
                    // Any source not named in the checks above, including "MouseDoubleClick", gets
                    // the "AddStudy" title.
                    MainWindowManager.GetInstance().SetWindowTitle("AddScrip", "AddStudy");
                }

                // From the portfolio greeks screen, the underlying of the last focused watch is
                // preselected and locked, so the user can only add that underlying's contracts. If
                // that watch is not in the collection, the dialog opens without any preselection.
                if (triggerSource == "PortFolioGreeksWatch")
                {
                    if (FeedServerExchanges.DicPortFGreeksWatchCollection.ContainsKey(Constants.LastFocusedPortfGreeksWatch))
                    {
                        if (PortFolioGreeksWatchControl.fnoOrCurrency == "RX")
                        {
                            AddScripWindow.tabAddScrip.SelectedIndex = 2;
                            AddScripWindow.cmbScripCurrency.SelectedItem = FeedServerExchanges.DicPortFGreeksWatchCollection[Constants.LastFocusedPortfGreeksWatch].undlying;
                            AddScripWindow.cmbScripCurrency.IsEnabled = false;
                        }
                        else
                        {
                            AddScripWindow.tabAddScrip.SelectedIndex = 1;
                            AddScripWindow.cmbScripDerivative.SelectedItem = FeedServerExchanges.DicPortFGreeksWatchCollection[Constants.LastFocusedPortfGreeksWatch].undlying;
                            AddScripWindow.cmbScripDerivative.IsEnabled = false;
                            AddScripWindow.IsFromPortfolioGreeks = true;
                        }
                    }
                }
                else
                {
                    // For any other source, both combos are unlocked again so a lock left over
                    // from a portfolio-greeks call does not persist.
                    AddScripWindow.cmbScripDerivative.IsEnabled = true;
                    AddScripWindow.cmbScripCurrency.IsEnabled = true;
                }

                // Focus goes to the main input of whichever tab is currently selected. A tab index
                // above 3 leaves focus unchanged.
                switch (AddScripWindow.tabAddScrip.SelectedIndex)
                {
                    case 0:
                        AddScripWindow.txtScrNameEq.Focus();
                        AddScripWindow.txtScrNameEq.SelectAll();
                        break;
                    case 1:
                        AddScripWindow.cmbScripDerivative.Focus();
                        break;
                    case 2:
                        AddScripWindow.cmbScripNameCommodity.Focus();
                        break;
                    case 3:
                        AddScripWindow.cmbScripCurrency.Focus();
                        break;
                }
                if (triggerSource == "MouseDoubleClick")
                {
                    GeneralEvents.Reference.Debug("Double Click Addstudy");
                    // This variable is read from Constants.RecentlyOpenedGraph but is not used
                    // afterwards.
                    Window currentCharApp = Constants.RecentlyOpenedGraph;
                    IsfromChart = true;
                    Window win = new Window();
                    win.Title = "AddStudy";
                    // The add-scrip control becomes the content of a new 400 by 400 window.
                    // ShowDialog blocks until that window is closed, so IsfromChart stays true for
                    // the whole modal session.
                    win.Content = AddScripWindow;
                    win.Width = 400;
                    win.Height = 400;
                    this.bn = win;
                    bn.ShowDialog();
                }
                else
                {
                    IsfromChart = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error("ShowAddScirpWindow : " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Tears down the market and order connections. The dummy disconnect message is sent only
        /// when the socket is connected, the network is up and the primary client is active.
        /// Everything after that runs unconditionally, whichever way the send check went.
        /// </summary>
        public void DisConnect()
        {
            try
            {
                if (isSocketConnect)
                {
                    if (Constants.IsNetworkAvailable)
                    {
                        if (MWAPI.GetInstance().PrimClient)
                        {
                            StringBuilder sb = new StringBuilder();
                            // The message is pipe-delimited: session id, the code 2001, an empty
                            // field, a fixed text, then disconnectMessage.
                            string strData = sb.Append(Constants.SessionID).Append("|").Append(2001).Append("|")
                                .Append("").Append("|").Append("Dummy Disconnect Request").Append("|").Append(disconnectMessage).ToString();
                            MWAPI.GetInstance().Send(strData);
                            // The connection timer is restarted right after the send, before the
                            // connections are stopped.
                            MWConnectionTime.Instance.Restart_MWApi_Timer();
                        }
                    }
                }

                // Stall monitoring is stopped before Disconnect is called, so the disconnect
                // itself is not reported as a stall.
                MWAPI.GetInstance().StalledStop(true);
                BOAPI.GetInstance().StalledStop(true);
                MWAPI.GetInstance().Disconnect();
                BOAPI.GetInstance().Disconnect();
                Toolsfactory.GetInstance().DisconnectTooling();
                if (MD != null)
                    MD.ApplyDisconnection(false);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns a tick for a scrip code from the exchange's cached scrip map. If the code is not
        /// cached, it registers a new instrument through NewInst and returns null, so callers must
        /// allow for null on the first lookup. A null or unknown topic also returns null.
        /// </summary>
        private Tick PreCalTick(string strTopicName, string scripCode)
        {
            Tick tick = null;
            try
            {
                if (strTopicName != null)
                {
                    switch (strTopicName)
                    {
                        case "Topic_Fed_NC_":
                            if (FeedServerExchanges.NCExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.NCExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "NC";
                                mwm.TopicName = "Topic_Fed_NC_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        case "Topic_Fed_BC_":
                            if (FeedServerExchanges.BCExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.BCExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "BC";
                                mwm.TopicName = "Topic_Fed_BC_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        case "Topic_Fed_NF_":
                            if (FeedServerExchanges.NFExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.NFExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                // The Variant strings are not uniform across exchanges. NF uses
                                // "NFO", BF uses "BFO" and RM uses "MCX", while the others repeat
                                // the exchange code.
                                mwm.Variant = "NFO";
                                mwm.TopicName = "Topic_Fed_NF_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        case "Topic_Fed_BF_":
                            if (FeedServerExchanges.BFExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.BFExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "BFO";
                                mwm.TopicName = "Topic_Fed_BF_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        case "Topic_Fed_MX_":
                            if (FeedServerExchanges.MXExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.MXExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "MX";
                                mwm.TopicName = "Topic_Fed_MX_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        case "Topic_Fed_NX_":
                            if (FeedServerExchanges.NXExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.NXExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "NX";
                                mwm.TopicName = "Topic_Fed_NX_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        // The RX feed topic is looked up against the RN exchange map.
                        case "Topic_Fed_RX_":
                            if (FeedServerExchanges.RNExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.RNExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "RX";
                                mwm.TopicName = "Topic_Fed_RX_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                        case "Topic_Fed_RM_":
                            if (FeedServerExchanges.RMExchange.DicScripCode.ContainsKey(scripCode))
                            {
                                tick = Helper.ToTick(FeedServerExchanges.RMExchange.DicScripCode[scripCode]);
                            }
                            else
                            {
                                MarketWatchItem mwm = new MarketWatchItem();
                                mwm.Variant = "MCX";
                                mwm.TopicName = "Topic_Fed_RM_";
                                mwm.ScripCode = scripCode;
                                FeedServerExchanges.NewInst(mwm, true, Constants.TTModules.Login);
                            }
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(ex.Message + ex.StackTrace);
            }
            return tick;
        }

    }
}
