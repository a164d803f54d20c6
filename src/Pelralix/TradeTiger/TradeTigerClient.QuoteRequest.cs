using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Returns the latest tick held for a scrip in the collection of its exchange. Only the
        /// codes NC, BC, NF, BF, MX, NX, RN and RM are looked up. Any other code, a missing scrip
        /// or a thrown exception ends in Constants.TSCHEAD_NULL, so callers must check for that
        /// value and not for null.
        /// </summary>
        public Tick GraphHeadRequest(string exchange, string scripCode, Constants.RequestTranCode transCode = Constants.RequestTranCode.GET_QUOTE_ARGS)
        {

            try
            {
                FeedExchange feedExchange = FeedServerExchanges.FeedExchangeOf(exchange);
                MarketWatchItem scriptype = new MarketWatchItem();
                scriptype.Exchange = exchange;
                scriptype.ScripCode = scripCode;
                // Futures, index and option scrips never return a stored tick in any exchange
                // branch below. They always reach the log step and the null head.
                bool isFutIndOrOption = IsFutIndOrOption(scriptype);

                switch (exchange)
                {
                    case "NC":
                        if (!isFutIndOrOption && FeedServerExchanges.NCExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.NCExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                    case "BC":
                        if (!isFutIndOrOption && FeedServerExchanges.BCExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.BCExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                    case "NF":
                        if (!isFutIndOrOption && FeedServerExchanges.NFExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            NFTick nfTick = FeedServerExchanges.NFExchange.AddedMarketWatch[scripCode].Tick as NFTick;
                            // For an NF scrip whose tick is an NFTick with a zero previous close,
                            // a graph-data request falls through to the log and the null head
                            // instead of returning that tick. Any other request code, a non-NFTick
                            // tick or a non-zero previous close returns the stored tick as usual.
                            if (nfTick == null || nfTick.PrevDayClose != 0 || transCode != Constants.RequestTranCode.GET_GRAPH_DATA)
                            {
                                return FeedServerExchanges.NFExchange.AddedMarketWatch[scripCode].Tick;
                            }
                        }
                        break;
                    case "BF":
                        if (!isFutIndOrOption && FeedServerExchanges.BFExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.BFExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                    case "MX":
                        if (!isFutIndOrOption && FeedServerExchanges.MXExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.MXExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                    case "NX":
                        if (!isFutIndOrOption && FeedServerExchanges.NXExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.NXExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                    case "RN":
                        if (!isFutIndOrOption && FeedServerExchanges.RNExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.RNExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                    case "RM":
                        if (!isFutIndOrOption && FeedServerExchanges.RMExchange.AddedMarketWatch.ContainsKey(scripCode))
                        {
                            return FeedServerExchanges.RMExchange.AddedMarketWatch[scripCode].Tick;
                        }
                        break;
                }

                // A null or empty scrip code skips the log entirely and still returns the null
                // head.
                if (!string.IsNullOrEmpty(scripCode))
                {
                    StringBuilder strb = new StringBuilder();
                    strb.Append("Scrip not available in the NC, BC, NF, BF, MX, NX, RN, RM Exchange Collection  :: SessionID :: ").Append("");
                    strb.Append(Constants.SessionID).Append("");
                    // The request code is logged as its numeric enum value, not its name.
                    strb.Append(((int)transCode).ToString()).Append("").Append("");
                    strb.Append("ExchangeCode :").Append("");

                    // Market-depth requests write the exchange and scrip code joined with no
                    // separator. All other request codes put a colon between them, so code that
                    // parses these log lines must handle both forms.
                    if (transCode == Constants.RequestTranCode.GET_MARKETDEPTH_DATA)
                    {
                        strb.Append(exchange).Append(scripCode).Append("");
                    }
                    else
                    {
                        strb.Append(exchange).Append(":").Append(scripCode).Append("");
                    }

                    strb.Append(",");

                    // The same miss goes to the user-facing error log and also to the application
                    // log as an info line.
                    ErrorLog.AddErrorLog(strb.ToString(), false);
                    GeneralEvents.Reference.Info("DicScripAvailable { BC,NC,MX,NF,BF,NX,RN,RM }; Exchange :" + exchange + " , ScripCode :" + scripCode);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the lookup is logged and swallowed, so the caller gets the null
                // head rather than an exception.
                GeneralEvents.Reference.LogException(ex);
            }

            // Reached on every path that did not return a stored tick.
            return Constants.TSCHEAD_NULL;
        }
    }
}
