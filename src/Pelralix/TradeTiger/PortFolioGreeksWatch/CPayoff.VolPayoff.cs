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
    // CalVolPayOff: another version's volatility payoff at the break-even strikes, which nothing calls.
    public partial class CPayoff
    {
        public Dictionary<int, double> CalVolPayOff()
        {
            int iArryCounter = 0;
            int max = 0;
            try
            {
                // Break-even strikes are not on the stepped grid, so each scrip's volatility
                // payoff is worked out at those strikes before the totals below read
                // kStrikevVolPayoff at them.
                foreach (KeyValuePair<int, CIndPayoff> valuePair in kTokenvPayoff)
                {
                    foreach (int temp1 in LBEP)
                    {
                        // A scrip whose token is the volatility broadcast is valued as (strike -
                        // Netpremium) * Netqty; for example 104 - 100 with quantity 50 gives 200.
                        if (valuePair.Value.greeks.token.Equals((uint)ISharedDataStore.eT_BCAST.VOLATILITY))
                        {
                            if (valuePair.Value.kStrikevVolPayoff.ContainsKey(temp1))
                            {
                                valuePair.Value.kStrikevVolPayoff[temp1] = Math.Round(((temp1 - (valuePair.Value.Netpremium)) * (valuePair.Value.Netqty)), 2);
                            }
                            else
                            {
                                valuePair.Value.kStrikevVolPayoff.Add(temp1, Math.Round(((temp1 - (valuePair.Value.Netpremium)) * (valuePair.Value.Netqty)), 2));
                            }
                        }
                        else
                        {
                            CGreeksCalculator lGreeksCalculator = new CGreeksCalculator();
                            // The greeks are recomputed at the break-even strike and then passed
                            // through RenameForPut, and the result replaces the scrip's greeks
                            // object, so the scrip's greeks afterwards hold values for the last
                            // break-even strike.
                            valuePair.Value.greeks.Calculate(temp1);

                            valuePair.Value.greeks = lGreeksCalculator.RenameForPut(valuePair.Value.greeks);

                            if (valuePair.Value.kStrikevVolPayoff.ContainsKey(temp1))
                            {
                                // The payoff is greeks.S times greeks.avgPrice less Netqty times
                                // Netpremium, rounded to two places.
                                valuePair.Value.kStrikevVolPayoff[temp1] = Math.Round(((valuePair.Value.greeks.S * valuePair.Value.greeks.avgPrice) - ((valuePair.Value.Netqty) * (valuePair.Value.Netpremium))), 2);
                            }
                            else
                            {
                                valuePair.Value.kStrikevVolPayoff.Add(temp1, Math.Round(((valuePair.Value.greeks.S * valuePair.Value.greeks.avgPrice) - ((valuePair.Value.Netqty) * (valuePair.Value.Netpremium))), 2));
                            }
                        }
                    }
                }


                // This uses the same stepping as CalPayOff. It reads each scrip's
                // kStrikevVolPayoff, so CalcScripwiseVolPayoff or CalcSingleScripVolPayoff must
                // already have filled the stepped points.
                iArryCounter = 0;
                foreach (int temp1 in lStrike)
                {
                    int d;
                    int comInt;

                    d = (temp1 - iArryCounter) / 10;
                    if (iArryCounter != 0)
                        max = iArryCounter;
                    else
                        max = temp1;

                    iArryCounter = max;

                    comInt = iArryCounter;
                    while (comInt < temp1)
                    {
                        double dAggregateScripPayoff = 0;
                        foreach (KeyValuePair<int, CIndPayoff> value1 in kTokenvPayoff)
                        {
                            dAggregateScripPayoff = dAggregateScripPayoff + value1.Value.kStrikevVolPayoff[comInt];
                        }
                        // Unlike CalPayOff, the volatility totals are not rounded.
                        if (kStrikevVolPayoff.ContainsKey(comInt))
                            kStrikevVolPayoff[comInt] = dAggregateScripPayoff;
                        else
                            kStrikevVolPayoff.Add(comInt, dAggregateScripPayoff);

                        comInt += d;
                    }
                    iArryCounter = temp1;
                }

                iArryCounter = 0;

                //overall total
                foreach (int temp1 in LBEP)
                {
                    double dAggregateScripPayoff = 0;
                    foreach (KeyValuePair<int, CIndPayoff> value1 in kTokenvPayoff)
                    {
                        dAggregateScripPayoff = dAggregateScripPayoff + value1.Value.kStrikevVolPayoff[temp1];
                    }
                    if (kStrikevVolPayoff.ContainsKey(temp1))
                        kStrikevVolPayoff[temp1] = dAggregateScripPayoff;
                    else
                        kStrikevVolPayoff.Add(temp1, dAggregateScripPayoff);
                }

            }
            catch (InvalidCastException e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }
            catch (Exception e)
            {
                Logger.Logger.LogError(Constants.eModuleName.StockWatch.ToString(), MethodBase.GetCurrentMethod().Name, e);
            }

            return kStrikevVolPayoff;
        }
    }
}
