/*
 * Prices calls and puts with the Black–Scholes formula with a continuous dividend yield, computes
 * their Greeks, and searches for the volatility at which the model price matches a traded price.
 * Inputs live in static fields shared by every instance, while calcCall and calcPut write d1, d2,
 * the price and the Greeks into instance fields. Callers must therefore set the statics first, as
 * the three public Calc methods do, and concurrent instances overwrite each other's inputs.
 * NormDis and PN supply the normal distribution through a series, and errors are logged and
 * swallowed.
 */
using Pelralix.TradeTiger.SheruAmibroker;
using System;

namespace Pelralix.TradeTiger.SheruAmibroker.Internal
{
    class OptionGreeksCalculator
    {
        /// <summary>
        /// Static inputs shared by all instances: dte is in years, and the three Calc methods
        /// always reset dividend to zero.
        /// </summary>
        public static double spot, strike, volarisk, dividend, ir, dte;
        double d1, d2, var1, var2;
        public double ValueCalc;
        public double delta;
        public double vega;
        public double theta;
        public double gamma;
        public double rho;
        public double dvegadtime, vanna, volga;
        /// <summary>
        /// With spot 100, strike 100, volatility 0.2, rate and dividend 0 and dte 1, d1 is 0.02/0.2
        /// = 0.1 and d2 is −0.1. Then N(d1) ≈ 0.5398 and N(d2) ≈ 0.4602, so the price is about
        /// 100·0.5398 − 100·0.4602 = 7.96.
        /// </summary>
        public void calcCall()
        {
          
                double LnOver = 0.0;
               double varadd = 0.0;
               double sqrtdte = 0.0;
            try
            {
                LnOver = Math.Log(spot / strike);
                varadd = Math.Pow(volarisk, 2);
                sqrtdte = Math.Pow(dte, 0.5);
                // A zero dte, volatility or strike can make these divisions or the log yield
                // infinity or NaN without throwing, so the catch does not fire and such values
                // pass into the outputs.
                d1 = (LnOver + ((ir - dividend + (varadd / 2)) * dte)) / (volarisk * sqrtdte);
                d2 = (LnOver + ((ir - dividend - (varadd / 2)) * dte)) / (volarisk * sqrtdte);

                var1 = NormDis(d1);
                var2 = NormDis(d2);

                ValueCalc = (spot * Math.Exp(-1 * dividend * dte) * var1) - (strike * Math.Exp(-1 * ir * dte) * var2);

                delta = Math.Exp(-1 * dividend * dte) * var1;

                // Theta is divided by 365 to give a per-day figure, and vega and rho are divided
                // by 100 to give the change per percentage point.
                theta = (-1 * (spot * (1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2)) * volarisk * Math.Exp((-1 * dividend * dte)) / (2 * Math.Sqrt(dte))) + (dividend * spot * var1 * Math.Exp(-1 * dividend * dte)) - (ir * strike * Math.Exp(-1 * ir * dte) * var2)) / 365;

                gamma = (1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * (Math.Exp((-1 * dividend * dte))) / (spot * volarisk * (Math.Sqrt(dte))));

                vega = ((1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * Math.Exp((-1 * dividend * dte))) / 100) * spot * Math.Sqrt(dte);

                rho = strike * dte * Math.Exp(-1 * ir * dte) * var2 * Math.Exp(-1 * dividend * dte) / 100;

                //vanna
                vanna = 1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * (d2 / volarisk) * (-1) * Math.Exp((-1 * dividend * dte));
                // calcPut repeats the volga, vanna and dvegadtime expressions exactly, so the two
                // methods must be changed together.
                volga = 1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * Math.Exp((-1 * dividend * dte)) * spot * Math.Sqrt((dte)) * (d1 * d2 / (volarisk * 100));
                dvegadtime = 1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * spot * Math.Sqrt(dte) * Math.Exp((-1 * dividend * dte)) * (dividend + ((ir - dividend) * d1) / (volarisk * Math.Sqrt(dte)) - (1 + (d1 * d2)) / (2 * dte * 100 * 365));
            }
            catch (Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }

        }
        /// <summary>
        /// Uses the same d1 and d2 as calcCall, with price K·e^(−rT)·N(−d2) − S·N(−d1) and delta
        /// e^(−qT)·(N(d1) − 1). For the 7.96 call example the put also prices near 7.96, with delta
        /// about −0.46.
        /// </summary>
        public void calcPut()
        {
            try
            {

           
            double LnOver = 0.0;
               double varadd = 0.0;
               double sqrtdte = 0.0;
               

            
                LnOver = Math.Log(spot / strike);

            
                varadd = Math.Pow(volarisk, 2);
                sqrtdte = Math.Pow(dte, 0.5);

                d1 = (LnOver + ((ir - dividend + (varadd / 2)) * dte)) / (volarisk * sqrtdte);
                
                d2 = (LnOver + ((ir - dividend - (varadd / 2)) * dte)) / (volarisk * sqrtdte);

                var1 = NormDis(d1);
                var2 = NormDis(d2);
                
                double var3 = spot * NormDis(-d1);
                double var4 = NormDis(-d2);
                double var5 = Math.Exp(-1 * ir * dte);

                ValueCalc = ((strike * var5 * var4) - var3);
           
                // A −1 sign factor that flips d1, d2 and the dividend and rate terms in the put
                // theta.
                double temp1 = (-1);

                delta = Math.Exp(-1 * dividend * dte) * (var1 - 1);

                theta = (-1 * (spot * (1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2)) * volarisk * Math.Exp(temp1 * dividend * dte)) / (2 * Math.Sqrt(dte)) + (temp1 * dividend * spot * NormDis(temp1 * d1) * Math.Exp(temp1 * dividend * dte)) - (temp1 * ir * strike * Math.Exp(temp1 * ir * dte) * NormDis(temp1 * d2))) / 365;

                gamma = (1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * Math.Exp((-1 * dividend * dte))) / (spot * volarisk * (Math.Sqrt(dte)));
                vega = ((1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * Math.Exp((-1 * dividend * dte))) / 100) * spot * Math.Sqrt(dte);

                rho = -1 * strike * dte * Math.Exp(-1 * ir * dte) * NormDis(-1 * d2) * Math.Exp(-1 * dividend * dte) / 100;

                vanna = 1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * (d2 / volarisk) * (-1) * Math.Exp((-1 * dividend * dte));
                volga = 1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * Math.Exp((-1 * dividend * dte)) * spot * Math.Sqrt((dte)) * (d1 * d2 / (volarisk * 100));
                dvegadtime = 1 / Math.Sqrt(2 * Math.PI) * Math.Exp((-1 * Math.Pow(d1, 2)) / 2) * spot * Math.Sqrt(dte) * Math.Exp((-1 * dividend * dte)) * (dividend + ((ir - dividend) * d1) / (volarisk * Math.Sqrt(dte)) - (1 + (d1 * d2)) / (2 * dte * 100 * 365));
           
            }
            catch (Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
       }
      
