/*
 * Sets up one exchange's feed state, its work queues and its pools of worker threads, and tracks
 * which scrips currently have graph data loaded. Init registers DataStore handlers, resets the
 * holder lists and availability lists, builds the queues and, for allowed app and exchange pairs,
 * fills the thread lists through startDataProcessor without starting them. Start then runs those
 * lists through startLivePipe, and Stop aborts and empties them, so Init must come before Start.
 * DataStore_OnAddGraphScrip and DataStore_OnClearData keep the availability lists current for this
 * ExchangeCode only, and IsGraphAvailable and IsDailyGraphAvailable read them under the same
 * locks.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.MessageBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.CMSRepository;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;


namespace Pelralix.TradeTiger.TraderLibrary
{
	public abstract partial class FeedExchange
	{
        #region "Events"

        #region HomeFundamental
        /// <summary>
        /// Queue of string-array records; Init does not assign it, unlike GraphDataQ.
        /// </summary>
        public CQueue<string[]> FundamentalFeeds { get; set; }
        #endregion

        #region GraphData
        /// <summary>
        /// Created by Init with the graph-data thread name and the shared abort array.
        /// </summary>
        public CQueue<string[]> GraphDataQ { get; set; }
        #endregion GraphData

        /// <summary>
        /// Passes the raw fields to OnAggregateOIResponse subscribers; with no subscriber the data
        /// is dropped.
        /// </summary>
        public void RaiseOnAggregateOIResponse(string[] data)
        {
            if (OnAggregateOIResponse != null)
                OnAggregateOIResponse(data);
        }

        #endregion //End of Events


        #region HelperMethod
        /// <summary>
        /// Reads gAvailableHistoricalData, not gAvailableGraphData, under the list's own lock so
        /// the clear handler cannot change it mid-check. Before Init the list is null, lock then
        /// throws ArgumentNullException, and the catch turns that into false.
        /// </summary>
        public bool IsGraphAvailable(string scripCode)
        {
            bool result = false;
            try
            {
                lock (gAvailableHistoricalData)
                    result = gAvailableHistoricalData.Contains(scripCode);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
            return result;
        }

        /// <summary>
        /// Answers from gAvailableGraphData, which DataStore_OnAddGraphScrip fills and the
        /// FilteredData case of DataStore_OnClearData empties; it returns false before Init or on
        /// any exception.
        /// </summary>
        public bool IsDailyGraphAvailable(string scripCode)
        {
            bool result = false;
            try
            {
                lock (gAvailableGraphData)
                    result = gAvailableGraphData.Contains(scripCode);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
            return result;
        }
        #endregion

        #region Start&Stop

        /// <summary>
        /// Resets all per-exchange state and queues, then builds the worker thread lists if this
        /// exchange is served by the running app. Handlers are added with +=, so calling Init twice
        /// on one instance runs each DataStore handler twice per event.
        /// </summary>
        public void Init(Constants.ExCode excode, string exchangeCode, string exchangeName, int feedThreadCount, int graphThreadCount, int otherThreadCount, int generalThreadCount, int reservedThreadCount)
        {
            try
            {
                // Only the capital market instance receives graph completion, add and progress
                // events from DataStore.
                if (excode == Constants.ExCode.CapitalMarket)
                {
                    DataStore.OnDataComplete += GraphDataStore_OnDataComplete;
                    DataStore.OnDataAdd += FeedDataStore_OnDataAdd;
                    DataStore.OnDataProgress += FeedDataStore_OnDataProgress;
                }
                // Every exchange instance subscribes to clear and add requests; the handlers
                // themselves drop requests for other exchange codes.
                DataStore.OnClearDataRequest += new DataStore.OnClearDataRequestHandler(DataStore_OnClearData);
                DataStore.OnAddRequestedGraphScrip += new DataStore.OnAddRequestedGraphScripRequestHandler(DataStore_OnAddGraphScrip);
                Exchange = excode;
                ExchangeCode = exchangeCode;
                ExchangeName = exchangeName;
                // Keys are compared ignoring case, so "abc" and "ABC" address the same entry.
                ReverseScripMaster = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                ScripMaster = new List<string>();
                LastSlice = 0;
                LastUpdateTime = DateTime.Now;
                MarketStatus = Constants.Status.None;
                LastQuoteDataHolder = new List<string>();
                LastQuoteDataHolderTem = new List<string>();
                CurrentLog = new StringBuilder();
                GraphDataHolder = new List<string>();
                TickDataHolder = new List<string>();
                IndexDataHolder = new List<string>();
                IndexDataHolderA = new List<string>();
                IndexDataHolderGB = new List<string>();
                IndexDataHolderIV = new List<string>();
                IndexDataHolderIVCURR = new List<string>();
                IndexDataHolderCURR = new List<string>();
                // These three lists start empty on each Init, so every scrip reads as not
                // available until DataStore adds it again.
                gAvailableGraphData = new List<string>();
                gAvailableIntradayData = new List<string>();
                gAvailableHistoricalData = new List<string>();
                // One array instance is assigned as ThreadAbortString to several string[] queues
                // below, so a change to its contents shows in all of them.
                string[] threadAbortArray = new[] { "", "", "", "", "", "", "", Constants.ComExce.ToString(), "", Constants.ToSendData.ToString(), "", Constants.ToSendData.ToString(), Constants.ToSendData.ToString() };
                threadLiveDataProcess = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorFormat);
                threadLiveDataProcess.ThreadAbortString = threadAbortArray;
                threadLiveDataProcessFundFeeds = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorFundamentalFormat);
                // Unlike its non-RM sibling, this queue gets no ThreadAbortString here.
                threadLiveDataProcessFundFeedsRM = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorFundamentalRMFormat);
                threadLiveDataProcessFundFeeds.ThreadAbortString = threadAbortArray;
                //Threaded Graph Data Processor
                GraphDataQ = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorGraphDataFormat);
                GraphDataQ.ThreadAbortString = threadAbortArray;
                // WorldIndicesQ and MarketDepthMarketStatus get no ThreadAbortString here.
                WorldIndicesQ = new CQueue<string>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorWorldIndicesFormat);
                MarketDepthMarketStatus = new CQueue<MarketDepthVO>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorDepthIndicesFormat);
                threadLiveDataProcessAFFeeds = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorAlertFormat);
                threadLiveDataProcessAFFeeds.ThreadAbortString = threadAbortArray;
                threadLiveDataProcessAFFeedsRM = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorAlertRMFormat);
                threadLiveDataProcessAFFeedsRM.ThreadAbortString = threadAbortArray;
                threadLiveDataProcessActionWatchT3 = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorActionWatchFormat);
                threadLiveDataProcessActionWatchT3.ThreadAbortString = threadAbortArray;
                threadLiveDataProcessReserved = new CQueue<string>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorReservedFormat);
                threadLiveDataProcessReservedRM = new CQueue<string[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorReservedRMFormat);
                threadLiveDataProcessReservedRM.ThreadAbortString = threadAbortArray;
                // The byte[] queues reuse the name formats of their string[] counterparts and have
                // ThreadAbortString set to null explicitly.
                threadLiveDataProcess2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorFormat);
                threadLiveDataProcess2.ThreadAbortString = null;
                threadLiveDataProcessFundFeeds2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorFundamentalFormat);
                threadLiveDataProcessFundFeeds2.ThreadAbortString = null;
                GraphDataQ2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorGraphDataFormat);
                GraphDataQ2.ThreadAbortString = null;
                threadLiveDataProcessAFFeeds2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorAlertFormat);
                threadLiveDataProcessAFFeeds2.ThreadAbortString = null;
                threadLiveDataProcessAFFeedsRM2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorAlertRMFormat);
                threadLiveDataProcessAFFeedsRM2.ThreadAbortString = null;
                threadLiveDataProcessActionWatch2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorActionWatchFormat);
                threadLiveDataProcessActionWatch2.ThreadAbortString = null;
                threadLiveDataProcessReservedRM2 = new CQueue<byte[]>(ExchangeName + AppSettings.Language.DataProcessor.ThreadProcessorReservedRMFormat);
                threadLiveDataProcessReservedRM2.ThreadAbortString = null;
                IndicesFromGraphDataQ = new List<string>();
                GraphDatafromGraphDataQ = new List<string>();
                // && binds tighter than ||, so the test passes for the base app, for any capital
                // market instance, for the FNO app on a non-currency exchange, or for the currency
                // app on NSE or MCX currency. For example, the FNO app with NSECurrency fails, and
                // its thread lists are not created by this call.
                if (Constants.AppID == Constants.AppIDs.TradeTiger || excode == Constants.ExCode.CapitalMarket || (Constants.AppID == Constants.AppIDs.TradeTigerFNO && excode != Constants.ExCode.NSECurrency && excode != Constants.ExCode.MCXCurrency || Constants.AppID == Constants.AppIDs.TradeTigerCurrency && (excode == Constants.ExCode.NSECurrency || excode == Constants.ExCode.MCXCurrency)))
                {
                    startDataProcessor(feedThreadCount, graphThreadCount, otherThreadCount, generalThreadCount, reservedThreadCount);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
        }
        /// <summary>
        /// Removes a scrip from the availability lists when DataStore asks for its data to be
        /// cleared; requests for another exchange code, or with any other data type, change
        /// nothing.
        /// </summary>
        public void DataStore_OnClearData(Constants.GraphDataType type, string scripcode, string exchange)
        {
            try
            {
                if (exchange == ExchangeCode)
                {
                    switch (type)
                    {
                        case Constants.GraphDataType.Historical:
                            lock (gAvailableHistoricalData)
                            if (gAvailableHistoricalData.Contains(scripcode))
                                gAvailableHistoricalData.Remove(scripcode);
                            break;
                        // Intraday clears also drop the historical entry, so IsGraphAvailable
                        // reports false after either kind of clear.
                        case Constants.GraphDataType.Intraday:
                            if (gAvailableIntradayData.Contains(scripcode))
                                gAvailableIntradayData.Remove(scripcode);
                            lock (gAvailableHistoricalData)
                            if (gAvailableHistoricalData.Contains(scripcode))
                                gAvailableHistoricalData.Remove(scripcode);
                            break;
                        case Constants.GraphDataType.FilteredData:
                            lock (gAvailableGraphData)
                            if (gAvailableGraphData.Contains(scripcode))
                                gAvailableGraphData.Remove(scripcode);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
        }
        /// <summary>
        /// Marks a scrip of this exchange as having graph data and, the first time only, asks
        /// DataStore for a filtered graph query seeded from the latest feed item.
        /// </summary>
        public void DataStore_OnAddGraphScrip(string exchange, string scripCode)
        {
            try
            {
                if (exchange == ExchangeCode)
                {
                    // Contains before Add keeps each scrip at most once, which lets a single
                    // Remove in DataStore_OnClearData clear it.
                    lock (gAvailableGraphData)
                    if (!gAvailableGraphData.Contains(scripCode))
                    {
                        gAvailableGraphData.Add(scripCode);
                        if (FeedDataStore.Exists(scripCode))
                        {
                            if (FeedDataStore[scripCode].LastItem.IsValid)
                            {
                                // The query is sent only for a valid last item with positive High,
                                // Low and Close; with Low at 0 the scrip is still marked available
                                // but no query is made.
                                if (FeedDataStore[scripCode].LastItem.High > 0 && FeedDataStore[scripCode].LastItem.Low > 0 && FeedDataStore[scripCode].LastItem.Close > 0)
                                {
                                    // A clone of the last item is passed, so later feed updates to
                                    // FeedDataStore's item do not alter what the query was seeded
                                    // with.
                                    DataStore.RequestGraphQuery(Utils.GetGraphQueryKey(), Constants.GraphDataType.FilteredData, exchange, scripCode, FeedDataStore[scripCode].LastItem.Timestamp, FeedDataStore[scripCode].LastItem.Clone());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
        }

        /// <summary>
        /// Forwards DataStore progress to CacheDataProgress; exceptions are logged here so they do
        /// not propagate back into the DataStore event raise.
        /// </summary>
        private void FeedDataStore_OnDataProgress(object sender, GraphKey graphKey, string graphQuery)
        {
            try
            {
                CacheDataProgress(graphKey, graphQuery);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
        }

        /// <summary>
        /// Forwards each added graph item and its predecessor to ProcessGraphData, logging any
        /// failure instead of letting it escape the event.
        /// </summary>
        private void FeedDataStore_OnDataAdd(object sender, GraphKey graphKey, GraphDataItem prevDataItem, GraphDataItem dataItem)
        {
            try
            {
                ProcessGraphData(graphKey, prevDataItem, dataItem);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
        }

        /// <summary>
        /// Forwards completion for a graph key to CacheDataComplete; the ismissingTick flag is not
        /// passed on.
        /// </summary>
        public void GraphDataStore_OnDataComplete(object sender, GraphKey graphKey, bool ismissingTick)
        {
            try
            {
                CacheDataComplete(graphKey);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogPredefinedError(GeneralEvents.Reference, Utils.GetCurrMethodName(), ex);
            }
        }

        #endregion //End of Start&Stop

        #region Helpers
        /// <summary>
        /// Starts the thread lists built by Init, so it needs Init to have passed its app and
        /// exchange test first.
        /// </summary>
        public void Start()
        {
            startLivePipe();
        }

        /// <summary>
        /// Aborts and empties all thread lists; afterwards Start has nothing to run until
        /// startDataProcessor builds them again.
        /// </summary>
        public void Stop()
        {
            stopLivePipe();
        }

        /// <summary>
        /// Builds each thread list with its worker count; some pools are fixed at one or two
        /// threads and the rest take the caller's counts, where zero gives an empty list. Each
        /// source is ExchangeName followed by a key that startThrends uses to pick the worker
        /// method.
        /// </summary>
        private void startDataProcessor(int feedThreadCount, int graphThreadCount, int otherThreadCount, int generalThreadCount, int reservedThreadCount)
        {
            startThrends(ref threadPreFeeds, ExchangeName + "29B23FF6C1539DC5F0AE583C606003BA", 1);
            startThrends(ref threadFeeds, ExchangeName + "199DDBF8A4B444B97F2D090C6890C958", feedThreadCount);
            startThrends(ref threadPreFund, ExchangeName + "C697865F4D4676CABA0B2DA97C3E667C", 2);
            startThrends(ref threadGraphData, ExchangeName + "6C9EE6AB383D79D1D875681E03AF5411", graphThreadCount);
            startThrends(ref threadTopGainerLosers, ExchangeName + "1D5AD2BC457C31368F4A5DBD7C74F2DC", otherThreadCount);
            startThrends(ref threadCategoryPerformance, ExchangeName + "424D9F1AE5394A78B8B59D1B0E64715F", generalThreadCount);
            startThrends(ref threadReserved, ExchangeName + "CF774E4FBFE307A40F089254507C1058", reservedThreadCount);
            startThrends(ref threadRSIndicator, ExchangeName + "C537BF55EE610986E24346EE31CC6592", 2);
            startThrends(ref threadAlertToTrade, ExchangeName + "660A82F931DEBE713743E1CDF09BD2AE", 1);
            startThrends(ref threadAlertLive, ExchangeName + "C32AF6878887824C8A9C7AEE52E2F171", 1);
            startThrends(ref threadWatchdog, ExchangeName + "PLACEHOLDER_THREAD_KEY", 1);
        }

        /// <summary>
        /// Starts the lists in the same order startDataProcessor created them.
        /// </summary>
        private void startLivePipe()
        {
            startThrends(threadPreFeeds);
            startThrends(threadFeeds);
            startThrends(threadPreFund);
            startThrends(threadGraphData);
            startThrends(threadTopGainerLosers);
            startThrends(threadCategoryPerformance);
            startThrends(threadReserved);
            startThrends(threadRSIndicator);
            startThrends(threadAlertToTrade);
            startThrends(threadAlertLive);
            startThrends(threadWatchdog);

        }
        /// <summary>
        /// Stops every thread list that startLivePipe starts.
        /// </summary>
        private void stopLivePipe()
        {
            stopThrends(ref threadPreFeeds);
            stopThrends(ref threadFeeds);
            stopThrends(ref threadPreFund);
            stopThrends(ref threadGraphData);
            stopThrends(ref threadTopGainerLosers);
            stopThrends(ref threadCategoryPerformance);
            stopThrends(ref threadReserved);
            stopThrends(ref threadRSIndicator);
            stopThrends(ref threadAlertToTrade);
            stopThrends(ref threadAlertLive);
            stopThrends(ref threadWatchdog);

        }

        /// <summary>
        /// Replaces the referenced list with a new one and fills it with count unstarted threads
        /// for the worker chosen by the key in source. The key is recovered by cutting ExchangeName
        /// off the front: with ExchangeName "EX", source "EX" + key gives back key.
        /// </summary>
        private void startThrends(ref List<Thread> thrends, string source, int count)
        {
            thrends = new List<Thread>();
            lock (thrends)
            {
                // An exception for one thread is logged and the loop goes on, so the list can end
                // shorter than count.
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        string getCurSrc = source.Substring(ExchangeName.Length);
                        Thread thrend = null;
                        switch (getCurSrc)
                        {
                            case "29B23FF6C1539DC5F0AE583C606003BA":
                                thrend = new Thread(preFeedProcessor);
                                break;
                            case "199DDBF8A4B444B97F2D090C6890C958":
                                // Most keys pick a live worker when FeedDataType is LIVE and a
                                // dynamic-data worker otherwise.
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(liveFeedProcessor) : new Thread(dynamicDataProcessor);
                                break;
                            case "C697865F4D4676CABA0B2DA97C3E667C":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(liveFundamentalProcessor) : new Thread(dynamicDataProcessor);
                                break;
                            case "6C9EE6AB383D79D1D875681E03AF5411":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(liveGraphDataProcessor) : new Thread(dynamicGraphDataProcessor);
                                break;
                            case "CF774E4FBFE307A40F089254507C1058":
                                thrend = new Thread(ThreadProcessReserved);
                                break;
                            case "424D9F1AE5394A78B8B59D1B0E64715F":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(categoryPerformanceLive) : new Thread(categoryPerformanceDynamicData);
                                break;
                            case "1D5AD2BC457C31368F4A5DBD7C74F2DC":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(topGainerLosers) : new Thread(topGainerLosersDynamicData);
                                break;
                            case "C537BF55EE610986E24346EE31CC6592":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(rsIndicator) : new Thread(dynamicDataProcessor);
                                break;
                            case "660A82F931DEBE713743E1CDF09BD2AE":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(alertToTradeLive) : new Thread(alertToTradeDynamicData);
                                break;
                            case "C32AF6878887824C8A9C7AEE52E2F171":
                                // For this key and the next, a non-LIVE feed gives no thread, and
                                // an unmatched key also leaves thrend null.
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(alertLive) : null;
                                break;
                            case "PLACEHOLDER_THREAD_KEY":
                                thrend = AppSettings.FeedDataType == Constants.FeedDataTypes.LIVE ? new Thread(watchdogLive) : null;
                                break;
                        }
                        // Background threads do not keep the process alive at exit, and the
                        // culture setting makes number and date formatting in the worker follow
                        // Constants.AppCulterInfo.
                        if (thrend != null) {
                            thrend.CurrentCulture = Constants.AppCulterInfo;
                            // Names are the source plus the index, so a list of two ends in 0 and
                            // 1.
                            thrend.Name = source + i.ToString();
                            thrend.IsBackground = true;
                        }
                        try
                        {
                            // The entry is added even when thrend is null, so the list length
                            // still equals count.
                            thrends.Add(thrend);
                        }
                        catch (Exception ex)
                        {
                            RaiseOnLogger(Utils.GetErrMethodName(ex) + Utils.GetErrDescription(ex));
                        }
                    }
                    catch (Exception ex)
                    {
                        RaiseOnLogger(Utils.GetErrMethodName(ex) + Utils.GetErrDescription(ex));
                    }
                }
            }
        }

        /// <summary>
        /// Holds the list's lock while passing each thread in turn to the single-thread
        /// startThrends overload.
        /// </summary>
        private void startThrends(List<Thread> Thrends)
        {
            lock (Thrends)
                Thrends.ForEach(startThrends);
        }
        /// <summary>
        /// A null list is skipped. Each thread's Abort is wrapped on its own so one failure is
        /// logged and the rest are still aborted. An abort exception raised on the calling thread
        /// is logged under the code FE1002 rather than through RaiseOnLogger.
        /// </summary>
        private void stopThrends(ref List<Thread> threadCollection)
        {
            if (threadCollection != null)
            {
                lock (threadCollection)
                {
                    foreach (Thread thrend in threadCollection)
                    {
                        try
                        {
                            thrend.Abort();
                        }
                        catch (System.Security.SecurityException ex)
                        {
                            RaiseOnLogger(Utils.GetErrMethodName(ex) + Utils.GetErrDescription(ex));
                        }
                        catch (ThreadStateException ex)
                        {
                            RaiseOnLogger(Utils.GetErrMethodName(ex) + Utils.GetErrDescription(ex));
                        }
                        catch (ThreadAbortException)
                        {
                            Logger.Logger.LogPredefinedError(GeneralEvents.Reference, null, "FE1002");
                        }
                        catch (Exception ex)
                        {
                            RaiseOnLogger(Utils.GetErrMethodName(ex) + Utils.GetErrDescription(ex));
                        }
                    }
                    // Clearing the list drops all references to the aborted threads, so a later
                    // Start without startDataProcessor finds the list empty.
                    threadCollection.Clear();
                }
            }
        }
        #endregion Helpers
	}
}
