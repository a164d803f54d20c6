using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The feed's tick route into the market watches: the scrips a subscription adds to its exchange's market watch
    /// holder, a tick message parsed by the scrip's tick there, and the members that BroadCastMarketWatchVO
    /// reads.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>The decompressor of PutInByteQ, made on the first compressed packet.</summary>
        private CXceed er;

        /// <summary>The feed exchange of an exchange code of the feed (field 5 of a message: NC, BC, NF ...); null when none is open.</summary>
        internal FeedExchange GetExchangeOfCode(string exchange)
        {
            switch ((exchange ?? string.Empty).ToUpperInvariant())
            {
                case "NC": return NCExchange;
                case "BC": return BCExchange;
                case "NF": return NFExchange;
                case "BF": return BFExchange;
                case "RN": case "NR": return RNExchange;
                case "MX": return MXExchange;
                case "RM": return RMExchange;
                case "NX": return NXExchange;
                case "MF": return MFExchange;
                default: return null;
            }
        }

        /// <summary>
        /// The feed exchanges beside NSE cash whose feed the client checks at its start (TradeTigerClient.InitFeedServerExchanges:
        /// BC, NF, BF, MX, NX, RN, RM), made and set up with their feed codes as InitializeExchanges sets up NCExchange (the
        /// other versions' set-ups of each, with their handlers, are not compiled; RN with its code and name as
        /// InitializeRNExchange gives them).
        /// </summary>
        private void ConnectFeedExchanges()
        {
            (BCExchange = new BCExchange()).Connect(Constants.ExCode.BC, "BC", "BC", 1, 1, 1, 1, 1);
            (NFExchange = new NFExchange()).Connect(Constants.ExCode.NF, "NF", "NF", 1, 1, 1, 1, 1);
            (BFExchange = new BFExchange()).Connect(Constants.ExCode.BF, "BF", "BF", 1, 1, 1, 1, 1);
            (MXExchange = new MXExchange()).Connect(Constants.ExCode.MX, "MX", "MX", 1, 1, 1, 1, 1);
            (NXExchange = new NXExchange()).Connect(Constants.ExCode.NX, "NX", "NX", 1, 1, 1, 1, 1);
            (RNExchange = new RNExchange()).Connect(Constants.ExCode.NSECurr, "RN", "RNFeed", 1, 1, 1, 0, 1);
            (RMExchange = new RMExchange()).Connect(Constants.ExCode.RM, "RM", "RM", 1, 1, 1, 1, 1);
            // Their market summary replies go to the summary view and their market depth to the depth windows, as NSE
            // cash's do (FeedServerExchanges.InitializeExchanges).
            foreach (FeedExchange exchange in new FeedExchange[] { BCExchange, NFExchange, BFExchange, MXExchange, NXExchange, RNExchange, RMExchange })
            {
                exchange.OnAdvMarketSummaryCompleted += NCExchange_OnAdvMarketSummaryCompleted;
                exchange.OnMarketDepth += NCExchange_OnMarketDepthReceived;
            }
            // The NSE derivatives scrip master, downloaded or loaded from its file, is handed to MarketData (as the other
            // version's InitializeNFExchange hooks the exchange's master completion).
            NFExchange.OnMasterCompleted += nfExchange_IndexEvent;
            NFExchange.OnMasterCompletedFromFile += nfExchange_IndexEvent;
            // So is the BSE cash scrip master (as the other version's InitExchanges hooks the exchange's master completions).
            BCExchange.OnMasterCompleted += BCExchange_OnMasterCompletedFromFile;
            BCExchange.OnMasterCompletedFromFile += BCExchange_OnMasterCompletedFromFile;
        }

        /// <summary>
        /// A subscription's scrips in their exchange's market watch holder (Reference_OnFeedRequest): a subscribed scrip
        /// gets an entry with its tick (the item's own, else an empty tick of the exchange's kind) and, for a market
        /// watch's scrip, the watch's name in ScripInMarketWatch; an unsubscribed one leaves that watch. A scrip of no
        /// watch (a depth window's, a strategy leg's) is not put in ScripInMarketWatch, whose scrips the ticker lists.
        /// </summary>
        private void HoldScrips(IEnumerable<MarketWatchItem> scrips, bool isSubscribe)
        {
            foreach (MarketWatchItem scrip in scrips)
            {
                FeedExchange exchange = GetExchangeOfCode(scrip.Exchange);
                if (exchange == null || string.IsNullOrEmpty(scrip.ScripCode))
                    continue;
                lock (exchange.AddedMarketWatch)
                {
                    if (isSubscribe && !exchange.AddedMarketWatch.ContainsKey(scrip.ScripCode))
                    {
                        Constants.ExCode exCode;
                        Enum.TryParse(scrip.Exchange, true, out exCode);
                        Tick tick = scrip.Tick ?? TradeTigerClient.GetDefaultTickObject(exCode);
                        tick.ScripCode = scrip.ScripCode;
                        tick.ExchangeName = scrip.Exchange;
                        tick.ScripName = scrip.ScripName;
                        exchange.AddedMarketWatch.Add(scrip.ScripCode, new MarketWatchVO { CurrentTick = tick });
                    }
                    if (string.IsNullOrEmpty(scrip.MarketWatchName))
                        continue;
                    List<string> marketWatches;
                    if (!exchange.ScripInMarketWatch.TryGetValue(scrip.ScripCode, out marketWatches))
                        exchange.ScripInMarketWatch.Add(scrip.ScripCode, marketWatches = new List<string>());
                    if (!isSubscribe)
                        marketWatches.Remove(scrip.MarketWatchName);
                    else if (!marketWatches.Contains(scrip.MarketWatchName))
                        marketWatches.Add(scrip.MarketWatchName);
                }
            }
        }

        /// <summary>
        /// A tick message of the feed link (FeedDataProcessor.IntegrateData; field 5 the exchange, field 8 the scrip
        /// code): the scrip's tick in its exchange's holder parses it (Tick.ParseFeed), unless the tick is locked in
        /// its watch (IsTickUpdateEnabled), and a parsed tick is broadcast. A message of a scrip that no holder keeps
        /// is dropped.
        /// </summary>
        internal void UpdateTick(string[] data)
        {
            FeedExchange exchange = GetExchangeOfCode(data[5]);
            MarketWatchVO tick = null;
            if (exchange == null || data.Length <= 8)
                return;
            lock (exchange.AddedMarketWatch)
                exchange.GetSymbol(data[8], out tick);
            if (tick == null || !tick.Tick.IsTickUpdateEnabled)
                return;
            tick.Tick.ParseFeed(data);
            if (tick.Tick.IsParsed)
                BroadCastMarketWatchVO(tick, data[5]);
        }

        /// <summary>
        /// Shows the tick as its scrip's row: in the market watch given, else in each open market watch that the scrip
        /// was subscribed for (its exchange's ScripInMarketWatch). A watch without the row takes it (TickSource); a
        /// watch that has it keeps it, since the row is the tick. Done on the interface thread.
        /// </summary>
        private void UpdateMarketWatch(MarketWatchVO tick, MarketWatchControl marketWatch)
        {
            List<MarketWatchControl> marketWatches = new List<MarketWatchControl>();
            if (marketWatch != null)
            {
                marketWatches.Add(marketWatch);
            }
            else
            {
                FeedExchange exchange = GetExchangeOfCode(tick.Tick.ExchangeName);
                List<string> names = null;
                if (exchange != null)
                    lock (exchange.AddedMarketWatch)
                    {
                        string token = exchange.AddedMarketWatch.FirstOrDefault(entry => entry.Value == tick).Key;
                        if (token != null && exchange.ScripInMarketWatch.TryGetValue(token, out names))
                            names = names.ToList();
                    }
                if (names != null)
                    lock (DicMarketWatchCollection)
                        marketWatches.AddRange(names.Where(DicMarketWatchCollection.ContainsKey).Select(name => DicMarketWatchCollection[name]));
            }
            foreach (MarketWatchControl watch in marketWatches.Where(watch => !watch.marketWatchItems.Contains(tick.Tick)))
                MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => watch.TickSource = tick));
        }

        /// <summary>The tick's volume spurt: the day's traded quantity in percent of the previous day's.</summary>
        private static void SetVolSpurt(MarketWatchVO tick)
        {
            Tick current = tick.Tick;
            current.VolSpurt = current.PrevDayQuantity > 0 ? current.TotalTradedQty * 100f / current.PrevDayQuantity : 0f;
        }

        /// <summary>
        /// Hands the tick to the open market depth windows of its scrip (GetMarketDepthWindows), which show it on the
        /// interface thread.
        /// </summary>
        private void TickDistributionForMarketDepthObject(MarketWatchVO tick)
        {
            foreach (MarketDepth.MarketDepthControl depthWindow in GetMarketDepthWindows(tick.Tick.ExchangeName, tick.Tick.ScripCode))
            {
                DepthVO depth = depthWindow.BuySellDepthData;
                depth.tick = tick.Tick;
                MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => depthWindow.BuySellDepthData = depth));
            }
        }

        /// <summary>
        /// The open market depth windows of a scrip: a window is found by its key, which InvokeMarketDepth ends with the
        /// scrip code ("MarketDepth_n_exchange_scrip", as the depth look-up by key finds it), and its depth's exchange, in
        /// the feed's code (GetMarketWatchExchangeCode), that of the exchange given.
        /// </summary>
        private List<MarketDepth.MarketDepthControl> GetMarketDepthWindows(string exchange, string scripCode)
        {
            return DicMarketDepthCollection.ToList().Where(depthWindow => depthWindow.Value.BuySellDepthData != null && depthWindow.Key.EndsWith("_" + scripCode)
                && MainWindow.GetMarketWatchExchangeCode(depthWindow.Value.BuySellDepthData.Exchange) == MainWindow.GetMarketWatchExchangeCode(exchange)).Select(depthWindow => depthWindow.Value).ToList();
        }
    }
}