        /// <summary>
        /// PN(−99) is 0 because PN clamps below −6.5, so this returns PN(x) itself, the standard
        /// normal cumulative probability.
        /// </summary>
        private double NormDis(double x)
        {
            try
            {
                double _lower = -99;
                double _upper = x;

                return PN(_upper) - PN(_lower);
            }
             catch(Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                return 0d;
            }

        }
        /// <summary>
        /// Sums the Taylor series of the normal integral from 0 to x, then adds 0.5. Term i is
        /// (−1)^i·x^(2i+1)/((2i+1)·2^i·i!) times 1/√(2π), which is 0.3989422804. For x = 0 the
        /// first term is 0, the loop ends and the result is 0.5.
        /// </summary>
        private double PN(double x)
        {
            try
            {
                // Beyond ±6.5 the series is not evaluated and the result is clamped to 0 or 1.
                if (x < -6.5)
                    return 0d;
                if (x > 6.5)
                    return 1d;

                double _fact = 1;
                double _sum = 0;
                // Starting at 1 forces at least one pass, and the loop stops once a term's size
                // falls to e^−23, about 1e−10.
                double _term_i = 1;
                int i = 0;

                while (Math.Abs(_term_i) > Math.Exp(-23))
                {
                    _term_i = 0.3989422804 * Math.Pow(-1, i) * Math.Pow(x, i) / (2 * i + 1) / Math.Pow(2, i) * Math.Pow(x, i + 1) / _fact;
                    _sum = _sum + _term_i;
                    i++;
                    // _fact is updated after i is incremented, so on the next pass it holds i!.
                    _fact = _fact * i;
                }

                _sum = _sum + 0.5;
                if (_sum < 1e-10)
                    _sum = 0;

                return _sum;
             }
          catch (Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                return 0d;
            }
        }
        
       
       
