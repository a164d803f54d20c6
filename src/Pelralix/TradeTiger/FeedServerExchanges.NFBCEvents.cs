namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.AdvancedMarketSummary;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Downloader;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.MarketDepth;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.PriceAlert;
    using Pelralix.TradeTiger.StockBoard;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Windows;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.AdminReport;
    using Pelralix.TradeTiger.MFOrderReport;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.SpanCalculator;
    using Pelralix.TradeTiger.OrderReport;
    using static Pelralix.TradeTiger.Global.Constants;

    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Open interest updates for price charts. Off the UI thread, the call is queued to the UI
        /// dispatcher and re-enters this method there, so the graph update always runs on the UI
        /// thread.
        /// </summary>
        private void FeedServerExchanges_OIUpdate(object sender, OIUpdateData oIUpdateData)
        {
             
            if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
            {
                // BeginInvoke returns at once, so the feed thread never waits for the UI. Items
                // queued at the same Normal priority run in the order they were posted.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    FeedServerExchanges_OIUpdate(sender, oIUpdateData);
                });
            }
            else
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {

                        // A null update is skipped here for every chart, so a null event changes
                        // nothing.
                        if (oIUpdateData != null)
                        {
                            // Both token and exchange must match, because the same token can occur
                            // on more than one exchange. Every matching chart gets the update, not
                            // just the first.
                            if (item.Value.DepositoryMessage.Token == oIUpdateData.Token)
                            {
                                if (item.Value.DepositoryMessage.Exchange == oIUpdateData.Exchange)
                                {
                                    item.Value.SetOIUpdate(oIUpdateData);
                                }
                            }
                        }

                    }

                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error("Error in OI update: " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Implied volatility ticks for price charts, marshalled to the UI thread in the same way
        /// as the open interest updates.
        /// </summary>
        private void FeedServerExchanges_OnIVTick(object sender, IVTickData tick)
        {

            if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    FeedServerExchanges_OnIVTick(sender, tick);
                });
            }
            else
            {
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (item.Value.DepositoryMessage.Token == IVTickData.GetToken(tick))
                        {
                            if (item.Value.DepositoryMessage.Exchange == IVTickData.GetExchange(tick))
                            {
                                // The chart receives the value from GetTickIn as the key and the
                                // last traded price as a float. Converting to float can lose
                                // precision on large or finely graded prices.
                                item.Value.SetIV(new KeyValuePair<string, float>(IVTickData.GetTickIn(tick), Convert.ToSingle(IVTickData.GetLastTrdPrice(tick))));
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error("Error in IV tick: " + ex.Message);
                }
            }

        }

        /// <summary>
        /// Quote-service market feed rows for the market summary control. The inner handlers log
        /// errors from the control. The outer handler logs errors raised while checking or posting
        /// to the dispatcher.
        /// </summary>
        private void FeedServerExchanges_QS_MarketFeedEvent(object sender, string scripCode, string exch, List<object[]> dataSet)
        {
            try
            {
                // When Application.Current is null, accessing its dispatcher throws, and the outer
                // catch logs that error.
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        FeedServerExchanges_QS_MarketFeedEvent(sender, scripCode, exch, dataSet);
                    });
                }
                else
                {
                    try
                    {
                        if (WindowManager.GetInstance().UcMarketSummary != null)
                        {
                            // Nothing happens when the market summary window is not open. The rows
                            // are then dropped, not buffered.
                            WindowManager.GetInstance().UcMarketSummary.QS_MarketFeedEvent(scripCode, exch, dataSet);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        Logger.Logger.Instance.Error("Stack overflow in market feed: " + ex.StackTrace + " : " + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Error("Error in market feed: " + ex.StackTrace + " : " + ex.Message);
                    }
                }

            }
            catch(Exception ex)
            {
                Logger.Logger.Instance.Error("Error while dispatching market feed: " + ex.StackTrace + " : " + ex.Message);
            }

        }

        /// <summary>
        /// Same marshalling and logging pattern as the quote-service feed, carrying exchange,
        /// segment and summary rows.
        /// </summary>
        private void FeedServerExchanges_MarketSummaryFeedEvnet(object sender, string exchange, string segment, List<MarketSummaryData> marketList)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        FeedServerExchanges_MarketSummaryFeedEvnet(sender, exchange, segment, marketList);
                    });
                }
                else
                {
                    try
                    {
                        if (WindowManager.GetInstance().UcMarketSummary != null)
                        {
                            WindowManager.GetInstance().UcMarketSummary.QS_MarketSummaryFeedEvent(exchange, segment, marketList);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        Logger.Logger.Instance.Error("Stack overflow in market summary feed: " + ex.StackTrace + " : " + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Error("Error in market summary feed: " + ex.StackTrace + " : " + ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Error while dispatching market summary feed: " + ex.StackTrace + " : " + ex.Message);
            }

        }

        /// <summary>
        /// Runs when the derivatives index event arrives. It loads the overwritten scrip master,
        /// pushes it to the dependent modules, then reports download completion.
        /// This copy is not compiled; the compiled nfExchange_IndexEvent hands the scrip master to MarketData and
        /// the add scrip pane.
        /// </summary>
        private void nfExchange_IndexEvent(object sender, char status, int indexCode, string messageText)
        {
            try
            {
                var disc = this.NFExchange.DicScripMaster;
                var token = this.NFExchange.ExchangeCode;
                // The overwritten scrip master paths are applied before anything else reads
                // DicScripMaster or ReverseScripMaster, so the later steps see the merged master.
                var isSucceeded = Mapper.AssignOverwrittenScripMasterPaths(disc, token.ToString(), FoldersPath.Reference.SettingsFolderPath, this.NFExchange.ReverseScripMaster);
                if (ApplicationInfoManager.GetInstance().EnableResearch)
                {
                    on_NSEIndexEvent();
                }
                AssignToStockBoardFO();
                AssignPriceAlertManager();
                ///Assigning scrip master and other data to MarkerData class
                AssignPortfolio();
                // MasterDownload runs before the worker thread starts.
                MasterDownload();

                // The window Assign calls run on a background thread so that large scrip masters
                // do not hold up this handler. Because IsBackground is set, the thread does not
                // keep the process alive at shutdown.
                Thread masterThread = new Thread(new ThreadStart(AssignMasterDataInThread));
                masterThread.Name = "NFMasterDataThread";
                masterThread.IsBackground = true;
                masterThread.Start();

                // These MarketData assignments can run while the worker thread is still going.
                // That thread reads NFExchange directly, so it does not wait for them.
                // (The NF scrip master's own two are set in the compiled nfExchange_IndexEvent.)
                MarketData.FOIndexMaster = NFExchange.DicFOIndexMaster;

            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }

            // This separate try block makes sure the completed status is still reported when any
            // of the assignment steps above throw.
            try
            {
                on_DownloadStatus(Exchange.NSE, MasterDownloadStatus.GetCompletedStatus(), NFExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Worker-thread body. It hands the derivatives scrip master to whichever of the market
        /// watch, add-scrip and bulk order windows exist, then signals that the master download is
        /// complete.
        /// </summary>
        private void AssignMasterDataInThread()
        {
            try
            {
                if (WindowManager.GetInstance().MarketWatchWindow != null)
                {
                    WindowManager.GetInstance().MarketWatchWindow.Assign(Mapper.GetOriginalCode(NFExchange), NFExchange.ReverseScripMaster);
                }


                // (The add scrip pane's hand-over is in the compiled nfExchange_IndexEvent.)

                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    TradeTigerClient.Reference.BulkOrderControl.Assign("NSE", NFExchange.ReverseScripMaster);
                }
                // MasterDownloadCompleted runs only if every Assign call above succeeded. An
                // exception skips it and is only logged.
                MasterDownloadCompleted();
            }
            catch (InvalidOperationException ioe)
            {
                Logger.Logger.Instance.Error(ioe);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Tick fan-out. It runs on the thread that raised the event, with no marshalling. All
        /// consumers share one try block, so an exception in one consumer skips every consumer
        /// after it for that tick.
        /// </summary>
        private void FeedServerExchanges_OnTick(object arg1, Tick arg2)
        {
            try
            {
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    TradeTigerClient.Reference.BulkOrderControl.on_Tick(arg2);
                }

                if(Constants.IsNewOrderControl)
                {
                    if (WindowManager.GetInstance().BasketOrderControl != null)
                    {
                        // The basket grid is updated only when the new order control is enabled.
                        GridManager.UpdateBasket(WindowManager.GetInstance().BasketOrderControl, arg2);
                    }
                }

                if (Constants.IsNewFOReport)
                {
                 
                    if (UpdateTradeManager.GetInstance() != null)
                    {
                        // The tick is only queued here and is processed later by the trade
                        // manager.
                        UpdateTradeManager.GetInstance().oFeedQueue.Enqueue(arg2);
                    }
                }

                if (WindowManager.GetInstance().AdvanceMarketSummary != null)
                {
                    WindowManager.GetInstance().AdvanceMarketSummary.on_Data(arg2);
                }

                TickManager.GetInstance().OnTick(arg2);

                if (WindowManager.GetInstance().CryptoControl != null)
                {
                    WindowManager.GetInstance().SetCryptoTickValue(arg2);
                }

                BackOfficeMapper.GetInstance().on_Tick(arg2);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Error in tick: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a market watch item for an NSE scrip and adds it to the stock board. If the scrip
        /// master lookup returns null, Token keeps whatever value the item already had.
        /// </summary>
        private void AssignPortfolio(object sender, string scripName)
        {
            try
            {
                MarketWatchItem marketWatch = MarketWatchItem.GetInstance();
                marketWatch.Exchange = "NSE";
                marketWatch.ExchangeType = Constants.EXCHANGE;
                marketWatch.ScripName = scripName;

                // The cast assumes the NSE master holds DerScripMaster entries. Any other type
                // throws InvalidCastException, which the catch block logs.
                DerScripMaster derScripMaster = (DerScripMaster)Mapper.GetScripMasterData("NSE", scripName);
                if (derScripMaster != null)
                {
                    marketWatch.Token = derScripMaster.Token;
                }
                bool isAlreadyPresent = FillStockBoardData(this, marketWatch, true, Constants.TTModules.MarketWatch);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Error in assigning portfolio: " + ex.StackTrace + ex.Message);
            }
        }

        private void FeedServerExchanges_OnExchangeControlMessage(object sender, ExchMessage exchMessage)
        {
            // Exchange control messages are queued to the message board window's queue, not shown
            // directly.
            ExchangeMessageBoardData.QueAndProcessData(MainWindow.Reference.ExchangeMessageBoardWindow.msgQueue, exchMessage);
        }

        private void nfExchange_StatusEvent(object sender, MasterDateItem masterItem, bool isSegmentStatus)
        {
            TradeTigerClient.Reference.MasterDownloaderWindow.SetMasterFileDate(masterItem, isSegmentStatus);
        }

        private void AssignToStockBoardFO(object sender, string message)
        {
            try
            {
                // The FO watchlist file sits in the Ignite folder under the user's reference
                // folder.
                string WatchlistFilePath = Path.Combine(FoldersPath.Reference.ApplicationDataPath + Constants.IGNITE_FOLDER, Constants.FO_WATCHLIST_);
                // The count is logged only when the overwrite was applied.
                if (NFExchange.ApplyWatchlistOverwrite(WatchlistFilePath))
                {
                    Logger.Logger.Instance.Debug("FO watchlist count: " + NFExchange.DicFOWatchList.Count);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Error in assigning FO watchlist: " + ex.Message);
            }
        }

        /// <summary>
        /// Market advance/decline/static data, marshalled to the UI thread before it is assigned.
        /// </summary>
        private void nfExchange_NSEMarketADS(object sender, MarketADS marketADS)
        {
            if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    nfExchange_NSEMarketADS(sender, marketADS);
                });
            }
            else
            {
                try
                {
                    marketADS = AssignNSEADS(marketADS);
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.Error("Stack overflow: " + ex.StackTrace + " : " + ex.Message);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
                }
            }
        }

        private void nfExchange_SubscriptinosEvent(object sender, string message)
        {
            TradeTigerClient.Reference.MasterDownloaderWindow.SetMasterInfo(Constants.EXCHANGE, message);
        }

        /// <summary>
        /// Runs when the NSE master split download event arrives. Any status other than 'F' is
        /// replaced with the scrip master source flag, so only 'F' reaches the log unchanged.
        /// </summary>
        private void FeedServerExchanges_NseMasterSplitFeedEvent(object sender, char downloadStatus, int id, string messageText)
        {
            try
            {
                if (downloadStatus != 'F')
                {
                    downloadStatus = Constants.ScripMasterSourceFlagForMessageBoard;
                }

                // For TT9 the handler returns before any master assignment, so this event loads
                // nothing for that application.
                if (Constants.AppID == Constants.AppIDs.TT9)
                {
                    return;
                }

                var disc = this.NFExchange.DicScripMaster;
                var token = this.NFExchange.ExchangeCode;
                // Same load sequence as the index event, with added logging, but in a single try
                // block: a failure at any step skips the completion report and the quote-service
                // start.
                var msg = Mapper.AssignOverwrittenScripMasterPaths(disc, token.ToString(), FoldersPath.Reference.SettingsFolderPath, this.NFExchange.ReverseScripMaster);
                DebugLogger.LogDebugMessage("NF scrip master assigned. Status: " +
                    downloadStatus + " Count: " + NFExchange.DicScripMaster.Count() + ".");
                Logger.Logger.Instance.Debug("NF scrip master assigned. Status: " + downloadStatus
                    + " Count: " + NFExchange.DicScripMaster.Count() + ".");
                TradeTigerClient.Reference.MasterDownloaderWindow.SetMasterInfo(Constants.EXCHANGE, "Scrip master download completed");
                if (ApplicationInfoManager.GetInstance().EnableResearch)
                {
                    on_NSEIndexEvent();
                }
                AssignToStockBoardFO();
                AssignPriceAlertManager();
                ///Assigning scrip master and other data to MarkerData class
                AssignPortfolio();
                MasterDownload();
                Thread masterThread = new Thread(new ThreadStart(AssignMasterDataInThread));
                masterThread.Name = "NFMasterDataThread";
                masterThread.IsBackground = true;
                masterThread.Start();
                MarketData.NFScripmaster = NFExchange.DicScripMaster;
                MarketData.ReverseNFScripMaster = NFExchange.ReverseScripMaster;
                MarketData.FOIndexMaster = NFExchange.DicFOIndexMaster;
                // Index event work is queued to the thread pool, so it runs alongside the master
                // data thread.
                bool isAlreadyQueued = ThreadPool.QueueUserWorkItem(new WaitCallback(bgWorker_NSEIndexEventWaitCallback));
                on_DownloadStatus(Exchange.NSE, MasterDownloadStatus.GetCompletedStatus(), NFExchange.ReverseScripMaster);
                // Quote service start is posted at Background priority, so it runs after the
                // pending Normal-priority UI work has been processed.
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, (ThreadStart)delegate
                    {
                        MainWindow.Reference.StartQSOnMainWindow();
                    });
                }
                else
                {
                    MainWindow.Reference.StartQSOnMainWindow();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ex);
            }
        }

        /// <summary>
        /// Market watch events are forwarded with the derivatives exchange constant.
        /// </summary>
        private void nfExchange_MarketWatchEvent(object sender, MarketWatchVO marketWatchVO)
        {
            AssignMarketWatch(marketWatchVO, Constants.EXCHANGE);
        }

        /// <summary>
        /// Ignite scanner output. It is ignored for TT9 and otherwise delivered on the UI thread
        /// only while the scanner control exists.
        /// </summary>
        private void FeedServerExchanges_IGScannerOutputEvent(object sender, Constants.ExCode exCode, string scannerOutput)
        {
            if (Constants.AppID == Constants.AppIDs.TT9)
            {
                return;
            }

            if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    FeedServerExchanges_IGScannerOutputEvent(sender, exCode, scannerOutput);
                });
            }
            else
            {
                try
                {
                    if (WindowManager.GetInstance().IgniteScannerControl != null)
                    {
                        MainWindow.Reference.QS_IGScannerOutputEvent(exCode, scannerOutput);
                    }
                }
                catch (StackOverflowException ex)
                {
                    Logger.Logger.Instance.Error("Stack overflow: " + ex.StackTrace + " : " + ex.Message);
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Market depth for depth windows, charts and order automation.
        /// </summary>
        private void nfExchange_MarketDepthNew(object sender, MarketDepthVO marketDepthVO)
        {
            try
            {
                // The lookup key is exchange followed by token with no separator. For example,
                // "NSE" and 1234 give "NSE1234".
                string marketDepthKey = marketDepthVO.Exchange + marketDepthVO.Token;
                // Only the depth-window update is posted to the UI thread. The chart loop and the
                // order steps below always run on the calling thread and do not wait for the
                // posted work.
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        nfExchange_MarketDepthNew(sender, marketDepthVO);
                    });
                }
                else
                {
                    try
                    {
                        // A depth window is updated only when one is registered under the
                        // exchange+token key.
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketDepthCollection.ContainsKey(marketDepthKey))
                        {
                            MarketDepthViewData.Set(GetMarketDepthControl(marketDepthVO.Exchange, marketDepthVO.Token, marketDepthKey), marketDepthVO);
                        }
                        //Stategy Market Depth
                        if (WindowManager.GetInstance().StgyMarketDepthCollection.ContainsKey(marketDepthVO.Token))
                        {
                            MarketDepthViewData.Set(DicStgyMarketDepthCollection[marketDepthVO.Token], marketDepthVO);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        Logger.Logger.Instance.Error("Stack overflow: " + ex.StackTrace + " : " + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
                    }
                }
                // Charts are matched on both token and exchange, as with open interest.
                try
                {
                    foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        if (item.Value.DepositoryMessage.Token == marketDepthVO.Token)
                        {
                            if (item.Value.DepositoryMessage.Exchange == marketDepthVO.Exchange)
                            {
                                item.Value.OnMarketDepthNew(marketDepthVO);
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Logger.Instance.Error(e);
                }

                // Buy-back orders are placed before stop-loss/target checks for each depth update.
                // An exception in buy-back skips the stop-loss/target processing for that update.
                BuyBackOrderManager.GetInstance().PlaceBuyBackOrder(marketDepthVO);
                TargetStoplossMonitor.GetInstance().ProcessSLTPQue(marketDepthVO);
            }
            catch(Exception ex)
            {
                Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
            }

        }

        /// <summary>
        /// Ignite market feed rows for the market summary control, using the same marshalling and
        /// double logging as the other summary feeds.
        /// </summary>
        private void FeedServerExchanges_IGMarketFeedEvent(object sender, string[] marketList)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        FeedServerExchanges_IGMarketFeedEvent(sender, marketList);
                    });
                }
                else
                {
                    try
                    {
                        if (WindowManager.GetInstance().UcMarketSummary != null)
                        {
                            WindowManager.GetInstance().UcMarketSummary.QS_IGMarketFeedEvent(marketList);
                        }
                    }
                    catch (StackOverflowException e)
                    {
                        Logger.Logger.Instance.Error("Stack overflow: " + e.StackTrace + " : " + e.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Aggregate open interest feed. Rows are dropped when the aggregate OI control is not
        /// open.
        /// </summary>
        private void FeedServerExchanges_MarketFundDataFeedEvent(string[] marketList)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                        FeedServerExchanges_MarketFundDataFeedEvent(marketList);
                    });
                }
                else
                {
                    try
                    {
                        if (TradeTigerClient.Reference.UcAggregateOI != null)
                        {
                            TradeTigerClient.Reference.UcAggregateOI.UpdateFeedsForObject(marketList);
                        }
                    }
                    catch (StackOverflowException e)
                    {
                        Logger.Logger.Instance.Error("Stack overflow in aggregate OI feed: " + e.StackTrace + " : " + e.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.Instance.Error("Error in aggregate OI feed: " + ex.StackTrace + " : " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Error in aggregate OI feed: " + ex.StackTrace + " : " + ex.Message);
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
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
        /// This copy is not compiled; the compiled BCExchange_OnMasterCompletedFromFile hands the scrip master to the
        /// add scrip pane and MarketData.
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
                // (The add scrip pane's hand-over is in the compiled BCExchange_OnMasterCompletedFromFile.)
                if (TradeTigerClient.Reference.BulkOrderControl != null)
                {
                    BulkOrderForMultipleClients.UpdateScripMaster(TradeTigerClient.Reference.BulkOrderControl, global::TradeTiger.StringTable.Get(13550), (BCExchange.ReverseScripMaster));
                }
                // (The BSE cash scrip master's own two are set in the compiled BCExchange_OnMasterCompletedFromFile.)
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

namespace Pelralix.TradeTiger
{
    using System;
    using System.IO;
    using System.Threading;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;

    public partial class FeedServerExchanges
    {
        private void UpdateNCIndexChange(object sender, string message)
        {
            try
            {
                string strFilePath = Path.Combine(FoldersPath.Reference.ScripMasterFolderPath, Constants.fileNameScrip_IndexChange_NC);
                // Logs only when the file loads; a failed load is silent unless it throws.
                if (this.NCExchange.LoadIndexChange(strFilePath))
                {
                    // The logged value is the scrip-master load flag, not the index-change result.
                    GeneralEvents.Reference.Log(string.Format("NC Index Change File Loaded-{0}", this.NCExchange.ScripMasterFileLoaded));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("UpdateNCIndexChange-" + ex);
            }
        }

        private void UpdateScripMaster(object sender, MarketADS e)
        {
            ThreadStart threadStart = delegate
            {
                try
                {
                    // The processed message replaces the event argument, so the market data
                    // handler always receives the result of ProcessADS, not the raw feed message.
                    e = ProcessADS(e);
                    if (Application.MasterShell.MarketData != null)
                    {
                        MarketData.OnMarketDataADS(Application.MasterShell.MarketData, e);
                    }
                }
                catch (StackOverflowException ex)
                {
                    GeneralEvents.Reference.ExceptionLog("StackOverflowException caused in the getting MarketADS data." + ex.Message + " UpdateScripMaster " + ex.StackTrace);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.ExceptionLog("Exception caused in the getting MarketADS data." + ex.Message + " UpdateScripMaster " + ex.StackTrace);
                }
            };
            // The feed event can arrive on a worker thread, but the handlers touch UI-bound data,
            // so the work is posted to the dispatcher thread; when already on that thread it runs
            // inline so the update is applied at once rather than queued.
            if (Global.AppDispatcher.Dispatcher.Thread != Thread.CurrentThread)
            {
                Global.AppDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Normal, threadStart);
            }
            else {  threadStart();}
        }

        private void MasterDownloaderCloseStatus(object sender, string Exchange)
        {
            Application.UIHandler.ButtonTextOfDownload(TradeTigerClient.Reference.MasterDownloaderWindow, Constants.ExCodeNSECM, Exchange);
        }

        private void UpdateScripMasterDownloadFileSize(object sender, char filetype, int filesize, string fileSizeInUnit)
        {
            try
            {
                // Any file type other than 'F' is replaced by the message-board source flag before
                // it is logged.
                if (filetype != 'F')
                    filetype = Constants.ScripMasterSourceFlagForMessageBoard;
                    
                // In the UAT build nothing after this point runs: no dependent refresh, no
                // lookup-table assignment and no subscription completion, though the search-scrip
                // update below still runs.
                if (Constants.AppID == Constants.AppIDs.TradeTigerUAT)
                    return;


                GeneralEvents.Reference.PrintDebugLog("FeedServerExchanges::UpdateScripMasterDownloadFileSize" +  "filetype:" + filetype + "filesize:" + filesize + "fileSizeInUnit:");
                GeneralEvents.Reference.Log("FeedServerExchanges::UpdateScripMasterDownloadFileSize" + "filetype:" + filetype + "filesize:" + filesize + "fileSizeInUnit:");
                Application.UIHandler.ButtonTextOfDownload(TradeTigerClient.Reference.MasterDownloaderWindow, Constants.ExCodeNSECM, "Scipmaster files has been downloaded Successfully");
                if (Global.TradeTigerConfigServerResObj.EnableResearch)
                { 
                    UpdateDefaultMarginFile();
                }
                UpdateNCHolidayFile();
                UpdateNseIdx();
                UpdateNCURLdata();
                UpdateStocklistUrl();
                // Each open screen is refilled only if its window exists; closed screens are
                // skipped.
                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    Application.ExtAddScrip_IdtControl.LoadScripMasterToAddScripNC(TradeTigerClient.Reference.AddScripWindow, this.NCExchange.AddScripSegmentInstrument, this.NCExchange.DicScripMaster);
                }
                if(Application.MasterShell.OptionChain!=null)
                {
                    Application.UIHandler.FillScripGrid(Application.MasterShell.OptionChain, "NC", this.NCExchange.ReverseScripMaster);
                }
                if(TradeTigerClient.Reference.BulkOrderControl!=null)
                {
                    Application.UIHandler.FillScripGrid(TradeTigerClient.Reference.BulkOrderControl, "NC", this.NCExchange.ReverseScripMaster);
                }
                // These assignments publish the freshly loaded NC tables to the shared market data
                // lookups; they follow the screen refreshes above, so those screens are filled
                // from the exchange object directly.
                MarketData.NCScripmaster = NCExchange.DicScripMaster;
                MarketData.ReverseNCScripMaster = this.NCExchange.ReverseScripMaster; 
                MarketData.NCIndexMaster = this.NCExchange.DicCashIndexMaster;
                MarketData.ListIndexgroup = this.NCExchange.ListIndexgroup;
                // Off the dispatcher thread only the NC setup is queued at background priority and
                // LoadNCFuturesList is not called; on the dispatcher thread both run synchronously
                // and completion is logged.
                if (Global.AppDispatcher.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Global.AppDispatcher.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(delegate
                    {
                        try
                        {
                            GeneralEvents.Reference.PrintDebugLog("Receiving  file start AddScripinitialsetup_file" + Constants.NCEODFuturesListJsonFile);
                            GeneralEvents.Reference.Log("Receiving  file start AddScripinitialsetup_file" + Constants.NCEODFuturesListJsonFile);
                            GeneralEvents.Reference.PrintDebugLog("file list for AddscripinitalsetupNC" + Constants.NCEODFuturesListJsonFile);
                            AddScripinitialsetup.AddscripinitalsetupNC(Global.AppDispatcher);
                            GeneralEvents.Reference.PrintDebugLog(" end AddscripinitialsetupNC");
                        }

                        catch { }
                    }));
                }
                else {
                    AddScripinitialsetup.AddscripinitalsetupNC(Global.AppDispatcher);
                    AddScripinitialsetup.LoadNCFuturesList();
                    GeneralEvents.Reference.Log("AddscripinitialsetupNC completed");
                }
                // Runs after the setup call is either queued or finished, so pending subscriptions
                // may be completed before a queued setup has run.
                CompleteSubscriptionInvokation();
            }
            catch (Exception ex)
            { GeneralEvents.Reference.ExceptionLog("Exception caused in the UpdateScripMasterDownloadFileSize." + ex); }
            // Kept in its own try block so the search list is refreshed even when the steps above
            // throw or return early.
            try
            {
                MarketData.UpdateSearchScrips(Exchange.NC, MarketData.SearchScripList, this.NCExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("Exception caused in the UpdateSearchScrips." + ex);
            }
        }

        private void OnNCMarketData(object sender, MarketWatchVO message)
        {
            this.UpdateMarketData(message, Constants.ExCodeNSECM);
        }

        /// <summary>
        /// This method is used to handle the message.
        /// </summary>
        /// <param name="message">Market watch server responce object.</param>
        private void UpdateMarketData(MarketWatchVO message)
        {
            try
            {
                // Messages for scrips absent from the scrip master are ignored.
                object objScripMaster = MarketData.GetScripDetail(message.FeedData.Exchange, message.FeedData.ScripCode);
                if (objScripMaster != null)
                {
                    // An existing high/low colour is kept; it is only set once when missing, and
                    // only for the NSE cash and NCCD segments.
                    if (message.FeedData.HighLowColour == null)
                    {
                        if (message.FeedData.Segment == Constants.ExCodeNSECM || message.FeedData.Segment == Constants.ExCodeNCCD)
                        {
                            // The colour is derived from the exchange and the scrip's series in
                            // the master record.
                            message.FeedData.HighLowColour = MarketWatchHelper.IdentifyHighLowColour(message.FeedData.Exchange, ((ScripMaster)objScripMaster).Series);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionLog("Exception caused in the UpdateMarketData." + ex);
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Caption format is "&lt;segment&gt; - &lt;symbol&gt; - Market Depth". Only the NC, BC,
        /// NF, MX and NX segment codes are handled. Any other code, or a lookup failure, returns an
        /// empty string.
        /// </summary>
        public string GetMarketDepthCaption(string exchCode, string scripCode)
        {
            try
            {
                switch (exchCode)
                {
                    case ServerConstants.NC_Exchange_SegmentCode:
                        return NCExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + NCExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.BC_Exchange_SegmentCode:
                        return BCExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + BCExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.NF_Exchange_SegmentCode:
                        return NFExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + NFExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.MX_Exchange_SegmentCode:
                        return MXExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + MXExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.NX_Exchange_SegmentCode:
                        return NXExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + NXExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetMarketDepthCaption" + ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Applies index side effects for one index tick. For some exchanges it copies the matching
        /// VIX index's Bid into BBuyPrice, then passes the tick to the exchange-indices window. It
        /// returns the same instance, or null if anything throws.
        /// </summary>
        private static MarketADS ValidateTickerIndex(MarketADS tickData)
        {
            try
            {
                Constants.ExCode exchCode = EncodingHelper.DecodeExchangeCode(tickData);

                switch (exchCode)
                {
                    case Constants.ExCode.C:
                        MarketIndex VIX = null;
                        // IndexValues is locked here, so other code that writes to it is expected
                        // to take the same lock. Only the lookup is inside the lock, and the Bid
                        // is read afterwards.
                        lock (MarketData.IndexValues)
                        {
                            // FirstOrDefault on a dictionary yields a default KeyValuePair when
                            // the key is absent. Its Value is then null, which the check below
                            // relies on.
                            VIX = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.BC_Exchange_INDIAVIX).Value;
                        }
                        // BBuyPrice is overwritten only when the tick's own segment is this
                        // exchange's segment code and the VIX entry exists. In every other case it
                        // keeps its incoming value.
                        if (tickData.ExchangeSegment == ServerConstants.BC_Exchange_SegmentCode && VIX != null)
                        {
                            float VIXxBuy = VIX.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateBSEIndex(tickData);
                        break;
                    case Constants.ExCode.M:
                        MarketIndex VIX1 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX1 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.BFC_Scrip_VIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.MX_Exchange_SegmentCode && VIX1 != null)
                        {
                            float VIXxBuy = VIX1.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateMCXIndex(tickData);
                        break;
                    case Constants.ExCode.W:
                        MarketIndex VIX2 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX2 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.BFD_Scrip_VIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.NX_Exchange_SegmentCode && VIX2 != null)
                        {
                            float VIXxBuy = VIX2.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNCDEXIndex(tickData);
                        break;
                    case Constants.ExCode.N:
                        MarketIndex VIX3 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX3 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.NC_Exchange_INDIAVIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.NC_Exchange_SegmentCode && VIX3 != null)
                        {
                            float VIXxBuy = VIX3.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNSEIndex(tickData);
                        break;
                    // U and Q look up the RN VIX key but go to the same NSE index display as N.
                    case Constants.ExCode.U:
                    case Constants.ExCode.Q:
                        MarketIndex VIX4 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX4 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.RN_Exchange_INDIAVIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.RN_Exchange_SegmentCode && VIX4 != null)
                        {
                            float VIXxBuy = VIX4.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNSEIndex(tickData);
                        break;
                    // D has no VIX substitution and only forwards the tick.
                    case Constants.ExCode.D:
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNFOIndex(tickData);
                        break;
                }
                return tickData;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("UpdateInexValueToTicker" + ex.ToString());
            }
            // A null return means processing failed. The exception has already been logged.
            return null;
        }

        /// <summary>
        /// Recolours the LTP, change, percent-change and LTT fields of the main layout for the
        /// given scrip. The work is queued on the UI thread because WPF controls may only be
        /// touched there.
        /// </summary>
        private void ChangeUIColor(MarketWatchVO marketWatchVO)
        {
            // The row key is the concatenation of D and B. It must be built the same way as the
            // keys of DicExch_MarketWatch_RowInfo and DicMarketWatchScrips.
            string exchangeName = marketWatchVO.D + marketWatchVO.B;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                if (CommonData.DicExch_MarketWatch_RowInfo.Keys.Contains(exchangeName))
                {
                    int rowHandle = CommonData.DicExch_MarketWatch_RowInfo[exchangeName];
                    // Colours change only when the scrip's row handle is in LstRowHandle. A scrip
                    // found in the row map but not in that list is skipped.
                    if (CommonData.LstRowHandle.Contains(rowHandle))
                    {
                        // The first argument to UIColorChange names the field whose change decides
                        // the colour. The same field name is passed to both the background and the
                        // foreground call.
                        MainWindow.Reference.textLTP.Background = UIColorChange.GetChangedBackGroundColor("ag", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textLTP.Foreground = UIColorChange.GetChangedForeGroundColor("ag", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);

                        MainWindow.Reference.textChng.Background = UIColorChange.GetChangedBackGroundColor("Net", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textChng.Foreground = UIColorChange.GetChangedForeGroundColor("Net", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);

                        MainWindow.Reference.textPerChng.Background = UIColorChange.GetChangedBackGroundColor("PerNet", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textPerChng.Foreground = UIColorChange.GetChangedForeGroundColor("PerNet", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);

                        MainWindow.Reference.textLTT.Background = UIColorChange.GetChangedBackGroundColor("ltQ", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textLTT.Foreground = UIColorChange.GetChangedForeGroundColor("ltQ", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                    }
                }
            }));
        }

        /// <summary>
        /// Forwards depth levels J, K, L and M to the ticker and the stock board. Both updates run
        /// inside one UI-thread dispatch.
        /// </summary>
        private void UpdateMarketDepthInTicker(MarketWatchVO marketWatchVO)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                List<Constants.LayoutWindowType> activeSessions = MarketData.Listenner.GetActiveSessions();
                // Ticker depth updates are skipped while a STOCKBOARD_WINDOW session is active.
                // The stock board update below runs in either case.
                if (!activeSessions.Contains(Global.Constants.LayoutWindowType.STOCKBOARD_WINDOW))
                {
                    if (TradeTigerClient.Reference.TickerWindow != null)
                    {
                        if (TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.CASH)
                        {
                            // The exchanges are tried in order and only the first one that watches
                            // the scrip receives the depth. If a code is watched on NC and BC,
                            // only NSE is updated.
                            if (NCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.NSE, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (BCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.BSE, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                        }
                        else if (TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.FUTURE)
                        {
                            if (NFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.NSEFO, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (BFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.BSEFO, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (RNExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.NSECDS, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                        }
                        else if (TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.COMMODITY)
                        {
                            if (MXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.MCXSX, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (NXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.MFO, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                        }
                    }
                }


                try
                {
                    // The stock board gets the tick only when its segment's string form equals the
                    // decoded segment of C and the scrip code matches. Exceptions here are
                    // swallowed so the dispatched call always completes.
                    if (Singleton.StockBoardWindow != null && Singleton.StockBoardWindow._segment.ToString() == EncodingHelper.DecodeSegmentCode(marketWatchVO.C))
                    {
                        if (marketWatchVO.B == Singleton.StockBoardWindow.scripCode)
                        {
                            TradeTigerClient.Reference.FeedServerExchanges.StockBoardWindow.UpdateFeedToStockBoard(marketWatchVO);
                        }
                    }
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// Composes and sends a request to the feed server. MarketDepth and subscribe or
        /// unsubscribe send identical text, with the scrip list after the price-notification code.
        /// They differ only in the response handler and in the tranCode passed along.
        /// </summary>
        private void SendMarketDepthRequest(Constants.TradeRequestTranCode tranCode, List<string> lstScripCode, bool liveFeed = true, int selectedOption = 0)
        {
            try
            {
                string builder = null;

                switch (tranCode)
                {
                    case Constants.TradeRequestTranCode.MarketDepth:
                        builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                CommonConstant.TransactionCodeSeperator + ServerConstants.SendPriceNotification + CommonConstant.TransactionCodeSeperator, GetScripList(lstScripCode));
                        CLR_CODE_RUN(false, DepthFunctionRsp, tranCode, builder);
                        break;
                    case Constants.TradeRequestTranCode.ScripSubcribe:
                    case Constants.TradeRequestTranCode.ScripUnSubcribe:
                        builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                CommonConstant.TransactionCodeSeperator + ServerConstants.SendPriceNotification + CommonConstant.TransactionCodeSeperator, GetScripList(lstScripCode));
                        CLR_CODE_RUN(false, SpecialFunctionRsp, tranCode, builder);
                        break;
                    case Constants.TradeRequestTranCode.GetMarketWatchStockUpdate:
                        // Options 0 and 1 request a market-watch snapshot filtered by the modules
                        // the user may access. Option 2 requests the research subscription
                        // instead. Any other option sends nothing but is still logged below.
                        if (selectedOption == 0 || selectedOption == 1)
                        {
                            string scripFilterStr = string.Empty;
                            // A module is added only when it is present in DicModule and its value
                            // equals iACCESS. If neither is granted, the filter is empty and the
                            // request ends with the separator.
                            if (UserInfo.DicModule.Keys.Contains(Constants.eAccessModule.CashMarketM))
                            {
                                if (UserInfo.DicModule[Constants.eAccessModule.CashMarketM] == Constants.iACCESS)
                                {
                                    scripFilterStr = string.Concat(scripFilterStr, Constants.eAccessModule.CashMarketM, CommonConstant.TransactionPacketSeparator);
                                }
                            }
                            if (UserInfo.DicModule.Keys.Contains(Constants.eAccessModule.FuturesAndOptionsM))
                            {
                                if (UserInfo.DicModule[Constants.eAccessModule.FuturesAndOptionsM] == Constants.iACCESS)
                                {
                                    scripFilterStr = string.Concat(scripFilterStr, Constants.eAccessModule.FuturesAndOptionsM, CommonConstant.TransactionPacketSeparator);
                                }
                            }
                            // TrimEnd strips only trailing commas. It removes the last module
                            // separator only when TransactionPacketSeparator is a comma.
                            scripFilterStr = scripFilterStr.TrimEnd(',');
                            builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                          CommonConstant.TransactionCodeSeperator, selectedOption, CommonConstant.TransactionCodeSeperator, scripFilterStr);
                            CLR_CODE_RUN(false, SpecialFunctionRsp, tranCode, builder);
                        }
                        else if (selectedOption == 2)
                        {
                            builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                         CommonConstant.TransactionCodeSeperator, selectedOption, CommonConstant.TransactionCodeSeperator,
                                                         Constants.ResearchSubscription);
                            // Option 2 is answered through DepthFunctionRsp, while options 0 and 1
                            // use SpecialFunctionRsp.
                            CLR_CODE_RUN(false, DepthFunctionRsp, tranCode, builder);
                        }
                        break;
                }
                Logger.Logger.Instance.Debug("SendMarketDepthRequest" + selectedOption);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("SendMarketDepthRequest", ex);
            }
        }
    }
}
