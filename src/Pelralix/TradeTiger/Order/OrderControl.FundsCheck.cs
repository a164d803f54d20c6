/*
 * Validates an order-entry form before an order is placed and returns whether the order may
 * proceed. The checks run in a fixed sequence: session, mandatory fields, quantity, per-exchange
 * lot rules, disclosed quantity, limit price, tick size, trigger price, validity date, customer
 * ID, and then two further checks in other methods. Each failing check shows a warning, usually
 * moves focus to the control at fault, and returns false at once, so the user sees only the first
 * problem. Along the way the method writes DisclosedQuantity, and sometimes OrderPrice and
 * TriggerPrice, on the shared objOrder. It can also change the form itself by rounding the
 * quantity, switching a zero price to "Market Price" or filling a blank trigger price. Any
 * exception is logged and treated as a failed check.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.LookUp;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Pelralix.TradeTiger.TS.Equity;
using static Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true only when every check below passes. A false result can leave the form and
        /// objOrder partly updated, because values are written as each check is passed. The order
        /// of steps matters: DisclosedQuantity is stored in the disclosed-quantity block and read
        /// later by the trigger and disclosed-quantity checks, and a blank trigger box is filled
        /// before it is parsed.
        /// </summary>
        private bool IsOrderStockFundsAvailabilityCheck()
        {
            try
            {
                // This check comes before any control is read, so no field is validated while
                // SessionID is 0.
                if (Constants.SessionID == 0)
                {
                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ApplicationIsNotReadyForOrder"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    return false;
                }
                // CheckMandatoryFields supplies the text placed into the message format. This is
                // the only failure path that also calls ClearOrderEntry, so the entry is reset
                // rather than kept for correction.
                if (!AreMandatoryFieldsFilled())
                {
                    CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("MandFieldsError"), CheckMandatoryFields(), System.Environment.NewLine), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    ClearOrderEntry();
                    return false;
                }
                // Binding validation errors on the quantity control are reported before its text
                // is parsed.
                if (Validation.GetHasError(UIOrderQty))
                {
                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("QuantityError"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    CommonFunctions.SetFocus(UIOrderQty);
                    return false;
                }
                // Text made only of spaces counts as empty here.
                if (UIOrderQty.Text.Trim().Length <= 0)
                {
                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("QuantityRequired"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    CommonFunctions.SetFocus(UIOrderQty);
                    return false;
                }
                // A failed TryParse leaves orderQuantity at 0, so non-integer text such as "1.5"
                // or "abc" gets the same "cannot be zero" message as an actual 0.
                long orderQuantity = 0;
                long.TryParse(UIOrderQty.Text, out orderQuantity);
                if (orderQuantity == 0)
                {
                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("QuantityCanNotbeZero"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    CommonFunctions.SetFocus(UIOrderQty);
                    return false;
                }

                // The exchange is read from SelectedValue. When nothing is selected it is null,
                // matches no branch, and the lot checks are skipped.
                string exchange = cmbExchange.SelectedValue?.ToString();
                decimal multiplier;
                if (exchange == "NSE" || exchange == "1101")
                {
                    // A multiplier of zero or less is replaced by 1. The modulo below then never
                    // divides by zero, and any whole quantity passes.
                    multiplier = Functions.ConvertToDecimal(GetMultiplier());
                    if (multiplier <= decimal.Zero)
                    {
                        multiplier = decimal.One;
                    }
                    // Worked example with multiplier 50: quantity 120 leaves remainder 20, so the
                    // message offers 100 or 150 and the box is set to 100. Quantity 30 rounds down
                    // to 0, so the box is set to 50. Either way the method returns false, and the
                    // user must submit the corrected value again. This step uses the control's
                    // decimal Value, not the text parsed above.
                    decimal remainder = UIOrderQty.Value % multiplier;
                    if (remainder != decimal.Zero)
                    {
                        decimal RoundDownValue = UIOrderQty.Value - remainder;
                        decimal RoundUpValue = UIOrderQty.Value + (multiplier - remainder);
                        if (RoundDownValue <= decimal.Zero)
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("OrderQtyLimitError1"), multiplier.ToString(), "."), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            UIOrderQty.Value = multiplier;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("OrderQtyLimitError2"), RoundDownValue.ToString(), RoundUpValue.ToString(), "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            UIOrderQty.Value = RoundDownValue;
                        }
                        CommonFunctions.SetFocus(UIOrderQty);
                        return false;
                    }
                }
                else if (exchange == "440" || exchange == "1001" || exchange == strHolidayCheckExchange || exchange == strLotExchangeCode)
                {
                    // This is the same round-to-multiple rule as the branch above. Only the
                    // message differs when the quantity is below one multiple.
                    multiplier = Functions.ConvertToDecimal(GetMultiplier());
                    if (multiplier <= decimal.Zero)
                    {
                        multiplier = decimal.One;
                    }
                    decimal NoOfLotsRemainder = UIOrderQty.Value % multiplier;
                    if (NoOfLotsRemainder != decimal.Zero)
                    {
                        decimal RoundDownValue = UIOrderQty.Value - NoOfLotsRemainder;
                        decimal RoundUpValue = UIOrderQty.Value + (multiplier - NoOfLotsRemainder);
                        if (RoundDownValue <= decimal.Zero)
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("ErrorBSECommodityLot"), multiplier.ToString(), "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            UIOrderQty.Value = multiplier;
                        }
                        else
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("OrderQtyLimitError2"), RoundDownValue.ToString(), RoundUpValue.ToString(), "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            UIOrderQty.Value = RoundDownValue;
                        }
                        CommonFunctions.SetFocus(UIOrderQty);
                        return false;
                    }
                }
                else if (exchange == strCurrencyExchangeCode)
                {
                    // The scrip is looked up under the exchange's master key followed by the
                    // basket text. The check fails when no record is found or it has no ScripName.
                    CurrencyScripMaster currencyScrip = (CurrencyScripMaster)Functions.GetScripMaster(strCurrencyMasterKey, string.Concat(Functions.GetMasterKey(cmbExchange.SelectedValue.ToString()), cmbBasket.Text));
                    // A record that exists but has a null ScripName is rejected the same way as a
                    // missing record.
                    if (currencyScrip == null || currencyScrip.ScripName == null)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ErrorCurrencyScripNotFound"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(cmbBasket);
                        return false;
                    }
                }
                else if (exchange == "5112")
                {
                    // A match blocks the order. If any index in NCIndexMaster has the customer's
                    // nFocusIndexID, the order is refused. Count() scans every value in the
                    // collection.
                    if (MarketData.NCIndexMaster.Values.Where(x => x.INDEXIDNUM == Constants.ObjCustomerInfo.nFocusIndexID).Count() > 0)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ErrorNotASuitableIndex"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(cmbBasket);
                        return false;
                    }
                }
                else if (exchange == "5113")
                {
                    // This repeats the rule above against BCIndexMaster.
                    if (MarketData.BCIndexMaster.Values.Where(x => x.INDEXIDNUM == Constants.ObjCustomerInfo.nFocusIndexID).Count() > 0)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ErrorNotASuitableIndex"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(cmbBasket);
                        return false;
                    }
                }

                // A disclosed quantity is validated only when the box is non-blank and not equal
                // to strZeroValue. Otherwise DisclosedQuantity is set to 0 in the else branch.
                if (UIDisclosedQty.Text.Trim().Length > 0 && UIDisclosedQty.Text != strZeroValue)
                {
                    exchange = cmbExchange.SelectedValue?.ToString();
                    if (exchange == strHolidayCheckExchange || exchange == "440")
                    {
                        // Three conditions fail the disclosed quantity: below a quarter of the
                        // order quantity, not a whole multiple of MarketLot, or above the order
                        // quantity. The quarter uses double division, so it is exact. With
                        // quantity 1000 and MarketLot 1, a disclosed quantity of 200 fails (250 >
                        // 200) and 250 passes. Text that Convert.ToInt64 cannot parse throws, and
                        // the catch block handles it.
                        if (Convert.ToDouble(UIOrderQty.Text) / 4d > Convert.ToDouble(UIDisclosedQty.Text) || (Convert.ToInt64(UIDisclosedQty.Text) % MarketLot) > 0 || Convert.ToInt64(UIDisclosedQty.Text) > Convert.ToInt64(UIOrderQty.Text))
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("NSEEQmsg1"), System.Environment.NewLine, "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(UIDisclosedQty);
                            return false;
                        }
                        // This holiday check always uses strHolidayCheckExchange rather than the
                        // selected exchange. The date is formatted with strHolidayDateFormat and
                        // converted to Int64, so that format must produce digits only.
                        if (dtValidityDate.Visibility == Visibility.Visible && dtValidityDate.SelectedDate.HasValue)
                        {
                            // A visible picker with no date skips this check. The validity
                            // checks further down report the missing date.
                            DateTime validityDate = dtValidityDate.SelectedDate.Value;
                            if (Functions.IsExchangeHoliday(strHolidayCheckExchange, Convert.ToInt64(validityDate.ToString(strHolidayDateFormat))))
                            {
                                CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateHoliday"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                CommonFunctions.SetFocus(dtValidityDate);
                                return false;
                            }
                        }
                        // Here a binding error on the date picker fails the check even when no
                        // date is selected.
                        if (Validation.GetHasError(dtValidityDate))
                        {
                            CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateInvalid"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(dtValidityDate);
                            return false;
                        }
                    }
                    else if (exchange == "NSE" || exchange == "1101")
                    {
                        // The one-tenth minimum uses integer division, so it truncates. With
                        // quantity 1005 the minimum is 100, and a disclosed quantity of 100 passes
                        // when MarketLot divides it.
                        if (Convert.ToInt64(UIOrderQty.Text) / 10 > Convert.ToInt64(UIDisclosedQty.Text) || (Convert.ToInt64(UIDisclosedQty.Text) % MarketLot) > 0 || Convert.ToInt64(UIDisclosedQty.Text) > Convert.ToInt64(UIOrderQty.Text))
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("BSEEQmsg1"), System.Environment.NewLine, "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(UIDisclosedQty);
                            return false;
                        }
                    }
                    else if (exchange == strCurrencyExchangeCode2)
                    {
                        // The one-tenth here is computed in double from a decimal, so fractions
                        // are kept. With quantity 1005 the minimum is 100.5, so 100 fails and 101
                        // is the smallest whole value that passes the first condition.
                        if (Convert.ToDouble(Convert.ToDecimal(UIOrderQty.Text)) / 10d > Convert.ToInt64(UIDisclosedQty.Text) || (Convert.ToInt64(UIDisclosedQty.Text) % MarketLot) > 0 || Convert.ToInt64(UIDisclosedQty.Text) > Convert.ToInt64(UIOrderQty.Text))
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("DisclosedOrderQtyErrorMsgNFO1"), System.Environment.NewLine, "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(UIDisclosedQty);
                            return false;
                        }
                    }
                    else
                    {
                        // Every other exchange, including a null selection, uses the truncating
                        // one-tenth rule with the NFO message.
                        if (Convert.ToInt64(UIOrderQty.Text) / 10 > Convert.ToInt64(UIDisclosedQty.Text) || (Convert.ToInt64(UIDisclosedQty.Text) % MarketLot) > 0 || Convert.ToInt64(UIDisclosedQty.Text) > Convert.ToInt64(UIOrderQty.Text))
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Format(ResourceOrderManager.GetString("DisclosedOrderQtyErrorMsgNFO1"), System.Environment.NewLine, "."), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(UIDisclosedQty);
                            return false;
                        }
                    }
                    // The value is stored only after all three conditions pass.
                    objOrder.DisclosedQuantity = Convert.ToInt64(UIDisclosedQty.Text);
                }
                else
                {
                    objOrder.DisclosedQuantity = 0;
                }

                // Binding errors on the limit price are reported before its text is converted.
                if (Validation.GetHasError(txtOrderLimitPrice))
                {
                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("LimitPriceCheck"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    CommonFunctions.SetFocus(txtOrderLimitPrice);
                    return false;
                }
                // Text that converts to zero turns the order into a market order. Both
                // objOrder.OrderPrice and the box are set to "Market Price", and later checks
                // compare the box against strMarketPriceKey. Text that is neither "Market Price"
                // nor a number throws in Convert.ToSingle, and the catch block handles it.
                if (txtOrderLimitPrice.Text != ("Market Price") && Convert.ToSingle(txtOrderLimitPrice.Text) == 0f)
                {
                    objOrder.OrderPrice = ("Market Price");
                    txtOrderLimitPrice.Text = ("Market Price");
                }
                if (string.Compare(cmbExchange.SelectedValue.ToString(), "NSE") == 0)
                {
                    // IndexOf must be greater than 0, so a series string only counts when it
                    // appears after the first character of the symbol. A match at position 0 is
                    // ignored. For these series, a market price is refused.
                    if (txtNSESymbol.Text.IndexOf(strRestrictedSeries1) > 0 || txtNSESymbol.Text.IndexOf(strRestrictedSeries2) > 0 || txtNSESymbol.Text.IndexOf(strRestrictedSeries3) > 0 || txtNSESymbol.Text.IndexOf(strRestrictedSeries4) > 0)
                    {
                        if (string.Compare(txtOrderLimitPrice.Text.Trim().ToUpper(), strMarketPriceKey) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("MarketOrderNotAllowed"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(txtOrderLimitPrice);
                            return false;
                        }
                    }
                }
                if (string.Compare(cmbExchange.SelectedValue.ToString(), "1101") == 0)
                {
                    // This is the same restricted-series rule as above, applied to txtBSESymbol
                    // for exchange "1101".
                    if (txtBSESymbol.Text.IndexOf(strRestrictedSeries1) > 0 || txtBSESymbol.Text.IndexOf(strRestrictedSeries2) > 0 || txtBSESymbol.Text.IndexOf(strRestrictedSeries3) > 0 || txtBSESymbol.Text.IndexOf(strRestrictedSeries4) > 0)
                    {
                        if (string.Compare(txtOrderLimitPrice.Text.Trim().ToUpper(), strMarketPriceKey) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("MarketOrderNotAllowed"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(txtOrderLimitPrice);
                            return false;
                        }
                    }
                }

                // The tick-size block compares the combo box's displayed Text, while the earlier
                // blocks compare SelectedValue. A branch below runs only when the displayed text
                // equals the listed value.
                string exchangeText = cmbExchange.Text;
                if (exchangeText == "5112")
                {
                    // The scrip key is strNseIndexMasterKey followed by the basket text. When no
                    // scrip is found the tick check is skipped, and on failure focus is not moved.
                    CashScripMaster scrip = (CashScripMaster)Functions.GetScripMaster(strNseIndexMasterKey, string.Concat(strNseIndexMasterKey, cmbBasket.Text));
                    if (scrip != null && !IsValidTickSize(scrip.TickSize))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return false;
                    }
                }
                else if (exchangeText == "5113")
                {
                    CashScripMaster scrip = (CashScripMaster)Functions.GetScripMaster(strBseIndexMasterKey, string.Concat(strBseIndexMasterKey, cmbBasket.Text));
                    if (scrip != null && !IsValidTickSize(scrip.TickSize))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return false;
                    }
                }
                else if (exchangeText == "NSE")
                {
                    // This branch validates with the parsed strDefaultTickSize instead of a
                    // scrip-specific tick.
                    if (!IsValidTickSize(Convert.ToDecimal(strDefaultTickSize)))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        return false;
                    }
                }
                else if (exchangeText == strHolidayCheckExchange || exchangeText == "440" || exchangeText == strLotExchangeCode || exchangeText == "1001")
                {
                    // The configured tick is divided by 100. A configured value of 5 would give
                    // 0.05, so a price of 100.05 passes and 100.03 fails with remainder 0.03.
                    // Decimal modulo is exact, so there is no floating-point tolerance to
                    // consider.
                    decimal tickSize = Convert.ToDecimal(strTickSize) / 100;
                    if (txtOrderLimitPrice.Value % tickSize != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtOrderLimitPrice);
                        return false;
                    }
                    // The trigger price must also be a multiple of the tick. An empty or zero
                    // trigger passes, since 0 modulo any tick is 0.
                    if (txtTrigPrice.Value % tickSize != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtTrigPrice);
                        return false;
                    }
                }
                else if (exchangeText == strTickExchangeCode || exchangeText == strTickExchangeCode2 || exchangeText == "1101")
                {
                    // This branch uses the default tick size unscaled for both the limit and the
                    // trigger price.
                    decimal tickSize = Convert.ToDecimal(strDefaultTickSize);
                    if (txtOrderLimitPrice.Value % tickSize != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtOrderLimitPrice);
                        return false;
                    }
                    if (txtTrigPrice.Value % tickSize != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtTrigPrice);
                        return false;
                    }
                }
                else if (exchangeText == strCurrencyExchangeCode || exchangeText == strCurrencyExchangeCode2)
                {
                    // The configured tick is divided by 10000, so a configured value of 1 would
                    // give 0.0001.
                    decimal tickSize = Convert.ToDecimal(strTickSize) / 10000;
                    if (txtOrderLimitPrice.Value % tickSize != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtOrderLimitPrice);
                        return false;
                    }
                    if (txtTrigPrice.Value % tickSize != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtTrigPrice);
                        return false;
                    }
                    // In this branch the trigger-with-disclosed-quantity rule is checked here,
                    // before the fixed trigger tick below. A currency order breaking both rules
                    // therefore reports this one.
                    if (Convert.ToSingle(txtTrigPrice.Text) > 0f && objOrder.DisclosedQuantity > 0)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("DisclosedQtyWithTriggerError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(UIDisclosedQty);
                        return false;
                    }
                    // The trigger price must also be a whole multiple of 0.0025. For example,
                    // 82.0025 passes and 82.001 fails.
                    if (txtTrigPrice.Value % 0.0025m != decimal.Zero)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("TriggerTickSizeError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(txtTrigPrice);
                        return false;
                    }
                    // This is the restricted-series rule again, applied to the basket text. As
                    // above, a match at position 0 does not count.
                    if (cmbBasket.Text.IndexOf(strRestrictedSeries1) > 0 || cmbBasket.Text.IndexOf(strRestrictedSeries2) > 0 || cmbBasket.Text.IndexOf(strRestrictedSeries3) > 0 || cmbBasket.Text.IndexOf(strRestrictedSeries4) > 0)
                    {
                        if (string.Compare(txtOrderLimitPrice.Text.Trim().ToUpper(), strMarketPriceKey) == 0)
                        {
                            CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("MarketOrderNotAllowed"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            CommonFunctions.SetFocus(txtOrderLimitPrice);
                            return false;
                        }
                    }
                }

                // A blank trigger box is replaced with strZeroValue so the conversions that follow
                // can parse it. The box text itself is changed.
                if (string.IsNullOrEmpty(txtTrigPrice.Text))
                {
                    txtTrigPrice.Text = strZeroValue;
                }
                // TriggerPrice is written to objOrder only when the trigger is nonzero and the
                // limit is not a market price. Otherwise objOrder keeps whatever trigger value it
                // already had.
                if (Convert.ToSingle(txtTrigPrice.Text) != 0f)
                {
                    if (txtOrderLimitPrice.Text.ToUpper() != strMarketPriceKey)
                    {
                        objOrder.TriggerPrice = txtTrigPrice.Text;
                        // Index 0 requires limit ≥ trigger. For example, limit 100 with trigger
                        // 101 fails with SLBuyErrorMsg. Index 1 requires limit ≤ trigger. Any
                        // other index skips this check.
                        switch (cmbTrading.SelectedIndex)
                        {
                            case 0:
                                if (Convert.ToDecimal(txtOrderLimitPrice.Text) < Convert.ToDecimal(objOrder.TriggerPrice))
                                {
                                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("SLBuyErrorMsg"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    CommonFunctions.SetFocus(txtTrigPrice);
                                    return false;
                                }
                                break;
                            case 1:
                                if (Convert.ToDecimal(txtOrderLimitPrice.Text) > Convert.ToDecimal(objOrder.TriggerPrice))
                                {
                                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("SLSellErrorMsg"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                                    CommonFunctions.SetFocus(txtTrigPrice);
                                    return false;
                                }
                                break;
                        }
                    }
                }

                // A null validity fails silently: no message is shown and focus is not moved.
                if (cmbValidity.SelectedValue == null)
                {
                    return false;
                }
                string validity = cmbValidity.SelectedValue.ToString();
                // The two date-based validities need a date, must not use
                // strProductTypeWithoutValidity, and must not fall on a holiday of the selected
                // exchange. Focus goes to the grid first, so the date picker within it can receive
                // focus.
                if (validity == strDateValidity1 || validity == strDateValidity2)
                {
                    CommonFunctions.SetFocus(grdValidity);
                    if (string.IsNullOrEmpty(dtValidityDate.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateRequired"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(dtValidityDate);
                        return false;
                    }
                    if (cmbProductType.Text == strProductTypeWithoutValidity)
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityProductTypeError"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(cmbValidity);
                        return false;
                    }
                    // The text was checked above as non-empty. SelectedDate is read directly here.
                    DateTime validityDate = dtValidityDate.SelectedDate.Value;
                    if (Functions.IsExchangeHoliday(cmbExchange.SelectedValue?.ToString(), Convert.ToInt64(validityDate.ToString(strHolidayDateFormat))))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateHolidayError"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(dtValidityDate);
                        return false;
                    }
                    if (Validation.GetHasError(dtValidityDate))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateInvalidError"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(dtValidityDate);
                        return false;
                    }
                }
                else if (dtValidityDate.Visibility == Visibility.Visible)
                {
                    CommonFunctions.SetFocus(grdValidity);
                    if (string.IsNullOrEmpty(dtValidityDate.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateMissing"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(dtValidityDate);
                        return false;
                    }
                    DateTime validityDate = dtValidityDate.SelectedDate.Value;
                    if (Functions.IsExchangeHoliday(cmbExchange.SelectedValue?.ToString(), Convert.ToInt64(validityDate.ToString(strHolidayDateFormat))))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateHoliday"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(dtValidityDate);
                        return false;
                    }
                    if (Validation.GetHasError(dtValidityDate))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("ValidityDateInvalid"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(dtValidityDate);
                        return false;
                    }
                }

                // When IsPBLogin is set and the customer has advance orders enabled, a customer ID
                // must be chosen before the order can go through.
                if (Constants.IsPBLogin && Constants.ObjCustomerInfo.IsAdvanceOrderEnabled)
                {
                    if (string.IsNullOrEmpty(cmbPBCustID.Text))
                    {
                        CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("PBCustIDSellError"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                        CommonFunctions.SetFocus(cmbPBCustID);
                        return false;
                    }
                }
                // A trigger price and a disclosed quantity cannot be used together. This check
                // reads the DisclosedQuantity stored above, so an empty box counts as zero.
                if (Convert.ToSingle(txtTrigPrice.Text) > 0f && objOrder.DisclosedQuantity > 0)
                {
                    CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("DisclosedQtyWithTriggerError"), ResourceOrderManager.GetString("Validation"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                    CommonFunctions.SetFocus(UIDisclosedQty);
                    return false;
                }
                // The two external checks run only after every local check has passed. No message
                // is shown here when either returns false.
                if (!ProductTypeCheckBeforePlaceOrder())
                {
                    return false;
                }
                if (!CheckPriceLimitation())
                {
                    return false;
                }
                // This step compares the control's decimal Value with the last traded price in
                // ohlcLtp. It selects by the BUY or SELL text, while the earlier trigger check
                // used SelectedIndex.
                if (txtTrigPrice.Value != decimal.Zero)
                {
                    string tradingText = cmbTrading.Text;
                    if (tradingText == "BUY")
                    {
                        // The Yes/No prompt appears only when the trigger is below the LTP,
                        // because && short-circuits. For example, with LTP 100 and a BUY trigger
                        // of 98, the user is asked. Yes continues, and any other answer fails with
                        // focus on the trigger.
                        if (txtTrigPrice.Value < Convert.ToDecimal(ohlcLtp) && CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("SLBuyHigherErrorMsg"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None) != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            CommonFunctions.SetFocus(txtTrigPrice);
                            return false;
                        }
                    }
                    else if (tradingText == "SELL")
                    {
                        // For SELL, the prompt appears when the trigger is above the LTP. Only a
                        // Yes answer lets the order proceed.
                        if (txtTrigPrice.Value > Convert.ToDecimal(ohlcLtp) && CustomMessageBox.CustomMessageBox.Show(ResourceOrderManager.GetString("SLSellErrorMsg2"), "Order Settings", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning, CustomMessageBox.CustomMessageBox.SetButtonFocus.None) != CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                        {
                            CommonFunctions.SetFocus(txtTrigPrice);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Conversion errors from unparsable text, and any other exception, end up here.
                // They are logged with the message and stack trace and returned as false without
                // any dialog.
                LogError(this, "StockFundsAvailabilityCheck" + ex.Message + ":" + ex.StackTrace);
                return false;
            }
        }
    }
}
