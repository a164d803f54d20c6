/*
 * Builds a one-to-one vertical option spread. The constructor pairs the given call or put token
 * with a strike of the same type a chosen number of steps away. It fills two order-description
 * lists, for entering and reversing the spread, with one lot per leg. LongDiff and ShortDiff read
 * live quotes for both tokens from CCOmmon's price table and return the net price of taking the
 * spread in either direction. Each keeps its last result in Longdiff or Shortdiff between calls.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    using Pelralix.TradeTiger.Global;
    using System;

    public class Spread : IStrategy
    {

        #region Variables       
        public double Longdiff;
        public double Shortdiff;
        public double BEP;
        public double Risk;
        public double Reward;
        /// <summary>
        /// Signed number of strike steps from token1 to the second leg; calls move up by it and
        /// puts move down by it.
        /// </summary>
        public int StrikeNo = 0;
        /// <summary>
        /// Lot size of token1, left at 0 when the second strike has no token, which makes every
        /// list quantity 0.
        /// </summary>
        public int qty = 0;
        public int token1 = 0;
        /// <summary>
        /// Token at the offset strike; stays 0 when no token trades there.
        /// </summary>
        public int token2 = 0;
        public CCOmmon objccommon;
        public List<OrderInfo> LongOrder;
        public List<OrderInfo> ShortOrder;
        public bool isActive = true;
        public List<String> StgyTT = null;
        public List<String> StgyLTT = null;
        /// <summary>
        /// Working price entries, reloaded from KtokenVPricestruct on each price call.
        /// </summary>
        CCOmmon.pricestruct LPs, LPs2;
        CCOmmon.pricestruct SPs, SPs2;
        #endregion

        #region Public Members
        //Initialisation: Creates the spread
        //Takes strikeno (1=1st OTM, -1 1st ITM),token(call or put of any strike)        
        public Spread(int strikeno, int token, CCOmmon Reference)
        {
            objccommon = Reference;
            StrikeNo = strikeno;
            token1 = token;
            int newtokenstrikeprice = 0;

            #region Find Strikes
            // A token in neither the call map nor the put map leaves both lists null, so the
            // properties return null.
            if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
            {
                // Strikes are keyed in hundredths. With strikeDiff 0 the strike id is offset by
                // StrikeNo in the strike-id table, or 0 if absent. Otherwise StrikeNo steps are
                // added, e.g. StrikePrice 200, strikeDiff 500 and StrikeNo 2 give 20000 + 1000 =
                // 21000, listed as 210.
                if (objccommon.kcalltokenVcallputpair[token1].strikeDiff == 0)
                    newtokenstrikeprice = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo] : 0;
                else
                    newtokenstrikeprice = Convert.ToInt32(objccommon.kcalltokenVcallputpair[token1].StrikePrice * 100 + (StrikeNo * objccommon.kcalltokenVcallputpair[token1].strikeDiff));

                // An unmatched strike leaves token2 and qty at 0; the lists are still built, with
                // 0 quantities.
                if (objccommon.kcallStrikevsToken.ContainsKey(newtokenstrikeprice))
                {
                    token2 = objccommon.kcallStrikevsToken[newtokenstrikeprice];
                    qty = objccommon.kcalltokenVcallputpair[token1].Lotsize;
                }

                //Call Bull
                StgyTT = new List<string>();
                // The header entry carries the step count and option type. The leg entries give
                // type, strike, B/S side and lot size; the reverse list swaps the sides under a DO
                // header.
                StgyTT.Add(strikeno.ToString() + " " + "C" + " " + "MKT");
                StgyTT.Add("C" + " " + objccommon.kcalltokenVcallputpair[token1].StrikePrice.ToString() + " " + "B" + " " + qty);
                StgyTT.Add("C" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "S" + " " + qty);

                StgyLTT = new List<string>();
                StgyLTT.Add(strikeno.ToString() + " " + "C" + " " + "DO");
                StgyLTT.Add("C" + " " + objccommon.kcalltokenVcallputpair[token1].StrikePrice.ToString() + " " + "S" + " " + qty);
                StgyLTT.Add("C" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "B" + " " + qty);

            }
            else if (objccommon.kputtokenVcallputpair.ContainsKey(token1))
            {
                // Puts subtract the offset, so StrikeNo 1 with step 500 from strike 200 gives
                // 20000 - 500 = 19500.
                if (objccommon.kputtokenVcallputpair[token1].strikeDiff == 0)
                    newtokenstrikeprice = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId - StrikeNo) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId - StrikeNo] : 0;
                else
                    newtokenstrikeprice = Convert.ToInt32(objccommon.kputtokenVcallputpair[token1].StrikePrice * 100 - (StrikeNo * objccommon.kputtokenVcallputpair[token1].strikeDiff));

                if (objccommon.kputStrikevsToken.ContainsKey(newtokenstrikeprice))
                {
                    token2 = objccommon.kputStrikevsToken[newtokenstrikeprice];
                    qty = objccommon.kputtokenVcallputpair[token1].Lotsize;
                }

                //Put Bear
                StgyTT = new List<string>();
                StgyTT.Add(strikeno.ToString() + " " + "P" + " " + "MKT");
                StgyTT.Add("P" + " " + objccommon.kputtokenVcallputpair[token1].StrikePrice.ToString() + " " + "B" + " " + qty);
                StgyTT.Add("P" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "S" + " " + qty);

                StgyLTT = new List<string>();
                StgyLTT.Add(strikeno.ToString() + " " + "P" + " " + "DO");
                StgyLTT.Add("P" + " " + objccommon.kputtokenVcallputpair[token1].StrikePrice.ToString() + " " + "S" + " " + qty);
                StgyLTT.Add("P" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "B" + " " + qty);
                #endregion
            }
        }
        #endregion

        #region Properties
        public List<String> StrategyTT
        {
            get
            {
                return StgyTT;
            }
        }
        public List<String> StrategyLTT
        {
            get
            {
                return StgyLTT;
            }
        }
        #endregion

        #region Implementation of IStrategy
        /// <summary>
        /// Net price of buying token1 and selling token2: token1's buyerprice minus token2's
        /// sellerprice, e.g. 12 - 7 = 5. A missing price entry, no positive quote on either leg, or
        /// an exception reported through GeneralEvents returns the previous Longdiff (initially 0).
        /// </summary>
        public double LongDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(token1))
                {
                   
                    if (objccommon.KtokenVPricestruct.ContainsKey(token2))
                    {
                        LPs = objccommon.KtokenVPricestruct[token1];
                        LPs2 = objccommon.KtokenVPricestruct[token2];
                        LPs.buysell = 1;
                        LPs2.buysell = 2;

                        // When neither quote is positive, the calculation is skipped and the
                        // earlier result is kept.
                        if ((LPs2.sellerprice > 0) || (LPs.buyerprice > 0))
                        {
                            //Price difference
                            double temp_diff = 0;

                            if (LPs.buysell == 1)
                            {
                                temp_diff = LPs.buyerprice;
                            }
                            else
                            {
                                temp_diff = -LPs.sellerprice;
                            }

                            if (LPs2.buysell == 1)
                            {
                                temp_diff += LPs2.buyerprice;
                            }
                            else
                            {
                                temp_diff -= LPs2.sellerprice;
                            }

                            Longdiff = temp_diff;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

            return Longdiff;
        }

        /// <summary>
        /// Reverse direction: token2's buyerprice minus token1's sellerprice, e.g. 7 - 12 = -5,
        /// with the same fallbacks to the previous Shortdiff.
        /// </summary>
        public double ShortDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(token1))
                {
                    
                    if (objccommon.KtokenVPricestruct.ContainsKey(token2))
                    {
                        SPs = objccommon.KtokenVPricestruct[token1];
                        SPs2 = objccommon.KtokenVPricestruct[token2];
                        SPs.buysell = 2;
                        SPs2.buysell = 1;

                        // When token1's entry is marked as the last strike, 0 is returned and
                        // Shortdiff stays as it was.
                        if (SPs.isLastStrike)
                            return 0.0;

                        if ((SPs.sellerprice > 0) || (SPs2.buyerprice > 0))
                        {
                            //Price difference
                            double temp_diff = 0;

                            if (SPs.buysell == 1)
                            {
                                temp_diff = SPs.buyerprice;
                            }
                            else
                            {
                                temp_diff = -SPs.sellerprice;
                            }

                            if (SPs2.buysell == 1)
                            {
                                temp_diff += SPs2.buyerprice;
                            }
                            else
                            {
                                temp_diff -= SPs2.sellerprice;
                            }

                            Shortdiff = temp_diff;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

            return Shortdiff;
        }

        #endregion
    }
}
