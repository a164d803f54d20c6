/*
 * Evaluates one single-leg strategy against the market depth of its token and, when a rule fires,
 * builds one Order1Leg, records it against the strategy and passes it to objProcess. PriceCheck
 * first turns depth into buy-side and sell-side prices in hundredths, plus the quantities
 * available there. These come either from one chosen level or from a quantity-weighted average of
 * levels 1 through that level. A stop-loss test runs first; only if it sends nothing does
 * OrderPref choose how exit and entry thresholds are judged: by price (1), implied volatility (2)
 * or delta (3), with a profit-target exit under each. Exit is tried before entry, so at most one
 * order leaves per call, and every order sets the strategy's StgyStatus to 2 under a lock on its
 * SingleOrder.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {

        /// <summary>
        /// Runs one evaluation pass for the strategy stored under singleOrderKey in dic1LegStgys,
        /// using the depth entry for its token in dicTokenVsDepth. It returns nothing. Its effects
        /// are at most one Order1Leg handed to objProcess.ProcessOrderMaster1LObject, the entries
        /// written to dicUserIDvs1LStgyId and dicStgyID1LOrderDetails, and StgyStatus set to 2.
        /// Inside, every price is the depth price times 100; it is divided by 100 again only when
        /// written into an order or into the greeks input.
        /// </summary>
        private void PriceCheck(int singleOrderKey)
        {
            try
            {
                // The key must be present in dic1LegStgys. The lookup sits inside the try, so a
                // failure here, like any exception below, ends in the catch at the bottom. Every
                // threshold and quantity checked later is read from this one local reference.
                var singleOrder = dic1LegStgys[singleOrderKey];

                var scripToken = singleOrder.Token;
                // This is the depth of the strategy's own token. The futures token's depth is read
                // separately, and only by the greeks paths under OrderPref 2 and 3.
                var depth = dicTokenVsDepth[scripToken];

                // These hold the buy-side and sell-side prices in hundredths of the depth price,
                // e.g. a Buy1Price of 250.00 becomes 25000. They stay 0 when Depth matches none of
                // the cases below.
                var buyPrice = 0.0;
                var sellPrice = 0.0;

                // These are the quantities standing at the chosen level, or summed over levels
                // 1..Depth when averaging. They later bound the order size, and stay in the
                // depth's own units until the exchange check below.
                var buyLot = 0;
                var sellLot = 0;

                // Without averaging, only the single level named by Depth is used, and neither
                // price is rounded afterwards.
                if (!singleOrder.isWtAvg)
                {
                    // Depth counts from 1 while BuyQty and SellQty count from 0, so level n reads
                    // index n-1. A Depth outside 1..5 matches no case and leaves both prices and
                    // both lots at 0. Every size calculation below then gives 0, so no order of
                    // any kind is sent in that pass.
                    switch (singleOrder.Depth)
                    {
                        case 1:
                            // Worked level-1 case: Buy1Price 250.00 with BuyQty[0] of 40 gives
                            // buyPrice 25000 and buyLot 40.
                            buyPrice = depth.Buy1Price*100;
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[0]);
                            // The sell side of the same level fills sellPrice and sellLot
                            // independently. One side can have quantity while the other is 0.
                            sellPrice = depth.Sell1Price*100;
                            sellLot = Utilities.ConvertToInt(depth.SellQty[0]);
                            break;
                        case 2:
                            // Level 2 uses only the second price and its own quantity, not the
                            // level in front of it.
                            buyPrice = depth.Buy2Price*100;
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[1]);
                            sellPrice = depth.Sell2Price*100;
                            sellLot = Utilities.ConvertToInt(depth.SellQty[1]);
                            break;
                        case 3:
                            buyPrice = depth.Buy3Price*100;
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[2]);
                            sellPrice = depth.Sell3Price*100;
                            sellLot = Utilities.ConvertToInt(depth.SellQty[2]);
                            break;
                        case 4:
                            buyPrice = depth.Buy4Price*100;
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[3]);
                            sellPrice = depth.Sell4Price*100;
                            sellLot = Utilities.ConvertToInt(depth.SellQty[3]);
                            break;
                        case 5:
                            // Level 5 is the deepest level read; its quantity sits at index 4.
                            buyPrice = depth.Buy5Price*100;
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[4]);
                            sellPrice = depth.Sell5Price*100;
                            sellLot = Utilities.ConvertToInt(depth.SellQty[4]);
                            break;
                    }
                }
                else
                {
                    // With isWtAvg set, each side's price is the quantity-weighted mean of levels
                    // 1 through Depth, and the lot is the total quantity over those same levels. A
                    // Depth outside 1..5 again leaves everything at 0, and the rounding below
                    // keeps 0 as 0.
                    switch (singleOrder.Depth)
                    {
                        // Depth 1 under averaging reads the same values as the plain case, but it
                        // still passes through the rounding to a multiple of 5 after the switch.
                        case 1:
                            buyPrice = depth.Buy1Price*100;
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[0]);
                            sellPrice = depth.Sell1Price*100;
                            sellLot = Utilities.ConvertToInt(depth.SellQty[0]);
                            break;
                        case 2:
                            // Worked two-level bid: sum of price × qty × 100 over the total
                            // quantity. For 100.00×10 and 99.95×30 that is (100000 + 299850) / 40
                            // = 9996.25, which the rounding step then lifts to 10000.
                            buyPrice = (((depth.Buy1Price*depth.BuyQty[0])*100) +
                                        ((depth.Buy2Price*depth.BuyQty[1])*100))/
                                       (depth.BuyQty[0] + depth.BuyQty[1]);
                            // The lot is the plain sum of the quantities that weighted the price,
                            // here 10 + 30 = 40.
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[0] + depth.BuyQty[1]);
                            // The sell side mirrors the buy side with SellQty as the weights.
                            // Afterwards it is rounded down, not up.
                            sellPrice = (((depth.Sell1Price*depth.SellQty[0])*100) +
                                         ((depth.Sell2Price*depth.SellQty[1])*100))/
                                        (depth.SellQty[0] + depth.SellQty[1]);
                            sellLot = Utilities.ConvertToInt(depth.SellQty[0] + depth.SellQty[1]);
                            break;
                        // Three levels extend the same sum by one term in both the numerator and
                        // the denominator.
                        case 3:
                            buyPrice = (((depth.Buy1Price*depth.BuyQty[0])*100) +
                                        ((depth.Buy2Price*depth.BuyQty[1])*100) +
                                        ((depth.Buy3Price*depth.BuyQty[2])*100))/
                                       (depth.BuyQty[0] + depth.BuyQty[1] + depth.BuyQty[2]);
                            buyLot = Utilities.ConvertToInt(depth.BuyQty[0] + depth.BuyQty[1] + depth.BuyQty[2]);
                            sellPrice = (((depth.Sell1Price*depth.SellQty[0])*100) +
                                         ((depth.Sell2Price*depth.SellQty[1])*100) +
                                         ((depth.Sell3Price*depth.SellQty[2])*100))/
                                        (depth.SellQty[0] + depth.SellQty[1] + depth.SellQty[2]);
                            sellLot = Utilities.ConvertToInt(depth.SellQty[0] + depth.SellQty[1] + depth.SellQty[2]);
                            break;
                        // Four levels follow the same pattern with quantities at indexes 0 to 3.
                        case 4:
                            buyPrice = (((depth.Buy1Price*depth.BuyQty[0])*100) +
                                        ((depth.Buy2Price*depth.BuyQty[1])*100) +
                                        ((depth.Buy3Price*depth.BuyQty[2])*100) +
                                        ((depth.Buy4Price*depth.BuyQty[3])*100))/
                                       (depth.BuyQty[0] + depth.BuyQty[1] + depth.BuyQty[2] + depth.BuyQty[3]);
                            buyLot =
                                Utilities.ConvertToInt(depth.BuyQty[0] + depth.BuyQty[1] + depth.BuyQty[2] +
                                                       depth.BuyQty[3]);
                            sellPrice = (((depth.Sell1Price*depth.SellQty[0])*100) +
                                         ((depth.Sell2Price*depth.SellQty[1])*100) +
                                         ((depth.Sell3Price*depth.SellQty[2])*100) +
                                         ((depth.Sell4Price*depth.SellQty[3])*100))/
                                        (depth.SellQty[0] + depth.SellQty[1] + depth.SellQty[2] + depth.SellQty[3]);
                            sellLot =
                                Utilities.ConvertToInt(depth.SellQty[0] + depth.SellQty[1] + depth.SellQty[2] +
                                                       depth.SellQty[3]);
                            break;
                        // Five levels use the whole depth on each side.
                        case 5:
                            buyPrice = (((depth.Buy1Price*depth.BuyQty[0])*100) +
                                        ((depth.Buy2Price*depth.BuyQty[1])*100) +
                                        ((depth.Buy3Price*depth.BuyQty[2])*100) +
                                        ((depth.Buy4Price*depth.BuyQty[3])*100) +
                                        ((depth.Buy5Price*depth.BuyQty[4])*100))/
                                       (depth.BuyQty[0] + depth.BuyQty[1] + depth.BuyQty[2] + depth.BuyQty[3] +
                                        depth.BuyQty[4]);
                            buyLot =
                                Utilities.ConvertToInt(depth.BuyQty[0] + depth.BuyQty[1] + depth.BuyQty[2] +
                                                       depth.BuyQty[3] + depth.BuyQty[4]);
                            sellPrice = (((depth.Sell1Price*depth.SellQty[0])*100) +
                                         ((depth.Sell2Price*depth.SellQty[1])*100) +
                                         ((depth.Sell3Price*depth.SellQty[2])*100) +
                                         ((depth.Sell4Price*depth.SellQty[3])*100) +
                                         ((depth.Sell5Price*depth.SellQty[4])*100))/
                                        (depth.SellQty[0] + depth.SellQty[1] + depth.SellQty[2] + depth.SellQty[3] +
                                         depth.SellQty[4]);
                            sellLot =
                                Utilities.ConvertToInt(depth.SellQty[0] + depth.SellQty[1] + depth.SellQty[2] +
                                                       depth.SellQty[3] + depth.SellQty[4]);
                            break;
                    }
                    // The weighted buy-side price is rounded up to the next multiple of 5 in
                    // hundredths. For 9996.25 the remainder is 1.25.
                    var remainder1 = Utilities.ConvertToDouble(buyPrice)%5;
                    // additor is the step to the next multiple: 5 - 1.25 = 3.75, giving 10000. An
                    // exact multiple has remainder 0 and is left as it is.
                    var additor = remainder1 > 0 ? 5 - (remainder1) : 0;
                    buyPrice = Utilities.ConvertToDouble(buyPrice) + additor;

                    // The weighted sell-side price is rounded down instead: about 10018.7 has
                    // remainder 3.7 and becomes 10015. Both rounding steps run only in the
                    // averaging branch, so plain single-level prices are used exactly as read.
                    var remainder = Utilities.ConvertToDouble(sellPrice)%5;
                    sellPrice = Utilities.ConvertToDouble(sellPrice) - remainder;
                }

                // For the exchange codes "2F" and "2G", the depth quantities are multiplied by
                // LotSize before they are compared with ExistingQty, MinOrderQty, MaxQty and
                // MaxOrderQty. For any other code they are compared unchanged. Exchange is
                // dereferenced here, so a null value throws and the catch runs.
                if (singleOrder.Exchange.Equals("2F") || singleOrder.Exchange.Equals("2G"))
                {
                    // Worked case: a buyLot of 3 with LotSize 50 becomes 150, and sellLot is
                    // scaled by the same factor.
                    buyLot = buyLot*singleOrder.LotSize;
                    sellLot = sellLot*singleOrder.LotSize;
                }

                // action is set only when the stop-loss test below sends an order. While it stays
                // false the OrderPref rules run, so a stop-loss exit takes precedence over every
                // other rule in the same pass.
                var action = false;

                // The stop-loss size is the book quantity on the side the exit trades into, capped
                // by ExistingQty and then by MaxOrderQty. A BuySellIndicator other than 1 or 2
                // leaves it at 0.
                int orderQty = 0;
                if (singleOrder.BuySellIndicator == 1)
                {
                    // A buy-side strategy exits by selling, so the buy-side quantity bounds it.
                    // E.g. buyLot 150 with ExistingQty 100 gives 100.
                    orderQty = buyLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : buyLot;
                    // MaxOrderQty caps a single order: with MaxOrderQty 75, the 100 above becomes
                    // 75.
                    orderQty = Math.Min(orderQty, singleOrder.MaxOrderQty);
                }
                else if (singleOrder.BuySellIndicator == 2)
                {
                    // A sell-side strategy exits by buying, so sellLot bounds it, with the same
                    // two caps.
                    orderQty = sellLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : sellLot;
                    orderQty = Math.Min(orderQty, singleOrder.MaxOrderQty);
                }

                // A positive size needs ExistingQty, the relevant book lot and MaxOrderQty all
                // above zero. The stop-loss therefore acts only on an open position with quantity
                // showing on the side it needs.
                if (orderQty > 0)
                {
                    // Indicator 1 is the strategy that buys to enter, so its exit is a sell
                    // (BuyOrSell 2) priced at buyPrice. The else branch serves indicator 2, the
                    // only other value that can produce a positive orderQty here.
                    if (singleOrder.BuySellIndicator == 1)
                    {
                        // This is the stop-loss for a long position. Both sides are in ×100 units,
                        // because AvgExecPrice and StopLoss are compared directly with the scaled
                        // buyPrice. StopLoss is negative, as on the short side: when buyPrice
                        // minus AvgExecPrice falls to StopLoss or lower, a sell order is sent at
                        // buyPrice.
                        if (singleOrder.StopLoss >= (buyPrice - singleOrder.AvgExecPrice))
                        {
                            // Every order in this method copies the instrument fields from the
                            // strategy and starts with isTicket false, OrderType 1 and OrderStatus
                            // 0. Between branches only the side, quantity, price and ProductType
                            // differ.
                            var orderMaster1L = new Order1Leg();
                            orderMaster1L.DealerId = DealerID;
                            orderMaster1L.Exchange = singleOrder.Exchange;
                            orderMaster1L.Segment = singleOrder.Segment;
                            orderMaster1L.Scrip = singleOrder.Scrip;
                            orderMaster1L.Token = singleOrder.Token;
                            orderMaster1L.OptionType = singleOrder.OptType;
                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                            orderMaster1L.MarketLot = singleOrder.LotSize;
                            // BuyOrSell 2 is the sell side. Pairing it with buyPrice means the
                            // exit is priced at the level the buy side of the book shows.
                            orderMaster1L.BuyOrSell = 2;
                            orderMaster1L.OrderType = 1;
                            orderMaster1L.Qty = orderQty;
                            // The price goes back to depth units. The float cast is applied first
                            // and the division by 100 follows, so a buyPrice of 10000 is sent as
                            // 100.0.
                            orderMaster1L.Price = (float) buyPrice/100;
                            orderMaster1L.isTicket = false;
                            orderMaster1L.OrderStatus = 0;
                            // Every order this method creates carries TraderID "TT_STGY". Exit
                            // orders use ProductType 2 and new-position orders use ProductType 1.
                            orderMaster1L.TraderID = "TT_STGY";
                            orderMaster1L.ProductType = 2;
                            // The order's OrderUniqueID is mapped back to the strategy key before
                            // the order is handed on. The mapping therefore already exists when
                            // objProcess receives the order.
                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                            // Orders are also grouped per strategy in dicStgyID1LOrderDetails,
                            // keyed by OrderUniqueID inside each group. The first order for a
                            // strategy key creates its OrderMaster1L; later ones are added to it.
                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                dicStgyID1LOrderDetails[singleOrderKey].dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                    orderMaster1L;
                            else
                            {
                                var orderMaster1L0 = new OrderMaster1L();
                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] = orderMaster1L;
                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                            }

                            // The strategy entry is fetched from dic1LegStgys again and used as
                            // the lock object while StgyStatus is set to 2. Every path that sends
                            // an order does this before handing the order on.
                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                            bool singleOrderLocked = false;
                            try
                            {
                                // The ref-bool overload of Monitor.Enter sets singleOrderLocked
                                // only once the lock is actually held.
                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                            }
                            finally
                            {
                                // Because of that flag, the finally block releases only a lock
                                // that was taken, even if Enter itself threw.
                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                            }

                            // This hands the finished stop-loss order on. Unlike the OrderPref
                            // exit and entry paths, the stop-loss paths write no
                            // information-window message and call neither PriceCheckSlabWise nor
                            // Sqoff.
                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                            // Setting action skips every OrderPref rule below for this pass.
                            action = true;
                        }
                    }
                    else
                    {
                        // The short stop-loss mirrors the long one. Worked case: AvgExecPrice
                        // 10000, sellPrice 10300 and StopLoss -200 give AvgExecPrice minus
                        // sellPrice = -300. Since -200 >= -300, a buy at sellPrice is sent.
                        if (singleOrder.StopLoss >= (singleOrder.AvgExecPrice - sellPrice))
                        {
                            var orderMaster1L = new Order1Leg();
                            orderMaster1L.DealerId = DealerID;
                            orderMaster1L.Exchange = singleOrder.Exchange;
                            orderMaster1L.Segment = singleOrder.Segment;
                            orderMaster1L.Scrip = singleOrder.Scrip;
                            orderMaster1L.Token = singleOrder.Token;
                            orderMaster1L.OptionType = singleOrder.OptType;
                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                            orderMaster1L.MarketLot = singleOrder.LotSize;
                            // A sell-side strategy exits with a buy (BuyOrSell 1), priced at the
                            // sell-side level of the book.
                            orderMaster1L.BuyOrSell = 1;
                            orderMaster1L.OrderType = 1;
                            orderMaster1L.Qty = orderQty;
                            // A sellPrice of 10300 is sent as 103.0.
                            orderMaster1L.Price = (float) sellPrice/100;
                            orderMaster1L.isTicket = false;
                            orderMaster1L.OrderStatus = 0;
                            orderMaster1L.TraderID = "TT_STGY";
                            orderMaster1L.ProductType = 2;
                            // The bookkeeping is the same as in the long branch: order-to-strategy
                            // mapping, the per-strategy group, then StgyStatus 2 under the lock.
                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                dicStgyID1LOrderDetails[singleOrderKey].dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                    orderMaster1L;
                            else
                            {
                                var orderMaster1L0 = new OrderMaster1L();
                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] = orderMaster1L;
                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                            }

                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                            bool singleOrderLocked = false;
                            try
                            {
                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                            }
                            finally
                            {
                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                            }

                            // This hands the short stop-loss order on, again with no window
                            // message and no PriceCheckSlabWise or Sqoff call.
                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                            action = true;
                        }
                    }
                }

                // This is reached only when no stop-loss order was sent. OrderPref then picks what
                // the square-off and new-order thresholds are compared with: 1 compares prices, 2
                // implied volatility, 3 delta. Any other OrderPref value sends nothing further.
                if (!action)
                {
                    // Under OrderPref 1, SqOfOrder_Price_IV_Delta and NewOrder_Price_IV_Delta are
                    // compared directly with the ×100 prices. A threshold of 25000 therefore
                    // corresponds to a price of 250.00.
                    if (singleOrder.OrderPref == 1)
                    {
                        // action1 records that a square-off order went out. While it is false the
                        // new-order rules below run, so exit takes priority over entry.
                        var action1 = false;
                        //SQOFF CONDITION IS EXIST
                        if (singleOrder.isSqOffAllowed && singleOrder.ExistingQty > 0)
                        {
                            // The square-off size is computed exactly like the stop-loss size:
                            // book lot on the exit side, capped by ExistingQty and MaxOrderQty.
                            int orderQty1 = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                // For a buy-side strategy the exit sells, so buyLot bounds it.
                                // With buyLot 0, nothing can be squared off in this pass.
                                orderQty1 = buyLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : buyLot;
                                orderQty1 = Math.Min(orderQty1, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                // For a sell-side strategy the exit buys, so sellLot bounds it.
                                orderQty1 = sellLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : sellLot;
                                orderQty1 = Math.Min(orderQty1, singleOrder.MaxOrderQty);
                            }

                            // A zero size, for example an empty buy side when selling out a
                            // buy-side position, skips both square-off styles and falls through to
                            // the entry check. That check then needs ExistingQty 0, which cannot
                            // hold here.
                            if (orderQty1 > 0)
                            {
                                // isSqOffByPL chooses between a fixed threshold (false) and a
                                // profit target measured from AvgExecPrice (true).
                                if (!singleOrder.isSqOffByPL)
                                {
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        // A buy-side exit by price sells once buyPrice is at or
                                        // above the threshold. E.g. with a threshold of 25500, a
                                        // buyPrice of 25600 fires and 25400 does not.
                                        if (buyPrice >= singleOrder.SqOfOrder_Price_IV_Delta)
                                        {
                                            // The square-off order is built like the stop-loss
                                            // order, with the capped orderQty1 as its size and
                                            // ProductType 2.
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            // The status is set before the window message,
                                            // PriceCheckSlabWise and Sqoff run, so all three see
                                            // StgyStatus already at 2.
                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            // A message built from singleOrderKey is written to
                                            // the strategy information window before the order is
                                            // handed on.
                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            // PriceCheckSlabWise receives singleOrder, the
                                            // reference read at the start of this pass.
                                            PriceCheckSlabWise(singleOrder);

                                            // Sqoff receives the order and the strategy key and
                                            // runs before ProcessOrderMaster1LObject. Anything it
                                            // does to them is therefore done before the order is
                                            // handed on.
                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            // Marking the exit as sent suppresses the new-order
                                            // rules for this pass.
                                            action1 = true;
                                        }
                                    }
                                    else
                                    {
                                        // The sell-side exit by price is the mirror: it buys once
                                        // sellPrice is at or below the threshold, e.g. a threshold
                                        // of 24500 with a sellPrice of 24400.
                                        if (sellPrice <= singleOrder.SqOfOrder_Price_IV_Delta)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            // The same ordering holds on every square-off and
                                            // entry path: status, message, PriceCheckSlabWise,
                                            // Sqoff, then the hand-off.
                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                }
                                else if (orderQty1 > 0 && singleOrder.isSqOffByPL)
                                {
                                    // A worked long profit target: AvgExecPrice 25000, buyPrice
                                    // 25300 and Profit 200 give a gain of 300. That is at least
                                    // 200, so a sell at 253.0 goes out.
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        // This is the P&L square-off for a long position. It sends
                                        // a sell at buyPrice once buyPrice minus AvgExecPrice
                                        // reaches Profit, with both sides in ×100 units.
                                        if (singleOrder.Profit <= (buyPrice - singleOrder.AvgExecPrice))
                                        {
                                            // The profit-target exit order is identical in form to
                                            // the price-threshold exit: a sell at buyPrice for
                                            // orderQty1 with ProductType 2.
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                    else
                                    {
                                        // This is the P&L square-off for a short position. It
                                        // sends a buy at sellPrice once AvgExecPrice minus
                                        // sellPrice reaches Profit.
                                        if (singleOrder.Profit <= (singleOrder.AvgExecPrice - sellPrice))
                                        {
                                            // The short profit-target order buys orderQty1 at
                                            // sellPrice, mirroring the long case.
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            // The same window message, PriceCheckSlabWise and
                                            // Sqoff sequence follows a profit-target exit.
                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Entry rules run only when no square-off order went out. This includes
                        // the cases where square-off is disabled or has no quantity.
                        if (!action1)
                        {
                            // A new position is opened only from flat: ExistingQty must be exactly
                            // 0, so this method never adds to an open position.
                            if (singleOrder.isNewOrderAllowed
                                && singleOrder.ExistingQty ==0
                                )
                            {
                                // The entry size reads the opposite side of the book from the
                                // exit: a buy-side strategy buys, so sellLot bounds it. Below
                                // MinOrderQty the size becomes 0 and nothing is sent. Otherwise
                                // the size is capped by the room left under MaxQty and then by
                                // MaxOrderQty.
                                int orderQty2 = 0;
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // Worked case: sellLot 200, MinOrderQty 50, MaxQty 120 and
                                    // MaxOrderQty 100 give 200, then 120, then 100. With a sellLot
                                    // of 40 the size is 0.
                                    orderQty2 = sellLot >= singleOrder.MinOrderQty ? sellLot : 0;
                                    // ExistingQty is 0 here, so the room left is MaxQty itself. A
                                    // MaxQty of 0 or less blocks every entry.
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxQty - singleOrder.ExistingQty);
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxOrderQty);
                                }
                                else if (singleOrder.BuySellIndicator == 2)
                                {
                                    // A sell-side strategy enters by selling, so buyLot is the
                                    // quantity checked against MinOrderQty.
                                    orderQty2 = buyLot >= singleOrder.MinOrderQty ? buyLot : 0;
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxQty - singleOrder.ExistingQty);
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxOrderQty);
                                }

                                if (orderQty2 > 0)
                                {
                                    // A buy-side entry under OrderPref 1 buys once sellPrice is at
                                    // or below NewOrder_Price_IV_Delta, e.g. a threshold of 24800
                                    // with a sellPrice of 24750.
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        if (sellPrice <= singleOrder.NewOrder_Price_IV_Delta)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            // The entry side is the strategy's own side: a buy (1)
                                            // here, a sell (2) for indicator 2.
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty2;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            // ProductType 1 marks entries, compared with 2 on
                                            // every exit order in this method.
                                            orderMaster1L.ProductType = 1;

                                            // The entry is registered in both maps in the same way
                                            // as an exit, so lookups by OrderUniqueID treat the
                                            // two alike.
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }
                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            // Entries also call PriceCheckSlabWise and Sqoff
                                            // before the hand-off, exactly like square-offs.
                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            // No flag is set after an entry because nothing else
                                            // is evaluated later in this pass.
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);

                                        }
                                    }
                                    else if (singleOrder.BuySellIndicator == 2)
                                    {
                                        // A sell-side entry sells at buyPrice once it is at or
                                        // above the threshold, e.g. a threshold of 25200 with a
                                        // buyPrice of 25250.
                                        if (buyPrice >= singleOrder.NewOrder_Price_IV_Delta)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty2;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            // The sell-side entry is also ProductType 1 and is
                                            // priced at buyPrice / 100.
                                            orderMaster1L.ProductType = 1;

                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);

                                        }
                                    }
                                }
                            }
                        }
                    } //ORDERPREFERENCE = PRICE (1)
                    else if (singleOrder.OrderPref == 2)
                    {
                        // OrderPref 2 has the same structure as OrderPref 1. Its threshold rules
                        // compare the implied volatility that GreeksCalculation.Calculateiv
                        // derives from the exit or entry price. Its profit-target exits still
                        // compare prices and compute no greeks.
                        var action1 = false;
                        //SQOFF CONDITION
                        if (singleOrder.isSqOffAllowed && singleOrder.ExistingQty > 0)
                        {
                            // The exit size is computed as under OrderPref 1 and is also passed to
                            // the greeks input as qty.
                            int orderQty1 = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                orderQty1 = buyLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : buyLot;
                                orderQty1 = Math.Min(orderQty1, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                orderQty1 = sellLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : sellLot;
                                orderQty1 = Math.Min(orderQty1, singleOrder.MaxOrderQty);
                            }

                            if (orderQty1 > 0)
                            {
                                // With isSqOffByPL false, the exit is decided by implied
                                // volatility instead of price.
                                if (!singleOrder.isSqOffByPL)
                                {
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        // A fresh greeks input is filled for each check. Its Ltp
                                        // is set to the price the exit would trade at, so the
                                        // volatility is computed at that price.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        // StrikePrice is divided by 100 for the model, e.g.
                                        // 2500000 becomes 25000. The order itself carries
                                        // StrikePrice undivided.
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        // The expiry comes from the tick of the option's own
                                        // token. The days remaining below come from the futures
                                        // token's tick.
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        // dicTokenVsDepth is read three times for the greeks: once
                                        // for this token's expiry, and twice for the futures
                                        // token's expiry and spot input.
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        // Ltp is the exit price back in depth units: a buyPrice of
                                        // 25600 gives 256.0.
                                        greeks.Ltp = Utilities.ConvertToDouble(buyPrice)/100;
                                        // The model's spot input is derived from the futures
                                        // token's tick by GetGreekModelInputSpotPrice.
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty1;
                                        // The interest-rate input is 0 for every greeks call in
                                        // this method.
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        // Calculateiv returns the greeks object whose volatility
                                        // and delta the checks read, and the local is replaced
                                        // with it.
                                        greeks = greeksCalculation.Calculateiv(greeks);

                                        // The buy-side IV exit sells once the computed volatility
                                        // reaches the threshold. A volatility of exactly 0 never
                                        // fires, even against a zero or negative threshold.
                                        if ((greeks.volatility >= singleOrder.SqOfOrder_Price_IV_Delta) &&
                                            (greeks.volatility != 0))
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            // The order price stays buyPrice / 100, the same price
                                            // the volatility was computed at.
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                    else
                                    {
                                        // The sell-side IV exit builds the same input but prices
                                        // it at sellPrice, the price a buying exit would pay.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        // sellPrice 24400 enters the model as 244.0.
                                        greeks.Ltp = Utilities.ConvertToDouble(sellPrice)/100;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty1;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);

                                        // This is the mirror test: buy to exit once volatility is
                                        // at or below the threshold. The non-zero test matters
                                        // here, since 0 would otherwise meet any positive
                                        // threshold.
                                        if (greeks.volatility <= singleOrder.SqOfOrder_Price_IV_Delta &&
                                            (greeks.volatility != 0))
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            // The sell-side strategy's IV exit is a buy at
                                            // sellPrice for orderQty1, with ProductType 2.
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;

                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            // As in every other non-stop-loss path,
                                            // PriceCheckSlabWise and Sqoff run before the
                                            // hand-off.
                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                }
                                else if (orderQty1 > 0 && singleOrder.isSqOffByPL)
                                {
                                    // Profit-target exits under OrderPref 2 are the same as under
                                    // OrderPref 1 and use no greeks.
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        if (singleOrder.Profit <= (buyPrice - singleOrder.AvgExecPrice))
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                    else
                                    {
                                        // A worked short profit target: AvgExecPrice 25000,
                                        // sellPrice 24700 and Profit 250 give 300. That meets 250,
                                        // so a buy at 247.0 goes out.
                                        if (singleOrder.Profit <= (singleOrder.AvgExecPrice - sellPrice))
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Entry under OrderPref 2 is reached only when no square-off order went
                        // out, and its size rules are those of OrderPref 1.
                        if (!action1)
                        {
                            if (
                                singleOrder.isNewOrderAllowed
                                && singleOrder.ExistingQty == 0
                                )
                            {
                                int orderQty2 = 0;
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    // The MinOrderQty, MaxQty and MaxOrderQty caps apply in the
                                    // same order as under OrderPref 1.
                                    orderQty2 = sellLot >= singleOrder.MinOrderQty ? sellLot : 0;
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxQty - singleOrder.ExistingQty);
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxOrderQty);
                                }
                                else if (singleOrder.BuySellIndicator == 2)
                                {
                                    orderQty2 = buyLot >= singleOrder.MinOrderQty ? buyLot : 0;
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxQty - singleOrder.ExistingQty);
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxOrderQty);
                                }

                                if (orderQty2 > 0)
                                {
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        // For a buy-side entry the greeks are priced at sellPrice,
                                        // the price the buy would pay.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        // The division is written directly on the double
                                        // sellPrice: 24750 gives 247.5.
                                        greeks.Ltp = sellPrice/100.0;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        // qty carries the capped entry size, not the raw book lot.
                                        greeks.qty = orderQty2;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);
                                        // The buy-side IV entry buys once the volatility at
                                        // sellPrice is at or below NewOrder_Price_IV_Delta and not
                                        // 0.
                                        if (greeks.volatility <= singleOrder.NewOrder_Price_IV_Delta && greeks.volatility != 0)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty2;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            // This is an entry, so ProductType is 1 even though
                                            // the threshold test used greeks.
                                            orderMaster1L.ProductType = 1;

                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }
                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                        }
                                    }
                                    else if (singleOrder.BuySellIndicator == 2)
                                    {
                                        // A sell-side entry prices the greeks at buyPrice, the
                                        // price the sell would receive.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        greeks.Ltp = Utilities.ConvertToDouble(buyPrice)/100;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty2;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);
                                        // The sell-side IV entry sells once volatility is at or
                                        // above the threshold and not 0.
                                        if (greeks.volatility >= singleOrder.NewOrder_Price_IV_Delta && greeks.volatility != 0)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty2;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 1;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }
                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (singleOrder.OrderPref == 3)
                    {
                        // OrderPref 3 has the same structure again, with greeks.delta from
                        // Calculateiv compared in place of volatility. The threshold is compared
                        // with delta as returned, and a delta of 0 is excluded on every delta
                        // check.
                        var action1 = false;
                        // SQOFF CONDITION
                        if (singleOrder.isSqOffAllowed && singleOrder.ExistingQty > 0)
                        {
                            // The size rules match OrderPref 1 and 2: the book lot on the exit
                            // side, capped by ExistingQty and MaxOrderQty.
                            int orderQty1 = 0;
                            if (singleOrder.BuySellIndicator == 1)
                            {
                                orderQty1 = buyLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : buyLot;
                                orderQty1 = Math.Min(orderQty1, singleOrder.MaxOrderQty);
                            }
                            else if (singleOrder.BuySellIndicator == 2)
                            {
                                orderQty1 = sellLot > singleOrder.ExistingQty ? singleOrder.ExistingQty : sellLot;
                                orderQty1 = Math.Min(orderQty1, singleOrder.MaxOrderQty);
                            }

                            if (orderQty1 > 0)
                            {
                                if (!singleOrder.isSqOffByPL)
                                {
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        // The greeks input is filled exactly as under OrderPref 2,
                                        // at buyPrice for this buy-side exit.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        greeks.Ltp = Utilities.ConvertToDouble(buyPrice)/100;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty1;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);

                                        // The buy-side delta exit sells when delta is at or above
                                        // the threshold, e.g. a threshold of 0.6 fires at delta
                                        // 0.65 and not at 0.55.
                                        if (greeks.delta >= singleOrder.SqOfOrder_Price_IV_Delta && greeks.delta != 0)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                    else
                                    {
                                        // The sell-side delta exit computes greeks at sellPrice.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        greeks.Ltp = Utilities.ConvertToDouble(sellPrice)/100;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty1;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);
                                        // The sell-side delta exit buys when delta is at or below
                                        // the threshold and not 0.
                                        if (greeks.delta <= singleOrder.SqOfOrder_Price_IV_Delta && greeks.delta != 0)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;

                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }
                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                }
                                else if (orderQty1 > 0 && singleOrder.isSqOffByPL)
                                {
                                    // Profit-target exits here are again the same as under
                                    // OrderPref 1, with no greeks computed.
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        if (singleOrder.Profit <= (buyPrice - singleOrder.AvgExecPrice))
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                    else
                                    {
                                        // A short profit target buys at sellPrice once
                                        // AvgExecPrice minus sellPrice reaches Profit.
                                        if (singleOrder.Profit <= (singleOrder.AvgExecPrice - sellPrice))
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty1;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 2;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;
                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                            action1 = true;
                                        }
                                    }
                                }
                            }
                        }
                        // Entry under OrderPref 3 is reached only after no square-off order went
                        // out, and requires a flat position.
                        if (!action1)
                        {
                            if (singleOrder.isNewOrderAllowed
                                && singleOrder.ExistingQty == 0
                                )
                            {
                                int orderQty2 = 0;
                                if (singleOrder.BuySellIndicator == 1)
                                {
                                    orderQty2 = sellLot >= singleOrder.MinOrderQty ? sellLot : 0;
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxQty - singleOrder.ExistingQty);
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxOrderQty);
                                }
                                else if (singleOrder.BuySellIndicator == 2)
                                {
                                    orderQty2 = buyLot >= singleOrder.MinOrderQty ? buyLot : 0;
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxQty - singleOrder.ExistingQty);
                                    orderQty2 = Math.Min(orderQty2, singleOrder.MaxOrderQty);
                                }

                                if (orderQty2 > 0)
                                {
                                    if (singleOrder.BuySellIndicator == 1)
                                    {
                                        // For a buy-side entry, the delta is computed at sellPrice
                                        // with the capped entry size as qty.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        greeks.Ltp = sellPrice/100.0;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty2;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);
                                        // The buy-side delta entry buys when delta is at or below
                                        // NewOrder_Price_IV_Delta and not 0.
                                        if (greeks.delta <= singleOrder.NewOrder_Price_IV_Delta && greeks.delta != 0)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 1;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty2;
                                            orderMaster1L.Price = (float) sellPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 1;

                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                        }
                                    }
                                    else if (singleOrder.BuySellIndicator == 2)
                                    {
                                        // For a sell-side entry, the delta is computed at
                                        // buyPrice.
                                        var greeks = new greeks();
                                        greeks.token = singleOrder.Token;
                                        greeks.strikeprice = Utilities.ConvertToDouble(singleOrder.StrikePrice)/100;
                                        greeks.underlying = singleOrder.Scrip;
                                        greeks.futtoken = singleOrder.FutToken;
                                        greeks.expiry =
                                            ConvertStrExpiryToDate(
                                                dicTokenVsDepth[singleOrder.Token].tick);
                                        greeks.daysrem =
                                            CalculateDaysRemainingForExpiry(
                                                ConvertStrExpiryToDate(
                                                    dicTokenVsDepth[singleOrder.FutToken].tick));
                                        greeks.optiontype = singleOrder.OptType;
                                        greeks.Ltp = Utilities.ConvertToDouble(buyPrice)/100;
                                        greeks.spotprice =
                                            GetGreekModelInputSpotPrice(
                                                dicTokenVsDepth[singleOrder.FutToken].tick);
                                        greeks.qty = orderQty2;
                                        greeks.interestrate = 0;
                                        greeks.exchg = singleOrder.Exchange;
                                        var greeksCalculation = new GreeksCalculation();
                                        greeks = greeksCalculation.Calculateiv(greeks);
                                        // The sell-side delta entry sells when delta is at or
                                        // above the threshold and not 0.
                                        if (greeks.delta >= singleOrder.NewOrder_Price_IV_Delta && greeks.delta != 0)
                                        {
                                            var orderMaster1L = new Order1Leg();
                                            orderMaster1L.DealerId = DealerID;
                                            orderMaster1L.Exchange = singleOrder.Exchange;
                                            orderMaster1L.Segment = singleOrder.Segment;
                                            orderMaster1L.Scrip = singleOrder.Scrip;
                                            orderMaster1L.Token = singleOrder.Token;
                                            orderMaster1L.OptionType = singleOrder.OptType;
                                            orderMaster1L.StrikePrice = singleOrder.StrikePrice;
                                            orderMaster1L.MarketLot = singleOrder.LotSize;
                                            orderMaster1L.BuyOrSell = 2;
                                            orderMaster1L.OrderType = 1;
                                            orderMaster1L.Qty = orderQty2;
                                            orderMaster1L.Price = (float) buyPrice/100;
                                            orderMaster1L.isTicket = false;
                                            orderMaster1L.OrderStatus = 0;
                                            orderMaster1L.TraderID = "TT_STGY";
                                            orderMaster1L.ProductType = 1;
                                            dicUserIDvs1LStgyId[orderMaster1L.OrderUniqueID] = singleOrderKey;

                                            if (dicStgyID1LOrderDetails.ContainsKey(singleOrderKey))
                                                dicStgyID1LOrderDetails[singleOrderKey].
                                                    dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                            else
                                            {
                                                var orderMaster1L0 = new OrderMaster1L();
                                                orderMaster1L0.dicOrder1LStgywise[orderMaster1L.OrderUniqueID] =
                                                    orderMaster1L;
                                                dicStgyID1LOrderDetails[singleOrderKey] = orderMaster1L0;
                                            }

                                            SingleOrder singleOrder0 = dic1LegStgys[singleOrderKey];
                                            bool singleOrderLocked = false;
                                            try
                                            {
                                                Monitor.Enter(singleOrder0, ref singleOrderLocked);
                                                dic1LegStgys[singleOrderKey].StgyStatus = 2;
                                            }
                                            finally
                                            {
                                                if (singleOrderLocked) Monitor.Exit(singleOrder0);
                                            }

                                            imclient.AppendRichTextStrategySettingInformationWindow(
                                                string.Concat("", singleOrderKey.ToString(), "",
                                                    singleOrderKey.ToString()));

                                            PriceCheckSlabWise(singleOrder);

                                            Sqoff(orderMaster1L, singleOrderKey);
                                            objProcess.ProcessOrderMaster1LObject(orderMaster1L);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any exception in the pass, from a lookup, the greeks calculation or order
                // handling, is passed with this method's name to imclient.KillApplication. Steps
                // already done before the exception, such as the map entries and StgyStatus 2, are
                // not undone here.
                imclient.KillApplication(MethodBase.GetCurrentMethod().Name, exc);
            }
        }
    }
}
