/*
 * Builds a two-leg position from a given call option and a put found at a strike offset from the
 * call's strike, then prices it from the quotes held in CCOmmon. The constructor reads the call's
 * pair record for lot size and strike data, derives the put strike from StrikeNo, looks up the put
 * token and builds two label lists. LongDiff and ShortDiff add the two legs' buyer or seller
 * prices. Each total is cached in a field, so a refresh that is skipped or fails returns the last
 * value, 0 before any successful refresh.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class Guts : IStrategy
    {
        #region "Variable"
        public bool isActive = true;
        /// <summary>
        /// Cached long total, returned unchanged whenever LongDiff cannot refresh it.
        /// </summary>
        public double Longdiff;
        public double Shortdiff;
        public double BEP;
        public double Risk, Reward;
        public int StrikeNo;
        /// <summary>
        /// Put strike in hundredths as an integer, e.g. 10150 for 101.5; stays 0 when no strike is
        /// found or StrikeNo is outside 1 to 3, because the switch has no default.
        /// </summary>
        private int strikeprice;
        public bool isLastStrike;
        /// <summary>
        /// Lot size from the call's pair record, used as the quantity of both legs in the labels.
        /// </summary>
        public int qty;
        public List<Pelralix.TradeTiger.Global.OrderInfo> LongOrder;
        public List<Pelralix.TradeTiger.Global.OrderInfo> ShortOrder;
        public int CallToken, PutToken;
        private CCOmmon.pricestruct callPrice;
        private CCOmmon.pricestruct putPrice;
        public CCOmmon objccommon;
        /// <summary>
        /// Label lists hold a name entry followed by one entry per leg.
        /// </summary>
        public List<string> StgyTT;
        public List<string> StgyLTT;
        #endregion

        #region "Constructor"

        /// <summary>
        /// kcalltokenVcallputpair is indexed by calltoken without a presence check, so that entry
        /// must already exist; StrikeNo chooses how many steps from the call strike the put is
        /// placed.
        /// </summary>
        public Guts(int strikeno, int calltoken, CCOmmon Reference)
        {
            this.objccommon = Reference;
            this.StrikeNo = strikeno;
            this.CallToken = calltoken;
            this.qty = this.objccommon.kcalltokenVcallputpair[calltoken].Lotsize;

            switch (StrikeNo)
            {
                case 1:

                    #region "Strike ITM"
                    // A zero strikeDiff means no fixed step, so the strike is taken from
                    // KIdvStrikeprice at id StrikeId + StrikeNo, or 0 when that id is absent.
                    if (this.objccommon.kcalltokenVcallputpair[CallToken].strikeDiff == 0)
                    {
                        this.strikeprice = this.objccommon.KIdvStrikeprice.ContainsKey(
                                this.objccommon.kcalltokenVcallputpair[CallToken].StrikeId + this.StrikeNo)
                                ? this.objccommon.KIdvStrikeprice[this.objccommon.kcalltokenVcallputpair[CallToken].StrikeId + this.StrikeNo]
                                : 0;
                    }
                    else
                    {
                        // One step above the call strike in hundredths: StrikePrice 100.5 and
                        // strikeDiff 50 give 10050 + 50 = 10100.
                        this.strikeprice = Convert.ToInt32(this.objccommon.kcalltokenVcallputpair[CallToken].StrikePrice * 100 + this.objccommon.kcalltokenVcallputpair[CallToken].strikeDiff);
                    }

                    #endregion

                    #region "Strike ITM"

                    // When the strike has no listed put, PutToken keeps its value, 0 after
                    // construction.
                    if (this.objccommon.kputStrikevsToken.ContainsKey(this.strikeprice))
                    {
                        this.PutToken = this.objccommon.kputStrikevsToken[this.strikeprice];
                    }
                    break;
                #endregion

                case 2:

                    #region "Strike OTM"
                    if (this.objccommon.kcalltokenVcallputpair[CallToken].strikeDiff == 0)
                    {
                        this.strikeprice = this.objccommon.KIdvStrikeprice.ContainsKey(
                                this.objccommon.kcalltokenVcallputpair[CallToken].StrikeId + this.StrikeNo)
                                ? this.objccommon.KIdvStrikeprice[this.objccommon.kcalltokenVcallputpair[CallToken].StrikeId + this.StrikeNo]
                                : 0;
                    }
                    else
                    {
                        // Steps scale with StrikeNo: StrikePrice 100.5, strikeDiff 50 and StrikeNo
                        // 2 give 10050 + 100 = 10150.
                        this.strikeprice = Convert.ToInt32(this.objccommon.kcalltokenVcallputpair[CallToken].StrikePrice * 100 + this.objccommon.kcalltokenVcallputpair[CallToken].strikeDiff * StrikeNo);
                    }

                    #endregion

                    #region "Strike OTM"

                    if (this.objccommon.kputStrikevsToken.ContainsKey(this.strikeprice))
                    {
                        this.PutToken = this.objccommon.kputStrikevsToken[this.strikeprice];
                    }
                    break;
                #endregion

                case 3:

                    #region "Strike OTM"
                    if (this.objccommon.kcalltokenVcallputpair[CallToken].strikeDiff == 0)
                    {
                        this.strikeprice = this.objccommon.KIdvStrikeprice.ContainsKey(
                                this.objccommon.kcalltokenVcallputpair[CallToken].StrikeId + this.StrikeNo)
                                ? this.objccommon.KIdvStrikeprice[this.objccommon.kcalltokenVcallputpair[CallToken].StrikeId + this.StrikeNo]
                                : 0;
                    }
                    else
                    {
                        // Three steps with the same inputs give 10050 + 150 = 10200.
                        this.strikeprice = Convert.ToInt32(this.objccommon.kcalltokenVcallputpair[CallToken].StrikePrice * 100 + this.objccommon.kcalltokenVcallputpair[CallToken].strikeDiff * StrikeNo);
                    }
                    #endregion

                    #region "Strike OTM"

                    if (this.objccommon.kputStrikevsToken.ContainsKey(this.strikeprice))
                    {
                        this.PutToken = this.objccommon.kputStrikevsToken[this.strikeprice];
                    }
                    break;
                    #endregion
            }

            #region "Strategy String"

            this.StgyTT = new List<string>();
            this.StgyTT.Add(this.StrikeNo + "_TT");
            // The call strike is printed as stored, while the put strike on the next line is
            // divided back from hundredths, so 10150 prints as 101.5.
            this.StgyTT.Add(":C:" + this.objccommon.kcalltokenVcallputpair[this.CallToken].StrikePrice + ":" + qty);
            this.StgyTT.Add(":P:" + Convert.ToDouble(this.strikeprice) / 100 + ":" + this.qty);

            this.StgyLTT = new List<string>();
            // Same leg entries as StgyTT; only the suffix of the first entry differs.
            this.StgyLTT.Add(this.StrikeNo + "_LTT");
            this.StgyLTT.Add(":C:" + this.objccommon.kcalltokenVcallputpair[this.CallToken].StrikePrice + ":" + qty);
            this.StgyLTT.Add(":P:" + Convert.ToDouble(this.strikeprice) / 100 + ":" + this.qty);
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
        /// Returns call buyer price plus put buyer price, or the cached Longdiff when either token
        /// has no quote, the call quote is flagged isLastStrike, either buyer price is not
        /// positive, or an exception is logged.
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

                        // The flag is tested before the prices, so a flagged call keeps the total
                        // at its last value even when fresh prices arrive.
                        if (callPrice.isLastStrike)
                        {
                            return Longdiff;
                        }

                        // Both prices must be positive so one missing side cannot yield a one-leg
                        // total; buyer prices 12.5 and 9.0 give 21.5.
                        if (putPrice.buyerprice > 0 && callPrice.buyerprice > 0)
                        {
                            Longdiff = callPrice.buyerprice + putPrice.buyerprice;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Errors are reported with the method name instead of being thrown, so callers
                // still receive a number.
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, Ex);
            }
            return Longdiff;
        }

        /// <summary>
        /// Seller-price counterpart of LongDiff, updating Shortdiff under the same conditions.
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

                        if (callPrice.isLastStrike)
                        {
                            return Shortdiff;
                        }

                        // Example: seller prices 13.0 and 9.5 give 22.5.
                        if (putPrice.sellerprice > 0 && callPrice.sellerprice > 0)
                        {
                            Shortdiff = callPrice.sellerprice + putPrice.sellerprice;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, Ex);
            }
            return Shortdiff;
        }
    }
}
