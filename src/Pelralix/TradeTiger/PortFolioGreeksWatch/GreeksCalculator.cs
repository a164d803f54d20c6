/*
 * Computes option prices and sensitivities for the portfolio greeks watch and writes them into
 * greeks records held by PortFolioGreeksWatchControl. calculate loads spot, strike, rate,
 * volatility and time to expiry into static fields. It replaces the rate with one implied by the
 * future price, then either searches for the volatility that reproduces the last traded price or
 * prices once at the record's own volatility. The pricing methods read only those statics and
 * leave their results in instance fields, so the statics must be loaded before each pricing call.
 * Records are filed under a lock into o.kTokenvGreeks, keyed by token with a P or H prefix
 * depending on which table holds the token. CallCalculate prices a record from its own fields,
 * with no search and no filing.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AdvanceOptionChain;
using System.Timers;
namespace Pelralix.TradeTiger.PortFolioGreeksWatch 
{
    /// <summary>
    /// The inputs are static and shared by every instance, while the results are per instance, so a
    /// pricing call reads whatever the latest calculate or CallCalculate on any instance loaded.
    /// </summary>
    class GreeksCalculator
    {
        /// <summary>
        /// Read by every pricing method and overwritten at the start of calculate and
        /// CallCalculate.
        /// </summary>
        public static double S,X,T,r;
        /// <summary>
        /// Both callers set D2 to 0, so every e^(−D2·t) factor below evaluates to 1.
        /// </summary>
        public static double D1, D2;

        /// <summary>
        /// Working values of one pricing call: deltaCallNum holds N(d1) and deltaPutNum holds
        /// N(d2), even in the put methods.
        /// </summary>
        private double d1, d2, deltaCallNum, deltaPutNum;

        /// <summary>
        /// callPrice is the price result of every pricing method, the put ones included, and is
        /// what calculate compares with the last traded price.
        /// </summary>
        public double callPrice, vega, theta;

        /// <summary>
        /// Call-side greeks; calculate copies them into the record rounded to four places, with
        /// infinities replaced by 0.
        /// </summary>
        public double delta, gamma;
        /// <summary>
        /// Written by both OptionPricing and OptionPricingPutGreeks; of these only vegaPut differs
        /// between the two.
        /// </summary>
        public double vegaPut, gammaPut, deltaPut, thetaPut;
        /// <summary>
        /// Prices a call and its greeks from the statics. N(·) comes from CDF, and the normal
        /// density n(d1) is written out inline as exp(−d1²/2)/√(2π) in each greek. An exception is
        /// reported through GeneralEvents and leaves fields not yet assigned holding the previous
        /// call's values.
        /// </summary>
        public void OptionPricing()
        {
            try
            {
                double Ln;
                double vSquare, demi; //demi represents denominator variable

                // S/X at or below zero gives −infinity or NaN, which then flows into every result.
                Ln = Math.Log(S / X);
                // Because T holds volatility, vSquare is σ² and demi is √t, with t the time in
                // years held in r.
                vSquare = Math.Pow(T, 2);
                demi = Math.Pow(r, .5);

                // d1 and d2 use the shared statics as set by calculate: T is loaded from
                // s.volatility, r is days to expiry divided by 365, D1 is the rate and D2 is
                // zero. r must be above zero, because Math.Sqrt(r) sits in the denominator.
                d1 = (Ln + (D1 - D2 + vSquare / 2) * r) / (T * demi);
                d2 = (Ln + (D1 - D2 - vSquare / 2) * r) / (T * demi);
                deltaCallNum = CDF(d1);
                deltaPutNum = CDF(d2);

                // Call price S·e^(−D2·t)·N(d1) − X·e^(−D1·t)·N(d2).
                callPrice = S * Math.Exp(-1.0 * D2 * r) * deltaCallNum - X * Math.Exp(-1.0 * D1 * r) * deltaPutNum;
                delta = Math.Exp(-1.0 * D2 * r) * deltaCallNum;

                // The annual theta divided by 365 gives the change per calendar day; the D2 term
                // uses delta, which already carries e^(−D2·t).
                theta = ((-1.0 * (S * (1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2)) * T * Math.Exp(-1.0 * r * D2) / (2 * Math.Sqrt(r)))) + (D2 * S * delta) - (D1 * X * Math.Exp(-1.0 * D1 * r) * deltaPutNum)) / 365;

                // Gamma n(d1)·e^(−D2·t)/(S·σ·√t), the same in the put method.
                gamma = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * Math.Exp(-1.0 * r * D2) / (S * T * Math.Sqrt(r));
                // Divided by 100 so the value is the price change for one volatility point rather
                // than for a volatility of 1.0.
                vega = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * Math.Exp(-1.0 * r * D2) * S * Math.Sqrt(r) / (100);
                // X·t·e^(−D1·t)·N(d2)·e^(−D2·t)/100; the put method uses the negated form with
                // N(−d2).
                vegaPut = X * r * Math.Exp(-1.0 * D1 * r) * deltaPutNum * Math.Exp(-1.0 * (D2) * (r)) / (100);

                // −n(d1)·(d2/σ)·e^(−D2·t), identical in both pricing paths.
                deltaPut = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * (d2 / T) * (-1) * Math.Exp(-1.0 * r * D2);

                // This equals vega·d1·d2/σ, since the extra /100 reproduces vega's scaling.
                gammaPut = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * Math.Exp(-1.0 * r * D2) * S * Math.Sqrt(r) * (d1 * d2 / (T * 100));
                // n(d1)·S·√t·e^(−D2·t)·(D2 + (D1−D2)·d1/(σ√t) − (1 + d1·d2)/(2·t·36500)), the same
                // in both pricing paths.
                thetaPut = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * S * Math.Sqrt(r) * Math.Exp(-1.0 * r * D2) * (D2 + (D1 - D2) * d1 / (T * Math.Sqrt(r)) - (1.0 + d1 * d2) / (2 * r * 100 * 365));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same d1, d2 and call price as OptionPricing without any greeks; used by CallCalculate.
        /// </summary>
        private void OptionPricingCall()
        {
            double Ln, vSquare, demi;       //demi represents denominator variable

            try
            {
                Ln = Math.Log(S / X);
                vSquare = Math.Pow(T, 2);
                demi = Math.Pow(r, .5);

                d1 = (Ln + (D1 - D2 + vSquare / 2) * r) / (T * demi);
                d2 = (Ln + (D1 - D2 - vSquare / 2) * r) / (T * demi);
                deltaCallNum = CDF(d1);
                deltaPutNum = CDF(d2);

                callPrice = S * Math.Exp(-1.0 * D2 * r) * deltaCallNum - X * Math.Exp(-1.0 * D1 * r) * deltaPutNum;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Put price only, used by CallCalculate; the result goes into callPrice because that field
        /// is what the caller reads.
        /// </summary>
        private void OptionPricingPut()
        {
            double Ln, vSquare, demi;       //demi represents denominator variable

            try
            {
                Ln = Math.Log(S / X);
                vSquare = Math.Pow(T, 2);
                demi = Math.Pow(r, .5);

                d1 = (Ln + (D1 - D2 + vSquare / 2) * r) / (T * demi);
                d2 = (Ln + (D1 - D2 - vSquare / 2) * r) / (T * demi);
                deltaCallNum = CDF(d1);
                deltaPutNum = CDF(d2);

                double val11 = S * CDF(-d1);
                double val22 = CDF(-d2);
                double val33 = Math.Exp(-(D1 * r));
                // Put price X·e^(−D1·t)·N(−d2) − S·N(−d1).
                callPrice = X * val33 * val22 - val11;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Put counterpart of OptionPricing: d1, d2, gamma, vega, deltaPut, gammaPut and thetaPut
        /// use the same formulas, while price, delta, theta and vegaPut take their put forms.
        /// </summary>
        public void OptionPricingPutGreeks()
        {
            try
            {
                double Ln;
                double vSquare, demi; //demi represents denominator variable

                Ln = Math.Log(S / X);
                vSquare = Math.Pow(T, 2);
                demi = Math.Pow(r, .5);

                d1 = (Ln + (D1 - D2 + vSquare / 2) * r) / (T * demi);
                d2 = (Ln + (D1 - D2 - vSquare / 2) * r) / (T * demi);
                deltaCallNum = CDF(d1);
                deltaPutNum = CDF(d2);

                double val11 = S * CDF(-d1);
                double val22 = CDF(-d2);
                double val33 = Math.Exp(-(D1 * r));
                callPrice = X * val33 * val22 - val11;

                // Put delta e^(−D2·t)·(N(d1) − 1), which lies between −1 and 0.
                delta = Math.Exp(-(D2 * r)) * (deltaCallNum - 1);

                // Put theta per calendar day: the decay term plus D1·X·e^(−D1·t)·N(−d2), minus
                // D2·S·N(−d1)·e^(−D2·t), all over 365.
                theta = ((-1.0 * (S * (1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2)) * T * Math.Exp(-1.0 * r * D2))) / (2 * Math.Sqrt(r)) - (D2 * S * CDF(-1.0 * d1) * Math.Exp(-1.0 * r * D2)) + (D1 * X * Math.Exp(-1.0 * D1 * r) * CDF(-1.0 * d2))) / 365;

                gamma = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * Math.Exp(-1.0 * r * D2) / (S * T * Math.Sqrt(r));
                vega = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * Math.Exp(-1.0 * r * D2) * S * Math.Sqrt(r) / (100);
                // Negated counterpart of the call version, with N(−d2) in place of N(d2).
                vegaPut = -1.0 * X * r * Math.Exp(-1.0 * D1 * r) * CDF(-1.0 * d2) * Math.Exp(-1.0 * (D2) * (r)) / (100);

                deltaPut = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * (d2 / T) * (-1) * Math.Exp(-1.0 * r * D2);

                gammaPut = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * Math.Exp(-1.0 * r * D2) * S * Math.Sqrt(r) * (d1 * d2 / (T * 100));
                thetaPut = 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-1.0 * Math.Pow(d1, 2) / 2) * S * Math.Sqrt(r) * Math.Exp(-1.0 * r * D2) * (D2 + (D1 - D2) * d1 / (T * Math.Sqrt(r)) - (1.0 + d1 * d2) / (2 * r * 100 * 365));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// NormalSeries(−99) hits the lower clamp and returns 0, so the result equals
        /// NormalSeries(value). On an exception it returns 0, which a caller cannot tell apart from
        /// a true zero.
        /// </summary>
        private static double CDF(double value)
        {
            try
            {
                double lowerLimit = -99;
                return NormalSeries(value) - NormalSeries(lowerLimit);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return 0;
            }
        }

        /// <summary>
        /// Standard normal CDF by its power series around zero, clamped to 0 or 1 beyond ±6.5.
        /// </summary>
        private static double NormalSeries(double value)
        {
            try
            {
                if (value < -6.5)
                {
                    return 0;
                }
                if (value > 6.5)
                {
                    return 1;
                }
                // factorial is k! for the term being built; it is multiplied after k is
                // incremented, so at k=0 it is 0! = 1.
                double factorial = 1;
                double sum = 0;
                double term = 1;
                int k = 0;
                // term starts at 1 so the body runs at least once; the loop stops after the first
                // term whose magnitude is at most e^(−23), about 1e−10. A NaN input gives a NaN
                // term, which ends the loop at once and makes the result NaN.
                while (Math.Abs(term) > Math.Exp(-23))
                {
                    // Term k is (−1)^k·x^(2k+1)/((2k+1)·2^k·k!) times the leading constant. For
                    // x=0 the first term is 0, so the loop ends and the result is 0.5. For x=1 the
                    // terms are c, −c/6, c/40 and so on, summing to about 0.3413, so the result is
                    // about 0.8413.
                    term = 0.3989422804 * Math.Pow(-1, k) * Math.Pow(value, k) / (2 * k + 1) / Math.Pow(2, k) * Math.Pow(value, k + 1) / factorial;
                    sum += term;
                    k++;
                    factorial *= k;
                }
                // The series gives Φ(x) − 0.5, so 0.5 is added back.
                sum += 0.5;
                // Results below 1e−10 are snapped to exactly zero.
                if (sum < 1e-10)
                {
                    sum = 0;
                }
                return sum;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return 0;
            }
        }

        /// <summary>
        /// Fills record s with implied or given-volatility greeks, or with fixed values, and files
        /// it into o.kTokenvGreeks. The order matters: load statics, turn days into years, replace
        /// s.interestrate with the future-implied rate, test the price against intrinsic value,
        /// then price. Any exception, such as a token missing from the lot-size map or a null
        /// table, is reported and leaves s partly updated.
        /// </summary>
        public void calculate(PortFolioGreeksWatchControl o, PortFolioGreeksWatchControl.greeks s)
        {
            double forwardPrice = 0;
            try
            {
                S = s.spotprice;
                X = s.strikeprice;
                D2 = 0;
                D1 = s.interestrate;

                // When holidays are excluded, the day count comes from CCOmmon.CalculateBussinessDays.
                // Otherwise the stored daysrem is used.
                if (CCOmmon.customGreeksSetting.DaysToExpire == CCOmmon.DontIncludeHolidays)
                {
                    r = CCOmmon.CalculateBussinessDays(s.expiry);
                }
                else
                    r = Convert.ToDouble(s.daysrem);

                // r holds a day count here. A positive count becomes years, and zero falls back to
                // DaysCalculation's intraday fraction over 365. A negative count stays as it is,
                // unscaled.
                if (r > 0)
                {
                    r /= 365;
                }
                else if (r == 0)
                {
                    r = DaysCalculation(s.expiry) / 365;
                }
                // The carry rate implied by the future is ln(futPrice/spot) over the future's time
                // in years. Example: futPrice 101, spot 100, 30 days gives ln(1.01)/(30/365) ≈
                // 0.00995/0.0822 ≈ 0.121. This overwrites the rate stored in s and the D1 set
                // above.
                s.interestrate = Math.Log(o.futPrice / S) / (DaysCalculation1(o.futExpiry) / 365);
                D1 = s.interestrate;

                double fairPrice = 0;
                double diff = 0;
                double step = 2;
                double x2 = 0;
                double x3 = 0;
                double lowerBound = 0;
                double upperBound = 0;
                // T starts as the record's volatility, which the non-IV branch prices with; the IV
                // search replaces it with its guesses.
                T = s.volatility;
                // x1 is the current volatility guess, x2 the upper bracket and x3 the last guess
                // that priced too low; the search starts at 2.
                double x1 = step;
                x2 = x1;
                // The forward price to the option's expiry, S·e^(D1·days/365), is the reference
                // for the intrinsic test below.
                forwardPrice = S * Math.Exp(D1 * (DaysCalculation1(s.expiry) / 365));

                //Condition checks for tenuity of option at the current instance and terminate the calculation if tenuity is lost
                if ((s.Ltp < Math.Abs(X - forwardPrice) && (s.optiontype == "CE" && X < forwardPrice)) || (s.Ltp < Math.Abs(X - forwardPrice) && (s.optiontype == "PE" && X > forwardPrice) || s.Ltp == 0))
                {
                    // Example: a CE at strike 90 with a forward of 100 and Ltp 8 (below 10) lands
                    // here. Volatility and all greeks are zeroed, delta becomes 1 for CE, −1
                    // otherwise, or 0 when Ltp is 0, and Ltp is set to 0.
                    s.volatility = 0;
                    if (s.Ltp == 0)
                        s.delta = 0;
                    else
                        if (s.optiontype == "CE")
                            s.delta = 1;
                        else
                            s.delta = -1;

                    s.gamma = 0;
                    s.theta = 0;
                    s.vega = 0;
                    s.vegaPut = 0;
                    s.Ltp = 0;
                    s.thetaPut = 0;
                    s.deltaPut = 0;
                    s.gammaPut = 0;
                    // The same record object is stored under P+token when the token is in o.dt and
                    // under H+token when it is in o.dthedge.
                    lock (o.kTokenvGreeks)
                    {
                        if ((o.dt != null && o.dt.Rows.Count > 0) || (o.dthedge != null && o.dthedge.Rows.Count > 0))
                        {
                            DataRow[] drindex = new DataRow[1];
                            drindex = o.dt.Select("token=" + s.token.ToString());
                            if (drindex.Length > 0)
                            {
                                // An empty Qty is stored as lot size 0 instead of
                                // being converted, which would throw.
                                s.qty = string.IsNullOrEmpty(Convert.ToString(drindex[0]["Qty"])) ? 0 : Convert.ToInt32(drindex[0]["Qty"]);
                                if (o.kTokenvGreeks.ContainsKey("P" + s.token.ToString()))
                                {
                                    o.kTokenvGreeks["P" + s.token.ToString()] = s;
                                }
                                else
                                {
                                    o.kTokenvGreeks.Add("P" + s.token.ToString(), s);
                                }
                            }
                            drindex = new DataRow[1];
                            drindex = o.dthedge.Select("token=" + s.token.ToString());
                            if (drindex.Length > 0)
                            {
                                // The hedge row's Qty replaces the portfolio row's. Because one
                                // object sits under both keys, a token in both tables shows the
                                // hedge quantity in both entries.
                                s.qty = Convert.ToInt32(drindex[0]["Qty"]);
                                if (o.kTokenvGreeks.ContainsKey("H" + s.token.ToString()))
                                {
                                    o.kTokenvGreeks["H" + s.token.ToString()] = s;
                                }
                                else
                                {
                                    o.kTokenvGreeks.Add("H" + s.token.ToString(), s);
                                }
                            }
                        }
                        // Returns from inside the lock; when neither table has rows, nothing is
                        // filed for this record.
                        return;
                    }
                }

                // In IV mode the volatility is searched for. In the other mode the greeks are
                // computed directly from s.volatility.
                if (CCOmmon.customGreeksSetting.Volatility == CCOmmon.BasedOnIV)
                {
                    // True when the token has no row in o.dt or its indexROW column is "1". A row
                    // with any other value makes the record get zeros instead of computed greeks.
                    Boolean pcrexists = false;
                    var drow1 = o.dt.Select("token=" + s.token.ToString(CultureInfo.InvariantCulture));
                    if (drow1.Length > 0)
                    {
                        pcrexists = (Convert.ToString(drow1[0]["indexROW"]) == "1") ? true : false;
                    }
                    else
                    {
                        pcrexists = true;
                    }

                    // Each pass prices at x1 and moves the bracket. If no pass meets the tolerance
                    // within 20 passes, the record keeps its earlier volatility and greeks and is
                    // not filed.
                    for (int iter = 0; iter < 20; iter++)            //Loop iterates maximum of 20 iterations
                    {
                        T = x1;
                        double val3 = 0;
                        bool flag = false;

                        if (s.optiontype == "CE")                 //Checks for Call Option and checks converges it til LP is obtain
                        {
                            OptionPricing();
                            val3 = S - S * 0.05;

                            if (X < val3)
                            {
                                flag = true;
                            }
                        }
                        else                                            //Checks for Put Option and checks converges it til LP is obtain
                        {
                            OptionPricingPutGreeks();
                            val3 = S + S * 0.05;

                            if (X > val3)
                            {
                                flag = true;
                            }

                        }

                        // This is the call or put price, depending on which method ran.
                        fairPrice = this.callPrice;

                        diff = s.Ltp - fairPrice;

                        if (flag)
                        {
                            if (Math.Abs(Math.Round(diff / s.Ltp * 100.0, 2)) <= 0.02)
                            {
                                flag = true;
                            }
                        }


                        // The tolerance depends on currency: IR needs the price within 0.01 and CR
                        // within 0.0001. For any other currency this never passes, so the loop
                        // always runs all 20 passes.
                        if ((s.currency == "IR" && Math.Abs(Math.Round(diff, 2)) <= 0.01) || (s.currency == "CR" && Math.Abs(Math.Round(diff, 4)) <= 0.0001))                //Checks if it is nearly converged to tolerable precison
                        {
                            if (pcrexists)
                            {
                                // The accepted volatility is x1. Ltp becomes the model price,
                                // unrounded, and greeks are rounded to four places. NaN passes the
                                // IsInfinity checks and is stored as it is.
                                s.volatility = x1;
                                s.delta = double.IsInfinity(delta) ? 0 : Math.Round((delta), 4);
                                s.gamma = double.IsInfinity(gamma) ? 0 : Math.Round((gamma), 4);
                                s.theta = double.IsInfinity(theta) ? 0 : Math.Round((theta), 4);
                                s.vega = double.IsInfinity(vega) ? 0 : Math.Round((vega), 4);
                                s.vegaPut = double.IsInfinity(vegaPut) ? 0 : Math.Round((vegaPut), 4);
                                s.Ltp = double.IsInfinity(callPrice) ? 0 : callPrice;
                                s.thetaPut = double.IsInfinity(thetaPut) ? 0 : Math.Round((thetaPut), 4);
                                s.deltaPut = double.IsInfinity(deltaPut) ? 0 : Math.Round((deltaPut), 4);
                                s.gammaPut = double.IsInfinity(gammaPut) ? 0 : Math.Round((gammaPut), 4);
                            }
                            else
                            {
                                s.volatility = 0;
                                s.delta = 0;
                                s.gamma = 0;
                                s.theta = 0;
                                s.vega = 0;
                                s.vegaPut = 0;
                                s.Ltp = 0;
                                s.thetaPut = 0;
                                s.deltaPut = 0;
                                s.gammaPut = 0;
                            }
                            if (s.qty == 0)
                            {
                                // Zero quantity falls back to the token's lot size; a token
                                // missing from ktokenvLotSize throws and ends calculate.
                                s.qty = PortFolioGreeksWatchControl.ktokenvLotSize[s.token];
                            }

                            lock (o.kTokenvGreeks)
                            {
                                if ((o.dt != null && o.dt.Rows.Count > 0) || (o.dthedge != null && o.dthedge.Rows.Count > 0))
                                {
                                    DataRow[] drindex = new DataRow[1];

                                    drindex = o.dt.Select("token=" + s.token.ToString());
                                    if (drindex.Length > 0)
                                    {
                                        // The portfolio table provides the lot size from
                                        // Qty. A hedge row found below replaces it
                                        // with its own Qty.
                                        s.qty = string.IsNullOrEmpty(Convert.ToString(drindex[0]["Qty"])) ? 0 : Convert.ToInt32(drindex[0]["Qty"]);
                                        if (o.kTokenvGreeks.ContainsKey("P" + s.token.ToString()))
                                        {
                                            o.kTokenvGreeks["P" + s.token.ToString()] = s;
                                        }
                                        else
                                        {
                                            o.kTokenvGreeks.Add("P" + s.token.ToString(), s);
                                        }
                                    }
                                    drindex = new DataRow[1];
                                    drindex = o.dthedge.Select("token=" + s.token.ToString());
                                    if (drindex.Length > 0)
                                    {
                                        s.qty = Convert.ToInt32(drindex[0]["Qty"]);
                                        if (o.kTokenvGreeks.ContainsKey("H" + s.token.ToString()))
                                        {
                                            o.kTokenvGreeks["H" + s.token.ToString()] = s;
                                        }
                                        else
                                        {
                                            o.kTokenvGreeks.Add("H" + s.token.ToString(), s);
                                        }
                                    }
                                }
                                else
                                {
                                    // With both tables empty, the record is filed under the bare
                                    // token with no prefix.
                                    if (o.kTokenvGreeks.ContainsKey(s.token.ToString()))
                                    {
                                        o.kTokenvGreeks[s.token.ToString()] = s;
                                    }
                                    else
                                    {
                                        o.kTokenvGreeks.Add(s.token.ToString(), s);
                                    }
                                }

                                // break releases the lock and leaves the for loop, ending the
                                // search.
                                break;
                            }
                        }

                        if (s.Ltp > fairPrice)           // Checks Last traded price is greater than fair premium price, To maintain the convergance
                        {
                            // Price too low: x3 remembers this guess. Once an upper bracket exists
                            // (x1 < x2), x1 moves halfway up to it. Otherwise x1 climbs by step,
                            // so from 2 it tries 4, 6 and so on until a price exceeds Ltp, say at
                            // 6, after which x1 moves halfway back down toward 4.
                            x3 = x1;
                            upperBound = x2;
                            if (x1 < x2)
                            {
                                if (fairPrice < s.Ltp)
                                {
                                    x1 = (x1 + upperBound) / 2;
                                    continue;
                                }
                            }
                            x1 += step;
                        }
                        else if (s.Ltp < fairPrice)       // if LP < FP then decrease the val
                        {
                            // Price too high: x1 becomes the upper bracket x2 and moves halfway
                            // down to x3. Trace from 2 with prices too high: 2, 1, 0.5, 0.25. If
                            // 0.25 then prices too low, x3 becomes 0.25 and x1 becomes
                            // (0.25+0.5)/2 = 0.375.
                            lowerBound = x3;
                            if (x1 > x3)
                            {
                                if (fairPrice > s.Ltp)
                                {
                                    x2 = x1;
                                    x1 = (x1 + lowerBound) / 2;
                                    continue;
                                }
                            }
                            if (x3 > step)
                            {
                                x3 -= step;
                            }
                        }
                    }
                }
                else
                {
                    // Single pricing at the record's volatility with no tolerance check; the
                    // result is written whatever the price difference.
                    if (s.optiontype == "CE")                //Conditional Part dealing with Option Type based on CE and PE
                    {
                        OptionPricing();
                    }
                    else
                    {
                        OptionPricingPutGreeks();
                    }

                    fairPrice = this.callPrice;
                    diff = s.Ltp - fairPrice;

                    Boolean pcrexists = false;
                    var drow1 = o.dt.Select("token=" + s.token.ToString(CultureInfo.InvariantCulture));
                    if (drow1.Length > 0)
                    {
                        pcrexists = (Convert.ToString(drow1[0]["indexROW"]) == "1") ? true : false;
                    }
                    else
                    {
                        pcrexists = true;
                    }

                    // s.volatility keeps the given value, and Ltp is replaced by the unrounded
                    // model price.
                    if (pcrexists)
                    {
                        s.delta = double.IsInfinity(delta) ? 0 : Math.Round((delta), 4);
                        s.gamma = double.IsInfinity(gamma) ? 0 : Math.Round((gamma), 4);
                        s.theta = double.IsInfinity(theta) ? 0 : Math.Round((theta), 4);
                        s.vega = double.IsInfinity(vega) ? 0 : Math.Round((vega), 4);
                        s.vegaPut = double.IsInfinity(vegaPut) ? 0 : Math.Round((vegaPut), 4);
                        s.Ltp = double.IsInfinity(callPrice) ? 0 : callPrice;
                        s.thetaPut = double.IsInfinity(thetaPut) ? 0 : Math.Round((thetaPut), 4);
                        s.deltaPut = double.IsInfinity(deltaPut) ? 0 : Math.Round((deltaPut), 4);
                        s.gammaPut = double.IsInfinity(gammaPut) ? 0 : Math.Round((gammaPut), 4);
                    }
                    else
                    {
                        s.delta = 0;
                        s.gamma = 0;
                        s.theta = 0;
                        s.vega = 0;
                        s.vegaPut = 0;
                        s.Ltp = 0;
                        s.thetaPut = 0;
                        s.deltaPut = 0;
                        s.gammaPut = 0;
                    }
                        
                    if (s.qty == 0)
                    {
                        s.qty = PortFolioGreeksWatchControl.ktokenvLotSize[s.token];
                    }
                    lock (o.kTokenvGreeks)
                    {
                        // Unlike the other two paths, this one files the record without re-reading
                        // Qty from the tables.
                        if ((o.dt != null && o.dt.Rows.Count > 0) || (o.dthedge != null && o.dthedge.Rows.Count > 0))
                        {
                            DataRow[] drindex = new DataRow[1];
                            drindex = o.dt.Select("token=" + s.token.ToString());
                            if ( drindex.Length > 0)
                            {

                                if (o.kTokenvGreeks.ContainsKey("P" + s.token.ToString()))
                                {
                                    o.kTokenvGreeks["P" + s.token.ToString()] = s;
                                }
                                else
                                {
                                    o.kTokenvGreeks.Add("P" + s.token.ToString(), s);
                                }
                            }
                            drindex = new DataRow[1];
                            drindex = o.dthedge.Select("token=" + s.token.ToString());
                            if ( drindex.Length > 0)
                            {
                                if (o.kTokenvGreeks.ContainsKey("H" + s.token.ToString()))
                                {
                                    o.kTokenvGreeks["H" + s.token.ToString()] = s;
                                }
                                else
                                {
                                    o.kTokenvGreeks.Add("H" + s.token.ToString(), s);
                                }
                            }
                        }
                        else
                        {
                            if (o.kTokenvGreeks.ContainsKey(s.token.ToString()))
                            {
                                o.kTokenvGreeks[s.token.ToString()] = s;
                            }
                            else
                            {
                                o.kTokenvGreeks.Add(s.token.ToString(), s);
                            }
                        }
                    }
                }
            }
            catch (InvalidCastException excep)
            {
                // An InvalidCastException, for example from Convert.ToInt32 on a non-numeric Qty,
                // is reported the same way as any other exception.
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, excep);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Prices one record from its own spot, strike, volatility, rate and daysrem, ignoring the
        /// day-count setting and the future-implied rate. Ltp gets the price rounded to two places,
        /// with NaN or infinity stored as 0. The same object is returned, including when an
        /// exception is caught.
        /// </summary>
        public PortFolioGreeksWatchControl.greeks CallCalculate(PortFolioGreeksWatchControl.greeks s)
        {
            try
            {
                S = s.spotprice;
                X = s.strikeprice;
                T = s.volatility;
                D2 = 0;
                D1 = s.interestrate;
                // With daysrem 0, d1 and d2 become ±infinity and the CDF clamps give S − X or 0
                // for a call. At S equal to X they are NaN, and the price is stored as 0.
                r = Convert.ToDouble(s.daysrem) / 365;

                if (s.optiontype == "CE")
                {

                    OptionPricingCall();
                }
                else
                {
                    OptionPricingPut();
                }

                s.Ltp = double.IsInfinity(callPrice) ? 0 : double.IsNaN(callPrice) ? 0 : Math.Round((callPrice), 2);

                return s;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return s;
            }
        }
        //Calculate the number of days reqd for expiry
        //Method takes expiry date as input
        //Ouput would number of days
        public static double DaysCalculation(string expStr)
        {
            try
            {

                TimeSpan time = Convert.ToDateTime(expStr + " 15:30:00", new CultureInfo("en-US")) - DateTime.Now;
                double days = time.Days;
                if (days > 0)
                    return days;
                else
                    return time.TotalDays / (375.0 / 1440);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(typeof(GreeksCalculator).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return 0;
            }
        }
        /// <summary>
        /// Gives the day count behind the future-implied rate and the forward price. With
        /// IncludeHolidays it counts whole calendar days from today's midnight; any other setting
        /// uses CCOmmon.CalculateBussinessDays, whereas calculate tests DontIncludeHolidays
        /// instead. A count at or below zero falls back to DaysCalculation's intraday fraction,
        /// parsed here with the current culture. With no try block, errors surface in calculate's
        /// catch.
        /// </summary>
        private static double DaysCalculation1(string expStr)
        {

            double temp = 0;
            if (CCOmmon.customGreeksSetting.DaysToExpire == CCOmmon.IncludeHolidays)
            {
                DateTime expDate = Convert.ToDateTime(expStr);
                TimeSpan remaining = expDate.Subtract(DateTime.Today);
                temp = temp = remaining.Days;
            }
            else
            {
                temp = CCOmmon.CalculateBussinessDays(expStr);
            }

            if (temp > 0)
            {
                return temp;
            }
            else
            {
                TimeSpan time = Convert.ToDateTime(expStr + " 15:30:00") - DateTime.Now;
                double days = time.Days;
                if (days > 0)
                    return days;
                else
                    return time.TotalDays / (375.0 / 1440);
            }
        }
    }
}
