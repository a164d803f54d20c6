/*
 * Connects the mutual-fund feed exchange to the trading client and turns its events into UI and
 * shared-data updates. MFEXLog gets the exchange, connects it, subscribes the handlers below and
 * then starts the master download. In TTIgniteNext mode it connects without subscribing or
 * downloading. Master-completion handlers pass the exchange's scrip dictionaries to any open
 * add-scrip and order windows and to MarketData. Tick handlers pass each tick to the market
 * watches registered for its instrument, and the depth handler updates the depth window on the
 * dispatcher thread and charts on the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Chart;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Tools;
using System.Threading;
using System.ServiceModel;
using System.IO;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region//All Events Methods here=======================
        /// <summary>
        /// The delegate is queued with BeginInvoke only when the caller is not on the dispatcher
        /// thread; on the UI thread nothing is run. The returned DispatcherOperation is not
        /// awaited, so the call returns at once either way.
        /// </summary>
        private void OnIndicesCompleteUpdate(object sender, MarketIndex mktidx)
        {
            ThreadStart ThrUpdateMarketSummaryinUI = () =>
            {
            };

            if (!MainWindow.Reference.Dispatcher.CheckAccess())
            {
                DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketSummaryinUI);
            }
        }





        private void OnFacilityUpdate(object sender, string Sym)
        {
            // The received symbol text is written at Debug level and nothing else happens.
            Logger.Logger.Instance.Debug(Sym);
        }
        #endregion

        private void MFEXLog()
        {
            // Exceptions from getting, connecting or subscribing are logged as Fatal and not
            // rethrown, so a throw from Connect leaves the handlers below unattached.
            try
            {
                MFExchange = MFExchange.GetMFExchange();
                // In this mode the database-configuration window is opened in the online state and
                // the exchange is connected, then the method returns. None of the event handlers
                // below are attached, and DownloadMFMaster is never called from here.
                if (Constants.AppID == AppIDs.TTIgniteNext)
                {

                    ConfigureDBWindow.GetConfigureDBWindow(TradeStatus.OnLine);
                    MFExchange.Connect(ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
                    return;
                }
                // Connect takes the same arguments here as in the TTIgniteNext branch.
                MFExchange.Connect(ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
                // Handlers are attached with +=, which does not check for an existing
                // subscription, so running MFEXLog a second time would make each handler fire
                // twice per event.
                MFExchange.OnGraphProgress += new TraderLibrary.FeedExchange.OnGraphProgressHandler(this.OnGraphProgressData);
                MFExchange.OnIndicesComplete += new TraderLibrary.FeedExchange.OnIndicesCompleteHandler(this.OnMFIndicesCompleteUpdate);
                MFExchange.OnLogger += new TraderLibrary.FeedExchange.OnLoggerHandler(this.OnLoggerUpdate);
                MFExchange.OnMarketDepth += new TraderLibrary.FeedExchange.OnMarketDepthHandler(this.OnMFMarketDepthUpdate);
                MFExchange.OnMFMarketWatch += new TraderLibrary.FeedExchange.OnMFMarketWatchHandler(this.OnMFMarketWatchUpdate);
                MFExchange.OnMasterCompleted += new TraderLibrary.FeedExchange.OnMasterCompletedHandler(this.OnMasterCompletedUpdate);
                MFExchange.OnMasterCompletedFromFile += new TraderLibrary.FeedExchange.OnMasterCompletedFromFileHandler(this.OnMasterCompletedFromFile);
                MFExchange.OnMasterProgress += new TraderLibrary.FeedExchange.OnMasterProgressHandler(this.OnMFMasterProgressUpdate);
                MFExchange.OnScripMasterVersionUpdate += new TraderLibrary.FeedExchange.OnScripMasterVersionUpdateHandler(this.OnMFSMasterVersionUpdate);
                MFExchange.OnLMasterProgress += new TraderLibrary.FeedExchange.OnLMasterProgressHandler(this.OnMFLMasterProgressUpdate);
                MFExchange.OnLMasterCompleted += new TraderLibrary.FeedExchange.OnLMasterCompletedHandler(this.OnMFLMasterCompletedUpdate);
                MFExchange.OnAddInMasterWindow += new TraderLibrary.FeedExchange.OnAddInMasterWindowHandler(this.OnMasterWindow);
                MFExchange.OnGraphIntradayRequest += new TraderLibrary.FeedExchange.OnGraphIntradayRequestHandler(this.OnGraphIntradayRequestHandler);
                MFExchange.OnDOCFCompleted += new TraderLibrary.FeedExchange.OnDOCFCompletedHandler(this.NCExchange_OnDOCFCompleted);
                MFExchange.OnAllDFTServerResponseCompleted += new TraderLibrary.FeedExchange.OnAllDFTServerResponseCompletedHandler(this.OnAllDFTServerResponseCompleted);

                // The download starts only after every handler is attached, so the progress and
                // completion events it raises find their subscribers already in place.
                MFExchange.DownloadMFMaster();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain022 + ex);
            }
        }

        private void OnAllDFTServerResponseCompleted(object sender, object AllServerResponse, string completedmessage)
        {
            // Only sender is used. It is cast to a DFTMFMasterResponse array, which throws
            // InvalidCastException for any other type; with no try block here, that exception
            // reaches the code that raised the event. AllServerResponse and completedmessage are
            // ignored.
            TradeTigerClient.Reference.UpdateMFMasterResponse((DFTMFMasterResponse[])sender);
        }

        private void OnGraphIntradayRequestHandler(object sender, string InstrumentIdntifier)
        {
            try
            {
                // A market-watch item is built for the MF exchange around the requested identifier
                // and passed to GRreqInfoLogic tagged with the market-watch module.
                MarketWatchItem temp = MarketWatchItem.GetMarketWatchItem();
                temp.AddOrderTypes(Constants.DefaultOrderTypeForMW);
                temp.Exchange = "MF";
                temp.InstrumentIdentifier = InstrumentIdntifier;
                // The direct cast lets null through but throws InvalidCastException if the lookup
                // returns a non-MFMaster object, and the catch below logs that. When no master is
                // found, EndUserSymbol keeps whatever GetMarketWatchItem gave it.
                var master = (MFMaster)MFExchange.CorrespondenceScripMaster("MF", InstrumentIdntifier);
                if (master != null)
                {
                    temp.EndUserSymbol = master.SchemeName;
                }
                GRreqInfoLogic(temp, true, Constants.TTModules.MW);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(" :: In OnGraphIntradayRequestHandler method :: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Fires when Scrip Master is completely downloaded from File
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ExchangeCode"></param>
        /// <param name="RecordCount"></param>
        /// <param name="state"></param>
        private void OnMasterCompletedFromFile(object sender, char ExchangeCode, int RecordCount, string state)
        {
            // This repeats the publishing at the end of OnMasterCompletedUpdate, but without its
            // try block, message-board text or TTIgniteNext check, and the event arguments are
            // unused. Each window is updated only if it currently exists.
            if (TradeTigerClient.Reference.MFAddScripWindow != null)
            {
                TradeTigerClient.Reference.MFAddScripWindow.SetMasterScrip(MFExchange.DicScripMaster);
            }
            if (TradeTigerClient.Reference.oNormalOrderWindow != null)
            {
                TradeTigerClient.Reference.oNormalOrderWindow.SetMasterScrip(MFExchange.DicScripMaster);
            }
            // The forward and reverse maps are stored in MarketData only after the open windows
            // have been given the forward map.
            MarketData.MFScripmaster = MFExchange.DicScripMaster;
            MarketData.ReverseMFScripMaster = MFExchange.ReverseScripMaster;
        }

        private void OnMasterWindow(object sender, MasterDateItem masterDateItem, bool isAdd)
        {
            try
            {
                // Add or remove details, chosen by isAdd, go to the master downloader window. If
                // that window is absent, the resulting exception is caught and logged as Fatal.
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateMasterDetails(masterDateItem, isAdd);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(" :: In OnMasterWindow method :: " + ex);
            }
        }

        private void OnMFMasterProgressUpdate(object sender, string state)
        {
            try
            {
                // Progress text is shown under the "MF" label in the downloader window's log.
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateMasterLog("MF", state);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain049 + ex);
            }
        }

        /// <summary>
        /// Fires on ScripMaster downloading finish
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>
        private void OnMFLMasterCompletedUpdate(object sender, string state)
        {
            try
            {
                // The folder part is the Reference folder plus the asset subpath, and CatalogFile
                // joins the reference file name onto it.
                var path = IOPath.CatalogFile(IOPath.GetFolderPath(FoldersPath.Reference) + AssetPath.Reference, AssetPath.SkyrixReferenceFile);
                // The record count is logged only when LoadSchemeReference reports success. A
                // false result is silent, and exceptions are logged at Error level rather than
                // Fatal.
                if (MFExchange.LoadSchemeReference(path))
                {
                    Logger.Logger.Instance.Debug(Strings.MFDownloader + MFExchange.SchemeReferences.Count);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Fires on ScripMaster downloading finish
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ExchangeCode"></param>
        /// <param name="RecordCount"></param>
        /// <param name="state"></param>
        private void OnMasterCompletedUpdate(object sender, char ExchangeCode, int RecordCount, string state)
        {
            try
            {
                // Any code other than 'F' is replaced by ScripMasterSourceFlagForMessageBoard
                // before the message is built. For example, an event carrying 'M' is shown with
                // that flag, while 'F' is shown as 'F'.
                if (ExchangeCode != 'F')
                {
                    ExchangeCode = Constants.ScripMasterSourceFlagForMessageBoard;
                }

                // This return comes after the code is normalised but before any message, log
                // entry, window update or MarketData assignment, so in this mode the completed
                // master is not published by this handler.
                if (Constants.AppID == AppIDs.TTIgniteNext)
                    return;


                // The text ends with " in " and nothing is appended after it; the same string goes
                // to the message board and to the Debug log.
                GlobalMethods.InsertMessage(Strings.DownloadMasterMessageBoard + ExchangeCode + Strings.Records + RecordCount + " in ");
                Logger.Logger.Instance.Debug(Strings.DownloadMasterMessageBoard + ExchangeCode + Strings.Records + RecordCount + " in ");
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateMasterLog("MF", Strings.SpanCalCompletedMessageBoardTitle);
                if (TradeTigerClient.Reference.MFAddScripWindow != null)
                {
                    TradeTigerClient.Reference.MFAddScripWindow.SetMasterScrip(MFExchange.DicScripMaster);
                }
                if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                {
                    TradeTigerClient.Reference.oNormalOrderWindow.SetMasterScrip(MFExchange.DicScripMaster);
                }
                MarketData.MFScripmaster = MFExchange.DicScripMaster;
                MarketData.ReverseMFScripMaster = MFExchange.ReverseScripMaster;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain050 + ex);
            }
        }

        /// <summary>
        /// Fires when PriceWidget(MFMarketWatch) update
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="MFTickData"></param>
        private void OnMFMarketWatchUpdate(object sender, MFTick MFTickData)
        {
            try
            {
                // The instrument identifier is recomputed from the tick for each lookup. Ticks for
                // instruments that no market watch lists skip straight to the order-window step.
                if (MFExchange.ScripInMarketWatch.ContainsKey(MFExchange.InstrumentIdentifier(MFTickData)))
                {
                    if (MFExchange.ScripInMarketWatch.ContainsKey(MFExchange.InstrumentIdentifier(MFTickData)))
                    {
                        // The list holds market-watch keys, and keys absent from
                        // DicMFMarketWatchCollection are skipped. Each watch's update has its own
                        // try, so one failing watch does not stop the rest from receiving the
                        // tick.
                        List<string> localList = MFExchange.ScripInMarketWatch[MFExchange.InstrumentIdentifier(MFTickData)];
                        for (int localCounter = 0; localCounter < localList.Count; localCounter++)
                        {
                            try
                            {
                                if (DicMFMarketWatchCollection.ContainsKey(localList[localCounter]))
                                {
                                    DicMFMarketWatchCollection[localList[localCounter]].UpdateScrips(MFTickData);
                                }
                            }
                            catch (Exception exception)
                            {
                                Logger.Logger.Instance.Fatal(Strings.OnFeedFOUpdate + exception);
                            }
                        }
                    }
                }

                // Order-window and order-report price updates are skipped while IsOrderFromMW is
                // set, but the market-watch updates above run regardless.
                if (!Constants.IsOrderFromMW)
                {
                    // Dereferences TradeTigerClient.Reference without a null check. An exception here
                    // lands in the outer catch and is only logged.
                    if (TradeTigerClient.Reference.oNormalOrderWindow != null)
                    {
                        TradeTigerClient.Reference.oNormalOrderWindow.UpdateTicker(MFTickData);
                    }

                    if (TradeTigerClient.Reference.oMFOrderReportControl != null)
                    {
                        TradeTigerClient.Reference.oMFOrderReportControl.UpdatePrice(MFTickData);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain047 + ex);
            }
        }

        /// <summary>
        /// Mutual-fund depth handler. It refreshes any open depth window for the instrument, then
        /// every chart whose scrip (GraphKey.ScripCode) equals the token and whose Exchange matches.
        /// </summary>
        private void OnMFMarketDepthUpdate(object sender, MarketDepthVO pMDepthVO)
        {
            // MDepthVO and pMDepthVO hold the same value. The closure passes MDepthVO to the
            // window and uses pMDepthVO for the lookup.
            MarketDepthVO MDepthVO = pMDepthVO;
            try
            {
                string instrumentIdntifier = pMDepthVO.Exchange + pMDepthVO.Token;
                // Window lookup and update must run on the UI thread. The closure captures
                // instrumentIdntifier, built as Exchange + Token, for example "MF" + "12345" gives
                // "MF12345"; the window is found by its depth's exchange and token.
                ThreadStart ThrUpdateMarketDeptinUI = () =>
                    {
                        try
                        {
                            // The window is looked up twice, once for the null test and once for
                            // the update. When this runs through BeginInvoke, these catches are
                            // the only ones that see its exceptions.
                            if (GetMarketDepthWindow(pMDepthVO.Exchange, pMDepthVO.Token, instrumentIdntifier) != null)
                            {
                                GetMarketDepthWindow(pMDepthVO.Exchange, pMDepthVO.Token, instrumentIdntifier).UpdateMarketDepthinUI(MDepthVO);
                            }
                        }
                        catch (StackOverflowException ex)
                        {
                            Logger.Logger.Instance.Fatal(Strings.PelralixMain055 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
                        }
                    };
                // On the UI thread the window update runs inline, before the chart loop. From any
                // other thread it is queued asynchronously, so charts may be updated before the
                // depth window.
                if (MainWindow.Reference.Dispatcher.CheckAccess())
                {
                    ThrUpdateMarketDeptinUI();
                }
                else
                {
                    DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketDeptinUI);
                }
                // The chart loop runs on the calling thread, not through the dispatcher. Its own
                // catch logs a chart failure separately without affecting the queued window
                // update.
                try
                {
                    foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        // A chart is updated only when its scrip code equals the token and its
                        // exchange also matches, so the same token under another exchange is
                        // ignored.
                        if (item.Value.GraphKey.ScripCode == pMDepthVO.Token)
                        {
                            if (item.Value.Exchange == pMDepthVO.Exchange)
                            {
                                item.Value.UpdateGraphTicks(pMDepthVO);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Fatal(" :: In OnMFMarketDepthUpdate method :: " + ex);
                }
            }
            catch (Exception ex)
            {
                // This catch covers only the synchronous part: building the identifier, running or
                // queueing the window update, and the chart loop's own failures that escape it.
                Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
            }
        }



        /// <summary>
        /// MFEXLog subscribes this handler, but its body is empty, so master-version events are
        /// received and dropped.
        /// </summary>
        private void OnMFSMasterVersionUpdate(object sender, ExCode ExchangeCode, long RecordCount)
        {

        }

        /// <summary>
        /// Fires when scrip master download is progressing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>


        private void OnMFLMasterProgressUpdate(object sender, string state)
        {

        }





        private void OnLoggerUpdate(object sender, string InstrumentID)
        {
            // Text from the feed library's logger event is written at Debug level, with the
            // InstrumentID argument logged as is.
            Logger.Logger.Instance.Debug(InstrumentID);
        }
        /// <summary>
        /// MFEXLog attaches this to OnIndicesComplete, but the body is empty, so index-complete
        /// events have no effect here.
        /// </summary>
        private void OnMFIndicesCompleteUpdate(object sender, MarketIndex MarketIndices)
        {

        }

        /// <summary>
        /// MFEXLog attaches this to OnGraphProgress with an empty body, so the symbol, data type
        /// and LTP it receives are not used.
        /// </summary>
        private void OnGraphProgressData(object sender, string Symbol, GraphDataType Datatype, string LTP)
        {

        }
        #region OrderBook

        #endregion
    }
}
