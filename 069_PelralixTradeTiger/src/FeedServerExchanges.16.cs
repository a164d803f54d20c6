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
        /// Each feed handler wraps its UI work in a delegate. It runs inline when already on the
        /// main window's dispatcher and is otherwise queued with BeginInvoke, so the feed thread
        /// never waits on the UI.
        /// </summary>
        private void OnMarketSummaryUpdate(object sender, MarketSummaryType pMarketSummaryType, List<MarketSummaryData> pMarketSummaryDatas)
        {
            ThreadStart ThrUpdateMarketSummaryinUI = () =>
            {
                try
                {
                    if (TradeEngineIgnite1.LevelOneTTMainWindow != null)
                    {
                        TradeEngineIgnite1.LevelOneTTMainWindow.UpdateMarketSummaryinUI(pMarketSummaryType, pMarketSummaryDatas);
                    }
                }
                catch (StackOverflowException so)
                {
                    Logger.Logger.Instance.Fatal(Strings.PelralixMain055 + so.Message + " :: In OnMarketSummaryUpdate method " + so.StackTrace);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
                }
            };
            try
            {
                if (MainWindow.Reference.Dispatcher.CheckAccess())
                {
                    ThrUpdateMarketSummaryinUI();
                }
                else
                {
                    DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketSummaryinUI);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
            }
        }
        private void OnIndicesCompleteUpdate(object sender, MarketIndex mktidx)
        {
            ThreadStart ThrUpdateMarketSummaryinUI = () =>
            {
            };

            // The queued delegate is empty, so this call only posts a no-op when off the UI
            // thread.
            if (!MainWindow.Reference.Dispatcher.CheckAccess())
            {
                DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketSummaryinUI);
            }
        }

        private void OnLTPUpdate(object sender, IVTickData ticky)
        {
            ThreadStart francky = () =>
            {
                try
                {
                    // Charts match on both Symbol and Exchange, since the same symbol can trade on
                    // more than one exchange.
                    foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (item.Value.Symbol == ticky.Symbol)
                        {
                            if (item.Value.Exchange == ticky.Exchange)
                            {
                                // float.Parse uses the current culture and throws on an empty or
                                // non-numeric price. The catch logs it and drops the tick for all
                                // charts.
                                item.Value.UpdateGraphTicks(new KeyValuePair<string, float>(ticky.InstrumentIdentifier, float.Parse(ticky.LastTradedPrice)));
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Fatal(" :: In OnLTPUpdate method :: " + ex);
                }
            };
            if (MainWindow.Reference.Dispatcher.CheckAccess())
            {
                francky();
            }
            else
            {
                object feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, francky);
            }
        }

        private void OnMinMaxUpdate(object sender, MarketIndex minMaxData)
        {

            ThreadStart ThrUpdateMinMax = () =>
            {
            };
            if (!MainWindow.Reference.Dispatcher.CheckAccess())
            {
                DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMinMax);
            }
            // Unlike the other handlers, UpdateMinMaxInUI runs directly on the calling thread,
            // even when that is not the dispatcher thread.
            if (TradeTigerClient.Reference != null)
            {
                UpdateMinMaxInUI(minMaxData);
            }
        }

        private void OnFeedUpdate(object sender, ExCode excode, string UpdatedREC)
        {
            ThreadStart ThrUpdateMarketWatchinUI = () =>
            {
                try
                {
                    if (App.MFTControl != null)
                    {
                        MainWindow.GetMainwindow().UpdateScripInFlex(excode, UpdatedREC);
                    }
                }
                catch (StackOverflowException so)
                {
                    Logger.Logger.Instance.Fatal(Strings.PelralixMain055 + so.Message + " :: In OnMarketSummaryUpdate method " + so.StackTrace);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
                }
            };

            // The TTIgniteNext build never updates the flex market watch from feed updates.
            if (Constants.AppID == AppIDs.TTIgniteNext)
                return;

            if (MainWindow.Reference.Dispatcher.CheckAccess())
            {
                ThrUpdateMarketWatchinUI();
            }
            else
            {
                DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketWatchinUI);
            }
        }

        private void OnMarketDepthUpdate(object sender, MarketDepthVO MDepthVO)
        {
            MarketDepthVO MDVO = MDepthVO;
            try
            {
                // The key is Exchange concatenated with Token, the same form used for the MF depth
                // windows.
                string Instrumentidentifier = MDVO.Exchange + MDVO.Token;
                ThreadStart ThrUpdateMarketDeptinUI = () =>
                {
                    try
                    {
                        bool isMarketDepthOpen = TradeHelpers.getTradeHelper().Dict_MarketDepthWindow.ContainsKey(Instrumentidentifier);
                    }
                    catch (StackOverflowException so)
                    {
                        Logger.Logger.Instance.Fatal(Strings.PelralixMain055 + so.Message + " :: In OnMarketSummaryUpdate method " + so.StackTrace);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
                    }
                };
                if (MainWindow.Reference.Dispatcher.CheckAccess())
                {
                    ThrUpdateMarketDeptinUI();
                }
                else
                {
                    DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketDeptinUI);
                }
                try
                {
                    foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (item.Value.Symbol == MDVO.Token)
                        {
                            if (item.Value.Exchange == MDVO.Exchange)
                            {
                                item.Value.UpdateGraphTicks(MDVO);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error(ex);
                }
                // Both summary panels are updated unconditionally. A null panel throws into the
                // outer catch, which only logs it.
                GlobalMemory.MarketSummary1.UpdateMarketInUI(MDVO);
                GlobalMemory.MarketSummary2.UpdateMarketInUI(MDVO);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
            }
        }

        private void OnFacilityUpdate(object sender, string Sym)
        {
            Logger.Logger.Instance.Debug(Sym);
        }
        #endregion
        /// <summary>
        /// Connects the MF exchange and wires its events before starting the master download.
        /// Handlers must be attached before DownloadMFMaster so that progress and completion events
        /// are not missed.
        /// </summary>
        private void MFEXLog()
        {
            try
            {
                MFExchange = MFExchange.GetMFExchange();
                // TTIgniteNext connects but attaches no handlers and starts no master download
                // here.
                if (Constants.AppID == AppIDs.TTIgniteNext)
                {

                    ConfigureDBWindow.GetConfigureDBWindow(TradeStatus.OnLine);
                    MFExchange.Connect(ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
                    return;
                }
                MFExchange.Connect(ExCode.MF, "MF", "MF", 1, 1, 1, 1, 1);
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
                MFExchange.OnDOCFCompleted += new TraderLibrary.FeedExchange.OnDOCFCompletedHandler(this.OnDOCFCompleted);
                MFExchange.AllDFTServerResponseCompleted += new OnAllDFTServerResponseCompletedHandler(this.OnAllDFTServerResponseCompleted);

                MFExchange.DownloadMFMaster();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain022 + ex);
            }
        }
        private void OnAllDFTServerResponseCompleted(object sender, object AllServerResponse, string completedmessage)
        {
            // The response array arrives as the sender argument, not as AllServerResponse. A
            // sender of any other type throws InvalidCastException, which is not caught here.
            TradeTigerClient.Reference.UpdateMFMasterResponse((DFTMFMasterResponse[])sender);
        }
        private void OnGraphIntradayRequestHandler(object sender, string InstrumentIdntifier)
        {
            try
            {
                MarketWatchItem temp = MarketWatchItem.GetMarketWatchItem();
                temp.AddOrderTypes(Constants.DefaultOrderTypeForMW);
                temp.Exchange = "MF";
                temp.InstrumentIdentifier = InstrumentIdntifier;
                // The scheme name is filled in only when the master lookup finds the instrument.
                // Otherwise EndUserSymbol is left unset for the intraday graph request.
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
            // Open scrip pickers are refreshed first, then the shared MarketData references are
            // replaced with the exchange's dictionaries.
            if (TradeTigerClient.Reference.MFAddScripWindow != null)
            {
                TradeTigerClient.Reference.MFAddScripWindow.SetMasterScrip(MFExchange.DicScripMaster);
            }
            if (TradeTigerClient.Reference.oNormalOrderWindow != null)
            {
                TradeTigerClient.Reference.oNormalOrderWindow.SetMasterScrip(MFExchange.DicScripMaster);
            }
            // MarketData holds the MFExchange dictionary references directly rather than copies.
            // Later changes made through MFExchange are visible here.
            MarketData.MFScripmaster = MFExchange.DicScripMaster;
            MarketData.ReverseMFScripMaster = MFExchange.ReverseScripMaster;
        }

        private void OnMasterWindow(object sender, MasterDateItem masterDateItem, bool isAdd)
        {
            try
            {
                TradeTigerClient.Reference.MasterDownloaderWindow.AddInMasterWindow(masterDateItem, isAdd);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(" :: In OnMasterWindow method :: " + ex);
            }
        }

        private void OnMFSMasterVersionUpdate(object sender, ExCode ExchangeCode, long RecordCount)
        {

        }

        /// <summary>
        /// Fires when scrip master download is progressing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="state"></param>

        private void OnMFMasterProgressUpdate(object sender, string state)
        {
            try
            {
                TradeTigerClient.Reference.MasterDownloaderWindow.UpdateMasterLog("MF", state);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.PelralixMain049 + ex);
            }
        }

        private void OnMFLMasterProgressUpdate(object sender, string state)
        {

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
                var path = IOPath.CatalogFile(IOPath.GetFolderPath(FoldersPath.Reference) + AssetPath.Reference, AssetPath.SkyrixReferenceFile);
                // The reference count is logged only when loading succeeds. A failed load is
                // silent apart from exceptions.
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
                // Any code other than 'F' is replaced by the message-board source flag before it
                // is shown.
                if (ExchangeCode != 'F')
                {
                    ExchangeCode = Constants.ScripMasterSourceFlagForMessageBoard;
                }

                // TTIgniteNext skips the message board, log, and scrip-window refresh. The
                // MarketData masters are then never assigned by this handler.
                if (Constants.AppID == AppIDs.TTIgniteNext)
                    return;


                // The message ends in " in " with nothing appended after it.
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
                // A tick can fan out to several price widgets. ScripInMarketWatch maps one
                // instrument identifier to the list of widget keys showing it.
                if (MFExchange.ScripInMarketWatch.Contains(MFExchange.InstrumentIdentifier(MFTickData)))
                {
                    if (MFExchange.ScripInMarketWatch.Contains(MFExchange.InstrumentIdentifier(MFTickData)))
                    {
                        List<string> localList = MFExchange.ScripInMarketWatch.Lookup(MFExchange.InstrumentIdentifier(MFTickData));
                        for (int localCounter = 0; localCounter < localList.Count; localCounter++)
                        {
                            try
                            {
                                // Widget keys from the lookup may no longer be in the collection,
                                // so each key is checked. A failure in one widget is logged
                                // without stopping the others.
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

                // With IsOrderFromMW set, the order window and order report are not fed from this
                // tick.
                if (!Constants.IsOrderFromMW)
                {
                    // Dereferences LevelOneTTMainWindow without a null check. An exception here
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
        /// every chart whose Symbol equals the token and whose Exchange matches.
        /// </summary>
        private void OnMFMarketDepthUpdate(object sender, MarketDepthVO pMDepthVO)
        {
            MarketDepthVO MDepthVO = pMDepthVO;
            try
            {
                string instrumentIdntifier = pMDepthVO.Exchange + pMDepthVO.Token;
                // Window lookup and update must run on the UI thread. The closure captures
                // instrumentIdntifier, built as Exchange + Token, for example "MF" + "12345" gives
                // "MF12345", which must match the key used in Dict_MarketDepthWindow.
                ThreadStart ThrUpdateMarketDeptinUI = () =>
                    {
                        try
                        {
                            if (TradeHelpers.getTradeHelper().Dict_MarketDepthWindow.ContainsKey(instrumentIdntifier))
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
                if (MainWindow.Reference.Dispatcher.CheckAccess())
                {
                    ThrUpdateMarketDeptinUI();
                }
                else
                {
                    DispatcherOperation feedback = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, ThrUpdateMarketDeptinUI);
                }
                // Chart ticks are pushed on the calling thread straight after the UI work is
                // queued, so they can reach charts before the depth window updates.
                try
                {
                    foreach (var item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (item.Value.Symbol == pMDepthVO.Token)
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
                Logger.Logger.Instance.Fatal(Strings.PelralixMain019 + ex.Message + " :: In OnMarketSummaryUpdate method " + ex.StackTrace);
            }
        }

        private void OnLoggerUpdate(object sender, string InstrumentID)
        {
            Logger.Logger.Instance.Debug(InstrumentID);
        }
        private void OnMFIndicesCompleteUpdate(object sender, MarketIndex MarketIndices)
        {

        }

        private void OnGraphProgressData(object sender, string Symbol, GraphDataType Datatype, string LTP)
        {

        }
        #region OrderBook
        /// <summary>
        /// Requests the order books at most once per IsDynaReq cycle. It does nothing until trade
        /// initialization has completed, and does nothing for non-client logins.
        /// </summary>
        private void OnFOOrderBookUpdate()
        {
            try
            {
                if (TradeHelpers.getTradeHelper().TradeInitializationCompleted())
                {
                    if (Constants.LoginUserType == UserType.Client)
                    {
                        // Client logins only: true when either the NC or BC trade session is
                        // logged out or still connecting. Several terms repeat, so the test is
                        // just those four states.
                        if (TradeHelpers.getTradeHelper().NcTradeStatus == TradeStatus.LogOut || TradeHelpers.getTradeHelper().BcTradeStatus == TradeStatus.LogOut || TradeHelpers.getTradeHelper().NcTradeStatus == TradeStatus.Connecting || TradeHelpers.getTradeHelper().BcTradeStatus == TradeStatus.Connecting || TradeHelpers.getTradeHelper().NcTradeStatus == TradeStatus.Connecting || TradeHelpers.getTradeHelper().BcTradeStatus == TradeStatus.LogOut || TradeHelpers.getTradeHelper().NcTradeStatus == TradeStatus.LogOut || TradeHelpers.getTradeHelper().BcTradeStatus == TradeStatus.Connecting)
                        {
                            // With a session not yet online, the order book is still requested
                            // once each side is either online or has finished its scrip master
                            // download. IsDynaReq stops a second request after one has gone out.
                            if ((TradeHelpers.getTradeHelper().NcTradeStatus == TradeStatus.OnLine || this.NCExchange.MasterDownloadStatus == ScripMasterStatus.Completed) && (TradeHelpers.getTradeHelper().BcTradeStatus == TradeStatus.OnLine || this.BCExchange.MasterDownloadStatus == ScripMasterStatus.Completed) && !Constants.IsDynaReq)
                            {
                                // With the new report flow, F&O and cash books are requested
                                // separately, and the cash book is skipped when IsNewFOReport is
                                // set. The legacy path makes a single FOOrderBook call instead.
                                if (Constants.IsNewReport)
                                {
                                    TradeHelpers.getTradeHelper().NewFOOrderBook(Constants.NewFOOrderBook);
                                    if (!Constants.IsNewFOReport)
                                    {
                                        TradeHelpers.getTradeHelper().NewCashOrderBook(Constants.CashOrderBook);
                                    }
                                    ReportBusinessLayer.GetNotificationOrderDate(TradeTigerClient.Reference);
                                }
                                else
                                {
                                    TradeHelpers.getTradeHelper().FOOrderBook(Constants.CashOrderBook);
                                }
                                // Set only after a request is issued. If the side conditions fail,
                                // the flag stays false and a later call retries.
                                Constants.IsDynaReq = true;
                            }
                        }
                        else if (!Constants.IsDynaReq)
                        {
                            if (Constants.IsNewReport)
                            {
                                TradeHelpers.getTradeHelper().NewFOOrderBook(Constants.NewFOOrderBook);
                                if (!Constants.IsNewFOReport)
                                {
                                    TradeHelpers.getTradeHelper().NewCashOrderBook(Constants.CashOrderBook);
                                }
                                ReportBusinessLayer.GetNotificationOrderDate(TradeTigerClient.Reference);
                            }
                            else
                            {
                                TradeHelpers.getTradeHelper().FOOrderBook(Constants.CashOrderBook);
                            }
                            Constants.IsDynaReq = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Fatal(Strings.MFAddScripMethodException + ex.Message + ex.StackTrace);
            }
        }

        private void UpdateMinMaxInUI(MarketIndex objMarketIndex)
        {
            TradeTigerClient.Reference.UpdateMinMax(objMarketIndex);
        }
        #endregion
    }
}
