/*
 * Builds a two-leg ratio option position on one underlying. The constructor pairs the given call
 * or put token with the neighbouring strike of the same type, fills two order-description lists
 * and sets each leg's quantity from a ratio code. LongDiff and ShortDiff read live quotes for both
 * tokens from the shared price table in CCOmmon. They return the ratio-weighted net price of
 * entering the position one way or the other. Both depend on token1 and token2 from the
 * constructor, and each keeps its last result in Longdiff or Shortdiff between calls.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    using Pelralix.TradeTiger.Global;
    using System;

    public class RatioSpread : IStrategy
    {

        #region Variables       
        public double Longdiff;
        public double Shortdiff;
        public double BEP;
        public double Risk;
        public double Reward;
        /// <summary>
        /// Never read or written in this class.
        /// </summary>
        public int StrikeNo = 0;
        /// <summary>
        /// Lot size of token1, set only when the second strike's token is found; otherwise it stays
        /// 0 and every quantity in the order lists is 0.
        /// </summary>
        public int qty = 0;
        /// <summary>
        /// Ratio code from the constructor: 1 means 1:2, 2 means 1:3 and 3 means 2:3 (first leg to
        /// second leg). Any other value leaves the leg multipliers at 0 and assigns no ratios in
        /// the price methods.
        /// </summary>
        public int Ratio123 = 0;
        public int token1 = 0;
        /// <summary>
        /// Token of the neighbouring strike; stays 0 if that strike has no token, so the price
        /// lookups then depend on the table having an entry for 0.
        /// </summary>
        public int token2 = 0;
        public CCOmmon objccommon;
        public List<OrderInfo> LongOrder;
        public List<OrderInfo> ShortOrder;
        public bool isActive = true;
        public List<String> StgyTT = null;
        public List<String> StgyLTT = null;
        /// <summary>
        /// Working price entries, reloaded from KtokenVPricestruct on each LongDiff or ShortDiff
        /// call.
        /// </summary>
        CCOmmon.pricestruct LPs, LPs2;
        CCOmmon.pricestruct SPs, SPs2;
        #endregion

        #region Public Members
        //Initialisation: Creates the RatioSpread
        public RatioSpread(int ratio, int token, CCOmmon Reference)
        {
            objccommon = Reference;
            Ratio123 = ratio;
            token1 = token;
            int newtokenstrikeprice = 0;
            int Ratio1 = 0, Ratio2 = 0;
            // Map the ratio code to the multipliers applied to the lot size of each leg in the
            // order lists.
            if (Ratio123==1)
            {
                Ratio1 = 1;
                Ratio2 = 2;
            }
            else if (Ratio123 == 2)
            {
                Ratio1 = 1;
                Ratio2 = 3;
            }
            else if (Ratio123 == 3)
            {
                Ratio1 = 2;
                Ratio2 = 3;
            }

            #region Find Strikes
            // Calls pair with the next higher strike and puts with the next lower one. A token in
            // neither map leaves StgyTT and StgyLTT null, so both properties return null.
            if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
            {
                // Strikes are keyed in hundredths. With strikeDiff 0 the next strike comes from
                // the strike-id table, or 0 if StrikeId+1 is absent. Otherwise the step is added,
                // e.g. StrikePrice 100.5 and strikeDiff 50 give 10050 + 50 = 10100.
                if (objccommon.kcalltokenVcallputpair[token1].strikeDiff == 0)
                    newtokenstrikeprice = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + 1) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + 1] : 0;
                else
                    newtokenstrikeprice = Convert.ToInt32(objccommon.kcalltokenVcallputpair[token1].StrikePrice * 100 + (objccommon.kcalltokenVcallputpair[token1].strikeDiff));
                
                // An unmatched strike leaves token2 and qty at 0, but the lists below are still
                // built.
                if (objccommon.kcallStrikevsToken.ContainsKey(newtokenstrikeprice))
                {
                    token2 = objccommon.kcallStrikevsToken[newtokenstrikeprice];
                    qty = objccommon.kcalltokenVcallputpair[token1].Lotsize;
                }

                //Call Bear
                StgyTT = new List<string>();
                // The first entry is a header (option type and MKT). The next two describe the
                // legs as type, strike, B/S side and quantity, with the second strike turned back
                // into price units, e.g. 10100 becomes 101.
                StgyTT.Add("C" + " " + "MKT");
                // Worked example: lot size 50 with code 2 gives a buy of 50 here and a sell of 150
                // at the next strike.
                StgyTT.Add("C" + " " + objccommon.kcalltokenVcallputpair[token1].StrikePrice.ToString() + " " + "B" + " " + qty * Ratio1);
                StgyTT.Add("C" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "S" + " " + qty * Ratio2);

                // The reverse list has the same legs with the sides swapped and a DO header.
                StgyLTT = new List<string>();
                StgyLTT.Add("C" + " " + "DO");
                StgyLTT.Add("C" + " " + objccommon.kcalltokenVcallputpair[token1].StrikePrice.ToString() + " " + "S" + " " + qty * Ratio1);
                StgyLTT.Add("C" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "B" + " " + qty * Ratio2);
                
            }
            else if (objccommon.kputtokenVcallputpair.ContainsKey(token1))
            {
                // Puts step down: StrikeId-1 from the table, or the step subtracted, e.g. 10000 -
                // 50 = 9950.
                if (objccommon.kputtokenVcallputpair[token1].strikeDiff == 0)
                    newtokenstrikeprice = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId - 1) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId - 1] : 0;
                else
                    newtokenstrikeprice = Convert.ToInt32(objccommon.kputtokenVcallputpair[token1].StrikePrice * 100 - ( objccommon.kputtokenVcallputpair[token1].strikeDiff));

                if (objccommon.kputStrikevsToken.ContainsKey(newtokenstrikeprice))
                {
                    token2 = objccommon.kputStrikevsToken[newtokenstrikeprice];
                    qty = objccommon.kputtokenVcallputpair[token1].Lotsize;
                }

                //Put Bull  
                StgyTT = new List<string>();
                StgyTT.Add("P" + " " + "MKT");
                StgyTT.Add("P" + " " + objccommon.kputtokenVcallputpair[token1].StrikePrice.ToString() + " " + "B" + " " + qty * Ratio1);
                StgyTT.Add("P" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "S" + " " + qty * Ratio2);

                StgyLTT = new List<string>();
                StgyLTT.Add("P" + " " + "DO");
                StgyLTT.Add("P" + " " + objccommon.kputtokenVcallputpair[token1].StrikePrice.ToString() + " " + "S" + " " + qty * Ratio1);
                StgyLTT.Add("P" + " " + (Convert.ToDouble(newtokenstrikeprice) / 100).ToString() + " " + "B" + " " + qty * Ratio2);
                
                #endregion
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Both properties return the lists built by the constructor as they are.
        /// </summary>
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
        /// Net price of buying token1 and selling token2, each weighted by its ratio:
        /// buyerprice*ratio1 - sellerprice*ratio2. E.g. code 1 with buyerprice 10 and sellerprice 4
        /// gives 10 - 8 = 2. A missing price entry, non-positive quotes on both legs, or an
        /// exception reported through GeneralEvents leaves the previous Longdiff (initially 0) as
        /// the return value.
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
                        // These side flags pick the branches below: leg one uses its buyer price
                        // and leg two its seller price.
                        LPs.buysell = 1;
                        LPs2.buysell = 2;

                        if (Ratio123 == 1)
                        {
                            LPs.ratio = 1;
                            LPs2.ratio = 2;
                        }
                        else if (Ratio123 == 2)
                        {
                            LPs.ratio = 1;
                            LPs2.ratio = 3;
                        }
                        else if (Ratio123 == 3)
                        {
                            LPs.ratio = 2;
                            LPs2.ratio = 3;
                        }

                        // When neither quote is positive, the calculation is skipped and the last
                        // value is kept.
                        if ((LPs2.sellerprice > 0) || (LPs.buyerprice > 0))
                        {
                            //Price difference
                            double temp_diff = 0;

                            if (LPs.buysell == 1)
                            {
                                temp_diff = LPs.buyerprice*LPs.ratio;
                            }
                            else
                            {
                                temp_diff = -LPs.sellerprice*LPs.ratio;
                            }

                            if (LPs2.buysell == 1)
                            {
                                temp_diff += LPs2.buyerprice*LPs2.ratio;
                            }
                            else
                            {
                                temp_diff -= LPs2.sellerprice*LPs2.ratio;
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
        /// Mirror of LongDiff with the sides swapped: -sellerprice*ratio1 + buyerprice*ratio2. E.g.
        /// code 1 with sellerprice 10 and buyerprice 4 gives -10 + 8 = -2. The same fallbacks to
        /// the previous Shortdiff apply.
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

                        if (Ratio123 == 1)
                        {
                            SPs.ratio = 1;
                            SPs2.ratio = 2;
                        }
                        else if (Ratio123 == 2)
                        {
                            SPs.ratio = 1;
                            SPs2.ratio = 3;
                        }
                        else if (Ratio123 == 3)
                        {
                            SPs.ratio = 2;
                            SPs2.ratio = 3;
                        }

                        // When token1's entry is flagged as the last strike, 0 is returned and
                        // Shortdiff is left unchanged.
                        if (SPs.isLastStrike)
                            return 0.0;

                        if ((SPs.sellerprice > 0) || (SPs2.buyerprice > 0))
                        {
                            //Price difference
                            double temp_diff = 0;

                            if (SPs.buysell == 1)
                            {
                                temp_diff = SPs.buyerprice*SPs.ratio;
                            }
                            else
                            {
                                temp_diff = -SPs.sellerprice*SPs.ratio;
                            }

                            if (SPs2.buysell == 1)
                            {
                                temp_diff += SPs2.buyerprice*SPs2.ratio;
                            }
                            else
                            {
                                temp_diff -= SPs2.sellerprice*SPs2.ratio;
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
