using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;
using CustomerInfoControl = Pelralix.TradeTiger.CustomerInfo.CustomerInfoControl;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void OnActionWatchItemSelected(object sender, ActionWatchItem actionItem)
        {
            string scripCode = string.Empty;
            string exchange = string.Empty;
            FeedExchange feedExchange = null;
            try
            {
                // Every alias of an exchange maps to one canonical exchange name and one feed, so
                // later steps see only the canonical name. For example, "NC_ALT_2" resolves as
                // "NSECH" on NCExchange.
                switch (actionItem.ActionValue)
                {
                    case "NSECH":
                    case "NC_ALT_1":
                    case "NC_ALT_2":
                        if (FeedServerExchanges.NCExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.NCExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            // This runs only when the key is absent from ReverseScripMaster.
                            // FirstOrDefault returns null when no index matches, so .ScripCode
                            // then throws; the catch below logs it and scripCode stays empty.
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesNC(index, actionItem))).ScripCode;
                        }
                        exchange = "NSECH";
                        feedExchange = FeedServerExchanges.NCExchange;
                        break;
                    case "BSECH":
                    case "BC_ALT_1":
                    case "BC_ALT_2":
                        if (FeedServerExchanges.BCExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.BCExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesBC(index, actionItem))).ScripCode;
                        }
                        exchange = "BSECH";
                        feedExchange = FeedServerExchanges.BCExchange;
                        break;
                    case "NSEFO":
                    case "NF_ALT_1":
                        if (FeedServerExchanges.NFExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.NFExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesNF(index, actionItem))).ScripCode;
                        }
                        exchange = "NSEFO";
                        feedExchange = FeedServerExchanges.NFExchange;
                        break;
                    case "BSEFO":
                    case "BF_ALT_1":
                        if (FeedServerExchanges.BFExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.BFExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesBF(index, actionItem))).ScripCode;
                        }
                        exchange = "BSEFO";
                        feedExchange = FeedServerExchanges.BFExchange;
                        break;
                    case "NASECUR":
                    case "RN_ALT_1":
                    case "RN_ALT_2":
                        if (FeedServerExchanges.RNExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.RNExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesRN(index, actionItem))).ScripCode;
                        }
                        exchange = "NASECUR";
                        feedExchange = FeedServerExchanges.RNExchange;
                        break;
                    case "MCXFO":
                    case "MX_ALT_1":
                    case "MX_ALT_2":
                        if (FeedServerExchanges.MXExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.MXExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesMX(index, actionItem))).ScripCode;
                        }
                        exchange = "MCXFO";
                        feedExchange = FeedServerExchanges.MXExchange;
                        break;
                    case "NCDEXFO":
                    case "NX_ALT_1":
                    case "NX_ALT_2":
                        if (FeedServerExchanges.NXExchange.ReverseScripMaster.ContainsKey(actionItem.key))
                        {
                            scripCode = FeedServerExchanges.NXExchange.ReverseScripMaster[actionItem.key];
                        }
                        else
                        {
                            scripCode = MarketData.IndexValues.Values.FirstOrDefault(new Func<MarketIndex, bool>(index => IndexMatchesNX(index, actionItem))).ScripCode;
                        }
                        exchange = "NCDEXFO";
                        feedExchange = FeedServerExchanges.NXExchange;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(ex.ToString());
            }
            // A failed lookup leaves scripCode empty, and so does an ActionValue outside the cases
            // above; either way nothing is subscribed and no depth window opens.
            if (scripCode.Length > 0)
            {
                if (feedExchange != null)
                {
                    // Subscribe only when the scrip is not yet on this feed, so reopening the same
                    // index does not send a second subscription.
                    if (!feedExchange.SubscribedScripCodes.Contains(scripCode))
                    {
                        FeedServerExchanges feedServer = FeedServerExchanges;
                        MarketWatchItem item = new MarketWatchItem();
                        item.Exchange = exchange;
                        item.ScripCode = scripCode;
                        bool subscribed = feedServer.SubscribeScrip(item, true, Constants.TTModules.TopBarSetting);
                    }
                }
                // The depth window depends only on the user setting. It opens even when the scrip
                // was already subscribed, but never when no scrip code was resolved.
                if (SettingFactory.DefaultInstance.CommonSetting.ShowBest5Bid)
                {
                    ShowMarketDepth(exchange, scripCode, false, null, Constants.TTModules.TopBarSetting);
                }
            }
        }

        public void InitalizeTopBarSettingWnd()
        {
            TopBarSettingWindow = new TopBarSettingWnd();
            TopBarSettingWindow.OnIndexScripEvent += new TopBarSettingWnd.OnIndexScripHandler(this.IsIndexScrip);
        }

        public void InitalizeTopBarControlWnd()
        {
            try
            {
                TopBarControl = new TopBarControlNew();
                IsTopBarDetached = false;
                TopBarControl.OnMouseDoubleClickIndicesEvent += new TopBarControlNew.OnMouseDoubleClickIndicesHandler(this.OnTopBarIndicesDoubleClick);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError("Error from InitalizeTopBarControlWnd: " + e.Message + e.StackTrace);
            }
        }

        public void EditTopBar()
        {
            try
            {
                // Editing needs both a login and CanEditTopBar. If either is missing, the user
                // sees a login prompt and the window is never prepared.
                if (!IsLoggedIn || !CanEditTopBar)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Please login to enable editing window.", Constants.MessageBoxTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return;
                }
                // Preparation must come before Owner and LoadSettings, because it may replace or
                // reset TopBarSettingWindow.
                PrepareTopBarSettingWnd();
                TopBarSettingWindow.Owner = MainWindow;
                TopBarSettingWindow.Name = "TOP_BAR_SETTING_WINDOW";
                TopBarSettingWindow.SettingViewName = "IndicesSettingView";
                TopBarSettingWindow.LoadSettings();
                // Updates are suspended before ShowDialog, which blocks until the settings window
                // closes. Resuming them is left to the settings window or whoever handles its
                // close.
                TopBarControl.SuspendUpdates();
                bool? dialogResult = TopBarSettingWindow.ShowDialog();
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError("Error from EditTopBar: " + e.Message + e.StackTrace);
            }
        }

        public void SetTopbarSettingWndPos(double top, double left)
        {
            try
            {
                Instance.TopBarSettingWindow.Top = top;
                Instance.TopBarSettingWindow.Left = left;
            }
            catch (Exception e)
            {
                // The "|top=" label is followed by the stack trace, not by the top value.
                Logger.Logger.Instance.LogError("Error from SetTopbarSettingWndPos: " + e.Message + "|top=" + e.StackTrace);
            }
        }

        private void OnTopBarIndicesDoubleClick(string symbol, string scripCode, bool openInNewWindow)
        {
            try
            {
                this.OpenIndexChart(symbol, scripCode, openInNewWindow);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        private void OpenIndexChart(string symbol, string scripCode, bool openInNewWindow)
        {
            try
            {
                if (IsLoggedIn)
                {
                    if (SettingFactory.DefaultInstance.CommonSetting.ShowChart)
                    {
                        GraphKey graphKey = new GraphKey();
                        graphKey.Symbol = symbol;
                        graphKey.ScripCode = scripCode;
                        // The chart key always uses "NSECM", whatever exchange the index comes
                        // from. The chart opens only when both the symbol and the scrip code are
                        // non-empty.
                        graphKey.Exchange = "NSECM";
                        if (!string.IsNullOrEmpty(graphKey.Symbol))
                        {
                            if (!string.IsNullOrEmpty(graphKey.ScripCode))
                            {
                                OpenChart(graphKey.Symbol, graphKey.ScripCode, openInNewWindow, false, false, false, Constants.TTModules.All.ToString(), null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        public void ChangeTopbarOwner(bool isOwner)
        {
            try
            {
                if (isOwner)
                {
                    // The helper window is shrunk to 1x1 at (-100, -100) and kept out of the
                    // taskbar, so it can be shown briefly without being seen.
                    this.TradeTigerMainForm.Top = -100.0;
                    this.TradeTigerMainForm.Left = -100.0;
                    this.TradeTigerMainForm.Width = 1.0;
                    this.TradeTigerMainForm.Height = 1.0;
                    this.TradeTigerMainForm.WindowStyle = WindowStyle.ToolWindow;
                    this.TradeTigerMainForm.ShowInTaskbar = false;
                    // Show must come before Owner is assigned, because WPF refuses an owner window
                    // that has never been shown. The helper is hidden again once the ownership
                    // link exists.
                    this.TradeTigerMainForm.Show();
                    // When owned by the hidden helper instead of MainWindow, the top bar is no
                    // longer minimized or hidden along with the main window. It stays topmost on
                    // its own.
                    TopBarControl.Owner = this.TradeTigerMainForm;
                    this.TradeTigerMainForm.Hide();
                    TopBarControl.ShowInTaskbar = false;
                    TopBarControl.Topmost = true;
                    TopBarControl.btnAlwaysOnTop.ToolTip = "Dock to primary application";
                }
                else
                {
                    // Topmost is cleared before the owner goes back to MainWindow, so the docked
                    // bar stacks with the main window again.
                    TopBarControl.Topmost = false;
                    TopBarControl.Owner = MainWindow;
                    TopBarControl.btnAlwaysOnTop.ToolTip = "Undock from primary application";
                }
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(e.ToString());
            }
        }

        /// <summary>
        /// Returns true only for valid indices on "NASECUR" or "BASECUR". A null index throws
        /// inside the try and comes back as false.
        /// </summary>
        public static bool IsCurrencyIndex(IIndices Indx)
        {
            try
            {
                if (Indx.IsValid)
                {
                    if (Indx.Exchange == "NASECUR" || Indx.Exchange == "BASECUR")
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("Error from IsCurrencyIndex: " + ex);
                return false;
            }
        }

        public bool IsIndexScrip(MarketWatchItem marketWatchItem)
        {
            try
            {
                Dictionary<string, MarketIndex> indexValues = MarketData.IndexValues;
                // The lock keeps the index dictionary from changing while FirstOrDefault
                // enumerates it. This only works if writers lock the same dictionary instance.
                lock (indexValues)
                {
                    KeyValuePair<string, MarketIndex> indexPair = MarketData.IndexValues.FirstOrDefault(new Func<KeyValuePair<string, MarketIndex>, bool>(pair => IndexMatchesItem(pair, marketWatchItem)));
                    // For a KeyValuePair, FirstOrDefault returns default(KeyValuePair) when
                    // nothing matches. A null Value therefore means no index matched.
                    if (indexPair.Value == null)
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("Error on setting entered symbol index.ex:" + ex.ToString());
                return false;
            }
        }

        private void OnExchangeIndicesDoubleClick(object sender, ExchangeIndicesEventArgs args)
        {
            try
            {
                if (IsLoggedIn)
                {
                    if (SettingFactory.DefaultInstance.CommonSetting.ShowChart)
                    {
                        GraphKey graphKey = new GraphKey();
                        graphKey.Symbol = args.IndexName;
                        graphKey.ScripCode = args.IndexCode;
                        // The same rule applies here as in OpenIndexChart: a fixed "NSECM"
                        // exchange, and the chart opens only when the user is logged in, charts
                        // are enabled, and both the name and the code are present.
                        graphKey.Exchange = "NSECM";
                        if (!string.IsNullOrEmpty(graphKey.Symbol))
                        {
                            if (!string.IsNullOrEmpty(graphKey.ScripCode))
                            {
                                OpenChart(graphKey.Symbol, graphKey.ScripCode, args.OpenInNewWindow, false, false, false, Constants.TTModules.All.ToString(), null);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
        }

        internal void InitializeCustomerInfoControl()
        {
            try
            {
                CustomerInfoView = new CustomerInfoControl();
                CustomerInfoView.OnOkClickEvent += new CustomerInfoControl.OnOkClickHanldler(this.OnCustomerInfoOk);
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogException(e);
            }
        }

    }
}
