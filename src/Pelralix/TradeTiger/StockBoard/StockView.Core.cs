/*
 * Keeps the stock view's dashboard rows, news list and index list in step with incoming feed data.
 * News records arrive as pipe-separated strings and are parsed into NewsView objects. Delta lists
 * of message ids restamp matching news with a new exchange time, and entries newer than
 * Constants.ExchangeTime drive holding alerts or news updates for market-watch items.
 * ResetStockViewNews and ResetStockViewIndex change status codes and save the list as XML under
 * Serializer.ApplicationPath. Each collection is locked on itself before it is walked, and
 * AddNewsData and AddIndexData queue their main work on the WPF parent's dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {
        #region Custom Public Methods

        /// <summary>
        /// Method to update stokview scrip holdingalerts
        /// </summary>
        private void UpdateStockViewScripHoldingAlerts()
        {
            try
            {
                // Locking _library keeps the dashboard list from changing mid-loop. Any exception
                // is logged and not rethrown, so a failure ends the pass early for the rows that
                // remain.
                lock (_library)
                {
                    foreach (var item in _library)
                    {
                        StockViewDashBoard stockViewDashboards = item;
                        // Holdings are matched on ScripCode, and the first match's Alert becomes
                        // the row's alert. For example, a row with code 500 and two holdings of
                        // code 500 takes the first holding's Alert; with no match, FirstOrDefault
                        // gives null and that goes through ConvertStringToString.
                        IEnumerable<ScripHolding> result = _customerScripHolding.Where(x => x.ScripCode == stockViewDashboards.ScripCode);
                        stockViewDashboards.ScripHoldingAlert = Utility.ConvertStringToString(result.Select(x => x.Alert).FirstOrDefault());
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(this, exception);
            }
        }

        /// <summary>
        /// Clears the caption count, news type and news time on every dashboard row under the
        /// _library lock. NewsCornor is left as it is here, which is where this differs from
        /// StockViewNewsReset.
        /// </summary>
        private void StockViewScripHoldingReset()
        {
            try
            {
                lock (_library)
                {
                    foreach (var item in _library)
                    {
                        StockViewDashBoard stockViewDashboards = item;
                        stockViewDashboards.NewNewsCaption = 0;
                        stockViewDashboards.NewsType = String.Empty;
                        stockViewDashboards.NewsDateTime = String.Empty;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(this, exception);
            }
        }

        /// <summary>
        /// Returns every dashboard row to a no-news state, including zeroing NewsCornor, all under
        /// the _library lock.
        /// </summary>
        private void StockViewNewsReset()
        {
            try
            {
                lock (_library)
                {
                    foreach (StockViewDashBoard item in _library)
                    {
                        item.NewNewsCaption = 0;
                        item.NewsType = String.Empty;
                        item.NewsDateTime = String.Empty;
                        item.NewsCornor = decimal.Zero;
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException(this, exception);
            }
        }
        /// <summary>
        /// Method to convert string to newsview object
        /// </summary>
        /// <param name="data">Specify the string</param>
        /// <returns>NewsView Type</returns>
        public NewsView ConvertToNewsView(string data)
        {
            // The object is created before the try, so an exception partway through parsing
            // returns a partly filled NewsView rather than null.
            NewsView newsView = new NewsView();
            try
            {
                string[] splitData = data.Split('|');
                // A record must split into exactly 13 fields; any other count returns null, so
                // callers must check for null. For example, a record missing its trailing update
                // flag has 12 fields and yields null.
                if (splitData.Length != 13)
                {
                    return null;
                }
                byte isUpdate = Utility.ConvertStringToByte(splitData[12]);

                // Field layout: 0 exchange time, 1 source, 2 news type, 3 symbol, 4 scrip code, 5
                // publish time, 6 news text, 7 heading, 8 weight, 9 URL, 10 message id, 11 count,
                // 12 update flag.
                long exchangeTime = Utility.ConvertStringToLong(splitData[0]);
                newsView.ExchangeTimeLong = exchangeTime;
                newsView.Source = Utility.ConvertStringToString(splitData[1]);
                newsView.NewsType = Utility.ConvertIntToInt(splitData[2]);
                // The exchange is set to Constants.NSE whatever the input, since no field carries
                // an exchange.
                newsView.Exchange = Constants.NSE;
                newsView.Symbol = Utility.ConvertStringToString(splitData[3]);
                newsView.ScripCode = Utility.ConvertIntToInt(splitData[4]);
                // The news text, publish time and heading are copied exactly as received, with no
                // conversion.
                newsView.News = splitData[6];
                newsView.PublishDateTime = splitData[5];
                newsView.NewsHeading = splitData[7];
                newsView.NewsWeight = Utility.ConvertDecimalToDecimal(splitData[8]);
                newsView.URL = Utility.ConvertStringToString(splitData[9]);
                newsView.MessageId = Utility.ConvertStringToString(splitData[10]);
                newsView.Count = Utility.ConvertStringToLong(splitData[11]);
                newsView.IsUpdate = isUpdate;
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.AddNewsData", exception);
            }
            return newsView;
        }

        /// <summary>
        /// Method to add news data
        /// </summary>
        /// <param name="isDeltaDownload">Whether its delta downlaod</param>
        /// <param name="data">News Data</param>
        public void AddNewsData(bool isDeltaDownload, List<string> data)
        {
            try
            {
                // A cancellation alert for the StockView tab ends processing before any list is
                // touched.
                if (Utility.IsTabCancellationAlert(this, TabNames.StockView, data))
                {
                    return;
                }
                // With no data, ds is invoked with null when set, and nothing is queued on the
                // dispatcher.
                if (data == null)
                {
                    ds?.Invoke(null);
                    return;
                }
                // BeginInvoke queues the work and returns at once, so the lists change later on
                // the WPF parent's thread. Exceptions thrown inside the lambda are not caught by
                // this method's try/catch.
                Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                {
                    NewsView newsViewToNotify = null;
                    long deltaExchangeTime = 0;
                    bool isToNotify = false;

                    lock (_newsViews)
                    {
                        // The first entry has the form "time|messageId" and later entries are bare
                        // message ids; every matched entry gets the first entry's time. For
                        // example, ["1700|42","43"] stamps 1700 on news 42 and news 43.
                        for (int index = 0; index < data.Count; index++)
                        {
                            long sequence = 0;
                            if (index == 0)
                            {
                                string[] splitData = data[index].Split('|');
                                deltaExchangeTime = Utility.ConvertStringToLong(splitData[0]);
                                sequence = Utility.ConvertStringToLong(splitData[1]);
                            }
                            else
                            {
                                sequence = Utility.ConvertStringToLong(data[index]);
                            }
                            // Only NewsType 1 entries are matched here; StockViewNewsDeletion
                            // handles every other type. If several entries share the id, the first
                            // one wins.
                            newsViewToNotify = _newsViews.FirstOrDefault(x => x.MessageId == sequence && x.NewsType == 1);
                            if (newsViewToNotify != null)
                            {
                                newsViewToNotify.ExchangeTimeLong = deltaExchangeTime;
                                newsViewToNotify.IsUpdate = 0;
                                DateTime dtTime = newsViewToNotify.ExchangeTime;
                                // Only entries whose new time, compared to the millisecond, is
                                // later than Constants.ExchangeTime count as fresh. Older ones are
                                // still restamped but raise no alert.
                                if (dtTime.DateTimeToLongWithMilliSecond() > Constants.ExchangeTime.DateTimeToLongWithMilliSecond())
                                {
                                    isToNotify = true;
                                    // The TickerSymbol check stops one holding from being added
                                    // more than once when a batch repeats a symbol.
                                    if (!_customerScripHolding.Any(p => p.TickerSymbol == newsViewToNotify.Symbol))
                                    {
                                        _customerScripHolding.Add(new ScripHolding()
                                        {
                                            Source = Constants.NSE,
                                            TickerSymbol = Utility.ConvertIntToInt(newsViewToNotify.ScripCode),
                                            Alert = newsViewToNotify.News
                                        });
                                    }
                                }
                            }
                        }
                #region Notification                    
                        // newsViewToNotify holds the result of the loop's last lookup, so it can
                        // be null even when earlier ids matched. CurrentDispatcher here is the WPF
                        // parent's dispatcher, since this lambda runs there, so the call runs
                        // after the current work finishes.
                        if (ds != null)
                            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
                            {
                                ds(newsViewToNotify);
                            }));
                        if (isToNotify)
                        {
                            // Alerts are rebuilt only when at least one fresh entry was seen. The
                            // method locks _library while _newsViews is still held, so any other
                            // code that takes both locks must take them in the same order.
                            UpdateStockViewScripHoldingAlerts();
                        }
                #endregion
                #region Serialize
                        // Saving happens inside the _newsViews lock, so other _newsViews work waits until the file
                        // is written.
                        bool save = Serializer.Serialize<NewsViews>(_newsViews, Serializer.ApplicationPath + @"\StockviewNewsData UnaAddData.xml");
                #endregion
                    }
                    // The count is the number of ids received, not the number that matched.
                    if (GeneralEvents.Reference.IsLog)
                    {
                        GeneralEvents.Reference.LogEvent(null, "StockView News count" + data.Count);
                    }
                }));
            }
            catch (Exception exception)
            {
                // Only exceptions raised before the work is queued reach this handler.
                GeneralEvents.Reference.LogException("StockView.AddNewsData", exception);
            }
        }

        /// <summary>
        /// Method to perform news data deletion
        /// </summary>
        /// <param name="data">List of news</param>
        public void StockViewNewsDeletion(List<string> data)
        {
            try
            {
                #region Prepration
                NewsView newsViewToNotify_1;
                // Unlike AddNewsData, this method runs on the caller's thread and queues nothing.
                if (Utility.IsTabCancellationAlert(this, TabNames.StockView, data))
                {
                    return;
                }
                newsViewToNotify_1 = null;
                long deltaExchangeTime = 0;
                bool isToNotify = false;
                // Collects the market-watch items to pass to UpdateNews, one per ticker symbol.
                List<MarketWatchItem> marketWatchItems = new List<MarketWatchItem>();
                #endregion
                lock (_newsViews)
                {
                    for (int index = 0; index < data.Count; index++)
                    {
                        #region Prepration 2
                        long messageId = 0;
                        if (index == 0)
                        {
                            string[] splitData = data[index].Split('|');
                            deltaExchangeTime = Utility.ConvertStringToLong(splitData[0]);
                            messageId = Utility.ConvertStringToLong(splitData[1]);
                        }
                        else
                        {
                            messageId = Utility.ConvertStringToLong(data[index]);
                        }
                        #endregion

                        // Matches entries whose NewsType is not 1, the opposite of AddNewsData.
                        // Time stamping and the freshness test follow the same rules as
                        // AddNewsData.
                        newsViewToNotify_1 = _newsViews.FirstOrDefault(x => x.MessageId == messageId && x.NewsType != 1);
                        if (newsViewToNotify_1 != null)
                        {
                            #region
                            newsViewToNotify_1.ExchangeTimeLong = deltaExchangeTime;
                            newsViewToNotify_1.IsUpdate = 0;
                            DateTime dtTime = newsViewToNotify_1.ExchangeTime;
                            if (dtTime.DateTimeToLongWithMilliSecond() > Constants.ExchangeTime.DateTimeToLongWithMilliSecond())
                            {
                                isToNotify = true;
                                // The symbol check keeps one item per ticker when a batch repeats
                                // a symbol. Each item is tagged with NSE and the RTN source
                                // character.
                                if (!marketWatchItems.Any(p => p.TickerSymbol == newsViewToNotify_1.Symbol))
                                {
                                    marketWatchItems.Add(new MarketWatchItem()
                                    {
                                        Exchange = Constants.NSE,
                                        Source = ((char)Sources.RTN).ToString(),
                                        ScripCode = newsViewToNotify_1.ScripCode.ToString(),
                                        TickerSymbol = newsViewToNotify_1.Symbol
                                    });
                                }
                            }
                            #endregion
                        }
                    }
                }
                #region Notification
                // ds is invoked directly on this thread with the last lookup result, which may be
                // null.
                if (ds != null)
                    ds(newsViewToNotify_1);
                if (isToNotify)
                {
                    // isToNotify is true only when at least one item was added, so UpdateNews
                    // never receives an empty list from here.
                    UpdateNews(marketWatchItems, isToNotify);
                }
                #endregion
                #region Serialize
                // The list is saved to StockviewNewsData.xml on every call, even when no id
                // matched.
                bool save = Serializer.Serialize<NewsViews>(_newsViews, Serializer.ApplicationPath + @"\StockviewNewsData.xml");
                #endregion
                if (GeneralEvents.Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(null, "StockView News Deletion count" + data.Count);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.AddNewsData", exception);
            }
        }

        /// <summary>
        /// Method to reset stockview news
        /// </summary>
        private void ResetStockViewNews()
        {
            try
            {
                // modify is set only when at least one NewsType 1 entry exists, so the file is
                // written only when something changed. For example, three type-1 entries all get
                // IsUpdate 2 and cause one save; with none, nothing is saved.
                bool modify = false;
                lock (_newsViews)
                {
                    foreach (NewsView item in _newsViews.Where(x => x.NewsType == 1))
                    {
                        if (!modify)
                        {
                            modify = true;
                        }
                        item.IsUpdate = 2;
                    }
                }
                if (modify)
                {
                    bool save = Serializer.Serialize<NewsViews>(_newsViews, Serializer.ApplicationPath + @"\StockviewNewsData.xml");
                }
                if (GeneralEvents.Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(null, "StockView Reset count");
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.AddNewsData", exception);
            }
        }

        /// <summary>
        /// Method to reset stockview index
        /// </summary>
        private void ResetStockViewIndex()
        {
            try
            {
                bool modify = false;
                // Follows the same pattern as ResetStockViewNews: entries with DataType 1 move to
                // 2 under the _indexViews lock.
                lock (_indexViews)
                {
                    foreach (IndexView indexView in _indexViews.Where(x => x.DataType == 1))
                    {
                        if (!modify)
                        {
                            modify = true;
                        }
                        indexView.DataType = 2;
                    }
                }
                if (modify)
                {
                    // Indicator values are reset before the save and only when at least one entry
                    // changed. Both calls run after the lock is released.
                    ResetIndicatorValues();
                    bool save = Serializer.Serialize<IndexViews>(_indexViews, Serializer.ApplicationPath + @"\StockviewIndexData.xml");
                }
                if (GeneralEvents.Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(null, "StockView Index Reset count");
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.ResetStockViewIndex", exception);
            }
        }

        /// <summary>
        /// Method to add index data
        /// </summary>
        /// <param name="isDeltaDownload">Whether its delta download</param>
        /// <param name="data">Data List</param>
        public void AddIndexData(bool isDeltaDownload, List<string> data)
        {
            try
            {
                // The update is queued on the WPF parent's dispatcher and a null list is ignored
                // there. Exceptions thrown inside the queued action are not caught by this
                // method's try/catch.
                Utility.WPFParent.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    #region Update the dash Boards
                    if (data != null)
                    {
                        UpdateStockViewIndicatorValues(data);
                    }
                    #endregion
                }));
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.AddIndexData", exception);
            }
        }

        /// <summary>
        /// Method to reset all indicator
        /// </summary>
        /// <param name="indexView"></param>
        private void ResetAllIndicator(IndexView indexView)
        {
            try
            {
                // All rows that share the given row's sequence number are selected. No lock is
                // taken here, so callers must hold _indexViews.
                IEnumerable<IndexView> allIndices = _indexViews.Where(x => x.SequenceNoForScripCode == Utility.ConvertLongToLong(indexView.SequenceNoForScripCode));
                // Where is lazy, so Count() and the foreach each run the filter again over
                // _indexViews.
                if (allIndices.Count() > 0)
                {
                    foreach (IndexView item in allIndices)
                    {
                        // Every other row in the same sequence group gets DataType 0, and the row
                        // that was passed in is left unchanged. For example, with rows A, B and C
                        // sharing sequence 7 and B passed in, only A and C are set to 0.
                        if (item.UniqueIdentifier != indexView.UniqueIdentifier)
                        {
                            item.DataType = 0;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.AddIndexData", exception);
            }
        }

        #endregion
    }
}
