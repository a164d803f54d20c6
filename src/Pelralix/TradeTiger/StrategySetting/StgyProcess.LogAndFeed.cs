/*
 * Holds the logging and market-feed members of the strategy processor, plus a routine that
 * registers one fixed two-leg strategy in the shared state. Log1LOrder, Log2LOrder and
 * LogHitTracker each turn an order or a pair hit tracker into one key:value console line. The two
 * private Log overloads send free text, optionally with exception details, through
 * ConsoleLogHelper under the "StgyProcess" tag. ProcessSubscripUnSubscription walks the shared
 * dic1LegStgys and dic2LegStgys dictionaries, sends a per-token subscribe or unsubscribe for each
 * instrument it finds, and then passes the collected MarketWatchItem list to
 * ProcessAllMarketWatchStgys in one batch. TestSubsribe adds entries to dic2LegStgys and related
 * dictionaries, so its tokens appear only in a subscription walk that runs after it. Every public
 * method here except TestSubsribe catches its own exceptions and logs them rather than letting
 * them reach the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using System.Windows.Documents;
using System.Windows.Media.Animation;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        #region Log Orders

        /// <summary>
        /// Prints the order's fields on one console line, led by the StgyId argument, so an order's
        /// full state can be read from the log. Any exception, for example from a null objOrder, is
        /// caught below and logged.
        /// </summary>
        public void Log1LOrder(Order1Leg objOrder, long StgyId)
        {
            try
            {
                StringBuilder stb = new StringBuilder();

                // The placeholders {0} to {30} are matched to the arguments by position. Adding a
                // field means adding both a label and an argument at the same index, or the text
                // is mislabelled or String.Format throws a FormatException that the catch below
                // absorbs.
                stb.AppendFormat("StgyId:{0} OrdRefNo:{1} StgyStep:{2} OrderRefKey:{3} OrderId:{4}  OrderVersion:{5} OrderType:{6} TokenNo:{7}" +
                    " RequestType:{8} BuySellFlag:{9} Price:{10} ExpiryDate:{11} StrikePrice:{12} OptionType:{13} ProductType:{14}  ValidityType:{15} OrderQty:{16} MinQty:{17}" +
                    " DisclosedQty:{18} OrderStatus:{19} RejReason:{20} AddedBy:{21} exipiryTime:{22} ordSubType:{23} cancelFlag:{24} ordPriceType:{25} deliveryflag:{26}" +
                    " TriggerPrice:{27} IsCancelled:{28} IsObviated:{29} IsDematerialized:{30}", StgyId, objOrder.OrdRefNo, objOrder.StgyStep, objOrder.OrderRefKey, objOrder.OrderId,
                    objOrder.OrderVersion, objOrder.OrderType, objOrder.TokenNo, objOrder.RequestType, objOrder.BuySellFlag, objOrder.Price, objOrder.ExpiryDate, objOrder.StrikePrice,
                    objOrder.OptionType, objOrder.ProductType, objOrder.ValidityType, objOrder.OrderQty, objOrder.MinQty, objOrder.DisclosedQty, objOrder.OrderStatus, objOrder.RejReason,
                    objOrder.AddedBy, objOrder.exipiryTime, objOrder.ordSubType, objOrder.cancelFlag, objOrder.ordPriceType, objOrder.deliveryflag, objOrder.TriggerPrice,
                    objOrder.IsCancelled, objOrder.IsObviated, objOrder.IsDematerialized);


                // ErrorCode is appended by a second format call after the main block, so it ends
                // up at the end of the same line.
                stb.AppendFormat("ErrorCode:{0}", objOrder.ErrorCode);

                Console.WriteLine(stb.ToString());
            }
            catch (Exception ex)
            {
                // Logs the declaring type's full name, this method's name and the exception
                // instead of rethrowing, so a failure while building the line never reaches the
                // caller.
                ConsoleLogHelper.WriteExceptionToConsole(MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same pattern for a two-leg order: per-leg fields carry the suffix 1 or 2. Only leg one's
        /// ExpiryDate, StrikePrice and OptionType are printed, under labels without a suffix.
        /// </summary>
        public void Log2LOrder(Order2Leg objOrder, long StgyId)
        {
            try
            {
                StringBuilder stb = new StringBuilder();

                // The placeholders run from {0} to {36}, and ErrorCode is the last argument inside
                // this single call rather than a separate append.
                stb.AppendFormat("StgyId:{0} OrderRefKey1:{1} OrderRefKey2:{2} OrderId1:{3} OrderId2:{4} OrderVersion1:{5} OrderVersion2:{6} OrderType1:{7} OrderType2:{8} TokenNo1:{9} TokenNo2:{10}" +
                    " RequestType1:{11} RequestType2:{12} B/S Flag1:{13} Rate1:{14} B/S Flag2:{15} Rate2:{16} ExpiryDate:{17} StrikePrice:{18} Option Type:{19} ProductType:{20} ValidityType1:{21}" +
                    " ValidityType2:{22} OrderQty1:{23} OrderQty2:{24} Disclosed Qty1:{25} Disclosed Qty2:{26} Order Status1:{27} Order Status2:{28} RejReason:{29} AddedBy:{30}" +
                    " ordPriceType1:{31} ordPriceType2:{32} Client Id1:{33} Client Id2:{34} Trigger Price:{35} ErrorCode:{36}", StgyId, objOrder.OrderRefKey1, objOrder.OrderRefKey2,
                    objOrder.OrderId1, objOrder.OrderId2, objOrder.OrderVersion1, objOrder.OrderVersion2, objOrder.OrderType1, objOrder.OrderType2, objOrder.TokenNo1, objOrder.TokenNo2,
                    objOrder.RequestType1, objOrder.RequestType2, objOrder.BuySellFlag1, objOrder.Rate1, objOrder.BuySellFlag2, objOrder.Rate2, objOrder.ExpiryDate1, objOrder.StrikePrice1,
                    objOrder.OptionType1, objOrder.ProductType, objOrder.ValidityType1, objOrder.ValidityType2, objOrder.OrderQty1, objOrder.OrderQty2, objOrder.DisclosedQty1, objOrder.DisclosedQty2,
                    objOrder.OrderStatus1, objOrder.OrderStatus2, objOrder.RejReason, objOrder.AddedBy, objOrder.ordPriceType1, objOrder.ordPriceType2,
                    objOrder.ClientId1, objOrder.ClientId2, objOrder.TriggerPrice, objOrder.ErrorCode);

                Console.WriteLine(stb.ToString());

            }
            catch (Exception ex)
            {
                ConsoleLogHelper.WriteExceptionToConsole(MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Prints a pair hit tracker: the identifiers, then the NewLeg group, the SqOffLeg group
        /// and the Hedge group. Each group shows its in-process flag, ordered quantities and
        /// prices, identifiers, retry counter and executed quantities and prices.
        /// </summary>
        public void LogHitTracker(PairHitTracker objHitTrack, long StgyId)
        {
            try
            {
                StringBuilder stb = new StringBuilder();

                // The 35 arguments fill {0} to {34} by position, so the label order and the
                // argument order must change together.
                stb.AppendFormat("StgyId:{0} C_ID:{1} User_Ref_Id - {2} SqOfUser_Ref_Id - {3}  isNewLeg1inProcess:{4} NewLeg1Qty:{5} NewLeg1Price:{6} NewLeg2Qty:{7} NewLeg2Price:{8} NewLeg1SheruId:{9}" +
                    " NewLeg1TTSheruId:{10} NewLeg1OrderRMSCode:{11} NewLeg1ExchID:{12} NewLeg2RetryCounter:{13} NewLeg1ExecQty:{14} NewLeg1ExecPrice:{15} NewLeg2ExecQty:{16} NewLeg2ExecPrice:{17} isSqOffLeg1inProcess:{18}" +
                    " SqOffLeg1Qty:{19} SqOffLeg1Price:{20} SqOffLeg2Qty:{21} SqOffLeg2Price:{22} SqOffLeg1SheruId:{23} SqOffLeg1TTSheruId:{24} SqOffLeg1OrderRMSCode:{25} SqOffLeg1ExchID:{26} SqOffLeg2RetryCounter:{27} SqOffLeg1ExecQty:{28}" +
                    " SqOffLeg1ExecPrice:{29} SqOffLeg2ExecQty:{30} SqOffLeg2ExecPrice:{31} isHedgeinProcess:{32} HedgeQty:{33} HedgePrice:{34}", StgyId, objHitTrack.C_ID, objHitTrack.User_Ref_Id, objHitTrack.SqOfUser_Ref_Id, objHitTrack.isNewLeg1inProcess, objHitTrack.NewLeg1Qty,
                    objHitTrack.NewLeg1Price, objHitTrack.NewLeg2Qty, objHitTrack.NewLeg2Price, objHitTrack.NewLeg1SheruId, objHitTrack.NewLeg1TTSheruId, objHitTrack.NewLeg1OrderRMSCode,
                    objHitTrack.NewLeg1ExchID, objHitTrack.NewLeg2RetryCounter, objHitTrack.NewLeg1ExecQty, objHitTrack.NewLeg1ExecPrice, objHitTrack.NewLeg2ExecQty, objHitTrack.NewLeg2ExecPrice,
                    objHitTrack.isSqOffLeg1inProcess, objHitTrack.SqOffLeg1Qty, objHitTrack.SqOffLeg1Price, objHitTrack.SqOffLeg2Qty, objHitTrack.SqOffLeg2Price, objHitTrack.SqOffLeg1SheruId,
                    objHitTrack.SqOffLeg1TTSheruId, objHitTrack.SqOffLeg1OrderRMSCode, objHitTrack.SqOffLeg1ExchID, objHitTrack.SqOffLeg2RetryCounter, objHitTrack.SqOffLeg1ExecQty,
                    objHitTrack.SqOffLeg1ExecPrice, objHitTrack.SqOffLeg2ExecQty, objHitTrack.SqOffLeg2ExecPrice, objHitTrack.isHedgeinProcess, objHitTrack.HedgeQty, objHitTrack.HedgePrice);

                Console.WriteLine(stb.ToString());
            }
            catch (Exception ex)
            {
                ConsoleLogHelper.WriteExceptionToConsole(MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Writes the caller's text followed by the stack trace and TargetSite. The exception's
        /// Message is not included, so callers need to put it in s. A null TargetSite concatenates
        /// as empty text.
        /// </summary>
        private void Log(Exception e, string s)
        {
            ConsoleLogHelper.Write("StgyProcess", s + " StackTrace : " + e.StackTrace + " MethodCode : " + e.TargetSite);
        }

        /// <summary>
        /// Plain-text counterpart that uses the same "StgyProcess" source tag.
        /// </summary>
        private void Log(string s)
        {
            ConsoleLogHelper.Write("StgyProcess", s);
        }
        #endregion

        #region Mkt Depth ORder

        /// <summary>
        /// The subscribe flag is forwarded unchanged to each SubscribeUnSubscribe call and to the
        /// final batch call, so the same walk serves both subscribing and unsubscribing. Example: a
        /// single-leg strategy with Token 3045, FutToken 0 and hedging off produces exactly one
        /// item and one per-token call.
        /// </summary>
        public void ProcessSubscripUnSubscription(bool subscribe)
        {
            // Collects exactly the tokens sent individually in this pass, so the batch call at the
            // end sees the same set.
            List<MarketWatchItem> list = new List<MarketWatchItem>();

            try
            {
                // For a single-leg strategy, the primary Token is always listed and sent without a
                // zero check. Tokens shared by several strategies are listed and sent once per
                // strategy, because nothing removes duplicates.
                foreach (KeyValuePair<int, SingleOrder> kvp in dic1LegStgys)
                {

                    MarketWatchItem mktWatch = new MarketWatchItem();
                    mktWatch.Exchange = kvp.Value.Exchange;
                    mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange);
                    mktWatch.Token = kvp.Value.Token.ToString();
                    list.Add(mktWatch);
                    // The per-token call goes out right away. If an exception is thrown later in
                    // the walk, calls already made stay made, but the batch call at the end is
                    // skipped.
                    SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange), kvp.Value.Token.ToString(), subscribe);

                    mktWatch = new MarketWatchItem();
                    mktWatch.Exchange = kvp.Value.Exchange;
                    mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange);
                    // A FutToken of zero prints as "0", and that value is neither listed nor sent.
                    mktWatch.Token = kvp.Value.FutToken.ToString();
                    if (mktWatch.Token != "0")
                    {
                        list.Add(mktWatch);
                        SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange), kvp.Value.FutToken.ToString(), subscribe);
                    }

                    // Hedge instruments are considered only when isHedgeAllowed is set. Both the
                    // hedge token and the hedge future token use HedgeExch, and each is skipped
                    // when its value is zero.
                    if (kvp.Value.isHedgeAllowed)
                    {
                        mktWatch = new MarketWatchItem();
                        mktWatch.Exchange = kvp.Value.HedgeExch;
                        mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch);
                        mktWatch.Token = kvp.Value.HedgeToken.ToString();

                        if (mktWatch.Token != "0")
                        {
                            list.Add(mktWatch);
                            SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch), kvp.Value.HedgeToken.ToString(), subscribe);
                        }

                        mktWatch = new MarketWatchItem();
                        mktWatch.Exchange = kvp.Value.HedgeExch;
                        mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch);
                        mktWatch.Token = kvp.Value.HedgeFutToken.ToString();

                        if (mktWatch.Token != "0")
                        {
                            list.Add(mktWatch);
                            SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch), kvp.Value.HedgeFutToken.ToString(), subscribe);
                        }

                    }
                }


                // For a two-leg strategy, Token1 goes under Exchange1, while Token2 and FutToken
                // go under Exchange2, and hedging is handled as in the single-leg case. Unlike the
                // single-leg case, both primary tokens are also skipped when zero.
                foreach (KeyValuePair<long, PairOrder> kvp in dic2LegStgys)
                {

                    MarketWatchItem mktWatch = new MarketWatchItem();
                    mktWatch.Exchange = kvp.Value.Exchange1;
                    mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange1);
                    mktWatch.Token = kvp.Value.Token1.ToString();
                    if (mktWatch.Token != "0")
                    {
                        list.Add(mktWatch);
                        SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange1), kvp.Value.Token1.ToString(), subscribe);
                    }

                    mktWatch = new MarketWatchItem();
                    mktWatch.Exchange = kvp.Value.Exchange2;
                    mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange2);
                    mktWatch.Token = kvp.Value.Token2.ToString();
                    if (mktWatch.Token != "0")
                    {
                        list.Add(mktWatch);
                        SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange2), kvp.Value.Token2.ToString(), subscribe);
                    }

                    mktWatch = new MarketWatchItem();
                    // The future token is tied to the second leg's exchange, not the first.
                    mktWatch.Exchange = kvp.Value.Exchange2;
                    mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange2);
                    mktWatch.Token = kvp.Value.FutToken.ToString();
                    if (mktWatch.Token != "0")
                    {
                        list.Add(mktWatch);
                        SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.Exchange2), kvp.Value.FutToken.ToString(), subscribe);
                    }

                    if (kvp.Value.isHedgeAllowed)
                    {
                        mktWatch = new MarketWatchItem();
                        mktWatch.Exchange = kvp.Value.HedgeExch;
                        mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch);
                        mktWatch.Token = kvp.Value.HedgeToken.ToString();

                        if (mktWatch.Token != "0")
                        {
                            list.Add(mktWatch);
                            SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch), kvp.Value.HedgeToken.ToString(), subscribe);
                        }

                        mktWatch = new MarketWatchItem();
                        mktWatch.Exchange = kvp.Value.HedgeExch;
                        mktWatch.ExchangeType = StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch);
                        mktWatch.Token = kvp.Value.HedgeFutToken.ToString();

                        if (mktWatch.Token != "0")
                        {
                            list.Add(mktWatch);
                            SubscribeUnSubscribe(StgyUtils.ConvertExchangeToExchangeType(kvp.Value.HedgeExch), kvp.Value.HedgeFutToken.ToString(), subscribe);
                        }


                    }
                }

                // The batch call is made only when something was collected; with both dictionaries
                // empty, or every token zero, nothing is sent.
                if (list.Count > 0)
                    ProcessAllMarketWatchStgys(list, subscribe);


            }
            catch (Exception ex)
            {
                ConsoleLogHelper.WriteExceptionToConsole(MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Wraps the exchange code and scrip code in a MarketDepthRequest and invokes the dt
        /// delegate with it and the flag. Note that the exchange code comes first in this
        /// signature.
        /// </summary>
        public void Subscribe(string exCode, string scripCode, bool subscribe)
        {
            try
            {
                MarketDepthRequest request = new MarketDepthRequest();
                request.ScripCode = scripCode;
                request.ExchangeCode = exCode;
                // When no handler is attached to dt, the request is dropped silently instead of
                // throwing a NullReferenceException.
                if (dt != null)
                    dt(request, subscribe);
            }
            catch (Exception ex)
            {
                ConsoleLogHelper.WriteExceptionToConsole(MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        /// <summary>
        /// Just for testing /unit test
        /// </summary>
        public void TestSubsribe()
        {

            // Once this strategy is registered, ProcessSubscripUnSubscription would send Token1
            // 3045 under Exchange1 and Token2 40476 under Exchange2. FutToken 0 is skipped, and
            // the hedge branch is not entered.
            PairOrder objPairOrd = new PairOrder();
            // This StgyId keys dic2LegStgys, dic2LegCustomEntr and the token index below, and the
            // custom parameters copy it to link back to this strategy.
            objPairOrd.StgyId = SetDummyStgyId();

            objPairOrd.StgyName = "StgyTest";
            objPairOrd.Exchange1 = "NSE";
            objPairOrd.Segment1 = "";
            objPairOrd.Scrip1 = "TCS EQ";
            objPairOrd.Token1 = 3045;
            objPairOrd.Expiry1 = "";
            objPairOrd.OptType1 = "";
            objPairOrd.StrikePrice1 = "0";
            objPairOrd.LotSize1 = 1;
            objPairOrd.MinInitQty1 = 125;
            objPairOrd.BuySell1 = 1;

            objPairOrd.Exchange2 = "NFO";
            objPairOrd.Segment2 = "FUTSTK";
            objPairOrd.Scrip2 = "TCS EQ";
            objPairOrd.Token2 = 40476;
            objPairOrd.Expiry2 = "28JAN16";
            objPairOrd.OptType2 = "FUTSTK";
            objPairOrd.StrikePrice2 = "0";
            objPairOrd.LotSize2 = 125;
            objPairOrd.MinInitQty2 = 125;
            objPairOrd.BuySell2 = 2;

            objPairOrd.Token = "TCS EQ_26JAN16";
            objPairOrd.FutToken = 0;

            objPairOrd.MinOrderQty = 1;
            objPairOrd.isCustomEE = false;
            objPairOrd.NoOfEnts = 1;

            objPairOrd.OrderType = 1;

            objPairOrd.isSqdAllowed = false;
            objPairOrd.isQtyRatio = true;
            objPairOrd.Ratio1 = 125;
            objPairOrd.Ratio2 = 125;


            objPairOrd.isLeg1First = true;
            objPairOrd.OrderPref = 1;

            // With hedging off, the empty hedge fields below are never read by the subscription
            // walk.
            objPairOrd.isHedgeAllowed = false;
            objPairOrd.OrdHedgeType = 0;
            objPairOrd.HedgeFillPercent = 60;
            objPairOrd.HedgeExch = "";
            objPairOrd.HedgeSegment = "";
            objPairOrd.HedgeScrip = "";
            objPairOrd.HedgeToken = 0;
            objPairOrd.HedgeStrikePrice = "";
            objPairOrd.HedgeFutToken = 0;
            objPairOrd.HedgeExpiry = "";
            objPairOrd.HedgeOptType = "";
            objPairOrd.HedgeLotSize = 0;
            objPairOrd.HedgeBuySell = 0;

            objPairOrd.SqOff_1L_Allowed = false;
            objPairOrd.MinPL1Leg = 100.0;

            objPairOrd.StgyStatus = 0;
            objPairOrd.isActive = true;

            // One set of custom entry parameters, identified by its own C_ID and tied to the
            // strategy through StgyId.
            CustomPairParameters objCustom = new CustomPairParameters();
            objCustom.C_ID = SetDummyC_ID();
            objCustom.StgyId = objPairOrd.StgyId;
            objCustom.Token = "TCS EQ_30JUN16";
            objCustom.MaxQty = 1000;
            objCustom.Depth1 = 2;
            objCustom.Depth2 = 2;
            objCustom.isWtAvg = true;
            objCustom.NoOfTries = 3;
            objCustom.Leg1FillPct = 100.0;

            objCustom.isNewOrderAllowed = true;
            objCustom.isSqOffAllowed = false;

            objCustom.OrderRange = 200;
            objCustom.NewOrder_Diff_Ratio = 1750;
            objCustom.RetryOrder_Diff_Ratio = 1600;
            objCustom.SqOffOrder_Diff_Ratio = 1000;
            objCustom.RetrySqOfOrder_Diff_Ratio = 1100;
            objCustom.StopLoss_Diff_Ratio = 2500;
            objCustom.Profit = 0;
            objCustom.StopLoss = 400;

            CustomPairs objCustomPairs = new CustomPairs();
            // CustomPairs keeps its parameter sets in an inner dictionary keyed by C_ID, so one
            // strategy can hold several.
            objCustomPairs.objCustomPairs.Add(objCustom.C_ID, objCustom);

            // Dictionary.Add throws ArgumentException on an existing key, and nothing in this
            // method catches it. A repeated StgyId or C_ID would abort the method and leave the
            // earlier Adds in place.
            dic2LegCustomEntr.Add(objPairOrd.StgyId, objCustomPairs);

            // Both hit-status entries for this C_ID start at 0, one for new orders and one for
            // square-offs.
            dicHitCEEStatusNew.Add(objCustom.C_ID, 0);
            dicHitCEEStatusSqOff.Add(objCustom.C_ID, 0);


            // Adding the strategy to dic2LegStgys is what makes it visible to
            // ProcessSubscripUnSubscription.
            dic2LegStgys.Add(objPairOrd.StgyId, objPairOrd);



            //update dicTokenVsStgys2Leg for 2 leg 
            if (dicTokenVsStgys2Leg.ContainsKey(objPairOrd.Token1))
            {
                // The ArrayList stores boxed longs. Contains compares them with Equals, so the
                // same StgyId value is recognised and is never listed twice under one token.
                ArrayList alStgyIds = dicTokenVsStgys2Leg[objPairOrd.Token1];
                if (!alStgyIds.Contains(objPairOrd.StgyId))
                {
                    alStgyIds.Add(objPairOrd.StgyId);
                    // Stores the same list reference back; the Add above has already changed the
                    // list in place.
                    dicTokenVsStgys2Leg[objPairOrd.Token1] = alStgyIds;
                }
            }
            else
            {
                // This is the first strategy for the token, so a new single-entry list is created
                // for it.
                ArrayList alStgyIds = new ArrayList();
                alStgyIds.Add(objPairOrd.StgyId);
                dicTokenVsStgys2Leg[objPairOrd.Token1] = alStgyIds;
            }

            // The second leg's token is indexed the same way. If Token2 equals Token1, the ID is
            // already present and is not added again.
            if (dicTokenVsStgys2Leg.ContainsKey(objPairOrd.Token2))
            {
                ArrayList alStgyIds = dicTokenVsStgys2Leg[objPairOrd.Token2];
                if (!alStgyIds.Contains(objPairOrd.StgyId))
                {
                    alStgyIds.Add(objPairOrd.StgyId);
                    dicTokenVsStgys2Leg[objPairOrd.Token2] = alStgyIds;
                }
            }
            else
            {
                ArrayList alStgyIds = new ArrayList();
                alStgyIds.Add(objPairOrd.StgyId);
                dicTokenVsStgys2Leg[objPairOrd.Token2] = alStgyIds;
            }


        }
    }
}
