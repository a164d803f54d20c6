using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Pelralix.TradeTiger.Global;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Threading;
using System.Configuration;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Ignite;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TraderLibrary;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Windows.Documents;
using System.Windows.Forms;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        private void MasterDownloader_FileReadCompleted(object sender, char FileSource, int ErrorCode, string Version) // Data Download Completed Event
        {
            // Two independent try blocks: a failure anywhere in the scrip master rebuild is logged
            // and swallowed, and the MCX transfer to the UI below still runs.
            try
            {
                // Any source flag other than 'F' is replaced with the message-board flag, so only
                // 'F' reaches the log lines below unchanged.
                if (FileSource != 'F')
                    FileSource = Constants.ScripMasterSourceFlagForMessageBoard;
                
                // This app ID stops here, after the source flag is normalised but before any
                // logging, status update or scrip master rebuild.
                if (Constants.AppID == Constants.AppIDs.ProfessionalForOtherBroker)
                {
                    return;
                }
                // The "Previous Version" slot logs ErrorCode, and the "New Version" slot is left
                // empty; the Version argument is not written to either log.
                Util.WriteLog("Master File has been downloaded from the source :" + FileSource + " || Previois Version Found : " + ErrorCode + " || New Version found : ");

                Constants.logger.Debug("Master File has been downloaded from the source :" + FileSource + " || Previois Version Found : " + ErrorCode + " || New Version found : ");
                MasterDownloader.Fun.UpdateStatusMasterDownloader(TradeTigerClient.Reference.MasterDownloaderWindow, "MX", "Scrip Master Download Completed");

                // The reverse scrip master is rebuilt from DicScripMaster first, because every
                // later step and every screen below reads MXExchange.ReverseScripMaster.
                bool IsModified = Global.FeedClient.CreateReverseScripMaster(MXExchange.DicScripMaster, MXExchange.ReverseScripMaster);
                // The research data table is built only when research is enabled; all other steps
                // run regardless of that setting.
                if (Global.Setting.EnableResearch)
                {
                    CreateDataTableFromScripMaster();
                }
                // The order here is backup, delete old scrips, build dynamic data, then push to
                // the session; the session receives only what is left after the deletion.
                CreateScripBackup();
                DeleteOldScrips();
                CreateDynamicScripMasterData();
                UpdateScripMasterInSession();

                // GetCurrentMarketDepth is called twice; a null check on the first call guards a
                // second call, so both calls are assumed to return the same control.
                if (MainWindow.Reference.GetCurrentMarketDepth() != null)
                {
                    MainWindow.Reference.GetCurrentMarketDepth().UpdateScripDetails(MXExchange.ExchangeName, MXExchange.ReverseScripMaster);
                }
                
                // The add-scrip window reloads only if it is open; a window opened later has to
                // load the master on its own.
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    TradeTigerClient.Reference.AddScripWindow.ReLoadScripMaster(Session.ReverseScripMasterExchange(MXExchange), MXExchange.DicScripMaster);
                }
                // The global MarketData references are replaced only after the screens are
                // updated, and GeneratingCommonScripMaster runs after these assignments.
                MarketData.MXScripmaster = MXExchange.DicScripMaster;
                MarketData.ReverseMXScripMaster = MXExchange.ReverseScripMaster;
                GeneratingCommonScripMaster();
            }
            catch (Exception ex)
            {
                Constants.logger.FatalError("Error in feeding ScripMaster : " + ex.Message);
            }

            try
            {
                // The MCX transfer pairs the NSE reverse master with the MX reverse master. It
                // runs even when the block above threw, and then it may receive a partly rebuilt
                // master.
                Pelralix.TradeTiger.TS.Equity.TransferScripMasterDataToUi.transferScripMasterData(Exchange.MCX, Global.MarketData.ReverseNSEScripMaster, MXExchange.ReverseScripMaster);
            }
            catch (Exception ex1)
            {
                Logger.Logger.Error(ex1);
            }
        }

        /// <summary>
        /// Builds a market watch item for an "Ignite"/"MX" token and passes it to ProcessAction.
        /// The instrument is filled in only when the common scrip master knows the token.
        /// </summary>
        private void MarketWatch_SendMarketDataRequested(object sender, string token)
        {
            try
            {
                Global.MarketWatchItem mw = new Global.MarketWatchItem();
                mw.DataProvider = "Ignite";
                mw.Exchange = "MX";
                mw.Token = token;

                Global.CommScripMaster cm = (Global.CommScripMaster)Retrive.GetCommScripMaster("Ignite", token);
                if (cm != null)
                {
                    mw.InstrumentType = cm.InstrumentType;
                }
                // The result of ProcessAction is not checked, so a rejected request leaves no
                // trace here.
                bool res = ProcessAction(this, mw, true, Constants.TTModules.Ignite);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error in Market Data Request : " + ex.Message + ex.Source);
            }
        }

        /// <summary>
        /// The exc argument is ignored. A refresh is sent for MX only when both status keys exist,
        /// Ignite is not Online and MX is Online; in every other combination nothing happens.
        /// </summary>
        private void FeedClient_MarketStatusUpdated(object sender, Constants.ExCode exc)
        {
            try{
                // ContainsKey is checked first so that GetMarketStatus is only asked about codes
                // that are present in the status map.
                if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.Ignite))
                {
                    if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.Mx))
                    {
                        if (Status.GetMarketStatus(MarketData.MarketStatus, Constants.ExCode.Ignite) != Constants.Status.Online)
                        {
                            if (Status.GetMarketStatus(MarketData.MarketStatus, Constants.ExCode.Mx) == Constants.Status.Online)
                            {
                                Retrive.RefreshScreenDataForStatusChange(MainWindow.Reference, Retrive.GetConnectedFeedExchangeRequest(MXExchange));
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Constants.logger.Error("Error In Market Status : " + ex.Message);
            }
        }

        private void MasterDownloader_ProgressUpdated(object sender, MasterDateItem e, bool UpdateMasterFile)  // Progress Master Downloader
        {
            MasterDownloader.Fun.UpdatingProgressMasterDownloader(TradeTigerClient.Reference.MasterDownloaderWindow, e, UpdateMasterFile);
        }

        /// <summary>
        /// The version argument is ignored. On this event the MX scrip master is saved to
        /// MXMaster\ScripMaster.xml under the reference folder.
        /// </summary>
        private void MasterDownloader_ExchangeVersionChanged(object sender, string version)
        {

            try
            {
                string key = Util.CombineWithBackSlash(Global.PathFinder.GetPath(FoldersPath.Reference) + "MXMaster", "ScripMaster.xml");
                if (MXExchange.SaveScripMaster(key))
                {
                    // Convert.ToInt32 on the exchange status can throw; the catch below handles
                    // that, so only the success log line is skipped.
                    int errorCode = Convert.ToInt32(MXExchange.ExchageStatus);
                    Logger.Logger.Info("TTMaster Scrip  Downloaded Succeessfully !" + errorCode.ToString());
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Master version changed Exception - " + ex.Message);
            }

        }

        /// <summary>
        /// When called off the UI thread, the wrapper's Invoke is queued without waiting. On the UI
        /// thread only FilterMarketADSData runs here, and its result is stored on the wrapper and
        /// not shown anywhere.
        /// </summary>
        private void FeedClient_MarketADSUpdated(object sender, MarketADS e)
        {
            FeedServerExchanges.ThreadSafeMarqeeScrollMessage threadSafeMarqee = new ThreadSafeMarqeeScrollMessage();
            threadSafeMarqee.objMarketADS = e;

            // This same thread check appears in every handler: Dispatcher.CurrentDispatcher on a
            // worker thread is a different dispatcher from the one belonging to the main window.
            if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
            {
                // BeginInvoke queues the work and returns at once, so the event source is not
                // blocked. An exception raised later inside Invoke is not caught by this method.
                DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), new System.Threading.ThreadStart(threadSafeMarqee.Invoke));
            }
            else
            {
                try
                {
                    threadSafeMarqee.objMarketADS = FilterMarketADSData(threadSafeMarqee.objMarketADS);
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                }
            }
        }

        /// <summary>
        /// Called on the feed's own thread and touches controls directly with no dispatcher check;
        /// the callees must either be safe for cross-thread use or marshal on their own.
        /// </summary>
        private void FeedClient_MarketDataUpdated(object sender, Pelralix.TradeTiger.DataModel.Tick e)
        {
            try
            {
                // Exactly one depth control gets each tick: IsNewOrderControl picks the new
                // control or the old one, never both.
                if (Constants.IsNewOrderControl)
                {
                    if (MainWindow.Reference.GetCurrentDepthControlNew() != null)
                        MainWindow.Reference.GetCurrentDepthControlNew().UpdateLvcData(e);
                }
                else
                {
                    if (MainWindow.Reference.GetCurrentMarketDepth() != null)
                        MainWindow.Reference.GetCurrentMarketDepth().UpdatelvcData(e);
                }

                // In the same way, IsNewFOReport decides which of the two order reports queues the
                // tick.
                if (Constants.IsNewFOReport)
                {
                    if (Session.OrderReport != null)
                    {
                        Session.OrderReport.oFeedQueue.Enqueue(e);
                    }
                }
                else
                {
                    if (Session.SourceFOReport != null)
                    {
                        Session.SourceFOReport.oFeedQueue.Enqueue(e);
                    }
                }
                if (MainWindow.Reference.GetMarketWatch() != null)
                {
                    MainWindow.Reference.GetMarketWatch().LvcUpdate(e);
                }
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    TradeTigerClient.Reference.BulkOrderControl.UpdateBulkOrderLVCData(e);
                }
                // The market watch callback queue always gets the tick, even when no market watch
                // window is open.
                Global.FeedClient.MarketWatchCallBackMessageQueue.Enqueue(e);
                if (MainWindow.Reference.ScripInfoWindow != null)
                {
                    MainWindow.Reference.UpdateDataForLTP(e);
                }
                // Ponit is used without a null check; if it were ever null, the exception would
                // land in the catch and only be logged.
                MainWindow.Reference.Ponit.UpdatePointTaggingData(e);

            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Called Refresh Market Data - LTP  -" + ex.Message);
            }
        }

        /// <summary>
        /// Matches FeedClient_MarketStatusUpdated, including the check of the Ignite and MX status
        /// keys, but refreshes the screens connected to RMExchange instead of MXExchange.
        /// </summary>
        private void FeedClient_ExchangeStatusUpdated(object sender, Constants.ExCode e)
        {
            try
            {
                if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.Ignite))
                {
                    if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.Mx))
                    {
                        if (Status.GetMarketStatus(MarketData.MarketStatus, Constants.ExCode.Ignite) != Constants.Status.Online)
                        {
                            if (Status.GetMarketStatus(MarketData.MarketStatus, Constants.ExCode.Mx) == Constants.Status.Online)
                            {
                                Retrive.RefreshScreenDataForStatusChange(MainWindow.Reference, Retrive.GetConnectedFeedExchangeRequest(RMExchange));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error In RM Market Status : " + ex.Message);
            }
        }

        /// <summary>
        /// Sends IV ticks to every graph whose scrip matches on both token and exchange; a token
        /// that exists on two exchanges is not mixed up.
        /// </summary>
        private void FeedClient_IVTickDataUpdated(object sender, Global.IVTickData e)
        {
            ThreadSafeVolatilityGraphUpdate threadSafeVolatilityGraphUpdate = new ThreadSafeVolatilityGraphUpdate();
            threadSafeVolatilityGraphUpdate.itvickdata = e;
            if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
            {
                DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), new System.Threading.ThreadStart(threadSafeVolatilityGraphUpdate.Invoke));
            }
            else
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> kvp in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {

                        if (kvp.Value.ScripInfo.Token == threadSafeVolatilityGraphUpdate.itvickdata.Token)
                        {

                            if (kvp.Value.ScripInfo.Exchange == threadSafeVolatilityGraphUpdate.itvickdata.Exchange)
                            {
                                // The IV value is narrowed to float with Convert.ToSingle, so
                                // precision beyond single precision is lost.
                                kvp.Value.SetIVData(new KeyValuePair<string, float>(threadSafeVolatilityGraphUpdate.itvickdata.s, Convert.ToSingle(threadSafeVolatilityGraphUpdate.itvickdata.v)));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error("Error in IV Tick Data : " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Receives graph head data and fans it out to the same screens as a live tick, except the
        /// bulk order control. This method has no try/catch, so an exception reaches the caller
        /// that raised the event.
        /// </summary>
        private void ExchangeGraph_GraphHeadDataRequestSucceeded(object sender, Pelralix.TradeTiger.DataModel.Tick e)
        {
            
            if (Constants.IsNewOrderControl)
            {
                if (MainWindow.Reference.GetCurrentDepthControlNew() != null)
                    MainWindow.Reference.GetCurrentDepthControlNew().UpdateLvcData(e);
            }
            else
            {
                if (MainWindow.Reference.GetCurrentMarketDepth() != null)
                    MainWindow.Reference.GetCurrentMarketDepth().UpdatelvcData(e);
            }

            if (Constants.IsNewFOReport)
            {
                if (Session.OrderReport != null)
                {
                    Session.OrderReport.oFeedQueue.Enqueue(e);
                }
            }
            else
            {
                if (Session.SourceFOReport != null)
                {
                    Session.SourceFOReport.oFeedQueue.Enqueue(e);
                }
            }
            if (MainWindow.Reference.GetMarketWatch() != null)
            {
                MainWindow.Reference.GetMarketWatch().LvcUpdate(e);
            }
            Global.FeedClient.MarketWatchCallBackMessageQueue.Enqueue(e);
            if (MainWindow.Reference.ScripInfoWindow != null)
            {
                MainWindow.Reference.UpdateDataForLTP(e);
            }
            MainWindow.Reference.Ponit.UpdatePointTaggingData(e);
        }

        /// <summary>
        /// The list is passed by reference into the queued wrapper; if the sender changes the list
        /// after raising the event, the UI thread may see those changes.
        /// </summary>
        private void FeedClient_MarketSummaryDataUpdated(object sender, Global.Constants.MarketSummaryType marketSummaryType, List<Global.MarketSummaryData> marketSummaryList)
        {
            FeedServerExchanges.ThreadSafeMarketSummaryData marketSummaryData = new ThreadSafeMarketSummaryData();
            marketSummaryData.marketSummaryType = marketSummaryType;
            marketSummaryData.marketSummaryList = marketSummaryList;
            try
            {
                if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
                {
                    DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), new System.Threading.ThreadStart(marketSummaryData.Invoke));
                }
                else
                {
                    try
                    {
                        if (MainWindow.Reference.AdvancedMarketSummaryControl != null)
                        {
                            MainWindow.Reference.AdvancedMarketSummaryControl.Update(marketSummaryData.marketSummaryType, marketSummaryData.marketSummaryList);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error" + ex.Message + ex.Source);
            }
        }

        /// <summary>
        /// The index is applied only when the event comes from a worker thread. If raised on the UI
        /// thread, the tickers are not refreshed.
        /// </summary>
        private void FeedClient_MarketIndexUpdated(object sender, Global.MarketIndex updatedIndex)
        {
            if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
            {
                DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke(((System.Windows.Threading.DispatcherPriority.Normal)), (System.Threading.ThreadStart)(delegate
                {
                    foreach (ITicker ticker in Retrive.GetTickerList())
                    {
                        ticker.RefreshMarketIndex(updatedIndex);
                    }
                }));
            }
        }

        /// <summary>
        /// The home page refresh is queued only from a worker thread. UpdateHomePageData, however,
        /// runs on the calling thread whenever HomePageExInfo exists.
        /// </summary>
        private void FeedClient_HomePageIndexUpdated(object sender, Global.MarketIndex updatedIndex)
        {
            if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
            {
                DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), (System.Threading.ThreadStart)(delegate
                {
                    Retrive.RefreshHomePageIndices();
                }));
            }
            if (MainWindow.Reference.HomePageExInfo != null)
            {
                UpdateHomePageData(updatedIndex);
            }
        }

        private void FeedClient_ExchangeMessageReceived(object sender, Constants.ExCode exc, string msg)
        {
            FeedServerExchanges.ThreadSafeExchangeMessage threadSafeMessage = new ThreadSafeExchangeMessage();
            threadSafeMessage.exchangeCode = exc;
            threadSafeMessage.message = msg;
            // The wrapper is filled in before this return and is simply dropped for this app ID.
            if (Constants.AppID == Constants.AppIDs.ProfessionalForOtherBroker)
            {
                return;
            }
            if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
            {
                DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), new System.Threading.ThreadStart(threadSafeMessage.Invoke));
            }
            else
            {
                try
                {
                    // The check is on MarqueeControl, but the message is shown through
                    // MainWindow.Reference.
                    if (MainWindow.Reference.MarqueeControl != null)
                    {
                        MainWindow.Reference.ShowExchangeMessage(threadSafeMessage.exchangeCode, threadSafeMessage.message);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                }
            }
        }

        /// <summary>
        /// Only queues the message; this method does not marshal it to the UI thread.
        /// </summary>
        private void FeedClient_ExchMessageReceived(object sender, ExchMessage message)
        {
            MainWindow.Reference.ExchangeMessageBoard.msgQueue.Enqueue(message);
        }

        /// <summary>
        /// Ticker ADS is shown only for scrips in the ticker. A null from IsScripInTicker is
        /// treated as not present.
        /// </summary>
        private void FeedClient_MarketADSReceived(object sender, MarketADS e)
        {
            FeedServerExchanges.ThreadSafeTickerADS threadSafeAds = new ThreadSafeTickerADS();
            threadSafeAds.objMarketADS = e;
            try
            {
                Global.MarketWatchItem mw = new Global.MarketWatchItem();
                mw.Exchange = threadSafeAds.objMarketADS.Exchange;
                mw.Token = threadSafeAds.objMarketADS.Token;
                threadSafeAds.objMarketWatchItem = mw;
                if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
                {
                    DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), new System.Threading.ThreadStart(threadSafeAds.Invoke));
                }
                else
                {
                    try
                    {
                        threadSafeAds.objMarketADS = FilterMarketADSData(threadSafeAds.objMarketADS);
                        bool? isAvailable = Retrive.IsScripInTicker(threadSafeAds.objMarketWatchItem.Exchange, threadSafeAds.objMarketWatchItem.Token);
                        if (isAvailable.HasValue && isAvailable.Value)
                        {
                            if (MainWindow.Reference.MarqueeControl != null)
                            {
                                MainWindow.Reference.MarqueeControl.UpdateMarketADS(threadSafeAds.objMarketADS);
                            }
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error in Market ADS : " + ex.Message);
            }
        }

        private void MasterDownloader_StatusUpdated(object sender, string message)
        {
            MasterDownloader.Fun.UpdateStatusMasterDownloader(TradeTigerClient.Reference.MasterDownloaderWindow, "MX", message);
        }

        private void FeedClient_MarketWatchUpdated(object sender, MarketWatchVO e)
        {
            UpdateMarketWatchData(e, "MX");
        }

        /// <summary>
        /// The depth key is the exchange followed by the token, with no separator, and it must
        /// match the keys used in DicMarketDepthCollection.
        /// </summary>
        private void FeedClient_MarketDepthUpdated(object sender, MarketDepthVO e)
        {
            FeedServerExchanges.ThreadSafeMarketDepthData threadSafeDepth = new ThreadSafeMarketDepthData();
            threadSafeDepth.parent = this;
            threadSafeDepth.objMarketDepth = e;
            // objDepthData and objMarketDepth point to the same object; the depth controls are
            // given objDepthData.
            threadSafeDepth.objDepthData = threadSafeDepth.objMarketDepth;
            try
            {
                threadSafeDepth.depthKey = threadSafeDepth.objMarketDepth.Exchange + threadSafeDepth.objMarketDepth.Token;
                if (MainWindow.Reference.Dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
                {
                    DispatcherOperation Result = MainWindow.Reference.Dispatcher.BeginInvoke((System.Windows.Threading.DispatcherPriority.Normal), new System.Threading.ThreadStart(threadSafeDepth.Invoke));
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(threadSafeDepth.depthKey))
                        {
                            MarketDepthControl depthControl = Retrive.GetMarketDepthControl(this, threadSafeDepth.objMarketDepth.Exchange, threadSafeDepth.objMarketDepth.Token, threadSafeDepth.depthKey);
                            if (depthControl != null)
                            {
                                depthControl.UpdateMarketDepth(threadSafeDepth.objDepthData);
                            }
                        }
                        // The check is on MainWindow.Reference.DicStgyMarketDepth, but the lookup
                        // uses this class's DicStgyMarketDepthCollection, so the two dictionaries
                        // need the same keys.
                        if (MainWindow.Reference.DicStgyMarketDepth.ContainsKey(threadSafeDepth.objMarketDepth.Token))
                        {
                            DicStgyMarketDepthCollection[threadSafeDepth.objMarketDepth.Token].UpdateMarketDepth(threadSafeDepth.objDepthData);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Error(string.Concat("Message=", ex.Message, "Source=", ex.Source));
                    }
                }
                // The graph update, the option strategy and the order entry below run on the
                // calling thread whether or not the dispatcher branch was taken.
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> kvp in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (kvp.Value.ScripInfo.Token == threadSafeDepth.objMarketDepth.Token)
                        {
                            if (kvp.Value.ScripInfo.Exchange == threadSafeDepth.objMarketDepth.Exchange)
                            {
                                kvp.Value.UpdateMarketDepth(threadSafeDepth.objMarketDepth);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Error(ex);
                }
                // OptionStrategy and OrderEntry are used without null checks; if either is null,
                // the outer catch only logs it.
                Session.OptionStrategy.UpdateMarketDepth(threadSafeDepth.objDepthData);
                Session.OrderEntry.UpdateMarketDepth(threadSafeDepth.objDepthData);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error in Market Depth : " + ex.Message + ex.Source);
            }
        }

        /// <summary>
        /// The dealer app initialises RM with no event handlers and never calls Connect. Every
        /// other app wires the handlers first and connects last, so no event fires before its
        /// handler is attached.
        /// </summary>
        private void InitializeRMExchange()
        {
            try
            {
                this.RMExchange = new RMExchange();
                if (Constants.AppID == Constants.AppIDs.Dealer)
                {
                    // For the dealer app only, the trade status is reset to None before RM is
                    // initialised.
                    Session.TradeStatus = Constants.TradeStatus.None;
                    RMExchange.Initialize(Constants.ExCode.Rm, "RM", "Feed", 1, 1, 1, 1, 1);
                    return;
                }
                RMExchange.Initialize(Constants.ExCode.Rm, "RM", "Feed", 1, 1, 1, 1, 1);
                RMExchange.OnIVTickDataUpdation += new FeedExchange.OnIVTickDataUpdationHandler(FeedClient_IVTickDataUpdated);
                RMExchange.OnLogger += new FeedExchange.OnLoggerHandler(RMExchange_LogReceived);
                RMExchange.OnMarketDepth += new FeedExchange.OnMarketDepthHandler(RMExchange_MarketDepthUpdated);
                RMExchange.OnMarketStatusChange += new FeedExchange.OnMarketStatusChangeHandler(FeedClient_ExchangeStatusUpdated);
                RMExchange.OnMarketWatch += new FeedExchange.OnMarketWatchHandler(RMExchange_MarketWatchUpdated);
                RMExchange.OnMasterCompleted += new FeedExchange.OnMasterCompletedHandler(RMExchange_MasterCompleted);
                RMExchange.OnMasterCompletedFromFile += new FeedExchange.OnMasterCompletedFromFileHandler(RMExchange_MasterCompletedFromFile);
                RMExchange.OnMasterProgress += new FeedExchange.OnMasterProgressHandler(RMExchange_MasterProgressUpdated);
                RMExchange.OnScripMasterVersionUpdate += new FeedExchange.OnScripMasterVersionUpdateHandler(RMExchange_ScripMasterVersionUpdated);
                RMExchange.OnLMasterCompleted += new FeedExchange.OnLMasterCompletedHandler(RMExchange_LMasterCompleted);
                RMExchange.OnLMasterProgress += new FeedExchange.OnLMasterProgressHandler(RMExchange_LMasterProgressUpdated);
                RMExchange.OnAddInMasterWindow += new FeedExchange.OnAddInMasterWindowHandler(RMExchange_AddInMasterWindow);
                RMExchange.OnTimeUpdate += new FeedExchange.OnTimeUpdateHandler(FeedClient_TimeUpdated);
                RMExchange.OnGraphHeadData += new FeedExchange.OnGraphHeadDataHanlder(ExchangeGraph_GraphHeadDataRequestSucceeded);
                RMExchange.OnExchangeMessage += new FeedExchange.OnExchangeMessageHanlder(RMExchange_ExchangeMessageReceived);
                RMExchange.OnHeckylDataUpdated += new FeedExchange.OnHeckylDataUpdatedHandler(FeedClient_HeckylDataUpdated);
                RMExchange.OnDOCFCompleted += new FeedExchange.OnDOCFCompletedHandler(RMExchange_DOCFCompleted);
                RMExchange.OnAllDFTServerResponseCompleted += new FeedExchange.OnAllDFTServerResponseCompletedHandler(RMExchange_AllDFTServerResponseCompleted);
                RMExchange.OnOISRDataCompleted += new FeedExchange.OnOISRDataCompletedHandler(RMExchange_OISRDataCompleted);
                RMExchange.OnTotalOIDataCompleted += new FeedExchange.OnTotalOIDataCompletedHandler(RMExchange_TotalOIDataCompleted);
                // TotalOIChange uses the TotalOI handler delegate type, with its own method.
                RMExchange.OnTotalOIChangeDataCompleted += new FeedExchange.OnTotalOIDataCompletedHandler(RMExchange_TotalOIChangeDataCompleted);
                RMExchange.Connect();
            }
            catch (Exception ex)
            {
                Logger.Logger.Error("Error in RM Exchange Initialization : " + ex.Message);
            }
        }

        private void RMExchange_AllDFTServerResponseCompleted(object sender, object state, string message)
        {
            // The sender is cast to DFTCommodityScripMasterNew[]; any other sender type throws
            // InvalidCastException, and nothing here catches it.
            MainWindow.Reference.LoadDFTCommodityScripMaster((DFTCommodityScripMasterNew[])sender);
        }
    }
}
