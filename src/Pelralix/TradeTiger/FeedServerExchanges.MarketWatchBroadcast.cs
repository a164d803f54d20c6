/*
 * Fans out each market watch tick to the market watch, the feed queue and the panels or handlers
 * that are present, and prepares raw feed packets for splitting. BroadCastMarketWatchVO calls its
 * consumers in a fixed order inside one try block, so an exception in one skips those after it,
 * except the price watch, which has its own catch. PutInByteQ strips a five-byte header, passes
 * the payload through a lazily created CXceed unless the header flag is 85, and hands the result
 * to SplitTick's queue.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;
using System.Windows;
using System.Threading;
using System.Diagnostics;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Windows.Controls;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.XltOption;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.MarketWatch;
using System.Runtime.CompilerServices;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        #region Private methods

        private void BroadCastMarketWatchVO(MarketWatchVO tick, string exCode)
        {
            try
            {
                UpdateMarketWatch(tick, (MarketWatchControl)null);

                // Only feed items get the volume spurt check and are queued on TickQueue.
                if (tick.MWItemVO.IsFeed)
                {
                    #region VolSpurt & HighLowTick

                    SetVolSpurt(tick);
                    TickQueue.Enqueue(tick);

                    #endregion
                }

                if (MainWindow.Reference.ucScripToBuildUpControl != null)
                {
                    if (tick.MWItemVO is NCTick || tick.MWItemVO is BCTick)
                    {
                        MainWindow.Reference.ucScripToBuildUpControl.OnTickReceived(tick.MWItemVO);
                    }
                }

                // Own try so that a failure in the price watch is logged and the remaining
                // consumers still get the tick.
                try
                {
                    if (MainWindow.Reference.expanderContrlPriceWatch != null)
                    {
                        if (tick.MWItemVO is NCTick || tick.MWItemVO is BCTick)
                        {
                            MainWindow.Reference.expanderContrlPriceWatch.OnTickUpdate(tick.MWItemVO);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error("Error in BroadCastMarketWatchVO : " + ex);
                }

                // These static handlers are called only when a subscriber is attached, since
                // invoking a null delegate would throw and abort the rest of the broadcast.
                if (OptionChainControl.OnTickUpdateOptionChain != null)
                {
                    OptionChainControl.OnTickUpdateOptionChain(tick.MWItemVO);
                }

                if (OptionSheet.OnTickUpdateOptionChain != null)
                {
                    OptionSheet.OnTickUpdateOptionChain(tick.MWItemVO);
                }

                if (SmartOption.OnTickUpdateSmartOption != null)
                {
                    SmartOption.OnTickUpdateSmartOption(tick.MWItemVO);
                }

                if (MainWindow.Reference.UcAggregateOI != null)
                {
                    MainWindow.Reference.UcAggregateOI.OnTickUpdate(tick.MWItemVO);
                }

                MarketWatchItem marketWatchItem = new MarketWatchItem
                {
                    Series = tick.MWItemVO.Series,
                    Exchange = tick.MWItemVO.ExchangeSegment,
                    Token = tick.MWItemVO.SeriesUniqueID,
                    ExpiryDate = tick.MWItemVO.ExpiryDate
                };

                // Three-way result: true sends the tick to the index scrip and index mover
                // updates, false to the other scrip update, and null skips the advance/decline
                // control entirely.
                bool? isIndexScrip = Common.IsIndexScrip(marketWatchItem.Exchange, marketWatchItem.Token);
                if (isIndexScrip.HasValue)
                {
                    if (MainWindow.Reference.ucAdvanceDeclineControl != null)
                    {
                        if (isIndexScrip.Value)
                        {
                            MainWindow.Reference.ucAdvanceDeclineControl.UpdateIndexScrip(tick);
                            MainWindow.Reference.ucAdvanceDeclineControl.UpdateIndexMovers(tick);
                        }
                        else
                        {
                            MainWindow.Reference.ucAdvanceDeclineControl.UpdateOtherScrip(tick);
                        }
                    }
                }

                // The row refresh is queued on the UI dispatcher without waiting, so this method
                // carries on while the grid updates later on the UI thread.
                DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new ThreadStart(delegate
                    {
                        Common.RefreshMarketWatchRow(tick);
                    }));

                TickDistributionForMarketDepthObject(tick);

                // The ticker shows the tick of a scrip it lists.
                SetValueIntoTicker(exCode, tick);

                if (tick != null)
                {
                    MainWindow.Reference.OnTickReceived(tick.MWItemVO);
                }
            }
            catch (Exception ex)
            {
                // Any exception above ends the broadcast for this tick after logging, so the
                // consumers after the failing one don't receive it.
                Logger.Logger.Instance.Error("Error in BroadCastMarketWatchVO : " + ex);
            }
        }

        #endregion

        /// <summary>
        /// Byte 4 of the header selects how the payload is handled. bRawData needs at least five
        /// bytes, because a shorter array gives a negative length and the array creation throws
        /// OverflowException.
        /// </summary>
        public void PutInByteQ(byte[] bRawData)
        {
            // Example: a 105-byte packet yields a 100-byte payload, which is copied from offset 5.
            byte[] bDestArry = new byte[bRawData.Length - 5];

            if (bRawData[4] == 85)/// 'U'
            {
                bDestArry = new byte[bRawData.Length - 5];
                Buffer.BlockCopy(bRawData, 5, bDestArry, 0, bDestArry.Length);
            }
            else
            {
                Buffer.BlockCopy(bRawData, 5, bDestArry, 0, bDestArry.Length);
                // CXceed is created on first use and then reused for later packets.
                if (er == null) er = new CXceed();
                bDestArry = er.Xceed(bDestArry);
            }
            // Both branches hand the payload to SplitTick's shared queue.
            SplitTick.Instance.AddTransactionToQueue(bDestArry);
        }
    }
}
