using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Threading;
using DevExpress.Xpf.Editors.Settings;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class DOCFView
    {
        /// <summary>
        /// This method process the condition after minutes are reached to respective OI counter
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="ltp"></param>
        /// <param name="_instrumentIdentifier"></param>
        private void UpdateAIOforScrip(string scripCode, float ltp, string _instrumentIdentifier)
        {
            try
            {
                // Only runs when the segment string equals "NSECM" and a scrip code is given;
                // otherwise nothing is changed.
                if (_instrumentIdentifier != "NSECM" || string.IsNullOrEmpty(scripCode))
                    return;

                // A non-positive LTP leaves all state untouched, so the scrip stays pending in gj
                // and is processed on a later tick.
                if (ltp <= 0)
                {
                    GeneralEvents.Reference.Log(this, string.Concat("UpdateAIOforScrip : ltp value is zero for scripcode " + scripCode + ". Will retry in next tick"));
                    return;
                }

                CashScripMaster cashScripData = MarketData.NCScripmaster.Values.Where(s => s.ScripCode == scripCode).FirstOrDefault();

                string underlying = cashScripData.Symbol;

                // "PerChange" maps back to "%", the reverse of the mapping used when the search
                // text starts with "%".
                if (underlying == "PerChange")
                    underlying = "%";

                // Only scrips still pending in gj are evaluated; one already moved or removed is
                // skipped.
                if (!gj.Any(a => a.ScripCode == scripCode))
                    return;

                float[] lstCPR = null;
                // gb, gc, gd and ge are shared fields, reset on every call so values from an
                // earlier scrip do not carry over.
                gb.Clear();
                gc.Clear();
                gd = 0;
                ge = 0;

                List<DerScripMaster> lstFutureScrip = MarketData.NFScripmaster.Values.Where(c => c.UnderLying == underlying).ToList();

                for (int i = 0; i < lstFutureScrip.Count(); i++)
                {
                    // The segment is lowercased for the comparison, so only entries whose
                    // InstrumentIdentifier is stored in lowercase can match.
                    if (_instrumentIdentifier.ToLower() != lstFutureScrip[i].InstrumentIdentifier)
                        continue;

                    if (lstFutureScrip[i].OptionType.ToLower().Equals("fut"))
                    {
                        // Futures prices are split at the LTP: gb holds prices at or below it, gc
                        // prices above it.
                        if (lstFutureScrip[i].CallPrice <= ltp)
                            gb.Add(lstFutureScrip[i].CallPrice);

                        if (lstFutureScrip[i].CallPrice > ltp)
                            gc.Add(lstFutureScrip[i].CallPrice);
                    }
                }

                // gd is the nearest price at or below the LTP and ge the nearest above; each stays
                // 0 when its side is empty.
                if (gb.Count() > 0)
                    gd = gb.Max();

                if (gc.Count() > 0)
                    ge = gc.Min();

                // gf is the gap between the two bounds and gg half of it, so gd + gg is the
                // midpoint. With gd = 100 and ge = 110, gf = 10 and gg = 5, so the midpoint is
                // 105. An LTP of 103 keeps {100}, 107 keeps {110}, and exactly 105 keeps both.
                gf = (float)Math.Abs(ge) - (float)Math.Abs(gd);

                gg = gf * 50 / 100;

                if (ltp < gd + gg)
                {
                    lstCPR = new float[] { gd };
                }
                else if (ltp > gd + gg)
                {
                    lstCPR = new float[] { ge };
                }
                else
                {
                    lstCPR = new float[] { gd, ge };
                }

                // gh is a percentage band around the LTP. With an LTP of 200 and gh = 2 the band
                // is 196 to 204; a chosen level outside it yields no match.
                float higherValue = ltp + ((ltp * gh) / 100);
                float lowerValue = ltp - ((ltp * gh) / 100);

                #region CPR Implementation

                List<MarketWatchItem> filteredMrktscrip = null;

                // The branches apply the same filter and differ only in the ExchangeCode given to
                // the matches, which must equal the ResultSet ExchangeCode for the comparison
                // below.
                if (_instrumentIdentifier != "BSEFO" && _instrumentIdentifier != "MCX" && _instrumentIdentifier != "NSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = t.InstrumentIdentifier
                                                                 }).ToList();
                }
                else if (_instrumentIdentifier == "NSEFO" && _instrumentIdentifier != "MCX" && _instrumentIdentifier != "BSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = "NSEFO"
                                                                 }).ToList();
                }
                else if (_instrumentIdentifier != "NSEFO" && _instrumentIdentifier == "MCX" && _instrumentIdentifier != "BSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = "MCX"
                                                                 }).ToList();
                }
                else if (_instrumentIdentifier != "NSEFO" && _instrumentIdentifier != "MCX" && _instrumentIdentifier == "BSEFO")
                {
                    filteredMrktscrip = lstFutureScrip.Where(x => lstCPR.Contains(x.CallPrice)
                                                                 && x.CallPrice >= lowerValue
                                                                 && x.CallPrice <= higherValue).Select(t => new MarketWatchItem()
                                                                 {
                                                                     ScripCode = t.TradingSymbol,
                                                                     ExchangeCode = "BSEFO"
                                                                 }).ToList();
                }

                // With no match, gj and gl stay unchanged and the scrip is evaluated again on a
                // later call.
                if (filteredMrktscrip != null)
                    if (filteredMrktscrip.Count > 0)
                    {
                        // Results are chosen by the underlying key, so every scrip in gj waiting
                        // on this condition is settled together.
                        List<ResultSet> selectedScrip = gj.Where(a => a.CondtionSingleValue != null && a.CondtionSingleValue.ContainsKey(underlying)).ToList();

                        lock (gi)
                        {
                            foreach (ResultSet t1 in selectedScrip)
                            {
                                // A result whose symbol and exchange both match moves to
                                // CondtionValueList. Either way it leaves gj and the condition
                                // leaves gl, so a later search registers the condition afresh.
                                if (filteredMrktscrip.Any(fltr => fltr.ScripCode == t1.ScripCode && fltr.ExchangeCode == t1.ExchangeCode))
                                {
                                    CondtionValueList.Add(t1);
                                    gj.Remove(t1);
                                    gl.Remove(underlying);
                                }
                                else
                                {
                                    gj.Remove(t1);
                                    gl.Remove(underlying);
                                }
                            }
                        }
                    }
                #endregion CPR Implementation
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Log(this, string.Concat("UpdateAIOforScrip - Error in updating CPR condtions after 5 mins are reached : " + ex));
            }
        }
    }
}
