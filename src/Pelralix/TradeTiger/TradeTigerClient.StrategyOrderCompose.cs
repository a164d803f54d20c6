/*
 * Adds to the client accessors for the cached graph requests and the Ignite performance report and
 * chart, plus helpers for strategy market depth, order sending and the portfolio greeks watch.
 * RemoveStgyMarketDepth splits a holder key into a two-character prefix and an index, drops that
 * index from the opened set and the feed-server collection, then updates or clears the recently
 * opened market depth constants. WatchDataRequest may ask the user about scanner items, then opens
 * a portfolio greeks watch, fills its token maps from a DataTable, requests depth for each item
 * and starts the market watch. Both helpers trace exceptions instead of rethrowing them.
 */
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

// ReSharper disable BitAndInIfCondition
// ReSharper disable once CheckNamespace
namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region Properties

        #region Public

        /// <summary>
        /// The getter returns the backing dictionary itself, so callers change the shared cache,
        /// and the setter replaces that cache reference for every later reader.
        /// </summary>
        public ConcurrentDictionary<GraphKey, List<string>> RequestedGraph
        {
            get
            {
                return ctCachedGraph;
            }
            set
            {
                ctCachedGraph = value;
            }
        }

        #region Ignite property

        /// <summary>
        /// This property and the chart property below only pass the field through, with no
        /// validation or notification.
        /// </summary>
        public TradePerformanceRpt IgnitePerformanceRpt
        {
            get
            {
                return _tradePerformanceRptWindow;
            }
            set
            {
                _tradePerformanceRptWindow = value;
            }
        }

        public IgnitePerformanceChart IgnitePerformanceChart
        {
            get
            {
                return igniteChartContainer;
            }
            set
            {
                igniteChartContainer = value;
            }
        }

        #endregion

        #endregion

        #endregion

        #region Methods

        #region Private

        /// <summary>
        /// Removes a strategy market depth and updates the recently opened market depth.
        /// </summary>
        /// <param name="mdHolder"></param>
        /// <param name="mdCollection"></param>
        public void RemoveStgyMarketDepth(string mdHolder, string mdCollection)
        {
            try
            {
                // The first two characters of mdHolder are a prefix and the rest is the index, so
                // "MD5" gives prefix "MD" and index "5". A holder shorter than two characters
                // makes Substring throw, and the catch below only traces it.
                var mdIndex = mdHolder.Substring(2, mdHolder.Length - 2);
                if (OpenedStgyMarketDepth.Contains(mdIndex))
                {
                    OpenedStgyMarketDepth.Remove(mdIndex);
                }
                if (FeedServerExchanges.DicStgyMarketDepthCollection.ContainsKey(mdIndex))
                {
                    // The entry's own Remove runs before its key leaves the dictionary, while the
                    // entry can still be reached. It gets the prefix and the index separately,
                    // with false as the third argument.
                    FeedServerExchanges.DicStgyMarketDepthCollection[mdIndex].Remove(mdHolder.Substring(0, 2), mdHolder.Substring(2, mdHolder.Length - 2), false);
                    FeedServerExchanges.DicStgyMarketDepthCollection.Remove(mdIndex);
                }
                // While any strategy depth is still open, the recent value is rebuilt as
                // "key,value" from the last entry of DicOpenedMarketDepth.
                if (OpenedStgyMarketDepth.Count > 0)
                {
                    var strMd = new StringBuilder();
                    strMd.Append(DicOpenedMarketDepth.Last().Key).Append(',').Append(DicOpenedMarketDepth.Last().Value);
                    Constants.RecentlyOpenedMarketDepth = strMd.ToString();
                }
                else
                {
                    // With no strategy depth open, all three constants are cleared together so
                    // none of them names a closed depth.
                    Constants.RecentlyOpenedMarketDepth = string.Empty;
                    Constants.RecentlyFocusedMarketDepth = string.Empty;
                    Constants.NewMarketDepth = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Removals done before an exception stay in effect, because the error is only
                // traced.
                GeneralEvents.Reference.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Sends the buy/sell request.
        /// </summary>
        /// <param name="requestString"></param>
        /// <param name="exchangeTradeString"></param>
        private void ComposingBuySellOrder(Constants.FeedRequest requestString, string exchangeTradeString)
        {
            FeedClient.SendRequest(exchangeTradeString, false);
        }

        /// <summary>
        /// this method process the portfolio greek watch request
        /// </summary>
        /// <param name="strAdvMarketWatchReq"></param>
        /// <param name="strMarketWatchReq"></param>
        /// <param name="dt"></param>
        private void WatchDataRequest(string strAdvMarketWatchReq, List<MarketWatchItem> strMarketWatchReq, DataTable dt)
        {
            try
            {
                List<MarketWatchItem> lstMarketWatch = null;
                // An empty request list skips the scanner prompt and goes on with the same list.
                if (strMarketWatchReq.Count() > 0)
                {
                    // Only when at least one item is a scanner is the user asked; answering No
                    // closes the progress window and returns before anything is opened.
                    if (strMarketWatchReq.Any(item => item.IsMarketWatchScanner == true) == true)
                    {
                        if (CustomMessageBox.CustomMessageBox.Show("SHOW_MARKET_WATCH_SCANNER"
                                , Constants.ApplicationTitle
                                , CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo
                                , CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question
                                , CustomMessageBox.CustomMessageBox.SetButtonFocus.First)
                            == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                        {
                            ProgressWindow.CloseWindow(lstMarketWatch);
                            return;
                        }
                        // After Yes, the method returns if no non-scanner items remain. Otherwise
                        // it carries on with the full request list, scanner items included.
                        lstMarketWatch = strMarketWatchReq.Where(item => item.IsMarketWatchScanner == false).ToList();
                        if (lstMarketWatch != null &&
                            lstMarketWatch.Count() > 0)
                        {
                            lstMarketWatch = strMarketWatchReq;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        lstMarketWatch = strMarketWatchReq;
                    }
                }
                else
                {
                    lstMarketWatch = strMarketWatchReq;
                }

                // The watch opens only when either scrip master holds entries; otherwise the
                // method ends without opening anything.
                if (PortFolioGreeksWatchControl.rnScripMaster.Count > 0 || PortFolioGreeksWatchControl.nfScripMaster.Count > 0)
                {
                    // After this check the flag is always true.
                    if (Constants.Mw.PortFolioWatchfromReport == false)
                    {
                        Constants.Mw.PortFolioWatchfromReport = true;
                    }
                    // The tool window that hosts the new watch is found by its content so its
                    // title can be set, and the watch grid is kept in the static gr field.
                    var pg = Constants.Mw.OpenPortfolioGreeksWatch(strAdvMarketWatchReq, true);
                    var docPanel = Constants.Mw.DockSite.ToolWindows.FirstOrDefault(d => d.Content == pg);
                    docPanel.Title = Constants.LastFocusedPortfGreeksWatch;
                    PortFolioGreeksWatchControl.gr = pg.gridPortfolio;
                    // Each row is projected to its EXCHANGE, TOKEN and LTPL columns. A DBNull or
                    // wrongly typed value makes Field throw, and the catch then leaves the maps
                    // partly filled.
                    foreach (var dr in dt.AsEnumerable().Select(r => new
                    {
                        Exchange = r.Field<int>("EXCHANGE")
                        ,
                        Token = r.Field<int>("TOKEN")
                        ,
                        Ltp = r.Field<double>("LTPL")
                    }))
                    {
                        // A row with exchange 0 still updates the price map but not the exchange
                        // map. When a token repeats, the later row overwrites the earlier one, so
                        // for tokens 7, 7 with prices 10 and 12 the map keeps 12.
                        if (dr.Exchange != 0)
                        {
                            if (!pg.dictTokenExchange.ContainsKey(dr.Token))
                            {
                                pg.dictTokenExchange.Add(dr.Token, dr.Exchange);
                            }
                            else
                            {
                                pg.dictTokenExchange[dr.Token] = dr.Exchange;
                            }
                        }
                        if (!pg.dictTokenPrice.ContainsKey(dr.Token))
                        {
                            pg.dictTokenPrice.Add(dr.Token, dr.Ltp);
                        }
                        else
                        {
                            pg.dictTokenPrice[dr.Token] = dr.Ltp;
                        }
                    }

                    // Depth is requested for each item with "Wt" before the market watch starts
                    // and before the grid is refreshed with the same list.
                    foreach (var lst in lstMarketWatch)
                    {
                        FeedRequest.RequestMarketDepth(lst, "Wt");
                    }
                    Mw.StartMarketWatch(lstMarketWatch, true);
                    pg.RefreshGrid(lstMarketWatch);
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.Trace(ex.ToString());
            }
        }

        #endregion

        #region Public

        #region Ignite method

        /// <summary>
        /// Forwards to the overload, passing this client instance along with the item and module
        /// unchanged.
        /// </summary>
        private void SetIgniteTradeItemToAccount(Tuple<IgniteCall, Constants.TradeRequestTranCode> igniteItem, Constants.eAccessModule module)
        {
            SetIgniteTradeItemToAccount(this, igniteItem, module);
        }

        #endregion

        #endregion

        #endregion
    }
}
