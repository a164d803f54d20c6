/*
 * Checks the prices of an OCO or Bracket order held in CurrentOrder before it is sent, and returns
 * a tuple of pass flag, error message and the UI element that should take focus. The rules run in
 * a fixed order and the first one that fails returns at once, so earlier rules take priority over
 * later ones. For a buy, HighPrice acts as the trigger leg and LowPrice as the other leg; for a
 * sell the roles swap. The buy and sell branches then apply mirrored ordering rules against the
 * order price, the trigger price or a live LTP. Orders that allow stock read get one more check
 * for modified orders and then go to ValidateIceBerg, and any exception is traced and reported as
 * a failure with no message.
 */
namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Pelralix.TradeTiger.DataModel;
    using DevExpress.Xpf.Editors;
    using Pelralix.TradeTiger.Global;
    using OrderServices;
    using System.ComponentModel;
    using DevExpress.Xpf.Grid;
    using System.Windows.Forms;
    using Pelralix.TradeTiger.OrderServices;

    public partial class OrderControlNew : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        #region Order Validation

        /// <summary>
        /// Item1 is true only when every applicable rule passes. A false result with a null message
        /// comes from either a failed IBracketOrder cast or a caught exception, so callers cannot
        /// show text for those cases.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidateSpinOrderOld()
        {
            try
            {
                // Only OCO and Bracket orders get price checks; every other order type goes
                // straight to the stock-read section near the end.
                if (this.CurrentOrder.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.OCO || this.CurrentOrder.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.Bracket)
                {
                    IBracketOrder currentOrder = this.CurrentOrder as IBracketOrder;
                    // If CurrentOrder does not implement IBracketOrder, the method fails with no
                    // message and no element, and the stock-read section is not reached.
                    if (currentOrder == null)
                        return Tuple.Create(false, (string)null, (UIElement)null);
                    // triggerPrice holds the leg that must sit on the near side of the entry
                    // price, and ltp holds the opposite leg. Despite its name, ltp is never read
                    // from a tick.
                    decimal triggerPrice;
                    decimal ltp;
                    // For a buy, triggerPrice is HighPrice and ltp is LowPrice, and a missing
                    // value becomes 0. For example, HighPrice 105 and LowPrice null give
                    // triggerPrice 105 and ltp 0. Later rules treat 0 as "not entered".
                    if (this.CurrentOrder.TransactionType == Pelralix.TradeTiger.Global.BuySellType.B)
                    {
                        triggerPrice = currentOrder.HighPrice.HasValue ? currentOrder.HighPrice.Value : new decimal();
                        ltp = currentOrder.LowPrice.HasValue ? currentOrder.LowPrice.Value : new decimal();
                    }
                    else
                    {
                        triggerPrice = currentOrder.LowPrice.HasValue ? currentOrder.LowPrice.Value : new decimal();
                        ltp = currentOrder.HighPrice.HasValue ? currentOrder.HighPrice.Value : new decimal();
                    }
                    // This fails only when all three conditions hold: the order is Bracket,
                    // validity is IOC, and IsGTDTime returns true for OrderGoodTillDate. Focus
                    // then goes to this.cu.
                    if (this.CurrentOrder.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.Bracket && this.CurrentOrder.OrderValidity == Pelralix.TradeTiger.Global.OrderValidity.IOC && GlobalFunctions.IsGTDTime(this.CurrentOrder.OrderGoodTillDate))
                        return Tuple.Create(false, "Immediate or Cancel order is not supported for OCO order", (UIElement)this.cu);
                    // Because null was mapped to 0, this also catches legs that were never
                    // entered. The trigger leg is tested first, so when both are zero only the
                    // trigger message is shown.
                    if (triggerPrice == 0M || currentOrder.TargetPrice == 0M)
                    {
                        if (triggerPrice == 0M)
                            return Tuple.Create(false, "Trigger price is Mandatory", (UIElement)this.GetElement("RemItemPrice"));
                        return Tuple.Create(false, "Target price is Mandatory", (UIElement)this.GetElement("RemItemPriceT"));
                    }
                    // Only one of these three equality branches runs. If OrderPrice is non-zero
                    // and equals either leg, the first branch is taken. For a modified order that
                    // branch returns nothing, which also skips the trigger and LTP equality
                    // checks. Example: OrderPrice 100, TargetPrice 100, status Modified produces
                    // no error here.
                    if (currentOrder != null && this.CurrentOrder.OrderPrice != 0M && (this.CurrentOrder.OrderPrice == currentOrder.TargetPrice || this.CurrentOrder.OrderPrice == triggerPrice))
                    {
                        if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                        {
                            // When OrderPrice equals both TargetPrice and the trigger leg,
                            // isTargetPrice is true, so focus goes to the target field.
                            bool isTargetPrice = this.CurrentOrder.OrderPrice == currentOrder.TargetPrice;
                            return Tuple.Create(false, "Target Price cannot be same as Price", (UIElement)(isTargetPrice ? this.GetElement("RemItemPriceT") : this.GetElement("RemItemPrice")));
                        }
                    }
                    else if (currentOrder != null && (this.CurrentOrder.TriggerPrice == currentOrder.TargetPrice || this.CurrentOrder.TriggerPrice == triggerPrice))
                    {
                        // This branch runs for new and modified orders alike, including when
                        // OrderPrice is 0. When TriggerPrice matches only the trigger leg, focus
                        // goes to this.ch rather than a named element.
                        bool isFullMarket = this.CurrentOrder.TriggerPrice == currentOrder.TargetPrice;
                        return Tuple.Create(false, "Trigger Price cannot be same as Target Price/SL/Trail SL Trigger Price", (UIElement)(isFullMarket ? this.GetElement("RemItemPriceT") : this.ch));
                    }
                    else if (currentOrder != null && this.CurrentOrder.OrderPrice == 0M && (this.LatestTick.LTP == currentOrder.TargetPrice || this.LatestTick.LTP == triggerPrice) && this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                    {
                        // This is reached only for market-style orders (OrderPrice 0) whose
                        // TriggerPrice matched neither leg. It compares the latest tick's LTP with
                        // both legs.
                        bool isTargetLtp = this.LatestTick.LTP == currentOrder.TargetPrice;
                        return Tuple.Create(false, "Target Price cannot be same as SLTP/Price", (UIElement)(isTargetLtp ? this.GetElement("RemItemPriceT") : this.GetElement("RemItemPrice")));
                    }
                    // An IOC order with no opposite leg fails before any buy or sell rule. The
                    // focus element is the LowPrice/HighPrice field checked in the later zero
                    // tests.
                    if (this.CurrentOrder.OrderValidity == Pelralix.TradeTiger.Global.OrderValidity.IOC && ltp == 0M)
                        return Tuple.Create(false, "Immediate or Cancel order is not supported for OCO order", (UIElement)this.GetElement("RemPItemP"));
                    // Transaction types other than B and S match no case, so they skip all
                    // directional rules and continue to the stock-read section.
                    switch (this.CurrentOrder.TransactionType)
                    {
                        case Pelralix.TradeTiger.Global.BuySellType.B:
                            // The first buy stage splits by what was entered: neither price
                            // (market), a positive trigger, or otherwise a price only. HighPrice
                            // cannot be null here, because a null would have become triggerPrice 0
                            // and failed earlier.
                            if (currentOrder != null && this.CurrentOrder.OrderPrice == 0M && this.CurrentOrder.TriggerPrice == 0M)
                            {
                                // For a market buy, HighPrice must not be below this.ar.LTP. The
                                // rule is skipped for modified orders.
                                if (currentOrder.HighPrice < this.ar.LTP && this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                                    return Tuple.Create(false, "LTP cannot be Less than Chart Instrument Price/SL Price", (UIElement)this.GetElement("RemItemPrice"));
                            }
                            else if (currentOrder != null && this.CurrentOrder.TriggerPrice > 0M)
                            {
                                // Example: TriggerPrice 100 with HighPrice 98 fails here for new
                                // and modified orders alike. The comparison with OrderPrice that
                                // follows applies only to new orders.
                                if (currentOrder.HighPrice < this.CurrentOrder.TriggerPrice)
                                    return Tuple.Create(false, "Target Price cannot be Less than Trigger Price", (UIElement)this.GetElement("RemItemPrice"));
                                if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified && currentOrder.HighPrice < this.CurrentOrder.OrderPrice)
                                    return Tuple.Create(false, "Target Price cannot be Less than Price", (UIElement)this.GetElement("RemItemPrice"));
                                if (currentOrder.HighPrice < this.ar.LTP && this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                                    return Tuple.Create(false, "LTP cannot be Less than Chart Instrument Price/SL Price", (UIElement)this.GetElement("RemItemPrice"));
                            }
                            else
                            {
                                // This branch is reached when TriggerPrice is not positive and
                                // OrderPrice or TriggerPrice is non-zero.
                                if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified && currentOrder.HighPrice < this.CurrentOrder.OrderPrice)
                                    return Tuple.Create(false, "Target Price cannot be Less than Price", (UIElement)this.GetElement("RemItemPrice"));
                                // HighPrice must also be at least TargetPrice, and this check runs
                                // even for modified orders.
                                if (currentOrder != null && currentOrder.HighPrice < currentOrder.TargetPrice)
                                    return Tuple.Create(false, "Target Price cannot be Less than SL / Trail SL", (UIElement)this.GetElement("RemItemPrice"));
                            }
                            if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                            {
                                if (this.CurrentOrder.OrderPrice == 0M && this.CurrentOrder.TriggerPrice == 0M)
                                {
                                    if (currentOrder != null && currentOrder.TargetPrice > this.ar.LTP)
                                        return Tuple.Create(false, "SL Price cannot be Greater than Futures or Target Price/SL Price", (UIElement)this.GetElement("RemItemPriceT"));
                                }
                                else if (this.CurrentOrder.TriggerPrice > 0M)
                                {
                                    if (currentOrder != null && currentOrder.TargetPrice > this.CurrentOrder.TriggerPrice)
                                        return Tuple.Create(false, "Trigger Price cannot be Greater than SL Trigger Price/Trail SL Trigger Price", (UIElement)this.GetElement("RemItemPriceT"));
                                }
                                else if (currentOrder != null && currentOrder.TargetPrice > this.CurrentOrder.OrderPrice)
                                    return Tuple.Create(false, "SL Trigger Price cannot be Greater than Futures or Target Price/SL Price", (UIElement)this.GetElement("RemItemPriceT"));
                            }
                            // These checks run for new and modified buys. currentOrder is already
                            // known to be non-null here.
                            if (currentOrder != null)
                            {
                                // LowPrice is nullable. A null LowPrice is unequal to 0, but the >
                                // comparison is then false, so an unset LowPrice passes this and
                                // the negative check below.
                                if (currentOrder.LowPrice != 0M && currentOrder.LowPrice > currentOrder.TargetPrice)
                                    return Tuple.Create(false, "SL Trigger Price cannot be Less than Trigger Price", (UIElement)this.GetElement("RemPItemP"));
                                // Zero was already rejected at the start of the method, so this
                                // adds the rejection of a negative TargetPrice.
                                if (currentOrder.TargetPrice <= 0M)
                                    return Tuple.Create(false, "Target Price cannot be Less than or equal to Zero", (UIElement)this.GetElement("RemItemPriceT"));
                                if (currentOrder.LowPrice < 0M)
                                    return Tuple.Create(false, "SL Price cannot be Less than Zero", (UIElement)this.GetElement("RemPItemP"));
                            }
                            // Trailing stop-loss rules apply only to Bracket orders that also
                            // implement IBracketTSLOrder and use the WithOrder strategy; all
                            // others skip this block.
                            if (this.CurrentOrder.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.Bracket)
                            {
                                IBracketTSLOrder bracketTslOrder = this.CurrentOrder as IBracketTSLOrder;
                                if (bracketTslOrder != null && bracketTslOrder.TSLStatergy == Pelralix.TradeTiger.Global.TSLStatergy.WithOrder)
                                {
                                    // For a buy, the trail trigger must be strictly above
                                    // TargetPrice, so an equal value fails. A zero trail trigger
                                    // also fails here, since TargetPrice is positive by this
                                    // point.
                                    if (bracketTslOrder.TrailSLTriggerPrice <= bracketTslOrder.TargetPrice)
                                        return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Less than Target Price", (UIElement)this.GetElement("RemIP"));
                                    if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                                    {
                                        if (this.CurrentOrder.TriggerPrice != 0M && bracketTslOrder.TrailSLTriggerPrice <= this.CurrentOrder.TriggerPrice)
                                            return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Less than Trigger Price", (UIElement)this.GetElement("RemSLPriceT"));
                                        if (this.CurrentOrder.OrderPrice != 0M && bracketTslOrder.TrailSLTriggerPrice < this.CurrentOrder.OrderPrice)
                                            return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Less than Price", (UIElement)this.GetElement("RemSLPriceT"));
                                        if (this.CurrentOrder.OrderPrice == 0M && bracketTslOrder.TrailSLTriggerPrice <= this.ar.LTP)
                                            return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Less than LTP", (UIElement)this.GetElement("RemSLPriceT"));
                                    }
                                }
                            }
                            break;
                        // In the sell case, triggerPrice is LowPrice and ltp is HighPrice, so
                        // these rules mirror the buy rules with the comparisons reversed.
                        case Pelralix.TradeTiger.Global.BuySellType.S:
                            if (triggerPrice == 0M)
                                return Tuple.Create(false, "Price Mandatory for Sell Transactions", (UIElement)this.GetElement("RemItemPrice"));
                            // A negative LowPrice is rejected here, before any ordering rule.
                            if (triggerPrice < 0M)
                                return Tuple.Create(false, "Target Price cannot be Less than Zero", (UIElement)this.GetElement("RemItemPrice"));
                            // The first sell stage requires the LowPrice leg to be no higher than
                            // the reference: this.ar.LTP for market orders, otherwise TriggerPrice
                            // and OrderPrice, or OrderPrice alone.
                            if (this.CurrentOrder.OrderPrice == 0M && this.CurrentOrder.TriggerPrice == 0M)
                            {
                                if (triggerPrice > this.ar.LTP && this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                                    return Tuple.Create(false, "Target Price cannot be less than Chart Instrument price", (UIElement)this.GetElement("RemItemPrice"));
                            }
                            else if (this.CurrentOrder.TriggerPrice > 0M)
                            {
                                // When a trigger is set, both comparisons are skipped for modified
                                // orders. In that case the TargetPrice comparison in the final
                                // else-if is also not evaluated.
                                if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified && triggerPrice > this.CurrentOrder.TriggerPrice)
                                    return Tuple.Create(false, "Target Price cannot be Greater than Trigger Price", (UIElement)this.GetElement("RemItemPrice"));
                                if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified && triggerPrice > this.CurrentOrder.OrderPrice)
                                    return Tuple.Create(false, "Target Price cannot be Greater than Price", (UIElement)this.GetElement("RemItemPrice"));
                            }
                            else if (triggerPrice > this.CurrentOrder.OrderPrice)
                            {
                                // When the outer condition holds for a modified order, nothing is
                                // returned. The final comparison with TargetPrice runs only when
                                // LowPrice does not exceed OrderPrice, and it applies to new and
                                // modified orders alike.
                                if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                                    return Tuple.Create(false, "Target Price cannot be Greater than Price", (UIElement)this.GetElement("RemItemPrice"));
                            }
                            else if (triggerPrice > currentOrder.TargetPrice)
                                return Tuple.Create(false, "Target Price cannot be Greater than SL Trigger Price", (UIElement)this.GetElement("RemItemPrice"));
                            if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                            {
                                if (this.CurrentOrder.OrderPrice == 0M && this.CurrentOrder.TriggerPrice == 0M)
                                {
                                    if (currentOrder.TargetPrice < this.ar.LTP)
                                        return Tuple.Create(false, "SL Trigger Price cannot be Less than Chart Instrument price", (UIElement)this.GetElement("RemItemPriceT"));
                                }
                                else if (this.CurrentOrder.TriggerPrice > 0M)
                                {
                                    if (currentOrder.TargetPrice < this.CurrentOrder.TriggerPrice)
                                        return Tuple.Create(false, "SL Trigger Price cannot be Less than Trigger Price", (UIElement)this.GetElement("RemItemPriceT"));
                                }
                                else if (currentOrder.TargetPrice < this.CurrentOrder.OrderPrice)
                                    return Tuple.Create(false, "SL Trigger Price cannot be Less than Price", (UIElement)this.GetElement("RemItemPriceT"));
                            }
                            // Zero was already rejected earlier, so this adds the rejection of a
                            // negative TargetPrice.
                            if (currentOrder.TargetPrice <= 0M)
                                return Tuple.Create(false, "Target Price cannot be Less than or equal to Zero", (UIElement)this.GetElement("RemItemPriceT"));
                            // When a HighPrice leg is given, TargetPrice must not exceed it, so a
                            // complete sell satisfies LowPrice ≤ TargetPrice ≤ HighPrice.
                            if (ltp != 0M && currentOrder.TargetPrice > ltp)
                                return Tuple.Create(false, "SL Trigger Price cannot be Greater than SL Price", (UIElement)this.GetElement("RemItemPriceT"));
                            if (this.CurrentOrder.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.Bracket)
                            {
                                IBracketTSLOrder bracketTslOrder = this.CurrentOrder as IBracketTSLOrder;
                                if (bracketTslOrder != null && bracketTslOrder.TSLStatergy == Pelralix.TradeTiger.Global.TSLStatergy.WithOrder)
                                {
                                    // A sell with the WithOrder strategy must have a non-zero
                                    // trail trigger, checked explicitly here.
                                    if (bracketTslOrder.TrailSLTriggerPrice == 0M)
                                        return Tuple.Create(false, "SL trailing order trigger Price Missing", (UIElement)this.GetElement("RemIP"));
                                    // For a sell, the trail trigger must be strictly below
                                    // TargetPrice, mirroring the buy rule that it must be strictly
                                    // above.
                                    if (bracketTslOrder.TrailSLTriggerPrice >= bracketTslOrder.TargetPrice)
                                        return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Greater than Target Price", (UIElement)this.GetElement("RemSLPriceT"));
                                    if (this.CurrentOrder.CurrentStatus != OrderCurrentStatus.Modified)
                                    {
                                        // For new sells, the trail trigger must be strictly below
                                        // TriggerPrice, at most OrderPrice, and strictly below
                                        // this.ar.LTP for market orders.
                                        if (this.CurrentOrder.TriggerPrice != 0M && bracketTslOrder.TrailSLTriggerPrice >= this.CurrentOrder.TriggerPrice)
                                            return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Greater than Trigger Price", (UIElement)this.GetElement("RemSLPriceT"));
                                        if (this.CurrentOrder.OrderPrice != 0M && bracketTslOrder.TrailSLTriggerPrice > this.CurrentOrder.OrderPrice)
                                            return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Greater than Price", (UIElement)this.GetElement("RemSLPriceT"));
                                        if (this.CurrentOrder.OrderPrice == 0M && bracketTslOrder.TrailSLTriggerPrice >= this.ar.LTP)
                                            return Tuple.Create(false, "SL Stratergy(" + bracketTslOrder.TSLStatergy.ToString() + ") SL Trail Price cannot be Greater than LTP", (UIElement)this.GetElement("RemSLPriceT"));
                                    }
                                }
                            }
                            break;
                    }
                }
                // This section runs for every order type, including those that skipped the price
                // checks. When IsStockReadAllow is false, the method succeeds at the final return.
                if (this.CurrentOrder.IsStockReadAllow)
                {
                    if (this.CurrentOrder.CurrentStatus == OrderCurrentStatus.Modified)
                    {
                        // The extra check applies only to modified orders for which
                        // IsStockAvailable returns false, given the global available quantity and
                        // the remaining quantity.
                        if (!GlobalFunctions.IsStockAvailable(GlobalFunctions.AvailableStockQty, this.CurrentOrder.InstrumentType.ConvertedRemainingQuantity))
                        {
                            IBracketOrder bracketOrder = this.CurrentOrder as IBracketOrder;
                            // For trade type C the order fails when this.ba exceeds TargetPrice;
                            // for D it fails when this.ba is below TargetPrice. Other trade types,
                            // and orders that are not IBracketOrder, pass.
                            switch (this.CurrentOrder.TradeType)
                            {
                                case OrderTradeType.C:
                                    if (bracketOrder != null && this.ba > bracketOrder.TargetPrice)
                                        return Tuple.Create(false, "Stock read order counter is Mantatory to Decrease the Target Value", (UIElement)this.GetElement("RemItemPriceT"));
                                    break;
                                case OrderTradeType.D:
                                    if (bracketOrder != null && this.ba < bracketOrder.TargetPrice)
                                        return Tuple.Create(false, "Stock read order counter is Mandatory to Decrease the SL Value", (UIElement)this.GetElement("RemItemPriceT"));
                                    break;
                            }
                        }
                    }
                    // When stock read is allowed, the final result comes entirely from
                    // ValidateIceBerg; it is never called for orders without stock read.
                    return this.ValidateIceBerg();
                }
                return Tuple.Create(true, (string)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                // The exception message and stack trace are joined with a colon and traced under
                // GeneralEvents.Reference. The caller receives a failure with no message or focus
                // element.
                string str = ex.Message + ":" + ex.StackTrace;
                GlobalFunctions.TraceMessage(GeneralEvents.Reference, "Validation fails for item", str);
                return Tuple.Create(false, (string)null, (UIElement)null);
            }
        }
        #endregion
    }
}
