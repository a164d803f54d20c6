/*
 * Builds the NC feed exchange, connects it, and routes its events to the trading client's windows
 * and shared data. InitializeExchanges creates NCExchange, sets up the other feeds and the master
 * downloader, connects, attaches the handlers in this part of the class and finally calls
 * LoadData. In AdvisorialOn mode it loads online data, connects and returns with no handlers
 * attached. Many UI-bound handlers check Dispatcher.CheckAccess on the main window: off the UI
 * thread they queue the same work with BeginInvoke, and on it they run inline. Most handlers catch
 * and log their own exceptions through TTLogger. IV ticks fan out to order, report, strategy,
 * market data, DOCF and alert consumers, and a master load from file republishes NCExchange's
 * scrip masters into Global state.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region General events



        /// <summary>
        /// Forwards each log line the exchange raises to TTLogger at info level; the sender is not
        /// used.
        /// </summary>
        void NCExchange_OnLogMessage(object sender, string obj)
        {
            TTLogger.Instance.Info(obj);
        }

        /// <summary>
        /// Off the UI thread this queues a call to itself on the main window's dispatcher. The code
        /// and status go to the FillMarketSummarizeIndexData overload that takes them, and only
        /// while NCExchange is set.
        /// </summary>
        void NCExchange_OnMarketStatusChange(object sender, Constants.ExCode code, string status)
        {
            if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
            {
                DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    this.NCExchange_OnMarketStatusChange(sender, code, status);
                }));
            }

            if (NCExchange != null)
            {
                this.FillMarketSummarizeIndexData(code, status);
            }
        }
        #endregion

        #region Exchange Specific Event Handlers
        /// <summary>
        /// NCExchange is created first so that it is set before ConnectFeedExchanges, MFEXLog, the
        /// connect call and every handler subscription below.
        /// </summary>
        private void InitializeExchanges()
        {
            try
            {
                NCExchange = new NCExchange();
                ConnectFeedExchanges();
                // The master download control MFEXLog's handlers report to, made once on the main window's thread.
                MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(TradeTigerClient.Reference.InitializeMasterDownloader));
                // Dispatcher.Invoke above blocks until the downloader has been created, so MFEXLog
                // runs after it exists.
                MFEXLog();
                // In AdvisorialOn mode only online JR data is requested and the exchange
                // connected. The method then returns before any handler is attached and before
                // LoadData, so none of the NCExchange events below reach this class in that mode.
                if (Constants.AppID == Constants.AppIDs.AdvisorialOn)
                {
                    Global.JRDataManager.RequestandLoadData(Constants.TradeStatus.Online);
                    NCExchange.Connect(Constants.ExCode.NCX, "NC", "NC", 1, 1, 1, 1, 1);
                    return;
                }
                // Same connect call as the advisory branch; in this path the handlers are attached
                // only after it.
                NCExchange.Connect(Constants.ExCode.NCX, "NC", "NC", 1, 1, 1, 1, 1);

                NCExchange.OnIndicesComplete += NCExchange_OnIndicesComplete;
                NCExchange.OnAdvIndicesComplete += NCExchange_OnAdvIndicesComplete;
                NCExchange.OnLogger += new FeedExchange.OnLoggerHandler(NCExchange_OnLogMessage);
                NCExchange.OnMarketDepth += NCExchange_OnMarketDepthReceived;
                NCExchange.OnMarketStatusChange += NCExchange_OnMarketStatusChange;
                NCExchange.OnMarketSummaryCompleted += NCExchange_OnMarketSummaryCompleted;

                NCExchange.OnAdvMarketSummaryCompleted += NCExchange_OnAdvMarketSummaryCompleted;
                NCExchange.OnAdvMarketSummaryCompletedByte += NCExchange_OnAdvMarketSummaryCompletedByte;

                NCExchange.OnBasicMarketSummaryCompletedByte += NCExchange_OnBasicMarketSummaryCompletedByte;
                NCExchange.OnErrorMessage += new FeedExchange.OnErrorMessageHandler(NCExchange_OnErrorMessage);
                NCExchange.OnMarketWatch += new FeedExchange.OnMarketWatchHandler(NCExchange_OnMarketWatch);
                NCExchange.OnMasterCompleted += NCExchange_OnMasterCompleted;
                NCExchange.OnMasterCompletedFromFile += NCExchange_OnMasterCompletedFromFile;
                NCExchange.OnMasterProgress += new FeedExchange.OnMasterProgressHandler(NCExchange_OnMasterProgress);
                NCExchange.OnScripMasterVersionUpdate += new FeedExchange.OnScripMasterVersionUpdateHandler(NCExchange_OnScripMasterVersionUpdate);

                NCExchange.OnADSComplete += NCExchange_OnADSComplete;
                NCExchange.OnAdvADSComplete += NCExchange_OnAdvADSComplete;

                NCExchange.OnLMasterProgress += new FeedExchange.OnLMasterProgressHandler(NCExchange_OnLMasterProgress);
                NCExchange.OnLMasterCompleted += new FeedExchange.OnLMasterCompletedHandler(NCExchange_OnLMasterCompleted);
                NCExchange.OnAddInMasterWindow += new FeedExchange.OnAddInMasterWindowHandler(NCExchange_OnAddInMasterWindow);
                NCExchange.OnActionWatch += new FeedExchange.OnActionWatchdHandler(NCExchange_OnActionWatchd);
                NCExchange.OnTickQueryData += NCExchange_OnTickQueryData;

                NCExchange.OnTimeUpdate += NCExchange_OnTimeUpdate;

                NCExchange.OnGraphHeadData += new FeedExchange.OnGraphHeadDataHanlder(NCExchange_OnIndursoftGraphHead);
                NCExchange.OnExchangeMessage += new FeedExchange.OnExchangeMessageHanlder(NCExchange_OnExchangeMessage);
                NCExchange.OnGraphIntradayRequest += new FeedExchange.OnGraphIntradayRequestHandler(NCExchange_OnIndursoftGraphIntradayRequest);
                // The relative strength pairing is crossed by name. OnRelativeStrength carries
                // string[] rows to NCExchange_OnRelativeStrengthByte, which calls ProcessData.
                // OnRelativeStrengthByte carries List<RSIDataSelective> to
                // NCExchange_OnRelativeStrength, which calls ProcessDataByte.
                NCExchange.OnRelativeStrength += new FeedExchange.OnRelativeStrengthHandler(NCExchange_OnRelativeStrengthByte);
                NCExchange.OnRelativeStrengthByte += NCExchange_OnRelativeStrength;
                NCExchange.OnAlertToTrade += NCExchange_OnAlertToTrade;
                NCExchange.OnIVTickDataUpdation += NCExchange_OnIVTickDataUpdation;
                // Global.HeckylDataStore is given NCExchange's news and earnings collections
                // before LoadData is called.
                Global.HeckylDataStore.NCDicNewsData = NCExchange.DicNewsData;
                Global.HeckylDataStore.BCEarningsData = NCExchange.DicEarningsData;
                NCExchange.OnHeckylDataUpdated += new FeedExchange.OnHeckylDataUpdatedHandler(NCExchange_OnHeckylDataUpdated);
                NCExchange.OnHeckylUpdateInMw += new FeedExchange.OnHeckylUpdateInMwHandler(NCExchange_OnHeckylUpdateInMw);
                NCExchange.OnIgniteScannerRegResponse += new FeedExchange.OnIgniteScannerRegResponseHandler(NCExchange_OnIgniteScannerRegResponse);
                NCExchange.OnIgniteScannerRunResponse += new FeedExchange.OnIgniteScannerRunResponseHandler(NCExchange_OnIgniteScannerRunResponse);
                NCExchange.OnIgniteScannerListResponse += new FeedExchange.OnIgniteScannerListResponseHandler(NCExchange_OnIgniteScannerListResponse);
                NCExchange.OnIgniteWndwOpen += new FeedExchange.OnIgniteWndwOpenHandler(NCExchange_OnIgniteWndwOpen);
                NCExchange.OnDOCFCompleted += NCExchange_OnDOCFCompleted;

                NCExchange.OnRaiseNews += new FeedExchange.OnRaiseNewsHanlder(NCExchange_OnRaiseNews);
                NCExchange.OnAllDFTServerResponseCompleted += NCExchange_OnAllDFTServerResponseCompleted;

                // Called last, once every handler above is attached.
                NCExchange.LoadData();
            }
            catch (Exception ex)
            {
                // Any failure anywhere in the setup is logged as fatal with only its message, and
                // the remaining steps are skipped; nothing is rethrown.
                TTLogger.Instance.FatalError("InitializeExchanges in FeedServerExchanges.cs::" + ex.Message);
            }
        }

        private void NCExchange_OnAllDFTServerResponseCompleted(object sender, object obj1, string obj2)
        {
            // sender and obj1 are cast to the cash scrip and company master arrays. A different
            // type throws InvalidCastException, which this handler does not catch, and obj2 is
            // ignored.
            TradeTigerClient.Reference.DownloadedNSECM((Global.DFTCashScripMaster[])sender, (Global.DFTCompanyMaster[])obj1);
        }

        /// <summary>
        /// Applies the LTP-based AIO filter to every DOCF view for the scrip in obj at price value.
        /// For example, a tick with ScripCode "2885" and LTP 2450.5 reaches each non-null view as
        /// setAIOFilterBasedOnLtp("2885", 2450.5f).
        /// </summary>
        internal void FillMarketSummarizeIndexData(string obj, float value)
        {
            try
            {
                // Off the UI thread the loop is queued with BeginInvoke and this call returns
                // without waiting. Exceptions thrown later inside the queued delegate are raised
                // on the dispatcher, not in the catch blocks here.
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        foreach (DOCFView item in TradeTigerClient.Reference.FeedServerExchanges.DOCFCollection.Values)
                        {
                            // Null entries among the collection's values are skipped.
                            if (item != null)
                            {
                                item.setAIOFilterBasedOnLtp(obj, value);
                            }
                        }
                    }));
                }
                else
                {
                    // On the inline path, one failing view stops the rest of the loop. The failure
                    // is logged with its source and stack trace by the inner catch, not by the
                    // outer one.
                    try
                    {
                        foreach (DOCFView item in TradeTigerClient.Reference.FeedServerExchanges.DOCFCollection.Values)
                        {
                            if (item != null)
                            {
                                item.setAIOFilterBasedOnLtp(obj, value);
                            }
                        }
                    }

                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }

                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception: FillMarketSummarizeIndexData" + "\r\n" + ex.Source + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passed straight to the main window on the raising thread, with no dispatcher check here.
        /// </summary>
        void NCExchange_OnHeckylUpdateInMw(Tick BCRecord)
        {
            MainWindow.mainWindow.NCExchange_OnHeckylUpdateInMw(BCRecord);
        }

        /// <summary>
        /// Subscribed in InitializeExchanges, but takes no action on the news list.
        /// </summary>
        void NCExchange_OnHeckylDataUpdated(List<Global.NewsDataStore> ArrNews)
        {
        }

        /// <summary>
        /// Same dispatcher pattern as FillMarketSummarizeIndexData. The index rows for strExchange
        /// and strIndex go to the advanced market summary view and are dropped when that view is
        /// null.
        /// </summary>
        private void NCExchange_OnAdvMarketSummaryCompletedByte(object sender, string strExchange, string strIndex, List<object[]> indexdata)
        {
            try
            {
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        // The view is read when the queued call runs, not when it is queued, so a
                        // view that is null by then is skipped.
                        if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
                        {
                            TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateMktSummaryDataByte(strExchange, strIndex, indexdata);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
                        {
                            TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateMktSummaryDataByte(strExchange, strIndex, indexdata);
                        }
                    }
                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The list form of relative strength data reaches this handler through
        /// NCExchange.OnRelativeStrengthByte. It goes to the analyzer's ProcessDataByte with obj2
        /// and obj3 passed through unchanged, and is dropped while UcRelativeStrength is null.
        /// </summary>
        private void NCExchange_OnRelativeStrength(object sender, List<RSIDataSelective> obj, string obj2, int obj3)
        {
            try
            {
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (TradeTigerClient.Reference.UcRelativeStrength != null)
                        {
                            TradeTigerClient.Reference.UcRelativeStrength.objRSIAnalyzer.ProcessDataByte(obj, obj2, obj3);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.UcRelativeStrength != null)
                        {
                            TradeTigerClient.Reference.UcRelativeStrength.objRSIAnalyzer.ProcessDataByte(obj, obj2, obj3);
                        }
                    }

                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }

                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Basic summary rows use the same dispatcher pattern. They go to the same
        /// UpdateMktSummaryDataByte method name as the advanced byte rows, but with a
        /// List&lt;MarketSummaryData&gt; argument.
        /// </summary>
        void NCExchange_OnBasicMarketSummaryCompletedByte(object sender, string strExchange, string strIndex, List<MarketSummaryData> indexdata)
        {
            try
            {
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
                        {
                            TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateMktSummaryDataByte(strExchange, strIndex, indexdata);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
                        {
                            TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateMktSummaryDataByte(strExchange, strIndex, indexdata);
                        }
                    }
                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// The string[] form of relative strength data is wired to NCExchange.OnRelativeStrength
        /// and goes to the analyzer's ProcessData.
        /// </summary>
        private void NCExchange_OnRelativeStrengthByte(object sender, string[] obj, string obj2, int obj3)
        {
            try
            {
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (TradeTigerClient.Reference.UcRelativeStrength != null)
                        {
                            TradeTigerClient.Reference.UcRelativeStrength.objRSIAnalyzer.ProcessData(obj, obj2, obj3);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.UcRelativeStrength != null)
                        {
                            TradeTigerClient.Reference.UcRelativeStrength.objRSIAnalyzer.ProcessData(obj, obj2, obj3);
                        }
                    }

                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }

                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs when the scrip master has been loaded from file; chrMST, LastFileNo and strPath are
        /// not used. It loads DB-backed data, hands the new masters to whichever windows exist and
        /// publishes them globally, all on the raising thread with no dispatcher hop.
        /// </summary>
        void NCExchange_OnMasterCompletedFromFile(object sender, char chrMST, int LastFileNo, string strPath)
        {
            try
            {
                // Research data is loaded only when the user setting enables it; scans,
                // strategies, news and earnings are always loaded.
                if (Global.UserSettings.Reference.EnableResearch)
                {
                    LoadResearchDataFromDB();
                }
                LoadScanDetailsFromDB();
                LoadStrategyDataFromDB();
                LoadHeckylNews();
                LoadHeckylEarnings();
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    // The forward master is given to the add-scrip window under the NSE exchange
                    // name. The order window and bulk order control get ReverseScripMaster under
                    // the key "ReverseScripMaster".
                    TradeTigerClient.Reference.AddScripWindow.LoadScrip(ExchangeNames.NSE, NCExchange.DicScripMaster);
                }
                if (TradeTigerClient.Reference.OrderWindow != null)
                {
                    TradeTigerClient.Reference.OrderWindow.LoadScripList("ReverseScripMaster", NCExchange.ReverseScripMaster);
                }

                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    TradeTigerClient.Reference.BulkOrderControl.UpdateTokenNumber("ReverseScripMaster", NCExchange.ReverseScripMaster);
                }
                // Global.MarketData gets both masters after the windows are fed and before the
                // advanced option chain is filled.
                Global.MarketData.NCScripmaster = NCExchange.DicScripMaster;
                Global.MarketData.ReverseNCScripMaster = NCExchange.ReverseScripMaster;
                FillDatainAdvancedOptionChain();
            }
            catch (Exception ex)
            {
                TTLogger.Instance.Error(ex);
            }

            // This is a separate try so that the arbitrage symbol update still runs if anything in
            // the block above failed.
            try
            {
                Global.ArbitrageView.UpdateSymbolData(Global.Exchange.NSE, GlobalCollections.DicArbitrage, NCExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Same dispatcher pattern, with the advanced summary passed as a string array to
        /// UpdateMktSummaryData.
        /// </summary>
        void NCExchange_OnAdvMarketSummaryCompleted(object sender, string[] obj)
        {
            try
            {
                if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
                {
                    DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
                        {
                            TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateMktSummaryData(obj);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.AdvanceMarketSummaryView != null)
                        {
                            TradeTigerClient.Reference.AdvanceMarketSummaryView.UpdateMktSummaryData(obj);
                        }
                    }
                    catch (StackOverflowException sov)
                    {
                        TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike the summary handlers, the queued path returns explicitly and the inline path has
        /// a single try.
        /// </summary>
        void NCExchange_OnAdvADSComplete(object sender, MarketADS item)
        {
            if (MainWindow.mainWindow.Dispatcher.CheckAccess() == false)
            {
                DispatcherOperation objDispatcherOperation = MainWindow.mainWindow.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    item = UpdateAdvancedADS(item);
                }));
                return;
            }
            try
            {
                item = UpdateAdvancedADS(item);
            }
            catch (StackOverflowException sov)
            {
                TTLogger.Instance.FatalError("Stack Overflow generated" + "\r\n" + sov.Source + "\r\n" + sov.StackTrace);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception:" + ex.Source + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// This handler and the next two are subscribed in InitializeExchanges but take no action
        /// on what they receive.
        /// </summary>
        void NCExchange_OnLMasterProgress(object sender, string msg)
        {
        }

        void NCExchange_OnTickQueryData(object sender, TickQueryData DataRecord)
        {
        }

        void NCExchange_OnActionWatchd(object sender, ActionWatchItem DataRecord)
        {
        }

        /// <summary>
        /// Forwards master date details to the master downloader window on the raising thread. Any
        /// exception, including one from a null window, ends in the fatal log.
        /// </summary>
        void NCExchange_OnAddInMasterWindow(object sender, MasterDateItem item, bool blnExCode)
        {
            try
            {
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateMasterDetails(item, blnExCode);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Inside NCExchange_OnAddInMasterWindow" + ex.Message);
            }
        }

        /// <summary>
        /// Queues the exchange message on the main window's message board from the raising thread.
        /// </summary>
        private void NCExchange_OnExchangeMessage(object sender, Global.ExchMessage obj)
        {
            try
            {
                MainWindow.mainWindow.MessageBoard.PushInMsgQueue(obj);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("NCExchange_OnExchangeMessage:" + ex.Message);
            }
        }

        /// <summary>
        /// Turns the IV tick into a Tick via GetIVTick, and a null result drops the update. The
        /// tick then goes, in order, to bulk orders, the new order window, the admin report, the
        /// strategy feed, the strategy order book, MarketDataCollection, DOCF filters and price
        /// alerts, each only if its target exists or its flag is set. An exception from any
        /// consumer skips all later ones and is logged as fatal.
        /// </summary>
        void NCExchange_OnIVTickDataUpdation(object sender, IVTickData ivTick)
        {
            try
            {
                Tick obj = GetIVTick(ivTick);
                if (obj == null)
                {
                    return;
                }
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    TradeTigerClient.Reference.BulkOrderControl.FetchStrategyUpdates(obj);
                }
                // The new order window is updated only when Constants.IsNewOrderControl is on,
                // even if the window exists.
                if (Constants.IsNewOrderControl)
                {
                    if (TradeTigerClient.Reference.OrderWindowNew != null)
                    {
                        TradeTigerClient.Reference.OrderWindowNew.UpdateMarketPrice(obj);
                    }
                }
                if (TradeTigerClient.Reference.AdminReportWindow != null)
                {
                    TradeTigerClient.Reference.AdminReportWindow.UpdateMarketPrice(obj);
                }
                // With IsNewReport on, the strategy feed queue gets every tick, while emfDetail
                // gets it only while StrategyReportViewer.IsViewerOpen.
                if (Constants.IsNewReport)
                {
                    if (Global.FWindowManage.strtgyWdwMng != null)
                    {
                        Global.FWindowManage.strtgyWdwMng.oFeedQueue.AddNewRecord(obj);
                        if (StrategyReportViewer.IsViewerOpen)
                            Global.FWindowManage.strtgyWdwMng.emfDetail.AddNewRecord(obj);
                    }
                }
                if (MainWindow.Reference.StrategyOrderBook != null)
                {
                    MainWindow.Reference.StrategyOrderBook.UpdateBook(obj);
                }
                Global.MarketDataCollection.OnTick(obj);
                // FillMarketSummarizeIndexData is skipped when no DOCF views are registered; when
                // it is called, it marshals to the UI thread itself.
                if (TradeTigerClient.Reference.FeedServerExchanges.DOCFCollection.Count > 0)
                {
                    FillMarketSummarizeIndexData(obj.ScripCode, obj.LTP);
                }
                // Alerts are checked only while the price alert window exists, and the check runs
                // through MainWindow.Reference rather than through that window.
                if (TradeTigerClient.Reference.PriceAlertWindow != null)
                {
                    MainWindow.Reference.CheckForAlerts(obj);
                }
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("NCExchange_OnIVTickDataUpdation:" + ex.Message);
            }
        }

        /// <summary>
        /// Calls the market summary view directly on the raising thread, with no null check or
        /// dispatcher hop. Any exception, including one from a null view, is logged as fatal with
        /// its message.
        /// </summary>
        void NCExchange_OnMarketSummaryCompleted(object sender, Constants.MarketSummaryType type, List<MarketSummaryData> lstSummary)
        {
            try
            {
                TradeTigerClient.Reference.AdvanceMarketSummaryView.GetMktSummaryData(type, lstSummary);
            }

            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("Exception: NCExchange_OnMarketSummaryCompleted::" + ex.Message);
            }
        }

        /// <summary>
        /// response is treated as an NSE token. A MarketWatch item is built for it, its symbol is
        /// filled from the cash scrip master when FetchScrip finds one, and the item is sent to the
        /// feed server with the MarketWatch module and true as the third argument.
        /// </summary>
        private void NCExchange_OnIndursoftGraphIntradayRequest(object sender, string response)
        {
            try
            {
                MarketWatchItem obj = new MarketWatchItem();
                obj.Exchange = ExchangeNames.NSE;
                obj.ModuleName = Constants.TTModules.MarketWatch.ToString();
                obj.Token = response;
                // A null result leaves Symbol unset. A non-null result that is not a
                // CashScripMaster throws InvalidCastException, which is caught below.
                CashScripMaster objCashScripMaster = (CashScripMaster)MarketData.FetchScrip(obj.Exchange, response);
                if (objCashScripMaster != null)
                {
                    obj.Symbol = objCashScripMaster.Symbol;
                }
                bool IsSubscribe = SendDataToFeedServer(this, obj, true, Constants.TTModules.MarketWatch);
            }
            catch (Exception ex)
            {
                TTLogger.Instance.FatalError("NCExchange_OnIndursoftGraphIntradayRequest Err:" + ex.Source + ex.StackTrace);
            }
        }
        #endregion
    }
}
