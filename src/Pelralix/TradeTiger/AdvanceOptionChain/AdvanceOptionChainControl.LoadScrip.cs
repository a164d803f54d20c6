/*
 * Builds the option-chain state for one underlying from a scrip dictionary, but only when a
 * positive current price is known. flagCurrency picks nfScripMaster or nfCurrencyScripMaster. The
 * method records the strikes below the price and maps call and put strikes to tokens, expiries to
 * days remaining and tokens to lot sizes, and it links each option token to one reference scrip
 * token in kOptvFut. It then joins calls and puts of equal strike, expiry and symbol into
 * CallPutPair objects and registers them in maps held by comobj and by the control. For each
 * registered pair it adds two rows to watchListGrids and stores a StgyMaster whose entries
 * StrategyFactory builds from comobj. The maps are filled before the pairs and strategies because
 * the pair loop reads kOptvFut and KIdvStrikeprice, and the factory is handed comobj as it stands
 * at that moment.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using System.Windows;
using System.Windows.Input;
using static Pelralix.TradeTiger.AdvanceOptionChain.CCOmmon;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using System.Linq;
using ScripMaster = Pelralix.TradeTiger.Global.DerScripMaster;
using System.Windows.Controls.Primitives;
using StatusBar = System.Windows.Controls.Primitives.StatusBar;
using DevExpress.Xpf.Core;
using System.Windows.Controls;
#endregion

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl : UserControl
    {
      

        /// <summary>
        /// Rebuilds the chain only when both sources have Items and currentprice is above zero;
        /// otherwise it returns without touching any map. The two branches differ in the dictionary
        /// they read, the StringTable entry used for watch rows, whether five maps are cleared
        /// first, and how the reference scrip for kOptvFut is chosen. The pair, pair-id and
        /// strategy maps are only added to here and never cleared, so repeated calls keep their
        /// earlier entries.
        /// </summary>
        public void loadScrip()
        {
            // Everything runs inside one try, so a failure at any step skips all later steps; maps
            // written before the failure keep what was written.
            try
            {
                
                // Both Items checks only test for null; an empty collection still passes and leads
                // to empty queries below.
                if (scripMasterSource.Items != null)
                {
                    // Every query below compares strikes with currentprice, and the band and step
                    // arithmetic scales it, so a price of zero or less stops the load here.
                    if (optionMasterSource.Items != null && currentprice > 0)
                    {

                        // With flagCurrency false this branch reads nfScripMaster; the else branch
                        // reads nfCurrencyScripMaster and clears nothing before writing.
                        if (!flagCurrency)
                        {
                            // Only these five maps are emptied before refilling. ktokenvLotSize,
                            // the pair maps, the pair-id maps and KCallPutPairIdvStgyMaster keep
                            // their previous contents and are updated in place.
                            if (comobj.KIdvStrikeprice != null)
                                comobj.KIdvStrikeprice.Clear();
                            if (comobj.kcallStrikevsToken != null)
                                comobj.kcallStrikevsToken.Clear();
                            if (comobj.kputStrikevsToken != null)
                                comobj.kputStrikevsToken.Clear();
                            if (comobj.KExpiryVDaysRemaining != null)
                                comobj.KExpiryVDaysRemaining.Clear();
                            if (comobj.kOptvFut != null)
                                comobj.kOptvFut.Clear();
                            if (string.IsNullOrEmpty(txtStrikes.Text) && txtStrikes.Text != null)
                            {
                                totalStrikes = 13;
                            }
                            else
                            {
                                // totalStrikes is only assigned in this method; the band below is
                                // computed from Strikes, not from this value.
                                totalStrikes = Convert.ToDouble(txtStrikes.Text) + 3;
                            }

                            // lstrike is replaced on each run and ends up holding every strike
                            // below the price, scaled by 100, in ascending order.
                            lstrike = new List<int>();
                            // aj and ak form a band of Strikes percent around the price. With
                            // currentprice 200 and Strikes 5 the offset is 10, so aj is 210 and ak
                            // is 190. Only ak's expression is used again below, written out inline
                            // in the call and put filters.
                            aj = currentprice + currentprice * Strikes / 100;
                            ak = currentprice - currentprice * Strikes / 100;

                            // Selects every scrip whose strike lies below the price, in ascending
                            // order. The rows are not deduplicated, so a strike that has both a
                            // call and a put, or several expiries, appears once per scrip.
                            var distinctstriks = nfScripMaster.Values
                                      .Where(allscrips => allscrips.Strikeprice < currentprice).OrderBy(OrderByValue => OrderByValue.Strikeprice).Select(strike => new { strike.Strikeprice });
                            // Strike ids start at 1 and follow ascending strike order, so id 1
                            // holds the lowest strike below the price.
                            var index = 1;
                            foreach (var strike in distinctstriks)
                            {
                                // Strikes are kept as integers of strike × 100, so 172.5 becomes
                                // 17250. Convert.ToInt32 rounds to the nearest integer, and halves
                                // go to the even neighbour.
                                lstrike.Add(Convert.ToInt32(strike.Strikeprice * 100));

                                // Because duplicates are kept, several consecutive ids can hold
                                // one strike value. The StrikeId lookup further down then returns
                                // whichever matching key the map enumerates first.
                                comobj.KIdvStrikeprice[index++] = Convert.ToInt32(strike.Strikeprice * 100);
                            }

                            // Calls only, and only strikes below ak, the lower edge of the band.
                            // With the 200 and 5 example, a 185 call is kept and a 195 call is
                            // not.
                            var indx = nfScripMaster.Values
                                  .Where(
                                      allscrips =>
                                       allscrips.Strikeprice < currentprice - (currentprice * Strikes / 100) && allscrips.OptionType.Equals("CE")).OrderBy(OrderByValue => OrderByValue.Strikeprice).Select(x => new { x.Strikeprice, x.Scripcode });
                            // The key is strike × 100. When several expiries share one strike, the
                            // token written last is the one kept.
                            foreach (var CEindxs in indx)
                            {
                                comobj.kcallStrikevsToken[Convert.ToInt32(CEindxs.Strikeprice * 100)] =
                                    Convert.ToInt32(CEindxs.Scripcode);
                            }
                            // The same below-ak filter applied to puts fills kputStrikevsToken.
                            var indxpe = nfScripMaster.Values
                                  .Where(
                                      allscrips =>
                                        allscrips.Strikeprice < currentprice - (currentprice * Strikes / 100) && allscrips.OptionType.Equals("PE")).OrderBy(OrderByValue => OrderByValue.Strikeprice).Select(x => new { x.Strikeprice, x.Scripcode });
                            foreach (var PEindxs in indxpe)
                            {
                                comobj.kputStrikevsToken[Convert.ToInt32(PEindxs.Strikeprice * 100)] =
                                    Convert.ToInt32(PEindxs.Scripcode);
                            }

                            // Distinct works on the anonymous (ExpiryDate, DaysRemaining) pair
                            // because anonymous types compare by value, so each combination is
                            // written only once. If one ExpiryDate appears with two DaysRemaining
                            // values, the value enumerated last remains in the map.
                            var DATEindx = nfScripMaster.Values.Where(allscrips => allscrips.Strikeprice != 0 && allscrips.Strikeprice < currentprice)
                                .Select(x => new { x.ExpiryDate, x.DaysRemaining }).Distinct();
                            foreach (var DATEindxs in DATEindx)
                            {
                                // DaysRemaining is stored as an int; a value outside the Int32
                                // range throws and ends the run.
                                comobj.KExpiryVDaysRemaining[DATEindxs.ExpiryDate] =
                                    Convert.ToInt32(DATEindxs.DaysRemaining);
                            }

                            // Lot sizes come from every scrip with a nonzero strike below the
                            // price, ordered by expiry date. Each token is written under its own
                            // key, so the order matters only when one token appears twice; then
                            // the later expiry's size stays.
                            var Callputlotsizekeugiud = nfScripMaster.Values.Where(allscrips => allscrips.Strikeprice != 0 && allscrips.Strikeprice < currentprice)
                                    .OrderBy(OrderByValue => OrderByValue.ExpiryDate)
                                    .Select(s => new { scripcode = s.Scripcode, lotsize = s.QuantityMultiplier });

                            foreach (var lots in Callputlotsizekeugiud)
                            {
                                // Tokens already present go through AddOrUpdate. New tokens are
                                // written through the indexer as QuantityMultiplier converted to
                                // int. This map is not cleared above, so tokens from earlier runs
                                // stay in it.
                                if (comobj.ktokenvLotSize.ContainsKey(Convert.ToInt32(lots.scripcode)))
                                {
                                    comobj.ktokenvLotSize.AddOrUpdate(Convert.ToInt32(lots.scripcode), Convert.ToInt32(lots.lotsize));
                                }
                                else
                                {
                                    comobj.ktokenvLotSize[Convert.ToInt32(lots.scripcode)] = Convert.ToInt32(lots.lotsize);

                                }
                            }
                            string earlyExpiry = "";
                            // exp starts as a deferred query that compares each scrip's formatted
                            // expiry with earlyExpiry. The lambda captures the earlyExpiry
                            // variable itself, so the comparison uses the value it holds when exp
                            // is enumerated, not its value at this line. When WeeklyExpiry is
                            // empty, this is the query the kOptvFut loops enumerate.
                            var exp = nfScripMaster.Values.Where(allscripsbyexp =>
                                    (Utility.ConvertLongTimestampToDateTime(Convert.ToInt64(allscripsbyexp.Expiry)).ToString("MM/dd/yy 15:30:00"))
                                == earlyExpiry
                                 ).Select(exp1 => new { exp1.Scripcode });
                            // The reference scrip is chosen through WeeklyExpiry. With several
                            // entries the search walks back from the last entry. With a single
                            // entry that entry is tried, and if no scrip matches it the search
                            // falls back to every strike below the price.
                            if (comobj.WeeklyExpiry.Count > 0)
                            {
                                if (comobj.WeeklyExpiry.Count > 1)
                                {
                                    // Starts at the last WeeklyExpiry entry and steps toward index
                                    // 0 until some scrip has that expiry date. With entries A, B
                                    // and C and no scrip on C, C is tried first, then B, and the
                                    // loop stops at B if any scrip matches it. Each Count() check
                                    // enumerates the whole query again.
                                    var i = comobj.WeeklyExpiry.Count - 1;
                                    do
                                    {
                                        // Both sides of the comparison are formatted with the same
                                        // pattern. In that pattern 15:30:00 is literal digits
                                        // between culture time separators, so only month, day and
                                        // two-digit year decide a match, not the stored time of
                                        // day.
                                        earlyExpiry = comobj.WeeklyExpiry[i].ToString("MM/dd/yy 15:30:00");
                                        exp = nfScripMaster.Values.Where(allscripsbyexp =>
                                                (Utility.ConvertLongTimestampToDateTime(Convert.ToInt64(allscripsbyexp.Expiry)).ToString("MM/dd/yy 15:30:00"))
                                            == earlyExpiry
                                             ).Select(exp1 => new { exp1.Scripcode });
                                        // i is decreased after the query is built, so the while
                                        // test checks the date just formatted and the next pass
                                        // tries the preceding entry.
                                        i--;
                                    } while (exp.Count() == 0);
                                }
                                else
                                {
                                    // With exactly one entry there is no loop; that date is tried
                                    // once.
                                    earlyExpiry = comobj.WeeklyExpiry[0].ToString("MM/dd/yy 15:30:00");
                                    exp = nfScripMaster.Values.Where(allscripsbyexp =>
                                             (Utility.ConvertLongTimestampToDateTime(Convert.ToInt64(allscripsbyexp.Expiry)).ToString("MM/dd/yy 15:30:00"))
                                             == earlyExpiry
                                         ).Select(exp1 => new { exp1.Scripcode });
                                    // Where never returns null, so this test always passes and the
                                    // emptiness check below decides.
                                    if (exp != null)
                                    {
                                        // If no scrip has that date, exp widens to every scrip
                                        // with a nonzero strike below the price, without ordering,
                                        // so First() takes whichever the dictionary enumerates
                                        // first.
                                        if (exp.Count() == 0)
                                        {
                                            exp = nfScripMaster.Values.Where(allscrips => allscrips.Strikeprice != 0 && allscrips.Strikeprice < currentprice)
                                                .Select(exp1 => new { exp1.Scripcode });
                                        }
                                    }
                                }
                            }

                            // Maps every put token in kputStrikevsToken, and then every call
                            // token, to the Scripcode of the first scrip exp yields, so all
                            // entries written here share that one value. exp is enumerated again
                            // on each First() call.
                            foreach (var key in comobj.kputStrikevsToken)
                            {
                                // The option token is the key and the reference scrip code is the
                                // value; the pair loop reads this map by call token.
                                comobj.kOptvFut[Convert.ToInt32(key.Value)] =
                                    Convert.ToInt32(exp.First().Scripcode);

                            }

                            // Call tokens receive the same reference token as the puts above.
                            foreach (var key in comobj.kcallStrikevsToken)
                            {
                                comobj.kOptvFut[Convert.ToInt32(key.Value)] =
                                    Convert.ToInt32(exp.First().Scripcode);
                            }
                            // Self-join of the dictionary that pairs each CE with every PE sharing
                            // its strike, expiry and symbol; the anonymous-type keys compare by
                            // value. Only strikes below the price are kept, and pairs come out in
                            // ascending strike order. Two expiries at one strike yield two pairs
                            // for that strike.
                            var callputvaluesecond = from c in nfScripMaster.Values
                                                     join p in nfScripMaster.Values on new { c.Strikeprice, c.Expiry, c.Symbol } equals new { p.Strikeprice, p.Expiry, p.Symbol }
                                                     where c.Strikeprice < currentprice
                                                     where c.OptionType == ("CE") && p.OptionType == ("PE")
                                                     orderby c.Strikeprice ascending
                                                     select new
                                                     {
                                                         // Scrip codes become int tokens here. A code that is
                                                         // not numeric or does not fit Int32 throws and ends
                                                         // the run.
                                                         CallScripCode = Convert.ToInt32(c.Scripcode),
                                                         PutScripCode = Convert.ToInt32(p.Scripcode),
                                                         Strikeprice = c.Strikeprice,
                                                         QuantityMultiplier = c.QuantityMultiplier,
                                                         Symbol = c.Symbol,
                                                         Expiry = c.Expiry,
                                                         callscrip = c.ScripName,
                                                         putscrip = p.ScripName
                                                     };
                            // Pair ids restart at 1 on every run and follow the join's ascending
                            // strike order.
                            var index1 = 1;
                            foreach (var callputkeyvalue in callputvaluesecond)
                            {
                                CallPutPair objCallPutPair = new CallPutPair();
                                objCallPutPair.CallToken = callputkeyvalue.CallScripCode;
                                objCallPutPair.PutToken = callputkeyvalue.PutScripCode;
                                objCallPutPair.StrikePrice = callputkeyvalue.Strikeprice;
                                // The lot size comes from the call leg only, and the cast to int
                                // drops any fraction.
                                objCallPutPair.Lotsize = (int)callputkeyvalue.QuantityMultiplier;
                                objCallPutPair.Symbol = callputkeyvalue.Symbol;
                                objCallPutPair.Expiry = callputkeyvalue.Expiry;
                                objCallPutPair.callscripname = callputkeyvalue.callscrip;
                                objCallPutPair.putscripname = callputkeyvalue.putscrip;
                                // StrikeId is found by scanning KIdvStrikeprice for the scaled
                                // strike and taking its key; FirstOrDefault gives 0 when nothing
                                // matches. This side scales with an (int) cast, which truncates,
                                // while the keys were written with Convert.ToInt32, which rounds.
                                // The two agree only when strike × 100 is an exact whole number as
                                // a double.
                                objCallPutPair.StrikeId =
                                     comobj.KIdvStrikeprice.Where(key => key.Value.Equals((int)(callputkeyvalue.Strikeprice * 100)))
                                                    .Select(key => key.Key).FirstOrDefault();
                                objCallPutPair.CallputPairId = index1;
                                // The strike step is taken from the first three lstrike entries
                                // only when they are equally spaced. lstrike does not change
                                // inside the loop, so every pass gives the same results. Example:
                                // 10000, 15000 and 20000 give strikeDiff 5000. With currentprice
                                // 173.4 the scaled price 17340 minus 17340 % 5000, which is 2340,
                                // gives ATMstrike 15000, the step at or below the price.
                                if (lstrike.Count >= 3)
                                {
                                    if (lstrike[0] - lstrike[1] == lstrike[1] - lstrike[2])
                                    {
                                        // When the spacing is unequal this line is skipped, so
                                        // strikeDiff keeps the value CallPutPair gives it and
                                        // ATMstrike keeps whatever it held before.
                                        objCallPutPair.strikeDiff = lstrike[1] - lstrike[0];
                                        ATMstrike = Convert.ToInt32((currentprice * 100) - ((currentprice * 100) % objCallPutPair.strikeDiff));
                                    }
                                }
                                else
                                {
                                    // With fewer than three strikes ATMstrike is the lowest scaled
                                    // strike. With none, indexing lstrike throws and the catch
                                    // ends the run.
                                    ATMstrike = lstrike[0];
                                }
                                // Reads the token linked to this call in kOptvFut. Only calls
                                // whose strike lies below ak, and any entries left from earlier
                                // runs, were written into that map above; any other call keeps
                                // FutToken 0.
                                comobj.kOptvFut.TryGetValue(objCallPutPair.CallToken, out objCallPutPair.FutToken);
                                // Each map keeps the first pair stored for a token. None of these
                                // maps is cleared here, so a token seen in an earlier run keeps
                                // its earlier CallPutPair and id, and a token seen twice in this
                                // run keeps the first. The comobj maps are reachable wherever
                                // comobj is shared, while kcallvcallputpair and kputvcallputpair
                                // belong to this control.
                                if (!comobj.kcalltokenVcallputpair.ContainsKey(objCallPutPair.CallToken))
                                {
                                    comobj.kcalltokenVcallputpair[objCallPutPair.CallToken] = objCallPutPair;
                                }
                                if (!comobj.kputtokenVcallputpair.ContainsKey(objCallPutPair.PutToken))
                                {
                                    comobj.kputtokenVcallputpair[objCallPutPair.PutToken] = objCallPutPair;
                                }
                                if (!kcallvcallputpair.ContainsKey(objCallPutPair.CallToken))
                                {
                                    kcallvcallputpair[objCallPutPair.CallToken] = objCallPutPair;
                                }
                                if (!kputvcallputpair.ContainsKey(objCallPutPair.PutToken))
                                {
                                    kputvcallputpair[objCallPutPair.PutToken] = objCallPutPair;
                                }
                                // The id maps give either leg's token the CallputPairId it had
                                // when its pair was first stored.
                                if (!comobj.KCallTokenVCallputpairId.ContainsKey(objCallPutPair.CallToken))
                                {
                                    comobj.KCallTokenVCallputpairId[objCallPutPair.CallToken] = index1;
                                }
                                if (!comobj.KPutTokenVCallputpairId.ContainsKey(objCallPutPair.PutToken))
                                {
                                    comobj.KPutTokenVCallputpairId[objCallPutPair.PutToken] = index1;
                                }
                                index1++;
                            }

                            // Walks every pair in comobj.kcalltokenVcallputpair, including pairs
                            // left from earlier runs. For each pair it adds two rows to
                            // watchListGrids, call first and then put, and stores one StgyMaster.
                            // Rows are appended, and this method itself removes none, so each run
                            // adds rows again.
                            foreach (var item in comobj.kcalltokenVcallputpair)
                            {
                                MarketWatchItem putitem = null;
                                MarketWatchItem CallItem = null;
                                MarketWatchItem TokennumberVcallItem = new MarketWatchItem();
                                // Symbol and Exchange both take the same StringTable entry, and
                                // the currency branch uses a different entry id.
                                TokennumberVcallItem.Symbol = global::TradeTiger.StringTable.Get(12341367);
                                TokennumberVcallItem.Exchange = global::TradeTiger.StringTable.Get(12341367);
                                // The grid row carries the token as text, taken from the pair's
                                // int CallToken.
                                TokennumberVcallItem.Token = item.Value.CallToken.ToString();
                                TokennumberVcallItem.ScripName = item.Value.callscripname;

                                CallItem = TokennumberVcallItem;

                                MarketWatchItem PutTokennumberVcallItem = new MarketWatchItem();
                                PutTokennumberVcallItem.Symbol = global::TradeTiger.StringTable.Get(12341367);
                                PutTokennumberVcallItem.Exchange = global::TradeTiger.StringTable.Get(12341367);
                                PutTokennumberVcallItem.Token = item.Value.PutToken.ToString();
                                PutTokennumberVcallItem.ScripName = item.Value.putscripname;

                                putitem = PutTokennumberVcallItem;
                                // The call row is added before the put row, so the two legs of a
                                // pair sit next to each other in the order this loop visits pairs.
                                watchListGrids.Add(CallItem);
                                watchListGrids.Add(putitem);

                                StgyMaster stgyMaster = new StgyMaster();
                                // The StgyMaster id equals the pair id, so a strategy set and its
                                // pair can be matched through CallputPairId.
                                stgyMaster.id = item.Value.CallputPairId;
                                stgyMaster.calltoken = item.Value.CallToken;
                                stgyMaster.puttoken = item.Value.PutToken;
                                // Strategies built around the call leg take the call token, and
                                // strangles and all put-based strategies take the put token. Each
                                // text is built from the data held in comobj at this
                                // point.
                                stgyMaster.StgyStraddle = StrategyFactory
                                    .GetStgyObject(Strategy.Straddle, item.Value.CallToken, comobj);
                                stgyMaster.StgyStrip = StrategyFactory
                                  .GetStgyObject(Strategy.strip, item.Value.CallToken, comobj);
                                stgyMaster.StgyStrap = StrategyFactory
                                  .GetStgyObject(Strategy.strap, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkStrangle = StrategyFactory
                                  .GetStgyObject(Strategy.OneStrikeStrangle, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkStrangle = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeStrangle, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkStrangle = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeStrangle, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1stkGuts = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeGuts, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkGuts = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeGuts, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkGuts = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeGuts, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkIronButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeIronButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkIronButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeIronButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkIronButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeIronButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkIronCondor = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeIronCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkIronCondor = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeIronCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkIronCondor = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeIronCondor, item.Value.CallToken, comobj);
                                stgyMaster.StgyConvRevsal = StrategyFactory
                                    .GetStgyObject(Strategy.ConversionReversal, item.Value.CallToken, comobj);
                                stgyMaster.StgyBox = StrategyFactory
                                    .GetStgyObject(Strategy.Box, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkCallButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeCallButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkCallButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeCallButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkCallButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeCallButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkCallCondor = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeCallCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkCallCondor = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeCallCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkCallCondor = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeCallCondor, item.Value.CallToken, comobj);
                                stgyMaster.StgyCallLadder = StrategyFactory
                                    .GetStgyObject(Strategy.CallLadder, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkCallSpread = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeCallSpread, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkCallSpread = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeCallSpread, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkCallSpread = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeCallSpread, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1by2CallRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.CallSpread1by2, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1by3CallRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.CallSpread1by3, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2by3CallRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.CallSpread2by3, item.Value.CallToken, comobj);
                                stgyMaster.StgySyntheticCall = StrategyFactory
                                    .GetStgyObject(Strategy.SyntheticCall, item.Value.CallToken, comobj);

                                stgyMaster.Stgy1stkPutButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikePutButterfly, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkPutButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikePutButterfly, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkPutButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikePutButterfly, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1stkPutCondor = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikePutCondor, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkPutCondor = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikePutCondor, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkPutCondor = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikePutCondor, item.Value.PutToken, comobj);
                                stgyMaster.StgyPutLadder = StrategyFactory
                                    .GetStgyObject(Strategy.PutLadder, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1stkPutSpread = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikePutSpread, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkPutSpread = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikePutSpread, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkPutSpread = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikePutSpread, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1by2PutRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.PutSpread1by2, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1by3PutRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.PutSpread1by3, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2by3PutRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.PutSpread2by3, item.Value.PutToken, comobj);
                                stgyMaster.StgySyntheticPut = StrategyFactory
                                    .GetStgyObject(Strategy.SyntheticPut, item.Value.PutToken, comobj);


                                // Stored by pair id: an existing id goes through AddOrUpdate and a
                                // new id through the indexer. Because pair ids restart at 1, a
                                // later run reaches the same ids even when the chain has changed.
                                if (comobj.KCallPutPairIdvStgyMaster.ContainsKey(item.Value.CallputPairId))
                                {
                                    comobj.KCallPutPairIdvStgyMaster.AddOrUpdate(item.Value.CallputPairId, stgyMaster);
                                }
                                else
                                {
                                    comobj.KCallPutPairIdvStgyMaster[item.Value.CallputPairId] = stgyMaster;
                                }
                            }
                        }
                        //Currency
                        else
                        {
                            // Same strike-count rule as the other branch: empty text gives 13,
                            // otherwise the parsed number plus 3.
                            if (string.IsNullOrEmpty(txtStrikes.Text) && txtStrikes.Text != null)
                            {
                                totalStrikes = 13;
                            }
                            else
                            {
                                totalStrikes = Convert.ToDouble(txtStrikes.Text) + 3;
                            }

                            // Unlike the other branch, no map is cleared before this branch
                            // writes. KIdvStrikeprice, the strike-token maps,
                            // KExpiryVDaysRemaining and kOptvFut keep any key from earlier runs
                            // that is not overwritten now.
                            lstrike = new List<int>();
                            aj = currentprice + currentprice * Strikes / 100;
                            ak = currentprice - currentprice * Strikes / 100;

                            // Reads nfCurrencyScripMaster with the same below-price filter, the
                            // same duplicates and the same scaled ids starting at 1.
                            var distinctstriks = nfCurrencyScripMaster.Values
                                      .Where(allscrips => allscrips.Strikeprice < currentprice).OrderBy(OrderByValue => OrderByValue.Strikeprice).Select(strike => new { strike.Strikeprice });
                            var index = 1;
                            foreach (var strike in distinctstriks)
                            {
                                lstrike.Add(Convert.ToInt32(strike.Strikeprice * 100));
                                comobj.KIdvStrikeprice[index++] = Convert.ToInt32(strike.Strikeprice * 100);
                            }


                            // Same below-ak call filter as the other branch, here applied to the
                            // currency dictionary.
                            var indx = nfCurrencyScripMaster.Values
                                  .Where(
                                      allscrips =>
                                        allscrips.Strikeprice < currentprice - (currentprice * Strikes / 100) && allscrips.OptionType.Equals("CE")).OrderBy(OrderByValue => OrderByValue.Strikeprice).Select(x => new { x.Strikeprice, x.Scripcode });
                            foreach (var CEindxs in indx)
                            {
                                if (!comobj.kcallStrikevsToken.ContainsKey(CEindxs.Strikeprice))
                                {
                                    comobj.kcallStrikevsToken[Convert.ToInt32(CEindxs.Strikeprice * 100)] =
                                    Convert.ToInt32(CEindxs.Scripcode);
                                }
                            }
                            var indxpe = nfCurrencyScripMaster.Values
                                   .Where(
                                       allscrips =>
                                         allscrips.Strikeprice < currentprice - (currentprice * Strikes / 100) && allscrips.OptionType.Equals("PE")).OrderBy(OrderByValue => OrderByValue.Strikeprice).Select(x => new { x.Strikeprice, x.Scripcode });
                            // Puts are written without a guard, so a later expiry at the same
                            // strike replaces the earlier token.
                            foreach (var PEindxs in indxpe)
                            {
                                comobj.kputStrikevsToken[Convert.ToInt32(PEindxs.Strikeprice * 100)] =
                                    Convert.ToInt32(PEindxs.Scripcode);
                            }
                            // Expiry-to-days entries come from the currency dictionary in the same
                            // way, with duplicate pairs removed by value.
                            var DATEindx = nfCurrencyScripMaster.Values.Where(allscrips => allscrips.Strikeprice != 0 && allscrips.Strikeprice < currentprice)
                                .Select(x => new { x.ExpiryDate, x.DaysRemaining }).Distinct();
                            foreach (var DATEindxs in DATEindx)
                            {
                                comobj.KExpiryVDaysRemaining[DATEindxs.ExpiryDate] =
                                    Convert.ToInt32(DATEindxs.DaysRemaining);
                            }

                            var Callputlotsizekeugiud = nfCurrencyScripMaster.Values.Where(allscrips => allscrips.Strikeprice != 0 && allscrips.Strikeprice < currentprice)
                                    .OrderBy(OrderByValue => OrderByValue.ExpiryDate)
                                    .Select(s => new { scripcode = s.Scripcode, lotsize = s.QuantityMultiplier });

                            // Currency lot sizes go into the same ktokenvLotSize map as the other
                            // dictionary's, and because it is never cleared both sets can sit
                            // there together.
                            foreach (var lots in Callputlotsizekeugiud)
                            {
                                if (comobj.ktokenvLotSize.ContainsKey(Convert.ToInt32(lots.scripcode)))
                                {
                                    comobj.ktokenvLotSize.AddOrUpdate(Convert.ToInt32(lots.scripcode), Convert.ToInt32(lots.lotsize));
                                }
                                else
                                {
                                    comobj.ktokenvLotSize[Convert.ToInt32(lots.scripcode)] = Convert.ToInt32(lots.lotsize);

                                }
                            }
                            // This branch does not use WeeklyExpiry. The reference scrip is the
                            // first one, in dictionary order, with a nonzero strike below the
                            // price.
                            var exp = nfCurrencyScripMaster.Values.Where(allscrips => allscrips.Strikeprice != 0 && allscrips.Strikeprice < currentprice)
                                .Select(symbol => new { symbol.Scripcode });

                            foreach (var key in comobj.kputStrikevsToken)
                            {
                                // FirstOrDefault runs once per entry, and every put and call token
                                // receives that same Scripcode.
                                comobj.kOptvFut[Convert.ToInt32(key.Value)] =
                                    Convert.ToInt32(exp.FirstOrDefault().Scripcode);

                            }

                            foreach (var key in comobj.kcallStrikevsToken)
                            {
                                comobj.kOptvFut[Convert.ToInt32(key.Value)] =
                                    Convert.ToInt32(exp.FirstOrDefault().Scripcode);
                            }
                            // The same self-join pairs currency calls and puts of equal strike,
                            // expiry and symbol below the price, in ascending strike order.
                            var callputvaluesecond = from c in nfCurrencyScripMaster.Values
                                                     join p in nfCurrencyScripMaster.Values on new { c.Strikeprice, c.Expiry, c.Symbol } equals new { p.Strikeprice, p.Expiry, p.Symbol }
                                                     where c.Strikeprice < currentprice
                                                     where c.OptionType == ("CE") && p.OptionType == ("PE")
                                                     orderby c.Strikeprice ascending
                                                     select new
                                                     {
                                                         CallScripCode = Convert.ToInt32(c.Scripcode),
                                                         PutScripCode = Convert.ToInt32(p.Scripcode),
                                                         Strikeprice = c.Strikeprice,
                                                         QuantityMultiplier = c.QuantityMultiplier,
                                                         Symbol = c.Symbol,
                                                         Expiry = c.Expiry,
                                                         callscrip = c.ScripName,
                                                         putscrip = p.ScripName
                                                     };
                            var index1 = 1;
                            foreach (var callputkeyvalue in callputvaluesecond)
                            {
                                CallPutPair objCallPutPair = new CallPutPair();
                                objCallPutPair.CallToken = callputkeyvalue.CallScripCode;
                                objCallPutPair.PutToken = callputkeyvalue.PutScripCode;
                                objCallPutPair.StrikePrice = callputkeyvalue.Strikeprice;
                                objCallPutPair.Lotsize = (int)callputkeyvalue.QuantityMultiplier;
                                objCallPutPair.Symbol = callputkeyvalue.Symbol;
                                objCallPutPair.Expiry = callputkeyvalue.Expiry;
                                objCallPutPair.callscripname = callputkeyvalue.callscrip;
                                objCallPutPair.putscripname = callputkeyvalue.putscrip;

                                // Same scan of KIdvStrikeprice. Because that map is not cleared in
                                // this branch, a key left from an earlier run can also match the
                                // strike.
                                objCallPutPair.StrikeId =
                                    comobj.KIdvStrikeprice.Where(key => key.Value.Equals((int)(callputkeyvalue.Strikeprice * 100)))
                                                   .Select(key => key.Key).FirstOrDefault();
                                objCallPutPair.CallputPairId = index1;
                                // Same step and ATMstrike derivation as the other branch, taken
                                // from the first three currency strikes.
                                if (lstrike.Count >= 3)
                                {
                                    if (lstrike[0] - lstrike[1] == lstrike[1] - lstrike[2])
                                    {
                                        objCallPutPair.strikeDiff = lstrike[1] - lstrike[0];
                                        ATMstrike = Convert.ToInt32((currentprice * 100) - ((currentprice * 100) % objCallPutPair.strikeDiff));
                                    }
                                }
                                else
                                {
                                    ATMstrike = lstrike[0];
                                }
                                // Reads the token linked to this call in kOptvFut. Only calls
                                // whose strike lies below ak were written into it in this branch;
                                // any other call keeps FutToken 0.
                                comobj.kOptvFut.TryGetValue(objCallPutPair.CallToken, out objCallPutPair.FutToken);
                                // The same first-stored-wins registration into the shared maps and
                                // the control's own maps.
                                if (!comobj.kcalltokenVcallputpair.ContainsKey(objCallPutPair.CallToken))
                                    comobj.kcalltokenVcallputpair[objCallPutPair.CallToken] = objCallPutPair;
                                if (!comobj.kputtokenVcallputpair.ContainsKey(objCallPutPair.PutToken))
                                    comobj.kputtokenVcallputpair[objCallPutPair.PutToken] = objCallPutPair;
                                if (!kcallvcallputpair.ContainsKey(objCallPutPair.CallToken))
                                    kcallvcallputpair[objCallPutPair.CallToken] = objCallPutPair;
                                if (!kputvcallputpair.ContainsKey(objCallPutPair.PutToken))
                                    kputvcallputpair[objCallPutPair.PutToken] = objCallPutPair;
                                if (!comobj.KCallTokenVCallputpairId.ContainsKey(objCallPutPair.CallToken))
                                    comobj.KCallTokenVCallputpairId[objCallPutPair.CallToken] = index1;
                                if (!comobj.KPutTokenVCallputpairId.ContainsKey(objCallPutPair.PutToken))
                                    comobj.KPutTokenVCallputpairId[objCallPutPair.PutToken] = index1;
                                index1++;
                            }

                            // Adds call and put rows and a StgyMaster for every registered pair.
                            // After a run of the other branch this includes those pairs as well,
                            // since kcalltokenVcallputpair is not cleared here.
                            foreach (var item in comobj.kcalltokenVcallputpair)
                            {
                                MarketWatchItem putitem = null;
                                MarketWatchItem CallItem = null;
                                MarketWatchItem TokennumberVcallItem = new MarketWatchItem();
                                // Currency rows take their Symbol and Exchange from a different
                                // StringTable entry than the rows of the other branch.
                                TokennumberVcallItem.Symbol = global::TradeTiger.StringTable.Get(12341418);
                                TokennumberVcallItem.Exchange = global::TradeTiger.StringTable.Get(12341418);
                                TokennumberVcallItem.Token = item.Value.CallToken.ToString();
                                TokennumberVcallItem.ScripName = item.Value.callscripname;

                                CallItem = TokennumberVcallItem;


                                MarketWatchItem PutTokennumberVcallItem = new MarketWatchItem();
                                PutTokennumberVcallItem.Symbol = global::TradeTiger.StringTable.Get(12341418);
                                PutTokennumberVcallItem.Exchange = global::TradeTiger.StringTable.Get(12341418);
                                PutTokennumberVcallItem.Token = item.Value.PutToken.ToString();
                                PutTokennumberVcallItem.ScripName = item.Value.putscripname;

                                putitem = PutTokennumberVcallItem;
                                watchListGrids.Add(CallItem);
                                watchListGrids.Add(putitem);

                                StgyMaster stgyMaster = new StgyMaster();
                                stgyMaster.id = item.Value.CallputPairId;
                                stgyMaster.calltoken = item.Value.CallToken;
                                stgyMaster.puttoken = item.Value.PutToken;
                                // The strategy set, and which leg's token each entry receives, are
                                // the same as in the other branch.
                                stgyMaster.StgyStraddle = StrategyFactory
                                    .GetStgyObject(Strategy.Straddle, item.Value.CallToken, comobj);
                                stgyMaster.StgyStrip = StrategyFactory
                                  .GetStgyObject(Strategy.strip, item.Value.CallToken, comobj);
                                stgyMaster.StgyStrap = StrategyFactory
                                  .GetStgyObject(Strategy.strap, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkStrangle = StrategyFactory
                                  .GetStgyObject(Strategy.OneStrikeStrangle, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkStrangle = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeStrangle, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkStrangle = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeStrangle, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1stkGuts = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeGuts, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkGuts = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeGuts, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkGuts = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeGuts, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkIronButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeIronButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkIronButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeIronButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkIronButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeIronButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkIronCondor = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeIronCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkIronCondor = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeIronCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkIronCondor = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeIronCondor, item.Value.CallToken, comobj);
                                stgyMaster.StgyConvRevsal = StrategyFactory
                                    .GetStgyObject(Strategy.ConversionReversal, item.Value.CallToken, comobj);
                                stgyMaster.StgyBox = StrategyFactory
                                    .GetStgyObject(Strategy.Box, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkCallButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeCallButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkCallButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeCallButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkCallButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeCallButterfly, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkCallCondor = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeCallCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkCallCondor = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeCallCondor, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkCallCondor = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeCallCondor, item.Value.CallToken, comobj);
                                stgyMaster.StgyCallLadder = StrategyFactory
                                    .GetStgyObject(Strategy.CallLadder, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1stkCallSpread = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikeCallSpread, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2stkCallSpread = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikeCallSpread, item.Value.CallToken, comobj);
                                stgyMaster.Stgy3stkCallSpread = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikeCallSpread, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1by2CallRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.CallSpread1by2, item.Value.CallToken, comobj);
                                stgyMaster.Stgy1by3CallRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.CallSpread1by3, item.Value.CallToken, comobj);
                                stgyMaster.Stgy2by3CallRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.CallSpread2by3, item.Value.CallToken, comobj);
                                stgyMaster.StgySyntheticCall = StrategyFactory
                                    .GetStgyObject(Strategy.SyntheticCall, item.Value.CallToken, comobj);

                                stgyMaster.Stgy1stkPutButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikePutButterfly, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkPutButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikePutButterfly, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkPutButterfly = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikePutButterfly, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1stkPutCondor = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikePutCondor, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkPutCondor = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikePutCondor, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkPutCondor = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikePutCondor, item.Value.PutToken, comobj);
                                stgyMaster.StgyPutLadder = StrategyFactory
                                    .GetStgyObject(Strategy.PutLadder, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1stkPutSpread = StrategyFactory
                                    .GetStgyObject(Strategy.OneStrikePutSpread, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2stkPutSpread = StrategyFactory
                                    .GetStgyObject(Strategy.TwoStrikePutSpread, item.Value.PutToken, comobj);
                                stgyMaster.Stgy3stkPutSpread = StrategyFactory
                                    .GetStgyObject(Strategy.ThreeStrikePutSpread, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1by2PutRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.PutSpread1by2, item.Value.PutToken, comobj);
                                stgyMaster.Stgy1by3PutRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.PutSpread1by3, item.Value.PutToken, comobj);
                                stgyMaster.Stgy2by3PutRatioSpread = StrategyFactory
                                    .GetStgyObject(Strategy.PutSpread2by3, item.Value.PutToken, comobj);
                                stgyMaster.StgySyntheticPut = StrategyFactory
                                    .GetStgyObject(Strategy.SyntheticPut, item.Value.PutToken, comobj);


                                // Same store by pair id. Both branches number pairs from 1, so
                                // their runs write into the same id keys.
                                if (comobj.KCallPutPairIdvStgyMaster.ContainsKey(item.Value.CallputPairId))
                                {
                                    comobj.KCallPutPairIdvStgyMaster.AddOrUpdate(item.Value.CallputPairId, stgyMaster);
                                }
                                else
                                {
                                    comobj.KCallPutPairIdvStgyMaster[item.Value.CallputPairId] = stgyMaster;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so the caller gets no sign that the
                // load stopped early.
                Logger.Logger.LogError(e);
            }
        }

    }
}
