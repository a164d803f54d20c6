/*
 * Builds a synthetic position from one option and the future. Given a call token it uses the
 * matching put, and given a put token the matching call, with the pair's future token as the
 * second leg. The constructor fills two order-description lists, one per direction. LongDiff and
 * ShortDiff combine the option's strike with live quotes for both legs from CCOmmon's price table.
 * Which formula runs depends on whether token1 is in the call map or the put map, so it follows
 * the paired option type, not the type passed in.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    using Pelralix.TradeTiger.Global;
    using System;
    public class Synthetic : IStrategy
    {
        #region Variables
        public double Longdiff;
        public double Shortdiff;
        public double BEP;
        public double Risk;
        public double Reward;
        /// <summary>
        /// Lot size of the token passed in, used for both legs.
        /// </summary>
        public int qty = 0;
        /// <summary>
        /// Option leg: the put when built from a call token, the call when built from a put token.
        /// </summary>
        public int token1 = 0;
        /// <summary>
        /// Future token of the same pair.
        /// </summary>
        public int token2 = 0;
        public List<OrderInfo> LongOrder;
        public List<OrderInfo> ShortOrder;
        
        public CCOmmon objccommon;
        CCOmmon.pricestruct LPs, LPs2;
        CCOmmon.pricestruct SPs, SPs2;

        public List<String> StgyTT = null;
        public List<String> StgyLTT = null;
        public bool isActive = true;
        #endregion
        #region Public Members
        //Initialisation: Creates the synthetic position
        public Synthetic(int token, CCOmmon Reference)
        {
            objccommon = Reference;
            //1-Buy,2-Sell
            if (objccommon.kcalltokenVcallputpair.ContainsKey(token))
            {
                token1 = objccommon.kcalltokenVcallputpair[token].PutToken;
                token2 = objccommon.kcalltokenVcallputpair[token].FutToken;

                qty = objccommon.kcalltokenVcallputpair[token].Lotsize;

                StgyTT = new List<string>();
                // Header entry, then the option leg as type, strike, side and lot size. The future
                // leg uses S with -1 in the strike position, and the reverse list swaps both sides
                // under DO.
                StgyTT.Add("MKT");
                StgyTT.Add("P" + " " + objccommon.kputtokenVcallputpair[objccommon.kcalltokenVcallputpair[token].PutToken].StrikePrice.ToString() + " " + "B" + " " + qty);
                StgyTT.Add("S" + " " + (-1) + " " + "B" + " " + qty);

                StgyLTT = new List<string>();
                StgyLTT.Add("DO");
                StgyLTT.Add("P" + " " + objccommon.kputtokenVcallputpair[objccommon.kcalltokenVcallputpair[token].PutToken].StrikePrice.ToString() + " " + "S" + " " + qty);
                StgyLTT.Add("S" + " " + (-1) + " " + "S" + " " + qty);
            }
            else if (objccommon.kputtokenVcallputpair.ContainsKey(token))
            {
                token1 = objccommon.kputtokenVcallputpair[token].CallToken;
                token2 = objccommon.kputtokenVcallputpair[token].FutToken;

                qty = objccommon.kputtokenVcallputpair[token].Lotsize;

                // Built from a put token, the call is bought and the future leg is sold.
                StgyTT = new List<string>();
                StgyTT.Add("MKT");
                StgyTT.Add("C" + " " + objccommon.kcalltokenVcallputpair[objccommon.kputtokenVcallputpair[token].CallToken].StrikePrice.ToString() + " " + "B" + " " + qty);
                StgyTT.Add("S" + " " + (-1) + " " + "S" + " " + qty);

                StgyLTT = new List<string>();
                StgyLTT.Add("DO");
                StgyLTT.Add("C" + " " + objccommon.kcalltokenVcallputpair[objccommon.kputtokenVcallputpair[token].CallToken].StrikePrice.ToString() + " " + "S" + " " + qty);
                StgyLTT.Add("S" + " " + (-1) + " " + "B" + " " + qty);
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
        /// If token1 is a call (built from a put): future sellerprice - strike - call buyerprice,
        /// e.g. 105 - 100 - 3 = 2. If token1 is a put (built from a call): strike - put buyerprice
        /// - future buyerprice, e.g. 100 - 2 - 97 = 1. There is no positive-price check, so zero
        /// quotes enter the formula. Missing entries or a reported exception return the previous
        /// Longdiff.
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
                        if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
                        {
                            LPs.buysell = 1;
                            LPs2.buysell = 2;
                            Longdiff = LPs2.sellerprice - LPs.strikeprice - LPs.buyerprice;
                        }
                        else if (objccommon.kputtokenVcallputpair.ContainsKey(token1))
                        {
                            LPs.buysell = 1;
                            LPs2.buysell = 1;
                            Longdiff = LPs.strikeprice - LPs.buyerprice - LPs2.buyerprice;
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
        /// Call leg: strike + call sellerprice - future buyerprice, e.g. 100 + 4 - 102 = 2. Put
        /// leg: future sellerprice + put sellerprice - strike, e.g. 98 + 3 - 100 = 1. The fallbacks
        /// are the same as in LongDiff.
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
                        if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
                        {
                            SPs.buysell = 2;
                            SPs2.buysell = 1;
                            Shortdiff = SPs.strikeprice + SPs.sellerprice - SPs2.buyerprice;
                        }
                        else if (objccommon.kputtokenVcallputpair.ContainsKey(token1))
                        {
                            SPs.buysell = 2;
                            SPs2.buysell = 2;
                            Shortdiff = SPs2.sellerprice + SPs.sellerprice - SPs.strikeprice;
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
