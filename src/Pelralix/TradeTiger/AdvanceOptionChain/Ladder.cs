/*
 * Builds a three-leg ladder from one option token: that option plus two more of the same type at
 * the next two strikes, going up for a call token and down for a put token. The constructor finds
 * the two strikes either by strike id or by a fixed strike step, maps them to tokens and writes
 * two leg lists with opposite sides. LongDiff and ShortDiff read the three live price entries,
 * give each leg a fixed side and add up the signed prices into Longdiff or Shortdiff.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class Ladder : IStrategy
    {
        public bool isActive = true;
        public double Longdiff = 0;
        public double Shortdiff = 0;
        public double BEP = 0;
        public double Risk = 0;
        public double Reward = 0;
        public int qty = 0;
        /// <summary>
        /// token1 is the given option. token2 and token3 are the next two strikes of the same type
        /// and stay 0 unless both are found.
        /// </summary>
        public int token1;
        public int token2;
        public int token3;
        public CCOmmon objccommon = null;

        public List<OrderInfo> LongOrder = null;
        public List<OrderInfo> ShortOrder = null;
        public List<string> StgyTT = null;
        public List<string> StgyLTT = null;

        /// <summary>
        /// call holds token1's price entry, put holds token2's and Fut holds token3's; all three
        /// are options of the same type.
        /// </summary>
        CCOmmon.pricestruct call = new CCOmmon.pricestruct();
        CCOmmon.pricestruct put = new CCOmmon.pricestruct();
        CCOmmon.pricestruct Fut = new CCOmmon.pricestruct();

        public Ladder(int token, CCOmmon Reference)
        {
            objccommon = Reference;
            token1 = token;
            int Strike1Straddle = 0;
            int Strike2Straddle = 0;
            if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
            {
                // A call ladder moves up. With no strike step, the strikes whose ids are one and
                // two higher are used, and a missing id gives 0. Otherwise, e.g., StrikePrice 200
                // and strikeDiff 50 give 20050 and 20100.
                if (objccommon.kcalltokenVcallputpair[token1].strikeDiff == 0)
                {
                    Strike1Straddle = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + 1) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + 1] : 0;
                    Strike2Straddle = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + 2) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + 2] : 0;
                }
                else
                {
                    Strike1Straddle = Convert.ToInt32((objccommon.kcalltokenVcallputpair[token1].StrikePrice * 100) + objccommon.kcalltokenVcallputpair[token1].strikeDiff);
                    Strike2Straddle = Convert.ToInt32(Strike1Straddle + objccommon.kcalltokenVcallputpair[token1].strikeDiff);
                }
                // Both higher strikes must exist as calls. If either is missing, token2 and token3
                // stay 0 and no price update happens unless token 0 has a price entry.
                if (objccommon.kcallStrikevsToken.ContainsKey(Strike1Straddle) && objccommon.kcallStrikevsToken.ContainsKey(Strike2Straddle))
                {
                    token2 = objccommon.kcallStrikevsToken[Strike1Straddle];
                    token3 = objccommon.kcallStrikevsToken[Strike2Straddle];
                }
                qty = objccommon.kcalltokenVcallputpair[token1].Lotsize;
             
                // This list buys the base call and sells one call at each higher strike, e.g. N,
                // C200B50, C200.5S50, C201S50; the second list reverses every side.
                StgyTT = new List<string>();
                StgyTT.Add("N");
                StgyTT.Add("C" + objccommon.kcalltokenVcallputpair[token1].StrikePrice.ToString() + "B" + qty.ToString());
                StgyTT.Add("C" + (Strike1Straddle / 100.0).ToString() + "S" + qty.ToString());
                StgyTT.Add("C" + (Strike2Straddle / 100.0).ToString() + "S" + qty.ToString());

                StgyLTT = new List<string>();
                StgyLTT.Add("SC");
                StgyLTT.Add("C" + objccommon.kcalltokenVcallputpair[token1].StrikePrice.ToString() + "S" + qty.ToString());
                StgyLTT.Add("C" + (Strike1Straddle / 100.0).ToString() + "B" + qty.ToString());
                StgyLTT.Add("C" + (Strike2Straddle / 100.0).ToString() + "B" + qty.ToString());
            }
            else if (objccommon.kputtokenVcallputpair.ContainsKey(token1))
            {
                if (objccommon.kputtokenVcallputpair[token1].strikeDiff == 0)
                {
                    Strike1Straddle = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId - 1) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId - 1] : 0;
                    Strike2Straddle = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId - 2) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId - 2] : 0;
                }
                else
                {
                    Strike1Straddle = Convert.ToInt32((objccommon.kputtokenVcallputpair[token1].StrikePrice * 100) - objccommon.kputtokenVcallputpair[token1].strikeDiff);
                    Strike2Straddle = Convert.ToInt32(Strike1Straddle - objccommon.kputtokenVcallputpair[token1].strikeDiff);
                }

                if (objccommon.kputStrikevsToken.ContainsKey(Strike1Straddle) && objccommon.kputStrikevsToken.ContainsKey(Strike2Straddle))
                {
                    token2 = objccommon.kputStrikevsToken[Strike1Straddle];
                    token3 = objccommon.kputStrikevsToken[Strike2Straddle];
                }
                qty = objccommon.kputtokenVcallputpair[token1].Lotsize;
                
                // The puts follow the same leg pattern, and the reversed list is prefixed SP. If
                // token1 is in neither pair table, both lists stay null and token2 and token3 stay
                // 0.
                StgyTT = new List<string>();
                StgyTT.Add("N");
                StgyTT.Add("P" + objccommon.kputtokenVcallputpair[token1].StrikePrice.ToString() + "B" + qty.ToString());
                StgyTT.Add("P" + (Strike1Straddle / 100.0).ToString() + "S" + qty.ToString());
                StgyTT.Add("P" + (Strike2Straddle / 100.0).ToString() + "S" + qty.ToString());

                StgyLTT = new List<string>();
                StgyLTT.Add("SP");
                StgyLTT.Add("P" + objccommon.kputtokenVcallputpair[token1].StrikePrice.ToString() + "S" + qty.ToString());
                StgyLTT.Add("P" + (Strike1Straddle / 100.0).ToString() + "B" + qty.ToString());
                StgyLTT.Add("P" + (Strike2Straddle / 100.0).ToString() + "B" + qty.ToString());
            }
        }

        public List<string> StrategyTT
        {
            get
            {
                return StgyTT;
            }
        }
        public List<string> StrategyLTT
        {
            get
            {
                return StgyLTT;
            }
        }

        /// <summary>
        /// Longdiff is updated only when all three legs have price entries and the prices it needs
        /// are positive. Otherwise, or after a logged exception, the previous value is returned.
        /// </summary>
        public double LongDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(token1))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(token2))
                    {
                        if (objccommon.KtokenVPricestruct.ContainsKey(token3))
                        {

                            call = objccommon.KtokenVPricestruct[token1];
                            put = objccommon.KtokenVPricestruct[token2];
                            Fut = objccommon.KtokenVPricestruct[token3];
                            // The sides are fixed. A side of 1 adds the entry's buyer price and
                            // any other value subtracts its seller price, so Longdiff = token1
                            // buyer price - token2 seller price - token3 seller price.
                            call.buysell = 1;
                            put.buysell = 2;
                            Fut.buysell = 2;
                            // If token1's entry has the last-strike flag, the method returns 0 at
                            // once and leaves Longdiff unchanged.
                            if (call.isLastStrike)
                                return 0;

                            if (put.sellerprice > 0 && call.buyerprice > 0 && Fut.sellerprice > 0)
                            {
                                double total = 0;
                                if (call.buysell == 1)
                                    total = call.buyerprice;
                                else
                                    total = -call.sellerprice;

                                if (put.buysell == 1)
                                    total += put.buyerprice;
                                else
                                    total = total - put.sellerprice;

                                if (Fut.buysell == 1)
                                    total += Fut.buyerprice;
                                else
                                    total = total - Fut.sellerprice;
                                // For example, prices 10, 4 and 2 give 10 - 4 - 2 = 4.
                                Longdiff = total;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, err);
            }


            return (Longdiff);
        }

        /// <summary>
        /// This uses the same checks as LongDiff with every side flipped.
        /// </summary>
        public double ShortDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(token1))
                {

                    if (objccommon.KtokenVPricestruct.ContainsKey(token2))
                    {
                        if (objccommon.KtokenVPricestruct.ContainsKey(token3))
                        {

                            call = objccommon.KtokenVPricestruct[token1];
                            put = objccommon.KtokenVPricestruct[token2];
                            Fut = objccommon.KtokenVPricestruct[token3];
                            // Here the total is token2 buyer price + token3 buyer price - token1
                            // seller price; e.g. 3 + 1.5 - 11 = -6.5.
                            call.buysell = 2;
                            put.buysell = 1;
                            Fut.buysell = 1;
                            // If token1's entry has the last-strike flag, the method returns 0 and
                            // leaves Shortdiff as it was.
                            if (call.isLastStrike)
                                return 0;

                            // Each price used must be positive; a zero quote keeps the previous
                            // Shortdiff.
                            if (call.sellerprice > 0 && put.buyerprice > 0 && Fut.buyerprice > 0)
                            {
                                double total = 0;
                                if (call.buysell == 1)
                                    total = call.buyerprice;
                                else
                                    total = -call.sellerprice;

                                if (put.buysell == 1)
                                    total += put.buyerprice;
                                else
                                    total = total - put.sellerprice;

                                if (Fut.buysell == 1)
                                    total += Fut.buyerprice;
                                else
                                    total = total - Fut.sellerprice;
                                Shortdiff = total;
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, err);
            }
            return (Shortdiff);
        }
    }
}
