/*
 * Checks the prices entered on the order form before the request goes on, and stops at the first
 * rule that fails by showing a warning and moving focus to a field. ValidateOrderRequest chooses
 * between two rule sets. For order type indexes 1 and 3, OCO orders get target, stop-loss,
 * trailing and stop-loss-limit rules, and orders in a modify status get extra checks. For other
 * order types with the stop-loss box ticked, it checks the cover trigger and cover limit prices.
 * Prices are read straight from the controls' text and compared with each other and with _decLTP,
 * and the buy and sell sides apply opposite bounds. Orders that reach the end go through
 * Validation(), and any exception is logged and counted as a failure.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Pelralix.TradeTiger.Global;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Timers;
using System.Windows.Controls.Primitives;
using Pelralix.TradeTiger.CustomMessageBox;
using DevExpress.Xpf.Grid;
using Constants = Pelralix.TradeTiger.Global.Constants;
using CustomMsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using DevExpress.Xpf.Grid.LookUp;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using Pelralix.TradeTiger.Logger;
using System.Resources;

namespace Pelralix.TradeTiger.Order
{
    public partial class OrderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns false as soon as one rule fails, after showing that rule's warning. It returns
        /// the result of Validation() only when every rule that applies has passed. It returns true
        /// directly when the OCO side text matches neither the buy nor the sell value.
        /// </summary>
        private bool ValidateOrderRequest()
        {
            // Only Validation() or the catch block sets this; every early failure returns directly
            // instead.
            bool orderValidationStatus;
            try
            {
                // Order type indexes 1 and 3 get the target and stop-loss rules. Any other index
                // falls to the cover branch, and only when chkStopLoss is ticked.
                if (cmbOrderType.SelectedIndex == 1 || cmbOrderType.SelectedIndex == 3)
                {
                    if (objOrderDetails.OrderTradeType == Constants.OrderTradeType.OCO)
                    {
                        if (string.IsNullOrEmpty(txtTargetPrice.Text))
                        {
                            txtTargetPrice.Text = DefaultSettings.strDefaultEntryValue;
                        }

                        if (string.IsNullOrEmpty(txtStopLossPrice.Text))
                        {
                            txtStopLossPrice.Text = DefaultSettings.strDefaultEntryValue;
                        }

                        if (string.IsNullOrEmpty(txtTrailingPrice.Text))
                        {
                            txtTrailingPrice.Text = DefaultSettings.strDefaultEntryValue;
                        }

                        if (string.IsNullOrEmpty(txtStopLossLimitPrice.Text))
                        {
                            txtStopLossLimitPrice.Text = DefaultSettings.strDefaultEntryValue;
                        }

                        // Target and stop-loss must both differ from the default value. Target is
                        // tested first, so it gets focus when both still hold the default.
                        if (txtTargetPrice.Text == DefaultSettings.strDefaultEntryValue || txtStopLossPrice.Text == DefaultSettings.strDefaultEntryValue)
                        {
                            ShowAlert(Constants.ErrorMessages.Price.OCO_PRICE_SHOULD_NOT_BE_ZERO);
                            if (txtTargetPrice.Text == DefaultSettings.strDefaultEntryValue)
                            {
                                txtTargetPrice.Focus();
                            }
                            else
                            {
                                txtStopLossPrice.Focus();
                            }
                            return false;
                        }

                        // These tests compare the displayed text, not numeric values. The three
                        // tests form an else-if chain, so if the trigger text matches but the
                        // trigger box is disabled, no alert is shown and the limit and _decLTP
                        // comparisons are skipped.
                        if (spnTriggerPrice.Text == txtStopLossPrice.Text || spnTriggerPrice.Text == txtTargetPrice.Text)
                        {
                            if (spnTriggerPrice.IsEnabled)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.TRIGGER_PRICE_SAME_AS_TARGET_OR_STOPLOSS);
                                txtTargetPrice.Focus();
                                return false;
                            }
                        }
                        else if (spnLimitPrice.Text == txtStopLossPrice.Text || spnLimitPrice.Text == txtTargetPrice.Text)
                        {
                            ShowAlert(Constants.ErrorMessages.Price.LIMIT_PRICE_SAME_AS_TARGET_OR_STOPLOSS);
                            spnLimitPrice.Focus();
                            return false;
                        }
                        else if (spnTriggerPrice.Value == 0
                            && (Convert.ToDecimal(_decLTP) == Convert.ToDecimal(txtStopLossPrice.Text) || Convert.ToDecimal(_decLTP) == Convert.ToDecimal(txtTargetPrice.Text))
                            && spnTriggerPrice.IsEnabled)
                        {
                            // This is reached only when the trigger value is zero, the trigger box
                            // is enabled and _decLTP equals the target or stop-loss. With no
                            // trigger, _decLTP acts as the reference price here and in the side
                            // rules below.
                            ShowAlert(Constants.ErrorMessages.Price.LTP_SAME_AS_TARGET_OR_STOPLOSS);
                            txtStopLossPrice.Focus();
                            return false;
                        }

                        // In trail mode a zero trailing amount is refused. The default fill above
                        // ensures the text exists before this conversion.
                        if (Convert.ToString(cmbOrderMode.SelectedItem) == Constants.OrderMode.TRAIL_MODE
                            && Convert.ToDecimal(txtTrailingPrice.Text) == 0)
                        {
                            ShowAlert(Constants.ErrorMessages.Price.TRAILING_STOPLOSS_SHOULD_NOT_BE_ZERO);
                            txtTrailingPrice.Focus();
                            return false;
                        }

                        // The side comes from the selected combo item's Content. A null selection
                        // or an item that is not a ContentControl throws, and the catch below
                        // treats it as a failed validation.
                        string orderSide = Convert.ToString(((ContentControl)cmbBuySell.SelectedItem).Content);

                        // Buy rules keep the target above the entry reference (trigger, limit or
                        // _decLTP) and, on the listed exchanges, the stop-loss at or below it.
                        if (orderSide == Constants.CallAndPutOrderSide.BUY.ToString())
                        {
                            // With neither trigger nor limit set, _decLTP is the reference, and
                            // this check also needs the trigger box to be enabled.
                            if (Convert.ToDecimal(spnTriggerPrice.Text) == 0 && Convert.ToDecimal(spnLimitPrice.Text) == 0)
                            {
                                if (Convert.ToDouble(txtTargetPrice.Text) < Convert.ToDouble(_decLTP.ToString()) && spnTriggerPrice.IsEnabled)
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_LESS_THAN_LTP);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                            }
                            else if (Convert.ToDecimal(spnLimitPrice.Text) > 0)
                            {
                                // With a positive limit price, the target is checked against the
                                // limit, then the trigger, then _decLTP, so the alert names the
                                // first bound broken. Example: limit 100 and target 99 fail here
                                // before the trigger test runs.
                                if (Convert.ToDouble(txtTargetPrice.Text) < Convert.ToDouble(spnLimitPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_LESS_THAN_LIMIT_PRICE);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                                // The trigger bound counts only when the trigger box is enabled.
                                if (spnTriggerPrice.IsEnabled && Convert.ToDouble(txtTargetPrice.Text) < Convert.ToDouble(spnTriggerPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_LESS_THAN_TRIGGER_PRICE);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                                if (Convert.ToDouble(txtTargetPrice.Text) < Convert.ToDouble(_decLTP.ToString()) && spnTriggerPrice.IsEnabled)
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_LESS_THAN_LTP);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                            }
                            else
                            {
                                // Here the limit is not positive and trigger and limit are not
                                // both zero. The target must be at least the trigger price and at
                                // least the stop-loss price.
                                if (spnTriggerPrice.IsEnabled && Convert.ToDouble(txtTargetPrice.Text) < Convert.ToDouble(spnTriggerPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_LESS_THAN_TRIGGER_PRICE);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                                if (Convert.ToDouble(txtTargetPrice.Text) < Convert.ToDouble(txtStopLossPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_LESS_THAN_STOPLOSS);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                            }

                            // The stop-loss bounds apply only to the two exchanges named by these
                            // constants. Other exchanges go straight to the trailing check.
                            if (string.Equals(objOrderDetails.Exchange, Constants.OrderExchange.LTP_CHECK_EXCHANGE_1) || string.Equals(objOrderDetails.Exchange, Constants.OrderExchange.LTP_CHECK_EXCHANGE_2))
                            {
                                if (Convert.ToDecimal(spnTriggerPrice.Text) == 0 && Convert.ToDecimal(spnLimitPrice.Text) == 0)
                                {
                                    if (Convert.ToDecimal(txtStopLossPrice.Text) > Convert.ToDecimal(_decLTP.ToString()) && spnTriggerPrice.IsEnabled)
                                    {
                                        ShowAlert(Constants.ErrorMessages.Price.BUY_STOPLOSS_GREATER_THAN_LTP);
                                        txtStopLossPrice.Focus();
                                        return false;
                                    }
                                }
                                else if (Convert.ToDecimal(spnLimitPrice.Text) > 0)
                                {
                                    // A stop-loss above the limit price is refused. An equal value
                                    // passes because the test is strictly greater.
                                    if (Convert.ToDecimal(txtStopLossPrice.Text) > Convert.ToDecimal(spnLimitPrice.Text))
                                    {
                                        ShowAlert(Constants.ErrorMessages.Price.BUY_STOPLOSS_GREATER_THAN_LIMIT_PRICE);
                                        txtStopLossPrice.Focus();
                                        return false;
                                    }
                                }
                                else if (Convert.ToDecimal(txtStopLossPrice.Text) > Convert.ToDecimal(spnTriggerPrice.Text) && spnTriggerPrice.IsEnabled)
                                {
                                    // Reached only when the limit is not positive and trigger and
                                    // limit are not both zero, so the trigger price is the bound.
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_STOPLOSS_GREATER_THAN_TRIGGER_PRICE);
                                    txtStopLossPrice.Focus();
                                    return false;
                                }
                            }

                            // A non-zero trailing amount may not exceed the stop-loss price.
                            // Example: stop-loss 50 with trailing 60 fails, and trailing 0 skips
                            // the test.
                            if (Convert.ToDouble(txtTrailingPrice.Text) != 0 && Convert.ToDouble(txtTrailingPrice.Text) > Convert.ToDouble(txtStopLossPrice.Text))
                            {
                                ShowAlert(Constants.ErrorMessages.Price.BUY_TRAILING_GREATER_THAN_STOPLOSS);
                                txtTrailingPrice.Focus();
                                return false;
                            }

                            // The stop-loss must be positive, even after it passed the exchange
                            // checks above.
                            if (Convert.ToDouble(txtStopLossPrice.Text) <= 0)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.BUY_STOPLOSS_SHOULD_BE_GREATER_THAN_ZERO);
                                txtStopLossPrice.Focus();
                                return false;
                            }

                            if (Convert.ToDouble(txtTrailingPrice.Text) < 0)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.TRAILING_STOPLOSS_SHOULD_NOT_BE_NEGATIVE);
                                txtTrailingPrice.Focus();
                                return false;
                            }

                            // The target must exceed the stop-loss by more than 0.5% of the
                            // stop-loss. Example: stop-loss 200 gives 200 * 0.5 / 100 = 1.0, so
                            // target 201 (difference 1.0) fails and 201.5 passes.
                            double minimumDifference = Convert.ToDouble(txtStopLossPrice.Text) * 0.5 / 100;
                            if (Convert.ToDouble(txtTargetPrice.Text) - Convert.ToDouble(txtStopLossPrice.Text) <= minimumDifference)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.BUY_TARGET_STOPLOSS_DIFFERENCE);
                                txtStopLossPrice.Focus();
                                return false;
                            }

                            // Order type index 3 with stop-loss order type index 1 adds checks on
                            // the stop-loss limit field. For a buy, that limit must be strictly
                            // below the stop-loss price.
                            if (cmbOrderType.SelectedIndex == 3 && cmbStopLossOrderType.SelectedIndex == 1)
                            {
                                decimal stopLossLimitPrice = Convert.ToDecimal(txtStopLossLimitPrice.Text);

                                if (stopLossLimitPrice >= Convert.ToDecimal(txtStopLossPrice.Text))
                                {
                                    // The message joins a prefix, the stop-loss order type's
                                    // displayed text and a suffix for the side.
                                    ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.BUY_STOPLOSS_LIMIT_ABOVE_STOPLOSS));
                                    txtStopLossLimitPrice.Focus();
                                    return false;
                                }

                                // With the trigger box enabled, the stop-loss limit must also stay
                                // below the limit price, the trigger price or _decLTP, and a zero
                                // spin value counts as not set.
                                if (spnTriggerPrice.IsEnabled)
                                {
                                    if (spnLimitPrice.Value != 0 && stopLossLimitPrice >= spnLimitPrice.Value)
                                    {
                                        ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.BUY_STOPLOSS_LIMIT_ABOVE_LIMIT_PRICE));
                                        txtCoverTriggerPrice.Focus();
                                        return false;
                                    }
                                    if (spnTriggerPrice.Value != 0 && stopLossLimitPrice >= spnTriggerPrice.Value)
                                    {
                                        ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.BUY_STOPLOSS_LIMIT_ABOVE_TRIGGER_PRICE));
                                        txtCoverTriggerPrice.Focus();
                                        return false;
                                    }
                                    // A zero trigger value makes _decLTP the bound. When the limit
                                    // is non-zero and the trigger is zero, both the limit test
                                    // above and this test run in turn.
                                    if (spnTriggerPrice.Value == 0 && stopLossLimitPrice >= Convert.ToDecimal(_decLTP))
                                    {
                                        ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.BUY_STOPLOSS_LIMIT_ABOVE_LTP));
                                        txtCoverTriggerPrice.Focus();
                                        return false;
                                    }
                                }
                            }
                        }
                        else if (orderSide == Constants.CallAndPutOrderSide.SELL.ToString())
                        {
                            // Sell rules mirror the buy rules, keeping the target below the
                            // reference and the stop-loss above it. The sell side refuses zero and
                            // negative targets first, which the buy side does not test explicitly.
                            if (Convert.ToDouble(txtTargetPrice.Text) == 0)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_SHOULD_NOT_BE_ZERO);
                                txtTargetPrice.Focus();
                                return false;
                            }

                            if (Convert.ToDouble(txtTargetPrice.Text) < 0)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_SHOULD_NOT_BE_NEGATIVE);
                                txtTargetPrice.Focus();
                                return false;
                            }

                            // The reference is chosen as on the buy side: _decLTP when trigger and
                            // limit are both zero, else the limit if positive, else the trigger.
                            if (Convert.ToDecimal(spnTriggerPrice.Text) == 0 && Convert.ToDecimal(spnLimitPrice.Text) == 0)
                            {
                                if (Convert.ToDouble(txtTargetPrice.Text) > Convert.ToDouble(_decLTP.ToString()) && spnTriggerPrice.IsEnabled)
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_GREATER_THAN_LTP);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                            }
                            else if (Convert.ToDecimal(spnLimitPrice.Text) > 0)
                            {
                                if (Convert.ToDouble(txtTargetPrice.Text) > Convert.ToDouble(spnLimitPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_GREATER_THAN_LIMIT_PRICE);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                            }
                            else if (Convert.ToDouble(txtTargetPrice.Text) > Convert.ToDouble(spnTriggerPrice.Text))
                            {
                                // Because of the else-if chain, a matching condition with the
                                // trigger box disabled shows nothing and skips the
                                // target-versus-stop-loss test. That test runs only when the
                                // target is not above the trigger.
                                if (spnTriggerPrice.IsEnabled)
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_GREATER_THAN_TRIGGER_PRICE);
                                    txtTargetPrice.Focus();
                                    return false;
                                }
                            }
                            else if (Convert.ToDouble(txtTargetPrice.Text) > Convert.ToDouble(txtStopLossPrice.Text))
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_GREATER_THAN_STOPLOSS);
                                txtTargetPrice.Focus();
                                return false;
                            }

                            // On the same two exchanges, the stop-loss may not be below _decLTP,
                            // the limit price or the trigger price, chosen in the same order as
                            // above.
                            if (string.Equals(objOrderDetails.Exchange, Constants.OrderExchange.LTP_CHECK_EXCHANGE_1) || string.Equals(objOrderDetails.Exchange, Constants.OrderExchange.LTP_CHECK_EXCHANGE_2))
                            {
                                if (Convert.ToDecimal(spnTriggerPrice.Text) == 0 && Convert.ToDecimal(spnLimitPrice.Text) == 0)
                                {
                                    if (Convert.ToDouble(txtStopLossPrice.Text) < Convert.ToDouble(_decLTP.ToString()) && spnTriggerPrice.IsEnabled)
                                    {
                                        ShowAlert(Constants.ErrorMessages.Price.SELL_STOPLOSS_LESS_THAN_LTP);
                                        txtStopLossPrice.Focus();
                                        return false;
                                    }
                                }
                                else if (Convert.ToDecimal(spnLimitPrice.Text) > 0)
                                {
                                    if (Convert.ToDouble(txtStopLossPrice.Text) < Convert.ToDouble(spnLimitPrice.Text))
                                    {
                                        ShowAlert(Constants.ErrorMessages.Price.SELL_STOPLOSS_LESS_THAN_LIMIT_PRICE);
                                        txtStopLossPrice.Focus();
                                        return false;
                                    }
                                }
                                else if (Convert.ToDouble(txtStopLossPrice.Text) < Convert.ToDouble(spnTriggerPrice.Text) && spnTriggerPrice.IsEnabled)
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.SELL_STOPLOSS_LESS_THAN_TRIGGER_PRICE);
                                    txtStopLossPrice.Focus();
                                    return false;
                                }
                            }

                            // The stop-loss must be positive regardless of the exchange.
                            if (Convert.ToDouble(txtStopLossPrice.Text) <= 0)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_STOPLOSS_SHOULD_BE_GREATER_THAN_ZERO);
                                txtStopLossPrice.Focus();
                                return false;
                            }

                            // Example: stop-loss 200 needs stop-loss minus target above 1.0, so
                            // target 199 (difference 1.0) fails and 198.5 passes.
                            double minimumDifference = Convert.ToDouble(txtStopLossPrice.Text) * 0.5 / 100;
                            if (Convert.ToDouble(txtStopLossPrice.Text) - Convert.ToDouble(txtTargetPrice.Text) <= minimumDifference)
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_TARGET_STOPLOSS_DIFFERENCE);
                                txtStopLossPrice.Focus();
                                return false;
                            }

                            // A non-zero trailing amount must be at least the stop-loss price, the
                            // reverse of the buy rule. Example: stop-loss 50 with trailing 40
                            // fails.
                            if (Convert.ToDouble(txtTrailingPrice.Text) != 0 && Convert.ToDouble(txtStopLossPrice.Text) > Convert.ToDouble(txtTrailingPrice.Text))
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_STOPLOSS_GREATER_THAN_TRAILING);
                                txtStopLossPrice.Focus();
                                return false;
                            }

                            if (cmbOrderType.SelectedIndex == 3 && cmbStopLossOrderType.SelectedIndex == 1)
                            {
                                decimal stopLossLimitPrice = Convert.ToDecimal(txtStopLossLimitPrice.Text);

                                // For a sell, the stop-loss limit must be strictly above the
                                // stop-loss price. When the trigger box is enabled, it must also
                                // be above the limit price, the trigger price or _decLTP.
                                if (stopLossLimitPrice <= Convert.ToDecimal(txtStopLossPrice.Text))
                                {
                                    ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.SELL_STOPLOSS_LIMIT_BELOW_STOPLOSS));
                                    txtCoverTriggerPrice.Focus();
                                    return false;
                                }

                                if (spnTriggerPrice.IsEnabled)
                                {
                                    if (spnLimitPrice.Value != 0 && stopLossLimitPrice <= spnLimitPrice.Value)
                                    {
                                        ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.SELL_STOPLOSS_LIMIT_BELOW_LIMIT_PRICE));
                                        txtCoverTriggerPrice.Focus();
                                        return false;
                                    }
                                    if (spnTriggerPrice.Value != 0 && stopLossLimitPrice <= spnTriggerPrice.Value)
                                    {
                                        ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.SELL_STOPLOSS_LIMIT_BELOW_TRIGGER_PRICE));
                                        txtCoverTriggerPrice.Focus();
                                        return false;
                                    }
                                    if (spnTriggerPrice.Value == 0 && stopLossLimitPrice <= Convert.ToDecimal(_decLTP))
                                    {
                                        ShowAlert(string.Concat(Constants.ErrorMessages.Price.STOPLOSS_LIMIT_PRICE_PREFIX, cmbStopLossOrderType.Text, Constants.ErrorMessages.Price.SELL_STOPLOSS_LIMIT_BELOW_LTP));
                                        txtCoverTriggerPrice.Focus();
                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Side text that matches neither value returns true at once, which
                            // skips the modify checks, Validation1() and Validation().
                            return true;
                        }
                    }

                    // Modify checks apply to any order with type index 1 or 3, OCO or not, whose
                    // status is PendingModify or Modify.
                    if (objOrderDetails.OrderStatus == Constants.NewOrderStatus.PendingModify || objOrderDetails.OrderStatus == Constants.NewOrderStatus.Modify)
                    {
                        // The new stop-loss is compared with strOrderPrice only when the trigger
                        // box is disabled and the order date is not today.
                        if (!spnTriggerPrice.IsEnabled && DateTime.Today != Convert.ToDateTime(objOrderDetails.OrderDate))
                        {
                            switch (objOrderDetails.ModifyTradeType)
                            {
                                case Constants.OrderTradeType.StopLossBuy:
                                    // For a stop-loss buy, the new stop-loss may not fall below
                                    // strOrderPrice, and for a stop-loss sell it may not rise
                                    // above it. Other trade types fall through this switch
                                    // unchecked.
                                    if (Convert.ToDecimal(strOrderPrice) > Convert.ToDecimal(txtStopLossPrice.Text))
                                    {
                                        ShowAlert(Constants.ErrorMessages.Price.MODIFY_BUY_STOPLOSS_PRICE);
                                        txtStopLossPrice.Focus();
                                        return false;
                                    }
                                    break;
                                case Constants.OrderTradeType.StopLossSell:
                                    if (Convert.ToDecimal(strOrderPrice) < Convert.ToDecimal(txtStopLossPrice.Text))
                                    {
                                        ShowAlert(Constants.ErrorMessages.Price.MODIFY_SELL_STOPLOSS_PRICE);
                                        txtStopLossPrice.Focus();
                                        return false;
                                    }
                                    break;
                            }
                        }

                        // Further modify rules are handed to Validation1(). A false result ends
                        // validation before Validation() is reached.
                        if (!Validation1())
                        {
                            return false;
                        }
                    }
                }
                else if (chkStopLoss.IsChecked == true)
                {
                    // In the cover branch, blank cover fields get the default entry value so the
                    // later conversions have text to parse.
                    if (string.IsNullOrEmpty(txtCoverTriggerPrice.Text))
                    {
                        txtCoverTriggerPrice.Text = DefaultSettings.strDefaultEntryValue;
                    }

                    if (string.IsNullOrEmpty(txtCoverLimitPrice.Text))
                    {
                        txtCoverLimitPrice.Text = DefaultSettings.strDefaultEntryValue;
                    }

                    // Cover price rules apply only when the order type index is not 0. Index 0
                    // goes straight to Validation().
                    if (cmbOrderType.SelectedIndex != 0)
                    {
                        // The main limit price must be positive before any cover check runs.
                        if (Convert.ToDouble(spnLimitPrice.Text) <= 0)
                        {
                            ShowAlert(Constants.ErrorMessages.Price.COVER_LIMIT_PRICE_SHOULD_BE_GREATER_THAN_ZERO);
                            spnLimitPrice.Focus();
                            return false;
                        }

                        string orderSide = Convert.ToString(((ContentControl)cmbBuySell.SelectedItem).Content);

                        if (orderSide == Constants.CallAndPutOrderSide.BUY.ToString())
                        {
                            // For a buy, a cover trigger that is set (positive) may not exceed
                            // _decLTP.
                            if (Convert.ToDouble(txtCoverTriggerPrice.Text) > 0 && Convert.ToDouble(txtCoverTriggerPrice.Text) > Convert.ToDouble(_decLTP.ToString()))
                            {
                                ShowAlert(Constants.ErrorMessages.Price.BUY_COVER_TRIGGER_GREATER_THAN_LTP);
                                txtCoverTriggerPrice.Focus();
                                return false;
                            }

                            // Cover price type index 1 adds bounds on the cover limit. For a buy
                            // the cover trigger must be at or below the cover limit, which must be
                            // at or below _decLTP. Example: _decLTP 100 and trigger 95 allow a
                            // cover limit from 95 to 100.
                            if (cmbCoverPriceType.SelectedIndex == 1)
                            {
                                if (Convert.ToDouble(txtCoverLimitPrice.Text) > Convert.ToDouble(_decLTP.ToString()))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_COVER_LIMIT_GREATER_THAN_LTP);
                                    txtCoverLimitPrice.Focus();
                                    return false;
                                }
                                if (Convert.ToDouble(txtCoverLimitPrice.Text) < Convert.ToDouble(txtCoverTriggerPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.BUY_COVER_LIMIT_LESS_THAN_TRIGGER);
                                    txtCoverLimitPrice.Focus();
                                    return false;
                                }
                            }
                        }
                        else if (orderSide == Constants.CallAndPutOrderSide.SELL.ToString())
                        {
                            // For a sell, the trigger checks run only when a cover trigger is set.
                            // The trigger must be at least _decLTP, and with price type index 1
                            // the cover limit may be no higher than the trigger.
                            if (Convert.ToDouble(txtCoverTriggerPrice.Text) > 0)
                            {
                                if (Convert.ToDouble(txtCoverTriggerPrice.Text) < Convert.ToDouble(_decLTP.ToString()))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.SELL_COVER_TRIGGER_LESS_THAN_LTP);
                                    txtCoverTriggerPrice.Focus();
                                    return false;
                                }
                                if (cmbCoverPriceType.SelectedIndex == 1 && Convert.ToDouble(txtCoverLimitPrice.Text) > Convert.ToDouble(txtCoverTriggerPrice.Text))
                                {
                                    ShowAlert(Constants.ErrorMessages.Price.SELL_COVER_LIMIT_GREATER_THAN_TRIGGER);
                                    txtCoverLimitPrice.Focus();
                                    return false;
                                }
                            }

                            // This floor at _decLTP applies to the cover limit whether or not a
                            // trigger is set. Example: _decLTP 100 and trigger 105 leave a cover
                            // limit from 100 to 105.
                            if (cmbCoverPriceType.SelectedIndex == 1 && Convert.ToDouble(txtCoverLimitPrice.Text) < Convert.ToDouble(_decLTP.ToString()))
                            {
                                ShowAlert(Constants.ErrorMessages.Price.SELL_COVER_LIMIT_LESS_THAN_LTP);
                                txtCoverLimitPrice.Focus();
                                return false;
                            }
                        }

                        // The order mode check runs after the price rules, so price errors are
                        // reported first. Its alert moves focus to the disclosed quantity box.
                        if (Convert.ToString(cmbOrderMode.SelectedItem) == Constants.OrderMode.COVER_NOT_ALLOWED_MODE)
                        {
                            ShowAlert(Constants.ErrorMessages.Price.COVER_ORDER_MODE_NOT_ALLOWED);
                            txtDisclosedQuantity.Focus();
                            return false;
                        }
                    }
                }

                // This is reached only when no earlier rule returned, and its result becomes the
                // method's result.
                orderValidationStatus = Validation();
            }
            catch (Exception expError)
            {
                // Any exception, including a FormatException from price text that cannot be
                // parsed, is logged with its message and stack trace through RaiseErrorLog rather
                // than ShowAlert.
                RaiseErrorLog(this, string.Concat("Error in ValidateOrderRequest() - OrderWindow : ", expError.Message, "\r\n", expError.StackTrace));
                orderValidationStatus = false;
            }
            // This is false after an exception, otherwise it holds the result of Validation().
            return orderValidationStatus;
        }

        /// <summary>
        /// Shows a warning with an OK button under the validation-error caption. Callers move focus
        /// themselves after it returns, and it can be static because it uses no instance state.
        /// </summary>
        private static void ShowAlert(string message)
        {
            CustomMsgBox.Show(message, Constants.ErrorMessages.MsgCaption.VALIDATION_ERROR, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
        }
    }
}
