/*
 * Builds and sends single-leg orders for a strategy from the live market depth of its tokens,
 * using the per-strategy settings in df and status in dh. ProcessMstCase derives prices from the
 * depth of the first leg and blends them with a configured adjustment. It snaps them to a grid of
 * 5 hundredths and sends a new order only when the spread check against the order's target passes.
 * PlaceSquareOffOrder sends an order priced off the top of the book and stops once the strategy's
 * trial counter reaches three. Both follow the same path: GetUniqueOneUp for an id, registration
 * in dg and dicSheruIDvsUserID, SpeedTTransponder, PlaceOrderToBackEnd, then SavePlacedOrder.
 * Exceptions are logged and not rethrown.
 */
namespace Pelralix.TradeTiger.StrategySetting
{
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.TradeTigerLayer;
    using System;
    using System.Reflection;

    public partial class ProcessOrder
    {
        /// <summary>
        /// Returns true only when the price check passes and the order is built and sent without an
        /// exception. It returns false when the check fails or anything throws. invQty is both the
        /// order quantity and the weight of the market price in the blend below.
        /// </summary>
        private bool ProcessMstCase(SpreadOrder currentOrder, int strategyID, int invQty)
        {
            bool orderPlaced = false;
            try
            {
                // The status object is fetched up front, but its counters change only after the
                // price check passes.
                var manager = dh[strategyID];
                // Both legs' depth comes from the shared login cache keyed by token. A lookup
                // failure here lands in the catch and returns false.
                var legDepthOne = TTLoginCache.GetInstance().dicTokenVsDepth[currentOrder.FirstLegToken];
                var legDepthTwo = TTLoginCache.GetInstance().dicTokenVsDepth[currentOrder.SecondLegToken];
                // Each stage value picks how many depth levels (1 to 5) feed the price for its
                // leg. Any other value leaves that leg's bid and ask at 0.
                int movementStage1 = df[strategyID].Mode_Movemet_Stage1;
                int movementStage2 = df[strategyID].Mode_Movemet_Stage2;
                // All spread values are kept in hundredths, as rate × 100, so that rounding to the
                // 5-hundredths grid works on whole numbers.
                double bidSprOne = 0d, askSprOne = 0d;
                double bidSprTwo = 0d, askSprTwo = 0d;
                double priceAdjustedOne, buyPrice, sellPrice;
                bool passedPriceCheck = false;

                // In the older mode, the price is the single depth level named by the stage, taken
                // as it is with no rounding.
                if (!df[strategyID].NewMSTStrategyActivation)
                {
                    // Example: stage 3 uses BidRate3 and AskRate3 only, and levels 1 and 2 are
                    // ignored.
                    switch (movementStage1)
                    {
                        case 1:
                            bidSprOne = legDepthOne.BidRate1 * 100;
                            askSprOne = legDepthOne.AskRate1 * 100;
                            break;
                        case 2:
                            bidSprOne = legDepthOne.BidRate2 * 100;
                            askSprOne = legDepthOne.AskRate2 * 100;
                            break;
                        case 3:
                            bidSprOne = legDepthOne.BidRate3 * 100;
                            askSprOne = legDepthOne.AskRate3 * 100;
                            break;
                        case 4:
                            bidSprOne = legDepthOne.BidRate4 * 100;
                            askSprOne = legDepthOne.AskRate4 * 100;
                            break;
                        case 5:
                            bidSprOne = legDepthOne.BidRate5 * 100;
                            askSprOne = legDepthOne.AskRate5 * 100;
                            break;
                    }
                }
                else
                {
                    // In the newer mode, the price is the quantity-weighted average of levels 1
                    // through the stage, so deeper stages fold in more of the book.
                    if (movementStage1 == 1)
                    {
                        bidSprOne = legDepthOne.BidRate1 * 100;
                        askSprOne = legDepthOne.AskRate1 * 100;
                    }
                    else if (movementStage1 == 2)
                    {
                        // Example: BidRate1 100.00 × 10 and BidRate2 99.90 × 30 give (10000×10 +
                        // 9990×30) / 40 = 9992.5 hundredths.
                        bidSprOne =
                            ((legDepthOne.BidRate2 * legDepthOne.BidQty2 * 100) +
                             (legDepthOne.BidRate1 * legDepthOne.BidQty1 * 100))
                            /
                            (legDepthOne.BidQty2 + legDepthOne.BidQty1);
                        askSprOne =
                            ((legDepthOne.AskRate2 * legDepthOne.AskQty2 * 100) +
                             (legDepthOne.AskRate1 * legDepthOne.AskQty1 * 100))
                            /
                            (legDepthOne.AskQty2 + legDepthOne.AskQty1);
                    }
                    else if (movementStage1 == 3)
                    {
                        bidSprOne =
                            ((legDepthOne.BidRate3 * legDepthOne.BidQty3 * 100) +
                             (legDepthOne.BidRate2 * legDepthOne.BidQty2 * 100) +
                             (legDepthOne.BidRate1 * legDepthOne.BidQty1 * 100))
                            /
                            (legDepthOne.BidQty3 + legDepthOne.BidQty2 + legDepthOne.BidQty1);
                        askSprOne =
                            ((legDepthOne.AskRate3 * legDepthOne.AskQty3 * 100) +
                             (legDepthOne.AskRate2 * legDepthOne.AskQty2 * 100) +
                             (legDepthOne.AskRate1 * legDepthOne.AskQty1 * 100))
                            /
                            (legDepthOne.AskQty3 + legDepthOne.AskQty2 + legDepthOne.AskQty1);
                    }
                    else if (movementStage1 == 4)
                    {
                        bidSprOne =
                            ((legDepthOne.BidRate4 * legDepthOne.BidQty4 * 100) +
                             (legDepthOne.BidRate3 * legDepthOne.BidQty3 * 100) +
                             (legDepthOne.BidRate2 * legDepthOne.BidQty2 * 100) +
                             (legDepthOne.BidRate1 * legDepthOne.BidQty1 * 100))
                            /
                            (legDepthOne.BidQty4 + legDepthOne.BidQty3 + legDepthOne.BidQty2 + legDepthOne.BidQty1);
                        askSprOne =
                            ((legDepthOne.AskRate4 * legDepthOne.AskQty4 * 100) +
                             (legDepthOne.AskRate3 * legDepthOne.AskQty3 * 100) +
                             (legDepthOne.AskRate2 * legDepthOne.AskQty2 * 100) +
                             (legDepthOne.AskRate1 * legDepthOne.AskQty1 * 100))
                            /
                            (legDepthOne.AskQty4 + legDepthOne.AskQty3 + legDepthOne.AskQty2 + legDepthOne.AskQty1);
                    }
                    else if (movementStage1 == 5)
                    {
                        bidSprOne =
                            ((legDepthOne.BidRate5 * legDepthOne.BidQty5 * 100) +
                             (legDepthOne.BidRate4 * legDepthOne.BidQty4 * 100) +
                             (legDepthOne.BidRate3 * legDepthOne.BidQty3 * 100) +
                             (legDepthOne.BidRate2 * legDepthOne.BidQty2 * 100) +
                             (legDepthOne.BidRate1 * legDepthOne.BidQty1 * 100))
                            /
                            (legDepthOne.BidQty5 + legDepthOne.BidQty4 + legDepthOne.BidQty3 + legDepthOne.BidQty2 +
                             legDepthOne.BidQty1);
                        askSprOne =
                            ((legDepthOne.AskRate5 * legDepthOne.AskQty5 * 100) +
                             (legDepthOne.AskRate4 * legDepthOne.AskQty4 * 100) +
                             (legDepthOne.AskRate3 * legDepthOne.AskQty3 * 100) +
                             (legDepthOne.AskRate2 * legDepthOne.AskQty2 * 100) +
                             (legDepthOne.AskRate1 * legDepthOne.AskQty1 * 100))
                            /
                            (legDepthOne.AskQty5 + legDepthOne.AskQty4 + legDepthOne.AskQty3 + legDepthOne.AskQty2 +
                             legDepthOne.AskQty1);
                    }
                    // Convert.ToInt32 rounds to the nearest integer with ties to even, and the bid
                    // is then raised to the next multiple of 5. Example: 9992.5 becomes 9992,
                    // which has a remainder of 2, so 3 is added to give 9995.
                    double upDiffOne = Convert.ToInt32(bidSprOne) % 5d > 0d ? 5d - Convert.ToInt32(bidSprOne) % 5d : 0d;
                    bidSprOne = Convert.ToInt32(bidSprOne) + upDiffOne;
                    // The ask is lowered to a multiple of 5 instead. Example: 10013 has a
                    // remainder of 3 and becomes 10010, while 10015 stays unchanged.
                    double downDiffOne = Convert.ToInt32(askSprOne) % 5d;
                    askSprOne = Convert.ToInt32(askSprOne) - downDiffOne;
                }

                // The second leg is processed in the same two modes, using movementStage2 and the
                // second token's depth.
                if (!df[strategyID].NewMSTStrategyActivation)
                {
                    switch (movementStage2)
                    {
                        case 1:
                            bidSprTwo = legDepthTwo.BidRate1 * 100;
                            askSprTwo = legDepthTwo.AskRate1 * 100;
                            break;
                        case 2:
                            bidSprTwo = legDepthTwo.BidRate2 * 100;
                            askSprTwo = legDepthTwo.AskRate2 * 100;
                            break;
                        case 3:
                            bidSprTwo = legDepthTwo.BidRate3 * 100;
                            askSprTwo = legDepthTwo.AskRate3 * 100;
                            break;
                        case 4:
                            bidSprTwo = legDepthTwo.BidRate4 * 100;
                            askSprTwo = legDepthTwo.AskRate4 * 100;
                            break;
                        case 5:
                            bidSprTwo = legDepthTwo.BidRate5 * 100;
                            askSprTwo = legDepthTwo.AskRate5 * 100;
                            break;
                    }
                }
                else
                {
                    // The same level averaging as the first leg applies here, drawn from
                    // legDepthTwo.
                    if (movementStage2 == 1)
                    {
                        bidSprTwo = legDepthTwo.BidRate1 * 100;
                        askSprTwo = legDepthTwo.AskRate1 * 100;
                    }
                    else if (movementStage2 == 2)
                    {
                        bidSprTwo =
                            ((legDepthTwo.BidRate2 * legDepthTwo.BidQty2 * 100) +
                             (legDepthTwo.BidRate1 * legDepthTwo.BidQty1 * 100))
                            /
                            (legDepthTwo.BidQty2 + legDepthTwo.BidQty1);
                        askSprTwo =
                            ((legDepthTwo.AskRate2 * legDepthTwo.AskQty2 * 100) +
                             (legDepthTwo.AskRate1 * legDepthTwo.AskQty1 * 100))
                            /
                            (legDepthTwo.AskQty2 + legDepthTwo.AskQty1);
                    }
                    else if (movementStage2 == 3)
                    {
                        bidSprTwo =
                            ((legDepthTwo.BidRate3 * legDepthTwo.BidQty3 * 100) +
                             (legDepthTwo.BidRate2 * legDepthTwo.BidQty2 * 100) +
                             (legDepthTwo.BidRate1 * legDepthTwo.BidQty1 * 100))
                            /
                            (legDepthTwo.BidQty3 + legDepthTwo.BidQty2 + legDepthTwo.BidQty1);
                        askSprTwo =
                            ((legDepthTwo.AskRate3 * legDepthTwo.AskQty3 * 100) +
                             (legDepthTwo.AskRate2 * legDepthTwo.AskQty2 * 100) +
                             (legDepthTwo.AskRate1 * legDepthTwo.AskQty1 * 100))
                            /
                            (legDepthTwo.AskQty3 + legDepthTwo.AskQty2 + legDepthTwo.AskQty1);
                    }
                    else if (movementStage2 == 4)
                    {
                        bidSprTwo =
                            ((legDepthTwo.BidRate4 * legDepthTwo.BidQty4 * 100) +
                             (legDepthTwo.BidRate3 * legDepthTwo.BidQty3 * 100) +
                             (legDepthTwo.BidRate2 * legDepthTwo.BidQty2 * 100) +
                             (legDepthTwo.BidRate1 * legDepthTwo.BidQty1 * 100))
                            /
                            (legDepthTwo.BidQty4 + legDepthTwo.BidQty3 + legDepthTwo.BidQty2 + legDepthTwo.BidQty1);
                        askSprTwo =
                            ((legDepthTwo.AskRate4 * legDepthTwo.AskQty4 * 100) +
                             (legDepthTwo.AskRate3 * legDepthTwo.AskQty3 * 100) +
                             (legDepthTwo.AskRate2 * legDepthTwo.AskQty2 * 100) +
                             (legDepthTwo.AskRate1 * legDepthTwo.AskQty1 * 100))
                            /
                            (legDepthTwo.AskQty4 + legDepthTwo.AskQty3 + legDepthTwo.AskQty2 + legDepthTwo.AskQty1);
                    }
                    else if (movementStage2 == 5)
                    {
                        bidSprTwo =
                            ((legDepthTwo.BidRate5 * legDepthTwo.BidQty5 * 100) +
                             (legDepthTwo.BidRate4 * legDepthTwo.BidQty4 * 100) +
                             (legDepthTwo.BidRate3 * legDepthTwo.BidQty3 * 100) +
                             (legDepthTwo.BidRate2 * legDepthTwo.BidQty2 * 100) +
                             (legDepthTwo.BidRate1 * legDepthTwo.BidQty1 * 100))
                            /
                            (legDepthTwo.BidQty5 + legDepthTwo.BidQty4 + legDepthTwo.BidQty3 + legDepthTwo.BidQty2 +
                             legDepthTwo.BidQty1);
                        askSprTwo =
                            ((legDepthTwo.AskRate5 * legDepthTwo.AskQty5 * 100) +
                             (legDepthTwo.AskRate4 * legDepthTwo.AskQty4 * 100) +
                             (legDepthTwo.AskRate3 * legDepthTwo.AskQty3 * 100) +
                             (legDepthTwo.AskRate2 * legDepthTwo.AskQty2 * 100) +
                             (legDepthTwo.AskRate1 * legDepthTwo.AskQty1 * 100))
                            /
                            (legDepthTwo.AskQty5 + legDepthTwo.AskQty4 + legDepthTwo.AskQty3 + legDepthTwo.AskQty2 +
                             legDepthTwo.AskQty1);
                    }
                    // The same grid rounding applies: the bid goes up to a multiple of 5 and the
                    // ask goes down, after rounding to an integer with ties to even.
                    double upDiffTwo = Convert.ToInt32(bidSprTwo) % 5d > 0d ? 5d - Convert.ToInt32(bidSprTwo) % 5d : 0d;
                    bidSprTwo = Convert.ToInt32(bidSprTwo) + upDiffTwo;
                    double downDiffTwo = Convert.ToInt32(askSprTwo) % 5d;
                    askSprTwo = Convert.ToInt32(askSprTwo) - downDiffTwo;
                }

                // priceadj_leg1 is mixed directly with the ×100 spread values, so it must be held
                // in the same hundredths units.
                priceAdjustedOne = df[strategyID].priceadj_leg1;
                // This is a weighted average of the first leg's ask (weight invQty) and the
                // adjustment (weight priceadj_leg1_ratio). Example: ask 10015, invQty 3,
                // adjustment 10000, ratio 1 gives (30045 + 10000) / 4 = 10011.25.
                buyPrice = ((askSprOne * invQty) + (priceAdjustedOne * df[strategyID].priceadj_leg1_ratio)) /
                           (invQty + df[strategyID].priceadj_leg1_ratio);
                sellPrice = ((bidSprOne * invQty) + (priceAdjustedOne * df[strategyID].priceadj_leg1_ratio)) /
                            (invQty + df[strategyID].priceadj_leg1_ratio);
                // The buy side rounds up and the sell side rounds down to a multiple of 5.
                // Example: 10011.25 becomes 10011 and then 10015, and a sell value of 9996.25
                // becomes 9996 and then 9995.
                double upDiffPrice = Convert.ToInt32(buyPrice) % 5d > 0d ? 5d - Convert.ToInt32(buyPrice) % 5d : 0d;
                buyPrice = Convert.ToInt32(buyPrice) + upDiffPrice;
                double downDiffPrice = Convert.ToInt32(sellPrice) % 5d;
                sellPrice = Convert.ToInt32(sellPrice) - downDiffPrice;
                // Dividing by 100 brings the values back to rate units, for example 10015 becomes
                // 100.15, which is what the check and the order price use.
                buyPrice = buyPrice / 100;
                sellPrice = sellPrice / 100;
                // The first condition that matches sets the flag. Buy orders (BuySell 1) and sell
                // orders (BuySell 2) are checked by their own conditions.
                passedPriceCheck = false;
                // Example: BuySell 1, SpreadType 1, buyPrice 100.15, BasePrice 5, TargetPrice 105
                // gives 105.15 >= 105, so the check passes. Any BuySell and SpreadType pair not
                // listed leaves the flag false.
                if (currentOrder.BuySell == 1 && currentOrder.SpreadType == 1 &&
                    buyPrice + currentOrder.BasePrice >= currentOrder.TargetPrice)
                    passedPriceCheck = true;
                else if (currentOrder.BuySell == 1 && currentOrder.SpreadType == 2 &&
                         currentOrder.BasePrice - buyPrice >= currentOrder.TargetPrice)
                    passedPriceCheck = true;
                else if (currentOrder.BuySell == 2 && currentOrder.SpreadType == 2 &&
                         currentOrder.BasePrice - sellPrice <= currentOrder.TargetPrice)
                    passedPriceCheck = true;
                else if (currentOrder.BuySell == 2 && currentOrder.SpreadType == 1 &&
                         currentOrder.BasePrice + sellPrice <= currentOrder.TargetPrice)
                    passedPriceCheck = true;

                if (passedPriceCheck)
                {
                    // The new order takes its token, side and other fields from the strategy
                    // settings object. Only quantity, price, pending quantity, type and TransCode
                    // are set here.
                    SpreadOrder mstOrder = new SpreadOrder(df[strategyID]);
                    mstOrder.dataInfo = GetUniqueOneUp();
                    mstOrder.bUpdateOrderBook(invQty);
                    // The side of the incoming order picks the price: the rounded-up buyPrice for
                    // buys and the rounded-down sellPrice for everything else.
                    mstOrder.bUpdatePrice(currentOrder.BuySell == 1 ? buyPrice : sellPrice);
                    mstOrder.bUpdatePendingQty(invQty);
                    mstOrder.bUpdateOrderType(Constants.NEW);
                    // TransCode 212 marks orders sent from this path, while PlaceSquareOffOrder
                    // uses 218.
                    mstOrder.TransCode = 212;
                    // The counters are raised before the order is registered and sent. If a later
                    // step throws, they stay raised and the method still returns false.
                    manager.TraderPendingQty += invQty;
                    manager.Trades_InQueue = manager.Trades_InQueue + 1;
                    manager.Trades = manager.Trades + 1;
                    // The order table and the id-to-strategy map are both keyed by the new
                    // dataInfo, so the two must get the same key for later lookups to match.
                    dg.Add(mstOrder.dataInfo, mstOrder);
                    dicSheruIDvsUserID.Add(mstOrder.dataInfo, strategyID);
                    OrderInfo sendOrder = new OrderInfo();
                    // The OrderInfo allocated just above is replaced by the result of
                    // SpeedTTransponder, which builds the wire form of the order.
                    sendOrder = SpeedTTransponder(mstOrder, 1);
                    // A non-blank response is only shown to the user. It does not stop the save
                    // below or change the return value.
                    string response = PlaceOrderToBackEnd(sendOrder);
                    WriteLog("In StartTrades(): Order placed: TokenNo: " + mstOrder.TokenNo + ", DataInfo : " + mstOrder.dataInfo);
                    SavePlacedOrder(mstOrder);
                    if (!string.IsNullOrWhiteSpace(response))
                        DisplayPopup(response);
                    // The order counts as placed once sending and saving finish without an
                    // exception, whatever text the back end returned.
                    orderPlaced = true;
                }
            }
            catch (Exception fs)
            {
                // Every failure in this method, from a missing depth entry to a failed send, ends
                // here and gives false.
                LogFile.Log(Constants.Loginfo, MethodBase.GetCurrentMethod().Name, fs);
                return false;
            }
            return orderPlaced;
        }

