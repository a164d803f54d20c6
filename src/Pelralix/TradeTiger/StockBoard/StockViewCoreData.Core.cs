namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Threading;

    // Members of the data holder that its constructor, the company details view and the client reach: the stock board
    // list's subscription event OnSendSubscriptionRequest and AddKeyToDictionary; Dispose, Dispose(bool), Cleanup and
    // RaiseRefreshRequest; the reader of the scrips' details, AddStockViewScripDetailsData, and the stock board's rows
    // from the stock view's scrips, UpdateStockViewDashBoards with the news captions it refreshes (UpdateNews reads a
    // news item's ScripName, NewsTypeId, NewsDateTime and HeadLines); the board's rows, GetStockViews.
    public partial class StockViewCoreData
    {
        #region Events.....
        /// <summary>
        /// Subscribers are stored in a static delegate, so they outlive any single instance until
        /// removed.
        /// </summary>
        public static event OnSendStockViewSubscriptionRequest OnSendSubscriptionRequest
        {
            add
            {
                OnOnSendStockViewSubscriptionRequest += value;
            }
            remove
            {
                OnOnSendStockViewSubscriptionRequest -= value;
            }
        }
        #endregion

        /// <summary>
        /// Seeds an empty entry for each of these tran codes. Codes already present keep their
        /// current lists, so calling this twice is harmless.
        /// </summary>
        public void AddKeyToDictionary()
        {
            try
            {
                List<int> lstTranCode = new List<int>();
                lstTranCode.Add(20052);
                lstTranCode.Add(20058);
                lstTranCode.Add(20056);
                lstTranCode.Add(20068);
                lstTranCode.Add(20057);
                foreach (var item in lstTranCode)
                {
                    if (!_subscriptionMap.ContainsKey(item))
                    {
                        _subscriptionMap.Add(item, new List<string>());
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }

        private void Cleanup()
        {
            try
            {
                // Every collection is cleared and the fresh-login flag set, so the next login
                // reloads state from scratch.
                this.TryCleanUpAllCollection();
                this.fn = 0;
                this._viewList.Clear();
                this._newstypeList.Clear();
                this._trendList.Clear();
                this._library.Clear();
                this._technicalViews.Clear();
                this._technicalViewsGraph.Clear();
                this._fundamentalViewsGraph.Clear();
                this._marketViews.Clear();
                this._fundamentalViews.Clear();
                this._newsViews.Clear();
                this._indexViews.Clear();
                this._financialViews.Clear();
                this._scripmaster.Clear();
                this.FinancialViewHeadersList.Clear();
                this._scripdetails.Clear();
                this._scripList.Clear();
                this.DicFeedScrips.Clear();
                this.ff.Clear();
                this._previousScripCode.Clear();
                Constants.IsFreshLogin = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, ex.Message, ex);
            }
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            try
            {
                Dispose(true);

                // This object will be cleaned up by the Dispose method.
                // Therefore, you should call GC.SuppressFinalize to
                // take this object off the finalization queue
                // and prevent finalization code for this object
                // from executing a second time.
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "Dispose_stockview", ex);
            }
        }

        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code and managed resources are cleaned up.
        public void Dispose(bool isDisposing)
        {
            try
            {
                if (isDisposing)
                {
                    // Dispose / Finalize all the managed resources here
                    this.Cleanup();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.OnLogException(this, "01), Dispose(isDisposing: ", ex);
            }
        }

        public void RaiseRefreshRequest(GraphKey graphKey)
        {
            try
            {
                if (OnRefreshReqList != null)
                {
                    // The handler is only invoked when called off the UI thread; it is marshalled
                    // synchronously through the dispatcher so that the view it touches runs on its
                    // owning thread.
                    if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)
                    {
                        // if we are not on UI thread then in many call in window(view) it is throning cross thread operation execption so calling the below line
                        Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate { OnRefreshReqList(graphKey); }));
                    }
                }
            }
            catch (Exception excp)
            {
                throw;
            }
        }

        /// <summary>
        /// Method to add stockview scripdetails data
        /// </summary>
        /// <param name="data">List of data</param>
        public void AddStockViewScripDetailsData(List<string> data)
        {
            try
            {
                StockViewScripDetail stockviewScripDetil = null;
                long deltaMaxExchangeTime = 0;
                long deltaMaxSeq = 0;

                lock (_scripdetails)
                {
                    for (int index = 0; index < data.Count; index++)
                    {
                        // Each line is pipe separated: 0 is the scrip code, 1 the ticker, 2 to 5
                        // price, high, low and close, 6 the exchange time and 7 the update
                        // indicator. A line with fewer than 8 fields throws. The outer catch then
                        // ends the whole batch, and the lines already applied stay applied.
                        string[] stockViewScripDetailsSplit = data[index].Split('|');
                        string scripCode;
                        scripCode = Utility.ConvertStringToString(stockViewScripDetailsSplit[0]);
                       byte IndicatorIsUpdate = Utility.ConvertStringToByte(stockViewScripDetailsSplit[7]);
                        var exchangTime = Utility.ConvertStringToLong(stockViewScripDetailsSplit[6]);
                       stockviewScripDetil = _scripdetails.FirstOrDefault(x => x.ScripCode == scripCode);
                        // An indicator above zero inserts or updates the scrip. Zero removes it.
                        if (IndicatorIsUpdate > 0)
                        {
                            if (stockviewScripDetil == null)
                            {
                                stockviewScripDetil = new StockViewScripDetail();
                            }

                            stockviewScripDetil.ScripCode = scripCode;
                            stockviewScripDetil.Source = ((char)Sources.RTN).ToString();
                            stockviewScripDetil.TickerSymbol = stockViewScripDetailsSplit[1];
                            stockviewScripDetil.TotalBuyQty = stockviewScripDetil.TotalBuyQty;
                            stockviewScripDetil.Price = Utility.ConvertStringToDouble(stockViewScripDetailsSplit[2]);
                            stockviewScripDetil.DayHigh = Utility.ConvertStringToDouble(stockViewScripDetailsSplit[3]);
                            stockviewScripDetil.DayLow = Utility.ConvertStringToDouble(stockViewScripDetailsSplit[4]);
                            stockviewScripDetil.DayClose = Utility.ConvertStringToDouble(stockViewScripDetailsSplit[5]);
                            stockviewScripDetil.ExchangeTimeLong = exchangTime;
                            stockviewScripDetil.IndicatorIsUpdate = IndicatorIsUpdate;
                            _scripdetails.MarketWatchPrice(stockviewScripDetil);
                            // This tracks the latest exchange time among updated rows only.
                            if (exchangTime > deltaMaxExchangeTime)
                            {
                                deltaMaxExchangeTime = exchangTime;
                            }
                        }
                        else
                        {
                            // Deleted rows keep their own maximum, which is compared with the
                            // update maximum after the loop.
                            if (exchangTime > deltaMaxSeq)
                            {
                                deltaMaxSeq = exchangTime;
                            }
                            if (stockviewScripDetil != null)
                            {
                                // Invoke is synchronous and runs on the UI thread while this
                                // thread still holds the lock on _scripdetails. Code reached from the
                                // deletion must not wait on a thread that needs this lock. Because
                                // the call blocks until it finishes, the lambda sees the item
                                // found in this same iteration.
                                Utility.WPFParent.Dispatcher.Invoke(new System.Action(() =>
                                {
                                    DeleteStockViewScripDetailsData(stockviewScripDetil);
                                }));
                            }
                        }
                    }
                    // When the newest deletion time is later than the newest update time, the
                    // first item is stamped with it, so the stored time also covers deletions. For
                    // example, updates at 100 and 150 and a deletion at 170 give _scripdetails[0] an
                    // ExchangeTimeLong of 170. With updates only, or with later updates, nothing
                    // is stamped here.
                    if (deltaMaxSeq > deltaMaxExchangeTime)
                    {
                        _scripdetails[0].ExchangeTimeLong = deltaMaxSeq;
                    }
                }
                // The count logged is the number of input lines, not the number of rows applied.
                if (GeneralEvents.Reference.IsLog)
                {
                    GeneralEvents.Reference.LogEvent(null, "Stockview ScripDetail count" + data.Count);
                }

                // Saving happens after the lock is released, and its result is not checked.
                bool save = Serializer.Serialize<StockViewScripDetails>(_scripdetails, Serializer.ApplicationPath + @"\StockView sceripDetail UnaAddData.xml");
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.StockViewScripDetailsData", exception);
            }
        }

        /// <summary>
        /// Method to update stockview dashboards
        /// </summary>
        /// <param name="e">List of scrip details</param>
        private void UpdateStockViewDashBoards(List<StockViewScrip> e)
        {
            try
            {
                StockViewDashBoard stockViewDashboard = null;
                // An empty list does nothing, not even the news refresh.
                if (e.Count > 0)
                {
                    lock (_library)
                    {
                        foreach (var item in e)
                        {
                            //where dashboards are existing same code
                            stockViewDashboard = _library.FirstOrDefault(x => x.ScripCode == item.ScripCode);
                            if (stockViewDashboard == null)
                            {
                                // An unknown scrip is added only when its exchange time is
                                // positive. A non-positive time for an unknown scrip is ignored.
                                if (item.ExchangeTimeLong > 0)
                                {
                                    stockViewDashboard = new StockViewDashBoard();
                                    stockViewDashboard.Source = ((char)Sources.RTN).ToString();
                                    stockViewDashboard.ScripCode = item.ScripCode;
                                    stockViewDashboard.TickerSymbol = item.TickerSymbol;
                                    stockViewDashboard.Exchange = item.Exchange;
                                    // The restricted flag is set only when a dashboard is created,
                                    // never on later updates.
                                    if (_scripListForNews.Contains(item.ScripCode))
                                    {
                                        stockViewDashboard.IsScripRestricted = true;
                                    }
                                    _library.Add(stockViewDashboard);
                                }//else is for delta items also will come             
                            }
                            else if (item.ExchangeTimeLong <= 0)
                            {
                                // A non-positive exchange time removes an existing dashboard.
                                _library.Remove(stockViewDashboard);
                            }
                            else
                            {
                                stockViewDashboard.ScripCode = item.ScripCode;
                                stockViewDashboard.TickerSymbol = item.TickerSymbol;
                                stockViewDashboard.Exchange = item.Exchange;
                                _library.Add(stockViewDashboard);
                            }
                        }//foreach end
                    }
                    //if logging is enable then count wrte in log
                    if (GeneralEvents.Reference.IsLog)
                    {
                        GeneralEvents.Reference.LogEvent(null, "StockView DashBoard count" + _library.Count);
                    }

                    // This projection reads _library after its lock has been released.
                    List<MarketWatchItem> MarketWatchItemdata = _library.Select(x => new MarketWatchItem()
                    {
                        ScripCode = x.ScripCode.ToString(),
                        Exchange = x.Exchange,
                        InstrumentType = x.InstrumentType,
                        TickerSymbol = x.TickerSymbol
                    }).Distinct().ToList();

                    // Passing false means captions are set from news without the reset step.
                    UpdateNews(MarketWatchItemdata, false);
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView UpdateStockView", exception);
            }
        }

        /// <summary>
        /// Method to update news
        /// </summary>
        /// <param name="e">List of scrip deatils</param>
        /// <param name="isUpdateOnDelta">Bool value</param>
        private void UpdateNews(List<MarketWatchItem> e, bool isUpdateOnDelta)
        {
            try
            {
                StockViewDashBoard stockViewDashBoard = null;
                // If _newsViews is empty, everything skips to the type 2 pass.
                if (_newsViews.Count > 0)
                {
                    if (e.Count > 0)
                    {
                        lock (_newsViews)
                        {
                            // Rows are matched on ticker symbol, but grouping and the dashboard
                            // lookup below use the news item's scrip code.
                            var result = from entry in e
                                         join news in _newsViews
                                         on entry.TickerSymbol equals news.ScripName
                                         select new
                                         {
                                             MarketWatchItem = entry,
                                             NewsView = news
                                         };
                            // Only type 1 news is counted. Ordering before grouping keeps each
                            // group newest first in LINQ to Objects, so ElementAt(0) is the latest
                            // item. For example, three type 1 items for scrip 500 at times 10, 20
                            // and 30 give a caption of 3 and the news from time 30.
                            var finalResult = result.Where(x => x.NewsView.NewsTypeId == 1).OrderByDescending(x => x.NewsView.NewsDateTime).GroupBy(x => x.NewsView.ScripCode, x => x.NewsView).Select(g => new
                            {
                                Count = g.Count(),
                                NewsView = g.Select(x => x).ElementAt(0)
                            });
                            //Where news count is greater than 0 and match sccrip code same show as news count and view corner news
                            lock (_library)
                            {
                                if (finalResult.Count() > 0)
                                {
                                    foreach (var item in finalResult)
                                    {
                                        stockViewDashBoard = _library.FirstOrDefault(x => x.ScripCode == item.NewsView.ScripCode);
                                        if (stockViewDashBoard != null)
                                        {
                                            stockViewDashBoard.NewNewsCaption = item.Count;
                                            stockViewDashBoard.NewsType = item.NewsView.HeadLines;
                                            stockViewDashBoard.NewsDateTime = item.NewsView.NewsDateTime.ToString();
                                        }
                                    }
                                }
                                //where news count is zero then reset news count as zero
                                if (isUpdateOnDelta)
                                {
                                    if (e.Count > 0)
                                    {
                                        foreach (MarketWatchItem item in e)
                                        {
                                            string symbol = Utility.ConvertStringToString(item.TickerSymbol);
                                            stockViewDashBoard = _library.FirstOrDefault(x => x.TickerSymbol == symbol);
                                            if (stockViewDashBoard != null)
                                            {
                                                stockViewDashBoard.NewNewsCaption = 0;
                                                stockViewDashBoard.NewsType = String.Empty;
                                                stockViewDashBoard.NewsDateTime = String.Empty;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Because of this return, the type 2 pass below runs only when e is empty
                        // or _newsViews is empty. When _newsViews is empty that pass finds nothing.
                        return;
                    }
                }

                lock (_newsViews)
                {
                    // The type 2 pass covers all of _newsViews regardless of e. It picks the newest item
                    // per scrip code, and Count is the number of items in that group.
                    var result = _newsViews.Where(x => x.NewsTypeId == 2).OrderByDescending(x => x.NewsDateTime).GroupBy(x => x.ScripCode).Select(g => new
                    {
                        Count = g.Count(),
                        NewsView = g.Select(x => x).ElementAt(0)
                    });

                    if (result.Count() > 0)
                    {
                        lock (_library)
                        {
                            foreach (var item in result)
                            {
                                stockViewDashBoard = _library.FirstOrDefault(x => x.ScripCode == item.NewsView.ScripCode);
                                if (stockViewDashBoard != null)
                                {
                                    stockViewDashBoard.NewNewsCaption = item.Count;
                                    stockViewDashBoard.NewsType = item.NewsView.HeadLines;
                                    stockViewDashBoard.NewsDateTime = item.NewsView.NewsDateTime.ToString();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogException("StockView.UpdateNews", exception);
            }
        }

		/// <summary>
		/// Returns the shared list itself, not a copy; the lock is held only while the reference is
		/// read, so callers that go through it are not protected.
		/// </summary>
		public IList<StockViewDashBoard> GetStockViews()
		{
			try
			{
				lock (this._library)
				{
					return this._library;
				}
			}
			catch (Exception exception)
			{
				GeneralEvents.Reference.InvokeApplicationErrorLog("Stock View Dash Board  : ", exception.Message);
			}
			return null;
		}
    }
}
