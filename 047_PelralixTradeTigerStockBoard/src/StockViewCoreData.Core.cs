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

    // Members of the data holder that its constructor, the company details view and the client reach, moved unchanged
    // out of the pieces that stay out: AddKeyToDictionary from .2; Dispose, Dispose(bool), Cleanup and
    // RaiseRefreshRequest from .12; the reader of the scrips' details, AddStockViewScripDetailsData, from
    // StockView.Core.cs.
    public partial class StockViewCoreData
    {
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
    }
}
