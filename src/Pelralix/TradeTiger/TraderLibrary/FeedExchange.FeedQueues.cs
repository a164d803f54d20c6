/*
 * Decodes incoming feed traffic on worker loops, each taking items from its own queue and passing
 * decoded results to events. The live feed loop reads a broadcast code at offset 2 of each raw
 * packet. It switches on that code to unmarshal market status, scrip details, header, holiday
 * master, tick query and snapquote messages into FeedStructures types, and fills some of them in
 * from scrip master lookups before raising events. The F&O loop works on string records that
 * arrive already split into fields. It keys them by token in the br dictionary, which the
 * snapquote 50 loop also reads, and updates an NFTick per token. Market status is written under a
 * lock on MarketData.MarketStatus, and holiday dates build up across successive messages until the
 * expected count is reached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Threading;
using System.Windows;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using System.Net.Sockets;
using System.Collections.Concurrent;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        #region "Feed decoder...."

        // For Live Feed data decoder, executing thread in the live feed provider
        private void processFeedQueueHandler()
        {
            // There is no exit condition, so one packet is decoded on each pass for as long as the
            // thread runs.
            while (true)
            {
                byte[] data = ai.DeQueue();
                // The transaction code sits at byte offset 2 of the packet; a negative result
                // skips the packet without raising any event.
                int iBroadCastCode = GetBroadcastCode(data, 2);

                if (iBroadCastCode > -1)
                {
                    switch (((Constants.RequestTranCode) iBroadCastCode))
                    {
                        case Constants.RequestTranCode.FEED_EXGMSG_REQ:
                        {
                            FeedStructures.MarketStatus mktStatus = new FeedStructures.MarketStatus();
                            mktStatus.Unmarshal(data);
                            // Starts as -1 cast to Status, so a letter other than the four handled
                            // below is passed on as that value rather than as one of the named
                            // states.
                            Constants.Status status = (Constants.Status)(-1);
                            string mStatus = mktStatus.status;
                            // Single-letter codes from the packet: for example "C" becomes OPEN
                            // and "P" becomes PRE_OPEN; the default branch repeats the -1 already
                            // set.
                            switch (mStatus)
                            {
                                case "N":
                                    status = Constants.Status.CLOSED;
                                    break;
                                case "C":
                                    status = Constants.Status.OPEN;
                                    break;
                                case "P":
                                    status = Constants.Status.PRE_OPEN;
                                    break;
                                case "F":
                                    status = Constants.Status.PRE_CLOSE;
                                    break;
                                default:
                                    status = (Constants.Status)(-1);
                                    break;
                            }
                            // The mapped status is stored on this instance and, below, in the
                            // shared map under the aq key.
                            this.MarketStatus = status;
                            // Locking the dictionary itself serializes this write with any other
                            // code that locks the same object.
                            lock (MarketData.MarketStatus)
                            {
                                MarketData.MarketStatus[aq] = status;
                            }
                            // The listeners and the reference log receive the raw letter from the
                            // packet, not the mapped Status.
                            OnMarketStatusChanged(aq, mStatus);
                            GeneralEvents.Reference(this, "Exchange:" + aq.ToString() + ":MarketStatus:" + mStatus);
                        }
                        break;

                        case Constants.RequestTranCode.FEED_SCRIP_DETAILS_REQ:
                        case Constants.RequestTranCode.FEED_SCRIP_DETAILS_UPDATE:
                        {
                            // This try is local to the case, so a malformed scrip detail packet is
                            // logged and the loop goes on to the next packet.
                            try
                            {
                                FeedStructures.ScripDetails scripDetails = new FeedStructures.ScripDetails();
                                scripDetails.Unmarshal(data);
                                OnScripDetailsRecevied(this, scripDetails);
                            }
                            catch (Exception ex)
                            {
                                FeedManager.ExceptionWriter(this, Utilities.ConcatenateString("Excpetion @ ProcessRequestHandler ScripDetails : Internal exception ", Convert.ToString(ex)));
                            }
                        }
                        break;

                        case Constants.RequestTranCode.FEED_HEADER_REQ:
                        {
                            try
                            {
                                // The decoded header is not passed on, because OnHeaderRecevied
                                // receives only the exchange; a packet that fails to unmarshal is
                                // logged instead of raising the event.
                                FeedStructures.Header header = new FeedStructures.Header();
                                header.Unmarshal(data);
                                OnHeaderRecevied(this);
                            }
                            catch (Exception ex)
                            {
                                FeedManager.ExceptionWriter(this, Utilities.ConcatenateString(ex.Message, ex.StackTrace));
                            }
                        }
                        break;

                        case Constants.RequestTranCode.HOLIDAY_MASTER_REQ:
                        {
                            try
                            {
                                var mktStatus = new FeedStructures.HolidayMaster();
                                mktStatus.Unmarshal(data);
                                // Dates from this message are appended to bp, and any date whose
                                // Add throws is counted in bq instead; neither total is reset in
                                // this method, so both grow across successive holiday messages.
                                for (int i = 0; i < mktStatus.holydate.Count; i++)
                                {
                                    try
                                    {
                                        bp.Add(mktStatus.holydate[i]);
                                    }
                                    catch (Exception)
                                    {
                                        bq += 1;
                                    }
                                }
                                // Progress is a whole percent of the expected holycount, with
                                // failed dates counted as received: with holycount 40, 30 added
                                // and 2 failed gives (32*100)/40 = 80. Integer division turns 39
                                // of 40 into 97, so delivery waits for exactly 100.
                                var totalValid = ((bp.Count + bq) * 100) / mktStatus.holycount;
                                if (totalValid == 100)
                                {
                                    try
                                    {
                                        // The locks are taken HolidayMaster first, then bp; other
                                        // code that locks both must use the same order to avoid a
                                        // deadlock.
                                        lock (this.HolidayMaster)
                                        {
                                            lock (bp)
                                            {
                                                OnHolidayMasterRecevied(this, bp.ToArray());
                                            }
                                        }
                                    }
                                    catch (System.Exception e)
                                    {
                                        FeedManager.ExceptionWriter(this, Utilities.ConcatenateString(e.Message, e.StackTrace));
                                    }
                                    finally
                                    {
                                        // Because this sits in finally, it follows the holiday
                                        // delivery even when that delivery threw and was logged.
                                        OnTotalRSIRecevied(this);
                                    }
                                    // Reports the number of dates that failed to be added, as
                                    // text.
                                    OnHolidayMasterInvalidSegments(this, bq.ToString());
                                }

                                else
                                {
                                    // Below 100, only the percentage is reported, for example
                                    // "80", and the collected dates wait for later messages.
                                    OnHolidayMasterRecevingPerc(this, totalValid.ToString());
                                }

                            }
                            catch (Exception ex)
                            {
                                FeedManager.ExceptionWriter(this, "Excpetion @ HolidayMaster 5300 :" + Convert.ToString(ex));
                            }
                        }
                        break;

                        case Constants.RequestTranCode.FEED_RSI_DATA_UPDATE:
                            // The answer is read, and its rows handed to the relative strength listeners, by
                            // FeedExchange.ReadRelativeStrength, not here.
                            break;
                        case Constants.RequestTranCode.STOCK_WATCH_SNAPSHOT_5PAISA_REQ:
                        {
                            // The branches below choose the scrip master type by matching the
                            // ExchangeCode string against fixed code groups.
                            TickQueryData tickqueryData = new TickQueryData();
                            var tickQuery = new FeedStructures.TickQuery();
                            tickQuery.Unmarshal(data);
                            tickqueryData.TransAction = tickQuery.transaction.ToString();
                            // Each branch casts the ScripManager result to the master type for its
                            // code group. A null lookup reaches continue, which drops this packet
                            // and goes to the next dequeue without raising OnTickDataReceive.
                            if (tickqueryData.ExchangeCode == "1945" || tickqueryData.ExchangeCode == "1950")
                            {
                                CashScripMaster cscm = (CashScripMaster)ScripManager.Get(tickqueryData.ExchangeCode, tickqueryData.ScripCode);
                                if (cscm == null) continue;
                                tickqueryData.ScripName = cscm.ToString();
                            }
                            else if (tickqueryData.ExchangeCode == "1710" || tickqueryData.ExchangeCode == "1715")
                            {
                                DerScripMaster dscm = (DerScripMaster)ScripManager.Get(tickqueryData.ExchangeCode, tickqueryData.ScripCode);
                                if (dscm == null) continue;
                                tickqueryData.ScripName = dscm.ToString();
                                // The lot is fixed at 1 for this group and for "3472", while the
                                // commodity group takes m_lotsize from its master.
                                tickqueryData.ScripLot = 1;
                                tickqueryData.ExpiryDate = dscm.c_expirydt;
                                tickqueryData.InstName = dscm.instname;
                            }
                            else if (tickqueryData.ExchangeCode == "5145" || tickqueryData.ExchangeCode == "5150")
                            {
                                CommScripMaster commScripMaster = (CommScripMaster)ScripManager.Get(tickqueryData.ExchangeCode, tickqueryData.ScripCode);
                                if (commScripMaster == null) continue;
                                tickqueryData.ScripName = commScripMaster.ToString();
                                tickqueryData.ScripLot = commScripMaster.m_lotsize;
                                tickqueryData.ExpiryDate = commScripMaster.m_expirydate;
                            }
                            else if (tickqueryData.ExchangeCode == "3472")
                            {
                                CurrencyScripMaster currscripmstr = (CurrencyScripMaster)ScripManager.Get(tickqueryData.ExchangeCode, tickqueryData.ScripCode);
                                if (currscripmstr == null) continue;
                                tickqueryData.ScripName = currscripmstr.ToString();
                                tickqueryData.ScripLot = 1;
                                tickqueryData.ExpiryDate = currscripmstr.c_expirydt;
                                tickqueryData.InstName = currscripmstr.instname;
                            }
                            // These fields come straight from the decoded query and are set
                            // whichever branch ran, including when no exchange code matched.
                            tickqueryData.ScripType = tickQuery.responseindex;
                            tickqueryData.Errorcode = tickQuery.errorcode;
                            tickqueryData.Records = tickQuery.records;

                            OnTickDataReceive(this, tickqueryData);
                        }
                        break;

                        case Constants.RequestTranCode.FEED_SNAPQUOTE_RESP:
                        {
                            try
                            {
                                ActionWatchItem snapquoteItem = new ActionWatchItem();
                                var actionWatch = new FeedStructures.ActionWatch();
                                actionWatch.Unmarshal(data);
                                // The token comes from the decoded packet, while the name lookups
                                // below use the packet's scripcode instead.
                                snapquoteItem.ScripToken = Convert.ToString(actionWatch.token);
                                string exchange = snapquoteItem.Exhcange;
                                // An exchange string that matches no case, or a lookup that
                                // returns null, leaves ScripName unset, and the event below is
                                // still raised.
                                switch (exchange)
                                {
                                    case "1945":
                                    case "1950":
                                        CashScripMaster cashMaster = (CashScripMaster)ScripManager.Get(snapquoteItem.Exhcange, actionWatch.scripcode.ToString());
                                        if (cashMaster != null)
                                        {
                                            snapquoteItem.ScripName = cashMaster.ToString();
                                        }
                                        break;
                                    case "5145":
                                    case "5150":
                                        CommScripMaster commMaster = (CommScripMaster)ScripManager.Get(snapquoteItem.Exhcange, actionWatch.scripcode.ToString());
                                        if (commMaster != null)
                                        {
                                            snapquoteItem.ScripName = commMaster.ToString();
                                        }
                                        break;
                                    case "1710":
                                    case "1715":
                                        DerScripMaster derMaster = (DerScripMaster)ScripManager.Get(snapquoteItem.Exhcange, actionWatch.scripcode.ToString());
                                        if (derMaster != null)
                                        {
                                            snapquoteItem.ScripName = derMaster.ToString();
                                        }
                                        break;
                                    case "3472":
                                        CurrencyScripMaster currencyMaster = (CurrencyScripMaster)ScripManager.Get(snapquoteItem.Exhcange, actionWatch.scripcode.ToString());
                                        if (currencyMaster != null)
                                        {
                                            snapquoteItem.ScripName = currencyMaster.ToString();
                                        }
                                        break;
                                }
                                // The numeric form of the same exchange string, parsed with
                                // Utilities.CStringToULong.
                                snapquoteItem.ExchangeCode = Utilities.CStringToULong(snapquoteItem.Exhcange);
                                snapquoteItem.TotalBuyRate = actionWatch.totalrate;
                                snapquoteItem.TotalSellRate = actionWatch.totalrate;
                                snapquoteItem.ATPTime = actionWatch.atptime;
                                OnSeperateDataIndexData(this, snapquoteItem);

                            }
                            catch  (Exception ex)
                            {
                                FeedManager.ExceptionWriter(this, Utilities.ConcatenateString("Excpetion @ ProcessRequestHandler 7500 : Internal exception ", Convert.ToString(ex)));
                            }
                        }
                        break;
                    }
                }
            }
        }

        // For NSE F&O Big TRADE
        private void processNFQueueHandler()
        {
            string[] values;
            int transType = 0;
            while (true)
            {
                try
                {
                    // Each record arrives already split into string fields; index 7 holds the
                    // transaction type once its spaces are removed.
                    values = ad.DeQueue();
                    // A type field that does not parse is skipped without logging, and the loop
                    // takes the next record.
                    if (Int32.TryParse(Utilities.RemoveSpaces(values[7]), out transType))
                    {
                        // A negative type runs the else branch, whose break leaves the while loop
                        // and ends this handler.
                        if (transType >= 0)
                        {
                            switch (transType)
                            {
                                // Only 3058 is decoded; any other non-negative type matches no
                                // case and has no effect.
                                case (3058):
                                {
                                    string token = values[8];
                                    // The check and the insert run together under the lock on br,
                                    // so a token gets one MarketWatchVO however many records
                                    // arrive for it, and later records reuse it.
                                    lock (br)
                                    {
                                        if (!br.ContainsKey(token))
                                        {
                                            MarketWatchVO mwVO = new MarketWatchVO();
                                            mwVO.exchangecode = Global.MarketData.GetExchangeCode(aq);
                                            br[token] = mwVO;
                                            // These fields are set only on the first record for a
                                            // token; later records change only the tick values
                                            // below.
                                            mwVO.objFeedExchange.scripColor = values[5];
                                            mwVO.objFeedExchange.tradeTime = Utilities.CStringToULong(values[5]);
                                            mwVO.objFeedExchange.ScripToken = token;
                                        }
                                    }
                                    MarketWatchVO MWVO = br[token];
                                    // The as cast yields null when objFeedExchange is not an
                                    // NFTick, and the record then changes nothing.
                                    NFTick mwvo = MWVO.objFeedExchange as NFTick;
                                    if (mwvo != null)
                                    {
                                        mwvo.Quantity = Convert.ToString(values[9]);
                                        mwvo.LTP = Convert.ToString(values[10]);
                                        // Open and Close pass through BigTrade.TestForValidFloat,
                                        // while Quantity and LTP are stored as received.
                                        mwvo.Open = BigTrade.TestForValidFloat(Convert.ToString(values[11]));
                                        mwvo.Close = BigTrade.TestForValidFloat(Convert.ToString(values[12]));
                                        // Option fields are read only from records with more than
                                        // 14 fields; shorter records leave any earlier option
                                        // values in place.
                                        if (values.Length > 14)
                                        {
                                            mwvo.CallOptionType = BigTrade.CStringToCharBigTrade(Convert.ToString(values[13]));
                                            mwvo.OptionType = BigTrade.CStringToCharBigTrade(Convert.ToString(values[14]));
                                            mwvo.StikePrice = Convert.ToString(values[15]);
                                        }
                                        if (dx != null)
                                            dx(mwvo);
                                    }

                                }
                                    break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    // The runtime rethrows ThreadAbortException at the end of this catch unless
                    // the abort is reset, so this only logs the abort and the loop does not carry
                    // on.
                    GeneralEvents.Reference(null, "Thread Abort @ BTTrade");
                }
                catch (System.Exception exp)
                {
                    // Other exceptions are logged and the loop continues with the next record, so
                    // a single bad record does not stop the handler.
                    FeedManager.ExceptionWriter(this, exp.Message + "-Excpetion @ ProcessRequestHandler(BigTrade):" + exp.StackTrace);
                }
            }
        }


        #endregion //"Feed decoder...."

        #region "Snapquote 50 decoder...."

        // For live snapquote 50 decoding process
        private void processSQ50QueueHandler()
        {
            while (true)
            {
                var data = ak.DeQueue();
                // Uses the same layout as the live feed loop: the code is read at offset 2, and
                // negative codes are skipped.
                int iBroadCastCode = GetBroadcastCode(data, 2);
                if (iBroadCastCode > -1)
                {
                    switch ((Constants.RequestTranCode)iBroadCastCode)
                    {
                        case Constants.RequestTranCode.SNAPQUOTE_50:
                            {
                                // The token is read with GetBroadcastCode at offset 27 and
                                // converted to a string, the same form in which the F&O handler
                                // stores tokens.
                                var token = Convert.ToString(GetBroadcastCode(data, 27));
                                // A packet whose token has no entry is ignored.
                                if (br.ContainsKey(token))
                                {
                                    MarketWatchVO mwVO = br[token];
                                }
                            }
                            break;
                    }

                }

            }


        }

        #endregion //"Snapquote 50 decoder...."
    }
}
