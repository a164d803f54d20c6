/// <summary>
///PortFolioGreeksWatchControl class is used to fetching values from the
///source file and dispplay corresponding values in the Argument to the Greek UI.
/// </summary>

#region USING DIRECTIVES

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.Common;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Threading;
using Pelralix.TradeTiger.AdvanceOptionChain;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Charts;

#endregion USING DIRECTIVES

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    /// <summary>
    /// Interaction logic for PortFolioGreeksWatchControl.xaml
    /// </summary>
    public partial class PortFolioGreeksWatchControl : UserControl
    {
        /// <summary>
        /// To make the UI to work 
        /// </summary>
        public void Processdatagrid()
        {
            // Runs forever on the calling thread, taking one market tick at a time from queue. An
            // NC tick only refreshes a cash LTP. Any other tick builds a fresh greeks object from
            // the lookup tables, updates the portfolio or hedge grid row if its token is listed
            // there, and ends in greekCalculation. Each tick's errors are caught and logged inside
            // the loop, so the method returns only when an exception escapes the per-tick
            // handlers.
            try
            {
                while (true)
                {
                    // A null item is skipped and the loop goes straight to the next dequeue.
                    MarketWatchVO mWVo = queue.Dequeue();

                    if (mWVo != null)
                    {
                        // Until at least one of the RN and NF scrip masters has entries, each tick
                        // is dequeued and then dropped rather than put back, so ticks that arrive
                        // before loading are lost.
                        if (rnScripMaster.Count == 0 && nfScripMaster.Count == 0)
                        {
                            continue;
                        }


                        // The per-tick try means a bad tick is logged and skipped while the loop
                        // carries on with the next one.
                        try
                        {
                            // Cash ticks only refresh the cash LTP table used as the spot price;
                            // no greeks row is built for them.
                            if (mWVo.Tick.ExchangeName == "NC")
                            {
                                try
                                {
                                    // The symbol is matched against the cash name table; when it is
                                    // empty the raw underlying name is used.
                                    string Symbol = undlying.ToUpper();
                                    if (string.IsNullOrEmpty(Symbol))
                                    {
                                        Symbol = undlying;
                                    }
                                    // The check uses the control's current underlying, not the
                                    // tick's own symbol. So whenever that underlying is in the
                                    // cash name table, any NC tick has its LTP stored under its
                                    // own token.
                                    if (KCashSNameVSCode.ContainsKey(Symbol.ToUpper()) == true)
                                    {
                                        // Keyed by the tick's own token, so this table is later
                                        // read by cash token through KFuttokenVCashtoken to supply
                                        // spotprice.
                                        KCashtokenvLTP[Convert.ToInt32(mWVo.Tick.Token)] = Convert.ToSingle(mWVo.Tick.LTP);
                                       
                                    }
                                }
                                catch (Exception ex)
                                {

                                    // A failed cash update only logs; the tick is not retried.
                                    CLogger.LogError("Processdatagrid()in catch ", ex);
                                }
                            }
                            else
                            {
                                // A new greeks object is made for each tick. It is the object
                                // later stored in kTokenvGreeks, so earlier entries are not
                                // changed by later ticks.
                                greeks greeks = new greeks();
                                // It stays 0 when the option token has no entry in the
                                // option-to-future map for its exchange. Every lookup below that
                                // is keyed by FutureToken then uses key 0.
                                int FutureToken = 0;
                                if (mWVo.Tick.ExchangeName == "RN")
                                {
                                    if (rnScripMaster.Count != 0)
                                    {
                                        // RN ticks resolve their future through kCurrOptvFut,
                                        // while NF ticks use kOptvFut. The underlying name always
                                        // comes from that exchange's scrip master.
                                        if (kCurrOptvFut.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)) == true)
                                        {
                                            FutureToken = kCurrOptvFut[Convert.ToInt32(mWVo.Tick.Token)];
                                        }
                                        // The scrip master is indexed by the raw tick token, not
                                        // by the converted int used for the other tables. A token
                                        // missing there throws and the tick falls to the inner
                                        // catch.
                                        greeks.underlying = rnScripMaster[mWVo.Tick.Token].Name;
                                       
                                    }

                                }
                               
                                if (mWVo.Tick.ExchangeName == "NF")
                                {
                                    if (nfScripMaster.Count != 0)
                                    {
                                        if (kOptvFut.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)) == true)
                                        {
                                            FutureToken = kOptvFut[Convert.ToInt32(mWVo.Tick.Token)];
                                        }
                                        greeks.underlying = nfScripMaster[mWVo.Tick.Token].Name;
                                    }
                                }

                                // underlying is null when neither exchange branch matched, so
                                // ToUpper throws here and the tick is dropped by the inner catch.
                                if (dd.ContainsKey(greeks.underlying.ToUpper()) && !dd.ContainsValue(FutureToken) && FutureToken != 0)
                                {
                                    dd.Add(greeks.underlying.ToUpper(), Convert.ToInt32(FutureToken));
                                    WatchListChange(greeks.underlying);
                                    
                                }

                                // A tick whose own token has an expiry in KFutTokenVExpiry is a
                                // future. Its LTP is recorded so that option ticks mapped to it
                                // can read it as futPrice.
                                if (KFutTokenVExpiry.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    KFuttokenvLTP[Convert.ToInt32(mWVo.Tick.Token)] = Convert.ToSingle(mWVo.Tick.LTP);
                                }

                                greeks.futtoken = FutureToken;
                                // An expiry that is null or not in the days table leaves daysrem
                                // at 0.
                                int DaysRemain = 0;
                                if (KExpiryVDaysRemaining.ContainsKey(mWVo.Tick.ExpiryDate ?? string.Empty))
                                {
                                    DaysRemain = KExpiryVDaysRemaining[mWVo.Tick.ExpiryDate];
                                }
                                greeks.daysrem = DaysRemain;
                                // Lot size defaults to 0 when the token is unknown. It serves as
                                // the quantity fallback further down.
                                int lotsize = 0;
                                if (ktokenvLotSize.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    lotsize = ktokenvLotSize[Convert.ToInt32(mWVo.Tick.Token)];
                                }

                                greeks.optiontype = mWVo.Tick.CallPut;
                                // token holds the instrument token; every key
                                // and row filter below uses it as the token.
                                greeks.token = Convert.ToInt32(mWVo.Tick.Token);

                                // Spot price is chosen in order: the cash LTP of the cash token
                                // mapped from the future, otherwise the tick's own SpotPrice. For
                                // example, futtoken 500 mapped to cash token 120, with 120 in
                                // KCashtokenvLTP, takes that cash LTP. If 120 has no LTP yet, the
                                // tick's SpotPrice is used instead.
                                if (KFuttokenVCashtoken != null)
                                {
                                    if (KFuttokenVCashtoken.ContainsKey(greeks.futtoken))
                                    {
                                        if (KCashtokenvLTP.ContainsKey(KFuttokenVCashtoken[greeks.futtoken]))
                                        {
                                            greeks.spotprice = KCashtokenvLTP[KFuttokenVCashtoken[greeks.futtoken]];
                                        }
                                        else
                                        {
                                            greeks.spotprice = Convert.ToSingle(mWVo.Tick.SpotPrice);
                                        }
                                    }
                                    else
                                    {
                                        greeks.spotprice = Convert.ToSingle(mWVo.Tick.SpotPrice);
                                    }

                                }
                                else
                                {
                                    greeks.spotprice = Convert.ToSingle(mWVo.Tick.SpotPrice);
                                }


                                // futPrice and futExpiry are members rather than locals, so they
                                // hold the values from the latest processed tick.
                                if (KFuttokenvLTP.ContainsKey(FutureToken) == true)
                                {
                                    futPrice = KFuttokenvLTP[FutureToken];
                                }
                                else
                                {
                                    futPrice = Convert.ToDouble(mWVo.Tick.SpotPrice);
                                }
                                // futExpiry is written only when the future token has an expiry.
                                // Otherwise it keeps whatever an earlier tick left there.
                                if (KFutTokenVExpiry.ContainsKey(greeks.futtoken))
                                {
                                    futExpiry = KFutTokenVExpiry[greeks.futtoken];
                                }
                                greeks.expiry = mWVo.Tick.ExpiryDate;
                                // A quantity stored for this token wins. Otherwise one lot is
                                // assumed, e.g. a lot size of 50 gives qty 50.
                                if (kGreeksTokenvQty.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    greeks.qty = kGreeksTokenvQty[Convert.ToInt32(mWVo.Tick.Token)];
                                }
                                else
                                {
                                    greeks.qty = lotsize;
                                }

                                // Volatility and interest rate come from the shared custom greeks
                                // settings, so every tick uses the same inputs whatever the
                                // instrument.
                                greeks.volatility = CCOmmon.customGreeksSetting.VolInPer;
                                greeks.interestrate = CCOmmon.customGreeksSetting.InterestRate;
                                greeks.Ltp = mWVo.Tick.LTP;

                                // Only future ticks take the portfolio and hedge branch. A future
                                // in neither list updates no grid row here but still reaches
                                // greekCalculation.
                                if (KFutTokenVExpiry.ContainsKey(Convert.ToInt32(mWVo.Tick.Token)))
                                {
                                    // This write takes the KFuttokenvLTP lock, unlike the same
                                    // write made earlier without one.
                                    lock (KFuttokenvLTP)
                                    {
                                        KFuttokenvLTP[Convert.ToInt32(mWVo.Tick.Token)] = Convert.ToSingle(mWVo.Tick.LTP);
                                    }
                                    if (PortfolioToken.Contains(greeks.token) || HedgeToken.Contains(greeks.token))
                                    {
                                        // Portfolio rows are matched by token; if
                                        // no row exists the greeks are still stored in
                                        // kTokenvGreeks under the C_PF key.
                                        if (PortfolioToken.Contains(greeks.token))
                                        {
                                            // The one-element array is replaced by the result of
                                            // Select. An empty result means the token has no grid
                                            // row and no row is written.
                                            DataRow[] dr = new DataRow[1];
                                            // dt is locked for both the Select and the column
                                            // write, so the grid table is not changed between
                                            // finding the row and overwriting it.
                                            lock (dt)
                                            {
                                                // The filter text is built from the int token, e.g.
                                                // "Token = 500", so it matches the Token column
                                                // numerically.
                                                dr = dt.Select("Token = " + Convert.ToString(greeks.token));

                                                if (dr.Length > 0)
                                                {
                                                    // Quantity rule: if greeks were stored before, a
                                                    // stored qty of 0 means one lot, else the row's Qty
                                                    // is kept. With nothing stored, a row Qty of 0 also
                                                    // becomes one lot. For example, a row Qty of 0 with
                                                    // lot size 25 gives qty 25.
                                                    if (kTokenvGreeks.ContainsKey(Constants.C_PF + "_" + Convert.ToString(greeks.token)))
                                                    {
                                                        greeks tempgreek = kTokenvGreeks[Constants.C_PF + "_" + Convert.ToString(greeks.token)];
                                                        if (tempgreek.qty == 0)
                                                        {
                                                            greeks.qty = ktokenvLotSize[greeks.token];
                                                        }else
                                                         greeks.qty = Convert.ToInt32(dr[0]["Qty"]);
                                                    }
                                                    else if (Convert.ToInt32(dr[0]["Qty"]) == 0)
                                                    {
                                                        greeks.qty = ktokenvLotSize[greeks.token];
                                                    }
                                                    else
                                                    {
                                                        greeks.qty = Convert.ToInt32(dr[0]["Qty"]);
                                                    }
                                                    // The future's row takes its underlying's price, its
                                                    // LTP, quantity and net price.
                                                    dr[0]["Spot"] = greeks.spotprice; dr[0]["LTP"] = greeks.Ltp; dr[0]["Qty"] = greeks.qty; dr[0]["Net Price"] = kTokenvNetprice.ContainsKey(greeks.token) ? kTokenvNetprice[greeks.token] : greeks.Ltp;
                                                }
                                            }

                                            // The stored entry is keyed as C_PF, an underscore and
                                            // the token. It is replaced on each tick, outside the
                                            // dt lock, so it always holds the latest greeks object
                                            // for that position.
                                            if (kTokenvGreeks.ContainsKey(Constants.C_PF + "_" + Convert.ToString(greeks.token)))
                                            {
                                                kTokenvGreeks[Constants.C_PF + "_" + Convert.ToString(greeks.token)] = greeks;
                                            }
                                            else
                                            {
                                                kTokenvGreeks.Add(Constants.C_PF + "_" + Convert.ToString(greeks.token), greeks);
                                            }
                                        }
                                        // A token can be in both portfolio and hedge lists; both
                                        // rows are refreshed from the same greeks object, so its
                                        // qty ends up as the value set for the hedge.
                                        if (HedgeToken.Contains(greeks.token))
                                        {
                                            // Same steps as the portfolio branch, but against
                                            // dthedge and keys under C_PFHEDGE.
                                            DataRow[] dr = new DataRow[1];
                                            // dthedge is locked across Select and writes, so its
                                            // row cannot change between being found and being
                                            // updated.
                                            lock (dthedge)
                                            {
                                                dr = dthedge.Select("Token = " + Convert.ToString(greeks.token));

                                                if (dr.Length > 0)
                                                {
                                                    if (kTokenvGreeks.ContainsKey(Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)))
                                                    {
                                                        greeks tempgreek = kTokenvGreeks[Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)];
                                                        // A hedge entry stored earlier with qty 0 makes the
                                                        // row fall back to one lot. Otherwise the row's
                                                        // current Qty is kept.
                                                        if (tempgreek.qty == 0)
                                                            greeks.qty = ktokenvLotSize[greeks.token];
                                                        else
                                                            greeks.qty = Convert.ToInt32(dr[0]["Qty"]);
                                                    }
                                                    else if (Convert.ToInt32(dr[0]["Qty"]) == 0)
                                                    {
                                                        greeks.qty = ktokenvLotSize[greeks.token];
                                                    }
                                                    else
                                                    {
                                                        greeks.qty = Convert.ToInt32(dr[0]["Qty"]);
                                                    }

                                                    // As the portfolio row, except that the net price is
                                                    // written as 0 for hedge rows.
                                                    dr[0]["Spot"] = greeks.spotprice; dr[0]["LTP"] = greeks.Ltp; dr[0]["Qty"] = greeks.qty; dr[0]["Net Price"] = 0;
                                                }
                                            }
                                            // Stored under C_PFHEDGE, an underscore and the token.
                                            // When the token is also a portfolio token, this is
                                            // the same object already stored under C_PF.
                                            if (kTokenvGreeks.ContainsKey(Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)))
                                            {
                                                kTokenvGreeks[Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token)] = greeks;
                                            }
                                            else
                                            {
                                                kTokenvGreeks.Add(Constants.C_PFHEDGE + "_" + Convert.ToString(greeks.token), greeks);
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    // Ticks that are not futures go to dmThreadOP with the greeks
                                    // object already filled. greekCalculation then runs on that
                                    // same object.
                                    dmThreadOP(greeks);
                                }

                                // Runs for every tick that reaches this point, portfolio or not,
                                // after qty and the prices have been set.
                                greekCalculation(greeks);
                            }
                        }
                        catch (InvalidCastException ex)
                        {
                            // A cast failure from the Convert calls is logged the same way as any
                            // other failure. Only that tick is lost.
                            CLogger.LogError("Processdatagrid()in catch ", ex);
                        }
                        catch (Exception ex)
                        {
                            CLogger.LogError("Processdatagrid()in catch ", ex);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Reached only when an exception escapes the inner handlers, for example from
                // queue.Dequeue. The loop then ends for good and no further ticks are processed.
                CLogger.LogError("Exception at Processdatagrid()", ex);
            }
        }

    }
}
