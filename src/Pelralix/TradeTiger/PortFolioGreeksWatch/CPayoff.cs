/*
 * Combines the payoff curves of several option scrips, each held as a CIndPayoff keyed by token,
 * into one portfolio payoff by strike. The Calc methods ask each CIndPayoff to fill its own
 * strike-to-payoff map. CalPayOff then sums those maps at sample points between consecutive
 * strikes and calls CalculateBEP, which interpolates the zero crossings into LBEP and sets
 * MaxProfit and MaxLoss. The per-scrip calculation has to run before CalPayOff, because the sum
 * reads each scrip's kStrikevPayoff directly. Exceptions in these methods are logged and
 * swallowed, so results can be left partly filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Data;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public partial class CPayoff
    {
        /// <summary>
        /// Dictionary this dictionary has token and their instance of CIndPayoff class.
        /// initialize in constructor.
        /// </summary>
        private Dictionary<int, CIndPayoff> _kTokenvPayoff;

        /// <summary>
        /// this list contain strike price of selected token.
        /// </summary>
        private List<int> _lStrike;

        /// <summary>
        /// this list contains lower and upper Break Even point
        /// </summary>
        private List<int> _LBEP;

        public System.Data.DataTable dtPayoffqty; 

        /// <summary>
        /// this is maximum profit of trade book
        /// </summary>
        private double _MaxProfit;

        /// <summary>
        /// this is maximum loss of trade book
        /// </summary>
        private double _MaxLoss;

        /// <summary>
        /// it contains a strike price variation corresponding to all scrip of that strike.
        /// </summary>
        private Dictionary<int, double> _kStrikevPayoff;

        /// <summary>
        /// it contains a strike price variation corresponding to all scrip of that strike.
        /// </summary>
        private Dictionary<int, double> _kStrikevVolPayoff;

        /// <summary>
        /// this is the interval between different strike prices.
        /// </summary>
        public double strikePriceInterval;

        /// <summary>
        /// The passed dictionary is kept by reference, so the caller and this object share one set
        /// of CIndPayoff instances; the empty dictionary allocated just before it is discarded.
        /// Duplicate strikes are removed and the first-seen order is kept, and that order drives
        /// the pairing of neighbouring strikes in CalPayOff and CalculateBEP.
        /// </summary>
        public CPayoff(Dictionary<int, CIndPayoff> ktokenvpayoff, List<int> lstrike)
        {
            _kTokenvPayoff = new Dictionary<int, CIndPayoff>();
            _kStrikevPayoff = new Dictionary<int, double>();
            _kStrikevVolPayoff = new Dictionary<int, double>();
            _LBEP = new List<int>();
            _kTokenvPayoff = ktokenvpayoff;
            _lStrike = lstrike.Distinct().ToList();
        }

        /// <summary>
        /// Setting this replaces the dictionary that every Calc method and CalPayOff read at call
        /// time.
        /// </summary>
        public Dictionary<int, CIndPayoff> kTokenvPayoff
        {
            get { return _kTokenvPayoff; }
            set { _kTokenvPayoff = value; }
        }

        public List<int> lStrike
        {
            get { return _lStrike; }
            set { _lStrike = value; }
        }

        public List<int> LBEP
        {
            get { return _LBEP; }
            set { _LBEP = value; }
        }

        public double MaxProfit
        {
            get { return _MaxProfit; }
            set { _MaxProfit = value; }
        }

        public double MaxLoss
        {
            get { return _MaxLoss; }
            set { _MaxLoss = value; }
        }

        public Dictionary<int, double> kStrikevPayoff
        {
            get { return _kStrikevPayoff; }
            set { _kStrikevPayoff = value; }
        }

        public Dictionary<int, double> kStrikevVolPayoff
        {
            get { return _kStrikevVolPayoff; }
            set { _kStrikevVolPayoff = value; }
        }

        /// <summary>The put strikes PayOffWatch lists (one row a strike that both value maps hold).</summary>
        public List<int> PutStrikeList { get; set; }

        /// <summary>The call strikes PayOffWatch lists.</summary>
        public List<int> CallStrikeList { get; set; }

        /// <summary>Put value by strike, read by PayOffWatch as the buy cost (both scaled by 100).</summary>
        public Dictionary<int, double> HTPutValues { get; set; }

        /// <summary>Call value by strike, read by PayOffWatch as the sell cost (both scaled by 100).</summary>
        public Dictionary<int, double> HTCallValues { get; set; }

        public void CalcScripwisePayoff()
        {
            // The try wraps the whole loop, so an exception from one scrip stops the remaining
            // scrips from being recalculated.
            try
            {
                foreach (KeyValuePair<int, CIndPayoff> kvalue in kTokenvPayoff)
                {
                    kvalue.Value.calculatePayoff();
                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
        }

        public void CalcQntywisePayoff() 
        { 
        
        }
        public void CalcScripwiseVolPayoff()
        {
            try
            {
                foreach (KeyValuePair<int, CIndPayoff> kvalue in kTokenvPayoff)
                {
                    kvalue.Value.CalculateVolPayoff();
                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Recomputes every scrip for one strike value only, with the same stop-on-first-error loop
        /// as CalcScripwisePayoff.
        /// </summary>
        public void CalcSingleScripPayoff(int StrikePrice)
        {
            try
            {
                foreach (KeyValuePair<int, CIndPayoff> kvalue in kTokenvPayoff)
                {
                    kvalue.Value.calculateSinglePayoff(StrikePrice);
                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Volatility counterpart of CalcSingleScripPayoff, forwarding the strike to each scrip's
        /// CalculatesingleVolPayoff.
        /// </summary>
        public void CalcSingleScripVolPayoff(int StrikePrice)
        {
            try
            {
                foreach (KeyValuePair<int, CIndPayoff> kvalue in kTokenvPayoff)
                {
                    kvalue.Value.CalculatesingleVolPayoff(StrikePrice);
                }
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Builds the aggregate curve by splitting each gap between consecutive strikes into steps
        /// of one tenth of the gap and summing all scrips' payoffs at each step, rounded to two
        /// decimals. The returned dictionary is the same instance as kStrikevPayoff, and entries
        /// from earlier calls stay unless they are overwritten.
        /// </summary>
        public Dictionary<int, double> CalPayOff()
        {
            int iArryCounter = 0;
            int max = 0;
            try
            {
                foreach (int temp1 in lStrike)
                {
                    int d;
                    int comInt;

                    // Integer division sets the step. Strikes 100 then 200 give d = 10 and points
                    // 100, 110 … 190. Strikes 100 then 155 give d = 5 and points 100, 105 … 150.
                    // The upper strike itself is not sampled. On the first strike iArryCounter is
                    // 0, so comInt starts at that strike and no points are made; the first strike
                    // only seeds the start of the next gap.
                    d = (temp1 - iArryCounter) / 10;
                    if (iArryCounter != 0)
                        max = iArryCounter;
                    else
                        max = temp1;

                    iArryCounter = max;

                    comInt = iArryCounter;
                    // Runs only when the current strike is above the previous one, so a lower
                    // strike produces no points for that gap.
                    while (comInt < temp1)
                    {
                        double dAggregateScripPayoff = 0;
                        foreach (KeyValuePair<int, CIndPayoff> value1 in kTokenvPayoff)
                        {
                            // The indexer needs every scrip to have a value at each sample point.
                            // A missing key throws KeyNotFoundException, which ends the whole
                            // method in the general catch before CalculateBEP runs.
                            dAggregateScripPayoff = dAggregateScripPayoff + value1.Value.kStrikevPayoff[comInt];
                        }

                        if (kStrikevPayoff.ContainsKey(comInt))
                            kStrikevPayoff[comInt] = Math.Round(dAggregateScripPayoff, 2);
                        else
                            kStrikevPayoff.Add(comInt, Math.Round(dAggregateScripPayoff, 2));
                        comInt += d;
                    }
                    iArryCounter = temp1;
                }
                // Break-even points and the max/min are refreshed only after the whole curve has
                // been built.
                CalculateBEP();
            }
            catch (InvalidCastException e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }

            return kStrikevPayoff;
        }

        /// <summary>
        /// Checks only adjacent pairs of the listed strikes, not the intermediate sample points. It
        /// records a break-even wherever the payoff changes sign strictly between the two; a payoff
        /// of exactly 0 at a strike adds no entry. LBEP is not cleared here, so points from earlier
        /// calls remain.
        /// </summary>
        public void CalculateBEP()
        {
            //this list contains strike price at Break Even Point, if Upper And Lower BEP are equal,
            //single item is added
            try
            {
                int iCount = 0;
                int icheck;
                int iStrike1;
                int iStrike2;
                int iStrikeNearerZero;

                while (iCount < (lStrike.Count - 1))
                {
                    icheck = lStrike.ElementAt(iCount);

                    if (kStrikevPayoff.ContainsKey(icheck))
                    {
                        // Both ends must already be in the curve. CalPayOff does not sample the
                        // last strike, so the final pair is skipped unless that key was stored
                        // earlier.
                        if (kStrikevPayoff.ContainsKey(lStrike.ElementAt(iCount + 1)))
                        {
                            iStrike1 = lStrike.ElementAt(iCount);
                            iStrike2 = lStrike.ElementAt(iCount + 1);
                            if (kStrikevPayoff[iStrike1] > 0 && kStrikevPayoff[iStrike2] < 0)
                            {
                                // Linear interpolation of the zero crossing, weighting each strike
                                // by the other's absolute payoff. Example: 100 at +50 and 110 at
                                // -150 give (100*150 + 110*50) / 200 = 102.5, which
                                // Convert.ToInt32 rounds to even, giving 102.
                                iStrikeNearerZero = Convert.ToInt32((((iStrike1 * Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike2]))) + (iStrike2 * Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike1])))) / (Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike1])) + Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike2])))));
                                if (!LBEP.Contains(iStrikeNearerZero))
                                {
                                    LBEP.Add(iStrikeNearerZero);
                                }
                                // The break-even is stored as a zero entry, so the curve passes
                                // through it and the max/min scan below includes it.
                                if (!kStrikevPayoff.ContainsKey(iStrikeNearerZero))
                                {
                                    kStrikevPayoff.Add(iStrikeNearerZero, 0);
                                }
                                else
                                {
                                    kStrikevPayoff[iStrikeNearerZero] = 0;
                                }
                            }
                            // Mirror case, from negative to positive, with the same interpolation.
                            // The two sign tests exclude each other, so each pair adds at most one
                            // point.
                            if (kStrikevPayoff[iStrike1] < 0 && kStrikevPayoff[iStrike2] > 0)
                            {
                                iStrikeNearerZero = Convert.ToInt32((((iStrike1 * Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike2]))) + (iStrike2 * Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike1])))) / (Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike1])) + Math.Abs(Convert.ToDouble(kStrikevPayoff[iStrike2])))));
                                if (!LBEP.Contains(iStrikeNearerZero))
                                {
                                    LBEP.Add(iStrikeNearerZero);
                                }
                                if (!kStrikevPayoff.ContainsKey(iStrikeNearerZero))
                                {
                                    kStrikevPayoff.Add(iStrikeNearerZero, 0);
                                }
                                else
                                {
                                    kStrikevPayoff[iStrikeNearerZero] = 0;
                                } 
                            }
                        }                        
                    }
                    iCount++;
                }

                // Aggregate scans every curve point, including the interpolated zeros, for the
                // largest and smallest payoff. On an empty curve it throws
                // InvalidOperationException, which is caught below, and the previous MaxProfit and
                // MaxLoss stay.
                MaxProfit = kStrikevPayoff.Aggregate((l, r) => l.Value > r.Value ? l : r).Value; // to get max value of MTM
                MaxLoss = kStrikevPayoff.Aggregate((l, r) => l.Value < r.Value ? l : r).Value; // to get min value of MTM
            }
            catch (InvalidCastException e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
        }
    }
}