        /// <summary>
        /// Tries up to 20 volatilities for one whose model price matches Ltp. Only on a match does
        /// it write the volatility, Greeks and CalcValue back; otherwise the object returns
        /// unchanged. The string EUROPEAN selects the call formulas, and any other optiontype
        /// selects the put formulas.
        /// </summary>
        public greeks CalcGreeksCall(greeks objstrategyinfo)
        {
            try
            {
                spot = objstrategyinfo.spotprice;//spotprice
                strike = objstrategyinfo.strikeprice;//strikeprice
                volarisk = objstrategyinfo.volatility;//volatility
                dividend = 0.0000;
                ir = objstrategyinfo.interestrate;
                dte = objstrategyinfo.daysrem/365;//days remaining

                double _f1 = 0;
                double _cutoff = 5;
                double _rootupper = 0;
                double _rootlower = 0;
                double _lowerbound = 0;
                double _upperbound = 0;

                // The search starts at 5 and grows by 5 while the price stays below Ltp, then
                // halves toward the last bound. If the price at 5 exceeds Ltp, _rootupper becomes
                // 5 and the next trial is (5 + 0)/2 = 2.5. If 2.5 then undershoots, the next trial
                // is (2.5 + 5)/2 = 3.75.
                double _sum = _cutoff;
                _rootupper = _sum;
                for (int i = 0; i < 20; i++)
                {
                    volarisk = _sum;

                    if (objstrategyinfo.optiontype == "EUROPEAN")
                    {
                        calcCall();
                    }
                    else
                        calcPut();

                    _f1 = ValueCalc;

                // *************** Root Search rounded to 0.01 decimal **********
                if (Math.Abs(Math.Round(objstrategyinfo.Ltp - _f1, 2)) <= .01)
                    {
                        objstrategyinfo.volatility = _sum;
                        objstrategyinfo.delta = delta;
                        objstrategyinfo.gamma = gamma;
                        objstrategyinfo.theta = theta;
                        objstrategyinfo.vega = vega;
                        objstrategyinfo.rho = rho;
                        objstrategyinfo.CalcValue = ValueCalc;
                        objstrategyinfo.dvegadtime = dvegadtime;
                        objstrategyinfo.vanna = vanna;
                        objstrategyinfo.volga = volga;
                        objstrategyinfo.CalcValue = ValueCalc;
                        break;
                    }
                    if (objstrategyinfo.Ltp > _f1)
                    {
                        _rootlower = _sum;
                        _upperbound = _rootupper;
                        if ((_sum < _rootupper) && (_f1 < objstrategyinfo.Ltp))
                        {
                            _sum = (_sum + _upperbound) / 2;
                        }
                        else
                            _sum = _sum + _cutoff;
                    }
                    else if (objstrategyinfo.Ltp < _f1)
                    {
                        _lowerbound = _rootlower;
                        if ((_sum > _rootlower) && (_f1 > objstrategyinfo.Ltp))
                        {
                            _rootupper = _sum;
                            _sum = (_sum + _lowerbound) / 2;
                        }
                        else
                        {
                            // Reached when the price is above Ltp but _sum is not above
                            // _rootlower. In that case _sum stays as it is and only the lower
                            // bound steps down by 5.
                            if (_rootlower > _cutoff)
                                _rootlower = _rootlower - _cutoff;
                        }

                    }

                }
                return objstrategyinfo;
            }
            catch (Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                return objstrategyinfo;
            }
        }

