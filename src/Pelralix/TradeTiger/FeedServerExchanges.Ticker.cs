/*
 * Feeds the ticker window from the exchange data held on this partial class.
 * GetMarketWatchScripInTicker builds the starting set of tickers for one segment by merging the
 * market-watch scrip codes of that segment's exchanges and fetching TickerData for each.
 * SetValueIntoTicker then pushes each incoming MarketWatchVO to the window, but only when the
 * window is open, its selected segment matches the exchange decoded from the record, and the scrip
 * is watched on that exchange. GetScripList joins scrip codes into one delimited string. Each
 * method catches its own exceptions and logs them, then returns null, a partial result or nothing
 * instead of throwing.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {

        /// <summary>
        /// Joins the codes in list order into one string, using the first element of
        /// Constants.RecordDelimiter as the separator.
        /// </summary>
        private string GetScripList(List<string> lstScripCode)
        {
            System.Text.StringBuilder request = new System.Text.StringBuilder();
            try
            {
                foreach (string item in lstScripCode)
                {
                    // Every code, the last included, is followed by the delimiter, so the codes
                    // "A" and "B" give "A", delimiter, "B", delimiter. An empty list yields an
                    // empty string, not null.
                    request = request.Append(item).Append(Constants.RecordDelimiter[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetScripList", ex);
                // A null list makes the foreach throw, and that lands here. Callers must therefore
                // handle null as well as an empty string.
                return null;
            }
            return request.ToString();
        }

        /// <summary>
        /// Routes one market-watch record to the ticker window. The exchange argument is passed to
        /// UpdateTicker as it stands, while the routing uses the code decoded from field A.
        /// </summary>
        private void SetValueIntoTicker(string exchange, MarketWatchVO marketWatchVO)
        {
            try
            {
                // The decoded code picks the exchange whose ScripInMarketWatch and DicScripMaster
                // are read. A code with no case below does nothing. Every case makes the same
                // three checks in order: the window exists, its selected segment is the one this
                // exchange belongs to, and scrip code B is watched there.
                switch (EncodingHelper.DecodeExchangeCode(marketWatchVO.A))
                {
                    case Constants.ExCode.N:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.CASH && NCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, NCExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.D:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.FUTURE && NFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, NFExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    // U and Q share one branch. Both route to RNExchange and show only while the
                    // window displays the FUTURE segment.
                    case Constants.ExCode.U:
                    case Constants.ExCode.Q:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.FUTURE && RNExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, RNExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.C:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.CASH && BCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, BCExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.M:
                        // The three commodity exchanges below (MX, RM, NX) differ only in the
                        // exchange object they read.
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.COMMODITY && MXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, MXExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.Z:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.COMMODITY && RMExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, RMExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.W:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.COMMODITY && NXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, NXExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.B:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.FUTURE && BFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, BFExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged. The caller gets no signal, and the tick is not shown.
                Logger.Logger.Instance.Error("GetMarketWatchScripInTicker" + ex);
            }
        }

        /// <summary>
        /// Returns a map from scrip code to TickerData for every scrip watched on the segment's
        /// exchanges. CASH merges NC then BC, FUTURE merges NF, BF then RN, and COMMODITY merges MX
        /// then NX. Any other segment returns an empty dictionary. A new dictionary is built on
        /// each call, so the caller owns it and later calls do not change it.
        /// </summary>
        public Dictionary<string, TickerData> GetMarketWatchScripInTicker(Constants.Segement segment)
        {
            Dictionary<string, TickerData> tickerScrip = new Dictionary<string, TickerData>();
            try
            {
                switch (segment)
                {
                    case Constants.Segement.CASH:
                        // ToList copies the keys, so the ForEach loops walk a snapshot rather than
                        // enumerating the live market-watch collection.
                        List<string> lstNCScrip = NCExchange.ScripInMarketWatch.Keys.ToList();
                        if (tickerScrip.Count > 0)
                        {
                            tickerScrip.Clear();
                        }
                        if (lstNCScrip.Count > 0)
                        {
                            lstNCScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // The first exchange adds with Dictionary.Add. Later merged
                                // exchanges assign through the indexer, so a scrip code watched on
                                // two merged exchanges keeps a single entry.
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstBCScrip = BCExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstBCScrip.Count > 0)
                        {
                            lstBCScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // With indexer assignment the later exchange decides the value. A
                                // code watched on both NC and BC keeps one key, holding the
                                // TickerData fetched while walking BC.
                                tickerScrip[scripCode] = _tickerData;
                            });
                        }
                        break;
                    case Constants.Segement.FUTURE:
                        List<string> lstNFScrip = NFExchange.ScripInMarketWatch.Keys.ToList();

                        if (tickerScrip.Count > 0)
                        {
                            tickerScrip.Clear();
                        }
                        if (lstNFScrip.Count > 0)
                        {
                            lstNFScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // Add cannot collide here, because the keys come from a single
                                // exchange's market watch and so are distinct.
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstBFScrip = BFExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstBFScrip.Count > 0)
                        {
                            lstBFScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // With three exchanges, the last one holding a code decides its
                                // value. A code watched on NF and RN ends with the entry fetched
                                // during the RN pass, and BF has no effect on it.
                                tickerScrip[scripCode] = _tickerData;
                            });
                        }
                        List<string> lstRNScrip = RNExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstRNScrip.Count > 0)
                        {
                            lstRNScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // RN is merged last, so its entries overwrite those from NF and
                                // BF.
                                tickerScrip[scripCode] = _tickerData;
                            });
                        }
                        break;
                    case Constants.Segement.COMMODITY:
                        List<string> lstMXScrip = MXExchange.ScripInMarketWatch.Keys.ToList();

                        if (tickerScrip.Count > 0)
                        {
                            tickerScrip.Clear();
                        }
                        if (lstMXScrip.Count > 0)
                        {
                            lstMXScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // MX seeds the commodity map with Add in the same way NC and NF do
                                // for their segments.
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstNXScrip = NXExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstNXScrip.Count > 0)
                        {
                            lstNXScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                // NX entries replace MX entries for shared codes, and MX-only
                                // codes stay in the map.
                                tickerScrip[scripCode] = _tickerData;
                            });
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // If GetTickerData throws partway through, the entries gathered so far are still
                // returned below. The result can then be partial rather than empty, and nothing
                // tells the caller which happened.
                Logger.Logger.Instance.Error("GetMarketWatchScripInTicker" + ex.StackTrace + ex.Message);
            }

            return tickerScrip;
        }
    }
}
