using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using System.Threading;


namespace Pelralix.TradeTiger
{
   public partial class FeedServerExchanges
    {
        /// <summary>
        /// Delegate fot Market Status
        /// </summary>
        private void MXExchange_OnMarketStatusChange(object sender, MarketIndex marketIndex)
        {
            // Market-status events arrive on the feed thread. The status-changed handler is queued
            // to the UI thread and is not awaited. When the event is raised on the UI thread
            // itself, MarketStatusChangedFromThread is never called.
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(MarketStatusChangedFromThread));
                }
                // The index update runs on the calling thread, whichever thread that is, and only
                // while a heat map exists. It can run before the queued status handler has
                // executed.
                if (TradeTigerViewHelper.HeatMap != null)
                {
                    UpdateIndexFromMarketStatus(marketIndex);
                }
            }
            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in Market Status Change ->" + ex); }
        }

        //FTP Response Sending to WS List
        private void MXExchange_OnWSListFTP(object sender, string[] wSList)
        {
            try
            {
                // This pattern repeats in the handlers below. Off the UI thread the work is posted
                // with BeginInvoke and the feed thread returns straight away. On the UI thread the
                // same body runs inline. Both branches carry their own try/catch because an
                // exception inside a posted delegate would otherwise surface on the dispatcher
                // rather than in this method.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            // Every open options view receives the same list. Null entries in the
                            // collection are skipped and do not stop the loop.
                            foreach (DOCFView view in TradeTigerClient.Reference.FeedServerExchanges.DOCFCollection.Values)
                            {
                                if (view != null)
                                    OptionsViewHelp.SetWSListData(view, wSList);
                            }
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                    }));
                }

                else
                {
                    try
                    {

                        foreach (DOCFView view in TradeTigerClient.Reference.FeedServerExchanges.DOCFCollection.Values)
                        {
                            if(view != null)
                            OptionsViewHelp.SetWSListData(view, wSList);
                        }
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                }

            }
            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in OnWSListFTP ->" + ex.Message + ex.StackTrace); }

        }

        private void MXExchange_OnIVTickData(object sender, IVTickData tradeAnalysisResult)
        {

            // Unlike the other handlers, the posted branch has no try/catch. A failure while
            // matching or assigning inside it is not logged here and propagates on the dispatcher.
            if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    foreach (KeyValuePair<string, GraphContainer> KvP in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        // A chart takes the tick only when both the token and the exchange code
                        // match. The same token on another exchange is ignored.
                        if (KvP.Value.GraphView.CurrentToken == tradeAnalysisResult.GetToken())
                        {
                            if (KvP.Value.GraphView.CurrentExCode == tradeAnalysisResult.GetExCode())
                            {
                                // The closing value is narrowed to float for the chart's last-tick
                                // pair, so precision beyond float is lost.
                                KvP.Value.LastTickData = new KeyValuePair<string, float>(tradeAnalysisResult.GetTokenString(), Convert.ToSingle(tradeAnalysisResult.Close));
                            }
                        }
                    }
                }));
            }
            else
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> KvP in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (KvP.Value.GraphView.CurrentToken == tradeAnalysisResult.GetToken())
                        {
                            if (KvP.Value.GraphView.CurrentExCode == tradeAnalysisResult.GetExCode())
                            {
                                KvP.Value.LastTickData = new KeyValuePair<string, float>(tradeAnalysisResult.GetTokenString(), Convert.ToSingle(tradeAnalysisResult.Close));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogMessage("Exception in Lasttick OnTickDataChanged-->" + ex);
                }

            }
        }

        private void MXExchange_OnGraphHeadDataHanlder(object sender, string token, string headData, List<object[]> histList)
        {
            try
            {
                // The arguments are captured by the posted delegate. The chart receives the list
                // instances as they stand when the delegate runs, not when the event fired.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            if (MainWindow.Reference != null)
                                MainWindow.Reference.GetGraphHeadData(token, headData, histList);
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow-------" + ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in graph head data ->" + ex.Message + "\n" + ex.StackTrace); }
                    }));
                }

                else
                {
                    try
                    {
                        if(MainWindow.Reference != null)
                        MainWindow.Reference.GetGraphHeadData(token, headData, histList);
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow-------" + ex.Message + "\n" + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in graph head data ->" + ex.Message + "\n" + ex.StackTrace); }
                }

            }
            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in OnGraphHeadData ->" + ex.Message + "\n" + ex.StackTrace); }
        }

        private void MXExchange_OnTickQueryData(object sender, string token, string intradayData, List<MarketSummaryData> data)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            if (MainWindow.Reference != null)
                                MainWindow.Reference.GetGraphIntradayData(token, intradayData, data);
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in graph intraday data ->" + ex.Message + "\n" + ex.StackTrace); }
                    }));
                }

                else
                {
                    try
                    {
                        if(MainWindow.Reference != null)
                        MainWindow.Reference.GetGraphIntradayData(token, intradayData, data);
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in graph intraday data ->" + ex.Message + "\n" + ex.StackTrace); }
                }

            }
            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in OnTickQueryData ->" + ex.Message + "\n" + ex.StackTrace); }
        }

        private void MXExchange_OnALLDFT_Response(object sender, object ReqID, string exChangeName)
        {
            // The sender is cast directly to a DFTCommodityScripMasterNew array. This handler is
            // wired to both the master-from-file event and the all-DFT-response event, so both
            // must raise with that array as the sender, or the cast throws. There is no try/catch
            // around it.
            TradeTigerViewHelper.StartDownloadFilesFTPMCXNSP((DFTCommodityScripMasterNew[])sender);
        }

        private void MXExchange_OnAdvADSComplete(object sender, char flag, int StockCount, string RecordDesc)
        {
            try
            {
                // The result of the save is not checked. The steps below run whether or not the
                // save succeeded.
                bool success = Methods.SaveScripmaster(MXExchange.DicScripMaster, MXExchange.ReverseScripMaster);

                if (Settings.Instance().EnableResearch)
                {
                    updateResearch();
                }
                // The three saves and the byte unsubscription run before the open windows are told
                // about the new instruments, so those windows are refreshed after the lists are
                // written.
                SaveMX();
                SaveMG();
                SaveMC();
                UnSubscriptionForByte();
                if (TTWindowHelper.ServicesWindow != null)
                {
                    // The services window gets the exchange-code list and the reverse master. The
                    // add-scrip window gets the exchange codes and the forward master.
                    LoginStateServices.Update_InstrumentChanged(TTWindowHelper.ServicesWindow, Methods.GetExCodeList(MXExchange), MXExchange.ReverseScripMaster);
                }
                if(TradeTigerClient.Reference.AddScripWindow != null)
                {
                    AddScripWindow.Update_InstrumentChanged(TradeTigerClient.Reference.AddScripWindow, Methods.GetExchangeCodes(MXExchange), MXExchange.DicScripMaster);
                }
                // The global references are replaced only after the windows have been updated.
                // Code that reads Global.MarketData during those updates still sees the previous
                // masters.
                Global.MarketData.MXScripmaster = MXExchange.DicScripMaster;
                Global.MarketData.ReverseMXScripMaster = MXExchange.ReverseScripMaster;
                // DOCF subscription comes last, once the global masters point at the new data.
                SubscriptionForDOCF();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
            // Indices load in a separate try so they still load when any earlier step throws. This
            // path uses the trade date, while the NX path uses GetDate.
            try
            {
                IndicesView.Load(Global.Exchange.MX, DateTimeHelper.GetTradeDate(), MXExchange.ReverseScripMaster);
            }
            catch (Exception exp) { Logger.Logger.Instance.LogException(exp); }
        }

        private void NXExchange_OnIndicesComplete(object sender, char flag, int StockCount, string RecordDesc)
        {
            try
            {
                // Any flag other than 'F' is overwritten with the message-board source flag before
                // it is logged.
                if (flag != 'F')
                    flag = Constants.ScripMasterSourceFlagForMessageBoard;
                // The downloader build stops here, after normalising the flag. It does no logging,
                // saving or UI refresh and does not load indices.
                if (Constants.AppID == Constants.AppIDs.ScripMasterDownloader)
                    return;
                // RecordDesc is left out of both log lines, which end with an empty "RecordDesc=".
                GeneralEvents.Reference.LogMessage("flag=" + flag + ",StockCount=" + StockCount + ",RecordDesc=");
                Logger.Logger.Instance.LogMessage("flag=" + flag + ",StockCount=" + StockCount + ",RecordDesc=");
                // MasterDownloaderWindow is used without a null check. If that window is absent,
                // everything after this line, including the save, is skipped, and only the indices
                // load in the second try still runs.
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateStatus(Constants.nseClientCred, Constants.ScripMasterDownloadCompleted);

                // The steps from here on mirror the MX completion handler, applied to the NX
                // masters.
                bool success = Methods.SaveScripmaster(NXExchange.DicScripMaster, NXExchange.ReverseScripMaster);

                if (Settings.Instance().EnableResearch)
                {
                    updateResearch();
                }
                SaveMX();
                SaveMG();
                SaveMC();
                UnSubscriptionForByte();
                if (TTWindowHelper.ServicesWindow != null)
                {
                    LoginStateServices.Update_InstrumentChanged(TTWindowHelper.ServicesWindow, Methods.GetExCodeList(NXExchange), NXExchange.ReverseScripMaster);
                }
                if(TradeTigerClient.Reference.AddScripWindow != null)
                {
                    AddScripWindow.Update_InstrumentChanged(TradeTigerClient.Reference.AddScripWindow, Methods.GetExchangeCodes(NXExchange), NXExchange.DicScripMaster);
                }
                Global.MarketData.NXScripmaster = NXExchange.DicScripMaster;
                Global.MarketData.ReverseNXScripMaster = NXExchange.ReverseScripMaster;
                SubscriptionForDOCF();
            }
            catch (Exception exp) { Logger.Logger.Instance.LogMessage("Exception in Indices Completed ->" + exp); }
            try
            {
                // Indices for NX load with GetDate, not the trade date used for MX. The load runs
                // even if the block above failed.
                IndicesView.Load(Global.Exchange.NX, DateTimeHelper.GetDate(), NXExchange.ReverseScripMaster);
            }
            catch (Exception exp) { Logger.Logger.Instance.LogException(exp); }
        }

        /// <summary>
        /// Handler : OnMarketSummaryCompleted
        /// </summary>
        private void NXExchange_OnMarketSummaryCompleted(object sender, Constants.MarketSummaryType typ, List<MarketSummaryData> data)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            if (MainWindow.Reference != null) MainWindow.Reference.Update_MarketSummary(typ, data);
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow----------> " + ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                    }));
                }
                else
                {
                    try
                    {
                        if (MainWindow.Reference != null) MainWindow.Reference.Update_MarketSummary(typ, data);
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow----------> " + ex.Message + "\n" + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                }
            }
            catch (Exception excep) { Logger.Logger.Instance.LogMessage("Exception in Market Summary completed(new) ->" + excep.Message + excep.StackTrace); }
        }

        private void NXExchange_OnAdvMarketSummaryCompleted(object sender, MarketIndex idata)
        {
            try
            {
                // OnIndicesChanged is queued only when the event is raised off the UI thread. A
                // call made on the UI thread does nothing.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(OnIndicesChanged));
                }
            }
            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in Adv Indices Completed ->" + ex); }
        }

        /// <summary>
        /// Handler : OnPredifinedScripsCompleted
        /// </summary>
        private void NXExchange_OnPredifinedScripsCompleted(object sender, Constants.ExCode exchangeCode, string scrips)
        {
            try
            {
                // The downloader build has no add-scrip screen to feed, so it returns before any
                // dispatcher work.
                if (Constants.AppID == Constants.AppIDs.ScripMasterDownloader)
                {
                    return;
                }
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            // The change is fired only while an add-scrip window is active. If
                            // none is open, the update is dropped and not replayed later.
                            if (TTWindowHelper.ActiveAddScripWindow != null) ((App)Application.Current).fireOnPredefinedScripsChanged(exchangeCode, scrips);
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow--------"+ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                    }));
                }
                else
                {
                    try
                    {
                        if (TTWindowHelper.ActiveAddScripWindow != null) ((App)Application.Current).fireOnPredefinedScripsChanged(exchangeCode, scrips);
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow--------"+ex.Message + "\n" + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogMessage("Exception in OnPredefinedScripsChanged ->" + ex);
            }
        }

        /// <summary>
        /// Delegate for Market Depth
        /// </summary>
        private void NXExchange_OnMarketDepth(object sender, MarketDepthVO mdvo)
        {
            try
            {
                // The same depth object goes to the popup, the strategy view, the charts, the
                // market watch and the alert collection. Any of them that changes it affects the
                // others.
                MarketDepthVO page = mdvo;
                try
                {
                    // The popup key is the exchange code joined directly to the token with no
                    // separator.
                    string dictKey = mdvo.ExCode + mdvo.TouchlineToken;
                    if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            try
                            {
                                if (TradeTigerViewHelper.MarketDepthPopup.Contains(dictKey))
                                {
                                    MarketDepthHelper.SetMarketDepthExchangeValue(MarketDepthHelper.GetMarketDepthExchangeValue(this, mdvo.ExCode, mdvo.TouchlineToken, dictKey), page);
                                }

                                // The lookup checks StrategyHelper's collection but reads
                                // DicStgyMarketDepthCollection. A token present in the first and
                                // absent in the second throws, and the error is logged by the
                                // catch below.
                                if (StrategyHelper.StrategyMarketDepthCollection.ContainsKey(mdvo.TouchlineToken))
                                {
                                    MarketDepthHelper.SetMarketDepthExchangeValue(DicStgyMarketDepthCollection[mdvo.TouchlineToken], page);
                                }
                            }
                            catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                        }));
                    }
                    else
                    {
                        try
                        {

                            if (TradeTigerViewHelper.MarketDepthPopup.Contains(dictKey))
                            {
                                MarketDepthHelper.SetMarketDepthExchangeValue(MarketDepthHelper.GetMarketDepthExchangeValue(this, mdvo.ExCode, mdvo.TouchlineToken, dictKey), page);
                            }

                            if (StrategyHelper.StrategyMarketDepthCollection.ContainsKey(mdvo.TouchlineToken))
                            {
                                MarketDepthHelper.SetMarketDepthExchangeValue(DicStgyMarketDepthCollection[mdvo.TouchlineToken], page);
                            }
                           
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                    }

                    // Chart notification, the market-watch update and the alert update run on the
                    // feed thread, not the UI thread. They can run before the posted popup update.
                    try
                    {
                        foreach (KeyValuePair<string, GraphContainer> KvP in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                        {
                            if (KvP.Value.GraphView.CurrentToken == mdvo.TouchlineToken)
                            {
                                if (KvP.Value.GraphView.CurrentExCode == mdvo.ExCode)
                                {
                                    // Only charts showing this token on this exchange receive the
                                    // event.
                                    KvP.Value.TLDataFeedEvent(mdvo); //fire TLDataFeedEvent for each Chart page
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.LogException(ex);
                    }

                    // The market watch and alerts are updated even when the chart loop above
                    // failed, because that loop has its own catch. A throw from AddOrUpdate skips
                    // the alert update.
                    MarketWatchCollection.Instance().AddOrUpdate(page);
                    AlertToTradeHelper.Instance().AddOrRemoveMDToAlertCollection(page);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.LogMessage("Exception in MarketDepth(inside) ->" + ex.Message + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogMessage("Exception in MarketDepth ->" + ex);
            }
        }

        private void NXExchange_OnMarketWatch(object sender, MarketWatchVO mwvo)
        {
            // NX market-watch updates carry the NSE client credential. The MX exchange was
            // initialised with the BSE one.
            UpdateMarketWatch(mwvo, Constants.nseClientCred);
        }

        private void NXExchange_OnWSListFTP(object sender, string[] wSList)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        try
                        {
                            if (MainWindow.Reference != null)
                                MainWindow.Reference.SetWSListData(wSList);
                        }
                        catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                        catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                    }));
                }
                else
                {
                    try
                    {
                        if (MainWindow.Reference != null)
                            MainWindow.Reference.SetWSListData(wSList);
                    }
                    catch (StackOverflowException ex) { Logger.Logger.Instance.LogMessage("StackOverFlow---------" + ex.Message + "\n" + ex.StackTrace); }
                    catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception----------> " + ex.Message + "\n" + ex.StackTrace); }
                }
            }
            catch (Exception ex) { Logger.Logger.Instance.LogMessage("Exception in WS list ->" + ex.Message + ex.StackTrace); }
        }

        /// <summary>
        /// This creates the MX connection, wires its events and connects. Handlers are attached
        /// before Connect so that no early event is missed.
        /// </summary>
        private void InitializeMXExchange()
        {
            try
            {
                this.MXExchange = new MXExchange();
                // The downloader build initialises without wiring any handlers and never calls
                // Connect. No feed events reach this class in that mode.
                if (Constants.AppID == Constants.AppIDs.ScripMasterDownloader)
                {
                    // Trade status is reset only in the downloader path.
                    Methods.SetTradeStatus(Constants.TradeStatus.None);
                    MXExchange.Initialize(Constants.ExCode.MX, Constants.bseClientCred, Constants.MXFeedServerKey, 1, 1, 1, 1, 1);
                    return;
                }
                MXExchange.Initialize(Constants.ExCode.MX, Constants.bseClientCred, Constants.MXFeedServerKey, 1, 1, 1, 1, 1);
                MXExchange.OnIndicesComplete += new TraderLibrary.FeedExchange.OnIndicesCompleteHandler(MXExchange_OnIndicesComplete);
                MXExchange.OnAdvIndicesComplete += new TraderLibrary.FeedExchange.OnAdvIndicesCompleteHandler(MXExchange_OnAdvIndicesComplete);
                MXExchange.OnLogger += new TraderLibrary.FeedExchange.OnLoggerHandler(MXExchange_OnLogger);
                MXExchange.OnMarketDepth += new TraderLibrary.FeedExchange.OnMarketDepthHandler(MXExchange_OnMarketDepth);
                MXExchange.OnMarketStatusChange += new TraderLibrary.FeedExchange.OnMarketStatusChangeHandler(MXExchange_OnMarketStatusChange);
                MXExchange.OnMarketSummaryCompleted += new TraderLibrary.FeedExchange.OnMarketSummaryCompletedHandler(MXExchange_OnMarketSummaryCompleted);
                MXExchange.OnAdvMarketSummaryCompleted += new TraderLibrary.FeedExchange.OnAdvMarketSummaryCompletedHandler(MXExchange_OnAdvMarketSummaryCompleted);
                MXExchange.OnDOCFCompleted += new TraderLibrary.FeedExchange.OnDOCFCompletedHandler(MXExchange_OnWSListFTP);
                MXExchange.OnAdvMarketSummaryCompletedByte += new TraderLibrary.FeedExchange.OnAdvMarketSummaryCompletedHandlerByte(MXExchange_OnAdvMarketSummaryCompletedByte);
                MXExchange.OnBasicMarketSummaryCompletedByte += new TraderLibrary.FeedExchange.OnBasicMarketSummaryCompletedHandlerByte(MXExchange_OnBasicMarketSummaryCompletedByte);
                MXExchange.OnErrorMessage += new TraderLibrary.FeedExchange.OnErrorMessageHandler(MXExchange_OnErrorMessage);
                MXExchange.OnMarketWatch += new TraderLibrary.FeedExchange.OnMarketWatchHandler(MXExchange_OnMarketWatch);
                MXExchange.OnMasterCompleted += new TraderLibrary.FeedExchange.OnMasterCompletedHandler(MXExchange_OnMasterComplete);
                // Master-from-file and all-DFT-response share one handler. Both therefore must
                // raise with the sender described in that handler.
                MXExchange.OnMasterCompletedFromFile += new TraderLibrary.FeedExchange.OnMasterCompletedFromFileHandler(MXExchange_OnALLDFT_Response);
                MXExchange.OnMasterProgress += new TraderLibrary.FeedExchange.OnMasterProgressHandler(MXExchange_OnMasterProgress);
                MXExchange.OnScripMasterVersionUpdate += new TraderLibrary.FeedExchange.OnScripMasterVersionUpdateHandler(MXExchange_OnScripMasterVersionUpdate);
                MXExchange.OnADSComplete += new TraderLibrary.FeedExchange.OnADSCompleteHandler(MXExchange_OnADSComplete);
                MXExchange.OnAdvADSComplete += new TraderLibrary.FeedExchange.OnAdvADSCompleteHandler(MXExchange_OnAdvADSComplete);
                MXExchange.OnLMasterCompleted += new TraderLibrary.FeedExchange.OnLMasterCompletedHandler(MXExchange_OnLMasterComplete);
                MXExchange.OnLMasterProgress += new TraderLibrary.FeedExchange.OnLMasterProgressHandler(MXExchange_OnLMasterProgress);
                MXExchange.OnAddInMasterWindow += new TraderLibrary.FeedExchange.OnAddInMasterWindowHandler(MXExchange_OnAddInMasterWindow);
                MXExchange.OnActionWatch += new TraderLibrary.FeedExchange.OnActionWatchdHandler(MXExchange_OnActionWatch);
                MXExchange.OnTickQueryData += new TraderLibrary.FeedExchange.OnTickQueryDataHandler(MXExchange_OnTickQueryData);
                MXExchange.OnTimeUpdate += new TraderLibrary.FeedExchange.OnTimeUpdateHandler(MXExchange_OnTimeUpdate);
                MXExchange.OnGraphHeadData += new TraderLibrary.FeedExchange.OnGraphHeadDataHanlder(MXExchange_OnGraphHeadDataHanlder);
                MXExchange.OnExchangeMessage += new TraderLibrary.FeedExchange.OnExchangeMessageHanlder(MXExchange_OnExchangeMessageHandler);
                MXExchange.OnGraphIntradayRequest += new TraderLibrary.FeedExchange.OnGraphIntradayRequestHandler(MXExchange_OnGraphIntradayRequest);
                MXExchange.OnRelativeStrength += new TraderLibrary.FeedExchange.OnRelativeStrengthHandler(MXExchange_OnRelativeStrength);
                // The MX alert event is handled by the NC handler.
                MXExchange.OnAlertToTrade += new TraderLibrary.FeedExchange.OnAlertToTradeHandler(NCExchange_OnAlertToTrade);
                MXExchange.OnIVTickDataUpdation += new TraderLibrary.FeedExchange.OnIVTickDataUpdationHandler(MXExchange_OnIVTickData);
                MXExchange.OnHeckylDataUpdated += new TraderLibrary.FeedExchange.OnHeckylDataUpdatedHandler(MXExchange_OnHeckylDataUpdated);
                MXExchange.OnIgniteScannerRegResponse += new TraderLibrary.FeedExchange.OnIgniteScannerRegResponseHandler(MXExchange_OnIgniteScannerRegResponse);
                MXExchange.OnIgniteScannerRunResponse += new TraderLibrary.FeedExchange.OnIgniteScannerRunResponseHandler(MXExchange_OnIgniteScannerRunResponse);
                MXExchange.OnIgniteScannerListResponse += new TraderLibrary.FeedExchange.OnIgniteScannerListResponseHandler(MXExchange_OnIgniteScannerListResponse);
                MXExchange.OnIgniteWndwOpen += new TraderLibrary.FeedExchange.OnIgniteWndwOpenHandler(MXExchange_OnCreatePopUpWindowIgnite);
                MXExchange.OnAllDFTServerResponseCompleted += new TraderLibrary.FeedExchange.OnAllDFTServerResponseCompletedHandler(MXExchange_OnALLDFT_Response);
                MXExchange.OnMCDEXPredefinedScrips += new TraderLibrary.FeedExchange.OnMCDEXPredefinedScripsHandler(MXExchange_OnMCDEXPredefinedScrips);
                MXExchange.OnOISRDataCompleted += new TraderLibrary.FeedExchange.OnOISRDataCompletedHandler(MXExchange_OnOISRDataCompleted);
                MXExchange.OnTotalOIDataCompleted += new TraderLibrary.FeedExchange.OnTotalOIDataCompletedHandler(MXExchange_OnTotalOIDataCompleted);
                // The NX total-OI handler listens to the MX exchange.
                MXExchange.OnNXTotalOIDataCompleted += new TraderLibrary.FeedExchange.OnTotalOIDataCompletedHandler(NXExchange_OnTotalOIDataCompleted);
                // Connect comes after every subscription. If any wiring above throws, Connect is
                // skipped and the error is only logged.
                MXExchange.Connect();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogMessage("Exception in MX exchange initialization ->" + ex);
            }
        }

        private void RefreshApplication()
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // Off the UI thread the refresh is queued at Background priority, so it runs
                    // after pending input and rendering. On the UI thread it runs at once.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(() => ((App)Application.Current).Refresh()));
                }
                else
                {
                    ((App)Application.Current).Refresh();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogMessage("Exception in RefreshApplication ->" + ex);
            }
        }
    }
}
