/*
 * Builds a three-leg position from a call token: the call, its paired put and the future named in
 * the same pair entry. The constructor stores those tokens and writes two leg lists with opposite
 * sides. LongDiff and ShortDiff read the three live price entries from the shared CCOmmon object
 * and return a spread, kept in Longdiff or Shortdiff. If the call token has no pair entry, the
 * other tokens stay 0 and both lists stay null.
 */
using Pelralix.TradeTiger.Global;
using System.Collections.Generic;
using System.Windows;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    public class ConvReversal : IStrategy
    {
        public bool isActive = true;
        public double Longdiff = 0;
        public double Shortdiff = 0;
        public double BEP = 0;
        public double Risk = 0;
        public double Reward = 0;
        public int qty = 0;
        /// <summary>
        /// All three tokens come from the call token's pair entry, and PutToken and Futtoken stay 0
        /// when that entry is missing.
        /// </summary>
        public int CallToken;
        public int PutToken;
        public int Futtoken;

        public CCOmmon objccommon = null;
        public List<OrderInfo> LongOrder = null;
        public List<OrderInfo> ShortOrder = null;
        public List<string> StgyTT = null;
        public List<string> StgyLTT = null;

        CCOmmon.pricestruct call = new CCOmmon.pricestruct();
        CCOmmon.pricestruct put = new CCOmmon.pricestruct();
        CCOmmon.pricestruct fut = new CCOmmon.pricestruct();

        public ConvReversal(int calltoken, CCOmmon Reference)
        {
            objccommon = Reference;
            CallToken = calltoken;
            if (objccommon.kcalltokenVcallputpair.ContainsKey(CallToken))
            {
                // qty is the pair's lot size and is used for every leg.
                qty = objccommon.kcalltokenVcallputpair[CallToken].Lotsize;
                Futtoken = objccommon.kcalltokenVcallputpair[CallToken].FutToken;
                PutToken = objccommon.kcalltokenVcallputpair[CallToken].PutToken;
                qty = objccommon.kcalltokenVcallputpair[CallToken].Lotsize;
                StgyTT = new List<string>();
                StgyTT.Add("BC");
                // The legs sell the call, buy the future and buy the put, and StgyLTT flips each
                // side. The future leg carries -1 in the strike slot, e.g. F-1B50. The put strike
                // is read from the put token's own entry.
                StgyTT.Add("C" + objccommon.kcalltokenVcallputpair[CallToken].StrikePrice.ToString() + "S" + qty.ToString());
                StgyTT.Add("F" + (-1).ToString() + "B" + qty.ToString());
                StgyTT.Add("P" + objccommon.kputtokenVcallputpair[objccommon.kcalltokenVcallputpair[CallToken].PutToken].StrikePrice.ToString() + "B" + qty.ToString());

                StgyLTT = new List<string>();
                StgyLTT.Add("SC");
                StgyLTT.Add("C" + objccommon.kcalltokenVcallputpair[CallToken].StrikePrice.ToString() + "B" + qty.ToString());
                StgyLTT.Add("F" + (-1).ToString() + "S" + qty.ToString());
                StgyLTT.Add("P" + objccommon.kputtokenVcallputpair[objccommon.kcalltokenVcallputpair[CallToken].PutToken].StrikePrice.ToString() + "S" + qty.ToString());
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
        /// Longdiff is updated only when the call, put and future all have price entries; otherwise
        /// the last value is returned, which is 0 at first.
        /// </summary>
        public double LongDiff()
        {
            if (objccommon.KtokenVPricestruct.ContainsKey(CallToken))
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(PutToken))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(Futtoken))
                    {
                        call = objccommon.KtokenVPricestruct[CallToken];
                        put = objccommon.KtokenVPricestruct[PutToken];
                        fut = objccommon.KtokenVPricestruct[Futtoken];
                        // This is the call strike plus the call seller price, minus the put buyer
                        // price, minus the future buyer price; e.g. 100 + 5 - 3 - 101 = 1.
                        Longdiff = call.strikeprice + call.sellerprice - put.buyerprice - fut.buyerprice;
                    }
                }
            }
            return (Longdiff);
        }

        public double ShortDiff()
        {
            if (objccommon.KtokenVPricestruct.ContainsKey(CallToken))
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(PutToken))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(Futtoken))
                    {
                        call = objccommon.KtokenVPricestruct[CallToken];
                        put = objccommon.KtokenVPricestruct[PutToken];
                        fut = objccommon.KtokenVPricestruct[Futtoken];
                        // This is the put seller price plus the future seller price, minus the
                        // call strike, minus the call buyer price; e.g. 4 + 102 - 100 - 6 = 0. As
                        // in LongDiff, the last value is kept when any entry is missing.
                        Shortdiff = put.sellerprice + fut.sellerprice - call.strikeprice - call.buyerprice;
                    }
                }
            }
            return (Shortdiff);
        }
    }
}
