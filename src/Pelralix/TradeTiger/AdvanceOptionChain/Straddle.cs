/*
 * Prices a call and the put at the same strike, with one leg optionally weighted double. The
 * constructor takes the put token and lot size from the call's pair record and turns
 * RatioCallTputF into a ratio label and leg quantities for the two label lists. LongDiff and
 * ShortDiff read both quotes from KtokenVPricestruct, apply the weight and sum buyer or seller
 * prices. Results are cached in Longdiff and Shortdiff and returned unchanged when a refresh is
 * skipped or fails.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class Straddle : IStrategy
    {
        #region Variable
        public bool isActive=true;
        public double Longdiff;
        public double Shortdiff;
        public double BEP;
        public int qty;
        /// <summary>
        /// 2 means one call to two puts, 1 means two calls to one put, and any other value means
        /// one of each.
        /// </summary>
        public int RatioCallTputF;
        public List<Pelralix.TradeTiger.Global.OrderInfo> LongOrder;
        public List<Pelralix.TradeTiger.Global.OrderInfo> ShortOrder;
        public int CallToken, PutToken;
        public CCOmmon objccommon;
        private CCOmmon.pricestruct callPrice;
        private CCOmmon.pricestruct putPrice;
        public List<string> StgyTT;
        public List<string> StgyLTT;
        #endregion

        #region "Constructor"
        public Straddle(int ratioCallTputF, int Calltoken, CCOmmon Reference)
        {
            this.objccommon = Reference;
            this.RatioCallTputF = ratioCallTputF;
            this.CallToken = Calltoken;
            // Both legs share the call's strike, so the put token comes straight from the pair
            // record instead of a strike lookup.
            this.PutToken = this.objccommon.kcalltokenVcallputpair[Calltoken].PutToken;
            this.qty = this.objccommon.kcalltokenVcallputpair[Calltoken].Lotsize;

            string strRatioCallT = string.Empty;
            int qtyCallT = 0;
            int qtyPutU = 0;
            // With a lot size of 50, value 2 gives label 1:2, call quantity 50 and put quantity
            // 100; value 1 gives 2:1, 100 and 50; anything else gives 1:1, 50 and 50.
            switch (RatioCallTputF)
            {
                //CallT:PutU
                case 2:
                    strRatioCallT = "1:2";
                    qtyPutU = (2 * this.qty);
                    qtyCallT = (1 * this.qty);
                    break;
                //CallT:PutU
                case 1:
                    strRatioCallT = "2:1";
                    qtyPutU = (1 * this.qty);
                    qtyCallT = (2 * this.qty);
                    break;
                default:
                    strRatioCallT = "1:1";
                    qtyCallT = (1 * this.qty);
                    qtyPutU = (1 * this.qty);
                    break;
            }

            #region "Strategy String"

            this.StgyTT = new List<string>();
            this.StgyTT.Add(strRatioCallT + "_TT");
            // Both leg entries print the same strike; only the quantities reflect the ratio.
            this.StgyTT.Add(":C:" + this.objccommon.kcalltokenVcallputpair[this.CallToken].StrikePrice + ":" + qtyCallT);
            this.StgyTT.Add(":P:" + this.objccommon.kcalltokenVcallputpair[this.CallToken].StrikePrice + ":" + qtyPutU);

            this.StgyLTT = new List<string>();
            this.StgyLTT.Add(strRatioCallT + "_LTT");
            this.StgyLTT.Add(":C:" + this.objccommon.kcalltokenVcallputpair[this.CallToken].StrikePrice + ":" + qtyCallT);
            this.StgyLTT.Add(":P:" + this.objccommon.kcalltokenVcallputpair[this.CallToken].StrikePrice + ":" + qtyPutU);

            #endregion
        }
        #endregion

        public List<string> StrategyTT
        {
            get { return this.StgyTT; }
        }

        public List<string> StrategyLTT
        {
            get { return this.StgyLTT; }
        }

        /// <summary>
        /// Returns the ratio-weighted sum of buyer prices, or the cached Longdiff when either quote
        /// is missing, either buyer price is not positive, or an exception is logged.
        /// </summary>
        public double LongDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(CallToken))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(PutToken))
                    {
                        callPrice = objccommon.KtokenVPricestruct[CallToken];
                        putPrice = objccommon.KtokenVPricestruct[PutToken];

                        // The ratio is written onto callPrice or putPrice before pricing; other
                        // RatioCallTputF values set nothing, leaving whatever ratio the stored
                        // quotes carry.
                        if (RatioCallTputF == 2)
                        {
                            putPrice.ratio = 2;
                        }
                        else if (RatioCallTputF == 1)
                        {
                            callPrice.ratio = 2;
                        }

                        if (putPrice.buyerprice > 0 && callPrice.buyerprice > 0)
                        {

                            // The call ratio is tested first, so a positive call ratio takes
                            // precedence over a put ratio. With buyer prices 10 and 8, ratio 2:1
                            // gives 2 × 10 + 8 = 28, and 1:2 with no positive call ratio gives 10
                            // + 2 × 8 = 26.
                            if (callPrice.ratio > 0)
                            {
                                Longdiff = callPrice.buyerprice * callPrice.ratio + putPrice.buyerprice;
                            }
                            else if (putPrice.ratio > 0)
                            {
                                Longdiff = callPrice.buyerprice + putPrice.buyerprice * putPrice.ratio;
                            }
                            else
                            {
                                // Neither ratio positive: plain sum, 18 for the prices above.
                                Longdiff = callPrice.buyerprice + putPrice.buyerprice;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, Ex);
            }

            return Longdiff;
        }

        /// <summary>
        /// Same weighting as LongDiff applied to seller prices, updating Shortdiff.
        /// </summary>
        public double ShortDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(CallToken))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(PutToken))
                    {
                        callPrice = objccommon.KtokenVPricestruct[CallToken];
                        putPrice = objccommon.KtokenVPricestruct[PutToken];
                        if (RatioCallTputF == 2)
                        {
                            putPrice.ratio = 2;
                        }
                        else if (RatioCallTputF == 1)
                        {
                            callPrice.ratio = 2;
                        }

                        // Both seller prices must be positive before Shortdiff changes.
                        if (putPrice.sellerprice > 0 && callPrice.sellerprice > 0)
                        {
                            if (callPrice.ratio > 0)
                            {
                                Shortdiff = callPrice.sellerprice * callPrice.ratio + putPrice.sellerprice;
                            }
                            else if (putPrice.ratio > 0)
                            {
                                Shortdiff = callPrice.sellerprice + putPrice.sellerprice * putPrice.ratio;
                            }
                            else
                            {
                                Shortdiff = callPrice.sellerprice + putPrice.sellerprice;
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logged rather than thrown; the previous Shortdiff is returned.
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, Ex);
            }
            return Shortdiff;
        }
    }
}
