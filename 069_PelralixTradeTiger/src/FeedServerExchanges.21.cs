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
        /// Routes a market-watch tick to the scrolling ticker. A tick is forwarded only when the
        /// ticker window exists, the ticker shows the segment that matches the tick's decoded
        /// exchange, and the scrip is in that exchange's market watch. Otherwise the tick is
        /// dropped for the ticker.
        /// </summary>
        private void SetValueIntoTicker(string exchange, MarketWatchVO marketWatchVO)
        {
            try
            {
                // The decoded exchange code picks both the segment that must be showing and the
                // exchange whose scrip master gives the display entry. U and Q share one branch,
                // and exchange codes with no case are ignored.
                switch (EncodingHelper.DecodeExchangeCode(marketWatchVO.A))
                {
                    case Constants.ExCode.N:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.CASH && NCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            // The DicScripMaster indexer throws if the scrip is in
                            // ScripInMarketWatch but not in the master. The catch below logs that
                            // and drops the tick.
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, NCExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
                    case Constants.ExCode.D:
                        if (TradeTigerClient.Reference.TickerWindow != null && TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.FUTURE && NFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                        {
                            TradeTigerClient.Reference.TickerWindow.UpdateTicker(exchange, marketWatchVO.B, NFExchange.DicScripMaster[marketWatchVO.B], marketWatchVO.H, marketWatchVO.I);
                        }
                        break;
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
                Logger.Logger.Instance.Error("GetMarketWatchScripInTicker" + ex);
            }
        }

        /// <summary>
        /// Builds the scrip list shown by the ticker for one segment, keyed by scrip code. CASH
        /// merges NC and BC, FUTURE merges NF, BF and RN, and COMMODITY merges MX and NX. Any other
        /// segment returns an empty dictionary.
        /// </summary>
        public Dictionary<string, TickerData> GetMarketWatchScripInTicker(Constants.Segement segment)
        {
            // Each call creates a new dictionary, so the Clear calls below never find entries.
            Dictionary<string, TickerData> tickerScrip = new Dictionary<string, TickerData>();
            try
            {
                switch (segment)
                {
                    case Constants.Segement.CASH:
                        // ToList takes a snapshot, so the set can change during the loop without
                        // breaking the enumeration.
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
                                // Dictionary.Add throws on a duplicate key. If the same scrip code
                                // is watched on two merged exchanges, the loop stops there. The
                                // caller then gets only the entries added before the duplicate,
                                // and the exception is logged.
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstBCScrip = BCExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstBCScrip.Count > 0)
                        {
                            lstBCScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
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
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstBFScrip = BFExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstBFScrip.Count > 0)
                        {
                            lstBFScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstRNScrip = RNExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstRNScrip.Count > 0)
                        {
                            lstRNScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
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
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        List<string> lstNXScrip = NXExchange.ScripInMarketWatch.Keys.ToList();
                        if (lstNXScrip.Count > 0)
                        {
                            lstNXScrip.ForEach(delegate (string scripCode)
                            {
                                TickerData _tickerData = ValueprovidersDS68.GetTickerData(scripCode);
                                tickerScrip.Add(scripCode, _tickerData);
                            });
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetMarketWatchScripInTicker" + ex.StackTrace + ex.Message);
            }

            // On failure this still returns whatever was added before the exception, never null.
            return tickerScrip;
        }

        /// <summary>
        /// Caption format is "&lt;segment&gt; - &lt;symbol&gt; - Market Depth". Only the NC, BC,
        /// NF, MX and NX segment codes are handled. Any other code, or a lookup failure, returns an
        /// empty string.
        /// </summary>
        public string GetMarketDepthCaption(string exchCode, string scripCode)
        {
            try
            {
                switch (exchCode)
                {
                    case ServerConstants.NC_Exchange_SegmentCode:
                        return NCExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + NCExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.BC_Exchange_SegmentCode:
                        return BCExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + BCExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.NF_Exchange_SegmentCode:
                        return NFExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + NFExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.MX_Exchange_SegmentCode:
                        return MXExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + MXExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                    case ServerConstants.NX_Exchange_SegmentCode:
                        return NXExchange.ScripMaster.ExchangeSegment(scripCode) + " - " + NXExchange.ScripMaster.ExchangeSymbol(scripCode) + " - Market Depth";
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetMarketDepthCaption" + ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Applies index side effects for one index tick. For some exchanges it copies the matching
        /// VIX index's Bid into BBuyPrice, then passes the tick to the exchange-indices window. It
        /// returns the same instance, or null if anything throws.
        /// </summary>
        private static MarketADS ValidateTickerIndex(MarketADS tickData)
        {
            try
            {
                Constants.ExCode exchCode = EncodingHelper.DecodeExchangeCode(tickData);

                switch (exchCode)
                {
                    case Constants.ExCode.C:
                        MarketIndex VIX = null;
                        // IndexValues is locked here, so other code that writes to it is expected
                        // to take the same lock. Only the lookup is inside the lock, and the Bid
                        // is read afterwards.
                        lock (MarketData.IndexValues)
                        {
                            // FirstOrDefault on a dictionary yields a default KeyValuePair when
                            // the key is absent. Its Value is then null, which the check below
                            // relies on.
                            VIX = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.BC_Exchange_INDIAVIX).Value;
                        }
                        // BBuyPrice is overwritten only when the tick's own segment is this
                        // exchange's segment code and the VIX entry exists. In every other case it
                        // keeps its incoming value.
                        if (tickData.ExchangeSegment == ServerConstants.BC_Exchange_SegmentCode && VIX != null)
                        {
                            float VIXxBuy = VIX.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateBSEIndex(tickData);
                        break;
                    case Constants.ExCode.M:
                        MarketIndex VIX1 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX1 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.BFC_Scrip_VIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.MX_Exchange_SegmentCode && VIX1 != null)
                        {
                            float VIXxBuy = VIX1.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateMCXIndex(tickData);
                        break;
                    case Constants.ExCode.W:
                        MarketIndex VIX2 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX2 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.BFD_Scrip_VIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.NX_Exchange_SegmentCode && VIX2 != null)
                        {
                            float VIXxBuy = VIX2.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNCDEXIndex(tickData);
                        break;
                    case Constants.ExCode.N:
                        MarketIndex VIX3 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX3 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.NC_Exchange_INDIAVIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.NC_Exchange_SegmentCode && VIX3 != null)
                        {
                            float VIXxBuy = VIX3.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNSEIndex(tickData);
                        break;
                    // U and Q look up the RN VIX key but go to the same NSE index display as N.
                    case Constants.ExCode.U:
                    case Constants.ExCode.Q:
                        MarketIndex VIX4 = null;
                        lock (MarketData.IndexValues)
                        {
                            VIX4 = MarketData.IndexValues.FirstOrDefault(d => d.Key == ServerConstants.RN_Exchange_INDIAVIX).Value;
                        }
                        if (tickData.ExchangeSegment == ServerConstants.RN_Exchange_SegmentCode && VIX4 != null)
                        {
                            float VIXxBuy = VIX4.Bid;
                            tickData.BBuyPrice = VIXxBuy;
                        }
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNSEIndex(tickData);
                        break;
                    // D has no VIX substitution and only forwards the tick.
                    case Constants.ExCode.D:
                        if (TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow != null)
                            TradeTigerClient.Reference.FeedServerExchanges.ExchangeIndicesWindow.UpdateNFOIndex(tickData);
                        break;
                }
                return tickData;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("UpdateInexValueToTicker" + ex.ToString());
            }
            // A null return means processing failed. The exception has already been logged.
            return null;
        }

        /// <summary>
        /// Recolours the LTP, change, percent-change and LTT fields of the main layout for the
        /// given scrip. The work is queued on the UI thread because WPF controls may only be
        /// touched there.
        /// </summary>
        private void ChangeUIColor(MarketWatchVO marketWatchVO)
        {
            // The row key is the concatenation of D and B. It must be built the same way as the
            // keys of DicExch_MarketWatch_RowInfo and DicMarketWatchScrips.
            string exchangeName = marketWatchVO.D + marketWatchVO.B;
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                if (CommonData.DicExch_MarketWatch_RowInfo.Keys.Contains(exchangeName))
                {
                    int rowHandle = CommonData.DicExch_MarketWatch_RowInfo[exchangeName];
                    // Colours change only when the scrip's row handle is in LstRowHandle. A scrip
                    // found in the row map but not in that list is skipped.
                    if (CommonData.LstRowHandle.Contains(rowHandle))
                    {
                        // The first argument to UIColorChange names the field whose change decides
                        // the colour. The same field name is passed to both the background and the
                        // foreground call.
                        MainWindow.Reference.textLTP.Background = UIColorChange.GetChangedBackGroundColor("ag", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textLTP.Foreground = UIColorChange.GetChangedForeGroundColor("ag", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);

                        MainWindow.Reference.textChng.Background = UIColorChange.GetChangedBackGroundColor("Net", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textChng.Foreground = UIColorChange.GetChangedForeGroundColor("Net", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);

                        MainWindow.Reference.textPerChng.Background = UIColorChange.GetChangedBackGroundColor("PerNet", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textPerChng.Foreground = UIColorChange.GetChangedForeGroundColor("PerNet", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);

                        MainWindow.Reference.textLTT.Background = UIColorChange.GetChangedBackGroundColor("ltQ", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                        MainWindow.Reference.textLTT.Foreground = UIColorChange.GetChangedForeGroundColor("ltQ", marketWatchVO.B, MarketWatchData.Current.DicMarketWatchScrips[exchangeName]);
                    }
                }
            }));
        }

        /// <summary>
        /// Forwards depth levels J, K, L and M to the ticker and the stock board. Both updates run
        /// inside one UI-thread dispatch.
        /// </summary>
        private void UpdateMarketDepthInTicker(MarketWatchVO marketWatchVO)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(() =>
            {
                List<Constants.LayoutWindowType> activeSessions = MarketData.Listenner.GetActiveSessions();
                // Ticker depth updates are skipped while a STOCKBOARD_WINDOW session is active.
                // The stock board update below runs in either case.
                if (!activeSessions.Contains(Global.Constants.LayoutWindowType.STOCKBOARD_WINDOW))
                {
                    if (TradeTigerClient.Reference.TickerWindow != null)
                    {
                        if (TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.CASH)
                        {
                            // The exchanges are tried in order and only the first one that watches
                            // the scrip receives the depth. If a code is watched on NC and BC,
                            // only NSE is updated.
                            if (NCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.NSE, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (BCExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.BSE, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                        }
                        else if (TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.FUTURE)
                        {
                            if (NFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.NSEFO, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (BFExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.BSEFO, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (RNExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.NSECDS, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                        }
                        else if (TradeTigerClient.Reference.TickerWindow.selectedSegment == Constants.Segement.COMMODITY)
                        {
                            if (MXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.MCXSX, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                            else if (NXExchange.ScripInMarketWatch.ContainsKey(marketWatchVO.B))
                            {
                                TradeTigerClient.Reference.TickerWindow.UpdateDepths(Constants.Exchanges.MFO, marketWatchVO.B, marketWatchVO.J, marketWatchVO.K, marketWatchVO.L, marketWatchVO.M);
                            }
                        }
                    }
                }


                try
                {
                    // The stock board gets the tick only when its segment's string form equals the
                    // decoded segment of C and the scrip code matches. Exceptions here are
                    // swallowed so the dispatched call always completes.
                    if (Singleton.StockBoardWindow != null && Singleton.StockBoardWindow._segment.ToString() == EncodingHelper.DecodeSegmentCode(marketWatchVO.C))
                    {
                        if (marketWatchVO.B == Singleton.StockBoardWindow.scripCode)
                        {
                            TradeTigerClient.Reference.FeedServerExchanges.StockBoardWindow.UpdateFeedToStockBoard(marketWatchVO);
                        }
                    }
                }
                catch
                {

                }
            }));
        }

        /// <summary>
        /// Composes and sends a request to the feed server. MarketDepth and subscribe or
        /// unsubscribe send identical text, with the scrip list after the price-notification code.
        /// They differ only in the response handler and in the tranCode passed along.
        /// </summary>
        private void SendMarketDepthRequest(Constants.TradeRequestTranCode tranCode, List<string> lstScripCode, bool liveFeed = true, int selectedOption = 0)
        {
            try
            {
                string builder = null;

                switch (tranCode)
                {
                    case Constants.TradeRequestTranCode.MarketDepth:
                        builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                CommonConstant.TransactionCodeSeperator + ServerConstants.SendPriceNotification + CommonConstant.TransactionCodeSeperator, GetScripList(lstScripCode));
                        CLR_CODE_RUN(false, DepthFunctionRsp, tranCode, builder);
                        break;
                    case Constants.TradeRequestTranCode.ScripSubcribe:
                    case Constants.TradeRequestTranCode.ScripUnSubcribe:
                        builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                CommonConstant.TransactionCodeSeperator + ServerConstants.SendPriceNotification + CommonConstant.TransactionCodeSeperator, GetScripList(lstScripCode));
                        CLR_CODE_RUN(false, SpecialFunctionRsp, tranCode, builder);
                        break;
                    case Constants.TradeRequestTranCode.GetMarketWatchStockUpdate:
                        // Options 0 and 1 request a market-watch snapshot filtered by the modules
                        // the user may access. Option 2 requests the research subscription
                        // instead. Any other option sends nothing but is still logged below.
                        if (selectedOption == 0 || selectedOption == 1)
                        {
                            string scripFilterStr = string.Empty;
                            // A module is added only when it is present in DicModule and its value
                            // equals iACCESS. If neither is granted, the filter is empty and the
                            // request ends with the separator.
                            if (UserInfo.DicModule.Keys.Contains(Constants.eAccessModule.CashMarketM))
                            {
                                if (UserInfo.DicModule[Constants.eAccessModule.CashMarketM] == Constants.iACCESS)
                                {
                                    scripFilterStr = string.Concat(scripFilterStr, Constants.eAccessModule.CashMarketM, CommonConstant.TransactionPacketSeparator);
                                }
                            }
                            if (UserInfo.DicModule.Keys.Contains(Constants.eAccessModule.FuturesAndOptionsM))
                            {
                                if (UserInfo.DicModule[Constants.eAccessModule.FuturesAndOptionsM] == Constants.iACCESS)
                                {
                                    scripFilterStr = string.Concat(scripFilterStr, Constants.eAccessModule.FuturesAndOptionsM, CommonConstant.TransactionPacketSeparator);
                                }
                            }
                            // TrimEnd strips only trailing commas. It removes the last module
                            // separator only when TransactionPacketSeparator is a comma.
                            scripFilterStr = scripFilterStr.TrimEnd(',');
                            builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                          CommonConstant.TransactionCodeSeperator, selectedOption, CommonConstant.TransactionCodeSeperator, scripFilterStr);
                            CLR_CODE_RUN(false, SpecialFunctionRsp, tranCode, builder);
                        }
                        else if (selectedOption == 2)
                        {
                            builder = string.Concat(SpecialFunctionReq, CommonConstant.TransactionCodeSeperator, ServerConstants.DepthByOrderRequest,
                                                         CommonConstant.TransactionCodeSeperator, selectedOption, CommonConstant.TransactionCodeSeperator,
                                                         Constants.ResearchSubscription);
                            // Option 2 is answered through DepthFunctionRsp, while options 0 and 1
                            // use SpecialFunctionRsp.
                            CLR_CODE_RUN(false, DepthFunctionRsp, tranCode, builder);
                        }
                        break;
                }
                Logger.Logger.Instance.Debug("SendMarketDepthRequest" + selectedOption);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("SendMarketDepthRequest", ex);
            }
        }

        /// <summary>
        /// Joins scrip codes, each followed by the first character of RecordDelimiter, including
        /// the last one. With codes "11" and "22" and delimiter d, the result is "11d22d". An empty
        /// list gives an empty string, and a null list is caught and returns null.
        /// </summary>
        private string GetScripList(List<string> lstScripCode)
        {
            System.Text.StringBuilder request = new System.Text.StringBuilder();
            try
            {
                foreach (string item in lstScripCode)
                {
                    // Only RecordDelimiter[0] is used, so a multi-character delimiter contributes
                    // just its first character.
                    request = request.Append(item).Append(Constants.RecordDelimiter[0]);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error("GetScripList", ex);
                return null;
            }
            return request.ToString();
        }
    }
}
