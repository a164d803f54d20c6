/*
 * Builds a box position from one call token: that call and its paired put at the base strike, plus
 * a call and a put at the next strike up. The constructor resolves the next strike, looks up its
 * call and put tokens in the strike tables and writes two leg lists, which StrategyTT and
 * StrategyLTT return. LongDiff and ShortDiff read the live price entries for the four tokens from
 * the shared CCOmmon object and return a spread, kept in Longdiff or Shortdiff. If the call token
 * has no pair entry, every token but Token1 stays 0 and both lists stay null.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class BOX : IStrategy
    {
        public bool isActive = true;
        public double Longdiff = 0;
        public double Shortdiff = 0;
        public double BEP = 0;
        public double Risk = 0;
        public double Reward = 0;
        public int qty = 0;

        /// <summary>
        /// Token1 is the given call and Token2 its paired put. Token3 and Token4 are the call and
        /// put at the second strike.
        /// </summary>
        int Token1;
        int Token2;
        int Token3;
        int Token4;

        public CCOmmon objccommon = null;
        public List<OrderInfo> LongOrder = null;
        public List<OrderInfo> ShortOrder = null;
        public List<string> StgyTT = null;
        public List<string> StgyLTT = null;

        /// <summary>
        /// These hold the price entries last read from KtokenVPricestruct and are overwritten on
        /// each LongDiff or ShortDiff call.
        /// </summary>
        CCOmmon.pricestruct call1 = new CCOmmon.pricestruct();
        CCOmmon.pricestruct put1 = new CCOmmon.pricestruct();
        CCOmmon.pricestruct call2 = new CCOmmon.pricestruct();
        CCOmmon.pricestruct put2 = new CCOmmon.pricestruct();

        public BOX(int calltoken, CCOmmon Reference)
        {
            objccommon = Reference;
            Token1 = calltoken;
            if (objccommon.kcalltokenVcallputpair.ContainsKey(Token1))
            {
                qty = objccommon.kcalltokenVcallputpair[Token1].Lotsize;
                int Strike = 0;
                // The strike tables are keyed by strike times 100. With a nonzero strikeDiff, e.g.
                // StrikePrice 100 and strikeDiff 50, Strike = 10000 + 50 = 10050, shown in the
                // legs as 100.5. With strikeDiff 0 the strike whose id is one higher is used, and
                // a missing id leaves Strike at 0, so those legs read C0 and P0.
                if (objccommon.kcalltokenVcallputpair[Token1].strikeDiff == 0)
                {
                    Strike = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[Token1].StrikeId + 1) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[Token1].StrikeId + 1] : 0;
                }
                else
                    Strike = Convert.ToInt32((objccommon.kcalltokenVcallputpair[Token1].StrikePrice * 100) + objccommon.kcalltokenVcallputpair[Token1].strikeDiff);
                Token2 = objccommon.kcalltokenVcallputpair[Token1].PutToken;
                // Token3 and Token4 are set only when both a call and a put exist at the second
                // strike; otherwise they stay 0.
                if (objccommon.kcallStrikevsToken.ContainsKey(Strike))
                {
                    if (objccommon.kputStrikevsToken.ContainsKey(Strike))
                    {
                        Token3 = objccommon.kcallStrikevsToken[Strike];
                        Token4 = objccommon.kputStrikevsToken[Strike];
                    }
                }

                // Each leg gives the type, the strike, B or S, and the quantity. This list buys
                // the base call, sells the base put, sells the second call and buys the second
                // put; StgyLTT reverses every side.
                StgyTT = new List<string>();
                StgyTT.Add("BC");
                StgyTT.Add("C" + objccommon.kcalltokenVcallputpair[Token1].StrikePrice.ToString() + "B" + qty.ToString());
                StgyTT.Add("P" + objccommon.kcalltokenVcallputpair[Token1].StrikePrice.ToString() + "S" + qty.ToString());
                StgyTT.Add("C" + (Strike / 100.0).ToString() + "S" + qty.ToString());
                StgyTT.Add("P" + (Strike / 100.0).ToString() + "B" + qty.ToString());

                StgyLTT = new List<string>();
                StgyLTT.Add("SC");
                StgyLTT.Add("C" + objccommon.kcalltokenVcallputpair[Token1].StrikePrice.ToString() + "S" + qty.ToString());
                StgyLTT.Add("P" + objccommon.kcalltokenVcallputpair[Token1].StrikePrice.ToString() + "B" + qty.ToString());
                StgyLTT.Add("C" + (Strike / 100.0).ToString() + "B" + qty.ToString());
                StgyLTT.Add("P" + (Strike / 100.0).ToString() + "S" + qty.ToString());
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
        /// Longdiff is recomputed only when all four tokens have price entries. Otherwise, or after
        /// a logged exception, the previous value is returned, which is 0 before the first success.
        /// </summary>
        public double LongDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(Token1))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(Token2))
                    {
                        if (objccommon.KtokenVPricestruct.ContainsKey(Token3))
                        {
                            if (objccommon.KtokenVPricestruct.ContainsKey(Token4))
                            {
                                call1 = objccommon.KtokenVPricestruct[Token1];
                                put1 = objccommon.KtokenVPricestruct[Token2];
                                call2 = objccommon.KtokenVPricestruct[Token3];
                                put2 = objccommon.KtokenVPricestruct[Token4];

                                // The result is the strike gap, plus the second call's seller
                                // price, minus the first call's buyer price, plus the first put's
                                // seller price, minus the second put's buyer price. For example,
                                // strikes 100 and 105 with prices 3, 6, 2 and 4 give 5 + 3 - 6 + 2
                                // - 4 = 0.
                                Longdiff = call2.strikeprice - call1.strikeprice + call2.sellerprice - call1.buyerprice + put1.sellerprice - put2.buyerprice;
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

        public double ShortDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(Token1))
                {

                    if (objccommon.KtokenVPricestruct.ContainsKey(Token2))
                    {
                        if (objccommon.KtokenVPricestruct.ContainsKey(Token3))
                        {
                            if (objccommon.KtokenVPricestruct.ContainsKey(Token4))
                            {
                                call1 = objccommon.KtokenVPricestruct[Token1];
                                put1 = objccommon.KtokenVPricestruct[Token2];
                                call2 = objccommon.KtokenVPricestruct[Token3];
                                put2 = objccommon.KtokenVPricestruct[Token4];

                                // This mirrors Longdiff with the legs swapped, so the strike term
                                // is negative when the second strike is higher. For example,
                                // strikes 100 and 105 with prices 7, 2, 5 and 1 give -5 + 7 - 2 +
                                // 5 - 1 = 4.
                                Shortdiff = call1.strikeprice - call2.strikeprice + call1.sellerprice - call2.buyerprice + put2.sellerprice - put1.buyerprice;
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
