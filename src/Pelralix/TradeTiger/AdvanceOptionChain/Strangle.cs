/*
 * Builds a two-leg position from a given put and a call found at a strike offset from the put's
 * strike, then prices it from the quotes held in CCOmmon. The constructor reads the put's pair
 * record for lot size and strike data, derives the call strike from StrikeNo, looks the call token
 * up in kcallStrikevsToken and builds two label lists with the put leg first. LongDiff and
 * ShortDiff add the two buyer or seller prices. Each result is cached in Longdiff or Shortdiff, so
 * a skipped or failed refresh returns the last value.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class Strangle : IStrategy
    {
        #region "Variable"
        public bool isActive = true;
        public double Longdiff;
        public double Shortdiff;
        public List<Pelralix.TradeTiger.Global.OrderInfo> LongOrder;
        public List<Pelralix.TradeTiger.Global.OrderInfo> ShortOrder;
        public double BEP;
        public double Risk, Reward;
        /// <summary>
        /// Only 1, 2 and 3 are handled; any other value leaves strikeprice and CallToken at 0.
        /// </summary>
        public int StrikeNo;
        public int qty;
        public int CallToken, PutToken;
        /// <summary>
        /// Call strike in hundredths as an integer, e.g. 25150 for 251.5; divided by 100 when
        /// printed in the labels.
        /// </summary>
        public int strikeprice;
        public CCOmmon objccommon;
        private CCOmmon.pricestruct putPrice;
        private CCOmmon.pricestruct callPrice;
        public List<string> StgyTT;
        public List<string> StgyLTT;
        #endregion

        #region "Constructor"
        public Strangle(int strikeno, int puttoken, CCOmmon Reference)
        {
            this.StrikeNo = strikeno;
            this.PutToken = puttoken;
            this.objccommon = Reference;
            // kputtokenVcallputpair is indexed by puttoken without a presence check, so that entry
            // must already exist.
            this.qty = this.objccommon.kputtokenVcallputpair[puttoken].Lotsize;

            switch (StrikeNo)
            {
                case 1:

#region "Strike ITM"
                    // Zero strikeDiff: the strike is taken from KIdvStrikeprice at id StrikeId +
                    // StrikeNo, or 0 when that id is missing.
                    if (this.objccommon.kputtokenVcallputpair[PutToken].strikeDiff == 0)
                    {
                        this.strikeprice = this.objccommon.KIdvStrikeprice.ContainsKey(
                                this.objccommon.kputtokenVcallputpair[PutToken].StrikeId + this.StrikeNo)
                                ? this.objccommon.KIdvStrikeprice[this.objccommon.kputtokenVcallputpair[PutToken].StrikeId + this.StrikeNo]
                                : 0;
                    }
                    else
                    {
                        // One step: put strike 250 and strikeDiff 50 give 25000 + 50 = 25050.
                        this.strikeprice = Convert.ToInt32(this.objccommon.kputtokenVcallputpair[puttoken].StrikePrice * 100 + this.objccommon.kputtokenVcallputpair[PutToken].strikeDiff);
                    }

                    #endregion

#region "Strike ITM"

                    // A strike with no listed call leaves CallToken at 0.
                    if (this.objccommon.kcallStrikevsToken.ContainsKey(this.strikeprice))
                    {
                        this.CallToken = this.objccommon.kcallStrikevsToken[this.strikeprice];
                    }
                    break;
#endregion

                case 2:

#region "Strike OTM"
                    if (this.objccommon.kputtokenVcallputpair[PutToken].strikeDiff == 0)
                    {
                        this.strikeprice = this.objccommon.KIdvStrikeprice.ContainsKey(
                                this.objccommon.kputtokenVcallputpair[PutToken].StrikeId + this.StrikeNo)
                                ? this.objccommon.KIdvStrikeprice[this.objccommon.kputtokenVcallputpair[PutToken].StrikeId + this.StrikeNo]
                                : 0;
                    }
                    else
                    {
                        // Two steps: 25000 + 2 × 50 = 25100.
                        this.strikeprice = Convert.ToInt32(this.objccommon.kputtokenVcallputpair[puttoken].StrikePrice * 100 + this.objccommon.kputtokenVcallputpair[PutToken].strikeDiff * StrikeNo);
                    }

                    #endregion

#region "Strike OTM"

                    if (this.objccommon.kcallStrikevsToken.ContainsKey(this.strikeprice))
                    {
                        this.CallToken = this.objccommon.kcallStrikevsToken[this.strikeprice];
                    }
                    break;
#endregion

                case 3:

#region "Strike OTM"
                    if (this.objccommon.kputtokenVcallputpair[PutToken].strikeDiff == 0)
                    {
                        this.strikeprice = this.objccommon.KIdvStrikeprice.ContainsKey(
                                this.objccommon.kputtokenVcallputpair[PutToken].StrikeId + this.StrikeNo)
                                ? this.objccommon.KIdvStrikeprice[this.objccommon.kputtokenVcallputpair[PutToken].StrikeId + this.StrikeNo]
                                : 0;
                    }
                    else
                    {
                        // Three steps: 25000 + 3 × 50 = 25150.
                        this.strikeprice = Convert.ToInt32(this.objccommon.kputtokenVcallputpair[puttoken].StrikePrice * 100 + this.objccommon.kputtokenVcallputpair[PutToken].strikeDiff * StrikeNo);
                    }
                    #endregion

#region "Strike OTM"

                    if (this.objccommon.kcallStrikevsToken.ContainsKey(this.strikeprice))
                    {
                        this.CallToken = this.objccommon.kcallStrikevsToken[this.strikeprice];
                    }
                    break;
                    #endregion
            }

#region "Strategy String"
            this.StgyTT = new List<string>();
            this.StgyTT.Add(this.StrikeNo + "_TT");
            // The put strike is printed as stored, and the call strike on the next line is divided
            // back from hundredths, so 25150 prints as 251.5.
            this.StgyTT.Add(":P:" + this.objccommon.kputtokenVcallputpair[this.PutToken].StrikePrice + ":" + this.qty);
            this.StgyTT.Add(":C:" + Convert.ToDouble(this.strikeprice) / 100 + ":" + this.qty);

            // Same leg entries as StgyTT; only the _LTT suffix of the first entry differs.
            this.StgyLTT = new List<string>();
            this.StgyLTT.Add(this.StrikeNo + "_LTT");
            this.StgyLTT.Add(":P:" + this.objccommon.kputtokenVcallputpair[this.PutToken].StrikePrice + ":" + this.qty);
            this.StgyLTT.Add(":C:" + Convert.ToDouble(this.strikeprice) / 100 + ":" + this.qty);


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
        /// Returns put buyer price plus call buyer price, or the cached Longdiff when a token has
        /// no quote, the put quote is flagged isLastStrike, a buyer price is not positive, or an
        /// exception is logged.
        /// </summary>
        public double LongDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(CallToken))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(PutToken))
                    {
                        putPrice = objccommon.KtokenVPricestruct[PutToken];
                        callPrice = objccommon.KtokenVPricestruct[CallToken];

                        // The flag is read from the put quote and tested before the prices, so a
                        // flagged put keeps the total at its last value.
                        if (putPrice.isLastStrike)
                        {
                            return Longdiff;
                        }

                        // Example: buyer prices 7.25 and 6.5 give 13.75.
                        if (callPrice.buyerprice > 0 && putPrice.buyerprice > 0)
                        {
                            Longdiff = putPrice.buyerprice + callPrice.buyerprice;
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
                        putPrice = objccommon.KtokenVPricestruct[PutToken];
                        callPrice = objccommon.KtokenVPricestruct[CallToken];

                        if (putPrice.isLastStrike)
                        {
                            return Shortdiff;
                        }

                        // Both seller prices must be positive; otherwise the previous Shortdiff
                        // stays.
                        if (callPrice.sellerprice > 0 && putPrice.sellerprice > 0)
                        {
                            Shortdiff = putPrice.sellerprice + callPrice.sellerprice;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // Logged with the method name; the cached Shortdiff is returned.
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, Ex);
            }
            return Shortdiff;
        }
    }
}
