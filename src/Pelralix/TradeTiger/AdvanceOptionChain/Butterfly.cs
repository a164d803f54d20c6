/*
 * Builds a four-leg option position from one starting token and prices it against live quotes held
 * in a shared CCOmmon object. The constructor looks up the starting contract as a call or a put,
 * derives two more strikes StrikeNo steps away and resolves the tokens of the other legs. It also
 * writes two text leg lists, one for the position as bought and one with every side flipped.
 * LongDiff and ShortDiff later read the four tokens' current quotes and turn them into a signed
 * net price for the bought or the flipped position, keeping the last result in Longdiff or
 * Shortdiff. The constructor must run first, because both pricing methods depend on the tokens it
 * sets.
 */
using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdvanceOptionChain
{
   /// <summary>
   /// Two shapes are handled. With IsIron false, all legs share the starting contract's type and
   /// the middle strike is traded twice. With IsIron true, the middle strike is traded once as a
   /// call and once as a put, and the far strike uses the opposite type to the starting leg.
   /// </summary>
   public class Butterfly : IStrategy
    {
        /// <summary>
        /// Longdiff and Shortdiff hold the last net price computed by LongDiff and ShortDiff. They
        /// start at 0 and keep their old value whenever a later call cannot price all four legs.
        /// </summary>
        public double Longdiff, Shortdiff, UBEP, LBEP, MaxProfit, MaxLoss,NetDebit,NetCredit,cost;
        /// <summary>
        /// StrikeNo is the number of strike steps between adjacent legs, and it also appears in the
        /// header entry of both leg lists.
        /// </summary>
        public int StrikeNo;
        public bool IsIron;
        /// <summary>
        /// qty is the starting contract's lot size. token1 is the starting contract and token2 to
        /// token4 are the other legs, which stay 0 when a needed strike lookup fails.
        /// </summary>
        public int  qty ,token1, token2,token3,token4;
        public CCOmmon objccommon;
        public bool isActive = true;

        public List<OrderInfo> LongOrder;
        public List<OrderInfo> ShortOrder;

        /// <summary>
        /// Both lists are built once in the constructor. Each starts with a header entry carrying
        /// StrikeNo, followed by one entry per leg in the form type_strike_side_quantity, and
        /// StgyLTT is StgyTT with every Buy and Sell swapped.
        /// </summary>
        public List<string> StgyTT;
        public List<string> StgyLTT;
        /// <summary>
        /// The starting token is looked up in the call map first, and any token not found there is
        /// read from the put map with no further check. The middle strike is StrikeNo steps from
        /// the starting one, and the far strike is another StrikeNo steps on.
        /// </summary>
        public Butterfly(int strikeno, bool isIron, int token, CCOmmon Reference)
        {
            objccommon = Reference;
            StrikeNo = strikeno;
            token1 = token;
            IsIron = isIron;
            if (objccommon.kcalltokenVcallputpair.ContainsKey(token1))
            {
                qty = objccommon.kcalltokenVcallputpair[token1].Lotsize;
                int val1 = 0;
                int val2 = 0;
                // When strikeDiff is 0 the strikes come from KIdvStrikeprice by strike id. With
                // StrikeId 40 and StrikeNo 2, val1 is the entry for id 42 and val2 the entry for
                // id 44, and an id with no entry gives 0.
                if (objccommon.kcalltokenVcallputpair[token1].strikeDiff == 0)
                {
                    val1 = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + StrikeNo] : 0;
                    val2 = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kcalltokenVcallputpair[token1].StrikeId + (StrikeNo * 2)) ? objccommon.KIdvStrikeprice[objccommon.kcalltokenVcallputpair[token1].StrikeId + (StrikeNo * 2)] : 0;

                }
                else
                {
                    // Otherwise val1 comes from GetStrikeNo on the starting strike price scaled by
                    // 100 plus strikeDiff times StrikeNo, and val2 from GetStrikeNo on val1 plus
                    // the same step. The labels below pass these values back through
                    // GetStrikePrice and divide by 100d.
                    val1 = CCOmmon.GetStrikeNo((objccommon.kcalltokenVcallputpair[token1].StrikePrice * 100) + (objccommon.kcalltokenVcallputpair[token1].strikeDiff * StrikeNo));
                    val2 = CCOmmon.GetStrikeNo((val1 + (objccommon.kcalltokenVcallputpair[token1].strikeDiff * StrikeNo)));
                }
                if (isIron)
                {
                    // The tokens are assigned only when the call at val1 and the puts at val1 and
                    // val2 all exist. Otherwise token2 to token4 stay 0, but the leg lists are
                    // still built from the strike values.
                    if (objccommon.kcallStrikevsToken.ContainsKey(val1))
                    {
                        if (objccommon.kputStrikevsToken.ContainsKey(val1))
                        {
                            if (objccommon.kputStrikevsToken.ContainsKey(val2))
                            {
                                token2 = objccommon.kcallStrikevsToken[val1];
                                token3 = objccommon.kputStrikevsToken[val1];
                                token4 = objccommon.kputStrikevsToken[val2];

                            }
                        }
                    }

                    // Legs for the iron shape: buy the starting call, sell the call and the put at
                    // the middle strike, and buy the put at the far strike, one lot each.
                    StgyTT = new List<string>();
                    StgyTT.Add("0S " + StrikeNo + "_");
                    StgyTT.Add("CE_" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "_Buy_" + qty.ToString());
                    StgyTT.Add("CE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Sell_" + qty.ToString());
                    StgyTT.Add("PE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Sell_" + qty.ToString());
                    StgyTT.Add("PE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Buy_" + qty.ToString());

                    StgyLTT = new List<string>();
                    StgyLTT.Add("0S " + StrikeNo + "_");
                    StgyLTT.Add("CE_" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "_Sell_" + qty.ToString());
                    StgyLTT.Add("CE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Buy_" + qty.ToString());
                    StgyLTT.Add("PE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Buy_" + qty.ToString());
                    StgyLTT.Add("PE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Sell_" + qty.ToString());


                }
                else
                {

                    // Plain shape on calls: token2 and token3 both point to the middle call, so
                    // the pricing methods count its quote twice. This matches the doubled middle
                    // quantity written to the leg lists.
                    if (objccommon.kcallStrikevsToken.ContainsKey(val1))
                    {
                        if (objccommon.kcallStrikevsToken.ContainsKey(val1))
                        {
                            if (objccommon.kcallStrikevsToken.ContainsKey(val2))
                            {
                                token2 = objccommon.kcallStrikevsToken[val1];
                                token3 = objccommon.kcallStrikevsToken[val1];
                                token4 = objccommon.kcallStrikevsToken[val2];

                            }
                        }
                    }



                    // Buy one lot at the starting strike, sell qty * 2 at the middle strike and
                    // buy one lot at the far strike, with StgyLTT flipping each side.
                    StgyTT = new List<string>();
                    StgyTT.Add("0B " + StrikeNo + "_");
                    StgyTT.Add("CE_" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "_Buy_" + qty.ToString());
                    StgyTT.Add("CE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Sell_" + (qty * 2).ToString());
                    StgyTT.Add("CE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Buy_" + qty.ToString());

                    StgyLTT = new List<string>();
                    StgyLTT.Add("0B " + StrikeNo + "_");
                    StgyLTT.Add("CE_" + objccommon.kcalltokenVcallputpair[token1].StrikePrice + "_Sell_" + qty.ToString());
                    StgyLTT.Add("CE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Buy_" + (qty * 2).ToString());
                    StgyLTT.Add("CE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Sell_" + qty.ToString());
                
                }

            }
            else
            {
                // The put branch mirrors the call branch with the maps swapped: the starting leg
                // is a put, and the iron shape takes its middle and far extra legs from calls.
                qty = objccommon.kputtokenVcallputpair[token1].Lotsize;

                int val1 = 0;
                int val2 = 0;
                if (objccommon.kputtokenVcallputpair[token1].strikeDiff == 0)
                {

                    val1 = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId + StrikeNo) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId + StrikeNo] : 0;
                    val2 = objccommon.KIdvStrikeprice.ContainsKey(objccommon.kputtokenVcallputpair[token1].StrikeId + (StrikeNo * 2)) ? objccommon.KIdvStrikeprice[objccommon.kputtokenVcallputpair[token1].StrikeId + (StrikeNo * 2)] : 0;
                }
                else
                {
                    val1 = CCOmmon.GetStrikeNo((objccommon.kputtokenVcallputpair[token1].StrikePrice * 100) + (objccommon.kputtokenVcallputpair[token1].strikeDiff * StrikeNo));
                    val2 = CCOmmon.GetStrikeNo((val1 + (objccommon.kputtokenVcallputpair[token1].strikeDiff * StrikeNo)));

                }
                if (IsIron)
                {
                    // Iron shape from a put: token2 is the put at val1, and token3 and token4 are
                    // the calls at val1 and val2, assigned only when all three exist.
                    if (objccommon.kputStrikevsToken.ContainsKey(val1))
                    {
                        if (objccommon.kcallStrikevsToken.ContainsKey(val1))
                        {
                            if (objccommon.kcallStrikevsToken.ContainsKey(val2))
                            {
                                token2 = objccommon.kputStrikevsToken[val1];
                                token3 = objccommon.kcallStrikevsToken[val1];
                                token4 = objccommon.kcallStrikevsToken[val2];

                            }
                        }
                    }


                    // Buy the starting put, sell the put and the call at the middle strike, and
                    // buy the call at the far strike, one lot each.
                    StgyTT = new List<string>();
                    StgyTT.Add("0S " + StrikeNo + "_");
                    StgyTT.Add("PE_" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "_Buy_" + qty.ToString());
                    StgyTT.Add("PE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Sell_" + qty.ToString());
                    StgyTT.Add("CE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Sell_" + qty.ToString());
                    StgyTT.Add("CE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Buy_" + qty.ToString());

                    StgyLTT = new List<string>();

                    StgyLTT.Add("0S " + StrikeNo + "_");
                    StgyLTT.Add("PE_" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "_Sell_" + qty.ToString());
                    StgyLTT.Add("PE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Buy_" + qty.ToString());
                    StgyLTT.Add("CE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Buy_" + qty.ToString());
                    StgyLTT.Add("CE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Sell_" + qty.ToString());


                }
                else
                {

                    // Plain shape on puts: token2 and token3 both point to the middle put, which
                    // gives the doubled middle leg.
                    if (objccommon.kputStrikevsToken.ContainsKey(val1))
                    {
                        if (objccommon.kputStrikevsToken.ContainsKey(val1))
                        {
                            if (objccommon.kputStrikevsToken.ContainsKey(val2))
                            {
                                token2 = objccommon.kputStrikevsToken[val1];
                                token3 = objccommon.kputStrikevsToken[val1];
                                token4 = objccommon.kputStrikevsToken[val2];
                            }
                        }
                    }


                    // Buy one lot of the starting put, sell two lots at the middle strike and buy
                    // one lot at the far strike.
                    StgyTT = new List<string>();
                    StgyTT.Add("0B " + StrikeNo + "_");
                    StgyTT.Add("PE_" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "_Buy_" + qty.ToString());
                    StgyTT.Add("PE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Sell_" + (qty * 2).ToString());
                    StgyTT.Add("PE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Buy_" + (qty).ToString());

                    StgyLTT = new List<string>();

                    StgyLTT.Add("0B " + StrikeNo + "_");
                    StgyLTT.Add("PE_" + objccommon.kputtokenVcallputpair[token1].StrikePrice + "_Sell_" + qty.ToString());
                    StgyLTT.Add("PE_" + (CCOmmon.GetStrikePrice(val1) / 100d) + "_Buy_" + (qty * 2).ToString());
                    StgyLTT.Add("PE_" + (CCOmmon.GetStrikePrice(val2) / 100d) + "_Sell_" + (qty).ToString());
                }

            }
        }

        /// <summary>
        /// These properties return the lists built by the constructor as the same objects, so a
        /// change made through them also changes StgyTT and StgyLTT.
        /// </summary>
        public List<string> StrategyTT
        {
            get { return StgyTT; }
        }
        public List<string> StrategyLTT
        {
            get { return StgyLTT; }
        }

        /// <summary>
        /// These hold the four legs' quotes and are overwritten on each LongDiff or ShortDiff call,
        /// so neither method relies on what the other left in them.
        /// </summary>
        private CCOmmon.pricestruct A,B,C,D; //pricestruct buyprice sellprice
        /// <summary>
        /// Prices the bought position. Legs A and D are marked as buys and B and C as sells, so the
        /// sum works out to A.buyerprice - B.sellerprice - C.sellerprice + D.buyerprice. For
        /// example, 120 - 80 - 75 + 40 = 5, which is stored in Longdiff and returned.
        /// </summary>
        public double LongDiff()
        {
            try
            {
                // All four tokens must have a quote entry. A token left at 0 by the constructor
                // fails here unless 0 itself has an entry, and the method then returns the
                // previous Longdiff.
                if (objccommon.KtokenVPricestruct.ContainsKey(token1))
                {
                    if (objccommon.KtokenVPricestruct.ContainsKey(token2))
                    {
                        if (objccommon.KtokenVPricestruct.ContainsKey(token3))
                        {
                            if (objccommon.KtokenVPricestruct.ContainsKey(token4))
                            {
                                A = objccommon.KtokenVPricestruct[token1];
                                B = objccommon.KtokenVPricestruct[token2];
                                C = objccommon.KtokenVPricestruct[token3];
                                D = objccommon.KtokenVPricestruct[token4];
                                A.buysell = 1;
                                B.buysell = 2;
                                C.buysell = 2;
                                D.buysell = 1;

                                // When the starting leg is flagged as the last strike, the method
                                // returns 0 at once without updating Longdiff. A later return of
                                // the stored value can therefore still be non-zero.
                                if (A.isLastStrike) return 0;



                                // The starting leg needs a positive buyer price, because that is
                                // the price it is summed at. The other three legs only need either
                                // price to be positive, so a sell leg can be summed at a seller
                                // price of 0 when only its buyer price is set.
                                if (A.buyerprice > 0)
                                {
                                    if ((B.sellerprice > 0) || (B.buyerprice > 0))
                                    {
                                        if ((C.sellerprice > 0) || (C.buyerprice > 0))
                                        {
                                            if ((D.buyerprice > 0) || (D.sellerprice > 0))
                                            {
                                                // Each buy leg adds its buyerprice and each sell leg
                                                // subtracts its sellerprice, following the buysell
                                                // flags set above.
                                                double isum = 0;
                                                if (A.buysell == 1)
                                                {//If you are Buying
                                                    isum = A.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum = -A.sellerprice;
                                                }
                                                if (B.buysell == 1)
                                                {//If you are Buying
                                                    isum += B.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum -= B.sellerprice;
                                                }
                                                if (C.buysell == 1)
                                                {//If you are Buying
                                                    isum += C.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum -= C.sellerprice;
                                                }
                                                if (D.buysell == 1)
                                                {//If you are Buying
                                                    isum += D.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum -= D.sellerprice;
                                                }
                                                Longdiff = isum;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are reported through GeneralEvents with this method's name, and the
                // method then returns the last stored Longdiff.
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return Longdiff;
        }
        /// <summary>
        /// Prices the flipped position. A and D are sells and B and C are buys, so the sum is
        /// -A.sellerprice + B.buyerprice + C.buyerprice - D.sellerprice. For example, -118 + 82 +
        /// 77 - 38 = 3, which is stored in Shortdiff.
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
                            if (objccommon.KtokenVPricestruct.ContainsKey(token4))
                            {
                                A = objccommon.KtokenVPricestruct[token1];
                                B = objccommon.KtokenVPricestruct[token2];
                                C = objccommon.KtokenVPricestruct[token3];
                                D = objccommon.KtokenVPricestruct[token4];
                                A.buysell = 2;
                                B.buysell = 1;
                                C.buysell = 1;
                                D.buysell = 2;

                                // This is the same last-strike exit as in LongDiff: it returns 0
                                // without touching Shortdiff.
                                if (A.isLastStrike) return 0;

                                // Here the starting leg must have a positive seller price, because
                                // it is summed as a sell.
                                if (A.sellerprice > 0)
                                {
                                    if ((B.sellerprice > 0) || (B.buyerprice > 0))
                                    {
                                        if ((C.sellerprice > 0) || (C.buyerprice > 0))
                                        {
                                            if ((D.buyerprice > 0) || (D.sellerprice > 0))
                                            {
                                                // The sum uses the same buy-adds, sell-subtracts
                                                // rule as LongDiff, with the opposite flags.
                                                double isum = 0;
                                                if (A.buysell == 1)
                                                {//If you are Buying
                                                    isum = A.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum = -A.sellerprice;
                                                }
                                                if (B.buysell == 1)
                                                {//If you are Buying
                                                    isum += B.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum -= B.sellerprice;
                                                }
                                                if (C.buysell == 1)
                                                {//If you are Buying
                                                    isum += C.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum -= C.sellerprice;
                                                }
                                                if (D.buysell == 1)
                                                {//If you are Buying
                                                    isum += D.buyerprice;
                                                }
                                                else
                                                {//if you are selling
                                                    isum -= D.sellerprice;
                                                }

                                                Shortdiff = isum;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Errors are reported the same way, and the previous Shortdiff is returned.
                GeneralEvents.Reference.Exception(this, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return Shortdiff;
        }
   }
}
