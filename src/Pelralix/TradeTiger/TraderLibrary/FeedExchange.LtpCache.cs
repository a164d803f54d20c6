/*
 * Market data flows through two queues: EnqueueNewLTP adds MarketWatchVO items to mCacheQue,
 * ProcessCacheExData turns each into zero, one or two ChartUpdateItem entries on mCacheChartQue,
 * and ProcessCacheLTP drains those to update charts and minute-wise intervals. Both processing
 * methods loop with no exit condition and log any exception, so a bad item never ends the loop.
 * The queue fields are shared across the partial class and must hold queues before any of these
 * methods run.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;


namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        CQueue<MarketWatchVO> mCacheQue;
        /// <summary>
        /// An enqueue failure is logged and the item is dropped, so the caller never sees the
        /// exception.
        /// </summary>
        private void EnqueueNewLTP(MarketWatchVO pLTP)
        {
            try
            {
                mCacheQue.Enqueue(pLTP);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(this,ex.ToString());
            }
        }

        /// <summary>
        /// Chart work produced by ProcessCacheExData and consumed by ProcessCacheLTP.
        /// </summary>
        CQueue<ChartUpdateItem> mCacheChartQue;

        /// <summary>
        /// Takes one chart item per pass; the loop has no exit, so the calling thread stays here
        /// for good.
        /// </summary>
        private void ProcessCacheLTP()
        {
            while (true)
            {
                try
                {
                    ChartUpdateItem lLTPItem = mCacheChartQue.Dequeue();

                    if (Constants.IsDataLogEnabled)
                    {
                        GeneralEvents.Reference.LogOMSString(this, "LTPUPDATE, EXCHANGE:" + lLTPItem.Exchange + ", SYMBOL:" + lLTPItem.Symbol + ", LTP:" + Convert.ToSingle(lLTPItem.LTP).ToString());
                    }

                    DataSubscriber.UpdateChart(FXCode, lLTPItem.GraphDataType, lLTPItem.Symbol, lLTPItem.Exchange, lLTPItem.LTP, lLTPItem.PriceVolumeArray);

                    // The lookup key combines exchange code, symbol, exchange and the feed
                    // timestamp.
                    List<string> lFeedChartTimeIntervals = FeedChartTimeIntervalsMap.GetFeedChartTimeIntervals(FXCode, lLTPItem.Symbol, lLTPItem.Exchange, lLTPItem.FeedTimeStamp);

                    if (lFeedChartTimeIntervals != null)
                    {
                        // Minute-wise refresh and tracking run only when more than one interval
                        // comes back; null, an empty list or a single interval skips both.
                        if (lFeedChartTimeIntervals.Count > 1)
                        {
                            ChartEngine.UpdateMinuteWise(FXCode, lFeedChartTimeIntervals);
                            DataTracker.Track(lFeedChartTimeIntervals);
                        }
                    }
                }
                catch (Exception lException)
                {
                    // After logging, the loop moves on to the next queued item.
                    GeneralEvents.Reference.LogException(this, "ProcessCacheLTP : " + lException.ToString());
                }
            }
        }

        private void ProcessCacheExData()
        {
            while (true)
            {
                try
                {
                    MarketWatchVO lLTP = mCacheQue.Dequeue();

                    // Items with no exchange data or symbol are skipped, since the symbol is
                    // needed for both set lookups below.
                    if (lLTP == null || lLTP.XChange == null || lLTP.XChange.Symbol == null)
                    {
                        continue;
                    }

                    //EnqueueCharts
                    if (this.InSymbols(lLTP.XChange.Symbol))
                    {
                        // A symbol found by both InSymbols and InExSymbols yields two items with
                        // the same price data, one LTStokal and one STokal; a symbol found by
                        // neither yields none.
                        ChartUpdateItem item = new ChartUpdateItem();
                        item.Exchange = this.Exchange;
                        item.Symbol = lLTP.XChange.Symbol;
                        item.LTP = lLTP.XChange.LTP;
                        item.FeedTimeStamp = lLTP.XChange.XTime;
                        item.PriceVolumeArray = lLTP.XChange.PriceVolumeArray;
                        item.GraphDataType = Constants.GraphDataType.LTStokal;
                        mCacheChartQue.Enqueue(item);
                    }

                    if (this.InExSymbols(lLTP.XChange.Symbol))
                    {
                        ChartUpdateItem item = new ChartUpdateItem();
                        item.Exchange = this.Exchange;
                        item.Symbol = lLTP.XChange.Symbol;
                        item.LTP = lLTP.XChange.LTP;
                        item.FeedTimeStamp = lLTP.XChange.XTime;
                        item.GraphDataType = Constants.GraphDataType.STokal;
                        item.PriceVolumeArray = lLTP.XChange.PriceVolumeArray;
                        mCacheChartQue.Enqueue(item);
                    }
                }
                catch (Exception lException)
                {
                    GeneralEvents.Reference.LogException(this, "ProcessCacheExData : " + lException.ToString());
                }
            }
        }
    }
}
