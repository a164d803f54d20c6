/*
 * Builds a four-leg condor or iron condor from one starting option token and prices it from live
 * quotes. The constructor finds the three other strikes from the starting leg's strike data, turns
 * them into tokens through the shared CCOmmon lookup tables, and fills two text leg lists: one
 * buying the outer legs and one selling them. LongDiff and ShortDiff then read the current price
 * of each of the four tokens from the same CCOmmon instance and add them up in the two opposite
 * directions. Both depend on the tokens the constructor set, so construction must find all strikes
 * first.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
namespace Pelralix.TradeTiger.AdvanceOptionChain
{
    /// <summary>
    /// Holds the four leg tokens and the latest net price in each direction, all taken from one
    /// CCOmmon reference.
    /// </summary>
    public class Condor : IStrategy
    {
        /// <summary>
        /// Last net value from LongDiff, kept between calls and returned again when the current
        /// quotes can't be used.
        /// </summary>
        public double Longdiff;
        /// <summary>
        /// Last net value from ShortDiff, kept the same way as Longdiff.
        /// </summary>
        public double Shortdiff;
        public double UBEP;
        public double LBEP;
        public double MaxProfit;
        public double MaxLoss;
        public double NetDebit;
        public double NetCredit;
        public double cost;
        /// <summary>
        /// Number of strike steps between the second leg and the third leg.
        /// </summary>
        public int StrikeNo;
        /// <summary>
        /// When true the third and fourth legs use the other option type from the first two; when
        /// false all four legs use the first leg's type.
        /// </summary>
        public bool IsIron;
        public int qty;
        /// <summary>
        /// token1 is the starting leg; token2 to token4 stay 0 unless the constructor finds all
        /// three of their strikes in the token tables.
        /// </summary>
        public int token1, token2, token3, token4;
        public List<OrderInfo> LongOrder, ShortOrder;
        public CCOmmon objccommon = null;
        public List<string> StgyTT;
        public List<string> StgyLTT;
        /// <summary>
        /// Price snapshots for the four legs, filled again on each LongDiff or ShortDiff call.
        /// </summary>
        private CCOmmon.pricestruct leg1;
        private CCOmmon.pricestruct leg2;
        private CCOmmon.pricestruct leg3;
        private CCOmmon.pricestruct leg4;
        public bool isActive = true;

        /// <summary>
        /// Works out strikes in hundredths of the displayed price. The call branch and the put
        /// branch differ only in which side's tables they search. If token1 is in neither table, no
        /// tokens or leg lists are set, so both strategy lists stay null.
        /// </summary>
        public Condor(int strikeno, bool isIron, int token, CCOmmon Reference)
        {
            objccommon = Reference;
            StrikeNo = strikeno;
            IsIron = isIron;
            token1 = token;
            int call;
            int put1, put2;
            // token1 is checked as a call first, and only then as a put.
            if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
            {
                // A strikeDiff of 0 means the strikes are looked up by strike index instead of
                // being worked out from a fixed step.
                if (objccommon.kcalltokenVcallputpair[token1].strikeDiff == 0)
                {
                    // The index lookups give 0 for any strike index past the table. A strike of 0
                    // then misses the token tables, so tokens 2 to 4 keep their default of 0.
                    call = (objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + 1) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + 1] : 0);
                    // With StrikeNo 2 and starting index 10, the legs use indexes 11, 13 and 14.
                    put1 = (objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo + 1) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo + 1] : 0);
                    put2 = (objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo + 2) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo + 2] : 0);
                }
                else
                {
                    // strikeDiff is in the same hundredths unit as StrikePrice * 100. For example,
                    // StrikePrice 100 and strikeDiff 500 give a second leg of 10500, shown as 105.
                    call = Convert.ToInt32(objccommon.kcalltokenVcallputpair[token1].StrikePrice * 100 + objccommon.kcalltokenVcallputpair[token1].strikeDiff);
                    // Continuing that example with StrikeNo 2: put1 = 10500 + 500 * 2 = 11500 and
                    // put2 = 12000, shown as 115 and 120.
                    put1 = Convert.ToInt32(call + objccommon.kcalltokenVcallputpair[token1].strikeDiff * (StrikeNo));
                    put2 = Convert.ToInt32(put1 + objccommon.kcalltokenVcallputpair[token1].strikeDiff);
                }
                // Every leg uses the starting contract's lot size as its quantity.
                qty = objccommon.kcalltokenVcallputpair[token1].Lotsize;
                if (IsIron)
                {
                    // All three tokens are set together or none are, so a half-built condor never
                    // gets mixed tokens.
                    if (objccommon.kcallStrikevsToken.ContainsKey(call))
                    {
                        if (objccommon.kputStrikevsToken.ContainsKey(put1))
                        {
                            if (objccommon.kputStrikevsToken.ContainsKey(put2))
                            {
                                token2 = objccommon.kcallStrikevsToken[call];
                                token3 = objccommon.kputStrikevsToken[put1];
                                token4 = objccommon.kputStrikevsToken[put2];
                            }
                        }
                    }
                    // Leg order is buy, sell, sell, buy. The first strike comes straight from
                    // StrikePrice, and the others are divided by 100.0 to go back to price units.
                    StgyTT = new List<string>();
                    StgyTT.Add("Iron Condor Call|" + strikeno + "|Entry");
                    StgyTT.Add("Call|" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "|Buy|" + qty);
                    StgyTT.Add("Call|" + (call / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Put|" + (put1 / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Put|" + (put2 / 100.0) + "|Buy|" + qty);
                    // The same four strikes with every side flipped: sell, buy, buy, sell.
                    StgyLTT = new List<string>();
                    StgyLTT.Add("Iron Condor Call|" + strikeno + "|Entry");
                    StgyLTT.Add("Call|" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "|Sell|" + qty);
                    StgyLTT.Add("Call|" + (call / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Put|" + (put1 / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Put|" + (put2 / 100.0) + "|Sell|" + qty);

                }
                else
                {
                    // Plain condor on calls: all three other strikes must exist as call tokens.
                    if (objccommon.kcallStrikevsToken.ContainsKey(call))
                    {
                        if (objccommon.kcallStrikevsToken.ContainsKey(put1))
                        {
                            if (objccommon.kcallStrikevsToken.ContainsKey(put2))
                            {
                                token2 = objccommon.kcallStrikevsToken[call];
                                token3 = objccommon.kcallStrikevsToken[put1];
                                token4 = objccommon.kcallStrikevsToken[put2];
                            }
                        }
                    }
                    // In this branch the variables named put1 and put2 hold call strikes, and the
                    // lines are labelled Call.
                    StgyTT = new List<string>();
                    StgyTT.Add("Condor Call|" + strikeno + "|Trade Entry");
                    StgyTT.Add("Call|" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "|Buy|" + qty);
                    StgyTT.Add("Call|" + (call / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Call|" + (put1 / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Call|" + (put2 / 100.0) + "|Buy|" + qty);
                    StgyLTT = new List<string>();
                    StgyLTT.Add("Condor Call|" + strikeno + "|LTP Entry");
                    StgyLTT.Add("Call|" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "|Sell|" + qty);
                    StgyLTT.Add("Call|" + (call / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Call|" + (put1 / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Call|" + (put2 / 100.0) + "|Sell|" + qty);
                }

            }
            else if (objccommon.kputtokenVcallputpair.ContainsKey(token1))
            {
                // In this branch the lot size is read before the strikes are worked out, but the
                // order has no effect on the result.
                qty = objccommon.kputtokenVcallputpair[token1].Lotsize;
                // Same strike rules as the call branch, read from the put table.
                if (objccommon.kputtokenVcallputpair[token1].strikeDiff == 0)
                {
                    call = (objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId + 1) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId + 1] : 0);
                    put1 = (objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId + StrikeNo + 1) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId + StrikeNo + 1] : 0);
                    put2 = (objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId + StrikeNo + 2) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId + StrikeNo + 2] : 0);
                }
                else
                {
                    call = Convert.ToInt32(objccommon.kputtokenVcallputpair[token1].StrikePrice * 100 + objccommon.kputtokenVcallputpair[token1].strikeDiff);
                    put1 = Convert.ToInt32(call + objccommon.kputtokenVcallputpair[token1].strikeDiff * (StrikeNo));
                    put2 = Convert.ToInt32(put1 + objccommon.kputtokenVcallputpair[token1].strikeDiff);
                }
                // An iron condor built from a put has a put for its second leg and calls for its
                // third and fourth legs.
                if (IsIron)
                {
                    // The second leg is checked in the put table, and the two far legs in the call
                    // table.
                    if (objccommon.kputStrikevsToken.ContainsKey(call))
                    {
                        if (objccommon.kcallStrikevsToken.ContainsKey(put1))
                        {
                            if (objccommon.kcallStrikevsToken.ContainsKey(put2))
                            {
                                token2 = objccommon.kputStrikevsToken[call];
                                token3 = objccommon.kcallStrikevsToken[put1];
                                token4 = objccommon.kcallStrikevsToken[put2];
                            }
                        }
                    }
                    StgyTT = new List<string>();
                    StgyTT.Add("Iron Condor Put|" + strikeno + "|Trade Entry");
                    StgyTT.Add("Put|" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "|Buy|" + qty);
                    StgyTT.Add("Put|" + (call / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Call|" + (put1 / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Call|" + (put2 / 100.0) + "|Buy|" + qty);
                    StgyLTT = new List<string>();
                    StgyLTT.Add("Iron Condor Put|" + strikeno + "|LTP Entry");
                    StgyLTT.Add("Put|" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "|Sell|" + qty);
                    StgyLTT.Add("Put|" + (call / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Call|" + (put1 / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Call|" + (put2 / 100.0) + "|Sell|" + qty);
                }
                else
                {
                    // Plain condor on puts: all four legs are puts.
                    if (objccommon.kputStrikevsToken.ContainsKey(call))
                    {
                        if (objccommon.kputStrikevsToken.ContainsKey(put1))
                        {
                            if (objccommon.kputStrikevsToken.ContainsKey(put2))
                            {
                                token2 = objccommon.kputStrikevsToken[call];
                                token3 = objccommon.kputStrikevsToken[put1];
                                token4 = objccommon.kputStrikevsToken[put2];
                            }
                        }
                    }
                    // The header here uses the StrikeNo field, which holds the same value as
                    // strikeno.
                    StgyTT = new List<string>();
                    StgyTT.Add("Condor Put|" + StrikeNo + "|Trade Entry");
                    StgyTT.Add("Put|" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "|Buy|" + qty);
                    StgyTT.Add("Put|" + (call / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Put|" + (put1 / 100.0) + "|Sell|" + qty);
                    StgyTT.Add("Put|" + (put2 / 100.0) + "|Buy|" + qty);
                    StgyLTT = new List<string>();
                    StgyLTT.Add("Condor Put|" + StrikeNo + "|LTP Entry");
                    StgyLTT.Add("Put|" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "|Sell|" + qty);
                    StgyLTT.Add("Put|" + (call / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Put|" + (put1 / 100.0) + "|Buy|" + qty);
                    StgyLTT.Add("Put|" + (put2 / 100.0) + "|Sell|" + qty);
                }

            }
        }

        /// <summary>
        /// Returns the buy-sell-sell-buy leg list, or null when token1 was in neither table.
        /// </summary>
        public List<string> StrategyTT
        {
            get { return StgyTT; }
        }

        /// <summary>
        /// Returns the mirrored sell-buy-buy-sell leg list, which is null in the same case.
        /// </summary>
        public List<string> StrategyLTT
        {
            get
            {
                return StgyLTT;
            }
        }
        /// <summary>
        /// Net price of buying legs 1 and 4 and selling legs 2 and 3. It returns the stored
        /// Longdiff unless the quotes are complete, and returns 0.0 only when leg 1 is flagged as a
        /// last strike.
        /// </summary>
        public double LongDiff()
        {
            try
            {
                // If any token is missing, including a token left at 0, the method skips the
                // update and returns the earlier Longdiff.
                if (objccommon.KtokenVPricestruct.ContainsKey(token1) && objccommon.KtokenVPricestruct.ContainsKey(token2) && objccommon.KtokenVPricestruct.ContainsKey(token3) && objccommon.KtokenVPricestruct.ContainsKey(token4))
                {
                    // The legs are read again on each call, so the result follows the latest
                    // quotes in KtokenVPricestruct.
                    leg1 = objccommon.KtokenVPricestruct[token1];
                    leg2 = objccommon.KtokenVPricestruct[token2];
                    leg3 = objccommon.KtokenVPricestruct[token3];
                    leg4 = objccommon.KtokenVPricestruct[token4];

                    // Side codes: 1 adds the leg's buyerprice and 2 subtracts its sellerprice.
                    leg1.buysell = 1; leg2.buysell = 2; leg3.buysell = 2; leg4.buysell = 1;

                    // A last-strike first leg gives 0.0 directly and leaves Longdiff unchanged.
                    if (!leg1.isLastStrike)
                    {
                        // Legs 2 to 4 each need at least one nonzero quote side; leg 1's quotes
                        // are not checked.
                        if (((leg2.sellerprice > 0 || leg2.buyerprice > 0) && ((leg3.sellerprice > 0 || leg3.buyerprice > 0) && ((leg4.buyerprice > 0 || leg4.sellerprice > 0)))))


                        {
                            // Example: leg1 buyer 10, leg2 seller 6, leg3 seller 4, leg4 buyer 2
                            // gives 10 - 6 - 4 + 2 = 2.
                            double sum = 0;
                            if (leg1.buysell == 1) sum = leg1.buyerprice;
                            else sum = -leg1.sellerprice;
                            if (leg2.buysell == 1) sum += leg2.buyerprice;
                            else sum -= leg2.sellerprice;
                            if (leg3.buysell == 1) sum += leg3.buyerprice;
                            else sum -= leg3.sellerprice;
                            if (leg4.buysell == 1) sum += leg4.buyerprice;
                            else sum -= leg4.sellerprice;
                            Longdiff = sum;
                        }
                    }
                    else return 0.0;
                }
            }
            catch (Exception ex)
            {
                // Errors are passed to the shared exception handler, and the method still returns
                // the stored Longdiff.
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            // When the quote check fails, this returns the value from the last successful call, or
            // 0 if there has been none.
            return Longdiff;
        }

        /// <summary>
        /// The mirror of LongDiff: it sells legs 1 and 4 and buys legs 2 and 3, with the same
        /// guards and fallbacks, storing its result in Shortdiff.
        /// </summary>
        public double ShortDiff()
        {
            try
            {
                if (objccommon.KtokenVPricestruct.ContainsKey(token1) && objccommon.KtokenVPricestruct.ContainsKey(token2) && objccommon.KtokenVPricestruct.ContainsKey(token3) && objccommon.KtokenVPricestruct.ContainsKey(token4))
                {
                    leg1 = objccommon.KtokenVPricestruct[token1];
                    leg2 = objccommon.KtokenVPricestruct[token2];
                    leg3 = objccommon.KtokenVPricestruct[token3];
                    leg4 = objccommon.KtokenVPricestruct[token4];

                    // Leg 1 and leg 4 subtract sellerprice, and leg 2 and leg 3 add buyerprice.
                    leg1.buysell = 2; leg2.buysell = 1; leg3.buysell = 1; leg4.buysell = 2;
                    if (!leg1.isLastStrike)
                    {
                        // The same quote check as LongDiff: leg 1's prices are not tested.
                        if (((leg2.sellerprice > 0 || leg2.buyerprice > 0) && ((leg3.sellerprice > 0 || leg3.buyerprice > 0) && ((leg4.buyerprice > 0 || leg4.sellerprice > 0)))))
                        {
                            leg1.buysell = 2; leg2.buysell = 1; leg3.buysell = 1; leg4.buysell = 2;
                            // Example: leg1 seller 10, leg2 buyer 6, leg3 buyer 4, leg4 seller 2
                            // gives -10 + 6 + 4 - 2 = -2.
                            double sum = 0;
                            if (leg1.buysell == 1) sum = leg1.buyerprice;
                            else sum = -leg1.sellerprice;
                            if (leg2.buysell == 1) sum += leg2.buyerprice;
                            else sum -= leg2.sellerprice;
                            if (leg3.buysell == 1) sum += leg3.buyerprice;
                            else sum -= leg3.sellerprice;
                            if (leg4.buysell == 1) sum += leg4.buyerprice;
                            else sum -= leg4.sellerprice;
                            Shortdiff = sum;
                        }
                    }
                    else return 0.0;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            // Returns the new sum, or the earlier Shortdiff when the update was skipped or an
            // error occurred.
            return Shortdiff;
        }
    }
}
