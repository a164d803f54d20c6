/*
 * Prices European options with Black-Scholes formulas and, for a portfolio greeks view, backs out
 * implied volatility by bisection, then stores the resulting greeks record in the control's shared
 * dictionary. Inputs pass through static fields: calcGreeks or optionChain copy spot, strike,
 * rate, volatility and year fraction from a greeks record into them, then call a pricing method
 * that reads them and fills instance outputs. calcGreeks then copies those outputs back onto the
 * record. Every normal-distribution value comes from cumnorm, which sums a power series in ncall.
 * Day counts come from calcRemDays and calcRemDaysInYear, which fall back to a fractional count
 * once whole days reach zero.
 */
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using Pelralix.TradeTiger.AdvanceOptionChain;
using EncryptedStrings = global::TradeTiger.StringTable;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    class OptionGreeksCalculator
    {
        /// <summary>
        /// X, v, q, T and r are static, so every instance reads the same inputs; each pricing
        /// method uses whatever calcGreeks or optionChain stored last. Those callers set X from
        /// StrikePrice, v from a volatility, q to 0, r from InterestRate and T as a year fraction.
        /// </summary>
        public static double X;
        public static double v;
        public static double q;
        public static double T;
        public static double r;
        /// <summary>
        /// Intermediates of the last pricing call: d1 and d2 and their normal cumulative values nd1
        /// and nd2, reused by the greek formulas in the same call.
        /// </summary>
        private double d1;
        private double d2;
        private double nd1;
        private double nd2;
        /// <summary>
        /// Outputs of the last pricing call. calcOption and calcOptionPut1 set all of them;
        /// calcOptionCall and calcOptionPut set only Value, so the greeks keep values from an
        /// earlier call.
        /// </summary>
        public double Value;
        public double Delta;
        public double Theta;
        public double Gamma;
        public double Vega;
        public double RhoPer10Per;
        public double Charm;
        public double Vanna;
        public double Speed;
        public OptionGreeksCalculator()
        { }
        /// <summary>
        /// Spot price, also static and shared; calcGreeks and optionChain set it from
        /// UnderlyingPrice.
        /// </summary>
        public static double S = 0;
        /// <summary>
        /// Black-Scholes call value and greeks from the static inputs. Bad inputs such as T = 0 or
        /// v = 0 make the double arithmetic yield NaN or Infinity rather than throw, which is why
        /// calcGreeks turns NaN outputs into 0.
        /// </summary>
        public void calcOption()
        {
            try
            {
                double lnS_X = 0;
                double TvSqrt2 = 0;
                double sqrtT = 0;
                lnS_X = Math.Log(S / X);
                TvSqrt2 = Math.Pow(v, 2) / 2;
                sqrtT = Math.Pow(T, 0.5);
                // Worked case S = 100, X = 100, r = 0.1, q = 0, v = 0.2, T = 1: ln(S/X) = 0, so d1
                // = (0.1 + 0.02) / 0.2 = 0.6 and d2 = (0.1 − 0.02) / 0.2 = 0.4.
                d1 = (lnS_X + (r - q + TvSqrt2) * T) / (v * sqrtT);
                d2 = (lnS_X + (r - q - TvSqrt2) * T) / (v * sqrtT);
                nd1 = cumnorm(d1);
                nd2 = cumnorm(d2);
                // Continuing the case, N(0.6) ≈ 0.7257 and N(0.4) ≈ 0.6554, so Value ≈ 72.57 −
                // 90.48 × 0.6554 ≈ 13.27.
                Value = S * Math.Exp(-1 * q * T) * nd1 - X * Math.Exp(-1 * r * T) * nd2;
                Delta = Math.Exp(-1 * q * T) * nd1;
                // The bracket is the annual call theta (the time-decay term from the normal
                // density φ(d1), plus the q and r carry terms); dividing by 365 gives decay per
                // calendar day. q·S·Delta equals q·S·e^(−qT)·N(d1).
                Theta = (-1 * (S * (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2)) * v * Math.Exp(-1 * T * q) / (2 * Math.Sqrt(T))) + q * S * Delta - r * X * Math.Exp(-1 * r * T) * nd2) / 365.0;
                Gamma = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * Math.Exp(-1 * T * q)) / (S * v * Math.Sqrt(T));
                // Dividing by 100 gives the value change per one percentage point of volatility
                // instead of per unit.
                Vega = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * Math.Exp(-1 * T * q) * S * Math.Sqrt(T) / 100);
                // Rho scaled by 1/100, giving the change per one percentage point of rate. The
                // extra e^(−qT) factor equals 1 with the q = 0 that this file's callers set.
                RhoPer10Per = (X * T * Math.Exp(-1 * r * T) * nd2 * Math.Exp(-1 * q * T) / 100.0);
                // Vanna as −φ(d1)·e^(−qT)·d2/v; Charm and Speed below reuse the same
                // φ(d1)·e^(−qT)·S·√T base as Vega.
                Vanna = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * (d2 / v) * -1 * Math.Exp(-1 * T * q));
                Charm = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * Math.Exp(-1 * T * q) * S * Math.Sqrt(T) * (d1 * d2 / (v * 100)));
                Speed = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * S * Math.Sqrt(T) * Math.Exp(-1 * T * q) * (q + (r - q) * d1 / (v * Math.Sqrt(T)) - (1 + d1 * d2) / (2 * T * 100 * 365.0)));
            }
            catch (System.NullReferenceException nullEx)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), nullEx);
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }
        /// <summary>
        /// Call value only, with the same d1/d2 as calcOption but v² halved inline; optionChain
        /// uses it when it needs just a theoretical price.
        /// </summary>
        private void calcOptionCall()
        {
            double lnS_X = 0;
            double TvSqrt2 = 0;
            double sqrtT = 0;
            try
            {
                lnS_X = Math.Log(S / X);
                TvSqrt2 = Math.Pow(v, 2);
                sqrtT = Math.Pow(T, 0.5);
                d1 = (lnS_X + (r - q + TvSqrt2 / 2) * T) / (v * sqrtT);
                d2 = (lnS_X + (r - q - TvSqrt2 / 2) * T) / (v * sqrtT);
                nd1 = cumnorm(d1);
                nd2 = cumnorm(d2);
                Value = S * Math.Exp(-1 * q * T) * nd1 - X * Math.Exp(-1 * r * T) * nd2;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }
        /// <summary>
        /// Put value only, as X·e^(−rT)·N(−d2) − S·N(−d1). With the earlier case (N(−0.4) ≈ 0.3446,
        /// N(−0.6) ≈ 0.2743) this gives 90.48 × 0.3446 − 27.43 ≈ 3.75, which equals 13.27 − 100 +
        /// 90.48 by put-call parity.
        /// </summary>
        private void calcOptionPut()
        {
            double lnS_X = 0;
            double TvSqrt2 = 0;
            double sqrtT = 0;
            try
            {
                lnS_X = Math.Log(S / X);
                TvSqrt2 = Math.Pow(v, 2);
                sqrtT = Math.Pow(T, 0.5);
                d1 = (lnS_X + (r - q + TvSqrt2 / 2) * T) / (v * sqrtT);
                d2 = (lnS_X + (r - q - TvSqrt2 / 2) * T) / (v * sqrtT);
                nd1 = cumnorm(d1);
                nd2 = cumnorm(d2);
                double AA = S * cumnorm(-d1);
                double BA = cumnorm(-d2);
                double CA = Math.Exp(-(r * T));
                Value = X * CA * BA - AA;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }

        /// <summary>
        /// Put value and greeks used by the implied-volatility search. Gamma, Vega, Vanna, Charm
        /// and Speed use the same formulas as calcOption; Delta, Theta and Rho use the put forms
        /// with N(−d1) and N(−d2).
        /// </summary>
        public void calcOptionPut1()
        {
            try
            {
                double lnS_X = 0;
                double TvSqrt2 = 0;
                double sqrtT = 0;
                lnS_X = Math.Log(S / X);
                TvSqrt2 = Math.Pow(v, 2);
                sqrtT = Math.Pow(T, 0.5);
                d1 = (lnS_X + (r - q + TvSqrt2 / 2) * T) / (v * sqrtT);
                d2 = (lnS_X + (r - q - TvSqrt2 / 2) * T) / (v * sqrtT);
                nd1 = cumnorm(d1);
                nd2 = cumnorm(d2);
                double AA = S * cumnorm(-d1);
                double BA = cumnorm(-d2);
                double CA = Math.Exp(-(r * T));
                Value = X * CA * BA - AA;
                // Put delta is e^(−qT)·(N(d1) − 1), so it lies between −1 and 0; in the worked
                // case it is 0.7257 − 1 ≈ −0.274.
                Delta = Math.Exp(-(q * T)) * (nd1 - 1);
                Theta = (-1 * (S * (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2)) * v * Math.Exp(-1 * T * q)) / (2 * Math.Sqrt(T)) - q * S * cumnorm(-1 * d1) * Math.Exp(-1 * T * q) + r * X * Math.Exp(-1 * r * T) * cumnorm(-1 * d2)) / 365.0;
                Gamma = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * Math.Exp(-1 * T * q)) / (S * v * Math.Sqrt(T));
                Vega = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * Math.Exp(-1 * T * q) * S * Math.Sqrt(T) / 100);
                RhoPer10Per = (-1 * X * T * Math.Exp(-1 * r * T) * cumnorm(-1 * d2) * Math.Exp(-1 * q * T) / 100.0);
                Vanna = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * (d2 / v) * -1 * Math.Exp(-1 * T * q));
                Charm = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * Math.Exp(-1 * T * q) * S * Math.Sqrt(T) * (d1 * d2 / (v * 100)));
                Speed = (1 / Math.Sqrt(2 * System.Math.PI) * Math.Exp(-1 * Math.Pow(d1, 2) / 2) * S * Math.Sqrt(T) * Math.Exp(-1 * T * q) * (q + (r - q) * d1 / (v * Math.Sqrt(T)) - (1 + d1 * d2) / (2 * T * 100 * 365.0)));
            }
            catch (System.NullReferenceException nullEx)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), nullEx);
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }

        /// <summary>
        /// Standard normal cumulative probability of z. ncall(−99) hits the lower clamp and returns
        /// 0, so the result equals ncall(z). Returns 0 if anything throws.
        /// </summary>
        private static double cumnorm(double z)
        {
            try
            {
                double g1, g3;
                g1 = -99;
                g3 = z;
                double retu = (ncall(g3) - ncall(g1));
                return retu;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
                return 0;
            }
        }

        /// <summary>
        /// Taylor series for the standard normal CDF: 0.5 + (1/√(2π))·Σ (−1)^i·x^(2i+1) /
        /// ((2i+1)·2^i·i!). Arguments beyond ±6.5 are clamped to 0 or 1, which also keeps the
        /// series short where it converges slowly.
        /// </summary>
        private static double ncall(double x)
        {
            try
            {
                if (x < -6.5)
                {
                    return 0.0;
                }
                if (x > 6.5)
                {
                    return 1.0;
                }
                // n holds i! for the term being built: it starts at 0! = 1 and is multiplied by
                // the new i after each term.
                double n = 1.0;
                double sum = 0.0;
                double cur_val = 1.0;
                int i = 0;
                // Stops once a term's magnitude is at most e^(−23), about 1e−10. At x = 0 the
                // first term is already 0, so the loop ends at once and the result is 0.5.
                while (Math.Abs(cur_val) > Math.Exp(-23))
                {
                    // x^i · x^(i+1) makes the odd power x^(2i+1). For x = 1 the terms are 0.3989,
                    // −0.0665, 0.0100, −0.0012, …, summing to about 0.3413, so ncall(1) ≈ 0.8413.
                    cur_val = 0.3989422804 * System.Math.Pow(-1.0, i) * System.Math.Pow(x, i) / (2 * i + 1) / System.Math.Pow(2.0, i) * System.Math.Pow(x, i + 1) / n;
                    sum += cur_val;
                    i++;
                    n = n * i;
                }
                sum += 0.5;
                // Values under 1e−10 are reported as exactly 0.
                if (sum < 0.0000000001)
                {
                    sum = 0.0;
                }
                return sum;
            }
            catch (System.NullReferenceException nullEx)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), nullEx);
                return 0;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
                return 0;
            }
        }

        /// <summary>
        /// Fills locGreeks for one position and stores it in tokeGreeks.kTokenvGreeks. The rate
        /// comes from the futures price. Then either an intrinsic-value short cut zeroes the
        /// greeks, a bisection searches for the volatility that reproduces LTP, or one pricing pass
        /// runs at the given volatility, depending on the greeks settings. Every exception is
        /// logged, and the record stays partly updated.
        /// </summary>
        public void calcGreeks(PortFolioGreeksWatchControl tokeGreeks, PortFolioGreeksWatchControl.greeks locGreeks)
        {
            double forwardPrice = 0;
            try
            {
                S = locGreeks.UnderlyingPrice;
                X = locGreeks.StrikePrice;
                q = 0;
                r = locGreeks.InterestRate;
                // The day count either skips holidays through CCOmmon.GetDaysExcludingHolidays or
                // uses the record's RemainingDays, depending on the DaysToExpire setting.
                if (CCOmmon.customGreeksSetting.DaysToExpire == CCOmmon.DontIncludeHolidays)
                {
                    T = CCOmmon.GetDaysExcludingHolidays(locGreeks.ExpiryDate);
                }
                else
                {
                    T = Convert.ToDouble(locGreeks.RemainingDays);
                }
                // Positive day counts become year fractions. A count of exactly 0 falls back to
                // calcRemDaysInYear's fractional count, and a negative count is left unscaled.
                if (T > 0)
                {
                    T = T / 365;
                }
                else if (T == 0)
                {
                    T = calcRemDaysInYear(locGreeks.ExpiryDate) / 365;
                }
                // Replaces the configured rate with one implied by the futures price: r =
                // ln(futPrice / S) / years to futures expiry. For example futPrice 101, S 100 and
                // 30 days give 0.00995 / 0.0822 ≈ 0.121. The derived rate is written back onto
                // locGreeks too.
                locGreeks.InterestRate = Math.Log(tokeGreeks.futPrice / S) / (calcRemDays(tokeGreeks.futExpiry) / 365.0);
                r = locGreeks.InterestRate;
                double upOrDw = 0.0;
                double difference = 0.0;
                double step = 2;
                double upperVol = 0.0;
                double lowerVol = 0.0;
                v = locGreeks.Volatility;
                double sNavLevel = step;
                upperVol = sNavLevel;
                // Forward price to this option's own expiry. With S = 100, r = 0.121 and 30 days
                // it is about 101.0.
                forwardPrice = S * Math.Exp(r * (calcRemDays(locGreeks.ExpiryDate) / 365.0));
                DataRow[] dr, dr1;
                // By && / || precedence this is true when LTP is 0, or when LTP is below |X −
                // forward| with the strike on the Get(886) type's side of the forward (X <
                // forward) or on the Get(891) type's side (X > forward). In those cases no
                // volatility search runs.
                if (locGreeks.LTP < Math.Abs(X - forwardPrice) && (locGreeks.OptionType == EncryptedStrings.Get(886)
                        && X < forwardPrice)
                        || (locGreeks.LTP < Math.Abs(X - forwardPrice) && (locGreeks.OptionType == EncryptedStrings.Get(891)
                        && X > forwardPrice)
                        || locGreeks.LTP == 0))
                {
                    locGreeks.ImpliedVolatility = 0.0;
                    // Delta is 0 when there is no traded price, +1 for the Get(886) type and −1
                    // otherwise; every other greek is 0.
                    if (locGreeks.LTP == 0.0)
                    {
                        locGreeks.Delta = 0;
                    }
                    else if (locGreeks.OptionType == EncryptedStrings.Get(886))
                    {
                        locGreeks.Delta = 1.0;
                    }
                    else
                    {
                        locGreeks.Delta = -1.0;
                    }
                    locGreeks.Gamma = 0.0;
                    locGreeks.Theta = 0.0;
                    locGreeks.Vega = 0.0;
                    locGreeks.Rho = 0.0;
                    locGreeks.TheoreticalPrice = 0.0;
                    locGreeks.Speed = 0.0;
                    locGreeks.Vanna = 0.0;
                    locGreeks.Charm = 0.0;
                    // kTokenvGreeks is the lock object for all reads and writes of that dictionary
                    // here.
                    lock (tokeGreeks.kTokenvGreeks)
                    {
                        if (tokeGreeks.dt != null
                            && tokeGreeks.dt.Rows.Count > 0
                            || tokeGreeks.dthedge != null && tokeGreeks.dthedge.Rows.Count > 0)
                        {
                            dr = new DataRow[1];
                            // The row for this token in dt supplies the lot size. The record is
                            // then inserted or replaced under the Get(4061) prefix key; a match in
                            // dthedge does the same under the Get(4620) prefix. The same record
                            // object can end up under both keys.
                            dr = tokeGreeks.dt.Select(EncryptedStrings.Get(3750) + locGreeks.Token);
                            if (dr.Length > 0)
                            {
                                locGreeks.LotSize = Convert.ToInt32(dr[0][EncryptedStrings.Get(4076)]);
                                if (tokeGreeks.kTokenvGreeks.ContainsKey(EncryptedStrings.Get(4061) + locGreeks.Token.ToString()))
                                {
                                    tokeGreeks.kTokenvGreeks[EncryptedStrings.Get(4061) + locGreeks.Token.ToString()] = locGreeks;
                                }
                                else
                                {
                                    tokeGreeks.kTokenvGreeks.Add(EncryptedStrings.Get(4061) + locGreeks.Token.ToString(), locGreeks);
                                }
                            }
                            dr1 = new DataRow[1];
                            dr1 = tokeGreeks.dthedge.Select(EncryptedStrings.Get(4145) + locGreeks.Token);
                            if (dr1.Length > 0)
                            {
                                locGreeks.LotSize = Convert.ToInt32(dr1[0][EncryptedStrings.Get(1163)]);
                                if (tokeGreeks.kTokenvGreeks.ContainsKey(EncryptedStrings.Get(4620) + locGreeks.Token.ToString()))
                                {
                                    tokeGreeks.kTokenvGreeks[EncryptedStrings.Get(4620) + locGreeks.Token.ToString()] = locGreeks;
                                }
                                else
                                {
                                    tokeGreeks.kTokenvGreeks.Add(EncryptedStrings.Get(4620) + locGreeks.Token.ToString(), locGreeks);
                                }
                            }
                        }
                    }
                    return;
                }
                // Implied-volatility search, run only when the Volatility setting equals
                // CCOmmon.BasedOnIV.
                if (CCOmmon.customGreeksSetting.Volatility == CCOmmon.BasedOnIV)
                {
                    // At most 50 pricings. If none meets the tolerance, the record gets no new
                    // greeks and nothing is stored in this call.
                    for (int iteration = 0; iteration < 50; iteration++)
                    {
                        // sNavLevel is the candidate volatility. It starts at step (2), with
                        // upperVol also 2 and lowerVol 0.
                        v = sNavLevel;
                        double threshold = 0.0;
                        bool deepInTheMoney = false;
                        // The Get(886) type is priced with calcOption and counts as deep in the
                        // money when X is more than 5% below S. Any other type uses
                        // calcOptionPut1, with X more than 5% above S.
                        if (locGreeks.OptionType == EncryptedStrings.Get(886))
                        {
                            calcOption();
                            threshold = S - (S * 0.05);
                            if (X < threshold)
                            {
                                deepInTheMoney = true;
                            }
                        }
                        else
                        {
                            calcOptionPut1();
                            threshold = S + (S * 0.05);
                            if (X > threshold)
                            {
                                deepInTheMoney = true;
                            }
                        }
                        upOrDw = Value;
                        difference = locGreeks.LTP - upOrDw;
                        if (deepInTheMoney)
                        {
                            if (Math.Abs(Math.Round(((difference) / locGreeks.LTP) * 100, 2)) <= 0.02)
                            {
                                deepInTheMoney = true;
                            }
                        }
                        // Under Get(8911) accuracy a price within 0.01, or any deep-in-the-money
                        // strike, is accepted; the latter is accepted at the first pricing. Under
                        // Get(11360) accuracy the price must match to 0.0001.
                        if (
                            (locGreeks.Accuracy == EncryptedStrings.Get(8911) && (deepInTheMoney || Math.Abs(Math.Round(difference, 2)) <= 0.01)) ||
                            (locGreeks.Accuracy == EncryptedStrings.Get(11360)
                            && (Math.Abs(Math.Round(difference, 4)) <= 0.0001))
                            )
                        {
                            bool validContract = false;
                            // The contract counts as valid when its dt row's Get(4134) column
                            // equals Get(12797), or when dt has no row for the token. Invalid
                            // contracts get IV and all greeks set to 0 instead of the computed
                            // values.
                            dr = tokeGreeks.dt.Select(EncryptedStrings.Get(3750) + locGreeks.Token.ToString(CultureInfo.InvariantCulture));
                            if (dr.Length > 0)
                            {
                                validContract = (Convert.ToString(dr[0][EncryptedStrings.Get(4134)]) == EncryptedStrings.Get(12797)) ? true : false;
                            }
                            else
                            {
                                validContract = true;
                            }
                            if (validContract)
                            {
                                // The accepted candidate volatility becomes ImpliedVolatility, and
                                // each NaN greek is stored as 0.
                                locGreeks.ImpliedVolatility = sNavLevel;
                                locGreeks.Delta = (double.IsNaN(Delta)) ? 0 : Delta;
                                locGreeks.Gamma = (double.IsNaN(Gamma)) ? 0 : Gamma;
                                locGreeks.Theta = (double.IsNaN(Theta)) ? 0 : Theta;
                                locGreeks.Vega = (double.IsNaN(Vega)) ? 0 : Vega;
                                locGreeks.Rho = (double.IsNaN(RhoPer10Per)) ? 0 : RhoPer10Per;
                                locGreeks.TheoreticalPrice = (double.IsNaN(Value)) ? 0 : Value;
                                locGreeks.Speed = (double.IsNaN(Speed)) ? 0 : Speed;
                                locGreeks.Vanna = (double.IsNaN(Vanna)) ? 0 : Vanna;
                                locGreeks.Charm = (double.IsNaN(Charm)) ? 0 : Charm;
                            }
                            else
                            {
                                locGreeks.ImpliedVolatility = 0.0;
                                locGreeks.Delta = 0.0;
                                locGreeks.Gamma = 0.0;
                                locGreeks.Theta = 0.0;
                                locGreeks.Vega = 0.0;
                                locGreeks.Rho = 0.0;
                                locGreeks.TheoreticalPrice = 0.0;
                                locGreeks.Speed = 0.0;
                                locGreeks.Vanna = 0.0;
                                locGreeks.Charm = 0.0;
                            }
                            // A lot size still 0 is taken from the static ktokenvLotSize table by
                            // token; a matching table row below can overwrite it.
                            if (locGreeks.LotSize == 0)
                            {
                                locGreeks.LotSize = PortFolioGreeksWatchControl.ktokenvLotSize[locGreeks.Token];
                            }
                            lock (tokeGreeks.kTokenvGreeks)
                            {
                                if (tokeGreeks.dt != null
                                    && tokeGreeks.dt.Rows.Count > 0
                                    || tokeGreeks.dthedge != null
                                    && tokeGreeks.dthedge.Rows.Count > 0)
                                {
                                    dr = new DataRow[1];
                                    dr = tokeGreeks.dt.Select(EncryptedStrings.Get(3750) + locGreeks.Token);
                                    if (dr.Length > 0)
                                    {
                                        locGreeks.LotSize = Convert.ToInt32(dr[0][EncryptedStrings.Get(4076)]);
                                        if (tokeGreeks.kTokenvGreeks.ContainsKey(EncryptedStrings.Get(4061) + locGreeks.Token.ToString()))
                                        {
                                            tokeGreeks.kTokenvGreeks[EncryptedStrings.Get(4061) + locGreeks.Token.ToString()] = locGreeks;
                                        }
                                        else
                                        {
                                            tokeGreeks.kTokenvGreeks.Add(EncryptedStrings.Get(4061) + locGreeks.Token.ToString(), locGreeks);
                                        }
                                    }
                                    dr1 = new DataRow[1];
                                    dr1 = tokeGreeks.dthedge.Select(EncryptedStrings.Get(4145) + locGreeks.Token);
                                    if (dr1.Length > 0)
                                    {
                                        locGreeks.LotSize = Convert.ToInt32(dr1[0][EncryptedStrings.Get(1163)]);
                                        if (tokeGreeks.kTokenvGreeks.ContainsKey(EncryptedStrings.Get(4620) + locGreeks.Token.ToString()))
                                        {
                                            tokeGreeks.kTokenvGreeks[EncryptedStrings.Get(4620) + locGreeks.Token.ToString()] = locGreeks;
                                        }
                                        else
                                        {
                                            tokeGreeks.kTokenvGreeks.Add(EncryptedStrings.Get(4620) + locGreeks.Token.ToString(), locGreeks);
                                        }
                                    }
                                }
                                else
                                {
                                    // When neither table has rows, the record is keyed by the bare
                                    // token string.
                                    if (tokeGreeks.kTokenvGreeks.ContainsKey(locGreeks.Token.ToString()))
                                    {
                                        tokeGreeks.kTokenvGreeks[locGreeks.Token.ToString()] = locGreeks;
                                    }
                                    else
                                    {
                                        tokeGreeks.kTokenvGreeks.Add(locGreeks.Token.ToString(), locGreeks);
                                    }
                                }
                                // Leaves the 50-pass for loop; the lock is released on exit.
                                break;
                            }
                        }
                        // Model price too low, so volatility must rise. The current level becomes
                        // the lower bound. Below upperVol the next try is the midpoint; otherwise
                        // it climbs by step. Example: at v = 2 the price is still low, so 2 is not
                        // below upperVol 2 and the next try is 4.
                        if (locGreeks.LTP > upOrDw)
                        {
                            lowerVol = sNavLevel;
                            if (sNavLevel < upperVol)
                            {
                                if (upOrDw < locGreeks.LTP)
                                {
                                    sNavLevel = (sNavLevel + upperVol) / 2;
                                    continue;
                                }
                            }
                            sNavLevel = sNavLevel + step;
                        }
                        else if (locGreeks.LTP < upOrDw)
                        {
                            if (sNavLevel > lowerVol)
                            {
                                if (upOrDw > locGreeks.LTP)
                                {
                                    upperVol = sNavLevel;
                                    sNavLevel = (sNavLevel + lowerVol) / 2;
                                    continue;
                                }
                            }
                            // Reached only when the candidate is not above lowerVol; the lower
                            // bound then drops by step while it stays above step.
                            if (lowerVol > step)
                            {
                                lowerVol = lowerVol - step;
                            }
                        }
                    }
                }
                else
                {
                    // Without the IV setting, one pricing pass runs at locGreeks.Volatility and
                    // ImpliedVolatility is left unchanged.
                    if (locGreeks.OptionType == EncryptedStrings.Get(886))
                    {
                        calcOption();
                    }
                    else
                    {
                        calcOptionPut1();
                    }
                    upOrDw = Value;
                    difference = locGreeks.LTP - upOrDw;
                    bool optionExpiery = false;
                    // Same validity test as in the search; here a failing contract gets zero
                    // greeks.
                    dr = tokeGreeks.dt.Select(EncryptedStrings.Get(3750) + locGreeks.Token.ToString(CultureInfo.InvariantCulture));
                    if (dr.Length > 0)
                    {
                        optionExpiery = (Convert.ToString(dr[0][EncryptedStrings.Get(4134)]) == EncryptedStrings.Get(12797))
                            ? true : false;
                    }
                    else
                    {
                        optionExpiery = true;
                    }
                    if (optionExpiery)
                    {
                        locGreeks.Delta = (double.IsNaN(Delta)) ? 0 : Delta;
                        locGreeks.Gamma = (double.IsNaN(Gamma)) ? 0 : Gamma;
                        locGreeks.Theta = (double.IsNaN(Theta)) ? 0 : Theta;
                        locGreeks.Vega = (double.IsNaN(Vega)) ? 0 : Vega;
                        locGreeks.Rho = (double.IsNaN(RhoPer10Per)) ? 0 : RhoPer10Per;
                        locGreeks.TheoreticalPrice = (double.IsNaN(Value)) ? 0 : Value;
                        locGreeks.Speed = (double.IsNaN(Speed)) ? 0 : Speed;
                        locGreeks.Vanna = (double.IsNaN(Vanna)) ? 0 : Vanna;
                        locGreeks.Charm = (double.IsNaN(Charm)) ? 0 : Charm;
                    }
                    else
                    {
                        locGreeks.Delta = 0.0;
                        locGreeks.Gamma = 0.0;
                        locGreeks.Theta = 0.0;
                        locGreeks.Vega = 0.0;
                        locGreeks.Rho = 0.0;
                        locGreeks.TheoreticalPrice = 0.0;
                        locGreeks.Speed = 0.0;
                        locGreeks.Vanna = 0.0;
                        locGreeks.Charm = 0.0;
                    }
                    if (locGreeks.LotSize == 0)
                    {
                        locGreeks.LotSize = PortFolioGreeksWatchControl.ktokenvLotSize[locGreeks.Token];
                    }
                    // Stored under the same keys as in the search branch, but the lot size is not
                    // re-read from the table rows here.
                    lock (tokeGreeks.kTokenvGreeks)
                    {
                        if (tokeGreeks.dt != null
                            && tokeGreeks.dt.Rows.Count > 0
                            || tokeGreeks.dthedge != null
                            && tokeGreeks.dthedge.Rows.Count > 0)
                        {
                            dr = new DataRow[1];
                            dr = tokeGreeks.dt.Select(EncryptedStrings.Get(3750) + locGreeks.Token);
                            if (dr.Length > 0)
                            {
                                if (tokeGreeks.kTokenvGreeks.ContainsKey(EncryptedStrings.Get(4061) + locGreeks.Token.ToString()))
                                {
                                    tokeGreeks.kTokenvGreeks[EncryptedStrings.Get(4061) + locGreeks.Token.ToString()] = locGreeks;
                                }
                                else
                                {
                                    tokeGreeks.kTokenvGreeks.Add(EncryptedStrings.Get(4061) + locGreeks.Token.ToString(), locGreeks);
                                }
                            }
                            dr1 = new DataRow[1];
                            dr1 = tokeGreeks.dthedge.Select(EncryptedStrings.Get(4145) + locGreeks.Token);
                            if (dr1.Length > 0)
                            {
                                if (tokeGreeks.kTokenvGreeks.ContainsKey(EncryptedStrings.Get(4620) + locGreeks.Token.ToString()))
                                {
                                    tokeGreeks.kTokenvGreeks[EncryptedStrings.Get(4620) + locGreeks.Token.ToString()] = locGreeks;
                                }
                                else
                                {
                                    tokeGreeks.kTokenvGreeks.Add(EncryptedStrings.Get(4620) + locGreeks.Token.ToString(), locGreeks);
                                }
                            }
                        }
                        else
                        {
                            if (tokeGreeks.kTokenvGreeks.ContainsKey(locGreeks.Token.ToString()))
                            {
                                tokeGreeks.kTokenvGreeks[locGreeks.Token.ToString()] = locGreeks;
                            }
                            else
                            {
                                tokeGreeks.kTokenvGreeks.Add(locGreeks.Token.ToString(), locGreeks);
                            }
                        }
                    }
                }
            }
            catch (System.NullReferenceException nullEx)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), nullEx);
            }
            catch (System.InvalidCastException castEx)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), castEx);
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
            }
        }

        /// <summary>
        /// Prices one option for an option chain: T is RemainingDays / 365 with no holiday or
        /// zero-day handling, and r is the record's own InterestRate, not one derived from futures.
        /// Only TheoreticalPrice is set, and the same record is returned, also after a logged
        /// exception.
        /// </summary>
        public PortFolioGreeksWatchControl.greeks optionChain(PortFolioGreeksWatchControl.greeks loc)
        {
            try
            {
                S = loc.UnderlyingPrice;
                X = loc.StrikePrice;
                v = loc.Volatility;
                q = 0;
                r = loc.InterestRate;
                T = Convert.ToDouble(loc.RemainingDays) / 365;
                if (loc.OptionType == EncryptedStrings.Get(886))
                {
                    calcOptionCall();
                }
                else
                {
                    calcOptionPut();
                }
                // NaN and infinite prices become 0; others are rounded to 2 decimals.
                loc.TheoreticalPrice = double.IsNaN(Value) ? 0 : double.IsInfinity(Value) ? 0 : Math.Round(Value, 2);
                return loc;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
                return loc;
            }
        }

        /// <summary>
        /// Days to expiry for a date string with the Get(12806) suffix, parsed with the Get(12825)
        /// culture. Positive whole days are returned as they are. Below one whole day, TotalDays is
        /// divided by 0.2604166666666667, so 6 hours left (0.25 days) gives about 0.96. A parse
        /// failure is logged and returns 0.
        /// </summary>
        public static double calcRemDaysInYear(string expiryDate)
        {
            try
            {
                DateTime expiryDateTime = Convert.ToDateTime(expiryDate + EncryptedStrings.Get(12806), new CultureInfo(EncryptedStrings.Get(12825)));
                TimeSpan tbetween = expiryDateTime - DateTime.Now;
                double rem = tbetween.Days;
                if (rem > 0)
                {
                    return rem;
                }
                double holInYear = tbetween.TotalDays / 0.2604166666666667;
                return holInYear;
            }
            catch (System.Exception ex)
            {
                ErrorLogger.LogError(DateTime.Now, Convert.ToString(MethodBase.GetCurrentMethod()), ex);
                return 0;
            }
        }

        /// <summary>
        /// Days to expiry for rate and forward calculations: calendar days under the
        /// IncludeHolidays setting, otherwise CCOmmon.GetDaysExcludingHolidays. It has no
        /// try/catch, so parse errors reach calcGreeks' handlers.
        /// </summary>
        private static double calcRemDays(string expiryDate)
        {
            double remDays = 0;
            if (CCOmmon.customGreeksSetting.DaysToExpire == CCOmmon.IncludeHolidays)
            {
                DateTime expiryDateTime2 = Convert.ToDateTime(expiryDate);
                TimeSpan tbetween2 = expiryDateTime2.Subtract(DateTime.Now);
                remDays = tbetween2.Days;
            }
            else
            {
                remDays = CCOmmon.GetDaysExcludingHolidays(expiryDate);
            }
            if (remDays > 0)
            {
                return remDays;
            }
            // Fallback once the count is not positive. It uses the same suffix and divisor as
            // calcRemDaysInYear, but parses with the current culture.
            DateTime expiryDateTime = Convert.ToDateTime(expiryDate + EncryptedStrings.Get(12806));
            TimeSpan tbetween = expiryDateTime - DateTime.Now;
            double rem = tbetween.Days;
            if (rem > 0)
            {
                return rem;
            }
            double holInYear = tbetween.TotalDays / 0.2604166666666667;
            return holInYear;
        }
    }
}
