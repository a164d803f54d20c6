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


namespace Pelralix.TradeTiger
{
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

        private void On_msgQueue_NSENWSmessageReceived(List<NewsDataStore> messageQueue)
        {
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
                MarketData.NFScripmaster = NFExchange.DicScripMaster;
                MarketData.ReverseNFScripMaster = NFExchange.ReverseScripMaster;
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


                if (TradeTigerClient.Reference.AddScripWindow != null)
                {
                    TradeTigerClient.Reference.AddScripWindow.Assign(NFExchange.ExchangeId, NFExchange.DicScripMaster);
                }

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

        private void FeedServerExchanges_OnTickQueryDataReceived(object sender, TickQueryData tickQueryData)
        {

        }

        private void FeedServerExchanges_ActionWatchEvent(object sender, ActionWatchItem actionWatchItem)
        {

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

        private void nfExchange_TokenSubscriptinosEvent(object sender, string message)
        {
           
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

        private void FeedServerExchanges_QS_NsdexMarketStatusEvent(object sender, Constants.ExCode exCode, long token)
        {
            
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

        private void nfExchange_MarketSummary(object sender, Constants.MarketSummaryType marketSummaryType, List<MarketSummaryData> marketList)
        {
            try
            {
                if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                    {
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("Error: " + ex.StackTrace + " : " + ex.Message);
            }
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

        private void nfExchange_MessageEvent(object sender, string message)
        {
            Logger.Logger.Instance.Debug(message);
        }

        private void on_NsdexMarketStatusEvent(object sender, MarketIndex marketIndex)
        {
            if (Application.Current.Dispatcher != Dispatcher.CurrentDispatcher)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                });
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
