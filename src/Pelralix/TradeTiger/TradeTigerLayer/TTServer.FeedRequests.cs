/*
 * Handles the feed side of the server: client tick requests are split into exchange and token
 * pairs, the FeedSubscribed set decides which ticks and order-book updates are passed on, and each
 * outgoing structure is written to the first connection in ServerListener.ConnList.
 * RemoveUnInterestedRequest adds requested keys to FeedSubscribed and then asks the
 * OnSendFeedRequest handler for ticks. ReceivedTickRequest takes keys that are already present out
 * of FeedSubscribed and answers with sendfeed or waitfeed text messages. Broadcast arrays become
 * segment-specific Tick objects sent through SendFeed, and order arrays become BidOffer messages;
 * both read the segment from element 5 and pass a precision of 4 to Utilities.ConvertTICPrice for
 * NSE_FO_RN and MCX_FO_RM and 2 for other segments. Each outgoing message is logged, and it is
 * also mirrored to APITracker when APITracker and APISettings both exist and the matching IsFeed
 * or IsGeneral flag is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.BulkOrder;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Only removes the port's entry from ReqContractTimeDict when one is present; a port with no entry is left
        /// alone.
        /// </summary>
        private void CheckAndStartPortTimer(short portNo)
        {
            try
            {
                if (this.ReqContractTimeDict.ContainsKey(portNo))
                {
                    this.ReqContractTimeDict.Remove(portNo);
                }
            }
            catch (Exception)
            {
                // Failures are reported through GeneralEvents and not rethrown, so callers never
                // get an exception from this method.
                GeneralEvents.Reference.InvokeNotifyException(this, "Error in check and start port time delegate.");
            }
        }

        /// <summary>
        /// Removes by the port-with-direction string; any exception is passed to GeneralEvents with
        /// its full text instead of propagating to the caller.
        /// </summary>
        private void RemovePortNoFromFeedDictionary(string portStrNoWithDirection)
        {
            try
            {
                this.prepaidClients.Remove(portStrNoWithDirection);
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.InvokeNotifyException(this, "Error in removing Portno from feed dictionary. Message : " + Ex.ToString());
            }
        }

        /// <summary>
        /// Handler that turns a list of exchange/token items, a flag and a module into the ticks to
        /// send. It is static, so one handler list is shared by every TTServer instance, and
        /// SendUnInterestedFeeds invokes it synchronously.
        /// </summary>
        public static event SendFeedRequest OnSendFeedRequest;

        /// <summary>
        /// Does nothing when no handler is attached. The flag is passed through unchanged:
        /// RemoveUnInterestedRequest passes true and ReceivedTickRequest passes false, and both
        /// pass module TBT.
        /// </summary>
        private void SendUnInterestedFeeds(List<MarketWatchItem> exchangeTokenSplittedByHyphen, bool canUnsubscribe, Constants.TTModules module)
        {
            if (OnSendFeedRequest != null)
            {
                var ticks = new List<Tick>();
                // When several handlers are attached, C# returns only the last handler's list, so
                // ticks from earlier handlers are not forwarded.
                ticks = OnSendFeedRequest(exchangeTokenSplittedByHyphen, canUnsubscribe, module);
                for (int i = 0; i < ticks.Count(); ++i)
                {
                    // Each tick still goes through SendFeed's FeedSubscribed check, so only ticks
                    // whose segment plus token is in that set reach the client.
                    SendFeed(ticks[i]);
                }
            }
        }

        /// <summary>
        /// Copies a tick into a TickResponse, converting counts to the integer widths of the
        /// response. It sends the response only when the tick's key is subscribed, and logs
        /// failures instead of throwing.
        /// </summary>
        private void SendFeed(Tick tick)
        {
            try
            {
                var tickResponse = new TickResponse();
                // Transaction code 22 marks a tick; BidOffer updates in this file use 28 and text
                // messages use 99.
                tickResponse.TransCode = 22;
                tickResponse.LTP = tick.LTP;
                tickResponse.TotalBuyQty = Convert.ToInt64(tick.TotalBuyQty);
                tickResponse.TotalSellQty = tick.TotalSellQty;
                tickResponse.ExchangeSegment = tick.ExchangeSegment.ToString();
                // The hh and tt specifiers give a 12-hour clock with an AM/PM marker, so a trade
                // at 14:05:09 is written as 02:05:09 PM after the dd/MM/yyyy date.
                tickResponse.LastTradeTime = tick.LastTradeTime.ToString("dd/MM/yyyy hh:mm:ss tt");
                tickResponse.Volume = Convert.ToInt64(tick.TotalTradedQty);
                tickResponse.Turnover = Convert.ToInt64(tick.TurnOver);
                tickResponse.NumberOfTrades = Convert.ToUInt32(tick.TotalTrades);
                tickResponse.LastTradeQty = Convert.ToInt64(tick.LTQty);
                tickResponse.TotalBuyOrders = Convert.ToUInt32(tick.TotalBuyOrders);
                tickResponse.TotalSellOrders = Convert.ToUInt32(tick.TotalSellOrders);
                tickResponse.HighestPrice = tick.High;
                tickResponse.LowestPrice = tick.Low;
                tickResponse.OpeningPrice = tick.Open;
                tickResponse.ClosingPrice = tick.ClosePrice;
                tickResponse.AveragePrice = tick.AvgTrdPrice;
                tickResponse.Precision = Convert.ToInt32(tick.Precision);
                tickResponse.OpenInterest_Slot1 = Convert.ToInt64(tick.OpenInterest_Slot1);
                tickResponse.OpenInterest_Slot2 = Convert.ToInt64(tick.OpenInterest_Slot2);
                tickResponse.OpenInterest_Slot3 = Convert.ToInt64(tick.OpenInterest_Slot3);
                tickResponse.OpenInterest_Slot4 = Convert.ToInt64(tick.OpenInterest_Slot4);
                tickResponse.OpenInterest = Convert.ToInt64(tick.OpenInterest);
                tickResponse.ExchangeToken = tick.Token;
                tickResponse.Direction = tick.Direction;

                // NSE_FO_RN and MCX_FO_RM get precision 4 for every depth price, depth quantity,
                // previous close and circuit limit; every other segment gets 2.
                if (tick.ExchangeSegment != Constants.NSE_FO_RN && tick.ExchangeSegment != Constants.MCX_FO_RM)
                {
                    tickResponse.Buy_Price_Slot1 = Utilities.ConvertTICPrice(tick.BidPrice1.ToString(), 2);
                    tickResponse.Buy_Price_Slot2 = Utilities.ConvertTICPrice(tick.Buy_Price_Slot2.ToString(), 2);
                    tickResponse.Buy_Price_Slot3 = Utilities.ConvertTICPrice(tick.Buy_Price_Slot3.ToString(), 2);
                    tickResponse.Buy_Price_Slot4 = Utilities.ConvertTICPrice(tick.Buy_Price_Slot4.ToString(), 2);
                    tickResponse.Sell_Price_Slot1 = Utilities.ConvertTICPrice(tick.OfferPrice1.ToString(), 2);
                    tickResponse.Sell_Price_Slot2 = Utilities.ConvertTICPrice(tick.Sell_Price_Slot2.ToString(), 2);
                    tickResponse.Sell_Price_Slot3 = Utilities.ConvertTICPrice(tick.Sell_Price_Slot3.ToString(), 2);
                    tickResponse.Sell_Price_Slot4 = Utilities.ConvertTICPrice(tick.Sell_Price_Slot4.ToString(), 2);
                    // Quantities go through the same ConvertTICPrice call and precision as the
                    // prices in this branch.
                    tickResponse.BuyQty_Slot1 = Utilities.ConvertTICPrice(tick.BidQty1.ToString(), 2);
                    tickResponse.BuyQty_Slot2 = Utilities.ConvertTICPrice(tick.BuyQty_Slot2.ToString(), 2);
                    tickResponse.BuyQty_Slot3 = Utilities.ConvertTICPrice(tick.BuyQty_Slot3.ToString(), 2);
                    tickResponse.BuyQty_Slot4 = Utilities.ConvertTICPrice(tick.BuyQty_Slot4.ToString(), 2);
                    tickResponse.SellQty_Slot1 = Utilities.ConvertTICPrice(tick.OfferQty1.ToString(), 2);
                    tickResponse.SellQty_Slot2 = Utilities.ConvertTICPrice(tick.SellQty_Slot2.ToString(), 2);
                    tickResponse.SellQty_Slot3 = Utilities.ConvertTICPrice(tick.SellQty_Slot3.ToString(), 2);
                    tickResponse.SellQty_Slot4 = Utilities.ConvertTICPrice(tick.SellQty_Slot4.ToString(), 2);
                    tickResponse.PreviousClose = Utilities.ConvertTICPrice(tick.PrevDayClose.ToString(), 2);
                    tickResponse.UpperCircuit = Utilities.ConvertTICPrice(tick.UpperCkt.ToString(), 2);
                    tickResponse.LowerCircuit = Utilities.ConvertTICPrice(tick.LowerCkt.ToString(), 2);
                }
                else
                {
                    tickResponse.Buy_Price_Slot1 = Utilities.ConvertTICPrice(tick.BidPrice1.ToString(), 4);
                    tickResponse.Buy_Price_Slot2 = Utilities.ConvertTICPrice(tick.Buy_Price_Slot2.ToString(), 4);
                    tickResponse.Buy_Price_Slot3 = Utilities.ConvertTICPrice(tick.Buy_Price_Slot3.ToString(), 4);
                    tickResponse.Buy_Price_Slot4 = Utilities.ConvertTICPrice(tick.Buy_Price_Slot4.ToString(), 4);
                    tickResponse.Sell_Price_Slot1 = Utilities.ConvertTICPrice(tick.OfferPrice1.ToString(), 4);
                    tickResponse.Sell_Price_Slot2 = Utilities.ConvertTICPrice(tick.Sell_Price_Slot2.ToString(), 4);
                    tickResponse.Sell_Price_Slot3 = Utilities.ConvertTICPrice(tick.Sell_Price_Slot3.ToString(), 4);
                    tickResponse.Sell_Price_Slot4 = Utilities.ConvertTICPrice(tick.Sell_Price_Slot4.ToString(), 4);
                    tickResponse.BuyQty_Slot1 = Utilities.ConvertTICPrice(tick.BidQty1.ToString(), 4);
                    tickResponse.BuyQty_Slot2 = Utilities.ConvertTICPrice(tick.BuyQty_Slot2.ToString(), 4);
                    tickResponse.BuyQty_Slot3 = Utilities.ConvertTICPrice(tick.BuyQty_Slot3.ToString(), 4);
                    tickResponse.BuyQty_Slot4 = Utilities.ConvertTICPrice(tick.BuyQty_Slot4.ToString(), 4);
                    tickResponse.SellQty_Slot1 = Utilities.ConvertTICPrice(tick.OfferQty1.ToString(), 4);
                    tickResponse.SellQty_Slot2 = Utilities.ConvertTICPrice(tick.SellQty_Slot2.ToString(), 4);
                    tickResponse.SellQty_Slot3 = Utilities.ConvertTICPrice(tick.SellQty_Slot3.ToString(), 4);
                    tickResponse.SellQty_Slot4 = Utilities.ConvertTICPrice(tick.SellQty_Slot4.ToString(), 4);
                    tickResponse.PreviousClose = Utilities.ConvertTICPrice(tick.PrevDayClose.ToString(), 4);
                    tickResponse.UpperCircuit = Utilities.ConvertTICPrice(tick.UpperCkt.ToString(), 4);
                    tickResponse.LowerCircuit = Utilities.ConvertTICPrice(tick.LowerCkt.ToString(), 4);
                }

                // The key is the segment string followed directly by the token with no separator,
                // the same form the request handlers build. A tick for an unsubscribed key is
                // fully built and then dropped without any log entry.
                if (this.FeedSubscribed.Contains(tickResponse.ExchangeSegment + tickResponse.ExchangeToken))
                {
                    // The tick is written only to the connection whose key comes first in
                    // ConnList, not to every connection.
                    this.ServerListener.SendDataToID(this.ServerListener.ConnList.FirstOrDefault().Key, tickResponse.StructToByte());
                    APILogger.Instance.Info("Feed Response as -> " + tickResponse.GetStructInfo());
                    // The tracker copy is made only when APITracker and APISettings both exist and
                    // IsFeed is on; IsSimple chooses GetStructInfo text, otherwise ToString is
                    // used.
                    if (APITracker.Reference != null)
                        if (APISettings.Reference != null)
                            if (APISettings.Reference.IsFeed)
                            {
                                if (APISettings.Reference.IsSimple)
                                    APITracker.Reference.SentData(tickResponse.GetStructInfo());
                                else
                                    APITracker.Reference.SentData(tickResponse.ToString());
                            }
                }
            }
            catch(Exception Ex)
            {
                // Any conversion or send failure is logged and swallowed, so one bad tick does not
                // stop the caller's loop over the remaining ticks.
                APILogger.Instance.Error(Ex.ToString());
            }
        }

        /// <summary>
        /// Sorts each requested entry by whether its key is already in FeedSubscribed. Present keys
        /// are removed from the set, passed to SendUnInterestedFeeds and announced in a sendfeed
        /// message. Absent keys are not added and are only announced in a waitfeed message. Each
        /// message is sent only when its list is non-empty.
        /// </summary>
        private void ReceivedTickRequest(byte[] data)
        {
            var request = TickRequest.Deserialize(data);
            var exchangeTokenSplittedByHyphen = new List<MarketWatchItem>();
            var newSubscribedTokens = new List<MarketWatchItem>();

            for (int i = 0; i < request.FeedRequestedTokenInfos.Length; ++i)
            {
                try
                {
                    // Entries of two characters or fewer hold no token and are skipped without a
                    // log entry.
                    if (request.FeedRequestedTokenInfos[i].Length > 2)
                    {
                        var feedRequestedTokenInfo = new MarketWatchItem();
                        // The first two characters, trimmed, are the exchange, and the rest,
                        // untrimmed, is the token: "X 55" gives exchange "X", token "55" and key
                        // "X55".
                        feedRequestedTokenInfo.Exchange = request.FeedRequestedTokenInfos[i].Substring(0, 2).Trim();
                        feedRequestedTokenInfo.Token = request.FeedRequestedTokenInfos[i].Substring(2, request.FeedRequestedTokenInfos[i].Length - 2);
                        if (this.FeedSubscribed.Contains(feedRequestedTokenInfo.Exchange + feedRequestedTokenInfo.Token))
                        {
                            exchangeTokenSplittedByHyphen.Add(feedRequestedTokenInfo);
                            // Because the key is removed here, a repeated entry in the same
                            // request is not found the second time and lands in
                            // newSubscribedTokens.
                            this.FeedSubscribed.Remove(feedRequestedTokenInfo.Exchange + feedRequestedTokenInfo.Token);
                        }
                        else
                        {
                            newSubscribedTokens.Add(feedRequestedTokenInfo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure on one entry is logged and the loop goes on with the next entry.
                    APILogger.Instance.Error(ex.ToString());
                }
            }

            if (exchangeTokenSplittedByHyphen.Count() > 0)
            {
                var tokenDetails = new StringBuilder();
                // The request itself is logged and mirrored under IsFeed before feeds are
                // requested from the handler.
                APILogger.Instance.Info("Feed response as : Feeds sent to ther client  as already subscribed token request - " + request.GetStructInfo());

                if ((APITracker.Reference != null))
                    if (APISettings.Reference != null)
                        if (APISettings.Reference.IsFeed)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.SentData(request.GetStructInfo());
                            else
                                APITracker.Reference.SentData(request.ToString());
                        }

                // Passes false as the flag, where RemoveUnInterestedRequest passes true.
                this.SendUnInterestedFeeds(exchangeTokenSplittedByHyphen, false, Constants.TTModules.TBT);

                // Each item appends "-token-exchange", with the token before the exchange, the
                // reverse of the key order; token 55 on X and token 7 on Y give "-55-X-7-Y".
                exchangeTokenSplittedByHyphen.ForEach(marketDetails => tokenDetails.Append(string.Concat('-', marketDetails.Token, '-', marketDetails.Exchange)));

                var generalMessage = new GeneralMessage();
                generalMessage.TransCode = 99;
                // Header length 23 is used for both sendfeed and waitfeed messages, while
                // LimitExceed uses 22.
                generalMessage.Headerlength = 23;
                // Argument 1 is placed first, so the text becomes "sendfeed,push-55-X-7-Y".
                string message = string.Format("{1},push{0}", tokenDetails.ToString(), "sendfeed");
                generalMessage.Message = message;
                this.ServerListener.SendDataToID(this.ServerListener.ConnList.FirstOrDefault().Key, generalMessage.StructToByte());
                APILogger.Instance.Info(message);

                if (APITracker.Reference != null)
                    if (APISettings.Reference != null)
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.SentData(generalMessage.GetStructInfo());
                            else
                                APITracker.Reference.SentData(generalMessage.ToString());
                        }
            }

            // Tokens not yet in FeedSubscribed are only announced here and are not added to the
            // set, so SendFeed drops their ticks until their key is added, as
            // RemoveUnInterestedRequest does.
            if (newSubscribedTokens.Count() > 0)
            {
                var tokenDetails = new StringBuilder();
                newSubscribedTokens.ForEach(marketDetails => tokenDetails.Append(string.Concat('-', marketDetails.Token, '-', marketDetails.Exchange)));
                GeneralMessage generalMessage = new GeneralMessage();
                generalMessage.TransCode = 99;
                generalMessage.Headerlength = 23;
                // Same layout as the sendfeed text, for example "waitfeed,push-55-X" for a single
                // item.
                string message = string.Format("{1},push{0}", tokenDetails.ToString(), "waitfeed");
                generalMessage.Message = message;
                this.ServerListener.SendDataToID(this.ServerListener.ConnList.FirstOrDefault().Key, generalMessage.StructToByte());
                APILogger.Instance.Info(message);
                if (APITracker.Reference != null)
                    if (APISettings.Reference != null)
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                                APITracker.Reference.SentData(generalMessage.GetStructInfo());
                            else
                                APITracker.Reference.SentData(generalMessage.ToString());
                        }
            }
        }

        /// <summary>
        /// Parses entries the same way as ReceivedTickRequest but keeps every parsed item, whether
        /// its key is present or not. It makes sure each key is in FeedSubscribed, then asks the
        /// handler for ticks with the flag set to true. Short entries are skipped, and when none
        /// remain no handler call is made.
        /// </summary>
        private void RemoveUnInterestedRequest(byte[] data)
        {
            var request = TickRequest.Deserialize(data);
            APILogger.Instance.Info("Feed request received as -> " + request.GetStructInfo());
            if (APITracker.Reference != null)
                if (APISettings.Reference != null)
                    if (APISettings.Reference.IsFeed)
                    {
                        if (APISettings.Reference.IsSimple)
                            APITracker.Reference.SentData(request.GetStructInfo());
                        else
                            APITracker.Reference.SentData(request.ToString());
                    }
            var exchangeTokenSplittedByHyphen = new List<MarketWatchItem>();

            for (int i = 0; i < request.FeedRequestedTokenInfos.Length; ++i)
            {
                try
                {
                    if (request.FeedRequestedTokenInfos[i].Length > 2)
                    {
                        var feedRequestedTokenInfo = new MarketWatchItem();
                        feedRequestedTokenInfo.Exchange = request.FeedRequestedTokenInfos[i].Substring(0, 2).Trim();
                        feedRequestedTokenInfo.Token = request.FeedRequestedTokenInfos[i].Substring(2, request.FeedRequestedTokenInfos[i].Length - 2);
                        exchangeTokenSplittedByHyphen.Add(feedRequestedTokenInfo);
                        // The Contains check keeps a single copy of each key when the request
                        // repeats an entry or the key is already subscribed.
                        if (!(this.FeedSubscribed.Contains(feedRequestedTokenInfo.Exchange + feedRequestedTokenInfo.Token)))
                        {
                            this.FeedSubscribed.Add(feedRequestedTokenInfo.Exchange + feedRequestedTokenInfo.Token);
                        }
                    }
                }
                catch (Exception ex)
                {
                    APILogger.Instance.Error(ex.ToString());
                }
            }

            if (exchangeTokenSplittedByHyphen.Count() > 0)
            {
                // The keys were added above first, so ticks the handler returns pass SendFeed's
                // FeedSubscribed check; calling this before adding them would let SendFeed drop
                // the ticks.
                this.SendUnInterestedFeeds(exchangeTokenSplittedByHyphen, true, Constants.TTModules.TBT);
            }
        }

        /// <summary>
        /// Sends caller-supplied text to the first connection as a 99 message with header length
        /// 22, then logs it and mirrors it under IsGeneral. Unlike the other senders in this file
        /// it has no try/catch, so a send failure reaches the caller.
        /// </summary>
        public void LimitExceed(string message)
        {
            GeneralMessage generalMessage = new GeneralMessage();
            generalMessage.TransCode = 99;
            generalMessage.Headerlength = 22;
            generalMessage.Message = message;
            this.ServerListener.SendDataToID(this.ServerListener.ConnList.FirstOrDefault().Key, generalMessage.StructToByte());
            APILogger.Instance.Info(message);

            if (APITracker.Reference != null)
                if (APISettings.Reference != null)
                    if (APISettings.Reference.IsGeneral)
                    {
                        if (APISettings.Reference.IsSimple)
                            APITracker.Reference.SentData(generalMessage.GetStructInfo());
                        else
                            APITracker.Reference.SentData(generalMessage.ToString());
                    }
        }
        /// <summary>
        /// Element 5 selects a Tick subclass whose MapTickFromArray fills it from the same array,
        /// and the filled tick then goes through SendFeed. A segment not listed in the switch is
        /// ignored with no log, and an array shorter than six elements throws an index error, which
        /// is logged below.
        /// </summary>
        private void ProcessBCMessage(string[] messageDetails)
        {
            try
            {
                Tick tick;

                switch (messageDetails[5])
                {
                    case Constants.NSE_CD_BC:
                        tick = new NCTick();
                        ((NCTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                    case Constants.MCX_FO_BC:
                        tick = new BCTick();
                        ((BCTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                    case Constants.NSE_FO_BC:
                        tick = new NFTick();
                        ((NFTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                    case Constants.NSE_FO_MX:
                        tick = new MXTick();
                        ((MXTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                    case Constants.NSE_CD_NX:
                        tick = new NXTick();
                        ((NXTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                    case Constants.NSE_FO_RN:
                        tick = new RNTick();
                        ((RNTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                    case Constants.MCX_FO_RM:
                        tick = new RMTick();
                        ((RMTick)tick).MapTickFromArray(messageDetails);
                        this.SendFeed(tick);
                        break;
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Reads a fixed layout: element 5 segment, 8 token, 9 bid quantity, 10 bid price, 11 bid
        /// count, 12 offer price, 13 offer quantity and 14 offer count. Nothing is sent unless
        /// segment plus token is in FeedSubscribed.
        /// </summary>
        private void ProcessOrderMessage(string[] messageDetails)
        {
            try
            {
                string exchagngeSegment = messageDetails[5];
                string feedExchangeToken = messageDetails[8];
                if (FeedSubscribed.Contains(exchagngeSegment+feedExchangeToken))
                {
                    BidOffer bidOrderMsg = new BidOffer();
                    bidOrderMsg.exchangeSegment = exchagngeSegment;
                    bidOrderMsg.exchangeToken = feedExchangeToken;
                    // Transaction code 28 marks a bid/offer update, distinct from the 22 used for
                    // full ticks.
                    bidOrderMsg.TransCode = 28;
                    // The same precision split as SendFeed: 4 for MCX_FO_RM and NSE_FO_RN, 2 for
                    // every other segment.
                    if (exchagngeSegment != Constants.MCX_FO_RM && exchagngeSegment != Constants.NSE_FO_RN)
                    {
                        bidOrderMsg.bidPrice = Utilities.ConvertTICPrice(messageDetails[10], 2);
                        bidOrderMsg.offerPrice = Utilities.ConvertTICPrice(messageDetails[12], 2);
                    }
                    else
                    {
                        bidOrderMsg.bidPrice = Utilities.ConvertTICPrice(messageDetails[10], 4);
                        bidOrderMsg.offerPrice = Utilities.ConvertTICPrice(messageDetails[12], 4);
                    }
                    // Quantities and counts are parsed with Convert.ToInt32, so a non-numeric
                    // field throws a FormatException that the catch below logs, and no message is
                    // sent for that update.
                    bidOrderMsg.bidQty = Convert.ToInt32(messageDetails[9]);
                    bidOrderMsg.bidCount = Convert.ToInt32(messageDetails[11]);
                    bidOrderMsg.offerQty = Convert.ToInt32(messageDetails[13]);
                    bidOrderMsg.offerCount = Convert.ToInt32(messageDetails[14]);
                    // Like the tick path, the update goes only to the first connection in
                    // ConnList.
                    this.ServerListener.SendDataToID(this.ServerListener.ConnList.FirstOrDefault().Key, bidOrderMsg.StructToByte());
                    APILogger.Instance.Info("Feed response as -> " + bidOrderMsg.GetStructInfo());
                    if (APITracker.Reference != null)
                        if (APISettings.Reference != null)
                            if (APISettings.Reference.IsFeed)
                            {
                                if (APISettings.Reference.IsSimple)
                                    APITracker.Reference.SentData(bidOrderMsg.GetStructInfo());
                                else
                                    APITracker.Reference.SentData(bidOrderMsg.ToString());
                            }
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
            }
        }
        private void EstablishTTAPIBulkOrderConnection()
        {
            // Hands the stored bulk-order object to the configured progress-server connection
            // setup.
            TTAPIBulkOrder.EstablishConfiguredBulkOrderProgressServerConnection(this.ttBulkPlace);
        }
        /// <summary>
        /// Must run before the other bulk-order methods, since they all use ttBulkPlace set here.
        /// </summary>
        private void InitiateTTAPIBulkOrder()
        {
            // Copies the static reference into the field; if Reference_TTAPIBulk is replaced
            // later, ttBulkPlace keeps the earlier object until this method runs again.
            this.ttBulkPlace = TTAPIBulkOrder.Reference_TTAPIBulk;
        }
        private void RegisterTTAPIBulkOrderEvents()
        {
            // Socket events are configured on the bulk-order object before its data-buffer worker
            // threads are started on the next line.
            TTDataBufferServices.ConfigTcpSocketEvent(this.ttBulkPlace);
            bool? nothing = TTDataBufferServices.StartAllDataBufferWorkerThread(this.ttBulkPlace);
        }
    }
}
