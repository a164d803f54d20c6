using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The handlers that FeedServerExchanges' constructor subscribes to the program's event hubs (MasterData,
    /// GeneralEvents) and the feed threads it starts.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The feed exchange of an exchange name or code (NSE, NC ...), matched against each exchange's own
        /// ExchangeName and ExchangeCode; null when none matches.
        /// </summary>
        private FeedExchange GetFeedExchange(string exchangeName)
        {
            FeedExchange[] exchanges = { NCExchange, BCExchange, NFExchange, RNExchange, BFExchange, MXExchange, RMExchange, NXExchange, MFExchange };
            return exchanges.FirstOrDefault(e => e != null && (string.Equals(e.ExchangeName, exchangeName, StringComparison.OrdinalIgnoreCase) || string.Equals(e.ExchangeCode, exchangeName, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// MasterData.FetchScripCode: the scrip code of a scrip name in the exchange's reverse scrip master; empty
        /// when the exchange or the name is not known.
        /// </summary>
        private string MasterData_OnFetchScripCode(string exchangeName, string ScripData)
        {
            try
            {
                FeedExchange exchange = GetFeedExchange(exchangeName);
                string scripCode;
                if (exchange != null && exchange.ReverseScripMaster != null && ScripData != null && exchange.ReverseScripMaster.TryGetValue(ScripData, out scripCode))
                {
                    return scripCode;
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.MasterData_OnFetchScripCode() exception: " + ex.ToString());
            }
            return string.Empty;
        }

        /// <summary>
        /// MasterData.FetchIndexCodes: the code of an index of the exchange, found by its code or name in
        /// the market indices (MarketData.IndexValues); null when there is none.
        /// </summary>
        private string MasterData_OnFetchIndexCodesData(string exchangeName, string scripCode)
        {
            try
            {
                MarketIndex index = MarketData.IndexValues.Values.FirstOrDefault(i => i != null
                    && (string.IsNullOrEmpty(exchangeName) || string.Equals(i.ExchangeName, exchangeName, StringComparison.OrdinalIgnoreCase))
                    && (i.Code == scripCode || string.Equals(i.Name, scripCode, StringComparison.OrdinalIgnoreCase)));
                return index != null ? index.Code : null;
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.MasterData_OnFetchIndexCodesData() exception: " + ex.ToString());
                return null;
            }
        }

        /// <summary>Keeps the feed data type the server now sends as the program's current one.</summary>
        private void Reference_OnServerDataTypeChanged(Constants.FeedDataTypes serverDataType)
        {
            Constants.CurrentFeedDataType = serverDataType;
        }

        /// <summary>
        /// Shows a module's message in the program's message box on the interface thread (the WPF buttons and
        /// icon are taken by name).
        /// </summary>
        private void Reference_OnShowMessageBox(object sender, string text, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxButton boxButtons = (CustomMessageBox.CustomMessageBox.MessageBoxButton)Enum.Parse(typeof(CustomMessageBox.CustomMessageBox.MessageBoxButton), buttons.ToString());
                CustomMessageBox.CustomMessageBox.MessageBoxIcon boxIcon = (CustomMessageBox.CustomMessageBox.MessageBoxIcon)Enum.Parse(typeof(CustomMessageBox.CustomMessageBox.MessageBoxIcon), icon.ToString());
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        CustomMessageBox.CustomMessageBox.Show(text, caption, boxButtons, boxIcon, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }));
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.Show(text, caption, boxButtons, boxIcon, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnShowMessageBox() exception: " + ex.ToString());
            }
        }

        /// <summary>Shows a server's custom message (CustomMsg) in the program's message box on the interface thread.</summary>
        private void Reference_OnShowMessageBoxCustMg(object sender, string caption, MessageBoxButton buttons, MessageBoxImage icon, CustomMsg customMsg)
        {
            try
            {
                CustomMessageBox.CustomMessageBox.MessageBoxButton boxButtons = (CustomMessageBox.CustomMessageBox.MessageBoxButton)Enum.Parse(typeof(CustomMessageBox.CustomMessageBox.MessageBoxButton), buttons.ToString());
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        TradeTigerMessageBox.ShowCustomMsg(caption, boxButtons, customMsg);
                    }));
                }
                else
                {
                    TradeTigerMessageBox.ShowCustomMsg(caption, boxButtons, customMsg);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnShowMessageBoxCustMg() exception: " + ex.ToString());
            }
        }

        /// <summary>Opens (activates) or closes the main dock site's tool window of the key.</summary>
        private void Reference_OnToolWindowOpenClose(object sender, string key, bool isOpen)
        {
            try
            {
                MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    ToolWindow toolWindow = MainWindow.Reference.dockSiteMain.ToolWindows.FirstOrDefault(o => o.Key == key);
                    if (toolWindow == null)
                    {
                        return;
                    }
                    if (isOpen)
                    {
                        toolWindow.Activate();
                    }
                    else
                    {
                        toolWindow.Close();
                    }
                }));
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnToolWindowOpenClose() exception: " + ex.ToString());
            }
        }

        /// <summary>Opens the order window for the scrip of the event (a price alert's buy or sell).</summary>
        private void Reference_OnOrder(Constants.OrderTradeType ordType, Constants.NewOrderStatus orderStatus, MarketWatchItem mktItem)
        {
            try
            {
                MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    MainWindow.Reference.OpenOrderWindowShortcutMktWatchItem(ordType, orderStatus, mktItem);
                }));
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnOrder() exception: " + ex.ToString());
            }
        }

        /// <summary>Opens the price alert of the scrip, as the market watch's price alert menu does.</summary>
        private void Reference_OnInvokePriceAlert(string exchName, string scripCode, Constants.TTModules ttModules)
        {
            try
            {
                MarketWatchItem mktItem = new MarketWatchItem();
                mktItem.Exchange = exchName;
                mktItem.ScripCode = scripCode;
                MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    TradeTigerClient.Reference.mnuPriceAlert_Click(mktItem);
                }));
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnInvokePriceAlert() exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Subscribes (or unsubscribes) the scrips' feed on the feed server: one request an exchange, in the layout
        /// of the feed requests ("T=T", the session id, the multi-scrip (un)subscribe code, the scrip codes joined
        /// by ScripSeparator, "T" and the exchange, joined by RequestSplit and ended by RequestEnd). The scrips first go
        /// to (or leave) their exchange's market watch holder (HoldScrips), where their ticks arrive.
        /// </summary>
        private void Reference_OnFeedRequest(List<MarketWatchItem> lstScrips, bool isSubscrib, Constants.TTModules ttModules)
        {
            try
            {
                if (lstScrips == null || lstScrips.Count == 0)
                {
                    return;
                }
                HoldScrips(lstScrips.Where(i => i != null), isSubscrib);
                int tranCode = (int)(isSubscrib ? Constants.RequestTranCode.MultiFeedSubscribe : Constants.RequestTranCode.MultiFeedUnSubscribe);
                foreach (IGrouping<string, MarketWatchItem> exchange in lstScrips.Where(i => i != null).GroupBy(i => i.Exchange))
                {
                    StringBuilder buffer = new StringBuilder();
                    buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
                    buffer.Append(tranCode).Append(Constants.RequestSplit);
                    buffer.Append(string.Join(Constants.ScripSeparator, exchange.Select(i => i.ScripCode))).Append(Constants.RequestSplit);
                    buffer.Append("T").Append(Constants.RequestSplit);
                    buffer.Append(exchange.Key).Append(Constants.RequestEnd);
                    TradeTigerClient.Reference.FeedServer.SendRawRequest(buffer.ToString());
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnFeedRequest() exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Asks the trading server for the ignite calls or hits to sync: a request of the trading link in the
        /// layout of its messages (the header fields as OrderReportHeader writes them), with the ids in Message.
        /// </summary>
        private void Reference_OnSyncRequest(Constants.TradeRequestTranCode transCode, List<string> lstSync, bool isSendData, int updateFlag)
        {
            try
            {
                OrderReportHeader header = new OrderReportHeader();
                header.SessionId = Constants.SessionID.ToString();
                header.TransactionCode = ((int)transCode).ToString();
                header.Message = string.Join(",", lstSync);
                TradeTigerClient.Reference.TradingServer.SendToPrimary(header.ToString());
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.Reference_OnSyncRequest() exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// One of the feed threads: takes the ticks of the tick queue, one at a time, and hands each to the open
        /// hit maps, charts (ProcessTickQueue's chart branch), portfolio greeks watches and advance option chains that its exchange lists
        /// for its scrip (ProcessTickQueue's greeks and option chain branches), news pages and the strategy process (FeedEnqueue). A failing tick is logged and
        /// the next one taken; the thread ends when the queue is disposed.
        /// </summary>
        private void RunFeedDataExchanging()
        {
            while (true)
            {
                try
                {
                    DataModel.MarketWatchVO tick = TickQueue.Dequeue();
                    if (tick == null)
                    {
                        return;
                    }
                    foreach (var item in HitMapCollection.Values.ToList())
                    {
                        item.UpdatePrice(tick);
                    }
                    if (DicGraphCollection.Count > 0)
                    {
                        BroadCastTickToGraphs(tick.MWItemVO.ExchangeSegment, tick);
                    }
                    List<string> lstGreekList = null;
                    List<string> lstOptionChainList = null;
                    FeedExchange exchange = GetExchangeOfCode(tick.MWItemVO.ExchangeSegment);
                    if (exchange != null && exchange.ScripInPortFolioGreekwatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstGreekList = exchange.ScripInPortFolioGreekwatch[tick.MWItemVO.SeriesUniqueID];
                    if (exchange != null && exchange.ScripInAdvanceOptionChain.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstOptionChainList = exchange.ScripInAdvanceOptionChain[tick.MWItemVO.SeriesUniqueID];
                    if (lstGreekList != null)
                    {
                        lock (lstGreekList)
                        {
                            lstGreekList.ForEach(tradingSym => UpdatePortfolioGreekWatch(tradingSym, tick));
                        }
                    }
                    if (lstOptionChainList != null)
                    {
                        lock (lstOptionChainList)
                        {
                            lstOptionChainList.ForEach(tradingSym => UpdateAdvanceOptionChain(tradingSym, tick));
                        }
                    }
                    TradeTigerClient.Reference.UpdateNewsFeed(tick.MWItemVO);
                    StrategySetting.StgyProcess.StgyRef.FeedEnqueue(tick.Tick);
                }
                catch (Exception ex)
                {
                    Global.ErrorLogger.Error("FeedServerExchanges.RunFeedDataExchanging() exception: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Adds (or removes) scrips in the focused market watch (AddScrip, RemoveScripsFromModule) and returns
        /// them; an empty list when no market watch has the focus.
        /// </summary>
        public List<MarketWatchItem> AddScripsToMarketWatch(List<MarketWatchItem> scripList, bool isAdded, Constants.TTModules module)
        {
            MarketWatch.MarketWatchControl marketWatch;
            if (!DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch))
            {
                return new List<MarketWatchItem>();
            }
            if (isAdded) AddScrip(scripList, true, module); else RemoveScripsFromModule(scripList, true, false, false);
            return scripList;
        }

        /// <summary>Adds (or removes) one scrip in the focused market watch; false when no market watch has the focus.</summary>
        public bool AddScripToMarketWatch(MarketWatchItem scrip, bool isAdded, Constants.TTModules module)
        {
            return AddScripsToMarketWatch(new List<MarketWatchItem> { scrip }, isAdded, module).Count > 0;
        }
    }
}
