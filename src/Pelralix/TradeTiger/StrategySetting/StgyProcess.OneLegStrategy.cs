/*
 * Evaluates one single-leg strategy against the current market depth of its token and sends at
 * most one priced order (isMktOrder false) per call. Its SingleOrder settings choose a depth
 * level, and whether that level is used alone or averaged by quantity with levels 1 up to it.
 * Prices are then held in hundredths. A stop-loss check runs first. Only when it sends nothing
 * does OrderPref decide how square-off and new-order triggers are judged: on price for 1, implied
 * volatility for 2, delta for 3. Each sent order is registered in the per-strategy maps and the
 * strategy's StgyStatus is set to 2 before objProcess.SendToUser1Leg runs.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Concurrent;
using System.Linq;
using Pelralix.TradeTiger.SheruAmibroker;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Takes a strategy id that must be a key of dic1LegStgys, and that strategy's Token must
        /// be a key of dicTokenVsDepth. A missing key throws, and the catch at the end only logs
        /// it, so nothing is sent. There is no return value; the outcome is at most one order plus
        /// its bookkeeping. The SingleOrder fields are read without a lock, so the method acts on
        /// their values at the moment each one is read.
        /// </summary>
        private void Process1LegStrategy(int stgyId)
        {
            try
            {
                // singleOrder is the same object that the later lock statements look up again by
                // stgyId. The status writes therefore lock on it and change the very object this
                // method is reading.
                SingleOrder singleOrder = dic1LegStgys[stgyId];
                int token = singleOrder.Token;
                // Depth for the traded token. The OrderPref 2 and 3 branches also read
                // dicTokenVsDepth for FutToken, so that entry must exist as well before volatility
                // or delta can be computed.
                DepthVO dep = dicTokenVsDepth[token];
                // Prices and quantities start at zero. A Depth outside 1 to 5 matches no case in
                // either switch and leaves them at zero. Every order size below then comes out 0
                // or less, so such a strategy never sends an order.
                double bidPrice = 0.0;
                double askPrice = 0.0;
                int bidQty = 0;
                int askQty = 0;
                // Without weighting, the selected level's own price and quantity are used. Prices
                // are multiplied by 100 so the rest of the method works in hundredths; for
                // example, a best bid of 245.25 becomes 24525. No snapping to a multiple of 5
                // happens on this path.
                if (!singleOrder.isWtAvg)
                {
                    // Depth picks the level: 1 reads bp1/bq1 and sp1/sq1, and so on up to 5.
                    switch (singleOrder.Depth)
                    {
                        case 1:
                            // Convert.ToInt32 turns the quantity field into an int. If the field
                            // is floating point, it rounds to the nearest integer rather than
                            // truncating.
                            bidPrice = dep.bp1 * 100f;
                            bidQty = Convert.ToInt32(dep.bq1);
                            askPrice = dep.sp1 * 100f;
                            askQty = Convert.ToInt32(dep.sq1);
                            break;
                        case 2:
                            bidPrice = dep.bp2 * 100f;
                            bidQty = Convert.ToInt32(dep.bq2);
                            askPrice = dep.sp2 * 100f;
                            askQty = Convert.ToInt32(dep.sq2);
                            break;
                        case 3:
                            bidPrice = dep.bp3 * 100f;
                            bidQty = Convert.ToInt32(dep.bq3);
                            askPrice = dep.sp3 * 100f;
                            askQty = Convert.ToInt32(dep.sq3);
                            break;
                        case 4:
                            bidPrice = dep.bp4 * 100f;
                            bidQty = Convert.ToInt32(dep.bq4);
                            askPrice = dep.sp4 * 100f;
                            askQty = Convert.ToInt32(dep.sq4);
                            break;
                        case 5:
                            bidPrice = dep.bp5 * 100f;
                            bidQty = Convert.ToInt32(dep.bq5);
                            askPrice = dep.sp5 * 100f;
                            askQty = Convert.ToInt32(dep.sq5);
                            break;
                    }
                }
                else
                {
                    // With weighting, the price becomes the quantity-weighted average of levels 1
                    // through Depth and the quantity becomes their sum. Both then describe the
                    // combined size of those levels rather than a single level.
                    switch (singleOrder.Depth)
                    {
                        // Depth 1 has nothing to average, so it reads level 1 exactly as the
                        // unweighted path does. It still goes through the multiple-of-5 rounding
                        // after the switch.
                        case 1:
                            bidPrice = dep.bp1 * 100f;
                            bidQty = Convert.ToInt32(dep.bq1);
                            askPrice = dep.sp1 * 100f;
                            askQty = Convert.ToInt32(dep.sq1);
                            break;
                        case 2:
                            // Two-level example: a bid of 100.25 for 10 and 100.00 for 30 give
                            // (10025 x 10 + 10000 x 30) / 40 = 400250 / 40 = 10006.25 hundredths,
                            // with bidQty 40. With positive quantities the average lies between
                            // the two level prices, weighted toward the larger quantity.
                            bidPrice = (dep.bp2 * dep.bq2 * 100f + dep.bp1 * dep.bq1 * 100f) / (dep.bq2 + dep.bq1);
                            bidQty = Convert.ToInt32(dep.bq2 + dep.bq1);
                            // Ask side of the same formula: 100.50 for 20 and 100.75 for 20 give
                            // (10050 x 20 + 10075 x 20) / 40 = 10062.5 hundredths, with askQty 40.
                            askPrice = (dep.sp2 * dep.sq2 * 100f + dep.sp1 * dep.sq1 * 100f) / (dep.sq2 + dep.sq1);
                            askQty = Convert.ToInt32(dep.sq2 + dep.sq1);
                            break;
                        case 3:
                            // Three levels add the third price and quantity to both sums. Example:
                            // bids of 100.00 for 10, 99.75 for 10 and 99.50 for 20 give (100000 +
                            // 99750 + 199000) / 40 = 9968.75 hundredths, with bidQty 40.
                            bidPrice = (dep.bp3 * dep.bq3 * 100f + dep.bp2 * dep.bq2 * 100f + dep.bp1 * dep.bq1 * 100f) / (dep.bq3 + dep.bq2 + dep.bq1);
                            bidQty = Convert.ToInt32(dep.bq3 + dep.bq2 + dep.bq1);
                            askPrice = (dep.sp3 * dep.sq3 * 100f + dep.sp2 * dep.sq2 * 100f + dep.sp1 * dep.sq1 * 100f) / (dep.sq3 + dep.sq2 + dep.sq1);
                            askQty = Convert.ToInt32(dep.sq2 + dep.sq1 + dep.sq3);
                            break;
                        case 4:
                            // Four levels follow the same pattern. A level with zero quantity adds
                            // nothing to either sum, so it leaves the average unchanged.
                            bidPrice = (dep.bp4 * dep.bq4 * 100f + dep.bp3 * dep.bq3 * 100f + dep.bp2 * dep.bq2 * 100f + dep.bp1 * dep.bq1 * 100f) / (dep.bq4 + dep.bq3 + dep.bq2 + dep.bq1);
                            bidQty = Convert.ToInt32(dep.bq4 + dep.bq3 + dep.bq2 + dep.bq1);
                            askPrice = (dep.sp4 * dep.sq4 * 100f + dep.sp3 * dep.sq3 * 100f + dep.sp2 * dep.sq2 * 100f + dep.sp1 * dep.sq1 * 100f) / (dep.sq4 + dep.sq3 + dep.sq2 + dep.sq1);
                            askQty = Convert.ToInt32(dep.sq4 + dep.sq3 + dep.sq2 + dep.sq1);
                            break;
                        case 5:
                            // Five levels cover the full depth held in the record. Example with 10
                            // at each of the bids 100.00, 99.95, 99.90, 99.85 and 99.80: the sums
                            // give 499500 / 50 = 9990 hundredths, with bidQty 50.
                            bidPrice = (dep.bp5 * dep.bq5 * 100f + dep.bp4 * dep.bq4 * 100f + dep.bp3 * dep.bq3 * 100f + dep.bp2 * dep.bq2 * 100f + dep.bp1 * dep.bq1 * 100f) / (dep.bq5 + dep.bq4 + dep.bq3 + dep.bq2 + dep.bq1);
                            bidQty = Convert.ToInt32(dep.bq5 + dep.bq4 + dep.bq3 + dep.bq2 + dep.bq1);
                            askPrice = (dep.sp5 * dep.sq5 * 100f + dep.sp4 * dep.sq4 * 100f + dep.sp3 * dep.sq3 * 100f + dep.sp2 * dep.sq2 * 100f + dep.sp1 * dep.sq1 * 100f) / (dep.sq5 + dep.sq4 + dep.sq3 + dep.sq2 + dep.sq1);
                            askQty = Convert.ToInt32(dep.sq5 + dep.sq4 + dep.sq3 + dep.sq2 + dep.sq1);
                            break;
                    }
                    // The weighted bid is raised to a whole hundredth and then up to the next
                    // multiple of 5 hundredths. Tracing 10006.25: Ceiling gives 10007, and 10007 %
                    // 5 is 2, so the padding is 3 and the bid becomes 10010. An exact multiple
                    // such as 10005 gets padding 0 and stays at 10005.
                    double roundUp = Math.Ceiling(bidPrice);
                    // A positive remainder means the ceiling is off the 5-hundredth grid and must
                    // be padded up. A zero remainder means it is already on the grid.
                    if (roundUp % 5.0 > 0.0)
                    {
                        // Five minus the remainder is the distance up to the next multiple:
                        // remainder 1 pads by 4, and remainder 4 pads by 1.
                        roundUp = 5.0 - roundUp % 5.0;
                    }
                    else
                    {
                        // roundUp first held the ceiling itself, so this reset is required.
                        // Without it, the ceiling would be added to itself and the bid would
                        // roughly double.
                        roundUp = 0.0;
                    }
                    // Ceiling is taken again here, so the padding is added to the whole-hundredth
                    // value, not to the fractional average.
                    bidPrice = Math.Ceiling(bidPrice) + roundUp;
                    // The weighted ask goes the other way: the remainder modulo 5 of its ceiling
                    // is subtracted, landing on the multiple of 5 at or below that ceiling.
                    // Tracing 10062.5: Ceiling gives 10063, the remainder is 3, and the ask
                    // becomes 10060. An ask of 10060 stays as it is.
                    double roundDown = Math.Ceiling(askPrice) % 5.0;
                    askPrice = Math.Ceiling(askPrice) - roundDown;
                }
                // For two exchanges, whose names come from StrategySetting.Str with fixed ids,
                // depth quantities are multiplied by LotSize. From here on, bidQty and askQty are
                // compared with ExistingQty, MaxOrderQty, MaxQty and MinOrderQty in that
                // multiplied unit. Example: a bid quantity of 4 with LotSize 50 becomes 200. Other
                // exchanges keep the depth quantities as they are.
                if (singleOrder.Exchange.Equals((StrategySetting.Str(2576).ToString())) || singleOrder.Exchange.Equals((StrategySetting.Str(4780).ToString())))
                {
                    // Both sides are scaled. Later sizes for these exchanges stay multiples of
                    // LotSize when ExistingQty, MaxQty and MaxOrderQty are multiples as well.
                    bidQty *= singleOrder.LotSize;
                    askQty *= singleOrder.LotSize;
                }
                // Only the stop-loss branch sets orderPlaced. When it is true, the whole OrderPref
                // section is skipped, so a stop-loss order pre-empts any square-off or new order
                // in the same call.
                bool orderPlaced = false;
                // Stop-loss size for indicator 1 is the smallest of bidQty, ExistingQty and
                // MaxOrderQty; for indicator 2, askQty takes bidQty's place. Example: bidQty 200,
                // ExistingQty 150 and MaxOrderQty 100 give 100. Any other indicator value leaves
                // it at 0, so no stop-loss is sent.
                int stopLossQty = 0;
                if (singleOrder.BuySellIndicator == 1)
                {
                    // The conditional picks the smaller of bidQty and ExistingQty; on a tie either
                    // gives the same number. The cap by MaxOrderQty follows, so one order never
                    // exceeds that setting.
                    stopLossQty = ((bidQty <= singleOrder.ExistingQty) ? bidQty : singleOrder.ExistingQty);
                    stopLossQty = Math.Min(stopLossQty, singleOrder.MaxOrderQty);
                }
                else if (singleOrder.BuySellIndicator == 2)
                {
                    // Indicator 2 measures against the ask quantity, the other side of the book
                    // from indicator 1. Example: askQty 60, ExistingQty 150 and MaxOrderQty 100
                    // give 60.
                    stopLossQty = ((askQty <= singleOrder.ExistingQty) ? askQty : singleOrder.ExistingQty);
                    stopLossQty = Math.Min(stopLossQty, singleOrder.MaxOrderQty);
                }
                // A size of 0 or less skips the stop-loss check; this happens with no existing
                // quantity, an empty level or an unknown indicator. This step does not consult
                // isSqOffAllowed or OrderPref.
                if (stopLossQty > 0)
                {
                    // Indicator 1 tests against the bid. The else branch, which with a positive
                    // size can only be indicator 2, tests against the ask.
                    if (singleOrder.BuySellIndicator == 1)
                    {
                        // Fires when StopLoss is at or above the bid minus AvgExecPrice. bidPrice
                        // is still in hundredths here, so StopLoss and AvgExecPrice are compared
                        // on that scale. Example: StopLoss -200, AvgExecPrice 10000 and a bid of
                        // 9750 give -250, so the order is sent.
                        if (singleOrder.StopLoss >= bidPrice - singleOrder.AvgExecPrice)
                        {
                            // The stop-loss order is priced at the bid with OrderType 2.
                            // InstructionType 2 is the value every stop-loss and square-off order
                            // in this method uses; new orders use 1.
                            Order1Leg order1Leg = new Order1Leg();
                            order1Leg.UserID = GetUserID();
                            order1Leg.Exchange = singleOrder.Exchange;
                            // The exchange, segment, scrip, token, option type, strike and lot
                            // size are copied from the strategy, so the order names the strategy's
                            // own contract.
                            order1Leg.Segment = singleOrder.Segment;
                            order1Leg.Scrip = singleOrder.Scrip;
                            order1Leg.Token = singleOrder.Token;
                            order1Leg.OptType = singleOrder.OptType;
                            order1Leg.StrikePrice = singleOrder.StrikePrice;
                            order1Leg.LotSize = singleOrder.LotSize;
                            order1Leg.OrderType = 2;
                            // ExecType is 1 and isMktOrder is false for every order this method
                            // builds, so each one carries the computed Price.
                            order1Leg.ExecType = 1;
                            order1Leg.Qty = stopLossQty;
                            // The price leaves hundredths here: a bid of 9750 is sent as 97.5. The
                            // cast to float comes before the division, so the sent price has float
                            // precision.
                            order1Leg.Price = (float)bidPrice / 100f;
                            order1Leg.isMktOrder = false;
                            order1Leg.Status = 0;
                            // ClientID comes from StrategySetting.Str with a fixed id, the same
                            // for every order in this method.
                            order1Leg.ClientID = StrategySetting.Str(658);
                            order1Leg.InstructionType = 2;
                            // Each order gets a fresh id from GetUserID. This map ties that id
                            // back to the strategy, and the indexer assignment replaces any entry
                            // already held under the same id.
                            dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                            // The first order of a strategy creates its OrderMaster1L. Later
                            // orders are added to that master's dicOrder1LStgywise under their
                            // order id, so one master collects every order the strategy sends.
                            if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                            {
                                dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                            }
                            else
                            {
                                OrderMaster1L orderMaster = new OrderMaster1L();
                                orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                            }
                            // StgyStatus is written under a lock on the strategy's own
                            // SingleOrder, so other code that locks that object sees the write as
                            // a unit. Status 2 is set before the send.
                            lock (dic1LegStgys[stgyId])
                            {
                                dic1LegStgys[stgyId].StgyStatus = 2;
                            }
                            // The send comes last, so the id mapping, the master entry and
                            // StgyStatus 2 are all in place when SendToUser1Leg runs. Unlike every
                            // later branch, the stop-loss path does not log, show a message or
                            // call SaveTrades.
                            objProcess.SendToUser1Leg(order1Leg);
                            orderPlaced = true;
                        }
                    }
                    else
                    {
                        // Indicator 2 stop-loss fires when StopLoss is at or above AvgExecPrice
                        // minus the ask, both in hundredths. Example: StopLoss -200, AvgExecPrice
                        // 10000 and an ask of 10300 give -300, so the order is sent. An ask of
                        // 10100 gives -100, and it is not sent.
                        if (singleOrder.StopLoss >= singleOrder.AvgExecPrice - askPrice)
                        {
                            // Indicator 2 stop-loss order: OrderType 1 at the ask, sized by
                            // stopLossQty, otherwise identical to the indicator 1 order.
                            Order1Leg order1Leg = new Order1Leg();
                            order1Leg.UserID = GetUserID();
                            order1Leg.Exchange = singleOrder.Exchange;
                            order1Leg.Segment = singleOrder.Segment;
                            order1Leg.Scrip = singleOrder.Scrip;
                            order1Leg.Token = singleOrder.Token;
                            order1Leg.OptType = singleOrder.OptType;
                            order1Leg.StrikePrice = singleOrder.StrikePrice;
                            order1Leg.LotSize = singleOrder.LotSize;
                            order1Leg.OrderType = 1;
                            order1Leg.ExecType = 1;
                            order1Leg.Qty = stopLossQty;
                            // An ask of 10300 hundredths goes out as 103.
                            order1Leg.Price = (float)askPrice / 100f;
                            order1Leg.isMktOrder = false;
                            order1Leg.Status = 0;
                            order1Leg.ClientID = StrategySetting.Str(658);
                            order1Leg.InstructionType = 2;
                            // Registration mirrors the indicator 1 branch: the id-to-strategy map
                            // first, then the strategy's order master.
                            dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                            if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                            {
                                dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                            }
                            else
                            {
                                OrderMaster1L orderMaster = new OrderMaster1L();
                                orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                            }
                            lock (dic1LegStgys[stgyId])
                            {
                                dic1LegStgys[stgyId].StgyStatus = 2;
                            }
                            objProcess.SendToUser1Leg(order1Leg);
                            orderPlaced = true;
                        }
                    }
                }
                // Reached when no stop-loss was sent, including when the stop-loss size was 0.
                // OrderPref then decides how both the square-off and new-order triggers are
                // judged.
                if (!orderPlaced)
                {
                    // OrderPref 1 compares the depth price in hundredths directly with the
                    // thresholds. OrderPref 2 and 3 below repeat the same gates and sizes but
                    // compare implied volatility or delta instead. Any other value sends nothing
                    // beyond the stop-loss check.
                    if (singleOrder.OrderPref == 1)
                    {
                        // squaredOff lets a square-off sent in this call block the new-order step
                        // that follows, keeping the call to one order.
                        bool squaredOff = false;
                        // Square-off needs isSqOffAllowed and a positive ExistingQty. With
                        // ExistingQty 0 or less, this whole step is skipped.
                        if (singleOrder.isSqOffAllowed && singleOrder.ExistingQty > 0)
                        {
                            int sqOffQty = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                // Same sizing as the stop-loss: the smaller of bidQty and
                                // ExistingQty, capped by MaxOrderQty. Example: bidQty 80,
                                // ExistingQty 150 and MaxOrderQty 100 give 80.
                                sqOffQty = ((bidQty <= singleOrder.ExistingQty) ? bidQty : singleOrder.ExistingQty);
                                sqOffQty = Math.Min(sqOffQty, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                // Indicator 2 sizes against the ask quantity instead.
                                sqOffQty = ((askQty <= singleOrder.ExistingQty) ? askQty : singleOrder.ExistingQty);
                                sqOffQty = Math.Min(sqOffQty, singleOrder.MaxOrderQty);
                            }
                            // isSqOffByPL picks the rule. False compares the price with
                            // SqOfOrder_Price_IV_Delta; true compares Profit with the distance
                            // from AvgExecPrice. Both branches need sqOffQty above 0.
                            if (sqOffQty > 0 && !singleOrder.isSqOffByPL)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // The threshold is compared with the bid in hundredths, so a
                                    // threshold of 10500 needs a bid of 105.00 or more. With
                                    // weighting, the bid is already snapped up to a multiple of 5:
                                    // an average of 10497.5 becomes 10500 and meets that
                                    // threshold.
                                    if (bidPrice >= singleOrder.SqOfOrder_Price_IV_Delta)
                                    {
                                        // Square-off order for indicator 1: OrderType 2 at the bid
                                        // for sqOffQty, with InstructionType 2, built like the
                                        // stop-loss order.
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        // The order is registered before logging and SaveTrades,
                                        // so the maps already hold it when those run.
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        // The log text joins two StrategySetting.Str entries with
                                        // the strategy id twice. The 8410 entry appears in every
                                        // square-off branch and 8531 in every new-order branch,
                                        // which tells the two apart in the log.
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        // ShowMessageOnLogWindow is given the strategy, not the
                                        // order.
                                        ShowMessageOnLogWindow(singleOrder);
                                        // SaveTrades runs before the send, so it is called even if
                                        // SendToUser1Leg then throws.
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        // Setting squaredOff stops the new-order step below from
                                        // also sending in this call.
                                        squaredOff = true;
                                    }
                                }
                                else if (askPrice <= singleOrder.SqOfOrder_Price_IV_Delta)
                                {
                                    // sqOffQty is only positive for indicators 1 and 2, so this
                                    // else is the indicator 2 square-off. It fires when the ask in
                                    // hundredths is at or below the threshold. Example: a
                                    // threshold of 9800 with an ask of 9795 sends. With weighting,
                                    // an average ask of 9797.5 becomes 9795 and sends too.
                                    Order1Leg order1Leg = new Order1Leg();
                                    order1Leg.UserID = GetUserID();
                                    order1Leg.Exchange = singleOrder.Exchange;
                                    order1Leg.Segment = singleOrder.Segment;
                                    order1Leg.Scrip = singleOrder.Scrip;
                                    order1Leg.Token = singleOrder.Token;
                                    order1Leg.OptType = singleOrder.OptType;
                                    order1Leg.StrikePrice = singleOrder.StrikePrice;
                                    order1Leg.LotSize = singleOrder.LotSize;
                                    // OrderType 1 at the ask, the mirror of the bid-side order
                                    // above.
                                    order1Leg.OrderType = 1;
                                    order1Leg.ExecType = 1;
                                    order1Leg.Qty = sqOffQty;
                                    order1Leg.Price = (float)askPrice / 100f;
                                    order1Leg.isMktOrder = false;
                                    order1Leg.Status = 0;
                                    order1Leg.ClientID = StrategySetting.Str(658);
                                    order1Leg.InstructionType = 2;
                                    dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                    if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                    {
                                        dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                    }
                                    else
                                    {
                                        OrderMaster1L orderMaster = new OrderMaster1L();
                                        orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                    }
                                    lock (dic1LegStgys[stgyId])
                                    {
                                        dic1LegStgys[stgyId].StgyStatus = 2;
                                    }
                                    Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                    ShowMessageOnLogWindow(singleOrder);
                                    SaveTrades(order1Leg, stgyId);
                                    objProcess.SendToUser1Leg(order1Leg);
                                    squaredOff = true;
                                }
                            }
                            else if (sqOffQty > 0 && singleOrder.isSqOffByPL)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // Profit-based square-off for indicator 1: it sends when
                                    // Profit is at or below the bid minus AvgExecPrice. Example:
                                    // Profit 300, AvgExecPrice 10000 and a bid of 10400 give 400,
                                    // so the order is sent; a bid of 10200 gives 200 and it is not
                                    // sent. The bid is in hundredths here as well.
                                    if (singleOrder.Profit <= bidPrice - singleOrder.AvgExecPrice)
                                    {
                                        // Built like the price-threshold square-off: OrderType 2
                                        // at the bid for sqOffQty, with InstructionType 2. Only
                                        // the trigger differs.
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                    }
                                }
                                else if (singleOrder.Profit <= singleOrder.AvgExecPrice - askPrice)
                                {
                                    // The indicator 2 counterpart: it sends when Profit is at or
                                    // below AvgExecPrice minus the ask. Example: Profit 300,
                                    // AvgExecPrice 10000 and an ask of 9600 give 400, so the order
                                    // is sent.
                                    Order1Leg order1Leg = new Order1Leg();
                                    order1Leg.UserID = GetUserID();
                                    order1Leg.Exchange = singleOrder.Exchange;
                                    order1Leg.Segment = singleOrder.Segment;
                                    order1Leg.Scrip = singleOrder.Scrip;
                                    order1Leg.Token = singleOrder.Token;
                                    order1Leg.OptType = singleOrder.OptType;
                                    order1Leg.StrikePrice = singleOrder.StrikePrice;
                                    order1Leg.LotSize = singleOrder.LotSize;
                                    order1Leg.OrderType = 1;
                                    order1Leg.ExecType = 1;
                                    order1Leg.Qty = sqOffQty;
                                    // The ask that passed the Profit test is also the order price:
                                    // 9600 hundredths goes out as 96.
                                    order1Leg.Price = (float)askPrice / 100f;
                                    order1Leg.isMktOrder = false;
                                    order1Leg.Status = 0;
                                    order1Leg.ClientID = StrategySetting.Str(658);
                                    order1Leg.InstructionType = 2;
                                    dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                    if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                    {
                                        dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                    }
                                    else
                                    {
                                        OrderMaster1L orderMaster = new OrderMaster1L();
                                        orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                    }
                                    lock (dic1LegStgys[stgyId])
                                    {
                                        dic1LegStgys[stgyId].StgyStatus = 2;
                                    }
                                    Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                    ShowMessageOnLogWindow(singleOrder);
                                    SaveTrades(order1Leg, stgyId);
                                    objProcess.SendToUser1Leg(order1Leg);
                                    squaredOff = true;
                                }
                            }
                        }
                        // A new order needs four things: no square-off in this call,
                        // isNewOrderAllowed, room left under MaxQty, and flagMaxHit clear.
                        // Example: MaxQty 1000 with ExistingQty 1000 leaves no room and skips the
                        // step.
                        if (!squaredOff && singleOrder.isNewOrderAllowed && singleOrder.MaxQty - singleOrder.ExistingQty > 0 && !singleOrder.flagMaxHit)
                        {
                            int newOrderQty = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                // For indicator 1 the size comes from the ask side, the side its
                                // square-off does not use. An ask quantity below MinOrderQty gives
                                // 0; otherwise it is capped by the room left and by MaxOrderQty.
                                // Example: askQty 500, MinOrderQty 100, MaxQty 1000, ExistingQty
                                // 800 and MaxOrderQty 300 give min(500, 200, 300) = 200. An askQty
                                // of 50 gives 0.
                                newOrderQty = ((askQty < singleOrder.MinOrderQty) ? 0 : askQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxQty - singleOrder.ExistingQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                // Indicator 2 takes its size from the bid quantity, with the same
                                // minimum and caps. Example: bidQty 400, MinOrderQty 100, room
                                // 1000 and MaxOrderQty 250 give 250.
                                newOrderQty = ((bidQty < singleOrder.MinOrderQty) ? 0 : bidQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxQty - singleOrder.ExistingQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxOrderQty);
                            }
                            // A size of 0 sends nothing. This comes from a thin level, no room, or
                            // an unknown indicator.
                            if (newOrderQty > 0)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // Indicator 1 new order: the ask in hundredths must be at or
                                    // below NewOrder_Price_IV_Delta. Example: a threshold of 10000
                                    // with an ask of 9990 sends; an ask of 10010 does not.
                                    if (askPrice <= singleOrder.NewOrder_Price_IV_Delta)
                                    {
                                        // OrderType 1 at the ask for newOrderQty, with
                                        // InstructionType 1, the value only new orders use.
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 1;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = newOrderQty;
                                        order1Leg.Price = (float)askPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 1;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        // New-order log entries use the 8531 text in place of the
                                        // square-off one.
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8531).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        // No flag is set after a new order, since nothing after
                                        // this point can send in the same call.
                                        objProcess.SendToUser1Leg(order1Leg);
                                    }
                                }
                                else if (singleOrder.BuySellIndicator == 2 && bidPrice >= singleOrder.NewOrder_Price_IV_Delta)
                                {
                                    // Indicator 2 new order, reached when the bid in hundredths is
                                    // at or above the threshold; for example, a threshold of 10000
                                    // with a bid of 10005 sends. OrderType 2 at the bid, with
                                    // InstructionType 1.
                                    Order1Leg order1Leg = new Order1Leg();
                                    order1Leg.UserID = GetUserID();
                                    order1Leg.Exchange = singleOrder.Exchange;
                                    order1Leg.Segment = singleOrder.Segment;
                                    order1Leg.Scrip = singleOrder.Scrip;
                                    order1Leg.Token = singleOrder.Token;
                                    order1Leg.OptType = singleOrder.OptType;
                                    order1Leg.StrikePrice = singleOrder.StrikePrice;
                                    order1Leg.LotSize = singleOrder.LotSize;
                                    order1Leg.OrderType = 2;
                                    order1Leg.ExecType = 1;
                                    order1Leg.Qty = newOrderQty;
                                    order1Leg.Price = (float)bidPrice / 100f;
                                    order1Leg.isMktOrder = false;
                                    order1Leg.Status = 0;
                                    order1Leg.ClientID = StrategySetting.Str(658);
                                    order1Leg.InstructionType = 1;
                                    dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                    if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                    {
                                        dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                    }
                                    else
                                    {
                                        OrderMaster1L orderMaster = new OrderMaster1L();
                                        orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                    }
                                    lock (dic1LegStgys[stgyId])
                                    {
                                        dic1LegStgys[stgyId].StgyStatus = 2;
                                    }
                                    Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8531).ToString() + stgyId.ToString());
                                    ShowMessageOnLogWindow(singleOrder);
                                    SaveTrades(order1Leg, stgyId);
                                    objProcess.SendToUser1Leg(order1Leg);
                                }
                            }
                        }
                    }
                    else if (singleOrder.OrderPref == 2)
                    {
                        // OrderPref 2 keeps the gates, sizes and Profit rule of OrderPref 1. Only
                        // the price-threshold tests become tests on implied volatility from
                        // GreeksCalculator.
                        bool squaredOff = false;
                        if (singleOrder.isSqOffAllowed && singleOrder.ExistingQty > 0)
                        {
                            int sqOffQty = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                sqOffQty = ((bidQty <= singleOrder.ExistingQty) ? bidQty : singleOrder.ExistingQty);
                                sqOffQty = Math.Min(sqOffQty, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                sqOffQty = ((askQty <= singleOrder.ExistingQty) ? askQty : singleOrder.ExistingQty);
                                sqOffQty = Math.Min(sqOffQty, singleOrder.MaxOrderQty);
                            }
                            if (sqOffQty > 0 && !singleOrder.isSqOffByPL)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // The Greeks input is built from the strategy and market data.
                                    // The strike is divided by 100 like the prices, the option
                                    // price is the candidate bid taken out of hundredths, and the
                                    // interest rate is 0.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    // The expiry field comes from the option token's tick, while
                                    // days remaining are computed from FutToken's expiry.
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.Token].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = bidPrice / 100.0;
                                    // Spot comes from FutToken's last traded price, not from the
                                    // option's own depth.
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    // qty is the square-off size, the same number the order would
                                    // carry.
                                    optionGreeks.qty = sqOffQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    // A new GreeksCalculator is created each time, and its
                                    // returned record replaces the input. Only volatility is read
                                    // from it on this path.
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double volatility = optionGreeks.volatility;
                                    // Indicator 1 square-off fires when volatility is at or above
                                    // SqOfOrder_Price_IV_Delta. That one field holds a price in
                                    // hundredths under OrderPref 1, a volatility here and a delta
                                    // under OrderPref 3, so it must be set on the scale of the
                                    // chosen OrderPref. A volatility of exactly 0 never fires.
                                    if (volatility >= singleOrder.SqOfOrder_Price_IV_Delta && volatility != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.InstructionType = 2;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                    }
                                }
                                else
                                {
                                    // For the other indicator, the volatility is computed at the
                                    // ask, the price this order would be sent at.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.Token].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = askPrice / 100.0;
                                    // Spot is again FutToken's last traded price.
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = sqOffQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double volatility = optionGreeks.volatility;
                                    // Indicator 2 square-off fires when volatility is at or below
                                    // the threshold and not 0. Example: a threshold of 20 with
                                    // volatility 18.5 sends; 21 does not. Excluding 0 matters
                                    // here, since 0 would otherwise pass any threshold of 0 or
                                    // more.
                                    if (volatility <= singleOrder.SqOfOrder_Price_IV_Delta && volatility != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        // OrderType 1 at the ask with InstructionType 2, as in the
                                        // price-based square-off.
                                        order1Leg.OrderType = 1;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)askPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.InstructionType = 2;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                    }
                                }
                            }
                            else if (sqOffQty > 0 && singleOrder.isSqOffByPL)
                            {
                                // The Profit rule needs no Greeks and is the same test as under
                                // OrderPref 1, on prices in hundredths.
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    if (singleOrder.Profit <= bidPrice - singleOrder.AvgExecPrice)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                    }
                                }
                                else if (singleOrder.Profit <= singleOrder.AvgExecPrice - askPrice)
                                {
                                    // Indicator 2 Profit square-off: fires when Profit is at or
                                    // below AvgExecPrice minus the ask, and is sent at that ask.
                                    Order1Leg order1Leg = new Order1Leg();
                                    order1Leg.UserID = GetUserID();
                                    order1Leg.Exchange = singleOrder.Exchange;
                                    order1Leg.Segment = singleOrder.Segment;
                                    order1Leg.Scrip = singleOrder.Scrip;
                                    order1Leg.Token = singleOrder.Token;
                                    order1Leg.OptType = singleOrder.OptType;
                                    order1Leg.StrikePrice = singleOrder.StrikePrice;
                                    order1Leg.LotSize = singleOrder.LotSize;
                                    order1Leg.OrderType = 1;
                                    order1Leg.ExecType = 1;
                                    order1Leg.Qty = sqOffQty;
                                    order1Leg.Price = (float)askPrice / 100f;
                                    order1Leg.isMktOrder = false;
                                    order1Leg.Status = 0;
                                    order1Leg.ClientID = StrategySetting.Str(658);
                                    order1Leg.InstructionType = 2;
                                    dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                    if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                    {
                                        dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                    }
                                    else
                                    {
                                        OrderMaster1L orderMaster = new OrderMaster1L();
                                        orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                    }
                                    lock (dic1LegStgys[stgyId])
                                    {
                                        dic1LegStgys[stgyId].StgyStatus = 2;
                                    }
                                    Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                    ShowMessageOnLogWindow(singleOrder);
                                    SaveTrades(order1Leg, stgyId);
                                    objProcess.SendToUser1Leg(order1Leg);
                                    squaredOff = true;
                                }
                            }
                        }
                        // The new-order gate and sizes below are the same as under OrderPref 1.
                        if (!squaredOff && singleOrder.isNewOrderAllowed && singleOrder.MaxQty - singleOrder.ExistingQty > 0 && !singleOrder.flagMaxHit)
                        {
                            int newOrderQty = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                newOrderQty = ((askQty < singleOrder.MinOrderQty) ? 0 : askQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxQty - singleOrder.ExistingQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                newOrderQty = ((bidQty < singleOrder.MinOrderQty) ? 0 : bidQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxQty - singleOrder.ExistingQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxOrderQty);
                            }
                            if (newOrderQty > 0)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // Volatility for an indicator 1 new order is computed at the
                                    // ask, the price the order would use, with newOrderQty as the
                                    // quantity.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.FutToken].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = askPrice / 100.0;
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = newOrderQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double volatility = optionGreeks.volatility;
                                    // Indicator 1 new order fires when volatility is at or below
                                    // NewOrder_Price_IV_Delta and not 0, the reverse direction of
                                    // its square-off test. Example: a threshold of 15 with
                                    // volatility 14 sends.
                                    if (volatility <= singleOrder.NewOrder_Price_IV_Delta && volatility != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 1;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = newOrderQty;
                                        order1Leg.Price = (float)askPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 1;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8531).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                    }
                                }
                                else if (singleOrder.BuySellIndicator == 2)
                                {
                                    // Indicator 2 new order computes volatility at the bid.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.Token].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = bidPrice / 100.0;
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = newOrderQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double volatility = optionGreeks.volatility;
                                    // Fires when volatility is at or above the threshold and not
                                    // 0. Example: a threshold of 25 with volatility 27 sends; 24
                                    // does not.
                                    if (volatility >= singleOrder.NewOrder_Price_IV_Delta && volatility != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = newOrderQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 1;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8531).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                    }
                                }
                            }
                        }
                    }
                    else if (singleOrder.OrderPref == 3)
                    {
                        // OrderPref 3 has the same structure again, with the calculator's delta
                        // taking volatility's place in every Greeks comparison.
                        bool squaredOff = false;
                        if (singleOrder.isSqOffAllowed && singleOrder.ExistingQty > 0)
                        {
                            int sqOffQty = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                sqOffQty = ((bidQty <= singleOrder.ExistingQty) ? bidQty : singleOrder.ExistingQty);
                                sqOffQty = Math.Min(sqOffQty, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                sqOffQty = ((askQty <= singleOrder.ExistingQty) ? askQty : singleOrder.ExistingQty);
                                sqOffQty = Math.Min(sqOffQty, singleOrder.MaxOrderQty);
                            }
                            if (sqOffQty > 0 && !singleOrder.isSqOffByPL)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.Token].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = bidPrice / 100.0;
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = sqOffQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    // Only delta is read from the result here, so the threshold
                                    // field holds a delta under this OrderPref.
                                    double delta = optionGreeks.delta;
                                    // Indicator 1 square-off fires for a delta at or above the
                                    // threshold and not 0. Example: a threshold of 0.5 with delta
                                    // 0.62 sends; 0.41 does not.
                                    if (delta >= singleOrder.SqOfOrder_Price_IV_Delta && delta != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                    }
                                }
                                else
                                {
                                    // Indicator 2 computes delta at the ask price.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.Token].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = askPrice / 100.0;
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = sqOffQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double delta = optionGreeks.delta;
                                    // Indicator 2 square-off fires for a delta at or below the
                                    // threshold and not 0. Example: a threshold of 0.3 with delta
                                    // 0.25 sends. A delta of 0 is excluded even though it is below
                                    // 0.3.
                                    if (delta <= singleOrder.SqOfOrder_Price_IV_Delta && delta != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 1;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)askPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                        squaredOff = true;
                                    }
                                }
                            }
                            else if (sqOffQty > 0 && singleOrder.isSqOffByPL)
                            {
                                // Profit-based square-off is again independent of the Greeks.
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    if (singleOrder.Profit <= bidPrice - singleOrder.AvgExecPrice)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                        squaredOff = true;
                                    }
                                }
                                else
                                {
                                    // The indicator 2 Profit test, the same as under OrderPref 1
                                    // and 2.
                                    if (singleOrder.Profit <= singleOrder.AvgExecPrice - askPrice)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 1;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = sqOffQty;
                                        order1Leg.Price = (float)askPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 2;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8410).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                        squaredOff = true;
                                        squaredOff = true;
                                    }
                                }
                            }
                        }
                        // The new-order gate, identical to the other OrderPref values.
                        if (!squaredOff && singleOrder.isNewOrderAllowed && singleOrder.MaxQty - singleOrder.ExistingQty > 0 && !singleOrder.flagMaxHit)
                        {
                            int newOrderQty = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                newOrderQty = ((askQty < singleOrder.MinOrderQty) ? 0 : askQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxQty - singleOrder.ExistingQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                newOrderQty = ((bidQty < singleOrder.MinOrderQty) ? 0 : bidQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxQty - singleOrder.ExistingQty);
                                newOrderQty = Math.Min(newOrderQty, singleOrder.MaxOrderQty);
                            }
                            if (newOrderQty > 0)
                            {
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // Delta for an indicator 1 new order is computed at the ask,
                                    // with newOrderQty.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.FutToken].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = askPrice / 100.0;
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = newOrderQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double delta = optionGreeks.delta;
                                    // Indicator 1 new order fires for a delta at or below
                                    // NewOrder_Price_IV_Delta and not 0. Example: a threshold of
                                    // 0.4 with delta 0.35 sends.
                                    if (delta <= singleOrder.NewOrder_Price_IV_Delta && delta != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 1;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = newOrderQty;
                                        order1Leg.Price = (float)askPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 1;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8531).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                    }
                                }
                                else if (singleOrder.BuySellIndicator == 2)
                                {
                                    // Indicator 2 computes delta at the bid.
                                    greeks optionGreeks = new greeks();
                                    optionGreeks.token = singleOrder.Token;
                                    optionGreeks.strikeprice = Convert.ToDouble(singleOrder.StrikePrice) / 100.0;
                                    optionGreeks.underlying = singleOrder.Scrip;
                                    optionGreeks.futtoken = singleOrder.FutToken;
                                    optionGreeks.expiry = dicTokenVsDepth[singleOrder.Token].tick.Expiry;
                                    optionGreeks.daysrem = GetDaysRemaining(dicTokenVsDepth[singleOrder.FutToken].tick.Expiry);
                                    optionGreeks.optiontype = singleOrder.OptType;
                                    optionGreeks.Ltp = bidPrice / 100.0;
                                    optionGreeks.spotprice = dicTokenVsDepth[singleOrder.FutToken].tick.LTP;
                                    optionGreeks.qty = newOrderQty;
                                    optionGreeks.interestrate = 0.0;
                                    optionGreeks.exchg = singleOrder.Exchange;
                                    GreeksCalculator calculator = new GreeksCalculator();
                                    optionGreeks = calculator.Calculate(optionGreeks);
                                    double delta = optionGreeks.delta;
                                    // Indicator 2 new order fires for a delta at or above the
                                    // threshold and not 0. Example: a threshold of 0.4 with delta
                                    // 0.45 sends.
                                    if (delta >= singleOrder.NewOrder_Price_IV_Delta && delta != 0.0)
                                    {
                                        Order1Leg order1Leg = new Order1Leg();
                                        order1Leg.UserID = GetUserID();
                                        order1Leg.Exchange = singleOrder.Exchange;
                                        order1Leg.Segment = singleOrder.Segment;
                                        order1Leg.Scrip = singleOrder.Scrip;
                                        order1Leg.Token = singleOrder.Token;
                                        order1Leg.OptType = singleOrder.OptType;
                                        order1Leg.StrikePrice = singleOrder.StrikePrice;
                                        order1Leg.LotSize = singleOrder.LotSize;
                                        order1Leg.OrderType = 2;
                                        order1Leg.ExecType = 1;
                                        order1Leg.Qty = newOrderQty;
                                        order1Leg.Price = (float)bidPrice / 100f;
                                        order1Leg.isMktOrder = false;
                                        order1Leg.Status = 0;
                                        order1Leg.ClientID = StrategySetting.Str(658);
                                        order1Leg.InstructionType = 1;
                                        dicUserIDvs1LStgyId[order1Leg.UserID] = stgyId;
                                        if (dicStgyID1LOrderDetails.ContainsKey(stgyId))
                                        {
                                            dicStgyID1LOrderDetails[stgyId].dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                        }
                                        else
                                        {
                                            OrderMaster1L orderMaster = new OrderMaster1L();
                                            orderMaster.dicOrder1LStgywise.Add(order1Leg.UserID, order1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyId, orderMaster);
                                        }
                                        lock (dic1LegStgys[stgyId])
                                        {
                                            dic1LegStgys[stgyId].StgyStatus = 2;
                                        }
                                        Logger.Logger.Instance.Info(StrategySetting.Str(932).ToString() + stgyId.ToString() + StrategySetting.Str(8531).ToString() + stgyId.ToString());
                                        ShowMessageOnLogWindow(singleOrder);
                                        SaveTrades(order1Leg, stgyId);
                                        objProcess.SendToUser1Leg(order1Leg);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the body lands here: a missing dictionary key, a failed Greeks
                // calculation or a failed send. It is logged with the value of TimeHelper.NowIST
                // as the message, and the method returns without rethrowing. An order registered
                // before the failure stays in the bookkeeping maps, and its StgyStatus stays at 2.
                Logger.Logger.Instance.Error(Convert.ToString(TimeHelper.NowIST()), ex);
            }
        }
    }
}
