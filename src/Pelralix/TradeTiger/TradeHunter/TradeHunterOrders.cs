/*
 * Turns a Trade Hunter call into an order ready for placement. The buy or sell side is parsed from
 * the call's TrendName, and the order type is either checked against the client's rights or mapped
 * to a breakout type. The product type comes from RecoType, and entry, target and stop-loss prices
 * are rounded through GetCallPrice. OrderTypeRights.ValidateOrderInfo then builds the order and
 * returns it through a ref argument. Null is returned if the user declines, validation fails or
 * any exception occurs; otherwise the order is paired with the tick it was given, which is passed
 * through unchanged.
 */
using System;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using A;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.TradeHunter
{
    public static class TradeHunterOrders
    {
        public static Tuple<IOrder, Tick> InitilizeOrderInfoNew(THCallDetails SelectedCall, Tick tick, IgOrderType orderType = IgOrderType.Regular, bool isShortCut = false, bool isSam = false)
        {
            IOrder order = null;
            try
            {
                var trendName = SelectedCall.TrendName;
                PriceDetails order_info = new PriceDetails();
                string Sabox = null;
                if (!string.IsNullOrEmpty(SelectedCall.Saboxval))
                {
                    Sabox = SelectedCall.Saboxval;
                }
                order_info.Exchange = SelectedCall.Exchange;
                order_info.ClientCode = SelectedCall.ClientCode;
                // The parse ignores case but throws for a TrendName that is not a BuySellType
                // name; the catch below then turns that into a null result.
                order_info.BuySell = order_info.CallBuySell = (BuySellType)Enum.Parse(typeof(BuySellType), trendName.Trim(), true);
                if (orderType != IgOrderType.Regular)
                {
                    // The order is still null at this point; only order_info is filled in.
                    var result = OrderTypeRights.CanPlaceOrderNew(order, order_info, orderType);
                    if (!result.Item1)
                    {
                        // When the rights check fails, the user can accept placing the order on
                        // the side opposite to ClientBuySell; if ClientBuySell is neither Buy nor
                        // Sell, BuySell keeps the call's side.
                        if (CustomMessageBox.CustomMessageBox.Show(result.Item2, Program.Decrypt(19511), CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            switch (order_info.ClientBuySell)
                            {
                                case BuySellType.Buy:
                                    order_info.BuySell = BuySellType.Sell;
                                    break;
                                case BuySellType.Sell:
                                    order_info.BuySell = BuySellType.Buy;
                                    break;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        order_info.BuySell = order_info.ClientBuySell;
                        order_info.FLow = true;
                    }
                }
                else
                {
                    order_info.FLow = true;
                    // Regular orders are turned into breakout orders on the call's side, using the
                    // plain breakout types or the TT variants depending on the strategy flag.
                    if (ScripMasterIoc.hasStrategyFLow())
                    {
                        if (order_info.CallBuySell == BuySellType.Buy)
                        {
                            orderType = IgOrderType.BreakoutBuy;
                        }
                        else
                        {
                            orderType = IgOrderType.BreakoutSell;
                        }
                    }
                    else
                    {
                        if (order_info.CallBuySell == BuySellType.Buy)
                        {
                            orderType = IgOrderType.BreakoutBuyTT;
                        }
                        else
                        {
                            orderType = IgOrderType.BreakoutSellTT;
                        }
                    }
                }

                var MISCNC = Global.ProductType.Investment;
                // RecoType 0 or 1 keeps the Investment product; 2 or higher makes the order
                // INTRADAY.
                if (SelectedCall.RecoType >= 2)
                {
                    MISCNC = Global.ProductType.INTRADAY;
                }
                // The comparison is exact and case-sensitive, so a TrendName of "buy" parses to
                // Buy but skips setting the prices.
                if (SelectedCall.TrendName.Trim() == order_info.CallBuySell.ToString().Trim())
                {
                    order_info.MarketPrice = (GetCallPrice(SelectedCall, Convert.ToDecimal(SelectedCall.ReferencePrice)));
                    order_info.TargetOne =
                    (GetCallPrice(SelectedCall,
                        Convert.ToDecimal(SelectedCall.TargetPrice.ToString(Program.Decrypt(7875)))));
                    order_info.StopLoss =
                        (GetCallPrice(SelectedCall,
                            Convert.ToDecimal(SelectedCall.SlPrice.ToString(Program.Decrypt(7875)))));
                }
                // The validator creates the order through the ref argument; only on success is
                // order non-null for the steps below.
                var order_result = OrderTypeRights.ValidateOrderInfo(order_info, ref order, orderType, trendName, Sabox, isShortCut, isSam, MISCNC);
                if (!order_result.Item1)
                {
                    // A failure without a message returns null silently, with no dialog shown.
                    if (order_result.Item2 != null)
                    {
                        var result = CustomMessageBox.CustomMessageBox.Show(order_result.Item2, Pelralix.TradeTiger.Global.Constants.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    }
                    return null;
                }


                order.CustomerID = SelectedCall.ClientCode;
                order.IsSAM = isSam;
                // Recommendation details are stamped only on orders that report themselves valid;
                // other orders are still returned.
                if (order.IsValidOrder)
                {
                    order.RecommendedSource = RecommendedSource.TH;
                    order.RecommendedLoginID = Pelralix.TradeTiger.Global.Constants.LoginID;
                    order.RecommendedRequestID = SelectedCall.ClientCode;
                    order.RecommendedExchangeName = SelectedCall.Exchange;
                    order.RecommendedOrderTradeType = Program.Decrypt(21995);
                }
            }
            catch (Exception exception)
            {
                PelraLixLogger.L(GeneralEvents.Reference, "TradeHunter::Failed To Create Order Instance!", exception);
                return null;
            }
            return new Tuple<IOrder, Tick>(order, tick);
        }
        /// <summary>
        /// Rounds a price to a multiple of the scrip's lot size, but only for MCX and NCX commodity
        /// scrips. Every other case returns the price unchanged: a null call, another exchange, a
        /// scrip that is not a CommScripMaster, or a lot size of zero.
        /// </summary>
        private static decimal GetCallPrice(THCallDetails d, decimal price)
        {
            try
            {
                if (d == null) return price;
                var exchange = d.Exchange;
                if (exchange != null)
                    if (exchange == "MCX"
                        || exchange == "NCX")
                    {
                        var cashScripMaster =
                            MarketData.FetchScrip(d.Exchange,
                                d.ScripCode.ToString())
                                as CommScripMaster;

                        if (cashScripMaster != null)
                        {
                            var fno_contract_size_ = cashScripMaster.LotSize;
                            // A lot size of zero returns early and avoids division by zero.
                            if (fno_contract_size_ == 0) return (price);
                            if (d.TrendName.Trim() == "Limit")
                            {
                                // "Limit" rounds up to the next multiple and any other trend
                                // rounds down: with price 1234.5 and lot size 5, up gives 247 × 5
                                // = 1235 and down gives 246 × 5 = 1230. Truncate then drops any
                                // fractional part that is left.
                                return (Math.Truncate(Math.Ceiling(price / fno_contract_size_) * fno_contract_size_));
                            }
                            return (Math.Truncate(Math.Floor(price / fno_contract_size_) * fno_contract_size_));

                        }

                    }

            }
            catch (Exception exception)
            {
                // A failed lookup is logged, and the unrounded price falls through to the return
                // below.
                PelraLixLogger.L(GeneralEvents.Reference, "TradeHunter::Failed To Get Call Price!", exception);
            }

            return price;
        }
    }
}
