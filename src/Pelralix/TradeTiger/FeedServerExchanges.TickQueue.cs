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
        /// <summary>
        /// Reloads the advance/decline counts for one exchange. An exchange with no entry in the
        /// table returns without doing anything.
        /// </summary>
        private void RefreshAdvanceDecline(string exchange)
        {
            try
            {
                Constants.ExCode exCode = Common.GetExCode(exchange);
                if (!MarketData.ADS.ContainsKey(exCode))
                {
                    return;
                }

                MainWindow.Reference.ucAdvanceDeclineControl.LoadAdvanceDecline(MarketData.ADS[exCode]);
                // NC also reloads NF, and BC also reloads BF. Both lookups index the table
                // directly, so a missing NF or BF entry throws and is logged.
                switch (exCode)
                {
                    case Constants.ExCode.NC:
                        MainWindow.Reference.ucAdvanceDeclineControl.LoadAdvanceDecline(MarketData.ADS[Constants.ExCode.NF]);
                        break;
                    case Constants.ExCode.BC:
                        MainWindow.Reference.ucAdvanceDeclineControl.LoadAdvanceDecline(MarketData.ADS[Constants.ExCode.BF]);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(String.Concat("Error in RefreshAdvanceDecline : ", ex.Message, "\r\n", ex.StackTrace));
            }
        }

        /// <summary>
        /// This is an endless consumer loop for TickQueue. It only ends when the thread does, and
        /// each iteration's exception is logged and then swallowed, so one bad tick never stops
        /// later ones.
        /// </summary>
        private void ProcessTickQueue()
        {
            while (true)
            {
                try
                {
                    // The null check that follows covers a null result from Dequeue. After it,
                    // every consumer below sees the same tick in a fixed order.
                    MarketWatchVO tick = TickQueue.Dequeue();
                    if (tick != null)
                    {
                        // Stock view, basket and stock-basket watches only get ticks flagged as
                        // feed. All the other consumers below get every dequeued tick.
                        if (tick.MWItemVO.IsFeed)
                        {
                            #region StockView

                            if (MainWindow.Reference.UcStockViewDashBoard != null || MainWindow.Reference.UCStockViewCompanyDetails != null)
                            {
                                ucStockViewDashBoardControl.Instance.OnTickUpdate(tick.MWItemVO);
                            }

                            #endregion StockView

                            if (MainWindow.Reference.ucStockBasketWatchControl != null)
                            {
                                MainWindow.Reference.ucStockBasketWatchControl.OnTickUpdate(tick.MWItemVO);
                            }
                            if (MainWindow.Reference.ucBasketWatchControl != null)
                            {
                                if (MainWindow.Reference.ucBasketWatchControl.IsBasic)
                                {
                                    MainWindow.Reference.ucBasketWatchControl.OnTickUpdate(tick.MWItemVO.ExchangeSegment, tick.MWItemVO);
                                }
                            }
                        }

                        StockScanner.Instance.OnTickUpdate(tick);

                        if (MainWindow.Reference.UCResearchPerform != null && Constants.IsPerformanceCallOpen)
                        {
                            MainWindow.Reference.UCResearchPerform.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.UCStockIdeas != null && Constants.IsStockIdeaOpen)
                        {
                            AvoptionVO.Instance.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.UCTodaysCall != null && Constants.IsTodCallOpen)
                        {
                            MainWindow.Reference.UCTodaysCall.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.igniteCallPerformsVM != null && Constants.IsIgPerformanceOpen)
                        {
                            MainWindow.Reference.igniteCallPerformsVM.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.igniteCallsVM != null && Constants.IsIgniteCallsWatchOpen)
                        {
                            MainWindow.Reference.igniteCallsVM.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.igniteHitsVM != null && Constants.IsIgniteHitListOpen)
                        {
                            MainWindow.Reference.igniteHitsVM.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.xltpicksCallsVM != null && Constants.IsXltCallWatchOpen)
                        {
                            MainWindow.Reference.xltpicksCallsVM.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.xltCallPerformsVM != null && Constants.IsXltPerformanceOpen)
                        {
                            MainWindow.Reference.xltCallPerformsVM.OnTickUpdate(tick.MWItemVO);
                        }

                        if (DashBoard.IsXltOptCallDashboardOpen)
                            DashBoard.Instance.WorkOnTickReceived(tick.MWItemVO);

                        if (Constants.IsTradeHunterCallWatchOpen)
                        {
                            TradeHunterVM.Instance.OnCallWatchTick(tick.MWItemVO);
                        }

                        if (Constants.IsTradeHunterLevelWatchOpen)
                        {
                            TradeHunterVM.Instance.OnLevelWatchTick(tick.MWItemVO);
                        }

                        if (Constants.IsTradeHunterPerformanceOpen)
                        {
                            TradeHunterVM.Instance.OnPerformanceTick(tick.MWItemVO);
                        }

                        if (Constants.IsTHCaveatScannerOpen)
                        {
                            TradeHunterVM.Instance.OnCaveatScannerTick(tick.MWItemVO);
                        }

                        if (Constants.IsTHDATRScannerOpen)
                        {
                            TradeHunterVM.Instance.OnDATRScannerTick(tick.MWItemVO);
                        }

                        if (Constants.IsRohitScannerCallWatchOpen)
                        {
                            RohitSharmaScannerVM.Instance.OnTickUpdate(tick.MWItemVO);
                        }

                        if (MainWindow.Reference.expanderContrlPriceWatch != null
                            || MainWindow.Reference.FeedServerExchanges.DicGraphCollection.Count > 0)
                        {
                            BroadCastTickToGraphs(tick.MWItemVO.ExchangeSegment, tick);
                        }

                        if (MainWindow.Reference.ucSpreadChartControl != null)
                        {
                            BroadCastTickToSpreadChart(tick.MWItemVO.ExchangeSegment, tick);
                        }

                        // Report queues are fed only for clients, and for partner-branch users
                        // without advance orders. Other user types never enqueue report ticks.
                        if (Store.UserType == Constants.User.Client
                            || (Store.UserType == Constants.User.PartnerBranch && !Store.UserInfo.IsAdvanceOrderEnabled))
                        {
                            if (Constants.IsNewReport)
                            {
                                // With the new report enabled, a partner-branch user also needs
                                // the dynamic cash report flag; clients always qualify. Users who
                                // do not qualify get no report feed at all on this path.
                                bool isDynamicReportUser = Store.UserType == Constants.User.Client
                                    || (Store.UserType == Constants.User.PartnerBranch
                                        && !Store.UserInfo.IsAdvanceOrderEnabled
                                        && Store.UserInfo.IsDynCashRptEnablePB == true);

                                string series = Convert.ToString(tick.MWItemVO.Series);
                                // The four cash series go to the new report queue. Other series go
                                // to the new queue only when the new F&O report is on, and
                                // otherwise to the old report queue.
                                if (series != null
                                    && (series == "CASH_SERIES_1" || series == "CASH_SERIES_2" || series == "CASH_SERIES_3" || series == "CASH_SERIES_4"))
                                {
                                    if (isDynamicReportUser)
                                    {
                                        NewReportServices.Instance.oFeedQueue.Enqueue(tick.MWItemVO);
                                    }
                                }
                                else if (Constants.IsNewFOReport)
                                {
                                    if (isDynamicReportUser)
                                    {
                                        NewReportServices.Instance.oFeedQueue.Enqueue(tick.MWItemVO);
                                    }
                                }
                                else if (isDynamicReportUser)
                                {
                                    ReportServices.Instance.oFeedQueue.Enqueue(tick.MWItemVO);
                                }
                            }
                            else
                            {
                                ReportServices.Instance.oFeedQueue.Enqueue(tick.MWItemVO);
                            }
                        }

                        MarketWatchAlert.Instance.CheckAndNotifyForAlert(tick.MWItemVO);

                        List<string> lstSymList = null;
                        List<string> lstGreekList = null;
                        List<string> lstOptionChainList = null;

                        // Each exchange code maps the tick's token to the strategy, greek and
                        // option-chain symbol lists that hold it. BC, RM and unknown codes match
                        // no lists, so no such views are updated for them.
                        switch (tick.MWItemVO.ExCode)
                        {
                            case Constants.ExCode.NC:
                                if (NCExchange.ScripInStgyMarketWatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstSymList = NCExchange.ScripInStgyMarketWatch[tick.MWItemVO.SeriesUniqueID];
                                if (NCExchange.ScripInAdvanceOptionChain.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstOptionChainList = NCExchange.ScripInAdvanceOptionChain[tick.MWItemVO.SeriesUniqueID];
                                if (NCExchange.ScripInPortFolioGreekwatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstGreekList = NCExchange.ScripInPortFolioGreekwatch[tick.MWItemVO.SeriesUniqueID];
                                break;
                            case Constants.ExCode.NF:
                                if (NFExchange.ScripInStgyMarketWatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstSymList = NFExchange.ScripInStgyMarketWatch[tick.MWItemVO.SeriesUniqueID];
                                if (NFExchange.ScripInPortFolioGreekwatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstGreekList = NFExchange.ScripInPortFolioGreekwatch[tick.MWItemVO.SeriesUniqueID];
                                if (NFExchange.ScripInAdvanceOptionChain.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstOptionChainList = NFExchange.ScripInAdvanceOptionChain[tick.MWItemVO.SeriesUniqueID];
                                break;
                            // RQ ticks use the RN lookup tables.
                            case Constants.ExCode.RN:
                            case Constants.ExCode.RQ:
                                if (RNExchange.ScripInStgyMarketWatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstSymList = RNExchange.ScripInStgyMarketWatch[tick.MWItemVO.SeriesUniqueID];
                                if (RNExchange.ScripInPortFolioGreekwatch.ContainsKey(tick.MWItemVO.SeriesUniqueID))
                                {
                                    try
                                    {
                                        // A zero open interest with this restriction status
                                        // triggers a lookup of the next-month contract. Only the
                                        // date part before the first space of the expiry is passed
                                        // on.
                                        if (tick.MWItemVO.OpenInterest == 0f && tick.MWItemVO.RestrictionStatus == "Curre")
                                        {
                                            string sDate = string.Empty;
                                            string[] arrDate = tick.MWItemVO.ExpiryDate.Split(new char[] { ' ' });
                                            if (arrDate.Length > 0)
                                            {
                                                sDate = arrDate[0].Trim();
                                            }

                                            string nextSymbol = GetNextSymbol(tick.MWItemVO.ExchangeSegment, sDate);
                                            DataModel.Tick extTick = MainWindow.Reference.FindTickByTradingSymbol(tick.MWItemVO.ExchangeSegment, nextSymbol);

                                            // If no next-month tick is found, this throws. The
                                            // inner catch logs it, and the greek list is still
                                            // assigned below.
                                            tick.MWItemVO.NextMonthSymbol = extTick.TradingSymbol;
                                        }
                                    }
                                    catch (Exception ExceptionTkOI)
                                    {
                                        Logger.Logger.Instance.Error("Error : Apply Open Interest for CASH : " + ExceptionTkOI);
                                    }
                                    lstGreekList = RNExchange.ScripInPortFolioGreekwatch[tick.MWItemVO.SeriesUniqueID];
                                }
                                if (RNExchange.ScripInAdvanceOptionChain.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstOptionChainList = RNExchange.ScripInAdvanceOptionChain[tick.MWItemVO.SeriesUniqueID];
                                break;
                            case Constants.ExCode.BF:
                                if (BFExchange.ScripInStgyMarketWatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstSymList = BFExchange.ScripInStgyMarketWatch[tick.MWItemVO.SeriesUniqueID];
                                break;
                            case Constants.ExCode.MX:
                                if (MXExchange.ScripInStgyMarketWatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstSymList = MXExchange.ScripInStgyMarketWatch[tick.MWItemVO.SeriesUniqueID];
                                break;
                            case Constants.ExCode.NX:
                                if (NXExchange.ScripInStgyMarketWatch.ContainsKey(tick.MWItemVO.SeriesUniqueID)) lstSymList = NXExchange.ScripInStgyMarketWatch[tick.MWItemVO.SeriesUniqueID];
                                break;
                            case Constants.ExCode.BC:
                                break;
                            case Constants.ExCode.RM:
                                break;
                            default:
                                break;
                        }

                        if (lstSymList != null)
                        {
                            // Each list is locked while it is walked, so writers that lock the
                            // same list cannot change it in the middle of the iteration.
                            lock (lstSymList)
                            {
                                lstSymList.ForEach(tradingSym => UpdateStrategyMarketWatch(tradingSym, tick));
                            }
                        }

                        if (lstGreekList != null)
                        {
                            lock (lstGreekList)
                            {
                                lstGreekList.ForEach(tradingSym => UpdatePortfolioGreekWatch(tradingSym, tick));
                            }
                        }

                        if (lstOptionChainList != null)
                        {
                            lock (lstOptionChainList)
                            {
                                lstOptionChainList.ForEach(tradingSym => UpdateAdvanceOptionChain(tradingSym, tick));
                            }
                        }

                        try
                        {
                            // Failures in the hit map are caught separately, so they cannot skip
                            // the UI refresh that is posted after this block.
                            foreach (var item in MainWindow.Reference.FeedServerExchanges.HitMapCollection)
                            {
                                item.Value.PriceUpdate(tick);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.Instance.Error("Error in hit map price update : " + ex);
                        }

                        DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                            new ThreadStart(delegate
                            {
                                Common.UpdateSelectedMarketWatch();
                            }));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.Instance.Error("Error in ProcessTickQueue : " + ex);
                }
            }
        }

        /// <summary>
        /// Stops each exchange in a fixed order. One exception aborts the stops for every exchange
        /// after it in the list; it is logged and not rethrown.
        /// </summary>
        public void StopExchange()
        {
            try
            {
                NCExchange.StopExchange();
                NFExchange.StopExchange();
                RNExchange.StopExchange();
                BCExchange.StopExchange();
                MXExchange.StopExchange();
                RMExchange.StopExchange();
                BFExchange.StopExchange();
                NXExchange.StopExchange();
            }
            catch (Exception e)
            {
                Logger.Logger.Instance.Error("Error : " + e);
            }
        }
    }
}
