/*
 * Computes the payoff of one position at a series of integer price points and stores one value per
 * price in kStrikevPayoff, plus a squared value per price in kStrikevVolPayoff. Callers set the
 * properties first (price list, strike, premium, quantity, type code and side code) and then call
 * one of four methods. calculatePayoff and CalculateVolPayoff walk the gaps between consecutive
 * entries of lstrike, while calculateSinglePayoff and CalculatesingleVolPayoff fill one given
 * price. Each write replaces any entry for the same price and leaves other entries alone, so
 * repeated calls add points. Exceptions go to the global exception handler instead of being
 * rethrown.
 */
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.PortFolioGreeksWatch
{
    public class CIndPayoff
    {
        /// <summary>
        /// Price points read by the two range-walking methods; it is not created in the
        /// constructor, so a null list makes their foreach throw, and that exception is reported.
        /// </summary>
        List<int> lstrike1;
        int token1;
        int strikeprice1;
        double NetPrice1;
        int Netqty1;
        string underlying1;
        /// <summary>
        /// Created in the constructor. Unless greekname is "Delta", the volatility methods set
        /// spotprice on this object and then replace this reference with the object that
        /// CallCalculate returns.
        /// </summary>
        public PortFolioGreeksWatchControl.greeks greeks;
        /// <summary>
        /// Payoff per evaluated price, keyed by the integer price; within this class only
        /// calculatePayoff and calculateSinglePayoff write it.
        /// </summary>
        public Dictionary<int, double> kStrikevPayoff;
        /// <summary>
        /// Square of a per-price value, written by the two volatility methods, so an entry is never
        /// negative.
        /// </summary>
        public Dictionary<int, double> kStrikevVolPayoff;
        string OptionType1;
        /// <summary>
        /// Side code: for "CE" and "PE" the values 1 and 2 pick different formulas, and any other
        /// value makes those branches write nothing.
        /// </summary>
        int buy1sell2_1;
        double Netpremium1;
        /// <summary>
        /// Both dictionaries and greeks are non-null after construction until a caller assigns over
        /// these public fields.
        /// </summary>
        public CIndPayoff()
        {
            kStrikevPayoff = new Dictionary<int, double>();
            kStrikevVolPayoff = new Dictionary<int, double>();
            greeks = new PortFolioGreeksWatchControl.greeks();
        }
        public List<int> lstrike
        {
            get { return lstrike1; }
            set { lstrike1 = value; }
        }
        public int token
        {
            get { return token1; }
            set { token1 = value; }
        }
        public int strikeprice
        {
            get { return strikeprice1; }
            set { strikeprice1 = value; }
        }
        public double NetPrice
        {
            get { return NetPrice1; }
            set { NetPrice1 = value; }
        }
        public int Netqty
        {
            get { return Netqty1; }
            set { Netqty1 = value; }
        }
        public string underlying
        {
            get { return underlying1; }
            set { underlying1 = value; }
        }
        public string OptionType
        {
            get { return OptionType1; }
            set { OptionType1 = value; }
        }
        public int buy1sell2
        {
            get { return buy1sell2_1; }
            set { buy1sell2_1 = value; }
        }
        public double Netpremium
        {
            get { return Netpremium1; }
            set { Netpremium1 = value; }
        }
        //Method to calculate Payoff

        public void calculatePayoff()
        {
            // Zero means no strike has been seen yet, so the first list element only seeds the
            // start of the walk.
            int previousstrike = 0;
            try
            {
                foreach (int strike in this.lstrike)
                {
                    // Each gap is split into about ten steps. For strikes 100 then 200, diff is 10
                    // and the loop visits 100, 110 … 190. On the first element diff is strike/10,
                    // but the loop runs zero times because previousstrike becomes strike below.
                    int diff = (strike - previousstrike) / 10;
                    // A gap under 10 would give a step of 0 and the loop below would never
                    // advance; the minimum of 1 prevents that. For a descending pair the loop does
                    // not run at all.
                    if (diff <= 0) diff = 1;
                    previousstrike = previousstrike != 0 ? previousstrike : strike;

                    // The upper strike is excluded, so the last price in lstrike gets no entry
                    // from this walk.
                    for (int range = previousstrike; range < strike; range = range + diff)
                    {
                        // The == comparison is ordinal and case-sensitive, so only the exact codes
                        // "CE" and "PE" use the option formulas; anything else, including null,
                        // takes the final else.
                        if (this.OptionType == "CE")
                        {
                            if (this.buy1sell2 == 1)
                            {
                                // At or below the strike the value is minus premium times
                                // quantity; above it, the excess over the strike is added. Strike
                                // 100, Netpremium 5, Netqty 2 gives -10 at range 100 and
                                // (110-100-5)*2 = 10 at range 110.
                                if (this.strikeprice >= range)
                                {
                                    if (kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff[range] = (-this.Netpremium * this.Netqty);
                                    }
                                    else
                                    {
                                        kStrikevPayoff.Add(range, -this.Netpremium * this.Netqty);
                                    }
                                }
                                else if (this.strikeprice < range)
                                {
                                    Double val = ((range - this.strikeprice - this.Netpremium) * this.Netqty);
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, val);
                                    }
                                    else { kStrikevPayoff[range] = val; }
                                }
                            }
                            else if (this.buy1sell2 == 2)
                            {
                                // Negative of the side-1 call formula: strike 100, premium 5, qty
                                // 2 gives +10 at range 100 and (100-110+5)*2 = -10 at range 110.
                                if (this.strikeprice >= range)
                                {
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, (this.Netpremium * this.Netqty));
                                    }
                                    else { kStrikevPayoff[range] = (this.Netpremium * this.Netqty); }
                                }
                                else if (this.strikeprice < range)
                                {
                                    Double val = ((this.strikeprice - range + this.Netpremium) * this.Netqty);
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, val);
                                    }
                                    else { kStrikevPayoff[range] = val; }
                                }
                            }
                        }
                        else if (this.OptionType == "PE")
                        {
                            if (this.buy1sell2 == 1)
                            {
                                // At or below the strike the value rises as the price falls:
                                // strike 100, premium 5, qty 2 gives (100-90-5)*2 = 10 at range 90
                                // and -10 above 100.
                                if (this.strikeprice >= range)
                                {
                                    Double val = ((this.strikeprice - range - this.Netpremium) * this.Netqty);
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, val);
                                    }
                                    else { kStrikevPayoff[range] = val; }
                                }
                                else if (this.strikeprice < range)
                                {
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, -this.Netpremium * this.Netqty);
                                    }
                                    else { kStrikevPayoff[range] = (-this.Netpremium * this.Netqty); }
                                }
                            }
                            else if (this.buy1sell2 == 2)
                            {
                                // Negative of the side-1 put formula: strike 100, premium 5, qty 2
                                // gives (90-100+5)*2 = -10 at range 90 and +10 above the strike.
                                if (this.strikeprice >= range)
                                {
                                    Double val = ((range - this.strikeprice + this.Netpremium) * this.Netqty);
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, val);
                                    }
                                    else { kStrikevPayoff[range] = val; }
                                }
                                else if (this.strikeprice < range)
                                {
                                    if (!kStrikevPayoff.ContainsKey(range))
                                    {
                                        kStrikevPayoff.Add(range, this.Netpremium * this.Netqty);
                                    }
                                    else { kStrikevPayoff[range] = (this.Netpremium * this.Netqty); }
                                }
                            }
                        }
                        else
                        {
                            double kvalue = 0;
                            // Ignores strikeprice and buy1sell2, so the value is linear in price:
                            // range 110, Netpremium 100, Netqty 2 gives 20.
                            kvalue = (range - this.Netpremium) * this.Netqty;
                            if (!kStrikevPayoff.ContainsKey(range))
                            {
                                kStrikevPayoff.Add(range, kvalue);
                            }
                            else { kStrikevPayoff[range] = kvalue; }
                        }
                    }
                    // The next gap starts at this strike; if a list element is 0, the element
                    // after it starts a fresh walk.
                    previousstrike = strike;
                }
            }
            catch (Exception ex)
            {
                // The walk stops at the first exception, and entries already written stay in the
                // dictionary.
                Global.GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        public void CalculateVolPayoff()
        {
            // Same strike walk and step rules as calculatePayoff, so the last strike gets no entry
            // here either.
            int previousstrike = 0;
            try
            {
                foreach (int strike in this.lstrike)
                {
                    int diff = (strike - previousstrike) / 10;
                    if (diff <= 0) diff = 1;
                    previousstrike = previousstrike != 0 ? previousstrike : strike;

                    for (int range = previousstrike; range < strike; range = range + diff)
                    {
                        // Exact, case-sensitive match. For "Delta" no greeks calculation runs and
                        // the value is ((range - Netpremium) * Netqty) squared: range 110, premium
                        // 100, qty 2 gives 20² = 400.
                        if (this.greeks.greekname == "Delta")
                        {
                            if (kStrikevVolPayoff.ContainsKey(range))
                            {
                                kStrikevVolPayoff[range] = Math.Pow((range - this.Netpremium) * this.Netqty, 2);
                            }
                            else { kStrikevVolPayoff.Add(range, Math.Pow((range - this.Netpremium) * this.Netqty, 2)); }
                        }
                        else
                        {
                            // A new calculator is created for every price point.
                            GreeksCalculator v = new GreeksCalculator();
                            greeks.spotprice = range;
                            // The returned object becomes the shared greeks, so the next price
                            // point sets spotprice on whatever CallCalculate returned this time.
                            greeks = v.CallCalculate(greeks);
                            if (kStrikevVolPayoff.ContainsKey(range))
                            {
                                // Unlike the Delta branch, Netqty scales only the premium term
                                // here and not volatility*Ltp.
                                kStrikevVolPayoff[range] = Math.Pow(greeks.volatility * greeks.Ltp - this.Netpremium * this.Netqty, 2);
                            }
                            else { kStrikevVolPayoff.Add(range, Math.Pow(greeks.volatility * greeks.Ltp - this.Netpremium * this.Netqty, 2)); }

                        }

                    }
                    previousstrike = strike;
                }


            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }


        }

        /// <summary>
        /// Applies the same branch formulas as calculatePayoff to the single price StrikePrice and
        /// writes only that key; like there, an unknown side code writes nothing for "CE" or "PE".
        /// </summary>
        public void calculateSinglePayoff(int StrikePrice)
        {
            try
            {
                if (this.OptionType == "CE")
                {
                    if (this.buy1sell2 == 1)
                    {
                        // StrikePrice is the evaluated price point, and strikeprice is the
                        // position's own strike.
                        if (this.strikeprice >= StrikePrice)
                        {
                            if (kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff[StrikePrice] = (-this.Netpremium * this.Netqty);
                            }
                            else
                            {
                                kStrikevPayoff.Add(StrikePrice, -this.Netpremium * this.Netqty);
                            }
                        }
                        else if (this.strikeprice < StrikePrice)
                        {
                            Double val = ((StrikePrice - this.strikeprice - this.Netpremium) * this.Netqty);
                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, val);
                            }
                            else { kStrikevPayoff[StrikePrice] = val; }
                        }
                    }
                    else if (this.buy1sell2 == 2)
                    {
                        if (this.strikeprice >= StrikePrice)
                        {
                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, (this.Netpremium * this.Netqty));
                            }
                            else { kStrikevPayoff[StrikePrice] = (this.Netpremium * this.Netqty); }
                        }
                        else if (this.strikeprice < StrikePrice)
                        {
                            Double val = ((this.strikeprice - StrikePrice + this.Netpremium) * this.Netqty);

                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, val);
                            }
                            else { kStrikevPayoff[StrikePrice] = val; }
                        }
                    }
                }
                else if (this.OptionType == "PE")
                {
                    if (this.buy1sell2 == 1)
                    {
                        if (this.strikeprice >= StrikePrice)
                        {
                            Double val = ((this.strikeprice - StrikePrice - this.Netpremium) * this.Netqty);
                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, val);
                            }
                            else { kStrikevPayoff[StrikePrice] = val; }
                        }
                        else if (this.strikeprice < StrikePrice)
                        {
                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, -this.Netpremium * this.Netqty);
                            }
                            else { kStrikevPayoff[StrikePrice] = (-this.Netpremium * this.Netqty); }
                        }
                    }
                    else if (this.buy1sell2 == 2)
                    {
                        if (this.strikeprice >= StrikePrice)
                        {
                            Double val = ((StrikePrice - this.strikeprice + this.Netpremium) * this.Netqty);
                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, val);
                            }
                            else { kStrikevPayoff[StrikePrice] = val; }
                        }
                        else if (this.strikeprice < StrikePrice)
                        {
                            if (!kStrikevPayoff.ContainsKey(StrikePrice))
                            {
                                kStrikevPayoff.Add(StrikePrice, this.Netpremium * this.Netqty);
                            }
                            else { kStrikevPayoff[StrikePrice] = (this.Netpremium * this.Netqty); }
                        }
                    }
                }
                else
                {
                    // Same linear formula as the range walk, independent of strikeprice and
                    // buy1sell2.
                    double kvalue = 0;
                    kvalue = (StrikePrice - this.Netpremium) * this.Netqty;
                    if (!kStrikevPayoff.ContainsKey(StrikePrice))
                    {
                        kStrikevPayoff.Add(StrikePrice, kvalue);
                    }
                    else { kStrikevPayoff[StrikePrice] = kvalue; }
                }

            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }



        /// <summary>
        /// Single-price counterpart of CalculateVolPayoff that writes only the StrikePrice key.
        /// </summary>
        public void CalculatesingleVolPayoff(int StrikePrice)
        {
            try
            {

                if (this.greeks.greekname == "Delta")
                {
                    if (kStrikevVolPayoff.ContainsKey(StrikePrice))
                    {
                        kStrikevVolPayoff[StrikePrice] = Math.Pow((StrikePrice - this.Netpremium) * this.Netqty, 2);
                    }
                    else { kStrikevVolPayoff.Add(StrikePrice, Math.Pow((StrikePrice - this.Netpremium) * this.Netqty, 2)); }
                }
                else
                {
                    GreeksCalculator v = new GreeksCalculator();
                    // Spot is set to the evaluated price before the calculator runs, and greeks is
                    // replaced by its result, as in the range walk.
                    greeks.spotprice = StrikePrice;
                    greeks = v.CallCalculate(greeks);
                    if (kStrikevVolPayoff.ContainsKey(StrikePrice))
                    {
                        kStrikevVolPayoff[StrikePrice] = Math.Pow(greeks.volatility * greeks.Ltp - this.Netpremium * this.Netqty, 2);
                    }
                    else { kStrikevVolPayoff.Add(StrikePrice, Math.Pow(greeks.volatility * greeks.Ltp - this.Netpremium * this.Netqty, 2)); }

                }
            }
            catch (Exception ex)
            {
                Global.GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }


    }
}
