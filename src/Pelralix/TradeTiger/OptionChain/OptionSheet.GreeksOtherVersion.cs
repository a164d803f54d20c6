/*
 * Prices options and computes their Greeks from closed-form normal-distribution formulas, and
 * manages the option chain's watchlist, scroll sync and teardown. The calculations share state
 * through fields rather than return values. A setup method (GetDaysToMaturity, GetDividendYield,
 * DeltaImpliedVolatility or DeltaImpliedVolatilityNew) must write fields such as fl, fn, fp, fq,
 * K, L, O, P, Q and R before the formulas that read them run. CalculateOptionGreeks walks every
 * contract in es and fills Delta, Theta, Gamma, Vega and Rho on its Calls and Puts, using the
 * implied volatility of the strike nearest the underlying's last traded price.
 * ClearOptionSheetData unsubscribes the chain and the underlying, stops fr and gb, and disposes
 * the sheet.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;

#endregion

namespace Pelralix.TradeTiger.OptionChain
{
    public partial class OptionSheet : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns in fi a closed-form option value for strike xPrice. For "CE" it is
        /// S·e^(−fj·fl)·M − xPrice·e^(−fn·fl)·N, and for "PE" it is xPrice·e^(−fn·fl)·N(−fq) −
        /// S·N(−fp). It relies on fh, fn and fl having been set beforehand.
        /// </summary>
        private double delimp(string optionType, float xPrice)
        {
            try
            {
                // Reset so that an optionType other than "CE" or "PE" returns 0 instead of the
                // previous call's value.
                fi = 0;
                // Must run first because it fills fp, fq, M and N, which both branches read; it
                // also zeroes fj, so the first exponential in the call branch is always 1.
                DeltaImpliedVolatility(xPrice);
                if (optionType == "CE")
                {
                    fi = S * Math.Exp(-1 * fj * fl) * M
                            - xPrice * Math.Exp(-1 * fn * fl) * N;
                }
                else if (optionType == "PE")
                {
                    // Put branch: the discounted strike times N(−fq), minus S times N(−fp).
                    double delta1 = S * NormsDistribution(-fp);
                    double Nout = NormsDistribution(-fq);
                    double Ndd2 = Math.Exp(-(fn * fl));
                    fi = xPrice * Ndd2 * Nout - delta1;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.delimp", ex);
            }

            return fi;
        }

        /// <summary>
        /// Writes two standardized terms in the Black–Scholes d1/d2 form. fh appears where
        /// volatility does, fn − fj where the rate does and fl where time does. Their cumulative
        /// normal values go into M and N for delimp.
        /// </summary>
        private void DeltaImpliedVolatility(float xPrice)
        {
            // function to calculate implied volatility from delta of option
            try
            {
                double val = Math.Log(S / xPrice);
                double val2 = Math.Pow(fh, 2);
                double val3 = Math.Pow(fl, 0.5);

                // Forced to 0 on every call, so only fn contributes to the drift term.
                fj = 0;
                fp = (val + (fn - fj + val2 / 2) * fl) / (fh * val3);
                // Algebraically fq equals fp − fh·√fl; only the sign of the fh²/2 term differs.
                fq = (val + (fn - fj - val2 / 2) * fl) / (fh * val3);
                M = NormsDistribution(fp);
                N = NormsDistribution(fq);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.DeltaImpliedVolatility", ex);
            }
        }


        // return Days between selected expiry and exchange time
        private double GetDaysToMaturity(string maturityDate)
        {
            try
            {
                double value = 0;
                var TimeExp = Convert.ToDateTime(maturityDate);
                var TimeNow = Constants.ExchangeTime.ToLocalTime();
                // Subtracts the exchange date at midnight, so a maturity string carrying a time of
                // day gives fractional days, which Ceiling rounds up for fl.
                var diff = TimeExp.Subtract(TimeNow.Date);
                value = diff.TotalDays;
                // Stored for the pricing formulas while the unrounded days are returned; an expiry
                // 10 days after the exchange date returns 10 and sets fl = 10/365 ≈ 0.0274.
                fl = Math.Ceiling(value) / 365.0;
                return value;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.GetDaysToMaturity", ex);
                // A parse failure returns 0 and leaves fl unchanged.
                return 0;
            }
        }


        /// <summary>
        /// Returns true only after setting fn and storing time to expiry in fl. fn =
        /// ln(T/S)/(ceil(days)/365), where days runs to the last date in fy. Example: T = 101, S =
        /// 100 and 30 days gives ln(1.01) ≈ 0.00995 divided by 0.0822, so fn ≈ 0.121.
        /// </summary>
        private bool GetDividendYield()
        {
            try
            {
                string maturityDate = "";
                maturityDate = selectedExpiryDate;
                // An expiry before the exchange's current date returns false before fn is touched,
                // so fn keeps its earlier value.
                if (DateTime.Parse(maturityDate) < Constants.ExchangeTime.Date)
                {
                    return false;
                }
                fn = 0;
                if (fy != null)
                {
                    if (fy.Count > 0)
                    {
                        Double days = 0;
                        var TimeExp = Convert.ToDateTime(fy[fy.Count - 1]);
                        var TimeNow = Constants.ExchangeTime.ToLocalTime();
                        var diff = TimeExp.Subtract(TimeNow.Date);
                        days = diff.TotalDays;
                        fn = Math.Log(T / S) / (Math.Ceiling(days) / 365);
                        // Called for its side effect on fl; the returned day count is discarded.
                        GetDaysToMaturity(maturityDate);
                        return true;
                    }
                }
                // Reached only when fy is null or empty, with fn just set to 0, so the method
                // reports false.
                if (fn == 0)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.GetDividendYield", ex);
            }
            // Also the result when parsing or the calculation throws, after the error is logged.
            return false;
        }


        /// <summary>
        /// Tears down in an order the code depends on. Both watches are flushed while fe is still
        /// set, because FlushOptionChainWatch reads fe's selection to build the underlying's
        /// exchange. Only after that are fe and gb released.
        /// </summary>
        public void ClearOptionSheetData()
        {
            try
            {
                FlushOptionChainWatch();
                FlushGreekChainWatch();
                gh = string.Empty;
                //// Clear Displaying Message
                if (fr.IsEnabled)
                {
                    fr.Stop();
                }

                fe = null;
                //// Release OptionChain Resources
                if (gb.Enabled)
                {
                    gb.Stop();
                }

                gb = null;
                // Runs last, after gb has been stopped and detached.
                Dispose();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.ClearOptionSheetData", ex);
            }
        }


        /// <summary>
        /// Collects every call and put in es, plus the underlying when fg has a token, into one
        /// list passed to WatchCompletelist with false, and then empties es. When es is already
        /// empty nothing is sent, including the underlying.
        /// </summary>
        private void FlushOptionChainWatch()
        {
            try
            {
                if (es.Count > 0)
                {
                    List<MarketWatchItem> optionWatchlist =
                        es.Where(optionContract => optionContract.Calls != null)
                            .Select(optionContract => optionContract.Calls.ToMarketWatchItem()).ToList();
                    optionWatchlist.AddRange(
                        es.Where(optionContract => optionContract.Puts != null)
                            .Select(optionContract => optionContract.Puts.ToMarketWatchItem()));

                    // Stays null when fe is null, so the underlying's item is built with a null
                    // Exchange.
                    string searchString = null;
                    if (fe != null)
                    {
                        searchString = fe.SelectedItem.ToString().Trim();
                    }

                    // Maps the selector text to an exchange code: "BSE IDX" becomes "BSX IDX" and
                    // "NSE IDX" becomes "NSX IDX", while any other text passes through unchanged.
                    switch (searchString)
                    {
                        case "BSE IDX":
                            searchString = "BSX IDX";
                            break;
                        case "NSE IDX":
                            searchString = "NSX IDX";
                            break;
                        case "MCX IDX":
                            searchString = "MCX IDX";
                            break;
                    }

                    if (!string.IsNullOrEmpty(fg.Token))
                    {
                        var data = new MarketWatchItem
                        {
                            Token = fg.Token,
                            Exchange = searchString,
                            CompanyName = gk
                        };
                        optionWatchlist.Add(data);
                    }
                    if (optionWatchlist != null)
                    {
                        if (optionWatchlist.Count > 0)
                        {
                            WatchCompletelist(false, optionWatchlist);
                        }
                    }

                    // Cleared only after the list has been sent, because the list is built from
                    // es.
                    es.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.FlushOptionChainWatch", ex);
            }
        }

        /// <summary>
        /// Both steps use the current fe, so this only has a selection to refresh before
        /// ClearOptionSheetData sets fe to null.
        /// </summary>
        public void RefreshDataAfterReconnect()
        {
            try
            {
                RefreshOptionChainWatchlist(fe, true);

                RefreshOptionGreek(fe);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.RefreshDataAfterReconnect", ex);
            }
        }


        /// <summary>
        /// Keeps the calls and puts scroll viewers aligned. A scroll of the viewer named
        /// "ScrollOwner" is copied to ScrollOwnerPuts, and any other sender is treated as
        /// ScrollOwnerPuts and copied back. Each change is checked separately, so only the axis
        /// that actually scrolled is moved.
        /// </summary>
        private void ScrollOwner_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            try
            {
                var sv = sender as ScrollViewer;
                if (sv != null && sv.Name == "ScrollOwner")
                {
                    if (e.HorizontalChange != 0)
                    {
                        ScrollOwnerPuts.ScrollToHorizontalOffset(ScrollOwner.HorizontalOffset);
                    }

                    if (e.VerticalChange != 0)
                    {
                        ScrollOwnerPuts.ScrollToVerticalOffset(ScrollOwner.VerticalOffset);
                    }
                }
                else
                {
                    if (e.HorizontalChange != 0)
                    {
                        ScrollOwner.ScrollToHorizontalOffset(ScrollOwnerPuts.HorizontalOffset);
                    }
                    if (e.VerticalChange != 0)
                    {
                        ScrollOwner.ScrollToVerticalOffset(ScrollOwnerPuts.VerticalOffset);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.ScrollOwner_ScrollChanged", ex);
            }
        }


        /// <summary>
        /// Returns the contract whose strike is nearest fg's last traded price, or null when that
        /// price is 0 or every strike is at or below it. Strikes are sorted ascending, and the
        /// first strike above the price is compared with the one before it, with a tie going to the
        /// lower strike. Example: a price of 102 with strikes 100 and 105 gives distances 2 and 3,
        /// so 100 is returned.
        /// </summary>
        private DerivativeOptionChain FindATMStrike()
        {
            try
            {
                if (fg.LastTradedPrice == 0)
                {
                    return null;
                }

                var list = es.OrderBy(p => p.StrikePrice).ToList();

                if (list != null)
                {
                    if (list.Count > 0)
                    {

                        for (int i = 0; i < list.Count; i++)
                        {
                            if (fg != null)
                            {
                                if (list[i].StrikePrice > fg.LastTradedPrice)
                                {
                                    // When even the lowest strike is above the price, i = 0 is
                                    // skipped. At i = 1 the left distance is negative, so the
                                    // comparison fails and the lowest strike is returned.
                                    if (i >= 1)
                                    {
                                        if (fg.LastTradedPrice - list[i - 1].StrikePrice >
                                            list[i].StrikePrice - fg.LastTradedPrice)
                                        {
                                            return list[i];
                                        }
                                        else
                                        {
                                            return list[i - 1];
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.FindATMStrike", ex);
            }
            return null;
        }




        /// <summary>
        /// PhiFunction returns 0 for any argument below −6.5, so subtracting PhiFunction(−99)
        /// subtracts 0 and the result equals PhiFunction(z). On an exception the message is logged
        /// and 0 is returned.
        /// </summary>
        private static double NormsDistribution(double z)
        {
            // this function returns the cumulative normal distribution function of z
            try
            {
                const double meanValue = -99;
                return PhiFunction(z) - PhiFunction(meanValue);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(null, "OptionSheet.NORMSDIST : " + ex.Message + " : " + ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Sums a power series in z, stopping once a term's magnitude is e^−23 or below, and then
        /// adds 0.5. Each term is the constant times
        /// (−1)^index·z^(2·index+1)/((2·index+1)·2^index·index!). Arguments outside ±6.5 are
        /// clamped to 0 or 1 before the loop, which bounds how far the series must run.
        /// </summary>
        private static double PhiFunction(double phiExp)
        {
            // this function estimates the cumulative normal distribution function of z

            try
            {
                if (phiExp < -6.5)
                {
                    return 0.0;
                }

                const double meanValue = 6.5;

                if (phiExp > meanValue)
                {
                    return 1.0;
                }

                // factValue carries index! between iterations. For z = 0 the first term is 0
                // (Math.Pow(0, 0) is 1, but the z^1 factor is 0), so the loop stops at once and
                // the result is exactly 0.5.
                double factValue = 1;
                double sum = 0;
                double numElement = 1;
                int index = 0;

                while (Math.Abs(numElement) > Math.Exp(-23))
                {
                    numElement = (0.3989422804 * Math.Pow(-1, index) * Math.Pow(phiExp, index)) / (2 * index + 1) / Math.Pow(2, index) * Math.Pow(phiExp, index + 1) / factValue;

                    sum = sum + numElement;
                    index = index + 1;
                    factValue = factValue * index;
                }

                sum = sum + 0.5;

                // Turns tiny sums left by cancellation of large alternating terms into exactly 0.
                if (sum < 1e-10)
                {
                    sum = 0.0;
                }

                return sum;       // return PHI function result
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(null, "OptionSheet.PhiFunction : " + ex.Message + " : " + ex.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// Fills Greeks for every contract in es, then records the symbol, expiry, option type and
        /// range in ff. A later call with the same selection then returns at once unless
        /// forceRefresh is true. If anything here throws, ff is not updated and the next call
        /// recomputes.
        /// </summary>
        private void CalculateOptionGreeks(bool forceRefresh = false)
        {
            try
            {
                //// Skip when the greeks were already calculated for the same contract
                if (!forceRefresh && ff != null && ff.Symbol == gk && ff.Expiry == gh &&
                    ff.OptionType == gi && ff.Range == gj)
                {
                    return;
                }

                if (es != null)
                {
                    if (es.Count > 0)
                    {
                        foreach (DerivativeOptionChain optionChain in es)
                        {
                            CalculateCallGreeks(optionChain);
                            CalculatePutGreeks(optionChain);
                        }
                    }
                }

                // Created on the first completed pass, so the skip check above never matches
                // before one full calculation.
                if (ff == null)
                {
                    ff = new OptionGreekFilterCriteria();
                }

                ff.Symbol = Symbol;
                ff.Expiry = gh;
                ff.OptionType = gi;
                ff.Range = gj;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, ex.Message);
            }
        }

        /// <summary>
        /// Computes the call's Greeks in place with Black–Scholes style formulas, using the ATM
        /// contract's call implied volatility (a percentage) for every strike. Expired selections
        /// and missing calls are skipped. Theta is divided by 365 to give a per-day figure, and
        /// Vega and Rho are divided by 100 to give a per-point change.
        /// </summary>
        private void CalculateCallGreeks(DerivativeOptionChain optionChain)
        {
            try
            {
                if (optionChain == null || optionChain.Calls == null ||
                    DateTime.Parse(selectedExpiryDate) < Constants.ExchangeTime.Date)
                {
                    return;
                }

                double underlyingPrice = Math.Round(fg.LastTradedPrice, 2);
                double strikePrice = Convert.ToDouble(optionChain.StrikePrice);
                // Found once and reused on later calls while non-null. If no ATM strike exists, fx
                // stays null and the next line throws, which the catch logs, leaving the call
                // unchanged.
                if (fx == null)
                {
                    fx = FindATMStrike();
                }

                double atmVolatility = (double)Convert.ToDecimal(fx.Calls.ImpliedVolatility);
                // Fills K, L, O, P, Q, R, fm, fo and fk, which every formula below reads, so it
                // must run before them.
                DeltaImpliedVolatilityNew(optionChain.StrikePrice, atmVolatility);

                // This is exp(−K²/2); dividing by √(2π) below gives the standard normal density at
                // K.
                double densityD1 = Math.Exp(-1 * Math.Pow(K, 2) / 2);
                CallsNPuts calls = optionChain.Calls;
                // fk is 0 as set by DeltaImpliedVolatilityNew, so Delta equals O here.
                calls.Delta = O * Math.Exp(-1 * fk * fm);
                calls.Theta = (-1 * (underlyingPrice * densityD1 / Math.Sqrt(2 * Math.PI) * (atmVolatility / 100) * Math.Exp(-1 * fk * fm) / (2 * Math.Sqrt(fm)))
                               - fo * (strikePrice * Math.Exp(-1 * fo * fm) * P)
                               + fk * underlyingPrice * calls.Delta) / 365;
                calls.Gamma = densityD1 / (Math.Sqrt(2 * Math.PI) * Math.Exp(-1 * fk * fm)) / (underlyingPrice * (atmVolatility / 100) * Math.Sqrt(fm));
                calls.Vega = densityD1 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1 * fk * fm) * underlyingPrice * Math.Sqrt(fm) / 100;
                calls.Rho = strikePrice * fm * Math.Exp(-1 * fo * fm) * P / 100;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, "OptionSheet.CalculateCallGreeks : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Follows the same flow as the call side, but with the ATM put implied volatility. It
        /// stops without touching the put when that volatility is 0, which would otherwise put a
        /// zero in the Gamma denominator. Put Delta is e^(−fk·fm)·(O − 1), so with fk = 0 and O =
        /// 0.6 it is −0.4.
        /// </summary>
        private void CalculatePutGreeks(DerivativeOptionChain optionChain)
        {
            try
            {
                if (optionChain == null || optionChain.Puts == null ||
                    DateTime.Parse(selectedExpiryDate) < Constants.ExchangeTime.Date)
                {
                    return;
                }

                double underlyingPrice = Math.Round(fg.LastTradedPrice, 2);
                double strikePrice = Convert.ToDouble(optionChain.StrikePrice);
                if (fx == null)
                {
                    fx = FindATMStrike();
                }

                double atmVolatility = (double)Convert.ToDecimal(fx.Puts.ImpliedVolatility);
                if (atmVolatility == 0)
                {
                    return;
                }

                DeltaImpliedVolatilityNew(optionChain.StrikePrice, atmVolatility);

                double densityD1 = Math.Exp(-1 * Math.Pow(K, 2) / 2);
                CallsNPuts puts = optionChain.Puts;
                puts.Delta = Math.Exp(-fk * fm) * (O - 1);
                puts.Theta = (-1 * (underlyingPrice * densityD1 / Math.Sqrt(2 * Math.PI) * (atmVolatility / 100) * Math.Exp(-1 * fk * fm) / (2 * Math.Sqrt(fm)))
                              + fo * (strikePrice * Math.Exp(-fk * fm)) * R
                              + fk * underlyingPrice * Q * Math.Exp(-fk * fm)) / 365;
                puts.Gamma = densityD1 / (Math.Sqrt(2 * Math.PI) * Math.Exp(-1 * fk * fm)) / (underlyingPrice * (atmVolatility / 100) * Math.Sqrt(fm));
                puts.Vega = densityD1 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1 * fk * fm) * underlyingPrice * Math.Sqrt(fm) / 100;
                // The negative sign and R, the CDF at −L, give the put's rho as a per-point
                // figure.
                puts.Rho = -1 * strikePrice * fm * Math.Exp(-1 * fo * fm) * R / 100;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, "OptionSheet.CalculatePutGreeks : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs only when gm is true. If es is empty, a full pass runs first, which also records
        /// the filter in ff. The single contract is then recomputed only if it is found in es, so
        /// updates for contracts outside the chain change nothing.
        /// </summary>
        private void UpdateOptionGreeks(DerivativeOptionChain optionChain)
        {
            try
            {
                if (gm)
                {
                    if (es.Count <= 0)
                    {
                        CalculateOptionGreeks(false);
                    }

                    if (es.Where(item => item == optionChain).FirstOrDefault() != null)
                    {
                        CalculateCallGreeks(optionChain);
                        CalculatePutGreeks(optionChain);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogMessage(this, "OptionSheet.UpdateOptionGreeks : " + ex.Message + " : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the standard normal CDF from erf by symmetry: erf is evaluated on |z|/√2 and the
        /// sign is restored. At z = 0, t is 1 and the five coefficients sum to about 0.999999999,
        /// so erf(0) ≈ 1e−9 and the result is ≈ 0.5.
        /// </summary>
        public static double NORMSDIST(double z)
        {
            double sign = 1;

            if (z < 0)
                sign = -1;

            return 0.5 * (1 + sign * erf(Math.Abs(z) / Math.Sqrt(2.0)));
        }

        /// <summary>
        /// Polynomial approximation of the error function: one minus a fifth-degree polynomial in t
        /// = 1/(1 + p·x), times e^(−x²). Negative input is folded to |x|, so the result is never
        /// negative, and NORMSDIST restores the sign.
        /// </summary>
        private static double erf(double x)
        {
            double a1 = 0.254829592;
            double a2 = -0.284496736;
            double a3 = 1.421413741;
            double a4 = -1.453152027;
            double a5 = 1.061405429;
            double p = 0.3275911;

            x = Math.Abs(x);
            double t = 1.0 / (1.0 + p * x);
            return 1 - ((((a5 * t + a4) * t + a3) * t + a2) * t + a1) * t * Math.Exp(-x * x);
        }

        /// <summary>
        /// Sets the shared inputs for the Greek formulas. fo is fixed at 0.1, fk at 0, and fm =
        /// ceil(days to selectedExpiryDate)/365 rounded to 4 places. K = (ln(S/xPrice) + (fo − fk +
        /// σ²/2)·fm)/(σ·√fm) and L = K − σ·√fm. O, P, Q and R are the normal CDF of K, L, −K and
        /// −L.
        /// </summary>
        private void DeltaImpliedVolatilityNew(float xPrice, double volatility)
        {
            try
            {
                fo = 0.1;
                fk = 0;
                double Tdays = 0;
                // The volatility arrives as a percentage. Example: S = 100, xPrice = 100, 20 and
                // 30 days give fm = 0.0822, drift 0.009864 and deviation 0.05734, so K ≈ 0.172 and
                // L ≈ 0.115.
                volatility /= 100;
                double logMoneyness, drift, deviation;

                var TimeExp = Convert.ToDateTime(selectedExpiryDate);
                var TimeNow = Constants.ExchangeTime.ToLocalTime();
                var diff = TimeExp.Subtract(TimeNow.Date);
                Tdays = diff.TotalDays;

                // Ceiling counts a partial day as a full one before the division and the rounding
                // to 4 places, so 30 days becomes 0.0822.
                fm = Math.Round(Math.Ceiling(Tdays) / 365.0, 4);
                logMoneyness = Math.Log(Math.Round(S, 2) / xPrice);
                drift = (fo - fk + Math.Pow(volatility, 2) / 2.0) * fm;
                deviation = volatility * Math.Sqrt(fm);
                K = (logMoneyness + drift) / deviation;
                L = K - deviation;

                O = NORMSDIST(K);
                P = NORMSDIST(L);
                Q = NORMSDIST(-1 * K);
                R = NORMSDIST(-1 * L);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.DeltaImpliedVolatility", ex);
            }
        }

        /// <summary>
        /// Forwards the tick's token to TickUpdates.Reference and then sets fh to 0, a value that
        /// DeltaImpliedVolatility reads when computing fp and fq.
        /// </summary>
        private void spOptionDataCollection_TickDataCollection(Tick e)
        {
            try
            {
                TickUpdates.Reference.AddTick(e.Token);

                fh = 0;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("OptionSheet.spOptionDataCollection_TickDataCollection", ex);
            }

        }
    }
}
