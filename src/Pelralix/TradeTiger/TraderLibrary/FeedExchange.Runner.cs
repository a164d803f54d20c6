/*
 * Runs an endless loop that takes raw exchange messages one at a time from _messages and reads a
 * 16-bit transaction code from bytes 2 and 3 of each. It then parses the message by that code and
 * merges the data into the shared marketWatchVOList, and for depth packets into marketDepthVOList.
 * Both lists are keyed by token string, and a new entry is built from the factories the first time
 * a token is seen. After each update, listeners are told through OnPacketArrived and, depending on
 * the code, SendData, index, group, ADS, graph or market-status calls. Where both lists are
 * locked, marketWatchVOList is always taken first. An exception in one message is reported as a
 * warning and the loop moves on to the next message.
 */
namespace Pelralix.TradeTiger.TraderLibrary
{
    using FeedStructures;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using System;
    using System.Collections.Generic;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.StockBoard;

    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Never returns: the while (true) loop has no exit, because every break belongs to a
        /// switch and every exception is caught inside the loop, so the thread that calls this is
        /// given over to it for good.
        /// </summary>
        private void Runner()
        {
            // These locals are declared outside the loop, so they keep their values from earlier
            // messages; in particular tick still holds the last Tick any earlier branch created
            // until a later branch assigns it again.
            byte[] requestMessage;
            Tick tick = null;
            MarketWatchVO symbol;
            int transactionCode = 0;
            while (true)
            {
                // Declared inside the loop, so tick2 starts as null and _tokenNumber unassigned
                // for every message.
                string _tokenNumber;
                MarketIndex tick2 = null;
                try
                {
                    // Takes the next queued message; everything below works on this one byte array
                    // until the next pass of the loop.
                    requestMessage = _messages.Take();
                    // Reads the two bytes at offset 2 as a signed Int16 in the platform's byte
                    // order; on little-endian hardware bytes 0x34 0x12 give 0x1234 = 4660.
                    transactionCode = BitConverter.ToInt16(requestMessage, 2);
                    // A code whose top bit is set reads as negative and is dropped without any
                    // handling or warning.
                    if (transactionCode > -1)
                    {
                    // A code that matches no case falls through the switch, and the message is
                    // silently ignored.
                    switch ((Constants.RequestTranCode)transactionCode)
                    {
                        case Constants.RequestTranCode.OHLC:
                            {
                                // The OHLC packet is created by its factory and then filled from
                                // the raw bytes before any field is read.
                                OHLC packet = OHLC.Create();
                                packet.SetNCBytes(requestMessage);
                                // The scrip code's decimal string is the key into
                                // marketWatchVOList, so 500 becomes "500".
                                _tokenNumber = packet.stScripCode.ToString();

                                // The lookup, the possible insert and the price update all run
                                // under one lock, so the ContainsKey check and the Add stay
                                // consistent with other code that locks the same list.
                                lock (marketWatchVOList)
                                {
                                    if (marketWatchVOList.ContainsKey(_tokenNumber))
                                    {
                                        symbol = marketWatchVOList[_tokenNumber];
                                    }
                                    else
                                    {
                                        // An unknown token gets a fresh exchange-specific Tick
                                        // wrapped in a new watch entry, with its segment taken
                                        // from this feed's exCode and its Token set to the key it
                                        // is stored under.
                                        tick = TickFactory.GetTickForExchange(exCode);
                                        symbol = MarketWatchVOFactory.Get();
                                        symbol.UpdateMarketDepth(tick);
                                        symbol.Tick.Segment = Constants.GetSegment(exCode);
                                        symbol.Tick.Symbol = Convert.ToString(symbol.Tick.Description);
                                        symbol.Tick.Token = _tokenNumber;
                                        marketWatchVOList.Add(_tokenNumber, symbol);
                                    }

                                    // Raw prices arrive in hundredths and are scaled here: an
                                    // fcurRate of 12345 becomes 123.45. Volume is passed without
                                    // scaling.
                                    symbol.Tick.Update(packet.stOHLCData.fcurRate / (float)100, packet.stOHLCData.flowRate / (float)100, packet.stOHLCData.fhighRate / (float)100, packet.stOHLCData.fopnRate / (float)100, packet.lVolume);
                                }

                                // Listeners are told after the lock is released, so a slow handler
                                // does not hold up other users of marketWatchVOList.
                                OnPacketArrived(symbol);
                                // The pivot update has its own try, so a failure here is reported
                                // as its own warning after the watch entry has already been
                                // updated and announced.
                                try
                                {
                                    Dictionary<string, PivotData> pivotobj = PivotLevels.DicPivotValues;
                                    // The key joins the entry's Token to the scrip code; for an
                                    // entry created above, Token equals the scrip code string, so
                                    // scrip 500 gives the key "500500".
                                    string tknNumber = symbol.Tick.Token + packet.stScripCode.ToString();
                                    PivotData pivot = new PivotData();
                                    // The pivot uses the same hundredths scaling as the Tick
                                    // update, so both stores show 123.45 for a raw 12345.
                                    pivot.Close = packet.stOHLCData.fcurRate / (float)100;
                                    // High is filled from fhighRate and Low from flowRate, matching
                                    // the Tick.Update call above, so the two stores agree on high
                                    // and low.
                                    pivot.High = packet.stOHLCData.fhighRate / (float)100;
                                    pivot.Low = packet.stOHLCData.flowRate / (float)100;
                                    pivot.Open = packet.stOHLCData.fopnRate / (float)100;
                                    // The indexer replaces any earlier pivot for the key, so only
                                    // the latest OHLC packet per key is kept, each in a new
                                    // PivotData object.
                                    pivotobj[tknNumber] = pivot;
                                }
                                catch (Exception ex)
                                {
                                    GeneralEvents.Reference.OnWarning(this, ex.ToString());
                                }
                            }
                            break;
                        case Constants.RequestTranCode.NC7211:
                        case Constants.RequestTranCode.New7211:
                            // The token is read as an Int16 at offset 27 and turned into the key
                            // by PackConvertion.ConvertToStrings. Unlike the OHLC case, no lock is
                            // taken here.
                            _tokenNumber = PackConvertion.ConvertToStrings(BitConverter.ToInt16(requestMessage, 27));
                            // Buy/sell quantity packets only update tokens already on the watch;
                            // an unknown token is dropped without creating an entry.
                            if (marketWatchVOList.ContainsKey(_tokenNumber))
                            {
                                symbol = marketWatchVOList[_tokenNumber];
                                // The raw message goes straight to SendBuySellQuantity, which does
                                // the parsing for the stored symbol.
                                SendBuySellQuantity(symbol, requestMessage);
                                OnPacketArrived(symbol);
                            }
                            break;

                        case Constants.RequestTranCode.NC7210:
                        case Constants.RequestTranCode.New7210:
                            // Depth handling has its own try, so a failure is reported with the
                            // ApplicationName prefix, and the break after it still ends this case
                            // normally.
                            try
                            {
                                MarketDepthVO depthVO;
                                // The lock order is marketWatchVOList, then marketDepthVOList;
                                // this is the only place here where both are held.
                                lock (marketWatchVOList)
                                {
                                    lock (marketDepthVOList)
                                    {
                                        // Every exchange except the two currency segments takes
                                        // the first branch; NSECD and BSECD parse the message as
                                        // an RN7210 below.
                                        if (this.exCode != Constants.ExCode.NSECD &&
                                            this.exCode != Constants.ExCode.BSECD
                                            )
                                        {
                                            // The packet's depth (the scrip and its five buy and five sell levels) is read, and handed to the
                                            // depth listeners, by FeedExchange.ReadMarketDepth, not here.
                                            depth.exCode = exCode;
                                            // The open interest values are cast to long before
                                            // they are stored on the depth.
                                            depth.prevOpenInt = (long)packet.PrevDayOpenInterest;
                                            depth.openInt = (long)packet.OpenInterest;
                                            depth.isNCStretch = true;
                                        }
                                        else
                                        {
                                            // The currency depth packet is filled from the raw
                                            // bytes, and its scrip code string becomes the key
                                            // into both lists.
                                            RN7210 packet_Currency = new RN7210();
                                            packet_Currency.SetNCBytes(requestMessage);
                                            _tokenNumber = packet_Currency.ScripCode.ToString();

                                            // Gets or creates the depth entry for the token; a new
                                            // entry gets an exchange-specific Depth from
                                            // DepthFactory before it is added.
                                            if (!marketDepthVOList.ContainsKey(_tokenNumber))
                                            {
                                                depthVO = MarketDepthVOFactory.Get();
                                                ((DepthVO)depthVO).depth = DepthFactory.GetDepth(exCode);
                                                marketDepthVOList.Add(_tokenNumber, depthVO);
                                            }
                                            else
                                            {
                                                depthVO = marketDepthVOList[_tokenNumber];
                                            }

                                            Depth depth = ((DepthVO)depthVO).depth;
                                            // The token is written again on every packet, so the
                                            // Depth always carries the token of the last packet
                                            // applied to it.
                                            depth.TokenNumber = packet_Currency.ScripCode.ToString();
                                            // Quantities and order counts are copied unscaled;
                                            // only prices are divided.
                                            depth.buyQty1 = packet_Currency.BuyQty1;
                                            depth.buyQty2 = packet_Currency.BuyQty2;
                                            depth.buyQty3 = packet_Currency.BuyQty3;
                                            depth.buyQty4 = packet_Currency.BuyQty4;
                                            depth.buyQty5 = packet_Currency.BuyQty5;
                                            // Currency prices are in ten-thousandths: a raw 745025
                                            // becomes 74.5025.
                                            depth.buyPrice1 = packet_Currency.BuyPrice1 / 10000F;
                                            depth.buyPrice2 = packet_Currency.BuyPrice2 / 10000F;
                                            depth.buyPrice3 = packet_Currency.BuyPrice3 / 10000F;
                                            depth.buyPrice4 = packet_Currency.BuyPrice4 / 10000F;
                                            depth.buyPrice5 = packet_Currency.BuyPrice5 / 10000F;
                                            depth.buyOrders1 = packet_Currency.BuyOrders1;
                                            depth.buyOrders2 = packet_Currency.BuyOrders2;
                                            depth.buyOrders3 = packet_Currency.BuyOrders3;
                                            depth.buyOrders4 = packet_Currency.BuyOrders4;
                                            depth.buyOrders5 = packet_Currency.BuyOrders5;
                                            // The feed's exchange code is stamped on the depth on
                                            // each update.
                                            depth.exCode = exCode;
                                            depth.sellQty1 = packet_Currency.SellQty1;
                                            depth.sellQty2 = packet_Currency.SellQty2;
                                            depth.sellQty3 = packet_Currency.SellQty3;
                                            depth.sellQty4 = packet_Currency.SellQty4;
                                            depth.sellQty5 = packet_Currency.SellQty5;
                                            depth.sellPrice1 = packet_Currency.SellPrice1 / 10000F;
                                            depth.sellPrice2 = packet_Currency.SellPrice2 / 10000F;
                                            depth.sellPrice3 = packet_Currency.SellPrice3 / 10000F;
                                            depth.sellPrice4 = packet_Currency.SellPrice4 / 10000F;
                                            depth.sellPrice5 = packet_Currency.SellPrice5 / 10000F;
                                            // The five sell levels are filled in the same way as
                                            // the buy levels: counts unscaled, prices divided by
                                            // 10000.
                                            depth.sellOrders1 = packet_Currency.SellOrders1;
                                            depth.sellOrders2 = packet_Currency.SellOrders2;
                                            depth.sellOrders3 = packet_Currency.SellOrders3;
                                            depth.sellOrders4 = packet_Currency.SellOrders4;
                                            depth.sellOrders5 = packet_Currency.SellOrders5;
                                            // Open interest is cast to long like in the other
                                            // branch, and isNCStretch is set true in both
                                            // branches.
                                            depth.prevOpenInt = (long)packet_Currency.PrevDayOpenInterest;
                                            depth.openInt = (long)packet_Currency.OpenInterest;
                                            depth.isNCStretch = true;
                                        }
                                    }

                                    //If marketWatch has the symbol then getting tick from MarketWatchVO
                                    if (marketWatchVOList.ContainsKey(_tokenNumber))
                                    {
                                        // The stock board is given the raw depth message, but only
                                        // for tokens that are on the market watch.
                                        StockBoardData.GetInstance().OnNC7210(requestMessage);

                                        // The watch tick takes its best bid and ask and their
                                        // sizes from the depth's bidPrice, askPrice, bidQty and
                                        // askQty, not from the level fields set above.
                                        symbol = marketWatchVOList[_tokenNumber];

                                        // IsFeed is set false here, while the 7208 trade path sets
                                        // it true, so the flag shows which kind of packet last
                                        // wrote the tick.
                                        symbol.Tick.IsFeed = false;
                                        symbol.Tick.Token = ((DepthVO)depthVO).depth.TokenNumber;
                                        symbol.Tick.bid = ((DepthVO)depthVO).depth.bidPrice;
                                        symbol.Tick.ask = ((DepthVO)depthVO).depth.askPrice;
                                        symbol.Tick.bidSize = ((DepthVO)depthVO).depth.bidQty;
                                        symbol.Tick.offerSize = ((DepthVO)depthVO).depth.askQty;
                                        Tick symbolTick = symbol.Tick;
                                        // The depth's last trade time is parsed and written back
                                        // as text in the format held by string-table entry 1737.
                                        DateTime lastTradeTime = DateTimeHelper.Parse(((DepthVO)depthVO).depth.lastTradeTime);
                                        symbolTick.lastupdatedtime = lastTradeTime.ToString(StringTable.Get(1737));
                                        // Unlike the OHLC case, this notification runs while both
                                        // list locks are still held.
                                        OnPacketArrived(symbol);
                                        ((DepthVO)depthVO).tick = symbol.Tick;
                                    }
                                    else
                                    {
                                        ((DepthVO)depthVO).tick = TickFactory.GetTickForExchange(exCode);
                                        // For a token that is not on the watch, the depth entry
                                        // gets a fresh standalone tick and takes its token from
                                        // the depth.
                                        depthVO.TokenNumber = ((DepthVO)depthVO).depth.TokenNumber;
                                    }

                                    // The depth listeners are handed the depth by FeedExchange.ReadMarketDepth, not here.
                                }
                            }
                            catch (Exception exp)
                            {
                                // Failures in depth handling are reported through the instance
                                // OnWarning with the application name prefixed, not through
                                // GeneralEvents.
                                OnWarning(ApplicationName + exp.ToString());
                            }
                            break;
                        case Constants.RequestTranCode.NC7208:
                        case Constants.RequestTranCode.New7208:
                            {
                                // For the mutual fund feed, the 7208 packet is handled elsewhere,
                                // so this case does nothing.
                                if (exCode == Constants.ExCode.NSMFT)
                                {
                                    // The mutual fund tick is read, filed and handed to the MF watch's listeners by ReadMFTick
                                    // (FeedExchange.ReadMFTick), not here.
                                }
                                else
                                {
                                    // The whole trade update, including notification and SendData,
                                    // runs under the watch lock.
                                    lock (marketWatchVOList)
                                    {

                                        // The token's offset depends on the exchange: MCX, NCDEX
                                        // and BSECD read the Int16 at offset 31, and every other
                                        // exchange reads it at offset 27.
                                        if (this.exCode == Constants.ExCode.MCX || this.exCode == Constants.ExCode.NCDEX || this.exCode == Constants.ExCode.BSECD)
                                            _tokenNumber = PackConvertion.ConvertToStrings(BitConverter.ToInt16(requestMessage, 31));
                                        else
                                            _tokenNumber = PackConvertion.ConvertToStrings(BitConverter.ToInt16(requestMessage, 27));
                                        if (marketWatchVOList.ContainsKey(_tokenNumber))
                                        {
                                            symbol = marketWatchVOList[_tokenNumber];
                                            // The current values are copied into the prev fields
                                            // before SetBytes overwrites them, so after the update
                                            // each prev field holds the value from this token's
                                            // previous packet.
                                            symbol.Tick.prevOpenInterest = symbol.Tick.openInterest;
                                            symbol.Tick.prevAveragePrice = symbol.Tick.averagePrice;
                                            symbol.Tick.prevNetChange = symbol.Tick.netChange;
                                            symbol.Tick.prevBestBid = symbol.Tick.bestBid;
                                            symbol.Tick.prevLastTradedPrice = symbol.Tick.lastTradedPrice;
                                            symbol.Tick.prevBestAsk = symbol.Tick.bestAsk;
                                            // The cumulative traded quantity is saved so the size
                                            // of the latest trade can be worked out after the
                                            // update.
                                            long previousTradedQty = symbol.Tick.totalTradedQty;
                                            // IsValid is cleared first, so a true value seen below
                                            // can only have been set while this packet was
                                            // applied.
                                            symbol.Tick.IsValid = false;
                                            symbol.Tick.SetBytes(requestMessage);
                                            symbol.Tick.IsFeed = true;
                                            if (symbol.Tick.IsValid)
                                            {
                                                // The last trade size is the rise in cumulative
                                                // quantity: 1000 before and 1250 after gives 250.
                                                long tradedQty = symbol.Tick.totalTradedQty - previousTradedQty;
                                                // If the cumulative quantity did not rise (0 or
                                                // negative), lastTradedQty keeps its earlier value.
                                                if (tradedQty > 0L)
                                                {
                                                    symbol.Tick.lastTradedQty = tradedQty;
                                                }
                                                UpdateTickDetails(symbol.Tick);
                                            }
                                            else
                                            {
                                                // An invalid packet raises the warning from
                                                // string-table entry 1374 and skips notification. By
                                                // this point the prev fields have already been
                                                // shifted.
                                                OnWarning(ApplicationName + StringTable.Get(1374));
                                                // The continue leaves the lock block, which releases
                                                // the lock, and goes on to the next message.
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // For an unknown token, a standalone tick is parsed
                                            // first and only added to the watch if it is valid, so
                                            // a bad packet never creates an entry.
                                            tick = TickFactory.GetTickForExchange(exCode);
                                            tick.SetBytes(requestMessage);
                                            if (tick.IsValid)
                                            {
                                                symbol = MarketWatchVOFactory.Get();
                                                symbol.UpdateMarketDepth(tick);
                                                // The prev values start equal to the current ones,
                                                // so a new entry shows no change until its next
                                                // packet.
                                                symbol.Tick.prevNetChange = symbol.Tick.netChange;
                                                symbol.Tick.prevAveragePrice = symbol.Tick.averagePrice;
                                                // The entry is stored under the tick's own
                                                // TokenNumber, so later lookups find it only if that
                                                // equals the key read from the raw offset above.
                                                marketWatchVOList.Add(tick.TokenNumber, symbol);
                                            }
                                            else
                                            {
                                                OnWarning(ApplicationName + StringTable.Get(1374));
                                                continue;
                                            }
                                        }

                                        // Every valid trade packet reaches OnPacketArrived, even
                                        // one that fails the checks for SendData below.
                                        OnPacketArrived(symbol);
                                        // SendData needs a positive last price, volume and average
                                        // price, so a quote for a token with no trades yet (volume
                                        // 0) is announced but not sent.
                                        if (symbol.Tick.IsValid)
                                        {
                                            if (symbol.Tick.lastTradedPrice > 0)
                                            {
                                                if (symbol.Tick.volume > 0)
                                                {
                                                    if (symbol.Tick.averagePrice > 0)
                                                    {
                                                        SendData(symbol);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case Constants.RequestTranCode.Buffer7211:
                        case Constants.RequestTranCode.SnapShot7211:
                            // Buffer and snapshot packets always get a fresh tick and never touch
                            // marketWatchVOList directly; ProcessTick decides what happens to the
                            // data.
                            tick = TickFactory.GetTickForExchange(exCode);
                            tick.SetBytes(requestMessage);
                            if (tick.IsValid)
                            {
                                ProcessTick(tick);

                                // Because || short-circuits, TryToRemove is called only when
                                // TryToAdd returns false; graph history is recorded if either one
                                // succeeds.
                                if (MarketWatchAggregator.TryToAdd(this, tick.TokenNumber) || MarketWatchAggregator.TryToRemove(this, tick.TokenNumber))
                                {
                                    // IsValid is checked again after ProcessTick, so a tick that
                                    // ProcessTick marks invalid adds no history.
                                    if (tick.IsValid)
                                    {
                                        if (tick.lastTradedPrice > 0)
                                        {
                                            if (tick.volume > 0)
                                            {
                                                if (tick.averagePrice > 0)
                                                {
                                                    // Only ticks with a positive price, volume and
                                                    // average price add a trade point to the graph,
                                                    // using the tick's traded price and quantity.
                                                    GraphFactory.GetGraph().AddHistory(Constants.GraphDataType.Trade, ApplicationName, tick.TokenNumber, tick.tradedPrice, tick.tradedQuantity);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;

                        case Constants.RequestTranCode.IX7207:
                            {
                                string tokenName = string.Empty;
                                // Index packets are handled per exchange group; an exchange
                                // outside the three groups below ignores the packet.
                                switch (this.exCode)
                                {
                                    case Constants.ExCode.NSE:
                                    case Constants.ExCode.NFO:
                                    case Constants.ExCode.BSE:
                                    case Constants.ExCode.BFO:
                                        {
                                            // The packet's index (tick2) is read, and filed in MarketData.IndexValues, by
                                            // FeedExchange.UpdateMarketIndex, not here.
                                            // Index listeners and groups are updated before the
                                            // watch list, so they see the index even when the
                                            // watch entry fails later.
                                            SendIndexValues(tick2);
                                            // Groups are sent the same index object that the index
                                            // listeners got just above.
                                            SendTickDataToGroup(tick2);

                                            // The watch update for the index token runs under the
                                            // watch lock, and notification comes after it is
                                            // released.
                                            lock (marketWatchVOList)
                                            {
                                                if (marketWatchVOList.ContainsKey(tick2.TokenNumber))
                                                {
                                                    symbol = marketWatchVOList[tick2.TokenNumber];
                                                    // The prev fields are shifted before
                                                    // UpdateTickFromIndex so the next packet can be
                                                    // compared with this one.
                                                    symbol.Tick.prevLastTradedPrice = symbol.Tick.lastTradedPrice;
                                                    symbol.Tick.prevNetChange = symbol.Tick.netChange;
                                                    symbol.Tick.prevAveragePrice = symbol.Tick.averagePrice;
                                                    UpdateTickFromIndex(symbol.Tick, tick2);
                                                    symbol.Tick.LastTradedDateTime = DateTimeHelper.Parse(tokenName);
                                                    symbol.Tick.lastUpdatedTime = symbol.Tick.LastTradedDateTime.TimeOfDay.ToString();
                                                    UpdateTickDetails(symbol.Tick);
                                                }
                                                else
                                                {
                                                    // A new watch entry is built from the index: its
                                                    // token, name and description come from the index,
                                                    // and its segment is worked out from the token, not
                                                    // from exCode.
                                                    tick = TickFactory.GetTickForExchange(exCode);
                                                    tick.Token = tick2.TokenNumber;
                                                    tick.Symbol = Convert.ToString(tick2.Name);
                                                    tick.Segment = Constants.GetSegment(tick.Token);
                                                    tick.Description = tick2.Description;
                                                    UpdateTickFromIndex(tick, tick2);
                                                    tick.LastTradedDateTime = DateTimeHelper.Parse(tokenName);
                                                    tick.lastUpdatedTime = tick.LastTradedDateTime.TimeOfDay.ToString();
                                                    UpdateTickDetails(tick);
                                                    symbol = MarketWatchVOFactory.Get();
                                                    symbol.UpdateMarketDepth(tick);
                                                    // The entry is keyed by the tick's TokenNumber,
                                                    // which this branch sets from the index token.
                                                    marketWatchVOList.Add(symbol.Tick.TokenNumber, symbol);
                                                }
                                            }
                                            OnPacketArrived(symbol);
                                            // Unlike the 7208 trade path, index updates call
                                            // SendData with no price or volume checks.
                                            SendData(symbol);
                                            // tick is non-null here either because this message
                                            // created an entry or because an earlier message left
                                            // one in it, so after the first new entry this check
                                            // always passes.
                                            if (tick != null)
                                            {
                                                // A market status refresh runs when the exchange has
                                                // an entry in Constants.ExchangeTime or a refresh
                                                // has been asked for; the flag is cleared
                                                // afterwards, so a request is served only once.
                                                if (Constants.ExchangeTime.ContainsKey(ExchangeName) || _refreshMarketStatus)
                                                {
                                                    RefreshMarketStatus(exCode);
                                                    _refreshMarketStatus = false;
                                                }
                                            }

                                            // The whole pass over the advance/decline entries
                                            // holds the MarketData.ADS lock, including the
                                            // SendMarketADS calls.
                                            lock (MarketData.ADS)
                                            {
                                                for (int i = 0; i < packet1.AdsList.Count; i++)
                                                {
                                                    ADS ads = packet1.AdsList[i];
                                                    MarketADS marketAds = null;
                                                    // There is one MarketADS object per exchange code,
                                                    // created on first sight and then updated in place
                                                    // by later packets.
                                                    Constants.ExCode adsExCode = Constants.GetExCode(ads.Exchange);
                                                    if (MarketData.ADS.ContainsKey(adsExCode))
                                                    {
                                                        marketAds = MarketData.ADS[adsExCode];
                                                    }
                                                    else
                                                    {
                                                        marketAds = new MarketADS();
                                                        MarketData.ADS.Add(adsExCode, marketAds);
                                                    }
                                                    marketAds.Exchange = ads.Exchange;
                                                    // The advance, decline and unchanged counts are
                                                    // stored as text, each prefixed by its string-table
                                                    // label.
                                                    marketAds.Advances = StringTable.Get(2782) + ads.Advances.ToString();
                                                    marketAds.Declines = StringTable.Get(2787) + ads.Declines.ToString();
                                                    marketAds.Unchanged = StringTable.Get(2792) + ads.Unchanged.ToString();
                                                    marketAds.ExCode = Constants.GetExCode(ads.Exchange);
                                                    // The index value arrives in hundredths: a raw
                                                    // 1854230 becomes 18542.30.
                                                    marketAds.IndexValue = ads.IndexValue / 100F;
                                                    marketAds.IsParsed = true;
                                                    if (marketAds.IsParsed)
                                                    {
                                                        float indexValue = marketAds.IndexValue;
                                                        // A zero index value is replaced by the last traded
                                                        // price of that exchange's index in
                                                        // MarketData.IndexValues, if the index is there;
                                                        // exchanges not listed below keep the zero.
                                                        if (indexValue.Equals(0F))
                                                        {
                                                            switch (marketAds.ExCode)
                                                            {
                                                                case Constants.ExCode.BSE:
                                                                    if (MarketData.IndexValues.ContainsKey(StringTable.Get(2220)))
                                                                    {
                                                                        MarketIndex index = MarketIndexFactory.Get();
                                                                        index = MarketData.IndexValues[StringTable.Get(2220)];
                                                                        marketAds.IndexValue = index.ltp;
                                                                    }
                                                                    break;
                                                                case Constants.ExCode.MCX:
                                                                    if (MarketData.IndexValues.ContainsKey(StringTable.Get(2244)))
                                                                    {
                                                                        MarketIndex index = MarketIndexFactory.Get();
                                                                        index = MarketData.IndexValues[StringTable.Get(2244)];
                                                                        marketAds.IndexValue = index.ltp;
                                                                    }
                                                                    break;
                                                                case Constants.ExCode.NCDEX:
                                                                    if (MarketData.IndexValues.ContainsKey(StringTable.Get(2233)))
                                                                    {
                                                                        MarketIndex index = MarketIndexFactory.Get();
                                                                        index = MarketData.IndexValues[StringTable.Get(2233)];
                                                                        marketAds.IndexValue = index.ltp;
                                                                    }
                                                                    break;
                                                                case Constants.ExCode.NSE:
                                                                    if (MarketData.IndexValues.ContainsKey(StringTable.Get(2209)))
                                                                    {
                                                                        MarketIndex index = MarketIndexFactory.Get();
                                                                        index = MarketData.IndexValues[StringTable.Get(2209)];
                                                                        marketAds.IndexValue = index.ltp;
                                                                    }
                                                                    break;
                                                                // MCXSX and NSECD share one index key for this
                                                                // fallback.
                                                                case Constants.ExCode.MCXSX:
                                                                case Constants.ExCode.NSECD:
                                                                    if (MarketData.IndexValues.ContainsKey(StringTable.Get(2265)))
                                                                    {
                                                                        MarketIndex index = MarketIndexFactory.Get();
                                                                        index = MarketData.IndexValues[StringTable.Get(2265)];
                                                                        marketAds.IndexValue = index.ltp;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                    }
                                                    // Each entry is sent after its fallback is worked
                                                    // out, so listeners get either the packet's value or
                                                    // the stored index price.
                                                    SendMarketADS(marketAds);
                                                }
                                            }
                                            break;
                                        }
                                    case Constants.ExCode.MCX:
                                    case Constants.ExCode.NCDEX:
                                        {
                                            // Commodity index packets carry their own index
                                            // fields, so tick2 is built here from the packet's
                                            // values.
                                            MX7207 packetMCX = new MX7207();
                                            packetMCX.SetNCBytes(requestMessage);
                                            tick2 = MarketIndexFactory.Get();
                                            tick2.TokenNumber = packetMCX.ScripCode.ToString();
                                            tick2.Name = packetMCX.DescriptionName;
                                            // Prices are in hundredths like other non-currency
                                            // feeds: a CurrentRate of 250075 becomes 2500.75.
                                            tick2.CurrentRate = packetMCX.CurrentRate / 100F;
                                            tick2.OpenRate = packetMCX.OpenRate / 100F;
                                            tick2.HighRate = packetMCX.HighRate / 100F;
                                            tick2.LowRate = packetMCX.LowRate / 100F;
                                            tick2.Close = packetMCX.PrevClose / 100F;
                                            tick2.ltp = packetMCX.LastTradedPrice / 100F;
                                            // The index is stamped with the feed's ExchangeCode
                                            // property.
                                            tick2.ExCode = ExchangeCode;
                                            tick2.YearHigh = packetMCX.YearHigh / 100F;
                                            tick2.YearLow = packetMCX.YearLow / 100F;
                                            tick2.ichange = packetMCX.Change / 100;
                                            tick2.volume = packetMCX.TotalTradedQty / 100;
                                            // Percent change is also in hundredths: 125 becomes
                                            // 1.25.
                                            tick2.fpchange = packetMCX.PercentChange / 100F;
                                            // Index listeners and groups are updated before the
                                            // watch entry, as in the first group.
                                            SendIndexValues(tick2);
                                            SendTickDataToGroup(tick2);

                                            // The watch merge is the same as in the first group:
                                            // shift the prev fields, apply the index, or build a
                                            // new entry keyed by the index token.
                                            lock (marketWatchVOList)
                                            {
                                                if (marketWatchVOList.ContainsKey(tick2.TokenNumber))
                                                {
                                                    symbol = marketWatchVOList[tick2.TokenNumber];
                                                    symbol.Tick.prevLastTradedPrice = symbol.Tick.lastTradedPrice;
                                                    symbol.Tick.prevNetChange = symbol.Tick.netChange;
                                                    symbol.Tick.prevAveragePrice = symbol.Tick.averagePrice;
                                                    UpdateTickFromIndex(symbol.Tick, tick2);
                                                    symbol.Tick.LastTradedDateTime = DateTimeHelper.Parse(tokenName);
                                                    symbol.Tick.lastUpdatedTime = symbol.Tick.LastTradedDateTime.TimeOfDay.ToString();
                                                    UpdateTickDetails(symbol.Tick);
                                                }
                                                else
                                                {
                                                    tick = TickFactory.GetTickForExchange(exCode);
                                                    tick.Token = tick2.TokenNumber;
                                                    tick.Symbol = Convert.ToString(tick2.Name);
                                                    tick.Segment = Constants.GetSegment(tick.Token);
                                                    tick.Description = tick2.Description;
                                                    UpdateTickFromIndex(tick, tick2);
                                                    tick.LastTradedDateTime = DateTimeHelper.Parse(tokenName);
                                                    tick.lastUpdatedTime = tick.LastTradedDateTime.TimeOfDay.ToString();
                                                    UpdateTickDetails(tick);
                                                    symbol = MarketWatchVOFactory.Get();
                                                    symbol.UpdateMarketDepth(tick);
                                                    marketWatchVOList.Add(symbol.Tick.TokenNumber, symbol);
                                                }
                                            }
                                            OnPacketArrived(symbol);
                                            SendData(symbol);
                                            // The market status refresh follows the same one-shot
                                            // flag rule as the first group.
                                            if (tick != null)
                                            {
                                                if (Constants.ExchangeTime.ContainsKey(ExchangeName) || _refreshMarketStatus)
                                                {
                                                    RefreshMarketStatus(exCode);
                                                    _refreshMarketStatus = false;
                                                }
                                            }
                                            break;
                                        }
                                    case Constants.ExCode.NSECD:
                                    case Constants.ExCode.BSECD:
                                        {
                                            // Currency index packets use RN7207, and their prices
                                            // are scaled by 10000 rather than 100.
                                            RN7207 packetCurrency = new RN7207();
                                            packetCurrency.SetNCBytes(requestMessage);
                                            tick2 = MarketIndexFactory.Get();
                                            tick2.TokenNumber = packetCurrency.ScripCode.ToString();
                                            tick2.Name = packetCurrency.DescriptionName;
                                            tick2.ExCode = ExchangeCode;
                                            // A raw CurrentRate of 745025 becomes 74.5025.
                                            tick2.CurrentRate = packetCurrency.CurrentRate / 10000F;
                                            tick2.OpenRate = packetCurrency.OpenRate / 10000F;
                                            tick2.HighRate = packetCurrency.HighRate / 10000F;
                                            tick2.LowRate = packetCurrency.LowRate / 10000F;
                                            tick2.Close = packetCurrency.PrevClose / 10000F;
                                            tick2.ltp = packetCurrency.LastTradedPrice / 10000F;
                                            tick2.YearHigh = packetCurrency.YearHigh / 10000F;
                                            tick2.YearLow = packetCurrency.YearLow / 10000F;
                                            tick2.ichange = packetCurrency.Change / 10000;
                                            tick2.volume = packetCurrency.TotalTradedQty / 10000;
                                            // Percent change is still in hundredths, even though
                                            // prices here are in ten-thousandths.
                                            tick2.fpchange = packetCurrency.PercentChange / 100F;
                                            SendIndexValues(tick2);
                                            SendTickDataToGroup(tick2);
                                            // Currency indices also go to the currency index
                                            // listeners, after the general index and group calls.
                                            SendCurrencyIndexValues(tick2);

                                            // The watch merge matches the other groups, done under
                                            // the watch lock.
                                            lock (marketWatchVOList)
                                            {
                                                if (marketWatchVOList.ContainsKey(tick2.TokenNumber))
                                                {
                                                    symbol = marketWatchVOList[tick2.TokenNumber];
                                                    symbol.Tick.prevLastTradedPrice = symbol.Tick.lastTradedPrice;
                                                    symbol.Tick.prevNetChange = symbol.Tick.netChange;
                                                    symbol.Tick.prevAveragePrice = symbol.Tick.averagePrice;
                                                    UpdateTickFromIndex(symbol.Tick, tick2);
                                                    symbol.Tick.LastTradedDateTime = DateTimeHelper.Parse(tokenName);
                                                    symbol.Tick.lastUpdatedTime = symbol.Tick.LastTradedDateTime.TimeOfDay.ToString();
                                                    UpdateTickDetails(symbol.Tick);
                                                }
                                                else
                                                {
                                                    tick = TickFactory.GetTickForExchange(exCode);
                                                    tick.Token = tick2.TokenNumber;
                                                    tick.Symbol = Convert.ToString(tick2.Name);
                                                    tick.Segment = Constants.GetSegment(tick.Token);
                                                    tick.Description = tick2.Description;
                                                    UpdateTickFromIndex(tick, tick2);
                                                    tick.LastTradedDateTime = DateTimeHelper.Parse(tokenName);
                                                    tick.lastUpdatedTime = tick.LastTradedDateTime.TimeOfDay.ToString();
                                                    UpdateTickDetails(tick);
                                                    symbol = MarketWatchVOFactory.Get();
                                                    symbol.UpdateMarketDepth(tick);
                                                    marketWatchVOList.Add(symbol.Tick.TokenNumber, symbol);
                                                }
                                            }
                                            OnPacketArrived(symbol);
                                            SendData(symbol);
                                            if (tick != null)
                                            {
                                                // The market status refresh is considered only for
                                                // the four index tokens held in these string-table
                                                // entries; other currency indices never trigger it.
                                                if (tick2.TokenNumber == StringTable.Get(2265) ||
                                                    tick2.TokenNumber == StringTable.Get(2273) ||
                                                    tick2.TokenNumber == StringTable.Get(2278) ||
                                                    tick2.TokenNumber == StringTable.Get(2268))
                                                {
                                                    if (Constants.ExchangeTime.ContainsKey(ExchangeName) || _refreshMarketStatus)
                                                    {
                                                        RefreshMarketStatus(exCode);
                                                        _refreshMarketStatus = false;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                }

                            }
                            // This break ends the index case after whichever exchange group ran.
                            break;
                    }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception not caught inside a case ends up here: it is reported as a
                    // warning, the message is dropped, and the loop takes the next one.
                    GeneralEvents.Reference.OnWarning(this, ex.ToString());
                }
            }
        }
    }

}
