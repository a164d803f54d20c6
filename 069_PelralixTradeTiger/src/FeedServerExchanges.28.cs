using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.Ticker;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger
{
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

        /// <summary>
        /// Items match only when both the exchange and the ScripKey are equal.
        /// </summary>
        private static bool IsSameMarketWatchItem(MarketWatchItem e, MarketWatchItem item)
        {
            if (e.Exchange == item.Exchange)
            {
                return e.ScripCode == item.ScripCode;
            }
            return false;
        }

        private static bool IsTickOfMarketWatchItem(Tick e, MarketWatchItem item)
        {
            if (e.ScripCode == item.ScripKey)
            {
                return e.Exchange == item.Exchange;
            }
            return false;
        }

        private static bool IsModuleKey(KeyValuePair<string, List<Constants.TTModules>> e, string key)
        {
            return e.Key == key;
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
        /// Raises and immediately logs an exception when hasInvalidItem is set. Nothing propagates
        /// to the caller, and the item argument is not used.
        /// </summary>
        private void ValidateMarketWatchItem(MarketWatchItem e, bool hasInvalidItem)
        {
            try
            {
                if (hasInvalidItem)
                {
                    throw new Exception("Invalid market watch item");
                }
            }
            catch (IndexOutOfRangeException e2)
            {
                Logger.Logger.GetInstance.WriteException(e2);
            }
            catch (Exception e4)
            {
                Logger.Logger.GetInstance.WriteException(e4);
            }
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

        /// <summary>
        /// count must parse as an integer, since Convert.ToInt32 throws on non-numeric text and
        /// returns 0 for null.
        /// </summary>
        private static bool IsSubscribedCount(KeyValuePair<string, int> e, string count)
        {
            return e.Value == Convert.ToInt32(count);
        }
    }
}
