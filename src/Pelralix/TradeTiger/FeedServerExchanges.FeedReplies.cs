namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Pelralix.TradeTiger.Downloader;
    using System.IO;
    using System.Threading;
    using System.Windows;
    using Pelralix.TradeTiger.Ignite;
    using System.IO.Compression;
    using Pelralix.TradeTiger.Tools;
    using System.Windows.Controls;
    using Pelralix.TradeTiger.TraderLibrary;
    using System.Collections.Concurrent;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;

    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Refreshes the relative-strength view on the UI thread. The call is queued when it comes
        /// from a feed thread and run in place when already on the dispatcher thread. Nothing
        /// happens while the panel has no RelativeStrength view.
        /// </summary>
        private void OnRelativeStrengthRefresh()
        {
            try
            {
                // WPF controls may only be touched from the thread that owns the dispatcher. Feed
                // events arrive on other threads, so they must be moved across before any view is
                // updated.
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // BeginInvoke is asynchronous, so this method returns before the refresh runs.
                    // Exceptions thrown inside the delegate are raised on the dispatcher thread
                    // and never reach the outer catch, so the delegate needs its own handlers.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (ThreadStart)delegate
                    {
                        try
                        {
                            // The view can be closed between the event firing and the queued
                            // delegate running, so the null check must sit inside the delegate
                            // rather than before BeginInvoke.
                            if (FeedServerPanel.Instance.RelativeStrength != null)
                            {
                                FeedServerPanel.Instance.RelativeStrength.RefreshRScrips();
                            }
                        }
                        catch (StackOverflowException ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: OnRelativeStrengthRefresh \r\n" + "Exception Message: " + ex.Message +
                                 "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                        catch (Exception ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: OnRelativeStrengthRefresh \r\n" + "Exception Message: " + ex.Message +
                            "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                    });
                }
                else
                {
                    try
                    {
                        if (FeedServerPanel.Instance.RelativeStrength != null)
                        {
                            FeedServerPanel.Instance.RelativeStrength.RefreshRScrips();
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: OnRelativeStrengthRefresh \r\n" + "Exception Message: " + ex.Message +
                             "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                    catch (Exception ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: OnRelativeStrengthRefresh \r\n" + "Exception Message: " + ex.Message +
                        "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                }
            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: OnRelativeStrengthRefresh \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }
        }

        /// <summary>
        /// Passes relative-strength rows for one exchange and scrip to the view, following the same
        /// marshal-or-run-inline rule. The data list is handed over as it is and read later on the
        /// UI thread.
        /// </summary>
        private void RNExchange_OnDOCFCompleted(object sender, string exchCode, string scripCode, List<object[]> data)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    // The list is captured by the closure and read only when the dispatcher gets
                    // to it. Anything the feed does to that list in the meantime is what the view
                    // will see.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (ThreadStart)delegate
                    {
                        try
                        {
                            if (FeedServerPanel.Instance.RelativeStrength != null)
                            {
                                FeedServerPanel.Instance.RelativeStrength.UpdateData(exchCode, scripCode, data);
                            }
                        }
                        catch (StackOverflowException ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: RNExchange_OnDOCFCompleted \r\n" + "Exception Message: " + ex.Message +
                                 "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                        catch (Exception ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: RNExchange_OnDOCFCompleted \r\n" + "Exception Message: " + ex.Message +
                            "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                    });
                }
                else
                {
                    try
                    {
                        if (FeedServerPanel.Instance.RelativeStrength != null)
                        {
                            FeedServerPanel.Instance.RelativeStrength.UpdateData(exchCode, scripCode, data);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: RNExchange_OnDOCFCompleted \r\n" + "Exception Message: " + ex.Message +
                             "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                    catch (Exception ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: RNExchange_OnDOCFCompleted \r\n" + "Exception Message: " + ex.Message +
                        "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                }
            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: RNExchange_OnDOCFCompleted \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }
        }

        /// <summary>
        /// Delivers market summary rows to the relative-strength view, using the same thread
        /// handling as the other relative-strength events.
        /// </summary>
        private void OnMarketSummaryDataCompleted(object sender, string exchCode, string scripCode, List<MarketSummaryData> summaryData)
        {
            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (ThreadStart)delegate
                    {
                        try
                        {
                            if (FeedServerPanel.Instance.RelativeStrength != null)
                            {
                                FeedServerPanel.Instance.RelativeStrength.UpdateMarketSummary(exchCode, scripCode, summaryData);
                            }
                        }
                        catch (StackOverflowException ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: OnMarketSummaryDataCompleted \r\n" + "Exception Message: " + ex.Message +
                                 "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                        catch (Exception ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: OnMarketSummaryDataCompleted \r\n" + "Exception Message: " + ex.Message +
                            "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                    });
                }
                else
                {
                    try
                    {
                        if (FeedServerPanel.Instance.RelativeStrength != null)
                        {
                            FeedServerPanel.Instance.RelativeStrength.UpdateMarketSummary(exchCode, scripCode, summaryData);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: OnMarketSummaryDataCompleted \r\n" + "Exception Message: " + ex.Message +
                             "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                    catch (Exception ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: OnMarketSummaryDataCompleted \r\n" + "Exception Message: " + ex.Message +
                        "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                }
            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: OnMarketSummaryDataCompleted \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }
        }

        /// <summary>
        /// Market ADS updates go through UpdateMarketADS on the UI thread. On a feed thread the
        /// work is queued and the method returns at once. The return below keeps the update from
        /// also running on the feed thread.
        /// </summary>
        void BFExchange_OnMarketADS(object sender, MarketADS marketADS)
        {
            if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                (ThreadStart)delegate
                {
                    try
                    {
                        // Assigning to the parameter inside the delegate has no effect outside it,
                        // because the caller has already returned by the time the delegate runs.
                        marketADS = UpdateMarketADS(marketADS);
                    }
                    catch (StackOverflowException ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                             "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                    catch (Exception ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                        "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                });
                return;
            }

            try
            {
                marketADS = UpdateMarketADS(marketADS);
            }
            catch (StackOverflowException ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                     "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }
        }

        /// <summary>
        /// Ticks are not marshalled here; every view receives the tick on the calling thread. The
        /// views are updated in the order written below. An exception in one view skips all the
        /// views after it for that tick, and it is only logged.
        /// </summary>
        void BFExchange_OnTick(object sender, Tick tick)
        {

            try
            {
                if (Constants.BulkOrderControl != null)
                {
                    BulkOrder.BulkOrderControlView.UpdateMarketData(Constants.BulkOrderControl, tick);
                }
                // The new order screen and the new F&O report only get ticks when their feature
                // flags are on, even if their controls exist.
                if (Pelralix.TradeTiger.Global.Constants.IsNewOrderControl)
                {
                    if (NewOrder.NewOrderControl.newOrderControlView != null)
                    {
                        NewOrder.NewOrderControlView.UpdateMarketData(NewOrder.NewOrderControl.newOrderControlView, tick);
                    }
                }

                if (Pelralix.TradeTiger.Global.Constants.IsNewFOReport)
                {
                    if (FOReport.FOReportControl.foReportControl != null)
                    {
                        // The F&O report takes the tick through its feed queue rather than through
                        // the control itself.
                        FOReport.ControlView.UpdateMarketData(FOReport.FOReportControl.foReportControl.oFeedQueue, tick);
                    }

                }
                if (Constants.MarketActionWatch != null)
                {
                    ActionWatch.ActionWatchControlView.UpdateMarketData(Constants.MarketActionWatch, tick);
                }

                // The ticker is always updated, with no check that a ticker view is open.
                Ticker.TickerView.UpdateMarketData(tick);

                if (FeedServerPanel.Instance.OptionChainControl != null)
                {
                    FeedServerPanel.Instance.UpdateOptionChain(tick);
                }

                    // The market watch goes last, so an exception in any earlier view means the
                    // market watch misses that tick.
                    MarketWatch.MarketWatchControlView.UpdateMarketData(tick);
            }

            catch (Exception msg)
            {
                Constants.logger.Error("FeedServerExchanges: BFExchangeOnTick->" + msg.Message);
            }

        }

        /// <summary>
        /// Sends market depth to every view that shows this scrip. The module-list lookups run on
        /// the UI thread. The chart, depth-view and buy-view updates run afterwards on the calling
        /// thread.
        /// </summary>
        void BFExchange_OnMarketDepth(object sender, MarketDepthVO marketDepth)
        {
            try
            {
                // The lookup key is the exchange code followed directly by the scrip code, with no
                // separator; for example "X" + "12" gives "X12". The module lists are expected to
                // be keyed the same way.
                string key = marketDepth.ExchangeCode + marketDepth.ScripCode;
            if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                (ThreadStart)delegate
                {
                        try
                        {
                            // A depth control is looked up only when a module is registered for
                            // this key. This avoids scanning the depth dictionary for scrips that
                            // no window is showing.
                            if (ModuleExceutionHelper.TTModulesList.ContainsKey(key))
                            {
                                Pelralix.TradeTiger.MarketDepth.MarketDepthControl marketDepthControl = GetDictinaryMktDepth(marketDepth.ExchangeCode, marketDepth.ScripCode, key);
                                if (marketDepthControl != null)
                                {
                                    marketDepthControl.UpdateMarketDepth(marketDepth);
                                }
                            }
                            if (ModuleExceutionHelper.StgyTTModulesList.ContainsKey(key))
                            {
                                // The indexer throws KeyNotFoundException if a strategy module is
                                // registered but has no depth entry under this scrip code. The
                                // catch below logs it. This dictionary is keyed by scrip code
                                // alone, not by the combined key.
                                DicStgyMarketDepthCollection[marketDepth.ScripCode].UpdateMarketDepth(marketDepth);
                            }
                        }
                        catch (StackOverflowException ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                                 "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                        catch (Exception ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                            "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                });
            }
            else
            {
                    try
                    {
                        if (ModuleExceutionHelper.TTModulesList.ContainsKey(key))
                        {
                            Pelralix.TradeTiger.MarketDepth.MarketDepthControl marketDepthControl = GetDictinaryMktDepth(marketDepth.ExchangeCode, marketDepth.ScripCode, key);
                            if (marketDepthControl != null)
                            {
                                marketDepthControl.UpdateMarketDepth(marketDepth);
                            }
                        }
                        if (ModuleExceutionHelper.StgyTTModulesList.ContainsKey(key))
                        {
                            DicStgyMarketDepthCollection[marketDepth.ScripCode].UpdateMarketDepth(marketDepth);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                             "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                    catch (Exception ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                        "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
            }

                // This loop runs on the calling thread as soon as the UI work has been queued, so
                // chart updates can come before the depth-control updates. It has its own try, so
                // a failing graph still lets the views below run.
                try
                {
                    foreach (KeyValuePair<string, Pelralix.TradeTiger.Chart.GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                    {
                        // Both the scrip code and the exchange code must match, since the same
                        // scrip code can appear on more than one exchange.
                        if (item.Value.Scrip.ScripCode == marketDepth.ScripCode)
                        {
                            if (item.Value.Scrip.ExchangeCode == marketDepth.ExchangeCode)
                            {
                                item.Value.UpdateMarketDepth(marketDepth);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Constants.logger.Error(ex);
                }

                // These two calls are outside the inner try blocks. An exception here is caught
                // only by the outer handler.
                MarketDepth.MarketDepthView.UpdateMarketDepth(marketDepth);
                BuyOrder.BuyControlView.UpdateMarketDepth(marketDepth);
            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }

        }

        /// <summary>
        /// Returns the market depth control for a scrip, or null when no module is registered under
        /// the key or no depth entry matches. Callers must handle null.
        /// </summary>
        public Pelralix.TradeTiger.MarketDepth.MarketDepthControl GetDictinaryMktDepth(string exchCode, string scripcode, string key)
        {
            try
            {
                Pelralix.TradeTiger.MarketDepth.MarketDepthControl marketDepthinstance = null;
                List<Constants.TTModules> TTModulesList = null;
                bool TTModuleResult = ModuleExceutionHelper.TTModulesList.TryGetValue(key, out TTModulesList);
                // TryGetValue leaves the list null when the key is missing, so checking the list
                // covers both a missing key and an empty registration.
                if (TTModulesList != null && TTModulesList.Count >0)
                {
                    // Keys are matched by substring: the first key that contains both codes
                    // anywhere wins. The order follows the dictionary's key enumeration. ToList
                    // takes a snapshot of the keys before searching.
                    var MarketDepthKey = DicMarketDepthCollection.Keys.ToList().FirstOrDefault(x => x.Contains(exchCode) && x.Contains(scripcode));
                    if(MarketDepthKey != null)
                    {
                        var Result = DicMarketDepthCollection.TryGetValue(MarketDepthKey, out marketDepthinstance);
                    }

                    // When no key matches, marketDepthinstance is still null, so null is returned.
                    return marketDepthinstance;
                }


            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: GetDictinaryMktDepth \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Pelralix.TradeTiger.Global.Constants.logger.Error(message);
            }
            return null;
        }

        void BFExchange_OnExchangeMessage(object sender, Global.ExchMessage objFeedResponse)
        {
            // Exchange messages go straight to the main window queue with no thread change.
            // MainWin must already exist when the feed raises this event.
            Constants.MainWin.MessageQueue.AddQueueMessage(objFeedResponse);
        } 

        /// <summary>
        /// Subscribes the given scrips in the relative-strength view on the UI thread. The list is
        /// passed as it is, with no copy or validation here.
        /// </summary>
        private void OnRelativeStrength(object sender, string[] ScripList)
        {

            try
            {
                if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                    (ThreadStart)delegate
                    {
                        {
                            try
                            {
                                if (FeedServerPanel.Instance.RelativeStrength != null)
                                {
                                    FeedServerPanel.Instance.RelativeStrength.SubScribeRScrips(ScripList);
                                }

                            }
                            catch (StackOverflowException ex)
                            {
                                var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                                     "\r\n" + "exception Type:" + ex.GetType();
                                Constants.logger.Error(message);
                            }
                            catch (Exception ex)
                            {
                                var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                                "\r\n" + "exception Type:" + ex.GetType();
                                Constants.logger.Error(message);
                            }
                        }
                    });
                    return;
                }
                else
                {
                    {
                        try
                        {
                            if (FeedServerPanel.Instance.RelativeStrength != null)
                            {
                                FeedServerPanel.Instance.RelativeStrength.SubScribeRScrips(ScripList);
                            }

                        }
                        catch (StackOverflowException ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                                 "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                        catch (Exception ex)
                        {
                            var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                            "\r\n" + "exception Type:" + ex.GetType();
                            Constants.logger.Error(message);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                "\r\n" + "exception Type:" + ex.GetType();
                Constants.logger.Error(message);
            }
        }

        /// <summary>
        /// Feed log lines are shown in the feed server panel, except in the TTLight build, which
        /// drops them before any thread switch.
        /// </summary>
        private void BFExchange_OnLogger(object sender, Constants.ExCode exch, string msg)
        {
            if (Constants.AppID == Constants.AppIDs.TTLight)
                return;
            if (Application.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                (ThreadStart)delegate
                {
                    try
                    {
                        // The panel instance is checked here because logging can start before the
                        // panel exists.
                        if (FeedServerPanel.Instance != null)
                        {
                            FeedServerPanel.Instance.Logger(exch, msg);
                        }
                    }
                    catch (StackOverflowException ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                             "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }
                    catch (Exception ex)
                    {
                        var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                        "\r\n" + "exception Type:" + ex.GetType();
                        Constants.logger.Error(message);
                    }

                });
                return;
            }

            else
            {
                try
                {
                    if (FeedServerPanel.Instance != null)
                    {
                        FeedServerPanel.Instance.Logger(exch, msg);
                    }
                }
                catch (StackOverflowException ex)
                {
                    var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                         "\r\n" + "exception Type:" + ex.GetType();
                    Constants.logger.Error(message);
                }
                catch (Exception ex)
                {
                    var message = "Module: FeedServerExchanges \r\n" + "Method: BFExchange_OnMarketDepth \r\n" + "Exception Message: " + ex.Message +
                    "\r\n" + "exception Type:" + ex.GetType();
                    Constants.logger.Error(message);
                }

            }
        }

        /// <summary>
        /// Loads the scrip master from NC.bin in the reference folder. The count is logged only
        /// when the load reports success; a failed load is silent apart from exceptions.
        /// </summary>
        private void BFExchange_OnMasterCompletedFromFile(object sender, string message)
        {
            try
            {
                // The folder path and "BinFiles" are joined by plain string concatenation, so
                // FoldersPath.Reference must end with a directory separator. Without it,
                // "BinFiles" is glued onto the last folder name.
                string NCBinFilePath = Path.Combine(Path.GetFullPath(FoldersPath.Reference.ScripMaster) + "BinFiles", "NC.bin");

                if (BFExchange.LoadScripMasterFromFile(NCBinFilePath))
                {
                    int count = BFExchange.ScripMasterFromFile.Count;
                    Constants.logger.DebugCS("NC bin file found. COUNT ::" + count.ToString());
                }
            }
            catch (Exception ex)
            {
                Constants.logger.Error("Pelralix.TradeTiger:FeedServerExchanges:BFExchange_OnMasterCompletedFromFile()->" + ex.Message);
            }

        }

        private void BFExchange_OnMasterDownloadStatus(object sender, string status)
        {
            // Every status string updates the equity master item in the download window.
            TradeTigerClient.Reference.MasterDownloaderWindow.AddUpdateMasterData(MasterData.EquityMasterDateItem, status);
        }

        /// <summary>
        /// Runs after the scrip master has been loaded from files. It saves the master, refreshes
        /// the dependent columns and views, and fills the screen dictionaries on a background
        /// thread.
        /// </summary>
        void BFExchange_OnMasterCompletedFromFiles(object sender, char sourceFlag, int date, string setAlive)
        {
            try
            {
                // Any source other than 'F' is shown under the configured message-board flag. Only
                // a file source keeps its own flag in the message.
                if (sourceFlag != 'F')
                    sourceFlag = Constants.ScripMasterSourceFlagForMessageBoard;
                // TTLight returns here, so it skips the message, the save, the view refresh and
                // the scrip master upload in the second block.
                if (Constants.AppID == Constants.AppIDs.TTLight)
                    return;
                // The number shown as the count is the date argument.
                FeedServerPanel.Instance.UpdateExchMessage("Master Downloaded form File Source : " + sourceFlag + "," + "Count : " + date + ",");
                Constants.logger.DebugCS("Master Downloaded form File Source : " + sourceFlag + "," + "Count : " + date + ",");
                TradeTigerClient.Reference.MasterDownloaderWindow.AddUpdateMasterData(MasterData.EquityMasterDateItem, MasterData.MasterDetailList.EQUITY);
                System.Collections.Generic.Dictionary<string, DerScripMaster> DicScripMaster = BFExchange.DicScripMaster;
                long masterVersion = BFExchange.MasterVersion;
                // The master is saved with its version number as a string, together with the
                // reverse lookup. The result is not checked, so the refresh steps below run even
                // if the save fails.
                bool isSaved = MasterData.SaveScripMaster(DicScripMaster, masterVersion.ToString(), MasterData.GetMasterFilePath(), BFExchange.ReverseScripMaster);

                if (Configurations.AvailableSettings().EnableResearch)
                {
                    // Strategy scrips are prepared only when research is enabled in the settings.
                    StrategyScrip();
                }
                UpdateColumnforScripmaster();
                StatusHistory();
                ScripCollect();

                UpdateColumnforStatusHistory();
               
                // Filling the screen dictionaries can take a while, so it runs off the calling
                // thread. IsBackground keeps the thread from stopping the process from exiting.
                System.Threading.Thread thrd = new System.Threading.Thread(FillAllDictionaryinThread);
                thrd.Name = "BFExchange_OnMasterCompletedFromFiles";
                thrd.IsBackground = true;
                thrd.Start();

                // The shared MarketData references are set after the thread has started. The
                // thread reads BFExchange directly, so it does not depend on these assignments.
                Pelralix.TradeTiger.Global.MarketData.BFScripmaster = BFExchange.DicScripMaster;
                Pelralix.TradeTiger.Global.MarketData.ReverseBFScripMaster = BFExchange.ReverseScripMaster;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.Constants.logger.Error("FeedServerExchanges:BFExchange_OnMasterCompletedFromFiles()->" + ex.Message);
            }
            // This block runs even when the first one failed, so the news grid and the upload
            // still get the current reverse master.
            try
            {
                NewsandEvents.NewsandEventsControl.UpdateScripMasterInDataGrid(Exchange.BSE, NewsandEvents.NewsandEventsControl.Instance, BFExchange.ReverseScripMaster);
                if (Application.Current.Dispatcher.Thread != System.Threading.Thread.CurrentThread)
                {
                    // The upload is queued at Background priority so it runs after pending input
                    // and render work on the UI thread.
                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background,
                    (ThreadStart)delegate
                    {
                        FeedServerPanel.Instance.UploadScripMaster();
                    });
                }
                else
                    FeedServerPanel.Instance.UploadScripMaster();
            }
            catch (Exception ex)
            {
                Constants.logger.Error(ex);
            }
        }

        void OnMasterProgress(object sender, MasterDateItem masterDateItem, bool isCompleted)
        {
            TradeTigerClient.Reference.MasterDownloaderWindow.AddUpdateMasterData(masterDateItem, isCompleted);
        }

        /// <summary>
        /// Creates the second exchange feed and wires up all of its events before connecting.
        /// </summary>
        private void InitializeRNExchange()
        {
            this.RNExchange = new RNExchange();
            // In TTLight the feed is initialised but never subscribed or connected, and trade
            // status is set to None.
            if (Constants.AppID == Constants.AppIDs.TTLight)
            {
                Constants.SetTradeStatus(Constants.TradeStatus.None);
                RNExchange.Initialize(Constants.ExCode.NSECurr, "RN", "RNFeed", 1, 1, 1, 0, 1);
                return;
            }
            RNExchange.Initialize(Constants.ExCode.NSECurr, "RN", "RNFeed", 1, 1, 1, 0, 1);
            RNExchange.OnIndicesCompleteCURR += new FeedExchange.OnIndicesCompleteCURRHandler(RNExchange_OnIndicesCompleteCURR);
            RNExchange.OnLogger += new FeedExchange.OnLoggerHandler(RNExchange_OnLogger);
            RNExchange.OnMarketDepth += new FeedExchange.OnMarketDepthHandler(RNExchange_OnMarketDepth);
            RNExchange.OnMarketStatusChange += new FeedExchange.OnMarketStatusChangeHandler(RNExchange_OnMarketStatusChange);
            RNExchange.OnAdvMarketSummaryCompleted += new FeedExchange.OnAdvMarketSummaryCompletedHandler(RNExchange_OnAdvMarketSummaryCompleted);
            RNExchange.OnAdvMarketSummaryCompletedByte += new FeedExchange.OnAdvMarketSummaryCompletedHandlerByte(RNExchange_OnAdvMarketSummaryCompletedByte);
            RNExchange.OnBasicMarketSummaryCompletedByte += new FeedExchange.OnBasicMarketSummaryCompletedHandlerByte(RNExchange_OnBasicMarketSummaryCompletedByte);
            RNExchange.OnErrorMessage += new FeedExchange.OnErrorMessageHandler(RNExchange_OnErrorMessage);
            RNExchange.OnMarketWatch += new FeedExchange.OnMarketWatchHandler(RNExchange_OnMarketWatch);
            RNExchange.OnMasterCompleted += new FeedExchange.OnMasterCompletedHandler(RNExchange_OnMasterCompleted);
            RNExchange.OnMasterCompletedFromFile += new FeedExchange.OnMasterCompletedFromFileHandler(RNExchange_OnMasterCompletedFromFile);
            RNExchange.OnMasterProgress += new FeedExchange.OnMasterProgressHandler(RNExchange_OnMasterProgress);
            RNExchange.OnScripMasterVersionUpdate += new FeedExchange.OnScripMasterVersionUpdateHandler(RNExchange_OnScripMasterVersionUpdate);
            RNExchange.OnLMasterCompleted += new FeedExchange.OnLMasterCompletedHandler(RNExchange_OnLMasterCompleted);
            RNExchange.OnAddInMasterWindow += new FeedExchange.OnAddInMasterWindowHandler(RNExchange_OnAddInMasterWindow);
            RNExchange.OnActionWatch += new FeedExchange.OnActionWatchdHandler(RNExchange_OnActionWatch);
            RNExchange.OnTickQueryData += new FeedExchange.OnTickQueryDataHandler(RNExchange_OnTickQueryData);
            RNExchange.OnGraphHeadData += new FeedExchange.OnGraphHeadDataHanlder(RNExchange_OnGraphHeadData);
            RNExchange.OnRelativeStrength += new FeedExchange.OnRelativeStrengthHandler(RNExchange_OnRelativeStrength);
            RNExchange.OnTimeUpdate += new FeedExchange.OnTimeUpdateHandler(RNExchange_OnTimeUpdate);
            // The alert-to-trade event shares the NC exchange handler instead of having its own.
            RNExchange.OnAlertToTrade += new FeedExchange.OnAlertToTradeHandler(NCExchange_OnAlertToTrade);
            RNExchange.OnIVTickDataUpdation += new FeedExchange.OnIVTickDataUpdationHandler(RNExchange_OnIVTickDataUpdation);
            RNExchange.OnHeckylDataUpdated += new FeedExchange.OnHeckylDataUpdatedHandler(RNExchange_OnHeckylDataUpdated);
            RNExchange.OnDOCFCompleted += new FeedExchange.OnDOCFCompletedHandler(RNExchange_OnDOCFCompleted);
            RNExchange.OnAllDFTServerResponseCompleted += new FeedExchange.OnAllDFTServerResponseCompletedHandler(RNExchange_OnAllDFTServerResponseCompleted);
            RNExchange.OnOISRDataCompleted += new FeedExchange.OnOISRDataCompletedHandler(RNExchange_OnOISRDataCompleted);
            RNExchange.OnTotalOIDataCompleted += new FeedExchange.OnTotalOIDataCompletedHandler(RNExchange_OnTotalOIDataCompleted);
            // The total OI change event uses the same handler type as the total OI event.
            RNExchange.OnTotalOIChangeDataCompleted += new FeedExchange.OnTotalOIDataCompletedHandler(RNExchange_OnTotalOIChangeDataCompleted);
            // Connect comes after every subscription, so no event raised on connect is missed.
            RNExchange.Connect();
        }

        private void OnRelativeStrengthCompleteCURR(object sender, object completeMaster, string MessageCode)
        {
           // The sender must be a DFTRNScripMaster array. Any other sender throws
           // InvalidCastException, and nothing here catches it.
           FeedServerPanel.Instance.FillOtherScripMasterDictionaries((DFTRNScripMaster[])sender);
        }

        /// <summary>
        /// Fetches the master download status only when both segments have a status entry, the
        /// F&amp;O segment is not closed and the currency segment is closed. The exchCode argument
        /// is not used.
        /// </summary>
        private void BFExchange_OnMarketStatusChange(object sender, Constants.ExCode exchCode)
        {
            if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.BSEFO))
            {
                if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.BSECurr))
                {
                    if (MarketData.MarketStatus.GetMarketStatus(Constants.ExCode.BSEFO) != Constants.Status.Close)
                    {
                        if (MarketData.MarketStatus.GetMarketStatus(Constants.ExCode.BSECurr) == Constants.Status.Close)
                        {
                            FeedServerPanel.Instance.GetMasterDownloadStatus(RNExchange.ReverseScripMaster);
                        }

                    }
                }
            }
           
        }

        /// <summary>
        /// Same save-and-refresh sequence as the file-completed handler, but with no message-board
        /// update, no status history column update and no scrip master upload.
        /// </summary>
        void BFExchange_OnLMasterCompleted(object sender, char sourceFlag, int date, string setAlive)
        {
            try
            {
                System.Collections.Generic.Dictionary<string, DerScripMaster> DicScripMaster = BFExchange.DicScripMaster;
                long masterVersion = BFExchange.MasterVersion;
                bool isSaved = MasterData.SaveScripMaster(DicScripMaster, masterVersion.ToString(), MasterData.GetMasterFilePath(), BFExchange.ReverseScripMaster);

                if (Configurations.AvailableSettings().EnableResearch)
                {
                    StrategyScrip();
                }
                UpdateColumnforScripmaster();
                StatusHistory();
                ScripCollect();

                System.Threading.Thread thrd = new System.Threading.Thread(FillAllDictionaryinThread);
                // The thread reuses the file-completed name, so log entries from both paths show
                // the same thread name.
                thrd.Name = "BFExchange_OnMasterCompletedFromFiles";
                thrd.IsBackground = true;
                thrd.Start();

                Pelralix.TradeTiger.Global.MarketData.BFScripmaster = BFExchange.DicScripMaster;
                Pelralix.TradeTiger.Global.MarketData.ReverseBFScripMaster = BFExchange.ReverseScripMaster;
            }
            catch (Exception ex)
            {
                Constants.logger.Error(ex);
            }
            try
            {
                NewsandEvents.NewsandEventsControl.UpdateScripMasterInDataGrid(Exchange.BSE, NewsandEvents.NewsandEventsControl.Instance, BFExchange.ReverseScripMaster);
            }
            catch (Exception ex)
            {
                Constants.logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs on the background thread started after a master load. Each screen is updated only
        /// if its window exists, and the calls receive BFExchange's dictionaries themselves, not
        /// copies.
        /// </summary>
        private void FillAllDictionaryinThread()
        {
            try
            {
                if (Constants.StrategySetting != null)
                    StrategySetting.StrategySettingControlView.UpdateScripMaster(Constants.StrategySetting, BFExchange.DicScripMasterByToken, BFExchange.ReverseScripMaster);
                if (Constants.AddScripWindow != null)
                    AddScrip.AddScripControlView.UpdateScripMaster(Constants.AddScripWindow, BFExchange.ExchangeName, BFExchange.DicScripMaster);
                if (Constants.BulkOrderControl != null)
                    BulkOrder.BulkOrderControlView.UpdateScripMaster(Constants.BulkOrderControl, Exchange.BSE.ToString(), BFExchange.ReverseScripMaster);
                if (Constants.AdminReportWindow != null)
                    AdminReport.AdminReportControlView.UpdateScripMaster(Constants.AdminReportWindow, Exchange.BSE.ToString(), BFExchange.ReverseScripMaster);

                // The panel views are filled last, after the individual windows.
                FillAllDictionaryThreadPanelViews();
            }
            catch (Exception ex)
            {
                Constants.logger.Error("FeedServerExchanges:FillAllDictionaryinThread()->" + ex.Message);
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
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

    public partial class FeedServerExchanges
    {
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
    }
}

namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.MarketDepth;

    public partial class FeedServerExchanges
    {
        public void MarketADS(MarketADS mktADS)
        {
            try
            {
                // The return value is assigned only to the local parameter, so callers keep their
                // own reference. Any effect comes from what SetADSData does to the object.
                mktADS = SetADSData(mktADS);
            }
            catch (StackOverflowException ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketADS : " + ".StackTrace->" + ex.StackTrace + "." + ex.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketADS : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void MarketStatus(Constants.ExCode xcode, string status)
        {
            try
            {
                // The previous BF status is captured before it is overwritten, so the message
                // board below can tell whether the status actually changed.
                string tradeBoardStatus = Constants.BFMktStatus;
                if (ScreenContolVariables.objTradeTigerDashBoard != null)
                {
                    TradeTigerDashBoard.SetMarketStatus(TradeTigerDashBoard.staticTradeTigerDashBoard, xcode, status);
                    // The stored status is updated only while the dashboard exists. With no
                    // dashboard, tradeBoardStatus stays stale and every later call looks like a
                    // change.
                    Constants.BFMktStatus = status;
                }
                // && binds tighter than ||, so this reads as "flag False" OR ("flag True" AND
                // status changed). The first event always posts a message. After that, only a
                // change posts one, and repeated identical statuses are suppressed.
                if (Constants.BFMkStatusOnMsgBoard == "False" || Constants.BFMkStatusOnMsgBoard == "True" && tradeBoardStatus != status)
                {
                    if (Constants.BFMkStatusOnMsgBoard == "False")
                    {
                        // After the first message the flag is latched to "True", so later messages
                        // depend only on a status change. Any flag value other than "False" or
                        // "True" suppresses messages entirely.
                        Constants.BFMkStatusOnMsgBoard = "True";
                    }

                    // The comparison ignores case and surrounding spaces. Any status other than
                    // OPEN, including an empty one, is shown in red. A null status throws here and
                    // is only logged.
                    if (status.Trim().ToUpper() == Constants.Status.OPEN.ToString().ToUpper())
                    {
                        ObjMsgBoard.SetMarketStatus("BF Market Status : " + status, Constants.GreenColor);
                    }
                    else
                    {
                        ObjMsgBoard.SetMarketStatus("BF Market Status : " + status, Constants.RedColor);
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void RnmMarketStatus(Constants.ExCode xcode, string status)
        {
            try
            {
                // This follows the same change-detection pattern as MarketStatus, but uses the RN
                // status and flag fields.
                string tradeBoardStatus = Constants.RNMktStatus;
                if (ScreenContolVariables.objTradeTigerDashBoard != null)
                {
                    TradeTigerDashBoard.SetMarketStatus(TradeTigerDashBoard.staticTradeTigerDashBoard, xcode, status);
                    Constants.RNMktStatus = status;
                }
                if (Constants.RNMkStatusOnMsgBoard == "False" || Constants.RNMkStatusOnMsgBoard == "True" && tradeBoardStatus != status)
                {
                    if (Constants.RNMkStatusOnMsgBoard == "False")
                    {
                        Constants.RNMkStatusOnMsgBoard = "True";
                    }

                    if (status.Trim().ToUpper() == Constants.Status.OPEN.ToString().ToUpper())
                    {
                        ObjMsgBoard.SetMarketStatus("RN Market Status : " + status, Constants.GreenColor);
                    }
                    else
                    {
                        ObjMsgBoard.SetMarketStatus("RN Market Status : " + status, Constants.RedColor);
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void NfMarketStatus(Constants.ExCode xcode, string status)
        {
            try
            {
                // This follows the same change-detection pattern as MarketStatus, but uses the NF
                // status and flag fields.
                string tradeBoardStatus = Constants.NFMktStatus;
                if (ScreenContolVariables.objTradeTigerDashBoard != null)
                {
                    TradeTigerDashBoard.SetMarketStatus(TradeTigerDashBoard.staticTradeTigerDashBoard, xcode, status);
                    Constants.NFMktStatus = status;
                }
                if (Constants.NFMkStatusOnMsgBoard == "False" || Constants.NFMkStatusOnMsgBoard == "True" && tradeBoardStatus != status)
                {
                    if (Constants.NFMkStatusOnMsgBoard == "False")
                    {
                        Constants.NFMkStatusOnMsgBoard = "True";
                    }

                    if (status.Trim().ToUpper() == Constants.Status.OPEN.ToString().ToUpper())
                    {
                        ObjMsgBoard.SetMarketStatus("NF Market Status : " + status, Constants.GreenColor);
                    }
                    else
                    {
                        ObjMsgBoard.SetMarketStatus("NF Market Status : " + status, Constants.RedColor);
                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("MarketStatus() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        [Obsolete("This method is obsolete. Call updateGraphFeedData1 instead.")]
        public void UpdateGraphFeedData(IVTickData _tick)
        {
            try
            {
                // The tick's ExToken is matched against "curEx:Price_Token" for each chart. Each
                // matching chart's CurrentBar is replaced with the last trade time and the LTP as
                // a float.
                foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // Convert.ToSingle narrows LTP, so a value like 1234.56789 keeps about seven
                    // significant digits.
                    if (item.Value.curEx + ":" + item.Value.Price_Token == _tick.ExToken)
                    {
                        item.Value.CurrentBar = new KeyValuePair<string, float>(_tick.LTT, Convert.ToSingle(_tick.LTP));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateGraphFeedData() : Error -" + ex.Message);
            }
        }

        public void UpdateMarketHours(string[] strArr)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    // Updates are dropped silently while the terminal object is null and are not
                    // queued for later.
                    TradeTigerConnector.updateExHours(ScreenContolVariables.TradeTigerTerminalObj, strArr);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketHours() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketHours() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdateScripNames(string[] strArr)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateScripNamesCodes(ScreenContolVariables.TradeTigerTerminalObj, strArr);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateScripNames() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateScripNames() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdateMarketWatchFeedData(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateMarketWatchDisplay(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdateMarketWatchCE1MList(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateMarketWatchDisplayCE1M(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdateMarketWatchMSList(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateMarketWatchDisplayMS(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMarketWatchFeedData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdatePriceAlert(string _Exchange, string _ExchToken, List<MarketSummaryData> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {

                    TradeTigerConnector.UpdatePriceAlert(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePriceAlert() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePriceAlert() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdateAdvMarketWatch(string _Exchange, string _ExchToken, List<MarketSummaryData> _lstMarketWatchData)
        {
            try
            {
                if (ScreenContolVariables.TradeTigerTerminalObj != null)
                {
                    TradeTigerConnector.UpdateActiveCustomAdvMarketWatch(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateAdvMarketWatch() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateAdvMarketWatch() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdateMultiLegData(List<string> _lstPositionTrackerToken)
        {
            try
            {
                // Unlike its siblings, this call passes TradeTigerTerminalObj without a null check
                // and relies on the callee's handling.
                TradeTigerConnector.GetDataForMultiLeg(ScreenContolVariables.TradeTigerTerminalObj, _lstPositionTrackerToken);
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMultiLegData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateMultiLegData() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void DepthPrmAndOldScripResponse(MarketDepthVO target)
        {
            try
            {
                // "M" selects depth forwarding. Any other TL value ignores the response entirely.
                if (target.TL == "M")// Checks either Normal or Strategy MarketDepth
                {
                    if (MarketDepthWindows.ContainsKey(target.TkSymbol))
                    {
                        MarketDepthControl mktDepthControl = GetMarketDepthControlInstance(this, target._Exchange, target._Token, target.TkSymbol);
                        if (mktDepthControl != null)
                        {
                            Parser.UpdateDepth(mktDepthControl, target.Depth);
                        }
                    }
                    // Strategy depth windows are keyed by token here, but by TkSymbol in
                    // DepthPrmAndOldScrip.
                    if (OpenStrategyDepthDic.ContainsKey(target._Token))
                    {
                        // eg is a shared field, not a local. Its earlier value survives when
                        // TryGetValue fails, and TryGetValue sets it to null or default in that
                        // case, so the null check is what skips the update.
                        bool isSucessToken = DicStgyMarketDepthCollection.TryGetValue(target._Token, out eg);
                        if (eg != null)
                        {
                            Parser.UpdateDepth(eg, target.Depth);
                        }

                    }
                }
            }
            catch (StackOverflowException exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("DepthPrmAndOldScripResponse() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);

            }
            catch (Exception exp)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("DepthPrmAndOldScripResponse() : " + ".StackTrace->" + exp.StackTrace + "." + exp.Message);
            }
        }

        public void UpdatePcrData(PCRUpdateData pcrUpdateData)
        {
            try
            {
                foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (item.Value.curEx + ":" + item.Value.Price_Token == pcrUpdateData.ExchangeToken)
                    {
                        // PCR is stored in GRP as a float on every chart whose "curEx:Price_Token"
                        // equals the exchange token.
                        item.Value.GRP = Convert.ToSingle(pcrUpdateData.PCR);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePcrData() : Error -" + ex.Message);
            }
        }

        public void UpdateOiData(OIUpdateData oiUpdateData)
        {
            try
            {
                foreach (KeyValuePair<string, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // A null oiUpdateData makes this a no-op, though the chart collection is still
                    // walked.
                    if (oiUpdateData != null)
                    {
                        if (item.Value.curEx + ":" + item.Value.Price_Token == oiUpdateData.ExchangeToken)
                        {
                            item.Value.GetOIDataForDataForLiveUpdate(oiUpdateData);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdateOiData() : Error -" + ex.Message);
            }
        }

        public void AdvMarketWatchSingnal(hequeTypes _Response, object _oVal)
        {
            // Hash types other than Offline and Online are ignored.
            switch (_Response)
            {
                case hequeTypes.Offline:
                    if (ScreenContolVariables.objAdvMarketWatch != null)
                    {
                        ScreenContolVariables.objAdvMarketWatch.ucAdvanceMarketwatch.StopStreaming();
                    }
                    break;
                case hequeTypes.Online:
                    if (ScreenContolVariables.objAdvMarketWatch != null)
                    {
                        ScreenContolVariables.objAdvMarketWatch.ucAdvanceMarketwatch.StartStreaming();
                    }
                    break;
            }
        }

        public void UpdatePriceFeed(IVTickData _tick)
        {
            try
            {
                #region Market Watch

                // Each consumer below is guarded by its own null or flag check. A closed window
                // only skips its own update and does not block the rest of the fan-out.
                if (Global.Constants.marketWatch == true)
                {

                    if (TradeTigerTerminalObj != null && TradeTigerTerminalObj._CustomAdvMktWatch != null)
                    {
                        new PriceFeedHandler().GetPriceFeedObjectAndUpdate(TradeTigerTerminalObj, _tick);
                    }

                }
                #endregion
                #region Open Order
                if (ScreenContolVariables.objTradeTigerAllPendingOrders != null)
                {
                    // This open-order update reads
                    // TradeTigerTerminalObj.objTradeTigerAllPendingOrders.DicAdvPendingOrder. The
                    // "Order Book" block below passes TradeTigerTerminalObj.DicAdvPendingOrder, so
                    // the same tick is sent to UpdatePriceFeedObjectsOpenOrders twice with
                    // different dictionaries.
                    new PriceFeedHandler().UpdatePriceFeedObjectsOpenOrders(TradeTigerTerminalObj.objTradeTigerAllPendingOrders.DicAdvPendingOrder, _tick);
                }
                #endregion
                #region Market depth
                if (MarketDepthWindows.ContainsKey(_tick.ExToken))
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsMktDepth(MarketDepthWindows[_tick.ExToken], _tick);
                }
                #endregion
                #region Watch List
                // DicWatchList is read only under SyncRootDic, so the ContainsKey check and the
                // indexer see the same dictionary state while other threads change it.
                lock (this.SyncRootDic)
                {
                    if (DicWatchList != null && DicWatchList.Count > 0)
                    {
                        if (DicWatchList.ContainsKey(_tick.ExToken))
                        {
                            new PriceFeedHandler().UpdatePriceFeedObjectsWatchList(DicWatchList[_tick.ExToken], _tick);
                        }
                    }
                }
                #endregion
                #region Single Watch List
                // This dereferences ScreenContolVariables.TradeTigerTerminalObj without a null
                // check. If the terminal is null, the exception is caught and logged, and every
                // later consumer for this tick is skipped.
                if (ScreenContolVariables.TradeTigerTerminalObj._SingleWatchWindow != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsSingleWatchWindow(_tick);
                }
                #endregion

                #region- alert -
                // The alert and pending-alert-order updates are both gated on _MilestonAlert being
                // non-null.
                if (ScreenContolVariables.TradeTigerTerminalObj._MilestonAlert != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsSetAlert(ScreenContolVariables.TradeTigerTerminalObj.dicMilestoneAlert, _tick);
                }
                #endregion
                #region- PendingAlertOrders -

                if (ScreenContolVariables.TradeTigerTerminalObj._MilestonAlert != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsPendingOrders(_tick);
                }

                #endregion

                #region- Stgy Squre Off Feed -
                // Strategy square-off prices update only while BIsGetATPLFeedForStgy is true and
                // the strategy price window exists.
                if (Global.Constants.BIsGetATPLFeedForStgy == true)
                {
                    if (ScreenContolVariables.TradeTigerTerminalObj != null && ScreenContolVariables.TradeTigerTerminalObj.ObjUCStgyPriceWindow != null)
                    {
                        new PriceFeedHandler().UpdatePriceFeedObjectStgy(ScreenContolVariables.TradeTigerTerminalObj.ObjUCStgyPriceWindow, _tick);
                    }

                }
                #endregion
                #region- Position Book Market Price -
                // Position book prices update only while BIsATpUpdate is true, and only for
                // ExTokens already present in dicPosition.
                if (Global.Constants.BIsATpUpdate == true)
                {
                    if (TradeTigerConnector.dicPosition != null)
                    {
                        if (TradeTigerConnector.dicPosition.ContainsKey(_tick.ExToken))
                        {
                            new PriceFeedHandler().UpdatePriceFeedObjectPositionBook(TradeTigerConnector.dicPosition[_tick.ExToken], _tick);
                        }
                    }
                }
                #endregion Position Book
                #region- Order Book -
                if (ScreenContolVariables.objTradeTigerAllPendingOrders != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsOpenOrders(TradeTigerTerminalObj.DicAdvPendingOrder, _tick);
                }

                #endregion
                #region Show Stock Ticker
                if (TradeTigerTerminalObj != null && TradeTigerTerminalObj.ObjShowStockTicker != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectShowStockTicker(TradeTigerTerminalObj, _tick);
                }
                #endregion
                #region Index

                if (TradeTigerTerminalObj != null && TradeTigerTerminalObj.ObjUCIndi != null)
                {
                    new PriceFeedHandler().UpdatePriceFeedObjectsUCIndi(TradeTigerTerminalObj.ObjUCIndi, _tick);
                }

                #endregion
                // For graph feed
                #region- 1 spider graph data -
                UpdateSpiderGraphData(_tick);
                #endregion
                #region TechnicalIndicator Data 
                // Every chart is walked on every tick, and one dispatcher callback is queued per
                // indicator. The work grows with charts times indicators, whichever scrip the tick
                // is for.
                foreach (KeyValuePair<String, GraphContainer> item in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    if (
                        item.Value != null && item.Value.m_technicalIndicatorCollection != null
                        && item.Value.m_technicalIndicatorCollection.Count > 0
                        )
                    {
                        foreach (TechnicalIndicatorView technicalIndicator in item.Value.m_technicalIndicatorCollection)
                        {
                            {
                                // Each indicator gets its own queued callback on the WPF
                                // dispatcher, so the recalculation runs later on the UI thread,
                                // after this method has returned. Exceptions thrown inside the
                                // callback are therefore not caught by the surrounding try block.
                                // The captured item and _tick are read when the callback runs.
                                Application.Current.Dispatcher.BeginInvoke(new Action(delegate
                                {
                                    int filterScriptCount = 0;

                                    if (item.Value != null && item.Value.GraphPanel != null && item.Value.GraphPanel.dc_RTDataPanel != null)
                                    {
                                        // new bool() is false, so the flag starts cleared for
                                        // every indicator pass. It is set to true only when a
                                        // script or LineAddIndi line on this chart matches the
                                        // tick. A true value stops the plain graph-token check
                                        // below from recalculating the same indicator twice.
                                        item.Value.ScriptesCustomIndicator = new bool();
                                        foreach (ChartingBuilder.MachineTrans.DataInterface.IDataLine chartLine in item.Value.GraphPanel.dc_RTDataPanel.AllDataLines)
                                        {
                                            if (chartLine is ChartingBuilder.RtData.ChartingDataLines)
                                            {
                                                // BasketIndex lines also pass this check, but the
                                                // next line casts every match to TechIndiScript. A
                                                // BasketIndex that is not a TechIndiScript throws
                                                // InvalidCastException inside the dispatcher
                                                // callback.
                                                if (chartLine.DataLine is DataServices.TechIndiScript || chartLine.DataLine is DataServices.BasketIndex)
                                                {
                                                    filterScriptCount = filterScriptCount + 1;

                                                    ChartingBuilder.RtData.ChartingDataLines chartTechLine = ((ChartingBuilder.RtData.ChartingDataLines)chartLine);
                                                    TechIndiScript techIndiInd = (TechIndiScript)chartTechLine.DataLine;
                                                    if (techIndiInd != null)
                                                    {

                                                        // Script lines are matched by building
                                                        // "exchange:token" from their parts. This is the
                                                        // same shape as _tick.ExToken and as the curEx + ":"
                                                        // + Price_Token keys used elsewhere in this class.
                                                        if (_tick.ExToken == techIndiInd.ExchangeCode + ":" + techIndiInd.Token)
                                                        {
                                                            item.Value.ScriptesCustomIndicator = true;

                                                            if (technicalIndicator is RelativeStrengthIndexData)
                                                            {

                                                                RelativeStrengthIndexData rsiData = (RelativeStrengthIndexData)technicalIndicator;
                                                                float Price;

                                                                // RSI gets the live price only when the script's
                                                                // token equals the chart's own GraphToken. For any
                                                                // other scrip the price passed is 0 and the tick's
                                                                // ExToken is still supplied. Changing this alters
                                                                // what CalculateAvgRSI receives for secondary
                                                                // scrips.
                                                                if (techIndiInd.Token == item.Value.GraphToken)
                                                                    Price = (float)Convert.ToDouble(_tick.LTP);
                                                                else
                                                                    Price = 0;
                                                                // CalculateAvgRSI must run before CalculateRsiValue,
                                                                // because the value step reads the averages updated
                                                                // from this price.
                                                                rsiData.CalculateAvgRSI(Price, _tick.ExToken);
                                                                rsiData.CalculateRsiValue();
                                                            }
                                                            else
                                                            {
                                                                technicalIndicator.Calculate();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // LineAddIndi lines are scanned only when no script or
                                        // basket line matched. So a chart whose TechIndiScript
                                        // already consumed this tick does not also recalculate
                                        // through a LineAddIndi line.
                                        if (item.Value.ScriptesCustomIndicator == false)
                                        {
                                            foreach (ChartingBuilder.MachineTrans.DataInterface.IDataLine chartLine in item.Value.GraphPanel.dc_RTDataPanel.AllDataLines)
                                            {
                                                if (chartLine is ChartingBuilder.RtData.ChartingDataLines)
                                                {
                                                    if (chartLine.DataLine is DataServices.LineAddIndi)
                                                    {
                                                        filterScriptCount = filterScriptCount + 1;

                                                        ChartingBuilder.RtData.ChartingDataLines chartTechLine = ((ChartingBuilder.RtData.ChartingDataLines)chartLine);
                                                        LineAddIndi techIndiInd = (LineAddIndi)chartTechLine.DataLine;
                                                        if (techIndiInd != null)
                                                        {
                                                            // Unlike script lines, LineAddIndi.Token is compared
                                                            // directly against the whole ExToken, so it is
                                                            // expected to already hold the "exchange:token"
                                                            // form.
                                                            if (_tick.ExToken == techIndiInd.Token)
                                                            {
                                                                item.Value.ScriptesCustomIndicator = true;

                                                                if (technicalIndicator is RelativeStrengthIndexData)
                                                                {

                                                                    RelativeStrengthIndexData rsiData = (RelativeStrengthIndexData)technicalIndicator;
                                                                    float Price;

                                                                    if (techIndiInd.Token == item.Value.GraphToken)
                                                                        Price = (float)Convert.ToDouble(_tick.LTP);
                                                                    else
                                                                        Price = 0;
                                                                    rsiData.CalculateAvgRSI(Price, _tick.ExToken);
                                                                    rsiData.CalculateRsiValue();
                                                                }
                                                                else
                                                                {
                                                                    technicalIndicator.Calculate();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // This is the fallback when no custom line matched. The
                                    // indicator is recalculated only for ticks of the chart's own
                                    // GraphToken, using the full LTP.
                                    if (item.Value.ScriptesCustomIndicator == false)
                                    {

                                        if (_tick.ExToken == item.Value.GraphToken)
                                        {

                                            if (technicalIndicator is RelativeStrengthIndexData)
                                            {

                                                RelativeStrengthIndexData rsiData = (RelativeStrengthIndexData)technicalIndicator;
                                                float Price;

                                                Price = (float)Convert.ToDouble(_tick.LTP);
                                                rsiData.CalculateAvgRSI(Price, _tick.ExToken);
                                                rsiData.CalculateRsiValue();
                                            }
                                            else
                                            {
                                                technicalIndicator.Calculate();
                                            }
                                        }
                                    }

                                    // ZeroLagIndicator is recalculated on every tick for every
                                    // chart, matched or not. This may add a second Calculate call
                                    // on top of one made above. The match is by type name string,
                                    // so renaming the class silently stops this.
                                    if (technicalIndicator.GetType().Name == "ZeroLagIndicator")
                                    {
                                        ((ZeroLagIndicator)technicalIndicator).Calculate();
                                    }
                                }));
                            }
                        }
                    }
                    // For graph feed
                    #region- 1 spider graph data -
                    UpdateSpiderGraphData(_tick);
                    #endregion
                }
                #endregion
            }
            catch (Exception e)
            {
                Logger.Logger.GetInstance.WriteFeedErrorLog("UpdatePriceFeed" + e.Message);
            }
        }

        /// <summary>
        /// These mutual-fund and OHLCV forwarders have no try/catch, so exceptions from the
        /// connector propagate to the feed caller.
        /// </summary>
        public void UpdateMFMarketWatchFeedData(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            if (ScreenContolVariables.TradeTigerTerminalObj != null)
            {
                TradeTigerConnector.UpdateMFMarketWatchDisplay(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
            }
        }

        public void UpdateMFAdvMarketWatch(string _Exchange, string _ExchToken, List<object[]> _lstMarketWatchData)
        {
            if (ScreenContolVariables.TradeTigerTerminalObj != null)
            {
                TradeTigerConnector.UpdateMFActiveCustomAdvMarketWatch(ScreenContolVariables.TradeTigerTerminalObj, _Exchange, _ExchToken, _lstMarketWatchData);
            }
        }

        public void UpdateOHLCVData(string[] strArr)
        {
            if (ScreenContolVariables.TradeTigerTerminalObj != null)
            {
                TradeTigerConnector.UpdateOHLCVData(ScreenContolVariables.TradeTigerTerminalObj, strArr);
            }
        }
    }
}

namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using FeedStructures;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MarketDepth;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.TraderLibrary;
    using Pelralix.TradeTiger.Tools;

    public partial class FeedServerExchanges
    {
		private void RNExchange_OnIVTickDataUpdation(object sender, IVTickData tickData)
		{
			// The tick is captured in a closure so that a re-queued call can replay the same data
			// later through the dispatcher.
			FeedServerExchanges.QST closure = new FeedServerExchanges.QST();
			closure.bjl = tickData;
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				// When the check above fails, the work is queued at Normal priority and this call
				// returns at once, so the graph loop below runs only on the path that does not
				// queue.
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				return;
			}
			try
			{
				Dictionary<string, GraphContainer>.Enumerator enumerator = global::A.KVV.A(global::A.JIU.A(global::A.CHU.A()).DicGraphCollection);
				try
				{
					while (global::A.EVV.A(ref enumerator))
					{
						KeyValuePair<string, GraphContainer> graph = global::A.JVV.A(ref enumerator);
						// A graph receives the IV point only when both of its key parts match the
						// tick. A match on one part alone is ignored.
						if (global::A.DKU.A(global::A.PAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.SFAB.A(closure.bjl)))
						{
							if (global::A.DKU.A(global::A.QAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.RFAB.A(closure.bjl)))
							{
								global::A.OFAB.A(global::A.GVV.A(ref graph), new KeyValuePair<string, float>(global::A.QFAB.A(closure.bjl), global::A.HLU.A(global::A.PFAB.A(closure.bjl))));
							}
						}
					}
				}
				finally
				{
					// The enumerator is disposed in finally, so it is released even when a graph
					// update throws.
					enumerator.Dispose();
				}
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string message = global::A.ADU.A(65306);
				Exception error = ex;
				string details;
				// When there is no exception object, the details are left null and only the
				// message is logged.
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}
				logger.F(global::A.EJU.A(message, details));
			}
		}

		/// <summary>
		/// This handler takes the same path as the other summary handlers: it queues the work, or
		/// it forwards the data to the summary window when that window exists.
		/// </summary>
		private void RNExchange_OnAdvMarketSummaryCompletedByte(object sender, string exchange, string summaryType, System.Collections.Generic.List<object[]> rows)
		{
			FeedServerExchanges.RST closure = new FeedServerExchanges.RST();
			closure.bjm = exchange;
			closure.B = summaryType;
			closure.bjn = rows;
			try
			{
				// Unlike the tick handlers, this one has no early return. The else branch keeps
				// the queued path from also running the update.
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						// The summary window may not be open. In that case the rows are dropped
						// and nothing is logged.
						if (global::A.CPX.B(global::A.CHU.A()) != null)
						{
							global::A.UFAB.A(global::A.CPX.B(global::A.CHU.A()), closure.bjm, closure.B, closure.bjn);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.EJU.A(global::A.ADU.A(65333), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(65360), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.EJU.A(global::A.ADU.A(65387), global::A.MEU.A(ex)));
			}
		}

		private void RNExchange_OnBasicMarketSummaryCompletedByte(object sender, string exchange, string summaryType, List<MarketSummaryData> summaries)
		{
			FeedServerExchanges.SST closure = new FeedServerExchanges.SST();
			closure.bjo = exchange;
			closure.B = summaryType;
			closure.bjp = summaries;
			try
			{
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						if (global::A.CPX.B(global::A.CHU.A()) != null)
						{
							global::A.TFAB.A(global::A.CPX.B(global::A.CHU.A()), closure.bjo, closure.B, closure.bjp);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(ex), global::A.ADU.A(61905), global::A.MEU.A(ex)));
			}
		}

		private void RNExchange_OnIndicesComplete(object sender, MarketIndex index)
		{
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				// No return follows the queueing call, so the index check below also runs on the
				// calling thread.
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, FeedServerExchanges.b.bfq ?? (FeedServerExchanges.b.bfq = new System.Threading.ThreadStart(FeedServerExchanges.b.ber.Q)));
			}
			// The index is forwarded only while the target checked here is non-null.
			if (global::A.VZX.B(global::A.CHU.A()) != null)
			{
				this.A(index);
			}
		}

		private void RNExchange_OnExchangeMessage(object sender, Constants.ExCode exCode, string message)
		{
			FeedServerExchanges.TST closure = new FeedServerExchanges.TST();
			closure.bjq = exCode;
			closure.bjr = message;
			// SwingTraderPro ignores exchange messages completely. The check comes before any
			// queueing, so nothing reaches the dispatcher.
			if (Constants.AppID == Constants.AppIDs.SwingTraderPro)
			{
				return;
			}
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
			}
			else
			{
				try
				{
					if (global::A.BPV.A(global::A.CHU.A()) != null)
					{
						global::A.MHAB.A(global::A.QHU.A(), closure.bjq, closure.bjr);
					}
				}
				catch (StackOverflowException overflow)
				{
					global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
				}
				catch (Exception error)
				{
					global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
				}
			}
		}

		private void RNExchange_OnMarketDepth(object sender, MarketDepthVO depth)
		{
			FeedServerExchanges.UST closure = new FeedServerExchanges.UST();
			closure.bjs = this;
			closure.bjt = depth;
			// bju refers to the same depth object as bjt. Both names are used below for that one
			// instance.
			closure.bju = closure.bjt;
			try
			{
				// The lookup key is built from two depth fields before any dispatching, so the
				// queued closure carries the key that was already computed.
				closure.bjv = global::A.EJU.A(global::A.QHAB.A(closure.bjt), global::A.RHAB.A(closure.bjt));
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						// The depth view is updated only when its collection contains the key. The
						// strategy view below is checked separately, so one update may go to both
						// views.
						if (global::A.OCW.A(global::A.QTV.B(global::A.CHU.A()), closure.bjv))
						{
							global::A.ACW.A(global::A.SHAB.A(this, global::A.QHAB.A(closure.bjt), global::A.RHAB.A(closure.bjt), closure.bjv), closure.bju);
						}

						if (global::A.ZGU.A(global::A.BQY.B(global::A.CHU.A()), global::A.RHAB.A(closure.bjt)))
						{
							global::A.ACW.A(global::A.OBW.A(DicStgyMarketDepthCollection, global::A.RHAB.A(closure.bjt)), closure.bju);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}

				// This graph loop sits outside the dispatch branch, so it runs on every call,
				// including calls that have just queued the UI update.
				try
				{
					Dictionary<string, GraphContainer>.Enumerator enumerator = global::A.KVV.A(global::A.JIU.A(global::A.CHU.A()).DicGraphCollection);
					try
					{
						while (global::A.EVV.A(ref enumerator))
						{
							KeyValuePair<string, GraphContainer> graph = global::A.JVV.A(ref enumerator);
							if (global::A.DKU.A(global::A.PAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.RHAB.A(closure.bjt)))
							{
								if (global::A.DKU.A(global::A.QAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.QHAB.A(closure.bjt)))
								{
									global::A.PHAB.A(global::A.GVV.A(ref graph), closure.bjt);
								}
							}
						}
					}
					finally
					{
						enumerator.Dispose();
					}
				}
				catch (Exception graphError)
				{
					// Graph failures are caught here so that the two forwards after this block
					// still run.
					global::A.WBU.A().A(graphError);
				}

				// These two forwards also run on both paths and receive the same depth instance as
				// the views.
				global::A.OHAB.A(global::A.TJV.A(), closure.bju);
				global::A.NHAB.A(global::A.YGW.A(), closure.bju);
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(ex), global::A.ADU.A(61905), global::A.MEU.A(ex)));
			}
		}

		/// <summary>
		/// Ticks are not marshalled. Every consumer below receives the tick on the thread that
		/// raised the event, in the order written.
		/// </summary>
		private void RNExchange_OnTick(object sender, Tick tick)
		{
			try
			{
				if (global::A.CHU.A().BulkOrderControl != null)
				{
					global::A.RTX.A(global::A.CHU.A().BulkOrderControl, tick);
				}

				// The new order control and the F&O report queue are fed only when their feature
				// flags are set.
				if (Constants.IsNewOrderControl)
				{
					if (global::A.DEV.B(global::A.CHU.A()) != null)
					{
						global::A.YGV.A(global::A.DEV.B(global::A.CHU.A()), tick);
					}
				}

				if (Constants.IsNewFOReport)
				{
					if (global::A.NSU.A() != null)
					{
						// On the report path the tick is handed to oFeedQueue rather than
						// processed here.
						global::A.VVX.A(global::A.NSU.A().oFeedQueue, tick);
					}
				}

				if (global::A.ETW.B(global::A.CHU.A()) != null)
				{
					global::A.XIY.A(global::A.ETW.B(global::A.CHU.A()), tick);
				}

				global::A.TVX.A(global::A.MIV.A(), tick);
				if (global::A.GAV.B(global::A.CHU.A()) != null)
				{
					global::A.DHAB.A(global::A.CHU.A(), tick);
				}

				global::A.CYU.A(global::A.RXU.A(), tick);
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string message = global::A.ADU.A(65418);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(message, details));
			}
		}

		private void RNExchange_OnAdvMarketSummaryCompleted(object sender, string[] fields)
		{
			FeedServerExchanges.VST closure = new FeedServerExchanges.VST();
			closure.bjw = fields;
			try
			{
				if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
				{
					DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				}
				else
				{
					try
					{
						if (global::A.CPX.B(global::A.CHU.A()) != null)
						{
							global::A.CHAB.A(global::A.CPX.B(global::A.CHU.A()), closure.bjw);
						}
					}
					catch (StackOverflowException overflow)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62427), global::A.PEU.A(overflow), global::A.ADU.A(61905), global::A.MEU.A(overflow)));
					}
					catch (Exception error)
					{
						global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(error), global::A.ADU.A(61905), global::A.MEU.A(error)));
					}
				}
			}
			catch (Exception ex)
			{
				global::A.WBU.A().F(global::A.CEU.A(global::A.ADU.A(62546), global::A.PEU.A(ex), global::A.ADU.A(61905), global::A.MEU.A(ex)));
			}
		}

		private void RNExchange_OnLMasterCompleted(object sender, string message)
		{
			try
			{
				// The reference folder and two fixed names make up the file path. The count is
				// logged only when the load call returns true.
				string filePath = global::A.YKU.A(global::A.EJU.A(global::A.TXV.A(Pelralix.TradeTiger.Tools.FoldersPath.Reference), global::A.ADU.A(65439)), global::A.ADU.A(3140));
				if (global::A.FHAB.A(this.RNExchange, filePath))
				{
					A.WBU logger = global::A.WBU.A();
					string text = global::A.ADU.A(65470);
					int count = global::A.CYV.A(global::A.EHAB.A(this.RNExchange));
					logger.D(global::A.EJU.A(text, global::A.TIU.A(ref count)));
				}
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string text = global::A.ADU.A(65565);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(text, details));
			}
		}

		private void RNExchange_OnMarketWatch(object sender, MarketWatchVO marketWatch)
		{
			this.A(marketWatch, global::A.ADU.A(9786));
		}

		private void RNExchange_OnMasterProgress(object sender, string message)
		{
			global::A.KHAB.A(global::A.CHU.A().MasterDownloaderWindow, global::A.ADU.A(9786), message);
		}

		private void RNExchange_OnMasterCompleted(object sender, char sourceFlag, int count, string message)
		{
			try
			{
				// Any flag other than 'F' is replaced with the message-board flag before it is
				// shown or logged.
				if (sourceFlag != 'F')
				{
					sourceFlag = Constants.ScripMasterSourceFlagForMessageBoard;
				}

				// SwingTraderPro stops here, after the flag is normalised. No master is saved and
				// no window is refreshed.
				if (Constants.AppID == Constants.AppIDs.SwingTraderPro)
				{
					return;
				}

				// The same message goes to two outputs, the first call and the log.
				global::A.MHU.A(global::A.YEU.A(new string[] { global::A.ADU.A(65586), global::A.GKX.A(ref sourceFlag), global::A.ADU.A(63007), global::A.TIU.A(ref count), global::A.ADU.A(63012) }));
				global::A.WBU.A().D(global::A.YEU.A(new string[] { global::A.ADU.A(65586), global::A.GKX.A(ref sourceFlag), global::A.ADU.A(63007), global::A.TIU.A(ref count), global::A.ADU.A(63012) }));
				global::A.KHAB.A(global::A.CHU.A().MasterDownloaderWindow, global::A.ADU.A(9786), global::A.ADU.A(50355));
				Dictionary<string, CurrencyScripMaster> scripMaster = this.RNExchange.DicScripMaster;
				long version = global::A.MKU.B(this.RNExchange);
				bool saved = global::A.MUW.A(scripMaster, global::A.NOV.A(ref version), global::A.OUW.A(), this.RNExchange.ReverseScripMaster);
				// The step that runs only when EnableResearch is set comes before the fixed
				// refresh sequence.
				if (global::A.WXU.A().EnableResearch)
				{
					CB();
				}

				this.A();
				DB();
				G();
				EB();
				// The scrip windows are refreshed on a separate named thread that is started here,
				// so this handler does not wait for that refresh.
				System.Threading.Thread updateThread = global::A.NVX.A(new System.Threading.ThreadStart(UpdateNRScripWindows));
				global::A.UHU.A(updateThread, global::A.ADU.A(65675));
				global::A.THU.A(updateThread, true);
				global::A.SHU.A(updateThread);
				// These shared references are set after the worker starts. The worker reads
				// RNExchange directly, not these fields.
				MarketData.NRScripmaster = this.RNExchange.DicScripMaster;
				MarketData.ReverseNRScripMaster = this.RNExchange.ReverseScripMaster;
				if (global::A.CHU.A().AddScripWindow != null)
				{
					global::A.LUW.A(global::A.CHU.A().AddScripWindow, global::A.NKU.B(this.RNExchange), this.RNExchange.DicScripMaster);
				}

				global::A.TIAB.A(this.RNExchange.DicScripMaster);
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string text = global::A.ADU.A(65706);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(text, details));
			}

			// This call sits in its own try, so it still runs when the master handling above
			// failed.
			try
			{
				global::A.NHV.A(Pelralix.TradeTiger.Global.Exchange.NR, global::A.PHV.A(), this.RNExchange.ReverseScripMaster);
			}
			catch (Exception ex)
			{
				global::A.WBU.A().A(ex);
			}
		}

		private void RNExchange_OnAddInMasterWindow(object sender, MasterDateItem item, bool isAdded)
		{
			global::A.JDAB.A(global::A.CHU.A().MasterDownloaderWindow, item, isAdded);
		}

		/// <summary>
		/// Unlike the downloaded-master path, this path posts no message, skips EB and the final
		/// call with the master, and sets the shared references after the add-scrip window has been
		/// refreshed.
		/// </summary>
		private void RNExchange_OnMasterCompletedFromFile(object sender, char sourceFlag, int count, string message)
		{
			try
			{
				Dictionary<string, CurrencyScripMaster> scripMaster = this.RNExchange.DicScripMaster;
				long version = global::A.MKU.B(this.RNExchange);
				bool saved = global::A.MUW.A(scripMaster, global::A.NOV.A(ref version), global::A.OUW.A(), this.RNExchange.ReverseScripMaster);
				if (global::A.WXU.A().EnableResearch)
				{
					CB();
				}

				this.A();
				DB();
				G();
				System.Threading.Thread updateThread = global::A.NVX.A(new System.Threading.ThreadStart(UpdateNRScripWindows));
				global::A.UHU.A(updateThread, global::A.ADU.A(65675));
				global::A.THU.A(updateThread, true);
				global::A.SHU.A(updateThread);
				if (global::A.CHU.A().AddScripWindow != null)
				{
					global::A.LUW.A(global::A.CHU.A().AddScripWindow, global::A.NKU.B(this.RNExchange), this.RNExchange.DicScripMaster);
				}

				MarketData.NRScripmaster = this.RNExchange.DicScripMaster;
				MarketData.ReverseNRScripMaster = this.RNExchange.ReverseScripMaster;
			}
			catch (Exception ex)
			{
				global::A.WBU.A().A(ex);
			}

			try
			{
				global::A.NHV.A(Pelralix.TradeTiger.Global.Exchange.NR, global::A.PHV.A(), this.RNExchange.ReverseScripMaster);
			}
			catch (Exception ex)
			{
				global::A.WBU.A().A(ex);
			}
		}

		/// <summary>
		/// This method runs on the worker thread started by the master handlers, so every window it
		/// touches is called from that thread.
		/// </summary>
		private void UpdateNRScripWindows()
		{
			try
			{
				if (global::A.ACV.B(global::A.CHU.A()) != null)
				{
					// Each window is refreshed only if it is currently open. The order is fixed
					// and AB runs last.
					global::A.BIW.A(global::A.ACV.B(global::A.CHU.A()), global::A.EGAB.A(this.RNExchange), this.RNExchange.ReverseScripMaster);
				}

				if (global::A.CHU.A().AddScripWindow != null)
				{
					global::A.LUW.A(global::A.CHU.A().AddScripWindow, global::A.NKU.B(this.RNExchange), this.RNExchange.DicScripMaster);
				}

				if (global::A.CHU.A().BulkOrderControl != null)
				{
					global::A.HVW.A(global::A.CHU.A().BulkOrderControl, global::A.ADU.A(65731), this.RNExchange.ReverseScripMaster);
				}

				if (global::A.CHU.A().AdminReportWindow != null)
				{
					global::A.ETX.A(global::A.CHU.A().AdminReportWindow, global::A.ADU.A(19324), this.RNExchange.ReverseScripMaster);
				}

				AB();
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string text = global::A.ADU.A(65742);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(text, details));
			}
		}

		private void InitializeNFExchange()
		{
			// Initialisation happens once. Later calls do nothing while NFExchange is set.
			if (this.NFExchange == null)
			{
				this.NFExchange = global::A.ZIAB.A();
				// SwingTraderPro configures the feed and returns without attaching any handlers or
				// making the final call below.
				if (Constants.AppID == Constants.AppIDs.SwingTraderPro)
				{
					global::A.YIAB.A(Constants.TradeStatus.SwingTrader);
					global::A.OCAB.A(this.NFExchange, Constants.ExCode.NC, global::A.ADU.A(9766), global::A.ADU.A(18740), 1, 1, 1, 1, 1);
					return;
				}

				global::A.OCAB.A(this.NFExchange, Constants.ExCode.NC, global::A.ADU.A(9766), global::A.ADU.A(18740), 1, 1, 1, 1, 1);
				global::A.LFAB.A(this.NFExchange, new FeedExchange.OnIndicesCompleteHandler(F));
				global::A.JFAB.A(this.NFExchange, new FeedExchange.OnLoggerHandler(CB));
				global::A.IFAB.A(this.NFExchange, new FeedExchange.OnMarketDepthHandler(F));
				global::A.HFAB.A(this.NFExchange, new FeedExchange.OnMarketStatusChangeHandler(F));
				global::A.GFAB.A(this.NFExchange, new FeedExchange.OnMarketSummaryCompletedHandler(this.C));
				global::A.FFAB.A(this.NFExchange, new FeedExchange.OnAdvMarketSummaryCompletedHandler(G));
				global::A.CFAB.A(this.NFExchange, new FeedExchange.OnAdvMarketSummaryCompletedHandlerByte(E));
				global::A.EFAB.A(this.NFExchange, new FeedExchange.OnErrorMessageHandler(Q));
				global::A.BFAB.A(this.NFExchange, new FeedExchange.OnBasicMarketSummaryCompletedHandlerByte(E));
				global::A.ZEAB.A(this.NFExchange, new FeedExchange.OnMarketWatchHandler(F));
				global::A.YEAB.A(this.NFExchange, new FeedExchange.OnMasterCompletedHandler(L));
				global::A.XEAB.A(this.NFExchange, new FeedExchange.OnMasterCompletedFromFileHandler(K));
				global::A.WEAB.A(this.NFExchange, new FeedExchange.OnMasterProgressHandler(BB));
				global::A.NCAB.A(this.NFExchange, new FeedExchange.OnScripMasterVersionUpdateHandler(G));
				global::A.VEAB.A(this.NFExchange, new FeedExchange.OnADSCompleteHandler(F));
				global::A.TEAB.A(this.NFExchange, new FeedExchange.OnLMasterCompletedHandler(AB));
				global::A.SEAB.A(this.NFExchange, new FeedExchange.OnLMasterProgressHandler(Z));
				global::A.REAB.A(this.NFExchange, new FeedExchange.OnAddInMasterWindowHandler(F));
				global::A.AFAB.A(this.NFExchange, new FeedExchange.OnActionWatchdHandler(E));
				global::A.QEAB.A(this.NFExchange, new FeedExchange.OnTickQueryDataHandler(E));
				global::A.PEAB.A(this.NFExchange, new FeedExchange.OnGraphHeadDataHanlder(F));
				global::A.HCAB.A(this.NFExchange, new FeedExchange.OnExchangeMessageHanlder(F));
				global::A.OEAB.A(this.NFExchange, new FeedExchange.OnGraphIntradayRequestHandler(Y));
				global::A.NEAB.A(this.NFExchange, new FeedExchange.OnRelativeStrengthHandler(this.A));
				global::A.MEAB.A(this.NFExchange, new FeedExchange.OnAlertToTradeHandler(NCExchange_OnAlertToTrade));
				global::A.LEAB.A(this.NFExchange, new FeedExchange.OnIVTickDataUpdationHandler(F));
				global::A.CCAB.A(this.NFExchange, new FeedExchange.OnHeckylDataUpdatedHandler(G));
				global::A.HIAB.A(this.NFExchange, new FeedExchange.OnOIDataUpdateHandler(this.B));
				global::A.XIAB.A(this.NFExchange, new FeedExchange.OnPCRDataUpdateHandler(NFExchange_OnPCRDataUpdate));
				global::A.DFAB.A(this.NFExchange, new FeedExchange.OnDOCFCompletedHandler(this.C));
				global::A.WIAB.A(this.NFExchange, new FeedExchange.OnFOBigTradeDataHanlder(this.B));
				global::A.VIAB.A(this.NFExchange, new FeedExchange.OnFOCircuitDataHanlder(this.A));
				global::A.UHAB.A(this.NFExchange, new FeedExchange.OnAllDFTServerResponseCompletedHandler(NFExchange_OnAllDFTServerResponseCompleted));
				global::A.UIAB.A(this.NFExchange, new FeedExchange.OnAggregateOIResponseHandler(this.C));
				global::A.ZBAB.A(this.NFExchange, new FeedExchange.OnOISRDataCompletedHandler(this.A));
				global::A.YBAB.A(this.NFExchange, new FeedExchange.OnTotalOIDataCompletedHandler(this.A));
				global::A.XBAB.A(this.NFExchange, new FeedExchange.OnTotalOIDataCompletedHandler(this.B));
				// This call comes only after every handler has been attached.
				global::A.WBAB.A(this.NFExchange);
			}
		}

		private void NFExchange_OnAllDFTServerResponseCompleted(object sender, object response, string message)
		{
			// The sender must be a DFTDerivativeScripMaster array. Any other sender throws
			// InvalidCastException here.
			global::A.CHU.A().A((DFTDerivativeScripMaster[])sender);
		}

		private void A(Tick tick)
		{
			// The constant 2 is passed through unchanged with each tick.
			global::A.AJAB.A(global::A.CHU.A(), tick, 2);
		}

		private void B(Tick tick)
		{
			if (global::A.DEV.B(global::A.CHU.A()) != null)
			{
				global::A.AHV.A(global::A.DEV.B(global::A.CHU.A()), tick);
			}

			if (global::A.CHU.A().AdvanceBulkOrderWindow != null)
			{
				global::A.ZGV.A(global::A.CHU.A().AdvanceBulkOrderWindow, tick);
			}
		}

		private void NFExchange_OnPCRDataUpdate(object sender, PCRUpdateData pcrData)
		{
			FeedServerExchanges.WST closure = new FeedServerExchanges.WST();
			closure.bjx = pcrData;
			// PCR data follows the same pattern as IV ticks: it is queued and returns, or it
			// updates only the graphs whose two key parts both match.
			if (global::A.ODV.A(global::A.WWU.A(global::A.QHU.A())) != global::A.KDU.A())
			{
				DispatcherOperation operation = global::A.CCV.A(global::A.WWU.A(global::A.QHU.A()), DispatcherPriority.Normal, new System.Threading.ThreadStart(closure.A));
				return;
			}
			try
			{
				Dictionary<string, GraphContainer>.Enumerator enumerator = global::A.KVV.A(global::A.JIU.A(global::A.CHU.A()).DicGraphCollection);
				try
				{
					while (global::A.EVV.A(ref enumerator))
					{
						KeyValuePair<string, GraphContainer> graph = global::A.JVV.A(ref enumerator);
						if (global::A.DKU.A(global::A.PAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.EJAB.A(closure.bjx)))
						{
							if (global::A.DKU.A(global::A.QAV.A(global::A.HVV.A(global::A.GVV.A(ref graph))), global::A.DJAB.A(closure.bjx)))
							{
								global::A.BJAB.A(global::A.GVV.A(ref graph), global::A.HLU.A(global::A.CJAB.A(closure.bjx)));
							}
						}
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			catch (Exception ex)
			{
				A.WBU logger = global::A.WBU.A();
				string message = global::A.ADU.A(65757);
				Exception error = ex;
				string details;
				if (ex == null)
				{
					details = null;
				}
				else
				{
					details = global::A.SDU.A(error);
				}

				logger.F(global::A.EJU.A(message, details));
			}
		}
    }
}

namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.MarketDepth;
    using Pelralix.TradeTiger.Ticker;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Pushes a touchline tick to every open chart for the same scrip and interval. It also
        /// refreshes the tool-window title with the latest LTP and percent change. Errors are
        /// logged, not rethrown, so one failing chart does not stop the feed handler.
        /// </summary>
        private void UpdateGraphContainers(MarketWatchVO touchlineVO, string interval)
        {
            try
            {
                foreach (KeyValuePair<string, GraphContainer> item in MainWindow.Reference.ChartManager.DicGraphCollection)
                {
                    if (item.Value != null && item.Value.ScripDetails.ScripKey == touchlineVO.Tick.ScripCode && item.Value.ScripDetails.Interval == interval)
                    {
                        bool isLock = false;
                        // Charts that are still loading or are paused receive the tick with isLock
                        // set. The chart itself decides how a locked update is applied.
                        if (item.Value.IsLoadChartContainer || item.Value.IsPaused)
                        {
                            isLock = true;
                        }

                        // Only charts hosted directly in a ToolWindow get a title update. The tick
                        // is still applied when the parent is something else.
                        ToolWindow toolWindow = item.Value.Parent as ToolWindow;
                        if (toolWindow != null)
                        {
                            toolWindow.Title = string.Format(Constants.ChartToolBars, interval, item.Value.ChartType, touchlineVO.Tick.ScripName, touchlineVO.Tick.LTP, touchlineVO.Tick.PerChange);
                        }
                        item.Value.UpdateTick(touchlineVO.Tick, isLock);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Logger.GetInstance.WriteErrorLog("Exception in chart update : " + e.StackTrace);
            }
        }

        /// <summary>
        /// Marks the last focused market watch as having finished its sort feed response and
        /// notifies the UI. Field 10 of the CSV is only logged. If the focused watch is not
        /// registered, only the log line is written.
        /// </summary>
        private void OnSortFeedResponseCompleted(string[] CSVValues)
        {
            string NumMWRows = CSVValues[10];
            if (DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
            {
                DicMarketWatchCollection[Constants.LastFocusedMarketWatch].isSortFeedResponseCompleted = true;
                MainWindow.Reference.UiEventOnSortFeedResponseStatusChange(DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);
            }
            Logger.Logger.GetInstance.WriteLog("**************************************************NumMWRows***************************************************************** : " + NumMWRows);
        }

        private void OnSortFeedIndexReceived(string[] CSVValues)
        {
            // The sort-feed index run is treated as complete once the last index time is no
            // greater than the last index. Both counters are then reset, to -1 and 0, so the next
            // run starts fresh, and the focused watch is flagged complete before returning.
            if (_lastIndexTime <= _lastIndex)
            {
                _lastIndexTime = -1;
                _lastIndex = 0;
                if (DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
                {
                    DicMarketWatchCollection[Constants.LastFocusedMarketWatch].isSortFeedResponseCompleted = true;
                    MainWindow.Reference.UiEventOnSortFeedResponseStatusChange(DicMarketWatchCollection[Constants.LastFocusedMarketWatch]);
                }
                return;
            }
            // While indexes are still arriving, the focused watch stays marked incomplete. This
            // line indexes the dictionary directly, with no ContainsKey guard, unlike the branch
            // above.
            DicMarketWatchCollection[Constants.LastFocusedMarketWatch].isSortFeedResponseCompleted = false;
        }

        private void UpdateTouchlineTick(string[] CSVValues, int Index, string[] Arr, int ArrIndex, string scripKey)
        {
            Tick foundTick = null;
            if (DicMarketWatchCollection.ContainsKey(Constants.LastFocusedMarketWatch))
            {
                // Only touchline scrips in the last focused market watch are searched, and the
                // first one whose ScripKey matches wins. If none matches, foundTick stays null and
                // the whole update is skipped.
                foundTick = DicMarketWatchCollection[Constants.LastFocusedMarketWatch].marketWatchItems.Where(x => Constants.IsTouchLineScrip(x)).FirstOrDefault(e => e.ScripKey == scripKey);
            }
            if (foundTick != null)
            {
                // The last trade time comes from CSV field 6. The third '$'-separated part of
                // CSVValues[Index] is passed on to UpdateTickData, so that field must hold at
                // least three parts or Split indexing throws.
                foundTick.LTT = Convert.ToDateTime(CSVValues[6]);
                UpdateTickData(Arr[ArrIndex], ref foundTick, CSVValues[Index].Split('$')[2]);
                // This fresh VO is used only when the exchange has no cached entry for the scrip.
                // Otherwise it is replaced by the cached VO. If the exchange code matches no case,
                // this empty VO is passed on with a null Tick.
                MarketWatchVO marketWatchVO = new MarketWatchVO();
                // Each case follows the same pattern. A cached per-exchange VO is reused and gets
                // this tick only if it has none yet, so an existing Tick is kept. An uncached
                // scrip gets a new VO holding foundTick, stored under its ScripKey.
                switch (Constants.GetExchnageCode(foundTick))
                {
                    case Constants.ExCode.NC:
                        {
                            if (BCExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = BCExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                BCExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    case Constants.ExCode.BF:
                        {
                            if (BFExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = BFExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                BFExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    case Constants.ExCode.MX:
                        {
                            if (MXExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = MXExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                MXExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    case Constants.ExCode.RM:
                        {
                            if (RMExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = RMExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                RMExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    case Constants.ExCode.MF:
                        {
                            if (MFExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = MFExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                MFExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    case Constants.ExCode.NX:
                        {
                            if (NXExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = NXExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                NXExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    // RN and NF share the RN exchange's touchline cache.
                    case Constants.ExCode.RN:
                    case Constants.ExCode.NF:
                        {
                            if (RNExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = RNExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                RNExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    // NCD maps to the NC exchange cache, while NC above maps to the BC exchange
                    // cache.
                    case Constants.ExCode.NCD:
                        {
                            if (NCExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = NCExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                NCExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                    case Constants.ExCode.NFO:
                        {
                            if (NFExchange.ExchangeToTouchlineVO.ContainsKey(foundTick.ScripCode))
                            {
                                marketWatchVO = NFExchange.ExchangeToTouchlineVO[foundTick.ScripCode];
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                            }
                            else
                            {
                                if (marketWatchVO.Tick == null)
                                {
                                    marketWatchVO.Tick = foundTick;
                                }
                                NFExchange.ExchangeToTouchlineVO[foundTick.ScripCode] = marketWatchVO;
                            }
                            break;
                        }
                }
                if (marketWatchVO != null)
                {
                    // The exchange code is taken from the VO's Tick, which may be the cached tick
                    // rather than foundTick.
                    STFeedReceived(marketWatchVO, Constants.GetExchnageCode(marketWatchVO.Tick).ToString());
                }
            }
        }

        private static bool IsTickOfMarketWatchItem(Tick e, MarketWatchItem item)
        {
            if (e.ScripCode == item.ScripKey)
            {
                return e.Exchange == item.Exchange;
            }
            return false;
        }

        /// <summary>
        /// Index keys are compared to the item's ScripKey. The index exchange is compared against
        /// the upper-cased item exchange, so index exchanges are expected in upper case.
        /// </summary>
        private static bool IsIndexOfMarketWatchItem(KeyValuePair<string, MarketIndex> e, MarketWatchItem item)
        {
            if (e.Key == item.ScripCode)
            {
                return e.Value.Exchange == item.Exchange.ToUpper();
            }
            return false;
        }

        /// <summary>
        /// Builds a ticker entry from the NC scrip master for the given token. The token must exist
        /// in DicScripMaster or the lookup throws. Price fields are filled only when the scrip is
        /// in the market watch. Any existing entry with the same ScripKey is overwritten.
        /// </summary>
        private void AddNCTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = NCExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = NCExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            // This NC path checks ScripInMarketWatch but reads ExchangeToTouchlineVO. The scrip
            // must be present in both, and its VO must hold a Tick.
            if (NCExchange.ScripInMarketWatch.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = NCExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString();
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        /// <summary>
        /// Same as the NC variant, but prices are filled only when a cached touchline VO exists.
        /// Without one, the entry keeps the values set by InitialiseTicker.
        /// </summary>
        private void AddBCTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = BCExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = BCExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            if (BCExchange.ExchangeToTouchlineVO.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = BCExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString();
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        private void AddMXTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = MXExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = MXExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            if (MXExchange.ExchangeToTouchlineVO.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = MXExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString();
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        private void AddNXTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = NXExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = NXExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            if (NXExchange.ExchangeToTouchlineVO.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = NXExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString();
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        private void AddNFTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = NFExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = NFExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            if (NFExchange.ExchangeToTouchlineVO.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = NFExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString();
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        private void AddBFTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = BFExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = BFExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            if (BFExchange.ExchangeToTouchlineVO.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = BFExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString();
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        /// <summary>
        /// The RN ticker formats LTP with four decimals. For example, 1.5f becomes "1.5000",
        /// whereas the other exchanges use the default float ToString and would show "1.5".
        /// </summary>
        private void AddRNTickerData(string token, Dictionary<string, TickerData> tickerDataMap)
        {
            ScripMaster scripMaster = RNExchange.DicScripMaster[token];
            TickerData tickerData = TickerData.InitialiseTicker();
            tickerData.Exchange = RNExchange.ExchangeName;
            tickerData.ScripKey = scripMaster.ScripCode;
            tickerData.ScripName = scripMaster.ScripName;
            if (RNExchange.ExchangeToTouchlineVO.ContainsKey(tickerData.ScripKey))
            {
                Tick tick = RNExchange.ExchangeToTouchlineVO[tickerData.ScripKey].Tick;
                float ltp = tick.LTP;
                tickerData.LTP = ltp.ToString("0.0000");
                tickerData.PercentChange = tick.PerChange;
            }
            tickerDataMap[tickerData.ScripKey] = tickerData;
        }

        /// <summary>
        /// Only the market depth window currently selected for this touchline key is refreshed.
        /// Errors are logged so the feed loop continues.
        /// </summary>
        private void UpdateMarketDepth(string TouchlineKey, MarketWatchVO touchlineVO)
        {
            try
            {
                if (MainWindow.Reference.SelectedMarketDepthKey == TouchlineKey)
                {
                    MarketDepthControl marketDepthControl = GetMarketDepthControl(touchlineVO.Tick.Exchange, touchlineVO.Tick.ScripCode, TouchlineKey);
                    if (marketDepthControl != null)
                    {
                        marketDepthControl.UpdateTouchline(touchlineVO);
                    }
                }
            }
            catch (StackOverflowException ex)
            {
                Logger.Logger.GetInstance.WriteErrorLog(string.Concat("StackOverflowException in market depth update : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
            catch (Exception ex2)
            {
                Logger.Logger.GetInstance.WriteErrorLog(string.Concat("Exception in market depth update : ", ex2.Message, " StackTrace : ", ex2.StackTrace));
            }
        }

        /// <summary>
        /// Both the option sheet and the option chain control receive the tick when they are open.
        /// Either may be absent, and a missing chain control simply ends the update.
        /// </summary>
        private void UpdateOptionChain(MarketWatchVO value)
        {
            try
            {
                if (MainWindow.Reference.UcOptionSheet != null)
                {
                    MainWindow.Reference.UcOptionSheet.UpdateTouchline(value.Tick);
                }
                if (MainWindow.Reference.UCOptionChainCntrl == null)
                {
                    return;
                }
                MainWindow.Reference.UCOptionChainCntrl.UpdateTouchline(value.Tick);
            }
            catch (StackOverflowException ex)
            {
                Logger.Logger.GetInstance.WriteErrorLog(string.Concat("StackOverflowException in option chain update : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
            catch (Exception ex2)
            {
                Logger.Logger.GetInstance.WriteErrorLog(string.Concat("Exception in option chain update : ", ex2.Message, " StackTrace : ", ex2.StackTrace));
            }
        }

        /// <summary>
        /// Assumes mwItems is non-empty, otherwise indexing throws.
        /// </summary>
        private static bool IsFirstItemTick(Tick e, List<MarketWatchItem> mwItems)
        {
            return e.ScripCode == mwItems[0].ScripKey;
        }

        /// <summary>
        /// Also assumes mwItems is non-empty. For a single-item list, both the first and last
        /// checks compare against the same item.
        /// </summary>
        private static bool IsLastItemTick(Tick e, List<MarketWatchItem> mwItems)
        {
            return e.ScripCode == mwItems[mwItems.Count - 1].ScripKey;
        }
    }
}
