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

namespace Pelralix.TradeTiger
{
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


        void BFExchange_OnActionWatch(object sender, Global.ActionWatchItem ActionWatchItemData)
        {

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

        private void OnTickQueryData(object sender, Pelralix.TradeTiger.Global.TickQueryData tickquerydata)
        {        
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

        private void BFExchange_OnErrorMessage(object sender, string message)
        {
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


        private void BFExchange_OnAddInMasterWindow(object sender, Constants.ExCode exchCode, long count)
        {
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

        private void BFExchange_MasterStatus(object sender, string status)
        {
            Constants.logger.DebugCS(status);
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

        private void OnNewsData(List<NewsDataStore> newsdetail)
        {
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
    }
}