        /// <summary>
        /// Prices once with the volatility already in the object, with no search, and always
        /// overwrites the Greeks and CalcValue. optiontype picks the call or put formulas as in
        /// CalcGreeksCall.
        /// </summary>
        public greeks CalcGreeksPut(greeks objstrategyinfo)
        {
            try
            {
                spot = objstrategyinfo.spotprice;//spotprice
                strike = objstrategyinfo.strikeprice;//strikeprice
                volarisk = objstrategyinfo.volatility;//volatility
                dividend = 0.0000;
                ir = objstrategyinfo.interestrate;
                dte = objstrategyinfo.daysrem / 365;//days remaining

                if (objstrategyinfo.optiontype == "EUROPEAN")
                {
                    calcCall();
                }
                else
                    calcPut();

                objstrategyinfo.delta = delta;
                objstrategyinfo.gamma = gamma;
                objstrategyinfo.theta = theta;
                objstrategyinfo.vega = vega;
                objstrategyinfo.rho = rho;
                objstrategyinfo.CalcValue = ValueCalc;
                objstrategyinfo.dvegadtime = dvegadtime;
                objstrategyinfo.vanna = vanna;
                objstrategyinfo.volga = volga;
                objstrategyinfo.CalcValue = ValueCalc;

                return objstrategyinfo;
               
            }
            catch (Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                return objstrategyinfo;
            }
        }
        /// <summary>
        /// Runs the same search as CalcGreeksCall but only returns the volatility and writes
        /// nothing to the object. The result is the matching value, or after 20 misses the last
        /// trial value, which need not price to Ltp.
        /// </summary>
        public double CalcGreeksCallOnIV(greeks objstrategyinfo, int _flag)
        {
            double _sum = 0;
            try
            {
                spot = objstrategyinfo.spotprice;//spotprice
                strike = objstrategyinfo.strikeprice;//strikeprice
                volarisk = objstrategyinfo.volatility;//volatility
                dividend = 0.0000;
                ir = objstrategyinfo.interestrate;
                dte = objstrategyinfo.daysrem / 365;//days remaining

                double _f1 = 0;
                double _cutoff = 5;
                double _rootupper = 0;
                double _rootlower = 0;
                double _lowerbound = 0;
                double _upperbound = 0;

                _sum = _cutoff;
                _rootupper = _sum;
                for (int i = 0; i < 20; i++)
                {
                    volarisk = _sum;

                    if (objstrategyinfo.optiontype == "EUROPEAN")
                    {
                        calcCall();
                    }
                    else
                        calcPut();

                    _f1 = ValueCalc;

                    // *************** Root Search rounded to 0.01 decimal **********
                    if (Math.Abs(Math.Round(objstrategyinfo.Ltp - _f1, 2)) <= .01)
                    {
                        return _sum;

                    }
                    if (objstrategyinfo.Ltp > _f1)
                    {
                        _rootlower = _sum;
                        _upperbound = _rootupper;
                        if ((_sum < _rootupper) && (_f1 < objstrategyinfo.Ltp))
                        {
                            _sum = (_sum + _upperbound) / 2;
                        }
                        else
                            _sum = _sum + _cutoff;
                    }

                    else if (objstrategyinfo.Ltp < _f1)
                    {
                        _lowerbound = _rootlower;
                        if ((_sum > _rootlower) && (_f1 > objstrategyinfo.Ltp))
                        {
                            _rootupper = _sum;
                            _sum = (_sum + _lowerbound) / 2;
                        }
                        else
                        {
                            if (_rootlower > _cutoff)
                                _rootlower = _rootlower - _cutoff;
                        }

                    }

                }
            return _sum;
        }
            catch (Exception ex)
            {
                Logger.LogWriter("SpecComp Error: " + ex.Message + Environment.NewLine + ex.StackTrace);
                // If anything throws, the trial volatility reached so far is returned.
                return _sum;
            }
        }
    }
}