        /// <summary>
        /// Sends one order of invQty for the strategy, priced from the first leg's best quote.
        /// Nothing is returned. Failures are only logged, and the order parameter is not read.
        /// </summary>
        private void PlaceSquareOffOrder(SpreadOrder order, int strategyID, int invQty)
        {
            try
            {
                var status = dh[strategyID];
                // SC_Trials rises by one on each placement, so once it reaches 3, further calls
                // return without sending anything.
                if (status.SC_Trials < 3)
                {
                    // The two branches differ only in the action type passed to the new order: 2
                    // when McxStrategy is 1, and 1 otherwise.
                    if (df[strategyID].McxStrategy == 1)
                    {
                        SpreadOrder newOrder = new SpreadOrder(df[strategyID]);
                        newOrder.dataInfo = GetUniqueOneUp();
                        newOrder.bUpdateActionType(2);
                        newOrder.bUpdateOrderBook(invQty);
                        // Only the configured product type or "NRML" gets a price from the book.
                        // Every other product type is sent with price 0.
                        if (newOrder.ProductType == Constants.Product || newOrder.ProductType == "NRML")
                        {
                            // Buys take the best ask plus PriceOffset, and sells take the best bid
                            // minus it, both worked in hundredths. Example: ask 250.50 with offset
                            // 10 gives (25050 + 10) / 100 = 250.60. A BuySell value other than 1
                            // or 2 leaves the price unset.
                            if (newOrder.BuySell == 1)
                                newOrder.bUpdatePrice((float)(TTLoginCache.
                                    GetInstance().dicTokenVsDepth[newOrder.FirstLegToken].
                                    AskRate1 * 100 + newOrder.PriceOffset) / 100);
                            else if (newOrder.BuySell == 2)
                                newOrder.bUpdatePrice((float)(TTLoginCache.
                                    GetInstance().dicTokenVsDepth[newOrder.FirstLegToken].
                                    BidRate1 * 100 - newOrder.PriceOffset) / 100);
                        }
                        else
                            newOrder.bUpdatePrice(0);
                        // The order type is Constants.M and TransCode is 218, unlike the NEW type
                        // and 212 used by ProcessMstCase.
                        newOrder.bUpdateOrderType(Constants.M);
                        newOrder.TransCode = 218;
                        newOrder.bUpdatePendingQty(invQty);
                        // The running-trades alert is set on the strategy settings before the
                        // order goes out, so it stays set even if sending fails.
                        df[strategyID].AlertRunningTrades = true;
                        // These increments happen before registration and sending. An exception
                        // afterwards leaves ActivePositionQty, Trades and SC_Trials raised, which
                        // also uses up one of the three trials.
                        status.ActivePositionQty += invQty;
                        status.Trades = status.Trades + 1;
                        status.SC_Trials = status.SC_Trials + 1;
                        // The order is registered under its new id in both the order table and the
                        // strategy map before sending, as in ProcessMstCase.
                        dg.Add(newOrder.dataInfo, newOrder);
                        dicSheruIDvsUserID.Add(newOrder.dataInfo, strategyID);
                        OrderInfo sendOrder = new OrderInfo();
                        sendOrder = SpeedTTransponder(newOrder, 1);
                        // The back-end response is shown only when non-blank. The order is saved
                        // whether or not a message came back.
                        string response = PlaceOrderToBackEnd(sendOrder);
                        WriteLog("In StartTrades(): Order Placed: TokenNo: " + newOrder.TokenNo + ", DataInfo : " + newOrder.dataInfo);
                        SavePlacedOrder(newOrder);
                        if (!string.IsNullOrWhiteSpace(response))
                            DisplayPopup(response);
                    }
                    else
                    {
                        SpreadOrder newOrder = new SpreadOrder(df[strategyID]);
                        newOrder.dataInfo = GetUniqueOneUp();
                        // Action type 1 is the only difference from the branch above. The pricing,
                        // counters and send path are the same.
                        newOrder.bUpdateActionType(1);
                        newOrder.bUpdateOrderBook(invQty);
                        // The same product-type rule applies: book-based price for the configured
                        // product or "NRML", and 0 otherwise.
                        if (newOrder.ProductType == Constants.Product || newOrder.ProductType == "NRML")
                        {
                            if (newOrder.BuySell == 1)
                                newOrder.bUpdatePrice((float)(
                                    TTLoginCache.GetInstance().
                                    dicTokenVsDepth[newOrder.FirstLegToken].
                                    AskRate1 * 100 + newOrder.PriceOffset) / 100);
                            else if (newOrder.BuySell == 2)
                                newOrder.bUpdatePrice((float)(
                                    TTLoginCache.GetInstance().
                                    dicTokenVsDepth[newOrder.FirstLegToken].
                                    BidRate1 * 100 - newOrder.PriceOffset) / 100);
                        }
                        else
                            newOrder.bUpdatePrice(0);
                        newOrder.bUpdateOrderType(Constants.M);
                        newOrder.TransCode = 218;
                        newOrder.bUpdatePendingQty(invQty);
                        df[strategyID].AlertRunningTrades = true;
                        // ActivePositionQty, Trades and SC_Trials are updated before sending,
                        // exactly as in the other branch.
                        status.ActivePositionQty = status.ActivePositionQty + invQty;
                        status.Trades = status.Trades + 1;
                        status.SC_Trials = status.SC_Trials + 1;
                        dg.Add(newOrder.dataInfo, newOrder);
                        dicSheruIDvsUserID.Add(newOrder.dataInfo, strategyID);
                        OrderInfo sendOrder = new OrderInfo();
                        sendOrder = SpeedTTransponder(newOrder, 1);
                        string response = PlaceOrderToBackEnd(sendOrder);
                        WriteLog("In StartTrades(): Order Placed: TokenNo: " + newOrder.TokenNo + ", DataInfo : " + newOrder.dataInfo);
                        SavePlacedOrder(newOrder);
                        if (!string.IsNullOrWhiteSpace(response))
                            DisplayPopup(response);
                    }
                }
            }
            catch (Exception bp)
            {
                // The exception is logged and swallowed, so callers cannot tell a failed placement
                // from a call skipped by the trial limit.
                LogFile.Log(Constants.Loginfo, MethodBase.GetCurrentMethod().Name, bp);
            }
        }
    }
}
