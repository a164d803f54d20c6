/*
 * Runs a consumer loop that takes string-array messages from m_FeedQueue and hands each one to a
 * handler chosen by the integer transaction code in field 7. The handlers create or refresh
 * entries that other code reads: MarketWatchVO entries in dicMarketWatch keyed by symbol, depth
 * entries in dicMarketDepth, pivot levels, fundamentals, market indices, MarketADS records and PCR
 * data. After updating that state, they raise the matching PluggableFeedAdapter or class events.
 * The depth handler is the only one that holds both dicMarketWatch and dicMarketDepth, and it
 * locks dicMarketWatch first. A message with an unparsable code is skipped, a negative code ends
 * the loop, and other exceptions are logged so the loop keeps running.
 */
using System;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Linq;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Processes messages until a negative transaction code arrives or the thread is aborted.
        /// Every field is read by fixed position, so each handler depends on the sender's field
        /// layout for its code. Field 5 usually carries the token or exchange, field 6 a timestamp,
        /// field 7 the code and field 8 the symbol. Depth messages and some exchanges' ticker
        /// responses carry the symbol in field 9 instead.
        /// </summary>
        void ValidateFeed()
        {
            // Holds the message being processed. It is replaced on every pass and is never reused
            // after its handler finishes.
            string[] arrValues;
            // Declared outside the loop, so it keeps the tick from the most recent
            // ticker-subscription response across messages. The index-parsing error handler
            // appends its symbol to the log text, which means that text can name a symbol from an
            // earlier message.
            Tick tickFundamentalManager = null;
            // Receives a fresh reference from ReferenceFactory for each fundamental message. It is
            // only read inside that case.
            Fundamental f = null;
            // Is overwritten by TryParse on every pass. When parsing fails it is set to 0, but
            // that value is never used because the pass continues straight away.
            int nTransactionCode = 0;

            // Leaves only through the break on a negative code, or when a thread abort propagates
            // out of the catch below. Any other exception is logged, and the next message is
            // taken.
            while (true)
            {
                try
                {
                    // If the message has fewer than eight fields, reading field 7 below throws.
                    // The outer catch then logs the error, and the loop moves on to the next
                    // message.
                    arrValues = m_FeedQueue.Take();

                    // Trims the code field before parsing, so " 12 " gives 12. A non-numeric value
                    // such as "abc" drops the message silently, with no log entry.
                    if (!Int32.TryParse(arrValues[7].Trim(), out nTransactionCode))
                    {
                        continue;
                    }

                    // Zero and positive codes are dispatched. Any negative value, such as -1, acts
                    // as a stop signal and leaves the loop through the else branch.
                    if (nTransactionCode > -1)
                    {
                        // The cast accepts any integer, including values no case handles. Such
                        // codes match no case below, and the message is ignored.
                        Constants.RequestTranCode tranCode = (Constants.RequestTranCode)nTransactionCode;
                        // Catches exceptions from any handler that has no catch of its own, logs
                        // them together with the code, and keeps the loop alive.
                        try
                        {
                            switch (tranCode)
                            {
                                #region FeedTickerForRealTrade
                                // Handles a real-trade ticker update: it updates or creates the
                                // symbol's market-watch tick and fires its event. When the message
                                // is long enough, it also stores pivot or today-high data keyed by
                                // token plus symbol.
                                case Constants.RequestTranCode.FeedTickerForRealTrade:
                                    {
                                        // Field 8 is the dictionary key. Field 5 is the token,
                                        // which is only stored when the entry is first created.
                                        string symbol = arrValues[8];

                                        MarketWatchVO mv = null;
                                        // The lookup, the creation of a missing entry and the feed
                                        // update all happen under one lock. Other code that also
                                        // locks dicMarketWatch therefore never sees an entry
                                        // without its tick or before the update is applied.
                                        lock (dicMarketWatch)
                                        {
                                            if (dicMarketWatch.ContainsKey(symbol))
                                            {
                                                mv = dicMarketWatch[symbol];
                                            }
                                            else
                                            {
                                                // A missing symbol gets a new exchange-specific
                                                // tick. ScripCode is derived from the token string,
                                                // and the entry is added before the feed update
                                                // runs.
                                                Tick tickManager = m_getTickFromExCode(ExCodeValue);
                                                mv = new MarketWatchVO();
                                                mv.tick = tickManager;
                                                mv.tick.Token = arrValues[5];
                                                mv.tick.ScripCode = Converter.ConvertLongObjtoInt64(mv.tick.Token);
                                                mv.tick.Symbol = symbol;
                                                dicMarketWatch.Add(symbol, mv);

                                                // The Heckyl flag is worked out only for a newly
                                                // created entry, and only when its token equals one
                                                // of the two scrip codes read from Resources.
                                                // Existing entries keep whatever flag they already
                                                // had.
                                                if (arrValues[5].Equals(Resources.Instance[Constants.WholesaleIndexScripCodeStraight])
                                                    || arrValues[5].Equals(Resources.Instance[Constants.WholesaleIndexScripCodeTadger]))
                                                {
                                                    // The && binds tighter than the ||. The test passes
                                                    // when the symbol has news entries, with a non-empty
                                                    // news map, or when it has earnings entries.
                                                    if (m_ListNewsDS.Count > 0 && m_ListNewsDS.ContainsKey(symbol) || m_listEarning.ContainsKey(symbol))
                                                    {
                                                        try
                                                        {
                                                            // The flag starts at None and is built in steps.
                                                            // News with ISFAlert "4" gives News. News with "16"
                                                            // then gives GreenNews when the flag is still None,
                                                            // or RednGreenNews when it is already News. For
                                                            // example, a symbol with both "4" and "16" news ends
                                                            // up as RednGreenNews.
                                                            Constants.HeckylInMW heckyl = Constants.HeckylInMW.None;
                                                            if (m_ListNewsDS.ContainsKey(symbol))
                                                            {
                                                                if (m_ListNewsDS[symbol].Where(objNews => objNews.ISFAlert == "4").Count() > 0)
                                                                {
                                                                    heckyl = Constants.HeckylInMW.News;
                                                                }
                                                                if (m_ListNewsDS[symbol].Where(objNews => objNews.ISFAlert == "16").Count() > 0)
                                                                {
                                                                    heckyl = (heckyl == Constants.HeckylInMW.None ? Constants.HeckylInMW.GreenNews : Constants.HeckylInMW.RednGreenNews);
                                                                }
                                                            }
                                                            if (m_listEarning.ContainsKey(symbol))
                                                            {
                                                                // When at least one earnings entry has
                                                                // ISFTargetAchieved "1", the news-based flag is
                                                                // remapped in this order: None becomes Earning,
                                                                // RednGreenNews becomes EarningnGreenNews, News
                                                                // becomes EarningnRedNews, and GreenNews becomes
                                                                // EarningnRednnGreenNews. With no achieved earnings,
                                                                // the news result stands unchanged.
                                                                if (m_listEarning[symbol].Where(objEarning => objEarning.ISFTargetAchieved == "1").Count() > 0)
                                                                {
                                                                    if (heckyl == Constants.HeckylInMW.None)
                                                                    {
                                                                        heckyl = Constants.HeckylInMW.Earning;
                                                                    }
                                                                    else if (heckyl == Constants.HeckylInMW.RednGreenNews)
                                                                    {
                                                                        heckyl = Constants.HeckylInMW.EarningnGreenNews;
                                                                    }
                                                                    else if (heckyl == Constants.HeckylInMW.News)
                                                                    {
                                                                        heckyl = Constants.HeckylInMW.EarningnRedNews;
                                                                    }
                                                                    else if (heckyl == Constants.HeckylInMW.GreenNews)
                                                                    {
                                                                        heckyl = Constants.HeckylInMW.EarningnRednnGreenNews;
                                                                    }
                                                                }
                                                            }
                                                            mv.tick.ISFIsFeed = heckyl;
                                                        }
                                                        catch (Exception exception)
                                                        {
                                                            // A failure while computing the flag is only
                                                            // reported. The entry stays in dicMarketWatch, and
                                                            // its ISFIsFeed is left as it was.
                                                            GeneralEvents.Reference.FireMessageEvent(this, exception.Message);
                                                        }
                                                    }
                                                }
                                            }

                                            // Runs for both new and existing entries while the
                                            // lock is still held, so the tick is never published
                                            // half-updated.
                                            mv.tick.UpdateRealTradeFeed(arrValues);
                                        }

                                        // Fired after the lock is released, so event handlers
                                        // cannot block other users of dicMarketWatch.
                                        PluggableFeedAdapter.FireMarketWatchEvent(this, mv);

                                        // Failures in the pivot block are logged on their own.
                                        // They cannot undo the market-watch event that has already
                                        // been fired.
                                        try
                                        {
                                            // Pivot data is only considered when the message has
                                            // more than 11 fields. Shorter ticker messages stop
                                            // after the market-watch update.
                                            if (arrValues.Length > 11)
                                            {
                                                // The key joins token and symbol with no separator.
                                                // For example, token "500" and symbol "ABC" give
                                                // "500ABC".
                                                string pivotKey = arrValues[5] + arrValues[8];
                                                // When a 15th field exists and is empty, the message
                                                // carries plain pivot inputs, which are high, low,
                                                // close and open in fields 9 to 12. Otherwise the
                                                // else branch also reads a today-high value out of
                                                // field 14.
                                                if (arrValues.Length > 14 && arrValues[14].Equals(String.Empty))
                                                {
                                                    #region Pivot Level
                                                    PivotData pivots = ReferenceFactory.GetPivotValueObj();
                                                    pivots.High = Converter.ConvertStringtoDouble(arrValues[9]);
                                                    pivots.Low = Converter.ConvertStringtoDouble(arrValues[10]);
                                                    pivots.Close = Converter.ConvertStringtoDouble(arrValues[11]);
                                                    pivots.Open = Converter.ConvertStringtoDouble(arrValues[12]);

                                                    // The data-log event is fired before the pivot
                                                    // values are stored.
                                                    GeneralEvents.Reference.FireDataLogEvent(this, Resources.Instance["TTDataLog_PivotLevelsXML"]);
                                                    // Whichever branch runs, the key ends up mapped to
                                                    // this message's values, replacing any earlier
                                                    // entry.
                                                    if (PivotLevels.DicPivotValues.ContainsKey(pivotKey))
                                                    {
                                                        lock (PivotLevels.DicPivotValues)
                                                        {
                                                            PivotLevels.DicPivotValues[pivotKey] = pivots;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lock (PivotLevels.DicPivotValues)
                                                        {
                                                            PivotLevels.DicPivotValues.Add(pivotKey, pivots);
                                                        }
                                                    }
                                                    #endregion Pivot Level
                                                }
                                                #region Today High Low
                                                else
                                                {
                                                    // Fills the same four prices as the pivot branch and
                                                    // adds TodayHigh. TodayHigh is the third
                                                    // '$'-separated piece of field 14; for example,
                                                    // "x$y$1520.5" gives 1520.5.
                                                    PivotData ObjPivotBeingRefernced = ReferenceFactory.GetPivotValueObj();
                                                    ObjPivotBeingRefernced.High = Converter.ConvertStringtoDouble(arrValues[9]);
                                                    ObjPivotBeingRefernced.Low = Converter.ConvertStringtoDouble(arrValues[10]);
                                                    ObjPivotBeingRefernced.Close = Converter.ConvertStringtoDouble(arrValues[11]);
                                                    ObjPivotBeingRefernced.Open = Converter.ConvertStringtoDouble(arrValues[12]);
                                                    ObjPivotBeingRefernced.TodayHigh = Converter.ConvertStringtoDouble(arrValues[14].Split('$')[2]);

                                                    // Like the pivot branch, this replaces or adds, so a
                                                    // message of either kind overwrites the other kind's
                                                    // stored entry for the same key.
                                                    if (PivotLevels.DicPivotValues.ContainsKey(pivotKey))
                                                    {
                                                        lock (PivotLevels.DicPivotValues)
                                                        {
                                                            PivotLevels.DicPivotValues[pivotKey] = ObjPivotBeingRefernced;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        lock (PivotLevels.DicPivotValues)
                                                        {
                                                            PivotLevels.DicPivotValues.Add(pivotKey, ObjPivotBeingRefernced);
                                                        }
                                                    }
                                                }
                                                #endregion Today High Low
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            GeneralEvents.Reference.FireMessageEvent(this, Resources.Instance["TTException_"] + ex.Message);
                                        }
                                    }
                                    break;
                                #endregion FeedTickerForRealTrade
                                #region FeedDepthData
                                // Both depth codes share one handler. The handler builds or
                                // updates the symbol's depth, mirrors the buy and sell totals onto
                                // any market-watch tick for that symbol, and fires a depth event.
                                case Constants.RequestTranCode.FeedDepthData:
                                case Constants.RequestTranCode.FeedDepthDataAsynchronous:
                                    {
                                        MarketDepthVO mdManager;
                                        // dicMarketWatch is locked before dicMarketDepth. Any code
                                        // that takes both locks needs to use the same order.
                                        lock (dicMarketWatch)
                                        {
                                            // For depth messages the symbol is in field 9, not
                                            // field 8.
                                            string symbol = arrValues[9];
                                            lock (dicMarketDepth)
                                            {
                                                if (!dicMarketDepth.ContainsKey(symbol))
                                                {
                                                    // A symbol seen for the first time gets a new depth
                                                    // object. It is added to dicMarketDepth only after
                                                    // it passes validation, so a rejected first message
                                                    // leaves no entry behind.
                                                    Depth depth = m_getDepthFromExCode(ExCodeValue);
                                                    TickerPriceFactory.CopyBuyAndSell(depth, arrValues);
                                                    if (!TickerPriceFactory.ValidateDepth(depth))
                                                    {
                                                        OnMessage(FeedName + Resources.Instance["{ttMarketWatchMessages.DepthMessageCorrection}"] + String.Join(Constants.StringLogSeparator, arrValues));
                                                        // This continue leaves the switch, both locks and
                                                        // the try blocks, then jumps to the next message. No
                                                        // market-watch or depth event is fired for a
                                                        // rejected message.
                                                        continue;
                                                    }
                                                    mdManager = TickerPriceFactory.getMarketDepthInstance();
                                                    mdManager.depth = depth;
                                                    dicMarketDepth.Add(symbol, mdManager);
                                                }
                                                else
                                                {
                                                    mdManager = dicMarketDepth[symbol];
                                                    // For a known symbol, validation runs on the stored
                                                    // depth object after CopyBuyAndSell has been applied
                                                    // to it. A rejected message skips the events, but it
                                                    // does not restore the stored object.
                                                    TickerPriceFactory.CopyBuyAndSell(mdManager.depth, arrValues);
                                                    if (!TickerPriceFactory.ValidateDepth(mdManager.depth))
                                                    {
                                                        OnMessage(FeedName + Resources.Instance["{ttMarketWatchMessages.DepthMessageCorrection}"] + String.Join(Constants.StringLogSeparator, arrValues));
                                                        continue;
                                                    }
                                                }
                                            }

                                            // Only symbols that already have a market-watch entry
                                            // get their tick updated from the depth. Depth for
                                            // other symbols is published without touching
                                            // dicMarketWatch.
                                            if (dicMarketWatch.ContainsKey(symbol))
                                            {
                                                MarketWatchVO mvDepth = dicMarketWatch[symbol];
                                                // IsFeed is set to false for depth-driven updates.
                                                // The alert handler below sets it to true.
                                                mvDepth.tick.IsFeed = false;
                                                mvDepth.tick.Symbol = mdManager.depth.Symbol;
                                                // The totals are recomputed from the whole stored
                                                // depth on every depth message, not accumulated from
                                                // earlier ones.
                                                mvDepth.tick.ISFBuyQty = TickerPriceFactory.BuyTotalQty(mdManager.depth);
                                                mvDepth.tick.ISFBuyValue = TickerPriceFactory.BuyTotalValue(mdManager.depth);
                                                mvDepth.tick.ISFBuyOrders = TickerPriceFactory.BuyOrders(mdManager.depth);
                                                mvDepth.tick.ISFSellQty = TickerPriceFactory.SellTotalQty(mdManager.depth);
                                                mvDepth.tick.ISFSellValue = TickerPriceFactory.SellTotalValue(mdManager.depth);
                                                mvDepth.tick.ISFSellOrders = TickerPriceFactory.SellOrders(mdManager.depth);
                                                DateTime dtTimeStamp = mvDepth.tick.ISFLTT;

                                                // Builds a full date-time from the date part of
                                                // ISFLTT and the LastTradedTime string, then
                                                // compares it with the depth timestamp. When they
                                                // differ, LastTradedTime takes the depth's time. For
                                                // example, LTT time 10:15:00 against a depth
                                                // timestamp of 10:15:03 on the same day changes it
                                                // to the depth time.
                                                if (Convert.ToDateTime(dtTimeStamp.ToString(GlobalResources.DATE_FORMAT) + GlobalResources.DATE_TIME_SEPARATOR + mvDepth.tick.LastTradedTime) != Convert.ToDateTime(mdManager.depth.TimeStamp))
                                                {
                                                    mvDepth.tick.LastTradedTime = Convert.ToDateTime(mdManager.depth.TimeStamp).ToString(GlobalResources.TIME_SERIES_KEY);
                                                }
                                                // Unlike the ticker case, this event is fired while
                                                // both locks are still held.
                                                PluggableFeedAdapter.FireMarketWatchEvent(this, mvDepth);
                                                // Linking the market-watch tick lets the depth event
                                                // carry the same tick object that the market-watch
                                                // event carried.
                                                mdManager.tick = mvDepth.tick;
                                            }
                                            else
                                            {
                                                // Without a market-watch entry, the depth gets a
                                                // fresh exchange tick that is not stored in any
                                                // dictionary. Its symbol is taken from the parsed
                                                // depth.
                                                mdManager.tick = m_getTickFromExCode(ExCodeValue);
                                                mdManager.Symbol = mdManager.depth.Symbol;
                                            }
                                        }

                                        // Fired after both locks are released, for both the
                                        // linked-tick path and the standalone-tick path.
                                        PluggableFeedAdapter.FireMarketDepthEvent(this, mdManager);
                                    }
                                    break;
                                #endregion FeedDepthData
                                #region ResponseForTickerSubscriptionRequest
                                // Both subscription-response codes update the symbol's tick from
                                // the full message. Valid ticks are recorded in the tick history
                                // and, for charted symbols, in the graph data.
                                case Constants.RequestTranCode.ResponseForTickerSubscriptionRequest:
                                case Constants.RequestTranCode.ResponseToTickerSubscriptionRequestWithoutUserID:
                                    try
                                    {
                                        String symbol;
                                        // For BSE, BSE_F_O and NCOPR feeds the symbol is in field
                                        // 9. For every other exchange it is in field 8.
                                        if (ExCodeValue == Constants.ExCode.BSE || ExCodeValue == Constants.ExCode.BSE_F_O || ExCodeValue == Constants.ExCode.NCOPR)
                                        {
                                            symbol = arrValues[9];
                                        }
                                        else
                                        {
                                            symbol = arrValues[8];
                                        }

                                        MarketWatchVO objMW = null;
                                        lock (dicMarketWatch)
                                        {
                                            if (dicMarketWatch.ContainsKey(symbol))
                                            {
                                                objMW = dicMarketWatch[symbol];
                                                // tickFundamentalManager is set from the existing or
                                                // new entry, and is read after the lock is released.
                                                tickFundamentalManager = objMW.tick;
                                            }
                                            else
                                            {
                                                // A new entry takes its token and ScripCode from
                                                // field 5. The tick is added to the dictionary
                                                // before UpdateTickerFeed runs, so other readers can
                                                // briefly see it without this message's values.
                                                tickFundamentalManager = m_getTickFromExCode(ExCodeValue);
                                                objMW = new MarketWatchVO();
                                                objMW.tick = tickFundamentalManager;
                                                objMW.tick.Token = arrValues[5];
                                                objMW.tick.ScripCode = Converter.ConvertLongObjtoInt64(arrValues[5]);
                                                objMW.tick.Symbol = symbol;
                                                dicMarketWatch.Add(symbol, objMW);
                                            }
                                        }

                                        if (tickFundamentalManager != null)
                                        {
                                            // The ticker update runs outside the dicMarketWatch
                                            // lock, unlike the real-trade update above.
                                            tickFundamentalManager.UpdateTickerFeed(arrValues);
                                            if (tickFundamentalManager.IsValidTick)
                                            {
                                                // History and chart data are recorded only for ticks
                                                // that report themselves valid after the update.
                                                UpdateTickHistory(tickFundamentalManager);
                                                if (IsChartSubscribed(tickFundamentalManager.Symbol) || IsIntradayChartSubscribed(tickFundamentalManager.Symbol))
                                                {
                                                    // A graph point is added only when last, close and
                                                    // high prices are all above zero. For example, a
                                                    // tick with a close price of 0 after a holiday is
                                                    // skipped.
                                                    if (tickFundamentalManager.IsValidTick && tickFundamentalManager.LastPrice > 0f && tickFundamentalManager.ClosePrice > 0f && tickFundamentalManager.HighPrice > 0f)
                                                    {
                                                        GraphDataManager.GetInstance().AddGraphData(Constants.GraphDataType.Tick, FeedName, tickFundamentalManager.Symbol, tickFundamentalManager.TickTime, tickFundamentalManager.TickPrice);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The log text names the transaction code and the
                                        // exchange, so errors from the two shared codes can be
                                        // told apart.
                                        GeneralEvents.Reference.FireMessageEvent(this, String.Concat(new string[] { "Ticker feed error, code: ", tranCode.ToString(), ", exchange: ", ExCodeValue.ToString(), ", ", ex.Message }));
                                    }
                                    break;
                                #endregion ResponseForTickerSubscriptionRequest
                                #region Fundamental
                                // Builds a new Fundamental from the message. Valid ones replace
                                // the entry for their symbol and raise a fundamental event.
                                // Invalid ones are logged with the whole message.
                                case Constants.RequestTranCode.FeedInformationFunda:
                                    f = ReferenceFactory.getFundamentalReference();
                                    f.Update(arrValues);
                                    if (f.ValidateFundamental())
                                    {
                                        // The event is fired while F_Dictionary is locked. The
                                        // break inside the lock leaves the switch, which releases
                                        // the lock and skips the invalid-message log below.
                                        lock (F_Dictionary)
                                        {
                                            F_Dictionary[f.Symbol] = f;
                                            PluggableFeedAdapter.FireFundamentalEvent(this, f);
                                            break;
                                        }
                                    }
                                    // Only reached when validation fails. The logged message joins
                                    // every field with Constants.StringLogSeparator.
                                    OnMessage(FeedName + Resources.Instance["{ttMarketWatchMessages.PluggableInvalidFundamentalInformation}"] + String.Join(Constants.StringLogSeparator, arrValues));
                                    break;
                                #endregion Fundamental
                                #region MarketTrend
                                // Turns a volatility message into an IVTickData record and passes
                                // it to IVInformation subscribers. Nothing is stored.
                                case Constants.RequestTranCode.FeedMarketVolatility:
                                    {
                                        IVTickData ivUpdateDataManager = ReferenceFactory.getIVTickData();
                                        ivUpdateDataManager.UnderlyingToken = arrValues[5];
                                        // Fields 5, 8 and 10 give the underlying token, token and
                                        // scrip code. Field 6 is parsed as a date-time twice, for
                                        // the date key and the time key. If it does not parse, the
                                        // shared catch above logs the error and no event is
                                        // raised.
                                        ivUpdateDataManager.LocalTimeStamp = Convert.ToDateTime(arrValues[6]).ToString(GlobalResources.DATE_SERIES_KEY);
                                        ivUpdateDataManager.Token = arrValues[8];
                                        ivUpdateDataManager.LocalTime = Convert.ToDateTime(arrValues[6]).ToString(GlobalResources.TIME_SERIES_KEY);
                                        ivUpdateDataManager.ScripCode = arrValues[10];

                                        // Checks for subscribers first, because raising an event
                                        // with none attached would throw.
                                        if (IVInformation != null)
                                        {
                                            IVInformation(this, ivUpdateDataManager);
                                        }
                                    }
                                    break;
                                #endregion MarketTrend
                                #region Add Remove Alert
                                // Applies an alert update to an existing market-watch tick.
                                // Symbols not already in dicMarketWatch are ignored, and no entry
                                // is created for them.
                                case Constants.RequestTranCode.AddRemoveAlert:
                                    {
                                        MarketWatchVO mvRemove = null;
                                        String symbolremove = arrValues[8];
                                        // This lookup is the only dicMarketWatch access in this
                                        // method that runs without taking its lock.
                                        dicMarketWatch.TryGetValue(symbolremove, out mvRemove);

                                        if (mvRemove != null)
                                        {
                                            mvRemove.tick.UpdateAlertFeed(arrValues);
                                            // Sets IsFeed to true, in contrast to the depth
                                            // handler, which sets it to false on the same kind of
                                            // tick.
                                            mvRemove.tick.IsFeed = true;
                                            PluggableFeedAdapter.FireMarketWatchEvent(this, mvRemove);

                                            //raising an event for ignite scanner
                                            if (IsFeedChanged != null)
                                            {
                                                // Receives the tick object itself, so subscribers
                                                // see the values just written by UpdateAlertFeed.
                                                IsFeedChanged(mvRemove.tick);
                                            }
                                        }
                                    }
                                    break;
                                #endregion Add Remove Alert
                                #region FeedMarketDataWatch
                                // The message has a count in field 8, then that many 14-field
                                // index blocks from field 9, then 5-field MarketADS blocks, and
                                // optionally two trailing fields. The trailing fields give a
                                // product index and an exchange index that are attached to every
                                // parsed index.
                                case Constants.RequestTranCode.FeedMarketSummaryIndex:
                                    {
                                        int nIndexCount = Converter.ConvertStringtoInt(arrValues[8]);
                                        int StartIndex = 9;
                                        // For example, a count of 2 puts the index blocks at
                                        // fields 9–22 and 23–36, and the MarketADS data starts at
                                        // field 37.
                                        int nIndex = StartIndex + nIndexCount * 14; // fourteen fields for every index

                                        string strProdIndex = string.Empty;
                                        string ExIndex = string.Empty;

                                        // Steps in 5-field strides from the first MarketADS field
                                        // while more than five fields remain. For example, with
                                        // nIndex 37 and 49 fields it stops at 47, the two fields
                                        // left after the MarketADS blocks at 37 and 42.
                                        int nAdsIndex = nIndex;
                                        while (nAdsIndex < arrValues.Length && arrValues.Length > nAdsIndex + 5)
                                        {
                                            nAdsIndex += 5;
                                        }

                                        #region Parsing MarketIndex
                                        // Each 14-field block is parsed in its own try. A bad
                                        // block is logged, and the loop moves on to the next one.
                                        for (int index = StartIndex; index < nIndex; index += 14)
                                        {
                                            try
                                            {
                                                // The trailing fields are only read when at least
                                                // two fields exist at nAdsIndex. Otherwise both
                                                // values stay empty for every block.
                                                if (arrValues.Length > nAdsIndex + 1)
                                                {
                                                    strProdIndex = arrValues[nAdsIndex];
                                                    ExIndex = arrValues[nAdsIndex + 1];
                                                }

                                                string symbol1 = arrValues[index + 0];
                                                string description = arrValues[index + 1];
                                                string ltp = arrValues[index + 2];
                                                string ltq = arrValues[index + 3];
                                                string value = arrValues[index + 4];
                                                string open = arrValues[index + 5];
                                                string high = arrValues[index + 6];
                                                string low = arrValues[index + 7];
                                                string close = arrValues[index + 8];
                                                string high52 = arrValues[index + 9];
                                                string low52 = arrValues[index + 10];
                                                string pClose = arrValues[index + 11];
                                                string change = arrValues[index + 12];
                                                string percentage = arrValues[index + 13];
                                                string ex = m_gettExchange();
                                                // Every index in the message shares the time from
                                                // field 6, formatted with the time-series key
                                                // format.
                                                string srno = Convert.ToDateTime(arrValues[6]).ToString(GlobalResources.TIME_SERIES_KEY);

                                                //parsing IndexData
                                                MarketIndex m = Converter.ParseMarketIndex(symbol1, description, ltp, ltq, value, open, high, low, close, high52, low52, pClose, change, percentage, ex, srno, ExIndex, strProdIndex);

                                                bool indexcheck = false;

                                                if (m.IsParsed)
                                                {
                                                    lock (MarketData.IndexValues)
                                                    {
                                                        // When FobPresence reports the ISF description, the
                                                        // exchange from ExchangeList's scrip table replaces
                                                        // the exchange that ParseMarketIndex set.
                                                        if (MarketData.FobPresence(m.ISFDescription))
                                                        {
                                                            ScripMaster indexScrip = (ScripMaster)ExchangeList.GetScripTable(m.ScripCode)[m.Description];
                                                            if (indexScrip != null)
                                                            {
                                                                m.Exchange = indexScrip.Exchange;
                                                            }
                                                        }

                                                        // indexcheck decides whether the index is stored and
                                                        // broadcast. While this feed's exchange is open,
                                                        // only its headline indices pass: Nifty for NSE, the
                                                        // NSE index for NSE_F_O_CURRENCY, BSX for BSE_F_O,
                                                        // Sensex for BSE, and four named indices for MCX.
                                                        // NCOPR, NCDEX and NSE_CURRENCY feeds pass nothing
                                                        // while open. When the exchange is closed, every
                                                        // index passes.
                                                        if (MarketData.GetMarketStatusNSE() == Constants.TradeStatus.Open
                                                            && m.Description != Resources.Instance["{ttMarket.NiftyIndex}"]
                                                            && ExCodeValue == Constants.ExCode.NSE)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusINF() == Constants.TradeStatus.Open
                                                            && m.Description != Resources.Instance["{ttMarket.NSEIndex}"]
                                                            && ExCodeValue == Constants.ExCode.NSE_F_O_CURRENCY)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusBSEFO() == Constants.TradeStatus.Open
                                                            && m.Description != Resources.Instance["{ttMarket.BSXindex}"]
                                                            && ExCodeValue == Constants.ExCode.BSE_F_O)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusBSE() == Constants.TradeStatus.Open
                                                            && m.Description != Resources.Instance["{ttMarket.SensexIndex}"]
                                                            && ExCodeValue == Constants.ExCode.BSE)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusMCX() == Constants.TradeStatus.Open
                                                            && m.Description != Resources.Instance["{ttMarket.MCXindex}"]
                                                            && m.Description != Resources.Instance["{ttMarket.MCXSX40index}"]
                                                            && m.Description != Resources.Instance["{ttMarket.ABOVEindex}"]
                                                            && m.Description != Resources.Instance["{ttMarket.BELOWindex}"]
                                                            && ExCodeValue == Constants.ExCode.MCX)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusUPSX() == Constants.TradeStatus.Open && ExCodeValue == Constants.ExCode.NCOPR)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusNCDEX() == Constants.TradeStatus.Open && ExCodeValue == Constants.ExCode.NCDEX)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else if (MarketData.GetMarketStatusCUR() == Constants.TradeStatus.Open && ExCodeValue == Constants.ExCode.NSE_CURRENCY)
                                                        {
                                                            indexcheck = false;
                                                        }
                                                        else
                                                        {
                                                            indexcheck = true;
                                                        }

                                                        // Stored under the description key inside the same
                                                        // lock that guarded the decision.
                                                        if (indexcheck)
                                                        {
                                                            MarketData.IndexValues[m.Description] = m;
                                                        }
                                                    }

                                                    if (indexcheck)
                                                    {
                                                        // Fired after the IndexValues lock is released, and
                                                        // only for indices that passed the check.
                                                        PluggableFeedAdapter.FireMarketSummaryIndexChanged(this, m);
                                                    }
                                                    // Fires for every parsed index whether or not it
                                                    // passed the check. Listeners to this event
                                                    // therefore see all indices during open hours.
                                                    PluggableFeedAdapter.FireCurrentMarketSummaryIndexChanged(this, m);

                                                    // The Heckyl index event goes out only when the
                                                    // exchange string equals lang.APP_ID_STRAIGHT, and
                                                    // only for the four MCX-related index descriptions.
                                                    if (m_gettExchange().Equals(lang.APP_ID_STRAIGHT))
                                                    {
                                                        if (m.Description.Equals(Resources.Instance["{ttMarket.MCXindex}"]) || m.Description.Equals(Resources.Instance["{ttMarket.ABOVEindex}"]) || m.Description.Equals(Resources.Instance["{ttMarket.BELOWindex}"]) || m.Description.Equals(Resources.Instance["{ttMarket.MCXSX40index}"]))
                                                        {
                                                            PluggableFeedAdapter.FireMarketSummaryIndexChangedHeckyl(this, m);
                                                        }
                                                    }

                                                    // Every parsed index also gets a market-watch tick
                                                    // keyed by its description, whether or not it passed
                                                    // indexcheck.
                                                    MarketWatchVO mvIndex = null;
                                                    lock (dicMarketWatch)
                                                    {
                                                        if (dicMarketWatch.ContainsKey(m.Description))
                                                        {
                                                            mvIndex = dicMarketWatch[m.Description];
                                                            // The previous last, low and high prices are saved
                                                            // before UpdateIndexTick runs, so they keep the
                                                            // values from before this message.
                                                            mvIndex.tick.PrevLastPrice = mvIndex.tick.LastPrice;
                                                            mvIndex.tick.PrevLowPrice = mvIndex.tick.LowPrice;
                                                            mvIndex.tick.PrevHighPrice = mvIndex.tick.HighPrice;
                                                            UpdateIndexTick(arrValues, mvIndex.tick, m);
                                                            CalculateIndexChange(mvIndex.tick);
                                                        }
                                                        else
                                                        {
                                                            // A new index tick uses the description as its
                                                            // symbol and the parsed scrip code as its token. It
                                                            // is added to the dictionary only after
                                                            // UpdateIndexTick and CalculateIndexChange have run
                                                            // on it.
                                                            Tick tickIndex = m_getTickFromExCode(ExCodeValue);
                                                            tickIndex.Symbol = m.Description;
                                                            tickIndex.Token = Convert.ToString(m.ScripCode);
                                                            tickIndex.ScripCode = Converter.ConvertLongObjtoInt64(tickIndex.Token);
                                                            UpdateIndexTick(arrValues, tickIndex, m);
                                                            CalculateIndexChange(tickIndex);
                                                            mvIndex = new MarketWatchVO();
                                                            mvIndex.tick = tickIndex;
                                                            dicMarketWatch.Add(mvIndex.tick.Symbol, mvIndex);

                                                            if (ExCodeValue == Constants.ExCode.NSE || ExCodeValue == Constants.ExCode.NSE_F_O_CURRENCY)
                                                            {
                                                                // Uses the same news and earnings mapping as the
                                                                // real-trade case, but only for NSE and
                                                                // NSE_F_O_CURRENCY feeds, and only when the index
                                                                // tick is first created.
                                                                if (m_ListNewsDS.Count > 0 && m_ListNewsDS.ContainsKey(tickIndex.Symbol) || m_listEarning.ContainsKey(tickIndex.Symbol))
                                                                {
                                                                    try
                                                                    {
                                                                        Constants.HeckylInMW heckyl = Constants.HeckylInMW.None;
                                                                        if (m_ListNewsDS.ContainsKey(tickIndex.Symbol))
                                                                        {
                                                                            if (m_ListNewsDS[tickIndex.Symbol].Where(objNews => objNews.ISFAlert == "4").Count() > 0)
                                                                            {
                                                                                heckyl = Constants.HeckylInMW.News;
                                                                            }
                                                                            if (m_ListNewsDS[tickIndex.Symbol].Where(objNews => objNews.ISFAlert == "16").Count() > 0)
                                                                            {
                                                                                heckyl = (heckyl == Constants.HeckylInMW.None ? Constants.HeckylInMW.GreenNews : Constants.HeckylInMW.RednGreenNews);
                                                                            }
                                                                        }
                                                                        if (m_listEarning.ContainsKey(tickIndex.Symbol))
                                                                        {
                                                                            if (m_listEarning[tickIndex.Symbol].Where(objEarning => objEarning.ISFTargetAchieved == "1").Count() > 0)
                                                                            {
                                                                                if (heckyl == Constants.HeckylInMW.None)
                                                                                {
                                                                                    heckyl = Constants.HeckylInMW.Earning;
                                                                                }
                                                                                else if (heckyl == Constants.HeckylInMW.RednGreenNews)
                                                                                {
                                                                                    heckyl = Constants.HeckylInMW.EarningnGreenNews;
                                                                                }
                                                                                else if (heckyl == Constants.HeckylInMW.News)
                                                                                {
                                                                                    heckyl = Constants.HeckylInMW.EarningnRedNews;
                                                                                }
                                                                                else if (heckyl == Constants.HeckylInMW.GreenNews)
                                                                                {
                                                                                    heckyl = Constants.HeckylInMW.EarningnRednnGreenNews;
                                                                                }
                                                                            }
                                                                        }
                                                                        mvIndex.tick.ISFIsFeed = heckyl;
                                                                    }
                                                                    catch (Exception exception)
                                                                    {
                                                                        GeneralEvents.Reference.FireMessageEvent(this, exception.Message);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Fired after the dicMarketWatch lock is released.
                                                    // UpdateIndexMarketWatch runs afterwards with the
                                                    // same entry.
                                                    PluggableFeedAdapter.FireMarketWatchEvent(this, mvIndex);
                                                    UpdateIndexMarketWatch(mvIndex);

                                                    if (Constants.IsDataLogEnabled)
                                                    {
                                                        // A log line is written only when data logging is on
                                                        // and Constants.DataLog contains the feed name
                                                        // followed directly by the index symbol.
                                                        if (Constants.DataLog.Contains(FeedName + mvIndex.tick.Symbol))
                                                        {
                                                            GeneralEvents.Reference.FireDataLogEvent(this, String.Concat(new string[] {
                                                                "Index: ", mvIndex.tick.Symbol,
                                                                " Feed: ", FeedName,
                                                                " Open: ", mvIndex.tick.OpenPrice.ToString(),
                                                                " High: ", mvIndex.tick.HighPrice.ToString(),
                                                                " Low: ", mvIndex.tick.LowPrice.ToString(),
                                                                " Close: ", mvIndex.tick.ClosePrice.ToString(),
                                                                " Traded Qty: ", mvIndex.tick.TotalTradedQty.ToString(),
                                                                " Buy Qty: ", mvIndex.tick.TotalBuyQty.ToString(),
                                                                " Sell Qty: ", mvIndex.tick.TotalSellQty.ToString(),
                                                                " Updated: ", mvIndex.tick.LastUpdatedTime,
                                                                " Exchange Time: ", mvIndex.tick.ExchangeTimeStamp }));
                                                        }
                                                    }

                                                    // ISFDescription can be null, so the
                                                    // headline-description checks below are skipped in
                                                    // that case.
                                                    string isfDescription = m.ISFDescription;
                                                    if (isfDescription != null)
                                                    {
                                                        if (isfDescription.Equals(Resources.Instance["{ttMarket.NSEIndexDescription}"]) || isfDescription.Equals(Resources.Instance["{ttMarket.NiftyIndexDescription}"]) || isfDescription.Equals(Resources.Instance["{ttMarket.BSXIndexDescription}"]) || isfDescription.Equals(Resources.Instance["{ttMarket.SensexIndexDescription}"]))
                                                        {
                                                            // Field 6 of a headline-index message becomes
                                                            // CurrentExchangeTime. UpdateExchangeTime runs when
                                                            // that differs from Constants.ExchangeTime, or on
                                                            // the first such message, which clears
                                                            // m_IsFirstIndexFeed.
                                                            CurrentExchangeTime = Convert.ToDateTime(arrValues[6]);
                                                            if (Constants.ExchangeTime != CurrentExchangeTime || m_IsFirstIndexFeed)
                                                            {
                                                                UpdateExchangeTime(ExCodeValue);
                                                                m_IsFirstIndexFeed = false;
                                                            }
                                                        }
                                                    }
                                                    // The four MCX-related indices update the exchange
                                                    // time by the same rule, using their Description
                                                    // rather than ISFDescription.
                                                    if (m.Description.Equals(Resources.Instance["{ttMarket.MCXindex}"]) || m.Description.Equals(Resources.Instance["{ttMarket.ABOVEindex}"]) || m.Description.Equals(Resources.Instance["{ttMarket.BELOWindex}"]) || m.Description.Equals(Resources.Instance["{ttMarket.MCXSX40index}"]))
                                                    {
                                                        CurrentExchangeTime = Convert.ToDateTime(arrValues[6]);
                                                        if (Constants.ExchangeTime != CurrentExchangeTime || m_IsFirstIndexFeed)
                                                        {
                                                            UpdateExchangeTime(ExCodeValue);
                                                            m_IsFirstIndexFeed = false;
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Logs the exception source and stack trace rather
                                                // than its message, then continues with the next
                                                // block.
                                                OnMessage(ex.Source + " : " + ex.StackTrace + (tickFundamentalManager == null ? String.Empty : tickFundamentalManager.Symbol));
                                            }
                                        }
                                        #endregion Parsing MarketIndex
                                        #region Parsing MarketADS
                                        // MarketADS blocks start right after the last index block.
                                        // If the count is 0, they start at field 9.
                                        StartIndex = nIndex;
                                        // Reads 5-field blocks while more than five fields remain
                                        // after the block start. The two trailing fields therefore
                                        // never count as a block. For example, 49 fields starting
                                        // at 37 give blocks at 37 and 42.
                                        for (int index = StartIndex; index < arrValues.Length && arrValues.Length > index + 5; index += 5)
                                        {
                                            try
                                            {
                                                // Every MarketADS block is also given field 9, the
                                                // first field of the whole index section.
                                                MarketADS ADS = Converter.ConvertStringtoMarketADS(arrValues[index], arrValues[index + 1], arrValues[index + 2], arrValues[index + 3], arrValues[index + 4], arrValues[9]);
                                                if (ADS.IsParsed)
                                                {
                                                    // A record reporting zero total transactions takes
                                                    // its total turnover from the stored headline index
                                                    // for its exchange, when that index is present in
                                                    // IndexValues.
                                                    if (ADS.ISFTotalTrasactions.Equals(0f))
                                                    {
                                                        switch (ADS.ExCodeValue)
                                                        {
                                                            case Constants.ExCode.NSE_F_O_CURRENCY:
                                                                if (MarketData.IndexValues.ContainsKey(Resources.Instance["{ttMarket.NSEIndex}"]))
                                                                {
                                                                    MarketIndex NewObject = MarketData.GetMarketIndexObj();
                                                                    NewObject = MarketData.IndexValues[Resources.Instance["{ttMarket.NSEIndex}"]];
                                                                    ADS.ISFTotalTurnover = NewObject.ISFTurnOver;
                                                                }
                                                                break;
                                                            case Constants.ExCode.BSE:
                                                                if (MarketData.IndexValues.ContainsKey(Resources.Instance["{ttMarket.SensexIndex}"]))
                                                                {
                                                                    MarketIndex NewObject = MarketData.GetMarketIndexObj();
                                                                    NewObject = MarketData.IndexValues[Resources.Instance["{ttMarket.SensexIndex}"]];
                                                                    ADS.ISFTotalTurnover = NewObject.ISFTurnOver;
                                                                }
                                                                break;
                                                            case Constants.ExCode.BSE_F_O:
                                                                if (MarketData.IndexValues.ContainsKey(Resources.Instance["{ttMarket.BSXindex}"]))
                                                                {
                                                                    MarketIndex NewObject = MarketData.GetMarketIndexObj();
                                                                    NewObject = MarketData.IndexValues[Resources.Instance["{ttMarket.BSXindex}"]];
                                                                    ADS.ISFTotalTurnover = NewObject.ISFTurnOver;
                                                                }
                                                                break;
                                                            case Constants.ExCode.NSE:
                                                                if (MarketData.IndexValues.ContainsKey(Resources.Instance["{ttMarket.NiftyIndex}"]))
                                                                {
                                                                    MarketIndex NewObject = MarketData.GetMarketIndexObj();
                                                                    NewObject = MarketData.IndexValues[Resources.Instance["{ttMarket.NiftyIndex}"]];
                                                                    ADS.ISFTotalTurnover = NewObject.ISFTurnOver;
                                                                }
                                                                break;
                                                            case Constants.ExCode.MCXSX:
                                                            // MCXSX and MCX both take their turnover from the
                                                            // MCX index.
                                                            case Constants.ExCode.MCX:
                                                                if (MarketData.IndexValues.ContainsKey(Resources.Instance["{ttMarket.MCXindex}"]))
                                                                {
                                                                    MarketIndex NewObject = MarketData.GetMarketIndexObj();
                                                                    NewObject = MarketData.IndexValues[Resources.Instance["{ttMarket.MCXindex}"]];
                                                                    ADS.ISFTotalTurnover = NewObject.ISFTurnOver;
                                                                }
                                                                break;
                                                            default:
                                                                break;
                                                        }
                                                    }
                                                    // One record is kept per exchange code, so a later
                                                    // block or message for the same exchange replaces
                                                    // the earlier one.
                                                    lock (MarketData.ADS)
                                                    {
                                                        MarketData.ADS[ADS.ExCodeValue] = ADS;
                                                    }
                                                    // Both MarketADS events fire for every parsed
                                                    // record, after the lock is released.
                                                    PluggableFeedAdapter.FireCurrentMarketADSChanged(this, ADS);
                                                    PluggableFeedAdapter.FireMarketADSChanged(this, ADS);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                OnMessage(ex.Source + " : " + ex.StackTrace);
                                            }
                                        }
                                        #endregion Parsing MarketADS
                                    }
                                    break;
                                #endregion FeedMarketDataWatch
                                #region PCR Data
                                case Constants.RequestTranCode.FeedPCRMarketWatch:
                                    // Only messages whose field 5 equals lang.NSE are used. Others
                                    // fall through to the break with no effect.
                                    if (arrValues[5].Equals(lang.NSE))
                                    {
                                        PCRUpdateData pcrUpdateManager = ReferenceFactory.getPCRUpdateData();
                                        pcrUpdateManager.Exchange = arrValues[5];
                                        pcrUpdateManager.LocalTimeStamp = Convert.ToDateTime(arrValues[6]).ToString(GlobalResources.DATE_SERIES_KEY);
                                        pcrUpdateManager.Symbol = arrValues[8];
                                        pcrUpdateManager.LocalTime = Convert.ToDateTime(arrValues[6]).ToString(GlobalResources.TIME_SERIES_KEY);
                                        pcrUpdateManager.PCRValue = arrValues[9];

                                        // Keyed by exchange plus symbol with no separator, so the
                                        // latest PCR value for a symbol replaces the previous one.
                                        Constants.dicPcrUpdateData[pcrUpdateManager.Exchange + pcrUpdateManager.Symbol] = pcrUpdateManager;

                                        if (PCRInformation != null)
                                        {
                                            PCRInformation(this, pcrUpdateManager);
                                        }
                                    }
                                    break;
                                #endregion PCR Data
                                #region PnF Data
                                // PnF parameter messages are accepted and dropped without any
                                // processing.
                                case Constants.RequestTranCode.FeedPnFParameter:
                                    break;
                                #endregion PnF Data
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.FireMessageEvent(this, "Feed processing error, code: " + tranCode.ToString() + ", " + ex.Message);
                        }
                    }
                    else
                    {
                        // A negative transaction code ends the loop and returns from the method.
                        // Any messages still queued are left unprocessed.
                        break;
                    }
                }
                catch (ThreadAbortException)
                {
                    // The runtime raises a ThreadAbortException again at the end of this catch
                    // unless the abort is reset. The message is logged, and the loop still ends.
                    GeneralEvents.Reference.FireMessageEvent(null, lang.LOG_THREAD_ABORT_EXCEPT);
                }
                catch (Exception ex)
                {
                    // Catches failures outside the per-code handlers, such as a message too short
                    // to have field 7. The message is logged, and the loop continues with the next
                    // item.
                    GeneralEvents.Reference.FireMessageEvent(this, Resources.Instance["TTException_"] + ex.Message);
                }
            }
        }
    }
}
