using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Threading;
using Pelralix.TradeTiger.Chart;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Creates and initialises the exchange feed object. In the RIA build the exchange status
        /// is set to Closed and no handlers are attached, so none of the events below reach the
        /// screens there.
        /// </summary>
        private void InitExchanges()
        {
            BCExchange = new BCExchange();
            if (Constants.AppID == Constants.AppIDs.RIA)
            {
                StatusMessages.UpdateExchangesTradingStatus(Constants.TradeStatus.Closed);
                BCExchange.Initialize(Constants.ExCode.BC, global::TradeTiger.StringTable.Get(9446), global::TradeTiger.StringTable.Get(45679), 1, true, true, true, true);

            }
            else
            {
                BCExchange.Initialize(Constants.ExCode.BC, global::TradeTiger.StringTable.Get(9446), global::TradeTiger.StringTable.Get(45679), 1, true, true, true, true);

                // The handlers must be attached before GetAllDFTServerResponse is called at the
                // end, or events raised during that request would find no subscriber.
                BCExchange.OnIndiciesComplete += BCExchange_OnIndiciesComplete;
                BCExchange.OnAdvIndicesComplete += BCExchange_OnAdvIndiciesComplete;
                BCExchange.OnLogger += BCExchange_OnLogger;
                BCExchange.OnMarketDepth += BCExchange_OnMarketDepth;
                BCExchange.OnMarketStatusChange += BCExchange_OnMarketStatusChange;
                BCExchange.OnMarketSummaryCompleted += BCExchange_OnMarketSummaryCompleted;
                BCExchange.OnErrorMessage += BCExchange_OnErrorMessage;
                BCExchange.OnAdvMarketSummaryCompleted += BCExchange_OnAdvMarketSummaryCompleted;
                BCExchange.OnAdvMarketSummaryCompletedByte += BCExchange_OnAdvMarketSummaryCompletedByte;
                BCExchange.OnBasicMarketSummaryCompletedByte += BCExchange_OnBasicMarketSummaryCompletedByte;
                BCExchange.OnMarketWatch += BCExchange_OnMarketWatch;
                BCExchange.OnMasterCompleted += BCExchange_OnMasterCompleted;
                BCExchange.OnMasterCompletedFromFile += BCExchange_OnMasterCompletedFromFile;
                BCExchange.OnMasterProgress += BCExchange_OnMasterProgress;
                BCExchange.OnScripMasterVersionUpdate += BCExchange_OnScripMasterVersionUpdate;
                BCExchange.OnADSComplete += BCExchange_OnADSComplete;
                BCExchange.OnAdvADSComplete += BCExchange_OnAdvADSComplete;
                BCExchange.OnLMasterCompleted += Ncexchnage_OnLMasterCompleted;
                BCExchange.OnLMasterProgress += Ncexchnage_OnLMasterProgress;
                BCExchange.OnAddInMasterWindow += BCExchange_OnAddInMasterWindow;
                BCExchange.OnActionWatch += BCExchange_OnActionWatchd;
                BCExchange.OnTickQueryData += BCExchange_OnTickQueryData;
                BCExchange.OnGraphHeadData += BCEXchange_OnGraphHeadData;
                BCExchange.OnExchangeMessage += BCExchange_OnExchangeMessage;
                BCExchange.OnGraphIntradayRequest += BCEXchange_OnGraphIntradayRequest;
                BCExchange.OnRelativeStrength += BCExchange_OnRelativeStrength;
                BCExchange.OnAlertToTrade += NCExchange_OnAlertToTrade;
                BCExchange.OnIVTickDataUpdation += BCExchange_OnIVTickDataUpdation;

                // The global store is given the exchange's own dictionaries, not copies taken now,
                // so entries the exchange adds later show through the global references.
                Global.HeckylDataStore.BCDicNewsData = BCExchange.DicH82Data;
                Global.HeckylDataStore.BCEarningsData = BCExchange.DicH81Data;
                BCExchange.OnHeckylDataUpdated += BCExchange_OnHeckylDataUpdated;
                BCExchange.OnHeckylUpdateInMw += Bsexchange_OnHeckylUpdateInMW;
                BCExchange.OnDOCFCompleted += Bcexchnage_OnDOCFCompleted;
                BCExchange.OnAllDFTServerResponseCompleted += BCExchange_OnAllDFTServerResponseCompleted;

                // Started last, after every subscription, so its completion event is handled by
                // BCExchange_OnAllDFTServerResponseCompleted.
                BCExchange.GetAllDFTServerResponse();
            }

        }

        /// <summary>
        /// The sender and event arguments are cast to the DFT scrip and company master arrays; any
        /// other types would throw InvalidCastException here, with no catch in this handler.
        /// </summary>
        private void BCExchange_OnAllDFTServerResponseCompleted(object sender, object e, string type)
        {
            JLoadM.Instance().UpdateDFTData((DFTCashScripMaster[])sender, (DFTCompanyMaster[])e);
        }

        private void Bcexchnage_OnDOCFCompleted(Tick e)
        {
            BCExchange.UpdateDOCFStatus(MainWindow.Reference, e);
        }

        private void BCExchange_OnHeckylDataUpdated(List<NewsDataStore> e)
        {
        }

        void BCExchange_OnBasicMarketSummaryCompletedByte(object sender, string exchange, string marketType, List<MarketSummaryData> e)
        {
            try
            {
                // Feed events arrive on a non-UI thread; the handler re-posts itself to the Home
                // dispatcher with the same arguments and returns, so the window update below only
                // ever runs on the UI thread.
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // BeginInvoke does not wait, so the feed thread is not blocked by the screen;
                    // the queued call re-enters this method, finds itself on the dispatcher thread
                    // and takes the else branch.
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnBasicMarketSummaryCompletedByte(sender, exchange, marketType, e); });
                }
                else
                {
                    // The inner try logs failures from the window update itself; the outer catch
                    // only sees failures in reaching the dispatcher, such as MainWindow.Reference
                    // throwing.
                    try
                    {
                        // The market summary window may be closed; updates that arrive while it is
                        // null are dropped, not buffered.
                        if (JLoadM.Instance().MarketSummaryWindow != null)
                        {
                            JLoadM.Instance().MarketSummaryWindow.UpdateBasicMarketSummary(exchange, marketType, e);
                        }
                    }
                    catch (StackOverflowException exp1)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("StackOverflow error in BCExchange_OnBasicMarketSummaryCompletedByte : ", exp1.Message, " StackTrace : ", exp1.StackTrace));
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("Error in BCExchange_OnBasicMarketSummaryCompletedByte : ", exp.Message, " StackTrace : ", exp.StackTrace));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat("Exception in BCExchange_OnBasicMarketSummaryCompletedByte : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        void BCExchange_OnAdvMarketSummaryCompletedByte(object sender, string exchange, string marketType, List<object[]> e)
        {
            try
            {
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnAdvMarketSummaryCompletedByte(sender, exchange, marketType, e); });
                }
                else
                {
                    try
                    {
                        if (JLoadM.Instance().MarketSummaryWindow != null)
                        {
                            JLoadM.Instance().MarketSummaryWindow.UpdateAdvMarketSummary(exchange, marketType, e);
                        }
                    }
                    catch (StackOverflowException exp1)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("StackOverflow error in BCExchange_OnAdvMarketSummaryCompletedByte : ", exp1.Message, " StackTrace : ", exp1.StackTrace));
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("Error in BCExchange_OnAdvMarketSummaryCompletedByte : ", exp.Message, " StackTrace : ", exp.StackTrace));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat("Exception in BCExchange_OnAdvMarketSummaryCompletedByte : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Same dispatcher and logging pattern as the basic summary handler, keyed by summary type
        /// instead of exchange and market type.
        /// </summary>
        void BCExchange_OnMarketSummaryCompleted(object sender, Constants.MarketSummaryType tpe, List<MarketSummaryData> e)
        {
            try
            {
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnMarketSummaryCompleted(sender, tpe, e); });
                }
                else
                {
                    try
                    {
                        if (JLoadM.Instance().MarketSummaryWindow != null)
                        {
                            JLoadM.Instance().MarketSummaryWindow.UpdateMarketSummary(tpe, e);
                        }
                    }
                    catch (StackOverflowException exp1)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("StackOverflow error : ", exp1.Message, " StackTrace : ", exp1.StackTrace));
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("Error : ", exp.Message, " StackTrace : ", exp.StackTrace));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError(string.Concat("Error : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Runs when the scrip master is loaded from a local file. The steps match
        /// BCExchange_OnMasterCompleted without its logging, index master publication and graph and
        /// strategy setup.
        /// </summary>
        void BCExchange_OnMasterCompletedFromFile(object sender, char source, int scripMasterVersion, string filePath)
        {
            try
            {
                if (Global.TradeTigerSettings.EnableResearch)
                {
                    GetNCFODayCNXNSEReference();
                }

                // The index, relative strength and option chain references are rebuilt from the
                // newly loaded master before the open windows and global references are refreshed.
                InitIndices();
                InitExchangeIndices();
                InitRelativeStrength();
                InitOptionChain();

                if (JLoadM.Instance().AdvanceOptionChainWindow != null)
                {
                    JLoadM.Instance().AdvanceOptionChainWindow.UpdateScripMaster(GenEssensialCommon.GetCharacters(BCExchange), BCExchange.ReverseScripMaster);
                }
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    TradeTigerClient.Reference.AddScripWindow.UpdateScripMaterVO(BCExchange.GetScripMasterList(), BCExchange.DicScripMaster);
                }
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderForMultipleClients.UpdateScripMaster(TradeTigerClient.Reference.BulkOrderControl, global::TradeTiger.StringTable.Get(13550), (BCExchange.ReverseScripMaster));
                }
                // Published globally only after the open windows are updated; other code reading
                // Global.MarketData keeps seeing the previous master until these two assignments.
                Global.MarketData.BCScripmaster = BCExchange.DicScripMaster;
                Global.MarketData.ReverseBCScripMaster = BCExchange.ReverseScripMaster;
                CreateOtherReference();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogException(ex);
            }
            // A separate try block, so the spot index request is still sent when any step of the
            // refresh above throws.
            try
            {
                // Request for Spot Data (TG Series)
                GenesysFunctionality.CreateRequestForSpotIndexes(Exchange.BSE, GenesysFunctionality.GetSpotSeries(), BCExchange.ReverseScripMaster);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.LogException(exc);
            }
        }

        /// <summary>
        /// Called on the feed thread with no dispatcher hop; each receiving control or queue is
        /// handed the tick directly, and a throw in any one skips every later step, including the
        /// DepthDataStore update.
        /// </summary>
        void BCExchange_OnMarketDepth(object sender, Tick e)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderForMultipleClients.UpdateMarketDepth(TradeTigerClient.Reference.BulkOrderControl, e);
                }
                // The new order control only receives depth when the application is configured
                // with the new order control.
                if (Constants.IsNewOrderControl)
                {
                    if (JLoadM.Instance().NewOrderControl != null)
                    {
                        JLoadM.Instance().NewOrderControl.UpdateMarketDepth(e);
                    }
                }
                if (TradeTigerClient.Reference.AdminReportWindow != null)
                {
                    TradeTigerClient.Reference.AdminReportWindow.UpdateMarketDepth(e);
                }
                if (Constants.IsNewReport)
                {
                    if (ReportFeedHandler.Instance() != null)
                    {
                        // With the new report mode on, ticks go into the report handler's queue,
                        // to be consumed elsewhere, instead of being applied here.
                        ReportFeedHandler.Instance().oFeedQueue.Enqueue(e);
                    }
                }
                if (JLoadM.Instance().MarketDepthWindow != null)
                {
                    JLoadM.Instance().MarketDepthWindow.UpdateMarketDepth(e);
                }
                DepthDataStore.Instance().UpdateDepthData(e);
                if (JLoadM.Instance().OptionChainWindow != null)
                {
                    JLoadM.Instance().UpdateOptionChainDepth(e);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError("Error in BCExchange_OnMarketDepth : " + exp.ToString());
            }
        }

        /// <summary>
        /// Unlike the other handlers, the thread check sits outside the try, so a failure while
        /// posting to the dispatcher is not logged here and reaches the caller.
        /// </summary>
        void BCExchange_OnIVTickDataUpdation(object sender, IVTickData e)
        {
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnIVTickDataUpdation(sender, e); });
                return;
            }
            try
            {
                // Visits every open graph; a graph receives the price only when both its scrip
                // name and its graph period match the tick's scrip name and expiry date.
                IEnumerator vEnumerator = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.GetEnumerator();
                while (vEnumerator.MoveNext())
                {
                    KeyValuePair<string, GraphContainer> item = (KeyValuePair<string, GraphContainer>)vEnumerator.Current;
                    if (item.Value.GraphSetting.strScripName == e.ScripName)
                    {
                        if (item.Value.GraphSetting.strGraphPeriod == e.ExpiryDate)
                        {
                            // The last traded price is converted with Utility.ToFloat and passed
                            // keyed by instrument name.
                            item.Value.UpdateLTP(new KeyValuePair<string, float>(e.InstrumentName, Utility.ToFloat(e.LastTradePrice)));
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError("Error in BCExchange_OnIVTickDataUpdation..: " + exp.ToString());
            }
        }

        void BCExchange_OnADSComplete(object sender, string[] ADSArray)
        {
            try
            {
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnADSComplete(sender, ADSArray); });
                }
                else
                {
                    try
                    {
                        if (JLoadM.Instance().MarketSummaryWindow != null)
                        {
                            JLoadM.Instance().MarketSummaryWindow.UpdateADS(ADSArray);
                        }
                    }
                    catch (StackOverflowException exp1)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("StackOverflow error : ", exp1.Message, " StackTrace : ", exp1.StackTrace));
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("Error : ", exp.Message, " StackTrace : ", exp.StackTrace));
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.LogError(string.Concat("Error : ", e.Message, " StackTrace : ", e.StackTrace));
            }
        }

        /// <summary>
        /// The mapped result is assigned to the local parameter and nothing else uses it, so this
        /// handler only runs GetAdvancedAdsMapping on the UI thread.
        /// </summary>
        void BCExchange_OnAdvADSComplete(object sender, MarketADS e)
        {
            try
            {
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnAdvADSComplete(sender, e); });
                }
                else
                {
                    try
                    {
                        e = GetAdvancedAdsMapping(e);
                    }
                    catch (StackOverflowException exp1)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("StackOverflow error : ", exp1.Message, " StackTrace : ", exp1.StackTrace));
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("Error : ", exp.Message, " StackTrace : ", exp.StackTrace));
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.Logger.Instance.LogError(string.Concat("Error : ", e1.Message, " StackTrace : ", e1.StackTrace));
            }
        }

        void BCExchange_OnIndiciesComplete(object sender, MarketADS e)
        {
            try
            {
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { BCExchange_OnIndiciesComplete(sender, e); });
                }
                else
                {
                    try
                    {
                        // The ADS data is remapped before it is handed to the advanced market
                        // summary window, which receives the mapped value.
                        e = GetAdvancedAdsMapping(e);
                        if (JLoadM.Instance().AdvancedMarketSummaryWindow != null)
                        {
                            JLoadM.Instance().AdvancedMarketSummaryWindow.UpdateADS(e);
                        }
                    }
                    catch (StackOverflowException exp1)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("StackOverflow error : ", exp1.Message, " StackTrace : ", exp1.StackTrace));
                    }
                    catch (Exception exp)
                    {
                        Logger.Logger.Instance.LogError(string.Concat("Error : ", exp.Message, " StackTrace : ", exp.StackTrace));
                    }
                }
            }
            catch (Exception e1)
            {
                Logger.Logger.Instance.LogError(string.Concat("Error : ", e1.Message, " StackTrace : ", e1.StackTrace));
            }
        }

        /// <summary>
        /// Posts an empty delegate and never reads the index data, so this event has no visible
        /// effect.
        /// </summary>
        void BCExchange_OnAdvIndiciesComplete(object sender, MarketIndex e)
        {
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate() { });
            }
        }

        /// <summary>
        /// Intraday graph requests subscribe the scrip for the Graph module using the cash segment
        /// and this exchange; the scrip name stays unset when the master has no entry for the code.
        /// </summary>
        void BCEXchange_OnGraphIntradayRequest(object sender, string scripCode)
        {
            try
            {
                MarketWatchItem item = new MarketWatchItem();
                item.Segment = global::TradeTiger.StringTable.Get(13550);
                item.Exchange = global::TradeTiger.StringTable.Get(9446);
                item.ScripCode = scripCode;
                // The cast to CashScripMaster assumes the master for the cash segment returns that
                // type; a different type would throw and be logged below.
                CashScripMaster scripMaster = (CashScripMaster)MarketData.FetchScrip(global::TradeTiger.StringTable.Get(13550), scripCode);
                if (scripMaster != null)
                {
                    item.ScripName = scripMaster.Symbol;
                }
                bool isSubscribed = SubscribeScrip(item, true, Constants.TTModules.Graph);
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError(string.Concat("Error in BCEXchange_OnGraphIntradayRequest : ", exp.Message, exp.StackTrace));
            }
        }

        void BCExchange_OnExchangeMessage(object sender, ExchMessage e)
        {
            // Messages are queued on the message board rather than shown here, so no dispatcher
            // hop is needed in this handler.
            MainWindow.Reference.MessageBoard.msgQueue.Enqueue(e);
        }

        void BCExchange_OnTickQueryData(object sender, TickQueryData e)
        {
        }

        void BCExchange_OnActionWatchd(object sender, ActionWatchItem e)
        {
        }

        void BCExchange_OnAddInMasterWindow(object sender, MasterDateItem item, bool isCompleted)
        {
            try
            {
                MasterDownloader.AddInMasterWindow(TradeTigerClient.Reference.MasterDownloaderWindow, item, isCompleted);
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError("Error in BCExchange_OnAddInMasterWindow : " + exp.ToString());
            }
        }

        void Ncexchnage_OnLMasterProgress(object sender, string fileName)
        {
        }

        void Ncexchnage_OnLMasterCompleted(object sender, string fileName)
        {
            try
            {
                // The L master is read from a fixed file under the reference folder, whatever file
                // name the event passes in.
                string filePath = Path.Combine(GlobalMethods.GetFolderPath(FoldersPath.Reference) + global::TradeTiger.StringTable.Get(66888), global::TradeTiger.StringTable.Get(3140));
                if (BCExchange.LoadLMaster(filePath))
                {
                    Logger.Logger.Instance.LogInfo("L master loaded, count : " + BCExchange.DicLMaster.Count);
                }
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError("Error in Ncexchnage_OnLMasterCompleted : " + exp.ToString());
            }
        }

        void BCExchange_OnMarketWatch(object sender, MarketWatchVO e)
        {
            try
            {
                UpdateMarketWatch(e, global::TradeTiger.StringTable.Get(9446));
            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError("Error in BCExchange_OnMarketWatch : " + exp.ToString());
            }
        }

        void BCExchange_OnexchngMsg(object sender, Constants.ExCode ex, long msgId)
        {

        }

        void BCExchange_OnMasterProgress(object sender, string fileName)
        {
            try
            {
                MasterDownloader.ShowMasterProgress(TradeTigerClient.Reference.MasterDownloaderWindow, global::TradeTiger.StringTable.Get(9446), fileName);

            }
            catch (Exception exp)
            {
                Logger.Logger.Instance.LogError("Error in BCExchange_OnMasterProgress : " + exp.ToString());
            }
        }

        /// <summary>
        /// Runs when a scrip master download completes. Any source other than 'F' is replaced by
        /// the message-board source flag before it is logged.
        /// </summary>
        void BCExchange_OnMasterCompleted(object sender, char source, int scripMasterVersion, string filePath)
        {

            try
            {
                if (source != 'F')
                    source = Constants.ScripMasterSourceFlagForMessageBoard;

                // The RIA build stops here, after the source flag is normalised but before any
                // reference is rebuilt.
                if (Constants.AppID == Constants.AppIDs.RIA) return;

                GeneralEvents.Reference.LogMessage(string.Concat("OnMasterCompleted event  => Source =>  ", source.ToString(), " Master Version ", scripMasterVersion.ToString(), " Is Master Completed => True"));
                Logger.Logger.Instance.LogInfo(string.Concat("OnMasterCompleted event  => Source =>  ", source.ToString(), " Master Version ", scripMasterVersion.ToString(), " Is Master Completed => True"));
                MasterDownloader.ShowMasterProgress(TradeTigerClient.Reference.MasterDownloaderWindow, global::TradeTiger.StringTable.Get(9446), global::TradeTiger.StringTable.Get(50355));

                if (Global.TradeTigerSettings.EnableResearch)
                {
                    GetNCFODayCNXNSEReference();
                }

                InitIndices();
                InitExchangeIndices();
                InitRelativeStrength();
                InitOptionChain();

                if (JLoadM.Instance().AdvanceOptionChainWindow != null)
                {
                    JLoadM.Instance().AdvanceOptionChainWindow.UpdateScripMaster(GenEssensialCommon.GetCharacters(BCExchange), BCExchange.ReverseScripMaster);
                }

                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    TradeTigerClient.Reference.AddScripWindow.UpdateScripMaterVO(BCExchange.GetScripMasterList(), BCExchange.DicScripMaster);
                }
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderForMultipleClients.UpdateScripMaster(TradeTigerClient.Reference.BulkOrderControl, global::TradeTiger.StringTable.Get(13550), (BCExchange.ReverseScripMaster));
                }
                Global.MarketData.BCScripmaster = BCExchange.DicScripMaster;
                Global.MarketData.ReverseBCScripMaster = BCExchange.ReverseScripMaster;

                // Index master and index groups are published only on this path, not when the
                // master is loaded from file.
                Global.MarketData.BCIndexMaster = BCExchange.DicCashIndexMaster;
                Global.MarketData.BCListIndexgroup = BCExchange.ListIndexgroup;
                Logger.Logger.Instance.LogInfo("Count : indexMaster length ::" + Global.MarketData.BCIndexMaster.Count);
                // Logs the count held by the Home object's exchange, which can differ from the
                // global one when Home holds a different exchange instance.
                Logger.Logger.Instance.LogInfo("Count : indexMaster length in Home Class  ::" + TradeTigerClient.Reference.FeedServerExchanges.BCExchange.DicCashIndexMaster.Count);
                // Graph references and strategy settings are created on the UI thread. From the
                // feed thread they are queued at Background priority and run after
                // CreateOtherReference and the spot request below, not before them.
                if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                {
                    MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)delegate()
                    {
                        MainWindow.Reference.GetGraphWindowRefereceContainer();
                        StrategyOrderSetting.CreateStrategySetting();
                        Logger.Logger.Instance.LogInfo(" After check Access!!!");

                    });
                }
                else
                {
                    MainWindow.Reference.GetGraphWindowRefereceContainer();
                    StrategyOrderSetting.CreateStrategySetting();
                    Logger.Logger.Instance.LogInfo(" After check Access and in else paart !!!");
                }

                CreateOtherReference();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.LogError("Exception inside BCExchange_OnMasterCompleted :: " + ex.ToString());
            }
            // Kept apart from the main try block so a failure in the reference refresh does not
            // stop the spot index request.
            try
            {
                // Request for Spot Data (TG Series)
                GenesysFunctionality.CreateRequestForSpotIndexes(Exchange.BSE, GenesysFunctionality.GetSpotSeries(), BCExchange.ReverseScripMaster);
            }
            catch (Exception exc)
            {
                Logger.Logger.Instance.LogException(exc);
            }
        }
    }
}
