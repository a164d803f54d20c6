/*
 * Fills the underlying and expiry selectors of the option chain from in-memory scrip masters, and
 * builds the rows the chain grid shows. FillExpairyCombo uses flagCurrency to pick either the
 * derivative master or the currency master. It moves itself onto the UI thread and then binds
 * sorted exchange names and upcoming expiries. LoadExpiry refreshes only the expiry list, from the
 * derivative master. InsertRowInGrid turns each call/put pair into two Tick rows in
 * AdvanceOptionChainItems and one CStrategy row in StrategyCollection, and all three rows share
 * the strike-derived AdvanceOptionToken. FetchStgyMarketwatchItems reads AdvanceOptionChainItems
 * under a lock and converts the rows for a market watch; failures inside each try block are
 * logged, not rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Threading;
using System.Xml.Serialization;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Label = System.Windows.Controls.Label;
using MenuItem = System.Windows.Controls.MenuItem;
using Orientation = System.Windows.Controls.Orientation;
using UserControl = System.Windows.Controls.UserControl;



namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public partial class AdvanceOptionChainControl : UserControl
    {
        /// <summary>
        /// Can be called from any thread. Off the UI thread it queues itself with BeginInvoke and
        /// returns at once, so the combo boxes are only touched on the dispatcher thread, and a
        /// caller on another thread cannot expect the lists to be filled when the call returns.
        /// </summary>
        private void FillExpairyCombo()
        {
            try
            {
                if (Thread.CurrentThread != this.Dispatcher.Thread)
                {
                    // BeginInvoke posts this same method at Normal priority; when it runs on the
                    // dispatcher thread the check above fails and the else branch does the work.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)FillExpairyCombo);
                }
                else
                {
                    // flagCurrency selects the source: false reads nfScripMaster and true reads
                    // nfCurrencyScripMaster. Both branches then build the same two lists, sorted
                    // exchanges and upcoming expiry texts.
                    if (flagCurrency == false)
                    {
                        // Both sources are cleared before any parsing, so if a later step throws,
                        // the combos stay empty rather than keeping the previous lists.
                        cmbunderlying.ItemsSource = null;
                        cmbexpiry.ItemsSource = null;

                        // Exchange names are taken as they appear in the master, de-duplicated
                        // with Distinct, and sorted further down before binding.
                        List<string> E1 = nfScripMaster.Values.Select(obj => obj.Exchange).Distinct().ToList();

                        var tmpExpiry = new List<string>();
                        var tmpDateExpirty = new List<DateTime>();
                        // Distinct on the raw strings means each expiry text is parsed once, even
                        // when many scrips share it; null and empty strings are skipped by the two
                        // checks below.
                        foreach (var t in nfScripMaster.Values.Select(x => x.ExpiryDate).Distinct())
                        {
                            if (t != null)
                            {
                                if (t != "")
                                {
                                    // ParseExact with the invariant culture accepts only the exact
                                    // "dd MMM yyyy" shape with English month abbreviations. Any
                                    // other text throws FormatException, which jumps to the catch
                                    // and leaves both combos cleared.
                                    DateTime dt = DateTime.ParseExact(t, "dd MMM yyyy", CultureInfo.InvariantCulture);
                                    // DateTime.Now.Date is today at midnight, so an expiry that
                                    // falls today is still listed and only past expiries are
                                    // dropped.
                                    if (dt >= DateTime.Now.Date)
                                    {
                                        tmpDateExpirty.Add(dt);
                                    }
                                }
                            }
                        }

                        // Sorting the parsed DateTime values gives chronological order. Sorting
                        // the text instead would order by the day digits first, so day 02 of a
                        // later month would come before day 28 of an earlier one.
                        tmpDateExpirty.Sort();
                        foreach (DateTime t in tmpDateExpirty)
                        {
                                // ToString without a culture formats with the current culture,
                                // while the parse above used the invariant one, so month
                                // abbreviations follow the machine's culture settings.
                                tmpExpiry.Add(t.ToString("dd MMM yyyy"));

                        }


                        // Sorted in place so the underlying combo shows exchanges alphabetically
                        // instead of in master order.
                        E1.Sort();
                        cmbunderlying.ItemsSource = E1;
                        cmbexpiry.ItemsSource = tmpExpiry;
                    }
                    else
                    {
                        cmbunderlying.ItemsSource = null;
                        cmbexpiry.ItemsSource = null;

                        // In the currency branch, empty exchange strings are filtered out before
                        // de-duplication.
                        var E1 =
                            nfCurrencyScripMaster.Values.Where(y => y.Exchange != "").Select(obj => obj.Exchange).Distinct()
                                .ToList();

                        var tmpExpiry = new List<string>();
                        var tmpDateExpirty = new List<DateTime>();
                        // Empty expiry strings are removed in the query itself, so the loop only
                        // needs the null check before parsing.
                        foreach (var t in nfCurrencyScripMaster.Values.Where(y => y.ExpiryDate != "").Select(x => x.ExpiryDate).Distinct())
                        {
                            if (t != null)
                            {
                                // Same exact-format rule as the derivative branch: a malformed
                                // expiry throws, and both combos stay cleared.
                                DateTime dt = DateTime.ParseExact(t, "dd MMM yyyy", CultureInfo.InvariantCulture);
                                if (dt >= DateTime.Now.Date)
                                {
                                    tmpDateExpirty.Add(dt);
                                }
                            }
                        }

            
                        // Chronological sort, for the same reason as in the derivative branch.
                        tmpDateExpirty.Sort();
                        foreach (DateTime t in tmpDateExpirty)
                        {
                                tmpExpiry.Add(t.ToString("dd MMM yyyy"));
  
                        }
 
                        E1.Sort();
                        cmbunderlying.ItemsSource = E1;
                        cmbexpiry.ItemsSource = tmpExpiry;
                    }
                }
            }

            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Constants.CurrentLogPath, ex);
            }
        }

        /// <summary>
        /// Refreshes only the expiry combo, from nfScripMaster. It has no currency branch and no
        /// thread check, so it expects to run on the UI thread; WPF controls throw
        /// InvalidOperationException when touched from another thread, and that exception would
        /// land in the catch.
        /// </summary>
        public void LoadExpiry()
        {
            try
            {
                cmbexpiry.ItemsSource = null;
                var tmpDateExpirty = new List<DateTime>();

                var tmpExpiry = new List<string>();
             
                    // Only scrips with a non-empty exchange contribute expiries.
                    var dp1 = nfScripMaster.Values.Where(e => e.Exchange != "");

                    // The anonymous type compares by value, so Distinct removes repeated expiry
                    // strings. The OrderBy on the text only changes the iteration order, because
                    // the parsed dates are sorted again below.
                    foreach (var t in dp1.OrderBy(x => x.ExpiryDate).Select(x => new { x.ExpiryDate }).Distinct())
                    {
                        // There is no null or empty check here, so a scrip with a null or empty
                        // ExpiryDate makes ParseExact throw, and the combo stays empty after the
                        // catch.
                        DateTime dt = DateTime.ParseExact(t.ExpiryDate, "dd MMM yyyy", CultureInfo.InvariantCulture);

                        // Keeps today's and later expiries only, comparing against midnight of the
                        // current day.
                        if(dt>=DateTime.Now.Date)  tmpDateExpirty.Add(dt);
                    }
                    // Chronological sort of the parsed dates, so the text order from the query
                    // above does not decide the final list.
                    tmpDateExpirty.Sort();
                   
                    foreach (DateTime t in tmpDateExpirty)
                    {
                        tmpExpiry.Add(t.ToString("dd MMM yyyy"));

                    }

                    cmbexpiry.ItemsSource = tmpExpiry;
                
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Constants.CurrentLogPath, ex);
            }
        }


        /// <summary>
        /// Returns a snapshot of the chain's rows as MarketWatchItem objects. The lock on
        /// AdvanceOptionChainItems only keeps out other code that also locks that same collection
        /// object while the conversion runs.
        /// </summary>
        public List<MarketWatchItem> FetchStgyMarketwatchItems()
        {
            List<MarketWatchItem> lstMarketWatchItems = null;
            try
            {
                lock (AdvanceOptionChainItems)
                {
                    // ToList evaluates the Select immediately, so every ConvertToMarketWatchItem
                    // call happens inside the lock rather than later, when the caller enumerates.
                    lstMarketWatchItems = AdvanceOptionChainItems.Select(obj => obj.ConvertToMarketWatchItem()).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Constants.CurrentLogPath, ex);
            }
            // ToList returns another new list, so the caller can change it without affecting the
            // list built under the lock.
            return lstMarketWatchItems.ToList();
        }

        /// <summary>
        /// Inserts a call row, a put row and a strategy row
        /// in the grid for each of the given scrips
        /// </summary>
        /// <param name="multiplescrip"></param>
        /// <returns></returns>
        public bool InsertRowInGrid(List<dualScrip> multiplescrip)
        {
            // Returns false for an empty list or on any exception, and true once every pair has
            // been added. Nothing is rolled back, so rows for pairs processed before an exception
            // stay in both collections.
            try
            {
                if (multiplescrip.Count == 0)
                {
                    return false;
                }

                // Holds the call/put pair id for the current scrip. It is declared outside the
                // loop, so a scrip whose call token is in neither lookup keeps the id found for
                // the previous scrip, or 0 for the first one.
                int strtgy = 0;
                foreach (var t in multiplescrip)
                {



                    // scripCode1 is parsed to int for each lookup, and a non-numeric code throws
                    // FormatException, which makes the method return false. The call-token table
                    // is tried first; the put-token table is then searched with that same call
                    // token.
                    if (comobj.kcalltokenVcallputpair.ContainsKey(int.Parse(t.scripCode1)))
                    {
                        strtgy = comobj.KCallTokenVCallputpairId[int.Parse(t.scripCode1)];
                    }
                    else if (comobj.KPutTokenVCallputpairId.ContainsKey(int.Parse(t.scripCode1)))
                    {
                        strtgy = comobj.KPutTokenVCallputpairId[int.Parse(t.scripCode1)];
                    }

                    // The dictionary indexer throws KeyNotFoundException when there is no strategy
                    // master for the id, and that ends the whole insert with false.
                    var strgymster = comobj.KCallPutPairIdvStgyMaster[strtgy];
                    // The call row carries the call scrip code and call line item. Its
                    // AdvanceOptionToken comes from the strike and is the value that ties it to
                    // the put row and the strategy row built next.
                    var advancedOptionChainCallTick = new Tick(Convert.ToDouble(t.strikeprice))
                    {
                        Token = t.scripCode1,
                        LineItem = t.CallLineItem,
                        StrikePrice = t.strikeprice,
                        AdvanceOptionToken = t.strikeprice.ToInt()
                    };

                    AdvanceOptionChainItems.Add(advancedOptionChainCallTick);

                    // The put row gets the same strike and AdvanceOptionToken but the put scrip
                    // code and put line item, so each strike adds a call row followed by a put
                    // row.
                    var advancedOptionChainPutTick = new Tick(Convert.ToDouble(t.strikeprice))
                    {
                        Token = t.scripCode2,
                        LineItem = t.PutLineItem,
                        StrikePrice = t.strikeprice,
                        AdvanceOptionToken = t.strikeprice.ToInt()
                    };

                    AdvanceOptionChainItems.Add(advancedOptionChainPutTick);

                    // Copies the TT and LTT values of each predefined strategy in the pair's
                    // master onto one row, so a single strategy row holds all of them for this
                    // strike.
                    var advanceOptionchainStgy = new CStrategy
                    {
                        AdvanceOptionToken = t.strikeprice.ToInt(),
                        StrikeRate = Math.Round(t.StrikeRate, 2),
                        StraddleTT = strgymster.StgyStraddle.StrategyTT,
                        StripTT = strgymster.StgyStrip.StrategyTT,
                        StrapTT = strgymster.StgyStrap.StrategyTT,
                        Strike1StrangleTT = strgymster.Stgy1stkStrangle.StrategyTT,
                        Strike2StrangleTT = strgymster.Stgy2stkStrangle.StrategyTT,
                        Strike3StrangleTT = strgymster.Stgy3stkStrangle.StrategyTT,
                        Strike1GutsTT = strgymster.Stgy1stkGuts.StrategyTT,
                        Strike2GutsTT = strgymster.Stgy2stkGuts.StrategyTT,
                        Strike3GutsTT = strgymster.Stgy3stkGuts.StrategyTT,
                        Iron1strikeBFTT = strgymster.Stgy1stkIronButterfly.StrategyTT,
                        Iron2strikeBFTT = strgymster.Stgy2stkIronButterfly.StrategyTT,
                        Iron3strikeBFTT = strgymster.Stgy3stkIronButterfly.StrategyTT,
                        Iron1strikeCondorTT = strgymster.Stgy1stkIronCondor.StrategyTT,
                        Iron2strikeCondorTT = strgymster.Stgy2stkIronCondor.StrategyTT,
                        Iron3strikeCondorTT = strgymster.Stgy3stkIronCondor.StrategyTT,
                        ConversionReversalTT = strgymster.StgyConvRevsal.StrategyTT,
                        BoxTT = strgymster.StgyBox.StrategyTT,
                        Call1strikeBFTT = strgymster.Stgy1stkCallButterfly.StrategyTT,
                        Call2strikeBFTT = strgymster.Stgy2stkCallButterfly.StrategyTT,
                        Call3strikeBFTT = strgymster.Stgy3stkCallButterfly.StrategyTT,
                        Call1strikeCondorTT = strgymster.Stgy1stkCallCondor.StrategyTT,
                        Call2strikeCondorTT = strgymster.Stgy2stkCallCondor.StrategyTT,
                        Call3strikeCondorTT = strgymster.Stgy3stkCallCondor.StrategyTT,
                        CallLadderTT = strgymster.StgyCallLadder.StrategyTT,
                        Strike1BullSpreadTT = strgymster.Stgy1stkCallSpread.StrategyTT,
                        Strike2BullSpreadTT = strgymster.Stgy2stkCallSpread.StrategyTT,
                        Strike3BullSpreadTT = strgymster.Stgy3stkCallSpread.StrategyTT,
                        CallRatio1by2TT = strgymster.Stgy1by2CallRatioSpread.StrategyTT,
                        CallRatio1by3TT = strgymster.Stgy1by3CallRatioSpread.StrategyTT,
                        CallRatio2by3TT = strgymster.Stgy2by3CallRatioSpread.StrategyTT,
                        SyntheticCallTT = strgymster.StgySyntheticCall.StrategyTT,
                        Strike1BFTT = strgymster.Stgy1stkPutButterfly.StrategyTT,
                        Strike2BFTT = strgymster.Stgy2stkPutButterfly.StrategyTT,
                        Strike3BFTT = strgymster.Stgy3stkPutButterfly.StrategyTT,
                        Strike1CondorTT = strgymster.Stgy1stkPutCondor.StrategyTT,
                        Strike2CondorTT = strgymster.Stgy2stkPutCondor.StrategyTT,
                        Strike3CondorTT = strgymster.Stgy3stkPutCondor.StrategyTT,
                        PutLadderTT = strgymster.StgyPutLadder.StrategyTT,
                        Strike1BearSpreadTT = strgymster.Stgy1stkPutSpread.StrategyTT,
                        Strike2BearSpreadTT = strgymster.Stgy2stkPutSpread.StrategyTT,
                        Strike3BearSpreadTT = strgymster.Stgy3stkPutSpread.StrategyTT,
                        PutRatio1by2TT = strgymster.Stgy1by2PutRatioSpread.StrategyTT,
                        PutRatio1by3TT = strgymster.Stgy1by3PutRatioSpread.StrategyTT,
                        PutRatio2by3TT = strgymster.Stgy2by3PutRatioSpread.StrategyTT,
                        SyntheticPutTT = strgymster.StgySyntheticPut.StrategyTT,
                        #region 
                        StraddleLTT = strgymster.StgyStraddle.StrategyLTT,
                        StripLTT = strgymster.StgyStrip.StrategyLTT,
                        StrapLTT = strgymster.StgyStrap.StrategyLTT,
                        Strike1StrangleLTT = strgymster.Stgy1stkStrangle.StrategyLTT,
                        Strike2StrangleLTT = strgymster.Stgy2stkStrangle.StrategyLTT,
                        Strike3StrangleLTT = strgymster.Stgy3stkStrangle.StrategyLTT,
                        Strike1GutsLTT = strgymster.Stgy1stkGuts.StrategyLTT,
                        Strike2GutsLTT = strgymster.Stgy2stkGuts.StrategyLTT,
                        Strike3GutsLTT = strgymster.Stgy3stkGuts.StrategyLTT,
                        Iron1strikeBFLTT = strgymster.Stgy1stkIronButterfly.StrategyLTT,
                        Iron2strikeBFLTT = strgymster.Stgy2stkIronButterfly.StrategyLTT,
                        Iron3strikeBFLTT = strgymster.Stgy3stkIronButterfly.StrategyLTT,
                        Iron1strikeCondorLTT = strgymster.Stgy1stkIronCondor.StrategyLTT,
                        Iron2strikeCondorLTT = strgymster.Stgy2stkIronCondor.StrategyLTT,
                        Iron3strikeCondorLTT = strgymster.Stgy3stkIronCondor.StrategyLTT,
                        ConversionReversalLTT = strgymster.StgyConvRevsal.StrategyLTT,
                        BoxLTT = strgymster.StgyBox.StrategyLTT,
                        Call1strikeBFLTT = strgymster.Stgy1stkCallButterfly.StrategyLTT,
                        Call2strikeBFLTT = strgymster.Stgy2stkCallButterfly.StrategyLTT,
                        Call3strikeBFLTT = strgymster.Stgy3stkCallButterfly.StrategyLTT,
                        Call1strikeCondorLTT = strgymster.Stgy1stkCallCondor.StrategyLTT,
                        Call2strikeCondorLTT = strgymster.Stgy2stkCallCondor.StrategyLTT,
                        Call3strikeCondorLTT = strgymster.Stgy3stkCallCondor.StrategyLTT,
                        CallLadderLTT = strgymster.StgyCallLadder.StrategyLTT,
                        Strike1BullSpreadLTT = strgymster.Stgy1stkCallSpread.StrategyLTT,
                        Strike2BullSpreadLTT = strgymster.Stgy2stkCallSpread.StrategyLTT,
                        Strike3BullSpreadLTT = strgymster.Stgy3stkCallSpread.StrategyLTT,
                        CallRatio1by2LTT = strgymster.Stgy1by2CallRatioSpread.StrategyLTT,
                        CallRatio1by3LTT = strgymster.Stgy1by3CallRatioSpread.StrategyLTT,
                        CallRatio2by3LTT = strgymster.Stgy2by3CallRatioSpread.StrategyLTT,
                        SyntheticCallLTT = strgymster.StgySyntheticCall.StrategyLTT,
                        Strike1BFLTT = strgymster.Stgy1stkPutButterfly.StrategyLTT,
                        Strike2BFLTT = strgymster.Stgy2stkPutButterfly.StrategyLTT,
                        Strike3BFLTT = strgymster.Stgy3stkPutButterfly.StrategyLTT,
                        Strike1CondorLTT = strgymster.Stgy1stkPutCondor.StrategyLTT,
                        Strike2CondorLTT = strgymster.Stgy2stkPutCondor.StrategyLTT,
                        Strike3CondorLTT = strgymster.Stgy3stkPutCondor.StrategyLTT,
                        PutLadderLTT = strgymster.StgyPutLadder.StrategyLTT,
                        Strike1BearSpreadLTT = strgymster.Stgy1stkPutSpread.StrategyLTT,
                        Strike2BearSpreadLTT = strgymster.Stgy2stkPutSpread.StrategyLTT,
                        Strike3BearSpreadLTT = strgymster.Stgy3stkPutSpread.StrategyLTT,
                        PutRatio1by2LTT = strgymster.Stgy1by2PutRatioSpread.StrategyLTT,
                        PutRatio1by3LTT = strgymster.Stgy1by3PutRatioSpread.StrategyLTT,
                        PutRatio2by3LTT = strgymster.Stgy2by3PutRatioSpread.StrategyLTT,
                        SyntheticPutLTT = strgymster.StgySyntheticPut.StrategyLTT
                        #endregion
                    };




                    // Custom strategies are matched by comparing each holder's name with the
                    // Header text of SD, TD and UD. A match fills the custom straddle, strangle or
                    // gut fields for this pair, and a later holder with the same name overwrites
                    // an earlier one. A matching holder that lacks this pair id throws
                    // KeyNotFoundException, and the method returns false.
                    foreach (var strgyholder in comobj.KcustomstgyidVCustomstgyholder.Values)
                    {
                        if (strgyholder.CustomstgyName == SD.Header.ToString())
                        {
                            advanceOptionchainStgy.CustomStraddleTT =
                                strgyholder.kcallputidvsCustomstgy[strtgy].StrategyTT;
                            advanceOptionchainStgy.CustomStraddleLTT =
                                strgyholder.kcallputidvsCustomstgy[strtgy].StrategyLTT;
                        }
                        else if (strgyholder.CustomstgyName == TD.Header.ToString())
                        {
                            advanceOptionchainStgy.CustomStrangleTT =
                                strgyholder.kcallputidvsCustomstgy[strtgy].StrategyTT;
                            advanceOptionchainStgy.CustomStrangleLTT =
                                strgyholder.kcallputidvsCustomstgy[strtgy].StrategyLTT;
                        }
                        else if (strgyholder.CustomstgyName == UD.Header.ToString())
                        {
                            advanceOptionchainStgy.CustomGutTT = strgyholder.kcallputidvsCustomstgy[strtgy].StrategyTT;
                            advanceOptionchainStgy.CustomGutLTT =
                                strgyholder.kcallputidvsCustomstgy[strtgy].StrategyLTT;

                        }
                    }

                    // Price snapshots and their final P&L counterparts are set explicitly to zero
                    // for each new row.
                    advanceOptionchainStgy.CallPriceAtInstance = 0.0;
                    advanceOptionchainStgy.PutPriceAtInstance = 0.0;
                    advanceOptionchainStgy.CallPriceAtInstanceFinalPL = 0.0;
                    advanceOptionchainStgy.PutPriceAtInstanceFinalPL = 0.0;

                    // Every average P&L field, for the predefined strategies on both the call and
                    // put sides, starts at zero.
                    advanceOptionchainStgy.AvgStraddlePL = 0.0;
                    advanceOptionchainStgy.AvgStripPL = 0.0;
                    advanceOptionchainStgy.AvgStrapPL = 0.0;
                    advanceOptionchainStgy.AvgStrangle1PL = 0.0;
                    advanceOptionchainStgy.AvgStrangle2PL = 0.0;
                    advanceOptionchainStgy.AvgStrangle3PL = 0.0;
                    advanceOptionchainStgy.AvgGut1PL = 0.0;
                    advanceOptionchainStgy.AvgGut2PL = 0.0;
                    advanceOptionchainStgy.AvgGut3PL = 0.0;
                    advanceOptionchainStgy.AvgIronButterfly1PL = 0.0;
                    advanceOptionchainStgy.AvgIronButterfly2PL = 0.0;
                    advanceOptionchainStgy.AvgIronButterfly3PL = 0.0;
                    advanceOptionchainStgy.AvgIronCondor1PL = 0.0;
                    advanceOptionchainStgy.AvgIronCondor2PL = 0.0;
                    advanceOptionchainStgy.AvgIronCondor3PL = 0.0;
                    advanceOptionchainStgy.AvgConvRevsalPL = 0.0;
                    advanceOptionchainStgy.AvgBoxPL = 0.0;
                    advanceOptionchainStgy.AvgCallButterfly1PL = 0.0;
                    advanceOptionchainStgy.AvgCallButterfly2PL = 0.0;
                    advanceOptionchainStgy.AvgCallButterfly3PL = 0.0;
                    advanceOptionchainStgy.AvgCallCondor1PL = 0.0;
                    advanceOptionchainStgy.AvgCallCondor2PL = 0.0;
                    advanceOptionchainStgy.AvgCallCondor3PL = 0.0;
                    advanceOptionchainStgy.AvgCallLadderPL = 0.0;
                    advanceOptionchainStgy.AvgCallSpread1PL = 0.0;
                    advanceOptionchainStgy.AvgCallSpread2PL = 0.0;
                    advanceOptionchainStgy.AvgCallSpread3PL = 0.0;
                    advanceOptionchainStgy.AvgCallRatioSpread1PL = 0.0;
                    advanceOptionchainStgy.AvgCallRatioSpread2PL = 0.0;
                    advanceOptionchainStgy.AvgCallRatioSpread3PL = 0.0;
                    advanceOptionchainStgy.AvgSynthetic1PL = 0.0;
                    advanceOptionchainStgy.AvgPutButterfly1PL = 0.0;
                    advanceOptionchainStgy.AvgPutButterfly2PL = 0.0;
                    advanceOptionchainStgy.AvgPutButterfly3PL = 0.0;
                    advanceOptionchainStgy.AvgPutCondor1PL = 0.0;
                    advanceOptionchainStgy.AvgPutCondor2PL = 0.0;
                    advanceOptionchainStgy.AvgPutCondor3PL = 0.0;
                    advanceOptionchainStgy.AvgPutLadderPL = 0.0;
                    advanceOptionchainStgy.AvgPutSpread1PL = 0.0;
                    advanceOptionchainStgy.AvgPutSpread2PL = 0.0;
                    advanceOptionchainStgy.AvgPutSpread3PL = 0.0;
                    advanceOptionchainStgy.AvgPutRatioSpread1PL = 0.0;
                    advanceOptionchainStgy.AvgPutRatioSpread2PL = 0.0;
                    advanceOptionchainStgy.AvgPutRatioSpread3PL = 0.0;
                    advanceOptionchainStgy.AvgSynthetic2PL = 0.0;

                    advanceOptionchainStgy.CallDelta = "Delta".ToDouble();
                    advanceOptionchainStgy.CallTheta = 0.0;
                    advanceOptionchainStgy.CallGamma = 0.0;
                    advanceOptionchainStgy.CallVega = 0.0;
                    advanceOptionchainStgy.CallIV = 0.0;
                    advanceOptionchainStgy.CallOI = 0.0;
                    advanceOptionchainStgy.CallInstanceOI = 0;
                    advanceOptionchainStgy.CallBEPrice = 0.0;
                    advanceOptionchainStgy.CallOvernightPrice = 0.0;
                    advanceOptionchainStgy.CallVola_of_Vola = 0.0;
                    advanceOptionchainStgy.CallNormal_IV = 0.0;
                    advanceOptionchainStgy.CallClock_Quote_Time = 0;
                    advanceOptionchainStgy.CallVolume = 0.0;
                    advanceOptionchainStgy.CallDailyRealVola = 0;
                    advanceOptionchainStgy.CallDailyTargetVola = 0;
                    advanceOptionchainStgy.CallLastTradedQuantity = 0;
                    advanceOptionchainStgy.CallRho = 0.0;

                    // The put side is initialised the same way as the call side, including
                    // PutDelta's start value.
                    advanceOptionchainStgy.PutDelta = "Delta".ToDouble();
                    advanceOptionchainStgy.PutTheta = 0.0;
                    advanceOptionchainStgy.PutGamma = 0.0;
                    advanceOptionchainStgy.PutVega = 0.0;
                    advanceOptionchainStgy.PutIV = 0.0;
                    advanceOptionchainStgy.PutOI = 0.0;
                    advanceOptionchainStgy.PutInstanceOI = 0;
                    advanceOptionchainStgy.PutBEPrice = 0.0;
                    advanceOptionchainStgy.PutOvernightPrice = 0.0;
                    advanceOptionchainStgy.PutVola_of_Vola = 0.0;
                    advanceOptionchainStgy.PutNormal_IV = 0.0;
                    advanceOptionchainStgy.PutClock_Quote_Time = 0;
                    advanceOptionchainStgy.PutVolume = 0.0;
                    advanceOptionchainStgy.PutDailyRealVola = 0;
                    advanceOptionchainStgy.PutDailyTargetVola = 0;
                    advanceOptionchainStgy.PutLastTradedQuantity = 0;
                    advanceOptionchainStgy.PutRho = 0.0;

                    // The strategy row keeps both scrip codes as ints, alongside the
                    // AdvanceOptionToken it shares with the two ticks. scripCode2 is parsed only
                    // here, so a non-numeric put code fails after both ticks for this pair have
                    // already been added.
                    advanceOptionchainStgy.CallToken = int.Parse(t.scripCode1);
                    advanceOptionchainStgy.PutToken = int.Parse(t.scripCode2);

                    // StrategyCollection gains one row per pair, added after that pair's two tick
                    // rows.
                    StrategyCollection.Add(advanceOptionchainStgy);


                }
            }
            catch (Exception e)
            {
                // The exception is logged to the current log path, and false tells the caller the
                // insert did not finish; rows added for earlier pairs are not removed.
                Logger.Logger.LogWrite(Constants.CurrentLogPath, e);
                return false;
            }

            return true;
        }

    }
}
