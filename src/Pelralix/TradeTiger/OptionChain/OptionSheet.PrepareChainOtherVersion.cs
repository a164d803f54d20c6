/*
 * Keeps an option chain grid in step with a scrip selection and with live ticks. The two
 * _PrepareOptionChain overloads, one for currency scrips and one for commodity scrips, drop rows
 * in es whose call or put codes fall outside the new selection and unsubscribe those codes. They
 * then repopulate the tokens and subscribe the new scrips plus a spot or future underlying. A
 * background thread started by _SetupOptionChainTickQUpdates drains the tick queue ga and hands
 * each tick to _ProcessOptionChainTick on the dispatcher thread. Each accepted tick updates the
 * underlying, the future or one option leg, and then recomputes the put-call ratios over all rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.MarketWatch;
using System.Threading;
using DevExpress.Data;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Rebuilds the currency option chain for a new scrip selection. Without ClearAll it
        /// removes only the rows whose codes fall outside the selection and unsubscribes them. It
        /// then subscribes every selected scrip plus, when an expiry is set, a spot instrument
        /// named after that expiry.
        /// </summary>
        private void _PrepareOptionChain(List<CurrencyScripMaster> derivativeScrips, OptionChainFilterCriteria optionChainFilterCriteria)
        {
            try
            {

                // Either missing input makes the whole rebuild a no-op. Each missing input is
                // logged separately, so both show up when both are null.
                if (null == derivativeScrips || null == optionChainFilterCriteria)
                {
                    if (null == derivativeScrips)
                    {
                        GeneralEvents.Reference.LogMessage("No derivative scrip supplied", this);
                    }

                    if (null == optionChainFilterCriteria)
                    {
                        GeneralEvents.Reference.LogMessage("No option chain filter criteria supplied", this);
                    }

                    return;
                }

                // Starts empty so the later Count checks are safe on the ClearAll path, where
                // nothing is collected for unsubscribing.
                var repoList = new List<MarketWatchItem>();
                // If ClearAll is supplied, existing option chain tokens should be removed.
                if (optionChainFilterCriteria.ClearAll)
                {
                    // On ClearAll there is no per-row removal or unsubscribe here; the tokens are
                    // repopulated straight from the selection.
                    PopulateByAnyMonthExpiries();
                    _PopulateCurrencyTokens(derivativeScrips);
                }
                else
                {
                    // Codes currently held by the chain, call before put for each row. Null means
                    // _GetTokens failed, and the diff is skipped.
                    var newTokens = _GetTokens();
                    if (newTokens != null)
                    {
                        if (newTokens.Count > 0)
                        {
                            // Distinct scrip codes of the new selection; any held code not in this
                            // set is left out by the filter.
                            var filteredScrips = derivativeScrips.Select(c => c.ScripCode).Distinct().ToList();
                            var leftOutTokensToRemove = new List<DerivativeOptionChain>();
                            foreach (var tokenNo in newTokens)
	                        {
                                 var index = derivativeScrips.FindIndex(c => c.ScripCode == tokenNo);
                            }
                            // Example: held codes {101, 102, 201, 202} with selection {101, 102}
                            // leaves 201 and 202. If both sit in one row, that row is removed for
                            // 201, the lookup for 202 then finds nothing, and the row is not
                            // queued twice.
                            foreach (var tokenNo in newTokens.Where(t => !filteredScrips.Contains(t)))
                            {
                                // First row whose call or put carries the left-out code; removing
                                // it takes both legs out of es.
                                var optionToRemove = es.Where(c => (c.Calls != null && c.Calls.ScripCode == tokenNo) ||
                                    (c.Puts != null && c.Puts.ScripCode == tokenNo)).FirstOrDefault();
                                // Remove from subscription. (Only remove those which are being left out after the filter criteria,
                                // otherwise they would be resubscribed below.
                                if (optionToRemove != null)
                                {
                                    es.Remove(optionToRemove);
                                    leftOutTokensToRemove.Add(optionToRemove); 
                                }
                            }
                            if (leftOutTokensToRemove.Count > 0)
                            {
                                // Both legs of every removed row are queued for unsubscribing,
                                // calls first and then puts, skipping whichever leg is null.
                                repoList = leftOutTokensToRemove.Where(c => c.Calls != null).
                                    Select(c => new MarketWatchItem { ScripCode = c.Calls.ScripCode }).ToList();
                                repoList.AddRange(leftOutTokensToRemove.Where(c => c.Puts != null).
                                    Select(c => new MarketWatchItem { ScripCode = c.Puts.ScripCode }));
                            }
                        }
                    }
                    if (repoList.Count > 0)
                    {
                        // The unsubscribe runs before the tokens are repopulated and before the
                        // subscribe call below.
                        _SubscribeTokens(false, repoList);
                    }
                    _PopulateCurrencyTokens(derivativeScrips);
                }

                // Clears the unsubscribe list; the list is then replaced by the full selection for
                // subscribing.
                if (repoList.Count > 0)
                {
                    repoList.Clear();
                }

                // Every selected scrip is subscribed, including ones kept from the previous chain.
                repoList = derivativeScrips.Select(c => new MarketWatchItem { ScripCode = c.ScripCode }).ToList();
                // With a blank expiry this is just "Spot", and it is not used.
                var spotInstrument = string.Concat("Spot", optionChainFilterCriteria.Expiry);
                if (!string.IsNullOrWhiteSpace(optionChainFilterCriteria.Expiry))
                {
                    // The spot underlying is identified by exchange "Spot" and an instrument
                    // identifier built from the expiry, not by a scrip code. The same string is
                    // stored as fg.SpotToken.
                    repoList.Add(new MarketWatchItem
                        { ExchangeCode = CommonTools.GetExchangeCode("Spot"), Exchange = "Spot", InstrumentIdentifier = spotInstrument.ToString() });
                    fg.SpotToken = spotInstrument;
                }

                // When there is no expiry and a future token is known (code above zero), gu is
                // collapsed and the future's scrip code string becomes the spot token.
                if (string.IsNullOrWhiteSpace(optionChainFilterCriteria.Expiry))
                {
                    if (fg.FutureToken.ScripCode > 0)
                    {
                        if (gu.Visibility != Visibility.Collapsed)
                        {
                            gu.Visibility = Visibility.Collapsed;
                        }
                        fg.SpotToken = fg.FutureToken.ScripCode.ToString();
                    }
                }

                // Subscribe tokens
                if (repoList.Count > 0)
                {
                    // true subscribes; the same helper with false unsubscribed the left-out codes
                    // above.
                    _SubscribeTokens(true, repoList);
                }
            }
            catch (Exception ex)
            {
                // Any failure aborts the rebuild partway through and is only logged, so es may
                // already have lost rows at this point.
                GeneralEvents.Reference.LogError("PrepareOptionChain error: " + ex.Message + " " + ex.StackTrace, this);
            }
        }

        /// <summary>
        /// Commodity counterpart of the currency overload. It uses the same row removal and
        /// unsubscribe logic, but it calls _PopulateCommodityTokens and never adds a spot
        /// instrument.
        /// </summary>
        private void _PrepareOptionChain(List<CommScripMaster> derivativeScrips, OptionChainFilterCriteria optionChainFilterCriteria)
        {
            try
            {
                if (null == derivativeScrips || null == optionChainFilterCriteria)
                {
                    if (null == derivativeScrips)
                    {
                        GeneralEvents.Reference.LogMessage("No derivative scrip supplied", this);
                    }

                    if (null == optionChainFilterCriteria)
                    {
                        GeneralEvents.Reference.LogMessage("No option chain filter criteria supplied", this);
                    }

                    return;
                }

                var repoList = new List<MarketWatchItem>();
                // If ClearAll is supplied, existing option chain tokens should be removed.
                if (optionChainFilterCriteria.ClearAll)
                {
                    PopulateByAnyMonthExpiries();
                    // Only the populate call differs from the ClearAll path of the currency
                    // overload.
                    _PopulateCommodityTokens(derivativeScrips);
                }
                else
                {
                    var newTokens = _GetTokens();
                    if (newTokens != null)
                    {
                        if (newTokens.Count > 0)
                        {
                            var filteredScrips = derivativeScrips.Select(c => c.ScripCode).Distinct().ToList();
                            var leftOutTokensToRemove = new List<DerivativeOptionChain>();
                            foreach (var tokenNo in newTokens)
                            {
                                var index = derivativeScrips.FindIndex(c => c.ScripCode == tokenNo);
                            }
                            foreach (var tokenNo in newTokens.Where(t => !filteredScrips.Contains(t)))
                            {
                                var optionToRemove = es.Where(c => (c.Calls != null && c.Calls.ScripCode == tokenNo) ||
                                    (c.Puts != null && c.Puts.ScripCode == tokenNo)).FirstOrDefault();
                                // Remove from subscription. (Only remove those which are being left out after the filter criteria,
                                // otherwise they would be resubscribed below.
                                if (optionToRemove != null)
                                {
                                    // Removing the row here means that a second left-out code from
                                    // the same row finds no match and is not queued twice.
                                    es.Remove(optionToRemove);
                                    leftOutTokensToRemove.Add(optionToRemove);
                                }
                            }
                            if (leftOutTokensToRemove.Count > 0)
                            {
                                repoList = leftOutTokensToRemove.Where(c => c.Calls != null).
                                    Select(c => new MarketWatchItem { ScripCode = c.Calls.ScripCode }).ToList();
                                repoList.AddRange(leftOutTokensToRemove.Where(c => c.Puts != null).
                                    Select(c => new MarketWatchItem { ScripCode = c.Puts.ScripCode }));
                            }
                        }
                    }
                    if (repoList.Count > 0)
                    {
                        // Left-out codes are unsubscribed before the commodity tokens are
                        // repopulated.
                        _SubscribeTokens(false, repoList);
                    }
                    _PopulateCommodityTokens(derivativeScrips);
                }

                if (repoList.Count > 0)
                {
                    repoList.Clear();
                }

                repoList = derivativeScrips.Select(c => new MarketWatchItem { ScripCode = c.ScripCode }).ToList();
                // The future token's code is used as the spot token whenever this point is
                // reached, even when that code is zero.
                fg.SpotToken = fg.FutureToken.ScripCode.ToString();
                // Subscribe tokens
                if (repoList.Count > 0)
                {
                    // Subscribes the whole selection; kept rows are subscribed again along with
                    // the new ones.
                    _SubscribeTokens(true, repoList);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("PrepareOptionChain error: " + ex.Message + " " + ex.StackTrace, this);
            }
        }
        
        /// <summary>
        /// Strike price of every row in es, in row order. Returns null instead of throwing when the
        /// projection fails, for example on a null row.
        /// </summary>
        private List<float> _GetStrikePrices()
        {
            try
            {
                return es.Select(c=>c.StrikePrice).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("GetTokens error: " + ex.Message + " " + ex.StackTrace, this);
            }

            return null;
        }

        /// <summary>
        /// Flattens the rows into scrip codes, call then put for each row, skipping null rows and
        /// null legs; a row with both legs yields two entries. Returns null only when the loop
        /// throws, and the callers in this class check for that.
        /// </summary>
        private List<int> _GetTokens()
        {
            try
            {
                var tokenList = new List<int>();
                foreach (var option in es)
                {
                    if (option==null) continue;
                    if (option.Calls != null)
                    {
                        tokenList.Add(option.Calls.ScripCode);
                    }

                    if (option.Puts != null)
                    {
                        tokenList.Add(option.Puts.ScripCode);
                    }
                }

                return tokenList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("GetTokens error: " + ex.Message + " " + ex.StackTrace, this);
            }

            return null;
        }

        /// <summary>
        /// Runs on the background option chain thread and drains ga until Dequeue returns null,
        /// which ends the loop and the thread. Off the dispatcher thread, each tick is posted with
        /// BeginInvoke at Normal priority, so ticks are processed asynchronously on the UI thread
        /// in queue order. On the dispatcher thread itself, the tick is processed inline.
        /// </summary>
        private void _ProcessOptionChainTicks()
        {
            try
            {
                while (true)
                {
                    var tick = ga.Dequeue();
                    if (tick == null)
                        break;
                    if (Dispatcher.Thread != Thread.CurrentThread)
                    {
                        // tick is a fresh local in each iteration, so each queued delegate
                        // captures its own tick.
                        Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                                (ThreadStart)delegate { _ProcessOptionChainTick(tick); });
                    }
                    else
                    {
                        _ProcessOptionChainTick(tick);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception also ends the loop, so this thread stops draining ga after it.
                GeneralEvents.Reference.LogError("Error" + ex, this);
            }
        }

        /// <summary>
        /// Starts the drain thread and stores it in fz. Because it is a background thread, it does
        /// not keep the process alive on exit.
        /// </summary>
        private void _SetupOptionChainTickQUpdates()
        {
            try
            {
                fz = new Thread(_ProcessOptionChainTicks);
                fz.Name = "Option Chain Thread";
                fz.IsBackground = true;
                fz.Start();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Error: " + ex, this);
            }
        }

        /// <summary>
        /// Applies one tick on the dispatcher thread. A tick is accepted if the text before the
        /// first space of its Token equals the selected expiry fe.Expiry, or if it is the spot
        /// token. The exchange code then decides whether it updates the underlying, the future or
        /// an option leg. An early return skips the put-call ratio refresh at the end; a break out
        /// of the switch does not.
        /// </summary>
        private void _ProcessOptionChainTick(Tick tick)
        {
            try
            {
                if (tick == null || null == fe || string.IsNullOrWhiteSpace(fe.Expiry))
                {
                    return;
                }

                var expiry = fe.Expiry;


                // A null Token cannot be split for its expiry, so the tick is dropped.
                if (tick.Token == null || expiry == null)
                {
                    return;
                }

                // Example: a Token "E1 X 100" gives "E1"; a Token with no space is compared whole.
                var tickExpiry = tick.Token.Split(' ')[0];

                // The spot token is accepted even when its Token prefix does not match the expiry.
                var isRightTick = false;
                if (expiry == tickExpiry)
                {
                    isRightTick = true;
                }
                else if (TopToken.SpotToken == tick.ScripCode)
                {
                    isRightTick = true;
                }

                if (!isRightTick)
                {
                    return;
                }

                // Set when a price arrives for the first time, meaning the stored LTP was zero and
                // the tick's LTP is positive. It triggers one-off work such as building the chain
                // or computing implied volatility.
                bool isFirstPrice = false;
                switch (tick.Exch)
                {
                    // For these exchange codes only the spot token is handled; any other scrip is
                    // dropped by returning.
                    case Constants.ExCode.NC:
                    case Constants.ExCode.BC:
                        if (TopToken.SpotToken != tick.ScripCode)
                        {
                            return;
                        }

                        // Example: a stored LTP of 0 and a tick LTP of 101.5 mark the first price,
                        // but a later tick at 102 does not. The chain is therefore loaded only on
                        // a zero-to-positive transition.
                        if (TopToken.LTP == 0f && tick.LTP > 0f)
                        {
                            isFirstPrice = true;
                        }

                        TopToken.Symbol = tick.Symbol;
                        TopToken.NetChangePerc = tick.NetChangePercent;
                        TopToken.LTP = tick.LTP;
                        fg.LTT = tick.LTT;
                        if (isFirstPrice)
                        {
                            // The chain is built from this tick only when es has no rows, with et
                            // set from the symbol and token first; an existing chain is only
                            // reloaded.
                            if (es.Count() == 0)
                            {
                                et = string.Concat(tick.Symbol, tick.Token);
                                _BuildOptionChainFromTick(tick);
                            }
                            // _LoadOptionChain is called with nulls on every first price, whether
                            // or not rows were just built.
                            _LoadOptionChain(null, null);
                        }
                        break;

                    // For these exchange codes the instrument's OptionType picks between the
                    // underlying, the future and an option leg.
                    case Constants.ExCode.NF:
                    case Constants.ExCode.RN:
                    case Constants.ExCode.BF:
                    case Constants.ExCode.MX:
                    case Constants.ExCode.NX:
                    case Constants.ExCode.MFX:
                    case Constants.ExCode.MFC:
                        // A tick with no instrument, or with the Index type, is handled like the
                        // spot case above, but it leaves the switch early unless it is the first
                        // price.
                        if (tick.Instrument == null || tick.Instrument.OptionType == "Index")
                        {
                            if (TopToken.SpotToken != tick.ScripCode)
                            {
                                return;
                            }

                            if (TopToken.LTP == 0f && tick.LTP > 0f)
                            {
                                isFirstPrice = true;
                            }

                            TopToken.Symbol = tick.Symbol;
                            TopToken.NetChangePerc = tick.NetChangePercent;
                            TopToken.LTP = tick.LTP;
                            fg.LTT = tick.LTT;
                            if (!isFirstPrice)
                            {
                                break;
                            }

                            if (es.Count() == 0)
                            {
                                et = string.Concat(tick.Symbol, tick.Token);
                                _BuildOptionChainFromTick(tick);
                            }
                            _LoadOptionChain(null, null);
                            break;
                        }

                        // A Future tick for the chain's own future updates the future fields. A
                        // Future tick with another code falls through to the option search below.
                        if (tick.Instrument.OptionType == "Future")
                        {
                            if (TopToken.FutureToken.ScripCode == CommonTools.ToInt(tick.ScripCode))
                            {
                                if (TopToken.FutureToken.LTP == 0f && tick.LTP > 0f)
                                {
                                    isFirstPrice = true;
                                }

                                var future = TopToken.FutureToken;
                                future.NetChangePerc = tick.NetChangePercent;
                                future.LTP = tick.LTP;
                                future.NetChange = tick.NetChange;
                                future.AvgTradePrice = tick.ATP;
                                future.OpenInterest = tick.OpenInterest;
                                future.PercentChangeInOi = tick.PercentChangeInOI;
                                future.TotalQtyTraded = tick.TotalQtyTraded;
                                fg.InstrumentType = "Future";

                                // On BSE, or when gu is collapsed, the future also drives the
                                // headline LTP, symbol and LTT.
                                if (gk == Exchange.BSE.ToString() || gu.Visibility == Visibility.Collapsed)
                                {
                                    TopToken.LTP = tick.LTP;
                                    TopToken.Symbol = tick.Symbol;
                                    fg.LTT = tick.LTT;
                                }

                                if (!isFirstPrice)
                                {
                                    break;
                                }

                                // A future tick builds the chain only when gu is collapsed and es
                                // is empty; otherwise only _LoadOptionChain runs.
                                if (es.Count() == 0)
                                {
                                    if (gu.Visibility == Visibility.Collapsed)
                                    {
                                        et = string.Concat(tick.Symbol, tick.Token);
                                        _BuildOptionChainFromTick(tick);
                                    }
                                }
                                _LoadOptionChain(null, null);
                                break;
                            }
                        }

                        // Look for right option in current collection, and update this tick in it.
                        var optionIndex = 0;
                        // Linear search for the first row whose call or put code, as a string,
                        // equals the tick's code. optionIndex keeps that row's position for the
                        // write-back below.
                        DerivativeOptionChain matchedOption = null;
                        for (var i = 0; i < es.Count; i++)
                        {
                            var option = es[i];
                            if (option == null)
                            {
                                continue;
                            }

                            if ((option.Calls != null && option.Calls.ScripCode.ToString() == tick.ScripCode) ||
                                (option.Puts != null && option.Puts.ScripCode.ToString() == tick.ScripCode))
                            {
                                matchedOption = option;
                                optionIndex = i;
                                break;
                            }
                        }

                        // S and T take the current underlying and future prices before the leg's
                        // volatility and greeks are recalculated.
                        S = TopToken.LTP;
                        T = TopToken.FutureToken.LTP;

                        if (matchedOption != null)
                        {
                            CallsNPuts callOrPut = null;
                            // The leg is chosen by the instrument's OptionType, not by which leg
                            // matched. A type other than Call or Put leaves the leg null, and only
                            // the row refresh runs.
                            var optionType = tick.Instrument.OptionType;
                            if (optionType == "Call")
                            {
                                callOrPut = matchedOption.Calls;
                            }
                            else if (optionType == "Put")
                            {
                                callOrPut = matchedOption.Puts;
                            }

                            if (callOrPut != null)
                            {
                                // The prior open interest and volume are kept to detect whether
                                // this tick changed them.
                                var previousOpenInterest = callOrPut.OpenInterest;
                                var previousVolume = (decimal)callOrPut.TotalQtyTraded;
                                if (callOrPut.LTP == 0f && tick.LTP > 0f)
                                {
                                    isFirstPrice = true;
                                }

                                callOrPut.BidPrice = tick.BestBuyRate;
                                callOrPut.BidQty = tick.BestBuyQty;
                                callOrPut.PercentChangeInOi = tick.PercentChangeInOI;
                                callOrPut.AskPrice = tick.BestSellRate;
                                callOrPut.AskQty = tick.BestSellQty;
                                callOrPut.AvgTradePrice = tick.ATP;
                                callOrPut.OpenInterest = tick.OpenInterest;
                                callOrPut.TotalQtyTraded = tick.TotalQtyTraded;
                                callOrPut.NetChangePerc = tick.NetChangePercent;
                                callOrPut.LTP = tick.LTP;
                                callOrPut.LTQ = tick.LastTradeQty;
                                callOrPut.NetChange = tick.NetChange;

                                // Classifies the leg by the signs of its price change and its
                                // change in open interest. Example: a NetChange of -2.5 with a
                                // ChangeInOpenInterest of +300 gives ShortBuiltUp, while +2.5 with
                                // -300 gives ShortCovering. A zero in either value gives Null.
                                if (callOrPut.NetChange > 0f && callOrPut.ChangeInOpenInterest > 0L)
                                {
                                    callOrPut.Performance = CallPutPerformance.LongBuiltUp;
                                }
                                else if (callOrPut.NetChange < 0f && callOrPut.ChangeInOpenInterest > 0L)
                                {
                                    callOrPut.Performance = CallPutPerformance.ShortBuiltUp;
                                }
                                else if (callOrPut.NetChange < 0f && callOrPut.ChangeInOpenInterest < 0L)
                                {
                                    callOrPut.Performance = CallPutPerformance.LongUnwinding;
                                }
                                else if (callOrPut.NetChange > 0f && callOrPut.ChangeInOpenInterest < 0L)
                                {
                                    callOrPut.Performance = CallPutPerformance.ShortCovering;
                                }
                                else
                                {
                                    callOrPut.Performance = CallPutPerformance.Null;
                                }

                                if (isFirstPrice)
                                {
                                    // Implied volatility is computed only on the leg's first
                                    // price, from its LTP, its type and the tick's strike and
                                    // expiry, and is rounded to two decimals. Later ticks keep
                                    // that value.
                                    callOrPut.ImpliedVolatility = Math.Round(Convert.ToDecimal(_CalculateImpliedVolatility(
                                        Convert.ToDouble(callOrPut.LTP), optionType, tick.StrikePrice, tick.ExpiryDate)), 2);
                                }

                                // Greeks are refreshed on every matched tick, using the row's
                                // strike price.
                                _UpdateOptionGreeks(callOrPut, matchedOption.StrikePrice, optionType);

                                // Writes the leg back to the same side of the row it was read
                                // from.
                                if (es[optionIndex].Calls == callOrPut)
                                {
                                    es[optionIndex].Calls = callOrPut;
                                }
                                else
                                {
                                    es[optionIndex].Puts = callOrPut;
                                }

                                // gc is set only while gm is false and this tick changed the leg's
                                // open interest or volume; nothing here resets it.
                                if (!gm)
                                {
                                    if (previousOpenInterest != tick.OpenInterest || previousVolume != (decimal)tick.TotalQtyTraded)
                                    {
                                        gc = true;
                                    }
                                }
                            }

                            // The row is refreshed even when no leg was updated because the option
                            // type was neither Call nor Put.
                            _RefreshOptionRow(matchedOption);
                        }
                        break;
                }

                // The totals are recomputed over all rows after any tick that breaks out of the
                // switch, including spot and future ticks.
                decimal totalCallsOpenInterest = 0;
                decimal totalPutsOpenInterest = 0;
                decimal totalCallsVolume = 0;
                decimal totalPutsVolume = 0;

                foreach (var option in es)
                {
                    if (option.Calls != null)
                    {
                        totalCallsOpenInterest = totalCallsOpenInterest + option.Calls.OpenInterest;
                        totalCallsVolume = totalCallsVolume + (decimal)option.Calls.TotalQtyTraded;
                    }

                    if (option.Puts != null)
                    {
                        totalPutsOpenInterest = totalPutsOpenInterest + option.Puts.OpenInterest;
                        totalPutsVolume = totalPutsVolume + (decimal)option.Puts.TotalQtyTraded;
                    }
                }

                // Example: puts OI of 150000 over calls OI of 120000 gives a PCR of 1.25. If
                // either total is zero, the previous ratio is kept and no division happens.
                if (totalCallsOpenInterest > 0)
                {
                    if (totalPutsOpenInterest > 0)
                    {
                        TopToken.PCR = Math.Round(totalPutsOpenInterest / totalCallsOpenInterest, 2);
                    }
                }

                // The volume ratio follows the same rule, using the total quantities traded.
                if (totalCallsVolume > 0)
                {
                    if (totalPutsVolume > 0)
                    {
                        TopToken.VolumePCR = Math.Round(totalPutsVolume / totalCallsVolume, 2);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while applying the tick is logged, and the remaining steps for that
                // tick are skipped.
                GeneralEvents.Reference.LogError("Error: " + ex, this);
            }
        }
    }
}
