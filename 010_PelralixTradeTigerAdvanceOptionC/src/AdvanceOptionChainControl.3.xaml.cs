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
        private void FillExpairyCombo()
        {
            try
            {
                if (Thread.CurrentThread != this.Dispatcher.Thread)
                {
                    // Scrip-master updates can arrive off the UI thread. This re-queues the whole
                    // method on the dispatcher, and the combos may only be touched from that
                    // thread. BeginInvoke returns at once, so the caller never waits for the
                    // combos to be filled.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)FillExpairyCombo);
                }
                else
                {
                    // The futures-and-options master and the currency master fill the same two
                    // combos. flagCurrency chooses which source is shown.
                    if (flagCurrency == false)
                    {
                        // Both sources are detached first, so a failure part way through leaves
                        // the pickers empty rather than half from the previous source.
                        cmbunderlying.ItemsSource = null;
                        cmbexpiry.ItemsSource = null;

                        // Distinct exchanges taken from every contract in the master. They are
                        // sorted before binding.
                        List<string> E1 = nfScripMaster.Values.Select(obj => obj.Exchange).Distinct().ToList();

                        var tmpExpiry = new List<string>();
                        var tmpDateExpirty = new List<DateTime>();
                        // Distinct is applied before parsing, so each expiry string is parsed only
                        // once even when many strikes share it.
                        foreach (var t in nfScripMaster.Values.Select(x => x.ExpiryDate).Distinct())
                        {
                            if (t != null)
                            {
                                if (t != "")
                                {
                                    // The expiry text must be exactly "dd MMM yyyy" with English
                                    // month abbreviations. Any other form throws FormatException,
                                    // which the outer catch logs. Because both combos were cleared
                                    // above, they are then left with no items.
                                    DateTime dt = DateTime.ParseExact(t, "dd MMM yyyy", CultureInfo.InvariantCulture);
                                    // Comparing against today's date with no time part keeps
                                    // contracts that expire today in the list.
                                    if (dt >= DateTime.Now.Date)
                                    {
                                        tmpDateExpirty.Add(dt);
                                    }
                                }
                            }
                        }

                        // Sorting the DateTime values gives calendar order. Sorting the day-first
                        // strings would order them by day number and ignore the month and year.
                        tmpDateExpirty.Sort();
                        foreach (DateTime t in tmpDateExpirty)
                        {
                                tmpExpiry.Add(t.ToString("dd MMM yyyy"));

                        }


                        E1.Sort();
                        cmbunderlying.ItemsSource = E1;
                        cmbexpiry.ItemsSource = tmpExpiry;
                    }
                    else
                    {
                        cmbunderlying.ItemsSource = null;
                        cmbexpiry.ItemsSource = null;

                        // The currency branch drops blank exchange names and blank expiries in the
                        // query itself. Null expiries are still skipped inside the loop.
                        var E1 =
                            nfCurrencyScripMaster.Values.Where(y => y.Exchange != "").Select(obj => obj.Exchange).Distinct()
                                .ToList();

                        var tmpExpiry = new List<string>();
                        var tmpDateExpirty = new List<DateTime>();
                        foreach (var t in nfCurrencyScripMaster.Values.Where(y => y.ExpiryDate != "").Select(x => x.ExpiryDate).Distinct())
                        {
                            if (t != null)
                            {
                                DateTime dt = DateTime.ParseExact(t, "dd MMM yyyy", CultureInfo.InvariantCulture);
                                if (dt >= DateTime.Now.Date)
                                {
                                    tmpDateExpirty.Add(dt);
                                }
                            }
                        }

            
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
                // Errors are logged and swallowed, so callers cannot tell whether the combos were
                // filled.
                Logger.Logger.LogWrite(CommonVariables.ErrorLogPath, ex);
            }
        }

        /// <summary>
        /// Always reads the futures-and-options master, whatever flagCurrency is set to. Only the
        /// expiry picker is rebuilt, and the exchange picker is left as it is.
        /// </summary>
        public void LoadExpiry()
        {
            try
            {
                cmbexpiry.ItemsSource = null;
                var tmpDateExpirty = new List<DateTime>();

                var tmpExpiry = new List<string>();
             
                    // Contracts with a blank exchange are excluded. The expiry of a remaining
                    // contract must still parse, and a blank or null value throws and is logged,
                    // leaving the picker empty.
                    var dp1 = nfScripMaster.Values.Where(e => e.Exchange != "");

                    // The string OrderBy does not fix the final order. The DateTime sort below
                    // does. Distinct on the anonymous type compares by ExpiryDate value, so
                    // repeated expiries collapse into one.
                    foreach (var t in dp1.OrderBy(x => x.ExpiryDate).Select(x => new { x.ExpiryDate }).Distinct())
                    {
                        DateTime dt = DateTime.ParseExact(t.ExpiryDate, "dd MMM yyyy", CultureInfo.InvariantCulture);

                        if(dt>=DateTime.Now.Date)  tmpDateExpirty.Add(dt);
                    }
                    tmpDateExpirty.Sort();
                   
                    foreach (DateTime t in tmpDateExpirty)
                    {
                        tmpExpiry.Add(t.ToString("dd MMM yyyy"));

                    }

                    cmbexpiry.ItemsSource = tmpExpiry;
                
            }
            catch (Exception ex)
            {
                // As above, a failure here only leaves the expiry picker empty.
                Logger.Logger.LogWrite(CommonVariables.ErrorLogPath, ex);
            }
        }


        public List<MarketWatchItem> FetchStgyMarketwatchItems()
        {
            List<MarketWatchItem> lstMarketWatchItems = null;
            try
            {
                // The collection is locked while it is projected, so rows added or removed by
                // other threads cannot change it during the enumeration.
                lock (AdvanceOptionChainItems)
                {
                    lstMarketWatchItems = AdvanceOptionChainItems.Select(obj => obj.ConvertToMarketWatchItem()).ToList();
                }
            }
            catch (Exception ex)
            {
                // Errors while building the list are logged here. The list is then copied once
                // more before it is returned.
                Logger.Logger.LogWrite(CommonVariables.ErrorLogPath, ex);
            }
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
            try
            {
                // An empty list returns false and adds nothing. A failure during the loop also
                // returns false, but rows for scrips already handled, and any call or put rows of
                // the failing scrip, stay in the collections.
                if (multiplescrip.Count == 0)
                {
                    return false;
                }

                int strtgy = 0;
                foreach (var t in multiplescrip)
                {



                    // The pair id is looked up by the call token, first among the call tokens and
                    // then in the put-token map. If neither holds the token, strtgy keeps its
                    // value from the previous scrip, or 0 for the first scrip.
                    if (comobj.kcalltokenVcallputpair.Contains(int.Parse(t.CallTokenString)))
                    {
                        strtgy = comobj.KCallTokenVCallputpairId[int.Parse(t.CallTokenString)];
                    }
                    else if (comobj.KPutTokenVCallputpairId.ContainsKey(int.Parse(t.CallTokenString)))
                    {
                        strtgy = comobj.KPutTokenVCallputpairId[int.Parse(t.CallTokenString)];
                    }

                    // The dictionary indexer throws KeyNotFoundException when no strategy master
                    // exists for the pair id. That exception ends the loop through the catch
                    // below.
                    var strgymster = comobj.KCallPutPairIdvStgyMaster[strtgy];
                    // The call, put and strategy rows all carry the strike as an integer in
                    // AdvanceOptionToken, and that shared value is what ties the three rows of one
                    // strike together. The integer is produced by ToInt, whose rounding is not
                    // shown here.
                    var advancedOptionChainCallTick = new Tick(Convert.ToDouble(t.StrikePrice))
                    {
                        Token = t.CallTokenString,
                        LineItem = t.CallLineItem,
                        StrikePrice = t.StrikePrice,
                        AdvanceOptionToken = t.StrikePrice.ToInt()
                    };

                    // The call row is added before the put row, so the two appear in this order
                    // for each strike.
                    AdvanceOptionChainItems.Add(advancedOptionChainCallTick);

                    var advancedOptionChainPutTick = new Tick(Convert.ToDouble(t.StrikePrice))
                    {
                        Token = t.PutTokenString,
                        LineItem = t.PutLineItem,
                        StrikePrice = t.StrikePrice,
                        AdvanceOptionToken = t.StrikePrice.ToInt()
                    };

                    AdvanceOptionChainItems.Add(advancedOptionChainPutTick);

                    var advanceOptionchainStgy = new CStrategy
                    {
                        AdvanceOptionToken = t.StrikePrice.ToInt(),
                        StrikeRate = Math.Round(t.StrikeRate, 2),
                        Straddle = strgymster.StgyStraddle.ToUpper(),
                        Strip = strgymster.StgyStrip.ToUpper(),
                        Strap = strgymster.StgyStrap.ToUpper(),
                        Strangle1 = strgymster.Stgy1stkStrangle.ToUpper(),
                        Strangle2 = strgymster.Stgy2stkStrangle.ToUpper(),
                        Strangle3 = strgymster.Stgy3stkStrangle.ToUpper(),
                        Gut1 = strgymster.Stgy1stkGuts.ToUpper(),
                        Gut2 = strgymster.Stgy2stkGuts.ToUpper(),
                        Gut3 = strgymster.Stgy3stkGuts.ToUpper(),
                        IronButterfly1 = strgymster.Stgy1stkIronButterfly.ToUpper(),
                        IronButterfly2 = strgymster.Stgy2stkIronButterfly.ToUpper(),
                        IronButterfly3 = strgymster.Stgy3stkIronButterfly.ToUpper(),
                        IronCondor1 = strgymster.Stgy1stkIronCondor.ToUpper(),
                        IronCondor2 = strgymster.Stgy2stkIronCondor.ToUpper(),
                        IronCondor3 = strgymster.Stgy3stkIronCondor.ToUpper(),
                        ConvRevsal = strgymster.StgyConvRevsal.ToUpper(),
                        Box = strgymster.StgyBox.ToUpper(),
                        CallButterfly1 = strgymster.Stgy1stkCallButterfly.ToUpper(),
                        CallButterfly2 = strgymster.Stgy2stkCallButterfly.ToUpper(),
                        CallButterfly3 = strgymster.Stgy3stkCallButterfly.ToUpper(),
                        CallCondor1 = strgymster.Stgy1stkCallCondor.ToUpper(),
                        CallCondor2 = strgymster.Stgy2stkCallCondor.ToUpper(),
                        CallCondor3 = strgymster.Stgy3stkCallCondor.ToUpper(),
                        CallLadder = strgymster.StgyCallLadder.ToUpper(),
                        CallSpread1 = strgymster.Stgy1stkCallSpread.ToUpper(),
                        CallSpread2 = strgymster.Stgy2stkCallSpread.ToUpper(),
                        CallSpread3 = strgymster.Stgy3stkCallSpread.ToUpper(),
                        CallRatioSpread1 = strgymster.Stgy1by2CallRatioSpread.ToUpper(),
                        CallRatioSpread2 = strgymster.Stgy1by3CallRatioSpread.ToUpper(),
                        CallRatioSpread3 = strgymster.Stgy2by3CallRatioSpread.ToUpper(),
                        SyntheticCall = strgymster.StgySyntheticCall.ToUpper(),
                        PutButterfly1 = strgymster.Stgy1stkPutButterfly.ToUpper(),
                        PutButterfly2 = strgymster.Stgy2stkPutButterfly.ToUpper(),
                        PutButterfly3 = strgymster.Stgy3stkPutButterfly.ToUpper(),
                        PutCondor1 = strgymster.Stgy1stkPutCondor.ToUpper(),
                        PutCondor2 = strgymster.Stgy2stkPutCondor.ToUpper(),
                        PutCondor3 = strgymster.Stgy3stkPutCondor.ToUpper(),
                        PutLadder = strgymster.StgyPutLadder.ToUpper(),
                        PutSpread1 = strgymster.Stgy1stkPutSpread.ToUpper(),
                        PutSpread2 = strgymster.Stgy2stkPutSpread.ToUpper(),
                        PutSpread3 = strgymster.Stgy3stkPutSpread.ToUpper(),
                        PutRatioSpread1 = strgymster.Stgy1by2PutRatioSpread.ToUpper(),
                        PutRatioSpread2 = strgymster.Stgy1by3PutRatioSpread.ToUpper(),
                        PutRatioSpread3 = strgymster.Stgy2by3PutRatioSpread.ToUpper(),
                        SyntheticPut = strgymster.StgySyntheticPut.ToUpper(),
                        #region 
                        StraddleLTT = strgymster.StgyStraddle.GetLtt(),
                        StripLTT = strgymster.StgyStrip.GetLtt(),
                        StrapLTT = strgymster.StgyStrap.GetLtt(),
                        Strangle1LTT = strgymster.Stgy1stkStrangle.GetLtt(),
                        Strangle2LTT = strgymster.Stgy2stkStrangle.GetLtt(),
                        Strangle3LTT = strgymster.Stgy3stkStrangle.GetLtt(),
                        Gut1LTT = strgymster.Stgy1stkGuts.GetLtt(),
                        Gut2LTT = strgymster.Stgy2stkGuts.GetLtt(),
                        Gut3LTT = strgymster.Stgy3stkGuts.GetLtt(),
                        IronButterfly1LTT = strgymster.Stgy1stkIronButterfly.GetLtt(),
                        IronButterfly2LTT = strgymster.Stgy2stkIronButterfly.GetLtt(),
                        IronButterfly3LTT = strgymster.Stgy3stkIronButterfly.GetLtt(),
                        IronCondor1LTT = strgymster.Stgy1stkIronCondor.GetLtt(),
                        IronCondor2LTT = strgymster.Stgy2stkIronCondor.GetLtt(),
                        IronCondor3LTT = strgymster.Stgy3stkIronCondor.GetLtt(),
                        ConvRevsalLTT = strgymster.StgyConvRevsal.GetLtt(),
                        BoxLTT = strgymster.StgyBox.GetLtt(),
                        CallButterfly1LTT = strgymster.Stgy1stkCallButterfly.GetLtt(),
                        CallButterfly2LTT = strgymster.Stgy2stkCallButterfly.GetLtt(),
                        CallButterfly3LTT = strgymster.Stgy3stkCallButterfly.GetLtt(),
                        CallCondor1LTT = strgymster.Stgy1stkCallCondor.GetLtt(),
                        CallCondor2LTT = strgymster.Stgy2stkCallCondor.GetLtt(),
                        CallCondor3LTT = strgymster.Stgy3stkCallCondor.GetLtt(),
                        CallLadderLTT = strgymster.StgyCallLadder.GetLtt(),
                        CallSpread1LTT = strgymster.Stgy1stkCallSpread.GetLtt(),
                        CallSpread2LTT = strgymster.Stgy2stkCallSpread.GetLtt(),
                        CallSpread3LTT = strgymster.Stgy3stkCallSpread.GetLtt(),
                        CallRatioSpread1LTT = strgymster.Stgy1by2CallRatioSpread.GetLtt(),
                        CallRatioSpread2LTT = strgymster.Stgy1by3CallRatioSpread.GetLtt(),
                        CallRatioSpread3LTT = strgymster.Stgy2by3CallRatioSpread.GetLtt(),
                        SyntheticCallLTT = strgymster.StgySyntheticCall.GetLtt(),
                        PutButterfly1LTT = strgymster.Stgy1stkPutButterfly.GetLtt(),
                        PutButterfly2LTT = strgymster.Stgy2stkPutButterfly.GetLtt(),
                        PutButterfly3LTT = strgymster.Stgy3stkPutButterfly.GetLtt(),
                        PutCondor1LTT = strgymster.Stgy1stkPutCondor.GetLtt(),
                        PutCondor2LTT = strgymster.Stgy2stkPutCondor.GetLtt(),
                        PutCondor3LTT = strgymster.Stgy3stkPutCondor.GetLtt(),
                        PutLadderLTT = strgymster.StgyPutLadder.GetLtt(),
                        PutSpread1LTT = strgymster.Stgy1stkPutSpread.GetLtt(),
                        PutSpread2LTT = strgymster.Stgy2stkPutSpread.GetLtt(),
                        PutSpread3LTT = strgymster.Stgy3stkPutSpread.GetLtt(),
                        PutRatioSpread1LTT = strgymster.Stgy1by2PutRatioSpread.GetLtt(),
                        PutRatioSpread2LTT = strgymster.Stgy1by3PutRatioSpread.GetLtt(),
                        PutRatioSpread3LTT = strgymster.Stgy2by3PutRatioSpread.GetLtt(),
                        SyntheticPutLTT = strgymster.StgySyntheticPut.GetLtt()
                        #endregion
                    };




                    // A custom strategy is matched to a column set by comparing its name with the
                    // Header text of SD, TD or UD. Its values are then read for the current pair
                    // id, and that lookup throws if the holder has no entry for strtgy.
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

                    // Instance prices, P&L averages and Greeks start at zero. A new strike
                    // therefore shows no carried-over values until live ticks fill them.
                    advanceOptionchainStgy.CallPriceAtInstance = 0.0;
                    advanceOptionchainStgy.PutPriceAtInstance = 0.0;
                    advanceOptionchainStgy.CallPriceAtInstanceFinalPL = 0.0;
                    advanceOptionchainStgy.PutPriceAtInstanceFinalPL = 0.0;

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

                    // The tokens are parsed again as integers. A non-numeric token throws
                    // FormatException, which is caught and makes the method return false.
                    advanceOptionchainStgy.CallToken = int.Parse(t.CallTokenString);
                    advanceOptionchainStgy.PutToken = int.Parse(t.PutTokenString);

                    // The strategy row is added only after all of its fields are set, so the grid
                    // never sees a partly built row.
                    StrategyCollection.Add(advanceOptionchainStgy);


                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogWrite(CommonVariables.ErrorLogPath, e);
                return false;
            }

            return true;
        }

    }
}
