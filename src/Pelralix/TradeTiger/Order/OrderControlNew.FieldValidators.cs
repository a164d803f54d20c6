/*
 * Checks the order-entry form before an order goes out, with one method each for quantity, price,
 * trigger values, validity and account settings. Each method reads CurrentOrder plus a few
 * on-screen controls, runs its checks in a fixed order and returns at the first failure. A failure
 * is a tuple of false, a resource message and the UIElement tied to that check. Success is always
 * (true, null, null). Any exception is logged and comes back as (false, null, null), a failure
 * with no message and no element, so callers cannot treat a null message as success.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Commodity;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Applies disclosed-quantity rules that differ by exchange. For NCOMM it also checks the
        /// expiry date picker, but only when a disclosed quantity is present.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidateQuantity()
        {
            try
            {
                // A disclosed quantity of zero or less skips every rule below, so the method
                // succeeds at once.
                if (CurrentOrder.DisclosedQty > 0)
                {
                    switch (CurrentOrder.Exchange)
                    {
                        case Exchange.NF:
                        case Exchange.BF:
                            // Disclosed quantity must be at least a tenth of the order quantity, a
                            // whole multiple of LotSize, and no larger than the quantity. Example:
                            // Quantity 1000, LotSize 25: 75 fails because 1000 / 10 = 100 > 75,
                            // while 100 passes (100 % 25 = 0 and 100 <= 1000).
                            if (CurrentOrder.Quantity / 10 > CurrentOrder.DisclosedQty || (CurrentOrder.DisclosedQty % LotSize) > 0 || CurrentOrder.DisclosedQty > CurrentOrder.Quantity)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, string.Format(String_Resources.WarnCheckOrderQtyMsg, Environment.NewLine), cf);
                            }
                            break;
                        case Exchange.NCOMM:
                            // For NCOMM the floor is a quarter of the quantity, computed in double
                            // so fractions are kept. Example: Quantity 10 gives 2.5, so with
                            // LotSize 1 a disclosed quantity of 2 fails and 3 passes.
                            double mamart_price = Convert.ToDouble(CurrentOrder.Quantity.ToString()) / 4d;
                            if (mamart_price > Convert.ToDouble(CurrentOrder.DisclosedQty.ToString()) || CurrentOrder.DisclosedQty % LotSize > 0 || CurrentOrder.DisclosedQty > CurrentOrder.Quantity)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, string.Format(String_Resources.WarnCheckOrderLotSizeMsg, Environment.NewLine), cf);
                            }
                            // The date checks run only while DtPicker is visible. A hidden picker
                            // skips them entirely.
                            if (DtPicker.Visibility == Visibility.Visible)
                            {
                                DateTime dtToday = Convert.ToDateTime(DtPicker.EditValue);
                                // The picked date is formatted with Constants.HolidayDateFormat
                                // and upper-cased before the holiday lookup. A holiday is checked
                                // before any picker validation error, so it wins when both apply.
                                if (CommonFunctions.IsHoliday(CurrentOrder.Exchange.ToString(), dtToday.ToString(Constants.HolidayDateFormat).ToUpper()))
                                {
                                    return Tuple.Create<bool, string, UIElement>(false, String_Resources.DateExpiryWeekWarn, DtPicker);
                                }
                                if (DtPicker.HasValidationError)
                                {
                                    return Tuple.Create<bool, string, UIElement>(false, String_Resources.CheckExpiryDtWarn, DtPicker);
                                }
                            }
                            break;
                        default:
                            // The default branch uses the same tenth, lot and upper-bound rule as
                            // NF/BF, but reports the equity-specific message.
                            if (CurrentOrder.Quantity / 10 > CurrentOrder.DisclosedQty || (CurrentOrder.DisclosedQty % LotSize) > 0 || CurrentOrder.DisclosedQty > CurrentOrder.Quantity)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, string.Format(String_Resources.WarnCheckOrderQtyEquityMsg, Environment.NewLine), cf);
                            }
                            break;
                    }
                }
                return Tuple.Create(true, (String)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                // The failure result carries no message, so the exception detail appears only in
                // the log.
                TSLogger.Error(GeneralEvents.Reference, "ValidateQuantity", ex.Message + ", " + ex.StackTrace);
                return Tuple.Create<bool, string, UIElement>(false, null, null);
            }
        }
        /// <summary>
        /// Runs price rules in sequence: picker validation, then derivative advanced-order rules,
        /// then commodity advanced-order rules, then NF pre-open, then a tick check by exchange,
        /// and last a tick check by the text of cc. The first failing rule decides the result.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidatePrice()
        {
            try
            {
                // A validation error on cg fails before any exchange-specific rule is looked at.
                if (cg.HasValidationError)
                {
                    return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckPriceMsg, cg);
                }
                if ((Exchange.NF == CurrentOrder.Exchange) || (Exchange.BF == CurrentOrder.Exchange))
                {

                    // The advanced-value rules for NF/BF apply only to Immed orders. Any other
                    // AdvOrderType skips straight to the commodity checks.
                    if (CurrentOrder.AdvOrderType == AdvOrderType.Immed)
                    {
                        if (CurrentOrder.StopLoss > 0
                             || CurrentOrder.Profit_TrailValue > 0
                             || CurrentOrder.TrailingStep > 0
                             || CurrentOrder.TrailingDirection > 0)
                        {
                            // When any stop-loss, profit/trail, trailing-step or
                            // trailing-direction value is set, IsAdvanceOrderAllowed must be true.
                            // The message is tied to the NF or BF scrip control depending on the
                            // exchange.
                            if (!CommonFunctions.IsAdvanceOrderAllowed())
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnAdvOrderTimeMsg, CurrentOrder.Exchange == Exchange.NF ? cmbLookUpEditScripNF : cmbLookUpEditScripBF);
                            }
                        }
                        // This is the same four-value test as above, kept as a flag for the
                        // scrip-validity rule that follows.
                        bool hasAdvanceValues = CurrentOrder.StopLoss > 0
                             || CurrentOrder.Profit_TrailValue > 0
                             || CurrentOrder.TrailingStep > 0
                             || CurrentOrder.TrailingDirection > 0;
                        // The scrip is looked up by exchange name and token even when
                        // hasAdvanceValues is true. It is dereferenced only in the branch below,
                        // and a null result there would throw into the catch.
                        ScripMaster tempObj = (ScripMaster)SM.GetScripInfoByToken(CurrentOrder.Exchange.ToString(), CurrentOrder.Token);
                        if (!hasAdvanceValues)
                        {
                            // With no advanced values set, an invalid scrip fails with the NFO
                            // stop-loss/target range message.
                            if (!tempObj.IsValid)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnNFOOrderSlTgRange, CurrentOrder.Exchange == Exchange.NF ? cmbLookUpEditScripNF : cmbLookUpEditScripBF);
                            }
                        }
                    }
                }
                // For NCOMM/BCOMM, a profit/trail value or trailing direction needs a positive
                // limit price. Zero or negative prices fail.
                if (Exchange.NCOMM == CurrentOrder.Exchange || Exchange.BCOMM == CurrentOrder.Exchange)
                {
                    if (CurrentOrder.Profit_TrailValue > 0 || CurrentOrder.TrailingDirection > 0)
                    {
                        if (CurrentOrder.OrderPrice <= 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnAdvOrderPriceMsg, cg);
                        }
                    }
                }
                // This is a second, separate commodity rule. Any advanced value combined with
                // ProductType.LE fails, whatever the price.
                if (Exchange.NCOMM == CurrentOrder.Exchange || Exchange.BCOMM == CurrentOrder.Exchange)
                {
                    if (CurrentOrder.StopLoss > 0
                         || CurrentOrder.Profit_TrailValue > 0
                         || CurrentOrder.TrailingStep > 0
                         || CurrentOrder.TrailingDirection > 0)
                    {
                        if (CurrentOrder.ProductType == ProductType.LE)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnDayOrderSlTgRange, cg);
                        }
                    }
                }
                if (CurrentOrder.Exchange == Exchange.NF)
                {
                    // If the market-status map has no NF entry, the pre-open rule is skipped
                    // rather than failed.
                    if (MarketData.MarketStatus.ContainsKey(Constants.ExCode.NF))
                    {
                        if (MarketData.MarketStatus[Constants.ExCode.NF] == Constants.Status.PreOpen)
                        {
                            // During NF pre-open, a price of zero or less is rejected.
                            if (CurrentOrder.OrderPrice <= 0m)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnPreOpenPriceMsg, cg);
                            }
                        }
                    }
                }
                // tickResult is reused by both switches below. The element it carries, not a fixed
                // control, becomes the failure element.
                Tuple<bool, UIElement> tickResult;
                switch (CurrentOrder.Exchange)
                {
                    case Exchange.NSE:
                    case Exchange.BSE:
                        // Cash-segment exchanges check against ar.TickSize as is, while NF/BF
                        // below use Constants.DefaultTickSize.
                        tickResult = ValidateTickMultiple(ar.TickSize);
                        if (!tickResult.Item1)
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, tickResult.Item2);
                        break;
                    case Exchange.NF:
                    case Exchange.BF:
                        tickResult = ValidateTickMultiple(Convert.ToDecimal(Constants.DefaultTickSize));
                        if (!tickResult.Item1)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, tickResult.Item2);
                        }
                        break;
                    case Exchange.NCOMM:
                    case Exchange.BCOMM:
                        // Commodity ticks are scaled down by 100 before the decimal modulus, and a
                        // zero price or trigger always passes. Example: TickSize 5 gives 0.05. A
                        // price of 100.03 leaves 0.03 and fails, while 100.05 passes. A zero
                        // TickSize makes the modulus throw, which ends in the catch.
                        if (CurrentOrder.OrderPrice % (ar.TickSize / 100m) != 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, cg);
                        }
                        if (CurrentOrder.TriggerValue % (ar.TickSize / 100m) != 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, ch);
                        }
                        break;
                    case Exchange.NCD:
                    case Exchange.BCD:
                        // Currency ticks are scaled by 10000 instead. Example: TickSize 25 gives
                        // 0.0025. A price of 82.1250 passes, while 82.1260 leaves 0.0010 and
                        // fails.
                        if (CurrentOrder.OrderPrice % (ar.TickSize / 10000m) != 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, cg);
                        }
                        if (CurrentOrder.TriggerValue % (ar.TickSize / 10000m) != 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, ch);
                        }
                        // For currency exchanges, a positive trigger cannot be combined with a
                        // disclosed quantity.
                        if (CurrentOrder.TriggerValue > 0m)
                        {
                            if (CurrentOrder.DisclosedQty > 0)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckDisclosedQtySLMsg, cf);
                            }
                        }
                        // For currency exchanges, any advanced value needs a positive limit price.
                        if (CurrentOrder.StopLoss > 0
                             || CurrentOrder.Profit_TrailValue > 0
                             || CurrentOrder.TrailingStep > 0
                             || CurrentOrder.TrailingDirection > 0)
                        {
                            if (CurrentOrder.OrderPrice <= 0m)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnAdvOrderPriceMsg, cg);
                            }
                        }
                        break;
                    default:
                        break;
                }

                // This second switch ignores the exchange, so an order must also pass the
                // default-tick rule chosen by the text of cc. Text other than the four listed adds
                // no check.
                switch (cc.Text)
                {
                    case "SL":
                        // "SL" goes through ValidateTickMultiple with the default tick, so the
                        // failing element comes from that method.
                        tickResult = ValidateTickMultiple(Convert.ToDecimal(Constants.DefaultTickSize));
                        if (!tickResult.Item1)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, tickResult.Item2);
                        }
                        break;
                    case "Limit":
                    case "LTSL":
                    case "LTP":
                        // Limit, LTSL and LTP check both price and trigger against the default
                        // tick. A zero trigger passes because 0 % x is 0.
                        if (CurrentOrder.OrderPrice % Convert.ToDecimal(Constants.DefaultTickSize) != 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, cg);
                        }
                        if (CurrentOrder.TriggerValue % Convert.ToDecimal(Constants.DefaultTickSize) != 0m)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckTickerValueMsg, ch);
                        }
                        break;
                    default:
                        break;
                }
                return Tuple.Create(true, (String)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                TSLogger.Error(GeneralEvents.Reference, "ValidatePrice", ex.Message + ", " + ex.StackTrace);
                return Tuple.Create<bool, string, UIElement>(false, null, null);
            }
        }
        /// <summary>
        /// Checks how the trigger relates to price, side, disclosed quantity and advanced values,
        /// in that order.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidateSLTGValues()
        {
            try
            {
                // The side check needs both trigger and price to be nonzero. A market order with a
                // trigger skips it.
                if (CurrentOrder.TriggerValue != 0m)
                {
                    if (CurrentOrder.OrderPrice != 0m)
                    {
                        switch (CurrentOrder.BuySellType)
                        {
                            case BuySellType.Buy:
                                // A buy must have a price at or above the trigger. Example:
                                // trigger 101 with price 100 fails, while price 101 or 102 passes.
                                if (CurrentOrder.OrderPrice < CurrentOrder.TriggerValue)
                                {
                                    return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnSlStopLossMsg, ch);
                                }
                                break;
                            case BuySellType.Sell:
                                // A sell must have a price at or below the trigger. Other
                                // BuySellType values fall through with no side check.
                                if (CurrentOrder.OrderPrice > CurrentOrder.TriggerValue)
                                {
                                    return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnSlSellTriggerMsg, ch);
                                }
                                break;
                        }
                    }
                }
                if (CurrentOrder.TriggerValue > 0m)
                {
                    // A positive trigger rules out any disclosed quantity, on every exchange.
                    if (CurrentOrder.DisclosedQty > 0)
                    {
                        return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckDisclosedQtySLMsg, cf);
                    }
                }
                if (CurrentOrder.TriggerValue > 0m)
                {
                    if (CurrentOrder.OrderPrice <= 0m)
                    {
                        // A triggered order with no positive price is rejected only on derivative
                        // exchanges, and only when an advanced value is set. Elsewhere it passes.
                        if (CommonFunctions.IsDerivativeExchange(CurrentOrder.Exchange))
                        {
                            if (CurrentOrder.StopLoss > 0
                                 || CurrentOrder.Profit_TrailValue > 0
                                 || CurrentOrder.TrailingStep > 0
                                 || CurrentOrder.TrailingDirection > 0)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnAdvOrderTriggerMsg, ch);
                            }
                        }
                    }
                }
                return Tuple.Create(true, (String)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                TSLogger.Error(GeneralEvents.Reference, "ValidateSLTGValues", ex.Message + ", " + ex.StackTrace);
                return Tuple.Create<bool, string, UIElement>(false, null, null);
            }
        }
        /// <summary>
        /// Checks the validity choice. Date validity has its own ordered rules, while every other
        /// validity checks the picker only when it is visible, with a BCOMM BI exception.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidateOrderValidity()
        {
            try
            {
                DateTime dt_selDate;
                switch (CurrentOrder.OrderValidity)
                {
                    case OrderValidity.Date:
                        // The order of these checks sets which message the user sees: picker error
                        // first, then empty text, then product type, then holiday.
                        if (DtPicker.HasValidationError)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.EmptyValidityDate, DtPicker);
                        }
                        if (string.IsNullOrEmpty(DtPicker.Text))
                        {
                            return Tuple.Create<bool, string, UIElement>(false, string.Format(String_Resources.InvalidMsgValidity, OrderValidity.Date.ToString()), DtPicker);
                        }
                        // A date validity is refused for ProductType.LE even when the date itself
                        // is fine, and the date is never parsed in that case.
                        if (CurrentOrder.ProductType == ProductType.LE)
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckOBValidity, cu);
                        }

                        // A holiday here gives the validity-date message, while the default branch
                        // below gives the expiry-week message for the same condition.
                        dt_selDate = Convert.ToDateTime(DtPicker.EditValue);
                        if (CommonFunctions.IsHoliday(CurrentOrder.Exchange.ToString(), dt_selDate.ToString(Constants.HolidayDateFormat).ToUpper()))
                        {
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnCheckValidityDate, DtPicker);
                        }
                        break;
                    default:
                        // For BCOMM with BI validity, a selection in cv is enough. The break
                        // leaves the switch with success and skips the picker checks below.
                        if ((CurrentOrder.Exchange == Exchange.BCOMM) && (CurrentOrder.OrderValidity == OrderValidity.BI))
                        {
                            if (cv.SelectedIndex >= 0)
                            {
                                break;
                            }
                            return Tuple.Create<bool, string, UIElement>(false, String_Resources.CheckExpiryDtWarn, cv);
                        }
                        // For other validities the picker is checked only when visible. A hidden
                        // picker means the validity passes with no date checks.
                        if (DtPicker.Visibility == Visibility.Visible)
                        {
                            if (DtPicker.HasValidationError)
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.CheckExpiryDtWarn, DtPicker);
                            }
                            if (string.IsNullOrEmpty(DtPicker.Text))
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.InvalidValidityDate, DtPicker);
                            }
                            dt_selDate = Convert.ToDateTime(DtPicker.EditValue);
                            if (CommonFunctions.IsHoliday(CurrentOrder.Exchange.ToString(), dt_selDate.ToString(Constants.HolidayDateFormat).ToUpper()))
                            {
                                return Tuple.Create<bool, string, UIElement>(false, String_Resources.DateExpiryWeekWarn, DtPicker);
                            }
                        }
                        break;
                }
                return Tuple.Create(true, (String)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                TSLogger.Error(GeneralEvents.Reference, "ValidateOrderValidity", ex.Message + ", " + ex.StackTrace);
                return Tuple.Create<bool, string, UIElement>(false, null, null);
            }
        }
        /// <summary>
        /// Checks that the account field matching the trading mode is filled in. Only one of client
        /// code or demat account is checked, never both.
        /// </summary>
        private Tuple<bool, string, UIElement> ValidateTransactionSettings()
        {
            try
            {
                // Client code is required when preferences are loaded with advanced orders on, or
                // for a dealer whose bq is nonzero. If preferences are not loaded, only the dealer
                // condition can select this branch.
                if ((UserPreferences.IsLoaded && UserPreferences.Current.IsAdvanceOrderEnabled)
                    || (Constants.CurrentUserType == Constants.User.Dealer && bq != 0))
                {
                    if (string.IsNullOrEmpty(CurrentOrder.ClientCode))
                    {
                        return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnEmptySelectionMsg, cr);
                    }
                }
                else if (string.IsNullOrEmpty(CurrentOrder.DematAccount))
                {
                    // An empty demat account fails only on NSE and BSE. On every other exchange it
                    // passes.
                    if (CurrentOrder.Exchange == Exchange.NSE || CurrentOrder.Exchange == Exchange.BSE)
                    {
                        return Tuple.Create<bool, string, UIElement>(false, String_Resources.WarnEmptySelectionMsg, cq);
                    }
                }
                return Tuple.Create(true, (String)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                // The method is named in the log entry so the failing validator can be found,
                // since the caller gets no message.
                TSLogger.Error(GeneralEvents.Reference, "ValidateTransactionSettings", ex.Message + ", " + ex.StackTrace);
                return Tuple.Create<bool, string, UIElement>(false, null, null);
            }
        }
    }
}
