/*
 * Keeps three shared collections of research stock ideas (all calls, updates, booked) and fills
 * them from server responses or from dated zipped files. It also keeps each idea's CMP and
 * PercentProfitLoss in step with incoming market ticks. One instance is built by the static
 * initializer, and its constructor starts a background thread. EnqueueTick places ticks on a named
 * queue; that thread matches each tick to ideas by token and exchange and posts the changes to the
 * WPF dispatcher. AddResearch replaces one collection per response code, passes it to
 * SerializePortfolio, builds a market watch list from it through UnSubscribeTI and raises
 * OnLiveDisplayRequest. DeserializeResearchList restores a collection from a binary file whose
 * types are limited by StockIdeaListBinder.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// StockIdeaProcessor class contains complete stack idea detail. 
    /// </summary>
    public partial class StockIdeaProcessor
    {
        /// <summary>
        /// delegate method
        /// </summary>
        /// <param name="prodType"></param>
        /// <param name="scripNames"></param>
        internal delegate void LiveStockIdea (string prodType, ObservableCollection<ResearchStockIdea> scripNames);
    
        /// <summary>
        /// OnLiveDisplayRequest
        /// </summary>
        internal event LiveStockIdea OnLiveDisplayRequest;

        /// <summary>
        /// objStockIdeaHolder variable Belongs to StockIdeaProcessor.cs
        /// </summary>
        private static StockIdeaProcessor objStockIdeaHolder = new StockIdeaProcessor();


        /// <summary>
        ///  currentProductType variable Belongs to StockIdeaProcessor.cs
        /// </summary>
        public string currentProductType = string.Empty;

        /// <summary>
        ///  strResearchType variable Belongs to StockIdeaProcessor.cs
        /// </summary>
        private string strResearchType = "TradingIdeasDataSerialization";
        /// <summary>
        /// Consumer thread for tickList, set to background below so it does not keep the process
        /// alive when the application closes.
        /// </summary>
        private System.Threading.Thread processIdeaThread;

        /// <summary>
        /// StockIdeaAllCalls
        /// </summary>
        public static ObservableCollectionEx<ResearchStockIdea> StockIdeaAllCalls = new ObservableCollectionEx<ResearchStockIdea>();

        /// <summary>
        /// StockIdeaUpdates
        /// </summary>
        public static ObservableCollectionEx<ResearchStockIdea> StockIdeaUpdates = new ObservableCollectionEx<ResearchStockIdea>();

        /// <summary>
        /// StockIdeaBooked
        /// </summary>
        public static ObservableCollectionEx<ResearchStockIdea> StockIdeaBooked = new ObservableCollectionEx<ResearchStockIdea>();

        /// <summary>
        /// tickList
        /// </summary>
        private CQueue<DataModel.Tick> tickList = new CQueue<DataModel.Tick>("StockIdeaTickQueue");

        /// <summary>
        /// Instantiate ObservableCollection<MarketWatchItem>
        /// </summary>
        ObservableCollection<MarketWatchItem> marketWatchItems = new ObservableCollection<MarketWatchItem>();

        /// <summary>
        /// Initializes a new instance of the StockIdeaProcessor class.
        /// </summary>
        private StockIdeaProcessor()
        {
            // If creating or starting the thread throws, the error is only reported through
            // GeneralEvents. The singleton then exists without a worker, and ticks passed to
            // EnqueueTick are never applied to any idea.
            try
            {
                // Start Market watch update thread
                this.processIdeaThread = new System.Threading.Thread(this.ProcessIdeaFunction);
                this.processIdeaThread.Name = "ResearchProcessIdeaThread";
                this.processIdeaThread.IsBackground = true;
                this.processIdeaThread.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireEvent(null, "Error in ProcessIdeaThread! \r\n" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// OBJStockIdeaHolder is Belongs to StockIdeaProcessor.cs
        /// </summary>
        public static StockIdeaProcessor OBJStockIdeaHolder
        {
            get
            {
                // Returns the instance built by the static field initializer, so every caller
                // shares the same tick queue, worker thread and marketWatchItems list.
                return objStockIdeaHolder;
            }
        }

        /// <summary>
        /// Void method AddResearch is Belongs to StockIdeaProcessor.cs
        /// </summary>
        /// <param name="objResearchList"></param>
        /// <param name="transCode"></param>
        public void AddResearch(List<ResearchStockIdea> objResearchList, Constants.TradeRequestTranCode transCode)
        {
            // Each response code maps to one collection and one product-type string, for example
            // the historical code maps to StockIdeaAllCalls, "AllCalls" and "Historical". A code
            // outside the three cases does nothing. Any exception raised on this thread is
            // reported and ends the call.
            try
            {
                switch (transCode)
                {
                    // For live updates, both Clear and AddRange run inside the dispatcher
                    // delegate, so the collection is emptied and refilled in one UI-thread step.
                    case Constants.TradeRequestTranCode.ResearchLiveDataResponsCode:
                        // BeginInvoke only queues the delegate. The serialize, unsubscription and
                        // event calls below run without waiting for the refill.
                        Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            try
                            {
                                StockIdeaUpdates.Clear();
                                StockIdeaUpdates.AddRange(objResearchList);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.FireEvent(null, ex);
                            }
                        }));
                        // The data to save is built from objResearchList itself rather than from
                        // StockIdeaUpdates, whose refill may still be queued.
                        this.SerializePortfolio(this.strResearchType, "Updates", new ObservableCollectionEx<ResearchStockIdea>(objResearchList));
                        this.ProcessAllSubscripUnSubscription("UpdatedStockIdea");
                        // The null check skips raising the event when nothing is subscribed.
                        // Subscribers receive the static collection, not the incoming list.
                        if (this.OnLiveDisplayRequest != null)
                        {
                            this.OnLiveDisplayRequest("UpdatedStockIdea", StockIdeaUpdates);
                        }
                        break;
                    case Constants.TradeRequestTranCode.ResearchBookedLiveDataResponsCode:
                        // Here Clear runs on the calling thread, while AddRange is queued to the
                        // UI thread.
                        StockIdeaBooked.Clear();
                        Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            StockIdeaBooked.AddRange(objResearchList);
                        }));
                        this.SerializePortfolio(this.strResearchType, "Booked", new ObservableCollectionEx<ResearchStockIdea>(objResearchList));
                        this.ProcessAllSubscripUnSubscription("BookedStockIdea");
                        if (this.OnLiveDisplayRequest != null)
                        {
                            this.OnLiveDisplayRequest("BookedStockIdea", StockIdeaBooked);
                        }
                        break;
                    case Constants.TradeRequestTranCode.ResearchHistoricalDataResponsCode:  // Historical Data
                        // Same pattern as the booked case: the collection is cleared on the
                        // calling thread, its refill is queued, and then the incoming list is
                        // saved as "AllCalls".
                        StockIdeaAllCalls.Clear();
                        Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                        {
                            StockIdeaAllCalls.AddRange(objResearchList);
                        }));
                        this.SerializePortfolio(this.strResearchType, "AllCalls", new ObservableCollectionEx<ResearchStockIdea>(objResearchList));
                        this.ProcessAllSubscripUnSubscription("Historical");
                        if (this.OnLiveDisplayRequest != null)
                        {
                            this.OnLiveDisplayRequest("Historical", StockIdeaAllCalls);
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireEvent(null, "MethodName: AddResearch! \r\n" + e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// Returns true when any of the stock idea lists holds data.
        /// </summary>
        /// <returns></returns>
        public bool IsStockIdeaDataExists()
        {
            if (StockIdeaAllCalls.Count > 0 || StockIdeaBooked.Count > 0 || StockIdeaUpdates.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Void method DeserializeResearchList is Belongs to StockIdeaProcessor.cs
        /// </summary>
        /// <param name="researchSubdirectory"></param>
        /// <param name="stockIdea"></param>
        /// <param name="transcode"></param>
        public void DeserializeResearchList(string researchSubdirectory, string stockIdea,Constants.TradeRequestTranCode transcode)
        {
            try
            {
                // For researchSubdirectory "TradingIdeasDataSerialization " and stockIdea
                // "Booked", the path becomes
                // AllUsersPath\Research\TradingIdeasDataSerialization\Booked_ followed by the
                // exchange date as ddMMyyyy and ".dat". The subdirectory is trimmed; stockIdea is
                // not.
                string FilePath = Constants.AllUsersPath + "\\Research\\" + researchSubdirectory.Trim() + "\\" + stockIdea + "_" + Constants.ExchangeTime.ToString("ddMMyyyy") + ".dat";
                // Only the zipped form is checked. If it is missing, the method returns and all
                // three collections keep their current contents.
                if (File.Exists(FilePath.Replace(".dat", ".zip")) == false) return;

                // The zip file name is rebuilt from the .dat name and unpacked into the same
                // directory, which is expected to produce the .dat file checked next.
                ZipUtility.Ref.UnZip(Path.GetFileNameWithoutExtension(FilePath) + ".zip", Path.GetDirectoryName(FilePath), String.Empty, "StockIdea");

                // If unzipping yields no .dat file, nothing is loaded and no error is raised.
                if (File.Exists(FilePath))
                {
                    Stream stream = File.Open(FilePath, FileMode.Open, FileAccess.Read);
                    try
                    {
                        // The binder rejects any type other than the stock idea list and its
                        // items. A rejection throws and is reported by the outer catch.
                        List<ResearchStockIdea> lstResearch = (List<ResearchStockIdea>)new BinaryFormatter { Binder = new StockIdeaListBinder() }.Deserialize(stream);
                        // An empty list returns here and leaves the matching collection unchanged.
                        // The finally block still disposes the stream.
                        if (lstResearch.Count <= 0) return;

                        // Unlike AddResearch, the collection is filled on the calling thread, not
                        // through the dispatcher.
                        switch (transcode)
                        {
                            case Constants.TradeRequestTranCode.ResearchHistoricalDataResponsCode:
                                StockIdeaAllCalls.Clear();
                                StockIdeaAllCalls.AddRange(lstResearch);
                                break;
                            case Constants.TradeRequestTranCode.ResearchLiveDataResponsCode:
                                StockIdeaUpdates.Clear();
                                StockIdeaUpdates.AddRange(lstResearch);
                                break;
                            case Constants.TradeRequestTranCode.ResearchBookedLiveDataResponsCode:
                                StockIdeaBooked.Clear();
                                StockIdeaBooked.AddRange(lstResearch);
                                break;
                        }
                        // The stream is closed before the extracted .dat file is deleted, because
                        // an open handle could block the deletion.
                        stream.Close();
                        Utility.DeleteTempFile(FilePath);
                    }
                    finally
                    {
                        // Runs on the normal path, on the early return and when deserialization
                        // throws, so the file handle is always released.
                        if (stream != null)
                            ((IDisposable)stream).Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.FireEvent(this, "DeserializeResearchList! \r\n" + e.Message + "\r\n" + e.StackTrace);
            }
        }

        /// <summary>
        /// SerializeResearchData belongs to StockIdeaProcessor.cs class.
        /// </summary>
        public void SerializeResearchData()
        {
            try
            {
                // Uses the same three names AddResearch uses per response code, so each collection
                // is written under the name its response code uses.
                this.SerializePortfolio(this.strResearchType, "AllCalls", StockIdeaAllCalls);
                this.SerializePortfolio(this.strResearchType, "Updates", StockIdeaUpdates);
                this.SerializePortfolio(this.strResearchType, "Booked", StockIdeaBooked);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireEvent(this, "MethodName:SerializeResearchData! \r\n" + ex.Message + "\r\n" + ex.TargetSite?.ToString() + "\r\n" + ex.StackTrace + "\r\nInnerException: " + ex.InnerException?.ToString());
            }

        }

        /// <summary>
        /// Queues a received tick for processing.
        /// </summary>
        /// <param name="mwvo"></param>
        public void EnqueueTick(DataModel.Tick mwvo)
        {
            // Producer side of tickList. ProcessIdeaFunction on the worker thread removes ticks in
            // the order they were added.
            tickList.Enqueue(mwvo);
        }

        /// <summary>
        /// ProcessIdeaFunction belongs to StockIdeaProcessor.cs
        /// </summary>
        private void ProcessIdeaFunction()
        {
            // The loop has no exit condition. Each failure is caught per tick, so one bad tick
            // does not stop later ticks from being processed.
            while (true)
            {
                try
                {
                    var dequeuedTick = tickList.Dequeue();
                    // A null result from the queue is skipped, and the loop asks for the next
                    // tick.
                    if (dequeuedTick == null) continue;
                    List<ResearchStockIdea> researchStockIdeaAll = null;
                    List<ResearchStockIdea> researchStockIdeaExited = null;
                    List<ResearchStockIdea> researchStockIdeaBooked = null;
                    var scripToken = dequeuedTick.Token;
                    // Replacing a null token with an empty string keeps the ToUpper comparisons
                    // below from throwing. With an empty token, only ideas whose TokenNo is also
                    // empty can match.
                    if (scripToken == null)
                    {
                        scripToken = String.Empty;

                    }
                    // An idea matches when TokenNo equals the tick token ignoring case and its
                    // trimmed exchange name maps to the tick's exchange code. For example, "abc12"
                    // matches tick token "ABC12" only on that same exchange. ToList takes a
                    // snapshot, so the loops below are not affected by later changes to the
                    // collection.
                    researchStockIdeaAll = StockIdeaAllCalls.Where(item => (item != null && item.TokenNo != null && (item.TokenNo.ToUpper() == scripToken.ToUpper())
                        && (item.ExchangeName != null && Utility.GetExchangeCode(item.ExchangeName.Trim()).ToString() == dequeuedTick.Exchange.ToString().Trim()))).ToList();

                    researchStockIdeaExited = StockIdeaUpdates.Where(item => (item != null && item.TokenNo != null && (item.TokenNo.ToUpper() == scripToken.ToUpper())
                        && (item.ExchangeName != null && Utility.GetExchangeCode(item.ExchangeName.Trim()).ToString() == dequeuedTick.Exchange.ToString().Trim()))).ToList();

                    researchStockIdeaBooked = StockIdeaBooked.Where(item => (item != null && item.TokenNo != null && (item.TokenNo.ToUpper() == scripToken.ToUpper())
                        && (item.ExchangeName != null && Utility.GetExchangeCode(item.ExchangeName.Trim()).ToString() == dequeuedTick.Exchange.ToString().Trim()))).ToList();

                    // One dispatcher post is queued for each matching idea, and the properties are
                    // changed on the UI thread. ws and dequeuedTick are fresh per iteration, so
                    // each delegate updates its own idea with this tick's values.
                    if (researchStockIdeaAll != null && researchStockIdeaAll.Count > 0)
                    {
                        foreach (ResearchStockIdea ws in researchStockIdeaAll)
                        {
                            var CMP = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                            {
                                try
                                {
                                    ws.PercentProfitLoss = dequeuedTick.PerChange;
                                    ws.CMP = dequeuedTick.LastTradedPrice;
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.FireEvent(this, "Error while updating all calls stock idea! \r\n" + ex.Message + "\r\n" + ex.TargetSite?.ToString() + "\r\n" + ex.StackTrace + "\r\nInnerException: " + ex.InnerException?.ToString());
                                }
                            }));
                        }
                    }

                    if (researchStockIdeaExited != null && researchStockIdeaExited.Count > 0)
                    {
                        foreach (ResearchStockIdea ws in researchStockIdeaExited)
                        {
                            var CMP = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                            {
                                try
                                {
                                    ws.PercentProfitLoss = dequeuedTick.PerChange;
                                    ws.CMP = dequeuedTick.LastTradedPrice;
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.FireEvent(this, "Error while updating stock idea updates! \r\n" + ex.Message + "\r\n" + ex.TargetSite?.ToString() + "\r\n" + ex.StackTrace + "\r\nInnerException: " + ex.InnerException?.ToString());
                                }
                            }));
                        }
                    }

                    if (researchStockIdeaBooked != null && researchStockIdeaBooked.Count > 0)
                    {
                        foreach (ResearchStockIdea ws in researchStockIdeaBooked)
                        {
                            var CMP = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                            {
                                try
                                {
                                    // Booked ideas take the new price but show their stored
                                    // BookedProfitLoss as the percentage, not the tick's
                                    // PerChange. That value is read before CMP is assigned.
                                    float bookedProfitLoss = ws.BookedProfitLoss;
                                    ws.CMP = dequeuedTick.LastTradedPrice;
                                    ws.PercentProfitLoss = bookedProfitLoss;
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.FireEvent(this, "Error while updating booked stock idea! \r\n" + ex.Message + "\r\n" + ex.TargetSite?.ToString() + "\r\n" + ex.StackTrace + "\r\nInnerException: " + ex.InnerException?.ToString());
                                }
                            }));
                        }
                    }
                }
                catch (System.Threading.ThreadAbortException)
                {
                    // A ThreadAbortException is raised again automatically at the end of this
                    // catch, so this report is the last thing the worker does before it ends.
                    GeneralEvents.Reference.FireEvent(null, "ProcessIdeaFunction thread aborted!");
                }
                catch (Exception ex)
                {
                    // Any other error is reported, and the loop continues with the next tick.
                    GeneralEvents.Reference.FireEvent(this, "Error while processing market watch tick! \r\n" + ex.Message + " \r\n" + ex.TargetSite?.ToString() + "\r\n" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Void method UnSubscribeAllScrip belongs to StockIdeaProcessor.cs
        /// </summary>
        private void UnSubscribeAllScrip()
        {
            try
            {
                // Builds and sends a market watch list for each of the three collections in turn,
                // one message per non-empty collection.
                this.UnSubscribeTI(StockIdeaAllCalls);
                this.UnSubscribeTI(StockIdeaBooked);
                this.UnSubscribeTI(StockIdeaUpdates);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireEvent(this, "MethodName:SerializeResearchData! \r\n" + ex.Message + "\r\n" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Void method ProcessAllSubscripUnSubscription belongs to StockIdeaProcessor.cs
        /// </summary>
        /// <param name="researchProductType"></param>
        public void ProcessAllSubscripUnSubscription(string researchProductType)
        {
            try
            {
                // Only the three strings used by AddResearch select a collection. Null or any
                // other value does nothing.
                if (researchProductType != null)
                {
                    switch (researchProductType)
                    {
                        case "Historical":
                            //Historical StockIdea Data
                            this.UnSubscribeTI(StockIdeaAllCalls);
                            break;
                        case "BookedStockIdea":
                            //Booked StockIdea Data
                            this.UnSubscribeTI(StockIdeaBooked);
                            break;
                        case "UpdatedStockIdea":
                            //Updated StockIdea Data
                            this.UnSubscribeTI(StockIdeaUpdates);
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireEvent(this, "MethodName:SerializeResearchData! \r\n" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Void method UnSubscribeTI 
        /// </summary>
        /// <param name="researchList"></param>
        private void UnSubscribeTI(ObservableCollectionEx<ResearchStockIdea> researchList)
        {
            try
            {
                MarketWatchItem item = null;
                // Holding researchList's lock while iterating and then marketWatchItems' lock
                // briefly means these locks are always taken in that order in this method.
                lock (researchList)
                {
                    lock (marketWatchItems)
                    {
                        // marketWatchItems is a shared scratch list. Clearing it means each call
                        // sends only the items built from this researchList.
                        marketWatchItems.Clear();
                    }

                    foreach (ResearchStockIdea newWatch in researchList)
                    {

                        try
                        {
                            if (Utility.GetExchangeCode(newWatch.ExchangeName).ToString() != null)
                            {
                                // A new item is added only when FirstOrDefault finds none whose
                                // Token equals TokenNo and whose Product equals ExchangeName.
                                item = marketWatchItems.FirstOrDefault(itm => itm.Token == newWatch.TokenNo && itm.Product == newWatch.ExchangeName);

                                if (item == null)
                                {
                                    // Exchange keeps the idea's exchange name, while Product holds
                                    // the code that Utility.GetExchangeCode returns for it.
                                    item = new MarketWatchItem();
                                    item.Exchange = newWatch.ExchangeName;
                                    item.Product = Utility.GetExchangeCode(newWatch.ExchangeName).ToString();
                                    item.TTScripCode = newWatch.TTiger_Token;
                                    item.Token = newWatch.TokenNo;

                                    marketWatchItems.Add(item);


                                }



                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure on one idea is reported, and the remaining ideas are still
                            // processed.
                            GeneralEvents.Reference.FireEvent(this, "MethodName: UnSubscribeTI! \r\n" + ex.Message + "\r\n" + ex.StackTrace);
                        }
                    }
                }
                //unsubscribe market watch items
                if (marketWatchItems.Count > 0)
                {
                    // Nothing is sent when the list is empty, for example when researchList has no
                    // ideas.
                    StockIdeaProcessor.RaiseScripRequest(marketWatchItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.FireEvent(this, "MethodName: UnSubscribeTI! \r\n" + ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        public static void RaiseScripRequest(ObservableCollection<MarketWatchItem> marketwatchitems)
        {
            // ToList passes the messenger a new List, so a later Clear of marketWatchItems does
            // not change what was sent.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("OutboundMessage", marketwatchitems.ToList());
        }

        /// <summary>
        /// Binds only the types SerializePortfolio writes: the list of stock ideas and the ideas;
        /// any other type stops the load.
        /// </summary>
        private sealed class StockIdeaListBinder : SerializationBinder
        {
            /// <summary>
            /// Array types are checked by their element type, so ResearchStockIdea[] (the form
            /// List&lt;T&gt; uses for its internal storage) is accepted.
            /// </summary>
            private static readonly Type[] AllowedTypes = { typeof(List<ResearchStockIdea>), typeof(ResearchStockIdea) };

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                // A type that cannot be resolved from the stored name, or is not in AllowedTypes,
                // fails this check.
                if (type == null || Array.IndexOf(AllowedTypes, type.IsArray ? type.GetElementType() : type) < 0)
                {
                    // Throwing here aborts Deserialize, so no partly loaded list reaches the
                    // collections.
                    throw new SerializationException("Unexpected type in stock idea file: " + typeName);
                }
                return type;
            }
        }
    }
}
